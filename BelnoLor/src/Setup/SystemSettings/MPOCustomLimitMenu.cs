/*
 * Shows and edits an MPO loss limit and a polarity-check flag. Each time the view appears,
 * SetupBeforeShow loads the stored limit into the text box and the flag into the check box.
 * Tapping the text box opens a numeric keyboard, and its result is kept only within the allowed
 * range. Confirm converts the text to hundredths, writes both values into the fetched settings,
 * saves them, goes back and pushes them to the remote. Back leaves without writing anything.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Renvaren.Controls.SmartGrid;
using Renvaren.Controls.OutlookControls;
using Renvaren.Controls.CommonControls;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using BelnoLor.Skins;
using Sigma.Model;
using Sigma.Model.Data;
using Sigma.Controller;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;

namespace BelnoLor.Setup.SystemSettings
{
    public class MPOCustomLimitMenu : BelnoLor.Common.CommonView, IViewCommonSetupBeforeShow, IViewCommonProcessBeforeHide, IChangeThemeDynamic
    {
        private System.ComponentModel.IContainer components = null;
        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private Renvaren.UIElements.UIGridPanel uiGridPanel;
        private Renvaren.UIElements.UIGridPanel uiGridPanelButtonFooter;
        private Renvaren.UIElements.UIButton uiButtonBack;
        private Renvaren.UIElements.UIButton uiButton2;
        private Renvaren.UIElements.UIButton uiButtonConfirm;
        private Renvaren.UIElements.UIPanel uiPanelMPOCustomLimit;
        private Renvaren.UIElements.UILabel uiLabelMPOCustomLimitTitle;
        private Renvaren.UIElements.UITextBox uiTextBoxCustomLimit;
        /// <summary>
        /// A clear button inside the limit text box, set to show only while the text is being
        /// edited.
        /// </summary>
        private Renvaren.UIElements.UITextBoxButton uiTextBoxButton1;
        private Renvaren.UIElements.UICheckBox uiCheckBoxPolarity;
        private Renvaren.UIElements.UILabel uiLabelDescription;

        public MPOCustomLimitMenu()
        {
            InitializeComponent();
            // Themes are applied after InitializeComponent so they override the designer colors
            // and fonts.
            this.initThemesLocal();
            // Handlers are attached once, here in the constructor, so repeated showings of the
            // screen do not add duplicate handlers.
            this.initEvents();
        }

        //This where we have to init any theme stuffs
        public void initThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(this.uiElementPanelControl);

            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonBack);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButton2);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonConfirm);
            ThemeManager.applyUIPanelTheme(this.uiPanelMPOCustomLimit);
            ThemeManager.applyUITextBoxTheme(this.uiTextBoxCustomLimit);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelDescription);
            ThemeManager.applyUICheckBoxTheme(this.uiCheckBoxPolarity);

            // Back and Confirm take their images from the skin's footer image list by index, so a
            // new skin also changes these icons.
            this.uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
            this.uiButtonConfirm.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Okay);
        }

        public void initEvents()
        {
            this.uiButtonBack.Click += new UIMouseEventHandler(this.uiButtonBack_Click);
            this.uiButtonConfirm.Click += new UIMouseEventHandler(this.uiButtonConfirm_Click);
            this.uiTextBoxCustomLimit.Click += new UIMouseEventHandler(this.uiTextBoxCustomLimit_Click);
        }

        /***************************************************************
        * Handle Events
        ***************************************************************/
        void uiTextBoxCustomLimit_Click(object sender, UIMouseEventArgs e)
        {

            // The keyboard opens in numeric mode. A null parsedNumericData means the entry did not
            // yield a number, for example when it is cancelled.
            KeyboardInputOutputData kbdRetval = mAbstractActionController.ViewKeyboardInputBox.ShowMultilineKeyboard("Custom Limit", " ", false, KeyboardMode.Numeric);
            if (kbdRetval.parsedNumericData != null)
            {
                // The cast to float is what the range check compares, so 20 passes while 20.01 is
                // dropped.
                float parsedData = (float)kbdRetval.parsedNumericData.Value;
                // Only values from 0 to 20 dB inclusive reach the text box. An out-of-range or
                // non-numeric entry is dropped silently and the previous text stays.
                if ( 0.0f <= parsedData && parsedData <= 20.0f)
                 {
                    // The trimmed string is stored rather than the parsed float, so the save step
                    // parses the text again.
                    uiTextBoxCustomLimit.Text = kbdRetval.DataStringTrimmed;
                 }
             }
         }

        private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            mIStateMachineController.BackPrevUIState();
        }

        private void uiButtonConfirm_Click(object sender, UIMouseEventArgs e)
        {
            // Edits go into this fetched object and take effect only when it is passed to
            // PushDataToMemoryAndFile below.
            ConsolidatedSettings consolidatedSettings = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
            // The name is set before parsing. On a parse failure the early return skips the push,
            // so the fetched copy is discarded and nothing is saved.
            consolidatedSettings.TestSettingsMPO.loss_limit.Name = "Custom Limit";
            // Parsing as decimal rather than float keeps values like 1.15 exact, so 1.15 times 100
            // is 115 and not 114 after truncation. Text entered through the keyboard handler stays
            // within 0 to 20, so the product stays within 0 to 2000, well inside Int16.
            try
            {
                // The limit is stored in hundredths of a dB as Int16, so 1.5 dB becomes 150 and 20
                // dB becomes 2000. The cast truncates, so 1.237 becomes 123.
                consolidatedSettings.TestSettingsMPO.loss_limit.Loss = (Int16)(decimal.Parse(this.uiTextBoxCustomLimit.Text) * 100);
            }
            catch (System.FormatException)
            {
                // Only FormatException is caught. Any other exception from parsing the text is not
                // handled here.
                mAbstractActionController.ModelMediatorFacade.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.INVALID_NUMBER_FORMAT));
                // Returning here leaves the screen open with the bad text, so the user can correct
                // it and confirm again.
                return;
            }
            // Polarity is written only after the limit parses, so a bad limit also leaves the
            // polarity setting unchanged.
            consolidatedSettings.TestSettingsMPO.IsPolarityChecked = this.uiCheckBoxPolarity.Checked;
            // The settings are persisted before the view goes back, so the previous screen sees
            // the new values, and are then pushed to the remote.
            mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.PushDataToMemoryAndFile(consolidatedSettings);
            // Navigation runs before the remote push, so the screen change does not wait on
            // PushSettingsToRemote.
            mIStateMachineController.BackPrevUIState();
            mAbstractActionController.ModelMediatorFacade.PushMessageController.PushSettingsToRemote();
        }

        public void SetupBeforeShow()
        {
            // Fresh settings are read on every showing, so text left unsaved on an earlier visit
            // is overwritten here.
            ConsolidatedSettings consolidatedSettings = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
            // The stored limit is shown with two decimals, such as 1.50, and replaces the designer
            // default "1.50" each time the screen is shown.
            this.uiTextBoxCustomLimit.Text = string.Format("{0:0.00}", consolidatedSettings.TestSettingsMPO.loss_limit.LossInfFloatRep);
            this.uiCheckBoxPolarity.Checked = consolidatedSettings.TestSettingsMPO.IsPolarityChecked;
        }

        /// <summary>
        /// Nothing is done on hide. Unsaved edits stay in the controls until the next
        /// SetupBeforeShow replaces them.
        /// </summary>
        public void ProcessBeforeHide()
        {

        }

        /// <summary>
        /// Called with the active language manager, and replaces the designer texts such as "NVP"
        /// and "Enable Polarity Check" with localized strings.
        /// </summary>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            // Header themes are reapplied before the text is set so a language or theme change
            // restyles these labels as well.
            ThemeManager.applyUILabelHeaderTheme(uiLabelMPOCustomLimitTitle);
            // initThemesLocal gives this label the regular label theme, but this call gives it the
            // header theme, so after any call here it is styled as a header.
            ThemeManager.applyUILabelHeaderTheme(uiLabelDescription);
            ThemeManager.applyUICheckBoxTheme(uiCheckBoxPolarity);

            this.uiLabelMPOCustomLimitTitle.Text = langMgr.GetString(LanguageKey.MPO_NVP);
            this.uiLabelDescription.Text = langMgr.GetString( LanguageKey.TEXT_LOSSLIMIT_RANGE);
            this.uiCheckBoxPolarity.Text = langMgr.GetString( LanguageKey.MPO_ENABLE_POLARITY_CHECK);
        }
        /*****************************************************************
        * Clean up any resources being used.
        *****************************************************************/
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose and only when it was created.
            // Finalizer-driven calls pass false and skip it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed 272 by 450 layout. A two-row grid holds the content panel, which takes
        /// the remaining 390 pixels, and a 60-pixel footer split into three equal columns for Back,
        /// the middle button and Confirm. Inside the panel, the title, description, text box and
        /// check box sit at fixed offsets of 9, 44, 70 and 137 pixels from the top. Layout is
        /// suspended while children are added and resumed at the end, so the controls are not laid
        /// out again after each step.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
            this.uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
            this.uiButtonBack = new Renvaren.UIElements.UIButton();
            this.uiButtonConfirm = new Renvaren.UIElements.UIButton();
            this.uiButton2 = new Renvaren.UIElements.UIButton();
            this.uiPanelMPOCustomLimit = new Renvaren.UIElements.UIPanel();
            this.uiLabelDescription = new Renvaren.UIElements.UILabel();
            this.uiLabelMPOCustomLimitTitle = new Renvaren.UIElements.UILabel();
            this.uiTextBoxCustomLimit = new Renvaren.UIElements.UITextBox();
            this.uiTextBoxButton1 = new Renvaren.UIElements.UITextBoxButton();
            this.uiCheckBoxPolarity = new Renvaren.UIElements.UICheckBox();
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
            this.uiGridPanel.Children.Add(this.uiPanelMPOCustomLimit, 0, 0);
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60D, Renvaren.UIElements.GridLineValueType.Absolute, true));
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButton2, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonConfirm, 2, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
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
            // uiButton2
            // 
            this.uiButton2.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButton2.IsFocusable = false;
            this.uiButton2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButton2.Name = "uiButton2";
            this.uiButton2.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButton2.TabIndex = 1;
            // 
            // uiPanelMPOCustomLimit
            // 
            this.uiPanelMPOCustomLimit.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.None;
            this.uiPanelMPOCustomLimit.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelMPOCustomLimit.BorderThickness = 2;
            this.uiPanelMPOCustomLimit.Children.Add(this.uiLabelMPOCustomLimitTitle);
            this.uiPanelMPOCustomLimit.Children.Add(this.uiTextBoxCustomLimit);
            this.uiPanelMPOCustomLimit.Children.Add(this.uiCheckBoxPolarity);
            this.uiPanelMPOCustomLimit.Children.Add(this.uiLabelDescription);
            this.uiPanelMPOCustomLimit.EnableScroll = false;
            this.uiPanelMPOCustomLimit.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiPanelMPOCustomLimit.Name = "uiPanelMPOCustomLimit";
            this.uiPanelMPOCustomLimit.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanelMPOCustomLimit.RoundedCornerRadius = 10;
            this.uiPanelMPOCustomLimit.TabIndex = 1;
            // 
            // uiLabelMPOCustomLimitTitle
            // 
            this.uiLabelMPOCustomLimitTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.uiLabelMPOCustomLimitTitle.ForeColor = System.Drawing.Color.Cyan;
            this.uiLabelMPOCustomLimitTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 9, 0, 0, 38, 20);
            this.uiLabelMPOCustomLimitTitle.Name = "uiLabelMPOCustomLimitTitle";
            this.uiLabelMPOCustomLimitTitle.Text = "NVP";
            // 
            // uiTextBoxCustomLimit
            // 
            this.uiTextBoxCustomLimit.Buttons.Add(this.uiTextBoxButton1);
            this.uiTextBoxCustomLimit.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 70, 0, 0, 242, 40);
            this.uiTextBoxCustomLimit.Name = "uiTextBoxCustomLimit";
            this.uiTextBoxCustomLimit.TabIndex = 1;
            this.uiTextBoxCustomLimit.Text = "1.50";
            // 
            // uiTextBoxButton1
            // 
            this.uiTextBoxButton1.Action = Renvaren.UIElements.TextBoxAction.Clear;
            this.uiTextBoxButton1.BackColor = System.Drawing.Color.Transparent;
            this.uiTextBoxButton1.BorderThickness = 0;
            this.uiTextBoxButton1.HorizontalAlignment = Renvaren.UIElements.HAlignment.Right;
            this.uiTextBoxButton1.Name = "uiTextBoxButton1";
            this.uiTextBoxButton1.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiTextBoxButton1.Size = new System.Drawing.Size(18, 18);
            this.uiTextBoxButton1.StateIcon = Renvaren.UIElements.StateIcon.Delete;
            this.uiTextBoxButton1.VisibleMode = Renvaren.UIElements.UITextBoxButtonVisibleMode.WhileEditing;
            // 
            // uiCheckBoxPolarity
            // 
            this.uiCheckBoxPolarity.IsFocusable = false;
            this.uiCheckBoxPolarity.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 137, 0, 0, 143, 29);
            this.uiCheckBoxPolarity.Name = "uiCheckBoxPolarity";
            this.uiCheckBoxPolarity.TabIndex = 2;
            this.uiCheckBoxPolarity.Text = "Enable Polarity Check";
            // 
            // uiLabelDescription
            // 
            this.uiLabelDescription.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 44, 0, 0, 148, 15);
            this.uiLabelDescription.Name = "uiLabelDescription";
            this.uiLabelDescription.TabIndex = 3;
            this.uiLabelDescription.Text = "Loss Limit Range (0 - 20dB)";
            // 
            // MPOCustomLimitMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "MPOCustomLimitMenu";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }
    }
}
