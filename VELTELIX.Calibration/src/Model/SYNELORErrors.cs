/*
 * Declares two parallel error-code enumerations with identical members in identical order. Each
 * member takes an implicit value, numbered from zero in declaration order, and the list ends with
 * a count member.
 */
namespace VELTELIX.Calibration.Model
{
    /// <summary>
    /// Inserting or reordering a member shifts every later code. SYNELOR_NO_ERROR is 0, which is
    /// also the enum's default value.
    /// </summary>
    public enum SYNELOR_Error
    {
        SYNELOR_NO_ERROR,
        ERROR_BATTERY_DETECTION,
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
        ERROR_SWEEP_DRIVER,
        ERROR_CONFIG_PROBE,
        ERROR_SETUP_DEVICE,
        ERROR_NO_USB,
        ERROR_UPGRADE_FAIL,
        ERROR_COMMUNICATION,
        ERROR_FAREND_NOT_CONNECTED,
        ERROR_BACKLIGHT_ADJUST,
        ERROR_REGISTRY_FAIL,
        ERROR_NO_LIMIT_DATA_FILE,
        /// <summary>
        /// This is not an error but the member count. Its value is 23, one past the last real code,
        /// and it must stay last.
        /// </summary>
        NUM_ERRORS,
    }

    /// <summary>
    /// Mirrors SYNELOR_Error member for member, so a cast between the two keeps meaning only while
    /// both lists stay identical.
    /// </summary>
    public enum SynelorError
    {
        SYNELOR_NO_ERROR,
        ERROR_BATTERY_DETECTION,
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
        ERROR_SWEEP_DRIVER,
        ERROR_CONFIG_PROBE,
        ERROR_SETUP_DEVICE,
        ERROR_NO_USB,
        ERROR_UPGRADE_FAIL,
        ERROR_COMMUNICATION,
        ERROR_FAREND_NOT_CONNECTED,
        ERROR_BACKLIGHT_ADJUST,
        ERROR_REGISTRY_FAIL,
        ERROR_NO_LIMIT_DATA_FILE,
        /// <summary>
        /// This must stay last, as in SYNELOR_Error, so that both enums report the same count.
        /// </summary>
        NUM_ERRORS,
    }
}
