using System;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    /// <summary>
    /// The user's settings for one bookmaker. Commission and rounding start at the bookmaker's
    /// defaults; commission is a percentage.
    /// </summary>
    public class BookmakerSetting
    {
        /// <summary>
        /// Min profit of a bookmaker without one: lower than any profit.
        /// </summary>
        public const decimal BookmakerMinProfitNotSet = decimal.MinValue;

        public BookmakerSetting()
        {
        }

        public BookmakerSetting(BookmakerEnum nameEnum, bool enabled)
        {
            NameEnum = nameEnum;
            Enabled = enabled;
            BookmakerBase bookie = BookmakerFactory.Get(nameEnum);
            Commission = bookie?.DefaultCommission ?? decimal.Zero;
            Rounding = bookie?.DefaultRounding ?? decimal.One;
        }

        public BookmakerEnum NameEnum { get; set; }
        public bool Enabled { get; set; }
        public bool Required { get; set; }
        public decimal MinOdds { get; set; }
        public string Currency { get; set; } = "";
        public decimal Commission { get; set; }
        public decimal Rounding { get; set; }
        /// <summary>
        /// Display name or host of one of the bookmaker's KnownDomains; null means the default.
        /// </summary>
        public string Domain { get; set; }
        public decimal MinProfit { get; set; }
        public bool MinProfitEnabled { get; set; }
        public bool BrowseInExternalBrowser { get; set; }
        public BonusSetting BonusSettings { get; set; }
        public TaxSetting TaxSettings { get; set; }

        public class BonusSetting
        {
            /// <summary>
            /// Name of a BonusTypeEnum value; a new setting has none.
            /// </summary>
            public string BonusType { get; set; } = "None";

            /// <summary>
            /// True when a bonus type other than none is chosen.
            /// </summary>
            public bool Enabled => !String.IsNullOrEmpty(BonusType) && !BonusType.Equals("None", StringComparison.OrdinalIgnoreCase) && BonusType != "NOBONUS";
        }

        public class TaxSetting
        {
            /// <summary>
            /// Name of a TaxTypeEnum value.
            /// </summary>
            public string TaxType { get; set; }
            public decimal TaxPercent { get; set; }
        }
    }
}
