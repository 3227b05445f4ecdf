/*
 * A clickable label that keeps a pressed flag, shifts its drawn content while pressed, and exposes
 * pressed-state background, text and icon. Mouse down stores the current pressed state in a shared
 * static and may toggle it; mouse up restores that state, or, with AutoCheck, flips it through
 * PerformCheck. Enter and Space follow the same pattern: key down presses, and key up releases or
 * toggles before calling PerformClick. PerformClick validates the container's focused control
 * before raising the click.
 */
namespace Renvaren.UIElements
{
	using System;
	using System.Drawing;
	using System.Xml.Serialization;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class UIButton : UILabel
	{
		/// <summary>
		/// Static, so one value is shared by every UIButton; it holds whatever the most recent
		/// OnMouseDown on any button captured, and OnMouseUp writes it back.
		/// </summary>
		private static bool bOldCheck;
		/// <summary>
		/// Pixels added to both X and Y of the content rectangle while pressed; the default is the
		/// DPI-scaled 1, which is also the value ShouldSerializePressedContentOffset treats as
		/// unchanged.
		/// </summary>
		private int m_pressedContentOffset = Constants.DPIScaleX(1);
		public UIButton() : base(null, null)
        {
        }

		internal UIButton(Renvaren.UIElements.Themes.UIStyle style, string name) : base(style, name)
		{
			// Buttons may be resized as well as moved, whereas the label constructor sets Moveable
			// only.
			m_layoutRules = LayoutBehaviorRules.MoveableAndSizeable;
		}

		internal override ElementInternalFlags DefaultFlags()
		{
			// Replaces the label defaults entirely, so buttons lose TransparentMouse and
			// AutoSizeMode and instead take focus, act as a tab stop and clip their content.
			return ElementInternalFlags.IsFocusable | ElementInternalFlags.ClipContent | ElementInternalFlags.IsTabStop;
		}

		protected internal override Size DefaultSize
		{
			get
			{
				return new Size(80, 20);
			}
		}

		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIBrush PressedBackground
		{
			get
			{
				return GetClonedBackground(m_baseAppearance.Pressed, ElementState.Pressed);
			}
		}

		protected virtual bool ShouldSerializePressedBackground()
		{
			return m_baseAppearance.ShouldSerializeBrush(ElementState.Pressed);
		}

		public void ResetPressedBackground()
		{
			ResetBackground(ElementState.Pressed);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[XmlIgnore]
		public UIText PressedText
		{
			get
			{
				return GetClonedText(m_baseAppearance.Pressed, ElementState.Pressed);
			}
			set { SetClonedText(ElementState.Pressed, value); }
		}

		protected virtual bool ShouldSerializePressedText()
		{
			return m_baseAppearance.TextChanged(ElementState.Pressed);
		}

		public void ResetPressedText()
		{
			if (PressedText != null)
			{
				PressedText.Reset();
			}
		}

		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIIcon PressedImage
		{
			get
			{
				return GetUIIcon(ElementState.Pressed);
			}
		}

		protected virtual bool ShouldSerializePressedImage()
		{
			// Returns false without creating the icon collection when none exists yet.
			if (m_stateImages == null)
			{
				return false;
			}
			return m_stateImages.ShouldSerializeIcon(ElementState.Pressed);
		}

		public void ResetPressedImage()
		{
			if (m_stateImages != null)
			{
				m_stateImages.ResetIcon(ElementState.Pressed, new EventHandler(OnStateIconPropertyChanged));
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsPressed
		{
			get { return HasFlags(ElementInternalFlags.Pressed); }
		}
		
		[XmlIgnore]
		public bool Check
		{
			set
			{
				if (value)
				{
					if (!SetFlags(ElementInternalFlags.Pressed))
					{
						return;
					}
				}
				else
				{
					if (!ResetFlags(ElementInternalFlags.Pressed))
					{
						return;
					}
				}

				ResetActualDrawObjects(Renvaren.UIElements.Internals.DrawObjects.Flags.DrawChanged);
				Invalidate();
			}
		}

		[XmlAttribute]
		public bool AutoCheck
		{
			get
			{
				return HasFlags(LabelInternalFlags.AutoCheck);
			}
			set
			{
				if (value)
				{
					if (SetFlags(LabelInternalFlags.AutoCheck))
					{
						Invalidate();
					}
				}
				else
				{
					if (ResetFlags(LabelInternalFlags.AutoCheck))
					{
						Invalidate();
					}
				}	
			}
		}

		protected virtual bool ShouldSerializeAutoCheck()
		{
			return (m_privateLabelFlags & LabelInternalFlags.AutoCheck) != 0;
		}

		[XmlAttribute]
		public int PressedContentOffset
		{
			get { return m_pressedContentOffset; }
			set { m_pressedContentOffset = value; }
		}

		private bool ShouldSerializePressedContentOffset()
		{
			return m_pressedContentOffset != Constants.DPIScaleX(1);
		}

		protected virtual bool PerformCheck()
		{
			// Toggles the pressed state and returns the new value, e.g. unpressed becomes pressed
			// and true is returned.
			Check = !IsPressed;
			return IsPressed;
		}

		public virtual void PerformClick()
		{
			// Hidden or disabled buttons ignore the call; when the container's focused element is
			// a UIControl whose DoValidation fails, the click is suppressed.
			if (Visible && Enabled)
			{
				if (ElementContainer != null)
				{
					UIControl ctrl = ElementContainer.FocusedElement as UIControl;
					if (ctrl != null)
					{
						if (!ctrl.DoValidation())
						{
							return;
						}
					}
				}
				OnClick(new UIMouseEventArgs(this));
			}
		}

		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			// PassiveTemplate suppresses the shift. With offset 1, rect (10,10,80,20) becomes
			// (11,11,80,20): the size is unchanged, so content moves right and down by one pixel.
			if (IsPressed && (m_privateFlags & ElementInternalFlags.PassiveTemplate) == 0)
			{
				rect.X += m_pressedContentOffset;
				rect.Y += m_pressedContentOffset;
			}

				OnDrawImageAndText(e, rect, DisplayText, ImageToDraw);
		}

		protected override void  OnMouseDown(UIMouseEventArgs e)
		{
			bOldCheck = IsPressed;
			// Only plain momentary buttons (no AutoCheck, not two-state) show the pressed look
			// during the press; the others leave their state for mouse up.
			if (!AutoCheck && (m_privateLabelFlags & LabelInternalFlags.IsTwoStateButton) != LabelInternalFlags.IsTwoStateButton )
			{
				Check = !bOldCheck;
			}
			base.OnMouseDown(e);
		}

		protected internal override void OnMouseUp(UIMouseEventArgs e)
		{
			// A cancelled release restores the captured state; otherwise momentary buttons revert,
			// AutoCheck buttons toggle, and two-state buttons without AutoCheck are left as they
			// are.
			if (e.UpEventCanceled)
			{
				Check = bOldCheck;
			}
			else
			{
				if (!AutoCheck)
				{
					if ((m_privateLabelFlags & LabelInternalFlags.IsTwoStateButton) != LabelInternalFlags.IsTwoStateButton)
					{
						Check = bOldCheck;
					}
				}
				else
				{
					PerformCheck();
				}
			}
			base.OnMouseUp(e);
		}

		protected override void  OnKeyDown(KeyEventArgs e)
		{
			// The base handler runs first, and anything it marks handled is not treated as a
			// button key.
			base.OnKeyDown (e);
			if (e.Handled)
			{
				return;
			}

			switch (e.KeyCode)
			{
				case Keys.Enter:
				case Keys.Space:
					if (!AutoCheck)
					{
						// Without AutoCheck the button appears pressed while the key is held; the
						// key is consumed in both cases.
						Check = true;
					}
					e.Handled = true;
					break;
			}
		}

		protected override void  OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp (e);
			if (e.Handled)
				return;

			switch (e.KeyCode)
			{
				case Keys.Enter:
				case Keys.Space:
					if (!AutoCheck)
					{
						Check = false;
					}
					else
					{
						PerformCheck();
					}

					// Unlike the mouse path, the keyboard path raises the click here after
					// releasing or toggling the pressed state.
					PerformClick();

					e.Handled = true;
					break;
			}
		}

	
		internal override void SetDefaultAppearance(UIElementAppearance p, Themes.UIStyle style)
		{
			style.DefaultColors.DefaultButtonAppearance(p, 1);
			// A negative theme corner radius leaves the current radius unchanged; buttons also
			// center their text by default.
			if (style.Theme.DefaultCornerRadius >= 0)
			{
				m_roundedCornerRadius = (short)style.Theme.DefaultCornerRadius;
			}

			m_textAlignment = Renvaren.Drawing.Alignment.Center;
		}
	}
}
