/*
 * Declares a marker attribute that has no members or data of its own.
 */
using System;

namespace Renvaren.Controls.Design
{
	public class ImageListProxyAttribute : Attribute
	{
		public ImageListProxyAttribute()
		{
		}
	}

}
