/*
 * Records where a cable sits, from building down to bundle, as eight strings serialized by
 * protobuf under tags one to eight.
 */
using System;
using ProtoBuf;

namespace Sigma.Model.Data
{
    [ProtoContract]
    public class CableHierarchy
    {
        [ProtoMember(1)]
        public string BuildingName;
        [ProtoMember(2)]
        public string Floor;
        [ProtoMember(3)]
        public string Room;
        [ProtoMember(4)]
        public string Rack;
        [ProtoMember(5)]
        public string Panel;
        [ProtoMember(6)]
        public string Pathway;
        [ProtoMember(7)]
        public string Position;
        [ProtoMember(8)]
        public string Bundle;

        /// <summary>
        /// Sets every field to the empty string, so callers can read or join any location part
        /// without a null check.
        /// </summary>
        public static CableHierarchy GetContainer()
        {
            CableHierarchy aCableHierarchy = new CableHierarchy();
            aCableHierarchy.BuildingName = String.Empty;
            aCableHierarchy.Floor = String.Empty;
            aCableHierarchy.Room = String.Empty;
            aCableHierarchy.Rack = String.Empty;
            aCableHierarchy.Panel = String.Empty;
            aCableHierarchy.Pathway = String.Empty;
            aCableHierarchy.Position = String.Empty;
            aCableHierarchy.Bundle = String.Empty;
            return aCableHierarchy;
        }

    }
}
