/*
 * Declares managed entry points into one native library on the device, each bound by an explicit
 * EntryPoint name. Most entry points return a SynelorError status code and never throw on a
 * non-success code, which leaves the checks to the caller. Others return void, bool, a brightness
 * level or a talkset state directly. The library is loaded from an absolute path when one of these
 * methods is first called, so a missing file surfaces only then, as an exception. Two plain static
 * methods at the end forward to the record-list imports.
 */
using System;
using System.Runtime.InteropServices;

namespace VELTELIX.Calibration.Model
{
    /// <summary>
    /// Holds only static extern declarations and two forwarding helpers; it keeps no state, so
    /// creating instances gains nothing.
    /// </summary>
    public class DalrovoWarePinvoke
    {
        /// <summary>
        /// EntryPoint names the export explicitly, so the managed method name can change without
        /// breaking the binding; the doubled backslashes are C# escapes for single backslashes in
        /// the path.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll",EntryPoint = "SwitchOffBackLight")]
        public static extern void SwitchOffBackLight();

        [System.Runtime.InteropServices.DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "SwitchOnBackLight")]
        public static extern void SwitchOnBackLight();

        /// <summary>
        /// The LED is chosen by a plain int with no range check on the managed side, so which
        /// values are valid is decided by the native function.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "TurnOnTouchButtonLED")]
        public static extern void TurnOnTouchButtonLED(int num);
        
        [System.Runtime.InteropServices.DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "TouchScreenCalibration")]
        public static extern SynelorError TouchScreenCalibration();

        /// <summary>
        /// The enum argument crosses as its underlying integer value, and the out parameter lets
        /// the native code fill a PowerStatus that the caller need not initialize.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "getBatteryRemainingCapacity")]
        public static extern SynelorError getBatteryRemainingCapacity(SYNELOR_DeviceType devType, out PowerStatus powerStatus);

        [System.Runtime.InteropServices.DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "infoSleepInterval")]
        public static extern SynelorError infoSleepInterval(int iSleepIntervalMinutes);

        [System.Runtime.InteropServices.DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "infoAutoPowerOff")]
        public static extern SynelorError infoAutoPowerOff(int iAutoPowerOffIntervalMinutes);

        [System.Runtime.InteropServices.DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "PsiStartUpgrade")]
        public static extern SynelorError PsiStartUpgrade();

        /// <summary>
        /// Passing by ref sends the address of the caller's int, so the native side can read the
        /// incoming value and overwrite it.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "Init")]
        public static extern SynelorError Init(ref int val);

        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "VaakyaBootupComplete")]
        public static extern SynelorError VaakyaBootupComplete();

        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "initDalrovoCopperTestApp")]
        public static extern SynelorError initDalrovoCopperTestApp();
        
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "exitDalrovoCopperTestApp")]
        public static extern SynelorError exitDalrovoCopperTestApp();
        
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "exitDalrovoCopper")]
        public static extern SynelorError exitDalrovoCopper();
        
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "VaakyaRebootDevice")]
        public static extern void VaakyaRebootDevice();
        
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "powerOff")]
        public static extern void powerOff();

        /// <summary>
        /// The plug is passed as its CopperCalPlug integer value.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "performCopperCalibration")]
        public static extern SynelorError performCopperCalibration(CopperCalPlug CalPlug);

        /// <summary>
        /// The flag is declared as int rather than bool, so callers pass an integer;
        /// enableTouchClick is declared the same way.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "enableSpeaker")]
        public static extern SynelorError enableSpeaker(int bEnable);
        
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "enableTouchClick")]
        public static extern SynelorError enableTouchClick(int bEnable);
       
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "EnableVoicePrompt")]
        public static extern SynelorError EnableVoicePrompt();
       
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "DisableVoicePrompt")]
        public static extern SynelorError DisableVoicePrompt();
        /// <summary>
        /// Declared as uint, so a negative step count cannot be passed from managed code.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "setHeadsetVolume")]
        public static extern SynelorError setHeadsetVolume(uint volumeSteps);
        /// <summary>
        /// Returns the talkset state instead of a status code, so this call has no return value for
        /// reporting failure.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "ToggleTalkSetButton")]
        public static extern TalksetStates ToggleTalkSetButton();
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "performCopperAutotest")]
        public static extern SynelorError performCopperAutotest();
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "performRemoteCopperAutotest_FarEndMode")]
        public static extern SynelorError performRemoteCopperAutotest_FarEndMode();
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "performRemoteCopperAutotest")]
        public static extern SynelorError performRemoteCopperAutotest();
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "stopCopperAutotest")]
        public static extern SynelorError stopCopperAutotest();
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "requestSummaryData")]
        public static extern SynelorError requestSummaryData();
        
        /// <summary>
        /// The length goes in as a float and the learned value comes back through the ref int,
        /// while the return value carries only the status.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "Tools_LearnNVP")]
        public static extern SynelorError Tools_LearnNVP(float length, ref int iNVP);    
        
        /// <summary>
        /// The native side receives only a pointer to the array's first byte, so the element count
        /// travels in length and must not exceed pData.Length.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "sendSigmaCommMsg")]
        public static extern SynelorError sendSigmaCommMsg(byte[] pData, UInt32 length);
        /// <summary>
        /// Returns a raw pointer plus a byte count instead of a managed array, so the caller copies
        /// the bytes out itself, for example with Marshal.Copy into a byte[length]. The bool return
        /// is marshaled as a 4-byte Win32 BOOL by default.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "getSigmaCommMsg")]
        public static extern bool getSigmaCommMsg(out IntPtr pData, out UInt32 length);
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "flushSigmaCommMsg")]
        public static extern SynelorError flushSigmaCommMsg();
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "requestDataRecordList")]
        public static extern SynelorError requestDataRecordList();
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "requestDataRecordListReady")]
        public static extern SynelorError requestDataRecordListReady();
        
        /// <summary>
        /// SetLastError = true makes the runtime save the native last-error code after the call,
        /// where Marshal.GetLastWin32Error can read it; only the imports that carry this flag do
        /// so.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "loadCopperLimit", SetLastError = true)]
        public static extern SynelorError loadCopperLimit(byte[] strVal);
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "getEventID")]
        public static extern bool getEventID(out Int32 buffer);

        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "Tools_Length_Delay")]
        public static extern SynelorError Tools_Length_Delay(int nvp);

        /// <summary>
        /// Each of these getters hands back a raw IntPtr into unmanaged memory, which must be
        /// marshaled, for example with Marshal.PtrToStructure, before managed code can read it.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "getTestSettingsMem",SetLastError = true)]
        public static extern SynelorError getTestSettingsMem(out IntPtr ptr);
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "getTestResultsMem",SetLastError = true)]
        public static extern SynelorError getTestResultsMem(out IntPtr ptr);
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "getDeviceInfoMem", SetLastError = true)]
        public static extern SynelorError getDeviceInfoMem(out IntPtr ptr);

        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "getWiremapGUIdataMem", SetLastError = true)]
        public static extern SynelorError getWiremapGUIdataMem(out IntPtr ptr);

        /// <summary>
        /// Takes an image pointer, twelve byte arrays each declared with SizeConst = 20, and an int
        /// flag. Byte arrays are blittable, so each is pinned and passed as a bare pointer, and no
        /// length goes with it.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "getWireMapBmpSigma", SetLastError = true)]
        public static extern bool getWireMapBmpSigma(IntPtr img_ptr,
        [MarshalAs(UnmanagedType.LPArray, SizeConst=20)]
        byte[] wmap1,
        [MarshalAs(UnmanagedType.LPArray, SizeConst=20)]
        byte[] wmap2,
        [MarshalAs(UnmanagedType.LPArray, SizeConst=20)]
        byte[] wmap3,
        [MarshalAs(UnmanagedType.LPArray, SizeConst=20)]
        byte[] wmap4,
        [MarshalAs(UnmanagedType.LPArray, SizeConst=20)]
        byte[] wmap5,
        [MarshalAs(UnmanagedType.LPArray, SizeConst=20)]
        byte[] wmap6,
        [MarshalAs(UnmanagedType.LPArray, SizeConst=20)]
        byte[] wmap7,
        [MarshalAs(UnmanagedType.LPArray, SizeConst=20)]
        byte[] wmap8,
        [MarshalAs(UnmanagedType.LPArray, SizeConst=20)]
        byte[] wmap9,
        [MarshalAs(UnmanagedType.LPArray, SizeConst=20)]
        byte[] chPairing568B,
        [MarshalAs(UnmanagedType.LPArray, SizeConst=20)]
        byte[] chCablePairs,
        [MarshalAs(UnmanagedType.LPArray, SizeConst=20)]
        byte[] probeType,
        int bIsMeter
        );

        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "infoFarend_SaveResult", SetLastError = true)]
        public static extern SynelorError infoFarend_SaveResult();

        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "continueAutotest_localProbeWorn", SetLastError = true)]
        public static extern SynelorError continueAutotest_localProbeWorn();

        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "continueAutotest_remoteProbeWorn", SetLastError = true)]
        public static extern SynelorError continueAutotest_remoteProbeWorn();

        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "Tools_Wiremap_New", SetLastError = true)]
        public static extern SynelorError Tools_Wiremap_New(int singleTest, int startTest);

        /// <summary>
        /// Returns only a bool, so a failure carries no SynelorError code.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "resetCat6aLinkProbeCount", SetLastError = true)]
        public static extern bool resetCat6aLinkProbeCount();

        /// <summary>
        /// Neither this call nor its reverse returns anything, and nothing here records which
        /// device type is current.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "changeDeviceType_LocalToRemote", SetLastError = true)]
        public static extern void changeDeviceType_LocalToRemote();

        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "changeDeviceType_RemoteToLocal", SetLastError = true)]
        public static extern void changeDeviceType_RemoteToLocal();

        /// <summary>
        /// Returns the level directly as UInt32 rather than as a status code; setBrightness takes
        /// the same type back.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "getBrightness", SetLastError = true)]
        public static extern UInt32 getBrightness();

        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "setBrightness", SetLastError = true)]
        public static extern SynelorError setBrightness(UInt32 backlightlevel);

        /// <summary>
        /// Buffer and length are passed separately, as with sendSigmaCommMsg, because only a
        /// pointer crosses to native code.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "PrintRetailMsg", SetLastError = true)]
        public static extern void PrintRetailMsg(byte[] b, int len);

        /// <summary>
        /// Forwards to requestDataRecordList unchanged and adds no handling of its own.
        /// </summary>
        public static SynelorError requestDataRecordListRemoteCall()
        {
            return DalrovoWarePinvoke.requestDataRecordList();
        }

        /// <summary>
        /// Forwards to requestDataRecordListReady unchanged and adds no handling of its own.
        /// </summary>
        public static SynelorError requestDataRecordListReadyLocalCall()
        {
            return DalrovoWarePinvoke.requestDataRecordListReady();
        }
    }
}
