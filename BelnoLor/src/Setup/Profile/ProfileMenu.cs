/*
 * Lists standard cable profiles on two tabs, UTP and FTP, and applies the one the user taps to the
 * copper test settings. SetupBeforeShow must fill both lists before the view is shown, because a
 * successful selection empties them again through ProcessViewAfterHide. A selection looks up the
 * profile for the active tab's cable type and the near device's probe type. It then copies the
 * profile's limit, cable and connector data into the settings and saves them to memory, file and
 * remote. Finally it steps the state machine back to the previous UI state and reloads the limits
 * file.
 */
namespace BelnoLor.Setup.Profile
{
	using System.Drawing;
	using System.Windows.Forms;
	using System.Data;
	using BelnoLor.Common;
	using Sigma.Model.Data;
	using Renvaren.UIElements;
	using Renvaren.UIElements.Controls;
	using Sigma.Model.Utilities;
	using Sigma.Model.Profile;
	using Sigma.Model.Localization;
	using BelnoLor.Skins;
	using Sigma.Model.Mediator;
	using Sigma.Model.Interfaces;
	using Sigma.Controller;
	using Sigma.Model.ViewMind;

	/// <summary>
	/// Summary description for ProfileMenu.
	/// </summary>
	public class ProfileMenu : CommonView, IViewCommonSetupBeforeShow, IChangeThemeDynamic
	{
		#region attribute

		private System.ComponentModel.IContainer components;
		private UIGridPanel uiGridPanel;
		private Renvaren.UIElements.UIGridPanel uiGridPanelFooterButton;
		private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
		private Renvaren.UIElements.UIButton uiButtonSaveProfile;
		private Renvaren.UIElements.UIButton uiButton2;
		private Renvaren.UIElements.UIButton uiButtonBack;
		private UIPanel uiPanelStandardProfiles;
		private UITabPanel uiTabPanelStandardProfile;
		private UITabPage uiTabPageUTPProfile;
		private UITabPage uiTabPageSTPProfile;
		private UIListView uiListViewUTPProfile;
		private UIListView uiListViewSTPProfile;
		#endregion


		#region constructor
		/// <summary>
		/// InitializeComponent must run first, because the theme and event setup below use the
		/// controls it creates.
		/// </summary>
		public ProfileMenu()
		{
			InitializeComponent();
			// overite the intialize controlProperty
			initControls();
			// overite UI
			initThemes();
			initEvents();
		}
		#endregion
		#region method

		private void listviewChange(UIListView listview)
		{
			// initThemes calls this after applyUIListViewTheme, so this cell size and line
			// thickness are set after the theme is applied.
			listview.CellMinimumSize = new Size(30, 35);
			listview.ItemLineThickness = 1;			
		}

		private void initThemes()
		{
			ThemeManager.applyUIElementControlTheme(uiElementPanelControl);


			ThemeManager.applyUIButtonThemeFooterButton(uiButton2);
			ThemeManager.applyUIButtonThemeFooterButton(uiButtonBack);
			ThemeManager.applyUIButtonThemeFooterButton(uiButtonSaveProfile);
			ThemeManager.applyUIPanelTheme(uiPanelStandardProfiles);
			ThemeManager.applyUIListViewTheme(uiListViewUTPProfile, true);
			ThemeManager.applyUIListViewTheme(uiListViewSTPProfile, true);
			

			listviewChange(uiListViewUTPProfile);
			listviewChange(uiListViewSTPProfile);

			((UILabel)uiButtonBack).Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
		}

		private void initControls()
		{

		}

		/// <summary>
		/// Both list views share one click handler, which tells UTP from FTP by the selected tab
		/// rather than by the sender.
		/// </summary>
		private void initEvents()
		{
			((UIElement)uiButtonBack).Click += new UIMouseEventHandler(uiButtonBack_Click);
			((UIElement)uiButtonSaveProfile).Click += new UIMouseEventHandler(uiButtonSaveProfile_Click);
			((UIElement)uiListViewSTPProfile).Click += new UIMouseEventHandler(uiListViewStandardProfile_Click);
			((UIElement)uiListViewUTPProfile).Click += new UIMouseEventHandler(uiListViewStandardProfile_Click);
		}


		#region Event handle
		private void uiListViewStandardProfile_Click(object sender, UIMouseEventArgs e)
		{
			UIListView listView = sender as UIListView;
			// A null result means nothing is selected or the item is not a string, and the click
			// is then ignored.
			string itemStr = listView.SelectedItem as string;

			if (null != itemStr)
			{
				itemStr = StringHelper.SafeTrimmer(itemStr);

				// The UTP page is added to the tab panel first, so index 0 maps to UTP and any
				// other index maps to FTP; for example, index 1 gives FTP.
				CableType cableType = (0 == uiTabPanelStandardProfile.SelectedIndex) ? CableType.UTP : CableType.FTP;

				DualDeviceInfoManaged ddInfo = mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.GetManagedDualDeviceInfo();

				SYNELOR_ProbeType probeType = ddInfo.NearDeviceInfo.probeInfo.probeType;

				// The profile is looked up by its trimmed display string, the cable type and the
				// near device's probe type.
				ProfileData profileData = mAbstractActionController.ModelMediatorFacade.ProfileControllerOps.GetProfileDataBasedFromString(
					itemStr, cableType, probeType);

				// When no profile matches, nothing is saved and the view stays as it is.
				if (null != profileData)
				{
					ConsolidatedSettings testSettings = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
					testSettings.TestSettingsCu.ProfileName = itemStr;
					testSettings.TestSettingsCu.limitDbData = profileData.limitDbData;
					testSettings.TestSettingsCu.cableDbData = profileData.cableDbData;
					testSettings.TestSettingsCu.connectorDbData = profileData.connectorDbData;
                    // Crossover is derived from the settings object itself, so it must come after
                    // the profile fields above are assigned.
                    testSettings.TestSettingsCu.Crossover = CopperCrossoverViewMindFactory.DefaultCopperCrossover.GetCrossOverStatus(testSettings.TestSettingsCu);

					// Save the test settings
					mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.PushDataToMemoryAndFile(testSettings);

					//push to remote.
					mAbstractActionController.ModelMediatorFacade.PushMessageController.PushSettingsToRemote();

					// By memorizing the previous UI state the StateMachineController
					// jump back and not forward.
					mAbstractActionController.ModelMediatorFacade.StateMachineController.BackPrevUIState();

					// Set the new limits file.
					mAbstractActionController.ModelMediatorFacade.LimitLoader.LoadLimitFile();

					// Emptying the lists here means the next SetupBeforeShow reloads them from the
					// current profile data.
					ProcessViewAfterHide();
				}
			}
		}

		private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
		{
			// Back returns to the previous UI state without changing the test settings.
			mIStateMachineController.BackPrevUIState();       
		}
		#endregion

		private void uiButtonSaveProfile_Click(object sender, UIMouseEventArgs e)
		{
		}
		#endregion

		#region IViewCommonSetupBeforeShow Members
		public void SetupBeforeShow()
		{
			// This replaces the strings set in InitializeComponent with profile descriptions for
			// each tab's cable type.
			uiListViewUTPProfile.StringData = mAbstractActionController.ModelMediatorFacade.ProfileControllerOps.GetStringArrayDescription(CableType.UTP);
			uiListViewSTPProfile.StringData = mAbstractActionController.ModelMediatorFacade.ProfileControllerOps.GetStringArrayDescription(CableType.FTP);
		}

		private void ProcessViewAfterHide()
		{
			uiListViewUTPProfile.StringData = null;
			uiListViewSTPProfile.StringData = null;
		}

		public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
		{
			// The tab titles set here replace the fixed "UTP" and "FTP" texts from
			// InitializeComponent with localized strings.
			ThemeManager.applyUITabPanelTheme(uiTabPanelStandardProfile);

			uiTabPageUTPProfile.Text = langMgr.GetString(LanguageKey.GA0291);
			uiTabPageSTPProfile.Text = langMgr.GetString(LanguageKey.GA0292);
					
		}

		#endregion
		#region Component Designer generated Code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Child components are released only on an explicit dispose, not during finalization.
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion
		#region Initialite Controls
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
			this.uiGridPanelFooterButton = new Renvaren.UIElements.UIGridPanel();
			this.uiButtonSaveProfile = new Renvaren.UIElements.UIButton();
			this.uiButton2 = new Renvaren.UIElements.UIButton();
			this.uiButtonBack = new Renvaren.UIElements.UIButton();
			this.uiPanelStandardProfiles = new Renvaren.UIElements.UIPanel();
			this.uiTabPanelStandardProfile = new Renvaren.UIElements.UITabPanel();
			this.uiTabPageUTPProfile = new Renvaren.UIElements.UITabPage();
			this.uiListViewUTPProfile = new Renvaren.UIElements.UIListView();
			this.uiTabPageSTPProfile = new Renvaren.UIElements.UITabPage();
			this.uiListViewSTPProfile = new Renvaren.UIElements.UIListView();
			this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
			((Renvaren.UIElements.Controls.UIElementControl)(this.uiElementPanelControl)).SuspendElementLayout();
			this.SuspendLayout();
			// 
			// uiGridPanel
			// 
			this.uiGridPanel.Children.Add(this.uiGridPanelFooterButton, 0, 1);
			this.uiGridPanel.Children.Add(this.uiPanelStandardProfiles, 0, 0);
			this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage));
			this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
			this.uiGridPanel.Name = "uiGridPanel";
			this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage));
			this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60, Renvaren.UIElements.GridLineValueType.Absolute));
			// 
			// uiGridPanelFooterButton
			// 
			this.uiGridPanelFooterButton.Children.Add(this.uiButtonSaveProfile, 2, 0);
			this.uiGridPanelFooterButton.Children.Add(this.uiButton2, 1, 0);
			this.uiGridPanelFooterButton.Children.Add(this.uiButtonBack, 0, 0);
			this.uiGridPanelFooterButton.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage));
			this.uiGridPanelFooterButton.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage));
			this.uiGridPanelFooterButton.Columns.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage));
			this.uiGridPanelFooterButton.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
			this.uiGridPanelFooterButton.Name = "uiGridPanelFooterButton";
			this.uiGridPanelFooterButton.Rows.Add(new Renvaren.UIElements.GridLinePosition(100, Renvaren.UIElements.GridLineValueType.Percentage));
			// 
			// uiButtonSaveProfile
			// 
			this.uiButtonSaveProfile.BorderColor = System.Drawing.Color.DarkSlateGray;
			this.uiButtonSaveProfile.ForeColor = System.Drawing.Color.White;
			this.uiButtonSaveProfile.IsFocusable = false;
			this.uiButtonSaveProfile.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
			this.uiButtonSaveProfile.Name = "uiButtonSaveProfile";
			// 
			// uiButton2
			// 
			this.uiButton2.BorderColor = System.Drawing.Color.DarkSlateGray;
			this.uiButton2.ForeColor = System.Drawing.Color.White;
			this.uiButton2.IsFocusable = false;
			this.uiButton2.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
			this.uiButton2.Name = "uiButton2";
			this.uiButton2.TabIndex = 1;
			// 
			// uiButtonBack
			// 
			this.uiButtonBack.BorderColor = System.Drawing.Color.DarkSlateGray;
			this.uiButtonBack.ForeColor = System.Drawing.Color.White;
			this.uiButtonBack.ImageTransparentColor = System.Drawing.Color.Black;
			this.uiButtonBack.IsFocusable = false;
			this.uiButtonBack.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
			this.uiButtonBack.Name = "uiButtonBack";
			this.uiButtonBack.PressedBackground.BackColor = System.Drawing.Color.Transparent;
			this.uiButtonBack.TabIndex = 2;
			this.uiButtonBack.TextImageRelation = Renvaren.UIElements.TextImageRelation.ImageBeforeText;
			// 
			// uiPanelStandardProfiles
			// 
			this.uiPanelStandardProfiles.BorderColor = System.Drawing.Color.Silver;
			this.uiPanelStandardProfiles.BorderThickness = 2;
			this.uiPanelStandardProfiles.Children.Add(this.uiTabPanelStandardProfile);
			this.uiPanelStandardProfiles.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
			this.uiPanelStandardProfiles.Name = "uiPanelStandardProfiles";
			this.uiPanelStandardProfiles.Padding = new Renvaren.UIElements.Thickness(2, 2, 2, 2);
			this.uiPanelStandardProfiles.RoundedCornerRadius = 10;
			this.uiPanelStandardProfiles.TabIndex = 1;
			// 
			// uiTabPanelStandardProfile
			// 
			this.uiTabPanelStandardProfile.BackColor = System.Drawing.Color.Transparent;
			this.uiTabPanelStandardProfile.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 15, 0, 0, 248, 361);
			this.uiTabPanelStandardProfile.Name = "uiTabPanelStandardProfile";
			this.uiTabPanelStandardProfile.TabIndex = 1;
			this.uiTabPanelStandardProfile.TabPages.Add(this.uiTabPageUTPProfile);
			this.uiTabPanelStandardProfile.TabPages.Add(this.uiTabPageSTPProfile);
			this.uiTabPanelStandardProfile.TabPagesAnimationDuration = 0;
			this.uiTabPanelStandardProfile.TabPagesSize = 40;
			// 
			// uiTabPageUTPProfile
			// 
			this.uiTabPageUTPProfile.Children.Add(this.uiListViewUTPProfile);
			this.uiTabPageUTPProfile.Name = "uiTabPageUTPProfile";
			this.uiTabPageUTPProfile.Text = "UTP";
			// 
			// uiListViewUTPProfile
			// 
			this.uiListViewUTPProfile.BackColor = System.Drawing.Color.Transparent;
			this.uiListViewUTPProfile.BorderColor = System.Drawing.Color.Silver;
			this.uiListViewUTPProfile.ForeColor = System.Drawing.Color.White;
			this.uiListViewUTPProfile.ItemLineColor = System.Drawing.Color.DarkGray;
			this.uiListViewUTPProfile.ItemLineThickness = 1;
			this.uiListViewUTPProfile.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 248, 321);
			this.uiListViewUTPProfile.Name = "uiListViewUTPProfile";
			this.uiListViewUTPProfile.ScrollBarsMode = Renvaren.UIElements.ScrollBarsMode.Autohide;
			this.uiListViewUTPProfile.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
			this.uiListViewUTPProfile.StringData = new string[] {
        "a",
        "b",
        "c",
        "d",
        "e",
        "f",
        "g",
        "h",
        "i",
        "j",
        "k",
        "l",
        "m",
        "o",
        "n"};
			this.uiListViewUTPProfile.VerticalScrollBarSize = 30;
			// 
			// uiTabPageSTPProfile
			// 
			this.uiTabPageSTPProfile.Children.Add(this.uiListViewSTPProfile);
			this.uiTabPageSTPProfile.Name = "uiTabPageSTPProfile";
			this.uiTabPageSTPProfile.Text = "FTP";
			// 
			// uiListViewSTPProfile
			// 
			this.uiListViewSTPProfile.BackColor = System.Drawing.Color.Transparent;
			this.uiListViewSTPProfile.BorderColor = System.Drawing.Color.Silver;
			this.uiListViewSTPProfile.ForeColor = System.Drawing.Color.White;
			this.uiListViewSTPProfile.ItemLineColor = System.Drawing.Color.DarkGray;
			this.uiListViewSTPProfile.ItemLineThickness = 1;
			this.uiListViewSTPProfile.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 248, 321);
			this.uiListViewSTPProfile.Name = "uiListViewSTPProfile";
			this.uiListViewSTPProfile.ScrollBarsMode = Renvaren.UIElements.ScrollBarsMode.Autohide;
			this.uiListViewSTPProfile.SelectedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
			this.uiListViewSTPProfile.VerticalScrollBarSize = 30;
			// 
			// uiElementPanelControl
			// 
			this.uiElementPanelControl.BackColor = System.Drawing.Color.DimGray;
			this.uiElementPanelControl.Children.Add(this.uiGridPanel);
			this.uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiElementPanelControl.Name = "uiElementPanelControl";
			this.uiElementPanelControl.Size = new System.Drawing.Size(272, 450);
			// 
			// ProfileMenu
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.uiElementPanelControl);
			this.Name = "ProfileMenu";
			this.Size = new System.Drawing.Size(272, 450);
			((Renvaren.UIElements.Controls.UIElementControl)(this.uiElementPanelControl)).ResumeElementLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
