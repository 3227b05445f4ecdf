/*
 * Shows a licensing settings screen that lists which feature licences are installed on the unit
 * and which of a fixed set are still available, and opens the activation and removal screens.
 * Before each show, SetupBeforeShow rebuilds availableLicFeatures with populate_lic_array and
 * calls Updatelictable. Updatelictable reads licence details from the flash folder, lists those
 * valid for this device, and removes each one from availableLicFeatures through
 * updateinstlic_and_getavailablelic with action 0. It then calls the same method with action 1 to
 * get the text for the remaining entries. Navigation goes through the state machine controller
 * held on CommonView, and all messages use localized strings.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Renvaren.UIElements;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using BelnoLor.Common;
using Sigma.Model.Data;
using Sigma.Model.Localization;
using Sigma.Model.Interfaces;


using BelnoLor.Skins;

namespace BelnoLor.Tools
{
    /// <summary>
    /// Settings screen listing installed and still available feature licences. It also gives access
    /// to licence activation, licence removal and the unit serial number.
    /// </summary>
    public class ToolsUpgrade : CommonView, IViewCommonSetupBeforeShow, IChangeThemeDynamic
    {
        private IContainer components;
        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
	    private UIGridPanel uiGridPanel;
        private UIGridPanel uiGridPanelButtonFooter;
        private UIButton uiButtonBack;
        private UIButton uiButtonInfo;
        private UIButton uiButtonConfirm;
        private UIPanel uiPanel;
        private UILabel uiLabelInstLic;
        private UITextBox uiTextBoxInstLic;
        private UITextBox uiTextBoxAvailableLic;
        private UILabel uiLabelAvailLic;
        private UIPanel uiPanelButtonActivateLic;
        private UILabel uiLabelActivateLic;
        private UIImage uiImageActivateLicArrow;
        private UIPanel uiPanelButtonDeleteLic;
        private UILabel uiLabelDeleteLic;
        private UIImage uiImageDeleteLicArrow;

        /// <summary>
        /// Identifies one licence by its option and type pair.
        /// </summary>
        public struct licfeature
        {
            /// <summary>
            /// Option and type are passed together to GetLicText to get display text, and are
            /// matched as a pair against LicenseDetails entries.
            /// </summary>
            public  int featureoption;
            public  int featuretype;
        }
        /// <summary>
        /// Shared between SetupBeforeShow, which replaces it with a new list, and
        /// updateinstlic_and_getavailablelic, which removes installed entries from it and renders
        /// what remains.
        /// </summary>
        public List<licfeature> availableLicFeatures = new List<licfeature>();


        public ToolsUpgrade()
        {
            InitializeComponent();
            // Theming runs after InitializeComponent so that the created controls exist to be
            // styled.
            initThemesLocal();
            // Events are attached after InitializeComponent because the handlers hook controls
            // created there. Calling initEvents a second time would attach every handler twice.
            initEvents();

        }

        /// <summary>
        /// Sets each control's style and its footer and arrow images. The back image set here is
        /// replaced again in SetupBeforeShow, depending on whether the unit is locked.
        /// </summary>
        public void initThemesLocal()
        {

            // Local automations theming
            ThemeManager.applyUIElementControlTheme(uiElementPanelControl);
            ThemeManager.applyUITextBoxTheme(uiTextBoxInstLic);
            ThemeManager.applyUITextBoxTheme(uiTextBoxAvailableLic);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonBack);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonInfo);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonConfirm);
            ThemeManager.applyUIPanelTheme(uiPanel);
            ThemeManager.applyUIPanelTheme(uiPanelButtonActivateLic);
            ThemeManager.applyUIPanelTheme(uiPanelButtonDeleteLic);
            ThemeManager.applyUIImageTheme(uiImageActivateLicArrow);
            ThemeManager.applyUIImageTheme(uiImageDeleteLicArrow);
            ((UILabel)uiButtonBack).Image = ThemeManager.GetImageFromFooterButtonImgList(BelnoLor.Skins.AbstractSkinTemplate.FooterButtonImgIDX.Back);
            ((UILabel)uiButtonInfo).Image = ThemeManager.GetImageFromFooterButtonImgList(BelnoLor.Skins.AbstractSkinTemplate.FooterButtonImgIDX.Info);
            // Both panel buttons use the same right-arrow image, so they look alike apart from
            // their labels.
            uiImageActivateLicArrow.Image = ThemeManager.GetImageFromMiscImgList(BelnoLor.Skins.MiscImgIDX.Arrow_Right);
            uiImageDeleteLicArrow.Image = ThemeManager.GetImageFromMiscImgList(BelnoLor.Skins.MiscImgIDX.Arrow_Right);
        }
        public void initEvents()
        {
            ((UIElement)uiButtonBack).Click += new UIMouseEventHandler(uiButtonBack_Click);
            ((UIElement)uiButtonInfo).Click += new UIMouseEventHandler(uiButtonInfo_Click);
            ((UIElement)uiPanelButtonActivateLic).Click += new UIMouseEventHandler(uiPanelButtonActivateLic_Click);
            ((UIElement)uiPanelButtonDeleteLic).Click += new UIMouseEventHandler(uiPanelButtonDeleteLic_Click);
        }

        /// <summary>
        /// BackPrevUIState returns to whichever state the state machine held before this screen.
        /// </summary>
        private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            // Back does nothing while the unit is locked, so the user stays on this screen.
            if( !CommonView.mAbstractActionController.ModelMediatorFacade.LicensingOps.Isunitlocked )
                CommonView.mIStateMachineController.BackPrevUIState();


        }

        private void uiButtonInfo_Click(object sender, UIMouseEventArgs e)
        {
            // Shows the serial number of the near device only.
            DualDeviceInfoManaged deviceInfo = CommonView.mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.GetManagedDualDeviceInfo();
            // The message is the localized SIWU_UNITS string, one space, then the serial number,
            // all on one line.
            CommonView.mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(CommonView.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.SIWU_UNITS) + " " + deviceInfo.NearDeviceInfo.SerialNumber);
           
            
        }



        /// <summary>
        /// Three outcomes are possible: a missing-folder message, a no-features message, or a move
        /// to Setup_LicenseCopy. The folder test and the licence check use the same path.
        /// </summary>
        private void uiPanelButtonActivateLic_Click(object sender, UIMouseEventArgs e)
        {
           
                // A missing drive folder gets its own message, shown before any licence check is
                // made.
                if (Directory.Exists("\\Hard Disk\\Features\\"))
                {


                    // Moves to the new licence screen only if a valid licence is found in the
                    // drive folder.
                    if (CommonView.mAbstractActionController.ModelMediatorFacade.LicensingOps.Checkifvalidlicexists("\\Hard Disk\\Features\\"))
                        CommonView.mIStateMachineController.SetCurrentState(UIStates.Setup_LicenseCopy);

                    else
                     CommonView.mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(CommonView.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.SIWU_NO_FEATURES_FOR_UPGRADE));

                }
                else
                    CommonView.mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(CommonView.mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(LanguageKey.SIWU_NO_USBDFOUND));


            
        }


        /// <summary>
        /// InitializeComponent creates the panel that raises this with Visible set to false, so
        /// this handler runs only once that panel is made visible.
        /// </summary>
        private void uiPanelButtonDeleteLic_Click(object sender, UIMouseEventArgs e)
        {

            // Opens the licence removal screen with no checks made here.
            CommonView.mIStateMachineController.SetCurrentState(UIStates.Setup_DeleteLic);


        }

        /// <summary>
        /// Rebuilds both lists on every show, so the text boxes reflect the licence folder's
        /// contents at that moment rather than at construction.
        /// </summary>
        public void SetupBeforeShow()
        {

            // The back image is hidden while the unit is locked, matching the click handler that
            // ignores back in that state.
            if (!CommonView.mAbstractActionController.ModelMediatorFacade.LicensingOps.Isunitlocked)
                ((UILabel)uiButtonBack).Image = ThemeManager.GetImageFromFooterButtonImgList(BelnoLor.Skins.AbstractSkinTemplate.FooterButtonImgIDX.Back);
            else
                ((UILabel)uiButtonBack).Image = null;
            // Rebuild the available list before filling the tables, because Updatelictable removes
            // each installed licence from it. Without this reset, licences removed on an earlier
            // show would stay missing from the available list.
            availableLicFeatures = populate_lic_array();
            Updatelictable();
        }

        /// <summary>
        /// Fills the installed box directly and fills the available box from whatever
        /// availableLicFeatures holds after installed entries are removed. This relies on the
        /// caller having reset that list first, as SetupBeforeShow does.
        /// </summary>
        public void Updatelictable()
        {
            LicenseDetails[] LD = new LicenseDetails[20];
            string strtext = "";
            List<string> stringlist = new List<string>();




            // Reads from the resident flash folder, which is a different path from the one the
            // activate handler checks. The array this returns replaces the 20-entry array
            // allocated above.
            LD = CommonView.mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common.GetLicdetails("\\ResidentFlash3\\Features\\");

            populate_lic_array();
            // The loop bound is the length of the returned array, not the 20 allocated earlier.
            for (int i = 0; i < LD.GetLength(0); ++i)
            {
                // The first entry with a null filename ends the list, and no later entries are
                // read.
                if (LD[i].filename == null)               
                    break;
                
                else if (LD[i].validforthisdev)
                {
                    // Entries not valid for this device are skipped entirely. They are not listed
                    // as installed and are not removed from the available list.
                    stringlist.Add(CommonView.mAbstractActionController.ModelMediatorFacade.LicensingOps.GetLicText(LD[i].featureoption, LD[i].featuretype));
                   // The returned empty string is ignored. An installed pair that is not one of
                   // the three fixed pairs leaves availableLicFeatures unchanged.
                   updateinstlic_and_getavailablelic(0, LD[i].featureoption, LD[i].featuretype);
                }

            }



            // Entries are sorted by their display text, and each is followed by a blank line. For
            // example, installed texts "B" and "A" become "A\n\nB\n\n".
            stringlist.Sort();
            for (int i = 0; i < stringlist.Count; i++)
            {
                // Inserting at strtext.Length appends the text to the end of the string.
                strtext = strtext.Insert(strtext.Length, stringlist[i] + "\n\n");
            }


           ((UIControl)uiTextBoxInstLic).Text = strtext;

            ((UIControl)uiTextBoxAvailableLic).Text = updateinstlic_and_getavailablelic(1, 0, 0);

        }


        /// <summary>
        /// Builds the fixed list of licences this screen can offer, in three entries: option 2 type
        /// 1, option 3 type 1, and option 1 type 2. A new list is returned on each call.
        /// </summary>
        public List<licfeature> populate_lic_array()
        {

            // lf is a struct, so each Add stores a copy. Reusing lf for every entry therefore does
            // not make the entries share values.
            List<licfeature> returnarray = new List<licfeature>();
            licfeature lf;
            // i = 0 gives option 2 and i = 1 gives option 3, both with type 1.
            for (int i = 0; i < 2; i++)
            {
                lf.featuretype = 1;
                lf.featureoption = i + 2;
                returnarray.Add(lf);

            }
            // The last entry is option 1, type 2, giving the order (2,1), (3,1), (1,2). This order
            // does not affect the display, because action 1 sorts the texts.
            lf.featuretype = 2;
            lf.featureoption = 1;
            returnarray.Add(lf);

            return returnarray;
        }


        /// <summary>
        /// Action 0 removes the entry matching both featureoption and featuretype and returns an
        /// empty string. Action 1 returns the text of the remaining available licences. Any other
        /// action returns an empty string.
        /// </summary>
        public string updateinstlic_and_getavailablelic(int action, int featureoption, int featuretype)
        {

            if (action == 0)
            {
                // Remove deletes the first element whose fields are equal to the given struct.
                // Because the fixed list holds each pair once, at most one entry matches here.
                for (int i = 0; i < availableLicFeatures.Count; ++i)
                {
                    // An entry matches only when both the type and the option are equal.
                    if ((featuretype == availableLicFeatures[i].featuretype) && (featureoption == availableLicFeatures[i].featureoption))
                        availableLicFeatures.Remove(availableLicFeatures[i]);
                }

                return "";
            }
            else if (action == 1)          
            {

                List<string> stringlist = new List<string>();
                string strtext = "";

                // Each remaining pair is turned into text by GetLicText. For example, if only
                // (1,2) remains, the box shows that one text followed by a blank line.
                for (int i = 0; i < availableLicFeatures.Count; ++i)
                    stringlist.Add(CommonView.mAbstractActionController.ModelMediatorFacade.LicensingOps.GetLicText(availableLicFeatures[i].featureoption, availableLicFeatures[i].featuretype));

                // Sorted the same way as the installed list, so both boxes use one ordering.
                stringlist.Sort();
                for (int i = 0; i < stringlist.Count; i++)
                {
                    strtext = strtext.Insert(strtext.Length, stringlist[i] + "\n\n");
                }

                return strtext;
            }
            // Unknown action values change nothing and give an empty box if their result is
            // displayed.
            return "";
        }
        #region IChangeThemeDynamic
        /// <summary>
        /// Reapplies fonts and label texts when the language or theme changes. The text boxes use a
        /// 9 pt font.
        /// </summary>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {

            // The 9 pt size overrides the 8 pt Tahoma set on both text boxes in
            // InitializeComponent.
            ThemeManager.applyUITextBoxTheme(uiTextBoxAvailableLic, FontTypeSizeE.Pt9);
            ThemeManager.applyUITextBoxTheme(uiTextBoxInstLic, FontTypeSizeE.Pt9);
            // The inline list captions use the regular label style, while the labels inside the
            // two panel buttons use the header style.
            ThemeManager.applyUILabelRegularTheme(uiLabelInstLic);
            ThemeManager.applyUILabelRegularTheme(uiLabelAvailLic);
            ThemeManager.applyUILabelHeaderTheme(uiLabelActivateLic);
            ThemeManager.applyUILabelHeaderTheme(uiLabelDeleteLic);
            ((UIControl)uiLabelActivateLic).Text = langMgr.GetString(LanguageKey.SIWU_ACTIVATE_LIC);
            ((UIControl)uiLabelAvailLic).Text = langMgr.GetString(LanguageKey.SIWU_AVAILABLE_LIC);
            ((UIControl)uiLabelDeleteLic).Text = langMgr.GetString(LanguageKey.SIWU_DELETE_LIC);
            ((UIControl)uiLabelInstLic).Text = langMgr.GetString(LanguageKey.SIWU_INSTALLED_LIC);

        }
        #endregion
        /// <summary>
        /// Disposes the designer components before the base class cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components are released only on the explicit disposing path and when set.
            // InitializeComponent does not create them, and base.Dispose runs in every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiGridPanel = new Renvaren.UIElements.UIGridPanel();
            this.uiGridPanelButtonFooter = new Renvaren.UIElements.UIGridPanel();
            this.uiButtonBack = new Renvaren.UIElements.UIButton();
            this.uiButtonInfo = new Renvaren.UIElements.UIButton();
            this.uiButtonConfirm = new Renvaren.UIElements.UIButton();
            this.uiPanel = new Renvaren.UIElements.UIPanel();
            this.uiLabelInstLic = new Renvaren.UIElements.UILabel();
            this.uiTextBoxInstLic = new Renvaren.UIElements.UITextBox();
            this.uiTextBoxAvailableLic = new Renvaren.UIElements.UITextBox();
            this.uiLabelAvailLic = new Renvaren.UIElements.UILabel();
            this.uiPanelButtonActivateLic = new Renvaren.UIElements.UIPanel();
            this.uiLabelActivateLic = new Renvaren.UIElements.UILabel();
            this.uiImageActivateLicArrow = new Renvaren.UIElements.UIImage();
            this.uiPanelButtonDeleteLic = new Renvaren.UIElements.UIPanel();
            this.uiLabelDeleteLic = new Renvaren.UIElements.UILabel();
            this.uiImageDeleteLicArrow = new Renvaren.UIElements.UIImage();
            ((Renvaren.UIElements.Controls.UIElementControl)(this.uiElementPanelControl)).SuspendElementLayout();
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
            this.uiGridPanel.Children.Add(this.uiPanel, 0, 0);
            this.uiGridPanel.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 450);
            this.uiGridPanel.Name = "uiGridPanel";
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanel.Rows.Add(new Renvaren.UIElements.GridLinePosition(60D, Renvaren.UIElements.GridLineValueType.Absolute, true));
            // 
            // uiGridPanelButtonFooter
            // 
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonBack, 0, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonInfo, 1, 0);
            this.uiGridPanelButtonFooter.Children.Add(this.uiButtonConfirm, 2, 0);
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelButtonFooter.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 60);
            this.uiGridPanelButtonFooter.Name = "uiGridPanelButtonFooter";
            this.uiGridPanelButtonFooter.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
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
            // uiButtonInfo
            // 
            this.uiButtonInfo.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonInfo.IsFocusable = false;
            this.uiButtonInfo.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonInfo.Name = "uiButtonInfo";
            this.uiButtonInfo.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonInfo.TabIndex = 1;
            // 
            // uiButtonConfirm
            // 
            this.uiButtonConfirm.BorderColor = System.Drawing.Color.DarkSlateGray;
            this.uiButtonConfirm.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiButtonConfirm.IsFocusable = false;
            this.uiButtonConfirm.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 60);
            this.uiButtonConfirm.Name = "uiButtonConfirm";
            this.uiButtonConfirm.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonConfirm.TabIndex = 2;
            // 
            // uiPanel
            // 
            this.uiPanel.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.None;
            this.uiPanel.BorderColor = System.Drawing.Color.Silver;
            this.uiPanel.BorderThickness = 2;
            this.uiPanel.Children.Add(this.uiLabelInstLic);
            this.uiPanel.Children.Add(this.uiTextBoxInstLic);
            this.uiPanel.Children.Add(this.uiTextBoxAvailableLic);
            this.uiPanel.Children.Add(this.uiLabelAvailLic);
            this.uiPanel.Children.Add(this.uiPanelButtonActivateLic);
            this.uiPanel.Children.Add(this.uiPanelButtonDeleteLic);
            this.uiPanel.EnableScroll = false;
            this.uiPanel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 390);
            this.uiPanel.Name = "uiPanel";
            this.uiPanel.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanel.RoundedCornerRadius = 10;
            this.uiPanel.TabIndex = 1;
            // 
            // uiLabelInstLic
            // 
            this.uiLabelInstLic.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 21, 0, 0, 103, 15);
            this.uiLabelInstLic.Name = "uiLabelInstLic";
            this.uiLabelInstLic.TabIndex = 2;
            this.uiLabelInstLic.Text = "Installed License(s)";
            // 
            // uiTextBoxInstLic
            // 
            this.uiTextBoxInstLic.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.Vertical;
            this.uiTextBoxInstLic.DefaultTextFont = new System.Drawing.Font("Tahoma", 8F);
            this.uiTextBoxInstLic.Font = new System.Drawing.Font("Tahoma", 8F);
            this.uiTextBoxInstLic.IsFocusable = false;
            this.uiTextBoxInstLic.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 44, 0, 0, 243, 95);
            this.uiTextBoxInstLic.Multiline = true;
            this.uiTextBoxInstLic.Name = "uiTextBoxInstLic";
            this.uiTextBoxInstLic.ReadOnly = true;
            this.uiTextBoxInstLic.ScrollBarsMode = Renvaren.UIElements.ScrollBarsMode.OverContent;
            this.uiTextBoxInstLic.ScrollBarsVisibility = System.Windows.Forms.ScrollBars.Vertical;
            this.uiTextBoxInstLic.TabIndex = 1;
            this.uiTextBoxInstLic.Text = "U";
            this.uiTextBoxInstLic.TextSelectionMode = Renvaren.UIElements.UITextBoxSelectionMode.None;
            // 
            // uiTextBoxAvailableLic
            // 
            this.uiTextBoxAvailableLic.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.Vertical;
            this.uiTextBoxAvailableLic.DefaultTextFont = new System.Drawing.Font("Tahoma", 8F);
            this.uiTextBoxAvailableLic.Font = new System.Drawing.Font("Tahoma", 8F);
            this.uiTextBoxAvailableLic.IsFocusable = false;
            this.uiTextBoxAvailableLic.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 169, 0, 0, 243, 95);
            this.uiTextBoxAvailableLic.Multiline = true;
            this.uiTextBoxAvailableLic.Name = "uiTextBoxAvailableLic";
            this.uiTextBoxAvailableLic.ReadOnly = true;
            this.uiTextBoxAvailableLic.ScrollBarsMode = Renvaren.UIElements.ScrollBarsMode.OverContent;
            this.uiTextBoxAvailableLic.ScrollBarsVisibility = System.Windows.Forms.ScrollBars.Vertical;
            this.uiTextBoxAvailableLic.TabIndex = 1;
            this.uiTextBoxAvailableLic.Text = "U";
            this.uiTextBoxAvailableLic.TextSelectionMode = Renvaren.UIElements.UITextBoxSelectionMode.None;
            // 
            // uiLabelAvailLic
            // 
            this.uiLabelAvailLic.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 9, 147, 0, 0, 105, 15);
            this.uiLabelAvailLic.Name = "uiLabelAvailLic";
            this.uiLabelAvailLic.TabIndex = 2;
            this.uiLabelAvailLic.Text = "Available License(s)";
            // 
            // uiPanelButtonActivateLic
            // 
            this.uiPanelButtonActivateLic.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelButtonActivateLic.BorderThickness = 2;
            this.uiPanelButtonActivateLic.Children.Add(this.uiLabelActivateLic);
            this.uiPanelButtonActivateLic.Children.Add(this.uiImageActivateLicArrow);
            this.uiPanelButtonActivateLic.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 9, 287, 12, 39, 243, 56);
            this.uiPanelButtonActivateLic.Name = "uiPanelButtonActivateLic";
            this.uiPanelButtonActivateLic.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanelButtonActivateLic.RoundedCornerRadius = 10;
            this.uiPanelButtonActivateLic.TabIndex = 3;
            // 
            // uiLabelActivateLic
            // 
            this.uiLabelActivateLic.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.uiLabelActivateLic.ForeColor = System.Drawing.Color.Cyan;
            this.uiLabelActivateLic.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 13, 17, 0, 0, 110, 14);
            this.uiLabelActivateLic.Name = "uiLabelActivateLic";
            this.uiLabelActivateLic.Text = "Activate License(s)";
            // 
            // uiImageActivateLicArrow
            // 
            this.uiImageActivateLicArrow.BorderColor = System.Drawing.Color.Black;
            this.uiImageActivateLicArrow.BorderThickness = 1;
            this.uiImageActivateLicArrow.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiImageActivateLicArrow.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 197, 12, 0, 0, 30, 30);
            this.uiImageActivateLicArrow.Name = "uiImageActivateLicArrow";
            this.uiImageActivateLicArrow.TabIndex = 1;
            // 
            // uiPanelButtonDeleteLic
            // 
            this.uiPanelButtonDeleteLic.BorderColor = System.Drawing.Color.Silver;
            this.uiPanelButtonDeleteLic.BorderThickness = 2;
            this.uiPanelButtonDeleteLic.Children.Add(this.uiLabelDeleteLic);
            this.uiPanelButtonDeleteLic.Children.Add(this.uiImageDeleteLicArrow);
            this.uiPanelButtonDeleteLic.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 9, 255, 12, 71, 243, 56);
            this.uiPanelButtonDeleteLic.Name = "uiPanelButtonDeleteLic";
            this.uiPanelButtonDeleteLic.Padding = new Renvaren.UIElements.Thickness(2);
            this.uiPanelButtonDeleteLic.RoundedCornerRadius = 10;
            this.uiPanelButtonDeleteLic.TabIndex = 3;
            this.uiPanelButtonDeleteLic.Visible = false;
            // 
            // uiLabelDeleteLic
            // 
            this.uiLabelDeleteLic.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.uiLabelDeleteLic.ForeColor = System.Drawing.Color.Cyan;
            this.uiLabelDeleteLic.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 10, 16, 0, 0, 99, 14);
            this.uiLabelDeleteLic.Name = "uiLabelDeleteLic";
            this.uiLabelDeleteLic.Text = "Delete License(s)";
            // 
            // uiImageDeleteLicArrow
            // 
            this.uiImageDeleteLicArrow.BorderColor = System.Drawing.Color.Black;
            this.uiImageDeleteLicArrow.BorderThickness = 1;
            this.uiImageDeleteLicArrow.ImageTransparentColor = System.Drawing.Color.Black;
            this.uiImageDeleteLicArrow.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 197, 12, 0, 0, 30, 30);
            this.uiImageDeleteLicArrow.Name = "uiImageDeleteLicArrow";
            this.uiImageDeleteLicArrow.TabIndex = 1;
            // 
            // ToolsUpgrade
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.uiElementPanelControl);
            this.Name = "ToolsUpgrade";
            this.Size = new System.Drawing.Size(272, 450);
            ((Renvaren.UIElements.Controls.UIElementControl)(this.uiElementPanelControl)).ResumeElementLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
