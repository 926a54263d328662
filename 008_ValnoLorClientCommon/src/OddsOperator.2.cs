/*
 * Holds, for each bookmaker, an ordered list of odds operations built from bookmaker settings, and
 * applies that list to an odds entity. The settings constructor runs once and fills a map keyed by
 * the bookmaker's enum name. Operate later looks up the odds entity's Bookmaker string in that
 * map, so the two must match.
 */
using System.Collections.Generic;
using ValnoLor.Common;
using ValnoLor.Bookmaker;
using ValnoLor.Common.Constants;

namespace ValnoLor.Client.Common
{
    public class OddsOperator
    {
        /// <summary>
        /// Keyed by bookmaker name; a bookmaker appears only if it received at least one operation.
        /// </summary>
        private Dictionary<string, List<IOddsOperation>> _actions;

        public OddsOperator()
        {
            _actions = new Dictionary<string, List<IOddsOperation>>();
        }

        /// <summary>
        /// Operations are added in a fixed order: commission, then at most one bonus, then tax, and
        /// Operate runs them in that order.
        /// </summary>
        public OddsOperator(ValnoLor.Bookmaker.BookmakerSettingCollection settings)
        {
            _actions = new Dictionary<string, List<IOddsOperation>>();

            foreach (BookmakerEnum bookie in ValnoLor.Bookmaker.Bookmakers.GetNames())
            {
                var bm = BookmakerFactory.Get(bookie);
                // Bookmakers the factory doesn't return, or that have no setting, get no
                // operations.
                if (bm == null) continue;
                BookmakerSetting bs;
                if (!settings.Get(bookie, out bs)) continue;

                List<IOddsOperation> actions = new List<IOddsOperation>();

                if (bm.HasCommission)
                {
                    // Commission table is nested by sport name, then market type, so each sport
                    // and market pair can carry its own rate.
                    Dictionary<string,Dictionary<string,decimal>> obj = new Dictionary<string, Dictionary<string, decimal>>();
                    foreach (var sport in SportUtil.GetValuesForClient())
                    {
                        obj.Add(sport.ToString(), new Dictionary<string, decimal>());
                        foreach (var marketType in ValnoLor.Common.Constants.OddsType.GetNames())
                        {
                            var commission = settings.GetCommission(bookie, sport, marketType);
                            obj[sport.ToString()].Add(marketType, commission);
                        }
                    }
                    actions.Add(new CommissionOperation(obj));
                }

                if (bs.BonusSettings != null && bs.BonusSettings.Enabled)
                {
                    // Bonus type is matched against enum names as strings; a type that matches
                    // none of the three adds no bonus operation.
                    if (bs.BonusSettings.BonusType == BonusTypeEnum.FreeBet.ToString())
                        actions.Add(new FreeBetStakeNotReturnedBonusOperation());
                    else if (bs.BonusSettings.BonusType == BonusTypeEnum.FreeBetStakeReturned.ToString())
                        actions.Add(new FreeBetStakeReturnedBonusOperation());
                    else if (bs.BonusSettings.BonusType == BonusTypeEnum.DepositBonus.ToString())
                        actions.Add(new DepositBonusOperation());
                }

                // Tax is added whenever tax settings exist and their type is anything other than
                // the None name.
                if (bs.TaxSettings != null && bs.TaxSettings.TaxType != ValnoLor.Common.Constants.TaxTypeEnum.None.ToString())
                {
                    actions.Add(new TaxOperation(bs.TaxSettings.TaxType, bs.TaxSettings.TaxPercent));
                }

                if (actions.Count > 0) _actions.Add(bookie.ToString(), actions);
            }

        }

        public void Operate(ValnoLor.LightWeightModel.LightWeightEntityClasses.OddsEntityLight odds)
        {
            // OddsForCalculation is reset to the raw Odds before any operation runs, so a
            // bookmaker without operations ends up with unadjusted odds.
            odds.OddsForCalculation = odds.Odds;
            if (!_actions.ContainsKey(odds.Bookmaker)) return; 
            foreach (var operation in _actions[odds.Bookmaker])
            {
                operation.Operate(odds);
            }
        }

        public List<IOddsOperation> GetOperationsForBookmaker(string bookie)
        {
            // An unknown bookmaker gets a new empty list; a known one gets the stored list itself,
            // so changes to it alter later Operate calls.
            if (!_actions.ContainsKey(bookie)) return new List<IOddsOperation>();
            return _actions[bookie];
        }
    }
}
