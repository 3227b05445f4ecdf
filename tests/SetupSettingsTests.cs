/*
 * Checks the copper test settings: the defaults a new device starts with, and that a limit chosen
 * through the limit list survives a restart read from the settings file. It also checks how the
 * copper limit, cable and connector lists are ordered and looked up.
 */
using System.IO;
using System.Reflection;
using BelnoLor.Common;
using Sigma.Controller;
using Sigma.Model.Data;
using Sigma.Model.Mediator;
using Sigma.Model.State;
using Xunit;

namespace BelnoLor.Tests
{
    public class SetupSettingsTests
    {
        const string SETTINGS = @"\ResidentFlash2\Sigma\testSettingCu.bin";
        /// <summary>
        /// Includes static members as well as instance ones.
        /// </summary>
        const BindingFlags ANY = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        [Fact]
        public void NewDeviceStartsOnCat5eAndAChosenLimitIsStillThereAfterARestart()
        {
            TheUnit.Run(() =>
            {
                var form = TheUnit.Form;
                TestSettingsDataCu cu = TheUnit.StartCopperSettings;
                // Expected defaults of a new device: the CAT 5e profile, the TIA Cat 5e channel
                // limit and a cable NVP of 69.
                Assert.Equal("CAT 5e", cu.ProfileName);
                Assert.Equal("TIA - Cat 5e Channel", cu.limitDbData.LimitName);
                Assert.Equal(69f, cu.cableDbData.NVP);

                // The limit list: TIA on level 1, then a limit on level 2.
                var state = (IStateMachine)typeof(MainForm).GetField("mIStateMachineController", ANY).GetValue(form);
                state.SetCurrentState(UIStates.TouchLens_Setup);
                state.SetCurrentState(UIStates.Setup_Limit_Menu);
                var menu = typeof(MainForm).GetField("uiTestMenuSetupTypeA", ANY).GetValue(form);
                var lists = (TestMenuExternalController)menu.GetType().GetField("mExternalController", ANY).GetValue(menu);
                // Level 2 must be prepared for TIA before a level 2 entry of TIA can be clicked.
                lists.PrepareDataTableLevel2("TIA");
                lists.Level2Click("TIA", "TIA - Cat 6A Channel");
            });

            // A restart reads the file again.
            ConsolidatedSettings read = new ManagedTestSetting(SETTINGS).FetchData();
            Assert.Equal("TIA - Cat 6A Channel", read.TestSettingsCu.limitDbData.LimitName);
            Assert.Equal("TIA", read.TestSettingsCu.limitDbData.LimitStd);
            Assert.Equal("CAT 5e UTP", read.TestSettingsCu.cableDbData.Name);
            // The fiber limit lists are empty, not missing, after the round trip.
            Assert.Empty(read.TestSettingsFx.fiberLimitSaved.lstIsLimitActive);
        }

        [Fact]
        public void EachCopperListEndsWithItsCustomEntry()
        {
            var lists = new LimitConnectCableListCsv(UnitInfoOnBootUp.Copper);
            lists.SetTestSettingDbType(TestSettingDbType.LimitFull);
            // Exactly three parents in this order, with the custom entry last.
            Assert.Equal(new[] { "TIA", "ISO", "Custom Limit" }, lists.GetParentLevel().ParentList.ToArray());
            lists.SetTestSettingDbType(TestSettingDbType.CableLevelFull);
            Assert.Equal("Customized Cable", lists.GetParentLevel().ParentList[lists.GetParentLevel().ParentList.Count - 1]);
            lists.SetTestSettingDbType(TestSettingDbType.ConnectorFull);
            Assert.Equal("Customized Connector", lists.GetParentLevel().ParentList[lists.GetParentLevel().ParentList.Count - 1]);
            // The lookups behind the lists still find the shipped entries.
            Assert.Equal(68f, lists.GetCableDbData("Generic UTP", "CAT 6 UTP").NVP);
            // An unknown cable name gives null rather than an exception.
            Assert.Null(lists.GetCableDbData("Generic UTP", "No such cable"));
        }
    }
}
