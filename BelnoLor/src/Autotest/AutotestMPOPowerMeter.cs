/*
 * Shows a twelve-channel MPO power meter screen that lists absolute power and loss per channel, or
 * swaps those columns for a loss chart. The constructor builds the designer layout, themes it and
 * wires the footer buttons. SetupBeforeShow registers the view with the action controller and
 * starts measuring, and ProcessBeforeHide stops it. Each updateReadings call reads a fresh result
 * structure, formats its power and loss values through parseMPOReadings and replaces the chart
 * image, all inside one delegate routed by ViewMethodAutoInvokeIfNeeded. The toggle button picks
 * one of two nested strategy classes, and each one sets label and image visibility on the view
 * directly.
 */
using System;
using System.Text;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using System.Drawing;
using Sigma.Model.Utilities;
using BelnoLor.Common;
using BelnoLor.Skins;
using Sigma.Model.Data;

namespace BelnoLor.Autotest
{
    /// <summary>
    /// SetupBeforeShow, ProcessBeforeHide, ChangeFontAndDisplayText and updateReadings are never
    /// called from inside this class. They are entry points driven from outside through the
    /// implemented interfaces, so their order depends on the caller.
    /// </summary>
    public class AutotestMPOPowerMeter : CommonView, IViewCommonSetupBeforeShow, IViewCommonProcessBeforeHide, IChangeThemeDynamic, IViewPowerMeterUpdate
    {
        /// <summary>
        /// Holds the last layout strategy applied through setStrategy. It stays null until the
        /// first toggle click, because the constructor keeps the designer layout and never calls
        /// setStrategy.
        /// </summary>
        private IMPOPowerMeterStrategy strategy;
        /// <summary>
        /// True means the table is on screen and the next toggle goes to the chart. This matches
        /// the designer defaults, where the chart image starts hidden.
        /// </summary>
        private Boolean IsChart=true;

        /// <summary>
        /// Each implementation rewrites the visibility of the power and loss labels, the chart
        /// image and the toggle button image on the view it was built with. Switching layouts is
        /// therefore one call and needs no other state.
        /// </summary>
        public interface IMPOPowerMeterStrategy
        {
            /// <summary>
            /// Applies the layout at once. It returns nothing and keeps no state of its own beyond
            /// the view reference.
            /// </summary>
            void changeBehavior();
        }

        /// <summary>
        /// Table layout: shows all power and loss labels, hides the chart image, and sets the
        /// toggle button to the image that switches to the chart. The channel number labels are
        /// never hidden in either mode, so they stay visible next to the chart.
        /// </summary>
        public class MPOPowerMeterTable : IMPOPowerMeterStrategy
        {
            /// <summary>
            /// The view whose private labels this strategy sets. As a nested type it can reach
            /// those private fields directly, which a separate class could not.
            /// </summary>
            AutotestMPOPowerMeter uiAutotestMPOPowerMeter;

            /// <summary>
            /// Keeps the view passed in. A null argument is not checked here and would only fail
            /// when changeBehavior runs.
            /// </summary>
            public MPOPowerMeterTable(AutotestMPOPowerMeter f)
            {
                uiAutotestMPOPowerMeter = f;
            }

            /// <summary>
            /// The header labels are turned back on as well, because the chart strategy hides them
            /// together with the cells.
            /// </summary>
            public void changeBehavior()
            {
                uiAutotestMPOPowerMeter.uiLabelAbsPower.Visible = true;
                uiAutotestMPOPowerMeter.uiLabelAbsPower1.Visible = true;
                uiAutotestMPOPowerMeter.uiLabelAbsPower2.Visible = true;
                uiAutotestMPOPowerMeter.uiLabelAbsPower3.Visible = true;
                uiAutotestMPOPowerMeter.uiLabelAbsPower4.Visible = true;
                uiAutotestMPOPowerMeter.uiLabelAbsPower5.Visible = true;
                uiAutotestMPOPowerMeter.uiLabelAbsPower6.Visible = true;
                uiAutotestMPOPowerMeter.uiLabelAbsPower7.Visible = true;
                uiAutotestMPOPowerMeter.uiLabelAbsPower8.Visible = true;
                uiAutotestMPOPowerMeter.uiLabelAbsPower9.Visible = true;
                uiAutotestMPOPowerMeter.uiLabelAbsPower10.Visible = true;
                uiAutotestMPOPowerMeter.uiLabelAbsPower11.Visible = true;
                uiAutotestMPOPowerMeter.uiLabelAbsPower12.Visible = true;
                uiAutotestMPOPowerMeter.uiLabelLoss.Visible = true;
                uiAutotestMPOPowerMeter.uiLabelLoss1.Visible = true;
                uiAutotestMPOPowerMeter.uiLabelLoss2.Visible = true;
                uiAutotestMPOPowerMeter.uiLabelLoss3.Visible = true;
                uiAutotestMPOPowerMeter.uiLabelLoss4.Visible = true;
                uiAutotestMPOPowerMeter.uiLabelLoss5.Visible = true;
                uiAutotestMPOPowerMeter.uiLabelLoss6.Visible = true;
                uiAutotestMPOPowerMeter.uiLabelLoss7.Visible = true;
                uiAutotestMPOPowerMeter.uiLabelLoss8.Visible = true;
                uiAutotestMPOPowerMeter.uiLabelLoss9.Visible = true;
                uiAutotestMPOPowerMeter.uiLabelLoss10.Visible = true;
                uiAutotestMPOPowerMeter.uiLabelLoss11.Visible = true;
                uiAutotestMPOPowerMeter.uiLabelLoss12.Visible = true;
                // Hiding the image lets the grid show through. The image covers x 92 to 254 (92 +
                // 162), which ends exactly where the grid ends (9 + 245 = 254) in the same panel.
                uiAutotestMPOPowerMeter.uiImageMPOPowerMeter.Visible = false;
                // The Reset image marks the button that switches to the chart. The Restart image
                // set in initThemesLocal and MPOPowerMeterChart marks the button that switches
                // back to the table. Keep these three places in step.
                uiAutotestMPOPowerMeter.uiButtonTableChart.Image = uiAutotestMPOPowerMeter.ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Reset);
            }
        }

        /// <summary>
        /// Chart layout: hides the power and loss columns, including their headers, and shows the
        /// chart image. In the designer the chart sits from x 92 to the right of the channel
        /// column. The toggle button then shows the image that switches back to the table.
        /// </summary>
        public class MPOPowerMeterChart : IMPOPowerMeterStrategy
        {
            /// <summary>
            /// Same role as in the table strategy: a back reference to the view, set once by the
            /// constructor.
            /// </summary>
            AutotestMPOPowerMeter uiAutotestMPOPowerMeter;

            public MPOPowerMeterChart(AutotestMPOPowerMeter f)
            {
                uiAutotestMPOPowerMeter = f;
            }

            public void changeBehavior()
            {
                // The title label and the grid panel itself stay visible, and only the power and
                // loss cells are hidden. The channel column therefore stays in place: with three
                // equal columns over 245 pixels, each is about 81.7 wide, so the column ends near
                // x 90.7, just left of the chart at 92.
                uiAutotestMPOPowerMeter.uiLabelAbsPower.Visible = false;
                uiAutotestMPOPowerMeter.uiLabelAbsPower1.Visible = false;
                uiAutotestMPOPowerMeter.uiLabelAbsPower2.Visible = false;
                uiAutotestMPOPowerMeter.uiLabelAbsPower3.Visible = false;
                uiAutotestMPOPowerMeter.uiLabelAbsPower4.Visible = false;
                uiAutotestMPOPowerMeter.uiLabelAbsPower5.Visible = false;
                uiAutotestMPOPowerMeter.uiLabelAbsPower6.Visible = false;
                uiAutotestMPOPowerMeter.uiLabelAbsPower7.Visible = false;
                uiAutotestMPOPowerMeter.uiLabelAbsPower8.Visible = false;
                uiAutotestMPOPowerMeter.uiLabelAbsPower9.Visible = false;
                uiAutotestMPOPowerMeter.uiLabelAbsPower10.Visible = false;
                uiAutotestMPOPowerMeter.uiLabelAbsPower11.Visible = false;
                uiAutotestMPOPowerMeter.uiLabelAbsPower12.Visible = false;
                uiAutotestMPOPowerMeter.uiLabelLoss.Visible = false;
                uiAutotestMPOPowerMeter.uiLabelLoss1.Visible = false;
                uiAutotestMPOPowerMeter.uiLabelLoss2.Visible = false;
                uiAutotestMPOPowerMeter.uiLabelLoss3.Visible = false;
                uiAutotestMPOPowerMeter.uiLabelLoss4.Visible = false;
                uiAutotestMPOPowerMeter.uiLabelLoss5.Visible = false;
                uiAutotestMPOPowerMeter.uiLabelLoss6.Visible = false;
                uiAutotestMPOPowerMeter.uiLabelLoss7.Visible = false;
                uiAutotestMPOPowerMeter.uiLabelLoss8.Visible = false;
                uiAutotestMPOPowerMeter.uiLabelLoss9.Visible = false;
                uiAutotestMPOPowerMeter.uiLabelLoss10.Visible = false;
                uiAutotestMPOPowerMeter.uiLabelLoss11.Visible = false;
                uiAutotestMPOPowerMeter.uiLabelLoss12.Visible = false;
                // The image shows whatever bitmap updateReadings stored last. This class sets no
                // bitmap on it before the first update.
                uiAutotestMPOPowerMeter.uiImageMPOPowerMeter.Visible = true;
                uiAutotestMPOPowerMeter.uiButtonTableChart.Image = uiAutotestMPOPowerMeter.ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Restart);
            }
        }

        /// <summary>
        /// InitializeComponent must come first, since the theming and event methods dereference the
        /// fields it creates. In the other order they would throw on null fields.
        /// </summary>
        public AutotestMPOPowerMeter()
        {
            InitializeComponent();
            initThemesLocal();
            initEvents();
        }

        /// <summary>
        /// Applies the theme to every element once at construction. The toggle button starts with
        /// the Restart image, which matches the initial table view.
        /// </summary>
        public void initThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(uiElementPanelControl);
            ThemeManager.applyUILabelHeaderTheme(uiLabelMPOPowerMeterTitle);
            ThemeManager.applyUILabelRegularTheme(uiLabelChannel);
            ThemeManager.applyUILabelRegularTheme(uiLabelAbsPower);
            ThemeManager.applyUILabelRegularTheme(uiLabelLoss);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonBack);
            ThemeManager.applyUIButtonThemeFooterButton(uiButton2);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonTableChart);
            ThemeManager.applyUIPanelTheme(uiPanelMPOPowerMeter);
            ThemeManager.applyUIImageTheme(uiImageMPOPowerMeter);
            ThemeManager.applyUILabelRegularTheme(uiLabelAbsPower);
            ThemeManager.applyUILabelRegularTheme(uiLabelAbsPower1);
            ThemeManager.applyUILabelRegularTheme(uiLabelAbsPower2);
            ThemeManager.applyUILabelRegularTheme(uiLabelAbsPower3);
            ThemeManager.applyUILabelRegularTheme(uiLabelAbsPower4);
            ThemeManager.applyUILabelRegularTheme(uiLabelAbsPower5);
            ThemeManager.applyUILabelRegularTheme(uiLabelAbsPower6);
            ThemeManager.applyUILabelRegularTheme(uiLabelAbsPower7);
            ThemeManager.applyUILabelRegularTheme(uiLabelAbsPower8);
            ThemeManager.applyUILabelRegularTheme(uiLabelAbsPower9);
            ThemeManager.applyUILabelRegularTheme(uiLabelAbsPower10);
            ThemeManager.applyUILabelRegularTheme(uiLabelAbsPower11);
            ThemeManager.applyUILabelRegularTheme(uiLabelAbsPower12);
            // The channel number labels only get the regular theme. Nothing in this class changes
            // their text, so they keep the designer values 1 to 12.
            ThemeManager.applyUILabelRegularTheme(uiLabelChannel);
            ThemeManager.applyUILabelRegularTheme(uiLabelChannel1);
            ThemeManager.applyUILabelRegularTheme(uiLabelChannel2);
            ThemeManager.applyUILabelRegularTheme(uiLabelChannel3);
            ThemeManager.applyUILabelRegularTheme(uiLabelChannel4);
            ThemeManager.applyUILabelRegularTheme(uiLabelChannel5);
            ThemeManager.applyUILabelRegularTheme(uiLabelChannel6);
            ThemeManager.applyUILabelRegularTheme(uiLabelChannel7);
            ThemeManager.applyUILabelRegularTheme(uiLabelChannel8);
            ThemeManager.applyUILabelRegularTheme(uiLabelChannel9);
            ThemeManager.applyUILabelRegularTheme(uiLabelChannel10);
            ThemeManager.applyUILabelRegularTheme(uiLabelChannel11);
            ThemeManager.applyUILabelRegularTheme(uiLabelChannel12);
            ThemeManager.applyUILabelRegularTheme(uiLabelLoss);
            ThemeManager.applyUILabelRegularTheme(uiLabelLoss1);
            ThemeManager.applyUILabelRegularTheme(uiLabelLoss2);
            ThemeManager.applyUILabelRegularTheme(uiLabelLoss3);
            ThemeManager.applyUILabelRegularTheme(uiLabelLoss4);
            ThemeManager.applyUILabelRegularTheme(uiLabelLoss5);
            ThemeManager.applyUILabelRegularTheme(uiLabelLoss6);
            ThemeManager.applyUILabelRegularTheme(uiLabelLoss7);
            ThemeManager.applyUILabelRegularTheme(uiLabelLoss8);
            ThemeManager.applyUILabelRegularTheme(uiLabelLoss9);
            ThemeManager.applyUILabelRegularTheme(uiLabelLoss10);
            ThemeManager.applyUILabelRegularTheme(uiLabelLoss11);
            ThemeManager.applyUILabelRegularTheme(uiLabelLoss12);
            (uiButtonBack as UILabel).Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
            (uiButtonTableChart as UILabel).Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Restart);
        }

        /// <summary>
        /// Only Back and the table/chart toggle get handlers. uiButton2 is themed but has no click
        /// action.
        /// </summary>
        public void initEvents()
        {
            // Each call adds another handler, so initEvents must run once per instance, as the
            // constructor does. After a second call one click would run the toggle twice: the
            // chart is applied, IsChart becomes false, then the table is applied and IsChart is
            // true again.
            uiButtonBack.Click += new UIMouseEventHandler(uiButtonBack_Click);
            uiButtonTableChart.Click += new UIMouseEventHandler(uiButtonTableChart_Click);
        }

        /// <summary>
        /// Leaves the screen through the state machine. Measuring is stopped by ProcessBeforeHide,
        /// not here.
        /// </summary>
        private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            // No view state is reset here. If this same instance is shown again, IsChart and the
            // visible layout are still as they were left.
            mIStateMachineController.BackPrevUIState();
        }

        /// <summary>
        /// IsChart holds the view the next click will switch to, not the one on screen. It starts
        /// true while the table is showing, so the first click switches to the chart. The flag
        /// flips only after the strategy has been applied.
        /// </summary>
        private void uiButtonTableChart_Click(object sender, UIMouseEventArgs e)
        {
            // Example: on the first click IsChart is true, the chart strategy is applied and the
            // flag becomes false. On the second click the table strategy is applied and the flag
            // goes back to true.
            if (IsChart)
            {
                // A new strategy object is created on every click. Each holds only the view
                // reference.
                setStrategy(new MPOPowerMeterChart(this));
            }
            else
            {
                setStrategy(new MPOPowerMeterTable(this));
            }

            IsChart = !IsChart;
        }

        /// <summary>
        /// Applies the new layout at once. The strategy object is kept, but nothing else in this
        /// class reads it.
        /// </summary>
        public void setStrategy(IMPOPowerMeterStrategy s)
        {
            // A null s would be stored here and then throw on the next line, with no layout change
            // on screen.
            strategy = s;
            strategy.changeBehavior();
        }

        /// <summary>
        /// Registers this view to receive power-meter updates before measuring starts, so the first
        /// readings already have a view to go to. Keep this order.
        /// </summary>
        public void SetupBeforeShow()
        {
            mAbstractActionController.StrategyChanger.ChangeViewPowerMeter(this);
            mAbstractActionController.ModelMediatorFacade.MPOOps.startMPOPowerMeter();
        }



        /// <summary>
        /// Stops measuring whenever the screen hides, so the meter does not keep running behind
        /// other screens. This pairs with the start in SetupBeforeShow.
        /// </summary>
        public void ProcessBeforeHide()
        {
            // Only the meter is stopped. The registration made through ChangeViewPowerMeter in
            // SetupBeforeShow is not undone in this class.
            mAbstractActionController.ModelMediatorFacade.MPOOps.stopMPOPowerMeter();
        }

        /// <summary>
        /// Only the header labels get the bold highlight font and translated text here. The numeric
        /// cells keep the regular theme set in initThemesLocal, and their text comes from
        /// updateReadings.
        /// </summary>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            // The title keeps the header theme, while the three column headers switch to 9 pt bold
            // in the highlight colour. This overrides the regular theme that initThemesLocal gave
            // them.
            ThemeManager.applyUILabelHeaderTheme(uiLabelMPOPowerMeterTitle);
            ThemeManager.applyUiLabelTheme(uiLabelChannel, FontTypeSizeE.Pt9Bold, ThemeColorE.HighlightTextColor);
            ThemeManager.applyUiLabelTheme(uiLabelAbsPower, FontTypeSizeE.Pt9Bold, ThemeColorE.HighlightTextColor);
            ThemeManager.applyUiLabelTheme(uiLabelLoss, FontTypeSizeE.Pt9Bold, ThemeColorE.HighlightTextColor);

            // The title uses the LIGHT_SOURCE text key, which matches the designer default "Light
            // Source".
            uiLabelMPOPowerMeterTitle.Text = langMgr.GetString(LanguageKey.LIGHT_SOURCE);
            // Channel numbers and numeric cells are not translated. Only the title and these three
            // headers change with the language.
            uiLabelChannel.Text = langMgr.GetString(LanguageKey.CHANNELS);
            uiLabelAbsPower.Text = langMgr.GetString(LanguageKey.ABS_POWER);
            uiLabelLoss.Text = langMgr.GetString(LanguageKey.LOSS);
        }

        /// <summary>
        /// Each call runs the full cycle: it reads settings and results, formats every cell and
        /// rebuilds the chart, whichever layout is showing.
        /// </summary>
        public void updateReadings()
        {
            // All label and image updates run inside this delegate, so they happen together on
            // whichever thread ViewMethodAutoInvokeIfNeeded chooses for this view.
            DelegateVoidReturnVoidParam updateReadingDel = delegate()
            {
                // Settings are fetched on every update, so a change to the loss limit or the
                // channel under test shows on the next chart.
                ConsolidatedSettings settings = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
                // A new marshaller is made on every update, so no result structure is cached
                // between calls.
                UnmanagedDataMarshaller<MpoTestResultUnmanaged> marshaller = new UnmanagedDataMarshaller<MpoTestResultUnmanaged>(false, UnmanageDataMarshallerTypeE.MpoTestResultUnmanaged);
                MpoTestResultUnmanaged mpoResult = marshaller.GetStructure();

                // Array index i maps to channel i+1, so power[0] fills the row labelled "1" and
                // power[11] fills the row labelled "12". The code reads exactly twelve entries
                // from each array.
                this.uiLabelAbsPower1.Text = parseMPOReadings(mpoResult.power[0]);
                this.uiLabelAbsPower2.Text = parseMPOReadings(mpoResult.power[1]);
                this.uiLabelAbsPower3.Text = parseMPOReadings(mpoResult.power[2]);
                this.uiLabelAbsPower4.Text = parseMPOReadings(mpoResult.power[3]);
                this.uiLabelAbsPower5.Text = parseMPOReadings(mpoResult.power[4]);
                this.uiLabelAbsPower6.Text = parseMPOReadings(mpoResult.power[5]);
                this.uiLabelAbsPower7.Text = parseMPOReadings(mpoResult.power[6]);
                this.uiLabelAbsPower8.Text = parseMPOReadings(mpoResult.power[7]);
                this.uiLabelAbsPower9.Text = parseMPOReadings(mpoResult.power[8]);
                this.uiLabelAbsPower10.Text = parseMPOReadings(mpoResult.power[9]);
                this.uiLabelAbsPower11.Text = parseMPOReadings(mpoResult.power[10]);
                this.uiLabelAbsPower12.Text = parseMPOReadings(mpoResult.power[11]);
                // Loss uses the same index mapping and formatting as power, so loss[0] lands in
                // the row labelled 1. The header labels uiLabelAbsPower and uiLabelLoss are never
                // written here and keep their translated text.
                this.uiLabelLoss1.Text = parseMPOReadings(mpoResult.loss[0]);
                this.uiLabelLoss2.Text = parseMPOReadings(mpoResult.loss[1]);
                this.uiLabelLoss3.Text = parseMPOReadings(mpoResult.loss[2]);
                this.uiLabelLoss4.Text = parseMPOReadings(mpoResult.loss[3]);
                this.uiLabelLoss5.Text = parseMPOReadings(mpoResult.loss[4]);
                this.uiLabelLoss6.Text = parseMPOReadings(mpoResult.loss[5]);
                this.uiLabelLoss7.Text = parseMPOReadings(mpoResult.loss[6]);
                this.uiLabelLoss8.Text = parseMPOReadings(mpoResult.loss[7]);
                this.uiLabelLoss9.Text = parseMPOReadings(mpoResult.loss[8]);
                this.uiLabelLoss10.Text = parseMPOReadings(mpoResult.loss[9]);
                this.uiLabelLoss11.Text = parseMPOReadings(mpoResult.loss[10]);
                this.uiLabelLoss12.Text = parseMPOReadings(mpoResult.loss[11]);

                // The chart is built from the loss array alone, using the loss limit and the
                // channel under test from the current MPO settings, and is sized to the image
                // element so it fills the chart area exactly.
                Image img = mAbstractActionController.ModelMediatorFacade.MPOOps.getLossChart(mpoResult.loss, settings.TestSettingsMPO.loss_limit.Loss,settings.TestSettingsMPO.loss_limit.channelUnderTest, uiImageMPOPowerMeter.Size);

                // The old chart bitmap is released before the new one replaces it, since a fresh
                // image is built on every update and each holds native memory on the device.
                // Dispose only after the new image exists, and never dispose img itself, because
                // the control still draws it.
                if (uiImageMPOPowerMeter.Image != null)
                    uiImageMPOPowerMeter.Image.Dispose();

                // The image is replaced even while the chart is hidden. Switching to the chart
                // therefore shows the latest loss values without waiting for another update.
                uiImageMPOPowerMeter.Image = img;

            };
            // Readings can arrive from outside the UI thread. This call routes the delegate so the
            // Resco elements are only touched where the view allows it.
            mAbstractActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(this, updateReadingDel);

        }

         /// <summary>
         /// Turns a raw reading in hundredths into two-decimal text, e.g. 1234 gives "12.34" and
         /// -512 gives "-5.12". Any reading of 9999 or more shows as "-" instead of a number, so
         /// that value and above never reach the label as digits.
         /// </summary>
         private String parseMPOReadings(short reading){
            // The check runs on the raw value before dividing: 9998 prints "99.98", while 9999
            // prints "-". Negative readings pass through, so the short minimum -32768 prints
            // "-327.68". String.Format uses the current culture here, so the decimal mark follows
            // the device settings.
            if (reading >= 9999)
            {
                return "-";
            }
            else
            {
                // Dividing by 100.0 rather than 100 keeps the fraction; integer division would
                // turn 1234 into 12 and print "12.00".
                return String.Format("{0:0.00}", reading / 100.0);
            }
        }

        #region OVERRIDE

        /// <summary>
        /// Disposes the designer container only when called through Dispose, not from a finalizer.
        /// It then always calls the base method, even when components is null. The chart bitmap is
        /// not disposed directly here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion OVERRIDE


        #region Autogenerate By VS - Begin Here Please Make sure that your modification here is save

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            uiGridPanel = new Renvaren.UIElements.UIGridPanel();
            uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
            uiButtonBack = new Renvaren.UIElements.UIButton();
            uiButton2 = new Renvaren.UIElements.UIButton();
            uiButtonTableChart = new Renvaren.UIElements.UIButton();
            uiPanelMPOPowerMeter = new Renvaren.UIElements.UIPanel();
            uiLabelMPOPowerMeterTitle = new Renvaren.UIElements.UILabel();
            uiGridPanelMPOPowerMeterTable = new Renvaren.UIElements.UIGridPanel();
            uiLabelAbsPower = new Renvaren.UIElements.UILabel();
            uiLabelChannel = new Renvaren.UIElements.UILabel();
            uiLabelChannel1 = new Renvaren.UIElements.UILabel();
            uiLabelChannel2 = new Renvaren.UIElements.UILabel();
            uiLabelChannel3 = new Renvaren.UIElements.UILabel();
            uiLabelChannel4 = new Renvaren.UIElements.UILabel();
            uiLabelChannel5 = new Renvaren.UIElements.UILabel();
            uiLabelChannel6 = new Renvaren.UIElements.UILabel();
            uiLabelChannel7 = new Renvaren.UIElements.UILabel();
            uiLabelChannel8 = new Renvaren.UIElements.UILabel();
            uiLabelChannel9 = new Renvaren.UIElements.UILabel();
            uiLabelChannel10 = new Renvaren.UIElements.UILabel();
            uiLabelChannel11 = new Renvaren.UIElements.UILabel();
            uiLabelChannel12 = new Renvaren.UIElements.UILabel();
            uiLabelLoss = new Renvaren.UIElements.UILabel();
            uiLabelAbsPower1 = new Renvaren.UIElements.UILabel();
            uiLabelAbsPower2 = new Renvaren.UIElements.UILabel();
            uiLabelAbsPower3 = new Renvaren.UIElements.UILabel();
            uiLabelAbsPower4 = new Renvaren.UIElements.UILabel();
            uiLabelAbsPower5 = new Renvaren.UIElements.UILabel();
            uiLabelAbsPower6 = new Renvaren.UIElements.UILabel();
            uiLabelAbsPower7 = new Renvaren.UIElements.UILabel();
            uiLabelAbsPower8 = new Renvaren.UIElements.UILabel();
            uiLabelAbsPower9 = new Renvaren.UIElements.UILabel();
            uiLabelAbsPower10 = new Renvaren.UIElements.UILabel();
            uiLabelAbsPower11 = new Renvaren.UIElements.UILabel();
            uiLabelAbsPower12 = new Renvaren.UIElements.UILabel();
            uiLabelLoss1 = new Renvaren.UIElements.UILabel();
            uiLabelLoss2 = new Renvaren.UIElements.UILabel();
            uiLabelLoss3 = new Renvaren.UIElements.UILabel();
            uiLabelLoss4 = new Renvaren.UIElements.UILabel();
            uiLabelLoss5 = new Renvaren.UIElements.UILabel();
            uiLabelLoss6 = new Renvaren.UIElements.UILabel();
            uiLabelLoss7 = new Renvaren.UIElements.UILabel();
            uiLabelLoss8 = new Renvaren.UIElements.UILabel();
            uiLabelLoss9 = new Renvaren.UIElements.UILabel();
            uiLabelLoss10 = new Renvaren.UIElements.UILabel();
            uiLabelLoss11 = new Renvaren.UIElements.UILabel();
            uiLabelLoss12 = new Renvaren.UIElements.UILabel();
            uiImageMPOPowerMeter = new Renvaren.UIElements.UIImage();
            uiElementPanelControl.SuspendElementLayout();
            SuspendLayout();
            // 
            // uiElementPanelControl
            // 
            uiElementPanelControl.BackColor = System.Drawing.Color.DimGray;
            uiElementPanelControl.Children.Add(uiGridPanel);
            uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            uiElementPanelControl.Name = "uiElementPanelControl";
            uiElementPanelControl.Size = new System.Drawing.Size(272, 450);
            // 
            // uiGridPanel
            // 
            uiGridPanel.Children.Add(uiGridPanelButtonFooter, 0, 1);
            uiGridPanel.Children.Add(uiPanelMPOPowerMeter, 0, 0);
            uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            uiGridPanel.Name = "uiGridPanel";
            uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60D, Renvaren.UIElements.GridLineValueType.Absolute, true));
            // 
            // uiGridPanelButtonFooter
            // 
            uiGridPanelButtonFooter.Children.Add(uiButtonBack, 0, 0);
            uiGridPanelButtonFooter.Children.Add(uiButton2, 1, 0);
            uiGridPanelButtonFooter.Children.Add(uiButtonTableChart, 2, 0);
            uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            // 
            // uiButtonBack
            // 
            uiButtonBack.BorderColor = System.Drawing.Color.DarkSlateGray;
            uiButtonBack.ImageTransparentColor = System.Drawing.Color.Black;
            uiButtonBack.IsFocusable = false;
            uiButtonBack.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            uiButtonBack.Name = "uiButtonBack";
            uiButtonBack.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            uiButtonBack.TabIndex = 3;
            // 
            // uiButton2
            // 
            uiButton2.BorderColor = System.Drawing.Color.DarkSlateGray;
            uiButton2.IsFocusable = false;
            uiButton2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            uiButton2.Name = "uiButton2";
            uiButton2.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            uiButton2.TabIndex = 1;
            // 
            // uiButtonTableChart
            // 
            uiButtonTableChart.BorderColor = System.Drawing.Color.DarkSlateGray;
            uiButtonTableChart.ImageTransparentColor = System.Drawing.Color.Black;
            uiButtonTableChart.IsFocusable = false;
            uiButtonTableChart.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            uiButtonTableChart.Name = "uiButtonTableChart";
            uiButtonTableChart.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            uiButtonTableChart.TabIndex = 2;
            // 
            // uiPanelMPOPowerMeter
            // 
            uiPanelMPOPowerMeter.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.None;
            uiPanelMPOPowerMeter.BorderColor = System.Drawing.Color.Silver;
            uiPanelMPOPowerMeter.BorderThickness = 2;
            uiPanelMPOPowerMeter.Children.Add(uiLabelMPOPowerMeterTitle);
            uiPanelMPOPowerMeter.Children.Add(uiGridPanelMPOPowerMeterTable);
            uiPanelMPOPowerMeter.Children.Add(uiImageMPOPowerMeter);
            uiPanelMPOPowerMeter.EnableScroll = false;
            uiPanelMPOPowerMeter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            uiPanelMPOPowerMeter.Name = "uiPanelMPOPowerMeter";
            uiPanelMPOPowerMeter.Padding = new Renvaren.UIElements.Thickness(2);
            uiPanelMPOPowerMeter.RoundedCornerRadius = 10;
            uiPanelMPOPowerMeter.TabIndex = 1;
            // 
            // uiLabelMPOPowerMeterTitle
            // 
            uiLabelMPOPowerMeterTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            uiLabelMPOPowerMeterTitle.ForeColor = System.Drawing.Color.Cyan;
            uiLabelMPOPowerMeterTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 9, 0, 0, 113, 20);
            uiLabelMPOPowerMeterTitle.Name = "uiLabelMPOPowerMeterTitle";
            uiLabelMPOPowerMeterTitle.Text = "Light Source";
            // 
            // uiGridPanelMPOPowerMeterTable
            // 
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelAbsPower, 1, 0);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelChannel, 0, 0);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelChannel1, 0, 1);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelChannel2, 0, 2);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelChannel3, 0, 3);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelChannel4, 0, 4);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelChannel5, 0, 5);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelChannel6, 0, 6);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelChannel7, 0, 7);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelChannel8, 0, 8);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelChannel9, 0, 9);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelChannel10, 0, 10);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelChannel11, 0, 11);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelChannel12, 0, 12);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelLoss, 2, 0);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelAbsPower1, 1, 1);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelAbsPower2, 1, 2);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelAbsPower3, 1, 3);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelAbsPower4, 1, 4);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelAbsPower5, 1, 5);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelAbsPower6, 1, 6);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelAbsPower7, 1, 7);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelAbsPower8, 1, 8);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelAbsPower9, 1, 9);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelAbsPower10, 1, 10);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelAbsPower11, 1, 11);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelAbsPower12, 1, 12);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelLoss1, 2, 1);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelLoss2, 2, 2);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelLoss3, 2, 3);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelLoss4, 2, 4);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelLoss5, 2, 5);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelLoss6, 2, 6);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelLoss7, 2, 7);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelLoss8, 2, 8);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelLoss9, 2, 9);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelLoss10, 2, 10);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelLoss11, 2, 11);
            uiGridPanelMPOPowerMeterTable.Children.Add(uiLabelLoss12, 2, 12);
            uiGridPanelMPOPowerMeterTable.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            uiGridPanelMPOPowerMeterTable.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            uiGridPanelMPOPowerMeterTable.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            uiGridPanelMPOPowerMeterTable.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 69, 0, 0, 245, 288);
            uiGridPanelMPOPowerMeterTable.Name = "uiGridPanelMPOPowerMeterTable";
            uiGridPanelMPOPowerMeterTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            uiGridPanelMPOPowerMeterTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            uiGridPanelMPOPowerMeterTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            uiGridPanelMPOPowerMeterTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            uiGridPanelMPOPowerMeterTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            uiGridPanelMPOPowerMeterTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            uiGridPanelMPOPowerMeterTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            uiGridPanelMPOPowerMeterTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            uiGridPanelMPOPowerMeterTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            uiGridPanelMPOPowerMeterTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            uiGridPanelMPOPowerMeterTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            uiGridPanelMPOPowerMeterTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            uiGridPanelMPOPowerMeterTable.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            uiGridPanelMPOPowerMeterTable.TabIndex = 7;
            // 
            // uiLabelAbsPower
            // 
            uiLabelAbsPower.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 56, 15);
            uiLabelAbsPower.Name = "uiLabelAbsPower";
            uiLabelAbsPower.Text = "Abs Power";
            // 
            // uiLabelChannel
            // 
            uiLabelChannel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 48, 15);
            uiLabelChannel.Name = "uiLabelChannel";
            uiLabelChannel.TabIndex = 1;
            uiLabelChannel.Text = "Channels";
            // 
            // uiLabelChannel1
            // 
            uiLabelChannel1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 7, 15);
            uiLabelChannel1.Name = "uiLabelChannel1";
            uiLabelChannel1.TabIndex = 3;
            uiLabelChannel1.Text = "1";
            // 
            // uiLabelChannel2
            // 
            uiLabelChannel2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 7, 15);
            uiLabelChannel2.Name = "uiLabelChannel2";
            uiLabelChannel2.TabIndex = 4;
            uiLabelChannel2.Text = "2";
            // 
            // uiLabelChannel3
            // 
            uiLabelChannel3.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 7, 15);
            uiLabelChannel3.Name = "uiLabelChannel3";
            uiLabelChannel3.TabIndex = 5;
            uiLabelChannel3.Text = "3";
            // 
            // uiLabelChannel4
            // 
            uiLabelChannel4.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 7, 15);
            uiLabelChannel4.Name = "uiLabelChannel4";
            uiLabelChannel4.TabIndex = 6;
            uiLabelChannel4.Text = "4";
            // 
            // uiLabelChannel5
            // 
            uiLabelChannel5.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 7, 15);
            uiLabelChannel5.Name = "uiLabelChannel5";
            uiLabelChannel5.TabIndex = 7;
            uiLabelChannel5.Text = "5";
            // 
            // uiLabelChannel6
            // 
            uiLabelChannel6.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 7, 15);
            uiLabelChannel6.Name = "uiLabelChannel6";
            uiLabelChannel6.TabIndex = 8;
            uiLabelChannel6.Text = "6";
            // 
            // uiLabelChannel7
            // 
            uiLabelChannel7.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 7, 15);
            uiLabelChannel7.Name = "uiLabelChannel7";
            uiLabelChannel7.TabIndex = 9;
            uiLabelChannel7.Text = "7";
            // 
            // uiLabelChannel8
            // 
            uiLabelChannel8.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 7, 15);
            uiLabelChannel8.Name = "uiLabelChannel8";
            uiLabelChannel8.TabIndex = 10;
            uiLabelChannel8.Text = "8";
            // 
            // uiLabelChannel9
            // 
            uiLabelChannel9.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 7, 15);
            uiLabelChannel9.Name = "uiLabelChannel9";
            uiLabelChannel9.TabIndex = 11;
            uiLabelChannel9.Text = "9";
            // 
            // uiLabelChannel10
            // 
            uiLabelChannel10.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 14, 15);
            uiLabelChannel10.Name = "uiLabelChannel10";
            uiLabelChannel10.TabIndex = 12;
            uiLabelChannel10.Text = "10";
            // 
            // uiLabelChannel11
            // 
            uiLabelChannel11.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 14, 15);
            uiLabelChannel11.Name = "uiLabelChannel11";
            uiLabelChannel11.TabIndex = 13;
            uiLabelChannel11.Text = "11";
            // 
            // uiLabelChannel12
            // 
            uiLabelChannel12.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 14, 15);
            uiLabelChannel12.Name = "uiLabelChannel12";
            uiLabelChannel12.TabIndex = 14;
            uiLabelChannel12.Text = "12";
            // 
            // uiLabelLoss
            // 
            uiLabelLoss.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            uiLabelLoss.Name = "uiLabelLoss";
            uiLabelLoss.TabIndex = 15;
            uiLabelLoss.Text = "Loss";
            // 
            // uiLabelAbsPower1
            // 
            uiLabelAbsPower1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            uiLabelAbsPower1.Name = "uiLabelAbsPower1";
            uiLabelAbsPower1.TabIndex = 16;
            uiLabelAbsPower1.Text = "0.00";
            // 
            // uiLabelAbsPower2
            // 
            uiLabelAbsPower2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            uiLabelAbsPower2.Name = "uiLabelAbsPower2";
            uiLabelAbsPower2.TabIndex = 17;
            uiLabelAbsPower2.Text = "0.00";
            // 
            // uiLabelAbsPower3
            // 
            uiLabelAbsPower3.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            uiLabelAbsPower3.Name = "uiLabelAbsPower3";
            uiLabelAbsPower3.TabIndex = 18;
            uiLabelAbsPower3.Text = "0.00";
            // 
            // uiLabelAbsPower4
            // 
            uiLabelAbsPower4.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            uiLabelAbsPower4.Name = "uiLabelAbsPower4";
            uiLabelAbsPower4.TabIndex = 19;
            uiLabelAbsPower4.Text = "0.00";
            // 
            // uiLabelAbsPower5
            // 
            uiLabelAbsPower5.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            uiLabelAbsPower5.Name = "uiLabelAbsPower5";
            uiLabelAbsPower5.TabIndex = 20;
            uiLabelAbsPower5.Text = "0.00";
            // 
            // uiLabelAbsPower6
            // 
            uiLabelAbsPower6.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            uiLabelAbsPower6.Name = "uiLabelAbsPower6";
            uiLabelAbsPower6.TabIndex = 21;
            uiLabelAbsPower6.Text = "0.00";
            // 
            // uiLabelAbsPower7
            // 
            uiLabelAbsPower7.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            uiLabelAbsPower7.Name = "uiLabelAbsPower7";
            uiLabelAbsPower7.TabIndex = 22;
            uiLabelAbsPower7.Text = "0.00";
            // 
            // uiLabelAbsPower8
            // 
            uiLabelAbsPower8.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            uiLabelAbsPower8.Name = "uiLabelAbsPower8";
            uiLabelAbsPower8.TabIndex = 23;
            uiLabelAbsPower8.Text = "0.00";
            // 
            // uiLabelAbsPower9
            // 
            uiLabelAbsPower9.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            uiLabelAbsPower9.Name = "uiLabelAbsPower9";
            uiLabelAbsPower9.TabIndex = 24;
            uiLabelAbsPower9.Text = "0.00";
            // 
            // uiLabelAbsPower10
            // 
            uiLabelAbsPower10.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            uiLabelAbsPower10.Name = "uiLabelAbsPower10";
            uiLabelAbsPower10.TabIndex = 25;
            uiLabelAbsPower10.Text = "0.00";
            // 
            // uiLabelAbsPower11
            // 
            uiLabelAbsPower11.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            uiLabelAbsPower11.Name = "uiLabelAbsPower11";
            uiLabelAbsPower11.TabIndex = 26;
            uiLabelAbsPower11.Text = "0.00";
            // 
            // uiLabelAbsPower12
            // 
            uiLabelAbsPower12.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            uiLabelAbsPower12.Name = "uiLabelAbsPower12";
            uiLabelAbsPower12.TabIndex = 27;
            uiLabelAbsPower12.Text = "0.00";
            // 
            // uiLabelLoss1
            // 
            uiLabelLoss1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            uiLabelLoss1.Name = "uiLabelLoss1";
            uiLabelLoss1.TabIndex = 28;
            uiLabelLoss1.Text = "0.00";
            // 
            // uiLabelLoss2
            // 
            uiLabelLoss2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            uiLabelLoss2.Name = "uiLabelLoss2";
            uiLabelLoss2.TabIndex = 29;
            uiLabelLoss2.Text = "0.00";
            // 
            // uiLabelLoss3
            // 
            uiLabelLoss3.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            uiLabelLoss3.Name = "uiLabelLoss3";
            uiLabelLoss3.TabIndex = 30;
            uiLabelLoss3.Text = "0.00";
            // 
            // uiLabelLoss4
            // 
            uiLabelLoss4.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            uiLabelLoss4.Name = "uiLabelLoss4";
            uiLabelLoss4.TabIndex = 31;
            uiLabelLoss4.Text = "0.00";
            // 
            // uiLabelLoss5
            // 
            uiLabelLoss5.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            uiLabelLoss5.Name = "uiLabelLoss5";
            uiLabelLoss5.TabIndex = 32;
            uiLabelLoss5.Text = "0.00";
            // 
            // uiLabelLoss6
            // 
            uiLabelLoss6.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            uiLabelLoss6.Name = "uiLabelLoss6";
            uiLabelLoss6.TabIndex = 33;
            uiLabelLoss6.Text = "0.00";
            // 
            // uiLabelLoss7
            // 
            uiLabelLoss7.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            uiLabelLoss7.Name = "uiLabelLoss7";
            uiLabelLoss7.TabIndex = 34;
            uiLabelLoss7.Text = "0.00";
            // 
            // uiLabelLoss8
            // 
            uiLabelLoss8.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            uiLabelLoss8.Name = "uiLabelLoss8";
            uiLabelLoss8.TabIndex = 35;
            uiLabelLoss8.Text = "0.00";
            // 
            // uiLabelLoss9
            // 
            uiLabelLoss9.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            uiLabelLoss9.Name = "uiLabelLoss9";
            uiLabelLoss9.TabIndex = 36;
            uiLabelLoss9.Text = "0.00";
            // 
            // uiLabelLoss10
            // 
            uiLabelLoss10.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            uiLabelLoss10.Name = "uiLabelLoss10";
            uiLabelLoss10.TabIndex = 37;
            uiLabelLoss10.Text = "0.00";
            // 
            // uiLabelLoss11
            // 
            uiLabelLoss11.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            uiLabelLoss11.Name = "uiLabelLoss11";
            uiLabelLoss11.TabIndex = 38;
            uiLabelLoss11.Text = "0.00";
            // 
            // uiLabelLoss12
            // 
            uiLabelLoss12.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Center, Renvaren.UIElements.VAlignment.Center, 0, 0, 0, 0, 24, 15);
            uiLabelLoss12.Name = "uiLabelLoss12";
            uiLabelLoss12.TabIndex = 39;
            uiLabelLoss12.Text = "0.00";
            // 
            // uiImageMPOPowerMeter
            // 
            uiImageMPOPowerMeter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 92, 69, 0, 0, 162, 288);
            uiImageMPOPowerMeter.Name = "uiImageMPOPowerMeter";
            uiImageMPOPowerMeter.TabIndex = 8;
            uiImageMPOPowerMeter.Visible = false;
            // 
            // AutotestMPOPowerMeter
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            Controls.Add(uiElementPanelControl);
            Name = "AutotestMPOPowerMeter";
            Size = new System.Drawing.Size(272, 450);
            uiElementPanelControl.ResumeElementLayout(false);
            ResumeLayout(false);

        }

        #endregion


        /// <summary>
        /// Root element host, docked to fill the 272 by 450 view. Its grid has a 60 pixel footer
        /// row, which leaves 450 - 60 = 390 for the meter panel, matching that panel's designer
        /// height.
        /// </summary>
        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private UIGridPanel uiGridPanel;
        private UIGridPanel uiGridPanelButtonFooter;
        private UIButton uiButtonBack;
        /// <summary>
        /// Middle footer slot. Unlike the other two buttons, it gets no image from initThemesLocal.
        /// </summary>
        private UIButton uiButton2;
        /// <summary>
        /// Right footer slot. Its image is the only cue to which layout the next click shows, and
        /// the strategies rewrite it on each toggle.
        /// </summary>
        private UIButton uiButtonTableChart;
        private UIPanel uiPanelMPOPowerMeter;
        private UILabel uiLabelMPOPowerMeterTitle;
        /// <summary>
        /// Three equal columns hold channel, power and loss. Thirteen equal rows hold the header in
        /// row 0 and channels 1 to 12 below it, each about 288 / 13 ≈ 22 pixels high.
        /// </summary>
        private UIGridPanel uiGridPanelMPOPowerMeterTable;
        private UILabel uiLabelAbsPower;
        private UILabel uiLabelChannel;
        private UILabel uiLabelChannel1;
        private UILabel uiLabelChannel2;
        private UILabel uiLabelChannel3;
        private UILabel uiLabelChannel4;
        private UILabel uiLabelChannel5;
        private UILabel uiLabelChannel6;
        private UILabel uiLabelChannel7;
        private UILabel uiLabelChannel8;
        private UILabel uiLabelChannel9;
        private UILabel uiLabelChannel10;
        private UILabel uiLabelChannel11;
        private UILabel uiLabelChannel12;
        private UILabel uiLabelLoss;
        private UILabel uiLabelAbsPower1;
        private UILabel uiLabelAbsPower2;
        private UILabel uiLabelAbsPower3;
        private UILabel uiLabelAbsPower4;
        private UILabel uiLabelAbsPower5;
        private UILabel uiLabelAbsPower6;
        private UILabel uiLabelAbsPower7;
        private UILabel uiLabelAbsPower8;
        private UILabel uiLabelAbsPower9;
        private UILabel uiLabelAbsPower10;
        private UILabel uiLabelAbsPower11;
        private UILabel uiLabelAbsPower12;
        private UILabel uiLabelLoss1;
        private UILabel uiLabelLoss2;
        private UILabel uiLabelLoss3;
        private UILabel uiLabelLoss4;
        private UILabel uiLabelLoss5;
        private UILabel uiLabelLoss6;
        private UILabel uiLabelLoss7;
        private UILabel uiLabelLoss8;
        private UILabel uiLabelLoss9;
        private UILabel uiLabelLoss10;
        private UILabel uiLabelLoss11;
        private UILabel uiLabelLoss12;
        /// <summary>
        /// Chart target. Its Size is passed to getLossChart on every update, so changing its
        /// designer width of 162 or height of 288 changes the bitmap size too.
        /// </summary>
        private UIImage uiImageMPOPowerMeter;

        #endregion Autogenerate by VS - End here please make sure that Your modification above here is save
    }
}
