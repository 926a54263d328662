using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Common.Properties;

namespace ValnoLor.Common.Constants
{
    /// <summary>
    /// The sports the feed carries, and parsing of sport names.
    /// </summary>
    public static class SportUtil
    {
        private static readonly SportEnum[] feedSports =
        {
            SportEnum.Tennis, SportEnum.Soccer, SportEnum.Basketball, SportEnum.AMFootball, SportEnum.Hockey,
            SportEnum.RugbyUnion, SportEnum.RugbyLeague, SportEnum.AussieRules, SportEnum.Baseball, SportEnum.HorseRacing
        };

        /// <summary>
        /// Every sport name except Unknown.
        /// </summary>
        public static IEnumerable<SportEnum> GetValues()
        {
            return Enum.GetValues(typeof(SportEnum)).Cast<SportEnum>().Where(s => s != SportEnum.Unknown);
        }

        public static IEnumerable<SportEnum> GetValuesForServer()
        {
            return feedSports;
        }

        public static IEnumerable<SportEnum> GetValuesForClient()
        {
            return feedSports;
        }

        public static IEnumerable<string> GetNamesForServer()
        {
            return GetValuesForServer().Select(s => s.ToString()).OrderBy(s => s, StringComparer.Ordinal);
        }

        public static IEnumerable<string> GetNamesForClient()
        {
            return GetValuesForClient().Select(s => s.ToString()).OrderBy(s => s, StringComparer.Ordinal);
        }

        /// <summary>
        /// Ignores case (the exact name wins over one that differs in case); throws
        /// ArgumentException for a name that is no sport.
        /// </summary>
        public static SportEnum Parse(string sport)
        {
            SportEnum result;
            if (!TryParse(sport, out result))
                throw new ArgumentException(string.Format("'{0}' is not a sport", sport), "sport");
            return result;
        }

        /// <summary>
        /// Like Parse, but a name that is no sport gives false and Unknown.
        /// </summary>
        public static bool TryParse(string sport, out SportEnum result)
        {
            result = SportEnum.Unknown;
            if (string.IsNullOrEmpty(sport)) return false;
            string name = Enum.GetNames(typeof(SportEnum)).FirstOrDefault(n => n == sport)
                ?? Enum.GetNames(typeof(SportEnum)).FirstOrDefault(n => string.Equals(n, sport, StringComparison.OrdinalIgnoreCase));
            if (name == null) return false;
            result = (SportEnum)Enum.Parse(typeof(SportEnum), name);
            return true;
        }

        /// <summary>
        /// The sport's name in the UI language (resource Sport_name), or the name in words.
        /// </summary>
        public static string GetLocalizedString(SportEnum sport)
        {
            return strings.Text("Sport_" + sport, sport.ToString());
        }
    }
}
