/*
 * Shows a confirmation dialog for a bet with up to three outcomes, each held in one of three
 * designer-built OutcomeControl instances. The constructor decides which controls are visible and
 * sets the form width to match. Callers then fill odds, stakes and bookmaker labels through the
 * array properties and read them back after the dialog closes. The Ok button ends the dialog with
 * OK and the Cancel button ends it with Cancel.
 */
using DevExpress.XtraEditors.Controls;
using ValnoLor.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace BetLog
{
    public partial class ConfirmBetForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// The order here is fixed, so index i matches index i in the Odds, Stake and Bookmakers
        /// arrays.
        /// </summary>
        private List<OutcomeControl> _outcomeControls;
        private int _numOutcomes;

        public ConfirmBetForm(string oddsFormat, int numOutcomes, bool usedInBettingBrowser = true)
        {
            InitializeComponent();

            if (usedInBettingBrowser)
                btnConfirm.ToolTip = "This will close the betting browser and (if enabled in options) hide the bet";
            else
                btnConfirm.ToolTip = "If enabled in options, this will hide the bet";

            _numOutcomes = numOutcomes;
            _outcomeControls = new List<OutcomeControl>() { outcome1, outcome2, outcome3 };
            _outcomeControls.ForEach(o => 
                {
                    // Labels appear only when there are two or more outcomes.
                    o.LabelVisible = _numOutcomes > 1;
                    o.OddsFormat = oddsFormat;
                });

            // Controls with an index below numOutcomes are shown and the rest are hidden; for
            // example, 2 shows outcome1 and outcome2 and hides outcome3.
            for (var i = 0; i < _outcomeControls.Count; i++)
            {
                if (i < _numOutcomes)
                    _outcomeControls[i].Visible = true;
                else
                    _outcomeControls[i].Visible = false;
            }

            // Any count other than 1, 2 or 3 keeps the width set by the designer.
            if (numOutcomes == 1)
                this.Width = 259;
            else if (numOutcomes == 2)
                this.Width = 298;
            else if (numOutcomes == 3)
                this.Width = 446;     
        }

        /// <summary>
        /// The designer leaves this box checked and hidden, so it reads true unless it is changed
        /// at run time.
        /// </summary>
        public bool AlwaysShow
        {
            get
            {
                return chkAlwaysShow.Checked;
            }
        }

        public decimal[] Odds
        {
            // Getters return only the first _numOutcomes values, while setters write value[i] into
            // control i without checking _numOutcomes.
            get { return _outcomeControls.Take(_numOutcomes).Select(o => o.Odds).ToArray(); }
            set
            {
                for (int i = 0; i < value.Length; i++)
	            {
                    _outcomeControls[i].Odds = value[i];
	            }
            }
        }

        public decimal[] Stake
        {
            get { return _outcomeControls.Take(_numOutcomes).Select(o => o.Stake).ToArray(); }
            set
            {
                for (int i = 0; i < value.Length; i++)
                {
                    _outcomeControls[i].Stake = value[i];
                }
            }
        }

        public string[] Bookmakers
        {
            get { return _outcomeControls.Take(_numOutcomes).Select(o => o.Label).ToArray(); }
            set
            {
                for (int i = 0; i < value.Length; i++)
                {
                    _outcomeControls[i].Label = value[i];
                }
            }
        }

        private void linkFAQ_OpenLink(object sender, OpenLinkEventArgs e)
        {
            Process.Start(new ProcessStartInfo(Properties.strings.URL_Log_your_value_bets));
        }

        /// <summary>
        /// Runs once the form is visible, focusing the first outcome control and then calling its
        /// FocusStake.
        /// </summary>
        private void ConfirmBetForm_Shown(object sender, EventArgs e)
        {
            _outcomeControls[0].Focus();
            _outcomeControls[0].FocusStake();
        }
    }
}
