/*
 * Shows a row or column of items between two arrow buttons, in one of two ways: a scrolling strip
 * whose first visible item the arrows step through (OneItem mode), or a centred layout with the
 * selected item in the middle and neighbours around it. OnLayoutUpdated gives each item a position
 * and a size along the bar, and Rearrange and MoveFirstItem fit the strip to the visible length.
 * OnPaint turns the selection or the first visible item into m_originOffset, which GetBounds and
 * GetItemAtPoint reuse afterwards. Arrow images are taken from a shared triangle cache when
 * painting and are released whenever size, colour, visibility or orientation change. Arrow clicks
 * and drags change the selection through Select, which raises a cancelable SelectedIndexChanging
 * event and may animate by driving m_scrollPos; m_scrollPos holds int.MinValue when no drag or
 * animation is active.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;
using Renvaren.UIElements.Themes;
using Renvaren.UIElements.Effects;
using Renvaren.UIElements.Internals;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Items sit at m_position offsets along the bar. The two arrow buttons are kept as templates
	/// in m_templates and occupy the start and end edges of the content area.
	/// </summary>
	internal class UINavigationBar : UIBaseButtonBar
	{
		public UINavigationBar() : this(null, null)
		{
		}

		/// <summary>
		/// Thickness of each arrow button across the bar; OnPaint and GetItemAtPoint widen it to
		/// m_triangleSize when the triangle is larger.
		/// </summary>
		private int m_navigationButtonSize = 25;
		/// <summary>
		/// Transparent means the arrows take the appearance's fore colour in CreateArrows.
		/// </summary>
		private Color m_triangleColor = Color.Transparent;
		private bool m_showTriangle = true;
		private int m_triangleSize = 15;
		private NavigationMode m_navigationMode = NavigationMode.CenteredOneItem;
		/// <summary>
		/// Cache handles for the four arrow bitmaps (normal and disabled, for each direction); 0
		/// means no handle is held, and ResetTriangleBmp releases only handles above 0.
		/// </summary>
		private short m_leftTriangelIndex, m_rightTriangelIndex, m_leftDisabledTriangelIndex, m_rightDisabledTriangelIndex;
		/// <summary>
		/// Arrow button under the current press; null when the press landed on the items or a drag
		/// has taken over.
		/// </summary>
		private UIButton m_navigationButton;

		internal UINavigationBar(UIStyle style, string name) : base(style, name)
		{
			// With no separator, items step by size plus the 5-pixel spacing in OnLayoutUpdated.
			m_separatorThickness = 0;
			m_buttonSpacing = 5;
		}

		protected override void Dispose(bool disposing)
		{
			ResetTriangleBmp();
			base.Dispose(disposing);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIButton LeftNavigationButton
		{
			get
			{
				// The button is created on first access, given a transparent background,
				// registered as a template of this bar and stored, so later reads return the same
				// instance.
				UIButton b = (UIButton)m_templates[ButtonTypes.LeftNavigationButton];
				if (b == null)
				{
					b = new UIButton();
					b.SetTransparentBackground();
					b.RegisterAsTemplate(this);
					m_templates[ButtonTypes.LeftNavigationButton] = b;
				}

				return b;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIButton RightNavigationButton
		{
			get
			{
				UIButton b = (UIButton)m_templates[ButtonTypes.RightNavigationButton];
				if (b == null)
				{
					b = new UIButton();
					b.SetTransparentBackground();
					b.RegisterAsTemplate(this);
					m_templates[ButtonTypes.RightNavigationButton] = b;
				}

				return b;
			}
		}

		public int NavigationButtonSize
		{
			get
			{
				return m_navigationButtonSize;
			}
			set
			{
				if (m_navigationButtonSize != value)
				{
					m_navigationButtonSize = value;
					// Item positions and the arrow areas depend on this size, so the layout is
					// rebuilt.
					Rearrange();
				}
			}
		}

		public Color TriangleColor
		{
			get
			{
				return m_triangleColor;
			}
			set
			{
				// An empty colour is stored as Transparent, which CreateArrows reads as "use the
				// fore colour".
				if (value.IsEmpty) value = Color.Transparent;
				if (value != m_triangleColor)
				{
					m_triangleColor = value;
					// The cached triangles carry the old colour; releasing them makes the next
					// paint build new ones.
					ResetTriangleBmp();
					if (Parent != null) Parent.Invalidate();
				}
			}
		}

		public bool ShowTriangle
		{
			get
			{
				return m_showTriangle;
			}
			set
			{
				if (value != m_showTriangle)
				{
					m_showTriangle = value;
					ResetTriangleBmp();
					InvalidateContent();
				}
			}
		}

		public int TriangleSize
		{
			get
			{
				return m_triangleSize;
			}
			set
			{
				if (m_triangleSize != value)
				{
					m_triangleSize = value;
					ResetTriangleBmp();
					Rearrange();
				}
			}
		}

		public NavigationMode NavigationMode
		{
			get 
			{
				return m_navigationMode;
			}
			set
			{
				if (m_navigationMode != value)
				{
					m_navigationMode = value;
					// In the centred modes both arrows are always shown; in OneItem mode Rearrange
					// shows them only when the items overflow the visible length.
					if (value != NavigationMode.OneItem)
					{
						LeftNavigationButton.Visible = true;
						RightNavigationButton.Visible = true;
					}
					Rearrange();
				}
			}
		}

		public int ButtonSize
		{
			get
			{
				return m_buttonSize;
			}
			set
			{
				if (m_buttonSize != value)
				{
					m_buttonSize = value;
					Rearrange();
				}
			}
		}

		public int ButtonSpacing
		{
			get
			{
				return m_buttonSpacing;
			}
			set
			{
				if (m_buttonSpacing != value)
				{
					m_buttonSpacing = value;
					Rearrange();
				}
			}
		}

		[XmlIgnore]
		public int SelectedIndex
		{
			get
			{
				return m_selectedIndex;
			}
			set
			{
				if (m_selectedIndex != value)					
				{
					// Goes through Select with no animation, so the changing event can still
					// cancel the change.
					Select(value, 0);
				}
			}
		}		

		/// <summary>
		/// In OneItem mode bounds are measured from the first visible item, with m_firstVisible
		/// clamped into range first. In the other modes they use m_originOffset as OnPaint last
		/// computed it, so the result follows the most recent paint. With no items the result is
		/// empty.
		/// </summary>
		protected override Rectangle GetBounds(UIBarItem item)
		{
			Size size = ContentSize;
			int count = Items.Count;
			if (count <= 0) 
				return Rectangle.Empty;

			if (m_navigationMode == NavigationMode.OneItem)
			{
				if (m_firstVisible < 0) m_firstVisible = 0;
				if (m_firstVisible >= count) m_firstVisible = count - 1;
				UIBarItem firstItem = Items[m_firstVisible];
                if (m_orientation == UIOrientation.Horizontal)
				{
                    return new Rectangle(item.m_position - firstItem.m_position, 0, item.m_size, size.Height);
				}
				else
				{                    
                    return new Rectangle(0, item.m_position - firstItem.m_position, size.Width, item.m_size);
				}
			}
			else
			{
                if (m_orientation == UIOrientation.Horizontal)
				{
                    return new Rectangle(m_originOffset.X + item.m_position, m_originOffset.Y, item.m_size, size.Height);
				}
				else
				{
                    return new Rectangle(m_originOffset.X, m_originOffset.Y + item.m_position, size.Width, item.m_size);
				}
			}			
		}
		
		internal override void OnItemPropertyChanged(UIBarItem item, BarItemPropertyName name)
		{
			// Checking an item from outside, for example in code, makes it the selected item.
			if (name == BarItemPropertyName.Check)
			{
				int index = Items.IndexOf(item);
				if (index >= 0)
				{
					Select(index, 0);
				}
			}

			base.OnItemPropertyChanged(item, name);
		}

		/// <summary>
		/// Clamps index into the item range; with no items it ends up as -1. When the index is
		/// already selected and a drag or animation offset is active, the offset is animated or
		/// reset back to zero. Otherwise a different index raises the cancelable changing event,
		/// then animates if asked, commits and repaints. Returns true only when the selection
		/// actually changed.
		/// </summary>
		public bool Select(int index, int animationDelay)
		{
			if (index < 0) index = 0;
			if (index >= Items.Count) index = Items.Count - 1;

			if (m_selectedIndex == index && m_scrollPos != int.MinValue)
			{
				if (animationDelay > 0)
				{
					AnimateScroll(index, animationDelay);
				}
				else
				{
					m_scrollPos = int.MinValue;
					InvalidateContent();
				}
			}
			else
			{
				if (m_selectedIndex != index)
				{
					// Built with both the new and the old index, so handlers can see the direction
					// of the change.
					SelectedIndexChangingEventArgs args = new SelectedIndexChangingEventArgs(index, m_selectedIndex, ChangeAction.None);
					OnSelectedIndexChanging(args);
					if (!args.Cancel)
					{
						// AnimateScroll runs before m_selectedIndex is updated, so the movement is
						// computed against the old centred item and the offset slides the new item
						// into the centre.
						if (animationDelay > 0)
						{
							AnimateScroll(index, animationDelay);
						}
						m_scrollPos = int.MinValue;
						m_selectedIndex = index;
						OnSelectedIndexChanged(EventArgs.Empty);
						Invalidate();
						return true;
					}
				} 
			}
			return false;
		}

		/// <summary>
		/// Detaches each cached arrow image from its button brush before releasing the cache
		/// handle, so no brush keeps a released bitmap. OnPaint rebuilds the arrows only while
		/// m_leftTriangelIndex is 0.
		/// </summary>
		private void ResetTriangleBmp()
		{
			if (m_leftTriangelIndex > 0)
			{
				LeftNavigationButton.NormalBackground.Image = null;
				RoundCornerCache.DelRef(ref m_leftTriangelIndex);
			}
			if (m_rightTriangelIndex > 0)
			{
				RightNavigationButton.NormalBackground.Image = null;
				RoundCornerCache.DelRef(ref m_rightTriangelIndex);
			}
			if (m_leftDisabledTriangelIndex > 0)
			{
				LeftNavigationButton.DisabledBackground.Image = null;
				RoundCornerCache.DelRef(ref m_leftDisabledTriangelIndex);
			}
			if (m_rightDisabledTriangelIndex > 0)
			{
				RightNavigationButton.DisabledBackground.Image = null;
				RoundCornerCache.DelRef(ref m_rightDisabledTriangelIndex);
			}
		}

		/// <summary>
		/// Keeps one cache handle current. With no handle it adds one; if the held entry no longer
		/// matches this size, colour and direction, it releases that entry and adds a new one.
		/// Returns the cached bitmap, or null when no handle could be obtained.
		/// </summary>
		private Bitmap TriangleImage(CacheItemType type, Color triangelColor, ref short triangelIndex)
		{
			if (triangelIndex == 0)
			{
				triangelIndex = RoundCornerCache.TriangleAddRef(m_triangleSize, triangelColor, type);
			}
			else if (!RoundCornerCache.IsValidTriangle(triangelIndex, m_triangleSize, triangelColor, type))
			{
				RoundCornerCache.DelRef(ref triangelIndex);
				triangelIndex = RoundCornerCache.TriangleAddRef(m_triangleSize, triangelColor, type);
			}
			if (triangelIndex > 0)
			{
				return ((BitmapItem)RoundCornerCache.Get(triangelIndex)).TriangleBmp;
			}
			return null;
		}

		protected override void OnOrientationChanged()
		{
			// Arrow directions depend on orientation (left/right or up/down), so the cached images
			// must be rebuilt.
			ResetTriangleBmp();
		}

		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			// Both sizes scale by the width factor whatever the orientation, and the cast
			// truncates: 25 at factor 1.5 gives 37.
			m_navigationButtonSize = (int)(m_navigationButtonSize * factor.Width);
			m_triangleSize = (int)(m_triangleSize * factor.Width);
			base.ScaleElement(factor, specified);
		}

		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			Rectangle cliprect = e.Clip.Rectangle;
			// The arrow area is the larger of button size and triangle size; it is 0 when the
			// arrows are hidden, and then neither arrow is drawn and the items get the full rect.
			int navigationButtonSize = m_navigationButtonSize < m_triangleSize ? m_triangleSize : m_navigationButtonSize;
			int count = Items.Count;

			if (!LeftNavigationButton.Visible)
			{
				navigationButtonSize = 0;
			}

			cliprect.Intersect(rect);
			if (navigationButtonSize > 0)
			{	
				if (m_showTriangle && m_leftTriangelIndex == 0 && m_triangleSize > 0)
				{
					CreateArrows();
				}

				UIButton tb = LeftNavigationButton;
				Rectangle r = tb.Bounds;
				r.Offset(rect.X, rect.Y);
				if (cliprect.IntersectsWith(r))
				{
					// In the centred modes the arrows' enabled state is recomputed on each paint
					// from the selection so it stays in step with keyboard or code changes.
					if (m_navigationMode != NavigationMode.OneItem)
						tb.Enabled = m_selectedIndex > 0;
					tb.DrawElement(e, r.Location);
				}

				tb = RightNavigationButton;
				r = tb.Bounds;
				r.Offset(rect.X, rect.Y);
				if (cliprect.IntersectsWith(r))
				{
					if (m_navigationMode != NavigationMode.OneItem)
						tb.Enabled = m_selectedIndex < Items.Count - 1;
					tb.DrawElement(e, r.Location);
				}

				// Items are then painted in the space left between the two arrows: a rect 300 wide
				// with arrows 25 wide leaves x + 25 with width 250.
				if (Orientation == UIOrientation.Horizontal)
				{
					rect.X += navigationButtonSize;
					rect.Width -= 2 * navigationButtonSize;
				}
				else
				{
					rect.Y += navigationButtonSize;
					rect.Height -= 2 * navigationButtonSize;
				}
				cliprect.Intersect(rect);
			}

			// Reset on every paint; GetBounds and GetItemAtPoint read the value left here.
			m_originOffset = Point.Empty;  
			if (count > 0)
			{
				UIClip parentClip = e.Clip;
				UIClip mycliprect = new UIClip(e, cliprect);
				Point pt = rect.Location;
				Size size = rect.Size;
				// int.MinValue marks "no drag or animation", which paints the same as an offset of
				// 0.
				int scrollpos = m_scrollPos == int.MinValue ? 0 : m_scrollPos;
				e.SetClip(mycliprect);

				if (m_selectedIndex < 0) m_selectedIndex = 0;
				if (m_navigationMode != NavigationMode.OneItem)
				{
					Rectangle r;
					NavigationMode navigationMode = m_navigationMode;
					UIBarItem item = Items[m_selectedIndex];
					if (Orientation == UIOrientation.Horizontal)
					{
						// Centres the selected item and then adds any drag or animation offset.
						// For example, width 200, item size 40 and item position 90 give 80 - 90 =
						// -10, so the item is drawn at x + 80.
						m_originOffset.X = scrollpos + (size.Width - item.m_size) / 2 - item.m_position;
					}
					else
					{
						m_originOffset.Y = scrollpos + (size.Height - item.m_size) / 2 - item.m_position;
					}
					if (scrollpos != 0) 
					{
						// While a drag or animation moves the items, neighbours are drawn as well
						// so the strip does not show gaps.
						navigationMode = NavigationMode.CenteredItems;
					}
					pt.Offset(m_originOffset.X, m_originOffset.Y);

                    if (m_orientation == UIOrientation.Horizontal)
					{
						r = new Rectangle(pt.X + item.m_position, pt.Y, item.m_size, size.Height);
					}
					else
					{
						r = new Rectangle(pt.X, pt.Y + item.m_position, size.Width, item.m_size);
					}

					if (cliprect.IntersectsWith(r))
					{
						DrawItem(e, m_selectedIndex, item, r, true);
					}

					if (navigationMode != NavigationMode.CenteredOneItem)
					{
						int start, stop;
						// start and stop are exclusive bounds, so this draws only the items
						// directly before and after the selection, three items in all.
						if (navigationMode == NavigationMode.CenteredThreeItems)
						{
							start = m_selectedIndex - 2;
							stop = m_selectedIndex + 2;
						}
						else
						{
							start = m_selectedIndex - count;
							stop = m_selectedIndex + count;
						}
						// Clamped to -1 and count so the loops below stop at the first and last
						// items.
						if (start < 0) start = -1;
						if (stop > count) stop = count;
						for (int i = m_selectedIndex - 1; i > start; i--)
						{
							item = Items[i];
                            if (m_orientation == UIOrientation.Horizontal)
							{
								r = new Rectangle(pt.X + item.m_position, pt.Y, item.m_size, size.Height);
							}
							else
							{
								r = new Rectangle(pt.X, pt.Y + item.m_position, size.Width, item.m_size);
							}
							if (!cliprect.IntersectsWith(r))
							{
								// Each loop stops at the first item outside the clip, because
								// items farther along only lie farther away.
								break;
							}
							DrawItem(e, i, item, r, false);
						}
						for (int i = m_selectedIndex + 1; i < stop; i++)
						{
							item = Items[i];
                            if (m_orientation == UIOrientation.Horizontal)
							{
								r = new Rectangle(pt.X + item.m_position, pt.Y, item.m_size, size.Height);
							}
							else
							{
								r = new Rectangle(pt.X, pt.Y + item.m_position, size.Width, item.m_size);
							}
							if (!cliprect.IntersectsWith(r))
							{
								break;
							}
							DrawItem(e, i, item, r, false);
						}
					}
				}
				else
				{					
                    if (m_orientation == UIOrientation.Horizontal)
					{
						// Scrolls so that the first visible item starts at the left or top edge; a
						// drag offset moves only the drawing point and not m_originOffset, so hit
						// testing ignores it.
						m_originOffset.X = -Items[m_firstVisible].m_position;
						if (scrollpos != 0) 
						{
							pt.X += scrollpos;
						}
					}
					else
					{
						m_originOffset.Y = -Items[m_firstVisible].m_position;
						if (scrollpos != 0) 
						{
							pt.Y += scrollpos;
						}
					}
					if (m_firstVisible < 0) m_firstVisible = 0;
					pt.Offset(m_originOffset.X, m_originOffset.Y);
					
					for (int i = m_firstVisible; i < count; i++)
					{
						UIBarItem item = Items[i];
						Rectangle r;
                        if (m_orientation == UIOrientation.Horizontal)
						{
							r = new Rectangle(pt.X + item.m_position, pt.Y, item.m_size, size.Height);
						}
						else
						{
							r = new Rectangle(pt.X, pt.Y + item.m_position, size.Width, item.m_size);
						}
						if (!cliprect.IntersectsWith(r))
						{
							break;
						}
						DrawItem(e, i, item, r, i == m_selectedIndex);
					}
				}
				e.SetClip(parentClip);
				// The temporary clip region is disposed only after the parent clip has been
				// restored.
				mycliprect.Region.Dispose();
			}
		}

		/// <summary>
		/// Builds all four arrow images only when none are held, judged by the left normal handle.
		/// Disabled arrows are always gray.
		/// </summary>
		private void CreateArrows()
		{
			if (m_showTriangle && m_triangleSize > 0 && m_leftTriangelIndex == 0)
			{
				Color normalColor = m_triangleColor != Color.Transparent ? m_triangleColor : ActualDrawObjects.ForeColor;
				Color disabledColor = Color.Gray;
				Image triangle = null, disabledTriangle = null, rightTriangle = null, rightDisabledTriangle = null;

				if (Orientation == UIOrientation.Horizontal)
				{
					triangle = TriangleImage(CacheItemType.TriangleLeft, normalColor, ref m_leftTriangelIndex);
					disabledTriangle = TriangleImage(CacheItemType.TriangleLeft, disabledColor, ref m_leftDisabledTriangelIndex);
					rightTriangle = TriangleImage(CacheItemType.TriangleRight, normalColor, ref m_rightTriangelIndex);
					rightDisabledTriangle = TriangleImage(CacheItemType.TriangleRight, disabledColor, ref m_rightDisabledTriangelIndex);
				}
				else
				{
					triangle = TriangleImage(CacheItemType.TriangleUp, normalColor, ref m_leftTriangelIndex);
					disabledTriangle = TriangleImage(CacheItemType.TriangleUp, disabledColor, ref m_leftDisabledTriangelIndex);
					rightTriangle = TriangleImage(CacheItemType.TriangleDown, normalColor, ref m_rightTriangelIndex);
					rightDisabledTriangle = TriangleImage(CacheItemType.TriangleDown, disabledColor, ref m_rightDisabledTriangelIndex);
				}

				UIBrush b = LeftNavigationButton.NormalBackground;
				b.Image = triangle;
				b.ImageLayout = ImageLayout.Center;
				// The bitmaps belong to the cache and are released through ResetTriangleBmp, so
				// each brush marks its image as shared.
				b.SharedImage = true;

				b = LeftNavigationButton.DisabledBackground;
				b.Image = disabledTriangle;
				b.ImageLayout = ImageLayout.Center;
				b.SharedImage = true;

				b = RightNavigationButton.NormalBackground;
				b.Image = rightTriangle;
				b.ImageLayout = ImageLayout.Center;
				b.SharedImage = true;

				b = RightNavigationButton.DisabledBackground;
				b.Image = rightDisabledTriangle;
				b.ImageLayout = ImageLayout.Center;
				b.SharedImage = true;
			}
		}

		/// <summary>
		/// The arrow areas use m_navigationButtonSize alone, not its maximum with the triangle size
		/// as OnPaint does. Any other element gets an empty rectangle.
		/// </summary>
		protected internal override Rectangle GetElementArea(UIElement element)
		{
			Size size = ContentSize;
			if (element == LeftNavigationButton)
			{
                if (m_orientation == UIOrientation.Horizontal)
				{
					return new Rectangle(0, 0,
						m_navigationButtonSize,
						size.Height); 
				}
				else
				{
					return new Rectangle(0, 0,
						size.Width,
						m_navigationButtonSize); 
				}
			}
			else if (element == RightNavigationButton)
			{
                if (m_orientation == UIOrientation.Horizontal)
				{
					return new Rectangle(size.Width - m_navigationButtonSize, 0,
						m_navigationButtonSize,
						size.Height); 
				}
				else
				{
					return new Rectangle(0, size.Height - m_navigationButtonSize,
						size.Width,
						m_navigationButtonSize); 
				}
			}
			return Rectangle.Empty;
		}

		/// <summary>
		/// Converts a finished drag into a new selection, counting an item as passed as soon as the
		/// drag reaches into it. With spacing 5, 40-pixel items and a drag of -60, the first step
		/// gives -15 and the second gives 30, so the selection moves two items later. Select then
		/// animates to the new item, or back to zero offset when the index is unchanged.
		/// </summary>
		private void ScrollToSelection()
		{
			int newSel = m_selectedIndex;
			int scrollPos = m_scrollPos == int.MinValue ? 0 : m_scrollPos;
			if (scrollPos < 0)
			{
				int count = Items.Count;
				while (newSel < count - 1 && scrollPos < 0)
				{
					int size = Items[newSel++].m_size;
					scrollPos += m_buttonSpacing + size;
				}
			}
			else if (scrollPos > 0)
			{
				while (newSel > 0 && scrollPos > 0)
				{
					int size = Items[newSel--].m_size;
					scrollPos -= m_buttonSpacing + size;
				}
			}
			Select(newSel, 300);
		}

		/// <summary>
		/// Blocks the calling thread, busy-waiting on TickCount until the time is up and forcing a
		/// repaint with Update whenever the offset changes. The offset moves from its current value
		/// toward the target along the cubic function, scaled so that f(animationTime) reaches the
		/// target. At the end the offset returns to int.MinValue, except with no items, which
		/// returns early.
		/// </summary>
		private void AnimateScroll(int newSel, int animationTime)
		{
			if (animationTime > 0)
			{
				if (newSel < 0) newSel = 0;
				else if (newSel >= Items.Count) newSel = Items.Count - 1;

				if (newSel >= 0)
				{
					IEffectMath func = new PositiveCubicFunc();
					double speedRatio;
					int start = Environment.TickCount;
					int end;
					int current = start;
					int pos = m_scrollPos == int.MinValue ? 0 : m_scrollPos;
					int inc;
					int seconds = pos;
					if (m_navigationMode != NavigationMode.OneItem)
					{
						// Target offset is the distance between the old and new items: moving from
						// position 100 to 0 scrolls by +100, carrying item 0 to where the selected
						// item is centred. In OneItem mode the target equals the current offset,
						// so nothing moves during the delay.
						seconds = Items[m_selectedIndex].m_position - Items[newSel].m_position;
					}
					end = start + animationTime;
					inc = pos;
					animationTime = (int)func.Function((int)animationTime);
					speedRatio = (seconds - pos) / (double)animationTime;
					
					while (end > (current = Environment.TickCount))
					{
						int time = (int)func.Function(current - start);
						int newPos = inc + (int)(time * speedRatio);
						if (newPos != pos)
						{
							m_scrollPos = newPos;
							InvalidateContent();
							Update();
						}
					}
				}
				else
				{
					return;
				}
			}
			m_scrollPos = int.MinValue;
		}

		protected internal override void OnLayoutUpdated()
		{
			// Runs only once per layout request and not while layout is suspended.
			if (HasFlags(ElementInternalFlags.LayoutUpdated) && !IsLayoutSuspended)
			{
				UIStateIcons icons;
				UIButton template = ItemTemplate;
				int pos = 0;
				int count = Items.Count;


				for (int i = 0; i < count; i++)
				{
					UIBarItem item = Items[i];
					item.m_position = pos;
					if (m_buttonSize > 0)
					{
						// A positive ButtonSize gives every item the same length; otherwise each
						// item is measured.
						item.m_size = m_buttonSize;
					}
					else
					{
						// This is not beautiful, but it's fast
						if (item.m_stateImages != null)
						{
							item.m_stateImages.TextImageRelation = m_textImageRelation;
						}
						// Measures by lending the item's icons and text to the shared template and
						// reading its DesiredSize. Only the icons are put back afterwards; the
						// template keeps the last item's text.
						icons = template.m_stateImages;
						template.m_stateImages = item.m_stateImages;
						template.Text = item.Text;
						item.m_size = m_orientation == UIOrientation.Horizontal ? template.DesiredSize.Width : template.DesiredSize.Height;
						template.m_stateImages = icons;
					}				
					// Positions accumulate: sizes 40 and 60 with spacing 5 put the items at 0 and
					// 45, and the next item at 110.
					pos += item.m_size + m_separatorThickness + m_buttonSpacing;
				}

				ResetFlags(ElementInternalFlags.LayoutUpdated | ElementInternalFlags.IsUpdatingLayout);
			}
		}

		internal override void Rearrange()
		{
			// Only templates that already exist are flagged, so this step does not create the
			// arrow buttons.
			if (m_templates[ButtonTypes.LeftNavigationButton] != null)
				m_templates[ButtonTypes.LeftNavigationButton].SetFlags(ElementInternalFlags.RecalculateBounds);
			if (m_templates[ButtonTypes.RightNavigationButton] != null)
				m_templates[ButtonTypes.RightNavigationButton].SetFlags(ElementInternalFlags.RecalculateBounds);

			base.Rearrange();
			if (m_navigationMode == NavigationMode.OneItem)
			{
				int contentVisualSize = 0;
				int contentItemSize = 0;
				int count = Items.Count;
                if (count > 0)
				{
					UIBarItem item = Items[count - 1];
					// End of the last item: at position 300 with size 40 that is 340, which
					// exceeds a width of 300, so the arrows appear.
					contentItemSize = item.m_position + item.m_size;
					contentVisualSize = (Orientation == UIOrientation.Horizontal) ? ContentSize.Width : ContentSize.Height;
				}

				LeftNavigationButton.Visible = contentItemSize > contentVisualSize;
				RightNavigationButton.Visible = contentItemSize > contentVisualSize;
				// Re-clamps the first visible item, since the content size or the items may have
				// changed.
				MoveFirstItem(m_firstVisible);
			}
		}							

		protected internal override void OnButtonAdded(UIBaseButtonBar.UIBarItemEventArgs e)
		{
			base.OnButtonAdded (e);
		}

		public event SelectedIndexChangingEventHandler SelectedIndexChanging;

		protected virtual void OnSelectedIndexChanging(SelectedIndexChangingEventArgs e)
		{
			if (SelectedIndexChanging != null) SelectedIndexChanging(this, e);
		}

		public event EventHandler SelectedIndexChanged;

		protected virtual void OnSelectedIndexChanged(EventArgs e)
		{
			if (SelectedIndexChanged != null) SelectedIndexChanged(this, e);
		}

		/// <summary>
		/// Static, so one saved check state is shared by every navigation bar instance.
		/// </summary>
		internal static bool bOldCheck;
        internal override void OnItemChecked(int itemIndex, CheckAction action)
        {
			UIBarItem item = Items[itemIndex];
			switch(action)
			{
				case CheckAction.Canceled:
                    item.Check = bOldCheck;
					break;
				case CheckAction.MouseDown:
					// Saves the active item's check state so that a cancelled press can restore
					// it.
					bOldCheck = m_activeItem.Check;					
					item.Check = true;
					break;
				case CheckAction.MouseUp:
					// Raises the same cancelable changing event as Select, but sets the index
					// directly, with no animation, scroll reset or explicit Invalidate.
					item.Check = false;
					if (itemIndex != m_selectedIndex) 
					{
						SelectedIndexChangingEventArgs args = new SelectedIndexChangingEventArgs(itemIndex, m_selectedIndex, ChangeAction.None);
						OnSelectedIndexChanging(args);
						if (!args.Cancel)
						{
							m_selectedIndex = itemIndex;
							OnSelectedIndexChanged(EventArgs.Empty);
						}
					}
					break;
			}
        }

        /// <summary>
        /// Hit test in content coordinates. It removes the origin offset and the leading arrow,
        /// checks that the point falls inside the item area, then returns the first item whose end
        /// lies past the point. Gaps count toward the next item: with 40-pixel items and spacing 5,
        /// a point at 42 returns item 1. Returns -1 outside the item area or past the last item.
        /// </summary>
        public override int GetItemAtPoint(Point pt)
        {
			Size content = ContentSize;			
			int arrowSize = m_navigationButtonSize < m_triangleSize ? m_triangleSize : m_navigationButtonSize;
			pt.Offset(-m_originOffset.X, -m_originOffset.Y);
            if (m_orientation == UIOrientation.Horizontal)
			{
				if (arrowSize > 0)
				{
					if (LeftNavigationButton.Visible)
					{
						pt.X -= arrowSize;
						content.Width -= arrowSize;
					}
					if (RightNavigationButton.Visible)
					{
						content.Width -= arrowSize;
					}
				}

				if (pt.X + m_originOffset.X >= 0 && pt.X + m_originOffset.X < content.Width)
				{
					for (int i = 0; i < Items.Count; i++)
					{
						UIBarItem item = Items[i];
						if (item.m_position + item.m_size > pt.X)
						{
							return i;
						}
					}
				}
			}
			else
			{
				if (arrowSize > 0)
				{
					if (LeftNavigationButton.Visible)
					{
						pt.Y -= arrowSize;
						content.Height -= arrowSize;
					}
					if (RightNavigationButton.Visible)
					{
						content.Height -= arrowSize;
					}
				}

				if (pt.Y + m_originOffset.Y >= 0 && pt.Y + m_originOffset.Y < content.Height)
				{
					for (int i = 0; i < Items.Count; i++)
					{
						UIBarItem item = Items[i];
						if (item.m_position + item.m_size > pt.Y)
						{
							return i;
						}
					}
				}
			}

            return -1;
        }

        protected override void OnMouseDown(UIMouseEventArgs e)
        {
            // Only a press on a visible, enabled arrow reaches the base handler; a press elsewhere
            // is left for OnMouseMove to treat as a drag.
            Point pt = e.ContentLocation;
			m_navigationButton = null;
			bool onLeft = false;
			if (m_templates[ButtonTypes.LeftNavigationButton] != null)
			{
				Rectangle r = m_templates[ButtonTypes.LeftNavigationButton].Bounds;
				if (r.Contains(pt))
				{
                    m_navigationButton = (UIButton)m_templates[ButtonTypes.LeftNavigationButton];
					onLeft = true;
				}
			}
			if (!onLeft && m_templates[ButtonTypes.RightNavigationButton] != null)
			{
				if (m_templates[ButtonTypes.RightNavigationButton].Bounds.Contains(pt))
				{
					m_navigationButton = (UIButton)m_templates[ButtonTypes.RightNavigationButton];
				}
			}	
			if (m_navigationButton != null && !m_navigationButton.IsEnabledVisible)
			{
				m_navigationButton = null;
			}
			if (m_navigationButton != null)
			{
				base.OnMouseDown(e);
			}
        }

		protected internal override void OnMouseMove(UIMouseEventArgs e)
		{
			int dx = 0;
			if (m_orientation == UIOrientation.Horizontal)
			{
				dx = e.Location.X - e.MouseDownLocation.X;
			}
			else
			{
				dx = e.Location.Y - e.MouseDownLocation.Y;
			}

			if (m_navigationButton != null)
			{
				// Moving more than 10 scaled pixels along the bar turns an arrow press into a drag
				// of the items.
				if (Math.Abs(dx) > Constants.DPIScaleX(10))
				{
					m_navigationButton = null;
				}
				else
				{
					m_navigationButton.OnMouseMove(e);
					return;
				}
			}

			if (m_scrollPos != dx)
			{
				// The drag offset is the raw pointer displacement along the bar; OnPaint adds it
				// to the item origin.
				m_scrollPos = dx;
				Invalidate();
			}
		}

		protected internal override void OnMouseUp(UIMouseEventArgs e)
		{
			if (m_navigationButton != null) 
			{
				m_navigationButton.OnMouseUp(e);
				return;
			}

			// A non-zero offset means a drag happened, so the release settles on the nearest
			// selection instead of acting as a click.
			if (m_scrollPos != 0 && m_scrollPos != int.MinValue) 
			{
				ScrollToSelection();
				return;
			}
			
			base.OnMouseUp(e);
		}

		protected internal override void OnClick(UIMouseEventArgs e)
		{
			if (m_navigationButton != null && Items.Count > 0)
			{
				// In OneItem mode an arrow moves the first visible item by one, clamped by
				// MoveFirstItem; in the centred modes it moves the selection by one with a 300 ms
				// animation, clamped by Select.
				if (m_navigationMode == NavigationMode.OneItem)
				{
					int newPos =  m_firstVisible;
					if (m_navigationButton == m_templates[ButtonTypes.LeftNavigationButton])
                    {
                        newPos--;
                    }
                    else if (m_navigationButton == m_templates[ButtonTypes.RightNavigationButton])
                    {
                        newPos++;
                    }
                    MoveFirstItem(newPos);
				}
				else
				{
					int newPos =  m_selectedIndex;
					if (m_navigationButton == m_templates[ButtonTypes.LeftNavigationButton])
                    {
                        newPos--;
                    }
                    else if (m_navigationButton == m_templates[ButtonTypes.RightNavigationButton])
                    {
                        newPos++;
                    }
					Select(newPos, 300);
				}
			}
		}

		/// <summary>
		/// Clamps the first visible item so that the strip never scrolls past the point where the
		/// last item reaches the end. Walking back from the end and subtracting sizes (spacing is
		/// not counted) until they exceed the visible length, then stepping forward one, gives the
		/// limit. Width 100 with five 40-pixel items gives 3. Arrow enabling and repainting happen
		/// only when the value changes.
		/// </summary>
		private void MoveFirstItem(int firstVisible)
		{
			int visibleSize = (m_orientation == UIOrientation.Horizontal) ? ContentSize.Width : ContentSize.Height;
			int lastItem = Items.Count - 1;
			while (lastItem >= 0)
			{
				visibleSize -= Items[lastItem].m_size;
				if (visibleSize < 0)
				{
					if (lastItem < Items.Count - 1) lastItem++;
					break;
				}
				lastItem--;
			}
			// When all items fit, the walk ends at -1, which becomes 0.
			if (lastItem < 0) lastItem = 0;

			if (firstVisible < 0) firstVisible = 0;
			if (firstVisible > lastItem) firstVisible = lastItem;
			if (firstVisible != m_firstVisible)
			{
				m_firstVisible = firstVisible;
				LeftNavigationButton.Enabled = firstVisible > 0;
				RightNavigationButton.Enabled = firstVisible < lastItem;
				InvalidateContent();
			}
		}
		
		internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
		{
			Colors colors = style.DefaultColors;

			colors.DefaultControlAppearance(p, UIControlAppearanceStyle.FocusRect, true);

			// The "ButtonTemplate" sub-style, when it can be added, centres item text and sets the
			// disabled and pressed text colours.
			if ((style = style.AddElementStyle("ButtonTemplate")) != null)
			{
				UIElementAppearance pelem = style.UIBaseAppearance;
				style.m_textAlignment = Renvaren.Drawing.Alignment.Center;
				UIAppearance.SetForeColor(ref pelem.Disabled, colors.DisabledText);
				UIAppearance.SetForeColor(ref pelem.Pressed, colors.PressedText);
			}
		}
	}
}
