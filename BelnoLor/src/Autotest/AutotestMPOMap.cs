/*
 * Shows an MPO autotest's connection-map result in one of two modes, toggled by a footer button: a
 * 12-row Local (Rx) / Remote (Tx) channel table, or a rendered fiber-map image. The constructor
 * builds the designer layout, applies theme styling, registers this view's save button and header
 * elements with the shared autotest saving component, and wires the footer clicks. SetupBeforeShow
 * reads the current result, fills each row's channel numbers and colours, and renders the map
 * image at the image element's size. ChangeFontAndDisplayText supplies the localized titles.
 * IsTable is the only view-mode state, and changeBehavior applies it to the labels, the image and
 * the toggle button's icon.
 */
using System;
using System.Drawing;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using BelnoLor.Common;
using BelnoLor.Skins;
using ZALRONEX.MPO;
using LanguageKey = Sigma.Model.Localization.LanguageKey;

namespace BelnoLor.Autotest
{
    public partial class AutotestMPOMap : CommonView, IViewCommonSetupBeforeShow, IChangeThemeDynamic
    {
        /// <summary>
        /// Identifies this view to the shared saving component. It is set as the container's Origin
        /// and passed again to AutotestCommonSaving.SetupBeforeShow, so both uses must stay the
        /// same value.
        /// </summary>
        private const SaveFromE SAVEFROME = SaveFromE.AUTOTEST_MPOMAP; //for SaveConfirm

        /// <summary>
        /// True shows the channel table and false shows the fiber-map image. It starts true to
        /// match the designer, where the labels are visible and uiImageMPOMap is hidden.
        /// SetupBeforeShow never resets it, so the last mode chosen is kept when the view is shown
        /// again.
        /// </summary>
        private bool IsTable = true;

        /// <summary>
        /// The call order is required. initThemesLocal reads autoTestHeaderPanelCommon and the
        /// footer buttons, which exist only after InitializeComponent, and initEvents attaches
        /// handlers to those same buttons.
        /// </summary>
        public AutotestMPOMap()
    	{	
    		InitializeComponent();	
      	    initThemesLocal();
            initEvents();
    	}

        public void initThemesLocal()
        {
            // From here on the header panel is reached through its interface, so this assignment
            // must come before anything below reads its labels or image.
            mIAutotestHeaderPanelCommon = autoTestHeaderPanelCommon;
            mIAutotestHeaderPanelCommon.InitThemes(ThemeManager);

			ThemeManager.applyUIElementControlTheme(uiElementPanelControl);

           	ThemeManager.applyUIImageTheme(uiImageMPOMap);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonTableChart);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonSave);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonBack);

            ThemeManager.applyUILabelRegularTheme(uiLabelConnectionMapType);
            ThemeManager.applyUILabelRegularTheme(uiLabelConnectionMapTypeTitle);
            ThemeManager.applyUILabelRegularTheme(uiLabelLocalRxChannel);
             ThemeManager.applyUILabelRegularTheme(uiLabelRemoteTxChannel);

            ThemeManager.applyUILabelRegularTheme(uiLabelTx1);
            ThemeManager.applyUILabelRegularTheme(uiLabelTx2);
            ThemeManager.applyUILabelRegularTheme(uiLabelTx3);
            ThemeManager.applyUILabelRegularTheme(uiLabelTx4);
            ThemeManager.applyUILabelRegularTheme(uiLabelTx5);
            ThemeManager.applyUILabelRegularTheme(uiLabelTx6);
            ThemeManager.applyUILabelRegularTheme(uiLabelTx7);
            ThemeManager.applyUILabelRegularTheme(uiLabelTx8);
            ThemeManager.applyUILabelRegularTheme(uiLabelTx9);
            ThemeManager.applyUILabelRegularTheme(uiLabelTx10);
            ThemeManager.applyUILabelRegularTheme(uiLabelTx11);
            ThemeManager.applyUILabelRegularTheme(uiLabelTx12);

            ThemeManager.applyUILabelRegularTheme(uiLabelRx1);
            ThemeManager.applyUILabelRegularTheme(uiLabelRx2);
            ThemeManager.applyUILabelRegularTheme(uiLabelRx3);
            ThemeManager.applyUILabelRegularTheme(uiLabelRx4);
            ThemeManager.applyUILabelRegularTheme(uiLabelRx5);
            ThemeManager.applyUILabelRegularTheme(uiLabelRx6);
            ThemeManager.applyUILabelRegularTheme(uiLabelRx7);
            ThemeManager.applyUILabelRegularTheme(uiLabelRx8);
            ThemeManager.applyUILabelRegularTheme(uiLabelRx9);
            ThemeManager.applyUILabelRegularTheme(uiLabelRx10);
            ThemeManager.applyUILabelRegularTheme(uiLabelRx11);
            ThemeManager.applyUILabelRegularTheme(uiLabelRx12);

            // The toggle button starts with the FiberMap icon, the same icon changeBehavior sets
            // while IsTable is true.
            uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(Skins.AbstractSkinTemplate.FooterButtonImgIDX.Back);
            uiButtonTableChart.Image = ThemeManager.GetImageFromFooterButtonImgList(Skins.AbstractSkinTemplate.FooterButtonImgIDX.FiberMap);

            // Gives the container returned by GetContainer this view's Save button and the header
            // panel's current label, limit label, header panel and pass/fail image. The container
            // is then subscribed to AutotestCommonSaving, so the shared saving component holds
            // references to these elements.
            AutotestSaveDataUi autotestSaveData = AutotestSaveDataUi.GetContainer();
            autotestSaveData.Origin = SAVEFROME;
            autotestSaveData.UiButtonSave = uiButtonSave;
            autotestSaveData.UiCurrentLabel = mIAutotestHeaderPanelCommon.UiLabelCurrentLabel;
            autotestSaveData.UiLabelLimit = mIAutotestHeaderPanelCommon.UiLabelLimit;
            autotestSaveData.UiPanelHeader = mIAutotestHeaderPanelCommon.UiPanelHeader;
            autotestSaveData.UiImagePassFail = mIAutotestHeaderPanelCommon.UiImagePassFail;

            mAbstractActionController.AutotestCommonSaving.Subscribe(autotestSaveData);
        }


        public void initEvents()
        {
            uiButtonBack.Click += new UIMouseEventHandler(uiButtonBack_Click);
            uiButtonSave.Click += new UIMouseEventHandler(uiButtonSave_Click);
            uiButtonTableChart.Click += new UIMouseEventHandler(uiButtonTableChart_Click);
        }

		private void uiButtonSave_Click(object sender, UIMouseEventArgs e)
        {
            // Saving is left entirely to the shared component set up in initThemesLocal; this
            // handler passes no result data of its own.
            mAbstractActionController.AutotestCommonSaving.PerformSaveResult();
        }   

        private void uiButtonTableChart_Click(object sender, UIMouseEventArgs e)
        {
            // Flips between table and map mode and at once reapplies visibility and the button
            // icon.
            IsTable = !IsTable;
            changeBehavior();
        }        

		#region UpDownArrows
        private void uiScrollBarDetailOptionView_ScrollPositionChanged(object sender, UIScrollPositionChangedEvent e)
        {
            mAbstractActionController.MasterView_ForceRefresh();
        }
        #endregion	
        		
        #region BackButton
		private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            // Returns to the previous UI state through the state machine; nothing on this view is
            // saved or cleared first.
            mIStateMachineController.BackPrevUIState();
        }
        #endregion

        #region changeBehavior
        /// <summary>
        /// Applies IsTable to all 24 channel cells and gives the map image the opposite value, so
        /// exactly one of the table rows or the image is visible. The Connection Map title, the map
        /// type and the two column titles are not touched and stay visible in both modes.
        /// </summary>
        public void changeBehavior()
        {
            uiLabelRx1.Visible = IsTable;
            uiLabelRx2.Visible = IsTable;
            uiLabelRx3.Visible = IsTable;
            uiLabelRx4.Visible = IsTable;
            uiLabelRx5.Visible = IsTable;
            uiLabelRx6.Visible = IsTable;
            uiLabelRx7.Visible = IsTable;
            uiLabelRx8.Visible = IsTable;
            uiLabelRx9.Visible = IsTable;
            uiLabelRx10.Visible = IsTable;
            uiLabelRx11.Visible = IsTable;
            uiLabelRx12.Visible = IsTable;

            uiLabelTx1.Visible = IsTable;
            uiLabelTx2.Visible = IsTable;
            uiLabelTx3.Visible = IsTable;
            uiLabelTx4.Visible = IsTable;
            uiLabelTx5.Visible = IsTable;
            uiLabelTx6.Visible = IsTable;
            uiLabelTx7.Visible = IsTable;
            uiLabelTx8.Visible = IsTable;
            uiLabelTx9.Visible = IsTable;
            uiLabelTx10.Visible = IsTable;
            uiLabelTx11.Visible = IsTable;
            uiLabelTx12.Visible = IsTable;

            uiImageMPOMap.Visible = !IsTable;
            
            // The button's current image is disposed before a new one is fetched and assigned. The
            // null check covers a button that has no image yet.
            if (uiButtonTableChart.Image != null)
            {
                uiButtonTableChart.Image.Dispose();
            }

            // The icon is FiberMap while the table is visible and MPOGrid while the map image is
            // visible.
            if (IsTable)
            {
                uiButtonTableChart.Image = ThemeManager.GetImageFromFooterButtonImgList(Skins.AbstractSkinTemplate.FooterButtonImgIDX.FiberMap);
            }
            else
            {
                uiButtonTableChart.Image = ThemeManager.GetImageFromFooterButtonImgList(Skins.AbstractSkinTemplate.FooterButtonImgIDX.MPOGrid);
            }
        }
        #endregion changeBehavior

        #region setupBeforeShow
        /// <summary>
        /// Colours one table row. A channel under test is red when its result is FAIL and lime
        /// green for any other result; a channel not under test is yellow whatever its result. The
        /// Rx label then copies the Tx label's colour, so both cells of a row always match.
        /// </summary>
        private void parseMPOColorText(UILabel label_tx, UILabel label_rx, ResultType result, bool selected)
        {
            if (selected == true)
            {
                if (result == ResultType.FAIL)
                {
                    label_tx.ForeColor = Color.Red;
                }
                else
                {
                    label_tx.ForeColor = Color.LimeGreen;
                }
            }
            else
            {
                label_tx.ForeColor = Color.Yellow;
            }
            label_rx.ForeColor = label_tx.ForeColor;
        }

        /// <summary>
        /// Turns a zero-based remote channel index into the one-based number shown in the Tx
        /// column, and gives "-" for values of 12 or more. For example, 0 gives "1", 11 gives "12"
        /// and 12 gives "-".
        /// </summary>
        private string parseMPOChannel(short channel) 
        {
            if (channelNoConnection(channel) == false)
            {
                return "-";
            }
            return String.Format("{0}", (channel + 1));
        }

        /// <summary>
        /// Returns true for any value below 12, the case in which both callers print a channel
        /// number. Because short is signed, negative values also return true; for example,
        /// parseMPOChannel turns -1 into "0".
        /// </summary>
        private bool channelNoConnection(short channel)
        {
            return (channel < 12);
        }

        /// <summary>
        /// Called before the view is shown; it fills every row from the current test result and
        /// then renders the map image. ConnectionMap and connectMapResult are read at indices 0 to
        /// 11, so each must hold at least 12 entries.
        /// </summary>
        public void SetupBeforeShow()
    	{
            Sigma.Model.Data.ManagedTestSetting managedTestSetting = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting;
            managedTestSetting.FetchData();

            MPOTestResultManaged mpoTestResultFullManaged = mAbstractActionController.StrategyAutotestDataToGuiManager.IStrategyAutotestDataToGui.GetSigmaTestResult().mpoTestResultFullManaged;

            //access data from the current showing result, then refresh the gui.
            uiLabelConnectionMapType.Text = mpoTestResultFullManaged.ConnectionMethod.ToString();

           	// Each Rx cell shows its own fixed row number when that row's ConnectionMap entry is
           	// below 12, and "-" otherwise. For example, ConnectionMap[2] = 5 gives "3" in Rx3 and
           	// "6" in Tx3, while ConnectionMap[2] = 12 gives "-" in both cells.
           	uiLabelRx1.Text = channelNoConnection(mpoTestResultFullManaged.ConnectionMap[0]) ? "1" : "-";
            uiLabelRx2.Text = channelNoConnection(mpoTestResultFullManaged.ConnectionMap[1]) ? "2" : "-";
            uiLabelRx3.Text = channelNoConnection(mpoTestResultFullManaged.ConnectionMap[2]) ? "3" : "-";
            uiLabelRx4.Text = channelNoConnection(mpoTestResultFullManaged.ConnectionMap[3]) ? "4" : "-";
            uiLabelRx5.Text = channelNoConnection(mpoTestResultFullManaged.ConnectionMap[4]) ? "5" : "-";
            uiLabelRx6.Text = channelNoConnection(mpoTestResultFullManaged.ConnectionMap[5]) ? "6" : "-";
            uiLabelRx7.Text = channelNoConnection(mpoTestResultFullManaged.ConnectionMap[6]) ? "7" : "-";
            uiLabelRx8.Text = channelNoConnection(mpoTestResultFullManaged.ConnectionMap[7]) ? "8" : "-";
            uiLabelRx9.Text = channelNoConnection(mpoTestResultFullManaged.ConnectionMap[8]) ? "9" : "-";
            uiLabelRx10.Text = channelNoConnection(mpoTestResultFullManaged.ConnectionMap[9]) ? "10" : "-";
            uiLabelRx11.Text = channelNoConnection(mpoTestResultFullManaged.ConnectionMap[10]) ? "11" : "-";
            uiLabelRx12.Text = channelNoConnection(mpoTestResultFullManaged.ConnectionMap[11]) ? "12" : "-";

            uiLabelTx1.Text = parseMPOChannel(mpoTestResultFullManaged.ConnectionMap[0]);
            uiLabelTx2.Text = parseMPOChannel(mpoTestResultFullManaged.ConnectionMap[1]);
            uiLabelTx3.Text = parseMPOChannel(mpoTestResultFullManaged.ConnectionMap[2]);
            uiLabelTx4.Text = parseMPOChannel(mpoTestResultFullManaged.ConnectionMap[3]);
            uiLabelTx5.Text = parseMPOChannel(mpoTestResultFullManaged.ConnectionMap[4]);
            uiLabelTx6.Text = parseMPOChannel(mpoTestResultFullManaged.ConnectionMap[5]);
            uiLabelTx7.Text = parseMPOChannel(mpoTestResultFullManaged.ConnectionMap[6]);
            uiLabelTx8.Text = parseMPOChannel(mpoTestResultFullManaged.ConnectionMap[7]);
            uiLabelTx9.Text = parseMPOChannel(mpoTestResultFullManaged.ConnectionMap[8]);
            uiLabelTx10.Text = parseMPOChannel(mpoTestResultFullManaged.ConnectionMap[9]);
            uiLabelTx11.Text = parseMPOChannel(mpoTestResultFullManaged.ConnectionMap[10]);
            uiLabelTx12.Text = parseMPOChannel(mpoTestResultFullManaged.ConnectionMap[11]);

            // Row i uses connectMapResult[i] and checks whether flag TX(i+1) is set in the
            // ChannelsUnderTest bitmask. The equality test requires every bit of that flag to be
            // set, not just some overlap.
            parseMPOColorText(uiLabelTx1, uiLabelRx1, mpoTestResultFullManaged.connectMapResult[0],
                              ((mpoTestResultFullManaged.mpo_test_settings.ChannelsUnderTest & MPOChannel.TX1) == MPOChannel.TX1));
            parseMPOColorText(uiLabelTx2, uiLabelRx2, mpoTestResultFullManaged.connectMapResult[1],
                              ((mpoTestResultFullManaged.mpo_test_settings.ChannelsUnderTest & MPOChannel.TX2) == MPOChannel.TX2));
            parseMPOColorText(uiLabelTx3, uiLabelRx3, mpoTestResultFullManaged.connectMapResult[2],
                              ((mpoTestResultFullManaged.mpo_test_settings.ChannelsUnderTest & MPOChannel.TX3) == MPOChannel.TX3));
            parseMPOColorText(uiLabelTx4, uiLabelRx4, mpoTestResultFullManaged.connectMapResult[3],
                              ((mpoTestResultFullManaged.mpo_test_settings.ChannelsUnderTest & MPOChannel.TX4) == MPOChannel.TX4));
            parseMPOColorText(uiLabelTx5, uiLabelRx5, mpoTestResultFullManaged.connectMapResult[4],
                              ((mpoTestResultFullManaged.mpo_test_settings.ChannelsUnderTest & MPOChannel.TX5) == MPOChannel.TX5));
            parseMPOColorText(uiLabelTx6, uiLabelRx6, mpoTestResultFullManaged.connectMapResult[5],
                              ((mpoTestResultFullManaged.mpo_test_settings.ChannelsUnderTest & MPOChannel.TX6) == MPOChannel.TX6));
            parseMPOColorText(uiLabelTx7, uiLabelRx7, mpoTestResultFullManaged.connectMapResult[6],
                              ((mpoTestResultFullManaged.mpo_test_settings.ChannelsUnderTest & MPOChannel.TX7) == MPOChannel.TX7));
            parseMPOColorText(uiLabelTx8, uiLabelRx8, mpoTestResultFullManaged.connectMapResult[7],
                              ((mpoTestResultFullManaged.mpo_test_settings.ChannelsUnderTest & MPOChannel.TX8) == MPOChannel.TX8));
            parseMPOColorText(uiLabelTx9, uiLabelRx9, mpoTestResultFullManaged.connectMapResult[8],
                              ((mpoTestResultFullManaged.mpo_test_settings.ChannelsUnderTest & MPOChannel.TX9) == MPOChannel.TX9));
            parseMPOColorText(uiLabelTx10, uiLabelRx10, mpoTestResultFullManaged.connectMapResult[9],
                              ((mpoTestResultFullManaged.mpo_test_settings.ChannelsUnderTest & MPOChannel.TX10) == MPOChannel.TX10));
            parseMPOColorText(uiLabelTx11, uiLabelRx11, mpoTestResultFullManaged.connectMapResult[10],
                              ((mpoTestResultFullManaged.mpo_test_settings.ChannelsUnderTest & MPOChannel.TX11) == MPOChannel.TX11));
            parseMPOColorText(uiLabelTx12, uiLabelRx12, mpoTestResultFullManaged.connectMapResult[11],
                              ((mpoTestResultFullManaged.mpo_test_settings.ChannelsUnderTest & MPOChannel.TX12) == MPOChannel.TX12));
            
            // Renders the map from the connection map, the reference map and the
            // channels-under-test mask at the current size of uiImageMPOMap. The image is built on
            // every show, even while the view is in table mode.
            Image image = mAbstractActionController.ModelMediatorFacade.MPOOps.getMPOFiberMap(
                                   mpoTestResultFullManaged.ConnectionMap,
                                   mpoTestResultFullManaged.ReferenceMap,
                                   mpoTestResultFullManaged.mpo_test_settings.ChannelsUnderTest,
                                   uiImageMPOMap.Size);

            uiImageMPOMap.Image = image;

            // Runs after the display has been filled, letting the shared saving component prepare
            // for this view's origin.
            mAbstractActionController.AutotestCommonSaving.SetupBeforeShow(SAVEFROME);
    	}
        #endregion setupBeforeShow

        #region ChangeFontAndDisplayText

        /// <summary>
        /// Gives the Connection Map title and both column titles a bold 9-point highlight style,
        /// and replaces their designer English text with localized strings. The channel cells keep
        /// the regular style set in initThemesLocal.
        /// </summary>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            ThemeManager.applyUiLabelTheme(uiLabelRemoteTxChannel, FontTypeSizeE.Pt9Bold, ThemeColorE.HighlightTextColor);
            ThemeManager.applyUiLabelTheme(uiLabelLocalRxChannel, FontTypeSizeE.Pt9Bold, ThemeColorE.HighlightTextColor);
            ThemeManager.applyUiLabelTheme(uiLabelConnectionMapTypeTitle, FontTypeSizeE.Pt9Bold, ThemeColorE.HighlightTextColor);

            uiLabelRemoteTxChannel.Text = langMgr.GetString((Sigma.Model.Localization.LanguageKey.AUTOTEST_MPOMAP_REMOTE_CHANNEL));
            uiLabelLocalRxChannel.Text = langMgr.GetString((Sigma.Model.Localization.LanguageKey.AUTOTEST_MPOMAP_LOCAL_CHANNEL));
            uiLabelConnectionMapTypeTitle.Text = langMgr.GetString((Sigma.Model.Localization.LanguageKey.AUTOTEST_MPOMAP_CONNECTION_MAP));
        }

        #endregion
    }
}
