/*
 * Turns the label into a clickable push button. Mouse and keyboard input set or clear the Pressed
 * flag, painting shifts the content while the button is pressed, and clicks are raised through
 * PerformClick. A mouse press records the prior pressed state and, for a plain button, shows it
 * down at once. The release then either restores that state or, when AutoCheck is on, toggles it
 * through PerformCheck, so an AutoCheck button stays latched between clicks. Return and Space
 * follow the same pattern on key down and key up, and key up also raises the click. The
 * pressed-state brush, text and icon are held in the base label's appearance and state-icon
 * storage.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;

using Renvaren.Drawing;
using Renvaren.UIElements;
using Renvaren.UIElements.Themes;

namespace Renvaren.UIElements
{
	#region Button
	public class UIButton : UILabel {
#region Construction
		/// <summary>
		/// Pixels the content shifts right and down while pressed. The DPI-scaled 1 set here is
		/// also the default that ShouldSerializePressedContentOffset compares against.
		/// </summary>
		private int m_pressedContentOffset = Constants.DPIScaleX(1);

		public UIButton() : base((UIStyle)null, null) {
		}

		internal UIButton(UIStyle style, string name) : base(style, name) {
			m_layoutRules = LayoutBehaviorRules.MoveableAndSizeable;
		}

		internal override ElementInternalFlags DefaultFlags() {
			return ElementInternalFlags.IsFocusable | ElementInternalFlags.ClipContent | ElementInternalFlags.IsTabStop; 
		}

		protected internal override Size DefaultSize {
			get {
				return new Size(80, 20); 
			}
		}
#endregion
#region Public GetSet
		[XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIBrush PressedBackground {
			get {
				return GetClonedBackground(m_baseAppearance.Pressed, ElementState.Pressed);
			}
		}

		protected virtual bool ShouldSerializePressedBackground() {
			return m_baseAppearance.ShouldSerializeBrush(ElementState.Pressed);
		}

		public void ResetPressedBackground() {
			ResetBackground(ElementState.Pressed);
		}

		[XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIText PressedText {
			get { 
				return GetClonedText(m_baseAppearance.Pressed, ElementState.Pressed);
			}
			set { 
				SetClonedText(ElementState.Pressed, value);
			}
		}

		protected virtual bool ShouldSerializePressedText() {
			return m_baseAppearance.TextChanged(ElementState.Pressed);
		}

		public void ResetPressedText() {
			if (PressedText != null) { 
				PressedText.Reset ();
			}
		}
		#region State icons
		[XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIIcon PressedImage {
			get {
				return GetUIIcon(ElementState.Pressed);
			}
		}

		protected virtual bool ShouldSerializePressedImage() {
			if (m_stateImages == null) { 
				return false;
			}
			return m_stateImages.ShouldSerializeIcon(ElementState.Pressed);
		}

		public void ResetPressedImage () {
			if (m_stateImages != null) { 
				m_stateImages.ResetIcon (ElementState.Pressed, new EventHandler (OnStateIconPropertyChanged));
			}
		}
		#endregion

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsPressed {
			get {
				return HasFlags(ElementInternalFlags.Pressed);
			}
		}

		/// <summary>
		/// Write-only setter for the Pressed flag. Draw objects are rebuilt and the button
		/// repainted only when SetFlags reports a change.
		/// </summary>
		[XmlIgnore]
		public bool Check {
			set {
				if (this.SetFlags(ElementInternalFlags.Pressed, value)) { 
				ResetActualDrawObjects(Renvaren.UIElements.Internals.DrawObjects.Flags.DrawChanged);
					Invalidate ();
				}
			}
		}
			
		[XmlAttribute]
		public bool AutoCheck {
			get { 
				return HasFlags(LabelInternalFlags.AutoCheck);
			}
			set { 
				if (SetFlags(LabelInternalFlags.AutoCheck, value)) { 
					Invalidate();
				}
			}
		}

		protected virtual bool ShouldSerializeAutoCheck() {
			return (m_privateLabelFlags & LabelInternalFlags.AutoCheck) != 0;
		}

		[XmlAttribute]
		public int PressedContentOffset {
			get {
				return m_pressedContentOffset; 
			}
			set { 
				m_pressedContentOffset = value; 
			}
		}
		
		private bool ShouldSerializePressedContentOffset() {
			return m_pressedContentOffset != Constants.DPIScaleX(1);
		}
#endregion
#region Methods
		/// <summary>
		/// Toggles the pressed flag and returns the new state: an unpressed button becomes pressed
		/// and true is returned.
		/// </summary>
		protected virtual bool PerformCheck() {
			Check = !IsPressed;
			return IsPressed;
		}
			
		/// <summary>
		/// Does nothing while the button is hidden or disabled. The container's focused element
		/// must pass its validation before the click is raised, so a failing input blocks the
		/// click.
		/// </summary>
		public virtual void PerformClick() {
			if (Visible && Enabled) {
				if (ElementContainer != null) {
					UIControl oldElement = (ElementContainer.FocusedElement as UIControl);
					if (oldElement != null && !oldElement.DoValidation ()) 
						return;
				}
				OnClick(new UIMouseEventArgs(this));
			}
		}
#endregion
#region Event processing
		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect) {
			// With an offset of 1, a 0,0,80,20 rect becomes 1,1,80,20 and the content looks
			// sunken. Passive templates are drawn without the shift.
			if (IsPressed && (m_privateFlags & ElementInternalFlags.PassiveTemplate) == 0) {
				rect.X += m_pressedContentOffset;
				rect.Y += m_pressedContentOffset;
			}
			this.OnDrawImageAndText(e, rect, this.DisplayText, this.ImageToDraw);
		}

		/// <summary>
		/// Pressed state captured at mouse down, so that a canceled or non-latching release can put
		/// it back.
		/// </summary>
		static bool bOldCheck;
		protected override void OnMouseDown(UIMouseEventArgs e) {
			bOldCheck = IsPressed;
			// Plain buttons show pressed at once; AutoCheck and two-state buttons wait for the
			// release.
			if (!AutoCheck && (m_privateLabelFlags & LabelInternalFlags.IsTwoStateButton)
					!= LabelInternalFlags.IsTwoStateButton) {
				Check = !bOldCheck;
			}
			base.OnMouseDown(e);
		}

		protected internal override void OnMouseUp(UIMouseEventArgs e) {
			// A canceled release undoes the mouse-down change, and a plain button returns to its
			// prior state. An AutoCheck button toggles, and a non-AutoCheck two-state button is
			// left as it is.
			if (e.UpEventCanceled) {
				Check = bOldCheck;
			}
			else if (!AutoCheck) {
				if ((m_privateLabelFlags & LabelInternalFlags.IsTwoStateButton)
						!= LabelInternalFlags.IsTwoStateButton) {
					Check = bOldCheck;
				}
			}
			else {
				PerformCheck();
			}
			base.OnMouseUp(e);
		}

		protected override void OnKeyDown(KeyEventArgs e) {
			base.OnKeyDown(e);
			if(e.Handled)
			{
				return;
			}
			switch(e.KeyCode)
			{
				case System.Windows.Forms.Keys.Return: 
				case System.Windows.Forms.Keys.Space:
					// A plain button shows pressed while the key is held; the key is marked
					// handled in either case.
					if(!AutoCheck)
					{
						Check = true;
					}
					e.Handled = true;
					break;
			}
		}

		protected override void OnKeyUp(KeyEventArgs e) {
			base.OnKeyUp (e);
			if(e.Handled)
			{
				return;
			}
			switch(e.KeyCode)
			{
				case System.Windows.Forms.Keys.Return: 
				case System.Windows.Forms.Keys.Space:
					// The release mirrors the mouse path, and then the click is raised for both
					// kinds of button.
					if(!AutoCheck)
					{
						Check = false;
					}
					else
					{
						PerformCheck();
					}
					PerformClick();
					e.Handled = true;
					break;
			}
		}
#endregion
		internal override void SetDefaultAppearance (UIElementAppearance p, UIStyle style) { 
			style.DefaultColors.DefaultButtonAppearance(p, 1);
			// A negative theme radius keeps the current corner radius.
			if (style.Theme.DefaultCornerRadius >= 0) {
				m_roundedCornerRadius = (short)style.Theme.DefaultCornerRadius;
			}
			m_textAlignment = Alignment.Center;
		}
	
	}
	#endregion
}
