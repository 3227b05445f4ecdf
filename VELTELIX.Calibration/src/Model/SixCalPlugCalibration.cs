/*
 * Runs calibration as a state machine: the current State object answers remark and error queries,
 * and PerformNextStep runs its StartCalibrationProcess and reports the result with that state
 * through NextStepCompleted.
 */
using System;

namespace VELTELIX.Calibration.Model
{
    public class SixCalPlugCalibration : ICalibrationService
    {
        public SixCalPlugCalibration()
        {
             DalrovoWareCalibrationWrapper.Init(IntPtr.Zero);
            State = new CalibrationPlug1(this);
        }

        #region ICalibrationService Members

        private ABaseCalibrationState _state;
        public ABaseCalibrationState State
        {
            get => _state;
            set => _state = value;
        }

        public string GetProcessRemarks()
        { return State.GetProcessRemarks(); }
        public string GetErrorMessage()
        { return State.GetErrorMessage(); }

        #endregion

        #region ICalibrationService Events

        public void PerformNextStep()
        { OnNextStepCompleted(new CalibrationEventArgs(State.StartCalibrationProcess(), State)); }
        /// <summary>
        /// Starts over from a new CalibrationPlug1 object rather than reusing the first one.
        /// </summary>
        public void ResetCalibrationProcess()
        { State = new CalibrationPlug1(this); }

        public event CalibrationEventHandler NextStepCompleted;

        protected virtual void OnNextStepCompleted(CalibrationEventArgs e)
        {
            // Copying the delegate first stops a subscriber removed after the null check from
            // causing a null call.
            CalibrationEventHandler handler = NextStepCompleted;
            if (handler != null)
                handler(this, e);
        }

        #endregion
    }
}
