/*
 * Advice kinds 0 to 4, with NUM_ADVICE_ID at 5 equal to the number of kinds before it.
 */
namespace Sigma.Model.Data
{
    public enum WireXpertAdvice_ID
    {
        Autotest_Success = + 0, 
        WireMap_Error_Type1 = + 1, 
        WireMap_Error_Type2 = + 2, 
        Length_Error = + 3, 
        ReturnLoss_Error_Type1 = + 4, 
        NUM_ADVICE_ID = + 5, 
    }
}
