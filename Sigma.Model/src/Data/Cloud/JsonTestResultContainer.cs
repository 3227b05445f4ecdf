/*
 * Defines the plain data classes that the cloud writers fill and hand to the JSON serializer, so
 * their public field names and nesting set the shape of the output. JsonAutotestInfoCommon holds
 * what every result shares, CopperTestResult and FiberLossLengthTestResult extend it, and the
 * nested helper classes describe the wiremap, worst-case points, instruments, project and profile
 * data. Nested objects and lists are created in field initializers so a writer can assign into
 * them without null checks.
 */
using System.Collections.Generic;

namespace Sigma.Model.Data.Cloud
{
    public class JsonTestResultContainer
    {
        #region Class Generic Member
        /// <summary>
        /// The copper writer fills the margins here as absolute differences from their limits, so
        /// they are never negative; wireMapPassed is a string rather than a bool.
        /// </summary>
        public class Wiremap
        {
            public string wireMapType;
            public string wireMapPassed;
            public float  length;
            public float  lengthMargin;
            public float  nvp;
            public float  propagationDelay;
            public float  propDelayMargin;
            public float  delaySkew;
            public float  delaySkewLimit;
            public float  delaySkewMargin;
            public float  resistance;
            public float  resistanceLimit;
            public float  resistanceMargin;
        }

        /// <summary>
        /// One worst-case point of a copper measurement; frequency is in MHz and limit is the limit
        /// at that point's frequency.
        /// </summary>
        public class ValueLimitMargin
        {
            public float  frequency;
            public string name; // type = can either be Worst Margin or Worst Value
            public string location; // if specified insertion loss, no location
            public string pair;
            public string passed;
            public float  value; // can either be a worst margin or a worst value depending on the type
            public float  limit;
            public float  margin;
        }
        public class ProjectInfo
        {
            public long projectId;
            public string projectName;
            public string site;
        }

        /// <summary>
        /// Profile, cable and connector description classes; their nested objects and test list
        /// start empty rather than null.
        /// </summary>
        public class TestProfileCu
        {
            public long id;
            public string media;
            public string name;
            public CableType cableType = new CableType();
            public ConnectorType connectorType = new ConnectorType();

            public List<Test> tests = new List<Test>();
        }

        public class CableType
        {
            public int  nvp;
            public int  impedance;
            public string name;
            public string manufacture;
            public string type;
            public string  media;
            public string  performanceGrade;  
        }

        public class ConnectorType
        {
            public string  name;
            public string  manufacture;
            public string  connectorType;
            public string  performanceGrade;
        }

        public class Test
        {
            public string testStandard;
            public string testLimit;
            public string name;
            public List<DeployableTo> deployableTo = new List<DeployableTo>();
        }

        public class DeployableTo
        {
            public string assetType;
            public string model;
        }

        /// <summary>
        /// Device details for one end of the link; calibrationDate is stored preformatted as text,
        /// empty when the device reports no due date.
        /// </summary>
        public class Instrument
        {
            public string type;
            public string serialNo;
            public string moduleSerialNo;
            public string calibrationDate;
            public string softwareVersion;
            public string hardwareVersion;
        }
        #endregion


        /// <summary>
        /// Fields shared by every result type. testProfile is typed object because it receives the
        /// profile of whichever cable set the project JSON parsed to, and site, info and
        /// locationPath can be replaced by a writer after construction.
        /// </summary>
        public class JsonAutotestInfoCommon
        {
            public string timestamp = "";
            public string testType;
            public string overallTestPassed = "";
            public object testProfile;
            public ProjectInfo info = new ProjectInfo();
            public JsonSite site = new JsonSite();
            public List<JsonLocationPath> locationPath = new List<JsonLocationPath>();

            public int cableId;
            public string label;

            public Instrument instLocal = new Instrument();
            /// <summary>
            /// Keeps empty fields when no far-end device was connected at test time.
            /// </summary>
            public Instrument instRemote = new Instrument();
            public string @operator;
        }

        /// <summary>
        /// Copper result with one pass flag and one ValueLimitMargin list per measurement type; for
        /// coax only insertionLoss and returnLoss are filled and the other lists stay empty.
        /// </summary>
        public class CopperTestResult : JsonAutotestInfoCommon
        {
            public string insertionLossPassed;
            public string returnLossPassed;
            public string nextPassed;
            public string acrfPassed;
            public string psnextPassed;
            public string psacrfPassed;
            public string acrnPassed;
            public string psacrnPassed;

            public Wiremap wiremap = new Wiremap();
            public List<ValueLimitMargin> insertionLoss = new List<ValueLimitMargin>();
            public List<ValueLimitMargin> returnLoss = new List<ValueLimitMargin>();
            public List<ValueLimitMargin> next = new List<ValueLimitMargin>();
            public List<ValueLimitMargin> acrf = new List<ValueLimitMargin>();
            public List<ValueLimitMargin> psnext = new List<ValueLimitMargin>();
            public List<ValueLimitMargin> psacrf = new List<ValueLimitMargin>();
            public List<ValueLimitMargin> acrn = new List<ValueLimitMargin>();
            public List<ValueLimitMargin> psacrn = new List<ValueLimitMargin>();
        }
        #region  FIBER SIDE
        /// <summary>
        /// Fiber counterparts of the copper description and result classes, holding per-fiber
        /// detail for each wavelength.
        /// </summary>
        public class FiberCableType
        {
            public float refractiveIndex;
            public bool  isMPO;
            public string  name;
            public string  manufacture;
            public string  type;
            public string  media;
            public string  performanceGrade;
        }
      public class WaveLengthDetailedData
        {
            public float  referenceLevel;
            public string name;
            public string location;
            public string passed;
            public float value;
            public float  limit;
            public float  margin;
        }

       public class WavelengthResult
        {
            public float wavelength;
            public int   numFibers; // redundant = just the size of list of fiber
            public List<WaveLengthDetailedData> fiber = new List<WaveLengthDetailedData>();
        }

        /// <summary>
        /// Fiber result with two fixed wavelength slots; lengthPassed is a string while lossPassed
        /// is a bool.
        /// </summary>
        public class FiberLossLengthTestResult : JsonAutotestInfoCommon
        {
            public double length;
            public double linkLimit;
            public double propagationDelay;
            public float refractiveIndex;
            public string lengthPassed;
            public bool lossPassed;
            public WavelengthResult wavelength1 = new WavelengthResult();
            public WavelengthResult wavelength2 = new WavelengthResult();
        }
        #endregion
    }
}
