/*
 * Builds the on-device paths for .lbt label list files and their matching done files.
 */
using System.Collections.Generic;
using Sigma.Model.Utilities; 

namespace Sigma.Model.Labeling
{
    public class LabelingUtilities
    {
        const string LABEL_LIST_PATH = "\\ResidentFlash2\\SigmaData\\Label List\\";

        const string LBT_EXTENSION = "lbt";

        const string LBT_CARRYOVER_FILES_IN_CE_DEVICE_PATH = "\\ResidentFlash2\\Sigma\\Label List\\";

        /// <summary>
        /// Example: "Site1" becomes \ResidentFlash2\SigmaData\Label List\Site1.lbt.
        /// </summary>
        public static string LbtFormFullFilenameFromName(string name)
        {
            return LABEL_LIST_PATH + name + "." + LBT_EXTENSION;


        }

        /// <summary>
        /// Done files live under a separate carry-over folder, one subfolder per site. "done" is
        /// appended straight to the name part with no separator.
        /// </summary>
        public static string LbtGetDoneFileNameWithPath(string fullFileName , string site ) 
        {
            string path = site + "\\" + FileHelper.GetOnlyTheNameOnTheFileName(fullFileName, true,false);
            path = LBT_CARRYOVER_FILES_IN_CE_DEVICE_PATH + path + "done";
            return path; 
        }



    }
}
