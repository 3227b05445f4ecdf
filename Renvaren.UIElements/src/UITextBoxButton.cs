namespace Renvaren.UIElements
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Xml;
	using System.Xml.Serialization;
	using Renvaren.Drawing;
	using Renvaren.UIElements.Resources;

	/// <summary>
	/// Small button with visible or invisible background.
	/// </summary>
	[DesignTimeVisible(false)]
	public class UITextBoxButton : UIButton
	{
		private TextBoxAction m_action;
		private HAlignment m_prevHorizontalAlignment = HAlignment.Center;
		private UITextBoxButtonVisibleMode m_visibleMode = UITextBoxButtonVisibleMode.Always;
		/// <summary>
		/// Constructor.
		/// </summary>
		public UITextBoxButton()
		{
			this.IsFocusable = false;
			this.VerticalAlignment = VAlignment.Center;
			this.HorizontalAlignment = HAlignment.Left;
			// Seeds the previous value so the first layout change compares against Left rather
			// than the field's initial Center.
			this.m_prevHorizontalAlignment = this.HorizontalAlignment;
		}
		/// <summary>
		/// Gets the default element size.
		/// </summary>
		protected internal override Size DefaultSize
		{
			get
			{
				// Fixed 16 by 16 size, not scaled for display resolution here.
				return new Size(16, 16);
			}
		}

		/// <summary>
		/// Layout was changed.
		/// </summary>
		/// <param name="arg">Event parameters.</param>
		protected override void OnLayoutChanged(System.EventArgs arg)
		{
			//adjust horizontal alignment
			if (this.m_prevHorizontalAlignment != this.HorizontalAlignment)
			{
				// A change away from Left or Right to Stretch or Center is turned into the
				// opposite side, so each such change flips the button between Left and Right.
				HAlignment hAlignment = this.HorizontalAlignment;
				if (this.m_prevHorizontalAlignment == HAlignment.Left)
				{
					if (this.HorizontalAlignment == HAlignment.Stretch ||
						this.HorizontalAlignment == HAlignment.Center)
						hAlignment = HAlignment.Right;
				}
				if (this.m_prevHorizontalAlignment == HAlignment.Right)
				{
					if (this.HorizontalAlignment == HAlignment.Stretch ||
						this.HorizontalAlignment == HAlignment.Center)
						hAlignment = HAlignment.Left;
				}
				// Recording the new value first means the assignment below, if it raises another
				// layout change, sees no difference and does not flip again.
				this.m_prevHorizontalAlignment = hAlignment;
				this.HorizontalAlignment = hAlignment;
			}
			base.OnLayoutChanged(arg);
		}

		/// <summary>
		/// Action to perform when the button is pressed.
		/// </summary>
		[XmlAttribute]
		[DefaultValue(TextBoxAction.None)]
		public TextBoxAction Action
		{
			get { return this.m_action; }
			set
			{
				m_action = value;
			}
		}
		/// <summary>
		/// Represents a mode of visibility
		/// </summary>
		[XmlAttribute]
		[DefaultValue(UITextBoxButtonVisibleMode.Always)]
		public UITextBoxButtonVisibleMode VisibleMode
		{
			get { return m_visibleMode; }
			set
			{
				if (m_visibleMode != value)
				{
					m_visibleMode = value;
					// Raised only on an actual change, so setting the same mode twice does not
					// notify.
					OnVisibleChanged(EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Check VisibleMode for default value.
		/// </summary>
		/// <returns>True if VisibleMode has non default value or False if has default.</returns>
		protected virtual bool ShouldSerializeVisibleMode()
		{
			// Always is the default, so only other modes are written out.
			return !(this.VisibleMode == UITextBoxButtonVisibleMode.Always);
		}
		/// <summary>
		/// Restore VisibleMode to default value.
		/// </summary>
		public virtual void ResetVisibleMode()
		{
			this.VisibleMode = UITextBoxButtonVisibleMode.Always;
		}
	}
}
