using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraLayout;

namespace ValnoLor.Client.Core
{
    public static class Helper
    {
        /// <summary>
        /// Shows the label's text in red, or back in the normal colour.
        /// </summary>
        public static void HighlightLabel(SimpleLabelItem label, bool highlight = true)
        {
            label.AppearanceItemCaption.ForeColor = highlight ? Color.Red : Color.Empty;
            label.AppearanceItemCaption.Options.UseForeColor = highlight;
        }

        /// <summary>
        /// Reliability in percent; below 20 is highlighted, as in the arb list.
        /// </summary>
        public static void SetReliability(SimpleLabelItem label, decimal reliability)
        {
            label.Text = Math.Round(reliability) + " %";
            HighlightLabel(label, reliability < 20);
        }

        public static string FormatOdds(decimal odds, bool threeDecimals)
        {
            return odds.ToString(threeDecimals ? "0.000" : "0.00");
        }

        public static void SetForegroundWindow(Form form)
        {
            form.Activate();
        }

        /// <summary>
        /// Whether the user is working in a window of this program of the given type or caption.
        /// </summary>
        public static bool FormInForeground(Type formType)
        {
            return Form.ActiveForm != null && Form.ActiveForm.GetType() == formType;
        }

        public static bool FormInForeground(string formText)
        {
            return Form.ActiveForm != null && Form.ActiveForm.Text == formText;
        }
    }
}
