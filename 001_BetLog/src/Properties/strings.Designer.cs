using System.Resources;

namespace BetLog.Properties
{
    /// <summary>
    /// The texts of strings.resx, in the thread's UI language.
    /// </summary>
    internal static class strings
    {
        private static readonly ResourceManager ResourceManager = new ResourceManager("BetLog.Properties.strings", typeof(strings).Assembly);

        internal static string URL_Log_your_value_bets { get { return ResourceManager.GetString("URL_Log_your_value_bets"); } }
    }
}
