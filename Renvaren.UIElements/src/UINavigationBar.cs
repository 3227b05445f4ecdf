/*
 * Shows a bar of items with a pair of arrow buttons at its two ends, and lets the user step, click
 * or drag through the items. OnLayoutUpdated lays the items out along one axis, and Rearrange
 * decides in Default mode whether the arrows are needed. OnPaint then draws either a scrolled
 * strip starting at m_firstVisible or a strip centred on m_selectedIndex, and it stores the shift
 * it used in m_originOffset, which GetBounds and GetItemAtPoint read later. Mouse handlers write a
 * drag offset into m_scrollPos, where int.MinValue means no offset. On release, ScrollToSelection
 * and Select turn that offset into a new selection, using AnimateScroll for the motion. The arrow
 * bitmaps come from RoundCornerCache through reference-counted indexes that this class acquires
 * and releases.
 */
using System;
using Renvaren.Drawing;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements.Themes;
using Renvaren.UIElements.Internals;
using Renvaren.UIElements.Effects;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Renvaren.UIElements 
{
	/// <summary>
	/// Represents the specialized Renvaren button bar control with navigation buttons. <see cref="UINavigationBar"/> class extends the <see cref="UIBaseButtonBar"/> class with support for navigation buttons. 
	/// </summary>
	internal class UINavigationBar: UIBaseButtonBar
	{		
		/// <summary>
		/// Slots in the inherited m_templates array for the two arrow buttons, which the
		/// LeftNavigationButton and RightNavigationButton getters fill on first use.
		/// </summary>
		private const int	leftNavigationButton	= 1;
		private const int	rightNavigationButton	= 2;
		/// <summary>
		/// Thickness of each arrow button along the bar's orientation, in pixels; OnPaint and
		/// GetItemAtPoint use the larger of this and m_triangleSize.
		/// </summary>
		private int			m_navigationButtonSize	= 25;
		/// <summary>
		/// Reference indexes into RoundCornerCache for the four arrow bitmaps; zero means no entry
		/// is held, and ResetTriangleBmp releases only positive ones.
		/// </summary>
		private short		m_leftTriangelIndex	= 0;
		private short		m_rightTriangelIndex = 0;
		private short		m_leftDisabledTriangelIndex = 0;
		private short		m_rightDisabledTriangelIndex = 0;						
		/// <summary>
		/// Transparent means the arrows take the current foreground colour when CreateArrows runs.
		/// </summary>
		private Color		m_triangleColor		= Color.Transparent;
		private bool		m_showTriangle		= true;
		private int			m_triangleSize		= 15;
		private NavigationMode m_navigationMode		= NavigationMode.CenteredOneItem;
		private SelectedIndexChangingEventHandler SelectedIndexChangingEventHandlers;
		private EventHandler SelectedIndexChangedEventHandlers;	
		/// <summary>
		/// Arrow button hit by the current press; null when the press landed on the items, or once
		/// a drag or gesture took over.
		/// </summary>
		private UIButton	m_navigationButton;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="UINavigationBar"/> class.
		/// </summary>
		public UINavigationBar()
            : this(null, null)
		{
		}


		/// <summary>
		/// Items in this bar get no separators and 5 pixels of spacing unless the caller changes
		/// them.
		/// </summary>
		internal UINavigationBar(UIStyle style, string name) : base(style, name)
		{
            m_separatorThickness	= 0;
			m_buttonSpacing			= 5;
		}

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="UINavigationBar"/> and optionally releases the managed resources.
		///  </summary>
		/// <param name="disposing"><b>true</b> to release both managed and unmanaged resources; <b>false</b> to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			// Drops the cached triangle references before the base disposal, so the cache entries
			// are not left referenced by a dead control.
			ResetTriangleBmp();
			base.Dispose (disposing);
		}

		/// <summary>
		/// Gets a reference to the <see cref="UIButton"/> object that moves items to the previous item.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIButton LeftNavigationButton
		{
			get
			{
				// Creates the button on first access, gives it a transparent background and
				// registers it as a template of this bar, so later reads return the same instance.
				UIButton button = (UIButton)m_templates[leftNavigationButton];
				if(button == null)
				{
					button = new UIButton();
					button.SetTransparentBackground();
					button.RegisterAsTemplate(this);
					m_templates[leftNavigationButton] = button;
				}
				return button;
			}
		}

		/// <summary>
		/// Gets a reference to the <see cref="UIButton"/> object that moves items to the next item.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIButton RightNavigationButton
		{
			get
			{
				UIButton button = (UIButton)m_templates[rightNavigationButton];
				if(button == null)
				{
					button = new UIButton();
					button.SetTransparentBackground();
					button.RegisterAsTemplate(this);
					m_templates[rightNavigationButton] = button;
				}
				return button;
			}
		}

		/// <summary>
		/// Gets or sets the size (width if horizontal orientation, or height if vertical orientation) in pixels of the navigation buttons.
		/// </summary>
		public int NavigationButtonSize
		{
			get{return m_navigationButtonSize;}
			set
			{
				if(m_navigationButtonSize != value)
				{
					m_navigationButtonSize = value;
					Rearrange();
				}
			}
		}

		/// <summary>
		/// Gets or sets the color of the triangles in the navigation buttons.
		/// </summary>
		public Color TriangleColor
		{
			get{return m_triangleColor;}
			set
			{
				// An empty colour is stored as Transparent, which CreateArrows reads as "use the
				// foreground colour".
				if(value.IsEmpty)
				{
					value = Color.Transparent;
				}
				if(value != m_triangleColor)
				{
					m_triangleColor = value;					
					// Releasing the bitmaps makes the next OnPaint rebuild them in the new colour,
					// because it recreates arrows only when m_leftTriangelIndex reads zero.
					ResetTriangleBmp();
					//navigation buttons in Parent
					if(Parent != null)
						Parent.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the triangles in the navigation buttons are visible.
		/// </summary>
		public bool ShowTriangle
		{
			get{return m_showTriangle;}
			set
			{
				if(value != m_showTriangle)
				{
					m_showTriangle = value;
					ResetTriangleBmp();
					InvalidateContent();
				}
			}
		}

		/// <summary>
		/// Gets or sets the size in pixels of the triangle in the navigation buttons.
		/// </summary>
		public int TriangleSize
		{
			get{return m_triangleSize;}
			set
			{
				if(m_triangleSize != value)
				{
					m_triangleSize = value;
					ResetTriangleBmp();
					Rearrange();
				}
			}
		}

		/// <summary>
		/// Gets or sets the method of displaying <see cref="UINavigationBar"/> control items.
		/// </summary>
		public NavigationMode NavigationMode
		{
			get{return m_navigationMode;}
			set
			{
				if(m_navigationMode != value)
				{
					m_navigationMode = value;
					// Centred modes always show both arrows; in Default mode their visibility is
					// left to Rearrange, which compares total item length with the visible extent.
					if(value != Renvaren.UIElements.NavigationMode.Default)
					{
						LeftNavigationButton.Visible = true;
						RightNavigationButton.Visible = true;
					}
					Rearrange();
				}
			}
		}

		/// <summary>
		/// Gets or sets the size (width if horizontal orientation, or height if vertical orientation) in pixels of the buttons. If zero, the size is computed from button contents.
		/// </summary>
		public int ButtonSize
		{
			get{return m_buttonSize;}
			set
			{
				if(m_buttonSize != value)
				{
					m_buttonSize = value;
					Rearrange();
				}
			}
		}

		/// <summary>
		/// Gets or sets the spacing (width if horizontal orientation, or height if vertical orientation) in pixels between the buttons.
		/// </summary>
		public int ButtonSpacing
		{
			get{return m_buttonSpacing;}
			set
			{
				if(m_buttonSpacing != value)
				{
					m_buttonSpacing = value;
					Rearrange();
				}
			}
		}

		/// <summary>
		/// Gets or sets the currently selected item.
		/// </summary>
		[XmlIgnore]
		public int SelectedIndex
		{
			get
			{
				return m_selectedIndex;
			}
			set
			{
				// Goes through Select with no animation, so SelectedIndexChanging can still cancel
				// the change.
				if(m_selectedIndex != value)
				{
					Select(value, 0);
				}
			}
		}

		//get the position and size of an item
		protected override Rectangle GetBounds(UIBarItem item)
		{
			// Default mode gives positions relative to the first visible item and ignores
			// m_originOffset, clamping m_firstVisible into range first; centred modes add the
			// offset that the last OnPaint stored.
			Size size = ContentSize;
			int iCount = Items.Count;
			if(iCount <= 0)
				return Rectangle.Empty;

			if(m_navigationMode == NavigationMode.Default)
			{
				if(m_firstVisible < 0)
					m_firstVisible = 0;
				if(m_firstVisible >= iCount)
					m_firstVisible = iCount - 1;
				UIBarItem first = Items[m_firstVisible];
				if(m_orientation == Orientation.Horizontal)
					return new Rectangle(item.m_position - first.m_position, 0, item.m_size, size.Height);
				return new Rectangle(0, item.m_position - first.m_position, size.Width, item.m_size);
			}
			if(m_orientation == Orientation.Horizontal)
				return new Rectangle(m_originOffset.X + item.m_position, m_originOffset.Y, item.m_size, size.Height);
			return new Rectangle(m_originOffset.X, m_originOffset.Y + item.m_position, size.Width, item.m_size);
		}
		
		internal override void OnItemPropertyChanged(UIBarItem item, BarItemPropertyName name)
		{
			// Checking an item moves the selection to it with no animation, so the check state and
			// SelectedIndex stay in step.
			if(name == BarItemPropertyName.Check)
			{
				int index = Items.IndexOf(item);
				if(index >= 0)
				{
					Select(index, 0);
				}
			}
			base.OnItemPropertyChanged (item, name);
		}

		/// <summary>
		/// Scroll current item to the selected one.
		/// </summary>
		public bool Select(int index, int animationDelay)
		{
			// Clamps the index to the last item, so with 5 items Select(7, 0) targets index 4. A
			// repeat of the current index while a drag offset is live either animates back or
			// drops the offset. A new index raises the cancellable SelectedIndexChanging first.
			// Only a change that is not cancelled returns true.
			int iCount = Items.Count;
			if(index < 0)
				index = 0;
			if(index >= iCount)
				index = iCount - 1;
			if(m_selectedIndex == index && m_scrollPos != int.MinValue)
			{
				if(animationDelay > 0)
					AnimateScroll(index, animationDelay);
				else
				{
					// Without animation, the live drag offset is simply discarded, so the current
					// item snaps back to its resting place.
					m_scrollPos = int.MinValue;
					InvalidateContent();
				}
			}
			else if(m_selectedIndex != index)
			{
				SelectedIndexChangingEventArgs e = new SelectedIndexChangingEventArgs(index, m_selectedIndex, ChangeAction.None);
				OnSelectedIndexChanging(e);
				if(!e.Cancel)
				{
					// The animation runs before the index changes, so it moves from the old
					// selection toward the new one and then the strip is repainted at rest.
					if(animationDelay > 0)
						AnimateScroll(index, animationDelay);
					m_scrollPos = int.MinValue;
					m_selectedIndex = index;
					OnSelectedIndexChanged(EventArgs.Empty);
					Invalidate();
					return true;
				}
			}
			return false;
		}

		private void ResetTriangleBmp()
		{
			// DelRef gets each index by reference so it can update the stored value, and each
			// image is detached first so no brush keeps a bitmap whose cache entry was released.
			if(m_leftTriangelIndex > 0)
			{
				LeftNavigationButton.NormalBackground.Image = null;
				RoundCornerCache.DelRef(ref m_leftTriangelIndex);
			}
			if(m_rightTriangelIndex > 0)
			{
				RightNavigationButton.NormalBackground.Image = null;
				RoundCornerCache.DelRef(ref m_rightTriangelIndex);
			}
			if(m_leftDisabledTriangelIndex > 0)
			{
				LeftNavigationButton.DisabledBackground.Image = null;
				RoundCornerCache.DelRef(ref m_leftDisabledTriangelIndex);
			}
			if(m_rightDisabledTriangelIndex > 0)
			{
				RightNavigationButton.DisabledBackground.Image = null;
				RoundCornerCache.DelRef(ref m_rightDisabledTriangelIndex);
			}
		}

		private System.Drawing.Bitmap TriangleImage(CacheItemType type, Color triangelColor, ref short triangelIndex)
		{
			// Reuses the held cache entry when it still matches the current triangle size, colour
			// and direction; otherwise it releases that entry and acquires a matching one. Returns
			// null when no positive index was obtained.
			if(triangelIndex == 0)			
				triangelIndex = RoundCornerCache.TriangleAddRef(m_triangleSize, triangelColor, type);
			else if(!RoundCornerCache.IsValidTriangle(triangelIndex, m_triangleSize, triangelColor, type))
			{
				RoundCornerCache.DelRef(ref triangelIndex);
				triangelIndex = RoundCornerCache.TriangleAddRef(m_triangleSize, triangelColor, type);
			}
			
			if(triangelIndex > 0)
				return ((BitmapItem)RoundCornerCache.Get(triangelIndex)).TriangleBmp;
			return null;
		}

		protected override void OnOrientationChanged()
		{
			// Arrow directions depend on orientation (left/right or up/down), so the cached
			// bitmaps are released and rebuilt on the next paint.
			ResetTriangleBmp();
		}

		/// <summary>
		/// Scales the element.
		/// </summary>
		/// <param name="factor">The factor by which the height and width of the control will be scaled.</param>
		/// <param name="specified">One of the <see cref="BoundsSpecified"/> enumeration values.</param>
		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			// Scaling truncates, so with a factor of 1.5 a 25-pixel button becomes 37 pixels. Both
			// sizes scale by the width factor, even in vertical orientation.
			m_navigationButtonSize = (int)(m_navigationButtonSize * factor.Width);
			m_triangleSize = (int)(m_triangleSize * factor.Width);
			base.ScaleElement (factor, specified);
		}

		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			Rectangle elementArea = e.Clip.Rectangle;
			Graphics g = e.Graphics;
			// The arrow area is the larger of the button size and the triangle size, and is zero
			// when the left arrow is hidden; the right arrow's visibility is not checked here.
			int navigationSize = m_navigationButtonSize;
			if(m_triangleSize > m_navigationButtonSize)
				navigationSize = m_triangleSize;
			int itemCount = Items.Count;
			if(!LeftNavigationButton.Visible)
				navigationSize = 0;
			elementArea.Intersect(rect);
			if (navigationSize > 0)
			{
				if(m_showTriangle && m_leftTriangelIndex == 0 && m_triangleSize > 0)
				{
					CreateArrows();
				}
				UIButton button = LeftNavigationButton;
				Rectangle buttonBounds = button.Bounds;
				buttonBounds.Offset(rect.X, rect.Y);
				if(elementArea.IntersectsWith(buttonBounds))
				{
					// In the centred modes the enabled state follows the selection each time the
					// button is painted; it does not change when the index changes.
					if(m_navigationMode != NavigationMode.Default)
						button.Enabled = m_selectedIndex > 0;
					button.DrawElement(e, buttonBounds.Location);
				}
				button = RightNavigationButton;
				buttonBounds = button.Bounds;
				buttonBounds.Offset(rect.X, rect.Y);
				if(elementArea.IntersectsWith(buttonBounds))
				{
					if(m_navigationMode != NavigationMode.Default)
						button.Enabled = m_selectedIndex < Items.Count - 1;
					button.DrawElement(e, buttonBounds.Location);
				}
				// Removes both arrow areas from the item rectangle. For example, a 300-pixel-wide
				// bar with a 25-pixel arrow area leaves items starting at x+25 with a width of
				// 250.
				if(Orientation == Orientation.Horizontal)
				{
					rect.X += navigationSize; 
					rect.Width -= 2 * navigationSize; 
				}
				else
				{
					rect.Y += navigationSize; 
					rect.Height -= 2 * navigationSize;
				}
				elementArea.Intersect(rect);
			}
		
			// m_originOffset is rebuilt on every paint, and GetBounds and GetItemAtPoint read it
			// afterwards, so hit testing follows the last painted layout.
			m_originOffset = Point.Empty;
			if(itemCount > 0)
			{
				UIClip oldClip = e.Clip;
				UIClip clip = new UIClip(e, elementArea);
				Point origin = rect.Location;
				Size size = rect.Size;
				
				// The int.MinValue sentinel counts as no offset here. During a drag, scrollPos is
				// the mouse movement from the press point.
				int scrollPos = m_scrollPos == int.MinValue ? 0 : m_scrollPos;
				e.SetClip(clip);
				if(m_selectedIndex < 0)
					m_selectedIndex = 0;

				if(m_navigationMode != NavigationMode.Default)
				{
					NavigationMode navMode =m_navigationMode;
					UIBarItem selected = Items[m_selectedIndex];
					// Centres the selected item. For example, a 250-pixel area with a 50-pixel
					// item at position 110 gives (250-50)/2-110 = -10, so the item is drawn at
					// 100..150.
					if(Orientation == Orientation.Horizontal)
						m_originOffset.X = scrollPos + (size.Width - selected.m_size)/2 - selected.m_position;
					else
						m_originOffset.Y = scrollPos + (size.Height - selected.m_size)/2 - selected.m_position;
				
					// While the strip is dragged, neighbours are drawn as in CenteredItems, so
					// items sliding in from either side appear even in one-item mode.
					if(scrollPos != 0)
						navMode = NavigationMode.CenteredItems;
					origin.Offset(m_originOffset.X, m_originOffset.Y);

					Rectangle itemRect;
					if(m_orientation == Orientation.Horizontal)
						itemRect = new Rectangle(origin.X + selected.m_position, origin.Y, selected.m_size, size.Height);
					else
						itemRect = new Rectangle(origin.X, origin.Y + selected.m_position, size.Width, selected.m_size);
				
					if(elementArea.IntersectsWith(itemRect))
						DrawItem(e, m_selectedIndex, selected, itemRect, true);
					//next items
					if(navMode != NavigationMode.CenteredOneItem)
					{
						int from;
						int to;
						// The bounds are exclusive, so CenteredThreeItems draws only indexes sel-1
						// and sel+1 beside the selected item; any other mode allows the whole
						// list.
						if(navMode == NavigationMode.CenteredThreeItems)
						{
							from = m_selectedIndex - 2;
							to = m_selectedIndex + 2;
						}
						else
						{
							from = m_selectedIndex - itemCount;
							to = m_selectedIndex + itemCount;
						}
						if(from < 0)
							from = -1;
						if(to > itemCount)
							to = itemCount;
						// Walks outward from the selection and stops at the first item that falls
						// outside the visible area, because items further out lie further away.
						for(int i = m_selectedIndex-1; i>from; i--)
						{
							selected = Items[i];
							if(m_orientation == Orientation.Horizontal)
								itemRect = new Rectangle(origin.X + selected.m_position, origin.Y, selected.m_size, size.Height);
							else
								itemRect = new Rectangle(origin.X, origin.Y + selected.m_position, size.Width, selected.m_size);
							if(!elementArea.IntersectsWith(itemRect))
								break;
							DrawItem(e, i, selected, itemRect , false);
						}
						for(int i = m_selectedIndex+1; i<to; i++)
						{
							selected = Items[i];
							if(m_orientation == Orientation.Horizontal)
								itemRect = new Rectangle(origin.X + selected.m_position, origin.Y, selected.m_size, size.Height);
							else
								itemRect = new Rectangle(origin.X, origin.Y + selected.m_position, size.Width, selected.m_size);
							if(!elementArea.IntersectsWith(itemRect))
								break;
							DrawItem(e, i, selected, itemRect, false);
						}
					}
				}
				else
				{
					if(m_orientation == Orientation.Horizontal)
					{
						// Default mode shifts the strip so that item m_firstVisible starts at the
						// left or top edge, and a drag offset shifts it further.
						m_originOffset.X = -Items[m_firstVisible].m_position;
						if(scrollPos != 0)
							origin.X += scrollPos;
					}
					else
					{
						m_originOffset.Y = -Items[m_firstVisible].m_position;
						if(scrollPos != 0)
							origin.Y += scrollPos;
					}
					if(m_firstVisible < 0)
						m_firstVisible = 0;
					
					origin.Offset(m_originOffset.X, m_originOffset.Y);
					for(int i = m_firstVisible; i < itemCount; i++)
					{
						UIBarItem item = Items[i];
						Rectangle itemRect;
						if(m_orientation == Orientation.Horizontal)
							itemRect = new Rectangle(origin.X + item.m_position, origin.Y, item.m_size, size.Height);
						else
							itemRect = new Rectangle(origin.X, origin.Y + item.m_position, size.Width, item.m_size);
						if(!elementArea.IntersectsWith(itemRect))
							break;
						DrawItem(e, i, item, itemRect, i == m_selectedIndex);
					}
				}
				// Restores the caller's clip and disposes the region created for the item area.
				e.SetClip(oldClip);
				clip.Region.Dispose();
			}
		}

		private void CreateArrows()
		{
			if(m_showTriangle && m_triangleSize > 0 && m_leftTriangelIndex == 0)
			{
				// The foreground colour is read now, so a later foreground change reaches the
				// arrows only after ResetTriangleBmp forces a rebuild.
				Color triangelColor = (m_triangleColor == Color.Transparent)
					? ActualDrawObjects.ForeColor
					: m_triangleColor;
				Color disabledTriangelColor = Color.Gray;


				Image leftImage = null;
				Image leftDisabledImage = null;
				Image rightImage = null;
				Image rightDisabledImage = null;

				// Horizontal bars get left/right triangles and vertical bars get up/down
				// triangles. Each direction has a normal bitmap and a grey disabled bitmap.
				if(Orientation == Orientation.Horizontal)
				{
					leftImage = TriangleImage(CacheItemType.TriangleLeft, triangelColor, ref m_leftTriangelIndex);
					leftDisabledImage = TriangleImage(CacheItemType.TriangleLeft, disabledTriangelColor, ref m_leftDisabledTriangelIndex);
					rightImage = TriangleImage(CacheItemType.TriangleRight, triangelColor, ref m_rightTriangelIndex);
					rightDisabledImage = TriangleImage(CacheItemType.TriangleRight, disabledTriangelColor, ref m_rightDisabledTriangelIndex);
				}
				else
				{
					leftImage = TriangleImage(CacheItemType.TriangleUp, triangelColor, ref m_leftTriangelIndex);
					leftDisabledImage = TriangleImage(CacheItemType.TriangleUp, disabledTriangelColor, ref m_leftDisabledTriangelIndex);
					rightImage = TriangleImage(CacheItemType.TriangleDown, triangelColor, ref m_rightTriangelIndex);
					rightDisabledImage = TriangleImage(CacheItemType.TriangleDown, disabledTriangelColor, ref m_rightDisabledTriangelIndex);
				}

				//left up triangle
				UIBrush brush = LeftNavigationButton.NormalBackground;
				// The bitmaps belong to the cache entries whose indexes this control holds, and
				// the brushes draw them centred in the button.
				brush.Image = leftImage;
				brush.ImageLayout = ImageLayout.Center;
				brush.SharedImage = true;

				brush = LeftNavigationButton.DisabledBackground;
				brush.Image = leftDisabledImage;
				brush.ImageLayout = ImageLayout.Center;
				brush.SharedImage = true;

				//right down triangle
				brush = RightNavigationButton.NormalBackground;
				brush.Image = rightImage;
				brush.ImageLayout = ImageLayout.Center;
				brush.SharedImage = true;
				brush = RightNavigationButton.DisabledBackground;
				brush.Image = rightDisabledImage;
				brush.ImageLayout = ImageLayout.Center;
				brush.SharedImage = true;	
			}
		}

		protected internal override Rectangle GetElementArea(UIElement element)
		{
			Size size = ContentSize;
			// The left arrow takes the start edge and the right arrow takes the far edge, each
			// spanning the full cross size. With a width of 300 and a button size of 25, the right
			// arrow starts at x = 275.
			if(element == LeftNavigationButton)
			{
				if(m_orientation == Orientation.Horizontal)
					return new Rectangle(0, 0, m_navigationButtonSize, size.Height);
				return new Rectangle(0, 0, size.Width, m_navigationButtonSize);
			}
			if(element == RightNavigationButton)
			{
				if(m_orientation == Orientation.Horizontal)
					return new Rectangle(size.Width - m_navigationButtonSize, 0, m_navigationButtonSize, size.Height);
				return new Rectangle(0, size.Height - m_navigationButtonSize, size.Width, m_navigationButtonSize);
			}
			return Rectangle.Empty;
		}

		//center on selected item
		private void ScrollToSelection()
		{
			Orientation orientation = Orientation;
			int iSel = m_selectedIndex;
			// Turns a drag offset into a count of whole items. For example, an offset of -70 with
			// 50-pixel items and spacing 5 becomes -15, then 40, after two steps, so the selection
			// moves forward by two. A positive offset steps backward the same way.
			int scrollPos = m_scrollPos == int.MinValue ? 0 : m_scrollPos;
			if(scrollPos < 0)
			{
				int itemCount = Items.Count;
				while(iSel < itemCount-1 && scrollPos < 0)
				{
					int btnSize = Items[iSel++].m_size;
					scrollPos += m_buttonSpacing + btnSize;
				}
			}
			else if(scrollPos > 0)
			{
				while(iSel > 0 && scrollPos > 0)
				{
					int btnSize = Items[iSel--].m_size;
					scrollPos -= m_buttonSpacing + btnSize;
				}
			}
			// Select animates the remaining distance over 300 ms, or back to rest when the index
			// did not change.
			Select(iSel, 300);
		}

		private void AnimateScroll(int newSel, int animationTime)
		{
			if(animationTime > 0)
			{
				if(newSel < 0)
					newSel = 0;
				else if(newSel >= Items.Count)
					newSel = Items.Count -1;
				if(newSel < 0)
					return;
				
				// The animation blocks: it polls TickCount in a loop and repaints at each new
				// position. In all cases, it ends by clearing m_scrollPos to the sentinel.
				IEffectMath math = new PositiveCubicFunc();
				Point scrollDelta = Point.Empty;
				Point origin = Point.Empty;
				
				double eventSpeed;
				int start = System.Environment.TickCount;
				int animationEnd = start + animationTime;
				int now = start;
				int fromX = (m_scrollPos == int.MinValue) ? 0 : m_scrollPos;
				int iCur = m_selectedIndex;
				int toX;
				int max = fromX;

				// In centred modes the target is the gap between the two items' positions. For
				// example, a current item at 120 and a new item at 60 give 60, so the strip slides
				// 60 pixels toward the end. In Default mode the target equals the start.
				if(m_navigationMode != NavigationMode.Default)
					max = Items[m_selectedIndex].m_position - Items[newSel].m_position;
				
				toX = fromX;


				// Both the elapsed time and the total time pass through the same easing function,
				// so t*eventSpeed reaches the full distance when the time runs out.
				animationTime = (int)math.Function(animationTime);
				eventSpeed = ((double)max - fromX)/animationTime;
				while(animationEnd > (now = System.Environment.TickCount))
				{
					int t = (int)math.Function(now-start);
					int sleep = toX + (int)(t*eventSpeed);
			
					if(sleep != fromX)
					{
						m_scrollPos = sleep;
						InvalidateContent();
						// Update follows each invalidation because the loop keeps the thread until
						// the animation ends.
						Update();
					}
				}
			}
			m_scrollPos = int.MinValue;
		}

		protected internal override void OnLayoutUpdated()
		{
			// Positions are recomputed only when a layout update is pending and layout is not
			// suspended; the flags are cleared afterwards.
			if(HasFlags(ElementInternalFlags.LayoutUpdated) && !IsLayoutSuspended)
			{
				//calculate positions and sizes
				UIStateIcons icons;
				UIButton btn = ItemTemplate;
				Size size = ContentSize;
				int position = 0;
				int itemCount = Items.Count;
				for(int i = 0; i < itemCount; i++)
				{
					UIBarItem item = Items[i];
					item.m_position = position;
					// A nonzero ButtonSize fixes every item's length. Otherwise the shared item
					// template is given the item's images and text to measure its desired size,
					// and then gets its own images back.
					if(m_buttonSize > 0)
						item.m_size = m_buttonSize;
					else
					{
						if(item.m_stateImages != null)
							item.m_stateImages.TextImageRelation = m_textImageRelation;
						icons = btn.m_stateImages;
						btn.m_stateImages = item.m_stateImages;
						btn.Text = item.Text;
						item.m_size = m_orientation == Orientation.Horizontal ? btn.DesiredSize.Width : btn.DesiredSize.Height;
						btn.m_stateImages = icons;
					}
					// Running position: with lengths 40 and 60, spacing 5 and no separator, the
					// items start at 0 and 45, and a third would start at 110.
					position += item.m_size + m_separatorThickness + m_buttonSpacing;
				}
				SetFlags(ElementInternalFlags.LayoutUpdated | ElementInternalFlags.IsUpdatingLayout, false);
			}
		}
		internal override void Rearrange()
		{
			// Arrow buttons flag their bounds for recalculation, since their areas depend on the
			// content size and NavigationButtonSize.
			if(m_templates[leftNavigationButton] != null)
				m_templates[leftNavigationButton].SetFlags(ElementInternalFlags.RecalculateBounds, true);
			if(m_templates[rightNavigationButton] != null)
				m_templates[rightNavigationButton].SetFlags(ElementInternalFlags.RecalculateBounds, true);
			base.Rearrange();
			//determine visible elements
			if(m_navigationMode == NavigationMode.Default)
			{
				int orientationSize = 0;
				int totalSize = 0;
				int itemCount = Items.Count;
				if(itemCount > 0)
				{
					UIBarItem last = Items[itemCount - 1];
					// In Default mode arrows appear only when the strip overflows. For example, a
					// last item at 200 with length 60 ends at 260, which exceeds a 250-pixel
					// extent. MoveFirstItem then re-clamps the first visible item.
					totalSize = last.m_position + last.m_size;
					orientationSize = Orientation == Orientation.Horizontal ? ContentSize.Width : ContentSize.Height;
				}
				LeftNavigationButton.Visible = totalSize > orientationSize;
				RightNavigationButton.Visible = totalSize > orientationSize;
				MoveFirstItem(m_firstVisible);
			}
		}
		
		protected internal override void OnButtonAdded(UIBaseButtonBar.UIBarItemEventArgs e)
		{
			base.OnButtonAdded (e);
			
		}


		/// <summary>
		/// Occurs when the <see cref="SelectedIndex"/> property is changing.
		/// </summary>
		public event SelectedIndexChangingEventHandler SelectedIndexChanging
		{
			// Handlers are kept in a private delegate field, which OnSelectedIndexChanging invokes
			// directly.
			add{SelectedIndexChangingEventHandlers += value;}
			remove{SelectedIndexChangingEventHandlers -= value;}
		}

		/// <summary>
		/// Raises the <see cref="SelectedIndexChanging"/> event.
		/// </summary>
		/// <param name="e">An <see cref="SelectedIndexChangingEventArgs"/> that contains the event data.</param>
		protected virtual void OnSelectedIndexChanging(SelectedIndexChangingEventArgs e)
		{
			if(SelectedIndexChangingEventHandlers != null)
				SelectedIndexChangingEventHandlers(this, e);
		}

		/// <summary>
		/// Occurs when the <see cref="SelectedIndex"/> property value has changed.
		/// </summary>
		public event EventHandler SelectedIndexChanged
		{
			add{SelectedIndexChangedEventHandlers += value;}
			remove{SelectedIndexChangedEventHandlers -= value;}
		}

		/// <summary>
		/// Raises the <see cref="SelectedIndexChanged"/> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected virtual void OnSelectedIndexChanged(EventArgs e)
		{
			if(SelectedIndexChangedEventHandlers != null)
				SelectedIndexChangedEventHandlers(this, e);	
		}

		/// <summary>
		/// Static, so every instance shares it. It holds the active item's check state at
		/// mouse-down so that a cancelled press can restore it.
		/// </summary>
		internal static bool bOldCheck;

		internal override void OnItemChecked(int itemIndex, UIBaseButtonBar.CheckAction action)
		{
			UIBarItem item = Items[itemIndex];
			
			switch(action)
			{
				case UIBaseButtonBar.CheckAction.Canceled:
					item.Check = bOldCheck;
					break;
				// The item shows as checked while pressed. On release the check is cleared and the
				// selection moves without animation or invalidation, unless SelectedIndexChanging
				// cancels it.
				case UIBaseButtonBar.CheckAction.MouseDown:
					bOldCheck = m_activeItem.Check;
					item.Check = true;
					break;
				case UIBaseButtonBar.CheckAction.MouseUp:
					item.Check = false;
					if(itemIndex != m_selectedIndex)
					{
						SelectedIndexChangingEventArgs e = new SelectedIndexChangingEventArgs(itemIndex, m_selectedIndex, ChangeAction.None);
						OnSelectedIndexChanging(e);
						if(e.Cancel)
						{
							return;
						}
						m_selectedIndex = itemIndex;
						OnSelectedIndexChanged(EventArgs.Empty);
					}
					break;
			}
		}
		
		internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
		{
			Colors colors = style.DefaultColors;
			colors.DefaultControlAppearance(p, 1, true);
			// Adds a child style for the item template with centred text and theme colours for
			// disabled and pressed text; nothing more is set if the style cannot be added.
			style = style.AddElementStyle("ButtonTemplate");
			if(style != null)
			{
				UIElementAppearance ap = style.UIBaseAppearance;
				style.m_textAlignment = Alignment.Center;
				UIAppearance.SetForeColor(ref ap.Disabled, colors.DisabledText);
				UIAppearance.SetForeColor(ref ap.Pressed, colors.PressedText);
			}			
		}

		/// <summary>
		/// Gets the index of the item at the specified point.
		/// </summary>
		/// <param name="pt">The point at which to get the item's index.</param>
		/// <returns>The index of the item at the specified point.</returns>
		public override int GetItemAtPoint(Point pt) 
		{
			
			Size size = ContentSize;
			int navigationSize = m_navigationButtonSize;
			if(m_triangleSize > m_navigationButtonSize)
				navigationSize = m_triangleSize;
			// Removes the last painted origin shift and then the left arrow area; the range check
			// adds the shift back, so it tests the point in the shrunk item area.
			pt.Offset(-m_originOffset.X, -m_originOffset.Y);
			if(m_orientation == Orientation.Horizontal)
			{
				if(navigationSize > 0)
				{
					if(LeftNavigationButton.Visible)
					{
						pt.X -= navigationSize;
						size.Width -= navigationSize;
					}
					if(RightNavigationButton.Visible)
						size.Width -= navigationSize;
				}
				if(pt.X + m_originOffset.X >= 0 && pt.X + m_originOffset.X < size.Width)
				{
					// Returns the first item whose end lies past the point, so a point in the
					// spacing gap maps to the next item. With items at 0 (length 40) and 45
					// (length 60), x = 42 returns 1. Past the last item the result is -1.
					for(int i = 0; i < Items.Count; i++)
					{
						UIBarItem item = Items[i];
						if((item.m_position + item.m_size) > pt.X)
							return i;
					}
				}
			}
			else
			{
				if(navigationSize > 0)
				{
					if(LeftNavigationButton.Visible)
					{
						pt.Y -= navigationSize;
						size.Height -= navigationSize;
					}
					if(RightNavigationButton.Visible)
						size.Height -= navigationSize;
				}
				if(pt.Y + m_originOffset.Y >= 0 && pt.Y + m_originOffset.Y < size.Height)
				{
					for(int i = 0; i < Items.Count; i++)
					{
						UIBarItem item = Items[i];
						if((item.m_position + item.m_size) > pt.Y)
							return i;
					}
				}
			}
			return -1;
		}

		protected override void OnMouseDown(UIMouseEventArgs e)
		{
			Point pointInContent = e.ContentLocation;
			m_navigationButton = null;
		
			// Only presses on an enabled, visible arrow are remembered and passed to the base
			// handler; a press on the items starts nothing here, so moving the mouse becomes a
			// drag.
			if(m_templates[leftNavigationButton] != null && m_templates[leftNavigationButton].Bounds.Contains(pointInContent))
			{
				m_navigationButton = (UIButton)m_templates[leftNavigationButton];
			}
			else if(m_templates[rightNavigationButton] != null)
			{
				Rectangle rightButtonBounds = m_templates[rightNavigationButton].Bounds;
				if(rightButtonBounds.Contains(pointInContent))
					m_navigationButton = (UIButton)m_templates[rightNavigationButton];
			}
				
			if(m_navigationButton != null && !m_navigationButton.IsEnabledVisible)
				m_navigationButton = null;
				
			if(m_navigationButton != null)
				base.OnMouseDown(e);
		}

		protected internal override void OnMouseGestureStarted(UIMouseEventArgs e, GestureDirection gesture)
		{
			// Once a gesture starts, the press no longer counts as an arrow click.
			m_navigationButton = null;
			base.OnMouseGestureStarted(e, gesture);
		}

		protected internal override void OnMouseMove(UIMouseEventArgs e)
		{
			// Movement along the bar's axis since the press; this becomes the drag offset that
			// OnPaint applies.
			int dirPos = 0;
			if(m_orientation == Orientation.Horizontal)
				dirPos = e.Location.X - e.MouseDownLocation.X;
			else
				dirPos = e.Location.Y - e.MouseDownLocation.Y;

			if(m_navigationButton != null)
			{
				// Moving more than 10 DPI-scaled pixels turns an arrow press into a drag of the
				// strip; smaller moves stay with the button.
				if(Math.Abs(dirPos) > Constants.DPIScaleX(10))
					m_navigationButton = null;
				else
				{
					m_navigationButton.OnMouseMove(e);
					return;
				}
			}
			//drag navigation
			if(m_scrollPos != dirPos)
			{
				m_scrollPos = dirPos;
				Invalidate();
			}
		}

		protected internal override void OnMouseUp(UIMouseEventArgs e)
		{
			if(m_navigationButton != null)
			{
				m_navigationButton.OnMouseUp(e);
				return;
			}
			// A release after a real drag snaps to the nearest item instead of completing a click.
			if(m_scrollPos != 0 && m_scrollPos != int.MinValue)
			{
				ScrollToSelection();
				return;
			}
			base.OnMouseUp(e);
		}

		protected internal override void OnClick(UIMouseEventArgs e)
		{
			if(m_navigationButton != null && Items.Count > 0)
			{
				// In Default mode the arrows scroll the first visible item by one, and
				// MoveFirstItem clamps the result. In centred modes they move the selection by one
				// with a 300 ms animation, and Select clamps the index.
				if(m_navigationMode == NavigationMode.Default)
				{
					int iSel = m_firstVisible;
					if(m_navigationButton == m_templates[leftNavigationButton])
					{
						iSel--;
					}
					else if(m_navigationButton == m_templates[rightNavigationButton])
					{
						iSel++;
					}
					MoveFirstItem(iSel);
				}
				else
				{
					int iSel = m_selectedIndex;
					if(m_navigationButton == m_templates[leftNavigationButton])
					{
						iSel--;
					}
					else if(m_navigationButton == m_templates[rightNavigationButton])
					{
						iSel++;
					}
					Select(iSel, 300);
				}
			}
		}

		private void MoveFirstItem(int firstVisible)
		{
			// Finds the smallest first index whose remaining items still fit, walking back from
			// the last item and subtracting lengths only, without spacing. With 6 items of length
			// 60 in 250 pixels, the extent goes negative at index 1, so fit is 2. When every item
			// fits, fit ends at 0.
			int size = m_orientation == Orientation.Horizontal ? ContentSize.Width : ContentSize.Height;
			int totalCount = Items.Count - 1;
			int fit = totalCount;
			if(firstVisible < 0)
				firstVisible = 0;
			while(fit >= 0)
			{
				size -= Items[fit].m_size;
				if(size < 0)
				{
					if(fit < totalCount)
						fit++;
					break;
				}
				fit--;
			}
			if(fit < 0)
				fit = 0;
			if(firstVisible > fit)
				firstVisible = fit;
			// Arrow enabled states and the repaint are updated only when the first visible item
			// actually changes.
			if(firstVisible != m_firstVisible)
			{
				m_firstVisible = firstVisible;
				LeftNavigationButton.Enabled = firstVisible > 0;
				RightNavigationButton.Enabled = firstVisible < fit;
				InvalidateContent();
			}
		}
	}
}
