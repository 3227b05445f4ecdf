/*
 * Defines byte tags for cached drawing items; each triangle value sets the Bitmap bit 0x01 plus
 * one distinct high-nibble direction bit.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using Renvaren.Drawing;
using Renvaren.Controls;
using Renvaren.Controls.OutlookControls;
using Renvaren.Controls.AdvancedList;

namespace Renvaren.UIElements
{
}

namespace Renvaren.UIElements.Internals
{
	internal enum CacheItemType : byte
	{
		Undefined = 0x00,
		Bitmap = 0x01,
		CornerRegion = 0x02,
		CornerBitmap = 0x04,
		TriangleLeft = 0x11,
		TriangleRight = 0x21,
		TriangleUp = 0x41,
		TriangleDown = 0x81,
	}
}
