/*
 * Connects the calibration service to its view. The constructor subscribes to native events and to
 * the service's step-completed event, then shows the current state's prompt.
 * PerformNextCalibration shows a progress message, hides the matching control and runs the
 * service's next step on a thread-pool thread. The completion handler then hides progress and
 * shows the next prompt, the error text or, at the final state, the save control. A kit-expired
 * native event overwrites the prompt.
 */
using VELTELIX.Calibration;
using VELTELIX.Calibration.Model;
using Sigma.Model.Utilities;
using System.Windows.Forms;

namespace VELTELIX.Calibration.Presenter
{
    public class CalibrationPresenter
    {
        private ICalibrationService _calibrationService;
        private ICalibrationProcessView _calibrationProcessView;
        private IDalrovoEventHandler _dalrovoEventHandler;

        /// <summary>
        /// Serializes PerformNextStep calls made through this presenter, so a second Next click
        /// waits for a running step instead of overlapping it.
        /// </summary>
        private readonly object _lockoj = new object();

        public CalibrationPresenter(ICalibrationService calibrationService, ICalibrationProcessView calibrationProcessView,IDalrovoEventHandler dalrovoEventHandler)

        {
            _calibrationService = calibrationService;
            _calibrationProcessView = calibrationProcessView;
            this._dalrovoEventHandler = dalrovoEventHandler;

            // Handlers are attached before the first prompt is shown, so later completions and
            // native events reach this presenter.
            InitEvents();

            _calibrationProcessView.CurrentStep = _calibrationService.GetProcessRemarks();
            
        }

        private void InitEvents()
        {
            _dalrovoEventHandler.InitializeEventThread();
            _dalrovoEventHandler.DalrovoEvent += new VELTELIX.Calibration.Model.DalrovoEventHandler(_dalrovoEventHandler_DalrovoEvent);

            _calibrationService.NextStepCompleted += new CalibrationEventHandler(_calibrationService_NextStepCompleted);
        }


        void _dalrovoEventHandler_DalrovoEvent(object o, VELTELIX.Calibration.Model.DalrovoEventArgs e)
        {
            switch (e.DalrovoEvent)
            {
                // Only the kit-expired event is handled; any other event id matches no case and
                // leaves the view unchanged.
                case VELTELIX.Calibration.Model.DalrovoEventId.SIG_PTOV_CALI_KIT_EXPIRED:
                    _calibrationProcessView.CurrentStep = "License for the Calibration Kit has expired.\n Please buy additional License to proceed";
                    _calibrationProcessView.PassFailMessageColor = false;
                    break;
            }
        }

        void _calibrationService_NextStepCompleted(object sender, CalibrationEventArgs e)
        {
            // Progress is cleared and the calibration control shown for both outcomes, so the user
            // can press Next again to continue or to retry.
            enableProgress(false, string.Empty);
            _calibrationProcessView.ShowCalibrationControl = true;
            if (e.IsPass == true)
            {
                _calibrationProcessView.CurrentStep = _calibrationService.GetProcessRemarks();
                // Compares exact types, so only a CalibrationPlugFinal itself, not a subclass,
                // switches the view to the save control.
                if (e.State.GetType() == typeof(CalibrationPlugFinal))
                {
                    _calibrationProcessView.ShowSaveControl = true;
                    _calibrationProcessView.ShowCalibrationControl = false;
                }
            }
            else
                _calibrationProcessView.CurrentStep = _calibrationService.GetErrorMessage();
        }

        public void PerformNextCalibration()
        {
            // Checks the state before the step runs: at CalibrationPlugFinal, Next means save, so
            // the save control is hidden and "Saving..." is shown.
            if (_calibrationService.State.GetType() == typeof(CalibrationPlugFinal))
            {
                _calibrationProcessView.ShowSaveControl = false;
                enableProgress(true, "Saving...");
            }
            else
            {
                _calibrationProcessView.ShowCalibrationControl = false;
                enableProgress(true, "Calibrating...");
            }
            // The step runs off the calling thread, and the view is updated later by the
            // NextStepCompleted handler rather than here.
            ThreadPoolHelper.StaticStart(new DelegateVoidReturnVoidParam(() => 
            {
                lock (_lockoj)
                {
                    _calibrationService.PerformNextStep();
                }
            }));
            
        }

        private void enableProgress(bool visible, string message)
        {
            _calibrationProcessView.ShowProgress = visible;
            _calibrationProcessView.ProgressMessage = message;
        }

        public void ResetCalibration()
        {
            _calibrationService.ResetCalibrationProcess();
            // Reads the prompt again after the reset so the view shows the text of whatever state
            // the service now holds.
            _calibrationProcessView.CurrentStep = _calibrationService.GetProcessRemarks();
        }

        public void ExitCalibration()
        {
            Application.Exit();
        }
    }
}
