/*
 * This screen lets the operator pick a standard label template from a list, edit its start and end
 * labels with an on-screen keyboard, and confirm them as the labeling parameters. The constructor
 * builds the controls, applies themes, wires the events and loads the template names from the
 * label manager controller. Selecting a row sets that template on the controller and copies its
 * start and end labels into the two text boxes. Confirm checks the selection, trims the labels and
 * checks their length, and has the controller's LabelTemplate accept the pair. It then fills the
 * MemoryBasedLabelListDataSettings and LabelUiCommonData containers, passes them to
 * SetLabelingParameter and navigates away. Back calls BackPrevUIState without building those
 * containers, but a template picked in the list has already been set on the controller.
 */
using System;
using System.Text;
using System.Windows.Forms;

using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Renvaren.UICharts;


using Sigma.Model.Localization;
using Sigma.Model.Utilities;
using Sigma.Model.Mediator;
using Sigma.Model.Interfaces;
using Sigma.Model.Labeling;
using Sigma.Model.Data;



using BelnoLor.Skins;
using BelnoLor.Common;

namespace BelnoLor.Setup.SystemSettings
{
    /// <summary>
    /// The show and hide hooks are empty, so all state comes from the constructor, the list
    /// selection and the two keyboard handlers.
    /// </summary>
    public class LabelSourceTemplateLabelUi : CommonView, IViewCommonSetupBeforeShow, IViewCommonProcessBeforeHide
    , IChangeThemeDynamic
    {
        private System.ComponentModel.IContainer components;
        private UIElementPanelControl uiElementPanelControl;
        private UIGridPanel uiGridPanel;
        private UIPanel uiPanelTemplateLabel;
        private UILabel uiLabelTemplateLabelTitle;
        private UIListView uiListViewTemplate;
        private UILabel uiLabelStartLabelTitle;
        private UITextBox uiTextBoxStartLabel;
        /// <summary>
        /// This clear button sits inside the start label box and is visible only while editing;
        /// uiTextBoxButton2 does the same for the end label box.
        /// </summary>
        private UITextBoxButton uiTextBoxButton1;
        private UILabel uiLabelEndLabelTitle;
        private UITextBox uiTextBoxEndLabel;
        private UITextBoxButton uiTextBoxButton2;
        private UIScrollBar uiScrollBarTemplate;
        /// <summary>
        /// The list draws each row with this label and the selected row with
        /// uiLabelAlignmentLvl2Selected. Both bind Text with an empty path, so each row shows its
        /// string item itself.
        /// </summary>
        private UILabel uiLabelAlignmentLvl1;
        private UILabel uiLabelAlignmentLvl2Selected;
        private UIGridPanel uiGridPanelFooterButton;
        private UIButton uiButtonBack;
        private UIButton uiButtonConfirm;
        private UIButton uiButton2;






        /// <summary>
        /// Themes and events are set up after InitializeComponent because they use the controls it
        /// creates; the template list is loaded last.
        /// </summary>
        public LabelSourceTemplateLabelUi() : base()
        {
            InitializeComponent();
            initThemesLocal();
            initEvents();
            // This is called from the constructor after base(), so it relies on
            // mAbstractActionController already being usable at that point.
            initDataSource();
        }

        #region private functions and methods
        /// <summary>
        /// The footer, panel, list and text boxes get the shared theme here, and the header and
        /// title labels get theirs in ChangeFontAndDisplayText.
        /// </summary>
        public void initThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(uiElementPanelControl);

            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonBack);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButton2);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonConfirm);

            ThemeManager.applyUIPanelTheme(this.uiPanelTemplateLabel);

            ThemeManager.applyUIListViewTheme(this.uiListViewTemplate, true);
            ThemeManager.applyUIScrollBarTheme(this.uiScrollBarTemplate);

            ThemeManager.applyUITextBoxTheme(this.uiTextBoxStartLabel, FontTypeSizeE.Pt13Bold, true);
            ThemeManager.applyUITextBoxTheme(this.uiTextBoxEndLabel, FontTypeSizeE.Pt13Bold, true);

            ThemeManager.applyUILabelRegularTheme(uiLabelAlignmentLvl1, FontTypeSizeE.Pt9Bold);
            ThemeManager.applyUILabelRegularTheme(uiLabelAlignmentLvl2Selected, FontTypeSizeE.Pt9Bold);

            // Only Back and Confirm get footer images; uiButton2 is themed but gets no image.
            uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
            uiButtonConfirm.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Okay);
        }

        /// <summary>
        /// Handlers are added with +=, so calling this a second time would subscribe them twice.
        /// Each click would then open the keyboard twice and each confirm would run twice.
        /// </summary>
        public void initEvents()
        {
            this.uiButtonBack.Click += new UIMouseEventHandler(uiButtonBack_Click);
            this.uiButtonConfirm.Click += new UIMouseEventHandler(uiButtonConfirm_Click);
            this.uiListViewTemplate.SelectedIndexChanged += new SelectedIndexChangedEventHandler(uiListViewTemplate_SelectedIndexChanged);

            this.uiTextBoxStartLabel.Click += new UIMouseEventHandler(uiTextBoxStartLabel_Click);
            this.uiTextBoxEndLabel.Click += new UIMouseEventHandler(uiTextBoxEndLabel_Click);
        }

        /// <summary>
        /// Opens the multiline keyboard seeded with the current end label; a cancelled keyboard
        /// leaves the text unchanged.
        /// </summary>
        void uiTextBoxEndLabel_Click(object sender, UIMouseEventArgs e)
        {
            // The current box text is passed in as the starting value, so the operator edits the
            // existing label instead of retyping it.
            KeyboardInputOutputData vKbIputData = mAbstractActionController.ViewKeyboardInputBox.ShowMultilineKeyboard(
                mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.LabelingEndingLabel),
                this.uiTextBoxEndLabel.Text
                , false, KeyboardMode.Full);
            // A rejected keyboard result leaves both the box and any stored settings untouched.
            if (vKbIputData.IsDataAccepted)
            {
                this.uiTextBoxEndLabel.Text = vKbIputData.DataStringTrimmed;
            }
        }

        /// <summary>
        /// Opens the multiline keyboard seeded with the current start label; only accepted input is
        /// applied, trimmed.
        /// </summary>
        void uiTextBoxStartLabel_Click(object sender, UIMouseEventArgs e)
        {
            KeyboardInputOutputData vKbIputData = mAbstractActionController.ViewKeyboardInputBox.ShowMultilineKeyboard(
                mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.LabelingStartingLabel),
                this.uiTextBoxStartLabel.Text
                , false, KeyboardMode.Full);
            if (vKbIputData.IsDataAccepted)
            {
                this.uiTextBoxStartLabel.Text = vKbIputData.DataStringTrimmed;
                // Accepting a start label also overwrites the end label with the same text, so an
                // end label edited earlier is lost and has to be re-entered after the start label.
                this.uiTextBoxEndLabel.Text = vKbIputData.DataStringTrimmed;
            }
        }

        /// <summary>
        /// The list is filled once, at construction, so templates added later are not shown until
        /// the view is rebuilt.
        /// </summary>
        public void initDataSource()
        {
            // The position of each string in this list is what the selection handler and Confirm
            // cast to StandardLabelTemplateE. For example, row 2 becomes
            // (StandardLabelTemplateE)2.
            this.uiListViewTemplate.DataSource = mAbstractActionController.ModelMediatorFacade.LabelManagerController.GetTemplateListStrings();
        }
        #endregion //private functions and methods

        #region events
        void uiListViewTemplate_SelectedIndexChanged(object sender, SelectedIndexChangedEventArgs e)
        {
            // The controller's template changes first, and the text boxes are then filled from
            // LabelTemplate, so any edits typed before a new selection are overwritten.
            mAbstractActionController.ModelMediatorFacade.LabelManagerController.SetStandardLabelTempate(
                (StandardLabelTemplateE)(this.uiListViewTemplate.SelectedIndex));
            // These reads happen after SetStandardLabelTempate, so LabelTemplate already reflects
            // the row just chosen and not the one selected before.
            this.uiTextBoxStartLabel.Text =
                mAbstractActionController.ModelMediatorFacade.LabelManagerController.LabelTemplate.StartLabel;
            this.uiTextBoxEndLabel.Text =
                mAbstractActionController.ModelMediatorFacade.LabelManagerController.LabelTemplate.EndLabel;
        }

        void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            // This path never calls SetLabelingParameter, so labels typed on this screen are not
            // passed on.
            mIStateMachineController.BackPrevUIState();
        }

        /// <summary>
        /// Validates the selection and labels, stores the memory-based labeling parameters and
        /// leaves the screen; every failure shows a message and stays.
        /// </summary>
        void uiButtonConfirm_Click(object sender, UIMouseEventArgs e)
        {
            // SelectedIndex is negative when nothing is selected; that case falls through to the
            // prompt asking for a label type.
            if (this.uiListViewTemplate.SelectedIndex >= 0)
            {
                // The list index is cast straight to StandardLabelTemplateE, so the order of
                // GetTemplateListStrings must match the enum order; reordering either one picks
                // the wrong template.
                StandardLabelTemplateE vSdtLabelTempTyp = (StandardLabelTemplateE)(this.uiListViewTemplate.SelectedIndex);

                // The trimmed copies, not the raw box text, are what get validated and later
                // stored in the settings containers.
                string vStartLabel = this.uiTextBoxStartLabel.Text.SafeTrimmer();
                string vEndLabel = this.uiTextBoxEndLabel.Text.SafeTrimmer();
                // Lengths are checked after trimming, so surrounding whitespace does not count: 72
                // characters with one space at each end passes as 70, while 71 real characters
                // fail.
                if (vStartLabel.Length > 70 || vEndLabel.Length > 70)
                {
                    mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(
                        mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.LabelingLabelTooLong));
                    // Returning here keeps the screen open with the operator's text still in the
                    // boxes, so they can shorten it and confirm again.
                    return;
                }
                else if (!mAbstractActionController.ModelMediatorFacade.LabelManagerController.LabelTemplate.initialLabelStrings(
                    vStartLabel, vEndLabel))
                {
                    // The controller's LabelTemplate decides whether the start and end pair fits
                    // together. A false result reaches this message before any container is
                    // touched, so the previously stored parameters stay as they were.
                    mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(
                        mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.LabelingIncoherentStartingAndEndLabels)
                        );
                    return;
                }
                else
                {
                    // The containers are filled only after both checks have passed, so a failed
                    // confirm writes no partial settings.
                    MemoryBasedLabelListDataSettings vMemBasedLblDataSett = MemoryBasedLabelListDataSettings.GetContainer();
                    // Labeling starts from the start label: CurrentString and StartingString both
                    // get vStartLabel, and EndString marks the last label.
                    vMemBasedLblDataSett.CurrentString = vStartLabel;
                    // EndString and StartingString get the same trimmed values that
                    // initialLabelStrings has just accepted, so the stored pair matches the
                    // validated pair.
                    vMemBasedLblDataSett.EndString = vEndLabel;
                    vMemBasedLblDataSett.StartingString = vStartLabel;

                    // One LabelUiCommonData object carries the labeling type, the memory settings
                    // and the template choice together into SetLabelingParameter.
                    LabelUiCommonData vLbUiCommDat = LabelUiCommonData.GetContainer();
                    // Confirming always switches the labeling type to MemoryBased, whatever type
                    // was set before.
                    vLbUiCommDat.LabelType = LabelingTypeE.TemplateBasedLabel;
                    vLbUiCommDat.memBasedData = vMemBasedLblDataSett;
                    // This is the same row-to-enum cast made at the top of the method, so it
                    // matches the template the list selection set on the controller.
                    vLbUiCommDat.stdLabelTemplate = vSdtLabelTempTyp;

                    // Parameters are applied before navigation so that the previous screen sees
                    // the new settings when it comes back.
                    mAbstractActionController.ModelMediatorFacade.LabelUiOps.SetLabelingParameter(vLbUiCommDat);
                    // Returns through one extra screen beyond the previous one, unlike Back, which
                    // calls BackPrevUIState.
                    mIStateMachineController.BackPrevUIStateNumJumps(1);
                }
            }
            else
            {
                // With no row selected, nothing is validated or stored, and the screen stays open.
                mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(
                     mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.LabelingPleaseSelectLabelType));
            }
        }

        #endregion //events

        #region implementing interface methods

        /// <summary>
        /// Nothing is reset when the view is shown again, so the text boxes keep whatever they last
        /// held.
        /// </summary>
        public void SetupBeforeShow()
        {
        }

        public void ProcessBeforeHide()
        {
        }

        /// <summary>
        /// Called on theme or language change; it reapplies the title label themes and reloads
        /// their localized texts.
        /// </summary>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            ThemeManager.applyUILabelHeaderTheme(this.uiLabelTemplateLabelTitle);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelStartLabelTitle);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelEndLabelTitle);

            // These localized strings replace the designer's literal texts, such as "Template
            // Label", each time the language or theme changes.
            this.uiLabelTemplateLabelTitle.Text = langMgr.GetString(LanguageKey.LabelingTemplateLabel);
            this.uiLabelStartLabelTitle.Text = langMgr.GetString(LanguageKey.LabelingStartingLabel);
            this.uiLabelEndLabelTitle.Text = langMgr.GetString(LanguageKey.LabelingEndingLabel);
        }

        private void uiTextBoxStartLabel_TextChanged(object sender, EventArgs e)
        {

        }

        private void uiTextBoxEndLabel_TextChanged(object sender, EventArgs e)
        {

        }

        #endregion // implementing  interface methods

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the controls it created are released
            // by the base class call that follows.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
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
            this.uiPanelTemplateLabel = new Renvaren.UIElements.UIPanel();
            this.uiLabelTemplateLabelTitle = new Renvaren.UIElements.UILabel();
            this.uiListViewTemplate = new Renvaren.UIElements.UIListView();
            this.uiLabelAlignmentLvl1 = new Renvaren.UIElements.UILabel();
            this.uiLabelAlignmentLvl2Selected = new Renvaren.UIElements.UILabel();
            this.uiScrollBarTemplate = new Renvaren.UIElements.UIScrollBar();
            this.uiLabelStartLabelTitle = new Renvaren.UIElements.UILabel();
            this.uiTextBoxStartLabel = new Renvaren.UIElements.UITextBox();
            this.uiTextBoxButton1 = new Renvaren.UIElements.UITextBoxButton();
            this.uiLabelEndLabelTitle = new Renvaren.UIElements.UILabel();
            this.uiTextBoxEndLabel = new Renvaren.UIElements.UITextBox();
            this.uiTextBoxButton2 = new Renvaren.UIElements.UITextBoxButton();
            this.uiGridPanelFooterButton = new Renvaren.UIElements.UIGridPanel();
            this.uiButtonBack = new Renvaren.UIElements.UIButton();
            this.uiButton2 = new Renvaren.UIElements.UIButton();
            this.uiButtonConfirm = new Renvaren.UIElements.UIButton();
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
            this.uiGridPanel.Children.Add(this.uiPanelTemplateLabel, 0, 0);
            this.uiGridPanel.Children.Add(this.uiGridPanelFooterButton, 0, 1);
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60, Renvaren.UIElements.GridLineValueType.Absolute, true));
            // 
            // uiPanelTemplateLabel
            // 
            this.uiPanelTemplateLabel.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.None;
            this.uiPanelTemplateLabel.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelTemplateLabel.BorderThickness = 2;
            this.uiPanelTemplateLabel.Children.Add(this.uiLabelTemplateLabelTitle);
            this.uiPanelTemplateLabel.Children.Add(this.uiListViewTemplate);
            this.uiPanelTemplateLabel.Children.Add(this.uiLabelStartLabelTitle);
            this.uiPanelTemplateLabel.Children.Add(this.uiTextBoxStartLabel);
            this.uiPanelTemplateLabel.Children.Add(this.uiLabelEndLabelTitle);
            this.uiPanelTemplateLabel.Children.Add(this.uiTextBoxEndLabel);
            this.uiPanelTemplateLabel.EnableScroll = false;
            this.uiPanelTemplateLabel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiPanelTemplateLabel.Name = "uiPanelTemplateLabel";
            this.uiPanelTemplateLabel.Padding = new Renvaren.UIElements.Thickness(2, 2, 2, 2);
            this.uiPanelTemplateLabel.RoundedCornerRadius = 10;
            this.uiPanelTemplateLabel.TabIndex = 1;
            // 
            // uiLabelTemplateLabelTitle
            // 
            this.uiLabelTemplateLabelTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.uiLabelTemplateLabelTitle.ForeColor = System.Drawing.Color.Cyan;
            this.uiLabelTemplateLabelTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 9, 0, 0, 138, 20);
            this.uiLabelTemplateLabelTitle.Name = "uiLabelTemplateLabelTitle";
            this.uiLabelTemplateLabelTitle.Text = "Template Label";
            // 
            // uiListViewTemplate
            // 
            this.uiListViewTemplate.BackColor = System.Drawing.Color.Transparent;
            this.uiListViewTemplate.DataTemplate = this.uiLabelAlignmentLvl1;
            this.uiListViewTemplate.ItemLineColor = System.Drawing.Color.Black;
            this.uiListViewTemplate.ItemLineThickness = 1;
            this.uiListViewTemplate.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 38, 0, 0, 242, 158);
            this.uiListViewTemplate.Name = "uiListViewTemplate";
            this.uiListViewTemplate.ScrollBarsMode = Renvaren.UIElements.ScrollBarsMode.OverContent;
            this.uiListViewTemplate.ScrollBarsVisibility = System.Windows.Forms.ScrollBars.Vertical;
            this.uiListViewTemplate.SelectedDataTemplate = this.uiLabelAlignmentLvl2Selected;
            this.uiListViewTemplate.TabIndex = 1;
            this.uiListViewTemplate.VerticalScrollBarSize = 30;
            this.uiListViewTemplate.VerticalScroller = this.uiScrollBarTemplate;
            // 
            // uiLabelAlignmentLvl1
            // 
            this.uiLabelAlignmentLvl1.AutoEllipsis = true;
            this.uiLabelAlignmentLvl1.BorderColor = System.Drawing.Color.Gray;
            this.uiLabelAlignmentLvl1.BorderThickness = 1;
            this.uiLabelAlignmentLvl1.DataBindings.Add(new Renvaren.UIElements.ElementBinding("Text", "", System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged, false));
            this.uiLabelAlignmentLvl1.ForeColor = System.Drawing.Color.White;
            this.uiLabelAlignmentLvl1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Right, Renvaren.UIElements.VAlignment.Top, 0, 0, 0, 0, 212, 40);
            this.uiLabelAlignmentLvl1.Name = "uiLabelAlignmentLvl1";
            this.uiLabelAlignmentLvl1.Padding = new Renvaren.UIElements.Thickness(5, 0, 0, 0);
            this.uiLabelAlignmentLvl1.TabIndex = 1;
            // 
            // uiLabelAlignmentLvl2Selected
            // 
            this.uiLabelAlignmentLvl2Selected.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.uiLabelAlignmentLvl2Selected.BorderColor = System.Drawing.Color.Gray;
            this.uiLabelAlignmentLvl2Selected.BorderThickness = 1;
            this.uiLabelAlignmentLvl2Selected.DataBindings.Add(new Renvaren.UIElements.ElementBinding("Text", "", System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged, false));
            this.uiLabelAlignmentLvl2Selected.ForeColor = System.Drawing.Color.White;
            this.uiLabelAlignmentLvl2Selected.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, -1, 0, 0, 0, 213, 40);
            this.uiLabelAlignmentLvl2Selected.Name = "uiLabelAlignmentLvl2Selected";
            this.uiLabelAlignmentLvl2Selected.Padding = new Renvaren.UIElements.Thickness(5, 0, 0, 0);
            // 
            // uiScrollBarTemplate
            // 
            this.uiScrollBarTemplate.ArrowButtonsLayout = Renvaren.UIElements.ScrollBarArrowButtonsLayout.None;
            this.uiScrollBarTemplate.BackgroundGradient = new Renvaren.Drawing.GradientColor(System.Drawing.Color.Black, Renvaren.Drawing.FillDirection.Vertical);
            this.uiScrollBarTemplate.DownButton.Visible = false;
            this.uiScrollBarTemplate.LargeChange = 230;
            this.uiScrollBarTemplate.MinimalThumbSize = 40;
            this.uiScrollBarTemplate.Name = "uiScrollBarTemplate";
            this.uiScrollBarTemplate.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.uiScrollBarTemplate.SmallChange = 230;
            this.uiScrollBarTemplate.UpButton.Visible = false;
            // 
            // uiLabelStartLabelTitle
            // 
            this.uiLabelStartLabelTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 218, 0, 0, 58, 15);
            this.uiLabelStartLabelTitle.Name = "uiLabelStartLabelTitle";
            this.uiLabelStartLabelTitle.TabIndex = 2;
            this.uiLabelStartLabelTitle.Text = "Start Label";
            // 
            // uiTextBoxStartLabel
            // 
            this.uiTextBoxStartLabel.Buttons.Add(this.uiTextBoxButton1);
            this.uiTextBoxStartLabel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 233, 0, 0, 242, 40);
            this.uiTextBoxStartLabel.Name = "uiTextBoxStartLabel";
            this.uiTextBoxStartLabel.TabIndex = 3;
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
            this.uiTextBoxButton1.StateIcon = Renvaren.UIElements.StateIcon.CheckBoxDisabled;
            this.uiTextBoxButton1.VisibleMode = Renvaren.UIElements.UITextBoxButtonVisibleMode.WhileEditing;
            // 
            // uiLabelEndLabelTitle
            // 
            this.uiLabelEndLabelTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 296, 0, 0, 52, 15);
            this.uiLabelEndLabelTitle.Name = "uiLabelEndLabelTitle";
            this.uiLabelEndLabelTitle.TabIndex = 4;
            this.uiLabelEndLabelTitle.Text = "End Label";
            // 
            // uiTextBoxEndLabel
            // 
            this.uiTextBoxEndLabel.Buttons.Add(this.uiTextBoxButton2);
            this.uiTextBoxEndLabel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 311, 0, 0, 242, 40);
            this.uiTextBoxEndLabel.Name = "uiTextBoxEndLabel";
            this.uiTextBoxEndLabel.TabIndex = 5;
            // 
            // uiTextBoxButton2
            // 
            this.uiTextBoxButton2.Action = Renvaren.UIElements.TextBoxAction.Clear;
            this.uiTextBoxButton2.BackColor = System.Drawing.Color.Transparent;
            this.uiTextBoxButton2.BorderThickness = 0;
            this.uiTextBoxButton2.HorizontalAlignment = Renvaren.UIElements.HAlignment.Right;
            this.uiTextBoxButton2.Name = "uiTextBoxButton2";
            this.uiTextBoxButton2.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiTextBoxButton2.Size = new System.Drawing.Size(18, 18);
            this.uiTextBoxButton2.StateIcon = Renvaren.UIElements.StateIcon.CheckBoxDisabled;
            this.uiTextBoxButton2.VisibleMode = Renvaren.UIElements.UITextBoxButtonVisibleMode.WhileEditing;
            // 
            // uiGridPanelFooterButton
            // 
            this.uiGridPanelFooterButton.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelFooterButton.Children.Add(this.uiButton2, 1, 0);
            this.uiGridPanelFooterButton.Children.Add(this.uiButtonConfirm, 2, 0);
            this.uiGridPanelFooterButton.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelFooterButton.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelFooterButton.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelFooterButton.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelFooterButton.Name = "uiGridPanelFooterButton";
            this.uiGridPanelFooterButton.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelFooterButton.TabIndex = 2;
            // 
            // uiButtonBack
            // 
            this.uiButtonBack.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonBack.Name = "uiButtonBack";
            // 
            // uiButton2
            // 
            this.uiButton2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButton2.Name = "uiButton2";
            this.uiButton2.TabIndex = 1;
            // 
            // uiButtonConfirm
            // 
            this.uiButtonConfirm.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonConfirm.Name = "uiButtonConfirm";
            this.uiButtonConfirm.TabIndex = 2;
            // 
            // LabelSourceTemplateLabelUi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "LabelSourceTemplateLabelUi";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }


        #endregion
    }
}
