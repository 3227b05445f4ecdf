/*
 * Reads the version string from the first line of one of two fixed text files.
 */
using System;
using System.IO;

namespace Sigma.Model.Utilities
{
    public class VersionUtility
    {
        public static string GetSigmaVersionFromFile()
        {
            using (StreamReader streamReader = File.OpenText("\\ResidentFlash2\\version_log.txt"))
            {
                string preStr = streamReader.ReadLine().Trim();
                int idx = preStr.LastIndexOf("_");
                // Keeps the text before the last underscore, e.g. "1.2.3_45" gives "1.2.3"; a line
                // with no underscore makes Substring throw.
                return preStr.Substring(0, idx);
            }
        }

        public static string GetSigmaVersionFromFileForSplashScreen()
        {
            using (StreamReader streamReader = File.OpenText("\\ResidentFlash2\\version.txt"))
            {
                return streamReader.ReadLine().Trim();
            }
        }
    }
}
