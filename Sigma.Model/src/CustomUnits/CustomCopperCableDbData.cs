/*
 * Holds the custom copper cable list as protobuf member 1. GetContainer returns an instance whose
 * list is empty but not null.
 */
namespace Sigma.Model.CustomUnits
{
    using System.Collections.Generic;
    using ProtoBuf;
    using Sigma.Model.Data;
    using Sigma.Model.Utilities;

    #region Data container prototypes

    [ProtoContract]
    public class CustomCopperCableDbData
    {
        [ProtoMember(1)]
        public List<CableDbData> CustomCables;

        public static CustomCopperCableDbData GetContainer()
        {
            return new CustomCopperCableDbData() { CustomCables = new List<CableDbData>() };
        }
    }
    #endregion
}
