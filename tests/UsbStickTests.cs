using System.IO;
using System.Reflection;
using Sigma.Controller;
using Sigma.Model.Data;
using Xunit;

namespace BelnoLor.Tests
{
    /// <summary>
    /// The USB stick is the folder /Hard Disk; the test inserts it when it is not there and takes it
    /// out again, leaving what it found.
    /// </summary>
    public class UsbStickTests
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        static void Call(object o, string name) { o.GetType().GetMethod(name, Any).Invoke(o, new object[] { null, null }); }

        [Fact]
        public void TestResultsCopyLandsOnTheStick()
        {
            bool inserted = Directory.Exists("/Hard Disk");
            TheUnit.Run(() =>
            {
                var c = TheUnit.Controller;
                var states = TheUnit.States;
                UIStates before = states.GetCurrentState();
                string dir = "/Hard Disk/Test Data/" + c.ModelMediatorFacade.DalrovoFacade.Common.GetManagedDualDeviceInfo().NearDeviceInfo.SerialNumber;
                bool had = Directory.Exists(dir);
                Directory.CreateDirectory("/Hard Disk");
                try
                {
                    // USB menu -> Test results, all sites ticked, Copy
                    states.SetCurrentState(UIStates.Usb_TestResultsCopy);
                    object list = typeof(MainForm).GetField("uiCheckBoxList", Any).GetValue(TheUnit.Form);
                    Call(list, "uiBtnSelectUnselectLbtFiles_Click");
                    Call(list, "uiBtnCopyLbtToDevice_Click");
                    Assert.True(File.Exists(dir + "/Unspecified.wsd"));
                }
                finally
                {
                    c.ModelMediatorFacade.SigmaMessageBox.CloseAsync();
                    states.SetCurrentState(before);
                    if (!inserted) Directory.Delete("/Hard Disk", true);
                    else if (!had) Directory.Delete(dir, true);
                    // the stand-in looks at the stick once a second: its events are handled here
                    TheUnit.PumpUntil(() => false, 2500);
                }
            });
        }

        [Fact]
        public void UsbMenuOpensWithAVersionLogOfOnePart()
        {
            bool inserted = Directory.Exists("/Hard Disk");
            bool had = Directory.Exists("/Hard Disk/RXPert");
            TheUnit.Run(() =>
            {
                var states = TheUnit.States;
                UIStates before = states.GetCurrentState();
                Directory.CreateDirectory("/Hard Disk/RXPert/Upgrade");
                File.WriteAllText("/Hard Disk/RXPert/Upgrade/version_log.txt", "1.0\n");
                try
                {
                    // the USB icon's screen: a version log line with no '_' parts shows no version
                    states.SetCurrentState(UIStates.Event_Usb_Attached);
                    Assert.Equal(UIStates.Event_Usb_Attached, states.GetCurrentState());
                }
                finally
                {
                    states.SetCurrentState(before);
                    if (!inserted) Directory.Delete("/Hard Disk", true);
                    else if (!had) Directory.Delete("/Hard Disk/RXPert", true);
                    TheUnit.PumpUntil(() => false, 2500);
                }
            });
        }
    }
}
