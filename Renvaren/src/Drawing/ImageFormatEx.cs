using System;
using MathEx = System.Math;
using ExceptionEx = System.Exception;

namespace Renvaren.Drawing
{
    using Imaging;
    
    /// <summary>
    /// Enumerates supported image formats.
    /// </summary>
	public enum ImageFormatEx
	{
		/// <summary>Bmp image format.</summary>
		Bmp,

        /// <summary>Png image format.</summary>
		Png,

        /// <summary>Jpeg image format.</summary>
		Jpeg,

        /// <summary>Gif image format.</summary>
        Gif
	}
}
