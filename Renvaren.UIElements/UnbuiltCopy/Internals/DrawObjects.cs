/*
 * Holds the background, border, corner, font and text colours an element paints with, and keeps
 * them in the inherited brush fields. It rebuilds them only when the FontChanged or BkgndChanged
 * bits are set. Initialize resolves them from the element's base appearance, its per-state
 * appearance and, for text, its parent; InitDraw instead copies the background from one given
 * brush. A paint pass calls StartDraw, then FillRectangle, then DrawBorder, and the three share
 * the per-draw NoBorderDraw bit. Empty releases owned brushes and marks everything dirty again.
 */
using System;
using System.Drawing;
using Renvaren.Drawing;


namespace Renvaren.UIElements.Internals
{
	internal class DrawObjects : UIBrushBase
	{
		/// <summary>
		/// The low two bits hold the ElementState the background was last resolved for; the other
		/// bits track fore-brush ownership and which cached parts must be rebuilt.
		/// </summary>
		[Flags]
		internal enum Flags : ushort
		{
			Normal	  = 0x0000,
			Pressed	  = 0x0001,
			Disabled  = 0x0002,
			Focused	  = 0x0003,
			StateMask = 0x0003,
			DisposeForeBrush	= 0x0010,
			FontChanged			= 0x0040,
			BkgndChanged		= 0x0080,
			Empty		= 0x08C0,
			DrawChanged	= FontChanged | BkgndChanged,
		}

		/// <summary>
		/// Starts dirty so the first StartDraw or InitDraw resolves everything.
		/// </summary>
		internal Flags m_flagsEx = Flags.DrawChanged;
		
		/// <summary>
		/// Either created by ForeBrush (DisposeForeBrush set, owned here) or borrowed from the
		/// parent in InitText (bit cleared, never disposed here).
		/// </summary>
		SolidBrush m_foreBrush;
		SolidBrush m_shadowForeBrush;
		Color m_foreColor;
		Font m_font;


		internal void SetTempBackColor(Color col, SolidBrush brs)
		{
			m_brush = brs;
		}

		public Color BackColor
		{
			get
			{
				return m_brush.Color;
			}
		}

		/// <summary>
		/// Resets for reuse: clears the brush flags, frees the corner, disposes the shadow brush,
		/// and disposes the fore brush only when it is owned (a borrowed one is just dropped). Both
		/// dirty bits are then set, so the next StartDraw calls Initialize.
		/// </summary>
		public void Empty()
		{
			m_flags = 0;

			if (m_corner != null)
				m_corner.Free();
			if (m_shadowForeBrush != null)
			{
				m_shadowForeBrush.Dispose();
				m_shadowForeBrush = null;
			}

			if (m_foreBrush != null && (m_flagsEx & Flags.DisposeForeBrush) != 0)
				 m_foreBrush.Dispose();

            m_foreBrush = null;
			m_flagsEx = Flags.DrawChanged;
		}


		/// <summary>
		/// Rebuilds only what is dirty; a state change alone, e.g. stored Normal and style Pressed,
		/// marks both background and font dirty.
		/// </summary>
		public void Initialize(UIElement element, ElementState style)
		{
			if ((int)(m_flagsEx & Flags.StateMask) != (int)style)
				m_flagsEx |= (Flags.BkgndChanged | Flags.FontChanged);

			if ((m_flagsEx & (Flags.FontChanged | Flags.BkgndChanged))!=0)
			{
				UIElement parent = element.Parent;
				// The parent's draw objects are brought up to date before this element's, and the
				// same dirty bits are then passed down to the children.
				if(parent!=null && (parent.m_actualDrawObjects.m_flagsEx & (Flags.FontChanged | Flags.BkgndChanged))!=0)
					parent.m_actualDrawObjects.Initialize(parent, parent.State);

				element.ResetChildrenDrawObject(m_flagsEx & (Flags.FontChanged | Flags.BkgndChanged));


				if ((m_flagsEx & Flags.BkgndChanged) != 0)
				{
					UIElementAppearance eb = element.m_baseAppearance;
					UIBrush defaultBrush = null;
					UIAppearance app;
					// The new state is stored in the low bits so the check at the top catches the
					// next state change.
					m_flagsEx &= ~(Flags.BkgndChanged | Flags.StateMask);
					
					m_flagsEx |= (Flags)style;

					// Start from an empty background with no rounded-corner draw and thickness -1
					// meaning not set, so the base brush and then the state brush each fill in
					// only what they define.
					m_tmpFlags &= ~BrushFlagsEx.CornerRoundDraw;
					m_tmpFlags |= BrushFlagsEx.NoBorderDraw;
					m_borderThickness = -1;
					m_borderBrush = null;
					m_gradient = null;
					m_brush = null;
					m_imageBrush = null;
                    
					if ((defaultBrush = eb.m_brush) != null)
					{
						m_borderThickness = defaultBrush.m_borderThickness;
						m_borderBrush = defaultBrush.BorderBrush;
						m_brush = defaultBrush.m_brush;
						m_gradient = defaultBrush.m_gradient;
                        m_imageBrush = defaultBrush.m_imageBrush;
					}
					
                    if (style != ElementState.Normal)
                    {
                        app = eb.Appearance(style);
                        if (app != null && (defaultBrush = app.m_brush) != null)
                        {
                            // A state thickness of 0 replaces the base value, so a state can
                            // remove the base border this way; -1 (not set) keeps the base value.
                            if (defaultBrush.m_borderThickness >= 0)
                                m_borderThickness = defaultBrush.m_borderThickness;

                            if (!defaultBrush.HasDefaultBorderBrush)
                                m_borderBrush = defaultBrush.BorderBrush;

                            // A state brush without a fill keeps the base fill, and defaultBrush
                            // falls back to the base brush, so the border emulation below tests
                            // the brush whose fill is actually used.
                            if (defaultBrush.HasFill)
                            {
                                m_brush = defaultBrush.m_brush;
                                m_gradient = defaultBrush.m_gradient;
                                m_imageBrush = defaultBrush.m_imageBrush;
                            }
                            else
                                defaultBrush = eb.m_brush;
                        }

                        // A pressed, focused element takes its border from the Focused appearance.
                        // Here a thickness of 0 is accepted, as in the state check above.
                        if (!element.HasFlags(ElementInternalFlags.PassiveTemplate) && style == ElementState.Pressed && element.Focused)
                        {
                            UIBrush foc = null;
                            app = eb.Focused;
                            if (app != null && (foc = app.m_brush) != null)
                            {
                                if (foc.m_borderThickness >= 0)
                                    m_borderThickness = foc.m_borderThickness;

                                if (!foc.HasDefaultBorderBrush)
                                    m_borderBrush = foc.BorderBrush;
                            }
                        }
                    }
                    
					// round corners
					SetCornerRound(element.GetCornerRoundRadius, element.RoundedCornerStyles);

					// A thickness still -1 after both layers means neither set one, so no border.
					if(m_borderThickness<0)
						m_borderThickness = 0;

					if (m_borderBrush == null)
						m_borderBrush = UIBrushBase.m_emptyBrush;

					// With rounded corners, a gradient that can draw or an image marks the
					// background complex. Otherwise a borderless brush with a visible back colour
					// gets a one-pixel border in its fill brush, e.g. thickness 0 with back colour
					// alpha 255 becomes thickness 1.
					if (m_corner != null)
					{
						if ((m_gradient != null && m_gradient.CanDraw)
							|| (m_imageBrush != null && m_imageBrush.m_image!=null))
						{
							m_tmpFlags |= BrushFlagsEx.ComplexBackground;
						}
						else if(m_borderThickness == 0 && defaultBrush!=null)
						{
							// emulate borders on top of backcolor using border color or fillbrush
							if (defaultBrush.BackColor.A > 0)
							{
								m_borderBrush = defaultBrush.FillBrush;
								m_borderThickness = 1;
							}
						}
					}

					SetDelegates();
				}

				// initialize font
				if ((m_flagsEx & Flags.FontChanged) != 0)
					InitText(element, style);
			}

		}
		
		/// <summary>
		/// Takes the background from one explicit brush instead of the appearances. It rebuilds
		/// when a dirty bit is set or the requested corner differs, e.g. no corner yet (style
		/// Default, radius 0) with cornerRadius 4. Both dirty bits are cleared, so a later
		/// StartDraw does not redo this through Initialize; text is not resolved here.
		/// </summary>
		internal void InitDraw(UIPaintEventArgs e, UIBrush brush, RoundedCornerStyles style, int cornerRadius)
		{
			RoundedCornerStyles cstyle = (m_corner != null ? m_corner.m_style : RoundedCornerStyles.Default);
			int radius = (m_corner == null ? 0 : m_corner.m_radius);

			if ((m_flagsEx & (Flags.BkgndChanged | Flags.FontChanged))!=0 || cstyle != style || radius != cornerRadius)
			{
				m_flagsEx &= ~(Flags.BkgndChanged | Flags.FontChanged);
				SetCornerRound(cornerRadius, style);
				m_borderThickness = brush.m_borderThickness;
				if (m_borderThickness < 0)
					m_borderThickness = 0;

				m_gradient = UIBrushBase.IsGradientBrush(brush) ? brush.m_gradient : null;
				m_brush = brush.m_brush;
				m_imageBrush = brush.m_imageBrush;
				m_borderBrush = brush.m_borderBrush;

				// An image brush with no image, or a zero-width one, is dropped so it is not
				// treated as background.
				if (m_imageBrush != null && (m_imageBrush.m_image == null || m_imageBrush.m_image.Width == 0))
					m_imageBrush = null;

				// Without a virtual buffer the corner object is discarded, so these values carry
				// no rounded corner.
				if (e.VirtualBuffer == null)
				{
					//ignore wrong blend on some vga monitors with WM6.x problems
					Color col = m_borderBrush.Color;
					m_corner = null;
					if(col.A > 0 && col.A < 255)
						col = Color.FromArgb(col.R, col.G, col.B);
				}

				SetDelegates();
			}
			
		}
		/// <summary>
		/// Opens a paint pass. It resolves dirty values, clears the per-draw bits, and sets
		/// NoBorderDraw when the thickness is zero or less or there is no border brush.
		/// </summary>
		internal void StartDraw(UIElement element)
		{
			if ((m_flagsEx & (Flags.BkgndChanged | Flags.FontChanged)) != 0)
				Initialize(element, element.State);

			m_tmpFlags &= ~(BrushFlagsEx.NoBorderDraw | BrushFlagsEx.CornerRoundDraw);
		
			if ((m_borderThickness <= 0 || m_borderBrush == null))
				 m_tmpFlags |=  BrushFlagsEx.NoBorderDraw;
		}

		/// <summary>
		/// With CornerRoundDraw set it uses Fill. Otherwise Draw paints the background and
		/// NoBorderDraw is set, so a following DrawBorder in the same pass draws nothing.
		/// </summary>
		internal void FillRectangle(UIPaintEventArgs e, Rectangle r, Point origin)
		{
			if ((m_tmpFlags & BrushFlagsEx.CornerRoundDraw) != 0)
				Fill(e, r);
			else
			{
				Draw(e, r);
				m_tmpFlags |= BrushFlagsEx.NoBorderDraw;
			}
		}

		/// <summary>
		/// Draws only when the brush allows borders and this pass has not suppressed them; the
		/// RoundedCorner flag picks a rounded or a square outline.
		/// </summary>
		internal void DrawBorder(UIPaintEventArgs e, Rectangle rect)
		{
			if ((m_flags & BrushFlags.DrawBorders) != 0 && (m_tmpFlags & BrushFlagsEx.NoBorderDraw) == 0)
			{
				if ((m_flags & BrushFlags.RoundedCorner) != 0)
				{
					DrawRoundedRect(e, rect, false, true);
				}
				else
					SolidFrame(e, rect);
			}
		}

		internal bool HasRoundClip
		{
			get { return (m_tmpFlags & BrushFlagsEx.ClipRound) != 0; }
		}


		public Color ForeColor
		{
			get
			{
				return m_foreColor;
			}
			// A borrowed brush is released without disposal. An owned brush is recoloured in place
			// when the new colour is opaque, or disposed when translucent so that ForeBrush
			// creates a new one on next use.
			set
			{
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

		public SolidBrush ShadowForeBrush
		{
			get { return m_shadowForeBrush; }
		}
	
		/// <summary>
		/// Creates the brush on first use from the current colour and marks it owned, so Empty,
		/// ForeColor and InitText may dispose it.
		/// </summary>
		public SolidBrush ForeBrush
		{
			get
			{
				if (m_foreBrush == null)
				{
					m_foreBrush = new SolidBrush(m_foreColor);
					m_flagsEx |= Flags.DisposeForeBrush;
				}
				return m_foreBrush;
			}
		
		}
		
		public Font Font
		{
			get { return m_font; }
		}

		/// <summary>
		/// Resolves font, fore colour and shadow colour, treating a null font and alpha 0 as not
		/// set. Lookup order: state text, then base text (non-Normal state only), then the parent,
		/// then UIControl.DefaultFont and SystemColors.ControlText. E.g. Pressed with a state font
		/// but an alpha-0 colour takes the base colour; if that is also alpha 0, the parent's
		/// colour and brush are used.
		/// </summary>
		void InitText(UIElement element, ElementState state)
		{
			UIAppearance app = element.m_baseAppearance.Appearance(state);
			UIControl parent;
			
			SolidBrush foreBrush = null;
			UIText t;
			
			Color fc = Color.Empty;
			Color fs = Color.Empty;
			Font newFont = null;


			if(app!=null && (t = app.m_text) != null)
			{
				fc = t.ForeColor;
				newFont = t.Font;
				fs = t.ForeShadow;
			}

			if (newFont == null || fc.A == 0)
			{
				if (state != ElementState.Normal)
				{
					// try text appearance
					app = element.m_baseAppearance;
					if (app != null && (t = app.m_text) != null)
					{
						if (newFont == null)
							newFont = t.Font;
						if (fc.A == 0)
							fc = t.ForeColor;
						if (fs.A == 0)
							fs = t.ForeShadow;
					}
				}
			}

			if (newFont == null || fc.A == 0)
			{
				if ((parent = element.Parent) != null)
				{
					if (newFont == null)
						newFont = parent.DrawFont;
					if (fc.A == 0)
					{
						fc = parent.DrawForeColor;
						foreBrush = parent.DrawForeBrush;
					}
					// The shadow comes from the parent only inside this branch, that is, only when
					// the font or the colour was also missing.
					if (fs.A == 0)
						fs = parent.ForeShadow;
				}

				if(newFont == null)
					newFont = UIControl.DefaultFont;
				if (fc.A == 0)
					fc = SystemColors.ControlText;
			}

			// Set through the property so an owned fore brush is recoloured or disposed to match.
			ForeColor = fc;
			m_font = newFont;


			// An alpha-0 shadow means no shadow: its brush is disposed and the DrawString calls
			// pass null.
			if (fs.A == 0)
			{
				if(m_shadowForeBrush!=null)
				{
					m_shadowForeBrush.Dispose();
					m_shadowForeBrush = null;
				}
			}
			else if (m_shadowForeBrush == null)
				m_shadowForeBrush = new SolidBrush(fs);
			else
				m_shadowForeBrush.Color = fs;

		


			// Adopting the parent's brush first disposes any owned brush, then clears
			// DisposeForeBrush so this object never disposes the shared one.
			if (foreBrush != null)
			{
				if (m_foreBrush != null && (m_flagsEx & Flags.DisposeForeBrush) != 0)
					m_foreBrush.Dispose();
				m_foreBrush = foreBrush;
				m_flagsEx &= ~Flags.DisposeForeBrush;
			}

			m_flagsEx &= ~Flags.FontChanged;
		
		}

		public void DrawString(UIElement element, Graphics gx, string txt, Rectangle rect,
			Alignment textAlignment, DrawStringOptions drawOptions)
		{
			GraphicsEx.DrawAlignedString(gx, txt, m_font,
				ForeBrush, m_shadowForeBrush, 
				rect, textAlignment, drawOptions);
		
		}
		
		/// <summary>
		/// Uses the caller's brush when given, otherwise ForeBrush; font and shadow brush come from
		/// this object in both cases.
		/// </summary>
		public void DrawString(UIElement element, Graphics gx, string txt, Rectangle rect,
			Brush foreBrush, Alignment textAlignment)
		{
			if(foreBrush == null)
				foreBrush = ForeBrush;

			GraphicsEx.DrawAlignedString(gx, txt, m_font,
				foreBrush, m_shadowForeBrush, 
				rect, textAlignment, 0);
		}
	}
}
