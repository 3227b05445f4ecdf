/*
 * Hands out a new JsonJsonSerializer on every read of DefaultJsonSerializer; nothing is cached.
 */
namespace Sigma.Model.Utilities
{
    public class JsonSerializerFactory
    {
        public static IJsonSerializer DefaultJsonSerializer
        {
            get
            {
                return new JsonJsonSerializer();
            }
        }
    }
}
