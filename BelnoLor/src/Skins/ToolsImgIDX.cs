/*
 * Names tool images: 24 members valued 0 to 23 in declaration order, from About to ToneGen.
 */
namespace BelnoLor.Skins
{
    public enum ToolsImgIDX
    {
        About,
        AXT,
        ContinuosAT,
        DemoMode,
        FactoryCalibration,
        LearnNVP,
        LengthDelay,
        ListBased,
        ResetProbe,
        SetReference,
        ProbeCalibration,
        Wiremap,
        FiberMap,
        FiberScope,
        LightSource,
        MPOFiber,
        PowerMeter,
        /// <summary>
        /// VFL has separate on and off images, 17 and 18.
        /// </summary>
        VFLOn,
        VFLOff,
        Wifi,
        Cloud,
        Bluetooth,
        Upgrade,
        ToneGen
    }
}
