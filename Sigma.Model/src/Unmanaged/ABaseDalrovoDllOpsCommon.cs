using System.Collections.Generic;

namespace Sigma.Model.Unmanaged
{
    using System;
    using Sigma.Model.ObserverPattern;
    using Sigma.Model.Data;
    using Sigma.Model.Utilities;

    /// <summary>
    /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon
    /// </summary>
    public abstract class ABaseDalrovoDllOpsCommon : IObserveableSubjectDalrovoEvent
    {
        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.mIDalrovoEventHandler
        /// </summary>
        private static IDalrovoEventHandler mIDalrovoEventHandler = null;

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.mIDeviceStateManager
        /// </summary>
        private static IDeviceStateManager mIDeviceStateManager = null;

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.mEventObservers
        /// </summary>
        private static List<IObserverEvent> mEventObservers = new List<IObserverEvent>();

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.mIsTalksetEnabled
        /// </summary>
        private static bool mIsTalksetEnabled = true;

        /// <summary>
        /// Constructor for Dalrovo Dlll Ops.
		/// isCopper is set to false for FiberWare implementation
		/// Copper implementation has a value of true
        /// </summary>
        public ABaseDalrovoDllOpsCommon(Boolean isCopper)
        {
            // The event handler and state manager are static and created once, by whichever
            // subclass is built first; that first subclass's isCopper value and instance apply for
            // later subclasses too.
            if (mIDalrovoEventHandler == null)
            {
				mIDalrovoEventHandler = new DalrovoEventHandlerV1(this, isCopper);
            }

            if (mIDeviceStateManager == null)
            {
                // Device state is shared by every instance, since the manager is static.
                mIDeviceStateManager = new DeviceStateManagerV1();
            }
        }


        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.IncreaseBrightness
        /// </summary>
        public void IncreaseBrightness()
        {
            uint brightness = protGetBrightness();
            // Brightness steps by 3 and wraps once it reaches 15. Example: 15 becomes 3, 12
            // becomes 15, 13 becomes 16.
            if (brightness >= 15)
            {
                brightness = 0;
            }
            brightness += 3;
            protSetBrightness(brightness);
        }

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.PerformCalibration(Sigma.Model.Data.CalDirection)
        /// </summary>
        public abstract SynelorError PerformCalibration(CalDirection dir);

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.AutoPowerOffIntervalMinutes(System.Int32)
        /// </summary>
        public abstract SynelorError AutoPowerOffIntervalMinutes(int interval);

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.SetSleepInterval(System.Int32)
        /// </summary>
        public abstract SynelorError SetSleepInterval(int interval);

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.PerformTest(Sigma.Model.Data.AutoTestType)
        /// </summary>
        public abstract SynelorError PerformTest(AutoTestType t);

        
        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.LoadLimitFile(System.String)
        /// </summary>
        public abstract Data.SynelorError LoadLimitFile(string filename);

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.TurnOffLcd
        /// </summary>
        public abstract void TurnOffLcd();

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.TurnOnLcd
        /// </summary>
        public abstract void TurnOnLcd();

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.TurnOnTouchButtonLed(Sigma.Model.Data.WireXpertLedEnum)
        /// </summary>
        public abstract void TurnOnTouchButtonLed(WireXpertLedEnum ledEnum);


        /// <summary>
        /// Initializes the event thread.
        /// </summary>
        /// <returns>Synelor error status</returns>
        public SynelorError InitializeEventThread()
        {
            return mIDalrovoEventHandler.InitializeEventThread();
        }

        /// <summary>
        /// Stops the event thread.
        /// </summary>
        /// <returns>Synelor error status</returns>
        public SynelorError StopEventThread()
        {
            return mIDalrovoEventHandler.StopEventThread();
        }

        /// <summary>
        /// Gets the device state.
        /// </summary>
        public DeviceState DeviceState
        {
            get
            {
                return mIDeviceStateManager.DeviceState;
            }
            set
            {
                mIDeviceStateManager.DeviceState = value;
            }
        }

        /// <summary>
        /// Gets the last working device state.
        /// </summary>
        public DeviceState DeviceStateLastWorkingState
        {
            get
            {
                return mIDeviceStateManager.DeviceStateLastWorkingState;
            }
        }

        /// <summary>
        /// Registers an observer.
        /// </summary>
        /// <param name="o">Observer object</param>
        public void RegisterObserver(IObserverEvent o)
        {
            // Duplicates are ignored, so each observer is notified at most once per event.
            if (mEventObservers.Contains(o) == false)
                mEventObservers.Add(o);
        }

        /// <summary>
        /// Removes an observer.
        /// </summary>
        /// <param name="o">Observer object</param>
        public void RemoveObserver(IObserverEvent o)
        {
            if (mEventObservers.Contains(o))
                mEventObservers.Remove(o);
        }

        /// <summary>
        /// Notifies all the observers.
        /// </summary>
        public void NotifyObservers(DalrovoEventId id)
        {
            // The count is taken once before the loop, so an observer added during notification is
            // not called for that event.
            int numObservers = mEventObservers.Count;
            if (numObservers != 0)
            {
                for (int i = 0; i < numObservers; i++)
                    mEventObservers[i].Update(id);
            }
        }

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.GetRemainBatteryCapacity(Sigma.Model.Data.DeviceTypeNearFar)
        /// </summary>
        public PowerStatusManaged GetRemainBatteryCapacity(DeviceTypeNearFar d)
        {
            var dev = GetManagedDualDeviceInfo();
            // Any value other than near reads the far device's power status.
            if (d == DeviceTypeNearFar.DEVICE_TYPE_NEAR)
            {
                return dev.NearDeviceInfo.powerStatus;
            }
            else
            {
                return dev.FarDeviceInfo.powerStatus;
            }
        }

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.GetManagedDualDeviceInfo
        /// </summary>
        public DualDeviceInfoManaged GetManagedDualDeviceInfo()
        {
            // A new snapshot is read from unmanaged memory on every call; the marshaller is
            // disposed once the managed copy has been built.
            using (UnmanagedDataMarshaller<DualDeviceInfo> mm = new UnmanagedDataMarshaller<DualDeviceInfo>(false, UnmanageDataMarshallerTypeE.DualDeviceInfo))
            {

                var a = mm.GetStructure();
                return DualDeviceInfoManaged.GetDualDeviceInfoManagedFromUnmanagedDualDeviceInfo(ref a);
            }
        }

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.SetTalksetState(System.Boolean)
        /// </summary>
        public void SetTalksetState(bool enabled)
        {
            mIsTalksetEnabled = enabled;
        }

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.ToggleTalkSet
        /// </summary>
        public TalksetStates ToggleTalkSet()
        {
            TalksetStates status = TalksetStates.TALKSET_ON_FAIL;
            // While the talkset is disabled, the hardware is not touched and TALKSET_ON_FAIL is
            // returned.
            if (mIsTalksetEnabled)
            {
                status = protToggleTalksetButton();
            }
            return status;
        }

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.RebootDevice
        /// </summary>
        public abstract void RebootDevice();

        public abstract void PowerOffDevice();

        /// <summary>
        /// Gets the unit's brightness.
        /// </summary>     
        /// <returns>Returns the brightness(int)</returns>        
        protected abstract UInt32 protGetBrightness();

        /// <summary>
        /// Sets the brightness.
        /// </summary>
        /// <param name="brightness">Unit's brightness</param>   
        protected abstract void protSetBrightness(UInt32 brightness);

        /// <summary>
        /// Toggles the talkset button.
        /// </summary>
        protected abstract TalksetStates protToggleTalksetButton();

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.DebugRetailMsg(System.String)
        /// </summary>
        public abstract void DebugRetailMsg(string str);

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.SetSpeaker(System.Boolean)
        /// </summary>
        public abstract SynelorError SetSpeaker(bool isEnabled);

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.SetTouchClickTone(System.Boolean)
        /// </summary>
        public abstract SynelorError SetTouchClickTone(bool isEnabled);

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.SetVoicePrompt(System.Boolean)
        /// </summary>
        public abstract SynelorError SetVoicePrompt(bool isEnabled);

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.SetVolumeLevel(System.Byte)
        /// </summary>
        public abstract SynelorError SetVolumeLevel(byte volume);

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.TouchScreenCalibration
        /// </summary>
        public abstract SynelorError TouchScreenCalibration();

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.RemoteRequestDataFromLocal
        /// </summary>
        public abstract SynelorError RemoteRequestDataFromLocal();

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.LocalAckDataIsReady
        /// </summary>
        public abstract SynelorError LocalAckDataIsReady();

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.InformOtherEndResultIsAlreadySaved
        /// </summary>
        public abstract void InformOtherEndResultIsAlreadySaved();

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.ContinueAutotestProbeWorn(System.Boolean)
        /// </summary>
        public abstract SynelorError ContinueAutotestProbeWorn(bool isLocal);

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.IsFarEndConnected
        /// </summary>
        public abstract bool IsFarEndConnected();

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.IsFarEndConnected(Sigma.Model.Data.DualDeviceInfoManaged)
        /// </summary>
        public abstract bool IsFarEndConnected(DualDeviceInfoManaged dev);

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.ToggleAutoTestOnConnection(System.Boolean)
        /// </summary>
        public abstract bool ToggleAutoTestOnConnection(bool s);

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.StartUpgrade
        /// </summary>
        public abstract bool StartUpgrade();

        /// <summary>
        /// Switches the unit's USB function to another class (the PC connect screen uses 2 to
        /// expose the storage to the PC and 3 on eject; the developer page offers 1 to 3).
        /// </summary>
        public abstract SynelorError ChangeUSBFunctionClass(int usbFunctionClass);

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.StopAutotest
        /// </summary>
        public abstract SynelorError StopAutotest();
      
        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.GetUnmanagedFullTestResults
        /// </summary>
        public abstract object GetUnmanagedFullTestResults();

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.GetUnmanagedFullTestSettings
        /// </summary>
        public abstract object GetUnmanagedFullTestSettings();

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.GetLicdetails(System.String)
        /// </summary>
        public abstract LicenseDetails[] GetLicdetails(string path);

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.GetVersionNumberfromDLL
        /// </summary>
        public abstract List<String> GetVersionNumberfromDLL();


        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.SetToneGen(System.Boolean)
        /// </summary>
        public abstract Status_Tonegen SetToneGen(bool state);

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.ExitTest
        /// </summary>
        public abstract SynelorError ExitTest();

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.Initialize
        /// </summary>
        public abstract SynelorError Initialize();

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.AppIsReady
        /// </summary>
        public abstract SynelorError AppIsReady();

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.ChangeDeviceTypeLocalToRemote
        /// </summary>
        public abstract void ChangeDeviceTypeLocalToRemote();

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.ChangeDeviceTypeRemoteToLocal
        /// </summary>
        public abstract void ChangeDeviceTypeRemoteToLocal();

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.ChangeLanguage(Sigma.Model.Data.LanguageID)
        /// </summary>
        public abstract void ChangeLanguage(LanguageID id);

        /// <summary>
        /// Sigma.Model.Unmanaged.ABaseDalrovoDllOpsCommon.protTransformLanguageId(Sigma.Model.Data.LanguageID)
        /// </summary>
        protected LanguageID protTransformLanguageId(LanguageID id)
        {
            // Traditional Chinese is sent to the device as Chinese; all other languages pass
            // through unchanged.
            if (id == LanguageID.ID_TraditionalChinese)
            {
                id = LanguageID.ID_Chinese;
            }
            return id;
        }
    } 
}
