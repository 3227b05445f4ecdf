/*
 * Parses one SCPI command string into a ScpiData value.
 */
namespace Sigma.Model.Data
{
    public interface IScpi
    {
        ScpiData ParseString(string str);
    }
}
