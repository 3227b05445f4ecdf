/*
 * Drives a setup menu of four tappable panels (profile, test settings, project settings, system
 * settings) and fills their summary labels from the current test, project and label settings. The
 * constructor picks a strategy object from the attached probe type (fiber, MPO or copper), and
 * every probe-specific step is delegated to it through mCurrentHandler: where the profile click
 * leads, the localized titles, and how the per-medium values are formatted. SetupBeforeShow, which
 * AutoRefreshDisplay also reaches, fetches fresh settings and rewrites the labels.
 * ChangeFontAndDisplayText reapplies themes and localized titles. Panel clicks move the UI state
 * machine to the matching submenu.
 */
using System;
using System.Drawing;
using Renvaren.Controls.OutlookControls;
using System.Collections.Generic;
using Sigma.Model.Data;
using System.Windows.Forms;
using Sigma.Model.State;
using Sigma.Model.Interfaces;
using Sigma.Model.Profile;
using Sigma.Model.Utilities;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using BelnoLor.Base;
using BelnoLor.Common;
using Sigma.Model.Labeling;
using Sigma.Model.Localization;
using System.Text;
using BelnoLor.Skins;
using ZALRONEX.MPO;


namespace BelnoLor.Setup
{
    public partial class MainSetupMenu : CommonView, IViewCommonSetupBeforeShow, IViewAutoRefreshValueDisplay, IChangeThemeDynamic
    {
        /// <summary>
        /// The strategy is chosen before InitializeComponent. This works because the strategy
        /// constructors only store this reference and touch no controls. Themes and event wiring
        /// must come after InitializeComponent, because both dereference the designer-created
        /// panels, labels and images.
        /// </summary>
        public MainSetupMenu()
        {
            setStrategy();
            InitializeComponent();
            initThemesLocal();
            initEvents();
        }

        /// <summary>
        /// Private monitor used only by SetupBeforeShow. If the pre-show setup and an auto refresh
        /// run at the same time, it keeps their label updates from interleaving.
        /// </summary>
        private object lockobj = new object();

        /// <summary>
        /// Base for the per-probe strategies. Each subclass sets mMainSetupMenu in its constructor
        /// and then writes straight into the owning menu's private controls, which a nested type
        /// may access. mAbstractActionController is used without an instance, so inside these types
        /// it is reached as a static member.
        /// </summary>
        abstract public class ABaseSetupMenuStrategy
        {
            protected MainSetupMenu mMainSetupMenu;
            abstract public void ProfileButtonClick(IStateMachine state);
            abstract public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr);
            abstract public void UpdateVariableStrings();
            /// <summary>
            /// Shared by all three strategies so the cable name is always limited to 20 through
            /// StringHelper.ShortenerMid, whatever the medium.
            /// </summary>
            public void SetCableText(string str)
            {
                mMainSetupMenu.uiLabelCable.Text = StringHelper.ShortenerMid(str, 20);
            }
        }

        /// <summary>
        /// Strategy used when the probe reports fiber. Its profile click opens the configuration
        /// menu, and its profile line is built from the fiber test, calibration and receive
        /// methods.
        /// </summary>
        public class FiberSetupMenu : ABaseSetupMenuStrategy
        {

            public FiberSetupMenu(MainSetupMenu m)
            {
                mMainSetupMenu = m;
            }

            override public void ProfileButtonClick(IStateMachine state)
            {
                state.SetCurrentState(UIStates.Setup_Configuration_Menu);
            }

            /// <summary>
            /// Most titles come from langMgr with a colon appended. The profile, NVP and connector
            /// titles come from the facade's LanguageMgrController instead and get no colon added
            /// here.
            /// </summary>
            override public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
            {
                mMainSetupMenu.uiLabelProfileTitle.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.ProfileTitleFiberML);
                mMainSetupMenu.uiLabelTestSettingsTitle.Text = langMgr.GetString(LanguageKey.TestSettingsTitle);
                mMainSetupMenu.uiLabelLimitTitle.Text = langMgr.GetString(LanguageKey.LimitTitle) + ":";
                mMainSetupMenu.uiLabelCableTitle.Text = langMgr.GetString(LanguageKey.CableTitle) + ":";
                mMainSetupMenu.uiLabelNVPTitle.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.NVPTitleFiberML);
                mMainSetupMenu.uiLabelConnectorTitle.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.ConnectorTitleFiberMl);
                mMainSetupMenu.uiLabelProjectSettings.Text = langMgr.GetString(LanguageKey.ProjectSettingsTitle);
                mMainSetupMenu.uiLabelSiteTitle.Text = langMgr.GetString(LanguageKey.SiteLabel) + ":";
                mMainSetupMenu.uiLabelLabelSourceTitle.Text = langMgr.GetString(LanguageKey.LabelSourceLabel) + ":";
                mMainSetupMenu.uiLabelSystemSettings.Text = langMgr.GetString(LanguageKey.SystemSettings);

                // Moves the NVP value so it starts 10 units right of the title's measured content.
                // For example, a title at X 15 that is 29 wide puts the value at 54. This keeps
                // the two from overlapping when the localized title length changes. The text has
                // to be set first so that the measured width is current.
                Point p = mMainSetupMenu.uiLabelNVP.Location;
                p.X = mMainSetupMenu.uiLabelNVPTitle.Location.X + mMainSetupMenu.uiLabelNVPTitle.ContentSize.Width + 10;
                mMainSetupMenu.uiLabelNVP.Location = p;
            }

            /// <summary>
            /// Reads the consolidated settings fresh on each call and rewrites the profile, limit,
            /// cable, NVP and connector labels. The profile line joins the three dictionary strings
            /// with single spaces.
            /// </summary>
            override public void UpdateVariableStrings()
            {
                ConsolidatedSettings cs = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
                StringBuilder profile_Description = new StringBuilder();
                profile_Description.Append(CustomFiberUiDictionary.getStringFromTestMethod(cs.TestSettingsFx.testMethod));
                profile_Description.Append(" ");
                profile_Description.Append(CustomFiberUiDictionary.getStringFromCalibMethod(cs.TestSettingsFx.calibMethod));
                profile_Description.Append(" ");
                profile_Description.Append(CustomFiberUiDictionary.getStringFromRxMethod(cs.TestSettingsFx.rxConfig));
                mMainSetupMenu.uiLabelCurrentProfile.Text = profile_Description.ToString();

                // The network-limits-only flag takes precedence over everything else. "Link
                // Validation" is shown only when link validation is on and the default limit
                // operations report a next standard page for this limit's name and standard type.
                // Otherwise the raw limit name is shown.
                if (cs.TestSettingsFx.FiberTestParam_IsNetworkLimitOnlyEnabled)
                {
                    mMainSetupMenu.uiLabelLimit.Text = "Network Limits Only";
                }
                else
                {
                    mMainSetupMenu.uiLabelLimit.Text = (cs.TestSettingsFx.IsLinkValidation &&
                        FiberLimitOpsFactory.DefaultFiberLimitOps.ShowNextFiberStandardPage(cs.TestSettingsFx.fiber_limit_data.Name, cs.TestSettingsFx.fiber_limit_data.StandardType)) ?
                        "Link Validation" : cs.TestSettingsFx.fiber_limit_data.Name;
                }
                SetCableText(cs.TestSettingsFx.fiber_cable.Name);
                // Shows the fiber cable's refractive index in its default string form under the
                // NVP label.
                mMainSetupMenu.uiLabelNVP.Text = String.Format("{0:d}", cs.TestSettingsFx.fiber_cable.RefractiveIndex.ToString());
                mMainSetupMenu.uiLabelConnector.Text = CustomFiberUiDictionary.getStringFromModalBandWidth(cs.TestSettingsFx.modal_bandwidth);

                // The connector value and its title are hidden together whenever the probe reports
                // single-mode fiber, and shown for any other fiber probe.
                bool showConnector = !mAbstractActionController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.IsFiberSMProbe();
                mMainSetupMenu.uiLabelConnector.Visible = showConnector;
                mMainSetupMenu.uiLabelConnectorTitle.Visible = showConnector;
            }  
        }

        /// <summary>
        /// Default strategy, used for any probe that is neither fiber nor MPO. Its profile click
        /// opens the profile menu. It never writes the current-profile label; for copper boot
        /// units, SetupBeforeShow fills that label instead.
        /// </summary>
        public class CopperSetupMenu : ABaseSetupMenuStrategy
        {

            public CopperSetupMenu(MainSetupMenu m)
            {
                mMainSetupMenu = m;
            }

            override public void ProfileButtonClick(IStateMachine state)
            {
                state.SetCurrentState(UIStates.Setup_Profile_Menu);
            }

            override public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
            {
                mMainSetupMenu.uiLabelProfileTitle.Text = langMgr.GetString(LanguageKey.CopperProfileTitle);
                mMainSetupMenu.uiLabelTestSettingsTitle.Text = langMgr.GetString(LanguageKey.TestSettingsTitle);
                mMainSetupMenu.uiLabelLimitTitle.Text = langMgr.GetString(LanguageKey.LimitTitle) + ":";
                mMainSetupMenu.uiLabelCableTitle.Text = langMgr.GetString(LanguageKey.CableTitle) + ":";
                mMainSetupMenu.uiLabelNVPTitle.Text = langMgr.GetString(LanguageKey.NVPTitle) + ":";
                mMainSetupMenu.uiLabelConnectorTitle.Text = langMgr.GetString(LanguageKey.ConnectorTitle) + ":";
                mMainSetupMenu.uiLabelProjectSettings.Text = langMgr.GetString(LanguageKey.ProjectSettingsTitle);
                mMainSetupMenu.uiLabelSiteTitle.Text = langMgr.GetString(LanguageKey.SiteLabel) + ":";
                mMainSetupMenu.uiLabelLabelSourceTitle.Text = langMgr.GetString(LanguageKey.LabelSourceLabel) + ":";
                mMainSetupMenu.uiLabelSystemSettings.Text = langMgr.GetString(LanguageKey.SystemSettings);
            }

            /// <summary>
            /// The limit name is shortened to 37, which is longer than the cable's limit of 20. The
            /// connector label shows the connector's manufacturer.
            /// </summary>
            override public void UpdateVariableStrings()
            {
                ConsolidatedSettings cs = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
                mMainSetupMenu.uiLabelLimit.Text = StringHelper.ShortenerMid(cs.TestSettingsCu.limitDbData.LimitName, 37);
                SetCableText(cs.TestSettingsCu.cableDbData.Name);
                // NVP is shown with one decimal place, so 68.96 becomes "69.0".
                mMainSetupMenu.uiLabelNVP.Text = cs.TestSettingsCu.cableDbData.NVP.ToString("F1");
                mMainSetupMenu.uiLabelConnector.Text = cs.TestSettingsCu.connectorDbData.Manufacturer;
            }
        }

        /// <summary>
        /// Strategy for MPO probes. Its profile click goes to the same configuration menu as fiber.
        /// The profile line lists the transmit channels that are under test.
        /// </summary>
        public class MPOSetupMenu : ABaseSetupMenuStrategy
        {

            public MPOSetupMenu(MainSetupMenu m)
            {
                mMainSetupMenu = m;
            }

            override public void ProfileButtonClick(IStateMachine state)
            {
                state.SetCurrentState(UIStates.Setup_Configuration_Menu);
            }

            /// <summary>
            /// Tests each of the twelve TX flags in the channel-under-test mask in order and
            /// appends its number followed by a comma. For example, TX1, TX3 and TX12 give
            /// "1,3,12," before trimming.
            /// </summary>
            private string profile_description
            {
                get
                {
                    ConsolidatedSettings cs = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
                    StringBuilder retVal = new StringBuilder();

                    if ((cs.TestSettingsMPO.loss_limit.channelUnderTest & MPOChannel.TX1) == MPOChannel.TX1)
                    {
                        retVal.Append("1,");
                    }
                    if ((cs.TestSettingsMPO.loss_limit.channelUnderTest & MPOChannel.TX2) == MPOChannel.TX2)
                    {
                        retVal.Append("2,");
                    }
                    if ((cs.TestSettingsMPO.loss_limit.channelUnderTest & MPOChannel.TX3) == MPOChannel.TX3)
                    {
                        retVal.Append("3,");
                    }
                    if ((cs.TestSettingsMPO.loss_limit.channelUnderTest & MPOChannel.TX4) == MPOChannel.TX4)
                    {
                        retVal.Append("4,");
                    }
                    if ((cs.TestSettingsMPO.loss_limit.channelUnderTest & MPOChannel.TX5) == MPOChannel.TX5)
                    {
                        retVal.Append("5,");
                    }
                    if ((cs.TestSettingsMPO.loss_limit.channelUnderTest & MPOChannel.TX6) == MPOChannel.TX6)
                    {
                        retVal.Append("6,");
                    }
                    if ((cs.TestSettingsMPO.loss_limit.channelUnderTest & MPOChannel.TX7) == MPOChannel.TX7)
                    {
                        retVal.Append("7,");
                    }
                    if ((cs.TestSettingsMPO.loss_limit.channelUnderTest & MPOChannel.TX8) == MPOChannel.TX8)
                    {
                        retVal.Append("8,");
                    }
                    if ((cs.TestSettingsMPO.loss_limit.channelUnderTest & MPOChannel.TX9) == MPOChannel.TX9)
                    {
                        retVal.Append("9,");
                    }
                    if ((cs.TestSettingsMPO.loss_limit.channelUnderTest & MPOChannel.TX10) == MPOChannel.TX10)
                    {
                        retVal.Append("10,");
                    }
                    if ((cs.TestSettingsMPO.loss_limit.channelUnderTest & MPOChannel.TX11) == MPOChannel.TX11)
                    {
                        retVal.Append("11,");
                    }
                    if ((cs.TestSettingsMPO.loss_limit.channelUnderTest & MPOChannel.TX12) == MPOChannel.TX12)
                    {
                        retVal.Append("12,");
                    }

                    // Drops the trailing comma, so that example becomes "1,3,12". With no channel
                    // flags set the builder stays empty, the removal is skipped, and an empty
                    // string is returned.
                    if (retVal.Length > 0)
                    {
                        retVal.Remove(retVal.Length - 1, 1);
                    }

                    return retVal.ToString();
                }
            }

            override public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
            {
                mMainSetupMenu.uiLabelProfileTitle.Text = langMgr.GetString(LanguageKey.ProfileTitleFiberHdmMpo);
                mMainSetupMenu.uiLabelTestSettingsTitle.Text = langMgr.GetString(LanguageKey.TestSettingsTitle);
                mMainSetupMenu.uiLabelLimitTitle.Text = langMgr.GetString(LanguageKey.LimitTitle) + ":";
                mMainSetupMenu.uiLabelCableTitle.Text = langMgr.GetString(LanguageKey.CableTitle) + ":";
                mMainSetupMenu.uiLabelNVPTitle.Text = langMgr.GetString(LanguageKey.NVPTitleFiberML) + ":";
                mMainSetupMenu.uiLabelConnectorTitle.Text = langMgr.GetString(LanguageKey.ConnectorTitle) + ":";
                mMainSetupMenu.uiLabelProjectSettings.Text = langMgr.GetString(LanguageKey.ProjectSettingsTitle);
                mMainSetupMenu.uiLabelSiteTitle.Text = langMgr.GetString(LanguageKey.SiteLabel) + ":";
                mMainSetupMenu.uiLabelLabelSourceTitle.Text = langMgr.GetString(LanguageKey.LabelSourceLabel) + ":";
                mMainSetupMenu.uiLabelSystemSettings.Text = langMgr.GetString(LanguageKey.SystemSettings);

                Point p = mMainSetupMenu.uiLabelNVP.Location;
                p.X = mMainSetupMenu.uiLabelNVPTitle.Location.X + mMainSetupMenu.uiLabelNVPTitle.ContentSize.Width + 10;
                mMainSetupMenu.uiLabelNVP.Location = p;
            }

            /// <summary>
            /// The getter for profile_description fetches the settings a second time on its own.
            /// The values it uses come from that separate fetch, not from cs.
            /// </summary>
            override public void UpdateVariableStrings()
            {
                ConsolidatedSettings cs = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();

                mMainSetupMenu.uiLabelCurrentProfile.Text = profile_description;
                mMainSetupMenu.uiLabelLimit.Text = cs.TestSettingsMPO.loss_limit.Name;
                SetCableText(cs.TestSettingsMPO.cable.Name);
                // Refractive index is shown with exactly three decimals, so 1.4682 becomes
                // "1.468".
                mMainSetupMenu.uiLabelNVP.Text = String.Format("{0:0.000}", cs.TestSettingsMPO.cable.RefractiveIndex);
                mMainSetupMenu.uiLabelConnector.Text = cs.TestSettingsMPO.connector.Manufacturer;
            }  
        }

        /// <summary>
        /// Set once by setStrategy during construction and not reassigned in this class. Every
        /// profile click, title update and value update goes through it.
        /// </summary>
        ABaseSetupMenuStrategy mCurrentHandler;

        /// <summary>
        /// Runs after InitializeComponent because it overrides designer values at runtime. It sets
        /// the value-label themes, gives the three dividers the underline image and sets their
        /// BorderThickness to -1 in place of the designer's 1, and assigns the arrow images the
        /// designer leaves empty.
        /// </summary>
        public void initThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(this.uiElementPanelControl);
            ThemeManager.applyUIPanelTheme(this.uiPanelButtonProfile);
            ThemeManager.applyUIPanelTheme(this.uiPanelButtonTestSettings);
            ThemeManager.applyUIPanelTheme(this.uiPanelButtonProjectSettings);
            ThemeManager.applyUIPanelTheme(this.uiPanelButtonSystemSettings);

            ThemeManager.applyUIImageTheme(this.uiImageProfileArrow);
            ThemeManager.applyUIImageTheme(this.uiImageTestSettingsArrow);
            ThemeManager.applyUIImageTheme(this.uiImageProjectSettingsArrow);
            ThemeManager.applyUIImageTheme(this.uiImageSystemSettingsArrow);
            ThemeManager.applyUIImageTheme(this.uiImageDivider1);
            ThemeManager.applyUIImageTheme(this.uiImageDivider2);
            ThemeManager.applyUIImageTheme(this.uiImageDivider3);

            ThemeManager.applyUiLabelTheme(this.uiLabelCurrentProfile, FontTypeSizeE.Pt9Bold, ThemeColorE.TextColor);
            ThemeManager.applyUiLabelTheme(this.uiLabelLimit, FontTypeSizeE.Pt9Bold, ThemeColorE.TextColor);
            ThemeManager.applyUiLabelTheme(this.uiLabelCable, FontTypeSizeE.Pt9Bold, ThemeColorE.TextColor);
            ThemeManager.applyUiLabelTheme(this.uiLabelNVP, FontTypeSizeE.Pt9Bold, ThemeColorE.TextColor);
            ThemeManager.applyUiLabelTheme(this.uiLabelConnector, FontTypeSizeE.Pt9Bold, ThemeColorE.TextColor);
            ThemeManager.applyUiLabelTheme(this.uiLabelSite, FontTypeSizeE.Pt9Bold, ThemeColorE.TextColor);
            ThemeManager.applyUiLabelTheme(this.uiLabelLabelSource, FontTypeSizeE.Pt9Bold, ThemeColorE.TextColor);

            this.uiImageDivider1.BorderThickness = -1;
            this.uiImageDivider2.BorderThickness = -1;
            this.uiImageDivider3.BorderThickness = -1;

            this.uiImageDivider1.Image = ThemeManager.GetImageFromMiscImgList(MiscImgIDX.Underline);
            this.uiImageDivider2.Image = ThemeManager.GetImageFromMiscImgList(MiscImgIDX.Underline);
            this.uiImageDivider3.Image = ThemeManager.GetImageFromMiscImgList(MiscImgIDX.Underline);

            this.uiImageProjectSettingsArrow.Image = ThemeManager.GetImageFromMiscImgList(MiscImgIDX.Arrow_Right);
            this.uiImageTestSettingsArrow.Image = ThemeManager.GetImageFromMiscImgList(MiscImgIDX.Arrow_Right);
            this.uiImageSystemSettingsArrow.Image = ThemeManager.GetImageFromMiscImgList(MiscImgIDX.Arrow_Right);

            // The profile arrow appears only on a local unit. This matches initEvents, which wires
            // the profile click only in that case, so a non-local unit shows no arrow and ignores
            // taps.
            if (mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal())
            {
                this.uiImageProfileArrow.Image = ThemeManager.GetImageFromMiscImgList(MiscImgIDX.Arrow_Right);
            }
            else
            {
                this.uiImageProfileArrow.Image = null;
            }
        }

        /// <summary>
        /// All four panels share the same press and release handlers for border feedback.
        /// Navigation is wired per panel.
        /// </summary>
        public void initEvents()
        {
            bool isLocal = mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal();
            uiPanelButtonProfile.MouseDown += new UIMouseEventHandler(uiPanelButtonDeselected_MouseDown);
            uiPanelButtonProfile.MouseUp += new UIMouseEventHandler(uiPanelButtonSelected_MouseUp);

            uiPanelButtonTestSettings.MouseDown += new UIMouseEventHandler(uiPanelButtonDeselected_MouseDown);
            uiPanelButtonTestSettings.MouseUp += new UIMouseEventHandler(uiPanelButtonSelected_MouseUp);

            uiPanelButtonProjectSettings.MouseDown += new UIMouseEventHandler(uiPanelButtonDeselected_MouseDown);
            uiPanelButtonProjectSettings.MouseUp += new UIMouseEventHandler(uiPanelButtonSelected_MouseUp);

            uiPanelButtonSystemSettings.MouseDown += new UIMouseEventHandler(uiPanelButtonDeselected_MouseDown);
            uiPanelButtonSystemSettings.MouseUp += new UIMouseEventHandler(uiPanelButtonSelected_MouseUp);

            // The profile Click handler is attached only for a local unit. Elsewhere a tap on that
            // panel still changes its border but navigates nowhere.
            if (isLocal)
            {
                uiPanelButtonProfile.Click += new UIMouseEventHandler(uiPanelButtonProfile_Click);
            }
            uiPanelButtonTestSettings.Click += new UIMouseEventHandler(uiPanelButtonTestSettings_Click);
            uiPanelButtonProjectSettings.Click += new UIMouseEventHandler(uiPanelButtonProjectSettings_Click);
            uiPanelButtonSystemSettings.Click += new UIMouseEventHandler(uiPanelButtonSystemSettings_Click);
        }

        /// <summary>
        /// On release, the panel's border goes back to the theme's border color, undoing the press
        /// color set in the MouseDown handler.
        /// </summary>
        private void uiPanelButtonSelected_MouseUp(object sender, UIMouseEventArgs e)
        {
            UIPanel selectedPanel = (UIPanel)sender;
            selectedPanel.BorderColor = ThemeManager.getBorderColor();
        }

        /// <summary>
        /// On press, the panel's border turns CornflowerBlue as visual feedback until the button is
        /// released.
        /// </summary>
        private void uiPanelButtonDeselected_MouseDown(object sender, UIMouseEventArgs e)
        {
            UIPanel selectedPanel = (UIPanel)sender;
            selectedPanel.BorderColor = System.Drawing.Color.CornflowerBlue;
        }

        private void uiPanelButtonProjectSettings_Click(object sender, UIMouseEventArgs e)
        {
            mIStateMachineController.SetCurrentState(Sigma.Model.Data.UIStates.Setup_Project_Settings_Menu);
        }

        private void uiPanelButtonSystemSettings_Click(object sender, UIMouseEventArgs e)
        {
            mIStateMachineController.SetCurrentState(Sigma.Model.Data.UIStates.Setup_System_Settings_Menu1);
        }

        private void uiPanelButtonTestSettings_Click(object sender, UIMouseEventArgs e)
        {
            mIStateMachineController.SetCurrentState(Sigma.Model.Data.UIStates.Setup_Test_Settings_Menu);
        }


        /// <summary>
        /// Delegates to the strategy so fiber and MPO open the configuration menu while copper
        /// opens the profile menu.
        /// </summary>
        private void uiPanelButtonProfile_Click(object sender, UIMouseEventArgs e)
        {
            mCurrentHandler.ProfileButtonClick(mIStateMachineController);
        }

        private void updateCurrentProfilePreview(string profile_name)
        {
            uiLabelCurrentProfile.Text = profile_name;
        }

        /// <summary>
        /// Repaints the profile, test and project panels after their labels change. The system
        /// settings panel has no variable text set here.
        /// </summary>
        private void UpdateAndRefreshDisplay()
        {
            uiPanelButtonProfile.Refresh();
            uiPanelButtonTestSettings.Refresh();
            uiPanelButtonProjectSettings.Refresh();
        }

        /// <summary>
        /// Entry point for both the first show and auto refresh. It reads the test, project and
        /// label settings once, fills the shared labels, and then lets the strategy fill the
        /// probe-specific ones.
        /// </summary>
        public void SetupBeforeShow()
        {
            lock (lockobj)
            {
                ConsolidatedSettings consolidatedSettings = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
                ProjectSettingsData projectSettingsData = mAbstractActionController.ModelMediatorFacade.ProjectSettings.FetchData();
                LabelSettingsData labelData = mAbstractActionController.ModelMediatorFacade.LabelSettingData.FetchData();

                // Only copper boot units get the profile name here. On a local unit, if the cached
                // profile with that name no longer matches the live copper settings, the label
                // reads "Custom" instead of the stored name.
                if (mAbstractActionController.ModelMediatorFacade.UnitInfo.UnitTypeOnBootUp == UnitInfoOnBootUp.Copper)
                {
                    string profileName = consolidatedSettings.TestSettingsCu.ProfileName;
                    if (mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal())
                    {
                        ProfileData profileData = mAbstractActionController.ModelMediatorFacade.ProfileControllerOps.GetProfileDataCached(profileName);
                        if (!ProfileUtilities.IsSame(profileData, consolidatedSettings.TestSettingsCu))
                        {
                            profileName = "Custom";
                        }
                    }
                    updateCurrentProfilePreview(profileName);
                }

                // The site name can be arbitrary length, so it goes through the helper that
                // ellipsizes it in the middle when it doesn't fit the label.
                ViewUtility.AutoEllipsisAtTheMiddleIfNeeded(uiLabelSite, projectSettingsData.SiteData.Name);

                // The label-source text is looked up from the label settings and shortened to 27.
                uiLabelLabelSource.Text = StringHelper.Shortener(LabelCommon.LabelDictionary(labelData), 27);
                // Must run after the shared labels are set and before the repaint, so that the
                // refresh below draws the strategy's values.
                mCurrentHandler.UpdateVariableStrings();
                UpdateAndRefreshDisplay();

                // On units whose info reports IsEvtara, the profile panel is enabled only outside
                // workflow mode, for copper, fiber and MPO boot types. Other boot types keep their
                // current Enabled state.
                if (mAbstractActionController.ModelMediatorFacade.UnitInfo.GetUnitInfoData().IsEvtara())
                {
                    bool isResultMode = !labelData.IsWorkflowMode();
                    switch (mAbstractActionController.ModelMediatorFacade.UnitInfo.UnitTypeOnBootUp)
                    {
                        case UnitInfoOnBootUp.Copper:
                        case UnitInfoOnBootUp.Fiber:
                        case UnitInfoOnBootUp.MPO:
                            uiPanelButtonProfile.Enabled = isResultMode;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Reuses SetupBeforeShow as the refresh action, so periodic refreshes and the pre-show
        /// setup fill the labels the same way.
        /// </summary>
        public void AutoRefreshDisplay()
        {
            ViewUtility.AutoRefreshDisplayIfVisible(this.SetupBeforeShow, this);
        }


        /// <summary>
        /// Checks fiber first, then MPO, and falls back to copper. A probe reporting both fiber and
        /// MPO therefore gets the fiber strategy.
        /// </summary>
        private void setStrategy()
        {
            if (mAbstractActionController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.IsFiberProbe())
            {
                mCurrentHandler = new FiberSetupMenu(this);
            }
            else if (mAbstractActionController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.IsMPOProbe())
            {
                mCurrentHandler = new MPOSetupMenu(this);
            }
            else
            {
                mCurrentHandler = new CopperSetupMenu(this);
            }
        }

        /// <summary>
        /// Header and highlight themes are applied before the strategy sets the localized text. The
        /// fiber and MPO strategies then measure the NVP title's content width right after setting
        /// its text.
        /// </summary>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            ThemeManager.applyUILabelHeaderTheme(uiLabelProfileTitle);
            ThemeManager.applyUILabelHeaderTheme(uiLabelTestSettingsTitle);
            ThemeManager.applyUILabelHeaderTheme(uiLabelProjectSettings);
            ThemeManager.applyUILabelHeaderTheme(uiLabelSystemSettings);

            ThemeManager.applyUiLabelTheme(uiLabelLimitTitle, FontTypeSizeE.Pt9Bold, ThemeColorE.HighlightTextColor);
            ThemeManager.applyUiLabelTheme(uiLabelCableTitle, FontTypeSizeE.Pt9Bold, ThemeColorE.HighlightTextColor);
            ThemeManager.applyUiLabelTheme(uiLabelNVPTitle, FontTypeSizeE.Pt9Bold, ThemeColorE.HighlightTextColor);
            ThemeManager.applyUiLabelTheme(uiLabelConnectorTitle, FontTypeSizeE.Pt9Bold, ThemeColorE.HighlightTextColor);
            ThemeManager.applyUiLabelTheme(uiLabelSiteTitle, FontTypeSizeE.Pt9Bold, ThemeColorE.HighlightTextColor);
            ThemeManager.applyUiLabelTheme(uiLabelLabelSourceTitle, FontTypeSizeE.Pt9Bold, ThemeColorE.HighlightTextColor);
            mCurrentHandler.ChangeFontAndDisplayText(langMgr);
        }
    }
}
