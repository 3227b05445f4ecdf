/*
 * Tool buttons for the MPO tools menu, each setting its localized label and icon when configured.
 * Two of them hand off to AutoTestOps.performSetReference and differ only in the flag they pass.
 * The power meter button instead moves the state machine straight to the MPO power meter state.
 */
using Renvaren.UIElements;
using Sigma.Model.Data;
using Sigma.Model.Localization;
using BelnoLor.Skins;


namespace BelnoLor.Tools
{
    internal class MPOSetReferenceButton : ABaseToolButton
    {
        protected override void protConfigToolButton()
        {
            Button.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(
                LanguageKey.LANG_SETREFERENCE);
            Button.Image = ThemeManager.GetImageFromToolsImgList(ToolsImgIDX.SetReference);
        }

        protected override void Button_Click(object sender, UIMouseEventArgs e)
        {
            // Passes true; MPOFiberMapButton calls the same routine with false, so any change to
            // performSetReference affects both buttons.
            mAbstractActionController.AutoTestOps.performSetReference(true);
        }
    }

    internal class MPOPowerMeterButton : ABaseToolButton
    {
        protected override void protConfigToolButton()
        {
            Button.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(
                LanguageKey.LANG_MAINMENU_3_TOOLS_1);
            Button.Image = ThemeManager.GetImageFromToolsImgList(ToolsImgIDX.PowerMeter);
        }

        protected override void Button_Click(object sender, UIMouseEventArgs e)
        {
            mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(
                UIStates.Tools_MPO_Power_Meter);
        }
    }

    internal class MPOFiberMapButton : ABaseToolButton
    {
        protected override void protConfigToolButton()
        {
            Button.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(
                LanguageKey.LANG_MAINMENU_3_TOOLS_4);
            Button.Image = ThemeManager.GetImageFromToolsImgList(ToolsImgIDX.FiberMap);
        }

        protected override void Button_Click(object sender, UIMouseEventArgs e)
        {
            // The fiber map button enters no state of its own; it runs the set-reference routine
            // with false as the flag.
            mAbstractActionController.AutoTestOps.performSetReference(false);
        }
    }
}
