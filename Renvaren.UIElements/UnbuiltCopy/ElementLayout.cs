/*
 * ElementLayout describes where a UI element sits inside its parent using a horizontal and a
 * vertical alignment, four margins and a fixed size. The GetBounds overloads turn that description
 * into a rectangle for a given parent size, and the estimate methods help measure a container's
 * content. Move and Resize turn drag deltas into margin and size changes, with the effect
 * depending on the alignment. WriteXml and ReadXml store the same data in one of three attribute
 * forms. Several members that return values also write computed sizes or zeroed margins back into
 * the struct, so a later read can differ from what was assigned.
 */
using System;

namespace Renvaren.UIElements
{
	[Serializable]
	public struct ElementLayout : IUISerializable
	{
		/// <summary>
		/// How each margin is read depends on alignment: Left uses only the left margin, Right only
		/// the right one, Stretch uses both sides, and Center ignores both when placing.
		/// </summary>
		private HAlignment _HorizontalAlign;
		private VAlignment _VerticalAlign;
		private Thickness _Margin;
		private System.Drawing.Size _Size;

		/// <summary>
		/// Stretch on both axes with zero margins and an empty size. Because == compares only
		/// margins when both axes are Stretch, any layout that is Stretch/Stretch with all margins
		/// zero counts as Empty, whatever its size.
		/// </summary>
		public static readonly ElementLayout Empty  = new ElementLayout (0);

		/// <summary>
		/// Constructors that take only margins default to Stretch on both axes and leave the size
		/// empty, so the parent size alone decides the bounds.
		/// </summary>
		public ElementLayout(int margin)
		{
			this._HorizontalAlign = HAlignment.Stretch;
			this._VerticalAlign = VAlignment.Stretch;
			this._Margin = new Thickness(margin);
			this._Size = System.Drawing.Size.Empty;
		}

		public ElementLayout(int marginX, int marginY)
		{
			this._HorizontalAlign = HAlignment.Stretch;
			this._VerticalAlign = VAlignment.Stretch;
			this._Margin = new Thickness(marginX, marginY);
			this._Size = System.Drawing.Size.Empty;
		}

		public ElementLayout(Thickness margin)
		{
			this._HorizontalAlign = HAlignment.Stretch;
			this._VerticalAlign = VAlignment.Stretch;
			this._Margin = margin;
			this._Size = System.Drawing.Size.Empty;
		}

		public ElementLayout(int leftMargin, int topMargin, int rightMargin, int bottomMargin)
		{
			this._Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
			this._Size = System.Drawing.Size.Empty;
			this._HorizontalAlign = HAlignment.Stretch;
			this._VerticalAlign = VAlignment.Stretch;
		}

		/// <summary>
		/// Explicit form: any alignment pair with margins and size given separately.
		/// </summary>
		public ElementLayout(HAlignment hAlignment, VAlignment vAlignment, int leftMargin, int topMargin, int rightMargin, int bottomMargin, int width, int height)
		{
			this._Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
			this._Size = new System.Drawing.Size(width, height);
			this._HorizontalAlign = hAlignment;
			this._VerticalAlign = vAlignment;
		}

		public ElementLayout(HAlignment hAlignment, VAlignment vAlignment, Thickness margin, System.Drawing.Size size)
		{
			this._Margin = margin;
			this._Size = size;
			this._HorizontalAlign = hAlignment;
			this._VerticalAlign = vAlignment;
		}

		/// <summary>
		/// Pins the element at bounds' top-left corner with a fixed size, by setting Left/Top
		/// alignment and storing the location as the left and top margins.
		/// </summary>
		public ElementLayout(System.Drawing.Rectangle bounds)
		{
			this._Margin = new Thickness(bounds.Left, bounds.Top);
			this._Size = bounds.Size;
			this._HorizontalAlign = HAlignment.Left;
			this._VerticalAlign = VAlignment.Top;
		}

		public ElementLayout(System.Drawing.Point location, System.Drawing.Size size)
		{
			this._Margin = new Thickness(location.X, location.Y, 0, 0);
			this._Size = size;
			this._HorizontalAlign = HAlignment.Left;
			this._VerticalAlign = VAlignment.Top;
		}

		public ElementLayout(ElementLayout layout)
		{
			this._HorizontalAlign = layout._HorizontalAlign;
			this._VerticalAlign = layout._VerticalAlign;
			this._Margin = layout._Margin;
			this._Size = layout._Size;
		}

		/// <summary>
		/// Casts the integers straight to the enums without checking that they are defined values.
		/// </summary>
		internal ElementLayout(int hAlignment, int vAlignment, int leftMargin, int topMargin, int rightMargin, int bottomMargin, int width, int height)
		{
			this._Margin = new Thickness(leftMargin, topMargin, rightMargin, bottomMargin);
			this._Size = new System.Drawing.Size(width, height);
			this._HorizontalAlign = (HAlignment)hAlignment;
			this._VerticalAlign = (VAlignment)vAlignment;
		}

		/// <summary>
		/// Starts from the parent's top-left corner, so the result is in the same coordinates as
		/// parent.
		/// </summary>
		public System.Drawing.Rectangle GetBounds(System.Drawing.Rectangle parent)
		{
			System.Drawing.Rectangle rect = new System.Drawing.Rectangle(parent.Left, parent.Top, _Size.Width, _Size.Height);
			ModifyRect(ref rect, parent.Size);
			return rect;
		}

		/// <summary>
		/// Gives bounds relative to a parent whose origin is 0,0.
		/// </summary>
		public System.Drawing.Rectangle GetBounds(System.Drawing.Size parent)
		{
			System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, _Size.Width, _Size.Height);
			ModifyRect(ref rect, parent);
			return rect;
		}

		/// <summary>
		/// Uses p as the origin and parent only for its size.
		/// </summary>
		public System.Drawing.Rectangle GetBounds(System.Drawing.Point p, System.Drawing.Size parent)
		{
			System.Drawing.Rectangle rect = new System.Drawing.Rectangle(p.X, p.Y, _Size.Width, _Size.Height);
			ModifyRect(ref rect, parent);
			return rect;
		}

		// does not depend on availableHeight
		internal int EstimateWidth(int availableWidth)
		{
			// Left or Right alignment takes away only one margin. For example, Left with a 5-pixel
			// left margin and 100 available gives 95, while Stretch with margins 5 and 7 gives 88.
			if(HorizontalAlignment == HAlignment.Left)
				return availableWidth - Margin.Left;
			else if(HorizontalAlignment == HAlignment.Right)
				return availableWidth - Margin.Right;
			return availableWidth - Margin.Horizontal;
		}

		/// <summary>
		/// Records itemSize as the new stored size, then adds the margins that apply to each axis.
		/// Center adds none. outSize grows to the largest result. Example: item 50x20, Left margin
		/// 5, Top margin 3 and outSize 40x30 gives 55x23, so outSize becomes 55x30.
		/// </summary>
		internal void EstimateSize(System.Drawing.Size itemSize, ref System.Drawing.Size outSize)
		{
			this._Size = itemSize;
			switch(HorizontalAlignment)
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
			switch(VerticalAlignment)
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
			if(outSize.Width < itemSize.Width)
				outSize.Width = itemSize.Width;
			if(outSize.Height < itemSize.Height)
				outSize.Height = itemSize.Height;
		}

		/// <summary>
		/// Shifts rect from its origin according to each alignment, then clamps negative sizes to
		/// 0. Center and Stretch also write into this struct's own margins and size.
		/// </summary>
		private void ModifyRect(ref System.Drawing.Rectangle rect, System.Drawing.Size parent)
		{
			switch(HorizontalAlignment)
			{
				case HAlignment.Left: 
					rect.X += _Margin.Left;
					break;
				case HAlignment.Right: 
					// Right edge sits the right margin away from the parent's right side. For
					// example, parent width 200, right margin 10 and width 50 gives X += 140.
					rect.X += parent.Width - (_Margin.Right + _Size.Width);
					break;
				case HAlignment.Center: 
					rect.X += (parent.Width - _Size.Width)/2;
					// Centering discards the horizontal margins of this instance.
					_Margin.Left = _Margin.Right = 0;
					break;
				case HAlignment.Stretch: 
					rect.X += _Margin.Left;
					// Stretch fills the parent minus both margins and stores that width. For
					// example, parent 200 with margins 10 and 20 gives width 170.
					rect.Width = _Size.Width = parent.Width - _Margin.Horizontal;
					break;
				default: break;
			}
			switch(VerticalAlignment)
			{
				case VAlignment.Top: 
					rect.Y += _Margin.Top;
					break;
				case VAlignment.Bottom: 
					rect.Y += parent.Height - (_Margin.Bottom + _Size.Height);
					break;
				case VAlignment.Center: 
					rect.Y += (parent.Height - _Size.Height)/2;
					_Margin.Bottom = _Margin.Top = 0;
					break;
				case VAlignment.Stretch: 
					rect.Y += _Margin.Top;
					rect.Height = _Size.Height = parent.Height - _Margin.Vertical;
					break;
			}
			// Margins larger than the parent would otherwise give a negative size.
			if(rect.Width < 0)
				rect.Width = 0;
			if(rect.Height < 0)
				rect.Height = 0;
		}

		/// <summary>
		/// True when either axis stretches or either stored dimension is 0, meaning the final size
		/// depends on the parent rather than on the stored size alone.
		/// </summary>
		internal bool ContainStretch
		{
			get
			{
				return HorizontalAlignment == HAlignment.Stretch ||
					VerticalAlignment == VAlignment.Stretch || 
					Size.Width == 0 || Size.Height == 0;
			}
		}

		public HAlignment HorizontalAlignment
		{
			get
			{
				return _HorizontalAlign;
			}
			set
			{
				_HorizontalAlign = value;
			}
		}

		public VAlignment VerticalAlignment
		{
			get
			{
				return _VerticalAlign;
			}
			set
			{
				_VerticalAlign = value;
			}
		}

		public Thickness Margin
		{
			get
			{
				return _Margin;
			}
			set
			{
				_Margin = value;
			}
		}

		public System.Drawing.Point Location
		{
			get
			{
				return new System.Drawing.Point(_Margin.Left, _Margin.Top);
			}
			// Setting a location switches to Left/Top, so the point is read as a left and top
			// margin. The right and bottom margins are kept.
			set
			{
				_Margin.Left = value.X;
				_Margin.Top = value.Y;
				_HorizontalAlign = HAlignment.Left;
				_VerticalAlign = VAlignment.Top;
			}
		}

		public System.Drawing.Size Size
		{
			get
			{
				return _Size;
			}
			// Goes through Width and Height and leaves the alignments unchanged.
			set
			{
				this.Width = value.Width;
				this.Height = value.Height;
			}
		}
		/// <summary>
		/// Stores sz and turns any Stretch axis into Center so that the fixed size is used. Returns
		/// true if the size changed or an alignment was converted.
		/// </summary>
		internal bool SetSize(System.Drawing.Size sz)
		{
			bool ret = false;
			if(_Size != sz)
				ret = true;
			_Size = sz;
			if(_HorizontalAlign == HAlignment.Stretch)
			{
				_HorizontalAlign = HAlignment.Center;
				ret = true;
			}
			if(_VerticalAlign == VAlignment.Stretch)
			{
				_VerticalAlign = VAlignment.Center;
				ret = true;
			}
			return ret;
		}

		/// <summary>
		/// For each axis that is not Stretch, replaces size with the stored dimension. Stretch axes
		/// keep the size passed in.
		/// </summary>
		internal void ClipSize(ref System.Drawing.Size size)
		{
			if(_HorizontalAlign != HAlignment.Stretch)
				size.Width = _Size.Width;
			if(_VerticalAlign != VAlignment.Stretch)
				size.Height = _Size.Height;
		}

		/// <summary>
		/// Converts to the stored size only. An empty size on a Stretch layout gives 0x0.
		/// </summary>
		public static implicit operator System.Drawing.Size(ElementLayout layout) 
		{
			return layout.Size;
		}


		#region Margins
		public int LeftMargin
		{
			get
			{
				return _Margin.Left;
			}
			set
			{
				_Margin.Left = value;
			}
		}
		public int RightMargin
		{
			get
			{
				return _Margin.Right;
			}
			set
			{
				_Margin.Right = value;
			}
		}
		public int TopMargin
		{
			get
			{
				return _Margin.Top;
			}
			set
			{
				_Margin.Top = value;
			}
		}
		public int BottomMargin
		{
			get
			{
				return _Margin.Bottom;
			}
			set
			{
				_Margin.Bottom = value;
			}
		}
		#endregion

		/// <summary>
		/// Applies only the change between oldPos and newPos. Left and Top move the near margin and
		/// zero the far one, Right and Bottom do the opposite, Stretch shifts both margins so the
		/// size stays the same, and Center is left unchanged.
		/// </summary>
		public void Move(System.Drawing.Point oldPos, System.Drawing.Point newPos)
		{
			int dx = newPos.X - oldPos.X;
			if(dx != 0)
			{
				switch(this.HorizontalAlignment)
				{
					case HAlignment.Left: 
						this._Margin.Left += dx;
						this._Margin.Right = 0;
						break;
					case HAlignment.Right: 
						this._Margin.Left = 0;
						// The right margin shrinks as the element moves right. For example, a
						// margin of 30 with dx = 10 becomes 20.
						this._Margin.Right -= dx;
						break;
					case HAlignment.Stretch: 
						this._Margin.Left += dx;
						this._Margin.Right -= dx;
						break;
				}
			}
			int dy = newPos.Y - oldPos.Y;
			if(dy != 0)
			{
				switch(this.VerticalAlignment)
				{
					case VAlignment.Top: 
						this._Margin.Top += dy;
						this._Margin.Bottom = 0;
						break;
					case VAlignment.Bottom: 
						this._Margin.Top = 0;
						this._Margin.Bottom -= dy;
						break;
					case VAlignment.Stretch: 
						this._Margin.Top += dy;
						this._Margin.Bottom -= dy;
						break;
				}

			}
		}

		/// <summary>
		/// Moves the right or bottom edge by the delta. Center first becomes Left or Top so the
		/// left or top edge stays fixed.
		/// </summary>
		public void Resize(int dx, int dy)
		{
			if(dx != 0)
			{
				if(this.HorizontalAlignment == HAlignment.Center)
					this.HorizontalAlignment = HAlignment.Left;

				// An empty size means the layout stretches, so only the far margin changes in that
				// case.
				if(_Size != System.Drawing.Size.Empty)
					this._Size.Width += dx;

				// The far margin always shrinks by the delta, which keeps the edge of a Stretch
				// layout following the resize.
				this._Margin.Right -= dx;
			}

			if(dy != 0)
			{
				if(this.VerticalAlignment == VAlignment.Center)
					this.VerticalAlignment = VAlignment.Top;

				if(_Size != System.Drawing.Size.Empty)
					this._Size.Height += dy;
				this._Margin.Bottom -= dy;
			}
		}
		
		public int Width
		{
			get
			{
				return _Size.Width;
			}
			set
			{
				if(this._Size.Width != value)
					this._Size.Width = value;
			}
		}
		public int Height
		{
			get
			{
				return _Size.Height;
			}
			set
			{
				if(this._Size.Height != value)
					this._Size.Height = value;
			}
		}

		/// <summary>
		/// Reuses the alignment-aware ==, so the result follows the rules of Empty above.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				return this == Empty;
			}
		}

		public override bool Equals(object other)
		{
			return (other is ElementLayout)
				&& (ElementLayout)other == this;
		}

		/// <summary>
		/// Mixes the margins and both alignments. Size is not included, which keeps equal layouts
		/// with different sizes on the same hash.
		/// </summary>
		public override int GetHashCode()
		{
			return (_Margin.GetHashCode()*23 + (int)_HorizontalAlign) * 23 + (int)_VerticalAlign;
		}

		/// <summary>
		/// Compares only what places the element on each axis. Alignments must match, and Left,
		/// Right and Center also compare the width or height. Stretch compares no size.
		/// </summary>
		public static bool operator==(ElementLayout p1, ElementLayout p2)
		{
			if(p1._HorizontalAlign != p2._HorizontalAlign)
				return false;
			switch(p1._HorizontalAlign)
			{
				case HAlignment.Left:
					if(p1._Margin.Left != p2._Margin.Left ||
						p1._Size.Width != p2._Size.Width)
						return false;
					break;
				case HAlignment.Right:
					if(p1._Margin.Right != p2._Margin.Right ||
						p1._Size.Width != p2._Size.Width)
						return false;
					break;
				case HAlignment.Center:
					if(p1._Size.Width != p2._Size.Width)
						return false;
					break;
			}
			if(p1._VerticalAlign != p2._VerticalAlign)
				return false;
			switch(p1._VerticalAlign)
			{
				case VAlignment.Top:
					if(p1._Margin.Top != p2._Margin.Top||
						p1._Size.Height != p2._Size.Height)
						return false;
					break;
				case VAlignment.Bottom:
					if(p1._Margin.Bottom != p2._Margin.Bottom||
						p1._Size.Height != p2._Size.Height)
						return false;
					break;
				case VAlignment.Center:
					if(p1._Size.Height != p2._Size.Height)
						return false;
					break;
			}
			// The full margins are compared last for every alignment, including Center.
			return p1._Margin == p2._Margin;
		}

		public static bool operator!=(ElementLayout p1, ElementLayout p2)
		{
			return !(p1 == p2);
		}
		public override string ToString()
		{
			return string.Format("Thickness={0},HAlignment={1},VAlignment={2},Size={{{3}; {4}}}", _Margin.ToString(), _HorizontalAlign.ToString(), _VerticalAlign.ToString(), _Size.Width, _Size.Height);
		}

		/// <summary>
		/// Scales margins and size by separate X and Y factors, and the cast truncates. For
		/// example, width 15 times 1.5 gives 22.
		/// </summary>
		public void Scale(float dx, float dy)
		{
			_Margin.Scale(dx, dy);
			_Size = new System.Drawing.Size((int)(_Size.Width * dx), (int)(_Size.Height * dy));
		}
		
		#region IUISerializable Members

		/// <summary>
		/// Writes scaled copies, so the stored values stay unchanged. Scaling runs only when the X
		/// unscale factor differs from 1, and the Y factor is then applied inside the same block.
		/// </summary>
		public void WriteXml(UIWriter writer, string name)
		{
			Thickness margin = _Margin;
			System.Drawing.Size size = _Size;
			if(writer.X_DPIUnscale != 1.0f) 
			{
				margin.Left = (int)(margin.Left * writer.X_DPIUnscale);
				margin.Top = (int)(margin.Top * writer.Y_DPIUnscale);
				margin.Right = (int)(margin.Right * writer.X_DPIUnscale);
				margin.Bottom = (int)(margin.Bottom * writer.Y_DPIUnscale);
				size.Width = (int)(size.Width * writer.X_DPIUnscale);
				size.Height = (int)(size.Height * writer.Y_DPIUnscale);
			}

			// Left/Top is written as Location and Size, and Stretch/Stretch is written as a single
			// Margin. Every other combination is written as attributes for each axis.
			if(_HorizontalAlign == HAlignment.Left && _VerticalAlign == VAlignment.Top)
			{
				writer.WriteAttributeString("Location", string.Format("{0},{1}", margin.Left, margin.Top));
				writer.WriteAttributeString("Size", string.Format("{0},{1}", size.Width, size.Height));
				return;
			}
			if(_HorizontalAlign == HAlignment.Stretch && _VerticalAlign == VAlignment.Stretch)
			{
				writer.WriteAttributeString("Margin", margin.ToShortString());
				return;
			}			
			if(_HorizontalAlign == HAlignment.Left)
			{
				writer.WriteAttributeString("Left", margin.Left.ToString());
				writer.WriteAttributeString("Width", size.Width.ToString());
			}
			else
			{
				writer.WriteAttributeString("HAlignment", _HorizontalAlign.ToString());
				if(_HorizontalAlign == HAlignment.Right)
				{
					writer.WriteAttributeString("Right", margin.Right.ToString());
					writer.WriteAttributeString("Width", size.Width.ToString());
				}
				else if(_HorizontalAlign == HAlignment.Center)
				{
					writer.WriteAttributeString("Width", size.Width.ToString());
				}
				else // stretch
				{
					// Zero stretch margins are left out, so ReadXml has to handle those attributes
					// being absent.
					if(_Margin.Left != 0)
						writer.WriteAttributeString("Left", margin.Left.ToString());
					if(_Margin.Right != 0)
						writer.WriteAttributeString("Right", margin.Right.ToString());
				}
			}
			if(_VerticalAlign == VAlignment.Top)
			{
				writer.WriteAttributeString("Top", margin.Top.ToString());
				writer.WriteAttributeString("Height", size.Height.ToString());
			}
			else 
			{
				writer.WriteAttributeString("VAlignment", _VerticalAlign.ToString());
				if(_VerticalAlign == VAlignment.Bottom)
				{
					writer.WriteAttributeString("Bottom", margin.Bottom.ToString());
					writer.WriteAttributeString("Height", size.Height.ToString());
				}
				else if(_VerticalAlign == VAlignment.Center)
				{
					writer.WriteAttributeString("Height", size.Height.ToString());
					return;
				}
				else
				{
					if(_Margin.Top != 0)
						writer.WriteAttributeString("Top", margin.Top.ToString());
					if(_Margin.Bottom != 0)
						writer.WriteAttributeString("Bottom", margin.Bottom.ToString());
				}
			}
		}

		/// <summary>
		/// Resets to Left/Top with empty margins and size, then reads whichever of the three forms
		/// WriteXml produced.
		/// </summary>
		public void ReadXml(UIReader reader)
		{
			string strAttribute;
			bool need_size_alloc = false;
			_Margin = Thickness.Empty;
			_Size = System.Drawing.Size.Empty;
			_HorizontalAlign = HAlignment.Left;
			_VerticalAlign = VAlignment.Top;

			if(!string.IsNullOrEmpty(strAttribute = reader.GetAttribute("Location")))
			{
				System.Drawing.Point p = (System.Drawing.Point)System.ComponentModel.TypeConverterEx.ToPoint(strAttribute);
				_Margin.Left = p.X;
				_Margin.Top = p.Y;			
				need_size_alloc = true;
			}
			if(!string.IsNullOrEmpty(strAttribute = reader.GetAttribute("Size")))
			{
				_Size = (System.Drawing.Size)System.ComponentModel.TypeConverterEx.ToSize(strAttribute);				
				need_size_alloc = true;
			}
			// Location or Size means the Left/Top form, so the remaining attributes are not read.
			if(need_size_alloc)
				return;
			if(!string.IsNullOrEmpty(strAttribute = reader.GetAttribute("Margin")))
			{
				_HorizontalAlign = HAlignment.Stretch;
				_VerticalAlign = VAlignment.Stretch;
				_Margin = new Thickness(strAttribute);
				return;
			}
			if(!string.IsNullOrEmpty(strAttribute = reader.GetAttribute("HAlignment")))
			{
				// Enum.Parse ignores case here and throws if the name matches no member.
				_HorizontalAlign = (HAlignment)Enum.Parse(typeof(HAlignment), strAttribute, true);
			}
			// With no HAlignment attribute the axis stays Left, which matches WriteXml omitting
			// HAlignment for Left.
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
			else // stretch
			{
				_Margin.Left = reader.AttributeToInt("Left");
				_Margin.Right = reader.AttributeToInt("Right");
			}
			if(!string.IsNullOrEmpty(strAttribute = reader.GetAttribute("VAlignment")))
			{
				_VerticalAlign = (VAlignment)Enum.Parse(typeof(VAlignment), strAttribute, true);
			}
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
				_Margin.Top = reader.AttributeToInt("Top");
				_Margin.Bottom = reader.AttributeToInt("Bottom");
			}
		}
		#endregion
	}
}
