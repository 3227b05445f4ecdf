/*
 * Describes how a UI element sits inside its parent: an alignment per axis, four margins and a
 * size. GetBounds turns this into a rectangle through ModifyRect, which can also write the
 * stretched size and zeroed centre margins back into the layout. EstimateSize and EstimateWidth
 * run the measuring direction, adding only the margins each alignment uses. Move, Resize, Location
 * and SetSize apply editor-style changes, switching alignment where the change needs a fixed
 * anchor. WriteXml and ReadXml store the layout as attributes in one of three shapes chosen by
 * alignment. Equality compares only the fields that the alignment actually uses.
 */
namespace Renvaren.UIElements
{
	using System;
	using System.Drawing;
	using Renvaren.Drawing;
	#region Element layout

	/// <summary>
	/// This is a value type whose methods, such as GetBounds and EstimateSize, mutate the instance
	/// they run on, so changes made on a copy taken from a property do not reach the original.
	/// </summary>
	[Serializable]
	public struct ElementLayout : IUISerializable
	{
		#region Constructors
		/// <summary>
		/// Stretch on both axes with an empty size means the element fills the parent less its
		/// margins; Empty is built this way with margin 0.
		/// </summary>
		public ElementLayout(int margin)
		{
			_HorizontalAlign = HAlignment.Stretch;
			_VerticalAlign = VAlignment.Stretch;
			_Margin = new Thickness(margin);
			_Size = Size.Empty;
		}

		public ElementLayout(int marginX, int marginY) 
		{
			_HorizontalAlign = HAlignment.Stretch;
			_VerticalAlign = VAlignment.Stretch;
			_Margin = new Thickness(marginX, marginY);
			_Size = Size.Empty;
		}

		public ElementLayout(Thickness margin) 
		{
			_HorizontalAlign = HAlignment.Stretch;
			_VerticalAlign = VAlignment.Stretch;
			_Margin = margin;
			_Size = Size.Empty;
		}

		public ElementLayout(int leftMargin, int topMargin, int rightMargin, int bottomMargin)
		{
			_Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
			_Size = Size.Empty;
			_HorizontalAlign = HAlignment.Stretch;
			_VerticalAlign = VAlignment.Stretch;
		}

		/// <summary>
		/// Width and height matter only on axes that are not Stretch; on a Stretch axis ModifyRect
		/// replaces them from the parent size.
		/// </summary>
		public ElementLayout(HAlignment hAlignment, VAlignment vAlignment, int leftMargin, int topMargin, int rightMargin, int bottomMargin, int width, int height)
		{
			_Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
			_Size = new Size(width, height);
			_HorizontalAlign = hAlignment;
			_VerticalAlign = vAlignment;
		}

		/// <summary>
		/// Designer form with fractional values; each is truncated to whole pixels, as Scale does.
		/// </summary>
		public ElementLayout(HAlignment hAlignment, VAlignment vAlignment, double leftMargin, double topMargin, double rightMargin, double bottomMargin, double width, double height)
			: this(hAlignment, vAlignment, (int)leftMargin, (int)topMargin, (int)rightMargin, (int)bottomMargin, (int)width, (int)height)
		{
		}

		public ElementLayout(HAlignment hAlignment, VAlignment vAlignment, Thickness margin, Size size)
		{
			_Margin = margin;
			_Size = size;
			_HorizontalAlign = hAlignment;
			_VerticalAlign = vAlignment;
		}
				
		public ElementLayout(Rectangle bounds)
		{
			_Margin = new Thickness(bounds.Left, bounds.Top);
			_Size = bounds.Size;
			_HorizontalAlign = HAlignment.Left;
			_VerticalAlign = VAlignment.Top;
		}

		/// <summary>
		/// Right and bottom margins are zero, so Left/Top placement puts the element at location,
		/// measured from the parent origin, with the given size.
		/// </summary>
		public ElementLayout(Point location, Size size)
		{
			_Margin = new Thickness(location.X, location.Y, 0, 0);
			_Size = size;
			_HorizontalAlign = HAlignment.Left;
			_VerticalAlign = VAlignment.Top;
		}

		public ElementLayout(ElementLayout layout)
		{
			_HorizontalAlign = layout._HorizontalAlign;
			_VerticalAlign = layout._VerticalAlign;
			_Margin = layout._Margin;
			_Size = layout._Size;
		}
		#endregion

		#region Internals
		/// <summary>
		/// Creates a new instance of the <see cref="ElementLayout"/> structure,  
		/// with margins, default size and alignment inside a panel.
		/// </summary>
		internal ElementLayout(int hAlignment, int vAlignment, int leftMargin, int topMargin, int rightMargin, int bottomMargin, int width, int height)
		{
			_Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
			_Size = new Size(width, height);
			// The integers are cast to the enums without a range check, so a value outside the
			// defined members is stored as is and matches no case in the layout switches.
			_HorizontalAlign = (HAlignment)hAlignment;
			_VerticalAlign = (VAlignment)vAlignment;
		}

		/// <summary>
		/// Starts the rectangle at the parent's top-left with the stored size and lets ModifyRect
		/// offset and stretch it against the parent's size.
		/// </summary>
		public Rectangle GetBounds(Rectangle parent)
		{
			Rectangle rect = new Rectangle(parent.Left, parent.Top, _Size.Width, _Size.Height);
			ModifyRect(ref rect, parent.Size);
			return rect;
		}

		/// <summary>
		/// Same placement measured from (0,0), so the result is in the parent's local coordinates.
		/// </summary>
		public Rectangle GetBounds(Size parent)
		{
			Rectangle rect = new Rectangle(0, 0, _Size.Width, _Size.Height);
			ModifyRect(ref rect, parent);
			return rect;
		}

		public Rectangle GetBounds(Point p, Size parent)
		{
			Rectangle rect = new Rectangle(p.X, p.Y, _Size.Width, _Size.Height);
			ModifyRect(ref rect, parent);
			return rect;
		}

		/// <summary>
		/// Gives the width left after the margins that this alignment uses: with 200 available and
		/// margins of 10 left and 5 right, Left gives 190, Right gives 195, and Center or Stretch
		/// subtract both.
		/// </summary>
		internal int EstimateWidth(int availableWidth)
		{
			if (_HorizontalAlign == HAlignment.Left)
				return availableWidth - _Margin.Left;
			if (_HorizontalAlign == HAlignment.Right)
				return availableWidth - _Margin.Right;
			return availableWidth - _Margin.Horizontal;
		}

		/// <summary>
		/// Records itemSize as this layout's size, then widens a local copy by the margins the
		/// alignment uses (Center adds none). Example: item 100x50, Left/Top, left margin 10, top
		/// margin 5 gives 110x55, and an outSize of 120x40 becomes 120x55.
		/// </summary>
		internal void EstimateSize(Size itemSize, ref Size outSize)
		{
			_Size = itemSize;
			switch (_HorizontalAlign) 
			{
				case HAlignment.Left:
					itemSize.Width += _Margin.Left;
					break;
				case HAlignment.Right:
					itemSize.Width += _Margin.Right;
					break;
				case HAlignment.Stretch:
					itemSize.Width += _Margin.Horizontal;
					break;
			}
			switch (_VerticalAlign) 
			{
				case VAlignment.Top:
					itemSize.Height += _Margin.Top;
					break;
				case VAlignment.Bottom:
					itemSize.Height += _Margin.Bottom;
					break;
				case VAlignment.Stretch:
					itemSize.Height += _Margin.Vertical;
					break;                
			}
			// outSize only grows, so passing the same outSize for several items yields the largest
			// per axis.
			if (outSize.Width < itemSize.Width)
				outSize.Width = itemSize.Width;
			if (outSize.Height < itemSize.Height)
				outSize.Height = itemSize.Height;
		}

		/// <summary>
		/// Offsets and sizes rect in place. Right example: parent width 300, right margin 10 and
		/// width 100 add 190 to X; Center with the same numbers adds (300-100)/2 = 100.
		/// </summary>
		void ModifyRect(ref Rectangle rect, Size parent)
		{
			switch (_HorizontalAlign)
			{
				case HAlignment.Left:
					rect.X += _Margin.Left;
					break;
				case HAlignment.Right:
					rect.X += parent.Width - _Margin.Right - _Size.Width;
					break;
				case HAlignment.Center:
					rect.X += (parent.Width - _Size.Width) / 2;
					// Centering clears both horizontal margins in this layout itself, so they do
					// not survive this call.
					_Margin.Left = _Margin.Right = 0;
					break;
				case HAlignment.Stretch:
					rect.X += _Margin.Left;
					// Stretch writes the computed width into _Size as well as into rect, so Size
					// afterwards reflects the last parent this layout was placed in.
					rect.Width = _Size.Width = parent.Width - _Margin.Horizontal;
					break;
			}

			switch (_VerticalAlign)
			{
				case VAlignment.Top:
					rect.Y += _Margin.Top;
					break;
				case VAlignment.Bottom:
					rect.Y += parent.Height - _Margin.Bottom - _Size.Height;
					break;
				case VAlignment.Center:
					rect.Y += (parent.Height - _Size.Height) / 2;
					_Margin.Bottom = _Margin.Top = 0;
					break;
				case VAlignment.Stretch:
					rect.Y += _Margin.Top;
					rect.Height = _Size.Height = parent.Height - _Margin.Vertical;
					break;
			}

			// A parent narrower than the margins gives a negative stretched size; only the
			// returned rectangle is clamped to zero, and _Size keeps the negative value.
			if (rect.Width < 0)
				rect.Width = 0;
			if (rect.Height < 0)
				rect.Height = 0;
		}

		/// <summary>
		/// True when either axis stretches or either stored dimension is zero.
		/// </summary>
		internal bool ContainStretch
		{
			get { return _HorizontalAlign == HAlignment.Stretch || _VerticalAlign == VAlignment.Stretch || _Size.Width == 0 || _Size.Height == 0; }
		}
		#endregion

		#region Properties
		public HAlignment HorizontalAlignment
		{
			get { return _HorizontalAlign; }
			set { _HorizontalAlign = value; }
		}

		public VAlignment VerticalAlignment
		{
			get { return _VerticalAlign; }
			set { _VerticalAlign = value; }
		}
					
		public Thickness Margin
		{
			get { return _Margin; }
			set { _Margin = value; }
		}

		/// <summary>
		/// Reading returns the left and top margins whatever the alignment; setting forces Left/Top
		/// so the point becomes an absolute offset, leaving the right and bottom margins untouched.
		/// </summary>
		public Point Location
		{
			get { return new Point(_Margin.Left, _Margin.Top); }
			set 
			{ 
				_Margin.Left = value.X;
				_Margin.Top = value.Y;
				_HorizontalAlign = HAlignment.Left;
				_VerticalAlign = VAlignment.Top;
			}
		}

		/// <summary>
		/// Goes through Width and Height and leaves alignment alone, unlike SetSize, so on a
		/// Stretch axis the next GetBounds overwrites the value.
		/// </summary>
		public Size Size
		{
			get { return _Size; }
			set 
			{ 
				Width = value.Width;
				Height = value.Height;
			}
		}

		/// <summary>
		/// Pins an explicit size by turning any Stretch axis into Center. Returns true if the size
		/// differed or an alignment changed; setting the same size on a Left/Top layout returns
		/// false.
		/// </summary>
		internal bool SetSize(Size sz)
		{
			bool changed = false;
			if (_Size != sz)
				changed = true;
			_Size = sz;
			if (_HorizontalAlign == HAlignment.Stretch)
			{
				_HorizontalAlign = HAlignment.Center;
				changed = true;
			}
			if (_VerticalAlign == VAlignment.Stretch)
			{
				_VerticalAlign = VAlignment.Center;
				changed = true;
			}
			return changed;
		}

		/// <summary>
		/// Replaces each non-Stretch dimension of size with the stored one, leaving Stretch
		/// dimensions as the caller computed them.
		/// </summary>
		internal void ClipSize(ref Size size)
		{
			if (_HorizontalAlign != HAlignment.Stretch)
				size.Width = _Size.Width;
			if (_VerticalAlign != VAlignment.Stretch)
				size.Height = _Size.Height;
		}
		
		/// <summary>
		/// The conversion drops alignment and margins and yields only the stored size.
		/// </summary>
		public static implicit operator Size(ElementLayout layout)
		{
			return layout.Size;
		}

		public int LeftMargin
		{ 
			get { return _Margin.Left; }
			set { _Margin.Left = value; }
		}		
		
		public int RightMargin
		{ 
			get { return _Margin.Right; }
			set { _Margin.Right = value; }
		}		
		
		public int TopMargin
		{ 
			get { return _Margin.Top; }
			set { _Margin.Top = value; }
		}	
	
		public int BottomMargin
		{ 
			get { return _Margin.Bottom; }
			set { _Margin.Bottom = value; }
		}
		
		/// <summary>
		/// Applies a drag delta to the anchoring margins. With dx = 5, Left adds 5 to the left
		/// margin and zeroes the right, Right zeroes the left and takes 5 off the right, and
		/// Stretch shifts both so the width is unchanged. Center ignores the move.
		/// </summary>
		public void Move(Point oldPos, Point newPos)
		{
			int dx = newPos.X - oldPos.X;
			if (dx != 0)
			{
				switch (_HorizontalAlign)
				{
					case HAlignment.Left:
						_Margin.Left += dx;
						_Margin.Right = 0;
						break;

					case HAlignment.Right:
						_Margin.Left = 0;
						_Margin.Right -= dx;
						break;

					case HAlignment.Stretch:
						_Margin.Left += dx;
						_Margin.Right -= dx;
						break;
				}
			}
			int dy = newPos.Y - oldPos.Y;
			if (dy != 0)
			{
				switch (_VerticalAlign)
				{
					case VAlignment.Top:
						_Margin.Top += dy;
						_Margin.Bottom = 0;
						break;

					case VAlignment.Bottom:
						_Margin.Top = 0;
						_Margin.Bottom -= dy;
						break;
				
					case VAlignment.Stretch:
						_Margin.Top += dy;
						_Margin.Bottom -= dy;
						break;
				} 
			}
		}

		/// <summary>
		/// Center becomes Left or Top first so growth has an anchor. The stored size changes only
		/// when it is not Size.Empty, but the right or bottom margin always shrinks by the delta,
		/// which is what widens a Stretch element: right margin 20 with dx 5 becomes 15.
		/// </summary>
		public void Resize(int dx, int dy)
		{
			if (dx != 0)
			{
				if (_HorizontalAlign == HAlignment.Center)
					_HorizontalAlign = HAlignment.Left;
				if (_Size != Size.Empty)
					_Size.Width += dx;
				_Margin.Right -= dx;
			}
			if (dy != 0)
			{
				if (_VerticalAlign == VAlignment.Center)
					_VerticalAlign = VAlignment.Top;
				if (_Size != Size.Empty)
					_Size.Height += dy;
				_Margin.Bottom -= dy;
			}
		}

		public int Width
		{
			get { return _Size.Width; }
			set 
			{ 
				if (_Size.Width != value) 
					_Size.Width = value;
			}
		}		
		
		public int Height
		{
			get { return _Size.Height; }
			set 
			{ 
				if (_Size.Height != value) 
					_Size.Height = value;
			}
		}

		/// <summary>
		/// Uses ==, so a Stretch/Stretch layout whose margins equal those of Empty counts as empty
		/// whatever its Size.
		/// </summary>
		public bool IsEmpty
		{
			get { return this == Empty; }
		}
		#endregion

		#region Object overrides
		public override bool Equals(object other)
		{
			return other is ElementLayout && ((ElementLayout)other) == this;
		}

		/// <summary>
		/// Size is left out because == ignores it on Stretch axes; margins and alignments, which ==
		/// always compares, keep equal layouts on equal hashes.
		/// </summary>
		public override int GetHashCode()
		{
			return (_Margin.GetHashCode() * 23 + (int)_HorizontalAlign) * 23 + (int)_VerticalAlign;
		}

		/// <summary>
		/// Compares alignment first, then the size dimension that a non-Stretch alignment relies
		/// on. The full margins are compared at the end for every alignment, so two Left layouts
		/// that differ only in right margin are still unequal.
		/// </summary>
		public static bool operator == (ElementLayout p1, ElementLayout p2)
		{
			if (p1._HorizontalAlign != p2._HorizontalAlign)
				return false;
			if (p1._HorizontalAlign == HAlignment.Left)
				{
					if (p1._Margin.Left != p2._Margin.Left || p1._Size.Width != p2._Size.Width)
						return false;
				}
			else if (p1._HorizontalAlign == HAlignment.Right)
				{
					if (p1._Margin.Right != p2._Margin.Right || p1._Size.Width != p2._Size.Width)
						return false;
				}
			else if (p1._HorizontalAlign == HAlignment.Center && p1._Size.Width != p2._Size.Width)
				return false;

			if (p1._VerticalAlign != p2._VerticalAlign)
				return false;
			if (p1._VerticalAlign == VAlignment.Top)
				{
					if (p1._Margin.Top != p2._Margin.Top || p1._Size.Height != p2._Size.Height)
						return false;
				}
			else if (p1._VerticalAlign == VAlignment.Bottom)
				{
					if (p1._Margin.Bottom != p2._Margin.Bottom || p1._Size.Height != p2._Size.Height)
						return false;
				}
			else if (p1._VerticalAlign == VAlignment.Center && p1._Size.Height != p2._Size.Height)
				return false;

			return (p1._Margin == p2._Margin);
		}

		public static bool operator != (ElementLayout p1, ElementLayout p2)
		{
			return !(p1 == p2);
		}

		public override string ToString()
		{
			return String.Format("{{Thickness={0},HAlignment={1},VAlignment={2},Size={{{3}; {4}}}",_Margin.ToString(), _HorizontalAlign.ToString(), _VerticalAlign.ToString(), _Size.Width, _Size.Height);
		}
		#endregion

		#region Scale
		/// <summary>
		/// Scales the margins through Thickness.Scale and truncates the size, so width 101 at 1.5
		/// becomes 151.
		/// </summary>
		public void Scale(float dx, float dy)
		{
			_Margin.Scale(dx, dy);
			_Size = new Size((int)(_Size.Width * dx), (int)(_Size.Height * dy));
		}
		#endregion

		#region Fields
		private HAlignment _HorizontalAlign;
		private VAlignment _VerticalAlign;
		private Thickness _Margin;
		private Size _Size;
		
		/// <summary>
		/// IsEmpty compares against this Stretch/Stretch value with margin 0 and empty size.
		/// </summary>
		public static readonly ElementLayout Empty = new ElementLayout(0);	
		#endregion

		#region Serialization

		/// <summary>
		/// Writes an adjusted copy, with margins and size multiplied by the writer's unscale
		/// factors and truncated; both factors are applied only when X_DPIUnscale differs from 1,
		/// and this instance is not changed.
		/// </summary>
		public void WriteXml(UIWriter writer, string name)
		{
			Thickness t = _Margin;
			Size s = _Size;
			if (writer.X_DPIUnscale != 1)
			{
				t.Left = (int)(t.Left * writer.X_DPIUnscale);
				t.Top = (int)(t.Top * writer.Y_DPIUnscale);
				t.Right = (int)(t.Right * writer.X_DPIUnscale);
				t.Bottom = (int)(t.Bottom * writer.Y_DPIUnscale);
				s.Width = (int)(s.Width * writer.X_DPIUnscale);
				s.Height = (int)(s.Height * writer.Y_DPIUnscale);

			}
			// Left/Top is written as Location and Size, Stretch/Stretch as a single Margin, and
			// anything else as per-axis attributes; ReadXml recognises the same three shapes.
			if (_HorizontalAlign == HAlignment.Left && _VerticalAlign == VAlignment.Top)
			{
				writer.WriteAttributeString("Location", string.Format("{0},{1}", t.Left, t.Top));
				writer.WriteAttributeString("Size", string.Format("{0},{1}", s.Width, s.Height));
			}
			else if (_HorizontalAlign == HAlignment.Stretch && _VerticalAlign == VAlignment.Stretch)
			{
				writer.WriteAttributeString("Margin", t.ToShortString());
			}
			else
			{
				// HAlignment is omitted for Left because ReadXml assumes Left when the attribute
				// is missing.
				if (_HorizontalAlign == HAlignment.Left)
				{
					writer.WriteAttributeString("Left", t.Left.ToString());
					writer.WriteAttributeString("Width", s.Width.ToString());
				}
				else
				{
					writer.WriteAttributeString("HAlignment", _HorizontalAlign.ToString());
					if (_HorizontalAlign == HAlignment.Right)
					{
						writer.WriteAttributeString("Right", t.Right.ToString());
						writer.WriteAttributeString("Width", s.Width.ToString());
					}
					else if (_HorizontalAlign == HAlignment.Center)
					{
						writer.WriteAttributeString("Width", s.Width.ToString());
					}
					else
					{
						// Stretch writes only non-zero margins; the zero test uses the margin
						// before unscaling.
						if(_Margin.Left!=0)
							writer.WriteAttributeString("Left", t.Left.ToString());
						if (_Margin.Right != 0)
							writer.WriteAttributeString("Right", t.Right.ToString());
					}
				}
				// As with Left, the VAlignment attribute is omitted for Top, the value ReadXml
				// assumes by default.
				if (_VerticalAlign == VAlignment.Top)
				{
					writer.WriteAttributeString("Top", t.Top.ToString());
					writer.WriteAttributeString("Height", s.Height.ToString());
				}
				else
				{
					writer.WriteAttributeString("VAlignment", _VerticalAlign.ToString());
					if (_VerticalAlign == VAlignment.Bottom)
					{
						writer.WriteAttributeString("Bottom", t.Bottom.ToString());
						writer.WriteAttributeString("Height", s.Height.ToString());
					}
					else if(_VerticalAlign == VAlignment.Center)
						writer.WriteAttributeString("Height", s.Height.ToString());
					else
					{
						if (_Margin.Top != 0)
							writer.WriteAttributeString("Top", t.Top.ToString());
						if(_Margin.Bottom !=0)
							writer.WriteAttributeString("Bottom", t.Bottom.ToString());
					}
				}
			}
		}

		/// <summary>
		/// Resets to Left/Top with empty margin and size, so any attribute left out reads as those
		/// defaults.
		/// </summary>
		public void ReadXml(UIReader reader)
		{
			bool setSize = false;
			string val;
			_Margin = Thickness.Empty;
			_Size = Size.Empty;
			_HorizontalAlign = HAlignment.Left;
			_VerticalAlign = VAlignment.Top;

			// Location or Size means the absolute form: alignment stays Left/Top and neither
			// Margin nor the per-axis attributes are read.
			if (!string.IsNullOrEmpty((val = reader.GetAttribute("Location"))))
			{
				Point p = (Point)System.ComponentModel.TypeConverterEx.ToPoint(val);
				_Margin.Left = p.X;
				_Margin.Top = p.Y;
				setSize = true;
			}
			if (!string.IsNullOrEmpty((val = reader.GetAttribute("Size"))))
			{
				_Size = (Size)System.ComponentModel.TypeConverterEx.ToSize(val);
				setSize = true;
			}
			if (!setSize)
			{
				// Margin on its own switches both axes to Stretch and returns before any per-axis
				// attributes are read.
				if (!string.IsNullOrEmpty((val = reader.GetAttribute("Margin"))))
				{
					_HorizontalAlign = HAlignment.Stretch;
					_VerticalAlign = VAlignment.Stretch;
					_Margin = new Thickness(val);
					return;
				}
				// Parsed case-insensitively; a name that is not a member makes Enum.Parse throw.
				if (!string.IsNullOrEmpty((val = reader.GetAttribute("HAlignment"))))
					_HorizontalAlign = (HAlignment)Enum.Parse(typeof(HAlignment), val, true);
				if(_HorizontalAlign == HAlignment.Left)
				{
					_Margin.Left = reader.AttributeToInt("Left");
					_Size.Width = reader.AttributeToInt("Width");
				}
				else if(_HorizontalAlign == HAlignment.Center)
				{
					_Size.Width = reader.AttributeToInt("Width");
				}
				else if(_HorizontalAlign == HAlignment.Right)
				{
					_Margin.Right = reader.AttributeToInt("Right");
					_Size.Width = reader.AttributeToInt("Width");
				}
				else
				{
					// Every other horizontal alignment, Stretch included, reads the left and right
					// margins and leaves the width at zero.
					_Margin.Left =  reader.AttributeToInt("Left");
					_Margin.Right = reader.AttributeToInt("Right");

				}
				
				if (!string.IsNullOrEmpty((val = reader.GetAttribute("VAlignment"))))
					_VerticalAlign = (VAlignment)Enum.Parse(typeof(VAlignment), val, true);

				if(_VerticalAlign == VAlignment.Top)
				{
					_Margin.Top = reader.AttributeToInt("Top");
					_Size.Height = reader.AttributeToInt("Height");
				}
				else if(_VerticalAlign == VAlignment.Center)
				{
					_Size.Height = reader.AttributeToInt("Height");
				}
				else if(_VerticalAlign == VAlignment.Bottom)
				{
					_Size.Height = reader.AttributeToInt("Height");
					_Margin.Bottom = reader.AttributeToInt("Bottom");
				}
				else if(_VerticalAlign == VAlignment.Stretch)
				{
					// Vertical Stretch reads only the top and bottom margins, so the height stays
					// zero until GetBounds stretches it.
					_Margin.Top = reader.AttributeToInt("Top");
					_Margin.Bottom = reader.AttributeToInt("Bottom");
				}
			}
		}
		#endregion
	}
	#endregion
}
