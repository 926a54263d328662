/*
 * Builds one row of editors in a flow panel and forwards each editor's change through Raise as a
 * typed event carrying the row's Index, so a parent calculator can serve every row with shared
 * handlers. A counter, updating, silences all five events while code sets values, so programmatic
 * changes belong between BeginUpdate and EndUpdate; Init and SetRounding do this themselves. The
 * odds box raises its event when focus leaves it, while the other editors raise theirs on every
 * value change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ValnoLor.Client.Controls.Calculator
{
    /// <summary>
    /// One outcome row of the calculator: odds, stake, liability, the max box, the stake rounding,
    /// the profit and the currency. Each editor raises its event with the editor as sender and
    /// the outcome's Index, except while an update is in progress.
    /// </summary>
    public class SingleOutcomeControl : XtraUserControl
    {
        public delegate void ChangedOddsEvent(object sender, int index, EventArgs e);
        public delegate void ChangedStakeEvent(object sender, int index, EventArgs e);
        public delegate void ChangedLiabilityEvent(object sender, int index, EventArgs e);
        public delegate void ChangedMaxEvent(object sender, int index, EventArgs e);
        public delegate void ChangedRoundingEvent(object sender, int index, EventArgs e);

        public event ChangedOddsEvent ChangedOdds;
        public event ChangedStakeEvent ChangedStake;
        public event ChangedLiabilityEvent ChangedLiability;
        public event ChangedMaxEvent ChangedMax;
        public event ChangedRoundingEvent ChangedRounding;

        /// <summary>
        /// The choices offered by the rounding box; SetRounding appends any other value as an extra
        /// item.
        /// </summary>
        private static readonly decimal[] roundings = { 0.01m, 0.1m, 0.5m, 1m, 5m, 10m };

        private readonly TextEdit txtOdds = new TextEdit { Width = 38 };
        private readonly SpinEdit spinStake = new SpinEdit { Width = 54 };
        private readonly SpinEdit spinLiability = new SpinEdit { Width = 54 };
        private readonly CheckEdit chkMax = new CheckEdit { Width = 15 };
        private readonly ComboBoxEdit comboRound = new ComboBoxEdit { Width = 44 };
        private readonly LabelControl lblProfit = new LabelControl { AutoSize = false, Size = new Size(36, 20), TextAlign = ContentAlignment.MiddleLeft };
        private readonly LabelControl lblCurrency = new LabelControl { AutoSize = false, Size = new Size(24, 20), TextAlign = ContentAlignment.MiddleLeft };
        /// <summary>
        /// Nesting depth of BeginUpdate calls; events are raised only while it is zero, so nested
        /// update blocks stay silent until the outermost one ends.
        /// </summary>
        private int updating;

        public SingleOutcomeControl()
        {
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
            panel.Controls.AddRange(new Control[] { txtOdds, spinStake, spinLiability, chkMax, comboRound, lblProfit, lblCurrency });
            foreach (Control c in panel.Controls) c.Margin = new Padding(0, 1, 1, 1);
            Controls.Add(panel);
            Size = new Size(272, 26);
            // The rounding can only be picked from the list, so Rounding parses nothing but item
            // texts made by decimal.ToString in the same culture.
            comboRound.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            foreach (var r in roundings) comboRound.Properties.Items.Add(r.ToString());
            // Raised every time focus leaves the box, whether or not the text was changed.
            txtOdds.Leave += (s, e) => Raise(ChangedOdds, s);
            spinStake.EditValueChanged += (s, e) => Raise(ChangedStake, s);
            spinLiability.EditValueChanged += (s, e) => Raise(ChangedLiability, s);
            chkMax.CheckedChanged += (s, e) => Raise(ChangedMax, s);
            comboRound.SelectedIndexChanged += (s, e) => Raise(ChangedRounding, s);
        }

        private void Raise(Delegate handler, object sender)
        {
            // All five delegate types share the (sender, index, EventArgs) shape, so one
            // DynamicInvoke call serves them; an exception thrown by a handler arrives wrapped in
            // a TargetInvocationException.
            if (updating == 0 && handler != null) handler.DynamicInvoke(sender, Index, EventArgs.Empty);
        }

        public int Index { get; set; }

        /// <summary>
        /// A back bet is entered as a stake; a lay bet also shows its liability.
        /// </summary>
        public bool IsBack
        {
            // There is no field of its own: IsBack is read from whether the liability editor is
            // enabled.
            get { return !spinLiability.Enabled; }
            set { spinLiability.Enabled = !value; }
        }

        public decimal Stake
        {
            get { return spinStake.Value; }
            set { spinStake.Value = value; }
        }

        public decimal Liability
        {
            get { return spinLiability.Value; }
            set { spinLiability.Value = value; }
        }

        public bool MaxChecked
        {
            get { return chkMax.Checked; }
            set { chkMax.Checked = value; }
        }

        /// <summary>
        /// The odds text; Tag keeps the last text set from code, so a change is seen on leave.
        /// </summary>
        public string Odds
        {
            get { return txtOdds.Text; }
            set { txtOdds.Text = value; txtOdds.Tag = value; }
        }

        public decimal Rounding
        {
            // With nothing selected the rounding counts as 1; a selected item "0.5" gives 0.5m.
            get { return comboRound.SelectedItem == null ? 1 : decimal.Parse(comboRound.SelectedItem.ToString()); }
        }

        public void BeginUpdate() { updating++; }

        /// <summary>
        /// An EndUpdate without a matching BeginUpdate is ignored, so the counter never drops below
        /// zero.
        /// </summary>
        public void EndUpdate() { if (updating > 0) updating--; }

        public void Init()
        {
            BeginUpdate();
            Odds = string.Empty;
            // The chained assignment sets the liability to 0 first, then the stake.
            Stake = Liability = 0;
            MaxChecked = false;
            SetRounding(1);
            lblProfit.Text = lblCurrency.Text = string.Empty;
            EndUpdate();
        }

        public void Enable(bool enable)
        {
            foreach (Control c in new Control[] { txtOdds, spinStake, chkMax, comboRound }) c.Enabled = enable;
            spinLiability.Enabled = enable && !IsBack;
        }

        public void SetMaxEnabled(bool enabled) { chkMax.Enabled = enabled; }

        public void SetOddsEnabled(bool enabled) { txtOdds.Enabled = enabled; }

        public void SetRounding(decimal rounding)
        {
            BeginUpdate();
            // The match is on text, so decimal scale matters: 1m gives "1" and selects the listed
            // item, but 1.0m gives "1.0" and is appended as a new one; a value such as 2 is
            // appended as "2".
            if (!comboRound.Properties.Items.Contains(rounding.ToString())) comboRound.Properties.Items.Add(rounding.ToString());
            // Done inside BeginUpdate, so selecting the item does not raise ChangedRounding.
            comboRound.SelectedItem = rounding.ToString();
            EndUpdate();
        }

        /// <summary>
        /// The stake editors step by the rounding, but never by less than 1. Returns the rounding.
        /// </summary>
        public decimal SetStakeDecimalAndIncrement()
        {
            // The spin buttons step by at least 1: rounding 0.5 gives an increment of 1, rounding
            // 5 an increment of 5.
            spinStake.Properties.Increment = spinLiability.Properties.Increment = Math.Max(1, Rounding);
            return Rounding;
        }

        public void SetProfit(decimal profit, bool highlight)
        {
            lblProfit.Text = profit.ToString("0.00");
            lblProfit.ForeColor = profit < 0 ? Color.DarkRed : Color.DarkGreen;
            // A new Font is made on each call, bold when highlight is set.
            lblProfit.Font = new Font(lblProfit.Font, highlight ? FontStyle.Bold : FontStyle.Regular);
        }

        /// <summary>
        /// A bookmaker currency without a rate is shown as the base currency, in red.
        /// </summary>
        public void SetCurrencyLabel(string currency, bool forcedToBase, string baseCurrency)
        {
            lblCurrency.Text = forcedToBase ? baseCurrency : currency;
            // Without the forced base currency, the label takes the row control's own text colour.
            lblCurrency.ForeColor = forcedToBase ? Color.Red : ForeColor;
        }
    }
}
