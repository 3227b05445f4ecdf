using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Drawing;
using Renvaren.Drawing;
using Renvaren.UIElements.Drawing;
using Renvaren.UIElements.Internals;
using Renvaren.UIElements.Themes;


namespace Renvaren.UIElements
{

	/// <summary>
	/// Represents a radio button.
	/// </summary>
	public class UIRadioButton : UIButton
	{
		/// <summary>
		/// Initializes a new instance of the the UIRadioButton class.
		/// </summary>
		public UIRadioButton()
			: this((Renvaren.UIElements.Themes.UIStyle)null, null)
		{
			// Both constructors set the two-state flag; only the internal one also sets AutoCheck.
			this.m_privateLabelFlags |= LabelInternalFlags.IsTwoStateButton;
		}

		/// <summary>
		/// Initializes a new instance of the the UIRadioButton class.
		/// </summary>
		/// <param name="style">The style to use</param>
		/// <param name="name">The name this control otherwise is unnamed</param>
		internal UIRadioButton(UIStyle style, string name)
			: base(style, name)
		{
			this.m_privateLabelFlags |= LabelInternalFlags.AutoCheck | LabelInternalFlags.IsTwoStateButton;
			m_layoutRules = LayoutBehaviorRules.Moveable;
			// The array is shared with the current theme until a setter clones it (see
			// SetBtnBitmap).
			m_bitmap = UIThemeManager.CurrentTheme.RadioButtonBitmaps.StateIcons;
		}

		internal override ElementInternalFlags DefaultFlags()
		{
			return base.DefaultFlags() | ElementInternalFlags.AutoSizeMode;
		}

		#region class properties
		Alignment m_boxAlignment = Alignment.MiddleLeft;


		internal Bitmap[] m_bitmap;
		string m_Group = "";

		/// <summary>
		/// Indicates whether AutoCheck should be serialized.
		/// </summary>
		protected override bool ShouldSerializeAutoCheck()
		{
			// AutoCheck is on by default, so it is serialized only when it has been turned off.
			return (this.m_privateLabelFlags & LabelInternalFlags.AutoCheck) == 0;
		}



		/// <summary>
		/// This property is used in serialization.
		/// 
		/// Gets or sets the image for the checked state.
		/// </summary>
		public Bitmap CheckedButtonImage
		{
			get
			{
				// An empty slot in the shared theme array is loaded on first read; once the icons
				// are cloned, null is returned as set.
				if (m_bitmap[(int)CheckBoxType.Checked] == null 
					&& (m_privateLabelFlags & LabelInternalFlags.StateIconsCloned) == 0)
				{
					UIThemeManager.CurrentTheme.LoadStateIconIfThemeSource(m_bitmap, this, CheckBoxType.Checked);
				}

				return m_bitmap[(int)CheckBoxType.Checked];
			}
			set
			{
				SetBtnBitmap(CheckBoxType.Checked, value);
			}
		}

		/// <summary>
		/// Indicates whether CheckedButtonImage should be serialized. 
		/// </summary>
		/// <returns>true if CheckedButtonImage should be serialized to the code.</returns>
		protected virtual bool ShouldSerializeCheckedButtonImage()
		{
			return !UIThemeManager.CurrentTheme.StateIconsEqual(this.CheckedButtonImage, this, CheckBoxType.Checked);
		}

		/// <summary>
		/// Reset CheckedButtonImage to default value.
		/// </summary>
		public void ResetCheckedButtonImage()
		{
            CheckedButtonImage = UIThemeManager.CurrentTheme.RadioButtonBitmaps.StateIcon(CheckBoxType.Checked);
		}

		/// <summary>
		/// This property is used in serialization.
		/// 
		/// Gets or sets the image for the unchecked state.
		/// </summary>
		public Bitmap UncheckedButtonImage
		{
			get
			{
				if (m_bitmap[(int)CheckBoxType.Unchecked] == null
					&& (m_privateLabelFlags & LabelInternalFlags.StateIconsCloned) == 0)
				{
					UIThemeManager.CurrentTheme.LoadStateIconIfThemeSource(m_bitmap, this, CheckBoxType.Unchecked);
				}
				return m_bitmap[(int)CheckBoxType.Unchecked];
			}
			set
			{
				SetBtnBitmap(CheckBoxType.Unchecked, value);
			}
		}

		/// <summary>
		/// Indicates whether UncheckedButtonImage should be serialized. 
		/// </summary>
		/// <returns>true if UncheckedButtonImage should be serialized to the code.</returns>
		protected virtual bool ShouldSerializeUncheckedButtonImage()
		{
            return !UIThemeManager.CurrentTheme.StateIconsEqual(UncheckedButtonImage, this, CheckBoxType.Unchecked);
		}

		/// <summary>
		/// Reset UncheckedButtonImage to default value.
		/// </summary>
		public void ResetUncheckedButtonImage()
		{
            UncheckedButtonImage = UIThemeManager.CurrentTheme.RadioButtonBitmaps.StateIcon(CheckBoxType.Unchecked);
		}


		/// <summary>
		/// This property is used in serialization.
		/// 
		/// Gets or sets the image for the disabled state.
		/// </summary>
		public Bitmap DisabledButtonImage
		{
			get
			{
				if (m_bitmap[(int)CheckBoxType.Disabled] == null
					&& (m_privateLabelFlags & LabelInternalFlags.StateIconsCloned) == 0)
				{
					UIThemeManager.CurrentTheme.LoadStateIconIfThemeSource(m_bitmap, this, CheckBoxType.Disabled);
				}
				return m_bitmap[(int)CheckBoxType.Disabled];
			}
			set
			{
				SetBtnBitmap(CheckBoxType.Disabled, value);
			}
		}

		/// <summary>
		/// Indicates whether DisabledButtonImage should be serialized. 
		/// </summary>
		/// <returns>true if DisabledButtonImage should be serialized to the code.</returns>
		protected virtual bool ShouldSerializeDisabledButtonImage()
		{
            return !UIThemeManager.CurrentTheme.StateIconsEqual(DisabledButtonImage, this, CheckBoxType.Disabled);
		}

		/// <summary>
		/// Reset DisabledButtonImage to default value.
		/// </summary>
		public void ResetDisabledButtonImage()
		{
            DisabledButtonImage = UIThemeManager.CurrentTheme.RadioButtonBitmaps.StateIcon(CheckBoxType.Disabled);
		}

	
		/// <summary>
		/// Gets the default size of RadioButton.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected internal override System.Drawing.Size DefaultSize
		{
			get { return new Size(100,20); }
		}

		/// <summary>
		/// Text size plus the box: side alignments add width and spacing, center alignments add
		/// height. The box is 15 DPI-scaled pixels when no image is available. The result is never
		/// smaller than the box.
		/// </summary>
		protected override Size OnCalculateDesiredContentSize()
        {
        	Size ret = MeasureContentSize(null, new Size(int.MaxValue,int.MaxValue));

			Bitmap bmp = m_bitmap == null ? null : this.UncheckedButtonImage;
			Size size = bmp == null ? new Size(Constants.DPIScaleX(15),Constants.DPIScaleX(15)) : bmp.Size;

        	switch (m_boxAlignment)
			{
				case Alignment.MiddleRight:
				case Alignment.MiddleLeft:
				case Alignment.TopRight:
				case Alignment.TopLeft:
				case Alignment.BottomRight:
				case Alignment.BottomLeft:
					ret.Width += size.Width + this.TextImageSpacing;
					break;
				case Alignment.TopCenter:
				case Alignment.BottomCenter:
					ret.Height += size.Height;
					break;
			}
			if(ret.Width<size.Width)
				ret.Width = size.Width;
			if(ret.Height<size.Height)
				ret.Height = size.Height;
			return ret;
        }

		/// <summary>
		/// Gets or sets the group for a radio button.
		/// </summary>
		[DefaultValue("")]
		[XmlAttribute()]
        public string Group
		{
			get { return m_Group; }
			// Changing the group does not recheck siblings; it only applies on the next check.
			set
			{
				m_Group = value;
				Invalidate();
			}
		}


		/// <summary>
		/// Gets or sets the alignment of the radio button box.
		/// </summary>
		[XmlAttribute()]
        [DefaultValue(Alignment.MiddleLeft)]
		public Alignment CheckAlign
		{
			get { return m_boxAlignment; }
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
		/// Indicates whether CheckAlign should be serialized. 
		/// </summary>
		/// <returns>true if CheckAlign should be serialized to the code.</returns>
		protected virtual bool ShouldSerializeCheckAlign()
		{
			return m_boxAlignment != Alignment.MiddleLeft;
		}

		/// <summary>
		/// Gets or sets a value indicating whether the radio button is checked.
		/// </summary>
		[DefaultValue(false)]
		[XmlAttribute()]
        public bool Checked
		{
			set
			{
				// Siblings in the same group are unchecked before this one is set, so each group
				// keeps at most one checked button.
				if(value)
					GroupCheck();
				if (value)
				{
					// SetFlags and ResetFlags report no change as false; then no event is raised
					// and no repaint happens.
					if(!SetFlags(ElementInternalFlags.Pressed))
						return;
				}
				else if(!ResetFlags(ElementInternalFlags.Pressed))
					return;
				OnCheckedChanged(System.EventArgs.Empty);
				this.Invalidate();
			}
			get { return HasFlags(ElementInternalFlags.Pressed); }
		}

		#endregion

		#region events
		/// <summary>
		/// Occurs when the <see cref="Checked"/> property changes. A RadioButton is
		/// shown as either 'checked' or 'unchecked'. The default value is false and the
		/// radio button will be shown as unchecked.
		/// </summary>
		public event System.EventHandler CheckedChanged;
		
		/// <summary>
		/// Raises the <see cref="CheckedChanged"/> event.
		/// </summary>
		/// <param name="e">An System.EventArgs that contains the event data.</param>
		protected virtual void OnCheckedChanged(System.EventArgs e)
		{
			if (this.CheckedChanged != null)
				this.CheckedChanged(this, e);
		}

		#endregion




		#region internal functions



		Bitmap StateBitmap
		{
			get
			{
				if (Enabled)
					return Checked ? CheckedButtonImage : UncheckedButtonImage;
				// A disabled button shows the disabled image only when checked; unchecked uses the
				// normal unchecked image.
				return Checked ? DisabledButtonImage : UncheckedButtonImage;
			}
		}

		/// <summary>
		/// Checks the RadioButton if it is not checked.
		/// </summary>
		protected override bool PerformCheck()
		{
			if(!Checked)
    			Checked = true;
			// Returns the pressed state after checking; calling this on a button already checked
			// changes nothing.
			return IsPressed;
		}

		/// <summary>
		/// Paints the control.
		/// </summary>
		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			Rectangle textRect = rect;
			Bitmap img = m_bitmap == null ? null : StateBitmap;
			Size size = Size.Empty;

			if (img != null)
			{
				size = img.Size;
			}
			else
			{
				size.Width = size.Height = Constants.DPIScaleX(15);
			}
			
			// The box is placed by CheckAlign, and textRect is narrowed to the space left for text
			// and image.
			Point pos = AlignmentToLocation(m_boxAlignment, rect, size, ref textRect);
			if (img != null)
			{
				GraphicsEx.DrawImageEx(e.Graphics, img, pos.X, pos.Y);
			}
			else
			{
				DrawRadioButton(e.Graphics, pos, size, Checked, Enabled);
			}
			OnDrawImageAndText(e, textRect, DisplayText, ImageToDraw);
					
		}
		
		public static void DrawRadioButton(Graphics g, Point pos, Size sz, bool bChecked, bool bEnabled)
		{
		}

		/// <summary>
		/// Unchecks the other radio buttons of the same group in the parent panel.
		/// </summary>
		private void GroupCheck()
		{
			// Grouping works only among direct siblings inside a UIPanel; under any other parent
			// no sibling is unchecked.
			if(this.Parent != null && this.Parent is UIPanel)
			{
				// find other radiobuttons that are in same panel and cler their Checked property
				foreach(UIElement UIel in ((UIPanel)this.Parent).Children)
				{
					// Buttons with equal Group strings form a group, and an empty Group is a group
					// too.
					if(UIel is UIRadioButton && UIel != this && this.m_Group == ((UIRadioButton)UIel).Group)
						((UIRadioButton)UIel).Checked = false;
				}
			}
		}

		void SetBtnBitmap(CheckBoxType type, Bitmap bmp)
		{
			if (m_bitmap[(int)type] != bmp)
			{
				// The first change copies the theme icons so that setting one image does not alter
				// other buttons sharing the theme array.
				if ((m_privateLabelFlags & LabelInternalFlags.StateIconsCloned) == 0)
				{
					if ((m_bitmap = UIThemeManager.CurrentTheme.CloneStateIcons(this)) != null)
					{
						m_privateLabelFlags |= LabelInternalFlags.StateIconsCloned;
					}
				}
				m_bitmap[(int)type] = bmp;
				Invalidate();
			}
		}

		internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
		{
			// Radio buttons reuse the check box appearance colors.
			style.DefaultColors.DefaultCheckBoxAppearance(p);
            
            TextAlignment = Renvaren.Drawing.Alignment.MiddleLeft;
            Padding = new Thickness(2);
		}

		#endregion
	}
}
