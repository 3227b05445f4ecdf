/*
 * Zero-based jumper count codes: One_JUMPER is 0 and Three_JUMPER is 2.
 */
namespace Sigma.Model.Data
{
    public enum JumperNumber
    {
        One_JUMPER = 0,
        Two_JUMPER,
        Three_JUMPER
    };
}
