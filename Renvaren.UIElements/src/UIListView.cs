using System.ComponentModel;
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Security.Permissions;
using Renvaren.Controls;

namespace Renvaren.UIElements
{
	/// <summary>
	/// ListView control with optional active template.
	/// </summary>
	/// <remarks>
	/// <para>Active template is a template that is activated when a listView row is activated. 
	/// Then serveral row can contain the same active template - the template is applied only to one row at a time 
	/// (unless set otherwise by ActiveTemplateMode property). Only elements in active template are visible
	/// and all its children are rearranged according to the template layout settings. Because of this the 
	/// layout settings of these children are ignored. When a different row is activated, the template is removed, 
	/// previusly activated row is repainted and template is applied to the new row. When the template is active it
	/// is treated as a regular content of the page or current UIRecordSet.
	/// </para>
	/// <para>The typical usage of an active template is in master detail scenario. You have a list of materials and you want to display 
	/// (as well as edit) some properties of a selected material. When you will select a row the template will appear and show the details
	/// about the material, the template also may contain some number of tabbrowsers and other dynaimc controls.
	/// There is now no need to coordinate UIListView with selected index changed, UIListView does it all to you.
	/// </para>
	/// <para>Sometimes the ability to work with a tabbrowser that is in active template is essential. But because 
	/// the active template may appear at any time, you need to somehow notify the UIRecordSet. This can be done via attaching an UITemplateHandler to a tabBrowser
	/// (Developer must attach the handler to recordSet explicitly then). Each template action (ShowOK, ShowSearchBox .... ) is sent 
	/// to the currently active tabbrowser.</para>
	/// <para>
	/// Active non-container elements of the active template are not repainted when they lose/get focus.
	/// This improves drawing performance.
	/// </para>
	/// </remarks>
	public class UIListView : UIBaseListView
	{
        #region TemplateType Enum
        /// <summary>
        /// Indicates the type of a DataTemplate to get or set using <see cref="UIListView.GetTemplate"/> and <see cref="UIListView.SetTemplate"/> methods.
        /// </summary>
        public enum TemplateType
        {
            /// <summary>
            /// The template to use to render all rows, except the active one.
            /// </summary>
            Normal,
            /// <summary>
            /// The template to use to render alternate rows, except the active one.
            /// </summary>
            Alternate,
            /// <summary>
            /// The template to use to render the active row.
            /// </summary>
            Selected,
            /// <summary>
            /// Empty is the fourth template slot (RowTemplateCount); Item and Regular name the normal row.
            /// </summary>
            Empty = 3,
            Item = Normal,
            Regular = Normal,
        }
        #endregion

        #region Templates
		/// <summary>
		/// Records that OnTemplateElementAction is subscribed to
		/// ElementContainer.ElementActionEvent, so it is added once and Dispose removes it only
		/// when it was added.
		/// </summary>
		bool m_containerEventSet = false;
		/// <summary>
		/// Row index that currently hosts m_activeTemplate, or -1 when the template is not attached
		/// to any row.
		/// </summary>
		internal int m_activeTemplateIndex = -1;
		/// <summary>
		/// Tri-state cache: -1 means not yet probed, 1 means a row template is a panel with a
		/// focusable child, 0 means the template is not a panel. OnMouseDown skips all template hit
		/// testing while this is 0.
		/// </summary>
		int m_bHasPanelTemplate = -1;
        UIListViewActiveTemplateMode m_activeTemplateMode;
        /// <summary>
        /// (Optimalization) Indicates, whether to use an active template on all rows or only on the selected one.
        /// The default value is <b>UIListViewActiveTemplateMode.OnSelectedRowOnly</b>
        /// </summary>
        [DefaultValue(UIListViewActiveTemplateMode.OnSelectedRowOnly)]
        [XmlAttribute]
        public UIListViewActiveTemplateMode ActiveTemplateMode
        {
            get { return m_activeTemplateMode; }
            set { m_activeTemplateMode = value; }
        }

        /// <summary>
        /// Lazily created fallback templates, indexed like TemplateType: 0 Normal, 1 Alternate, 2
        /// Selected. They are only used when no template was assigned at that slot, and they are
        /// disposed here, not by the caller.
        /// </summary>
        internal UIControl[] m_defaultRowTemplates = new UIControl[RowTemplateCount];

        #region Default Templates
        string m_displayMember = string.Empty;
        string m_valueMember = string.Empty;
        string m_imageMember = string.Empty;
        Color m_selectedBackColor = Renvaren.UIElements.Themes.UIThemeManager.CurrentTheme.DefaultColors.Highlight;
        Color m_selectedForeColor;
        Font m_selectedFont = UIControl.DefaultFont;
        #endregion
        #endregion

        #region ActiveTemplate
        /// <summary>
        /// Gets a template visible on the currently pressed (or focused) row.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIElement FocusedTemplateElement
		{
			get { return m_activeControl; }
		}
        /// <summary>
        /// Gives focus to <paramref name="focusedElement"/> in a template that is visible on row number specified by <paramref name="row"/>
        /// </summary>
        /// <param name="row">Index of a row that contains a container with a control that should receive focus specified via <paramref name="focusedElement"/>.</param>
        /// <param name="focusedElement">UIElement that should receive focus.</param>
        /// <returns>True, if operation was successfull.</returns>
        public bool FocusTemplateElement(int row, UIElement focusedElement)
        {
            if (row < 0 || row >= m_rows)
                return false;

            // SelectTemplate binds the chosen template to this row's data, so the panel must come
            // from this call before it is rearranged or activated.
            UIControl ctl = SelectTemplate(row);
            if (ctl is UIPanel == false || !ctl.Enabled)
                return false;

            UIPanel template = (UIPanel)ctl;
            // An empty DocumentSize means the panel was never laid out; Rearrange also pulls the
            // bound values into the child controls.
            if (template.DocumentSize == Size.Empty || template.HasFlags(ElementInternalFlags.RearrangePanel))
                template.Rearrange();		//fill controls with values
            ChangeActiveTemplate(template, row);

            // A panel still flagged as a template must be registered as live content before it can
            // take focus. The false argument registers; true unregisters it in
            // ChangeActiveTemplate and ResetActiveTemplate.
            if (m_activeTemplate.IsTemplate)
                m_activeTemplate.OnRegisterAsTemplate(this, false);
            m_activeTemplate.Visible = true;

            // Without an explicit target, the first element in tab order gets focus; if the
            // template has nothing focusable, m_activeControl ends up null but the call still
            // returns true.
            if (focusedElement == null)
                focusedElement = m_activeTemplate.Children.GetNextByTabIndex(null, true, true, true);
            if (focusedElement != null)
            {
                // The subscription is made lazily on the first activation because ElementContainer
                // may not exist while the control is built.
                if (!m_containerEventSet)
                {
                    m_containerEventSet = true;
                    ElementContainer.ElementActionEvent += new UITemplateActionEventHandler(OnTemplateElementAction);
                }
                focusedElement.Focus();
            }

            m_activeControl = focusedElement;
            return true;
        }
        /// <summary>
        /// Gives focus to <paramref name="focusedElement"/> in a template that is visible on a selected row
        /// </summary>
        /// <param name="focusedElement">UIElement that should receive focus.</param>
        /// <returns>True, if operation was successfull.</returns>
        public bool FocusSelectedTemplateElement(UIElement focusedElement)
        {
            return FocusTemplateElement(m_selectedIndex, focusedElement);
        }

		/// <summary>
		/// Moves the single active template to rowIdx. The old row is invalidated so it repaints
		/// with the passive template. When the same panel is asked for the same row, nothing
		/// changes. Passing null only detaches.
		/// </summary>
		void ChangeActiveTemplate(UIPanel panel, int rowIdx)
		{
			if(m_activeTemplate != panel)
			{
				if(m_activeTemplate != null)
				{
					m_activeTemplate.OnRegisterAsTemplate(this, true);
					m_activeTemplate = null;
					if(m_activeTemplateIndex != -1)
						Invalidate(m_activeTemplateIndex);
				}
				m_activeTemplateIndex = -1;
			}
			else if(m_activeTemplateIndex != -1)
			{
				// Same panel already on this row: returning early avoids a needless repaint and
				// bounds recalculation.
				if(m_activeTemplateIndex == rowIdx)
					return;
				Invalidate(m_activeTemplateIndex);
				m_activeTemplateIndex = -1;
			}

			if(panel != null)
			{
				m_activeTemplate = panel;
				m_activeTemplateIndex = rowIdx;
				// The panel is reparented into this list's container so its children take part in
				// focus and input like regular page content.
				if(panel.Parent != this || panel.ElementContainer == null)
					panel.SetContainer(ElementContainer, this);
				m_activeTemplate.RecalculateBounds();
			}
		}

        /// <summary>
        /// Recursively marks a panel and all its descendants as passive (drawn only as a picture of
        /// a row) or active. Draw caches are reset first because the cached drawing depends on the
        /// flag. The whole subtree is skipped when the panel already has the requested state, so
        /// children are assumed to stay in step with their parent.
        /// </summary>
        void SetTemplatePassive(UIPanel template, bool bPassive)
        {
            if (template.HasFlags(ElementInternalFlags.PassiveTemplate) != bPassive)
            {
                template.ResetActualDrawObjects(Internals.DrawObjects.Flags.DrawChanged);
                template.SetFlags(ElementInternalFlags.PassiveTemplate, bPassive);
                foreach (UIElement el in template.Children)
                {
                    UIPanel child = el as UIPanel;
                    if (child != null)
                        SetTemplatePassive(child, bPassive);
                    else
                    {
                        el.ResetActualDrawObjects(Internals.DrawObjects.Flags.DrawChanged);
                        el.SetFlags(ElementInternalFlags.PassiveTemplate, bPassive);
                    }
                }
            }
        }

        void ResetActiveTemplate()
		{
			if(m_activeTemplate != null)
			{
				m_activeTemplate.OnRegisterAsTemplate(this, true);
				if(m_activeTemplateIndex != -1)
					Invalidate(m_activeTemplateIndex);
				m_activeTemplateIndex = -1;
				m_activeTemplate = null;
			}
		}

		/// <summary>
		/// Hit-tests a tap inside the template of row index and returns the child under the point,
		/// or null. On null the active template is reset. The first time it runs, it caches in
		/// m_bHasPanelTemplate whether row templates can take input at all.
		/// </summary>
		private UIElement ActivateFocusableControl(UIMouseEventArgs evn, int index)
		{
			UIPanel template = SelectTemplate(index) as UIPanel;
			UIElement child;
			if(template != null)
			{
				if(m_bHasPanelTemplate != 1)
				{
					if(!template.HasFocusableChild)
						return null;
					m_bHasPanelTemplate = 1;
				}
				child = null;
				Rectangle bnd = GetCellBounds(index);
				Point p = evn.ContentLocation;
				Point templateLocation = template.ContentLocation;
				// Converts the tap from list content coordinates into template coordinates by
				// removing the cell origin and the template's own content offset.
				p.Offset(-(bnd.X + templateLocation.X), -(bnd.Y + templateLocation.Y));

				ChangeActiveTemplate(template, index);
				if(template.Enabled)
				{
					Point loc = template.Location;
					// The location is read after ChangeActiveTemplate because RecalculateBounds
					// there may move the panel. The remaining cell-relative offset is then
					// removed. For example, a cell at Y=200 and a panel at Y=204 shift the point
					// up by 4 more.
					p.Offset(-(loc.X - bnd.X), -(loc.Y - bnd.Y));
					if(template.DocumentSize == Size.Empty || template.HasFlags(ElementInternalFlags.RearrangePanel))
						template.Rearrange();		//fill controls with values
	                
					UIBaseScroller scroller = template.GetActiveScrollerAtPoint(p);
					if(scroller != null)
						child = template;
					else
						child = template.GetChildAtPoint(p);
					// Taps on disabled or hidden children bubble up to the nearest enabled visible
					// ancestor, stopping at the panel itself.
					while(child != null && !child.IsEnabledVisible && child != template)
						child = child.Parent;
				}
				if(child == null || !child.IsHitTestVisible)
				{
					ResetActiveTemplate();
					return null;
				}
				if(m_activeTemplate.IsTemplate)
					m_activeTemplate.OnRegisterAsTemplate(this, false);

				if(!m_containerEventSet)
				{
					m_containerEventSet = true;
					ElementContainer.ElementActionEvent += new UITemplateActionEventHandler(OnTemplateElementAction);
				}
				return child;
			}
			m_bHasPanelTemplate = 0;
			return null;
		}
        #endregion

        #region ElementContainer
        /// <summary>
        /// Raised when an action occures in a template element (tabBrowser, etc.). For subscribing an asnychronous event handler.
        /// </summary>
        public event UIListViewTemplateActionEventHandler TemplateElementAction;

        /// <summary>
        /// Raises an UIListView.TemplateElementAction event.
        /// </summary>
        /// <param name="sender">Source of the action.</param>
        /// <param name="e">UITemplateActionEventHandler associated with the event.</param>
        protected virtual void OnTemplateElementAction(object sender, UITemplateActionEventArgs e)
		{
			// Only actions coming from inside the active template are forwarded. Events from other
			// content in the same container are ignored by walking up the parent chain.
			if(TemplateElementAction != null && m_activeTemplate != null)
			{
				UIElement element = (UIElement)sender;
				// Template-flagged ancestors are skipped first so handlers receive the nearest
				// real element rather than a row-template copy.
				while(element != null && element.IsTemplate)
					element = element.Parent;
				sender = element;
				while(element != null)
				{
					if(element == m_activeTemplate)
					{
						TemplateElementAction(sender, new UIListViewTemplateActionEventArgs(e, m_activeTemplateIndex, GetObject(m_activeTemplateIndex)));
						break;
					}
					element = element.Parent;
				}
			}
		}
        #endregion

        #region UIListView
		/// <summary>
		/// Constructor.
		/// </summary>
		public UIListView() : this(null, null)
		{
            m_selectedForeColor = Renvaren.UIElements.Themes.UIThemeManager.CurrentTheme.DefaultColors.HighlightText;
        }

		internal UIListView(Renvaren.UIElements.Themes.UIStyle style, String name) : base(style, name)
		{
            m_selectedForeColor = Renvaren.UIElements.Themes.UIThemeManager.CurrentTheme.DefaultColors.HighlightText;
		}

        /// <summary>
        /// Calls OnDispose() and optinaly releases all manage resorces.
        /// </summary>
        /// <param name="disposing">Indicates, whether the Dispose() method was called or not. When set to false, UIElement frees all unmanaged resources and calls Dispose() method on all children.</param>
        protected override void Dispose(bool disposing)
        {
            // Default templates and the container subscription are released only on explicit
            // disposal. The finalizer path must not touch other managed objects.
            if (disposing)
            {
                ResetDefaultDataTemplates();
                if (m_containerEventSet)
                    ElementContainer.ElementActionEvent -= new UITemplateActionEventHandler(OnTemplateElementAction);
            }
            base.Dispose(disposing);
        }

        #region string Data
        /// <summary>
        /// Gets or sets an array of strings that will be displeyed as UIListView list items.
        /// </summary>
        public string[] StringData
        {
            get
            {
                if (this.DataSource is string[])
                    return (string[])DataSource;
                return null;
            }
            set
            {
                // An empty array is stored as null so the list shows no rows and
                // ShouldSerializeStringData stays false.
                if (value != null && value.Length == 0)
                    value = null;
                DataSource = value;
            }
        }
		/// <include file='Common.xml' path='//UIElement/Method[@name="ShouldSerializeBase" and @vbnet="WPF"]/*'/>
        protected virtual bool ShouldSerializeStringData()
        {
            return StringData != null && StringData.Length > 0;
        }
		/// <include file='Common.xml' path='//UIElement/Method[@name="ResetBase" and @vbnet="WPF"]/*'/>
        public virtual void ResetStringData()
        {
            StringData = null;
        }
        /// <include file='Common.xml' path='//UIElement/Method[@name="ShouldSerializeBase" and @vbnet="WPF"]/*'/>
        protected override bool ShouldSerializeDataSource()
        {
            // When the data source is a string array it is persisted through StringData, so it
            // must not also be written as DataSource.
            return StringData == null && base.ShouldSerializeDataSource();
        }
        #endregion

        #region Data Templates
        /// <summary>
        /// Gets or sets a default template for row cells.
        /// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override UIControl DataTemplate
		{
            get
            {
                if (m_templates[0] != null)
                    return m_templates[0];
                if (m_defaultRowTemplates[0] == null)
                    m_defaultRowTemplates[0] = CreateDefaultDataTemplate(UIListView.TemplateType.Normal);
                // The lazily created default is assigned through the setter so the base class
                // stores it in m_templates[0]; later reads return it directly.
                DataTemplate = m_defaultRowTemplates[0];
                return m_defaultRowTemplates[0];
            }
            set
            {
                base.DataTemplate = value;
            }
		}

        /// <summary>
        /// Gets or sets a template for the row with a currently selected row.
        /// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override UIControl SelectedDataTemplate
        {
            get
            {
                if (m_templates[2] != null)
                    return m_templates[2];
                if (m_defaultRowTemplates[2] == null)
                    m_defaultRowTemplates[2] = CreateDefaultDataTemplate(UIListView.TemplateType.Selected);
                SelectedDataTemplate = m_defaultRowTemplates[2];
                return m_defaultRowTemplates[2];
            }
            set
            {
                // When a user template replaces the default selected template, the stale default
                // is cleared from the slot before the base setter runs.
                if (m_templates != null && value != m_defaultRowTemplates[2] && m_templates[2] == m_defaultRowTemplates[2])
                    m_templates[2] = null;
                base.SelectedDataTemplate = value;
            }
        }

        /// <summary>
        /// Gets or sets a template for odd rows.
        /// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override UIControl AlternateDataTemplate
        {
            get
            {
                if (m_templates[1] != null)
                    return m_templates[1];
                if (m_defaultRowTemplates[1] == null)
                    m_defaultRowTemplates[1] = CreateDefaultDataTemplate(UIListView.TemplateType.Alternate);
                AlternateDataTemplate = m_defaultRowTemplates[1];
                return m_defaultRowTemplates[1];
            }
            set
            {
                base.AlternateDataTemplate = value;
            }
        }

        #region DataTemplate creation
        /// <summary>
        /// Creates and initializes all default datatemplates.
        /// </summary>
        protected virtual UIControl CreateDefaultDataTemplate(TemplateType type)
        {
            UILabel label = new UILabel();
            label.WordWrap = false;
            UIControl ctrl;
            // The Alternate default copies alignment and padding from the Normal template, so
            // alternating rows line up. Reading DataTemplate here may create the Normal default
            // first.
            if (type == UIListView.TemplateType.Alternate && (ctrl = DataTemplate) != null)
            {//copy text alignment from the first template
                label.TextAlignment = ctrl.TextAlignment;
                label.Padding = ctrl.Padding;
            }
            else
                label.TextAlignment = m_textAlignment;
            // Transparent to the mouse so taps reach the list, which handles selection itself.
            label.SetFlags(ElementInternalFlags.TransparentMouse, true);
            if (type == UIListView.TemplateType.Selected)
            {
                label.ForeColor = SelectedForeColor;
                label.BackColor = SelectedBackColor;
                label.Font = SelectedFont;
            }
            // Done after the colours and font are set; the label then takes its text from
            // DisplayMember of the bound row object.
            label.DataBindings.Add("Text", DisplayMember);
            SetImageBinding(label);
            label.ScaleIfNotScaled();
            return label;
        }
        /// <summary>
        /// Releases all resources used by default data templates.
        /// </summary>
        protected void ResetDefaultDataTemplates()
        {
            for (int i = 0; i < m_defaultRowTemplates.Length; ++i)
            {
                if (m_defaultRowTemplates[i] != null)
                {
                    m_defaultRowTemplates[i].Dispose();
                    m_defaultRowTemplates[i] = null;
                }
            }
        }
        #endregion
        #endregion

        #region Data Binding
        /// <summary>
        /// Gets or sets a name of the property, which will be bound to text of displayed strings.
        /// </summary>
		[XmlAttribute]
		[DefaultValue("")]
		public virtual string DisplayMember
		{
			get
			{
				return m_displayMember ?? string.Empty;
			}
			set
			{
				if (value == null)
					value = string.Empty;
				if (value != m_displayMember)
				{
                    m_displayMember = value;

                    for (int i = 0; i < m_defaultRowTemplates.Length; ++i)
                    {
                        if (m_defaultRowTemplates[i] != null)
                            m_defaultRowTemplates[i].DataBindings.Add("Text", m_displayMember);
                    }
                }
			}
		}
		/// <summary>
		/// Gets the currently selected object.
		/// </summary>
		/// <returns>Currently selected object or <tt>null</tt> if none is selected.</returns>
		public object GetSelectedObject()
			{return GetObject(SelectedIndex);}
		/// <summary>
		/// Gets an object at specified index.
		/// </summary>
		/// <param name="iIndex">Index of an item to get.</param>
		/// <returns>The object at specified index or <tt>null</tt> if the index is invalid.</returns>
		public object GetObject(int iIndex)
		{
			if(iIndex >= 0 && iIndex < DataObjectCount)
			{
				CurrencyManager bm = BindingManager;
				CurrencyManager bindingMgr = bm;
				// The list is read through the CurrencyManager, so indexes match the bound list's
				// current order. Null is returned when no binding manager exists.
				if(bm != null && bindingMgr != null)
					return bindingMgr.List[iIndex];
			}
			return null;
		}
		/// <summary>
		/// Gets or sets a name of the property, who's value is reported by SelectedValue property.
		/// </summary>
		[DefaultValue("")]
		[XmlAttribute]
		public virtual string ValueMember
		{
			get
			{
				return m_valueMember ?? string.Empty;
			}
			set
			{
				if(value == null)
					value = string.Empty;
				m_valueMember = value;
			}
		}
		/// <summary>
		/// Gets or sets a name of the property, who's value is bound to the Image property of UILabels used in default item data template.
		/// </summary>
		[DefaultValue("")]
		[XmlAttribute]
		public virtual string ImageMember
		{
			get
			{
				return m_imageMember ?? string.Empty;
			}
			set
			{
				if (value == null)
					value = string.Empty;
				if (value != m_imageMember)
				{
                    m_imageMember = value;
                    for (int i = 0; i < m_defaultRowTemplates.Length; ++i)
                    {
                        if (m_defaultRowTemplates[i] is UILabel)
                            SetImageBinding((UILabel)m_defaultRowTemplates[i]);
                    }
				}
			}
		}
		Renvaren.Controls.ImageListEx m_imageList;
		/// <summary>
		/// Gets or sets <see cref="Renvaren.Controls.ImageListEx"/> used by item data templates.
		/// </summary>
		public Renvaren.Controls.ImageListEx ImageList
		{
			get
			{
				return m_imageList;
			}
			set
			{
				if(m_imageList != value)
				{
					m_imageList = value;
					for(int i = 0;i < m_defaultRowTemplates.Length;++i)
					{
						if (m_defaultRowTemplates[i] is UILabel)
							SetImageBinding((UILabel)m_defaultRowTemplates[i]);
					}
					// The image size affects row size, so the cached automatic cell size and the
					// autosize state are invalidated.
					ResetAutoCellSize(true);
					SetAutoSizeInvalid();
					Invalidate();
				}
			}
		}
        /// <include file='Common.xml' path='//UIElement/Method[@name="ShouldSerializeBase" and @vbnet="WPF"]/*'/>
		protected virtual bool ShouldSerializeImageList()
		{
			return m_imageList != null && m_imageList.Images.Count > 0;
		}
        /// <include file='Common.xml' path='//UIElement/Method[@name="ResetBase" and @vbnet="WPF"]/*'/>
		public virtual void ResetImageList()
		{
			ImageList = null;
		}

		/// <summary>
		/// Gets or sets a text alignment of the control by using Alignment enumeration.
		/// </summary>
		/// <value>Alignment</value>
		/// <remarks>Also sets the TextAlingment property of all displayed items to the same value.</remarks>
		public override Renvaren.Drawing.Alignment TextAlignment 
		{
			get { return base.TextAlignment; }
			set 
			{
				base.TextAlignment = value;
                for (int i = 0; i < m_defaultRowTemplates.Length; ++i)
                {
                    if (m_defaultRowTemplates[i] is UILabel)
                        m_defaultRowTemplates[i].TextAlignment = value;
                }
			}
		}
		#endregion

		#region SelectedItem Appearance
		/// <summary>
		/// Gets or sets thickness of the line drawn above and under the selected item.
		/// </summary>
		[XmlAttribute]
		[DefaultValue(0)]
		public int ItemLineThickness
		{
			get
			{
				return m_itemLineThickness;
			}
			set
			{
				if(m_itemLineThickness != value)
				{
					m_itemLineThickness = value;
					Invalidate();
				}
			}
		}
		/// <summary>
		/// Gets and sets the color of the line above and under a selected row.
		/// </summary>
		[DefaultValue("00FFFFFF")]
		[XmlAttribute]
		public Color ItemLineColor
		{
			get
			{
				// No brush means no line. Transparent is the marker for that, and setting
				// Transparent disposes the brush.
				if(m_rowLineBrush != null)
					return m_rowLineBrush.Color;
				return Color.Transparent;
			}
			set
			{
				if(ItemLineColor != value)
				{
					if(value == Color.Transparent)
					{
						if(m_rowLineBrush != null)
						{
							m_rowLineBrush.Dispose();
							m_rowLineBrush = null;
						}
					}
					else if(m_rowLineBrush == null)
						m_rowLineBrush = new SolidBrush(value);
					else
						m_rowLineBrush.Color = value;
					Invalidate();
				}
			}
		}
		/// <summary>
		/// Gets or sets the BackColor for highlighted text.
		/// </summary>
		[XmlAttribute]
		public Color SelectedBackColor
		{
			get
			{
				// Once the default selected template exists, it is the source of truth for the
				// selected colours and font. The fields only hold values until then.
				if(m_defaultRowTemplates[2] != null)
					return m_defaultRowTemplates[2].BackColor;
				return m_selectedBackColor;
			}
			set
			{
				if(m_selectedBackColor != value)
				{
					m_selectedBackColor = value;
					if(m_defaultRowTemplates[2] != null)
						m_defaultRowTemplates[2].BackColor = value;
					Invalidate();
				}
			}
		}
		/// <include file='Common.xml' path='//UIElement/Method[@name="ShouldSerializeBase" and @vbnet="WPF"]/*'/>
		protected virtual bool ShouldSerializeSelectedBackColor()
		{
			if (m_defaultRowTemplates[2] != null)
				return m_defaultRowTemplates[2].ShouldSerializeBackColor();
			// Without a template, the colour is persisted only when it differs from the current
			// theme's highlight.
			return m_selectedBackColor != Renvaren.UIElements.Themes.UIThemeManager.CurrentTheme.DefaultColors.Highlight;
		}
		/// <summary>
		/// Gets or sets a color for highlighted text.
		/// </summary>
		[XmlAttribute]
		public Color SelectedForeColor
		{
			get
			{
				if(m_defaultRowTemplates[2] != null)
					return m_defaultRowTemplates[2].ForeColor;
				return m_selectedForeColor;
			}
			set
			{
				if(m_selectedForeColor != value)
				{
					m_selectedForeColor = value;
					if(m_defaultRowTemplates[2] != null)
						m_defaultRowTemplates[2].ForeColor = value;
					Invalidate();
				}
			}
		}
		/// <include file='Common.xml' path='//UIElement/Method[@name="ShouldSerializeBase" and @vbnet="WPF"]/*'/>
		protected virtual bool ShouldSerializeSelectedForeColor()
		{
			if (m_defaultRowTemplates[2] != null)
				return m_defaultRowTemplates[2].ShouldSerializeForeColor();
			return m_selectedForeColor != Renvaren.UIElements.Themes.UIThemeManager.CurrentTheme.DefaultColors.HighlightText;
		}
		/// <summary>
		/// Gets or sets font for highlighted text.
		/// </summary>
		[XmlAttribute]
		public Font SelectedFont
		{
			get
			{
				if(m_defaultRowTemplates[2] != null)
					return m_defaultRowTemplates[2].Font;
				return m_selectedFont;
			}
			set
			{
				if(m_selectedFont != value)
				{
					m_selectedFont = value;
					if(m_defaultRowTemplates[2] != null)
						m_defaultRowTemplates[2].Font = value;
					Invalidate();
				}
			}
		}
		/// <include file='Common.xml' path='//UIElement/Method[@name="ShouldSerializeBase" and @vbnet="WPF"]/*'/>
		protected virtual bool ShouldSerializeSelectedFont()
		{
			if (m_defaultRowTemplates[2] != null)
				return m_defaultRowTemplates[2].ShouldSerializeFont();
			return m_selectedFont != UIControl.DefaultFont;
		}
		#endregion

        #region UIListView properties
        /// <summary>
        /// Reaction to changed ForeColor
        /// </summary>
        protected override void OnForeColorChanged()
		{
			if(m_defaultRowTemplates[0] != null)
			{
				// Transparent on the Normal default appears to let the label inherit the list's
				// new ForeColor instead of keeping its own.
				m_defaultRowTemplates[0].ForeColor = Color.Transparent;
				Invalidate();
			}
		}

		/// <include file='Common.xml' path='//UIElement/Method[@name="ResetBase" and @vbnet="WPF"]/*'/>
		public override void ResetForeColor()
		{
			if(m_defaultRowTemplates[0] != null)
				m_defaultRowTemplates[0].ResetForeColor();
			if(m_defaultRowTemplates[1] != null)
				m_defaultRowTemplates[1].ResetForeColor();
			base.ResetForeColor();
		}

		/// <summary>
		/// Reaction to changed font.
		/// </summary>
		protected internal override void OnFontChanged(UIElement fontOwner, Font font)
		{
			if(m_defaultRowTemplates[0] != null)
				m_defaultRowTemplates[0].ResetFont();
			if(m_defaultRowTemplates[1] != null)
				m_defaultRowTemplates[1].ResetFont();
			base.OnFontChanged (fontOwner, font);
			// The automatic cell size is recomputed only when the font height really changed,
			// since that is expensive.
			if (HasFlags(ScrollViewFlags.AutoResizeCell) && m_oldFontHeight != FontHeight)
				ResetAutoCellSize(true);
		}

        /// <summary>
        /// Resets UIListView.Font to its default value
        /// </summary>
        public override void ResetFont()
        {
            for (int i = 0; i < m_defaultRowTemplates.Length; ++i)
            {
                if (m_defaultRowTemplates[i] != null)
                    m_defaultRowTemplates[i].ResetFont();
            }
            base.ResetFont();
        }

		/// <summary>
		/// Gets or sets a value of property that is bound to the control by using DisplayMember property.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual object SelectedValue
		{
			get
			{
				object o = SelectedItem;
				if(o != null && !string.IsNullOrEmpty(m_valueMember))
				{
					// A dotted ValueMember, e.g. "Address.City", is resolved one property at a
					// time by GetPropertyValue.
					string[] parsed = m_valueMember.Split(new char[] {'.'});
					return GetPropertyValue(parsed, o);
				}
				return o;
			}
			set
			{
				// -1 is returned when the value is not found, so setting an unknown value clears
				// the selection.
				SelectedIndex = FindPropertyValue(m_valueMember, value);
			}
		}

		/// <summary>
		/// Sets a height of the row at specified index.
		/// </summary>
		/// <param name="index">Index of the row to change.</param>
		/// <param name="rowHeight">New row height. The minimum height of each row is 1.</param>
		/// <returns>True, if index is valid (less than row count), otherwise False.</returns>
		/// <remarks>If the autosize if off, the formula "rowHeight * rowCount" must result in height lower than 2^28.</remarks>
		public bool SetRowHeight(int index, int rowHeight)
		{
			if(index >= 0 && index < DataObjectCount)
			{
				// Pending layout changes are applied first so the template used for this row is up
				// to date before its alignment is checked.
				ApplyLayoutChanges();
                UIControl template = SelectTemplate(index);
                if (template == null)
                    return false;
                // A custom height only works for templates stretched to the row. Default or Bottom
                // alignment would leave the template at its natural height.
                if (template.VerticalAlignment == VAlignment.Default || template.VerticalAlignment == VAlignment.Bottom)
					throw new ArgumentException("All used templates must have VerticalAlignment = VAlignment.Stretch.");
				// m_dynamicRowsList is created lazily on the first custom height. Until then every
				// row has CellSize.Height.
				m_bHasCustomRowHeights = true;
				if(m_dynamicRowsList == null)
					m_dynamicRowsList = new DynamicRowsList(this);
				m_dynamicRowsList.SetCustomHeight(index, rowHeight);
				return true;
			}
			return false;
		}
        /// <summary>
        /// Gets the height of the row at specified index.
        /// </summary>
        /// <param name="index">Index of the row to get height of.</param>
        /// <returns>Height of the row with specified index or -1 if the index is out of range.</returns>
        public int GetRowHeight(int index)
		{
			if(index >= 0 && index < DataObjectCount)
			{
				if(m_dynamicRowsList != null)
					return m_dynamicRowsList[index];
				return CellSize.Height;
			}
			return -1;
		}
        /// <summary>
        /// Scrolls browser up by one page.
        /// </summary>
        public void PageUp(int animationDelay)
		{
			int firstVisibleRow = TopVisibleRow;
			Point scpos = ScrollPosition;
			int airHeight = ContentSize.Height;
			int rowSize = 0, pageSize = 0;
			Graphics graphics = ElementContainer.CreateGraphics();
			try { 
				// Walks upward from the top visible row, adding row heights while they still fit
				// in the viewport. The height added last is the row just before the one that
				// overflowed. For example, with a 300 px viewport and 100 px rows, pageSize ends
				// at 200, which keeps one row overlapping between pages.
				while(airHeight > pageSize + rowSize && firstVisibleRow >= 0)
				{
					pageSize += rowSize;
					rowSize = GetRowHeight(graphics, firstVisibleRow--);
				}
			}
			finally
			{
				if (graphics != null)
					graphics.Dispose();
			}

			// At the top, or when a single row is taller than the viewport, pageSize stays 0 and
			// nothing scrolls.
			if (pageSize > 0)
				SetScrollPosition(new Point(scpos.X, scpos.Y - pageSize), animationDelay);
		}
        /// <summary>
        /// Scrolls browser down by one page.
        /// </summary>
        public void PageDown(int animationDelay)
		{
			int firstVisibleRow = TopVisibleRow;
			Point scpos = ScrollPosition;
			int airHeight = ContentSize.Height;
			int rowSize = 0, pageSize = 0;
			int rowCount = DataObjectCount;
			Graphics graphics = ElementContainer.CreateGraphics();
			try
			{
				// Mirror of PageUp going downward; it stops at the last row so GetRowHeight is
				// never asked past DataObjectCount.
				while(airHeight > pageSize + rowSize && firstVisibleRow < rowCount)
				{
					pageSize += rowSize;
					rowSize = GetRowHeight(graphics, firstVisibleRow++);
				}
			}
			finally
			{
				if (graphics != null)
					graphics.Dispose();
			}
			if (pageSize > 0)
				SetScrollPosition(new Point(scpos.X, scpos.Y + pageSize), animationDelay);
		}

		#endregion

		#region internal
		/// <summary>
		/// Inits default values of the style.
		/// </summary>
		/// <param name="p">The appearance whose parameters will be inicialized.</param>
		/// <param name="style">Default style with values.</param>
		/// <include file='Common.xml' path='//UIElement/Method[@name="SetDefaultAppearanceBase" and @vbnet="WPF"]/*'/>
		internal override void SetDefaultAppearance(UIElementAppearance p, Renvaren.UIElements.Themes.UIStyle style)
		{
			base.SetDefaultAppearance (p, style);
			if (style != null)
			{
				Renvaren.UIElements.Themes.UIStyle selTemp = style["SelectedDataTemplate"] as Renvaren.UIElements.Themes.UIStyle;
				if (selTemp != null)
				{
					selTemp.UIBaseAppearance.SetText(m_selectedFont, style.DefaultColors.HighlightText);
				}
			}
		}
		#endregion

		#region Helpers
		/// <summary>
		/// Resolves a property path on o. A single name is first looked up in the binding manager's
		/// item properties, so list-provided descriptors win. Otherwise each step uses
		/// TypeDescriptor. Null is returned on any missing step or null intermediate value.
		/// </summary>
		object GetPropertyValue(string[] propertyPath, object o)
		{
			PropertyDescriptor pd;
			if(propertyPath.Length == 1 && BindingManager != null)
			{
				if((pd = BindingManager.GetItemProperties().Find(propertyPath[0], true)) != null)
					return pd.GetValue(o);
			}
			for(int i = 0;i < propertyPath.Length;++i)
			{
				if(o != null)
				{
					if((pd = TypeDescriptor.GetProperties(o).Find(propertyPath[i], true)) != null)
					{
						o = pd.GetValue(o);
						continue;
					}
				}
				return null;
			}
			return o;
		}
		int FindPropertyValue(string propName, object value)
		{
			if(value != null && BindingManager != null)
			{
				if (string.IsNullOrEmpty(propName))
				{
					IList lst = BindingManager.List;
					if (lst != null)
					{
						int index = 0;
						// With no property name, items are matched by reference and not by Equals.
						foreach(object val in lst)
						{
							if (value == val)
								return index;
							++index;
						}
					}
				}
				else
				{
					PropertyDescriptor pd =
						BindingManager.GetItemProperties().Find(propName, true);
					if(pd != null)
					{
						// Lists that support searching do the lookup themselves; their result,
						// including -1, is returned directly.
						if(BindingManager.List is IBindingList && ((IBindingList)BindingManager.List).SupportsSearching)
							return((IBindingList)BindingManager.List).Find(pd, value);
						for(int i = 0;i < BindingManager.List.Count;i++)
						{
							object otherValue = pd.GetValue(BindingManager.List[i]);
							if(object.Equals(value, otherValue))
								return i;
						}
					}
					else
					{
						// A name not found as a direct item property is treated as a dotted path.
						string[] parsed = propName.Split(new char[] { '.' });
						IList lst = BindingManager.List;
						for(int i = 0;i < lst.Count;i++)
						{
							object otherValue = GetPropertyValue(parsed, lst[i]);
							if(object.Equals(value, otherValue))
								return i;
						}
					}
				}
			}
			return -1;
		}
		void SetImageBinding (UILabel label)
		{
			label.ImageList = m_imageList;
			// Both image bindings are removed first because only one of them may be active.
			// ImageIndex is used when an ImageList is set, otherwise the member is bound to Image
			// directly.
			label.DataBindings.Remove("Image");
			label.DataBindings.Remove("ImageIndex");
			if (!string.IsNullOrEmpty(ImageMember))
				label.DataBindings.Add(label.ImageList != null ? "ImageIndex" : "Image", ImageMember);
		}
		#endregion

        #region Input
		/// <summary>
		/// Raises the MouseDown event
		/// </summary>
		/// <param name="e">UIMouseEventArgs that contains the event data.</param>
		protected override void OnMouseDown(UIMouseEventArgs e)
		{
            if (m_bHasPanelTemplate != 0)
            {
                UIBaseScroller scroller = GetActiveScrollerAtPoint(e.Location);
                // A scroller inside the list, for example in a template, gets first claim on the
                // tap. It then captures touch so later moves go to it.
                if (scroller != null && scroller.DoMouseHandle(e))		//no active control or message wasn't handled
                {
                    m_activeControl = null;
                    e.Set(scroller, true);
                    e.TouchCapture = true;
                    scroller.ProcessMouseDown(e);
                    return;
                }
                else
                {
                    // Any touch movement means the user is dragging the list, so no template is
                    // activated.
                    if (e.HasTouchMove == 0)
                    {//do not activate active template when dragging the listbox
                        int index = GetCellAtPoint(e.ContentLocation);
                        m_activeControl = null;
                        if (index >= 0)
                        {
                            // In OnSelectedRowOnly mode only a tap on the already selected row
                            // reaches the template. The first tap just selects the row through
                            // base.OnMouseDown.
                            if (m_activeTemplateMode != UIListViewActiveTemplateMode.OnSelectedRowOnly || index == m_selectedIndex)
                            {
                                if ((m_activeControl = ActivateFocusableControl(e, index)) != null)
                                {
                                    // A tap on the panel background, or on a control that ignores
                                    // hit tests, is left to the base class for selection and
                                    // scrolling.
                                    if (m_activeControl is UIPanel || !m_activeControl.IsHitTestVisible)
                                        m_activeControl = null;
                                    else
                                    {
                                        if (m_activeTemplateMode == UIListViewActiveTemplateMode.OnAnyRowWithSelect && index != m_selectedIndex)
                                            Select(index, false);
                                        m_activeTemplate.Visible = true;
                                        e.Set(m_activeControl, true);
                                        m_activeControl.ProcessMouseDown(e);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            base.OnMouseDown (e);
		}

        /// <summary>
        /// Raises the MouseGestureStarted event.
        /// </summary>
        /// <param name="e">UIMouseEventArgs that contains the event data.</param>
        /// <param name="gesture">Gesture direction.</param>
        protected internal override void OnMouseGestureStarted(UIMouseEventArgs e, GestureDirection gesture)
        {
            // Once a gesture starts, the pending tap target is dropped so OnClick does not focus
            // it after a swipe.
            if (m_activeControl != null)
                m_activeControl = null;
            base.OnMouseGestureStarted(e, gesture);
        }

        /// <summary>
        /// Raises the KeyDown event.
        /// </summary>
        /// <param name="e">A KeyEventArgs that contains the event data.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Pressing Down on the last row asks the app for more rows before the base class
            // handles the key.
            if (e.KeyCode == Keys.Down && CanScroll && m_selectedIndex >= DataObjectCount - 1 && AllowDelayLoad && DelayLoad != null)
                OnDelayLoad(EventArgs.Empty);
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Raises the Click event above tapped cell.
        /// </summary>
        /// <param name="e">UIMouseEventArgs that contains the event data.</param>
        protected internal override void OnClick(UIMouseEventArgs e)
		{
			base.OnClick(e);
			// Focus is given on click and not on mouse down, so a press that turns into a gesture
			// does not move focus.
			if (m_bHasPanelTemplate != 0 && m_activeControl != null && m_activeControl.IsFocusable)
				m_activeControl.Focus();
        }

        #endregion

        #region OnResize
        /// <summary>
		/// Reaction to resize of the control size
		/// </summary>
		/// <param name="newCtrlSize">New size of the control</param>
		protected override void OnResize(Size newCtrlSize)
		{
			// The template's layout depends on the cell width, so it is flagged for rearrange and
			// bounds recalculation on the next use.
			if(m_activeTemplate != null)
				m_activeTemplate.SetFlags(ElementInternalFlags.RearrangePanel | ElementInternalFlags.RecalculateBounds, true);
			base.OnResize(newCtrlSize);
		}

        /// <summary>
        /// Gets for the specified element an area, where it is rendered. If the element is not rendered in the scrolling area it returns Rectangle.Empty.
        /// </summary>
        /// <param name="element">UIElement to get area for.</param>
        /// <returns>Rectangle, where the element is rendered or Rectangle.Empty, the element is not renderred.</returns>
        protected internal override Rectangle GetElementArea(UIElement element)
        {
            // The active template is drawn inside a list cell, so its visible area is that cell's
            // bounds and not its own location.
            if (!IsScroller(element) && m_activeTemplate == element && m_activeTemplateIndex >= 0)
                    return GetCellBounds(m_activeTemplateIndex);
            return base.GetElementArea(element);
        }
        #endregion

        #region DelayLoad
        /// <summary>
        /// Gets or sets whether to allow dalayed loading of rows when scrolled down.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AllowDelayLoad { get; set; }

        /// <summary>
        /// Indicates, that the user scrolled to end and data list is requested to be updated.
        /// </summary>
        public event EventHandler DelayLoad;
        /// <summary>
        /// Raises the DelayLoad event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected virtual void OnDelayLoad(EventArgs e)
        {
            if (DelayLoad != null)
                DelayLoad(this, e);
        }
        #endregion

        internal override void DrawElement(UIPaintEventArgs e, Point pos)
        {
            if (AllowDelayLoad && DelayLoad != null)
            {
                // More rows are requested when less than two viewports of content remain beyond
                // the scroll position. For example, a 300 px view at Y=500 triggers when
                // DocumentSize.Height is 1100 or less. The event can fire on every paint until the
                // app adds rows.
                if (Orientation == Orientation.Vertical && DocumentSize.Height <= Layout.Height * 2 + ScrollPosition.Y || Orientation == Orientation.Horizontal && DocumentSize.Width <= Layout.Width * 2 + ScrollPosition.X)
                {
                    OnDelayLoad(EventArgs.Empty);
                }
            }
            // While scrolling, the active template is drawn like every other row to keep painting
            // cheap.
            if (!IsScrolling && m_activeTemplate != null)
            {
                Rectangle r = m_activeTemplate.Bounds;
                // Flagged as a template during the base draw so it is painted per row by
                // OnPaintCell. After that, it is bound back to its own row and left live, with
                // RecalculateBounds set and the Template flag cleared.
                m_activeTemplate.SetFlags(ElementInternalFlags.Template, true);
                base.DrawElement(e, pos);
                if (m_activeTemplateIndex >= 0)
                    SelectTemplate(m_activeTemplateIndex);
                SetTemplatePassive(m_activeTemplate, false);
                m_activeTemplate.SetFlags(ElementInternalFlags.RecalculateBounds, ElementInternalFlags.Template | ElementInternalFlags.RecalculateBounds);
            }
            else
                base.DrawElement(e, pos);
        }

        /// <summary>
        /// Called when the cell has to be painted, not for the active template cell.
        /// </summary>
        /// <param name="e">UIPaintEventArgs needed for text drawing.</param>
        /// <param name="row">Row of the cell.</param>
        /// <param name="col">Column of the cell.</param>
        /// <param name="template">UIControl that will be drawn. Cell bounds can be accessed via the Bounds property.</param>
        protected override void OnPaintCell(UIPaintEventArgs e, int row, int col, UIControl template)
        {
            // Rows sharing the active template's panel are drawn passive; only the row at
            // m_activeTemplateIndex is drawn live. The index assumes row-major cells.
            if (m_activeTemplate != template)
                template.DrawElement(e, template.Bounds.Location);
            else
            {
                int index;
                if (m_activeTemplate != null)
                {
                    index = row * m_columns + col;
                    SetTemplatePassive(m_activeTemplate, index != m_activeTemplateIndex);
                }
                template.DrawElement(e, template.Bounds.Location);
            }
        }

        /// <summary>
        /// Raises the SelectedIndexChanged event
        /// </summary>
		protected override void OnSelectedIndexChanged(SelectedIndexChangedEventArgs e)
		{
			// When selection moves away from the template's row, the template is detached, so it
			// never stays live on an unselected row.
			if(e.NewIndex != m_activeTemplateIndex)
				ResetActiveTemplate();
			base.OnSelectedIndexChanged(e);
		}
	}
    #endregion
}
