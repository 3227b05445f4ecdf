using System;
using System.ComponentModel;
using System.Drawing;
using Renvaren.Drawing;
using Renvaren.UIElements.Themes;
using System.Xml.Serialization;

namespace Renvaren.UIElements
{
	/// <summary>
    /// Displays a clickable label. 
    /// </summary>
    public class UILinkLabel : UILabel
    {
        bool m_linkVisited;
        bool m_linkActivated;
        bool m_mouseDown;

        private Color m_activeLinkColor = Color.Red;
        private Color m_visitedLinkColor = Color.Purple;

        private Rectangle m_linkArea = Rectangle.Empty;

        /// <summary>
        /// Constructor.
        /// </summary>
        public UILinkLabel()
        {
            // No word wrap, so the link is one line and its hit area is measured from that line.
            WordWrap = false;
            m_layoutRules = LayoutBehaviorRules.Moveable;
        }

        /// <summary>
        /// Internal. 
        /// </summary>
        /// <returns>The default element flags.</returns>
        internal override ElementInternalFlags DefaultFlags()
        {
            return ElementInternalFlags.IsFocusable | ElementInternalFlags.AutoSizeMode | ElementInternalFlags.IsTabStop;
        }

        /// <summary>
        /// Internal.
        /// </summary>
        /// <param name="p">The UIElementAppearance to set.</param>
        /// <param name="style">The style.</param>
        internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
        {
            base.SetDefaultAppearance(p, style);
            UIText text = p.Text;
            text.ForeColor = Color.Blue;
            text.Font = style.DefaultFonts.LinkLabel;
        }

		/// <summary>
		/// Gets or sets the color used to display a link that is active.
		/// </summary>
		/// <remarks>This defaults to red.</remarks>
		[XmlAttribute]
        [DefaultValue("FFFF0000")]
		public Color ActiveLinkColor
        {
            get
            {
                return m_activeLinkColor;
            }
            set
            {
                if (m_activeLinkColor != value)
                {
                    if (value.IsEmpty)
                        value = Color.Red;
                    m_activeLinkColor = value;
                    InvalidateContent();
                }
            }
        }

		/// <summary>
		/// Gets or sets the color used to display a link that has been previously visited.
		/// </summary>
		/// <remarks>This defaults to purple.</remarks>
        [DefaultValue("FF800080")]
		[XmlAttribute]
        public Color VisitedLinkColor
        {
            get
            {
                return m_visitedLinkColor;
            }
            set
            {
                if (m_visitedLinkColor != value)
                {
                    // An empty visited color falls back to blue, while an empty active color falls
                    // back to red.
                    if (value.IsEmpty)
                        value = Color.Blue;
                    m_visitedLinkColor = value;
                    InvalidateContent();
                }
            }
        }

		/// <summary>
		/// Gets or sets whether the link has been visited.
		/// </summary>
		[XmlAttribute]
        [DefaultValue(false)]
		public bool LinkVisited
		{
			get
			{
				return m_linkVisited;
			}
			set
			{
				if(m_linkVisited != value)
				{
					m_linkVisited = value;
					InvalidateContent();
				}
			}
		}

		/// <summary>
        /// Internal.
        /// </summary>
        /// <param name="e">PaintEventArgs.</param>
        /// <param name="rect">The area available for child paint.</param>
        protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
        {
            // The fore color is swapped only for this paint and restored at the end, so the stored
            // appearance keeps its own color.
            Color orgColor = this.ActualDrawObjects.ForeColor;
            if (LinkActivated)
                this.ActualDrawObjects.ForeColor = ActiveLinkColor;
            else if (LinkVisited)
                this.ActualDrawObjects.ForeColor = VisitedLinkColor;
            Rectangle textRect = OnDrawImageAndText(e, rect, this.DisplayText, ImageToDraw);

            // calculate the text region relatively to the parent, because we need it later in case of autosize mode
            Rectangle containerOffset = ElementToContainer();
            textRect.Offset(-containerOffset.X, -containerOffset.Y);

            // The hit area is the measured text, not the whole label, so a tap on empty label
            // space does not activate the link.
            Size txtSize = MeasureString(e.Graphics, DisplayText, textRect.Width);
            m_linkArea = CalculateLinkArea(textRect, txtSize);
            this.ActualDrawObjects.ForeColor = orgColor;
        }

		/// <summary>
        /// Overridden mouse down handler.
        /// </summary>
        /// <param name="e">Mouse event arguments.</param>
        protected override void OnMouseDown(UIMouseEventArgs e)
        {
            // A press outside the text cancels both the click and the matching up event.
            if (!m_linkArea.IsEmpty && m_linkArea.Contains(e.Location))
            {
                LinkActivated = true;
                m_mouseDown = true;
            }
            else
            {
                e.ClickCanceled = true;
                e.UpEventCanceled = true;
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Overridden mouse move handler.
        /// </summary>
        /// <param name="e">Mouse event arguments.</param>
        protected internal override void OnMouseMove(UIMouseEventArgs e)
        {
            if (m_mouseDown)
            {
                // Dragging off the text cancels the click and shows the link as inactive; dragging
                // back onto it reactivates it.
                e.ClickCanceled = m_linkArea.IsEmpty || !m_linkArea.Contains(e.Location);
                e.UpEventCanceled = e.ClickCanceled;
                LinkActivated = !e.ClickCanceled;
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Overridden mouse up handler.
        /// </summary>
        /// <param name="e">Mouse event arguments.</param>
        protected internal override void OnMouseUp(UIMouseEventArgs e)
        {
            // Mouse up always ends the press and clears the active look, whether or not the click
            // was kept.
            m_mouseDown = false;
            LinkActivated = false;
            base.OnMouseUp(e);
        }
        
        /// <summary>
        /// Internal.
        /// </summary>
        protected internal override void OnLostFocus()
        {
            // Losing focus mid-press ends the press too, so the link cannot stay shown as active.
            m_mouseDown = false;
            LinkActivated = false;
            base.OnLostFocus();
        }


        /// <summary>
        /// Each change repaints, since OnPaint picks the active color from this flag.
        /// </summary>
        private bool LinkActivated
        {
            get
            {
                return m_linkActivated;
            }
            set
            {
                if (m_linkActivated != value)
                {
                    m_linkActivated = value;
                    InvalidateContent();
                }
            }
        }

        private Rectangle CalculateLinkArea(Rectangle rect, Size size)
        {
            Alignment alignment = this.TextAlignment;
            // Text not aligned left is shifted by the free width, halved unless aligned right,
            // e.g. a 100-wide area with 40-wide centred text starts 30 in.
            if ((((Alignment.Left & alignment) != Alignment.Left)))
            {
                int offset = ((size.Width < rect.Width) ? (rect.Width - size.Width) : 0);
                if (((Alignment.Right & alignment) != Alignment.Right))
                {
                    offset = (offset / 2);
                }
                rect.X += offset;
            }
            // The area is narrowed to the text, so a 100-wide area with 40-wide text is 40 wide;
            // text wider than the area keeps the area width.
            if ((size.Width < rect.Width))
            {
                rect.Width = size.Width;
            }
            // The vertical placement follows the same rules as the horizontal one, using Top and
            // Bottom.
            if ((((Alignment.Top & alignment) != Alignment.Top)))
            {
                int padding = ((size.Height < rect.Height) ? (rect.Height - size.Height) : 0);
                if (((Alignment.Bottom & alignment) != Alignment.Bottom))
                {
                    padding = (padding / 2);
                }
                rect.Y += padding;
            }
            if ((size.Height < rect.Height))
            {
                rect.Height = size.Height;
            }
            return rect;
        }
    }
}
