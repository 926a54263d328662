/*
 * Sets up NLog so that log messages show up in a named rich text box on a Windows Forms form, and
 * can change the minimum level of that output later. SetupRichTextBoxLogging adds an asynchronous
 * rich text box target together with a catch-all rule the first time it runs. Later calls find
 * that target by name and pass the new level to ChangeLoggingLevel, which rebuilds the rule's
 * level set. The file also holds RbSubstring, a lazy view into a string, and RbTuple, a chain of
 * mutable tuples where each arity inherits the one below it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using NLog;
using NLog.Config;
using NLog.Targets;
using NLog.Targets.Wrappers;
using NLog.Windows.Forms;

namespace ValnoLor.Common
{
    public static class LogHelper
    {
        public static bool SetupRichTextBoxLogging(LogLevel level, string targetControl, string targetForm)
        {
            // Shows full lines, with timestamp and level in front of the message.
            return SetupRichTextBoxLogging(level, targetControl, targetForm, "AsyncRichTextBox", false);
        }

        public static bool SetupRichTextBoxLogging(LogLevel level, string targetControl, string targetForm, string loggerName, bool onlyMessage)
        {
            // Name of the outer async wrapper; the inner rich text box target is named
            // "RichTextBox" instead, so lookups must use this name.
            const string targetName = "AsyncRichTextBox";

            if (LogManager.Configuration.FindTargetByName(targetName) == null) // add it if not already there
            {
                var richTextBoxTarget = new RichTextBoxTarget();

                richTextBoxTarget.Name = "RichTextBox";
                // With onlyMessage true, only ${message} is written; otherwise the line starts
                // with the date and the uppercase level, then a tab.
                richTextBoxTarget.Layout = string.Format("{0}{1}",
                    (onlyMessage ? string.Empty : @"${longdate} ${level:uppercase=true}\t"),
                    (@"${message}")
                    );

                richTextBoxTarget.ControlName = targetControl;
                richTextBoxTarget.FormName = targetForm;
                richTextBoxTarget.AutoScroll = false;
                richTextBoxTarget.MaxLines = 0;
                richTextBoxTarget.UseDefaultRowColoringRules = false;

                // Row Coloring
                richTextBoxTarget.MaxLines = 1000;
                // Default coloring is off, so these six rules alone set each level's foreground
                // and background colors.
                richTextBoxTarget.RowColoringRules.Add(new RichTextBoxRowColoringRule("level == LogLevel.Trace", "DarkGray", "Control"));
                richTextBoxTarget.RowColoringRules.Add(new RichTextBoxRowColoringRule("level == LogLevel.Debug", "Gray", "Control"));
                richTextBoxTarget.RowColoringRules.Add(new RichTextBoxRowColoringRule("level == LogLevel.Info", "ControlText", "Control"));
                richTextBoxTarget.RowColoringRules.Add(new RichTextBoxRowColoringRule("level == LogLevel.Warn", "DarkRed", "Control"));
                richTextBoxTarget.RowColoringRules.Add(new RichTextBoxRowColoringRule("level == LogLevel.Error", "White", "DarkRed"));
                richTextBoxTarget.RowColoringRules.Add(new RichTextBoxRowColoringRule("level == LogLevel.Fatal", "Yellow", "DarkRed"));

                // create async wrapper
                var asyncTargetWrapper = new AsyncTargetWrapper();
                asyncTargetWrapper.Name = targetName;
                // The wrapper queues log events and passes them to the rich text box target off
                // the logging thread.
                asyncTargetWrapper.WrappedTarget = richTextBoxTarget;

                LoggingConfiguration logConfig = LogManager.Configuration;
                if (logConfig == null)
                    throw new Exception("NLog config file doesn't exist? No Log Configuration loaded.");
                logConfig.AddTarget(asyncTargetWrapper.Name, asyncTargetWrapper);

                // Matches every logger name and sends events at `level` and above to the wrapper.
                var rule = new LoggingRule("*", level, asyncTargetWrapper);

                logConfig.LoggingRules.Add(rule);
                // Assigning the configuration back makes NLog apply the new target and rule.
                LogManager.Configuration = logConfig;
                return true;
            }

            // On later calls only the level changes, and existing loggers are reconfigured so they
            // pick it up.
            ChangeLoggingLevel(targetName, level);
            LogManager.ReconfigExistingLoggers();
            return true;
        }

        public static void ChangeLoggingLevel(string outerTargetName, LogLevel level)
        {
            //first try to find existing rule.
            Target target = LogManager.Configuration.FindTargetByName(outerTargetName);


            LoggingRule oldLogRule = null;
            // Only the first rule that targets this target is changed; if none is found, the
            // method does nothing.
            foreach (LoggingRule rule in LogManager.Configuration.LoggingRules)
            {
                if (rule.Targets.Contains(target))
                {
                    oldLogRule = rule;
                    break;
                }
            }

            if (oldLogRule != null)
            {
                // The rule is taken out while its levels change and then added back, which moves
                // it to the end of LoggingRules.
                bool removedOk = LogManager.Configuration.LoggingRules.Remove(oldLogRule);
                Debug.Assert(removedOk);

                var allLevels = new List<LogLevel>() { LogLevel.Trace, LogLevel.Debug, LogLevel.Info, LogLevel.Warn, LogLevel.Error, LogLevel.Fatal };
                System.Collections.ObjectModel.ReadOnlyCollection<LogLevel> _levels = new System.Collections.ObjectModel.ReadOnlyCollection<LogLevel>(allLevels);
                bool enable = false;
                // Levels are walked in ascending order, so once `level` is reached every higher
                // level is enabled too. For Info: Trace and Debug are disabled; Info, Warn, Error
                // and Fatal are enabled. For LogLevel.Off no level matches, so all six are
                // disabled.
                foreach (LogLevel l in _levels)
                {
                    if (l == level || enable)
                    {
                        oldLogRule.EnableLoggingForLevel(l);
                        enable = true;
                    }
                    else
                    {
                        oldLogRule.DisableLoggingForLevel(l);
                    }

                }
                if (level != LogLevel.Off)
                    Debug.Assert(oldLogRule.IsLoggingEnabledForLevel(level));
                LogManager.Configuration.LoggingRules.Add(oldLogRule);
            }
        }
    }

    /// <summary>
    /// A view into a string, kept as its source, start offset and length; no text is copied until
    /// ToString. Bounds are only checked there, by string.Substring, which throws on a range
    /// outside the source.
    /// </summary>
    public class RbSubstring
    {
        readonly string source;
        int startIndex;
        int length;

        public RbSubstring(string source, int startIndex, int length)
        {
            this.source = source;
            this.startIndex = startIndex;
            this.length = length;
        }

        public override string ToString()
        {
            return source.Substring(startIndex, length);
        }

        public bool Contains(string pattern)
        {
            return this.ToString().Contains(pattern);
        }

        /// <summary>
        /// startIndex counts from the start of this view, not from the start of the source.
        /// </summary>
        public int IndexOf(string pattern, int startIndex)
        {
            return this.ToString().IndexOf(pattern, startIndex);
        }

        public RbSubstring Substring(int startIndex, int length)
        {
            // Offsets add up: a view at (5, 10) with Substring(2, 3) gives a view at source offset
            // 7, length 3.
            return new RbSubstring(source, this.startIndex + startIndex, length);
        }

        public static readonly RbSubstring Empty = new RbSubstring(string.Empty, 0, 0);
    }
    
    public static class RbSubstringExtension
    {
        /// <summary>
        /// Lets any string produce a view, for example "abcdef".RbSubstring(1, 3), which reads
        /// "bcd".
        /// </summary>
        public static RbSubstring RbSubstring(this string source, int startIndex, int length)
        {
            return new RbSubstring(source, startIndex, length);
        }
    }

    /// <summary>
    /// Each larger RbTuple inherits from the next smaller one and adds one settable property, so an
    /// RbTuple&lt;T1, T2, T3&gt; can be used where an RbTuple&lt;T1, T2&gt; is expected.
    /// </summary>
    public class RbTuple<T1>
    {
        public RbTuple()
        {
        }

        public RbTuple(T1 first)
        {
            First = first;
        }

        private T1 item0;

        public T1 First { get { return item0; } set { item0 = value; } }
    }

    public class RbTuple<T1, T2> : RbTuple<T1>
    {
        public RbTuple()
        {
        }

        public RbTuple(T1 first, T2 second)
            : base(first)
        {
            Second = second;
        }

        private T2 item1;

        public T2 Second { get { return item1; } set { item1 = value; } }
    }

    /// <summary>
    /// Unlike the two smaller tuples, this one and the four-item tuple have no parameterless
    /// constructor.
    /// </summary>
    public class RbTuple<T1, T2, T3> : RbTuple<T1, T2>
    {
        public RbTuple(T1 first, T2 second, T3 third)
            : base(first, second)
        {
            Third = third;
        }

        private T3 item2;

        public T3 Third { get { return item2; } set { item2 = value; } }
    }

    public class RbTuple<T1, T2, T3, T4> : RbTuple<T1, T2, T3>
    {
        public RbTuple(T1 first, T2 second, T3 third, T4 fourth)
            : base(first, second, third)
        {
            Fourth = fourth;
        }

        private T4 item3;

        public T4 Fourth { get { return item3; } set { item3 = value; } }
    }
}
