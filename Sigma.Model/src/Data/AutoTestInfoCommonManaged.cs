/*
 * Holds the general information for one automatic test in a protobuf contract: site, cable,
 * connector and limit data, operator and timestamp strings, device details, cable hierarchy, units
 * and test type. The ProtoMember numbers are the wire tags, so changing or reusing one makes
 * earlier serialized data read into the wrong field.
 */
using ProtoBuf;
using Sigma.Model.Site;

namespace Sigma.Model.Data
{
    /// <summary>
    /// Data structure for managed/unmanaged code communication of Auto Test Info
    /// </summary>
    ///
    [ProtoContract]
    public class AutoTestInfoCommonManaged
    {

        [ProtoMember(1)]
        public string CableLabel;

        //2.x  SITE INFO
        [ProtoMember(2)]
        public SiteDbData siteData;

        //3.x  CABLE INFO
        [ProtoMember(3)]
        public CableDbData cableDbData;

        // 3.x CONNECTOR
        [ProtoMember(4)]
        public ConnectorDbData connectorDbData;

        // 4.x LIMIT INFO
        [ProtoMember(5)]
        public LimitDbData limitDbData;

        // 5.x General Info
        [ProtoMember(6)]
        #region "GENERAL INFO"
        public string chTestTimeStamp;
        [ProtoMember(7)]
        public string chOperator;
        [ProtoMember(8)]
        public string chLicenseName;
        [ProtoMember(9)]
        public string chRecertified;

        [ProtoMember(10)]
        public DualDeviceInfoManaged dualDeviceInfoManaged;

        [ProtoMember(11)]
        public CableHierarchy cableHierarchy;

        [ProtoMember(12)]
        public LengthUnit lengthUnit;

        [ProtoMember(13)]
        public TestType testType;

        [ProtoMember(14)]
        public CablePairingTypeE cablePairing;
        #endregion


        /// <summary>
        /// Only the hierarchy, limit, site and cable members get empty containers; connectorDbData,
        /// dualDeviceInfoManaged and the strings stay null.
        /// </summary>
        public static AutoTestInfoCommonManaged GetEmptyContainer()
        {
            AutoTestInfoCommonManaged info = new AutoTestInfoCommonManaged();
            info.cableHierarchy = CableHierarchy.GetContainer();
            info.limitDbData = LimitDbData.GetContainer();
            info.siteData = SiteDbData.GetContainer();
            info.cableDbData = CableDbData.GetContainer();
            return info;
        }

        /// <summary>
        /// Fiber tests get exactly the container that GetEmptyContainer builds.
        /// </summary>
        public static AutoTestInfoCommonManaged GetEmptyContainerForFiber()
        {
            return GetEmptyContainer();
        }


    }
}
