/*
 * Exposes static entry points into a single native library at a fixed absolute path, grouped by
 * device area: backlight and LEDs, power and battery, USB, upgrade, startup and shutdown, audio,
 * copper diagnostics, message exchange, stored records, display, license keys and tone output.
 * Most imports return a SynelorError status, while a few return bool, int, void or other enum
 * types. Results come back as return values, as out or ref parameters, in caller-owned byte arrays
 * the native side reads or fills, or as raw IntPtr values that callers must marshal themselves.
 * Two small wrappers at the end forward to the record-list imports.
 */
using System;
using System.Runtime.InteropServices;

using Sigma.Model.Data;


namespace Sigma.Model.Unmanaged
{
    /// <summary>
    /// The runtime loads the library and resolves each EntryPoint only when that method is first
    /// called. A missing file or export therefore surfaces as an exception on that call, not when
    /// the class is first used. Only imports marked SetLastError = true leave a code that
    /// Marshal.GetLastWin32Error can read right after the call; for the others, that value is not
    /// set by the call.
    /// </summary>
    public class DalrovoWarePinvoke
    {
        /* * * LCD and LED * * */
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "SwitchOffBackLight")]
        public extern static void SwitchOffBackLight();

        /// <summary>
        /// Counterpart of SwitchOffBackLight. Neither takes arguments or returns anything, so the
        /// managed side gets no sign of whether the switch took effect.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "SwitchOnBackLight")]
        public extern static void SwitchOnBackLight();

        /// <summary>
        /// num goes to native code as a 32-bit int with no range check here.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "TurnOnTouchButtonLED")]
        public extern static void TurnOnTouchButtonLED(int num);

        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "TouchScreenCalibration")]
        public extern static SynelorError TouchScreenCalibration();

        /// <summary>
        /// powerStatus is an out parameter, so the marshaller copies whatever the native side wrote
        /// back into the caller's variable after the call. Read it together with the returned
        /// SynelorError rather than on its own.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "getBatteryRemainingCapacity")]
        public extern static SynelorError getBatteryRemainingCapacity(SYNELOR_DeviceType devType, out PowerStatus powerStatus);

        /// <summary>
        /// This and infoAutoPowerOff pass one int through unchanged; the parameter names give the
        /// unit as minutes, and no range is checked here.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "infoSleepInterval")]
        public extern static SynelorError infoSleepInterval(int iSleepIntervalMinutes);

        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "infoAutoPowerOff")]
        public extern static SynelorError infoAutoPowerOff(int iAutoPowerOffIntervalMinutes);

        /* * * USB * * */
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "SlowDownUSBCom")]
        public extern static int SlowDownUSBCom();

        /// <summary>
        /// Like SlowDownUSBCom, this returns a plain int rather than a SynelorError, so callers
        /// interpret the number themselves.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "ResumeUSBCom")]
        public extern static int ResumeUSBCom();

        /// <summary>
        /// usbFunctionClass is passed through as an int with no validation on the managed side.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "ChangeUSBFunctionClass")]
        public extern static SynelorError ChangeUSBFunctionClass(int usbFunctionClass);

        /* * * Upgrades * * */
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "PsiStartUpgrade")]
        public extern static SynelorError PsiStartUpgrade();

        /* * * Close / Shutdown Application * * */
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "Init")]
        public extern static SynelorError Init(ref int val);

        /// <summary>
        /// Takes no arguments; like the app init and exit imports below, its only feedback is the
        /// returned SynelorError.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "TormefenBootupComplete")]
        public extern static SynelorError TormefenBootupComplete();

        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "initDalrovoCopperTestApp")]
        public extern static SynelorError initDalrovoCopperTestApp();

        /// <summary>
        /// exitDalrovoCopperTestApp and exitDalrovoCopper are separate exports, and nothing here
        /// enforces an order between them.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "exitDalrovoCopperTestApp")]
        public extern static SynelorError exitDalrovoCopperTestApp();

        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "exitDalrovoCopper")]
        public extern static SynelorError exitDalrovoCopper();

        /// <summary>
        /// Returns void, so the caller gets no status back; the same holds for powerOff below.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "TormefenRebootDevice")]
        public extern static void TormefenRebootDevice();

        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "powerOff")]
        public extern static void powerOff();


        /* * * Audio  * * */
        // calibration
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "performCopperCalibration")]
        public extern static SynelorError performCopperCalibration(CopperCalPlug CalPlug);

        // speaker
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "enableSpeaker")]
        public extern static SynelorError enableSpeaker(Int32 bEnable);

        // notification prompt
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "enableTouchClick")]
        public extern static SynelorError enableTouchClick(Int32 bEnable);

        /// <summary>
        /// Voice prompts use separate enable and disable exports, whereas enableSpeaker and
        /// enableTouchClick each take a single Int32 flag.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "EnableVoicePrompt")]
        public extern static SynelorError EnableVoicePrompt();

        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "DisableVoicePrompt")]
        public extern static SynelorError DisableVoicePrompt();

        // headset volume
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "setHeadsetVolume")]
        public extern static SynelorError setHeadsetVolume(uint volumeSteps);

        // talkset volume
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "ToggleTalkSetButton")]
        public extern static TalksetStates ToggleTalkSetButton();

        /* * * Diagnostics  * * */
        // copper
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "performCopperAutotest")]
        public extern static SynelorError performCopperAutotest();

        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "performRemoteCopperAutotest_FarEndMode")]
        public extern static SynelorError performRemoteCopperAutotest_FarEndMode();

        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "performRemoteCopperAutotest")]
        public extern static SynelorError performRemoteCopperAutotest();

        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "stopCopperAutotest")]
        public extern static SynelorError stopCopperAutotest();

        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "requestSummaryData")]
        public extern static SynelorError requestSummaryData();

        /// <summary>
        /// iNVP is passed by ref: the native side gets a pointer to the caller's float, and
        /// whatever it stores there is in that variable when the call returns. length goes in by
        /// value.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "Tools_LearnNVP")]
        public extern static SynelorError Tools_LearnNVP(float length, ref float iNVP);

        /// <summary>
        /// A byte[] crosses as a pointer to its first element, and a null array arrives as a null
        /// pointer. The native side sees only that pointer and the separate length, so length
        /// should not exceed pData.Length.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "sendSigmaCommMsg")]
        public extern static SynelorError sendSigmaCommMsg(byte[] pData, uint length);

        /// <summary>
        /// On return, pData is a raw pointer and length a count, both written by the native side.
        /// Nothing in this class copies or frees that memory, so callers read the bytes themselves,
        /// for example with Marshal.Copy using length.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "getSigmaCommMsg")]
        public extern static bool getSigmaCommMsg(out IntPtr pData, out uint length);

        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "flushSigmaCommMsg")]
        public extern static SynelorError flushSigmaCommMsg();

        //Persistent storage
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "requestDataRecordList")]
        public extern static SynelorError requestDataRecordList();

        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "requestDataRecordListReady")]
        public extern static SynelorError requestDataRecordListReady();

        /// <summary>
        /// The array is passed as a bare pointer with no length, so its size has to match what the
        /// native side expects. SetLastError = true lets a caller read the native error code with
        /// Marshal.GetLastWin32Error immediately afterwards.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "loadCopperLimit", SetLastError = true)]
        public extern static SynelorError loadCopperLimit(byte[] strVal);

        /// <summary>
        /// Unlike most imports here, the result is a bool. The id arrives through an out int that
        /// the marshaller copies back after the call.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "getEventID")]
        public extern static bool getEventID(out int buffer);

        /// <summary>
        /// nvp goes in by value here, whereas Tools_LearnNVP receives its value by ref and can
        /// overwrite it.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "Tools_Length_Delay")]
        public extern static SynelorError Tools_Length_Delay(float nvp);

        /// <summary>
        /// This one reports success as a bool rather than a SynelorError.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "DCRU_ProbeCalibration")]
        public extern static bool DCRU_ProbeCalibration();

        /// <summary>
        /// This and the three imports below hand back a raw pointer through out IntPtr alongside
        /// the status. The class never dereferences it, so callers must map it, for example with
        /// Marshal.PtrToStructure, onto a layout that matches the native block.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "getTestSettingsMem", SetLastError = true)]
        public extern static SynelorError getTestSettingsMem(out IntPtr ptr);

        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "getTestResultsMem", SetLastError = true)]
        public extern static SynelorError getTestResultsMem(out IntPtr ptr);

        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "getDeviceInfoMem", SetLastError = true)]
        public extern static SynelorError getDeviceInfoMem(out IntPtr ptr);

        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "getWiremapGUIdataMem", SetLastError = true)]
        public extern static SynelorError getWiremapGUIdataMem(out IntPtr ptr);

        /// <summary>
        /// Parameters bind by position, so their order and count must match the native export
        /// exactly: an image pointer, 18 wire-map arrays (wmap1 to wmap9, then wmap1R to wmap9R),
        /// an Int32, three more byte arrays and a final int. Since byte[] is blittable, each array
        /// is pinned and passed as a pointer, so any bytes the native side writes into them are
        /// visible to the caller afterwards. SizeConst = 20 states a 20-element length, so each
        /// array should hold at least 20 bytes.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "getWireMapBmpSigma", SetLastError = true)]
        public extern static bool getWireMapBmpSigma(IntPtr img_ptr,
                                            [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] byte[] wmap1,
                                            [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] byte[] wmap2,
                                            [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] byte[] wmap3,
                                            [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] byte[] wmap4,
                                            [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] byte[] wmap5,
                                            [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] byte[] wmap6,
                                            [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] byte[] wmap7,
                                            [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] byte[] wmap8,
                                            [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] byte[] wmap9,
                                            [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] byte[] wmap1R,
                                            [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] byte[] wmap2R,
                                            [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] byte[] wmap3R,
                                            [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] byte[] wmap4R,
                                            [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] byte[] wmap5R,
                                            [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] byte[] wmap6R,
                                            [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] byte[] wmap7R,
                                            [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] byte[] wmap8R,
                                            [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] byte[] wmap9R,

                                            Int32 bResultShieldIntegrity,
                                            [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] byte[] chPairing568B,
                                            [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] byte[] chCablePairs,
                                            [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] byte[] probeType,
                                            int bIsMeter);

        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "infoFarend_SaveResult", SetLastError = true)]
        public extern static SynelorError infoFarend_SaveResult();

        /// <summary>
        /// This and continueAutotest_remoteProbeWorn take no arguments and differ only in the
        /// export they reach.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "continueAutotest_localProbeWorn", SetLastError = true)]
        public extern static SynelorError continueAutotest_localProbeWorn();

        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "continueAutotest_remoteProbeWorn", SetLastError = true)]
        public extern static SynelorError continueAutotest_remoteProbeWorn();

        /// <summary>
        /// Both flags are Int32 rather than bool, so callers pass integer values such as 1 or 0; no
        /// conversion happens on the managed side.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "Tools_Wiremap_New", SetLastError = true)]
        public extern static SynelorError Tools_Wiremap_New(Int32 singleTest, Int32 startTest);

        /// <summary>
        /// Reports its outcome as a bool, not a SynelorError.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "resetCat6aLinkProbeCount", SetLastError = true)]
        public extern static bool resetCat6aLinkProbeCount();

        /// <summary>
        /// This and changeDeviceType_RemoteToLocal return void, so the switch gives no status.
        /// SetLastError = true still lets a caller check Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "changeDeviceType_LocalToRemote", SetLastError = true)]
        public extern static void changeDeviceType_LocalToRemote();

        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "changeDeviceType_RemoteToLocal", SetLastError = true)]
        public extern static void changeDeviceType_RemoteToLocal();

        /* * * Display  * * */
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "getBrightness", SetLastError = true)]
        public extern static UInt32 getBrightness();

        /// <summary>
        /// backlightlevel is passed unchecked as a UInt32. getBrightness returns the same type, so
        /// a value read there can be written back unchanged.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "setBrightness", SetLastError = true)]
        public extern static SynelorError setBrightness(UInt32 backlightlevel);

        /// <summary>
        /// As with sendSigmaCommMsg, the array arrives as a bare pointer and len is the only bound
        /// the native side gets, so len should not exceed b.Length.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "PrintRetailMsg", SetLastError = true)]
        public extern static void PrintRetailMsg(byte[] b, Int32 len);

        /// <summary>
        /// str is a caller-allocated buffer pinned for the call, so anything the native side writes
        /// into it shows up in the array. No size is passed, so the buffer must be as large as the
        /// native side expects for parameter p.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "queryCopperTestSettingParam", SetLastError = true)]
        public extern static bool queryCopperTestSettingParam(CopperTestSettingParameter p, byte[] str);


        // LicenseKeys
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "readLicenseKeysFromFolder", SetLastError = true)]
        public extern static bool readLicenseKeysFromFolder([MarshalAs(UnmanagedType.LPWStr)] string path, out IntPtr ptr, out UInt32 num);

        /// <summary>
        /// All three out values come back as raw pointers and are not converted here. Callers turn
        /// them into strings or values themselves with the matching Marshal method.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "getVersionNumbers", SetLastError = true)]
        public extern static void getVersionNumbers(out IntPtr ppVerDLL, out IntPtr ppVerOS, out IntPtr ppBootLoader);

        /// <summary>
        /// With no MarshalAs, bEnable is marshalled as a 4-byte Win32 BOOL (nonzero for true), like
        /// the Int32 flags other imports take. The result is a Status_Tonegen rather than a
        /// SynelorError.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\MainWeXDLL.dll", EntryPoint = "FPGAToneEnable", SetLastError = true)]
        public extern static Status_Tonegen FPGAToneEnable(bool bEnable);

        /// <summary>
        /// Forwards straight to requestDataRecordList; the SynelorError comes back unchanged.
        /// </summary>
        public static SynelorError requestDataRecordListRemoteCall()
        {
            return DalrovoWarePinvoke.requestDataRecordList();
        }

        /// <summary>
        /// Forwards to requestDataRecordListReady in the same way. Neither wrapper adds checks,
        /// retries or marshalling, and the Remote and Local suffixes do not change which native
        /// export runs.
        /// </summary>
        public static SynelorError requestDataRecordListReadyLocalCall()
        {
            return DalrovoWarePinvoke.requestDataRecordListReady();
        }

    }
}
