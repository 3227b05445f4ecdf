/*
 * Satisfies the registry-setting interface while leaving the registry untouched.
 */
namespace Sigma.Model.Communications
{
    public class DummyWlanRegistrySetting : IWLanRegistrySetting
    {
        public void SetRegistry()
        {
            // do nothing
        }
    }
}
