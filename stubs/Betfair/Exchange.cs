// Stand-in for the Betfair exchange: sessions, accounts, markets and the order book, with matching,
// funds and settlement, on the data file it is given. Callers hold the lock on this object.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using ValnoLor.BetfairAPI;
using ValnoLor.BetfairAPI.TO;

namespace BetfairStandIn
{
    class Exchange
    {
        // The exchange's price ladder: up to each bound, prices step by the tick.
        static readonly decimal[,] Ladder = { { 2, 0.01m }, { 3, 0.02m }, { 4, 0.05m }, { 6, 0.1m }, { 10, 0.2m }, { 20, 0.5m },
            { 30, 1 }, { 50, 2 }, { 100, 5 }, { 1000, 10 } };

        readonly string path;
        DateTime loadedAt;
        DataFile data;
        Dictionary<string, MarketData> markets;
        readonly Dictionary<string, UserData> users;
        readonly Dictionary<string, Tuple<string, DateTime>> sessions = new Dictionary<string, Tuple<string, DateTime>>();
        readonly HashSet<string> loggedOut = new HashSet<string>();
        readonly HashSet<string> usedTokens = new HashSet<string>();
        readonly List<Order> orders = new List<Order>();
        readonly List<Tuple<BetStatus, string, ClearedOrderSummary, Order>> cleared = new List<Tuple<BetStatus, string, ClearedOrderSummary, Order>>();
        long nextBetId = 300000000001;

        public Exchange(string path)
        {
            this.path = path;
            Refresh();
            users = data.Users.ToDictionary(u => u.Username);
        }

        /// <summary>Reads the file again when it changed (markets only), then lapses and settles what its markets now say.</summary>
        public void Refresh()
        {
            var time = File.GetLastWriteTimeUtc(path);
            if (time != loadedAt)
            {
                data = JsonConvert.DeserializeObject<DataFile>(File.ReadAllText(path));
                markets = data.Markets.ToDictionary(m => m.MarketId);
                loadedAt = time;
            }
            foreach (var o in orders.Where(o => !o.Done && markets.ContainsKey(o.MarketId)))
            {
                var m = markets[o.MarketId];
                bool closed = m.Status == "CLOSED";
                // LAPSE persistence: the unmatched part lapses when the event starts or the market closes.
                if (o.Remaining > 0 && (closed || m.OpenDate <= DateTime.UtcNow))
                {
                    // This stub lapses the unmatched part of every order this way, whatever its
                    // PersistenceType; the real exchange keeps a PERSIST order's unmatched part in
                    // the market once it turns in-play and turns a MARKET_ON_CLOSE one into a
                    // starting-price bet.
                    var rest = o.Remaining;
                    users[o.User].Balance += o.Side == Side.BACK ? rest : rest * (o.Price - 1);
                    o.Lapsed += rest;
                    Clear(BetStatus.LAPSED, o, 0);
                }
                if (closed && o.Matched > 0)
                {
                    bool won = m.Winners.Contains(o.SelectionId), back = o.Side == Side.BACK;
                    decimal liability = back ? o.Matched : o.MatchedValue - o.Matched;
                    decimal profit = m.Winners.Count == 0 ? 0 : back == won ? (back ? o.MatchedValue - o.Matched : o.Matched) : -liability;
                    // Commission is taken here from each winning order's own profit, rounded to
                    // cents; the real exchange charges it on the user's net winnings across the
                    // whole market, so a loss on one order there offsets a win on another.
                    users[o.User].Balance += liability + profit - (profit > 0 ? Math.Round(profit * data.Commission / 100, 2) : 0);
                    Clear(m.Winners.Count == 0 ? BetStatus.VOIDED : BetStatus.SETTLED, o, profit);
                }
                o.Done = closed || o.Matched == 0 && o.Remaining == 0;
            }
        }

        void Clear(BetStatus status, Order o, decimal profit)
        {
            var m = markets[o.MarketId];
            var item = new ItemDescription { EventDesc = m.EventName, MarketDesc = m.MarketName, RunnerDesc = Runner(m, o.SelectionId, o.Handicap)?.RunnerName };
            cleared.Add(Tuple.Create(status, o.User, new ClearedOrderSummary
            {
                BetId = o.BetId, ItemDescription = item, Side = o.Side.ToString(), PriceRequested = (double)o.Price,
                SizeSettled = status == BetStatus.LAPSED ? 0 : (double)o.Matched, Profit = (double)profit, PlacedDate = o.Placed, SettledDate = DateTime.UtcNow
            }, o));
        }

        static RunnerData Runner(MarketData m, long selectionId, decimal handicap)
        {
            return m.Runners.FirstOrDefault(r => r.SelectionId == selectionId && r.Handicap == handicap);
        }

        // --- identity: login page, keepAlive, logout

        public string Login(string username, string password)
        {
            UserData u;
            if (username == null || !users.TryGetValue(username, out u) || u.Password != password) return null;
            var token = Guid.NewGuid().ToString("N");
            sessions[token] = Tuple.Create(username, DateTime.UtcNow);
            return token;
        }

        /// <summary>The user of a live session, whose idle time starts again; null when there is none.</summary>
        public UserData Session(string token)
        {
            Tuple<string, DateTime> s;
            if (token == null || !sessions.TryGetValue(token, out s)) return null;
            if (DateTime.UtcNow - s.Item2 > TimeSpan.FromMinutes(data.SessionMinutes)) { sessions.Remove(token); return null; }
            sessions[token] = Tuple.Create(s.Item1, DateTime.UtcNow);
            return users[s.Item1];
        }

        public KeepAliveResponse KeepAlive(string token)
        {
            return Session(token) != null ? new KeepAliveResponse { Status = KeepAliveStatus.SUCCESS }
                : new KeepAliveResponse { Status = KeepAliveStatus.FAIL, Error = LogoutOrKeepAliveError.NO_SESSION };
        }

        public LogoutResponse Logout(string token)
        {
            if (Session(token) != null) { sessions.Remove(token); loggedOut.Add(token); return new LogoutResponse { Status = LogoutStatus.SUCCESS }; }
            return new LogoutResponse { Status = LogoutStatus.FAIL, Error = token != null && loggedOut.Contains(token) ? LogoutOrKeepAliveError.ALREADY_LOGGED_OUT : LogoutOrKeepAliveError.NO_SESSION };
        }

        // --- account

        public AccountDetailsResponse AccountDetails(UserData u)
        {
            return new AccountDetailsResponse { CurrencyCode = u.CurrencyCode, FirstName = u.FirstName, LastName = u.LastName };
        }

        public AccountFundsResponse Funds(UserData u) { return new AccountFundsResponse { AvailableToBetBalance = (double)u.Balance }; }

        /// <summary>A token the vendor issued (listed in the data file) activates once.</summary>
        public Status Activate(string subscriptionToken)
        {
            if (subscriptionToken == null || !data.SubscriptionTokens.Contains(subscriptionToken) || !usedTokens.Add(subscriptionToken))
                throw new ApiError("INVALID_SUBSCRIPTION_TOKEN");
            return Status.SUCCESS;
        }

        // --- markets

        public List<MarketCatalogue> Catalogue(MarketFilter filter, ISet<MarketProjection> projections, int? maxResults)
        {
            if (maxResults == null || maxResults < 1) throw new ApiError("INVALID_INPUT_DATA", "maxResults is required");
            if (maxResults > 1000) throw new ApiError("TOO_MUCH_DATA");
            projections = projections ?? new HashSet<MarketProjection>();
            bool runners = projections.Contains(MarketProjection.RUNNER_DESCRIPTION) || projections.Contains(MarketProjection.RUNNER_METADATA);
            var ids = filter?.MarketIds;
            return markets.Values.Where(m => ids == null || ids.Count == 0 || ids.Contains(m.MarketId))
                .OrderBy(m => m.OpenDate ?? DateTime.MaxValue).ThenBy(m => m.MarketId).Take(maxResults.Value)
                .Select(m => new MarketCatalogue
                {
                    MarketId = m.MarketId, MarketName = m.MarketName,
                    Event = projections.Contains(MarketProjection.EVENT) ? new Event { Name = m.EventName, OpenDate = m.OpenDate } : null,
                    Runners = runners ? m.Runners.Select(r => new RunnerDescription { SelectionId = r.SelectionId, RunnerName = r.RunnerName, Handicap = (double)r.Handicap }).ToList() : null
                }).ToList();
        }

        public List<MarketBook> Book(IList<string> marketIds, PriceProjection projection)
        {
            if (marketIds == null || marketIds.Count == 0) throw new ApiError("INVALID_INPUT_DATA", "marketIds is required");
            var priceData = projection?.PriceData ?? new HashSet<PriceData>();
            if (marketIds.Count * RequestWeight.Weight(priceData) > APILimits.MaxRequestWeight) throw new ApiError("TOO_MUCH_DATA");
            int depth = priceData.Contains(PriceData.EX_ALL_OFFERS) ? int.MaxValue
                : priceData.Contains(PriceData.EX_BEST_OFFERS) ? projection.ExBestOffersOverrides?.BestPricesDepth ?? 3 : 0;
            Func<IEnumerable<decimal[]>, List<PriceSize>> side = l => l.Take(depth).Select(p => new PriceSize { Price = (double)p[0], Size = (double)p[1] }).ToList();
            return marketIds.Where(markets.ContainsKey).Select(id => new MarketBook
            {
                MarketId = id,
                Runners = markets[id].Runners.Select(r => new Runner
                {
                    SelectionId = r.SelectionId, Handicap = (double)r.Handicap,
                    ExchangePrices = depth == 0 ? null : new ExchangePrices { AvailableToBack = side(r.Back.OrderByDescending(p => p[0])), AvailableToLay = side(r.Lay.OrderBy(p => p[0])) }
                }).ToList()
            }).ToList();
        }

        // --- orders

        static bool OnLadder(decimal price)
        {
            if (price < 1.01m || price > 1000) return false;
            decimal low = 1;
            for (int i = 0; i < Ladder.GetLength(0); low = Ladder[i++, 0])
                if (price <= Ladder[i, 0]) return (price - low) % Ladder[i, 1] == 0;
            return false;
        }

        InstructionReportErrorCode? Check(MarketData m, PlaceInstruction pi)
        {
            if (pi.LimitOrder == null) return InstructionReportErrorCode.ERROR_IN_ORDER;
            if (Runner(m, pi.SelectionId, (decimal)(pi.Handicap ?? 0)) == null) return InstructionReportErrorCode.INVALID_RUNNER;
            var size = (decimal)pi.LimitOrder.Size;
            if (size < data.MinimumStake || size != Math.Round(size, 2)) return InstructionReportErrorCode.INVALID_BET_SIZE;
            if (!OnLadder((decimal)pi.LimitOrder.Price)) return InstructionReportErrorCode.INVALID_ODDS;
            return null;
        }

        /// <summary>
        /// All instructions are checked first; one failure refuses them all. A back order takes the offered back
        /// prices at or above its price (best first), a lay order the lay prices at or below; the rest stays unmatched.
        /// The liability (back: stake, lay: stake times price less one) leaves the balance.
        /// </summary>
        public PlaceExecutionReport Place(UserData u, string marketId, List<PlaceInstruction> instructions)
        {
            var report = new PlaceExecutionReport { MarketId = marketId, Status = ExecutionReportStatus.FAILURE, InstructionReports = new List<PlaceInstructionReport>() };
            MarketData m;
            if (marketId == null || !markets.TryGetValue(marketId, out m)) { report.ErrorCode = ExecutionReportErrorCode.INVALID_MARKET_ID; return report; }
            if (m.Status != "OPEN") { report.ErrorCode = m.Status == "SUSPENDED" ? ExecutionReportErrorCode.MARKET_SUSPENDED : ExecutionReportErrorCode.MARKET_NOT_OPEN_FOR_BETTING; return report; }
            if (instructions == null || instructions.Count == 0) { report.ErrorCode = ExecutionReportErrorCode.INVALID_ORDER; return report; }
            var errors = instructions.Select(pi => Check(m, pi)).ToList();
            if (errors.Any(e => e != null))
            {
                report.ErrorCode = ExecutionReportErrorCode.BET_ACTION_ERROR;
                report.InstructionReports = instructions.Select((pi, i) => new PlaceInstructionReport { Instruction = pi, ErrorCode = errors[i] ?? InstructionReportErrorCode.RELATED_ACTION_FAILED }).ToList();
                return report;
            }
            // This check and the deduction after matching add up each order's own worst-case loss;
            // the real exchange nets exposure across all of a user's bets in the market, so hedged
            // orders it would accept can fail here with INSUFFICIENT_FUNDS.
            decimal need = instructions.Sum(pi => pi.Side == Side.BACK ? (decimal)pi.LimitOrder.Size : (decimal)pi.LimitOrder.Size * ((decimal)pi.LimitOrder.Price - 1));
            if (need > u.Balance) { report.ErrorCode = ExecutionReportErrorCode.INSUFFICIENT_FUNDS; return report; }
            foreach (var pi in instructions)
            {
                var o = new Order
                {
                    BetId = (nextBetId++).ToString(), User = u.Username, MarketId = marketId, SelectionId = pi.SelectionId, Handicap = (decimal)(pi.Handicap ?? 0),
                    Side = pi.Side, Price = (decimal)pi.LimitOrder.Price, Size = (decimal)pi.LimitOrder.Size, Placed = DateTime.UtcNow
                };
                var r = Runner(m, o.SelectionId, o.Handicap);
                bool back = o.Side == Side.BACK;
                var offers = back ? r.Back : r.Lay;
                // Matching happens only here, once, against the offers in the data file; unlike on
                // the real exchange, the unmatched remainder is never offered to other users or
                // matched later, and only lapses in Refresh.
                foreach (var level in offers.Where(p => back ? p[0] >= o.Price : p[0] <= o.Price).OrderBy(p => back ? -p[0] : p[0]).ToList())
                {
                    var take = Math.Min(o.Remaining, level[1]);
                    if (take <= 0) break;
                    o.Matched += take;
                    o.MatchedValue += take * level[0];
                    level[1] -= take;
                    if (level[1] == 0) offers.Remove(level);
                }
                if (o.Matched > 0) o.MatchedDate = o.Placed;
                u.Balance -= back ? o.Size : o.MatchedValue - o.Matched + o.Remaining * (o.Price - 1);
                orders.Add(o);
                report.InstructionReports.Add(new PlaceInstructionReport
                {
                    Instruction = pi, PlacedDate = o.Placed, SizeMatched = (double)o.Matched,
                    AveragePriceMatched = o.Matched == 0 ? 0 : (double)(o.MatchedValue / o.Matched)
                });
            }
            report.Status = ExecutionReportStatus.SUCCESS;
            return report;
        }

        static bool In(TimeRange range, DateTime t)
        {
            return range == null || (range.From == default(DateTime) || t >= range.From.ToUniversalTime()) && (range.To == default(DateTime) || t <= range.To.ToUniversalTime());
        }

        static List<T> Page<T>(IEnumerable<T> items, int? from, int? count)
        {
            return items.Skip(from ?? 0).Take(count > 0 ? count.Value : 1000).ToList();
        }

        /// <summary>Orders not yet settled (unmatched or matched); the date ranges test the placed date.</summary>
        public CurrentOrderSummaryReport Current(UserData u, ISet<string> betIds, ISet<string> marketIds, TimeRange placed, TimeRange range, string sortDir, int? from, int? count)
        {
            var list = orders.Where(o => o.User == u.Username && !o.Done && (betIds == null || betIds.Contains(o.BetId)) && (marketIds == null || marketIds.Contains(o.MarketId))
                && In(placed, o.Placed) && In(range, o.Placed)).OrderBy(o => o.Placed).ThenBy(o => o.BetId).ToList();
            if (sortDir == "LATEST_TO_EARLIEST") list.Reverse();
            return new CurrentOrderSummaryReport
            {
                CurrentOrders = Page(list.Select(o => new CurrentOrderSummary
                {
                    BetId = o.BetId, MarketId = o.MarketId, SelectionId = o.SelectionId, Side = o.Side, PriceSize = new PriceSize { Price = (double)o.Price, Size = (double)o.Size },
                    AveragePriceMatched = o.Matched == 0 ? 0 : (double)(o.MatchedValue / o.Matched), SizeMatched = (double)o.Matched,
                    PlacedDate = o.Placed, MatchedDate = o.MatchedDate
                }), from, count)
            };
        }

        public ClearedOrderSummaryReport Cleared(UserData u, BetStatus status, ISet<string> marketIds, ISet<long> runnerIds, ISet<string> betIds, Side? side,
            TimeRange settled, bool? withDescription, int? from, int? count)
        {
            var list = cleared.Where(c => c.Item1 == status && c.Item2 == u.Username && (marketIds == null || marketIds.Contains(c.Item4.MarketId))
                && (runnerIds == null || runnerIds.Contains(c.Item4.SelectionId)) && (betIds == null || betIds.Contains(c.Item3.BetId))
                && (side == null || c.Item4.Side == side) && In(settled, c.Item3.SettledDate));
            return new ClearedOrderSummaryReport
            {
                ClearedOrders = Page(list.Select(c => new ClearedOrderSummary
                {
                    BetId = c.Item3.BetId, ItemDescription = withDescription == true ? c.Item3.ItemDescription : null, Side = c.Item3.Side, PriceRequested = c.Item3.PriceRequested,
                    SizeSettled = c.Item3.SizeSettled, Profit = c.Item3.Profit, PlacedDate = c.Item3.PlacedDate, SettledDate = c.Item3.SettledDate
                }), from, count)
            };
        }
    }
}
