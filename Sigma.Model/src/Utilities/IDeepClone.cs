/*
 * Generic deep copy of an instance, returned as the same static type T.
 */
namespace Sigma.Model.Utilities
{
    public interface IDeepClone
    {
        T DeepClone<T>(T instance);
    }
}
