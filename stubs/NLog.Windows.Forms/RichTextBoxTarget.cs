// Stand-in for NLog.Windows.Forms' RichTextBoxTarget: an NLog target that appends each message to
// a RichTextBox, found by the names of its form and control, coloured by the first matching rule.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NLog.Targets;

namespace NLog.Windows.Forms
{
    [Target("RichTextBox")]
    public class RichTextBoxTarget : TargetWithLayout
    {
        /// <summary>
        /// Info has no rule in this set, so its rows take the box's ForeColor; NLog's default set
        /// colours them Black.
        /// </summary>
        private static readonly RichTextBoxRowColoringRule[] defaultRules =
        {
            new RichTextBoxRowColoringRule("level == LogLevel.Fatal", "White", "Red"),
            new RichTextBoxRowColoringRule("level == LogLevel.Error", "Red", "Empty"),
            new RichTextBoxRowColoringRule("level == LogLevel.Warn", "Orange", "Empty"),
            new RichTextBoxRowColoringRule("level == LogLevel.Debug", "Gray", "Empty"),
            new RichTextBoxRowColoringRule("level == LogLevel.Trace", "DarkGray", "Empty"),
        };

        public string FormName { get; set; }
        public string ControlName { get; set; }
        public bool AutoScroll { get; set; }
        /// <summary>
        /// Lines kept in the box; 0 keeps all.
        /// </summary>
        public int MaxLines { get; set; }
        public bool UseDefaultRowColoringRules { get; set; }
        public IList<RichTextBoxRowColoringRule> RowColoringRules { get; } = new List<RichTextBoxRowColoringRule>();

        protected override void Write(LogEventInfo logEvent)
        {
            var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == FormName);
            var box = form == null ? null : form.Controls.Find(ControlName, true).OfType<RichTextBox>().FirstOrDefault();
            // Messages are dropped while the named form or box is not open; NLog's target can
            // instead create a form of its own (AllowAccessoryFormCreation).
            if (box == null || box.IsDisposed) return;
            string text = Layout.Render(logEvent);
            var rule = RowColoringRules.Concat(UseDefaultRowColoringRules ? defaultRules : new RichTextBoxRowColoringRule[0])
                .FirstOrDefault(r => r.Matches(logEvent));
            MethodInvoker append = () => Append(box, text, rule);
            if (box.InvokeRequired) box.BeginInvoke(append);
            else append();
        }

        private void Append(RichTextBox box, string text, RichTextBoxRowColoringRule rule)
        {
            box.SelectionStart = box.TextLength;
            box.SelectionLength = 0;
            box.SelectionColor = rule == null ? box.ForeColor : Color.FromName(rule.FontColor);
            box.SelectionBackColor = rule == null || rule.BackgroundColor == "Empty" ? box.BackColor : Color.FromName(rule.BackgroundColor);
            box.AppendText(text + "\n");
            if (MaxLines > 0 && box.Lines.Length > MaxLines + 1)
            {
                box.SelectionStart = 0;
                box.SelectionLength = box.GetFirstCharIndexFromLine(box.Lines.Length - 1 - MaxLines);
                box.SelectedText = string.Empty;
            }
            if (AutoScroll)
            {
                box.SelectionStart = box.TextLength;
                box.ScrollToCaret();
            }
        }
    }
}
