/*
 * Keeps the user's settings in a keyed collection whose key is each setting's NameEnum, so looking
 * up a bookmaker is a key lookup. Get is the one lookup that the getters and the private Set go
 * through. When a bookmaker has no setting, the getters fall back to its bookmaker class from
 * BookmakerFactory, or to fixed values when the factory has none. CreateAll builds a full set of
 * enabled settings, and CleanupBookmakerSettings prunes settings and fills in currencies when they
 * are loaded.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ValnoLor.Common;
using ValnoLor.Common.Constants;

namespace ValnoLor.Bookmaker
{
    /// <summary>
    /// The user's settings, at most one per bookmaker. Setters for a bookmaker without a setting
    /// change nothing.
    /// </summary>
    public class BookmakerSettingCollection : KeyedCollection<BookmakerEnum, BookmakerSetting>
    {
        /// <summary>
        /// The key is read when an item is added, so adding a second setting with the same NameEnum
        /// throws ArgumentException. Changing NameEnum on a stored item does not move its key;
        /// ChangeItemKey does that.
        /// </summary>
        protected override BookmakerEnum GetKeyForItem(BookmakerSetting item)
        {
            return item.NameEnum;
        }

        /// <summary>
        /// An enabled setting for every bookmaker in Bookmakers.GetNames().
        /// </summary>
        public static BookmakerSettingCollection CreateAll()
        {
            var all = new BookmakerSettingCollection();
            // GetNames() returns only the served bookmakers by default, so discontinued ones get
            // no setting here.
            foreach (BookmakerEnum bookie in Bookmakers.GetNames())
                all.Add(new BookmakerSetting(bookie, true));
            return all;
        }

        public bool Get(BookmakerEnum bookie, out BookmakerSetting setting)
        {
            // Checking Contains first avoids the KeyNotFoundException the indexer throws for a
            // missing key, so a missing setting gives false and a null setting instead.
            setting = Contains(bookie) ? this[bookie] : null;
            return setting != null;
        }

        private void Set(BookmakerEnum bookie, Action<BookmakerSetting> change)
        {
            BookmakerSetting setting;
            // Every single-bookmaker setter goes through here, so a missing setting is skipped
            // silently and no new setting is created.
            if (Get(bookie, out setting))
                change(setting);
        }

        public bool GetEnabled(BookmakerEnum bookie)
        {
            BookmakerSetting setting;
            return Get(bookie, out setting) && setting.Enabled;
        }

        public List<BookmakerEnum> GetEnabledAll()
        {
            return this.Where(s => s.Enabled).Select(s => s.NameEnum).ToList();
        }

        /// <summary>
        /// The required bookmakers with their minimum odds.
        /// </summary>
        public Dictionary<BookmakerEnum, decimal> GetRequiredAll()
        {
            // The keys cannot clash here, because the collection already holds at most one setting
            // per NameEnum.
            return this.Where(s => s.Required).ToDictionary(s => s.NameEnum, s => s.MinOdds);
        }

        public Dictionary<BookmakerEnum, BookmakerSetting.BonusSetting> GetBonusSettings()
        {
            return this.Where(s => s.BonusSettings != null).ToDictionary(s => s.NameEnum, s => s.BonusSettings);
        }

        /// <summary>
        /// None when no bookmaker of the list has a bonus on, All when every one has, otherwise the
        /// side of the first one with a bonus.
        /// </summary>
        public BonusSideEnum GetSideWithBonusActive(List<string> bookieNames)
        {
            // Each name is parsed as an enum name or a display name. An unknown name, a missing
            // setting or a null BonusSettings all count as false. For example, three names where
            // only the second has a bonus give [false, true, false], so IndexOf(true) is 1 and the
            // result is Second. An empty list has no true, so it gives None.
            List<bool> bonus = bookieNames.Select(n => { BookmakerSetting s; return Get(Bookmakers.ParseToEnum(n), out s) && s.BonusSettings != null && s.BonusSettings.Enabled; }).ToList();
            if (!bonus.Contains(true)) return BonusSideEnum.None;
            if (!bonus.Contains(false)) return BonusSideEnum.All;
            switch (bonus.IndexOf(true))
            {
                case 0: return BonusSideEnum.First;
                case 1: return BonusSideEnum.Second;
                // The first bonus at index 2 or later gives Third.
                default: return BonusSideEnum.Third;
            }
        }

        /// <summary>
        /// The bookmaker's special commission for the sport and odds type if it has one, else the
        /// commission set by the user (a percentage).
        /// </summary>
        public decimal GetCommission(BookmakerEnum bookie, SportEnum sport, string oddsType)
        {
            BookmakerBase bookmaker = BookmakerFactory.Get(bookie);
            // CommissionState.NotSet marks "no special commission"; any other value overrides the
            // user's own commission.
            decimal special = bookmaker == null ? CommissionState.NotSet : bookmaker.GetSpecialCommission(sport.ToString(), oddsType);
            if (special != CommissionState.NotSet) return special;
            BookmakerSetting setting;
            if (Get(bookie, out setting)) return setting.Commission;
            // This is reached only when there is neither a special commission nor a setting.
            return bookmaker == null ? decimal.Zero : bookmaker.DefaultCommission;
        }

        public decimal GetRounding(BookmakerEnum bookie)
        {
            BookmakerSetting setting;
            if (Get(bookie, out setting)) return setting.Rounding;
            BookmakerBase bookmaker = BookmakerFactory.Get(bookie);
            // Without a setting, the bookmaker's default rounding is used, or 1 when the factory
            // knows no such bookmaker.
            return bookmaker == null ? decimal.One : bookmaker.DefaultRounding;
        }

        /// <summary>
        /// "" when the bookmaker has no setting.
        /// </summary>
        public string GetCurrency(BookmakerEnum bookie)
        {
            BookmakerSetting setting;
            return Get(bookie, out setting) ? setting.Currency : "";
        }

        /// <summary>
        /// The chosen domain, or the bookmaker's default when none or an unknown one is set.
        /// </summary>
        public DomainInformation GetDomain(BookmakerEnum bookie)
        {
            BookmakerBase bookmaker = BookmakerFactory.Get(bookie);
            // Without a bookmaker class there is no default to fall back to, so the result is null
            // even when a setting exists.
            if (bookmaker == null) return null;
            BookmakerSetting setting;
            DomainInformation domain = Get(bookie, out setting) && setting.Domain != null ? bookmaker.GetDomainInfo(setting.Domain) : null;
            return domain ?? bookmaker.DefaultDomain;
        }

        public bool GetMinProfitEnabled(BookmakerEnum bookie)
        {
            BookmakerSetting setting;
            // A bookmaker without a setting counts as having no minimum profit, which fits the
            // sentinel that GetMinProfit returns for it.
            return Get(bookie, out setting) && setting.MinProfitEnabled;
        }

        public decimal GetMinProfit(BookmakerEnum bookie)
        {
            BookmakerSetting setting;
            // Callers get BookmakerMinProfitNotSet (decimal.MinValue) for a bookmaker with no
            // setting.
            return Get(bookie, out setting) ? setting.MinProfit : BookmakerSetting.BookmakerMinProfitNotSet;
        }

        public void SetCommission(BookmakerEnum bookie, decimal commission) { Set(bookie, s => s.Commission = commission); }
        public void SetRounding(BookmakerEnum bookie, decimal rounding) { Set(bookie, s => s.Rounding = rounding); }
        public void SetCurrency(BookmakerEnum bookie, string currency) { Set(bookie, s => s.Currency = currency); }
        public void SetDomain(BookmakerEnum bookie, string domain) { Set(bookie, s => s.Domain = domain); }
        public void SetTax(BookmakerEnum bookie, BookmakerSetting.TaxSetting tax) { Set(bookie, s => s.TaxSettings = tax); }
        public void SetMinProfit(BookmakerEnum bookie, decimal minProfit) { Set(bookie, s => s.MinProfit = minProfit); }
        public void SetMinProfitEnabled(BookmakerEnum bookie, bool enabled) { Set(bookie, s => s.MinProfitEnabled = enabled); }
        public void SetBrowseInExternalBrowser(BookmakerEnum bookie, bool external) { Set(bookie, s => s.BrowseInExternalBrowser = external); }
        public void SetRequired(BookmakerEnum bookie, bool required) { Set(bookie, s => s.Required = required); }
        public void SetMinOdds(BookmakerEnum bookie, decimal minOdds) { Set(bookie, s => s.MinOdds = minOdds); }

        public void SetCurrencyAll(string currency)
        {
            // The "All" and "None" methods change only existing settings; they add no new ones.
            foreach (BookmakerSetting setting in this) setting.Currency = currency;
        }

        public void SetRoundingAll(decimal rounding)
        {
            foreach (BookmakerSetting setting in this) setting.Rounding = rounding;
        }

        public void SetRequiredNone()
        {
            foreach (BookmakerSetting setting in this) setting.Required = false;
        }

        /// <summary>
        /// Drops the settings of discontinued bookmakers and gives the settings without a
        /// currency the given one. True if anything changed.
        /// </summary>
        public bool CleanupBookmakerSettings(string currency)
        {
            bool changed = false;
            foreach (BookmakerEnum bookie in Bookmakers.DiscontinuedBookmakers)
                changed |= Remove(bookie);
            // Only the items are changed in this loop, not the collection itself, so enumerating
            // with Where stays valid.
            foreach (BookmakerSetting setting in this.Where(s => String.IsNullOrEmpty(s.Currency)))
            {
                setting.Currency = currency;
                // For example, with "EUR" and two settings whose currency is empty, both get "EUR"
                // and the method returns true.
                changed = true;
            }
            return changed;
        }
    }
}
