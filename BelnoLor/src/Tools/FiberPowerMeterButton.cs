/*
 * Tool buttons for the fiber tools menu. Each sets its localized label and icon when configured.
 * On click, most check the attached probe, then either move the state machine to a fiber tool
 * screen or show a localized error box. Every click handler except the MPO/MTP one first calls
 * protChangeTestViewMindAndLabelingValidation with a test type, so that call runs even when the
 * probe check then fails. The VFL button is the only one that stays on the current screen: it
 * toggles a flag in PowerMeterOps and swaps its own icon to match.
 */
using Renvaren.UIElements;
using Sigma.Model.Data;
using Sigma.Model.Localization;
using BelnoLor.Skins;

namespace BelnoLor.Tools
{
    internal class FiberPowerMeterButton : ABaseToolButton
    {
        protected override void protConfigToolButton()
        {
            Button.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(
                LanguageKey.LANG_MAINMENU_3_TOOLS_1, true);
            Button.Image = ThemeManager.GetImageFromToolsImgList(ToolsImgIDX.PowerMeter);
        }

        protected override void Button_Click(object sender, UIMouseEventArgs e)
        {
            // Runs before the probe check, so the test type is applied even when the click ends in
            // the incompatible-probe message.
            protChangeTestViewMindAndLabelingValidation(TestType.POWER_METER);
            if (mAbstractActionController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.IsFiberProbe())
            {
                // The label call comes before the state change, so the power meter screen is
                // entered after it has run; the light source path below skips this step.
                mAbstractActionController.ModelMediatorFacade.LabelUiOps.SetToNoneLabelIfLbt();
                mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(
                    UIStates.Tools_Fiber_Power_Meter);
            }
            else
            {
                // A non-fiber probe leaves the current state unchanged and only the localized
                // message box is shown.
                mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(
                    mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(
                        LanguageKey.LANG_ERR_MSG_FIBER_INCOMPATIBLE_PROBE));
            }
        }
    }

    internal class FiberLightSourceButton : ABaseToolButton
    {
        protected override void protConfigToolButton()
        {
            Button.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(
                LanguageKey.LANG_MAINMENU_3_TOOLS_2, true);
            Button.Image = ThemeManager.GetImageFromToolsImgList(ToolsImgIDX.LightSource);
        }


        protected override void Button_Click(object sender, UIMouseEventArgs e)
        {
            // Passes the same TestType.POWER_METER value as the power meter button, before the
            // same IsFiberProbe check.
            protChangeTestViewMindAndLabelingValidation(TestType.POWER_METER);
            if (mAbstractActionController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.IsFiberProbe())
            {
                mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(
                    UIStates.Tools_Fiber_Light_Source);
            }
            else
            {
                mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(
                    mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(
                        LanguageKey.LANG_ERR_MSG_FIBER_INCOMPATIBLE_PROBE));
            }
        }
    }

    internal class FiberInspectionProbeButton : ABaseToolButton
    {
        protected override void protConfigToolButton()
        {
            Button.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(
                LanguageKey.LANG_MAINMENU_3_TOOLS_3, true);
            Button.Image = ThemeManager.GetImageFromToolsImgList(ToolsImgIDX.FiberScope);
        }


        protected override void Button_Click(object sender, UIMouseEventArgs e)
        {
            // There is no probe check here: the inspection probe state is entered whatever probe
            // is attached, right after the test type is set.
            protChangeTestViewMindAndLabelingValidation(TestType.INSPECTION_PROBE);
            mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(
                UIStates.Tools_Fiber_Inspection_Probe);
        }
    }

    internal class FiberVFLButton : ABaseToolButton
    {
        protected override void protConfigToolButton()
        {
            Button.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(
                LanguageKey.LANG_VFL);
            // Starts with the off icon; only Button_Click changes it, so the icon is not read from
            // PowerMeterOps.VFL at configuration time.
            Button.Image = ThemeManager.GetImageFromToolsImgList(ToolsImgIDX.VFLOff);
        }

        protected override void Button_Click(object sender, UIMouseEventArgs e)
        {
            protChangeTestViewMindAndLabelingValidation(TestType.POWER_METER);
            // VFL uses a narrower check than the other fiber buttons, IsFiberMMEFProbe rather than
            // IsFiberProbe.
            if (mAbstractActionController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.IsFiberMMEFProbe())
            {
                // Flips the flag, then reads it back to pick the icon, so the icon follows the
                // value the property holds after the set; for example, false becomes true and the
                // VFLOn image is shown.
                mAbstractActionController.ModelMediatorFacade.PowerMeterOps.VFL =
                    !mAbstractActionController.ModelMediatorFacade.PowerMeterOps.VFL;
                if (mAbstractActionController.ModelMediatorFacade.PowerMeterOps.VFL)
                {
                    Button.Image = ThemeManager.GetImageFromToolsImgList(ToolsImgIDX.VFLOn);
                }
                else
                {
                    Button.Image = ThemeManager.GetImageFromToolsImgList(ToolsImgIDX.VFLOff);
                }
            }
            else
            {
                mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(
                    mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(
                        LanguageKey.LANG_ERR_MSG_VFL_NOT_SUPPORTED));
            }
        }
    }

    internal class FiberMPOMTPButton : ABaseToolButton
    {
        protected override void protConfigToolButton()
        {
            Button.Text = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(
               LanguageKey.LANG_MAINMENU_3_MPO);
            Button.Image = ThemeManager.GetImageFromToolsImgList(ToolsImgIDX.MPOFiber);
        }

        protected override void Button_Click(object sender, UIMouseEventArgs e)
        {
            // Accepts MM or MMEF probes and, unlike the other buttons here, sets no test type
            // before switching to the MPO single power meter state.
            if (mAbstractActionController.ModelMediatorFacade.DalrovoFacade.ProbeWrapper.IsFiberMMorMMEFProbe())
            {
                mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(
                    UIStates.Tools_MPO_Single_Power_Meter);
            }
            else
            {
                mAbstractActionController.SigmaMessageBox.ShowMessageBoxOk(
                    mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetString(
                        LanguageKey.LANG_ERR_MSG_MPO_INCOMPATIBLE_PROBE));
            }
            
        }
    }
}
