/*
 * Sequential-layout block of fiber limits. It holds link-validation loss limits for Lambda1 and
 * Lambda2 in SM and MM variants, loss-per-km limits in the same arrangement, a length limit, and
 * then a table of one hundred FiberNetworkLimit entries. FiberWareGlobalConstants.MAX_LIMITS
 * equals that entry count. The layout is positional, so the field order, the Int16 and Int32
 * widths and the number of table entries set every marshalled offset.
 */
using System;
using System.Runtime.InteropServices;

namespace Sigma.Model.Data
{
    [StructLayout(LayoutKind.Sequential)]
    public struct FiberTestLimit
    {
        //General loss limits
        public Int32 linkValidationActive;
        /// <summary>
        /// The four Int16 limits after the Int32 flag occupy offsets 4 to 11, so
        /// lossLengthTestsActive lands at offset 12 with no padding.
        /// </summary>
        public Int16 linkValidationLimitLambda1SM;
        public Int16 linkValidationLimitLambda2SM;
        public Int16 linkValidationLimitLambda1MM;
        public Int16 linkValidationLimitLambda2MM;

        //Loss/length limits
        public Int32 lossLengthTestsActive;
        /// <summary>
        /// These follow the same Lambda1/Lambda2 by SM/MM order as the link-validation group and
        /// occupy offsets 16 to 23; lengthLimit then takes 24 to 27, so the general part is 28
        /// bytes.
        /// </summary>
        public Int16 lossPerKmLimitLambda1SM;
        public Int16 lossPerKmLimitLambda2SM;
        public Int16 lossPerKmLimitLambda1MM;
        public Int16 lossPerKmLimitLambda2MM;
        public Int32 lengthLimit;


        /// <summary>
        /// One hundred entries, fibernetworklimit0 to fibernetworklimit99, declared as separate
        /// fields rather than as an array; the struct has no indexer, so selecting entry n means
        /// naming field n. At 24 bytes each, the table spans offsets 28 to 2427, and the whole
        /// struct marshals to 2428 bytes.
        /// </summary>
        public FiberNetworkLimit fibernetworklimit0;
        public FiberNetworkLimit fibernetworklimit1;
        public FiberNetworkLimit fibernetworklimit2;
        public FiberNetworkLimit fibernetworklimit3;
        public FiberNetworkLimit fibernetworklimit4;
        public FiberNetworkLimit fibernetworklimit5;
        public FiberNetworkLimit fibernetworklimit6;
        public FiberNetworkLimit fibernetworklimit7;
        public FiberNetworkLimit fibernetworklimit8;
        public FiberNetworkLimit fibernetworklimit9;
        public FiberNetworkLimit fibernetworklimit10;
        public FiberNetworkLimit fibernetworklimit11;
        public FiberNetworkLimit fibernetworklimit12;
        public FiberNetworkLimit fibernetworklimit13;
        public FiberNetworkLimit fibernetworklimit14;
        public FiberNetworkLimit fibernetworklimit15;
        public FiberNetworkLimit fibernetworklimit16;
        public FiberNetworkLimit fibernetworklimit17;
        public FiberNetworkLimit fibernetworklimit18;
        public FiberNetworkLimit fibernetworklimit19;
        public FiberNetworkLimit fibernetworklimit20;
        public FiberNetworkLimit fibernetworklimit21;
        public FiberNetworkLimit fibernetworklimit22;
        public FiberNetworkLimit fibernetworklimit23;
        public FiberNetworkLimit fibernetworklimit24;
        public FiberNetworkLimit fibernetworklimit25;
        public FiberNetworkLimit fibernetworklimit26;
        public FiberNetworkLimit fibernetworklimit27;
        public FiberNetworkLimit fibernetworklimit28;
        public FiberNetworkLimit fibernetworklimit29;
        public FiberNetworkLimit fibernetworklimit30;
        public FiberNetworkLimit fibernetworklimit31;
        public FiberNetworkLimit fibernetworklimit32;
        public FiberNetworkLimit fibernetworklimit33;
        public FiberNetworkLimit fibernetworklimit34;
        public FiberNetworkLimit fibernetworklimit35;
        public FiberNetworkLimit fibernetworklimit36;
        public FiberNetworkLimit fibernetworklimit37;
        public FiberNetworkLimit fibernetworklimit38;
        public FiberNetworkLimit fibernetworklimit39;
        public FiberNetworkLimit fibernetworklimit40;
        public FiberNetworkLimit fibernetworklimit41;
        public FiberNetworkLimit fibernetworklimit42;
        public FiberNetworkLimit fibernetworklimit43;
        public FiberNetworkLimit fibernetworklimit44;
        public FiberNetworkLimit fibernetworklimit45;
        public FiberNetworkLimit fibernetworklimit46;
        public FiberNetworkLimit fibernetworklimit47;
        public FiberNetworkLimit fibernetworklimit48;
        public FiberNetworkLimit fibernetworklimit49;
        public FiberNetworkLimit fibernetworklimit50;
        public FiberNetworkLimit fibernetworklimit51;
        public FiberNetworkLimit fibernetworklimit52;
        public FiberNetworkLimit fibernetworklimit53;
        public FiberNetworkLimit fibernetworklimit54;
        public FiberNetworkLimit fibernetworklimit55;
        public FiberNetworkLimit fibernetworklimit56;
        public FiberNetworkLimit fibernetworklimit57;
        public FiberNetworkLimit fibernetworklimit58;
        public FiberNetworkLimit fibernetworklimit59;
        public FiberNetworkLimit fibernetworklimit60;
        public FiberNetworkLimit fibernetworklimit61;
        public FiberNetworkLimit fibernetworklimit62;
        public FiberNetworkLimit fibernetworklimit63;
        public FiberNetworkLimit fibernetworklimit64;
        public FiberNetworkLimit fibernetworklimit65;
        public FiberNetworkLimit fibernetworklimit66;
        public FiberNetworkLimit fibernetworklimit67;
        public FiberNetworkLimit fibernetworklimit68;
        public FiberNetworkLimit fibernetworklimit69;
        public FiberNetworkLimit fibernetworklimit70;
        public FiberNetworkLimit fibernetworklimit71;
        public FiberNetworkLimit fibernetworklimit72;
        public FiberNetworkLimit fibernetworklimit73;
        public FiberNetworkLimit fibernetworklimit74;
        public FiberNetworkLimit fibernetworklimit75;
        public FiberNetworkLimit fibernetworklimit76;
        public FiberNetworkLimit fibernetworklimit77;
        public FiberNetworkLimit fibernetworklimit78;
        public FiberNetworkLimit fibernetworklimit79;
        public FiberNetworkLimit fibernetworklimit80;
        public FiberNetworkLimit fibernetworklimit81;
        public FiberNetworkLimit fibernetworklimit82;
        public FiberNetworkLimit fibernetworklimit83;
        public FiberNetworkLimit fibernetworklimit84;
        public FiberNetworkLimit fibernetworklimit85;
        public FiberNetworkLimit fibernetworklimit86;
        public FiberNetworkLimit fibernetworklimit87;
        public FiberNetworkLimit fibernetworklimit88;
        public FiberNetworkLimit fibernetworklimit89;
        public FiberNetworkLimit fibernetworklimit90;
        public FiberNetworkLimit fibernetworklimit91;
        public FiberNetworkLimit fibernetworklimit92;
        public FiberNetworkLimit fibernetworklimit93;
        public FiberNetworkLimit fibernetworklimit94;
        public FiberNetworkLimit fibernetworklimit95;
        public FiberNetworkLimit fibernetworklimit96;
        public FiberNetworkLimit fibernetworklimit97;
        public FiberNetworkLimit fibernetworklimit98;
        /// <summary>
        /// The last entry is index 99, which is MAX_LIMITS - 1; the entry count and MAX_LIMITS
        /// agree only while both stay at one hundred.
        /// </summary>
        public FiberNetworkLimit fibernetworklimit99;
    }

    /// <summary>
    /// Holds constants for fiber limit code; MAX_LIMITS equals the number of fibernetworklimit
    /// fields in FiberTestLimit.
    /// </summary>
    public static class FiberWareGlobalConstants
    {
        /// <summary>
        /// Use this as the bound when looping over the table, so valid entry numbers are 0 to 99.
        /// </summary>
        public const int MAX_LIMITS = 100; // Should be same as in C++
    }
}
