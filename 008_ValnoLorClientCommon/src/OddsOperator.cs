/*
 * Keeps, per bookmaker name, an ordered list of odds adjustments built from user settings:
 * commission, bonus and tax. Operate resets OddsForCalculation to the raw odds and then runs that
 * bookmaker's operations in order. GetOperationsForBookmaker returns the operations with any
 * commission narrowed to one sport and market.
 */
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Bookmaker;
using ValnoLor.Calculate.Common;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;

namespace ValnoLor.Client.Common
{
    public class OddsOperator
    {
        /// <summary>
        /// Keyed by bookmaker name string. Only bookmakers with at least one operation have an
        /// entry.
        /// </summary>
        private Dictionary<string, List<IOddsOperation>> _actions;

        /// <summary>
        /// With this empty map, Operate only copies Odds into OddsForCalculation.
        /// </summary>
        public OddsOperator()
        {
            _actions = new Dictionary<string, List<IOddsOperation>>();
        }

        public OddsOperator(BookmakerSettingCollection settings)
        {
            _actions = new Dictionary<string, List<IOddsOperation>>();

            BookmakerSetting bookmakerSetting = default(BookmakerSetting);

            foreach (var b in Bookmakers.GetNames())
            {
                var bookmaker = BookmakerFactory.Get(b);

                if (bookmaker == null)
                    continue;

                // A bookmaker with no settings entry is skipped entirely, commission included,
                // even if HasCommission is true.
                if (!settings.Get(b, out bookmakerSetting))
                    continue;

                var ops = new List<IOddsOperation>();

                // Commission
                if (bookmaker.HasCommission)
                {
                    // The commission table is keyed by sport name, then odds type name. It has one
                    // rate for every client sport and every odds type.
                    var commissionDict = new Dictionary<string, Dictionary<string, decimal>>();

                    foreach (var sport in SportUtil.GetValuesForClient())
                    {
                        commissionDict.Add(sport.ToString(), new Dictionary<string, decimal>());

                        foreach (var oddsType in OddsType.GetNames())
                        {
                            var com = settings.GetCommission(b, sport, oddsType);
                            commissionDict[sport.ToString()].Add(oddsType, com);
                        }
                    }

                    ops.Add(new CommissionOperation(commissionDict));
                }

                // Bonus
                if (bookmakerSetting.BonusSettings != null && bookmakerSetting.BonusSettings.Enabled)
                {
                    // The bonus type is compared as a string against enum names. A value matching
                    // none of the three adds no bonus operation.
                    if (bookmakerSetting.BonusSettings.BonusType == BonusTypeEnum.Freebet.ToString())
                        ops.Add(new FreeBetStakeNotReturnedBonusOperation());
                    else if (bookmakerSetting.BonusSettings.BonusType == BonusTypeEnum.RevertedFreebet.ToString())
                        ops.Add(new FreeBetStakeReturnedBonusOperation());
                    else if (bookmakerSetting.BonusSettings.BonusType == BonusTypeEnum.Deposit.ToString())
                        ops.Add(new DepositBonusOperation());
                }

                // Tax
                if (bookmakerSetting.TaxSettings != null && bookmakerSetting.TaxSettings.TaxType != TaxTypeEnum.NoTax.ToString())
                    ops.Add(new TaxOperation(bookmakerSetting.TaxSettings.TaxType, bookmakerSetting.TaxSettings.TaxPercent));

                // The key is the bookmaker's name string. Operate looks it up by odds.Bookmaker,
                // so both must spell the name the same way.
                if (ops.Count > 0)
                    _actions.Add(b.ToString(), ops);
            }
        }

        public void Operate(OddsEntityLight odds)
        {
            // Resetting first means each call starts from the raw odds instead of building on a
            // previous call's result. This also holds for bookmakers with no operations.
            odds.OddsForCalculation = odds.Odds;

            if (!_actions.ContainsKey(odds.Bookmaker))
                return;

            // Operations run in the order they were added: commission, then bonus, then tax.
            foreach (var oo in _actions[odds.Bookmaker])
            {
                oo.Operate(odds);                        
            }
        }

        /// <summary>
        /// An unknown bookie gets a new empty list. Otherwise every CommissionOperation in the
        /// returned list is restricted to the given sport and odds type through
        /// UseOnlySportAndMarket.
        /// </summary>
        public List<IOddsOperation> GetOperationsForBookmaker(string bookie, string sport, string oddsType)
        {
            if (!_actions.ContainsKey(bookie))
                return new List<IOddsOperation>();

            var ops = (List<IOddsOperation>)_actions[bookie].DeepCopyFast();

            // Fix commission operation if there is any
            ops.OfType<CommissionOperation>().ToList().ForEach(op => op.UseOnlySportAndMarket(sport, oddsType));

            return ops;
        }
    }
}
