/*
 * Crossover handling for copper test settings: the current crossover status, and the crossover
 * options available for or modified to suit the limit.
 */
using Sigma.Model.Data;

namespace Sigma.Model.ViewMind
{
    public interface ICopperCrossover
    {
        CrossOverE GetCrossOverStatus(TestSettingsDataCu c);
        CrossOverOptions ModifyCrossoverOptionsforlimit(TestSettingsDataCu c);
        CrossOverOptions GetAvailableCrossoverOptionsforlimit(TestSettingsDataCu c);
    }
}
