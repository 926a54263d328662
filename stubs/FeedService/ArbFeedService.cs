// Stand-in for the feed web service (IFeedService): serves the sure bets found in the odds file as
// per-match ArbDataDelta wire data, keeps the users, their feedback and the data exclusions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using ValnoLor.Client.Service;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.Transport;
using ValnoLor.LightWeightModel.Utils;

namespace FeedService
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ArbFeedService : IFeedService
    {
        private readonly object sync = new object();
        private readonly string oddsPath, feedbackPath;
        private readonly UserStore users;
        /// <summary>Names the users logged in with (user name or e-mail, as the client sends it).</summary>
        private readonly HashSet<string> sessions = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, DateTime> exclusions = new Dictionary<string, DateTime>();
        private string oddsText;
        private bool dirty = true;
        private Dictionary<string, ArbData> matches = new Dictionary<string, ArbData>();
        private Dictionary<string, ArbEntityLight> arbs = new Dictionary<string, ArbEntityLight>();
        private readonly Dictionary<string, DateTime> matchChanged = new Dictionary<string, DateTime>();
        private readonly Dictionary<string, DateTime> firstSeen = new Dictionary<string, DateTime>();
        /// <summary>Every match data served, by hash: the base of a client's next delta.</summary>
        private readonly Dictionary<string, ArbData> served = new Dictionary<string, ArbData>();
        private DateTime lastUpdate = DateTime.UtcNow;

        /// <summary>users.txt and feedback.log go beside the odds file.</summary>
        public ArbFeedService(string oddsFile)
        {
            oddsPath = Path.GetFullPath(oddsFile);
            users = new UserStore(Path.Combine(Path.GetDirectoryName(oddsPath), "users.txt"));
            feedbackPath = Path.Combine(Path.GetDirectoryName(oddsPath), "feedback.log");
            Refresh();
        }

        /// <summary>For tests only: every account is unpaid (free mode) unless a test sets another state.</summary>
        public void SetAccountState(string username, StatusEnum status, ServiceEnum service, bool admin = false)
        {
            lock (sync)
            {
                var a = users.Find(username);
                a.Status = status;
                a.Service = service;
                a.Admin = admin;
            }
        }

        public SessionState Login(SessionInfo sessionInfo, string password)
        {
            lock (sync)
            {
                var a = users.Verify(sessionInfo?.Username, password);
                if (a == null) return new SessionState { Status = StatusEnum.InvalidLogin };
                sessions.Add(sessionInfo.Username);
                return State(a);
            }
        }

        public RegisterResult RegisterNewUser(SessionInfo session, string email, string password, string referrer, bool signupToNewsletter)
        {
            lock (sync) return new RegisterResult { Status = users.Register(email, email, password, CetNow()) };
        }

        public RegisterStatus RegisterNewSubscriber(SessionInfo session, string username, string password, string email, string referrer)
        {
            lock (sync) return users.Register(username, email, password, CetNow());
        }

        public ArbTransportData GetArbsForMatches(SessionInfo sessionInfo, GetMatchArbsParameters parameters)
        {
            lock (sync)
            {
                var r = Reply(sessionInfo);
                if (r.Status != DataStatus.None) return r;
                var client = new Dictionary<string, string>();
                foreach (var h in parameters?.Hashes ?? new List<MatchHash>()) client[h.MatchId] = h.Hash;
                foreach (var m in matches)
                {
                    string hash;
                    ArbData old;
                    if (client.TryGetValue(m.Key, out hash) && hash == m.Value.Hash) continue;
                    if (hash != null && served.TryGetValue(hash, out old)) r.Modified.Add(Delta(m.Key, old, m.Value));
                    else r.Added.Add(Delta(m.Key, ArbData.Empty, m.Value));
                }
                r.Removed.AddRange(client.Keys.Where(id => !matches.ContainsKey(id)));
                r.Status = r.Added.Count + r.Modified.Count + r.Removed.Count > 0 ? DataStatus.Ok
                    : matches.Count == 0 ? DataStatus.NoData : DataStatus.NoChange;
                return r;
            }
        }

        /// <summary>NoChange when the arb's match is unchanged since the client's last fetch, else Ok with the arb's own data.</summary>
        public ArbTransportData GetArb(SessionInfo sessionInfo, GetArbParameters parameters)
        {
            lock (sync)
            {
                var r = Reply(sessionInfo);
                if (r.Status != DataStatus.None) return r;
                ArbEntityLight arb;
                if (!arbs.TryGetValue(parameters?.ArbId ?? "", out arb) || arb.MatchID != parameters.MatchId) r.Status = DataStatus.NoData;
                else if (matchChanged[arb.MatchID] <= parameters.LastServerUpdate) r.Status = DataStatus.NoChange;
                else
                {
                    r.Status = DataStatus.Ok;
                    r.Modified.Add(Delta(arb.MatchID, ArbData.Empty, new ArbData(new ArbNormalizer().Normalize(new[] { arb }))));
                }
                return r;
            }
        }

        public BetfairSubscriptionStatus GetBetfairSubscriptionStatus(SessionInfo sessionInfo, string vendorClientId)
        {
            lock (sync)
                return new BetfairSubscriptionStatus { Status = Session(sessionInfo) == null ? BetfairSubscriptionTokenStatus.LoginRequired : BetfairSubscriptionTokenStatus.Ok };
        }

        public bool ReportFeedback(SessionInfo sessionInfo, string feedbackType, string feedback)
        {
            lock (sync) File.AppendAllText(feedbackPath, string.Format("{0:s}\t{1}\t{2}\t{3}\n", DateTime.UtcNow, sessionInfo?.Username, feedbackType, feedback));
            return true;
        }

        /// <summary>Hides, until validUntil, every arb whose arb, match, odds id or calculation group is the id.</summary>
        public void RegisterDataExclusion(SessionInfo sessionInfo, string typeString, string reasonString, string id, DateTime validUntil)
        {
            lock (sync)
            {
                if (Session(sessionInfo) == null) throw new FaultException("Login required");
                exclusions[id] = validUntil;
                dirty = true;
            }
        }

        // No caller in the client.
        public bool IsInitialized() { throw new NotSupportedException(); }
        public void Initialize(string s) { throw new NotSupportedException(); }
        public bool UpdateSubscriberDetails(SessionInfo sessionInfo, SessionState state) { throw new NotSupportedException(); }

        private Account Session(SessionInfo s)
        {
            return s?.Username != null && sessions.Contains(s.Username) ? users.Find(s.Username) : null;
        }

        private static SessionState State(Account a)
        {
            return new SessionState
            {
                Status = a.Status, SubscribedService = a.Service, Admin = a.Admin, Email = a.Email, ExpiryDate = a.Registered,
                CurrencyRates = new Dictionary<string, decimal>(), PreferredBookmakerNames = new List<string>(), PollingInterval = 5,
            };
        }

        /// <summary>The reply frame after a refresh; its Status stays None for a session that may have data.</summary>
        private ArbTransportData Reply(SessionInfo s)
        {
            var a = Session(s);
            if (a != null) Refresh();
            return new ArbTransportData
            {
                SessionState = a == null ? new SessionState { Status = StatusEnum.InvalidLogin } : State(a),
                LastServerUpdate = lastUpdate,
                Status = a == null ? DataStatus.LoginRequired : a.Status == StatusEnum.AccountExpired ? DataStatus.AccountExpired
                    : a.Status != StatusEnum.Ok ? DataStatus.LoginRequired : DataStatus.None,
            };
        }

        private static ArbDelta Delta(string matchId, ArbData from, ArbData to)
        {
            return new ArbDelta { MatchId = matchId, serializedDeltas = { from.GenerateDelta(to).WireData } };
        }

        /// <summary>Rebuilds the served data when the odds file or the exclusions changed.</summary>
        private void Refresh()
        {
            foreach (var id in exclusions.Where(e => e.Value < DateTime.Now).Select(e => e.Key).ToList())
            {
                exclusions.Remove(id);
                dirty = true;
            }
            string text;
            try { text = File.ReadAllText(oddsPath); }
            catch (IOException e) { Console.WriteLine("odds file not read: " + e.Message); return; }
            if (text == oddsText && !dirty) return;
            oddsText = text;
            dirty = false;
            DateTime now = CetNow(), utc = DateTime.UtcNow;
            var newArbs = new Dictionary<string, ArbEntityLight>();
            foreach (var m in OddsFile.Read(text, Console.WriteLine).Where(m => !exclusions.ContainsKey(m.MatchID)))
            {
                DateTime seen;
                if (!firstSeen.TryGetValue(m.MatchID, out seen)) firstSeen[m.MatchID] = seen = now;
                m.Created = m.Updated = m.TimeStamp = seen;
                m.Odds.RemoveAll(o => exclusions.ContainsKey(o.OddsID));
                foreach (var a in ArbFinder.Find(m).Where(a => !exclusions.ContainsKey(a.ArbID) && !exclusions.ContainsKey(a.CalculationGroup)))
                {
                    ArbEntityLight prev;
                    bool known = arbs.TryGetValue(a.ArbID, out prev);
                    a.Created = known ? prev.Created : now;
                    a.Updated = known && prev.ROI == a.ROI && Signature(prev) == Signature(a) ? prev.Updated : now;
                    newArbs[a.ArbID] = a;
                }
            }
            var newMatches = newArbs.Values.GroupBy(a => a.MatchID).ToDictionary(g => g.Key, g => new ArbData(new ArbNormalizer().Normalize(g)));
            foreach (var m in newMatches)
            {
                ArbData old;
                served[m.Value.Hash] = m.Value;
                if (!matches.TryGetValue(m.Key, out old) || old.Hash != m.Value.Hash) matchChanged[m.Key] = lastUpdate = utc;
            }
            if (matches.Keys.Any(id => !newMatches.ContainsKey(id))) lastUpdate = utc;
            matches = newMatches;
            arbs = newArbs;
        }

        private static string Signature(ArbEntityLight a)
        {
            return string.Join(",", a.AllOutcomes.Select(o => o.OddsID + "=" + o.Odds));
        }

        private static DateTime CetNow()
        {
            try { return TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, TimeZoneHelper.CETName); }
            catch (TimeZoneNotFoundException) { return TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, "W. Europe Standard Time"); }
        }

        #region Begin/End halves of the contract: each runs its synchronous operation.
        private static IAsyncResult Begin<T>(Func<T> call, AsyncCallback callback, object state)
        {
            var t = new TaskCompletionSource<T>(state);
            try { t.SetResult(call()); } catch (Exception e) { t.SetException(e); }
            callback?.Invoke(t.Task);
            return t.Task;
        }
        private static T End<T>(IAsyncResult result) { return ((Task<T>)result).GetAwaiter().GetResult(); }

        public IAsyncResult BeginIsInitialized(AsyncCallback c, object s) { return Begin(IsInitialized, c, s); }
        public bool EndIsInitialized(IAsyncResult r) { return End<bool>(r); }
        public IAsyncResult BeginInitialize(string x, AsyncCallback c, object s) { return Begin(() => { Initialize(x); return 0; }, c, s); }
        public void EndInitialize(IAsyncResult r) { End<int>(r); }
        public IAsyncResult BeginLogin(SessionInfo i, string p, AsyncCallback c, object s) { return Begin(() => Login(i, p), c, s); }
        public SessionState EndLogin(IAsyncResult r) { return End<SessionState>(r); }
        public IAsyncResult BeginGetArbsForMatches(SessionInfo i, GetMatchArbsParameters p, AsyncCallback c, object s) { return Begin(() => GetArbsForMatches(i, p), c, s); }
        public ArbTransportData EndGetArbsForMatches(IAsyncResult r) { return End<ArbTransportData>(r); }
        public IAsyncResult BeginGetArb(SessionInfo i, GetArbParameters p, AsyncCallback c, object s) { return Begin(() => GetArb(i, p), c, s); }
        public ArbTransportData EndGetArb(IAsyncResult r) { return End<ArbTransportData>(r); }
        public IAsyncResult BeginGetBetfairSubscriptionStatus(SessionInfo i, string v, AsyncCallback c, object s) { return Begin(() => GetBetfairSubscriptionStatus(i, v), c, s); }
        public BetfairSubscriptionStatus EndGetBetfairSubscriptionStatus(IAsyncResult r) { return End<BetfairSubscriptionStatus>(r); }
        public IAsyncResult BeginReportFeedback(SessionInfo i, string t, string f, AsyncCallback c, object s) { return Begin(() => ReportFeedback(i, t, f), c, s); }
        public bool EndReportFeedback(IAsyncResult r) { return End<bool>(r); }
        public IAsyncResult BeginRegisterNewUser(SessionInfo i, string e, string p, string f, bool n, AsyncCallback c, object s) { return Begin(() => RegisterNewUser(i, e, p, f, n), c, s); }
        public RegisterResult EndRegisterNewUser(IAsyncResult r) { return End<RegisterResult>(r); }
        public IAsyncResult BeginUpdateSubscriberDetails(SessionInfo i, SessionState t, AsyncCallback c, object s) { return Begin(() => UpdateSubscriberDetails(i, t), c, s); }
        public bool EndUpdateSubscriberDetails(IAsyncResult r) { return End<bool>(r); }
        public IAsyncResult BeginRegisterDataExclusion(SessionInfo i, string t, string x, string d, DateTime v, AsyncCallback c, object s) { return Begin(() => { RegisterDataExclusion(i, t, x, d, v); return 0; }, c, s); }
        public void EndRegisterDataExclusion(IAsyncResult r) { End<int>(r); }
        #endregion
    }
}
