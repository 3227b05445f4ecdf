using System;
using Renvaren.Drawing.Imaging;
using Renvaren.Drawing;
using MathEx = System.Math;

namespace Renvaren.Controls
{
	/// <summary>
	/// Values are not contiguous: 2 is unused and Rounded is 3.
	/// </summary>
	public enum RenvarenBorderStyle
    {
        None = 0,
		FixedSingle = 1,
		Rounded = 3
    }
}
