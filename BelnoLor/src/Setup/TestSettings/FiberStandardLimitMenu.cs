/*
 * Lets the user view and change a fiber test limit taken from a standard. SetupBeforeShow looks up
 * the standard's limit data and fills the header, the two cable-loss labels and the four value
 * boxes, taking the counts from the saved test settings. Tapping a box opens a numeric keyboard
 * and writes an accepted number back into it. Confirm parses all six displayed values, writes them
 * into a fetched copy of the test settings as a custom limit, applies the limit, saves to memory
 * and file, moves to the test settings menu and pushes the settings to the remote side, while Back
 * leaves without saving. The control texts are the only state carried from showing, through
 * editing, to saving.
 */
using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using Sigma.Model.Utilities;
using BelnoLor.Common;
using BelnoLor.Skins;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BelnoLor.Setup.TestSettings
{
    /// <summary>
    /// Screen for editing fiber limits based on a chosen standard. Counts and losses are entered
    /// only through the numeric keyboard, since the text boxes cannot take focus.
    /// </summary>
    public class FiberStandardLimitMenu : CommonView, IViewCommonSetupBeforeShow, IViewCommonProcessBeforeHide, IChangeThemeDynamic
    {
        /// <summary>
        /// Designer component container; Dispose releases it only when it is not null.
        /// </summary>
        private IContainer components;
        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private Renvaren.UIElements.UIGridPanel uiGridPanel;
        private Renvaren.UIElements.UIGridPanel uiGridPanelButtonFooter;
        private Renvaren.UIElements.UIButton uiButtonBack;
        private Renvaren.UIElements.UIButton uiButton2;
        private Renvaren.UIElements.UIButton uiButtonConfirm;
        private Renvaren.UIElements.UIPanel uiPanelFiberStandardLimit;
        private Renvaren.UIElements.UILabel uiLabelLimitName;
        private Renvaren.UIElements.UIGridPanel uiGridPanelLimitSetup;
        private Renvaren.UIElements.UILabel uiLabelNoOfConnectionsTitle;
        /// <summary>
        /// The two cable-loss values sit in labels rather than text boxes, so they have no click
        /// handler and cannot be edited here; Confirm still parses their text, unit suffix
        /// included, and saves it.
        /// </summary>
        private Renvaren.UIElements.UILabel uiLabelCableLossLambda1;
        private Renvaren.UIElements.UILabel uiLabelCableLossLambda2;
        private Renvaren.UIElements.UILabel uiLabelLossPerConnectionTitle;
        private Renvaren.UIElements.UILabel uiLabelNoOfSplicesTitle;
        private Renvaren.UIElements.UILabel uiLabelLossPerSpliceTitle;
        private Renvaren.UIElements.UILabel uiLabelCableLossLambda1Title;
        private Renvaren.UIElements.UILabel uiLabelCableLossLambda2Title;
        /// <summary>
        /// Each of these four boxes is filled by SetupBeforeShow and afterwards changed only by its
        /// own click handler, and Confirm reads their text back as the values to save.
        /// </summary>
        private Renvaren.UIElements.UITextBox uiTextBoxNoOfConnections;
        private Renvaren.UIElements.UITextBox uiTextBoxLossPerConnection;
        private Renvaren.UIElements.UITextBox uiTextBoxNoOfSplices;
        private Renvaren.UIElements.UITextBox uiTextBoxLossPerSplice;
        private Renvaren.UIElements.UILabel uiLabelLimitDescription;

        /// <summary>
        /// The theme is applied after the controls are built and before the handlers are attached,
        /// so every styled control exists when it is themed.
        /// </summary>
        public FiberStandardLimitMenu()
        {
            this.InitializeComponent();
            this.initThemesLocal();
            this.initEvents();
        }

        /// <summary>
        /// Styles the footer buttons, the main panel, the four value boxes and the fonts of the two
        /// cable-loss labels, and sets the Back and Confirm images; the title labels get their
        /// fonts and colors later in ChangeFontAndDisplayText.
        /// </summary>
        public void initThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(this.uiElementPanelControl);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonBack);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButton2);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonConfirm);
            ThemeManager.applyUIPanelTheme(this.uiPanelFiberStandardLimit);
            ThemeManager.applyUiLabelFontOnly(this.uiLabelCableLossLambda1, FontTypeSizeE.Pt9Bold);
            ThemeManager.applyUiLabelFontOnly(this.uiLabelCableLossLambda2, FontTypeSizeE.Pt9Bold);
            ThemeManager.applyUITextBoxTheme(this.uiTextBoxLossPerConnection);
            ThemeManager.applyUITextBoxTheme(this.uiTextBoxLossPerSplice);
            ThemeManager.applyUITextBoxTheme(this.uiTextBoxNoOfConnections);
            ThemeManager.applyUITextBoxTheme(this.uiTextBoxNoOfSplices);
            this.uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
            this.uiButtonConfirm.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Okay);
        }

        /// <summary>
        /// Handlers are added with +=, so a second call would attach each handler again and run it
        /// twice per tap; the constructor calls this once.
        /// </summary>
        public void initEvents()
        {
            this.uiButtonBack.Click += new Renvaren.UIElements.UIMouseEventHandler(this.uiButtonBack_Click);
            this.uiButtonConfirm.Click += new Renvaren.UIElements.UIMouseEventHandler(this.uiButtonConfirm_Click);
            this.uiTextBoxLossPerConnection.Click += new Renvaren.UIElements.UIMouseEventHandler(this.uiTextBoxLossPerConnection_Click);
            this.uiTextBoxLossPerSplice.Click += new Renvaren.UIElements.UIMouseEventHandler(this.uiTextBoxLossPerSplice_Click);
            this.uiTextBoxNoOfConnections.Click += new Renvaren.UIElements.UIMouseEventHandler(this.uiTextBoxNoOfConnections_Click);
            this.uiTextBoxNoOfSplices.Click += new Renvaren.UIElements.UIMouseEventHandler(this.uiTextBoxNoOfSplices_Click);
        }

        private void uiButtonBack_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            // Nothing is written back on Back; the edited text stays in the controls until
            // SetupBeforeShow refills them.
            CommonView.mIStateMachineController.BackPrevUIState();
        }

        private void uiButtonConfirm_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            // The settings are fetched before validation; on a format error they are left partly
            // unmodified in this local copy and never pushed.
            ConsolidatedSettings consolidatedSettings = CommonView.mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
            try
            {
                // Holds the outcome of the latest parse or conversion and is overwritten by each
                // step.
                bool result = false;
                // The array order is a contract with the assignments below: indexes 0-1 are the
                // per-connector and per-splice losses, 2-3 the connector and splice counts, 4-5
                // the cable losses per wavelength. Reordering either side silently stores values
                // in the wrong fields.
                string[] inputs = new string[]
                {
                    this.uiTextBoxLossPerConnection.Text, this.uiTextBoxLossPerSplice.Text, this.uiTextBoxNoOfConnections.Text, this.uiTextBoxNoOfSplices.Text, this.uiLabelCableLossLambda1.Text, this.uiLabelCableLossLambda2.Text
                };
                // The loop covers all six inputs, and values keeps the same order, so values[i] is
                // the number parsed from inputs[i].
                int count = inputs.Length;
                decimal[] values = new decimal[count];
                int index;
                decimal parsed;
                for (index = 0; index < count; index++)
                {
                    // Only the text before the first space is parsed, so a label such as "3.5
                    // dB/Km" yields 3.5; a value with no space is parsed whole.
                    result = TryParserUtility.TryParse<decimal>(StringHelper.SafeSplitter(inputs[index], new char[]
					{
						' '
					})[0], out parsed);
                    if (!result)
                    {
                        // Any unparsable field aborts the whole save before the settings object is
                        // touched, and the catch below turns this into the invalid-input message.
                        throw new FormatException();
                    }
                    values[index] = parsed;
                }
                // The index is reset so the post-increments below consume values in input order: 0
                // and 1 go to the two losses, 2 and 3 to the counts, 4 and 5 to the cable losses.
                index = 0;
                // The name comes from the header label, which SetupBeforeShow set to the
                // standard's name, and is trimmed before it is stored.
                consolidatedSettings.TestSettingsFx.fiber_limit_data.Name = StringHelper.SafeTrimmer(this.uiLabelLimitName.Text);
                // The per-connector and per-splice losses are narrowed from decimal to float, so a
                // value such as 0.3 is stored as the nearest float rather than exactly.
                consolidatedSettings.TestSettingsFx.fiber_limit_data.LossPerConnector = (float)values[index++];
                consolidatedSettings.TestSettingsFx.fiber_limit_data.LossPerSplice = (float)values[index++];
                int intValue;
                // The counts are entered as decimals, so each must convert to an int before it is
                // stored; a failed conversion is reported as invalid input like a parse failure.
                result = ConversionUtility.CastFromDecimalToInt(values[index++], out intValue);
                if (!result)
                {
                    throw new FormatException();
                }
                // The cast to byte keeps only the low eight bits, so a count of 256 is stored as 0
                // and 300 as 44.
                consolidatedSettings.TestSettingsFx.fiber_limit_data.NumConnectors = (byte)intValue;
                // The splice count gets the same int check and byte cast as the connector count.
                result = ConversionUtility.CastFromDecimalToInt(values[index++], out intValue);
                if (!result)
                {
                    throw new FormatException();
                }
                consolidatedSettings.TestSettingsFx.fiber_limit_data.NumSplices = (byte)intValue;
                // The cable losses are assigned without a cast, unlike the float casts above, and
                // come from the read-only labels, so they carry the standard's values shown there.
                consolidatedSettings.TestSettingsFx.fiber_limit_data.Loss1 = values[index++];
                consolidatedSettings.TestSettingsFx.fiber_limit_data.Loss2 = values[index++];
                // Saving from this screen always marks the limit as a custom one, with other
                // standard and cable types, even when the values match the standard shown.
                consolidatedSettings.TestSettingsFx.fiber_limit_data.StandardType = FiberStandardType.Unspecified;
                consolidatedSettings.TestSettingsFx.fiber_limit_data.CableType = FiberCableGradeType.Unspecified;
                consolidatedSettings.TestSettingsFx.IsLinkValidation = false;
                // The limit data is applied to the consolidated settings before they are pushed to
                // memory and file, so the saved copy includes whatever this call changes; it takes
                // the settings by ref and may replace the object.
                FiberLimitOpsFactory.DefaultFiberLimitOps.ChangeConsolidatedTestSettings(ref consolidatedSettings);
                // Only FormatException is caught below, so an exception from this save or the
                // calls after it leaves the handler without showing the message box.
                CommonView.mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.PushDataToMemoryAndFile(consolidatedSettings);
                // The state changes only after the save succeeds, and the remote push comes last
                // so it sends the settings just written.
                CommonView.mIStateMachineController.SetCurrentState(UIStates.Setup_Test_Settings_Menu, true);
                CommonView.mAbstractActionController.ModelMediatorFacade.PushMessageController.PushSettingsToRemote();
            }
            catch (FormatException)
            {
                // The FormatExceptions thrown above all come before the push, so on those paths
                // the stored settings stay unchanged and the screen keeps the user's entries for
                // correction and another Confirm.
                CommonView.mAbstractActionController.SigmaMessageBox.ShowMessageBox("", CommonView.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.MSG_INVALID_INPUT), MessageBoxIcon.None, MessageBoxButtons.OK);
            }
        }
        private void uiTextBoxNoOfSplices_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            // The numeric keyboard is titled with the splice-count row's localized text; when
            // parsedNumericData has no value the box is left as it was.
            KeyboardInputOutputData keyboardInputOutputData = CommonView.mAbstractActionController.ViewKeyboardInputBox.ShowMultilineKeyboard(CommonView.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.FIBER_TITLE_SPLICE_NO), "", false, KeyboardMode.Numeric);
            if (keyboardInputOutputData.parsedNumericData.HasValue)
            {
                // The keyboard result is shown as returned, so a fractional count can reach the
                // box and is then checked by the int conversion on confirm.
                this.uiTextBoxNoOfSplices.Text = keyboardInputOutputData.parsedNumericData.Value.ToString();
            }
        }

        private void uiTextBoxNoOfConnections_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            // The keyboard title uses the same language key as the connection-count row title, so
            // both read alike; unlike the loss boxes, no range check is applied here, and any
            // number is shown as returned.
            KeyboardInputOutputData keyboardInputOutputData = CommonView.mAbstractActionController.ViewKeyboardInputBox.ShowMultilineKeyboard(CommonView.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.COPPER_LIMIT_NO_OF_CON), "", false, KeyboardMode.Numeric);
            if (keyboardInputOutputData.parsedNumericData.HasValue)
            {
                this.uiTextBoxNoOfConnections.Text = keyboardInputOutputData.parsedNumericData.Value.ToString();
            }
        }

        private void uiTextBoxLossPerSplice_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            KeyboardInputOutputData keyboardInputOutputData = CommonView.mAbstractActionController.ViewKeyboardInputBox.ShowMultilineKeyboard(CommonView.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.FIBER_SPLICE_LOSS), "", false, KeyboardMode.Numeric);
            if (keyboardInputOutputData.parsedNumericData.HasValue)
            {
                decimal value = keyboardInputOutputData.parsedNumericData.Value;
                // A splice loss above 0.30 is dropped without a message and the box keeps its
                // previous value; the same holds for an empty or cancelled keyboard entry.
                if (value <= 0.30m)
                {
                    this.uiTextBoxLossPerSplice.Text = value.ToString();
                }
            }
        }

        private void uiTextBoxLossPerConnection_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            // Same keyboard pattern as the other boxes, titled with the connection-loss row's key.
            KeyboardInputOutputData keyboardInputOutputData = CommonView.mAbstractActionController.ViewKeyboardInputBox.ShowMultilineKeyboard(CommonView.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.COPPER_LIMIT_LOSS_PER_CON), "", false, KeyboardMode.Numeric);
            if (keyboardInputOutputData.parsedNumericData.HasValue)
            {
                decimal value = keyboardInputOutputData.parsedNumericData.Value;
                // A connector loss above 0.75 is dropped without a message, leaving the previous
                // value in the box. Values at or below the limit, including zero or negatives, are
                // accepted here.
                if (value <= 0.75m)
                {
                    this.uiTextBoxLossPerConnection.Text = value.ToString();
                }
            }
        }

        /// <summary>
        /// Fills the screen from the chosen standard's limit data, looked up by the temporary
        /// standard name, the probe ID and the cable's performance grade.
        /// </summary>
        public void SetupBeforeShow()
        {
            // The saved settings supply both the cable's performance grade for the lookup and the
            // connector and splice counts shown below.
            ConsolidatedSettings consolidatedSettings = CommonView.mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
            // The standard name and the parent standard used for the lookup are read from
            // FiberLimitsViewMind rather than from this screen, so the limit shown depends on what
            // that object holds when the screen opens.
            var limitStandardName = CommonView.mAbstractActionController.ModelMediatorFacade.FiberLimitsViewMind.TemporaryFiberLimitStandardNameString;
            var probeType = CommonView.mAbstractActionController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.getProbeID();
            FiberLimitData limitData = CommonView.mAbstractActionController.ModelMediatorFacade.DataParamsFacade.FiberLimitsConnectorCable.GetLimitData(CommonView.mAbstractActionController.ModelMediatorFacade.FiberLimitsViewMind.StandardLimitParent, limitStandardName, probeType, consolidatedSettings.TestSettingsFx.fiber_cable.PerformanceGrade);
            // The header label gets the standard's name here, replacing the placeholder from
            // ChangeFontAndDisplayText; Confirm later saves this text as the limit name.
            this.uiLabelLimitName.Text = limitData.Name;
            // The cable losses are shown as read-only labels with a " dB/Km" suffix; the confirm
            // handler depends on the space before the unit to parse them back.
            this.uiLabelCableLossLambda1.Text = string.Format("{0} dB/Km", limitData.Loss1);
            this.uiLabelCableLossLambda2.Text = string.Format("{0} dB/Km", limitData.Loss2);
            // The counts come from the saved test settings, while the per-connector and per-splice
            // losses come from the standard, so reopening the screen replaces earlier custom
            // losses with the standard's values.
            this.uiTextBoxNoOfConnections.Text = consolidatedSettings.TestSettingsFx.fiber_limit_data.NumConnectors.ToString();
            this.uiTextBoxNoOfSplices.Text = consolidatedSettings.TestSettingsFx.fiber_limit_data.NumSplices.ToString();
            this.uiTextBoxLossPerConnection.Text = limitData.LossPerConnector.ToString();
            this.uiTextBoxLossPerSplice.Text = limitData.LossPerSplice.ToString();
            // The format puts the localized title first and the wavelength second, giving for
            // example "Cable Loss (850nm)".
            this.uiLabelCableLossLambda1Title.Text = string.Format("{1} ({0}nm)", limitData.WaveLength1, CommonView.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.FIBER_CABLE_LOSS));
            this.uiLabelCableLossLambda2Title.Text = string.Format("{1} ({0}nm)", limitData.WaveLength2, CommonView.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.FIBER_CABLE_LOSS));
        }
        /// <summary>
        /// Hiding stores nothing; only Confirm writes the settings.
        /// </summary>
        public void ProcessBeforeHide()
        {
        }

        /// <summary>
        /// Applies theme fonts and localized titles. The limit name set here is a fixed placeholder
        /// that SetupBeforeShow overwrites with the standard's name.
        /// </summary>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            // All seven title and description labels share the same bold font and the theme's
            // current text color, read once here.
            Color textColor = ThemeManager.getTextColor();
            ThemeManager.applyUILabelRegularTheme(this.uiLabelLimitDescription, FontTypeSizeE.Pt9Bold, textColor);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelNoOfConnectionsTitle, FontTypeSizeE.Pt9Bold, textColor);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelLossPerConnectionTitle, FontTypeSizeE.Pt9Bold, textColor);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelNoOfSplicesTitle, FontTypeSizeE.Pt9Bold, textColor);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelLossPerSpliceTitle, FontTypeSizeE.Pt9Bold, textColor);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelCableLossLambda1Title, FontTypeSizeE.Pt9Bold, textColor);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelCableLossLambda2Title, FontTypeSizeE.Pt9Bold, textColor);
            // The header label gets the header theme instead of the regular label style used for
            // the rows.
            ThemeManager.applyUILabelHeaderTheme(this.uiLabelLimitName);
            this.uiLabelLimitName.Text = "TIA-568.3";
            // Only the description and the four fixed row titles are localized here; the two
            // cable-loss titles embed wavelengths from the limit data and are built in
            // SetupBeforeShow.
            this.uiLabelLimitDescription.Text = langMgr.GetString(LanguageKey.COPPER_LIMIT_PARAMETER);
            this.uiLabelNoOfConnectionsTitle.Text = langMgr.GetString(LanguageKey.COPPER_LIMIT_NO_OF_CON);
            this.uiLabelLossPerConnectionTitle.Text = langMgr.GetString(LanguageKey.COPPER_LIMIT_LOSS_PER_CON);
            this.uiLabelNoOfSplicesTitle.Text = langMgr.GetString(LanguageKey.FIBER_TITLE_SPLICE_NO);
            this.uiLabelLossPerSpliceTitle.Text = langMgr.GetString(LanguageKey.FIBER_SPLICE_LOSS);
        }

        /// <summary>
        /// Disposes the designer component container only when disposing from code, then lets the
        /// base class release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the layout: a root grid with a stretching content row above a 60-pixel footer
        /// row, the footer split into three equal columns for Back, the middle button and Confirm.
        /// The limit grid has six equal rows and two columns, titles on the left and values in a
        /// 70-pixel right column, with the four boxes in rows 0 to 3 and the cable-loss labels in
        /// rows 4 and 5. The texts set here are defaults that SetupBeforeShow and
        /// ChangeFontAndDisplayText overwrite.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FiberStandardLimitMenu));
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
            this.uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
            this.uiButtonBack = new Renvaren.UIElements.UIButton();
            this.uiButton2 = new Renvaren.UIElements.UIButton();
            this.uiButtonConfirm = new Renvaren.UIElements.UIButton();
            this.uiPanelFiberStandardLimit = new Renvaren.UIElements.UIPanel();
            this.uiLabelLimitName = new Renvaren.UIElements.UILabel();
            this.uiGridPanelLimitSetup = new Renvaren.UIElements.UIGridPanel();
            this.uiLabelNoOfConnectionsTitle = new Renvaren.UIElements.UILabel();
            this.uiLabelCableLossLambda1 = new Renvaren.UIElements.UILabel();
            this.uiLabelCableLossLambda2 = new Renvaren.UIElements.UILabel();
            this.uiLabelLossPerConnectionTitle = new Renvaren.UIElements.UILabel();
            this.uiLabelNoOfSplicesTitle = new Renvaren.UIElements.UILabel();
            this.uiLabelLossPerSpliceTitle = new Renvaren.UIElements.UILabel();
            this.uiLabelCableLossLambda1Title = new Renvaren.UIElements.UILabel();
            this.uiLabelCableLossLambda2Title = new Renvaren.UIElements.UILabel();
            this.uiTextBoxNoOfConnections = new Renvaren.UIElements.UITextBox();
            this.uiTextBoxLossPerConnection = new Renvaren.UIElements.UITextBox();
            this.uiTextBoxNoOfSplices = new Renvaren.UIElements.UITextBox();
            this.uiTextBoxLossPerSplice = new Renvaren.UIElements.UITextBox();
            this.uiLabelLimitDescription = new Renvaren.UIElements.UILabel();
            this.uiElementPanelControl.SuspendElementLayout();
            base.SuspendLayout();
            this.uiElementPanelControl.BackColor = Color.DimGray;
            this.uiElementPanelControl.Children.Add(this.uiGridPanel);
            this.uiElementPanelControl.Dock = DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new Size(272, 450);
            this.uiGridPanel.Children.Add(this.uiGridPanelButtonFooter, 0, 1);
            this.uiGridPanel.Children.Add(this.uiPanelFiberStandardLimit, 0, 0);
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100.0, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100.0, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60.0, Renvaren.UIElements.GridLineValueType.Absolute, true));
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButton2, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonConfirm, 2, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100.0, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100.0, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100.0, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100.0, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiButtonBack.BorderColor = Color.DarkSlateGray;
            this.uiButtonBack.ImageTransparentColor = Color.Black;
            this.uiButtonBack.IsFocusable = false;
            this.uiButtonBack.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonBack.Name = "uiButtonBack";
            this.uiButtonBack.PressedBackground.BackColor = Color.Transparent;
            this.uiButtonBack.TabIndex = 3;
            this.uiButton2.BorderColor = Color.DarkSlateGray;
            this.uiButton2.IsFocusable = false;
            this.uiButton2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButton2.Name = "uiButton2";
            this.uiButton2.PressedBackground.BackColor = Color.Transparent;
            this.uiButton2.TabIndex = 1;
            this.uiButtonConfirm.BorderColor = Color.DarkSlateGray;
            this.uiButtonConfirm.ImageTransparentColor = Color.Black;
            this.uiButtonConfirm.IsFocusable = false;
            this.uiButtonConfirm.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonConfirm.Name = "uiButtonConfirm";
            this.uiButtonConfirm.PressedBackground.BackColor = Color.Transparent;
            this.uiButtonConfirm.TabIndex = 2;
            this.uiPanelFiberStandardLimit.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.None;
            this.uiPanelFiberStandardLimit.BorderColor = Color.Silver;
            this.uiPanelFiberStandardLimit.BorderThickness = 2;
            this.uiPanelFiberStandardLimit.Children.Add(this.uiLabelLimitName);
            this.uiPanelFiberStandardLimit.Children.Add(this.uiGridPanelLimitSetup);
            this.uiPanelFiberStandardLimit.Children.Add(this.uiLabelLimitDescription);
            this.uiPanelFiberStandardLimit.EnableScroll = false;
            this.uiPanelFiberStandardLimit.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiPanelFiberStandardLimit.Name = "uiPanelFiberStandardLimit";
            this.uiPanelFiberStandardLimit.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanelFiberStandardLimit.RoundedCornerRadius = 10;
            this.uiPanelFiberStandardLimit.TabIndex = 1;
            this.uiLabelLimitName.Font = new Font("Verdana", 12f, FontStyle.Bold);
            this.uiLabelLimitName.ForeColor = Color.Cyan;
            this.uiLabelLimitName.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 9, 0, 0, 38, 20);
            this.uiLabelLimitName.Name = "uiLabelLimitName";
            this.uiLabelLimitName.Text = "NVP";
            this.uiGridPanelLimitSetup.Children.Add(this.uiLabelNoOfConnectionsTitle, 0, 0);
            this.uiGridPanelLimitSetup.Children.Add(this.uiLabelCableLossLambda1, 1, 4);
            this.uiGridPanelLimitSetup.Children.Add(this.uiLabelCableLossLambda2, 1, 5);
            this.uiGridPanelLimitSetup.Children.Add(this.uiLabelLossPerConnectionTitle, 0, 1);
            this.uiGridPanelLimitSetup.Children.Add(this.uiLabelNoOfSplicesTitle, 0, 2);
            this.uiGridPanelLimitSetup.Children.Add(this.uiLabelLossPerSpliceTitle, 0, 3);
            this.uiGridPanelLimitSetup.Children.Add(this.uiLabelCableLossLambda1Title, 0, 4);
            this.uiGridPanelLimitSetup.Children.Add(this.uiLabelCableLossLambda2Title, 0, 5);
            this.uiGridPanelLimitSetup.Children.Add(this.uiTextBoxNoOfConnections, 1, 0);
            this.uiGridPanelLimitSetup.Children.Add(this.uiTextBoxLossPerConnection, 1, 1);
            this.uiGridPanelLimitSetup.Children.Add(this.uiTextBoxNoOfSplices, 1, 2);
            this.uiGridPanelLimitSetup.Children.Add(this.uiTextBoxLossPerSplice, 1, 3);
            this.uiGridPanelLimitSetup.Columns.Add(new Renvaren.UIElements.GridLinePosition(100.0, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelLimitSetup.Columns.Add(new Renvaren.UIElements.GridLinePosition(70.0, Renvaren.UIElements.GridLineValueType.Absolute, true));
            this.uiGridPanelLimitSetup.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 189, 0, 0, 241, 182);
            this.uiGridPanelLimitSetup.Name = "uiGridPanelLimitSetup";
            this.uiGridPanelLimitSetup.Rows.Add(new Renvaren.UIElements.GridLinePosition(100.0, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelLimitSetup.Rows.Add(new Renvaren.UIElements.GridLinePosition(100.0, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelLimitSetup.Rows.Add(new Renvaren.UIElements.GridLinePosition(100.0, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelLimitSetup.Rows.Add(new Renvaren.UIElements.GridLinePosition(100.0, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelLimitSetup.Rows.Add(new Renvaren.UIElements.GridLinePosition(100.0, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelLimitSetup.Rows.Add(new Renvaren.UIElements.GridLinePosition(100.0, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelLimitSetup.TabIndex = 1;
            this.uiLabelNoOfConnectionsTitle.AutoSize = false;
            this.uiLabelNoOfConnectionsTitle.BorderColor = Color.Silver;
            this.uiLabelNoOfConnectionsTitle.BorderThickness = 1;
            this.uiLabelNoOfConnectionsTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 171, 30);
            this.uiLabelNoOfConnectionsTitle.Name = "uiLabelNoOfConnectionsTitle";
            this.uiLabelNoOfConnectionsTitle.Text = "No Of Connections";
            this.uiLabelNoOfConnectionsTitle.TextAlignment = Renvaren.Drawing.Alignment.MiddleLeft;
            this.uiLabelCableLossLambda1.AutoSize = false;
            this.uiLabelCableLossLambda1.BorderColor = Color.Silver;
            this.uiLabelCableLossLambda1.BorderThickness = 1;
            this.uiLabelCableLossLambda1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 70, 30);
            this.uiLabelCableLossLambda1.Name = "uiLabelCableLossLambda1";
            this.uiLabelCableLossLambda1.TabIndex = 1;
            this.uiLabelCableLossLambda1.Text = "3.5 dB/Km";
            this.uiLabelCableLossLambda1.TextAlignment = Renvaren.Drawing.Alignment.MiddleLeft;
            this.uiLabelCableLossLambda2.AutoSize = false;
            this.uiLabelCableLossLambda2.BorderColor = Color.Silver;
            this.uiLabelCableLossLambda2.BorderThickness = 1;
            this.uiLabelCableLossLambda2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 70, 30);
            this.uiLabelCableLossLambda2.Name = "uiLabelCableLossLambda2";
            this.uiLabelCableLossLambda2.TabIndex = 2;
            this.uiLabelCableLossLambda2.Text = "1.5 dB/Km";
            this.uiLabelCableLossLambda2.TextAlignment = Renvaren.Drawing.Alignment.MiddleLeft;
            this.uiLabelLossPerConnectionTitle.AutoSize = false;
            this.uiLabelLossPerConnectionTitle.BorderColor = Color.Silver;
            this.uiLabelLossPerConnectionTitle.BorderThickness = 1;
            this.uiLabelLossPerConnectionTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 171, 30);
            this.uiLabelLossPerConnectionTitle.Name = "uiLabelLossPerConnectionTitle";
            this.uiLabelLossPerConnectionTitle.TabIndex = 3;
            this.uiLabelLossPerConnectionTitle.Text = "Loss Per Connection (dB)";
            this.uiLabelLossPerConnectionTitle.TextAlignment = Renvaren.Drawing.Alignment.MiddleLeft;
            this.uiLabelNoOfSplicesTitle.AutoSize = false;
            this.uiLabelNoOfSplicesTitle.BorderColor = Color.Silver;
            this.uiLabelNoOfSplicesTitle.BorderThickness = 1;
            this.uiLabelNoOfSplicesTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 171, 30);
            this.uiLabelNoOfSplicesTitle.Name = "uiLabelNoOfSplicesTitle";
            this.uiLabelNoOfSplicesTitle.TabIndex = 4;
            this.uiLabelNoOfSplicesTitle.Text = "No Of Splices";
            this.uiLabelNoOfSplicesTitle.TextAlignment = Renvaren.Drawing.Alignment.MiddleLeft;
            this.uiLabelLossPerSpliceTitle.AutoSize = false;
            this.uiLabelLossPerSpliceTitle.BorderColor = Color.Silver;
            this.uiLabelLossPerSpliceTitle.BorderThickness = 1;
            this.uiLabelLossPerSpliceTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 171, 30);
            this.uiLabelLossPerSpliceTitle.Name = "uiLabelLossPerSpliceTitle";
            this.uiLabelLossPerSpliceTitle.TabIndex = 5;
            this.uiLabelLossPerSpliceTitle.Text = "Loss Per Splice (dB)";
            this.uiLabelLossPerSpliceTitle.TextAlignment = Renvaren.Drawing.Alignment.MiddleLeft;
            this.uiLabelCableLossLambda1Title.AutoSize = false;
            this.uiLabelCableLossLambda1Title.BorderColor = Color.Silver;
            this.uiLabelCableLossLambda1Title.BorderThickness = 1;
            this.uiLabelCableLossLambda1Title.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 171, 30);
            this.uiLabelCableLossLambda1Title.Name = "uiLabelCableLossLambda1Title";
            this.uiLabelCableLossLambda1Title.TabIndex = 6;
            this.uiLabelCableLossLambda1Title.Text = "Cable Loss (850nm)";
            this.uiLabelCableLossLambda1Title.TextAlignment = Renvaren.Drawing.Alignment.MiddleLeft;
            this.uiLabelCableLossLambda2Title.AutoSize = false;
            this.uiLabelCableLossLambda2Title.BorderColor = Color.Silver;
            this.uiLabelCableLossLambda2Title.BorderThickness = 1;
            this.uiLabelCableLossLambda2Title.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 171, 30);
            this.uiLabelCableLossLambda2Title.Name = "uiLabelCableLossLambda2Title";
            this.uiLabelCableLossLambda2Title.TabIndex = 7;
            this.uiLabelCableLossLambda2Title.Text = "Cable Loss (1300nm)";
            this.uiLabelCableLossLambda2Title.TextAlignment = Renvaren.Drawing.Alignment.MiddleLeft;
            this.uiTextBoxNoOfConnections.BorderColor = Color.FromArgb(0, 0, 0);
            this.uiTextBoxNoOfConnections.IsFocusable = false;
            this.uiTextBoxNoOfConnections.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 70, 30);
            this.uiTextBoxNoOfConnections.Name = "uiTextBoxNoOfConnections";
            this.uiTextBoxNoOfConnections.TabIndex = 8;
            this.uiTextBoxNoOfConnections.Text = "0";
            this.uiTextBoxLossPerConnection.BorderColor = Color.FromArgb(0, 0, 0);
            this.uiTextBoxLossPerConnection.IsFocusable = false;
            this.uiTextBoxLossPerConnection.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 70, 30);
            this.uiTextBoxLossPerConnection.Name = "uiTextBoxLossPerConnection";
            this.uiTextBoxLossPerConnection.TabIndex = 9;
            this.uiTextBoxLossPerConnection.Text = "0.75";
            this.uiTextBoxNoOfSplices.BorderColor = Color.FromArgb(0, 0, 0);
            this.uiTextBoxNoOfSplices.IsFocusable = false;
            this.uiTextBoxNoOfSplices.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 70, 30);
            this.uiTextBoxNoOfSplices.Name = "uiTextBoxNoOfSplices";
            this.uiTextBoxNoOfSplices.TabIndex = 10;
            this.uiTextBoxNoOfSplices.Text = "0";
            this.uiTextBoxLossPerSplice.BorderColor = Color.FromArgb(0, 0, 0);
            this.uiTextBoxLossPerSplice.IsFocusable = false;
            this.uiTextBoxLossPerSplice.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 70, 30);
            this.uiTextBoxLossPerSplice.Name = "uiTextBoxLossPerSplice";
            this.uiTextBoxLossPerSplice.TabIndex = 11;
            this.uiTextBoxLossPerSplice.Text = "0.3";
            this.uiLabelLimitDescription.AutoSize = false;
            this.uiLabelLimitDescription.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 36, 0, 0, 241, 153);
            this.uiLabelLimitDescription.Name = "uiLabelLimitDescription";
            this.uiLabelLimitDescription.TabIndex = 2;
            base.AutoScaleDimensions = new SizeF(96f, 96f);
            base.AutoScaleMode = AutoScaleMode.Dpi;
            base.Controls.Add(this.uiElementPanelControl);
            base.Name = "FiberStandardLimitMenu";
            base.Size = new Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            base.ResumeLayout(false);
        }
    }
}
