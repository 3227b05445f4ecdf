/*
 * Sequential-layout record of copper autotest options: mostly Int32 on/off fields, a fixed 10-byte
 * pairing field, a minimum pass-margin setting and a crossover type. The field order is the native
 * layout, so reordering or inserting members shifts every marshalled offset after the change.
 */
using System;
using System.Runtime.InteropServices;

namespace Sigma.Model.Data
{
    [StructLayout(LayoutKind.Sequential)]
    public struct CopperTestOption
    {
        public Int32 bLocatorEnabled;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public byte[] chCablePairing;
        public Int32 bTERAWiremapEnabled;
        public Int32 bMarginalPassEnabled;
        public Int32 b3dbRuleEnabled;
        public MinPassMargin minPassMarginSetting;
        public Int32 bWiremapTestEnabled;
        public Int32 bACwiremapEnabled;
        public Int32 bDirectAttachEnabled;
        public Int32 bCrossOverTestEnabled;
        public Int32 bStartAutotestWhenConnected;
        public Int32 bSavePhaseData;
        public CrossOverOptions nCrossOverType;
        public Int32 bSingleEndedTestEnabled;
        public Int32 bShieldIntegrityTestEnabled;
        public Int32 bDCRUP2PTestEnabled;
    }
}
