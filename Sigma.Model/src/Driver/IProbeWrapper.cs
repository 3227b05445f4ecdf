/*
 * Queries on the attached probe: its SYNELOR_ProbeType ID, presence, family checks for fiber, MPO,
 * copper and link probes, and a refresh call.
 */
namespace Sigma.Model.Driver
{
	public interface IProbeWrapper
	{
		Sigma.Model.Data.SYNELOR_ProbeType getProbeID();
		bool IsFiberProbe();
		bool IsMPOProbe();
		bool IsCopperProbe();
		bool IsSparrowLinkProbe();
		void RefreshProbe();
		bool IsLinkProbe();
		bool IsProbePresent();
		bool IsFiberSMProbe();
		bool IsFiberMMorMMEFProbe();
		bool IsFiberMMEFProbe();
	}
}
