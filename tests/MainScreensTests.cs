/*
 * Checks the unit's main screens by reaching private fields and handlers of the running form
 * through reflection. It covers the license screen that comes first, relabeling on a language
 * change, the on-screen keyboard, and the USB icon. Field and Call read a field or invoke a method
 * by name, whether public or not, and a missing name makes them throw.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BelnoLor.Setup;
using Renvaren.Controls.Keyboard;
using Renvaren.UIElements;
using Sigma.Controller;
using Sigma.Model.Data;
using Sigma.Model.Localization;
using Sigma.Model.State;
using Xunit;

namespace BelnoLor.Tests
{
    public class MainScreensTests
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// The path that the EULA test expects to be absent once the run ends.
        /// </summary>
        const string EulaFlag = @"\ResidentFlash2\Sigma\EULA_FILE_FLAG.TXT";

        static T Field<T>(object o, string name) { return (T)o.GetType().GetField(name, Any).GetValue(o); }
        static void Call(object o, string name, params object[] args) { o.GetType().GetMethod(name, Any).Invoke(o, args); }

        [Fact]
        public void EulaComesFirstUntilAcceptedAndAcceptingIsKept()
        {
            TheUnit.Run(() =>
            {
                var form = TheUnit.Form;
                var states = TheUnit.States;
                var eula = Field<object>(form, "uiEulaUi");
                // The unit starts on the license screen without a back button.
                Assert.Equal(UIStates.EulaUiWOBackButton, TheUnit.StartState);
                states.SetCurrentState(UIStates.EulaUiWOBackButton);
                // Back is expected to leave the license screen in place; only OK leads on to
                // setup.
                Call(eula, "uiButtonBack_Click", null, null);
                Assert.Equal(UIStates.EulaUiWOBackButton, states.GetCurrentState());
                Call(eula, "uiButtonOk_Click", null, null);
                Assert.Equal(UIStates.TouchLens_Setup, states.GetCurrentState());
            });
            // Checked after TheUnit.Run returns.
            Assert.False(File.Exists(EulaFlag));
        }

        [Fact]
        public void LanguageChangeRelabelsTheScreensFromTheLanguageFiles()
        {
            TheUnit.Run(() =>
            {
                var form = TheUnit.Form;
                var controller = Field<AbstractGenericActionController>(form, "mAbstractActionController");
                var title = Field<UILabel>(Field<MainSetupMenu>(form, "uiMainSetupMenu"), "uiLabelSystemSettings");
                // Each change passes true for both flags, and the title label held by the main
                // setup menu is read right after it.
                controller.ControllerFacade.LanguageChange.ChangeLanguage(LanguageID.ID_English, true, true);
                Assert.Equal("System settings", title.Text);

                controller.ControllerFacade.LanguageChange.ChangeLanguage(LanguageID.ID_German, true, true);
                Assert.Equal("Systemeinstellungen", title.Text);
                // The texts are read again after the change cleaned up the manager's strings.
                Assert.Equal("Sprache", controller.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.COMMON_WORD_LANGUAGE));
                // Back to English so tests run after this one read English texts.
                controller.ControllerFacade.LanguageChange.ChangeLanguage(LanguageID.ID_English, true, true);
            });
        }

        [Fact]
        public void KeyboardTapsTypeIntoTheBoxThatAsked()
        {
            TheUnit.Run(() =>
            {
                var form = TheUnit.Form;
                var controller = Field<AbstractGenericActionController>(form, "mAbstractActionController");
                var keyboard = Field<CustomKeyboard>(form, "rescoCustomKeyb");
                // The tap runs from a timer because ShowMultilineKeyboard only returns after the
                // OK click inside the Tick; the 500 ms delay lets the keyboard appear first.
                var timer = new Timer { Interval = 500 };
                timer.Tick += delegate
                {
                    timer.Stop();
                    var tap = new MouseEventArgs(MouseButtons.Left, 1, 35, 24, 0); // the "7" key
                    Call(keyboard, "OnMouseDown", tap);
                    Call(keyboard, "OnMouseUp", tap);
                    Call(keyboard.FindForm(), "uiButtonOK_Click", null, null);
                };
                timer.Start();

                // In numeric mode the accepted text 7 is also given as the number 7.
                var input = controller.ViewKeyboardInputBox.ShowMultilineKeyboard("", "", false, KeyboardMode.Numeric);
                Assert.True(input.IsDataAccepted);
                Assert.Equal("7", input.DataStringTrimmed);
                Assert.Equal(7m, input.parsedNumericData);
            });
        }

        [Fact]
        public void UsbIconOpensTheUsbScreenOnlyWhereTheRestrictionsAllow()
        {
            TheUnit.Run(() =>
            {
                var form = TheUnit.Form;
                var states = Field<IStateMachine>(form, "mIStateMachineController");
                var header = Field<object>(form, "uiHeaderStatusBar");
                // With no restriction set, the icon opens the USB screen.
                Call(header, "uiImgUsb_Click", null, null);
                Assert.Equal(UIStates.Event_Usb_Attached, states.GetCurrentState());

                // While an autotest runs (as the autotest key sets it) the screen stays.
                states.SetCurrentState(UIStates.TouchLens_Setup);
                MainUIStates before = states.MainUiStates;
                // MainUiStates is saved and put back around the check so later tests see the state
                // they started with.
                states.MainUiStates = MainUIStates.SecondaryUiOn;
                Call(header, "uiImgUsb_Click", null, null);
                Assert.Equal(UIStates.TouchLens_Setup, states.GetCurrentState());
                states.MainUiStates = before;
            });
        }
    }
}
