using System;
using System.Globalization;
using ValnoLor.Common.Constants;

namespace ValnoLor.Common
{
    /// <summary>
    /// Odds conversions between EU (decimal), UK, US and MY (Malay) formats; the EU, UK and US
    /// work is done by Odds.
    /// </summary>
    public static class OddsUtil
    {
        public const decimal NA = -666;

        public static OddsFormat DetectOddsFormat(string oddsString)
        {
            return Odds.DetectOddsFormat(oddsString);
        }

        /// <summary>
        /// With detectMalay, a number from -1 to 1 counts as Malay odds: 0.54 is 1.54, -0.50 is 3.00
        /// and 1.00 is 2.00 in decimal odds.
        /// </summary>
        public static OddsFormat DetectOddsFormat(string oddsString, out decimal odds, bool detectMalay)
        {
            decimal malay;
            if (detectMalay && decimal.TryParse(oddsString.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out malay)
                && malay >= -1 && malay <= 1 && malay != 0)
            {
                odds = ParseMYToEU(malay);
                return OddsFormat.MY;
            }
            return Odds.DetectOddsFormat(oddsString, out odds);
        }

        public static bool TryParseToEU(string oddsString, out decimal odds)
        {
            return Odds.TryParseToEU(oddsString, out odds);
        }

        /// <summary>
        /// Odds in any format as decimal odds; throws FormatException when they are no odds.
        /// </summary>
        public static decimal Parse(string oddsString)
        {
            decimal odds;
            if (!TryParseToEU(oddsString, out odds))
                throw new FormatException(string.Format("'{0}' are no odds", oddsString));
            return odds;
        }

        public static bool TryParseOdds(string o1text, string o2text, string o3text, ref decimal o1, ref decimal o2, ref decimal o3)
        {
            return Odds.TryParseOdds(o1text, o2text, o3text, ref o1, ref o2, ref o3);
        }

        public static string ParseEUToUK(decimal decimalOdds) { return Odds.ParseEUToUK(decimalOdds); }
        public static string ParseEUToUS(decimal decimalOdds) { return Odds.ParseEUToUS(decimalOdds); }
        public static decimal ParseUKToEU(string fractionOdds) { return Odds.ParseUKToEU(fractionOdds); }
        public static decimal ParseUSToEU(int usOdds) { return Odds.ParseUSToEU(usOdds); }
        public static decimal ParseUSToEU(string usOdds) { return Odds.ParseUSToEU(usOdds); }

        /// <summary>
        /// Up to 2 the Malay odds are the net win (1.76 gives 0.76); above 2 they are minus the stake
        /// needed to win 1 (3 gives -0.50).
        /// </summary>
        public static string ParseEUToMY(decimal decimalOdds)
        {
            decimal malay = decimalOdds <= 2 ? decimalOdds - 1 : -1 / (decimalOdds - 1);
            return malay.ToString("0.00");
        }

        public static decimal ParseMYToEU(decimal malayOdds)
        {
            return Math.Round(malayOdds > 0 ? 1 + malayOdds : 1 - 1 / malayOdds, Default.NrDecimals);
        }

        /// <summary>
        /// The odds in the given format; decimal odds use the bookmaker's decimal format string.
        /// </summary>
        public static string Format(decimal odds, OddsFormat format, string oddsDecimalFormat)
        {
            return format == OddsFormat.MY ? ParseEUToMY(odds) : Odds.Format(odds, (int)format, oddsDecimalFormat);
        }

        public static decimal AddCommission(decimal odds, decimal commission, bool isBack)
        {
            return Odds.AddCommission(odds, commission, isBack);
        }

        public static decimal LayToBack(decimal odds)
        {
            return Odds.LayToBack(odds);
        }
    }
}
