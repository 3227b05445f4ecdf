/*
 * Adapts the copper-test native library to the managed device interface through P/Invoke calls on
 * DalrovoWarePinvoke. Most methods forward one call and pass back its SynelorError, or report
 * success regardless. Test settings and results live in native memory: they are read through
 * pointers or UnmanagedDataMarshaller and copied into managed structures. mIsInitialized is the
 * shared state: Initialize sets it, ExitTest clears it, and the finalizer calls ExitTest so native
 * shutdown runs once per initialization. DeviceState is set before an autotest or tools wiremap
 * starts.
 */
using System;
using System.Runtime.InteropServices;
using Sigma.Model.Utilities;
using Sigma.Model.Data;
using System.Collections.Generic;


namespace Sigma.Model.Unmanaged
{
    public class DalrovoWareCu : ABaseDalrovoDllOpsCommon, ICopperWare
    {
        /// <summary>
        /// Set on the first Initialize and cleared by ExitTest, so the native exit calls run at
        /// most once per successful start.
        /// </summary>
        bool mIsInitialized;

        object lockProtobufTestSerialize = new object();
        object lockProtobufTestCachedMem = new object();

        /// <summary>
        /// Passed by reference to the native Init, so its value after the first Initialize may
        /// differ from the starting value.
        /// </summary>
        int mInitContext = 5;
        public DalrovoWareCu()
            : base(true)
        {
        }

        /// <summary>
        /// This function is used to test marshalling issues
        /// with settings and results
        /// </summary>
        public void DummyTestFunc()
        {
            MarshalTestForStartEndNoSpare();

        }



        private void Test1stTest()
        {
        }



        /// <summary>
        /// Round-trips test settings and test results through native memory. Each block is read
        /// into a managed copy, two fields are changed and written back with StructureToPtr. The
        /// same block is then fetched and read again so the round-tripped values can be inspected.
        /// </summary>
        void MarshalTestForStartEndNoSpare()
        {

            IntPtr testPtr;
            DalrovoWarePinvoke.getTestSettingsMem(out testPtr);
            CopperTestSettings tst = (CopperTestSettings)Marshal.PtrToStructure(testPtr, typeof(CopperTestSettings));

            DebuggerFactory.DefaultDebugger.WriteLine("Checking CopperTestSettings");

            tst.testMode = AutotestMode.DEMO_DEVICE;
            tst.connectorInfo.connectorGrade = TestLimitGrade.LIMIT_CAT_7;


            // The false argument tells StructureToPtr not to free any sub-structures already in
            // the native block before overwriting it.
            Marshal.StructureToPtr(tst, testPtr, false);

            DalrovoWarePinvoke.getTestSettingsMem(out testPtr);
            tst = (CopperTestSettings)Marshal.PtrToStructure(testPtr, typeof(CopperTestSettings));


            IntPtr testResPtr;
            DalrovoWarePinvoke.getTestResultsMem(out testResPtr);
            CopperTestResultFull res = (CopperTestResultFull)Marshal.PtrToStructure(testResPtr, typeof(CopperTestResultFull));

            res.SummaryResults.ResultOverAll = ResultType.INFO;
            res.limitLDI.Limit_loop_resistance = 7;


            DebuggerFactory.DefaultDebugger.WriteLine("Checking CopperTestResultFull");

            Marshal.StructureToPtr(res, testResPtr, false);

            DalrovoWarePinvoke.getTestResultsMem(out testResPtr);
            res = (CopperTestResultFull)Marshal.PtrToStructure(testResPtr, typeof(CopperTestResultFull));

        }


        void MarshalTestForSpareStartAndEnd()
        {
            throw new Exception("set this to true!");
        }


        /// <summary>
        /// Runs native teardown on finalization; ExitTest does nothing if the object was never
        /// initialized or was already exited.
        /// </summary>
        ~DalrovoWareCu()
        {
            ExitTest();
            StopEventThread();
        }


        /// <summary>
        /// Runs a serialization round trip on every call before touching the device. The first call
        /// does full native initialization with mInitContext. Later calls only restart the copper
        /// test application. The initial ERROR_SETUP_DEVICE is overwritten in both branches.
        /// </summary>
        public override SynelorError Initialize()
        {
            DummySerializeDeserialize();
            SynelorError ret = SynelorError.ERROR_SETUP_DEVICE;
            if (mIsInitialized == false)
            {
                ret = DalrovoWarePinvoke.Init(ref mInitContext);
                // The flag is set whatever Init returns, so the next call takes the restart branch
                // even if Init failed.
                mIsInitialized = true;
            }
            else
            {
                ret = DalrovoWarePinvoke.initDalrovoCopperTestApp();

            }
            return ret;
        }

        public override SynelorError AppIsReady()
        {
            return DalrovoWarePinvoke.TormefenBootupComplete();
        }


        /// <summary>
        /// Marks the device as in autotest before dispatching. An AutoTestType not listed falls
        /// through with SYNELOR_NO_ERROR, but the state change and the time log still happen.
        /// </summary>
        public override SynelorError PerformTest(AutoTestType t)
        {
            SynelorError res = SynelorError.SYNELOR_NO_ERROR;
            DeviceState = DeviceState.Autotest;

            switch (t)
            {
                case AutoTestType.PerformLocalCopperAutotest:
                    // The local and remote autotests switch the tone generator off first; the
                    // far-end-initiated mode leaves it as it is.
                    DalrovoWarePinvoke.FPGAToneEnable(false);
                    res = DalrovoWarePinvoke.performCopperAutotest();
                    break;
                case AutoTestType.PerformRemoteCopperAutotest:
                    DalrovoWarePinvoke.FPGAToneEnable(false);
                    res = DalrovoWarePinvoke.performRemoteCopperAutotest();
                    break;
                case AutoTestType.PerformRemoteCopperAutotestFarEndModeInitiatedByLocal:
                    res = DalrovoWarePinvoke.performRemoteCopperAutotest_FarEndMode();
                    break;
            }
            TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("PerformTest : " + (t).ToString());

            return res;
        }

        /// <summary>
        /// Clears the flag before the two native exit calls, in app-then-library order. A second
        /// call returns SYNELOR_NO_ERROR without calling into the native library.
        /// </summary>
        public override SynelorError ExitTest()
        {
            if (mIsInitialized)
            {
                mIsInitialized = false;
                DalrovoWarePinvoke.exitDalrovoCopperTestApp();
                DalrovoWarePinvoke.exitDalrovoCopper();
            }
            return SynelorError.SYNELOR_NO_ERROR;
        }

        /// <summary>
        /// dir is not used: the native calibration always runs with SET_REFERENCE_TEST and the
        /// method always reports success.
        /// </summary>
        public override SynelorError PerformCalibration(CalDirection dir)
        {
            DalrovoWarePinvoke.performCopperCalibration(CopperCalPlug.SET_REFERENCE_TEST);
            return SynelorError.SYNELOR_NO_ERROR;
        }


        /// <summary>
        /// Writes a default ConsolidatedSettings to a fixed file on the device's flash and reads it
        /// straight back; the deserialized object is not kept.
        /// </summary>
        private void DummySerializeDeserialize()
        {
            string fileName = @"\ResidentFlash2\Sigma\serCuTestForDelete.bin";

            ISimpleStreamSerializer ser = SimpleStreamSerializerFactory.GetDefaultSimpleStreamSerializer();
            ConsolidatedSettings c = new ConsolidatedSettings();
            ser.Serialize<ConsolidatedSettings>(fileName, c);
            c = ser.Deserialize<ConsolidatedSettings>(fileName);

        }


        /// <summary>
        /// Same round trip for any value through the same fixed file, so it overwrites whatever the
        /// non-generic version left there.
        /// </summary>
        private void DummySerializeDeserialize<T>(T cu)
        {
            string fileName = @"\ResidentFlash2\Sigma\serCuTestForDelete.bin";

            ISimpleStreamSerializer ser = SimpleStreamSerializerFactory.GetDefaultSimpleStreamSerializer();
            ser.Serialize<T>(fileName, cu);
            cu = ser.Deserialize<T>(fileName);

        }




        public override SynelorError LoadLimitFile(string filename)
        {
            // The native loader takes the file name as a byte array, not a managed string.
            byte[] nameFile = StringHelper.ConvertStringToUnAllocByteArray(filename);
            return DalrovoWarePinvoke.loadCopperLimit(nameFile);
        }

        public override SynelorError AutoPowerOffIntervalMinutes(int interval)
        {
            return DalrovoWarePinvoke.infoAutoPowerOff(interval);
        }

        public override SynelorError SetSleepInterval(int interval)
        {
            return DalrovoWarePinvoke.infoSleepInterval(interval);
        }

        public override void TurnOffLcd()
        {
            DalrovoWarePinvoke.SwitchOffBackLight();
        }

        public override void TurnOnLcd()
        {
            DalrovoWarePinvoke.SwitchOnBackLight();
        }

        private void TurnOnTouchButtonLed(int ledNumber)
        {
            DalrovoWarePinvoke.TurnOnTouchButtonLED(ledNumber);
        }

        /// <summary>
        /// The enum's integer value is used directly as the native LED number.
        /// </summary>
        public override void TurnOnTouchButtonLed(WireXpertLedEnum ledEnum)
        {
            TurnOnTouchButtonLed((int)ledEnum);
        }



        public override void PowerOffDevice()
        {
            DalrovoWarePinvoke.powerOff();
        }

        public override void RebootDevice()
        {
            DalrovoWarePinvoke.TormefenRebootDevice();
        }

        public override SynelorError SetSpeaker(bool isEnabled)
        {
            // The native call takes 1 or 0 rather than a bool; its return value is ignored and
            // success is always reported.
            DalrovoWarePinvoke.enableSpeaker(isEnabled ? 1 : 0);
            return SynelorError.SYNELOR_NO_ERROR;
        }

        public override SynelorError SetTouchClickTone(bool isEnabled)
        {
            DalrovoWarePinvoke.enableTouchClick(isEnabled ? 1 : 0);
            return SynelorError.SYNELOR_NO_ERROR;
        }

        /// <summary>
        /// Enabling and disabling use two separate native entry points rather than one flag
        /// argument.
        /// </summary>
        public override SynelorError SetVoicePrompt(bool isEnabled)
        {
            if (isEnabled)
            {
                DalrovoWarePinvoke.EnableVoicePrompt();
            }
            else
            {
                DalrovoWarePinvoke.DisableVoicePrompt();
            }
            return SynelorError.SYNELOR_NO_ERROR;
        }

        public override SynelorError SetVolumeLevel(byte volume)
        {
            return DalrovoWarePinvoke.setHeadsetVolume(volume);
        }

        public override SynelorError TouchScreenCalibration()
        {
            return DalrovoWarePinvoke.TouchScreenCalibration();
        }

        /// <summary>
        /// Queues the native request on the thread pool and returns at once, so SYNELOR_NO_ERROR
        /// only means the request was queued. The lock lets only one queued request run the native
        /// call at a time.
        /// </summary>
        public override SynelorError RemoteRequestDataFromLocal()
        {
            DelegateVoidReturnVoidParam f = delegate
            {
                lock (lockobjremoterequestdatafromlocal)
                {
                    DalrovoWarePinvoke.requestDataRecordListRemoteCall();
                }
            };

            ThreadPoolHelper.StaticStart(f);

            return SynelorError.SYNELOR_NO_ERROR;
        }
        /// <summary>
        /// Initialized with the object, so it exists before any delegate can lock on it.
        /// </summary>
        private object lockobjremoterequestdatafromlocal = new object();

        public override SynelorError LocalAckDataIsReady()
        {
            return DalrovoWarePinvoke.requestDataRecordListReadyLocalCall();
        }


        protected override TalksetStates protToggleTalksetButton()
        {

            return DalrovoWarePinvoke.ToggleTalkSetButton();
        }

        public override void InformOtherEndResultIsAlreadySaved()
        {
            DalrovoWarePinvoke.infoFarend_SaveResult();
        }



        /// <summary>
        /// The true branch continues the worn-probe prompt on the local unit; otherwise the remote
        /// unit's continuation is called.
        /// </summary>
        public override SynelorError ContinueAutotestProbeWorn(bool isLocal)
        {
            if (isLocal)
                return DalrovoWarePinvoke.continueAutotest_localProbeWorn();
            return DalrovoWarePinvoke.continueAutotest_remoteProbeWorn();
        }


        #region Dual Device Related

        /// <summary>
        /// Fetches the current dual-device info from the base class and applies the same test as
        /// the overload below.
        /// </summary>
        public override bool IsFarEndConnected()
        {
            DualDeviceInfoManaged mDevice = GetManagedDualDeviceInfo();

            return IsFarEndConnected(mDevice);
        }

        /// <summary>
        /// Only FAREND_CONNECTED counts as connected; every other far-end state gives false.
        /// </summary>
        public override bool IsFarEndConnected(DualDeviceInfoManaged dev)
        {
            if (dev.farEndDeviceState == FarEndDeviceState.FAREND_CONNECTED)
                return true;
            return false;

        }


        /// <summary>
        /// Writes 1 or 0 into the start-on-connection flag of the settings structure taken from the
        /// marshaller; the method returns false for either value of s.
        /// </summary>
        public override bool ToggleAutoTestOnConnection(bool s)
        {
            using (UnmanagedDataMarshaller<CopperTestSettings> mTestSettings = new UnmanagedDataMarshaller<CopperTestSettings>(true, UnmanageDataMarshallerTypeE.CopperTestSettings))
            {
                CopperTestSettings tmpSettings = mTestSettings.GetStructure();
                tmpSettings.testOption.bStartAutotestWhenConnected = s ? 1 : 0;
            }
            return false;
        }

        public override SynelorError ChangeUSBFunctionClass(int usbFunctionClass)
        {
            return DalrovoWarePinvoke.ChangeUSBFunctionClass(usbFunctionClass);
        }

        public override bool StartUpgrade()
        {
            DalrovoWarePinvoke.PsiStartUpgrade();
            return true;
        }

        /// <summary>
        /// create an instance of the managed structure then assign to it
        /// </summary>
        /// <returns></returns>
        public CopperWiremapGUIdataManaged GetWiremapGuiDataManaged()
        {
            // Reads the native wiremap GUI structure and copies its description, bitmap details
            // and the five per-pair results field by field into a fresh managed container.
            using (UnmanagedDataMarshaller<CopperWiremapGUIdata> mStruct = new UnmanagedDataMarshaller<CopperWiremapGUIdata>(false, UnmanageDataMarshallerTypeE.CopperWiremapGUIdata))
            {
                CopperWiremapGUIdata uns = mStruct.GetStructure();

                CopperWiremapGUIdataManaged managed = CopperWiremapGUIdataManaged.GetEmptyContainer();

                managed.wiremapPairwiseDescription = uns.wiremapPairwiseDescription;

                managed.bmpDetails.bmp_width = uns.bmpDetails.bmp_width;
                managed.bmpDetails.bmp_height = uns.bmpDetails.bmp_height;
                managed.bmpDetails.bmp_resolution = uns.bmpDetails.bmp_resolution;
                managed.bmpDetails.bmp_data = uns.bmpDetails.bmp_data;

                managed.WireMapResultPerPair.PairShield = uns.WireMapResultPerPair.PairShield;
                managed.WireMapResultPerPair.Pair12 = uns.WireMapResultPerPair.Pair12;
                managed.WireMapResultPerPair.Pair36 = uns.WireMapResultPerPair.Pair36;
                managed.WireMapResultPerPair.Pair45 = uns.WireMapResultPerPair.Pair45;
                managed.WireMapResultPerPair.Pair78 = uns.WireMapResultPerPair.Pair78;
                return managed;
            }
        }

        /// <summary>
        /// Sets the device state before the native wiremap starts, so state observers see the tools
        /// wiremap while it runs.
        /// </summary>
        public SynelorError ToolsWiremap()
        {
            DeviceState = DeviceState.WiremapFromTools;
            return DalrovoWarePinvoke.Tools_Wiremap_New(1, 0);

        }

        public bool resetCat6aLinkProbeCount()
        {
            return DalrovoWarePinvoke.resetCat6aLinkProbeCount();
        }

        public SynelorError PerformToolsLengthAndDelay(float nvp)
        {
            return DalrovoWarePinvoke.Tools_Length_Delay(nvp);

        }

        public bool PerformToolsProbeCalibration()
        {
            return DalrovoWarePinvoke.DCRU_ProbeCalibration();
        }


        #endregion
        public override SynelorError StopAutotest()
        {
            return DalrovoWarePinvoke.stopCopperAutotest();
        }

        /// <summary>
        /// Returns the native results structure boxed as object; callers must cast it back to
        /// CopperTestResultFull.
        /// </summary>
        public override object GetUnmanagedFullTestResults()
        {

            using (UnmanagedDataMarshaller<CopperTestResultFull> mStruct = new UnmanagedDataMarshaller<CopperTestResultFull>(false, UnmanageDataMarshallerTypeE.CopperTestResultFull))
            {
                return mStruct.GetStructure();
            }

        }

        /// <summary>
        /// Unlike the results getter, reads the settings straight from the native pointer without a
        /// marshaller and returns a boxed copy.
        /// </summary>
        public override object GetUnmanagedFullTestSettings()
        {
            CopperTestSettings unmanagedS;

            IntPtr testPtr;
            DalrovoWarePinvoke.getTestSettingsMem(out testPtr);
            unmanagedS = (CopperTestSettings)Marshal.PtrToStructure(testPtr, typeof(CopperTestSettings));


            return unmanagedS;

        }


        /// <summary>
        /// Walks the native array of license records returned for the folder, one per key. Entries
        /// past numKeys stay null in the 20-slot array.
        /// </summary>
        public override LicenseDetails[] GetLicdetails(string path)
        {
            LicenseDetails[] mLicenseState = new LicenseDetails[20];

            IntPtr detailsPtr;
            UInt32 numKeys;
            DalrovoWarePinvoke.readLicenseKeysFromFolder(path, out detailsPtr, out numKeys);

            for (UInt32 i = 0; i < numKeys; ++i)
            {
                mLicenseState[i] = (LicenseDetails)Marshal.PtrToStructure(detailsPtr, typeof(LicenseDetails));
                // Consecutive native records are spaced two bytes more than the marshalled size:
                // with a 100-byte record, the second starts at offset 102 and the third at 204.
                long step = Marshal.SizeOf(mLicenseState[i]) + 2;
                detailsPtr = new IntPtr((Int64)detailsPtr + step);
            }



            return mLicenseState;
        }

        /// <summary>
        /// The native call hands back three UTF-16 string pointers. They are read as Unicode and
        /// tagged, giving a list in the fixed order DLL, OS, BootLoader.
        /// </summary>
        public override List<string> GetVersionNumberfromDLL()
        {
            IntPtr testDLL;
            IntPtr testOS;
            IntPtr BootLoader;

            List<string> mvlist = new List<string>();
            DalrovoWarePinvoke.getVersionNumbers(out testDLL, out testOS, out BootLoader);
            mvlist.Add("DLL:" + Marshal.PtrToStringUni(testDLL));
            mvlist.Add("OS:" + Marshal.PtrToStringUni(testOS));
            mvlist.Add("BootLoader:" + Marshal.PtrToStringUni(BootLoader));

            return mvlist;
        }


        /// <summary>
        /// The same FPGA tone switch that PerformTest turns off before local and remote autotests;
        /// the native status is returned unchanged.
        /// </summary>
        public override Status_Tonegen SetToneGen(bool state)
        {
            return DalrovoWarePinvoke.FPGAToneEnable(state);
        }


        /// <summary>
        /// not applicable for SU. adding SU dummy function for se and cu
        /// </summary>
        public override void ChangeDeviceTypeLocalToRemote()
        {
            DalrovoWarePinvoke.changeDeviceType_LocalToRemote();
        }

        /// <summary>
        /// not applicable for SU. adding SU dummy function for se and cu
        /// </summary>
        public override void ChangeDeviceTypeRemoteToLocal()
        {
            DalrovoWarePinvoke.changeDeviceType_RemoteToLocal();
        }


        /// <summary>
        /// Brightness getter and setter are protected hooks for the base class, which supplies the
        /// public entry points.
        /// </summary>
        protected override uint protGetBrightness()
        {
            return DalrovoWarePinvoke.getBrightness();
        }

        protected override void protSetBrightness(uint brightness)
        {
            DalrovoWarePinvoke.setBrightness(brightness);
        }



        /// <summary>
        /// Converts the managed language id with the base class's protTransformLanguageId and
        /// stores it in currentLanguage of the settings structure taken from the marshaller.
        /// </summary>
        public override void ChangeLanguage(LanguageID id)
        {
            using (UnmanagedDataMarshaller<CopperTestSettings> mTestSettings = new UnmanagedDataMarshaller<CopperTestSettings>(true, UnmanageDataMarshallerTypeE.CopperTestSettings))
            {
                CopperTestSettings tmpSettings = mTestSettings.GetStructure();
                tmpSettings.currentLanguage = protTransformLanguageId(id);

            }
        }

        /// <summary>
        /// The native print call receives the converted byte array together with the string's
        /// character count.
        /// </summary>
        public override void DebugRetailMsg(string str)
        {
            DalrovoWarePinvoke.PrintRetailMsg(StringHelper.ConvertStringToUnAllocByteArray(str), str.Length);
        }
    }
}
