/*
 * Names fiber skin images in three blocks of eight (SM, MM and MMEF), each laid out the same way,
 * with implicit values counting from 0.
 */
namespace BelnoLor.Skins
{
    public enum FiberImgIDX
    {
        Fiber_SM_Single_1_Jumper,
        Fiber_SM_Single_2_Jumper,
        Fiber_SM_Single_3_Jumper,

        Fiber_SM_Dual_1_Jumper,
        Fiber_SM_Dual_2_Jumper,
        Fiber_SM_Dual_3_Jumper,

        Fiber_SM_Single_2_Jumper_Disable,
        Fiber_SM_Dual_2_Jumper_Disable,


        /// <summary>
        /// MM starts at 8, one block after SM, so Fiber_MM_Single_1_Jumper is 8.
        /// </summary>
        Fiber_MM_Single_1_Jumper,
        Fiber_MM_Single_2_Jumper,
        Fiber_MM_Single_3_Jumper,

        Fiber_MM_Dual_1_Jumper,
        Fiber_MM_Dual_2_Jumper,
        Fiber_MM_Dual_3_Jumper,

        Fiber_MM_Single_2_Jumper_Disable,
        Fiber_MM_Dual_2_Jumper_Disable,


        /// <summary>
        /// MMEF starts at 16, so adding a member to an earlier block shifts every later value.
        /// </summary>
        Fiber_MMEF_Single_1_Jumper,
        Fiber_MMEF_Single_2_Jumper,
        Fiber_MMEF_Single_3_Jumper,

        Fiber_MMEF_Dual_1_Jumper,
        Fiber_MMEF_Dual_2_Jumper,
        Fiber_MMEF_Dual_3_Jumper,

        Fiber_MMEF_Single_2_Jumper_Disable,
        Fiber_MMEF_Dual_2_Jumper_Disable,
    }
}
