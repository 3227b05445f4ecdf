/*
 * Declares the settable state a calibration screen exposes: the current step, error and progress
 * text, whether the progress, save and calibration controls are shown, and a boolean that selects
 * the pass/fail message colour.
 */
namespace VELTELIX.Calibration
{
    public interface ICalibrationProcessView
    {

        string CurrentStep
        {
            get;
            set;
        }
        string ErrorMessage
        {
            get;
            set;
        }
        string ProgressMessage
        {
            get;
            set;
        }
        bool ShowProgress
        {
            get;
            set;
        }


        bool ShowSaveControl
        {
            get;
            set;
        }
        bool ShowCalibrationControl
        {
            get;
            set;
        }
        bool PassFailMessageColor
        {
            get;
            set;
        }
      
    }
}
