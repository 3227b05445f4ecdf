/*
 * Generic JSON round trip: an object of type T to a string and back.
 */
namespace Sigma.Model.Utilities
{
    public interface IJsonSerializer
    {
        string Serialize<T>(T objectToSerialize);
        T Deserialize<T>(string source);
    }
}
