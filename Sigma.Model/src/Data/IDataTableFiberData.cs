/*
 * Queries over fiber limit tables: name lists for Ethernet standards, fiber channel and custom
 * limits, a parent/child tree of standard limits, and the FiberLimitData for one parent/child
 * pair. Most of the lookups are filtered by probe type and cable grade.
 */
namespace Sigma.Model.Data
{
    public interface IDataTableFiberData
    {
        string[] GetEthernetStandardNames(SYNELOR_ProbeType probe_type, FiberTestParameters fiberTestParam, FiberCableGradeType Cablegrade);
        string[] GetFiberChannelNames(SYNELOR_ProbeType probe_type, FiberTestParameters fiberTestParam, FiberCableGradeType Cablegrade);
        string[] GetFiberCustomLimit();
        string[] GetStandardLimitsParentTree();
        string[] GetStandardLimitsChildTree(string filename, SYNELOR_ProbeType probeType, FiberCableGradeType CableType);
        FiberLimitData GetLimitData(string parent, string child, SYNELOR_ProbeType probe_type, FiberCableGradeType cableType);
    }
}
