/*
 * Defines protobuf-net contracts exchanged with a remote end: a view payload of a field overview
 * plus preview rows, a label carrier with a saved flag, a command envelope that pairs boolean
 * flags with optional payloads, and a settings bundle carried inside that envelope. Each
 * ProtoMember number is the field's identity on the wire, so renumbering or reusing one breaks
 * reading data written with the old numbers.
 */
using ProtoBuf;
using System.Collections.Generic;
using Sigma.Model.Data;

using Talrevio.APIs.DatabaseModule;
using System;


namespace Sigma.Model.Communications
{
    [ProtoContract]
    public class RemoteViewData
    {
        [ProtoMember(1)]
        public DataViewDataFields dataViewFieldsOverview = null;

        [ProtoMember(2)]
        public List<SingleDataPreviewOnList> dataPreviewList = null;
    }


    [ProtoContract]
    public class RemoteLabelToFarEnd
    {
        [ProtoMember(1)]
        public String Label;

        [ProtoMember(2)]
        public bool isSaved;

        public static RemoteLabelToFarEnd GetContainer()
        {
            return new RemoteLabelToFarEnd();
        }
    }

    /// <summary>
    /// Fields default to false and null, so a receiver sees only what the sender set; the label
    /// payloads at tags 4 and 6 share the RemoteLabelToFarEnd type.
    /// </summary>
    [ProtoContract]
    public class SigmaCommData
    {
        [ProtoMember(1)]
        public bool bPushSettingToRemote;

        [ProtoMember(2)]
        public DataForRemoteOnly DataRemote;

        [ProtoMember(3)]
        public bool bPushRemoteLabel;

        [ProtoMember(4)]
        public RemoteLabelToFarEnd LabelToSend;

        [ProtoMember(5)]
        public bool bLabelFromRemoteForValidation;

        [ProtoMember(6)]
        public RemoteLabelToFarEnd LabelToSendForValidation;

        [ProtoMember(7)]
        public LabelSigmaCommDataOpE labelDuplicateCommDataOp;

        public static SigmaCommData GetContainer()
        {
            return new SigmaCommData();
        }
    }

    [ProtoContract]
    public class DataForRemoteOnly
    {
        [ProtoMember(1)]
        public ConsolidatedSettings ConsolidatedData;

        [ProtoMember(2)]
        public ProjectSettingsData ProjectSetting;

        [ProtoMember(3)]
        public LabelSettingsData LabelData;

        [ProtoMember(4)]
        public LengthUnit LengthMetricUnit;

        [ProtoMember(5)]
        public Sigma.Model.SigmaDateTime.SigmaDateTimeFormatE DateTimeFormat;

        [ProtoMember(6)]
        public DateTime dateTime;
    }
}
