/*
 * Validation for DevExpress text editors. The static Validating handlers mark bad input yellow and
 * set e.Cancel, which keeps focus in the editor. The two ValidationRule subclasses check a minimum
 * string length and a numeric range through DevExpress's own ValidationHelper.
 */
using System;
using System.Windows.Forms;

using ValnoLor.Common;
using ValnoLor.Common.Constants;
using DevExpress.XtraEditors;
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.Data.Filtering;
using System.Drawing;

namespace ValnoLor.Client.Core
{
    class ValidationHelper
    {
        /// <summary>
        /// Rewrites the editor text before testing it, so "12,5%" becomes "12.5" and passes. The
        /// rewrite stays even when the result is not numeric, and empty text is rejected.
        /// </summary>
        public static void ValidatingDecimal(TextEdit txt, CancelEventArgs e)
        {
            if (txt.Text.Length > 0)
            {
                txt.Text = txt.Text.Replace(",", ".").Replace("%", "");
                if (txt.Text.IsNumeric())
                {
                    // Valid input resets the colour, so a field marked yellow earlier turns white
                    // again.
                    txt.BackColor = SystemColors.Window;
                    return;
                }
            }
            txt.BackColor = Color.Yellow;
            e.Cancel = true;

        }

        public static void ValidatingUKOdds(TextEdit txt, CancelEventArgs e)
        {
            // An exception from DetectOddsFormat is swallowed and treated as invalid input.
            try
            {
                if (txt.Text.Length > 0)
                {
                    // Only text detected as British format passes; text that reads as American is
                    // rejected here, even if it is otherwise a valid price.
                    if (txt.Text.DetectOddsFormat() == OddsFormat.British)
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
                    // The mirror of the British check: only text detected as American format is
                    // accepted.
                    if (txt.Text.DetectOddsFormat() == OddsFormat.American)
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
    public class StringLengthValidationRule : ValidationRule
    {
        int minLength;
        public StringLengthValidationRule(int minLength)
        {
            MinLength = minLength;
        }

        public int MinLength
        {
            get { return minLength; }
            set { minLength = value; }
        }

        /// <summary>
        /// Expects a string value; with MinLength 3, "ab" fails and "abc" passes.
        /// </summary>
        public override bool Validate(Control control, object value)
        {
            string strValue = ((string)value);
            bool result = false;

            if (DevExpress.XtraEditors.DXErrorProvider.ValidationHelper.Validate(strValue.Length, ConditionOperator.GreaterOrEqual, MinLength, null, null, false))
            {
                result = true;
            }
            return result;
        }
    }

    public class BetweenValidationRule : ValidationRule
    {
        private decimal low;
        private decimal high;

        /// <summary>
        /// ErrorText is formatted once from the constructor's bounds and is not rebuilt if Low or
        /// High change later.
        /// </summary>
        public BetweenValidationRule(decimal low, decimal high)
            : base()
        {
            Low = low;
            High = high;
            ErrorText = string.Format(Client.Properties.strings.BetweenValidationRule_Please_enter_a_value_between, Low, High);
            ErrorType = ErrorType.Critical;
        }

        public decimal High
        {
            get { return high; }
            set { high = value; }
        }

        public decimal Low
        {
            get { return low; }
            set { low = value; }
        }

        public override bool Validate(Control control, object value)
        {

            decimal newValue = 0;

            // Parses value.ToString() with the current culture; text that does not parse fails
            // before the range check runs.
            bool result = decimal.TryParse(value.ToString(), out newValue);

            if (!result) return false;

            result = false;
            if (DevExpress.XtraEditors.DXErrorProvider.ValidationHelper.Validate(newValue, ConditionOperator.Between, this.Low, this.High, null, false))
            {
                result = true;
            }
            return result;
        }
    }
}
