namespace Sigma.Model.Utilities
{
    public class FilenameTransformer
    {

        // FullName
        public static string GetSiteFullName(string nameOnly)  
            {
            string fullNameOfSite = "\\ResidentFlash\\Test Data\\" + StringHelper.SafeTrimmer(nameOnly) + ".wsd";
           return fullNameOfSite;
            }

        // Name Only
        public static string AppendDbExtensionToFileName(string nameOnly)
            {
            string nameOfSite = StringHelper.SafeTrimmer(nameOnly) + ".wsd";
            return nameOfSite;
            }


    }
}
