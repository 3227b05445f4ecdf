using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;

using Renvaren.UIElements.Themes;
using Renvaren.UIElements.Templates;
using Renvaren.Drawing;
using Renvaren.Controls;

namespace Renvaren.UIElements
{
	/// <summary>
	///	Represents a Windows colorpicker control.
	/// </summary>
	public class UIColorPicker : UIBaseComboBox
	{
		ColorObject m_selectedColorObject = ColorObject.Empty;

		/// <summary>
		/// Gets the pressed color form.
		/// </summary>
		///	<value>The child color form that relates to the style this object is using.</value>
		///	<exclude/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIColorForm ColorForm { get { return (DropDownContent != null) && DropDownContent is UIColorForm ? DropDownContent as UIColorForm : null; } set { DropDownContent = value; } }
		/// <summary>
		/// The child element for which this element determines position and layout.
		/// </summary>
		///	<exclude/>
		protected UIColorItem ColorLabel { get { UIControl c = ContentElement; return (c != null) && c is UIColorItem ? c as UIColorItem : null; } set { ContentElement = value; } }

		/// <summary>
		/// Gets or sets the colorpicker <see cref="Renvaren.UIElements.ColorObject">Color Object</see>
		/// </summary>
		/// <value>Returns <see cref="Renvaren.UIElements.ColorObject">Color Object</see> for currently selected color</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ColorObject ColorObject
		{
			get { return m_selectedColorObject; }
			set { m_selectedColorObject = value; if (ColorLabel != null) { ColorLabel.Color = m_selectedColorObject.Color; ColorLabel.Text = m_selectedColorObject.ToString(); } Invalidate(); }
		}

		/// <summary>
		/// Gets or sets the colorpicker Color.
		///	If color is changed, selected color item is cleared.
		/// </summary>
		/// <value>Returns Color of the colorpicker</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Color Color
		{
			get { return m_selectedColorObject.Color; }
			set
			{
				if (m_selectedColorObject.Color != value)
				{
					UIColorForm cfchild = ColorForm;
					if(cfchild != null)
						m_selectedColorObject = cfchild.ColorToObject(value);
					if (m_selectedColorObject.IsEmpty)
						m_selectedColorObject.ColorName = String.Format("RGB({0},{1},{2})", value.R, value.G, value.B);
					m_selectedColorObject.Color = value;
					if (ColorLabel != null)
					{
						ColorLabel.Color = m_selectedColorObject.Color;
						ColorLabel.Text = m_selectedColorObject.ColorName;
						Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// Overrides <see cref="M:Renvaren.UIElements.UIBaseComboBox.ToString">ToString</see>. Gets the text of the colorpicker.
		///	If color is changed (via ColorObj or Color methods), selected color item is cleared.
		/// </summary>
		/// <value>Returns <see cref="M:Renvaren.UIElements.UIBaseComboBox.ToString">Selected Text</see>.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text
		{
			get { return m_selectedColorObject.ColorName; }
			set { m_selectedColorObject.ColorName = value; }
		}

		/// <summary>Gets or sets delling color history state</summary>
		/// <value>Returns <see cref="UIColorForm.EnableColorHistory">EnableColorHistory</see></value>
		[DefaultValue(true), System.Xml.Serialization.XmlAttribute]
		public bool EnableColorHistory { get { UIControl c = DropDownContent; return (c != null) && c is UIColorForm ? ((c as UIColorForm).EnableColorHistory) : false; } set { UIControl c = DropDownContent; if (c is UIColorForm) ((c as UIColorForm).EnableColorHistory) = value; } }

		#region UIElement Overrides

		///	<exclude/>
		protected override UIControl CreateContentElement()
		{
			return new UIColorItem() { Layout = new ElementLayout(0, 0, ArrowElement.Width, 0), Text = ToString(), IsFocusable=false};
		}
		///	<exclude/>
		protected override UIControl CreateDropDownContent()
		{
			UIColorForm pressed = new UIColorForm();
			pressed.ColorChanged += new Renvaren.Controls.SelectedIndexChangedEventHandler(OnColorChanged);
			return pressed;
		}

		///	<private/>
		private void OnColorChanged(object sender, SelectedIndexChangedEventArgs e)
		{
			if (e.ChangeAction == ChangeAction.Mouse || e.ChangeAction == ChangeAction.Return)
			{
				UIColorList cl = ColorForm.ColorListElement;
				DroppedDown = false;
				ColorObject cobj;
				cobj = cl.SelectedColorObject;
				if (!cobj.IsEmpty)
				{
					cobj.Color = cl.SelectedColor;
					if (cobj.Color.A == 0)
						if (cobj.ColorList != null && cobj.ColorList.Count > 0)
							cobj.Color = cobj.ColorList[0];

					ColorObject = cobj;
				}
			}
		}

		/// <summary>
		/// Returns a string that represents this object <see cref="Renvaren.UIElements.Themes.UIPressedItem.Text">Text</see> and <see cref="M:Renvaren.UIElements.UIBaseComboBox.ToString">SelectedValue</see> properties.
		/// </summary>
		/// <returns>Select color</returns>
		public override string ToString()
		{
			return m_selectedColorObject.ToString();
		}

		///	<exclude/>
		protected override void OnDroppingDown(System.ComponentModel.CancelEventArgs args)
		{
			UIColorForm frm = ColorForm;
			if(frm != null)
			{
				frm.InitializeComponent(Size.Empty);
				frm.ColorListElement.SelectColor( Color, true, 0);
				int actWidth = Width;
				int minWidth = frm.DesiredSize.Width;
				if(actWidth < minWidth) actWidth = minWidth;
				frm.Size = new Size(actWidth, Renvaren.Controls.Constants.DPIScaleY(170));
			}
			base.OnDroppingDown (args);
			if(frm != null)
				frm.ColorListElement.Focus();
		}
		
		///	<exclude/>
		protected override void OnCloseUp(EventArgs args)
		{
			UIColorForm frm = ColorForm;
			if(frm != null)
				Color = frm.ColorListElement.SelectedColor;
			base.OnCloseUp (args);

		}
		#endregion

		///	<exclude/>
		protected override bool ShouldSerializePadding()
		{
			return Padding != Renvaren.Controls.Constants.DPIScaleThickness(2, 2, 0, 2);
		}
		
		///	<exclude/>
		internal override void SetDefaultAppearance(Renvaren.UIElements.Themes.UIElementAppearance p, Renvaren.UIElements.Themes.UIStyle style)
		{
			base.SetDefaultAppearance(p, style);
			Padding = new Thickness(2, 2, 0, 2);
		}
	}

}
