using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Sigma.Controller;
using System.Threading;
using BelnoLor.Common;
using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using Sigma.Model.Utilities;
using BelnoLor.Skins;
using System.Diagnostics;

namespace BelnoLor.Setup.SystemSettings
{
    public partial class PCConnectUi : CommonView, IChangeThemeDynamic, IViewCommonSetupBeforeShow
    {
        /// <summary>
        /// public constructor for PCConnectUi
        /// </summary>
        public PCConnectUi()
        {
            InitializeComponent();
            initControls();
            initThemesLocal();
            initEvents();
        }

        public void initThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(this.uiElementPanelControl);
            ThemeManager.applyUIPanelTheme(this.uiPanelRestoreFactorySettings);

            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonBack);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButton2);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonConfirm);

            ThemeManager.applyUIImageTheme(this.uiImageWarningIcon);

            this.uiPanelRestoreFactorySettings.BorderThickness = -1;
            this.uiImageWarningIcon.Image = ThemeManager.GetImageFromNotificationImgList(NotificationImgIDX.PCConnect);

            this.uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Cancel);
        }

        public void SetupBeforeShow()
        {
            //applying themes for this UserCtrl could cause warning message blank in some Uis, oso need to apply them when this user ctrl is initiated. 
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonConfirm);
            this.uiButtonConfirm.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Okay);
            

            this.uiLabelRestoreWarningRemarks.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.ASK_CONTINUE_RESTORE_FACTORY);

        }

        public void initControls()
        {
        }

        public void initEvents()
        {
            this.uiButtonBack.Click += new UIMouseEventHandler(uiButtonBack_Click);
            this.uiButtonConfirm.Click += new UIMouseEventHandler(uiButtonConfirm_Click);
        }

        /// <summary>
        /// StateMachine backwards
        /// </summary>
        private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            // Back is ignored while mass storage is enabled. The user must eject through Confirm
            // first, so the unit lock is not changed while the PC holds the storage.
            if (!mAbstractActionController.ModelMediatorFacade.PCConnectOps.GetMassStorageEnableStatus())
            {
                mAbstractActionController.ModelMediatorFacade.LicensingOps.Isunitlocked = false;
                mAbstractActionController.ModelMediatorFacade.AutotestRestrictions.LockUnit(true);
                mAbstractActionController.ModelMediatorFacade.StateMachineController.BackPrevUIState();
            }


        }

        /// <summary>
        /// Guards Confirm against a second press while a previous press is still being handled.
        /// </summary>
        InterLocker btnPress = new InterLocker();
        private void uiButtonConfirm_Click(object sender, UIMouseEventArgs e)
        {
            // The lock is released only at the end of a handled press. A press that arrives while
            // the lock is held is dropped.
            if (this.btnPress.CheckLockAndSetIfFree())
            {
            if (mAbstractActionController.ModelMediatorFacade.PCConnectOps.GetMassStorageEnableStatus())
            {
                // when it is connected already and unmounted all media, then it should have shut down alr, 
                // but there still might have a devenv 2nd time trial where user decides to cancel the 1st time trial by unmounting all storage. 
                mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.ChangeUSBFunctionClass(3);
                // Short pauses give the USB class change, and then the process start, time to take
                // effect before the next step.
                Thread.Sleep(100);
                string fontpath = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetCurrentFontString();
                // The font path is read before unloading and passed to PCConnect.exe as its
                // argument, so the new program can load the same font after this one releases it.
                mAbstractActionController.ModelMediatorFacade.LanguageMgrController.UnloadFont();
                Process.Start("\\ResidentFlash2\\Sigma\\App\\PCConnect.exe", fontpath);
                Thread.Sleep(100);
                // This application shuts down after handing over to PCConnect.exe, so no state is
                // restored here.
                mAbstractActionController.ControllerOps_ShutdownActionController();
                //Since the pcconnect currently is shut down as well, so no need to return the saved status and disable the test lock anywhere. 
            }
            else
            {
                // The attempt to get file lock through the standard way with filestream if the file does not exist fails poor! 
                FileHelper.CreateDummyFile("\\ResidentFlash\\WP_ResDrive_1.ini");
                // One marker file is created on each resident drive before the drives are exposed
                // over USB.
                FileHelper.CreateDummyFile("\\ResidentFlash2\\WP_ResDrive_2.ini");
                FileHelper.CreateDummyFile("\\ResidentFlash3\\WP_ResDrive_3.ini");
                // Two localized strings joined by "|", e.g. "Resident|Cancel", are stored for the
                // transfer program to read.
                string strLanguage = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.RESIDENT_MEDIA_NAME) + "|" + mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.AUTOTEST_CANCEL);
                FileHelper.CreateFilewithContents("\\ResidentFlash2\\Sigma\\PCConnectLocaltxt.bin", strLanguage);

                // The unit lock and test restrictions are relaxed before USB mode switches. Back
                // reverses this only once mass storage is disabled again.
                mAbstractActionController.ModelMediatorFacade.LicensingOps.Isunitlocked = true;
                mAbstractActionController.ModelMediatorFacade.AutotestRestrictions.LockUnit(false);
                mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.ChangeUSBFunctionClass(2);
                this.uiLabelRestoreWarningRemarks.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.PCCONNECT_CONNECTED_MSG);
                this.uiButtonConfirm.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.PCConectEject);
                this.uiButtonBack.Image = null; //Give some chance for user to rethink about what he wanted to do. 
                // Set last so that the next Confirm press takes the eject-and-restart branch, and
                // Back stays inactive until then.
                mAbstractActionController.ModelMediatorFacade.PCConnectOps.SetMassStorageEnable(true);
            }
                this.btnPress.ReleaseLock();
            }
        }


        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            ThemeManager.applyUILabelHeaderTheme(this.uiLabelRestoreFactoryTitle);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelRestoreWarningRemarks);

            this.uiLabelRestoreFactoryTitle.Text = langMgr.GetString(LanguageKey.PCCONNECT_TITLE);
            this.uiLabelRestoreWarningRemarks.Text = langMgr.GetString(LanguageKey.ASK_CONTINUE_RESTORE_FACTORY);
        }

    }

}
