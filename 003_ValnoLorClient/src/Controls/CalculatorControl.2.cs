#region

using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using ValnoLor.Bookmaker;
using ValnoLor.Client.Controls.Calculator;
using ValnoLor.Client.Core;
using ValnoLor.Client.Properties;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Common.Controls;
using ValnoLor.Common.Delegates;
using ValnoLor.Schema;
using EventHandler = System.EventHandler;

#endregion

namespace ValnoLor.Client.Controls
{
    /// <summary>
    /// Represents an odds calculator control.
    /// </summary>
    public partial class CalculatorControl : UserControl
    {
        private bool preventLooping = false;
        private string _arbId = null;

        private DataRow row = new EventTable().NewRow();

        private string[] oddsFormat;
        private decimal[] roundingDecimals;
        private ArbWrapper _previousArb;

        private Control currentlActive = null;

        private SingleOutcomeControl[] outcomeControls;
        private ArbWrapper _arbWrapper;

        private bool disableCalculation;

        /// <summary>
        /// Created a new instance of the CalculatorControl.
        /// </summary>
        public CalculatorControl()
        {
            // The field is set directly because the outcome controls don't exist until
            // InitializeComponent has run. Going through the property would call BeginUpdate on
            // null.
            preventLooping = true;

            InitializeComponent();

            // Initiate the array of the outcome controls for easy access
            outcomeControls = new SingleOutcomeControl[] {singleOutcomeControl1, singleOutcomeControl2, singleOutcomeControl3};

            // Hide the profit for the MB application version. That version doesn't show overall profit (or loss..)
            if (Program.ApplicationCode == "MB")
            {
                lblProfit.Visible = false;
            }
            preventLooping = false;

            AutoSelectAll.EnableAutoSelectAll(spinStakeTotal);
            spinStakeTotal.Focus();
        }

        /// <summary>
        /// Setting this also switches update mode on all three outcome controls: true calls
        /// BeginUpdate and false calls EndUpdate. The calls don't nest, so any false ends the
        /// update and clears the guard, whatever an outer caller had set.
        /// </summary>
        private bool PreventLooping
        {
            set
            {
                preventLooping = value;
                SetOutcomeEventsEnabled(preventLooping);
            }
        }

        /// <summary>
        /// Checks if the given arb id is the same as the one that we are currently showing in the calculator.
        /// </summary>
        /// <param name="arbId">An arb id.</param>
        /// <returns>If it's the same arb.</returns>
        public bool SameArb(string arbId)
        {
            // Before any arb is set, every id counts as the same.
            if (_arbId == null) return true;
            return _arbId.Equals(arbId);
        }

        /// <summary>
        /// Gets the current arb id of the arb that we are currently calculating. Can be null if no arb is being calculated.
        /// </summary>
        public string CurrentArbID
        {
            get { return _arbId; }
        }

        /// <summary>
        /// Only direct children whose exact type is TextEdit are matched, so subclasses such as
        /// SpinEdit and controls inside the panel keep their text.
        /// </summary>
        private void Clear()
        {
            PreventLooping = true;

            foreach (Control control in this.Controls)
            {
                if (control.GetType().Equals(typeof (TextEdit)))
                {
                    ((TextEdit) control).Text = string.Empty;
                }
            }
            PreventLooping = false;
        }

        /// <summary>
        /// Enables the control for usage.
        /// </summary>
        /// <param name="enable">If the control should be enabled.</param>
        private void Enable(bool enable)
        {
            foreach (Control control in this.Controls)
            {
                control.Enabled = enable;
            }

            foreach (Control control in this.flowLayoutPanel1.Controls)
            {
                control.Enabled = enable;
            }

            // Only the outcomes the arb has get Enable(). The panel loop above has already set
            // Enabled on all three.
            if (_arbWrapper != null)
            {
                // Handle the outcomes
                for (int i = 0; i < _arbWrapper.NrOutcomes; i++)
                {
                    outcomeControls[i].Enable(enable);
                    outcomeControls[i].Enabled = enable;
                }
            }

            if (!enable) Clear();
        }

        private void Init()
        {
            PreventLooping = true;

            // Set the defaults
            singleOutcomeControl1.Init();
            singleOutcomeControl2.Init();
            singleOutcomeControl3.Init();

            // This must be set after the odds and profit has been set above..
            chkAutoStake.Checked = true;
            PreventLooping = false;
        }

        /// <summary>
        /// Only for testing purpose.
        /// </summary>
        public void SetArb()
        {
            // The row's ArbId is empty and differs from this id, so SetArb treats it as a changed
            // arb. It runs Init, takes rounding from settings and uses the default total stake.
            _arbId = "1"; // Random value, required

            row["ArbOdds1"] = row["ArbOdds2"] = 2m;

            // These should be kept like this
            row["MatchId"] = "";
            row["ArbId"] = "";
            row["BackBookie1"] = true;
            row["BackBookie2"] = true;
            row["BackBookie3"] = true;
            row["OddsType"] = "Win";
            row["OddsTypeBookie1"] = "Win";
            row["OddsTypeBookie2"] = "Win";
            row["Bookie1"] = row["Bookie2"] = Constants.BookmakerEnum.BetFairExchange.ToString();
            row["OddsTypeDescription"] = ArbTypeID.Normal;
            
            row["BetSideBookie1"] = OutcomeEnum.Home;
            row["BetSideBookie2"] = OutcomeEnum.Away;

            SetArb(row);
        }

        #region SetArb

        /// <summary>
        /// Sets an arb for calculation.
        /// </summary>
        /// <param name="row"></param>
        public void SetArb(DataRow row)
        {
            // Invoke to make sure that the events that are handled doesn't call the calculator from wrong thread
            if (InvokeRequired)
            {
                // BeginInvoke returns at once, and the arb is applied later on the UI thread.
                BeginInvoke(new MethodInvoker(delegate { SetArb(row); }));
                return;
            }

            // If no arb is set we disable the control to make sure that they doesn't get manipulated
            if (row == null)
            {
                // The id becomes empty, not null, so SameArb then matches only an empty id.
                Enable(false);
                _arbId = string.Empty;
                return;
            }

            // Get the arb
            var arbid = row["ArbId"].ToString();
            // The first arb always counts as changed because the stored id starts as null. After a
            // null or free arb the id is empty, so only a row whose ArbId is empty then counts as
            // unchanged.
            var changedArb = arbid != _arbId;
            SetArbWrapper(row, changedArb);

            // Validate that the arb is something we can calculate
            if (_arbWrapper.FreeArb)
            {
                // Clearing the id makes the next row count as a changed arb.
                Enable(false);
                _arbId = string.Empty;
            }
            else
            {
                Enable(true);

                // Check if the arb has changed to previous one, or if this is the first arb
                var newArb = _previousArb == null ? true : changedArb;
                bool checkArb = false;
                bool bookmarkerChanged = false;

                if (!changedArb)
                {
                    checkArb = true;

                    // Check the currency and bookmakers
                    for (int i = 0; i < _arbWrapper.NrOutcomes; i++)
                    {
                        if (_arbWrapper.Outcomes[i].Bookmaker != _previousArb.Outcomes[i].Bookmaker ||
                            _arbWrapper.Outcomes[i].Currency != _previousArb.Outcomes[i].Currency)
                        {
                            newArb = true;
                            bookmarkerChanged = true;
                            break;
                        }
                    }
                }

                // Set the new id
                _arbId = arbid;

                if (changedArb)
                {
                    // The field is set directly, not through the property. The auto stake handler
                    // then returns early without recalculating, and the outcome controls aren't
                    // put into update mode.
                    preventLooping = true;
                    chkAutoStake.Checked = true; //Must be first when changing arb, it recalculates with bet amount distributing...
                    preventLooping = false;
                }

                if (newArb)
                {
                    // Set the defaults for the arbs
                    if (changedArb) Init();

                    var arbType = ArbBetTypeEnum.Back;

                    roundingDecimals = new decimal[_arbWrapper.NrOutcomes];
                    oddsFormat = new string[_arbWrapper.NrOutcomes];

                    for (int i = 0; i < _arbWrapper.NrOutcomes; i++)
                    {
                        // Get the required rounding
                        if (changedArb || bookmarkerChanged)
                        {
                            roundingDecimals[i] = Settings.Current.BookmakerSettings.GetRounding(_arbWrapper.Outcomes[i].BookmakerEnum);
                        }
                        else
                        {
                            roundingDecimals[i] = this.outcomeControls[i].Rounding;
                        }

                        // Store the odds format
                        var bookmaker = BookmakerFactory.Get(_arbWrapper.Outcomes[i].BookmakerEnum);
                        if (bookmaker != null) oddsFormat[i] = bookmaker.OddsFormat;
                        else oddsFormat[i] = Constants.Format.ODDSFORMAT;
                    }

                    // In any other case the max selection falls back to Back.
                    if (changedArb || bookmarkerChanged)
                    {
                        arbType = _arbWrapper.Arb.BetType;
                    }

                    // Disable autocalculate before setting min or max
                    _arbWrapper.Arb.AutoCalculate = false;

                    // The same id keeps the total stake on display, while a new id starts from the
                    // configured default total stake.
                    decimal total;
                    if (checkArb) total = _arbWrapper.Arb.DisplayTotalStake;
                    else total = (decimal)Settings.Current.TotalStake;

                    // Rounding, total stake and bet type are all set while auto calculation is
                    // off, so the stakes are recomputed only once all three are in place.
                    _arbWrapper.Arb.SetRounding(roundingDecimals);

                    // Set the total stake
                    _arbWrapper.Arb.TotalStake = total;


                    // Set the arb type
                    _arbWrapper.Arb.BetType = arbType;



                    // Enable autocalculate again
                    _arbWrapper.Arb.AutoCalculate = true;

                    // check if this is ok with both rounding...
                    _arbWrapper.Arb.RecalculateStakeForRounding();

                    UpdateDisplay();
                }
                else
                {
                    // Since the returned arb doesn't have any equal arbs, then we need to set it with the
                    // previous arb, to make it unchanged. Note that the previous arb isn't changed.
                    if (_previousArb != null) _arbWrapper.Arb = _previousArb.Arb;
                }

                // Check if the max checkboxes should be enabled
                SetMaxEnabled();

                // Only calculable arbs are remembered, so a free arb leaves the previous one in
                // place.
                _previousArb = _arbWrapper;
            }
        }

        /// <summary>
        /// For the same arb id, the current calculator state (stakes, liabilities, rounding, max
        /// flags) is copied into the new wrapper so user edits survive a refresh. GetData reads the
        /// current wrapper, so this must run before the field is replaced.
        /// </summary>
        private void SetArbWrapper(DataRow row, bool changedArb)
        {
            // Get the new arb
            var arbWrapper = new ArbWrapper(row);

            if (!changedArb)
            {
                arbWrapper.AddCalculatorData(GetData());
            }

            if (!changedArb && _arbWrapper != null && _arbWrapper.Arb != null && arbWrapper.Arb != null && _arbWrapper.Arb.BetType != arbWrapper.Arb.BetType)
            {
                // Keep the bet type from the last one
                arbWrapper.Arb.BetType = _arbWrapper.Arb.BetType;
            }

            _arbWrapper = arbWrapper;
        }

        /// <summary>
        /// Gets the calculated data.
        /// </summary>
        /// <returns>Calculated data.</returns>
        internal CalculatorData GetData()
        {
            // Arrays are sized by the arb's bet count, so roundingDecimals and the display arrays
            // need at least that many entries.
            var nr = _arbWrapper.Arb.NrOfBets;

            var data = new CalculatorData()
                           {
                               TotalStake = this.TotalStake,
                               TotalStakeRounded = this.TotalStakeRounded,
                               AutoAdjustStakes = this.AutoAdjustStakes,
                               MaxMode = this.MaxMode,

                               Rounding = new decimal[nr],
                               Stake = new decimal[nr],
                               Liability = new decimal[nr],
                               Maximized = new bool[nr]
                           };

            for (int i = 0; i < nr; i++)
            {
                data.Rounding[i] = GetRounding(i);
                data.Stake[i] = this.DisplayStakes[i];
                data.Liability[i] = this.DisplayLiabilities[i];
                data.Maximized[i] = GetMaximized(i);
            }

            return data;
        }

        #endregion

        #region Update

        /// <summary>
        /// Max boxes are enabled only when auto stake is checked and the market rule is no higher
        /// than OnlyOneOutcomeCheck.
        /// </summary>
        private void SetMaxEnabled()
        {
            var enabled = true;

            // For markets with more than 1 outcome it's required to maximize stake on all bets
            if (_arbWrapper.Arb.MarketRule.ID > MarketRuleEnum.OnlyOneOutcomeCheck)
                enabled = false;

            if (enabled) enabled = chkAutoStake.Checked;

            SetMaxEnabled(enabled);
        }

        private void SetMaxEnabled(bool enabled)
        {
            singleOutcomeControl1.SetMaxEnabled(enabled);
            singleOutcomeControl2.SetMaxEnabled(enabled);
            singleOutcomeControl3.SetMaxEnabled(enabled);
        }

        private void SetOddsEnabled(bool enabled)
        {
            singleOutcomeControl1.SetOddsEnabled(enabled);
            singleOutcomeControl2.SetOddsEnabled(enabled);
            singleOutcomeControl3.SetOddsEnabled(enabled);
        }

        private void SetRounding()
        {
            for (int i = 0; i < _arbWrapper.NrOutcomes; i++)
            {
                this.outcomeControls[i].SetRounding(roundingDecimals[i]);
            }
        }

        private void SetCurrency()
        {
            for (int i = 0; i < _arbWrapper.NrOutcomes; i++)
            {
                var cur = _arbWrapper.Outcomes[i].Currency;
                this.outcomeControls[i].SetCurrencyLabel(cur, _arbWrapper.Outcomes[i].CurrencyForcedToBase, Settings.Current.Currency);
            }

            lblCurrency.Text = Settings.Current.Currency;
        }

        /// <summary>
        /// The parameter runs opposite to its name: true begins an update on every outcome control
        /// and false ends it. It is reached only through the PreventLooping setter.
        /// </summary>
        private void SetOutcomeEventsEnabled(bool enabled)
        {
            if (enabled)
            {
                singleOutcomeControl1.BeginUpdate();
                singleOutcomeControl2.BeginUpdate();
                singleOutcomeControl3.BeginUpdate();
            }
            else
            {
                singleOutcomeControl1.EndUpdate();
                singleOutcomeControl2.EndUpdate();
                singleOutcomeControl3.EndUpdate();
            }
        }


        /// <summary>
        /// Returns the currently selected rounding for the given outcome.
        /// </summary>
        /// <param name="idx">Index of the outcome. 0 is on, 1 is against and 2 is draw.</param>
        /// <returns>The rounding.</returns>
        public decimal GetRounding(int idx)
        {
            // Throws before the first arb is set, and for an index at or past the outcome count.
            return roundingDecimals[idx];
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns the currently set total stake.
        /// </summary>
        public decimal TotalStakeRounded
        {
            get { return spinStakeTotal.Value; }
        }

        /// <summary>
        /// Gets the total stake.
        /// </summary>
        public decimal TotalStake
        {
            get { return _arbWrapper.Arb.TotalStake; }
        }

        /// <summary>
        /// Indicates whether the total stake is automatically adjusted for the best odds.
        /// </summary>
        public bool AutoAdjustStakes
        {
            get { return chkAutoStake.Checked; }
        }

        /// <summary>
        /// Gets the displayed stakes intended for displaying in the UI.
        /// </summary>
        public decimal[] DisplayStakes
        {
            get { return _arbWrapper.Arb.DisplayStake; }
        }

        /// <summary>
        /// Gets the displayed liabilities intended for displaying in the UI.
        /// </summary>
        public decimal[] DisplayLiabilities
        {
            get { return _arbWrapper.Arb.DisplayLiability; }
        }

        /// <summary>
        /// Gets the max mode usage for the calculator.
        /// </summary>
        public ArbBetTypeEnum MaxMode
        {
            get
            {
                return _arbWrapper.Arb.BetType;
            }
        }

        /// <summary>
        /// Checks if the bet at the specified index should be max. Throws if the index doesn't exist.
        /// </summary>
        /// <param name="idx">The index of the bet.</param>
        /// <returns>If the bet at the index has max enabled.</returns>
        public bool GetMaximized(int idx)
        {
            // Only the upper bound is checked, so a negative index throws from the array access.
            if (idx >= outcomeControls.Length) throw new ArgumentOutOfRangeException();

            return outcomeControls[idx].MaxChecked;
        }

        #endregion



        /// <summary>
        /// Updates the display.
        /// </summary>
        public void UpdateDisplay()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new VoidDelegate(UpdateDisplay));
                return;
            }

            // The guard keeps values written into the editors from re-entering the change
            // handlers.
            PreventLooping = true;

            // Make sure that the correct rounding array is set
            SetRounding();

            // Set the currency label
            SetCurrency();

            // Set stake decimals and decrement values
            SetStakeDecimalsAndIncrements();

            // Odds, stakes, liability and profit on 1st and 2nd bet
            UpdateOutcomeDisplay(singleOutcomeControl1, _arbWrapper.Arb, _arbWrapper.Outcomes[0].Odds, 0);
            // Outcomes 0 and 1 are always read, so every arb needs at least two.
            UpdateOutcomeDisplay(singleOutcomeControl2, _arbWrapper.Arb, _arbWrapper.Outcomes[1].Odds, 1);

            if (_arbWrapper.Threeway)
            {
                UpdateOutcomeDisplay(singleOutcomeControl3, _arbWrapper.Arb, _arbWrapper.Outcomes[2].Odds, 2);
                singleOutcomeControl3.Visible = true;
            }
            else
            {
                singleOutcomeControl3.Visible = false;
            }

            // Update the display for the total stake
            spinStakeTotal.Value = _arbWrapper.Arb.DisplayTotalStake;

            UpdateSize();

            PreventLooping = false;
        }

        /// <summary>
        /// Helping method for UpdateDisplay that only update the information in an outcome block.
        /// </summary>
        /// <param name="control">The outcome control.</param>
        /// <param name="arb">Arb to use.</param>
        /// <param name="odds">Odds to calculate.</param>
        /// <param name="idx">The index in the arb.</param>
        public void UpdateOutcomeDisplay(SingleOutcomeControl control, Arb arb, decimal odds, int idx)
        {
            control.BeginUpdate();

            PreventLooping = true;

            // Three odds decimals are shown only when the bookmaker's format is the three-decimal
            // one.
            control.Odds = Helper.FormatOdds(arb.Odds[idx], oddsFormat[idx] == Format.ODDSFORMAT_3DECIMALS);
            control.Stake = arb.DisplayStake[idx];
            control.Liability = arb.DisplayLiability[idx];
            control.SetProfit(arb.ProfitRounded[idx], false);

            control.IsBack = arb.OddsIsBack[idx];

            // Clearing the guard here also ends updates and clears it for UpdateDisplay, so the
            // rest of UpdateDisplay runs with the guard off.
            PreventLooping = false;

            control.EndUpdate();
        }

        /// <summary>
        /// Fits the size of the calculator to the size of the content.
        /// </summary>
        private void UpdateSize()
        {
            // Height is the panel's top, plus the two or three visible outcome blocks, the total
            // stake editor and its vertical margins, plus 10. With the panel at 20, blocks of 50,
            // an editor of 20 and margins of 3 and 3, a two-way arb gives a panel of 126 and a
            // control of 156.
            int height = flowLayoutPanel1.Location.Y;

            int _height = 0;

            _height += singleOutcomeControl1.Height;
            _height += singleOutcomeControl2.Height;
            if (this._arbWrapper != null && _arbWrapper.Threeway) _height += singleOutcomeControl3.Height;
            _height += spinStakeTotal.Height;
            _height += spinStakeTotal.Margin.Top;
            _height += spinStakeTotal.Margin.Bottom;
            flowLayoutPanel1.Height = _height;
            height += _height;
            this.Height = height + 10;
        }

        #region Event handlers

        private void ValidatingDecimal(object sender, CancelEventArgs e)
        {
            ValidationHelper.ValidatingDecimal((TextEdit)sender, e);
        }

        private void ChangedOdds(object sender, int oddsIdx, EventArgs e)
        {
            if (preventLooping)
            {
                return;
            }

            if (disableCalculation) return;

            var spin = (TextEdit)sender;

            // The Tag holds the last text already processed. A null Tag means the edit is ignored,
            // and unchanged text is a no-op, so redisplaying the same odds never recalculates.
            if (spin.Tag == null || spin.Tag.ToString() == spin.Text) return;

            decimal odds;

            // Every format is converted to decimal odds. Decimal text that won't parse resets the
            // field to 0 without recalculating. US odds go through Int32.Parse, which throws on
            // non-integer text, and an unknown format setting throws NotSupportedException.
            if (Settings.Current.OddsFormat == 1) // EU
            {
                var isDecimal = decimal.TryParse(spin.Text, out odds);
                if (!isDecimal)
                {
                    spin.Text = "0";
                    spin.Tag = "0";
                    return;
                }
            }
            else if (Settings.Current.OddsFormat == 2) // UK
                odds = OddsUtil.ParseUKToEU(spin.Text);
            else if (Settings.Current.OddsFormat == 3) // US
                odds = OddsUtil.ParseUSToEU(Int32.Parse(spin.Text));
            else throw new NotSupportedException();

            // Set the odds and recalculate
            if (AutoAdjustStakes) _arbWrapper.Arb.SetOdds(oddsIdx, odds);
            else
            {
                // Set the new odds
                _arbWrapper.Arb.SetOdds(oddsIdx, odds);

                // Manually recalculate
                CalcFixedStakes(false, oddsIdx);
            }

            UpdateDisplay();

            // The Tag is updated only after the recalculation, so an exception above leaves the
            // old text as the last processed value.
            spin.Tag = spin.Text;
        }

        private void ChangedBetLimit(object sender, int oddsIdx)
        {
            if (preventLooping) return;

            if (disableCalculation) return;

            var spin = (SpinEdit)sender;

            // Comparing with the displayed stake makes rewrites of the same value no-ops. In auto
            // mode the value becomes the maximum stake for that bet, with the index cast straight
            // to BetNumberEnum.
            if (spin.Value == _arbWrapper.Arb.DisplayStake[oddsIdx])
                return;

            if (AutoAdjustStakes) _arbWrapper.Arb.SetMaxStakeOnBet(spin.Value, (BetNumberEnum)oddsIdx);
            else CalcFixedStakes(false, oddsIdx);

            UpdateDisplay();
        }

        /// <summary>
        /// Recomputes fixed-mode stakes from the values shown in the outcome controls. Callers set
        /// new odds first, because the ratio is read from the arb. For the edited outcome, the
        /// other value follows the arb's stake to liability ratio: stake 10 and liability 5 give a
        /// ratio of 2, so a typed liability of 8 gives a stake of 16 and a typed stake of 30 gives
        /// a liability of 15. A zero liability in the arb throws DivideByZeroException, and so does
        /// a zero ratio on the stake path.
        /// </summary>
        private void CalcFixedStakes(bool liabilitySet, int outcomeIdx)
        {
            // Store current stakes and liabilities, before
            // we set the new odds. The new odds will calculate new
            // stakes and liabilities, including the one affected by the user.
            var bets1 = new decimal[_arbWrapper.NrOutcomes];
            var bets2 = new decimal[_arbWrapper.NrOutcomes];

            for (int i = 0; i < _arbWrapper.NrOutcomes; i++)
            {
                bets1[i] = outcomeControls[i].Stake;
                bets2[i] = outcomeControls[i].Liability;
            }

            // Calculate the stake/liability of the 'outcomeIdx' by keeping the ratio of the other outcome used in the calculation
            var ratio = _arbWrapper.Arb.Stake[outcomeIdx] / _arbWrapper.Arb.Liability[outcomeIdx];
            if (liabilitySet)
            {
                bets1[outcomeIdx] = ratio * bets2[outcomeIdx];
            }
            else
            {
                bets2[outcomeIdx] = bets1[outcomeIdx] / ratio;
            }
            _arbWrapper.Arb.CalculateForFixedStakes(bets1, bets2);
        }

        private void ChangedLiability(object sender, int oddsIdx)
        {
            if (preventLooping) return;

            if (disableCalculation) return;

            var spin = (SpinEdit)sender;

            // The same comparison applies to the displayed liability.
            if (spin.Value == _arbWrapper.Arb.DisplayLiability[oddsIdx])
                return;

            if (AutoAdjustStakes) _arbWrapper.Arb.SetMaxLiabilityOnBet(spin.Value, (BetNumberEnum)oddsIdx);
            else CalcFixedStakes(true, oddsIdx);

            UpdateDisplay();
        }

        private void ChangedTotalStake(object sender)
        {
            ChangedTotalStake(sender, true, false);
        }

        private void ChangedTotalStake(object sender, bool increase, bool spinUsed)
        {
            if (preventLooping) return;

            if (disableCalculation) return;

            // Editing the total stake in fixed-stake mode switches auto stake back on. The guard
            // keeps chkAutoStakes_CheckedChanged from recalculating. Here the max boxes follow the
            // cross-market flag rather than the market rule used in SetMaxEnabled.
            if (!AutoAdjustStakes)
            {
                // Disable all fields
                PreventLooping = true;

                // Check the checkbox
                chkAutoStake.Checked = true;

                //Enable/Disable UI elements
                SetMaxEnabled(!_arbWrapper.CrossMarket);
                SetOddsEnabled(true);

                PreventLooping = false;
            }

            var spin = (SpinEdit)sender;

            // The spin buttons step to the next total stake the arb accepts in the spin direction,
            // using the spin increment. If none is found, the old value stays.
            if (spinUsed)
            {
                // Check if a new total stake should be applied..
                decimal oldTotalStake = spin.Value;
                bool foundNext = Common.Arb.FindNextTotalStake(spin.Value, increase, _arbWrapper.Arb, spin.Properties.Increment);
                if (!foundNext)
                    spin.Value = oldTotalStake;
                else
                    spin.Value = _arbWrapper.Arb.DisplayTotalStake;
            }
            else
            {
                // A typed total becomes the arb total, and then the stakes are re-rounded per
                // bookmaker.
                _arbWrapper.Arb.TotalStake = spin.Value;

                // Recalculate the stakes for the rounding
                _arbWrapper.Arb.RecalculateStakeForRounding();
            }

            UpdateDisplay();
        }

        private void chkMax_CheckedChanged(object sender, EventArgs e)
        {
            if (preventLooping) return;

            PreventLooping = true;
            var chk = (CheckEdit)sender;
            // All visible outcomes can't be maximized at once. When a click would leave every box
            // checked, all boxes are cleared and only the clicked one is checked again. In a
            // two-way arb with box 1 checked, checking box 2 leaves only box 2 checked. A hidden
            // third box is ignored.
            if (singleOutcomeControl1.MaxChecked && singleOutcomeControl2.MaxChecked && (!singleOutcomeControl3.Visible || (singleOutcomeControl3.Visible && singleOutcomeControl3.MaxChecked)))
            {
                singleOutcomeControl1.MaxChecked = singleOutcomeControl2.MaxChecked = singleOutcomeControl3.MaxChecked =
                                                                    false;
                chk.Checked = true;
            }

            // Checked boxes combine as flags, and none checked means Back.
            var arbType = (ArbBetTypeEnum)0;
            if (singleOutcomeControl1.MaxChecked) arbType |= ArbBetTypeEnum.Odds1;
            if (singleOutcomeControl2.MaxChecked) arbType |= ArbBetTypeEnum.Odds2;
            if (singleOutcomeControl3.MaxChecked) arbType |= ArbBetTypeEnum.Odds3;

            // If nothing is max checked (no odds, liability or X),
            // assume that we want to calculate from backstake 
            if (arbType == (ArbBetTypeEnum)0)
                arbType = ArbBetTypeEnum.Back;

            // Disable autocalculate before setting min or max
            _arbWrapper.Arb.AutoCalculate = false;

            _arbWrapper.Arb.BetType = arbType;

            // Enable autocalculate again
            _arbWrapper.Arb.AutoCalculate = true;

            UpdateDisplay();
            PreventLooping = false;
        }

        private void spinStakeTotal_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                CancelEventArgs args = new CancelEventArgs();
                ValidatingDecimal(sender, args);

                if (args.Cancel) return;

                // Enter validates first, then applies the total and moves the caret to the end.
                // Marking the key handled stops further processing of Enter.
                ChangedTotalStake(sender);
                ((TextEdit)sender).SelectionStart = ((TextEdit)sender).Text.Length;

                e.Handled = true;
            }
        }

        private void comboRound_SelectedIndexChanged(object sender, int oddsIdx)
        {
            if (preventLooping) return;

            ComboBoxEdit combo = (ComboBoxEdit)sender;
            // The item text is parsed with the current culture, and a fresh array of the same
            // length, 2 or 3, is passed on.
            roundingDecimals[oddsIdx] = Decimal.Parse(combo.SelectedItem.ToString());
            if (roundingDecimals.Length == 3)
                _arbWrapper.Arb.SetRounding(new decimal[] {roundingDecimals[0], roundingDecimals[1], roundingDecimals[2]});
            else
                _arbWrapper.Arb.SetRounding(new decimal[] { roundingDecimals[0], roundingDecimals[1] });

            SetStakeDecimalsAndIncrements();
            UpdateDisplay();
        }

        private void SetStakeDecimalsAndIncrements()
        {
            // Get smallest rounding
            decimal lowestRounding = new decimal(-1, -1, -1, false, (byte)0);
            for(int i = 0; i < 3; i++)
            {
                // Every control, the hidden third included, gets its stake format set, but the
                // third's rounding counts only in a three-way arb.
                decimal result = this.outcomeControls[i].SetStakeDecimalAndIncrement();

                if (_arbWrapper.Threeway == false && i == 2)
                {
                }
                else if (result < lowestRounding) lowestRounding = result;
            }

            // Set stake
            if (lowestRounding == new decimal(1, 0, 0, false, (byte)2))
                spinStakeTotal.Properties.Mask.EditMask = Constants.StakeFormat.RegExStakeTwoDecimals;
            else if (lowestRounding == new decimal(1, 0, 0, false, (byte)1))
                spinStakeTotal.Properties.Mask.EditMask = Constants.StakeFormat.RegExStakeOneDecimals;
            else
                spinStakeTotal.Properties.Mask.EditMask = Constants.StakeFormat.RegExStakeNoDecimals;

            // A lowest rounding of 0.01 gives the two-decimal mask, 0.1 gives the one-decimal
            // mask, and anything else gives none. The increment is never below 1. Roundings 0.01
            // and 5 give the two-decimal mask and increment 1; roundings 5 and 10 give no decimals
            // and increment 5.
            if (lowestRounding < 1)
                spinStakeTotal.Properties.Increment = 1;
            else
                spinStakeTotal.Properties.Increment = lowestRounding;
        }

        /// <summary>
        /// Gets the currently selected control.
        /// </summary>
        public Control CurrentlyActive
        {
            get
            {
                return currentlActive;
            }
        }

        private void controlEnter(object sender, EventArgs e)
        {
            // In the designer, only the total stake editor raises this.
            currentlActive = (Control)sender;
        }

        /// <summary>
        /// Focus the last active control in the calculator.
        /// </summary>
        public void FocusLastActiveControl()
        {
            if (currentlActive != null) currentlActive.Focus();
        }

        /// <summary>
        /// Sets if the calculation should be disabled for calculator.
        /// </summary>
        public bool DisableCalculation
        {
            set { disableCalculation = value; }
        }

        private void chkAutoStakes_CheckedChanged(object sender, EventArgs e)
        {
            if (preventLooping) return;

            var chk = (CheckEdit)sender;

            bool enabled;
            if (_arbWrapper.Arb.MarketRule.ID > MarketRuleEnum.OnlyOneOutcomeCheck)
                enabled = false;
            else
                enabled = chk.Checked;

            SetMaxEnabled(enabled);

            // Turning auto stake on recomputes from the total in the editor. Turning it off leaves
            // the stakes as they are.
            if (AutoAdjustStakes)
            {
                ChangedTotalStake(spinStakeTotal);
            }
        }

        private void spinStakeTotal_Spin(object sender, SpinEventArgs e)
        {
            ChangedTotalStake(sender, e.IsSpinUp, true);

            // Marking the spin handled stops the editor from adding its own increment on top of
            // the chosen total.
            e.Handled = true;
        }

        private void spinStakeTotal_Leave(object sender, EventArgs e)
        {
            var spin = (SpinEdit)sender;

            // Leaving with the total unchanged skips re-rounding.
            if (spin.Value == _arbWrapper.Arb.DisplayTotalStake)
                return;

            ChangedTotalStake(sender);
        }

        private void singleOutcomeControl_ChangedOdds(object sender, int index, EventArgs e)
        {
            ChangedOdds(sender, index, e);
        }

        private void singleOutcomeControl_ChangedStake(object sender, int index, EventArgs e)
        {
            ChangedBetLimit(sender, index);
        }

        private void singleOutcomeControl_ChangedLiability(object sender, int index, EventArgs e)
        {
            ChangedLiability(sender, index);
        }

        private void singleOutcomeControl_ChangedMax(object sender, int index, EventArgs e)
        {
            chkMax_CheckedChanged(sender, e);
        }

        private void singleOutcomeControl_ChangedRounding(object sender, int index, EventArgs e)
        {
            comboRound_SelectedIndexChanged(sender, index);
        }

        /// <summary>
        /// In the designer, only the first outcome control has this handler wired.
        /// </summary>
        private void singleOutcomeControl_SizeChanged(object sender, EventArgs e)
        {
            if (preventLooping) return;

            UpdateSize();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
