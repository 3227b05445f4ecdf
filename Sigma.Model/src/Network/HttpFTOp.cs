/*
 * Integer-backed operation codes 0 to 2; casting an int outside that range gives an unnamed value.
 */
namespace Sigma.Model.Network{
	public enum HttpFTOp : int
	{
		UL_WSD = 0,
		DL_LBT = 1,
		Auth_Cred = 2
	}
}
