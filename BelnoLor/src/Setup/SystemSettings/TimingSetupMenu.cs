/*
 * A settings screen that lets the user pick a sleep interval and an auto power off interval from
 * two fixed lists, writes the picks into the shared system settings and returns to the previous
 * screen. Two private tables pair each list row with the number stored for it. SetupBeforeShow
 * reads the stored numbers and selects the matching rows, and Confirm turns the selected rows back
 * into numbers. ChangeFontAndDisplayText loads the row texts in the same order the tables use, so
 * any change to one list must be made in the table and the texts together. Back leaves without
 * saving, and the Confirm press is guarded so a repeat during saving is dropped.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using Sigma.Model.Utilities;
using BelnoLor.Common;
namespace BelnoLor.Setup.SystemSettings
{
    /// <summary>
    /// Screen for choosing the sleep and auto power off intervals. It shows the stored values, then
    /// saves and applies the ones the user picks.
    /// </summary>
    public class TimingSetupMenu : Common.CommonView, IViewCommonSetupBeforeShow, IChangeThemeDynamic
    {
        /// <summary>
        /// The row positions of the sleep list; the same order is used in GetListSleepInterval and
        /// ChangeFontAndDisplayText.
        /// </summary>
        private const int IDX_SLEEP_NEVER_SLEEP = 0;
        private const int IDX_SLEEP_10_MINS     = 1;
        private const int IDX_SLEEP_5_MINS      = 2;
        private const int IDX_SLEEP_3_MINS      = 3;
        private const int IDX_SLEEP_1_MINS      = 4;

        /// <summary>
        /// The row positions of the auto power off list; the same order is used in
        /// GetListAutoPowerOffInterval and ChangeFontAndDisplayText.
        /// </summary>
        private const int IDX_POWER_NEVER_SLEEP = 0;
        private const int IDX_POWER_30_MINS     = 1;
        private const int IDX_POWER_20_MINS     = 2;
        private const int IDX_POWER_10_MINS     = 3;
        private const int IDX_POWER_5_MINS      = 4;

        /// <summary>
        /// Set by uiButtonConfirm_Click for the duration of Confirm and released after it returns;
        /// no other code here touches it.
        /// </summary>
        InterLocker confirmLock = new InterLocker();
        
        public TimingSetupMenu()
            : base()
        {
            // InitializeComponent must run first, because the calls after it use the controls it
            // creates.
            this.InitializeComponent();
            this.initControls();
            this.initThemesLocal();
            this.initEvents();
            this.initDataSource();
        }

        /// <summary>
        /// Themes the container, footer buttons, panels and scroll bars and sets the footer images.
        /// The title labels and list views are themed in ChangeFontAndDisplayText instead, so a new
        /// label or list needs its theme call there.
        /// </summary>
        public void initThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(this.uiElementPanelControl);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonConfirm);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButton2);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonBack);
            ThemeManager.applyUIPanelTheme(this.uiPanelSleepInterval);
            ThemeManager.applyUIPanelTheme(this.uiPanelAutoPowerOff);
            ThemeManager.applyUIScrollBarTheme(this.uiScrollBarSleepInterval);
            ThemeManager.applyUIScrollBarTheme(this.uiScrollBarAutoPowerOff);

            // Only Back and Confirm get an image; uiButton2 is themed but gets no image and no
            // click handler in this class.
            this.uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(Skins.AbstractSkinTemplate.FooterButtonImgIDX.Back);
            this.uiButtonConfirm.Image = ThemeManager.GetImageFromFooterButtonImgList(Skins.AbstractSkinTemplate.FooterButtonImgIDX.Okay);
        }

        public void initControls()
        {
        }

        /// <summary>
        /// Only Back is wired here. Confirm's Click handler is attached in InitializeComponent, so
        /// attaching it here as well would run it twice for each press, because the lock is
        /// released between the two handlers.
        /// </summary>
        public void initEvents()
        {
            this.uiButtonBack.Click += new UIMouseEventHandler(uiButtonBack_Click);
        }

        public void initDataSource()
        {
        }

        private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            // Nothing is written, so any change to the selections is dropped; the next
            // SetupBeforeShow selects the rows matching the stored values again.
            Common.CommonView.mIStateMachineController.BackPrevUIState();
        }

        private void uiButtonConfirm_Click(object sender, UIMouseEventArgs e)
        {
            // Ignores a second press while Confirm is still running, so the settings are not
            // written twice. If Confirm throws, ReleaseLock is never reached and the lock stays
            // set.
            if (this.confirmLock.CheckLockAndSetIfFree())
            {
                this.Confirm();
                this.confirmLock.ReleaseLock();
            }
        }

        /// <summary>
        /// Pairs a list row index with the interval value stored for it. Both directions of the
        /// lookup use these pairs, so they must stay one-to-one.
        /// </summary>
        private class SleepAutoPowerIntervalData
        {
            /// <summary>
            /// Row position in the list view, 0 being the top row.
            /// </summary>
            public int index;
            /// <summary>
            /// The number written to the settings byte for that row; in the sleep table 100 stands
            /// for the never row.
            /// </summary>
            public int interval;

            public SleepAutoPowerIntervalData(int idx, int interv)
            {
                index = idx;
                interval = interv;
            }
        }
        
        /// <summary>
        /// Builds a new list on each call, so Confirm and SetupBeforeShow each work on their own
        /// copy. Example: row 2 maps to 5 and 5 maps back to row 2.
        /// </summary>
        private List<SleepAutoPowerIntervalData> GetListSleepInterval()
        {
            List<SleepAutoPowerIntervalData> lst = new List<SleepAutoPowerIntervalData>();

            // Row order must match the strings set in ChangeFontAndDisplayText, because the row
            // index is what the list view reports. The "Never Sleep" row is stored as 100, not 0,
            // so an old value of 0 would not match any row when the screen opens.
            lst.Add(new SleepAutoPowerIntervalData(0, 100));
            lst.Add(new SleepAutoPowerIntervalData(1, 10));
            lst.Add(new SleepAutoPowerIntervalData(2, 5));
            lst.Add(new SleepAutoPowerIntervalData(3, 3));
            lst.Add(new SleepAutoPowerIntervalData(4, 1));

            return lst;
        }

        /// <summary>
        /// Example: row 1 maps to 30, and a stored 30 maps back to row 1.
        /// </summary>
        private List<SleepAutoPowerIntervalData> GetListAutoPowerOffInterval()
        {
            List<SleepAutoPowerIntervalData> lst = new List<SleepAutoPowerIntervalData>();

            // Here the "never" row is stored as 0, unlike the sleep list's 100. Each row's value
            // must differ from the others so SetupBeforeShow can turn a stored value back into
            // exactly one row.
            lst.Add(new SleepAutoPowerIntervalData(0, 0));
            lst.Add(new SleepAutoPowerIntervalData(1, 30));
            lst.Add(new SleepAutoPowerIntervalData(2, 20));
            lst.Add(new SleepAutoPowerIntervalData(3, 10));
            lst.Add(new SleepAutoPowerIntervalData(4, 5));

            return lst;
        } 

        /// <summary>
        /// Maps the two selected rows to stored values, writes them to the system settings, applies
        /// them and returns to the previous screen.
        /// </summary>
        private void Confirm()
        {
            // SelectedIndex is the row position, so the same number means different values in the
            // two lists: row 3 gives 3 for sleep but 10 for auto power off.
            int index_sleep_selected = this.uiListViewSleepInterval.SelectedIndex;
            int index_power_selected = this.uiListViewAutoPowerOff.SelectedIndex;
            int interval_sleep_selected = 0;
            int interval_power_selected = 0;

            List<SleepAutoPowerIntervalData> lstSleepInterval = GetListSleepInterval();
            List<SleepAutoPowerIntervalData> lstPowerInterval = GetListAutoPowerOffInterval();

            // If no row is selected (SelectedIndex -1) or the index is not in the table, the value
            // stays 0 and 0 is what gets saved.
            foreach (SleepAutoPowerIntervalData data in lstSleepInterval)
            {
                // Example: with row 1 selected the loop stops at the second entry and the sleep
                // value becomes 10.
                if (data.index == index_sleep_selected)
                {
                    interval_sleep_selected = data.interval;
                    break;
                }
            }

            // Example: with row 0 selected the power value is 0, which is also the default. A
            // missing selection therefore saves the same value as the never row.
            foreach (SleepAutoPowerIntervalData data in lstPowerInterval)
            {
                if (data.index == index_power_selected)
                {
                    interval_power_selected = data.interval;
                    break;
                }
            }

            {
                // Fetches the whole settings record, changes only the two interval fields and
                // pushes the whole record back, so every other field keeps the value it had at
                // this fetch.
                Sigma.Model.Data.SystemSettingsData settingData = Common.CommonView.mAbstractActionController.ModelMediatorFacade.ManagedSystemSetting.FetchData();
                // The byte cast keeps every value in both tables intact, since the largest is 100.
                settingData.AutoPowerOffInterval = (byte)interval_power_selected;
                settingData.SleepInterval        = (byte)interval_sleep_selected;
                // Saving before applying means SetSleepAndAutoPowerOff works from the values just
                // stored.
                Common.CommonView.mAbstractActionController.ModelMediatorFacade.ManagedSystemSetting.PushDataToMemoryAndFile(settingData);
                Common.CommonView.mAbstractActionController.ModelMediatorFacade.SystemSettingsOps.SetSleepAndAutoPowerOff();
                // Leaving the screen is the last step, so it only happens after the save and apply
                // calls return without throwing.
                Common.CommonView.mIStateMachineController.BackPrevUIState();
            }
        }

        /// <summary>
        /// Selects the rows that match the stored settings before the screen is shown.
        /// </summary>
        public void SetupBeforeShow()
        {
            // The byte fields widen to int here so they compare directly with the table values.
            Sigma.Model.Data.SystemSettingsData settingData = Common.CommonView.mAbstractActionController.ModelMediatorFacade.ManagedSystemSetting.FetchData();
            int autoPowerOffInterval = settingData.AutoPowerOffInterval;
            int sleepInterval = settingData.SleepInterval;
            List<SleepAutoPowerIntervalData> lstSleepInterval = GetListSleepInterval();
            List<SleepAutoPowerIntervalData> lstPowerInterval = GetListAutoPowerOffInterval();

            // A stored value that matches no row leaves the list's previous selection as it was.
            // With the sleep table, a stored 0 is such a value.
            foreach (SleepAutoPowerIntervalData data in lstSleepInterval)
            {
                // Example: a stored sleep value of 5 matches the entry (2, 5), so row 2 is
                // selected and the loop stops.
                if (data.interval == sleepInterval)
                {
                    this.uiListViewSleepInterval.SelectedIndex = data.index;
                    break;
                }
            }

            foreach (SleepAutoPowerIntervalData data in lstPowerInterval)
            {
                // A stored 0 matches the first entry and selects row 0, the never power off row.
                if (data.interval == autoPowerOffInterval)
                {
                    this.uiListViewAutoPowerOff.SelectedIndex = data.index;
                    break;
                }
            }
        }

        /// <summary>
        /// Themes the two titles and list views, then sets their texts from langMgr. These texts
        /// replace the English ones set in InitializeComponent.
        /// </summary>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            ThemeManager.applyUILabelHeaderTheme(this.uiLabelSleepIntervalTitle);
            ThemeManager.applyUILabelHeaderTheme(this.uiLabelAutoPowerOffTitle);
            ThemeManager.applyUIListViewTheme(this.uiListViewSleepInterval, true);
            ThemeManager.applyUIListViewTheme(this.uiListViewAutoPowerOff, true);

            this.uiLabelSleepIntervalTitle.Text = langMgr.GetString(LanguageKey.SleepInterval);
            this.uiLabelAutoPowerOffTitle.Text = langMgr.GetString(LanguageKey.AutoPowerOff);

            // Each string is fetched once; the ten and five minute strings are used in both lists.
            string strTenMins = langMgr.GetString(LanguageKey.TenMinutes);
            string strFiveMins = langMgr.GetString(LanguageKey.FiveMinutes);
            string strNeverSleep = langMgr.GetString(LanguageKey.NeverSleep);
            string strThreeMins = langMgr.GetString(LanguageKey.ThreeMinutes);
            string strOneMin = langMgr.GetString(LanguageKey.OneMinute);
            string strNeverPowerOff = langMgr.GetString(LanguageKey.NeverPowerOff);
            string strThirtyMins = langMgr.GetString(LanguageKey.ThirtyMinutes); 
            string strTwentyMins = langMgr.GetString(LanguageKey.TwentyMinutes);

            // Order must match GetListSleepInterval: the row index is what Confirm turns into the
            // saved value.
            this.uiListViewSleepInterval.StringData = new string[]{strNeverSleep, strTenMins, strFiveMins, strThreeMins, strOneMin};
            // Order must match GetListAutoPowerOffInterval. strTenMins and strFiveMins are shared
            // with the sleep list.
            this.uiListViewAutoPowerOff.StringData = new string[] { strNeverPowerOff, strThirtyMins, strTwentyMins, strTenMins, strFiveMins};
        }

        #region Designer Generated
        /// <summary>
        /// Disposes the components container only when called with disposing true and the container
        /// exists, then lets the base class dispose the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support 
        /// - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
            this.uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
            this.uiButtonConfirm = new Renvaren.UIElements.UIButton();
            this.uiButton2 = new Renvaren.UIElements.UIButton();
            this.uiButtonBack = new Renvaren.UIElements.UIButton();
            this.uiGridPanelBody = new Renvaren.UIElements.UIGridPanel();
            this.uiPanelSleepInterval = new Renvaren.UIElements.UIPanel();
            this.uiLabelSleepIntervalTitle = new Renvaren.UIElements.UILabel();
            this.uiListViewSleepInterval = new Renvaren.UIElements.UIListView();
            this.uiScrollBarSleepInterval = new Renvaren.UIElements.UIScrollBar();
            this.uiPanelAutoPowerOff = new Renvaren.UIElements.UIPanel();
            this.uiLabelAutoPowerOffTitle = new Renvaren.UIElements.UILabel();
            this.uiListViewAutoPowerOff = new Renvaren.UIElements.UIListView();
            this.uiScrollBarAutoPowerOff = new Renvaren.UIElements.UIScrollBar();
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
            this.uiGridPanel.Children.Add(this.uiGridPanelBody, 0, 0);
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60, Renvaren.UIElements.GridLineValueType.Absolute, true));
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonConfirm, 2, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButton2, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            // 
            // uiButtonConfirm
            // 
            this.uiButtonConfirm.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonConfirm.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonConfirm.IsFocusable = false;
            this.uiButtonConfirm.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 90, 60);
            this.uiButtonConfirm.Name = "uiButtonConfirm";
            this.uiButtonConfirm.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonConfirm.TextImageRelation = Renvaren.UIElements.TextImageRelation.ImageBeforeText;
            this.uiButtonConfirm.Click += new Renvaren.UIElements.UIMouseEventHandler(this.uiButtonConfirm_Click);
            // 
            // uiButton2
            // 
            this.uiButton2.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButton2.IsFocusable = false;
            this.uiButton2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 90, 60);
            this.uiButton2.Name = "uiButton2";
            this.uiButton2.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButton2.TabIndex = 1;
            // 
            // uiButtonBack
            // 
            this.uiButtonBack.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonBack.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonBack.IsFocusable = false;
            this.uiButtonBack.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 90, 60);
            this.uiButtonBack.Name = "uiButtonBack";
            this.uiButtonBack.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonBack.TabIndex = 2;
            // 
            // uiGridPanelBody
            // 
            this.uiGridPanelBody.Children.Add(this.uiPanelSleepInterval, 0, 0);
            this.uiGridPanelBody.Children.Add(this.uiPanelAutoPowerOff, 0, 1);
            this.uiGridPanelBody.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelBody.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 272, 390);
            this.uiGridPanelBody.Name = "uiGridPanelBody";
            this.uiGridPanelBody.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelBody.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelBody.TabIndex = 1;
            // 
            // uiPanelSleepInterval
            // 
            this.uiPanelSleepInterval.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelSleepInterval.BorderThickness = 2;
            this.uiPanelSleepInterval.Children.Add(this.uiLabelSleepIntervalTitle);
            this.uiPanelSleepInterval.Children.Add(this.uiListViewSleepInterval);
            this.uiPanelSleepInterval.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 272, 195);
            this.uiPanelSleepInterval.Name = "uiPanelSleepInterval";
            this.uiPanelSleepInterval.Padding = new Renvaren.UIElements.Thickness(2, 2, 2, 2);
            this.uiPanelSleepInterval.RoundedCornerRadius = 10;
            // 
            // uiLabelSleepIntervalTitle
            // 
            this.uiLabelSleepIntervalTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.uiLabelSleepIntervalTitle.ForeColor = System.Drawing.Color.Cyan;
            this.uiLabelSleepIntervalTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 9, 0, 0, 128, 20);
            this.uiLabelSleepIntervalTitle.Name = "uiLabelSleepIntervalTitle";
            this.uiLabelSleepIntervalTitle.Text = "Sleep Interval";
            // 
            // uiListViewSleepInterval
            // 
            this.uiListViewSleepInterval.BackColor = System.Drawing.Color.Transparent;
            this.uiListViewSleepInterval.BorderColor = System.Drawing.Color.Silver;
            this.uiListViewSleepInterval.CellMinimumSize = new System.Drawing.Size(30, 40);
            this.uiListViewSleepInterval.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiListViewSleepInterval.ForeColor = System.Drawing.Color.White;
            this.uiListViewSleepInterval.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 30, 0, 0, 245, 151);
            this.uiListViewSleepInterval.Name = "uiListViewSleepInterval";
            this.uiListViewSleepInterval.ScrollBarsMode = Renvaren.UIElements.ScrollBarsMode.OverContent;
            this.uiListViewSleepInterval.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.uiListViewSleepInterval.SelectedFont = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold);
            this.uiListViewSleepInterval.StringData = new string[] {
        "Never Sleep",
        "10 Minutes",
        "5 Minutes",
        "3 Minutes",
        "1 Minutes"};
            this.uiListViewSleepInterval.TabIndex = 2;
            this.uiListViewSleepInterval.VerticalScrollBarSize = 30;
            this.uiListViewSleepInterval.VerticalScroller = this.uiScrollBarSleepInterval;
            // 
            // uiScrollBarSleepInterval
            // 
            this.uiScrollBarSleepInterval.ArrowButtonsLayout = Renvaren.UIElements.ScrollBarArrowButtonsLayout.End;
            this.uiScrollBarSleepInterval.BackgroundGradient = new Renvaren.Drawing.GradientColor(System.Drawing.Color.Black, Renvaren.Drawing.FillDirection.Vertical);
            this.uiScrollBarSleepInterval.DownButton.Visible = false;
            this.uiScrollBarSleepInterval.LargeChange = 230;
            this.uiScrollBarSleepInterval.MinimalThumbSize = 40;
            this.uiScrollBarSleepInterval.Name = "uiScrollBarSleepInterval";
            this.uiScrollBarSleepInterval.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.uiScrollBarSleepInterval.SmallChange = 230;
            this.uiScrollBarSleepInterval.UpButton.Visible = false;
            // 
            // uiPanelAutoPowerOff
            // 
            this.uiPanelAutoPowerOff.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelAutoPowerOff.BorderThickness = 2;
            this.uiPanelAutoPowerOff.Children.Add(this.uiLabelAutoPowerOffTitle);
            this.uiPanelAutoPowerOff.Children.Add(this.uiListViewAutoPowerOff);
            this.uiPanelAutoPowerOff.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 272, 195);
            this.uiPanelAutoPowerOff.Name = "uiPanelAutoPowerOff";
            this.uiPanelAutoPowerOff.Padding = new Renvaren.UIElements.Thickness(2, 2, 2, 2);
            this.uiPanelAutoPowerOff.RoundedCornerRadius = 10;
            this.uiPanelAutoPowerOff.TabIndex = 1;
            // 
            // uiLabelAutoPowerOffTitle
            // 
            this.uiLabelAutoPowerOffTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.uiLabelAutoPowerOffTitle.ForeColor = System.Drawing.Color.Cyan;
            this.uiLabelAutoPowerOffTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 9, 0, 0, 138, 20);
            this.uiLabelAutoPowerOffTitle.Name = "uiLabelAutoPowerOffTitle";
            this.uiLabelAutoPowerOffTitle.Text = "Auto Power Off";
            // 
            // uiListViewAutoPowerOff
            // 
            this.uiListViewAutoPowerOff.BackColor = System.Drawing.Color.Transparent;
            this.uiListViewAutoPowerOff.BorderColor = System.Drawing.Color.Silver;
            this.uiListViewAutoPowerOff.CellMinimumSize = new System.Drawing.Size(30, 40);
            this.uiListViewAutoPowerOff.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
            this.uiListViewAutoPowerOff.ForeColor = System.Drawing.Color.White;
            this.uiListViewAutoPowerOff.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 30, 0, 0, 247, 150);
            this.uiListViewAutoPowerOff.Name = "uiListViewAutoPowerOff";
            this.uiListViewAutoPowerOff.ScrollBarsMode = Renvaren.UIElements.ScrollBarsMode.OverContent;
            this.uiListViewAutoPowerOff.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.uiListViewAutoPowerOff.SelectedFont = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold);
            this.uiListViewAutoPowerOff.StringData = new string[] {
        "Never Power Off",
        "30 Minutes",
        "20 Minutes",
        "10 Minutes",
        "5 Minutes"};
            this.uiListViewAutoPowerOff.TabIndex = 2;
            this.uiListViewAutoPowerOff.VerticalScrollBarSize = 30;
            this.uiListViewAutoPowerOff.VerticalScroller = this.uiScrollBarAutoPowerOff;
            // 
            // uiScrollBarAutoPowerOff
            // 
            this.uiScrollBarAutoPowerOff.ArrowButtonsLayout = Renvaren.UIElements.ScrollBarArrowButtonsLayout.End;
            this.uiScrollBarAutoPowerOff.BackgroundGradient = new Renvaren.Drawing.GradientColor(System.Drawing.Color.Black, Renvaren.Drawing.FillDirection.Vertical);
            this.uiScrollBarAutoPowerOff.DownButton.Visible = false;
            this.uiScrollBarAutoPowerOff.LargeChange = 230;
            this.uiScrollBarAutoPowerOff.MinimalThumbSize = 40;
            this.uiScrollBarAutoPowerOff.Name = "uiScrollBarAutoPowerOff";
            this.uiScrollBarAutoPowerOff.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.uiScrollBarAutoPowerOff.SmallChange = 230;
            this.uiScrollBarAutoPowerOff.UpButton.Visible = false;
            // 
            // TimingSetupMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "TimingSetupMenu";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Read only by Dispose, which skips it while it is null.
        /// </summary>
        private IContainer components;
        private UIElementPanelControl uiElementPanelControl;
        private UIGridPanel uiGridPanel;
        private UIGridPanel uiGridPanelButtonFooter;
        /// <summary>
        /// Its Click is attached to uiButtonConfirm_Click in InitializeComponent, not in
        /// initEvents.
        /// </summary>
        private UIButton uiButtonConfirm;
        private UIButton uiButton2;
        private UIButton uiButtonBack;
        private UIGridPanel uiGridPanelBody;
        private UIPanel uiPanelSleepInterval;
        private UILabel uiLabelSleepIntervalTitle;
        private UIPanel uiPanelAutoPowerOff;
        /// <summary>
        /// Its StringData row order must match GetListSleepInterval, since Confirm and
        /// SetupBeforeShow go through SelectedIndex.
        /// </summary>
        private UIListView uiListViewSleepInterval;
        private UILabel uiLabelAutoPowerOffTitle;
        /// <summary>
        /// Its StringData row order must match GetListAutoPowerOffInterval for the same reason.
        /// </summary>
        private UIListView uiListViewAutoPowerOff;
        /// <summary>
        /// Set as the sleep list view's VerticalScroller in InitializeComponent, so that list
        /// scrolls with this bar.
        /// </summary>
        private UIScrollBar uiScrollBarSleepInterval;
        private UIScrollBar uiScrollBarAutoPowerOff;
        #endregion

    }
}
