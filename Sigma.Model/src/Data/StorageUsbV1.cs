/*
 * Scans a USB drive mounted at "\Hard Disk" and copies label, custom limit and license files from
 * it into resident flash. GetUsbDataStorageInfo does the scan and caches the result in one
 * UsbStorageDataInfo per instance. Each copy method forces a fresh scan first and copies only when
 * that scan found matching files. A static flag shared by all instances marks a scan in progress,
 * so a scan started while another is running returns an info object with every flag false. The
 * copper or fiber subtype, chosen once in the constructor, supplies the two custom limit folders.
 */
using System;
using System.IO;
using Sigma.Model.Unmanaged;
using Sigma.Model.Utilities;

namespace Sigma.Model.Data
{
    /// <summary>
    /// UsbStorageDataInfo
    /// </summary>
    public class UsbStorageDataInfo
    {
        /// <summary>
        /// Every flag starts false and every array starts null. The scan sets an array only when at
        /// least one matching file exists, and sets the matching flag at the same time.
        /// </summary>
        public bool usbExist = false;
        public bool configFileFound = false;
        public bool firmwarefileFound = false;
        public bool lbtFilesFound = false;
        public string[] lbtFiles = null;
        public string[] customLimitFiles = null;
        public string[] LicenseFiles = null;
        public bool customLimitsFilesFound = false;
        public bool LicenseFilesFound = false;
        public DriveInfoDataInMB driveDataInfoInMb = null;
        public string VersionTrimmedString = String.Empty;
    }
    
    /// <summary>
    /// UsbStorageV1
    /// </summary>
    public class UsbStorageV1 : IUsbStorage
    {
        /// <summary>
        /// Cache of the last scan; each refresh replaces it with a new object rather than updating
        /// it.
        /// </summary>
        private UsbStorageDataInfo mUsbStorageDataInfo;
        /// <summary>
        /// Static, so it is shared by every instance. GetUsbDataStorageInfo sets it for the length
        /// of a scan, and its finally block clears it.
        /// </summary>
        public static volatile bool mBoolbDataInProgress = false;
        private readonly ABaseUsbStorageSubType mABaseUsbStorageSubType;
        public UsbStorageV1(UnitInfoOnBootUp unitInfo)
        {
        	// Copper selects the copper folders; any other unit type selects the fiber folders.
        	if (unitInfo == UnitInfoOnBootUp.Copper)
        	{
        		mABaseUsbStorageSubType = new UsbStorageCopper();
        	}
        	else
        	{
        		mABaseUsbStorageSubType = new UsbStorageFiber();
        	}
        	
            // Scans once at construction, so the cache is filled before any other call.
            GetUsbDataStorageInfo(true);
        }

        public bool CopyLbtFilesToDevice(string fileNameOnly)
        {
            // Rescans first so the copy sees the drive as it is now. If the scan is skipped
            // because another scan is running, the found flag is false and the method returns
            // false without copying.
            ResetUsbDataStorageInfo();
            if(mUsbStorageDataInfo.lbtFilesFound)
            {
                // Passes the requested file name, the scanned .lbt paths and the target folder to
                // FileHelper.CopyFile, and returns its result.
                return FileHelper.CopyFile(fileNameOnly, mUsbStorageDataInfo.lbtFiles, "\\ResidentFlash2\\SigmaData\\Label List\\");
            }
            return false;
        }

        public bool CopyCustomLimitFilesToDevice(string fileNameOnly)
        {
            ResetUsbDataStorageInfo();
            if (mUsbStorageDataInfo.customLimitsFilesFound)
            {
                // The destination depends on the subtype, because copper and fiber limits go to
                // different resident flash folders.
                return FileHelper.CopyFile(fileNameOnly, mUsbStorageDataInfo.customLimitFiles, mABaseUsbStorageSubType.GetResidentFlashCustomLimitPath());
            }
            return false;
        }

        public bool CopyLicenseFilesToDevice(string fileNameOnly)
        {
            ResetUsbDataStorageInfo();
            if (mUsbStorageDataInfo.LicenseFilesFound)
            {
                // License key files go to the same folder whatever the unit type.
                return FileHelper.CopyFile(fileNameOnly, mUsbStorageDataInfo.LicenseFiles, "\\ResidentFlash3\\Features\\");
            }
            return false;
        }

        /// <summary>
        /// ResetUsbDataStorageInfo
        /// </summary>
        private void ResetUsbDataStorageInfo()
        {
            GetUsbDataStorageInfo(true);
        }

        /// <summary>
        /// GetUsbDataStorageInfo
        /// </summary>
        /// <param name="refresh"></param>
        /// <returns></returns>
        public UsbStorageDataInfo GetUsbDataStorageInfo(bool refresh)
        {
            // With refresh false, a cached result is returned as it is, even if it was filled in
            // while the drive was absent.
            if (refresh)
            {
                mUsbStorageDataInfo = null;
            }
            if (mUsbStorageDataInfo != null)
            {
                return mUsbStorageDataInfo;
            }

            // The new object is cached before it is filled. A call without refresh made during the
            // scan therefore gets this same object while its fields are still being set.
            UsbStorageDataInfo usbStorage = new UsbStorageDataInfo();
            mUsbStorageDataInfo = usbStorage;

            // When another scan is running, the body is skipped. The empty object, with all flags
            // false, is returned and stays cached until the next refresh.
            if ( !mBoolbDataInProgress)
            {
                mBoolbDataInProgress = true;
                try
                {
                    DriveInfoDataInMB driveInfo = this.getUsbStorageSizes();
                    // With no drive, this early return still runs the finally block, so the flag
                    // is cleared and usbExist stays false.
                    if (driveInfo == null)
                    {
                        return usbStorage;
                    }
                    usbStorage.usbExist = true;
                    usbStorage.driveDataInfoInMb = driveInfo;
                    
                    // Assumed present here, then cleared below if neither config path exists.
                    usbStorage.configFileFound = true;
                                      
                    string fCustomLimitPath = mABaseUsbStorageSubType.GetUsbCustomLimitPath();
					string fLicenseDir = "\\Hard Disk\\Features\\";
                                      
                    string fUpgInitFile = "\\Hard Disk\\RXpert\\config.ini";
                    
                    // Looks first under RXpert, then at the root of the drive.
                    if(!File.Exists(fUpgInitFile))
                    {
	                    fUpgInitFile = "\\Hard Disk\\config.ini";

                    	if(!File.Exists(fUpgInitFile))
	                    {
                        	usbStorage.configFileFound = false;
	                    }
                    }
                    
                    if (usbStorage.configFileFound)
                    {
                        //read the config.ini file to inspect the path of the firmware
                        using (StreamReader sr = File.OpenText(fUpgInitFile))
                        {
                            // Only the first line is read, and it is taken as the firmware path.
                            // The flag is set when a file exists at that path; File.Exists returns
                            // false for an empty or invalid path instead of throwing.
                            string fFw = StringHelper.SafeTrimmer(sr.ReadLine());
                            if(File.Exists(fFw))
                            {
                                usbStorage.firmwarefileFound = true;
                            }
                        }
                    }
                                        
                    // Without this log, VersionTrimmedString stays empty.
                    if (File.Exists("\\Hard Disk\\RXPert\\Upgrade\\version_log.txt"))
                    {
                        using (StreamReader sr = File.OpenText("\\Hard Disk\\RXPert\\Upgrade\\version_log.txt"))
                        {
                            string fLine = StringHelper.SafeTrimmer(sr.ReadLine());
                            string[] fSplitted = StringHelper.SafeSplitter(fLine, new char[] { '_' });
                            // The first line is split on underscores, and the shown text is part 2
                            // then part 1. For example, "A_B_C" gives "C  B". A line with fewer
                            // than three parts leaves the text empty.
                            if (fSplitted.Length >= 3)
                            {
                                usbStorage.VersionTrimmedString = fSplitted[2] + "  " + fSplitted[1];
                            }
                        }
                    }
                    
                    usbStorage.lbtFilesFound = false;
                    if (Directory.Exists("\\Hard Disk\\Label List\\"))
                    {
                        // Directory.GetFiles with a pattern lists only the top folder, not its
                        // subfolders.
                        string[] lbtFiles = Directory.GetFiles("\\Hard Disk\\Label List\\", "*.lbt");
                        if(lbtFiles.Length > 0)
                        {
                            usbStorage.lbtFiles = lbtFiles;
                            usbStorage.lbtFilesFound = true;
                        }
                    }

                    usbStorage.customLimitsFilesFound = false;
                    if(Directory.Exists(fCustomLimitPath))
                    {
                        // The source folder comes from the subtype: CustomLimits for copper,
                        // FiberCustomLimits for fiber.
                        string[] customLimitFiles = Directory.GetFiles(fCustomLimitPath, "*.csv");
                        if (customLimitFiles.Length > 0)
                        {
                            usbStorage.customLimitFiles = customLimitFiles;
                            usbStorage.customLimitsFilesFound = true;
                        }

                    }
                    usbStorage.LicenseFilesFound = false;
                    if (Directory.Exists(fLicenseDir))
                    {
                        string[] fLicenseFile = Directory.GetFiles(fLicenseDir, "*.key");
                        if (fLicenseFile.Length > 0)
                        {
                            usbStorage.LicenseFiles = fLicenseFile;
                            usbStorage.LicenseFilesFound = true;
                        }

                    }
                }
                finally
                {
                    // Runs on every exit path, including the early return and exceptions from file
                    // reads, so a failed scan does not block later scans.
                    mBoolbDataInProgress = false;
                }
            }

            return usbStorage;
        }

        #region private_methods
        /// <summary>
        ///     getUsbStorageSizes
        /// </summary>
        /// <returns></returns>
        private DriveInfoDataInMB getUsbStorageSizes()
        {
            DirectoryInfo dirInfo = new DirectoryInfo("\\Hard Disk");
            // Counts as a USB drive when "\Hard Disk" exists. Windows CE marks the mounted stick with
            // the Temporary attribute, which no other file system (Mono on Linux here) ever reports.
            if (dirInfo.Exists)
            {
                //Description: We must use the default path of USB storage, other string may cause this to fail
                //the correct string is "\Hard Disk".
                DriveInfoDataInBytes driveInfo = DriveInfoHelper.DriveFreeBytes("\\Hard Disk");
                // A null result from DriveInfoHelper counts as no drive.
                if (driveInfo != null)
                {
                    return DriveInfoHelper.ConvertDriveInfoDataInBytesToMB(driveInfo);
                }
            }
            // Null here, whether the folder is missing or its sizes could not be read, makes
            // GetUsbDataStorageInfo report no drive.
            return null;
        }
        #endregion private methods
    }
    
    
    /// <summary>
    /// Supplies the pair of custom limit folders for one unit type: the folder to read on the USB
    /// drive and the resident flash folder to copy into.
    /// </summary>
    abstract class ABaseUsbStorageSubType
    {
        public abstract string GetResidentFlashCustomLimitPath();
        
        public abstract string GetUsbCustomLimitPath();
    }
    
    class UsbStorageCopper: ABaseUsbStorageSubType
    {
        public override string GetResidentFlashCustomLimitPath()
        {
            return "\\ResidentFlash2\\SigmaData\\CustomCopperLimit\\";

        }
        
        public override string GetUsbCustomLimitPath()
        {
            return "\\Hard Disk\\CustomLimits\\";
        }
        
    }
    
    
    class UsbStorageFiber:ABaseUsbStorageSubType
    {
        public override string GetResidentFlashCustomLimitPath()
        {
            return "\\ResidentFlash2\\Sigma\\CSVFiles\\NetworkLimits\\CustomLimits\\";

        }
        
        public override string GetUsbCustomLimitPath()
        {
            return "\\Hard Disk\\FiberCustomLimits\\";
        }
        
    }
}
