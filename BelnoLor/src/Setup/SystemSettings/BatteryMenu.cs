using System;
using System.Drawing;

using Renvaren.UIElements;
using Renvaren.UIElements.Controls;

using Sigma.Model.Localization;
using Sigma.Model.Utilities;
using Sigma.Model.Data;
using Sigma.Model.ViewMind;
using Sigma.Model.Interfaces;

using BelnoLor.Skins;
using BelnoLor.Common;

namespace BelnoLor.Setup.SystemSettings
{
    /// <summary>
    /// This serves as the Battery form which is shown when the
    /// User press Battery on form SystemSettings
    /// </summary>    
    public partial class BatteryMenu : CommonView, IViewCommonSetupBeforeShow, IChangeThemeDynamic, IViewAutoRefreshValueDisplay
    {
        //// Members and Properties

        private static readonly object lockObj = new object();

        
        //// Constructors

        /// <summary>
        /// Constructor of Battery from which calls 
        /// baseclass constructor and initializes events and themes
        /// </summary>
        public BatteryMenu()
            : base()
        {
            //// Initialize the workflow form
            InitializeComponent();

            //// Initialize themes and events
            initThemes();
            initEvents();
        }

        //// Methods

        /// <summary>
        /// Inits the skin theme by assigning theme style to all widgets
        /// (except defined in base class) to access widget in form.
        /// </summary>
        public void initThemes()
        {
            //// Set up theme for all UI widget
            ThemeManager.applyUIElementControlTheme(uiElementPanelControl);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonBack);
            // The middle footer button gets the footer theme but no image or click handler, so it
            // stays blank and does nothing.
            ThemeManager.applyUIButtonThemeFooterButton(uiButton2);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonRefresh);
            ThemeManager.applyUIPanelTheme(uiPanelBattery);

            ThemeManager.applyUIProgressBarTheme(uiProgressBarNearEndBattery);
            ThemeManager.applyUIProgressBarTheme(uiProgressBarFarEndBattery);


            //// Assign each button an icon image to
            //// express its functionality
            uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
            uiButtonRefresh.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Restart);
        }

        /// <summary>
        /// Inits the events by tying event handling functions to the UI widgets
        /// </summary>
        public void initEvents()
        {
            //// For each button, assign event functions to its event 
            //// to invoke Pressed Action.
            uiButtonBack.Click += new UIMouseEventHandler(uiButtonBack_Click);
            uiButtonRefresh.Click += new UIMouseEventHandler(uiButtonRefresh_Click);
        }

        /// <summary>
        /// Button Refresh On click event function. 
        /// This function reloads and displays the 
        /// battery information
        /// </summary>
        /// <param name="sender">Button that was pressed</param>
        /// <param name="e">Mouse Event Argument</param>
        private void uiButtonRefresh_Click(object sender, UIMouseEventArgs e)
        {
            SetupBeforeShow();
        }

        /// <summary>
        /// Button Back On click event function. 
        /// This function invokes the event to go back to the 
        /// System Settings menu
        /// </summary>
        /// <param name="sender">Button that was pressed</param>
        /// <param name="e">Mouse Event Argument</param>
        private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            // Going back returns to the previous UI state through the state machine instead of
            // closing this form.
            mAbstractActionController.
                ModelMediatorFacade.
                 StateMachineController.
                 BackPrevUIState();
        }

        /// <summary>
        /// Invokes the Setup procedure before 
        /// the form is shown to display the needed information
        /// </summary>
        public void SetupBeforeShow()
        {
            // Refresh button clicks and timed auto-refresh both arrive here, so the lock stops two
            // readings from filling the bars at the same time. The lock object is static, so every
            // instance of this screen shares it.
            lock(lockObj)
            {
                DualDeviceInfoManaged dev = mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.GetManagedDualDeviceInfo();
                SetBatteryLevel(dev);
            }
        }

        /// <summary>
        /// Sets the progress bar to the battery level of a unit
        /// and returns the text to display for it
        /// </summary>
        /// <param name="pman">Power status of the unit.</param>
        /// <param name="uiProgressbar">Progress bar showing the battery level.</param>
        private string formatBatteryCapacity(PowerStatusManaged pman, UIProgressBar uiProgressbar)
        {
            ABaseLanguageManager langMgr = mAbstractActionController.ModelMediatorFacade.LanguageMgrController;

            //// Check if PDA is Plugged in
            if (pman.IsAC_Connected)
            {
                // A unit on external power shows a full bar and the charging text instead of a
                // percentage and time estimate, so the estimate below is only computed when
                // running on battery.
                uiProgressbar.Value = 100;
                return langMgr.GetString(LanguageKey.CHARGING);
            }

            //// Estimate battery life remaining
            IBatteryViewMind battOps = BatteryViewMindFactory.GetDefaultBatteryViewMind();
            // The capacity must be set before GetHours and GetMinutes are read, because both come
            // from this value.
            battOps.SetBatteryCapacity(pman.BatteryCapacity);
            int Hours = battOps.GetHours();
            int Minutes = battOps.GetMinutes();

            
            // Cast once so the same whole-number percent feeds both the text and the bar. For
            // example, a capacity of 73 gives "73% Time left: 3:05" when the estimate is 3 hours 5
            // minutes, and the bar is set to 73.
            int battCap = (int)pman.BatteryCapacity;
            // Minutes are padded to two digits and hours are not, so 0 hours 7 minutes shows as
            // "0:07".
            string display = String.Format("{0}% {1}: {2:d}:{3:d2}", battCap, langMgr.GetString(LanguageKey.TIME_LEFT), Hours, Minutes);
            uiProgressbar.Value = battCap;
            return display;
            
        }

        /// <summary>
        /// Sets the Battery level of the PDA(s) and displays them
        /// </summary>
        /// <param name="dev">Device info.</param>
        public void SetBatteryLevel(DualDeviceInfoManaged dev)
        {
            ABaseLanguageManager langMgr = mAbstractActionController.ModelMediatorFacade.LanguageMgrController;
            DualDeviceInfoManaged deviceInfo = dev;
            mAbstractActionController.ViewOps.SetViewBatteryReading();
            // The near-end unit is always shown. Only the far end depends on the connection check
            // below.
            uiProgressBarNearEndBattery.TextFormat = formatBatteryCapacity(deviceInfo.NearDeviceInfo.powerStatus, uiProgressBarNearEndBattery);
            if (mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.IsFarEndConnected(dev))
            {
                
                uiProgressBarFarEndBattery.TextFormat = formatBatteryCapacity(deviceInfo.FarDeviceInfo.powerStatus, uiProgressBarFarEndBattery);
            }
            else
            {
                  // A disconnected remote unit only gets its text replaced. Its bar value is left
                  // at whatever the last reading set it to.
                  uiProgressBarFarEndBattery.TextFormat = langMgr.GetString(LanguageKey.NOT_CONNECTED);
            }
        }

        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            ThemeManager.applyUILabelHeaderTheme(uiLabelBatteryTitle);
            ThemeManager.applyUILabelRegularTheme(uiLabelNear);
            ThemeManager.applyUILabelRegularTheme(uiLabelFar);
            // Only the font changes here, so the bar colors set in initThemes are kept when the
            // language or theme switches.
            ThemeManager.applyUIProgressBarThemeChangeFontOnly(uiProgressBarNearEndBattery, FontTypeSizeE.Pt9);
            ThemeManager.applyUIProgressBarThemeChangeFontOnly(uiProgressBarFarEndBattery, FontTypeSizeE.Pt9);

            string farUnitStr   = langMgr.GetString(LanguageKey.FAR_UNIT_BATTERY);
            string nearUnitStr  = langMgr.GetString(LanguageKey.NEAR_UNIT_BATTERY);

            uiLabelBatteryTitle.Text    = langMgr.GetString(LanguageKey.BATTERY);

            // The label texts are swapped when the unit is the local one, so the top row always
            // names the unit whose data fills the near-end bar.
            if (mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal() == false)
            {
                uiLabelNear.Text            = nearUnitStr;
                uiLabelFar.Text             = farUnitStr;
            }
            else
            {
                uiLabelNear.Text    = farUnitStr;
                uiLabelFar.Text     = nearUnitStr;
            }
        }

        public void AutoRefreshDisplay()
        {
            DelegateVoidReturnVoidParam invokedMthod = delegate()
            {
                // A hidden screen skips the reading and update. Auto-refresh can keep firing after
                // the user has left this menu.
                if (this.Visible == false) 
                    return; // dont update if not visible
                this.SetupBeforeShow();
            };

            // The refresh is handed to the view utility so it can be moved onto the UI thread when
            // the caller is running on another thread.
            mAbstractActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(this, invokedMthod);

        }
    }
}
