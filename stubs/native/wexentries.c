/* Native stand-in for the instrument's libraries (not the real device code): the entry points
 * that MainWeXDLL.dll and FiberWeXDLL.dll both export, compiled into each stand-in library. */
#include <stdio.h>
#include <string.h>
#include <unistd.h>
#include "wexcommon.h"
#include "wex_fields.h"
#include "wex_layout.h"

/* Each library names itself (version text) and says which SynelorError its Init answers. */
extern const char *wex_lib_name;

/* SIG_PTOV_* event numbers used here (Sigma.Model Data/ModelEnums.cs DalrovoEventId). */
#define EV_FAREND_CONNECTED 7
#define EV_AUTOTEST_RESULT_SAVED 23
#define EV_TALKSET_CALL_STARTED 48
#define EV_UPGRADE_FAILED 60
#define EV_REQUIRED_SUMMARY_DATA_READY 67
#define EV_REQUIRED_DATA_RECORD_LIST_READY 73
#define EV_TALKSET_CALL_STOPPED 99

/* TalksetStates flags. */
#define TALKSET_OFF 0x02
#define TALKSET_ON 0x04
#define TALKSET_OPERATION_OK 0x08

static int talkset_on;

/* Init: the library starts; the far-end unit of the stand-in is there and answers. The context
 * (an int the program passes by reference) is left as it is. */
WEXAPI int32_t Init(int32_t *context)
{
    (void)context;
    wex_trace("%s Init, unit %d", wex_lib_name, wex_unit());
    wex_dual_device_info();
    wex_post(EV_FAREND_CONNECTED, 500);
    return SYNELOR_NO_ERROR;
}

WEXAPI int32_t VaakyaBootupComplete(void) { return SYNELOR_NO_ERROR; }
WEXAPI int32_t TormefenBootupComplete(void) { return SYNELOR_NO_ERROR; }
/* The USB function (PC connect, storage): there is no USB device side here; the choice is accepted. */
WEXAPI int32_t ChangeUSBFunctionClass(int32_t usbFunctionClass) { wex_trace("USB function class %d", usbFunctionClass); return SYNELOR_NO_ERROR; }
/* Reboot: the unit restarts, so the program ends here (the machine itself is left alone); the
 * next start is the unit coming back up. Power off is ignored. */
WEXAPI void VaakyaRebootDevice(void) { wex_trace("reboot: program ends"); _exit(0); }
WEXAPI void TormefenRebootDevice(void) { wex_trace("reboot: program ends"); _exit(0); }
WEXAPI void powerOff(void) { wex_trace("power off asked (ignored)"); }

WEXAPI void SwitchOffBackLight(void) { wex_trace("backlight off"); }
WEXAPI void SwitchOnBackLight(void) { wex_trace("backlight on"); }
WEXAPI void TurnOnTouchButtonLED(int32_t num) { wex_trace("touch button LED %d", num); }
WEXAPI int32_t TouchScreenCalibration(void) { return SYNELOR_NO_ERROR; }

WEXAPI int32_t getBatteryRemainingCapacity(int32_t devType, WexPowerStatus *ps)
{
    wex_power_status(devType != 0, ps);
    return SYNELOR_NO_ERROR;
}

WEXAPI int32_t infoSleepInterval(int32_t minutes) { wex_trace("sleep interval %d min", minutes); return SYNELOR_NO_ERROR; }
WEXAPI int32_t infoAutoPowerOff(int32_t minutes) { wex_trace("auto power off %d min", minutes); return SYNELOR_NO_ERROR; }

/* An upgrade needs an upgrade package on a USB stick; the stand-in has none. */
WEXAPI int32_t PsiStartUpgrade(void)
{
    wex_post(EV_UPGRADE_FAILED, 300);
    return ERROR_NO_USB;
}

WEXAPI int32_t enableSpeaker(int32_t on) { wex_trace("speaker %d", on); return SYNELOR_NO_ERROR; }
WEXAPI int32_t enableTouchClick(int32_t on) { wex_trace("touch click %d", on); return SYNELOR_NO_ERROR; }
WEXAPI int32_t EnableVoicePrompt(void) { return SYNELOR_NO_ERROR; }
WEXAPI int32_t DisableVoicePrompt(void) { return SYNELOR_NO_ERROR; }
WEXAPI int32_t setHeadsetVolume(uint32_t steps) { wex_trace("headset volume %u", steps); return SYNELOR_NO_ERROR; }

WEXAPI int32_t ToggleTalkSetButton(void)
{
    talkset_on = !talkset_on;
    wex_post(talkset_on ? EV_TALKSET_CALL_STARTED : EV_TALKSET_CALL_STOPPED, 200);
    return (talkset_on ? TALKSET_ON : TALKSET_OFF) | TALKSET_OPERATION_OK;
}

WEXAPI int32_t requestSummaryData(void)
{
    wex_post(EV_REQUIRED_SUMMARY_DATA_READY, 300);
    return SYNELOR_NO_ERROR;
}

WEXAPI int32_t requestDataRecordList(void)
{
    wex_post(EV_REQUIRED_DATA_RECORD_LIST_READY, 300);
    return SYNELOR_NO_ERROR;
}

WEXAPI int32_t requestDataRecordListReady(void) { return SYNELOR_NO_ERROR; }

WEXAPI int32_t sendSigmaCommMsg(const uint8_t *data, uint32_t len) { return wex_send_comm(data, len); }
WEXAPI BOOL32 getSigmaCommMsg(void **data, uint32_t *len) { return wex_get_comm(data, len); }
WEXAPI int32_t flushSigmaCommMsg(void) { wex_flush_comm(); return SYNELOR_NO_ERROR; }

/* The limit file name; the stand-in keeps it (copper results carry it), it does not read the
 * vendor's limit format. */
char wex_limit_name[64] = "";

WEXAPI int32_t loadCopperLimit(const uint8_t *name)
{
    char buf[260];
    int i;
    for (i = 0; i < 259 && name && name[i] >= 0x20; i++)
        buf[i] = (char)name[i];
    buf[i] = 0;
    const char *base = strrchr(buf, '\\');
    if (!base)
        base = strrchr(buf, '/');
    base = base ? base + 1 : buf;
    snprintf(wex_limit_name, sizeof wex_limit_name, "%.63s", base);
    char *dot = strrchr(wex_limit_name, '.');
    if (dot)
        *dot = 0;
    wex_trace("limit %s", wex_limit_name);
    return SYNELOR_NO_ERROR;
}

WEXAPI BOOL32 getEventID(int32_t *id) { return wex_next_event(id); }

WEXAPI int32_t getDeviceInfoMem(void **ptr)
{
    *ptr = wex_dual_device_info();
    return SYNELOR_NO_ERROR;
}

WEXAPI int32_t getWiremapGUIdataMem(void **ptr)
{
    *ptr = wex_block("CopperWiremapGUIdata", WX_SIZE_CopperWiremapGUIdata);
    return SYNELOR_NO_ERROR;
}

WEXAPI int32_t infoFarend_SaveResult(void)
{
    wex_post(EV_AUTOTEST_RESULT_SAVED, 200);
    return SYNELOR_NO_ERROR;
}

WEXAPI int32_t continueAutotest_localProbeWorn(void) { return SYNELOR_NO_ERROR; }
WEXAPI int32_t continueAutotest_remoteProbeWorn(void) { return SYNELOR_NO_ERROR; }
WEXAPI void changeDeviceType_LocalToRemote(void) { wex_trace("device type local to remote"); }
WEXAPI void changeDeviceType_RemoteToLocal(void) { wex_trace("device type remote to local"); }

WEXAPI uint32_t getBrightness(void) { return wex_get_brightness(); }
WEXAPI int32_t setBrightness(uint32_t level) { wex_set_brightness(level); return SYNELOR_NO_ERROR; }

WEXAPI void PrintRetailMsg(const uint8_t *b, int32_t len)
{
    if (b && len > 0)
        wex_trace("retail: %.*s", (int)len, (const char *)b);
}

WEXAPI BOOL32 readLicenseKeysFromFolder(const WCHAR16 *path, void **ptr, uint32_t *num)
{
    return wex_read_licence_keys(path, ptr, num);
}

WEXAPI void getVersionNumbers(void **dll, void **os, void **boot)
{
    wex_versions(dll, os, boot, wex_lib_name);
}
