namespace Renvaren.UIElements
{
	using System;
	using System.Windows.Forms;
	using System.Drawing;
	using System.ComponentModel;
	using Renvaren.UIElements.Themes;
	using System.Xml.Serialization;
	using Renvaren.UIElements.Design;
	using Renvaren.UIElements.Controls;
	using Renvaren.UIElements.Internals;
	using Renvaren.Drawing;

	/// <summary>
	/// Base class to be derived for combo box classes with drop-down part that shows when user selects arrow button.
	/// </summary>
	public class UIBaseComboBox : UIControl
	{
		/// <summary>
		/// The UI element that represents the arrow that user presses to show / hide the drop down.
		/// </summary>
		[DesignTimeVisible(false)]
		public class UIArrowElement : UIControl
		{
			private Color _TriangleColor;

			[XmlAttribute]
			[DefaultValue("ControlText")]
			public Color TriangleColor
			{
				get
				{
					return _TriangleColor;
				}
				set 
				{
					if (value.IsEmpty)
						value= Color.Transparent;

					if (value != _TriangleColor)
					{
						_TriangleColor = value;
						ResetTriangleBmp();
						if(Parent != null)
							Parent.Invalidate();
					}
				}
			}
			private short m_triangelIndex;
			private bool _ShowTriangle = true;
			[XmlAttribute]
			[DefaultValue(true)]
			public bool ShowTriangle
			{
				get
				{
					return _ShowTriangle;
				}
				set
				{
					if (value != _ShowTriangle)
					{
						_ShowTriangle = value;
						if (Parent != null)
							Parent.Invalidate();
					}
				}
			}
			[XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
			public UIBrush PressedBackground
			{
				get
				{
					return GetClonedBackground(m_baseAppearance.Pressed, ElementState.Pressed);
				}
			}

			/// <summary>
			/// Determines whether the PressedBackground property should currently be serialized. 
			/// </summary>
			/// <returns>Returns true if the property has been modified, otherwise false.</returns>
			protected virtual bool ShouldSerializePressedBackground()
			{
				return PressedBackground != null && !PressedBackground.IsEmpty;
			}

			/// <summary>
			/// Clears the PressedBackground property back to its default value and marks it as unmodified. 
			/// </summary>
			public void ResetPressedBackground()
			{
				if (PressedBackground != null)
					PressedBackground.MakeNULL();
			}

			/// <summary>
			/// Releases the cached triangle bitmap.
			/// </summary>
			public void ResetTriangleBmp()
			{
				if (m_triangelIndex > 0)
					RoundCornerCache.DelRef(ref m_triangelIndex);
			}


			/// <summary>
			/// Gets or sets whether the arrow is drawn as pressed.
			/// </summary>
			[XmlIgnore]
			public bool IsPressed
			{
				get
				{
					return HasFlags(ElementInternalFlags.Pressed);
				}
				set
				{
					if (value)
					{
						if (SetFlags(ElementInternalFlags.Pressed))
							if (Parent != null)
								Parent.Invalidate();
					}
					else
						if (ResetFlags(ElementInternalFlags.Pressed))
							if (Parent != null)
								Parent.Invalidate();
				}
			}

			/// <summary>
			/// Creates instance of the UIArrowElement class.
			/// </summary>
			public UIArrowElement()
			{
				_TriangleColor = UIThemeManager.CurrentTheme.DefaultColors.Text;
				ResetFlags(ElementInternalFlags.IsFocusable);
			}

			protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
			{
				if (ShowTriangle)
				{
					Color tCol = TriangleColor != Color.Transparent ? TriangleColor : ActualDrawObjects.ForeColor;
					// The triangle is about half the arrow width, rounded up; widths up to 2 draw
					// nothing, and a bitmap larger than the element is skipped rather than
					// clipped.
					int w = (Width + 1) / 2;
					if (w > 2)
					{
						Image bmp = TriangleImage(CacheItemType.TriangleDown, tCol, w);
						Size elementSize = rect.Size;

						if (bmp != null && bmp.Width > 0 && bmp.Width <= elementSize.Width && bmp.Height <= elementSize.Height)
						{
							int x = rect.Left + (elementSize.Width - bmp.Width) / 2;
							int y = rect.Top + (elementSize.Height - bmp.Height) / 2;

							GraphicsEx.DrawImageEx(e.Graphics, bmp, x, y);
						}
					}
				}
			}

			/// <summary>
			/// Handles mouse-move events sent to UI element controls.
			/// </summary>
			/// <param name="e">The object having the information for mouse events sent to UI element controls.</param>
			protected internal override void OnMouseMove(UIMouseEventArgs e)
			{
				IsPressed = Bounds.Contains(e.Location);
			}
			private Bitmap TriangleImage(CacheItemType type, Color triangelColor, int width)
			{				
				// Holds one reference into the shared cache; a change of width, color or type
				// releases it and takes a new one, so each index must be released exactly once.
				if (m_triangelIndex == 0)
					m_triangelIndex = RoundCornerCache.TriangleAddRef(width, triangelColor, type);
				else if (!RoundCornerCache.IsValidTriangle(m_triangelIndex, width, triangelColor, type))
				{
					RoundCornerCache.DelRef(ref m_triangelIndex);
					m_triangelIndex = RoundCornerCache.TriangleAddRef(width, triangelColor, type);
				}
				if (m_triangelIndex > 0)
					return (RoundCornerCache.Get(m_triangelIndex) as BitmapItem).TriangleBmp;
				return null;
			}

			/// <summary>
			/// Disposes the control.
			/// </summary>
			protected override void Dispose(bool disposing)
			{
				if (m_triangelIndex > 0)
					RoundCornerCache.DelRef(ref m_triangelIndex);
				base.Dispose(disposing);
			}



			/// <summary>
			/// Sets the default appearance for this class.
			/// </summary>
			/// <param name="p">The appearance object.</param>
			/// <param name="style">The theme style object.</param>
			internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
			{
				UIAppearance.GetBrush(ref p.Pressed).BackColor = style.DefaultColors.FocusedBkgnd;
				if (style != null)
				{
					style.Add("TriangleColor", style.DefaultColors.Text);
				}
			}
		}

		/// <summary>
		/// The arrow element.
		/// </summary>
		[FilterElement("Renvaren.UIElements.Design.FilterUIBaseComboBoxArrowElement"), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIBaseComboBox.UIArrowElement ArrowElement
		{
			get
			{
				// Created lazily at the current height, capped at m_maxArrowElementWidth unless
				// ArrowElementWidth is set; with scaling on, sizes are converted back to 96 DPI
				// units, e.g. 60 pixels at 192 DPI becomes 30, because the new element is scaled
				// again when assigned.
				if (m_templates[(int)Template.Arrow] == null)
				{
					int ah = this.Height - 2 * BorderOffset;

					int aw = (m_buttonWidth > 0) ? m_buttonWidth : (ah > m_maxArrowElementWidth ? m_maxArrowElementWidth : ah);
					
					if (this.ElementContainer != null && ElementContainer.IsScaled)
					{
						aw = aw * 96 / Renvaren.Drawing.GraphicsEx.CurrentDpi.Width;
						ah = ah * 96 / Renvaren.Drawing.GraphicsEx.CurrentDpi.Height;
					}

					ArrowElement = new UIArrowElement() { Layout = new ElementLayout(HAlignment.Right, VAlignment.Stretch, 0, 0, 0, 0, aw, ah) };
				}
				
				return (UIBaseComboBox.UIArrowElement)m_templates[(int)Template.Arrow];
			}
			set
			{
				// The old arrow is disposed, releasing its cached triangle bitmap; the new one is
				// attached, scaled once and given this control's enabled state.
				if ((object)m_templates[(int)Template.Arrow] != (object)value)
				{
					UIBaseComboBox.UIArrowElement oldValue = (UIBaseComboBox.UIArrowElement)m_templates[(int)Template.Arrow];
					if (oldValue != null)
						oldValue.Dispose();

					UIBaseComboBox.UIArrowElement newValue = value;
					m_templates[(int)Template.Arrow] = newValue;
					if (newValue != null)
					{
						newValue.SetContainer(ElementContainer, this);
						newValue.ScaleIfNotScaled();
						if (Enabled)
							newValue.ResetFlags(ElementInternalFlags.ParentDisabled);
						else
							newValue.SetFlags(ElementInternalFlags.ParentDisabled);
					}
				}
			}
		}

		/// <summary>
		/// Determines whether the ArrowElement property should currently be serialized. 
		/// </summary>
		protected virtual bool ShouldSerializeArrowElement()
		{
			return m_templates[(int)Template.Arrow] != null && ArrowElement.IsAppearanceCloned;
		}

		/// <summary>
		/// Color that combo box displays to denote its arrow button.
		/// </summary>
		[XmlAttribute]
		[DefaultValue("ControlText")]
		public Color TriangleColor
		{
			get
			{
				return ArrowElement.TriangleColor;
			}
			set
			{
				if (ArrowElement.TriangleColor != value)
				{
					ArrowElement.TriangleColor = value;
					Invalidate();
				}
			}
		}

		[XmlAttribute]
		[DefaultValue(-1)]
		public int ArrowElementWidth
		{
			get
			{
				return m_buttonWidth;
			}
			set
			{
				if (m_buttonWidth != value)
				{
					m_buttonWidth = value;
					SetSizes();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Restores control's foreground color to its ambient value.
		/// </summary>
		public override void ResetForeColor()
		{
			if (this.ElementContainer != null)
				ContentElement.ResetForeColor();
			base.ResetForeColor();
		}

		/// <summary>
		/// Restores control's font property to its ambient value.
		/// </summary>
		public override void ResetFont()
		{
			if (this.ElementContainer != null)
				ContentElement.ResetFont();
			base.ResetFont ();
		}

		[XmlIgnore]
		public override Renvaren.Drawing.Alignment TextAlignment
		{
			get { return base.TextAlignment; }
			set
			{
				base.TextAlignment = value;
				if (!HasFlags(ElementInternalFlags.StyleInitialized | ElementInternalFlags.StyleApplying))
				{
					if (m_templates[(int)Template.Content] != null && ContentElement != null)
						ContentElement.TextAlignment = value;
				}
			}
		}

		/// <summary>
		/// The UI control that represents the content.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIControl ContentElement
		{
			get
			{
				if (m_templates[(int)Template.Content] == null)
				{
					// Created lazily through the overridable factory; the base factory throws, so
					// a derived class must supply one before the content is first read.
					ContentElement = CreateContentElement();
					if( TextAlignment != Renvaren.Drawing.Alignment.MiddleCenter )
						ContentElement.TextAlignment = TextAlignment;
				}
				return m_templates[(int)Template.Content];
			}
			set
			{
				// Replacing content hides and disposes the old element; the new one gets ambient
				// font and a transparent fore color so this control's colors apply.
				if ((object)value != (object)m_templates[(int)Template.Content])
				{
					UIControl oldValue = m_templates[(int)Template.Content];
					if (oldValue != null)
					{
						oldValue.Visible = false;
						oldValue.Dispose();
					}
					UIControl newValue = value;
					m_templates[(int)Template.Content] = newValue;
					if (newValue != null)
					{
						newValue.ResetFont();
						newValue.ForeColor = Color.Transparent;
						newValue.RegisterAsTemplate(this);
						newValue.SetFlags(ElementInternalFlags.ClipContent | ElementInternalFlags.CanInvalidateTemplate,
							ElementInternalFlags.ClipContent | ElementInternalFlags.CanInvalidateTemplate);
						if (Enabled)
							newValue.ResetFlags(ElementInternalFlags.ParentDisabled);
						else
							newValue.SetFlags(ElementInternalFlags.ParentDisabled);
						SetSizes();
						if (newValue != null)
							newValue.TextAlignment = TextAlignment;
						if ((object)newValue.Parent != (object)this)
							newValue.SetContainer(ElementContainer, this);

						newValue.ScaleIfNotScaled();

						newValue.BindingContext = BindingContext;
					}
					Invalidate();
				}
			}
		}

		/// <summary>
		/// The UI control that represents the drop-down part.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIControl DropDownContent
		{
			get
			{
				if (m_templates[(int)Template.DropDown] == null)
				{
					DropDownContent = CreateDropDownContent();
				}
				return m_templates[(int)Template.DropDown];
			}
			set
			{
				// A derived class can veto the change through OnDropDownContentChanging; an
				// already built container is given the new content.
				if ((object)value != (object)m_templates[(int)Template.DropDown] && OnDropDownContentChanging())
				{
					m_templates[(int)Template.DropDown] = value;
					if (_DropDownContainer != null)
						_DropDownContainer.UIControl = value;
					OnDropDownContentChanged();
				}
			}
		}
	
		protected internal virtual UIElementControl DropDownContainer
		{
			get
			{
				// Built once on first use; null content leaves no container and so no popup, which
				// makes DroppedDown a no-op.
				if (_DropDownContainer == null)
				{
					UIControl ddContent = DropDownContent;
					if (ddContent == null)
						return null;

					this._DropDownContainer = new UIElementControl(ddContent);
					this._DropDownContainer.Visible = false;
					this._DropDownContainer.MouseDown += new MouseEventHandler(OnContainerMouseDown);
					this._DropDownPopup = new PopupWindow(_DropDownContainer, ElementContainer);
					this._DropDownPopup.Deactivated += new EventHandler(OnPopupDeactivated);
					this._DropDownContainer.ScaleControl();
				}
				return _DropDownContainer;
			}
		}

		private void OnPopupDeactivated(object sender, EventArgs e)
		{
			DroppedDown = false;
		}

		/// <summary>
		/// Indicates whether the drop-down part of the combo box is currently dropped down.
		/// </summary>
		/// <remarks>
		/// This is a read/write <see cref="bool"/> property. Default value is false.
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool DroppedDown
		{
			get 
			{ 
				return _DropDownPopup != null && _DropDownPopup.Visible; 
			}
			// The container and popup are built before the handlers run, so a cancelled open still
			// leaves them created; cancelling returns before any visual state changes.
			set
			{
				if (value != DroppedDown)
				{
					UIElementControl dropDownContainer = DropDownContainer;
					bool show = value;

					System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
					// Flushes pending painting of the host before the popup covers part of it,
					// unless layout is suspended.
					if (!IsLayoutSuspended)
						ElementContainer.Update();

					if (show)
						OnDroppingDown(e);
					else
						OnDropDownClosing(e);

					if (e.Cancel)
						return;

					if (dropDownContainer != null)
					{
						if (show)
						{
							RecalculateDropDownBounds(_DropDownPosition);
							_DropDownPopup.Show();
							_DropDownPopup.Focus();
							
							// Capturing the mouse on the drop-down container makes taps outside it
							// arrive at OnContainerMouseDown, which closes the list.
							dropDownContainer.Capture = true;
						}
						else
						{
							// Only touches the arrow if it already exists, so closing never
							// creates one just to clear its pressed state.
							if (m_templates[(int)Template.Arrow] != null)
								ArrowElement.IsPressed = false;
							
							_DropDownPopup.Hide();
							dropDownContainer.Capture = false;
							if (_DropDownContainer != null)
								_DropDownContainer.SetFocusedElement(null);
						}

						if (show)
							OnDropDown(EventArgs.Empty);
						else
						{
							// Focus goes back to the host first and then to this control, so
							// OnLostFocus sees the popup closed and focus ends on the combo box.
							ElementContainer.Focus();
							this.Focus();
							OnCloseUp(EventArgs.Empty);
						}

						Invalidate();
					}
				}
			}
		}

		private PopupWindow _DropDownPopup;
		private UIElementControl _DropDownContainer;
		private DropDownPosition _DropDownPosition;
		/// <summary>
		/// Gets or sets the position for the dropdown dialog.
		/// </summary>
		/// <remarks>
		/// The default value is Auto. Changing this value causes immediate repositioning of the dropdown if it is already shown.
		/// </remarks>
		[DefaultValue(DropDownPosition.Auto), XmlAttribute]
		public DropDownPosition DropDownPosition
		{
			get { return _DropDownPosition; }
			set
			{
				if (value != _DropDownPosition)
				{
					_DropDownPosition = value;
					if(DroppedDown)
						RecalculateDropDownBounds(_DropDownPosition);
				}
			}
		}

		private DropDownAlign _DropDownAlign;
		/// <summary>
		/// Gets or sets the alignment of the dropdown dialog.
		/// </summary>
		/// <remarks>
		/// The default value is Left. Changing this value causes immediate repositioning of the dropdown if it is already shown.
		/// </remarks>
		[DefaultValue(DropDownAlign.Left), XmlAttribute]
		public DropDownAlign DropDownAlign
		{
			get { return _DropDownAlign; }
			set 
			{ 
				if (value != _DropDownAlign)
				{
					_DropDownAlign = value;
					if (DroppedDown)
						RecalculateDropDownBounds(_DropDownPosition);
				}
			}
		}

		/// <summary>
		/// Occurs before the drop-down part is shown.
		/// </summary>
		public event CancelEventHandler DroppingDown;

		/// <summary>
		/// Occurs after the drop-down part is shown.
		/// </summary>
		public event EventHandler DropDown;

		/// <summary>
		/// Occurs before the drop-down part is closed.
		/// </summary>
		public event CancelEventHandler DropDownClosing;

		/// <summary>
		/// Occurs after the drop-down part is closed.
		/// </summary>
		public event EventHandler DropDownClosed;

		/// <summary>
		/// Gets or sets a value that determines if it is possible to edit
		/// text portion of the combo box.
		/// </summary>
		/// <remarks>
		/// The default value is Renvaren.UIElements.UIComboBoxStyle.DropDownList.
		/// </remarks>
		[XmlAttribute]
		public UIComboBoxStyle DropDownStyle
		{
			get { return _DropDownStyle; }
			set
			{
				if (_DropDownStyle != value)
				{
					_DropDownStyle = value;
					if(Style != null)
						this.BackColor = value == UIComboBoxStyle.DropDownList ? Style.DefaultColors.Control : Style.DefaultColors.EditableControl;
					OnDropDownStyleChanged();
				}
			}
		}

		/// <summary>
		/// Determines whether the DropDownStyle property should be serialized.
		/// </summary>
		/// <returns>True if the DropDownStyle property should be serialized, otherwise false.</returns>
		protected virtual bool ShouldSerializeDropDownStyle()
		{
			return _DropDownStyle != UIComboBoxStyle.DropDownList;
		}



		public UIBaseComboBox() : base(null, null)
		{ 
		}

		internal UIBaseComboBox(UIStyle style, string name) : base(style, name)
		{
		}

		internal override ElementInternalFlags DefaultFlags()
		{
			return ElementInternalFlags.IsFocusable | ElementInternalFlags.ClipRoundedBounds | ElementInternalFlags.IsTabStop;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && _DropDownPopup != null)
				_DropDownPopup.Dispose();
			_DropDownContainer = null;
			_DropDownPopup = null;
			base.Dispose (disposing);
		}

		internal override TemplateList Templates
		{
			get
			{
				return m_templates;
			}
		}
		private TemplateList m_templates = new TemplateList((int)Template.Count);
		private enum Template : int
		{
			Arrow = 0,
			Content,
			DropDown,
			Count
		}

		protected internal override Size DefaultSize
		{
			get
			{
				return new Size(120, 23);
			}
		}

		internal override void Scale(SizeF includedFactor, SizeF excludedFactor)
		{
			base.Scale(includedFactor, excludedFactor);
			m_templates.Scale(includedFactor, excludedFactor);
		}

		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			base.ScaleElement(factor, specified);
			if (m_buttonWidth > 0)
				m_buttonWidth = (int)(m_buttonWidth * factor.Width);
			
			SetSizes();
		}

		/// <summary>
		/// Creates the content element. This method creates an object for the content element.
		/// </summary>
		/// <returns>The content element created for this control.</returns>
		protected virtual UIControl CreateContentElement()
		{
			throw new System.NotSupportedException("Function CreateContentElement() must be implemented");
		}

		/// <summary>
		/// Creates the drop down content element. This method creates an object for the content element.
		/// </summary>
		/// <returns>The drop down content element created for this control.</returns>
		protected virtual UIControl CreateDropDownContent()
		{
			throw new System.NotSupportedException("Function CreateDropDownContent() must be implemented");
		}

		/// <summary>
		/// Called before the DropDownContent object is changed.
		/// </summary>
		/// <returns>True if the DropDownContent object may be changed, otherwise false.</returns>
		protected virtual bool OnDropDownContentChanging()
		{
			return true;
		}

		/// <summary>
		/// Called after the DropDownContent object has changed.
		/// </summary>
		protected virtual void OnDropDownContentChanged() 
		{ 
		}

		/// <summary>
		/// Raises the DroppingDown event.
		/// </summary>
		/// <param name="e">A CancelEventArgs object that contains event data.</param>
		protected virtual void OnDroppingDown(CancelEventArgs e)
		{
			if (this.DroppingDown != null)
				this.DroppingDown(this, e);
		}

		/// <summary>
		/// Raises the DropDown event.
		/// </summary>
		/// <param name="e">A EventArgs object that contains event data.</param>
		protected virtual void OnDropDown(EventArgs e)
		{
			if (this.DropDown != null)
				this.DropDown(this, e);
		}

		/// <summary>
		/// Raises the DropDownClosing event.
		/// </summary>
		/// <param name="e">A CancelEventArgs object that contains event data.</param>
		protected virtual void OnDropDownClosing(CancelEventArgs e)
		{
			if (this.DropDownClosing != null)
				this.DropDownClosing(this, e);
		}

		/// <summary>
		/// Raises the DropDownClosed event.
		/// </summary>
		/// <param name="e">A EventArgs object that contains event data.</param>
		protected virtual void OnCloseUp(EventArgs e)
		{
			if (this.DropDownClosed != null)
				this.DropDownClosed(this, e);
		}

		/// <summary>
		/// Called after the DropDownStyle property has changed.
		/// </summary>
		protected virtual void OnDropDownStyleChanged()
		{			
		}

		/// <summary>
		/// Recalculates the location of the top left corner of the dropdown dialog, based on the parameters given, size of the combobox and working area of the primary screen.
		/// </summary>
		private void RecalculateDropDownBounds(DropDownPosition dropDownPos)
		{
			if (_DropDownContainer == null || _DropDownPopup == null)
				return;

			int location;
			Point loc = ElementToContainer().Location;
			Point screenLocation = ElementContainer.PointToScreen(loc);
			Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
			int ddHeight = _DropDownContainer.Height;
			int ddWidth = _DropDownContainer.Width;

			// A drop-down narrower than the combo box is widened to match it, but only for
			// positions above or below and Left or Right alignment; side positions and centered
			// alignments keep their own width.
			if (m_templates[(int)Template.DropDown] != null && ddWidth < Width && DropDownPosition != DropDownPosition.Left && DropDownPosition != DropDownPosition.Right)
			{
				if (DropDownAlign == DropDownAlign.Left || DropDownAlign == DropDownAlign.Right)
				{
					//enlarge width of dropdown popup to combo box width
					DropDownContent.Width += (Width - ddWidth);
					ddWidth = Width;
				}
			}

			switch(dropDownPos)
			{
				case DropDownPosition.Bottom:
					// Example for Bottom: a combo box at screen Y 200 with height 23 and border 1
					// puts the list top at 222, overlapping the border; if a 150-pixel list would
					// pass a working-area bottom of 320, it moves up to 170.
					location = AlignPosition(DropDownAlign, screenLocation.X, Width, ddWidth, workingArea.Left, workingArea.Right);
					int bottom = screenLocation.Y + Height - BorderThickness;
					if (bottom + ddHeight > workingArea.Bottom)
						bottom = workingArea.Bottom - ddHeight;

					_DropDownPopup.Location = new Point(location, bottom);

					break;
				case DropDownPosition.Top:
					location = AlignPosition(DropDownAlign, screenLocation.X, Width, ddWidth, workingArea.Left, workingArea.Right);
					// The list bottom overlaps the top border by BorderThickness; it is clamped so
					// it never starts above the working area.
					int top = screenLocation.Y - ddHeight + BorderThickness;
					if (top < workingArea.Top)
						top = workingArea.Top;

					_DropDownPopup.Location = new Point(location, top);

					break;
				case DropDownPosition.Right:
					location = AlignPosition(DropDownAlign, screenLocation.Y, Height, ddHeight, workingArea.Top, workingArea.Bottom);
					int right = screenLocation.X + Width;
					if (right + ddWidth > workingArea.Right)
						right = workingArea.Right - ddWidth;

					_DropDownPopup.Location = new Point(right, location);
					break;
				case DropDownPosition.Left:
					location = AlignPosition(DropDownAlign, screenLocation.Y, Height, ddHeight, workingArea.Top, workingArea.Bottom);
					int left = screenLocation.X - ddWidth;
					if (left < workingArea.Left)
						left = workingArea.Left;

					_DropDownPopup.Location = new Point(left, location);
					break;

				case DropDownPosition.Auto:
					// Auto prefers below and goes above only when below overflows and above fits
					// fully; if neither fits it still goes below, where the Bottom case pulls it
					// up inside the screen.
					if (screenLocation.Y + Height + ddHeight > workingArea.Bottom && screenLocation.Y - ddHeight >= workingArea.Top)
					{
						//there is not enough space below, but more space at top
						//-> set position to top
                       RecalculateDropDownBounds(UIElements.DropDownPosition.Top);
						return;
					}
					else
					{
						//set position to bottom
						RecalculateDropDownBounds(UIElements.DropDownPosition.Bottom);
						return;
					}
				default:
					break;
			}
			// Reached only from the fixed positions; Auto returns early after its recursive call
			// has already set the size.
			_DropDownPopup.Size = _DropDownContainer.Size;
		}

		/// <summary>
		/// Returns the start coordinate along one axis; parentLeft and parentRight are the
		/// working-area bounds on that axis, so for side positions they are top and bottom.
		/// </summary>
		private int AlignPosition(DropDownAlign align, int pos, int comboSize, int dropDownSize, int parentLeft, int parentRight)
		{
			switch (align)
			{
				case DropDownAlign.Left:
				case DropDownAlign.Top:
					// A field starting off-screen switches to right alignment. The two alignments
					// call each other only when the list fits neither way, and then the Right
					// branch ends the recursion through the left-edge checks.
					if (pos < parentLeft)
						return AlignPosition(DropDownAlign.Right, pos, comboSize, dropDownSize, parentLeft, parentRight);
					else if (pos + dropDownSize > parentRight)
					{
						// A list wider than the working area is pinned to the left edge rather
						// than pushed off it.
						if (parentRight - dropDownSize > parentLeft)
							return parentRight - dropDownSize;
						else
							return parentLeft;
					}
					else
						return pos;
				case DropDownAlign.Right:
				case DropDownAlign.Bottom:
					// Example: pos 10, combo 120, list 200 gives 10 + 120 - 200 = -70, which is
					// clamped to parentLeft when it falls on or before it.
					if (pos + comboSize > parentRight && pos >= parentLeft)
						return AlignPosition(DropDownAlign.Left, pos, comboSize, dropDownSize, parentLeft, parentRight);
					else if (pos + comboSize - dropDownSize <= parentLeft)
						return parentLeft;
					else
						return pos + comboSize - dropDownSize;
				// Center and ParentCenter apply no clamping, so a large list can extend past the
				// screen.
				case DropDownAlign.Center:
					return pos + (comboSize - dropDownSize) / 2;
				case DropDownAlign.ParentCenter:
					return parentLeft + (parentRight - parentLeft - dropDownSize) / 2;
				default:
					return pos;
			}
		}

		protected internal override void OnPaintBackground(UIPaintEventArgs e, Point p)
		{
			base.OnPaintBackground(e, p);

			UIArrowElement arrow = this.ArrowElement;
			if (arrow != null && arrow.ElementIsVisible)
			{
				Rectangle rect = Bounds;
				int bw = BorderThickness;
				rect.Inflate(-bw, -bw);

				arrow.DrawElement(e, rect.Location, rect.Size);
			}
		}

		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			UIControl content = ContentElement;
			if (content != null && content.ElementIsVisible)
			{
				content.DrawElement(e, rect.Location, rect.Size);
			}
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);

			if (ElementContainer != null)
			{
				if (m_templates[(int)Template.Content] != null)
					ContentElement.SetContainer(ElementContainer, this);
				if (m_templates[(int)Template.Arrow] != null)
					ArrowElement.SetContainer(ElementContainer, this);
			}
		}

		private void SetSizes()
		{
			int ah = this.Height - 2 * BorderOffset;

			// Arrow width rule: ArrowElementWidth when positive, otherwise the inner height capped
			// at m_maxArrowElementWidth; e.g. height 23 with BorderOffset 1 gives 21. The content
			// is given that width as a right margin so the two never overlap.
			int aw = (m_buttonWidth > 0) ? m_buttonWidth : (ah > m_maxArrowElementWidth ? m_maxArrowElementWidth : ah);

			if (m_templates[(int)Template.Content] != null)
			{
				ContentElement.m_layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, aw, 0, 0, 0);
				ContentElement.SetFlags(ElementInternalFlags.RecalculateBounds);
			}
			if (m_templates[(int)Template.Arrow] != null)
			{
				UIArrowElement arrow = (UIArrowElement)m_templates[(int)Template.Arrow];
				Size oldSize = arrow.Size;
				arrow.m_layout = new ElementLayout(HAlignment.Right, VAlignment.Stretch, 0, 0, 0, 0, aw, ah);
				arrow.SetFlags(ElementInternalFlags.RecalculateBounds);
				// Reading Bounds triggers the layout recalculation so the new size can be
				// compared; a size change drops the cached triangle so it is redrawn at the new
				// width.
				Rectangle r = arrow.Bounds;
				if (oldSize != arrow.Size)
					arrow.ResetTriangleBmp();
			}
		}

		protected override void OnResize(Size newCtrlSize)
		{
			SetSizes();
			if (_DropDownContainer != null && DroppedDown)
				RecalculateDropDownBounds(_DropDownPosition);

		}

		protected internal override void OnLayoutUpdated()
		{
			base.OnLayoutUpdated();
			SetSizes();
			if (_DropDownContainer != null && DroppedDown)
				RecalculateDropDownBounds(_DropDownPosition);
		}

		private void OnContainerMouseDown(object sender, MouseEventArgs e)
		{
			if (!DropDownContainer.ClientRectangle.Contains(new Point(e.X,e.Y)))
				OnMouseDownOutsideDropDown(e);
		}

		protected virtual void OnMouseDownOutsideDropDown(MouseEventArgs e)
		{
			DroppedDown = false;
		}


		private static System.Drawing.Size m_defaultComboBoxSize = new Size(120, 20);
		private static Thickness m_defaultComboBoxPadding = new Thickness(2, 0, 0, 0);
		/// <summary>
		/// Sets the default appearance for this class.
		/// </summary>
		/// <param name="p">The appearance object.</param>
		/// <param name="style">The theme style object.</param>
		internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
		{
			style.DefaultColors.DefaultControlAppearance(p, 1, true);

			if (style.Theme.DefaultCornerRadius >= 0)
				m_roundedCornerRadius = (short)style.Theme.DefaultCornerRadius;

			m_layout.Size = m_defaultComboBoxSize;
			this.Padding = m_defaultComboBoxPadding;
			m_textAlignment = Renvaren.Drawing.Alignment.MiddleLeft;
		}

		private UIComboBoxStyle _DropDownStyle = UIComboBoxStyle.DropDownList;

		private int m_maxArrowElementWidth = Constants.DPIScaleX(30);
		private int m_buttonWidth = -1;

		private UIElement m_activeElement;
		
		protected override void OnMouseDown(UIMouseEventArgs e)
		{
			m_activeElement = null;

			// In list mode a tap anywhere on the control presses the arrow and opens the list on
			// release; in editable mode only the arrow does, and other taps go to the content
			// unless it passes the mouse through.
			if (_DropDownStyle == UIComboBoxStyle.DropDownList)
			{
				m_activeElement = this;
				base.OnMouseDown(e);
				ArrowElement.IsPressed = true;
			 	Capture = true;
				return;
			}
			
			Rectangle ab = ArrowElement.Bounds;

			if (m_templates[(int)Template.Arrow] != null && ab.Contains(e.Location))
			{
				m_activeElement = ArrowElement;
				ArrowElement.IsPressed = true;
				m_activeElement.ProcessMouseDown(e);
			 	Capture = true;
				return;
			}

			if (!ContentElement.HasFlags(ElementInternalFlags.TransparentMouse))
			{
				m_activeElement = ContentElement;
				m_activeElement.ProcessMouseDown(e);
				e.Set(m_activeElement);
			 	Capture = true;
			}
		}

		protected internal override void OnMouseMove(UIMouseEventArgs e)
		{
			if (m_activeElement != null)
			{
				if (m_activeElement == this && _DropDownStyle == UIComboBoxStyle.DropDownList)
					ArrowElement.IsPressed = e.MouseInElement(this);
				else
				{
					if (m_activeElement == ArrowElement)
					{
						Rectangle r = ArrowElement.Bounds;
						ArrowElement.IsPressed = r.Contains(e.Location);
					}
					else
						e.Set(m_activeElement);
					m_activeElement.OnMouseMove(e);
					return;
				}
			}
			base.OnMouseMove(e);
		}


		protected internal override void OnMouseUp(UIMouseEventArgs e)
		{

			Capture = false;
			// A cancelled release only makes the arrow match the drop-down state; otherwise the
			// list opens if the arrow is still pressed when the finger lifts inside it.
			if (e.UpEventCanceled)
				ArrowElement.IsPressed = DroppedDown;
			else if (m_activeElement != null)
			{
				if (m_activeElement != this)
				{
					if (m_activeElement != ArrowElement)
						e.Set(m_activeElement);
					m_activeElement.OnMouseUp(e);
				}
				else
					base.OnMouseUp (e);

				if (ArrowElement.IsPressed)
				{
					DroppedDown = true;
				}
			}
			else
				base.OnMouseUp(e);
			m_activeElement = null;
		}

		

		/// <summary>
		/// Handles key-down events sent to UI elements.
		/// </summary>
		/// <param name="e">A KeyEventArgs object, represents a key-down event sent to UI elements.</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Handled)
				return;
		
			// Enter opens the list; in editable mode other keys are forwarded to the content
			// element.
			if (e.KeyValue == 13)
			{
				DroppedDown = true;
				e.Handled = true;
				return;
			}

			if (DropDownStyle == UIComboBoxStyle.DropDown)
				ContentElement.ProcessKeyDown(e);
		}


		/// <summary>
		/// Handles key-up events sent to UI elements.
		/// </summary>
		/// <param name="e">A KeyEventArgs object, represents a key-up event sent to UI elements.</param>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);

			if (e.Handled)
				return;

			if (DropDownStyle == UIComboBoxStyle.DropDown)
				ContentElement.ProcessKeyUp(e);

		}


		/// <summary>
		/// Handles characters sent to combo box.
		/// </summary>
		/// <param name="e">A KeyPressEventArgs object, contains the values from the System.Char property. Used in the cross layer communication.</param>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (e.Handled)
				return;
			if (DropDownStyle == UIComboBoxStyle.DropDown)
				ContentElement.ProcessKeyPress(e);
		}

		/// <summary>
		/// Raises the System.Windows.Forms.Control.EnabledChanged event.
		/// </summary>
		protected internal override void OnEnabledChanged()
		{
			m_templates.Enabled(Enabled);
			base.OnEnabledChanged();
		}

		public override bool Focused
		{
			get
			{
				// Focus inside the popup counts as focus on the combo box.
				return base.Focused | (_DropDownPopup != null ? _DropDownPopup.Focused : false);
			}
		}

		protected internal override void OnGotFocus()
		{
			if (!m_internalLostFocus)
				base.OnGotFocus();
			m_internalLostFocus = false;
		}

		/// <summary>
		/// Losing focus to its own popup is swallowed and flagged, so the matching GotFocus on
		/// return does not raise a second focus event.
		/// </summary>
		protected internal override void OnLostFocus()
		{
			m_internalLostFocus = false;
			if (!Focused)
				base.OnLostFocus();
			else
				m_internalLostFocus = true;
		}

		bool m_internalLostFocus = false;

		protected override bool ShouldSerializePadding()
		{
			return Padding != m_defaultComboBoxPadding;
		}
	}
}
