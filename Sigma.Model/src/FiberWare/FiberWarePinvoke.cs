/*
 * Exposes the native fiber test library to managed code as static extern calls. These cover
 * lifecycle and thread control, fiber and MPO autotests, set-reference and calibration, the power
 * meter and light sources, the inspection probe, message exchange, brightness and version queries.
 * The class holds no state, so all state lives inside the native library between calls. Results
 * come back in one of three ways: as return codes, through ref or out scalars and structs, or as
 * native addresses (out IntPtr) that the caller must marshal from. Native code writes to every ref
 * or out argument, so those arguments must have the size and layout the native side expects.
 */
namespace Sigma.Model.FiberWare
{
    using System;
    using System.Runtime.InteropServices;
    using Sigma.Model.Data;

    /// <summary>
    /// Thin P/Invoke layer over the device's fiber library; every entry point binds to the same
    /// absolute flash path, so moving or renaming the DLL means editing each attribute. Most calls
    /// return SynelorError, but several return int, bool or void, so callers cannot treat all results
    /// alike.
    /// </summary>
    internal sealed class FiberWarePinvoke
    {
        // Methods
        #region

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "FiberInit")]
        public static extern SynelorError FiberInit(ref int psi);

        /// <summary>
        /// initDalrovoFiber and exitDalrovoFiber are declared as a pair, as are the test-app,
        /// memory and periodic-update calls below; keep each start matched with its stop when
        /// adding callers.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "initDalrovoFiber")]
        public static extern SynelorError initDalrovoFiber();

        /// <summary>
        /// Like most declarations here, this one does not request SetLastError, so
        /// Marshal.GetLastWin32Error after it says nothing about this call; only the returned
        /// SynelorError does.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "exitDalrovoFiber")]
        public static extern SynelorError exitDalrovoFiber();

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "initFiberDalrovoPts")]
        public static extern SynelorError initFiberDalrovoPts();

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "initDalrovoFiberTestApp")]
        public static extern SynelorError initDalrovoFiberTestApp();

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "exitDalrovoFiberTestApp")]
        public static extern SynelorError exitDalrovoFiberTestApp();

        /// <summary>
        /// stopFiberThreads and resumeFiberThreads take no handle or count; whatever thread state
        /// they act on is held inside the native library, not in this class.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "stopFiberThreads")]
        public static extern SynelorError stopFiberThreads();

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "resumeFiberThreads")]
        public static extern SynelorError resumeFiberThreads();

        /// <summary>
        /// The demo ID passes through unchanged as a 32-bit int; this class puts no range on it.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "FiberAutotestDemo")]
        public static extern SynelorError FiberAutotestDemo(int nDemoID);

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "initFiberTestMemory")]
        public static extern SynelorError initFiberTestMemory();

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "freeFiberTestMemory")]
        public static extern SynelorError freeFiberTestMemory();

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "initFiberMemory")]
        public static extern SynelorError initFiberMemory();

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "freeFiberMemory")]
        public static extern SynelorError freeFiberMemory();

        /// <summary>
        /// The out IntPtr is only an address into native memory. Reading the settings means
        /// marshaling from it, for example with Marshal.PtrToStructure, and nothing in this class
        /// copies or frees that memory.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "getFiberTestSettingsMem")]
        public static extern SynelorError getFiberTestSettingsMem(out IntPtr pFiberTestSettings);

        /// <summary>
        /// As with the settings address, each read through this pointer sees the native memory as
        /// it is at that moment, not a snapshot taken when the call returned.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "getFiberTestResultsMem")]
        public static extern SynelorError getFiberTestResultsMem(out IntPtr pFiberTier1TestResults);

        /// <summary>
        /// SetLastError is requested here, so Marshal.GetLastWin32Error read right after this call
        /// reflects its Win32 error, unlike after the declarations without it.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "getDeviceInfoMem", SetLastError = true)]
        public static extern SynelorError getDeviceInfoMem(out IntPtr ptr);

        /// <summary>
        /// Returns bool rather than SynelorError; with no MarshalAs attribute the default 4-byte Win32
        /// BOOL marshaling applies, so any nonzero native value reads as true.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "getEventID")]
        public static extern bool getEventID(out int buffer);

        /// <summary>
        /// direction is a plain int here, while PerformFiberSetReference takes the CalDirection
        /// enum, so the caller must supply the integer the native side expects.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "performFiberAutotest")]
        public static extern SynelorError performFiberAutotest(int direction);

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "performFiberAutotest_FarEndMode")]
        public static extern SynelorError performFiberAutotest_FarEndMode(int direction);

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "performRemoteFiberAutotest")]
        public static extern SynelorError performRemoteFiberAutotest();

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "stopFiberAutotest")]
        public static extern SynelorError stopFiberAutotest();

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "resetFiberAutotest")]
        public static extern SynelorError resetFiberAutotest();

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "continueRemoteFiberAutotestStep2")]
        public static extern SynelorError continueRemoteFiberAutotestStep2();

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "continueRemoteFiberSetReferenceStep2")]
        public static extern SynelorError continueRemoteFiberSetReferenceStep2();

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "saveFiberCalibration")]
        public static extern SynelorError saveFiberCalibration();

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "exitFiberFactoryCalibration")]
        public static extern SynelorError exitFiberFactoryCalibration();

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "Tools_PowerMeter")]
        public static extern SynelorError Tools_PowerMeter();

        /// <summary>
        /// The NVP value goes in by value, so the native side cannot hand a changed value back.
        /// Compare Tools_Fiber_LearnNVP, which passes it by ref.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "Tools_Fiber_Length_Delay")]
        public static extern SynelorError Tools_Fiber_Length_Delay(int fNVP);

        /// <summary>
        /// Length goes one way only. fNVP is ref, so it is sent in and written back by the native
        /// call, and C# requires it to be assigned before the call.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "Tools_Fiber_LearnNVP")]
        public static extern SynelorError Tools_Fiber_LearnNVP(int Length, ref int fNVP);

        /// <summary>
        /// CalDirection crosses as its underlying integer type, so its member values must match the
        /// numbering the native function uses.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "PerformFiberSetReference")]
        public static extern SynelorError PerformFiberSetReference(CalDirection direction);

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "VaakyaHousekeepingDone")]
        public static extern SynelorError VaakyaHousekeepingDone();

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "setRefPowerFiberPowerMeterLamda1")]
        public static extern SynelorError setRefPowerFiberPowerMeterLamda1();

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "setRefPowerFiberPowerMeterLamda2")]
        public static extern SynelorError setRefPowerFiberPowerMeterLamda2();

        /// <summary>
        /// These power getters return only a SynelorError and take no out argument, so no measured
        /// value comes back through the call itself.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "getAbsoluteOpticalPowerLambda1")]
        public static extern SynelorError getAbsoluteOpticalPowerLambda1();

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "getAbsoluteOpticalPowerLambda2")]
        public static extern SynelorError getAbsoluteOpticalPowerLambda2();

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "getRelativePowerOpticalPowerLambda1")]
        public static extern SynelorError getRelativePowerOpticalPowerLambda1();

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "getRelativePowerOpticalPowerLambda2")]
        public static extern SynelorError getRelativePowerOpticalPowerLambda2();

        /// <summary>
        /// This is an int overload; a bool overload bound to the same export is declared further
        /// down. Overload resolution picks by argument type, so passing 1 and passing true reach
        /// different declarations.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "turnOnOpticaPowerLambda1")]
        public static extern SynelorError turnOnOpticaPowerLambda1(int turnOn);

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "turnOnOpticaPowerLambda2")]
        public static extern SynelorError turnOnOpticaPowerLambda2(int turnOn);

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "startPowerMeterPeriodicUpdate")]
        public static extern SynelorError startPowerMeterPeriodicUpdate();

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "stopPowerMeterPeriodicUpdate")]
        public static extern SynelorError stopPowerMeterPeriodicUpdate();

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "startVFLPeriodicUpdate")]
        public static extern SynelorError startVFLPeriodicUpdate();

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "stopVFLPeriodicUpdate")]
        public static extern SynelorError stopVFLPeriodicUpdate();

        /// <summary>
        /// This returns a raw int, not SynelorError. strVal crosses as a pointer to the array's
        /// bytes, so the caller chooses the encoding and must include any terminator the native
        /// code reads up to.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "loadFiberLimit")]
        public static extern int loadFiberLimit(byte[] strVal, int boolLimitActive);

        /// <summary>
        /// All three arguments are ref: assign them before the call and read the native results
        /// from them afterwards. float is 32-bit on both sides.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "BT_PerformFiberSetReference")]
        public static extern SynelorError BT_PerformFiberSetReference(ref int pLength, ref float pLoss1, ref float pLoss2);

        /// <summary>
        /// The return type is void, so there is no status to check. measured is passed by ref and
        /// can be read or overwritten by the native side.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "ProcessSetReferenceData")]
        public static extern void ProcessSetReferenceData(int current_config_cal, ref float measured);

        /// <summary>
        /// This returns a bare int, which this class does not interpret.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "refreshFiberProbeDetails_Wr")]
        public static extern int refreshFiberProbeDetails_Wr();

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "ReadCurrentTemp_Process")]
        public static extern void ReadCurrentTemp_Process(int current_config_cal);

        /// <summary>
        /// It takes the same ref int/float triple as BT_PerformFiberSetReference but has no return
        /// value, so only the values left in the three refs come back.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "PerformActualTest_ext")]
        public static extern void PerformActualTest_ext(ref int pLength, ref float pLoss1, ref float pLoss2);

        /// <summary>
        /// Like the fiber settings and results calls, the MPO ones hand back native addresses
        /// rather than copied structs.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "getMPOTestSettingsMem")]
        public static extern SynelorError getMPOTestSettingsMem(out IntPtr pMpoTestSettings);

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "getMPOTestResultsMem")]
        public static extern SynelorError getMPOTestResultsMem(out IntPtr pMpoTestResults);

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "SwitchToProperGui")]
        public static extern int SwitchToProperGui();

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "PerformMPOFpgaInit")]
        public static extern int PerformMPOFpgaInit();

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "PerformFiberFpgaInit")]
        public static extern int PerformFiberFpgaInit();

        /// <summary>
        /// StartMPOAutotest returns SynelorError while StopMPOAutotest and the other MPO calls
        /// return int, so code that starts and stops an MPO autotest handles two result types.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "StartMPOAutotest")]
        public static extern SynelorError StartMPOAutotest();

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "StopMPOAutotest")]
        public static extern int StopMPOAutotest();

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "PerformMPOSetReference")]
        public static extern int PerformMPOSetReference();

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "StartMPOPowerMeter")]
        public static extern int StartMPOPowerMeter();

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "StopMPOPowerMeter")]
        public static extern int StopMPOPowerMeter();

        /// <summary>
        /// The channel state crosses as a 16-bit unsigned value; GetMPOTxChannelStatus writes the
        /// same width back through its ref.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "SetMPOTxChannelStatus")]
        public static extern int SetMPOTxChannelStatus(ushort state);

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "GetMPOTxChannelStatus")]
        public static extern int GetMPOTxChannelStatus(ref ushort pState);

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "PerformMPOFiberMap")]
        public static extern int PerformMPOFiberMap();

        /// <summary>
        /// The return type is void and the flag is an int; the call reports nothing back.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "enablePolarityCheck")]
        public static extern void enablePolarityCheck(int enable);

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "getDolphinSettingsMem")]
        public static extern SynelorError getDolphinSettingsMem(out IntPtr pDolphinSettings);

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "initDolphinApplication")]
        public static extern SynelorError initDolphinApplication();

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "start_TestMode")]
        public static extern SynelorError start_TestMode();

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "start_LiveMode")]
        public static extern SynelorError start_LiveMode();

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "start_FreezeMode")]
        public static extern SynelorError start_FreezeMode();

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "stop_LiveMode")]
        public static extern SynelorError stop_LiveMode();

        /// <summary>
        /// Both flags use MarshalAs Bool, the 4-byte Win32 BOOL, whereas setMagnification,
        /// setAutoCenter and setOverlay take the same kind of flag as int.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "displayStillImage")]
        public static extern SynelorError displayStillImage(
            [MarshalAs(UnmanagedType.Bool)] bool bMagnified,
            [MarshalAs(UnmanagedType.Bool)] bool bOverlayed);

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "getTipInfo")]
        public static extern SynelorError getTipInfo(out IntPtr _tipList);

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "getProfileInfo")]
        public static extern SynelorError getProfileInfo(out IntPtr _tipName);

        /// <summary>
        /// The native side writes the InspectionProbeTestResult through a pointer, so the managed
        /// struct's layout must match the native definition field for field.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "getResultData")]
        public static extern SynelorError getResultData(out InspectionProbeTestResult pInspectionProbeResult);

        /// <summary>
        /// ref sends the caller's struct in and lets the native side change it in place; the same
        /// layout rule applies as for getResultData.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "setResultData")]
        public static extern SynelorError setResultData(ref InspectionProbeTestResult pInspectionProbeResult);

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "showResult")]
        public static extern SynelorError showResult(
            [MarshalAs(UnmanagedType.Bool)] bool bMagnified,
            [MarshalAs(UnmanagedType.Bool)] bool bOverlayed);

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "getProbeFirmwareVersion")]
        public static extern SynelorError getProbeFirmwareVersion(out IntPtr pVersion);

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "getProbeModelNumber")]
        public static extern SynelorError getProbeModelNumber(out IntPtr pModel);

        /// <summary>
        /// setTip takes raw bytes, so the caller builds the name with the encoding and terminator
        /// the native side expects. setProfile instead leaves string conversion to the runtime's
        /// default marshaling.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "setTip")]
        public static extern SynelorError setTip(Byte[] _tipName);

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "setProfile")]
        public static extern SynelorError setProfile(string _profileName);

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "setMagnification")]
        public static extern SynelorError setMagnification(int bMagnified);

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "setAutoCenter")]
        public static extern SynelorError setAutoCenter(int bCentered);

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "setOverlay")]
        public static extern SynelorError setOverlay(int bOverlayed);

        /// <summary>
        /// Both out ints are written by the call; their meanings are defined in the native library.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "getFocusStatus")]
        public static extern SynelorError getFocusStatus(out int focusHW, out int FocusQuality);

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "setCaptureButtonMode")]
        public static extern SynelorError setCaptureButtonMode(int IsTestMode);

        /// <summary>
        /// This passes the address of a single byte. A caller hands over a name buffer by passing
        /// its first element by ref; the array stays pinned for the call and its remaining bytes
        /// follow contiguously.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "LoadFont")]
        public static extern int LoadFont(ref byte fontName);

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "LightSourceTurnedON")]
        public static extern SynelorError LightSourceTurnedON();

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "LightSourceTurnedOFF")]
        public static extern SynelorError LightSourceTurnedOFF();

        /// <summary>
        /// With MarshalAs Bool this sends a 4-byte 1 or 0, the same width as the int overload bound
        /// to the same export.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "turnOnOpticaPowerLambda1")]
        public static extern SynelorError turnOnOpticaPowerLambda1([MarshalAs(UnmanagedType.Bool)] bool turnOn);

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "turnOnOpticaPowerLambda2")]
        public static extern SynelorError turnOnOpticaPowerLambda2([MarshalAs(UnmanagedType.Bool)] bool turnOn);

        /// <summary>
        /// Default bool marshaling applies here, as with getEventID: the native result is read as a
        /// 4-byte BOOL.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "EraseFiberLimits")]
        public static extern bool EraseFiberLimits();

        /// <summary>
        /// The call returns a native address plus a byte count. A caller copies length bytes from
        /// pData, for example with Marshal.Copy, to obtain the message.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "getSigmaCommMsg")]
        public static extern bool getSigmaCommMsg(out IntPtr pData, out uint length);

        /// <summary>
        /// length is passed separately from the array and is not checked against pData.Length here,
        /// so it must not exceed the array size.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "sendSigmaCommMsg")]
        public static extern SynelorError sendSigmaCommMsg(Byte[] pData, uint length);

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "flushSigmaCommMsg")]
        public static extern SynelorError flushSigmaCommMsg();

        /// <summary>
        /// The return type is void, so the switch gives no status back; the same holds for the
        /// opposite switch.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "changeDeviceType_LocalToRemote")]
        public static extern void changeDeviceType_LocalToRemote();

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "changeDeviceType_RemoteToLocal")]
        public static extern void changeDeviceType_RemoteToLocal();

        /// <summary>
        /// The level comes back directly as UInt32 rather than as an error code, so this read has
        /// no way to signal failure; setBrightness takes the same type.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "getBrightness")]
        public static extern UInt32 getBrightness();
        
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "setBrightness")]
        public static extern SynelorError setBrightness(UInt32 backlightlevel);

        /// <summary>
        /// Both the bytes and their count come from the caller, so len must not exceed b.Length.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "PrintRetailMsg")]
        public static extern void PrintRetailMsg(byte[] b, int len);

        /// <summary>
        /// path is marshaled explicitly as a UTF-16 string (LPWStr). ptr and num are written by the
        /// native side, and with SetLastError a false result can be followed by
        /// Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "readLicenseKeysFromFolder", SetLastError = true)]
        public static extern bool readLicenseKeysFromFolder([MarshalAs(UnmanagedType.LPWStr)]string path, out IntPtr ptr, out UInt32 num);

        /// <summary>
        /// Each out IntPtr is an address to marshal from; this class neither reads nor frees them.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "getVersionNumbers", SetLastError = true)]
        public static extern void getVersionNumbers(out IntPtr ppVerDLL, out IntPtr ppVerOS, out IntPtr ppBootLoader);
        #endregion Methods
    }
}
