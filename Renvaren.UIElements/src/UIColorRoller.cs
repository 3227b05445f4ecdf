// Type: Renvaren.UIElements.UIColorRoller

using System;
using System.Xml.Serialization;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Renvaren.UIElements.Themes;

namespace Renvaren.UIElements
{
	public class UIColorRoller : UIRoller
	{
		private ColorInterface m_colorInterface;

		public UIColorRoller()
		{
			BindingContext = new System.Windows.Forms.BindingContext();
		}

		protected override void OnInitializeStyle(UIStyle style, string styleName)
		{
			// The colour interface must exist before the base style setup, which can create data
			// templates through CreateDefaultDataTemplate.
			m_colorInterface = new ColorInterface(this, ColorPickerMode.SimpleList, ColorInterface.DefaultColorBoxSize);
			base.OnInitializeStyle(style, styleName);
			// This forces a layout pass with the colour templates in place.
			SetFlags(ElementInternalFlags.LayoutUpdated, true);
		}

		internal ColorInterface Interface
		{
			get { return m_colorInterface; }
		}

		/// <summary>
		/// gets or sets the selected color in its object form
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual ColorObject SelectedColorObject
		{
			get { return m_colorInterface.GetSelectedColorObject(BindingManager); }
			// A null value throws, because .Color is read with no check.
			set { SelectColor(value.Color, true, 0); }
		}

		/// <summary>
		/// gets or sets the selected color from object
		/// </summary>
		[XmlIgnore()]
		public virtual Color SelectedColorValue
		{
			get { return m_colorInterface.GetSelectedColor(BindingManager); }
			set { SelectColor(value, true, 0); }
		}

		/// <summary>
		/// gets the name of the selected color
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string SelectedColorName
		{
			// A missing name is returned as an empty string, never as null.
			get { ColorObject o = this.SelectedColorObject; return (o.ColorName != null) ? o.ColorName : String.Empty; }
		}

		/// <summary>
		/// Selects specific color in the color roller
		/// </summary>
		/// <param name="value">color to select</param>
		/// <param name="ensureVisible">should the roller scroll to make the color visible</param>
		/// <param name="animationDelay">time to take for animation, 0 to scroll immediately</param>
		public void SelectColor(Color value, bool ensureVisible, int animationDelay)
		{
			m_colorInterface.SelectColor(BindingManager, value, ensureVisible, animationDelay);
		}

		/// <summary>
		/// gets or sets the size of the colored box
		/// </summary>
		/// <example>
		/// <code lang="XML">
		/// &lt;ColorPicker colorBoxSize="40,0"/&gt;
		/// </code>
		/// <code lang="CS">
		/// ColorPicker.ColorBoxSize = new Size(40, 0);
		/// </code>
		/// <code lang="VB">
		/// ColorPicker.ColorBoxSize = new Size(40, 0);
		/// </code>
		/// </example>
		[XmlAttribute()]
		public Size ColorBoxSize
		{
			get { return m_colorInterface.ColorBoxSize; }
			set
			{
				// Auto-size is invalidated before the change, so the next measure uses the new box
				// size.
				SetAutoSizeInvalid();
				m_colorInterface.ColorBoxSize = value;
			}
		}

		protected bool ShouldSerializeColorBoxSize()
		{
			// The default is compared after DPI scaling, matching what the interface stores on a
			// scaled display.
			return ColorBoxSize != Constants.DPIScaleSize(ColorInterface.DefaultColorBoxSize.Width, ColorInterface.DefaultColorBoxSize.Height);
		}

		protected override UIControl CreateDefaultDataTemplate(UIListView.TemplateType type)
		{
			// This returns null while the colour interface is not yet built, so no template is
			// made before OnInitializeStyle.
			if (m_colorInterface != null)
			{
				UIControl result = null;
				if (type == TemplateType.Item)
					result = m_colorInterface.CreateDataTemplate();
				else
					result = m_colorInterface.CreateSelectedDataTemplate();
				// Templates pass mouse input through, so clicks reach the roller and select an
				// item.
				result.SetFlags(ElementInternalFlags.TransparentMouse, true);
				return result;
			}
			return null; 
		}

		/// <summary>
		/// gets or sets the data source
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override object DataSource
		{
			get { return base.DataSource; }
			set
			{
				// Only a ColorList is accepted, and null throws as well.
				if (!(value is ColorList))
					throw new ArgumentException("Data source must be ColorList type");
				base.DataSource = value;
			}
		}

		/// <summary>
		/// gets or sets a value whether the color's names are shown.
		/// </summary>
		[XmlAttribute()]
		[DefaultValue(true)]
		public bool ShowColorName
		{
			get { return m_colorInterface.ShowColorName; }
			set
			{
				SetAutoSizeInvalid();
				m_colorInterface.ShowColorName = value;
			}
		}

		protected internal override Size DefaultSize
		{
			get { return new Size(150, UIThemeManager.CurrentTheme.RollerBkgnd.Size.Height); }
		}

		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			if (specified != BoundsSpecified.None)
			{
				Size cs = m_colorInterface.ColorBoxSize;
				// The backing field is written directly, so the ColorBoxSize setter does not
				// invalidate auto-size during scaling.
				m_colorInterface.m_colorBoxSize = new Size((int)(cs.Width * factor.Width), (int)(cs.Height * factor.Height));
				SetFlags(ElementInternalFlags.LayoutUpdated, true);
			}
			base.ScaleElement(factor, specified);
		}

		protected internal override void OnClick(UIMouseEventArgs e)
		{
			int oldIndex = SelectedIndex;
			base.OnClick(e);
			int newIndex = SelectedIndex;

			// if the index is the same, the base did not report a change - refresh it here
			if (oldIndex == newIndex)
			{
				Invalidate(newIndex);
				if (ElementContainer != null)
					ElementContainer.Update();
				OnSelectedIndexChanged(new SelectedIndexChangedEventArgs(newIndex, oldIndex, m_selectionAction));
			}
		}

		internal override void SetDefaultAppearance(Renvaren.UIElements.UIElementAppearance p, Renvaren.UIElements.Themes.UIStyle style)
		{
			base.SetDefaultAppearance(p, style);

			UIText t = p.Text;
			t.Font = style.DefaultFonts.Title;
			t.ForeColor = Color.DimGray;

			// create element styles
			if (style != null)
			{
				UIStyle ts;
				if ((ts = style.GetOrCreateElementStyle("SelectedDataTemplate")) != null)
				{
					p = ts.UIBaseAppearance;
					ts.m_padding = new Thickness(1, 2);
					ts.m_textAlignment = Drawing.Alignment.BottomLeft;
					ts.Add("ColorBoxSize", new Size(30, 0));
					p.Text.ForeColor = Color.Black;
				}

				if ((ts = style.GetOrCreateElementStyle("DataTemplate")) != null)
				{
					p = ts.UIBaseAppearance;
					ts.m_padding = new Thickness(1, 2);
					ts.m_textAlignment = Drawing.Alignment.BottomLeft;
					ts.Add("ColorBoxSize", new Size(30, 0));
					p.Text.ForeColor = Color.DimGray;
				}
			}
		}
	}
}
