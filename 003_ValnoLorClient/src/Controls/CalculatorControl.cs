/*
 * Keeps a stake calculator for a two- or three-outcome bet in step with the arb row it is given
 * and with what the user types into it. SetArb wraps the row in a BetWrapper, carries over the
 * previous calculator state when the same arb is shown again, configures rounding, odds format and
 * total stake on the wrapped Arb, and then calls UpdateDisplay to push the results into the
 * outcome controls and the total stake editor. The edit handlers write user input back into the
 * Arb and call UpdateDisplay again. The preventLooping flag, set directly or through
 * PreventLooping, stops the writes that UpdateDisplay makes to the editors from being fed back
 * into the calculation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ValnoLor.Bookmaker;
using ValnoLor.Calculate.Common.Bets;
using ValnoLor.Client.Controls.Calculator;
using ValnoLor.Client.Core;
using ValnoLor.Client.Properties;
using ValnoLor.Common;
using ValnoLor.Common.Constants;
using ValnoLor.Common.Delegates;
using ValnoLor.LightWeightModel.LightWeightEntityClasses;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using ValnoLor.Client.Common;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.Client.Controls
{
    public partial class CalculatorControl : UserControl
    {
        /// <summary>
        /// While true, the change handlers return at once, so values written by this control into
        /// its editors are not treated as user input.
        /// </summary>
        private bool preventLooping = false; 
        /// <summary>
        /// Odds format per outcome, taken from the outcome's bookmaker. UpdateOutcomeDisplay uses
        /// it to choose three-decimal odds.
        /// </summary>
        private string[] oddsFormat;
        /// <summary>
        /// Rounding step per outcome. It is pushed into the Arb with SetRounding and into each
        /// outcome control with SetRounding.
        /// </summary>
        private decimal[] roundingDecimals;
        /// <summary>
        /// ID of the arb on display. It is null before any arb is shown and is set to an empty
        /// string when the calculator is disabled.
        /// </summary>
        private string _arbId = null;

        /// <summary>
        /// Wrapper that the last SetArb call finished with. The next call compares bookmakers and
        /// currencies against it and may reuse its Arb.
        /// </summary>
        private BetWrapper _previousArb;
     
        /// <summary>
        /// Last editor that raised controlEnter, so FocusLastActiveControl can give it focus again.
        /// </summary>
        private Control currentlActive = null;

        /// <summary>
        /// The three outcome controls in index order, matching the Index values 0, 1 and 2 they are
        /// given at design time. Outcome i of the wrapper is shown in element i.
        /// </summary>
        private List<SingleOutcomeControl> outcomeControls;
        public CalculatorControl()
        {
            // The flag is set on the field, not through the property, because the outcome controls
            // do not exist before InitializeComponent has run.
            preventLooping = true;
            InitializeComponent();

            outcomeControls = new List<SingleOutcomeControl>()
                                  {
                                      singleOutcomeControl1, singleOutcomeControl2, singleOutcomeControl3
                                  };

            // When the application code is "MB", the profit column header is hidden.
            if (Program.ApplicationCode == "MB")
                lblProfit.Visible = false;

            preventLooping = false;
            AutoSelectAll.EnableAutoSelectAll(spinStakeTotal);
            spinStakeTotal.Focus(); 
        }

        /// <summary>
        /// Write-only. Besides setting the flag, it calls BeginUpdate on all three outcome controls
        /// when set to true and EndUpdate when set to false, so every true must be paired with a
        /// later false.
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
        /// Returns true if calculator is currently displaying odds for an arb with supplied id
        /// </summary>
        public bool SameArb(string arbId)
        {
            // When no arb has been shown yet, any id counts as the same arb.
            if (_arbId == null)
                return true; 

            return (_arbId.Equals(arbId)); 
        }

        public string CurrentArbID
        {
            get
            {
                return _arbId;
            }
        }

        #region public methods

         /// <summary>
         /// Blanks only direct children whose type is exactly TextEdit, with outcome events
         /// suspended while the text is cleared.
         /// </summary>
         private void Clear()
        {
            PreventLooping = true;
            foreach (Control control in Controls)
            {
                Type textBox = typeof(TextEdit);
                Type currentType = control.GetType();

                if (currentType.Equals(textBox))
                {
                    ((TextEdit)control).Text = string.Empty;
                } 
            }

            PreventLooping = false;
        }

        /// <summary>
        /// Switches the direct children and the flow panel's children on or off, then the outcome
        /// controls in use. Disabling also blanks the text editors through Clear.
        /// </summary>
        private void Enable(bool enable)
        {
            foreach (Control control in Controls)
            {
                if (control.Name == lblCurrency.Name)
                {   
                }

                control.Enabled = enable;
            }

            foreach (Control control in flowLayoutPanel1.Controls)
            {
                if (control.Name == lblCurrency.Name)
                {
                }

                control.Enabled = enable;
            }

            // Only the first NrOutcomes outcome controls are touched, so an unused third control
            // keeps its state.
            if (_betWrapper != null)
            {
                for (int i = 0; i < _betWrapper.NrOutcomes; i++)
                {
                    outcomeControls[i].Enable(enable);
                    outcomeControls[i].Enabled = enable; 
                }
            }
          

            if (!enable)
                Clear();
        }

        /// <summary>
        /// Resets all three outcome controls and turns auto-stake on, with outcome events suspended
        /// so neither step starts a recalculation.
        /// </summary>
        private void Init()
        {
            PreventLooping = true;
            singleOutcomeControl1.Init();
            singleOutcomeControl2.Init();
            singleOutcomeControl3.Init();
            chkAutoStake.Checked = true;
            PreventLooping = false;
        }

        private BetWrapper _betWrapper; 
        public BetWrapper BetWrapper
        {
            get { return _betWrapper; }
        }
         
        /// <summary>
        /// After this, SameArb is true only for an empty id, so the next arb with a real id is
        /// handled as a new bet.
        /// </summary>
        public void Disable()
        {
            Enable(false);

            _arbId = string.Empty;
        }

        /// <summary>
        /// Displays the supplied arb
        /// </summary>
        public void SetArb(IBetEntityLight row, OddsOperator oddsOperator)
        {
            // SetArb may be called from a background thread. The call is re-posted to the UI
            // thread and this invocation ends.
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() => SetArb(row, oddsOperator)));
                return;
            }

            if (row == null)
            {
                Disable();
                return;
            }

                  
            string newIdString = row.ID;
            // A different ID means a new bet. With the same ID the row is treated as a refresh of
            // the arb already on display, and the user's calculator settings are kept.
            bool changedBet = (newIdString != _arbId);

            SetBetWrapper(row, changedBet, oddsOperator);

            // A free arb leaves the calculator disabled. Clearing _arbId means the next row is
            // handled as a new bet.
            if (_betWrapper.FreeArb)
            {
                Enable(false);
                _arbId = string.Empty;
                return;
            }
            else
            {
                Enable(true);
            }

            // The non-short-circuit | evaluates both sides. The result is true on the first call
            // and whenever the bet changed.
            bool firstTime = (_previousArb == null | changedBet);
            bool update = false;
            bool totalStakeChecked = false; 
            
            if (!changedBet) // if arb is still the same, check if either bookmaker or currency changed
            {
                // For the same arb, the total stake is later taken from the Arb, which holds the
                // user's calculator data, rather than from the settings default.
                totalStakeChecked = true; 
                // here we need to be carefull, if changing from a 2 outcome bet to 3 outcome one we'll get a null ref
                for (int i = 0; i < _betWrapper.NrOutcomes; i++)
                {    
                    // A new bookmaker or currency on any outcome forces a full reconfiguration, as
                    // for a new bet. Rounding is then reloaded from the bookmaker settings.
                    if (_betWrapper.Outcomes[i].Bookmaker != _previousArb.Outcomes[i].Bookmaker ||
                        _betWrapper.Outcomes[i].Currency != _previousArb.Outcomes[i].Currency)
                    {
                        firstTime = true;
                        update = true;
                        break;
                    }
                }
            }
            
            _arbId = newIdString;

            if (changedBet)
            {
                // The field is set directly so that checking auto-stake does not trigger
                // chkAutoStakes_CheckedChanged and a total stake recalculation before the new arb
                // is configured.
                preventLooping = true;
                chkAutoStake.Checked = true; 
                preventLooping = false;
            }

            if (firstTime)
            {
                if (changedBet)
                    Init();

                // Stays MaximizeProfit unless the bet or its bookmakers or currencies changed. In
                // those cases the wrapper's own bet type, which SetBetWrapper may already have
                // carried over, is used.
                ArbBetTypeEnum oldBetType = ArbBetTypeEnum.MaximizeProfit; 

                roundingDecimals = new decimal[_betWrapper.NrOutcomes];
                oddsFormat = new string[_betWrapper.NrOutcomes];

                for (int i = 0; i < _betWrapper.NrOutcomes; i++)
                {
                    // Rounding is reloaded from the bookmaker settings for new bookmakers or
                    // currencies. Otherwise the value the user picked in the outcome control is
                    // kept.
                    if (changedBet | update) // new bookmakers or currencies - just set rounding
                    {
                        roundingDecimals[i] = ValnoLor.Client.Properties.Settings.Current.BookmakerSettings.GetRounding(_betWrapper.Outcomes[i].BookmakerEnum);
                    }
                    else // only the rounding could have changed 
                    {
                        roundingDecimals[i] = outcomeControls[i].Rounding;
                    }

                    // Outcomes whose bookmaker cannot be resolved fall back to the default odds
                    // format.
                    BookmakerBase bookmaker = BookmakerFactory.Get(_betWrapper.Outcomes[i].BookmakerEnum);
                    if (bookmaker != null)
                        oddsFormat[i] = bookmaker.OddsFormat;
                    else
                        oddsFormat[i] = Constants.Format.ODDSFORMAT;
                }

                if (changedBet | update)
                {                  
                    oldBetType = _betWrapper.Arb.BetType;
                }
                
                // Auto-calculation is switched off while rounding, total stake and bet type are
                // applied, then switched back on before RecalculateStakeForRounding, so stakes are
                // worked out from the full set of values.
                _betWrapper.Arb.AutoCalculate = false;

                decimal totalStake; 
                // Same arb: the Arb's display total stake. New arb: the total stake from the
                // settings.
                if (totalStakeChecked)
                    totalStake = _betWrapper.Arb.DisplayTotalStake; // stake set by user should be shown rounded 
                else
                    totalStake = (decimal)ValnoLor.Client.Properties.Settings.Current.TotalStake; 

                _betWrapper.Arb.SetRounding(roundingDecimals);
                _betWrapper.Arb.TotalStake = totalStake;
                _betWrapper.Arb.BetType = oldBetType;
                _betWrapper.Arb.AutoCalculate = true;
                _betWrapper.Arb.RecalculateStakeForRounding();

                UpdateDisplay();
            }               
            else // irrelevant, since stakes will be recalculated when changing bookmaker and similar  
            {
                // Nothing is reconfigured. The previous Arb object replaces the new one, so the
                // stakes, rounding and bet type the user set stay in place.
                if (_previousArb != null)
                    _betWrapper.Arb = _previousArb.Arb;  // as the bets array object reference is going to be the same we won't have to do any column syncing
            }

            SetMaxEnabled();
            // Stored after all changes, so the next call compares against this wrapper's
            // bookmakers and currencies.
            _previousArb = _betWrapper; 
        }

       

        /// <summary>
        /// Builds the new wrapper for the row. For the same arb it feeds in the current calculator
        /// data and keeps the previous bet type, so a maximized outcome stays maximized.
        /// </summary>
        private void SetBetWrapper(IBetEntityLight row, bool changedBet, OddsOperator oddsOperator)
        {
            BetWrapper newBetWrapper = new BetWrapper(row, oddsOperator, Program.ApplicationCode);

      
            // GetData reads the current _betWrapper, so it has to run before the new wrapper
            // replaces it.
            if (!changedBet) newBetWrapper.AddCalculatorData(GetData());  // just an update if in range

            // Checks to see if previous arb was max and sets new arb to max. 
            if (!changedBet && _betWrapper != null && _betWrapper.Arb != null && newBetWrapper.Arb != null && _betWrapper.Arb.BetType != newBetWrapper.Arb.BetType)
            {
                newBetWrapper.Arb.BetType = _betWrapper.Arb.BetType;
            }

            _betWrapper = newBetWrapper;
        }

        /// <summary>
        /// Snapshot of the calculator state: total stake, rounded total, auto-stake flag, bet type
        /// and, per outcome of the current Arb, rounding, displayed stake and liability, and the
        /// max flag.
        /// </summary>
        internal CalculatorData GetData()
        {
            int nrOutcomes = _betWrapper.Arb.NrOfBets;

            var data = new CalculatorData
                           {
                               TotalStake = TotalStake,
                               TotalStakeRounded = TotalStakeRounded,
                               AutoAdjustStakes = AutoAdjustStakes,
                               MaxMode = MaxMode,
                               Rounding = new decimal[nrOutcomes],
                               Stake = new decimal[nrOutcomes],
                               Liability = new decimal[nrOutcomes],
                               Maximized = new bool[nrOutcomes]
                               
                           };

            
                for (int i = 0; i < nrOutcomes; i++)
                {
                    data.Rounding[i] = GetRounding(i);
                    data.Stake[i] = DisplayStakes[i];
                    data.Liability[i] = DisplayLiabilities[i];
                    data.Maximized[i] = GetMaximized(i);
                }

                return data; 
        }

        /// <summary>
        /// Maximize checkboxes are enabled only for market rules up to LockedField, and only while
        /// auto-stake is checked.
        /// </summary>
        private void SetMaxEnabled()
        {
            bool maximizeEnabled = true;

            if (_betWrapper.Arb.MarketRule.ID > BetMarketRulesEnum.LockedField)
                maximizeEnabled = false; // Display of maximize profit not needed for unlocked bets  

            if (maximizeEnabled)
                maximizeEnabled = chkAutoStake.Checked;

            SetMaxEnabled(maximizeEnabled);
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

        /// <summary>
        /// Pushes roundingDecimals into the outcome controls in use. It relies on the array having
        /// at least NrOutcomes entries, which SetArb ensures.
        /// </summary>
        private void SetRounding()
        {
            for (int i = 0; i < _betWrapper.NrOutcomes; i++)
            {
                outcomeControls[i].SetRounding(roundingDecimals[i]);
            }
        }

        /// <summary>
        /// Each outcome shows its own currency, which may be forced to the base currency from the
        /// settings. The total stake label always shows the settings currency.
        /// </summary>
        private void SetCurrency()
        {
            for (int i = 0; i < _betWrapper.NrOutcomes; i++)
            {
                string currency = _betWrapper.Outcomes[i].Currency;
                outcomeControls[i].SetCurrencyLabel(currency, _betWrapper.Outcomes[i].CurrencyForcedToBase, Properties.Settings.Current.Currency);
            }

            lblCurrency.Text = Properties.Settings.Current.Currency;
        }

        /// <summary>
        /// true suspends events on all three outcome controls and false resumes them. It is called
        /// only through the PreventLooping setter.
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

        #endregion public methods

        #region public variables and methods

        /// <summary>
        /// Returns the rounding step stored for an outcome. GetData copies it into the calculator
        /// data.
        /// </summary>
        public decimal GetRounding(int idx) // to store for next bets 
        {
            return roundingDecimals[idx]; 
        }

        /// <summary>
        /// The total stake as it stands in the editor, after rounding and masking. TotalStake
        /// returns the Arb's value instead.
        /// </summary>
        public decimal TotalStakeRounded
        {
            get
            {
                return spinStakeTotal.Value;
            }
        }

        public decimal TotalStake
        {
            get 
            {
                return
                    _betWrapper.Arb.TotalStake; 
            }
        }

        public bool AutoAdjustStakes 
        {
            get { return chkAutoStake.Checked; }
        }
        
        public decimal[] DisplayStakes
        {
            get
            { 
                return _betWrapper.Arb.DisplayStake;
            }
        }


        public decimal[] DisplayLiabilities
        {
            get 
            {
                return _betWrapper.Arb.DisplayLiability;
            }
        }

        public ArbBetTypeEnum MaxMode
        {
            get { return _betWrapper.Arb.BetType; }
        }

        /// <summary>
        /// Indexes beyond the three outcome controls throw. An index for a hidden outcome still
        /// returns that control's flag.
        /// </summary>
        public bool GetMaximized(int idx)
        {
            if (idx >= outcomeControls.Count)
                throw new ArgumentOutOfRangeException();

            return outcomeControls[idx].MaxChecked;
        }

        #endregion public variables and methods


        /// <summary>
        /// Copies odds, displayed stake, liability, rounded profit and back/lay flag for outcome
        /// idx from the Arb into one control. The odds are shown with three decimals when the
        /// outcome's odds format calls for it.
        /// </summary>
        public void UpdateOutcomeDisplay(SingleOutcomeControl control, BetBase arb, decimal odds, int idx)
        {
            control.BeginUpdate();

            preventLooping = true;
            control.Odds = Helper.FormatOdds(arb.Odds[idx], oddsFormat[idx] == Constants.Format.ODDSFORMAT_3DECIMALS);
            control.Stake = arb.DisplayStake[idx];
            control.Liability = arb.DisplayLiability[idx];
            control.SetProfit(arb.ProfitRounded[idx], false);
            control.IsBack = arb.OddsIsBack[idx];
            preventLooping = false;

            control.EndUpdate();
        }

        /// <summary>
        /// Re-posts itself to the UI thread when needed. It then refreshes rounding, currency and
        /// stake masks, shows only the first NrOutcomes outcome controls, sets the total stake,
        /// resizes, and raises Updated once events are back on.
        /// </summary>
        public void UpdateDisplay()
        {
            if (InvokeRequired)
            {
                BeginInvoke((VoidDelegate) UpdateDisplay);
                return;
            }
            
            PreventLooping = true;

          
            SetRounding();
            SetCurrency();
            SetStakeDecimalsAndIncrements();

            // All controls are hidden first, so the third one stays hidden for a two-outcome bet.
            outcomeControls.ForEach(o => o.Visible = false);

            for (int i = 0; i < _betWrapper.NrOutcomes; i++)
            {
                UpdateOutcomeDisplay(outcomeControls[i], _betWrapper.Arb, _betWrapper.Outcomes[i].Odds, i);
                outcomeControls[i].Visible = true;
            }

            spinStakeTotal.Value = _betWrapper.Arb.DisplayTotalStake;

            UpdateSize(); 
            PreventLooping = false;

            OnUpdated(); 
        }

        public event EventHandler Updated;

        public void OnUpdated()
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave a null delegate.
            EventHandler h = Updated;
            if (h != null)
                h(this, EventArgs.Empty);
        }

        /// <summary>
        /// Example: panel at Y 30, two visible outcomes of height 40, total stake editor 20 high
        /// with margins of 3 and 3. The panel height is 106 and the control height is 30 + 106 + 10
        /// = 146.
        /// </summary>
        private void UpdateSize() 
        {
            int y = flowLayoutPanel1.Location.Y;
            int height = outcomeControls.Where(o => o.Visible).Sum(o => o.Height);
            
            height += spinStakeTotal.Height;
            height += spinStakeTotal.Margin.Top;
            height += spinStakeTotal.Margin.Bottom;

            flowLayoutPanel1.Height = height;

            y += height;
            this.Height = y + 10;
        }

        #region event handlers

        private void ValidatingDecimal(object sender, CancelEventArgs e)
        {
            ValidationHelper.ValidatingDecimal((TextEdit)sender, e); 
        }
        
        /// <summary>
        /// The editor's Tag holds the last accepted text, so the odds are processed only when the
        /// text has actually changed. How the text is parsed depends on the odds format setting.
        /// </summary>
        private void ChangedOdds(object sender, int oddsIdx, EventArgs e)
        {
            if (preventLooping) return;
            if (disableCalculation) return;

            TextEdit edit = (TextEdit) sender; 
            if (edit.Tag != null && edit.Tag.ToString() != edit.Text) // if wrong inputcorrect later
            {
                decimal odds;
                bool success = false; 
                if ((EOddsFormat)Properties.Settings.Current.OddsFormat == EOddsFormat.DECIMAL)
                {
                    // Unparsable decimal odds reset the editor and its Tag to "0" and return
                    // without recalculating.
                    success = decimal.TryParse(edit.Text, out odds);
                    if (!success)
                    {
                        edit.Text = "0";
                        edit.Tag = "0";
                        return;
                    }
                }

                else if ((EOddsFormat)Properties.Settings.Current.OddsFormat == EOddsFormat.EXTENDED)
                {
                    try { odds = OddsUtil.ParseUKToEU(edit.Text); }
                    catch (Exception)
                    {
                        // Unparsable fractional odds reset the editor to 0 like the decimal ones above.
                        edit.Text = "0";
                        edit.Tag = "0";
                        return;
                    }
                }

                else if ((EOddsFormat)Properties.Settings.Current.OddsFormat == EOddsFormat.AMERICAN)
                {
                    int usOdds;
                    if (!Int32.TryParse(edit.Text, out usOdds))
                    {
                        // Unparsable US odds reset the editor to 0 like the decimal ones above.
                        edit.Text = "0";
                        edit.Tag = "0";
                        return;
                    }
                    odds = OddsUtil.ParseUSToEU(usOdds);
                }

                else
                    throw new NotSupportedException();

                // The odds are stored in both modes. Without auto-stake, the stakes are then
                // recalculated from the values typed into the outcome controls.
                if (AutoAdjustStakes)
                    _betWrapper.Arb.SetOdds(oddsIdx, odds);
                
                else
                {
                    _betWrapper.Arb.SetOdds(oddsIdx, odds);
                    CalcFixedStakes(false, oddsIdx); 
                }

                UpdateDisplay();
                // Recorded after UpdateDisplay, so the next change is compared against the text as
                // it now stands.
                edit.Tag = edit.Text; 
            }
        }

        /// <summary>
        /// Handles a stake typed for one outcome. A value equal to the displayed stake is ignored,
        /// because it is the display update echoing back.
        /// </summary>
        private void ChangedBetLimit(object sender, int oddsIdx)
        {
            if (preventLooping) return;
            if (disableCalculation) return;

            SpinEdit spinEdit = (SpinEdit)sender;
            if (spinEdit.Value == _betWrapper.Arb.DisplayStake[oddsIdx])
                return;  

            // With auto-stake, the value becomes the maximum stake on that outcome and the Arb
            // recalculates. Otherwise the fixed-stake path uses the editor values.
            if (AutoAdjustStakes)
                _betWrapper.Arb.SetMaxStakeOnBet(spinEdit.Value, (BetNumberEnum)oddsIdx); 
            else
                CalcFixedStakes(false, oddsIdx); 

            UpdateDisplay();
        }

        /// <summary>
        /// Uses the Arb's unrounded stake-to-liability ratio for the edited outcome to derive one
        /// value from the other. Example: stake 50 and liability 100 give 0.5, so a typed liability
        /// of 80 becomes a stake of 40. Every other outcome keeps the values shown in its control.
        /// </summary>
        private void CalcFixedStakes(bool liabilitySet, int outcomeIdx) 
        {
            decimal[] currentStakes = new decimal[_betWrapper.NrOutcomes];
            decimal[] currentLiablities = new decimal[_betWrapper.NrOutcomes];

            for (int i = 0; i < _betWrapper.NrOutcomes; i++)
            {
                currentStakes[i] = outcomeControls[i].Stake;   
                currentLiablities[i] = outcomeControls[i].Liability;   
            }

            // Uses the Arb's unrounded values rather than the displayed ones, so rounding does not
            // skew the ratio.
            decimal unroundedFactor = _betWrapper.Arb.Stake[outcomeIdx] / _betWrapper.Arb.Liability[outcomeIdx];

            if (liabilitySet)
            {
                currentStakes[outcomeIdx] = unroundedFactor * currentLiablities[outcomeIdx];
            }
            else
            {
                currentLiablities[outcomeIdx] = currentStakes[outcomeIdx] / unroundedFactor; 
            }

            _betWrapper.Arb.CalculateForFixedStakes(currentStakes, currentLiablities);   // this will automatically set the correct total stake when autofilling
        }

        /// <summary>
        /// Same flow as ChangedBetLimit, for liability. With auto-stake, the value caps the
        /// liability on that outcome.
        /// </summary>
        private void ChangedLiability(object sender, int oddsIdx)
        {
            if (preventLooping) return;
            if (disableCalculation) return;

            SpinEdit spinEdit = (SpinEdit)sender;
            if (spinEdit.Value == _betWrapper.Arb.DisplayLiability[oddsIdx])
                return;

            if (AutoAdjustStakes)
                _betWrapper.Arb.SetMaxLiabilityOnBet(spinEdit.Value, (BetNumberEnum)oddsIdx);
            else
                CalcFixedStakes(true, oddsIdx); 
            UpdateDisplay();
        }

        /// <summary>
        /// Typed or confirmed value. It is treated as neither a spin nor a direction.
        /// </summary>
        private void ChangedTotalStake(object sender)
        {
            ChangedTotalStake(sender, true, false);     
        }

        /// <summary>
        /// Any change to the total stake turns auto-stake back on, because the total only drives
        /// the outcome stakes in that mode. Maximize is enabled unless the bet is cross-market, and
        /// the odds editors are enabled.
        /// </summary>
        private void ChangedTotalStake(object sender, bool increase, bool spinUsed)
        {
            if (preventLooping) return;
            if (disableCalculation) return;
            
            if (! AutoAdjustStakes)
            {
                PreventLooping = true;
                chkAutoStake.Checked = true;
                SetMaxEnabled(! _betWrapper.CrossMarket); 
                SetOddsEnabled(true);
                PreventLooping = false;
            }

            SpinEdit edit = (SpinEdit)sender;

            // A spin asks the Arb for the next total stake in the spin direction. If none is
            // found, the editor keeps its old value; otherwise it shows the Arb's new display
            // total.
            if (spinUsed)
            {
                decimal origValue = edit.Value;
                bool result = BetBase.FindNextTotalStake(edit.Value, increase, _betWrapper.Arb, edit.Properties.Increment);
                if (!result)
                    edit.Value = origValue;

                else
                    edit.Value = _betWrapper.Arb.DisplayTotalStake; 
              
            }
            else 
            {
                // A typed total is applied as is, and the stakes are then recalculated for
                // rounding.
                _betWrapper.Arb.TotalStake = edit.Value;
                _betWrapper.Arb.RecalculateStakeForRounding();
            }


            UpdateDisplay();
        }

        /// <summary>
        /// Turns the per-outcome maximize checkboxes into a bet type. If every visible outcome is
        /// checked, all are cleared and only the editor that raised the event is checked again.
        /// </summary>
        private void chkMax_CheckedChanged(object sender, EventArgs e)
        {
            if (preventLooping) return;
            
            PreventLooping = true;
            CheckEdit edit = (CheckEdit)sender;

            // Decided that setting max on all outcomes is not a good idea 
            if (singleOutcomeControl1.MaxChecked && singleOutcomeControl2.MaxChecked &&
                (!singleOutcomeControl3.Visible || singleOutcomeControl3.Visible && singleOutcomeControl3.MaxChecked))
            {
                singleOutcomeControl1.MaxChecked = singleOutcomeControl2.MaxChecked = singleOutcomeControl3.MaxChecked = false; 
            
                edit.Checked = true; 
            }
            
            // Flags are ORed per checked outcome. Example: outcomes 1 and 3 give MaximizeBack1 |
            // MaximizeBack3. No checks gives MaximizeProfit.
            ArbBetTypeEnum newBetType = ArbBetTypeEnum.FixedStake;

            if (singleOutcomeControl1.MaxChecked)
                newBetType |= ArbBetTypeEnum.MaximizeBack1;

            if (singleOutcomeControl2.MaxChecked)
                newBetType |= ArbBetTypeEnum.MaximizeBack2;

            if (singleOutcomeControl3.MaxChecked)
                newBetType |= ArbBetTypeEnum.MaximizeBack3;

            if (newBetType == ArbBetTypeEnum.FixedStake)
                newBetType = ArbBetTypeEnum.MaximizeProfit; 

            _betWrapper.Arb.AutoCalculate = false;  // setting the autocalc flag to false will cause the arb's autocalc method to be called instead (in correct order)  
            _betWrapper.Arb.BetType = newBetType;
            _betWrapper.Arb.AutoCalculate = true;
            UpdateDisplay();
            PreventLooping = false;  
        }

        /// <summary>
        /// Enter validates the text as a decimal and applies it as the total stake only if
        /// validation does not cancel. The caret then moves to the end and the key is marked
        /// handled.
        /// </summary>
        private void spinStakeTotal_KeyPress(object sender, KeyPressEventArgs e) 
        {
            if (e.KeyChar == '\r')
            {
                CancelEventArgs cancelArgs = new CancelEventArgs();
                ValidatingDecimal(sender, cancelArgs);
                if (cancelArgs.Cancel)
                    return;
                
                ChangedTotalStake(sender);
                ((TextEdit)sender).SelectionStart = ((TextEdit)sender).Text.Length;

                e.Handled = true;
            }
        }

        /// <summary>
        /// The selected rounding item is parsed as a decimal, stored for that outcome and pushed
        /// into the Arb. The stake masks and the display then follow it.
        /// </summary>
        private void comboRound_SelectedIndexChanged(object sender, int oddsIdx)
        {
            if (preventLooping) return;

            // Here we simply need to set the roundingparameter in our Betbase!
            ComboBoxEdit comboBox = (ComboBoxEdit)sender;
            roundingDecimals[oddsIdx] = decimal.Parse(comboBox.SelectedItem.ToString());
            _betWrapper.Arb.SetRounding(roundingDecimals);
            SetStakeDecimalsAndIncrements(); 
            UpdateDisplay();
        }

        /// <summary>
        /// Uses the smallest stake increment among the outcomes in use. Example: 0.01 and 1 give
        /// 0.01, so the two-decimal mask is used and the spin step is 1, since steps below 1 are
        /// raised to 1. Increments of 5 and 10 give the no-decimal mask and a step of 5.
        /// </summary>
        private void SetStakeDecimalsAndIncrements() // still only used to display rounding
        {
            decimal totalIncrement = decimal.MaxValue; 

            for (int i = 0; i < _betWrapper.NrOutcomes; i++)
            {
                decimal stakeIncrement = outcomeControls[i].SetStakeDecimalAndIncrement();

                if (stakeIncrement < totalIncrement)
                    totalIncrement = stakeIncrement; 
            }

            if (totalIncrement == 0.01M)
                ((RepositoryItemTextEdit)spinStakeTotal.Properties).Mask.EditMask = Constants.StakeFormat.RegExStakeTwoDecimals;
            else if (totalIncrement == 0.1M)
                ((RepositoryItemTextEdit)spinStakeTotal.Properties).Mask.EditMask = Constants.StakeFormat.RegExStakeOneDecimals;
            else
                ((RepositoryItemTextEdit)spinStakeTotal.Properties).Mask.EditMask = Constants.StakeFormat.RegExStakeNoDecimals;

            if (totalIncrement < 1)
                spinStakeTotal.Properties.Increment = 1;  
            else
                spinStakeTotal.Properties.Increment = totalIncrement; // could also handle twodecimals here (which is redundant since roudning wont display that)
        }

        #endregion event handlers

        // simple handler that has to do with the enablig & disabling of the calcualtor 
        // The idea is that as soon as you click on the calculator the operator should be able to use all the calculator functionality
        // (all buttons, etc) and then we should move back to the arb supplied, if this is new
        // But if we the same arb focused nothing is going to happen.. since we're already focusing that one..   
        public Control CurrentlyActive
        {
            get { return currentlActive; }
        }

        /// <summary>
        /// In the designer this is attached only to the total stake editor.
        /// </summary>
        private void controlEnter(object sender, EventArgs e)
        {
            currentlActive = (Control)sender;
        }

        public void FocusLastActiveControl()
        {
            if (currentlActive != null)
                currentlActive.Focus();
        }

        /// <summary>
        /// While true, the odds, stake, liability and total stake handlers do nothing. The maximize
        /// and rounding handlers do not check it.
        /// </summary>
        private bool disableCalculation=false; 
        public bool DisableCalculation
        {
            set { disableCalculation = value; }
        }

        /// <summary>
        /// Enables the maximize checkboxes by the same rule as SetMaxEnabled. Turning auto-stake on
        /// reapplies the total stake from the editor, so the stakes are recalculated from it.
        /// </summary>
        private void chkAutoStakes_CheckedChanged(object sender, EventArgs e)
        {
            if (preventLooping) return;

            CheckEdit edit = (CheckEdit)sender;

            bool enabled;

            if (_betWrapper.Arb.MarketRule.ID > BetMarketRulesEnum.LockedField)
                enabled = false ; // Display of maximize profit not needed for unlocked bets  
            else
                enabled = edit.Checked; 

            SetMaxEnabled(enabled);

            if (AutoAdjustStakes)
            {
                ChangedTotalStake(spinStakeTotal);
            }
            
        }

        /// <summary>
        /// Marked handled so the editor does not apply its own increment. The value is set from
        /// FindNextTotalStake instead.
        /// </summary>
        private void spinStakeTotal_Spin(object sender, SpinEventArgs e)
        {
            ChangedTotalStake(sender, e.IsSpinUp, true);
            e.Handled = true;
        }

        /// <summary>
        /// On leaving the editor, a total that differs from the Arb's display total is applied as
        /// if it had been typed.
        /// </summary>
        private void spinStakeTotal_Leave(object sender, EventArgs e)
        {
            // this is really just there for the other situation - instead of spinning and trying alternative values, just always take the closest value 
            SpinEdit spinEdit = (SpinEdit)sender;
            if (spinEdit.Value == _betWrapper.Arb.DisplayTotalStake)
            {
                return;
            }
            else
            {
                ChangedTotalStake(sender); 
            }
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
        /// In the designer this is attached only to the first outcome control. It is skipped during
        /// display updates, because UpdateDisplay calls UpdateSize itself.
        /// </summary>
        private void singleOutcomeControl_SizeChanged(object sender, EventArgs e)
        {
            if (preventLooping) return;
            UpdateSize();
        }
    }      
}
