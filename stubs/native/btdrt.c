/* Stand-in for Windows CE's Bluetooth driver library btdrt.dll (not its code): the radio is a
 * USB dongle, and the unit has one dongle at a time: with WEX_BLUETOOTH=1 it is the Bluetooth
 * radio, present and running; otherwise (the wireless card) there is no radio. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define API __attribute__((visibility("default")))

/* HCI_HARDWARE_* (InTheHand.Net.Bluetooth.HardwareStatus in the managed stand-in) */
#define HCI_HARDWARE_NOT_PRESENT 1
#define HCI_HARDWARE_RUNNING 3

static int32_t class_of_device;

API int32_t BthGetHardwareStatus(int32_t *status)
{
    const char *bt = getenv("WEX_BLUETOOTH");
    *status = bt && strcmp(bt, "1") == 0 ? HCI_HARDWARE_RUNNING : HCI_HARDWARE_NOT_PRESENT;
    return 0; /* ERROR_SUCCESS */
}

API int32_t BthWriteCOD(int32_t cod)
{
    class_of_device = cod;
    return 0;
}
