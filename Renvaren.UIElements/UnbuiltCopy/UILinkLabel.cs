using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using Renvaren.Drawing;
using Renvaren.UIElements.Internal;
using Renvaren.UIElements.Themes;

namespace Renvaren.UIElements
{
    /// <summary>
    /// LinkLabel element that displays text and allows support for responding to mouse click events.
    /// </summary>
    public class UILinkLabel : UILabel
    {
        /// <summary>
        /// Pressed-state color; a setter given Color.Empty falls back to this same red.
        /// </summary>
        private Color m_activeLinkColor = Color.Red;
        /// <summary>
        /// Visited color default. A setter given Color.Empty falls back to blue, not to this
        /// purple.
        /// </summary>
        private Color m_visitedLinkColor = Color.Purple;
        private bool m_linkVisited;
        private bool m_linkActivated;
        private bool m_mouseDown;
        /// <summary>
        /// Hit area of the drawn text in element coordinates, refreshed on each paint. It stays
        /// empty until the first paint, so presses before then are ignored.
        /// </summary>
        private Rectangle m_linkArea = Rectangle.Empty;

        ///<summary>
        ///Initializes a new instance of the <see cref="UILinkLabel">UILinkLabel</see> class.
        ///</summary>
        public UILinkLabel()
        {
            // A link is drawn on a single line, so the hit area computed from one measured text
            // block covers the whole link.
            WordWrap = false;
            m_layoutRules = LayoutBehaviorRules.Moveable;
        }

        /// <summary>
        /// Link labels take focus and tab stops so they can be reached without a pointer, and size
        /// themselves to their text.
        /// </summary>
        internal override ElementInternalFlags DefaultFlags()
        {
            return ElementInternalFlags.IsFocusable | ElementInternalFlags.AutoSizeMode | ElementInternalFlags.IsTabStop;
        }
        #region ### LINK LABEL APPEARANCE :: default ###
        /// <summary>
        /// Only the text color and font differ from a plain label; everything else comes from the
        /// base appearance.
        /// </summary>
        internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
        {
			base.SetDefaultAppearance(p, style);
			UIText text = p.Text;
			text.ForeColor = Color.Blue;
			text.Font = style.DefaultFonts.LinkLabel;
		}
        #endregion

        /// <summary>
        /// Gets or sets the active link color.
        /// </summary>
        /// <remarks>
        /// The color of the link while the link is being clicked.
        /// </remarks>
        [XmlAttribute, DefaultValue("FFFF0000")]
        public Color ActiveLinkColor
        {
            get { return m_activeLinkColor; }
            set
            {
                // Equal values return early, so no repaint happens when nothing changed.
                if (m_activeLinkColor != value)
                {
                    // Color.Empty cannot be stored; it is replaced with red so painting always has
                    // a real color.
                    if (value.IsEmpty)
                        value = Color.Red;
                    m_activeLinkColor = value;
                    InvalidateContent();
                }
            }
        }

        /// <summary>
        /// Gets or sets the visited link color.
        /// </summary>
        /// <remarks>
        /// The color of the link when the link has been visited.
        /// </remarks>
        [XmlAttribute, DefaultValue("FF800080")]
        public Color VisitedLinkColor
        {
            get { return m_visitedLinkColor; }
            set
            {
                if (m_visitedLinkColor != value)
                {
                    // Color.Empty is replaced with blue, which differs from the field's initial
                    // purple.
                    if (value.IsEmpty)
                        value = Color.Blue;
                    m_visitedLinkColor = value;
                    InvalidateContent();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating that the link has been visited or not.
        /// </summary>
        /// <value>
        /// False if the link has not been visited; true if the link has been visited.
        /// </value>
        [XmlAttribute, DefaultValue(false)]
        public bool LinkVisited
        {
            get { return m_linkVisited; }
            set
            {
                if (m_linkVisited != value)
                {
                    m_linkVisited = value;
                    InvalidateContent();
                }
            }
        }
        ///<summary>
        ///Raises the <see cref="UIElement.Paint">Paint</see> event.
        ///</summary>
        ///<remarks>
        ///You should override this method in custom element to perform custom drawing.
        ///</remarks>
        ///<param name="e">Arguments associated with this event.</param>
        ///<param name="rect">The rectangle to be drawn.</param>
        protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
        {
            // The shared fore color is swapped only for this paint and restored at the end, so the
            // link colors never leak into the stored appearance.
            Color color = ActualDrawObjects.ForeColor;
            // Active takes precedence over visited while the link is being pressed.
            if (LinkActivated) ActualDrawObjects.ForeColor = ActiveLinkColor;
            else if (LinkVisited) ActualDrawObjects.ForeColor = VisitedLinkColor;
            Rectangle iconRect = OnDrawImageAndText(e, rect, DisplayText, ImageToDraw);
            // The drawn rectangle is in container coordinates; subtracting the element's container
            // origin makes it comparable with mouse locations in element coordinates.
            Rectangle iconXYRect = ElementToContainer();
            iconRect.Offset(-iconXYRect.X, -iconXYRect.Y);
            Size preferedSize = MeasureString(e.Graphics, DisplayText, iconRect.Width);
            // The area is recomputed on every paint so it follows text, alignment and size
            // changes.
            m_linkArea = CalculateLinkArea(iconRect, preferedSize);
            // Must run after drawing; skipping it would leave the link color as the element's
            // normal fore color.
            ActualDrawObjects.ForeColor = color;
        }

        ///<summary>
        ///Fires when the user presses the mouse button while the pointer is over the element.
        ///</summary>
        ///<param name="e">An <see cref="UIMouseEventArgs">UIMouseEventArgs</see> that contains the event data.</param>
        protected override void OnMouseDown(UIMouseEventArgs e)
        {
            // A press outside the text cancels both click and mouse-up, so only the text itself
            // acts as the link.
            if (m_linkArea.IsEmpty || !m_linkArea.Contains(e.Location))
            {
                e.ClickCanceled = true;
                e.UpEventCanceled = true;
            }
            else
            {
                LinkActivated = true;
                m_mouseDown = true;
            }
            base.OnMouseDown(e);
        }

        ///<summary>
        ///Fires when the user moves the mouse over the element.
        ///</summary>
        ///<param name="e">An <see cref="UIMouseEventArgs">UIMouseEventArgs</see> that contains the event data.</param>
        protected internal override void OnMouseMove(UIMouseEventArgs e)
        {
            if (m_mouseDown)
            {
                // Dragging off the text cancels the click and clears the active color; moving back
                // onto it restores both.
                e.ClickCanceled = m_linkArea.IsEmpty || !m_linkArea.Contains(e.Location);
                e.UpEventCanceled = e.ClickCanceled;
                LinkActivated = !e.ClickCanceled;
            }
            base.OnMouseMove(e);
        }
        ///<summary>
        ///Fires when the user releases the mouse button.
        ///</summary>
        ///<param name="e">An <see cref="UIMouseEventArgs">UIMouseEventArgs</see> that contains the event data.</param>
        protected internal override void OnMouseUp(UIMouseEventArgs e)
        {
            // State is cleared on every release, whether or not the press started on the link.
            m_mouseDown = false;
            LinkActivated = false;
            base.OnMouseUp(e);
        }

        ///<summary>
        ///Fires when the element loses focus.
        ///</summary>
        protected internal override void OnLostFocus()
        {
            // Losing focus mid-press would otherwise leave the link stuck in the active color.
            m_mouseDown = false;
            LinkActivated = false;
            base.OnLostFocus();
        }
        /// <summary>
        /// Changes repaint the element, so the active color appears and disappears with the press.
        /// </summary>
        private bool LinkActivated
        {
            get { return m_linkActivated; }
            set
            {
                if (m_linkActivated != value)
                {
                    m_linkActivated = value;
                    InvalidateContent();
                }
            }
        }

        /// <summary>
        /// Shrinks the drawn rectangle to the measured text size and moves it according to the
        /// alignment flags. For example, a 100 px wide rectangle with 60 px of text, centered,
        /// gives X + 20 and width 60.
        /// </summary>
        private Rectangle CalculateLinkArea(Rectangle rect, Size size)
        {
            Alignment align = TextAlignment;
            if ((align & Alignment.Left) != Alignment.Left)
            {
                // Text wider than the rectangle gets no offset; the width is clamped below
                // instead.
                int dw = size.Width < rect.Width ? rect.Width - size.Width : 0;
                // With the HorzCenter bit the offset is halved; without it the full leftover space
                // is used.
                if ((align & Alignment.HorzCenter) == Alignment.HorzCenter)
                    dw = dw / 2;
                rect.X += dw;
            }
            // The area is never wider than the rectangle handed in.
            if (size.Width < rect.Width) rect.Width = size.Width;

            // The vertical step mirrors the horizontal one, using the Bottom and VertCenter bits.
            if ((align & Alignment.Bottom) == Alignment.Bottom || (align & Alignment.VertCenter) == Alignment.VertCenter)
            {
                int dh = size.Height < rect.Height ? rect.Height - size.Height : 0;
                if ((align & Alignment.VertCenter) == Alignment.VertCenter)
                    dh = dh / 2;
                rect.Y += dh;
            }
            // The area is never taller than the rectangle handed in.
            if (size.Height < rect.Height) rect.Height = size.Height;
            return rect;
        }
    }
}
