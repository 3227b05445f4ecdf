/*
 * Turns a fiber test setup into one hookup picture. SetProperty reads the calibration method,
 * receiver type, test direction and probe type from the passed data and reduces the last three to
 * boolean flags. It then walks a three-level branch under a switch on the calibration method to
 * pick an AutotestFiberImgProbeIDX value. The theme manager carried in the same data resolves that
 * index to an image, which goes into the panel's image element. SectionView hands the panel itself
 * to hosts that work through IReferenceSection.
 */
using Renvaren.UIElements;
using Sigma.Controller;
using Sigma.Model;
using Sigma.Model.Data;
using BelnoLor.Autotest;
using BelnoLor.Skins;

namespace BelnoLor.Tools
{
    public partial class UIFiberReferenceTopSection : UIUserPanel, IReferenceSection
    {
        /// <summary>
        /// Builds the single image element. No picture is shown until SetProperty is called.
        /// </summary>
        public UIFiberReferenceTopSection()
            : base()
        {
            InitializeComponent();                                                           
        }

        /// <summary>
        /// Selects one of the 36 hookup pictures from calibration method, receiver type, test
        /// direction and probe type, then shows it.
        /// </summary>
        public void SetProperty(BelnoLor.Autotest.UiImagePanelFiberData data)
        {
            // data must be non-null. Every field read here, and the themeManager call at the end,
            // would throw a NullReferenceException otherwise.
            CalibMethod calibMethod = data.calibmethod;
            TestMethod testMethod = data.testmethod;
            RxMethod rxType = data.rxMethod;
            // This is the fallback picture. Any combination that matches no branch below leaves
            // the MM one-lead OLTS image on screen. That includes an unlisted enum value for
            // calibration, receiver, direction or probe.
            AutotestFiberImgProbeIDX idx = AutotestFiberImgProbeIDX.Fiber_1L_MM;

            SYNELOR_ProbeType p = data.probeType;
            // Each flag compares the one probe value, so at most one of the three is true, and the
            // order of the else-if checks below cannot change the result. Any other probe type
            // leaves all three false and keeps the fallback.
            bool IsMMEF = (p == SYNELOR_ProbeType.PROBE_FIBER_EF_MM);
            bool IsMM = (p == SYNELOR_ProbeType.PROBE_FIBER_MM);
            bool IsSM = (p == SYNELOR_ProbeType.PROBE_FIBER_SM);

            // The receiver follows the same pattern. A type that is neither OLTS nor OTDR skips
            // both branches in every case.
            bool IsOLTS = (rxType == RxMethod.OLTS);
            bool IsOTDR = (rxType == RxMethod.OTDR);

            // TestMethod.SingleDirection is treated as the uni-directional case. Any other test method
            // apart from BiDirectional matches neither flag and keeps the fallback.
            bool IsUniDirectional = (testMethod == TestMethod.SingleDirection);
            // The two direction flags are likewise exclusive. Example: TwoJumper, OLTS,
            // SingleDirection and PROBE_FIBER_EF_MM go through the TwoJumper case, the OLTS
            // branch, the uni branch and the MMEF test, giving Fiber_2L_MMEF.
            bool IsBiDirectional = (testMethod == TestMethod.BiDirection);

            // The three calibration methods map to the 1, 2 and 3 blocks of
            // AutotestFiberImgProbeIDX. OLTS picks the L pictures and OTDR picks the R pictures.
            switch (calibMethod)
            {
                // This is the Reference block, indices 0 to 11.
                case CalibMethod.OneJumper:

                    // Three calibration methods times two receivers times two directions times
                    // three probes gives 3 × 2 × 2 × 3 = 36 reachable pictures, one per leaf of
                    // this tree.
                    if (IsOLTS)
                    {                        
                        // A direction that matches neither flag passes both inner blocks
                        // untouched, so idx keeps its fallback value.
                        if (IsUniDirectional)
                        {
                            if (IsMM)
                            {
                                idx = AutotestFiberImgProbeIDX.Fiber_1L_MM;
                            }
                            else if (IsSM)
                            {
                                idx = AutotestFiberImgProbeIDX.Fiber_1L_SM;
                            }
                            else if (IsMMEF)
                            {
                                idx = AutotestFiberImgProbeIDX.Fiber_1L_MMEF;
                            }
                        }
                        else if (IsBiDirectional)
                        {
                            if (IsMM)
                            {
                                // Bi-directional pictures are the _Bi variants of the same
                                // calibration, receiver and probe. For example, OneJumper, OLTS,
                                // BiDirection and PROBE_FIBER_MM give Fiber_1L_MM_Bi.
                                idx = AutotestFiberImgProbeIDX.Fiber_1L_MM_Bi;
                            }
                            else if (IsSM)
                            {
                                idx = AutotestFiberImgProbeIDX.Fiber_1L_SM_Bi;
                            }
                            else if (IsMMEF)
                            {
                                idx = AutotestFiberImgProbeIDX.Fiber_1L_MMEF_Bi;
                            }
                        }
                    }
                    else if (IsOTDR)
                    {                        
                        // The OTDR branch mirrors the OLTS one with R in place of L. For example,
                        // OneJumper, OTDR, BiDirection and PROBE_FIBER_SM give Fiber_1R_SM_Bi.
                        if (IsUniDirectional)
                        {
                            if (IsMM)
                            {
                                idx = AutotestFiberImgProbeIDX.Fiber_1R_MM;
                            }
                            else if (IsSM)
                            {
                                idx = AutotestFiberImgProbeIDX.Fiber_1R_SM;
                            }
                            else if (IsMMEF)
                            {
                                idx = AutotestFiberImgProbeIDX.Fiber_1R_MMEF;
                            }
                        }
                        else if (IsBiDirectional)
                        {
                            if (IsMM)
                            {
                                idx = AutotestFiberImgProbeIDX.Fiber_1R_MM_Bi;
                            }
                            else if (IsSM)
                            {
                                idx = AutotestFiberImgProbeIDX.Fiber_1R_SM_Bi;
                            }
                            else if (IsMMEF)
                            {
                                idx = AutotestFiberImgProbeIDX.Fiber_1R_MMEF_Bi;
                            }
                        }
                    }
                    // C# requires each non-empty case to end in a jump, so a match here never runs
                    // into the TwoJumper or ThreeJumper blocks.
                    break;
                // This is the Loop block, indices 12 to 23.
                case CalibMethod.TwoJumper:                    
                    // Same structure as the OneJumper case; only the leading digit of each picture
                    // name changes to 2.
                    if (IsOLTS)
                    {                        
                        if (IsUniDirectional)
                        {
                            if (IsMM)
                            {
                                idx = AutotestFiberImgProbeIDX.Fiber_2L_MM;
                            }
                            else if (IsSM)
                            {
                                idx = AutotestFiberImgProbeIDX.Fiber_2L_SM;
                            }
                            else if (IsMMEF)
                            {
                                idx = AutotestFiberImgProbeIDX.Fiber_2L_MMEF;
                            }
                        }
                        else if (IsBiDirectional)
                        {
                            if (IsMM)
                            {
                                idx = AutotestFiberImgProbeIDX.Fiber_2L_MM_Bi;
                            }
                            else if (IsSM)
                            {
                                idx = AutotestFiberImgProbeIDX.Fiber_2L_SM_Bi;
                            }
                            else if (IsMMEF)
                            {
                                idx = AutotestFiberImgProbeIDX.Fiber_2L_MMEF_Bi;
                            }
                        }
                    }
                    else if (IsOTDR)
                    {                        
                        // Even with OTDR selected, an unmatched probe or direction here leaves
                        // Fiber_1L_MM rather than any 2R picture.
                        if (IsUniDirectional)
                        {
                            if (IsMM)
                            {
                                idx = AutotestFiberImgProbeIDX.Fiber_2R_MM;
                            }
                            else if (IsSM)
                            {
                                idx = AutotestFiberImgProbeIDX.Fiber_2R_SM;
                            }
                            else if (IsMMEF)
                            {
                                idx = AutotestFiberImgProbeIDX.Fiber_2R_MMEF;
                            }
                        }
                        else if (IsBiDirectional)
                        {
                            if (IsMM)
                            {
                                idx = AutotestFiberImgProbeIDX.Fiber_2R_MM_Bi;
                            }
                            else if (IsSM)
                            {
                                idx = AutotestFiberImgProbeIDX.Fiber_2R_SM_Bi;
                            }
                            else if (IsMMEF)
                            {
                                idx = AutotestFiberImgProbeIDX.Fiber_2R_MMEF_Bi;
                            }
                        }

                    }
                    // Leaves the switch with idx set either to a picture numbered 2 or, if nothing
                    // matched, to the fallback.
                    break;
                // This is the Retests block, indices 24 to 35.
                case CalibMethod.ThreeJumper:                
                    // ThreeJumper repeats the same tree with pictures numbered 3.
                    if (IsOLTS)
                    {                        
                        if (IsUniDirectional)
                        {
                            if (IsMM)
                            {
                                idx = AutotestFiberImgProbeIDX.Fiber_3L_MM;
                            }
                            else if (IsSM)
                            {
                                idx = AutotestFiberImgProbeIDX.Fiber_3L_SM;
                            }
                            else if (IsMMEF)
                            {
                                idx = AutotestFiberImgProbeIDX.Fiber_3L_MMEF;
                            }
                        }
                        else if (IsBiDirectional)
                        {
                            if (IsMM)
                            {
                                idx = AutotestFiberImgProbeIDX.Fiber_3L_MM_Bi;
                            }
                            else if (IsSM)
                            {
                                idx = AutotestFiberImgProbeIDX.Fiber_3L_SM_Bi;
                            }
                            else if (IsMMEF)
                            {
                                idx = AutotestFiberImgProbeIDX.Fiber_3L_MMEF_Bi;
                            }
                        }
                    }
                    else if (IsOTDR)
                    {                        
                        // Uni-directional OTDR pictures carry no _Bi suffix. For example,
                        // PROBE_FIBER_EF_MM here gives Fiber_3R_MMEF.
                        if (IsUniDirectional)
                        {
                            if (IsMM)
                            {
                                idx = AutotestFiberImgProbeIDX.Fiber_3R_MM;
                            }
                            else if (IsSM)
                            {
                                idx = AutotestFiberImgProbeIDX.Fiber_3R_SM;
                            }
                            else if (IsMMEF)
                            {
                                idx = AutotestFiberImgProbeIDX.Fiber_3R_MMEF;
                            }
                        }
                        else if (IsBiDirectional)
                        {
                            if (IsMM)
                            {
                                idx = AutotestFiberImgProbeIDX.Fiber_3R_MM_Bi;
                            }
                            else if (IsSM)
                            {
                                idx = AutotestFiberImgProbeIDX.Fiber_3R_SM_Bi;
                            }
                            else if (IsMMEF)
                            {
                                idx = AutotestFiberImgProbeIDX.Fiber_3R_MMEF_Bi;
                            }
                        }
                    }
                    // After this break idx holds the single picture the image lookup below
                    // receives.
                    break;
            }

            // The picture lookup is left to the theme manager, so the same index can resolve to a
            // different skin's bitmap.
            uiImageFiberConfiguration.Image = data.themeManager.GetImageSetRefFiberImgList(idx);
        }

        /// <summary>
        /// Exposes this panel so a host can place it without knowing the concrete section type.
        /// </summary>
        public Renvaren.UIElements.UIUserPanel SectionView
        {
            // Returns this same instance, so whatever the host adds to its layout is the panel
            // that SetProperty updates.
            get { return this; }
        }
    }
}
