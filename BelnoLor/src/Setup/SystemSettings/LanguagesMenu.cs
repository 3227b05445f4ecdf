/*
 * Shows a settings screen where the user picks one of seventeen interface languages with radio
 * buttons, then confirms or goes back. Two private helpers build parallel arrays, one of radio
 * buttons and one of LanguageID values, and both SetupBeforeShow and the confirm handler walk them
 * by shared index. SetupBeforeShow checks the button for the stored language. Confirm maps the
 * checked button back to an ID, saves it in the system settings, switches the language globally
 * and returns to the previous UI state.
 */
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Renvaren.UIElements;


using BelnoLor.Common;
using Sigma.Model.Interfaces;
using BelnoLor.Skins;
using Sigma.Model.Localization;
using Sigma.Model.Data;


namespace BelnoLor.Setup.SystemSettings
{
    public partial class LanguagesMenu : CommonView, IViewCommonSetupBeforeShow, IChangeThemeDynamic
    {
        public LanguagesMenu()
        {
            // The designer must create the controls first, because the theme and event setup below
            // dereference those fields.
            InitializeComponent();
            initThemesLocal();
            initEvents();
        }
        
        /// <summary>
        /// init themes local and images.
        /// </summary>
        public void initThemesLocal()
        {
            ThemeManager.applyUIElementControlTheme(uiElementPanelControl);
            
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonBack);
            ThemeManager.applyUIButtonThemeFooterButton(uiButton2);
            ThemeManager.applyUIButtonThemeFooterButton(uiButtonConfirm);
            
            ThemeManager.applyUIPanelTheme(uiPanelLanguage);
            
            // Uses the same array as the handlers, so any radio button added to
            // getUiRadioButtonArray is themed here as well.
            foreach (UIRadioButton radioBtn in getUiRadioButtonArray())
            {
                ThemeManager.applyUIRadioButtonAndClearText(radioBtn);
            }
            
            ThemeManager.applyUIImageTheme(uiImageLanguage);
            
            // Only Back and Confirm get footer images. uiButton2 is themed like them but gets no
            // image here and no click handler in initEvents.
            uiButtonBack.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back);
            uiButtonConfirm.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Okay);
            
            uiImageLanguage.Image = ThemeManager.GetImageFromMiscImgList(MiscImgIDX.Language);
        }


        /// <summary>
        /// init Event handle.
        /// </summary>
        public void initEvents()
        {
            // Each call adds the handlers again, so calling initEvents a second time would make
            // one click run each handler twice.
            this.uiButtonBack.Click += new UIMouseEventHandler(this.uiButtonBack_Click);
            this.uiButtonConfirm.Click += new UIMouseEventHandler(this.uiButtonConfirm_Click);
        }

        /// <summary>
        /// Back to the previous UI
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">UIMouseEventArgs</param>
        void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            // Navigates away without writing settings, so any radio selection made on this screen
            // is dropped.
            mAbstractActionController.ModelMediatorFacade.StateMachineController.BackPrevUIState();
        }
        
        
        /// <summary>
        /// Confirm this setting.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">UIMouseEventArgs</param>
        void uiButtonConfirm_Click(object sender, UIMouseEventArgs e)
        {
            // This is the fallback when no button is checked, because the loop below then never
            // assigns a value.
            LanguageID currentLanguageID = LanguageID.LANGUAGE_ID_ENGLISH;
            
            UIRadioButton[] radioButtons = getUiRadioButtonArray();
            LanguageID[] languageIDs = getLanguageIdArray();
            
            // The bound comes from the ID array, but it also indexes radioButtons, so both helpers
            // must return the same length in the same order. Example: with Japanese checked, index
            // 13 is the first checked entry, which yields LANGUAGE_ID_JAPANESE. The break keeps
            // the first checked entry if several are checked.
            int length = languageIDs.Length;
            for (int i = 0; i < length; i++)
            {
                if (radioButtons[i].Checked)
                {
                    currentLanguageID = languageIDs[i];
                    break;
                }
            }
            
            // Only currentLanguage is changed on the fetched settings. They are persisted before
            // ChangeLanguage is called with the same ID, and the screen navigates back only after
            // both steps.
            SystemSettingsData systemSettingsData = mAbstractActionController.ModelMediatorFacade.ManagedSystemSetting.FetchData();
            systemSettingsData.currentLanguage = currentLanguageID;
            
            // Save system setting data
            mAbstractActionController.ModelMediatorFacade.ManagedSystemSetting.PushDataToMemoryAndFile(systemSettingsData);

            // Change Language on global
            mAbstractActionController.ControllerFacade.LanguageChange.ChangeLanguage(currentLanguageID, true, true);
            
            // Back to previous UI
            mAbstractActionController.ModelMediatorFacade.StateMachineController.BackPrevUIState();
        }
        
        
        /// <summary>
        /// get RadioButton array
        /// </summary>
        /// <returns>RadioButton array</returns>
        private UIRadioButton[] getUiRadioButtonArray()
        {
            // An entry's position here ties it to getLanguageIdArray: button i stands for ID i
            // there. For example, Svenska at index 10 pairs with LANGUAGE_ID_SWEDISH and Polska at
            // index 15 with LANGUAGE_ID_POLISH. A new array is built on every call.
            UIRadioButton[] radioButtons = {
                                              uiRadioButtonEnglish, 
                                              uiRadioButtonChinese, 
                                              uiRadioButtonTraditionalChinese, 
                                              uiRadioButtonPortuguese, 
                                              uiRadioButtonCzech, 
                                              uiRadioButtonFinnish, 
                                              uiRadioButtonRussian, 
                                              uiRadioButtonFrench, 
                                              uiRadioButtonSpanish, 
                                              uiRadioButtonGerman, 
                                              uiRadioButtonSvenska,
                                              uiRadioButtonItalian,
                                              uiRadioButtonTurkish,
                                              uiRadioButtonJapanese,
                                              uiRadioButtonKorean,
                                              uiRadioButtonPolska,
                                              uiRadioButtonHungarian,
                                          };
            
            return radioButtons;
        }
        
        
        /// <summary>
        /// get LanguageID array
        /// </summary>
        /// <returns>LanguageID array</returns>
        private LanguageID[] getLanguageIdArray()
        {
            // Keep this array the same length and order as the radio button array. A new language
            // must be added to both arrays at the same index.
            LanguageID[] languageIDs = {
                                          LanguageID.LANGUAGE_ID_ENGLISH,              
                                          LanguageID.LANGUAGE_ID_CHINESE_SIMPLIFIED,   
                                          LanguageID.LANGUAGE_ID_CHINESE_TRADITIONAL,  
                                          LanguageID.LANGUAGE_ID_PORTUGUESE,           
                                          LanguageID.LANGUAGE_ID_CZECH,                
                                          LanguageID.LANGUAGE_ID_FINNISH,              
                                          LanguageID.LANGUAGE_ID_RUSSIAN,              
                                          LanguageID.LANGUAGE_ID_FRENCH,               
                                          LanguageID.LANGUAGE_ID_SPANISH,              
                                          LanguageID.LANGUAGE_ID_GERMAN,               
                                          LanguageID.LANGUAGE_ID_SWEDISH,              
                                          LanguageID.LANGUAGE_ID_ITALIAN,              
                                          LanguageID.LANGUAGE_ID_TURKISH,              
                                          LanguageID.LANGUAGE_ID_JAPANESE,             
                                          LanguageID.LANGUAGE_ID_KOREAN,               
                                          LanguageID.LANGUAGE_ID_POLISH,               
                                          LanguageID.LANGUAGE_ID_HUNGARIAN,            
                                          };
            return languageIDs;
        }
        
        /// <summary>
        /// Setup before show
        /// </summary>
        public void SetupBeforeShow()
        {
            // Reads the stored language each time before showing, so the screen reflects the saved
            // setting rather than an earlier unconfirmed selection.
            LanguageID curLangID = mAbstractActionController.ModelMediatorFacade.ManagedSystemSetting.FetchData().currentLanguage;

            UIRadioButton[] radioButtons = getUiRadioButtonArray();
            LanguageID[] languageIDs = getLanguageIdArray();
            
            int length = languageIDs.Length;
            for (int i = 0; i < length; i++)
            {
                // Every button is cleared first, and then only the one whose ID equals the stored
                // language is set. If the stored ID is absent from the array, no button ends up
                // set.
                radioButtons[i].Check = false;
                if (languageIDs[i] == curLangID)
                {
                    radioButtons[i].Check = true;
                }
            }
        }

        /// <summary>
        /// ChangeFontAndDisplayText
        /// </summary>
        /// <param name="langMgr">ABaseLanguageManager</param>
        public void ChangeFontAndDisplayText(ABaseLanguageManager langMgr)
        {
            // Reapplies the header theme to the title, then replaces the designer text "Languages"
            // with the string langMgr returns for COMMON_WORD_LANGUAGE. The radio button captions
            // are not changed here.
            ThemeManager.applyUILabelHeaderTheme(uiLabelLanguageTitle);
            
            uiLabelLanguageTitle.Text = langMgr.GetString(LanguageKey.COMMON_WORD_LANGUAGE);
        }
    }
}
