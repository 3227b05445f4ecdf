/*
 * Implements a toolbar that tracks one selected item and scrolls in one of two modes. In Default
 * mode, a sideways drag shifts m_scrollPos only when the items overflow the bar. On release,
 * FinishScroll moves m_firstVisible by whole items, and ScrollToFirstItem animates the leftover
 * offset to zero. In Panoramatic mode, the nested PanoramaGesture maps offsets to item indices
 * proportionally, so a drag moves the bar and selects the item under it. Every change of selection
 * goes through Select and OnSelect, which raises the cancellable SelectedIndexChanging and then
 * SelectedIndexChanged. Item Check changes and mouse check actions both feed this path.
 */
using System.ComponentModel;
using System.Drawing;
using System;
using Renvaren.Controls;
using Renvaren.UIElements.Controls;
using Renvaren.UIElements.Effects;
using Renvaren.UIElements.Themes;
using System.Xml.Serialization;
using Renvaren.Drawing;

namespace Renvaren.UIElements
{
	#region UIToolBar
	/// <summary>
	/// Represents windows toolbar control.
	/// </summary>
	public class UIToolBar : UIBaseButtonBar
	{
		private ToolbarScrollMode m_toolbarScrollMode;
		/// <summary>
		/// Non-null exactly while ScrollMode is Panoramatic; most methods branch on it.
		/// </summary>
		private PanoramaGesture m_panoramaGestures;

		#region consrtuctors, destructors
		/// <summary>
		/// Initializes a new instance of the <see cref="UIToolBar"/> class. Default constructor.
		/// </summary>
		public UIToolBar() 
			: this(null, null)
		{
		}
		/// <summary>
		/// Internal constructor for UI designer serialization. DO NOT USE!
		/// </summary>
		internal UIToolBar(UIStyle style, string name)
			: base(style, name)
		{			
			// These defaults match the ShouldSerialize overrides below, so the designer writes
			// only values that differ from them.
			m_separatorThickness = 0;
			m_textImageRelation = TextImageRelation.ImageAboveText;
			m_layout.HorizontalAlignment = HAlignment.Stretch;
			m_layout.VerticalAlignment = VAlignment.Bottom;
		}
		#endregion
		protected override bool ShouldSerializeTextImageRelation()
		{
			return m_textImageRelation != TextImageRelation.ImageAboveText;
		}
		protected override bool ShouldSerializeSeparatorThickness()
		{
			return m_separatorThickness !=0; 
		}
		#region Attributes
		[DefaultValue(0)]
		[XmlAttribute()]
		public int ButtonSize
		{
			get
			{
				return m_buttonSize;
			}
			set
			{
				if(m_buttonSize!=value)
				{
					m_buttonSize = value;
					Rearrange();
				}
			}
		}
		[DefaultValue(0)]
		[XmlAttribute()]
		public int ButtonSpacing
		{
			get
			{
				return m_buttonSpacing;
			}
			set
			{
				if(m_buttonSpacing!=value)
				{
					m_buttonSpacing = value;
					Rearrange();
				}
			}
		}
		/// <summary>
		/// When false, OnSelect sets m_selectedIndex back to -1 after raising its events, so no
		/// item stays drawn as selected.
		/// </summary>
		bool m_bShowSelection = true;
		/// <summary>
		/// Gets/sets whether the selected item is rendered as selected even when mouse is not over the button bar.
		/// </summary>
		[XmlAttribute()]
		[DefaultValue(true)]
		public bool ShowSelection
		{
			get
			{
				return m_bShowSelection;
			}
			set
			{
				m_bShowSelection = value;
			}
		}
		/// <summary>
		/// Gets or sets the index to the selected toolbar item. 
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectedIndex
		{
			get
			{
				return m_selectedIndex;
			}
			set
			{
				// Select clamps the value into the item range.
				if(m_selectedIndex != value)
					Select(value, 0);
			}
		}
		/// <summary>
		/// Gets or sets whether the toolbar will have panoramic scrolling or it will look like the default scrolling
		/// </summary>
		[XmlAttribute()]
		[DefaultValue(ToolbarScrollMode.Default)]
		public ToolbarScrollMode ScrollMode
		{
			get
			{
				return m_toolbarScrollMode;
			}
			set
			{
				if (m_toolbarScrollMode != value)
				{
					// Selection and first visible item are zeroed, then the old selection is
					// reapplied through Select so the offset is recomputed for the new mode.
					int oldSel = m_selectedIndex;
					m_toolbarScrollMode = value;
					m_selectedIndex = 0; // scroll pos may need to change
					m_firstVisible = 0;
					if (value == ToolbarScrollMode.Panoramatic)
					{
						m_panoramaGestures = new PanoramaGesture(this);
					}
					else
					{
						m_panoramaGestures = null;
					}
					Invalidate();
					Select(oldSel, 0);
				}
			}
		}
		#endregion
		#region helper methods
		/// <summary>
		/// Invalidates region occuppied by given button bar item.
		/// </summary>
		/// <param name="itemIndex">Index of the item to invalidate.</param>
		public void Invalidate(int itemIndex)
		{
			// Indices out of range are ignored.
			if(itemIndex>=0 && itemIndex<Items.Count)
				InvalidateContent(GetBounds(Items[itemIndex]));
		}
		#endregion

		#region UIToolBar Implementation
		protected internal override void OnLayoutUpdated()
		{
			base.OnLayoutUpdated ();
			if (m_panoramaGestures != null)
			{
				// Bar and item sizes are recomputed after every layout pass, because the panorama
				// mapping depends on them.
				m_panoramaGestures.Reset();
			}
		}
		protected override void DrawItem(UIPaintEventArgs e, int index, UIBarItem item, Rectangle rect, bool bChecked)
		{
			bool sel = index == m_selectedIndex;
			if (m_panoramaGestures == null)
			{
				if (UIElementControl.MouseGesture.IsMouseDown) // draw pressed state only when we know that mouse is still pressed, avoids stuck-down state when messages are lost
				{
					// In Default mode, while the mouse is down and no drag offset is active, the
					// pressed look follows the focused button; during a drag the selection is
					// kept.
					sel = m_scrollPos == ResetedScrollPos ? (index == m_focusedButton) : sel;
				}
			}
			base.DrawItem(e, index, item, rect, sel);
		}

		public bool Select(int index, int animationDelay)
		{
			// Clamps the index, e.g. 5 with three items becomes 2 and -3 becomes 0; with no items
			// the index ends at -1.
			if(index < 0)
				index = 0;
			if (index >= Items.Count)
				index = Items.Count - 1;
			if (m_panoramaGestures != null)
			{
				// In panoramic mode the offset moves to the item unless it already points at that
				// item.
				if (m_panoramaGestures.ScrollPosToIndex(m_scrollPos) != index)
				{
					int oldScrollPos = m_scrollPos;
					m_scrollPos = m_panoramaGestures.IndexToScrollPos(index);
					if (oldScrollPos != m_scrollPos)
						Invalidate();
				}
				return OnSelect(index, animationDelay);
			}
			// Choosing the current item again while a drag offset is active only brings the offset
			// back, and returns false.
			if(m_selectedIndex == index && m_scrollPos != ResetedScrollPos)
			{
				if (animationDelay > 0)
				{
					AnimateScroll(index, animationDelay);
				}
				else
				{
					ResetScrollPos();
					InvalidateContent();
				}
				return false;
			}
			return OnSelect(index, animationDelay);
		}
		#endregion
		#region privates
		internal override void OnItemPropertyChanged(UIBarItem item, BarItemPropertyName name)
		{
			// Checking an item selects it. Unchecking the selected item calls Select(-1), which
			// clamps to 0, so the first item becomes selected when any exist.
			if (name == BarItemPropertyName.Check)
			{
				int ix = Items.IndexOf(item);
				if (ix >= 0)
				{
					if (item.Check)
						Select(ix, 0);
					else if (ix == m_selectedIndex)
						Select(-1, 0);
				}
			}
			// The base handling runs before the ItemPropertyChanged event is raised.
			base.OnItemPropertyChanged (item, name);
			if (ItemPropertyChanged != null)
				ItemPropertyChanged(this, new BarItemPropertyChangedEventArgs(item, name));

		}
		/// <summary>
		/// Returns true only when the index differs and no handler cancels the change.
		/// </summary>
		private bool OnSelect(int index, int animationDelay)
		{
			if(m_selectedIndex != index)
			{
				SelectedIndexChangingEventArgs e = new SelectedIndexChangingEventArgs(index, m_selectedIndex, ChangeAction.None);
				OnSelectedIndexChanging(e);
				if(!e.Cancel)
				{
					bool refilled;
					int oldSel = m_selectedIndex;
					// A negative first visible index counts as 0.
					int oldFirstVisible = m_firstVisible<0 ? 0 : m_firstVisible;
					// Cleared while animating, so that no selection is drawn midway.
					m_selectedIndex = -1; // do not draw selection during animation
					if (animationDelay > 0)
					{
						AnimateScroll(index, animationDelay);
					}
					else
					{
						if (oldSel >= 0)
							Invalidate(oldSel);
					}
					ResetScrollPos();
					m_selectedIndex = index;
					int visibleNow = VisibleCount;
					// Example: first visible 2 and 4 visible items keep index 5 in view (2 ≤ 5 ≤
					// 6). Index 8 with 10 items moves first visible to 8, and because 8 + 4 ≥ 10
					// it is then pulled back to 10 − 1 − 4 = 5.
					refilled = (oldFirstVisible <= m_selectedIndex) && (m_selectedIndex <= (oldFirstVisible + visibleNow));
					if(!refilled)
					{
						m_firstVisible = m_selectedIndex;
						if((m_firstVisible + visibleNow >= m_items.Count))
							m_firstVisible = m_items.Count - 1 - visibleNow;
						if(m_firstVisible<0)
							m_firstVisible = 0;
					}
					OnSelectedIndexChanged(EventArgs.Empty);
					if(!m_bShowSelection)
						m_selectedIndex = -1;
					if(index >= 0)
						Invalidate(index);
					Update();
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Only Default mode clears the offset; in panoramic mode the offset itself encodes the
		/// selection.
		/// </summary>
		internal override void ResetScrollPos()
		{
			if (m_toolbarScrollMode == ToolbarScrollMode.Default)
			{
				m_scrollPos = ResetedScrollPos;
			}
		}
		int m_gestureOffset;
		internal override void OnItemChecked(int itemIndex, CheckAction action)
		{
			UIBarItem item = Items[itemIndex];
			// In panoramic mode the gesture handles every check action; otherwise mouse down saves
			// the selection, mouse up selects, and mouse leave restores.
			if (m_panoramaGestures != null)
			{
				m_panoramaGestures.OnItemChecked(itemIndex, action);
			}
			else if (action == CheckAction.MouseDown)
			{
				oldSelection = m_selectedIndex;
				Invalidate(item);
				if (m_selectedIndex != -1)
					Invalidate(m_selectedIndex);
			}
			else if (action == CheckAction.MouseUp)
			{
				oldSelection = -1;
				Invalidate(item);
				bool select = OnSelect(itemIndex, 0);
				if(!select && m_selectedIndex >= 0)
					Invalidate(m_selectedIndex);

			}	
			else if (action == CheckAction.MouseLeft)
			{
				// Leaving restores the saved selection, or none when ShowSelection is false, and
				// returns early so the block below is skipped.
				OnSelect(m_bShowSelection ? oldSelection : -1, 0);
				Invalidate();
				return;
			}
			// With ShowSelection off, a click selects and raises events but leaves nothing drawn
			// as selected.
			if(action == CheckAction.MouseUp && !m_bShowSelection && m_selectedIndex!=-1)
			{
				m_selectedIndex = -1;
				Invalidate(item);
			}	
		}
		#endregion
		/// <summary>
		/// -1 when no press is pending.
		/// </summary>
		int oldSelection = -1;
		#region events
		public event SelectedIndexChangingEventHandler SelectedIndexChanging;
		protected virtual void OnSelectedIndexChanging(SelectedIndexChangingEventArgs e)
		{
			if(SelectedIndexChanging != null)
				SelectedIndexChanging(this, e);
		}
		public event EventHandler SelectedIndexChanged;
		protected virtual void OnSelectedIndexChanged(EventArgs e)
		{
			if(SelectedIndexChanged != null)
				SelectedIndexChanged(this, e);
		}
		public event BarItemPropertyChangedEventHandler ItemPropertyChanged;
		#endregion

		#region Scrolling
		protected override void OnMouseDown(UIMouseEventArgs e)
		{
			// The drag offset starts over at every press.
			m_gestureOffset = 0;
			if (m_panoramaGestures != null)
			{
				m_panoramaGestures.OnMouseDown(e);
			}
			base.OnMouseDown (e);
		}
		protected internal override void OnMouseMove(UIMouseEventArgs e)
		{
			if (m_panoramaGestures != null)
			{
				m_panoramaGestures.OnMouseMove(e);
				return;
			}
			// Drag distance is taken on Y when the orientation is not Default, and on X otherwise.
			int mouseMove = (m_orientation != MenuOrientation.Default ?
				e.Location.Y - e.MouseDownLocation.Y : e.Location.X - e.MouseDownLocation.X);
			// if we are starting the move sideways, we want to check for active element, which has changed because of our scroll
			if (m_scrollPos == ResetedScrollPos) 
			{
				if (Items.Count <= 0)
					return;
				int fullWidth = m_orientation != MenuOrientation.Default ? ContentSize.Height : ContentSize.Width;
				if (Items[Items.Count - 1].Right <= fullWidth)
					return;
				if (Math.Abs(mouseMove) < Constants.DPIScaleX(10)) // reset scroll for small moves
					return;
				m_gestureOffset = -mouseMove;
			}
			mouseMove += m_gestureOffset;
			if (m_scrollPos != mouseMove)
			{
				m_scrollPos = mouseMove;
				Invalidate();
			}
		}
		protected internal override void OnMouseUp(UIMouseEventArgs e)
		{
			if (m_panoramaGestures != null)
			{
				m_panoramaGestures.OnMouseUp(e);
				base.OnMouseUp (e);
				return;
			}
			// Ending a drag finishes the scroll and skips the base handler, so the release does
			// not act as a click.
			if(m_scrollPos != ResetedScrollPos)
			{
				FinishScroll();
				return;
			}
			base.OnMouseUp (e);
		}
		/// <summary>
		/// A positive offset (items dragged forward) steps the first visible item back, taking one
		/// item's size plus spacing off each time until the offset is ≤ 0. For example, spacing 4,
		/// size 40 and offset 50 give 6, then -38.
		/// </summary>
		private void FinishScroll()
		{
			int n = Items.Count;
			if(n > 0 && m_scrollPos != ResetedScrollPos)
			{
				if(m_scrollPos > 0)
				{
					if(m_firstVisible > 0)
					{
						while(m_firstVisible > 0 && m_scrollPos>0)
							m_scrollPos -= m_buttonSpacing + Items[--m_firstVisible].m_size;
					}
				}
				else if(m_scrollPos < 0) // scrolled left
				{
					UIBarItem lastItem = Items[n - 1];
					int lastIndex = n - 1;
					int w = Orientation != MenuOrientation.Default ? ContentSize.Height : ContentSize.Width; // the width occupied by toolbar items
					int pos = lastItem.m_position + lastItem.m_size;
					// Finds the lowest index from which the remaining items still fit in the bar;
					// the first visible item is not moved past it.
					while(lastIndex > 0 && (pos - Items[lastIndex - 1].m_position) < w)
						lastIndex--;
					while(m_firstVisible < lastIndex && m_scrollPos<0)
						m_scrollPos += m_buttonSpacing + Items[m_firstVisible++].m_size;
				}
				ScrollToFirstItem();
			}
		}

		private void ScrollToFirstItem()
		{
            if(m_scrollPos != ResetedScrollPos)
            {
                // Nominal 300 ms, spent in a busy loop on Environment.TickCount that repaints at
                // each change and holds the calling thread until it ends.
                uint duration = 300;
                if(m_firstVisible<0)
                    m_firstVisible = 0;
                IEffectMath func = new PositiveCubicFunc();
                uint t;
                double dt;
                uint startTime = (uint)Environment.TickCount;
                uint endTime = startTime + duration;
                int startPos = m_scrollPos;
                int endPos = 0;
                // The eased duration is the scale used to turn eased time into distance through
                // dt.
                duration = (uint)func.Function(duration);
                dt = (endPos - startPos) / (double)(duration);
                while(endTime > (t = (uint)Environment.TickCount))
                {
                    int uniform = (int)(func.Function((int)(t - startTime)));
                    int itemIndex = startPos + (int)(uniform * dt);
                    if(itemIndex != m_scrollPos)
                    {
                        m_scrollPos = itemIndex;
                        InvalidateContent();
                        Update();
                    }
                }
                // Makes sure the offset ends at exactly 0.
                if(m_scrollPos != 0)
                {
                    m_scrollPos = 0;
                    InvalidateContent();
                }
            }
		}
		private void AnimateScroll(int newSel, int animationTime)
		{
			if (animationTime > 0)
			{
				// With no items the index clamps to -1 and the method returns before
				// ResetScrollPos.
				if (newSel < 0)
					newSel = 0;
				else if (newSel >= Items.Count)
					newSel = Items.Count - 1;
				if (newSel < 0)
					return;

				IEffectMath func = new PositiveCubicFunc();
				uint t;
				double dt;
				int startTime = Environment.TickCount;
				int endTime;
				// A reset offset counts as starting at 0.
				int startPos = m_scrollPos == ResetedScrollPos ? 0 : m_scrollPos;
				int endPos = startPos;
				endTime = (int)(startTime + animationTime);
				animationTime = (int)func.Function(animationTime);
				dt = (endPos - startPos)/(double)(animationTime);
				while(endTime > (t = (uint)Environment.TickCount))
				{
					int uniform = (int)(func.Function((int)(t - startTime)));
					int act = startPos + (int)(uniform * dt);
					if(act != startPos)
					{
						m_scrollPos = act;
						InvalidateContent();
						Update();
					}
				}
			}
			ResetScrollPos();
		}
		#endregion
		/// <summary>
		/// Maps between the scroll offset and item indices by scaling positions with overflow /
		/// itemsSize, where overflow is the amount by which the items exceed the bar.
		/// </summary>
		private class PanoramaGesture
		{
			private UIToolBar m_control;
			int m_barSize;
			int m_itemsSize;
			public PanoramaGesture(UIToolBar bar)
			{
				m_control = bar;
				Reset();
			}
			public void Reset()
			{
				int n = m_control.Items.Count;
				// The bar size and the items' total extent are both measured along the main axis.
				m_barSize = (m_control.Orientation == MenuOrientation.Default ? m_control.ContentSize.Width : m_control.ContentSize.Height);
				if (n > 0)
				{
					UIBarItem last = m_control.Items[n - 1];
					m_itemsSize = last.m_position + last.m_size;
				}
				else
				{
					m_itemsSize = 0;
				}
			}
			/// <summary>
			/// Example: itemsSize 1000, barSize 400, item at 300 with size 100. Its centre is 350,
			/// giving -(350 × 600 / 1000) = -210. The first item, or content that fits, gives 0;
			/// the last gives the full -600.
			/// </summary>
			public int IndexToScrollPos(int index)
			{
				if (index < 1 || m_itemsSize < m_barSize)
				{
					return 0;
				}
				if (index >= m_control.Items.Count - 1)
				{
					return -(m_itemsSize - m_barSize);
				}
				UIBarItem item = m_control.Items[index];
				int pos = item.m_position + item.m_size / 2;
				pos = -(int)(pos * (m_itemsSize - m_barSize) / (double)m_itemsSize);
				return pos;
			}
			public int ScrollPosToIndex(int pos)
			{
				int n = m_control.Items.Count;
				if (n <= 0)
				{
					return -1;
				}
				int overflow = m_itemsSize - m_barSize;
				if (overflow > 0)
				{
					if (pos >= overflow)
					{
						return n - 1;
					}
					// Reverses IndexToScrollPos, e.g. -210 × 1000 / -600 = 350, which falls inside
					// the item spanning 300 to 400.
					pos = (int)(pos * m_itemsSize / (double)(-overflow));
				}
				for (int i = 0; i < n; i++)
				{
					int right = m_control.Items[i].Right;
					if (pos < right)
						return i;
				}
				return n - 1;
			}
			public void OnMouseDown(UIMouseEventArgs e)
			{
				Reset();
			}
			public void OnMouseMove(UIMouseEventArgs e)
			{
				int n = m_control.Items.Count;
				int mouseMove = (m_control.Orientation != MenuOrientation.Default ?
					e.Location.Y - e.MouseDownLocation.Y : e.Location.X - e.MouseDownLocation.X);
				// Panoramic layout relies on the offset alone, so the first visible item stays 0.
				m_control.m_firstVisible = 0;
				if (n > 0 && mouseMove != 0)
				{
					int staticScrollPos = m_control.m_scrollPos;
					// The new offset is measured from the offset saved at mouse down and clamped
					// between -(itemsSize - barSize) and 0.
					int newPos = m_mouseDownScrollPos - mouseMove;
					if (newPos > 0)
					{
						newPos = 0;
					}
					else
					{
						int left = -(m_itemsSize - m_barSize);
						if (newPos < left)
							newPos = left;
					}
					if (newPos != staticScrollPos)
					{
						m_control.m_scrollPos = newPos;
						m_control.m_focusedButton = ScrollPosToIndex(newPos);
						m_control.m_activeItem = m_control.m_focusedButton >= 0 ? m_control.Items[m_control.m_focusedButton] : null;
						if (m_control.m_activeItem != null && m_control.m_activeItem.Enabled)
						{
							// Select can move m_scrollPos to the item's own offset, so the drag
							// offset is written back afterwards.
							m_control.Select(m_control.m_focusedButton, 0);
						}
						m_control.m_scrollPos = newPos;
						m_control.Invalidate();
					}
				}
			}
			public void OnMouseUp(UIMouseEventArgs e)
			{
			}
			int m_mouseDownScrollPos;
			public void OnItemChecked(int itemIndex, UIBaseButtonBar.CheckAction action)
			{
				if (action == CheckAction.MouseDown)
				{
					m_control.Select(itemIndex, 0);
					// Records the drag origin; this is the only place it is set.
					m_mouseDownScrollPos = m_control.m_scrollPos;
				}
				else if (action == CheckAction.MouseUp)
				{
					int pos = m_control.m_scrollPos;
					// On release the offset snaps to the clicked item's position.
					m_control.m_scrollPos = IndexToScrollPos(itemIndex);
					if (m_control.m_scrollPos != pos)
						m_control.Invalidate();
				}
			}
		}

		/// <summary>
		/// Sets a dark gray gradient background with light text, and gives the "ItemTemplate" style
		/// a gray pressed brush, the selected toolbar font in white, and the style's disabled text
		/// colour.
		/// </summary>
		internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
		{
			Colors colors = style.DefaultColors;
			m_textAlignment = Renvaren.Drawing.Alignment.Default;
			Color lightGray = Color.FromArgb(48, 48, 48);

			p.Brush.SetBrush(new GradientColor(lightGray, FillDirection.LeftToRight), lightGray, 1, false);

			p.SetText(style.DefaultFonts.Toolbar, Color.FromArgb(208, 208, 208));
			UIStyle template = style.AddElementStyle("ItemTemplate");
			if (template != null)
			{
				UIElementAppearance pr = template.UIBaseAppearance;
				Color darkGray = Color.FromArgb(144, 144, 144);
				template.m_textAlignment = Renvaren.Drawing.Alignment.Default;
				UIAppearance.GetBrush(ref pr.Pressed).SetBrush(new GradientColor(
					darkGray, FillDirection.LeftToRight), Color.Transparent, 0, false);
				UIAppearance.SetText(ref pr.Pressed, template.DefaultFonts.SelectedToolbar, Color.White);
			
				UIAppearance.SetForeColor(ref pr.Disabled,  colors.DisabledText);
			}
		}
	}
		#endregion
}
