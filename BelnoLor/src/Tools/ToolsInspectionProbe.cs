/*
 * Sets up and drives an inspection probe screen whose image is drawn by
 * ModelMediatorFacade.InspectionProbeOps, while this view supplies settings, footer buttons and a
 * status line. Showing the screen initialises the probe, pushes the test settings, then resumes
 * from the remembered state: a stored test result, a frozen still image, or live video. Hiding it
 * stops live mode. Controller callbacks (setState, focusChanged, onInspect) update mState and the
 * status label. Because mState and mIsMagnified outlive a hide, every re-show and both buttons
 * read the same two fields.
 */
using System;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;

using BelnoLor.Common;
using BelnoLor.Skins;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using Sigma.Model.Data;
using Sigma.Model.Utilities;
using BelnoLor.Base;

namespace BelnoLor.Tools
{
    /// <summary>
    /// Inspection probe screen, written from its callers (MainForm, the controller's event
    /// handling, IViewInspectionProbe): the probe library draws the end-face image itself at the
    /// live view position; this screen sets the probe up from the test settings, follows the
    /// probe's state and offers capture and magnification.
    /// </summary>
    public class ToolsInspectionProbe : CommonView, IViewInspectionProbe, IViewCommonSetupBeforeShow, IViewCommonProcessBeforeHide, IViewAutoRefreshValueDisplay, IChangeThemeDynamic
    {
        /// <summary>
        /// Starts as Live, so the first SetupBeforeShow falls to the default branch and starts live
        /// mode. Later values are kept across hides and decide what a re-show restores.
        /// </summary>
        private InspectionProbeStateE mState = InspectionProbeStateE.Live;
        /// <summary>
        /// Starts false and is kept across hides, so magnification survives leaving the screen and
        /// is passed to probe initialisation and to both result displays.
        /// </summary>
        private bool mIsMagnified;

        public ToolsInspectionProbe()
        {
            // Must run first, because the theme and event setup below dereference the controls
            // created here and would throw on null otherwise.
            InitializeComponent();
            initThemesLocal();
            initEvents();
        }

        public void initThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(uiElementPanelControl);
            ThemeManager.applyUILabelHeaderTheme(uiLabelTitle);
            ThemeManager.applyUILabelRegularTheme(uiLabelStatus);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonBack);
            // The magnify button gets no footer image, so it keeps the "+/-" text set in the
            // designer.
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonMagnify);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonCapture);
            ThemeManager.applyUIPanelTheme(uiPanelInspection);
            uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
            uiButtonCapture.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Okay);
        }

        public void initEvents()
        {
            uiButtonBack.Click += new UIMouseEventHandler(uiButtonBack_Click);
            uiButtonMagnify.Click += new UIMouseEventHandler(uiButtonMagnify_Click);
            uiButtonCapture.Click += new UIMouseEventHandler(uiButtonCapture_Click);
        }

        private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            mIStateMachineController.BackPrevUIState();
        }

        private void uiButtonMagnify_Click(object sender, UIMouseEventArgs e)
        {
            // Toggles from the stored flag: false becomes true and true becomes false, and the
            // probe is told through magnificationChanged.
            magnificationChanged(!mIsMagnified);
        }

        /// <summary>
        /// Captures in the mode chosen in the inspection settings: test or freeze.
        /// </summary>
        private void uiButtonCapture_Click(object sender, UIMouseEventArgs e)
        {
            // Settings are fetched on every press, so a mode change made elsewhere applies to the
            // next capture without re-showing this screen.
            if (mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData().TestSettingsFx.IsTestMode)
            {
                mAbstractActionController.ModelMediatorFacade.InspectionProbeOps.startTestMode();
            }
            else
            {
                mAbstractActionController.ModelMediatorFacade.InspectionProbeOps.startFreezeMode();
            }
        }

        #region IViewInspectionProbe

        public void setState(InspectionProbeStateE state)
        {
            mState = state;
            // The delegate reads mState when it runs, not when it is built, so if two calls arrive
            // before it executes, the label shows the later state.
            DelegateVoidReturnVoidParam d = () =>
            {
                uiLabelStatus.Text = mState.ToString();
            };
            mAbstractActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(this, d);
        }

        public void focusChanged()
        {
            int focusHW;
            int focusQuality;
            mAbstractActionController.ModelMediatorFacade.InspectionProbeOps.getFocusStatus(out focusHW, out focusQuality);
            DelegateVoidReturnVoidParam d = () =>
            {
                // For state Live and a focus quality of 87, the label reads "Live 87".
                uiLabelStatus.Text = mState + " " + focusQuality;
            };
            mAbstractActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(this, d);
        }

        /// <summary>
        /// Hands the profile, tip and capture mode of the test settings to the probe.
        /// </summary>
        public void initSettings()
        {
            ConsolidatedSettings s = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
            mAbstractActionController.ModelMediatorFacade.InspectionProbeOps.setProfile(s.TestSettingsFx.inspection_profile);
            mAbstractActionController.ModelMediatorFacade.InspectionProbeOps.setTip(s.TestSettingsFx.inspection_tip);
            // The same IsTestMode flag picks the start method the capture button calls, so the
            // probe and the screen agree on the capture mode.
            mAbstractActionController.ModelMediatorFacade.InspectionProbeOps.setCaptureButtonMode(s.TestSettingsFx.IsTestMode);
            mAbstractActionController.ModelMediatorFacade.InspectionProbeOps.setAutoCenter(s.TestSettingsFx.IsAutoCenter);
        }

        public void magnificationChanged(bool IsMagnified)
        {
            // The field is set before the probe call, so later result displays and
            // re-initialisation use the new value.
            mIsMagnified = IsMagnified;
            mAbstractActionController.ModelMediatorFacade.InspectionProbeOps.setMagnification(IsMagnified);
        }

        /// <summary>
        /// A test capture has been analysed: the result becomes the current, unsaved result and is
        /// shown.
        /// </summary>
        public void onInspect()
        {
            // The result is prepared and marked unsaved before it is drawn, and the state is set
            // last so the status label and any later re-show treat it as TestData.
            mAbstractActionController.AutoTestOps.PrepareAndGetSigmaTestResultFromTestResults(TestType.INSPECTION_PROBE);
            mAbstractActionController.AutoTestOps.SetResultToUnSaved();
            mAbstractActionController.ModelMediatorFacade.InspectionProbeOps.showResultData(mIsMagnified, true);
            setState(InspectionProbeStateE.TestData);
        }

        #endregion

        public void SetupBeforeShow()
        {
            ConsolidatedSettings s = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
            // Booleans are passed as 1 or 0: auto-centre on and not magnified gives 1 and 0. This
            // runs before initSettings pushes profile and tip.
            mAbstractActionController.ModelMediatorFacade.InspectionProbeOps.initDolphinApp(
                new System.Drawing.Point(3, 62), s.TestSettingsFx.IsAutoCenter ? 1 : 0, mIsMagnified ? 1 : 0);
            initSettings();
            // Restores what was shown before the last hide. TestData redraws the stored result,
            // FreezeData redraws the still image, and Live or any other state restarts live mode.
            switch (mState)
            {
                case InspectionProbeStateE.TestData:
                    mAbstractActionController.ModelMediatorFacade.InspectionProbeOps.showResultData(mIsMagnified, true);
                    break;
                case InspectionProbeStateE.FreezeData:
                    mAbstractActionController.ModelMediatorFacade.InspectionProbeOps.displayStillImage(mIsMagnified, false);
                    break;
                default:
                    mAbstractActionController.ModelMediatorFacade.InspectionProbeOps.startLiveMode();
                    break;
            }
            uiLabelStatus.Text = mState.ToString();
        }

        public void ProcessBeforeHide()
        {
            // Stops live mode on every hide, whatever mState is. mState itself is left unchanged,
            // so the next show can restore it.
            mAbstractActionController.ModelMediatorFacade.InspectionProbeOps.stopLiveMode();
        }

        public void AutoRefreshDisplay()
        {
            // SetupBeforeShow is the refresh callback, so a refresh repeats the full setup, probe
            // initialisation included.
            ViewUtility.AutoRefreshDisplayIfVisible(this.SetupBeforeShow, this);
        }

        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            // The header theme is reapplied before the text changes. Only the title is localised;
            // the status label keeps showing enum names.
            ThemeManager.applyUILabelHeaderTheme(uiLabelTitle);
            uiLabelTitle.Text = langMgr.GetString(LanguageKey.LANG_MAINMENU_3_TOOLS_3);
        }

        #region Designer Code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a 272 by 450 view. A grid has a fill row for the inspection panel and an
        /// absolute 60-pixel footer row, which leaves 450 − 60 = 390 for the panel, matching its
        /// height. The footer's three equal percentage columns hold Back, Magnify and Capture. The
        /// status label sits at y 355 with height 24, ending at 379 inside the 390-pixel panel.
        /// </summary>
        private void InitializeComponent()
        {
            uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            uiGridPanel = new Renvaren.UIElements.UIGridPanel();
            uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
            uiButtonBack = new Renvaren.UIElements.UIButton();
            uiButtonMagnify = new Renvaren.UIElements.UIButton();
            uiButtonCapture = new Renvaren.UIElements.UIButton();
            uiPanelInspection = new Renvaren.UIElements.UIPanel();
            uiLabelTitle = new Renvaren.UIElements.UILabel();
            uiLabelStatus = new Renvaren.UIElements.UILabel();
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
            uiGridPanel.Children.Add(uiPanelInspection, 0, 0);
            uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100.000000D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            uiGridPanel.Name = "uiGridPanel";
            uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100.000000D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60.000000D, Renvaren.UIElements.GridLineValueType.Absolute, true));
            // 
            // uiGridPanelButtonFooter
            // 
            uiGridPanelButtonFooter.Children.Add(uiButtonBack, 0, 0);
            uiGridPanelButtonFooter.Children.Add(uiButtonMagnify, 1, 0);
            uiGridPanelButtonFooter.Children.Add(uiButtonCapture, 2, 0);
            uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100.000000D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100.000000D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100.000000D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100.000000D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            // 
            // uiButtonBack
            // 
            uiButtonBack.BorderColor = System.Drawing.Color.DarkSlateGray;
            uiButtonBack.ImageTransparentColor = System.Drawing.Color.Black;
            uiButtonBack.IsFocusable = false;
            uiButtonBack.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            uiButtonBack.Name = "uiButtonBack";
            uiButtonBack.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            // 
            // uiButtonMagnify
            // 
            uiButtonMagnify.BorderColor = System.Drawing.Color.DarkSlateGray;
            uiButtonMagnify.IsFocusable = false;
            uiButtonMagnify.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            uiButtonMagnify.Name = "uiButtonMagnify";
            uiButtonMagnify.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            uiButtonMagnify.Text = "+/-";
            // 
            // uiButtonCapture
            // 
            uiButtonCapture.BorderColor = System.Drawing.Color.DarkSlateGray;
            uiButtonCapture.ImageTransparentColor = System.Drawing.Color.Black;
            uiButtonCapture.IsFocusable = false;
            uiButtonCapture.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            uiButtonCapture.Name = "uiButtonCapture";
            uiButtonCapture.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            // 
            // uiPanelInspection
            // 
            uiPanelInspection.BorderColor = System.Drawing.Color.Silver;
            uiPanelInspection.BorderThickness = 2;
            uiPanelInspection.Children.Add(uiLabelTitle);
            uiPanelInspection.Children.Add(uiLabelStatus);
            uiPanelInspection.EnableScroll = false;
            uiPanelInspection.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            uiPanelInspection.Name = "uiPanelInspection";
            uiPanelInspection.RoundedCornerRadius = 10;
            // 
            // uiLabelTitle
            // 
            uiLabelTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            uiLabelTitle.ForeColor = System.Drawing.Color.Cyan;
            uiLabelTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 9, 0, 0, 236, 20);
            uiLabelTitle.Name = "uiLabelTitle";
            uiLabelTitle.Text = "Inspection Probe";
            // 
            // uiLabelStatus
            // 
            uiLabelStatus.AutoSize = false;
            uiLabelStatus.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 355, 0, 0, 236, 24);
            uiLabelStatus.Name = "uiLabelStatus";
            // 
            // ToolsInspectionProbe
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            Controls.Add(uiElementPanelControl);
            Name = "ToolsInspectionProbe";
            Size = new System.Drawing.Size(272, 450);
            uiElementPanelControl.ResumeElementLayout(false);
            ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private Renvaren.UIElements.UIGridPanel uiGridPanel;
        private Renvaren.UIElements.UIGridPanel uiGridPanelButtonFooter;
        private Renvaren.UIElements.UIButton uiButtonBack;
        private Renvaren.UIElements.UIButton uiButtonMagnify;
        private Renvaren.UIElements.UIButton uiButtonCapture;
        private Renvaren.UIElements.UIPanel uiPanelInspection;
        private Renvaren.UIElements.UILabel uiLabelTitle;
        private Renvaren.UIElements.UILabel uiLabelStatus;

        #endregion
    }
}
