/* Stand-in for Windows CE's Bluetooth driver library btdrt.dll (not its code): the radio is a
 * device; the stand-in radio is present and running. */
#include <stdint.h>

#define API __attribute__((visibility("default")))

/* HCI_HARDWARE_RUNNING (InTheHand.Net.Bluetooth.HardwareStatus.Running in the managed stand-in) */
#define HCI_HARDWARE_RUNNING 3

static int32_t class_of_device;

API int32_t BthGetHardwareStatus(int32_t *status)
{
    *status = HCI_HARDWARE_RUNNING;
    return 0; /* ERROR_SUCCESS */
}

API int32_t BthWriteCOD(int32_t cod)
{
    class_of_device = cod;
    return 0;
}
