/*
 * Carries the record summary for a data view: a total, per-category record and failure counts, and
 * copper and fiber wire lengths, all serializable with protobuf. DataSummaryUiCount holds counts
 * for display and has no protobuf contract.
 */
using System;

using ProtoBuf;

namespace Sigma.Model.Data
{
    [ProtoContract]
    public class SubDataViewFields
    {
        [ProtoMember(1)]
        public Int32 numRecord;

        [ProtoMember(2)]
        public Int32 numFail;

        /// <summary>
        /// Passes are derived rather than stored: for example, 10 records with 3 failures give 7.
        /// </summary>
        public Int32 getTotalPass()
        {
            return numRecord - numFail;
        }

        public static SubDataViewFields GetContainer()
        {
            return new SubDataViewFields();
        }

    }


    [ProtoContract]
    public class DataViewDataFields
    {
        [ProtoMember(1)]
        public string siteId;

        [ProtoMember(2)]
        public Int32 totalrecord;

        [ProtoMember(3)]
        public SubDataViewFields Copper;

        [ProtoMember(4)]
        public SubDataViewFields Fiber;

        [ProtoMember(5)]
        public SubDataViewFields PowerMeter;

        [ProtoMember(6)]
        public SubDataViewFields MPO;

        [ProtoMember(7)]
        public SubDataViewFields InspectionProbe;

        [ProtoMember(9)]
        public Int32 coppertotalwirelength;

        [ProtoMember(10)]
        public Int32 fiberTotalWireLength;


        /// <summary>
        /// Creates all five category counters, so CountOthers and getTotalPass callers on a new
        /// instance find no null counter.
        /// </summary>
        public DataViewDataFields()
        {
            Copper = SubDataViewFields.GetContainer();
            Fiber = SubDataViewFields.GetContainer();
            PowerMeter = SubDataViewFields.GetContainer();
            InspectionProbe = SubDataViewFields.GetContainer();
            MPO = SubDataViewFields.GetContainer();
        }

        public float CopperWireLengthFloat
        {
            // The length is stored as an integer and divided by 10 here; for example, 1234 becomes
            // 123.4.
            get
            {
                return coppertotalwirelength / 10.0f;
            }
        }

        public float FiberWireLengthFloat
        {
            get
            {
                return fiberTotalWireLength / 10.0f;
            }
        }


        public static DataViewDataFields GetContainer()
        {
            return new DataViewDataFields();
        }

        /// <summary>
        /// Others covers power meter, MPO and inspection probe records; copper and fiber are not
        /// included.
        /// </summary>
        public Int32 CountOthers
        {
            get
            {
                Int32 count = PowerMeter.numRecord + MPO.numRecord + InspectionProbe.numRecord;
                return count;
            }
        }
    }

    public class DataSummaryUiCount
    {
        public Int32 TotalCount;
        public Int32 CountCu;
        public Int32 CountFx;
        public Int32 CountOthers;

        public static DataSummaryUiCount GetEmptyContainer()
        {
            return new DataSummaryUiCount();
        }
    }
}
