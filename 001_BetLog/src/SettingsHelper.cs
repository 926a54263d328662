/*
 * Builds the default CSV file name for an application code and its full path under the local
 * application data folder.
 */
namespace BetLog
{
    public static class SettingsHelper
    {
        public static string DefaultFileName(string applicationCode)
        {
            // For code "A" this yields "BetLog_A.csv".
            return "BetLog_" + applicationCode + ".csv";
        }

        public static string DefaultFilePath(string applicationCode)
        {
            string settingsfile = ValnoLor.Common.FileHelper.LocalApplicationDataPath + @"\" + DefaultFileName(applicationCode);
            return settingsfile;
        }
    }
}
