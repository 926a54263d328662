using System;
using System.IO;

namespace ValnoLor.Common
{
    public static class FileHelper
    {
        /// <summary>
        /// The program's folder under the user's local application data; created when missing.
        /// </summary>
        public static string LocalApplicationDataPath
        {
            get
            {
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ValnoLor");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Deletes the files of the folder that match the pattern and returns how many went; files
        /// that cannot be deleted are skipped.
        /// </summary>
        public static int DeleteFiles(string directory, string searchPattern)
        {
            if (!Directory.Exists(directory)) return 0;
            int deleted = 0;
            foreach (string file in Directory.GetFiles(directory, searchPattern))
            {
                try { File.Delete(file); deleted++; }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
            }
            return deleted;
        }
    }
}
