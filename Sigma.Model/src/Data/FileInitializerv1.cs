/*
 * Runs one-time work after an upgrade. While UPGRADED.TXT exists, it creates the restore-factory,
 * WiFi dongle, EULA and limit flag files and deletes the saved .bin data and its backup.
 * UPGRADED.TXT is deleted last, so an interrupted run repeats on the next call.
 */
using System.IO;
using Sigma.Model.Utilities;

namespace Sigma.Model.Data
{
    public class FileInitializerv1 : IFileInitializer
    {
        public void GenerateInitializedFilesIfNeeded()
        {
            if (File.Exists(@"\ResidentFlash2\Sigma\UPGRADED.TXT"))
            {
                FileHelper.CreateDummyFile(@"\ResidentFlash2\Sigma\RESTOREFACTORYFLAG.TXT");
                FileHelper.CreateDummyFile(@"\ResidentFlash2\Sigma\FILE_WIFI_DONGLE_FLAG.TXT");
                FileHelper.CreateDummyFile(@"\ResidentFlash2\Sigma\EULA_FILE_FLAG.TXT");
                FileHelper.CreateDummyFile(@"\ResidentFlash2\Sigma\LIMIT_FLAG.TXT");
                FileHelper.DeleteUnconditional(@"\ResidentFlash2\Sigma\OrioleSavedData.bin");
                FileHelper.DeleteUnconditional(@"\ResidentFlash2\Sigma\OrioleSavedData.binprotobackup");
                FileHelper.DeleteUnconditional(@"\ResidentFlash2\Sigma\UPGRADED.TXT");
            }
        }
    }
}
