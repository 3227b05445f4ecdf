/*
 * Implements the shared Dalrovo base class's device operations for the fiber MPO unit by
 * forwarding calls to native entry points in FiberWarePinvoke and FiberWareCommon. Most methods
 * are thin pass-throughs that return the native error code, or return SYNELOR_NO_ERROR where the
 * native result is not read. Initialize runs the full fiber init on its first call and only
 * re-inits the test app and FPGA afterwards. ExitTest tears down the test app and then the general
 * module. Test results, settings and dual-device info are read through UnmanagedDataMarshaller,
 * while license and version data are read by walking native pointers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Sigma.Model.FiberWare
{
    using Sigma.Model.Data;
    using Sigma.Model.ObserverPattern;
    using Sigma.Model.Utilities;
    using Sigma.Model.Unmanaged;

    /// <summary>
    /// Sigma.Model.FiberWare.FiberWareMPO
    /// </summary>
    public class FiberWareMPO : ABaseDalrovoDllOpsCommon
    {
        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.mIsInitialized
        /// </summary>
        private bool mIsInitialized = false;

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.mInitContext
        /// </summary>
        private int mInitContext = 5;

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.lockobjremoterequestdatafromlocal
        /// </summary>
        private Object lockobjremoterequestdatafromlocal = new Object();

        /// <summary>
        /// Constructor for FiberWareMPO.
        /// </summary>
        public FiberWareMPO()
            :base(false)
        {
            
        }

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.Initialize
        /// </summary>
        public override SynelorError Initialize()
        {
            // The initial error value is overwritten in both branches, so the returned code comes
            // from FiberInit or initDalrovoFiberTestApp; the result of PerformMPOFpgaInit is not
            // read.
            var err = SynelorError.ERROR_SETUP_DEVICE;

            if (!mIsInitialized)
            {
                // mInitContext is passed by reference, so FiberInit can change the value kept in
                // this instance.
                err = FiberWarePinvoke.FiberInit(ref mInitContext);
                FiberWarePinvoke.PerformMPOFpgaInit();
                // The flag is set whether or not FiberInit succeeded, so every later call takes
                // the re-init branch.
                mIsInitialized = true;
            }
            else
            {
                // Later calls skip FiberInit and only restart the test app before running the same
                // FPGA init.
                err = FiberWarePinvoke.initDalrovoFiberTestApp();
                FiberWarePinvoke.PerformMPOFpgaInit();
            }

            return err;
        }

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.PerformCalibration(Sigma.Model.Data.CalDirection)
        /// </summary>
        public override SynelorError PerformCalibration(CalDirection direction)
		{
			// The direction argument is ignored; the MPO reference is set the same way for every
			// direction.
			FiberWarePinvoke.PerformMPOSetReference();	// intentionally left unchecked for errors
			return SynelorError.SYNELOR_NO_ERROR;
		}

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.AutoPowerOffIntervalMinutes(System.Int32)
        /// </summary>
        public override SynelorError AutoPowerOffIntervalMinutes(int interval)
        {
            return FiberWareCommon.infoAutoPowerOff(interval);
        }

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.SetSleepInterval(System.Int32)
        /// </summary>
        public override SynelorError SetSleepInterval(int interval)
        {
            return FiberWareCommon.infoSleepInterval(interval);
        }

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.PerformTest(Sigma.Model.Data.AutoTestType)
        /// </summary>
		public override SynelorError PerformTest(AutoTestType t)
		{
			SynelorError er = SynelorError.SYNELOR_NO_ERROR;
			DeviceState = DeviceState.Autotest;		// set this before performing tests
			AutoTestType testtype = t;

			// Only PerformLocalMPOAutotest starts anything; any other type leaves the device state
			// at Autotest and returns SYNELOR_NO_ERROR.
			switch (testtype)
			{
				case AutoTestType.PerformLocalMPOAutotest:
					er = FiberWarePinvoke.StartMPOAutotest();
					break;
			}
			
			return er;
		}

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.LoadLimitFile(System.String)
        /// </summary>
        public override SynelorError LoadLimitFile(string filename)
        {
            throw new System.Exception();
        }
		
        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.TurnOffLcd
        /// </summary>
        public override void TurnOffLcd()
        {
            FiberWareCommon.SwitchOffBackLight();
        }

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.TurnOnLcd
        /// </summary>
        public override void TurnOnLcd()
        {
            FiberWareCommon.SwitchOnBackLight();
        }

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.TurnOnTouchButtonLed(Sigma.Model.Data.WireXpertLedEnum)
        /// </summary>
		public override void TurnOnTouchButtonLed(WireXpertLedEnum ledEnum)
		{
			// The enum's numeric value is what reaches the native call.
			FiberWareCommon.TurnOnTouchButtonLED((int)ledEnum);
		}
		
        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.PowerOffDevice
        /// </summary>
		public override void PowerOffDevice()
		{
			FiberWareCommon.powerOff();
		}

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.RebootDevice
        /// </summary>
        public override void RebootDevice()
        {
            FiberWareCommon.VaakyaRebootDevice();
        }

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.SetSpeaker(System.Boolean)
        /// </summary>
        public override SynelorError SetSpeaker(bool isEnabled)
        {
            // The flag becomes 1 or 0 for the native call, whose result is not read.
            FiberWareCommon.enableSpeaker(isEnabled ? 1 : 0);
            return SynelorError.SYNELOR_NO_ERROR;
        }

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.SetTouchClickTone(System.Boolean)
        /// </summary>
        public override SynelorError SetTouchClickTone(bool isEnabled)
        {
            FiberWareCommon.enableTouchClick(isEnabled ? 1 : 0);
            return SynelorError.SYNELOR_NO_ERROR;
        }

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.SetVoicePrompt(System.Boolean)
        /// </summary>
        public override SynelorError SetVoicePrompt(bool isEnabled)
        {
            // Enable and disable are separate native calls, and success is returned either way.
            if( isEnabled )
            {
                FiberWareCommon.EnableVoicePrompt();
            }
            else
            {
				FiberWareCommon.DisableVoicePrompt();
            }
            return SynelorError.SYNELOR_NO_ERROR;
        }

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.SetVolumeLevel(System.Byte)
        /// </summary>
        public override SynelorError SetVolumeLevel(byte volume)
        {
            // The byte volume is passed straight through and the native result is returned.
            return FiberWareCommon.setHeadsetVolume(volume);
        }

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.TouchScreenCalibration
        /// </summary>
        public override SynelorError TouchScreenCalibration()
        {
            return FiberWareCommon.TouchScreenCalibration();
        }

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.RemoteRequestDataFromLocal
        /// </summary>
        public override SynelorError RemoteRequestDataFromLocal()
        {
            // The request runs inside a delegate handed to ThreadPoolHelper.StaticStart. The lock
            // on an object owned by this instance keeps two runs of the delegate from calling the
            // native request at the same time.
            DelegateVoidReturnVoidParam remoteRequest = new DelegateVoidReturnVoidParam(()=>
                {
                    lock (lockobjremoterequestdatafromlocal)
                    {
                        FiberWareCommon.requestDataRecordListRemoteCall();
                    }
                }
            );
            ThreadPoolHelper.StaticStart(remoteRequest);
            // Success is returned without reading any result of the native request.
            return SynelorError.SYNELOR_NO_ERROR;
        }

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.LocalAckDataIsReady
        /// </summary>
        public override SynelorError LocalAckDataIsReady()
        {
            return FiberWareCommon.requestDataRecordListReadyLocalCall();
        }

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.protToggleTalksetButton
        /// </summary>
        protected override TalksetStates protToggleTalksetButton()
        {
            // The base class's ToggleTalkSet calls this only while the talkset is enabled;
            // otherwise the base returns TALKSET_ON_FAIL without reaching here.
            return FiberWareCommon.ToggleTalkSetButton();
        }

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.InformOtherEndResultIsAlreadySaved
        /// </summary>
        public override void InformOtherEndResultIsAlreadySaved()
        {
            FiberWareCommon.infoFarend_SaveResult();
        }

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.ContinueAutotestProbeWorn(System.Boolean)
        /// </summary>
        public override SynelorError ContinueAutotestProbeWorn(bool isLocal)
        {
            // true continues after a worn local probe, false after a worn remote probe.
            if (isLocal)
            {
                return FiberWareCommon.continueAutotest_localProbeWorn();
            }
            return FiberWareCommon.continueAutotest_remoteProbeWorn();
        }
       

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.IsFarEndConnected
        /// </summary>
        public override Boolean IsFarEndConnected()
        {
            // Each call marshals the dual-device info anew through the base class before checking
            // it.
            DualDeviceInfoManaged dev = GetManagedDualDeviceInfo();
            return IsFarEndConnected(dev);
        }

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.IsFarEndConnected(Sigma.Model.Data.DualDeviceInfoManaged)
        /// </summary>
        public override Boolean IsFarEndConnected(DualDeviceInfoManaged dev)
        {
            // Only FAREND_CONNECTED counts; every other far-end state gives false.
            if (dev.farEndDeviceState == FarEndDeviceState.FAREND_CONNECTED)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.ToggleAutoTestOnConnection(System.Boolean)
        /// </summary>
        public override Boolean ToggleAutoTestOnConnection(Boolean s)
        {
            return true;
        }

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.StartUpgrade
        /// </summary>
        public override Boolean StartUpgrade()
        {
            // true is returned regardless of what the native upgrade start does.
            FiberWareCommon.PsiStartUpgrade();
            return true;
        }

        /// <summary>
        /// Forwards the class number unchanged and returns the native result.
        /// </summary>
        public override SynelorError ChangeUSBFunctionClass(int usbFunctionClass)
        {
            return FiberWareCommon.ChangeUSBFunctionClass(usbFunctionClass);
        }

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.StopAutotest
        /// </summary>
        public override SynelorError StopAutotest()
        {
            // Returns the native stop result unchanged.
            return FiberWareCommon.stopFiberAutotest();
        }
		
        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.GetUnmanagedFullTestResults
        /// </summary>
		public override object GetUnmanagedFullTestResults()
		{
			// The marshaller is opened with false, and GetStructure's result is returned from
			// inside the using block, so the marshaller is disposed as the method returns.
			using (UnmanagedDataMarshaller<MpoTestResultUnmanaged> mm = new UnmanagedDataMarshaller<MpoTestResultUnmanaged>(false, UnmanageDataMarshallerTypeE.MpoTestResultUnmanaged))
			{				 
				return mm.GetStructure();
			}
		}

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.GetUnmanagedFullTestSettings
        /// </summary>
		public override object GetUnmanagedFullTestSettings()
		{
			using (UnmanagedDataMarshaller<MpoTestSettingsUnmanaged> mm = new UnmanagedDataMarshaller<MpoTestSettingsUnmanaged>(false, UnmanageDataMarshallerTypeE.MpoTestSettingsUnmanaged))
			{
				return mm.GetStructure();
			}
		}

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.GetLicdetails(System.String)
        /// </summary>
        public override LicenseDetails[] GetLicdetails(String path)
        {
            // The result always has 20 slots; entries at or beyond numfiles stay null.
            LicenseDetails[] licDtls = new LicenseDetails[20];
            IntPtr mylic;
            uint numfiles;
            // The native call supplies a pointer to the first record and the number of records.
            FiberWarePinvoke.readLicenseKeysFromFolder(path, out mylic, out numfiles);

            for (uint i = 0; i < numfiles; i++)
            {
                licDtls[i] = (LicenseDetails)Marshal.PtrToStructure(mylic, typeof(LicenseDetails));
                Int64 size = Marshal.SizeOf(licDtls[i]) + 2; //Increment by 2 bytes byte false= 2bytes as arrays r 2bytes each

                // Entry k is read at the start pointer plus k times (SizeOf + 2). For example,
                // with a marshalled size of 100 bytes, entries start at offsets 0, 102, 204 and so
                // on.
                mylic = new IntPtr((Int64)mylic + size);//move the pointer
            }
            return licDtls;

        }

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.GetVersionNumberfromDLL
        /// </summary>
        public override List<String> GetVersionNumberfromDLL()
        {
            IntPtr pdllver, posver, pbootver;
            List<String> versions = new List<string>();
            // Each pointer is read as a null-terminated UTF-16 string; a zero pointer gives null,
            // which the concatenation turns into just the prefix. The list order is always DLL,
            // OS, BootLoader.
            FiberWarePinvoke.getVersionNumbers(out pdllver, out posver, out pbootver);
            versions.Add("DLL:"+Marshal.PtrToStringUni(pdllver));
            versions.Add("OS:"+Marshal.PtrToStringUni(posver));
            versions.Add("BootLoader:"+Marshal.PtrToStringUni(pbootver));

            return versions;
        }

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.SetToneGen(System.Boolean)
        /// </summary>
        public override Status_Tonegen SetToneGen(Boolean state)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }
    
        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.ExitTest
        /// </summary>
        public override SynelorError ExitTest()
        {
            // The test-app exit runs before the general exit, and success is returned without
            // reading either result.
            FiberWarePinvoke.exitDalrovoFiberTestApp();

            // General exit, not the Fiber specific module exit
            FiberWarePinvoke.exitDalrovoFiber();

            return SynelorError.SYNELOR_NO_ERROR;
        }

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.AppIsReady
        /// </summary>
        public override SynelorError AppIsReady()
        {
            // Signals the native side that boot has finished; its result is not read.
            FiberWareCommon.VaakyaBootupComplete();
            return SynelorError.SYNELOR_NO_ERROR;
        }

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.ChangeDeviceTypeLocalToRemote
        /// </summary>
        public override void ChangeDeviceTypeLocalToRemote()
        {
            FiberWarePinvoke.changeDeviceType_LocalToRemote();
        }

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.ChangeDeviceTypeRemoteToLocal
        /// </summary>
        public override void ChangeDeviceTypeRemoteToLocal()
        {
            FiberWarePinvoke.changeDeviceType_RemoteToLocal();
        }

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.protGetBrightness
        /// </summary>
        protected override uint protGetBrightness()
        {
            // Brightness get and set back the base class's IncreaseBrightness, which steps by 3
            // and wraps: a reading of 12 becomes 15, and a reading of 15 or more becomes 3.
            return FiberWarePinvoke.getBrightness();
        }

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.protSetBrightness(UInt32)
        /// </summary>
        protected override void protSetBrightness(uint brightness)
        {
            FiberWarePinvoke.setBrightness(brightness);
        }

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.ChangeLanguage(Sigma.Model.Data.LanguageID)
        /// </summary>
        public override void ChangeLanguage(LanguageID id)
        {
            // Unlike the getters, this marshaller is opened with true. The language is set on the
            // structure it returns, with Traditional Chinese mapped to Chinese by
            // protTransformLanguageId.
            using (UnmanagedDataMarshaller<MpoTestSettingsUnmanaged> mm = new UnmanagedDataMarshaller<MpoTestSettingsUnmanaged>(true, UnmanageDataMarshallerTypeE.MpoTestSettingsUnmanaged))
            {
                var res = mm.GetStructure();
                res.languageId = protTransformLanguageId(id);
            }
        }

        /// <summary>
        /// Sigma.Model.FiberWare.FiberWareMPO.DebugRetailMsg(System.String)
        /// </summary>
        public override void DebugRetailMsg(String str)
        {
			// The length argument is str.Length, the number of UTF-16 characters in the string.
			FiberWarePinvoke.PrintRetailMsg(StringHelper.ConvertStringToUnAllocByteArray(str), str.Length);
        }
    }
}
