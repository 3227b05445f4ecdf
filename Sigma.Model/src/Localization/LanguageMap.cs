/*
 * Protobuf contracts for localization data: a string array for a language and a byte array named
 * MaxCharList, each serialized as field 1. The parameterless constructors let the serializer
 * create instances.
 */
using ProtoBuf;

namespace Sigma.Model.Localization
{
	[ProtoContract]
    public class LanguageStringData
    {
		[ProtoMember(1)]
        public string[] StringList;

		public LanguageStringData()
		{
		}
		
		public LanguageStringData(int count)
		{
			StringList = new string[count];
		}
    }

	[ProtoContract]
    public class LanguageMaxChar
    {
		[ProtoMember(1)]
        public byte[] MaxCharList;
		public LanguageMaxChar()
		{
		}
    }
}
