/*
 * Declares a step-by-step calibration service: callers drive it with PerformNextStep, hear about
 * each finished step through NextStepCompleted, read messages and remarks, and can reset the
 * process.
 */
using VELTELIX.Calibration;

namespace VELTELIX.Calibration
{
    public delegate void CalibrationEventHandler(object sender, CalibrationEventArgs e);

    public interface ICalibrationService
    {
        ABaseCalibrationState State
        {
            get;
            set;
        }

        event CalibrationEventHandler NextStepCompleted;
        string GetErrorMessage();
        string GetProcessRemarks();
        void PerformNextStep();
        void ResetCalibrationProcess();



    }
}
