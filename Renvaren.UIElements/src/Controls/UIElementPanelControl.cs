using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using Renvaren.UIElements.Themes;


namespace Renvaren.UIElements.Controls
{
	///<summary>
	///This class enables you to display UIPanel and its derived controls.
	///</summary>
	public class UIElementPanelControl : UIElementControl
	{
		private UIPanel	m_panel;
		private PanelType m_panelType;

		/// <summary>
		/// This constructor leaves m_panel unset, so Children returns null and ContextMenu does
		/// nothing until a panel is assigned.
		/// </summary>
		internal UIElementPanelControl(UIReader reader)
			: base(reader)
		{
		}

		/// <summary>
		/// Constructs a new default instance of the UIElementPanelControl class.
		/// </summary>
		public UIElementPanelControl()
			: base(new UIPanel())
		{
			// The panel was passed to the base constructor, so it is read back and cast here to
			// keep a typed reference.
			m_panel = (UIPanel)this.UIControl;
			m_panel.BackColor = UIThemeManager.ThemeStyle.Window;
			m_panel.ForeColor = UIThemeManager.ThemeStyle.Text;
			m_panel.m_baseAppearance.AppearanceStyle = AppearanceStyle.Default;
			Size = m_panel.DefaultSize;
		}

		/// <summary>
		/// Constructs a new instance of the UIElementPanelControl class for given UIPanel.
		/// </summary>
		/// <param name="panel">The associated UIPanel instance.</param>
		public UIElementPanelControl(UIPanel panel)
			: base(panel)
		{
			m_panel = (UIPanel)this.UIControl;
			// A panel that already has a normal background keeps its colors and appearance style,
			// and only a panel without one takes the theme defaults.
			if (UIBrushBase.IsNull(m_panel.NormalBackground))
			{
				m_panel.BackColor = UIThemeManager.ThemeStyle.Window;
				m_panel.ForeColor = UIThemeManager.ThemeStyle.Text;
				m_panel.m_baseAppearance.AppearanceStyle = AppearanceStyle.Default;
			}
			Size = m_panel.DefaultSize;
		}

		///<summary>
		///Constructs a new instance of the UIElementPanelControl class specified by the panel type.
		///</summary>
		///<param name="panelType">The specified type of panel.</param>
		public UIElementPanelControl(PanelType panelType)
			: base(CreatePanel(panelType))
		{
			// The panel built by CreatePanel is read back through UIControl, because the base
			// constructor is what stores it.
			m_panel = (UIPanel)this.UIControl;
			m_panelType = panelType;
			Size = m_panel.DefaultSize;
		}

		///<summary>
		///Gets or sets a UIPanel associated with this UIElementPanelControl control.
		///</summary>
		public override UIControl UIControl
		{
			get
			{
				return base.UIControl;
			}
			set
			{
				// The null check is also covered by the type test, since a null reference is never
				// a UIPanel.
				if (value == null || !(value is UIPanel))
					throw new ArgumentException("ElementCtrl must be UIPanel");
				Panel = (UIPanel)value;
			}
		}

		///<summary>
		///Gets the collection of children UIElements for the control's panel.
		///</summary>
		///<returns>A UIElementCollection containing the children for this control's panel.</returns>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIElement.UIElementCollection Children
		{
			get
			{
				if (m_panel == null)
					return null;
				return m_panel.Children;
			}
		}

		///<summary>
		///Gets or sets a panel which is shown by this control.
		///</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIPanel Panel
		{
			get
			{
				return m_panel;
			}
			set
			{
				if (value == null)
					throw new ArgumentException("Panel value can't be null.");

				// The old panel is disposed before the new one is attached, so a caller must not
				// keep using a panel it replaced. Assigning the panel that is already current
				// disposes it and then keeps it.
				if (m_panel != null)
					m_panel.Dispose();

				m_panel = value;
				// A null normal background marks a panel with no appearance of its own, so only
				// such panels receive the theme window color. ForeColor is left as it is here,
				// unlike in the constructors.
				bool newPanel = UIBrushBase.IsNull(m_panel.NormalBackground);
				if (newPanel)
				{
					m_panel.BackColor = UIThemeManager.ThemeStyle.Window;
					m_panel.m_baseAppearance.AppearanceStyle = AppearanceStyle.Default;
				}

				m_elementCtrl = m_panel;
				// Attaching the panel to this control before Rearrange lets the layout run against
				// this container.
				m_panel.SetContainer(this, null);
				m_panel.Rearrange();
			}
		}

		internal static UIPanel CreatePanel(PanelType type)
		{
			switch (type)
			{
				case PanelType.StackPanel:
					return new UIStackPanel();

				case PanelType.WrapPanel:
					return new UIWrapPanel();

				case PanelType.UniformGrid:
					return new UIUniformGrid();

				case PanelType.Grid:
					return new UIGridPanel();

				// Only the plain panel gets theme colors here, while the four layout panels keep
				// the defaults their own constructors give them.
				default:
					UIPanel panel = new UIPanel();
					panel.BackColor = UIThemeManager.ThemeStyle.Window;
					panel.m_baseAppearance.AppearanceStyle = AppearanceStyle.Default;
					return panel;
			}
		}

		///<summary>
		///Gets or sets the type of panel shown by this control.
		///</summary>
		///<remarks>
		///Changing the type creates a new panel of the given type and moves
		///the elements of the current panel into it.
		///</remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public PanelType PanelType
		{
			get
			{
				return m_panelType;
			}
			set
			{
				if (m_panelType != value)
				{
					UIPanel newPanel = null;
					// The type is stored before the panel is built, so any value outside the four
					// layout types falls through to a plain UIPanel.
					m_panelType = value;
					if (m_panelType == PanelType.StackPanel)
						newPanel = new UIStackPanel(m_panel);
					else if (m_panelType == PanelType.WrapPanel)
						newPanel = new UIWrapPanel(m_panel);
					else if (m_panelType == PanelType.UniformGrid)
						newPanel = new UIUniformGrid(m_panel);
					else if (m_panelType == PanelType.Grid)
						newPanel = new UIGridPanel(m_panel);
					else
						newPanel = new UIPanel(m_panel);
					// Elements are moved from the old panel before Panel is assigned, because the
					// Panel setter disposes the old panel.
					newPanel.MoveElements(m_panel);
					this.Panel = newPanel;
				}
			}
		}

		///<summary>
		///Gets or sets how much to slow a fling each time it is detected.
		///</summary>
		public int TouchScrollFriction
		{
			get
			{
				// This and the following pass-through properties read m_panel directly, so they
				// throw while no panel is set.
				return m_panel.TouchScrollFriction;
			}
			set
			{
				m_panel.TouchScrollFriction = value;
			}
		}

		///<summary>
		///Gets or sets how much the finger must move in order to scroll
		///the panel by one pixel.
		///</summary>
		[XmlIgnore]
		public int TouchScrollSensitivity
		{
			get
			{
				return m_panel.TouchScrollSensitivity;
			}
			set
			{
				m_panel.TouchScrollSensitivity = value;
			}
		}

		///<summary>
		///Gets or sets scrolling direction (both, vertical, or horizontal).
		///</summary>
		[DefaultValue(ScrollDirection.Both)]
		public ScrollDirection AllowedScrollDirection
		{
			get
			{
				return m_panel.AllowedScrollDirection;
			}
			set
			{
				m_panel.AllowedScrollDirection = value;
			}
		}

		///<summary>
		///Gets or sets the bounce mode.
		///</summary>
		[DefaultValue(BounceMode.BothSides)]
		public BounceMode BounceMode
		{
			get
			{
				return m_panel.BounceMode;
			}
			set
			{
				m_panel.BounceMode = value;
			}
		}

		///<summary>
		///Gets or sets scrollbar autohide mode.
		///</summary>
		[Obsolete("Use property \"ScrollBarsMode=ScrollBarsMode.AutoHide\" instead of \"AutoHideScrollers\" ", false)]
		public bool AutoHideScrollers
		{
			get
			{
				return m_panel.AutoHideScrollers;
			}
			set
			{
				m_panel.AutoHideScrollers = value;
			}
		}

		/// <summary>
		/// When hosted by one of the scrollable panels, this property sets when the scrollbars should be displayed.
		/// </summary>
		public ScrollBarsMode ScrollBarsMode
		{
			get { return m_panel.ScrollBarsMode; }
			set { m_panel.ScrollBarsMode = value; }
		}

		/// <summary>
		/// When hosted by one of the scrollable panels, this property sets when the horizontal and vertical scrollbars should be displayed.
		/// </summary>
		public System.Windows.Forms.ScrollBars ScrollBarsVisibility
		{
			get { return m_panel.ScrollBarsVisibility; }
			set { m_panel.ScrollBarsVisibility = value; }
		}

		///<summary>
		///Gets or sets width of horizontal scrollbar.
		///</summary>
		public int HorizontalScrollBarSize
		{
			get
			{
				return m_panel.HorizontalScrollBarSize;
			}
			set
			{
				m_panel.HorizontalScrollBarSize = value;
			}
		}

		/// <summary>
		/// Tells whether to serialize HorizontalScrollBarSize property.
		/// </summary>
		/// <returns>True if HorizontalScrollBarSize should be serialized, false otherwise.</returns>
		protected bool ShouldSerializeHorizontalScrollBarSize()
		{
			return m_panel.ShouldSerializeHorizontalScrollBarSize();
		}

		///<summary>
		///Gets or sets width of vertical scrollbar.
		///</summary>
		public int VerticalScrollBarSize
		{
			get
			{
				return m_panel.VerticalScrollBarSize;
			}
			set
			{
				m_panel.VerticalScrollBarSize = value;
			}
		}

		/// <summary>
		/// Tells whether to serialize VerticalScrollBarSize property.
		/// </summary>
		/// <returns>True if VerticalScrollBarSize should be serialized, false otherwise.</returns>
		protected bool ShouldSerializeVerticalScrollBarSize()
		{
			return m_panel.ShouldSerializeVerticalScrollBarSize();
		}

		///<summary>
		///At this property is defined minimum size of drawn area of panel. It is used for
		///arranging scrollbars. If content client size is smaller than this value
		///CF will not show scroll bars.
		///</summary>
		public System.Drawing.Size DocumentMinSize
		{
			get
			{
				return m_panel.DocumentMinSize;
			}
			set
			{
				m_panel.DocumentMinSize = value;
			}
		}

		///<summary>
		///Gets or sets the shortcut menu for the associated control.
		///</summary>
		public override System.Windows.Forms.ContextMenu ContextMenu
		{
			// Returns null while no panel is assigned, and the setter then drops the menu without
			// storing it.
			get
			{
				if (m_panel != null)
					return m_panel.ContextMenu;
				return null;
			}
			set
			{
				if (m_panel != null)
					m_panel.ContextMenu = value;
			}
		}
	}
}
