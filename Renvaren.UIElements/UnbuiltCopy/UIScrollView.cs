namespace Renvaren.UIElements
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;
	using System.Xml.Serialization;
	using Renvaren;
	using Renvaren.Controls;
	using Renvaren.Drawing;
	using Renvaren.UIElements;
	using Renvaren.UIElements.Controls;
	using Renvaren.UIElements.Internals;
	using Renvaren.UIElements.Themes;
	using Renvaren.UIElements.Touch;

	/// <summary>
	/// This class represents a base class for scrollable touchable UIElements
	/// UIScrollView defines methods, respectively properties for touch scrolling. 
	/// <p>The scroll view is the main container with vertical and/or horizontal scroll bars. Moving fingers on the scroll view performs the touch scrolling. 
	/// When the content is partially visible, scroll bars with scroll indicators are visible automatically. The content can be bigger or smaller 
	/// in any direction than the client's area of a scroll view. The ScrollViewMode property can 
	/// be VerticalOnly, HorizontalOnly or Both to influence scrolling direction. Generally, the content is scrollable in horizontal and/or vertical way. 
	/// The UIScrollView can contain a UITextBox control, UIPictureBox control or UIListbox control but it can not contain 
	/// another view or more controls (there is a special panel UISpace for it).</p>
	/// <p>The example below illustrate only a view content bigger than a scroll view's client area. The UIListbox control is resizable, so it is layed out on 
	/// the whole document area of a scroll view. The horizontal and vertical scroll bars with sroll indicators are visible automatically
	/// when the document view is partially visible:</p>
	/// <code>
	/// // Define the list with 10 items, add 10 rows. 
	/// // We want the resizable list in the center of the content with the 
	/// // content double of the list.
	/// // The UIListbox method SetDocument determine the size of a view's content in this time.
	/// m_list.SetDocument(10, 10, 50, 200);
	/// panel.Children.Add(m_list);
	/// m_scrollView.Children.Add(panel);
	/// </code>
	/// </summary>
	public class UIScrollView : UIControl, ITouchGestures
	{
		UIElement m_scrollBarBox;
		bool m_backgroundWasRestored;

		private ScrollSnapMode m_snapMode = ScrollSnapMode.NoSnap;
		internal ScrollHelper m_scrollHelper = null;
		internal Point m_lastDrawPosition = Point.Empty;
		bool bSetDocumentLocked = false;
		ScrollBarsMode m_scrollBarsMode = ScrollBarsMode.Autohide;
		BounceMode m_bounceMode = BounceMode.BothSides;
		ScrollDirection m_touchScrollDirection = ScrollDirection.Both;
		internal ScrollDirection m_allowedScrollDirection = ScrollDirection.Both;

		UIScrollEventHandler m_touchScrollEvent;
		internal TouchScrollHelper m_autoScrolling = null;
		internal UIScrollEventArgs m_scrollEvent;
		UIBaseScroller m_horizontalScroller;
		UIBaseScroller m_verticalScroller;
		Point m_scrollPosition = Point.Empty;
		Point m_viewOrigin = Point.Empty;
		internal Size m_gridSize = new Size(1, 1);
		Size m_docMinSize = Size.Empty;
		Size m_documentSize = Size.Empty;
		int m_touchScrollSensitivity = 10;
		int m_touchScrollFriction = 10;
		internal object m_lockDraw = new object();
		private object m_autoScrollingSync = new object();
		ScrollBars m_scrollBars = ScrollBars.Both;
		UIMouseEventHandler m_mouseGestureStartedEvent;
		Size m_scrollDocSize = Size.Empty; //no valid document size
		internal ScrollViewFlags m_scrollViewFlags = ScrollViewFlags.DrawScrollers | ScrollViewFlags.EnableScroll;

		/// <summary>
		/// Default constructor
		/// </summary>
		public UIScrollView() : this(null, null) { }

		internal UIScrollView(UIStyle style, string name) : base(style, name) { m_lastDrawPosition.X = -1; }

		internal override ElementInternalFlags DefaultFlags()
		{
			return ElementInternalFlags.IsFocusable | ElementInternalFlags.ClipContent | ElementInternalFlags.IsTabStop;
		}

		/// <summary>
		/// Initializing constructor
		/// Creates a new instance of <see cref="UIScrollView"/> with a style and name taken and copied from a source scroll view.
		/// </summary>
		/// <param name="src">The source scroll view</param>
		public UIScrollView(UIScrollView src) 
		{ 
			m_lastDrawPosition.X = -1; 
			Copy(src);
			if (src != null) 
			{ 
				UIScrollView s = (UIScrollView)src; 
				m_touchScrollSensitivity = s.m_touchScrollSensitivity;
				m_allowedScrollDirection = s.m_allowedScrollDirection;
				m_touchScrollDirection = s.m_touchScrollDirection;
				m_scrollPosition = s.m_scrollPosition; 
				m_touchScrollFriction = s.m_touchScrollFriction; 
				m_scrollViewFlags = s.m_scrollViewFlags; 
				m_viewOrigin = s.m_viewOrigin; 
				m_snapMode = s.m_snapMode; 
				m_gridSize = s.m_gridSize;
				m_documentSize = s.m_documentSize;
				m_docMinSize = s.m_docMinSize;
				m_scrollViewFlags &= ~(ScrollViewFlags)0x500; 
			}
		}

		/// <summary>
		/// Dispose the scrollview object.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(m_autoScrolling != null)
				{
					m_autoScrolling.ScrollFinished -=new EventHandler(OnScrollFinished);
					m_autoScrolling.Dispose();
					m_autoScrolling = null;
					m_scrollHelper = null;
					ResetFlags(ElementInternalFlags.IsScrolling);
				}
				CloseScrollHelper();
				if (m_horizontalScroller != null)
				{
					m_horizontalScroller.ScrollPositionChanged -= new UIScrollPositionChangedEventHandler(OnScrollPositionChanged);
					m_horizontalScroller.Dispose();
				}

				if (m_verticalScroller != null)
				{
					m_verticalScroller.ScrollPositionChanged -= new UIScrollPositionChangedEventHandler(OnScrollPositionChanged);
					m_verticalScroller.Dispose();
				}
				if (m_autoHideTimer != null)
					m_autoHideTimer.Dispose();
			}

			m_scrollEvent = null;
			m_autoScrolling = null;

			m_horizontalScroller = null;
			m_verticalScroller = null;
			m_autoHideTimer = null;

			base.Dispose (disposing);
		}

		internal override void Scale(SizeF includedFactor, SizeF excludedFactor)
		{
			base.Scale(includedFactor, excludedFactor);
			if (m_verticalScroller != null)
				m_verticalScroller.Scale(includedFactor, excludedFactor);
			if (m_horizontalScroller != null)
				m_horizontalScroller.Scale(includedFactor, excludedFactor);
		}

		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			m_touchScrollSensitivity = (int)(m_touchScrollSensitivity * factor.Width);
			DocumentMinSize = new Size((int)(m_docMinSize.Width * factor.Width), (int)(m_docMinSize.Height * factor.Height));
			base.ScaleElement (factor, specified);
		}

		/// <summary>
		/// Gets or sets scroll view bounce bounds (to left or right)
		/// </summary>
		[XmlAttribute]
		public BounceMode BounceMode 
		{
			get { return m_bounceMode; }
			set  { m_bounceMode = value; } 
		}

		/// <summary>
		/// Gets a value indicating whether the BounceMode property should be persisted.
		/// CF.net xml serializer not supports conditional serialization
		/// so this method is added in .NET serializer
		/// Documentation not needed
		/// </summary>
		protected virtual bool ShouldSerializeBounceMode()
		{
			return m_bounceMode != BounceMode.BothSides;
		}

		/// <summary>
		/// Resets the bounce mode to its default value.
		/// Documentation not needed
		/// </summary>
		public virtual void ResetBounceMode()
		{
			BounceMode = BounceMode.BothSides;
		}

		/// <summary>
		/// Gets or sets the scroll bars mode
		/// </summary>
		[XmlAttribute]
		public ScrollBarsMode ScrollBarsMode
		{
			get{ return m_scrollBarsMode; }
			set
			{
				if(m_scrollBarsMode != value)
				{
					m_scrollBarsMode = value;
					SetFlags(ElementInternalFlags.RecalculateBounds);
					ProcessLayoutUpdate();
				}
			}
		}

		protected virtual bool ShouldSerializeScrollBarsMode()
		{
			return m_scrollBarsMode != ScrollBarsMode.Autohide;
		}

		/// <summary>
		/// Gets a value indicating whether the UIScrollView is scrolling
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsScrolling { get	{ return HasFlags(ElementInternalFlags.IsScrolling); } }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected bool IsAnimating { get	{ return HasFlags(ElementInternalFlags.IsAnimating); } }

		/// <summary>
		/// Gets or sets a touch scroll view's coordinate of scroll position. 
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Point ScrollPosition 
		{ 
			get { return m_scrollPosition; } 

			set 
			{
				StopScroll();
				if (HasFlags(ElementInternalFlags.LayoutUpdated)) ProcessLayoutUpdate();
				SetScrollPosition(value, ScrollType.None);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether whether scroll view scrolling is enabled.
		/// </summary>
		[DefaultValue(true)]
		[XmlAttribute]
		public bool EnableScroll
		{
			get { return (m_scrollViewFlags & (ScrollViewFlags.EnableScroll | ScrollViewFlags.SpinningMode)) == ScrollViewFlags.EnableScroll; }
			set { if (value) SetFlags(ScrollViewFlags.EnableScroll); else ResetFlags(ScrollViewFlags.EnableScroll); }
		}

		protected virtual bool CanScroll { get { return (EnableScroll && IsEnabledVisible); } }

		/// <summary>
		/// Gets or sets the view scrolling direction - vertical both or none.
		/// </summary>
		protected internal ScrollDirection TouchScrollDirection
		{
			get
			{
				return m_touchScrollDirection;
			}

			set
			{
				value = ValidateScrollDirection(value);
				if(m_touchScrollDirection != value)
				{
					StopScroll();
					m_touchScrollDirection = value;
					OnScrollPropertyChanged();
					UpdateScrollIndicators();
				}
			}
		}

		/// <summary>
		/// Gets or sets the view scrolling direction - vertical both none and vertical - horizontal.
		/// </summary>
		[XmlAttribute]
		public ScrollDirection AllowedScrollDirection
		{
			get
			{
				return m_allowedScrollDirection;
			}

			set
			{
				if(m_allowedScrollDirection != value)
				{
					m_allowedScrollDirection = value;
					this.TouchScrollDirection = TouchScrollDirection;
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether the property should be persisted.
		/// CF.net xml serializer not supports conditional serialization
		/// so this method is added in .NET serializer
		/// Documentation not needed
		/// </summary>
		protected virtual bool ShouldSerializeAllowedScrollDirection()
		{
			return m_allowedScrollDirection != ScrollDirection.Both;
		}

		/// <summary>
		/// Resets the allowed scroll direction to its default value.
		/// Documentation not needed
		/// </summary>
		public virtual void ResetAllowedScrollDirection()
		{
			AllowedScrollDirection = ScrollDirection.Both;
		}

		private ScrollDirection ValidateScrollDirection(ScrollDirection direction)
		{
			direction &= this.m_allowedScrollDirection;
			if ((direction & ScrollDirection.Both) == ScrollDirection.Both && m_allowedScrollDirection == ScrollDirection.BothSingle)
				direction = ScrollDirection.BothSingle;
			return direction;
		}

		/// <summary>
		/// Gets the size of a scroll view's document in Pixel.
		/// The document sise is a control size in pixels + size of extra content. The scrollview is lay outator which use DocumentSize size for document size.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Size DocumentSize { get {return m_documentSize; } }

		/// <summary>
		/// Gets size of the scrollview's document in Pixel
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Size DocumentSizeInPixels{ get { return m_documentSize; }}

		/// <summary>
		/// Gets the scrollview's origin in expansion direction.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Point ViewOrigin { get { return m_viewOrigin; } }

		/// <summary>
		/// Gets a grid size of a scrollview's document. The grid is a grid for snaping.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Size GridSize { get { return m_gridSize; } }

		/// <summary>
		/// Gets or sets a the minimum size of a scrollviews's document in density depend pixels.
		/// </summary>
		[XmlAttribute]
		[DefaultValue("0,0")]
		public Size DocumentMinSize
		{
			get { return m_docMinSize; }
			set 
			{
				if(m_docMinSize != value)
				{
					m_docMinSize = value;
					if (m_documentSize.Width != m_docMinSize.Width || m_documentSize.Height != m_docMinSize.Height)
						OnDocumentMinSizeChanged();
				}
			}
		}

		/// <summary>
		/// raises when the scrollview's minimum document size has been changed.
		/// </summary>
		protected virtual void OnDocumentMinSizeChanged()
		{
			Size size = m_documentSize;
			if (size.Width < m_docMinSize.Width) size.Width = m_docMinSize.Width;
			if (size.Height < m_docMinSize.Height) size.Height = m_docMinSize.Height;
			if (size != m_documentSize) SetDocument(size);
		}

		/// <summary>
		/// Gets or sets a value, which determine behavior of scroll at end of document area.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ScrollSnapMode SnapMode
		{
			get{ return m_snapMode; }
			set 
			{
				if(m_snapMode != value)
				{
					StopScroll();
					m_snapMode = value;
					OnScrollPropertyChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets a friction in pixel/s
		/// per 100 milliseconds is decreased a speed of movement to zero.
		/// </summary>
		[DefaultValue(10)]
		[XmlAttribute]
		public int TouchScrollFriction
		{
			get{ return m_touchScrollFriction; }

			set
			{
				if (value <= 0) throw new ArgumentException("Value must be a positive number.");
				if(m_touchScrollFriction != value)
				{
					m_touchScrollFriction = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of how long/far has to finger move before scroll starts.
		/// </summary>
		[XmlIgnore]
		public int TouchScrollSensitivity
		{
			get{ return m_touchScrollSensitivity; }
			set{
				if (value < 0) throw new ArgumentException("Value must be a positive number.");
				m_touchScrollSensitivity = value;
			}
		}

		private bool ShouldSerializeTouchScrollSensitivity()
		{
			return m_touchScrollSensitivity != 10;
		}

		/// <summary>
		/// If the scroll view ambulate around background image instead of background image scroll view content
		/// </summary>
		[XmlAttribute]
		[DefaultValue(false)]
		public bool PanoramaView
		{
			get { return (m_scrollViewFlags & ScrollViewFlags.PanoramaView) == ScrollViewFlags.PanoramaView; }
			set
			{
				UIBrush brush = null;
				if (value)
				{
					brush = this.m_baseAppearance.Brush;
					if (brush == null || brush.Image == null)
						throw new ArgumentException("Background.Image must be defined for PanoramaView.");
					if (!SetFlags(ScrollViewFlags.PanoramaView))
						return;
					brush.ImageLayout = ImageLayout.None;
				}
				else if (!ResetFlags(ScrollViewFlags.PanoramaView))
					return;

				// flags has been changed -> need to redraw 
				Invalidate();
			}
		}

		/// <summary>
		/// Function determines size of all scrollview's documents and of each row and each colum separately. It is much slower compared to other SetDocument mehod
		/// and helps to visual scroller calculate width and height of its parts where there are more container for text with different fonts and so on.
		/// </summary>
		/// <param name="rows">
		/// Number of rows of a scrollview's document
		/// </param>
		/// <param name="cols">
		/// Number of cols of a scrollview's document
		/// </param>
		/// <param name="rowHeight">
		/// Height of each row.
		/// </param>
		/// <param name="colWidth">
		/// Width of each col.
		/// </param>	
		/// <param name="viewOrigin">
		/// Enalbes to move the scroll view's origin of the content in expansion direction. In addition it enables to expand the content bigger
		/// than the control's content size.
		/// In addition the scroll view's origin can be combination of the Control alignment + this method declaration.
		/// </param>
		/// <returns>Return true except when the setting has the same value yet.</returns>
		protected bool SetDocument(int rows, int cols, int rowHeight, int colWidth, Point viewOrigin)
		{
			m_viewOrigin = viewOrigin;
			return SetDocument(rows, cols, rowHeight, colWidth);
		}

		/// <summary>
		/// Function determines size of all rows, cols separately. It is more faster compared to other SetDocument method
		/// documents for scrollview and the size is a multiple of the cell size.
		/// </summary>
		/// <param name="rows">
		/// Number of rows of a scrollview's document
		/// </param>
		/// <param name="cols">
		/// Number of cols of a scrollview's document
		/// </param>
		/// <returns> Return true except when the setting has the same value yet.</returns>
		protected bool SetDocument(int rows, int cols)
		{
			return SetDocument(rows, cols, m_gridSize.Height, m_gridSize.Width);
		}

		/// <summary>
		/// Function determines size of all scrollview's documents. It is more faster except SetDocument method 
		/// and the size is a multiple of the cell size.
		/// </summary>
		/// <param name="docSize">Document size</param>
		/// <returns> Return true except when the setting has the same value yet.</returns>
		protected internal bool SetDocument(Size docSize)
		{
			return SetDocument(docSize.Height, docSize.Width, 1, 1);
		}

		protected internal override void OnVisibleChanged(EventArgs e)
		{
			if (!IsEnabledVisible && !TouchScrollHelper.NoActiveScrollers) StopScroll();
			base.OnVisibleChanged(e);
		}

		internal virtual void CorrectDocumentHeight(int docHeight)
		{
			if (docHeight < m_docMinSize.Height)
				docHeight = m_docMinSize.Height;
			if (docHeight != m_documentSize.Height && !this.bSetDocumentLocked)
			{
				bSetDocumentLocked = true;
				this.m_documentSize.Height = docHeight;
				if (m_autoScrolling != null)
					m_autoScrolling.OnDocumentSizeChanged();
				OnScrollPropertyChanged();
				m_scrollPosition = ValidateScrollPosition(m_scrollPosition);
				bool wasLocked = (m_scrollViewFlags & ScrollViewFlags.LockLayoutUpdate) != 0;
				m_scrollViewFlags |= ScrollViewFlags.LockLayoutUpdate;
				OnDocumentSizeChanged(m_documentSize);
				if (!wasLocked) m_scrollViewFlags &= ~ScrollViewFlags.LockLayoutUpdate;
				bSetDocumentLocked = false;
			}
		}

		/// <summary>
		/// Function determines size of all documents. It is more faster except <see cref="SetDocument(int, int, int, int)"/> method,
		/// wheare the size is a multiple of the cell size.
		/// </summary>
		/// <param name="rows">
		/// Number of rows of a document
		/// </param>
		/// <param name="cols">
		/// Number of cols of a document
		/// </param>
		/// <param name="rowHeight">
		/// Height of each row.
		/// </param>
		/// <param name="colWidth">
		/// Width of each col.
		/// </param>	
		/// <returns> Return true except when the setting has the same value yet.</returns>
		internal bool SetDocument(int rows, int cols, int rowHeight, int colWidth)
		{
			return SetDocument(true, rows, cols, rowHeight, colWidth);
		}

		internal bool SetDocument(bool resetScroll, int rows, int cols, int rowHeight, int colWidth)
		{
			if (colWidth <= 0) throw new ArgumentException("Column width must be a positive number.");
			if (rowHeight <= 0) throw new ArgumentException("Row height must be a positive number.");

			Size newSize = new Size(cols * colWidth, rows * rowHeight);
			if (newSize.Width < m_docMinSize.Width) newSize.Width = m_docMinSize.Width;
			if (newSize.Height < m_docMinSize.Height) newSize.Height = m_docMinSize.Height;
			if (newSize == m_documentSize && m_gridSize.Width == colWidth && m_gridSize.Height == rowHeight) return false;

			m_scrollDocSize = Size.Empty;
            
			if (!bSetDocumentLocked)
			{
				bSetDocumentLocked = true;

				this.m_gridSize.Width = colWidth;
				this.m_gridSize.Height = rowHeight;
				this.m_documentSize = newSize;

				if (m_horizontalScroller != null)
					m_horizontalScroller.SetFlags(ElementInternalFlags.RecalculateBounds);
				if (m_verticalScroller != null) 
					m_verticalScroller.SetFlags(ElementInternalFlags.RecalculateBounds);
				ResetFlags(ScrollViewFlags.HasScrollers);

				if (resetScroll)
				{
					CloseScrollHelper();
					StopScroll();
				}
				else if (m_autoScrolling != null)
					m_autoScrolling.OnDocumentSizeChanged();

				OnScrollPropertyChanged();
				m_scrollPosition = ValidateScrollPosition(m_scrollPosition);

				bool wasLocked = (m_scrollViewFlags & ScrollViewFlags.LockLayoutUpdate) != 0;
				m_scrollViewFlags |= ScrollViewFlags.LockLayoutUpdate;

				OnDocumentSizeChanged(m_documentSize);
				if (!wasLocked) m_scrollViewFlags &= ~ScrollViewFlags.LockLayoutUpdate;
				bSetDocumentLocked = false;
			}

			return true;
		}

		/// <summary>
		/// Raises the document size changed event
		/// </summary>
		/// <param name="nowDocSize"></param>
		protected virtual void OnDocumentSizeChanged(Size nowDocSize)
		{
			UpdateScrollIndicators();
		}

		/// <summary>
		/// Is scrollview spinning full screen.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool SpinningStarted { get { return (m_scrollViewFlags & ScrollViewFlags.SpinningMode) != 0; } }

		/// <summary>
		/// Set scrollview to spinning mode
		/// </summary>
		public void StartSpinning()
		{
			if ((m_scrollViewFlags & ScrollViewFlags.SpinningMode) == 0)
			{
				m_scrollViewFlags |= ScrollViewFlags.SpinningMode;
				Invalidate();
			}
		}

		/// <summary>
		/// Set scrollview back to stop mode
		/// </summary>
		public void StopSpinning()
		{
			if ((m_scrollViewFlags & ScrollViewFlags.SpinningMode) != 0)
			{
				m_scrollViewFlags &= ~ScrollViewFlags.SpinningMode;
				Invalidate();
			}
		}

		internal virtual bool CanScrollInLoop() { return (m_scrollViewFlags & ScrollViewFlags.LoopScrollEnabled) == ScrollViewFlags.LoopScrollEnabled; }
		
		internal void EnableScrollInLoop(bool enable)
		{
			if (enable)
			{
				if (SetFlags(ScrollViewFlags.LoopScrollEnabled)) Invalidate();
			}
			else if (ResetFlags(ScrollViewFlags.LoopScrollEnabled)) Invalidate();
		}

		internal void ValidateLoopScroll()
		{
			if (CanScrollInLoop())
			{
				if ((this.TouchScrollDirection & ScrollDirection.Vertical) != ScrollDirection.Vertical)
					this.m_scrollPosition.Y = 0;

				else if (m_scrollPosition.Y < 0)
					m_scrollPosition.Y += m_documentSize.Height;
				else if (m_scrollPosition.Y >= m_documentSize.Height && m_documentSize.Height > 0)
					m_scrollPosition.Y %= m_documentSize.Height;

				if ((this.TouchScrollDirection & ScrollDirection.Horizontal) != ScrollDirection.Horizontal)
					this.m_scrollPosition.X = 0;

				else if (m_scrollPosition.X < 0)
					m_scrollPosition.X += m_documentSize.Width;
				else if (m_scrollPosition.X >= m_documentSize.Width && m_documentSize.Width > 0)
					m_scrollPosition.X %= m_documentSize.Width;
			}
		}

		internal int CalculateVerticalMaxScrollPos()
		{
			int docLength = m_documentSize.Height;
			if (docLength > 0)
			{
				int length = this.ContentRectangle.Height - m_viewOrigin.Y;
				docLength = docLength > length ? docLength - length : 0;
				if (m_snapMode == ScrollSnapMode.SnapToGrid)
				{
					int cellLength = m_gridSize.Height;
					docLength = (docLength + cellLength - 1) / cellLength;
					docLength *= cellLength;
				}
				if (m_verticalScroller != null)
				{
					int max = docLength;
					if (m_verticalScroller is UIPageIndicator)
					{
						length = this.ContentSize.Height;
						if(length > 0)
						{
							max = (this.m_documentSize.Height + length / 2) / length;
						}
					}
					m_verticalScroller.Maximum = max;
				}
			}

			return docLength;
		}

		internal int CalculateHorizontalMaxScrollPos()
		{
			int docLength = m_documentSize.Width;
			if (docLength > 0)
			{
				int length, cellLength, max;
				Rectangle rect = ContentRectangle;
				Size size = rect.Size;
				length = size.Width - m_viewOrigin.X;

				docLength = docLength > length ? docLength - length : 0;
				if (m_snapMode == ScrollSnapMode.SnapToGrid)
				{
					cellLength = this.m_gridSize.Width;
					docLength = (docLength + cellLength - 1) / cellLength;
					docLength *= cellLength;
				}

				if (m_horizontalScroller != null)
				{
					max = docLength;
					if (m_horizontalScroller is UIPageIndicator)
					{
						if (m_snapMode == ScrollSnapMode.SnapToPage)
						{
							if ((length = this.ContentSize.Width) > 0)
							{
								max = (this.m_documentSize.Width + length / 2) / length;
							}
						}
						else if ((length = m_gridSize.Width) > 0)
						{
							max = (this.m_documentSize.Width + length - 1) / length - 1;
						}
					}
					m_horizontalScroller.Maximum = max;
				}
			}

			return docLength;
		}

		internal virtual Point ValidateScrollPosition(Point scrollPosition)
		{
			if (!CanScrollInLoop())
			{
				Size size = this.ContentRectangle.Size;
				int max = 0;
				if ((this.TouchScrollDirection & ScrollDirection.Vertical) != ScrollDirection.Vertical || scrollPosition.Y < 0)
					scrollPosition.Y = 0;
				else
				{
					max = CalculateVerticalMaxScrollPos();
					if (scrollPosition.Y > max)
						scrollPosition.Y = max;
				}

				max = 0;
				if ((this.TouchScrollDirection & ScrollDirection.Horizontal) != ScrollDirection.Horizontal || scrollPosition.X < 0)
					scrollPosition.X = 0;
				else
				{
					max = CalculateHorizontalMaxScrollPos();
					if (scrollPosition.X > max)
						scrollPosition.X = max;
				}
			}
			return scrollPosition;
		}

		internal override void DrawElement(UIPaintEventArgs e, Point pos)
		{
			// draw fixed items
			lock (m_lockDraw)
			{
				// draw the view the template can not override
				base.DrawElement(e, pos);

				// draw the scroller over child elements.
				if (HasFlags(ScrollViewFlags.DrawScrollers | ScrollViewFlags.HasScrollers))
					DrawScrollers(e, pos);

				if (SpinningStarted)
				{
					Rectangle rect = e.Clip.Rectangle;
					rect.Intersect(Bounds);
					this.ElementContainer.ApplyAlpha(e.Graphics, rect, 128);
				}

				m_lastDrawPosition = m_scrollPosition;
			}
		}

		internal void DrawScrollers(UIPaintEventArgs e, Point pos)
		{
			if (HasFlags(ScrollViewFlags.HasScrollers))
			{
				Rectangle horScrRect = Rectangle.Empty;
				Rectangle verScrRect = Rectangle.Empty;
				int num = 0;
				if (HasHorizontalScroller)
				{
					horScrRect = m_horizontalScroller.Bounds;
					horScrRect.Offset(pos.X, pos.Y);
					num++;
					if (m_backgroundWasRestored || e.Clip.Rectangle.IntersectsWith(horScrRect))
						m_horizontalScroller.DrawElement(e, horScrRect.Location);
				}

				if (HasVerticalScroller)
				{
					verScrRect = m_verticalScroller.Bounds;
					verScrRect.Offset(pos.X, pos.Y);
					num++;
					if (m_backgroundWasRestored || e.Clip.Rectangle.IntersectsWith(verScrRect))
						m_verticalScroller.DrawElement(e, verScrRect.Location);
				}

				// draw little square box between both scrollers
				if (num == 2 && m_horizontalScroller is UIScrollBar && m_verticalScroller is UIScrollBar)
				{
					if (m_scrollBarsMode == ScrollBarsMode.OutOfContent || m_scrollBarsMode == ScrollBarsMode.None)
					{
						Rectangle boxRect = new Rectangle(horScrRect.Right, verScrRect.Bottom, verScrRect.Width, horScrRect.Height);
						if (m_backgroundWasRestored || e.Clip.Rectangle.IntersectsWith(boxRect))
						{
							boxRect.Offset(-pos.X, -pos.Y);
							DrawFixedTemplate(e, ScrollBarBox, boxRect, pos);
						}
					}
				}
				m_backgroundWasRestored = false;
			}
		}

		UIElement ScrollBarBox
		{
			get
			{
				if (m_scrollBarBox == null)
				{
					Color boxColor = m_horizontalScroller != null ? m_horizontalScroller.BackColor : UIThemeManager.CurrentTheme.DefaultColors.Control;
					m_scrollBarBox = new UIElement(); m_scrollBarBox.IsHitTestVisible = true;
					if (boxColor.A == 0) boxColor = UIThemeManager.CurrentTheme.DefaultColors.Control;
					m_scrollBarBox.BackColor = boxColor;
				}
				return m_scrollBarBox;
			}
		}

		internal override bool RestoreBackground(UIPaintEventArgs e, Point pos)
		{
			Rectangle visRect = Rectangle.Empty, horRect = Rectangle.Empty;
			bool needToDraw = base.RestoreBackground(e, pos);

			if (HasHorizontalScroller)
			{
				horRect = m_horizontalScroller.Bounds;
				horRect.Offset(pos.X, pos.Y);
				needToDraw |= m_horizontalScroller.RestoreBackground(e, horRect.Location);
			}
			if (HasVerticalScroller)
			{
				visRect = m_verticalScroller.Bounds;
				visRect.Offset(pos.X, pos.Y);
				needToDraw |= m_verticalScroller.RestoreBackground(e, visRect.Location);
			}

			// draw little square box between both scrollers
			if (m_scrollBarsMode == ScrollBarsMode.None || m_scrollBarsMode == ScrollBarsMode.OutOfContent)
			{
				if (m_horizontalScroller is UIScrollBar && m_verticalScroller is UIScrollBar)
				{
					Rectangle boxRect = new Rectangle(horRect.Right, visRect.Bottom, visRect.Width, horRect.Height);
					ScrollBarBox.SetFixedBounds(boxRect);
					needToDraw |= m_scrollBarBox.RestoreBackground(e, boxRect.Location);
				}
			}
			return needToDraw;
		}

		/// <summary>
		/// Gets or sets whether to disable ScrollDC during scrolling. This is necessary in some cases, such as with transparent or bumpmap backgrounds. Default is false.
		/// </summary>
		internal bool DisableScrollDC
		{
			get{ return (m_scrollViewFlags & ScrollViewFlags.DisableScrollDC) != 0; }
			set { if(value) SetFlags(ScrollViewFlags.DisableScrollDC); else ResetFlags(ScrollViewFlags.DisableScrollDC); }
		}

		/// <summary>
		/// Gets or sets whether to force background redraw even if we can use DC. This is necessary in some cases, such as child of a parent with TruncateAtBackbuffer. Default is false.
		/// </summary>
		internal bool ForceRedrawScrollDC
		{
			get { return (m_scrollViewFlags & ScrollViewFlags.ForceRedrawScrollDC) != 0; }
			set { if (value) SetFlags(ScrollViewFlags.ForceRedrawScrollDC); else ResetFlags(ScrollViewFlags.ForceRedrawScrollDC); }
		}

		private void ScrollDC()
		{
			Point diff = m_lastDrawPosition;
			diff.X -= m_scrollPosition.X;
			diff.Y -= m_scrollPosition.Y;
			if (diff.X == 0 && diff.Y == 0)
				return;

			UIElementControl container = this.ElementContainer;
			if (container == null || container.IsDisposed || !IsEnabledVisible)
				return;

			if (IsTemplate || !container.CanScroll)
				return;

			if (m_scrollHelper == null)
			{
				if (HasFlags(ElementInternalFlags.IsAnimating) || HasFlags(ElementInternalFlags.IsScrolling))
					GetScrollHelper(DoInvalidate);
				else
				{
					if (DoInvalidate)
					{
						Invalidate();
						container.Update();
					}
					return;
				}
			}

			ScrollHelper sh = m_scrollHelper;
			Rectangle scrollRect = sh.m_elementClip;
			bool canScrollDC = !ForceRedrawScrollDC && sh.m_bUseScrollDC && (diff.X == 0 || diff.Y == 0);
			ForceRedrawScrollDC = false;
			scrollRect.Intersect(sh.m_clientRectInContainer);
			using (Graphics cgx = container.CreateGraphics())
			{
				VirtualBackBuffer backbuffer = sh.m_backBuffer;
				Rectangle visibleClip = scrollRect; // can't be sh.m_elementClip, because this may restore the background of the parent's fixed templates
				if (canScrollDC && !container.HasValidBackBuffer(sh.m_elementClip))
				{
					Rectangle rect = sh.m_elementClip;
					container.UpdateBackBuffer(backbuffer, ref rect, cgx);
				}
				else
				{
					Graphics gx = backbuffer != null ? container.GetBackBufferGraphics(backbuffer, sh.m_elementClip) : cgx;
					bool hasScrollers = this.HasFlags(ScrollViewFlags.HasScrollers);
					UIPaintEventArgs pea = UIPaintEventArgs.Create(gx, sh.m_elementClip, cgx);
					pea.IntersectClip(sh.m_roundedClipRegion);

					if (!canScrollDC)
					{
						if (hasScrollers || PanoramaView)
							visibleClip = scrollRect = sh.m_elementClip;
						if (sh.m_fillColor.A != 0)
						{
							using (Brush br = new SolidBrush(sh.m_fillColor))
								gx.FillRectangle(br, scrollRect);
						}
						pea.IntersectClip(scrollRect);

						sh.m_drawElement.DrawElement(pea, sh.m_drawElementOrigin);
						pea.Dispose();
					}
					else
					{
						if (hasScrollers)
						{
							visibleClip = sh.m_elementClip;
							m_backgroundWasRestored = RestoreBackground(pea, sh.m_elementRectInContainer.Location);
						}

						// move the drawn element, affected area is newly background of the element -> resulting scroll rect
						Rectangle newBgRect = scrollRect;
						if (ScrollDCApi.ScrollDC(gx, diff.X, diff.Y, scrollRect, scrollRect, out newBgRect))
							scrollRect = newBgRect;

						if (sh.m_fillColor.A != 0)
						{
							using (Brush br = new SolidBrush(sh.m_fillColor))
								gx.FillRectangle(br, scrollRect);
						}

						UIClip oldClip = pea.Clip;
						UIClip visClip = new UIClip(pea, scrollRect);
						pea.SetClip(visClip);
						if (hasScrollers)
						{
							// draw the "scroll view" background without "fixed template" = the scroller
							ResetFlags(ScrollViewFlags.DrawScrollers);
							sh.m_drawElement.DrawElement(pea, sh.m_drawElementOrigin);
							SetFlags(ScrollViewFlags.DrawScrollers);
							pea.SetClip(oldClip);
							DrawScrollers(pea, sh.m_elementRectInContainer.Location);
						}
						else
						{
							sh.m_drawElement.DrawElement(pea, sh.m_drawElementOrigin);
							pea.SetClip(oldClip);
						}

                        if (sh.PostPaint != null)
                            sh.PostPaint(pea, sh.m_drawElementOrigin);

						pea.Dispose();
						if (visClip.Region != null)
							visClip.Region.Dispose();
					}
				}

				if (cgx != null && backbuffer != null)
					GraphicsEx.DrawImageEx(cgx, backbuffer.GetImage(container), visibleClip.X, visibleClip.Y, visibleClip);
			} // end using gx
		}

		internal ScrollHelper GetScrollHelper(bool bNeedRefresh)
		{
			if (m_scrollHelper == null)
			{
				m_scrollHelper = new ScrollHelper(this, bNeedRefresh);
			}
			return m_scrollHelper;
		}

		internal void CloseScrollHelper()  
		{
			if (m_scrollHelper != null)
			{
				m_scrollHelper.Close();
				m_scrollHelper = null;
			}
			ResetFlags(ElementInternalFlags.IsScrolling);
		}

		protected internal override void OnPaintBackground(UIPaintEventArgs e, Point p)
		{
			if (m_actualDrawObjects.HasFill)
			{
				UIBrushBase brush = m_actualDrawObjects;
				e.ScrollPosition = m_scrollPosition;
				if (PanoramaView && brush != null)
				{
					System.Drawing.Image image = brush.GetImage();
					if (image != null)
					{
						// move the background image proportionally to the scroll position
						if (m_scrollPosition.X > 0)
						{
							int width = Bounds.Width;
							double imageRange = image.Width - width;
							double docRange = m_documentSize.Width - width;
							if (imageRange > 0d && docRange > 0d)
							{
								p.X = (int)(m_scrollPosition.X * (imageRange / docRange));
								if (p.X > imageRange)
									p.X = (int)imageRange;
							}
						}
						if (m_scrollPosition.Y > 0)
						{
							int height = Bounds.Height;
							double imageRange = image.Height - height;
							double docRange = m_documentSize.Height - height;
							if (imageRange > 0d && docRange > 0d)
							{
								p.Y = (int)(m_scrollPosition.Y * (imageRange / docRange));
								if (p.Y > imageRange)
									p.Y = (int)imageRange;
							}
						}
						e.ScrollPosition = p;
					}
				}
				m_actualDrawObjects.FillRectangle(e, Bounds, p);
				e.ScrollPosition = Point.Empty;
			}
		}

		internal override void OnNotInvalidated()
		{
			if (IsScrolling)
				ForceRedrawScrollDC = true;
		}

		protected override void OnResize(Size newCtrlSize)
		{
			bool hadScrollHelper = m_scrollHelper != null;
			CloseScrollHelper();
			base.OnResize(newCtrlSize);
			Point validPosition = ValidateScrollPosition(m_scrollPosition);
			if (validPosition != m_scrollPosition)
				SetScrollPosition(validPosition, ScrollType.None, true, false);
			if (HasVerticalScroller)
				SetScrollerPosition(m_verticalScroller, false);
			if (HasHorizontalScroller)
				SetScrollerPosition(m_horizontalScroller, false);
			if (hadScrollHelper)
				GetScrollHelper(false);
			SetFlags(ElementInternalFlags.LayoutUpdated);
		}

		protected override void OnLayoutChanged(EventArgs arg)
		{
			if (m_horizontalScroller != null)
				m_horizontalScroller.SetFlags(ElementInternalFlags.RecalculateBounds);
			if (m_verticalScroller != null)
				m_verticalScroller.SetFlags(ElementInternalFlags.RecalculateBounds);
			ResetFlags(ScrollViewFlags.HasScrollers);
			CloseScrollHelper();
			base.OnLayoutChanged(arg);
			UpdateScrollIndicators();
		}

		protected internal override Size MeasureContentSize(Graphics gx, Size availableSize)
		{
			return m_documentSize;
		}

		internal bool Moved()
		{
			return m_lastDrawPosition.X != m_scrollPosition.X || m_lastDrawPosition.Y != m_scrollPosition.Y;
		}

		internal class ScrollHelper
		{
			public VirtualBackBuffer m_backBuffer;
			public UIScrollView m_element;
			public UIElement m_drawElement;
			public Rectangle m_elementRectInContainer, m_clientRectInContainer; //the size of the rectangle for curent element
			public Rectangle m_elementClip; //element clip in case of hidden background
			public Region m_roundedClipRegion;
			public Point m_drawElementOrigin;
			public Color m_fillColor = Color.Transparent;
			public bool m_bUseScrollDC;
			public ScrollPostPaintDescriptorHandler PostPaint;

			public ScrollHelper(UIScrollView element, bool bNeedRefresh)
			{
				UIElementControl container = element.ElementContainer;
				m_bUseScrollDC = !element.DisableScrollDC;
				m_element = element;

				if (!TouchScrollHelper.NoActiveScrollers) // the Scroller must be recently active when it is necessary to clean the background
				{ // if the frontbuffer is the same, then refresh the background // othewise we need a new buffer
					bNeedRefresh = true;
					StopParentScrolls();
				}
				StopChildScrolls(m_element);

				m_elementRectInContainer = ElementToContainer(m_element, ref m_elementClip); 
				m_drawElement = FindDrawElement(element);

				if (m_bUseScrollDC)
				{
					Rectangle scrollRect = m_elementClip;
					m_drawElement = OptimizeScrollRect(m_drawElement, ref scrollRect); // m_drawElement = parent with real fill (background), scrollRect = region clip to element bounds
					m_bUseScrollDC = scrollRect == m_elementClip;
				}
				m_drawElementOrigin = m_element == m_drawElement ? m_elementRectInContainer.Location : m_drawElement.ElementToContainer().Location;
				
				// client rectangle of curent element
				Point p = m_elementRectInContainer.Location;
				Rectangle content = m_element.ContentRectangle;
				p.Offset(content.Left, content.Top);
				m_clientRectInContainer = new Rectangle(p.X, p.Y, content.Width, content.Height);
				
				if (m_bUseScrollDC)
					m_bUseScrollDC = !m_element.ActualDrawObjects.RectContainRoundedCorners(m_element.Size, content);

				// optimize the element area if it is partialy offscreen
				Rectangle scrElr = container.RectangleToScreen(m_elementClip);
				Rectangle desktopRectangle = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
				if (!desktopRectangle.Contains(scrElr))
				{
					scrElr.Intersect(desktopRectangle);
					m_elementClip = container.RectangleToClient(scrElr);
					m_clientRectInContainer.Intersect(m_elementClip);
				}

				if (container != null && !container.IsDisposed)
					m_backBuffer = VirtualBackBufferManager.GetBackBuffer("BackBuffer");

				if (m_bUseScrollDC && !container.HasValidBackBuffer(m_elementRectInContainer))
					bNeedRefresh = true;
				if (bNeedRefresh)
					UpdateBackBuffer();
			}

			void StopParentScrolls()
			{
				for (UIElement e = m_element.Parent; e != null; e = e.Parent)
				{
					if (e is UIScrollView && ((UIScrollView)e).IsScrolling)
						((UIScrollView)e).StopScroll();
				}
			}

			internal Rectangle ElementToContainer(UIElement e, ref Rectangle visibleClip)
			{
				Rectangle elementRect = e.Bounds;
				visibleClip = elementRect;
				if ((e.m_privateFlags & ElementInternalFlags.AbsoluteBounds) == 0)
					for (UIElement cur = e.Parent; cur != null; cur = cur.Parent)
					{
						Rectangle curRect = cur.ContentRectangle;
						Point p = cur.Bounds.Location;
						int dx = 0, dy = 0;
						if (cur is UIScrollView)
						{
							UIScrollView uiScroll = (UIScrollView)cur;
							dx = uiScroll.ViewOrigin.X - uiScroll.ScrollPosition.X;
							dy = uiScroll.ViewOrigin.Y - uiScroll.ScrollPosition.Y;
							elementRect.X += dx; elementRect.Y += dy;
							visibleClip.X += dx; visibleClip.Y += dy;
						}
						visibleClip.Intersect(new Rectangle(0, 0, curRect.Width, curRect.Height));
						dx = p.X + curRect.Left; dy = p.Y + curRect.Top;
						elementRect.X += dx; elementRect.Y += dy;
						visibleClip.X += dx; visibleClip.Y += dy;
						if ((cur.m_privateFlags & ElementInternalFlags.AbsoluteBounds) != 0) break;
					}
				return elementRect;
			}
			private bool IsCoveredByElement(UIPanel parent, UIElement ctrl)
			{
				Size size = ctrl.ContentSize;
				Rectangle rect = new Rectangle(0, 0, size.Width, size.Height);
				foreach (UIElement c in parent.Children)
				{
					if (c == ctrl) continue;
					if (c.ElementIsVisible)
						if (c.Bounds.IntersectsWith(rect)) return true;
				}
				return false;
			}

			private void StopChildScrolls(UIElement e)
			{
				if (e is UIPanel)
				{
					UIPanel p = ((UIPanel)e);
					if (p.HasChildren)
					{
						for (int i = 0; i < p.Children.Count && !TouchScrollHelper.NoActiveScrollers; i++)
						{
							UIElement c = p.Children[i];
							if (c is UIRollerPanel) ((UIRollerPanel)c).StopScroll();
							else if (c is UIScrollView) ((UIScrollView)c).StopScroll();
						}
					}
				}
			}

			private UIElement OptimizeScrollRect(UIElement element, ref Rectangle scrollRect)
			{
				for (UIElement cur = element.Parent; cur != null; cur = cur.Parent)
					if (cur is UIScrollView && RecalculateScrollRect((UIScrollView)cur, ref scrollRect)) element = cur;
				return element;
			}

			private bool RecalculateScrollRect(UIScrollView ctrl, ref Rectangle scrollRect)
			{
				bool hasHor = ctrl.HasHorizontalScroller, hasVer = ctrl.HasVerticalScroller;
				if (hasHor || hasVer)
				{
					Size size = ctrl.Bounds.Size;
					int offset = ctrl.BorderOffset;
					Rectangle area = ctrl.ContentRectangle;
					Rectangle r = new Rectangle(offset, offset, size.Width - 2 * offset, size.Height - 2 * offset);
					if (hasVer)
					{
						Rectangle scroller = ctrl.VerticalScroller.Bounds;
						int w = r.Width;
						if (w - scroller.X < w / 2)
							r.Width = scroller.X;
						else
						{
							r.X += scroller.Right;
							r.Width -= scroller.Right;
						}
					}
					if (hasHor)
					{
						Rectangle scroller = ctrl.HorizontalScroller.Bounds;
						int h = r.Height;
						if (h - scroller.Y < h / 2)
							r.Height = scroller.Y;
						else
						{
							r.Y += scroller.Bottom;
							r.Height -= scroller.Bottom;
						}
					}
					area.Intersect(r);
					r = scrollRect;
					Point loc = ctrl.ElementToContainer().Location;
					area.Offset(loc.X, loc.Y);
					scrollRect.Intersect(area);
					if (scrollRect != r) return true;
				}
				return false;
			}

			private UIElement FindDrawElement(UIElement element)
			{
				Rectangle scrollRect = this.m_elementClip;
				while (element != null)
				{
					UIBrushBase pd = element.ActualDrawObjects;
					if (pd != null)
					{
						if (UIBrushBase.IsGradientBrush(pd))
						{
							this.m_bUseScrollDC = false;
							break;
						}
						if (pd.GetImage() != null)
						{
							if (pd.m_imageBrush.m_imageLyout == ImageLayout.Tile)
							{
								if (element.Padding != Thickness.Empty || this.m_element != element)
								{
									this.m_bUseScrollDC = false;
								}
								break;
							}
							this.m_bUseScrollDC = false;
							break;
						}
						else if (element.ActualDrawObjects.BackColor.A == 255)
						{
							break;
						}
					}
					if (element.Parent == null)
					{
						m_fillColor = m_element.ElementContainer.ParentBackColor;
						break;
					}
					else if (m_bUseScrollDC && (element is UIScrollView) && RecalculateScrollRect((UIScrollView)element, ref scrollRect))
						m_bUseScrollDC = false;
					element = element.Parent;
				}
				return element;
			}

			public void Close() { if (m_roundedClipRegion != null) { m_roundedClipRegion.Dispose(); m_roundedClipRegion = null; } }

			internal void UpdateBackBuffer()
			{
				UIElementControl element = m_element.ElementContainer;
				if (m_backBuffer != null)
				{
					Rectangle rect = m_elementRectInContainer;
					element.UpdateBackBuffer(m_backBuffer, ref rect, null);
				}
				else
				{
					element.Invalidate(m_elementRectInContainer);
					element.Update();
				}
			}
		}

		#region Events and related methods

		/// <summary>
		/// Occurs on a touch scroll event.
		/// </summary>
		public event UIScrollEventHandler TouchScroll
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add{ m_touchScrollEvent += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove{ m_touchScrollEvent -= value; }
		}
		
		/// <summary>
		/// Raises the <see cref="TouchScroll"/> event.
		/// </summary>
		/// <param name="e">A UIScrollEventHanle containing event data.</param>
		protected internal virtual void OnTouchScroll(UIScrollEventArgs e)
		{
		    if (this.HasFlags(ElementInternalFlags.StyleInitialized))
		    {
                if (m_touchScrollEvent != null)
                    m_touchScrollEvent(this, e);
                if ((e.Type == ScrollType.Start || e.Type == ScrollType.Scroll) && ScrollBarsMode == ScrollBarsMode.Autohide && m_scrollBars != ScrollBars.None && m_autoScrolling != null)
                {
                    if (HasVerticalScroller != m_autoScrolling.IsScrollingVertically ||
                        HasHorizontalScroller != m_autoScrolling.IsScrollingHorizontally)
                    {
                        if (UpdateScrollIndicators())
                        {
                            if (e.Type != ScrollType.Start)
                                ElementContainer.Update();
                        }
                    }
                }
                if (e.Type == ScrollType.Start)
                {
                    GetScrollHelper(true);
                    this.SetFlags(ElementInternalFlags.IsScrolling);
                }
                if (e.Type == ScrollType.End)
            {
                this.ResetFlags(ElementInternalFlags.IsScrolling);
				}
				if (m_lastDrawPosition.X != m_scrollPosition.X || m_lastDrawPosition.Y != m_scrollPosition.Y) ScrollDC();
				if (e.Type == ScrollType.End) CloseScrollHelper();
            }
		}

		/// <summary>
		/// Called when a scrolling property has changed; corrects the scroll position.
		/// </summary>
		protected virtual void OnScrollPropertyChanged()
		{
			if (this.m_touchScrollDirection == ScrollDirection.None)
			{
				this.m_scrollPosition.X = this.m_scrollPosition.Y = 0;
				return;
			}

			if (this.m_touchScrollDirection == ScrollDirection.Vertical) 
				m_scrollPosition.X = 0;
			else if (m_scrollPosition.X < 0) 
				m_scrollPosition.X = 0;

			if (this.m_touchScrollDirection == ScrollDirection.Horizontal) 
				m_scrollPosition.Y = 0;
			else if (m_scrollPosition.Y < 0) 
				m_scrollPosition.Y = 0;
		}
		#endregion

		/// <summary>
		/// Stop/close a touch scroll view scrolling.
		/// </summary>
		public virtual void StopScroll()
		{
			lock(m_autoScrollingSync)
			{
				if (m_autoScrolling != null)
				{
					TouchScrollHelper hlp = m_autoScrolling;
					m_autoScrolling = null;
					hlp.ScrollFinished -=new EventHandler(OnScrollFinished);
					hlp.Close(false);
					hlp.Dispose();
					if (this.ScrollBarsMode == ScrollBarsMode.Autohide)
						StartAutohideScrollerTimer();
				}
				m_scrollHelper = null;
				ResetFlags(ElementInternalFlags.IsScrolling);
			}
		}

		internal void OnTouchScrollDirectionChanged()
		{
			if (m_autoScrolling != null && UpdateScrollIndicators())
			{
				if (m_scrollHelper != null)
					m_scrollHelper.UpdateBackBuffer();
				else
					ElementContainer.Update();
			}
		}

		void OnScrollFinished(object sender, EventArgs e)
		{
			this.StopScroll();
			if (ScrollBarsMode == ScrollBarsMode.Autohide)
				StartAutohideScrollerTimer();
		}

		/// <summary>
		/// Adjusts the padding according to the rounded corner radius.
		/// </summary>
		protected override void OnRoundedCornerRadiusChanged(ref Thickness padding)
		{
			if (m_roundedCornerRadius > 0 && !HasFlags(ScrollViewFlags.DoNotOptimizePadding))
			{
				int offset = m_roundedCornerRadius - (m_baseAppearance != null ? BorderOffset : 0);
				offset = offset - (int)(Math.Sqrt(offset * offset / 2) + 0.5);
				if (padding.Left < offset) padding.Left = offset;
				if (padding.Top < offset) padding.Top = offset;
				if (padding.Right < offset) padding.Right = offset;
				if (padding.Bottom < offset) padding.Bottom = offset;
			}
		}

		internal Point ContentPointToDocumentPoint(Point point)
		{
			Point sp = m_scrollPosition;
			if (m_documentSize.Width > 0)
			{
				if (sp.X < 0) sp.X += 20 * m_documentSize.Width;
				sp.X %= m_documentSize.Width;
			}
			if (m_documentSize.Height > 0)
			{
				if (sp.Y < 0) sp.Y += 20 * m_documentSize.Height;
				sp.Y %= m_documentSize.Height;
			}
			point.Offset(sp.X - m_viewOrigin.X, sp.Y - m_viewOrigin.Y);
			return point;
		}

		internal void TransformToParent(ref Rectangle r)
		{
			Rectangle rect = ContentRectangle;
			Point p = Bounds.Location;
			int dx = p.X + rect.X;
			int dy = p.Y + rect.Y;
			dx += m_viewOrigin.X - m_scrollPosition.X;
			dy += m_viewOrigin.Y - m_scrollPosition.Y;
			r.X += dx; r.Y += dy;
		}
		
		/// <summary>
		/// Transform point from element coordinate system to container coordinate system according to the scroll position.
		/// </summary>
		internal override bool TransformToContainer(ref Point point, UIElement child)
		{
			Point pos = this.Bounds.Location;
			if (child == m_horizontalScroller)
			{
				point.Offset(pos.X, pos.Y);
				return true;
			}
			if (child == m_verticalScroller)
			{
				point.Offset(pos.X, pos.Y);
				return true;
			}

			Point p = ContentLocation;
			int dx = pos.X + p.X + (m_viewOrigin.X - m_scrollPosition.X);
			int dy = pos.Y + p.Y + (m_viewOrigin.Y - m_scrollPosition.Y);
			point.Offset(dx, dy);
			return false;
		}

		/// <summary>
		/// Transform point from element container coordinate system to element coordinate system according to the scroll position.
		/// </summary>
		/// <param name="point"></param>
		internal override void TransformFromContainer(ref Point point, UIElement child)
		{
			base.TransformFromContainer (ref point, child);
			point.X -= m_viewOrigin.X - m_scrollPosition.X;
			point.Y -= m_viewOrigin.Y - m_scrollPosition.Y;
		}

		internal override void ProcessLayoutUpdate()
		{
			if ((m_privateFlags & ElementInternalFlags.IsUpdatingLayout) != 0 || ((m_scrollViewFlags & ScrollViewFlags.LockLayoutUpdate) != 0))
				return;
			if (!IsLayoutSuspended)
			{
				SetFlags(ElementInternalFlags.IsUpdatingLayout, ElementInternalFlags.IsUpdatingLayout | ElementInternalFlags.LayoutUpdated);
				m_scrollViewFlags |= ScrollViewFlags.LockLayoutUpdate;

				OnLayoutUpdated();
				UpdateScrollIndicators();

				m_scrollViewFlags &= ~ScrollViewFlags.LockLayoutUpdate;
				ResetFlags(ElementInternalFlags.LayoutUpdated | ElementInternalFlags.IsUpdatingLayout);
			}
			else if ((m_privateFlags & ElementInternalFlags.LayoutUpdated) == 0)
				SetFlags(ElementInternalFlags.LayoutUpdated);
		}

		internal UIBaseScroller GetScrollerAtPoint(Point pt)
		{
			if (m_horizontalScroller != null && m_horizontalScroller.Visible && !m_horizontalScroller.HasFlags(ElementInternalFlags.TransparentMouse))
			{
				Rectangle scrollrect = m_horizontalScroller.Bounds;
				if (scrollrect.Contains(pt))
					return m_horizontalScroller;  //horizontal scroller
			}

			if (m_verticalScroller != null && m_verticalScroller.Visible && !m_verticalScroller.HasFlags(ElementInternalFlags.TransparentMouse))
			{
				if (m_verticalScroller.Bounds.Contains(pt))
					return m_verticalScroller;  //vertical scroller
			}

			return null; 	//can not scroll
		}

		internal UIBaseScroller GetActiveScrollerAtPoint(Point pt)
		{
			if (m_horizontalScroller != null && m_horizontalScroller.IsEnabledVisible && !m_horizontalScroller.HasFlags(ElementInternalFlags.TransparentMouse))
			{
				Rectangle scrollrect = m_horizontalScroller.Bounds;
				if (scrollrect.Contains(pt))
					return m_horizontalScroller;  //horizontal scroller
			}

			if (m_verticalScroller != null && m_verticalScroller.IsEnabledVisible && !m_verticalScroller.HasFlags(ElementInternalFlags.TransparentMouse))
			{
				if (m_verticalScroller.Bounds.Contains(pt))
					return m_verticalScroller;  //vertical scroller
			}

			return null;
		}

		protected override void OnMouseDown(UIMouseEventArgs e)
		{
			if (m_autoScrolling != null)
				e.ClickCanceled = true;
			else
			{
				UIBaseScroller scroller = GetActiveScrollerAtPoint(e.Location);
				if (scroller != null && scroller.DoMouseHandle(e))
				{
					e.Set(scroller, true);
					e.TouchCapture = true;
					scroller.ProcessMouseDown(e);
					return;
				}
			}
			base.OnMouseDown (e);
		}

		/// <summary>
		/// Raises whenever a scroll gesture is entered.
		/// </summary>
		public event UIMouseEventHandler MouseGestureStarted
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add{ m_mouseGestureStartedEvent += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove{ m_mouseGestureStartedEvent -= value; }
		}

		/// <summary>
		/// Gets a rectangle that represents an area where touch gestures can be performed
		/// </summary>
		/// <param name="gesture">type of gesture</param>
		/// <returns>See above</returns>
		public virtual Rectangle TouchGestureArea(GestureDirection gesture)
		{
			return new Rectangle(0, 0, this.Width, this.Height);
		}

		/// <summary>
		/// Returns whether an element is capable of handling the specified gesture
		/// </summary>
		/// <param name="e">mouse event args</param>
		/// <param name="gesture">type of gesture</param>
		/// <returns>See above</returns>
		public virtual bool IsTouchGestureEnabled(UIMouseEventArgs e, GestureDirection gesture)
		{
			if (this.CanScroll && this.m_touchScrollDirection != ScrollDirection.None)
			{
				if((gesture & GestureDirection.VerticalTouch) != 0 
                    && (!HasVerticalScroller || m_verticalScroller.Enabled))
				{
					if((m_bounceMode & BounceMode.AlwaysVertical) != 0 && (m_touchScrollDirection & ScrollDirection.Vertical) != 0)
						return true;

					int height = this.DocumentSize.Height - this.ContentSize.Height;
					if (height > 0)
					{
						Point touchMove = Renvaren.UIElements.Controls.UIElementControl.MouseGesture.MoveVector;
						int touchY = touchMove.Y;
						if (touchY < 0)
						{
							return m_scrollPosition.Y > 0;
						}
						else if(touchY > 0)
						{
							return m_scrollPosition.Y < height;
						}
					}
				}

				if((gesture & GestureDirection.HorizontalTouch) != 0 
                    && (!HasHorizontalScroller || m_horizontalScroller.Enabled))
				{
					if((m_bounceMode & BounceMode.AlwaysHorizontal) != 0 && (m_touchScrollDirection & ScrollDirection.Horizontal) != 0)
						return true;

					int width = this.DocumentSize.Width - this.ContentSize.Width;
					if (width > 0)
					{
						int touchX = Renvaren.UIElements.Controls.UIElementControl.MouseGesture.MoveVector.X;
						if (touchX < 0)
						{
							return m_scrollPosition.X > 0;
						}
						else if(touchX > 0)
						{
							return m_scrollPosition.X < width;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Indicates whether an element should start a gesture
		/// </summary>
		/// <param name="e">Mouse event args</param>
		/// <param name="gesture">Type of gesture</param>
		public virtual void OnMouseGestureStarted(UIMouseEventArgs e, GestureDirection gesture)
		{
            if (TouchGestureArea(gesture).Contains(e.MouseDownLocation))
            {
                UIBaseScroller hscroll = this.HorizontalScroller;
                UIBaseScroller vscroll = this.VerticalScroller;
                if (hscroll != null || vscroll != null)
                    UpdateScrollIndicators();
                if (!HasFlags(ScrollViewFlags.LockLayoutUpdate) && LayoutRecalculationNeeded)
                {
                    SetFlags(ElementInternalFlags.IsUpdatingLayout, ElementInternalFlags.IsUpdatingLayout | ElementInternalFlags.LayoutUpdated);
                    ProcessLayoutUpdate();
                    ResetFlags(ElementInternalFlags.LayoutUpdated | ElementInternalFlags.IsUpdatingLayout);
                }

                Capture = true;
                if (m_autoScrolling != null)
                {
                    m_autoScrolling.OnContinueScroll(e, gesture);
                }
                else
                {
                    m_autoScrolling = new TouchScrollHelper(this, this.TouchScrollDirection, this.m_touchScrollFriction);
                    m_autoScrolling.ScrollFinished += new EventHandler(OnScrollFinished);
                    m_autoScrolling.OnGestureStarted(e, gesture);
                }
                if (m_mouseGestureStartedEvent != null)
                    m_mouseGestureStartedEvent(this, e);
            }
		}

		/// <summary>
		/// Overwrites windows forms' method by redirecting/firing a <see cref="UIElement.MouseMove"/> event on a parent element.
		/// </summary>
		/// <param name="e">A MouseEventArgs that contains the event data</param>
		protected internal override void OnMouseMove(UIMouseEventArgs e)
		{
			if (m_autoScrolling != null) m_autoScrolling.OnMouseMove(e);
			base.OnMouseMove(e);
		}

		/// <summary>
		/// Overwrites windows forms' method by redirecting/firing a <see cref="UIElement.MouseUp"/> event on a parent element.
		/// </summary>
		/// <param name="e">A MouseEventArgs that contains the event data</param>
		protected internal override void OnMouseUp(UIMouseEventArgs e)
		{
			Capture = false;
			if (m_autoScrolling != null) m_autoScrolling.OnMouseUp(e);
			base.OnMouseUp(e);
		}

		/// <summary>
		/// Scroll the view to ensure that the rectangle with given coordinates is visible.
		/// </summary>
		/// <param name="r">Rectangle to be visible</param>
		/// <returns>true if the view is scrolled</returns>
		public bool EnsureVisible(Rectangle r)
		{
			if (m_touchScrollDirection != ScrollDirection.None && CanScroll)
			{
				Size viewSize = ContentRectangle.Size;
				Size size = DocumentSize;

				if (size.Width > viewSize.Width || size.Height > viewSize.Height)
				{
					Point pt = ScrollPosition;
					if (r.X < pt.X)
						pt.X = r.X;
					else if (r.Right > pt.X + viewSize.Width)
						pt.X = r.Right - viewSize.Width;
					if (r.Y < pt.Y)
						pt.Y = r.Y;
					else if (r.Bottom > pt.Y + viewSize.Height)
						pt.Y = r.Bottom - viewSize.Height;

					if(pt != ScrollPosition)
					{
						ScrollPosition = pt;
						Invalidate();
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Set Scroll view scrolling position to zero coordinates and hide scrollers.
		/// </summary>
		public virtual void ResetScrollPosition()
		{
			if(m_scrollPosition.X != 0 || m_scrollPosition.Y != 0)
				SetScrollPosition(Point.Empty, ScrollType.None);

			HideAutoScrollers();
		}

		internal void SilentScrollPositionChange(Point value)
		{
			if (m_scrollPosition != value)
			{
				StopScroll();
				this.m_scrollViewFlags	|= ScrollViewFlags.SelectionNtfLocked;
				SetScrollPosition(value, ScrollType.None);
				m_scrollViewFlags &= ~ScrollViewFlags.SelectionNtfLocked;
			}
		}

		internal bool SetScrollPosition(Point value, bool bValidate)
		{
			int a, b;
			if (m_scrollPosition != value || bValidate)
			{
				if (bValidate)
					value = ValidateScrollPosition(value);
				else
				{
					if (BounceMode == BounceMode.None)
					{
						Size size = ContentSize;
						a = m_documentSize.Width - size.Width;
						if (value.X > a) value.X = a;
						if (value.X < 0) value.X = 0;
						a = m_documentSize.Height - size.Height;
						if (value.Y > a) value.Y = a;
						if (value.Y < 0) value.Y = 0;
					}
					
					if ((this.TouchScrollDirection & ScrollDirection.Vertical) != ScrollDirection.Vertical)
						value.Y = 0;
					if ((this.TouchScrollDirection & ScrollDirection.Horizontal) != ScrollDirection.Horizontal)
						value.X = 0;
				}

				if (HasFlags(ElementInternalFlags.StyleInitialized))
				{
					UIElementControl uic = ElementContainer;
					if (uic != null)
					{
						uic.PaintLocked = true;
						SetScrollersPos(value);
						uic.PaintLocked = false;
					}
					else
						SetScrollersPos(value);
				}

				a = m_scrollPosition.X - value.X;
				b = m_scrollPosition.Y - value.Y;
				if ((a != 0) || (b != 0))
				{
					m_scrollPosition = value;
					return true; //data has changed
				}
			}
			return false;
		}

		void SetScrollersPos(Point value)
		{
			int length, cellLength, docLength;

			if (m_horizontalScroller != null)
			{
				if (m_horizontalScroller is UIPageIndicator)
				{
					if (m_snapMode == ScrollSnapMode.SnapToPage)
					{
						Rectangle rect = ContentRectangle;
						length = rect.Width;
						value.X = (length > 0) ? (value.X + (length / 2)) / length : 0;
					}
					else
					{
						cellLength = m_gridSize.Width;
						value.X = (cellLength > 0) ? (value.X + (cellLength / 2)) / cellLength : 0;
					}
				}
				m_horizontalScroller.SetScrollPos(value.X);
			}
			if (m_verticalScroller != null)
			{
				if (m_verticalScroller is UIPageIndicator)
				{
					docLength = ContentRectangle.Height;
					value.Y = (docLength > 0) ? (value.Y + (docLength / 2)) / docLength : 0;
				}
				m_verticalScroller.SetScrollPos(value.Y);
			}
		}

		internal bool SetScrollPosition(Point value, ScrollType type, bool notify, bool validate)
		{
			Point oldScrollPosition = m_scrollPosition;
			bool dataHasChanged = SetScrollPosition(value, (validate && (type == ScrollType.End || type == ScrollType.None)));
			if (notify)
			{
				if (dataHasChanged || type == ScrollType.Start || type == ScrollType.End)
				{
					if (m_scrollEvent == null)
						m_scrollEvent = new UIScrollEventArgs(type, oldScrollPosition, this.m_scrollPosition);
					else
						m_scrollEvent.Set(type, oldScrollPosition, m_scrollPosition);
					this.OnTouchScroll(m_scrollEvent);
				}
			}
			return dataHasChanged;
		}

		internal bool SetScrollPosition(Point value, ScrollType type)
		{
			return SetScrollPosition(value, type, true, true);
		}

		public virtual void SetScrollPosition(Point value, int animationTime)
		{
			if (m_scrollPosition == value)
				return;

			if (animationTime <= 0 || ElementContainer == null || !ElementContainer.Visible)
			{
				SetScrollPosition(value, ScrollType.None);
				return;
			}

			value = ValidateScrollPosition(value);
			if (m_scrollPosition != value)
			{
				ScrollAnimationHelper sah = new ScrollAnimationHelper((uint)animationTime);
				sah.AnimateElement(this, value);
				sah.DoAnimation();
			}
		}


		/// <summary>
		/// Stops scrolling when the container has been hidden after the focus was lost.
		/// </summary>
		protected internal override void OnLostFocus()
		{
			UIElementControl uic = ElementContainer;
			base.OnLostFocus();
			if (m_autoScrolling != null && uic != null)
				if (!uic.Visible || (uic.Parent != null && !uic.Parent.Visible))
					StopScroll();
		}

		#region scrollers sizes
		/// <summary>
		/// Gets a value indicating whether the UIScrollView should automatically hide its
		/// scroll indicators when they arent directly needed
		/// </summary>
		[Obsolete("Use property \"ScrollBarsMode=ScrollBarsMode.AutoHide\" instead of \"AutoHideScrollers\" ", false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[XmlIgnore]
		public bool AutoHideScrollers
		{
			get { return this.m_scrollBarsMode == ScrollBarsMode.Autohide; }
			set { this.ScrollBarsMode = value ? ScrollBarsMode.Autohide : ScrollBarsMode.None; }
		}

		/// <summary>
		/// Gets or sets which scroll bars may be shown.
		/// </summary>
		[XmlAttribute]
		public ScrollBars ScrollBarsVisibility
		{
			get { return m_scrollBars; }
			set 
			{
				if (m_scrollBars != value)
				{
					m_scrollBars = value;
					UpdateScrollIndicators();
					if((m_scrollBars & ScrollBars.Horizontal) == 0 && m_horizontalScroller != null)
					{
						m_horizontalScroller.Dispose();
						m_horizontalScroller = null;
					}
					if((m_scrollBars & ScrollBars.Vertical) == 0 && m_verticalScroller != null)
					{
						m_verticalScroller.Dispose();
						m_verticalScroller = null;
					}
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether the ScrollBars property should be persisted.
		/// because default ScrollBars is null CF.net xml serializer not supports conditional serialization
		/// so this method is added in .NET serializer
		/// Documentation not needed
		/// </summary>
		protected virtual bool ShouldSerializeScrollBarsVisibility()
		{
			return m_scrollBars != ScrollBars.Both;
		}

		/// <summary>
		/// Gets or sets the size of the horizontal scroll bar (scroll indicator).
		/// </summary>
		[XmlAttribute]
		public int HorizontalScrollBarSize
		{
			get 
			{ 
				if (m_horizontalScroller == null) 
					return m_hScrollerSize;
				return m_horizontalScroller.ScrollSize;
			}
			set 
			{
				m_hScrollerSize = (short)value;
				if (m_horizontalScroller != null && m_horizontalScroller.ScrollSize != value)
				{
					m_horizontalScroller.ScrollSize = (m_hScrollerSize > 0) ? m_hScrollerSize : m_horizontalScroller.Height;
					Invalidate();
					UpdateScrollIndicators();
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether the HorizontalScrollBarSize property should be persisted.
		/// because default HorizontalScrollBarSize is null CF.net xml serializer not supports conditional serialization
		/// so this method is added in .NET serializer
		/// Documentation not needed
		/// </summary>
		protected internal virtual bool ShouldSerializeHorizontalScrollBarSize()
		{
			if ((m_scrollBars & ScrollBars.Horizontal) != ScrollBars.Horizontal)
				return false;
			return (m_hScrollerSize != 0);
		}

		short m_vScrollerSize = 0;
		short m_hScrollerSize = 0; 

		/// <summary>
		/// Gets or sets the size of the vertical scroll bar (scroll indicator).
		/// </summary>
		[XmlAttribute]
		public int VerticalScrollBarSize
		{
			get 
			{ 
				if (m_verticalScroller == null) 
					return m_vScrollerSize;
				return m_verticalScroller.ScrollSize;
			}
			set 
			{
				m_vScrollerSize = (short)value;
				if (m_verticalScroller != null && m_verticalScroller.ScrollSize != value)
				{
					m_verticalScroller.ScrollSize = (m_vScrollerSize > 0) ? m_vScrollerSize : m_verticalScroller.Width;
					Invalidate();
					UpdateScrollIndicators();
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether the VerticalScrollBarSize property should be persisted.
		/// because default VerticalScrollBarSize is null CF.net xml serializer not supports conditional serialization
		/// so this method is added in .NET serializer
		/// Documentation not needed
		/// </summary>
		protected internal virtual bool ShouldSerializeVerticalScrollBarSize()
		{
			if ((m_scrollBars & ScrollBars.Vertical) != ScrollBars.Vertical)
				return false;
			return (m_vScrollerSize != 0);
		}

		#endregion

		#region Scrollers
		/// <summary>
		/// Gets a value indicating whether actuall the view has vertical and horizontal scroller
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasBothScrollers { get { return (m_horizontalScroller != null && m_horizontalScroller.ElementIsVisible) && (m_verticalScroller != null && m_verticalScroller.ElementIsVisible); } }

		/// <summary>
		/// Gets a value indicating whether the UIScrollView has horizontal scroller
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasHorizontalScroller { get { return m_horizontalScroller != null && ((m_horizontalScroller.m_privateFlags & ElementInternalFlags.Hidden) == 0); } }

		/// <summary>
		/// Gets a value indicating whether the UIScrollView has vertical scroller
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasVerticalScroller { get { return m_verticalScroller != null && ((m_verticalScroller.m_privateFlags & ElementInternalFlags.Hidden) == 0); } }

		/// <summary>
		/// Gets or sets the element for horizontal scroller.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIBaseScroller HorizontalScroller
		{
			get
			{
				if(m_horizontalScroller == null && (m_scrollBars & ScrollBars.Horizontal)!= 0)
				{
					HorizontalScroller = CreateScroller(Orientation.Horizontal);
				}
				return m_horizontalScroller;
			}
			set
			{
				if(m_horizontalScroller != value)
				{
					if (m_horizontalScroller != null)
					{
						m_horizontalScroller.ScrollPositionChanged -= new UIScrollPositionChangedEventHandler(OnScrollPositionChanged);
						m_horizontalScroller.Disposed -= new EventHandler(OnHorizontalScrollerDisposed);
					}
					m_horizontalScroller = value;
					if (m_horizontalScroller != null)
					{
						m_horizontalScroller.AttachScroller(this, Orientation.Horizontal, m_hScrollerSize);
						m_horizontalScroller.ScrollPositionChanged += new UIScrollPositionChangedEventHandler(OnScrollPositionChanged);
						m_horizontalScroller.Disposed += new EventHandler(OnHorizontalScrollerDisposed);
					}
					UpdateScrollIndicators();
				}
			}
		}

		/// <summary>
		/// Gets or sets the element for vertical scroller.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIBaseScroller VerticalScroller
		{
			get
			{
				if(m_verticalScroller == null && (m_scrollBars & ScrollBars.Vertical) != 0)
					VerticalScroller = CreateScroller(Orientation.Vertical);
				return m_verticalScroller;
			}
			set
			{
				if(m_verticalScroller != value)
				{
					if (m_verticalScroller != null)
					{
						m_verticalScroller.ScrollPositionChanged -= new UIScrollPositionChangedEventHandler(OnScrollPositionChanged);
						m_verticalScroller.Disposed -= new EventHandler(OnVerticalScrollerDisposed);
					}
					m_verticalScroller = value;
					if (m_verticalScroller != null)
					{
						m_verticalScroller.AttachScroller(this, Orientation.Vertical, m_vScrollerSize);
						m_verticalScroller.ScrollPositionChanged += new UIScrollPositionChangedEventHandler(OnScrollPositionChanged);
						m_verticalScroller.Disposed += new EventHandler(OnVerticalScrollerDisposed);
					}
					UpdateScrollIndicators();
				}
			}
		}

		void OnHorizontalScrollerDisposed(object sender, EventArgs e)
		{
			this.HorizontalScroller = null;
		}

		void OnVerticalScrollerDisposed(object sender, EventArgs e)
		{
			this.VerticalScroller = null;
		}

		/// <summary>
		/// In derived classes the classes overriden this method if they need to use custom scrollers. 
		/// It is a factory mthod to be overriden to create a new instance of the scroller object.
		/// </summary>
		/// <param name="orientation"></param>
		protected virtual UIBaseScroller CreateScroller(Orientation orientation)
		{
			if ((orientation == Orientation.Horizontal))
				return (m_snapMode == ScrollSnapMode.SnapToPage) ? (UIBaseScroller)new UIPageIndicator(orientation) : (UIBaseScroller)new UIScrollIndicator(orientation);

			if ((this is UIPagePanel))
				return (this.m_snapMode == ScrollSnapMode.SnapToPage) ? (UIBaseScroller)new UIPageIndicator(orientation) : (UIBaseScroller)new UIScrollIndicator(orientation);

			return (UIBaseScroller)new UIScrollIndicator(orientation); //default object
		}

		internal bool IsScroller(UIElement element)
		{
			return (element == m_horizontalScroller || element == m_verticalScroller);
		}

		protected internal override Rectangle GetElementArea(UIElement element)
		{
			if (element == m_horizontalScroller)
				return GetScrollerRectangle(Orientation.Horizontal);
			else if (element == m_verticalScroller)
				return GetScrollerRectangle(Orientation.Vertical);
			return base.GetElementArea (element);
		}

		/// <summary>
		/// Gets the bounding rectangle of the content area of the element.
		/// </summary>
		public override Rectangle ContentRectangle
		{
			get
			{
				Rectangle rect = base.ContentRectangle;
				if (m_scrollBarsMode == ScrollBarsMode.OutOfContent)
				{
					if(HasVerticalScroller) rect.Width -= m_verticalScroller.Width;
					if(HasHorizontalScroller) rect.Height -= m_horizontalScroller.Height;
				}
				else if (m_scrollBarsMode == ScrollBarsMode.None)
				{
					if (m_verticalScroller is UIScrollBar && (m_verticalScroller.m_privateFlags & ElementInternalFlags.Hidden) == 0)
						rect.Width -= m_verticalScroller.Width;
					if (m_horizontalScroller is UIScrollBar && (m_horizontalScroller.m_privateFlags & ElementInternalFlags.Hidden) == 0)
						rect.Height -= m_horizontalScroller.Height;
				}
				return rect;
			}
		}

		/// <summary>
		/// Virtual method for  getting scroller rectangle
		/// when there is no horizontal scroller and Orientation == Orientation.Vertical size of vertical scroller is that of vertical scroll bar
		/// when there is no vertical scroller and Orientation == Orientation.Horizontal size of horizonal scroller is that of horizontal scroll bar
		/// </summary>
		/// <returns> Returns Rectangle in which scroller will be drawn </returns>
		public virtual Rectangle GetScrollerRectangle(Orientation scroller)
		{
			int borderOffset = BorderOffset;
			Size ctrlSize = Size;
            bool scrollbarVisible;
            int horizontalScrollbarSizeReduction;
            int verticalScrollbarSizeReduction;
			if (scroller == Orientation.Horizontal)
			{
				int w = HasBothScrollers ? m_verticalScroller.Size.Width : 0;
                scrollbarVisible = m_scrollBarsMode == ScrollBarsMode.OutOfContent;
                if (!scrollbarVisible && m_scrollBarsMode == ScrollBarsMode.None)
					scrollbarVisible = (m_horizontalScroller is UIScrollBar);
				if (scrollbarVisible)
				{
					return new Rectangle(borderOffset, borderOffset, ctrlSize.Width - 2 * borderOffset - w, ctrlSize.Height - 2 * borderOffset);
				}
				else
				{
					horizontalScrollbarSizeReduction = Padding.Right;
					if (horizontalScrollbarSizeReduction < w)
						horizontalScrollbarSizeReduction = w;
					return new Rectangle(borderOffset + Padding.Left, borderOffset, ctrlSize.Width - 2 * borderOffset - Padding.Left - horizontalScrollbarSizeReduction, ctrlSize.Height - 2 * borderOffset);
				}
			}
			else
			{
				int h = HasBothScrollers ? m_horizontalScroller.Size.Height : 0;
                scrollbarVisible = m_scrollBarsMode == ScrollBarsMode.OutOfContent;
                if (!scrollbarVisible && m_scrollBarsMode == ScrollBarsMode.None)
					scrollbarVisible = m_verticalScroller is UIScrollBar;
				if (scrollbarVisible)
				{
					return new Rectangle(borderOffset, borderOffset, ctrlSize.Width - 2 * borderOffset, ctrlSize.Height - 2 * borderOffset - h);
				}
				else
				{
					verticalScrollbarSizeReduction = Padding.Bottom;
					if (verticalScrollbarSizeReduction < h)
						verticalScrollbarSizeReduction = h;
					return new Rectangle(borderOffset, borderOffset + Padding.Top, ctrlSize.Width - 2 * borderOffset, ctrlSize.Height - 2 * borderOffset - Padding.Top - verticalScrollbarSizeReduction);
				}
			}
		}

		protected virtual void OnScrollPositionChanged(object sender, UIScrollPositionChangedEvent e)
		{
			if (sender is UIPageIndicator) 
                return;
            if (e.Orientation == Orientation.Vertical)
                SetScrollPosition(new Point(m_scrollPosition.X, e.CurrentPosition), e.ScrollType);
            else
                SetScrollPosition(new Point(e.CurrentPosition, m_scrollPosition.Y), e.ScrollType);
		}

		internal bool UpdateScrollIndicators()
		{
			if (m_scrollBars == ScrollBars.None && !HasFlags(ScrollViewFlags.HasScrollers))
				return false;

			if (IsLayoutSuspended || !HasFlags(ElementInternalFlags.StyleInitialized))
				return false;

			if (!HasFlags(ScrollViewFlags.LockLayoutUpdate) && this.LayoutRecalculationNeeded)
				ProcessLayoutUpdate();

			UIElementControl container = ElementContainer;
			bool hasHor = false, hasVer = false;
			bool verInvalidate = false, horInvalidate = false;
			bool invalidate = !this.IsScrolling;

			if (m_autoHideTimer != null && m_autoHideTimer.Enabled)
				m_autoHideTimer.Enabled = false;

			if (m_scrollBars != ScrollBars.None)
			{
				Size viewSize = base.ContentRectangle.Size;
				if ((m_scrollBars & ScrollBars.Horizontal) == ScrollBars.Horizontal)
				{
					if (m_snapMode == ScrollSnapMode.SnapToPage)
						hasHor = true;
					else
						hasHor = m_documentSize.Width > viewSize.Width;
				}
				if ((m_scrollBars & ScrollBars.Vertical) == ScrollBars.Vertical)
				{
					if (m_snapMode == ScrollSnapMode.SnapToPage)
						hasVer = true;
					else
						hasVer = m_documentSize.Height > viewSize.Height;
				}

				if (ScrollBarsMode == ScrollBarsMode.Autohide)
				{
					if (IsAnimating || m_autoScrolling == null)
					{
						hasHor = hasVer = false;
					}
					else if( m_autoScrolling != null)
					{
						if (m_allowedScrollDirection != ScrollDirection.Both)
						{
							if (!m_autoScrolling.IsScrollingHorizontally)
							{
								hasHor = false;
							}
							if (!m_autoScrolling.IsScrollingVertically)
							{
								hasVer = false;
							}
						}
					}
					else
					{
						if (IsAnimating || m_autoScrolling == null || !m_autoScrolling.IsScrolling)
						{
							hasHor = hasVer = false;
						}
					}
				}
			} // end if scrollbars != none

			if (container != null)
				container.PaintLocked = true;

			if (!hasHor)			//we need to hide the horizontal scroller
			{
				if (HasHorizontalScroller)
				{
					HorizontalScroller.Visible = false;
					horInvalidate = true;
				}
			}

			if (!hasVer)			//we need to hide the vertical scroller
			{
				if (HasVerticalScroller)
				{
					VerticalScroller.Visible = false;
					verInvalidate = true;
				}
			}

			if ((Site != null) && Site.DesignMode) 
			{
				if ((m_verticalScroller != null) && (m_verticalScroller.Site != null) && m_verticalScroller.Site.DesignMode) 
					hasVer = true;
				if ((m_horizontalScroller != null) && (m_horizontalScroller.Site != null) && m_horizontalScroller.Site.DesignMode) 
					hasHor = true;
			}

			if (hasVer | hasHor)
				SetFlags(ScrollViewFlags.HasScrollers);
			else 
				ResetFlags(ScrollViewFlags.HasScrollers);
            
			if (HasFlags(ScrollViewFlags.HasScrollers))
			{
				UIBaseScroller hcpi;
				UIBaseScroller vcpi;
				if (hasHor)
				{
					hcpi = HorizontalScroller;
					hcpi.SetFlags(ElementInternalFlags.RecalculateBounds);
					hcpi.Visible = true;
					CalculateHorizontalMaxScrollPos();
					horInvalidate = true;
					m_scrollDocSize.Width = m_documentSize.Width;
				}
				if (hasVer)
				{
					vcpi = VerticalScroller;
					vcpi.SetFlags(ElementInternalFlags.RecalculateBounds);
					vcpi.Visible = true;
					CalculateVerticalMaxScrollPos();
					verInvalidate = true;
					m_scrollDocSize.Height = m_documentSize.Height;
				}
				this.SetScrollersPos(m_scrollPosition);
			}

			if (this.m_scrollDocSize.Width != m_documentSize.Width)
			{
				UIBaseScroller horScrl = this.HorizontalScroller;
				if (horScrl != null)
				{
					horScrl.SetFlags(ElementInternalFlags.RecalculateBounds);
					this.CalculateHorizontalMaxScrollPos();
				}
				m_scrollDocSize.Width = m_documentSize.Width;
			}

			if (this.m_scrollDocSize.Height != m_documentSize.Height)
			{
				UIBaseScroller vertScrl = this.VerticalScroller;
				if (vertScrl != null)
				{
					vertScrl.SetFlags(ElementInternalFlags.RecalculateBounds);
					this.CalculateVerticalMaxScrollPos();
				}
				m_scrollDocSize.Height = m_documentSize.Height;
			}

			if (container != null)
			{
				bool changed = false;
				container.PaintLocked = false;
				if (verInvalidate && m_verticalScroller != null)
				{
					SetScrollerPosition(m_verticalScroller, invalidate);
					changed = true;
				}
				if (horInvalidate && m_horizontalScroller != null)
				{
					SetScrollerPosition(m_horizontalScroller, invalidate);
					changed = true;
				}
				return changed;
			}
			return false;
		}

		private void SetScrollerPosition(UIBaseScroller scroller, bool bInvalidate)
		{
			scroller.SetFlags(ElementInternalFlags.RecalculateBounds);
			scroller.m_trackerRect = Rectangle.Empty;
			if (bInvalidate && Visible)
			{
				Rectangle rect = this.ElementToContainer();
				Rectangle newRect = scroller.Bounds;
				newRect.Offset(rect.X, rect.Y);
				this.ElementContainer.Invalidate(newRect);
			}
		}

		Timer m_autoHideTimer = null;

		void StartAutohideScrollerTimer()
		{
			if (HasVerticalScroller || HasHorizontalScroller)
			{
				if (m_autoHideTimer == null)
				{
					m_autoHideTimer = new Timer();
					m_autoHideTimer.Interval = 1000; //one second to scroll without scrollIndicators
					m_autoHideTimer.Tick += new EventHandler(OnAutoHideTimer);
				}

				m_autoHideTimer.Enabled = true;
			}
		}

		void OnAutoHideTimer(object sender, EventArgs e)
		{
			if ((m_horizontalScroller != null && m_horizontalScroller.Capture) ||
				(m_verticalScroller != null && m_verticalScroller.Capture))
			{
				return;
			}
			HideAutoScrollers();
		}

		internal void HideAutoScrollers()
		{
			if (m_autoHideTimer != null)
				m_autoHideTimer.Enabled = false;

			UIElementControl uic = ElementContainer;
			if (UpdateScrollIndicators())
				uic.Update();
		}

		internal bool SetFlags(ScrollViewFlags flag)
		{
			if ((m_scrollViewFlags & flag) != flag)
			{
				m_scrollViewFlags |= flag;
				return true;
			}
			return false;
		}

		internal bool ResetFlags(ScrollViewFlags flag)
		{
			if((m_scrollViewFlags & flag) != 0)
			{
				m_scrollViewFlags &= ~flag;
				return true;
			}
			return false;
		}

		internal bool HasFlags(ScrollViewFlags flag)
		{
			return (m_scrollViewFlags & flag) == flag;
		}
		#endregion
	}
}
