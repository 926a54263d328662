/*
 * DevExpress validation rules for editors, compared through DevExpress's ValidationHelper: one
 * requires a minimum string length, the other a numeric value within a low–high range.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors.DXErrorProvider;
using ValnoLor.Client.Properties;

namespace ValnoLor.Client.Core
{
    public class StringLengthValidationRule : ValidationRule
    {
        public StringLengthValidationRule(int minLength)
        {
            MinLength = minLength;
        }

        public int MinLength { get; set; }

        public override bool Validate(Control control, object value)
        {
            // The value must be a string: a null value throws when Length is read, and any other
            // type fails the cast.
            string strToTest = (string) value;
            bool Valid = false;
            if (DevExpress.XtraEditors.DXErrorProvider.ValidationHelper.Validate(strToTest.Length, ConditionOperator.GreaterOrEqual, MinLength, null, null, false))
            {
                Valid = true;
            }

            return Valid;
        }
    }

    public class BetweenValidationRule : ValidationRule
    {
        public BetweenValidationRule(decimal low, decimal high)
        {
            Low = low;
            High = high;
            // The message is formatted once here with Low and High, so changing those properties
            // later leaves the text unchanged.
            ErrorText = string.Format(strings.BetweenValidationRule_Please_enter_a_value_between, Low, High);
            ErrorType = ErrorType.Critical;
        }

        public decimal High { get; set; }
        public decimal Low { get; set; }

        public override bool Validate(Control control, object value)
        {
            decimal input;
            // Parsing uses value.ToString() under the current culture, and text that is not a
            // decimal fails without reaching the range check.
            bool isNumeric = decimal.TryParse(value.ToString(), out input);
            if (!isNumeric) return false;
            bool Valid = false;
            if (DevExpress.XtraEditors.DXErrorProvider.ValidationHelper.Validate(input, ConditionOperator.Between, Low, High, null, false))
            {
                Valid = true;
            }

            return Valid;
        }
    }
}
