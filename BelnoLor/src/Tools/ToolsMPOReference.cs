/*
 * Shows the result of an MPO set-reference run: twelve power readings beside a fiber map image,
 * with Back and Retest buttons in a footer. A strategy object set from outside through setStrategy
 * supplies the screen title, decides what Retest does and picks which map updateReference draws.
 * Both nested strategies and the view reach settings, test operations and the state machine
 * through CommonView's static mAbstractActionController. The constructor builds the controls,
 * themes them and wires the two buttons. setStrategy must come before SetupBeforeShow or a Retest
 * click, because both dereference the strategy. updateReference reads the latest result and
 * rebuilds the labels and the map through the view's invoke helper.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Renvaren.Controls.OutlookControls;
using Renvaren.Net;
using Renvaren.UIElements;
using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using Sigma.Model.Utilities;
using BelnoLor.Common;
using BelnoLor.Skins;

namespace BelnoLor.Tools
{
    /// <summary>
    /// The view keeps two pieces of state between calls: the current strategy, and the fiber map
    /// bitmap held by uiImagePolarity.
    /// </summary>
    public class ToolsMPOReference : CommonView, IViewCommonSetupBeforeShow, IChangeThemeDynamic, IViewMPOReferenceUpdate
    {
        /// <summary>
        /// Null until setStrategy runs. SetupBeforeShow and the Retest click dereference it.
        /// updateReference only type-tests it, so there a null strategy draws the ReferenceMap.
        /// </summary>
        private IMPOSetReferenceStrategy strategy;

        private System.ComponentModel.IContainer components;
        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private Renvaren.UIElements.UIGridPanel uiGridPanel;
        private Renvaren.UIElements.UIGridPanel uiGridPanelButtonFooter;
        private Renvaren.UIElements.UIButton uiButtonBack;
        private Renvaren.UIElements.UIButton uiButton2;
        private Renvaren.UIElements.UIButton uiButtonRetest;
        private Renvaren.UIElements.UIPanel uiPanelReference;
        private Renvaren.UIElements.UILabel uiLabelReferenceTitle;
        private Renvaren.UIElements.UILabel uiLabelSelectedChannel;
        private Renvaren.UIElements.UILabel uiLabelDeselectedChannels;
        private Renvaren.UIElements.UIGridPanel uiGridPanelReference;
        private Renvaren.UIElements.UILabel uiLabelChannelsTitle;
        private Renvaren.UIElements.UILabel uiLabelAbsPowerTitle;
        /// <summary>
        /// Shows the bitmap built by updateReference. Each refresh disposes the bitmap it replaces.
        /// </summary>
        private Renvaren.UIElements.UIImage uiImagePolarity;
        /// <summary>
        /// uiLabelAbsPower1 to uiLabelAbsPower12 show power[0] to power[11] of the MPO result, one
        /// reading each.
        /// </summary>
        private Renvaren.UIElements.UILabel uiLabelAbsPower1;
        private Renvaren.UIElements.UILabel uiLabelAbsPower2;
        private Renvaren.UIElements.UILabel uiLabelAbsPower3;
        private Renvaren.UIElements.UILabel uiLabelAbsPower4;
        private Renvaren.UIElements.UILabel uiLabelAbsPower5;
        private Renvaren.UIElements.UILabel uiLabelAbsPower6;
        private Renvaren.UIElements.UILabel uiLabelAbsPower7;
        private Renvaren.UIElements.UILabel uiLabelAbsPower8;
        private Renvaren.UIElements.UILabel uiLabelAbsPower9;
        private Renvaren.UIElements.UILabel uiLabelAbsPower10;
        private Renvaren.UIElements.UILabel uiLabelAbsPower11;
        private Renvaren.UIElements.UILabel uiLabelAbsPower12;

        /// <summary>
        /// Chooses the title and the rerun action for the screen. The view holds one strategy, set
        /// from outside through setStrategy.
        /// </summary>
        public interface IMPOSetReferenceStrategy {
            /// <summary>
            /// Read by SetupBeforeShow each time the screen is shown.
            /// </summary>
            string Title { get; }
            /// <summary>
            /// Called by the Retest button's click handler.
            /// </summary>
            void clickRetest();
        }

        /// <summary>
        /// Normal mode: the title uses SET_REF_MODE_NORMAL, and rerunning calls performSetReference
        /// with true.
        /// </summary>
        public class MPOSetReferenceMode : IMPOSetReferenceStrategy {
            /// <summary>
            /// The string is looked up on every read, so it follows whatever language is active
            /// when the screen is shown.
            /// </summary>
            public string Title { get { return mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.SET_REF_MODE_NORMAL); } }
            public void clickRetest() { mAbstractActionController.AutoTestOps.performSetReference(true); }
        }

        /// <summary>
        /// Fiber map mode: the title uses SET_REF_MODE_FIBER_MAP, and rerunning calls
        /// performSetReference with false.
        /// </summary>
        public class MPOFiberMapMode : IMPOSetReferenceStrategy {
            public string Title { get { return mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.SET_REF_MODE_FIBER_MAP); } }
            public void clickRetest() { mAbstractActionController.AutoTestOps.performSetReference(false); }
        }

        /// <summary>
        /// The controls must exist before themes and events can be applied to them, so
        /// InitializeComponent runs first.
        /// </summary>
        public ToolsMPOReference()
        {
            InitializeComponent();
            initThemesLocal();
            initEvents();
        }

        /// <summary>
        /// Themes the panel, the footer buttons, the image and the twelve power labels. The title,
        /// legend and column header labels are themed in ChangeFontAndDisplayText instead.
        /// </summary>
        public void initThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(this.uiElementPanelControl);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonBack);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButton2);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonRetest);

            ThemeManager.applyUIPanelTheme(this.uiPanelReference);
            ThemeManager.applyUIImageTheme(this.uiImagePolarity);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelAbsPower1);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelAbsPower2);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelAbsPower3);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelAbsPower4);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelAbsPower5);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelAbsPower6);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelAbsPower7);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelAbsPower8);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelAbsPower9);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelAbsPower10);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelAbsPower11);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelAbsPower12);
            // Only Back and Retest get footer images. uiButton2 is themed but gets no image and no
            // click handler.
            this.uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
            this.uiButtonRetest.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.SetRef);
        }

        /// <summary>
        /// Each call adds another handler to each button, so it must run only once, as the
        /// constructor does. A second call would run every click twice.
        /// </summary>
        public void initEvents()
        {
            uiButtonBack.Click += new UIMouseEventHandler(uiButtonBack_Click);
            uiButtonRetest.Click += new UIMouseEventHandler(uiButtonRetest_Click);
        }

        /// <summary>
        /// The new strategy acts at once for Retest and for the next updateReference. A title
        /// already on screen changes only at the next SetupBeforeShow.
        /// </summary>
        public void setStrategy(IMPOSetReferenceStrategy s) {
            this.strategy = s;
        }

        void uiButtonRetest_Click(object sender, UIMouseEventArgs e)
        {
            // strategy is only set through setStrategy, so a click before then finds it null.
            strategy.clickRetest();
        }

        void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            // Going back is left to the state machine, which returns to the previous UI state.
            CommonView.mAbstractActionController.ModelMediatorFacade.StateMachineController.BackPrevUIState();
        }

        /// <summary>
        /// Runs before the view is shown, every time it is shown.
        /// </summary>
        public void SetupBeforeShow()
        {
            // The title comes from the strategy, so setStrategy has to be called before the screen
            // is shown.
            this.uiLabelReferenceTitle.Text = strategy.Title;
        }

        /// <summary>
        /// Refreshes the twelve power labels and the fiber map from the latest MPO auto test
        /// result.
        /// </summary>
        public void updateReference()
        {
            // The body reads the settings and the result first, then the labels, then the image.
            // Everything it shows comes from one fetch of the result.
            DelegateVoidReturnVoidParam del = new DelegateVoidReturnVoidParam(() =>
            {
                ConsolidatedSettings tempCS;
                // The settings are fetched for the channel under test, which is passed to the
                // fiber map.
                tempCS = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
                // The marshaller supplies the MpoTestResultUnmanaged whose power array and two
                // maps feed the rest of this body.
                UnmanagedDataMarshaller<MpoTestResultUnmanaged> marshaller = new UnmanagedDataMarshaller<MpoTestResultUnmanaged>(false, UnmanageDataMarshallerTypeE.MpoTestResultUnmanaged);
                // The result is read once per refresh, so the labels and the map cannot mix two
                // different results.
                MpoTestResultUnmanaged mpoTestRes = marshaller.GetStructure();
                // Each power entry, index 0 to 11, goes to label 1 to 12 in order, and label N
                // sits in grid row N beside the fiber map. The power array needs at least twelve
                // entries.
                this.uiLabelAbsPower1.Text   = parseMPOReadings(mpoTestRes.power[0]);
                this.uiLabelAbsPower2.Text   = parseMPOReadings(mpoTestRes.power[1]);
                this.uiLabelAbsPower3.Text   = parseMPOReadings(mpoTestRes.power[2]);
                this.uiLabelAbsPower4.Text   = parseMPOReadings(mpoTestRes.power[3]);
                this.uiLabelAbsPower5.Text   = parseMPOReadings(mpoTestRes.power[4]);
                this.uiLabelAbsPower6.Text   = parseMPOReadings(mpoTestRes.power[5]);
                this.uiLabelAbsPower7.Text   = parseMPOReadings(mpoTestRes.power[6]);
                this.uiLabelAbsPower8.Text   = parseMPOReadings(mpoTestRes.power[7]);
                this.uiLabelAbsPower9.Text   = parseMPOReadings(mpoTestRes.power[8]);
                this.uiLabelAbsPower10.Text  = parseMPOReadings(mpoTestRes.power[9]);
                this.uiLabelAbsPower11.Text  = parseMPOReadings(mpoTestRes.power[10]);
                // A reading of 9999 here shows "-", and 1234 shows "12.34", both through
                // parseMPOReadings.
                this.uiLabelAbsPower12.Text  = parseMPOReadings(mpoTestRes.power[11]);
                // The fiber map mode draws the measured ConnectionMap against the ReferenceMap, the
                // set reference mode the ReferenceMap itself; the image is built at the current
                // size of uiImagePolarity, which spans rows 1 to 12 of the reference grid.
                Image mapImage              = mAbstractActionController.ModelMediatorFacade.MPOOps.getMPOFiberMap(strategy is MPOFiberMapMode ? mpoTestRes.ConnectionMap : mpoTestRes.ReferenceMap, mpoTestRes.ReferenceMap, tempCS.TestSettingsMPO.loss_limit.channelUnderTest, uiImagePolarity.Size);
                // The previous fiber map is disposed before the new one is assigned, so each
                // refresh releases the image it replaces instead of holding every bitmap built so
                // far.
                if(uiImagePolarity.Image!=null)
                    uiImagePolarity.Image.Dispose();
                // The new bitmap is owned by uiImagePolarity until the next refresh disposes it.
                uiImagePolarity.Image = mapImage;
            });

            // The body touches controls, so it is handed to ViewMethodAutoInvokeIfNeeded with this
            // view instead of running directly on the calling thread.
            mAbstractActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(this, del);
        }

        /// <summary>
        /// Turns a raw reading into the text of one power label.
        /// </summary>
        private string parseMPOReadings(short reading)
        {
            // Readings of 9999 or more show as "-" rather than a number. Other readings are
            // hundredths, so 1234 shows as "12.34" and -550 as "-5.50".
            if (reading >= 9999)
                return "-";
            else
                return String.Format("{0:0.00}", reading * 0.01f);
        }

        /// <summary>
        /// Theme colours are applied first, then the two legend labels are given fixed colours
        /// (LimeGreen for selected, Orange for deselected), so a later theme call would replace
        /// these colours.
        /// </summary>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            // The header theme is applied to the title label, but its text is set only in
            // SetupBeforeShow from the strategy.
            ThemeManager.applyUILabelHeaderTheme(this.uiLabelReferenceTitle);
            ThemeManager.applyUiLabelTheme(this.uiLabelSelectedChannel, FontTypeSizeE.Pt9, ThemeColorE.HighlightTextColor);
            ThemeManager.applyUiLabelTheme(this.uiLabelDeselectedChannels, FontTypeSizeE.Pt9, ThemeColorE.HighlightTextColor);
            ThemeManager.applyUiLabelTheme(this.uiLabelAbsPowerTitle, FontTypeSizeE.Pt9, ThemeColorE.HighlightTextColor);
            ThemeManager.applyUiLabelTheme(this.uiLabelChannelsTitle, FontTypeSizeE.Pt9, ThemeColorE.HighlightTextColor);

            // These two assignments must stay after the applyUiLabelTheme calls, or the theme
            // colour would replace them.
            this.uiLabelSelectedChannel.ForeColor = Color.LimeGreen;
            this.uiLabelDeselectedChannels.ForeColor = Color.Orange;


            // The texts come from the langMgr passed in. The strategy titles read the controller's
            // LanguageMgrController instead.
            this.uiLabelSelectedChannel.Text = langMgr.GetString(LanguageKey.CHANNELS_SELECTED);
            this.uiLabelDeselectedChannels.Text = langMgr.GetString(LanguageKey.CHANNELS_DESELECTED);
            this.uiLabelChannelsTitle.Text = langMgr.GetString(LanguageKey.CHANNEL);
            this.uiLabelAbsPowerTitle.Text = langMgr.GetString(LanguageKey.POWER_ABS_DIFF);
        }

        #region Restored designer functions

        /// <summary>
        /// Releases components when disposing is true, then lets the base class release its own
        /// resources.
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
        /// The root grid has two rows: the reference panel takes the percentage row and the footer
        /// a fixed 60-pixel row. The footer splits into three equal columns for Back, uiButton2 and
        /// Retest. The reference grid has thirteen rows. Row 0 holds the column titles, and column
        /// 0 is a fixed 100 pixels wide for the power labels. Column 1 takes the rest of the width
        /// for the image. The grid starts at y 29 and is 288 high, so it ends at 317, above the
        /// legend labels at 325 and 354.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
            this.uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
            this.uiButtonBack = new Renvaren.UIElements.UIButton();
            this.uiButton2 = new Renvaren.UIElements.UIButton();
            this.uiButtonRetest = new Renvaren.UIElements.UIButton();
            this.uiPanelReference = new Renvaren.UIElements.UIPanel();
            this.uiLabelReferenceTitle = new Renvaren.UIElements.UILabel();
            this.uiLabelSelectedChannel = new Renvaren.UIElements.UILabel();
            this.uiLabelDeselectedChannels = new Renvaren.UIElements.UILabel();
            this.uiGridPanelReference = new Renvaren.UIElements.UIGridPanel();
            this.uiLabelChannelsTitle = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPowerTitle = new Renvaren.UIElements.UILabel();
            this.uiImagePolarity = new Renvaren.UIElements.UIImage();
            this.uiLabelAbsPower1 = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPower2 = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPower3 = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPower4 = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPower5 = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPower6 = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPower7 = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPower8 = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPower9 = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPower10 = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPower11 = new Renvaren.UIElements.UILabel();
            this.uiLabelAbsPower12 = new Renvaren.UIElements.UILabel();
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
            this.uiGridPanel.Children.Add(this.uiPanelReference, 0, 0);
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60, Renvaren.UIElements.GridLineValueType.Absolute));
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButton2, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonRetest, 2, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage));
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
            // uiButtonRetest
            // 
            this.uiButtonRetest.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonRetest.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonRetest.IsFocusable = false;
            this.uiButtonRetest.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonRetest.Name = "uiButtonRetest";
            this.uiButtonRetest.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonRetest.TabIndex = 2;
            // 
            // uiPanelReference
            // 
            this.uiPanelReference.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.None;
            this.uiPanelReference.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelReference.BorderThickness = 2;
            this.uiPanelReference.Children.Add(this.uiLabelReferenceTitle);
            this.uiPanelReference.Children.Add(this.uiLabelSelectedChannel);
            this.uiPanelReference.Children.Add(this.uiLabelDeselectedChannels);
            this.uiPanelReference.Children.Add(this.uiGridPanelReference);
            this.uiPanelReference.EnableScroll = false;
            this.uiPanelReference.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiPanelReference.Name = "uiPanelReference";
            this.uiPanelReference.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanelReference.RoundedCornerRadius = 10;
            this.uiPanelReference.TabIndex = 1;
            // 
            // uiLabelReferenceTitle
            // 
            this.uiLabelReferenceTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.uiLabelReferenceTitle.ForeColor = Color.Cyan;
            this.uiLabelReferenceTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 9, 0, 0, 126, 20);
            this.uiLabelReferenceTitle.Name = "uiLabelReferenceTitle";
            this.uiLabelReferenceTitle.Text = "Set Reference";
            // 
            // uiLabelSelectedChannel
            // 
            this.uiLabelSelectedChannel.AutoSize = false;
            this.uiLabelSelectedChannel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 325, 0, 0, 218, 18);
            this.uiLabelSelectedChannel.Name = "uiLabelSelectedChannel";
            this.uiLabelSelectedChannel.TabIndex = 5;
            this.uiLabelSelectedChannel.Text = "SELECTED Channels";
            // 
            // uiLabelDeselectedChannels
            // 
            this.uiLabelDeselectedChannels.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 354, 0, 0, 127, 15);
            this.uiLabelDeselectedChannels.Name = "uiLabelDeselectedChannels";
            this.uiLabelDeselectedChannels.TabIndex = 6;
            this.uiLabelDeselectedChannels.Text = "DE-SELECTED Channels";
            // 
            // uiGridPanelReference
            // 
            this.uiGridPanelReference.Children.Add(this.uiLabelChannelsTitle, 1, 0);
            this.uiGridPanelReference.Children.Add(this.uiLabelAbsPowerTitle, 0, 0);
            this.uiGridPanelReference.Children.Add(this.uiImagePolarity, 1, 1, 1, 12);
            this.uiGridPanelReference.Children.Add(this.uiLabelAbsPower1, 0, 1);
            this.uiGridPanelReference.Children.Add(this.uiLabelAbsPower2, 0, 2);
            this.uiGridPanelReference.Children.Add(this.uiLabelAbsPower3, 0, 3);
            this.uiGridPanelReference.Children.Add(this.uiLabelAbsPower4, 0, 4);
            this.uiGridPanelReference.Children.Add(this.uiLabelAbsPower5, 0, 5);
            this.uiGridPanelReference.Children.Add(this.uiLabelAbsPower6, 0, 6);
            this.uiGridPanelReference.Children.Add(this.uiLabelAbsPower7, 0, 7);
            this.uiGridPanelReference.Children.Add(this.uiLabelAbsPower8, 0, 8);
            this.uiGridPanelReference.Children.Add(this.uiLabelAbsPower9, 0, 9);
            this.uiGridPanelReference.Children.Add(this.uiLabelAbsPower10, 0, 10);
            this.uiGridPanelReference.Children.Add(this.uiLabelAbsPower11, 0, 11);
            this.uiGridPanelReference.Children.Add(this.uiLabelAbsPower12, 0, 12);
            this.uiGridPanelReference.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Absolute));
            this.uiGridPanelReference.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelReference.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 29, 0, 0, 245, 288);
            this.uiGridPanelReference.Name = "uiGridPanelReference";
            this.uiGridPanelReference.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelReference.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelReference.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelReference.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelReference.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelReference.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelReference.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelReference.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelReference.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelReference.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelReference.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelReference.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelReference.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage));
            this.uiGridPanelReference.TabIndex = 7;
            // 
            // uiLabelChannelsTitle
            // 
            this.uiLabelChannelsTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 48, 15);
            this.uiLabelChannelsTitle.Name = "uiLabelChannelsTitle";
            this.uiLabelChannelsTitle.Text = "Channels";
            // 
            // uiLabelAbsPowerTitle
            // 
            this.uiLabelAbsPowerTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 56, 15);
            this.uiLabelAbsPowerTitle.Name = "uiLabelAbsPowerTitle";
            this.uiLabelAbsPowerTitle.TabIndex = 1;
            this.uiLabelAbsPowerTitle.Text = "Abs Power";
            this.uiLabelAbsPowerTitle.TextAlignment = Renvaren.Drawing.Alignment.MiddleLeft;
            // 
            // uiImagePolarity
            // 
            this.uiImagePolarity.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 145, 264);
            this.uiImagePolarity.Name = "uiImagePolarity";
            this.uiImagePolarity.TabIndex = 2;
            // 
            // uiLabelAbsPower1
            // 
            this.uiLabelAbsPower1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelAbsPower1.Name = "uiLabelAbsPower1";
            this.uiLabelAbsPower1.TabIndex = 3;
            this.uiLabelAbsPower1.Text = "0.00";
            // 
            // uiLabelAbsPower2
            // 
            this.uiLabelAbsPower2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelAbsPower2.Name = "uiLabelAbsPower2";
            this.uiLabelAbsPower2.TabIndex = 4;
            this.uiLabelAbsPower2.Text = "0.00";
            // 
            // uiLabelAbsPower3
            // 
            this.uiLabelAbsPower3.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelAbsPower3.Name = "uiLabelAbsPower3";
            this.uiLabelAbsPower3.TabIndex = 5;
            this.uiLabelAbsPower3.Text = "0.00";
            // 
            // uiLabelAbsPower4
            // 
            this.uiLabelAbsPower4.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelAbsPower4.Name = "uiLabelAbsPower4";
            this.uiLabelAbsPower4.TabIndex = 6;
            this.uiLabelAbsPower4.Text = "0.00";
            // 
            // uiLabelAbsPower5
            // 
            this.uiLabelAbsPower5.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelAbsPower5.Name = "uiLabelAbsPower5";
            this.uiLabelAbsPower5.TabIndex = 7;
            this.uiLabelAbsPower5.Text = "0.00";
            // 
            // uiLabelAbsPower6
            // 
            this.uiLabelAbsPower6.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelAbsPower6.Name = "uiLabelAbsPower6";
            this.uiLabelAbsPower6.TabIndex = 8;
            this.uiLabelAbsPower6.Text = "0.00";
            // 
            // uiLabelAbsPower7
            // 
            this.uiLabelAbsPower7.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelAbsPower7.Name = "uiLabelAbsPower7";
            this.uiLabelAbsPower7.TabIndex = 9;
            this.uiLabelAbsPower7.Text = "0.00";
            // 
            // uiLabelAbsPower8
            // 
            this.uiLabelAbsPower8.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelAbsPower8.Name = "uiLabelAbsPower8";
            this.uiLabelAbsPower8.TabIndex = 10;
            this.uiLabelAbsPower8.Text = "0.00";
            // 
            // uiLabelAbsPower9
            // 
            this.uiLabelAbsPower9.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelAbsPower9.Name = "uiLabelAbsPower9";
            this.uiLabelAbsPower9.TabIndex = 11;
            this.uiLabelAbsPower9.Text = "0.00";
            // 
            // uiLabelAbsPower10
            // 
            this.uiLabelAbsPower10.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelAbsPower10.Name = "uiLabelAbsPower10";
            this.uiLabelAbsPower10.TabIndex = 12;
            this.uiLabelAbsPower10.Text = "0.00";
            // 
            // uiLabelAbsPower11
            // 
            this.uiLabelAbsPower11.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelAbsPower11.Name = "uiLabelAbsPower11";
            this.uiLabelAbsPower11.TabIndex = 13;
            this.uiLabelAbsPower11.Text = "0.00";
            // 
            // uiLabelAbsPower12
            // 
            this.uiLabelAbsPower12.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            this.uiLabelAbsPower12.Name = "uiLabelAbsPower12";
            this.uiLabelAbsPower12.TabIndex = 14;
            this.uiLabelAbsPower12.Text = "0.00";
            // 
            // ToolsMPOReference
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "ToolsMPOReference";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }

        #endregion Restored designer functions
    }
}
