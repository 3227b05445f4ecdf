/*
 * Setting selectors: bLocator is 0 and b3db4db is 1.
 */
namespace Sigma.Model.Data
{
    public enum CopperTestSettingParameter
    {
        bLocator = 0,
        b3db4db
    }
}
