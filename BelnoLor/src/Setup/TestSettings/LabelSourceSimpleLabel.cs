/*
 * A setup screen that collects a label name and a starting number, then saves them as simple-label
 * parameters. Every text box is read-only, so each value can only be changed through an on-screen
 * keyboard that opens when the box is clicked. Confirm copies the name box, the hidden end box and
 * the start box into a memory-based list container, attaches that container to the common label
 * settings, passes them to the model, and then steps back one UI state. Back steps back without
 * saving anything.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using Renvaren.Controls.CommonControls;
using Renvaren.Controls.OutlookControls;
using Renvaren.Controls.SmartGrid;


using System.Drawing;

using BelnoLor.Skins;
using Sigma.Model;
using Sigma.Model.Data;
using Sigma.Model.Localization;
using Sigma.Model.Interfaces;
using Sigma.Model.Mediator;
using Sigma.Model.Labeling;


namespace BelnoLor.Setup.TestSettings
{
    /// <summary>
    /// Screen for a simple numbered label source: a name plus a starting number, saved as a
    /// list-type labeling parameter on confirm.
    /// </summary>
    public class LabelSourceSimpleLabel : BelnoLor.Common.CommonView, IViewCommonSetupBeforeShow, IChangeThemeDynamic
    {
        private System.ComponentModel.IContainer components;
        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private Renvaren.UIElements.UIGridPanel uiGridPanel;
        private Renvaren.UIElements.UIGridPanel uiGridPanelFooterButton;
        private Renvaren.UIElements.UIButton uiButtonConfirm;
        private Renvaren.UIElements.UIButton uiButton2;
        private Renvaren.UIElements.UIButton uiButtonBack;
        private Renvaren.UIElements.UIPanel uiPanel1;
        private Renvaren.UIElements.UILabel uiLabelHeader;
        private Renvaren.UIElements.UILabel uilblLabelName;
        private Renvaren.UIElements.UITextBox uitxtboxLabelName;
        private Renvaren.UIElements.UILabel uilblStartValue;
        /// <summary>
        /// Hidden label for the end value; ChangeFontAndDisplayText does not localize it, but
        /// initThemesLocal still applies the regular label theme to it.
        /// </summary>
        private Renvaren.UIElements.UILabel uilblEndVal;
        /// <summary>
        /// Hidden box that is still read on confirm as the maximum, so the designer value 9999 is
        /// used unless the end handler has changed it.
        /// </summary>
        private Renvaren.UIElements.UITextBox uitxtboxEndVal;
        /// <summary>
        /// Starts at the designer value "1" and is stored as the container's minimum on confirm.
        /// </summary>
        private Renvaren.UIElements.UITextBox uitxtboxStartVal;

        /// <summary>
        /// Themes are applied before events are attached, after the controls exist.
        /// </summary>
        public LabelSourceSimpleLabel()
        {
            // Must run first because the theming and event wiring below use the control fields
            // that it creates.
            this.InitializeComponent();

            this.initThemesLocal();

            this.initEvents();
        }

        /// <summary>
        /// Themes the panel, the footer buttons and two of the text boxes, and sets the Back and
        /// Okay images from the footer image list. The header, name label and start label are
        /// themed later, in ChangeFontAndDisplayText.
        /// </summary>
        public void initThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(this.uiElementPanelControl);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonConfirm);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButton2);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonBack);
            ThemeManager.applyUIPanelTheme(this.uiPanel1, false, true);
            ThemeManager.applyUILabelRegularTheme(this.uilblEndVal);
            ThemeManager.applyUITextBoxTheme(this.uitxtboxStartVal, FontTypeSizeE.Pt13Bold, true);
            ThemeManager.applyUITextBoxTheme(this.uitxtboxLabelName, FontTypeSizeE.Pt13Bold, true);

            this.uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList
                            (AbstractSkinTemplate.FooterButtonImgIDX.Back);
            this.uiButtonConfirm.Image = ThemeManager.GetImageFromFooterButtonImgList
                            (AbstractSkinTemplate.FooterButtonImgIDX.Okay);

        }

        /// <summary>
        /// The boxes are read-only, so these Click handlers are the only path through which their
        /// text changes.
        /// </summary>
        public void initEvents()
        {
            this.uiButtonBack.Click += new Renvaren.UIElements.UIMouseEventHandler(this.uiButtonBack_Click);
            this.uitxtboxStartVal.Click += new Renvaren.UIElements.UIMouseEventHandler(this.uitxtboxStartVal_Click);
            this.uitxtboxEndVal.Click += new Renvaren.UIElements.UIMouseEventHandler(this.uitxtboxEndVal_Click);
            this.uitxtboxLabelName.Click += new Renvaren.UIElements.UIMouseEventHandler(this.uitxtboxLabelName_Click);
            this.uiButtonConfirm.Click += new Renvaren.UIElements.UIMouseEventHandler(this.uiButtonConfirm_Click);
        }

        private void uiButtonConfirm_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            // Used as entered; the name handler never leaves the box empty, and it holds "A" until
            // the user edits it.
            String labelname = this.uitxtboxLabelName.Text;
            // The end box is hidden, so it normally still holds its designer value "9999";
            // Convert.ToUInt16 throws on text outside 0..65535, but both boxes only ever receive
            // values that passed the Int16 checks below.
            UInt16 maxval = Convert.ToUInt16(this.uitxtboxEndVal.Text);
            UInt16 minval = Convert.ToUInt16(this.uitxtboxStartVal.Text);

            // Settings are written into the memory-based container before it is attached to the
            // label settings, so the parameter call sees Min, Max and StartingString already
            // filled.
            MemoryBasedLabelListDataSettings mbllds = MemoryBasedLabelListDataSettings.GetContainer();
            mbllds.Max = maxval;
            mbllds.Min = minval;
            mbllds.StartingString = labelname;

            LabelUiCommonData labelSettings = LabelUiCommonData.GetContainer();
            // Marks the settings as a simple label, with the memory-based container carrying its
            // values.
            labelSettings.LabelType = LabelingTypeE.SimpleLabel;
            labelSettings.memBasedData = mbllds;

            // The filled settings object is handed over as a whole; the model receives no other
            // input from this screen.
            mAbstractActionController.ModelMediatorFacade.LabelUiOps.SetLabelingParameter(labelSettings);
            
            // Returns exactly one UI state, to the screen that opened this one, only after the new
            // labeling parameters have been handed to the model.
            mIStateMachineController.BackPrevUIStateNumJumps(1);
        }

        /// <summary>
        /// Opens the full keyboard with the current name as its initial text and 65 as its last
        /// argument.
        /// </summary>
        private void uitxtboxLabelName_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            // Capital-letter keyboard with a limit of 65 passed to the input box; the text is
            // further shaped by the label rules before display.
            KeyboardInputOutputData kod = mAbstractActionController.ViewKeyboardInputBox.ShowMultilineKeyboard(
                            "",
                            this.uitxtboxLabelName.Text, false,
                            KeyboardMode.Full, 65);

            // If the keyboard is cancelled, the box is not touched.
            if (kod.IsDataAccepted)
            {
                // An empty result after resizing leaves the previous name in place, so the box is
                // never blanked by the keyboard.
                String labelString = SimpleLabelRules.ResizeInputLabelString(kod.DataStringTrimmed);
                
                if (!String.IsNullOrEmpty(labelString))
                {
                    this.uitxtboxLabelName.Text = labelString;
                }
            }   
        }

        private void uitxtboxEndVal_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            // Numeric keyboard, prefilled with the current end text and given no length argument.
            KeyboardInputOutputData kod = mAbstractActionController.ViewKeyboardInputBox.ShowMultilineKeyboard(
                            "",
                            this.uitxtboxEndVal.Text, false,
                            KeyboardMode.Numeric);

            if (kod.IsDataAccepted)
            {
                // A null result means the typed text was not an accepted number, and the box is
                // left unchanged.
                Int16? tempVal = SimpleLabelRules.ConvertNumericStringToInt(kod.DataStringTrimmed);

                // The new end value is accepted only if it is strictly greater than the current
                // start; for example start 1 and end 1 is rejected and the box keeps its old text.
                if (tempVal != null && checkifStartandEndAreValid(Convert.ToInt16(this.uitxtboxStartVal.Text), Convert.ToInt16(tempVal)))
                {
                    // The Int16 is written back as text, and confirm later parses that same text.
                    this.uitxtboxEndVal.Text = tempVal.ToString();
                }
            }
        }

        private void uitxtboxStartVal_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            // Numeric keyboard, prefilled with the current start text.
            KeyboardInputOutputData kod = mAbstractActionController.ViewKeyboardInputBox.ShowMultilineKeyboard(
                            "",
                            this.uitxtboxStartVal.Text, false,
                            KeyboardMode.Numeric);

            if (kod.IsDataAccepted)
            {

                // A null result means the input was rejected, and the start box keeps its old
                // value.
                Int16? tempVal = SimpleLabelRules.ConvertNumericStringToInt(kod.DataStringTrimmed);

                // The start is checked against Int16.MaxValue rather than the end box, so any
                // start up to 32766 is accepted even if it is not below the current end; 32767
                // itself is rejected because the check is strict.
                if (tempVal != null && checkifStartandEndAreValid(Convert.ToInt16(tempVal), Int16.MaxValue))
                {
                    // The start box is updated only after the conversion and the range check have
                    // both succeeded.
                    this.uitxtboxStartVal.Text = tempVal.ToString();
                }
            }
        }
        
        /// <summary>
        /// True only when start is strictly less than end; equal values count as invalid.
        /// </summary>
        private Boolean checkifStartandEndAreValid(Int16 start, Int16 end)
        {
            // For example, start 5 with end 5 gives false, and start 4 with end 5 gives true.
            if (start >= end)
            {
                return false;
            }
            
            return true;
        }

        private void uiButtonBack_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            // Leaves without calling SetLabelingParameter, so edits on this screen reach the model
            // only through confirm; the boxes keep their text for the next time the screen is
            // shown.
            mIStateMachineController.BackPrevUIState();
        }

        #region IViewCommonSetupBeforeShow Member

        /// <summary>
        /// Nothing is prepared before showing; the boxes keep the values from their last edit or
        /// the designer defaults.
        /// </summary>
        public void SetupBeforeShow()
        {
        }

        #endregion

        #region IChangeThemeDynamic Members

        /// <summary>
        /// Only the header, name and start labels are localized; the end-value label stays hidden
        /// with its designer text.
        /// </summary>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {

            // The header theme is applied here, separately from the regular label theme, before
            // the localized text is assigned.
            ThemeManager.applyUILabelHeaderTheme(this.uiLabelHeader);
            ThemeManager.applyUILabelRegularTheme(this.uilblLabelName);
            ThemeManager.applyUILabelRegularTheme(this.uilblStartValue);

            // The keys replace the designer texts "Simple Cable Label", "Label Name" and "Start
            // Value".
            this.uiLabelHeader.Text = langMgr.GetString(LanguageKey.SetupTestRecordingLabelSourceSimpleLabel);
            this.uilblLabelName.Text = langMgr.GetString(LanguageKey.TestConductGenericLabelNameLabel);
            this.uilblStartValue.Text = langMgr.GetString(LanguageKey.SetupTestRecordingLabelSourceSimpleLabelAuto);
        }

        #endregion

        /// <summary>
        /// Releases the designer container when it exists, and always passes control on to the base
        /// view's Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit dispose and only when it is non-null.
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode kann nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
            this.uiGridPanelFooterButton = new Renvaren.UIElements.UIGridPanel();
            this.uiButtonConfirm = new Renvaren.UIElements.UIButton();
            this.uiButton2 = new Renvaren.UIElements.UIButton();
            this.uiButtonBack = new Renvaren.UIElements.UIButton();
            this.uiPanel1 = new Renvaren.UIElements.UIPanel();
            this.uiLabelHeader = new Renvaren.UIElements.UILabel();
            this.uilblLabelName = new Renvaren.UIElements.UILabel();
            this.uitxtboxLabelName = new Renvaren.UIElements.UITextBox();
            this.uilblStartValue = new Renvaren.UIElements.UILabel();
            this.uilblEndVal = new Renvaren.UIElements.UILabel();
            this.uitxtboxEndVal = new Renvaren.UIElements.UITextBox();
            this.uitxtboxStartVal = new Renvaren.UIElements.UITextBox();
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
            this.uiGridPanel.Children.Add(this.uiGridPanelFooterButton, 0, 1);
            this.uiGridPanel.Children.Add(this.uiPanel1, 0, 0);
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60, Renvaren.UIElements.GridLineValueType.Absolute, true));
            // 
            // uiGridPanelFooterButton
            // 
            this.uiGridPanelFooterButton.Children.Add(this.uiButtonConfirm, 2, 0);
            this.uiGridPanelFooterButton.Children.Add(this.uiButton2, 1, 0);
            this.uiGridPanelFooterButton.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelFooterButton.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelFooterButton.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelFooterButton.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelFooterButton.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelFooterButton.Name = "uiGridPanelFooterButton";
            this.uiGridPanelFooterButton.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            // 
            // uiButtonConfirm
            // 
            this.uiButtonConfirm.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonConfirm.IsFocusable = false;
            this.uiButtonConfirm.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonConfirm.Name = "uiButtonConfirm";
            // 
            // uiButton2
            // 
            this.uiButton2.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButton2.IsFocusable = false;
            this.uiButton2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButton2.Name = "uiButton2";
            this.uiButton2.TabIndex = 1;
            // 
            // uiButtonBack
            // 
            this.uiButtonBack.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonBack.ForeColor = System.Drawing.Color.White;
            this.uiButtonBack.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonBack.IsFocusable = false;
            this.uiButtonBack.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonBack.Name = "uiButtonBack";
            this.uiButtonBack.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonBack.TabIndex = 2;
            this.uiButtonBack.TextImageRelation = Renvaren.UIElements.TextImageRelation.ImageAboveText;
            // 
            // uiPanel1
            // 
            this.uiPanel1.Children.Add(this.uiLabelHeader);
            this.uiPanel1.Children.Add(this.uilblLabelName);
            this.uiPanel1.Children.Add(this.uitxtboxLabelName);
            this.uiPanel1.Children.Add(this.uilblStartValue);
            this.uiPanel1.Children.Add(this.uilblEndVal);
            this.uiPanel1.Children.Add(this.uitxtboxEndVal);
            this.uiPanel1.Children.Add(this.uitxtboxStartVal);
            this.uiPanel1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiPanel1.Name = "uiPanel1";
            this.uiPanel1.TabIndex = 1;
            // 
            // uiLabelHeader
            // 
            this.uiLabelHeader.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 6, 7, 0, 0, 100, 15);
            this.uiLabelHeader.Name = "uiLabelHeader";
            this.uiLabelHeader.Text = "Simple Cable Label";
            // 
            // uilblLabelName
            // 
            this.uilblLabelName.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
            this.uilblLabelName.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 13, 51, 0, 0, 72, 15);
            this.uilblLabelName.Name = "uilblLabelName";
            this.uilblLabelName.TabIndex = 1;
            this.uilblLabelName.Text = "Label Name";
            // 
            // uitxtboxLabelName
            // 
            this.uitxtboxLabelName.AcceptsReturn = false;
            this.uitxtboxLabelName.DefaultTextFont = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Italic);
            this.uitxtboxLabelName.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 11, 75, 0, 0, 249, 48);
            this.uitxtboxLabelName.Name = "uitxtboxLabelName";
            this.uitxtboxLabelName.ReadOnly = true;
            this.uitxtboxLabelName.ScrollBarsVisibility = System.Windows.Forms.ScrollBars.None;
            this.uitxtboxLabelName.TabIndex = 1;
            this.uitxtboxLabelName.Text = "A";
            this.uitxtboxLabelName.WordWrap = false;
            // 
            // uilblStartValue
            // 
            this.uilblStartValue.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
            this.uilblStartValue.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 13, 150, 0, 0, 66, 15);
            this.uilblStartValue.Name = "uilblStartValue";
            this.uilblStartValue.TabIndex = 2;
            this.uilblStartValue.Text = "Start Value";
            // 
            // uilblEndVal
            // 
            this.uilblEndVal.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular);
            this.uilblEndVal.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 13, 248, 0, 0, 62, 15);
            this.uilblEndVal.Name = "uilblEndVal";
            this.uilblEndVal.TabIndex = 3;
            this.uilblEndVal.Text = "End Value";
            this.uilblEndVal.Visible = false;
            // 
            // uitxtboxEndVal
            // 
            this.uitxtboxEndVal.DefaultTextFont = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Italic);
            this.uitxtboxEndVal.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 11, 270, 0, 0, 137, 48);
            this.uitxtboxEndVal.Name = "uitxtboxEndVal";
            this.uitxtboxEndVal.ReadOnly = true;
            this.uitxtboxEndVal.TabIndex = 4;
            this.uitxtboxEndVal.Text = "9999";
            this.uitxtboxEndVal.Visible = false;
            // 
            // uitxtboxStartVal
            // 
            this.uitxtboxStartVal.DefaultTextFont = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Italic);
            this.uitxtboxStartVal.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 11, 174, 0, 0, 137, 48);
            this.uitxtboxStartVal.Name = "uitxtboxStartVal";
            this.uitxtboxStartVal.ReadOnly = true;
            this.uitxtboxStartVal.TabIndex = 5;
            this.uitxtboxStartVal.Text = "1";
            // 
            // LabelSourceSimpleLabel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "LabelSourceSimpleLabel";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);
        }
    }
}
