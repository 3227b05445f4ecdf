using System;

namespace Renvaren.UIElements
{
	internal static class ArrayEx
	{
		#region public static void Resize<T>(ref T[] array, int newSize)

		/// <summary>
		/// Resizes an array to a new size.
		/// </summary>
		/// <typeparam name="T">Type of array being resized.</typeparam>
		/// <param name="array">The array to resize.</param>
		/// <param name="newSize">The new size for the array.</param>
		public static void Resize<T>(ref T[] array, int newSize)
		{
			if (newSize < 0)
				throw new ArgumentOutOfRangeException("newSize", "Argument must be non-negative!");
			T[] curArray = array;
			// A null array becomes a new array of the requested size.
			if (curArray == null)
				array = new T[newSize];
			else if (curArray.Length != newSize)
			{
				T[] newArray = new T[newSize];
				// Copies the shorter length. Going from 5 to 3 keeps the first 3, and going from 3
				// to 5 leaves 2 default slots.
				Array.Copy(curArray, 0, newArray, 0, curArray.Length > newSize ? newSize : curArray.Length);
				array = newArray;
			}
		}

		#endregion
	}
}
