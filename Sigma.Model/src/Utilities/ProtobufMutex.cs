/*
 * Holds the single static lock that the serializer and deep cloner take around protobuf calls.
 */
namespace Sigma.Model.Utilities
{
    internal class ProtobufMutex
    {
        public static readonly object protobuflock = new object();

        public ProtobufMutex() { }
    }
}
