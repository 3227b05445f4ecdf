using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml.Serialization;
using Renvaren.Data.DataBinding;
using Renvaren.Xml;
using Renvaren.Drawing;
using Renvaren.UIElements.Controls;
using Renvaren.UIElements.Internals;
using Renvaren.UIElements.Themes;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Base class of the visual elements hosted in a UIElementControl.
	/// </summary>
	public class UIElement: UIRectangle
	{
		/// <summary>
		/// Name of the data context binding source.
		/// </summary>
		public static readonly string DataContextSource			= "(DataContext)";

		private int _TabIndex				= -1;
		#region collection classes implementation
		/// <summary>
		/// Collection member for UIPanel._Children
		/// </summary>
		public class UIElementCollection : UIBaseElementCollection
		{
			private int m_maxTabIndex		= -1;

			/// <summary>
			/// Creates a collection with assigned owner
			/// </summary>
			/// <param name="owner">Owner of the collection</param>
			public UIElementCollection(UIPanel owner) : base(owner)
			{

			}

			/// <summary>
			/// Gets owner of the collection.
			/// </summary>
			/// <value></value>
			protected UIPanel Owner
			{
				get { return (UIPanel)this.m_owner; }
			}

			/// <summary>
			/// Adds an element to the collection during the run time.
			/// </summary>
			/// <param name="value">Element to add</param>
			/// <returns>Index of the element were added to</returns>
			public virtual int Add(UIElement value)
			{
				int index			= this.List.Add(value);
				UpdateTabIndex(value);
				return index;
			}

			/// <summary>
			/// Inserts an element at the specified index.
			/// </summary>
			/// <param name="index">Element index.</param>
			/// <param name="value">Element to save.</param>
			public void Insert(int index, UIElement value)
			{
				this.List.Insert(index, value);
				UpdateTabIndex(value);
			}
			
			/// <summary>
			/// Removes an element from the collection during the run time.
			/// </summary>
			/// <param name="value">Element to remove.</param>
			public void Remove(UIElement value)
			{
				int index = this.List.IndexOf(value);
				if (index >= 0)
					this.RemoveAt(index);
			}

			private void UpdateTabIndex(UIElement value)
			{
				if (value._TabIndex < 0)
				{
					// A missing index takes the next number after the highest seen so far, so
					// added elements tab in insertion order; an explicit index only raises the
					// maximum, and duplicates are allowed.
					value._TabIndex = m_maxTabIndex = m_maxTabIndex + 1;
				}
				else if (value._TabIndex > m_maxTabIndex)
				{
					m_maxTabIndex = value._TabIndex;
				}
			}

			/// <summary>
			/// Raises the child above all other childs
			/// </summary>
			/// <param name="child">Child element to raise</param>
			internal void BringToFront(UIElement child)
			{
				this.SetChildIndex(child, this.Count - 1);
			}

			/// <summary>
			/// Puts the child under all other childs
			/// </summary>
			/// <param name="child">Child element to raise</param>
			public void SendToBack(UIElement child)
			{
				this.SetChildIndex(child, 0);
			}

			/// <summary>
			/// Moves child to the new index
			/// </summary>
			/// <param name="child">Child element to move</param>
			/// <param name="newIndex">New child index</param>
			public void SetChildIndex(UIElement child, int newIndex)
			{
				// Runs at most once: every path through the body ends in a break, so the loop only
				// serves to look up the index and skip children not in the list.
				for(int currentIndex = this.List.IndexOf(child); currentIndex >= 0; currentIndex = this.List.IndexOf(child))
				{
					// A negative target leaves the order unchanged; a target past the end is
					// clamped to the last slot.
					if(newIndex < 0)
						break;

					if(newIndex >= Count)
						newIndex = Count-1;

					if(currentIndex == newIndex)
						break;

					// swaping neighbors is easier
					int offset = newIndex - currentIndex;
					switch(offset)
					{
						case -1:
						case 1:
							// For adjacent slots the neighbour simply takes the child's old place;
							// the child itself is written into the target slot after the switch.
							InnerList[currentIndex] = InnerList[newIndex];
							break;

						default:
							// Shifts the elements between the two positions by one to close the
							// gap. Example: moving index 1 to 4 copies slots 2..4 down to 1..3,
							// and moving 4 to 1 copies slots 1..3 up to 2..4, with offset 3 in
							// both cases.
							int start = 0, dest = 0;
							if(offset > 0)
							{
								start = currentIndex + 1;
								dest = currentIndex;
							} 
							else
							{
								start = newIndex;
								dest = newIndex + 1;
								offset = -offset;
							}
							UITemplateCollection.Copy(this, start, this, dest, offset);
							break;
					}

					InnerList[newIndex] = child;
					bool bInvalidate = true; 
					// Templates and elements not hosted in a control are only invalidated; a panel
					// that rearranges on child layout changes relayouts instead, unless it is
					// already rearranging.
					if (child.m_control != null && (child.m_privateFlags & ElementInternalFlags.Template) == 0)
					{
						UIPanel panel = child.m_parent as UIPanel;
						if (panel != null && (panel.m_privateFlags & (ElementInternalFlags.RearrangeOnChildLayoutChanged | ElementInternalFlags.IsRearranging)) == ElementInternalFlags.RearrangeOnChildLayoutChanged)
						{
							bInvalidate = false;
							panel.Rearrange(true);
						}
					}
					if (bInvalidate)
						child.Invalidate();
					
					// The event receives the index the child had before the move.
					OnChildIndexChanged(currentIndex, child);
					break;
				}
			}

			/// <summary>
			/// Gets child index and sets nestedCollection variable to that its containing collection
			/// </summary>
			/// <param name="child">Child element</param>
			/// <param name="nestedCollection">childs nested collection</param>
			public int GetChildIndex(UIElement child, out UIElementCollection nestedCollection)
			{
				// Searches this collection first, then nested panels depth first; when the child
				// is not found anywhere, the result is -1 and nestedCollection is this collection.
				int index = this.List.IndexOf(child);
				if (index < 0)
				{
					foreach(UIElement cCandidate in List)
					{
						if(cCandidate is UIPanel)
						{
							index = ((UIPanel)cCandidate).Children.GetChildIndex(child, out nestedCollection);
							if (index >= 0)
								return index;
						}
					}
				}
				nestedCollection = this;
				return index;
			}

			#region GetNextByTabIndex
			/// <summary>
			/// Used as swappable comparers so one search routine serves both tab directions.
			/// </summary>
			private static bool HigherTabIndex(UIElement e, UIElement elemToCompare)
			{
				return e.TabIndex > elemToCompare.TabIndex;
			}

			private static bool LowerTabIndex(UIElement e, UIElement elemToCompare)
			{
				return e.TabIndex < elemToCompare.TabIndex;
			}

			/// <summary>
			/// Gets next child by tab index.
			/// </summary>
			/// <param name="element">Element, to get the next one</param>
			/// <param name="forward">Look forward</param>
			/// <param name="tabStopOnly">Return tab stop only</param>
			/// <param name="nested">Look in nested collections</param>
			/// <returns>Next child</returns>
			public UIElement GetNextByTabIndex(UIElement element, bool forward, bool tabStopOnly, bool nested)
			{
				Func<UIElement, UIElement, bool> higherTest;
				Func<UIElement, UIElement, bool> lowerTest;
				int start;
				int end;
				int inc;
				if (forward)
				{
					higherTest = HigherTabIndex;
					lowerTest = LowerTabIndex;
					start = 0;
					end = this.Count;
					inc = 1;
				}
				else
				{
					// Backward search inverts the comparisons and walks the list from the end, so
					// "higher" means a lower tab index.
					higherTest = LowerTabIndex;
					lowerTest = HigherTabIndex;
					start = this.Count - 1;
					end = -1;
					inc = -1;
				}
				UIElement first = null;
				if(element != null)
				{
					bool found = false;
					for (int i = start; i != end; i+=inc)
					{
						UIElement child	= (UIElement)this[i];
		
						// A candidate must come after the current element in tab order; an equal
						// tab index only counts when it lies after the current element in list
						// order, which breaks ties between duplicate indices.
						if (child.IsEnabledVisible && ((child.IsFocusable && (!tabStopOnly || child.TabStop))
							|| (child.TabStop && nested && child is UIPanel)) && 
							(higherTest(child, element) || (child.TabIndex == element.TabIndex && found)))
						{
							// Keeps the closest candidate, the lowest qualifying tab index going
							// forward; on a tie the first one met in walking order wins.
							if (first == null || lowerTest(child, first))
								first = child;
						}else if (child == element)
							found = true;
					}
				}
				else
				{
					// With no current element, picks the first qualifying element in tab order.
					for (int i = start; i != end; i+=inc)
					{
						UIElement child	= (UIElement)this[i];
						if (!(child.IsEnabledVisible && ((child.IsFocusable && (!tabStopOnly || child.TabStop))
							|| (child.TabStop && nested && child is UIPanel))))
							continue;

						if (first == null || lowerTest(child, first))
							first = child;
					}
				}

				// if it's a page panel, use current page
				UIPagePanel ppPanel = first as UIPagePanel;
				// A page panel is represented by its selected page when descending.
				if (ppPanel != null)
					first = ppPanel.SelectedPage;

				if (nested && first is UIPanel)
				{
					// Descends into the chosen panel; if it has nothing focusable, a page panel
					// itself is returned, otherwise the search continues past that panel at this
					// level.
					UIElement e = ((first as UIPanel).Children.GetNextByTabIndex(null, forward, tabStopOnly, nested));
					if (e == null)
					{
						if (ppPanel != null)
							return ppPanel;
							
						e = this.GetNextByTabIndex(first, forward, tabStopOnly, nested);
					}
					return e;
				}
				return first;
			}
			#endregion

			/// <summary>
			/// Gets or sets UIElement at the specified index.
			/// </summary>
			/// <value></value>
			public UIElement this[int index]
			{
				get
				{
					// Out-of-range indices read as null and are ignored on write instead of
					// throwing.
					if (index >= 0 && index < List.Count)
						return ((UIElement)(List[index]));

					return null;
				}
				set
				{
					if (index >= 0 && index < List.Count)
						List[index] = value;
				}
			}

			/// <summary>
			/// Removes the inserted element from its previous parent panel before inserting it.
			/// </summary>
			/// <param name="index">Index of the item to add</param>
			/// <param name="value">Item to add</param>
			protected override void OnInsert(int index, object value)
			{
				UIElement control = value as UIElement;
				// An element can live in only one panel, so it is detached from its previous panel
				// before the insert.
				if(control != null && control.Parent != null && control.Parent != m_owner && control.Parent is UIPanel)
					((UIPanel)control.Parent).Children.Remove(control);
				base.OnInsert(index, value);
			}

			internal override void OnElementAdded(int index, UIElement e)
			{
				((UIPanel)this.m_owner).OnControlAdded(new UIElementIndexEventArgs(e, index));
			}

			internal override void OnElementRemoved(int index, UIElement e)
			{
				((UIPanel)this.m_owner).OnControlRemoved(new UIElementIndexEventArgs(e, index));
			}

			internal virtual void OnChildIndexChanged(int index, UIElement e)
			{
				((UIPanel)this.m_owner).OnChildIndexChanged(new UIElementIndexEventArgs(e, index));
			}
		}
		#endregion

		/// <summary>
		/// Creates a control instance
		/// </summary>
		public UIElement()
		{
			m_actualDrawObjects = new DrawObjects();
		}

		internal UIElement(UIStyle style, string name) : base(style, name)
		{
			m_actualDrawObjects = new DrawObjects();
		}

		internal override ElementInternalFlags DefaultFlags()
		{
			return ElementInternalFlags.IsFocusable | ElementInternalFlags.IsTabStop;
		}

		/// <summary>
		/// Releases control instance.
		/// </summary>
		/// <param name="disposing">true to release managed resources</param>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (disposing)
			{
				if (m_actualDrawObjects != null)
				{
					m_actualDrawObjects.Empty();
					m_actualDrawObjects = null;
				}
				if (_SavedBackground != null)
				{
					_SavedBackground.Dispose();
					_SavedBackground = null;
				}
			}
		}

		internal bool ScaleIfNotScaled()
		{
			// Scales once only, when the parent is already scaled and this element is not yet.
			if (m_parent != null && (m_privateFlags & ElementInternalFlags.IsScaled) == 0 && (m_parent.m_privateFlags & ElementInternalFlags.IsScaled) != 0)
			{
				Scale(Constants.ScaleFactor);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Scales the element
		/// </summary>
		/// <param name="factor">The floating point factor to scale the image</param>
		public void Scale(SizeF factor)
		{
			// Layout is suspended while scaling so the intermediate bounds do not trigger
			// relayouts; hosted elements use the control-wide counter, detached ones suspend their
			// whole subtree.
			if (m_control != null)
			{
				m_control.m_bSuspendLayout++;
				try
				{
					Scale(factor, factor);
				}
				finally
				{
					m_control.m_bSuspendLayout--;
				}
			}
			else
			{
				SuspendAllLayout(this);
				try
				{
					Scale(factor, factor);
				}
				finally
				{
					ResumeAllLayout(this);
				}
			}
		}

		/// <summary>
		/// Gets normal state active brush
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIBrush NormalBackground
		{
			get { return GetClonedBackground(m_baseAppearance, ElementState.Normal); }
		}

		/// <summary>
		/// Determines whether NormalBackground should be serialized.
		/// </summary>
		/// <returns>true if NormalBackground should be serialized</returns>
		protected virtual bool ShouldSerializeNormalBackground()
		{
			return m_baseAppearance.ShouldSerializeBrush(ElementState.Normal);
		}

		/// <summary>
		/// Resets NormalBackground property to default value.
		/// </summary>
		public virtual void ResetNormalBackground()
		{
			ResetBackground(ElementState.Normal);
		}

		/// <summary>
		/// Gets diabled state active brush
		/// </summary>
		[XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIBrush DisabledBackground
		{
			get { return GetClonedBackground(m_baseAppearance.Disabled, ElementState.Disabled); }
		}
		/// <summary>
		/// Determines whether DisabledBackground should be serialized.
		/// </summary>
		/// <returns>true if DisabledBackground should be serialized</returns>
		protected virtual bool ShouldSerializeDisabledBackground()
		{
			return m_baseAppearance.ShouldSerializeBrush(ElementState.Disabled);
		}

		/// <summary>
		/// Resets DisabledBackground property to default value.
		/// </summary>
		public virtual void ResetDisabledBackground()
		{
			ResetBackground(ElementState.Disabled);
		}

		/// <summary>
		/// Gets focused state active brush
		/// </summary>
		[XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIBrush FocusedBackground
		{
			get { return GetClonedBackground(m_baseAppearance.Focused, ElementState.Focused); }
		}

		/// <summary>
		/// Determines whether FocusedBackground should be serialized.
		/// </summary>
		/// <returns>true if FocusedBackground should be serialized</returns>
		protected virtual bool ShouldSerializeFocusedBackground()
		{
			return m_baseAppearance.ShouldSerializeBrush(ElementState.Focused);
		}

		/// <summary>
		/// Resets FocusedBackground property to default value.
		/// </summary>
		public virtual void ResetFocusedBackground()
		{
			ResetBackground(ElementState.Focused);
		}

		#region Paint
		/// <summary>
		/// Handles Paint event fired by each UIElement child
		/// </summary>
		public event UIPaintEventHandler Paint;

		/// <summary>
		/// Occurs when an element is invalidated.
		/// </summary>
		public event UIInvalidateEventHandler Invalidated;
		#endregion

		#region events
		
		/// <summary>
		/// Raises the <see cref="UIElement.Invalidated"/> event.
		/// </summary>
		protected override void OnInvalidated(UIInvalidateEventArgs e)
		{
			if(this.Invalidated != null) 
				Invalidated(this, e);
		}
		/// <summary>
		/// Occurs when the layout has changed.
		/// </summary>
		public event EventHandler LayoutChanged;

		/// <summary>
		/// Raises the LayoutChange event.
		/// </summary>
		/// <param name="e">An empty event argument.</param>
		protected override void OnLayoutChanged(EventArgs e) 
		{
			// Relayouts now unless the only pending state is LayoutUpdated without
			// RecalculateBounds, or layout is suspended.
			if ((this.m_privateFlags & (ElementInternalFlags.LayoutUpdated | ElementInternalFlags.RecalculateBounds)) != ElementInternalFlags.LayoutUpdated && !IsLayoutSuspended)
				this.ProcessLayoutUpdate();

			if(this.m_control != null && this.m_parent != null && this.m_parent is UIPanel && this.m_parent.HasFlags(ElementInternalFlags.RearrangeOnChildLayoutChanged))
			{
				// Marks the parent so it rearranges; the rearrangement itself runs immediately
				// only when this element can invalidate.
				this.m_parent.m_privateFlags |= (ElementInternalFlags.LayoutUpdated | ElementInternalFlags.RearrangePanel);
				if (this.CanInvalidate)
					((UIPanel)this.m_parent).RearrangeElements(true);
			}

			if(this.LayoutChanged != null) 
				this.LayoutChanged(this, e);
		}

		/// <summary>
		/// If corners are rounded fill this area with _ParentBackColor.
		/// This method is called by each child of a panel after child' space is erased 
		/// and before child is drawn to an offscreen buffer.
		/// </summary>
		/// <param name="e">Draw event args of a child - it's clipping area is an area of its bounding rectangle.</param>
		/// <returns>if true, corners have been filled, if false no fill was done.</returns>
		internal bool FillRoundedOrAlphaControlBkgnd(UIPaintEventArgs e)
		{
			// Transparent elements get their whole clip filled with the parent back colour when
			// that colour is not fully transparent.
			if (ActualDrawObjects.IsTransparent)
			{
				Color cTransparent = ElementContainer.ParentBackColor;
				if (cTransparent.A > 0)
				{
					using (Brush backClr = new SolidBrush(cTransparent))
						e.Graphics.FillRectangle(backClr, e.Clip.Rectangle);
				}
			}
			else
			{
				int corner = GetCornerRoundRadius;
				if (corner > 0)
				{
					// Only the four corner squares that the clip actually reaches are filled, so a
					// partial repaint inside the inner area paints nothing. Example: size 100x40
					// and radius 8 give corners at (0,0), (92,0), (0,32) and (92,32), each 8x8.
					int offset				= UIBrushBase.CornerRoundOffset(corner, BorderOffset);

					Rectangle boundsOut		= new Rectangle(0, 0, Size.Width, Size.Height);
					Rectangle clip			= e.Clip.Rectangle;

					Rectangle boundsIn		= boundsOut;
					boundsIn.Inflate(-offset, -offset); // area of element (referring to rounded corners)
	
					// top left corner
					Rectangle[] corners = new Rectangle[4];
					if ((clip.Top < boundsIn.Top))
					{
						if (clip.Left < boundsIn.Left)
							corners[0] = new Rectangle(boundsOut.Left, boundsOut.Top, corner, corner);
						if (clip.Right > boundsIn.Right)
							corners[1] = new Rectangle(boundsOut.Right - corner, boundsOut.Top, corner, corner);
					}
					if ((clip.Bottom > boundsIn.Bottom))
					{
						if (clip.Left < boundsIn.Left)
							corners[2] = new Rectangle(boundsOut.Left, boundsOut.Bottom - corner, corner, corner);
						if (clip.Right > boundsIn.Right)
							corners[3] = new Rectangle(boundsOut.Right - corner, boundsOut.Bottom - corner, corner, corner);
					}

					Brush backClr = null;
					for (int i = 0; i < 4; i++)
					{
						// Unset array slots are empty rectangles with Right 0, which marks a
						// corner that was skipped; a brush is created only if at least one corner
						// is needed.
						if (corners[i].Right != 0)
						{
							if (backClr == null)
								backClr = new SolidBrush(ElementContainer.ParentBackColor);
							e.Graphics.FillRectangle(backClr, corners[i]);
						}
					}
					if (backClr != null)
						backClr.Dispose();

					// Returns true for any rounded element, even when no corner fell inside the
					// clip.
					return true;
				}
			}
			return false;
		}

		internal DrawObjects m_actualDrawObjects;
		
		internal override void ResetActualDrawObjects(DrawObjects.Flags flags)
		{
			if (m_actualDrawObjects != null)
			{
				if (flags == DrawObjects.Flags.Empty)
					m_actualDrawObjects.Empty();
				else
					m_actualDrawObjects.m_flagsEx |= flags;
			}
		}
		internal virtual void ResetChildrenDrawObject(DrawObjects.Flags flags)
		{
		}

		internal DrawObjects ActualDrawObjects
		{
			get
			{
				// Draw objects are rebuilt lazily when any dirty flag is set; passive templates
				// are cleared fully first because they are always drawn in the Normal state.
				if ((m_actualDrawObjects.m_flagsEx & DrawObjects.Flags.All) != 0)
				{
					ElementState style = this.State;
					if ((m_privateFlags & ElementInternalFlags.PassiveTemplate) != 0)
						m_actualDrawObjects.Empty();
					m_actualDrawObjects.Initialize(this, style);
				}
				return m_actualDrawObjects;
			}
		}

		internal DrawObjects CreateActualDrawObjects(ElementState style)
		{
			m_actualDrawObjects.Initialize(this, style);
			return m_actualDrawObjects;
		}

		internal ElementState State
		{
			get
			{
				// Priority order: passive template, then disabled, pressed, focused, normal.
				if ((m_privateFlags & ElementInternalFlags.PassiveTemplate) != 0)
					return ElementState.Normal;

				if ((m_privateFlags & ElementInternalFlags.DisabledMask) != 0)
					return ElementState.Disabled;

				if ((m_privateFlags & ElementInternalFlags.Pressed) != 0)
					return ElementState.Pressed;

				if(m_control != null && this.Focused)
					return ElementState.Focused;

				return ElementState.Normal;
			}
		}
		#region ToImage
		/// <summary>
		/// returns element image in the specified size
		/// </summary>
		/// <param name="width">width of the image</param>
		/// <param name="height">height of the image</param>
		/// <returns>element's image</returns>
		public Bitmap ToImage(int width, int height)
		{
			// Temporarily draws the element at the image's origin and size with an empty layout,
			// then restores its bounds and layout and flags a bounds recalculation.
			Bitmap img = new Bitmap(width, height);
			Graphics graph = Graphics.FromImage(img);
			if (graph != null)
			{
				// save the values
				ElementLayout layout = this.m_layout;
				Rectangle bounds = this.m_Bounds;

				// set image values
				this.m_layout = ElementLayout.Empty;
				this.m_Bounds = new Rectangle(0, 0, width, height);
				ResetFlags(ElementInternalFlags.RecalculateBounds);

				// draw white background
				if (UIBrushBase.IsTransparentBrush(this.m_baseAppearance.m_brush))
				{
					// ActualDrawObjects.IsTransparent filtering not applied as m_flagsEx not initialized yet
					using (SolidBrush brush = new SolidBrush(Color.White))
						graph.FillRectangle(brush, this.m_Bounds);
				}

				this.DrawElement(new UIPaintEventArgs(graph, null, this.m_Bounds), Point.Empty);
				this.m_Bounds = bounds;
				this.m_layout = layout;
				this.SetFlags(ElementInternalFlags.RecalculateBounds);
				graph.Dispose();
				return img;
			}
			else
			{
				img.Dispose();
				return null;
			}
		}
		#endregion

		/// <summary>
		/// Draws a template in it's fixed bounds
		/// </summary>
		/// <param name="e">UIPaintEventArgs object</param>
		/// <param name="element">Template element to draw</param>
		/// <param name="elementRect">Area, where to draw</param>
		/// <param name="parentDrawPos">Position where template is to be drawn</param>
		protected void DrawFixedTemplate(UIPaintEventArgs e, UIElement element, Rectangle elementRect, Point parentDrawPos)
		{
			// The template shares this element's Enabled state and is drawn at the parent position
			// offset by its own bounds location.
			element.Enabled = this.Enabled;
			element.SetFixedBounds(elementRect);
			Point ptBounds = element.Bounds.Location;
			parentDrawPos.Offset(ptBounds.X, ptBounds.Y);
			element.ActualDrawObjects.Initialize(element, element.State);
			element.DrawElement(e, parentDrawPos);
		}

		/// <summary>
		/// Draws a template with respect to its layout behavior.
		/// </summary>
		/// <param name="e">UIPaintEventArgs object</param>
		/// <param name="element">Template element to draw</param>
		/// <param name="parentArea">Area, where to draw</param>
		/// <param name="parentDrawPos">Position where template is to be drawn</param>
		protected void DrawTemplate(UIPaintEventArgs e, UIElement element, Rectangle parentArea, Point parentDrawPos)
		{
			element.SetBounds(parentArea);
			Point ptBounds = element.Bounds.Location;
			parentDrawPos.Offset(ptBounds.X, ptBounds.Y);
			element.Enabled = this.Enabled;
			element.ActualDrawObjects.Initialize(element, element.State);
			element.DrawElement(e, parentDrawPos);
		}

		#endregion

		#region Draw
		internal void DrawElement(UIPaintEventArgs e, Point areaLocation, Size areaSize)
		{
			// Bounds are temporarily moved by areaLocation for drawing and shifted back
			// afterwards, so they stay relative to the area.
			this.SetPosition(areaLocation, areaSize);
			this.DrawElement(e, this.m_Bounds.Location);
			this.m_Bounds.X -= areaLocation.X;
			this.m_Bounds.Y -= areaLocation.Y;
		}

		internal override void DrawElement(UIPaintEventArgs e, Point pos)
		{
			// A pending layout update is processed before drawing so the bounds used below are
			// current.
			if ((this.m_privateFlags & ElementInternalFlags.LayoutUpdated) != 0)
			{
				this.ResetFlags(ElementInternalFlags.LayoutUpdated);
				this.ProcessLayoutUpdate();
			}

			Point parentBoundsLocation	= this.Bounds.Location;
			Graphics graph				= e.Graphics;
			bool bContainer				= this.IsContainersPanel;

			// AbsoluteBounds marks that m_Bounds holds the draw position during the paint; it
			// keeps bound recalculation from invalidating the parent, and the original location is
			// restored at the end.
			this.SetFlags(ElementInternalFlags.AbsoluteBounds);

			if ((m_privateFlags & ElementInternalFlags.SaveBackground) != 0)
				SaveBackground(e, pos);
			else
			{
				if (_SavedBackground != null)
				{
					_SavedBackground.Dispose();
					_SavedBackground = null;
				}
			}

			m_Bounds.Location			= pos;
			
			// Only the container's panel fills the area behind rounded corners or transparency.
			if (bContainer)
				FillRoundedOrAlphaControlBkgnd(e);
			
			this.ActualDrawObjects.StartDraw(this);
			
			m_actualDrawObjects.m_tmpFlags &= ~(BrushFlagsEx.FrameBorderDrawed | BrushFlagsEx.ExternalBorderDraw | BrushFlagsEx.NeedClipRoundedArea);

			// A focused border thicker than any state border is drawn outside the normal border
			// area and needs its own clip.
			if (Focused && m_baseAppearance.Focused != null && m_baseAppearance.Focused.m_brush != null)
			{
				int border = m_baseAppearance.Focused.m_brush.m_borderThickness;
				if (border > m_baseAppearance.MaxAvailableBorder)
				{
					m_actualDrawObjects.m_borderThickness = (short)border;
					m_actualDrawObjects.m_tmpFlags |= BrushFlagsEx.ExternalBorderDraw;
				}
			}
			Rectangle contentRectangle	= ContentRectangle;
			contentRectangle.Offset(pos.X, pos.Y);

			// Check clipping
			if ((m_privateFlags & ElementInternalFlags.ClipContent) == 0 && m_roundedCornerRadius <= 0)
			{
				OnPaintBackground(e, Point.Empty);
				OnPaint(e, contentRectangle);
			}
			else
			{
				UIClip oldClip		= e.Clip;
				UIClip newClip		= UIClip.Empty;
				bool bClipRounded	= (m_privateFlags & ElementInternalFlags.ClipRoundedBounds) != 0;
				int clipDepth		= e.RoundClipCounter;
				if (!bClipRounded && m_roundedCornerRadius > 0)
				{
					int offset = m_actualDrawObjects.CornerRoundOffset();
					if (offset > 0)
					{
						// Rounded clipping is needed only when the content rectangle reaches into
						// the rounded-corner inset.
						if (m_Bounds.Left + offset > contentRectangle.Left || m_Bounds.Top + offset > contentRectangle.Top
							|| m_Bounds.Right - offset < contentRectangle.Right || m_Bounds.Bottom - offset < contentRectangle.Bottom)
								bClipRounded = true;
					}
				}

				if (bClipRounded)
					m_actualDrawObjects.m_tmpFlags |= BrushFlagsEx.NeedClipRoundedArea;
				else
					m_actualDrawObjects.m_tmpFlags &= ~BrushFlagsEx.NeedClipRoundedArea;

				newClip				= m_actualDrawObjects.SetClip(e, m_Bounds, bClipRounded);

				if (newClip.Region != null)
				{
					if (m_actualDrawObjects.NeedClipRoundedArea || m_actualDrawObjects.ExternBorderDraw)
						e.SetClip(newClip);
				}

				OnPaintBackground(e, Point.Empty);

				if ((m_privateFlags & ElementInternalFlags.ClipContent) != 0)
				{
					if (newClip.Region != null)
						newClip.IntersectClip(e.Graphics, contentRectangle);
					else
					{
						Rectangle oldClipRectangle = e.Clip.Rectangle;
						// Without a clip region, a content clip is created only when the current
						// clip extends beyond the content rectangle.
						if (oldClipRectangle.Left < contentRectangle.Left 
							|| oldClipRectangle.Top < contentRectangle.Top 
							|| oldClipRectangle.Right > contentRectangle.Right 
							|| oldClipRectangle.Bottom > contentRectangle.Bottom)
							newClip = new UIClip(e, contentRectangle);
					}
				}
				
				if (newClip.Region != null)
				{
					e.SetClip(newClip);
					OnPaint(e, contentRectangle);
					e.SetClip(oldClip);
					newClip.Region.Dispose();
					
					// keep the round clip nesting counter balanced
					if (clipDepth != e.RoundClipCounter)
						e.RoundClipCounter--;
				}
				else
					OnPaint(e, contentRectangle);
			}
			
			if (this.PostPaint != null)
				this.PostPaint(e, this.m_Bounds, contentRectangle);

			if(this.Paint != null)
				this.Paint(this, e, contentRectangle);

			// Elements whose paint already drew the frame border skip the final border pass.
			if ((m_actualDrawObjects.m_tmpFlags & BrushFlagsEx.FrameBorderDrawed) == 0)
				m_actualDrawObjects.DrawBorder(e, m_Bounds);

			m_Bounds.Location = parentBoundsLocation;
			this.ResetFlags(ElementInternalFlags.AbsoluteBounds);
		}

		internal delegate void PostPaintDescriptorHandler(UIPaintEventArgs e, Rectangle bounds, Rectangle content);
		internal PostPaintDescriptorHandler PostPaint;

		/// <summary>
		/// Paints child's background surface.
		/// </summary>
		/// <param name="e">Tells how and where the child is to draw itself</param>
		/// <param name="p">Graphics origin</param>
		protected internal override void OnPaintBackground(UIPaintEventArgs e, Point p)
		{
			if (m_actualDrawObjects.HasFill)
				m_actualDrawObjects.FillRectangle(e, m_Bounds, p);
		}
		internal Renvaren.Drawing.VirtualBitmap _SavedBackground	= null;
		internal virtual void SaveBackground(UIPaintEventArgs e, Point pos)
		{
			Rectangle bounds			= this.Bounds;
			Size sz						= bounds.Size;

			if (_SavedBackground == null)
			{
				// The buffer grows but never shrinks; a zero-sized element saves nothing.
				if (sz.Width > 0 && sz.Height > 0)
					_SavedBackground	= new Renvaren.Drawing.VirtualBitmap(sz.Width, sz.Height, PixelFormat.Format16bppRgb565);
			}
			else if (sz.Width > _SavedBackground.Width || sz.Height > _SavedBackground.Height)
			{
				_SavedBackground.Dispose();
				_SavedBackground		= new Renvaren.Drawing.VirtualBitmap(sz.Width, sz.Height, PixelFormat.Format16bppRgb565);
			}

			if (_SavedBackground != null)
				_SavedBackground.BlitFrom(e.Graphics, bounds, 0, 0);
		}
			
		internal virtual bool RestoreBackground(UIPaintEventArgs e, Point pos)
		{
			if (_SavedBackground != null)
			{
				Rectangle bounds		= this.Bounds;
				// Restores only the part of the saved background that lies inside the current
				// clip; the source rectangle is offset by the element's bounds.
				Rectangle intersection	= Rectangle.Intersect(bounds, e.Clip.Rectangle);
				if (!intersection.IsEmpty)
				{
					GraphicsEx.DrawImageEx(e.Graphics, _SavedBackground, intersection.X, intersection.Y, new Rectangle(intersection.X - bounds.X, intersection.Y - bounds.Y, intersection.Width, intersection.Height));
					return true;
				}
			}
			return false;
		}
		#endregion

		#region Visible
		/// <summary>
		/// Occurs when the Visible property value has changed.
		/// </summary>
		public event EventHandler VisibleChanged;

		/// <summary>
		/// Raises the VisibleChangedEvent
		/// </summary>
		/// <param name="e">"An EventArgs containing the event data</param>
		protected internal override void OnVisibleChanged(EventArgs e)
		{
			// Hidden elements drop their saved background; shown elements rebuild their draw
			// objects and any pending layout.
			if ((m_privateFlags & ElementInternalFlags.HiddenMask) != 0)
			{
				if (_SavedBackground != null)
				{
					_SavedBackground.Dispose();
					_SavedBackground = null;
				}
			}
			else
			{
				m_actualDrawObjects.Empty();
				ResetChildrenDrawObject(DrawObjects.Flags.Empty);
				if (ResetFlags(ElementInternalFlags.LayoutUpdated))
					ProcessLayoutUpdate();
			}

			// Stack panels place children one after another, so a visibility change must
			// recalculate bounds.
			if (m_parent is UIStackPanel)
				RecalculateBounds();

			if(this.VisibleChanged != null) 
				this.VisibleChanged(this, e);
		}
		#endregion

		#region Enabled
		/// <summary>
		/// Gets or sets a value indicating whether the element is enabled.
		/// </summary>
		[XmlIgnore]
		public bool Enabled
		{
			get { return  (m_privateFlags & ElementInternalFlags.DisabledMask) == 0; }
			set
			{
				if (value)
				{
					// SetFlags and ResetFlags return false when nothing changed, so setting the
					// same value does no work.
					if (!ResetFlags(ElementInternalFlags.Disabled))
						return;
				}
				else if (!SetFlags(ElementInternalFlags.Disabled))
					return;

				// Templates change state silently; their drawing is driven by the owner.
				if (!IsTemplate)
				{
					this.ResetActualDrawObjects(DrawObjects.Flags.DrawChanged);
					this.OnEnabledChanged();

					this.Invalidate();
				}
			}
		}
		/// <summary>
		/// Raises the EnabledChanged event when the Enabled property value of the element changes.
		/// </summary>
		protected internal virtual void OnEnabledChanged()
		{
			// A disabled element cannot hold focus: it moves to the next control, or is cleared
			// when no other control accepts it.
			if(this.Focused)
			{
				this.SelectNextControl(true);
				if (this.Focused && this.m_control != null)
					this.m_control.SetFocusedElement(null);
			}
		}
		#endregion
		#region set order
		/// <summary>
		/// Raises the control in parent children collection to the last position
		/// </summary>
		public void BringToFront()
		{
			if (m_parent != null && m_parent is UIPanel)
			{
				UIPanel parentPanel = (UIPanel)m_parent;
				if(parentPanel.HasChildren)
					parentPanel.Children.BringToFront(this);
			}
		}

		/// <summary>
		/// Puts the control in parent children collection to the first position
		/// </summary>
		public void SendToBack()
		{
			if (m_parent != null && m_parent is UIPanel)
			{
				UIPanel parentPanel = (UIPanel)m_parent;
				if(parentPanel.HasChildren)
					parentPanel.Children.SendToBack(this);
			}
		}
		#endregion
		#region Context Menu
		private ContextMenu m_contextMenu;

		/// <summary>
		/// Gets or sets context menu.
		/// </summary>
		public virtual ContextMenu ContextMenu
		{
			get
			{
				return m_contextMenu;
			}
			set
			{
				m_contextMenu = value;
			}
		}

		/// <summary>
		/// Determines whether ContextMenu should be serialized.
		/// </summary>
		/// <returns>true if ContextMenu should be serialized</returns>
		protected virtual bool ShouldSerializeContextMenu()
		{
			return (this.ContextMenu != null);
		}

		/// <summary>
		/// Resets ContextMenu property to default value.
		/// </summary>
		public virtual void ResetContextMenu()
		{
			this.ContextMenu = null;
		}

		/// <summary>
		/// Tries to show a context menu.
		/// </summary>
		/// <param name="e">MouseButtonEventArgs beeing processed.</param>
		/// <returns></returns>
		internal bool HandleContextMenu(UIMouseEventArgs e)
		{
			if (ElementContainer != null && this.ContextMenu != null)
			{
				Point ptContainer = e.Convert(e.Location, CoordinateSystem.Container);

				// A right button or a recognized tap-and-hold gesture opens the menu; a
				// ContextMenuPopup handler can cancel it.
				if (e.Button == MouseButtons.Right 
					|| NativeMethods.RecognizeGesture(ElementContainer.Handle, ptContainer.X, ptContainer.Y))
				{
					UIContextMenuPopupEventArgs ea = new UIContextMenuPopupEventArgs(e.Location);

					OnContextMenuPopup(ea);

					if (!ea.Cancel)
					{
						// Show the context menu
						this.ContextMenu.Show(this.ElementContainer, ptContainer);
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Occurs when te context menu is about to show.
		/// </summary>
		public event UIContextMenuPopupEventHandler ContextMenuPopup;

		/// <summary>
		/// Raise the ContextMenuPopup event.
		/// /// </summary>
		/// <param name="e">Event data.</param>
		protected virtual void OnContextMenuPopup(UIContextMenuPopupEventArgs e)
		{
			if(ContextMenuPopup != null)
				ContextMenuPopup(this, e);
		}
		#endregion

		#region Invoke
		/// <summary>
		/// Determines whether the caller must call an invoke method when making method calls to the container 
		/// because the caller is on a different thread than the one the container was created on.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool InvokeRequired
		{
			get
			{
				return ElementContainer != null && ElementContainer.InvokeRequired;
			}
		}

		/// <summary>
		/// Invokes a delegate that takes no arguments, synchronously, in the thread that created the container
		/// </summary>
		/// <param name="method">A Delegate that contains a method to be called in the control's thread context.</param>
		/// <returns></returns>
		public object Invoke(Delegate method)
		{
			if (ElementContainer != null)
				return ElementContainer.Invoke(method);
			else
				return method.GetType().GetMethod("Invoke").Invoke(method, null);
		}

		/// <summary>
		/// Invokes a delegate synchronously, in the thread that created the container
		/// </summary>
		/// <param name="method">A Delegate that contains a method to be called in the container's thread context.</param>
		/// <param name="args">The arguments to pass to the method. This can be null if no arguments are needed.</param>
		/// <returns></returns>
		public object Invoke(Delegate method, params object[] args)
		{
			if (ElementContainer != null)
				return ElementContainer.Invoke(method, args);
			else
				return method.GetType().GetMethod("Invoke").Invoke(method, args);
		}

		/// <summary>
		/// Invokes a delegate that takes no arguments, asynchronously, in the thread that created the container
		/// </summary>
		/// <param name="method">A Delegate that contains a method to be called in the container's thread context.</param>
		/// <returns></returns>
		public IAsyncResult  BeginInvoke(Delegate method)
		{
			if (ElementContainer != null)
				return ElementContainer.BeginInvoke(method);
			else
				throw new NotSupportedException("No UIElementPanelControl container!");
		}

		/// <summary>
		/// Invokes a delegate that asynchronously, in the thread that created the container
		/// </summary>
		/// <param name="method">A Delegate that contains a method to be called in the control's thread context.</param>
		/// <param name="args">The arguments to pass to the method. This can be null if no arguments are needed.</param>
		/// <returns></returns>
		public IAsyncResult BeginInvoke(Delegate method, params object[] args)
		{
			if (ElementContainer != null)
				return ElementContainer.BeginInvoke(method, args);
			else
				throw new NotSupportedException("No UIElementPanelControl container!");
		}

		/// <summary>
		/// Waits for the return value of the method called as delegate asynchronously by the call to BeginInvoke
		/// </summary>
		/// <param name="asyncResult">An IAsyncResult that represents the result returned from the BeginInvoke method</param>
		/// <returns>An IAsyncResult that represents the result returned from the BeginInvoke method</returns>
		public object EndInvoke(IAsyncResult asyncResult)
		{
			if (ElementContainer != null)
				return ElementContainer.EndInvoke(asyncResult);
			else
				throw new NotSupportedException("No UIElementPanelControl container!");
		}

		#endregion

		/// <summary>
		/// Gets or sets value denoting whether the element automatically sizes itself.
		/// </summary>
		[XmlIgnore]
		public bool AutoSize
		{
			get
			{
				return (m_privateFlags & ElementInternalFlags.AutoSizeMode) != 0; 
			}
			set
			{
				if(value)
				{
					if(!SetFlags(ElementInternalFlags.AutoSizeMode))
						return;
					// Turning AutoSize on invalidates the cached size so the next layout measures
					// again.
					SetAutoSizeInvalid();
					OnAutoSizeChanged();
					Invalidate();
				}
				else
				{
					if(!ResetFlags(ElementInternalFlags.AutoSizeMode))
						return;
					OnAutoSizeChanged();
				}
			}
		}

		/// <summary>
		/// Occurs when the AutoSizeMode property value has changed.
		/// </summary>
		protected override void OnAutoSizeChanged()
		{
			// Inside a panel the panel reapplies its child layout rules; standalone elements
			// become freely movable and sizable.
			if(m_parent != null && m_parent is UIPanel)
			{
				((UIPanel)m_parent).InitChildLayout(this);
				((UIPanel)m_parent).SetDefaultChildBehavior(this);
				SetFlags(ElementInternalFlags.RecalculateBounds);
			}
			else
				SetLayoutBehavior(LayoutBehaviorRules.MoveableAndSizeable);
		}

		/// <summary>
		/// Returns true if the element should be skipped based on the skip value 
		/// </summary>
		/// <param name="parentsPoint">point relative to parent</param>
		/// <param name="skipValue">inheritance level</param>
		/// <returns>true if the element should be skipped</returns>
		internal bool Skip(Point parentsPoint, GetElementAtPointSkip skipValue)
		{
			if (skipValue == GetElementAtPointSkip.Invisible)
			{
				if ((m_privateFlags & ElementInternalFlags.HiddenMask) != 0)
					return true;
			}
			else if (skipValue == GetElementAtPointSkip.Disabled)
			{
				if ((m_privateFlags & (ElementInternalFlags.Hidden | ElementInternalFlags.Disabled | ElementInternalFlags.HideInPanel | 
					ElementInternalFlags.ParentDisabled | ElementInternalFlags.ParentHidden)) != 0)
					return true;
			}
			else if (skipValue == GetElementAtPointSkip.Transparent)
			{
				if (UIBrushBase.IsTransparentBrush(UIAppearance.GetBrush(m_baseAppearance)))
					return true;
			}

			// After the state filters, the point must lie within the bounds, which are in parent
			// coordinates.
			return !Bounds.Contains(parentsPoint);
		}

		/// <summary>
		/// Gets an UIElement control at the specified point.
		/// </summary>
		/// <param name="p">LocationPoint to search</param>
		/// <param name="skipValue">Inheritance level</param>
		/// <returns>Found control; null if none found.</returns>
		public virtual UIElement GetElementAtPoint(Point p, GetElementAtPointSkip skipValue)
		{
			if (Skip(p, skipValue))
				return null;

			UIElement found	= this;

			// Hit-test-transparent elements pass the hit to the nearest ancestor that accepts it;
			// the result is null if none does.
			for (; found != null && (found.m_privateFlags & ElementInternalFlags.TransparentMouse) != 0; found = found.m_parent)
				;

			return found;
		}

		#region UpdateLayout
		#region SuspendLayout
		internal int m_layoutSuspend;

		/// <summary>
		/// Determines whether layout recalculation is suspended.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsLayoutSuspended
		{
			get 
			{ 
				if(this.m_layoutSuspend > 0 || this.m_isDisposed)
					return true;

				if(this.m_control != null)
					return this.m_control.IsLayoutSuspended;
                
				// A detached element counts as suspended unless it is a template, so templates can
				// lay out without a host control.
				return (this.m_privateFlags & ElementInternalFlags.Template) == 0;
			}
		}

		/// <summary>
		/// The SuspendLayout method is used to temporarily suspend the layout logic for the control.
		/// </summary>
		public virtual void SuspendLayout()
		{
			this.m_layoutSuspend++;
		}
		#endregion

		#region ResumeLayout
		/// <summary>
		/// The ResumeLayout method is used to resume the layout logic for the control.
		/// </summary>
		public virtual void ResumeLayout()
		{
			// The counter never goes negative; the pending update runs only when the last
			// suspension ends.
			if(this.m_layoutSuspend > 0)
				this.m_layoutSuspend--;
			if(this.m_layoutSuspend == 0)
				this.OnLayoutResumed();
		}

		internal void SuspendAllLayout(UIElement start)
		{
			start.SuspendLayout();
			UIPanel p = start as UIPanel;
			if (p != null)
			{
				foreach(UIElement e in p.Children)
					SuspendAllLayout(e);
			}

		}

		internal void ResumeAllLayout(UIElement start)
		{
			UIPanel p = start as UIPanel;
			if (p != null)
			{
				// Children are resumed before the parent, so their pending layouts are done before
				// the parent relayouts.
				foreach(UIElement e in p.Children)
					ResumeAllLayout(e);
			}
			start.ResumeLayout();
		}

		/// <summary>
		/// Processes a pending layout update after the layout logic is resumed.
		/// </summary>
		protected internal virtual void OnLayoutResumed()
		{
			if ((this.m_privateFlags & ElementInternalFlags.LayoutUpdated) != 0)
				this.ProcessLayoutUpdate();
		}
		#endregion
		#endregion

		/// <summary>
		/// Forces update bounds of the element
		/// </summary>
		public void UpdateLayout()
		{
			this.SetFlags(ElementInternalFlags.LayoutUpdated);
			if (this.DoInvalidate)
				this.Invalidate();
		}

		internal void RecalculateLayout()
		{
			this.SetFlags(ElementInternalFlags.LayoutUpdated | ElementInternalFlags.RecalculateBounds);
			this.Invalidate();
		}

		internal virtual void ProcessLayoutUpdate()
		{
			// Guards against reentrancy while OnLayoutUpdated runs; while suspended, the update is
			// only recorded.
			if((this.m_privateFlags & ElementInternalFlags.IsUpdatingLayout) != 0)
				return;

			
			if (!this.IsLayoutSuspended)
			{
				
				this.SetFlags(ElementInternalFlags.IsUpdatingLayout);

				this.OnLayoutUpdated();

				this.ResetFlags(ElementInternalFlags.LayoutUpdated | ElementInternalFlags.IsUpdatingLayout);
			}
			else if ((this.m_privateFlags & ElementInternalFlags.LayoutUpdated) == 0)
				this.SetFlags(ElementInternalFlags.LayoutUpdated);
		}

		internal bool LayoutRecalculationNeeded
		{
			get
			{
				// True only for a visible, styled element with a pending update that is not
				// already updating.
				return (this.m_privateFlags & (ElementInternalFlags.Hidden | ElementInternalFlags.LayoutUpdated | ElementInternalFlags.HideInPanel 
					| ElementInternalFlags.StyleInitialized | ElementInternalFlags.ParentHidden | ElementInternalFlags.IsUpdatingLayout))
					== (ElementInternalFlags.LayoutUpdated | ElementInternalFlags.StyleInitialized);
			}
		}

		/// <summary>
		/// Performs the work of setting the specified bounds of this element.
		/// </summary>
		protected internal virtual void OnLayoutUpdated()
		{
			// An auto-sized element whose size is no longer valid needs its bounds recalculated.
			if((this.m_privateFlags & (ElementInternalFlags.AutoSizeMode | ElementInternalFlags.ValidAutoSize)) == ElementInternalFlags.AutoSizeMode)
				this.SetFlags(ElementInternalFlags.RecalculateBounds);
		}

		#region Capture
		/// <summary>
		/// Determines whether the mouse is captured to the UIElement control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Capture
		{
			get
			{
				UIElementControl container = this.ElementContainer;
				return container != null && container.MouseCapture == this;
			}
			set
			{
				UIElementControl container = this.ElementContainer;
				if (container != null)
				{
					if (value)
						container.SetCapture(this);
					else
						container.ReleaseCapture(this);
				}
			}
		}
		#endregion

		#region MouseDown
		/// <summary>
		/// Handles MouseDown event fired by each UIElement child. See UIElement class description.
		/// </summary>
		public event UIMouseEventHandler MouseDown;

		/// <summary> 
		/// Raises the MouseDown event. 
		/// </summary> 
		/// <param name="e">An UIMouseButtonEventArgs that contains the event data.</param> 
		protected virtual void OnMouseDown(UIMouseEventArgs e) 
		{ 
			if(this.MouseDown != null) 
				MouseDown(this, e); 
		} 

		internal virtual bool ProcessMouseDown(UIMouseEventArgs e)
		{
			// Show context menu
			if (!HandleContextMenu(e))
			{
				OnMouseDown(e);
				return true;
			}

			return false;
		}
		#endregion

		#region MouseUp

		#region MouseMove
		/// <summary>
		/// Handles MouseMove event fired by each UIElement child. See UIElement class description.
		/// </summary>
		public event UIMouseEventHandler MouseMove;

		/// <summary> 
		/// Raises the MouseMove event. 
		/// </summary> 
		/// <param name="e">An UIMouseEventArgs that contains the event data.</param> 
		protected internal virtual void OnMouseMove(UIMouseEventArgs e) 
		{ 
			if(this.MouseMove != null) 
				MouseMove(this, e); 
		} 
		#endregion

		/// <summary>
		/// Handles MouseUp event fired by each UIElement child. See UIElement class description.
		/// </summary>
		public event UIMouseEventHandler MouseUp;

		/// <summary> 
		/// Raises the MouseUp event. 
		/// </summary> 
		/// <param name="e">An UIMouseEventArgs that contains the event data.</param> 
		protected internal virtual void OnMouseUp(UIMouseEventArgs e) 
		{ 
			if(this.MouseUp != null) 
				MouseUp(this, e); 
		} 
		#endregion

		#region Click
		/// <summary>
		/// Handles Click event fired by each UIElement child. See UIElement class description.
		/// </summary>
		public event UIMouseEventHandler Click;

		/// <summary> 
		/// Raises the Click event. 
		/// </summary> 
		/// <param name="e">An UIMouseEventArgs that contains the event data.</param> 
		protected internal virtual void OnClick(UIMouseEventArgs e) 
		{ 
			if(this.Click != null) 
				Click(this, e); 
		} 
		#endregion

		#region KeyDown
		/// <summary>
		/// Handles KeyDown event fired by each UIElement child. See UIElement class description.
		/// </summary>
		public event KeyEventHandler KeyDown;

		/// <summary> 
		/// Raises the KeyDown event. 
		/// </summary> 
		/// <param name="e">A KeyEventArgs that contains the event data.</param> 
		protected virtual void OnKeyDown(KeyEventArgs e) 
		{ 
			if(this.KeyDown != null) 
				KeyDown(this, e); 
		} 

		internal void ProcessKeyDown(KeyEventArgs e)
		{
			OnKeyDown(e);
			if(!(e.Handled || IsTemplate))
			{
				// change the focused control when keys pressed
				Keys code	= e.KeyCode;    				
				// Arrow keys Left..Down are a contiguous range; Right and Down move forward, Left
				// and Up backward.
				if ((code >= Keys.Left) && (code <= Keys.Down))
				{
					if(SelectNextControl(code == Keys.Right || code == Keys.Down))
					{
						e.Handled = true;
					}
				}
				else if (code == Keys.Tab)
				{
					if(SelectNextControl(!e.Shift))
					{
						e.Handled = true;
					}
				}
			}
		}
		#endregion

		#region KeyUp
		/// <summary>
		/// Handles KeyUp event fired by each UIElement child. See UIElement class description.
		/// </summary>
		public event KeyEventHandler KeyUp;

		/// <summary> 
		/// Raises the KeyUp event. 
		/// </summary> 
		/// <param name="e">An KeyEventArgs that contains the event data.</param> 
		protected virtual void OnKeyUp(KeyEventArgs e) 
		{ 
			if(this.KeyUp != null) 
				this.KeyUp(this, e); 
		}
        
		internal void ProcessKeyUp(KeyEventArgs e)
		{
			this.OnKeyUp(e);
		}
        #endregion

		#region KeyPress
		/// <summary>
		/// Handles KeyPress event fired by each UIElement child. See UIElement class description.
		/// </summary>
		public event KeyPressEventHandler KeyPress;

		/// <summary> 
		/// Raises the KeyPress event. 
		/// </summary> 
		/// <param name="e">An KeyPressEventArgs that contains the event data.</param> 
		protected virtual void OnKeyPress(KeyPressEventArgs e) 
		{ 
			if(this.KeyPress != null) 
				this.KeyPress(this, e); 
		}
        
		internal void ProcessKeyPress(KeyPressEventArgs e)
		{
			this.OnKeyPress(e);
		}
		#endregion

		#region SelectNextControl
		/// <summary>
		/// Recursively finds next UIElement control and activates it.
		/// </summary>
		/// <param name="ctl">Element to activate</param>
		/// <param name="forward">Look forward</param>
		/// <param name="tabStopOnly">Return tab stop only</param>
		/// <param name="nested">Include nested collections</param>
		/// <param name="wrap">Wrap the search</param>
		/// <param name="allowOutsideControls"> Allow search outside UIElementControl </param>
		/// <returns>True if next was activated, false otherwise</returns>
		public virtual bool SelectNextControl(
			UIElement ctl,
			bool forward,
			bool tabStopOnly,
			bool nested,
			bool wrap,
			bool allowOutsideControls)
		{
			if(this.m_isDisposed)
				return false;

			// Elements with a parent delegate upward; only the root tries controls outside the
			// host, then wraps to the root panel's first element.
			if (m_parent != null)
				return m_parent.SelectNextControl(this, forward, tabStopOnly, nested, wrap, allowOutsideControls);

			if (this.m_control != null)
			{
				if (allowOutsideControls)
				{
					Control parent = m_control.Parent;
					if (parent != null && parent.SelectNextControl(m_control, forward, tabStopOnly, nested, wrap))
						return true;
				}
				if (wrap)
				{
					UIPanel panel = m_control.m_elementCtrl as UIPanel;
					if (panel != null)
						return panel.SelectNextControl(null, forward, tabStopOnly, nested, false, false);
				}
			}
			return false;
		}

		/// <summary>
		/// Activates next UIElement control.
		/// </summary>
		/// <param name="forward">Look forward</param>
		/// <returns>True if next was activated, false otherwise</returns>
		public bool SelectNextControl(bool forward)
		{
			if(m_parent != null)
				return m_parent.SelectNextControl(this, forward, true, true, true, true);
			if(this.m_control != null)
			{
				Control parent = this.m_control.Parent;
				return parent != null && parent.SelectNextControl(this.m_control, forward, true, true, true);
			}
			return false;
		}
		#endregion

		#region focus events
		/// <summary>
		/// Handles the GettingFocus event of the UIElement
		/// </summary>
		public event CancelEventHandler GettingFocus;
		/// <summary>
		/// Handles the GotFocus event of the UIElement
		/// </summary>
		public event EventHandler GotFocus;
		/// <summary>
		/// Handles the LostFocus event of the UIElement
		/// </summary>
		public event EventHandler LostFocus;

		/// <summary>
		/// Raises the GettingFocus event.
		/// </summary>
		/// <param name="e">A cancelable event argument.</param>
		protected internal virtual void OnGettingFocus(CancelEventArgs e)
		{
			if (this.GettingFocus != null) 
				this.GettingFocus(this, e); 
		} 

		/// <summary>
		/// Raises the GotFocus event.
		/// </summary>
		protected internal virtual void OnGotFocus()
		{
			this.ResetActualDrawObjects(DrawObjects.Flags.DrawChanged);
			if (this.GotFocus != null) 
				this.GotFocus(this, EventArgs.Empty); 

			if (this.m_baseAppearance.HasFocusBkgnd) 
			{
				UIPanel panel = this.m_parent as UIPanel;
				if (panel != null && !(m_parent is UIPagePanel) && panel.EnsureVisible(this))
					return;

				this.Invalidate();
			}
		}

		/// <summary>
		/// Raises the LostFocus event.
		/// </summary>
		protected internal virtual void OnLostFocus()
		{
			this.ResetActualDrawObjects(DrawObjects.Flags.DrawChanged);
			if (this.LostFocus != null) 
				this.LostFocus(this, EventArgs.Empty); 

			if (this.m_baseAppearance.HasFocusBkgnd) 
				this.Invalidate();
		}
		#endregion

		#region Focusable
		/// <summary>
		/// Gets or sets value designating whether the element can receive focus.
		/// </summary>
		[XmlIgnore]
		public bool IsFocusable 
		{
			get { return (m_privateFlags & ElementInternalFlags.IsFocusable) == ElementInternalFlags.IsFocusable; }
			set 
			{
				if(value)
					SetFlags(ElementInternalFlags.IsFocusable);
				else
				{
					ResetFlags(ElementInternalFlags.IsFocusable);
					if(m_control != null)
						m_control.ResetFocus(this);
				}
			}
		}

		/// <summary>
		/// Gets or sets value designating whether the element can be returned in GetElementAtPoint method.
		/// </summary>
		[XmlIgnore]
		public bool IsHitTestVisible 
		{
			get { return !((m_privateFlags & ElementInternalFlags.TransparentMouse) == ElementInternalFlags.TransparentMouse); }
			set 
			{
				if(value)
				{
					ResetFlags(ElementInternalFlags.TransparentMouse);
				}
				else
				{
					SetFlags(ElementInternalFlags.TransparentMouse);
				}
			}
		}

		/// <summary>
		/// Determines whether this element has the input focus.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool Focused 
		{
			get { return (m_control != null && (m_privateFlags & ElementInternalFlags.PassiveTemplate) == 0 && m_control.FocusedElement == this); }
		}

		/// <summary>
		/// Activates the element if IsFocusable and Enabled are true and the element does not contain any other focusables.
		/// </summary>
		/// <returns>true if focus was successfuly set; false otherwise.</returns>
		public bool Focus()
		{
			return m_control != null && m_control.SetFocusedElement(this);
		}

		/// <summary>
		/// Gets or sets the tab order of the element.
		/// </summary>
		[XmlAttribute]
		public int TabIndex
		{
			// A never-assigned index of -1 reads as 0 but is still replaced when the element is
			// added to a collection.
			get{return (_TabIndex < 0) ? 0 : _TabIndex;}
			set 
			{ 
				if (value < 0) 
					throw new ArgumentOutOfRangeException("TabIndex", string.Format("Value of '{0}' is not valid for 'TabIndex'. 'TabIndex' must be greater than or equal to 0.", value)); 
				_TabIndex = value;
			}
		}

		private bool ShouldSerializeTabIndex()
		{
			return (_TabIndex > 0);
		}
		#endregion

		#region TabStop
		/// <summary>
		/// Gets or sets value designating whether the element is in the tab order of its parent UIElementControl.
		/// </summary>
		[XmlIgnore]
		public bool TabStop 
		{
			get { return (m_privateFlags & ElementInternalFlags.IsTabStop) == ElementInternalFlags.IsTabStop; }
			set 
			{
				if(value)
					SetFlags(ElementInternalFlags.IsTabStop);
				else
					ResetFlags(ElementInternalFlags.IsTabStop);
			}
		}
		#endregion

		#region copy implementation
		internal virtual void Copy(UIElement src)
		{
			this.m_Bounds							= src.m_Bounds;
			this.m_layout							= src.m_layout;
			this.m_padding							= src.m_padding;
			this.m_privateFlags						= src.m_privateFlags;
			this.m_control							= src.m_control;
			this.m_roundedCornerRadius				= src.m_roundedCornerRadius;
			this.m_roundedCornerStyles				= src.m_roundedCornerStyles;
			
			this.DisposeAppearance();
			// A shared appearance is referenced, a cloned one is cloned again so the two elements
			// never share a private copy.
			if (!src.IsAppearanceCloned)
			{
				this.m_baseAppearance				= src.m_baseAppearance;
			}
			else
			{
				CloneElementStyle(src.m_baseAppearance);
			}
		}
		#endregion

		#region Parent
		/// <summary>
		/// Fired when the parent value changed
		/// </summary>
		public event EventHandler ParentChanged;

		/// <summary>
		/// Raises the ParentChangedEvent
		/// </summary>
		/// <param name="e">An EventArgs containing the event data</param>
		protected override void OnParentChanged(EventArgs e)
		{
			if((this.m_privateFlags & (ElementInternalFlags.AutoSizeMode | ElementInternalFlags.ValidAutoSize)) == ElementInternalFlags.AutoSizeMode)
				this.SetFlags(ElementInternalFlags.RecalculateBounds);

			if (this.ParentChanged != null) 
				this.ParentChanged(this, EventArgs.Empty); 
		}
		#endregion

		#region Layout part

		private GridLocation m_gridPosition = GridLocation.Empty;

		internal GridLocation GridLocation
		{
			get { return m_gridPosition; }
			set
			{
				if (m_gridPosition != value)
				{
					// Spans below 1 are raised to 1 so every cell takes at least one row and
					// column.
					if (value.ColumnSpan < 1)
						value.ColumnSpan = 1;
					if (value.RowSpan < 1)
						value.RowSpan = 1;

					m_gridPosition = value;
			
					if (Parent is UIGridPanel)
						((UIGridPanel)Parent).UpdateGridPosition(this);
				}
			}
		}

		internal void SetGridPanelPosition(Rectangle parentArea, bool bInvalidate)
		{
			// A zero-sized grid cell hides the element, and focus moves to the parent.
			if (parentArea.Width == 0 || parentArea.Height == 0)
			{
				SetFlags(ElementInternalFlags.HideInPanel);
				ResetFlags(ElementInternalFlags.RecalculateBounds);
				
				if (Focused && m_parent != null)
					m_parent.Focus();

			}
			else
			{
				ResetFlags(ElementInternalFlags.HideInPanel);
				RecalculateBounds(parentArea, bInvalidate);
			}
		}

		internal void SetStackPanelPosition(Rectangle parentArea, bool bVertical)
		{
			if ((m_privateFlags & (ElementInternalFlags.AutoSizeMode | ElementInternalFlags.ValidAutoSize)) == ElementInternalFlags.AutoSizeMode)
				this.ValidateAutoSize();

			HAlignment h; VAlignment v;
			// In a vertical stack only the horizontal margin on the aligned side is kept and
			// vertical placement is centered; horizontal stacks do the reverse.
			if (bVertical)
			{
				h = m_layout.HorizontalAlignment;
				switch (h)
				{
					case HAlignment.Left:	
						m_layout = new ElementLayout(h, VAlignment.Center, new Thickness(m_layout.Margin.Left, 0, 0, 0), m_layout.Size);
						break;
					case HAlignment.Right:	
						m_layout = new ElementLayout(h, VAlignment.Center, new Thickness(0, 0, m_layout.Margin.Right, 0), m_layout.Size);
						break;
					case HAlignment.Center:	
						m_layout = new ElementLayout(h, VAlignment.Center, Thickness.Empty, m_layout.Size);
						break;
					case HAlignment.Stretch:
						m_layout = new ElementLayout(h, VAlignment.Center, new Thickness(m_layout.Margin.Left, 0, m_layout.Margin.Right, 0), m_layout.Size);
						break;
				}
			}
			else
			{
				v = m_layout.VerticalAlignment;
				switch (v)
				{
					case VAlignment.Top:	
						m_layout = new ElementLayout(HAlignment.Center, v, new Thickness(0, m_layout.Margin.Top, 0, 0), m_layout.Size);
						break;
					case VAlignment.Bottom:	
						m_layout = new ElementLayout(HAlignment.Center, v, new Thickness(0, 0, 0, m_layout.Margin.Bottom), m_layout.Size);
						break;
					case VAlignment.Center:	
						m_layout = new ElementLayout(HAlignment.Center, v, Thickness.Empty, m_layout.Size);
						break;
					case VAlignment.Stretch:
						m_layout = new ElementLayout(HAlignment.Center, v, new Thickness(0, m_layout.Margin.Top, 0, m_layout.Margin.Bottom), m_layout.Size);
						break;
				}
			}
			this.RecalculateBounds(parentArea, false);
		}

		internal override void RecalculateBounds()
		{
			ResetFlags(ElementInternalFlags.RecalculateBounds);
			if (m_isDisposed)
				return;

			if (m_parent != null)
			{
				RecalculateBounds(m_parent.GetElementArea(this), false);
				// After recalculating, a parent that rearranges on child changes is rearranged
				// unless it is already rearranging.
				if ((m_parent.m_privateFlags & (ElementInternalFlags.RearrangeOnChildLayoutChanged | ElementInternalFlags.IsRearranging)) == ElementInternalFlags.RearrangeOnChildLayoutChanged
					&& (m_privateFlags & ElementInternalFlags.Template) == 0 && m_control != null)
				{
					UIPanel panel = (m_parent as UIPanel);
					if (panel != null)
						panel.Rearrange(true);
				}
			}
			else
			{
				if (m_control != null )
				{
					// The root element of a control tracks the control's size, except when
					// auto-sized, where the control is resized to the element under a lock that
					// prevents resize feedback.
					if (m_control.m_elementCtrl != this)
					{
						RecalculateBounds(new Rectangle(0, 0, m_control.Width, m_control.Height), true);
					}
					else if (AutoSize)
					{
						if ((m_privateFlags & ElementInternalFlags.ValidAutoSize) == 0)
							this.ValidateAutoSize();

						Size oldSize = m_layout.Size;

						RecalculateBounds(new Rectangle(0, 0, oldSize.Width, oldSize.Height), false);

						if (!m_control.bSizeLocked && m_control.Size != oldSize)
						{
							m_control.bSizeLocked = true;
							m_control.Size = oldSize;
							m_control.bSizeLocked = false;
						}
					}
					else
					{
						Size oldSize		= m_Bounds.Size;
						Size newSize		= m_control.Size;
						m_Bounds = new Rectangle(0, 0, newSize.Width, newSize.Height);
						m_layout = ElementLayout.Empty;
						if (m_Bounds.Size != oldSize)
						{
							SetFlags(ElementInternalFlags.LayoutUpdated);
							OnResize(m_Bounds.Size);
						}
						ResetFlags(ElementInternalFlags.RecalculateBounds);
					}
				}
				else
				{
					Point ptLoc			= this.Layout.Location;
					Size sz				= this.Layout.Size;
					m_Bounds			= new Rectangle(ptLoc.X, ptLoc.Y, sz.Width, sz.Height);
					// Without a host the bounds come from the layout and stay flagged, so they are
					// recalculated once hosted.
					m_privateFlags		|= ElementInternalFlags.RecalculateBounds;
				}
			}
		}

		internal bool RecalculateBounds(Rectangle parentArea, bool bInvalidateParent)
		{
			Rectangle oldBounds			= m_Bounds;
			bool bSizeChange			= false;

			if ((m_privateFlags & (ElementInternalFlags.AutoSizeMode | ElementInternalFlags.ValidAutoSize)) == ElementInternalFlags.AutoSizeMode 
				&& !IsLayoutSuspended)
				ValidateAutoSize();

			ResetFlags(ElementInternalFlags.RecalculateBounds);
			m_Bounds = m_layout.GetBounds(parentArea);

			if (m_Bounds.Size != oldBounds.Size)
			{
				bSizeChange = true;
				m_privateFlags |= ElementInternalFlags.LayoutUpdated;

				OnResize(m_Bounds.Size);
				
				ResetFlags(ElementInternalFlags.RecalculateBounds);
			}

			// The parent is repainted over the union of the old and new bounds, unless the element
			// is hidden, a template, or being drawn or scrolled.
			if (bInvalidateParent && (m_privateFlags & (ElementInternalFlags.Hidden | ElementInternalFlags.Template | ElementInternalFlags.RedrawSuspended
				| ElementInternalFlags.IsDrawing | ElementInternalFlags.HideInPanel | ElementInternalFlags.StyleApplying
				| ElementInternalFlags.IsScrolling | ElementInternalFlags.AbsoluteBounds
				| ElementInternalFlags.ParentHidden)) == 0 && m_parent != null)
				m_parent.InvalidateContent(Rectangle.Union(oldBounds, m_Bounds));

			return bSizeChange;
		}

		internal override void ValidateAutoSize()
		{
			if((this.m_privateFlags & ElementInternalFlags.LayoutUpdated) != 0)
				this.ProcessLayoutUpdate();

			this.m_privateFlags		|= ElementInternalFlags.ValidAutoSize;

			Size desiredSize = DesiredSize;
			Size size = m_layout.Size;
			// Stretched layouts always reapply the desired size, since stretching may have changed
			// the bounds.
			if (desiredSize != size || m_layout.ContainStretch || m_Bounds.Size != desiredSize)
			{
				m_layout.SetSize(desiredSize);
				m_privateFlags |= ElementInternalFlags.RecalculateBounds;
			}
		}

		// layout
		internal void OnContainerResized(Size sz)
		{
			Size oldSize			= m_Bounds.Size;
			m_Bounds				= new Rectangle(0, 0, sz.Width, sz.Height);
			m_layout				= ElementLayout.Empty;
			this.SetFlags(ElementInternalFlags.LayoutChangeMask);
			this.ResetFlags(ElementInternalFlags.RecalculateBounds);
			if (oldSize != sz)
				this.OnResize(sz);
		}

		internal override void Resize(Size sz)
		{
			if (m_control != null && m_control.m_elementCtrl == this)
			{
				if (m_control.Size != sz)
				{
					// bSizeLocked is set while the control itself propagates a resize, which keeps
					// the element from pushing the size back.
					if (!m_control.bSizeLocked)
						m_control.Size = sz;
					m_Bounds		= new Rectangle(0, 0, sz.Width, sz.Height);
					m_layout		= ElementLayout.Empty;
					
					ResetFlags(ElementInternalFlags.RecalculateBounds);
					this.OnLayoutChanged(EventArgs.Empty);
				}
			}
			else if (m_layout.SetSize(sz))
			{
				ResetFlags(ElementInternalFlags.RecalculateBounds);
				Invalidate(m_Bounds);
				m_privateFlags |= ElementInternalFlags.LayoutChangeMask;
				this.OnLayoutChanged(EventArgs.Empty);
				Invalidate();
			}
		}

		internal void SetAlignment(HAlignment h, VAlignment v)
		{
			m_layout.HorizontalAlignment = h;
			m_layout.VerticalAlignment = v;
			m_privateFlags |= ElementInternalFlags.LayoutChangeMask;
		}

		internal void RegisterAsTemplate(UIControl owner)
		{
			bool bTemplate		= (m_privateFlags & ElementInternalFlags.Template) == ElementInternalFlags.Template;
			UIControl parent	= m_parent;
			OnRegisterAsTemplate(owner, true);
			// ParentChanged is raised only when the owner or the template state actually changes.
			if (parent != owner || !bTemplate)
				OnParentChanged(EventArgs.Empty);

		}

		internal virtual void OnRegisterAsTemplate(UIControl owner, bool bRegister)
		{
			// Templates cannot keep focus.
			if (bRegister && Focused && m_control != null)
				m_control.SetFocusedElement(null);

			UIControl parent	= m_parent;
			if (parent != null && parent != owner)
				this.Parent		= null;
			ResetActualDrawObjects(DrawObjects.Flags.DrawChanged);

			m_layoutRules		= LayoutBehaviorRules.MoveableAndSizeable;
			
			m_parent = owner;
			if (owner != null)
			{
				m_control			= owner.ElementContainer;
				if ((owner.m_privateFlags & ElementInternalFlags.IsScaled) != 0 && (m_privateFlags & ElementInternalFlags.IsScaled) == 0)
					this.Scale(Constants.ScaleFactor);
			}
			if (bRegister)
			{
				// Templates are sized by their owner, so auto size is switched off on
				// registration.
				ResetFlags(ElementInternalFlags.AutoSizeMode);
				SetFlags(ElementInternalFlags.Template);
			}
			else
			{
				this.SetFlags(ElementInternalFlags.RecalculateBounds);
				ResetFlags(ElementInternalFlags.Template);
			}
		}

		internal void CalculateBounds(Rectangle parentArea)
		{
			Size oldSize		= m_Bounds.Size;
			ResetFlags(ElementInternalFlags.RecalculateBounds);
			m_Bounds			= m_layout.GetBounds(parentArea);
			bool bSizeChange	= oldSize != m_Bounds.Size;

			if (bSizeChange)
				OnResize(m_Bounds.Size);
		}


		internal void SetRollerPosition(Point p, Size sz)
		{
			bool bSizeChange	= m_Bounds.Size != sz;
			ResetFlags(ElementInternalFlags.RecalculateBounds);
			m_layout			= new ElementLayout(HAlignment.Left, VAlignment.Top, new Thickness(p.X, p.Y, 0, 0), sz);
			m_Bounds			= m_layout.GetBounds(sz);

			if (bSizeChange)
				OnResize(sz);
		}

		internal void SetFixedBounds(Rectangle bounds)
		{
			Size oldSize = m_Bounds.Size;
			ResetFlags(ElementInternalFlags.RecalculateBounds);
			m_Bounds = bounds;
			m_layout = new ElementLayout(bounds);

			if (oldSize != m_Bounds.Size)
				OnResize(m_Bounds.Size);
		}

		internal void SetPosition(Point p, Size sz)
		{

			Size oldSize		= m_Bounds.Size;
			ResetFlags(ElementInternalFlags.RecalculateBounds);
			m_Bounds			= m_layout.GetBounds(sz);
			bool bSizeChange	= oldSize != m_Bounds.Size;

			if (bSizeChange)
				OnResize(m_Bounds.Size);
			
			// Bounds are computed at the origin to detect a size change, then moved to the
			// position.
			m_Bounds.Offset(p.X, p.Y);
		}

		internal void ShiftElement(int shiftX, int shiftY)
		{
			m_Bounds.Offset(shiftX, shiftY);
		}
		#endregion

		#region Read/Write XML Implementation
		#region Write

		/// <summary>
		/// Called by FormComponent to create FormDescriptor that contains the designer properties
		/// </summary>
		/// <param name="writer">Object for writing properties to .xml file</param>
		protected internal override void OnWriteXml(UIWriter writer)
		{
			System.ComponentModel.PropertyCache properties = writer.GetProperties(this);
			m_layout.WriteXml(writer, null);
			if (m_gridPosition != GridLocation.Empty)
				writer.WriteAttributeString("GridLocation", m_gridPosition.ToString());
			
			if (this.ShouldSerializePadding())
				writer.WriteAttributeString("Padding", m_padding.ToShortString(writer.X_DPIUnscale, writer.Y_DPIUnscale));
	
			properties.Write(writer, this, null, false);
			if (this.IsAppearanceCloned)
				m_baseAppearance.Write(writer);
		}

		#endregion

		#region Read
		/// <summary>
		/// Called by FormComponent  for any unknown XmlNode found in control initialization XmlNode
		/// </summary>
		/// <param name="reader">object for reading XmlNode values</param>
		/// <param name="elementName"></param>
		/// <returns>If true, control knows how to initialize and handle the XmlNode</returns>
		protected internal override bool OnReadDescendantElement(UIReader reader, string elementName)
		{
			if (elementName == "Brush")
			{
				string name			= reader["Name"];
				// Brush names map onto element states from Normal through Invalid; any other name
				// is handed to the generic property setter.
				for (ElementState i = ElementState.Normal; i <= ElementState.Invalid; i++)
				{
					if (name == UIStyle.bkgndNames[(int)i])
					{
						UIBrush br	= new UIBrush(reader);
						this.SetClonedBackground(i, br);
						return true;
					}
				}
				if (reader.SetProperty(this, name))
					return true;
			}
			return false;
		}
		#endregion
		#endregion
	}
}
