/*
 * A setup screen that collects a freeform start label and end label and saves them as memory-based
 * labeling settings. The constructor builds the controls, applies themes and then wires the click
 * handlers. Before each show, SetupBeforeShow loads the free-form template's current labels into
 * two read-only text boxes, which change only through the on-screen keyboard opened by clicking
 * them. Confirm trims both strings, checks their length, asks the label template to accept the
 * pair, then fills the shared label containers, applies them and goes back one UI state. Back
 * leaves without writing any settings.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Renvaren.UIElements;

using BelnoLor.Common;
using BelnoLor.Skins;

using Sigma.Model.Mediator;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using Sigma.Model.Labeling;
using Sigma.Model.Data;
using Sigma.Model.Utilities;


namespace BelnoLor.Setup.TestSettings
{
   /// <summary>
   /// Belnolor for adjust the label setup process
   /// </summary>
   /// <remarks>
   /// Notes
   /// - Inherits from CommonView
   /// </remarks>
   public class LabelSourceFreeformLabel : CommonView, IViewCommonSetupBeforeShow, IChangeThemeDynamic
   {
      #region designer fields

      private System.ComponentModel.IContainer components;
      private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
      private UIGridPanel uiGridPanel;
      private UIGridPanel uiGridPanelFooterButton;
      private UIButton uiButtonConfirm;
      private UIButton uiButton2;
      private UIButton uiButtonBack;
      private UIPanel uiPanel1;
      private UILabel uiLabelHeader;
      private UILabel uilblStartValue;
      private UILabel uilblEndVal;
      /// <summary>
      /// Both text boxes are read-only, so their text is set only by the keyboard handlers,
      /// SetupBeforeShow and the designer defaults.
      /// </summary>
      private UITextBox uitxtboxEndVal;
      private UITextBox uitxtboxStartVal;

      #endregion

      #region constructors

      public LabelSourceFreeformLabel()
      {
         InitializeComponent();
         // Themes are applied after the designer sets up the controls, so theme values override
         // the designer fonts and colors.
         initThemesLocal();
         initEvents();
      }

      #endregion


      #region local themes
      /// <summary>
      /// Styles the panel, the three footer buttons, the end-label caption and both text boxes; the
      /// header and start-label caption are styled in ChangeFontAndDisplayText instead. Back and
      /// Confirm get their icons from the footer image list.
      /// </summary>
      public void initThemesLocal()
      {
         ThemeManager.applyUIElementControlTheme(uiElementPanelControl);
         ThemeManager.applyUIButtonThemeFooterButton(uiButtonConfirm);
         ThemeManager.applyUIButtonThemeFooterButton(uiButton2);
         ThemeManager.applyUIButtonThemeFooterButton(uiButtonBack);
         ThemeManager.applyUIPanelTheme(uiPanel1, false, true);
         ThemeManager.applyUILabelRegularTheme(uilblEndVal);         
         ThemeManager.applyUITextBoxTheme(uitxtboxStartVal, FontTypeSizeE.Pt13Bold, true);
         ThemeManager.applyUITextBoxTheme(uitxtboxEndVal, FontTypeSizeE.Pt13Bold, true);


         uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
         uiButtonConfirm.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Okay);
      }
      #endregion

      #region init events

      /// <summary>
      /// Called once from the constructor; a second call would attach each handler again, so a
      /// single click would run it twice.
      /// </summary>
      public void initEvents()
      {
         uiButtonBack.Click += new UIMouseEventHandler(uiButtonBack_Click);
         uitxtboxStartVal.Click += new UIMouseEventHandler(uitxtboxStartVal_Click);
         uitxtboxEndVal.Click += new UIMouseEventHandler(uitxtboxEndVal_Click);
         uiButtonConfirm.Click += new UIMouseEventHandler(uiButtonConfirm_Click);
      }

      #endregion
      #region confirm setting
      /// <summary>
      /// Validates the entered labels, stores them as the freeform memory-based labeling settings,
      /// then leaves the screen. Any failure shows a message and keeps the screen open with its
      /// entries.
      /// </summary>
      private void uiButtonConfirm_Click(object sender, UIMouseEventArgs e)
      {
         StandardLabelTemplateE standardLabelTemplat = StandardLabelTemplateE.FREE_FORM;

         // The length limit below is checked on these returned values, not on the raw text in the
         // boxes.
         String stringForLabelStart = StringHelper.SafeTrimmer(uitxtboxStartVal.Text);
         String stringForLabelEnd = StringHelper.SafeTrimmer(uitxtboxEndVal.Text);
         //Make sure that both values are within limits.
         if(stringForLabelStart.Length > 70 || stringForLabelEnd.Length > 70){
            // The limit is inclusive. For example, a 71-character start label with a 5-character
            // end label stops here, and nothing is stored. Two 70-character labels pass on to the
            // template check.
            mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.PRINTER_LABEL_SELECTION_LIMIT_MESSAGE_1));
            return;
         }

         // The template must accept the pair before any settings are written, so a rejected pair
         // leaves the current labeling parameters unchanged and the screen stays open.
         Boolean result = mAbstractActionController.ModelMediatorFacade.LabelManagerController.LabelTemplate.initialLabelStrings(stringForLabelStart, stringForLabelEnd);
         if (!result)
         {
            mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.PLEASE_CHECK_THE_STARTING_ENDING_CABLE_LABEL));
            return;
         }

         // This container is attached to the labeling data below, so its three strings are set
         // before it is handed on.
         MemoryBasedLabelListDataSettings labelDrivenData = MemoryBasedLabelListDataSettings.GetContainer();
         // The current label starts at the start label, so labeling begins from the first label
         // again after every confirm.
         labelDrivenData.CurrentString = stringForLabelStart;
         labelDrivenData.EndString = stringForLabelEnd;
         labelDrivenData.StartingString = stringForLabelStart;

         // Marks the labeling as freeform and links it to the memory-based strings and the
         // FREE_FORM template chosen at the top of this method.
         LabelUiCommonData labelingData = LabelUiCommonData.GetContainer();
         labelingData.LabelType = LabelingTypeE.FreeformBasedLabel;
         labelingData.memBasedData = labelDrivenData;
         labelingData.stdLabelTemplate = standardLabelTemplat;


         // The parameters are applied before leaving, so the previous screen sees the new freeform
         // labels when it returns.
         mAbstractActionController.ModelMediatorFacade.LabelUiOps.SetLabelingParameter(labelingData);
         // Goes back exactly one UI state, the same target as the Back button, but only after the
         // labels were accepted and saved.
         mIStateMachineController.BackPrevUIStateNumJumps(1);//bypass

      }
      #endregion
      #region keyboard for end label
      private void uitxtboxEndVal_Click(object sender, UIMouseEventArgs e)
      {
         // The keyboard opens in full mode with the box's current text as its starting value, and
         // its prompt is the same text as the End Label caption.
         KeyboardInputOutputData res = mAbstractActionController.ViewKeyboardInputBox.ShowMultilineKeyboard(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.END_LABEL_PROMPT), uitxtboxEndVal.Text, false, KeyboardMode.Full);
         if (res.IsDataAccepted)
         {
            // Only an accepted keyboard entry replaces the text; a cancelled entry keeps the
            // previous value.
            uitxtboxEndVal.Text = res.DataStringTrimmed;
         }
      }
      #endregion
      #region keyboard for start label
      private void uitxtboxStartVal_Click(object sender, UIMouseEventArgs e)
      {
         // The keyboard uses the same call and settings as the end-label handler, but with the
         // start-label prompt.
         KeyboardInputOutputData res = mAbstractActionController.ViewKeyboardInputBox.ShowMultilineKeyboard(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.START_LABEL_PROMPT), uitxtboxStartVal.Text, false, KeyboardMode.Full);
         if (res.IsDataAccepted)
         {
            uitxtboxStartVal.Text = res.DataStringTrimmed;
            // Entering a start label also overwrites the end label with the same text, so the end
            // label has to be entered after the start label if it should differ.
            uitxtboxEndVal.Text = res.DataStringTrimmed;
         }
      }
      #endregion
      #region btn back event
      private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
      {
         // The text boxes keep any edits made here until SetupBeforeShow reloads them on the next
         // show.
         mIStateMachineController.BackPrevUIState();
      }
      #endregion
      #region Setup before show
      /// <summary>
      /// Runs before every show, so the text boxes always reflect the template's current labels,
      /// and edits from a screen left with Back are discarded.
      /// </summary>
      public void SetupBeforeShow()
      {
         //refresh the labeling status.
         mAbstractActionController.ModelMediatorFacade.LabelManagerController.SetStandardLabelTempate(StandardLabelTemplateE.FREE_FORM);

         // These reads come after the template call above, so they return whatever template that
         // call leaves in place.
         uitxtboxStartVal.Text = mAbstractActionController.ModelMediatorFacade.LabelManagerController.LabelTemplate.StartLabel;
         uitxtboxEndVal.Text = mAbstractActionController.ModelMediatorFacade.LabelManagerController.LabelTemplate.EndLabel;
      }
      #endregion
      #region Change font theme and text
      /// <summary>
      /// Called to restyle and relabel the screen when the theme or language changes; the header
      /// and both prompt labels take their text from the given language manager.
      /// </summary>
      public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
      {
         // Runs again on every theme or language change, so these styles replace the designer
         // fonts each time.
         ThemeManager.applyUILabelHeaderTheme(uiLabelHeader);
         ThemeManager.applyUILabelRegularTheme(uilblStartValue);
         ThemeManager.applyUILabelRegularTheme(uilblEndVal);

         uiLabelHeader.Text = langMgr.GetString(LanguageKey.FREEFORM_CABLE_LABEL);

         uilblStartValue.Text = langMgr.GetString(LanguageKey.START_LABEL_PROMPT);
         uilblEndVal.Text = langMgr.GetString(LanguageKey.END_LABEL_PROMPT);
      }
      #endregion

      #region designer

      /// <summary>
      /// Releases the designer container only when disposing from code, then lets the base class
      /// dispose the controls.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Builds a grid with a content row that fills the height and a fixed 60-pixel footer row.
      /// The footer has three equal columns holding Back, uiButton2 and Confirm from left to right.
      /// The default texts "1" and "9999" are replaced by SetupBeforeShow before the screen is
      /// shown. Layout is suspended while the controls are added and resumed at the end.
      /// </summary>
      private void InitializeComponent()
      {
         this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
         this.uiGridPanel = new UIGridPanel();
         this.uiGridPanelFooterButton = new UIGridPanel();
         this.uiButtonConfirm = new UIButton();
         this.uiButton2 = new UIButton();
         this.uiButtonBack = new UIButton();
         this.uiPanel1 = new UIPanel();
         this.uiLabelHeader = new UILabel();
         this.uilblStartValue = new UILabel();
         this.uilblEndVal = new UILabel();
         this.uitxtboxEndVal = new UITextBox();
         this.uitxtboxStartVal = new UITextBox();
         this.uiElementPanelControl.SuspendElementLayout();
         this.SuspendLayout();
         // 
         // uiElementPanelControl
         // 
         this.uiElementPanelControl.BackColor = System.Drawing.Color.DimGray;
         this.uiElementPanelControl.Children.Add(this.uiGridPanel);
         this.uiElementPanelControl.Dock = DockStyle.Fill;
         this.uiElementPanelControl.Name = "uiElementPanelControl";
         this.uiElementPanelControl.Size = new System.Drawing.Size(272, 450);
         // 
         // uiGridPanel
         // 
         this.uiGridPanel.Children.Add(this.uiGridPanelFooterButton, 0, 1);
         this.uiGridPanel.Children.Add(this.uiPanel1, 0, 0);
         this.uiGridPanel.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
         this.uiGridPanel.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
         this.uiGridPanel.Name = "uiGridPanel";
         this.uiGridPanel.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
         this.uiGridPanel.Rows.Add(new GridLinePosition(60D, GridLineValueType.Absolute, true));
         // 
         // uiGridPanelFooterButton
         // 
         this.uiGridPanelFooterButton.Children.Add(this.uiButtonConfirm, 2, 0);
         this.uiGridPanelFooterButton.Children.Add(this.uiButton2, 1, 0);
         this.uiGridPanelFooterButton.Children.Add(this.uiButtonBack, 0, 0);
         this.uiGridPanelFooterButton.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
         this.uiGridPanelFooterButton.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
         this.uiGridPanelFooterButton.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
         this.uiGridPanelFooterButton.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
         this.uiGridPanelFooterButton.Name = "uiGridPanelFooterButton";
         this.uiGridPanelFooterButton.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
         // 
         // uiButtonConfirm
         // 
         this.uiButtonConfirm.BorderColor = System.Drawing.Color.DarkSlateGray;
         this.uiButtonConfirm.IsFocusable = false;
         this.uiButtonConfirm.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
         this.uiButtonConfirm.Name = "uiButtonConfirm";
         // 
         // uiButton2
         // 
         this.uiButton2.BorderColor = System.Drawing.Color.DarkSlateGray;
         this.uiButton2.IsFocusable = false;
         this.uiButton2.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
         this.uiButton2.Name = "uiButton2";
         this.uiButton2.TabIndex = 1;
         // 
         // uiButtonBack
         // 
         this.uiButtonBack.BorderColor = System.Drawing.Color.DarkSlateGray;
         this.uiButtonBack.ForeColor = System.Drawing.Color.White;
         this.uiButtonBack.ImageTransparentColor = System.Drawing.Color.Black;
         this.uiButtonBack.IsFocusable = false;
         this.uiButtonBack.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
         this.uiButtonBack.Name = "uiButtonBack";
         this.uiButtonBack.PressedBackground.BackColor = System.Drawing.Color.Transparent;
         this.uiButtonBack.TabIndex = 2;
         this.uiButtonBack.TextImageRelation = Renvaren.UIElements.TextImageRelation.Overlay;
         // 
         // uiPanel1
         // 
         this.uiPanel1.Children.Add(this.uiLabelHeader);
         this.uiPanel1.Children.Add(this.uilblStartValue);
         this.uiPanel1.Children.Add(this.uilblEndVal);
         this.uiPanel1.Children.Add(this.uitxtboxEndVal);
         this.uiPanel1.Children.Add(this.uitxtboxStartVal);
         this.uiPanel1.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
         this.uiPanel1.Name = "uiPanel1";
         this.uiPanel1.TabIndex = 1;
         // 
         // uiLabelHeader
         // 
         this.uiLabelHeader.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 6, 7, 0, 0, 119, 15);
         this.uiLabelHeader.Name = "uiLabelHeader";
         this.uiLabelHeader.Text = "Free Form Cable Label";
         // 
         // uilblStartValue
         // 
         this.uilblStartValue.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
         this.uilblStartValue.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 11, 83, 0, 0, 65, 15);
         this.uilblStartValue.Name = "uilblStartValue";
         this.uilblStartValue.TabIndex = 2;
         this.uilblStartValue.Text = "Start Label";
         // 
         // uilblEndVal
         // 
         this.uilblEndVal.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
         this.uilblEndVal.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 13, 244, 0, 0, 61, 15);
         this.uilblEndVal.Name = "uilblEndVal";
         this.uilblEndVal.TabIndex = 3;
         this.uilblEndVal.Text = "End Label";
         // 
         // uitxtboxEndVal
         // 
         this.uitxtboxEndVal.DefaultTextFont = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Italic);
         this.uitxtboxEndVal.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 11, 265, 0, 0, 137, 48);
         this.uitxtboxEndVal.Name = "uitxtboxEndVal";
         this.uitxtboxEndVal.ReadOnly = true;
         this.uitxtboxEndVal.TabIndex = 4;
         this.uitxtboxEndVal.Text = "9999";
         // 
         // uitxtboxStartVal
         // 
         this.uitxtboxStartVal.DefaultTextFont = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Italic);
         this.uitxtboxStartVal.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 11, 108, 0, 0, 137, 48);
         this.uitxtboxStartVal.Name = "uitxtboxStartVal";
         this.uitxtboxStartVal.ReadOnly = true;
         this.uitxtboxStartVal.TabIndex = 5;
         this.uitxtboxStartVal.Text = "1";
         // 
         // LabelSourceFreeformLabel
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
         this.AutoScaleMode = AutoScaleMode.Dpi;
         this.Controls.Add(this.uiElementPanelControl);
         this.Name = "LabelSourceFreeformLabel";
         this.Size = new System.Drawing.Size(272, 450);
         this.uiElementPanelControl.ResumeElementLayout(false);
         this.ResumeLayout(false);
      }

      #endregion

   }
}
