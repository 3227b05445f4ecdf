// Stand-in: the small types of the Renvaren keyboard library that CustomKeyboard.cs and the
// program (BelnoLor InputPanel, MainForm) name, written from those callers.
namespace Renvaren.Controls.Keyboard
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;

	/// <summary>
	/// What the keys and layouts need from the control that hosts them.
	/// </summary>
	public interface IParentControl
	{
		Font Font { get; }
	}

	public delegate void KeyPressedEventHandler(object sender, KeyPressedEventArgs e);

	public delegate void RefreshKeyRequiredEventHandler(object sender, KeyDescriptorEventArgs e);

	/// <summary>
	/// Names the key that has to be redrawn.
	/// </summary>
	public class KeyDescriptorEventArgs : EventArgs
	{
		private KeyDescriptor m_Key;

		public KeyDescriptorEventArgs(KeyDescriptor aKey)
		{
			m_Key = aKey;
		}

		public KeyDescriptor Key
		{
			get { return m_Key; }
		}
	}

	/// <summary>
	/// How a layout is painted: keys drawn one by one, or taken from the layout's skin bitmaps.
	/// </summary>
	public enum SkinType
	{
		TabletPC,
		Bitmap
	}

	/// <summary>
	/// Placement of a key's title within its bounds.
	/// </summary>
	public enum Alignment
	{
		TopLeft,
		TopCenter,
		TopRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		BottomLeft,
		BottomCenter,
		BottomRight
	}

	/// <summary>
	/// Direction in which a gradient changes color.
	/// </summary>
	public enum FillDirection
	{
		Horizontal,
		Vertical
	}

	/// <summary>
	/// A two-color gradient for a key's background.
	/// </summary>
	public class GradientColor
	{
		private Color m_StartColor;
		private Color m_EndColor;
		private FillDirection m_FillDirection;

		public GradientColor(Color aStartColor, Color anEndColor, FillDirection aFillDirection)
		{
			m_StartColor = aStartColor;
			m_EndColor = anEndColor;
			m_FillDirection = aFillDirection;
		}

		public Color StartColor { get { return m_StartColor; } }
		public Color EndColor { get { return m_EndColor; } }
		public FillDirection FillDirection { get { return m_FillDirection; } }

		/// <summary>
		/// Fills the rectangle; reversed swaps the two colors (used for a pressed key).
		/// </summary>
		internal void Fill(Graphics gr, Rectangle aRect, bool reversed)
		{
			if (aRect.Width <= 0 || aRect.Height <= 0)
				return;
			Color c1 = reversed ? m_EndColor : m_StartColor;
			Color c2 = reversed ? m_StartColor : m_EndColor;
			LinearGradientMode mode = m_FillDirection == FillDirection.Horizontal ? LinearGradientMode.Horizontal : LinearGradientMode.Vertical;
			using (LinearGradientBrush b = new LinearGradientBrush(aRect, c1, c2, mode))
				gr.FillRectangle(b, aRect);
		}
	}
}
