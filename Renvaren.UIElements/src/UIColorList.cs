/*
 * Runs a list view whose items are colors, delegating color lookup, selection, box size, name
 * display and template creation to a ColorInterface. Changing the mode or the custom list replaces
 * that interface, carrying over the box size. A mode change then rebuilds the templates already in
 * use. In ColorSets mode each row holds several colors, so OnClick also works out which box in the
 * row was hit. That box index is kept in m_selectionInSet alongside the normal row selection and
 * passed to the interface.
 */
namespace Renvaren.UIElements
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using Renvaren.UIElements.Themes;
	using Renvaren.UIElements.Templates;
	using System.Xml.Serialization;

	#region UIColorList

	public class UIColorList : UIListView
	{
		/// <summary>
		/// Box index inside the clicked color-set row; -1 when none is selected or the mode is not
		/// ColorSets.
		/// </summary>
		internal int m_selectionInSet = -1;
		ColorInterface m_colorInterface;

		/// <summary>
		/// Initializes a new instance of the <b>UIColorList</b> class.
		/// </summary>
		public UIColorList()
			: this(null, null)
		{
		}
		internal UIColorList(UIStyle style, string name)
			: base(style, name)
		{
			//set the default binding context
			BindingContext = new BindingContext();
		}

		/// <summary>
		/// The interface is created before the base call; CreateDefaultDataTemplate returns null
		/// while it does not exist.
		/// </summary>
		protected override void OnInitializeStyle(UIStyle style, string styleName)
		{
			m_colorInterface = new ColorInterface(this, ColorPickerMode.SimpleList, ColorInterface.DefaultColorBoxSize);
			base.OnInitializeStyle(style, styleName);
			SetFlags(ElementInternalFlags.LayoutUpdated, true);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual ColorObject SelectedColorObject
		{
			get
			{
				return m_colorInterface.GetSelectedColorObject(BindingManager);
			}
			set
			{
				SelectColor(value.Color, true, 0);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual Color SelectedColor
		{
			get
			{
				return m_colorInterface.GetSelectedColor(BindingManager);
			}
			set
			{
				SelectColor(value, true, 0);
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string SelectedColorName
		{
			get
			{
				ColorObject co = this.SelectedColorObject;
				if (co.ColorName != null)
					return co.ColorName;
				return string.Empty;
			}
		}

		public void SelectColor(Color value, bool ensureVisible, int animationDelay)
		{
			m_colorInterface.SelectColor(BindingManager, value, ensureVisible, animationDelay);
		}

		public ColorObject ColorToObject(Color value)
		{
			return m_colorInterface.ColorToObject(BindingManager, value);
		}

		[XmlAttribute]
		public Size ColorBoxSize
		{
			get
			{
				return m_colorInterface.ColorBoxSize;
			}
			set
			{
				m_colorInterface.ColorBoxSize = value;
			}
		}
		/// <summary>
		/// The default is a DPI-scaled width of 30 with a height of 0; ResetColorBoxSize restores
		/// the same value.
		/// </summary>
		protected virtual bool ShouldSerializeColorBoxSize()
		{
			return m_colorInterface.ColorBoxSize != Constants.DPIScaleSize(30, 0);
		}
		/// <summary>
		/// Resets the <see cref="ColorBoxSize"/> property to its default value.
		/// </summary>
		public virtual void ResetColorBoxSize()
		{
			ColorBoxSize = Constants.DPIScaleSize(30, 0);
		}
		/// <summary>
		/// Only Normal and Selected templates are produced; any other type gets null.
		/// </summary>
		protected override UIControl CreateDefaultDataTemplate(TemplateType type)
		{
			if (m_colorInterface != null)
			{
				UIControl ctrl = null;
				switch (type)
				{
					case TemplateType.Normal:
						ctrl = m_colorInterface.CreateDataTemplate();
						break;
					case TemplateType.Selected:
						ctrl = m_colorInterface.CreateSelectedDataTemplate();
						break;
					default:
						return null;
				}
				ctrl.SetFlags(ElementInternalFlags.TransparentMouse, true);
				return ctrl;
			}
			return null;
		}

		[DefaultValue(ColorPickerMode.SimpleList)]
		[XmlAttribute]
		public ColorPickerMode ColorMode
		{
			get
			{
				return m_colorInterface.m_colorPickerMode;
			}
			set
			{
				if (m_colorInterface.m_colorPickerMode != value)
				{
					// UserDefined mode is built from the current data source, which must already
					// be a ColorList.
					if (value == ColorPickerMode.UserDefined)
						m_colorInterface = new ColorInterface(this, (ColorList)this.DataSource, m_colorInterface.ColorBoxSize);
					else
						m_colorInterface = new ColorInterface(this, value, m_colorInterface.ColorBoxSize);
					//update templates
					for (TemplateType tt = TemplateType.Normal; tt <= TemplateType.Empty; tt++)
					{
						// For every template already in use, the template and its cached default
						// row template are cleared. Reading the matching template property then
						// yields the template again, and its style is reapplied. The Selected
						// template uses SelectedDataTemplate, and every other type uses
						// AlternateDataTemplate.
						UIControl templateData = m_templates[(int)tt];
						if (templateData != null)
						{
							m_templates[(int)tt] = null;
							if (this.m_defaultRowTemplates[(int)tt] != null)
							{
								this.m_defaultRowTemplates[(int)tt].Dispose();
								this.m_defaultRowTemplates[(int)tt] = null;
							}
							if (tt == TemplateType.Normal)
								templateData = DataTemplate;
							else if (tt == TemplateType.Selected)
								templateData = SelectedDataTemplate;
							else
								templateData = AlternateDataTemplate;
							UIStyle style = templateData.Style;
							if (style != null)
								style.ApplyStyle(templateData);
						}
					}
					// The cell size depends on the new templates, so it is recomputed afterwards.
					ResetAutoCellSize(true);
				}
			}
		}

		[XmlIgnore]
		public override object DataSource
		{
			get { return base.DataSource; }
			set
			{
				// Null is rejected here too, because null is not a ColorList.
				if (!(value is ColorList))
					throw new ArgumentException("Data source must be ColorList type");

				base.DataSource = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ColorList CustomColorList
		{
			get { return (ColorList)base.DataSource; }
			set
			{
				if (value == null)
					throw new ArgumentException("Data source must be ColorList type");

				// The user-defined interface is installed before the data source is assigned.
				m_colorInterface = new ColorInterface(this, value, m_colorInterface.ColorBoxSize);
				base.DataSource = value;
			}
		}
		void SetTemplate(UIControl item, UIElement oldTemplate)
		{
			if (oldTemplate != null)
			{
				UIStyle style = oldTemplate.Style;
				UIStyle tmpStyle = style;
				if (style != null && tmpStyle != item.Style)
				{
					tmpStyle.ApplyStyle(item);
				}
			}
		}

		[XmlAttribute]
		[DefaultValue(true)]
		public bool ShowColorName
		{
			get
			{
				return m_colorInterface.ShowColorName;
			}
			set
			{
				m_colorInterface.ShowColorName = value;
			}
		}

		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			base.ScaleElement(factor, specified);
			if (specified != BoundsSpecified.None)//any bit scalable
			{
				Size sz = m_colorInterface.ColorBoxSize;
				// Writes the field directly, bypassing the ColorBoxSize setter. For example, 30×0
				// at a factor of 1.5 becomes 45×0; a zero height stays zero, and fractions are
				// truncated.
				m_colorInterface.m_colorBoxSize = new Size((int)(sz.Width * factor.Width), (int)(sz.Height * factor.Height));
				SetFlags(ElementInternalFlags.LayoutUpdated, true);
			}
		}

		protected internal override void OnClick(UIMouseEventArgs e)
		{
			bool changed = false;
			int oldSelected = SelectedIndex;
			int oldSelectedInSet = m_selectionInSet;
			// The in-set selection is cleared first, so a click in another mode or outside any
			// cell leaves it at -1.
			m_selectionInSet = -1;

			//special handling of colorsets
			if (ColorMode == ColorPickerMode.ColorSets)
			{
				Point pt = e.ContentLocation;
				int newIndex = GetCellAtPoint(pt);
				if (newIndex >= 0)
				{
					if (SelectedDataTemplate is Renvaren.UIElements.Templates.UIColorSet)
					{
						// The selected template is positioned on the clicked row's bounds, so its
						// own GetCellAtPoint can map the same point to a box index.
						Rectangle rect = GetCellBounds(newIndex);
						Renvaren.UIElements.Templates.UIColorSet cs = (Renvaren.UIElements.Templates.UIColorSet)SelectedDataTemplate;
						SelectTemplateData(cs, newIndex);
						cs.SetPosition(rect.Location, rect.Size);
						m_selectionInSet = cs.GetCellAtPoint(pt.X, pt.Y);
						changed = (oldSelectedInSet != m_selectionInSet);
						cs.SelectedIndex = m_selectionInSet;
						m_colorInterface.SetSelectionInColorSet(BindingManager, m_selectionInSet);
					}
				}
			}
			// The base handles normal row selection after the in-set index has been stored.
			base.OnClick(e);
			int newSelected = SelectedIndex;
			// If only the box within the same row changed, the base sees no row change. The row is
			// therefore repainted and SelectedIndexChanged is raised here with equal old and new
			// indexes.
			if (oldSelected == newSelected)
			{
				//forced rebuild of colorset cell
				if (changed)
				{
					this.Invalidate(newSelected);
					OnSelectedIndexChanged(new SelectedIndexChangedEventArgs(newSelected, oldSelected, ChangeAction.Mouse));
				}
			}
			if (ElementContainer != null)
				ElementContainer.Update();
		}
	}


	#endregion
}
