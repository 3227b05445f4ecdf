/*
 * Header status bar control that shows the clock, battery level, charge state, talkset, USB,
 * PC-connect, wifi or Bluetooth indicators and a loading icon. The constructor builds the designer
 * elements, applies theme colours and images, wires the click and timer handlers, and resets the
 * bar to a starting state: talkset idle, and the USB, PC-connect and loading icons hidden. Callers
 * push state in through the public Set and Toggle methods. Most of them wrap their element changes
 * in a delegate and hand it to the view utility controller's auto-invoke helper instead of
 * touching the elements directly. Clicks on the icons move the shared state machine to a setup or
 * connection screen when the UI restrictions allow it, and the timer keeps the clock text current.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Renvaren.Controls.OutlookControls;
using Renvaren.Controls.SmartGrid;
using Sigma.Model;
using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using Sigma.Model.SigmaDateTime;
using Sigma.Model.Utilities;
using Sigma.Model.Network;
using Sigma.Model.ViewMind;
using BelnoLor.Skins;
using Sigma.Controller;

namespace BelnoLor.Common
{
    public partial class HeaderStatusBar : CommonView, IViewTopBar, IViewAutoRefreshValueDisplay
    {

        /// <summary>
        /// Private to this instance; it serialises the talkset toggles that toggleTalkSet queues on
        /// the thread pool, so overlapping clicks on this bar run one after another.
        /// </summary>
        private Object lockoj = new Object();

        public HeaderStatusBar()
        {
            // InitializeComponent must run first because every later call reads the elements it
            // creates. RefreshDateTime then fills the label at once instead of waiting for the
            // first timer tick.
            InitializeComponent();
            initControls();
            initThemeslocal();
            initEvents();
            RefreshDateTime();
            SetIconTalksetDisabled();

            showLoadingCursor(false);
            ToggleUsb(false);
            TogglePCConnect(false);
            
            // Units that booted as MPO get no talkset button at all; its image is still set, but
            // the button stays hidden.
            if (mAbstractActionController.ModelMediatorFacade.UnitInfo.UnitTypeOnBootUp == UnitInfoOnBootUp.MPO)
            {
                uiBtnTalkset.Visible = false;
            }
        }

        #region Overridables

        #region Initialize Overridable
        /// <summary>
        /// Intended for themes application. Call myself on constructor.
        /// Change the colors only.
        /// </summary>
        public void initThemeslocal()
        {
            ThemeManager.applyUIElementControlTheme(uiElementPanelControl);
            ThemeManager.applyUILabelRegularTheme(uiLabelDateTime);
            ThemeManager.applyUIImageTheme(uiImageBattery);
            ThemeManager.applyUIImageTheme(uiImageLoading);
            ThemeManager.applyUIImageTheme(uiImgUsb);
            ThemeManager.applyUIImageTheme(uiImagePCConnect);
            ThemeManager.applyUIHeaderButtonThemeWithImageOnly(uiBtnTalkset);
            ThemeManager.applyUILabelColorOnly(uiLabelBatteryPercentage);
            ThemeManager.applyUIImageTheme(uiImageBattChargeOnly);
            // The charge-only plug image is loaded once here and kept hidden; SetBatteryLevel only
            // flips its visibility.
            uiImageBattChargeOnly.Image = ThemeManager.GetImageFromStatusBar(StatusBarImgIDX.BatteryChargeOnly);
            uiImageBattChargeOnly.Visible = false;

            uiImageBattery.Image = ThemeManager.GetImageFromStatusBar(StatusBarImgIDX.Battery_Normal);

            // The wifi icon is themed and shown only on a local unit, and then only if the network
            // setup reports an existing connection; on other units it starts hidden.
            if (mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal())
            {
                ThemeManager.applyUIImageTheme(uiImageWifi);
                uiImageWifi.Image = ThemeManager.GetImageFromStatusBar(StatusBarImgIDX.WifiConnected);
                uiImageWifi.Visible = mAbstractActionController.ModelMediatorFacade.NetworkViewMind.NetworkSetup.IsAlreadyConnectedToNetwork();
            }
            else
            {
                uiImageWifi.Visible = false;
            }

            // Hit testing is turned on for the four clickable non-button elements so the Click
            // handlers attached in initEvents can fire.
            uiImageBattery.IsHitTestVisible = true;
            uiLabelDateTime.IsHitTestVisible = true;
            uiImgUsb.IsHitTestVisible = true;
            uiImagePCConnect.IsHitTestVisible = true;
        }

        /// <summary>
        /// Call myself on constructor.
        /// </summary>
        public void initControls()
        {
            // 14000 ms, so the clock label is rewritten every 14 seconds and can lag the real time
            // by up to that long.
            timerDateTimeUpdate.Interval = 14000;

            timerDateTimeUpdate.Enabled = true;

            SetIconTalksetDisabled();
        }

        /// <summary>
        /// Handlers are attached with +=, so calling this a second time would attach them twice and
        /// every click or tick would run its handler twice.
        /// </summary>
        public void initEvents()
        {
            timerDateTimeUpdate.Tick += new EventHandler(timerDateTimeUpdate_Tick);
            uiBtnTalkset.Click += new Renvaren.UIElements.UIMouseEventHandler(uiBtnTalkset_Click);
            uiImageBattery.Click += new Renvaren.UIElements.UIMouseEventHandler(uiImageBattery_Click);
            uiLabelDateTime.Click += new Renvaren.UIElements.UIMouseEventHandler(uiLabelDateTime_Click);
            uiImgUsb.Click += new Renvaren.UIElements.UIMouseEventHandler(uiImgUsb_Click);
            uiImagePCConnect.Click += new Renvaren.UIElements.UIMouseEventHandler(uiImagePCConnect_Click);
            
        }
        

        private void uiImagePCConnect_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            // Moves to the PC-connect screen only when the restriction check allows it in the
            // current state; otherwise the click does nothing.
            if (UiStateRestrictions.IsPCConnectUiIfAllowed(mAbstractActionController.ModelMediatorFacade.StateMachineController))
                mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.PCconnect);
        }

        private void uiImgUsb_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            // Unlike the PC-connect handler, no check happens here; the restrictions helper is
            // given the state machine directly.
            UiStateRestrictions.ShowUsbUiIfAllowed(mAbstractActionController.ModelMediatorFacade.StateMachineController);
        }
        
        private void uiLabelDateTime_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            // Opening date-time setup needs both the header restriction check and a local unit,
            // while the battery click below needs only the restriction check.
            if (isAllowedToClickHere() && mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal())
            {
                mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Setup_Date_Time_Menu);
            }
        }
        
        private void uiImageBattery_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            if (isAllowedToClickHere())
            {
                mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Setup_Battery_Menu);
            }

        }

        /// <summary>
        /// Shared gate for the date-time and battery clicks, asking the restrictions helper whether
        /// the header may open screens in the current state.
        /// </summary>
        private bool isAllowedToClickHere()
        {
            return UiStateRestrictions.HeaderBarUiAllowedToShow(mAbstractActionController.ModelMediatorFacade.StateMachineController);
        }

        private void uiBtnTalkset_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            toggleTalkSet();
        }

        private void toggleTalkSet()
        {
            // The toggle runs on a pool thread so the click handler returns at once, and the lock
            // keeps two queued toggles from running together. This method does not change the
            // icon; only the SetIconTalkset methods do.
            DelegateVoidReturnVoidParam del = new DelegateVoidReturnVoidParam(
                delegate
                {
                    lock (lockoj)
                    {
                        mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.ToggleTalkSet();
                    }
                }
            );
            ThreadPoolHelper.StaticStart(del);
        }
        

        #region Ops - IconTalkset
        private void uiImageTalkset_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
        }

        #endregion

        #endregion

        #endregion



        #region Ops - Time
        public void RefreshDateTime()
        {
            ISigmaDateTime isdt = mAbstractActionController.ModelMediatorFacade.SigmaDateTime;
            SystemSettingsData s = mAbstractActionController.ModelMediatorFacade.ManagedSystemSetting.FetchData();
            
            //prefetch as it might waste - changing languages/format while we're updating something
            DateTime dt = isdt.GetLocalTime();

            DelegateVoidReturnVoidParam del = delegate
            {
                // The format is looked up from the settings snapshot s taken before the delegate
                // was built, so the text matches the format in force when RefreshDateTime started.
                uiLabelDateTime.Text = dt.ToString(isdt.GetDateTimeStringFormat(s.DateTimeFormat, false));
            };

            mAbstractActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(this, del);
        }
        #endregion


        #region Visibility
        public void SetEnabledProperty(bool enabled)
        {
            DelegateVoidReturnVoidParam del = delegate
            {
                // Disables the whole user control, and with it the panel that holds every element.
                this.Enabled = enabled;
            };
            mAbstractActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(this, del);
        }
        #endregion



        #region Events
        private void timerDateTimeUpdate_Tick(object sender, EventArgs e)
        {
            RefreshDateTime();
        }

        #endregion

        #region Ops

        #region Site Count
        public void SetSiteRecordCount(int count)
        {
        }
        #endregion

        public void ToggleUsb(bool toggle)
        {
            DelegateVoidReturnVoidParam del = delegate
            {
                
                // true loads the USB drive image and shows it; false clears the image to null as
                // well as hiding it, so each show reloads the image from ThemeManager.
                if (toggle)
                {
                    uiImgUsb.Image = ThemeManager.GetImageFromStatusBar(StatusBarImgIDX.UsbFlashDrive);
                    uiImgUsb.Visible = true;
                }
                else
                {
                    uiImgUsb.Image = null;
                    uiImgUsb.Visible = false;
                }
            };
            mAbstractActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(this, del);
        }

        public void TogglePCConnect(bool toggle)
        {
            DelegateVoidReturnVoidParam del = delegate
            {

                // Same pattern as ToggleUsb, except that showing also reapplies the image theme
                // before loading the PC-connect image.
                if (toggle)
                {
                    ThemeManager.applyUIImageTheme(uiImagePCConnect);
                    uiImagePCConnect.Image = ThemeManager.GetImageFromStatusBar(StatusBarImgIDX.PCConnect);
                    uiImagePCConnect.Visible = true;
                }
                else
                {
                    uiImagePCConnect.Image = null;
                    uiImagePCConnect.Visible = false;
                }
            };
            mAbstractActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(this, del);
        }

        /// <summary>
        /// Shared by the three talkset icon setters, each passing a different status bar image
        /// index. Only the button image changes, never its visibility, so on MPO units the button
        /// stays hidden.
        /// </summary>
        private void changeImageOnTalkset(StatusBarImgIDX img)
        {
            DelegateVoidReturnVoidParam del = delegate
            {
                uiBtnTalkset.Image = ThemeManager.GetImageFromStatusBar(img);
            };
            mAbstractActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(this,del);
        }



        public void SetIconTalksetDisabled()
        {
            changeImageOnTalkset(StatusBarImgIDX.Talkset_Idle);
        }

        public void SetIconTalksetStopped()
        {
            changeImageOnTalkset(StatusBarImgIDX.Talkset_NotInUse);
        }

        public void SetIconTalksetOnCall()
        {
            changeImageOnTalkset(StatusBarImgIDX.Talkset_InUse);
        }

        public void SetBatteryLevel(PowerStatusManaged p)
        {
            DelegateVoidReturnVoidParam del = delegate
            {

                // On AC power the percentage text is cleared and the plug image is shown instead.
                // On battery the capacity is cast to int and shown with a percent sign, except at
                // exactly 100: a capacity of 57 shows "57%", while 100 shows "100". The battery
                // image itself is never changed here.
                if (p.IsAC_Connected)
                {
                    uiLabelBatteryPercentage.Text = "";
                    uiImageBattChargeOnly.Visible = true;
                }
                else
                {
                    uiImageBattChargeOnly.Visible = false;
                    string percentage = "%";
                    int batteryLevel = (int)p.BatteryCapacity;

                    if (batteryLevel == 100) percentage = string.Empty;

                    uiLabelBatteryPercentage.Text = string.Format("{0:d}" + percentage, batteryLevel);
                    
                }
            };
            mAbstractActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(this, del);
        }

        public void SetWifiVisibility(Boolean b)
        {
            DelegateVoidReturnVoidParam del = delegate
            {
                // Wifi and Bluetooth share uiImageWifi, so whichever of this method and
                // SetBluetoothVisibility ran last decides which icon is drawn. On non-local units
                // the icon stays hidden whatever b is.
                uiImageWifi.Image = ThemeManager.GetImageFromStatusBar(StatusBarImgIDX.WifiConnected);
                uiImageWifi.Visible = (mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal()) ? b : false;

                NetworkCredentialData ncd = mAbstractActionController.ModelMediatorFacade.NetworkViewMind.NetworkCredentialStorage.FetchData();
                // Passing false also marks the stored network credentials as logged out and writes
                // that to memory and file; passing true leaves them unchanged.
                if (!b)
                {
                    ncd.loggedin = false;
                    mAbstractActionController.ModelMediatorFacade.NetworkViewMind.NetworkCredentialStorage.PushDataToMemoryAndFile(ncd);
                }
            };
            mAbstractActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(del);
        }

        public void SetBluetoothVisibility(Boolean b)
        {
            DelegateVoidReturnVoidParam del = delegate
            {
                // Follows the same local-unit visibility rule as SetWifiVisibility, but the stored
                // credentials are not touched.
                uiImageWifi.Image = ThemeManager.GetImageFromStatusBar(StatusBarImgIDX.Bluetoothenabled);
                uiImageWifi.Visible = (mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal()) ? b : false;
            };
            mAbstractActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(del);
        }

        public void showLoadingCursor(bool show)
        {
            // Marshals on its own instead of through the auto-invoke helper; Invoke blocks the
            // calling thread until the UI thread has set the visibility.
            if (uiImageLoading.InvokeRequired)
            {
                Invoke(new Action<bool>(showLoadingCursorAction), show);
            }
            else
            {
                showLoadingCursorAction(show);
            }
        }

        public void showLoadingCursorAction(bool show)
        {
            if (show)
            {
               uiImageLoading.Visible = true;
            }
            else
            {
                uiImageLoading.Visible = false;
            }
        }
        #endregion


        #region IViewAutoRefreshValueDisplay Members

        public void AutoRefreshDisplay()
        {
            // Timer ticks and the auto-refresh interface both end in RefreshDateTime, so an
            // external refresh updates the clock without waiting for the next 14-second tick.
            RefreshDateTime();
        }

        #endregion

    }
}
