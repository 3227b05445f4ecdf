/*
 * Media kinds that tag parsed cloud results, stored as a byte; Unknown is 0, the enum's default
 * value.
 */
namespace Sigma.Model.Data.Cloud
{
	public enum OrioleMediaType : byte { Unknown, Coax, TwistedPair, FiberLossLength };
}
