/*
 * Loads one Betfair market's account, event and runner details, plus the best available back or
 * lay prices for a single selection. It keeps those prices as a list of per-price records that a
 * panel can show and bet from. Load must run first: it fills the name, balance, match/market and
 * runner strings and the odds list, and the getters for these throw until then. Refresh re-reads
 * the funds and the market book and merges the new price ladder into the existing records. The
 * SetAll/SpinAll methods change the controller's Arb and then make the same change on every
 * record's own copy of it.
 */
using ValnoLor.Bookmaker;
using ValnoLor.BetfairAPI;
using ValnoLor.Common;
using ValnoLor.BetfairAPI.TO;
using System;
using System.Collections.Generic;
using System.Linq;
using ValnoLor.Common.Constants;

namespace ValnoLor.Client.Common
{
    /// <summary>
    /// Serves one bet (m_BetInfo) on one market selection. Load, Refresh and the panel getters all
    /// lock on this instance, so a getter never sees a half-filled load.
    /// </summary>
    public class BetfairPanelController
    {
        /// <summary>
        /// Changed and saved by AdjustCurrencySettings, and also published to
        /// OddsDataRecord.BetfairSettings by the constructor.
        /// </summary>
        private readonly BookmakerSetting m_BetfairSettings;
        private readonly Action m_SaveSettings;
        private readonly BetInfo m_BetInfo;

        /// <summary>
        /// Shared by Load and Refresh: asks only for the best exchange offers, virtualised, up to
        /// five price levels per side.
        /// </summary>
        private static readonly PriceProjection PriceProjection = new PriceProjection()
        {
            PriceData = new HashSet<PriceData>() { PriceData.ExBest },
            Virtualise = true,
            ExBestOffersOverrides = new ExBestOffersOverrides()
            {
                BestPricesDepth = 5
            }
        };

        /// <summary>
        /// A fresh GUID in "N" format (32 hex digits, no hyphens), made once per controller and
        /// handed to every record, so each order placed from this panel carries the same customer
        /// reference.
        /// </summary>
        private readonly string m_CustomerRef;

        /// <summary>
        /// These stay null until Load sets them, and their getters throw while they are null.
        /// </summary>
        private string m_Name = null;
        private string m_Balance = null;
        private string m_MatchAndMarket = null;

        private string m_RunnerName = null;

        public BetfairPanelController(
            BetInfo info,
            BookmakerSetting betfairSettings,
            Action saveSettingsAction)
        {
            // Static field: whichever controller was constructed last decides the settings, and so
            // the commission, used by every OddsDataRecord.PlaceBet.
            BetfairPanelController.OddsDataRecord.BetfairSettings = betfairSettings;

            m_BetInfo = info;
            m_BetfairSettings = betfairSettings;
            m_SaveSettings = saveSettingsAction;

            Guid guid = Guid.NewGuid();
            m_CustomerRef = guid.ToString("N");
        }

        /// <summary>
        /// Reads the account's currency. If it differs from the stored setting, the setting is
        /// overwritten, saved and a warning raised. In every case the currency is then pushed to
        /// this bet's Arb and to the callback. Throws when no account client is returned, for
        /// example when the keep-alive fails.
        /// </summary>
        public void AdjustCurrencySettings(string sessionToken, Action<string> setCurrencyAction)
        {
            var client = this.GetAccountClient(sessionToken);
            if (client == null)
            {
                throw new Exception("Couldn't get Betfair API account client.");
            }

            var rsp = client.getAccountDetails();

            if (!rsp.CurrencyCode.Equals(m_BetfairSettings.Currency))
            {
                m_BetfairSettings.Currency = rsp.CurrencyCode;
                m_SaveSettings();

                this.Warning("Changed application currency settings to match Betfair account settings");
            }

            m_BetInfo.Arb.SetCurrency(m_BetInfo.Nr, rsp.CurrencyCode);

            setCurrencyAction(rsp.CurrencyCode);
        }

        #region Init and Refresh

        /// <summary>
        /// Must run before Refresh or any panel getter. It fills the display strings and builds
        /// m_OddsData from scratch, with one record per price level.
        /// </summary>
        public void Load(string sessionToken)
        {
            try
            {
                lock (this)
                {
                    var accClient = this.GetAccountClient(sessionToken);

                    if (accClient == null)
                    {
                        throw new Exception("Couldn't get Betfair API account client.");
                    }

                    var accountDetailsRsp = accClient.getAccountDetails();
                    // Built from first and last name joined by one space.
                    m_Name = accountDetailsRsp.FirstName + " " + accountDetailsRsp.LastName;

                    var accountFundsRsp = accClient.getAccountFunds();
                    // Raw decimal text plus code, for example 123.4 and GBP give "123.4 GBP", with
                    // no rounding.
                    m_Balance = this.GetDisplayCurrency(
                        (decimal)accountFundsRsp.AvailableToBetBalance,
                        accountDetailsRsp.CurrencyCode);

                    // A second keep-alive check runs before the market client is created.
                    var client = this.GetClient(sessionToken);

                    var marketFilter = new MarketFilter()
                    {
                        MarketIds = new HashSet<string>() { m_BetInfo.MarketId }
                    };
                    var marketProjection = new HashSet<MarketProjection>()
                                                    {
                                                        MarketProjection.MARKET_START_TIME,
                                                        MarketProjection.EVENT,
                                                        MarketProjection.EVENT_TYPE,
                                                        MarketProjection.MARKET_DESCRIPTION,
                                                        MarketProjection.RUNNER_DESCRIPTION,
                                                        MarketProjection.COMPETITION
                                                    };
                    // The filter names only this bet's market, and the last argument caps the
                    // result count at one.
                    IList<MarketCatalogue> marketCatalogueArgs =
                        client.listMarketCatalogue(
                        marketFilter,
                        marketProjection,
                        MarketSort.FIRST_TO_START,
                        "1"); // how many markets to get

                    if (marketCatalogueArgs.Count != 1) throw new Exception("Unexpected number of returned markets");

                    var evName = marketCatalogueArgs[0].Event.Name;
                    var marketName = marketCatalogueArgs[0].MarketName;

                    // Several runners can share a selection id, for example one per Asian handicap
                    // line, so the handicap breaks the tie. First throws if none of them has this
                    // bet's handicap.
                    var runners = marketCatalogueArgs[0].Runners.Where(rd => rd.SelectionId == m_BetInfo.SelectionId).ToList();
                    if (runners.Count == 0) throw new Exception("No matching selections for this market");
                    if (runners.Count > 1)
                    {
                        var temp = runners.First(rd => (decimal)rd.Handicap == m_BetInfo.Handicap);
                        runners.Clear();
                        runners.Add(temp);
                    }

                    var runnerName = runners[0].RunnerName;
                    // For soccer Asian handicap the line is shown with its sign, so 0.5 gives
                    // "Name +0.5", -0.25 gives "Name -0.25" and 0 gives "Name 0".
                    if (m_BetInfo.Sport == SportEnum.Soccer && m_BetInfo.OddsType == "AsianHandicap")
                    {
                        var handicap = runners[0].Handicap; // -0.25
                        if (handicap > 0)
                        {
                            runnerName = runnerName + " +" + handicap;
                        }
                        else
                        {
                            runnerName = runnerName + " " + handicap;
                        }
                    }

                    // Ends with a dash, for example "A v B - Match Odds -".
                    m_MatchAndMarket = string.Format("{0} - {1} -", evName, marketName);
                    m_RunnerName = runnerName;

                    IList<MarketBook> resp =
                        client.listMarketBook(
                        new List<string>() { m_BetInfo.MarketId },
                        PriceProjection);
                    // should only be one back..
                    if (resp.Count != 1) throw new Exception("Unexpected number of returned market books.");
                    var mb = resp[0];

                    // Keeps the runner with this selection id. For soccer Asian handicap the
                    // handicap must also match, and for every other type the handicap is ignored.
                    // First throws if no runner is left.
                    var runnerList = mb.Runners.Where(e =>
										e.SelectionId.Equals(m_BetInfo.SelectionId) &&
										(!(m_BetInfo.OddsType.Equals("AsianHandicap") && m_BetInfo.Sport.Equals(SportEnum.Soccer)) || (decimal)e.Handicap.Value == m_BetInfo.Handicap)
                                        ).ToList();
                    var runner = runnerList.First();

                    // A back bet reads the back side of the ladder and a lay bet reads the lay
                    // side.
                    List<PriceSize> availableList =
                        m_BetInfo.IsBack ?
                            runner.ExchangePrices.AvailableToBack :
                            runner.ExchangePrices.AvailableToLay;

                    // Each record gets its own DeepCopy of the Arb, so setting Odds here (which
                    // calls SetArbOdds at the record's index) changes only that record's copy.
                    m_OddsData = availableList.Select(
                        ps => new OddsDataRecord(m_BetInfo.Arb.DeepCopy(), m_BetInfo, sessionToken, m_CustomerRef)
                        {
                            Back = m_BetInfo.IsBack,
                            Odds = (decimal)ps.Price,
                            Available = (decimal)ps.Size,
                            Currency = accountDetailsRsp.CurrencyCode,
                            Warning = this.Warning,
                            Info = this.Info
                        }
                        ).ToList();
                    // Back prices sort highest first and lay prices lowest first, so the best
                    // price leads either way: back 2.1, 2.0, 1.9; lay 2.0, 2.02, 2.04.
                    m_OddsData.Sort((od1, od2) => (m_BetInfo.IsBack ? -1 : 1) * od1.Odds.CompareTo(od2.Odds));
                    // Needed because the OddsDataRecord constructor takes a session token but does
                    // not keep it, and PlaceBet reads SessionToken.
                    m_OddsData.ForEach(o => o.SessionToken = sessionToken);
                }

            }
            catch (BetfairException bf)
            {
                // Only BetfairException is wrapped with this message; other exceptions pass up
                // unchanged.
                throw new BetfairException("Failed to get odds from Betfair.", bf);
            }
        }

        /// <summary>
        /// Needs a prior Load, because it merges into m_OddsData. Returns false when the ladder is
        /// unchanged and true after rebuilding the list, which tells the caller whether to redraw.
        /// Name and market strings are not reloaded, but the balance is.
        /// </summary>
        public bool Refresh(string sessionToken)
        {
            try
            {
                var sw = new StopWatch();
                sw.Start();

                lock (this)
                {
                    var accClient = this.GetAccountClient(sessionToken);

                    if (accClient == null)
                    {
                        throw new Exception("Couldn't get Betfair API account client.");
                    }

                    var accountDetailsRsp = accClient.getAccountDetails();

                    var accountFundsRsp = accClient.getAccountFunds();
                    m_Balance = this.GetDisplayCurrency(
                        (decimal)accountFundsRsp.AvailableToBetBalance,
                        accountDetailsRsp.CurrencyCode);

                    var client = this.GetClient(sessionToken);

                    if (client == null)
                    {
                        throw new Exception("Couldn't get Betfair API client.");
                    }

                    IList<MarketBook> resp =
                        client.listMarketBook(
                        new List<string>() { m_BetInfo.MarketId },
                        PriceProjection);
                    // should only be one back..
                    if (resp.Count != 1) throw new Exception("Unexpected number of returned market books.");
                    var mb = resp[0];
                    
                    var runnerList = mb.Runners.Where(e =>
											e.SelectionId.Equals(m_BetInfo.SelectionId) &&
											(!(m_BetInfo.OddsType.Equals("AsianHandicap") && m_BetInfo.Sport.Equals(SportEnum.Soccer)) || (decimal)e.Handicap.Value == m_BetInfo.Handicap)
										).ToList();
                    var runner = runnerList.First();

                    var newPriceSizes = m_BetInfo.IsBack ? runner.ExchangePrices.AvailableToBack : runner.ExchangePrices.AvailableToLay;
                    // Existing records whose price and size both still appear in the new ladder.
                    // These are kept as they are, along with any stakes set on their Arb.
                    var rmPrices = m_OddsData.Where(odr => newPriceSizes.Any(ps => odr.Odds == (decimal)ps.Price && odr.Available == (decimal)ps.Size)).ToList();

                    if (newPriceSizes.Count > 0) Console.WriteLine(String.Format("Size: {0}", newPriceSizes[0].Size));
                    // Nothing changed only when the counts are equal and every old record found an
                    // exact price-and-size match. In that case nothing is rebuilt.
                    if (newPriceSizes.Count == m_OddsData.Count && rmPrices.Count == m_OddsData.Count)
                    {
                        sw.Stop();
                        return false;
                    }

                    // Records whose price is still offered but with a different size take the new
                    // size. The break stops at the first matching price.
                    var updated = new List<OddsDataRecord>();
                    foreach (var odrItem in m_OddsData)
                    {
                        foreach (var ps in newPriceSizes)
                        {
                            if (odrItem.Odds == (decimal)ps.Price && odrItem.Available != (decimal)ps.Size)
                            {
                                odrItem.Available = (decimal)ps.Size;
                                updated.Add(odrItem);
                                break;
                            }
                        }
                    }

                    // Prices that no existing record has become new records, built the same way as
                    // in Load.
                    var newPriceSizesOnly =
                        newPriceSizes
                            .Where(ps => m_OddsData.All(odr => odr.Odds != (decimal)ps.Price))  
                            .Select(ps => new OddsDataRecord(m_BetInfo.Arb.DeepCopy(), m_BetInfo, sessionToken, m_CustomerRef)
                            {
                                Back = m_BetInfo.IsBack,
                                Odds = (decimal)ps.Price,
                                Available = (decimal)ps.Size,
                                Currency = accountDetailsRsp.CurrencyCode,
                                Warning = this.Warning,
                                Info = this.Info
                            }).ToList();

                    // Put it all together! 
                    lock (m_OddsData)
                    {
                        // A record whose price left the ladder is in none of the three lists and
                        // is dropped. Example: old 2.0/50 and 2.1/30, new 2.0/50, 2.1/40 and
                        // 2.2/10 give kept 2.0, new 2.2 and updated 2.1 (now 40), which are then
                        // re-sorted into ladder order.
                        m_OddsData = rmPrices.Concat(newPriceSizesOnly).Concat(updated).ToList();
                        m_OddsData.Sort((odr1, odr2) => (m_BetInfo.IsBack ? -1 : 1) * odr1.Odds.CompareTo(odr2.Odds));
                        m_OddsData.ForEach(o => o.SessionToken = sessionToken);
                    }
                }

                sw.Stop();
                return true; // data loaded, update gui

            }
            catch (BetfairException bf)
            {
                throw new BetfairException("Failed to get odds from Betfair.", bf);
            }
        }

        #endregion

        /// <summary>
        /// Debuggers step over this method. Returns a market client only when the keep-alive
        /// succeeds. Any other status, or any exception from either call, yields null.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private IClient GetClient(string sessionToken)
        {
            try
            {
                var keepAliveRsp = ValnoLor.BetfairAPI.Account.KeepAlive(sessionToken);
                if (keepAliveRsp.Status == KeepAliveStatus.SUCCESS)
                {
                    return BetfairAPI.ClientFactory.CreateClient(sessionToken);
                }
            }
            catch
            {
                return null;
            }

            return null;
        }

        /// <summary>
        /// Same keep-alive rule as GetClient, but for the account client. Load, Refresh and
        /// AdjustCurrencySettings turn null into an exception.
        /// </summary>
        private IAccountClient GetAccountClient(string sessionToken)
        {
            try
            {
                var keepAliveRsp = ValnoLor.BetfairAPI.Account.KeepAlive(sessionToken);
                if (keepAliveRsp.Status == KeepAliveStatus.SUCCESS)
                {
                    return ValnoLor.BetfairAPI.ClientFactory.CreateAccountClient(sessionToken);
                }
            }
            catch
            {
                return null;
            }

            return null;
        }

        public Action<String> Warning { get; set; }

        public Action<String> Info { get; set; }

        private void Log(string msg)
        {
            Console.WriteLine(msg);
        }

        /// <summary>
        /// No rounding is applied here, unlike DisplayCurrency.
        /// </summary>
        private string GetDisplayCurrency(decimal bfAmount, string bfCurrency)
        {
            return
                bfAmount.ToString() + " " +
                bfCurrency;
        }

        /// <summary>
        /// "0.##" keeps at most two decimals and drops trailing zeros, so 12.5 gives "12.5" and 7
        /// gives "7".
        /// </summary>
        private static string DisplayCurrency(decimal amount, string currency)
        {
            return amount.ToString("0.##") + " " + currency;
        }

        /// <summary>
        /// Saves the total stake, changes the odds at index nr, then restores the total stake, so
        /// an odds change keeps the total stake fixed. Both the controller and each record use it.
        /// </summary>
        private static void SetArbOdds(Arb arb, decimal odds, int nr)
        {
            var oldTotalStake = arb.TotalStake;
            arb.SetOdds(nr, odds);
            arb.ResetTotalStake(oldTotalStake);
        }
        
        #region GUI Properties

        public bool ConfirmBetsBeforePlacing { get; set; }

        /// <summary>
        /// Set by both Load and Refresh, so it follows the latest fetch.
        /// </summary>
        public string Balance
        {
            get
            {
                lock (this)
                {
                    if (m_Balance != null) return m_Balance;
                    else throw new Exception("Betfair panel data not loaded.");
                }
            }
        }

        public string Name
        {
            get
            {
                lock (this)
                {
                    if (m_Name != null) return m_Name;
                    else throw new Exception("Betfair panel data not loaded.");
                }
            }
        }

        /// <summary>
        /// Read straight from BetInfo, so unlike the strings above it works before Load.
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
                    if (m_MatchAndMarket != null) return m_MatchAndMarket;
                    else throw new Exception("Betfair panel data not loaded.");
                }
            }
        }

        public string RunnerName
        {
            get
            {
                lock (this)
                {
                    if (m_RunnerName != null) return m_RunnerName;
                    else throw new Exception("Betfair panel data not loaded.");
                }
            }
        }

        public string DisplayOddsType
        {
            get
            {
                lock (this)
                {
                    return StringHelper.FormatOddsType(m_BetInfo.OddsType, false);
                }
            }
        }

        private List<OddsDataRecord> m_OddsData = null;

        /// <summary>
        /// Locks the controller and then the list. Returns the live list itself, which Refresh may
        /// later replace with a new one.
        /// </summary>
        public List<OddsDataRecord> OddsData
        {
            get
            {
                lock (this)
                {
                    lock (m_OddsData)
                    {
                        if (m_OddsData != null)
                        {
                            return m_OddsData;
                        }
                        else
                        {
                            throw new Exception("Betfair panel data not loaded.");
                        }
                    }
                }
            }
        }

        public BetInfo BetInfo
        {
            get
            {
                return m_BetInfo;
            }
        }

        /// <summary>
        /// Sets the odds for bet nr on the controller's Arb and then on every record's copy, each
        /// keeping its own total stake.
        /// </summary>
        public void SetAllOdds(decimal odds, int nr)
        {
            SetArbOdds(m_BetInfo.Arb, odds, nr);

            lock (m_OddsData)
            {
                m_OddsData.ForEach(d => d.SetSpecificOdds(odds, nr));
            }
        }

        /// <summary>
        /// The controller's Arb gets the stake rounded to its own precision for nr. Each record
        /// gets the unrounded value and rounds it in SetSpecificStake with its own Arb's precision.
        /// </summary>
        public void SetAllStakes(decimal stake, int nr)
        {
            var precision = m_BetInfo.Arb.GetRounding(nr);
            var roundedStake = Arb.Round(stake, precision);

			m_BetInfo.Arb.SetMaxStakeOnBet(roundedStake, (BetNumberEnum)nr);

            lock (m_OddsData)
            {
                m_OddsData.ForEach(d => d.SetSpecificStake(stake, nr));
            }
        }

        /// <summary>
        /// The controller steps from its own displayed stake, and each record steps from its own.
        /// Records that started at different stakes can end at different values. The true argument
        /// marks a stake step, and the liability methods pass false.
        /// </summary>
        public void SpinAllStakes(bool increase, int nr)
        {
            Arb.FindNextStake(
                m_BetInfo.Arb.DisplayStake[nr],
                increase,
                (BetNumberEnum)nr,
                m_BetInfo.Arb,
                true,
                m_BetInfo.Arb.GetRounding(nr));

            lock (m_OddsData)
            {
                m_OddsData.ForEach(d => d.SpinSpecificStake(increase, nr));
            }
        }

        /// <summary>
        /// Same pattern as SetAllStakes, but it caps the liability for bet nr instead of the stake.
        /// </summary>
        public void SetAllLiabilities(decimal liability, int nr)
        {
            var precision = m_BetInfo.Arb.GetRounding(nr);
            var roundedLiability = Arb.Round(liability, precision);

			m_BetInfo.Arb.SetMaxLiabilityOnBet(roundedLiability, (BetNumberEnum)nr);

            lock (m_OddsData)
            {
                m_OddsData.ForEach(d => d.SetSpecificLiability(liability, nr));
            }
        }

		/// <summary>
		/// Liability counterpart of SpinAllStakes: it steps from each Arb's own displayed
		/// liability.
		/// </summary>
		public void SpinAllLiabilities(bool increase, int nr)
		{
			Arb.FindNextStake(
			    m_BetInfo.Arb.DisplayLiability[nr],
			    increase,
			    (BetNumberEnum)nr,
			    m_BetInfo.Arb,
			    false,
			    m_BetInfo.Arb.GetRounding(nr));

		    lock (m_OddsData)
		    {
		        m_OddsData.ForEach(d => d.SpinSpecificLiability(increase, nr));
		    }
		}

		/// <summary>
		/// Clears max stakes on the controller's Arb and on every record's copy, so no cap is left
		/// behind on any price level.
		/// </summary>
		public void RemoveAllMaxStakes()
        {
			m_BetInfo.Arb.RemoveMaxStakes();

			lock (m_OddsData)
			{
				m_OddsData.ForEach(d => d.Arb.RemoveMaxStakes());
			}
        }

        #endregion

        /// <summary>
        /// One price level of the ladder with its own Arb copy. Getters and setters lock on the
        /// record, and C# monitors are re-entrant, so members that call other locking members of
        /// the same record do not deadlock.
        /// </summary>
        public class OddsDataRecord
        {
            /// <summary>
            /// Set by every BetfairPanelController constructor and read in PlaceBet for the
            /// commission.
            /// </summary>
            public static BookmakerSetting BetfairSettings;

            #region Ctor

            /// <summary>
            /// m_Nr starts as BetInfo.Nr and is the index into the Arb's odds, stake and liability
            /// arrays. Currency, Back, Warning, Info and SessionToken are set afterwards by the
            /// caller.
            /// </summary>
            public OddsDataRecord(Arb arb, BetInfo betInfo, string sessionToken, string customerRef)
            {
                m_Arb = arb;
                m_BetInfo = betInfo;
                m_CustomerRef = customerRef;

                m_Nr = m_BetInfo.Nr;
            }

            /// <summary>
            /// MemberwiseClone copies field references, so the copy shares this record's Arb and
            /// BetInfo objects.
            /// </summary>
            public OddsDataRecord ShallowCopy()
            {
                lock (this)
                {
                    return (OddsDataRecord)this.MemberwiseClone();
                }
            }

            #endregion

            #region Actions

            /// <summary>
            /// Places a LIMIT order at the Arb's displayed stake and odds at index BetInfo.Nr, with
            /// LAPSE persistence. A BetfairException becomes a failed BetPlacementResult instead of
            /// being thrown.
            /// </summary>
            public BetPlacementResult PlaceBet()
            {
                lock (this)
                {
                    try
                    {
                        // Unlike GetClient, no keep-alive is checked before the client is created.
                        var client = BetfairAPI.ClientFactory.CreateClient(this.SessionToken);

                        var instruction = new PlaceInstruction()
                        {
                            OrderType = OrderType.LIMIT,
                            SelectionId = m_BetInfo.SelectionId,
                            Side = m_BetInfo.IsBack ? Side.BACK : Side.LAY,
                            LimitOrder = new LimitOrder()
                            {
                                Size = (double)m_Arb.DisplayStake[m_BetInfo.Nr],
                                Price = (double)m_Arb.Odds[m_BetInfo.Nr],
                                PersistenceType = PersistenceType.LAPSE
                            }
                        };

                        // Sends the handicap only for soccer Asian handicap, the same case in
                        // which Load and Refresh match runners by handicap.
                        if (m_BetInfo.Sport == SportEnum.Soccer && m_BetInfo.OddsType.Equals("AsianHandicap"))
                        {
                            instruction.Handicap = (double)m_BetInfo.Handicap;
                        }

                        var report =
                        client.placeOrders(
                            m_BetInfo.MarketId,
                            m_CustomerRef,
                            new List<PlaceInstruction>() { instruction },
                            null);

                        // Commission comes from the static settings and currency from this record.
                        var result = new BetPlacementResult(report, BetfairSettings.Commission, Currency);

                        if (result.Report.Status == ExecutionReportStatus.SUCCESS)
                        {
                            // Names are looked up only when the order report succeeds.
                            result.LoadNames(this.SessionToken, m_BetInfo.SelectionId);
                        }

                        return result;
                    }
                    catch (BetfairException bf)
                    {
                        return new BetPlacementResult(bf);
                    }
                }
            }

            #endregion

            #region Odds

            /// <summary>
            /// Called by SetAllOdds for any bet index, not only this record's own m_Nr.
            /// </summary>
            public void SetSpecificOdds(decimal odds, int nr)
            {
                lock (this)
                {
                    SetArbOdds(m_Arb, odds, nr);
                }
            }

            private Arb m_Arb;
            private BetInfo m_BetInfo;
            private string m_CustomerRef;

            private int m_Nr;

            /// <summary>
            /// The index used by Odds, Liability, DisplayStake, DisplayROI and DisplayProfit.
            /// </summary>
            public int Nr
            {
                get
                {
                    lock (this)
                    {
                        return m_Nr;
                    }
                }
                set
                {
                    lock (this)
                    {
                        m_Nr = value;
                    }
                }
            }

            private decimal m_Available;

            /// <summary>
            /// Reads the odds at m_Nr from the Arb. The setter goes through SetArbOdds, so the
            /// total stake survives the change.
            /// </summary>
            public decimal Odds
            {
                get
                {
                    lock (this)
                    {
                        return m_Arb.Odds[m_Nr];
                    }
                }
                set
                {
                    lock (this)
                    {
                        SetArbOdds(m_Arb, value, m_Nr);
                    }
                }
            }

            public string DisplayOdds
            {
                get
                {
                    lock (this)
                    {
                        return m_Arb.Odds[m_Nr].ToString("0.##");
                    }
                }
            }

            /// <summary>
            /// The size offered at this price in the ladder. It is changed only by Load and
            /// Refresh.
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
            /// Uses DisplayCurrency, so at most two decimals, for example "150.25 GBP".
            /// </summary>
            public string DisplayAvailable
            {
                get
                {
                    lock (this)
                    {
                        return BetfairPanelController.DisplayCurrency(this.Available, Currency);
                    }
                }
            }

            #endregion

            #region Stakes

            /// <summary>
            /// Steps from the given stake value, not from the Arb's displayed stake as
            /// SpinSpecificStake does.
            /// </summary>
            public void SpinStake(decimal stake, bool increase)
            {
                lock (this)
                {
                    Arb.FindNextStake(
                        stake,
                        increase,
                        (BetNumberEnum)m_Nr,
                        m_Arb,
                        true,
                        m_Arb.GetRounding(m_Nr));
                }
            }

            public void SpinSpecificStake(bool increase, int nr)
            {
                lock (this)
                {
                    Arb.FindNextStake(
                        m_Arb.DisplayStake[nr],
                        increase,
                        (BetNumberEnum)nr,
                        m_Arb,
                        true,
                        m_Arb.GetRounding(nr));
                }
            }

            /// <summary>
            /// Rounds to the Arb's precision for m_Nr before capping the stake on that bet.
            /// </summary>
            public void SetStake(decimal stake)
            {
                lock (this)
                {
                    var precision = Arb.GetRounding(m_Nr);
                    var roundedStake = Arb.Round(stake, precision);
					Arb.SetMaxStakeOnBet(roundedStake, (BetNumberEnum)m_Nr);
                }
            }

		    public void SetSpecificStake(decimal stake, int nr)
		    {
		        lock (this)
		        {
		            var precision = Arb.GetRounding(nr);
		            var roundedStake = Arb.Round(stake, precision);
					Arb.SetMaxStakeOnBet(roundedStake, (BetNumberEnum)nr);
		        }
		    }

            /// <summary>
            /// Checked before taking the lock: a back record refuses liability changes with
            /// InvalidOperationException.
            /// </summary>
            public void SpinLiability(decimal liability, bool increase)
            {
                if (this.Back)
                {
                    throw new InvalidOperationException("Can't set liability on back odds.");
                }

                lock (this)
                {
                    Arb.FindNextStake(
                        liability,
                        increase,
                        (BetNumberEnum)m_Nr,
                        m_Arb, 
                        false,
                        m_Arb.GetRounding(m_Nr));
                }
            }

            /// <summary>
            /// Called by SpinAllLiabilities. It steps from the displayed liability at nr and does
            /// not check Back.
            /// </summary>
            public void SpinSpecificLiability(bool increase, int nr)
            {
                lock (this)
                {
                    Arb.FindNextStake(
                        m_Arb.DisplayLiability[nr],
                        increase,
                        (BetNumberEnum)nr,
                        m_Arb,
                        false,
                        m_Arb.GetRounding(nr));
                }
            }

            /// <summary>
            /// Rounds to the Arb's precision for m_Nr before capping the liability on that bet.
            /// </summary>
            public void SetLiability(decimal liability)
            {
                lock (this)
                {
                    var precision = Arb.GetRounding(m_Nr);
                    var roundedLiability = Arb.Round(liability, precision);
					Arb.SetMaxLiabilityOnBet(roundedLiability, (BetNumberEnum)m_Nr);
                }
            }

            public void SetSpecificLiability(decimal liability, int nr)
            {
                lock (this)
                {
                    var precision = Arb.GetRounding(nr);
                    var roundedLiability = Arb.Round(liability, precision);
					Arb.SetMaxLiabilityOnBet(roundedLiability, (BetNumberEnum)nr);
                }
            }

            #endregion

            #region Arb

            public decimal Liability
            {
                get
                {
                    lock (this)
                    {
                        return m_Arb.Liability[m_Nr];
                    }
                }
            }

            public string DisplayLiability
            {
                get
                {
                    lock (this)
                    {
                        return m_Arb.DisplayLiability[m_Nr].ToString();
                    }
                }
            }

            public string DisplayStake
            {
                get
                {
                    lock (this)
                    {
                        return m_Arb.DisplayStake[m_Nr].ToString();
                    }
                }
            }

            /// <summary>
            /// Turns the displayed stake string back into a decimal. ToString and Parse both use
            /// the current culture, so the round trip keeps the value.
            /// </summary>
            public decimal LocalCurrencyStake
            {
                get
                {
                    lock (this)
                    {
                        var floatVal = Decimal.Parse(this.DisplayStake);
                        return floatVal;
                    }
                }
            }

            /// <summary>
            /// Takes no lock itself. DisplayLiability locks while reading.
            /// </summary>
            public decimal LocalCurrencyLiability
            {
                get
                {
                    var floatVal = Decimal.Parse(this.DisplayLiability);
                    return floatVal;
                }
            }

            public bool Back { get; set; }

            /// <summary>
            /// The Arb's value gets "%" added without scaling, unlike FormatRR.
            /// </summary>
            public string DisplayROI
            {
                get
                {
                    lock (this)
                    {
						return FormatROI(m_Arb.DisplayROI[m_Nr]);
                    }
                }
            }

            /// <summary>
            /// Retention rate for the given bonus side, computed by the Arb.
            /// </summary>
            public string GetDisplayRR(BonusSideEnum bonusSide)
            {
                lock (this)
                {
                    var rr = m_Arb.RetentionRate(bonusSide);

                    return FormatRR(rr);
                }
            }

            public string DisplayProfit
            {
                get
                {
                    lock (this)
                    {
                        return BetfairPanelController.DisplayCurrency(m_Arb.DisplayProfit[m_Nr], Currency);
                    }
                }
            }

            public Arb Arb
            {
                get
                { 
                    lock (this)
                    {
                        return m_Arb;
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
                // Treats rr as a fraction: 0.8534 gives "85.34%".
                return string.Format("{0:0.00}%", rr * 100);
            }

            private string m_Currency;

            public Action<String> Warning { get; set; }
            public Action<String> Info { get; set; }

            public string SessionToken { get; set; }

            #endregion

            /// <summary>
            /// Writes TotalStake only when it differs from the current value.
            /// </summary>
            public void SetTotalStake(decimal totalStake)
            {
                if (Arb.TotalStake != totalStake)
                {
                    Arb.TotalStake = totalStake;
                }
            }
        }
    }
}
