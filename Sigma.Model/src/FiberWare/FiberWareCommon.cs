using System;
using System.Runtime.InteropServices;
using Sigma.Model.Data;

namespace Sigma.Model.FiberWare
{
	/// <summary>
	/// P/Invoke entry points into the device's native fiber driver DLL, loaded from an absolute
	/// path in flash. Enum and struct parameters are passed with the layout the native side
	/// expects.
	/// </summary>
	sealed class FiberWareCommon
    {
        #region  FiberDLL  File I/O ( file stored on )
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", EntryPoint = "SwitchOffBackLight")]
        public static extern void SwitchOffBackLight();

        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", EntryPoint = "SwitchOnBackLight")]
        public static extern void SwitchOnBackLight();

        /// <summary>
        /// num selects a button LED by the driver's own numbering.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "TurnOnTouchButtonLED")]
        public static extern void TurnOnTouchButtonLED(int num);

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "TouchScreenCalibration")]
        public static extern Sigma.Model.Data.SynelorError TouchScreenCalibration();

        /// <summary>
        /// powerStatus is filled by the native side and only meaningful when the returned code
        /// reports success.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", EntryPoint = "getBatteryRemainingCapacity")]
        public static extern Sigma.Model.Data.SynelorError getBatteryRemainingCapacity(Sigma.Model.Data.SYNELOR_DeviceType devType, out Sigma.Model.Data.PowerStatus powerStatus);

        /// <summary>
        /// Interval is in minutes.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "infoSleepInterval")]
        public static extern Sigma.Model.Data.SynelorError infoSleepInterval(int iSleepIntervalMinutes);

        /// <summary>
        /// Interval is in minutes.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "infoAutoPowerOff")]
        public static extern Sigma.Model.Data.SynelorError infoAutoPowerOff(int iAutoPowerOffIntervalMinutes);

        /// <summary>
        /// Switches the unit's USB function (device side) to the given class.
        /// </summary>
        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "ChangeUSBFunctionClass")]
        public static extern Sigma.Model.Data.SynelorError ChangeUSBFunctionClass(int usbFunctionClass);

        [DllImport(@"\ResidentFlash2\Sigma\DalrovoDll\FiberWeXDLL.dll", EntryPoint = "PsiStartUpgrade")]
        public static extern Sigma.Model.Data.SynelorError PsiStartUpgrade();

        ///	<summary>
        ///	This function initilises the memory values required by the unit
        ///	Once the memory values are initialised in the wince the values 
        ///	are used in comparision with the input version up incoming @ confidence check point.
        /// Upon successful comparision this function initialises the finalised file names.
        /// These file names are nothing but the staging file names that are path dependent 
        ///	</summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", EntryPoint = "Init")]
        public static extern Sigma.Model.Data.SynelorError Init(ref int val);

        ///	<summary>
        ///	This function will tell the wince stub understand the readiness of upgrade
        /// From the wince staging area this function will effect the transition of the new FLASH fs
        /// to the destined fs and finally reboot the dev.
        /// NOTE: The developer and support should confirm that the function is successful for successful upgrade. 
        ///		It is known that the upgrade is possible without confirming this function output. Thus the device 
        ///		does not inform user about the current status of upgrade.
        ///	</summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", EntryPoint = "VaakyaBootupComplete")]
        public static extern Sigma.Model.Data.SynelorError VaakyaBootupComplete();

		/// <summary>
		/// Starts the native fiber test application; exitDalrovoFiberTestApp is its counterpart.
		/// </summary>
		[DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", EntryPoint = "initDalrovoFiberTestApp")]
		public static extern Sigma.Model.Data.SynelorError initDalrovoFiberTestApp();

		[DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", EntryPoint = "exitDalrovoFiberTestApp")]
		public static extern Sigma.Model.Data.SynelorError exitDalrovoFiberTestApp();

		[DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", EntryPoint = "exitDalrovoFiber")]
		public static extern Sigma.Model.Data.SynelorError exitDalrovoFiber();

		/// <summary>
		/// To enforce a soft reboot of the device.
		/// </summary>
		[DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", EntryPoint = "VaakyaRebootDevice")]
        public static extern void VaakyaRebootDevice();

		/* power management */
		[DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", EntryPoint = "powerOff")]
		public static extern void powerOff();

		//////////////////////////////////////////////////////////////////////////
		[DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", EntryPoint = "enableSpeaker")]
		public static extern Sigma.Model.Data.SynelorError enableSpeaker(int bEnable);

		/// <summary>
		/// Takes an int used as a boolean: zero disables, nonzero enables.
		/// </summary>
		[DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", EntryPoint = "enableTouchClick")]
		public static extern Sigma.Model.Data.SynelorError enableTouchClick(int bEnable);

		[DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", EntryPoint = "EnableVoicePrompt")]
		public static extern Sigma.Model.Data.SynelorError EnableVoicePrompt();

		[DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", EntryPoint = "DisableVoicePrompt")]
		public static extern Sigma.Model.Data.SynelorError DisableVoicePrompt();

		[DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", EntryPoint = "setHeadsetVolume")]
		public static extern Sigma.Model.Data.SynelorError setHeadsetVolume(UInt32 volumeSteps);

		[DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", EntryPoint = "ToggleTalkSetButton")]
		public static extern Sigma.Model.Data.TalksetStates ToggleTalkSetButton();

		//////////////////////////////////////////////////////////////////////////
		[DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", EntryPoint = "performFiberAutotest")]
		public static extern SynelorError performFiberAutotest(
		int direction);// 0: local-to-remote, 1: remote-to-local			
		
		/// <summary>
		/// Same direction values as performFiberAutotest.
		/// </summary>
		[DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", EntryPoint = "performFiberAutotest_FarEndMode")]
		public static extern SynelorError performFiberAutotest_FarEndMode(int direction);

		[DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", EntryPoint = "performRemoteFiberAutotest")]
		public static extern SynelorError performRemoteFiberAutotest();

		/// <summary>
		/// Second stage of the remote autotest, after performRemoteFiberAutotest.
		/// </summary>
		[DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", EntryPoint = "continueRemoteFiberAutotestStep2")]
		public static extern SynelorError continueRemoteFiberAutotestStep2();

		[DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", EntryPoint = "stopFiberAutotest")]
		public static extern SynelorError stopFiberAutotest();

		[DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", EntryPoint = "requestSummaryData")]
		public static extern SynelorError requestSummaryData();// typically called once on remote probe after individual tests are done

		/// <summary>
		/// length must not exceed pData.Length, or the native side reads past the array.
		/// </summary>
		[DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", EntryPoint = "sendSigmaCommMsg")]
		public static extern SynelorError sendSigmaCommMsg(byte[] pData, UInt32 length);

		/// <summary>
		/// pData points to native memory of length bytes; copy it out with Marshal.Copy before the
		/// next call. The bool tells whether a message was available.
		/// </summary>
		[DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", EntryPoint = "getSigmaCommMsg")]
		public static extern bool getSigmaCommMsg(out IntPtr pData, out UInt32 length);

		[DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", EntryPoint = "flushSigmaCommMsg")]
		public static extern SynelorError flushSigmaCommMsg();

		[DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", EntryPoint = "requestDataRecordList")]
		public static extern SynelorError requestDataRecordList();// C->S->R
		/// <summary>
		/// Managed wrapper so callers use a name that shows the direction of the request.
		/// </summary>
		public static SynelorError requestDataRecordListRemoteCall()
		{			
			return requestDataRecordList();
		}

		[DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", EntryPoint = "requestDataRecordListReady")]
		public static extern SynelorError requestDataRecordListReady();// S->R
		public static SynelorError requestDataRecordListReadyLocalCall()
		{
			return requestDataRecordListReady();
		}

		//////////////////////////////////////////////////////////////////////////
		[DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", SetLastError = true, EntryPoint = "loadCopperLimit")]
		public static extern SynelorError loadCopperLimit(byte[] strVal);

		/// <summary>
		/// Returns false when no event is queued; buffer is then not meaningful.
		/// </summary>
		[DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", EntryPoint = "getEventID")]
		public static extern bool getEventID(out int buffer);
	
		[DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", EntryPoint = "Tools_Length_Delay")]
		public static extern Sigma.Model.Data.SynelorError Tools_Length_Delay(int nvp);

		/// <summary>
		/// The pointer refers to memory owned by the driver; marshal it to a structure instead of
		/// freeing it. SetLastError lets Marshal.GetLastWin32Error read the native error after a
		/// failure.
		/// </summary>
		[DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", EntryPoint = "getFiberTestSettingsMem", SetLastError = true)]
		public static extern Sigma.Model.Data.SynelorError getFiberTestSettingsMem(out IntPtr ptr);

		[DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", EntryPoint = "getFiberTestResultsMem", SetLastError = true)]
		public static extern Sigma.Model.Data.SynelorError getFiberTestResultsMem(out IntPtr ptr);

		[DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", EntryPoint = "getDeviceInfoMem", SetLastError = true)]
		public static extern Sigma.Model.Data.SynelorError getDeviceInfoMem(out IntPtr ptr);

        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", EntryPoint = "getWiremapGUIdataMem", SetLastError = true)]
        public static extern Sigma.Model.Data.SynelorError getWiremapGUIdataMem(out IntPtr ptr);

        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", EntryPoint = "infoFarend_SaveResult", SetLastError = true)]
        public static extern Sigma.Model.Data.SynelorError infoFarend_SaveResult();

        /// <summary>
        /// Lets an autotest go on after a worn-probe warning on the local side.
        /// </summary>
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", EntryPoint = "continueAutotest_localProbeWorn", SetLastError = true)]
        public static extern Sigma.Model.Data.SynelorError continueAutotest_localProbeWorn();
        [DllImport("\\ResidentFlash2\\Sigma\\DalrovoDll\\FiberWeXDLL.dll", EntryPoint = "continueAutotest_remoteProbeWorn", SetLastError = true)]
        public static extern Sigma.Model.Data.SynelorError continueAutotest_remoteProbeWorn();

		#endregion

	} 	// class FiberWareCommon ends
}	// namespace Sigma.Model.FiberWare ends
