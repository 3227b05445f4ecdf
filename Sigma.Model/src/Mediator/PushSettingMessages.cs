/*
 * Builds outgoing messages for the far-end unit and sends them through the ISigmaComm given to
 * SetISigmaComm, which must be called before any push. Settings, label and data-view pushes each
 * fill a container (SigmaCommData or RemoteViewData), serialize it to bytes in
 * sendSigmaMsgData<T>, and hand the resulting SigmaMsgData to a background task that calls
 * SendSigmaMessage. Settings snapshots come from getDataForRemoteOnly, which deep-copies the
 * current test settings, blanks some fields and bundles them with system, label and project
 * settings. Several pushes send nothing, or send no settings, unless the instance was built with
 * isLocal true.
 */
using Sigma.Model;
using Sigma.Model.Communications;
using Sigma.Model.Data;
using Sigma.Model.Profile;
using Sigma.Model.Utilities;
using System;
using Talrevio.APIs.DatabaseModule;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace Sigma.Model.Mediator
{
    public class PushSettingMessages :IPushMessages
    {
        private SigmaModelMediatorFacade mSigmaModelMediatorFacade;
        private ISigmaComm mISigmaComm = null;
        /// <summary>
        /// Selects copper handling in getDataForRemoteOnly: the cached profile is compared, and the
        /// profile name possibly replaced, only when this is true.
        /// </summary>
        private readonly bool mIsCopper;
        /// <summary>
        /// When false, PushSettingsToRemote and PushDataViewToRemote send nothing,
        /// getDataForRemoteOnly returns null, and PushLabelToFarEnd sends the label without
        /// settings.
        /// </summary>
        private readonly bool mIsLocal;
        public PushSettingMessages(SigmaModelMediatorFacade a, bool isCopper,bool isLocal)
        {
            mSigmaModelMediatorFacade = a;
            this.mIsCopper = isCopper;
            this.mIsLocal = isLocal;
        }

        public void SetISigmaComm(ISigmaComm sigmaComm)
        {
            this.mISigmaComm = sigmaComm;
        }

		/// <summary>
		/// Static, so settings pushes from every instance of this class are serialized against each
		/// other, not only those of one instance.
		/// </summary>
		private static readonly object lockObj = new object();


        /// <summary>
        /// Returns null for a non-local instance. Fields are cleared on a protobuf deep copy of the
        /// fetched settings, so clearing the recent lists and saved fiber limit fields, and
        /// replacing AutoTestInfo, affect only the copy that is sent.
        /// </summary>
        private DataForRemoteOnly getDataForRemoteOnly()
        {
            if (!mIsLocal)
            {
                return null;
            }
            DebuggerFactory.DefaultDebugger.WriteLine("getDataForRemoteOnly");

            ConsolidatedSettings settingsData = mSigmaModelMediatorFacade.ManagedTestSetting.FetchData();

            IDeepClone deepCloner = IDeepClonerFactory.GetDefaultDeepCloner();
            ConsolidatedSettings DataToSend = deepCloner.DeepClone(settingsData);
            DataToSend.TestSettingsCu.RecentListLimit = null;
            DataToSend.TestSettingsCu.RecentListCable = null;
            DataToSend.TestSettingsCu.RecentListLimitConnector = null;
            DataToSend.TestSettingsFx.fiberLimitSaved.fiber_network_limit_idx = null;
            DataToSend.TestSettingsFx.fiberLimitSaved.fiber_network_limit_type = null;
            // AutoTestInfo is replaced with an empty container that carries only the current
            // trimmed cable label.
            DataToSend.AutoTestInfoManaged = AutoTestInfoCommonManaged.GetEmptyContainer();
            DataToSend.AutoTestInfoManaged.CableLabel = mSigmaModelMediatorFacade.LabelManagerController.GetCurrentTrimmedLabel();

            if (this.mIsCopper)
            {

                // If the copper settings no longer match the cached profile they name, the
                // snapshot is sent under the name Custom instead of that profile name.
                ProfileData profileData = this.mSigmaModelMediatorFacade.ProfileControllerOps.GetProfileDataCached(DataToSend.TestSettingsCu.ProfileName);
                if (!ProfileUtilities.IsSame(profileData, DataToSend.TestSettingsCu))
                {
                    DataToSend.TestSettingsCu.ProfileName = "Custom";
                }

            }
            SystemSettingsData systemSettingsData = this.mSigmaModelMediatorFacade.ManagedSystemSetting.FetchData();

            LabelSettingsData labelData = mSigmaModelMediatorFacade.LabelSettingData.FetchData();

            // The timestamp is UTC from SigmaDateTime; the length unit and date format both come
            // from the system settings.
            return new DataForRemoteOnly() { ConsolidatedData = DataToSend, LengthMetricUnit = systemSettingsData.LengthMetricUnit, LabelData = labelData,ProjectSetting=this.mSigmaModelMediatorFacade.ProjectSettings.FetchData(),DateTimeFormat=systemSettingsData.DateTimeFormat, dateTime= this.mSigmaModelMediatorFacade.SigmaDateTime.GetUtcTime() };
        }

        #region sync Data to remote
        /// <summary>
        /// The snapshot is built and sent inside the static lock, so concurrent settings pushes
        /// cannot interleave; the work is run through ThreadPoolHelper.StaticStartJoin.
        /// </summary>
        public void PushSettingsToRemote()
        {
            DebuggerFactory.DefaultDebugger.WriteLine("PushSettingsToRemote");
            DelegateVoidReturnVoidParam thrIndependent = () =>
                {
                    lock (PushSettingMessages.lockObj)
                    {
                        if (!mIsLocal)
                        {
                            return;
                        }
                        DataForRemoteOnly sendData = getDataForRemoteOnly();
                        SigmaCommData data = SigmaCommData.GetContainer();
                        data.bPushSettingToRemote = true;
                        data.DataRemote = sendData;
                        PushSigmaData(data);
                    }
                };
            ThreadPoolHelper.StaticStartJoin(thrIndependent);
        }

        private List<SingleDataPreviewOnList> tempListOfSingleDataPreviewOnList()
        {
            SingleDataPreviewOnList[] previews = new SingleDataPreviewOnList[100];
            for (int n = 0; n < 100; n++)
            {
                SingleDataPreviewOnList s = new SingleDataPreviewOnList();
                s.cableId = "hh" + n;
                s.dateTime = System.DateTime.Now.AddMinutes(n);
                s.passfailtype = Sigma.Model.Data.ResultType.PASS;
                s.testLimitGrade = TestLimitGrade.LIMIT_CAT_3;
                s.testType = Sigma.Model.Data.TestType.COPPER;
                previews[n] = s;
            }
            return new List<SingleDataPreviewOnList>(previews);
        }

        /// <summary>
        /// Every SigmaCommData push goes out as DATA_WITH_LABEL, whichever flags (settings, label,
        /// validation, duplicate) are set in the container.
        /// </summary>
        private void PushSigmaData(SigmaCommData commData)
        {
            sendSigmaMsgData<SigmaCommData>(SigmaCommMsgType.DATA_WITH_LABEL, commData);
        }

        /// <summary>
        /// Maps one compact database row to a preview entry. Overall_Result_E and Test_Type_E are
        /// read as bytes and cast to their enums; Limit_Grade is parsed by name, ignoring case,
        /// only when its trimmed text is not empty, otherwise testLimitGrade keeps its default.
        /// </summary>
        private SingleDataPreviewOnList GetSingleDataPreviewOnListBasedFromSchemaCableDateTimePassFailTestType(DataRow dr)
        {

            SingleDataPreviewOnList s = new SingleDataPreviewOnList();
            s.cableId = Convert.ToString(dr["Cable_Label"]);
            s.dateTime = Convert.ToDateTime(dr["Time_Stamp"].ToString());
            s.passfailtype = (ResultType)Convert.ToByte(dr["Overall_Result_E"]);
           string c= StringHelper.SafeTrimmer(dr["Limit_Grade"].ToString());
            if (!string.IsNullOrEmpty(c))
            {
                s.testLimitGrade = (TestLimitGrade)Enum.Parse(typeof(TestLimitGrade), dr["Limit_Grade"].ToString(), true);
            }
            s.testType = (TestType)Convert.ToByte(dr["Test_Type_E"]);

            return s;
        }

        /// <summary>
        /// Returns null, not an empty list, when the query yields no rows, so a data-view push can
        /// carry a null preview list.
        /// </summary>
        private List<SingleDataPreviewOnList> getActualListFromDb()
        {
            DataTable dt = mSigmaModelMediatorFacade.Db.getAllTestTypeResult(100, DatabaseQueryTypeE.Compact);
            DataRow[] drs = dt.Select();
            int n = drs.Length;
            if (n > 0)
            {
                SingleDataPreviewOnList[] previews = new SingleDataPreviewOnList[n];
                for (int i = 0; i < n; i++)
                {
                    previews[i] = GetSingleDataPreviewOnListBasedFromSchemaCableDateTimePassFailTestType(drs[i]);
                }
                return new List<SingleDataPreviewOnList>(previews);
            }
            return null;
        }


        /// <summary>
        /// Sends the data-view field overview together with the preview list from the database as
        /// one DATA_VIEW message.
        /// </summary>
        public void PushDataViewToRemote()
        {
            if (!mIsLocal)
            {
                return;
            }
            DataViewDataFields dataViewFieldsOverviewToSend = mSigmaModelMediatorFacade.DataViewDataManager.FetchDataViewFields();
            List<SingleDataPreviewOnList> dataPreviewToSend = getActualListFromDb();
            RemoteViewData sendData = new RemoteViewData();
            sendData.dataViewFieldsOverview = dataViewFieldsOverviewToSend;
            sendData.dataPreviewList = dataPreviewToSend;
            sendSigmaMsgData<RemoteViewData>(SigmaCommMsgType.DATA_VIEW, sendData);
        }

        /// <summary>
        /// The label is always trimmed and flagged for the far end; settings are attached only when
        /// pushSettings is true and the instance is local, so both then travel in one message.
        /// </summary>
        public void PushLabelToFarEnd(string lblToTrim, bool informFarEndIsSaved, bool pushSettings)
        {
            DebuggerFactory.DefaultDebugger.WriteLine("PushLabelToFarEnd:"+StringHelper.SafeTrimmer(lblToTrim));
            SigmaCommData commData = SigmaCommData.GetContainer();
            if (pushSettings && this.mIsLocal)
            {
                DataForRemoteOnly sendData = getDataForRemoteOnly();
                commData.DataRemote = sendData;
                commData.bPushSettingToRemote = true;
            }
                RemoteLabelToFarEnd labelToSend = RemoteLabelToFarEnd.GetContainer();
                labelToSend.Label = StringHelper.SafeTrimmer(lblToTrim);
                labelToSend.isSaved = informFarEndIsSaved;
                commData.bPushRemoteLabel = true;
                commData.LabelToSend = labelToSend;
                PushSigmaData(commData);
           
        }

        /// <summary>
        /// Sends the trimmed label with isSaved false and the validation flag set, placed in
        /// LabelToSendForValidation rather than LabelToSend.
        /// </summary>
        public void PushLabelFromRemoteToLocalForValidation(string lblToTrim)
        {
            SigmaCommData commData = SigmaCommData.GetContainer();
            RemoteLabelToFarEnd labelToSend = RemoteLabelToFarEnd.GetContainer();
            labelToSend.Label = StringHelper.SafeTrimmer(lblToTrim);
            labelToSend.isSaved = false;
            commData.bLabelFromRemoteForValidation = true;

            commData.LabelToSendForValidation = labelToSend;
            PushSigmaData(commData);
        }

        /// <summary>
        /// Serializes the payload with MemoryStreamHelper and records its byte length in
        /// LenOfDataArray before the message is handed on for sending.
        /// </summary>
        private void sendSigmaMsgData<T>(SigmaCommMsgType msgType, T dataToSend)
        {
            SigmaMsgData msg = new SigmaMsgData();


            msg.MessageType = msgType;
            msg.DataBytes = MemoryStreamHelper.GetArrayByteFromMemory<T>(dataToSend);

            msg.LenOfDataArray = (uint)msg.DataBytes.Length;



            this.sendSigmaMsgData(msg);

        }
        #endregion

        /// <summary>
        /// Reports a duplicate label by setting DUPLICATE_LABEL_EXISTS; the label is sent as given,
        /// without the trimming the other label pushes apply.
        /// </summary>
        public void InformRemoteThatLabelAlreadyExist(string label)
        {
          
                DebuggerFactory.DefaultDebugger.WriteLine("InformRemoteThatLabelAlreadyExist:" + StringHelper.SafeTrimmer(label));
                SigmaCommData commData = SigmaCommData.GetContainer();
                commData.LabelToSend = RemoteLabelToFarEnd.GetContainer();
                commData.LabelToSend.isSaved = false;
                commData.LabelToSend.Label = label;
                commData.labelDuplicateCommDataOp = LabelSigmaCommDataOpE.DUPLICATE_LABEL_EXISTS;
                PushSigmaData(commData);
        }

        /// <summary>
        /// Uses StaticStart, unlike the StaticStartJoin used for settings, and nothing here reads a
        /// result afterward; mISigmaComm is read inside the delegate, so SetISigmaComm must have
        /// been called before.
        /// </summary>
        private void sendSigmaMsgData(SigmaMsgData msg)
        {
            DebuggerFactory.DefaultDebugger.WriteLine("Send Sigma Msg "+msg.MessageType);

            DelegateVoidReturnVoidParam thrIndependent = () =>
                {
                    mISigmaComm.SendSigmaMessage(msg);
                };
            ThreadPoolHelper.StaticStart(thrIndependent);
        }
    }
}
