using Sigma.Model.Interfaces;


namespace Sigma.Model.ViewMind
{
    /// <summary>
    /// Applies one enable state to touchlens, events, top bar and view together during autotest.
    /// </summary>
    public class AutotestRestrictionsV1 : IAutotestRestriction
    {
        ITouchlensRestriction mITouchlensRestriction;

        IEventRestriction mEventRestriction;

        IViewTopBar mTopBar;

        IViewEnabler mIViewEnabler;

        public AutotestRestrictionsV1(ITouchlensRestriction touch, IEventRestriction evt, IViewTopBar topbar, IViewEnabler viewEn)
        {
            mITouchlensRestriction = touch;
            mEventRestriction = evt;
            mTopBar = topbar;
            mIViewEnabler = viewEn;
        }

        public void SetTouchlensAndEventRestrictionFlag(bool b)
        {
            mITouchlensRestriction.SetTouchlensEnableFlag(b);
            mEventRestriction.SetEventEnableFlag(b);
             
            mTopBar.SetEnabledProperty(b);
            mIViewEnabler.SetEnableFlag(b);
        }

        /// <summary>
        /// Unlike the flag setter, this disables only event selection and leaves the view enabler
        /// untouched. b is the enable flag: false locks, true unlocks.
        /// </summary>
        public void LockUnit(bool b)
        {
            mITouchlensRestriction.SetTouchlensEnableFlag(b);
            mEventRestriction.SetSelectEventEnableFlag(b);
            mTopBar.SetEnabledProperty(b);

        }
    }
}
