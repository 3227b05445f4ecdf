/*
 * Numeric probe identifiers grouped by kind: copper, coax, calibration kit, fiber, MPO, VNA and
 * connector hardware. Each group starts at an explicit base value, so the groups sit in separate
 * numeric ranges with unused values between them.
 */
namespace Sigma.Model.Data
{
	public enum SYNELOR_ProbeType
	{

		
		/// <summary>
		/// The copper IDs that follow take implicit values 1 through 16.
		/// </summary>
		PROBE_NO_PROBE = 0,
		/* Copper Probe ID */
		PROBE_CAT6A_CHANNEL,
		PROBE_CAT6A_LINK,
		PROBE_TERA_CHANNEL,
		PROBE_TERA_LINK,
		PROBE_GG45_CHANNEL,
		PROBE_GG45_LINK,
		PROBE_EC7_CHANNEL,
		PROBE_EC7_LINK,	
		PROBE_CAT8_1_CHANNEL,
		PROBE_CAT8_1_LINK,
		PROBE_CAT8_2_CHANNEL,
		PROBE_CAT8_2_LINK,
		PROBE_CLASS_II_ARJ45_GG45_CHANNEL,
		PROBE_CLASS_II_TERA_CHANNEL,

		/// <summary>
		/// Numbering continues from PROBE_CLASS_II_TERA_CHANNEL at 14, so this is 15 and the next
		/// member is 16.
		/// </summary>
		PROBE_CAT6A_NEW_CHANNEL,
		PROBE_CAT6A_NEW_LINK,

		/// <summary>
		/// The explicit 20 leaves 17 to 19 unused; this group runs from 20 to PROBE_INDUSTRIAL at
		/// 24.
		/// </summary>
		PROBE_GIGABIX_LINK = 20,
		PROBE_M12,
		PROBE_CROSSOVER_1236,
		PROBE_110_BLOCK,
		PROBE_INDUSTRIAL,

		/// <summary>
		/// The explicit 28 skips 25 to 27; the patch cord group runs 28 to 33.
		/// </summary>
		PROBE_CAT5E_PATCH_CORD = 28,
		PROBE_CAT6_PATCH_CORD,
		PROBE_CAT6A_PATCH_CORD,
		PROBE_CLASS_FA_PATCH_CORD,
		PROBE_CAT8_1_PATCH_CORD,			// 32
		PROBE_CAT8_2_PATCH_CORD,

		/* COAX Probe ID */
		PROBE_BAREWIRE = 40,
		/// <summary>
		/// Follows PROBE_BAREWIRE at 40, so this is 41 and the coax group ends at 43.
		/// </summary>
		PROBE_COAX_75OHMS,
		PROBE_COAX_50OHMS,
		PROBE_Type_N,

		/* Calibration Kit */
		PROBE_CAL_THRU_1236 = 51,
		/// <summary>
		/// Counts on from PROBE_CAL_THRU_1236 at 51; the calibration group spans 51 to 56.
		/// </summary>
		PROBE_CAL_THRU_1278,
		PROBE_CAL_THRU_1245,
		PROBE_CAL_LOAD ,
		PROBE_CAL_SHORT ,
		PROBE_CAL_OPEN ,

		/* FIBER Probe ID */
		PROBE_FIBER_MM = 70,
		/// <summary>
		/// Fiber IDs run 70 to 72.
		/// </summary>
		PROBE_FIBER_SM ,
		PROBE_FIBER_EF_MM,

		/* MPO Probe ID */
		PROBE_MPO_TX =80,
		/// <summary>
		/// 81, one past PROBE_MPO_TX.
		/// </summary>
		PROBE_MPO_RX ,

		/* VNA Probe ID */
		PROBE_VNA_TEST = 100,

		/* Cat6A Connector and HW */
		PROBE_CAT6A_CONN_HW = 110,
		/// <summary>
		/// Takes 111, one past PROBE_CAT6A_CONN_HW, so it bounds the values rather than counting
		/// the members.
		/// </summary>
		PORBE_NUMBER
	}
}
