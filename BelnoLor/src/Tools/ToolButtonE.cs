/*
 * Names tool buttons in groups: copper 0-7, fiber 8-13, MPO 14-17, then the wireless, cloud, tone
 * and upgrade buttons at 18-23.
 */
namespace BelnoLor.Tools
{
    public enum ToolButtonE
    {
        Copper_Set_Reference,
        Copper_Probe_Calibration,
        Copper_Length_Delay,
        Copper_Wiremap,
        Copper_LearnNVP,
        /// <summary>
        /// AboutUs sits inside the copper block at 5, so its value does not match
        /// ToolsImgIDX.About, which is 0.
        /// </summary>
        AboutUs,
        Copper_Reset_Probe,
        Copper_Factory_Calibration,

        Fiber_Set_Reference,
        Fiber_Power_Meter,
        Fiber_Light_Source,
        Fiber_Inspection_Probe,
        Fiber_VFL,
        Fiber_MPOMTP,

        MPO_Set_Reference,
        MPO_Power_Meter,
        MPO_Fiber_Map,
        MPO_Inspection_Probe,

        Wifi,
        WifiAdhoc,
        Cloud,
        Bluetooth,

        ToneGenerator,

        Upgrade

    }
}
