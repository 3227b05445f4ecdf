/*
 * Names the setting group being updated; the byte base type stores each value in one byte.
 */
namespace Sigma.Model.Data
{
    public enum TestSettingParameterUpdate : byte
    {
        CuLimitAndGroup = + 0, 
        CuCustomLimitAndGroup = + 1, 
        CuCable = + 2, 
        CuConnector = + 3, 
        CuNvp = + 4, 
        FxCable = + 5, 
        MPOCable = + 6, 
        MPOConnector = + 7, 
    }
}
