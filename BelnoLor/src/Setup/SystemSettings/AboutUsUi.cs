/*
 * Shows an About page: a bordered panel with a title and a read-only scrolling text body, above a
 * footer with Back, EULA and a service reset button. The constructor builds the layout, applies
 * themes and then wires the click handlers. Before each show, SetupBeforeShow uses the near
 * device's brand to pick one of two sets of title and paragraph keys, and sets the two EULA
 * buttons' enabled state and image to match. On hide the body is emptied. Back and EULA navigate
 * through the shared state machine, and the title, body and confirmation texts come from the
 * language manager.
 */
#define TEST 
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Renvaren.UIElements;
using Renvaren.UICharts;
using Renvaren.Controls;
using Renvaren.Controls.OutlookControls;
using Renvaren.Controls.SmartGrid;
using Renvaren.Controls.CommonControls;

using Sigma.Controller;
using BelnoLor.Skins;
using BelnoLor.Common;
using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using Renvaren.UIElements.Controls;

namespace BelnoLor.Setup.SystemSettings
{
    /// <summary>
    /// About page whose title, body text and enabled footer buttons depend on the model of the near
    /// device, read each time before the page is shown.
    /// </summary>
    public class AboutUsUi : CommonView, IViewCommonSetupBeforeShow, IChangeThemeDynamic
        , IViewCommonProcessViewAfterHide
    {

        #region old gerated UI-Elements
        private IContainer components;
        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        /// <summary>
        /// Two rows: the about panel takes the percent row above, and the footer gets a fixed 60
        /// pixels at the bottom.
        /// </summary>
        private Renvaren.UIElements.UIGridPanel uiGridPanel;
        /// <summary>
        /// Three equal percent columns hold Back, Eula and the reset button, left to right.
        /// </summary>
        private Renvaren.UIElements.UIGridPanel uiGridPanelButtonFooter;
        private Renvaren.UIElements.UIButton uiButtonBack;
        private Renvaren.UIElements.UIButton uiButtonEula;
        private Renvaren.UIElements.UIButton uiButtonResetEulaFlag;
        private Renvaren.UIElements.UIPanel uiPanelAboutUs;
        private Renvaren.UIElements.UILabel uiLabelWireXpertTitle;
        /// <summary>
        /// Read-only, non-focusable multiline box that scrolls vertically through uiScrollBar1; its
        /// designer placeholder text is replaced on every show.
        /// </summary>
        private Renvaren.UIElements.UITextBox uiTextBoxAboutUs;
        private Renvaren.UIElements.UIScrollBar uiScrollBar1;

        #endregion


        public AboutUsUi()
        {
            this.InitializeComponent();

            // Themes must be applied after InitializeComponent has created the buttons and panels,
            // and the footer images are set last so they override the themed defaults.
            this.initThemes();
            // Handlers are attached once here; a second initEvents call would add each handler
            // again and run it twice per click.
            this.initEvents();
        }

        public void initThemes()
        {
            ThemeManager.applyUIElementControlTheme(uiElementPanelControl);

            ThemeManager.applyUIButtonThemeFooterButton(uiButtonBack);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonEula);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonResetEulaFlag);

            ThemeManager.applyUIPanelTheme(uiPanelAboutUs, false, true);

            // The reset button gets no image here; SetupBeforeShow may also clear the Eula image,
            // so the footer never depends on these images being present.
            uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
            uiButtonEula.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Info);
        }

        public void initEvents()
        {
            this.uiButtonBack.Click += new Renvaren.UIElements.UIMouseEventHandler(this.uiButtonBack_Click);
            this.uiButtonResetEulaFlag.Click += new Renvaren.UIElements.UIMouseEventHandler(this.uiButtonResetEulaFlag_Click);
            this.uiButtonEula.Click += new Renvaren.UIElements.UIMouseEventHandler(this.uiButtonEula_Click);
        }

        #region ievents handle
        /// <summary>
        /// SetupBeforeShow disables this button for the two text-mode brands and re-enables it for
        /// any other brand.
        /// </summary>
        private void uiButtonEula_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            //change state to eula for showing eula template
            mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.EulaUiWithBackButton);
        }

        /// <summary>
        /// The flag call and the success message run only when the keyboard input was accepted and
        /// its trimmed text matches the expected value. A cancel or a mismatch returns without any
        /// message.
        /// </summary>
        private void uiButtonResetEulaFlag_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            // Opens the full multiline keyboard with an empty starting text; the returned data
            // carries both the accepted flag and the trimmed input used below.
            KeyboardInputOutputData userInoutData = mAbstractActionController.ViewKeyboardInputBox.ShowMultilineKeyboard("Password: Only For Service Centers", "", false, KeyboardMode.Full);
            // The && short-circuits, so a cancelled input is never compared; == on strings is
            // ordinal and case-sensitive, so a different letter case does not match.
            if (userInoutData.IsDataAccepted && userInoutData.DataStringTrimmed == "SERVICE_PASSWORD_PLACEHOLDER")
            {
                mAbstractActionController.ModelMediatorFacade.EulaViewMind.SetEulaFlag();

                // The message text is looked up in the current language at the moment it is shown.
                mAbstractActionController.ModelMediatorFacade.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.Eula_Cleared_Success));
            }
        }

        private void uiButtonBack_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            // Goes back to whatever state preceded this one in the state machine, not to a fixed
            // page.
            mAbstractActionController.ModelMediatorFacade.StateMachineController.BackPrevUIState();
        }
        #endregion


        /// <summary>
        /// Looks up each key in the current language and joins the parts with a blank line between
        /// them, in array order. For example, three parts become "A\n\nB\n\nC". An empty key array
        /// gives an empty body.
        /// </summary>
        private void changeTitleAndContents(LanguageKey title, LanguageKey[] contents)
        {
            ABaseLanguageManager langMgr = mAbstractActionController.ModelMediatorFacade.LanguageMgrController;
            // The title is set even when the contents array is empty.
            this.uiLabelWireXpertTitle.Text = langMgr.GetString(title);
            String[] fullContents = new String[contents.Length];
            for (int i = 0; i < contents.Length; i++)
            {
                fullContents[i] = langMgr.GetString(contents[i]);
            }
            String fullContent = String.Join("\n\n", fullContents);
            this.uiTextBoxAboutUs.Text = fullContent;
        }


        /// <summary>
        /// Runs on every show, so a different near device or a changed language is picked up each
        /// time.
        /// </summary>
        public void SetupBeforeShow()
        {
            // Neither the returned info nor its NearDeviceInfo is checked for null, so both must
            // be present whenever the page is about to show.
            DualDeviceInfoManaged info = mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common
                .GetManagedDualDeviceInfo();
            // For these two models both Eula buttons lose their image and are disabled, and the
            // text-mode strings are used. Any other model gets both buttons enabled again and the
            // Eula image back.
            if (info.NearDeviceInfo.brandType == BrandType.EVTARA ||
                info.NearDeviceInfo.brandType == BrandType.EVTARA500)
            {
                // Neither branch changes the Back button, which keeps its image and enabled state.
                uiButtonEula.Image = null;
                uiButtonEula.Enabled = false;

                uiButtonResetEulaFlag.Image = null;
                uiButtonResetEulaFlag.Enabled = false;

                // The second text-mode paragraph is deliberately listed first; the order of this
                // array is the order shown on screen.
                changeTitleAndContents(LanguageKey.about_us_title_textmode,
                    new LanguageKey[]{
                        LanguageKey.about_us_content_textmode2, 
                        LanguageKey.about_us_content_textmode1, 
                        LanguageKey.about_us_content_textmode3, 
                        LanguageKey.about_us_content_textmode4,
                        LanguageKey.about_us_content_textmode5, 
                        LanguageKey.about_us_content_textmode6,
                    });
            }
            else
            {
                // Restores the image removed by the text-mode branch, so moving from one of those
                // brands to another device brings it back on the next show.
                uiButtonEula.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Info);
                uiButtonEula.Enabled = true;
                // Re-enabling here undoes a disabled state left behind by an earlier text-mode
                // show; the reset button's image is not restored, since it never had one.
                uiButtonResetEulaFlag.Enabled = true;

                // Seven paragraphs in key order, so the body has six blank-line gaps.
                changeTitleAndContents(LanguageKey.about_us_title_wirexpertse,
                    new LanguageKey[]{
                        LanguageKey.about_us_content_wirexpertse1, 
                        LanguageKey.about_us_content_wirexpertse2, 
                        LanguageKey.about_us_content_wirexpertse3, 
                        LanguageKey.about_us_content_wirexpertse4,
                        LanguageKey.about_us_content_wirexpertse5, 
                        LanguageKey.about_us_content_wirexpertse6, 
                        LanguageKey.about_us_content_wirexpertse7
                    });
            }
        }

        #region IChangeThemeDynamic Members

        /// <summary>
        /// Only fonts and colours are set here; the displayed text is filled in by SetupBeforeShow,
        /// so a language change takes effect on the next show.
        /// </summary>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            // The title gets bold 9 point with the highlight colour through the theme manager,
            // while the body below gets the same font with no colour argument.
            ThemeManager.applyUiLabelTheme(this.uiLabelWireXpertTitle
                , FontTypeSizeE.Pt9Bold, ThemeColorE.HighlightTextColor);

            ThemeManager.applyUITextBoxTheme(this.uiTextBoxAboutUs
                , FontTypeSizeE.Pt9Bold);
        }
        #endregion

        /// <summary>
        /// Clears the body text on hide, so stale text from a previous model or language is never
        /// seen before SetupBeforeShow refills it.
        /// </summary>
        public void ProcessViewAfterHide()
        {
            // Only the body is cleared; the title keeps its last text until SetupBeforeShow sets
            // it again.
            this.uiTextBoxAboutUs.Text = "";
        }

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            // On the finalizer path, with disposing false, only the base class cleanup runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a 272 by 450 tree: one grid whose top row is the bordered about panel with title
        /// and body, and whose 60-pixel bottom row is the footer.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
            this.uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
            this.uiButtonBack = new Renvaren.UIElements.UIButton();
            this.uiButtonEula = new Renvaren.UIElements.UIButton();
            this.uiButtonResetEulaFlag = new Renvaren.UIElements.UIButton();
            this.uiPanelAboutUs = new Renvaren.UIElements.UIPanel();
            this.uiLabelWireXpertTitle = new Renvaren.UIElements.UILabel();
            this.uiTextBoxAboutUs = new Renvaren.UIElements.UITextBox();
            this.uiScrollBar1 = new Renvaren.UIElements.UIScrollBar();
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
            this.uiGridPanel.Children.Add(this.uiPanelAboutUs, 0, 0);
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60, Renvaren.UIElements.GridLineValueType.Absolute, true));
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonEula, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonResetEulaFlag, 2, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage, true));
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
            // uiButtonEula
            // 
            this.uiButtonEula.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonEula.IsFocusable = false;
            this.uiButtonEula.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonEula.Name = "uiButtonEula";
            this.uiButtonEula.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonEula.TabIndex = 1;
            // 
            // uiButtonResetEulaFlag
            // 
            this.uiButtonResetEulaFlag.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonResetEulaFlag.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonResetEulaFlag.IsFocusable = false;
            this.uiButtonResetEulaFlag.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonResetEulaFlag.Name = "uiButtonResetEulaFlag";
            this.uiButtonResetEulaFlag.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonResetEulaFlag.TabIndex = 2;
            // 
            // uiPanelAboutUs
            // 
            this.uiPanelAboutUs.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelAboutUs.BorderThickness = 2;
            this.uiPanelAboutUs.Children.Add(this.uiLabelWireXpertTitle);
            this.uiPanelAboutUs.Children.Add(this.uiTextBoxAboutUs);
            this.uiPanelAboutUs.EnableScroll = false;
            this.uiPanelAboutUs.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiPanelAboutUs.Name = "uiPanelAboutUs";
            this.uiPanelAboutUs.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanelAboutUs.RoundedCornerRadius = 10;
            this.uiPanelAboutUs.TabIndex = 1;
            // 
            // uiLabelWireXpertTitle
            // 
            this.uiLabelWireXpertTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
            this.uiLabelWireXpertTitle.ForeColor = System.Drawing.Color.Cyan;
            this.uiLabelWireXpertTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 9, 0, 0, 227, 20);
            this.uiLabelWireXpertTitle.Name = "uiLabelWireXpertTitle";
            this.uiLabelWireXpertTitle.Text = "wirexpert sales text here";
            // 
            // uiTextBoxAboutUs
            // 
            this.uiTextBoxAboutUs.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.Vertical;
            this.uiTextBoxAboutUs.IsFocusable = false;
            this.uiTextBoxAboutUs.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 41, 0, 0, 268, 332);
            this.uiTextBoxAboutUs.Multiline = true;
            this.uiTextBoxAboutUs.Name = "uiTextBoxAboutUs";
            this.uiTextBoxAboutUs.ReadOnly = true;
            this.uiTextBoxAboutUs.ScrollBarsMode = Renvaren.UIElements.ScrollBarsMode.OverContent;
            this.uiTextBoxAboutUs.ScrollBarsVisibility = System.Windows.Forms.ScrollBars.Vertical;
            this.uiTextBoxAboutUs.TabIndex = 1;
            this.uiTextBoxAboutUs.Text = "uiTextBox1";
            this.uiTextBoxAboutUs.TextAlignment = Renvaren.Drawing.Alignment.TopLeft;
            this.uiTextBoxAboutUs.TextSelectionMode = Renvaren.UIElements.UITextBoxSelectionMode.None;
            this.uiTextBoxAboutUs.TouchScrollFriction = 60;
            this.uiTextBoxAboutUs.TouchScrollSensitivity = 60;
            this.uiTextBoxAboutUs.VerticalScrollBarSize = 35;
            this.uiTextBoxAboutUs.VerticalScroller = this.uiScrollBar1;
            // 
            // uiScrollBar1
            // 
            this.uiScrollBar1.LargeChange = 80;
            this.uiScrollBar1.MaximalThumbSize = 80;
            this.uiScrollBar1.MinimalThumbSize = 80;
            this.uiScrollBar1.Name = "uiScrollBar1";
            this.uiScrollBar1.Orientation = System.Windows.Forms.Orientation.Vertical;
            // 
            // AboutUsUi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "AboutUsUi";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
