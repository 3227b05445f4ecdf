/*
 * Data view filter categories, numbered 0 to 2.
 */
namespace Sigma.Model.Data
{
    public enum DataViewFilteringE
    {
        Copper = 0,
        Fiber,
        Others
    }
}
