/*
 * Maps bookmaker enum values to fixed cookie strings made of name=value settings. Get compares the
 * bookie against one case after another and returns the static field for the first match. Any
 * value without a case falls through to an ArgumentException that names the bookie. The fields are
 * public and not readonly, so Get returns whatever a field holds at the moment it is called.
 */
using System;

namespace ValnoLor.Common
{
    public static class Cookies
    {
        public static string Get(Constants.BookmakerEnum bookie)
        {
            // A value cast from an integer that has no enum member matches no case and reaches the
            // throw.
            if (bookie == Constants.BookmakerEnum.Pinnacle) return Pinnacle;
            else if (bookie == Constants.BookmakerEnum.BWin) return BWin;
            else if (bookie == Constants.BookmakerEnum.Betoto) return Betoto;
            else if (bookie == Constants.BookmakerEnum.WilliamHill) return WilliamHill;
            else if (bookie == Constants.BookmakerEnum.StanJames) return StanJames;
            else if (bookie == Constants.BookmakerEnum.Expekt) return Expekt;
            else if (bookie == Constants.BookmakerEnum.TheGreek) return TheGreek;
            else if (bookie == Constants.BookmakerEnum.WorldSportsExchange) return WorldSportsExchange;
            else if (bookie == Constants.BookmakerEnum.DiamondSportsbook) return DiamondSportsbook;
            else if (bookie == Constants.BookmakerEnum.Canbet) return Canbet;
            else if (bookie == Constants.BookmakerEnum.VictorChandler) return VictorChandler;
            else if (bookie == Constants.BookmakerEnum.Eurobet) return Eurobet;
            else if (bookie == Constants.BookmakerEnum.Unibet) return Unibet;
            else if (bookie == Constants.BookmakerEnum.Centrebet) return Centrebet;
            else if (bookie == Constants.BookmakerEnum.Gamebookers) return Gamebookers;
            else if (bookie == Constants.BookmakerEnum.PaddyPower) return PaddyPower;
            else if (bookie == Constants.BookmakerEnum.Ladbrokes) return Ladbrokes;
            else if (bookie == Constants.BookmakerEnum.Betsson) return Betsson;
            else if (bookie == Constants.BookmakerEnum.BlueSquare) return BlueSquare;
            else if (bookie == Constants.BookmakerEnum._188Bet) return _188Bet;
            else if (bookie == Constants.BookmakerEnum.Interwetten) return Interwetten;
            else if (bookie == Constants.BookmakerEnum.NordicBet) return NordicBet;
            else if (bookie == Constants.BookmakerEnum.BetSafe) return BetSafe;
            else if (bookie == Constants.BookmakerEnum.BetJamaica) return BetJamaica;
            else throw new ArgumentException("Missing cookie information for bookie " + bookie);
        }

        /// <summary>
        /// Settings are separated by semicolons, so one string can carry several cookies.
        /// </summary>
        public static string Pinnacle = "Culture=en-US; PriceStyle=decimal;";

        /// <summary>
        /// One cookie, userSettings, carries three ampersand-joined pairs inside its value.
        /// </summary>
        public static string BWin = "userSettings=language=1&timezone=25&CID=752";

        /// <summary>
        /// Betoto is a separate field with the same text as BWin, so reassigning one leaves the
        /// other unchanged.
        /// </summary>
        public static string Betoto = "userSettings=language=1&timezone=25&CID=752";

        /// <summary>
        /// The percent sequence is kept exactly as written, and nothing in this class decodes it.
        /// </summary>
        public static string WilliamHill = @"user%5Flanguage=EN; XMLFeed=Y";

        public static string Expekt = @"expekt_lang=eng";

        public static string Unibet = @"";

        public static string Gamebookers = "GB_ODD_STYLE=decimal; LOCATION=SE; GB_LANGUAGE=EN;";

        /// <summary>
        /// Inside one cookie, PaddyPower packs its two settings with a pipe between them.
        /// </summary>
        public static string PaddyPower = "P_PREFS=LANG=en|PRICE_TYPE=ODDS;";

        /// <summary>
        /// FLAGS packs seven pipe-separated fields into one value, followed by a separate LANG
        /// cookie.
        /// </summary>
        public static string Ladbrokes = "FLAGS=en|en|en|default|DECIMAL|0|USD; LANG=en;";

        public static string BlueSquare = "FLAGS=bluesquare; IBSXLLANG=en; VIEW_ID=default; PRICE_TYPE=DECIMAL;";

        public static string Betsson = @"";

        public static string StanJames = @"lang=GB;";

        public static string VIP = @"";

        public static string BetCRIS = @"";

        public static string TheGreek = "";

        public static string WorldSportsExchange = "";

        public static string DiamondSportsbook = "";

        public static string Canbet = "";

        public static string VictorChandler = "";

        public static string Eurobet = "";

        public static string BetJamaica = "";

        public static string NordicBet = "NORDICBET_PRIMARY_LANGUAGE=eng;";

        public static string SBO = "lang=en; visited=yes;";

        /// <summary>
        /// Centrebet uses the same IBSXLLANG cookie name as BlueSquare above.
        /// </summary>
        public static string Centrebet = "IBSXLLANG=en;";

        public static string _188Bet = "";

        /// <summary>
        /// Nothing trims the leading space, so Get returns it as part of the string.
        /// </summary>
        public static string Interwetten = @" __IW_WEBDISPLAYMODE=__IW_WEBDISPLAYMODE=Expert; __IW_COOKIE_CULTURE=en; rl-sticky-key=STICKY_KEY_PLACEHOLDER; ASP.NET_SessionId=SESSION_ID_PLACEHOLDER;";

        public static string BetSafe = @"lang=en;";

        public static string Bet24 = @"lang=en;";
    }
}
