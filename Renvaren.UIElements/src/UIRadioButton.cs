namespace Renvaren.UIElements
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Xml;
	using System.Xml.Serialization;

	using Renvaren.Drawing;
	using Renvaren.UIElements.Themes;

	/// <summary>
	/// RadioButton control for multiple choice option.
	/// </summary>
	public class UIRadioButton : UIButton
	{
		internal Bitmap[] m_bitmap;

		/// <summary>
		/// Constructor
		/// </summary>
		public UIRadioButton()
			: this(null, null)
		{
			this.m_privateLabelFlags |= LabelInternalFlags.IsTwoStateButton;
		}
		private Alignment m_boxAlignment = Alignment.MiddleLeft;
		private string m_Group = "";

		/// <summary>
		/// Initializes a new instance of the UIRadioButton class.
		/// </summary>
		/// <param name="style">Name of style resource with default properties.</param>
		/// <param name="name">Name of local element resource with default properties.</param>
		internal UIRadioButton(UIStyle style, string name)
			: base(style, name)
		{
			this.m_privateLabelFlags |= LabelInternalFlags.AutoCheck | LabelInternalFlags.IsTwoStateButton;
			this.m_layoutRules = LayoutBehaviorRules.Moveable;
			// Starts by sharing the theme's state icon array; it is only replaced by a
			// per-instance copy on the first image change.
			this.m_bitmap = UIThemeManager.CurrentTheme.RadioButtonBitmaps.StateIcons;
		}

		internal override ElementInternalFlags DefaultFlags()
		{
			return base.DefaultFlags() | ElementInternalFlags.AutoSizeMode;
		}

		/// <summary>
		/// Check AutoCheck for default value.
		/// </summary>
		protected override bool ShouldSerializeAutoCheck()
		{
			// AutoCheck is on by default here, so it is serialized only when cleared.
			return (this.m_privateLabelFlags & LabelInternalFlags.AutoCheck) == 0;
		}

		/// <summary>
		/// Bitmap to use when the Checked is set to true.
		/// </summary>
		public Bitmap CheckedButtonImage
		{
			get
			{
				// Lazily loads a missing theme icon, but only while the array is still shared with
				// the theme; once cloned, null stays null.
				if (this.m_bitmap[0] == null && (this.m_privateLabelFlags & LabelInternalFlags.StateIconsCloned) == 0)
					UIThemeManager.CurrentTheme.LoadStateIconIfThemeSource(this.m_bitmap, this, CheckBoxType.Checked);
				return this.m_bitmap[0];
			}
			set
			{
				SetBtnBitmap(CheckBoxType.Checked, value);
			}
		}

		/// <summary>
		/// Check CheckedButtonImage for default value.
		/// </summary>
		protected virtual bool ShouldSerializeCheckedButtonImage()
		{
			return !UIThemeManager.CurrentTheme.StateIconsEqual(this.CheckedButtonImage, this, CheckBoxType.Checked);
		}
		/// <summary>
		/// Resets CheckedButtonImage value to default.
		/// </summary>
		public void ResetCheckedButtonImage()
		{
			this.CheckedButtonImage = UIThemeManager.CurrentTheme.RadioButtonBitmaps.StateIcon(CheckBoxType.Checked);
		}

		/// <summary>
		/// Bitmap to use when the Checked is set to false.
		/// </summary>
		public Bitmap UncheckedButtonImage
		{
			get
			{
				if (this.m_bitmap[1] == null && (this.m_privateLabelFlags & LabelInternalFlags.StateIconsCloned) == 0)
					UIThemeManager.CurrentTheme.LoadStateIconIfThemeSource(this.m_bitmap, this, CheckBoxType.Unchecked);
				return this.m_bitmap[1];
			}
			set
			{
				SetBtnBitmap(CheckBoxType.Unchecked, value);
			}
		}
		/// <summary>
		/// Check UncheckedButtonImage for default value.
		/// </summary>
		protected virtual bool ShouldSerializeUncheckedButtonImage()
		{
			return !UIThemeManager.CurrentTheme.StateIconsEqual(this.UncheckedButtonImage, this, CheckBoxType.Unchecked);
		}
		/// <summary>
		/// Resets UncheckedButtonImage value to default.
		/// </summary>
		public void ResetUncheckedButtonImage()
		{
			this.UncheckedButtonImage = UIThemeManager.CurrentTheme.RadioButtonBitmaps.StateIcon(CheckBoxType.Unchecked);
		}

		/// <summary>
		/// Bitmap to use when the Checked AND Enabled are set to false.
		/// </summary>
		public Bitmap DisabledButtonImage
		{
			get
			{
				if (this.m_bitmap[2] == null && (this.m_privateLabelFlags & LabelInternalFlags.StateIconsCloned) == 0)
					UIThemeManager.CurrentTheme.LoadStateIconIfThemeSource(this.m_bitmap, this, CheckBoxType.Disabled);
				return this.m_bitmap[2];
			}
			set
			{
				SetBtnBitmap(CheckBoxType.Disabled, value);
			}
		}

		/// <summary>
		/// Check DisabledButtonImage for default value.
		/// </summary>
		protected virtual bool ShouldSerializeDisabledButtonImage()
		{
			return !UIThemeManager.CurrentTheme.StateIconsEqual(this.DisabledButtonImage, this, CheckBoxType.Disabled);
		}
		/// <summary>
		/// Resets DisabledButtonImage value to default.
		/// </summary>
		public void ResetDisabledButtonImage()
		{
			this.DisabledButtonImage = UIThemeManager.CurrentTheme.RadioButtonBitmaps.StateIcon(CheckBoxType.Disabled);
		}

		/// <summary>
		/// Gets the default element size.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected internal override Size DefaultSize
		{	
			get { return new Size(100, 20); }
		}

		/// <summary>
		/// Calculates the size of the element's content.
		/// </summary>
		/// <returns>Desired size of element's content.</returns>
		protected override System.Drawing.Size OnCalculateDesiredContentSize()
		{
			if (base.ElementContainer != null)
			{
				Size textSize = this.MeasureContentSize(null, new Size(Int32.MaxValue, Int32.MaxValue));
				Bitmap il = (m_bitmap != null) ? this.UncheckedButtonImage : null;
				// Without an image a box of 15 pixels scaled to the display is assumed, matching
				// the size used in OnPaint.
				Size imageSize = (il != null) ? il.Size : new Size(Constants.DPIScaleX(15), Constants.DPIScaleX(15));
				switch (m_boxAlignment)
				{
					// Side alignments widen by the image plus TextImageSpacing; center alignments
					// stack the image vertically; other alignments add nothing.
					case Alignment.MiddleRight: //image beside text
					case Alignment.MiddleLeft:
					case Alignment.BottomRight:
					case Alignment.BottomLeft:
					case Alignment.TopRight:
					case Alignment.TopLeft:
						textSize.Width += imageSize.Width + TextImageSpacing; break;
					case Alignment.BottomCenter:  //image above or below text
					case Alignment.TopCenter:
						textSize.Height += imageSize.Height; break;
				}
				// The result is at least as large as the image in both directions.
				if (textSize.Width < imageSize.Width) textSize.Width = imageSize.Width;
				if (textSize.Height < imageSize.Height) textSize.Height = imageSize.Height;
				return textSize;
			}
			else return Size.Empty;
		}

		/// <summary>
		/// Group name.
		/// </summary>
		[DefaultValue("")]
		[XmlAttribute]
		public string Group
		{
			get { return this.m_Group; }
			set { this.m_Group = value; this.Invalidate(); }
		}

		/// <summary>
		/// Alignment of radio button.
		/// </summary>
		[DefaultValue(Alignment.MiddleLeft)]
		[XmlAttribute]
		public Alignment CheckAlign
		{
			get { return this.m_boxAlignment; }
			set
			{
				if (this.m_boxAlignment != value)
				{
					this.m_boxAlignment = value;
					this.Invalidate();
				}
			}
		}
		/// <summary>
		/// Check CheckAlign for default value.
		/// </summary>
		protected virtual bool ShouldSerializeCheckAlign()
		{
			return !(this.m_boxAlignment == Alignment.MiddleLeft);
		}

		/// <summary>
		/// Get or set state of button.
		/// </summary>
		[XmlAttribute]
		[DefaultValue(false)]
		public bool Checked
		{
			get { return this.HasFlags(ElementInternalFlags.Pressed); }
			set
			{
				// Other buttons in the group are cleared before this one is set, so their
				// CheckedChanged events fire first.
				if (value == true)
					this.GroupCheck();
				// CheckedChanged fires only when the Pressed flag actually changes.
				if (this.SetFlags(ElementInternalFlags.Pressed, value))
				{
					OnCheckedChanged(EventArgs.Empty);
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// CheckBox check state has changed.
		/// </summary>
		public event EventHandler CheckedChanged;
		/// <summary>
		/// CheckBox check state has changed.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnCheckedChanged(EventArgs e)
		{
			if (CheckedChanged != null)
				CheckedChanged(this, e);
		}

		private Bitmap StateBitmap
		{
			get
			{
				if (this.Enabled)
				{
					return this.Checked ? this.CheckedButtonImage : this.UncheckedButtonImage;
				}
				else
				{
					// A disabled button uses the disabled image only when checked; unchecked it
					// keeps the normal unchecked image.
					return this.Checked ? this.DisabledButtonImage : this.UncheckedButtonImage;
				}
			}
		}		

		/// <summary>
		/// Perform regular element action.
		/// </summary>
		/// <returns>True if action was performed, false if was canceled.</returns>
		protected override bool PerformCheck()
		{
			// A radio button can only be checked by user action, never unchecked by pressing it
			// again.
			if (!this.Checked)
				this.Checked = true;
			return this.IsPressed;
		}

		/// <summary>
		/// Called when the element need to be displayed.
		/// </summary>
		/// <param name="e">UIPaintEventArgs: Rectangle rect, Graphics graphics, Clipping Region.</param>
		/// <param name="rect">The display Rectangle.</param>
		protected override void OnPaint(UIPaintEventArgs e, System.Drawing.Rectangle rect)
		{
			Rectangle rectCaptionText = rect;
			Bitmap image = (m_bitmap != null) ? this.StateBitmap : null;
			Size sz = Size.Empty;
			if (image != null)
				sz = image.Size;
			else
			{
				sz.Width = sz.Height = Constants.DPIScaleX(15);
			}

			System.Drawing.Point pos = AlignmentToLocation(m_boxAlignment, rect, sz, ref rectCaptionText);
			if (image != null)
				GraphicsEx.DrawImageEx(e.Graphics, image, pos.X, pos.Y);
			else
				DrawRadioButton(e.Graphics, pos, sz, this.Checked, this.Enabled);
			this.OnDrawImageAndText(e, rectCaptionText, this.DisplayText, this.ImageToDraw);

		}

		/// <summary>
		/// Static DrawRadioButton
		/// </summary>
		/// <param name="g">Paint graphics</param>
		/// <param name="pos">Position</param>
		/// <param name="sz">Size</param>
		/// <param name="bChecked">checked or not</param>
		/// <param name="bEnabled">enabled or not</param>
		public static void DrawRadioButton(Graphics g, System.Drawing.Point pos, Size sz, bool bChecked, bool bEnabled)
		{
		}

		private void GroupCheck()
		{
			// Grouping only works among siblings inside a UIPanel; under any other parent no other
			// button is cleared.
			if (base.Parent != null && base.Parent is UIPanel)
			{
				UIElement enumCtrl = base.Parent;
				foreach (UIElement ctrl in (enumCtrl as UIPanel).Children)
				{
					UIRadioButton rbCtrl = ctrl as UIRadioButton;
					if (ctrl is UIRadioButton)
					{
						// Siblings are told apart by reference, so every other button in the group
						// is cleared, whatever its Name.
						if (!object.ReferenceEquals(ctrl, this) && m_Group == rbCtrl.Group)
						{
							rbCtrl.Checked = false;
						}
					}
				}
			}
		}


		private void SetBtnBitmap(CheckBoxType type, Bitmap bmp)
		{
			// Assigning the bitmap already held does nothing, avoiding a needless clone of the
			// theme array.
			if (m_bitmap[(int)type] != bmp)
			{
				if ((this.m_privateLabelFlags & LabelInternalFlags.StateIconsCloned) == 0)
				{
					// Clones before writing so the shared theme array is never modified; the flag
					// is set only if the clone succeeded.
					this.m_bitmap = UIThemeManager.CurrentTheme.CloneStateIcons(this);
					if (this.m_bitmap != null)
						this.m_privateLabelFlags |= LabelInternalFlags.StateIconsCloned;
				}
				m_bitmap[(int)type] = bmp;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Called if default style to set teme properties.
		/// </summary>
		internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
		{
			style.DefaultColors.DefaultCheckBoxAppearance(p);
			this.TextAlignment = Alignment.MiddleLeft;
			// Padding of 2 on every side for the default style.
			Padding = new Thickness(2);
		}
	}
}
