// Stand-in for the cloud (SCPI / JSON) message and job types that no file of the project holds,
// written from their callers (OrioleCloudController, OrioleJsonInterpreter, the JSON result
// writers). Field names are the JSON names the callers read and write.
using System.Collections.Generic;

namespace Sigma.Model.Data.Cloud
{
    /// <summary>
    /// Address fields start as empty strings rather than null, so a freshly built site always has
    /// an address whose every part can be read without a null check.
    /// </summary>
    public class JsonAddress
    {
        public string street = "";
        public string city = "";
        public string state = "";
        public string zip = "";
        public string country = "";
    }

    public class JsonSite
    {
        public string name = "";
        public JsonAddress address = new JsonAddress();
    }

    /// <summary>
    /// One level of the location path of a job; JsonCableSetInfo.locationPath holds these as a list
    /// with a type and a name each.
    /// </summary>
    public class JsonLocationPath
    {
        public string type = "";
        public string name = "";
    }

    /// <summary>
    /// One cable (label) of a job and the workflow it belongs to.
    /// </summary>
    public class JsonCableLabel
    {
        public string label = "";
        /// <summary>
        /// Ties this cable to a workflow; it is held apart from JsonCableSetInfo.workflowId, so a
        /// cable can carry its own workflow number.
        /// </summary>
        public long workflowId;
    }

    public class JsonThresholdValue
    {
        /// <summary>
        /// Each threshold is wrapped in its own object, so in JSON every limit below nests as an
        /// object holding a value field rather than a bare number.
        /// </summary>
        public double value;
    }

    public class JsonThresholds
    {
        /// <summary>
        /// All six thresholds are created with the object, so a new JsonThresholds never holds a
        /// null threshold.
        /// </summary>
        public JsonThresholdValue lossPerKmAtWavelength1 = new JsonThresholdValue();
        public JsonThresholdValue lossPerKmAtWavelength2 = new JsonThresholdValue();
        public JsonThresholdValue numOfConnections = new JsonThresholdValue();
        public JsonThresholdValue connectorLoss = new JsonThresholdValue();
        public JsonThresholdValue numOfSplices = new JsonThresholdValue();
        public JsonThresholdValue spliceLoss = new JsonThresholdValue();
    }

    public class JsonCableTypeTwistedPair
    {
        public string name = "";
        public string manufacturerName = "";
        public string performanceGrade = "";
    }

    public class JsonCableTypeCoax
    {
        public string name = "";
        public string manufacturerName = "";
        public string performanceGrade = "";
        public int impedance;
        /// <summary>
        /// Declared as a byte, so this value only holds 0 to 255.
        /// </summary>
        public byte nvp;
    }

    public class JsonCableTypeFiber
    {
        public string name = "";
        public string manufacturerName = "";
        public string performanceGrade = "";
    }

    public class JsonConnectorType
    {
        public string name = "";
        public string manufacturerName = "";
        public string performanceGrade = "";
        public string type = "";
    }

    /// <summary>
    /// Test set-up of a copper (twisted pair or coax) job.
    /// </summary>
    public class JsonTwistedPairTest
    {
        public string testStandard = "";
        public string testLimit = "";
        public string testMode = "";
        public string referenceMethod = "";
        public string cablePairings = "";
        public bool acCoupled;
        public bool directAttach;
        public bool locator;
        public bool biDirectional;
        public double lengthLimit;
        /// <summary>
        /// Created with the test, so the thresholds of a new test can be set without first creating
        /// them.
        /// </summary>
        public JsonThresholds thresholds = new JsonThresholds();
    }

    /// <summary>
    /// Test set-up of a fiber loss / length job.
    /// </summary>
    public class JsonFiberTestLossLength
    {
        public string testStandard = "";
        public string testLimit = "";
        public string testMode = "";
        public string referenceMethod = "";
        public string cablePairings = "";
        public bool acCoupled;
        public bool directAttach;
        public bool locator;
        public bool biDirectional;
        public double lengthLimit;
        public JsonThresholds thresholds = new JsonThresholds();
    }

    public class JsonTwistedPairTestProfile
    {
        public JsonCableTypeTwistedPair cableInfo = new JsonCableTypeTwistedPair();
        public JsonConnectorType connectorInfo = new JsonConnectorType();
        /// <summary>
        /// A profile can hold several tests for one cable and connector type; the list starts
        /// empty, not null.
        /// </summary>
        public List<JsonTwistedPairTest> testsInfo = new List<JsonTwistedPairTest>();
    }

    public class JsonCoaxTestProfile
    {
        public JsonCableTypeCoax cableInfo = new JsonCableTypeCoax();
        public JsonConnectorType connectorInfo = new JsonConnectorType();
        /// <summary>
        /// Coax jobs reuse the twisted pair test set-up type, so both copper media share one set of
        /// test fields.
        /// </summary>
        public List<JsonTwistedPairTest> testsInfo = new List<JsonTwistedPairTest>();
    }

    public class JsonFiberTestProfile
    {
        public JsonCableTypeFiber cableInfo = new JsonCableTypeFiber();
        public JsonConnectorType connectorInfo = new JsonConnectorType();
        /// <summary>
        /// Fiber profiles take the loss / length test type instead of the copper one.
        /// </summary>
        public List<JsonFiberTestLossLength> testsInfo = new List<JsonFiberTestLossLength>();
    }

    /// <summary>
    /// The job part common to all media: its name, workflow, site, operator and cables.
    /// </summary>
    public class JsonCableSetInfo
    {
        public string name = "";
        public string media = "";
        /// <summary>
        /// The workflow of the whole job; each cable in cables carries its own workflowId as well.
        /// </summary>
        public long workflowId;
        public string operatorName = "";
        public JsonSite site = new JsonSite();
        public List<JsonCableLabel> cables = new List<JsonCableLabel>();
        public List<JsonLocationPath> locationPath = new List<JsonLocationPath>();
    }

    public class JsonTwistedPairCableSetInfo : JsonCableSetInfo
    {
        /// <summary>
        /// Each media subclass adds only its typed test profile; the fields shared by all media
        /// stay in JsonCableSetInfo.
        /// </summary>
        public JsonTwistedPairTestProfile testProfile = new JsonTwistedPairTestProfile();
    }

    public class JsonCoaxCableSetInfo : JsonCableSetInfo
    {
        public JsonCoaxTestProfile testProfile = new JsonCoaxTestProfile();
    }

    public class JsonFiberLossLengthCableSetInfo : JsonCableSetInfo
    {
        public JsonFiberTestProfile testProfile = new JsonFiberTestProfile();
    }

    /// <summary>
    /// Common answers of a cable set job.
    /// </summary>
    public abstract class ABaseJsonCableSet : IJsonCableSetOps
    {
        /// <summary>
        /// Each subclass answers with its own typed info field, so these common getters read the
        /// part shared by all media; if the subclass's info field is replaced, the next call sees
        /// the new object.
        /// </summary>
        protected abstract JsonCableSetInfo protInfo { get; }

        public string GetJsonName()
        {
            return protInfo == null ? "" : protInfo.name;
        }

        public List<JsonCableLabel> GetCableList()
        {
            // When cables are present the live list is returned, not a copy, so a caller's changes
            // land in the job; when protInfo or its cables are null, a fresh empty list is
            // returned and changes to it are not kept.
            return (protInfo == null || protInfo.cables == null) ? new List<JsonCableLabel>() : protInfo.cables;
        }

        public JsonSite GetSite()
        {
            // A null site, which a deserialized job can have despite the initializer, yields a new
            // empty JsonSite rather than null.
            return (protInfo == null || protInfo.site == null) ? new JsonSite() : protInfo.site;
        }

        public string GetOperatorName()
        {
            // Unlike the other getters, a missing info gives null here, not an empty string, so
            // callers must check for null.
            return protInfo == null ? null : protInfo.operatorName;
        }
    }

    public class JsonTwistedPairCableSet : ABaseJsonCableSet
    {
        /// <summary>
        /// Created with the set, so protInfo is never null on a new object; it can only become null
        /// if this field is reassigned.
        /// </summary>
        public JsonTwistedPairCableSetInfo info = new JsonTwistedPairCableSetInfo();

        protected override JsonCableSetInfo protInfo { get { return info; } }
    }

    public class JsonCoaxCableSet : ABaseJsonCableSet
    {
        public JsonCoaxCableSetInfo info = new JsonCoaxCableSetInfo();

        protected override JsonCableSetInfo protInfo { get { return info; } }
    }

    public class JsonFiberLossLengthCableSet : ABaseJsonCableSet
    {
        public JsonFiberLossLengthCableSetInfo info = new JsonFiberLossLengthCableSetInfo();

        protected override JsonCableSetInfo protInfo { get { return info; } }
    }

    public class JsonInstrumentInfo
    {
        public string command = "";
        public string assetType = "";
        public string model = "";
        public string serial = "";
        public string uniqueid = "";
        public string swOpt = "";
        public string hwOpt = "";
        public string version = "";
    }

    public class JsonStoreListReplyFileList
    {
        public string name = "";
        public string type = "";
        public long projectID;
        public long workflowId;
        public int segments;
    }

    public class JsonStoreListReply
    {
        public string command = "";
        public List<JsonStoreListReplyFileList> fileList = new List<JsonStoreListReplyFileList>();
    }

    public class JsonTaskListReplySubList
    {
        public long workflowId;
        public bool active;

        /// <summary>
        /// Kept beside the two-argument constructor so the type can still be created with no
        /// arguments and filled field by field.
        /// </summary>
        public JsonTaskListReplySubList()
        {
        }

        public JsonTaskListReplySubList(long workflowId, bool active)
        {
            this.workflowId = workflowId;
            this.active = active;
        }
    }

    public class JsonTaskListReply
    {
        public string command = "";
        /// <summary>
        /// The field name keeps its underscore because field names are the JSON names.
        /// </summary>
        public List<JsonTaskListReplySubList> test_configurations = new List<JsonTaskListReplySubList>();
    }

    public class JsonTaskActiveReply
    {
        public string command = "";
        public long workflowId;
    }

    public class JsonStorReadReply
    {
        public string command = "";
        public string name = "";
        public string type = "";
        public string testType = "";
        public string limit = "";
        public bool modified;
        public long projectId;
        public long workflowId;
        public string contents = "";
    }
}

namespace Sigma.Model.Data.Cloud
{
    using Sigma.Model.Utilities;

    /// <summary>
    /// Cloud JSON of a fiber loss / length result, filled like the copper writer: the common
    /// information, length and delay, and per wavelength the loss of each fiber and direction.
    /// </summary>
    public class JsonFiberTestResultWriter : ABaseJsonTestResultWriter
    {
        /// <summary>
        /// Loss, margin and reference values come in hundredths; dividing by this float gives a
        /// float result, so 250 becomes 2.5 rather than being truncated.
        /// </summary>
        private const float HUNDREDTHS = 100f;

        /// <summary>
        /// Fills the common fields first through populateCommonInfo, then the length and pass flags
        /// from the summary and configuration, then the per-wavelength losses, and returns the
        /// object serialized by the default JSON serializer.
        /// </summary>
        public override string GetStringJsonTestResult(SigmaTestResult s, OrioleDbDataElement orioleDbDataElem)
        {
            JsonTestResultContainer.FiberLossLengthTestResult jsonFiber = new JsonTestResultContainer.FiberLossLengthTestResult();
            populateCommonInfo(jsonFiber, s, orioleDbDataElem);

            FiberTestResultManaged fx = s.fxTestResultFullManaged;
            FiberTestResultSummaryManaged summary = fx.fiber_test_result_summary;
            FiberTestResultConfigurationManaged conf = fx.fiber_test_result_configuration;
            FiberTestResultDetailManaged detail = fx.fiber_test_result_Detail;

            // The pass flags take their values from the summary's result enums; the length limit
            // is taken from the updated fiber limit in the configuration.
            jsonFiber.overallTestPassed = GlobalDictionaries.IsPassed(summary.overallResult);
            jsonFiber.length = summary.FiberLengthInFloat;
            jsonFiber.linkLimit = conf.updatedFiberLimit.lengthLimit;
            jsonFiber.propagationDelay = summary.propDelay;
            jsonFiber.refractiveIndex = conf.fRefractiveIndex;
            jsonFiber.lengthPassed = GlobalDictionaries.IsPassed(summary.resultPassFail_fiberLength);
            jsonFiber.lossPassed = summary.overallResult == ResultType.PASS;

            // Both arrays follow the same order (fiber 1 local-to-remote, fiber 1 remote-to-local,
            // fiber 2 local-to-remote, fiber 2 remote-to-local); the reference for a given
            // direction is the same calibration value for both fibers, so index i of one array
            // always matches index i of the other.
            fillWavelength(jsonFiber.wavelength1, conf.wavelength1,
                new LossTestResultManaged[] { detail.fiber1.Wavelength1_LocalToRemote, detail.fiber1.Wavelength1_RemoteToLocal,
                                              detail.fiber2.Wavelength1_LocalToRemote, detail.fiber2.Wavelength1_RemoteToLocal },
                new short[] { conf.caliData.dbm_Wavelength1_LocalToRemote, conf.caliData.dbm_Wavelength1_RemoteToLocal,
                              conf.caliData.dbm_Wavelength1_LocalToRemote, conf.caliData.dbm_Wavelength1_RemoteToLocal });
            fillWavelength(jsonFiber.wavelength2, conf.wavelength2,
                new LossTestResultManaged[] { detail.fiber1.Wavelength2_LocalToRemote, detail.fiber1.Wavelength2_RemoteToLocal,
                                              detail.fiber2.Wavelength2_LocalToRemote, detail.fiber2.Wavelength2_RemoteToLocal },
                new short[] { conf.caliData.dbm_Wavelength2_LocalToRemote, conf.caliData.dbm_Wavelength2_RemoteToLocal,
                              conf.caliData.dbm_Wavelength2_LocalToRemote, conf.caliData.dbm_Wavelength2_RemoteToLocal });

            return JsonSerializerFactory.DefaultJsonSerializer.Serialize(jsonFiber);
        }

        /// <summary>
        /// Adds one detail entry per loss, in the array order, taking the matching entry of
        /// references; both arrays must be at least as long as losses, or the reference lookup
        /// throws.
        /// </summary>
        private void fillWavelength(JsonTestResultContainer.WavelengthResult w, short wavelength, LossTestResultManaged[] losses, short[] references)
        {
            w.wavelength = wavelength;
            // A zero or negative wavelength is still written, but no fiber data is added and
            // numFibers is left unset.
            if (wavelength <= 0)
            {
                return;
            }
            for (int i = 0; i < losses.Length; i++)
            {
                LossTestResultManaged l = losses[i];
                JsonTestResultContainer.WaveLengthDetailedData d = new JsonTestResultContainer.WaveLengthDetailedData();
                // Two directions per fiber: i = 0 and 1 give "Fiber 1", i = 2 and 3 give "Fiber
                // 2".
                d.name = "Fiber " + (i / 2 + 1);
                // Even indexes (the local-to-remote entries) pass true, odd ones pass false.
                d.location = protGetLocalOrRemoteString(i % 2 == 0);
                d.passed = GlobalDictionaries.IsPassed(l.resultPassFailType);
                d.value = l.resultData / HUNDREDTHS;
                d.margin = l.margin / HUNDREDTHS;
                // The limit is derived from the value plus the margin: resultData 250 with margin
                // 125 gives value 2.5, margin 1.25 and limit 3.75.
                d.limit = d.value + d.margin;
                // A reference of -1050 in hundredths becomes -10.5.
                d.referenceLevel = references[i] / HUNDREDTHS;
                w.fiber.Add(d);
            }
            // Counted after the loop, so numFibers is the number of entries in the list, four for
            // the arrays built above, rather than the number of physical fibers.
            w.numFibers = w.fiber.Count;
        }
    }
}
