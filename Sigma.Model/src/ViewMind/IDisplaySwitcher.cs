/*
 * Switches the display between test type groups, optionally with a specific test type. It also
 * checks, or describes as a string, whether the boot-up unit info allows a test type.
 */
using Sigma.Model.Data;

namespace Sigma.Model.ViewMind
{
    public interface IDisplaySwitcher
    {
        void Switch(TestTypeGroup t);
        void Switch(TestTypeGroup t, TestType testType);
        TestTypeGroup GetCurrentTestTypeGroup();
        bool CanSwitchBasedFromUnitInfoBootupType(UnitInfoOnBootUp b, TestType currTestType);
        string GetStringBasedFromUnitInfoAndSelectedTestType(UnitInfoOnBootUp b, TestType currTestType);
    }
}
