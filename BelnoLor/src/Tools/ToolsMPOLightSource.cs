/*
 * Hosts a 12-channel transmitter checkbox panel whose three footer buttons and checkbox changes
 * are all forwarded to a swappable strategy object. A caller picks the behaviour with setStrategy,
 * which links the strategy back to this view and lets it relabel the title, description and button
 * images. SetupBeforeShow then hands over to the same strategy to fill the checkboxes before
 * display. Every event handler dereferences the strategy, so setStrategy must run before any
 * click, checkbox change or SetupBeforeShow call.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Sigma.Model.Data;
using Sigma.Model.Localization;
using BelnoLor.Common;
using Renvaren.UIElements;
using Sigma.Model.Interfaces;

namespace BelnoLor.Tools
{
    public partial class ToolsMPOLightSource : CommonView, IChangeThemeDynamic, IViewCommonSetupBeforeShow
    {
        /// <summary>
        /// Null until setStrategy is called; every handler and SetupBeforeShow call through it
        /// without a check.
        /// </summary>
        private IToolsMPOLightSourceStrategy strategy;

        public ToolsMPOLightSource()
        {
            // Must come first, because theming and event wiring both use the controls this call
            // creates.
            InitializeComponent();
            initThemesLocal();
            initEvents();
        }

        public void initThemesLocal()
        {
            this.ThemeManager.applyUIElementControlTheme(this.uiElementPanelControl);
            this.ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonBack);
            this.ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonOff);
            this.ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonToggle);
            this.ThemeManager.applyUIPanelTheme(this.uiPanelMPOLightsource);
            this.ThemeManager.applyUILabelRegularTheme(this.uiLabelDescription);
            this.ThemeManager.applyUICheckBoxTheme(uiCheckBoxTx1);
            this.ThemeManager.applyUICheckBoxTheme(uiCheckBoxTx2);
            this.ThemeManager.applyUICheckBoxTheme(uiCheckBoxTx3);
            this.ThemeManager.applyUICheckBoxTheme(uiCheckBoxTx4);
            this.ThemeManager.applyUICheckBoxTheme(uiCheckBoxTx5);
            this.ThemeManager.applyUICheckBoxTheme(uiCheckBoxTx6);
            this.ThemeManager.applyUICheckBoxTheme(uiCheckBoxTx7);
            this.ThemeManager.applyUICheckBoxTheme(uiCheckBoxTx8);
            this.ThemeManager.applyUICheckBoxTheme(uiCheckBoxTx9);
            this.ThemeManager.applyUICheckBoxTheme(uiCheckBoxTx10);
            this.ThemeManager.applyUICheckBoxTheme(uiCheckBoxTx11);
            this.ThemeManager.applyUICheckBoxTheme(uiCheckBoxTx12);
        }

        /// <summary>
        /// All twelve checkboxes share one handler, so the strategy sees only that some channel
        /// changed and must read every checkbox itself.
        /// </summary>
        public void initEvents()
        {
            this.uiButtonToggle.Click += new UIMouseEventHandler(uiButtonToggle_Click);
            this.uiButtonOff.Click += new UIMouseEventHandler(uiButtonOff_Click);
            this.uiButtonBack.Click += new UIMouseEventHandler(uiButtonBack_Click);

            this.uiCheckBoxTx1.CheckedChanged += new EventHandler(uiCheckBoxTx_CheckedChanged);
            this.uiCheckBoxTx2.CheckedChanged += new EventHandler(uiCheckBoxTx_CheckedChanged);
            this.uiCheckBoxTx3.CheckedChanged += new EventHandler(uiCheckBoxTx_CheckedChanged);
            this.uiCheckBoxTx4.CheckedChanged += new EventHandler(uiCheckBoxTx_CheckedChanged);
            this.uiCheckBoxTx5.CheckedChanged += new EventHandler(uiCheckBoxTx_CheckedChanged);
            this.uiCheckBoxTx6.CheckedChanged += new EventHandler(uiCheckBoxTx_CheckedChanged);
            this.uiCheckBoxTx7.CheckedChanged += new EventHandler(uiCheckBoxTx_CheckedChanged);
            this.uiCheckBoxTx8.CheckedChanged += new EventHandler(uiCheckBoxTx_CheckedChanged);
            this.uiCheckBoxTx9.CheckedChanged += new EventHandler(uiCheckBoxTx_CheckedChanged);
            this.uiCheckBoxTx10.CheckedChanged += new EventHandler(uiCheckBoxTx_CheckedChanged);
            this.uiCheckBoxTx11.CheckedChanged += new EventHandler(uiCheckBoxTx_CheckedChanged);
            this.uiCheckBoxTx12.CheckedChanged += new EventHandler(uiCheckBoxTx_CheckedChanged);
        }

        private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            this.strategy.LeftButtonClick();
        }

        private void uiButtonOff_Click(object sender, UIMouseEventArgs e)
        {
            this.strategy.MiddleButtonClick();
        }

        private void uiButtonToggle_Click(object sender, UIMouseEventArgs e)
        {
            this.strategy.RightButtonClick();
        }

        /// <summary>
        /// Fires once per checkbox whose state changes, so a footer action that clears or inverts
        /// all twelve can call the strategy up to twelve times in a row.
        /// </summary>
        private void uiCheckBoxTx_CheckedChanged(object sender, EventArgs e)
        {
            this.strategy.channelSelectionChanged();
        }

        /// <summary>
        /// setUIContext must come before changeBehaviour, because the strategies in this document
        /// reach the view's labels and buttons through the reference it stores.
        /// </summary>
        public void setStrategy(IToolsMPOLightSourceStrategy s)
        {
            this.strategy = s;
            strategy.setUIContext(this);
            strategy.changeBehaviour();
        }

        /// <summary>
        /// Always applies the light-source title and description keys, whichever strategy is
        /// active, so it overwrites any text set by changeBehaviour.
        /// </summary>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            this.ThemeManager.applyUILabelHeaderTheme(uiLabelMPOLightsourceTitle);
            this.ThemeManager.applyUILabelRegularTheme(uiLabelDescription);
        
            uiLabelMPOLightsourceTitle.Text = langMgr.GetString(LanguageKey.LIGHTSOURCE);
            uiLabelDescription.Text = langMgr.GetString(LanguageKey.SELECT_TX_CHANNEL_DESCRIPTION);
        }

        /// <summary>
        /// Per-mode setup: the light-source mode pushes the current checkbox mask to the device,
        /// while the channel mode loads the checkboxes from the saved channelUnderTest mask.
        /// </summary>
        public void SetupBeforeShow()
        {
            strategy.SetupBeforeShow();
        }
    }
}
