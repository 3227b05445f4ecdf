/*
 * IJsonSerializer that does no work: Serialize always returns the empty string and Deserialize
 * returns default(T).
 */
namespace Sigma.Model.Utilities
{
    public class DummyJsonSerializer : IJsonSerializer
    {
        public string Serialize<T>(T objectToSerialize)
        {
            return "";
        }
        public T Deserialize<T>(string source)
        {
            return default(T);
        }
    }
}
