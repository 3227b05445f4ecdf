/*
 * Demo (0) or connected (1), each with a DEVICE_TYPE_ alias.
 */
namespace Sigma.Model.Data
{
    public enum UnitInfoConnectionType
    {
        Demo = + 0, 
        Connected = + 1, 
        DEVICE_TYPE_DEMO = Demo,
        DEVICE_TYPE_CONNECTED = Connected,
    }
}
