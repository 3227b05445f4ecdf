using System.Collections.Generic;
using Sigma.Model.Data;
using Sigma.Model.State;

namespace Sigma.Controller
{
    /// <summary>
    /// The program's UI state machine, written from IStateMachine and its callers: it keeps the
    /// current, previous and main states and one history entry per screen level, and hands every
    /// state to show to the view switcher given at construction (MainForm's OnUIStateChanged).
    /// </summary>
    public class StateMachineV1 : IStateMachine
    {
        private readonly DelegateOnUIStateChanged mOnUIStateChanged;
        private readonly List<UIStates> mLevels = new List<UIStates>();
        private readonly object mLock = new object();
        private UIStates mPreviousState = UIStates.Undefined;
        private MainUIStates mMainUiStates = MainUIStates.Setup;
        private static readonly UIStates[] FrontPanelStates = { UIStates.TouchLens_Autotest, UIStates.TouchLens_Setup, UIStates.TouchLens_Data, UIStates.TouchLens_Tools };

        public StateMachineV1(DelegateOnUIStateChanged onUIStateChanged)
        {
            mOnUIStateChanged = onUIStateChanged;
        }

        public UIStates GetCurrentState()
        {
            lock (mLock)
            {
                return mLevels.Count == 0 ? UIStates.Undefined : mLevels[mLevels.Count - 1];
            }
        }

        public UIStates GetPreviousState()
        {
            lock (mLock)
            {
                return mPreviousState;
            }
        }

        public void SetCurrentState(UIStates value)
        {
            SetCurrentState(value, false, true);
        }

        public void SetCurrentState(UIStates value, bool forceChangeAndClearAll)
        {
            SetCurrentState(value, forceChangeAndClearAll, true);
        }

        /// <summary>
        /// forceChangeAndClearAll starts a new history with this state; otherwise the state becomes
        /// the next level, or, when it is already in the history since the front-panel screen
        /// shown last, the levels above it are dropped (it is gone back to). A screen opened from
        /// a later front-panel screen, such as a stored result's summary from Data, is a new level.
        /// setMainState lets the four front-panel screens set the main state.
        /// </summary>
        public void SetCurrentState(UIStates value, bool forceChangeAndClearAll, bool setMainState)
        {
            lock (mLock)
            {
                mPreviousState = GetCurrentState();
                if (forceChangeAndClearAll)
                {
                    mLevels.Clear();
                }
                int idx = mLevels.LastIndexOf(value);
                if (idx >= 0 && idx >= mLevels.FindLastIndex(s => System.Array.IndexOf(FrontPanelStates, s) >= 0))
                {
                    mLevels.RemoveRange(idx + 1, mLevels.Count - idx - 1);
                }
                else
                {
                    mLevels.Add(value);
                }
                if (setMainState)
                {
                    switch (value)
                    {
                        case UIStates.TouchLens_Autotest:
                            mMainUiStates = MainUIStates.Autotest;
                            break;
                        case UIStates.TouchLens_Setup:
                            mMainUiStates = MainUIStates.Setup;
                            break;
                        case UIStates.TouchLens_Data:
                            mMainUiStates = MainUIStates.Data;
                            break;
                        case UIStates.TouchLens_Tools:
                            mMainUiStates = MainUIStates.Tools;
                            break;
                    }
                }
            }
            mOnUIStateChanged(value);
        }

        public void SetCurrentStateIfNotUndefined(UIStates value)
        {
            if (value != UIStates.Undefined)
            {
                SetCurrentState(value);
            }
        }

        public bool BackPrevUIState()
        {
            UIStates target;
            lock (mLock)
            {
                if (mLevels.Count < 2)
                {
                    return false;
                }
                mPreviousState = mLevels[mLevels.Count - 1];
                mLevels.RemoveAt(mLevels.Count - 1);
                target = mLevels[mLevels.Count - 1];
            }
            mOnUIStateChanged(target);
            return true;
        }

        public void BackPrevUIStateNumJumps(int jumps)
        {
            UIStates target;
            lock (mLock)
            {
                int n = System.Math.Min(jumps, mLevels.Count - 1);
                if (n <= 0)
                {
                    return;
                }
                mPreviousState = mLevels[mLevels.Count - 1];
                mLevels.RemoveRange(mLevels.Count - n, n);
                target = mLevels[mLevels.Count - 1];
            }
            mOnUIStateChanged(target);
        }

        /// <summary>
        /// Replaces the state of the current level without showing anything, e.g. when a tab of the
        /// screen shown is changed.
        /// </summary>
        public void UpdateCurrentLevel(UIStates s)
        {
            lock (mLock)
            {
                if (mLevels.Count == 0)
                {
                    mLevels.Add(s);
                }
                else
                {
                    mLevels[mLevels.Count - 1] = s;
                }
            }
        }

        public MainUIStates MainUiStates
        {
            get { return mMainUiStates; }
            set { mMainUiStates = value; }
        }
    }
}
