/*
 * Sequential-layout set of 22 Int32 switches: both-ends and length, then IL and RL for each of the
 * pairs 12, 36, 45 and 78, then the six pair combinations twice, once prefixed N and once F. Those
 * six combinations are every unordered pairing of the four pairs, and the struct marshals to 88
 * bytes.
 */
using System;
using System.Runtime.InteropServices;

namespace Sigma.Model.Data
{
    [StructLayout(LayoutKind.Sequential)]
    public struct CopperTestParametersConfig
    {
        public Int32 bTestBothEnds;             // 1 if both ends test is enabled, 0 if One end test is enabled
        public Int32 bTestLength;               // DogBone_LengthTestEnabled
        public Int32 bIL_pair12;
        public Int32 bIL_pair36;
        public Int32 bIL_pair45;
        public Int32 bIL_pair78;
        public Int32 bRL12;
        public Int32 bRL36;
        public Int32 bRL45;
        public Int32 bRL78;
        public Int32 bN12_36;
        public Int32 bN12_45;
        public Int32 bN12_78;
        public Int32 bN36_45;
        public Int32 bN36_78;
        public Int32 bN45_78;
        public Int32 bF12_36;
        public Int32 bF12_45;
        public Int32 bF12_78;
        public Int32 bF36_45;
        public Int32 bF36_78;
        public Int32 bF45_78;
    }
}
