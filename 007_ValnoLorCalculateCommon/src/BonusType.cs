/*
 * Supplies display names for the bonus kinds and works out which bet side has a bookmaker bonus
 * switched on. BonusTypes keeps one shared table of four entries and falls back to its No bonus
 * entry. BonusHelper reads each bookmaker's BonusSettings.Enabled flag in bet order and turns the
 * flags into a BetNumberEnum.
 */
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Bookmaker;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Calculate.Common
{
    public class BonusType
    {
        public BonusTypeEnum Type { get; set; }
        public string DisplayName { get; set; }

        /// <summary>
        /// Falls back to the enum name when DisplayName is null.
        /// </summary>
        public override string ToString()
        {
            return DisplayName ?? Type.ToString();
        }
    }

    public class BonusTypes
    {
        private static Dictionary<BonusTypeEnum, BonusType> _bonusTypeDisplayName = new Dictionary<BonusTypeEnum, BonusType>()
                {
                    {BonusTypeEnum.None, new BonusType(){Type = BonusTypeEnum.None, DisplayName="No bonus"}},
                    {BonusTypeEnum.FreeBetSnr, new BonusType(){Type=BonusTypeEnum.FreeBetSnr, DisplayName="Free bet stake not returned"}},
                    {BonusTypeEnum.FreeBetSr, new BonusType(){Type=BonusTypeEnum.FreeBetSr, DisplayName="Free bet stake returned"}},
                    {BonusTypeEnum.Deposit, new BonusType(){Type=BonusTypeEnum.Deposit, DisplayName="Deposit"}},
                };

        public static List<BonusType> GetAll()
        {
            return _bonusTypeDisplayName.Select(l => l.Value).ToList();
        }

        /// <summary>
        /// A kind outside the four entries gets the None entry, never null. The returned objects
        /// are shared, so changing one affects every caller.
        /// </summary>
        public static BonusType Get(BonusTypeEnum type)
        {
            return _bonusTypeDisplayName.ContainsKey(type) ? _bonusTypeDisplayName[type] : _bonusTypeDisplayName[BonusTypeEnum.None];
        }
    }

    public static class BonusHelper
    {
        /// <summary>
        /// Returns None for an empty list or all false, and All when every flag is set. Otherwise
        /// the index of the first set flag becomes the member with that numeric value, so [false,
        /// true, false] gives 1 and [true, false, true] gives 0.
        /// </summary>
        public static BetNumberEnum GetBonusSide(List<bool> enabled)
        {
            if (enabled.All(e => e == false)) return BetNumberEnum.None;
            if (enabled.All(e => e == true)) return BetNumberEnum.All;

            for (int i = 0; i < enabled.Count; i++)
            {
                if (enabled[i]) return (BetNumberEnum)i;
            }

            return BetNumberEnum.None;
        }

        /// <summary>
        /// Names are parsed in order, so each position still matches its bet number.
        /// </summary>
        public static BetNumberEnum GetSideWithBonusActive(IList<string> bookieNames, BookmakerSettingCollection settings)
        {
            var bookies = new List<BookmakerEnum>(bookieNames.Count);
            foreach (var bookie in bookieNames)
            {
                bookies.Add(Bookmakers.ParseToEnum(bookie));
            }
            return GetSideWithBonusActive(bookies, settings);
        }

        public static BetNumberEnum GetSideWithBonusActive(IList<BookmakerEnum> bookies, BookmakerSettingCollection settings)
        {
            var bonusEnabled = new List<bool>(bookies.Count);

            foreach (var bookie in bookies)
            {
                BookmakerSetting setting;
                // A bookmaker with no stored setting makes the whole result None, whatever the
                // other bookmakers have.
                if (!settings.Get(bookie, out setting)) return BetNumberEnum.None;
                // A missing BonusSettings is replaced with a default instance on the setting
                // returned by settings.Get, so this lookup can change that setting.
                if (setting.BonusSettings == null) setting.BonusSettings = new BookmakerSetting.BonusSetting();
                bonusEnabled.Add(setting.BonusSettings.Enabled);
            }

            return GetBonusSide(bonusEnabled);
        }
    }
}
