using ProtoBuf;

namespace Sigma.Model.Data
{
    /// <summary>
    /// Structure to contain cable label information
    /// </summary>
    [ProtoContract]
    public class CableLabelStructData
    {
        /// <summary>
        /// ProtoMember numbers are the protobuf-net wire tags. Stored or sent data is matched to
        /// fields by number, so each number must stay with its field. New fields need numbers not
        /// used before.
        /// </summary>
        [ProtoMember(1)]
        public string chLabelType;
        [ProtoMember(2)]
        public string chLabelSource;
        [ProtoMember(3)]
        public string chLabelName;
        [ProtoMember(4)]
        public bool isBuildingOn;
        [ProtoMember(5)]
        public string chBuildingStartValue;
        [ProtoMember(6)]
        public string chBuildingEndValue;
        [ProtoMember(7)]
        public string chBuildingCurrValue;
        [ProtoMember(8)]
        public bool isFloorOn;
        /// <summary>
        /// Floor and backbone ranges are held as short numbers. Building, room, rack, panel and
        /// position ranges are held as strings.
        /// </summary>
        [ProtoMember(9)]
        public short FloorStartValue;
        [ProtoMember(10)]
        public short FloorEndValue;
        [ProtoMember(11)]
        public short FloorCurrValue;
        [ProtoMember(12)]
        public bool isRoomOn;
        [ProtoMember(13)]
        public string chRoomStartValue;
        [ProtoMember(14)]
        public string chRoomEndValue;
        [ProtoMember(15)]
        public string chRoomCurrValue;
        [ProtoMember(16)]
        public bool isRackOn;
        [ProtoMember(17)]
        public string chRackStartValue;
        [ProtoMember(18)]
        public string chRackEndValue;
        [ProtoMember(19)]
        public string chRackCurrValue;
        [ProtoMember(20)]
        public bool isPanelOn;
        [ProtoMember(21)]
        public string chPanelStartValue;
        [ProtoMember(22)]
        public string chPanelEndValue;
        [ProtoMember(23)]
        public string chPanelCurrValue;
        /// <summary>
        /// Unlike the other levels, backbone has no on/off flag of its own in this structure.
        /// </summary>
        [ProtoMember(24)]
        public short BackboneStartValue;
        [ProtoMember(25)]
        public short BackboneEndValue;
        [ProtoMember(26)]
        public short BackboneCurrValue;
        [ProtoMember(27)]
        public bool isPortOn;
        [ProtoMember(28)]
        public string chPosStartValue;
        [ProtoMember(29)]
        public string chPosEndValue;
        [ProtoMember(30)]
        public string chPosCurrValue;
        [ProtoMember(31)]
        public short LabelId;
        [ProtoMember(32)]
        public string chcpLabel;
        [ProtoMember(33)]
        public string chDeLimitPrefix;
        [ProtoMember(34)]
        public string chDeLimitBuilding;
        [ProtoMember(35)]
        public string chDeLimitFloor;
        [ProtoMember(36)]
        public string chDeLimitRoom;
        [ProtoMember(37)]
        public string chDeLimitRack;
        [ProtoMember(38)]
        public string chDeLimitPanel;
        [ProtoMember(39)]
        public string chCurrentLabel;
        /// <summary>
        /// The five IsXxxAlpha fields below keep int as their type. Changing a member's type can
        /// change how existing serialized data is read back.
        /// </summary>
        [ProtoMember(40)]
        public int IsFloorAlpha; //odd man out for using an int instead of bool
        [ProtoMember(41)]
        public int IsRoomAlpha; //odd man out for using an int instead of bool
        [ProtoMember(42)]
        public int IsRackAlpha; //odd man out for using an int instead of bool
        [ProtoMember(43)]
        public int IsPanelAlpha; //odd man out for using an int instead of bool
        [ProtoMember(44)]
        public int IsPortAlpha; //odd man out for using an int instead of bool
    }
}
