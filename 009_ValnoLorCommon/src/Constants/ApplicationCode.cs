using System;
using System.Linq;

namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// The product flavours by their code: RB arbs, VB value bets, MB matched betting. Any other
    /// code is a white label.
    /// </summary>
    public static class ApplicationCode
    {
        public const string RB = "RB";
        public const string VB = "VB";
        public const string MB = "MB";

        public static readonly string[] All = { RB, VB, MB };

        public static bool IsArb(string code) { return code == RB; }
        public static bool IsVB(string code) { return code == VB; }
        public static bool IsMB(string code) { return code == MB; }

        /// <summary>
        /// Flavours whose data are arbs (several bets), not single value bets.
        /// </summary>
        public static bool IsArbDataStructure(string code) { return IsArb(code) || IsMB(code); }

        public static bool IsWhiteLabel(string code) { return !All.Contains(code); }

        public static string FullName(string code)
        {
            switch (code)
            {
                case RB: return "ValnoLor";
                case VB: return "ValnoLor Value Betting";
                case MB: return "ValnoLor Matched Betting";
                default: throw new ArgumentException("Unknown application code " + code, "code");
            }
        }

        /// <summary>
        /// Value bets need a sharp reference market, which horse racing does not have.
        /// </summary>
        public static bool SportEnabled(string code, SportEnum sport)
        {
            return !IsVB(code) || (sport != SportEnum.HorseRacing && SportUtil.GetValuesForClient().Contains(sport));
        }

        public static bool MarketEnabled(string code, string oddsType)
        {
            return OddsType.GetNames().Contains(oddsType);
        }
    }
}
