/*
 * Wraps a UIColorPicker combo box in a form control and exposes its settings as the control's own
 * properties. Each property forwards its get and set to the picker, or to the color list inside
 * the picker's ColorForm drop-down, and keeps no value of its own.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;

namespace Renvaren.UIElements.Controls
{
	public class UIColorPickerControl : UIBaseComboBoxControl
	{

		#region "constructors"

		/// <summary>
		/// Builds the UIColorPicker that every property below forwards to and hands it to the base
		/// constructor.
		/// </summary>
		public UIColorPickerControl()
			: base(new UIColorPicker())
		{
		}

		#endregion


		#region "Native Elements"

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public UIColorPicker ComboBoxElement
		{
			// The cast throws InvalidCastException if m_comboBox holds anything other than a
			// UIColorPicker.
			get { return (UIColorPicker)m_comboBox; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public UIColorForm DropDownElement
		{
			// Each read goes back through ComboBoxElement, so it returns whatever ColorForm the
			// picker holds at that moment.
			get { return this.ComboBoxElement.ColorForm; }
		}

		#endregion

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public ColorObject ColorObject
		{
			get { return this.ComboBoxElement.ColorObject; }
			set { this.ComboBoxElement.ColorObject = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Color Color
		{
			get { return this.ComboBoxElement.Color; }
			set { this.ComboBoxElement.Color = value; }
		}
		
		public Size DropDownColorBoxSize
		{
			// Drop-down settings are written straight into the form's ColorListElement.
			get { return this.DropDownElement.ColorListElement.ColorBoxSize; }
			set { this.DropDownElement.ColorListElement.ColorBoxSize = value; }
		}

		public ColorPickerMode DropDownColorMode
		{
			get { return this.DropDownElement.ColorListElement.ColorMode; }
			set { this.DropDownElement.ColorListElement.ColorMode = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public ColorList CustomColorList
		{
			get { return this.DropDownElement.ColorListElement.CustomColorList; }
			set { this.DropDownElement.ColorListElement.CustomColorList = value; }
		}

		public bool ShowDropDownColorName
		{
			get { return this.DropDownElement.ColorListElement.ShowColorName; }
			set { this.DropDownElement.ColorListElement.ShowColorName = value; }
		}

		public bool EnableColorHistory
		{
			get { return this.ComboBoxElement.EnableColorHistory; }
			set { this.ComboBoxElement.EnableColorHistory = value; }
		}
	}
}
