/*
 * Forwards generic array resizing to Array.Resize, replacing the caller's reference.
 */
using System;

namespace Renvaren.UIElements
{
	internal static class ArrayEx
	{
		public static void Resize<T>(ref T[] array, int newSize)
		{
			Array.Resize<T>(ref array, newSize);
		}
	}
}
