/*
 * Numbers the result icons, with the values 0 to 4 fixed explicitly.
 */
namespace Sigma.Model.Data
{
    public enum AutotestImagesE
    {
        Pass = 0,
        Fail = 1,
        MarginalPass = 2,
        MarginalFail = 3,
        Info = 4
    }
}
