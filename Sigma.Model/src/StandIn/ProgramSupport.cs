// Stand-in for model types and members that the program (BelnoLor) calls and no file of the
// project holds, written from their callers.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Sigma.Model.Data
{
    /// <summary>
    /// Which on-screen keyboard the input box shows: the full text keyboard or the numeric pad.
    /// </summary>
    public enum KeyboardMode
    {
        Full,
        Numeric,
    }
}

namespace Sigma.Model.Data
{
    /// <summary>
    /// General bits of a fiber result's test parameters, beside FiberTestParameters' bit 0
    /// (bNetworkLimitOnly).
    /// </summary>
    public static class GeneralParamsFlags
    {
        /// <summary>The test was started by the device itself (auto run), not from this screen.</summary>
        public const uint B_DEVICE_AUTO_RUN = 0x00000002;
    }
}

namespace Sigma.Model
{
    /// <summary>
    /// Build-wide switches and the service passwords' hashes.
    /// </summary>
    public static class GlobalConstants
    {
        /// <summary>Developer build (built with -p:DeveloperVersion=true): shows the developer tools and pages. Off in the shipped build.</summary>
#if DEVELOPER_VERSION
        public const bool BOOL_DEVELOPER_VERSION = true;
#else
        public const bool BOOL_DEVELOPER_VERSION = false;
#endif

        /// <summary>Loop recovery build: Main only deletes the loop recovery flag file and exits.</summary>
        public const bool LOOP_RECOVERY_ENABLED = false;

        // The code holds no value for the lab / factory calibration passwords. The hashes are
        // left empty: a hash of any input is never empty, so no password is accepted.
        public const string LAB_PASSWORD_HASH_SALT = "";
        public const string LAB_PASSWORD_SHA1HASH = "";
        public const string FACTORY_CALIB_PASSWD_HASH = "";
    }
}

namespace Sigma.Model.Unmanaged
{
    /// <summary>
    /// The unit's RAM: its division between program memory and the object store (file system in
    /// RAM), and its use.
    /// </summary>
    public static class MemoryHelper
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct MEMORYSTATUS
        {
            public uint dwLength;
            public uint dwMemoryLoad;
            public uint dwTotalPhys;
            public uint dwAvailPhys;
            public uint dwTotalPageFile;
            public uint dwAvailPageFile;
            public uint dwTotalVirtual;
            public uint dwAvailVirtual;
        }

        private const int SYSMEM_CHANGED = 0;

        [DllImport("coredll.dll", EntryPoint = "GlobalMemoryStatus")]
        private static extern void GlobalMemoryStatus(ref MEMORYSTATUS lpBuffer);

        [DllImport("coredll.dll", EntryPoint = "GetSystemMemoryDivision")]
        private static extern bool GetSystemMemoryDivision(out uint lpdwStorePages, out uint lpdwRamPages, out uint lpdwPageSize);

        [DllImport("coredll.dll", EntryPoint = "SetSystemMemoryDivision")]
        private static extern int SetSystemMemoryDivision(uint dwStorePages);

        /// <summary>
        /// Gives programMemoryPercent percent of the RAM pages to program memory and the rest to
        /// the object store. True when the division changed at once.
        /// </summary>
        public static bool SetMemory(int programMemoryPercent)
        {
            uint storePages, ramPages, pageSize;
            if (!GetSystemMemoryDivision(out storePages, out ramPages, out pageSize))
            {
                return false;
            }
            ulong totalPages = (ulong)storePages + ramPages;
            uint newStorePages = (uint)(totalPages * (ulong)(100 - programMemoryPercent) / 100);
            return SetSystemMemoryDivision(newStorePages) == SYSMEM_CHANGED;
        }

        /// <summary>
        /// RAM division and use, one value a line (in KB), and the managed heap.
        /// </summary>
        public static string DisplayMemoryStats()
        {
            StringBuilder sb = new StringBuilder();
            uint storePages, ramPages, pageSize;
            if (GetSystemMemoryDivision(out storePages, out ramPages, out pageSize))
            {
                sb.AppendLine("Storage memory: " + (storePages * (ulong)pageSize / 1024) + " KB");
                sb.AppendLine("Program memory: " + (ramPages * (ulong)pageSize / 1024) + " KB");
            }
            MEMORYSTATUS ms = new MEMORYSTATUS();
            ms.dwLength = (uint)Marshal.SizeOf(typeof(MEMORYSTATUS));
            GlobalMemoryStatus(ref ms);
            sb.AppendLine("Memory load: " + ms.dwMemoryLoad + " %");
            sb.AppendLine("Physical: " + (ms.dwAvailPhys / 1024) + " / " + (ms.dwTotalPhys / 1024) + " KB free");
            sb.AppendLine("Virtual: " + (ms.dwAvailVirtual / 1024) + " / " + (ms.dwTotalVirtual / 1024) + " KB free");
            sb.AppendLine("Managed heap: " + (GC.GetTotalMemory(false) / 1024) + " KB");
            return sb.ToString();
        }
    }
}

namespace Sigma.Model.Labeling
{
    public static class LabelCommon
    {
        /// <summary>
        /// Short text of the label source the settings name, for the setup screens: the list
        /// (.lbt / workflow) file name, the standard template, or the kind of label.
        /// </summary>
        public static string LabelDictionary(Sigma.Model.Data.LabelSettingsData labelSettings)
        {
            switch (labelSettings.LabelingType)
            {
                case LabelingTypeE.ListBasedTesting:
                case LabelingTypeE.ZalronexTasks:
                    return labelSettings.GetFilenameOnlyWithoutExt(false);
                case LabelingTypeE.TemplateBasedLabel:
                    switch (labelSettings.StandardLabelTemplateType)
                    {
                        case StandardLabelTemplateE.TIA_606_Class_1_Horizontal: return "TIA-606-A Class 1";
                        case StandardLabelTemplateE.TIA_606_Class_2_Horizontal: return "TIA-606-A Class 2 Horizontal";
                        case StandardLabelTemplateE.TIA_606_Class_2_Backbone: return "TIA-606-A Class 2 Backbone";
                        case StandardLabelTemplateE.TIA_606_Class_3_Backbone: return "TIA-606-A Class 3";
                        default: return "Template Label";
                    }
                case LabelingTypeE.FreeformBasedLabel:
                    return "Free Form";
                case LabelingTypeE.None:
                    return "None";
                default:
                    return "Simple Label";
            }
        }
    }
}

namespace Sigma.Model.Labeling
{
    /// <summary>
    /// Input rules of the simple label (a fixed text followed by a counter).
    /// </summary>
    public static class SimpleLabelRules
    {
        /// <summary>
        /// Longest fixed text: with the counter's up to 5 digits the label stays within the 70
        /// characters a saved label takes.
        /// </summary>
        public const int MAX_LABEL_NAME_LENGTH = 65;

        /// <summary>
        /// The counter value typed: digits only, 0 to Int16.MaxValue; null for anything else.
        /// </summary>
        public static Int16? ConvertNumericStringToInt(string s)
        {
            Int16 val;
            if (Int16.TryParse(s, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out val))
            {
                return val;
            }
            return null;
        }

        /// <summary>
        /// The fixed text typed, trimmed and cut to MAX_LABEL_NAME_LENGTH.
        /// </summary>
        public static string ResizeInputLabelString(string s)
        {
            return Sigma.Model.Utilities.StringHelper.Substring(Sigma.Model.Utilities.StringHelper.SafeTrimmer(s), MAX_LABEL_NAME_LENGTH);
        }
    }
}

namespace Sigma.Model.Localization
{
    /// <summary>
    /// Offsets of the special texts from LanguageKey.K_NEWAJ4_SPECIAL_BASE: base plus offset is
    /// the LanguageKey of the same name.
    /// </summary>
    public enum LanguageOffsetForSpecial
    {
        THIS_RESULT_NAME_ALREADY_EXIST = LanguageKey.THIS_RESULT_NAME_ALREADY_EXIST - LanguageKey.K_NEWAJ4_SPECIAL_BASE,
        THIS_OPTION_IS_NOT_AVAILABLE_WHEN = LanguageKey.THIS_OPTION_IS_NOT_AVAILABLE_WHEN - LanguageKey.K_NEWAJ4_SPECIAL_BASE,
        N_WAIT_DISPLAY_LOADING_RESULTS = LanguageKey.N_WAIT_DISPLAY_LOADING_RESULTS - LanguageKey.K_NEWAJ4_SPECIAL_BASE,
        N_WAIT_DISPLAY_LOADING_DATA = LanguageKey.N_WAIT_DISPLAY_LOADING_DATA - LanguageKey.K_NEWAJ4_SPECIAL_BASE,
        NO_DATA_FOUND = LanguageKey.NO_DATA_FOUND - LanguageKey.K_NEWAJ4_SPECIAL_BASE,
        DELETE_CHECKED_ITEMS_QUESTION = LanguageKey.DELETE_CHECKED_ITEMS_QUESTION - LanguageKey.K_NEWAJ4_SPECIAL_BASE,
    }
}
