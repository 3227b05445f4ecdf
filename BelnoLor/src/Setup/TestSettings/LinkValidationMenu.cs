/*
 * Lets the user edit two per-wavelength loss values and a link validation switch, then saves them
 * into the shared test settings. The constructor builds the controls, applies theme styling and
 * wires the click handlers, in that order, since the later steps use the controls the first one
 * creates. SetupBeforeShow fills labels, text boxes and the switch from the stored settings each
 * time the view is shown. Confirm reads them back, writes the settings to memory and file, returns
 * to the previous state and sends the settings to the remote side. Back leaves without saving, so
 * any edits are dropped and reloaded on the next show.
 */
using System.Text;
using Renvaren.UIElements;

using Sigma.Model.Data;

using Sigma.Model.Interfaces;

using BelnoLor.Common;

using BelnoLor.Skins;

namespace BelnoLor.Setup.TestSettings
{
    /// <summary>
    /// Keeps no state of its own beyond its controls; every value it shows is read from, and
    /// written back to, the managed test settings.
    /// </summary>
    public class LinkValidationMenu : CommonView, IViewCommonSetupBeforeShow, IViewCommonProcessBeforeHide,IChangeThemeDynamic
    {
        #region Private members
        private System.ComponentModel.IContainer components;
        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private Renvaren.UIElements.UIGridPanel uiGridPanel;
        private Renvaren.UIElements.UIGridPanel uiGridPanelButtonFooter;
        private Renvaren.UIElements.UIButton uiButtonBack;
        private Renvaren.UIElements.UIButton uiButton2;
        private Renvaren.UIElements.UIButton uiButtonConfirm;
        private Renvaren.UIElements.UIPanel uiPanelLinkValidation;
        private Renvaren.UIElements.UILabel uiLabelLinkValidation;
        private Renvaren.UIElements.UIGridPanel uiGridPanelLinkValidationSetup;
        private Renvaren.UIElements.UILabel uiLabelLossLambda1Title;
        private Renvaren.UIElements.UILabel uiLabelLossLambda2Title;
        private Renvaren.UIElements.UITextBox uiTextBoxLossLambda1;
        private Renvaren.UIElements.UITextBox uiTextBoxLossLambda2;
        private Renvaren.UIElements.UISwitchButton uiSwitchButtonLinkValidation;
        #endregion
        /// <summary>
        /// Constructor of 
        /// <seealso cref="LinkValidationMenu"/>
        /// </summary>
        public LinkValidationMenu()
        {
            InitializeComponent();
            initThemesLocal();
            initEvents();
        }
        /// <summary>
        /// Styles each control through the theme manager and sets the Back and Okay icons on the
        /// outer footer buttons; the middle footer button gets the footer style but no image. Must
        /// run after InitializeComponent, because every control field is null before it.
        /// </summary>
        public void initThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(uiElementPanelControl);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonBack);
            ThemeManager.applyUIButtonThemeFooterButton(uiButton2);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonConfirm);
            ThemeManager.applyUIPanelTheme(uiPanelLinkValidation);
            ThemeManager.applyUILabelRegularTheme(uiLabelLossLambda1Title);
            ThemeManager.applyUILabelRegularTheme(uiLabelLossLambda2Title);
            ThemeManager.applyUITextBoxTheme(uiTextBoxLossLambda1);
            ThemeManager.applyUITextBoxTheme(uiTextBoxLossLambda2);
            ThemeManager.applyUISwitchOnOffImages(uiSwitchButtonLinkValidation);
            uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
            uiButtonConfirm.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Okay);
        }
        /// <summary>
        /// Both loss text boxes share one click handler, which tells them apart by the sender.
        /// </summary>
        public void initEvents()
        {
            uiButtonBack.Click += new UIMouseEventHandler(uiButtonBack_Click);
            uiButtonConfirm.Click += new UIMouseEventHandler(uiButtonConfirm_Click);
            uiTextBoxLossLambda1.Click += new UIMouseEventHandler(uiTextBoxLoss_Click);
            uiTextBoxLossLambda2.Click += new UIMouseEventHandler(uiTextBoxLoss_Click);
        }
        #region UIEvents
        /// <summary>
        /// Editing is allowed only while the switch is on; with the switch off, a click does
        /// nothing. The numeric keyboard opens with the box's current text. If the user cancels,
        /// the text stays as it was. If the entry is accepted but yields no number, the box keeps
        /// its old text and a localized invalid-input message is shown. For example, accepting 2.5
        /// writes the parsed value's ToString, "2.5", into the box.
        /// </summary>
        private void uiTextBoxLoss_Click(object sender, UIMouseEventArgs e)
        {
            UITextBox lTextBox = (UITextBox)sender;
            if (!uiSwitchButtonLinkValidation.Checked) { return; }
            KeyboardInputOutputData lNewValue = mAbstractActionController.ViewKeyboardInputBox.ShowMultilineKeyboard("Loss", lTextBox.Text, false, Sigma.Model.Data.KeyboardMode.Numeric);
            if (lNewValue.IsDataAccepted)
            {
                if (lNewValue.parsedNumericData != null)
                    lTextBox.Text = lNewValue.parsedNumericData.Value.ToString();
                else
                    mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(Sigma.Model.Localization.LanguageKey.LinkValidation_SaveFail_InvalidInput));
            }
        }
        /// <summary>
        /// Leaves without writing anything; SetupBeforeShow refills the text boxes from the
        /// settings the next time the view is shown.
        /// </summary>
        private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            mIStateMachineController.BackPrevUIState();
        }
        /// <summary>
        /// Both loss values are parsed from the text boxes and written whether or not the switch is
        /// on.
        /// </summary>
        private void uiButtonConfirm_Click(object sender, UIMouseEventArgs e)
        {
            ConsolidatedSettings lConsolidatedSetting = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
            lConsolidatedSetting.TestSettingsFx.link_validation.loss_wavelength1 = float.Parse(uiTextBoxLossLambda1.Text);
            lConsolidatedSetting.TestSettingsFx.link_validation.loss_wavelength2 = float.Parse(uiTextBoxLossLambda2.Text);
            if (uiSwitchButtonLinkValidation.Checked)
            {
                lConsolidatedSetting.TestSettingsFx.IsLinkValidation = true;
                // Turning validation on clears the stored fiber limit name. With the switch off,
                // the name keeps its stored value.
                lConsolidatedSetting.TestSettingsFx.fiber_limit_data.Name = "";
            }
            // With the switch off, validation is turned off where the switch shows it (see
            // SetupBeforeShow); a standard that validates on its own, which the switch shows as
            // off, keeps its flag.
            else if (FiberLimitOpsFactory.DefaultFiberLimitOps.ShowNextFiberStandardPage(lConsolidatedSetting.TestSettingsFx.fiber_limit_data.Name, lConsolidatedSetting.TestSettingsFx.fiber_limit_data.StandardType))
            {
                lConsolidatedSetting.TestSettingsFx.IsLinkValidation = false;
            }
            // Stores the edited copy to memory and file first; navigation back and the remote push
            // both follow that store.
            mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.PushDataToMemoryAndFile(lConsolidatedSetting);
            mIStateMachineController.BackPrevUIState();
            mAbstractActionController.ModelMediatorFacade.PushMessageController.PushSettingsToRemote();
        }
        #endregion
        #region IViewCommonSetupBeforeShow implementation
        /// <summary>
        /// The setup stub for the interface 
        /// <seealso cref="IViewCommonSetupBeforeShow"/>
        /// </summary>
        /// <remarks>Implementation should be created at the primate class</remarks>
        public void SetupBeforeShow()
        {
            // Single-mode probes get the first pair of label texts; any other probe gets the
            // multimode pair.
            if (mAbstractActionController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.IsFiberSMProbe())
            {
                uiLabelLossLambda1Title.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(Sigma.Model.Localization.LanguageKey.TestSetting_LinkValidationLambda1);
                uiLabelLossLambda2Title.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(Sigma.Model.Localization.LanguageKey.TestSetting_LinkValidationLambda2);
            }
            else
            {
                uiLabelLossLambda1Title.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(Sigma.Model.Localization.LanguageKey.TestSetting_LinkValidationLambda1MM);
                uiLabelLossLambda2Title.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(Sigma.Model.Localization.LanguageKey.TestSetting_LinkValidationLambda2MM);
            }
            ConsolidatedSettings lConsolidatedSetting = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
            uiTextBoxLossLambda1.Text = lConsolidatedSetting.TestSettingsFx.link_validation.loss_wavelength1.ToString();
            uiTextBoxLossLambda2.Text = lConsolidatedSetting.TestSettingsFx.link_validation.loss_wavelength2.ToString();
            // The switch shows on only when the stored flag is set and the fiber standard check
            // also passes. For example, a stored flag of true with a check that returns false
            // shows the switch off.
            uiSwitchButtonLinkValidation.Check = lConsolidatedSetting.TestSettingsFx.IsLinkValidation && FiberLimitOpsFactory.DefaultFiberLimitOps.ShowNextFiberStandardPage(lConsolidatedSetting.TestSettingsFx.fiber_limit_data.Name,lConsolidatedSetting.TestSettingsFx.fiber_limit_data.StandardType);
        }
        #endregion
        #region IViewCommonProcessBeforeHide implementation
        /// <summary>
        /// The process stub for the interface
        /// <seealso cref="IViewCommonProcessBeforeHide"/>
        /// </summary>
        /// <remarks>Implementation should be created at the primate class</remarks>
        public void ProcessBeforeHide()
        {
        }
        #endregion
        #region IChangeThemeDynamic implementation
        /// <summary>
        /// The implementation of 
        /// <seealso cref="IChangeThemeDynamic.ChangeFontAndDisplayText"/>
        /// </summary>
        /// <param name="langMgr">Parameter from the caller, multi-language wrapper which is going to be used to replace the display text
        /// of this class</param>
        public void ChangeFontAndDisplayText(Sigma.Model.Localization.ABaseLanguageManager langMgr)
        {
            // Reapplies the header and regular label styles and sets the title text from the given
            // language manager. The loss label texts are not set here; SetupBeforeShow sets them.
            ThemeManager.applyUILabelHeaderTheme(uiLabelLinkValidation);
            ThemeManager.applyUILabelRegularTheme(uiLabelLossLambda1Title);
            ThemeManager.applyUILabelRegularTheme(uiLabelLossLambda2Title);
            this.uiLabelLinkValidation.Text = langMgr.GetString(Sigma.Model.Localization.LanguageKey.TestSetting_LinkValidation);
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose call, not from a finalizer,
            // and only when it exists; the base cleanup runs in every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A 272×450 root grid has a stretching first row and a fixed 60-pixel footer row, so the
        /// link validation panel gets 450 − 60 = 390, its declared height. The footer splits into
        /// three equal columns for Back, the middle button and Confirm. Inside the panel, a
        /// 244-wide setup grid puts a fixed 60-pixel text box column beside a stretching label
        /// column of 244 − 60 = 184, which is the label width. Its two rows share 81 pixels.
        /// SetupBeforeShow and ChangeFontAndDisplayText overwrite the designer texts.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
            this.uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
            this.uiButtonBack = new Renvaren.UIElements.UIButton();
            this.uiButton2 = new Renvaren.UIElements.UIButton();
            this.uiButtonConfirm = new Renvaren.UIElements.UIButton();
            this.uiPanelLinkValidation = new Renvaren.UIElements.UIPanel();
            this.uiLabelLinkValidation = new Renvaren.UIElements.UILabel();
            this.uiGridPanelLinkValidationSetup = new Renvaren.UIElements.UIGridPanel();
            this.uiLabelLossLambda1Title = new Renvaren.UIElements.UILabel();
            this.uiLabelLossLambda2Title = new Renvaren.UIElements.UILabel();
            this.uiTextBoxLossLambda1 = new Renvaren.UIElements.UITextBox();
            this.uiTextBoxLossLambda2 = new Renvaren.UIElements.UITextBox();
            this.uiSwitchButtonLinkValidation = new Renvaren.UIElements.UISwitchButton();
            this.uiElementPanelControl.SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiElementPanelControl
            // 
            this.uiElementPanelControl.BackColor = System.Drawing.Color.DimGray;
            this.uiElementPanelControl.Children.Add(this.uiGridPanel);
            this.uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new System.Drawing.Size(272, 450);
            // 
            // uiGridPanel
            // 
            this.uiGridPanel.Children.Add(this.uiGridPanelButtonFooter, 0, 1);
            this.uiGridPanel.Children.Add(this.uiPanelLinkValidation, 0, 0);
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0D, 0D, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60, Renvaren.UIElements.GridLineValueType.Absolute, true));
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButton2, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonConfirm, 2, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0D, 0D, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            // 
            // uiButtonBack
            // 
            this.uiButtonBack.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonBack.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonBack.IsFocusable = false;
            this.uiButtonBack.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0D, 0D, 90, 60);
            this.uiButtonBack.Name = "uiButtonBack";
            this.uiButtonBack.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonBack.TabIndex = 3;
            // 
            // uiButton2
            // 
            this.uiButton2.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButton2.IsFocusable = false;
            this.uiButton2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0D, 0D, 90, 60);
            this.uiButton2.Name = "uiButton2";
            this.uiButton2.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButton2.TabIndex = 1;
            // 
            // uiButtonConfirm
            // 
            this.uiButtonConfirm.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonConfirm.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonConfirm.IsFocusable = false;
            this.uiButtonConfirm.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0D, 0D, 90, 60);
            this.uiButtonConfirm.Name = "uiButtonConfirm";
            this.uiButtonConfirm.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonConfirm.TabIndex = 2;
            // 
            // uiPanelLinkValidation
            // 
            this.uiPanelLinkValidation.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.None;
            this.uiPanelLinkValidation.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelLinkValidation.BorderThickness = 2;
            this.uiPanelLinkValidation.Children.Add(this.uiLabelLinkValidation);
            this.uiPanelLinkValidation.Children.Add(this.uiGridPanelLinkValidationSetup);
            this.uiPanelLinkValidation.Children.Add(this.uiSwitchButtonLinkValidation);
            this.uiPanelLinkValidation.EnableScroll = false;
            this.uiPanelLinkValidation.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0D, 0D, 272, 390);
            this.uiPanelLinkValidation.Name = "uiPanelLinkValidation";
            this.uiPanelLinkValidation.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanelLinkValidation.RoundedCornerRadius = 10;
            this.uiPanelLinkValidation.TabIndex = 1;
            // 
            // uiLabelLinkValidation
            // 
            this.uiLabelLinkValidation.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.uiLabelLinkValidation.ForeColor = System.Drawing.Color.Cyan;
            this.uiLabelLinkValidation.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 9, 0D, 0D, 135, 20);
            this.uiLabelLinkValidation.Name = "uiLabelLinkValidation";
            this.uiLabelLinkValidation.Text = "Link Validation";
            // 
            // uiGridPanelLinkValidationSetup
            // 
            this.uiGridPanelLinkValidationSetup.Children.Add(this.uiLabelLossLambda1Title, 0, 0);
            this.uiGridPanelLinkValidationSetup.Children.Add(this.uiLabelLossLambda2Title, 0, 1);
            this.uiGridPanelLinkValidationSetup.Children.Add(this.uiTextBoxLossLambda1, 1, 0);
            this.uiGridPanelLinkValidationSetup.Children.Add(this.uiTextBoxLossLambda2, 1, 1);
            this.uiGridPanelLinkValidationSetup.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelLinkValidationSetup.Columns.Add(new Renvaren.UIElements.GridLinePosition(60, Renvaren.UIElements.GridLineValueType.Absolute, true));
            this.uiGridPanelLinkValidationSetup.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 42, 0D, 0D, 244, 81);
            this.uiGridPanelLinkValidationSetup.Name = "uiGridPanelLinkValidationSetup";
            this.uiGridPanelLinkValidationSetup.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelLinkValidationSetup.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelLinkValidationSetup.TabIndex = 1;
            // 
            // uiLabelLossLambda1Title
            // 
            this.uiLabelLossLambda1Title.AutoSize = false;
            this.uiLabelLossLambda1Title.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0D, 0D, 184, 40);
            this.uiLabelLossLambda1Title.Name = "uiLabelLossLambda1Title";
            this.uiLabelLossLambda1Title.Text = "Loss (dB) (850nm)";
            this.uiLabelLossLambda1Title.TextAlignment = Renvaren.Drawing.Alignment.Center;
            // 
            // uiLabelLossLambda2Title
            // 
            this.uiLabelLossLambda2Title.AutoSize = false;
            this.uiLabelLossLambda2Title.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0D, 0D, 184, 40);
            this.uiLabelLossLambda2Title.Name = "uiLabelLossLambda2Title";
            this.uiLabelLossLambda2Title.TabIndex = 1;
            this.uiLabelLossLambda2Title.Text = "Loss (dB) (1300nm)";
            this.uiLabelLossLambda2Title.TextAlignment = Renvaren.Drawing.Alignment.Center;
            // 
            // uiTextBoxLossLambda1
            // 
            this.uiTextBoxLossLambda1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0D, 0D, 60, 40);
            this.uiTextBoxLossLambda1.Name = "uiTextBoxLossLambda1";
            this.uiTextBoxLossLambda1.TabIndex = 2;
            this.uiTextBoxLossLambda1.Text = "3.35";
            // 
            // uiTextBoxLossLambda2
            // 
            this.uiTextBoxLossLambda2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0D, 0D, 60, 40);
            this.uiTextBoxLossLambda2.Name = "uiTextBoxLossLambda2";
            this.uiTextBoxLossLambda2.TabIndex = 3;
            this.uiTextBoxLossLambda2.Text = "1.5";
            // 
            // uiSwitchButtonLinkValidation
            // 
            this.uiSwitchButtonLinkValidation.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 178, 7, 0D, 0D, 75, 24);
            this.uiSwitchButtonLinkValidation.Name = "uiSwitchButtonLinkValidation";
            // 
            // LinkValidationMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "LinkValidationMenu";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
