using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using ValnoLor.Client.Common.UserProfiles;

namespace ValnoLor.Client.Forms.Options
{
    /// <summary>
    /// The arbitrage filters of the current settings profile: one editor per filter setting, a
    /// check box for the switches and a number box for the limits.
    /// </summary>
    public class OptionsArbitrages : OptionsPage
    {
        private static readonly string[] settingNames =
            {
                "MinValue", "MaxValue", "MinOdds", "MaxOdds", "Reliability", "MinConfidence", "ShowMiddles", "InterestingMiddle",
                "HideArbsOnSameBookmaker", "HideArbsBetweenSharpBookmakers", "HideThreeOutcomes", "ShowArbsWithinDays",
                "ShowArbsWithinDaysValue", "HideArbsStartingBefore", "HideArbsStartingBeforeValue", "HideOldArbs",
                "HideOldArbsMinutes", "HideLayArbs", "HideNonLayArbs", "HideFirstHalfOdds", "ShowMixedRules"
            };

        private readonly Dictionary<PropertyInfo, BaseEdit> editors = new Dictionary<PropertyInfo, BaseEdit>();

        private readonly DXValidationProvider dxValidationProvider1 = new DXValidationProvider { ValidationMode = ValidationMode.Auto };

        public OptionsArbitrages()
        {
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            foreach (string name in settingNames)
            {
                PropertyInfo property = typeof(FilterSettings).GetProperty(name);
                BaseEdit edit = property.PropertyType == typeof(bool) ? new CheckEdit()
                    : property.PropertyType == typeof(string) ? (BaseEdit)new TextEdit() : new SpinEdit();
                edit.Width = 120;
                table.Controls.Add(new LabelControl { Text = Regex.Replace(name, "\\B([A-Z])", " $1"), AutoSize = true });
                // A max editor stands in a panel of its own, which also takes its error icon (in the table the
                // icon would take a cell of its own).
                table.Controls.Add(name.StartsWith("Max") ? new Panel { AutoSize = true, Controls = { edit } } : (Control)edit);
                editors.Add(property, edit);
            }
            Controls.Add(table);
            // A max below its min marks the max's editor, checked again as either is left.
            foreach (string name in new[] { "Value", "Odds" })
            {
                BaseEdit min = Editor("Min" + name), max = Editor("Max" + name);
                dxValidationProvider1.SetValidationRule(max, new NotBelowRule(min)
                    { ErrorText = string.Format("Max {0} is below Min {0}", name), ErrorType = ErrorType.Critical });
                min.Validating += (s, e) => dxValidationProvider1.Validate(max);
            }
            LoadSettings();
        }

        private FilterSettings Filter
        {
            get { return current.UserSettings.CurrentProfile.FilterSettings; }
        }

        public override void LoadSettings()
        {
            foreach (var editor in editors) editor.Value.EditValue = editor.Key.GetValue(Filter, null);
        }

        public override bool ValidateSettings()
        {
            return dxValidationProvider1.Validate();
        }

        public override bool SaveSettings()
        {
            foreach (var editor in editors)
                editor.Key.SetValue(Filter, Convert.ChangeType(editor.Value.EditValue, editor.Key.PropertyType), null);
            current.Save();
            return true;
        }

        private BaseEdit Editor(string name)
        {
            return editors[typeof(FilterSettings).GetProperty(name)];
        }

        /// <summary>Valid when the value is not below the other editor's value.</summary>
        private class NotBelowRule : ValidationRule
        {
            private readonly BaseEdit min;

            public NotBelowRule(BaseEdit min) { this.min = min; }

            public override bool Validate(Control control, object value)
            {
                return Convert.ToDecimal(min.EditValue) <= Convert.ToDecimal(value);
            }
        }
    }
}
