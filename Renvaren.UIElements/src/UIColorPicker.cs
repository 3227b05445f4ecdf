/*
 * Combo box that shows the selected color in a UIColorItem and drops down a UIColorForm to pick
 * one. The current choice lives in m_selectedColorObject, and the ColorObject and Color setters
 * copy it into the label. Dropping down builds and sizes the form and preselects the current
 * color. A committed pick in the form closes the drop-down and stores the list's selected object,
 * and closing up copies the list's selected color into Color.
 */
namespace Renvaren.UIElements
{
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Xml.Serialization;
	using System.Xml;
	using System.Drawing;

	using Renvaren.UIElements.Templates;
	using Renvaren.UIElements.Themes;

	public class UIColorPicker : UIBaseComboBox
	{
		private ColorObject m_selectedColorObject = UIElements.ColorObject.Empty;

		#region Properties
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIColorForm ColorForm
		{
			// Yields null whenever the drop-down content is not a UIColorForm.
			get { return (this.DropDownContent is UIColorForm) ? this.DropDownContent as UIColorForm : null; }
			set { this.DropDownContent = value; }
		}

		protected UIColorItem ColorLabel
		{
			get
			{
				UIControl cn = this.ContentElement;
				return (cn != null && cn is UIColorItem) ? cn as UIColorItem : null;
			}
			set
			{
				this.ContentElement = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ColorObject ColorObject
		{
			get
			{
				return m_selectedColorObject;
			}
			set
			{
				m_selectedColorObject = value;
				UIColorItem label = this.ColorLabel;
				if (label != null)
				{
					label.Color = m_selectedColorObject.Color;
					label.Text = m_selectedColorObject.ToString();
				}
				this.Invalidate();
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Color Color
		{
			get
			{
				return m_selectedColorObject.Color;
			}
			// Nothing happens when the color is unchanged. With a form, the name comes from the
			// form's lookup; a color with no match is named from its channels, so (255, 128, 0)
			// becomes "RGB(255,128,0)". The exact value is then stored over the object's color.
			set
			{
				if (m_selectedColorObject.Color != value)
				{
					UIColorForm form = this.ColorForm;
					if (form != null)
						m_selectedColorObject = form.ColorToObject(value);
					
					if(m_selectedColorObject.IsEmpty)
						m_selectedColorObject.ColorName = string.Format("RGB({0},{1},{2})", value.R, value.G, value.B);
					
					m_selectedColorObject.Color = value;
					UIColorItem label = this.ColorLabel;
					if (label != null)
					{
						label.Color = m_selectedColorObject.Color;
						label.Text = m_selectedColorObject.ColorName;
						this.Invalidate();
					}
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text
		{
			get
			{
				return m_selectedColorObject.ColorName;
			}
			set
			{
				m_selectedColorObject.ColorName = value;
			}
		}

		/// <summary>
		/// Reads false and ignores writes while the drop-down content is not a UIColorForm.
		/// </summary>
		[XmlAttribute, DefaultValue(true)]
		public bool EnableColorHistory
		{
			get
			{
				UIControl cnt = this.DropDownContent;
				if (cnt != null && cnt is UIColorForm)
					return (cnt as UIColorForm).EnableColorHistory;
				else
					return false;
			}
			set
			{
				UIControl cnt = this.DropDownContent;
				if (cnt is UIColorForm)
					(cnt as UIColorForm).EnableColorHistory = value;
			}
		}
		#endregion

		protected override UIControl CreateContentElement()
		{
			UIColorItem auto = new UIColorItem();
			auto.Layout = new ElementLayout(0, 0, base.ArrowElement.Width, 0);
			auto.Text = this.ToString();
			auto.IsFocusable = false;
			return auto;
		}
		/// <summary>
		/// Subscribing to ColorChanged is how committed picks in the form reach OnColorChanged.
		/// </summary>
		protected override UIControl CreateDropDownContent()
		{
			UIColorForm ret = new UIColorForm();
			ret.ColorChanged += new SelectedIndexChangedEventHandler(this.OnColorChanged);
			return ret;
		}

		/// <summary>
		/// Acts only on mouse and Return picks. A selected entry with zero alpha that carries its
		/// own color list takes that list's first color instead.
		/// </summary>
		private void OnColorChanged(object sender, SelectedIndexChangedEventArgs e)
		{
			if (e.ChangeAction == ChangeAction.Mouse || e.ChangeAction == ChangeAction.Return)
			{
				UIColorList list = this.ColorForm.ColorListElement;
				this.DroppedDown = false;
				ColorObject newColorObj = list.SelectedColorObject;
				if (!newColorObj.IsEmpty)
				{
					newColorObj.Color = list.SelectedColor;
					if (newColorObj.Color.A == 0 && newColorObj.ColorList != null && newColorObj.ColorList.Count > 0)
						newColorObj.Color = newColorObj.ColorList[0];

					this.ColorObject = newColorObj;
				}
			}
		}

		#region Overrited funcions (called from DesignTime)

		public override string ToString()
		{
			return m_selectedColorObject.ToString();
		}

		/// <summary>
		/// The form is built and the current color preselected before the base call; its width is
		/// at least the form's desired width and its height a DPI-scaled 170. Focus moves to the
		/// list only after the base call.
		/// </summary>
		protected override void OnDroppingDown(CancelEventArgs args)
		{
			UIColorForm color = this.ColorForm;
			if (color != null)
			{
				color.InitializeComponent(Size.Empty);
				color.ColorListElement.SelectColor(this.Color, true, 0);
				int width = this.Width;
				int formDesired = color.DesiredSize.Width;
				if (width < formDesired)
					width = formDesired;
				color.Size = new Size(width, Constants.DPIScaleY(170));
			}
			base.OnDroppingDown(args);
			if (color != null)
				color.ColorListElement.Focus();
		}

		/// <summary>
		/// The list's selection is copied into Color before the base close-up logic runs.
		/// </summary>
		protected override void OnCloseUp(EventArgs args)
		{
			UIColorForm color = this.ColorForm;
			if (color != null)
				this.Color = color.ColorListElement.SelectedColor;

			base.OnCloseUp(args);
		}
		/// <summary>
		/// Padding is written out only when it differs from the DPI-scaled 2, 2, 0, 2.
		/// </summary>
		protected override bool ShouldSerializePadding()
		{
			return Padding != Constants.DPIScaleThickness(2, 2, 0, 2);
		}

		internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
		{
			base.SetDefaultAppearance(p, style);
			Padding = new Thickness(2, 2, 0, 2);
		}
		#endregion

	}

}
