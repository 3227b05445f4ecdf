/*
 * Holds a length and an NVP value for learning NVP; the get methods return success as a bool and
 * the value through an out parameter.
 */
using Sigma.Model.Data;

namespace Sigma.Model.ViewMind
{
    public interface ILearnNvpMind
    {
        void setLength(LengthUnit unit, float length);
        bool getLength(out float length);

        void ResetState();
        bool StartNvpProcess();
        bool setNvp(float floatNVP);
        bool getNvp(out float floatNVP);
    }
}
