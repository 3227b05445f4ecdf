/*
 * Decides whether the selected test type fits the family the unit reported at boot and, if it does
 * not, which localized note to show. Both methods are static and use only their arguments and the
 * language manager.
 */
using System;
using System.Text;
using Sigma.Model.Data;
using Sigma.Model.Localization;

namespace Sigma.Model.ViewMind
{
    public class DisplaySwitcherViewMind
    {
        /// <summary>
        /// Returns true only when the test type belongs to the unit's family; INSPECTION_PROBE is
        /// accepted for fiber and MPO units, and POWER_METER for fiber units only.
        /// </summary>
        public static bool CanSwitchBasedFromUnitInfoBootupType(UnitInfoOnBootUp b,TestType currTestType)
        {
            bool returnval = false;

            switch (b)
            {
                case UnitInfoOnBootUp.Copper:
                    if (currTestType == TestType.COPPER)
                    {
                        returnval = true;
                    }
                    break;
                case UnitInfoOnBootUp.Fiber:
                    if (currTestType == TestType.FIBER_MM || currTestType == TestType.FIBER_SM || currTestType == TestType.INSPECTION_PROBE ||
                        currTestType ==TestType.POWER_METER)
                    {
                        returnval = true;
                    }
                    break;
                case UnitInfoOnBootUp.MPO:
                    if (currTestType == TestType.MPO || currTestType == TestType.INSPECTION_PROBE)
                    {
                        returnval = true;
                    }
                    break;
                case UnitInfoOnBootUp.Undefined:
                default:
                    // An Undefined or unknown boot type throws rather than returning false.
                    throw new Exception();
            }

            return returnval;
        }

        public static String GetStringBasedFromUnitInfoAndSelectedTestType(ABaseLanguageManager langMgr,UnitInfoOnBootUp b,TestType currTestType)
        {            
            bool isFiberUnit = b == UnitInfoOnBootUp.Fiber;
            bool isCopperUnit = b == UnitInfoOnBootUp.Copper;
            bool isMPOUnit = b == UnitInfoOnBootUp.MPO;

            bool isSelectedCopper = (currTestType == TestType.COPPER);
            bool isSelectedFiber = (currTestType == TestType.FIBER_MM || currTestType == TestType.FIBER_SM);
            // Everything that is neither copper nor fiber counts here, including MPO, POWER_METER
            // and INSPECTION_PROBE.
            bool isSelectedInspection = !(isSelectedCopper || isSelectedFiber);

            String returnStr = null;
            if (isFiberUnit && isSelectedCopper)
            {
                returnStr = langMgr.GetString(LanguageKey.SYNELOR_TEST_GUI_SELECT_DEVICE_NOTE_COPPER);
            }
            else if (isCopperUnit && (isSelectedFiber || isSelectedInspection))
            {
                // A copper unit gets the fiber note for any test type that is not copper.
                returnStr = langMgr.GetString(LanguageKey.SYNELOR_TEST_GUI_SELECT_DEVICE_NOTE_FIBER);
            }
            else if (isMPOUnit && isSelectedFiber)
           {
               returnStr = langMgr.GetString(LanguageKey.SYNELOR_TEST_GUI_SELECT_DEVICE_NOTE_FIBER);
           }
            else if(isMPOUnit)
            {
                if (isSelectedCopper)
                {
                    returnStr = langMgr.GetString(LanguageKey.SYNELOR_TEST_GUI_SELECT_DEVICE_NOTE_COPPER);
                }
            }
            // Null means no note is needed, for example a fiber unit with FIBER_MM or POWER_METER,
            // or an MPO unit with MPO or INSPECTION_PROBE.
            return returnStr;
        }
    }
}
