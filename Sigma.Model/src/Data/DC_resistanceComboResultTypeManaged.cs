/*
 * Protobuf-serializable copy of DC_resistanceComboResultType; the field tags 1 to 7 follow
 * declaration order, and changing a tag number breaks reading previously serialized data.
 */
namespace Sigma.Model.Data
{
    [ProtoBuf.ProtoContract()]
    public struct DC_resistanceComboResultTypeManaged
    {
        [ProtoBuf.ProtoMember(1)]
        public ResultType Pair12_36;
        [ProtoBuf.ProtoMember(2)]
        public ResultType Pair12_45;
        [ProtoBuf.ProtoMember(3)]
        public ResultType Pair12_78;
        [ProtoBuf.ProtoMember(4)]
        public ResultType Pair36_45;
        [ProtoBuf.ProtoMember(5)]
        public ResultType Pair36_78;
        [ProtoBuf.ProtoMember(6)]
        public ResultType Pair45_78;
        [ProtoBuf.ProtoMember(7)]
        public ResultType Overall;
    }
}
