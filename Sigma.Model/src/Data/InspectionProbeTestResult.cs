using System;
using System.Runtime.InteropServices;

namespace Sigma.Model.Data
{
    /// <summary>
    /// Sequential layout; every ByValArray buffer, including those in nested structs, must be
    /// allocated at full size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct InspectionProbeTestResult
    {
        public Int32 centerXH;			//axis of center, x
        public Int32 centerYH;			//axis of center, y

        public Int32 widthH;			//processing image width(800)
        public Int32 heightH;			//processing image hieght(600)
        public Int32 NMPerPixelH;

        public ImageX imageH;	//320x240 bmp metadata x 3

        public Int32 centerXL;			//axis of center, x
        public Int32 centerYL;			//axis of center, y

        public Int32 widthL;			//processing image width(800)
        public Int32 heightL;			//processing image hieght(600)
        public Int32 NMPerPixelL;

        public ImageX imageL;	//320x240 bmp metadata x 3

        /// <summary>
        /// sizeFeatureH gives the used length inside the fixed featuremaphigh buffer.
        /// </summary>
        public Int32 sizeFeatureH;
        public FeatureMapX featuremaphigh;
        public Int32 sizeFeatureL;
        public FeatureMapX featuremaplow;

        /// <summary>
        /// sizeReport gives the used length of report.
        /// </summary>
        public Int32 sizeReport;		//report size
        public ReportX report;			//report


        public double claddingDiam;
        public double coreDiam;


        public Int32 numZone;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] unused;

        /// <summary>
        /// Raw 1280-byte block for zone data; numZone tells how many entries are valid.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1280)]
        public byte[] zone;

        public AutoTestInfoCommon autotest_info_common;
    }
}
