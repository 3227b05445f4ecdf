/*
 * Carries a calibration outcome to event handlers: a pass flag paired with the
 * ABaseCalibrationState it concerns, both settable after construction.
 */
using System;

namespace VELTELIX.Calibration
{
	public class CalibrationEventArgs : EventArgs
	{
		#region Fields (2) 

		private ABaseCalibrationState _state;
		private bool _isPass;

		#endregion Fields 

		#region Constructors (1) 

		/// <summary>
		/// Inside this constructor the IsPass parameter hides the property of the same name, so the
		/// value goes straight into the field.
		/// </summary>
		public CalibrationEventArgs(bool IsPass, ABaseCalibrationState state)
		{
			_isPass = IsPass;
			_state = state;
		}

		#endregion Constructors 

		#region Properties (2) 

		public ABaseCalibrationState State
		{
			get { return _state; }
			set { _state = value; }
		}

		public bool IsPass
		{
			get { return _isPass; }
			set { _isPass = value; }
		}

		#endregion Properties 
	}
}
