/*
 * Refreshes the Betfair exchange odds held in an arb data set. Refresh throttles calls to at least
 * one second apart, checks the session and collects the distinct market IDs of the Betfair odds.
 * It splits them into batches sized by the API request weight and runs each batch on the thread
 * pool through WorkerRefresh. Each worker fetches market books and records one Modification per
 * odds whose best price or depth changed. Refresh then waits for all workers, sorts the merged
 * operations by ID and applies them as one delta. Except under application code "VB", each price
 * level must also keep the linked arbs at or above the bookmakers' minimum profit for its depth.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using ValnoLor.BetfairAPI;
using ValnoLor.BetfairAPI.TO;
using ValnoLor.Bookmaker;
using static ValnoLor.Bookmaker.BetFairAPI;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Logging;
using ValnoLor.LightWeightModel;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.Calculate.Common;
using ValnoLor.Calculate.Common.Bets;
using ValnoLor.Calculate.Common.Market;
using ValnoLor.LightWeightModel.Transport;
using ValnoLor.LightWeightModel.Utils;
using Arb = ValnoLor.Calculate.Common.Bets.Arb;

namespace ValnoLor.Client.Common
{
    public partial class BetfairRefresher 
    {
        /// <summary>
        /// Odds are matched on the string form of this value, while the session check and client
        /// creation use BookmakerEnum.BetFairV2.
        /// </summary>
        static private readonly BookmakerEnum betfair = BookmakerEnum.Betfair;

        // at least 1 sec between refresh calls
        static private long MinDelayBetweenRefreshCalls = 1000;

        static private readonly string betfairName = betfair.ToString();

        private BookmakerSetting setting;
        private BookmakerSettingCollection bookmakerSettingCollection;

        /// <summary>
        /// Holds one exchange price level, converted from the API's doubles to decimal so it
        /// compares directly with the entity's Odds and MarketDepth.
        /// </summary>
        private class OddsAndDepth
        {
            public decimal Odds { get; private set; }
            public decimal MarketDepth { get; private set; }
            public OddsAndDepth(double odds, double depth)
            {
                Odds = (decimal)odds;
                MarketDepth = (decimal)depth;
            }
        }
         
        public BetfairRefresher(BookmakerSettingCollection bookmakerSettingCollection, string applicationCode)
        {
            this.bookmakerSettingCollection = bookmakerSettingCollection;
            _applicationCode = applicationCode;
            // Loads the Betfair setting into the setting field; the constructor also starts
            // refreshTimer, so a Refresh within a second of construction waits.
            bookmakerSettingCollection.Get(betfair, out setting);            
            refreshTimer.Start();
            requestTimer.Start();
        }

        /// <summary>
        /// Shared by every Refresh call on this instance; it measures time since the previous call
        /// started, for the one second spacing.
        /// </summary>
        private StopWatch refreshTimer = new StopWatch();
        private StopWatch requestTimer = new StopWatch();
        private string _applicationCode;

        public IArbData Refresh(IArbData arbData, string sessionToken, Action<string> printStatusDel)
        {
            // Same as the overload below, with the change flag discarded.
            bool unused;
            return Refresh(arbData, sessionToken, printStatusDel, out unused);
        }

        public IArbData Refresh(IArbData arbData, string sessionToken, Action<string> printStatusDel, out bool dataChanged)
        {
            // All reads and edits below go to this clone, and the clone (or the result of applying
            // the delta to it) is what gets returned.
            IArbData diff = arbData.Clone();
            
            StopWatch refreshTS = new StopWatch();
            refreshTS.Start();
            // If the previous call began 300 ms ago, this sleeps 700 ms; after more than 1000 ms
            // no sleep happens.
            long sleepTime = MinDelayBetweenRefreshCalls - refreshTimer.ElapsedMilliseconds;
            if (sleepTime > 0)
            {
                Thread.Sleep((int)sleepTime);
            }
            refreshTimer.Reset();
            refreshTimer.Start();
            // When the keep-alive check fails, the clone is returned unchanged with dataChanged
            // false and no requests are sent.
            IClient client = GetClient(sessionToken);
            if (client == null)
            {
                dataChanged = false;
                return diff;
            }

            StopWatch preProfitTS = new StopWatch();
            preProfitTS.Start();
            Dictionary<string, List<ProfitHighEnoughParams>> pheParamsMap = new Dictionary<string, List<ProfitHighEnoughParams>>();
            // Under "VB" the map stays empty, so workers find no profit parameters and take the
            // best available price.
            if (_applicationCode != "VB")
                pheParamsMap = CreateProfitHighEnoughParamsMap(diff);
            preProfitTS.Stop();

            
            // Workers later read the Sport set here in their Asian handicap runner filter; odds
            // whose match is missing from the entity list keep their current Sport.
            List<OddsEntityLight> betfairOdds = diff.EntityList.OfType<OddsEntityLight>().Where(o => o.Bookmaker == betfairName).ToList();
            var matches = diff.EntityList.OfType<MatchEntityLight>();
            foreach (var byMatch in betfairOdds.GroupBy(o => o.MatchID))
            {
                var match = matches.FirstOrDefault(m => m.MatchID == byMatch.Key);
                if (match == null)
                    continue;
                byMatch.ToList().ForEach(o =>
                {
                    o.Bookmaker = betfairName;
                    o.Sport = match.Sport;
                });
            }
            // Distinct, so a market with several runners or sides is requested only once.
            var marketIdList = betfairOdds.Select(o => OddsInfo.FromString(o.OddsInfo).FullMarketId).Distinct().ToList();

            PriceProjection priceProjection = new PriceProjection
            {
                PriceData = new HashSet<PriceData> { PriceData.EX_BEST_OFFERS }, // note: it's BEST_OFFERS
                ExBestOffersOverrides = new ExBestOffersOverrides { BestPricesDepth = 5 }, // we can miss some bigger arbs, true
                Virtualise = true,
            };
            // Batch size is the number of markets one request may carry before exceeding the API
            // weight limit for the chosen price data.
            int batchSize = APILimits.MaxRequestWeight / RequestWeight.Weight(priceProjection.PriceData);
            // With 45 market IDs and a batch size of 10, this gives ceil(4.5) = 5 queries; zero
            // market IDs give zero queries.
            int queries = (int)Math.Ceiling((decimal)marketIdList.Count / (decimal)batchSize);

            if (queries > 0)
            {

                // One wait handle and one operation list per batch, so each worker writes only to
                // its own list and needs no locking.
                ManualResetEvent[] doneEvents = new ManualResetEvent[queries];
                List<DeltaOperation>[] opLists = new List<DeltaOperation>[queries];

                StopWatch loopTS = new StopWatch();
                loopTS.Start();
                // Start workers using a QueueUserWorkItem
                for (int i = 0; i < queries; i++)
                {
                    // After every MaxRequestsPerSecond batches, waits for the rest of the current
                    // second measured by loopTS, then restarts it; for example, with a limit of 5,
                    // batches 5 and 10 can wait.
                    if (i > 0 && i % APILimits.MaxRequestsPerSecond == 0)
                    {
                        double sleepTime1 = TimeSpan.FromSeconds(1).TotalMilliseconds - loopTS.ElapsedMilliseconds;
                        if (sleepTime1 > 0)
                        {
                            Thread.Sleep((int)sleepTime1);
                        }
                        loopTS.Restart();
                    }
                    // Continuing the 45-market example, batch 4 starts at 40 with count 5, so
                    // realBatchSize is 5 rather than 10.
                    int start = batchSize * i;
                    int count = marketIdList.Count - start;
                    int realBatchSize = count >= batchSize ? batchSize : count;

                    WorkerParameters parameters = new WorkerParameters();
                    parameters.Client = client;
                    parameters.PheParamsMap = pheParamsMap;
                    parameters.BetfairOdds = betfairOdds;
                    parameters.MarketIds = new HashSet<string>(marketIdList.GetRange(start, realBatchSize));
                    parameters.PriceProjection = priceProjection;
                    doneEvents[i] = new ManualResetEvent(false);
                    opLists[i] = new List<DeltaOperation>();
                    parameters.DoneEvent = doneEvents[i];
                    parameters.Operations = opLists[i];
                    // The struct is boxed for the callback; its reference fields (client, odds
                    // list, map, operation list, event) are shared with the worker.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(WorkerRefresh), parameters);
                }

                // Wait for all threads to execute
                WaitHandle.WaitAll(doneEvents);

                // merge opLists
                int size = opLists.Sum(l => l.Count);
                // Lists are merged only after WaitAll, when no worker is still adding to them.
                List<DeltaOperation> ops = new List<DeltaOperation>(size);
                foreach (List<DeltaOperation> l in opLists)
                {
                    ops.AddRange(l);
                }
                // Sorting by ID gives the delta a fixed order, whatever order the workers finished
                // in.
                ops.Sort((d1, d2) => d1.ID.CompareTo(d2.ID));
                ArbDataDelta delta = new ArbDataDelta();
                foreach (DeltaOperation operation in ops)
                    delta.AddOperation(operation);
                // A failed or skipped batch adds no operations, so its odds keep their old values
                // while the other batches still apply.
                diff = diff.ApplyDelta(delta);
                dataChanged = ops.Count > 0;
            }
            else
            {
                dataChanged = false;
            }
            refreshTS.Stop();
            return diff;
        }

        /// <summary>
        /// Returns null when the API raises APINGException, after logging a warning; any other
        /// exception reaches the caller's catch.
        /// </summary>
        private IList<MarketBook> GetMarketData(IClient client, HashSet<string> marketIds, PriceProjection priceProjection)
        {
            try
            {
                StopWatch t = new StopWatch();
                t.Start();
                IList<MarketBook> tmp = client.listMarketBook(marketIds.ToList<string>(), priceProjection);
                t.Stop();
                return tmp;
            }
            catch (APINGException e)
            {
                LogEngine.Log(string.Format("Betfair listMarketBook Exception: {0}", e.ToString()), LogLevel.WARNING);
                return null;
            }
        }

        /// <summary>
        /// Return the client if the session is valid
        /// </summary>
        private IClient GetClient(string sessionToken)
        {
            // Only a Success status yields a client; any other status makes Refresh return early.
            KeepAliveResponse keepAlive = Account.KeepAlive(sessionToken, BookmakerEnum.BetFairV2);
            if (keepAlive.Status == KeepAliveStatus.Success)
            {
                return ClientFactory.CreateClient(sessionToken, BookmakerEnum.BetFairV2);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Carries one batch's inputs and its output list and done event into the thread pool
        /// callback.
        /// </summary>
        private struct WorkerParameters
        {
            public List<OddsEntityLight> BetfairOdds;
            public HashSet<string> MarketIds;
            public IClient Client;
            public PriceProjection PriceProjection;
            public Dictionary<string, List<ProfitHighEnoughParams>> PheParamsMap;
            public List<DeltaOperation> Operations;
            public ManualResetEvent DoneEvent;                      
        }

        void WorkerRefresh(object threadContext)
        {
            // Using struct instead of tuple since this method is called many times
            WorkerParameters parameters = (WorkerParameters)threadContext;
            //Just to make sure that the worker is signaled if there is any error (but still keeps the compiler happy)
            try
            {
                // A null result ends the worker with no operations; the finally block still
                // signals its event.
                IList<MarketBook> marketBooks = GetMarketData(parameters.Client, parameters.MarketIds, parameters.PriceProjection);

                if (marketBooks == null)
                    return;

                // Indexes the returned books by market ID; a repeated ID keeps the last book.
                var marketIdsToDataMap = new Dictionary<string, MarketBook>();
                foreach (MarketBook mb in marketBooks)
                {
                    MarketBook cMb = mb;   // Access to modified closure
                    marketIdsToDataMap[cMb.MarketId] = cMb;
                }

                // Every worker walks the full Betfair odds list and handles only odds whose market
                // was in its own batch.
                foreach (OddsEntityLight o in parameters.BetfairOdds)
                {
                    OddsInfo oi = OddsInfo.FromString(o.OddsInfo);
                    long selectionId = oi.SelectionId;
                    String fullMarketId = oi.FullMarketId;

                    if (!marketIdsToDataMap.ContainsKey(fullMarketId)) continue;
                    MarketBook marketBook = marketIdsToDataMap[fullMarketId];

                    // A missing Limit1 counts as handicap 0 when matching soccer Asian handicap
                    // runners.
                    decimal handicap = o.Limit1 ?? 0;

                    //
                    // Find runner corresponding to the odds and update odds if the betting option is still available
                    //
                    var runners = marketBook.Runners.Where(e => e.SelectionId.Equals(selectionId) &&
                                                                (!(o.OddsType.Equals("AsianHandicap") &&
                                                                   o.Sport.Equals(SportEnum.Soccer.ToString())) ||
                                                                 (decimal) e.Handicap.Value == handicap))
                        .ToList();
                    // First throws when no runner matches; the catch below then ends this worker,
                    // and odds later in its list are not updated.
                    Runner runner = runners.First();

                    // Lay odds, and all odds under "VB", have no profit-check parameters; their
                    // empty list keeps no level, so the best price is taken below.
                    List<ProfitHighEnoughParams> pheParams;
                    if (!parameters.PheParamsMap.TryGetValue(o.OddsID, out pheParams))
                        pheParams = new List<ProfitHighEnoughParams>();
                    
                    // A back odds takes the highest price among the levels whose size passes the
                    // profit check; for example, with levels 2.10 (size 5) and 2.08 (size 50)
                    // where only size 50 passes, it takes 2.08 with depth 50.
                    if (o.Back && runner.ExchangePrices.AvailableToBack.Count > 0)
                    {
                        List<OddsAndDepth> liqList = runner.ExchangePrices.AvailableToBack.Where(ps => ProfitHighEnoughForSide(pheParams, (decimal) ps.Size)).
                            OrderByDescending(ps => ps.Price).Select(ps => new OddsAndDepth(ps.Price, ps.Size)).ToList();

                        // When no level passes, the highest back price is used with its own size,
                        // so an available runner is never left unpriced.
                        var maxOddsAndDepth = liqList.Count > 0 ? liqList[0] : runner.ExchangePrices.AvailableToBack.OrderByDescending(ps => ps.Price).Select(ps => new OddsAndDepth(ps.Price, ps.Size)).First();

                        // Odds or depth has changed, add modified operation
                        var changes = new List<NamedValue>();
                        if (maxOddsAndDepth.Odds != o.Odds)
                        {
                            changes.Add(new NamedDecimal("Odds", maxOddsAndDepth.Odds));
                        }

                        if (maxOddsAndDepth.MarketDepth != o.MarketDepth)
                        {
                            changes.Add(new NamedDecimal("MarketDepth", maxOddsAndDepth.MarketDepth));
                        }

                        // One modification per odds: ApplyDelta applies only one operation per
                        // entity, so a second one for the same odds would be dropped.
                        if (changes.Count > 0)
                        {
                            parameters.Operations.Add(new Modification(o.ID, changes));
                        }
                    }
                    else if (!o.Back && runner.ExchangePrices.AvailableToLay.Count > 0)
                    {
                        // A lay odds takes the lowest lay price that passes, since a lower lay
                        // price is better for the layer.
                        List<OddsAndDepth> liqList = runner.ExchangePrices.AvailableToLay.Where(ps => ProfitHighEnoughForSide(pheParams, (decimal)ps.Size))
                            .OrderBy(ps => ps.Price).Select(ps => new OddsAndDepth(ps.Price, ps.Size)).ToList();

                        // When no level passes, the lowest lay price is used with its own size.
                        var minOddsAndDepth = liqList.Count > 0 ? liqList[0] : runner.ExchangePrices.AvailableToLay.OrderBy(ps => ps.Price).Select(ps => new OddsAndDepth(ps.Price, ps.Size)).First();

                        var changes = new List<NamedValue>();
                        if (minOddsAndDepth.Odds != o.Odds)
                        {
                            changes.Add(new NamedDecimal("Odds", minOddsAndDepth.Odds));
                        }

                        if (minOddsAndDepth.MarketDepth != o.MarketDepth)
                        {
                            changes.Add(new NamedDecimal("MarketDepth", minOddsAndDepth.MarketDepth));
                        }

                        // One modification per odds: ApplyDelta applies only one operation per
                        // entity, so a second one for the same odds would be dropped.
                        if (changes.Count > 0)
                        {
                            parameters.Operations.Add(new Modification(o.ID, changes));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Operations added before the exception stay in this worker's list and are still
                // merged by Refresh.
                LogEngine.Log("BetfairRefresher.WorkerRefresh failed. Logged out? Exception: " + e, LogLevel.Error);
            }
            //Just to make sure that the worker is signaled if there is any error
            finally
            {
                // Signalling here on every path lets WaitAll in Refresh return even after an early
                // return or exception.
                parameters.DoneEvent.Set();
            }
        }

        /// <summary>
        /// Builds, for each back odds ID, one parameter set per arb that uses it, so a price level
        /// can be checked against those arbs' minimum profits.
        /// </summary>
        private Dictionary<string, List<ProfitHighEnoughParams>> CreateProfitHighEnoughParamsMap(IArbData arbData)
        {
            IEnumerable<OddsEntityLight> odds = arbData.EntityList.OfType<OddsEntityLight>();
            // Maps entity IDs to denormalized entities; bet IDs are looked up here and cast to
            // ArbEntityLight.
            var refData = DenormalizerFactory.Get(_applicationCode).Denormalize(arbData.EntityList).ToDictionary(e => e.ID);
            var betOdds = arbData.EntityList.OfType<BetOddsEntityLight>().ToList();
            // Groups BetOdds rows by OddsID, one list per distinct odds.
            var betOddsMap = betOdds.Select(e => e.OddsID).Distinct().ToDictionary(oid => oid, e => new List<BetOddsEntityLight>());
            foreach (var bo in betOdds)
            {
                betOddsMap[bo.OddsID].Add(bo);
            }
            // Only back odds get entries, which is why lay odds reach the worker with an empty
            // parameter list.
            IEnumerable<OddsEntityLight> toBeRefreshed = odds.Where(o => o.Back);
            Dictionary<string, List<ProfitHighEnoughParams>> map = new Dictionary<string, List<ProfitHighEnoughParams>>();
            foreach (OddsEntityLight o in toBeRefreshed)
            {
                map[o.OddsID] = new List<ProfitHighEnoughParams>();
                foreach (BetOddsEntityLight bcw in betOddsMap[o.OddsID])
                {
                    string betID = bcw.BetID;
                    ArbEntityLight arb = (ArbEntityLight)refData[betID];
                    bool threeways = arb.Outcomes.Length == 3;
                    // Takes the first odds of each arb outcome and puts the odds being refreshed
                    // into its own column, so the arb is computed with this odds in place.
                    var outcomes = arb.Outcomes.Select(l => l.First()).ToArray();
                    outcomes[bcw.ColumnIndex] = o;
                    // The calculation group string must parse to an ArbTypeID; it sets the market
                    // rule used by the Arb.
                    Arb theBet = new Arb(outcomes.Select(e => (decimal)e.Odds).ToArray(), outcomes.Select(e => (decimal)e.Commission).ToArray(), outcomes.Select(e => e.Back).ToArray(), new MarketRule((ArbTypeID)Enum.Parse(typeof(ArbTypeID), arb.CalculationGroup)));
                    int colIdx = bcw.ColumnIndex;

                    // Bookmaker min profit
                    decimal[] minProfits = new decimal[3];
                    for (int j = 0; j < outcomes.Count(); j++)
                    {
                        var bmEnum = Bookmakers.ParseToEnum(outcomes[j].Bookmaker);
                        // A bookmaker without an enabled minimum gets the BookmakerMinProfitNotSet
                        // sentinel, which ProfitHighEnoughParams uses to decide SkipCalculation.
                        minProfits[j] = bookmakerSettingCollection.GetMinProfitEnabled(bmEnum) ? bookmakerSettingCollection.GetMinProfit(bmEnum) :
                            BookmakerSetting.BookmakerMinProfitNotSet;                        
                    }

                    map[o.OddsID].Add(new ProfitHighEnoughParams(theBet, threeways, colIdx, 
                        minProfits[0], minProfits[1], minProfits[2]));
                }
            }
            return map;
        }

        /// <summary>
        /// Checks whether any of the combinations in the _params list still reaches the
        /// min profit of its bookmakers when the stake on the refreshed column is limited
        /// by the market depth. Returns true when no min profit is set or the check fails,
        /// and false when the market depth is zero or less.
        /// </summary>
        private static bool ProfitHighEnoughForSide(List<ProfitHighEnoughParams> _params, decimal marketDepth)
        {
            // Parameters are tested in list order, and the first decisive one sets the result; an
            // empty list returns false.
            foreach (ProfitHighEnoughParams para in _params)
            {
                // No min profit set, return refresh
                if (para.SkipCalculation)
                    return true;
                // Checked after SkipCalculation, so a set with no minimum profit accepts even a
                // zero-size level.
                if (marketDepth <= 0)
                    return false;
                try
                {
                    // Sets the stake on the refreshed column to the level's size on the shared
                    // Arb, then reads the resulting profit of each outcome right away.
                    para.Arb.SetMaxStakeOnBet(marketDepth, (BetNumberEnum)para.ColumnIdx);
                    // Passes when any single outcome's profit reaches its bookmaker's minimum; the
                    // third outcome counts only for three-way arbs.
                    if (para.Arb.Profit[0] >= para.MinProfit1 ||
                        para.Arb.Profit[1] >= para.MinProfit2 ||
                        (para.Threeway && para.Arb.Profit[2] >= para.MinProfit3))
                    {
                        return true;
                    }
                }
                catch (Exception)
                {
                    LogEngine.Log("Error when checking profit from marketdepth ", LogLevel.ERROR);
                    return true;
                }
                
            }
            return false;
        }

        /// <summary>
        /// One arb that uses a back odds, with the column that odds fills and the minimum profit
        /// for each outcome's bookmaker.
        /// </summary>
        private class ProfitHighEnoughParams
        {
            public Arb Arb;
            public bool Threeway;
            public int ColumnIdx;

            public decimal MinProfit1;
            public decimal MinProfit2;
            public decimal MinProfit3 = BookmakerSetting.BookmakerMinProfitNotSet;
            public bool SkipCalculation = false;
            public ProfitHighEnoughParams(Arb arb, bool threeWay, int columnIdx,
                decimal minProfit1, decimal minProfit2, decimal minProfit3) 
            {
                this.Arb = arb;
                this.Threeway = threeWay;
                this.ColumnIdx = columnIdx;
                this.MinProfit1 = minProfit1;
                this.MinProfit2 = minProfit2;
                this.MinProfit3 = minProfit3;
                // Only when all three minimums equal the sentinel is the profit calculation
                // skipped, so every price level passes.
                if (MinProfit1 == BookmakerSetting.BookmakerMinProfitNotSet &&
                    MinProfit2 == BookmakerSetting.BookmakerMinProfitNotSet &&
                    MinProfit3 == BookmakerSetting.BookmakerMinProfitNotSet)
                {
                    SkipCalculation = true;
                }
            }
        }        
    }
}
