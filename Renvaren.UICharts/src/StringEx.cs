/*
 * Reports whether value occurs anywhere within s.
 */
using System;

namespace Renvaren.UICharts
{
	internal static class StringEx
	{
		public static bool Contains(String s, String value)
		{
			// IndexOf gives -1 when absent, so any non-negative index means found.
			return s.IndexOf(value) >= 0;
		}
	}
}
