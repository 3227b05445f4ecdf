using System;
using System.Xml.Serialization;
using System.Drawing;
using System.ComponentModel;
using Renvaren.Drawing;
using Renvaren.UIElements.Themes;
using System.Drawing.Design;

namespace Renvaren.UIElements
{
    /// <summary>
    /// Represents a checkbox.
    /// </summary>
	#region UICheckBox
    public class UICheckBox : UIButton
	{
		#region fields
		/// <summary>
		/// The four state images are indexed by CheckBoxType: Checked, Unchecked, Disabled,
		/// Indeterminated. At first this is the theme's array. SetBtnBitmap swaps it for a clone
		/// before writing, so the theme's icons are never modified.
		/// </summary>
		internal Bitmap[]			m_bitmap;
		/// <summary>
		/// A single pen is shared by all checkboxes, and DrawCheckBox changes its width on every
		/// call.
		/// </summary>
		internal static Pen			m_BoxPen;

        private bool m_ThreeState = false;
        /// <summary>
        /// Occurs when the value of the Checked property changes.
        /// </summary>
		public event EventHandler CheckedChanged;
        /// <summary>
        /// Occurs when the value of the check state changes.
        /// </summary>
        public event EventHandler CheckStateChanged;
		#endregion

		#region constructors
		///<summary>
		///Initializes a new instance of the <see cref="UICheckBox"/> class.
		///</summary>
        public UICheckBox() : this(null, null)
		{
			m_privateLabelFlags |= LabelInternalFlags.IsTwoStateButton;
		}

		/// <summary>
		/// Check box alignment within element display rectangle.
		/// </summary>
		internal Alignment	m_boxAlignment = Alignment.MiddleCenter;
        ///<summary>
        ///Internaly used constructor with specified style and name of elemet.
        ///</summary>
        ///<param name="style">Specifies UIStyle of element. Cannot be null.</param>
        ///<param name="name">Specifies name of element. Can be null</param>
		internal UICheckBox(Themes.UIStyle style, string name) : base(style, name)
		{
			m_privateLabelFlags |= LabelInternalFlags.AutoCheck | LabelInternalFlags.IsTwoStateButton;

			m_layoutRules = LayoutBehaviorRules.Moveable;
			m_bitmap = UIThemeManager.CurrentTheme.CheckBoxBitmaps.StateIcons;
		}

		#endregion

		#region overriden UIElement methods
		internal override Renvaren.UIElements.ElementInternalFlags DefaultFlags() 
		{
			return base.DefaultFlags() | ElementInternalFlags.AutoSizeMode;
		}

		#endregion

		#region overriden UIButton methods
		/// <summary>
		/// Gets a value specifying whether to serialize the AutoCheck property.
		/// </summary>
		protected override bool ShouldSerializeAutoCheck()
		{
			// The AutoCheck property is serialized only when AutoCheck is cleared, because the
			// constructor sets it by default.
			return (m_privateLabelFlags & LabelInternalFlags.AutoCheck) == 0;
		}
		#endregion
        #region properties
        /// <summary>
        /// Gets or sets the image that is displayed when the checkbox is checked.
        /// </summary>
        public Bitmap	CheckedBoxImage
		{
			get
			{
				// A missing image is loaded lazily from the theme, but only while the array is
				// still the theme's. After cloning, null stays null.
				if(m_bitmap[0] == null && (m_privateLabelFlags & LabelInternalFlags.StateIconsCloned) == 0)
				{
					UIThemeManager.CurrentTheme.LoadStateIconIfThemeSource(m_bitmap, this, CheckBoxType.Checked);
				}
				return this.m_bitmap[0];
			}
			set{SetBtnBitmap(CheckBoxType.Checked, value);}
		}

		/// <summary>
		/// Gets a value specifying whether to serialize the CheckedBoxImage property.
		/// </summary>
		protected virtual bool ShouldSerializeCheckedBoxImage()
		{
			return !UIThemeManager.CurrentTheme.StateIconsEqual(CheckedBoxImage, this, CheckBoxType.Checked);	
		}

		/// <summary>
		/// Resets the value of the CheckedBoxImage property.
		/// </summary>
		public virtual void ResetCheckedBoxImage()
		{
			CheckedBoxImage = UIThemeManager.CurrentTheme.CheckBoxBitmaps.StateIcon(CheckBoxType.Checked);
		}


		/// <summary>
		/// Gets or sets the image that is displayed when the checkbox is not checked.
		/// </summary>
		public Bitmap	UncheckedBoxImage
		{
			get
			{
				if(m_bitmap[1] == null && (m_privateLabelFlags & LabelInternalFlags.StateIconsCloned) == 0)
				{
					UIThemeManager.CurrentTheme.LoadStateIconIfThemeSource(m_bitmap, this, CheckBoxType.Unchecked);
				}
				return this.m_bitmap[1];
			}
			set{SetBtnBitmap(CheckBoxType.Unchecked, value);}
		}

		/// <summary>
		/// Gets a value specifying whether to serialize the UncheckedBoxImage property.
		/// </summary>
		protected virtual bool ShouldSerializeUncheckedBoxImage()
		{
			return !UIThemeManager.CurrentTheme.StateIconsEqual(UncheckedBoxImage, this, CheckBoxType.Unchecked);	
		}

		/// <summary>
		/// Resets the value of the UncheckedBoxImage property.
		/// </summary>
		public virtual void ResetUncheckedBoxImage()
		{
			UncheckedBoxImage = UIThemeManager.CurrentTheme.CheckBoxBitmaps.StateIcon(CheckBoxType.Unchecked);
		}


		/// <summary>
		/// Gets or sets the image that is displayed when the checkbox is disabled and checked.
		/// </summary>
		public Bitmap	DisabledCheckBoxImage
		{
			get
			{
				if(m_bitmap[2] == null && (m_privateLabelFlags & LabelInternalFlags.StateIconsCloned) == 0)
				{
					UIThemeManager.CurrentTheme.LoadStateIconIfThemeSource(m_bitmap, this, CheckBoxType.Disabled);
				}
				return this.m_bitmap[2];
			}
			set{SetBtnBitmap(CheckBoxType.Disabled, value);}
		}

		/// <summary>
		/// Gets a value specifying whether to serialize the DisabledCheckBoxImage property.
		/// </summary>
		protected virtual bool ShouldSerializeDisabledCheckBoxImage()
		{
			return !UIThemeManager.CurrentTheme.StateIconsEqual(DisabledCheckBoxImage, this, CheckBoxType.Disabled);	
		}

		/// <summary>
		/// Resets the value of the DisabledCheckBoxImage property.
		/// </summary>
		public virtual void ResetDisabledCheckBoxImage()
		{
			DisabledCheckBoxImage = UIThemeManager.CurrentTheme.CheckBoxBitmaps.StateIcon(CheckBoxType.Disabled);
		}


		/// <summary>
		/// Gets or sets the image that is displayed when the checkbox is indeterminated.
		/// </summary>
		public Bitmap	IndeterminatedCheckBoxImage
		{
			get
			{
				if(m_bitmap[3] == null && (m_privateLabelFlags & LabelInternalFlags.StateIconsCloned) == 0)
				{
					UIThemeManager.CurrentTheme.LoadStateIconIfThemeSource(m_bitmap, this, CheckBoxType.Indeterminated);
				}
				return this.m_bitmap[3];
			}
			set{SetBtnBitmap(CheckBoxType.Indeterminated, value);}
		}

		/// <summary>
		/// Gets a value specifying whether to serialize the IndeterminatedCheckBoxImage property.
		/// </summary>
		protected virtual bool ShouldSerializeIndeterminatedCheckBoxImage()
		{
			return !UIThemeManager.CurrentTheme.StateIconsEqual(IndeterminatedCheckBoxImage, this, CheckBoxType.Indeterminated);	
		}

		/// <summary>
		/// Resets the value of the IndeterminatedCheckBoxImage property.
		/// </summary>
		public virtual void ResetIndeterminatedCheckBoxImage()
		{
			IndeterminatedCheckBoxImage = UIThemeManager.CurrentTheme.CheckBoxBitmaps.StateIcon(CheckBoxType.Indeterminated);
		}
        #endregion
		#region Implementation of IAutoSizeableElement
		/// <summary>
		/// Gets the default size of a checkbox.
		/// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected internal override Size DefaultSize
		{
			get
			{
                return new Size(100, 20);
			}
		}

		/// <summary>
		/// Calculates minimum size depending on text string, font and image
		/// Size of element should be greater when don't fit the text and image.
		/// Return Size.Empty when needs free space.
		/// </summary>
		/// <returns>Minimum desired size of element.</returns>
		protected override Size OnCalculateDesiredContentSize()
		{
			Size sz = this.MeasureContentSize(null, new Size(Int32.MaxValue, Int32.MaxValue));
			// Without any images, the box is a drawn square of 15 logical pixels scaled for DPI.
			// Left and center alignments add the box width plus spacing beside the text. Stretch
			// alignments add the box height below or above. The result is never smaller than the
			// box itself.
			Bitmap b = m_bitmap != null ? UncheckedBoxImage : null;
			Size box = b != null ? b.Size : new Size(Constants.DPIScaleX(15), Constants.DPIScaleX(15));
			switch(m_boxAlignment)
			{
				case Alignment.MiddleLeft:
				case Alignment.MiddleCenter:
				case Alignment.TopLeft:
				case Alignment.TopCenter:
				case Alignment.BottomLeft:
				case Alignment.BottomCenter:
					sz.Width += box.Width + this.TextImageSpacing;
					break;
				case Alignment.TopStretch:
				case Alignment.BottomStretch:
					sz.Height += box.Height;
					break;
			}
			if(sz.Width < box.Width) sz.Width = box.Width;
			if(sz.Height < box.Height) sz.Height = box.Height;
			return sz;
		}
		#endregion
		#region Properties
		/// <summary>
		/// Gets or sets the checkbox alignment.
		/// Possible values are TopLeft, TopCenter, BottomLeft, BottomCenter, MiddleLeft, MiddleCenter, TopStretch, BottomStretch (MiddleCenter is default).
		/// </summary>
        [XmlAttribute]
		public Alignment CheckAlign
		{
			get{return m_boxAlignment;}
			set
            {
                if (m_boxAlignment != value)
                {
                    m_boxAlignment = value;
                    Invalidate();
                }
            }
		}

        /// <summary>
        /// Gets a value specifying whether to serialize the CheckAlign property.
        /// </summary>
        protected virtual bool ShouldSerializeCheckAlign()
        {
            return m_boxAlignment != Alignment.MiddleCenter;
        }


		/// <summary>
		/// Gets or sets a value indicating whether the checkbox is checked.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool Checked
		{
			get
			{
				// An indeterminate checkbox also reports Checked as true.
				if(HasFlags(ElementInternalFlags.Pressed) || HasFlags(LabelInternalFlags.Indeterminate))
					return true;
				return false;
			}
			set
			{
				// Setting Checked to false on an indeterminate box moves it to Unchecked. Setting
				// it to true does nothing, because Checked already reads true.
				if(Checked != value)
					CheckState = value ? CheckState.Checked : CheckState.Unchecked;
			}
		}

		/// <summary>
		/// Gets or sets the checkbox state.
		/// </summary>
		[XmlAttribute]
		[DefaultValue(CheckState.Unchecked)]
        public CheckState CheckState
		{
			get
			{
				if ((m_privateFlags & ElementInternalFlags.Pressed) == ElementInternalFlags.Pressed)
					return CheckState.Checked;
				else if((m_privateLabelFlags & LabelInternalFlags.Indeterminate) == LabelInternalFlags.Indeterminate)
					return CheckState.Indeterminate;
				else
					return CheckState.Unchecked;
			}
			set
			{
                // The early returns skip the events when the state does not change. The changed
                // variable records the Checked value before the call. CheckedChanged
                // fires only when Checked flips, so a move between Checked and
                // Indeterminate raises CheckStateChanged alone.
                bool changed = this.Checked;
				if ((m_privateFlags & ElementInternalFlags.Pressed) == ElementInternalFlags.Pressed)
				{
					if (value == CheckState.Checked)
						return;
                    changed = true;
				}
				else if ((m_privateLabelFlags & LabelInternalFlags.Indeterminate) == LabelInternalFlags.Indeterminate)
				{
					if (value == CheckState.Indeterminate)
						return;
				}
				else
				{
					if (value == CheckState.Unchecked)
						return;
				}
				// Both flags are cleared first, so at most one state flag is ever set.
				this.ResetFlags(ElementInternalFlags.Pressed);
				this.ResetFlags(LabelInternalFlags.Indeterminate);

				if (value == CheckState.Checked)
					this.SetFlags(ElementInternalFlags.Pressed);
				else if(value == CheckState.Indeterminate)
					this.SetFlags(LabelInternalFlags.Indeterminate);

                if (changed != this.Checked)
    				this.OnCheckedChanged(EventArgs.Empty);
				this.OnCheckStateChanged(EventArgs.Empty);
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the control can have three check states.  
		/// </summary>
		[XmlAttribute]
		[DefaultValue(false)]
		public bool ThreeState
		{
			get{return m_ThreeState;}
			set
			{
				if (m_ThreeState != value)
				{
					m_ThreeState = value;
					// Turning off ThreeState moves an indeterminate box to Checked, so Checked
					// still reads true.
					if (!value && CheckState == CheckState.Indeterminate)
						CheckState = CheckState.Checked;
				}
			}
		}
		/// <summary>
		/// Raises the CheckStateChanged event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected virtual void OnCheckStateChanged(EventArgs e)
		{
			if (CheckStateChanged != null)
				CheckStateChanged(this, e);
		}
		/// <summary>
		/// Raises the CheckedChanged event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected virtual void OnCheckedChanged(EventArgs e)
		{
			if (CheckedChanged != null)
				CheckedChanged(this, e);
		}

		private Bitmap StateBitmap
		{
			get
			{
				CheckState check = CheckState;
				// The indeterminate image is used whether the box is enabled or not. A disabled
				// unchecked box reuses the unchecked image.
				if(check == CheckState.Indeterminate)
					return IndeterminatedCheckBoxImage;
				if(this.Enabled)
				{
					if (check == CheckState.Checked)
						return CheckedBoxImage;
					return UncheckedBoxImage;
				}
				else
				{
					if (check == CheckState.Checked)
						return DisabledCheckBoxImage;
					return UncheckedBoxImage;
				}
			}
		}

		///<summary>
		///Perform check of click to button.
		///</summary>
		protected override bool PerformCheck()
		{
			if(!this.m_ThreeState)
				this.Checked = !this.Checked;
			else
			{
				// With three states, a click cycles Unchecked to Checked to Indeterminate and back
				// to Unchecked.
				switch(CheckState)
				{
					case CheckState.Indeterminate:
						CheckState = CheckState.Unchecked;
						break;
					case CheckState.Unchecked:
						CheckState = CheckState.Checked;
						break;
					case CheckState.Checked:
						CheckState = CheckState.Indeterminate;
						break;
				}
			}
			return this.IsPressed;
		}
		#endregion

		#region on paint element
		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			Rectangle textRect = rect;
			
			Bitmap box = m_bitmap != null ? this.StateBitmap : null;
			Size boxSize = Size.Empty;
			if(box != null)
				boxSize = box.Size;
			else
				boxSize.Width = boxSize.Height = Constants.DPIScaleX(15);

			Point pos = AlignmentToLocation(m_boxAlignment, rect, boxSize, ref textRect);
			if(box != null)
				ImageBrushProperties.DrawImage(e, box, pos);
			else
				DrawCheckBox(e.Graphics, pos, boxSize, CheckState, Enabled);

			OnDrawImageAndText(e, textRect, DisplayText, this.ImageToDraw);
		}
		public static void  DrawCheckBox(Graphics g,Point pos, Size sz, CheckState state, bool bEnabled)
		{
			if (m_BoxPen == null) 
				m_BoxPen = new Pen(Color.Black);
			
			if (state == CheckState.Checked)
			{
				m_BoxPen.Width = 1;
				// The check mark is two line segments drawn from proportions of the box size and
				// repeated downward about 3.5 pixels per 96 DPI to make it thick. For example, at
				// 192 DPI the ratio is 2 and the loop draws 7 rows.
				float ratio = g.DpiY / 96f;

				for(int i = 0; i < (int)(3.5 * ratio); i++)
				{///hack, optimazied coordinates for 15x15 bitmap
					g.DrawLine(m_BoxPen,
						pos.X + (int)(sz.Width / 5d),
						pos.Y + (int)(sz.Height / 2.7272) + i,
						pos.X + (int)(sz.Width / 2.5),
						pos.Y + (int)(sz.Height / 1.764) + i
						);
					g.DrawLine(m_BoxPen,
						pos.X + (int)(sz.Width / 2.307),
						pos.Y + (int)(sz.Height / 1.764) + i,
						pos.X + (int)(sz.Width / 1.3043),
						pos.Y + (int)(sz.Height / 4.285) + i
						);
				}
			}
			else if (state == CheckState.Indeterminate)
			{
				// The indeterminate mark draws only the outline of the check: the top and bottom
				// edges are offset by 3.5*ratio - 1, and two vertical lines close the ends.
				float ratio = g.DpiY / 96f;
				m_BoxPen.Width = ratio;

				int offset = 0;
				g.DrawLine(m_BoxPen,
					pos.X + (int)(sz.Width / 5d),
					pos.Y + (int)(sz.Height / 2.7272) + offset,
					pos.X + (int)(sz.Width / 2.5),
					pos.Y + (int)(sz.Height / 1.764) + offset
					);
				g.DrawLine(m_BoxPen,
					pos.X + (int)(sz.Width / 2.307),
					pos.Y + (int)(sz.Height / 1.764) + offset,
					pos.X + (int)(sz.Width / 1.3043),
					pos.Y + (int)(sz.Height / 4.285) + offset
					);

				offset = (int)(3.5 * ratio) - 1;
				g.DrawLine(m_BoxPen,
					pos.X + (int)(sz.Width / 5d),
					pos.Y + (int)(sz.Height / 2.7272) + offset,
					pos.X + (int)(sz.Width / 2.5),
					pos.Y + (int)(sz.Height / 1.764) + offset
					);
				g.DrawLine(m_BoxPen,
					pos.X + (int)(sz.Width / 2.307),
					pos.Y + (int)(sz.Height / 1.764) + offset,
					pos.X + (int)(sz.Width / 1.3043),
					pos.Y + (int)(sz.Height / 4.285) + offset
					);

				int edge = (int)(ratio) - 1;
				g.DrawLine(m_BoxPen,
					pos.X + (int)(sz.Width / 5d),
					pos.Y + (int)(sz.Height / 2.7272 + edge),
					pos.X + (int)(sz.Width / 5d),
					pos.Y + (int)(sz.Height / 2.7272 + offset + edge)
					);
				g.DrawLine(m_BoxPen,
					pos.X + (int)(sz.Width / 1.3043),
					pos.Y + (int)(sz.Height / 5d + edge),
					pos.X + (int)(sz.Width / 1.3043),
					pos.Y + (int)(sz.Height / 5d + offset + edge)
					);

			}
			// The frame pen is scaled by DPI. Subtracting the pen width keeps a wide frame inside
			// the box's area.
			m_BoxPen.Width = g.DpiX / 96.0f;
			int penoffset = (int)(m_BoxPen.Width - 1f);
			g.DrawRectangle(m_BoxPen,pos.X, pos.Y + penoffset,
				sz.Width - penoffset - (int)m_BoxPen.Width, sz.Height - penoffset - (int)(m_BoxPen.Width));
		}
		#endregion

		#region methods
		private void SetBtnBitmap(CheckBoxType type, Bitmap bmp)
		{
			// Any change makes the control clone the theme's icon array on the first write and set
			// StateIconsCloned. If the clone returns null, the flag is not set and the write goes
			// to that null array.
			if(m_bitmap[(int)type] != bmp)
			{
				if((m_privateLabelFlags & LabelInternalFlags.StateIconsCloned) == 0)
				{
					if((this.m_bitmap = UIThemeManager.CurrentTheme.CloneStateIcons(this)) != null)
						m_privateLabelFlags |= LabelInternalFlags.StateIconsCloned;
				}
				this.m_bitmap[(int)type] = bmp;
                this.Invalidate();
			}
		}
		#endregion

        internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
        {
            style.DefaultColors.DefaultCheckBoxAppearance(p);

			this.TextAlignment = Alignment.MiddleCenter;

			// padding
			Padding = new Thickness(2);
        }
    }
	#endregion
    /// <summary>
    /// Contains information used to inform UISpin event listeners.
    /// </summary>
	#region UISpinChangedEventArgs
    public class UISpinChangedEventArgs : EventArgs
	{
		private int m_increaseRate;

        /// <summary>
        /// Initializes a new instance of the UISpinChangedEventArgs class.
        /// </summary>
        /// <param name="increaseRate">The initial increase rate.</param>
		public UISpinChangedEventArgs(int increaseRate)
		{
			m_increaseRate = increaseRate;
		}

        /// <summary>
        /// Gets the increase rate.
        /// </summary>
		public int IncreaseRate
		{
			get{ return m_increaseRate; }
		}
	}

	#endregion
}
