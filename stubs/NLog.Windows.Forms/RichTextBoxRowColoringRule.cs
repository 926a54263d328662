// Stand-in for NLog.Windows.Forms' RichTextBoxRowColoringRule: a condition on the log event and the
// colours of the rows it matches.
using NLog.Conditions;

namespace NLog.Windows.Forms
{
    public class RichTextBoxRowColoringRule
    {
        public RichTextBoxRowColoringRule(string condition, string fontColor, string backgroundColor)
        {
            Condition = ConditionParser.ParseExpression(condition);
            FontColor = fontColor;
            BackgroundColor = backgroundColor;
        }

        public ConditionExpression Condition { get; private set; }
        public string FontColor { get; private set; }
        public string BackgroundColor { get; private set; }

        public bool Matches(LogEventInfo logEvent)
        {
            return true.Equals(Condition.Evaluate(logEvent));
        }
    }
}
