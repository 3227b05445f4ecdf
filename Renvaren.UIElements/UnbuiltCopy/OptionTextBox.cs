using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;

namespace Renvaren.UIElements
{
	/// <summary>
	/// OptionTextBox
	/// </summary>
	public class OptionTextBox : OptionLabel
	{
		/// <summary>
		/// Constructs new instance of the OptionTextBox class.
		/// </summary>
		public OptionTextBox()
		{
		}


		#region Public properties

		/// <summary>
		/// Gets or sets value indicating whether right control is in the edit mode
		/// </summary>
		/// <value>true, if right control is in the edit mode</value>
		[XmlIgnore]
		public bool EditMode
		{
			// Tracked by a flag rather than by the text box's visibility, so it stays true even
			// when there is no text box.
			get { return (m_flags & InternalOptionItemFlags.IsInEditMode) == InternalOptionItemFlags.IsInEditMode; }
			set
			{
				if (EditMode != value)
				{
					UITextBox tb = (UITextBox)RightControl;

					// Entering edit mode is ignored on a disabled row, but leaving it always
					// clears the flag.
					if (value && Enabled)
					{
						m_flags |= InternalOptionItemFlags.IsInEditMode;

						if (tb != null)
						{
							// The text box may not have been attached yet; it is hosted in its
							// parent's control before being shown.
							if (tb.m_control == null && tb.m_parent != null && tb.m_parent.m_control != null)
								tb.SetContainer(tb.m_parent.m_control, tb.m_parent);

							tb.ResetFlags(ElementInternalFlags.Template);

							// Loads the stored title rather than Text, which reads back from the
							// text box while editing.
							tb.Text = m_title;
							// Puts the caret after the last character.
							tb.SelectionStart = tb.Text.Length;
							tb.Multiline = WrapText;
							tb.Visible = true;
							tb.Focus();
						}
					}
					else
					{
						m_flags &= ~(InternalOptionItemFlags.IsInEditMode);

						if (tb != null && tb.ElementIsVisible)
						{
							// Commits the edited text through the Text setter, so ItemChanging may
							// cancel or replace it. This runs after the flag is cleared, so Text
							// no longer reads the box.
							this.Text = tb.Text;
							tb.SetFlags(ElementInternalFlags.Template);
							tb.Visible = false;
							tb.Parent.Focus();

							// An AutoHeight row lets the view remeasure it, and returns without
							// the Invalidate below.
							if ((m_flags & InternalOptionItemFlags.AutoHeight) != InternalOptionItemFlags.None)
							{
								UIOptionView view = (UIOptionView)tb.Parent;
								if (view != null)
								{
									if (view.RecalculateAutoSizes(this))
										m_flags |= InternalOptionItemFlags.IsAutoSizeDirty;

									return;
								}
							}
						}
					}

					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the character to use to obscure keystrokes in the item, which is in the edit mode
		/// </summary>
		[System.ComponentModel.DefaultValue('\0')]
		[XmlAttribute]
		public char PasswordChar
		{
			// Assumes the right element is a text box; with none this throws.
			get { return ((UITextBox)RightControl).PasswordChar; }
			set
			{
				((UITextBox)this.RightControl).PasswordChar = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets text to display from this option item.
		/// </summary>
		/// <value>Text to display</value>
		internal override string DisplayText
		{
			get 
			{
				UITextBox tb = (UITextBox)RightControl;
				// Masked text always shows six characters, so its real length stays hidden. An
				// empty title is shown as it is, so the placeholder can appear.
				if (tb != null && tb.PasswordChar != '\0' && !(string.IsNullOrEmpty(m_title)))
				{
					return new string(tb.PasswordChar, 6);
				}

				return m_title;
			}
		}
		
		/// <summary>
		/// Gets or sets text of this item.
		/// </summary>
		[XmlAttribute]
		public override string Text
		{
			get 
			{
				UITextBox tb = (UITextBox)RightControl;
				return (tb != null && EditMode) ? tb.Text : ((null != m_title) ? m_title : string.Empty); 
			}
			set 
			{
				if (m_title != value)
				{
					// Handlers see the old and new value and may cancel the change or replace the
					// new value.
					UIOptionItemChangingEventArgs args = new UIOptionItemChangingEventArgs(this, m_title, value);
					this.OnItemChanging(args);
					if (args.Cancel)
						return;

					// The value may have been replaced by a handler, so it is read back from the
					// event args.
					value = (string)args.NewValue;					
					m_title = value;
					UITextBox tb = (UITextBox)RightControl;
					if (tb != null) tb.Text = value;

					if ((m_flags & InternalOptionItemFlags.AutoHeight) != InternalOptionItemFlags.None)
					{
						this.RefreshAutoHeight();
					}
					else
					{
						this.Invalidate();
					}

                    // Raised only after the title, the box and the layout are all updated.
                    this.OnItemChanged(new UIOptionActionEventArgs(this));					
				}
			}
		}

		/// <summary>
		/// Gets UITextBox element, which is placed on the right side of the option item.
		/// </summary>
		public UITextBox TextBoxElement
		{
			get
			{
				return (UITextBox)RightControl;
			}
		}

		/// <summary>
		/// Gets or sets text to display when the item value is empty.
		/// </summary>
		/// <value>Default display text</value>
		[System.ComponentModel.DefaultValue("")]
		[XmlAttribute]
		public string DefaultText
		{
			get
			{
				UITextBox tb = (UITextBox)this.RightControl;
				// Without a text box this returns null, despite the "" default.
				return null == tb ? null : tb.DefaultText;
			}
			set
			{
				UITextBox tb = (UITextBox)this.RightControl;
				if (null != tb) tb.DefaultText = value;
			}
		}

		#endregion


		#region Protected methods

		/// <summary>
		/// Called from constructor to create right element.
		/// </summary>
		/// <returns></returns>
		protected override UIElement OnCreateElement()
		{
			UITextBox tb = new UITextBox();
			tb.Visible = false;
			tb.BorderThickness = 0;
			tb.Padding = new Thickness(2, 0);
			tb.BackColor = Color.Transparent;			
			tb.DefaultTextColor = Color.DarkGray;

			UIBrush fb = tb.FocusedBackground;
			fb.BorderThickness = 1;
			fb.BackColor = Color.White;
			fb.BorderColor = Color.DarkGray;

			tb.Multiline = false;
			tb.EnableScroll = false;
			tb.Font = null;

			int bt = tb.BorderThickness;
			Thickness pd = tb.Padding;
			// Negative margins pull the box out by its border and padding, so its text lines up
			// with the row's own text when it is shown.
			Thickness style = new Thickness(-(bt + pd.Left), -(bt + pd.Top), -(bt + pd.Right), -(bt + pd.Bottom));
			tb.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, style, Size.Empty);

			return tb;
		}

		/// <summary>
		/// Notifies an UIOptionItem that its control was selected/deselected.
		/// </summary>
		/// <param name="bSelected"></param>
		protected internal override void OnSelectionChanged(bool bSelected)
		{
			// Selecting the row starts editing, and deselecting it commits the edit.
			this.EditMode = bSelected;
		}

		/// <summary>
		/// Draws a rightmost part of the item.
		/// </summary>
		/// <param name="e">UIPaintEventArgs</param>
		/// <param name="rect">Rectangle to paint into</param>
		/// <param name="pos">Current mouse position in the control's space</param>
		protected internal override void DrawRightControl(UIPaintEventArgs e, Rectangle rect, Point pos)
		{
			// When not editing, the box is drawn only to show placeholder text over an empty
			// value.
			if (EditMode || (string.IsNullOrEmpty(Text) && !string.IsNullOrEmpty(DefaultText)))
				base.DrawRightControl(e, rect, pos);
		}

		#endregion
	}
}
