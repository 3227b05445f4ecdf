/*
 * Shows a two-level picker for one setup menu type (limit, cable, connector, fiber or MPO
 * variants): a recent list that is visible only for limits, and a tab panel whose level 1 list
 * holds parent names and whose level 2 list holds the children of the chosen parent. The
 * constructor builds the controls, themes them, wires the click events and creates the
 * TestMenuExternalController, which owns the level 1 and level 2 data tables. Each activation
 * calls resetSetupMenu, which reloads the tables and blocks clicks until
 * IViewCommonProcessAfterShow_ProcessAfterShow opens the gate. A level 1 click either jumps to a
 * custom-edit state or fills level 2. A level 2 click passes both selections to the controller,
 * and ProcessViewAfterHide drops the tables again.
 */
using System;
using System.Data;
using System.Drawing;

using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Renvaren.UICharts;

using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using Sigma.Model.Utilities;

using BelnoLor.Skins;

namespace BelnoLor.Common
{
	public partial class TestSetupMenuTypeA : CommonView, ResetMenuStrategy, IViewCommonProcessAfterShow, IViewCommonProcessViewAfterHide, IChangeThemeDynamic, IViewCommonSetupBeforeShow
	{
		/// <summary>
		/// Supplies the level data tables and receives the final level 2 choice. It is created in
		/// the constructor, and every handler and reset step dereferences it without a null check.
		/// </summary>
		TestMenuExternalController mExternalController;
		/// <summary>
		/// Gate for the three list click handlers. It is false from construction and is set false
		/// again by each resetSetupMenu, so clicks made while the lists are being reloaded are
		/// ignored until ProcessAfterShow sets it true.
		/// </summary>
		bool mAllowSelectedEventToFire = false;

		/// <summary>
		/// Text of the level 1 row last clicked. It is the parent key used to build level 2 and is
		/// passed along with the level 2 choice. Reset and hide set it back to null.
		/// </summary>
		string mSelectedParentLimit = null;

		public TestSetupMenuTypeA(SetupMenuType menutype)
		{
			// Must run first, because the three init methods below use the controls it creates.
			InitializeComponent();

			initControls();
			initThemesLocal();
			initEvents();

			this.mExternalController = new TestMenuExternalController();
			// The view shares the static action controller from CommonView, and the controller
			// keeps a back reference to this view.
			this.mExternalController.SetGenericActionController(CommonView.mAbstractActionController);
			this.mExternalController.SetTestSetupMenuA(this);
			this.mExternalController.CurrentSetupMenuType = menutype;
		}

		#region Init Func(s)
		/// <summary>
		/// Overrides the designer settings for both level lists: scrolling is horizontal only, with
		/// a vertical scroll bar and left alignment.
		/// </summary>
		private void InitUiListViewLvl1Lvl2(UIListView u)
		{
			u.AllowedScrollDirection = ScrollDirection.Horizontal;
			u.BounceMode = BounceMode.None;
			u.ScrollBarsVisibility = System.Windows.Forms.ScrollBars.Vertical;
			u.HorizontalAlignment = HAlignment.Left;
		}

		/// <summary>
		/// Tab pages do not scroll themselves, which leaves scrolling to the list inside each page.
		/// </summary>
		private void InitUiTabPage(UITabPage t)
		{
			t.AllowedScrollDirection = ScrollDirection.Vertical;
			t.EnableScroll = false;
		}
		#endregion

		#region Implemented Interface(s)
		public void initControls()
		{
			// Binds each row template's Text to the Data1 or Data2 column of the list's data
			// source. The click handlers read the selected template's Text, so that text is the
			// value of the clicked row.
			this.uiLabelAlignmentLvl1.DataBindings.Add( new ElementBinding("Text", "Data1") );
			this.uiLabelAlignmentLvl2.DataBindings.Add( new ElementBinding("Text", "Data2") );

			// The selected-row templates get the same bindings, so a highlighted row shows the
			// same text.
			this.uiLabelAlignmentLvl1Selected.DataBindings.Add( new ElementBinding("Text", "Data1") );
			this.uiLabelAlignmentLvl2Selected.DataBindings.Add(new ElementBinding("Text", "Data2"));

			InitUiListViewLvl1Lvl2(this.uiListViewDataLvl1);
			InitUiListViewLvl1Lvl2(this.uiListViewDataLvl2);

			InitUiTabPage(this.uiTabPageDataLvl1);
			InitUiTabPage(this.uiTabPageDataLvl2);
		}
		
		/// <summary>
		/// Footer button images are assigned after the themes are applied. resetSetupMenu later
		/// clears the Delete and Add images again.
		/// </summary>
		public void initThemesLocal()
		{
			ThemeManager.applyUIElementControlTheme(this.uiElementPanelControl);

			// Apply button theme
			ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonAdd );
			ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonDelete);
			ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonBack);

			ThemeManager.applyUITabPanelTheme(this.uiTabPanelDataList);
			ThemeManager.applyUIPanelTheme(this.uiPanelRecent);
			ThemeManager.applyUIPanelTheme(this.uiPanelDataList);

			ThemeManager.applyUIListViewTheme(this.uiListViewRecent);
			ThemeManager.applyUIListViewTheme(this.uiListViewDataLvl1);
			ThemeManager.applyUIListViewTheme(this.uiListViewDataLvl2);

			ThemeManager.applyUIScrollBarTheme(this.uiScrollBarDataLvl2);
			ThemeManager.applyUIScrollBarTheme(this.uiScrollBarDataLvl1);

			//List Item
			ThemeManager.applyUILabelRegularTheme(this.uiLabelAlignmentLvl1);
			ThemeManager.applyUILabelRegularTheme(this.uiLabelAlignmentLvl2);
			ThemeManager.applyUILabelRegularTheme(this.uiLabelAlignmentLvl1Selected);
			ThemeManager.applyUILabelRegularTheme(this.uiLabelAlignmentLvl2Selected);

			// Apply button theme - with images
			this.uiButtonBack.Image		  = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
			this.uiButtonDelete.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Delete);
			this.uiButtonAdd.Image    = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Add);

		}
		
		public void initEvents()
		{
			// Only Back and the three lists get click handlers here.
			this.uiButtonBack.Click += new UIMouseEventHandler(this.uiButtonBack_Click);

			this.uiListViewRecent.Click  += new UIMouseEventHandler(uiListViewRecent_Click);
			this.uiListViewDataLvl1.Click += new UIMouseEventHandler(uiListViewDataLvl1_Click);
			this.uiListViewDataLvl2.Click += new UIMouseEventHandler(uiListViewDataLvl2_Click);
		}

		#region try to make scrolling better in touchscreen
		void uiListViewDataLvl1_SelectedIndexChanged(object sender, SelectedIndexChangedEventArgs e)
		{
			UiListViewUpdateAndRefresh(this.uiListViewDataLvl1);
		}

		void uiListViewDataLvl1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			UiListViewUpdateAndRefresh(this.uiListViewDataLvl1);
		}

		void uiListViewDataLeve_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			UiListViewUpdateAndRefresh(this.uiListViewDataLvl1);
			UiListViewUpdateAndRefresh(this.uiListViewDataLvl2);
		}

		void uiListViewDataLvl2_SelectedIndexChanging(object sender, SelectedIndexChangingEventArgs e)
		{
			UiListViewUpdateAndRefresh(this.uiListViewDataLvl2);
		}

		void uiListViewDataLvl1_SelectedIndexChanging(object sender, SelectedIndexChangingEventArgs e)
		{
			UiListViewUpdateAndRefresh(this.uiListViewDataLvl1);
		}

		void uiScrollBarDataLvl1_ScrollPositionChanged(object sender, UIScrollPositionChangedEvent e)
		{
			UiListViewUpdateAndRefresh(this.uiListViewDataLvl1);
		}

		void uiScrollBarDataLvl2_ScrollPositionChanged(object sender, UIScrollPositionChangedEvent e)
		{
			UiListViewUpdateAndRefresh(this.uiListViewDataLvl2);
		}

		/// <summary>
		/// Update followed by Refresh makes the list repaint at once instead of waiting for the
		/// next paint cycle.
		/// </summary>
		private void UiListViewUpdateAndRefresh(UIListView u)
		{
			u.Update();
			u.Refresh();		
		}
		#endregion

		void uiListViewRecent_Click(object sender, UIMouseEventArgs e)
		{
			if ( false == mAllowSelectedEventToFire )
			{
				return;
			}

			// -1 means no row is selected.
			int idx = this.uiListViewRecent.SelectedIndex;

			// The recent list acts only in Limit mode. The row index is used directly as an index
			// into RecentListLimit, so the rows loaded by LoadRecentLimitList are taken to be in
			// the same order as that array.
			if ( -1 != idx && mExternalController.CurrentSetupMenuType == SetupMenuType.Limit)
			{
				ConsolidatedSettings cTemp = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
				//NOTE.  After changing the limit, we do not unselect everything, because we want the limit settings.
				//The user will select other connector, cable, manufacturer etc. independently.
				PushManagedTestSettingsBackExitUnselectDataOnListsChangeView(cTemp.TestSettingsCu.RecentListLimit[idx], TestSettingParameterUpdate.CuLimitAndGroup);
			}
		}

		private void uiListViewDataLvl1_Click(object sender, UIMouseEventArgs e)
		{
			if (false == mAllowSelectedEventToFire)
			{
				return;
			}

			// Reads the selected-row label, which is bound to Data1, so this is the clicked
			// parent's name rather than an index.
			mSelectedParentLimit = this.uiListViewDataLvl1.SelectedDataTemplate.Text;
			
			//Mis-Using the data template. Good idea????
			this.uiLabelDataListTitle.Text = mSelectedParentLimit;

			SetupMenuType smt = mExternalController.CurrentSetupMenuType;

			bool testForCustomLimit = false;
			UIStates thisCustomState = UIStates.Undefined;

			// Only these six menu types are accepted. Any other type is logged and raises an
			// exception.
			if( SetupMenuType.Limit == smt || SetupMenuType.Cable == smt || SetupMenuType.Connector == smt || SetupMenuType.Fiber_Cable == smt
				|| SetupMenuType.MPO_Cable == smt || SetupMenuType.MPO_Connector == smt)
			{
				// Fixed parent names lead to custom-edit states instead of level 2. Cable and
				// Fiber_Cable both match "Customized Cable" but go to different states, while MPO
				// types always fall through to loading level 2.
				if( (SetupMenuType.Limit == smt) && (mSelectedParentLimit == "Custom Limit") )
				{
					testForCustomLimit = true;
					thisCustomState = UIStates.Setup_CustomLimitSelectManage;
				}
				else if( (SetupMenuType.Cable == smt) && (mSelectedParentLimit == "Customized Cable") )
				{
					testForCustomLimit = true;
					thisCustomState = UIStates.Setup_CustomCableSelectManage;
				}
				else if( (SetupMenuType.Connector == smt) && (mSelectedParentLimit == "Customized Connector") )
				{
					testForCustomLimit = true;
					thisCustomState = UIStates.Setup_CustomConnectorSelectManage;
				}
				else if( (SetupMenuType.Fiber_Cable == smt) && (mSelectedParentLimit == "Customized Cable") )
				{
					testForCustomLimit = true;
					thisCustomState = UIStates.Setup_CustomFiberCableSelectManage;
				}
				else
				{
					LoadChildrenDataToLevel2(mSelectedParentLimit);
				}
			}
			else
			{
				TraceLoggerFactory.GetITraceLogger().WriteString("Error in uiListViewDataLvl1_Click");
				throw new Exception("Wrong");
			}

			// The custom state is set and the method returns before the tab switches, so level 2
			// stays untouched.
			if(true == testForCustomLimit)
			{
				// No need to show "Level 2" for this selection. 
				// Go to the custom edit menu instead

				mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentStateIfNotUndefined(thisCustomState);
				return;
			}

			// Switches to the level 2 tab. TabPanelIndexChanged then applies the large grid size,
			// and the first child row is preselected.
			this.uiTabPanelDataList.Select(this.uiTabPanelDataList.TabPages.IndexOf(this.uiTabPageDataLvl2), false);
			TabPanelIndexChanged();
			this.uiListViewDataLvl2.SelectedIndex = 0;
			this.uiListViewDataLvl2.Focus();
			Refresh();
		}

		private void uiListViewDataLvl2_Click(object sender, UIMouseEventArgs e)
		{
			if ( false == mAllowSelectedEventToFire )
			{
				return;
			}

			// The same parent and child texts read from the bound templates are trimmed before
			// being passed to the controller.
			string strLvl1Sel = StringHelper.SafeTrimmer(mSelectedParentLimit);
			string strLvl2Sel = StringHelper.SafeTrimmer(this.uiListViewDataLvl2.SelectedDataTemplate.Text);
			mExternalController.Level2Click(strLvl1Sel, strLvl2Sel);
		}

		/// <summary>
		/// After this fn, button click, list selection is operational.
		/// </summary>
		public void IViewCommonProcessAfterShow_ProcessAfterShow()
		{
			mAllowSelectedEventToFire = true;
		}

		private void ClearMenus()
		{
			// Empties the string-backed content of all three lists before any reload.
			this.uiListViewRecent.StringData = null;
			this.uiListViewDataLvl1.StringData = null;
			this.uiListViewDataLvl2.StringData = null;
		}

		/// <summary>
		/// Resets the menu for the given setup menu type.
		/// </summary>
		/// <param name="menutype"></param>
		public void resetSetupMenu(SetupMenuType menutype)
		{
			//For next activation.

			this.mSelectedParentLimit = null;

			ClearMenus();


			// PreloadDataTables only clears state. It does not recreate the tables, change
			// CurrentSetupMenuType or reload the lists.
			if (SetupMenuType.PreloadDataTables == menutype)
			{
				return;
			}

			mExternalController.RecreateInternalDatatables(TestTypeMenuInternalDatatable.L1L2);

			//init controls
			mExternalController.CurrentSetupMenuType = menutype;

			// Blocks clicks again until the view has been shown.
			mAllowSelectedEventToFire = false;

			// Must follow the CurrentSetupMenuType assignment above, because the titles are chosen
			// by that type.
			initLocalization();

			GridMenuSize gridSize;

			// Only Limit fills the recent list and keeps its row visible. Every other type
			// collapses the recent row.
			if (menutype == SetupMenuType.Limit)
			{
				LoadRecentLimitList();
				gridSize = GridMenuSize.LevelMidSize;
			}
			else
			{
				gridSize = GridMenuSize.LevelLarge;
			}


			//Assume new recent list have been established and ready

			SetMiddleAndRightClickButtonImages(menutype);
			LoadManufacturerOnlyToGui();
			// TabPanelIndexChanged below recomputes the same size, since it selects the level 1
			// page for the same menu type.
			FireOnTabPanelSelectedIndexChanged( gridSize );

			// The recent list starts with no selection, level 1 with its first row, and level 2
			// with no selection.
			this.uiListViewRecent.SelectedIndex	  = -1;
			this.uiListViewDataLvl1.SelectedIndex = 0;
			this.uiListViewDataLvl2.SelectedIndex = -1;
			

			this.uiTabPanelDataList.Select( this.uiTabPanelDataList.TabPages.IndexOf( this.uiTabPageDataLvl1 ), false); 
			TabPanelIndexChanged();

			this.uiListViewDataLvl1.Focus();
		}

		/// <summary>
		/// Choose a high level button method
		/// </summary>
		/// <param name="s"></param>
		private void SetMiddleAndRightClickButtonImages(SetupMenuType s)
		{
			// Both images are null, so the Delete and Add buttons end up with no image.
			Image middleButtonUpImage = null;
			Image rightButtonUpImage	 = null;

			this.uiButtonDelete.Image = middleButtonUpImage;
			this.uiButtonAdd.Image = rightButtonUpImage;
		}

		/// <summary>
		/// Prepares the level 1 data table and binds it to the level 1 list.
		/// </summary>
		private void LoadManufacturerOnlyToGui()
		{
			// The controller fills DataTableLevel1 first. Binding it afterwards shows the new
			// rows.
			mExternalController.LoadManufacturerOnlyToGuiAndPrepareDataTable1();
			this.uiListViewDataLvl1.DataSource = mExternalController.DataTableLevel1;
		}

		private void LoadChildrenDataToLevel2(string strParent)
		{
			// Builds the children of strParent into DataTableLevel2 and rebinds level 2 to it.
			mExternalController.PrepareDataTableLevel2(strParent);

			this.uiListViewDataLvl2.DataSource = mExternalController.DataTableLevel2;
		}

		private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
		{
			// On level 1, Back leaves the view. On level 2 it returns to level 1 and calls
			// initLocalization to restore the titles, because a level 1 click overwrote the data
			// list title with the parent name.
			if (this.uiTabPanelDataList.SelectedPage.Equals(this.uiTabPageDataLvl1))
			{
				BackExit();
				return;
			}
			else
			{
				initLocalization();
                this.uiTabPanelDataList.SelectedPage = this.uiTabPageDataLvl1;
				TabPanelIndexChanged();
				return;
			}
		}

		public void PushManagedTestSettingsBackExitUnselectDataOnListsChangeView( object testsetting, TestSettingParameterUpdate paramUpdate )
		{
			// Steps run in order: store the setting, push settings to the remote side, leave the
			// view, then start the limit-file reload on a thread-pool thread so it does not block
			// the UI.
			mAbstractActionController.ModelMediatorFacade.TestSettingOps.PushManagedTestSettings(testsetting, paramUpdate);
			mAbstractActionController.ModelMediatorFacade.PushMessageController.PushSettingsToRemote();
			BackExit();

			DelegateVoidReturnVoidParam d = delegate()
			{
				//Automatically handle limitLoading, but not for TestSettingOps.PushManagedTestSettings
				if (paramUpdate == TestSettingParameterUpdate.CuLimitAndGroup || 
					paramUpdate == TestSettingParameterUpdate.CuLimitAndGroup)
				{
					mAbstractActionController.ModelMediatorFacade.LimitLoader.LoadLimitFile();
				}

				return;
			};

            ThreadPoolHelper.StaticStart(d);
        }
		#endregion

		#region local function(s)(non-interface)
		/// <summary>
		/// Selects one of two body layouts: recent list plus data list, or data list alone.
		/// </summary>
		enum GridMenuSize
		{
			LevelMidSize
			,LevelLarge
		};

		/// <summary>
		/// Rows are percentage lines, as set in the designer. Example: with a 390-pixel body, the
		/// mid size gives 156 pixels to the recent list and 234 to the data list. The large size
		/// gives 0 and 390. The level 1 scroll step follows this, 150 for mid and 230 for large.
		/// </summary>
		private void FireOnTabPanelSelectedIndexChanged( GridMenuSize level )
		{
			if ( GridMenuSize.LevelMidSize == level )
			{
				this.uiGridPanelBody.Rows[0].Value = 40;
				this.uiGridPanelBody.Rows[1].Value = 60;

				this.uiScrollBarDataLvl1.LargeChange = 150;
				this.uiScrollBarDataLvl1.SmallChange = 150;
			}
			else
			{
				this.uiGridPanelBody.Rows[0].Value = 0;
				this.uiGridPanelBody.Rows[1].Value = 100;

				this.uiScrollBarDataLvl1.LargeChange = 230;
				this.uiScrollBarDataLvl1.SmallChange = 230;
			}
			// Layout is recomputed after the values change, so the new split takes effect at once.
			this.uiGridPanelBody.UpdateLayout();
			this.uiGridPanelBody.ResizeToDesiredSize();
		}

		private void TabPanelIndexChanged()
		{
			// Mid size applies only to the level 1 page in Limit mode. Every other case uses the
			// large size.
			if ( this.uiTabPanelDataList.SelectedPage.Equals(this.uiTabPageDataLvl1) )
			{
				if ( mExternalController.CurrentSetupMenuType == SetupMenuType.Limit )
				{
					FireOnTabPanelSelectedIndexChanged( GridMenuSize.LevelMidSize );
				}
				else
				{
					FireOnTabPanelSelectedIndexChanged( GridMenuSize.LevelLarge );
				}
			}
			else
			{
				FireOnTabPanelSelectedIndexChanged( GridMenuSize.LevelLarge );
			}
			Refresh();
		}

		/// <summary>
		/// Touch Menu up
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void uiTabPanelDataList_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Routes a tab selection change to the same resizing used by programmatic switches.
			TabPanelIndexChanged();
		}

		private void initLocalization()
		{
			ABaseLanguageManager langMgr = mAbstractActionController.ModelMediatorFacade.LanguageMgrController; 

			// Types without a case, such as PreloadDataTables, keep whatever texts were shown
			// before.
			switch ( mExternalController.CurrentSetupMenuType )
			{
				case SetupMenuType.Limit:
					
					this.uiLabelRecentTitle.Text   = langMgr.GetString(LanguageKey.verification_limits);
					this.uiLabelDataListTitle.Text = langMgr.GetString(LanguageKey.menu_key_action_all_options);
					this.uiTabPageDataLvl1.Text    = langMgr.GetString(LanguageKey.manufacturer);
					this.uiTabPageDataLvl2.Text    = langMgr.GetString(LanguageKey.limit);
					break;

				case SetupMenuType.Cable:
				case SetupMenuType.Fiber_Cable:
				case SetupMenuType.MPO_Cable:
					this.uiLabelRecentTitle.Text   = langMgr.GetString(LanguageKey.recent_cable);
					this.uiLabelDataListTitle.Text = langMgr.GetString(LanguageKey.all_cable);
					this.uiTabPageDataLvl1.Text    = langMgr.GetString(LanguageKey.Language3);
					this.uiTabPageDataLvl2.Text    = langMgr.GetString(LanguageKey.cable_type);
					break;

				case SetupMenuType.Connector:
				case SetupMenuType.MPO_Connector:
					this.uiLabelRecentTitle.Text   = langMgr.GetString(LanguageKey.recent_connector);
					this.uiLabelDataListTitle.Text = langMgr.GetString(LanguageKey.all_connector);
					this.uiTabPageDataLvl1.Text    = langMgr.GetString(LanguageKey.Language3);
					this.uiTabPageDataLvl2.Text    = langMgr.GetString(LanguageKey.cable_type);	//Shared with cable setup
					break;
				default:
					break;
			}
		}
		#endregion

		#region local function(s)
		private void BackExit()
		{
			// Returns to the previous UI state through the static state machine controller shared
			// by CommonView.
			CommonView.mIStateMachineController.BackPrevUIState();
		}

		private void LoadRecentLimitList()
		{
			// The controller returns the recent limit names as string data.
			this.uiListViewRecent.StringData = mExternalController.Limits_LoadRecentLimitList();
		}

		public void ProcessViewAfterHide()
		{
			this.mSelectedParentLimit = null;
			// Drops both level tables. The next resetSetupMenu recreates them.
			mExternalController.DestryoAndClearInternalDatatable(TestTypeMenuInternalDatatable.L1L2);
		}

		#endregion

		#region IChangeThemeDynamic Members

		public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
		{
			// Reapplies the header theme to the two title labels.
			ThemeManager.applyUILabelHeaderTheme(this.uiLabelRecentTitle);
			ThemeManager.applyUILabelHeaderTheme(this.uiLabelDataListTitle);
		}

		#endregion

		#region IViewCommonSetupBeforeShow Members

		public void SetupBeforeShow()
		{
		}

		#endregion
	}
}
