using System;
using System.Drawing;
using Renvaren.Controls.Helpers;
using Renvaren.Controls.Renderers;
using Renvaren.Controls.AdvancedList;
using Renvaren.Controls.Impl;
using Renvaren.Drawing;
using Renvaren.Drawing.Converters;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Bits 0x0008 to 0x0020 are not used.
	/// </summary>
	[Flags]
	internal enum LabelInternalFlags : uint
	{
		AutoEllipsis = 0x0001,
		AutoCheck = 0x0002,
		NoWrap = 0x0004,
		Indeterminate = 0x0040,
		IsTwoStateButton = 0x0080,
		StateIconsCloned = 0x0100,
	}

	/// <summary>
	/// Determines the positioning of the text and image completely. 
	/// </summary>
	public enum TextImageRelation
	{
		/// <summary>
		/// Text and image overlay each other.
		/// </summary>
		Overlay,
		/// <summary>
		/// Text is displayed before the image depending on UIItem RightToLeftLayout.
		/// </summary>
		ImageBeforeText,
		/// <summary>
		/// Text is displayed behind the image depending on UIItem RightToLeftLayout.
		/// </summary>
		TextBeforeImage,
		/// <summary>
		/// Image is above the text.
		/// </summary>
		ImageAboveText,
		/// <summary>
		/// Image is under the text.
		/// </summary>
		TextAboveImage
	}

	/// <summary>
	///	Property of the Menu type. 
	/// </summary>
	public enum TextProperty
	{
		/// <summary>
		/// No style.
		/// </summary>
		None = 0,
		/// <summary>
		/// Style of the text.
		/// </summary>
		Font = 0x01,
		/// <summary>
		/// Foreground color pf the text.
		/// </summary>
		ForeColor = 0x02,
		/// <summary>
		/// Shadow foreground color pf the text.
		/// </summary>
		ShadowForeColor = 0x04,
		/// <summary>
		/// Sets the  alignment of text.
		/// </summary>
		Alignment = 0x08,
		/// <summary>
		/// Sets the spacing between image and text.
		/// </summary>
		Spacing = 0x10,
		/// <summary>
		/// Sets the all styling aspects of the text.
		/// </summary>
		All = 0x0FFFFFFF,
	}
}
