// Stand-in: a keyboard layout (a page of keys) of CustomKeyboard, written from CustomKeyboard.cs
// and the program's designer code (BelnoLor MainForm, InputPanel).
namespace Renvaren.Controls.Keyboard
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// One page of keys with its size and, for SkinType.Bitmap, the images of the page in normal
	/// and pressed state. Key bounds are in layout pixels; a skin is stretched to the layout size
	/// when StretchImage is on.
	/// </summary>
	public class Layout : IDisposable
	{
		/// <summary>Shared by every layout: stretch the skin to the layout size.</summary>
		internal static bool m_StretchImage;
		private static bool s_DebugMode;

		internal event EventHandler RefreshRequired;
		internal event EventHandler ResizeRequired;
		internal event RefreshKeyRequiredEventHandler RefreshKeyRequired;

		private IParentControl m_Parent;
		private string m_Name;
		private int m_Width = 240;
		private int m_Height = 100;
		private Bitmap m_Skin;
		private Bitmap m_SkinSelected;
		private SkinType m_UseSkin = SkinType.TabletPC;
		private KeyDescriptorCollection m_KeyDescriptors = new KeyDescriptorCollection();
		private KeyDescriptor m_PressedKey;

		public Layout()
		{
			m_KeyDescriptors.RefreshKeyRequired += new RefreshKeyRequiredEventHandler(KeyDescriptors_RefreshKeyRequired);
		}

		/// <summary>Outlines every key in red, for all layouts.</summary>
		public static bool DebugMode
		{
			get { return s_DebugMode; }
			set { s_DebugMode = value; }
		}

		internal IParentControl Parent
		{
			get { return m_Parent; }
			set { m_Parent = value; m_KeyDescriptors.m_Parent = value; }
		}

		public string Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		public int Width
		{
			get { return m_Width; }
			set { if (m_Width != value) { m_Width = value; OnResizeRequired(); } }
		}

		public int Height
		{
			get { return m_Height; }
			set { if (m_Height != value) { m_Height = value; OnResizeRequired(); } }
		}

		public Bitmap Skin
		{
			get { return m_Skin; }
			set { m_Skin = value; OnRefreshRequired(); }
		}

		public Bitmap SkinSelected
		{
			get { return m_SkinSelected; }
			set { m_SkinSelected = value; OnRefreshRequired(); }
		}

		public SkinType UseSkin
		{
			get { return m_UseSkin; }
			set { m_UseSkin = value; OnRefreshRequired(); }
		}

		public KeyDescriptorCollection KeyDescriptors
		{
			get { return m_KeyDescriptors; }
		}

		private void OnRefreshRequired()
		{
			if (RefreshRequired != null)
				RefreshRequired(this, EventArgs.Empty);
		}

		private void OnResizeRequired()
		{
			if (ResizeRequired != null)
				ResizeRequired(this, EventArgs.Empty);
		}

		private void KeyDescriptors_RefreshKeyRequired(object sender, KeyDescriptorEventArgs e)
		{
			if (RefreshKeyRequired != null)
				RefreshKeyRequired(this, e);
		}

		private bool UsesSkin
		{
			get { return m_UseSkin == SkinType.Bitmap && m_Skin != null; }
		}

		/// <summary>Where the skin image lies on the control.</summary>
		private Rectangle SkinRect(Bitmap skin)
		{
			if (m_StretchImage)
				return new Rectangle(0, 0, m_Width, m_Height);
			return new Rectangle(0, 0, skin.Width, skin.Height);
		}

		/// <summary>Copies the part of a skin that lies under the given control area.</summary>
		private void DrawSkinPart(Graphics gr, Bitmap skin, Rectangle area)
		{
			Rectangle dest = SkinRect(skin);
			Rectangle part = Rectangle.Intersect(area, dest);
			if (part.Width <= 0 || part.Height <= 0 || dest.Width <= 0 || dest.Height <= 0)
				return;
			float sx = (float)skin.Width / dest.Width;
			float sy = (float)skin.Height / dest.Height;
			RectangleF src = new RectangleF(part.X * sx, part.Y * sy, part.Width * sx, part.Height * sy);
			gr.DrawImage(skin, part, src, GraphicsUnit.Pixel);
		}

		/// <summary>
		/// Paints the layout; with changed keys given, only those keys are painted again.
		/// </summary>
		public void Draw(Graphics gr, Rectangle aRect, List<KeyDescriptor> changedKeys)
		{
			bool all = changedKeys == null || changedKeys.Count == 0;
			if (UsesSkin && all)
				gr.DrawImage(m_Skin, SkinRect(m_Skin), new Rectangle(0, 0, m_Skin.Width, m_Skin.Height), GraphicsUnit.Pixel);

			for (int i = 0; i < m_KeyDescriptors.Count; i++)
			{
				KeyDescriptor k = m_KeyDescriptors[i];
				if (!all && !changedKeys.Contains(k))
					continue;
				if (!aRect.IntersectsWith(k.Bounds))
					continue;

				if (UsesSkin)
				{
					if (!all)
						DrawSkinPart(gr, m_Skin, k.Bounds);
					if (k.Pressed && m_SkinSelected != null)
						DrawSkinPart(gr, m_SkinSelected, k.Bounds);
				}
				else
					k.Draw(gr);

				if (s_DebugMode)
				{
					Rectangle r = k.Bounds;
					gr.DrawRectangle(CustomKeyboard.GetPen(Color.Red), r.X, r.Y, r.Width - 1, r.Height - 1);
				}
			}
		}

		private KeyDescriptor KeyAt(int x, int y)
		{
			for (int i = 0; i < m_KeyDescriptors.Count; i++)
			{
				KeyDescriptor k = m_KeyDescriptors[i];
				if (k.Bounds.Contains(x, y))
					return k;
			}
			return null;
		}

		/// <summary>
		/// Returns the key under the press, or null; an enabled key becomes pressed.
		/// </summary>
		public KeyDescriptor OnMouseDown(MouseEventArgs e)
		{
			KeyDescriptor k = KeyAt(e.X, e.Y);
			m_PressedKey = k;
			if (k != null && k.Enabled)
				k.Pressed = true;
			return k;
		}

		/// <summary>
		/// Returns the key pressed last; it stays pressed only when the release is on it.
		/// </summary>
		public KeyDescriptor OnMouseUp(MouseEventArgs e)
		{
			KeyDescriptor k = m_PressedKey;
			m_PressedKey = null;
			if (k != null && !k.Bounds.Contains(e.X, e.Y))
				k.Pressed = false;
			return k;
		}

		public void Dispose()
		{
			for (int i = 0; i < m_KeyDescriptors.Count; i++)
				m_KeyDescriptors[i].Dispose();
		}
	}
}
