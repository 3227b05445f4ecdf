/*
 * Converts an object to bytes and bytes back to an object, each by running the default serializer
 * from SimpleStreamSerializerFactory over a MemoryStream.
 */
using System.IO;

namespace Sigma.Model.Utilities
{
    public class MemoryStreamHelper
    {
        public static byte[] GetArrayByteFromMemory<T>(T obj)
        {
            using (MemoryStream memStream = new MemoryStream())
            {
                ISimpleStreamSerializer simpleStreamSerializer = SimpleStreamSerializerFactory.GetDefaultSimpleStreamSerializer();
                simpleStreamSerializer.Serialize<T>(memStream, obj);
                // ToArray copies the whole stream content regardless of the current position, so
                // no rewind is needed after serializing.
                return memStream.ToArray();
            }
        }

        public static T GetObjectFromArrayByte<T>(byte[] data)
        {
            using (System.IO.MemoryStream memStream = new System.IO.MemoryStream(data))
            {
                ISimpleStreamSerializer simpleStreamSerializer = SimpleStreamSerializerFactory.GetDefaultSimpleStreamSerializer();
                return simpleStreamSerializer.Deserialize<T>(memStream);
            }
        }
    }
}
