/*
 * Caches the drawing state of one element, resolved from its appearance for its current state:
 * fill, border, gradient, image brush, font and text colors. Bits in m_flagsEx mark which parts
 * are stale. StartDraw calls Initialize while any part is stale. Initialize rebuilds a stale
 * parent first and then the background and text, clearing the bits. InitDraw instead loads the
 * state straight from a given UIBrush. The DisposeForeBrush bit records whether the foreground
 * brush was created here, so only such brushes are disposed.
 */
namespace Renvaren.UIElements.Internals
{
	using System;
	using System.Drawing;

	using Renvaren.Drawing;

	internal class DrawObjects : UIBrushBase
	{
		/// <summary>
		/// The low two bits store the state the background was last built for, as an ElementState
		/// cast; Initialize compares them with the requested state.
		/// </summary>
		[System.Flags] internal enum Flags : ushort
		{
			Normal = 0,
			Pressed = 1,
			Disabled = 2,
			Focused = 3,
			StateMask = Pressed | Disabled | Focused,
			DisposeForeBrush = 0x0010,
			FontChanged = 0x40,
			BkgndChanged = 0x80,
			Empty = FontChanged | BkgndChanged | 0x0800,
			DrawChanged = FontChanged | BkgndChanged,
			/// <summary>
			/// Names under which callers read the values above.
			/// </summary>
			BrushColorsChanged = BkgndChanged,
		}
		/// <summary>
		/// Starts with both changed bits set, so the first StartDraw builds everything.
		/// </summary>
		internal DrawObjects.Flags m_flagsEx = Flags.DrawChanged;

		/// <summary>
		/// Either created here (DisposeForeBrush set) or borrowed from the parent control (bit
		/// clear).
		/// </summary>
		private System.Drawing.SolidBrush m_foreBrush;
		private System.Drawing.SolidBrush m_shadowForeBrush;
		private System.Drawing.Color      m_foreColor;
		private System.Drawing.Font       m_font;


		public Color BackColor
		{
			get { return m_brush.Color; }
		}

		/// <summary>
		/// Replaces the cached fill brush until the next background rebuild, which resets m_brush.
		/// </summary>
		internal void SetTempBackColor(Color col, SolidBrush brs)
		{
			m_brush = brs;
		}

		/// <summary>
		/// Marks everything stale. The shadow brush is always disposed; the fore brush is disposed
		/// only when it was created here.
		/// </summary>
		public void Empty()
		{
			m_flags = 0;
			if (m_corner != null) m_corner.Free();
			if (m_shadowForeBrush != null)
			{
				m_shadowForeBrush.Dispose();
				m_shadowForeBrush = null;
			}
			if (m_foreBrush != null)
			{
				if ((m_flagsEx & Flags.DisposeForeBrush) != 0)
					m_foreBrush.Dispose();
			}
            m_foreBrush = null;	// force reset
            m_flagsEx = Flags.DrawChanged;
		}

		public void Initialize(UIElement element, ElementState style)
		{
			// Example: state built for Normal (0) and now asked for Pressed (1), so both font and
			// background get rebuilt.
			if ((int)(m_flagsEx & Flags.StateMask) != (int)style) m_flagsEx |= Flags.FontChanged | Flags.BkgndChanged;
			if ((m_flagsEx & Flags.DrawChanged) != 0)
			{
				UIElement parent = element.Parent;
				// The parent is rebuilt first, so values read from it later reflect its current
				// state.
				if ((parent != null) && (parent.m_actualDrawObjects.m_flagsEx & Flags.DrawChanged) != 0)
					parent.m_actualDrawObjects.Initialize(parent, parent.State);
				element.ResetChildrenDrawObject(m_flagsEx & Flags.DrawChanged);
				if ((m_flagsEx & Flags.BkgndChanged) != 0)
				{
					UIElementAppearance app = element.m_baseAppearance;
					UIBrush br = null;

					// The background bit is cleared and the new state stored before rebuilding.
					m_flagsEx &= ~(Flags.BkgndChanged | Flags.StateMask);
					m_flagsEx |= (Flags)style;

					m_tmpFlags &= ~BrushFlagsEx.StateChanged;
                    m_tmpFlags |= BrushFlagsEx.FillRect;

					m_borderThickness = -1;
					m_borderBrush = null;
					m_gradient = null;
					m_brush = null;
					m_imageBrush = null;
					// The base brush sets every part first; a state brush overrides only what it
					// specifies: thickness when >= 0, a non-default border, and the fill when
					// HasFill.
					if ((br = app.m_brush) != null)
					{
						m_borderThickness = br.m_borderThickness;
						m_borderBrush = br.BorderBrush;
						m_brush = br.m_brush;
						m_gradient = br.m_gradient;
						m_imageBrush = br.m_imageBrush;
					}
					if (style != ElementState.Normal)
					{
						UIAppearance ap = app.Appearance(style);
						if (ap != null)
						{
							if ((br = ap.m_brush) != null)
							{
								if (br.m_borderThickness >= 0)
									m_borderThickness = br.m_borderThickness;
								if (br.HasDefaultBorderBrush == false)
									m_borderBrush = br.BorderBrush;
								// Without a fill in the state brush, br reverts to the base brush,
								// so the later back-color check uses the base color.
								if (br.HasFill)
								{
									m_brush = br.m_brush;
									m_gradient = br.m_gradient;
									m_imageBrush = br.m_imageBrush;
								}
								else
									br = app.m_brush;	// draw object tries to check the current element's backcolor
							}
						}
						// Pressed and focused, on a non-passive template, takes border settings
						// from the Focused appearance, but not its fill.
						if ((!element.HasFlags(ElementInternalFlags.PassiveTemplate)) && (style == ElementState.Pressed) && element.Focused)
						{
							UIBrush focusedBrush = null;

							ap = app.Focused;
							if (ap != null)
							{
								if ((focusedBrush = ap.m_brush) != null)
								{
									if (focusedBrush.m_borderThickness >= 0)
										m_borderThickness = focusedBrush.m_borderThickness;
									if (focusedBrush.HasDefaultBorderBrush == false)
										m_borderBrush = focusedBrush.BorderBrush;
								}
							}
						}
					}
					SetCornerRound(element.GetCornerRoundRadius, element.RoundedCornerStyles);
					
					// A negative thickness becomes 0 and a missing border brush becomes
					// m_emptyBrush.
					if (m_borderThickness < 0)
						m_borderThickness = 0;
					if (m_borderBrush == null)
						m_borderBrush = m_emptyBrush;
					// With rounded corners, a drawable gradient or a present image sets the
					// DrawImage bit. Otherwise a borderless fill with a visible back color gets a
					// 1-pixel border from the fill brush.
					if (m_corner != null)
					{
						if (((m_gradient != null) && m_gradient.CanDraw) || ((m_imageBrush != null) && (m_imageBrush.m_image != null)))
							m_tmpFlags |= BrushFlagsEx.DrawImage;
						else if (m_borderThickness == 0 && br != null)
						{
							if (br.BackColor.A > 0) // avoid unnecessary complex clipping if it is entirely transparent.
							{
								m_borderBrush = br.FillBrush;
								m_borderThickness = 1;
							}
						}
					}
					SetDelegates();
				}
				// The text is rebuilt after the background, reading the same state.
				if ((m_flagsEx & Flags.FontChanged) != 0)
					InitText(element, style);
			}
		}

		/// <summary>
		/// Reloads from brush when stale or when the corner style or radius differs. Without a
		/// corner object, all four corners and radius 0 are assumed. Both changed bits are cleared
		/// here without calling InitText.
		/// </summary>
		internal void InitDraw(UIPaintEventArgs e, UIBrush brush, Renvaren.Drawing.RoundedCornerStyles style, int cornerRadius)
		{
			var radius = m_corner != null ? m_corner.m_radius : 0;
            var currstyle = m_corner != null ? m_corner.m_style : Renvaren.Drawing.RoundedCornerStyles.TopLeft | Renvaren.Drawing.RoundedCornerStyles.TopRight | Renvaren.Drawing.RoundedCornerStyles.BottomRight | Renvaren.Drawing.RoundedCornerStyles.BottomLeft;
            if ((m_flagsEx & Flags.DrawChanged) != 0 || currstyle != style || radius != cornerRadius)
			{
				m_flagsEx &= ~Flags.DrawChanged;
                
				SetCornerRound(cornerRadius, style);
				m_borderThickness = brush.m_borderThickness;
				if (m_borderThickness < 0)
                    m_borderThickness = 0;

				m_gradient = IsGradientBrush(brush) ? brush.m_gradient : null;
				m_brush = brush.m_brush;
				m_imageBrush = brush.m_imageBrush;
				m_borderBrush = brush.m_borderBrush;

				// An image brush with no image or with zero width is dropped.
				if ((m_imageBrush != null) && ((m_imageBrush.m_image == null) || (m_imageBrush.m_image.Width == 0)))
					m_imageBrush = null;

				// Without a virtual buffer, the corner object is cleared.
				if (e.VirtualBuffer == null)
				{
					// Normal draw
					Color col = m_borderBrush.Color;
					m_corner = null;
					if ((col.A > 0) && (col.A < 0xff))
						col = Color.FromArgb((int)col.R, (int)col.G, (int)col.B);
				}

                SetDelegates();
			}
		}

		/// <summary>
		/// FillRect is set when there is no border to draw, which makes DrawBorder do nothing.
		/// </summary>
		internal void StartDraw(UIElement element)
		{
			if ((m_flagsEx & Flags.DrawChanged) != 0)
				Initialize(element, element.State);
			m_tmpFlags &= ~(BrushFlagsEx.FillRect | BrushFlagsEx.StateChanged);
			if ((m_borderThickness <= 0) || (m_borderBrush == null))
				m_tmpFlags |= BrushFlagsEx.FillRect;
		}

		/// <summary>
		/// After Draw, FillRect is set, so a later DrawBorder in the same paint skips the border.
		/// </summary>
		internal void FillRectangle(UIPaintEventArgs e, Rectangle r, Point origin)
		{
			if ((m_tmpFlags & BrushFlagsEx.StateChanged) != 0)
				Fill(e, r);
			else
			{
				this.Draw(e, r);
				m_tmpFlags |= BrushFlagsEx.FillRect;
			}
		}



		internal void DrawBorder(UIPaintEventArgs e, Rectangle rect)
		{
			if (((m_flags & BrushFlags.HasBorder) != 0) && ((m_tmpFlags & BrushFlagsEx.FillRect) == 0))
			{
				if ((m_flags & BrushFlags.HasCorner) != 0)
					DrawRoundedRect(e, rect, false, true);
				else
					SolidFrame(e, rect);
			}
		}

        internal bool HasRoundClip
        {
            get
            {
				return ((m_tmpFlags & BrushFlagsEx.HasRoundClip) != 0);
            }
        }

		public System.Drawing.Color ForeColor
		{
			get { return m_foreColor; }
			set
			{
				// A borrowed brush is dropped without disposal. An owned brush is updated in place
				// for an opaque color, or disposed for a translucent one; ForeBrush then recreates
				// it.
				if (m_foreColor != value)
				{
					m_foreColor = value;

					if ((m_flagsEx & Flags.DisposeForeBrush) == 0)
						m_foreBrush = null;

					if (m_foreBrush != null)
					{
						if (value.A != 255)
						{
							m_foreBrush.Dispose();
							m_foreBrush = null;
						}
						else
							m_foreBrush.Color = value;
					}
				}
			}
		}

		public System.Drawing.SolidBrush ShadowForeBrush
		{
			get { return m_shadowForeBrush; }
		}
		public System.Drawing.SolidBrush ForeBrush
		{
			// Lazily creates an owned brush, marking it for disposal.
			get
			{
				if (m_foreBrush == null)
				{
					m_foreBrush = new System.Drawing.SolidBrush(m_foreColor);
					m_flagsEx |= Flags.DisposeForeBrush;
				}
				return m_foreBrush;
			}
		}

		public System.Drawing.Font Font
		{
			get { return m_font; }
		}

		// owner element must be non-null!
		private void InitText(UIElement element, ElementState state)
		{
			// Fallback order for font, fore color and shadow, where an alpha of 0 means unset: the
			// state appearance, then the base appearance (only when the state is not Normal), then
			// the parent control, then UIControl.DefaultFont and SystemColors.ControlText.
			UIAppearance ap = element.m_baseAppearance.Appearance(state);
			UIText usedTxt;
			UIControl pControl;
			SolidBrush foreBrush = null;
			Color foreCol = Color.Empty;
			Color shadowCol = Color.Empty;
			Font font = null;

			if (ap != null)
			{
				if ((usedTxt = ap.m_text) != null)
				{
					foreCol = usedTxt.ForeColor;
					font = usedTxt.Font;
					shadowCol = usedTxt.ForeShadow;
				}
			}
			if (font == null || foreCol.A == 0)
			{
				if (state != ElementState.Normal)
				{
					if ((ap = element.m_baseAppearance) != null)
					{
						if ((usedTxt = ap.m_text) != null)
						{
							if (font == null)
								font = usedTxt.Font;
							if (foreCol.A == 0)
								foreCol = usedTxt.ForeColor;
							if (shadowCol.A == 0)
								shadowCol = usedTxt.ForeShadow;
						}
					}
				}
				if (font == null || foreCol.A == 0)
				{
					if ((pControl = element.Parent) != null)
					{
						if (font == null)
							font = pControl.DrawFont;
						if (foreCol.A == 0)
						{
							foreCol = pControl.DrawForeColor;
							foreBrush = pControl.DrawForeBrush;
						}
						if (shadowCol.A == 0)
							shadowCol = pControl.ForeShadow;
					}
					if (font == null)
						font = UIControl.DefaultFont;

					if (foreCol.A == 0)
						foreCol = SystemColors.ControlText;
				}
			}

			ForeColor = foreCol;
			m_font = font;

			// A shadow color with alpha 0 removes the shadow brush; otherwise the existing one is
			// reused.
			if (shadowCol.A == 0)
			{
				if (m_shadowForeBrush != null)
				{
					m_shadowForeBrush.Dispose();
					m_shadowForeBrush = null;
				}
			}
			else
			{
				if (m_shadowForeBrush == null)
					m_shadowForeBrush = new System.Drawing.SolidBrush(shadowCol);
				else
					m_shadowForeBrush.Color = shadowCol;
			}

			// A brush borrowed from the parent replaces any owned brush, and the ownership bit is
			// cleared.
			if (foreBrush != null)
			{
				if ((m_foreBrush != null) && ((m_flagsEx & Flags.DisposeForeBrush) != 0))
					m_foreBrush.Dispose();
				m_foreBrush = foreBrush;
				m_flagsEx &= ~Flags.DisposeForeBrush;
			}

			m_flagsEx &= ~Flags.FontChanged;
		}

		/// <summary>
		/// Uses the cached font and shadow brush; ForeBrush may create the brush on first use.
		/// </summary>
		public void DrawString(UIElement element, System.Drawing.Graphics gx, string txt, Rectangle rect, Alignment textAlignment, DrawStringOptions drawOptions)
		{
			GraphicsEx.DrawAlignedString(gx, txt, m_font, ForeBrush, m_shadowForeBrush, rect, textAlignment, drawOptions);
		}

		public void DrawString(UIElement element, System.Drawing.Graphics gx, string txt, Rectangle rect, Brush foreBrush, Alignment textAlignment)
		{
			// A null brush falls back to the cached foreground brush.
			if (foreBrush == null)
				foreBrush = ForeBrush;
			GraphicsEx.DrawAlignedString(gx, txt, m_font, foreBrush, m_shadowForeBrush, rect, textAlignment, DrawStringOptions.None);
		}
	}
}
