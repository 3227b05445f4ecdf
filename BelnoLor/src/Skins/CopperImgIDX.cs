/*
 * Names copper test skin images as an enum whose members take implicit values from 0 in
 * declaration order.
 */
namespace BelnoLor.Skins
{
	public enum CopperImgIDX
	{
		Copper_Set_Reference,
		Copper_Probe_Calibration,
		Tera_To_Tera_Set_Ref,
		Coax_Set_Ref,

		Copper_Set_Reference_Warn,
		Tera_To_Tera_Set_Ref_Warn,

		/// <summary>
		/// The A, B and Grey crossovers each have five steps, valued 6-10, 11-15 and 16-20.
		/// </summary>
		A_Crossover_0,
		A_Crossover_1,
		A_Crossover_2,
		A_Crossover_3,
		A_Crossover_4,

		B_Crossover_0,
		B_Crossover_1,
		B_Crossover_2,
		B_Crossover_3,
		B_Crossover_4,

		Grey_Crossover_0,
		Grey_Crossover_1,
		Grey_Crossover_2,
		Grey_Crossover_3,
		Grey_Crossover_4,
	}
}
