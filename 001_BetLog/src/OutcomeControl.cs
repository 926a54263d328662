/*
 * A user control for one bet outcome: an optional caption panel above an odds text box and a stake
 * spin editor, exposed as typed properties. Odds is held as text, written with OddsFormat and
 * parsed back on read, so OddsFormat has to be set before Odds is assigned.
 */
using ValnoLor.Common.Constants;
using System.ComponentModel;

namespace BetLog
{
    public partial class OutcomeControl : System.Windows.Forms.UserControl
    {
        #region Properties

        public string OddsFormat { get; set; }
        public string Label
        {
            get { return label.Text; }
            set { label.Text = value; }
        }

        public bool LabelVisible
        {
             get { return panelLabel.Visible; }
             set { panelLabel.Visible = value; }
        }
          
        [Browsable(false)]
        public decimal Odds
        {
            // Reads back whatever text the box holds; decimal.Parse uses the current culture and
            // throws if the text is not a number.
            get { return decimal.Parse(txtOdds.Text); }
            set
            {
   
                txtOdds.Text = value.ToString(OddsFormat);
            }
        }

        [Browsable(false)]
        public decimal Stake
        {
            get { return spinStake.Value; }
            set { spinStake.Value = value; }
        }

        #endregion

        #region Constructors

        public OutcomeControl() : this(Format.ODDSFORMAT_3DECIMALS) { }

        public OutcomeControl(string oddsFormat)
        {
            InitializeComponent();

            OddsFormat = oddsFormat;
            // Replaces the designer's step of 0.1 (decimal scale 1) so the spin buttons move by
            // whole units.
            spinStake.Properties.Increment = 1;
        }

        #endregion

        public void FocusStake()
        {
            spinStake.Focus();
        }
    }
}
