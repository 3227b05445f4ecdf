/*
 * LED states (off, on, blink) and mode LEDs, numbered 0 to 6.
 */
namespace Sigma.Model.Data
{
    public enum WireXpertLedEnum
    {
        LED_OFF = + 0, 
        LED_ON = + 1, 
        LED_BLINK = + 2, 
        LED_TOOLS = + 3, 
        LED_DATA = + 4, 
        LED_SETUP = + 5, 
        LED_AUTOTEST = + 6, 
    }
}
