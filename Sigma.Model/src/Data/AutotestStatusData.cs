/*
 * Holds two autotest outcome flags. GetContainer returns both false, the same as a default struct.
 */
namespace Sigma.Model.Data
{
    public struct AutotestStatusData
    {
        public bool ResultSaved;
        public bool TimedOut;
        public static AutotestStatusData GetContainer()
        {
            AutotestStatusData d;

            d = new AutotestStatusData();
            d.ResultSaved = false;
            d.TimedOut = false;
            
            return d;
        }
    }
    
}
