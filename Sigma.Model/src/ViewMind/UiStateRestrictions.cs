using Sigma.Model.Data;
using Sigma.Model.State;
using Sigma.Model.Mediator;

namespace Sigma.Model.ViewMind
{
    public class UiStateRestrictions
    {
        public static void ShowUiIfAllowedOnSetupOrToolsOnly(IStateMachine sm, UIStates uiToShow)
        {
            // Opens only from the Setup main state or while the Tools screen is current; any other
            // request is dropped without notice.
            if (sm.MainUiStates == MainUIStates.Setup || sm.GetCurrentState() == UIStates.TouchLens_Tools)
            {
                sm.SetCurrentState(uiToShow);                
            }
        }

        /// <summary>
        /// The PC connect screen (USB mass storage to a PC) may open from the same places as the
        /// other setup-only screens: the Setup main state or the Tools screen.
        /// </summary>
        public static bool IsPCConnectUiIfAllowed(IStateMachine sm)
        {
            return sm.MainUiStates == MainUIStates.Setup || sm.GetCurrentState() == UIStates.TouchLens_Tools;
        }

        public static void ShowUsbUiIfAllowed(IStateMachine sm)
        {
            // The USB screen may also open from the Data main state, which the other setup-only
            // screens do not allow.
            if (sm.MainUiStates == MainUIStates.Setup || sm.GetCurrentState() == UIStates.TouchLens_Tools || sm.MainUiStates == MainUIStates.Data)
            {
                sm.SetCurrentState(UIStates.Event_Usb_Attached);
            }
        }

        public static bool HeaderBarUiAllowedToShow(IStateMachine sm)
        {            
            MainUIStates mainuistate = sm.MainUiStates;
            UIStates uistate= sm.GetCurrentState();

            // The header bar shows for the Setup main state or the Data and Tools screens;
            // everything else hides it.
            if (mainuistate ==MainUIStates.Setup ||
                uistate == UIStates.TouchLens_Data || 
                uistate == UIStates.TouchLens_Tools    )
            {
                return true;
            }

            return false;
        }

    }
}
