/*
 * Swaps the controller's autotest behavior when the test type group changes. The facade creates
 * one DisplaySwitcherV1 for a controller and exposes it. Switch replaces the controller's display
 * results, data display ops, autotest ops and timeout controller with the copper, fiber or MPO
 * versions, and for fiber and MPO it also replaces DalrovoFacade.Common. The overload taking a
 * TestType also replaces the labeling validation, and the remaining two methods defer to
 * DisplaySwitcherViewMind.
 */
using System;

using Sigma.Model.Data;
using Sigma.Model.Mediator;
using Sigma.Model.ViewMind;
using Sigma.Model.Utilities;

namespace Sigma.Controller
{
    public class InterfaceSwitchingManagerFacade
    {
        private IDisplaySwitcher mIDisplaySwitcher;

        public InterfaceSwitchingManagerFacade(AbstractGenericActionController a)
        {
            this.mIDisplaySwitcher = new DisplaySwitcherV1(a);
        }

        public IDisplaySwitcher DisplaySwitcher
        {
            get
            {
                return this.mIDisplaySwitcher;
            }
        }
    }

    class DisplaySwitcherV1: IDisplaySwitcher
    {
        private AbstractGenericActionController mAbstractActionController;
        /// <summary>
        /// Last group passed to Switch. It starts at the enum's default value, so a first Switch to
        /// the group with that value returns without installing anything.
        /// </summary>
        private TestTypeGroup mTestTypeGroup;
        

        public DisplaySwitcherV1(AbstractGenericActionController a)
        {
            mAbstractActionController = a;
        }

        public TestTypeGroup GetCurrentTestTypeGroup()
        {
            return this.mTestTypeGroup;
        }

        public void Switch(TestTypeGroup t)
        {

             // Returning early keeps the existing ops objects and any state they hold.
             if (t == this.mTestTypeGroup)
	         {
		         return; // nothin needed  to switch if group is already same
	         }
            this.mTestTypeGroup = t;

            switch (t)
	        {
		        case TestTypeGroup.COPPER:
				{
					mAbstractActionController.AutotestDisplayResults = new Sigma.Model.ViewMind.AutotestDisplayResultsCopperV1();
					mAbstractActionController.AutoTestDataDisplayOps = new AutoTestDataDisplayCopperOpsV1(mAbstractActionController);
                    // One object serves as both AutoTestOps and AutotestTimeoutController, here
                    // and in the fiber and MPO cases, so both roles share its state.
                    AbstractGenericActionController.CopperAutotestControllerOps cuOps = new AbstractGenericActionController.CopperAutotestControllerOps(mAbstractActionController);

                    mAbstractActionController.AutoTestOps = cuOps;
                    // Copper does not replace DalrovoFacade.Common, unlike fiber and MPO.
                    mAbstractActionController.AutotestTimeoutController = cuOps;
					break;
				}
		        case TestTypeGroup.FIBER:
				{
					mAbstractActionController.AutotestDisplayResults = new Sigma.Model.ViewMind.AutotestDisplayResultsFiberV1();
					mAbstractActionController.AutoTestDataDisplayOps = new AutoTestDataDisplayOpsFiberV1(mAbstractActionController);
                    AbstractGenericActionController.FiberAutotestControllerOps fxOps = new AbstractGenericActionController.FiberAutotestControllerOps(mAbstractActionController);

                    mAbstractActionController.AutoTestOps = fxOps;
				    mAbstractActionController.AutotestTimeoutController = fxOps;
                    // Common is replaced only when a DalrovoFacade exists; otherwise the rest of
                    // the group still switches.
                    if (mAbstractActionController.ModelMediatorFacade.DalrovoFacade!=null)
                    {
                        mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common = new Sigma.Model.FiberWare.FiberWareFx();
                    }
					break;
				}
		        case TestTypeGroup.MPO:
				{
					mAbstractActionController.AutotestDisplayResults = new Sigma.Model.ViewMind.AutotestDisplayResultsMPOV1();
					mAbstractActionController.AutoTestDataDisplayOps = new AutoTestDataDisplayOpsMPOV1(mAbstractActionController);
                    AbstractGenericActionController.MPOAutotestControllerOps mpoOps = new AbstractGenericActionController.MPOAutotestControllerOps(mAbstractActionController);

                    mAbstractActionController.AutoTestOps = mpoOps;
                    mAbstractActionController.AutotestTimeoutController = mpoOps;
                    if (mAbstractActionController.ModelMediatorFacade.DalrovoFacade != null)
                    {
                        mAbstractActionController.ModelMediatorFacade.DalrovoFacade.Common = new Sigma.Model.FiberWare.FiberWareMPO();
                    }
					break;
				}
                // The group was already stored above, so an unrecognized value becomes the current
                // group with nothing installed, and a repeat call with it returns early.
                default:
			        return;
	        }


        }

        /// <summary>
        /// The labeling validation is replaced even when the group is unchanged and Switch(t)
        /// returned early; UNDEFINED keeps the current validation.
        /// </summary>
        public void Switch(TestTypeGroup t, TestType testType)
        {
            this.Switch(t);

            // Update the label process
            if (TestType.UNDEFINED != testType)
            {
                mAbstractActionController.LabelingValidation = LabelingValidationFactory.GetLabelingValidation(testType);
            }

        }

        public bool CanSwitchBasedFromUnitInfoBootupType(UnitInfoOnBootUp b, TestType currTestType)
        {
            return DisplaySwitcherViewMind.CanSwitchBasedFromUnitInfoBootupType(b, currTestType);
        }

        /// <summary>
        /// Adds the controller's language manager to the arguments passed to the static helper.
        /// </summary>
        public String GetStringBasedFromUnitInfoAndSelectedTestType(UnitInfoOnBootUp b, TestType currTestType)
        {
            return DisplaySwitcherViewMind.GetStringBasedFromUnitInfoAndSelectedTestType(mAbstractActionController.ModelMediatorFacade.LanguageMgrController, b, currTestType);
        }
    }

}
