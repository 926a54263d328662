/*
 * Keeps the arbitrage the user has selected in static fields guarded by one shared lock. It holds
 * the light-weight entity, its grid DataRow and the list of other odds rows. GetArbDetails sends
 * an asynchronous details request for the selected arb. EndGetArbDetails receives the reply, and a
 * NoChange reply triggers RefreshBetfairOdds. That method refreshes the selection's Betfair odds
 * at most once per configured interval and writes the new prices back into ArbMap, the selected
 * entity and its grid row.
 */
using System;
using System.Collections.Generic;
using ValnoLor.Calculate.Common;
using ValnoLor.Client.Common;
using ValnoLor.Client.Forms;
using ValnoLor.Client.Properties;
using ValnoLor.Client.Service;
using ValnoLor.Common.Constants;
using ValnoLor.LightWeightModel;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using ValnoLor.LightWeightModel.Transport;
using ValnoLor.LightWeightModel.Utils;
using System.Data;
using System.Linq;

namespace ValnoLor.Client.Core
{
	static class SelectedArb
	{
		#region Properties

		public delegate DataRow EndGetArbDetailsDelegate(ArbTransportData arbTransportData);

		/// <summary>
		/// One lock guards Row, the DataRow and OtherOdds. Monitor locks are reentrant, so
		/// SetOtherOdds and RefreshBetfairOdds can still use the locking properties while holding
		/// it.
		/// </summary>
		public static readonly object Lock = new object();
		private static IBetEntityLight m_Row;

		/// <summary>
		/// Each read of Exists takes the lock separately from later reads of Row, so the selection
		/// can change in between.
		/// </summary>
		public static bool Exists
		{
			get { return Row != null; }
		}

		public static IBetEntityLight Row
		{
			get { lock (Lock) { return m_Row; } }
			set { lock (Lock) { m_Row = value; } }
		}

        private static DataRow m_DataRow;
        private static List<DataRow> m_OtherOdds;
        public static List<DataRow> OtherOdds
        {
            get
            {
                lock (Lock)
                {
                    return m_OtherOdds;
                }
            }
            set
            {
                lock (Lock)
                {
                    m_OtherOdds = value;
                }
            }
        }
        public static DataRow Get()
        {
            lock (Lock)
            {
                return m_DataRow;
            }
        }
        public static void ClearAutoSurfData()
        {
            
        }
        public static void Set(DataRow row)
        {
            lock (Lock)
            {
                m_DataRow = row;
            }
        }
        public static void SetOtherOdds(List<DataRow> otherOdds)
        {
            lock (Lock)
            {
                OtherOdds = otherOdds;
            }
        }

		public static void Clear()
		{
			Row = null;
		}

		#endregion

		#region Get arbitrage details

		public static void GetArbDetails()
		{
			if (!Exists)
			{
				throw new ArgumentNullException("SelectedArb is null!");
			}

			var arbParam = new GetArbParameters()
				{
					LastServerUpdate = MainForm.LastServerUpdate,
					DataSetHash = MainForm.Instance.CurrentFeedArbData.Hash,
					ArbId = Row.ID,
					MatchId = Row.MatchID
				};

			RebelService.BeginGetArbDetails(MainForm.Instance.SessionInfo, arbParam);
		}

		public static void EndGetArbDetails(ArbTransportData arbTransportData)
		{
			// && binds tighter than ||, so this reads as "null, or Ok with no modified rows". The
			// second case is relabelled NoData and so runs neither branch below.
			if (arbTransportData == null || arbTransportData.Status == DataStatus.Ok && arbTransportData.Modified.Count == 0)
			{
				if (System.Diagnostics.Debugger.IsAttached) System.Diagnostics.Debugger.Break();
				if (arbTransportData == null)
					return;
				arbTransportData.Status = DataStatus.NoData;
			}

			if (arbTransportData.Status == DataStatus.Ok)
			{
			}
			else if (arbTransportData.Status == DataStatus.NoChange)
			{
				// Continue
				RefreshBetfairOdds();
			}
		}

		static BetfairRefresher betfairRefresher = null;

		static DateTime lastBetfairSelectedArbRefresh = DateTime.MinValue;

		public static void RefreshBetfairOdds()
		{
			// Nothing to refresh when no arb is selected.
			IBetEntityLight selectedRow = Row;
			if (selectedRow == null)
				return;
			// Bookmaker names are compared as strings, so a Betfair outcome is found only if its
			// stored name equals the enum member's ToString text.
			bool shouldRefreshBetfairOdds = selectedRow.AllOutcomes.Any(o => o.Bookmaker == BookmakerEnum.BetfairExchange.ToString());
			string selectedArbId = selectedRow.ID;

			// A throttle based on the last refresh time, which starts at MinValue so the first
			// call passes. For example, with a 3000 ms interval a call 2 s after the last refresh
			// does nothing.
			if (
				shouldRefreshBetfairOdds &&
				DateTime.Now - lastBetfairSelectedArbRefresh >= TimeSpan.FromMilliseconds(Settings.Current.BetfairSelectedArbRefreshInterval) &&
				MainForm.Instance.ArbMap != null &&
				MainForm.Instance.ArbMap.ContainsKey(selectedArbId))
			{
				IBetEntityLight arbToEdit = MainForm.Instance.ArbMap[selectedArbId];

				// The single arb is normalized into the form BetfairRefresher works on, and it is
				// denormalized back after a match.
				IArbData data = new ArbData(NormalizerFactory.Get(Program.ApplicationCode).Normalize(new[] { arbToEdit }));

				// Created lazily on first use and reused afterwards, so bookmaker settings are
				// read only once.
				if (betfairRefresher == null)
					betfairRefresher = new BetfairRefresher(Settings.Current.BookmakerSettings, Program.ApplicationCode);

				bool matched;
				data = betfairRefresher.Refresh(data, MainForm.Instance.Betfair.SessionToken, s => System.Console.WriteLine(s), out matched);

				if (matched)
				{
					// Only one arb went in, so First() is its refreshed copy. ArbMap is updated
					// even if the selection changes before the check below.
					MainForm.Instance.ArbMap[selectedArbId] = DenormalizerFactory.Get(Program.ApplicationCode).Denormalize(data.EntityList).First();

					IBetEntityLight currentRow = Row;
					// Row is read again because the user may have picked another arb while Betfair
					// was queried. In that case the grid is left alone.
					if (currentRow == null || !selectedArbId.Equals(currentRow.ID))
					{
						MainForm.Instance.PrintStatusDebug("Selected arb/odds have changed, throwing away gotten arbdetails");
						return;
					}
					else
					{
						var filteringData = new FilteringArbData(data, Program.ApplicationCode);
						filteringData.PerformTimezoneAdjustment(MainForm.Instance.GetLocalTimeZone(), true);
						filteringData.ApplyOddsOperations(new OddsOperator(Settings.Current.BookmakerSettings));

						var filteredOutcomes = MainForm.Instance.FilterArbs(filteringData);
						// An empty result means the refreshed arb no longer passes the user's
						// filters, so its row is hidden.
						if (filteredOutcomes.Count > 0)
						{
							IBetEntityLight newArb = filteredOutcomes[0];
							int outcomeCount = newArb.TopOutcomes.Length;

							lock (Lock)
							{
								DataRow dataRow = MainForm.Instance.ArbForm.GetRowByArbId(selectedArbId);
								if (dataRow != null)
								{
									// For each outcome position, the new odds whose ID matches the
									// selected top odds replace the same entry in Row.Outcomes.
									// They are also copied into grid columns numbered from 1.
									for (int i = 0; i < outcomeCount; i++)
									{
										string oddsId = Row.TopOutcomes[i].ID;
										OddsEntityLight newOdds = newArb.Outcomes[i].FirstOrDefault(o => o.ID == oddsId);
										if (newOdds == null)
											continue;

										for (int j = 0; j < Row.Outcomes[i].Count; j++)
										{
											if (Row.Outcomes[i][j].ID == newOdds.ID)
											{
												Row.Outcomes[i][j] = newOdds;
												// The "Arbs" table shows top outcomes, so it gets
												// newArb's top odds; other tables get the specific
												// matched entry.
												if (dataRow.Table.TableName.Equals("Arbs"))
													DataHelper.CopyFromDetailRowToMasterRow(dataRow, newArb.TopOutcomes[i], i + 1);
												else
													DataHelper.CopyFromDetailRowToMasterRow(dataRow, newArb.Outcomes[i][j], i + 1);
												break;
											}
										}
									}
								}
							}
						}
						else
						{
							MainForm.Instance.PrintStatus("Selected arb has changed and will be filtered!");
							MainForm.Instance.ArbForm.HideSelectedRow();
						}

						MainForm.Instance.ArbForm.RefreshSelectedRow();
					}
				}

				// Reached whenever the throttle let the refresh run, whether or not Betfair
				// matched, except through the early return above when the selection changed.
				lastBetfairSelectedArbRefresh = DateTime.Now;
			}
		}

		#endregion
	}
}
