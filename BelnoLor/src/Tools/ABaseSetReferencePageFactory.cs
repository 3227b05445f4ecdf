/*
 * Creates the page for a requested set-reference state and keeps only one page alive at a time,
 * disposing the previous page's sections before building the next.
 */
using Sigma.Model.Data;

namespace BelnoLor.Tools
{
    public class ABaseSetReferencePageFactory
    {
        
        /// <summary>
        /// The last page handed out, replaced on every call.
        /// </summary>
        private static ABaseSetReferencePage sABaseSetReferencePage;

        public static ABaseSetReferencePage GetABaseSetReferencePage(SetRefState state)
        {
            if (sABaseSetReferencePage != null)
            {
                sABaseSetReferencePage.DisposeV1();
                sABaseSetReferencePage = null;
            }

            switch (state)
            {
                case SetRefState.FIBER:
                    sABaseSetReferencePage = new FiberSetReferencePage();
                    break;
                case SetRefState.COPPER:
                    sABaseSetReferencePage = new CopperSetReferencePage();
                    break;
                case SetRefState.COPPER_CALIBRATION:
                    sABaseSetReferencePage = new CopperProbeCalibrationPage();
                    break;
                // Any state without its own case gets the copper set-reference page.
                default:
                    sABaseSetReferencePage = new CopperSetReferencePage();
                    break;
            }

            return sABaseSetReferencePage;
        }
    }
}
