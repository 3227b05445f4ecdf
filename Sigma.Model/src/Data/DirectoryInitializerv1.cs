/*
 * Supplies a fixed, ordered list of device data directories and prepares them on disk through
 * DirectoryHelper. InitDirectories creates only the directories that are missing.
 * RecreateDirectories calls the unconditional recreate for every entry, in the same order as
 * GetDirectories returns them.
 */
namespace Sigma.Model.Data
{
    using Utilities;

    public class DirectoryInitializerv1 : IDirectoryInitializers
    {

        public string[] GetDirectories()
        {
            return new string[]
            {
                "\\ResidentFlash\\Test Data\\",
                "\\ResidentFlash2\\SigmaData\\",
                "\\ResidentFlash2\\SigmaData\\CustomCopperLimit\\",
                "\\ResidentFlash2\\SigmaData\\Label List\\",
                "\\ResidentFlash2\\Sigma\\Label List\\",
                "\\ResidentFlash2\\SigmaData\\OrioleConfJson\\",
                "\\ResidentFlash2\\SigmaData\\OrioleLBT\\"
            };
        }

        public void InitDirectories()
        {
            string[] arrDir = GetDirectories();
            foreach(string dir in arrDir)
            {
                DirectoryHelper.CreateDirectoryIfNotExistOnly(dir);
            }
        }

        public void RecreateDirectories()
        {
            string[] arrDir = GetDirectories();
            foreach (string dir in arrDir)
            {
                DirectoryHelper.ReCreateDirectoryUnconditional(dir);
            }
        }
    }
}
