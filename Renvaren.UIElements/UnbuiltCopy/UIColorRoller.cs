using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;
using g = Renvaren.Drawing;


namespace Renvaren.UIElements
{
	/// <summary>
	/// Represents a roller control for selecting a color.
	/// </summary>
	public class UIColorRoller : UIRoller
	{
		private ColorInterface m_colorInterface = null;

		/// <summary>
		/// Initializes a new instance of the UIColorRoller class.
		/// </summary>
		public UIColorRoller()
		{
			BindingContext = new BindingContext();
		}

		/// <summary>
		/// Called on the <see cref="UIRectangle.InitializeStyle"/> event.
		/// </summary>
		/// <param name="style">An <see cref="Themes.UIStyle"/>, containing the style information.</param>
		/// <param name="styleName"></param>
		protected override void OnInitializeStyle(Themes.UIStyle style, string styleName)
		{
			// We have to initialize color interface before base call, as it creates templates.
			m_colorInterface = new ColorInterface(this, ColorPickerMode.SimpleList, ColorInterface.DefaultColorBoxSize);

			base.OnInitializeStyle (style, styleName);
			SetFlags(ElementInternalFlags.LayoutUpdated);
		}

		internal ColorInterface Interface
		{
			get
			{
				return m_colorInterface;
			}
		}

		/// <summary>
		/// Gets or sets the color object that is selected in the color roller.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual ColorObject SelectedColorObject
		{
			get
			{
				return this.m_colorInterface.GetSelectedColorObject(this.BindingManager);
			}
			set
			{
				// A null value throws here because its Color is read.
				SelectColor(value.Color, true, 0);
			}
		}


		/// <summary>
		/// Gets or sets the color value of the selected color in the color roller.
		/// </summary>
		[XmlIgnore]
		public virtual Color SelectedColorValue
		{
			get
			{
				return this.m_colorInterface.GetSelectedColor(this.BindingManager);
			}
			set
			{
				SelectColor(value, true, 0);
			}
		}

		


		/// <summary>
		/// Gets or sets the name of the selected color in the color roller.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string SelectedColorName
		{
			get
			{
				ColorObject colorObj = SelectedColorObject;
				// A missing name is returned as an empty string, never as null.
				return colorObj.ColorName == null ?
					String.Empty : colorObj.ColorName;
			}
		}

		/// <summary>
		/// Selects the color in the color roller.
		/// </summary>
		/// <param name="value">The color value to select in the color roller.</param>
		/// <param name="ensureVisible">Indicates whether the new selected color should be scrolled into view.</param>
		/// <param name="animationDelay">Indicates in ms how long the scroll animation should take.</param>
		public void SelectColor(Color value, bool ensureVisible, int animationDelay)
		{
			this.m_colorInterface.SelectColor(this.BindingManager, value, ensureVisible, animationDelay);
		}

		/// <summary>
		/// Gets or sets the size of the color box in the roller.
		/// </summary>
		[XmlAttribute]
		public Size ColorBoxSize
		{
			get
			{
				return this.m_colorInterface.ColorBoxSize;
			}
			set
			{
				// The auto size is invalidated before the box size changes, so the next measure
				// uses the new box.
				SetAutoSizeInvalid();
				this.m_colorInterface.ColorBoxSize = value;
			}
		}

		/// <summary>
		/// ShouldSerialize for ColorBoxSize.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeColorBoxSize()
		{
			return ColorBoxSize != Constants.DPIScaleSize(ColorInterface.DefaultColorBoxSize.Width, ColorInterface.DefaultColorBoxSize.Height);
		}

		/// <summary>
		/// Creates the default data template.
		/// </summary>
		/// <param name="type">Type of the template to create.</param>
		/// <returns>Newly created default data template.</returns>
		protected override UIControl CreateDefaultDataTemplate(UIListView.TemplateType type)
		{
			if (m_colorInterface != null)
			{
				UIControl lblInfo = null;
				if (type == TemplateType.Selected)
					lblInfo = m_colorInterface.CreateSelectedDataTemplate();
				else
					lblInfo = m_colorInterface.CreateDataTemplate();

				// To prevend color roller getting scrolled, make sure the color box doesn't receive any mouse events.
				lblInfo.SetFlags(ElementInternalFlags.TransparentMouse);
				return lblInfo;
			}
			return null;
		}

        /// <summary>
        /// Gets or sets the data source for the list view control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override object DataSource
        {
            get
            {
                return base.DataSource;
            }
            set
            {
                // Only a ColorList is accepted, including on a null assignment, so a data source
                // cannot be cleared through this property.
                if (!(value is ColorList))
                    throw new ArgumentException("Data source must be ColorList type");
                base.DataSource = value;
            }
        }

		/// <summary>
		/// Gets or sets a value indicating whether the color name is displayed in a region adjacent to the color. 
		/// This also determines whether or not the control's context menu displays the Options command. 
		/// One use of this property is to show just the color cell and hide the color name in a color roller where the color name would be redundant.
		/// </summary>
		[DefaultValue(true)]
		[XmlAttribute]
		public bool ShowColorName
		{
			get
			{
				return m_colorInterface.ShowColorName;
			}
			set
			{
				SetAutoSizeInvalid();
				m_colorInterface.ShowColorName = value;
			}
		}

		/// <summary>
		/// Gets the default size of the control.
		/// </summary>
		protected internal override Size DefaultSize
		{
			get { return new Size(150, Themes.UIThemeManager.CurrentTheme.RollerBkgnd.Size.Height); }
		}

		/// <summary>
		/// Scales the element to a new size.
		/// </summary>
		/// <param name="factor"></param>
		/// <param name="specified"></param>
		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			if ( specified != BoundsSpecified.None)
			{
				Size minSize = m_colorInterface.ColorBoxSize;
				// The field is set directly, which skips anything the ColorBoxSize setter does.
				// The layout is then flagged for an update.
				m_colorInterface.m_colorBoxSize = new Size((int)(minSize.Width * factor.Width), (int)(minSize.Height * factor.Height));

				SetFlags(ElementInternalFlags.LayoutUpdated);
			}
			base.ScaleElement(factor, specified);
		}

		/// <summary>
		/// Called on the <see cref="UIControl.Click"/> event.
		/// </summary>
		/// <param name="e">A <see cref="UIMouseEventArgs"/> that contains the event data.</param>
		protected internal override void OnClick(UIMouseEventArgs e)
		{
			int index = SelectedIndex;
			base.OnClick(e);
			int newIndex = SelectedIndex;
			// Tapping the selected color still redraws it and raises SelectedIndexChanged with
			// equal old and new indexes, so every tap is reported.
			if ( index == newIndex )
			{
				Invalidate(newIndex);
				if ( ElementContainer != null)
				{
					ElementContainer.Update(); //hack for color roller bug
				}
				OnSelectedIndexChanged(new SelectedIndexChangedEventArgs(newIndex, index, m_selectionAction));
			}
		}

		/// <summary>
		/// Sets the default appearence for the control.
		/// </summary>
		/// <param name="p">A <see cref="UIElementAppearance"/>, the initial appearance to set control to.</param>
		///<param name="style">A <see cref="Themes.UIStyle"/>, the style information.</param>
		internal override void SetDefaultAppearance(UIElementAppearance p, Themes.UIStyle style)
		{
			base.SetDefaultAppearance(p, style);

			UIText txt = p.Text;
			txt.Font = style.DefaultFonts.Title;
			txt.ForeColor= Color.DimGray;

            if (style != null)
            {
                Themes.UIStyle titleStyle = style.GetOrCreateElementStyle("SelectedDataTemplate");
                if (titleStyle != null)
                {
                    p = titleStyle.UIBaseAppearance;

                    titleStyle.m_padding = new Thickness(1, 2);
                    titleStyle.m_textAlignment = g.Alignment.TopRight;
                    // A width of 30 sets the swatch width in both templates. Its height of 0 is
                    // given as is.
                    titleStyle.Add("ColorBoxSize", new Size(30, 0));
                    p.Text.ForeColor = Color.Black;
                }

                titleStyle = style.GetOrCreateElementStyle("DataTemplate");
                if (titleStyle != null)
                {
                    p = titleStyle.UIBaseAppearance;

                    titleStyle.m_padding = new Thickness(1, 2);
                    titleStyle.m_textAlignment = g.Alignment.TopRight;
                    titleStyle.Add("ColorBoxSize", new Size(30, 0));
                    p.Text.ForeColor = Color.DimGray;
                }
            }
		}
	}
}
