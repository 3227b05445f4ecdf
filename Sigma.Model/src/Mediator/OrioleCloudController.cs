/*
 * Serves the instrument end of a text command link. Each string from the communication interface
 * arrives in NotifyString, which parses it as an SCPI command, acts on it and may answer with one
 * JSON line. The commands cover instrument info, storing downloaded JSON task configurations,
 * listing, reading and acknowledging test-data and result files, and querying or selecting the
 * active task. LoadConfig turns a stored JSON configuration into site, project, label,
 * test-setting and limit state; both WriteJson and TaskActiveCommand rely on it. GetNameFromFlowId
 * and GetListOfWorkFlowId scan the configuration folder by workflow id, and the icount counter is
 * shared between NotifyString and the PopupHandler thread.
 */
using System;
using System.Collections.Generic;
using Sigma.Model.Communications;
using Sigma.Model.Data.Cloud;
using Sigma.Model.Data;
using Sigma.Model.Utilities;
using System.Threading;
using Sigma.Model.Labeling;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using Sigma.Model.Site;
using Talrevio.APIs.DatabaseModule;
using System.IO;

namespace Sigma.Model.Mediator
{
    /// <summary>
    /// Registers itself with the communication interface as the notification target, so incoming
    /// command strings are handled here. Stored configurations are matched by workflow id, which
    /// ties files, labels and result entries together.
    /// </summary>
    public class OrioleCloudController : ABaseComplexCloudController, INetworkNotification
    {
        /// <summary>
        /// Used by the background task queued at the end of LoadConfig to reload the limit file
        /// after a copper or coax configuration is applied.
        /// </summary>
        private ILimitLoader mILimitLoader;

        private SigmaModelMediatorFacade mSigmaModelMediatorFacade;
        /// <summary>
        /// Parser that turns each incoming string into ScpiData; its scpiCommandE value selects the
        /// branch taken in NotifyString.
        /// </summary>
        private IScpi mIscpi = IScpiFactory.DefaultScpiParser;
        /// <summary>
        /// Asked to refresh the display as the last step of a successful LoadConfig.
        /// </summary>
        private IViewAutoRefreshValueDisplay mIViewAutoRefreshValueDisplay;
        /// <summary>
        /// Progress counter for the busy popup. PopupHandler increments it once a second and closes
        /// the popup once it exceeds 25. NotifyString resets it to 0 to extend the popup and sets
        /// it to 22 to shorten it.
        /// </summary>
        private int icount;

        public OrioleCloudController(SigmaModelMediatorFacade mediatorFacade,
                                     ILimitLoader limitLoader,
                                     IViewAutoRefreshValueDisplay iViewRefresh)
        {
            // Makes sure the configuration folder exists before WriteJson saves files there and
            // the listing methods scan it.
            DirectoryHelper.CreateDirectoryIfNotExistOnly("\\ResidentFlash2\\SigmaData\\OrioleConfJson\\");
            mSigmaModelMediatorFacade = mediatorFacade;
            mILimitLoader = limitLoader;
            mIViewAutoRefreshValueDisplay = iViewRefresh;
        }

        public override ABaseCommInterface CommInterface
        {
            get
            {
                return this.protCommInterface;
            }

            set
            {
                // A null value is replaced by a dummy interface rather than stored, so later calls
                // still reach an object when a dummy is set.
                if (value == null)
                {
                    this.SetDummyCommInterface();
                }
                else
                {
                    this.protCommInterface = value;
                }

                if (this.protCommInterface != null)
                {
                    // Subscribing here routes incoming strings to NotifyString; without it the
                    // controller would never see commands.
                    this.protCommInterface.SetINetworkNotification(this);
                }
            }
        }

        public override CommInterfaceType GetCommInterface()
        {
            if (this.protCommInterface == null)
                return CommInterfaceType.Unknown;
            // The comparison is on the exact runtime type, so a subclass of either transport
            // reports Unknown.
            if (this.protCommInterface.GetType() == typeof(BluetoothRfCommSpp))
            {
                return CommInterfaceType.Bluetooth;
            }
            else if (this.protCommInterface.GetType() == typeof(CommTcpServer))
            {
                return CommInterfaceType.Wifi;
            }
            return CommInterfaceType.Unknown;
        }

        public override void Start()
        {
            // Requires CommInterface to have been assigned first, because protCommInterface is
            // used here without a null check.
            this.protCommInterface.RunThread();
        }

        public void NotifyString(string message)
        {
            // A command with no matching case leaves jsontobesent null, so nothing is written
            // back.
            ScpiData data = mIscpi.ParseString(message);
            string jsontobesent = null;
            switch (data.scpiCommandE)
            {
                case ScpiCommandE.InstrumentInfo:
                    {
                        JsonInstrumentInfo jii = new JsonInstrumentInfo();
                        // All fields come from the near device. The serial number fills both
                        // serial and uniqueid, and the software revision fills both swOpt and
                        // version.
                        var mdd = mSigmaModelMediatorFacade.DalrovoFacade.Common.GetManagedDualDeviceInfo();
                        var ndi = mdd.NearDeviceInfo;
                        var bt = ndi.brandType;
                        jii.command = "ESCW:INFO?";
                        jii.assetType = "Certifier";
                        jii.model = GlobalDictionaries.GetDeviceTypeString(bt);
                        jii.serial = ndi.SerialNumber;
                        jii.uniqueid = ndi.SerialNumber;
                        jii.swOpt = ndi.SoftwareRev;
                        jii.hwOpt = ndi.HardwareRev;
                        jii.version = ndi.SoftwareRev;
                        jsontobesent = JsonSerializerFactory.DefaultJsonSerializer.Serialize(jii);
                    }

                    break;
                case ScpiCommandE.WriteJson:
                    TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("WriteJson start");
                    try
                    {
                        // The parsed payload is used only through IJsonCableSetOps. Its trimmed
                        // JSON name becomes the file name under which the raw content is saved.
                        KeyValuePair<OrioleMediaType, object> pair = OrioleJsonInterpreterFactory.DefaultOrioleJsonInterpreter.ParseJson(data.jsonRawStringContent);
                        IJsonCableSetOps j = pair.Value as IJsonCableSetOps;
                        string name = j.GetJsonName();
                        name = StringHelper.SafeTrimmer(name);
                        // The workflow id is read from the raw content here, while the other
                        // lookups read it from stored files.
                        long? projectid = OrioleJsonInterpreterFactory.DefaultOrioleJsonInterpreter.GetWorkFlowId(data.jsonRawStringContent);

                        if (projectid.HasValue)
                        {
                            ///Driven by Oriole's request, 
                            ///If there are file with same name and flow id, it will change to new flow id based on the new copy from Oriole

                            string oldname = GetNameFromFlowId(projectid.Value);
                            string newfullpath = OrioleUtility.GetJsonFullPath(name, false);

                            // Replacement case: an existing file already carries this workflow id,
                            // or a file with the new name exists. The old file is the one found by
                            // id, or else the file at the new path.
                            if (oldname != null || File.Exists(newfullpath))
                            {
                                string oldfilehandle = (oldname != null) ? OrioleUtility.GetJsonFullPath(oldname, false) : newfullpath;

                                FileHelper.DeleteUnconditional(oldfilehandle);

                                // The label file belonging to the replaced configuration is
                                // removed as well, so labels from the old copy are not reused.
                                mSigmaModelMediatorFacade.LabelManagerController.FileBasedLabelManager.DeleteWorkflowLbtFile(FileHelper.Encodestring(oldname));

                                FileHelper.CreateFilewithContents(OrioleUtility.GetJsonFullPath(name, false), data.jsonRawStringContent);

                                // The user is told to reload, since the content on disk has
                                // changed under the same workflow id.
                                mSigmaModelMediatorFacade.SigmaMessageBox.ShowMessageBoxOk(mSigmaModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.RemindReloadJson));
                            }
                        }

                        // The raw JSON is written for every download, whether or not a replacement
                        // happened above.
                        FileHelper.CreateFilewithContents(OrioleUtility.GetJsonFullPath(name, false), data.jsonRawStringContent);

                        LabelSettingsData labelSettingsData = mSigmaModelMediatorFacade.LabelSettingData.FetchData();
                        // Reload only when the download is the active task. In workflow mode the
                        // ids must match, and outside it the id is compared with -1. A null id
                        // compares unequal. A match on the loaded label file name also counts.
                        if (projectid == (labelSettingsData.IsWorkflowMode() ? labelSettingsData.ProjectOrioleId : -1) || name == labelSettingsData.LbtFilename)
                        {
                            /// Oriole task is modified while currently loaded 
                            bool loadconfigok = LoadConfig(name);
                            // After a successful load, old results are cleared, the setup LED is
                            // lit and the UI moves to the setup state. A false return from
                            // LoadConfig leaves all three untouched.
                            if (loadconfigok)
                            {
                                mSigmaModelMediatorFacade.TestResultsContainer.ClearAllTestResults();
                                mSigmaModelMediatorFacade.DalrovoFacade.Common.TurnOnTouchButtonLed(WireXpertLedEnum.LED_SETUP);
                                mSigmaModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.TouchLens_Setup, true);
                            }
                        }
                    }
                    catch
                    {
                        // Any exception in parsing, saving or LoadConfig ends up here and only
                        // shows a download-failure message; no JSON reply is sent.
                        mSigmaModelMediatorFacade.SigmaMessageBox.ShowMessageBoxOk(mSigmaModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.DownloadFailReason));
                    }

                    TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("WriteJson end");
                    break;
                case ScpiCommandE.StorListwsd:
                    {
                        // A modal busy box is shown first; the PopupHandler thread started next
                        // closes it later based on icount.
                        this.mSigmaModelMediatorFacade.SigmaMessageBox.ShowModalMode(mSigmaModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.RemindBusy));
                        Thread.Sleep(1000);
                        ThreadHelper.CreateThread(new DelegateVoidReturnVoidParam(PopupHandler), true).Start();
                        // The reset happens after the thread starts, so the popup stays up for
                        // roughly 26 one-second ticks unless a later .wsd acknowledgement raises
                        // icount to 22.
                        icount = 0;
                        List<string> filelist = FileHelper.GetFileList("\\ResidentFlash\\Test Data\\", "*.wsd", true, true);
                        JsonStoreListReply jsr = new JsonStoreListReply();
                        jsr.command = ":ESCW:STOR:LIST:ALL?";
                        foreach (string filename in filelist)
                        {
                            // SetFile has to come before Segments is read, because the segment
                            // count is taken from the shared Base64 file object for the file just
                            // set.
                            Base64FileOpFactory.GetDefaultIBase64FileOp.SetFile("\\ResidentFlash\\Test Data\\" + filename);
                            JsonStoreListReplyFileList jsrfl = new JsonStoreListReplyFileList();
                            // Test-data entries carry project id 0 and type wsd; only the segment
                            // count varies per file.
                            jsrfl.projectID = 0;
                            jsrfl.name = filename;
                            jsrfl.type = "wsd";
                            jsrfl.segments = Base64FileOpFactory.GetDefaultIBase64FileOp.Segments;
                            jsr.fileList.Add(jsrfl);
                        }

                        jsontobesent = JsonSerializerFactory.DefaultJsonSerializer.Serialize(jsr);
                        break;
                    }

                case ScpiCommandE.StorList:
                    FileHelper.GetFileList("\\ResidentFlash\\Test Data\\", "*.wsd", true, true);
                    JsonStoreListReply jsr2 = new JsonStoreListReply();
                    jsr2.command = ":ESCW:STOR:LIST?";
                    {
                        LabelSettingsData labelSettingsData = this.mSigmaModelMediatorFacade.LabelSettingData.FetchData();
                        // Result entries are listed only in workflow mode. Otherwise the reply
                        // goes out with an empty file list.
                        if (labelSettingsData.IsWorkflowMode())
                        {
                            string filenameonly = labelSettingsData.GetFilenameOnlyWithoutExt(false);
                            string fullpath = OrioleUtility.GetJsonFullPath(filenameonly, true);
                            long? workflowid = OrioleJsonInterpreterFactory.DefaultOrioleJsonInterpreter.GetWorkFlowIdFromFilename(fullpath);
                            // The active task's workflow id is recovered from its stored JSON
                            // file, then every element name recorded for that id is listed.
                            List<string> encodedname = this.mSigmaModelMediatorFacade.OrioleFacade.GetList(workflowid.Value);
                            foreach (string encodedstring in encodedname)
                            {
                                OrioleDbDataElement orioletem = this.mSigmaModelMediatorFacade.OrioleFacade.GetElement(encodedstring);
                                JsonStoreListReplyFileList jsrfl = new JsonStoreListReplyFileList();
                                jsrfl.projectID = orioletem.ProjectId;
                                jsrfl.workflowId = orioletem.WorkFlowId;
                                // Names follow the pattern name_workflowId.res; for example,
                                // element abc in workflow 42 becomes abc_42.res. The read and
                                // acknowledge branches parse this pattern back.
                                jsrfl.name = encodedstring + "_" + orioletem.WorkFlowId + ".res";
                                jsrfl.type = "result";
                                jsrfl.segments = 1;
                                jsr2.fileList.Add(jsrfl);
                            }
                        }
                    }

                    jsontobesent = JsonSerializerFactory.DefaultJsonSerializer.Serialize(jsr2);
                    break;
                case ScpiCommandE.TaskListQuery:
                    {
                        // Returns one entry per stored configuration whose workflow id could be
                        // read; files without an id are skipped.
                        List<long> workflowlist = GetListOfWorkFlowId();
                        JsonTaskListReply jtlr = new JsonTaskListReply();
                        jtlr.command = ":ESCW:TASK:LIST?";
                        foreach (long flowid in workflowlist)
                        {
                            jtlr.test_configurations.Add(new JsonTaskListReplySubList(flowid, false));
                        }

                        jsontobesent = JsonSerializerFactory.DefaultJsonSerializer.Serialize(jtlr);
                        break;
                    }

                case ScpiCommandE.TaskActiveQuery:
                    TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("TaskActiveQuery start");
                    {
                        JsonTaskActiveReply jtar = new JsonTaskActiveReply();
                        jtar.command = "ESCW:TASK:ACT?";
                        LabelSettingsData labelSettingsData = this.mSigmaModelMediatorFacade.LabelSettingData.FetchData();
                        // Reports -1 when the unit is not in workflow mode, the same sentinel used
                        // in the WriteJson comparison.
                        jtar.workflowId = labelSettingsData.IsWorkflowMode() ? labelSettingsData.ProjectOrioleId : -1;
                        jsontobesent = JsonSerializerFactory.DefaultJsonSerializer.Serialize(jtar);
                    }

                    TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("TaskActiveQuery end");
                    break;
                case ScpiCommandE.TaskActiveCommand:
                    {
                        TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("TaskActiveCommand start");

                        // A workflow id with no stored file gives a null name. LoadConfig then
                        // returns false, nothing changes and no reply is sent.
                        string name_with_ext = GetNameFromFlowId(data.taskid);
                        // This call is not wrapped in a try block, so exceptions from LoadConfig
                        // propagate out of NotifyString.
                        bool loadconfigok = LoadConfig(name_with_ext);
                        if (loadconfigok)
                        {
                            mSigmaModelMediatorFacade.TestResultsContainer.ClearAllTestResults();
                            mSigmaModelMediatorFacade.DalrovoFacade.Common.TurnOnTouchButtonLed(WireXpertLedEnum.LED_SETUP);
                            mSigmaModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.TouchLens_Setup, true);
                        }

                        TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("TaskActiveCommand end");
                        break;
                    }
                case ScpiCommandE.StorageReadQuery_RD:
                case ScpiCommandE.StorageReadQuery_READ:
                    string filename_with_ext = StringHelper.SafeTrimmer(data.filename);
                    /// ESCW:STOR:RD? {ALL|filenameN}
                    JsonStorReadReply jsr3 = new JsonStorReadReply();
                    // The two read commands differ only in the command text echoed in the reply.
                    if (data.scpiCommandE == ScpiCommandE.StorageReadQuery_RD)
                    {
                        jsr3.command = "ESCW:STOR:RD?";
                    }
                    else
                    {
                        jsr3.command = "ESCW:STOR:READ?";
                    }

                    // A test-data read needs .wsd in the name and no dot-only path segment. A name
                    // matching neither this nor the .res check gets no reply.
                    if (StringHelper.StringContains(filename_with_ext, ".wsd") && IsRelativeToFolder(filename_with_ext))
                    {
                        // Resetting the counter keeps the busy popup open for another stretch
                        // while chunks are read.
                        icount = 0;
                        Base64FileOpFactory.GetDefaultIBase64FileOp.SetFile("\\ResidentFlash\\Test Data\\" + filename_with_ext);
                        string currentfile = this.mSigmaModelMediatorFacade.Db.GetCurrentFile();
                        // The file may be the database currently open. Its connection is closed
                        // before reading so the raw file can be read; the names are compared
                        // case-insensitively.
                        if (currentfile.ToLower() == filename_with_ext.ToLower())
                        {
                            this.mSigmaModelMediatorFacade.Db.closeDBConnection();
                        }

                        string contents = "";
                        try
                        {
                            contents = Base64FileOpFactory.GetDefaultIBase64FileOp.GetChunk((uint)data.segments, true);
                        }
                        finally
                        {
                            // The reopen sits in finally, so the database comes back even if
                            // GetChunk throws. It runs on the thread pool, so the reply does not
                            // wait for it.
                            if (currentfile.ToLower() == filename_with_ext.ToLower())
                            {
                                ThreadPoolHelper.StaticStart(new DelegateVoidReturnVoidParam(() => { this.mSigmaModelMediatorFacade.Db.ReOpenDbAndCheckForVersion(); }));
                            }
                        }

                        jsr3.contents = contents;
                        jsr3.name = filename_with_ext;
                        jsr3.type = "wsd";
                        jsr3.limit = "pass"; /// Always dummy
                        jsr3.modified = false;   /// We assume all data reads is unmodified
                        jsr3.testType = "TESTDATA.WSD";
                        jsontobesent = JsonSerializerFactory.DefaultJsonSerializer.Serialize(jsr3);
                    }
                    else if (StringHelper.StringContains(filename_with_ext, ".res"))
                    {
                        // Strips .res, then cuts at the last underscore to drop the workflow id;
                        // abc_42.res becomes abc_42 and then abc.
                        filename_with_ext = StringHelper.ReplaceString(filename_with_ext, ".res", "");
                        int markerindex = filename_with_ext.LastIndexOf("_");
                        filename_with_ext = filename_with_ext.Substring(0, markerindex);
                        LabelSettingsData labelSettingsData = this.mSigmaModelMediatorFacade.LabelSettingData.FetchData();
                        if (labelSettingsData.IsWorkflowMode())
                        {
                            // Result reads need workflow mode, a known element and an existing
                            // file. If any is missing, no reply is sent.
                            OrioleDbDataElement ode = this.mSigmaModelMediatorFacade.OrioleFacade.GetElement(filename_with_ext);
                            if (ode != null)
                            {
                                // Result files are found under a folder named by project id, using
                                // the encoded element name.
                                string fullpath = "\\ResidentFlash\\TestDataOriole\\" + ode.ProjectId + "\\" + FileHelper.Encodestring(filename_with_ext);
                                if (File.Exists(fullpath))
                                {
                                    string resultcontents = FileHelper.ReadAllText(fullpath);
                                    // The result text is Base64-encoded and the name is rebuilt
                                    // with the element's workflow id, matching the listing format.
                                    jsr3.contents = Base64Utility.Base64EncodeString(resultcontents); ;
                                    jsr3.name = filename_with_ext + "_" + ode.WorkFlowId + ".res"; ;
                                    jsr3.type = "result";
                                    jsr3.projectId = ode.ProjectId;
                                    jsr3.workflowId = ode.WorkFlowId;
                                    jsr3.limit = GlobalDictionaries.IsPassed(ode.ResType);

                                    // A media type outside the three handled ones throws out of
                                    // NotifyString, so no reply is sent.
                                    switch (ode.MediaType)
                                    {
                                        case OrioleMediaType.TwistedPair:
                                            jsr3.testType = "Twisted_Pair_Test";
                                            break;
                                        case OrioleMediaType.Coax:
                                            jsr3.testType = "Coax_Test";
                                            break;
                                        case OrioleMediaType.FiberLossLength:
                                            jsr3.testType = "Loss_Length";
                                            break;
                                        default:
                                            throw new NotImplementedException();
                                    }

                                    jsontobesent = JsonSerializerFactory.DefaultJsonSerializer.Serialize(jsr3);
                                }
                            }
                        }


                    }

                    break;
                case ScpiCommandE.StorageAck:
                    if (StringHelper.StringContains(data.filename, ".wsd"))
                    {
                        // Raising the counter to 22 lets the PopupHandler loop finish after about
                        // four more one-second ticks (23 to 26), closing the busy popup sooner.
                        icount = 22;
                    }
                    else if (StringHelper.StringContains(data.filename, ".res"))
                    {
                        // Parses the name_workflowId.res pattern. For abc_42.res, .res is removed,
                        // 42 is taken after the last underscore and abc is kept before it. Split
                        // on '.' drops anything after a dot in the id part.
                        string filename_with_ext2 = StringHelper.ReplaceString(data.filename, ".res", "");
                        int markerindex = filename_with_ext2.LastIndexOf("_");
                        string workflowstring = filename_with_ext2.Substring(markerindex + 1);
                        workflowstring = workflowstring.Split('.')[0];
                        filename_with_ext2 = filename_with_ext2.Substring(0, markerindex);
                        this.mSigmaModelMediatorFacade.LabelSettingData.FetchData().GetFilenameOnlyWithoutExt(false);
                        // Convert.ToInt32 throws if the id part is not numeric. No reply is sent
                        // for acknowledgements.
                        this.mSigmaModelMediatorFacade.OrioleFacade.DeleteFromList(Convert.ToInt32(workflowstring), filename_with_ext2);     /// From list
                    }

                    break;
            }

            if (jsontobesent != null)
            {
                // The reply is trimmed and terminated with CR LF, so the peer receives exactly one
                // line per answered command.
                this.protCommInterface.WriteData(StringHelper.SafeTrimmer(jsontobesent) + "\r\n");
            }

            jsontobesent = null;
            data = null;

            // A collection is forced after every command, as the JSON strings and file chunks
            // built here can be large.
            GCHelper.GCCollect();
        }

        public void NotifyBytes(byte[] bytemessage)
        {
            /// Oriole does not send anything in bytes
        }

        public override bool IsInProgress()
        {
            if (this.protCommInterface == null)
                return false;
            return this.protCommInterface.IsRunning;
        }

        public override void Stop()
        {
            if (this.protCommInterface != null)
            {
                this.protCommInterface.StopThread();
            }
        }

        public override string[] GetConfigList()
        {
            // Lists the stored JSON configurations in the same folder that WriteJson writes to.
            return FileHelper.GetFileList("\\ResidentFlash2\\SigmaData\\OrioleConfJson\\", "*.json", false, true).ToArray();
        }

        public override bool LoadConfig(string filenameOnly)
        {
            // The marker numbers the performance-log checkpoints so each stage of loading can be
            // timed separately.
            int marker = 0;
            TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("JSON loadconfig" + marker++);

            // A null name, for example from a failed workflow-id lookup, returns false before any
            // file is touched.
            if (filenameOnly == null)
            {
                return false;
            }

            string fullgathname = OrioleUtility.GetJsonFullPath(filenameOnly, false);
            // The workflow id is read from the stored file and used later as the label project id.
            // The JSON text itself is re-parsed below.
            long? tempprojectValue = OrioleJsonInterpreterFactory.DefaultOrioleJsonInterpreter.GetWorkFlowIdFromFilename(fullgathname);
            string name = FileHelper.ReadAllText(fullgathname);


            TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("JSON loadconfig" + marker++);
            KeyValuePair<OrioleMediaType, object> pair = OrioleJsonInterpreterFactory.DefaultOrioleJsonInterpreter.ParseJson(name);
            // At most one of these three casts succeeds, and it decides which settings branch runs
            // further down.
            JsonCoaxCableSet coaxtp = pair.Value as JsonCoaxCableSet;
            JsonTwistedPairCableSet cutp = pair.Value as JsonTwistedPairCableSet;
            JsonFiberLossLengthCableSet fxll = pair.Value as JsonFiberLossLengthCableSet;

            UnitInfoOnBootUp type = this.mSigmaModelMediatorFacade.UnitInfo.UnitTypeOnBootUp;

            // A copper unit rejects a fiber configuration and a fiber unit rejects a non-fiber
            // one. Both return false before any settings change.
            if (type == UnitInfoOnBootUp.Copper && fxll != null)
            {
                return false;
            }
            else if (type == UnitInfoOnBootUp.Fiber && fxll == null)
            {
                return false;
            }

            TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("JSON loadconfig" + marker++);
            ProjectSettingsData projdata = this.mSigmaModelMediatorFacade.ProjectSettings.FetchData();

            TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("JSON loadconfig" + marker++);

            IJsonCableSetOps interpreter = pair.Value as IJsonCableSetOps;/// The only interface one can extract for everything .. !!

            JsonSite site = interpreter.GetSite();

            string siename = site.name;
            string opname = StringHelper.ReturnDefaultValueIfIsNullOrEmpty(interpreter.GetOperatorName(), "Unspecified");
            // The site address is built by joining street and country with no separator, then
            // trimmed to the cloud address length below.
            string siteaddress = site.address.street + site.address.country;
            string jsonname = interpreter.GetJsonName();

            List<JsonCableLabel> labellist = interpreter.GetCableList();

            TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("JSON loadconfig" + marker++);
            /// SiteDb
            SiteDbData sitep = SiteDbData.GetContainer();
            sitep.Name = siename;
            sitep.Name = DbUtilities.TrimSiteName(sitep.Name);
            sitep.Contact = opname;
            sitep.Notes = "";
            sitep.Address = siteaddress;
            sitep.Address = DbUtilities.TrimSiteAddressCloud(sitep.Address);
            // The name returned by VerifyName replaces the trimmed one before the site is stored
            // in project settings.
            sitep.Name = this.mSigmaModelMediatorFacade.SiteFacade.SiteManager.VerifyName(sitep);

            projdata.SiteData = sitep;
            projdata.Operator = opname;

            // Project settings carrying the new site and operator are saved before the site list
            // is updated and the site database is created or opened.
            this.mSigmaModelMediatorFacade.ProjectSettings.PushDataToMemoryAndFile(projdata);

            this.mSigmaModelMediatorFacade.SiteFacade.SiteManager.AddDataToListThenVerifyAndPushToFile(sitep, false);
            this.mSigmaModelMediatorFacade.DbFacadeOps.CreateOrOpenIfExistDbBasedFromSiteName();
            TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("JSON loadconfig" + marker++);

            /// Generate LBT- Big overhead

            string lbtfile = "\\ResidentFlash2\\SigmaData\\OrioleLBT\\" + FileHelper.Encodestring(jsonname) + ".lbt";
            ILbtCreator creator = null;
            // Disposing the creator at the end of the using block completes the label file before
            // labeling is pointed at it.
            using (creator = new LbtCreator(lbtfile, null))
            {
                foreach (JsonCableLabel label in labellist)
                {
                    // Each cable label is written with its workflow id as a second field, linking
                    // labels to workflow entries.
                    creator.PutText(new string[] { label.label, label.workflowId.ToString() }); /// One Contents only
                }
            }

            TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("JSON loadconfig" + marker++);
            /// Enable Labelling
            LabelUiCommonData commondatas = LabelUiCommonData.GetContainer();
            commondatas.LabelType = LabelingTypeE.ZalronexTasks;
            commondatas.lbtFileName = lbtfile;
            // The site name is read back from saved project settings, so labeling uses the name
            // after VerifyName.
            commondatas.siteName = this.mSigmaModelMediatorFacade.ProjectSettings.FetchData().SiteData.Name;
            // Throws if the stored file had no workflow id.
            commondatas.projectId = tempprojectValue.Value;
            this.mSigmaModelMediatorFacade.LabelUiOps.SetLabelingParameter(commondatas);

            TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("JSON loadconfig" + marker++);


            /// Set TestSettings

            ConsolidatedSettings settings = this.mSigmaModelMediatorFacade.ManagedTestSetting.FetchData();
            // A default settings instance supplies values for copper options that the downloaded
            // configuration does not set.
            ConsolidatedSettings settingssubstitute = DefaultDataStorageProvider.CreateDefaultTestSettingManaged<ConsolidatedSettings>();

            bool modified = false;
            bool reloadlimit = false;

            // Coax and twisted pair share this copper path; fiber takes the next branch and any
            // other payload throws.
            if (coaxtp != null || cutp != null)
            {
                LimitDbData limitDbData = LimitDbData.GetContainer();

                limitDbData.IsCustomLimit = false;

                JsonConnectorType connectorInfo = null;

                /// Group 1
                CableDbData cabledata = CableDbData.GetContainer();

                if (coaxtp != null)
                {
                    JsonCableTypeCoax ctc = coaxtp.info.testProfile.cableInfo;
                    cabledata.CableType = CableConnectorType.Coax;
                    // Coax cable data is built directly from the JSON, with one pair and pair
                    // combination P12.
                    cabledata.impedance = (byte)ctc.impedance;
                    cabledata.Manufacturer = ctc.manufacturerName;
                    cabledata.Name = ctc.name;
                    cabledata.numPairs = 1;
                    cabledata.PairComb = "P12";
                    cabledata.NVP = ctc.nvp;
                    // The grade text is matched to a TestLimitGrade name case-insensitively;
                    // unmatched text makes Enum.Parse throw.
                    cabledata.PerformanceGrade = (TestLimitGrade)Enum.Parse(typeof(TestLimitGrade), ctc.performanceGrade, true);

                    /// Group 2.1
                    limitDbData.LimitName = coaxtp.info.testProfile.testsInfo[0].testLimit;
                    limitDbData.LimitStd = coaxtp.info.testProfile.testsInfo[0].testStandard;

                    /// Group 2.2
                    connectorInfo = coaxtp.info.testProfile.connectorInfo;

                    /// 24.09.2019: Driven by Oriole to have symmetric limit always
                    reloadlimit = true;
                    /// END

                }
                else if (cutp != null)
                {
                    JsonTwistedPairTestProfile jtptp = cutp.info.testProfile;
                    JsonCableTypeTwistedPair cabletp = jtptp.cableInfo;
                    // For twisted pair, the cable record is looked up by manufacturer and name,
                    // and only its performance grade is overwritten from the JSON.
                    cabledata = this.mSigmaModelMediatorFacade.DataParamsFacade.CuLimitConnectorCable.GetCableDbData(cabletp.manufacturerName, cabletp.name);
                    TestLimitGrade performanceGrade = CopperDictionary.GetTestLimitGradeFromString(cabletp.performanceGrade);
                    cabledata.PerformanceGrade = performanceGrade;
                    /// Generating DefaultSetting from Json
                    JsonTwistedPairTest tpt = jtptp.testsInfo[0];

                    /// Loading Test Settings
                    /// ConnectorSettingsData may be null..
                    /// 
                    settings.TestSettingsCu.ACWiremapEnabled = tpt.acCoupled;
                    settings.TestSettingsCu.DirectAttachEnabled = tpt.directAttach;
                    settings.TestSettingsCu.LocatorEnabled = tpt.locator;
                    // Pairing is T568B when the pairings text contains a capital B and T568A
                    // otherwise; for example, T568B picks B and T568A picks A.
                    settings.TestSettingsCu.CablePairingType = (tpt.cablePairings.IndexOf('B') == -1) ? CablePairingTypeE.T568A : CablePairingTypeE.T568B;

                    /// Driven by Oriole's request
                    settings.TestSettingsCu.WiremapEnabled = settingssubstitute.TestSettingsCu.WiremapEnabled;
                    settings.TestSettingsCu.MarginalPassFailEnabled = settingssubstitute.TestSettingsCu.MarginalPassFailEnabled;
                    settings.TestSettingsCu.TERAWiremapEnabled = settingssubstitute.TestSettingsCu.TERAWiremapEnabled;
                    settings.TestSettingsCu.SavePhaseDataEnabled = settingssubstitute.TestSettingsCu.SavePhaseDataEnabled;
                    settings.TestSettingsCu.ThreeDbRuleEnabled = settingssubstitute.TestSettingsCu.ThreeDbRuleEnabled;
                    settings.TestSettingsCu.SingleEndedTestEnabled = settingssubstitute.TestSettingsCu.SingleEndedTestEnabled;
                    settings.TestSettingsCu.DCRUP2PTestEnabled = settingssubstitute.TestSettingsCu.DCRUP2PTestEnabled;
                    settings.TestSettingsCu.ShieldIntegrityTestEnabled = settingssubstitute.TestSettingsCu.ShieldIntegrityTestEnabled;
                    settings.TestSettingsCu.Crossover = settingssubstitute.TestSettingsCu.Crossover;
                    settings.TestSettingsCu.Crossoveroptions = settingssubstitute.TestSettingsCu.Crossoveroptions;

                    limitDbData.LimitName = tpt.testLimit;
                    limitDbData.LimitStd = tpt.testStandard;
                    connectorInfo = jtptp.connectorInfo;
                }

                settings.TestSettingsCu.limitDbData = limitDbData;
                settings.TestSettingsCu.cableDbData = cabledata;
                // Both copper branches set connectorInfo, so the connector fields always come from
                // the downloaded JSON.
                settings.TestSettingsCu.connectorDbData.Manufacturer = connectorInfo.manufacturerName;
                settings.TestSettingsCu.connectorDbData.Name = connectorInfo.name;
                settings.TestSettingsCu.connectorDbData.ConnectorType = CopperDictionary.GetCableConnectorTypeFromString(connectorInfo.type);
                settings.TestSettingsCu.connectorDbData.PerformanceGrade = CopperDictionary.GetTestLimitGradeFromString(connectorInfo.performanceGrade);

                // Copper settings are marked for saving and the limit file is marked for reload.
                modified = true;
                reloadlimit = true;
            }
            else if (fxll != null)
            {
                JsonFiberTestLossLength tpt = fxll.info.testProfile.testsInfo[0];
                JsonCableTypeFiber cabletp = fxll.info.testProfile.cableInfo;

                // Bidirectional tests map to TestMethod value 1 and others to 0.
                settings.TestSettingsFx.testMethod = (TestMethod)((tpt.biDirectional) ? 1 : 0);

                // Any test mode containing REMOTE, in any case, selects a remote receiver;
                // otherwise fixed.
                settings.TestSettingsFx.rxConfig = (StringHelper.StringContains(tpt.testMode.ToUpper(), "REMOTE") ? RxMethod.Remote : RxMethod.Fixed);

                settings.TestSettingsFx.calibMethod = CalibMethod.OneJumper;

                // OneJumper is the fallback. A reference method containing 2 is checked before 3,
                // so text containing both digits selects TwoJumper.
                if (StringHelper.StringContains(tpt.referenceMethod, "2"))
                {
                    settings.TestSettingsFx.calibMethod = CalibMethod.TwoJumper;
                }
                else if (StringHelper.StringContains(tpt.referenceMethod, "3"))
                {
                    settings.TestSettingsFx.calibMethod = CalibMethod.ThreeJumper;
                }

                settings.TestSettingsFx.length_limit = (short)tpt.lengthLimit;

                // Each loss value is cast to float before decimal, so it keeps only float
                // precision.
                settings.TestSettingsFx.fiber_limit_data.Loss1 = (decimal)(float)tpt.thresholds.lossPerKmAtWavelength1.value;
                settings.TestSettingsFx.fiber_limit_data.Loss2 = (decimal)(float)tpt.thresholds.lossPerKmAtWavelength2.value;

                // A missing test limit becomes an empty name and then fails the link-validation
                // check.
                string filenameremarker = tpt.testLimit ?? "";

                settings.TestSettingsFx.fiber_limit_data.Name = filenameremarker;

                // Link validation is chosen only when the upper-cased limit name contains both
                // LINK and VALIDATION; in that case the two wavelength losses are copied into its
                // settings too.
                if (StringHelper.IsStringContainAllTheElementsInArray(filenameremarker.ToUpper(), new string[] { "LINK", "VALIDATION" }))
                {
                    settings.TestSettingsFx.IsLinkValidation = true;
                    settings.TestSettingsFx.link_validation.loss_wavelength1 = (float)tpt.thresholds.lossPerKmAtWavelength1.value;
                    settings.TestSettingsFx.link_validation.loss_wavelength2 = (float)tpt.thresholds.lossPerKmAtWavelength2.value;
                }
                else
                {
                    settings.TestSettingsFx.IsLinkValidation = false;
                }

                // Connector and splice counts are narrowed to byte and their losses to float.
                settings.TestSettingsFx.fiber_limit_data.NumConnectors = (byte)tpt.thresholds.numOfConnections.value;
                settings.TestSettingsFx.fiber_limit_data.LossPerConnector = (float)tpt.thresholds.connectorLoss.value;
                settings.TestSettingsFx.fiber_limit_data.NumSplices = (byte)tpt.thresholds.numOfSplices.value;
                settings.TestSettingsFx.fiber_limit_data.LossPerSplice = (float)tpt.thresholds.spliceLoss.value;

                // Standard and cable grade are left unspecified, since the limits here come from
                // the JSON thresholds.
                settings.TestSettingsFx.fiber_limit_data.StandardType = FiberStandardType.Unspecified;
                settings.TestSettingsFx.fiber_limit_data.CableType = FiberCableGradeType.Unspecified;

                // The fiber cable record is looked up by manufacturer and name from the JSON.
                FiberCableDbData fc = this.mSigmaModelMediatorFacade.DataParamsFacade.CuLimitConnectorCable.GetFiberCableDbData(cabletp.manufacturerName, cabletp.name);

                settings.TestSettingsFx.fiber_cable = fc;

                modified = true;
            }
            else
            {
                // A payload that is neither copper nor fiber throws; under WriteJson this becomes
                // the download-failure message.
                throw new NotImplementedException();
            }

            TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("JSON loadconfig" + marker++);

            // Both handled branches set modified, so the settings are saved whenever a
            // configuration is applied.
            if (modified)
            {
                this.mSigmaModelMediatorFacade.ManagedTestSetting.PushDataToMemoryAndFile(settings);
            }

            TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("JSON loadconfig" + marker++);

            if (reloadlimit)
            {
                // Limit loading and pushing settings to the remote side run on the thread pool, so
                // LoadConfig returns before they finish. Fiber configurations skip this step.
                ThreadPoolHelper.StaticStart(
                (DelegateVoidReturnVoidParam)delegate ()
                {
                    this.mILimitLoader.LoadLimitFile();
                    this.mSigmaModelMediatorFacade.PushMessageController.PushSettingsToRemote();
                });
            }

            TimePerfLoggerFactory.DefaultPerformanceLogger.LogTime("JSON loadconfig" + marker++);
            // The display is refreshed and true returned, even though the background limit reload
            // may still be running.
            this.mIViewAutoRefreshValueDisplay.AutoRefreshDisplay();
            return true;
        }

        public List<long> GetListOfWorkFlowId()
        {
            // Collects the workflow id of every stored configuration that has one; duplicates are
            // kept if several files share an id.
            List<long> workflowidlist = new List<long>();

            List<string> files = FileHelper.GetFileList("\\ResidentFlash2\\SigmaData\\OrioleConfJson\\", "*.json", false, true);

            foreach (string filename in files)
            {
                string fullpath = OrioleUtility.GetJsonFullPath(filename, true);
                long? workflowId = OrioleJsonInterpreterFactory.DefaultOrioleJsonInterpreter.GetWorkFlowIdFromFilename(fullpath);
                if (workflowId.HasValue)
                {
                    workflowidlist.Add(workflowId.Value);
                }
            }

            return workflowidlist;
        }

        public string GetNameFromFlowId(long number)
        {
            // Scans stored configurations in listing order and returns the decoded name of the
            // first one with a matching workflow id, or null if none matches.
            List<string> files = FileHelper.GetFileList("\\ResidentFlash2\\SigmaData\\OrioleConfJson\\", "*.json", false, true);

            foreach (string filename in files)
            {
                string fullpath = OrioleUtility.GetJsonFullPath(filename, true);
                long? workflowId = OrioleJsonInterpreterFactory.DefaultOrioleJsonInterpreter.GetWorkFlowIdFromFilename(fullpath);
                if (workflowId.HasValue)
                {
                    if (number == workflowId.Value)
                    {
                        return FileHelper.Decodestring(filename);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Rejects a name containing a path segment made only of dots and spaces with at least two
        /// characters. For example, ..\x.wsd fails on .., while a.wsd and a single . pass. A null
        /// name is rejected.
        /// </summary>
        private static bool IsRelativeToFolder(string relativeName)
        {
            if (relativeName == null)
            {
                return false;
            }

            // Both backslash and forward slash are treated as separators.
            foreach (string part in relativeName.Split('\\', '/'))
            {
                string segment = part.Trim();
                if (segment.Length >= 2 && segment.Trim('.', ' ').Length == 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Runs on its own thread while the busy popup is shown and closes it once icount passes
        /// 25. NotifyString can extend the wait by resetting icount or shorten it by raising it.
        /// </summary>
        public void PopupHandler()
        {
            /// Busy, do nothing
            do
            {
                // Each one-second tick adds one to the shared counter. Starting from 0, about 26
                // ticks pass before the loop exits.
                Thread.Sleep(1000);
                this.icount++;
            }
            while (this.icount <= 25);

            this.mSigmaModelMediatorFacade.SigmaMessageBox.CloseAsync();
        }
    }
}
