using System;
using System.ComponentModel;
using System.Drawing;
using Renvaren.Drawing;
using System.Xml.Serialization;
using Renvaren.UIElements.Themes;

namespace Renvaren.UIElements
{
    /// <summary>Defines UI representation for checkbox control.</summary>
	public class UICheckBox : UIButton
    {
        /// <summary>
        /// Four state images indexed by CheckBoxType: checked, unchecked, disabled, indeterminate.
        /// This starts out as the theme's array and is shared until the first setter clones it.
        /// </summary>
        internal Bitmap[] m_bitmap;

		private bool m_ThreeState;
		private EventHandler eventCheckStateChanged;
		private EventHandler eventCheckedChanged;

		internal static Pen m_BoxPen;

		/// <summary>Constructs new instance of a UICheckBox control.</summary>
        public UICheckBox():this(null, null)  {
			m_privateLabelFlags |= LabelInternalFlags.IsTwoStateButton;
		}

		internal Alignment m_boxAlignment = Alignment.Left;

        internal UICheckBox(UIStyle style, string name):base (style, name) {

			m_privateLabelFlags |= LabelInternalFlags.AutoCheck | LabelInternalFlags.IsTwoStateButton;
			m_layoutRules = LayoutBehaviorRules.Moveable;
            m_bitmap = UIThemeManager.CurrentTheme.CheckBoxBitmaps.StateIcons;

		}

		internal override Renvaren.UIElements.ElementInternalFlags DefaultFlags() {
			return base.DefaultFlags() | ElementInternalFlags.AutoSizeMode;
		}
		
		protected override bool ShouldSerializeAutoCheck() {
			return (m_privateLabelFlags & LabelInternalFlags.AutoCheck) == 0;
		}


        /// <summary>
        /// This image is displayed when control is checked.
        /// </summary>
        public Bitmap CheckedBoxImage {
			get {
                // Loads the image from the theme on first use, but only while the array is still
                // the shared theme array. Once cloned, a null entry stays null.
                if(m_bitmap[0] == null && (m_privateLabelFlags & LabelInternalFlags.StateIconsCloned) == 0) {
                    UIThemeManager.CurrentTheme.LoadStateIconIfThemeSource(m_bitmap, this, CheckBoxType.Checked);
                }
                return m_bitmap[0];
			}
			set {
                SetBtnBitmap(CheckBoxType.Checked, value);
			}
		}


        /// <summary>
        /// Called by the designer serializer to check if this property's value needs serialization.
        /// </summary>
        protected virtual bool ShouldSerializeCheckedBoxImage() {
            return !UIThemeManager.CurrentTheme.StateIconsEqual(CheckedBoxImage, this, CheckBoxType.Checked);
        }


        /// <summary>
        /// Resets the component CheckedBoxImage property to the default value.
        /// </summary>
        public virtual void ResetCheckedBoxImage() {
            CheckedBoxImage = UIThemeManager.CurrentTheme.CheckBoxBitmaps.StateIcon(CheckBoxType.Checked);
        }

        /// <summary>
        /// This image is displayed when control is unchecked.
        /// </summary>
        public Bitmap UncheckedBoxImage {
			get {
                if(m_bitmap[1] == null && (m_privateLabelFlags & LabelInternalFlags.StateIconsCloned) == 0) {
                    UIThemeManager.CurrentTheme.LoadStateIconIfThemeSource(m_bitmap, this, CheckBoxType.Unchecked);
                }
                return m_bitmap[1];
			}
			set {
                SetBtnBitmap(CheckBoxType.Unchecked, value);
			}
		}


        /// <summary>
        /// Called by the designer serializer to check if this property's value needs serialization.
        /// </summary>
        protected virtual bool ShouldSerializeUncheckedBoxImage() {
            return !UIThemeManager.CurrentTheme.StateIconsEqual(UncheckedBoxImage, this, CheckBoxType.Unchecked);
        }


        /// <summary>
        /// Resets the component UncheckedBoxImage property to the default value.
        /// </summary>
        public virtual void ResetUncheckedBoxImage() {
            UncheckedBoxImage = UIThemeManager.CurrentTheme.CheckBoxBitmaps.StateIcon(CheckBoxType.Unchecked);
        }

        /// <summary>
        /// This image is displayed when control is checked and disabled.
        /// </summary>
        public Bitmap DisabledCheckBoxImage {
			get {
                if(m_bitmap[2] == null && (m_privateLabelFlags & LabelInternalFlags.StateIconsCloned) == 0) {
                    UIThemeManager.CurrentTheme.LoadStateIconIfThemeSource(m_bitmap, this, CheckBoxType.Disabled);
                }
                return m_bitmap[2];
			}
			set {
                SetBtnBitmap(CheckBoxType.Disabled, value);
			}
		}


        /// <summary>
        /// Called by the designer serializer to check if this property's value needs serialization.
        /// </summary>
        protected virtual bool ShouldSerializeDisabledCheckBoxImage() {
            return !UIThemeManager.CurrentTheme.StateIconsEqual(DisabledCheckBoxImage, this, CheckBoxType.Disabled);
        }


        /// <summary>
        /// Resets the component DisabledCheckBoxImage property to the default value.
        /// </summary>
        public virtual void ResetDisabledCheckBoxImage() {
            DisabledCheckBoxImage = UIThemeManager.CurrentTheme.CheckBoxBitmaps.StateIcon(CheckBoxType.Disabled);
        }

        /// <summary>
        /// This image is displayed when control is indeterminate.
        /// </summary>
        public Bitmap IndeterminatedCheckBoxImage {
			get {
                if(m_bitmap[3] == null && (m_privateLabelFlags & LabelInternalFlags.StateIconsCloned) == 0) {
                    UIThemeManager.CurrentTheme.LoadStateIconIfThemeSource(m_bitmap, this, CheckBoxType.Indeterminated);
                }
                return m_bitmap[3];
			}
			set {
                SetBtnBitmap(CheckBoxType.Indeterminated, value);
			}
		}


        /// <summary>
        /// Called by the designer serializer to check if this property's value needs serialization.
        /// </summary>
        protected virtual bool ShouldSerializeIndeterminatedCheckBoxImage() {
            return !UIThemeManager.CurrentTheme.StateIconsEqual(IndeterminatedCheckBoxImage, this, CheckBoxType.Indeterminated);
        }


        /// <summary>
        /// Resets the component IndeterminatedCheckBoxImage property to the default value.
        /// </summary>
        public virtual void ResetIndeterminatedCheckBoxImage() {
            IndeterminatedCheckBoxImage = UIThemeManager.CurrentTheme.CheckBoxBitmaps.StateIcon(CheckBoxType.Indeterminated);
        }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected internal override Size DefaultSize {
			get {
				return new Size(100, 20);
			}
		}

		protected override Size OnCalculateDesiredContentSize() {
			if(ElementContainer != null) {
				Size retVal = MeasureContentSize(null, new Size(int.MaxValue, int.MaxValue));
				Bitmap img = m_bitmap != null ? UncheckedBoxImage : null;
				// With no image, the code reserves a 15-pixel box scaled for DPI, the same size
				// OnPaint draws.
				Size imgRenderSize = img != null ? img.Size : new Size(Constants.DPIScaleX(15), Constants.DPIScaleX(15));

				// A box beside the text adds width plus spacing; a box above or below adds height
				// only. The result is then at least as large as the box itself.
				switch(m_boxAlignment) {
					case Alignment.Right:
					case Alignment.Left:
					case Alignment.Top | Alignment.Right:
					case Alignment.Top | Alignment.Left:
					case Alignment.Bottom | Alignment.Right:
					case Alignment.Bottom | Alignment.Left:
						retVal.Width += imgRenderSize.Width + TextImageSpacing;
						break;
					case Alignment.Top:
					case Alignment.Bottom: 
						retVal.Height += imgRenderSize.Height;
						break;
				}
				if(retVal.Width < imgRenderSize.Width)
					retVal.Width = imgRenderSize.Width;
				if(retVal.Height < imgRenderSize.Height)
					retVal.Height = imgRenderSize.Height;
				return retVal;
			}
			return Size.Empty;
		}


		///<summary>Gets/sets the alignment of the checkbox.</summary>
		[XmlAttribute]
		public Alignment CheckAlign {
			get {
				return m_boxAlignment;
			}
			set {
				if(m_boxAlignment != value) {
					m_boxAlignment = value;
					Invalidate();
				}
			}
		}

		protected virtual bool ShouldSerializeCheckAlign() {
			return m_boxAlignment != Alignment.Left;
		}

		/// <summary>
		/// Gets or sets a value indicating whether the control is checked.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool Checked {
			get {
				// Indeterminate also counts as checked, so Checked reads true in both states.
				if(((UIRectangle)this).HasFlags(ElementInternalFlags.Pressed) || HasFlags(LabelInternalFlags.Indeterminate)) 
					return true;
				return false;
			}
			set {
				if(Checked != value)	{
					CheckState = value ? CheckState.Checked : CheckState.Unchecked;
				}
			}
		}


		/// <summary>
		/// Gets or sets a value indicating whether control is checked or indeterminated.
		/// </summary>
		[XmlAttribute, DefaultValue(CheckState.Unchecked)]
		public CheckState CheckState {
			get {
				if((m_privateFlags & ElementInternalFlags.Pressed) == ElementInternalFlags.Pressed)
					return CheckState.Checked;
				else if((m_privateLabelFlags & LabelInternalFlags.Indeterminate) == LabelInternalFlags.Indeterminate)
					return CheckState.Indeterminate;
				else
					return CheckState.Unchecked;
			}
			set {
				bool bNotify = this.Checked;

				// Returns early when the state does not change. bNotify records the Checked value
				// before the change, so CheckedChanged fires only when Checked flips.
				if((m_privateFlags & ElementInternalFlags.Pressed) == ElementInternalFlags.Pressed) {
					if(value == CheckState.Checked) {
						return;
					}
					bNotify = true;
				}
				else if((m_privateLabelFlags & LabelInternalFlags.Indeterminate) == LabelInternalFlags.Indeterminate) {
					if(value == CheckState.Indeterminate)
						return;
				}
				else if(value == CheckState.Unchecked)	{
					return;
				}
				((UIElement)this).SetFlags(ElementInternalFlags.Pressed, false);
				this.SetFlags(LabelInternalFlags.Indeterminate, false);
				if(value == CheckState.Checked) {
					((UIElement)this).SetFlags(ElementInternalFlags.Pressed, true);
				}
				else if(value == CheckState.Indeterminate) {
					this.SetFlags(LabelInternalFlags.Indeterminate, true);
				}
				if(bNotify != this.Checked) {
					OnCheckedChanged(EventArgs.Empty);
				}
				OnCheckStateChanged(EventArgs.Empty);
				Invalidate();
			}
		}


		/// <summary>
		/// Gets or sets a value indicating whether control represents three-state behavior.
		/// </summary>
		[DefaultValue(false), XmlAttribute]
		public bool ThreeState {
			get {
				return m_ThreeState;
			}
			set {
				if(m_ThreeState != value) {
					m_ThreeState = value;
					// Turning off three-state turns an indeterminate state into Checked, so a
					// two-state box never keeps a third state.
					if(!value && CheckState == CheckState.Indeterminate)
						CheckState = CheckState.Checked;
				}
			}
		}

		/// <summary>
		/// Occurs when the value of the CheckState property changes.
		/// </summary>
		public event EventHandler CheckStateChanged {
			add {
				eventCheckStateChanged += value;
			}
			remove {
				eventCheckStateChanged -= value;
			}
		}

		/// <summary>
		/// Occurs when the value of the Checked property changes.
		/// </summary>
		public event EventHandler CheckedChanged {
			add {
				eventCheckedChanged += value;
			}
			remove {
				eventCheckedChanged -= value;
			}
		}

		/// <summary>
		/// Event is generated by OnCheckStateChanged.
		/// </summary>
		protected virtual void OnCheckStateChanged(EventArgs e) {
			if(eventCheckStateChanged != null)
				eventCheckStateChanged(this, e);
		}

		/// <summary>
		/// Event is generated by OnCheckedChanged.
		/// </summary>
		protected virtual void OnCheckedChanged(EventArgs e) {
			if(eventCheckedChanged != null) {
				eventCheckedChanged(this, e);
			}
		}

        // ---- Methods ----

        private Bitmap StateBitmap {
            get {
                CheckState cs = CheckState;
                if (cs == CheckState.Indeterminate) {
                    return IndeterminatedCheckBoxImage;
                } else if (Enabled) {
                    return cs == CheckState.Checked ? CheckedBoxImage : UncheckedBoxImage;
                } else {
                    // When disabled, only the checked state has its own image; unchecked reuses
                    // the enabled image.
                    return cs == CheckState.Checked ? DisabledCheckBoxImage : UncheckedBoxImage;
                }
            }
        }

		///<summary>Changes the state of the (two-state) checkbox.</summary>
		protected override bool PerformCheck() {
			if(!m_ThreeState) {
                // In two-state mode an indeterminate box reads as Checked, so toggling it sets
                // Unchecked.
                Checked = !Checked;
            } else {
				// The three-state cycle is Checked, then Indeterminate, then Unchecked, then back
				// to Checked.
				switch(CheckState) {
					case CheckState.Checked:
						CheckState = CheckState.Indeterminate; break;
					case CheckState.Indeterminate:
						CheckState = CheckState.Unchecked; break;
					case CheckState.Unchecked:
						CheckState = CheckState.Checked; break;
				}
			}
			return this.IsPressed;
		}

		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect) {
			Rectangle rcContent = rect;
			Bitmap img = m_bitmap != null ? StateBitmap : null;
			Size sz = Size.Empty;
			if(img != null) {
				sz = img.Size;
			} else {
				sz.Width = sz.Height = Constants.DPIScaleX(15);
			}
			Point pos = AlignmentToLocation(m_boxAlignment, rect, sz, ref rcContent);
			if(img != null) {
				ImageBrushProperties.DrawImage(e, img, pos);
			} else {
				DrawCheckBox(e.Graphics, pos, sz, CheckState, Enabled);
			}
			OnDrawImageAndText(e, rcContent, DisplayText, ImageToDraw);
		}

		/// <summary>
		/// Draws a CheckBox within defined size.
		/// </summary>
		public static void DrawCheckBox(Graphics g, Point pos, Size sz, CheckState state, bool bEnabled) {

			// One shared pen is used for all checkboxes; its Width is changed on each draw and is
			// not safe across threads.
			if(m_BoxPen == null)
				m_BoxPen = new Pen(Color.Black);

			if(state == CheckState.Checked) {
				m_BoxPen.Width = 1;

				// Scales strokes to DPI: at 192 DPI the scale is 2, so the check mark is
				// (int)(3.5*2)=7 one-pixel lines stacked downward.
				float margin = g.DpiY / 96.0f;

				for(int i = 0; i < (int)(3.5 * margin); i++) {

					g.DrawLine(m_BoxPen,
						pos.X + (int)(sz.Width / 5.0),  pos.Y + (int)(sz.Height / 2.7272 + i),
						pos.X + (int)(sz.Width  / 2.5), pos.Y + (int)(sz.Height / 1.764 + i));

					g.DrawLine(m_BoxPen,
						pos.X + (int)(sz.Width / 2.307), pos.Y + (int)(sz.Height / 1.764 + i),
						pos.X + (int)(sz.Width / 1.3043), pos.Y + (int)(sz.Height / 4.285 + i));
				}
			}
			else if(state == CheckState.Indeterminate) {
				float widthMargin = g.DpiY / 96.0f;
				m_BoxPen.Width = widthMargin;
				int shift = 0;
				g.DrawLine(m_BoxPen,
					pos.X + (int)(sz.Width / 5.0), pos.Y + (int)(sz.Height / 2.7272 + shift),
					pos.X + (int)(sz.Width / 2.5), pos.Y + (int)(sz.Height / 1.764 + shift));
				g.DrawLine(m_BoxPen,
					pos.X + (int)(sz.Width / 2.307), pos.Y + (int)(sz.Height / 1.764 + shift),
					pos.X + (int)(sz.Width / 1.3043), pos.Y + (int)(sz.Height / 4.285 + shift));

				// The indeterminate mark draws only the top and bottom edges of the thick check
				// and joins them at the ends, making an outlined check.
				shift = (int)(3.5 * widthMargin) - 1;

				g.DrawLine(m_BoxPen,
					pos.X + (int)(sz.Width / 5.0), pos.Y + (int)(sz.Height / 2.7272 + shift),
					pos.X + (int)(sz.Width / 2.5), pos.Y + (int)(sz.Height / 1.764 + shift));
				g.DrawLine(m_BoxPen,
					pos.X + (int)(sz.Width / 2.307), pos.Y + (int)(sz.Height / 1.764 + shift),
					pos.X + (int)(sz.Width / 1.3043), pos.Y + (int)(sz.Height / 4.285 + shift));

				int ck = (int)widthMargin - 1;
				g.DrawLine(m_BoxPen,
					pos.X + (int)(sz.Width / 5.0), pos.Y + (int)(sz.Height / 2.7272 + ck),
					pos.X + (int)(sz.Width / 5.0), pos.Y + (int)(sz.Height / 2.7272 + shift + ck));
				g.DrawLine(m_BoxPen,
					pos.X + (int)(sz.Width / 1.3043), pos.Y + (int)(sz.Height / 5.0 + ck),
					pos.X + (int)(sz.Width / 1.3043), pos.Y + (int)(sz.Height / 5.0 + shift + ck));
			}

			// The outline width comes from DpiX while the mark width comes from DpiY. The size
			// shrinks by the pen width so the right and bottom edges stay inside sz.
			m_BoxPen.Width = g.DpiX / 96.0f;
			int m = (int)(m_BoxPen.Width - 1);
			g.DrawRectangle(m_BoxPen, pos.X, pos.Y + m, sz.Width - m - (int)m_BoxPen.Width, sz.Height - m - (int)m_BoxPen.Width);
		}

        /// <summary>
        /// Copy on write: clones the theme's array before the first change, so editing one checkbox
        /// does not change the images of every other checkbox. If cloning returns null, a plain
        /// copy of the current array is used instead.
        /// </summary>
        private void SetBtnBitmap(CheckBoxType type, Bitmap bmp) {
            if(m_bitmap[(int)type] != bmp) {
                if((m_privateLabelFlags & LabelInternalFlags.StateIconsCloned) == 0) {
                    Bitmap[] cloned = UIThemeManager.CurrentTheme.CloneStateIcons(this);
                    m_bitmap = cloned != null ? cloned : (Bitmap[])m_bitmap.Clone();
                    m_privateLabelFlags |= LabelInternalFlags.StateIconsCloned;
                }
                m_bitmap[(int)type] = bmp;
                Invalidate();
            }
        }

		internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style) {
			style.DefaultColors.DefaultCheckBoxAppearance(p);
			TextAlignment = Alignment.Left;
			Padding = new Thickness(2);
		}

	}
}
