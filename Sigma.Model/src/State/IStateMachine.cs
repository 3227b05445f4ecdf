using Sigma.Model.Data;

namespace Sigma.Model.State
{
    /// <summary>
    /// Signature for handlers that are told when the UI state changes.
    /// </summary>
    public delegate void DelegateOnUIStateChanged(UIStates state);

    /// <summary>
    /// Central UI state machine that tracks the current and previous states so screens can navigate
    /// back.
    /// </summary>
    public interface IStateMachine
    {
        // This only lets us know what's the current state since whole UI
        // uses this, ..
        UIStates GetCurrentState();

        // There has to be a way to return to previous state...
        UIStates GetPreviousState();

        // Use setcurrentstate's overloads to set
        void SetCurrentState(UIStates value, bool forceChangeAndClearAll);
        void SetCurrentState(UIStates value, bool forceChangeAndClearAll, bool setMainState);
        void SetCurrentState(UIStates value);

        void SetCurrentStateIfNotUndefined(UIStates value);

        /// <summary>
        /// The bool result reports whether a step back took place.
        /// </summary>
        bool BackPrevUIState();

        /// <summary>
        /// Steps back several levels in a single call.
        /// </summary>
        void BackPrevUIStateNumJumps(int jumps);

        void UpdateCurrentLevel(UIStates s);

        MainUIStates MainUiStates
        {
            get;set;
        }
    }
}
