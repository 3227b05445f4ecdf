/*
 * A settings screen that shows identity and calibration data for two linked units, the near unit
 * in the top panel and the far unit in the bottom one. The constructor builds the control tree,
 * themes the value labels and wires the Back and Info footer buttons. SetupBeforeShow reads one
 * dual-device snapshot under lockObj and writes every value label, filling the far panel or
 * blanking it according to the connection test. AutoRefreshDisplay reuses SetupBeforeShow, so
 * periodic refreshes take the same locked path. ChangeFontAndDisplayText themes and localizes the
 * headings and row titles, and swaps the two headings when this unit is not the local one.
 */
using System;
using System.Drawing;
using System.Text;
using Sigma.Model.Data;
using Renvaren.UIElements;

using System.ComponentModel;
using Sigma.Model;
using Sigma.Model.Localization;
using Renvaren.UIElements.Controls;
using BelnoLor.Base;
using Sigma.Model.Interfaces;
using Sigma.Model.Utilities;



namespace BelnoLor.Setup.SystemSettings
{
    /// <summary>
    /// Shows serial number, revisions, calibration due date and probe details for the near and far
    /// units side by side, refreshed on show and on auto refresh.
    /// </summary>
    public class DeviceInfoMenu : BelnoLor.Common.CommonView, Sigma.Model.Interfaces.IViewCommonSetupBeforeShow, Sigma.Model.Interfaces.IViewAutoRefreshValueDisplay, Sigma.Model.Interfaces.IChangeThemeDynamic
    {
        private IContainer components;
        /// <summary>
        /// Root element host, docked to fill the view; every other element hangs below it through
        /// uiGridPanel.
        /// </summary>
        private UIElementPanelControl uiElementPanelControl;
        /// <summary>
        /// Two rows: the information area takes the height left over, and the footer keeps a fixed
        /// 60 px row.
        /// </summary>
        private UIGridPanel uiGridPanel;
        /// <summary>
        /// Three equal columns holding Back, the blank middle button and Info, left to right.
        /// </summary>
        private UIGridPanel uiGridPanelButtonFooter;
        private UIButton uiButtonBack;
        private UIButton uiButton2;
        private UIButton uibtnInfo;
        /// <summary>
        /// Splits the information area into two equal rows, one panel per unit.
        /// </summary>
        private UIGridPanel uiGridPanelDeviceInfomation;
        /// <summary>
        /// Always receives the near unit's data, whichever heading ChangeFontAndDisplayText puts on
        /// it.
        /// </summary>
        private UIPanel uiPanelLocalUnitInfo;
        /// <summary>
        /// Always receives the far unit's data, or blanks when the far end is not connected.
        /// </summary>
        private UIPanel uiPanelRemoteUnitInfo;
        private UILabel uiLabelLocalUnitTitle;
        /// <summary>
        /// Seven rows; column 0 holds the row titles and column 1 the values, and the remote grid
        /// uses the same layout.
        /// </summary>
        private UIGridPanel uiGridPanelLocalInfo;
        private UILabel uiLabelRemoteUnitTitle;
        private UILabel uiLabelLocalSN;
        private UILabel uiLabelLocalSNTitle;
        private UILabel uiLabelLocalHardwareRevTitle;
        private UILabel uiLabelLocalHardwareRev;
        private UIGridPanel uiGridPanelRemoteInfo;
        private UILabel uiLabelLocalSoftwareVerTitle;
        private UILabel uiLabelLocalSoftwareVer;
        private UILabel uiLabelLocalCalibrationDateTitle;
        private UILabel uiLabelLocalCalibrationDate;
        private UILabel uiLabelLocalProbeType;
        private UILabel uiLabelLocalProbeSN;
        private UILabel uiLabelLocalProbeTestCount;
        private UILabel uiLabelRemoteSN;
        private UILabel uiLabelRemoteHardwareRev;
        private UILabel uiLabelRemoteSoftwareVer;
        private UILabel uiLabelRemoteCalibrationDate;
        private UILabel uiLabelLocalProbeTestCountTitle;
        private UILabel uiLabelLocalProbeSNTitle;
        private UILabel uiLabelLocalProbeTypeTitle;
        private UILabel uiLabelRemoteProbeType;
        private UILabel uiLabelRemoteProbeSN;
        private UILabel uiLabelRemoteProbeTestCount;
        private UILabel uiLabelRemoteProbeTestCountTitle;
        private UILabel uiLabelRemoteProbeSNTitle;
        private UILabel uiLabelRemoteProbeTypeTitle;
        private UILabel uiLabelRemoteCalibrationDateTitle;
        private UILabel uiLabelRemoteSoftwareVerTitle;
        private UILabel uiLabelRemoteHardwareRevTitle;
        private UILabel uiLabelRemoteSNTitle;
        /// <summary>
        /// Taken only inside SetupBeforeShow, so a show and an auto-refresh tick that arrive
        /// together write the labels one after the other rather than interleaved.
        /// </summary>
        private object lockObj = new object();
        /// <summary>
        /// InitializeComponent has to run first, because initThemesLocal and initEvents dereference
        /// the controls it creates and would throw on null fields otherwise.
        /// </summary>
        public DeviceInfoMenu()
        {
            InitializeComponent();
            initThemesLocal();
            initEvents();
        }

        /// <summary>
        /// Shared by the value labels in initThemesLocal and the title labels in
        /// ChangeFontAndDisplayText, so changing the size argument here restyles all 28 row labels
        /// at once.
        /// </summary>
        private void changeLabelTheme(UILabel lbl)
        {
            // Every value and row title uses the same bold 9 pt regular label theme, overriding
            // the fonts set in InitializeComponent.
            ThemeManager.applyUILabelRegularTheme(lbl, BelnoLor.Skins.FontTypeSizeE.Pt9Bold);
        }

        /// <summary>
        /// Themes the containers, the footer buttons and the 14 value labels; the headings and row
        /// titles are left to ChangeFontAndDisplayText.
        /// </summary>
        public void initThemesLocal()
        {
            // Theming runs after InitializeComponent, so the colours and fonts set by the designer
            // are only defaults and are replaced here.
            ThemeManager.applyUIElementControlTheme( this.uiElementPanelControl);
            
            // All three footer buttons get the same footer theme, so the blank middle column looks
            // like the other two.
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonBack );
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButton2);
            ThemeManager.applyUIButtonThemeFooterButton(this.uibtnInfo);

            // Both unit panels get one panel theme, replacing the Silver border colour set in
            // InitializeComponent.
            ThemeManager.applyUIPanelTheme( this.uiPanelLocalUnitInfo);
            ThemeManager.applyUIPanelTheme(this.uiPanelRemoteUnitInfo);

            // The seven near-unit value labels, in the same row order as the grid.
            changeLabelTheme(this.uiLabelLocalSN);
            changeLabelTheme(this.uiLabelLocalHardwareRev);
            changeLabelTheme(this.uiLabelLocalSoftwareVer);
            changeLabelTheme(this.uiLabelLocalCalibrationDate);
            changeLabelTheme(this.uiLabelLocalProbeType);
            changeLabelTheme(this.uiLabelLocalProbeSN);
            changeLabelTheme(this.uiLabelLocalProbeTestCount);

            // The seven far-unit value labels; these are themed even when SetupBeforeShow leaves
            // them empty.
            changeLabelTheme(this.uiLabelRemoteSN);
            changeLabelTheme(this.uiLabelRemoteHardwareRev);
            changeLabelTheme(this.uiLabelRemoteSoftwareVer);
            changeLabelTheme(this.uiLabelRemoteCalibrationDate);
            changeLabelTheme(this.uiLabelRemoteProbeType);
            changeLabelTheme(this.uiLabelRemoteProbeSN);
            changeLabelTheme(this.uiLabelRemoteProbeTestCount);

            // Only Back and Info get footer images; the middle button stays blank and has no click
            // handler.
            this.uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(Skins.AbstractSkinTemplate.FooterButtonImgIDX.Back);
            this.uibtnInfo.Image = ThemeManager.GetImageFromFooterButtonImgList(Skins.AbstractSkinTemplate.FooterButtonImgIDX.Info);
        }

        public void initEvents()
        {
            // Handlers are attached once from the constructor; calling initEvents again would
            // attach them twice and run each action twice per tap.
            this.uiButtonBack.Click += new UIMouseEventHandler(this.uiButtonBack_Click);
            this.uibtnInfo.Click += new UIMouseEventHandler(this.uibtnInfo_Click);
        }

        private void uibtnInfo_Click(object sender, UIMouseEventArgs e)
        {
            // The version text is read from file each time the button is pressed, not cached.
            mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(VersionUtility.GetSigmaVersionFromFile());
        }

        private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            // Back returns to whichever state the state machine recorded before this screen, not
            // to a fixed menu.
            mIStateMachineController.BackPrevUIState();
        }

        /// <summary>
        /// Passing a DateTime? to string.Format boxes the underlying DateTime when a value is
        /// present, so the dd-MMM-yyyy specifier applies just as it would to a plain DateTime.
        /// </summary>
        private string FormatDateTimeNative(DateTime? dt)
        {
            
            
            // Serves as the result both for a missing date and for a failed format.
            string dtString = string.Empty;

            // A missing calibration due date gives an empty string, so the label is blanked and
            // not left holding an older value.
            if (!dt.HasValue)
            {
                return dtString;
            }

            try
            {
                // The format gives a two-digit day, the month abbreviation of the current culture
                // and a four-digit year, e.g. 2 May 2014 becomes "02-May-2014". Any formatting
                // failure falls through with the empty string.
                dtString = string.Format("{0:dd-MMM-yyyy}", dt);
            }
            catch
            {

            }

            // Either the formatted date or the empty string; null is never returned.
            return dtString;
        }

        /// <summary>
        /// Both units go through this one lookup, so the probe type text comes only from
        /// GlobalDictionaries.
        /// </summary>
        private string FormatProbeType(SYNELOR_ProbeType probetype)
        {
            return GlobalDictionaries.GetFormattedStringFromProbe(probetype);
        }

        /// <summary>
        /// Writes all 14 value labels on every call, seven near values plus either seven far values
        /// or seven blanks, so no label keeps text from an earlier call.
        /// </summary>
        public void SetupBeforeShow()
        {
            //like any other GUI thread, access so we must lock
            lock (lockObj)
            {
                // One snapshot feeds every label below, so both units come from the same read even
                // if the link state changes meanwhile.
                DualDeviceInfoManaged dualDeviceInfoManaged = mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.GetManagedDualDeviceInfo();

                // The near unit always feeds the top panel's labels.
                SingleDeviceInfoManaged singleDeviceInfoManaged = dualDeviceInfoManaged.NearDeviceInfo;

                // Serial number and revisions are strings shown exactly as received, with no
                // formatting.
                this.uiLabelLocalSN.Text = singleDeviceInfoManaged.SerialNumber;
                this.uiLabelLocalHardwareRev.Text = singleDeviceInfoManaged.HardwareRev;
                this.uiLabelLocalSoftwareVer.Text = singleDeviceInfoManaged.SoftwareRev;
                // Goes through FormatDateTimeNative, so a missing due date shows as an empty
                // label.
                this.uiLabelLocalCalibrationDate.Text = this.FormatDateTimeNative(singleDeviceInfoManaged.CalibrationDueDate);
                // Uses the same probe type lookup as the far unit.
                this.uiLabelLocalProbeType.Text = this.FormatProbeType(singleDeviceInfoManaged.probeInfo.probeType);
                this.uiLabelLocalProbeSN.Text = singleDeviceInfoManaged.probeInfo.SerialNumber;
                // The count is shown with plain ToString, so 1000 displays as "1000" with no group
                // separators.
                this.uiLabelLocalProbeTestCount.Text = singleDeviceInfoManaged.probeInfo.uTestCount.ToString();

                // Connection is decided on the snapshot just read, not queried live, so the remote
                // fields and the choice to blank them always agree.
                if (mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.IsFarEndConnected(dualDeviceInfoManaged))
                {
                    // The local variable is reused for the far unit; anything that still needs the
                    // near unit must read it before this line.
                    singleDeviceInfoManaged = dualDeviceInfoManaged.FarDeviceInfo;

                    // The far fields are written in a different order from the near ones; each
                    // label is independent, so the order has no effect.
                    this.uiLabelRemoteSN.Text = singleDeviceInfoManaged.SerialNumber;
                    this.uiLabelRemoteCalibrationDate.Text =  this.FormatDateTimeNative(singleDeviceInfoManaged.CalibrationDueDate);
                    this.uiLabelRemoteHardwareRev.Text = singleDeviceInfoManaged.HardwareRev;
                    this.uiLabelRemoteSoftwareVer.Text = singleDeviceInfoManaged.SoftwareRev;
                    // Uses the same lookup as the near probe type, so both panels show matching
                    // text for the same probe.
                    this.uiLabelRemoteProbeType.Text = this.FormatProbeType(singleDeviceInfoManaged.probeInfo.probeType);
                    this.uiLabelRemoteProbeSN.Text = singleDeviceInfoManaged.probeInfo.SerialNumber;
                    // Plain ToString, as for the near count.
                    this.uiLabelRemoteProbeTestCount.Text = singleDeviceInfoManaged.probeInfo.uTestCount.ToString();
                }
                else
                {
                    // Every remote label is cleared here, otherwise the designer sample text or
                    // the last connected unit's values would stay on screen after the remote goes
                    // away.
                    this.uiLabelRemoteSN.Text= "";
                    this.uiLabelRemoteHardwareRev.Text = "";
                    this.uiLabelRemoteSoftwareVer.Text= "";
                    this.uiLabelRemoteCalibrationDate.Text = "";
                    this.uiLabelRemoteProbeType.Text = "";
                    this.uiLabelRemoteProbeSN.Text = "";
                    this.uiLabelRemoteProbeTestCount.Text = "";
                }
            }

        }

        #region IViewAutoRefreshValueDisplay Members

        /// <summary>
        /// SetupBeforeShow is passed as a delegate, so a refresh that runs also takes lockObj and
        /// rewrites all 14 value labels.
        /// </summary>
        public void AutoRefreshDisplay()
        {
            // The refresh only runs through the visibility helper, so a timer tick on a hidden
            // screen does not rebuild the labels.
            ViewUtility.AutoRefreshDisplayIfVisible(SetupBeforeShow, this);
        }

        #endregion


        #region IChangeThemeDynamic Members

        /// <summary>
        /// Handles the 16 title labels: two panel headings and 14 row titles. Value labels are not
        /// touched, so their text changes only when SetupBeforeShow runs.
        /// </summary>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            // Title labels get their theme here and not in initThemesLocal, so a theme or language
            // change restyles them together with their new text.
            ThemeManager.applyUILabelHeaderTheme(this.uiLabelLocalUnitTitle);
            // The near row titles get the same label theme as the values beside them.
            changeLabelTheme(this.uiLabelLocalSNTitle);
            changeLabelTheme(this.uiLabelLocalHardwareRevTitle);
            changeLabelTheme(this.uiLabelLocalSoftwareVerTitle);
            changeLabelTheme(this.uiLabelLocalCalibrationDateTitle);
            changeLabelTheme(this.uiLabelLocalProbeTypeTitle);
            changeLabelTheme(this.uiLabelLocalProbeSNTitle);
            changeLabelTheme(this.uiLabelLocalProbeTestCountTitle);

            // The far heading gets the same header theme as the near heading.
            ThemeManager.applyUILabelHeaderTheme(this.uiLabelRemoteUnitTitle);
            changeLabelTheme(this.uiLabelRemoteSNTitle);
            changeLabelTheme(this.uiLabelRemoteHardwareRevTitle);
            changeLabelTheme(this.uiLabelRemoteSoftwareVerTitle);
            changeLabelTheme(this.uiLabelRemoteCalibrationDateTitle);
            changeLabelTheme(this.uiLabelRemoteProbeTypeTitle);
            changeLabelTheme(this.uiLabelRemoteProbeSNTitle);
            changeLabelTheme(this.uiLabelRemoteProbeTestCountTitle);

            // Both heading strings are fetched before the branch, so either branch can place them
            // in either label.
            String localUnitString = langMgr.GetString(LanguageKey.LocalUnitTitle);
            String remotelUnitString = langMgr.GetString(LanguageKey.RemoteUnitTitle);

            // When this unit is not the local one, the two panel titles are swapped, so the top
            // panel carries the remote title and the bottom one the local title. The data mapping
            // in SetupBeforeShow is not swapped.
            if (mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal())
            {
                // Local unit: headings follow the panels, with the local title on top and the
                // remote title below.
                this.uiLabelLocalUnitTitle.Text = localUnitString;
                this.uiLabelRemoteUnitTitle.Text = remotelUnitString;
            }
            else
            {
                // Non-local unit: the top panel, which still holds near-unit data, gets the remote
                // title, and the bottom panel gets the local title.
                this.uiLabelLocalUnitTitle.Text = remotelUnitString;
                this.uiLabelRemoteUnitTitle.Text = localUnitString;
            }

            // Row titles are looked up again on each call, so a language change replaces the
            // designer defaults such as "Unit S/No".
            this.uiLabelLocalSNTitle.Text = langMgr.GetString(LanguageKey.LocalUnitSN);
            this.uiLabelLocalHardwareRevTitle.Text = langMgr.GetString(LanguageKey.LocalHwRevision);
            this.uiLabelLocalSoftwareVerTitle.Text = langMgr.GetString(LanguageKey.LocalSwRevision);
            this.uiLabelLocalCalibrationDateTitle.Text = langMgr.GetString(LanguageKey.LocalCalibrationDate);
            this.uiLabelLocalProbeTypeTitle.Text = langMgr.GetString(LanguageKey.LocalProbeType);
            this.uiLabelLocalProbeSNTitle.Text = langMgr.GetString(LanguageKey.LocalProbeSN);
            this.uiLabelLocalProbeTestCountTitle.Text = langMgr.GetString(LanguageKey.LocalProbeTestCount);

            // The remote row titles reuse the local language keys on purpose so both panels read
            // the same; there are no separate remote keys.
            this.uiLabelRemoteSNTitle.Text = langMgr.GetString(LanguageKey.LocalUnitSN);
            // The far panel's row titles use the same seven keys as the near panel's, so both
            // panels show identical row titles.
            this.uiLabelRemoteHardwareRevTitle.Text = langMgr.GetString(LanguageKey.LocalHwRevision);
            this.uiLabelRemoteSoftwareVerTitle.Text = langMgr.GetString(LanguageKey.LocalSwRevision);
            this.uiLabelRemoteCalibrationDateTitle.Text = langMgr.GetString(LanguageKey.LocalCalibrationDate);
            this.uiLabelRemoteProbeTypeTitle.Text = langMgr.GetString(LanguageKey.LocalProbeType);
            this.uiLabelRemoteProbeSNTitle.Text = langMgr.GetString(LanguageKey.LocalProbeSN);
            this.uiLabelRemoteProbeTestCountTitle.Text = langMgr.GetString(LanguageKey.LocalProbeTestCount);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is checked for null first, and only on a managed dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base class is disposed whether disposing is true or false.
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiElementPanelControl = new UIElementPanelControl();
            this.uiGridPanel = new UIGridPanel();
            this.uiGridPanelButtonFooter = new UIGridPanel();
            this.uiButtonBack = new UIButton();
            this.uiButton2 = new UIButton();
            this.uibtnInfo = new UIButton();
            this.uiGridPanelDeviceInfomation = new UIGridPanel();
            this.uiPanelLocalUnitInfo = new UIPanel();
            this.uiLabelLocalUnitTitle = new UILabel();
            this.uiGridPanelLocalInfo = new UIGridPanel();
            this.uiLabelLocalSN = new UILabel();
            this.uiLabelLocalSNTitle = new UILabel();
            this.uiLabelLocalHardwareRevTitle = new UILabel();
            this.uiLabelLocalHardwareRev = new UILabel();
            this.uiLabelLocalSoftwareVerTitle = new UILabel();
            this.uiLabelLocalSoftwareVer = new UILabel();
            this.uiLabelLocalCalibrationDateTitle = new UILabel();
            this.uiLabelLocalCalibrationDate = new UILabel();
            this.uiLabelLocalProbeType = new UILabel();
            this.uiLabelLocalProbeSN = new UILabel();
            this.uiLabelLocalProbeTestCount = new UILabel();
            this.uiLabelLocalProbeTestCountTitle = new UILabel();
            this.uiLabelLocalProbeSNTitle = new UILabel();
            this.uiLabelLocalProbeTypeTitle = new UILabel();
            this.uiPanelRemoteUnitInfo = new UIPanel();
            this.uiLabelRemoteUnitTitle = new UILabel();
            this.uiGridPanelRemoteInfo = new UIGridPanel();
            this.uiLabelRemoteSN = new UILabel();
            this.uiLabelRemoteHardwareRev = new UILabel();
            this.uiLabelRemoteSoftwareVer = new UILabel();
            this.uiLabelRemoteCalibrationDate = new UILabel();
            this.uiLabelRemoteProbeType = new UILabel();
            this.uiLabelRemoteProbeSN = new UILabel();
            this.uiLabelRemoteProbeTestCount = new UILabel();
            this.uiLabelRemoteProbeTestCountTitle = new UILabel();
            this.uiLabelRemoteProbeSNTitle = new UILabel();
            this.uiLabelRemoteProbeTypeTitle = new UILabel();
            this.uiLabelRemoteCalibrationDateTitle = new UILabel();
            this.uiLabelRemoteSoftwareVerTitle = new UILabel();
            this.uiLabelRemoteHardwareRevTitle = new UILabel();
            this.uiLabelRemoteSNTitle = new UILabel();
            this.uiElementPanelControl.SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiElementPanelControl
            // 
            this.uiElementPanelControl.BackColor = Color.DimGray;
            this.uiElementPanelControl.Children.Add(this.uiGridPanel);
            this.uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new System.Drawing.Size(272, 450);
            // 
            // uiGridPanel
            // 
            this.uiGridPanel.Children.Add(this.uiGridPanelButtonFooter, 0, 1);
            this.uiGridPanel.Children.Add(this.uiGridPanelDeviceInfomation, 0, 0);
            this.uiGridPanel.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new GridLinePosition(60D, GridLineValueType.Absolute, true));
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButton2, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uibtnInfo, 2, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            // 
            // uiButtonBack
            // 
            this.uiButtonBack.BorderColor = Color.DarkSlateGray;
            this.uiButtonBack.ImageTransparentColor = Color.Black;
            this.uiButtonBack.IsFocusable = false;
            this.uiButtonBack.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonBack.Name = "uiButtonBack";
            this.uiButtonBack.PressedBackground.BackColor = Color.Transparent;
            // 
            // uiButton2
            // 
            this.uiButton2.BorderColor = Color.DarkSlateGray;
            this.uiButton2.IsFocusable = false;
            this.uiButton2.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButton2.Name = "uiButton2";
            this.uiButton2.PressedBackground.BackColor = Color.Transparent;
            this.uiButton2.TabIndex = 1;
            // 
            // uibtnInfo
            // 
            this.uibtnInfo.BorderColor = Color.DarkSlateGray;
            this.uibtnInfo.ImageTransparentColor = Color.Black;
            this.uibtnInfo.IsFocusable = false;
            this.uibtnInfo.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uibtnInfo.Name = "uibtnInfo";
            this.uibtnInfo.PressedBackground.BackColor = Color.Transparent;
            this.uibtnInfo.TabIndex = 2;
            // 
            // uiGridPanelDeviceInfomation
            // 
            this.uiGridPanelDeviceInfomation.Children.Add(this.uiPanelLocalUnitInfo, 0, 0);
            this.uiGridPanelDeviceInfomation.Children.Add(this.uiPanelRemoteUnitInfo, 0, 1);
            this.uiGridPanelDeviceInfomation.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelDeviceInfomation.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiGridPanelDeviceInfomation.Name = "uiGridPanelDeviceInfomation";
            this.uiGridPanelDeviceInfomation.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelDeviceInfomation.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelDeviceInfomation.TabIndex = 1;
            // 
            // uiPanelLocalUnitInfo
            // 
            this.uiPanelLocalUnitInfo.BorderColor = Color.Silver;
            this.uiPanelLocalUnitInfo.BorderThickness = 2;
            this.uiPanelLocalUnitInfo.Children.Add(this.uiLabelLocalUnitTitle);
            this.uiPanelLocalUnitInfo.Children.Add(this.uiGridPanelLocalInfo);
            this.uiPanelLocalUnitInfo.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272,195);
            this.uiPanelLocalUnitInfo.Name = "uiPanelLocalUnitInfo";
            this.uiPanelLocalUnitInfo.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanelLocalUnitInfo.RoundedCornerRadius = 10;
            // 
            // uiLabelLocalUnitTitle
            // 
            this.uiLabelLocalUnitTitle.Font = new Font("Verdana", 12F, FontStyle.Bold);
            this.uiLabelLocalUnitTitle.ForeColor = Color.Cyan;
            this.uiLabelLocalUnitTitle.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 9, 9, 0, 0, 90, 20);
            this.uiLabelLocalUnitTitle.Name = "uiLabelLocalUnitTitle";
            this.uiLabelLocalUnitTitle.Text = "Local Unit";
            // 
            // uiGridPanelLocalInfo
            // 
            this.uiGridPanelLocalInfo.Children.Add(this.uiLabelLocalSN, 1, 0);
            this.uiGridPanelLocalInfo.Children.Add(this.uiLabelLocalSNTitle, 0, 0);
            this.uiGridPanelLocalInfo.Children.Add(this.uiLabelLocalHardwareRevTitle, 0, 1);
            this.uiGridPanelLocalInfo.Children.Add(this.uiLabelLocalHardwareRev, 1, 1);
            this.uiGridPanelLocalInfo.Children.Add(this.uiLabelLocalSoftwareVerTitle, 0, 2);
            this.uiGridPanelLocalInfo.Children.Add(this.uiLabelLocalSoftwareVer, 1, 2);
            this.uiGridPanelLocalInfo.Children.Add(this.uiLabelLocalCalibrationDateTitle, 0, 3);
            this.uiGridPanelLocalInfo.Children.Add(this.uiLabelLocalCalibrationDate, 1, 3);
            this.uiGridPanelLocalInfo.Children.Add(this.uiLabelLocalProbeType, 1, 4);
            this.uiGridPanelLocalInfo.Children.Add(this.uiLabelLocalProbeSN, 1, 5);
            this.uiGridPanelLocalInfo.Children.Add(this.uiLabelLocalProbeTestCount, 1, 6);
            this.uiGridPanelLocalInfo.Children.Add(this.uiLabelLocalProbeTestCountTitle, 0, 6);
            this.uiGridPanelLocalInfo.Children.Add(this.uiLabelLocalProbeSNTitle, 0, 5);
            this.uiGridPanelLocalInfo.Children.Add(this.uiLabelLocalProbeTypeTitle, 0, 4);
            this.uiGridPanelLocalInfo.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelLocalInfo.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelLocalInfo.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 9, 29, 0, 0, 245, 148);
            this.uiGridPanelLocalInfo.Name = "uiGridPanelLocalInfo";
            this.uiGridPanelLocalInfo.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelLocalInfo.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelLocalInfo.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelLocalInfo.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelLocalInfo.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelLocalInfo.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelLocalInfo.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelLocalInfo.TabIndex = 1;
            // 
            // uiLabelLocalSN
            // 
            this.uiLabelLocalSN.AutoSize = false;
            this.uiLabelLocalSN.Font = new Font("Verdana", 10F, FontStyle.Regular);
            this.uiLabelLocalSN.ForeColor = Color.White;
            this.uiLabelLocalSN.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 122, 21);
            this.uiLabelLocalSN.Name = "uiLabelLocalSN";
            this.uiLabelLocalSN.Text = "pw20100001";
            this.uiLabelLocalSN.TextAlignment = Renvaren.Drawing.Alignment.Center;
            // 
            // uiLabelLocalSNTitle
            // 
            this.uiLabelLocalSNTitle.Font = new Font("Verdana", 10F, FontStyle.Regular);
            this.uiLabelLocalSNTitle.ForeColor = Color.White;
            this.uiLabelLocalSNTitle.Layout = new ElementLayout(HAlignment.Left, VAlignment.Center, 0, 0, 0, 0, 66, 17);
            this.uiLabelLocalSNTitle.Name = "uiLabelLocalSNTitle";
            this.uiLabelLocalSNTitle.TabIndex = 1;
            this.uiLabelLocalSNTitle.Text = "Unit S/No";
            // 
            // uiLabelLocalHardwareRevTitle
            // 
            this.uiLabelLocalHardwareRevTitle.Font = new Font("Verdana", 10F, FontStyle.Regular);
            this.uiLabelLocalHardwareRevTitle.ForeColor = Color.White;
            this.uiLabelLocalHardwareRevTitle.Layout = new ElementLayout(HAlignment.Left, VAlignment.Center, 0, 0, 0, 0, 95, 17);
            this.uiLabelLocalHardwareRevTitle.Name = "uiLabelLocalHardwareRevTitle";
            this.uiLabelLocalHardwareRevTitle.TabIndex = 2;
            this.uiLabelLocalHardwareRevTitle.Text = "Hardware Rev";
            // 
            // uiLabelLocalHardwareRev
            // 
            this.uiLabelLocalHardwareRev.AutoSize = false;
            this.uiLabelLocalHardwareRev.Font = new Font("Verdana", 10F, FontStyle.Regular);
            this.uiLabelLocalHardwareRev.ForeColor = Color.White;
            this.uiLabelLocalHardwareRev.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 122, 21);
            this.uiLabelLocalHardwareRev.Name = "uiLabelLocalHardwareRev";
            this.uiLabelLocalHardwareRev.TabIndex = 3;
            this.uiLabelLocalHardwareRev.Text = "1.0";
            this.uiLabelLocalHardwareRev.TextAlignment = Renvaren.Drawing.Alignment.Center;
            // 
            // uiLabelLocalSoftwareVerTitle
            // 
            this.uiLabelLocalSoftwareVerTitle.Font = new Font("Verdana", 10F, FontStyle.Regular);
            this.uiLabelLocalSoftwareVerTitle.ForeColor = Color.White;
            this.uiLabelLocalSoftwareVerTitle.Layout = new ElementLayout(HAlignment.Left, VAlignment.Center, 0, 0, 0, 0, 88, 17);
            this.uiLabelLocalSoftwareVerTitle.Name = "uiLabelLocalSoftwareVerTitle";
            this.uiLabelLocalSoftwareVerTitle.TabIndex = 4;
            this.uiLabelLocalSoftwareVerTitle.Text = "Software Ver";
            // 
            // uiLabelLocalSoftwareVer
            // 
            this.uiLabelLocalSoftwareVer.AutoSize = false;
            this.uiLabelLocalSoftwareVer.Font = new Font("Verdana", 10F, FontStyle.Regular);
            this.uiLabelLocalSoftwareVer.ForeColor = Color.White;
            this.uiLabelLocalSoftwareVer.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 122, 21);
            this.uiLabelLocalSoftwareVer.Name = "uiLabelLocalSoftwareVer";
            this.uiLabelLocalSoftwareVer.TabIndex = 5;
            this.uiLabelLocalSoftwareVer.Text = "6.1.4";
            this.uiLabelLocalSoftwareVer.TextAlignment = Renvaren.Drawing.Alignment.Center;
            // 
            // uiLabelLocalCalibrationDateTitle
            // 
            this.uiLabelLocalCalibrationDateTitle.Font = new Font("Verdana", 10F, FontStyle.Regular);
            this.uiLabelLocalCalibrationDateTitle.ForeColor = Color.White;
            this.uiLabelLocalCalibrationDateTitle.Layout = new ElementLayout(HAlignment.Left, VAlignment.Center, 0, 0, 0, 0, 109, 17);
            this.uiLabelLocalCalibrationDateTitle.Name = "uiLabelLocalCalibrationDateTitle";
            this.uiLabelLocalCalibrationDateTitle.TabIndex = 6;
            this.uiLabelLocalCalibrationDateTitle.Text = "Calibration Date";
            // 
            // uiLabelLocalCalibrationDate
            // 
            this.uiLabelLocalCalibrationDate.AutoSize = false;
            this.uiLabelLocalCalibrationDate.Font = new Font("Verdana", 10F, FontStyle.Regular);
            this.uiLabelLocalCalibrationDate.ForeColor = Color.White;
            this.uiLabelLocalCalibrationDate.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 122, 21);
            this.uiLabelLocalCalibrationDate.Name = "uiLabelLocalCalibrationDate";
            this.uiLabelLocalCalibrationDate.TabIndex = 7;
            this.uiLabelLocalCalibrationDate.Text = "02-May-2014";
            this.uiLabelLocalCalibrationDate.TextAlignment = Renvaren.Drawing.Alignment.Center;
            // 
            // uiLabelLocalProbeType
            // 
            this.uiLabelLocalProbeType.AutoSize = false;
            this.uiLabelLocalProbeType.Font = new Font("Verdana", 10F, FontStyle.Regular);
            this.uiLabelLocalProbeType.ForeColor = Color.White;
            this.uiLabelLocalProbeType.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 122, 21);
            this.uiLabelLocalProbeType.Name = "uiLabelLocalProbeType";
            this.uiLabelLocalProbeType.TabIndex = 8;
            this.uiLabelLocalProbeType.Text = "Fiber SM";
            this.uiLabelLocalProbeType.TextAlignment = Renvaren.Drawing.Alignment.Center;
            // 
            // uiLabelLocalProbeSN
            // 
            this.uiLabelLocalProbeSN.AutoSize = false;
            this.uiLabelLocalProbeSN.Font = new Font("Verdana", 10F, FontStyle.Regular);
            this.uiLabelLocalProbeSN.ForeColor = Color.White;
            this.uiLabelLocalProbeSN.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 122, 21);
            this.uiLabelLocalProbeSN.Name = "uiLabelLocalProbeSN";
            this.uiLabelLocalProbeSN.TabIndex = 9;
            this.uiLabelLocalProbeSN.Text = "psma-0020";
            this.uiLabelLocalProbeSN.TextAlignment = Renvaren.Drawing.Alignment.Center;
            // 
            // uiLabelLocalProbeTestCount
            // 
            this.uiLabelLocalProbeTestCount.AutoSize = false;
            this.uiLabelLocalProbeTestCount.Font = new Font("Verdana", 10F, FontStyle.Regular);
            this.uiLabelLocalProbeTestCount.ForeColor = Color.White;
            this.uiLabelLocalProbeTestCount.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 122, 21);
            this.uiLabelLocalProbeTestCount.Name = "uiLabelLocalProbeTestCount";
            this.uiLabelLocalProbeTestCount.TabIndex = 10;
            this.uiLabelLocalProbeTestCount.Text = "1000";
            this.uiLabelLocalProbeTestCount.TextAlignment = Renvaren.Drawing.Alignment.Center;
            // 
            // uiLabelLocalProbeTestCountTitle
            // 
            this.uiLabelLocalProbeTestCountTitle.Font = new Font("Verdana", 10F, FontStyle.Regular);
            this.uiLabelLocalProbeTestCountTitle.ForeColor = Color.White;
            this.uiLabelLocalProbeTestCountTitle.Layout = new ElementLayout(HAlignment.Left, VAlignment.Center, 0, 0, 0, 0, 116, 17);
            this.uiLabelLocalProbeTestCountTitle.Name = "uiLabelLocalProbeTestCountTitle";
            this.uiLabelLocalProbeTestCountTitle.TabIndex = 11;
            this.uiLabelLocalProbeTestCountTitle.Text = "Probe Test Count";
            // 
            // uiLabelLocalProbeSNTitle
            // 
            this.uiLabelLocalProbeSNTitle.Font = new Font("Verdana", 10F, FontStyle.Regular);
            this.uiLabelLocalProbeSNTitle.ForeColor = Color.White;
            this.uiLabelLocalProbeSNTitle.Layout = new ElementLayout(HAlignment.Left, VAlignment.Center, 0, 0, 0, 0, 76, 17);
            this.uiLabelLocalProbeSNTitle.Name = "uiLabelLocalProbeSNTitle";
            this.uiLabelLocalProbeSNTitle.TabIndex = 12;
            this.uiLabelLocalProbeSNTitle.Text = "Probe S/No";
            // 
            // uiLabelLocalProbeTypeTitle
            // 
            this.uiLabelLocalProbeTypeTitle.Font = new Font("Verdana", 10F, FontStyle.Regular);
            this.uiLabelLocalProbeTypeTitle.ForeColor = Color.White;
            this.uiLabelLocalProbeTypeTitle.Layout = new ElementLayout(HAlignment.Left, VAlignment.Center, 0, 0, 0, 0, 76, 17);
            this.uiLabelLocalProbeTypeTitle.Name = "uiLabelLocalProbeTypeTitle";
            this.uiLabelLocalProbeTypeTitle.TabIndex = 13;
            this.uiLabelLocalProbeTypeTitle.Text = "Probe Type";
            // 
            // uiPanelRemoteUnitInfo
            // 
            this.uiPanelRemoteUnitInfo.BorderColor = Color.Silver;
            this.uiPanelRemoteUnitInfo.BorderThickness = 2;
            this.uiPanelRemoteUnitInfo.Children.Add(this.uiLabelRemoteUnitTitle);
            this.uiPanelRemoteUnitInfo.Children.Add(this.uiGridPanelRemoteInfo);
            this.uiPanelRemoteUnitInfo.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 195);
            this.uiPanelRemoteUnitInfo.Name = "uiPanelRemoteUnitInfo";
            this.uiPanelRemoteUnitInfo.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanelRemoteUnitInfo.RoundedCornerRadius = 10;
            this.uiPanelRemoteUnitInfo.TabIndex = 1;
            // 
            // uiLabelRemoteUnitTitle
            // 
            this.uiLabelRemoteUnitTitle.Font = new Font("Verdana", 12F, FontStyle.Bold);
            this.uiLabelRemoteUnitTitle.ForeColor = Color.Cyan;
            this.uiLabelRemoteUnitTitle.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 9, 9, 0, 0, 112, 20);
            this.uiLabelRemoteUnitTitle.Name = "uiLabelRemoteUnitTitle";
            this.uiLabelRemoteUnitTitle.Text = "Remote Unit";
            // 
            // uiGridPanelRemoteInfo
            // 
            this.uiGridPanelRemoteInfo.Children.Add(this.uiLabelRemoteSN, 1, 0);
            this.uiGridPanelRemoteInfo.Children.Add(this.uiLabelRemoteHardwareRev, 1, 1);
            this.uiGridPanelRemoteInfo.Children.Add(this.uiLabelRemoteSoftwareVer, 1, 2);
            this.uiGridPanelRemoteInfo.Children.Add(this.uiLabelRemoteCalibrationDate, 1, 3);
            this.uiGridPanelRemoteInfo.Children.Add(this.uiLabelRemoteProbeType, 1, 4);
            this.uiGridPanelRemoteInfo.Children.Add(this.uiLabelRemoteProbeSN, 1, 5);
            this.uiGridPanelRemoteInfo.Children.Add(this.uiLabelRemoteProbeTestCount, 1, 6);
            this.uiGridPanelRemoteInfo.Children.Add(this.uiLabelRemoteProbeTestCountTitle, 0, 6);
            this.uiGridPanelRemoteInfo.Children.Add(this.uiLabelRemoteProbeSNTitle, 0, 5);
            this.uiGridPanelRemoteInfo.Children.Add(this.uiLabelRemoteProbeTypeTitle, 0, 4);
            this.uiGridPanelRemoteInfo.Children.Add(this.uiLabelRemoteCalibrationDateTitle, 0, 3);
            this.uiGridPanelRemoteInfo.Children.Add(this.uiLabelRemoteSoftwareVerTitle, 0, 2);
            this.uiGridPanelRemoteInfo.Children.Add(this.uiLabelRemoteHardwareRevTitle, 0, 1);
            this.uiGridPanelRemoteInfo.Children.Add(this.uiLabelRemoteSNTitle, 0, 0);
            this.uiGridPanelRemoteInfo.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelRemoteInfo.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelRemoteInfo.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 9, 29, 0, 0, 245, 148);
            this.uiGridPanelRemoteInfo.Name = "uiGridPanelRemoteInfo";
            this.uiGridPanelRemoteInfo.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelRemoteInfo.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelRemoteInfo.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelRemoteInfo.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelRemoteInfo.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelRemoteInfo.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelRemoteInfo.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
            this.uiGridPanelRemoteInfo.TabIndex = 1;
            // 
            // uiLabelRemoteSN
            // 
            this.uiLabelRemoteSN.AutoSize = false;
            this.uiLabelRemoteSN.Font = new Font("Arial", 10F, FontStyle.Regular);
            this.uiLabelRemoteSN.ForeColor = Color.White;
            this.uiLabelRemoteSN.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 122, 21);
            this.uiLabelRemoteSN.Name = "uiLabelRemoteSN";
            this.uiLabelRemoteSN.Text = "pw20100002";
            this.uiLabelRemoteSN.TextAlignment = Renvaren.Drawing.Alignment.Center;
            // 
            // uiLabelRemoteHardwareRev
            // 
            this.uiLabelRemoteHardwareRev.AutoSize = false;
            this.uiLabelRemoteHardwareRev.Font = new Font("Arial", 10F, FontStyle.Regular);
            this.uiLabelRemoteHardwareRev.ForeColor = Color.White;
            this.uiLabelRemoteHardwareRev.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 122, 21);
            this.uiLabelRemoteHardwareRev.Name = "uiLabelRemoteHardwareRev";
            this.uiLabelRemoteHardwareRev.TabIndex = 1;
            this.uiLabelRemoteHardwareRev.Text = "1.0";
            this.uiLabelRemoteHardwareRev.TextAlignment = Renvaren.Drawing.Alignment.Center;
            // 
            // uiLabelRemoteSoftwareVer
            // 
            this.uiLabelRemoteSoftwareVer.AutoSize = false;
            this.uiLabelRemoteSoftwareVer.Font = new Font("Arial", 10F, FontStyle.Regular);
            this.uiLabelRemoteSoftwareVer.ForeColor = Color.White;
            this.uiLabelRemoteSoftwareVer.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 122, 21);
            this.uiLabelRemoteSoftwareVer.Name = "uiLabelRemoteSoftwareVer";
            this.uiLabelRemoteSoftwareVer.TabIndex = 2;
            this.uiLabelRemoteSoftwareVer.Text = "6.1.4";
            this.uiLabelRemoteSoftwareVer.TextAlignment = Renvaren.Drawing.Alignment.Center;
            // 
            // uiLabelRemoteCalibrationDate
            // 
            this.uiLabelRemoteCalibrationDate.AutoSize = false;
            this.uiLabelRemoteCalibrationDate.Font = new Font("Arial", 10F, FontStyle.Regular);
            this.uiLabelRemoteCalibrationDate.ForeColor = Color.White;
            this.uiLabelRemoteCalibrationDate.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 122, 21);
            this.uiLabelRemoteCalibrationDate.Name = "uiLabelRemoteCalibrationDate";
            this.uiLabelRemoteCalibrationDate.TabIndex = 3;
            this.uiLabelRemoteCalibrationDate.Text = "02-May-2014";
            this.uiLabelRemoteCalibrationDate.TextAlignment = Renvaren.Drawing.Alignment.Center;
            // 
            // uiLabelRemoteProbeType
            // 
            this.uiLabelRemoteProbeType.AutoSize = false;
            this.uiLabelRemoteProbeType.Font = new Font("Arial", 10F, FontStyle.Regular);
            this.uiLabelRemoteProbeType.ForeColor = Color.White;
            this.uiLabelRemoteProbeType.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 122, 21);
            this.uiLabelRemoteProbeType.Name = "uiLabelRemoteProbeType";
            this.uiLabelRemoteProbeType.TabIndex = 4;
            this.uiLabelRemoteProbeType.Text = "Fiber SM";
            this.uiLabelRemoteProbeType.TextAlignment = Renvaren.Drawing.Alignment.Center;
            // 
            // uiLabelRemoteProbeSN
            // 
            this.uiLabelRemoteProbeSN.AutoSize = false;
            this.uiLabelRemoteProbeSN.Font = new Font("Arial", 10F, FontStyle.Regular);
            this.uiLabelRemoteProbeSN.ForeColor = Color.White;
            this.uiLabelRemoteProbeSN.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 122, 21);
            this.uiLabelRemoteProbeSN.Name = "uiLabelRemoteProbeSN";
            this.uiLabelRemoteProbeSN.TabIndex = 5;
            this.uiLabelRemoteProbeSN.Text = "psma-0021";
            this.uiLabelRemoteProbeSN.TextAlignment = Renvaren.Drawing.Alignment.Center;
            // 
            // uiLabelRemoteProbeTestCount
            // 
            this.uiLabelRemoteProbeTestCount.AutoSize = false;
            this.uiLabelRemoteProbeTestCount.Font = new Font("Arial", 10F, FontStyle.Regular);
            this.uiLabelRemoteProbeTestCount.ForeColor = Color.White;
            this.uiLabelRemoteProbeTestCount.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 122, 21);
            this.uiLabelRemoteProbeTestCount.Name = "uiLabelRemoteProbeTestCount";
            this.uiLabelRemoteProbeTestCount.TabIndex = 6;
            this.uiLabelRemoteProbeTestCount.Text = "1202";
            this.uiLabelRemoteProbeTestCount.TextAlignment = Renvaren.Drawing.Alignment.Center;
            // 
            // uiLabelRemoteProbeTestCountTitle
            // 
            this.uiLabelRemoteProbeTestCountTitle.Font = new Font("Arial", 10F, FontStyle.Regular);
            this.uiLabelRemoteProbeTestCountTitle.ForeColor = Color.White;
            this.uiLabelRemoteProbeTestCountTitle.Layout = new ElementLayout(HAlignment.Left, VAlignment.Center, 0, 0, 0, 0, 105, 15);
            this.uiLabelRemoteProbeTestCountTitle.Name = "uiLabelRemoteProbeTestCountTitle";
            this.uiLabelRemoteProbeTestCountTitle.TabIndex = 7;
            this.uiLabelRemoteProbeTestCountTitle.Text = "Probe Test Count";
            // 
            // uiLabelRemoteProbeSNTitle
            // 
            this.uiLabelRemoteProbeSNTitle.Font = new Font("Arial", 10F, FontStyle.Regular);
            this.uiLabelRemoteProbeSNTitle.ForeColor = Color.White;
            this.uiLabelRemoteProbeSNTitle.Layout = new ElementLayout(HAlignment.Left, VAlignment.Center, 0, 0, 0, 0, 69, 15);
            this.uiLabelRemoteProbeSNTitle.Name = "uiLabelRemoteProbeSNTitle";
            this.uiLabelRemoteProbeSNTitle.TabIndex = 8;
            this.uiLabelRemoteProbeSNTitle.Text = "Probe S/No";
            // 
            // uiLabelRemoteProbeTypeTitle
            // 
            this.uiLabelRemoteProbeTypeTitle.Font = new Font("Arial", 10F, FontStyle.Regular);
            this.uiLabelRemoteProbeTypeTitle.ForeColor = Color.White;
            this.uiLabelRemoteProbeTypeTitle.Layout = new ElementLayout(HAlignment.Left, VAlignment.Center, 0, 0, 0, 0, 69, 15);
            this.uiLabelRemoteProbeTypeTitle.Name = "uiLabelRemoteProbeTypeTitle";
            this.uiLabelRemoteProbeTypeTitle.TabIndex = 9;
            this.uiLabelRemoteProbeTypeTitle.Text = "Probe Type";
            // 
            // uiLabelRemoteCalibrationDateTitle
            // 
            this.uiLabelRemoteCalibrationDateTitle.Font = new Font("Arial", 10F, FontStyle.Regular);
            this.uiLabelRemoteCalibrationDateTitle.ForeColor = Color.White;
            this.uiLabelRemoteCalibrationDateTitle.Layout = new ElementLayout(HAlignment.Left, VAlignment.Center, 0, 0, 0, 0, 96, 15);
            this.uiLabelRemoteCalibrationDateTitle.Name = "uiLabelRemoteCalibrationDateTitle";
            this.uiLabelRemoteCalibrationDateTitle.TabIndex = 10;
            this.uiLabelRemoteCalibrationDateTitle.Text = "Calibration Date";
            // 
            // uiLabelRemoteSoftwareVerTitle
            // 
            this.uiLabelRemoteSoftwareVerTitle.Font = new Font("Arial", 10F, FontStyle.Regular);
            this.uiLabelRemoteSoftwareVerTitle.ForeColor = Color.White;
            this.uiLabelRemoteSoftwareVerTitle.Layout = new ElementLayout(HAlignment.Left, VAlignment.Center, 0, 0, 0, 0, 78, 15);
            this.uiLabelRemoteSoftwareVerTitle.Name = "uiLabelRemoteSoftwareVerTitle";
            this.uiLabelRemoteSoftwareVerTitle.TabIndex = 11;
            this.uiLabelRemoteSoftwareVerTitle.Text = "Software Ver";
            // 
            // uiLabelRemoteHardwareRevTitle
            // 
            this.uiLabelRemoteHardwareRevTitle.Font = new Font("Arial", 10F, FontStyle.Regular);
            this.uiLabelRemoteHardwareRevTitle.ForeColor = Color.White;
            this.uiLabelRemoteHardwareRevTitle.Layout = new ElementLayout(HAlignment.Left, VAlignment.Center, 0, 0, 0, 0, 86, 15);
            this.uiLabelRemoteHardwareRevTitle.Name = "uiLabelRemoteHardwareRevTitle";
            this.uiLabelRemoteHardwareRevTitle.TabIndex = 12;
            this.uiLabelRemoteHardwareRevTitle.Text = "Hardware Rev";
            // 
            // uiLabelRemoteSNTitle
            // 
            this.uiLabelRemoteSNTitle.Font = new Font("Arial", 10F, FontStyle.Regular);
            this.uiLabelRemoteSNTitle.ForeColor = Color.White;
            this.uiLabelRemoteSNTitle.Layout = new ElementLayout(HAlignment.Left, VAlignment.Center, 0, 0, 0, 0, 58, 15);
            this.uiLabelRemoteSNTitle.Name = "uiLabelRemoteSNTitle";
            this.uiLabelRemoteSNTitle.TabIndex = 13;
            this.uiLabelRemoteSNTitle.Text = "Unit S/No";
            // 
            // DeviceInfoMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "DeviceInfoMenu";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }

        #endregion


    }

}
