/*
 * Runs a learn-NVP screen: tapping the length box opens a numeric keyboard, and an accepted number
 * is passed with the system length unit to LearnNvpMind, which then starts the measurement. The
 * result arrives through setNvpValue, which shows it and enables Confirm on a local unit. Confirm
 * reads the value back with getNvp, writes it into the current cable data of the test settings and
 * saves them before leaving. SetupBeforeShow resets the learn state, the prompt, both boxes and
 * the Confirm button on every show, so each visit starts without a result. The Confirm button's
 * enabled state is the only gate between a finished measurement and a save.
 */
using Sigma.Model.Data;
using Sigma.Model.Localization;
using Sigma.Model.Utilities;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using BelnoLor.Common;
using System.ComponentModel;
using Sigma.Model.Interfaces;

namespace BelnoLor.Tools
{
    /// <summary>
    /// Screen that learns a cable's NVP from a user-entered known length, then on a local unit lets
    /// the user save the measured value to the current cable's test settings.
    /// </summary>
    public class ToolsLearnNVP : CommonView, IViewCommonSetupBeforeShow, IViewCommonProcessBeforeHide, IChangeThemeDynamic, IViewLearnViewNvp
    {
        #region Component Declaration

        private IContainer components;

        private UIElementPanelControl uiElementPanelControl;
        private UIGridPanel uiGridPanel;
        private UIGridPanel uiGridPanelButtonFooter;
        private UIButton uiButtonBack;
        /// <summary>
        /// Fills the middle column of the three-column footer grid, keeping Back on the left and
        /// Confirm on the right.
        /// </summary>
        private UIButton uiButton2;
        private UIButton uiButtonConfirm;
        private UIPanel uiPanelNVP;
        private UILabel uiLabelLearnNVPTitle;
        private UILabel uiLabelEnterLength;
        private UITextBox uiTextBoxLength;
        private UILabel uiLabelNVP;
        private UITextBox uiTextBoxNVP;
        private UILabel uiLabelConfirmRemarks;
        private UILabel uiLabelCableNameTitle;
        private UILabel uiLabelCableName;

        #endregion

        /// <summary>
        /// InitializeComponent has to run first, because the theme and event setup that follow work
        /// on the controls it creates.
        /// </summary>
        public ToolsLearnNVP()
        {
            InitializeComponent();
            initThemesLocal();
            initEvents();
            initDataSource();
        }

        /// <summary>
        /// Runs once from the constructor. ChangeFontAndDisplayText later reapplies only the label
        /// themes, not the button or panel themes.
        /// </summary>
        public void initThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(uiElementPanelControl);
            ThemeManager.applyUILabelHeaderTheme(uiLabelLearnNVPTitle);
            ThemeManager.applyUILabelRegularTheme(uiLabelNVP);
            ThemeManager.applyUILabelRegularTheme(uiLabelEnterLength);
            ThemeManager.applyUILabelRegularTheme(uiLabelConfirmRemarks);
            ThemeManager.applyUILabelRegularTheme(uiLabelCableNameTitle);
            ThemeManager.applyUILabelRegularTheme(uiLabelCableName);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonBack);
            ThemeManager.applyUIButtonThemeFooterButton(uiButton2);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonConfirm);
            ThemeManager.applyUIPanelTheme(uiPanelNVP);
            // Only Back gets a fixed image here. Confirm's image is set and cleared by
            // setConfirmButton together with its enabled state.
            uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(Skins.AbstractSkinTemplate.FooterButtonImgIDX.Back);

            //Set to disable by default
            setConfirmButton(false);
        }

        /// <summary>
        /// Called once from the constructor. Each extra call would add the handlers again, and one
        /// click would then run them twice.
        /// </summary>
        public void initEvents()
        {
            uiButtonBack.Click += uiButtonBack_Click;
            uiButtonConfirm.Click += uiButtonConfirm_Click;
            uiTextBoxLength.Click += uiTextBoxLength_Click;
        }

        /// <summary>
        /// Asks for the known cable length and starts a measurement. Confirm stays disabled until
        /// setNvpValue delivers a result.
        /// </summary>
        private void uiTextBoxLength_Click(object sender, UIMouseEventArgs e)
        {
            string initialValue = string.Empty;
            float tmpFloat;
            // When getLength returns false, initialValue stays empty and the keyboard opens blank.
            bool retVal = mAbstractActionController.ModelMediatorFacade.LearnNvpMind.getLength(out tmpFloat);
            if (retVal)
            {
                // The keyboard is pre-filled with the whole-number part only, e.g. a stored 12.75
                // is offered as "12".
                initialValue = ((int)tmpFloat).ToString();
            }

            // The entry is read from the returned object, so the keyboard result is already there
            // when this call returns.
            KeyboardInputOutputData returnData = mAbstractActionController
            .ViewKeyboardInputBox
            .ShowMultilineKeyboard(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.ENTER_CABLE_LENGTH),
                       initialValue, false, KeyboardMode.Numeric);

            // A cancelled or non-numeric entry leaves the displayed values and any running
            // measurement untouched.
            if (returnData.IsDataAccepted && returnData.parsedNumericData.HasValue)
            {
                // HasValue was checked in the condition above, so this cast never sees a missing
                // value.
                tmpFloat = (float)returnData.parsedNumericData;

                LengthUnit currentUnit = getLengthUnit();

                // The current managed test settings are pushed to the unmanaged side before the
                // length is set and the process starts, so the measurement runs with them.
                mAbstractActionController.AutoTestOps.PushManagedTestSettingsToTestSettingsUnmanaged();
                // The length is passed with the system length unit, so the same number means feet
                // or meters depending on settings.
                mAbstractActionController.ModelMediatorFacade.LearnNvpMind.setLength(currentUnit,tmpFloat);
                mAbstractActionController.ModelMediatorFacade.LearnNvpMind.StartNvpProcess();
                // Two decimal places, e.g. 12.5 shows as "12.50".
                uiTextBoxLength.Text = tmpFloat.ToString("F2");
                // This text stays until setNvpValue replaces it with the measured number.
                uiTextBoxNVP.Text = "Please Wait...";
                // Clears any earlier result's confirm state while the new measurement is pending.
                setConfirmButton(false);
            }
        }

        /// <summary>
        /// Sets the image and the enabled flag together. In the disabled state the image is null,
        /// so the Confirm slot shows no icon while it cannot be pressed.
        /// </summary>
        private void setConfirmButton(bool enabled)
        {
            if (enabled)
            {
                uiButtonConfirm.Image = ThemeManager.GetImageFromFooterButtonImgList(Skins.AbstractSkinTemplate.FooterButtonImgIDX.Okay);
                uiButtonConfirm.Enabled = true;
            }
            else
            {
                uiButtonConfirm.Image = null;
                uiButtonConfirm.Enabled = false;
            }
        }

        public void initDataSource()
        {
            
        }

        /// <summary>
        /// Leaves without saving. Any learned value goes unused, and SetupBeforeShow resets the
        /// learn state on the next visit.
        /// </summary>
        private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            mIStateMachineController.BackPrevUIState();
        }

        /// <summary>
        /// Saves the learned NVP only when getNvp reports a value. Otherwise a dialog is shown and
        /// the screen stays open.
        /// </summary>
        private void uiButtonConfirm_Click(object sender, UIMouseEventArgs e)
        {
            float fNvp;
            // Confirm is enabled only after setNvpValue. getNvp still decides here, so a false
            // result never reaches the settings.
            bool retVal = mAbstractActionController.ModelMediatorFacade.LearnNvpMind.getNvp(out fNvp);

            if (retVal)
            {
                // Fetch, change only the NVP, then push the whole settings object back so it
                // reaches both memory and file.
                ConsolidatedSettings cur_settings = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();             
                // Only the NVP field of the current cable data changes. Every other setting is
                // written back exactly as FetchData returned it.
                cur_settings.TestSettingsCu.cableDbData.NVP = fNvp;
                mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.PushDataToMemoryAndFile(cur_settings);

                mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.REMOTE_NVP_RESULT_DIALOG));
                // Returns to the previous screen only after the save and the result dialog.
                mAbstractActionController.ModelMediatorFacade.StateMachineController.BackPrevUIState();
            }
            else
            {
                // No settings are written on this path, and the screen stays open so the user can
                // enter a length again.
                mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.REMOTE_NVP_CLEANUP_DIALOG));
            }

        }

        /// <summary>
        /// Reads the system settings on every call, so a unit change takes effect at the next show
        /// or the next length entry.
        /// </summary>
        private LengthUnit getLengthUnit()
        {
            SystemSettingsData systemSettings = mAbstractActionController.ModelMediatorFacade.ManagedSystemSetting.FetchData();
            return systemSettings.LengthMetricUnit;
        }

        /// <summary>
        /// Runs on every show. The order matters: the learn state is reset before the prompt and
        /// boxes are rebuilt, so stale results cannot reappear.
        /// </summary>
        public void SetupBeforeShow()
        {
            // Resets the learn state on every show so a result from an earlier visit cannot be
            // confirmed.
            mAbstractActionController.ModelMediatorFacade.LearnNvpMind.ResetState();
            LengthUnit currentUnit = getLengthUnit();
            // This flag holds IsLocal(), so it is true on the local unit, and the confirm remark
            // is shown only there.
            bool Remote = mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal();
            // On a remote unit the remark is hidden, and setNvpValue also keeps Confirm disabled
            // there, so no save is offered.
            if (Remote == false)
            {
                uiLabelConfirmRemarks.Visible = false;
            }
            else
            {
                uiLabelConfirmRemarks.Visible = true;
            }
            string enterLength;
            // Any unit other than FEET gets the meter prompt.
            if(currentUnit == LengthUnit.FEET)
            {
                enterLength = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.NVP_ENTER_CABLE_LENGTH_FEET);
            }
            else
            {
                enterLength = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.NVP_ENTER_CABLE_LENGTH_METER);
            }

            // Clears the designer placeholder text and any previous entry or result.
            uiTextBoxLength.Text = string.Empty;
            uiTextBoxNVP.Text = string.Empty;
            // The length prompt gets its text only here. A language change while the screen is
            // open leaves the old prompt until the next show.
            uiLabelEnterLength.Text = enterLength;

            // Confirm starts disabled on every show, whatever its state when the screen was last
            // hidden.
            setConfirmButton(false);
        }

        public void ProcessBeforeHide()
        {

        }

        /// <summary>
        /// Reapplies fonts and text after a language or theme change. The cable name labels and
        /// footer buttons are not updated here.
        /// </summary>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            // Only these four labels get their theme reapplied. The panel and the buttons keep the
            // theme they were given in initThemesLocal.
            ThemeManager.applyUILabelHeaderTheme(uiLabelLearnNVPTitle);
            ThemeManager.applyUILabelRegularTheme(uiLabelNVP);
            ThemeManager.applyUILabelRegularTheme(uiLabelEnterLength);
            ThemeManager.applyUILabelRegularTheme(uiLabelConfirmRemarks);

            // The enter-length prompt is left alone here because it depends on the length unit,
            // and SetupBeforeShow sets it.
            uiLabelLearnNVPTitle.Text = langMgr.GetString(LanguageKey.NVP_TITLE);
            uiLabelNVP.Text = langMgr.GetString(LanguageKey.NVP_MEASURED_NVP);
            uiLabelConfirmRemarks.Text = langMgr.GetString(LanguageKey.NVP_CONFIRM_REMARK);

        }

        /// <summary>
        /// Shows the measured NVP on both local and remote units. Only a local unit gets an enabled
        /// Confirm, so a save is possible only there.
        /// </summary>
        public void setNvpValue(float fNvp)
        {
            // The result may be reported from outside the UI thread, so the update is handed to
            // ViewMethodAutoInvokeIfNeeded rather than touching controls directly.
            DelegateVoidReturnVoidParam setNvpParam = delegate
            {
                //only allow for local case
                if (mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal())
                {
                    // From this point uiButtonConfirm_Click can run. It still asks getNvp for the
                    // value rather than using fNvp, which was captured here.
                    setConfirmButton(true);
                }
                else
                {
                    setConfirmButton(false);
                }


                // One decimal place, e.g. 70 shows as "70.0".
                uiTextBoxNVP.Text = fNvp.ToString("F1");
            };

            mAbstractActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(this, setNvpParam);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer-managed components are released only on an explicit dispose, and only when
            // the container exists.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
            this.uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
            this.uiButtonBack = new Renvaren.UIElements.UIButton();
            this.uiButton2 = new Renvaren.UIElements.UIButton();
            this.uiButtonConfirm = new Renvaren.UIElements.UIButton();
            this.uiPanelNVP = new Renvaren.UIElements.UIPanel();
            this.uiLabelLearnNVPTitle = new Renvaren.UIElements.UILabel();
            this.uiLabelEnterLength = new Renvaren.UIElements.UILabel();
            this.uiTextBoxLength = new Renvaren.UIElements.UITextBox();
            this.uiLabelNVP = new Renvaren.UIElements.UILabel();
            this.uiTextBoxNVP = new Renvaren.UIElements.UITextBox();
            this.uiLabelConfirmRemarks = new Renvaren.UIElements.UILabel();
            this.uiLabelCableNameTitle = new Renvaren.UIElements.UILabel();
            this.uiLabelCableName = new Renvaren.UIElements.UILabel();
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
            this.uiGridPanel.Children.Add(this.uiPanelNVP, 0, 0);
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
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
            this.uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            // 
            // uiButtonBack
            // 
            this.uiButtonBack.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonBack.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonBack.IsFocusable = false;
            this.uiButtonBack.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonBack.Name = "uiButtonBack";
            this.uiButtonBack.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonBack.TabIndex = 3;
            // 
            // uiButton2
            // 
            this.uiButton2.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButton2.IsFocusable = false;
            this.uiButton2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButton2.Name = "uiButton2";
            this.uiButton2.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButton2.TabIndex = 1;
            // 
            // uiButtonConfirm
            // 
            this.uiButtonConfirm.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonConfirm.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonConfirm.IsFocusable = false;
            this.uiButtonConfirm.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonConfirm.Name = "uiButtonConfirm";
            this.uiButtonConfirm.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonConfirm.TabIndex = 2;
            // 
            // uiPanelNVP
            // 
            this.uiPanelNVP.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.None;
            this.uiPanelNVP.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelNVP.BorderThickness = 2;
            this.uiPanelNVP.Children.Add(this.uiLabelLearnNVPTitle);
            this.uiPanelNVP.Children.Add(this.uiLabelEnterLength);
            this.uiPanelNVP.Children.Add(this.uiTextBoxLength);
            this.uiPanelNVP.Children.Add(this.uiLabelNVP);
            this.uiPanelNVP.Children.Add(this.uiTextBoxNVP);
            this.uiPanelNVP.Children.Add(this.uiLabelConfirmRemarks);
            this.uiPanelNVP.Children.Add(this.uiLabelCableNameTitle);
            this.uiPanelNVP.Children.Add(this.uiLabelCableName);
            this.uiPanelNVP.EnableScroll = false;
            this.uiPanelNVP.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiPanelNVP.Name = "uiPanelNVP";
            this.uiPanelNVP.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanelNVP.RoundedCornerRadius = 10;
            this.uiPanelNVP.TabIndex = 1;
            // 
            // uiLabelLearnNVPTitle
            // 
            this.uiLabelLearnNVPTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.uiLabelLearnNVPTitle.ForeColor = System.Drawing.Color.Cyan;
            this.uiLabelLearnNVPTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 9, 0, 0, 94, 20);
            this.uiLabelLearnNVPTitle.Name = "uiLabelLearnNVPTitle";
            this.uiLabelLearnNVPTitle.Text = "Learn NVP";
            // 
            // uiLabelEnterLength
            // 
            this.uiLabelEnterLength.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 46, 0, 0, 149, 15);
            this.uiLabelEnterLength.Name = "uiLabelEnterLength";
            this.uiLabelEnterLength.TabIndex = 1;
            this.uiLabelEnterLength.Text = "Enter Cable Length in Meter";
            // 
            // uiTextBoxLength
            // 
            this.uiTextBoxLength.IsFocusable = false;
            this.uiTextBoxLength.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 61, 0, 0, 243, 26);
            this.uiTextBoxLength.Name = "uiTextBoxLength";
            this.uiTextBoxLength.ReadOnly = true;
            this.uiTextBoxLength.TabIndex = 2;
            this.uiTextBoxLength.Text = "5";
            // 
            // uiLabelNVP
            // 
            this.uiLabelNVP.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 108, 0, 0, 77, 15);
            this.uiLabelNVP.Name = "uiLabelNVP";
            this.uiLabelNVP.TabIndex = 3;
            this.uiLabelNVP.Text = "Measured NVP";
            // 
            // uiTextBoxNVP
            // 
            this.uiTextBoxNVP.Enabled = false;
            this.uiTextBoxNVP.IsFocusable = false;
            this.uiTextBoxNVP.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 123, 0, 0, 243, 26);
            this.uiTextBoxNVP.Name = "uiTextBoxNVP";
            this.uiTextBoxNVP.ReadOnly = true;
            this.uiTextBoxNVP.TabIndex = 4;
            this.uiTextBoxNVP.Text = "5";
            // 
            // uiLabelConfirmRemarks
            // 
            this.uiLabelConfirmRemarks.AutoSize = false;
            this.uiLabelConfirmRemarks.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 325, 0, 0, 218, 46);
            this.uiLabelConfirmRemarks.Name = "uiLabelConfirmRemarks";
            this.uiLabelConfirmRemarks.TabIndex = 5;
            this.uiLabelConfirmRemarks.Text = "Press confirm to set the NVP value to the current cable.";
            // 
            // uiLabelCableNameTitle
            // 
            this.uiLabelCableNameTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 181, 0, 0, 64, 15);
            this.uiLabelCableNameTitle.Name = "uiLabelCableNameTitle";
            this.uiLabelCableNameTitle.TabIndex = 6;
            this.uiLabelCableNameTitle.Text = "Cable Name";
            this.uiLabelCableNameTitle.Visible = false;
            // 
            // uiLabelCableName
            // 
            this.uiLabelCableName.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 158, 181, 0, 0, 57, 15);
            this.uiLabelCableName.Name = "uiLabelCableName";
            this.uiLabelCableName.TabIndex = 7;
            this.uiLabelCableName.Text = "Cat 6AUTP";
            this.uiLabelCableName.Visible = false;
            // 
            // ToolsLearnNVP
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "ToolsLearnNVP";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
