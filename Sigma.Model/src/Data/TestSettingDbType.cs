/*
 * Selects a full settings database kind, numbered 0 to 5: limits, cable, connector, fiber cable,
 * or MPO cable and connector levels.
 */
namespace Sigma.Model.Data
{
    public enum TestSettingDbType
    {
        LimitFull = + 0, 
        CableLevelFull = + 1, 
        ConnectorFull = + 2, 
        FiberCableLevelFull = + 3, 
        MPOCableLevelFull = + 4, 
        MPOConnectorLevelFull = + 5, 
    }
}
