/*
 * Runs a fixed calibration sequence as a chain of states. Each state derives from
 * ABaseCalibrationState and shares one ICalibrationService. Each state supplies the prompt and
 * error text for the view, and its StartCalibrationProcess runs one native step through
 * DalrovoWareCalibrationWrapper. Only when that step returns SYNELOR_NO_ERROR does the state
 * replace CalibrationService.State with the next state, passing itself so the new state reuses the
 * same service. The order is plugs 1 to 6 calibrated, then plugs 4, 5 and 6 verified, then a save
 * step, after which the chain returns to plug 1. A failed step leaves the state unchanged, so the
 * next call retries the same step.
 */
using System;

namespace VELTELIX.Calibration.Model
{
    /// <summary>
    /// Entry state of the sequence, and also the state that CalibrationPlugFinal hands control back
    /// to after a successful save.
    /// </summary>
    public class CalibrationPlug1 : ABaseCalibrationState
    {
        /// <summary>
        /// Copies only the service reference from the previous state; nothing else from the earlier
        /// state is kept.
        /// </summary>
        public CalibrationPlug1(ABaseCalibrationState state) : this(state.CalibrationService) { }
        /// <summary>
        /// Sets the inherited CalibrationService that OnStateChange later writes the next state
        /// into.
        /// </summary>
        public CalibrationPlug1(ICalibrationService calibrationService) { this.CalibrationService = calibrationService; }

        public override string GetProcessRemarks()
        {
            // Prompt shown while this state is current; the double newline leaves a blank line
            // between the instruction and the hint to click Next.
            return "Please insert Calibration plug 1\n\nClick Next to start Calibration";
        }

        public override string GetErrorMessage()
        {
            // Returned after a failed step; because the state did not change, the retry this text
            // offers runs plug 1 again.
            return "Fail to Calibrate plug 1!\n\nClick Next to retry";
        }

        public override bool StartCalibrationProcess()
        {
            // Any result other than SYNELOR_NO_ERROR counts as failure, and the error code itself
            // is not passed on; the caller sees only false.
            if (DalrovoWareCalibrationWrapper.performCopperCalibration(CopperCalPlug.CAL_PLUG1) == SYNELOR_Error.SYNELOR_NO_ERROR)
            {
                // The transition happens before true is returned, so by the time the caller sees
                // success, CalibrationService.State already holds a CalibrationPlug2.
                OnStateChange();
                return true;
            }

            // State is left as it is, so calling StartCalibrationProcess again repeats plug 1
            // rather than skipping ahead.
            return false;
        }

        /// <summary>
        /// Private transition, reached only from a successful step; it is the one place this state
        /// advances the service.
        /// </summary>
        void OnStateChange()
        {
            CalibrationService.State = new CalibrationPlug2(this);
        }
    }

    /// <summary>
    /// Second calibration step, following the same pattern as CalibrationPlug1 with plug 2 and a
    /// transition to CalibrationPlug3.
    /// </summary>
    public class CalibrationPlug2 : ABaseCalibrationState
    {
        public CalibrationPlug2(ABaseCalibrationState state) : this(state.CalibrationService) { }
        public CalibrationPlug2(ICalibrationService calibrationService) { this.CalibrationService = calibrationService; }

        public override string GetProcessRemarks()
        {
            return "Please insert Calibration plug 2\n\nClick Next to start Calibration";
        }

        public override string GetErrorMessage()
        {
            return "Fail to Calibrate plug 2!\n\nClick Next to retry";
        }

        public override bool StartCalibrationProcess()
        {
            if (DalrovoWareCalibrationWrapper.performCopperCalibration(CopperCalPlug.CAL_PLUG2) == SYNELOR_Error.SYNELOR_NO_ERROR)

            {
                OnStateChange();
                return true;
            }

            return false;
        }

        void OnStateChange()
        {
            // Advancing here only on success keeps the plugs strictly in order: plug 3 cannot run
            // until plug 2 has passed.
            CalibrationService.State = new CalibrationPlug3(this);
        }
    }

    /// <summary>
    /// Third calibration step; success leads to CalibrationPlug4.
    /// </summary>
    public class CalibrationPlug3 : ABaseCalibrationState
    {
        public CalibrationPlug3(ABaseCalibrationState state) : this(state.CalibrationService) { }
        public CalibrationPlug3(ICalibrationService calibrationService) { this.CalibrationService = calibrationService; }

        public override string GetProcessRemarks()
        {
            return "Please insert Calibration plug 3\n\nClick Next to start Calibration";
        }

        public override string GetErrorMessage()
        {
            return "Fail to Calibrate plug 3!\n\nClick Next to retry";
        }

        public override bool StartCalibrationProcess()
        {
            if (DalrovoWareCalibrationWrapper.performCopperCalibration(CopperCalPlug.CAL_PLUG3) == SYNELOR_Error.SYNELOR_NO_ERROR)

            {
                OnStateChange();
                return true;
            }

            return false;
        }

        void OnStateChange()
        {
            CalibrationService.State = new CalibrationPlug4(this);
        }
    }

    /// <summary>
    /// Fourth calibration step; success leads to CalibrationPlug5.
    /// </summary>
    public class CalibrationPlug4 : ABaseCalibrationState
    {
        public CalibrationPlug4(ABaseCalibrationState state) : this(state.CalibrationService) { }
        public CalibrationPlug4(ICalibrationService calibrationService) { this.CalibrationService = calibrationService; }

        public override string GetProcessRemarks()
        {
            return "Please insert Calibration plug 4\n\nClick Next to start Calibration";
        }

        public override string GetErrorMessage()
        {
            return "Fail to Calibrate plug 4!\n\nClick Next to retry";
        }

        public override bool StartCalibrationProcess()
        {
            if (DalrovoWareCalibrationWrapper.performCopperCalibration(CopperCalPlug.CAL_PLUG4) == SYNELOR_Error.SYNELOR_NO_ERROR)

            {
                OnStateChange();
                return true;
            }

            return false;
        }

        void OnStateChange()
        {
            CalibrationService.State = new CalibrationPlug5(this);
        }
    }

    /// <summary>
    /// Fifth calibration step; success leads to CalibrationPlug6.
    /// </summary>
    public class CalibrationPlug5 : ABaseCalibrationState
    {
        public CalibrationPlug5(ABaseCalibrationState state) : this(state.CalibrationService) { }
        public CalibrationPlug5(ICalibrationService calibrationService) { this.CalibrationService = calibrationService; }

        public override string GetProcessRemarks()
        {
            return "Please insert Calibration plug 5\n\nClick Next to start Calibration";
        }

        public override string GetErrorMessage()
        {
            return "Fail to Calibrate plug 5!\n\nClick Next to retry";
        }

        public override bool StartCalibrationProcess()
        {
            if (DalrovoWareCalibrationWrapper.performCopperCalibration(CopperCalPlug.CAL_PLUG5) == SYNELOR_Error.SYNELOR_NO_ERROR)

            {
                OnStateChange();
                return true;
            }

            return false;
        }

        void OnStateChange()
        {
            CalibrationService.State = new CalibrationPlug6(this);
        }
    }

    /// <summary>
    /// Last calibration step; on success it leads into the verification pass.
    /// </summary>
    public class CalibrationPlug6 : ABaseCalibrationState
    {
        public CalibrationPlug6(ABaseCalibrationState state) : this(state.CalibrationService) { }
        public CalibrationPlug6(ICalibrationService calibrationService) { this.CalibrationService = calibrationService; }

        public override string GetProcessRemarks()
        {
            return "Please insert Calibration plug 6\n\nClick Next to start Calibration";
        }

        public override string GetErrorMessage()
        {
            return "Fail to Calibrate plug 6!\n\nClick Next to retry";
        }

        public override bool StartCalibrationProcess()
        {
            if (DalrovoWareCalibrationWrapper.performCopperCalibration(CopperCalPlug.CAL_PLUG6) == SYNELOR_Error.SYNELOR_NO_ERROR)

            {
                OnStateChange();
                return true;
            }

            return false;
        }

        void OnStateChange()
        {
            // Switches from calibrating to verifying, beginning again at plug 4 instead of at plug
            // 1.
            CalibrationService.State = new CalibrationPlug4Verification(this);
        }
    }

    /// <summary>
    /// Start of the verification pass, which covers plugs 4, 5 and 6; its texts are the same as
    /// CalibrationPlug4's, so the user sees the same prompt a second time.
    /// </summary>
    public class CalibrationPlug4Verification : ABaseCalibrationState
    {
        public CalibrationPlug4Verification(ABaseCalibrationState state) : this(state.CalibrationService) { }
        public CalibrationPlug4Verification(ICalibrationService calibrationService) { this.CalibrationService = calibrationService; }

        public override string GetProcessRemarks()
        {
            return "Please insert Calibration plug 4\n\nClick Next to start Calibration";
        }

        public override string GetErrorMessage()
        {
            return "Fail to Calibrate plug 4!\n\nClick Next to retry";
		}

        public override bool StartCalibrationProcess()
        {
            // Calls verifyCopperCalibration instead of performCopperCalibration and passes
            // IntPtr.Zero, a null pointer, as the second argument.
            if (DalrovoWareCalibrationWrapper.verifyCopperCalibration(CopperCalPlug.CAL_PLUG4, System.IntPtr.Zero) == SYNELOR_Error.SYNELOR_NO_ERROR)

            {
                OnStateChange();
                return true;
            }

            return false;
        }

        void OnStateChange()
        {
            // A failed verification keeps this state, so the user reinserts plug 4 and verifies
            // again rather than restarting the whole sequence.
            CalibrationService.State = new CalibrationPlug5Verification(this);
        }
    }


    /// <summary>
    /// Second verification step; success leads to CalibrationPlug6Verification.
    /// </summary>
    public class CalibrationPlug5Verification : ABaseCalibrationState
    {
        public CalibrationPlug5Verification(ABaseCalibrationState state) : this(state.CalibrationService) { }
        public CalibrationPlug5Verification(ICalibrationService calibrationService) { this.CalibrationService = calibrationService; }

        public override string GetProcessRemarks()
        {
            return "Please insert Calibration plug 5\n\nClick Next to start Calibration";
        }

        public override string GetErrorMessage()
        {
            return "Fail to Calibrate plug 5!\n\nClick Next to retry";
        }

        public override bool StartCalibrationProcess()
        {
            if (DalrovoWareCalibrationWrapper.verifyCopperCalibration(CopperCalPlug.CAL_PLUG5, System.IntPtr.Zero) == SYNELOR_Error.SYNELOR_NO_ERROR)

            {
                OnStateChange();
                return true;
            }

            return false;
        }

        void OnStateChange()
        {
            CalibrationService.State = new CalibrationPlug6Verification(this);
        }
    }

    /// <summary>
    /// Last verification step; success leads to the save state.
    /// </summary>
    public class CalibrationPlug6Verification : ABaseCalibrationState
    {
        public CalibrationPlug6Verification(ABaseCalibrationState state) : this(state.CalibrationService) { }
        public CalibrationPlug6Verification(ICalibrationService calibrationService) { this.CalibrationService = calibrationService; }

        public override string GetProcessRemarks()
        {
            return "Please insert Calibration plug 6\n\nClick Next to start Calibration";
        }

        public override string GetErrorMessage()
        {
            return "Fail to Calibrate plug 6!\n\nClick Next to retry";
        }

        public override bool StartCalibrationProcess()
        {
            if (DalrovoWareCalibrationWrapper.verifyCopperCalibration(CopperCalPlug.CAL_PLUG6, System.IntPtr.Zero) == SYNELOR_Error.SYNELOR_NO_ERROR)

            {
                OnStateChange();
                return true;
            }

            return false;
        }

        void OnStateChange()
        {
            // Once this verification passes, the six calibration steps and the three verification
            // steps have all succeeded in order.
            CalibrationService.State = new CalibrationPlugFinal(this);
        }
    }

    /// <summary>
    /// Save state; its remarks already report success, because it is entered from
    /// CalibrationPlug6Verification after every earlier step passed.
    /// </summary>
    public class CalibrationPlugFinal : ABaseCalibrationState
    {
        public CalibrationPlugFinal(ABaseCalibrationState state) : this(state.CalibrationService) { }
        public CalibrationPlugFinal(ICalibrationService calibrationService) { this.CalibrationService = calibrationService; }

        public override string GetProcessRemarks()
        {
            return "Calibration Successful!\n\nPlease Save the Calibration data.";
        }

        public override string GetErrorMessage()
        {
            return "Calibration Failed!";
        }

        public override bool StartCalibrationProcess()
        {
            // Saves the calibration data; a failed save keeps this state so the save can be
            // retried.
            if (DalrovoWareCalibrationWrapper.saveCopperCalibration() == SYNELOR_Error.SYNELOR_NO_ERROR)

            {
                OnStateChange();
                return true;
            }

            return false;
        }

        void OnStateChange()
        {
            // After a successful save, the chain restarts at CalibrationPlug1, so pressing Next
            // again begins a new calibration run.
            CalibrationService.State = new CalibrationPlug1(this);
        }
    }
}
