/*
 * Drives the unit's setup screens through their private fields and confirm handlers, then checks
 * what reaches the shared settings file. Each test does its screen work inside TheUnit.Run, picks
 * choices by setting list indices or radio buttons, and presses Confirm by reflection. The first
 * test reads the saved file back through DataStorage once Run returns. The second compares the
 * storage screen's text with the drive's own free-space figures in two languages. Both delete the
 * settings file and its protobackup copy so later tests start from defaults.
 */
using System.IO;
using System.Reflection;
using BelnoLor.Setup.SystemSettings;
using Renvaren.UIElements;
using Sigma.Controller;
using Sigma.Model.Data;
using Sigma.Model.SigmaDateTime;
using Xunit;

namespace BelnoLor.Tests
{
    public class SystemSettingsTests
    {
        const string Settings = @"\ResidentFlash2\Sigma\sysSettingGlobal.bin";

        /// <summary>
        /// Reads a private instance field by name; a misspelt name makes GetField return null and
        /// the call throw, and a wrong T fails the cast.
        /// </summary>
        static T F<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>
        /// Calls a private event handler with a null sender and null event arguments, so the
        /// handler must not use either.
        /// </summary>
        static void Press(object view, string handler)
        {
            view.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { null, null });
        }

        [Fact]
        public void TimingLanguageAndDateFormatChoicesAreSavedToTheSettingsFile()
        {
            TheUnit.Run(() =>
            {
                var form = TheUnit.Form;
                var timing = F<TimingSetupMenu>(form, "uiTimingSetupMenu");
                timing.SetupBeforeShow();
                // The stored 10 and 30 minutes show as the second row of each list.
                Assert.Equal(1, F<UIListView>(timing, "uiListViewSleepInterval").SelectedIndex);
                Assert.Equal(1, F<UIListView>(timing, "uiListViewAutoPowerOff").SelectedIndex);
                // The asserts below expect row 0 of the sleep list to be saved as 100 and row 2 of
                // the power-off list to be saved as 20.
                F<UIListView>(timing, "uiListViewSleepInterval").SelectedIndex = 0;
                F<UIListView>(timing, "uiListViewAutoPowerOff").SelectedIndex = 2;
                Press(timing, "uiButtonConfirm_Click");

                var languages = F<LanguagesMenu>(form, "uiLanguageMenu");
                languages.SetupBeforeShow();
                F<UIRadioButton>(languages, "uiRadioButtonFrench").Checked = true;
                Press(languages, "uiButtonConfirm_Click");

                var dateTime = F<DateTimeSetupMenu>(form, "uiDateTimeSetupMenu");
                dateTime.SetupBeforeShow();
                F<UIRadioButton>(dateTime, "uiRadioButtonmmddyyyy").Checked = true;
                F<UIRadioButton>(dateTime, "uiRadioButton12hr").Checked = true;
                Press(dateTime, "uiButtonConfirm_Click");
            });
            // Read after Run returns, so it sees whatever the three confirm handlers wrote.
            SystemSettingsData saved = new DataStorage<SystemSettingsData>(Settings).FetchData();
            // The tests share the device's files: the next one starts from the default settings.
            File.Delete(Settings);
            // Both files are deleted before the asserts, so a failing assert still leaves them
            // removed.
            File.Delete(Settings + "protobackup");
            Assert.Equal(100, saved.SleepInterval);
            Assert.Equal(20, saved.AutoPowerOffInterval);
            Assert.Equal(LanguageID.LANGUAGE_ID_FRENCH, saved.currentLanguage);
            Assert.Equal(SigmaDateTimeFormatE.mm_dd_yyyy_12hr, saved.DateTimeFormat);
        }

        [Fact]
        public void StorageShowsTheUnitsFreeSpaceInGermanAndEnglish()
        {
            TheUnit.Run(() =>
            {
                var languages = F<LanguagesMenu>(TheUnit.Form, "uiLanguageMenu");
                var storage = F<StorageMenu>(TheUnit.Form, "uiStorageMenu");
                foreach (string language in new[] { "uiRadioButtonGerman", "uiRadioButtonEnglish" })
                {
                    languages.SetupBeforeShow();
                    F<UIRadioButton>(languages, language).Checked = true;
                    Press(languages, "uiButtonConfirm_Click");
                    // Kept outside the lambda so the assert below can report the last text read.
                    string text = null;
                    // again while the disk's free space moves between the screen's reading and the test's
                    Assert.True(TheUnit.PumpUntil(() =>
                    {
                        storage.SetupBeforeShow();
                        // Both the available and the total free figures must appear with an MB
                        // suffix for the check to pass.
                        DriveInfoDataInMB dmb = DriveInfoHelper.DriveFreeMegaBytes(@"\ResidentFlash");
                        text = F<UIProgressBar>(storage, "uiProgressBarLocalStorage").DisplayText;
                        return text.Contains(dmb.lpFreeMegBytesAvailable + " MB") && text.Contains(dmb.lpTotalNumberOfFreeMegBytes + " MB");
                    }, 5000), text);
                }
            });
            File.Delete(Settings);
            File.Delete(Settings + "protobackup");
        }
    }
}
