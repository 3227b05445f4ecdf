/*
 * Declares the callback type that receives a finished directory enumeration's result.
 */
namespace Renvaren.Net
{
	public delegate void NetEnumCallback(NetEnumResult er);
}
