/*
 * Declares the contract for a device event source whose event thread is initialized, halted,
 * resumed and stopped through calls that each return a SynelorError, with events delivered through
 * the DalrovoEvent event. The rest of the file holds value types used alongside it: an enum of
 * copper calibration plugs and set-reference modes, a power status struct, combinable talkset
 * state bits and the list of event identifiers.
 */
using System;

using VELTELIX.Calibration.Model;


namespace VELTELIX.Calibration.Model
{
	
	/// <summary>
	/// Subscribers get the sender as a plain object, so they must cast it to reach the source, and
	/// any event details come through DalrovoEventArgs.
	/// </summary>
	public delegate void DalrovoEventHandler(object o, DalrovoEventArgs e);

	/// <summary>
	/// Source of device events; the event thread behind DalrovoEvent is controlled by the four
	/// methods, each reporting its result as a SynelorError.
	/// </summary>
	public interface IDalrovoEventHandler
	{
        /// <summary>
        /// The thread must be initialized before halt, resume or stop make sense; handlers attached
        /// to DalrovoEvent run on that thread and must marshal to the UI themselves.
        /// </summary>
        SynelorError   InitializeEventThread();
        SynelorError   HaltEventThread();
        SynelorError   ResumeEventThread();
        SynelorError   StopEventThread();

        /// <summary>
        /// Uses the DalrovoEventHandler delegate declared above, so every handler must match its
        /// (object, DalrovoEventArgs) signature.
        /// </summary>
        event DalrovoEventHandler DalrovoEvent;
	}

    /// <summary>
    /// Members get implicit values in declaration order, so CAL_PLUG1 to CAL_PLUG6 are 0 to 5,
    /// SET_REFERENCE_TEST is 6 and SET_REFERENCE_PROCESS is 7. Reordering the members changes those
    /// numbers.
    /// </summary>
    public enum CopperCalPlug
    {
        CAL_PLUG1,
        CAL_PLUG2,
        CAL_PLUG3,
        CAL_PLUG4,
        CAL_PLUG5,
        CAL_PLUG6,
        SET_REFERENCE_TEST,
        SET_REFERENCE_PROCESS
    }

    /// <summary>
    /// This is a value type, so assigning or passing it copies both fields. The AC flag is an int
    /// rather than a bool, so a reader must treat zero as false and any other value as true.
    /// </summary>
    public struct PowerStatus
    {
        public int bIsAC_Connected;
        public float fBatteryCapacity;
    };

    /// <summary>
    /// Each member is a distinct power of two, so states can be combined with bitwise OR and tested
    /// with AND. For example, TALKSET_ON | TALKSET_OPERATION_OK gives 0x0C. No member has the value
    /// zero, so default(TalksetStates) matches no named state.
    /// </summary>
    [Flags]
    public enum TalksetStates
    {
        TALKSET_DISABLED = 0x00000001,
        TALKSET_OFF = 0x00000002,
        TALKSET_ON = 0x00000004,
        TALKSET_OPERATION_OK = 0x00000008,
        TALKSET_ON_FAIL = 0x00000010
    } ;

    /// <summary>
    /// Values are implicit and start at 0 in declaration order. Inserting, removing or moving a
    /// member shifts the number of every later member, which breaks any code or data that keeps
    /// these ids as raw integers. New ids therefore belong just before NUM_EVENTS_TYPES.
    /// </summary>
    public enum DalrovoEventId
    {
        SIG_PTOV_AUTOTEST_STARTED,
        SIG_PTOV_CONTINUE_AUTOTEST,
        SIG_PTOV_AUTOTEST_CANCELLED,
        SIG_PTOV_PROBE_DISCONNECTED,
        SIG_PTOV_PROBE_CONNECTED,
        SIG_PTOV_FAREND_DISCONNECTED,
        SIG_PTOV_FAREND_POWEROFF,
        SIG_PTOV_FAREND_CONNECTED,
        SIG_PTOV_BOTH_LOCALWX,
        SIG_PTOV_BOTH_REMOTEWX,
        SIG_PTOV_ERROR_LOCAL_CALI_EXPRIRED,
        SIG_PTOV_ERROR_REMOTE_CALI_EXPRIRED,
        SIG_PTOV_ERROR_LOCAL_PROBE_WORN,
        SIG_PTOV_ERROR_REMOTE_PROBE_WORN,
        SIG_PTOV_ERROR_LOCAL_PROBE_MISMATCH,
        SIG_PTOV_ERROR_REMOTE_PROBE_MISMATCH,
        SIG_PTOV_ERROR_SW_REV_MISMATCH,
        SIG_PTOV_ERROR_SET_REF_MISMATCH,
        SIG_PTOV_LINK_CHANNEL_PROBES,
        SIG_PTOV_AUTOTEST_STATUS_WIREMAP_COMPLETED,
        SIG_PTOV_AUTOTEST_STATUS_LENGTH_COMPLETED,
        SIG_PTOV_AUTOTEST_STATUS_SWEEP_COMPLETED,
        SIG_PTOV_AUTOTEST_COMPLETED,
        SIG_PTOV_AUTOTEST_RESULT_SAVED,
        SIG_PTOV_ERROR_UNSAVED,
        SIG_PTOV_SAVE_TO_TEST,
        SIG_PTOV_NOT_SAVE_TO_TEST,
        SIG_PTOV_LOCAL_NO_MEMORY,
        SIG_PTOV_AUTOTEST_TIMEOUT,
        SIG_PTOV_TEST_SETTING_READY,
        SIG_PTOV_GOT_TESTCOMMAND,
        SIG_PTOV_WRONG_TESTCOMMAND,
        SIG_PTOV_FAIL_POWERON_FAREND,
        /// <summary>
        /// Most calibration, level-4 verify and save steps come as an error member paired with a
        /// completion or pass member, so handlers need a case for each.
        /// </summary>
        SIG_PTOV_ERROR_CAL_PLUG,
        SIG_PTOV_CAL_PLUG_COMPLETE,
        SIG_PTOV_ERROR_SAVE_CAL_DATA,
        SIG_PTOV_SAVE_CAL_DATA_COMPLETE,
        SIG_PTOV_ERROR_LEVEL4_VERIFY,
        SIG_PTOV_LEVEL4_VERIFY_PASS,
        SIG_PTOV_LEVEL4_VERIFY_FAIL,
        SIG_PTOV_ERROR_SAVE_LEVEL4_DATA,
        SIG_PTOV_SAVE_LEVEL4_DATA_COMPLETE,
        SIG_PTOV_SET_REF_START,
        SIG_PTOV_SET_REF_COMPLETE,
        SIG_PTOV_ERROR_SET_REF_LONGCABLE,
        SIG_PTOV_ERROR_SET_REF_BADWIREMAP,
        SIG_PTOV_ERROR_SET_REF_PROBE_MISMATCH,
        SIG_PTOV_HEADSET_ATTACHED,
        SIG_PTOV_TALKSET_CALL_STARTED,
        SIG_PTOV_ERROR_DEVICE_DETECT,
        SIG_PTOV_ERROR_CREATE_TIMER_THREAD,
        SIG_PTOV_ERROR_CREATE_TIMER_EVENT,
        SIG_PTOV_SYSINFO_BATTERY_CAPACITY,
        SIG_PTOV_SYSINFO_DATETIME,
        SIG_PTOV_ERROR_COMM_SETUP,
        SIG_PTOV_SEND_TESTSETUP_TO_REMOTEWX,
        SIG_PTOV_ERROR_COMM_TIMEOUT,
        SIG_PTOV_USB_INSERT,
        SIG_PTOV_USB_REMOVED,
        SIG_PTOV_UPGRADE_SUCCESS,
        SIG_PTOV_UPGRADE_FAILED,
        SIG_PTOV_AUTO_START_AUTOTEST,
        SIG_PTOV_GUI_DATA_READY,
        SIG_PTOV_ERROR_PROBE_OPERATION,
        SIG_PTOV_ERROR_COMM_DATA,
        SIG_PTOV_EXCHANGE_DEVICE_DATA_DONE,
        SIG_PTOV_CANCEL_SAVING_RESULT,
        SIG_PTOV_REQUIRED_SUMMARY_DATA_READY,
        SIG_PTOV_REQUIRE_SUMMARY_DATA_FAIL,
        SIG_PTOV_REQUIRE_SUMMARY_DATA,
        SIG_PTOV_FAR_END_USB_ATTACHED,
        SIG_PTOV_FAR_END_USB_DETACHED,
        SIG_PTOV_SET_REF_MEAS_DONE,
        SIG_PTOV_REQUIRED_DATA_RECORD_LIST_READY,
        SIG_PTOV_REQUIRE_DATA_RECORD_LIST_FAIL,
        SIG_PTOV_REQUIRE_DATA_RECORD_LIST,
        SIG_PTOV_CALI_KIT_EXPIRED,
        SIG_PTOV_PWRMTR_READING_UPDATED,
        SIG_PTOV_BIDISTEP1_DONE,
        SIG_PTOV_BIDISTEP2_DONE,
        SIG_PTOV_DO_SET_REFERENCE,
        SIG_PTOV_SET_REFERENCE_FAILED,
        /// <summary>
        /// SIG_PTOV_CONFIG_MISMATCH and SIG_PTOV_CONFIG_MISMATCH_1 further down are separate
        /// members with different values, so a handler that checks only one misses the other.
        /// </summary>
        SIG_PTOV_CONFIG_MISMATCH,
        SIG_PTOV_SET_REF_START_FIBER,
        SIG_PTOV_SET_REF_COMPLETE_FIBER,
        SIG_PTOV_DIFFERENT_FIBER_PROBES,
        SIG_PTOV_PROBE_COPPER_TO_FIBER,
        SIG_PTOV_PROBE_FIBER_TO_COPPER,
        SIG_PTOV_START_BIDISTEP2,
        SIG_PTOV_CONFIG_MISMATCH_1,
        SIG_PTOV_POWER_BUTTON_PRESSED,
        SIG_PTOV_TOOLS_WIREMAP_SINGLE_START,
        SIG_PTOV_TOOLS_WIREMAP_CONTINUOUS_START,
        SIG_PTOV_TOOLS_WIREMAP_CONTINUOUS_STOP,
        SIG_PTOV_LOCATOR_CONTINUOUS_START,
        SIG_PTOV_LOCATOR_CONTINUOUS_STOP,
        SIG_PTOV_VALIDATE_REMOTE_CURRENT_LABEL,
        SIG_PTOV_REMOTE_LABEL_VALID,
        SIG_PTOV_REMOTE_LABEL_INVALID,
        SIG_PTOV_TALKSET_CALL_STOPPED,
        SIG_PTOV_TALKSET_CALL_DISABLED,
        SIG_PTOV_POWERMETER_UPDATE,
        SIG_PTOV_POWERMETER_SETREF_DONE,
        SIG_PTOV_POWERMETER_GETABSPOW_DONE,
        SIG_PTOV_NEGATIVE_LOSS_MEASURED,
        SIG_PTOV_MPO_TX_PROBE_MISMATCH,
        SIG_PTOV_MPO_RX_PROBE_MISMATCH,
        SIG_PTOV_PROBE_MPO_TO_COPPER,
        SIG_PTOV_PROBE_MPO_TO_FIBER_LOCAL,
        SIG_PTOV_PROBE_MPO_TO_FIBER_REMOTE,
        SIG_PTOV_PROBE_FIBER_TO_MPO_TRANSMITTER,
        SIG_PTOV_PROBE_FIBER_TO_MPO_RECEIVER,
        /// <summary>
        /// The MPO members form their own group of completion, set-reference and error ids, apart
        /// from the copper and fiber ids above.
        /// </summary>
        SIG_PTOV_MPO_AUTOTEST_COMPLETED,
        SIG_PTOV_MPO_POWER_METER_TEST_COMPLETED,
        SIG_PTOV_MPO_TX_CH_STATE_CHANGED,
        SIG_PTOV_MPO_AUTOTEST_ERROR,
        SIG_PTOV_MPO_SET_REF_COMPLETE,
        SIG_PTOV_MPO_SET_REF_FAILED,
        SIG_PTOV_MPO_TX_CONNECTED,
        SIG_PTOV_MPO_CONNECTIONMAP_ERROR,
        SIG_PTOV_MPO_SET_REF_HIGH_LOSS_ERROR,
        SIG_PTOV_MPO_TX_DISCONNECTED,
        SIG_PTOV_MPO_PATTERN_ABSENCE_ERROR,
        SIG_PTOV_MPO_PATTERN_PRESENCE_ERROR,
        SIG_PTOV_MPO_SET_REF_PATTERN_ABSENCE_ERROR,
        SIG_PTOV_DOLPHIN_PROBE_ATTACHED,
        SIG_PTOV_DOLPHIN_PROBE_DETACHED,
        SIG_PTOV_LIVE_VIEW_INVOKED,
        SIG_PTOV_TEST_VIEW_INVOKED,
        SIG_PTOV_FROZEN_VIEW_INVOKED,
        SIG_PTOV_MAGNIFICATION_HIGH,
        SIG_PTOV_MAGNIFICATION_LOW,
        SIG_PTOV_AUTOCENTER_ON,
        SIG_PTOV_AUTOCENTER_OFF,
        SIG_PTOV_FOCUS_CHANGED,
        SIG_PTOV_TIPSINFO_READY,
        SIG_PTOV_WX350,
        SIG_PTOV_WX500,
        SIG_PTOV_WX500_TO_FIBER,
        SIG_PTOV_DB_OPERATION_PASS,
        SIG_PTOV_DB_OPERATION_FAIL,
        SIG_PTOV_OFDR_AUTOTEST_COMPLETED,
        SIG_PTOV_OFDR_AUTOTEST_ERROR,
        SIG_PTOV_START_FREEZE_VIEW,
        SIG_PTOV_START_TEST_VIEW,
        SIG_PTOV_TEST_RESULTS_RECEIVED,
        /// <summary>
        /// The three SIGMA members are separate ids for a received message, a full receive buffer
        /// and an unread message, so each needs its own handling.
        /// </summary>
        SIG_PTOV_SIGMA_RECEIVEDMSG,
        SIG_PTOV_SIGMA_RXMSGBUFFEROVERFLOW,
        SIG_PTOV_SIGMA_RXMSGNOTYEREAD,
        SIG_PTOV_LENGTHTEST_COMPLETED,
        SIG_PTOV_NVPTEST_COMPLETED,
        /// <summary>
        /// Because numbering is implicit from zero, this member equals the number of real event ids
        /// before it. That makes it usable as an array length or loop bound, but it is not an event
        /// itself.
        /// </summary>
        NUM_EVENTS_TYPES
    } ;
}
