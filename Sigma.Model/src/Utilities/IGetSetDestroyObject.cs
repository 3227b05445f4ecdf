/*
 * Generic holder for one value of type T: set it, read the cached copy back, or destroy it.
 */
namespace Sigma.Model.Utilities
{
    public interface IGetSetDestroyObject<T>
    {
        T GetCachedData();
        void SetData(T r);
        void DestroyData();
    }
}
