/*
 * Builds the Tools menu view: a panel of 90-pixel image buttons in a three-column grid, with the
 * button set supplied by a factory picked from the unit type read at boot (Copper, Fiber or MPO).
 * The view constructor puts the theme manager and action controller into static fields of
 * ABaseToolsButtonFactory and ABaseToolButton before it creates the factory, because the factory
 * constructor at once creates and configures its buttons through those statics. Each button
 * subclass supplies its localized text and image and handles its own click, mostly by moving the
 * state machine or by running a test after probe and confirmation checks. The factory is also
 * registered as the cloud-button handler, and it keeps Wifi-adhoc and Bluetooth visibility in
 * static flags that protCloudButtonSetup reads when it creates those buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Renvaren.Controls.SmartGrid;
using Renvaren.Drawing;

using Sigma.Model;
using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using Sigma.Model.Mediator;
using Sigma.Model.Utilities;
using BelnoLor.Common;
using BelnoLor.Skins;
using Sigma.Controller;

using BelnoLor.Tools ;

/// <summary>
/// Please do not use #region in this particular file
/// 
/// Thanks :)
/// </summary>

namespace BelnoLor.Tools
{
    /// <summary>
    /// Hosts the factory's buttons on one docked panel, and is registered with the strategy changer
    /// as the tools-view handler so the controller can ask it to rebuild the buttons.
    /// </summary>
    public class ToolsMenu : CommonView, IViewCommonProcessBeforeHide, IChangeThemeDynamic, IViewToolsOps
    {
        //this UI is important to get the correct window size
        //since currently the parent container contain 
        //scroll bar which is about 16px in width
        private UIElementPanelControl uiElementPanelControl;
        /// <summary>
        /// Added to the panel by InitializeComponent, and added again by ResetToolButtons only in a
        /// developer build, because clearing the panel removes it.
        /// </summary>
        private UIButton uibtnDeveloper;

        /// <summary>
        /// Stays null when the boot unit type matches none of the switch cases, which is why
        /// several members check it before use.
        /// </summary>
        private ABaseToolsButtonFactory button_factory;
        /// <summary>
        /// Adds the button to the panel and then sets its position.
        /// </summary>
        private void addToolButtons(UIButton t, Point p)
        {
            this.uiElementPanelControl.Children.Add(t);

            t.Location = p; 
        }

        public void ResetToolButtons()
        { 
            // Fifteen positions in reading order: three columns at x = 0, 90 and 180, five rows at
            // y = 0 to 360 in steps of 90, matching the 90x90 size set in ConfigToolsButton. For
            // example, slot 4 is (90, 90). A sixteenth non-Bluetooth button would index past this
            // list.
            List<Point> button_pos = new List<Point>();

            int slot = 0;
            // Clearing here lets the rebuilt buttons replace the old ones; it also removes the
            // developer button, which is handled at the end.
            this.uiElementPanelControl.Children.Clear(); 
            for (int i = 0; i < 5; i++)
            {
                button_pos.Add(new Point(0, i * 90));
                button_pos.Add(new Point(90, i * 90));
                button_pos.Add(new Point(180, i * 90));

            }

            // Asks the factory to build its button set again, so a change such as a calibration
            // option can alter which buttons appear.
            button_factory.CreateToolButtons();
            // Re-runs configuration and event wiring for every button; both arguments are ignored
            // by ChangeLocalizedLanguage, so null is accepted.
            button_factory.ChangeLocalizedLanguage(null, null);
            
            // Non-Bluetooth entries take the next free slot in enumeration order.
            foreach (KeyValuePair<ToolButtonE, ABaseToolButton> pair in button_factory.ToolButtons)
            {
                if (pair.Key != ToolButtonE.Bluetooth)
                {
                    this.addToolButtons(pair.Value.Button, button_pos[slot++]);
                }
                else
                {
                    // Bluetooth steps slot back by one and takes that position, so it is placed on
                    // the same position as the button placed just before it.
                    this.addToolButtons(pair.Value.Button, button_pos[slot -= 1]);
                }

            }

            if (!GlobalConstants.BOOL_DEVELOPER_VERSION)
            {
                this.uibtnDeveloper.Visible = false ; 
            }
            else
            {
                // Put back after the Clear above so developer builds keep the developer button.
                this.uiElementPanelControl.Children.Add(this.uibtnDeveloper); 
            }

        }

        /// <summary>
        /// The order of steps matters: the static dependencies must be in place before any factory
        /// is constructed, because the factory constructor configures buttons at once.
        /// </summary>
        public ToolsMenu()
        {
            this.InitializeComponent();

            this.initThemesLocal() ;

            // ConfigToolsButton and every button's text lookup read these statics, so they must be
            // set before the switch below creates a factory.
            ABaseToolButton.SetThemeManagerAbstractActionController(this.ThemeManager, CommonView.mAbstractActionController);

            // Stays null when no factory is created, which the local branch below replaces with a
            // dummy.
            IViewCloudButtonOps viewCloudButtonOps = null;
            // Registers this view so the controller can later call UpdateToolsCalibrationOption.
            mAbstractActionController.StrategyChanger.SetIViewToolOps(this);
            bool toolMenuIsLocal = mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal();
            // These statics are shared by all factories; both icon flags start false so the
            // WifiAdhoc and Bluetooth buttons are created hidden until visibility is set through
            // the cloud-button interface.
            ABaseToolsButtonFactory.IsLocal = toolMenuIsLocal;
            ABaseToolsButtonFactory.IsWifiIconVisible = false;
            ABaseToolsButtonFactory.IsBluetoothIconVisible = false;
            // Set before construction because protCloudButtonSetup reads the unit info through
            // this field.
            ABaseToolsButtonFactory.sAbstractActionController = mAbstractActionController;
            List<Point> button_pos = new List<Point>();

            int slot = 0;
            for (int i = 0; i < 5; i++)
            {
                button_pos.Add(new Point(0, i * 90));
                button_pos.Add(new Point(90, i * 90));
                button_pos.Add(new Point(180, i * 90));

            }

            // Any boot unit type other than these three leaves button_factory and
            // viewCloudButtonOps null; the rest of the constructor and the other members check for
            // that.
            switch (mAbstractActionController.ModelMediatorFacade.UnitInfo.UnitTypeOnBootUp)
            {
                case UnitInfoOnBootUp.Copper:
                    {
                        button_factory = new CopperToolsMenuButtonFactory();
                        viewCloudButtonOps = button_factory;
                    }
                    break;
                case UnitInfoOnBootUp.Fiber:
                    {
                        button_factory = new FiberToolsMenuButtonFactory();
                        viewCloudButtonOps = button_factory;
                    }
                    break;
                case UnitInfoOnBootUp.MPO:
                    {
                        button_factory = new MPOToolsMenuButtonFactory();
                        viewCloudButtonOps = button_factory;
                    }
                    break;
            }

            // The registered handler is the real factory only for a local unit with a factory;
            // otherwise a dummy that ignores every visibility call.
            if (toolMenuIsLocal)
            {
                // local case when sigma is local and the current_file_type=unknow
                viewCloudButtonOps = viewCloudButtonOps ?? new DummyIViewCloudButtonOps();
            }
            else
            {
                // remote case when the sigma is remote then only display the dummy cloud button and set the Wifi button visibility false.
                viewCloudButtonOps = new DummyIViewCloudButtonOps();
                // The dummy ignores this call, so the factory's static Wifi-adhoc flag stays as
                // set above.
                viewCloudButtonOps.SetWifiAdhocButtonVisibility(false);
            }
            // From here on visibility requests from elsewhere reach either the factory or the
            // dummy.
            mAbstractActionController.StrategyChanger.SetIViewCloudButtonOps(viewCloudButtonOps);

            // Unlike ResetToolButtons, no re-add is needed here, since InitializeComponent already
            // put the developer button on the panel.
            if (GlobalConstants.BOOL_DEVELOPER_VERSION == false )
            {
                this.uibtnDeveloper.Visible = false ; 
            }
            slot = 0; 
            // The same placement rule as in ResetToolButtons, including Bluetooth taking the
            // previous slot.
            if (button_factory != null)
            foreach (KeyValuePair<ToolButtonE, ABaseToolButton> pair in button_factory.ToolButtons)
            {
                if (pair.Key != ToolButtonE.Bluetooth)
                {
                    this.addToolButtons(pair.Value.Button, button_pos[slot++]);
                }
                else
                {
                    this.addToolButtons(pair.Value.Button, button_pos[slot -= 1]);
                }

            }
        }

        /// <summary>
        /// Called through the strategy changer; the rebuild is wrapped in a delegate so the panel
        /// and its controls are changed through ViewMethodAutoInvokeIfNeeded.
        /// </summary>
        public void UpdateToolsCalibrationOption()
        { 
            DelegateVoidReturnVoidParam del = delegate()
            {
                // ResetToolButtons uses the factory without a check, so the rebuild is skipped
                // when no factory exists.
                if (button_factory != null)
                this.ResetToolButtons(); 
            };
            CommonView.mAbstractActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(del); 
        }

        public void initThemesLocal()
        {
            // Applies the theme to the panel only; each button gets its own theme in
            // ConfigToolsButton.
            this.ThemeManager.applyUIElementControlTheme(uiElementPanelControl);
        }
        
        

        
        /// <summary>
        /// For developer use only 
        /// 
        /// should be hidden for customer version 
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void uibtnDeveloper_Click(object sender, UIMouseEventArgs e)
        {
            // Switches the UI to the developer page through the state machine controller.
            mIStateMachineController.SetCurrentState(UIStates.Tools_Developers_Page); 
        }
        /// <summary>
        /// Do not use #region in this particular file
        /// #region IViewCommonProcessBeforeHide Members
        /// </summary>
        public void ProcessBeforeHide()
        {
            // If the visible-fault-locator output is on when the menu hides, clicking the
            // Fiber_VFL button turns it off. This relies on the factory holding a Fiber_VFL entry
            // whenever PowerMeterOps reports VFL on.
            if (mAbstractActionController.ModelMediatorFacade.PowerMeterOps != null)
            {
                // hide "VFL ON"
                if (mAbstractActionController.ModelMediatorFacade.PowerMeterOps.VFL)
                {
                    this.button_factory.ToolButtons[ToolButtonE.Fiber_VFL].Button.PerformClick();
                }
            }
        }
        /// <summary>
        /// Do not use #region in this particular file
        /// #endregion
        /// 
        /// #region IChangeTheme Members
        /// </summary>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            // Refreshes the text and images of all buttons, since each button reads its localized
            // string again when it is configured; the language manager argument is not used by the
            // factory.
            if (button_factory != null)
            button_factory.ChangeLocalizedLanguage(this.ThemeManager, langMgr);
        }
        /// <summary>
        /// Do not use #region in this particular file
        /// #endregion
        /// </summary>
        /// 

      
        private IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer components container is released here; the panel and buttons are
            // released through base.Dispose as child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Builds the panel at 272x450, which fits three 90-pixel columns, and places the developer
        /// button with its own fixed layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();

            this.uibtnDeveloper = new Renvaren.UIElements.UIButton(); 
            this.uiElementPanelControl.SuspendElementLayout();
            this.SuspendLayout();
            
            // 
            // uiElementPanelControl
            // 
            this.uiElementPanelControl.BackColor = System.Drawing.Color.DimGray;
            
            this.uiElementPanelControl.Children.Add(this.uibtnDeveloper); 
            


            this.uiElementPanelControl.Dock = DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new System.Drawing.Size(272, 450);



            this.uibtnDeveloper.Name = "uibtnDeveloper";
            this.uibtnDeveloper.RoundedCornerRadius = 20;
            this.uibtnDeveloper.BackgroundGradient = new GradientColor(Color.Black, Renvaren.Drawing.FillDirection.Horizontal);
            this.uibtnDeveloper.ForeColor = Color.White ; 
            this.uibtnDeveloper.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 82.0f, 374.0f, 103.0f, 0.0f, 87.0f, 76.0f);
            this.uibtnDeveloper.TabIndex = 3;
            this.uibtnDeveloper.Text = "For Developer Only";
            
            this.uibtnDeveloper.Click += new UIMouseEventHandler(uibtnDeveloper_Click); 

            // 
            // ToolsMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "ToolsMenu";
            this.Size = new System.Drawing.Size(272, 450);
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    } /// End of Class ToolsMenu

    public class DummyIViewCloudButtonOps : IViewCloudButtonOps
    { 
        #region IViewCloudButtonOps Members

        public void SetWifiAdhocButtonVisibility(bool visibility)
        {
            return;
        }

         

        public void SetBluetoothButtonVisibility(bool visibility)
        {
            return;
        }

        #endregion
    }
    /// <summary>
    /// Base for the per-unit button factories; it owns the dictionary of buttons by ToolButtonE and
    /// also handles visibility requests for the cloud-related buttons.
    /// </summary>
    public abstract class ABaseToolsButtonFactory : IViewCloudButtonOps
    {
        /// <summary>
        /// These three flags are static, so a value set through one factory is seen by every
        /// factory and survives the button set being rebuilt.
        /// </summary>
        private static bool mIsLocal = true;

        private static bool mIsWifiIconVisible = false;

        private static bool mIsBluetoothIconVisible = false;

        private Dictionary<ToolButtonE, ABaseToolButton> tool_buttons; 
        /// <summary>
        /// Subclasses fill this in CreateToolButtons; the setter is protected so only they can
        /// replace the dictionary.
        /// </summary>
        public Dictionary<ToolButtonE, ABaseToolButton> ToolButtons 
        {
            get { return tool_buttons; }
            protected set { tool_buttons = value; }
        }
        /// <summary>
        /// Must be set before any factory is constructed; ToolsMenu does this in its constructor.
        /// </summary>
        public static AbstractGenericActionController sAbstractActionController;
        public abstract void CreateToolButtons();

        /// <summary>
        /// Calls the abstract CreateToolButtons and then configures every button, so ToolButtons
        /// must be non-null once CreateToolButtons returns.
        /// </summary>
        public ABaseToolsButtonFactory()
        {
            this.CreateToolButtons();
            this.changeButtonCofig() ; 
        }

        /// <summary>
        /// Themes, localizes and wires each button; it is safe to run again because InitEvent
        /// subscribes the click handler only once per button.
        /// </summary>
        private void changeButtonCofig()
        {
            foreach (ABaseToolButton b in ToolButtons.Values)
            {
                b.ConfigToolsButton();
                b.InitEvent();
            }
        }

        protected void protCloudButtonSetup()
        {
            // Both checks read the unit info data fetched through the static controller.
            bool isDalrovoUnit = sAbstractActionController.ModelMediatorFacade.UnitInfo.GetUnitInfoData().IsDalrovo();
            bool isEvtaraUnit = sAbstractActionController.ModelMediatorFacade.UnitInfo.GetUnitInfoData().IsEvtara();
            // Dalrovo units get Wifi and Cloud buttons. All other units get WifiAdhoc and
            // Bluetooth, with visibility taken from the static flags. Adding a key that is already
            // in the dictionary throws ArgumentException.
            if (isDalrovoUnit)
            {
                this.ToolButtons.Add(ToolButtonE.Wifi, new WifiButton());
            }
            if (isDalrovoUnit)
            {
                this.ToolButtons.Add(ToolButtonE.Cloud, new CloudTransferButton());
            }
            else
            {
                this.ToolButtons.Add(ToolButtonE.WifiAdhoc, new WifiAdhocButton());
                // Visibility comes from the static flag, so a button rebuilt after a visibility
                // change keeps the last value.
                this.ToolButtons[ToolButtonE.WifiAdhoc].Button.Visible = IsWifiIconVisible;
                this.ToolButtons.Add(ToolButtonE.Bluetooth, new BluetoothButton());
                this.ToolButtons[ToolButtonE.Bluetooth].Button.Visible = IsBluetoothIconVisible;

            }
        }
        /// <summary>
        /// Both parameters are ignored; it only runs button configuration again.
        /// </summary>
        public void ChangeLocalizedLanguage(AbstractSkinTemplate t, ABaseLanguageManager langMgr)
        {
            changeButtonCofig();
        }
        public static bool IsLocal
        {
            get { return mIsLocal; }
            set { mIsLocal  = value ; }  
        }
        public static bool IsWifiIconVisible
        {
            get { return mIsWifiIconVisible; }
            set { mIsWifiIconVisible  = value ; }  
        }
        public static bool IsBluetoothIconVisible
        {
            get { return mIsBluetoothIconVisible; }
            set { mIsBluetoothIconVisible = value; }  
        }
        #region IViewCloudButtonOps Members

        /// <summary>
        /// Used by both visibility setters; the change runs through ViewMethodAutoInvokeIfNeeded on
        /// the static controller.
        /// </summary>
        public void SetButtonButtonVisibility(ToolButtonE t, bool visibility)
        {
            DelegateVoidReturnVoidParam del = delegate()
            { 
                // The key set differs between Dalrovo and other units, so a request for a button
                // this factory never created is ignored.
                if (this.ToolButtons.ContainsKey(t))
                {
                    this.ToolButtons[t].Button.Visible = visibility;
                }
            }; 
            sAbstractActionController.ViewUtilityController.ViewMethodAutoInvokeIfNeeded(del);

        }

        public void SetWifiAdhocButtonVisibility(Boolean visibility)
        {
            this.SetButtonButtonVisibility(ToolButtonE.WifiAdhoc, visibility);
            // The flag is stored as well, so the next time the button set is built the new button
            // starts with the same visibility.
            IsWifiIconVisible = visibility;
        }

        public void SetBluetoothButtonVisibility(Boolean visibility)
        {
            this.SetButtonButtonVisibility(ToolButtonE.Bluetooth, visibility);
            // Same as the Wifi-adhoc case, for the Bluetooth button and flag.
            IsBluetoothIconVisible = visibility ;
        }

        #endregion
    }
    /// <summary>
    /// Base for each tool button: it holds one UIButton, applies the common look, and leaves the
    /// text, image and click action to subclasses.
    /// </summary>
    public abstract class ABaseToolButton
    {
        public const bool AUTO_TRIM = true; 

        /// <summary>
        /// Shared by all buttons and set once through SetThemeManagerAbstractActionController;
        /// configuring a button before that call would use null.
        /// </summary>
        protected static AbstractSkinTemplate ThemeManager;
        protected static AbstractGenericActionController mAbstractActionController;


        private UIButton button = new UIButton();

        public UIButton Button
        {
            get { return button; }
        }
        /// <summary>
        /// Guards InitEvent so repeated configuration never attaches a second Click handler.
        /// </summary>
        private Boolean bBtnInit = false;
        protected ABaseToolButton()
        {
        }

        public static void SetThemeManagerAbstractActionController(AbstractSkinTemplate t, AbstractGenericActionController a)
        {
            ThemeManager = t;
            mAbstractActionController = a;
        }

        /// <summary>
        /// The theme is applied first and the common settings after it, so they override the theme;
        /// the subclass hook runs last and sets text and image.
        /// </summary>
        public void ConfigToolsButton()
        {
        
             
            ThemeManager.applyUIImageButtonTheme(this.Button);

             
            this.Button.BackColor = System.Drawing.Color.Transparent;
            this.Button.TextImageRelation =  Renvaren.UIElements.TextImageRelation.ImageAboveText;
            
            Button.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            // Copies the themed text color so pressed text keeps the same color while the pressed
            // background stays transparent.
            Button.PressedText.ForeColor = this.Button.ForeColor;
            Button.BorderThickness = 0; 
            Button.IsFocusable = false ; 

            Button.TextAlignment = Renvaren.Drawing.Alignment.BottomCenter;
            // Matches the 90-pixel grid spacing used by ToolsMenu.
            Button.Size = new Size(90, 90);

            protConfigToolButton();
        }

        protected abstract void protConfigToolButton();

        public void InitEvent()
        {
            
            if (!this.bBtnInit)
            {
                bBtnInit = true;
                Button.Click += new UIMouseEventHandler(Button_Click);
            }
        }

        protected abstract void Button_Click(object sender, UIMouseEventArgs e);

        /// <summary>
        /// Sets the test type and the labeling validation for that same type together, so the two
        /// stay consistent.
        /// </summary>
        protected void protChangeTestViewMindAndLabelingValidation(TestType t)
        {
            mAbstractActionController.ModelMediatorFacade.TestViewMind.TestType = t ;
            mAbstractActionController.LabelingValidation = LabelingValidationFactory.GetLabelingValidation(t) ; 
        }
    } /// End of ABaseToolButton Class 
    class CopperSetReferenceButton : ABaseToolButton
    {

        protected override void protConfigToolButton()
        {
            this.Button.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.SR_149, true);
             
            this.Button.Image = ThemeManager.GetImageFromToolsImgList(ToolsImgIDX.SetReference);
        }

        protected override void Button_Click(object sender, UIMouseEventArgs e)
        {
            // Only moves the state machine to the copper set-reference page.
            mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Tools_Copper_Set_Reference);
        }
    } // End of CopperSetReferenceButton


    class CopperLengthDelayButton : ABaseToolButton
    {

        protected override void protConfigToolButton()
        {
            this.Button.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.SR_108, true);
            this.Button.Image = ThemeManager.GetImageFromToolsImgList(ToolsImgIDX.LengthDelay);
            

        }

        protected override void Button_Click(object sender, UIMouseEventArgs e)
        {
            // The flow needs a probe and a Yes to the SR_175 prompt; the NVP then comes from
            // stored settings on a local unit or from the keypad on a remote one.
            bool isLocal = mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal();
            bool isProbePresent = mAbstractActionController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.IsProbePresent() ;
            if (isProbePresent)
            {
                DialogResult result = mAbstractActionController.SigmaMessageBox.ShowMessageBox(string.Empty, mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.SR_175), MessageBoxIcon.None, MessageBoxButtons.YesNo);
                if (ViewUtilityCrossCut.IsDialogResultOkOrYes(result))
                {
                    // Starts at 0, so the remote keypad opens with "0" as its text.
                    float nvp = 0;
                    bool isDataValid = false;
                    if (isLocal)
                    {
                        // Sync. LabelUIController mode 
                        mAbstractActionController.ModelMediatorFacade.LabelUiOps.SetToSimpleLabelIfLbt(); 
                         
                        // A local unit uses the NVP already stored in the copper cable settings,
                        // with no prompt.
                        ConsolidatedSettings dbNVP = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
                        nvp = dbNVP.TestSettingsCu.cableDbData.NVP ;
                        isDataValid = true;

                    }
                    else
                    {
                        KeyboardInputOutputData keyIOData = mAbstractActionController.ViewKeyboardInputBox.ShowMultilineKeyboard(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.SR_19), nvp.ToString(), false, KeyboardMode.Numeric);
                        // A cancelled keypad leaves isDataValid false, so no test runs and nothing
                        // is shown.
                        if (keyIOData.IsDataAccepted)
                        {
                            bool isSyntaxValid = false;
                            try
                            {
                                // Convert.ToSingle parses with the current culture; if it throws,
                                // the fetch and save below are skipped and the stored settings are
                                // unchanged.
                                nvp = Convert.ToSingle(keyIOData.DataStringTrimmed); 
                                //Set new NVP

                                ConsolidatedSettings dbNVP = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
                                dbNVP.TestSettingsCu.cableDbData.NVP = nvp; 
                                // Saved to memory and file before the test, so the entered NVP is
                                // also kept for later tests.
                                mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.PushDataToMemoryAndFile(dbNVP); 

                                isDataValid = true;

                               
                            }
                            catch (FormatException)
                            {
                                // isSyntaxValid is set true when parsing fails, and that triggers
                                // the SR_361 message below.
                                isSyntaxValid = true ; 

                            }
                            catch (OverflowException)
                            {
                                isSyntaxValid = true; 
                            }

                            if (isSyntaxValid)
                            {
                                mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.SR_361));
                            }
                            
                            
                        }
                    }
                    if (isDataValid)
                    {
                        // The device state is set and the managed settings are copied to the
                        // unmanaged side before the test starts, so the test runs with the NVP
                        // just read or saved.
                        mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.DeviceState = DeviceState.ToolsLengthAndDelay;
                         
                        //Push setting to unmanaged
                        mAbstractActionController.AutoTestOps.PushManagedTestSettingsToTestSettingsUnmanaged(); 


                        mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Copperware.PerformToolsLengthAndDelay(nvp);
                        // Shown modally while the length-and-delay test runs.
                        mAbstractActionController.SigmaMessageBox.ShowModalMode(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.SR_176));
                        // A local result is kept but marked unsaved; a remote result is discarded.
                        if (isLocal)
                        {
                            mAbstractActionController.AutoTestOps.SetResultToUnSaved();
                        }
                        else
                        {
                            mAbstractActionController.AutoTestOps.DiscardTestResult(); 
                        }
                    }
                }
            }
            else
            {
                // No probe present: only the SR_336 message is shown.
                mAbstractActionController.SigmaMessageBox.ShowMessageBox(string.Empty, mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.SR_336), MessageBoxIcon.None, MessageBoxButtons.OK);

            }
        }
    } // End of CopperLengthDelayButton 


    class CopperWiremapButton : ABaseToolButton
    {
        protected override void protConfigToolButton()
        {
            this.Button.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.SR_12, true);
            
            this.Button.Image = ThemeManager.GetImageFromToolsImgList(ToolsImgIDX.Wiremap);
        }

        /// <summary>
        /// Runs only on a local unit; a click on a remote unit does nothing.
        /// </summary>
        protected override void Button_Click(object sender, UIMouseEventArgs e)
        {
            bool isLocal = mAbstractActionController.ModelMediatorFacade.UnitInfo.IsLocal();
            // The far-end unit must be connected, otherwise SR_94 is shown and no test starts.
            bool isFarEndNTActivated = mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.IsFarEndConnected();
            if (isLocal)
            {
                if (isFarEndNTActivated)
                {
                    // Sync. LabelUIController mode 
                    mAbstractActionController.ModelMediatorFacade.LabelUiOps.SetToSimpleLabelIfLbt(); 

                    // The label UI is set to simple-label mode first, then the wiremap test starts
                    // and the SR_176 modal is shown.
                    mAbstractActionController.AutoTestOps.performWiremapFromTools();
                    mAbstractActionController.SigmaMessageBox.ShowModalMode(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.SR_176));
                }
                else
                {
                    mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.SR_94));
                }
            }
        }
    } // End of CopperWiremapButton

    class CopperContinuosAutotestButton : ABaseToolButton
    {

        protected override void protConfigToolButton()
        {
            this.Button.Text = "Continuos Autotest";
            
            this.Button.Image = ThemeManager.GetImageFromToolsImgList(ToolsImgIDX.ContinuosAT);
        }

        protected override void Button_Click(object sender, UIMouseEventArgs e)
        {
            throw new Exception("Not implemented yet");
        }

    } // End of CopperContinuosAutotestButton

    class CopperLearnNVPButton : ABaseToolButton
    {

        protected override void protConfigToolButton()
        {
            this.Button.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.SR_151, true);
            
            this.Button.Image = ThemeManager.GetImageFromToolsImgList(ToolsImgIDX.LearnNVP);
        }

        /// <summary>
        /// Same probe check and SR_175 confirmation as length and delay, but on Yes it only moves
        /// to the Learn NVP page.
        /// </summary>
        protected override void Button_Click(object sender, UIMouseEventArgs e)
        {
            bool isProbePresent = mAbstractActionController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.IsProbePresent();
            if (isProbePresent)
            {
                DialogResult result = mAbstractActionController.SigmaMessageBox.ShowMessageBox(string.Empty, mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.SR_175), MessageBoxIcon.None, MessageBoxButtons.YesNo);
                if (ViewUtilityCrossCut.IsDialogResultOkOrYes(result))
                {
                    
                    mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Tools_Learn_NVP);
                    
                }
            }
            else
            {
                mAbstractActionController.SigmaMessageBox.ShowMessageBox(string.Empty, mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.SR_336), MessageBoxIcon.None, MessageBoxButtons.OK);
            }
        }
    } // End of CopperLearnNVPButton 

    class AboutUsButton : ABaseToolButton
    {

        protected override void protConfigToolButton()
        {
            this.Button.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.SR_152, true);
             
            this.Button.Image = ThemeManager.GetImageFromToolsImgList(ToolsImgIDX.About);
        }

        /// <summary>
        /// Only moves the state machine to the About page.
        /// </summary>
        protected override void Button_Click(object sender, UIMouseEventArgs e)
        {
            mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Tools_About_Us);
        }
    }  // End of AboutUsButton 

    class CopperFactoryCalibButton : ABaseToolButton
    { 
        protected override void protConfigToolButton()
        {
            this.Button.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.SR_371, true);
            
            this.Button.Image = ThemeManager.GetImageFromToolsImgList(ToolsImgIDX.FactoryCalibration);
        }

        /// <summary>
        /// Asks for a numeric code on the keypad; a cancelled keypad or a failed check leaves the
        /// app running with no message.
        /// </summary>
        protected override void Button_Click(object sender, UIMouseEventArgs e)
        {
            KeyboardInputOutputData keyIOData = mAbstractActionController.ViewKeyboardInputBox.ShowMultilineKeyboard("", "", false, KeyboardMode.Numeric);
  
            if (keyIOData.IsDataAccepted)
            {
                // Perform Login authentication
                string passwdPlain = keyIOData.DataStringTrimmed + GlobalConstants.LAB_PASSWORD_HASH_SALT;
                // The entered text with the salt constant appended is checked by VerifyHash
                // against the stored hash constant.
                if (mAbstractActionController.ModelMediatorFacade.CryptoHashOps.VerifyHash(passwdPlain, GlobalConstants.FACTORY_CALIB_PASSWD_HASH))
                {
                   
                    // The calibration program is started before the controller shuts down, so the
                    // launch happens while the app is still running.
                    System.Diagnostics.Process.Start(@"\ResidentFlash2\Sigma\App\FactoryCalibration.exe", "");
                    Thread.Sleep(100);
                    mAbstractActionController.ControllerOps_ShutdownActionController();   
                   
                } 
            }
          
        }
    } // End of CopperFactoryCalibButton 

    class CopperResetProbeButton : ABaseToolButton
    {
        protected override void protConfigToolButton()
        {
            this.Button.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.SR_153, true);
            
            this.Button.Image = ThemeManager.GetImageFromToolsImgList(ToolsImgIDX.ResetProbe);
        }

        /// <summary>
        /// Works only with a link probe; any other probe gets the SR_244 message.
        /// </summary>
        protected override void Button_Click(object sender, UIMouseEventArgs e)
        {
            bool isLinkProbe = mAbstractActionController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.IsLinkProbe();
            if (isLinkProbe)
            {
                DialogResult result = mAbstractActionController.SigmaMessageBox.ShowMessageBox(string.Empty, mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.SR_227), MessageBoxIcon.Question, MessageBoxButtons.YesNo);
                if (ViewUtilityCrossCut.IsDialogResultOkOrYes(result))
                {
                    // The reset result picks the message: true shows SR_246, false shows SR_245.
                    bool retVal = mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Copperware.resetCat6aLinkProbeCount();
                    if (retVal)
                    {
                        mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.SR_246));
                    }
                    else
                    {
                        mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.SR_245));
                    }
                    
                }
            }
            else
            {
                mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.SR_244));
                 
            }
        }
    } // End of CopperResetProbeButton 

    class FiberSetReferenceButton : ABaseToolButton
    {

        protected override void protConfigToolButton()
        {
            this.Button.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.SR_149, true);
            this.Button.Image = ThemeManager.GetImageFromToolsImgList(ToolsImgIDX.SetReference);
             
        }

        /// <summary>
        /// Moves to the fiber set-reference page only when a fiber probe is fitted; otherwise
        /// SR_313 is shown.
        /// </summary>
        protected override void Button_Click(object sender, UIMouseEventArgs e)
        {
            if (mAbstractActionController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.IsFiberProbe())
            {
                mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Tools_Fiber_Set_Reference);

            }
            else
            {
                mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.SR_313));
                
            }
          
        }
    }// End of FiberSetReferenceButton 
}
