/*
 * Explicit values 0 to 35 name thirty-six fiber images, laid out in fixed blocks so each value
 * follows a formula.
 */
namespace BelnoLor.Skins
{
    /// <summary>
    /// Ids for all the fiber images which user sees at the start/top of the Autotest
    /// </summary>
    public enum AutotestFiberImgProbeIDX
    {
        /// <summary>
        /// Value = 12 × (digit − 1), plus 6 for R, plus the position in MM, SM, MMEF, MM_Bi, SM_Bi,
        /// MMEF_Bi; for example Fiber_2R_SM_Bi = 12 + 6 + 4 = 22.
        /// </summary>
        Fiber_1L_MM = 0,
        Fiber_1L_SM = 1,
        Fiber_1L_MMEF = 2,
        Fiber_1L_MM_Bi = 3,
        Fiber_1L_SM_Bi = 4,
        Fiber_1L_MMEF_Bi = 5,
        Fiber_1R_MM = 6,
        Fiber_1R_SM = 7,
        Fiber_1R_MMEF = 8,
        Fiber_1R_MM_Bi = 9,
        Fiber_1R_SM_Bi = 10,
        Fiber_1R_MMEF_Bi = 11,
        Fiber_2L_MM = 12,
        Fiber_2L_SM = 13,
        Fiber_2L_MMEF = 14,
        Fiber_2L_MM_Bi = 15,
        Fiber_2L_SM_Bi = 16,
        Fiber_2L_MMEF_Bi = 17,
        Fiber_2R_MM = 18,
        Fiber_2R_SM = 19,
        Fiber_2R_MMEF = 20,
        Fiber_2R_MM_Bi = 21,
        Fiber_2R_SM_Bi = 22,
        Fiber_2R_MMEF_Bi = 23,
        Fiber_3L_MM = 24,
        Fiber_3L_SM = 25,
        Fiber_3L_MMEF = 26,
        Fiber_3L_MM_Bi = 27,
        Fiber_3L_SM_Bi = 28,
        Fiber_3L_MMEF_Bi = 29,
        Fiber_3R_MM = 30,
        Fiber_3R_SM = 31,
        Fiber_3R_MMEF = 32,
        Fiber_3R_MM_Bi = 33,
        Fiber_3R_SM_Bi = 34,
        /// <summary>
        /// 35 is the highest value taken, so a new member needs its own unused value to keep the
        /// block formula intact.
        /// </summary>
        Fiber_3R_MMEF_Bi = 35,
    };
}
