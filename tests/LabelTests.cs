/*
 * Exercises label generation: building a LabelManager for each label type, and counting simple,
 * template, freeform and list labels within their ranges. It also covers choosing the label source
 * through the unit's LabelUiOps, and deciding after an autotest whether a result is saved or a
 * label is asked for. Prepare and Range build the manager and the range settings for the counting
 * test. Lbt writes a label list file and removes older site copies of it. Tests on the unit go
 * through TheUnit.Run, while the counting test uses LabelManager directly.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BelnoLor.Base;
using BelnoLor.Common;
using Sigma.Controller;
using Sigma.Model.Data;
using Sigma.Model.Labeling;
using Sigma.Model.Mediator;
using Sigma.Model.Utilities;
using Xunit;

namespace BelnoLor.Tests
{
    public class LabelTests
    {
        /// <summary>
        /// Builds a manager with the given type, template, range settings and list file, the
        /// PushNewSettingsUsingParameter behavior and a fixed site name; the assert stops the test
        /// at once if preparation is refused. Pass null for whichever of the range settings or the
        /// list file the type does not use.
        /// </summary>
        static LabelManager Prepare(LabelingTypeE type, StandardLabelTemplateE template, MemoryBasedLabelListDataSettings s, string lbt)
        {
            var m = new LabelManager();
            var p = LabelManagerPrepData.GetEmptyContainer();
            p.labelType = type;
            p.behavior = LabelPreparationBehaviorE.PushNewSettingsUsingParameter;
            p.StandardLabelTemplateType = template;
            p.memListBasedSetting = s;
            p.LbtFileName = lbt;
            p.SiteName = "Bldg7";
            Assert.True(m.SetAndPrepareLabelingType(p));
            return m;
        }

        /// <summary>
        /// The current string starts equal to the starting string, so the first label is the start
        /// itself; Min and Max bound the counted number, as P with 1 to 2 gives P1, P2, then P1
        /// again.
        /// </summary>
        static MemoryBasedLabelListDataSettings Range(string start, string end, int min, int max)
        {
            var s = MemoryBasedLabelListDataSettings.GetContainer();
            s.StartingString = start; s.CurrentString = start; s.EndString = end; s.Min = min; s.Max = max;
            return s;
        }

        /// <summary>
        /// Both label list directories are created so neither the file write nor the directory
        /// search below fails for a missing folder; the file path comes from LabelingUtilities for
        /// the given name.
        /// </summary>
        static string Lbt(string name, params string[] lines)
        {
            Directory.CreateDirectory(@"\ResidentFlash2\SigmaData\Label List");
            Directory.CreateDirectory(@"\ResidentFlash2\Sigma\Label List");
            string path = LabelingUtilities.LbtFormFullFilenameFromName(name);
            // the site's copy from an earlier run would keep its place in the list
            foreach (string copy in Directory.GetFiles(@"\ResidentFlash2\Sigma\Label List", name + ".lbt*", SearchOption.AllDirectories))
            {
                File.Delete(copy);
            }
            // Each argument becomes one line, and the first line is not read as a label, since the
            // first label read back is the second line.
            File.WriteAllLines(path, lines);
            return path;
        }

        [Fact]
        public void NewSiteBecomesTheProjectSiteAndTheNextLabelFollowsTheChosenSource()
        {
            TheUnit.Run(() =>
            {
                var c = TheUnit.Controller;
                var f = c.ModelMediatorFacade;
                // Sets the editable control strategy's controller before SiteCreateNewEdControl is
                // created and confirmed.
                StrategyEditableControlTypeA.ChangeEditableControlTypeA(null, c);
                // The entries are name, address and a blank third field, and the address is
                // expected to be stored trimmed of its outer spaces.
                new SiteCreateNewEdControl().ConfirmEntry(new[] { "Bldg7", " 1 Main St ", "" });
                Assert.Equal("Bldg7", f.ProjectSettings.FetchData().SiteData.Name);
                Assert.Equal("1 Main St", f.SiteFacade.SiteManager.GetElementFromList("Bldg7").Address);
                Assert.True(File.Exists(FilenameTransformer.GetSiteFullName("Bldg7")));
                // Deleting the operator named Unspecified is expected to leave the operator list
                // empty.
                f.OperatorManager.DeleteElementsAndPushToFile(new[] { "Unspecified" });
                Assert.Empty(f.OperatorManager.GetDataList().Name);

                var ui = LabelUiCommonData.GetContainer();
                ui.LabelType = LabelingTypeE.SimpleLabel;
                // Prefix B counted from 5 up to 9999: the first label is B5, and one increment
                // gives B6.
                ui.memBasedData = Range("B", "", 5, 9999);
                f.LabelUiOps.SetLabelingParameter(ui);
                Assert.Equal(LabelingTypeE.SimpleLabel, f.LabelSettingData.FetchData().LabelingType);
                Assert.Equal("B5", f.LabelManagerController.GetCurrentTrimmedLabel());
                f.LabelManagerController.IncrementLabel();
                Assert.Equal("B6", f.LabelManagerController.GetCurrentTrimmedLabel());

                ui.LabelType = LabelingTypeE.FreeformBasedLabel;
                ui.stdLabelTemplate = StandardLabelTemplateE.FREE_FORM;
                // A freeform range from R1-01 to R1-09 starts at R1-01, and PeekNext reports R1-02
                // as the label that would follow.
                ui.memBasedData = Range("R1-01", "R1-09", 0, 0);
                f.LabelUiOps.SetLabelingParameter(ui);
                Assert.Equal("R1-01", f.LabelManagerController.GetCurrentTrimmedLabel());
                Assert.Equal("R1-02", f.LabelManagerController.PeekNext().Label);

                // A list in use falls back to a simple label when the site changes.
                ui.LabelType = LabelingTypeE.ListBasedTesting;
                // A list with the single label R-01, tied to the project site.
                ui.lbtFileName = Lbt("Riser", "Building,0,0", "R-01");
                ui.siteName = "Bldg7";
                f.LabelUiOps.SetLabelingParameter(ui);
                Assert.Equal("R-01", f.LabelManagerController.GetCurrentTrimmedLabel());
                // Leaving the list gives a simple label that reads A2 after one increment.
                f.LabelUiOps.SetToSimpleLabelIfLbt();
                f.LabelManagerController.IncrementLabel();
                Assert.Equal("A2", f.LabelManagerController.GetCurrentTrimmedLabel());
            });
        }

        [Fact]
        public void ALabelTypedOnTheTextKeyboardKeepsOnlyTheTypedCharacters()
        {
            TheUnit.Run(() =>
            {
                const BindingFlags Own = BindingFlags.NonPublic | BindingFlags.Instance;
                var box = TheUnit.Controller.ViewKeyboardInputBox;
                var keyboard = InputPanel.InputPanelInstance;
                // The taps run from a timer because ShowMultilineKeyboard below only returns once
                // the keyboard's OK is pressed; the Tick fires while the keyboard is up.
                var timer = new Timer { Interval = 500 };
                timer.Tick += delegate
                {
                    // Stopped first so the taps and the OK click happen only once.
                    timer.Stop();
                    // t, the "123" key (NumLock: the numbers' layout), 1
                    foreach (var tap in new[] { new MouseEventArgs(MouseButtons.Left, 1, 122, 24, 0), new MouseEventArgs(MouseButtons.Left, 1, 34, 144, 0), new MouseEventArgs(MouseButtons.Left, 1, 13, 24, 0) })
                    {
                        // Down then up for each tap, as a finger would; the 123 key switches
                        // layout and adds no character, so only two characters are typed.
                        keyboard.GetType().GetMethod("OnMouseDown", Own).Invoke(keyboard, new object[] { tap });
                        keyboard.GetType().GetMethod("OnMouseUp", Own).Invoke(keyboard, new object[] { tap });
                    }
                    keyboard.FindForm().GetType().GetMethod("uiButtonOK_Click", Own).Invoke(keyboard.FindForm(), new object[] { null, null });
                };
                timer.Start();

                var input = box.ShowMultilineKeyboard("", "", false, KeyboardMode.Full);
                Assert.Equal("t1", input.DataStringTrimmed);
            });
        }

        [Fact]
        public void LabelsCountWithinTheirRangeAndWrapAtTheEnd()
        {
            // P counts from 1 to 2: P1, P2, then it wraps to P1.
            var simple = Prepare(LabelingTypeE.SimpleLabel, StandardLabelTemplateE.Undefined, Range("P", "", 1, 2), null);
            simple.IncrementLabel();
            Assert.Equal("P2", simple.GetCurrentTrimmedLabel());
            simple.IncrementLabel();
            Assert.Equal("P1", simple.GetCurrentTrimmedLabel());

            // From A01 up to Z99: after A99 the letter advances and the number restarts, giving
            // B01.
            var tia = Prepare(LabelingTypeE.TemplateBasedLabel, StandardLabelTemplateE.TIA_606_Class_1_Horizontal, Range("A01", "Z99", 0, 0), null);
            tia.IncrementLabel();
            Assert.Equal("A02", tia.GetCurrentTrimmedLabel());
            tia.MemoryBasedLabelList.SetCurrentString("A99");
            tia.IncrementLabel();
            Assert.Equal("B01", tia.GetCurrentTrimmedLabel());
            // An end string of a different shape than the start is refused by the template.
            Assert.False(tia.LabelTemplate.initialLabelStrings("A01", "Z9"));

            // X1 to X2: two increments go to X2 and wrap back to X1.
            var free = Prepare(LabelingTypeE.FreeformBasedLabel, StandardLabelTemplateE.FREE_FORM, Range("X1", "X2", 0, 0), null);
            free.IncrementLabel();
            free.IncrementLabel();
            Assert.Equal("X1", free.GetCurrentTrimmedLabel());

            // Two labels follow the first line; the list is read from the file, so the range
            // settings are null.
            string lbt = Lbt("Floor2", "Building,0,0,Floor,0,0", "F2-001\u00fe7", "F2-002\u00fe7");
            var list = Prepare(LabelingTypeE.ListBasedTesting, StandardLabelTemplateE.Undefined, null, lbt);
            Assert.Equal("F2-001", list.GetCurrentTrimmedLabel());
            // IncrementLabel returns false here, while SetCurrentLabel can still jump to the
            // second label by its text.
            Assert.False(list.IncrementLabel());
            Assert.True(list.FileBasedLabelList.SetCurrentLabel("F2-002"));
            Assert.Equal("F2-002", list.GetCurrentTrimmedLabel());
        }

        [Fact]
        public void AfterAnAutotestTheLabelSourceDecidesBetweenSavingAndAskingForALabel()
        {
            TheUnit.Run(() =>
            {
                var f = TheUnit.Controller.ModelMediatorFacade;
                // The validation gets the mediator before any check is made; the device state is
                // forced to Autotest and restored in finally.
                ABaseLabelingValidation.SetMediator(f);
                DeviceState before = f.DalrovoFacade.Common.DeviceState;
                f.DalrovoFacade.Common.DeviceState = DeviceState.Autotest;
                try
                {
                // One copper result whose summary s is changed in place between checks, so each
                // call sees the latest pass or fail.
                var r = new SigmaTestResult();
                r.cuTestResultFullManaged = new TestResultsFullManaged();
                r.cuTestResultFullManaged.SummaryResults = new CopperTestResultsSummaryManaged();
                var s = r.cuTestResultFullManaged.SummaryResults;
                var copper = LabelingValidationFactory.GetLabelingValidation(TestType.COPPER);
                var ui = LabelUiCommonData.GetContainer();

                // With no label source and a passing result, the unit is expected to ask for a
                // manual save and not save on its own.
                ui.LabelType = LabelingTypeE.None;
                f.LabelUiOps.SetLabelingParameter(ui);
                s.ResultOverAll = ResultType.PASS; s.ResultWireMap = ResultType.PASS;
                var mind = copper.GetValidationAfterAutotest(r);
                Assert.True(mind.doManualSave);
                Assert.False(mind.shouldsave);

                ui.LabelType = LabelingTypeE.ListBasedTesting;
                ui.lbtFileName = Lbt("Riser", "Building,0,0", "R-01");
                ui.siteName = "Unspecified";
                f.LabelUiOps.SetLabelingParameter(ui);
                // A list label on the Unspecified site with a passing result is expected to be
                // saved directly.
                Assert.True(copper.GetValidationAfterAutotest(r).shouldsave);
                s.ResultOverAll = ResultType.FAIL; s.ResultWireMap = ResultType.FAIL;
                // A failing result is neither saved nor offered for saving, and the unit is sent
                // to the wiremap page instead.
                mind = copper.GetValidationAfterAutotest(r);
                Assert.False(mind.shouldsave || mind.doManualSave);
                Assert.True(mind.subMindCopperData.shouldgoToWiremapPage);
                }
                finally
                {
                    f.DalrovoFacade.Common.DeviceState = before;
                }
            });
        }
    }
}
