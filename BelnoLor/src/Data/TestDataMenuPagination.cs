/*
 * Shows stored test results, or the label autotest list, in a paged grid with four page buttons,
 * two arrow buttons and three footer buttons, and turns taps and presses into opening, renaming or
 * deleting results or starting an autotest. The operation type given to
 * SetDataPaginationOperationType takes effect when SetupBeforeShow runs after ForceReloadOfList.
 * At that point it decides which pagination controller, list-operations object and footer behavior
 * are created, and how the columns are sized. The nested footer behavior classes reach this view
 * through static fields set in initControls, and they switch between browse mode and
 * check-to-delete mode by replacing the view's behavior field. The list-operations classes read a
 * selected row's display strings back into a preview record and use it to load and show the
 * matching stored result, pausing communication while they do so. Two InterLocker flags stop grid
 * taps, and page or header presses, from overlapping.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Renvaren.Controls.SmartGrid;
using Renvaren.Controls.ScrollBar;
using Sigma.Model.Data;
using Talrevio.APIs.DatabaseModule;
using Renvaren.Controls.OutlookControls;
using BelnoLor.Common;
using Sigma.Controller;
using Sigma.Model.Localization;
using BelnoLor.Autotest;
using Sigma.Model.Utilities;
using Sigma.Model.Labeling;
using Renvaren.UIElements;
using Sigma.Model.Interfaces;
using Renvaren.UIElements.Controls;
using Sigma.Model.ViewMind;
using BelnoLor.Skins;


namespace BelnoLor.Data
{
	public class TestDataMenuPagination : CommonView, IViewCommonSetupBeforeShow, IViewCommonProcessAfterShow, IViewCommonProcessViewAfterHide, IDataViewList, IChangeThemeDynamic
	{
		/// <summary>
		/// Holds the cell last tapped in label list mode so RefreshCurrentRowChangeStatus can later
		/// rewrite that row. It is dropped once the row's new pass/fail text is "PASS" in any
		/// letter case.
		/// </summary>
		IGetSetDestroyObject<Cell> mTestDataMenuPaginationCell = GetDestroyObjectFactory.Get_GetSetDestroyObject<Cell>();
		/// <summary>
		/// Guards smartGridTestData_CellClick so that a tap arriving while an earlier one is still
		/// being handled is ignored.
		/// </summary>
		InterLocker interlock = new InterLocker();
		/// <summary>
		/// One guard shared by the page buttons, the arrow buttons, header sorting and the middle
		/// footer button. A press arriving while another press holds it does nothing.
		/// </summary>
		InterLocker bButtonPressed = new InterLocker();

		/// <summary>
		/// Column widths in pixels that SetupBeforeShow restores. The check column gets 30 only in
		/// delete mode, where the cable ID column narrows from 107 to 77, so the two columns still
		/// take 107 pixels together.
		/// </summary>
		const int CHECK_COLUMN_WIDTH = 30;
		const int DATETIME_COLUMN_WIDTH = 68;
		const int PASS_FAIL_COLUMN_WIDTH = 37;
		const int CATEGORY_COLUMN_WIDTH = 32;
		const int CABLE_ID_COLUMN_WIDTH = 107;

		/// <summary>
		/// Created anew on each forced reload, with the type chosen by the operation type. It
		/// receives the grid and the four page buttons, handles paging and sorting, and supplies
		/// the cached data rows that deletion matches against.
		/// </summary>
		private ABaseDataViewPaginationController iDataViewPaginationCtrl;

		/// <summary>
		/// Replaced on each forced reload with the variant for the current operation type. It turns
		/// a selected row into a preview, opens stored results and deletes checked ones, and the
		/// nested behavior classes also use it.
		/// </summary>
		private AbstractDataListOps mIDataListOps;

		/// <summary>
		/// Built around lblPleaseWait and pnlLoading. It is hidden again each time the view is
		/// hidden.
		/// </summary>
		private ITestDataMenuMessageBox mITestDataMenuMessageBox = null;

		/// <summary>
		/// Set by ForceReloadOfList and cleared by the after-show step, so the rebuild in
		/// SetupBeforeShow and ProcessAfterShowGui run once per reload request and not on every
		/// show.
		/// </summary>
		private bool mforcereload;

		#region Pagination specific
        
		/// <summary>
		/// Needed because SetupBeforeShow calls initEvents on every show.
		/// </summary>
		private bool bInitevents = false;

		/// <summary>
		/// Background colours that SetButtonColor gives the four page buttons: maroon for the
		/// selected index and gray for the other three.
		/// </summary>
		private Color UNSELECTED_COLOR = Color.Gray;
		private Color SELECTED_COLOR = Color.Maroon;
		#endregion


		//Used to decide which button controller will be initiated
		TestDataMenuPaginationOperationTypeT mTestDataMenuPaginationOperationType = TestDataMenuPaginationOperationTypeT.DataMenuViewTestResults;

		//Used to decide which whose input will be called
		ABaseBelowButtonBehavior mIBelowButtonBehavior = null;

		#region Designer fields
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Columns are added in the order check, pass/fail, category, cable ID, date/time, which
		/// matches row string data entries 0 to 4 read throughout the class.
		/// RefreshCurrentRowChangeStatus also writes a test type entry at index 5.
		/// </summary>
		private SmartGrid smartGridTestData;
		private Column columnPassFail;
		private Renvaren.Controls.SmartGrid.Style styleHeaderCell;
		private Column columnCableID;
		private Column columnDateTime;
		private Renvaren.Controls.ScrollBar.VScrollBar vScrollBarTestData;
		private ScrollBarThumb scrollBarThumbTestData;
		private Column columnCheck;
		private Renvaren.Controls.SmartGrid.Style styleRow;
		private Renvaren.Controls.SmartGrid.Style styleSelectedRow;
		private System.Windows.Forms.ContextMenu contextMenuTestDataGrid;
		private System.Windows.Forms.MenuItem menuItemRename;
		private Renvaren.Controls.SmartGrid.Style stylePass;
		private Renvaren.Controls.SmartGrid.Style styleFail;
		private Renvaren.Controls.SmartGrid.Style styleSelectedPass;
		private Renvaren.Controls.SmartGrid.Style styleSelectedFail;
		private UIElementPanelControl uiElementPanelControl;
		private UIGridPanel uiGridPanelFooterButton;
		private UIButton uiButtonRight;
		private UIButton uiButtonMiddle;
		private UIButton uiButtonBack;
		private ImageButton btnLeft;
		private ImageButton btnidx0;
		private ImageButton btnidx1;
		private ImageButton btnidx2;
		private ImageButton btnidx3;
		private ImageButton btnRight;
		private Column columnCategory;
		private System.Windows.Forms.Label lblPleaseWait;
		private System.Windows.Forms.Panel pnlLoading;
		private System.Windows.Forms.Panel pnlSubPanelLoading;
		#endregion

		/// <summary>
		/// Event handlers are not attached here; that happens on the first SetupBeforeShow.
		/// </summary>
		public TestDataMenuPagination()
		{
			// Must run first, because initControls, initThemesLocal and the message box below all
			// use the controls it creates.
			InitializeComponent();
			this.initControls();
			this.initThemesLocal();

			mITestDataMenuMessageBox = new TestDataMenuMessageBox(this.lblPleaseWait, this.pnlLoading);
		}

		/// <summary>
		/// This method is the single point for how a control is initialy, initThemesLocal
		/// by default
		/// </summary>
		public void initThemesLocal()
		{
			ThemeManager.applyUIElementControlTheme(uiElementPanelControl);
			ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonRight);
			ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonMiddle);
			ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonBack);

			// The back image is set on every unit. The middle and right images are set only on a
			// local unit, which is also the only case where initEvents attaches click handlers to
			// those two buttons.
			this.LoadDefaultBottomButtonImages();



            if (CommonView.mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal())
            {
                //Remove the context menu from the grid as not all screens have this button
                this.smartGridTestData.ContextMenu = null;
            }

		}

		/// <summary>
		/// Restores the browse-mode footer images. Besides theme setup, the browse behavior's
		/// ChangeButtonAppearance calls it when leaving delete mode, replacing the rename and
		/// delete images.
		/// </summary>
		private void LoadDefaultBottomButtonImages()
		{
			((UILabel)this.uiButtonBack).Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);

            if (CommonView.mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal())
            {
                //Only specific Locaters or basic Locater will have this setup
                ((UILabel)this.uiButtonMiddle).Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Detail);
                ((UILabel)this.uiButtonRight).Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Detail_Manage);
            }
		}

		/// <summary>
		/// Overrides the Always cell-customizing mode set in InitializeComponent so that only
		/// selected cells are customized. It also hands this view and its skin to the static fields
		/// that every footer behavior reads; the most recently constructed view holds those fields.
		/// </summary>
		public void initControls()
		{
            this.smartGridTestData.CustomizeCellMode = CustomizeCellMode.OnSelected;

			ABaseBelowButtonBehavior.SetTestDataMenuPagination(this);
			ABaseBelowButtonBehavior.SetAbstractSkinTemplate(this.ThemeManager);
		}

		/// <summary>
		/// All four page buttons share btnidx_Click, which tells them apart by sender.
		/// </summary>
		public void initEvents()
		{
            if (!this.bInitevents)
            {
                this.bInitevents = true; //makes sure the event initiator is called only once.

                this.btnidx0.Click += new EventHandler(this.btnidx_Click);
                this.btnidx1.Click += new EventHandler(this.btnidx_Click);
                this.btnidx2.Click += new EventHandler(this.btnidx_Click);
                this.btnidx3.Click += new EventHandler(this.btnidx_Click);

                this.btnLeft.Click += new System.EventHandler(this.btnLeft_Click);
                this.btnRight.Click += new System.EventHandler(this.btnRight_Click);

                this.smartGridTestData.HeaderClick += new CellClickHandler(this.smartGridTestData_HeaderClick);

                //Buttons below the grid

                if (CommonView.mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal())
                {
                    // These two buttons respond only on a local unit, matching the images loaded
                    // in LoadDefaultBottomButtonImages. The back button responds on every unit.
                    this.uiButtonMiddle.Click += new UIMouseEventHandler(this.uiButtonMiddle_Click);
                    this.uiButtonRight.Click += new UIMouseEventHandler(this.uiButtonRight_Click);
                }

				this.uiButtonBack.Click += new UIMouseEventHandler(this.uiButtonBack_Click);

				this.smartGridTestData.CustomizeCell += new CustomizeCellHandler(this.smartGridTestData_CustomizeCell);

				this.smartGridTestData.CheckBoxEdit += new CheckBoxEditHandler(this.smartGridTestData_CheckBoxEdit);

				this.smartGridTestData.CellClick += new CellClickHandler(this.smartGridTestData_CellClick);
            }
		}

        /// <summary>
        /// Acts only in label autotest list mode; in browse mode a tap just selects the row and the
        /// middle footer button opens it. For a row whose result type is autotest, it starts a new
        /// autotest for that label. For any other row, it reads the row's test type, checks that
        /// the unit may switch to it, and then either opens the stored result behind a wait message
        /// or shows why it cannot.
        /// </summary>
        private void smartGridTestData_CellClick(object sender, CellEventArgs e)
        {
            // A tap arriving while an earlier one still holds the lock is ignored. The lock is
            // released on the early return and again at the end.
            if (this.interlock.CheckLockAndSetIfFree())
            {
                if (mTestDataMenuPaginationOperationType == TestDataMenuPaginationOperationTypeT.AutotestLbt) //Manage
                {
					//creates a new TestDataMenuDisplay and shows the screen.
					
					Cell selectedCell = this.getSmartGridSelectedCell();
					if (selectedCell == null || selectedCell.Selected == false || selectedCell.Row.StringData == null) //if no row was selected then return
					{
						this.interlock.ReleaseLock();
						return;
					}

					// Cached before anything else so that RefreshCurrentRowChangeStatus can
					// rewrite this exact row once the label's status changes.
					mTestDataMenuPaginationCell.SetData(selectedCell);

                    SingleDataPreviewOnList singleDataPreviewOnList = this.mIDataListOps.GetSinglePreviewDataFromCell(selectedCell);

                    ResultType resultType = singleDataPreviewOnList.passfailtype;

                    String cableID = singleDataPreviewOnList.cableId;

					// Makes the tapped cable ID the current label before either branch runs, so
					// the autotest or the result view works on that label.
					CommonView.mAbstractActionController.ModelMediatorFacade.LabelManagerController.FileBasedLabelList.SetCurrentLabel(cableID);


					if (resultType == ResultType.AUTOTEST)
					{
						// The autotest option may be transformed for a fiber-only local unit. The
						// run goes to a pool thread, so this handler returns and releases its lock
						// without waiting for the test.
						AutoTestInitiator autotestOption = AutoTestUiStaticUtility.TransformAutotestInitiatorIfFiberLocalOnly(mAbstractActionController);

                        Sigma.Model.Utilities.ThreadPoolHelper.StaticStart(delegate ()
                        {
                            CommonView.mAbstractActionController.AutoTestOps.PerformAutoTest(autotestOption);
                        });
					}
					else
					{


						// The row stores the test type as the enum's numeric value in text, which
						// is trimmed and parsed as a byte before the cast.
						String testTypeStringFromGrid =
							StringHelper.SafeTrimmer(selectedCell.Row[ABaseDataViewPaginationController.COL_IDX_TESTYPE].ToString());

						TestType testTypeFromGrid =
							(TestType)byte.Parse(testTypeStringFromGrid);

						// Check to make sure the test type selected is allow by the current unit.
						bool bCanSwitchToTestType = false;
						UnitInfoOnBootUp localUnitStatus =
							CommonView.mAbstractActionController.ModelMediatorFacade.UnitInfo.UnitTypeOnBootUp;

						bCanSwitchToTestType =
							CommonView.mAbstractActionController.InterfaceSwitchingManager.DisplaySwitcher
									.CanSwitchBasedFromUnitInfoBootupType(localUnitStatus, testTypeFromGrid);

						// Set on the list operations whether or not the switch is allowed.
						this.mIDataListOps.SetTestType(testTypeFromGrid);

						if (bCanSwitchToTestType)
						{
							CommonView.mAbstractActionController.SigmaMessageBox.ShowModalMode(
								CommonView.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(
								(LanguageKey)(((int)LanguageKey.K_NEWAJ4_SPECIAL_BASE) + ((int)(LanguageOffsetForSpecial.N_WAIT_DISPLAY_LOADING_RESULTS)))));

							CommonView.mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.DeviceState = DeviceState.AtDataMenu;
							bool bisSelectCellFromGridViewsuccess =
								this.mIDataListOps.SelectCellFromGridView(selectedCell);

							// Passes no delay when the result opened and a 1000 ms delay when it
							// did not.
							CommonView.mAbstractActionController.SigmaMessageBox.CloseAsync(
								(bisSelectCellFromGridViewsuccess == true ? 0 : 1000));

						}
						else
						{
							String cantswitchMessage =
								CommonView.mAbstractActionController.InterfaceSwitchingManager.DisplaySwitcher
									.GetStringBasedFromUnitInfoAndSelectedTestType(
									localUnitStatus, testTypeFromGrid);

							// A null message means nothing is shown to the user.
							if (cantswitchMessage != null)
							{
								CommonView.mAbstractActionController.SigmaMessageBox.ShowMessageBox(String.Empty, cantswitchMessage, MessageBoxIcon.None,
									MessageBoxButtons.OK);
							}
						}


					}
                }

                this.interlock.ReleaseLock();
            }
        }

		/// <summary>
		/// May return null when nothing is selected. Callers check for null as well as the Selected
		/// flag before using the cell.
		/// </summary>
		private Cell getSmartGridSelectedCell()
		{
			Cell selectedCell = this.smartGridTestData.SelectedCell;

			return selectedCell;
		}

		/// <summary>
		/// Sorting by header is offered only in browse mode. Header columns map as follows: 1,
		/// pass/fail, to overall result; 2 to category; 3 to cable label; 4 to date/time. The check
		/// column, 0, falls through as NoSorting, and RefreshGui is still called with that value.
		/// </summary>
		private void smartGridTestData_HeaderClick(object sender, CellEventArgs e)
		{
			if (this.mTestDataMenuPaginationOperationType ==
				TestDataMenuPaginationOperationTypeT.DataMenuViewTestResults)
			{
				if (this.bButtonPressed.CheckLockAndSetIfFree())
				{
					DataViewSortingE sortingSetting = DataViewSortingE.NoSorting;
					int columnIndex = e.Cell.ColumnIndex;

					switch (columnIndex)
					{
						case 1:
							sortingSetting = DataViewSortingE.OverallResults;
							break;

						case 2: sortingSetting = DataViewSortingE.CategoryGrade;
							break;
                        
						case 3:
							sortingSetting = DataViewSortingE.CableLabel;
							break;

						case 4:
							sortingSetting = DataViewSortingE.DateTime;
							break;
                    }

					this.iDataViewPaginationCtrl.RefreshGui(sortingSetting);

					this.bButtonPressed.ReleaseLock();
				}

			}
		}

		/// <summary>
		/// The first page button is marked as selected only when the controller reports that the
		/// page set moved.
		/// </summary>
		private void btnRight_Click(object sender, System.EventArgs e)
		{
			if (bButtonPressed.CheckLockAndSetIfFree())
			{
				if (this.iDataViewPaginationCtrl.PageButtonPageIncrement())
				{
					this.SetButtonColor(0);
				}

				this.bButtonPressed.ReleaseLock();
			}
		}

		/// <summary>
		/// Mirrors btnRight_Click in the other direction: the first page button is marked only when
		/// the controller reports a move.
		/// </summary>
		private void btnLeft_Click(object sender, System.EventArgs e)
		{
			if (this.bButtonPressed.CheckLockAndSetIfFree())
			{
				if (this.iDataViewPaginationCtrl.PageButtonPageDecrement())
				{
					this.SetButtonColor(0);
				}

				this.bButtonPressed.ReleaseLock();
			}
		}

		#region Pagination specific events
        
		/// <summary>
		/// Maps the sender to its position, 0 to 3, and colours that button before asking the
		/// controller to load that page index.
		/// </summary>
		private void btnidx_Click(object sender, System.EventArgs e)
		{
			if (this.bButtonPressed.CheckLockAndSetIfFree())
			{
				Int32 idx = -1;
				ImageButton btn = sender as ImageButton;

				if (btn.Equals(this.btnidx0))
				{
					idx = 0;
				}
				if (btn.Equals(this.btnidx1))
				{
					idx = 1;
				}
				if (btn.Equals(this.btnidx2))
				{
					idx = 2;
				}
				if (btn.Equals(this.btnidx3))
				{
					idx = 3;
				}

				this.SetButtonColor(idx);
				this.iDataViewPaginationCtrl.PageButtonClick(idx);

				this.bButtonPressed.ReleaseLock();
			}
		}

		/// <summary>
		/// Example: idxselected 2 gives gray, gray, maroon, gray. Any value outside 0 to 3 leaves
		/// all four gray. Refresh repaints the view so the new colours show at once.
		/// </summary>
		private void SetButtonColor(Int32 idxselected)
		{
			Color[] buttoncolor = new Color[4];
			for (Int32 i = 0; i < 4; i++)
			{
				if (idxselected == i)
				{
					buttoncolor[i] = this.SELECTED_COLOR;
				}
				else
				{
					buttoncolor[i] = this.UNSELECTED_COLOR;
				}
			}

			Int32 cnt = 0;

			this.btnidx0.BackColor = buttoncolor[cnt++];
			this.btnidx1.BackColor = buttoncolor[cnt++];
			this.btnidx2.BackColor = buttoncolor[cnt++];
			this.btnidx3.BackColor = buttoncolor[cnt++];

			this.Refresh();
		}

		#endregion
		#region Upper and lower buttons behavior
        
		/// <summary>
		/// What happens depends on the current behavior. In browse mode the previous UI state is
		/// restored, in delete mode the view returns to browse mode, and in label list mode nothing
		/// happens.
		/// </summary>
		private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
		{
			if (this.mIBelowButtonBehavior != null)
			{
				this.mIBelowButtonBehavior.PerformBackButton();
			}
		}

		/// <summary>
		/// In browse mode this enters delete mode. In delete mode it asks for confirmation and
		/// deletes the checked rows.
		/// </summary>
		private void uiButtonRight_Click(object sender, UIMouseEventArgs e)
		{
			if (this.mIBelowButtonBehavior != null)
			{
				this.mIBelowButtonBehavior.PerformRightButton();
			}
		}

		/// <summary>
		/// Requires a selected row with data before taking the lock. Then, in browse mode, the
		/// result is opened; in delete mode, the result is renamed.
		/// </summary>
		private void uiButtonMiddle_Click(object sender, UIMouseEventArgs e)
		{
			Cell selectedCell = this.getSmartGridSelectedCell();
			if(selectedCell == null || selectedCell.Selected == false || selectedCell.Row.StringData == null) //if no row was selected then return
			{
				return;
			}

			if (this.mIBelowButtonBehavior != null && this.bButtonPressed.CheckLockAndSetIfFree())
			{
				this.mIBelowButtonBehavior.PerformMiddleButton();
				this.bButtonPressed.ReleaseLock();
			}
		}

		#endregion
		/// <summary>
		/// Shows or hides the check column and adjusts the cable ID width to suit. Both callers in
		/// the behavior classes assign mIBelowButtonBehavior again straight after this call, so the
		/// caller's choice is the behavior left in effect.
		/// </summary>
		private void ColumnCheckResizeToggle(bool showColumnCheck)
		{
			if (!showColumnCheck)
			{
				this.columnCheck.Width = 0;
                this.columnCableID.Width = CABLE_ID_COLUMN_WIDTH;
				this.mIBelowButtonBehavior = new BelowButtonBehaviorRenameDelete();

			}
			else
			{
				this.columnCheck.Width = CHECK_COLUMN_WIDTH;
				this.columnCableID.Width = 77; 

				this.mIBelowButtonBehavior = new BelowButtonBehaviorManageShowDetails();
			}

			this.mIBelowButtonBehavior.ChangeButtonAppearance();
		}

		#region Grid behavior

		// Summary:
		//     Event handler that takes as parameters an object representing the sender of
		//     the event and an event argument of type Resco.Controls.SmartGrid.CheckBoxEditEventArgs.
		private void smartGridTestData_CheckBoxEdit( object sender, CheckBoxEditEventArgs e ) { }

		// Summary:
		//     Event handler that takes as parameters an object representing the sender of
		//     the event and an event argument of type Resco.Controls.SmartGrid.CustomizeCellEventArgs.
		private void smartGridTestData_CustomizeCell(object sender, CustomizeCellEventArgs e)
		{
            // Picks the cell style from the row's pass/fail text, using the bold style on a
            // coloured background when the cell is selected. BeginInit and EndInit bracket the
            // style change.
            this.smartGridTestData.BeginInit();
            Cell cell = e.Cell;
			bool selected = cell.Selected;
			String styleName = null;

			int passFailColumnIndex;
			// The index is looked up by column name, so it follows the column's position; with the
			// designer order it is 1.
			passFailColumnIndex = this.smartGridTestData.Columns[this.columnPassFail.Name].Index;
			
			string passFail = "" ;
			Row spaceRow = cell.Row ;
			// Rows without string data leave passFail empty, so they match neither style.
			if ( null != spaceRow.StringData )
			{
				passFail = spaceRow[passFailColumnIndex].ToString();
			}

			// The comparison is exact and case-sensitive. Only "Pass" and "Fail" get a style, so
			// "PASS", "Pass*", "Fail*", "Info" and "UnTested" match neither.
			if(true == passFail.Equals("Pass"))
			{
				if(true == selected)
				{
					styleName = this.styleSelectedPass.Name;
				}
				else
				{
					styleName = this.stylePass.Name;
				}
			}
			else if(true == passFail.Equals("Fail"))
			{
				if(true == selected)
				{
					styleName = this.styleSelectedFail.Name;
				}
				else
				{
					styleName = this.styleFail.Name;
				}
			}

            e.Cell.Style = smartGridTestData.Styles[styleName];
            this.smartGridTestData.EndInit();
			return;
		}

		private void smartGridTestData_SelectionChanged(object sender, System.EventArgs e)
		{
		}


		#endregion

		#region IDataViewList Members

		//This method will be called via the Data list controller.
		public void SetDataPaginationOperationType(TestDataMenuPaginationOperationTypeT t)
		{
			// Only stored here. It takes effect the next time SetupBeforeShow runs while a reload
			// is pending.
			this.mTestDataMenuPaginationOperationType = t;
		}

		#endregion

		#region IViewCommonSetupBeforeShow Members

		/// <summary>
		/// Rebuilds only when a reload was requested. It resets column widths and creates the list
		/// operations, pagination controller and footer behavior for the operation type. It then
		/// picks the test type filter, blanks the page buttons, empties the grid and primes the
		/// controller. initEvents runs on every call but attaches handlers only the first time.
		/// </summary>
		public void SetupBeforeShow()
		{
			if (this.mforcereload)
			{
				this.columnDateTime.Width = DATETIME_COLUMN_WIDTH;
				this.columnCheck.Width = CHECK_COLUMN_WIDTH;
				this.columnCableID.Width = CABLE_ID_COLUMN_WIDTH;
				this.columnCategory.Width = CATEGORY_COLUMN_WIDTH;
				this.columnPassFail.Width = PASS_FAIL_COLUMN_WIDTH;


				this.mIDataListOps = null;
				// The four page buttons are passed in display order to whichever controller is
				// created.
				ImageButton[] buttons =
						new ImageButton[] { this.btnidx0, this.btnidx1, this.btnidx2, this.btnidx3};
				TestType testTypeToFilter = TestType.UNDEFINED;

				if (mTestDataMenuPaginationOperationType == TestDataMenuPaginationOperationTypeT.DataMenuViewTestResults) //In browse mode the smart grid only shows data based on which locator
				{
					this.mIDataListOps = new DataListOps();

					// In test data menu mode preparation
					this.iDataViewPaginationCtrl =
						new UiDataViewPaginationController(buttons, mAbstractActionController,
							this.smartGridTestData, this.mITestDataMenuMessageBox);

					// Browse mode hides the check column and uses the standard widths. Its filter
					// starts from the test type currently held by the test view model, and
					// arrow-key navigation in the grid is turned off.
					this.columnCheck.Width = 0;
					this.columnCableID.Width = CABLE_ID_COLUMN_WIDTH;
					this.columnDateTime.Width = DATETIME_COLUMN_WIDTH;
					this.columnCategory.Width = CATEGORY_COLUMN_WIDTH;
					this.mIBelowButtonBehavior = new BelowButtonBehaviorManageShowDetails();
					testTypeToFilter = mAbstractActionController.ModelMediatorFacade.TestViewMind.TestType;

					this.smartGridTestData.KeyNavigation = false;
				}
				if (mTestDataMenuPaginationOperationType == TestDataMenuPaginationOperationTypeT.AutotestLbt)//In this mode all data is shown
				{

					this.mIDataListOps = new AutoTestLbtListOps();

					this.iDataViewPaginationCtrl =
						new UiAutoTestLbtViewPaginationController(buttons,
							mAbstractActionController, this.smartGridTestData);
					//SHow the columns needed for this mode
					this.columnCheck.Width = 0;
					// Label list mode widens cable ID to 175 and hides the date/time column. Key
					// navigation is turned on further down.
					this.columnCableID.Width = 175;
					this.columnDateTime.Width = 0;
					this.columnCategory.Width = CATEGORY_COLUMN_WIDTH;
					this.mIBelowButtonBehavior = new DummyButtonBehaviorManageShowDetails();
					UnitInfoOnBootUp localUnitStatus = 
						mAbstractActionController.ModelMediatorFacade.UnitInfo.UnitTypeOnBootUp;
					// The test type comes from the unit type at boot: copper, single-mode fiber or
					// MPO. It is written back to the test view model so that later views use the
					// same type.
					switch (localUnitStatus)
					{
						case UnitInfoOnBootUp.Copper:
							testTypeToFilter = TestType.COPPER;
							break;

						case UnitInfoOnBootUp.Fiber:
							testTypeToFilter = TestType.FIBER_SM;

							break;
						case UnitInfoOnBootUp.MPO:
							testTypeToFilter = TestType.MPO;

							break;

						default:
							throw new Exception(); // local would not send this option here
					}
						mAbstractActionController.ModelMediatorFacade.TestViewMind.TestType = testTypeToFilter;


					this.smartGridTestData.KeyNavigation = true;
				}

				// Chooses the data filter. A test type that counts as "others" keeps its type and
				// uses the Others filter. Otherwise a fiber unit is forced to single-mode fiber
				// and a copper unit to copper; for example, a copper unit whose type is not an
				// "others" type ends with COPPER and the Copper filter, whatever type it held
				// before.
				DataViewFilteringE fetchDataOfTestType;
				bool accessToFetchFiber = mAbstractActionController.ModelMediatorFacade.UnitInfo.UnitTypeOnBootUp == UnitInfoOnBootUp.Fiber;
				bool accessToFetchCopper = mAbstractActionController.ModelMediatorFacade.UnitInfo.UnitTypeOnBootUp == UnitInfoOnBootUp.Copper;

				//Select the default setting
				if (GlobalDictionaries.IsTestTypeOthers(testTypeToFilter))
				{
					fetchDataOfTestType = DataViewFilteringE.Others;
				}
				else if (accessToFetchFiber)
				{
					testTypeToFilter = TestType.FIBER_SM;
					fetchDataOfTestType = DataViewFilteringE.Fiber;
				}
				else if (accessToFetchCopper)
				{
					testTypeToFilter = TestType.COPPER;
					fetchDataOfTestType = DataViewFilteringE.Copper;
				}
				else
				{
					throw new System.NotImplementedException();
				}

				// The controller and test type must reach the list operations before any row is
				// opened, because SelectCellFromGridView and GetSinglePreviewDataFromCell read
				// them.
				mIDataListOps.SetAbstractController(mAbstractActionController);
				mIDataListOps.SetTestType(testTypeToFilter);

				this.mIBelowButtonBehavior.ChangeButtonAppearance();

                // Page buttons start hidden, blank and with the first one marked. The controller's
                // before-show step runs only after the grid is emptied and the filter and headers
                // are set.
                this.btnidx0.Visible = false;
                this.btnidx1.Visible = false;
                this.btnidx2.Visible = false;
                this.btnidx3.Visible = false;

                this.SetButtonColor(0);
                this.btnidx0.Text = String.Empty;
                this.btnidx1.Text = String.Empty;
                this.btnidx2.Text = String.Empty;
                this.btnidx3.Text = String.Empty;

                this.smartGridTestData.Rows.Clear();
                this.iDataViewPaginationCtrl.SetFilter(fetchDataOfTestType);
                this.iDataViewPaginationCtrl.SetDefaultHeaderTextGridView();
                this.iDataViewPaginationCtrl.ProcessBeforeShowGui();
                
			}

			this.initEvents();

		}

		#endregion

		#region IViewCommonProcessAfterShow Members
        
		/// <summary>
		/// Runs the controller's after-show step only on the first show after a reload, then clears
		/// the flag. Later shows only move focus to the grid.
		/// </summary>
		public void IViewCommonProcessAfterShow_ProcessAfterShow()
		{
			if (this.mforcereload)//Process after show executed first time only
			{
				this.iDataViewPaginationCtrl.ProcessAfterShowGui();

				this.mforcereload = false;
			}
			this.smartGridTestData.Focus();
		}

		/// <summary>
		/// Keeps the loading panel from still showing when the view next appears.
		/// </summary>
		public void ProcessViewAfterHide()
		{
			this.mITestDataMenuMessageBox.Hide();
		}

		#endregion

		////////////////////////////
		////from IDataViewList

		public void ForceReloadOfList()
		{
			// Only raises the flag. The rebuild happens on the next SetupBeforeShow;
			// ForceReloadListAndShowAgain triggers it at once.
			this.mforcereload = true;
		}

		/// <summary>
		/// Builds new display values for the current label from the label list's done data, then
		/// passes them to the overload that rewrites the cached row.
		/// </summary>
		public void RefreshCurrentRowChangeStatus()
		{
			FileBasedLabelListDoneData fileBasedLabelListDoneData =
				mAbstractActionController.ModelMediatorFacade.LabelManagerController.GetFilebasedListDoneData();

			Int32 indexOfChange =
				fileBasedLabelListDoneData.CurrentIndex;

			// The flags form a bit set, and the checks below run in sequence, so the last matching
			// flag decides the text. For example, Failed together with MFail shows "Fail*", Info
			// beats every flag except Untested, and Untested overrides all.
			LbtAttribFlagE changedStatus = fileBasedLabelListDoneData.AttribFlag[indexOfChange];

			TestDataMenuRowData testDataMenuRowData = new TestDataMenuRowData();


			testDataMenuRowData.CableId = fileBasedLabelListDoneData.LabelNameList[indexOfChange];


			String category = CopperDictionary.GetStringFromTestLimitGradeForDataAndLbtView(
				fileBasedLabelListDoneData.TestLimitGrades[indexOfChange]);

			//Switch to the appropriate setting
			//Set Untested also clears the test limit grade
			if ((changedStatus & LbtAttribFlagE.Pass) == LbtAttribFlagE.Pass)
			{
				testDataMenuRowData.PassFail = "Pass";
			}
			if ((changedStatus & LbtAttribFlagE.Failed) == LbtAttribFlagE.Failed)
			{
				testDataMenuRowData.PassFail = "Fail";
			}
			if ((changedStatus & LbtAttribFlagE.MFail) == LbtAttribFlagE.MFail)
			{
				testDataMenuRowData.PassFail = "Fail*";
			}
			if ((changedStatus & LbtAttribFlagE.MPass) == LbtAttribFlagE.MPass)
			{
				testDataMenuRowData.PassFail = "Pass*";
			}
			if ((changedStatus & LbtAttribFlagE.Info) == LbtAttribFlagE.Info)
			{
				testDataMenuRowData.PassFail = "Info";

			}
			if ((changedStatus & LbtAttribFlagE.Untested) == LbtAttribFlagE.Untested)
			{
				testDataMenuRowData.PassFail = "UnTested";
				category = String.Empty;
			}

			//For test result grids the actual category is displayed 
			testDataMenuRowData.Category = category;

			// Stored in the row data as its test type entry.
			TestType testTypeOfLbt = fileBasedLabelListDoneData.TestTypes[indexOfChange];

			testDataMenuRowData.SetTestTypeString(testTypeOfLbt);

			RefreshCurrentRowChangeStatus(testDataMenuRowData);
		}

		/// <summary>
		/// Runs through ViewMethodAutoInvokeIfNeeded. It rewrites entries 1 to 5 of the cached row
		/// and leaves entry 0, the check value, untouched. It then removes and reinserts the row at
		/// the same index so the grid repaints it. When the new text upper-cases to "PASS" the
		/// cached cell is dropped, so later refreshes skip the grid; "Pass*" becomes "PASS*" and
		/// keeps the cell cached.
		/// </summary>
		void RefreshCurrentRowChangeStatus(TestDataMenuRowData testDataMenuRowData)
		{
			DelegateVoidReturnVoidParam invokeThreadMethod =
				delegate()
					{
						Cell cachedCell =
							this.mTestDataMenuPaginationCell.GetCachedData();

						if (cachedCell != null) //In case no result record exist the Cell will be null
						{
							this.smartGridTestData.BeginInit();

							Row rowCached = cachedCell.Row;
							int indexOfRow = cachedCell.RowIndex;
							//Set the values of the string representation of the row cached.
							//The value of the selected checkbox is not changed
							rowCached.StringData[1] = testDataMenuRowData.PassFail;
							rowCached.StringData[2] = testDataMenuRowData.Category;
							rowCached.StringData[3] = testDataMenuRowData.CableId;
							rowCached.StringData[4] = testDataMenuRowData.Datetime;
							rowCached.StringData[5] = testDataMenuRowData.TestTypeEnumString;
							//Shows the values after editing in the grid
							this.smartGridTestData.Rows.RemoveAt(indexOfRow);
							this.smartGridTestData.Rows.Insert(indexOfRow, rowCached);

							this.smartGridTestData.EndInit();
							this.smartGridTestData.Refresh();
						}

						if (testDataMenuRowData.PassFail.ToUpper() == "PASS")
						{
							mTestDataMenuPaginationCell.DestroyData();
						}
                    };

			//Invoke
			mAbstractActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(
				this, invokeThreadMethod);
		}

		/// <summary>
		/// Does nothing when no reload has created a controller yet. Otherwise it asks the
		/// controller to release its data, through ViewMethodAutoInvokeIfNeeded.
		/// </summary>
		public void ClearForGc()
		{
			DelegateVoidReturnVoidParam invokeThreadMethod =
				delegate()
				{
					if(this.iDataViewPaginationCtrl != null)
					{
						this.iDataViewPaginationCtrl.ClearForGc();
					}
				};

			//Invoke
			mAbstractActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(
				this, invokeThreadMethod);
		}




		/// <summary>
		/// Used after a delete or rename so the rows and page count reflect the new data. The order
		/// matters: SetupBeforeShow rebuilds only while the flag is set, and the after-show step
		/// clears it.
		/// </summary>
		private void ForceReloadListAndShowAgain()
		{

			this.ForceReloadOfList();
			this.SetupBeforeShow();
			this.IViewCommonProcessAfterShow_ProcessAfterShow();

		}

		#region IChangeThemeDynamic Members

		/// <summary>
		/// Reapplies the skin's fonts and styles to the wait label, the grid and the header style.
		/// </summary>
		public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
		{
			ThemeManager.applyLabelRegularTheme(this.lblPleaseWait);
			ThemeManager.applySmartGridTheme(this.smartGridTestData);
			ThemeManager.applySmartGridStyleHeaderTheme(this.styleHeaderCell);
		}

		#endregion

		/// <summary>
		/// Disposes the designer container's components before the base control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Lays out a 272 by 450 view. The grid is 274 by 342 at the top, with a 30-pixel scroll
		/// bar. A row of six 45 by 47 buttons sits at y 342: left arrow, four page buttons, right
		/// arrow. The three-column footer panel is at y 390. Rows added here are removed when
		/// SetupBeforeShow clears the grid on a reload.
		/// </summary>
		private void InitializeComponent()
		{
			this.smartGridTestData = new SmartGrid();
			this.columnCheck = new Column();
			this.columnPassFail = new Column();
			this.columnCategory = new Column();
			this.columnCableID = new Column();
			this.columnDateTime = new Column();
			this.styleHeaderCell = new Renvaren.Controls.SmartGrid.Style();
			this.styleRow = new Renvaren.Controls.SmartGrid.Style();
			this.styleSelectedRow = new Renvaren.Controls.SmartGrid.Style();
			this.stylePass = new Renvaren.Controls.SmartGrid.Style();
			this.styleFail = new Renvaren.Controls.SmartGrid.Style();
			this.styleSelectedPass = new Renvaren.Controls.SmartGrid.Style();
			this.styleSelectedFail = new Renvaren.Controls.SmartGrid.Style();
			this.vScrollBarTestData = new Renvaren.Controls.ScrollBar.VScrollBar();
			this.scrollBarThumbTestData = new ScrollBarThumb();
			this.contextMenuTestDataGrid = new System.Windows.Forms.ContextMenu();
			this.menuItemRename = new System.Windows.Forms.MenuItem();
			this.uiElementPanelControl = new UIElementPanelControl();
			this.uiGridPanelFooterButton = new UIGridPanel();
			this.uiButtonRight = new UIButton();
			this.uiButtonMiddle = new UIButton();
			this.uiButtonBack = new UIButton();
			this.btnLeft = new ImageButton();
			this.btnidx0 = new ImageButton();
			this.btnidx1 = new ImageButton();
			this.btnidx2 = new ImageButton();
			this.btnidx3 = new ImageButton();
			this.btnRight = new ImageButton();
			this.lblPleaseWait = new System.Windows.Forms.Label();
			this.pnlLoading = new System.Windows.Forms.Panel();
			this.pnlSubPanelLoading = new System.Windows.Forms.Panel();
			this.uiElementPanelControl.SuspendElementLayout();
			this.pnlLoading.SuspendLayout();
			this.pnlSubPanelLoading.SuspendLayout();
			this.SuspendLayout();
			// 
			// smartGridTestData
			// 
			this.smartGridTestData.AllowResize = false;
			this.smartGridTestData.AlternatingForeColor = Color.White;
			this.smartGridTestData.AutoFocusOnClick = true;
			this.smartGridTestData.BackgroundColor = Color.Black;
			this.smartGridTestData.BorderColor = Color.Silver;
			this.smartGridTestData.ColumnHeaderHeight = 40;
			this.smartGridTestData.Columns.Add(this.columnCheck);
			this.smartGridTestData.Columns.Add(this.columnPassFail);
			this.smartGridTestData.Columns.Add(this.columnCategory);
			this.smartGridTestData.Columns.Add(this.columnCableID);
			this.smartGridTestData.Columns.Add(this.columnDateTime);
			this.smartGridTestData.CustomizeCellMode = CustomizeCellMode.Always;
			this.smartGridTestData.Font = new Font("Arial", 9F, FontStyle.Regular);
			this.smartGridTestData.ForeColor = Color.White;
			this.smartGridTestData.FullRowSelect = true;
			this.smartGridTestData.HeaderFont = new Font("Arial", 10F, FontStyle.Regular);
			this.smartGridTestData.HeaderVistaStyle = true;
			this.smartGridTestData.Location = new Point(0, 0);
			this.smartGridTestData.Name = "smartGridTestData";
			this.smartGridTestData.RowHeight = 80;
			this.smartGridTestData.Rows.Add(new Row(80, new string[] { "", "PASS", "MPO", "A-1", "11/07/2014 11:09am" }));
			this.smartGridTestData.Rows.Add(new Row(80, new string[] { "", "Pass", "Cat5e", "A-2", "11/07/2014 11:09am" }));
			this.smartGridTestData.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.smartGridTestData.ScrollWidth = 30;
			this.smartGridTestData.SelectionVistaStyle = true;
			this.smartGridTestData.Size = new Size(274, 342);
			this.smartGridTestData.Styles.Add(this.styleHeaderCell);
			this.smartGridTestData.Styles.Add(this.styleRow);
			this.smartGridTestData.Styles.Add(this.styleSelectedRow);
			this.smartGridTestData.Styles.Add(this.stylePass);
			this.smartGridTestData.Styles.Add(this.styleFail);
			this.smartGridTestData.Styles.Add(this.styleSelectedPass);
			this.smartGridTestData.Styles.Add(this.styleSelectedFail);
			this.smartGridTestData.TabIndex = 1;
			this.smartGridTestData.Text = "smartGridTestData";
			this.smartGridTestData.VScrollBar = this.vScrollBarTestData;
			// 
			// columnCheck
			// 
			this.columnCheck.Alignment = Renvaren.Controls.SmartGrid.Alignment.TopLeft;
			this.columnCheck.AlternatingStyle = "styleRow";
			this.columnCheck.CellEdit = Renvaren.Controls.SmartGrid.CellEditType.CheckBox;
			this.columnCheck.EditMode = Renvaren.Controls.SmartGrid.EditMode.Auto;
			this.columnCheck.HeaderStyle = "styleHeaderCell";
			this.columnCheck.Name = "columnCheck";
			this.columnCheck.SelectionStyle = "styleSelectedRow";
			this.columnCheck.Style = "styleRow";
			this.columnCheck.Width = 0;
			// 
			// columnPassFail
			// 
			this.columnPassFail.Alignment = Renvaren.Controls.SmartGrid.Alignment.TopRight;
			this.columnPassFail.AlternatingStyle = "styleRow";
			this.columnPassFail.CustomizeCells = true;
			this.columnPassFail.HeaderStyle = "styleHeaderCell";
			this.columnPassFail.HeaderText = "P/F";
			this.columnPassFail.Name = "columnPassFail";
			this.columnPassFail.SelectionStyle = "styleSelectedRow";
			this.columnPassFail.Style = "styleRow";
			this.columnPassFail.Width = 40;
			// 
			// columnCategory
			// 
			this.columnCategory.Alignment = Renvaren.Controls.SmartGrid.Alignment.TopLeft;
			this.columnCategory.AlternatingStyle = "styleRow";
			this.columnCategory.CustomizeCells = true;
			this.columnCategory.HeaderStyle = "styleHeaderCell";
			this.columnCategory.HeaderText = "Cat";
			this.columnCategory.Name = "columnCategory";
			this.columnCategory.SelectionStyle = "styleSelectedRow";
			this.columnCategory.Style = "styleRow";
			this.columnCategory.Width = 35;
			// 
			// columnCableID
			// 
			this.columnCableID.Alignment = Renvaren.Controls.SmartGrid.Alignment.TopRight;
			this.columnCableID.AlternatingStyle = "styleRow";
			this.columnCableID.CustomizeCells = true;
			this.columnCableID.HeaderStyle = "styleHeaderCell";
			this.columnCableID.HeaderText = "Cable ID";
			this.columnCableID.Name = "columnCableID";
			this.columnCableID.SelectionStyle = "styleSelectedRow";
			this.columnCableID.Style = "styleRow";
			this.columnCableID.Width = 100;
			// 
			// columnDateTime
			// 
			this.columnDateTime.Alignment = Renvaren.Controls.SmartGrid.Alignment.TopRight;
			this.columnDateTime.AlternatingStyle = "styleRow";
			this.columnDateTime.CustomizeCells = true;
			this.columnDateTime.HeaderStyle = "styleHeaderCell";
			this.columnDateTime.HeaderText = "Time";
			this.columnDateTime.Name = "columnDateTime";
			this.columnDateTime.SelectionStyle = "styleSelectedRow";
			this.columnDateTime.Style = "styleRow";
			this.columnDateTime.Width = 80;
			// 
			// styleHeaderCell
			// 
			this.styleHeaderCell.BackColor = Color.Black;
			this.styleHeaderCell.CheckBoxBackColor = Color.Transparent;
			this.styleHeaderCell.CheckBoxForeColor = Color.White;
			this.styleHeaderCell.Font = new Font("Arial", 11F, FontStyle.Bold);
			this.styleHeaderCell.ForeColor = Color.Cyan;
			this.styleHeaderCell.Name = "styleHeaderCell";
			// 
			// styleRow
			// 
			this.styleRow.BackColor = Color.Black;
			this.styleRow.CheckBoxBackColor = Color.Transparent;
			this.styleRow.CheckBoxForeColor = Color.White;
			this.styleRow.Font = new Font("Arial", 8F, FontStyle.Regular);
			this.styleRow.Name = "styleRow";
			// 
			// styleSelectedRow
			// 
			this.styleSelectedRow.BackColor = Color.CornflowerBlue;
			this.styleSelectedRow.CheckBoxBackColor = Color.Transparent;
			this.styleSelectedRow.CheckBoxForeColor = Color.White;
			this.styleSelectedRow.Font = new Font("Arial", 8F, FontStyle.Regular);
			this.styleSelectedRow.Name = "styleSelectedRow";
			// 
			// stylePass
			// 
			this.stylePass.BackColor = Color.Black;
			this.stylePass.CheckBoxForeColor = Color.Transparent;
			this.stylePass.Font = new Font("Arial", 8F, FontStyle.Regular);
			this.stylePass.ForeColor = Color.LimeGreen;
			this.stylePass.Name = "stylePass";
			// 
			// styleFail
			// 
			this.styleFail.BackColor = Color.Black;
			this.styleFail.CheckBoxForeColor = Color.Transparent;
			this.styleFail.Font = new Font("Arial", 8F, FontStyle.Regular);
			this.styleFail.ForeColor = Color.Red;
			this.styleFail.Name = "styleFail";
			// 
			// styleSelectedPass
			// 
			this.styleSelectedPass.BackColor = Color.Green;
			this.styleSelectedPass.CheckBoxForeColor = Color.Transparent;
			this.styleSelectedPass.Font = new Font("Arial", 8F, FontStyle.Bold);
			this.styleSelectedPass.Name = "styleSelectedPass";
			// 
			// styleSelectedFail
			// 
			this.styleSelectedFail.BackColor = Color.Red;
			this.styleSelectedFail.CheckBoxForeColor = Color.Transparent;
			this.styleSelectedFail.Font = new Font("Arial", 8F, FontStyle.Bold);
			this.styleSelectedFail.Name = "styleSelectedFail";
			// 
			// vScrollBarTestData
			// 
			this.vScrollBarTestData.ArrowButtonsLayout = Renvaren.Controls.ScrollBar.ScrollBarArrowButtonsLayout.Hidden;
			this.vScrollBarTestData.BackColor = Color.Black;
			this.vScrollBarTestData.ForeColor = Color.FromArgb(0, 0, 0);
			this.vScrollBarTestData.LargeChange = 0;
			this.vScrollBarTestData.Location = new Point(244, 0);
			this.vScrollBarTestData.Maximum = 0;
			this.vScrollBarTestData.MinimumThumbHeight = 40;
			this.vScrollBarTestData.Name = "vScrollBarTestData";
			this.vScrollBarTestData.Size = new Size(30, 342);
			this.vScrollBarTestData.SmallChange = 0;
			this.vScrollBarTestData.TabIndex = 2;
			this.vScrollBarTestData.TabStop = false;
			this.vScrollBarTestData.Thumb = this.scrollBarThumbTestData;
			// 
			// scrollBarThumbTestData
			// 
			this.scrollBarThumbTestData.BorderColor = SystemColors.ControlDark;
			this.scrollBarThumbTestData.BorderStyle = ScrollBarBorderStyle.Solid;
			this.scrollBarThumbTestData.GradientColor = new Renvaren.Controls.ScrollBar.GradientColor(Color.Black, Color.DarkSlateGray, Color.DarkSlateGray, Color.Black, 50, 50, Renvaren.Controls.ScrollBar.FillDirection.Vertical);
			this.scrollBarThumbTestData.GripColor = Color.White;
			// 
			// contextMenuTestDataGrid
			// 
			this.contextMenuTestDataGrid.MenuItems.Add(this.menuItemRename);
			// 
			// menuItemRename
			// 
			this.menuItemRename.Text = "Rename";
			// 
			// uiElementPanelControl
			// 
			this.uiElementPanelControl.BackgroundGradient = new Renvaren.Drawing.GradientColor(Color.Black, Color.DarkSlateGray, Color.DarkSlateGray, Color.Black, 50, 50, Renvaren.Drawing.FillDirection.Vertical);
			this.uiElementPanelControl.Children.Add(this.uiGridPanelFooterButton);
			this.uiElementPanelControl.Location = new Point(0, 390);
			this.uiElementPanelControl.Name = "uiElementPanelControl";
			this.uiElementPanelControl.Size = new Size(272, 60);
			this.uiElementPanelControl.TabIndex = 2;
			// 
			// uiGridPanelFooterButton
			// 
			this.uiGridPanelFooterButton.Children.Add(this.uiButtonRight, 2, 0);
			this.uiGridPanelFooterButton.Children.Add(this.uiButtonMiddle, 1, 0);
			this.uiGridPanelFooterButton.Children.Add(this.uiButtonBack, 0, 0);
			this.uiGridPanelFooterButton.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
			this.uiGridPanelFooterButton.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
			this.uiGridPanelFooterButton.Columns.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
			this.uiGridPanelFooterButton.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
			this.uiGridPanelFooterButton.Name = "uiGridPanelFooterButton";
			this.uiGridPanelFooterButton.Rows.Add(new GridLinePosition(100D, GridLineValueType.Percentage, true));
			// 
			// uiButtonRight
			// 
			this.uiButtonRight.ImageTransparentColor = Color.Black;
			this.uiButtonRight.IsFocusable = false;
			this.uiButtonRight.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
			this.uiButtonRight.Name = "uiButtonRight";
			this.uiButtonRight.PressedBackground.BackColor = Color.Transparent;
			// 
			// uiButtonMiddle
			// 
			this.uiButtonMiddle.ImageTransparentColor = Color.Black;
			this.uiButtonMiddle.IsFocusable = false;
			this.uiButtonMiddle.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
			this.uiButtonMiddle.Name = "uiButtonMiddle";
			this.uiButtonMiddle.PressedBackground.BackColor = Color.Transparent;
			this.uiButtonMiddle.TabIndex = 1;
			// 
			// uiButtonBack
			// 
			this.uiButtonBack.ImageTransparentColor = Color.Black;
			this.uiButtonBack.IsFocusable = false;
			this.uiButtonBack.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
			this.uiButtonBack.Name = "uiButtonBack";
			this.uiButtonBack.PressedBackground.BackColor = Color.Transparent;
			this.uiButtonBack.TabIndex = 2;
			// 
			// btnLeft
			// 
			this.btnLeft.BackColor = Color.Gray;
			this.btnLeft.BorderColor = Color.Transparent;
			this.btnLeft.BorderCornerSize = 0;
			this.btnLeft.ButtonStyle = ImageButton.ButtonType.TextOnly;
			this.btnLeft.ForeColor = Color.FromArgb(128, 255, 255);
			this.btnLeft.Location = new Point(-1, 342);
			this.btnLeft.Name = "btnLeft";
			this.btnLeft.Size = new Size(45, 47);
			this.btnLeft.TabIndex = 3;
			this.btnLeft.Text = "<";
			// 
			// btnidx0
			// 
			this.btnidx0.BackColor = Color.Gray;
			this.btnidx0.BorderColor = Color.Transparent;
			this.btnidx0.BorderCornerSize = 0;
			this.btnidx0.ButtonStyle = ImageButton.ButtonType.TextOnly;
			this.btnidx0.ForeColor = Color.FromArgb(128, 255, 255);
			this.btnidx0.Location = new Point(45, 342);
			this.btnidx0.Name = "btnidx0";
			this.btnidx0.Size = new Size(45, 47);
			this.btnidx0.TabIndex = 4;
			this.btnidx0.Text = "imageButton2";
			// 
			// btnidx1
			// 
			this.btnidx1.BackColor = Color.Gray;
			this.btnidx1.BorderColor = Color.Transparent;
			this.btnidx1.BorderCornerSize = 0;
			this.btnidx1.ButtonStyle = ImageButton.ButtonType.TextOnly;
			this.btnidx1.ForeColor = Color.FromArgb(128, 255, 255);
			this.btnidx1.Location = new Point(91, 342);
			this.btnidx1.Name = "btnidx1";
			this.btnidx1.Size = new Size(45, 47);
			this.btnidx1.TabIndex = 5;
			this.btnidx1.Text = "imageButton3";
			// 
			// btnidx2
			// 
			this.btnidx2.BackColor = Color.Gray;
			this.btnidx2.BorderColor = Color.Transparent;
			this.btnidx2.BorderCornerSize = 0;
			this.btnidx2.ButtonStyle = ImageButton.ButtonType.TextOnly;
			this.btnidx2.ForeColor = Color.FromArgb(128, 255, 255);
			this.btnidx2.Location = new Point(137, 342);
			this.btnidx2.Name = "btnidx2";
			this.btnidx2.Size = new Size(45, 47);
			this.btnidx2.TabIndex = 6;
			this.btnidx2.Text = "imageButton4";
			// 
			// btnidx3
			// 
			this.btnidx3.BackColor = Color.Gray;
			this.btnidx3.BorderColor = Color.Transparent;
			this.btnidx3.BorderCornerSize = 0;
			this.btnidx3.ButtonStyle = ImageButton.ButtonType.TextOnly;
			this.btnidx3.ForeColor = Color.FromArgb(128, 255, 255);
			this.btnidx3.Location = new Point(183, 342);
			this.btnidx3.Name = "btnidx3";
			this.btnidx3.Size = new Size(45, 47);
			this.btnidx3.TabIndex = 7;
			this.btnidx3.Text = "imageButton5";
			// 
			// btnRight
			// 
			this.btnRight.BackColor = Color.Gray;
			this.btnRight.BorderColor = Color.Transparent;
			this.btnRight.BorderCornerSize = 0;
			this.btnRight.ButtonStyle = ImageButton.ButtonType.TextOnly;
			this.btnRight.ForeColor = Color.FromArgb(128, 255, 255);
			this.btnRight.Location = new Point(229, 342);
			this.btnRight.Name = "btnRight";
			this.btnRight.Size = new Size(45, 47);
			this.btnRight.TabIndex = 8;
			this.btnRight.Text = ">";
			// 
			// lblPleaseWait
			// 
			this.lblPleaseWait.BackColor = Color.FromArgb(64, 64, 64);
			this.lblPleaseWait.ForeColor = Color.White;
			this.lblPleaseWait.Location = new Point(13, 26);
			this.lblPleaseWait.Name = "lblPleaseWait";
			this.lblPleaseWait.Size = new Size(207, 36);
			this.lblPleaseWait.Text = "Please Wait";
			this.lblPleaseWait.TextAlign = ContentAlignment.TopCenter;
			this.lblPleaseWait.Visible = false;
			// 
			// pnlLoading
			// 
			this.pnlLoading.BackColor = Color.Silver;
			this.pnlLoading.Controls.Add(this.pnlSubPanelLoading);
			this.pnlLoading.Location = new Point(3, 156);
			this.pnlLoading.Name = "pnlLoading";
			this.pnlLoading.Size = new Size(266, 100);
			// 
			// pnlSubPanelLoading
			// 
			this.pnlSubPanelLoading.BackColor = Color.FromArgb(64, 64, 64);
			this.pnlSubPanelLoading.Controls.Add(this.lblPleaseWait);
			this.pnlSubPanelLoading.Location = new Point(13, 11);
			this.pnlSubPanelLoading.Name = "pnlSubPanelLoading";
			this.pnlSubPanelLoading.Size = new Size(240, 78);
			// 
			// TestDataMenuPagination
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = Color.Black;
			this.Controls.Add(this.pnlLoading);
			this.Controls.Add(this.vScrollBarTestData);
			this.Controls.Add(this.btnRight);
			this.Controls.Add(this.btnidx3);
			this.Controls.Add(this.btnidx2);
			this.Controls.Add(this.btnidx1);
			this.Controls.Add(this.btnidx0);
			this.Controls.Add(this.btnLeft);
			this.Controls.Add(this.uiElementPanelControl);
			this.Controls.Add(this.smartGridTestData);
			this.Name = "TestDataMenuPagination";
			this.Size = new Size(272, 450);
			this.uiElementPanelControl.ResumeElementLayout(false);
			this.pnlLoading.ResumeLayout(false);
			this.pnlSubPanelLoading.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion


		#region Abstract Below button behavior
		/// <summary>
		/// Defines the three footer buttons' behavior. Its state is static, so every instance of
		/// every subclass works on the single view and skin last passed in by initControls.
		/// Subclasses change mode by writing the view's private mIBelowButtonBehavior, which nested
		/// classes are allowed to reach.
		/// </summary>
		public abstract class ABaseBelowButtonBehavior
		{
			protected static TestDataMenuPagination mTestDataMenuPagination;
			protected static AbstractSkinTemplate mAbstractSkinTemplate;

			public abstract void ChangeButtonAppearance();
			public abstract void PerformBackButton();
			public abstract void PerformRightButton();
			public abstract void PerformMiddleButton();

			public static void SetTestDataMenuPagination(TestDataMenuPagination t)
			{
				mTestDataMenuPagination = t;

			}

			public static void SetAbstractSkinTemplate(AbstractSkinTemplate a)
			{
				mAbstractSkinTemplate = a;
			}
		}
		#endregion


		#region two child below button behavior
		/// <summary>
		/// Browse-mode footer: back leaves the screen, right enters delete mode, and middle opens
		/// the selected result.
		/// </summary>
		public class BelowButtonBehaviorManageShowDetails : ABaseBelowButtonBehavior
		{
            /// <summary>
            /// Static, so two result loads started from the middle button never run
            /// SelectCellFromGridView at the same time, even from separate instances.
            /// </summary>
            private static readonly object objlock = new Object();
            /// <summary>
            /// Shows the check column and installs the rename and delete behavior, whose
            /// ChangeButtonAppearance swaps in its own footer images.
            /// </summary>
            public override void PerformRightButton()
			{
				mTestDataMenuPagination.ColumnCheckResizeToggle(true);
				mTestDataMenuPagination.mIBelowButtonBehavior = new BelowButtonBehaviorRenameDelete();
				mTestDataMenuPagination.mIBelowButtonBehavior.ChangeButtonAppearance();
			}

			public override void PerformBackButton()
			{
				mAbstractActionController.ModelMediatorFacade.StateMachineController.BackPrevUIState();
			}


			/// <summary>
			/// Shows the loading message, then hands the load of the selected row to
			/// ThreadPoolHelper.StaticStartJoin. If the load reports failure, the loading panel is
			/// hidden again through ViewMethodAutoInvokeIfNeeded, because the code runs inside the
			/// pool delegate. The message box close is requested afterwards.
			/// </summary>
			public override void PerformMiddleButton()
			{

				//Show the please wait message box behavior with delay functionality
				mTestDataMenuPagination.mITestDataMenuMessageBox.ShowAndSetText(
					mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(
					(LanguageKey)(((int)LanguageKey.K_NEWAJ4_SPECIAL_BASE) + ((int)(LanguageOffsetForSpecial.N_WAIT_DISPLAY_LOADING_DATA)))));

					// If view result the following functions will be invoked to the controller:
					// SelectCellFromGridView(injected)-> setTestResult(From the controller setting certain views)
					Sigma.Model.Utilities.ThreadPoolHelper.StaticStartJoin(delegate()
								{
									bool success;

									lock (objlock)
									{
										Cell selectedCell =
											ABaseBelowButtonBehavior.mTestDataMenuPagination
												.getSmartGridSelectedCell();

										success = ABaseBelowButtonBehavior.mTestDataMenuPagination.mIDataListOps.SelectCellFromGridView(selectedCell);

										if (!success)
										{
											//Hide the message box as processing was unsuccessful
											DelegateVoidReturnVoidParam processMessageTimeout =
												delegate()
												{
													ABaseBelowButtonBehavior.mTestDataMenuPagination.mITestDataMenuMessageBox.Hide();
												};

											//Invoke
											mAbstractActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(
												processMessageTimeout);
										}
									}
								});

				mAbstractActionController.SigmaMessageBox.CloseAsync();
			}

			/// <summary>
			/// Undoes the delete mode's rename and delete images and clears any text on the middle
			/// and right buttons.
			/// </summary>
			public override void ChangeButtonAppearance()
			{
				mTestDataMenuPagination.LoadDefaultBottomButtonImages();
				((UIControl)mTestDataMenuPagination.uiButtonMiddle).Text = String.Empty;
				((UIControl)mTestDataMenuPagination.uiButtonRight).Text = String.Empty;

			}
		}

		/// <summary>
		/// Delete-mode footer: back returns to browse mode, right deletes every checked row, and
		/// middle renames the selected result.
		/// </summary>
		public class BelowButtonBehaviorRenameDelete : ABaseBelowButtonBehavior
		{
			/// <summary>
			/// After a yes answer, collects every grid row whose check entry contains "TRUE" in any
			/// case, such as "True" or "true". The list operations delete them by matching against
			/// the controller's cached data rows. Only a reported deletion triggers the full
			/// reload.
			/// </summary>
			public override void PerformRightButton()
			{
				mAbstractActionController.ModelMediatorFacade.LabelSettingData.FetchData();
				DialogResult dr = mAbstractActionController.SigmaMessageBox.ShowMessageBox(string.Empty,
					mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(
					(LanguageKey)(((int)LanguageKey.K_NEWAJ4_SPECIAL_BASE) + ((int)(LanguageOffsetForSpecial.DELETE_CHECKED_ITEMS_QUESTION)))),
					MessageBoxIcon.Question, MessageBoxButtons.YesNo);

				//If dailog result not OK or Yes, return
				if (!ViewUtilityCrossCut.IsDialogResultOkOrYes(dr))
				{
					return;
				}
				
				List<Row> rowsTobeDeleted = new List<Row>();

				String checkStatus;
				foreach (Row row in mTestDataMenuPagination.smartGridTestData.Rows)
				{
					if (row.StringData == null)
					{
						continue;
					}

					checkStatus = row.StringData[0];

					if ((checkStatus.ToUpper().IndexOf("TRUE")) != -1) 
					{
						rowsTobeDeleted.Add(row);
					}
				}

				// Delete data if there is anything selected and update the Test Data Grid with the new
				// amount of data.
				bool bsuccess =
					mTestDataMenuPagination.mIDataListOps.DeleteData(rowsTobeDeleted.ToArray(),
					mTestDataMenuPagination.iDataViewPaginationCtrl.GetCachedDataRows());
				if (bsuccess)
				{
					// Reload the paginator so the new amount of pages is calculated for the data menu
					// where data was deleted.
					mTestDataMenuPagination.ForceReloadListAndShowAgain();
				}
			}

			/// <summary>
			/// Takes the cable ID of the selected row; with none, nothing happens. The name typed
			/// on the keyboard is trimmed again with the database helper before the existence
			/// check, so the name that is checked is the name that is stored. An existing name
			/// shows a message and stops. Otherwise the result is renamed and the view reloaded.
			/// </summary>
			public override void PerformMiddleButton()
			{
				// Find the cachced one
				Cell cachedRowSelected =
					mTestDataMenuPagination.getSmartGridSelectedCell();

				SingleDataPreviewOnList singleDataPreviewOnList = 
					mTestDataMenuPagination.mIDataListOps.GetSinglePreviewDataFromCell(cachedRowSelected);

				String oldCableId = null;

				if (singleDataPreviewOnList != null)
				{
					oldCableId = StringHelper.SafeTrimmer(singleDataPreviewOnList.cableId);
				}

				if (!String.IsNullOrEmpty(oldCableId))
				{
					//Get the new cable ID from the user
					KeyboardInputOutputData keyboardInputOutputData =
						mAbstractActionController.ViewKeyboardInputBox.ShowMultilineKeyboard(String.Empty,
						String.Empty, false, KeyboardMode.Full, 40);

					String newCableId = keyboardInputOutputData.DataStringTrimmed;

					if (keyboardInputOutputData.IsDataAccepted && !(String.IsNullOrEmpty(newCableId)))
					{
						//Check if the label does not exist in the database.
						//Because the name of the result could be exactly as the name of the lbt it will be checked,
						//that this name doesn't already exist.
						//The Trimming is done by using the DbUtilities method for compatibility
						newCableId = Talrevio.APIs.DatabaseModule.DbUtilities.TrimCableLabel(newCableId);

						bool valueexist =
							mAbstractActionController.ModelMediatorFacade.Db.CheckIfLabelIdExist(newCableId);

						bool bsuccess = false;

						if (valueexist)
						{
							mAbstractActionController.SigmaMessageBox.
								ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.
								GetString((LanguageKey)(((int)LanguageKey.K_NEWAJ4_SPECIAL_BASE) +
								((int)(LanguageOffsetForSpecial.THIS_RESULT_NAME_ALREADY_EXIST)))));
						}
						else
						{
							bsuccess = true;
						}

						if(bsuccess)
						{
							mAbstractActionController.ModelMediatorFacade.Db.renameTestResult(
								oldCableId, newCableId);

							//Show the screen immediately after renaming the result
							mTestDataMenuPagination.ForceReloadListAndShowAgain();
						}
					}
				}
			}

			/// <summary>
			/// Hides the check column and returns to browse mode.
			/// </summary>
			public override void PerformBackButton()
			{
				mTestDataMenuPagination.ColumnCheckResizeToggle(false);
				mTestDataMenuPagination.mIBelowButtonBehavior = new BelowButtonBehaviorManageShowDetails();
				mTestDataMenuPagination.mIBelowButtonBehavior.ChangeButtonAppearance();
			}

			/// <summary>
			/// Only the middle and right images change. The back button keeps the image from the
			/// default set.
			/// </summary>
			public override void ChangeButtonAppearance()
			{
				((UILabel)mTestDataMenuPagination.uiButtonMiddle).Image =
					mAbstractSkinTemplate.GetImageFromFooterButtonImgList(
					AbstractSkinTemplate.FooterButtonImgIDX.Rename);

				((UILabel)mTestDataMenuPagination.uiButtonRight).Image =
					mAbstractSkinTemplate.GetImageFromFooterButtonImgList(
					AbstractSkinTemplate.FooterButtonImgIDX.Delete);
			}
		}
		#endregion

		/// <summary>
		/// Label list mode footer: all three images are removed and presses do nothing. In this
		/// mode rows are opened by tapping, in smartGridTestData_CellClick.
		/// </summary>
		public class DummyButtonBehaviorManageShowDetails : ABaseBelowButtonBehavior
		{
			public override void ChangeButtonAppearance()
			{
				((UILabel)mTestDataMenuPagination.uiButtonBack).Image = null;
				((UILabel)mTestDataMenuPagination.uiButtonMiddle).Image = null;
				((UILabel)mTestDataMenuPagination.uiButtonRight).Image = null;
			}

			public override void PerformBackButton()
			{
			}
			public override void PerformRightButton()
			{
			}
			public override void PerformMiddleButton()
			{
			}
		}

		/// <summary>
		/// Turns grid rows back into data. The shared methods read a row's display strings into a
		/// preview record and open the matching stored result. Subclasses decide how checked rows
		/// map to stored records for deletion. SetAbstractController and SetTestType must be called
		/// first, as SetupBeforeShow does.
		/// </summary>
		public abstract class AbstractDataListOps
		{

			/// <summary>
			/// Fallback test type for previews whose category text does not name a specific type.
			/// </summary>
			protected TestType mTestType;
			protected AbstractGenericActionController mAbstractActionCtrl;

			public abstract Int32[] GetIndexFromRows(Row[] rows, DataRow[] cachedDataRow);

			public abstract Boolean DeleteData(Row[] rows, DataRow[] cachedDataRow);

			public void SetAbstractController(AbstractGenericActionController a)
			{
				this.mAbstractActionCtrl = a;
			}

			public void SetTestType(TestType t)
			{
				this.mTestType = t;
			}

			/// <summary>
			/// Returns null for an unselected cell or a row without string data. Date/time is read
			/// from entry 4 with the configured display format and the invariant culture, and stays
			/// null when empty or unparsable. The cable ID comes from entry 3 and the result type
			/// from entry 1. The grade comes from entry 2, parsed ignoring case, with IP used when
			/// parsing fails.
			/// </summary>
			public SingleDataPreviewOnList GetSinglePreviewDataFromCell(Cell selectedCell)
			{
				if (selectedCell.Selected == false || selectedCell.Row.StringData == null)
				{
					return null;
				}

				DateTime? dateTime = null;
				String dateTimeStringFromDisplay =
					selectedCell.Row.StringData[4];
				dateTimeStringFromDisplay = StringHelper.SafeTrimmer(dateTimeStringFromDisplay);

				if (!String.IsNullOrEmpty(dateTimeStringFromDisplay))
				{
					try
					{
						CultureInfo provider = CultureInfo.InvariantCulture;

						String dateTimeStringFormat =
							mAbstractActionController.ModelMediatorFacade.SigmaDateTime.GetDateTimeStringFormat(
							mAbstractActionController.ModelMediatorFacade.ManagedSystemSetting.FetchData().DateTimeFormat,
							true);

						dateTime =
							DateTime.ParseExact(dateTimeStringFromDisplay,
							dateTimeStringFormat, provider, DateTimeStyles.None);
					}
					catch 
					{
						dateTime = null;
					}
				}

				String cableId =
						selectedCell.Row.StringData[3];

				cableId =
					StringHelper.SafeTrimmer(cableId);
				String cableIdToReturn =
					cableId;

				String resulTypeString =
						selectedCell.Row.StringData[1];

				resulTypeString =
					StringHelper.SafeTrimmer(resulTypeString);
				ResultType resultType =
					GlobalDictionaries.DataMenuDisplayResultTypeFromString(resulTypeString); //convert from string to enum

				String testLimitGradeString =
						selectedCell.Row.StringData[2];

				testLimitGradeString =
					StringHelper.SafeTrimmer(testLimitGradeString);
				// The category text also picks the test type, compared exactly: "PM" gives power
				// meter, "IP" gives inspection probe and "MPO" gives MPO. Anything else, such as
				// "Cat5e", keeps mTestType.
				resulTypeString = testLimitGradeString;

				TestLimitGrade testLimitGrade;
				try
				{
					testLimitGrade =
						(TestLimitGrade) Enum.Parse(typeof (TestLimitGrade), testLimitGradeString, true);
				}
				catch
				{
					testLimitGrade = TestLimitGrade.IP;
				}

				TestType testTypeToReturn = this.mTestType;
				switch (resulTypeString) //Data is stored in display as PM,IP,MPO,C4,Copper and SM.
				{
					case "PM":
						testTypeToReturn = TestType.POWER_METER;
						break;

					case "IP":
						testTypeToReturn = TestType.INSPECTION_PROBE;
						break;

					case "MPO":
						testTypeToReturn = TestType.MPO;
						break;
				}

				return new SingleDataPreviewOnList()
				{
					cableId = cableIdToReturn,
					dateTime = dateTime,
					passfailtype = resultType,
					testType = testTypeToReturn,
					testLimitGrade = testLimitGrade
				};

			}

			/// <summary>
			/// Opens the selected row's stored result. It sets the test view's type, checks that
			/// the unit may switch to it, switches the display group, loads the result from the
			/// database and hands it to the matching view. Communication stays paused for the whole
			/// call and resumes in the finally block, including on early returns and the thrown
			/// exception. A null or unselected cell counts as success with nothing opened.
			/// </summary>
			public Boolean SelectCellFromGridView(Cell selectedCell)
			{
				Boolean success;
						
				try
				{
					mAbstractActionController.ModelMediatorFacade.ComplexCloudController.CommInterface.PauseComm();

					success = true;


					if ((selectedCell != null) && selectedCell.Selected)
					{
						SingleDataPreviewOnList singleDataPreviewOnList =
							this.GetSinglePreviewDataFromCell(selectedCell);

						SigmaTestResult sigmaTestResult = null;

						IDisplaySwitcher displaySwitcher;
						Boolean bisSwitchSuccessfull;

						displaySwitcher =
							mAbstractActionController.InterfaceSwitchingManager.DisplaySwitcher;

						// Set before the switch check, so the type changes even when the switch is
						// refused.
						mAbstractActionCtrl.ModelMediatorFacade.TestViewMind.TestType =
							singleDataPreviewOnList.testType;

						DebuggerFactory.DefaultDebugger.WriteLine(
							"In SelectCellFromGridView:" + singleDataPreviewOnList.testType.ToString());

						//Check settings to allow the switch to the view result
						bisSwitchSuccessfull =
							displaySwitcher.CanSwitchBasedFromUnitInfoBootupType(
							mAbstractActionController.ModelMediatorFacade.UnitInfo.UnitTypeOnBootUp,
							singleDataPreviewOnList.testType);

						if (!bisSwitchSuccessfull)
						{
							// A refused switch shows the not-available text followed by the cable
							// ID and reports failure.
							mAbstractActionController.SigmaMessageBox.ShowModalMode(
								mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(
								(LanguageKey)(((int)LanguageKey.K_NEWAJ4_SPECIAL_BASE) + ((int)(LanguageOffsetForSpecial.THIS_OPTION_IS_NOT_AVAILABLE_WHEN)))) +
								StringHelper.SafeTrimmer(singleDataPreviewOnList.cableId));


							// Prevent this box from timing out prematurely.
							mAbstractActionController.SigmaMessageBox.CloseAsync(2000);

							return false;

						}

						TestType testType =
							singleDataPreviewOnList.testType;

						switch (testType)
						{
							// Copper results also refresh the copper rules and the locator peak
							// from the loaded data, before the shared display step below.
							case TestType.COPPER: //Copper

								displaySwitcher.Switch(TestTypeGroup.COPPER, testType);

                                sigmaTestResult =
                                    mAbstractActionCtrl.ModelMediatorFacade.Db.getCopperResults(
                                    singleDataPreviewOnList);

                                if (sigmaTestResult != null)
								{
									SigmaTestResultUtilityCopper.UpdateCopperRulesFromData(
										sigmaTestResult);

									mAbstractActionController.ModelMediatorFacade.LocatorViewMind.LocatorPeakFromData(sigmaTestResult);
								}

								break;

							// Single-mode and multimode fiber both use the fiber group and the
							// fiber result loader.
							case TestType.FIBER_SM: //Fiber TDR
							case TestType.FIBER_MM:
								displaySwitcher.Switch(TestTypeGroup.FIBER, testType);

								sigmaTestResult =
                                    mAbstractActionCtrl.ModelMediatorFacade.Db.getFiberResult(
                                    singleDataPreviewOnList);

								break;

							case TestType.MPO: //Fiber MPO

								displaySwitcher.Switch(TestTypeGroup.MPO, testType);

								sigmaTestResult =
                                    mAbstractActionCtrl.ModelMediatorFacade.Db.getMPOResult(
                                    singleDataPreviewOnList);
								break;

							// Uses the fiber result loader, sets the result directly on the
							// autotest-to-GUI strategy and moves to the loss result state. It
							// returns before the shared step and the not-found handling, so it
							// reports success whatever was loaded.
							case TestType.POWER_METER: //Power Meter
								displaySwitcher.Switch(TestTypeGroup.POWER_METER, testType);
								sigmaTestResult =
                                    mAbstractActionCtrl.ModelMediatorFacade.Db.getFiberResult(
                                    singleDataPreviewOnList);

								mAbstractActionCtrl.StrategyAutotestDataToGuiManager.SetTestResult(
                                    TestResultContainerOriginE.Data, sigmaTestResult, true);

								//Segregate from the abstract command, go to this state order not set by user option
								mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(
									UIStates.Autotest_FiberPowerMeterLossResult);

								return success; // exit, the other part of this method is copper specific

							// The state returned by the inspection operations chooses between the
							// read-test-data and read-freeze-data screens. This branch also
							// returns before the shared step.
							case TestType.INSPECTION_PROBE: //Inspection Probe

								displaySwitcher.Switch(TestTypeGroup.INSPECTION_PROBE, testType);

								sigmaTestResult =
									mAbstractActionCtrl.ModelMediatorFacade.Db.getInspectionResult(
										singleDataPreviewOnList);

								InspectionProbeStateE state =
									mAbstractActionController.ModelMediatorFacade.InspectionProbeOps.setTestResult(sigmaTestResult);

								if (state == InspectionProbeStateE.TestData)
								{
									mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(
											UIStates.Tools_Fiber_Inspection_Probe_Read_Test_Data);
								}
								else
								{
									mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(
											UIStates.Tools_Fiber_Inspection_Probe_Read_Freeze_Data);
								}

								return success; // exit, the other part of this method is copper specific
							default:
								throw new Exception();
						}

						// Shared step for copper, fiber and MPO. The result is placed in the test
						// results container under the data origin, and the autotest data display
						// is told to show it with the from-data-view strategy.
						if (sigmaTestResult != null)
						{
							// Place selected data where the view autotest component can get it from.
							this.mAbstractActionCtrl.ModelMediatorFacade.TestResultsContainer.SetTestResult(
                                TestResultContainerOriginE.Data, sigmaTestResult);

							AutoTestUiMindData container = AutoTestUiMindData.GetContainer();

							container.strategy = AutotestMenuStrategyE.FromDataView;

							ABaseAutoTestDataDisplay guiUpdtIf =
								this.mAbstractActionCtrl.AutoTestDataDisplayOps;

							guiUpdtIf.ChangeBehaviorAndPrepareViewAndProcessTestResult(container, true);

							success = true;
						}
						else
						{
							//Label used for result not found

							mAbstractActionController.SigmaMessageBox.ShowModalMode(
								mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(
								(LanguageKey)(((int)LanguageKey.K_NEWAJ4_SPECIAL_BASE) + ((int)(LanguageOffsetForSpecial.NO_DATA_FOUND)))));

							//Update the current row change status to untested(Because result was deleted)
							this.mAbstractActionCtrl.ModelMediatorFacade.LabelManagerController.FileBasedLabelList.UpdateStatus(
								this.mAbstractActionCtrl.ModelMediatorFacade.LabelManagerController.GetCurrentTrimmedLabel(), LbtAttribFlagE.Untested, TestLimitGrade.IP, TestType.COPPER);
							
							mAbstractActionController.DataViewList.RefreshCurrentRowChangeStatus();

							// Reporting failure lets the callers close or hide their wait message:
							// the cell-tap handler uses a delayed close and the browse middle
							// button hides the panel.
							success = false;
						}
					}
					else //In case nothing is selected, just refresh the page. User will be taken back to main menu on exit
					{
						success = true;
					}
				}
				finally
				{
					mAbstractActionController.ModelMediatorFacade.ComplexCloudController.CommInterface.ResumeComm();
				}


				return success;
			}
		}

		/// <summary>
		/// Browse-mode list operations: they map checked rows to autotest record IDs and delete
		/// those records.
		/// </summary>
		public class DataListOps : AbstractDataListOps
		{
			/// <summary>
			/// For each row, finds the first cached data row whose overall result byte equals the
			/// row's display result type and whose cable label exactly equals the row's cable ID
			/// text, and collects that autotest ID. Rows without a match add nothing. For example,
			/// three checked rows where one has no cached match yield two IDs.
			/// </summary>
			public override Int32[] GetIndexFromRows(Row[] rows, DataRow[] cachedDataRow)
			{

				List<Int32> autotestid = new List<Int32>();

				foreach(Row row in rows)
				{
					//Index of row
					String cableIdFromDisplay =
						Convert.ToString(row.StringData[3]);


					String resulTypeString =
						row.StringData[1];

					ResultType resultTypeFromDisplay =
						GlobalDictionaries.DataMenuDisplayResultTypeFromString(resulTypeString);//convert from string to enum
					Byte resulTypeByteStringFromDisplay =
						(Byte)resultTypeFromDisplay;

					foreach (DataRow cachedRow in cachedDataRow)
					{
						Byte resultTypeFromCache =
								(Byte)cachedRow["Overall_Result_E"];

						if (resultTypeFromCache == resulTypeByteStringFromDisplay)
						{
							String cableIdCache =
								(String)cachedRow["Cable_Label"];

							if (cableIdCache == cableIdFromDisplay)
							{
								Object autotesIdObject =
									cachedRow["Autotest_ID_AutoInc"];

								autotestid.Add(Convert.ToInt32(autotesIdObject));

								break;
							}
						}
					}


				}

				return autotestid.ToArray();
			}

			/// <summary>
			/// Deletes only when at least one ID was found, and then returns true. With no matches
			/// nothing is removed and false is returned, which skips the reload in the delete
			/// button.
			/// </summary>
			public override Boolean DeleteData(Row[] rows, DataRow[] cachedDataRow)
			{
				Int32[] autotestid =
					this.GetIndexFromRows(rows, cachedDataRow);

				if (autotestid.Length != 0)
				{
					mAbstractActionCtrl.ModelMediatorFacade.Db.removeTestResults(autotestid);
					return true;
				}
				return false;
			}
		}
		/// <summary>
		/// List operations for label autotest mode. Both row-mapping and deletion throw; that
		/// mode's footer behavior does nothing, so neither is reached from its buttons.
		/// </summary>
		public class AutoTestLbtListOps : AbstractDataListOps
		{
			public override Int32[] GetIndexFromRows(Row[] rows, DataRow[] cachedDataRow)
			{
				throw new Exception("The method or operation is not implemented.");
			}

			public override Boolean DeleteData(Row[] rows, DataRow[] cachedDataRow)
			{
				throw new Exception("The method or operation is not implemented.");
			}
		}
	}
}
