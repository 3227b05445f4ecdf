 /*
  * Access point exposing the copper, fiber and MPO limit data sources as three get-only
  * properties.
  */
 namespace Sigma.Model.Data
{
    public interface IDataParamsFacade
    {
        IDataTableLimitConnectorCable CuLimitConnectorCable
        {
            get;
        }

        IDataTableFiberData FiberLimitsConnectorCable
        {
            get;
        }

        IDataTableMPOData MPOLimitsConnectorCable
        {
            get;
        }
    }
}
