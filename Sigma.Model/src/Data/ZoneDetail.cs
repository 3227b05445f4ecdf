/*
 * Sequential-layout interop struct; its two byte arrays are marshaled inline at fixed sizes of 100
 * and 10 bytes, followed by a double and an int.
 */
using System.Runtime.InteropServices;

namespace Sigma.Model.Data
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct ZoneDetail
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
		public byte[] name;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
		public byte[] result;
		public double outerDiamteterUM;
		public int outerDiaColorValue;
	}
}
