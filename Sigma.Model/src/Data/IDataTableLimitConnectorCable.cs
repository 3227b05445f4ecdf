/*
 * Two-level limit database: choose the database with SetTestSettingDbType, list the parents, then
 * list a parent's children, then fetch cable, connector, fiber or MPO records by parent and child
 * name. CloseAndDisposeConnection ends access.
 */
namespace Sigma.Model.Data
{
    public interface IDataTableLimitConnectorCable
    {
        void SetTestSettingDbType(TestSettingDbType t);
        ParentOnly GetParentLevel();
        ParentChildren GetChildrenLevel(string parent);

        CableDbData GetCableDbData(string parentToBeTrimmed, string childToBeTrimmed);
        ConnectorDbData GetConnectorDbData(string parentToBeTrimmed, string childToBeTrimmed);
        FiberCableDbData GetFiberCableDbData(string parentToBeTrimmed, string childToBeTrimmed);
        MPOConnectorDbData GetMPOConnectorDbData(string parentToBeTrimmed, string childToBeTrimmed);
        MPOCableDbData GetMPOCableDbData(string parentToBeTrimmed, string childToBeTrimmed);

        void CloseAndDisposeConnection();
    }
}
