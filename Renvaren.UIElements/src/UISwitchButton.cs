/*
 * A check box drawn as a two-state switch. It sizes itself, checks on click, puts the switch image
 * on the left and takes its state images from the current theme's switch-button bitmaps. Each
 * ShouldSerialize method compares an image with the theme's image for that state, so only images
 * that differ are saved. Each Reset method puts back the theme's image.
 */
using System.Xml.Serialization;
using Renvaren.UIElements.Themes;
using Renvaren.Drawing;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Displays a switch button that allows user to select from two states in mobile device.
	/// </summary>
	public class UISwitchButton: UICheckBox
	{

		public UISwitchButton()
		{
			SetFlags(ElementInternalFlags.AutoSizeMode, true);
			// The flags are OR-ed into the existing label flags, so any flags already set there
			// are kept.
			this.m_privateLabelFlags |= LabelInternalFlags.AutoCheck | LabelInternalFlags.IsTwoStateButton;
			this.m_layoutRules = LayoutBehaviorRules.Moveable;
			this.m_boxAlignment = Renvaren.Drawing.Alignment.Left;
			// The state images come from the theme that is current when the button is constructed.
			this.m_bitmap = UIThemeManager.CurrentTheme.SwitchButtonBitmaps.StateIcons;
		}

		protected override bool ShouldSerializeCheckAlign()
		{
			// Left is the alignment set in the constructor, so only other alignments are
			// serialized.
			return m_boxAlignment != Alignment.Left;
		}

		protected override bool ShouldSerializeCheckedBoxImage() 
		{
			return !UIThemeManager.CurrentTheme.StateIconsEqual(CheckedBoxImage, this, CheckBoxType.Checked);
		}

		public override void ResetCheckedBoxImage() 
		{
			CheckedBoxImage = UIThemeManager.CurrentTheme.SwitchButtonBitmaps.StateIcon(CheckBoxType.Checked);
		}

		protected override bool ShouldSerializeUncheckedBoxImage() 		
		{
			return !UIThemeManager.CurrentTheme.StateIconsEqual(UncheckedBoxImage, this, CheckBoxType.Unchecked);
		}

		public override void ResetUncheckedBoxImage() 	
		{
			UncheckedBoxImage = UIThemeManager.CurrentTheme.SwitchButtonBitmaps.StateIcon(CheckBoxType.Unchecked);
		}

		protected override bool ShouldSerializeDisabledCheckBoxImage() 
		{
			return !UIThemeManager.CurrentTheme.StateIconsEqual(DisabledCheckBoxImage, this, CheckBoxType.Disabled);
		}

		public override void ResetDisabledCheckBoxImage() 
		{
			DisabledCheckBoxImage = UIThemeManager.CurrentTheme.SwitchButtonBitmaps.StateIcon(CheckBoxType.Disabled);
		}

		protected override bool ShouldSerializeIndeterminatedCheckBoxImage() 
		{
			return !UIThemeManager.CurrentTheme.StateIconsEqual(IndeterminatedCheckBoxImage, this, CheckBoxType.Indeterminated);
		}

		public override void ResetIndeterminatedCheckBoxImage() 
		{
			IndeterminatedCheckBoxImage = UIThemeManager.CurrentTheme.SwitchButtonBitmaps.StateIcon(CheckBoxType.Indeterminated);
		}

		internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
		{
			base.SetDefaultAppearance (p, style);
			// This runs after the base call, so right-aligned text replaces whatever alignment the
			// base appearance set.
			this.m_textAlignment = Alignment.Right;
		}
	}
}
