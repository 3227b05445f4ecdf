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
        public List<string> Name = new List<string>();

        public static OperatorDbData GetContainer()
        {
            // An empty saved list reads back as an empty Name list (protobuf keeps the list the
            // field starts with), so deleting every operator leaves a list to fill.
            return new OperatorDbData() { Name = new List<string>() };
        }

    }
}
