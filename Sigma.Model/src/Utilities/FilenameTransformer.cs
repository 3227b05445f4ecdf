/*
 * Builds site file names by trimming the given name and appending the `.wsd` extension.
 */
namespace Sigma.Model.Utilities
{
    public class FilenameTransformer
    {

        // FullName
        public static string GetSiteFullName(string nameOnly)  
            {
            // Gives the full path of the site file inside the `Test Data` folder.
            return "\\ResidentFlash\\Test Data\\" + StringHelper.SafeTrimmer(nameOnly) + ".wsd";
            }

        // Name Only
        public static string AppendDbExtensionToFileName(string nameOnly)
            {
            return StringHelper.SafeTrimmer(nameOnly) + ".wsd";
            }


    }
}
