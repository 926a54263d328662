// Stands in for DevExpress.XtraEditors.DXErrorProvider: a validation provider that runs each control's
// rule on its value and shows the rule's error text next to it through a Windows Forms ErrorProvider.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.DXErrorProvider
{
    /// <summary>
    /// Only four of the DevExpress condition operators exist in this stub; the library also has
    /// Equals, Less, Contains, IsBlank and others, which cannot be used here.
    /// </summary>
    public enum ConditionOperator { None, Between, IsNotBlank, GreaterOrEqual }
    public enum ValidationMode { Default, Auto, Manual }
    public enum ErrorType { Default, Information, Warning, Critical, User1, User2, User3, User4, User5, User6, User7, User8, User9 }

    public abstract class ValidationRule
    {
        public string ErrorText { get; set; }
        public ErrorType ErrorType { get; set; }
        public abstract bool Validate(Control control, object value);
    }

    public class ConditionValidationRule : ValidationRule
    {
        public ConditionOperator ConditionOperator { get; set; }
        public object Value1 { get; set; }
        public object Value2 { get; set; }
        public override bool Validate(Control control, object value) { return ValidationHelper.Validate(value, ConditionOperator, Value1, Value2, null, false); }
    }

    public static class ValidationHelper
    {
        /// <summary>Tests a value against a condition; numbers compare as numbers, other values as text.</summary>
        public static bool Validate(object value, ConditionOperator op, object value1, object value2, ICollection values, bool caseSensitive)
        {
            switch (op)
            {
                case ConditionOperator.IsNotBlank: return value != null && value != DBNull.Value && Convert.ToString(value, CultureInfo.InvariantCulture).Trim().Length > 0;
                case ConditionOperator.GreaterOrEqual: return Compare(value, value1, caseSensitive) >= 0;
                case ConditionOperator.Between: return Compare(value, value1, caseSensitive) >= 0 && Compare(value, value2, caseSensitive) <= 0;
                default: return true;
            }
        }

        static int Compare(object a, object b, bool caseSensitive)
        {
            decimal x, y;
            if (decimal.TryParse(Convert.ToString(a, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out x)
                && decimal.TryParse(Convert.ToString(b, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out y))
                return x.CompareTo(y);
            return string.Compare(Convert.ToString(a), Convert.ToString(b), !caseSensitive, CultureInfo.CurrentCulture);
        }
    }

    /// <summary>Holds a rule per control; Validate runs them all, and in Auto mode a control is checked as it loses focus.</summary>
    public class DXValidationProvider : Component, ISupportInitialize
    {
        readonly Dictionary<Control, ValidationRule> rules = new Dictionary<Control, ValidationRule>();
        readonly ErrorProvider errors = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
        public DXValidationProvider() { }
        public DXValidationProvider(IContainer container) { container.Add(this); }
        public ValidationMode ValidationMode { get; set; }

        public void SetValidationRule(Control control, ValidationRule rule)
        {
            if (!rules.ContainsKey(control)) control.Validating += (s, e) => { if (ValidationMode == ValidationMode.Auto) Validate(control); };
            rules[control] = rule;
        }

        public bool Validate()
        {
            bool valid = true;
            foreach (var c in new List<Control>(rules.Keys)) valid &= Validate(c);
            return valid;
        }

        public bool Validate(Control control)
        {
            ValidationRule rule;
            if (!rules.TryGetValue(control, out rule) || rule == null) return true;
            var edit = control as BaseEdit;
            bool ok = rule.Validate(control, edit?.EditValue ?? control.Text);
            errors.SetError(control, ok ? "" : rule.ErrorText ?? "");
            return ok;
        }

        public void BeginInit() { }
        public void EndInit() { }
        protected override void Dispose(bool disposing) { if (disposing) errors.Dispose(); base.Dispose(disposing); }
    }
}
