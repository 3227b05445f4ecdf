using System.Collections.Generic;
using ProtoBuf;
using Sigma.Model.Utilities;

namespace Sigma.Model.Operator
{
    /// <summary>
    /// Saved list of operator names, serialized with protobuf.
    /// </summary>
    [ProtoContract]
    public class OperatorDbData
    {
        [ProtoMember(1)]
        public List<string> Name;

        public static OperatorDbData GetContainer()
        {
            // The list is created here because protobuf leaves Name null when the saved list has
            // no entries.
            return new OperatorDbData() { Name = new List<string>() };
        }

    }
}
