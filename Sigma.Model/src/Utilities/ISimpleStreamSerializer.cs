/*
 * Generic object serialization to and from either a file path or an open Stream.
 * DeserializeNoThread is a second path-based read.
 */
using System.IO;

namespace Sigma.Model.Utilities
{
    public interface ISimpleStreamSerializer
    {
        void Serialize<T>(string strDest, T objectToSerialize);
        T Deserialize<T>(string strSource);
        T DeserializeNoThread<T>(string strFilename);
        void Serialize<T>(Stream streamDestination, T objectToSerialize);
        T Deserialize<T>(Stream streamSource);
    }
}
