/*
 * Lets the user pick which of five crossover wiremap options are on, and saves the choice into the
 * copper test settings. Each time the view is to be shown, SetupBeforeShow reads the stored
 * settings, picks the A or B image set from the cable pairing type, and enables only the options
 * the crossover factory reports as available, greying out the rest. It then ticks the boxes from
 * the stored flags. Clicking an image button toggles the checkbox above it. Confirm turns the
 * checked boxes into one flag set, rejects an empty set, saves it to memory and file, returns to
 * the previous UI state and pushes the settings to remote; Back returns without saving.
 */
using System.Text;
using System.Windows.Forms;
using Renvaren.UIElements;
using Sigma.Controller;
using Sigma.Model.Data;
using Sigma.Model.ViewMind;
using BelnoLor.Skins;
using BelnoLor.Common;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;

namespace BelnoLor.Setup.Profile
{
    public partial class CrossOverConfigMenu : CommonView, IViewCommonSetupBeforeShow, IChangeThemeDynamic
    {
        /// <summary>
        /// InitializeComponent has to run first, because the theme and event setup below touch
        /// controls it creates and would hit null fields otherwise.
        /// </summary>
        public CrossOverConfigMenu()
        {
            InitializeComponent();

            initThemesLocal();
            initEvents();

        }

        /// <summary>
        /// Styles the outer panel, the three footer buttons and the body panel, styles crossover
        /// buttons 0 to 3 as image buttons, and gives the Back and Confirm footer buttons their
        /// icons; the middle footer button gets a style but no image.
        /// </summary>
        public void initThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(uiElementPanelControl);

            ThemeManager.applyUIButtonThemeFooterButton(uiButtonBack);
            ThemeManager.applyUIButtonThemeFooterButton(uibtnMiddle);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonConfirm);
            ThemeManager.applyUIPanelTheme(uiPanelBody);
            ThemeManager.applyUIImageButtonTheme(uiButtonCrossover1);
            ThemeManager.applyUIImageButtonTheme(uiButtonCrossover3);
            ThemeManager.applyUIImageButtonTheme(uiButtonCrossover0);
            ThemeManager.applyUIImageButtonTheme(uiButtonCrossover2);
            
            uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
            uiButtonConfirm.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Okay);
        }

        
        /// <summary>
        /// Runs once from the constructor; a second call would attach every handler twice, so each
        /// image click would toggle its box twice and leave it unchanged.
        /// </summary>
        public void initEvents()
        {
            uiButtonBack.Click += new UIMouseEventHandler(uiButtonBack_Click);
            uiButtonConfirm.Click += new UIMouseEventHandler(uiButtonConfirm_Click);
            uiButtonCrossover0.Click += new UIMouseEventHandler(uiButtonCrossover0_Click);
            uiButtonCrossover2.Click += new UIMouseEventHandler(uiButtonCrossover2_Click);
            uiButtonCrossover1.Click += new UIMouseEventHandler(uiButtonCrossover1_Click);
            uiButtonCrossover3.Click += new UIMouseEventHandler(uiButtonCrossover3_Click);
            uiButtonCrossover4.Click += new UIMouseEventHandler(uiButtonCrossover4_Click);
          
        }

        /// <summary>
        /// Each crossover image button flips the checkbox that sits in the same grid column one row
        /// above it, so the large picture works as a click target for the small box.
        /// </summary>
        private void uiButtonCrossover4_Click(object sender, UIMouseEventArgs e)
        {
            if (uiCheckBoxCrossover4.Checked == true)
                uiCheckBoxCrossover4.Checked = false;
            else
                uiCheckBoxCrossover4.Checked = true;
        }

        private void uiButtonCrossover3_Click(object sender, UIMouseEventArgs e)
        {
            if (uiCheckBoxcrossover3.Checked == true)
                uiCheckBoxcrossover3.Checked = false;
            else
                uiCheckBoxcrossover3.Checked = true;
            
        }

        private void uiButtonCrossover2_Click(object sender, UIMouseEventArgs e)
        {
            if (uiCheckBoxCrossover2.Checked == true)
                uiCheckBoxCrossover2.Checked = false;
            else
                uiCheckBoxCrossover2.Checked = true;
        }

        private void uiButtonCrossover1_Click(object sender, UIMouseEventArgs e)
        {
            if (uiCheckBoxCrossover1.Checked == true)
                uiCheckBoxCrossover1.Checked = false;
            else
                uiCheckBoxCrossover1.Checked = true;
            
        }

        private void uiButtonCrossover0_Click(object sender, UIMouseEventArgs e)
        {

            if (uiCheckBoxCrossover0.Checked == true)
                uiCheckBoxCrossover0.Checked = false;
            else
                uiCheckBoxCrossover0.Checked = true;
            
        }

        /// <summary>
        /// Builds the selection from scratch rather than from the stored flags. For example, with
        /// boxes 0 and 2 checked the result is CrossOverType0 | CrossOverType2. Only Checked is
        /// tested, so a box that SetupBeforeShow disabled but left checked still adds its flag.
        /// </summary>
        private void uiButtonConfirm_Click(object sender, UIMouseEventArgs e)
        {
            ConsolidatedSettings tmpSettings = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
            // Zero means no flags, so only the boxes that are checked add bits below.
            CrossOverOptions tmpCrossOverOptions = 0;

            if (uiCheckBoxCrossover0.Checked == true)
            {
                tmpCrossOverOptions |= CrossOverOptions.CrossOverType0;
            }
            if (uiCheckBoxCrossover1.Checked == true)
            {
                tmpCrossOverOptions |= CrossOverOptions.CrossOverType1;
            }
            if (uiCheckBoxCrossover2.Checked == true)
            {
                tmpCrossOverOptions |= CrossOverOptions.CrossOverType2;
            }
            if (uiCheckBoxcrossover3.Checked == true)
            {
                tmpCrossOverOptions |= CrossOverOptions.CrossOverType3;
            }
            if (uiCheckBoxCrossover4.Checked == true)
            {
                tmpCrossOverOptions |= CrossOverOptions.CrossOverType4;
            }

            // With nothing selected, a message is shown and the method returns before anything is
            // written, so the stored settings stay as they were and the view stays open.
            if (tmpCrossOverOptions == 0)
            {
                mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk("Select atleast one crossover wiremap");
                return;
            }

            // Only the crossover field of the fetched settings changes; every other value is
            // written back exactly as it was read.
            tmpSettings.TestSettingsCu.Crossoveroptions = tmpCrossOverOptions;

            // Saving happens before navigation, and the remote push comes last, so it sends
            // settings that are already stored.
            mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.PushDataToMemoryAndFile(tmpSettings);

            mIStateMachineController.BackPrevUIState();

            mAbstractActionController.ModelMediatorFacade.PushMessageController.PushSettingsToRemote();
        }

        /// <summary>
        /// Discards any toggles made here; the next SetupBeforeShow reloads the checkboxes from the
        /// stored settings.
        /// </summary>
        private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            mIStateMachineController.BackPrevUIState();
           
        }

        /// <summary>
        /// Rebuilds the whole view from the current settings each time, so changes made elsewhere,
        /// such as the pairing type or limit, show up here.
        /// </summary>
        public void SetupBeforeShow()
        {
            ConsolidatedSettings tmpSettings = mAbstractActionController.ModelMediatorFacade.ManagedTestSetting.FetchData();
            // Starts as false, so T568B and any pairing value not listed in the switch use the B
            // image set; only T568A selects the A set.
            bool tmpCopperTypeAorNot = false;
            switch (tmpSettings.TestSettingsCu.CablePairingType)
            {
                case CablePairingTypeE.T568A: tmpCopperTypeAorNot = true; break;
                case CablePairingTypeE.T568B: tmpCopperTypeAorNot = false; break;
                default: break;
            }
            ICopperCrossover tmpCopperCrossoverFactory = CopperCrossoverViewMindFactory.DefaultCopperCrossover;
            // A bit mask of the options allowed for the current copper test settings; it drives
            // which controls are enabled below.
            CrossOverOptions tmpCrossOverOptionsAvailable = tmpCopperCrossoverFactory.GetAvailableCrossoverOptionsforlimit(tmpSettings.TestSettingsCu);

            if (tmpCopperTypeAorNot)
            {
                uiButtonCrossover0.Image = ThemeManager.GetImageFromCopperImgList(CopperImgIDX.A_Crossover_0);
                uiButtonCrossover1.Image = ThemeManager.GetImageFromCopperImgList(CopperImgIDX.A_Crossover_1);
                uiButtonCrossover2.Image = ThemeManager.GetImageFromCopperImgList(CopperImgIDX.A_Crossover_2);
                uiButtonCrossover3.Image = ThemeManager.GetImageFromCopperImgList(CopperImgIDX.A_Crossover_3);
                uiButtonCrossover4.Image = ThemeManager.GetImageFromCopperImgList(CopperImgIDX.A_Crossover_4);
            }
            else
            {
                uiButtonCrossover0.Image = ThemeManager.GetImageFromCopperImgList(CopperImgIDX.B_Crossover_0);
                uiButtonCrossover1.Image = ThemeManager.GetImageFromCopperImgList(CopperImgIDX.B_Crossover_1);
                uiButtonCrossover2.Image = ThemeManager.GetImageFromCopperImgList(CopperImgIDX.B_Crossover_2);
                uiButtonCrossover3.Image = ThemeManager.GetImageFromCopperImgList(CopperImgIDX.B_Crossover_3);
                uiButtonCrossover4.Image = ThemeManager.GetImageFromCopperImgList(CopperImgIDX.A_Crossover_4);
            }

            // A checkbox and its button share the same test. For example, if the available mask is
            // Type0 | Type1, then pairs 0 and 1 are enabled and pairs 2 to 4 are disabled.
            uiCheckBoxCrossover0.Enabled = ((tmpCrossOverOptionsAvailable & CrossOverOptions.CrossOverType0) > 0);
            uiButtonCrossover0.Enabled = ((tmpCrossOverOptionsAvailable & CrossOverOptions.CrossOverType0) > 0);

            uiCheckBoxCrossover1.Enabled = ((tmpCrossOverOptionsAvailable & CrossOverOptions.CrossOverType1) > 0);
            uiButtonCrossover1.Enabled = ((tmpCrossOverOptionsAvailable & CrossOverOptions.CrossOverType1) > 0);

            uiCheckBoxCrossover2.Enabled = ((tmpCrossOverOptionsAvailable & CrossOverOptions.CrossOverType2) > 0);
            uiButtonCrossover2.Enabled = ((tmpCrossOverOptionsAvailable & CrossOverOptions.CrossOverType2) > 0);

            uiCheckBoxcrossover3.Enabled = ((tmpCrossOverOptionsAvailable & CrossOverOptions.CrossOverType3) > 0);
            uiButtonCrossover3.Enabled = ((tmpCrossOverOptionsAvailable & CrossOverOptions.CrossOverType3) > 0);

            uiCheckBoxCrossover4.Enabled = ((tmpCrossOverOptionsAvailable & CrossOverOptions.CrossOverType4) > 0);
            uiButtonCrossover4.Enabled = ((tmpCrossOverOptionsAvailable & CrossOverOptions.CrossOverType4) > 0);

            // Grey images overwrite the A or B image chosen above. This step must come after both
            // the image choice and the Enabled assignments, or a disabled option would keep its
            // coloured picture.
            if (!uiButtonCrossover0.Enabled)
            {
                uiButtonCrossover0.Image = ThemeManager.GetImageFromCopperImgList(CopperImgIDX.Grey_Crossover_0);
            }
            if (!uiButtonCrossover1.Enabled)
            {
                uiButtonCrossover1.Image = ThemeManager.GetImageFromCopperImgList(CopperImgIDX.Grey_Crossover_1);
            }
            if (!uiButtonCrossover2.Enabled)
            {
                uiButtonCrossover2.Image = ThemeManager.GetImageFromCopperImgList(CopperImgIDX.Grey_Crossover_2);
            }
            if (!uiButtonCrossover3.Enabled)
            {
                uiButtonCrossover3.Image = ThemeManager.GetImageFromCopperImgList(CopperImgIDX.Grey_Crossover_3);
            }
            if (!uiButtonCrossover4.Enabled)
            {
                uiButtonCrossover4.Image = ThemeManager.GetImageFromCopperImgList(CopperImgIDX.Grey_Crossover_4);
            }


            // The checkboxes mirror the stored flags whether or not they are enabled, so a stored
            // but unavailable option shows as checked on a disabled box.
            if ((tmpSettings.TestSettingsCu.Crossoveroptions & CrossOverOptions.CrossOverType0) > 0)
            {
                uiCheckBoxCrossover0.Checked = true;
            }
            else
            {
                uiCheckBoxCrossover0.Checked = false;
            }
            if ((tmpSettings.TestSettingsCu.Crossoveroptions & CrossOverOptions.CrossOverType1) > 0)
            {
                uiCheckBoxCrossover1.Checked = true;
            }
            else
            {
                uiCheckBoxCrossover1.Checked = false;
            }

            if ((tmpSettings.TestSettingsCu.Crossoveroptions & CrossOverOptions.CrossOverType2) > 0)
            {
                uiCheckBoxCrossover2.Checked = true;
            }
            else
            {
                uiCheckBoxCrossover2.Checked = false;
            }
            if ((tmpSettings.TestSettingsCu.Crossoveroptions & CrossOverOptions.CrossOverType3) > 0)
            {
                uiCheckBoxcrossover3.Checked = true;
            }
            else
            {
                uiCheckBoxcrossover3.Checked = false;
            }
            if ((tmpSettings.TestSettingsCu.Crossoveroptions & CrossOverOptions.CrossOverType4) > 0)
            {
                uiCheckBoxCrossover4.Checked = true;
            }
            else
            {
                uiCheckBoxCrossover4.Checked = false;
            }

        }

        /// <summary>
        /// Reapplies the header style to the title label and replaces the designer's
        /// "Configuration" text with the localized string from the given language manager.
        /// </summary>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            ThemeManager.applyUILabelHeaderTheme(uiLabelCrossOverConfig);
            uiLabelCrossOverConfig.Text = langMgr.GetString(LanguageKey.TEXT_CROSSOVER_WIREMAPS_ON);
        
        }
    }
}
