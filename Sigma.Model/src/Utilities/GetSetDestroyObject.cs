namespace Sigma.Model.Utilities
{
    public class GetDestroyObjectFactory
    {
        public static IGetSetDestroyObject<T> Get_GetSetDestroyObject<T>() where T : class   //you can only use it on class objects
        {
            return new GetSetDestroyObject<T>();
        }
    }
    /// <summary>
    /// The class constraint lets DestroyData assign null; reads and writes use no locking.
    /// </summary>
    public class GetSetDestroyObject<T> : IGetSetDestroyObject<T> where T : class//you can only use it on class objects
    {
        private T mData = default(T);
        public T GetCachedData()
        {
            return mData;
        }

        public void SetData(T r)
        {
            mData = r;
        }

        public void DestroyData()
        {
            mData = null;
        }
    }
}
