/*
 * Backs one Betfair odds panel for a single selection of a bet. With a session token it fetches
 * the account name, balance and currency, finds the market and runner, and turns the runner's best
 * back or lay prices into a sorted list of OddsDataRecord rows. Each row holds its own deep copy
 * of the bet and can place its own limit order. AdjustCurrencySettings is meant to run before
 * Load, and Load fills the state that the property getters require. Refresh then merges later
 * price books into the existing rows, and the Set/Spin/Remove-All methods push one change to the
 * panel bet and to every row's copy. Work is serialized by locking on the controller, on the row
 * list and on each row.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ValnoLor.BetfairAPI;
using ValnoLor.BetfairAPI.TO;
using ValnoLor.Calculate.Common.Bets;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Bookmaker;

namespace ValnoLor.Client.Common
{
    /// <summary>
    /// Per-panel state: m_Name, m_Balance, m_MatchAndMarket, m_RunnerName and m_OddsData stay null
    /// until Load succeeds, and their getters throw "Betfair panel data not loaded." until then.
    /// </summary>
    public class BetfairPanelController
    {
        /// <summary>
        /// Shared settings object. AdjustCurrencySettings writes the account currency into it and
        /// persists it through m_SaveSettings.
        /// </summary>
        private readonly BookmakerSetting m_BetfairSettings;
        private readonly Action m_SaveSettings;
        private readonly BetInfo m_BetInfo;
        /// <summary>
        /// Customer reference handed to every row and sent with every order those rows place. It is
        /// generated once per controller in GUID "N" format, which is 32 hex digits with no dashes.
        /// </summary>
        private readonly string m_CustomerRef;

        private string m_MatchAndMarket;
        private string m_RunnerName;
        private string m_Name = null;
        private string m_Balance = null;
        /// <summary>
        /// One record per price level. Load and Refresh replace the whole list, so a caller still
        /// holding an earlier list keeps seeing the old rows.
        /// </summary>
        private List<OddsDataRecord> m_OddsData = null;

        public BetfairPanelController(BetInfo info, BookmakerSetting betfairSettings, Action saveSettingsAction)
        {
            // This is a static shared by all OddsDataRecord instances, so the most recently
            // constructed controller decides which settings every row's PlaceBet reads the
            // commission from.
            OddsDataRecord.BetfairSettings = betfairSettings;

            m_BetInfo = info;
            m_BetfairSettings = betfairSettings;
            m_SaveSettings = saveSettingsAction;

            // A fresh GUID per controller gives each panel its own customer reference, while all
            // orders from one panel share it.
            var guid = Guid.NewGuid();
            m_CustomerRef = guid.ToString("N");
        }

        /// <summary>
        /// Shared price request for listMarketBook in Load and Refresh. It asks only for the best
        /// available offers, with Virtualise set, and limits each side to five price levels, so a
        /// panel gets at most five rows.
        /// </summary>
        private static readonly PriceProjection PriceProjection = new PriceProjection
                                                                         {
                                                                             // What values of data do we need back? 
                                                                             PriceData = new HashSet<PriceData>
                                                                                             {
                                                                                                 PriceData.
                                                                                                     EX_BEST_OFFERS
                                                                                             },
                                                                             Virtualise = true,
                                                                             ExBestOffersOverrides = new ExBestOffersOverrides
                                                                                                         {
                                                                                                             BestPricesDepth
                                                                                                                 =
                                                                                                                 5
                                                                                                         }
                                                                         };

        /// <summary>
        /// Sets the currency used for this panel controller. It needs to match the currency on the Betfair account
        /// used, in order to compare odds between multiple Betfair panels.
        /// </summary>
        /// <param name="sessionToken"></param>
        /// <param name="setCurrencyAction">Called with the currency code of the Betfair account. Used to update the UI.</param>
        /// <remarks>Use this method before calling Load.</remarks>
        public void AdjustCurrencySettings(string sessionToken, Action<string> setCurrencyAction)
        {
            // GetAccountClient returns null instead of throwing when the keep-alive call fails or
            // does not report SUCCESS, so this check turns that case into an exception.
            IAccountClient accountClient = GetAccountClient(sessionToken);

            if (accountClient == null)
            {
                throw new Exception("Couldn't get Betfair API account client.");
            }

            AccountDetailsResponse accountDetails = accountClient.getAccountDetails();

            // Settings are written and saved only on a mismatch; when the currencies already
            // agree, nothing is saved and no warning is raised.
            if (!accountDetails.CurrencyCode.Equals(m_BetfairSettings.Currency))
            {
                m_BetfairSettings.Currency = accountDetails.CurrencyCode;
                m_SaveSettings();// Write to config file.

                Warning("Changed application currency settings to match Betfair account settings");
            }

            // REB-475. Bet and panel currency need to be the same, or comparing panels doesn't work because odds are different.
            m_BetInfo.Bet.SetCurrency(m_BetInfo.Nr, accountDetails.CurrencyCode);
            // The UI is told the account currency every time, even when the settings were already
            // correct.
            setCurrencyAction(accountDetails.CurrencyCode);
        }

        public bool ConfirmBetsBeforePlacing { get; set; }

        public void Load(string sessionToken)
        {
            try
            {
                // The whole load runs under the controller lock, the same lock the property
                // getters take, so a getter waits until loading finishes instead of reading
                // half-filled fields.
                lock (this)
                {
                    IAccountClient accountClient = GetAccountClient(sessionToken);

                    if (accountClient == null)
                    {
                        throw new Exception("Couldn't get Betfair API account client.");
                    }

                    var accountDetailsRsp = accountClient.getAccountDetails();
                    // The display name is the first and last name joined by one space.
                    m_Name = accountDetailsRsp.FirstName + " " + accountDetailsRsp.LastName;

                    AccountFundsResponse fundsRsp = accountClient.getAccountFunds();
                    // The balance is the raw decimal followed by the currency code, for example
                    // 12.5 and "EUR" give "12.5 EUR". Unlike DisplayCurrency, it applies no "0.##"
                    // rounding.
                    m_Balance = GetDisplayCurrency((decimal)fundsRsp.AvailableToBetBalance, accountDetailsRsp.CurrencyCode);

                    IClient client = GetClient(sessionToken);

                    // The filter names only the panel's market id, so the catalogue request can
                    // match at most that one market.
                    MarketFilter marketFilter = new MarketFilter
                                  {
                                      MarketIds = new HashSet<string> { m_BetInfo.MarketId }
                                  };

                    // Only Event.Name, MarketName and the runners' names and handicaps are read
                    // from the result below.
                    HashSet<MarketProjection> marketProjections = new HashSet<MarketProjection>
                                                                      {
                                                                          MarketProjection.COMPETITION,
                                                                          MarketProjection.EVENT,
                                                                          MarketProjection.EVENT_TYPE,
                                                                          MarketProjection.RUNNER_DESCRIPTION
                                                                              ,
                                                                          MarketProjection.MARKET_DESCRIPTION,
                                                                          MarketProjection.MARKET_START_TIME
                                                                      };

                    IList<MarketCatalogue> marketCats = client.listMarketCatalogue(marketFilter, marketProjections,
                                                                                   MarketSort.FIRST_TO_START, "1",
                                                                                   null);

                    // Exactly one catalogue is required; zero or several results abort the load
                    // before any field is set.
                    if (marketCats.Count != 1)
                    {
                        throw new Exception("Unexpected number of returned markets");
                    }

                    string matchName = marketCats[0].Event.Name;
                    string marketName = marketCats[0].MarketName;

                    // Select runners of this selection
                    List<RunnerDescription> rds = marketCats[0].Runners.Where(rd => rd.SelectionId == m_BetInfo.SelectionId).ToList();
                    if (rds.Count == 0)
                    {
                        throw new Exception("No matching selections for this market");
                    }

                    // One selection id can appear several times when the market has handicap
                    // lines, so the runner whose handicap equals the bet's handicap is kept. For
                    // example, lines at -0.5, 0 and 0.5 with a bet handicap of 0 keep only the 0
                    // line; First throws InvalidOperationException when no line matches.
                    if (rds.Count > 1)
                    {
                        // Select if it's an asian handicap and selects matching the right handicap if so.
                        RunnerDescription r1 = rds.First(rd => (decimal)rd.Handicap == m_BetInfo.Handicap);

                        // The list is reduced to the single chosen runner so that rds[0] below
                        // refers to it.
                        rds.Clear();
                        rds.Add(r1);
                    }

                    string runnerName = rds[0].RunnerName;

                    // For soccer Asian handicap the handicap is appended to the runner name: 1.5
                    // gives "Name +1.5", -0.5 gives "Name -0.5" because the minus sign comes from
                    // the number itself, and 0 gives "Name 0".
                    if (m_BetInfo.Sport == SportEnum.Soccer && m_BetInfo.OddsType == "AsianHandicap")
                    {
                        double handicap = rds[0].Handicap;
                        if (handicap > 0)
                        {
                            runnerName = runnerName + " +" + handicap;
                        }
                        else
                        {
                            runnerName = runnerName + " " + handicap;
                        }
                    }

                    // Example: event "A v B" and market "Winner" give "A v B - Winner -".
                    m_MatchAndMarket = String.Format("{0} - {1} -", matchName, marketName);
                    m_RunnerName = runnerName;

                    // Betfair returns a book even if the market has expired.
                    IList<MarketBook> books = client.listMarketBook(new List<String> { m_BetInfo.MarketId },
                                                                    PriceProjection);

                    // The book is requested for the same single market, and anything other than
                    // one book aborts the load.
                    if (books.Count != 1)
                    {
                        throw new Exception("Unexpected number of returned market books.");
                    }
                    var book = books[0];

                    // A book runner matches on selection id. For soccer Asian handicap its
                    // handicap must also equal the bet's handicap, which mirrors the catalogue
                    // selection above.
                    var runners = book.Runners.Where(e => e.SelectionId.Equals((long)m_BetInfo.SelectionId) &&
                        (!(m_BetInfo.OddsType.Equals("AsianHandicap") && m_BetInfo.Sport.Equals(SportEnum.Soccer))
                        || (decimal) e.Handicap.Value == m_BetInfo.Handicap)).ToList();

                    // First throws when no book runner matched.
                    Runner runner = runners.First();

                    // A back panel lists the prices available to back and a lay panel the prices
                    // available to lay, matching the side this panel's bet takes.
                    List<PriceSize> priceSizes = m_BetInfo.IsBack
                                                     ? runner.ExchangePrices.AvailableToBack
                                                     : runner.ExchangePrices.AvailableToLay;

                    // Each row gets its own deep copy of the panel bet, so a stake or odds change
                    // on one row leaves other rows and the panel bet alone. The Odds initializer
                    // runs the Odds setter, which writes the price into the copy at the row's Nr
                    // while keeping the copy's total stake. Warning and Info are copied by value
                    // here, so handlers assigned to the controller later do not reach these rows.
                    m_OddsData =
                        priceSizes.Select(ps => new OddsDataRecord(m_BetInfo.Bet.DeepCopy(), m_BetInfo, sessionToken, m_CustomerRef)
                                                    {
                                                        Odds = (decimal)ps.Price,
                                                        Available = (decimal)ps.Size,
                                                        Back = m_BetInfo.IsBack,
                                                        Currency = accountDetailsRsp.CurrencyCode,
                                                        Warning = Warning,
                                                        Info = Info
                                                    }).ToList();

                    // Back rows are sorted by descending odds and lay rows by ascending odds. For
                    // example, back prices 2.1, 2.2, 2.0 become 2.2, 2.1, 2.0, and lay prices 2.4,
                    // 2.3 become 2.3, 2.4.
                    m_OddsData.Sort((od1, od2) => (m_BetInfo.IsBack ? -1 : 1) * od1.Odds.CompareTo(od2.Odds));
                    // The row constructor does not keep its sessionToken argument, so the token is
                    // set here; PlaceBet reads it from SessionToken.
                    m_OddsData.ForEach(o => o.SessionToken = sessionToken);
                }
            }
            catch (BetfairException e)
            {
                // Only BetfairException is wrapped; the plain Exceptions thrown above, and First's
                // InvalidOperationException, propagate unchanged.
                throw new BetfairException("Failed to get odds from Betfair.", e);
            }
        }

        /// <summary>
        /// Merges a new price book into the rows Load built, so Load must have run first. It
        /// returns false when nothing changed and true after rebuilding the list; the balance is
        /// updated in both cases.
        /// </summary>
        public bool Refresh(string sessionToken)
        {
            bool changed;
            StopWatch sw = new StopWatch();
            sw.Start();

            try
            {
                lock (this)
                {
                    IAccountClient accountClient = GetAccountClient(sessionToken);

                    if (accountClient == null)
                    {
                        throw new Exception("Couldn't get Betfair API account client.");
                    }

                    var accountDetailsRsp = accountClient.getAccountDetails();
                    var fundsRsp = accountClient.getAccountFunds();

                    // The balance is refreshed before the price comparison, so it updates even
                    // when Refresh returns false.
                    m_Balance = GetDisplayCurrency((decimal)fundsRsp.AvailableToBetBalance, accountDetailsRsp.CurrencyCode);

                    IClient client = GetClient(sessionToken);

                    if (client == null)
                    {
                        throw new Exception("Couldn't get Betfair API client.");
                    }

                    // Betfair returns a book even if the market has expired.
                    IList<MarketBook> books = client.listMarketBook(new List<String> { m_BetInfo.MarketId },
                        PriceProjection);

                    if (books.Count != 1)
                    {
                        throw new Exception("Unexpected number of returned market books.");
                    }
                    var book = books[0];

                    var runners = book.Runners.Where(e => e.SelectionId.Equals((long)m_BetInfo.SelectionId) &&
                        (!(m_BetInfo.OddsType.Equals("AsianHandicap") && m_BetInfo.Sport.Equals(SportEnum.Soccer))
                        || (decimal)e.Handicap.Value == m_BetInfo.Handicap)).ToList();

                    Runner runner = runners.First();

                    var newPriceSizes = m_BetInfo.IsBack
                                            ? runner.ExchangePrices.AvailableToBack
                                            : runner.ExchangePrices.AvailableToLay;

                    // Find those odds entries that haven't changed.
                    var unchanged = m_OddsData.Where(odr => newPriceSizes.Any(ps => odr.Odds == (decimal)ps.Price
                                                                                    && odr.Available == (decimal)ps.Size)).ToList();

                    if (newPriceSizes.Count > 0)
                        Console.WriteLine(String.Format("Size: {0}", newPriceSizes[0].Size));
                    // A row counts as unchanged when some new level has the same price and the
                    // same size. Refresh exits early only when the level count equals the row
                    // count and every row is unchanged. For example, rows 2.0/10 and 1.9/5 with a
                    // book of 2.0/10 and 1.9/5 return false, while a book of 2.0/12 and 1.9/5 goes
                    // on to rebuild.
                    if (newPriceSizes.Count == m_OddsData.Count && unchanged.Count == m_OddsData.Count)
                    {
                        sw.Stop();
                        return false;
                    }

                    var available = new List<OddsDataRecord>();

                    // For each row, the first new level with the same price but a different size
                    // updates that row's Available in place, and the row is collected. For
                    // example, a row at 2.0 with Available 10 and a book level 2.0/12 becomes
                    // Available 12. The row object, and with it any stake the user set on its bet,
                    // is kept.
                    foreach (var p in m_OddsData)
                        foreach (PriceSize ps in newPriceSizes)
                            if ((p.Odds == (decimal)ps.Price) && (p.Available != (decimal)ps.Size))
                            {
                                p.Available = (decimal)ps.Size;
                                available.Add(p);
                                break;
                            }


                    // Find new entries that have been added.
                    var newOnes =
                        newPriceSizes.Where(ps => m_OddsData.All(odr => odr.Odds != (decimal)ps.Price)).
                            Select(ps =>
                                   new OddsDataRecord(m_BetInfo.Bet.DeepCopy(), m_BetInfo, sessionToken, m_CustomerRef)
                                       {
                                           Back = m_BetInfo.IsBack,
                                           Odds = (decimal)ps.Price,
                                           Available = (decimal)ps.Size,
                                           Currency = accountDetailsRsp.CurrencyCode,
                                           Warning = Warning,
                                           Info = Info
                                       }).ToList();

                    lock (m_OddsData)
                    {
                        // The new list keeps existing row objects for prices still offered and
                        // drops rows whose price left the book. It is then sorted with the same
                        // direction rule as Load.
                        m_OddsData = unchanged.Concat(newOnes).Concat(available).ToList();
                        m_OddsData.Sort((odr1, odr2) => (m_BetInfo.IsBack ? -1 : 1) * odr1.Odds.CompareTo(odr2.Odds));
                        // The latest token is pushed to every row, including kept ones, so later
                        // orders use the token from this refresh.
                        m_OddsData.ForEach(o => o.SessionToken = sessionToken);
                    }
                }
                sw.Stop();
                changed = true;
            }
            catch (BetfairException e)
            {
                throw new BetfairException("Failed to get odds from Betfair.", e);
            }
            return changed;
        }

        /// <summary>
        /// Sets the odds on all rows of the panel, independently of the state of the rows.
        /// </summary>
        /// <param name="odds">odds</param>
        /// <param name="nr">stake/odds id</param>
        public void SetAllOdds(decimal odds, int nr)
        {
            // The panel bet is updated first, keeping its total stake, and then each row's copy.
            // For rows whose Nr equals nr, this replaces the price-level odds the row was built
            // with.
            SetBetOdds(m_BetInfo.Bet, odds, nr);
            
            lock (m_OddsData)
                m_OddsData.ForEach(d => d.SetSpecificOdds(odds, nr));
        }

        /// <summary>
        /// Sets the stakes of all rows of betfair panel, independently of the state of the rows.
        /// </summary>
        /// <param name="stake">stake</param>
        /// <param name="nr">stake/odds id</param>
        public void SetAllStakes(decimal stake, int nr)
        {
            // The panel bet gets the stake rounded with its own rounding for nr as its maximum
            // stake. The rows receive the unrounded stake and round it again with their own copy's
            // rounding in SetSpecificStake.
            decimal rounding = m_BetInfo.Bet.GetRounding(nr);
            decimal roundedStake = StakeCalculator.Round(stake, rounding);
            m_BetInfo.Bet.SetMaxStakeOnBet(roundedStake, (BetNumberEnum)nr);
            lock (m_OddsData)
                m_OddsData.ForEach(d => d.SetSpecificStake(stake, nr));
        }

        /// <summary>
        /// Increases or decreases the stake in all rows of the betfair panel, independently of the state of the rows.
        /// </summary>
        /// <param name="increase">Increase stakes or not</param>
        /// <param name="nr">stake/odds id</param>
        public void SpinAllStakes(bool increase, int nr)
        {
            // The panel bet's displayed stake for nr is stepped up or down. Each row then steps
            // from its own displayed stake, so rows that held different stakes can still differ
            // afterwards. The stake methods pass true to FindNextStake and the liability methods
            // pass false.
            BetBase.FindNextStake(m_BetInfo.Bet.DisplayStake[nr], increase, (BetNumberEnum)nr, m_BetInfo.Bet,
                                  true, m_BetInfo.Bet.GetRounding(nr));

            lock (m_OddsData)
                m_OddsData.ForEach(d => d.SpinSpecificStake(increase, nr));
        }

        /// <summary>
        /// Sets the liabilities of all rows of betfair panel, independently of the state of the rows.
        /// </summary>
        /// <param name="liability">liability</param>
        /// <param name="nr">stake/odds id (only 1 allowed for liabilities)</param>
        public void SetAllLiabilities(decimal liability, int nr)
        {
            // Same pattern as SetAllStakes, applied to the maximum liability instead of the
            // maximum stake.
            decimal rounding = m_BetInfo.Bet.GetRounding(nr);
            decimal roundedLiability = StakeCalculator.Round(liability, rounding);
            m_BetInfo.Bet.SetMaxLiabilityOnBet(roundedLiability, (BetNumberEnum)nr);
            lock (m_OddsData)
                m_OddsData.ForEach(d => d.SetSpecificLiability(liability, nr));
        }

        /// <summary>
        /// Increases or decreases the liability in all rows of the betfair panel, independently of the state of the rows.
        /// </summary>
        /// <param name="increase">Increase liabilities or not</param>
        /// <param name="nr">stake/odds id (only 1 allowed for liabilities)</param>
        public void SpinAllLiabilities(bool increase, int nr)
        {
            // Steps the panel bet from its displayed liability for nr, then each row from its own
            // displayed liability.
            BetBase.FindNextStake(m_BetInfo.Bet.DisplayLiability[nr], increase, (BetNumberEnum)nr, m_BetInfo.Bet,
                                  false, m_BetInfo.Bet.GetRounding(nr));

            lock (m_OddsData)
                m_OddsData.ForEach(d => d.SpinSpecificLiability(increase, nr));
        }

        /// <summary>
        /// Removes the current maximum stakes or liabilities of all bets.
        /// </summary>
        public void RemoveAllMaxStakes()
        {
            // Max stakes are cleared on the panel bet and on each row's copy, because the rows do
            // not share the panel bet object.
            m_BetInfo.Bet.RemoveMaxStakes();

            lock (m_OddsData)
                m_OddsData.ForEach(d => d.Bet.RemoveMaxStakes());
        }

        #region Misc stuff

        /// <summary>
        /// DebuggerStepThrough makes the debugger step over this method. A keep-alive call comes
        /// first; any exception, or a status other than SUCCESS, yields null instead of a client.
        /// </summary>
        [DebuggerStepThrough]
        private IClient GetClient(string sessionToken)
        {
            try
            {
                var kr = Account.KeepAlive(sessionToken, BookmakerEnum.Betfair);

                if (kr.Status == KeepAliveStatus.SUCCESS)
                    return ClientFactory.CreateClient(sessionToken, BookmakerEnum.Betfair);
            }
            catch (Exception)
            {
                return null;
            }

            return null;

        }

        /// <summary>
        /// Same keep-alive gate as GetClient, but it returns an account client. Callers turn the
        /// null result into an exception.
        /// </summary>
        private IAccountClient GetAccountClient(string sessionToken)
        {
            try
            {
                var kr = Account.KeepAlive(sessionToken, BookmakerEnum.Betfair);

                if (kr.Status == KeepAliveStatus.SUCCESS)
                    return ClientFactory.CreateAccountClient(sessionToken);
            }
            catch (Exception)
            {
                return null;
            }

            return null;
        }

        /// <summary>
        /// These handlers are copied into rows when the rows are created; AdjustCurrencySettings
        /// also calls Warning directly.
        /// </summary>
        public Action<string> Warning { get; set; }
        public Action<string> Info { get; set; }

        private void Log(string msg)
        {
            Console.WriteLine(msg);
        }

        /// <summary>
        /// Uses default decimal formatting, unlike DisplayCurrency. For example, 3.456 gives "3.456
        /// EUR" here but "3.46 EUR" there.
        /// </summary>
        private string GetDisplayCurrency(decimal bfAmount, string bfCurrency)
        {
            return string.Format("{0} {1}", bfAmount, bfCurrency);
        }

        #endregion

        #region properties
        /// <summary>
        /// The getter waits on the controller lock, so it cannot run in the middle of Load or
        /// Refresh.
        /// </summary>
        public string Balance
        {
            get
            {
                lock (this)
                {
                    if (m_Balance == null)
                        throw new Exception("Betfair panel data not loaded.");
                    return m_Balance;
                }
            }
        }

        public string Name
        {
            get
            {
                lock (this)
                {
                    if (m_Name == null)
                        throw new Exception("Betfair panel data not loaded.");
                    return m_Name;
                }
            }
        }

        /// <summary>
        /// Participant and EventName come straight from the bet info and are readable before Load.
        /// </summary>
        public string Participant
        {
            get
            {
                lock (this)
                {
                    return m_BetInfo.Participant;
                }
            }
        }

        public string EventName
        {
            get
            {
                lock (this)
                {
                    return m_BetInfo.EventName;
                }
            }
        }

        public string MatchAndMarket
        {
            get
            {
                lock (this)
                {
                    if (m_MatchAndMarket == null)
                        throw new Exception("Betfair panel data not loaded.");
                    return m_MatchAndMarket;
                }
            }
        }

        public string RunnerName
        {
            get
            {
                lock (this)
                {
                    if (m_RunnerName == null)
                        throw new Exception("Betfair panel data not loaded.");
                    return m_RunnerName;
                }
            }
        }

        public string DisplayOddsType
        {
            get
            {
                lock(this)
                {
                    return StringHelper.FormatOddsType(m_BetInfo.OddsType, false);
                }
            }
        }

        /// <summary>
        /// Returns the list object itself, not a copy. A later Refresh assigns a new list to the
        /// field and leaves the returned one unchanged.
        /// </summary>
        public List<OddsDataRecord> OddsData
        {
            get
            {
                lock (this)
                {
                    if (m_OddsData == null)
                        throw new Exception("Betfair panel data not loaded.");
                    lock (m_OddsData)
                    {
                        return m_OddsData;
                    }
                }
            }
        }

        public BetInfo BetInfo
        {
            // Not locked, because m_BetInfo is readonly and set once in the constructor.
            get { return m_BetInfo;}
        }

        #endregion

        #region OddsDataRecord class

        /// <summary>
        /// Rows use this for Available and profit; "0.##" keeps at most two decimals, so 25.5 and
        /// "GBP" give "25.5 GBP".
        /// </summary>
        private static string DisplayCurrency(decimal amount, string currency)
        {
            return string.Format("{0} {1}", amount.ToString("0.##"), currency);
        }

        /// <summary>
        /// Sets the specific odds on a bet and preserves the total stake even if the rounding might change
        /// the total stake a little.
        /// </summary>
        /// <param name="bet"></param>
        /// <param name="odds"></param>
        /// <param name="nr"></param>
        private static void SetBetOdds(BetBase bet, decimal odds, int nr)
        {
            // The total is read before SetOdds, because setting the odds can change the total.
            // ResetTotalStake then restores the total from before the change.
            decimal stake = bet.TotalStake;
            bet.SetOdds(nr, odds);
            bet.ResetTotalStake(stake);
        }

        /// <summary>
        /// An class containing one row of data in a odds row (back or lays) with index for one UI <see cref="OddsForm"/>.
        /// </summary>
        public class OddsDataRecord
        {
            /// <summary>
            /// Set by each controller constructor; PlaceBet reads the commission from it.
            /// </summary>
            public static BookmakerSetting BetfairSettings;

            /// <summary>
            /// _bet is this row's own copy of the panel bet. _nr selects which odds, stake,
            /// liability, ROI and profit entries the row's properties read.
            /// </summary>
            private BetBase _bet;
            private BetInfo _betInfo;
            private string customerRef;
            private int _nr;
            private decimal m_Available;
            private string m_Currency;

            /// <summary>
            /// An class containing one row of data in a odds row (back or lays) with index.
            /// </summary>
            /// <param name="bet"></param>
            /// <param name="betInfo"><see cref="BetInfo"/></param>
            /// <param name="sessionToken"></param>
            /// <param name="customerRef"></param>
            public OddsDataRecord(BetBase bet, BetInfo betInfo, string sessionToken, string customerRef)
            {
                // The sessionToken argument is not stored; the owner sets SessionToken after
                // construction.
                _bet = bet;
                _betInfo = betInfo;
                this.customerRef = customerRef;
                // The row starts on the bet info's Nr; the Nr setter can later point the row's
                // properties at another index.
                _nr = _betInfo.Nr;
                
            }

            /// <summary>
            /// Creates a copy of this data object.
            /// </summary>
            /// <returns>A shallow copy of this object.</returns>
            public OddsDataRecord ShallowCopy()
            {
                lock (this)
                {
                    // MemberwiseClone copies only references for _bet and _betInfo, so a stake
                    // change on the copy's bet also shows on the original row.
                    return (OddsDataRecord)MemberwiseClone();

                }
            }

            /// <summary>
            /// Places one order for this row and reports the outcome as a BetPlacementResult.
            /// BetfairException is turned into a failed result rather than thrown.
            /// </summary>
            public BetPlacementResult PlaceBet()
            {

                lock (this)
                {
                    try
                    {
                        // The client is created directly from SessionToken, without the keep-alive
                        // check that GetClient runs.
                        IClient client = ClientFactory.CreateClient(SessionToken, BookmakerEnum.Betfair);

                        // Builds a single LIMIT order on the panel's side. Size is the displayed
                        // stake and price is the odds, both taken at _betInfo.Nr rather than the
                        // row's Nr property. LAPSE persistence is used.
                        var pi = new PlaceInstruction
                                     {
                                         OrderType = OrderType.LIMIT,
                                         // Always LIMIT, but could be changed to LAPSE for FOK and IOC. Not used currently.
                                         SelectionId = _betInfo.SelectionId,
                                         Side =
                                             (_betInfo.IsBack
                                                  ? Side.BACK
                                                  : Side.LAY),
                                         LimitOrder
                                             =
                                             new LimitOrder
                                                 {
                                                     Size = (double)
                                                            _bet.DisplayStake[_betInfo.Nr],
                                                     Price = (double)
                                                             _bet.Odds[_betInfo.Nr],
                                                     PersistenceType = PersistenceType.LAPSE
                                                 }
                                     };

                        // The handicap goes on the instruction only for soccer Asian handicap, the
                        // same case in which Load matched runners by handicap.
                        if(_betInfo.Sport == SportEnum.Soccer && _betInfo.OddsType.Equals("AsianHandicap"))
                        {
                            pi.Handicap = (double)_betInfo.Handicap;
                        }

                        // Every order from this panel carries the controller's customer reference.
                        PlaceExecutionReport report = client.placeOrders(_betInfo.MarketId, customerRef,
                                                                         new List<PlaceInstruction> { pi });
                        // Commission comes from the static settings and currency from this row.
                        var placementResult = new BetPlacementResult(report, BetfairSettings.Commission, Currency);

                        // Names are fetched only after a SUCCESS status; other statuses return the
                        // report as it is.
                        if (placementResult.Report.Status == ExecutionReportStatus.SUCCESS)
                        {
                            // Load names from Betfair.
                            placementResult.LoadNames(SessionToken, _betInfo.SelectionId);
                        }

                        return placementResult;
                    }
                    catch (BetfairException e)
                    {
                        // Only BetfairException becomes a result here; any other exception reaches
                        // the caller.
                        return new BetPlacementResult(e);
                    }
                }
            }

            public void SetSpecificOdds(decimal odds, int nr)
            {
                lock (this)
                {
                    SetBetOdds(_bet, odds, nr);
                }
            }

            /// <summary>
            /// The stake/odds id for this row.
            /// </summary>
            public int Nr
            {
                get
                {
                    lock(this)
                    {
                        return _nr;
                    }
                }
                set
                {
                    lock (this)
                    {
                        _nr = value;
                    }
                }
            }

            /// <summary>
            /// Odds read and write the bet copy at _nr. The setter goes through SetBetOdds, so
            /// changing the price keeps the copy's total stake.
            /// </summary>
            public decimal Odds
            {
                get
                {
                    lock (this)
                    {
                        return _bet.Odds[_nr];
                    }
                }
                set
                {
                    lock (this)
                    {
                        SetBetOdds(_bet, value, _nr);
                    }
                }
            }

            public string DisplayOdds
            {
                get
                {
                    lock (this)
                    {
                        return _bet.Odds[_nr].ToString("0.##");
                    }
                }
            }

            /// <summary>
            /// The size on offer at this price, taken from the market book and kept apart from the
            /// bet; Refresh updates it in place.
            /// </summary>
            public decimal Available
            {
                get
                {
                    lock (this)
                    {
                        return m_Available;
                    }
                }

                set
                {
                    lock (this)
                    {
                        m_Available = value;
                    }
                }
            }

            /// <summary>
            /// Formatted with DisplayCurrency, for example 120 and "EUR" give "120 EUR".
            /// </summary>
            public string DisplayAvailable //REB-437
            {
                get
                {
                    lock (this)
                    {
                        return DisplayCurrency(Available, Currency);
                    }
                }
                
            }


            /// <summary>
            /// Increases or decreases the stake of this row.
            /// </summary>
            /// <param name="stake"></param>
            /// <param name="increase"></param>
            public void SpinStake(decimal stake, bool increase)
            {
                lock (this)
                {
                    // Steps from the stake passed in, not from the current displayed stake, at
                    // this row's index.
                    BetBase.FindNextStake(stake, increase, (BetNumberEnum) _nr, _bet, true, _bet.GetRounding(_nr));
                }
            }

            /// <summary>
            /// Increases or decreases the stake of a specific row.
            /// </summary>
            /// <param name="increase"></param>
            /// <param name="nr"></param>
            public void SpinSpecificStake(bool increase, int nr)
            {
                lock (this)
                {
                    // Steps from this row's current displayed stake at the given index, which
                    // SpinAllStakes relies on.
                    BetBase.FindNextStake(_bet.DisplayStake[nr], increase, (BetNumberEnum)nr, _bet,
                        true, _bet.GetRounding(nr));
                }
            }

            /// <summary>
            /// Sets new stake for this row.
            /// </summary>
            /// <param name="stake"></param>
            public void SetStake(decimal stake)
            {
                lock (this)
                {
                    // The stake is rounded with the copy's rounding for this row's index and
                    // becomes the maximum stake there.
                    decimal rounding = Bet.GetRounding(_nr);
                    decimal roundedStake = StakeCalculator.Round(stake, rounding);
                    Bet.SetMaxStakeOnBet(roundedStake, (BetNumberEnum) _nr);
                }
            }

            /// <summary>
            /// Sets new stake on a specific row.
            /// </summary>
            /// <param name="stake"></param>
            /// <param name="nr"></param>
            public void SetSpecificStake(decimal stake, int nr)
            {
                lock (this)
                {
                    // Same as SetStake, but for an explicit index; SetAllStakes calls this on
                    // every row.
                    decimal rounding = Bet.GetRounding(nr);
                    decimal roundedStake = StakeCalculator.Round(stake, rounding);
                    Bet.SetMaxStakeOnBet(roundedStake, (BetNumberEnum)nr);
                }
            }

            /// <summary>
            /// Increases or decreases the liability of this row.
            /// </summary>
            /// <param name="liability"></param>
            /// <param name="increase"></param>
            public void SpinLiability(decimal liability, bool increase)
            {
                // Lay rows only. The check runs before the lock and throws
                // InvalidOperationException for back rows.
                if (Back) throw new InvalidOperationException("Can't set liability on back odds.");
                lock (this)
                {
                    BetBase.FindNextStake(liability, increase, (BetNumberEnum) _nr, _bet, false, _bet.GetRounding(_nr));
                }
            }

            /// <summary>
            /// Increases or decreases the liability of a specific row.
            /// </summary>
            /// <param name="increase"></param>
            /// <param name="nr"></param>
            public void SpinSpecificLiability(bool increase, int nr)
            {
                lock (this)
                {
                    // Steps from this row's displayed liability at the given index. Unlike
                    // SpinLiability, there is no back-row check here.
                    BetBase.FindNextStake(_bet.DisplayLiability[nr], increase, (BetNumberEnum)nr, _bet, 
                        false, _bet.GetRounding(nr));
                }
            }

            /// <summary>
            /// Sets new liability on this row.
            /// </summary>
            /// <param name="liability"></param>
            public void SetLiability(decimal liability)
            {
                lock (this)
                {
                    // The liability is rounded with the copy's rounding for this row's index and
                    // becomes its maximum liability.
                    decimal rounding = Bet.GetRounding(_nr);
                    decimal roundedLiability = StakeCalculator.Round(liability, rounding);
                    Bet.SetMaxLiabilityOnBet(roundedLiability, (BetNumberEnum) _nr);
                }
            }

            /// <summary>
            /// Sets new liability on a specific row.
            /// </summary>
            /// <param name="liability"></param>
            /// <param name="nr"></param>
            public void SetSpecificLiability(decimal liability, int nr)
            {
                lock (this)
                {
                    // Explicit-index variant used by SetAllLiabilities.
                    decimal rounding = Bet.GetRounding(nr);
                    decimal roundedLiability = StakeCalculator.Round(liability, rounding);
                    Bet.SetMaxLiabilityOnBet(roundedLiability, (BetNumberEnum)nr);
                }
            }

            public string DisplayStake
            {
                get
                {
                    lock (this)
                    {
                        return _bet.DisplayStake[_nr].ToString();
                    }
                }
            }

            /// <summary>
            /// Parses the DisplayStake string back into a decimal, so the value is whatever that
            /// string shows.
            /// </summary>
            public decimal LocalCurrencyStake
            {
                get 
                {
                    lock (this)
                    {
                        return Decimal.Parse(DisplayStake);
                    }
                }
            }

            public decimal Liability
            {
                get
                {
                    lock (this)
                    {
                        return _bet.Liability[_nr];
                    }
                }
            }

            public string DisplayLiability
            {
                get
                {
                    lock (this)
                    {
                        return _bet.DisplayLiability[_nr].ToString();
                    }
                }
            }

            /// <summary>
            /// Parses DisplayLiability back into a decimal.
            /// </summary>
            public decimal LocalCurrencyLiability
            {
                get
                {
                    return Decimal.Parse(DisplayLiability);
                }
            }

            /// <summary>
            /// Set from the panel's IsBack when the row is created; SpinLiability uses it to reject
            /// back rows.
            /// </summary>
            public bool Back
            {
                set; 
                get;
            }

            public string DisplayROI
            {
                get
                {
                    lock (this)
                    {
                        // FormatROI appends "%" to the raw decimal, so 4.5 gives "4.5%".
                        return FormatROI(_bet.DisplayROI[_nr]);
                    }
                }
            }

            public string GetDisplayRR(BetNumberEnum bonusSide)
            {
                lock (this)
                {
                    // The retention rate is a fraction that FormatRR scales by 100 with two
                    // decimals, so 0.856 gives "85.60%".
                    decimal rr = _bet.RetentionRate(bonusSide);
                    return FormatRR(rr);
                }
            }

            public string DisplayProfit
            {
                get
                {
                    lock (this)
                    {
                        // Profit at this row's index, formatted with at most two decimals plus the
                        // row currency.
                        return DisplayCurrency(_bet.DisplayProfit[_nr], Currency);
                    }
                }
            }

            public BetBase Bet
            {
                get
                {
                    lock (this)
                    {
                        return _bet;
                    }
                }
            }

            public string Currency
            {
                get
                {
                    lock (this)
                    {
                        return m_Currency;
                    }
                }
                set
                {
                    lock (this)
                    {
                        m_Currency = value;
                    }
                }
            }

            private string FormatROI(decimal roi)
            {
                return roi.ToString() + "%";
            }

            private string FormatRR(decimal rr)
            {
                return string.Format("{0:0.00}%", rr * 100);
            }

            public Action<string> Warning { get; set; }
            public Action<string> Info { get; set; }

            /// <summary>
            /// Set by Load and Refresh; PlaceBet creates its client from it.
            /// </summary>
            public string SessionToken { get; set; }

            public void SetTotalStake(decimal totalStake)
            {
                // Assigns only when the value differs; an equal value leaves the bet untouched.
                if (Bet.TotalStake != totalStake)
                {
                    Bet.TotalStake = totalStake;
                }
            }

        }

        #endregion
    }
}
