/*
 * Grades of limit set, covering copper categories and classes, fiber types and application limits.
 * Each grade has an explicit number, and TestLimits marshals that number as a four-byte int.
 */
namespace Sigma.Model.Data
{
    public enum TestLimitGrade
    {
        LIMIT_CAT_3 = + 0, 
        LIMIT_CAT_5 = + 1, 
        LIMIT_CAT_5E = + 2, 
        LIMIT_CAT_6 = + 3, 
        LIMIT_CAT_6A = + 4, 
        LIMIT_CAT_7 = + 5, 
        LIMIT_CAT_7A = + 6, 
        LIMIT_CAT_8_1 = + 7, 
        LIMIT_CAT_8_2 = + 8, 
        /// <summary>
        /// The numbering jumps from 8 to 19, so casting any value from 9 through 18 gives an
        /// unnamed grade.
        /// </summary>
        LIMIT_CLASS_C = + 19, 
        LIMIT_CLASS_D = + 20, 
        LIMIT_CLASS_E = + 21, 
        LIMIT_CLASS_EA = + 22, 
        LIMIT_CLASS_F = + 23, 
        LIMIT_CLASS_FA = + 24, 
        LIMIT_CLASS_FA_1600 = + 25, 
        LIMIT_CLASS_I = + 26, 
        LIMIT_CLASS_II = + 27, 
        COAX = + 28, 
        OM1_50 = + 29, 
        OM1_625 = + 30, 
        OM2_50 = + 31, 
        OM2_625 = + 32, 
        OM3 = + 33, 
        OM4 = + 34, 
        OM5 = + 35, 
        OS1 = + 36, 
        OS1a = + 37, 
        OS2 = + 38, 
        MPO = + 39, 
        PM = + 40, 
        IP = + 41, 
        /// <summary>
        /// A second gap comes before this member: 42 through 59 are unnamed.
        /// </summary>
        AS_10BASE_T = + 60, 
        AS_100BASE_TX = + 61, 
        AS_1000BASE_TX = + 62, 
        AS_1000BASE_T = + 63, 
    }
}
