/*
 * Shows a twelve-channel light-source screen, with absolute power and loss per channel either as a
 * table of labels or as a loss chart image, and lets a footer button switch between the two. The
 * constructor builds the designer layout, then applies themes, then wires events, then collects
 * the per-channel labels into two arrays. SetupBeforeShow clears old readings. ProcessAfterShow
 * registers this view with the strategy changer and starts the power meter, which is how
 * updateReadings comes to be fed. ProcessBeforeHide stops the meter. Saving and the MPO/fiber FPGA
 * switching happen only when the probe was a fibre probe at construction time.
 */
using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using Sigma.Model.Utilities;
using BelnoLor.Skins;
using System;
using System.Drawing;
using System.Windows.Forms;
using ZALRONEX.MPO;
namespace BelnoLor.Tools
{
    public partial class ToolsMPOPowerMeter : Common.CommonView, IViewCommonSetupBeforeShow, IViewCommonProcessAfterShow, IViewCommonProcessBeforeHide, IChangeThemeDynamic, IViewPowerMeterUpdate
    {
        /// <summary>
        /// This one origin is used in two places, as the save handler's Origin and as the argument
        /// to AutotestCommonSaving.SetupBeforeShow, so both refer to the same save source.
        /// </summary>
        private const SaveFromE SAVEFROME = SaveFromE.MpoPolarity;
        /// <summary>
        /// Each implementation shows one view, hides the other, and puts the icon of the other view
        /// on the toggle button.
        /// </summary>
        public interface IMPOPowerMeterStrategy
        {
            void changeBehavior();
        }
        /// <summary>
        /// Shows both value columns with their headers and hides the chart. The channel-number
        /// column is never touched by either strategy, so it stays visible in both views.
        /// </summary>
        public class MPOPowerMeterTable : IMPOPowerMeterStrategy
        {
            private ToolsMPOPowerMeter uiAutotestMPOPowerMeter;
            public MPOPowerMeterTable(ToolsMPOPowerMeter f)
            {
                uiAutotestMPOPowerMeter = f;
            }
            public void changeBehavior()
            {
                uiAutotestMPOPowerMeter.uiLabelAbsPower.Visible = true;
                // The bound of 12 relies on the constructor having filled both label arrays with
                // exactly twelve entries.
                for (int i = 0; i < 12; i++)
                {
                    uiAutotestMPOPowerMeter.ArrUiLabelAbsPower[i].Visible = true;
                }
                uiAutotestMPOPowerMeter.uiLabelLoss.Visible = true;
                for (int i = 0; i < 12; i++)
                {
                    uiAutotestMPOPowerMeter.ArrUiLabelLossPower[i].Visible = true;
                }
                uiAutotestMPOPowerMeter.uiImageMPOPowerMeter.Visible = false;

                // The button shows the chart icon because pressing it next switches to the chart.
                uiAutotestMPOPowerMeter.uiButtonTableChart.Image = uiAutotestMPOPowerMeter.ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.MPOChart);
            }
        }
        /// <summary>
        /// In the chart view the image covers the power and loss columns. The table is 245 wide
        /// with three equal columns of about 81.7, so column one ends near x 90.7. The image starts
        /// at x 92, just right of the channel numbers.
        /// </summary>
        public class MPOPowerMeterChart : IMPOPowerMeterStrategy
        {
            private ToolsMPOPowerMeter uiAutotestMPOPowerMeter;
            public MPOPowerMeterChart(ToolsMPOPowerMeter f)
            {
                uiAutotestMPOPowerMeter = f;
            }
            public void changeBehavior()
            {
                uiAutotestMPOPowerMeter.uiLabelAbsPower.Visible = false;
                for (int i = 0; i < 12; i++)
                {
                    uiAutotestMPOPowerMeter.ArrUiLabelAbsPower[i].Visible = false;
                }
                uiAutotestMPOPowerMeter.uiLabelLoss.Visible = false;
                for (int i = 0; i < 12; i++)
                {
                    uiAutotestMPOPowerMeter.ArrUiLabelLossPower[i].Visible = false;
                }
                uiAutotestMPOPowerMeter.uiImageMPOPowerMeter.Visible = true;
                // The grid icon tells the user that the next press returns to the table.
                uiAutotestMPOPowerMeter.uiButtonTableChart.Image = uiAutotestMPOPowerMeter.ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.MPOGrid);
            }
        }

        /// <summary>
        /// Holds the last applied view; it is assigned and used only in setStrategy.
        /// </summary>
        private IMPOPowerMeterStrategy strategy;
        /// <summary>
        /// Index 0..11 maps to channel 1..12; both arrays are filled in the constructor and must
        /// keep this order to match the TX bit table in updateReadings.
        /// </summary>
        Renvaren.UIElements.UILabel[] ArrUiLabelAbsPower;
        Renvaren.UIElements.UILabel[] ArrUiLabelLossPower;
        /// <summary>
        /// True means the next toggle press shows the chart. It starts true because the designer
        /// shows the table and hides the image, and the initial button icon is MPOChart to match.
        /// </summary>
        private bool IsChart = true;
        /// <summary>
        /// Evaluated once when the instance is created, before the constructor body runs. A probe
        /// change later is not seen by this instance, so save wiring and FPGA switching follow the
        /// probe present at creation.
        /// </summary>
        private bool IsFiber = mAbstractActionController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.IsFiberProbe();
        public ToolsMPOPowerMeter()
        {
            // Must run first: initThemesLocal and initEvents use the designer fields, and the
            // arrays below would otherwise capture nulls.
            InitializeComponent();
            initThemesLocal();
            initEvents();
            ArrUiLabelAbsPower = new Renvaren.UIElements.UILabel[]{uiLabelAbsPower1, uiLabelAbsPower2, uiLabelAbsPower3, uiLabelAbsPower4,
                                                                uiLabelAbsPower5, uiLabelAbsPower6, uiLabelAbsPower7, uiLabelAbsPower8,
                                                                uiLabelAbsPower9, uiLabelAbsPower10, uiLabelAbsPower11, uiLabelAbsPower12};
            ArrUiLabelLossPower = new Renvaren.UIElements.UILabel[]{uiLabelLoss1, uiLabelLoss2, uiLabelLoss3, uiLabelLoss4,
                                                                uiLabelLoss5, uiLabelLoss6, uiLabelLoss7, uiLabelLoss8,
                                                                uiLabelLoss9, uiLabelLoss10, uiLabelLoss11, uiLabelLoss12};
        }
        /// <summary>
        /// Only for fibre probes does it also set the save icon and subscribe a save handler that
        /// carries this screen's origin and save button. Calling it again would subscribe another
        /// handler.
        /// </summary>
        public void initThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(uiElementPanelControl);
            ThemeManager.applyUILabelHeaderTheme(uiLabelMPOPowerMeterTitle);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonBack);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonSave);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonTableChart);
            ThemeManager.applyUIPanelTheme(uiPanelMPOPowerMeter);
            ThemeManager.applyUILabelRegularTheme(uiLabelLimitTitle);
            ThemeManager.applyUILabelRegularTheme(uiLabelLimit);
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

            uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
            uiButtonTableChart.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.MPOChart);
            if (IsFiber)
            {
                uiButtonSave.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Save);
                AutotestSaveDataUi Handler = AutotestSaveDataUi.GetContainer();
                Handler.Origin = SAVEFROME;
                Handler.UiButtonSave = this.uiButtonSave;
                mAbstractActionController.AutotestCommonSaving.Subscribe(Handler);
            }
        }
        public void initEvents()
        {
            uiButtonBack.Click += new Renvaren.UIElements.UIMouseEventHandler(uiButtonBack_Click);
            uiButtonTableChart.Click += new Renvaren.UIElements.UIMouseEventHandler(uiButtonTableChart_Click);
            uiButtonSave.Click += new Renvaren.UIElements.UIMouseEventHandler(uiButtonSave_Click);
        }
        void uiButtonBack_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            // Returns to whichever UI state preceded this one; nothing is stopped here, as
            // ProcessBeforeHide does that.
            mIStateMachineController.BackPrevUIState();
        }
        void uiButtonSave_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            // Without a fibre probe the save click does nothing. The order is: build the MPO
            // result from the test results, mark it unsaved, then save.
            if (IsFiber)
            {
                mAbstractActionController.AutoTestOps.PrepareAndGetSigmaTestResultFromTestResults(TestType.MPO);
                mAbstractActionController.AutoTestOps.SetResultToUnSaved();
                mAbstractActionController.AutotestCommonSaving.PerformSaveResult();
            }
        }
        /// <summary>
        /// Trace: first press with IsChart true applies the chart and sets IsChart false; the
        /// second press applies the table and sets it true again. The flag is not reset on show, so
        /// the chosen view persists between visits.
        /// </summary>
        void uiButtonTableChart_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            if (IsChart)
            {
                setStrategy(new MPOPowerMeterChart(this));
            }
            else
            {
                setStrategy(new MPOPowerMeterTable(this));
            }
            IsChart = !IsChart;
        }
        /// <summary>
        /// Applies the behaviour immediately, so setting a strategy and changing the visible view
        /// are one step.
        /// </summary>
        public void setStrategy(IMPOPowerMeterStrategy s)
        {
            this.strategy = s;
            strategy.changeBehavior();
        }
        #region IViewCommonSetupBeforeShow implemented
        public void SetupBeforeShow()
        {
            ConsolidatedSettings ConsSetting = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
            // Formats the float limit to two decimals, e.g. 1.5 becomes "1.50 dB".
            uiLabelLimit.Text = String.Format("{0:0.00} dB", ConsSetting.TestSettingsMPO.loss_limit.LossInfFloatRep);
            // The old image is dropped without Dispose here; updateReadings disposes only the
            // image it finds still attached.
            uiImageMPOPowerMeter.Image = null;
            // Dashes stand in until the first reading arrives, so values from a previous visit are
            // not shown.
            foreach (var item in ArrUiLabelAbsPower)
            {
                item.Text = "-";
            }
            foreach (var item in ArrUiLabelLossPower)
            {
                item.Text = "-";
            }
            if (IsFiber)
            {
                // For fibre probes the result is marked unsaved and the test type is set to
                // the MPO power meter before the saving helper is prepared for this screen.
                mAbstractActionController.AutoTestOps.SetResultToUnSaved();
                mAbstractActionController.ModelMediatorFacade.TestViewMind.TestType = TestType.MPO_POWER_METER;
                mAbstractActionController.AutotestCommonSaving.SetupBeforeShow(SAVEFROME);
            }
        }
        #endregion
        #region IViewCommonProcessAfterShow implemented
        public void IViewCommonProcessAfterShow_ProcessAfterShow()
        {
            // For fibre probes the autotest ops and FPGA are switched to MPO first. This view is
            // then registered and the meter started, in that order.
            if (IsFiber)
            {
                mAbstractActionController.StrategyChanger.ChangeMPOAutotestOps();
                mAbstractActionController.ModelMediatorFacade.MPOOps.initMPOFPGA();
            }
            mAbstractActionController.StrategyChanger.ChangeViewPowerMeter(this);
            mAbstractActionController.ModelMediatorFacade.MPOOps.startMPOPowerMeter();
        }
        #endregion
        #region IViewCommonProcessBeforeHide implemented
        public void ProcessBeforeHide()
        {
            // The meter is stopped before the fibre ops and FPGA are restored, the reverse of
            // ProcessAfterShow.
            mAbstractActionController.ModelMediatorFacade.MPOOps.stopMPOPowerMeter();
            if (IsFiber)
            {
                mAbstractActionController.StrategyChanger.ChangeFiberAutotestOps();
                mAbstractActionController.ModelMediatorFacade.MPOOps.initFiberFPGA();
            }
        }
        #endregion
        #region from interface IChangeThemeDynamic
        /// <summary>
        /// Only fonts and texts of the headers and titles are refreshed; the numeric labels keep
        /// their values and colours.
        /// </summary>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            ThemeManager.applyUILabelHeaderTheme(uiLabelMPOPowerMeterTitle);
            ThemeManager.applyUiLabelFontOnly(uiLabelLoss, FontTypeSizeE.Pt9);
            ThemeManager.applyUiLabelFontOnly(uiLabelAbsPower, FontTypeSizeE.Pt9);
            ThemeManager.applyUiLabelFontOnly(uiLabelChannel, FontTypeSizeE.Pt9);
            ThemeManager.applyUiLabelFontOnly(uiLabelLimitTitle, FontTypeSizeE.Pt9);
            uiLabelMPOPowerMeterTitle.Text = langMgr.GetString(LanguageKey.MPOPowerMeterHeaderLightSource);
            uiLabelChannel.Text = langMgr.GetString(LanguageKey.Channel);
            uiLabelAbsPower.Text = langMgr.GetString(LanguageKey.TableRowPowerAbsPower);
            uiLabelLoss.Text = langMgr.GetString(LanguageKey.TableRowLoss);
            uiLabelLimitTitle.Text = langMgr.GetString(LanguageKey.Limit);
        }
        #endregion
        public void updateReadings()
        {
            // Index i here must match index i of mpoLoss.power and mpoLoss.loss and of the label
            // arrays: label 1 is tested against the TX1 bit and label 12 against TX12. Reordering
            // this array changes which loss is checked against which channelUnderTest bit.
            MPOChannel[] arrMpoChannel = { MPOChannel.TX1, MPOChannel.TX2, MPOChannel.TX3, MPOChannel.TX4,
                                             MPOChannel.TX5, MPOChannel.TX6, MPOChannel.TX7, MPOChannel.TX8,
                                             MPOChannel.TX9, MPOChannel.TX10, MPOChannel.TX11, MPOChannel.TX12};
            // The work is wrapped in a delegate and handed to ViewMethodAutoInvokeIfNeeded
            // together with this control, rather than touching the labels and image directly.
            DelegateVoidReturnVoidParam doWork = delegate()
            {
                // Settings are fetched on every update, so a changed limit or channel selection
                // takes effect at the next reading.
                ConsolidatedSettings ConsSetting = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
                var mpoLossObj = new Sigma.Model.Data.UnmanagedDataMarshaller<MpoTestResultUnmanaged>(false, UnmanageDataMarshallerTypeE.MpoTestResultUnmanaged);
                MpoTestResultUnmanaged mpoLoss = (MpoTestResultUnmanaged)mpoLossObj.GetStructure();
                for (int i = 0; i < 12; i++)
                {
                    ArrUiLabelAbsPower[i].Text = parseMPOReadings(mpoLoss.power[i]);
                }
                for (int i = 0; i < 12; i++)
                {
                    ArrUiLabelLossPower[i].Text = parseMPOReadings(mpoLoss.loss[i]);
                }
                for (int i = 0; i < 12; i++)
                {
                    // A channel counts as under test only if all bits of its TX value are set in
                    // channelUnderTest; it is then coloured by pass or fail, otherwise yellow.
                    parseMPOColorText(ArrUiLabelLossPower[i], mpoLoss.loss[i], ConsSetting.TestSettingsMPO.loss_limit.Loss, ((ConsSetting.TestSettingsMPO.loss_limit.channelUnderTest & arrMpoChannel[i]) == arrMpoChannel[i]));
                }
                // The chart is drawn at the image element's current size from the same loss array,
                // limit and channel mask that the labels use.
                var img = mAbstractActionController.ModelMediatorFacade.MPOOps.getLossChart(mpoLoss.loss, ConsSetting.TestSettingsMPO.loss_limit.Loss,
                    ConsSetting.TestSettingsMPO.loss_limit.channelUnderTest, this.uiImageMPOPowerMeter.Size);
                // The previous image is disposed before the new one is attached, so repeated
                // readings do not leave old bitmaps alive.
                if (this.uiImageMPOPowerMeter.Image != null)
                {
                    this.uiImageMPOPowerMeter.Image.Dispose();
                }
                uiImageMPOPowerMeter.Image = img;
            };
            mAbstractActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(this, doWork);
        }
        /// <summary>
        /// Readings are in hundredths. 153 gives "1.53" and -250 gives "-2.50". Any value of 9999
        /// or more gives "-", while 9998 still shows "99.98".
        /// </summary>
        private string parseMPOReadings(Int16 reading)
        {
            if (reading >= 9999)
            {
                return "-";
            }
            return String.Format("{0:0.00}", (reading * 0.01f));
        }
        /// <summary>
        /// Compares the raw Int16 values with no scaling. With limit 150, loss 151 is red and loss
        /// 150 is green (equal passes). Channels not under test are always yellow, whatever their
        /// loss.
        /// </summary>
        private void parseMPOColorText(Renvaren.UIElements.UILabel label, Int16 loss, Int16 limit, bool selected)
        {
            if (selected)
            {
                if (loss > limit)
                {
                    label.ForeColor = Color.Red;
                }
                else
                {
                    label.ForeColor = Color.LimeGreen;
                }
            }
            else
            {
                label.ForeColor = Color.Yellow;
            }
        }
    }
}
