using System;
using System.Windows.Forms;
using ValnoLor.Logging;

namespace ValnoLor.Calculate.Common
{
    /// <summary>
    /// Routes messages to the log, a message box or the status bar. Every message is logged; level
    /// is a LogLevel name (Info when missing or unknown). A front end subclasses this to show
    /// status-bar messages.
    /// </summary>
    public class Printer
    {
        public void Print(PrinterTarget target, string message)
        {
            Print(target, message, null);
        }

        public virtual void Print(PrinterTarget target, string message, string level)
        {
            LogLevel logLevel;
            if (level == null || !Enum.TryParse(level, out logLevel)) logLevel = LogLevel.Info;
            LogEngine.Log(message, logLevel);
            if (target == PrinterTarget.MessageBox) MessageBox.Show(message);
        }
    }
}
