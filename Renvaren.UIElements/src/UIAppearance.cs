using System;
using System.Drawing;
using Renvaren.Drawing;
using Renvaren.UIElements.Themes;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Represents the text and the background.
	/// </summary>
	/// <example>
	/// <code lang="CS">
	/// UIAppearance appearance = new UIAppearance(new UIBrush(), new UIText());
	/// header.Normal = appearance;
	/// </code>
	/// </example>
	internal class UIAppearance : IDisposable
	{
		/// <summary>
		/// Creates the appearance
		/// </summary>		
		public UIAppearance()
		{
		}

		/// <summary>
		/// Creates the appearance with brush and text object
		/// </summary>
		/// <param name="brsh">the brush</param>
		/// <param name="txt">the text</param>
		public UIAppearance(UIBrush brsh, UIText txt)
		{
			m_text = txt;
			m_brush = brsh;
		}

		/// <summary>
		/// Creates a copy of the appearance.
		/// </summary>
		/// <param name="obj">appearance which should be copied</param>
		/// <param name="bCreateObj"></param>
		public UIAppearance(UIAppearance obj, bool bCreateObj)
		{
			if(obj != null)
			{
				if (!UIBrushBase.IsNull(obj.m_brush))
				{
					// The brush is copied into a new object so the copy never shares the source
					// brush; the text is cloned for the same reason.
					m_brush = new UIBrush();
					m_brush.Copy(obj.m_brush);
				}
				else if(bCreateObj)
					m_brush = new UIBrush();
				if(obj.m_text != null) 
					m_text = obj.m_text.Clone();
				else if(bCreateObj)
					m_text = new UIText();
			}
			else if(bCreateObj)
			{
				m_brush = new UIBrush();
				m_text = new UIText();
			}
		}
		internal UIBrush m_brush;
		internal UIText m_text;

		/// <summary>
		/// Disposes the appearance.
		/// </summary>
		public virtual void Dispose()
		{
			// The text is only dropped, not disposed, since it may be shared through the Set and
			// SetNotNull methods.
			m_text = null;
			if(m_brush != null)
			{
				m_brush.Dispose();
				m_brush = null;
			}
		}
		
		/// <summary>
		/// Sets the brush.
		/// </summary>
		/// <param name="bkgnd">background</param>
		/// <param name="border">border color</param>
		/// <param name="foreColor">text color</param>
		/// <param name="borderThickness">border thickness</param>
		public void Set(object bkgnd, Color border, Color foreColor, int borderThickness)
		{
			if(m_brush == null)
				m_brush = new UIBrush(-1);

			m_brush.SetBrush(bkgnd, border, borderThickness, false);
			// A fully transparent fore color never creates a text object; it only overwrites an
			// existing one.
			if(foreColor.A > 0)
			{
				if(m_text == null)
					m_text = new UIText();
				m_text.ForeColor = foreColor;
			}
			else if(m_text != null)
				m_text.ForeColor = foreColor;
		}

		/// <summary>
		/// Sets the appearance.
		/// </summary>
		/// <param name="a">appearance</param>
		/// <param name="bkgnd">brush</param>
		/// <param name="border">border color</param>
		/// <param name="foreColor">text color</param>
		/// <param name="borderThickness">border thickness</param>
		public static void Set(ref UIAppearance a, object bkgnd, Color border, Color foreColor, int borderThickness)
		{
			if(a == null)
				a = new UIAppearance();
			a.Set(bkgnd, border, foreColor, borderThickness);
		}

		/// <summary>
		/// Sets the brush and text color; the border thickness stays as it is (-1).
		/// </summary>
		public void Set(object bkgnd, Color border, Color foreColor)
		{
			Set(bkgnd, border, foreColor, -1);
		}

		/// <summary>
		/// Sets the appearance; the border thickness stays as it is (-1).
		/// </summary>
		public static void Set(ref UIAppearance a, object bkgnd, Color border, Color foreColor)
		{
			Set(ref a, bkgnd, border, foreColor, -1);
		}

		/// <summary>
		/// Gets the text of the appearance.
		/// </summary>
		/// <param name="a">appearance</param>		
		/// <returns>The text.</returns> 
		public static UIText GetText(UIAppearance a)
		{				   
			return a == null ? null : a.m_text;
		}

		/// <summary>
		/// The text from UIText
		/// </summary>
		public UIText Text
		{
			get 
			{ 
				// Reading this property creates the text on first access, so it never returns
				// null.
				return m_text == null ? m_text = new UIText() : m_text; 
			} 
		}

		/// <summary>
		/// Gets the text from UIAppearance
		/// </summary>
		/// <param name="a"></param>
		/// <returns></returns>
		public static UIText GetText(ref UIAppearance a)
		{
			if(a == null)
				a = new UIAppearance();
			return (a.m_text == null) ? a.m_text = new UIText() : a.m_text;
		}

		/// <summary>
		/// Sets the text from UIAppearance
		/// </summary>
		/// <param name="a"></param>
		public static void SetText(ref UIAppearance a)
		{
			if(a == null)
				a = new UIAppearance();
			a.m_text = new UIText();
		}

		/// <summary>
		/// Sets the text from UIAppearance.
		/// </summary>
		/// <param name="a"></param>
		/// <param name="txt"></param>
		public static void Set(ref UIAppearance a, UIText txt)
		{
			if(a == null)
				a = new UIAppearance();
			a.m_text = txt;
		}

		/// <summary>
		/// Sets the text.
		/// </summary>
		/// <param name="txt">the text</param>
		public void SetNotNull(UIText txt)
		{
			if(txt != null)
				m_text = txt;
		}
		/// <summary>
		/// Sets the text from UIAppearance.
		/// </summary>
		/// <param name="a"></param>
		/// <param name="txt"></param>
		public static void SetNotNull(ref UIAppearance a, UIText txt)
		{
			if(txt == null)
				return;

			if(a == null)
				a = new UIAppearance();
		
			a.m_text = txt;
		}

		/// <summary>
		/// Resets the text from UIAppearance.
		/// </summary>
		/// <param name="a"></param>
		public static void ResetText(UIAppearance a)
		{
			if(a != null && a.m_text != null)
				a.m_text.Reset();
		}

		/// <summary>
		/// Sets the brush.
		/// </summary>
		/// <param name="txt"></param>
		public void SetNotNull(UIBrush txt)
		{
			if (txt != null)
				m_brush = txt;
		}

		/// <summary>
		/// Sets the brush from UIAppearance.
		/// </summary>
		/// <param name="a"></param>
		/// <param name="txt"></param>
		public static void SetNotNull(ref UIAppearance a, UIBrush txt)
		{
			if (txt == null)
				return;

			if (a == null)
				a = new UIAppearance();

			a.m_brush = txt;
		}

		/// <summary>
		/// Sets foreground color.
		/// </summary>
		/// <param name="a"></param>
		/// <param name="col"></param>
		public static void SetForeColor(ref UIAppearance a, Color col)
		{
			if (col.A > 0)
			{
				GetText(ref a).ForeColor = col;
				return;
			}
			if (a != null && a.m_text != null)
				a.m_text.ForeColor = col;
		}

		/// <summary>
		/// Sets the text from UIText
		/// </summary>
		/// <param name="fnt"></param>
		/// <param name="col"></param>
		public void SetText(Font fnt, Color col)
		{
			// The color and font are applied together, so a null font passed with a visible color
			// clears any existing font.
			if (col.A > 0 || fnt != null)
			{
				UIText txt = Text;
				txt.ForeColor = col;
				txt.Font = fnt;
			}
			else if (m_text != null)
				m_text.ForeColor = col;
		}

		/// <summary>
		/// Sets the text from UIAppearance.
		/// </summary>
		/// <param name="a"></param>
		/// <param name="fnt"></param>
		/// <param name="col"></param>
		public static void SetText(ref UIAppearance a, Font fnt, Color col)
		{
			if (col.A > 0 || fnt != null)
			{
				UIText txt = GetText(ref a);
				txt.ForeColor = col;
				txt.Font = fnt;
			}
			else if (a != null && a.m_text != null)
				a.m_text.ForeColor = col;
		}

		/// <summary>
		/// Copyies the text.
		/// </summary>
		/// <param name="dst"></param>
		/// <param name="src"></param>
		public static void CopyText(ref UIAppearance dst, UIAppearance src)
		{
			// An empty or missing source text resets the target's text instead of clearing the
			// reference, keeping the object for reuse.
			if (src == null || src.m_text == null || src.m_text.IsEmpty)
			{
				if (dst != null && dst.m_text != null)
					dst.m_text.Reset();
				return;
			}
			if (dst == null)
				dst = new UIAppearance();
			if (dst.m_text == null)
				dst.m_text = new UIText();
			dst.m_text.Copy(src.m_text);
		}

		/// <summary>
		/// checks whether the text changed
		/// </summary>
		/// <param name="src">the appearance</param>		
		/// <returns>true or false</returns>
		public bool TextChanged(UIAppearance src)
		{
			// Two null texts still count as changed; only equal, non-null texts report no change.
			if (this == src)
				return false;

			if(src != null)
			{
				UIText a = src.m_text;
				if (m_text != null && a != null && m_text.Equals(a))
					return false;
			}
			return true;
		}
		
		/// <summary>
		/// Checks whether the appearance has a brush
		/// </summary>
		/// <param name="a">the appearance</param>		
		/// <returns>true or false</returns> 
		public static bool HasBrush(UIAppearance a)
		{
			return a != null && !UIBrushBase.IsNull(a.m_brush);
		}
		/// <summary>
		/// Gets the brush of the appearance.
		/// </summary>
		/// <param name="a"></param>
		/// <returns></returns>
		public static UIBrush GetBrush(UIAppearance a)
		{
			return a == null ? null : a.m_brush;
		}

		/// <summary>
		/// Gets the brush from UIBrush.
		/// </summary>
		public UIBrush Brush
		{
			get 
			{ 
				// The lazily created brush uses the -1 constructor, unlike the copy paths, which
				// use the parameterless one.
				return m_brush == null ? m_brush = new UIBrush(-1) : m_brush; 
			} 
		}

		/// <summary>
		/// Gets the brush from UIAppearance.
		/// </summary>
		/// <param name="a"></param>
		/// <returns></returns>
		public static UIBrush GetBrush(ref UIAppearance a)
		{
			if(a == null)
				a = new UIAppearance();
			return (a.m_brush == null) ? a.m_brush = new UIBrush(-1) : a.m_brush;
		}

		/// <summary>
		/// Sets the brush to null.
		/// </summary>
		public void ResetBrush()
		{
			if (m_brush != null)
				m_brush.MakeNULL();
		}

		/// <summary>
		/// Resets the brush.
		/// </summary>
		/// <param name="a"></param>
		public static void ResetBrush(UIAppearance a)
		{
			if (a != null && a.m_brush != null)
				a.m_brush.MakeNULL();
		}

		/// <summary>
		/// Copies the brush.
		/// </summary>
		/// <param name="dst"></param>
		/// <param name="src"></param>
		public static void CopyBrush(ref UIAppearance dst, UIAppearance src)
		{
			if (src == null || UIBrushBase.IsNull(src.m_brush))
			{
				// A null source brush empties the target brush rather than removing it.
				if (dst != null && dst.m_brush != null) 
					dst.m_brush.MakeNULL();
				return;
			}
			else
			{
				if (dst == null)
					dst = new UIAppearance();
				if (dst.m_brush == null)
					dst.m_brush = new UIBrush();
				dst.m_brush.Copy(src.m_brush);
			}
		}

		internal void DoScale(float dx, float dy, bool bForce)
		{
			if (m_brush != null)
				m_brush.Scale(dx, dy, bForce);
		}

		internal static void Scale(ref UIAppearance b, float dx, float dy, bool bForce)
		{
			if(b != null && b.m_brush != null) 
				b.m_brush.Scale(dx, dy, bForce);
		}
        
		/// <summary>
		/// checks whether the brush changed
		/// </summary>
		/// <param name="src">the appearance</param>		
		/// <returns>true or false</returns>
		public bool BrushChanged(UIAppearance src)
		{
			if (this == src)
				return false;

			if(src != null)
			{
				UIBrush a = src.m_brush;
				if (m_brush != null && a != null && m_brush.Equals(a))
					return false;
			}
			return true;
		}
		internal static void Move(ref UIAppearance dst, UIAppearance src)
		{
			if(src == null && dst == null)
				return;
			if(src == null)
			{
				// dst is not null here, because both-null returned above.
				dst.Reset();
				return;
			}
			if(dst == null)
				dst = new UIAppearance();
			dst.Move(src);
		}

		internal static void Copy(ref UIAppearance dst, UIAppearance src)
		{
			if(src == null)
			{
				if(dst != null)
					dst.Reset();
			}
			else
			{
				if(dst == null)
					dst = new UIAppearance();
				dst.Copy(src);
			}
		}

		private void Reset()
		{
			if(m_brush != null)
				m_brush.MakeNULL();
			if(m_text != null)
				m_text.Reset();
		}

		/// <summary>
		/// Moves the appearance.
		/// </summary>
		/// <param name="obj"></param>
		public void Move(UIAppearance obj)
		{
			if(m_brush != null || obj.m_brush != null)
			{
				// m_brush is not null on this branch, since the enclosing check requires one of
				// the two brushes to exist.
				if(obj.m_brush == null)
					m_brush.MakeNULL();
				else
				{
					if(m_brush == null)
						m_brush = new UIBrush();
					m_brush.Move(obj.m_brush);
				}
			}

			if(m_text != null || obj.m_text != null)
			{
				// m_text is not null on this branch, for the same reason as for the brush above.
				if(obj.m_text == null)
					m_text.Reset();
				else
				{
					if(m_text == null)
						m_text = new UIText();
					m_text.Move(obj.m_text);
				}
			}
		}

		/// <summary>
		/// Copies the appearance
		/// </summary>
		/// <param name="obj">the appearance</param>
		public void Copy(UIAppearance obj)
		{
			if(m_brush != null || obj.m_brush != null)
			{
				if(obj.m_brush == null)
					m_brush.MakeNULL();
				else
				{
					if(m_brush == null)
						m_brush = new UIBrush();
					m_brush.Copy(obj.m_brush);
				}
			}

			if(m_text != null || obj.m_text != null)
			{
				if(obj.m_text == null)
					m_text.Reset();
				else
				{
					if(m_text == null)
						m_text = new UIText();
					m_text.Copy(obj.m_text);
				}
			}
		}

		internal void Write(UIWriter writer, UIAppearance src, ElementState state)
		{
			// Only states that differ from src are written, so a state matching its source
			// produces no XML.
			if(m_brush != null && BrushChanged(src))
				m_brush.WriteXml(writer, UIStyle.bkgndNames[(int)state]);
			if(m_text != null && TextChanged(src))
				m_text.WriteXml(writer, UIStyle.txtNames[(int)state]);
		}

		internal void Write(UIWriter writer, ElementState state)
		{
			// Writes every non-empty part, with no comparison against another appearance.
			if(!UIBrushBase.IsNull(m_brush))
				m_brush.WriteXml(writer, UIStyle.bkgndNames[(int)state]);
			if(m_text != null && !m_text.IsEmpty)
				m_text.WriteXml(writer, UIStyle.txtNames[(int)state]);
		}
	}
}
