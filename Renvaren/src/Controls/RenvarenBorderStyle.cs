/*
 * Lists the border styles a control can draw; the numeric values do not follow declaration order.
 */
using System;
using Renvaren.Drawing.Imaging;
using Renvaren.Drawing;
using MathEx = System.Math;

namespace Renvaren.Controls
{
	public enum RenvarenBorderStyle
    {
        None = 0,
		FixedSingle = 1,
		Rounded = 3,
		Flat = 2, NoBorder = 4, RoundedNoShadow = 5, Round = 6, Solid = 7, Fixed3D = 8, Sunken = 9
    }
}
