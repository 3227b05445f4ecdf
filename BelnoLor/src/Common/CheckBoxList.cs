/*
 * Builds a screen that lists checkable file names with copy and select-all buttons, and hands the
 * filling of that list and the copy work to a strategy object chosen for each operation.
 * SetCheckBoxOp picks the strategy, SetupBeforeShow lets the strategy fill the option section, the
 * copy button runs the strategy's CopyFiles under an interlock, and ProcessViewAfterHide has the
 * strategy dispose the items. Strategies reach the view, the controller and the option section
 * through static fields set in the view's constructor, so every strategy instance works against
 * the most recently constructed view. Progress bar helpers let a strategy show reset, running and
 * finished states.
 */
using System.Windows.Forms;
using Renvaren.UIElements;
using BelnoLor.Skins;
using System.Drawing;
using System.Collections.Generic;
using Renvaren.Drawing;
using Renvaren.Controls.OutlookControls;
using BelnoLor;
using Sigma.Controller;
using Sigma.Model.Data;
using Sigma.Model.Localization;
using Sigma.Model.Interfaces;
using Sigma.Model.Utilities;

namespace BelnoLor.Common
{
    public partial class CheckBoxList : CommonView, IViewCommonSetupBeforeShow, IViewCommonProcessViewAfterHide, IChangeThemeDynamic, IViewEnabler
    {
        /// <summary>
        /// Guards the copy button so a second click can't start another copy while CopyFiles is
        /// still running.
        /// </summary>
        InterLocker mInterlockCopyInProgress = new InterLocker();
        /// <summary>
        /// Null until SetCheckBoxOp is called, and SetupBeforeShow, ProcessViewAfterHide and both
        /// list button handlers call through it, so SetCheckBoxOp has to run before the view is
        /// shown or clicked.
        /// </summary>
        private CheckBoxListStrategy mCheckBoxListStrategy;

        public CheckBoxList()
        {
            InitializeComponent();
            initThemesLocal();
            initEvents();
            // Runs after InitializeComponent so the option section passed in already exists;
            // because the strategy fields are static, a later CheckBoxList constructor replaces
            // these references for every strategy.
            CheckBoxListStrategy.SetVariablesStarting(mAbstractActionController, optionSectionLbtFiles, this);
        }

        public void initThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(uiElementPanelControl);
            ThemeManager.applyUIPanelTheme(uiPanelParent, false, true);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonBack);
            ThemeManager.applyUIButtonThemeFooterButton(uibtnMiddle);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonRight);
            ThemeManager.applyUIOptionViewTheme(uiOptionViewLbtFiles, true, true);
            ThemeManager.applyUIScrollIndicator(uiScrollIndicator);
            ThemeManager.applyUIProgressBarThemeData(uiProgressBar);

            uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
        }

        public void SetEnableFlag(bool enabled)
        {
            // The anonymous method captures enabled, so the same value is applied to the list and
            // all five buttons whenever the controller runs the delegate.
            DelegateVoidReturnVoidParam vm = delegate
            {
                uiOptionViewLbtFiles.Enabled = enabled;
                uiBtnCopyItemsToDevice.Enabled = enabled;
                uiBtnSelectUnselectItems.Enabled = enabled;
                uiButtonBack.Enabled = enabled;
                uibtnMiddle.Enabled = enabled;
                uiButtonRight.Enabled = enabled;                
            };

            mAbstractActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(vm);
        }

        public void SetText(LanguageKey topLabel, LanguageKey btnCopyLabel, LanguageKey selectUnselectLabel)
        {
            ABaseLanguageManager langMgr = mAbstractActionController.ModelMediatorFacade.LanguageMgrController;

            uiLabelTop.Text = langMgr.GetString(topLabel);
            uiBtnCopyItemsToDevice.Text = langMgr.GetString(btnCopyLabel);
            uiBtnSelectUnselectItems.Text = langMgr.GetString(selectUnselectLabel);
        }

        /// <summary>
        /// Unlike the LanguageKey overload, the strings are shown exactly as given, with no lookup.
        /// </summary>
        public void SetText(string topLabel, string btnCopyLabel, string selectUnselectLabel)
        {
            ABaseLanguageManager langMgr = mAbstractActionController.ModelMediatorFacade.LanguageMgrController;

            uiLabelTop.Text = topLabel;
            uiBtnCopyItemsToDevice.Text = btnCopyLabel;
            uiBtnSelectUnselectItems.Text = selectUnselectLabel;
        }

        public void initEvents()
        {
            uiButtonBack.Click += uiButtonBack_Click;
            uiBtnCopyItemsToDevice.Click += uiBtnCopyLbtToDevice_Click;
            uiBtnSelectUnselectItems.Click += uiBtnSelectUnselectLbtFiles_Click;
        }

        private void uiBtnSelectUnselectLbtFiles_Click(object sender, UIMouseEventArgs e)
        {
            mCheckBoxListStrategy.ToggleCheckBox();
        }

        private void uiBtnCopyLbtToDevice_Click(object sender, UIMouseEventArgs e)
        {
            // The copy runs only when CheckLockAndSetIfFree returns true; the finally releases the
            // lock even if CopyFiles throws, so a failed copy doesn't leave the button dead.
            if (mInterlockCopyInProgress.CheckLockAndSetIfFree())
            {
                try
                {
                    mCheckBoxListStrategy.CopyFiles();
                }
                finally
                {
                    mInterlockCopyInProgress.ReleaseLock();
                }
            }
        }

        private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            mAbstractActionController.ModelMediatorFacade.StateMachineController.BackPrevUIState();
        }

        public void SetCheckBoxOp(CheckBoxListOpE c)
        {
            // Clearing first means a value that matches no case leaves the view with no strategy
            // rather than the previous one.
            mCheckBoxListStrategy = null;

            switch (c)
            {
                case CheckBoxListOpE.LbtCopy:
                    mCheckBoxListStrategy = new LbtCheckBoxListStrategy();
                    break;
                case CheckBoxListOpE.CustomLimitCopy:
                    mCheckBoxListStrategy = new CustomLimitStrategy();
                    break;
                case CheckBoxListOpE.SiteResultsToUsbCopy:
                    mCheckBoxListStrategy = new SiteCopyStrategy();
                    break;
                case CheckBoxListOpE.SiteResultsCopyToNetwork:
                    mCheckBoxListStrategy = new SiteCopyToNetworkStrategy();
                    break;
                case CheckBoxListOpE.CopyLbtNetwork:
                    mCheckBoxListStrategy = new LBTCopyToNetworkStrategy();
                    break;
                case CheckBoxListOpE.CopyLicense:
                    mCheckBoxListStrategy = new LicenseCopyStrategy();
                    break;
                case CheckBoxListOpE.CopyLbtHttpNetwork:
                    mCheckBoxListStrategy = new LBTCopyToHttpNetworkStrategy();
                    break;
                case CheckBoxListOpE.SiteResultsCopyToHttpNetwork:
                    mCheckBoxListStrategy = new SiteCopyToHttpNetworkStrategy();
                    break;
                default:
                    break;
            }
        }

        public void SetProgressBarVisibility(bool visible)
        {
            uiProgressBar.Visible = visible;
        }

        public void SetProgressBarText(string t)
        {
            uiProgressBar.TextFormat = t;
        }

        public void SetupBeforeShow()
        {
            uiProgressBar.Visible = false;
            // The progress bar is hidden and its text emptied before the strategy fills the list,
            // so a new visit doesn't show the previous copy's state.
            SetProgressBarText("");
            mCheckBoxListStrategy.SetupBeforeShow();
        }

        public void ProcessViewAfterHide()
        {
            // Disposes and removes every list item on hide; the strategy's SetupBeforeShow
            // rebuilds the list on the next show.
            mCheckBoxListStrategy.ClearCheckBoxItems();
        }


        // Dynamic Theme.
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            // Only the header label and the two list buttons are rethemed; the passed language
            // manager is not read here.
            ThemeManager.applyUILabelHeaderTheme(uiLabelTop);
            ThemeManager.applyUIButtonTheme(uiBtnCopyItemsToDevice, FontTypeSizeE.Pt10);
            ThemeManager.applyUIButtonTheme(uiBtnSelectUnselectItems, FontTypeSizeE.Pt10);
        }

        void initprogressBar(int val)
        {
         
            uiProgressBar.Value = val;
        }

        public void Done(bool success)
        {
            // Stops the marquee, switches to block style and tints the background green on success
            // or red on failure, then reapplies the theme and hides the bar, all inside one
            // delegate.
            DelegateVoidReturnVoidParam vm = delegate
            {
                uiProgressBar.StopMarquee();
                uiProgressBar.BarStyle = ProgressBarBarStyle.Blocks;
                Color c = (success) ? Color.LightGreen : Color.Red;
                uiProgressBar.BackgroundGradient = new GradientColor(c, c);
                ThemeManager.applyUIProgressBarThemeData(uiProgressBar);
                uiProgressBar.Visible = false;
            };
            mAbstractActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(vm);
        }

        public void SetProgressBarInit()
        {
            SetProgressBarText("");
            // Resets text, color, marquee and value so a bar left in any earlier state starts
            // again from zero and is visible.
            uiProgressBar.BackgroundGradient = new GradientColor(Color.DarkCyan, Color.DarkCyan);
            uiProgressBar.StopMarquee();
            uiProgressBar.Value = 0;
            uiProgressBar.Visible = true;
            uiProgressBar.BarStyle = ProgressBarBarStyle.Continuous;
        }

        public void SetProgressBarRunning()
        {
            // The reset runs first because it sets Continuous style and stops the marquee; the two
            // lines after it switch to marquee style and start the animation.
            SetProgressBarInit();
            uiProgressBar.BarStyle = ProgressBarBarStyle.MarqueeContinuous;
            uiProgressBar.StartMarquee();
        }
    }

    /// <summary>
    /// Base for the per-operation list strategies, which supply how the list is filled, how one
    /// item is copied and what CopyFiles does around that.
    /// </summary>
    public abstract class CheckBoxListStrategy
    {
        /// <summary>
        /// These three are shared by all strategy subclasses and are set only through
        /// SetVariablesStarting.
        /// </summary>
        protected static AbstractGenericActionController mAbstractController;
        protected static OptionSection mUiOptionSection;
        protected static CheckBoxList mCheckBoxList;

        /// <summary>
        /// Per-instance record of what the last toggle did, not a reading of the current check
        /// states.
        /// </summary>
        private bool mAllLbtCheckBoxChecked;

        public abstract void SetupBeforeShow();
        
        public abstract void CopyFiles();

        /// <summary>
        /// Receives the trimmed text of one checked item; returning false stops the copy loop in
        /// BaseCopyFiles and BaseCopyFiles_Lic.
        /// </summary>
        protected abstract bool protActualFileCopy(IUsbStorage iUsb, string optionCheckBoxText);

        public static void SetVariablesStarting(AbstractGenericActionController a, OptionSection u, CheckBoxList c)
        {
            mAbstractController = a;
            mUiOptionSection = u;
            mCheckBoxList = c;
        }

        public void ToggleCheckBox()
        {
            // Flips the stored flag rather than reading the boxes, so after a manual change one
            // toggle may not visibly change every box; starting from false, the first call checks
            // all and the second unchecks all.
            bool status = !mAllLbtCheckBoxChecked;

            foreach (OptionLabel op in mUiOptionSection.Items)
            {
                OptionCheckBox cbop = op as OptionCheckBox;
                // Items that are not OptionCheckBox are left unchanged.
                if (cbop != null)
                {
                    cbop.Checked = status;
                }
            }
            mAllLbtCheckBoxChecked = status;
        }

        public void ClearCheckBoxItems()
        {
            // Reset so the next toggle after the list is rebuilt checks every box.
            mAllLbtCheckBoxChecked = false;

            for (int i = 0; i < mUiOptionSection.Items.Count; i++)
            {
                // Each item is disposed before the collection is cleared, so the list is left
                // empty.
                mUiOptionSection.Items[i].Dispose();
            }
            mUiOptionSection.Items.Clear();
        }

        protected void prvSetCheckBoxItemOnShow(string[] data)
        {
            // One OptionCheckBox per string, in array order, with the string as its text; an empty
            // array adds nothing.
            foreach (string item in data)
            {
                OptionCheckBox cb = new OptionCheckBox();
                cb.Text = item;
                mUiOptionSection.Items.Add(cb);
            }
        }

        protected void BaseCopyFiles()
        {
            mAbstractController.SigmaMessageBox.ShowModalMode(mAbstractController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.Xlbl_SplashScreen_CopyingFile));
            IUsbStorage iUsb = mAbstractController.ModelMediatorFacade.UsbStorage;

            iUsb.GetUsbDataStorageInfo(true);

            bool fileCopied = false;
            int count = 0;
            // Copies checked items in list order and stops at the first failure, so count holds
            // the number copied before the stop.
            foreach (OptionLabel op in mUiOptionSection.Items)
            {
                OptionCheckBox cbop = op as OptionCheckBox;
                if (cbop.Checked)
                {
                    fileCopied = false;
                    string opTextTrimmed = StringHelper.SafeTrimmer(cbop.Text);

                    fileCopied = protActualFileCopy(iUsb, opTextTrimmed);


                    // With three checked items where the second fails, the loop ends after one
                    // success, fileCopied is false and the failure message is shown instead of a
                    // count.
                    if (fileCopied == false)
                    {
                        break;
                    }
                    count++;
                }
            }

            string BaseCopyResult = null;

            // If no item was checked, fileCopied keeps its starting false and the failure message
            // is shown.
            if (fileCopied == true)
            {
                // With three checked items all copied, the text is "3 " followed by the localized
                // success string.
                BaseCopyResult = count + " " + mAbstractController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.FILES_COPIED_SUCCESSFULLY);
            }
            else
            {
                BaseCopyResult = mAbstractController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.LBT_COPY_FAIL);
            }

            mAbstractController.SigmaMessageBox.ShowMessageBoxOk(BaseCopyResult);
            System.Threading.Thread.Sleep(5);
        }

        /// <summary>
        /// Same copy loop as BaseCopyFiles but without the opening modal message, and success ends
        /// in a device reboot instead of an OK box.
        /// </summary>
        protected void BaseCopyFiles_Lic()
        {
            IUsbStorage iUsb = mAbstractController.ModelMediatorFacade.UsbStorage;

            iUsb.GetUsbDataStorageInfo(true);

            bool fileCopied = false;
            int count = 0;
            foreach (OptionLabel op in mUiOptionSection.Items)
            {
                OptionCheckBox cbop = op as OptionCheckBox;
                if (cbop.Checked)
                {
                    fileCopied = false;
                    string opTextTrimmed = StringHelper.SafeTrimmer(cbop.Text);

                    fileCopied = protActualFileCopy(iUsb, opTextTrimmed);


                    if (fileCopied == false)
                    {
                        break;
                    }
                    count++;
                }
            }

            string BaseCopyResult = null;

            if (fileCopied == true)
            {
                BaseCopyResult = count + " " + mAbstractController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.LICENSE_COPIED_SUCCESSFULLY);
                // The success message is shown modally, closed after 2000 ms, and this thread also
                // waits 2000 ms so the reboot comes after the message.
                mAbstractController.SigmaMessageBox.ShowModalMode(BaseCopyResult);
                mAbstractController.SigmaMessageBox.CloseAsync(2000);
                System.Threading.Thread.Sleep(2000);
                mAbstractController.ModelMediatorFacade.DalrovoFacade.Common.RebootDevice();
            }
            else
            {
                BaseCopyResult = mAbstractController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.LICENSE_COPY_ERROR);
                mAbstractController.SigmaMessageBox.ShowMessageBoxOk(BaseCopyResult);
            }

            System.Threading.Thread.Sleep(5);
        }
    }

    public class LbtCheckBoxListStrategy : CheckBoxListStrategy
    {
        public override void SetupBeforeShow()
        {
            mCheckBoxList.SetText(LanguageKey.LBT_FILES_TO_COPY, LanguageKey.COPY_LBT_FILES, LanguageKey.SELECT_UNSELECT_ALL_LBT);

            UsbStorageDataInfo u = mAbstractController.ModelMediatorFacade.UsbStorage.GetUsbDataStorageInfo(true);

            // Clearing before adding keeps repeated shows from adding the same files twice.
            ClearCheckBoxItems();

            // When no LBT files are found, the list stays empty.
            if (u.lbtFilesFound == true)
            {
                List<string> finalList = FileHelper.GetFileList(u.lbtFiles, true, true);
                string[] s = finalList.ToArray();
                prvSetCheckBoxItemOnShow(s);
            }
        }

        protected override bool protActualFileCopy(IUsbStorage iUsb, string optionCheckBoxText)
        {
            // The item text is passed to CopyLbtFilesToDevice, and its result decides whether
            // BaseCopyFiles goes on to the next checked item.
            return iUsb.CopyLbtFilesToDevice(optionCheckBoxText);
            
        }

        public override void CopyFiles()
        {
            BaseCopyFiles();
            // Runs whether or not the copy succeeded, rescanning the fixed label folder for *.lbt
            // files and handing the result to the label manager.
            List<string> a = FileHelper.GetFileList("\\ResidentFlash2\\SigmaData\\Label List\\", "*.lbt", false, true);
            
            mAbstractController.ModelMediatorFacade.LabelManagerController.FileBasedLabelManager.ClearAndAddLbtFiles(a);
        }
    }
}
