namespace VELTELIX.Calibration
{
    /// <summary>
    /// Base for a calibration step; each subclass supplies its own start logic, remarks and error
    /// text, and uses the shared CalibrationService set from outside.
    /// </summary>
    public abstract class ABaseCalibrationState
    {
        private ICalibrationService _calibrationService;

        /// <summary>
        /// Remarks describing the processed result.
        /// </summary>
        public abstract string GetProcessRemarks();

        public abstract string GetErrorMessage();

        /// <summary>
        /// Starts calibration for different states
        /// </summary>
        public abstract bool StartCalibrationProcess();

        /// <summary>
        /// Not set by this class; stays null until a caller assigns it.
        /// </summary>
        public ICalibrationService CalibrationService
        {
            get
            {
                return _calibrationService;
            }
            set
            {
                _calibrationService = value;
            }
        }
    }
}
