/*
 * Shows a form for defining a custom fiber cable and saves it as a new cable entry. The user gives
 * a name, a single- or multi-mode type, a modal bandwidth, a performance grade and a refractive
 * index. On Confirm the entry is checked, then handed to the custom fiber cable manager, and the
 * view returns to the previous UI state. The constructor's order matters: designer setup, then
 * theming, then event wiring, then loading the picker lists. After that, the radio handler keeps
 * the pickers in step with the chosen cable type.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Renvaren.UIElements;
using Sigma.Model.Data;
using Sigma.Model.Utilities;
using Sigma.Model.Localization;
using BelnoLor.Common;
using BelnoLor.Skins;
using Renvaren.UIElements.Controls;
using Sigma.Model.Interfaces;

namespace BelnoLor.Setup.SystemSettings
{
    public partial class CustomFiberCableUi : CommonView, IChangeThemeDynamic
    {
        /// <summary>
        /// Every later step touches controls, so InitializeComponent must run first. The bandwidth
        /// list from the dictionary replaces the designer's four strings. The final handler call
        /// brings the pickers into line with the designer default, where Single Mode is checked:
        /// the bandwidth picker is disabled and the grade list holds single-mode grades.
        /// </summary>
        public CustomFiberCableUi()
        {
            InitializeComponent();
            initThemesLocal();
            initEvents();
            uiRollerPickerModalBandwidth.StringData = CustomFiberUiDictionary.getModalBandWidthList();
            uiRadioButton_Click(null, EventArgs.Empty);
        }

        public void initThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(this.uiElementPanelControl);

            ThemeManager.applyUIButtonThemeFooterButton(uiButtonBack);
            ThemeManager.applyUIButtonThemeFooterButton(uiButton2);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonConfirm);

            ThemeManager.applyUIPanelTheme(uiPanelCustomCable);
            ThemeManager.applyUILabelHeaderTheme(uiLabelCustomCableTitle);

            ThemeManager.applyUILabelRegularTheme(uiLabelNameTitle);
            ThemeManager.applyUILabelRegularTheme(uiLabelCableTypeTitle);
            ThemeManager.applyUILabelRegularTheme(uiLabelModalBandwidthTitle);
            ThemeManager.applyUILabelRegularTheme(uiLabelPerformanceGradeTitle);
            ThemeManager.applyUILabelRegularTheme(uiLabelRefractiveIndexTitle);

            ThemeManager.applyUIRadioButtonTheme(uiRadioButtonMultiMode);
            ThemeManager.applyUIRadioButtonTheme(uiRadioButtonSingleMode);

            ThemeManager.applyUIRollerPickerTheme(uiRollerPickerModalBandwidth);
            ThemeManager.applyUIRollerPickerTheme(uiRollerPickerPerformanceGrade);

            ThemeManager.applyUITextBoxTheme(uiTextBoxName);
            ThemeManager.applyUITextBoxTheme(uiTextBoxRefractiveIndex);

            // Only the Back and Confirm footer buttons get images; uiButton2 is themed but shows
            // none.
            uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
            uiButtonConfirm.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Okay);
        }

        public void initEvents()
        {
            uiButtonBack.Click += new UIMouseEventHandler(uiButtonBack_Click);
            uiButtonConfirm.Click += new UIMouseEventHandler(uiButtonConfirm_Click);

            uiTextBoxName.Click += new UIMouseEventHandler(uiTextBoxName_Click);
            // The refractive index box is wired to the handler named uiTextBoxNVP_Click.
            uiTextBoxRefractiveIndex.Click += new UIMouseEventHandler(uiTextBoxNVP_Click);

            uiRadioButtonSingleMode.CheckedChanged += new System.EventHandler(uiRadioButton_Click);
            uiRadioButtonMultiMode.CheckedChanged += new System.EventHandler(uiRadioButton_Click);
        }

        /// <summary>
        /// The handler ignores sender and reads only the radio states, so the constructor can call
        /// it with null. For example, checking Multi Mode enables the bandwidth picker and loads
        /// the multi-mode grade list.
        /// </summary>
        void uiRadioButton_Click(object sender, System.EventArgs e)
        {
            uiRollerPickerModalBandwidth.Enabled = uiRadioButtonMultiMode.Checked;

            // If neither radio is checked, the grade list keeps whatever data it last had.
            if (uiRadioButtonSingleMode.Checked)
            {
                uiRollerPickerPerformanceGrade.StringData = CustomFiberUiDictionary.getFiberCableGradeTypeList(SYNELOR_ProbeType.PROBE_FIBER_SM);
            }
            else if (uiRadioButtonMultiMode.Checked)
            {
                uiRollerPickerPerformanceGrade.StringData = CustomFiberUiDictionary.getFiberCableGradeTypeList(SYNELOR_ProbeType.PROBE_FIBER_MM);
            }
        }

        void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            mIStateMachineController.BackPrevUIState();
        }

        /// <summary>
        /// Three checks run in order: an empty trimmed name, then a name already in the manager's
        /// list, then an unparsable refractive index. Each shows a localized message and leaves the
        /// view open. Only an entry that passes all three is added and navigates back.
        /// </summary>
        void uiButtonConfirm_Click(object sender, UIMouseEventArgs e)
        {
            FiberCableDbData fiberCableDbData = FiberCableDbData.GetContainer();

            // Every entry made on this form carries the same fixed manufacturer label.
            fiberCableDbData.Manufacturer = "Customized Cable";

            if (StringHelper.SafeTrimmer(uiTextBoxName.Text) == string.Empty)
            {
                mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.NameInvalid));
            }
            else
            {
                if (mAbstractActionController.ModelMediatorFacade.CustomFiberCableManager.GetElementFromList(uiTextBoxName.Text) != null)
                {
                    mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.NameDuplicate));
                }
                else
                {
                    fiberCableDbData.Name = StringHelper.SafeTrimmer(uiTextBoxName.Text);

                    // Any state other than Single Mode checked is stored as MMF.
                    fiberCableDbData.CableType = uiRadioButtonSingleMode.Checked ? FiberCableType.SMF : FiberCableType.MMF;

                    // The text box's clear button can leave it empty; an entry whose refractive
                    // index text does not parse is not saved.
                    float refractiveIndex;
                    if (!float.TryParse(uiTextBoxRefractiveIndex.Text, out refractiveIndex))
                    {
                        mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.INVALID_NUMBER_FORMAT));
                        return;
                    }
                    fiberCableDbData.RefractiveIndex = refractiveIndex;
                    // The selected grade string is mapped back to its grade value through the
                    // dictionary that supplied the list.
                    fiberCableDbData.PerformanceGrade = CustomFiberUiDictionary.getFiberCableGradeTypeFromString(uiRollerPickerPerformanceGrade.SelectedItem.ToString());

                    mAbstractActionController.ModelMediatorFacade.CustomFiberCableManager.AddDataToListThenVerifyAndPushToFile(fiberCableDbData, false);

                    mIStateMachineController.BackPrevUIState();
                }
            }
        }

        void uiTextBoxName_Click(object sender, UIMouseEventArgs e)
        {
            // The full keyboard opens with a single space as its starting text and limits input to
            // 40 characters. The name box changes only when input is accepted, and it receives the
            // trimmed string.
            int returnNameStringMaxSize = 40;
            KeyboardInputOutputData inData = mAbstractActionController.ViewKeyboardInputBox.ShowMultilineKeyboard(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.Name), " ", false, KeyboardMode.Full, returnNameStringMaxSize);
            if (inData.IsDataAccepted)
            {
                uiTextBoxName.Text = inData.DataStringTrimmed;
            }
        }

        void uiTextBoxNVP_Click(object sender, UIMouseEventArgs e)
        {
            // The numeric keyboard starts from the current text. The box is overwritten only when
            // the keyboard returns a parsed number, so a cancelled or unparsable entry leaves the
            // old value.
            KeyboardInputOutputData inData = mAbstractActionController.ViewKeyboardInputBox.ShowMultilineKeyboard(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.RefractiveIndex), uiTextBoxRefractiveIndex.Text, false, KeyboardMode.Numeric);
            if (inData.parsedNumericData != null)
            {
                uiTextBoxRefractiveIndex.Text = inData.parsedNumericData.Value.ToString();
            }
        }

        #region IChangeThemeDynamic Members

        /// <summary>
        /// On a theme or language change, only the header title is re-themed and re-localized; the
        /// other labels keep their designer text.
        /// </summary>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            ThemeManager.applyUILabelHeaderTheme(uiLabelCustomCableTitle);
            uiLabelCustomCableTitle.Text = langMgr.GetString(LanguageKey.CustomisedCableTitle);
        }
        #endregion
    }
}
