/*
 * Shows a boolean option as a right-aligned switch control instead of a check box, with full-row
 * checking turned off.
 */
namespace Renvaren.UIElements
{
	using System.Drawing;
	using System.Xml.Serialization;
	///<exclude/>
	public class OptionSwitchButton : OptionCheckBox
	{
		///<exclude/>
		public OptionSwitchButton()
		{
			m_flags &= ~InternalOptionItemFlags.FullRowCheck;
		}
		///<exclude/>
		protected override UIElement OnCreateElement()
		{
			UISwitchButton control = new UISwitchButton();
			control.IsFocusable = false;
			control.AutoSize = false;
			Size sz = Size.Empty;
			
			if (control.CheckedBoxImage != null)
			{
				sz = control.CheckedBoxImage.Size;
				// The image size is scaled back down on high-DPI displays; for example, an 80 by
				// 40 image at a scale of 2.0 is laid out as 40 by 20.
				if (Constants.X_DPIScale > 1) // adjust for display resolution
				{
					sz.Width = (int)(sz.Width / Constants.X_DPIScale);
					sz.Height = (int)(sz.Height / Constants.Y_DPIScale);
				}
			}
			else
				sz = control.DefaultSize;
			control.FocusedBackground.BorderThickness = 0;

			control.AddBorderAndPadding(ref sz);
			control.Layout = new ElementLayout(HAlignment.Right, VAlignment.Center, Thickness.Empty, sz);
			return control;
		}
	}
}
