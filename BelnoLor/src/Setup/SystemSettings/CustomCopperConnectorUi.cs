/*
 * A screen for creating a custom copper connector entry. The operator enters a name through the
 * on-screen keyboard and picks a construction type and a performance grade on two roller pickers.
 * Confirm checks the name, fills a connector container and adds it to the custom copper connector
 * manager, then returns to the previous UI state. The constructor must build the controls before
 * it themes them, replaces the designer picker lists with the dictionary's lists and wires the
 * handlers. ChangeFontAndDisplayText refreshes the label fonts and localized text separately.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using Sigma.Model.Utilities;
using BelnoLor.Common;
using BelnoLor.Skins;

namespace BelnoLor.Setup.SystemSettings
{
    /// <summary>
    /// Custom copper connector UI class.
    /// </summary>
    public class CustomCopperConnectorUi : CommonView, IViewCommonSetupBeforeShow, IViewCommonProcessBeforeHide, IChangeThemeDynamic
    {
        /// <summary>
        /// Constructor. Initialize localized component/control themes, localized text and event-callbacks.
        /// </summary>
        public CustomCopperConnectorUi()
        {
            // This call must run first, because the two calls after it dereference the control
            // fields it creates; while those fields are null, the theming calls would throw.
            InitializeComponent();
            initThemesLocal();
            initEvents();
        }

        /// <summary>
        /// Initialize localized component/control themes (if any).
        /// </summary>
        public void initThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(uiElementPanelControl);

            ThemeManager.applyUIButtonThemeFooterButton(uiButtonBack);
            ThemeManager.applyUIButtonThemeFooterButton(uiButton2);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonConfirm);
            ThemeManager.applyUIPanelTheme(uiPanelCustomConnector);

            ThemeManager.applyUIRollerPickerTheme(uiRollerPickerConstuctionType);
            ThemeManager.applyUIRollerPickerTheme(uiRollerPickerPerformanceGrade);
            ThemeManager.applyUITextBoxTheme(uiTextBoxName);

            uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
            uiButtonConfirm.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Okay);

            // These lists overwrite the designer-time picker strings. The confirm handler maps the
            // selected text back through the same dictionary, so both directions must use the same
            // strings.
            uiRollerPickerPerformanceGrade.StringData = CustomCopperUiDictionary.getPerformanceGradeList();
            uiRollerPickerConstuctionType.StringData = CustomCopperUiDictionary.getConnectorTypeList();
        }

        /// <summary>
        /// Initialize UI elements event-callbacks.
        /// </summary>
        public void initEvents()
        {
            uiButtonBack.Click += uiButtonBack_Click;
            uiButtonConfirm.Click += uiButtonConfirm_Click;
            // Clicking the name box opens the keyboard dialog; only the result from that dialog
            // changes the name.
            uiTextBoxName.Click += uiTextBoxName_Click;
        }

        /// <summary>
        /// Name textbox on-click event handler. Retrieves operator inputted value.
        /// </summary>
        /// <param name="sender">Sender to which the callback is binded.</param>
        /// <param name="e">Mouse event-argument</param>
        private void uiTextBoxName_Click(Object sender, UIMouseEventArgs e)
        {
            // The keyboard starts with empty text rather than the current name. Its title reuses
            // the new-name key.
            var inputData = mAbstractActionController.ViewKeyboardInputBox.ShowMultilineKeyboard(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.newNameTitle), "", false, KeyboardMode.Full, 40);
            if (inputData.IsDataAccepted)
            {
                // The name changes only when the input is accepted; cancelling keeps the previous
                // text, which at first is the designer default "Custom".
                uiTextBoxName.Text = inputData.DataStringTrimmed;
            }
        }

        /// <summary>
        /// Back-button on-click event handler. Switches UI state to the previous state.
        /// </summary>
        /// <param name="sender">Sender to which the callback is binded.</param>
        /// <param name="e">Mouse event-argument.</param>
        private void uiButtonBack_Click(Object sender, UIMouseEventArgs e)
        {
            mIStateMachineController.BackPrevUIState();
        }

        /// <summary>
        /// Confirm button (Right most button) on-click event handler.
        /// </summary>
        /// <param name="sender">Sender to which the callback is binded.</param>
        /// <param name="e">Mouse event-argument.</param>
        private void uiButtonConfirm_Click(Object sender, UIMouseEventArgs e)
        {
            // The container is filled and passed to the manager only after both name checks pass;
            // the early returns below leave it unused.
            var copperConnector = ConnectorDbData.GetContainer();

            // Every entry created from this screen gets the same fixed manufacturer string.
            copperConnector.Manufacturer = "Custom Connector";

            // A blank or whitespace-only name, for example "   ", trims to empty, shows the name
            // prompt and keeps the screen open.
            if (StringHelper.SafeTrimmer(uiTextBoxName.Text) == String.Empty)
            {
                mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.newNameTitle));
                return;
            }

            // An existing entry found under this name shows the already-exists error and stops the
            // save, so confirming twice with "Custom" adds it only once.
            if (mAbstractActionController.ModelMediatorFacade.CustomCopperConnectorManager.GetElementFromList(uiTextBoxName.Text) != null)
            {
                mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.customTypeExistedError));
                return;
            }

            copperConnector.Name = StringHelper.SafeTrimmer(uiTextBoxName.Text);
            // The picker's displayed text is converted back to the typed value, so any change to
            // the dictionary's strings must keep both conversions matching.
            copperConnector.ConnectorType = CustomCopperUiDictionary.getCableConnectorTypeFromString(uiRollerPickerConstuctionType.SelectedItem.ToString());
            copperConnector.PerformanceGrade = CustomCopperUiDictionary.getTestLimitGradeFromString(uiRollerPickerPerformanceGrade.SelectedItem.ToString());

            // The entry is added and pushed to file through the manager before the screen leaves.
            mAbstractActionController.ModelMediatorFacade.CustomCopperConnectorManager.AddDataToListThenVerifyAndPushToFile(copperConnector, false);
            // Navigation back happens only after a successful add; a failed check above leaves the
            // operator on this screen to correct the input.
            mIStateMachineController.BackPrevUIState();
        }

        /// <summary>
        /// Interface method to prepare current UI display prior it is being shown.
        /// </summary>
        public void SetupBeforeShow()
        {
        }

        /// <summary>
        /// Interface method to allow current UI to execute process before hiding the current display.
        /// Note: Currently there is not specific usage.
        /// </summary>
        public void ProcessBeforeHide()
        {
        }

        /// <summary>
        /// Interface method to allow updating of localized text/display font of the UI component/control on-the-fly.
        /// </summary>
        /// <param name="langMgr">Language manager instance to allow retrieval of localized text by LanguageKey/localized-text-id.</param>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            // The themes are reapplied before the text is set, so a language change updates both
            // the fonts and the strings.
            ThemeManager.applyUILabelHeaderTheme(uiLabelCustomConnectorTitle);
            ThemeManager.applyUILabelRegularTheme(uiLabelNameTitle);
            ThemeManager.applyUILabelRegularTheme(uiLabelConstructionTypeTitle);
            ThemeManager.applyUILabelRegularTheme(uiLabelPerformanceGradeTitle);

            uiLabelCustomConnectorTitle.Text = langMgr.GetString(LanguageKey.customCopperConnectorTitle);
            uiLabelNameTitle.Text = langMgr.GetString(LanguageKey.nameTitle);
            uiLabelConstructionTypeTitle.Text = langMgr.GetString(LanguageKey.customConstructionTypeTitle);
            uiLabelPerformanceGradeTitle.Text = langMgr.GetString(LanguageKey.customPerformanceGradeTitle);
        }

        #region Controls/components designer generated code.

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit dispose; the null check skips
            // this when no designer container was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// (Designer Generated) Control/component initialization method. This is the designer generated code.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
            this.uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
            this.uiButtonBack = new Renvaren.UIElements.UIButton();
            this.uiButton2 = new Renvaren.UIElements.UIButton();
            this.uiButtonConfirm = new Renvaren.UIElements.UIButton();
            this.uiPanelCustomConnector = new Renvaren.UIElements.UIPanel();
            this.uiLabelCustomConnectorTitle = new Renvaren.UIElements.UILabel();
            this.uiLabelNameTitle = new Renvaren.UIElements.UILabel();
            this.uiTextBoxName = new Renvaren.UIElements.UITextBox();
            this.uiTextBoxButton1 = new Renvaren.UIElements.UITextBoxButton();
            this.uiLabelConstructionTypeTitle = new Renvaren.UIElements.UILabel();
            this.uiRollerPickerConstuctionType = new Renvaren.UIElements.UIRollerPicker();
            this.uiLabelPerformanceGradeTitle = new Renvaren.UIElements.UILabel();
            this.uiRollerPickerPerformanceGrade = new Renvaren.UIElements.UIRollerPicker();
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
            this.uiGridPanel.Children.Add(this.uiPanelCustomConnector, 0, 0);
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
            // uiPanelCustomConnector
            // 
            this.uiPanelCustomConnector.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.None;
            this.uiPanelCustomConnector.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelCustomConnector.BorderThickness = 2;
            this.uiPanelCustomConnector.Children.Add(this.uiLabelCustomConnectorTitle);
            this.uiPanelCustomConnector.Children.Add(this.uiLabelNameTitle);
            this.uiPanelCustomConnector.Children.Add(this.uiTextBoxName);
            this.uiPanelCustomConnector.Children.Add(this.uiLabelConstructionTypeTitle);
            this.uiPanelCustomConnector.Children.Add(this.uiRollerPickerConstuctionType);
            this.uiPanelCustomConnector.Children.Add(this.uiLabelPerformanceGradeTitle);
            this.uiPanelCustomConnector.Children.Add(this.uiRollerPickerPerformanceGrade);
            this.uiPanelCustomConnector.EnableScroll = false;
            this.uiPanelCustomConnector.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiPanelCustomConnector.Name = "uiPanelCustomConnector";
            this.uiPanelCustomConnector.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanelCustomConnector.RoundedCornerRadius = 10;
            this.uiPanelCustomConnector.TabIndex = 1;
            // 
            // uiLabelCustomConnectorTitle
            // 
            this.uiLabelCustomConnectorTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.uiLabelCustomConnectorTitle.ForeColor = System.Drawing.Color.Cyan;
            this.uiLabelCustomConnectorTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 9, 0, 0, 202, 20);
            this.uiLabelCustomConnectorTitle.Name = "uiLabelCustomConnectorTitle";
            this.uiLabelCustomConnectorTitle.Text = "Customised Connector";
            // 
            // uiLabelNameTitle
            // 
            this.uiLabelNameTitle.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiLabelNameTitle.ForeColor = System.Drawing.Color.White;
            this.uiLabelNameTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 39, 0, 0, 39, 17);
            this.uiLabelNameTitle.Name = "uiLabelNameTitle";
            this.uiLabelNameTitle.Text = "Name";
            // 
            // uiTextBoxName
            // 
            this.uiTextBoxName.Buttons.Add(this.uiTextBoxButton1);
            this.uiTextBoxName.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 56, 0, 0, 247, 40);
            this.uiTextBoxName.Name = "uiTextBoxName";
            this.uiTextBoxName.Text = "Custom";
            // 
            // uiTextBoxButton1
            // 
            this.uiTextBoxButton1.Action = Renvaren.UIElements.TextBoxAction.None;
            this.uiTextBoxButton1.BackColor = System.Drawing.Color.Transparent;
            this.uiTextBoxButton1.BorderThickness = 0;
            this.uiTextBoxButton1.HorizontalAlignment = Renvaren.UIElements.HAlignment.Right;
            this.uiTextBoxButton1.Name = "uiTextBoxButton1";
            this.uiTextBoxButton1.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiTextBoxButton1.Size = new System.Drawing.Size(18, 18);
            this.uiTextBoxButton1.StateIcon = Renvaren.UIElements.StateIcon.CheckBoxOn;
            this.uiTextBoxButton1.VisibleMode = Renvaren.UIElements.UITextBoxButtonVisibleMode.WhileEditing;
            // 
            // uiLabelConstructionTypeTitle
            // 
            this.uiLabelConstructionTypeTitle.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiLabelConstructionTypeTitle.ForeColor = System.Drawing.Color.White;
            this.uiLabelConstructionTypeTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 105, 0, 0, 122, 17);
            this.uiLabelConstructionTypeTitle.Name = "uiLabelConstructionTypeTitle";
            this.uiLabelConstructionTypeTitle.Text = "Construction Type";
            // 
            // uiRollerPickerConstuctionType
            // 
            this.uiRollerPickerConstuctionType.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 122, 0, 0, 247, 40);
            this.uiRollerPickerConstuctionType.Name = "uiRollerPickerConstuctionType";
            this.uiRollerPickerConstuctionType.StringData = new string[] {
        "Shielded",
        "Unshielded"};
            this.uiRollerPickerConstuctionType.Text = "Shielded";
            // 
            // uiLabelPerformanceGradeTitle
            // 
            this.uiLabelPerformanceGradeTitle.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiLabelPerformanceGradeTitle.ForeColor = System.Drawing.Color.White;
            this.uiLabelPerformanceGradeTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 177, 0, 0, 130, 17);
            this.uiLabelPerformanceGradeTitle.Name = "uiLabelPerformanceGradeTitle";
            this.uiLabelPerformanceGradeTitle.Text = "Performance Grade";
            // 
            // uiRollerPickerPerformanceGrade
            // 
            this.uiRollerPickerPerformanceGrade.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 194, 0, 0, 247, 40);
            this.uiRollerPickerPerformanceGrade.Name = "uiRollerPickerPerformanceGrade";
            this.uiRollerPickerPerformanceGrade.StringData = new string[] {
        "Cat 8",
        "Cat 7A",
        "Cat 7",
        "Cat 6A",
        "Cat 6",
        "Cat 5",
        "Cat 5e",
        "Cat 3",
        "COAX",
        "Unspecified"};
            this.uiRollerPickerPerformanceGrade.Text = "Cat 8";
            // 
            // CustomCopperConnectorUi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "CustomCopperConnectorUi";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// A container for designer components; Dispose releases it only when it is not null.
        /// </summary>
        private IContainer components;
        private UIElementPanelControl uiElementPanelControl;
        private UIGridPanel uiGridPanel;
        private UIGridPanel uiGridPanelButtonFooter;
        private UIButton uiButtonBack;
        /// <summary>
        /// The middle footer slot is themed like the other buttons but is given no image or Click
        /// handler in this class.
        /// </summary>
        private UIButton uiButton2;
        private UIButton uiButtonConfirm;
        private UIPanel uiPanelCustomConnector;
        private UILabel uiLabelCustomConnectorTitle;
        private UILabel uiLabelNameTitle;
        /// <summary>
        /// The name input. The confirm handler reads its text, and only the keyboard dialog sets it
        /// at runtime.
        /// </summary>
        private UITextBox uiTextBoxName;
        /// <summary>
        /// A check-box icon button that the designer configures to show only while the name is
        /// being edited.
        /// </summary>
        private UITextBoxButton uiTextBoxButton1;
        private UILabel uiLabelConstructionTypeTitle;
        /// <summary>
        /// The construction type picker. At construction its designer strings are replaced by the
        /// dictionary's connector type list.
        /// </summary>
        private UIRollerPicker uiRollerPickerConstuctionType;
        private UILabel uiLabelPerformanceGradeTitle;
        /// <summary>
        /// The performance grade picker. At construction its designer strings are replaced by the
        /// dictionary's performance grade list.
        /// </summary>
        private UIRollerPicker uiRollerPickerPerformanceGrade;

        #endregion
    }
}
