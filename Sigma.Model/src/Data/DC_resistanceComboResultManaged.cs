namespace Sigma.Model.Data
{
    /// <summary>
    /// Managed copy of DC_resistanceComboResult for protobuf serialization.
    /// </summary>
    [ProtoBuf.ProtoContract()]
    public struct DC_resistanceComboResultManaged
    {
        /// <summary>
        /// Protobuf tags 1 to 6 identify fields in stored data and must never be renumbered.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public float fPair12_36;	//box top(12/36)
        [ProtoBuf.ProtoMember(2)]
        public float fPair12_45;	//box middle(12/45)
        [ProtoBuf.ProtoMember(3)]
        public float fPair12_78;	//box middle(12/78)
        [ProtoBuf.ProtoMember(4)]
        public float fPair36_45;	//box middle(36/45)
        [ProtoBuf.ProtoMember(5)]
        public float fPair36_78;	//box middle(36/78)
        [ProtoBuf.ProtoMember(6)]
        public float fPair45_78;	//box bottom(45/78)
    }
}
