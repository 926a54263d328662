/*
 * Refreshes the Betfair odds inside a set of arb data. Refresh limits itself to one run per
 * MinDelayBetweenRefreshCalls milliseconds and checks the session with a keep-alive. It then
 * collects the distinct market ids of the Betfair odds in a clone of the data and splits them into
 * batches sized by the API request-weight limit. Each batch is queued to the thread pool with its
 * own operation list and done event, and queuing is paced by APILimits.MaxRequestsPerSecond. Once
 * every event is signalled, the operations are merged, sorted by ID and applied to the clone as
 * one delta. ProfitHighEnoughParams lists built per Betfair odds let ProfitHighEnoughForSide judge
 * whether a market depth still allows the required profit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ValnoLor.BetfairAPI;
using ValnoLor.BetfairAPI.TO;
using ValnoLor.Bookmaker;
using ValnoLor.Bookmaker.BetFairAPI;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Common.Market;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.Transport;
using ValnoLor.LightWeightModel.Utils;
using ValnoLor.Logging;

namespace ValnoLor.Client.Common
{
    // No probability calculations, just refreshes the Betfair odds
    public class BetfairRefresher
    {
        // Don't refresh too fast
        private static long MinDelayBetweenRefreshCalls = 1000;
        /// <summary>
        /// BetfairApi odds are treated exactly like Betfair: both names are matched when selecting
        /// odds, and BetfairApi is mapped to Betfair when reading settings.
        /// </summary>
        private static readonly BookmakerEnum betfairApi = BookmakerEnum.BetfairApi;
        private static readonly BookmakerEnum betfair = BookmakerEnum.Betfair;
        private static readonly string betfairName = betfair.ToString();
        /// <summary>
        /// Filled through the out parameter of bookmakerSettingCollection.Get in the constructor.
        /// </summary>
        private BookmakerSetting setting;
        private BookmakerSettingCollection bookmakerSettingCollection;

        /// <summary>
        /// Measures time since the start of the last Refresh and persists across calls; because it
        /// starts in the constructor, a first call made within a second of construction also waits.
        /// </summary>
        StopWatch refreshTimer = new StopWatch();
        StopWatch requestTimer = new StopWatch();

        public BetfairRefresher(BookmakerSettingCollection bookmakerSettingCollection)
        {
            this.bookmakerSettingCollection = bookmakerSettingCollection;
            bookmakerSettingCollection.Get(betfair, out setting);
            refreshTimer.Start();
            requestTimer.Start();
        }

        // Refreshes arbs with info from Betfair
        public IArbData Refresh(IArbData arbData, string sessionToken, Action<String> printStatusDel)
        {
            // Convenience overload for callers that do not need to know whether any operation was
            // applied.
            bool dataChanged;
            return Refresh(arbData, sessionToken, printStatusDel, out dataChanged);
        }

        public IArbData Refresh(IArbData arbData, string sessionToken, Action<String> printStatusDel, out bool dataChanged)
        {
            // All later edits, the bookmaker renaming and the delta, go through this clone, and
            // the clone (or the result of ApplyDelta on it) is what gets returned instead of
            // arbData.
            IArbData data = arbData.Clone();
            StopWatch totalTime = new StopWatch();
            totalTime.Start();

            // Refresh at most once per second, measured from the start of the previous refresh (regardless of actual request time)
            long delayBetweenCalls = MinDelayBetweenRefreshCalls - refreshTimer.ElapsedMilliseconds;
            if (delayBetweenCalls > 0)
            {
                Thread.Sleep((int) delayBetweenCalls);
            }

            // The timer restarts before the keep-alive, so a call that ends early for an inactive
            // session still counts towards the pacing of the next call.
            refreshTimer.Reset();
            refreshTimer.Start();

            // A null client means the session is not active; the clone is returned unchanged and
            // dataChanged is false.
            IClient client = GetClient(sessionToken);
            if (client == null)
            {
                dataChanged = false;
                return data;
            }

            //
            // Find all Betfair odds and their market ids
            //
            StopWatch totalPhe = new StopWatch();
            totalPhe.Start();
            // Built before the renaming below, while odds may still carry the BetfairApi name; the
            // map is keyed by OddsID and shared read-only by every batch job.
            Dictionary<string, List<ProfitHighEnoughParams>> pheParamsMap = CreateProfitHighEnoughParamsMap(data);
            totalPhe.Stop();

            List<OddsEntityLight> betfairOdds = data.EntityList.OfType<OddsEntityLight>().
                Where(e => StringHelper.EqualsAny(e.Bookmaker, betfair.ToString(), betfairApi.ToString())).ToList();
            // Betfair API bookmaker is not supported in the client and changes to betfair, as it behaves the same as Betfair
            foreach (OddsEntityLight e in betfairOdds)
            {
                e.Bookmaker = betfairName;
            }
            // Several odds in the same market yield one id, so each market is requested once.
            List<string> marketIds = betfairOdds.Select(o => OddsInfo.FromString(o.OddsInfo).FullMarketId).Distinct().ToList();

            var priceProjection = new PriceProjection
            {
                PriceData = new HashSet<PriceData>
                {
                    PriceData.EX_BEST_OFFERS
                },
                Virtualise = true,
                ExBestOffersOverrides = new ExBestOffersOverrides
                {
                    BestPricesDepth = 5
                }
            };
            // Example with assumed limits: if the weight allows 40 markets per request and there
            // are 95 ids, numMarketRequests is ceil(95 / 40) = 3, giving batches of 40, 40 and 15
            // markets.
            int maxMarketsPerRequest = APILimits.MaxRequestWeight / RequestWeight.Weight(priceProjection.PriceData);
            int numMarketRequests = (int)Math.Ceiling((double)marketIds.Count / maxMarketsPerRequest);

            // One job for each marketBook request (batch of market ids)
            if (numMarketRequests > 0)
            {
                // One event and one operation list per batch, indexed like the batch, so results
                // can be merged after all jobs finish.
                ManualResetEvent[] doneEvents = new ManualResetEvent[numMarketRequests];

                List<DeltaOperation>[] operationsArray = new List<DeltaOperation>[numMarketRequests];
                StopWatch marketCatalogueTimer = new StopWatch();
                marketCatalogueTimer.Start();
                //Don't overload the API with too many requests per second
                for (int i = 0; i < numMarketRequests; i++)
                {
                    // After every MaxRequestsPerSecond queued jobs, waits out the rest of the
                    // current one-second window, then starts a new window.
                    if (i > 0 && i % APILimits.MaxRequestsPerSecond == 0)
                    {
                        double sleepTime = 1000-marketCatalogueTimer.ElapsedMilliseconds;
                        if (sleepTime > 0)
                        {
                            Thread.Sleep((int)sleepTime);
                        }
                        marketCatalogueTimer.Restart();
                    }

                    int fromIndex = maxMarketsPerRequest * i;
                    int length = marketIds.Count - fromIndex;
                    // Only the last batch can be shorter than maxMarketsPerRequest; in the 95-id
                    // example, i = 2 gives fromIndex 80, length 15.
                    int numMarkets = length >= maxMarketsPerRequest ? maxMarketsPerRequest : length;


                    WorkerParameters workerParameters = new WorkerParameters();
                    workerParameters.Client = client;
                    workerParameters.PheParamsMap = pheParamsMap;
                    workerParameters.BetfairOdds = betfairOdds;
                    // A contiguous slice of the distinct id list, so no market appears in two
                    // batches.
                    workerParameters.MarketIds = new HashSet<string>(marketIds.GetRange(fromIndex, numMarkets));
                    workerParameters.PriceProjection = priceProjection;

                    doneEvents[i] = new ManualResetEvent(false);
                    // Each job writes only to its own list, so the jobs never share a List while
                    // running; merging happens on this thread after WaitAll.
                    operationsArray[i] = new List<DeltaOperation>();

                    workerParameters.DoneEvent = doneEvents[i];
                    workerParameters.Operations = operationsArray[i];
                    // WorkerParameters is a struct and is boxed here, but its reference fields
                    // still point at the same list, event and map that Refresh reads afterwards.
                    ThreadPool.QueueUserWorkItem(WorkerRefresh, workerParameters);
                }

                // Wait for thread pool calls to finish
                WaitHandle.WaitAll(doneEvents);

                // Avoid allocating new list every time
                int numOperations = operationsArray.Sum(l => l.Count);
                // Capacity is preset to the total count so AddRange never has to grow the list.
                List<DeltaOperation> operationsList = new List<DeltaOperation>(numOperations);

                foreach (List<DeltaOperation> operations in operationsArray)
                {
                    operationsList.AddRange(operations);
                }

                // Jobs finish in any order; sorting by ID makes the delta's operation order
                // independent of thread timing.
                operationsList.Sort((d1, d2) => d1.ID.CompareTo(d2.ID));

                // Create delta to make modifications in original list (editing active child in client lists causes problems)
                ArbDataDelta delta = new ArbDataDelta();
                foreach (DeltaOperation op in operationsList)
                    delta.AddOperation(op);
                // ApplyDelta returns the updated data; dataChanged is true as soon as a single
                // operation was produced.
                data = data.ApplyDelta(delta);
                dataChanged = operationsList.Count > 0;
            }
            else
            {
                dataChanged = false;
            }
            totalTime.Stop();
            return data;
        }

        /// <summary>
        /// Carries everything one batch job needs; Operations and DoneEvent are the job's outputs
        /// back to Refresh.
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

        /// <summary>
        /// Returns null when the API raises an APINGException after logging it; other exceptions
        /// propagate to the caller.
        /// </summary>
        private IList<MarketBook> GetMarketData(IClient client, HashSet<string> marketIds, PriceProjection priceProjection)
        {
            StopWatch lmbTimer;
            try
            {
                lmbTimer = new StopWatch();
                lmbTimer.Start();
                IList<MarketBook> result = client.listMarketBook(marketIds.ToList(),
                    priceProjection);
                lmbTimer.Stop();
                return result;
            }
            catch (APINGException ex)
            {
                LogEngine.Log(String.Format("Betfair listMarketBook Exception: {0}", ex.ToString()), LogLevel.Error);
                return null;
            }
        }

        // Session tokens are keep alive if the account is active and logout automatically otherwise
        private IClient GetClient(string sessionToken)
        {
            // Any status other than USER_IS_ACTIVE_AND_SESSION_ALIVE yields null, which Refresh
            // treats as nothing to refresh.
            KeepAliveResponse keepAliveResponse = Account.KeepAlive(sessionToken);
            // User is still active and session is alive
            if (keepAliveResponse.Status == KeepAliveStatus.USER_IS_ACTIVE_AND_SESSION_ALIVE)
            {
                IClient c = ClientFactory.CreateClient(sessionToken);
                return c;
            }
            return null;
        }

        /// <summary>
        /// Holds an odds value and its available market depth as decimals; the double-to-decimal
        /// casts throw OverflowException for NaN, infinity or out-of-range values.
        /// </summary>
        private class OddsAndDepth
        {
            public OddsAndDepth(double odds, double depth)
            {
                Odds = (decimal)odds;
                MarketDepth = (decimal)depth;
            }

            public decimal Odds { get; private set; }
            public decimal MarketDepth { get; private set; }
        }

        /// <summary>
        /// For each Betfair odds, builds one ProfitHighEnoughParams per arb it belongs to, keyed by
        /// OddsID; an odds with no ArbOdds row makes the oddsArbOddsMap lookup below throw
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<string, List<ProfitHighEnoughParams>> CreateProfitHighEnoughParamsMap(IArbData arbData)
        {
            IEnumerable<OddsEntityLight> betfairOdds = arbData.EntityList.OfType<OddsEntityLight>();
            // ToDictionary throws if two denormalized arbs share an ArbID.
            Dictionary<string, ArbEntityLight> arbMap = Denormalizer.Default.DenormalizeArbs(arbData.EntityList).ToDictionary(e => e.ArbID);

            List<ArbOddsEntityLight> arbOddsList = arbData.EntityList.OfType<ArbOddsEntityLight>().ToList();
            // Groups ArbOdds rows by the odds they reference, so an odds used in several arbs is
            // visited once per arb.
            Dictionary<string, List<ArbOddsEntityLight>> oddsArbOddsMap = arbOddsList.Select(e => e.OddsID).Distinct().
                                                          ToDictionary(oid => oid, e => new List<ArbOddsEntityLight>());
            foreach (ArbOddsEntityLight aol in arbOddsList)
            {
                oddsArbOddsMap[aol.OddsID].Add(aol);
            }

            IEnumerable<OddsEntityLight> betfairOddsHandled = betfairOdds.Where(e =>
                StringHelper.EqualsAny(e.Bookmaker, betfair.ToString(), betfairApi.ToString()));

            var pheParamsMap = new Dictionary<string, List<ProfitHighEnoughParams>>();
            foreach (OddsEntityLight o in betfairOddsHandled)
            {
                pheParamsMap[o.OddsID] = new List<ProfitHighEnoughParams>();

                foreach (ArbOddsEntityLight aol in oddsArbOddsMap[o.OddsID])
                {
                    string arbId = aol.ArbID;
                    ArbEntityLight arb = arbMap[arbId];
                    bool threeWay = arb.Outcomes.Length == 3;
                    // Takes the first odds of each outcome, then overwrites this odds' column, so
                    // the arb is evaluated with the Betfair odds even when it is not first in that
                    // column.
                    OddsEntityLight[] outcomeOdds = arb.Outcomes.Select(l => l.First()).ToArray();
                    outcomeOdds[aol.ColumnIndex] = o;

                    // CalculationGroup must be the name of an ArbTypeID member; Enum.Parse throws
                    // otherwise.
                    var marketRule = new MarketRule((ArbTypeID)Enum.Parse(typeof(ArbTypeID),
                                                                            arb.CalculationGroup));
                    var a = new Arb(outcomeOdds.Select(e => e.Odds).ToArray(),
                        outcomeOdds.Select(e => e.Commission).ToArray(),
                        outcomeOdds.Select(e => e.Back).ToArray(), marketRule);

                    int columnIdx = aol.ColumnIndex;

                    // Always three slots; for a two-way arb index 2 keeps the decimal default 0,
                    // which ProfitHighEnoughForSide only reads when Threeway is set.
                    decimal[] minProfits = new decimal[3];
                    for (int i = 0; i < outcomeOdds.Length; i++)
                    {
                        BookmakerEnum b = Bookmakers.ParseToEnum(outcomeOdds[i].Bookmaker);
                        if (b.Equals(BookmakerEnum.BetfairApi)) { b = BookmakerEnum.Betfair; }
                        // An outcome whose bookmaker has min profit disabled gets
                        // BookmakerMinProfitNotSet instead of a threshold.
                        minProfits[i] = bookmakerSettingCollection.GetMinProfitEnabled(b) ? bookmakerSettingCollection.GetMinProfit(b) : BookmakerSetting.BookmakerMinProfitNotSet;
                    }

                    pheParamsMap[o.OddsID].Add(new ProfitHighEnoughParams(a, threeWay, columnIdx, minProfits[0], minProfits[1], minProfits[2]));

                }

            }
            return pheParamsMap;
        }

        // Checks if an outcome for an odd is worth checking. If it has no possibility to fulfilling the profit demands with
        // a certain market depth then it is rejected.
        // Two or three odds depending on the sport
        class ProfitHighEnoughParams
        {
            public Arb Arb;
            public bool Threeway;
            public int ColumnIdx;
            public Decimal MinProfit1;
            public Decimal MinProfit2;
            public Decimal MinProfit3 = BookmakerSetting.BookmakerMinProfitNotSet;
            public bool SkipCalculation;
            
            public ProfitHighEnoughParams(ValnoLor.Common.Arb arb, bool threeWay, int columnIdx,
                                          decimal minProfit1, decimal minProfit2, decimal minProfit3)
            {
                Arb = arb;
                Threeway = threeWay;
                ColumnIdx = columnIdx;
                MinProfit1 = minProfit1;
                MinProfit2 = minProfit2;
                MinProfit3 = minProfit3;

                // When no outcome has a minimum profit set, the depth check is not needed and
                // ProfitHighEnoughForSide accepts immediately.
                if (MinProfit1 == BookmakerSetting.BookmakerMinProfitNotSet && MinProfit2 == BookmakerSetting.BookmakerMinProfitNotSet && MinProfit3 == BookmakerSetting.BookmakerMinProfitNotSet)
                {
                    SkipCalculation = true;
                }
            }
        }

        /// <summary>
        /// Returns true as soon as any arb for the odds passes, or as soon as a skipped entry is
        /// reached; an empty list returns false.
        /// </summary>
        private static bool ProfitHighEnoughForSide(List<ProfitHighEnoughParams> _params, decimal marketDepth)
        {
            foreach (ProfitHighEnoughParams p in _params)
            {
                if (p.SkipCalculation)
                {
                    return true;
                }

                // These profit values already has commission included (see MarketRule.InitRule)
                p.Arb.SetMaxStakeOnBet(marketDepth, (BetNumberEnum)p.ColumnIdx);

                // Passing needs only one outcome to reach its minimum: for example, with
                // MinProfit1 = 2, Profit[0] = 1.5 and Profit[1] = 2.1 against MinProfit2 = 2, the
                // second test succeeds.
                if (p.Arb.Profit[0] >= p.MinProfit1 || p.Arb.Profit[1] >= p.MinProfit2 || (p.Threeway && p.Arb.Profit[2] >= p.MinProfit3))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
