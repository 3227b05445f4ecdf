/*
 * Shows a screen that turns a light-source transmission on and off through a single footer button,
 * keeping the button image, a status label and a marquee progress bar in step with a power flag
 * held by the shared model. The click handler reads that flag and sets it to the opposite state,
 * resetting the transmit channel when it switches off. SetupBeforeShow and ProcessBeforeHide reuse
 * the same handler through PerformClick, guarded by the flag, so transmission starts when the
 * screen appears and stops when it goes away. Theme and language changes restyle the labels and
 * reload the title and description from the language manager.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Renvaren.UIElements;
using Sigma.Model;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using BelnoLor.Common;
using BelnoLor.Skins;
using ZALRONEX.MPO;

namespace BelnoLor.Autotest
{
    public partial class AutotestMPO : CommonView, IViewCommonSetupBeforeShow, IViewCommonProcessBeforeHide, IChangeThemeDynamic
    {
        #region Constructor
        /// ------ Constructor ------
        public AutotestMPO()
        {
            // InitializeComponent has to run first, because initThemesLocal and initEvents use the
            // control fields it creates; before it runs they are null and the calls would throw.
            InitializeComponent();
            initThemesLocal();
            initEvents();
        }

        #endregion //Constructor

        #region Initial methods

        /// <summary>
        /// Description: init thems for this view
        /// Date: 2013-10-22
        /// </summary>
        public void initThemesLocal()
        {
            // The title label is not themed here; ChangeFontAndDisplayText gives it the header
            // theme instead.
            ThemeManager.applyUIElementControlTheme(this.uiElementPanelControl);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonAutotest);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonOff);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButton3);
            ThemeManager.applyUIPanelTheme(this.uiPanelMPOAutotest);
            ThemeManager.applyUIProgressBarThemeData(this.uiProgressBarMPOAutotest);
            ThemeManager.applyUIImageTheme(this.uiImageLightSource);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelPowerStatus);
            ThemeManager.applyUILabelRegularTheme(this.uiLabelMPOAutotestDescription);

            // The light-source picture is set once and never changes with the power state; only
            // the button image is switched by the toggle.
            this.uiImageLightSource.Image = ThemeManager.GetImageFromAutotestImgList(AutotestImgIDX.MPO_Lightsource);
            // The button starts with the TransmitOn image before any click, and SetupBeforeShow
            // then turns transmission on when the screen opens.
            this.uiButtonAutotest.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.TransmitOn);
        }

        /// <summary>
        /// Description: init events for this view
        /// Date: 2013-10-22
        /// </summary>
        public void initEvents()
        {
            // Only the first footer button is wired; the other two get a theme but no click
            // handler here.
            this.uiButtonAutotest.Click += new UIMouseEventHandler(uiButtonOn_Click);
        }

        

        private void uiButtonOff_Click(object sender, UIMouseEventArgs e)
        {
        }

        /// <summary>
        /// Toggles on the model's current power flag, not on what the button shows, so the button
        /// image, status text and marquee always end up matching the power state after a click.
        /// </summary>
        private void uiButtonOn_Click(object sender, UIMouseEventArgs e)
        {
            // The flag belongs to the model reached through the static controller, not to this
            // view, so its value outlives the screen being hidden and shown again.
            if (CommonView.mAbstractActionController.ModelMediatorFacade.MPOOps.MPOLightSourcePower)
            {
                this.uiButtonAutotest.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.TransmitOff);
                // A single space rather than an empty string clears the status text.
                this.uiLabelPowerStatus.Text = (" ");
                this.uiProgressBarMPOAutotest.StopMarquee();
                // The flag is cleared after the marquee stops. The next line then resets the
                // transmit channel, which happens only on this power-off path.
                CommonView.mAbstractActionController.ModelMediatorFacade.MPOOps.MPOLightSourcePower = false;
                //when power off, reset the transmit channel
                CommonView.mAbstractActionController.ModelMediatorFacade.MPOOps.setTXChannel(0);
                
            }
            else
            {
                this.uiButtonAutotest.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.TransmitOn);
                this.uiLabelPowerStatus.Text = (CommonView.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.TRANSMITTING));
                this.uiProgressBarMPOAutotest.StartMarquee();
                // Powering on does not pick a transmit channel here; whatever channel the model
                // already holds is left as it is.
                CommonView.mAbstractActionController.ModelMediatorFacade.MPOOps.MPOLightSourcePower = true;
            }
        }
        #endregion //Initial methods

        #region Interface Methods

        /// <summary>
        /// Called on a language or theme change. It refreshes the title and description, but not
        /// the power status text, which is only set by the toggle.
        /// </summary>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            //Set Font
            ThemeManager.applyUILabelHeaderTheme(uiLabelMPOAutotestTitle);
            // The description gets only a 9 pt font, not the full regular theme applied to the
            // status label.
            ThemeManager.applyUiLabelFontOnly(uiLabelMPOAutotestDescription, FontTypeSizeE.Pt9);
            // The status label is restyled here, but its text is kept, since only the toggle
            // writes it.
            ThemeManager.applyUILabelRegularTheme(uiLabelPowerStatus);

            //Update Text
            uiLabelMPOAutotestTitle.Text = (langMgr.GetString(LanguageKey.MPO_LIGHT_SOURCE));
            uiLabelMPOAutotestDescription.Text = (langMgr.GetString(LanguageKey.MPO_LIGHT_SOURCE_DESCRIPTION));
        }

        /// <summary>
        /// Example: if power is off when the screen opens, the guard passes and the click takes the
        /// else branch, which sets the TransmitOn image, the localized status text, the running
        /// marquee and the flag true. If power is already on, nothing is touched.
        /// </summary>
        public void SetupBeforeShow()
        {
            //start transmission when loading to MPO autotest view
            if (!(CommonView.mAbstractActionController.ModelMediatorFacade.MPOOps.MPOLightSourcePower))
            {
                // PerformClick runs the same toggle path as a user tap, so the status text,
                // marquee and button image are set together with the power flag. The guard keeps
                // the click from turning an already running source off.
                this.uiButtonAutotest.PerformClick();
            }
        }

        /// <summary>
        /// Example: if power is on, the click takes the first branch, which sets the TransmitOff
        /// image, a blank status, a stopped marquee, the flag false and channel 0. If power is
        /// already off, the screen is left as it is.
        /// </summary>
        public void ProcessBeforeHide()
        {
            //stop transmission when exit from MPO autotest view
            if (CommonView.mAbstractActionController.ModelMediatorFacade.MPOOps.MPOLightSourcePower)
            {
                // Clicking only while power is on makes this always a switch-off, which also
                // resets the transmit channel to None. Without the guard, leaving the screen would
                // start transmission.
                this.uiButtonAutotest.PerformClick();
            }
        }

        #endregion

        #region Window Form Designer generated code


        #region Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child components are disposed only when disposing is true; the field starts as null,
            // hence the null check.
            if (disposing)
            {
                if (components != null) components.Dispose();
            }

            // The base class always gets to release its own resources, whether or not disposing is
            // true.
            base.Dispose(disposing);
        }

        #endregion
        #region Instance variables

        /// <summary>
        /// Container for designer-created components, released in Dispose.
        /// </summary>
        private IContainer components = null;

      
        /// <summary>
        /// Root element host, docked to fill the 272 by 450 view; it holds the outer grid.
        /// </summary>
        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        /// <summary>
        /// Outer grid with one column: row 0 takes the remaining height for the content panel, and
        /// row 1 is a fixed 60-pixel footer.
        /// </summary>
        private Renvaren.UIElements.UIGridPanel uiGridPanel;
        /// <summary>
        /// Footer grid laid out as three equal-percentage columns, one per button.
        /// </summary>
        private Renvaren.UIElements.UIGridPanel uiGridPanelButtonFooter;
        /// <summary>
        /// The only button with a click handler; both the user and the show and hide hooks drive
        /// the power toggle through it.
        /// </summary>
        private Renvaren.UIElements.UIButton uiButtonAutotest;
        private Renvaren.UIElements.UIButton uiButtonOff;
        private Renvaren.UIElements.UIButton uiButton3;
        private Renvaren.UIElements.UIPanel uiPanelMPOAutotest;
        private Renvaren.UIElements.UILabel uiLabelMPOAutotestTitle;
        private Renvaren.UIElements.UIGridPanel uiGridPanelMPOAutotest;
        /// <summary>
        /// Continuous marquee that runs only while transmission is on.
        /// </summary>
        private Renvaren.UIElements.UIProgressBar uiProgressBarMPOAutotest;
        /// <summary>
        /// Shows the localized transmitting text while power is on and a single space once it is
        /// turned off.
        /// </summary>
        private Renvaren.UIElements.UILabel uiLabelPowerStatus;
        private Renvaren.UIElements.UIImage uiImageLightSource;
        private Renvaren.UIElements.UILabel uiLabelMPOAutotestDescription;

        #endregion
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutotestMPO));
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
            this.uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
            this.uiButtonAutotest = new Renvaren.UIElements.UIButton();
            this.uiButtonOff = new Renvaren.UIElements.UIButton();
            this.uiButton3 = new Renvaren.UIElements.UIButton();
            this.uiPanelMPOAutotest = new Renvaren.UIElements.UIPanel();
            this.uiLabelMPOAutotestTitle = new Renvaren.UIElements.UILabel();
            this.uiGridPanelMPOAutotest = new Renvaren.UIElements.UIGridPanel();
            this.uiProgressBarMPOAutotest = new Renvaren.UIElements.UIProgressBar();
            this.uiLabelPowerStatus = new Renvaren.UIElements.UILabel();
            this.uiImageLightSource = new Renvaren.UIElements.UIImage();
            this.uiLabelMPOAutotestDescription = new Renvaren.UIElements.UILabel();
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
            this.uiGridPanel.Children.Add(this.uiPanelMPOAutotest, 0, 0);
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60, Renvaren.UIElements.GridLineValueType.Absolute, true));
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonAutotest, 0, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonOff, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButton3, 2, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            // 
            // uiButtonAutotest
            // 
            this.uiButtonAutotest.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonAutotest.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonAutotest.IsFocusable = false;
            this.uiButtonAutotest.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonAutotest.Name = "uiButtonAutotest";
            this.uiButtonAutotest.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonAutotest.TabIndex = 3;
            // 
            // uiButtonOff
            // 
            this.uiButtonOff.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonOff.IsFocusable = false;
            this.uiButtonOff.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonOff.Name = "uiButtonOff";
            this.uiButtonOff.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonOff.TabIndex = 1;
            // 
            // uiButton3
            // 
            this.uiButton3.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButton3.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButton3.IsFocusable = false;
            this.uiButton3.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButton3.Name = "uiButton3";
            this.uiButton3.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButton3.TabIndex = 2;
            // 
            // uiPanelMPOAutotest
            // 
            this.uiPanelMPOAutotest.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.None;
            this.uiPanelMPOAutotest.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelMPOAutotest.BorderThickness = 2;
            this.uiPanelMPOAutotest.Children.Add(this.uiLabelMPOAutotestTitle);
            this.uiPanelMPOAutotest.Children.Add(this.uiGridPanelMPOAutotest);
            this.uiPanelMPOAutotest.EnableScroll = false;
            this.uiPanelMPOAutotest.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiPanelMPOAutotest.Name = "uiPanelMPOAutotest";
            this.uiPanelMPOAutotest.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanelMPOAutotest.RoundedCornerRadius = 10;
            this.uiPanelMPOAutotest.TabIndex = 1;
            // 
            // uiLabelMPOAutotestTitle
            // 
            this.uiLabelMPOAutotestTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.uiLabelMPOAutotestTitle.ForeColor = System.Drawing.Color.Cyan;
            this.uiLabelMPOAutotestTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 9, 0, 0, 38, 20);
            this.uiLabelMPOAutotestTitle.Name = "uiLabelMPOAutotestTitle";
            this.uiLabelMPOAutotestTitle.Text = "NVP";
            // 
            // uiGridPanelMPOAutotest
            // 
            this.uiGridPanelMPOAutotest.Children.Add(this.uiProgressBarMPOAutotest, 0, 1);
            this.uiGridPanelMPOAutotest.Children.Add(this.uiLabelPowerStatus, 0, 0);
            this.uiGridPanelMPOAutotest.Children.Add(this.uiImageLightSource, 0, 2);
            this.uiGridPanelMPOAutotest.Children.Add(this.uiLabelMPOAutotestDescription, 0, 3);
            this.uiGridPanelMPOAutotest.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelMPOAutotest.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 29, 0, 0, 244, 333);
            this.uiGridPanelMPOAutotest.Name = "uiGridPanelMPOAutotest";
            this.uiGridPanelMPOAutotest.Rows.Add(new Renvaren.UIElements.GridLinePosition(20, Renvaren.UIElements.GridLineValueType.Absolute, true));
            this.uiGridPanelMPOAutotest.Rows.Add(new Renvaren.UIElements.GridLinePosition(20, Renvaren.UIElements.GridLineValueType.Absolute, true));
            this.uiGridPanelMPOAutotest.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelMPOAutotest.Rows.Add(new Renvaren.UIElements.GridLinePosition(40, Renvaren.UIElements.GridLineValueType.Absolute, true));
            this.uiGridPanelMPOAutotest.TabIndex = 1;
            // 
            // uiProgressBarMPOAutotest
            // 
            this.uiProgressBarMPOAutotest.BarBlockSpace = 1;
            this.uiProgressBarMPOAutotest.BarBlockWidth = 19;
            this.uiProgressBarMPOAutotest.BarStyle = Renvaren.UIElements.ProgressBarBarStyle.MarqueeContinuous;
            this.uiProgressBarMPOAutotest.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 244, 20);
            this.uiProgressBarMPOAutotest.MarqueeAnimationSpeed = 250;
            this.uiProgressBarMPOAutotest.MarqueeBlockCount = 1;
            this.uiProgressBarMPOAutotest.Maximum = 240;
            this.uiProgressBarMPOAutotest.Name = "uiProgressBarMPOAutotest";
            this.uiProgressBarMPOAutotest.Step = 20;
            this.uiProgressBarMPOAutotest.TextFormat = "";
            // 
            // uiLabelPowerStatus
            // 
            this.uiLabelPowerStatus.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Right, Renvaren.UIElements.VAlignment.Bottom, 0, 0, 0, 0, 67, 15);
            this.uiLabelPowerStatus.Name = "uiLabelPowerStatus";
            this.uiLabelPowerStatus.TabIndex = 1;
            this.uiLabelPowerStatus.Text = "Transmitting";
            // 
            // uiImageLightSource
            // 
            this.uiImageLightSource.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Right, Renvaren.UIElements.VAlignment.Bottom, 0, 0, 0, 0, 245, 253);
            this.uiImageLightSource.Name = "uiImageLightSource";
            this.uiImageLightSource.TabIndex = 2;
            // 
            // uiLabelMPOAutotestDescription
            // 
            this.uiLabelMPOAutotestDescription.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Right, Renvaren.UIElements.VAlignment.Bottom, 0, 0, 0, 0, 138, 29);
            this.uiLabelMPOAutotestDescription.Name = "uiLabelMPOAutotestDescription";
            this.uiLabelMPOAutotestDescription.TabIndex = 3;
            this.uiLabelMPOAutotestDescription.Text = "Click on button below to\r\nTurn On/Off Transmission";
            // 
            // AutotestMPO
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "ToolsMPOLightSource";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }


        #endregion
    }
}
