// Stand-in: one key of a CustomKeyboard layout, written from CustomKeyboard.cs and the program's
// designer code (BelnoLor MainForm, InputPanel).
namespace Renvaren.Controls.Keyboard
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// A key: its place on the layout, its title and look, and what it sends when released.
	/// </summary>
	public class KeyDescriptor : IDisposable
	{
		/// <summary>
		/// Where the key's data comes from. Value keys send their Value codes (or, for a value
		/// text in braces, a SendKeys sequence); all others send Keys.
		/// </summary>
		public enum KeyDataSource
		{
			Key,
			Text,
			Value,
			KeyCodeTitle
		}

		/// <summary>Pixel offset of a pressed key's title and width of its frame: 2 on VGA, else 1.</summary>
		internal static int m_VgaOffset = 1;
		/// <summary>Scale of the designed bounds to the control (auto scaling), shared by all keys.</summary>
		internal static SizeF m_ScaleFactor = new SizeF(1, 1);

		internal event RefreshKeyRequiredEventHandler RefreshKeyRequired;
		internal IParentControl m_Parent;

		private string m_Name;
		private Rectangle m_Bounds;
		private bool m_Enabled = true;
		private bool m_Pressed;
		private string m_Text;
		private string m_KeyText = "";
		private Keys m_Keys = Keys.None;
		private uint[] m_Value;
		private KeyDataSource m_KeyValueSource = KeyDataSource.Key;
		private Font m_Font;
		private Color m_ForeColor = Color.Black;
		private Color m_SelectedForeColor = Color.White;
		private GradientColor m_GradientBackColor;
		private Alignment m_TextAlignment = Alignment.MiddleCenter;

		public KeyDescriptor()
		{
		}

		public string Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		/// <summary>
		/// The key's area in control pixels: the designed bounds times the scale factor.
		/// </summary>
		public Rectangle Bounds
		{
			get
			{
				if (m_ScaleFactor.Width == 1f && m_ScaleFactor.Height == 1f)
					return m_Bounds;
				return new Rectangle((int)(m_Bounds.X * m_ScaleFactor.Width), (int)(m_Bounds.Y * m_ScaleFactor.Height),
					(int)(m_Bounds.Width * m_ScaleFactor.Width), (int)(m_Bounds.Height * m_ScaleFactor.Height));
			}
			set { m_Bounds = value; OnRefreshKeyRequired(); }
		}

		public bool Enabled
		{
			get { return m_Enabled; }
			set { if (m_Enabled != value) { m_Enabled = value; OnRefreshKeyRequired(); } }
		}

		/// <summary>True from the press on the key until its release.</summary>
		public bool Pressed
		{
			get { return m_Pressed; }
			set { m_Pressed = value; }
		}

		/// <summary>The title drawn on the key; when empty, KeyText is drawn.</summary>
		public string Text
		{
			get { return m_Text; }
			set { m_Text = value; OnRefreshKeyRequired(); }
		}

		/// <summary>The key's data as text: a Keys name ("D7", "Return"), characters or a value text.</summary>
		public string KeyText
		{
			get { return m_KeyText; }
			set { m_KeyText = value == null ? "" : value; OnRefreshKeyRequired(); }
		}

		/// <summary>
		/// The key code sent for non-Value keys. A Text or KeyCodeTitle key that was given no
		/// code takes it from KeyText: a Keys name, or else the code of its first character.
		/// </summary>
		public Keys Keys
		{
			get
			{
				if (m_Keys != Keys.None || m_KeyValueSource == KeyDataSource.Key || m_KeyText.Length == 0)
					return m_Keys;
				if (m_KeyText.Length > 1)
				{
					try
					{
						return (Keys)Enum.Parse(typeof(Keys), m_KeyText, true);
					}
					catch (ArgumentException)
					{
					}
				}
				return (Keys)m_KeyText[0];
			}
			set { m_Keys = value; }
		}

		/// <summary>The character codes sent by a Value key; by default those of KeyText.</summary>
		public uint[] Value
		{
			get
			{
				if (m_Value != null)
					return m_Value;
				uint[] codes = new uint[m_KeyText.Length];
				for (int i = 0; i < codes.Length; i++)
					codes[i] = m_KeyText[i];
				return codes;
			}
			set { m_Value = value; }
		}

		public KeyDataSource KeyValueSource
		{
			get { return m_KeyValueSource; }
			set { m_KeyValueSource = value; }
		}

		/// <summary>The title font; the hosting control's font when none is set.</summary>
		public Font Font
		{
			get
			{
				if (m_Font != null)
					return m_Font;
				return m_Parent != null ? m_Parent.Font : Control.DefaultFont;
			}
			set { m_Font = value; OnRefreshKeyRequired(); }
		}

		public Color ForeColor
		{
			get { return m_ForeColor; }
			set { m_ForeColor = value; OnRefreshKeyRequired(); }
		}

		/// <summary>Title color while the key is pressed.</summary>
		public Color SelectedForeColor
		{
			get { return m_SelectedForeColor; }
			set { m_SelectedForeColor = value; OnRefreshKeyRequired(); }
		}

		/// <summary>Background of a drawn key; drawn reversed while pressed.</summary>
		public GradientColor GradientBackColor
		{
			get { return m_GradientBackColor; }
			set { m_GradientBackColor = value; OnRefreshKeyRequired(); }
		}

		public Alignment TextAlignment
		{
			get { return m_TextAlignment; }
			set { m_TextAlignment = value; OnRefreshKeyRequired(); }
		}

		protected virtual void OnRefreshKeyRequired()
		{
			if (RefreshKeyRequired != null)
				RefreshKeyRequired(this, new KeyDescriptorEventArgs(this));
		}

		/// <summary>
		/// Draws the key as a button: gradient (or gray) face, frame and title.
		/// </summary>
		internal void Draw(Graphics gr)
		{
			Rectangle r = Bounds;
			if (r.Width <= 0 || r.Height <= 0)
				return;

			if (m_GradientBackColor != null)
				m_GradientBackColor.Fill(gr, r, m_Pressed);
			else
				gr.FillRectangle(CustomKeyboard.GetBrush(m_Pressed ? Color.DimGray : Color.LightGray), r);

			int frame = m_VgaOffset;
			Pen pen = CustomKeyboard.GetPen(m_Pressed ? Color.Black : Color.DimGray);
			for (int i = 0; i < frame; i++)
				gr.DrawRectangle(pen, r.X + i, r.Y + i, r.Width - 1 - 2 * i, r.Height - 1 - 2 * i);

			string title = string.IsNullOrEmpty(m_Text) ? m_KeyText : m_Text;
			if (string.IsNullOrEmpty(title))
				return;

			Rectangle textRect = r;
			if (m_Pressed)
				textRect.Offset(m_VgaOffset, m_VgaOffset);
			using (StringFormat sf = new StringFormat())
			{
				int a = (int)m_TextAlignment;
				sf.Alignment = (StringAlignment)(a % 3);
				sf.LineAlignment = (StringAlignment)(a / 3);
				gr.DrawString(title, Font, CustomKeyboard.GetBrush(m_Pressed ? m_SelectedForeColor : m_ForeColor), textRect, sf);
			}
		}

		public void Dispose()
		{
			if (m_Font != null)
			{
				m_Font.Dispose();
				m_Font = null;
			}
		}
	}
}
