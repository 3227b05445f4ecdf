/* Native stand-in for the instrument's libraries MainWeXDLL.dll and FiberWeXDLL.dll (not the real
 * device code): what the copper and the fiber library share. Each library keeps its own copy of
 * this state (they are two devices' libraries), and both tell the program of device events the way
 * the instrument does: the event id goes into a queue read by getEventID, and the named Windows CE
 * event "GUI Triggered" (kept by the coredll stand-in) is set. */
#ifndef WEXCOMMON_H
#define WEXCOMMON_H

#include <stdint.h>
#include <stddef.h>

#define WEXAPI __attribute__((visibility("default")))

typedef int32_t BOOL32;      /* Win32 BOOL, what a bare C# bool marshals to */
typedef uint16_t WCHAR16;    /* UTF-16 code unit, what LPWStr/PtrToStringUni use */

/* SynelorError (Sigma.Model Data/SynelorError.cs) values the stand-in returns. */
#define SYNELOR_NO_ERROR 0
#define ERROR_NO_USB 16
#define ERROR_UPGRADE_FAIL 17

/* The unit the stand-in is: chosen at start by WEX_UNIT=copper|fiber|mpo (default copper). */
enum { WEX_UNIT_COPPER = 1, WEX_UNIT_FIBER = 2, WEX_UNIT_MPO = 3 };
int wex_unit(void);

/* SYNELOR_ProbeType values (Sigma.Model Data/SYNELOR_ProbeType.cs). */
#define PROBE_NO_PROBE 0
#define PROBE_CAT6A_CHANNEL 1
#define PROBE_CAT6A_LINK 2
#define PROBE_FIBER_MM 70
#define PROBE_MPO_TX 80
#define PROBE_MPO_RX 81
int wex_probe_type(int remote);

/* Events (DalrovoEventId numbers, Sigma.Model Data/ModelEnums.cs). */
int wex_reads_events(void);                          /* per library: is it the unit's event source */
void wex_post(int event_id, int delay_ms);          /* raise event_id after delay_ms */
void wex_post_repeating(int event_id, int period_ms, int tag); /* every period_ms until stopped */
void wex_stop_repeating(int tag);
void wex_cancel_pending(void);                       /* drop events not yet raised (a stop) */
BOOL32 wex_next_event(int32_t *id);                  /* getEventID */

/* Blocks of native memory the program reads and writes through Marshal (one per name). */
void *wex_block(const char *name, size_t size);

/* Battery and power. */
typedef struct { int32_t bIsAC_Connected; float fBatteryCapacity; } WexPowerStatus;
void wex_power_status(int remote, WexPowerStatus *ps);

/* The device information block (DualDeviceInfo), kept current. */
void *wex_dual_device_info(void);

/* Backlight. */
uint32_t wex_get_brightness(void);
void wex_set_brightness(uint32_t level);

/* UTF-16 copies of the version texts. */
void wex_versions(void **dll, void **os, void **boot, const char *dll_name);

/* Messages to the far-end unit (Sigma comm). No far-end unit answers the stand-in. */
int32_t wex_send_comm(const uint8_t *data, uint32_t len);
BOOL32 wex_get_comm(void **data, uint32_t *len);
void wex_flush_comm(void);

/* Licence keys found in a folder: the stand-in has no key reader, so it finds none. */
BOOL32 wex_read_licence_keys(const WCHAR16 *path, void **ptr, uint32_t *num);

void wex_trace(const char *fmt, ...);
long wex_now_ms(void);

#endif
