/*
 * Hosts a UIOptionView element that the constructor creates itself and keeps a typed reference to.
 * Appearance settings are read and written directly on the element. These cover headers, labels,
 * rows, sections, the icon area, row height, page animation delay, scrolling and touch. Sections
 * returns whatever collection the element provides. Selection, visibility and page-navigation
 * calls return the element's results unchanged. Each event's add and remove go to the matching
 * element event, so handlers get the element's sender and arguments rather than this control's.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;

namespace Renvaren.UIElements.Controls
{
    public class UIOptionViewControl : UIElementControl
    {
        /// <summary>
        /// The same object the base holds as UIControl, cast once in the constructor.
        /// </summary>
        private UIOptionView m_optionView;

        public UIOptionViewControl()
            : base(new UIOptionView())
        {
            m_optionView = (UIOptionView)this.UIControl;
        }


        public System.Drawing.Font HeaderFont
        {
            get { return m_optionView.HeaderFont; }
            set { m_optionView.HeaderFont = value; }
        }

        public System.Drawing.Color HeaderForeColor
        {
            get { return m_optionView.HeaderForeColor; }
            set { m_optionView.HeaderForeColor = value; }
        }

        public System.Drawing.Color SelectedForeColor
        {
            get { return m_optionView.SelectedForeColor; }
            set { m_optionView.SelectedForeColor = value; }
        }

        public System.Drawing.Font LabelFont
        {
            get { return m_optionView.LabelFont; }
            set { m_optionView.LabelFont = value; }
        }

        public System.Drawing.Color LabelForeColor
        {
            get { return m_optionView.LabelForeColor; }
            set { m_optionView.LabelForeColor = value; }
        }

        public System.Drawing.Color SelectedLabelForeColor
        {
            get { return m_optionView.SelectedLabelForeColor; }
            set { m_optionView.SelectedLabelForeColor = value; }
        }

        public int SectionBorderThickness
        {
            get { return m_optionView.SectionBorderThickness; }
            set { m_optionView.SectionBorderThickness = value; }
        }

        public System.Drawing.Color SectionBorderColor
        {
            get { return m_optionView.SectionBorderColor; }
            set { m_optionView.SectionBorderColor = value; }
        }

        public System.Drawing.Color OddRowColor
        {
            get { return m_optionView.OddRowColor; }
            set { m_optionView.OddRowColor = value; }
        }

        public System.Drawing.Color RowColor
        {
            get { return m_optionView.RowColor; }
            set { m_optionView.RowColor = value; }
        }

        public System.Drawing.Color SelectedRowColor
        {
            get { return m_optionView.SelectedRowColor; }
            set { m_optionView.SelectedRowColor = value; }
        }

        public System.Drawing.Color SelectedBorderColor
        {
            get { return m_optionView.SelectedBorderColor; }
            set { m_optionView.SelectedBorderColor = value; }
        }

        public int SectionRoundedCornerRadius
        {
            get { return m_optionView.SectionRoundedCornerRadius; }
            set { m_optionView.SectionRoundedCornerRadius = value; }
        }

        public OptionLabelType DefaultRowType
        {
            get { return m_optionView.DefaultRowType; }
            set { m_optionView.DefaultRowType = value; }
        }
             
        public bool ShowSectionTitles
        {
            get { return m_optionView.ShowSectionTitles; }
            set { m_optionView.ShowSectionTitles = value; }
        }
        
        public bool ShowIcons
        {
            get { return m_optionView.ShowIcons; }
            set { m_optionView.ShowIcons = value; }
        }

        public int PageAnimationDelay
        {
            get { return m_optionView.PageAnimationDelay; }
            set { m_optionView.PageAnimationDelay = value; }
        }

        public int RowHeight
        {
            get { return m_optionView.RowHeight; }
            set { m_optionView.RowHeight = value; }
        }

        public int IconAreaWidth
        {
            get { return m_optionView.IconAreaWidth; }
            set { m_optionView.IconAreaWidth = value; }
        }

        /// <summary>
        /// Hidden from designer serialization and has no setter, so sections are changed through
        /// the collection the element returns.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OptionSectionCollection Sections
        {
            get { return m_optionView.Sections; }
        }

        /// <summary>
        /// Visible serialization lets designers write the current scroll offset.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public System.Drawing.Point ScrollPosition
        {
            get { return m_optionView.ScrollPosition; }
            set { m_optionView.ScrollPosition = value; }
        }

        public int TouchScrollFriction
        {
            get { return m_optionView.TouchScrollFriction; }
            set { m_optionView.TouchScrollFriction = value; }
        }

        public int TouchScrollSensitivity
        {
            get { return m_optionView.TouchScrollSensitivity; }
            set { m_optionView.TouchScrollSensitivity = value; }
        }

        public BounceMode BounceMode
        {
            get { return m_optionView.BounceMode; }
            set { m_optionView.BounceMode = value; }
        }

        /// <summary>
        /// XmlIgnore keeps XML serialization from writing this alias as well as ScrollBarsMode.
        /// True maps to AutoHide and false to Default, so setting false replaces any other mode
        /// with Default.
        /// </summary>
        [Obsolete("Use property \"ScrollBarsMode=ScrollBarsMode.AutoHide\" instead of \"AutoHideScrollers\" ")]
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool AutoHideScrollers
        {
            get { return m_optionView.ScrollBarsMode == ScrollBarsMode.AutoHide; }
            set { m_optionView.ScrollBarsMode = value ? ScrollBarsMode.AutoHide : ScrollBarsMode.Default; }
        }

        public ScrollBarsMode ScrollBarsMode
        {
            get { return m_optionView.ScrollBarsMode; }
            set { m_optionView.ScrollBarsMode = value; }
        }

        public System.Windows.Forms.ScrollBars ScrollBarsVisibility
        {
            get { return m_optionView.ScrollBarsVisibility; }
            set { m_optionView.ScrollBarsVisibility = value; }
        }

        public int HorizontalScrollBarSize
        {
            get { return m_optionView.HorizontalScrollBarSize; }
            set { m_optionView.HorizontalScrollBarSize = value; }
        }

        public int VerticalScrollBarSize
        {
            get { return m_optionView.VerticalScrollBarSize; }
            set { m_optionView.VerticalScrollBarSize = value; }
        }


        /// <summary>
        /// Returns whatever the element reports. This wrapper adds no checks on item, including
        /// null.
        /// </summary>
        public bool Select(OptionLabel item)
        {
            return m_optionView.Select(item);
        }

        public bool EnsureVisible(OptionLabel item)
        {
            return m_optionView.EnsureVisible(item);
        }

        /// <summary>
        /// Overrides the base element-level version and passes any UIElement, not only an
        /// OptionLabel, to the element's EnsureVisible.
        /// </summary>
        public override void EnsureVisible(UIElement optionControl)
        {
            m_optionView.EnsureVisible(optionControl);
        }

        public override void EnsureVisibleFocusedElement()
        {
            // Scrolls the element's currently selected item into view through this class's
            // EnsureVisible overloads; any return value is discarded.
            this.EnsureVisible(m_optionView.SelectedItem);
        }

        /// <summary>
        /// Page navigation happens entirely in the element, and both methods return its result
        /// unchanged.
        /// </summary>
        public bool BackToHomePage()
        {
            return m_optionView.BackToHomePage();
        }

        public bool BackToPreviousPage()
        {
            return m_optionView.BackToPreviousPage();
        }

        public event UIOptionActionEventArgsHandler OptionPageChanging
        {
            add { m_optionView.OptionPageChanging += value; }
            remove { m_optionView.OptionPageChanging -= value; }
        }

        public event UIOptionActionEventArgsHandler OptionPageChanged
        {
            add { m_optionView.OptionPageChanged += value; }
            remove { m_optionView.OptionPageChanged -= value; }
        }

        /// <summary>
        /// Obsolete aliases that still forward to the element's ButtonState events, so existing
        /// handlers keep receiving them.
        /// </summary>
        [Obsolete("Use OnItemChanging event instead.")]
        public event UIOptionActionEventArgsHandler ButtonStateChanging
        {
            add { m_optionView.ButtonStateChanging += value; }
            remove { m_optionView.ButtonStateChanging -= value; }
        }

        [Obsolete("Use OnItemChanged event instead.")]
        public event UIOptionActionEventArgsHandler ButtonStateChanged
        {
            add { m_optionView.ButtonStateChanged += value; }
            remove { m_optionView.ButtonStateChanged -= value; }
        }

        /// <summary>
        /// ItemChanging uses its own handler type, while ItemChanged reuses
        /// UIOptionActionEventArgsHandler. A handler written for the page events can therefore also
        /// attach to ItemChanged.
        /// </summary>
        public event UIOptionItemChangingEventHandler ItemChanging
        {
            add { m_optionView.ItemChanging += value; }
            remove { m_optionView.ItemChanging -= value; }
        }

        public event UIOptionActionEventArgsHandler ItemChanged
        {
            add { m_optionView.ItemChanged += value; }
            remove { m_optionView.ItemChanged -= value; }
        }

        public event UIOptionViewSelectionEventHandler SelectionChanging
        {
            add { m_optionView.SelectionChanging += value; }
            remove { m_optionView.SelectionChanging -= value; }
        }

        /// <summary>
        /// 'new' hides a SelectionChanged member inherited from the base. Handlers added here
        /// attach to the element's event and are not part of the hidden base member's subscriber
        /// list.
        /// </summary>
        public new event System.EventHandler SelectionChanged
        {
            add { m_optionView.SelectionChanged += value; }
            remove { m_optionView.SelectionChanged -= value; }
        }
    }
}
