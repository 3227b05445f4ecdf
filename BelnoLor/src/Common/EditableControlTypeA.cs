/*
 * A three-field editor (name, address and note text boxes above a footer of back, middle and
 * confirm buttons) whose behaviour comes from a strategy object picked in resetControl. Clicking a
 * text box asks the strategy for keyboard input seeded with the box's current text and, if
 * accepted, writes the trimmed result back. Confirm checks the top field, hands all three texts to
 * the strategy, then clears the fields and drops the strategy. resetControl has to run before any
 * text box click or confirm, because those handlers call straight into mStrategyUsed.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Renvaren.UICharts;

using BelnoLor.Skins;
using Sigma.Model;
using Sigma.Model.Localization;
using Sigma.Model.Interfaces;
using Sigma.Model.Utilities;


namespace BelnoLor.Common
{
    public partial class EditableControlTypeA : CommonView, IChangeThemeDynamic
    {
        #region Members
        /// <summary>
        /// Null until resetControl assigns one, and set back to null by CleanUp after a confirm
        /// that passes validation.
        /// </summary>
        private StrategyEditableControlTypeA mStrategyUsed = null;
        #endregion

        public EditableControlTypeA()
            : base()
        {
            // Must come first: theming and event wiring below use the elements that
            // InitializeComponent creates.
            InitializeComponent();
            initThemesLocal();
            initEvents();
        }

        #region Theme methods
        /// <summary>
        /// uiButton2 is themed like the other footer buttons but gets no image here and no click
        /// handler in initEvents.
        /// </summary>
        public void initThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(this.uiElementPanelControl);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonBack);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButton2);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonConfirm);
            ThemeManager.applyUIPanelTheme(this.uiPanelSiteAddress);
            ThemeManager.applyUIPanelTheme(this.uiPanelSitename);
            ThemeManager.applyUIPanelTheme(this.uiPanelSiteNote);
            this.uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(
                AbstractSkinTemplate.FooterButtonImgIDX.Back);
            this.uiButtonConfirm.Image = ThemeManager.GetImageFromFooterButtonImgList(
                AbstractSkinTemplate.FooterButtonImgIDX.Okay);
        }

        public void initEvents()
        {
            this.uiButtonBack.Click += new UIMouseEventHandler(uiButtonBack_Click);
            this.uiButtonConfirm.Click += new UIMouseEventHandler(uiButtonConfirm_Click);
            this.uiTextBox1.Click += new UIMouseEventHandler(uiTextBox1_Click);
            this.uiTextBox2.Click += new UIMouseEventHandler(uiTextBox2_Click);
            this.uiTextBox3.Click += new UIMouseEventHandler(uiTextBox3_Click);
        }

        /// <summary>
        /// Unlike the top box, the note box has no ReadOnly check and no character filtering before
        /// its text is replaced.
        /// </summary>
        private void uiTextBox3_Click(object sender, UIMouseEventArgs e)
        {
            UITextBox t = this.uiTextBox3;
            KeyboardInputOutputData key = this.mStrategyUsed.GetStringFromKeyboard(
                KeyboardIdxEditableControlType.SiteBottom, t.Text);
            ProcessKeyboardInputAndLabel(key,t);
        }

        private void uiTextBox2_Click(object sender, UIMouseEventArgs e)
        {
            UITextBox t = this.uiTextBox2;
            KeyboardInputOutputData key = this.mStrategyUsed.GetStringFromKeyboard(
                KeyboardIdxEditableControlType.SiteMiddle, t.Text);
            ProcessKeyboardInputAndLabel(key, t);
        }

        /// <summary>
        /// The top box is skipped entirely while ReadOnly (see SetTopTextBoxReadonlyStatus), and
        /// only accepted input is filtered for invalid file-name characters.
        /// </summary>
        private void uiTextBox1_Click(object sender, UIMouseEventArgs e)
        {
            UITextBox t = this.uiTextBox1;
            if (!t.ReadOnly)
            {
                KeyboardInputOutputData key = this.mStrategyUsed.GetStringFromKeyboard(
                    KeyboardIdxEditableControlType.SiteTop, t.Text);
                // Rejected input returns here without the Enabled refresh that
                // ProcessKeyboardInputAndLabel would otherwise perform.
                if (key.IsDataAccepted)
                {
                    key.DataStringTrimmed = FileHelper.RemoveInvalidCharsFromFileName(
                        key.DataStringTrimmed);
                    ProcessKeyboardInputAndLabel(key, t);
                }
            }
        }

        private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            mAbstractActionController.ModelMediatorFacade.StateMachineController.BackPrevUIState();
        }

        private void uiButtonConfirm_Click(object sender, UIMouseEventArgs e)
        {
            // The emptiness test uses the trimmed name, but the file-name check and ConfirmEntry
            // get the untrimmed uiTextBox1.Text.
            if (StringHelper.SafeTrimmer(uiTextBox1.Text) != string.Empty)
            {
                bool isvalid = FileHelper.Isvalidfilename(uiTextBox1.Text);
                if (isvalid)
                {
                    // The modal wait message stays up across ConfirmEntry and CleanUp and is
                    // closed only afterwards.
                    mAbstractActionController.SigmaMessageBox.ShowModalMode(
                        mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(
                        LanguageKey.PleaseWaitDB));
                    // The array order (name, address, note) matches the order SetTextNames and
                    // SetLabelNames use.
                    this.mStrategyUsed.ConfirmEntry(new string[] { this.uiTextBox1.Text, this.uiTextBox2.Text, 
                                                                   this.uiTextBox3.Text });
                    CleanUp();
                    mAbstractActionController.SigmaMessageBox.CloseAsync();
                }
                else
                {
                     mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(
                         mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(
                           LanguageKey.WARNINGINVALIDFILEPATH));                    
                }
            }
            else
            {
                 mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(
                     mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(
                       LanguageKey.WARNINGSITENAMEISEMPTY));               
            }
        }

        /// <summary>
        /// After this runs, editing again requires a new resetControl call to supply a strategy.
        /// </summary>
        private void CleanUp()
        {
            this.uiTextBox1.Text = string.Empty;
            this.uiTextBox2.Text = string.Empty;
            this.uiTextBox3.Text = string.Empty;
            this.mStrategyUsed = null;
        }

        /// <summary>
        /// The text is replaced only when the input is accepted, but the Enabled toggle runs in
        /// both cases.
        /// </summary>
        private void ProcessKeyboardInputAndLabel(KeyboardInputOutputData k, UITextBox lbl)
        {
            if (k.IsDataAccepted)
            {
                lbl.Text = k.DataStringTrimmed;
            }
            // Toggling Enabled forces the text box to refresh.
            lbl.Enabled=false;
            lbl.Enabled = true;         
        }

        public void resetControl(EditableControlTypeEnum e)
        {
            // ChangeEditableControlTypeA receives this view and the controller before any strategy
            // is chosen.
            StrategyEditableControlTypeA.ChangeEditableControlTypeA(this,mAbstractActionController);
            this.mStrategyUsed = null;
            // Only SiteCreate and SiteEdit assign a strategy; InitControl is then called on
            // whichever one was assigned.
            if (e.Equals(EditableControlTypeEnum.SiteCreate)){
                this.mStrategyUsed = new SiteCreateNewEdControl(); 
            }
            if (e.Equals(EditableControlTypeEnum.SiteEdit))
            {
                this.mStrategyUsed = new SiteEditEdControl();
            }
            this.mStrategyUsed.InitControl();
        }

        /// <summary>
        /// Arguments map top to bottom: first label, middle label, bottom label.
        /// </summary>
        public void SetLabelNames(string nameLabel, string addressLabel,string noteLabel)
        {
            this.uiLbl1.Text = nameLabel;
            this.uiLbl2.Text = addressLabel;
            this.uiLbl3.Text = noteLabel;
        }

        public void SetTextNames(string name, string address, string note)
        {
            this.uiTextBox1.Text = name;
            this.uiTextBox2.Text = address;
            this.uiTextBox3.Text = note;
        }
        /// <summary>
        /// Only the top box is toggled; the middle and bottom boxes stay as set in
        /// InitializeComponent.
        /// </summary>
        public void SetTopTextBoxReadonlyStatus(Boolean isreadonly)
        {
            this.uiTextBox1.ReadOnly = isreadonly;
        }
        #endregion

        /// <summary>
        /// Reapplies the header label theme and the text box theme to the three fields.
        /// </summary>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
              ThemeManager.applyUILabelHeaderTheme(this.uiLbl2);
              ThemeManager.applyUILabelHeaderTheme(this.uiLbl1);
              ThemeManager.applyUILabelHeaderTheme(this.uiLbl3);
              ThemeManager.applyUITextBoxTheme(this.uiTextBox1); 
              ThemeManager.applyUITextBoxTheme(this.uiTextBox2);
              ThemeManager.applyUITextBoxTheme(this.uiTextBox3);
           
        }


    }
}
