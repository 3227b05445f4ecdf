/*
 * Shows the end user license agreement screen in the setup flow. The constructor builds the
 * layout, applies the theme and wires the OK and Back buttons. SetupBeforeShow then sets the Back
 * icon from the flag last given to ShowBackButton and loads the agreement text from a flash file.
 * OK clears the agreement flag and moves the state machine to the touch lens setup state. Back
 * steps back only when the flag is set.
 */
using Renvaren.Drawing;
using Renvaren.UIElements;
using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using BelnoLor.Common;
using BelnoLor.Skins;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace BelnoLor.Setup.SystemSettings
{
    public partial class EulaUi : CommonView , IViewCommonSetupBeforeShow
    {

        public EulaUi()
        {
            InitializeComponent();
            this.initThemes();
            this.initEvents();
        }

        #region IViewCommonSetupBeforeShow Members

        public void initThemes()
        {
            ThemeManager.applyUIElementControlTheme(this.uiElementPanelControl);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonBack);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButton2);
            ThemeManager.applyUIButtonThemeFooterButton(this.uiButtonOk);
            ThemeManager.applyUILabelHeaderTheme(this.EulaTitle);
            ThemeManager.applyUIPanelTheme(uiPanelAboutUs,false,true);
            this.uiButtonOk.Image = ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Okay);
        }

        public void initEvents()
        {
            this.uiButtonOk.Click += new UIMouseEventHandler(this.uiButtonOk_Click);
            this.uiButtonBack.Click += new UIMouseEventHandler(this.uiButtonBack_Click);
        }

        #region EventReaction

        private void uiButtonBack_Click(object sender, UIMouseEventArgs e)
        {
            // With the flag false, the button still takes clicks but does nothing, and
            // SetupBeforeShow leaves it without an image.
            if (bBackButton)
            {
              mAbstractActionController.ModelMediatorFacade.StateMachineController.BackPrevUIState();
            }
        }

        private void uiButtonOk_Click(object sender, UIMouseEventArgs e)
        {
            // The flag is cleared before the state change, so the next screen already sees the
            // agreement as handled.
            mAbstractActionController.ModelMediatorFacade.EulaViewMind.ClearEulaFlag();
            mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.TouchLens_Setup, true);
        }

        #endregion

        public void ShowBackButton(bool b)
        {
            this.bBackButton = b;
        }

        public void SetupBeforeShow()
        {
            this.uiButtonBack.Image = bBackButton ? ThemeManager.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Back) : null;   
            
            string path = "\\ResidentFlash2\\Sigma\\Help\\EULA_Log.txt";
            // When the file is missing, the text box keeps its earlier text, which is the
            // designer's placeholder on first show.
            if (File.Exists(path))
            {
                using (StreamReader sr = File.OpenText(path))
                {
                    // Trimming drops leading and trailing blank lines and spaces before display.
                    string s = sr.ReadToEnd().Trim();
                    this.uiTextBoxAboutUs.WordWrap = false;
                    this.uiTextBoxAboutUs.Text = s;
                    this.uiTextBoxAboutUs.WordWrap = true;
                }
            }

        }

        #endregion
    }
}
