/*
 * Turns a protobuf-serialised bit mask of copper test result parameters into named boolean
 * properties, so the GUI can ask which details to show. The single field copperTestParam is the
 * only state. Each property runs the same mask test against one CopperTestResultParameter flag,
 * and nothing is cached. GetInstance returns a fresh object with the mask at its default value.
 */
namespace Sigma.Model.Rules
{
    /// <summary>
    /// Only the field tagged as member 1 is serialised; every property is computed from it on each
    /// read.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class RulesCopperShowDetailsonGuiData
    {
        /// <summary>
        /// Combined flags; every property below tests one bit set inside this value.
        /// </summary>
        [ProtoBuf.ProtoMember (1)]
        public Data.CopperTestResultParameter copperTestParam;
        /// <summary>
        /// True only when all bits of the flag are set in the mask, and any other bits are ignored.
        /// For example, mask 6 (binary 110) with flag 2 (binary 010) gives 6 &amp; 2 = 2, which
        /// equals the flag, so the result is true. With flag 8, 6 &amp; 8 = 0, so the result is
        /// false.
        /// </summary>
        private bool isCopperTestResultParamEqual(Data.CopperTestResultParameter cVar, Data.CopperTestResultParameter cHardCodedVal)
        {
            return (cVar & cHardCodedVal) == cHardCodedVal;
        }
        public bool DualEndTest
        {
            get { return isCopperTestResultParamEqual(copperTestParam, Data.CopperTestResultParameter.bDualEndTest); }
        }
        public bool Wiremap
        {
            get { return isCopperTestResultParamEqual(copperTestParam, Data.CopperTestResultParameter.bWiremap); }
        }
        public bool Length
        {
            get { return isCopperTestResultParamEqual(copperTestParam, Data.CopperTestResultParameter.bLength); }
        }
        public bool Delay
        {
            // Delay maps to the enum member spelled bDealy.
            get { return isCopperTestResultParamEqual(copperTestParam, Data.CopperTestResultParameter.bDealy); }
        }
        public bool DelaySkew
        {
            get { return isCopperTestResultParamEqual(copperTestParam, Data.CopperTestResultParameter.bDelayskew); }
        }
        /// <summary>
        /// Resistance maps to the bLoopResistance flag.
        /// </summary>
        public bool Resistance
        {
            get { return isCopperTestResultParamEqual(copperTestParam, Data.CopperTestResultParameter.bLoopResistance); }
        }
        public bool IL
        {
            get { return isCopperTestResultParamEqual(copperTestParam, Data.CopperTestResultParameter.bIL); }
        }
        public bool RL
        {
            get { return isCopperTestResultParamEqual(copperTestParam, Data.CopperTestResultParameter.bRL); }
        }
        public bool NEXT
        {
            get { return isCopperTestResultParamEqual(copperTestParam, Data.CopperTestResultParameter.bNEXT); }
        }
        public bool ACRF
        {
            get { return isCopperTestResultParamEqual(copperTestParam, Data.CopperTestResultParameter.bACRF); }
        }
        public bool ACRN
        {
            get { return isCopperTestResultParamEqual(copperTestParam, Data.CopperTestResultParameter.bACRN); }
        }
        public bool PSNext
        {
            get { return isCopperTestResultParamEqual(copperTestParam, Data.CopperTestResultParameter.bPSNEXT); }
        }
        public bool PSACRN
        {
            get { return isCopperTestResultParamEqual(copperTestParam, Data.CopperTestResultParameter.bPSACRN); }
        }
        public bool PSACRF
        {
            get { return isCopperTestResultParamEqual(copperTestParam, Data.CopperTestResultParameter.bPSACRF); }
        }
        public bool NextLocator
        {
            get { return isCopperTestResultParamEqual(copperTestParam, Data.CopperTestResultParameter.bNEXTLocator); }
        }
        public bool RLLocator
        {
            get { return isCopperTestResultParamEqual(copperTestParam, Data.CopperTestResultParameter.bRLLocator); }
        }
        public bool Rule3dB
        {
            get { return isCopperTestResultParamEqual(copperTestParam, Data.CopperTestResultParameter.b3dBrule); }
        }
        public bool PhaseData
        {
            get { return isCopperTestResultParamEqual(copperTestParam, Data.CopperTestResultParameter.bPhaseData); }
        }
        public bool AcWiremap
        {
            get { return isCopperTestResultParamEqual(copperTestParam, Data.CopperTestResultParameter.bACWiremap); }
        }
        /// <summary>
        /// InPairDCRU reads bPairResistUnbal, while P2PDCRU below reads bP2PResistUnbal.
        /// </summary>
        public bool InPairDCRU
        {
            get { return isCopperTestResultParamEqual(copperTestParam, Data.CopperTestResultParameter.bPairResistUnbal); }
        }
        public bool P2PDCRU
        {
            get { return isCopperTestResultParamEqual(copperTestParam, Data.CopperTestResultParameter.bP2PResistUnbal); }
        }
        /// <summary>
        /// Returns a new object on each call, never a shared one, with copperTestParam left at its
        /// default value.
        /// </summary>
        public static RulesCopperShowDetailsonGuiData GetInstance()
        {
            return new RulesCopperShowDetailsonGuiData();
        }
    }
}
