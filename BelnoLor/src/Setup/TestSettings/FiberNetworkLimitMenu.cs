/*
 * Shows a fiber network limit menu with four category rows in an option view, above a three-button
 * footer whose Back button returns to the previous UI state. The constructor builds the controls,
 * themes them and then wires two handlers: Back, and the option view's selection change. Picking a
 * row maps that page instance to a UIStates value and hands it to the state machine, so navigation
 * happens on selection alone. SetupBeforeShow reloads the localized row texts and enables or
 * disables the Link Validation row from the consolidated test settings. ChangeFontAndDisplayText
 * re-themes the list and its titles when the theme or language changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Renvaren.Controls;
using Renvaren.Controls.CommonControls;
using Renvaren.Controls.OutlookControls;
using Renvaren.Controls.SmartGrid;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;

using Sigma.Model.Data;
using BelnoLor.Skins;
using BelnoLor.Base;
using BelnoLor.Common;
using Sigma.Model.Localization;
using Sigma.Model.Interfaces;

namespace BelnoLor.Setup.TestSettings
{
   /// <summary>
   /// Menu listing the four network limit categories. Choosing one moves the state machine to that
   /// category's screen.
   /// </summary>
   public class FiberNetworkLimitMenu : CommonView, IViewCommonSetupBeforeShow, IChangeThemeDynamic
   {
       /// <summary>
       /// InitializeComponent must run first, because the theme and event setup below use the
       /// controls it creates.
       /// </summary>
       public FiberNetworkLimitMenu()
       {
           InitializeComponent();
           // Only the outer panel, the footer buttons and the bordered list panel are themed here;
           // the option view and its four pages get their theme in ChangeFontAndDisplayText.
           initThemesLocal();
           initEvents();
       }

       /// <summary>
       /// Footer buttons share one footer style, so each of the three is passed to the same theme
       /// call, whether or not it later gets an icon.
       /// </summary>
       public void initThemesLocal()
       {
           // Apply this to all container panels on this page
           ThemeManager.applyUIElementControlTheme(this.uiElementPanelControl);

           // Apply this to all buttons on every panels
           ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonBack);
           ThemeManager.applyUIButtonThemeFooterButton(this.uiButton2);
           ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonConfirm);

           // Apply this to all Informative Panels on this page
           ThemeManager.applyUIPanelTheme(uiPanelNetworkLimit);

           // Apply all Button Icon using this method
           this.uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
           // Confirm shows no icon on this page. uiButton2 gets no image here either.
           this.uiButtonConfirm.Image = null;
       }

       /// <summary>
       /// The Back button is cast to UIElement so that its Click takes a UIMouseEventHandler with
       /// UIMouseEventArgs, matching uiButtonBack_Click's signature.
       /// </summary>
       public void initEvents()
       {
           ((UIElement)uiButtonBack).Click           += new UIMouseEventHandler(uiButtonBack_Click);
           // Changing the selection is enough to leave this screen; no Confirm press is needed.
           this.uiOptionViewNetworkLimit.SelectionChanged  += new EventHandler(uiOptionViewNetworkLimit_SelectionChanged);
       }

       private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
       {
           // Back returns to whichever UI state came before, not to a fixed screen.
           mIStateMachineController.BackPrevUIState();
       }

       private void uiOptionViewNetworkLimit_SelectionChanged(object sender, EventArgs e)
       {
           // SelectedItem can be a page from the section or nothing at all; the cast keeps both
           // cases safe for the reference checks below.
           OptionBasePage selectedPage = uiOptionViewNetworkLimit.SelectedItem as OptionBasePage;

           // This runs before any state change and for every selection, including a null one, so
           // the option view is updated even when no branch below matches.
           ViewUtility.UiOptionViewBehaviorAfterItemSelected(true, uiOptionViewNetworkLimit);

           // Pages are compared by reference against the instances created in InitializeComponent.
           // A selected item that is not an OptionBasePage becomes null through the 'as' cast.
           // That null, or any page outside these four, leaves the state unchanged.
           if (selectedPage == optionBasePageLinkValidation)
           {
               // For example, tapping the first row, "Link Validation", matches
               // optionBasePageLinkValidation and moves to Setup_Fiber_Link_Validation_Menu. A new
               // row needs both a new page added to the section in InitializeComponent and a
               // branch here.
               mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Setup_Fiber_Link_Validation_Menu);
           }
           else if(selectedPage == optionBasePageEthernetStandard)
           {
               mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Setup_Fiber_Ethernet_Standard_Menu);
           }
           else if(selectedPage == optionBasePageFiberChannel)
           {
               mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Setup_Fiber_Channel_Menu);
           }
           else if (selectedPage == optionBasePageCustomLimits)
           {
               mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Setup_Fiber_Custom_Limits_Menu);
           }
       }

       #region << IViewCommonSetupBeforeShow >>
       /// <summary>
       /// Runs before each showing. The page texts set here replace the designer defaults with
       /// strings from the current language.
       /// </summary>
       public void SetupBeforeShow()
       {
           FiberLimitSaved mFiberLimitSaved = mAbstractActionController.ModelMediatorFacade.FiberLimitsViewMind.GetListLimit();
           int lengthTemp = mFiberLimitSaved.fiber_network_limit_type.Count;

           bool isChannelFiberLink = false;
           bool isValidationLink = false;

           // The loop stops early once both the validation and channel length types are found. An
           // empty list leaves both flags false.
           for (int i = 0; i < lengthTemp; i++)
           {
               FiberLimitTypeE limitType = mFiberLimitSaved.fiber_network_limit_type[i];

               switch (limitType)
               {
                   case FiberLimitTypeE.Channel:
                       isChannelFiberLink = true;
                       break;

                   case FiberLimitTypeE.Ethernet:
                       isValidationLink = true;
                       break;
               }

               if (isValidationLink)
               {
                   if (isChannelFiberLink)
                   {
                       break;
                   }
               }
           }

           // The settings are fetched again on each showing; below, only the network-limit-only
           // flag is read from them.
           ConsolidatedSettings mConsolidatedSettings = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
           // The language manager comes from the facade here, while ChangeFontAndDisplayText
           // receives one as its argument.
           ABaseLanguageManager mABaseLanguageManager = mAbstractActionController.ModelMediatorFacade.LanguageMgrController;

           optionBasePageLinkValidation.Text   = mABaseLanguageManager.GetString(LanguageKey.kSTR_ACTION_NET_LIMIT_LINK_VALIDATION);
           optionBasePageEthernetStandard.Text = mABaseLanguageManager.GetString(LanguageKey.kSTR_ACTION_NET_LIMIT_NET_STANDARD);
           optionBasePageFiberChannel.Text     = mABaseLanguageManager.GetString(LanguageKey.kSTR_ACTION_NET_LIMIT_FIBER_CHANNEL);
           optionBasePageCustomLimits.Text     = mABaseLanguageManager.GetString(LanguageKey.kSTR__RELATED_TO_MESSAGES_CUSTOM_LIMITS);
           // The link validation page is enabled only while network-limit-only mode is off. This
           // runs on every SetupBeforeShow, so the page follows the current consolidated settings
           // each time the screen opens.
           ListControlCommon.OptionBasePageEnableOrDisable(this.optionBasePageLinkValidation, this.ThemeManager, (!mConsolidatedSettings.TestSettingsFx.FiberTestParam_IsNetworkLimitOnlyEnabled));
       }
       #endregion

       #region << IChangeThemeDynamic >>
       /// <summary>
       /// Reapplies the theme to the option view and to all four pages. Only the header and section
       /// titles are set here; the page texts are set in SetupBeforeShow.
       /// </summary>
       public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
       {
           // Re-theming the option view and every page lets a theme switch reach the list rows,
           // which initThemesLocal does not touch.
           ThemeManager.applyUIOptionViewTheme(this.uiOptionViewNetworkLimit);
           ThemeManager.applyOptionBasePageTheme(this.optionBasePageEthernetStandard);
           ThemeManager.applyOptionBasePageTheme(this.optionBasePageCustomLimits);
           ThemeManager.applyOptionBasePageTheme(this.optionBasePageFiberChannel);
           ThemeManager.applyOptionBasePageTheme(this.optionBasePageLinkValidation);

           // The option view header and the section title both use the same key, replacing the
           // designer text "Network Limit" with the localized string.
           this.uiOptionViewNetworkLimit.Text                 = langMgr.GetString(LanguageKey.kSTR_ACTION_NET_LIMITS);
           this.optionSectionNetworkLimit.Text              = langMgr.GetString(LanguageKey.kSTR_ACTION_NET_LIMITS);
       }
       #endregion

       #region << Cleanup >>
       /// <summary>
       /// Managed components are disposed only when disposing is true. The base call still runs in
       /// both cases.
       /// </summary>
       protected override void Dispose(bool disposing)
       {
           // InitializeComponent never assigns components, so it keeps its null initializer and
           // this branch does not run; base.Dispose is still called.
           if (disposing && (components != null))
           {
               components.Dispose();
           }
           base.Dispose(disposing);
       }
       #endregion

       #region << Windows Form Designer generated code >>
       /// <summary>
       /// The grid gives the footer a 60 px row and the list the remaining star row: 450 - 60 = 390
       /// px, matching uiPanelNetworkLimit. The option view is 264 x 382, which is that panel less
       /// 2 px padding on each side.
       /// </summary>
       private void InitializeComponent()
       {
           this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
           this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
           this.uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
           this.uiButtonBack = new Renvaren.UIElements.UIButton();
           this.uiButton2 = new Renvaren.UIElements.UIButton();
           this.uiButtonConfirm = new Renvaren.UIElements.UIButton();
           this.uiPanelNetworkLimit = new Renvaren.UIElements.UIPanel();
           this.uiOptionViewNetworkLimit = new Renvaren.UIElements.UIOptionView();
           this.optionSectionNetworkLimit = new Renvaren.UIElements.OptionSection();
           this.optionBasePageLinkValidation = new Renvaren.UIElements.OptionBasePage();
           this.optionBasePageEthernetStandard = new Renvaren.UIElements.OptionBasePage();
           this.optionBasePageFiberChannel = new Renvaren.UIElements.OptionBasePage();
           this.optionBasePageCustomLimits = new Renvaren.UIElements.OptionBasePage();
           ((Renvaren.UIElements.Controls.UIElementControl)(this.uiElementPanelControl)).SuspendElementLayout();
           this.SuspendLayout();
           //
           // uiElementPanelControl
           //
           this.uiElementPanelControl.BackColor = System.Drawing.Color.DimGray;
           this.uiElementPanelControl.Children.Add(this.uiGridPanel);
           this.uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
           ((System.Windows.Forms.Control)(this.uiElementPanelControl)).Name = "uiElementPanelControl";
           ((System.Windows.Forms.Control)(this.uiElementPanelControl)).Size = new System.Drawing.Size(272, 450);
           //
           // uiGridPanel
           //
           this.uiGridPanel.Children.Add(this.uiGridPanelButtonFooter, 0, 1);
           this.uiGridPanel.Children.Add(this.uiPanelNetworkLimit, 0, 0);
           this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
           ((Renvaren.UIElements.UIRectangle)(this.uiGridPanel)).Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
           ((Renvaren.UIElements.UIRectangle)(this.uiGridPanel)).Name = "uiGridPanel";
           this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
           this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60D, Renvaren.UIElements.GridLineValueType.Absolute, true));
           //
           // uiGridPanelButtonFooter
           //
           this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
           this.uiGridPanelButtonFooter.Children.Add(this.uiButton2, 1, 0);
           this.uiGridPanelButtonFooter.Children.Add(this.uiButtonConfirm, 2, 0);
           this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
           this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
           this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
           ((Renvaren.UIElements.UIRectangle)(this.uiGridPanelButtonFooter)).Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
           ((Renvaren.UIElements.UIRectangle)(this.uiGridPanelButtonFooter)).Name = "uiGridPanelButtonFooter";
           this.uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
           //
           // uiButtonBack
           //
           ((Renvaren.UIElements.UIRectangle)(this.uiButtonBack)).BorderColor = System.Drawing.Color.DarkSlateGray;
           ((Renvaren.UIElements.UILabel)(this.uiButtonBack)).ImageTransparentColor = System.Drawing.Color.Black;
           ((Renvaren.UIElements.UIElement)(this.uiButtonBack)).IsFocusable = false;
           ((Renvaren.UIElements.UIRectangle)(this.uiButtonBack)).Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
           ((Renvaren.UIElements.UIRectangle)(this.uiButtonBack)).Name = "uiButtonBack";
           this.uiButtonBack.PressedBackground.BackColor = System.Drawing.Color.Transparent;
           ((Renvaren.UIElements.UIElement)(this.uiButtonBack)).TabIndex = 3;
           //
           // uiButton2
           //
           ((Renvaren.UIElements.UIRectangle)(this.uiButton2)).BorderColor = System.Drawing.Color.DarkSlateGray;
           ((Renvaren.UIElements.UIElement)(this.uiButton2)).IsFocusable = false;
           ((Renvaren.UIElements.UIRectangle)(this.uiButton2)).Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
           ((Renvaren.UIElements.UIRectangle)(this.uiButton2)).Name = "uiButton2";
           this.uiButton2.PressedBackground.BackColor = System.Drawing.Color.Transparent;
           ((Renvaren.UIElements.UIElement)(this.uiButton2)).TabIndex = 1;
           //
           // uiButtonConfirm
           //
           ((Renvaren.UIElements.UIRectangle)(this.uiButtonConfirm)).BorderColor = System.Drawing.Color.DarkSlateGray;
           ((Renvaren.UIElements.UILabel)(this.uiButtonConfirm)).ImageTransparentColor = System.Drawing.Color.Black;
           ((Renvaren.UIElements.UIElement)(this.uiButtonConfirm)).IsFocusable = false;
           ((Renvaren.UIElements.UIRectangle)(this.uiButtonConfirm)).Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
           ((Renvaren.UIElements.UIRectangle)(this.uiButtonConfirm)).Name = "uiButtonConfirm";
           this.uiButtonConfirm.PressedBackground.BackColor = System.Drawing.Color.Transparent;
           ((Renvaren.UIElements.UIElement)(this.uiButtonConfirm)).TabIndex = 2;
           //
           // uiPanelNetworkLimit
           //
           ((Renvaren.UIElements.UIScrollView)(this.uiPanelNetworkLimit)).AllowedScrollDirection = default(Renvaren.UIElements.ScrollDirection);
           ((Renvaren.UIElements.UIRectangle)(this.uiPanelNetworkLimit)).BorderColor = System.Drawing.Color.Silver;
           ((Renvaren.UIElements.UIRectangle)(this.uiPanelNetworkLimit)).BorderThickness = 2;
           this.uiPanelNetworkLimit.Children.Add(this.uiOptionViewNetworkLimit);
           ((Renvaren.UIElements.UIScrollView)(this.uiPanelNetworkLimit)).EnableScroll = false;
           ((Renvaren.UIElements.UIRectangle)(this.uiPanelNetworkLimit)).Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
           ((Renvaren.UIElements.UIRectangle)(this.uiPanelNetworkLimit)).Name = "uiPanelNetworkLimit";
           ((Renvaren.UIElements.UIRectangle)(this.uiPanelNetworkLimit)).Padding = new Renvaren.UIElements.Thickness(2);
           ((Renvaren.UIElements.UIRectangle)(this.uiPanelNetworkLimit)).RoundedCornerRadius = 10;
           ((Renvaren.UIElements.UIElement)(this.uiPanelNetworkLimit)).TabIndex = 1;
           //
           // uiOptionViewNetworkLimit
           //
           ((Renvaren.UIElements.UIControl)(this.uiOptionViewNetworkLimit)).Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Regular);
           this.uiOptionViewNetworkLimit.HeaderFont = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold);
           this.uiOptionViewNetworkLimit.HeaderForeColor = System.Drawing.Color.Cyan;
           ((Renvaren.UIElements.UIRectangle)(this.uiOptionViewNetworkLimit)).Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 264, 382);
           ((Renvaren.UIElements.UIRectangle)(this.uiOptionViewNetworkLimit)).Name = "uiOptionViewNetworkLimit";
           this.uiOptionViewNetworkLimit.PageAnimationDelay = 0;
           this.uiOptionViewNetworkLimit.RowColor = System.Drawing.Color.Transparent;
           this.uiOptionViewNetworkLimit.RowHeight = 40;
           this.uiOptionViewNetworkLimit.Sections.Add(this.optionSectionNetworkLimit);
           //
           // optionSectionNetworkLimit
           //
           this.optionSectionNetworkLimit.Items.Add(this.optionBasePageLinkValidation);
           this.optionSectionNetworkLimit.Items.Add(this.optionBasePageEthernetStandard);
           this.optionSectionNetworkLimit.Items.Add(this.optionBasePageFiberChannel);
           this.optionSectionNetworkLimit.Items.Add(this.optionBasePageCustomLimits);
           this.optionSectionNetworkLimit.Name = "optionSectionNetworkLimit";
           this.optionSectionNetworkLimit.Text = "Network Limit";
           //
           // optionBasePageLinkValidation
           //
           this.optionBasePageLinkValidation.Name = "optionBasePageLinkValidation";
           this.optionBasePageLinkValidation.Text = "Link Validation";
           //
           // optionBasePageEthernetStandard
           //
           this.optionBasePageEthernetStandard.Name = "optionBasePageEthernetStandard";
           this.optionBasePageEthernetStandard.Text = "Ethernet Standard";
           //
           // optionBasePageFiberChannel
           //
           this.optionBasePageFiberChannel.Name = "optionBasePageFiberChannel";
           this.optionBasePageFiberChannel.Text = "Fiber Channel";
           //
           // optionBasePageCustomLimits
           //
           this.optionBasePageCustomLimits.Name = "optionBasePageCustomLimits";
           this.optionBasePageCustomLimits.Text = "Custom Limits";
           //
           // FiberNetworkLimitMenu
           //
           this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
           this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
           this.Controls.Add(this.uiElementPanelControl);
           this.Name = "FiberNetworkLimitMenu";
           this.Size = new System.Drawing.Size(272, 450);
           ((Renvaren.UIElements.Controls.UIElementControl)(this.uiElementPanelControl)).ResumeElementLayout(false);
           this.ResumeLayout(false);
       }
       #endregion

       /// <summary>
       /// Stays null, because the designer code adds no component that needs this container.
       /// </summary>
       private System.ComponentModel.IContainer components = null;

       // UIElementPanelControl
       private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
       // Children : uiGridPanel
       private Renvaren.UIElements.UIGridPanel uiGridPanel;
       // Children : uiGridPanelButtonFooter
       private Renvaren.UIElements.UIGridPanel uiGridPanelButtonFooter;
       // Children : uiButtonBack
       private Renvaren.UIElements.UIButton uiButtonBack;
       // Children : uiButton2
       private Renvaren.UIElements.UIButton uiButton2;
       // Children : uiButtonConfirm
       private Renvaren.UIElements.UIButton uiButtonConfirm;
       // Children : uiPanelNetworkLimit
       private Renvaren.UIElements.UIPanel uiPanelNetworkLimit;
       // Children : uiOptionViewNetworkLimit
       private Renvaren.UIElements.UIOptionView uiOptionViewNetworkLimit;

       /// <summary>
       /// The section holds the four pages in display order: Link Validation, Ethernet Standard,
       /// Fiber Channel, Custom Limits. Each row is 40 px high, so the four rows fill 160 px of the
       /// 382 px view.
       /// </summary>
       private Renvaren.UIElements.OptionSection optionSectionNetworkLimit;
       /// <summary>
       /// The selection handler compares against these exact instances, so these fields must stay
       /// the same objects that InitializeComponent adds to the section; replacing one would leave
       /// its row without navigation.
       /// </summary>
       private Renvaren.UIElements.OptionBasePage optionBasePageLinkValidation;
       private Renvaren.UIElements.OptionBasePage optionBasePageEthernetStandard;
       private Renvaren.UIElements.OptionBasePage optionBasePageFiberChannel;
       private Renvaren.UIElements.OptionBasePage optionBasePageCustomLimits;
   }
}
