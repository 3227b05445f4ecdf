/*
 * These tests drive the unit's setup screens the way a user would, then check the test settings
 * that end up stored. Private switches, text boxes and click handlers are reached by reflection,
 * and each test runs inside `TheUnit.Run`. The assertions read back through
 * `ManagedTestSetting.FetchData`. Every test first snapshots the settings section it touches, or
 * the fiber cable, and writes it back in its finally block. That way later tests, and the settings
 * file, see the values they started with. Tests that use list screens first set the current state
 * to `TouchLens_Setup`.
 */
using System.Reflection;
using BelnoLor.Common;
using BelnoLor.Setup.SystemSettings;
using Renvaren.UIElements;
using Sigma.Model.Data;
using Sigma.Model.State;
using Sigma.Model.Utilities;
using Xunit;

namespace BelnoLor.Tests
{
    public class FiberMpoSettingsTests
    {
        /// <summary>
        /// Only private instance members are looked up: the screens' controls and click handlers
        /// are not public.
        /// </summary>
        const BindingFlags ANY = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Calls a screen's event handler by name with a null sender and null event arguments, so
        /// the handler must not use either. A misspelled name makes `GetMethod` return null and the
        /// `Invoke` throw.
        /// </summary>
        static void Press(object view, string handler)
        {
            view.GetType().GetMethod(handler, ANY).Invoke(view, new object[] { null, null });
        }

        static T Copy<T>(T o)
        {
            // Writes the object to a byte array and reads it back. The snapshot taken this way is
            // what the finally block pushes back after the test edits the stored settings.
            return MemoryStreamHelper.GetObjectFromArrayByte<T>(MemoryStreamHelper.GetArrayByteFromMemory(o));
        }

        [Fact]
        public void NetworkLimitsOnlySwitchGoesOnAndOff()
        {
            TheUnit.Run(() =>
            {
                var f = TheUnit.Controller.ModelMediatorFacade;
                // Only the Fx section is saved and restored, since that is all this test changes.
                TestSettingsDataFx before = Copy(f.ManagedTestSetting.FetchData().TestSettingsFx);
                object menu = TheUnit.Field<object>("uiTestSettingsMenu");
                var sw = (UISwitchButton)menu.GetType().GetField("uiSwitchButtonNetworkLimitsOnly", ANY).GetValue(menu);
                try
                {
                    // On, off, on checks both directions of the switch, and that switching back on
                    // works after an off.
                    foreach (bool on in new[] { true, false, true })
                    {
                        sw.Checked = on;
                        // Setting `Checked` alone is not enough here: the stored settings change
                        // only once the check-state handler runs.
                        Press(menu, "uiSwitchButtonNetworkLimitsOnly_CheckStateChanged");
                        TestSettingsDataFx fx = f.ManagedTestSetting.FetchData().TestSettingsFx;
                        // what the switch, the main setup and the autotest key read
                        Assert.Equal(on, fx.FiberTestParam_IsNetworkLimitOnlyEnabled);
                        // The two flags are kept opposite: turning network-limits-only on turns
                        // link validation off, and the reverse.
                        Assert.Equal(!on, fx.IsLinkValidation);
                    }
                }
                finally
                {
                    // The settings are fetched fresh, so only the Fx section is put back and any
                    // other section stays as it is now.
                    ConsolidatedSettings cs = f.ManagedTestSetting.FetchData();
                    cs.TestSettingsFx = before;
                    f.ManagedTestSetting.PushDataToMemoryAndFile(cs);
                }
            });
        }

        [Fact]
        public void MpoLossLimitFollowsTheChosenLimitAndCable()
        {
            TheUnit.Run(() =>
            {
                var f = TheUnit.Controller.ModelMediatorFacade;
                TestSettingsDataMPO before = Copy(f.ManagedTestSetting.FetchData().TestSettingsMPO);
                // the list screens step back after a choice: from the main setup there is no level to leave
                TheUnit.States.SetCurrentState(UIStates.TouchLens_Setup, true);
                // The list screens act through this controller, so it is handed the unit's
                // controller before any list is built.
                AbstractListControlTypeBStrategy.SetAbstractGenericActionController(TheUnit.Controller);
                System.Func<string, short> limit = name =>
                {
                    var list = new MPONetworkLimitList();
                    // Choosing an item by its index in the list's own items, as a tap would. An
                    // unknown name gives index -1.
                    list.SetSelectedItem(list.Item_List.IndexOf(name));
                    // Loss limits are stored as whole hundredths of a dB, as the custom limit
                    // checks show: "2.2" becomes 220.
                    return f.ManagedTestSetting.FetchData().TestSettingsMPO.loss_limit.Loss;
                };
                System.Func<FiberCableGradeType, short> cable = grade =>
                {
                    MPOCableDbData c = MPOCableDbData.GetContainer();
                    // The name is only a label for the test cable. The grade set on the next line
                    // is what the expected losses vary with.
                    c.Name = grade + " MPO-12";
                    c.PerformanceGrade = grade;
                    // The cable goes through the same settings operation the cable screens use,
                    // tagged as an MPO cable update.
                    f.TestSettingOps.PushManagedTestSettings(c, TestSettingParameterUpdate.MPOCable);
                    return f.ManagedTestSetting.FetchData().TestSettingsMPO.loss_limit.Loss;
                };
                try
                {
                    limit("40GBASE-SR4 OM3");
                    // With the 40GBASE-SR4 OM3 limit chosen, an OM3 cable gives 190 (1.90 dB).
                    Assert.Equal(190, cable(FiberCableGradeType.OM3));
                    // Choosing another limit recomputes the loss at once with the current OM3
                    // cable: 180.
                    Assert.Equal(180, limit("100GBASE-SR4 OM3"));
                    // The loss also follows the cable alone: an OM4 cable under the same limit
                    // gives 130, and going back to OM3 gives 180 again.
                    Assert.Equal(130, cable(FiberCableGradeType.OM4));
                    Assert.Equal(180, cable(FiberCableGradeType.OM3));

                    var custom = new MPOCustomLimitMenu();
                    ((UITextBox)typeof(MPOCustomLimitMenu).GetField("uiTextBoxCustomLimit", ANY).GetValue(custom)).Text = "2.2";
                    Press(custom, "uiButtonConfirm_Click");
                    // Once a custom limit is confirmed, changing the cable no longer recomputes
                    // it: the loss stays 220 with an OM3 cable.
                    Assert.Equal(220, cable(FiberCableGradeType.OM3));
                }
                finally
                {
                    ConsolidatedSettings cs = f.ManagedTestSetting.FetchData();
                    cs.TestSettingsMPO = before;
                    f.ManagedTestSetting.PushDataToMemoryAndFile(cs);
                }
            });
        }

        /// <summary>
        /// Stands in for the link to the remote unit and only counts what would have been sent.
        /// </summary>
        class SentMessages : Sigma.Model.Communications.ISigmaComm
        {
            public int Count;
            /// <summary>
            /// Increments atomically, since a send may come from a thread other than the one
            /// reading `Count` in `PumpUntil`.
            /// </summary>
            public void SendSigmaMessage(SigmaMsgData msg) { System.Threading.Interlocked.Increment(ref Count); }
            /// <summary>
            /// Nothing is ever received.
            /// </summary>
            public SigmaMsgData GetSigmaMessage() { return null; }
            public void SetReceiveStatus(bool enabled) { }
            public void FlushMessagesAndEnableNewRxReception() { }
        }

        // A network limit chosen in the MPO list goes to the remote unit, as the other lists' choices do.
        [Fact]
        public void MpoNetworkLimitChoiceIsSentToTheRemote()
        {
            TheUnit.Run(() =>
            {
                var f = TheUnit.Controller.ModelMediatorFacade;
                TestSettingsDataMPO before = Copy(f.ManagedTestSetting.FetchData().TestSettingsMPO);
                TheUnit.States.SetCurrentState(UIStates.TouchLens_Setup, true);
                AbstractListControlTypeBStrategy.SetAbstractGenericActionController(TheUnit.Controller);
                var sent = new SentMessages();
                // Outgoing messages from the push controller now go to the counter instead of the
                // unit's real link.
                f.PushMessageController.SetISigmaComm(sent);
                try
                {
                    var list = new MPONetworkLimitList();
                    list.SetSelectedItem(list.Item_List.IndexOf("40GBASE-SR4 OM3"));
                    // The send may happen later, so events are pumped for up to 3000 ms until a
                    // message is counted.
                    Assert.True(TheUnit.PumpUntil(() => sent.Count > 0, 3000));
                    // and so does a custom limit
                    sent.Count = 0;
                    // A fresh custom limit menu is confirmed with its box untouched.
                    Press(new MPOCustomLimitMenu(), "uiButtonConfirm_Click");
                    Assert.True(TheUnit.PumpUntil(() => sent.Count > 0, 3000));
                }
                finally
                {
                    // The unit's own link goes back first, before the restored settings are
                    // pushed.
                    f.PushMessageController.SetISigmaComm(f.SigmaComms);
                    ConsolidatedSettings cs = f.ManagedTestSetting.FetchData();
                    cs.TestSettingsMPO = before;
                    f.ManagedTestSetting.PushDataToMemoryAndFile(cs);
                }
            });
        }

        // Link validation stored on and switched off on its screen is stored off.
        [Fact]
        public void LinkValidationSwitchedOffIsStoredOff()
        {
            TheUnit.Run(() =>
            {
                var f = TheUnit.Controller.ModelMediatorFacade;
                TestSettingsDataFx before = Copy(f.ManagedTestSetting.FetchData().TestSettingsFx);
                TheUnit.States.SetCurrentState(UIStates.TouchLens_Setup, true);
                try
                {
                    ConsolidatedSettings cs = f.ManagedTestSetting.FetchData();
                    // Link validation is stored on with an empty limit name and an unspecified
                    // standard, the case the menu must still show as on.
                    cs.TestSettingsFx.IsLinkValidation = true;
                    cs.TestSettingsFx.fiber_limit_data.Name = "";
                    cs.TestSettingsFx.fiber_limit_data.StandardType = FiberStandardType.Unspecified;
                    f.ManagedTestSetting.PushDataToMemoryAndFile(cs);
                    var menu = new BelnoLor.Setup.TestSettings.LinkValidationMenu();
                    // `SetupBeforeShow` is what loads the stored value into the switch, so the
                    // check on the next lines depends on it.
                    menu.SetupBeforeShow();
                    var sw = (UISwitchButton)menu.GetType().GetField("uiSwitchButtonLinkValidation", ANY).GetValue(menu);
                    Assert.True(sw.Checked);
                    sw.Checked = false;
                    // The value is stored only on confirm, not when the switch is flipped.
                    Press(menu, "uiButtonConfirm_Click");
                    Assert.False(f.ManagedTestSetting.FetchData().TestSettingsFx.IsLinkValidation);
                }
                finally
                {
                    ConsolidatedSettings cs = f.ManagedTestSetting.FetchData();
                    cs.TestSettingsFx = before;
                    f.ManagedTestSetting.PushDataToMemoryAndFile(cs);
                }
            });
        }

        // A limit of two decimals is stored as entered and shown with both of them again.
        [Fact]
        public void MpoCustomLimitKeepsItsHundredths()
        {
            TheUnit.Run(() =>
            {
                var f = TheUnit.Controller.ModelMediatorFacade;
                TestSettingsDataMPO before = Copy(f.ManagedTestSetting.FetchData().TestSettingsMPO);
                var custom = new MPOCustomLimitMenu();
                var box = (UITextBox)typeof(MPOCustomLimitMenu).GetField("uiTextBoxCustomLimit", ANY).GetValue(custom);
                try
                {
                    box.Text = "1.15";
                    Press(custom, "uiButtonConfirm_Click");
                    // "1.15" is stored as 115 hundredths, with no rounding to one decimal.
                    Assert.Equal(115, f.ManagedTestSetting.FetchData().TestSettingsMPO.loss_limit.Loss);
                    // Loading the menu again refills the box from the stored 115.
                    custom.SetupBeforeShow();
                    // Compared as decimals, so "1.15" and "1.150" would both pass, while "1.2"
                    // would not.
                    Assert.Equal(1.15m, decimal.Parse(box.Text));
                }
                finally
                {
                    ConsolidatedSettings cs = f.ManagedTestSetting.FetchData();
                    cs.TestSettingsMPO = before;
                    f.ManagedTestSetting.PushDataToMemoryAndFile(cs);
                }
            });
        }

        // Confirming the reference method screen without pressing a method keeps the saved one.
        [Fact]
        public void ReferenceMethodConfirmedUnchangedKeepsTheSavedMethod()
        {
            TheUnit.Run(() =>
            {
                var f = TheUnit.Controller.ModelMediatorFacade;
                TestSettingsDataFx before = Copy(f.ManagedTestSetting.FetchData().TestSettingsFx);
                try
                {
                    ConsolidatedSettings cs = f.ManagedTestSetting.FetchData();
                    // A three-jumper reference with end-to-end receive is stored before the menu
                    // is built, so the menu loads it.
                    cs.TestSettingsFx.calibMethod = CalibMethod.ThreeJumper;
                    cs.TestSettingsFx.rxConfig = RxMethod.RM_E2E;
                    f.ManagedTestSetting.PushDataToMemoryAndFile(cs);
                    var menu = new BelnoLor.Setup.Profile.ConfigurationMenu();
                    menu.SetupBeforeShow();
                    // Confirm is pressed without any method button having been pressed first.
                    Press(menu, "uiButtonConfirm_Click");
                    TestSettingsDataFx fx = f.ManagedTestSetting.FetchData().TestSettingsFx;
                    Assert.Equal(CalibMethod.ThreeJumper, fx.calibMethod);
                    Assert.Equal(RxMethod.RM_E2E, fx.rxConfig);
                }
                finally
                {
                    ConsolidatedSettings cs = f.ManagedTestSetting.FetchData();
                    cs.TestSettingsFx = before;
                    f.ManagedTestSetting.PushDataToMemoryAndFile(cs);
                }
            });
        }

        // A custom fiber cable whose refractive index box was cleared is refused with a message.
        [Fact]
        public void CustomFiberCableWithAnEmptyRefractiveIndexIsNotSaved()
        {
            TheUnit.Run(() =>
            {
                var f = TheUnit.Controller.ModelMediatorFacade;
                var ui = new CustomFiberCableUi();
                ((UITextBox)typeof(CustomFiberCableUi).GetField("uiTextBoxName", ANY).GetValue(ui)).Text = "MYFIB2";
                ((UITextBox)typeof(CustomFiberCableUi).GetField("uiTextBoxRefractiveIndex", ANY).GetValue(ui)).Text = "";
                try
                {
                    // The refusal shows a message box and stores nothing under the name.
                    Press(ui, "uiButtonConfirm_Click");
                    Assert.Null(f.CustomFiberCableManager.GetElementFromList("MYFIB2"));
                }
                finally
                {
                    // Closes the refusal message so it does not stay open for later tests.
                    TheUnit.Controller.SigmaMessageBox.CloseAsync();
                    // If the cable was saved after all, it is deleted so a later run starts
                    // without it.
                    if (f.CustomFiberCableManager.GetElementFromList("MYFIB2") != null)
                        f.CustomFiberCableManager.DeleteElementsAndPushToFile(new[] { "MYFIB2" });
                }
            });
        }

        // Every row of the custom fiber cable list is a cable the user saved, and picking it makes
        // it the test settings' cable.
        [Fact]
        public void EveryRowOfTheCustomFiberCableListSetsItsCable()
        {
            TheUnit.Run(() =>
            {
                var f = TheUnit.Controller.ModelMediatorFacade;
                // Only the cable is snapshotted, and it is restored through the cable update
                // rather than by pushing the whole settings section.
                FiberCableDbData before = Copy(f.ManagedTestSetting.FetchData().TestSettingsFx.fiber_cable);
                FiberCableDbData mine = FiberCableDbData.GetContainer();
                mine.Name = "MYFIB";
                mine.PerformanceGrade = FiberCableGradeType.OM1_50;
                // Guarantees at least one saved cable, so the row loop below runs at least once.
                f.CustomFiberCableManager.AddDataToListThenVerifyAndPushToFile(mine, false);
                var list = TheUnit.Field<ListControlTypeA>("uiListControlTypeA");
                var view = (UIOptionView)typeof(ListControlTypeA).GetField("muiOptionView", ANY).GetValue(list);
                try
                {
                    // Entering setup first, then the list state, has the list screen fill its rows
                    // from the saved cables.
                    TheUnit.States.SetCurrentState(UIStates.TouchLens_Setup);
                    TheUnit.States.SetCurrentState(UIStates.Setup_CustomFiberCableSelectManage);
                    var rows = ((OptionSection)typeof(ListControlTypeA).GetField("optionSection1", ANY).GetValue(list)).Items;
                    // One row for each saved cable, with no extra rows.
                    Assert.Equal(f.CustomFiberCableManager.GetDataList().CustomCables.Count, rows.Count);
                    for (int i = 0; i < rows.Count; i++)
                    {
                        // Picking a row may move the screen out of the list, so the list state is
                        // entered again before each pick.
                        TheUnit.States.SetCurrentState(UIStates.Setup_CustomFiberCableSelectManage);
                        view.SelectedItem = rows[i];
                        // The row's label is the cable name, and picking the row makes that cable
                        // the test settings' cable.
                        Assert.Equal(rows[i].Label, f.ManagedTestSetting.FetchData().TestSettingsFx.fiber_cable.Name);
                    }
                }
                finally
                {
                    f.CustomFiberCableManager.DeleteElementsAndPushToFile(new[] { "MYFIB" });
                    // The earlier cable goes back through the same Fx cable update the cable
                    // screens use.
                    f.TestSettingOps.PushManagedTestSettings(before, TestSettingParameterUpdate.FxCable);
                    // The list state is left so later tests do not start on it.
                    TheUnit.States.SetCurrentState(UIStates.TouchLens_Setup);
                }
            });
        }
    }
}
