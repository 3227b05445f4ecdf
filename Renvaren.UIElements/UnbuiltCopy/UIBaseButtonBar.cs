using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Renvaren.UIElements;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Renvaren.Drawing;
using Renvaren.Controls;
using Renvaren.UIElements.Controls;
using Renvaren.UIElements.Design;
using Renvaren.UIElements.Themes;

namespace Renvaren.UIElements
{
    /// <summary>
    /// Base class for all <see cref="UIButtonBar"/> derived classes.
    /// </summary>
    public class UIBaseButtonBar : UIControl
    {

        #region Public members


        internal enum Template { Item, LeftArrow, RightArrow, Count };


        /// <summary>
        /// Creates a new button bar.
        /// </summary>
        public UIBaseButtonBar()
            : this(null, null)
        {
        }


        internal UIBaseButtonBar(UIStyle style, string name)
            : base(style, name)
        {
        }


        internal override ElementInternalFlags DefaultFlags()
        {
            return ElementInternalFlags.IsFocusable | ElementInternalFlags.ClipContent | ElementInternalFlags.ClipRoundedBounds | ElementInternalFlags.IsTabStop;
        }


        /// <summary>
        /// Releases the resources used by the button bar and its items.
        /// </summary>
        /// <param name="disposing">True when called from Dispose.</param>
        protected override void Dispose(bool disposing)
        {
            // Items are disposed only on an explicit Dispose. The field is nulled in either case,
            // so a later access to Items creates a fresh, empty collection.
            if (disposing && m_items != null)
                m_items.DisposeAndClear();
            m_items = null;
            base.Dispose(disposing);
        }


        internal override TemplateList Templates
        {
            get { return m_templates; }
        }


        /// <summary>
        /// Item template.
        /// </summary>
        [FilterElement("Renvaren.UIElements.Design.FilterUIBaseButtonBarItemTemplate")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public UIButton ItemTemplate
        {
            get
            {
                // The template is created lazily. It is made non-focusable and registered as a
                // template, and its invalidation repaints the whole bar, because every item is
                // drawn through it.
                UIButton item = (UIButton)m_templates[(int)Template.Item];
                if (item == null)
                {
                    item = OnCreateItemTemplate();
                    item.IsFocusable = false;
                    item.RegisterAsTemplate(this);
                    item.Invalidated += ItemInvalidated;

                    m_templates[(int)Template.Item] = item;
                }
                return item;
            }
        }


        /// <summary>
        /// Gets the size used when UIControl is created in the Designer.
        /// </summary>
        protected internal override Size DefaultSize
        {
            get { return new Size(200, 30); }
        }


        /// <summary>
        /// Returns desired content size
        /// </summary>
        protected override Size OnCalculateDesiredContentSize()
        {
            // Across the bar, the height or width is 30 pixels. Along the bar, it takes the
            // parent's full content length; without a parent, the base class size is used.
            if (Parent != null)
            {
                if (m_orientation == Orientation.Horizontal)
                {
                    Size psize = Parent.ContentSize;
                    return new Size(psize.Width, 30);
                }
                else
                {
                    return new Size(30, Parent.ContentSize.Height);
                }
            }
            return base.OnCalculateDesiredContentSize();
        }

		/// <summary>
		/// Gets or sets text alignment.
		/// </summary>
		public override Alignment TextAlignment
		{
			// The bar's text alignment is stored on the item template, since that is what draws
			// the text. It is also passed to the base class so both stay in step.
			get { return ItemTemplate.TextAlignment; }
			set { ItemTemplate.TextAlignment = value; base.TextAlignment = value; }
		}
        /// <summary>
        /// Gets/Sets value that indicate orientation of button bar.
        /// </summary>
        [XmlAttribute]
        [DefaultValue(Orientation.Horizontal)]
        public Orientation Orientation
        {
            get { return m_orientation; }
            set 
            {
                if (m_orientation != value)
                {
                    m_orientation = value;
                    OnOrientationChanged();
                    Rearrange();
                }
            }

        }

        /// <summary>
        /// Gets/Sets the position of text relative to image.
        /// </summary>
        [XmlAttribute]
        public TextImageRelation TextImageRelation
        {
            get { return m_textImageRelation; }
            set
            {
                if (m_textImageRelation != value)
                {
                    m_textImageRelation = value;
                    SetAutoSizeInvalid();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets value which indicates if <see cref="TextImageRelation"/> is changed from default value.
        /// </summary>
        /// <returns>True, if property was changed.</returns>
        protected virtual bool ShouldSerializeTextImageRelation()
        {
            return (m_textImageRelation != TextImageRelation.ImageBeforeText);
        }

        /// <summary>
        /// Gets or sets image list.
        /// </summary>
        public ImageListEx ImageList
        {
            get { return m_imageList; }
            set
            {
                if (m_imageList != value)
                {
                    // This must run before m_imageList is replaced. Only items that have no list,
                    // or that use the bar's old list, switch to the new one; items with their own
                    // list keep it.
                    foreach (UIBarItem item in Items)
                    {
                        ImageListEx itemList = item.ImageList;
                        if (itemList == null || itemList == m_imageList)
                            item.ImageList = value;
                    }
                    m_imageList = value;
                    SetAutoSizeInvalid();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets value which indicates if <see cref="ImageList"/> is changed from default value.
        /// </summary>
        /// <returns>True, if property was changed.</returns>
        protected virtual bool ShouldSerializeImageList()
        {
            return (m_imageList != null) && m_imageList.Images.Count > 0;
        }

        /// <summary>
        /// Reset <see cref="ImageList"/> by setting value to Null.
        /// </summary>
        public virtual void ResetImageList()
        {
            // No rearrange or repaint is triggered, and items keep the list they were given.
            if (m_imageList != null)
            {
                m_imageList = null;
            }
        }

        /// <summary>
        /// Gets or sets the spacing between a text label and an image.
        /// Positive values increase spacing, negative decreases.
        /// </summary>
        [XmlAttribute]
        [DefaultValue(0)]
        public int TextImageSpacing
        {
            get { return m_textImageSpacing; }
            set
            {
                if (m_textImageSpacing != value)
                {
                    m_textImageSpacing = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the color to transparent from the item´s image.
        /// </summary>
        [XmlAttribute]
        [DefaultValue("00FFFFFF")] // Transparent
        public Color ImageTransparentColor
        {
            get { return m_imageTransparentColor; }
            set
            {
                // An empty color is stored as Transparent, so the default comparison and
                // serialization see a single value.
                if (value.IsEmpty)
                    value = Color.Transparent;
                if (value != m_imageTransparentColor)
                {
                    m_imageTransparentColor = value;
                    // Only items that share the bar's image list take the new color. Items with
                    // their own list keep theirs.
                    foreach (UIBarItem item in Items)
                    {
                        ImageListEx itemList = item.ImageList;
                        if (itemList == m_imageList)
                            item.ImageTransparentColor = value;
                    }
                    Invalidate();
                }
            }
        }

		/// <summary>
		/// Gets or sets the thickness of the separator that draws between the items.
		/// </summary>
        [XmlAttribute]
        public int SeparatorThickness
        {
            get { return m_separatorThickness; }
            set
            {
                if (m_separatorThickness != value)
                {
                    m_separatorThickness = value;
                    InvalidateContent();
                }
            }
        }

        /// <summary>
        /// Gets value which indicates if <see cref="SeparatorThickness"/> is changed from default value.
        /// </summary>
        /// <returns>True, if property was changed.</returns>
        protected virtual bool ShouldSerializeSeparatorThickness()
        {
            return (m_separatorThickness != -1);
        }

        /// <summary>
        /// Called by the control when a new item template is created.
        /// Default implementation in <see cref="UIBaseButtonBar"/> is to create a <see cref="UIButton"/>.
        /// </summary>
        protected virtual UIButton OnCreateItemTemplate()
        {
            return new UIButton() { PressedContentOffset = 0 };
        }


        /// <summary>
        /// Called when the orientation of button bar is changed.
        /// </summary>
        protected virtual void OnOrientationChanged()
        {

        }

        ///<summary>Get index of item under specified point.</summary>
        public virtual int GetItemAtPoint(Point pt)
        {
            // Returns the index of the visible item under pt in content coordinates, or -1 when
            // the bar is empty or the point lies outside the content.
            Size size = ContentSize;
            Rectangle psizeRect = new Rectangle(0, 0, size.Width, size.Height);
            int count = Items.Count;
            int position, mid;
            if (count <= 0)
                return -1;

            if (!psizeRect.Contains(pt))
                return -1;

            if (m_orientation == Orientation.Horizontal)
            {
                position = pt.X;
                mid = psizeRect.Width;
            }
            else
            {
                position = pt.Y;
                mid = psizeRect.Height;
            }
            if (position >= 0 && position < mid)
            {
                // Shifts item positions so that FirstVisible maps to 0, then applies the scroll
                // offset unless it holds the sentinel. This matches the mapping GetBounds and
                // OnPaint use.
                int offset = FirstVisible.m_position;
                if (m_scrollPos != ResetedScrollPos)
                    offset -= m_scrollPos;
                // Items before m_firstVisible are never hit-tested.
                for (int i = m_firstVisible; i < count; i++)
                {
                    UIBarItem item = Items[i];
					if (item.Visible)
					{
						int itemPosition = item.m_position - offset;
                        // An item covers the half-open range [position, position + size), so a
                        // point on a shared border belongs to the later item, and zero-size items
                        // never match.
                        if (itemPosition <= position && (itemPosition + item.m_size) > position)
							return i;
					}
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns first visible item
        /// </summary>
        protected UIBarItem FirstVisible
        {
            get
            {
                int count = Items.Count;
                if (count > 0)
                {
                    if (m_firstVisible < 0)
                        m_firstVisible = 0;
                    else if (m_firstVisible >= count)
                        m_firstVisible = count - 1;
                    return m_items[m_firstVisible];
                }
                return null;
            }
        }

        internal int VisibleCount
        {
            get
            {
                // The count is relative to m_firstVisible and is the index distance to the last
                // item whose start fits within the content length, excluding the first. For
                // example, with items at 0, 50, 100 and 150 and a length of 120, the result is 2 -
                // 0 - 0... the loop returns at index 3 (150 > 120), giving 3 - 1 - 0 = 2.
                int firstIdx = (m_firstVisible < 0) ? 0 : m_firstVisible;
				int count = Items.Count;
                if (count <= 0)
                    return 0;
                int size = Orientation == Orientation.Horizontal ? ContentSize.Width : ContentSize.Height;
                int firstPosition = m_items[firstIdx].m_position;
                for (int i = firstIdx; i < count; i++)
                {
                    if (size < m_items[i].m_position - firstPosition)
                        return i - 1 - firstIdx;
                }
                return count - 1 - firstIdx;
            }
        }

        /// <summary>
        /// Invalidates a item in button bar.
        /// </summary>
        /// <param name="item">BarItem that should be invalidated.</param>
        public void Invalidate(UIBarItem item)
        {
            if (item.Visible)
                InvalidateContent(GetBounds(item));
        }

        void ItemInvalidated(object sender, UIInvalidateEventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// Returns bounds of specified object.
        /// </summary>
        /// <param name="item">Object to query.</param>
        /// <returns>Client bounds of item</returns>
        protected virtual Rectangle GetBounds(UIBarItem item)
        {
            UIBarItem first = FirstVisible;
            if (first != null)
            {
                // Converts layout positions to client bounds using the same origin as painting:
                // FirstVisible at 0, plus the scroll offset unless it is the sentinel.
                int offset = (m_scrollPos == ResetedScrollPos) ? 0 : m_scrollPos;
                if (m_orientation == Orientation.Horizontal)
                    return new Rectangle(item.m_position - first.m_position + offset, 0, item.m_size, ContentSize.Height);
                else
                    return new Rectangle(0, item.m_position - first.m_position + offset, ContentSize.Width, item.m_size);
            }
            return Rectangle.Empty;
        }


        /// <summary>
        /// This method is called when the foreground is changed and repaintig is necesary.
        /// </summary>
        protected override void OnForegroundChanged(object sender, UITextEventArgs e)
        {
            m_templates.ResetDrawObjects(Internals.DrawObjects.Flags.FontChanged);
			base.OnForegroundChanged(sender, e);
        }

        /// <summary>
        /// Notification that our font changed.
        /// </summary>
        protected internal override void OnFontChanged(UIElement fontOwner, Font font)
        {
            m_templates.ResetDrawObjects(Internals.DrawObjects.Flags.FontChanged);

            base.OnFontChanged(fontOwner, font);
            Rearrange();
        }

        /// <summary>
        /// Draws the item at the specified index.
        /// </summary>
        /// <param name="e">An <see cref="UIPaintEventArgs"/> that contains the event data.</param>
        /// <param name="index">The item index.</param>
        /// <param name="item">The item.</param>
        /// <param name="rect">Client rectangle of item.</param>
        /// <param name="bChecked">Determinates if the item should be in checked state.</param>
        protected virtual void DrawItem(UIPaintEventArgs e, int index, UIBarItem item, Rectangle rect, bool bChecked)
        {
            // Every item is drawn through the single shared ItemTemplate button. The item's state
            // images, text, check state and enabled state are copied onto it, and the template's
            // own state images are restored afterwards so it is left unchanged. Text, Check and
            // Enabled are not restored, so they keep the values of the last item drawn.
            UIStateIcons OldSi;
            UIButton editButton = this.ItemTemplate;
            if (item.m_stateImages != null)
            {
                // The bar-level text/image settings are pushed into each item's state images right
                // before drawing, so they always follow the bar's current values.
                item.m_stateImages.TextImageRelation = m_textImageRelation;
                item.m_stateImages.TextImageSpacing = m_textImageSpacing;
                item.m_stateImages.ImageAlignment = editButton.ImageAlignment;
            }
            OldSi = editButton.m_stateImages;
            editButton.m_stateImages = item.m_stateImages;
            editButton.Text = item.Text;
            editButton.Check = bChecked;
            editButton.Enabled = item.Enabled;
            editButton.DrawElement(e, rect.Location, rect.Size);
            editButton.m_stateImages = OldSi;
        }

        /// <summary>
        /// Rescales controls.
        /// </summary>
        /// <param name="factor">The relative scale factor.</param>
        /// <param name="specified">A bitwise combination of the <see cref="T:System.Windows.Forms.BoundsSpecified"></see> values specifying which
        /// member of the control's <see cref="P:System.Windows.Forms.Control.Bounds"></see> property is specified.</param>
        protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
        {
            // Only a positive thickness is scaled, so the default of -1 (meaning "use
            // BorderOffset") survives scaling unchanged. Spacing and fixed button size are scaled
            // by the horizontal factor in both orientations.
            if (m_separatorThickness > 0)
                m_separatorThickness = (int)(m_separatorThickness * factor.Width);
            m_buttonSpacing = (int)(m_buttonSpacing * factor.Width);
            m_buttonSize = (int)(m_buttonSize * factor.Width);
            base.ScaleElement(factor, specified);
        }

        /// <summary>
        /// The element's ContentSize has been changed.
        /// </summary>
        /// <param name="newCtrlSize">The new dimensions.</param>
        protected override void OnResize(Size newCtrlSize)
        {
            base.OnResize(newCtrlSize);
            Rearrange();
        }

        internal virtual void Rearrange()
        {
            // The layout is recomputed later in OnLayoutUpdated, so several changes in a row cost
            // one layout pass.
            SetFlags(ElementInternalFlags.LayoutUpdated);
            InvalidateContent();
        }

        /// <summary>
        /// Updates internal state of element.
        /// </summary>
        /// <remarks>Called by framework.</remarks>
        protected override internal void OnLayoutUpdated()
        {
            // Assigns each item a position and size along the bar axis. Positions are measured
            // from the start of the content and do not yet account for scrolling or FirstVisible.
            // Hidden items get size 0 so that hit testing and painting skip them.
            int pos = 0;
            int count = Items.Count;
            if (count > 0)
            {
                // A negative thickness means the separator is drawn over item space, so it
                // reserves no room here.
                int separator = (m_separatorThickness > 0) ? m_separatorThickness : 0;
                int bSize, visibleCount, totalSep, visibleIndex, fullSize;

                // Fixed-size mode: every visible item gets m_buttonSize. The total may exceed the
                // content length, which is what makes FirstVisible and scrolling meaningful.
                if (m_buttonSize > 0)
                {
                    // A hidden item takes the current position but does not advance it, so it
                    // shares its position with the next visible item.
                    foreach (UIBarItem item in Items)
                    {
                        item.m_position = pos;
                        if (item.Visible)
                        {
                            item.m_size = m_buttonSize;
                            pos += item.m_size + m_buttonSpacing + separator;
                        }
                        else
                        {
                            item.m_size = 0;
                        }
                    }
                }
                else
                {
                    // Even-size mode: the visible items split the content length along the bar
                    // axis.
                    fullSize = (m_orientation == Orientation.Horizontal) ? ContentSize.Width : ContentSize.Height;
                    visibleCount = 0;
                    foreach (UIBarItem item in Items)
                        if (item.Visible)
                            visibleCount++;
                        else
                        {
                            item.m_position = 0;
                            item.m_size = 0;
                        }
                    if (visibleCount > 0)
                    {       // at least one button is visible                    
                        // With spacing, the gaps are removed before dividing. For example, with a
                        // length of 200, 3 visible items and a spacing of 4, each item gets (200 -
                        // 2*4) / 3 = 64.
                        if (m_buttonSpacing > 0)
                        {    // buttons have a spacing
                            bSize = m_buttonSpacing;
                            bSize = (fullSize - ((visibleCount - 1) * bSize)) / visibleCount;

                            totalSep = (visibleCount > 1) ? (fullSize - (visibleCount* bSize)) / (visibleCount - 1) : 0;
                        }
                        else
                        {    // spacing between buttons is 0
                            // Integer division can leave a remainder here; the last visible item
                            // absorbs it below.
                            bSize = fullSize / visibleCount;
                        }

                        visibleIndex = 0;
                        for (int i = 0; i < count; i++)
                        {
                            UIBarItem item = Items[i];
                            item.m_position = pos;
                            if (item.Visible)
                            {
                                // The last visible item takes whatever length is left (fullSize -
                                // pos), so the bar is filled exactly. In the example above, pos is
                                // 136 after two items, so the last item gets 64. Separator
                                // thickness is added to pos without being subtracted from
                                // fullSize, so a positive separator shrinks the last item.
                                item.m_size = (visibleIndex < (visibleCount - 1)) ? bSize : (fullSize - pos);
                                pos += item.m_size + m_buttonSpacing + separator;
                                visibleIndex++;
                            }
                            else
                            {
                                item.m_size = 0;
                            }
                        }
                    }
                }
                // Clamps m_firstVisible into range, because items may have been removed since it
                // was set.
                if (m_firstVisible < 0)
                    m_firstVisible = 0;
                else if (m_firstVisible >= count)
                    m_firstVisible = count - 1;
                // If the first-visible item is hidden, searches forward for a visible one. If none
                // is found, it returns to the old index and searches backward. If no item is
                // visible at all, the index ends at 0 or on a hidden item.
                if (!m_items[m_firstVisible].Visible)
                {
                    int m_temp = m_firstVisible;
                    while (++m_firstVisible < count && !m_items[m_firstVisible].Visible);
                    if (m_firstVisible == count)
                    {
                        m_firstVisible = m_temp;

                        while (--m_firstVisible > 0 && !m_items[m_firstVisible].Visible);
                        if (m_firstVisible < 0)
                            m_firstVisible = 0;
                    }
                }
            }
            base.OnLayoutUpdated();
        }

        internal virtual void ResetScrollPos()
        {
            m_scrollPos = ResetedScrollPos;
        }
        #endregion

        #region Private and protected members

        internal Orientation m_orientation;

        internal TemplateList m_templates = new TemplateList((int)Template.Count);
        ImageListEx m_imageList;
        int m_textImageSpacing;
        internal TextImageRelation m_textImageRelation = TextImageRelation.ImageBeforeText;
        Color m_imageTransparentColor = Color.Transparent;
        internal int m_buttonSpacing;
        internal int m_buttonSize;
        /// <summary>
        /// -1 means no item is selected. OnMouseUp copies this value back into m_focusedButton.
        /// </summary>
        internal int m_selectedIndex = -1;
        /// <summary>
        /// -1 means the separator uses BorderOffset when painting, and
        /// ShouldSerializeSeparatorThickness treats -1 as the default.
        /// </summary>
        internal int m_separatorThickness = -1;
        internal Point m_originOffset = Point.Empty;
        internal int m_firstVisible;
        /// <summary>
        /// Sentinel meaning "no scroll offset applied". Every reader maps it to an offset of 0 or
        /// skips it, so it never enters arithmetic directly.
        /// </summary>
        internal static int ResetedScrollPos = System.Int32.MinValue;
        internal int m_scrollPos = ResetedScrollPos;
        internal int m_focusedButton = -1;
        internal UIBarItem m_activeItem;
        internal UIBarItemCollection m_items;

        /// <summary>
        /// The line rectangle is clipped to the paint clip before drawing; r is a copy, so the
        /// caller's rectangle is unchanged.
        /// </summary>
        void DrawLine(UIPaintEventArgs e, Rectangle r, Color lineColor, SolidBrush lineBrush)
        {
            r.Intersect(e.Clip.Rectangle);
            if (lineBrush != null)
            {
                e.Graphics.FillRectangle(lineBrush, r);
            }
            else
            {
                e.VirtualBuffer.BlendRect(r, lineColor);
            }
        }
        /// <summary>
        /// <see cref="UIElement.OnPaint"/>
        /// </summary>
        protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
        {
            // m_items is read directly rather than through Items, so painting does not create an
            // empty collection.
            int count = (m_items != null) ? m_items.Count : 0;
            m_originOffset = Point.Empty;
            if (m_items != null && count > 0)
            {
                UIBarItem first;
                Rectangle clip = e.Clip.Rectangle;
                SolidBrush blendedBrush = null;

                Color lineColor = BorderColor;
                int offset = (m_scrollPos == ResetedScrollPos) ? 0 : m_scrollPos;
                int lineThickness = m_separatorThickness;
                int spacing = 0;
                // A negative separator thickness falls back to BorderOffset. The line is then
                // shifted back by its own thickness (spacing = -thickness), so it is drawn over
                // the trailing edge of the item instead of in a gap after it.
                if (lineThickness < 0)
                {
                    lineThickness = BorderOffset;
					spacing = -lineThickness;
                }
                // An opaque color, or a missing virtual buffer, is drawn with a solid brush. Any
                // other case is alpha-blended into the virtual buffer by DrawLine.
                if (lineThickness > 0)
                {
                    // separators use virtual buffer with alpha < 255
                    // blendedBrush is used for rendering into target graphics i.e. real drawing
                    if (lineColor.A == 255 || e.VirtualBuffer == null)
                        blendedBrush = new SolidBrush(lineColor);  // used during painting on target graphics
                }

                // when offset is set to reseted value draw according to FirstVisible
                first = FirstVisible;

                // draw items
                clip.Intersect(rect);
                // m_originOffset records the shift from item positions to content coordinates, so
                // that FirstVisible appears at the start plus any scroll offset.
                if (m_orientation == Orientation.Horizontal)
                {
                    m_originOffset.X = (offset - first.m_position);
                    int ptX = rect.X + m_originOffset.X;
                    int ptY = rect.Y;
                    int maxHeight = rect.Height;
                    for (int i = 0; i < count; i++)
                    {
                        UIBarItem item = Items[i];
                        if (item.Visible)
                        {
                            int px = ptX + item.m_position;
                            // Items are laid out in increasing position order, so once one starts
                            // past the clip, every later item does too.
                            if (px > clip.Right)
                                break;

                            // Items that end before the clip are skipped but still counted, so the
                            // indices passed to DrawItem stay aligned with Items.
                            if (px + item.m_size > clip.Left)
							{
                                Rectangle r = new Rectangle(px, ptY, item.m_size, maxHeight);
								DrawItem(e, i, item, r, item.Check);

                                if (lineThickness > 0)
								{
                                    // No separator is drawn after the last item. The test uses the
                                    // item count rather than the visible count, so a separator
                                    // still follows the last visible item if hidden items come
                                    // after it.
                                    if (i < (count - 1))
									{
										r = new Rectangle(r.Right + spacing, rect.Top, lineThickness, maxHeight);
										DrawLine(e, r, lineColor, blendedBrush);
									}
								}
 							}
                        }
                    }
                }
                else
                {
                    m_originOffset.Y = (offset - first.m_position);
                    int ptX = rect.X;
                    int ptY = rect.Y + m_originOffset.Y;
                    int maxWidth = rect.Width;
                    for (int i = 0; i < count; i++)
                    {
                        UIBarItem item = Items[i];
                        if (item.Visible)
                        {
                            int py = ptY + item.m_position;
                            if (py > clip.Bottom)
                                break;

                            if (py + item.m_size > clip.Top)
                            {
                                Rectangle r = new Rectangle(ptX, py, maxWidth, item.m_size);
                                DrawItem(e, i, item, r, item.Check);

                                if (lineThickness > 0)
                                {
                                    if (i < (count - 1))
                                    {
                                        r = new Rectangle(r.Left, r.Bottom + spacing, maxWidth, lineThickness);
                                        DrawLine(e, r, lineColor, blendedBrush);
                                    }
                                }
                            }
                        }
                    }
                }

                // The brush is created per paint call and released here. No separator brush is
                // kept between paints.
                if (blendedBrush != null)
                    blendedBrush.Dispose();
            }
        }

        /// <summary>
        /// Called by framework when mouse is down.
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnMouseDown(UIMouseEventArgs e)
        {
            // A tap cancels any scroll offset, so that hit testing uses the unscrolled layout.
            ResetScrollPos();
            m_focusedButton = GetItemAtPoint(e.ContentLocation);
            // Only an enabled item becomes active. Tapping a disabled item or empty space leaves
            // m_activeItem null, so the following mouse-up is ignored.
            m_activeItem = (m_focusedButton >= 0 && this.Items[m_focusedButton].Enabled) ? this.Items[m_focusedButton] : null;
            if (m_activeItem != null)
            {
                OnItemChecked(m_focusedButton, CheckAction.MouseDown);
                // Repaints immediately so the pressed state shows before the finger is lifted.
                Update();
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Called by framework when mouse is up.
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override internal void OnMouseUp(UIMouseEventArgs e)
        {
            if (m_activeItem != null)
            {
                int itemIndex = GetItemAtPoint(e.ContentLocation);
                // Releasing over a different item, or off every item, cancels the press instead of
                // completing it. The index passed with Canceled may then be -1.
                if (itemIndex < 0 || m_focusedButton != itemIndex)
                {
                    e.UpEventCanceled = true;
                    OnItemChecked(itemIndex, CheckAction.Canceled);
                }
                else
                {
                    OnItemChecked(itemIndex, CheckAction.MouseUp);
                }
                // After a press, keyboard focus falls back to the selected index (-1 when nothing
                // is selected).
                m_focusedButton = m_selectedIndex;
                Update();
            }
            base.OnMouseUp(e);
        }

        internal virtual void OnItemPropertyChanged(UIBarItem item, BarItemPropertyName name)
        {
            if (name == BarItemPropertyName.Visible)
            {
                Rearrange();
            }
            else
            {
                // Visibility changes alter the layout of every following item, so they force a
                // full rearrange. Other changes repaint only this item, and only when it currently
                // occupies space.
                if (item.Visible && item.m_size > 0)
                    Invalidate(item);
            }
        }

        internal enum CheckAction { Canceled, MouseDown, MouseUp }
        internal virtual void OnItemChecked(int itemIndex, CheckAction action)
        {
        }

        /// <summary>
        /// Occurs when key is pressed.
        /// </summary>
        /// <param name="e">Args of event.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Arrow keys move m_focusedButton only within the item range, and only when the base
            // class has not handled the key. Hidden items are not skipped. Return and Space are
            // only marked handled here; acting on them is left to overrides.
            base.OnKeyDown(e);
            if (e.Handled)
                return;
            switch (e.KeyCode)
            {
                case Keys.Left:
                    if (m_focusedButton - 1 >= 0)
					{
                        m_focusedButton--;
                        e.Handled = true;
					}
                    break;
                case Keys.Right:
                    if (m_focusedButton + 1 < Items.Count)
					{
                        m_focusedButton++;
                        e.Handled = true;
					}
                    break;
                case Keys.Return:
                case Keys.Space:
                    if (m_focusedButton >= 0 && m_focusedButton < Items.Count)
					{
                        e.Handled = true;
					}

                    break;
            }
        }


        /// <summary>
        /// Read data specific for an element.
        /// </summary>
        /// <param name="reader">Reader that will read element.</param>
        /// <param name="elementName">Name of child element.</param>
        /// <returns>If this child element is deserializable, return true otherwise false</returns>
        /// <remarks>Called by framework. Do not call directly.</remarks>
        protected override internal bool OnReadDescendantElement(UIReader reader, string elementName)
        {
            if (elementName == "Items")
            {
                Items.ReadXml(reader);
                return true;
            }
            return base.OnReadDescendantElement(reader, elementName);
        }

        /// <summary>
        /// Called when document is saving.
        /// </summary>
        /// <param name="writer">Write object.</param>
        /// <remarks>This method is called by framework.</remarks>
        protected override internal void OnWriteXml(UIWriter writer)
        {
            base.OnWriteXml(writer);
            // A bar inside a UITabPanel does not write its items; an empty collection is never
            // written.
            if (Items.Count > 0 && !(Parent is UITabPanel))
                Items.WriteXml(writer, "Items");
        }

        internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
        {
            base.SetDefaultAppearance(p, style);
            // Resets the field directly so the default appearance does not write through the
            // TextAlignment override to the item template.
            m_textAlignment = Alignment.Default;
        }

        /// <summary>
        /// Called after an item was added to button bar's BarItem collection.
        /// </summary>
        /// <param name="e">New button</param>
        protected internal virtual void OnButtonAdded(UIBarItemEventArgs e)
        {
            UIBarItem item = e.Item;
            // A new item without its own image list inherits the bar's list and transparent color.
            // It is then parented and the layout is rebuilt.
            if (item.ImageList == null && m_imageList != null)
            {
				item.ImageList = m_imageList;
				item.ImageTransparentColor = m_imageTransparentColor;
			}
            item.SetParent(this);
            Rearrange();
        }

        /// <summary>
        /// Called after an element was removed from button bar's BarItem collection.
        /// </summary>
        /// <param name="e">Removed button</param>
        protected internal virtual void OnButtonRemoved(UIBarItemEventArgs e)
        {
            UIBarItem item = e.Item;
            // The bar's list is detached from a removed item, but the item's own list is kept.
            if (item.ImageList == m_imageList)
                item.ImageList = null;
            item.SetParent(null);
            Rearrange();
        }

        /// <summary>
        /// Gets the collection of items for a UIButtonBar.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [XmlIgnore]
        public UIBarItemCollection Items
        {
            get
            {
                if (m_items == null)
                {
                    m_items = new UIBarItemCollection(this);
                }
                return m_items;
            }
        }

        /// <summary>
        /// Delegate for button bar item changed event.
        /// </summary>
        public delegate void UIBarItemEventHandler(object sender, UIBarItemEventArgs e);

        /// <summary>
        /// Arguments for button bar item changed event.
        /// </summary>
        public class UIBarItemEventArgs
        {
            private UIBarItem m_item;


            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="element">Element changed.</param>
            public UIBarItemEventArgs(UIBarItem element)
            {
                m_item = element;
            }

            /// <summary>
            /// Gets button bar item
            /// </summary>
            public UIBarItem Item
            {
                get { return m_item; }
            }


        }

        /// <summary>
        /// Collection of button bar items.
        /// </summary>
        public class UIBarItemCollection : System.Collections.CollectionBase, IUISerializable
        {
            internal UIControl m_owner;
            /// <summary>
            /// Item collection constructor.
            /// </summary>
            /// <param name="owner">Button bar that owns the collection.</param>
            public UIBarItemCollection(UIControl owner)
            {
                this.m_owner = owner;
            }
            /// <summary>
            /// Gets index of child.
            /// </summary>
            public int GetChildIndex(UIBarItem child)
            {
                return List.IndexOf(child);
            }
            /// <summary>
            /// Gets index of value.
            /// </summary>
            public int IndexOf(UIBarItem value)
            {
                return List.IndexOf(value);
            }
            /// <summary>
            /// Determines whether item is present in collection.
            /// </summary>
            /// <returns>true if collection contains specified value, otherwise false.</returns>
            public bool Contains(UIBarItem value)
            {
                return List.Contains(value);
            }

            /// <summary>
            /// Adds item to collection.
            /// </summary>
            public int Add(UIBarItem value)
            {
                return List.Add(value);
            }
            /// <summary>
            /// Inserts item to specified position.
            /// </summary>
            public void Insert(int index, UIBarItem value)
            {
                List.Insert(index, value);
            }
            /// <summary>
            /// Removes item from collection.
            /// </summary>
            public void Remove(UIBarItem value)
            {
                List.Remove(value);
            }
            /// <summary>
            /// Returns item at specified position.
            /// </summary>
            /// <param name="index">Index of required item.</param>
            public UIBarItem this[int index]
            {
                get
                {
                    // An out-of-range index returns null instead of throwing, and setting an
                    // out-of-range index does nothing.
                    if (index >= 0 && index < List.Count)
                        return ((UIBarItem)InnerList[index]);
                    return null;
                }
                set
                {
                    if (index >= 0 && index < List.Count)
                        List[index] = value;
                }
            }

            /// <summary>
            /// Performs additional custom processes after inserting a new element into the <see cref="T:System.Collections.CollectionBase"/> instance.
            /// </summary>
            /// <param name="index">The zero-based index at which to insert value.</param>
            /// <param name="value">The new value of the element at index.</param>
            protected override void OnInsertComplete(int index, object value)
            {
                // The owner must be a UIBaseButtonBar; the cast throws for any other UIControl.
                UIBarItem element = value as UIBarItem;
                if (element != null && m_owner != null)
                    ((UIBaseButtonBar)m_owner).OnButtonAdded(new UIBarItemEventArgs(element));
                base.OnInsertComplete(index, value);
            }

            /// <summary>
            /// Performs additional custom processes after removing an element from the <see cref="T:System.Collections.CollectionBase"/> instance.
            /// </summary>
            /// <param name="index">The zero-based index from which value was removed.</param>
            /// <param name="value">The removed element.</param>
            protected override void OnRemoveComplete(int index, object value)
            {
                UIBarItem element = value as UIBarItem;
                if (element != null && m_owner != null)
                    ((UIBaseButtonBar)m_owner).OnButtonRemoved(new UIBarItemEventArgs(element));
                base.OnRemoveComplete(index, value);
            }
            /// <summary>
            /// Clears all items.
            /// </summary>
            protected override void OnClear()
            {
                // CollectionBase does not raise OnRemoveComplete on Clear. Each item is reported
                // individually here so the owner unparents it before the list is emptied.
                for (int i = 0; i < Count; i++)
                {
                    if (InnerList[i] != null)
                        OnRemoveComplete(i, InnerList[i]);
                }
                base.OnClear();
            }
            internal void DisposeAndClear()
            {
                // Each item is reported as removed before it is disposed, so the owner detaches it
                // while it is still usable.
                for (int i = 0; i < Count; i++)
                {
                    if (InnerList[i] != null)
                    {
                        OnRemoveComplete(i, InnerList[i]);
                        UIBarItem item = InnerList[i] as UIBarItem;
                        if (item != null)
                            item.Dispose();
                    }
                }
                base.OnClear();
                InnerList.Clear();
            }

            #region IUISerializable implementation
            /// <summary>
            /// Reads the items from the document.
            /// </summary>
            public void ReadXml(UIReader reader)
            {
				// Reading replaces the current items; the existing ones are disposed first, not
				// merged.
				DisposeAndClear();
                reader.ReadCollection(this, "BarItem", typeof(UIBarItem));
            }
            /// <summary>
            /// Writes the items to the document.
            /// </summary>
            public void WriteXml(UIWriter writer, string name)
            {
                writer.WriteCollection(this, name, "BarItem", false);
            }
            #endregion
        }
        #endregion

    }
}
