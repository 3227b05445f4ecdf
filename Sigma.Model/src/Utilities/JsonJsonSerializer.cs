/*
 * IJsonSerializer backed by the CodeBetter.Json Converter, returning serialized text on a single
 * line.
 */
using System;
using CodeBetter.Json;

namespace Sigma.Model.Utilities
{
    public class JsonJsonSerializer : IJsonSerializer
    {
        public T Deserialize<T>(string source)
        {

            return Converter.Deserialize<T>(source);
        }

        
        public string Serialize<T>(T objectToSerialize)
        {
            string s = (string)Converter.Serialize(objectToSerialize);
            // Strips every LF and CR, so output from Converter that spans several lines comes back
            // as one line.
            s = s.Replace("\n",String.Empty).Replace("\r", String.Empty);
            return s;
        }
    }
}
