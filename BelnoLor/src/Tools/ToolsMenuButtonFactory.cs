/*
 * Factories that fill ToolButtons with the buttons for the copper, fiber and MPO tools menus,
 * keyed by ToolButtonE. Each CreateToolButtons call replaces the dictionary with a new one, so
 * calling it again drops earlier buttons instead of adding to them. The copper and fiber factories
 * pick a fuller set when IsLocal is true and a smaller one otherwise, and call
 * protCloudButtonSetup only in the local branch, after the buttons are added. The MPO factory
 * ignores IsLocal. In all three, the upgrade button is added only when the unit info reports a
 * Dalrovo unit.
 */
using System.Collections.Generic;
namespace BelnoLor.Tools
{
    using Skins;

    /// <summary>
    /// Copper menu factory; its two branches add overlapping button sets in different orders.
    /// </summary>
    public class CopperToolsMenuButtonFactory : ABaseToolsButtonFactory
    {
        public override void CreateToolButtons()
        {
            // Dictionary.Add throws ArgumentException on a key already present, so each
            // ToolButtonE key may appear only once per branch.
            ToolButtons = new Dictionary<ToolButtonE, ABaseToolButton>();
            if (IsLocal)
            {
                ToolButtons.Add(ToolButtonE.Copper_Set_Reference, new CopperSetReferenceButton());
                ToolButtons.Add(ToolButtonE.Copper_Length_Delay, new CopperLengthDelayButton());
                ToolButtons.Add(ToolButtonE.Copper_Wiremap, new CopperWiremapButton());
                ToolButtons.Add(ToolButtonE.Copper_LearnNVP, new CopperLearnNVPButton());
                ToolButtons.Add(ToolButtonE.Copper_Reset_Probe, new CopperResetProbeButton());
                ToolButtons.Add(ToolButtonE.AboutUs, new AboutUsButton());
                ToolButtons.Add(ToolButtonE.Copper_Factory_Calibration, new CopperFactoryCalibButton());
                ToolButtons.Add(ToolButtonE.ToneGenerator, new ToneGeneratorButton());
                // The upgrade button is offered only on Dalrovo units, in both the local and the
                // remote branch.
                if (sAbstractActionController.ModelMediatorFacade.UnitInfo.GetUnitInfoData().IsDalrovo())
                {
                    ToolButtons.Add(ToolButtonE.Upgrade, new UpgradeButton());
                }
                // Called after all other buttons are in the dictionary, including the optional
                // upgrade button.
                protCloudButtonSetup();
            }
            else
            {
                // The remote copper set leaves out Copper_Set_Reference and Copper_Wiremap and
                // never calls protCloudButtonSetup.
                ToolButtons.Add(ToolButtonE.Copper_Length_Delay, new CopperLengthDelayButton());
                ToolButtons.Add(ToolButtonE.Copper_LearnNVP, new CopperLearnNVPButton());
                ToolButtons.Add(ToolButtonE.Copper_Reset_Probe, new CopperResetProbeButton());
                ToolButtons.Add(ToolButtonE.AboutUs, new AboutUsButton());
                ToolButtons.Add(ToolButtonE.ToneGenerator, new ToneGeneratorButton());
                ToolButtons.Add(ToolButtonE.Copper_Factory_Calibration, new CopperFactoryCalibButton());

                if (sAbstractActionController.ModelMediatorFacade.UnitInfo.GetUnitInfoData().IsDalrovo())
                {
                    ToolButtons.Add(ToolButtonE.Upgrade, new UpgradeButton());
                }
            }
        }
    }

    public class FiberToolsMenuButtonFactory : ABaseToolsButtonFactory
    {
        public override void CreateToolButtons()
        {
            ToolButtons = new Dictionary<ToolButtonE, ABaseToolButton>();
            if (IsLocal)
            {
                ToolButtons.Add(ToolButtonE.Fiber_Set_Reference, new FiberSetReferenceButton());
                ToolButtons.Add(ToolButtonE.Fiber_Power_Meter, new FiberPowerMeterButton());
                ToolButtons.Add(ToolButtonE.Fiber_Light_Source, new FiberLightSourceButton());
                ToolButtons.Add(ToolButtonE.Fiber_Inspection_Probe, new FiberInspectionProbeButton());
                ToolButtons.Add(ToolButtonE.Fiber_VFL, new FiberVFLButton());
                ToolButtons.Add(ToolButtonE.Fiber_MPOMTP, new FiberMPOMTPButton());
                ToolButtons.Add(ToolButtonE.AboutUs, new AboutUsButton());
                if (sAbstractActionController.ModelMediatorFacade.UnitInfo.GetUnitInfoData().IsDalrovo())
                {
                    ToolButtons.Add(ToolButtonE.Upgrade, new UpgradeButton());
                }
                protCloudButtonSetup();
            }
            else
            {
                // The remote fiber set leaves out set reference, power meter and MPO/MTP, keeping
                // light source, inspection probe, VFL and about.
                ToolButtons.Add(ToolButtonE.Fiber_Light_Source, new FiberLightSourceButton());
                ToolButtons.Add(ToolButtonE.Fiber_Inspection_Probe, new FiberInspectionProbeButton());
                ToolButtons.Add(ToolButtonE.Fiber_VFL, new FiberVFLButton());
                ToolButtons.Add(ToolButtonE.AboutUs, new AboutUsButton());
                if (sAbstractActionController.ModelMediatorFacade.UnitInfo.GetUnitInfoData().IsDalrovo())
                {
                    ToolButtons.Add(ToolButtonE.Upgrade, new UpgradeButton());
                }
            }
        }
    }


    public class MPOToolsMenuButtonFactory : ABaseToolsButtonFactory
    {
        public override void CreateToolButtons()
        {
            ToolButtons = new Dictionary<ToolButtonE, ABaseToolButton>();
            // No IsLocal check: the MPO menu is built the same way for local and remote.
            ToolButtons.Add(ToolButtonE.MPO_Set_Reference, new MPOSetReferenceButton());
            ToolButtons.Add(ToolButtonE.MPO_Power_Meter, new MPOPowerMeterButton());
            ToolButtons.Add(ToolButtonE.MPO_Fiber_Map, new MPOFiberMapButton());
            // Reuses the fiber inspection button under an MPO key; its click still enters
            // UIStates.Tools_Fiber_Inspection_Probe.
            ToolButtons.Add(ToolButtonE.MPO_Inspection_Probe, new FiberInspectionProbeButton());
            ToolButtons.Add(ToolButtonE.AboutUs, new AboutUsButton());
            if (sAbstractActionController.ModelMediatorFacade.UnitInfo.GetUnitInfoData().IsDalrovo())
            {
                ToolButtons.Add(ToolButtonE.Upgrade, new UpgradeButton());
                // In this menu the cloud button only appears on Dalrovo units, because it sits
                // inside the upgrade check, unlike in the copper and fiber menus.
                protCloudButtonSetup();
            }
        }
    }
}
