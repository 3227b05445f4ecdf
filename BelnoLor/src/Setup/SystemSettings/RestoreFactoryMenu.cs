/*
 * Builds a confirmation view for restoring factory settings. The constructor creates the designer
 * controls, applies the theme and wires the two footer button handlers. Back asks the shared state
 * machine to return to the previous UI state. Confirm takes the btnPress lock and shows a
 * localized Yes/No prompt. On Yes it hands the model facade to the default factory-settings
 * restorer, then releases the lock. Label fonts and texts are set separately, through
 * ChangeFontAndDisplayText, with the language manager the caller passes.
 */
using Renvaren.UIElements;
using Sigma.Controller;
using Sigma.Model;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using Sigma.Model.Utilities;
using BelnoLor.Common;
using BelnoLor.Skins;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BelnoLor.Setup.SystemSettings
{
    public partial class RestoreFactoryMenu : CommonView, IChangeThemeDynamic
    {
        /// <summary>
        /// Guards the confirm handler so that a second click while the prompt is open does nothing;
        /// the lock is taken and released inside uiButtonConfirm_Click.
        /// </summary>
        private InterLocker btnPress = new InterLocker();
        
        public RestoreFactoryMenu()
        {
            // Must run first, because every later init step reads the controls it creates.
            InitializeComponent();
            initControls();
            initThemesLocal();
            initEvents();
        }

        public void initThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(uiElementPanelControl);
            ThemeManager.applyUIPanelTheme(uiPanelRestoreFactorySettings);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonBack);
            ThemeManager.applyUIButtonThemeFooterButton(uiButton2);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonConfirm);
            ThemeManager.applyUIImageTheme(uiImageWarningIcon);

            // Set after applyUIPanelTheme, so this value replaces both the theme's and the
            // designer's 2.
            uiPanelRestoreFactorySettings.BorderThickness = -1;
            uiImageWarningIcon.Image = ThemeManager.GetImageFromNotificationImgList(NotificationImgIDX.Warning);

            uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
            uiButtonConfirm.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Okay);
        }

        public void initControls()
        {
        }

        public void initEvents()
        {
            uiButtonBack.Click += new UIMouseEventHandler(uiButtonBack_Click);
            uiButtonConfirm.Click += new UIMouseEventHandler(uiButtonConfirm_Click);
        }

        private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            mAbstractActionController.ModelMediatorFacade.StateMachineController.BackPrevUIState();
        }

        private void uiButtonConfirm_Click(object sender, UIMouseEventArgs e)
        {
            // Skips the whole handler when the lock is already held.
            if (btnPress.CheckLockAndSetIfFree())
            { 
                DialogResult msgResult = mAbstractActionController.SigmaMessageBox.ShowMessageBox(String.Empty, mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.DevImg_Confirm_RestoreFactory), MessageBoxIcon.Hand, MessageBoxButtons.YesNo);
                if (ViewUtilityCrossCut.IsDialogResultOkOrYes(msgResult))
                { 
                    Factory_RestoreFactorySettings.DefaultFactorySetting.RestoreFactorySettings(mAbstractActionController.ModelMediatorFacade);    
                }
                // Reached on both Yes and No, so the lock is freed whichever answer is given.
                btnPress.ReleaseLock();
            }
        }

        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            // The labels are themed here rather than in initThemesLocal, so their font and text
            // are set in the same call.
            ThemeManager.applyUILabelHeaderTheme(uiLabelRestoreFactoryTitle);
            ThemeManager.applyUILabelRegularTheme(uiLabelRestoreWarningRemarks);
            uiLabelRestoreFactoryTitle.Text = langMgr.GetString(LanguageKey.RestoreFactory_RestoreFactorySettings);
            uiLabelRestoreWarningRemarks.Text = langMgr.GetString(LanguageKey.RestoreFactory_WarningRemarks);
        }
    }
}
