/*
 * Presents a boolean option row whose state lives in the UICheckBox it creates as its right-hand
 * control, not in a field of its own. Reads of Checked go to that button's pressed state. Writes
 * first pass through the item-changing event, which may cancel or replace the value, then reach
 * the button and raise the changed event.
 */
namespace Renvaren.UIElements
{
	using System.ComponentModel;
	using System.Drawing;
	using System.Xml;
	using System.Xml.Serialization;
	///<exclude/>
	public class OptionCheckBox : OptionLabel
	{
		///<exclude/>
		public OptionCheckBox()
		{
			// Check boxes start with FullRowCheck on; OptionSwitchButton's constructor runs after
			// this one and clears it again.
			m_flags = (InternalOptionItemFlags)((ushort)m_flags | (ushort)InternalOptionItemFlags.FullRowCheck);
		}

		[XmlAttribute]
		[DefaultValue(false)]
		///<exclude/>
		public virtual bool Checked
		{
			get
			{
				UIElement elm = this.RightControl;
				// With no button yet, Checked reads true, so setting true is then a no-op.
				if (elm == null || !(elm is UIButton))
					return true;

				return ((UIButton)elm).IsPressed;			
			}
			set
			{
				bool oldValue = Checked;
				if (oldValue != value)
				{
					UIOptionItemChangingEventArgs args = new UIOptionItemChangingEventArgs(this, oldValue, value);
					OnItemChanging(args);
					if (args.Cancel) return;
					value = (bool)args.NewValue;
					UIElement elm = this.RightControl;
					if (elm != null && elm is UIButton)
					{
						((UIButton)elm).Check = value;
						this.Invalidate();
					}
					OnItemChanged(new UIOptionActionEventArgs(this));
				}
			}
		}

		[XmlIgnore]
		///<exclude/>
		public bool FullRowCheck
		{
			get { return (ushort)(m_flags & InternalOptionItemFlags.FullRowCheck) != 0; }
			set
			{
				if (value)
					m_flags |= InternalOptionItemFlags.FullRowCheck;
				else
					m_flags &= ~InternalOptionItemFlags.FullRowCheck;
			}
		}

		///<exclude/>
		protected override UIElement OnCreateElement()
		{
			UICheckBox control = new UICheckBox();
			control.CheckAlign = Renvaren.Drawing.Alignment.MiddleRight;
			control.IsFocusable = false;
			control.AutoSize = false;
			control.FocusedBackground.BorderThickness = 0;
			Size sz = control.CheckedBoxImage != null ? control.CheckedBoxImage.Size : control.DefaultSize;
			control.AddBorderAndPadding(ref sz);
			control.Layout = new ElementLayout(HAlignment.Right, VAlignment.Center, Thickness.Empty, sz);
			return control;
		}
	}
}
