using Sigma.Model.Data;
using Xunit;

namespace BelnoLor.Tests
{
    public class CopperSettingsTests
    {
        // The copper test settings the controller pushes before a test reach the device's settings
        // block (the marshaller writes its changed object back), and the language follows.
        [Fact]
        public void PushedCopperSettingsReachTheDevice()
        {
            TheUnit.Run(() =>
            {
                var f = TheUnit.Controller.ModelMediatorFacade;
                ConsolidatedSettings st = f.ManagedTestSetting.FetchData();
                float nvp = st.TestSettingsCu.cableDbData.NVP;
                try
                {
                    st.TestSettingsCu.cableDbData.NVP = 61.5f;
                    f.ManagedTestSetting.PushDataToMemoryAndFile(st);
                    TheUnit.Controller.AutoTestOps.PushManagedTestSettingsToTestSettingsUnmanaged();
                    var dev = (CopperTestSettings)f.DalrovoFacade.Common.GetUnmanagedFullTestSettings();
                    Assert.Equal(61.5f, dev.iNVP);
                    Assert.Equal(st.TestSettingsCu.cableDbData.PerformanceGrade, dev.cableInfo.cableGrade);
                    Assert.Equal(st.TestSettingsCu.connectorDbData.PerformanceGrade, dev.connectorInfo.connectorGrade);
                }
                finally
                {
                    st = f.ManagedTestSetting.FetchData();
                    st.TestSettingsCu.cableDbData.NVP = nvp;
                    f.ManagedTestSetting.PushDataToMemoryAndFile(st);
                    TheUnit.Controller.AutoTestOps.PushManagedTestSettingsToTestSettingsUnmanaged();
                }
            });
        }
    }
}
