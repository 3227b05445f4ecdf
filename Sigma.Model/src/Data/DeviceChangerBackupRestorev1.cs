/*
 * Swaps which set of live `.bin` settings files sits in the `\ResidentFlash2\Sigma\` folder,
 * keeping the other set in a Local or Remote backup folder. The constructor must run first so that
 * both backup folders exist. `PerformSwitchOperation` then empties one backup folder, moves the
 * live files into it, and copies the other folder's files in as the new live set.
 */
using System;
using System.IO;
using System.Threading;
using Sigma.Model.Utilities;

namespace Sigma.Model.Data
{
    public class DeviceChangerBackupRestorev1 : IDeviceChanger
        {

        public DeviceChangerBackupRestorev1()
            {
            string localPath = "\\ResidentFlash2\\Sigma\\TestSettingBackup\\Local\\";
            string remotePath = "\\ResidentFlash2\\Sigma\\TestSettingBackup\\Remote\\";
            DirectoryHelper.CreateDirectoryIfNotExistOnly(localPath);
            DirectoryHelper.CreateDirectoryIfNotExistOnly(remotePath);
            }

        public void PerformSwitchOperation(Boolean isLocal)
            {
            string backupPath, restorePath;
            // With isLocal true, the live files are saved into Local and replaced by the Remote
            // set; with false, the other way round.
            if (isLocal)
                {
                backupPath =  "\\ResidentFlash2\\Sigma\\TestSettingBackup\\Local\\";
                restorePath = "\\ResidentFlash2\\Sigma\\TestSettingBackup\\Remote\\";
                }
            else
                {
                backupPath = "\\ResidentFlash2\\Sigma\\TestSettingBackup\\Remote\\";
                restorePath = "\\ResidentFlash2\\Sigma\\TestSettingBackup\\Local\\";
                }

            // first  flash remote
            DirectoryHelper.DeleteDirectoryUnconditional(backupPath);
            // The folder is wiped and recreated so it ends up holding only the set being moved in
            // now, with no leftovers from an earlier switch.
            DirectoryHelper.CreateDirectoryIfNotExistOnly(backupPath);

            string[] fileList;
            foreach (string extension in new string[] { "*.bin" })
                {
                fileList = Directory.GetFiles("\\ResidentFlash2\\Sigma\\", extension);
                foreach (string fileName in fileList)
                    {
                    // Copy first, then delete, so each live file exists in the backup folder
                    // before it leaves the live folder.
                    FileHelper.CopyFile(fileName, backupPath);
                    FileHelper.DeleteUnconditional(fileName);
                    }
                }

            // Runs only after the live `.bin` files are gone, so the restored set cannot mix with
            // the old one.
            FileHelper.CopyAllFilesFromDirectoryToAnotherDirectory(restorePath, "\\ResidentFlash2\\Sigma\\");

            Thread.Sleep(200);
            }


        }
}
