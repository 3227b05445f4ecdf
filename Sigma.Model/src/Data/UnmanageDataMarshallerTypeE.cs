/*
 * Tags which unmanaged payload a marshaller handles, from copper settings and results through
 * fiber, probe and MPO data, numbered 1 to 11.
 */
namespace Sigma.Model.Data
{
    public enum UnmanageDataMarshallerTypeE
    {
        /// <summary>
        /// Zero, and so the default value, is Undefined rather than any payload.
        /// </summary>
        Undefined = + 0, 
        CopperTestSettings = + 1, 
        DualDeviceInfo = + 2, 
        CopperTestResultFull = + 3, 
        CopperWiremapGUIdata = + 4, 
        FiberTier1TestResult = + 5, 
        FiberTestSettings = + 6, 
        InspectionProbeTestResultUnmanaged_DolphinSettings = + 7, 
        InspectionProbeTestResultUnmanaged_ProfileNameList = + 8, 
        InspectionProbeTestResultUnmanaged_TipNameList = + 9, 
        MpoTestSettingsUnmanaged = + 10, 
        MpoTestResultUnmanaged = + 11, 
    }
}
