/*
 * Sequential-layout summary of one copper test: overall and per-test verdicts, wiremap, shield and
 * length results, worst margins and plot scaling for eight frequency tests, resistance figures,
 * and flag sets describing which parameters and options applied.
 */
using System.Runtime.InteropServices;

namespace Sigma.Model.Data
{
    [StructLayout(LayoutKind.Sequential)]
    public struct CopperTestResultsSummary
    {
        public ResultType ResultOverAll;
        public ResultType ResultWireMap;
        public WireMapResult Wiremap;
        public ShieldIntegrity shieldIntegrity;
        public LengthResultType ResultLength;
        public LengthResult Length;
        /// <summary>
        /// The worst-margin entries run in the same order as the plot_ scales below: IL, RL, NEXT,
        /// PSNEXT, ACRF, PSACRF, ACRN, PSACRN.
        /// </summary>
        public TestResultWorstMargin IL;
        public TestResultWorstMargin RL;
        public TestResultWorstMargin NEXT;
        public TestResultWorstMargin PSNEXT;
        public TestResultWorstMargin ACRF;
        public TestResultWorstMargin PSACRF;
        public TestResultWorstMargin ACRN;
        public TestResultWorstMargin PSACRN;
        public PlotYaxisScale plot_IL;
        public PlotYaxisScale plot_RL;
        public PlotYaxisScale plot_NEXT;
        public PlotYaxisScale plot_PSNEXT;
        public PlotYaxisScale plot_ACRF;
        public PlotYaxisScale plot_PSACRF;
        public PlotYaxisScale plot_ACRN;
        public PlotYaxisScale plot_PSACRN;

        public ResultType Resistance_Overall;
        public ResultType Result_Res_Unbal_PAIR;
        public ResultType Result_Res_Unbal_P2P;
        /// <summary>
        /// Holds exactly four CopperCableTestID values; an array of any other length makes
        /// marshalling to native memory fail.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public CopperCableTestID[] FourWorstMeasResults;
        public float ResistanceValue_Overall;               // Ohm
        public float Res_Unbal_PAIR_Val_Overall;            // Ohm
        public float Res_Unbal_P2P_Val_Overall;             // Ohm
        public float Res_Unbal_PAIR_Per_Overall;            // Percentage 
        public float Res_Unbal_P2P_Per_Overall;             // Percentage
        public ResultType LengthAndDelay_Overall;

        /// <summary>
        /// A CopperTestResultParameter bit set; test single bits with &amp;, for example
        /// (copperResultParameters &amp; CopperTestResultParameter.bNEXT) != 0.
        /// </summary>
        public CopperTestResultParameter copperResultParameters;
        public CopperTestResultOption copperTestResultOptions;
        public CrossOverOptions crossOverOptions;

        public WorstValuePerPlot WorstValue_IL;

       }
}
