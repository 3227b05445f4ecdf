using Sigma.Core.Utilities;
namespace Sigma.Model.Data
{
    /// <summary>
    /// Demo is 0, so the default value means Demo.
    /// </summary>
    public enum UnitInfoConnectionType
    {
        Demo = + 0, 
        Connected = + 1, 
    }
}
