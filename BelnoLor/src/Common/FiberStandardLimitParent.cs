/*
 * Offers the top-level fiber standard limit groups. It records the chosen one as
 * FiberLimitsViewMind.StandardLimitParent, the key FiberLimitList uses to fetch child limits, and
 * then switches to the standard-limit configure state.
 */
using System.Collections.Generic;
using Sigma.Model.Data;

namespace BelnoLor.Common
{
    public class FiberStandardLimitParent : AbstractListControlTypeBStrategy
    {
        public override List<string> Item_List
        {
            get
            {
                string[] limitItemsFromDAL = AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.DataParamsFacade.FiberLimitsConnectorCable.GetStandardLimitsParentTree();
                mListString.AddRange(limitItemsFromDAL);
                return mListString;
            }
        }

        public override string title
        {
            get
            {
                return "Standard Limits";
            }
        }

        public override void SetSelectedItem(int selected_index)
        {
            AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.FiberLimitsViewMind.StandardLimitParent = mListString[selected_index];
            AbstractListControlTypeBStrategy.mAbstractActionController.ModelMediatorFacade.StateMachineController.SetCurrentState(UIStates.Setup_Fiber_Standard_Limit_Configure);
        }

        public override string GetItemSelected()
        {
            // Returns empty because the chosen parent is only held in FiberLimitsViewMind, not in
            // the saved test settings.
            return string.Empty;
        }
    }
}
