/*
 * Bundles the copper, fiber and MPO test settings with the shared auto-test information into one
 * protobuf message under tags one to four.
 */
using ProtoBuf;
namespace Sigma.Model.Data
{
    [ProtoContract]
    public class ConsolidatedSettings
    {
        [ProtoMember(1)]
        public TestSettingsDataCu TestSettingsCu;

        [ProtoMember(2)]
        public AutoTestInfoCommonManaged AutoTestInfoManaged;

        [ProtoMember(3)]
        public TestSettingsDataFx TestSettingsFx;

        [ProtoMember(4)]
        public TestSettingsDataMPO TestSettingsMPO;
    }
}
