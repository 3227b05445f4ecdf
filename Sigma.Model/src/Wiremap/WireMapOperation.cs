/*
 * Declares an empty class with no fields or methods.
 */
namespace Sigma.Model.Wiremap
{
    public class WireMapOperation
    {
    }
}
