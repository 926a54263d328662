/*
 * Validating handlers for DevExpress text editors. Each one checks the text, marks a failing
 * editor with a yellow background and sets e.Cancel so the form keeps focus on it, and restores
 * the normal window colour on success. Empty text always fails.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ValnoLor.Common;
using Constants = ValnoLor.Common.Constants;

namespace ValnoLor.Client.Core
{
    internal class ValidationHelper
    {
        public static void ValidatingDecimal(TextEdit txt, CancelEventArgs e)
        {
            if (txt.Text.Length > 0)
            {
                // Commas become dots and percent signs are dropped before the check, so "12,5%"
                // becomes "12.5". The rewritten text stays in the editor even when it then fails.
                txt.Text = txt.Text.Replace(",", ".").Replace("%", "");
                if (NumericHelper.IsNumeric(txt.Text))
                {
                    txt.BackColor = SystemColors.Window;
                    return;
                }
            }
            txt.BackColor = Color.Yellow;
            e.Cancel = true;
        }

        public static void ValidatingUKOdds(TextEdit txt, CancelEventArgs e)
        {
            // Any exception from format detection counts as invalid input, so the editor is marked
            // instead of the error escaping the handler.
            try
            {
                if (txt.Text.Length > 0)
                {
                    if (OddsUtil.DetectOddsFormat(txt.Text) == Constants.OddsFormat.UK)
                    {
                        txt.BackColor = SystemColors.Window;
                        return;
                    }
                }
            }
            catch
            {
            }
            txt.BackColor = Color.Yellow;
            e.Cancel = true;
        }

        public static void ValidatingUSOdds(TextEdit txt, CancelEventArgs e)
        {
            try
            {
                if (txt.Text.Length > 0)
                {
                    // This is the same check as ValidatingUKOdds, but only US-format odds pass.
                    if (OddsUtil.DetectOddsFormat(txt.Text) == Constants.OddsFormat.US)
                    {
                        txt.BackColor = SystemColors.Window;
                        return;
                    }
                }
            }
            catch
            {
            }
            txt.BackColor = Color.Yellow;
            e.Cancel = true;
        }
    }
}
