/*
 * Converts inspection probe results between the native structure and the managed container, in
 * both directions. The managed side gains an overall pass/fail computed from the zone data. The
 * native side is built from initStructure and filled by copying arrays into its existing buffers.
 */
using Talrevio.APIs.PostProcessingModule;

namespace Sigma.Model.Data
{
    public class SigmaTestResultsUtilityIP
    {
        public static InspectionProbeTestResultManaged UnmanagedTestResultToManagedTestResults(InspectionProbeTestResult c)
        {
            InspectionProbeTestResultManaged ipTestResult = InspectionProbeTestResultManaged.GetEmptyContainer();
            // The overall result is not copied from the native struct. It is computed by
            // IPPostProcessing from a zone detail string that setBytesZoneDetailStr builds from
            // c.zone with the argument 10.
            ipTestResult.overallResult = IPPostProcessing.getIPOverallPassFail(InspectionProbeTestResultUnmanaged.setBytesZoneDetailStr(c.zone,10));
            ipTestResult.centerXH = c.centerXH;
            ipTestResult.centerXL = c.centerXL;
            ipTestResult.centerYH = c.centerYH;
            ipTestResult.centerYL = c.centerYL;
            ipTestResult.claddingDiam = c.claddingDiam;
            ipTestResult.coreDiam = c.coreDiam;
            ipTestResult.featuremaphigh = c.featuremaphigh.data;
            ipTestResult.featuremaplow = c.featuremaplow.data;
            ipTestResult.heightH = c.heightH;
            ipTestResult.heightL = c.heightL;
            ipTestResult.imageH = c.imageH.data;
            ipTestResult.imageL = c.imageL.data;
            ipTestResult.NMPerPixelH = c.NMPerPixelH;
            ipTestResult.NMPerPixelL = c.NMPerPixelL;
            ipTestResult.numZone = c.numZone;
            ipTestResult.report = c.report.data;
            ipTestResult.sizeFeatureH = c.sizeFeatureH;
            ipTestResult.sizeFeatureL = c.sizeFeatureL;
            ipTestResult.sizeReport = c.sizeReport;
            ipTestResult.widthH = c.widthH;
            ipTestResult.widthL = c.widthL;
            ipTestResult.zone = c.zone;
            
            return ipTestResult;
        }
     
        /// <summary>
        /// overallResult is not written back, since the native structure has no field for it here.
        /// Every other value comes from the managed container.
        /// </summary>
        public static InspectionProbeTestResult ManagedTestResultToUnmanagedTestResults(InspectionProbeTestResultManaged c)
        {
            InspectionProbeTestResult ipTestResult = InspectionProbeTestResultUnmanaged.initStructure();
            ipTestResult.centerXH = c.centerXH;
            ipTestResult.centerXL = c.centerXL;
            ipTestResult.centerYH = c.centerYH;
            ipTestResult.centerYL = c.centerYL;
            ipTestResult.claddingDiam = c.claddingDiam;
            ipTestResult.coreDiam = c.coreDiam;
            ipTestResult.heightH = c.heightH;
            ipTestResult.heightL = c.heightL;
            // Array.CopyTo writes into the buffers created by initStructure starting at index 0,
            // and it throws if a managed array is longer than its destination.
            c.imageH.CopyTo(ipTestResult.imageH.data, 0);
            c.imageL.CopyTo(ipTestResult.imageL.data, 0);
            ipTestResult.NMPerPixelH = c.NMPerPixelH;
            ipTestResult.NMPerPixelL = c.NMPerPixelL;
            ipTestResult.numZone = c.numZone;
            ipTestResult.sizeFeatureH = c.sizeFeatureH;
            ipTestResult.sizeFeatureL = c.sizeFeatureL;
            ipTestResult.sizeReport = c.sizeReport;
            // Feature maps and the report are copied only when sizeReport is above zero. For a
            // zero size, those buffers keep whatever initStructure put in them.
            if (ipTestResult.sizeReport > 0)
            {
                c.featuremaphigh.CopyTo(ipTestResult.featuremaphigh.data, 0);
                c.featuremaplow.CopyTo(ipTestResult.featuremaplow.data, 0);
                c.report.CopyTo(ipTestResult.report.data, 0);
            }
            ipTestResult.widthH = c.widthH;
            ipTestResult.widthL = c.widthL;
            c.zone.CopyTo(ipTestResult.zone, 0);

            return ipTestResult;
        }
    }
}
