using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors;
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
                table.Controls.Add(edit);
                editors.Add(property, edit);
            }
            Controls.Add(table);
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
            return Value("MinValue") <= Value("MaxValue") && Value("MinOdds") <= Value("MaxOdds");
        }

        public override bool SaveSettings()
        {
            foreach (var editor in editors)
                editor.Key.SetValue(Filter, Convert.ChangeType(editor.Value.EditValue, editor.Key.PropertyType), null);
            current.Save();
            return true;
        }

        private decimal Value(string name)
        {
            return Convert.ToDecimal(editors[typeof(FilterSettings).GetProperty(name)].EditValue);
        }
    }
}
