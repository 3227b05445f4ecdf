/*
 * Names switch images as adjacent pairs, so each pair's first member is even, from On 0 and Off 1
 * up to DeviceRemote 9.
 */
namespace BelnoLor.Skins
{
public enum SwitchImgIDX
	{
		On,
		Off,

		DownPlot,
		UpPlot,

		Meter,
		Feet,

		T568A,
		T568B,

		DeviceLocal,
		DeviceRemote	
	}
}
