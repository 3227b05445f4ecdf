/*
 * Exercises three copper Tools paths: the length-and-delay test run directly through the
 * controller, the set-reference page's completion remark, and downloading a label file from a
 * local cloud server over loopback. The download test starts its server before bringing the unit
 * up with TheUnit.Run. Each test restores the screen, device state or credentials it changed.
 */
using System;
using System.IO;
using System.Reflection;
using BelnoLor.Tools;
using Sigma.Model.Data;
using Sigma.Model.Localization;
using Sigma.Model.Network;
using Xunit;

namespace BelnoLor.Tests
{
    /// <summary>
    /// The copper Tools screens' results and the label file download of the cloud transfer.
    /// </summary>
    public class CopperToolsTests
    {
        static object field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        [Fact]
        public void LengthAndDelayToolShowsItsResultScreen()
        {
            TheUnit.Run(() =>
            {
                var c = TheUnit.Controller;
                var sm = TheUnit.States;
                UIStates before = sm.GetCurrentState();
                try
                {
                    sm.SetCurrentState(UIStates.TouchLens_Tools);
                    // as the Tools menu's length and delay button does, without its message boxes
                    c.AutoTestOps.DiscardTestResult();
                    c.ModelMediatorFacade.DalrovoFacade.Common.DeviceState = DeviceState.ToolsLengthAndDelay;
                    c.AutoTestOps.PushManagedTestSettingsToTestSettingsUnmanaged();
                    // The tool receives the NVP from the same managed cable settings that were
                    // just pushed to the device.
                    c.ModelMediatorFacade.DalrovoFacade.Copperware.PerformToolsLengthAndDelay(c.ModelMediatorFacade.ManagedTestSetting.FetchData().TestSettingsCu.cableDbData.NVP);
                    // the result screen, or the wiremap when the device stand-in's odd test finds a wiremap fault
                    var shown = new[] { UIStates.Autotest_LengthAndDelay, UIStates.Autotest_Wiremap };
                    // PumpUntil's result is ignored here; if the 20 second wait ran out, the
                    // Assert.Contains below fails and names the screen actually reached.
                    TheUnit.PumpUntil(() => Array.IndexOf(shown, sm.GetCurrentState()) >= 0 && c.ControllerOps.IsControllerReady(), 20000);
                    Assert.Contains(sm.GetCurrentState(), shown);
                }
                finally
                {
                    c.AutoTestOps.DiscardTestResult();
                    // The result is dropped and the device state returned to Idle so that later
                    // tests start from a plain autotest.
                    c.ModelMediatorFacade.DalrovoFacade.Common.DeviceState = DeviceState.Idle;
                    sm.SetCurrentState(before);
                }
            });
        }

        [Fact]
        public void CopperSetReferenceTellsItIsComplete()
        {
            TheUnit.Run(() =>
            {
                var page = TheUnit.Field<ToolsSetReferencePage>("uiToolsSetReferencePage");
                page.setStrategy(SetRefState.COPPER);
                page.SetupBeforeShow();
                // what the copper controller reports when the device completes the reference
                page.AfterSetReference(SetReferenceCompletedE.NearEndPass);
                // Lets queued UI messages run so that the remark label holds its text before it is
                // read.
                System.Windows.Forms.Application.DoEvents();
                var strategy = (ABaseSetReferencePage)field(page, "strategy");
                var remark = (Renvaren.UIElements.UILabel)field(strategy.BottomViewCompleted, "uiLabelRemarks");
                // Compared with the localized string, so the check holds in any language.
                Assert.Equal(TheUnit.Controller.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.TEXT_SET_REF_COMPLETE), remark.Text);
            });
        }

        [Fact]
        public void LabelFileDownloadedFromTheCloudLandsInTheLabelList()
        {
            // A unique temporary folder for each run; the N format writes the GUID without dashes.
            string dir = Path.Combine(Path.GetTempPath(), "coppertools_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "LBT"));
            File.WriteAllText(Path.Combine(dir, "accounts.txt"), "tester:secret\n");
            File.WriteAllLines(Path.Combine(dir, "LBT", "Riser25.lbt"), new[] { "Floor,0,0", "F-01" });
            // Binding to port 0 lets the system pick a free port, which is read and then released
            // for the server to take.
            var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            l.Start();
            int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            var server = new CloudServer.Server(port, dir);
            server.Start();
            // Brings the unit up so that the controller exists before the saved credentials are
            // read.
            TheUnit.Run(() => Assert.NotNull(TheUnit.Form));
            var f = TheUnit.Controller.ModelMediatorFacade;
            NetworkCredentialData saved = f.NetworkViewMind.NetworkCredentialStorage.FetchData();
            string local = @"\ResidentFlash2\SigmaData\Label List\Riser25.lbt";
            try
            {
                // Points the cloud credentials at the loopback server's port, so the download
                // fetches the file written into the server's folder.
                f.NetworkViewMind.NetworkCredentialStorage.PushDataToMemoryAndFile(NetworkCredentialData.GetContainer("127.0.0.1", "tester", "secret", port.ToString()));
                f.NetworkHttpFileTransfer.Downloadlbt("Riser25.lbt", local);
                Assert.Equal(new[] { "Floor,0,0", "F-01" }, File.ReadAllLines(local));
            }
            finally
            {
                // The downloaded file is removed and the saved credentials are put back before the
                // server stops.
                File.Delete(local);
                f.NetworkViewMind.NetworkCredentialStorage.PushDataToMemoryAndFile(saved);
                server.Stop();
            }
        }
    }
}
