/*
 * Holds relative Windows-style paths for calibration CSVs, device info and manufacturing verify
 * data. Directory constants end with a backslash, so a file name can be appended directly. File
 * constants spell out their full directory text instead of building on the directory constants, so
 * renaming a folder means editing every matching line.
 */
namespace VELTELIX.Calibration.Model
{
    internal static class WXFilePaths
    {
        public const string CALIDATA = "ResidentFlash3\\CaliData\\";
        public const string DEVICE_CONFIG_DAT = "ResidentFlash3\\DeviceInfo\\DeviceConfig.dat";
        public const string DEVICE_INFO = "ResidentFlash3\\DeviceInfo\\";
        public const string DIRECT_CSV = "ResidentFlash3\\CaliData\\Direct.csv";
        public const string FREQRESP_CSV = "ResidentFlash3\\CaliData\\FreqResp.csv";
        public const string LENGTH_MATCH_CSV = "ResidentFlash3\\CaliData\\LengthMatch.csv";
        public const string MATCH_CSV = "ResidentFlash3\\CaliData\\Match.csv";
        /// <summary>
        /// The four MCV files sit under MfgCaliVerifyData, apart from the CaliData files.
        /// </summary>
        public const string MCV_LOAD_CSV = "ResidentFlash3\\MfgCaliVerifyData\\MCV_Load.csv";
        public const string MCV_OPEN_CSV = "ResidentFlash3\\MfgCaliVerifyData\\MCV_Open.csv";
        public const string MCV_RNEXT_CSV = "ResidentFlash3\\MfgCaliVerifyData\\MCV_RNEXT.csv";
        public const string MCV_SHORT_CSV = "ResidentFlash3\\MfgCaliVerifyData\\MCV_Short.csv";
        public const string MFG_VERIFY_DATA = "ResidentFlash3\\MfgCaliVerifyData\\";
        /// <summary>
        /// Every other constant here begins with exactly this text.
        /// </summary>
        public const string RESIDENTFLASH3 = "ResidentFlash3\\";
        public const string RNEXT_CSV = "ResidentFlash3\\CaliData\\RNEXT.csv";
        public const string THRU_CSV = "ResidentFlash3\\CaliData\\Thru.csv";
    }
}
