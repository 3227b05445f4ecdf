/*
 * Identifies copper measurements with the values 0 to 11; NUM_Test_ID is 12, which equals the
 * member count and so serves as an array size or loop bound.
 */
namespace Sigma.Model.Data
{
    public enum CopperCableTestID
    {
        Test_ID_Insertion_Loss = 0,    
        Test_ID_Return_Loss,           
        Test_ID_NEXT,                  
        Test_ID_PSNEXT,                
        Test_ID_ACRF,                  
        Test_ID_PSACRF,                
        Test_ID_ACRN,                  
        Test_ID_PSACRN,                
        Test_ID_Wiremap,               
        Test_ID_Length,                
        Test_ID_Delay,               
        Test_ID_Resistance,
        NUM_Test_ID
    }
}
