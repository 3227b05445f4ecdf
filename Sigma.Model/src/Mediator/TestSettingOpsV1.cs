/*
 * Applies one changed test-setting parameter to the consolidated settings and saves them.
 * `PushManagedTestSettings` fetches the working settings from the facade and casts the incoming
 * object to the type the update kind implies. It writes the value into the copper, fiber or MPO
 * section and recomputes any dependent fields. It then pushes the whole settings object to memory
 * and file. `ThreadProcSendSettingToRemoteOnConnect` forwards the current settings to the remote,
 * one call at a time.
 */
using System;
using Sigma.Model.Data;
using Sigma.Model.ViewMind;


namespace Sigma.Model.Mediator
{
    public class TestSettingOpsV1 : ITestSettingOps
    {
        /// <summary>
        /// Facade that supplies the stored settings, device info, testing rules and the push
        /// controller; every method here works through it.
        /// </summary>
        private SigmaModelMediatorFacade mSigmaModelMediatorFacade;

        public TestSettingOpsV1(SigmaModelMediatorFacade mediatorFacade)
            {
            mSigmaModelMediatorFacade = mediatorFacade;
            }


            /// <summary>
            /// The runtime type of `setting` must match `paramUpdate`, for example `LimitDbData`
            /// for a limit update, or the cast throws `InvalidCastException`. It returns true
            /// whenever it does not throw.
            /// </summary>
            public Boolean PushManagedTestSettings(object setting, TestSettingParameterUpdate paramUpdate)
        {
            ConsolidatedSettings workingTestSetting = mSigmaModelMediatorFacade.ManagedTestSetting.FetchData();
            TestSettingParameterUpdate paramHint = paramUpdate;

            // Device info is read up front because the limit case needs it to decide whether the
            // locator must be turned off.
            DualDeviceInfoManaged deviceInfoManaged_ = mSigmaModelMediatorFacade.DalrovoFacade.Common.GetManagedDualDeviceInfo();
            Boolean customLimit = false;
            LimitDbData limitDbDataTemp;
            CableDbData cableDbDataTemp;
            FiberCableDbData fiberCableDbDataTemp;
            ModalBandwidth modalBandwidth = ModalBandwidth.MM_500MHZ;
            ConnectorDbData connectorDbDataTemp;
            float NVPTemp;
            MPOCableDbData mpoCableDbDataTemp;
            MPOConnectorDbData mPOConnectorDbDataTemp;
            switch (paramHint)
            {
                case TestSettingParameterUpdate.CuCustomLimitAndGroup: // same as CuLimitAndGroup but bIsCustomLimit is true!!!!
                case TestSettingParameterUpdate.CuLimitAndGroup:
                    // Both limit hints share this branch; only the custom flag given to the
                    // recent-list update differs.
                    customLimit = paramHint == TestSettingParameterUpdate.CuCustomLimitAndGroup ? true : false;
                    limitDbDataTemp = (LimitDbData)setting;
                    workingTestSetting.TestSettingsCu.limitDbData = limitDbDataTemp;
                    workingTestSetting.TestSettingsCu.RecentListLimit = CopperUtilities.ProcessLimitRecentList(customLimit, limitDbDataTemp, workingTestSetting.TestSettingsCu.RecentListLimit);
                    // The rule can only turn the locator off; a limit that allows it leaves the
                    // current setting as it was.
                    if( this.mSigmaModelMediatorFacade.TestingRules.Copper_IsLocatorShouldBeDisabled( deviceInfoManaged_ , limitDbDataTemp.LimitStd )==true)
                        {
                        workingTestSetting.TestSettingsCu.LocatorEnabled = false;
                        }


                    // Crossover status and options are recomputed after the new limit is stored,
                    // because both are derived from the updated copper settings.
                    workingTestSetting.TestSettingsCu.Crossover = CopperCrossoverViewMindFactory.DefaultCopperCrossover.GetCrossOverStatus(workingTestSetting.TestSettingsCu);
                    workingTestSetting.TestSettingsCu.Crossoveroptions = CopperCrossoverViewMindFactory.DefaultCopperCrossover.ModifyCrossoverOptionsforlimit(workingTestSetting.TestSettingsCu);
                        // With crossover disabled, the pairing type is forced to T568B.
                        if(workingTestSetting.TestSettingsCu.Crossover==CrossOverE.DISABLED)
                            {
                            workingTestSetting.TestSettingsCu.CablePairingType = CablePairingTypeE.T568B;
                            }
                    break;

                case TestSettingParameterUpdate.CuCable:
                    cableDbDataTemp = (CableDbData)setting;
                    workingTestSetting.TestSettingsCu.cableDbData = cableDbDataTemp;
                    break;

                case TestSettingParameterUpdate.FxCable:
                    fiberCableDbDataTemp = (FiberCableDbData)setting;
                    modalBandwidth = ModalBandwidth.MM_500MHZ; // will be overidden
                    workingTestSetting.TestSettingsFx.fiber_cable = fiberCableDbDataTemp;
        
                    // Grade sets modal bandwidth: OM1 gives 200 MHz, OM2 gives 500 MHz, OM3 gives
                    // 2000 MHz, and OM4 or OM5 give 4700 MHz. For example, an OM3 cable stores
                    // MM_2000MHZ, and any grade not listed keeps the 500 MHz default.
                    switch(fiberCableDbDataTemp.PerformanceGrade)
                        {
                        case FiberCableGradeType.OM1_50:
                        case FiberCableGradeType.OM1_625: modalBandwidth = ModalBandwidth.MM_200MHZ; break;
                        case FiberCableGradeType.OM2_50:
                        case FiberCableGradeType.OM2_625: modalBandwidth = ModalBandwidth.MM_500MHZ; break;
                        case FiberCableGradeType.OM3: modalBandwidth = ModalBandwidth.MM_2000MHZ; break;
                        case FiberCableGradeType.OM4:
                        case FiberCableGradeType.OM5:modalBandwidth = ModalBandwidth.MM_4700MHZ; break;
                        }
                    workingTestSetting.TestSettingsFx.modal_bandwidth = modalBandwidth;

                    break;

                case TestSettingParameterUpdate.CuConnector:
                    connectorDbDataTemp = (ConnectorDbData)setting;
                    workingTestSetting.TestSettingsCu.connectorDbData = connectorDbDataTemp;
                    break;
                case TestSettingParameterUpdate.CuNvp:
                    // `Convert.ToSingle` accepts any convertible numeric or string value. The NVP
                    // is written inside the current cable data, so a later `CuCable` update
                    // replaces it with that cable's own value.
                    NVPTemp = Convert.ToSingle(setting);
                    workingTestSetting.TestSettingsCu.cableDbData.NVP = NVPTemp;
                    break;


                case TestSettingParameterUpdate.MPOCable:
                    mpoCableDbDataTemp = (MPOCableDbData)setting;
                    workingTestSetting.TestSettingsMPO.cable = mpoCableDbDataTemp;
                    // The MPO loss limit is reset from the new cable's performance grade so that
                    // limit and cable stay consistent.
                    workingTestSetting.TestSettingsMPO.loss_limit.SetLoss(mpoCableDbDataTemp.PerformanceGrade);
                    break;
                case TestSettingParameterUpdate.MPOConnector:
                    mPOConnectorDbDataTemp = (MPOConnectorDbData)setting;
                    workingTestSetting.TestSettingsMPO.connector = mPOConnectorDbDataTemp;
                    break;

                // Any hint without a case throws before anything is saved, so the stored settings
                // stay unchanged.
                default:
                    throw new Exception("Unhandled");
            }
            // The whole working settings object is saved, not just the changed field.
            mSigmaModelMediatorFacade.ManagedTestSetting.PushDataToMemoryAndFile(workingTestSetting);
            return true;
        }


        /// <summary>
        /// Static, so the lock is shared by all instances and only one push to the remote runs at a
        /// time across the process.
        /// </summary>
        private static object lockThreadProcSendSettingToRemoteOnConnect = new object();

        public void ThreadProcSendSettingToRemoteOnConnect( )
            {
            lock (lockThreadProcSendSettingToRemoteOnConnect)
                {
                mSigmaModelMediatorFacade.PushMessageController.PushSettingsToRemote();
                }
            }


        }

}
