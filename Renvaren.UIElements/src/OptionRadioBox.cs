/*
 * Extends the check-box row so that radio rows sharing one item collection act as a mutually
 * exclusive group, and adds flags persisted as XML attributes. Checking a row through Checked
 * clears every other pressed radio row in the same collection and sets this row's button, all
 * inside one changing/changed event pair. A row outside any collection falls back to the plain
 * check-box behaviour.
 */
namespace Renvaren.UIElements
{
	using System.ComponentModel;
	using System.Drawing;
	using System.Xml;
	using System.Xml.Serialization;
	///<exclude/>
	public class OptionRadioBox : OptionCheckBox
	{
		[XmlAttribute]
		[DefaultValue(false)]
		///<exclude/>
		public bool AutoBackOnPrevPage
		{
			// True only when every bit of the flag is set in m_flags.
			get { return (ushort)(m_flags & InternalOptionItemFlags.AutoBackOnPrevPage) == (ushort)InternalOptionItemFlags.AutoBackOnPrevPage; }
			set
			{
				if (value)
					m_flags |= InternalOptionItemFlags.AutoBackOnPrevPage;
				else
					m_flags &= ~InternalOptionItemFlags.AutoBackOnPrevPage;
			}
		}
		[XmlAttribute]
		[DefaultValue(false)]
		///<exclude/>
		public bool ModifyParentsLabel
		{
			get { return (ushort)(m_flags & InternalOptionItemFlags.ModifyParentsLabel) == (ushort)InternalOptionItemFlags.ModifyParentsLabel; }
			set
			{
				if (value)
					m_flags |= InternalOptionItemFlags.ModifyParentsLabel;
				else
					m_flags &= ~InternalOptionItemFlags.ModifyParentsLabel;
			}
		}
		[XmlAttribute]
		[DefaultValue(false)]
		///<exclude/>
		public bool ModifyParentsText
		{
			get { return (ushort)(m_flags & InternalOptionItemFlags.ModifyParentsText) == (ushort)InternalOptionItemFlags.ModifyParentsText; }
			set
			{
				if (value)
					m_flags |= InternalOptionItemFlags.ModifyParentsText;
				else
					m_flags &= ~InternalOptionItemFlags.ModifyParentsText;
			}
		}
		[XmlIgnore]
		///<exclude/>
		public override bool Checked
		{
			get
			{
				return base.Checked;
			}
			set
			{
				bool oldValue = Checked;
				if (oldValue != value)
				{
					if (ParentCollection != null)
					{
						UIOptionItemChangingEventArgs args = new UIOptionItemChangingEventArgs(this, oldValue, value);
						OnItemChanging(args);
						if (args.Cancel) return;
						value = (bool)args.NewValue;
						// For example, with rows A (pressed), B and C, setting B.Checked to true
						// clears A and presses B; setting A.Checked to false clears A and leaves
						// the others as they were.
						for (int i = 0; i < ParentCollection.Count; i++)
						{
							OptionLabel label = ParentCollection[i];
							if (label is OptionRadioBox)
							{
								UIElement elm = label.RightControl;
								if (elm != null && elm is UIButton)
								{
									// Other rows are cleared whatever the new value is, and are
									// repainted only if they were pressed.
									if (label != this)
									{
										if (((UIButton)elm).IsPressed)
										{
											((UIButton)elm).Check = false;
											label.Invalidate();
										}
									}
									else
									{
										((UIButton)elm).Check = value;
										label.Invalidate();
									}
								}
							}
						}
						OnItemChanged(new UIOptionActionEventArgs(this));
					}
					else
					{
						// The base setter raises its own changing and changed events, so none are
						// raised here.
						base.Checked = value;
					}
					Invalidate();
				}
			}
		}
		///<exclude/>
		protected override UIElement OnCreateElement()
		{
			UIRadioButton control = new UIRadioButton();
			control.CheckAlign = Renvaren.Drawing.Alignment.MiddleRight;
			control.IsFocusable = false;
			control.AutoSize = false;
			Size sz = control.CheckedButtonImage != null ? control.CheckedButtonImage.Size : control.DefaultSize;
			control.AddBorderAndPadding(ref sz);
			control.FocusedBackground.BorderThickness = 0;
			control.Layout = new ElementLayout(HAlignment.Right, VAlignment.Center, Thickness.Empty, sz);
			return control;
		}
	}
}
