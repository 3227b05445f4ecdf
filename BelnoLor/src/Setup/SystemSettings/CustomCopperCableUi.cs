/*
 * Defines a custom copper cable. The user enters a name and an NVP value through on-screen
 * keyboards, picks pairs with four check boxes, and chooses a construction type and a performance
 * grade from combo boxes filled by CustomCopperUiDictionary. The constructor builds the layout,
 * applies theme styling, wires the handlers and then replaces the combo box lists. SetupBeforeShow
 * seeds the NVP box from the current test settings, and ChangeFontAndDisplayText relabels controls
 * for the active language. Confirm runs its checks in order, stops at the first failure with a
 * message, and otherwise hands a filled CableDbData to the custom cable manager before returning
 * to the previous UI state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Renvaren.Controls.SmartGrid;
using Renvaren.Controls.OutlookControls;
using Sigma.Model.CustomUnits;
using BelnoLor;
using BelnoLor.Common;
using Sigma.Model.Localization;
using Sigma.Model.Data;
using BelnoLor.Skins;
using Sigma.Model.Interfaces;
using Sigma.Model.Utilities;
using Renvaren.Controls;

namespace BelnoLor.Setup.SystemSettings
{
    public partial class CustomCopperCableUi : CommonView, IChangeThemeDynamic, IViewCommonSetupBeforeShow
    {
        public CustomCopperCableUi()
        {
            // InitializeComponent must run first, because the theme and event calls below
            // dereference the controls it creates.
            InitializeComponent();
            initThemesLocal();
            initEvents();
            // ---- Customized by User ----
            uiComboBoxPerformanceGrade.StringData = CustomCopperUiDictionary.getPerformanceGradeList();
            // These assignments overwrite the placeholder lists set in the designer, so the combo
            // boxes offer the dictionary's entries instead.
            uiComboBoxConstructionType.StringData = CustomCopperUiDictionary.getCableTypeList();
        }

        #region *** Skin Methods ***
        /// <summary>
        /// Styles the background, footer buttons, panel, two labels, the combo boxes and the text
        /// boxes, then loads the Back and Okay images. The remaining labels and the check boxes are
        /// styled in ChangeFontAndDisplayText.
        /// </summary>
        public void initThemesLocal()
        {
            // Background
            ThemeManager.applyUIElementControlTheme(uiElementPanelControl);
            // Footer Button
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonBack);
            ThemeManager.applyUIButtonThemeFooterButton(uiButton2);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonConfirm);

            ThemeManager.applyUIPanelTheme(uiPanelCustomCable);
            ThemeManager.applyUILabelRegularTheme(uiLabelPairCountTitle);
            ThemeManager.applyUILabelRegularTheme(uiLabelNVPTitle);
            // ---- Customized by User ----
            ThemeManager.applyUILinkLabelRegularTheme(uiLinkLabelLearnNVP);
            ThemeManager.applyUIComboBoxTheme(uiComboBoxPerformanceGrade);
            ThemeManager.applyUIComboBoxTheme(uiComboBoxConstructionType);
            // TextBox
            ThemeManager.applyUITextBoxTheme(uiTextBoxName);
            ThemeManager.applyUITextBoxTheme(uiTextBoxNVP);
            // Footer Button
            uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
            uiButtonConfirm.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Okay);
        }
        #endregion
        #region *** Initial UI Actions ***
        public void initEvents()
        {
            // Footer Button Clicked
            uiButtonBack.Click += new Renvaren.UIElements.UIMouseEventHandler(uiButtonBack_Click);
            uiButtonConfirm.Click += new Renvaren.UIElements.UIMouseEventHandler(uiButtonConfirm_Click);

            // ---- Customized by User ----
            uiLinkLabelLearnNVP.Click += new Renvaren.UIElements.UIMouseEventHandler(uiLinkLabelLearnNVP_Click);
            uiTextBoxName.Click += new Renvaren.UIElements.UIMouseEventHandler(uiTextBoxName_Click);
            uiTextBoxNVP.Click += new Renvaren.UIElements.UIMouseEventHandler(uiTextBoxNVP_Click);
            // All four pair check boxes share one handler, so the at-least-one rule is applied the
            // same way whichever box changes.
            uiCheckBoxPair12.CheckedChanged += uiCheckBoxPair_CheckedChanged;
            uiCheckBoxPair36.CheckedChanged += uiCheckBoxPair_CheckedChanged;
            uiCheckBoxPair45.CheckedChanged += uiCheckBoxPair_CheckedChanged;
            uiCheckBoxPair78.CheckedChanged += uiCheckBoxPair_CheckedChanged;
        }
        #endregion
        #region *** Event Methods ***

        void uiCheckBoxPair_CheckedChanged(object sender, EventArgs e)
        {
            // Ini tujuan biar minimum 1 pair harus terpilih
            // tidak boleh 0 pair

            Renvaren.UIElements.UICheckBox ins = (Renvaren.UIElements.UICheckBox)sender;

            // Reads all four boxes after the change. The sender is flipped back only when every
            // box is now clear. For example, with just Pair 36 checked, unchecking it makes all
            // four false, and Pair 36 is set checked again.
            if (!this.uiCheckBoxPair12.Checked && !this.uiCheckBoxPair36.Checked && !this.uiCheckBoxPair45.Checked && !this.uiCheckBoxPair78.Checked)
            {
                // If this assignment raises CheckedChanged again, the box is already checked by
                // then, so the condition fails and no further flip happens.
                ins.Checked = !ins.Checked;
            }
        }

        void uiButtonBack_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            // Leaves without building or saving a cable record.
            mIStateMachineController.BackPrevUIState();
        }

        void uiButtonConfirm_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            float inValueNVP;
            // The parse runs before any other check, so a non-numeric NVP is reported even when
            // the name is also empty.
            bool isSuccess = TryParserUtility.TryParse<float>(uiTextBoxNVP.Text, out inValueNVP);
            if (!isSuccess)
            {
                mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.DialogueFillInAllFieldsBeforeClickingOkay));
                return; // nilai NVP salah inputnya
            }

            CableDbData cableDbData = CableDbData.GetContainer();

            cableDbData.Manufacturer = "Custom Cable";

            // SafeTrimmer strips surrounding whitespace, so a name made only of spaces becomes
            // empty and is rejected below.
            string cableName = StringHelper.SafeTrimmer(uiTextBoxName.Text);
            if (cableName == string.Empty)
            {
                mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.CableNameIncomplete));
                return;
            }
            // A non-null result means the manager already holds a cable under this name, and
            // saving stops here.
            CableDbData cust = mAbstractActionController.ModelMediatorFacade.CustomCopperCableManager.GetElementFromList(uiTextBoxName.Text);
            if (cust != null)
            {
                mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.CableNameAlreadyExist));
                return;
            }
            const float NVP_LIMIT_MAX = 100;
            const float NVP_LIMIT_MIN = 10;
            // Written as a negated less-than so that NaN, for which every comparison is false, is
            // also rejected here. The accepted range is 10 up to but not including 100: for
            // example, 100 fails this check, 9.5 fails the next one, and 59 passes both.
            if (!(inValueNVP < NVP_LIMIT_MAX))
            {
                mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.CableNVPNotInRange));
                return; // nilai inputan NVP diluar range
            }
            if (inValueNVP < NVP_LIMIT_MIN)
            {
                mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.CableNVPBelowOne));
                return; // nilai inputan NVP diluar range
            }

            cableDbData.Name = StringHelper.SafeTrimmer(uiTextBoxName.Text);
            // The pair string is built from the four check box states, and numPairs is then
            // counted from that same string, so the two fields agree.
            cableDbData.PairComb = CopperUtilities.GetPairCombinationString(
                uiCheckBoxPair12.Checked,
                uiCheckBoxPair36.Checked,
                uiCheckBoxPair45.Checked,
                uiCheckBoxPair78.Checked
                );
            cableDbData.numPairs = CopperUtilities.PairCombinationCounter(cableDbData.PairComb);
            // Every custom cable gets the fixed impedance of 50.
            cableDbData.impedance = 50;
            cableDbData.NVP = inValueNVP;
            // Each combo box selection is turned back into its model value through the same
            // dictionary that supplied the list strings in the constructor.
            cableDbData.CableType = CustomCopperUiDictionary.getCableConnectorTypeFromString(uiComboBoxConstructionType.SelectedItem.ToString());
            cableDbData.PerformanceGrade = CustomCopperUiDictionary.getTestLimitGradeFromString(uiComboBoxPerformanceGrade.SelectedItem.ToString());

            // Reached only when every check above has passed. The record is stored first, and only
            // then does the view return to the previous state.
            mAbstractActionController.ModelMediatorFacade.CustomCopperCableManager.AddDataToListThenVerifyAndPushToFile(cableDbData, false);

            mIStateMachineController.BackPrevUIState();
        }

        void uiLinkLabelLearnNVP_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.DialogCallLOD));
            // The notice is shown first, and after it is dismissed the state machine moves to the
            // NVP learning state.
            mIStateMachineController.SetCurrentState(UIStates.Tools_Learn_NVP);
        }

        void uiTextBoxName_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            KeyboardInputOutputData retValue = mAbstractActionController.ViewKeyboardInputBox.ShowMultilineKeyboard(
                mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.CableNameIncomplete),
                "", false, KeyboardMode.Full, 40);
            // Cancelling the keyboard leaves the existing name untouched. Accepted text is stored
            // already trimmed.
            if (retValue.IsDataAccepted)
            {
                uiTextBoxName.Text = retValue.DataStringTrimmed;
            }
        }

        void uiTextBoxNVP_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            KeyboardInputOutputData retValue = mAbstractActionController.ViewKeyboardInputBox.ShowMultilineKeyboard(
                mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.CableNVPValue),
                " ", false, KeyboardMode.Numeric);
            // The NVP box changes only when the keyboard returns a parsed number. Otherwise the
            // previous text stays, so Confirm still has that value to parse.
            if (retValue.parsedNumericData != null)
            {
                // Uses the default ToString format, unlike SetupBeforeShow, which formats with one
                // decimal place.
                uiTextBoxNVP.Text = retValue.parsedNumericData.Value.ToString();
            }
        }
        #endregion
        #region *** Methods ***

        /// <summary>
        /// Applies the remaining label and check box styles, then sets the title, the name label,
        /// the pair captions and the section labels from the language manager.
        /// </summary>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            // label Header
            ThemeManager.applyUILabelHeaderTheme(uiLabelCustomCableTitle);
            ThemeManager.applyUILabelRegularTheme(uiLabelNameTitle);
            ThemeManager.applyUICheckBoxTheme(uiCheckBoxPair12);
            ThemeManager.applyUICheckBoxTheme(uiCheckBoxPair36);
            ThemeManager.applyUICheckBoxTheme(uiCheckBoxPair45);
            ThemeManager.applyUICheckBoxTheme(uiCheckBoxPair78);
            ThemeManager.applyUILabelRegularTheme(uiLabelConstructionTypeTitle);
            ThemeManager.applyUILabelRegularTheme(uiLabelPerformanceGradeTitle);
            ThemeManager.applyUILabelRegularTheme(uiLabelPairCountTitle);
            
            this.uiLabelCustomCableTitle.Text = langMgr.GetString(LanguageKey.TestSettingsCableCustomizeTitle);
            this.uiLabelNameTitle.Text = langMgr.GetString(LanguageKey.Name);
            // Each pair caption is this localized prefix followed by the pair digits, for example
            // the prefix plus " 12".
            string strBel = langMgr.GetString(LanguageKey.Bel);
            this.uiCheckBoxPair12.Text = strBel + " 12";
            this.uiCheckBoxPair36.Text = strBel + " 36";
            this.uiCheckBoxPair45.Text = strBel + " 45";
            this.uiCheckBoxPair78.Text = strBel + " 78";
            this.uiLabelConstructionTypeTitle.Text = langMgr.GetString(LanguageKey.TestSettingsCableCustomizeConstructionType);
            this.uiLabelPerformanceGradeTitle.Text = langMgr.GetString(LanguageKey.TestSettingsCableCustomizePerformanceGrade);
            this.uiLabelPairCountTitle.Text = langMgr.GetString(LanguageKey.PairCount);
        }

        public void SetupBeforeShow()
        {
            ConsolidatedSettings td = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();

            // Seeds the NVP box from the cable currently held in the test settings with one
            // decimal place, for example 59 becomes "59.0" under a culture that uses a dot
            // separator.
            uiTextBoxNVP.Text = td.TestSettingsCu.cableDbData.NVP.ToString("F1");
        }
        #endregion
    }
}
