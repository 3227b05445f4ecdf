/*
 * Provides factory reset. Factory_RestoreFactorySettings returns a new RestoreFactorySettingv1 on
 * every access. Its RestoreFactorySettings deletes saved .bin data and the label list folder
 * contents, then reboots the device from a pool thread. DeletionsIfFirstUpgrade acts only while
 * RESTOREFACTORYFLAG.TXT exists: it removes the listed leftovers and then the flag itself, so it
 * runs once per flag.
 */
using System;
using System.Collections.Generic;
using Sigma.Model.Mediator;
using Sigma.Model.Utilities;
using System.IO;
using Sigma.Model.Data;
using System.Threading;

namespace Sigma.Model
{
    public class Factory_RestoreFactorySettings
    {
        public static IRestoreFactorySetting DefaultFactorySetting
        {
            get
            {
                return new RestoreFactorySettingv1();
            }
        }
    }

    public class RestoreFactorySettingv1 : IRestoreFactorySetting
    {
        public void RestoreFactorySettings(SigmaModelMediatorFacade aFacade)
        {
            // On a local unit the database connection is closed before any files are deleted.
            bool isLocal = aFacade.UnitInfo.IsLocal();
            if (isLocal)
            {
                aFacade.Db.closeAndDiposeDbConnection();
            }

            string[] Files;
            // The pattern *.bin* also matches names that continue after .bin, such as the
            // .binprotobackup copies.
            Files= Directory.GetFiles(@"\ResidentFlash2\Sigma\", @"*.bin*");
            List<string> rFilesToDelete = new List<string>();
            rFilesToDelete.AddRange(Files);
            foreach (String item in rFilesToDelete)
            {
	            FileHelper.DeleteUnconditional(item);
            }

            FileHelper.DeleteAllFilesInDir(@"\ResidentFlash2\Sigma\Label List\");

            {
                // The reboot runs on a pool thread after a 100 ms sleep, so this method returns to
                // its caller before the device goes down.
                DelegateVoidReturnVoidParam t = delegate
                {
                    Thread.Sleep(100);
                    aFacade.DalrovoFacade.Common.RebootDevice();	
                };
                ThreadPoolHelper.StaticStart(t);
            }
        }

        public bool DeletionsIfFirstUpgrade()
        {//We are doing this because our Epta files are in a .cab(or cab-like) "setup.dll" format, and when we upgrade, Epta will update the files that changed but not delete the files removed	
            if(File.Exists(@"\ResidentFlash2\Sigma\RESTOREFACTORYFLAG.TXT"))
            {	
	            //Delete .binFile	
	            { string[] toDelete = {	@"\ResidentFlash2\Sigma\OrioleSavedData.bin",		
						            };
	            foreach (string itemToDelete in toDelete)
            	    FileHelper.DeleteUnconditional(itemToDelete);
	            }						

	            //Delete Directories	
	            { string[] toDelete = {	
						            };
	            foreach (string itemToDelete in toDelete)
            	    DirectoryHelper.DeleteDirectoryUnconditional(itemToDelete);
	            }
        	
	            //Delete the dummy file RESTOREFACTORYFLAG.TXT	
	            FileHelper.DeleteUnconditional(@"\ResidentFlash2\Sigma\RESTOREFACTORYFLAG.TXT");

                // Returns true only when the flag existed and the deletions ran. The flag is
                // deleted last, so an interrupted run repeats on the next check.
                return true;
            }
            return false;
        }
    }
}
