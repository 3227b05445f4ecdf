/*
 * Deep-copies objects through a protobuf-net round trip under the shared protobuf lock, returning
 * the copy after StaticStartJoin returns; the factory creates a new cloner on every call.
 */
namespace Sigma.Model.Utilities
{
    public class DeepCloneProtobuf : IDeepClone
    {
        public T DeepClone<T>(T instance)
        {
            T ret = default(T);
            DelegateVoidReturnVoidParam thrIndependent = ()=>
                {
                    lock (ProtobufMutex.protobuflock)
                    {
                        ret = ProtoBuf.Serializer.DeepClone<T>(instance);
                    }
                };
            ThreadPoolHelper.StaticStartJoin(thrIndependent);
            return ret;
        }
    }

    public class IDeepClonerFactory
    {
        public static IDeepClone GetDefaultDeepCloner()
        {
            return new DeepCloneProtobuf();
        }
    }
}
