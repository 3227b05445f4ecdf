/*
 * Error codes numbered from zero upward with no gaps; zero means no error.
 */
namespace Sigma.Model.Data
{
	public enum SynelorError
	{
		SYNELOR_NO_ERROR	=  0,
		ERROR_BATTERY_DETECTION,				// 1
		SYNELOR_ERROR_DEVICE_NOT_CONNECTED,
		ERROR_TALKSET,
		ERROR_CALPLUG,
		ERROR_CREATE_EVENT,
		ERROR_CREATE_THREAD,
		ERROR_WRONG_DEVICE_TYPE,
		ERROR_WRITE_FILE,
		ERROR_OPEN_FILE,
		ERROR_NO_DEVICE_INFO_FILE,
		ERROR_NO_CALIBRATION_DATA_FILE,
		ERROR_MEM_NOT_ALLOC,
		ERROR_SWEEP_DRIVER,						// 13
		ERROR_CONFIG_PROBE,
		ERROR_SETUP_DEVICE,
		ERROR_NO_USB,	
		ERROR_UPGRADE_FAIL,
		ERROR_COMMUNICATION,					// 18 
		ERROR_FAREND_NOT_CONNECTED,			
		ERROR_BACKLIGHT_ADJUST,
		ERROR_REGISTRY_FAIL,
		ERROR_NO_LIMIT_DATA_FILE,				// 22

		/// <summary>
		/// 23, one past ERROR_NO_LIMIT_DATA_FILE, which equals the number of codes declared before
		/// it.
		/// </summary>
		NUM_ERRORS
	}
}
