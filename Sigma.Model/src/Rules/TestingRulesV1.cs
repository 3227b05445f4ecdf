/*
 * Answers rule questions about copper test settings. One answer comes from the near device's probe
 * type. The others ask the unmanaged DalrovoWarePinvoke layer, passing a setting flag and, where
 * needed, the limit standard as bytes.
 */
using Sigma.Model.Unmanaged;
using Sigma.Model.Data;
using Sigma.Model.State;
using Sigma.Model.Mediator;
using Sigma.Model.Utilities;

namespace Sigma.Model.Rules
{
    public class TestingRulesV1 : ITestingRules
    {
        /// <summary>
        /// Reads only the near-end probe type; the far device info is never consulted.
        /// </summary>
        private SYNELOR_ProbeType extractProbeId(DualDeviceInfoManaged d)
        {
            return d.NearDeviceInfo.probeInfo.probeType;
        }
        public bool Copper_IsDCRUP2PShieldTesting_ShouldBeDisabled(DualDeviceInfoManaged d)
        {
            // True only for the CAT6A new channel and new link probe types; every other probe
            // returns false.
            if (extractProbeId(d) == SYNELOR_ProbeType.PROBE_CAT6A_NEW_CHANNEL || extractProbeId(d) == SYNELOR_ProbeType.PROBE_CAT6A_NEW_LINK)
                return true;
            return false;
        }
        public bool Copper_IsLocatorShouldBeDisabled(DualDeviceInfoManaged d, string selectedLimitStandard)
        {
            // The limit standard string is converted to a byte array before it is passed to native
            // code; d plays no part here.
            byte[] limitStandardBytes = StringHelper.ConvertStringToUnAllocByteArray(selectedLimitStandard);
            return DalrovoWarePinvoke.queryCopperTestSettingParam(CopperTestSettingParameter.bLocator, limitStandardBytes);
        }
        public bool Copper_Is3db4dbCanBeAssigned(DualDeviceInfoManaged d)
        {
            // Passes null where the limit standard would go, so the answer does not depend on a
            // standard or on d.
            return DalrovoWarePinvoke.queryCopperTestSettingParam(CopperTestSettingParameter.b3db4db, null);
        }
    }
}
