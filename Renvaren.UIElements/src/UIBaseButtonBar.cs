using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Renvaren.Controls;
using Renvaren.UIElements.Design;
using Renvaren.UIElements.Internals;
using Renvaren.UIElements.Themes;
using Renvaren.Drawing;
using System.Xml.Serialization;

namespace Renvaren.UIElements
{
	#region UIBaseButtonBar

	/// <summary>
	/// Implements base button bar.
	/// </summary>
	/// <seealso cref="UIButtonBar"/>
	/// <seealso cref="UIToolBar"/>
	/// <seealso cref="UIPopupMenu"/>
	/// <seealso cref="UIContextMenu"/>
	public class UIBaseButtonBar : UIControl
	{
		internal enum Template
		{
			Item = 0,
			LeftArrow,
			RightArrow,
			Count,
		}

		internal enum CheckAction
		{
			Canceled = 0,
			MouseDown,
			MouseUp,
		}

		internal static int ResetedScrollPos = int.MinValue;
		internal Orientation m_orientation = Orientation.Horizontal;
		internal TemplateList m_templates = new TemplateList((int)Template.Count);
		internal TextImageRelation m_textImageRelation = TextImageRelation.ImageBeforeText;
		ImageListEx m_imageList = null;
		int m_textImageSpacing = 0;
		Color m_imageTransparentColor = Color.Transparent;
		internal int m_buttonSpacing = 0;
		internal int m_buttonSize = 0;
		internal int m_firstVisible = 0;
		internal UIBarItem m_activeItem;
		internal int m_selectedIndex = -1;
		internal int m_separatorThickness = -1;
		internal Point m_originOffset = Point.Empty;
		internal int m_scrollPos = ResetedScrollPos;
		internal int m_focusedButton = -1;
		internal UIBarItemCollection m_items;

		internal UIBaseButtonBar(UIStyle style, string name)
			: base(style, name)
		{
		}

		internal override ElementInternalFlags DefaultFlags()
		{
			return ElementInternalFlags.IsFocusable | ElementInternalFlags.ClipContent | ElementInternalFlags.ClipRoundedBounds | ElementInternalFlags.IsTabStop;
		}

		/// <summary>
		/// Initializes a new instance of <see cref="UIBaseButtonBar"/> class.
		/// </summary>
		public UIBaseButtonBar() : this(null, null)
		{
		}

		/// <exclude/>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_items != null)
				{
					m_items.DisposeAndClear(); // dispose bar items, if any
				}
			}
			m_items = null;
			base.Dispose(disposing);
		}

#if !DESIGN

		internal override TemplateList Templates
		{
			get { return m_templates; }
		}

		/// <summary>
		/// Gets button item that serves as a template for elements in this collection.
		/// </summary>
		[FilterElement("Renvaren.UIElements.Design.FilterUIBaseButtonBarItemTemplate")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIButton ItemTemplate
		{
			get
			{
				UIButton item = (UIButton)m_templates[(int)Template.Item];
				if (item == null)
				{
					item = OnCreateItemTemplate();
					item.IsFocusable = false;
					item.RegisterAsTemplate(this);
					item.Invalidated += new UIInvalidateEventHandler(ItemInvalidated);
					m_templates[(int)Template.Item] = item;
				}
				return item;
			}
		}

		/// <exclude/>
		override protected internal Size DefaultSize
		{
			get { return new Size(200, 30); }
		}

		/// <exclude/>
		protected override Size OnCalculateDesiredContentSize()
		{
			if (Parent != null)
			{
				if (m_orientation == Orientation.Horizontal)
				{
					Size contentSize = Parent.ContentSize;
					return new Size(contentSize.Width, 30); // default height 30
				}
				return new Size(30, Parent.ContentSize.Height); // default width 30
			}
			return base.OnCalculateDesiredContentSize();
		}

		/// <include file="Doc/UIBaseButtonBar.xml" path="doc/TextAlignment/*"/>
		public override Alignment TextAlignment
		{
			get { return ItemTemplate.TextAlignment; }
			set
			{
				ItemTemplate.TextAlignment = value;
				base.TextAlignment = value;
			}
		}

		/// <summary>
		/// Gets or sets horizontal or vertical layout of the bar. Default is horizontal.
		/// </summary>
		/// <remarks>
		/// Defualt value is <see cref="Orientation.Horizontal"/>
		/// </remarks>
		[DefaultValue(Orientation.Horizontal)]
		[XmlAttribute]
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
		/// Gets or sets the position of text in relation to the image.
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

		/// <exclude/>
		protected virtual bool ShouldSerializeTextImageRelation()
		{
			return m_textImageRelation != TextImageRelation.ImageBeforeText;
		}

		/// <summary>
		/// Gets or sets the <see cref="Renvaren.Controls.ImageListEx"/> that contains the <see cref="Renvaren.Controls.ImageListEx.ImageCollection"/> displayed on the <see cref="UIBaseButtonBar"/>.
		/// </summary>
		public ImageListEx ImageList
		{
			get { return m_imageList; }
			set
			{
				if (m_imageList != value)
				{
					foreach (UIBarItem item in this.Items)
					{
						ImageListEx li = item.ImageList;
						if (li == null || li == m_imageList)
						{
							item.ImageList = value;
						}
					}
					m_imageList = value;
					SetAutoSizeInvalid();
					Invalidate();
				}
			}
		}

		/// <exclude/>
		protected virtual bool ShouldSerializeImageList()
		{
			return m_imageList != null && m_imageList.Images.Count > 0;
		}

		/// <summary>
		/// Sets the <see cref="ImageList"/> property to null.
		/// </summary>
		public virtual void ResetImageList()
		{
			if (m_imageList != null)
			{
				m_imageList = null;
			}
		}

		/// <summary>
		/// Gets or sets the spacing between the image and text of the control.
		/// </summary>
		[XmlAttribute, DefaultValue(0)]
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
		/// Gets or sets the image that is drawn to represent the control when the image is transparent.
		/// </summary>
		[DefaultValue("00FFFFFF")]
		[XmlAttribute]
		public Color ImageTransparentColor
		{
			get { return m_imageTransparentColor; }
			set
			{
				if (value.IsEmpty)
					value = Color.Transparent;
				if (value != m_imageTransparentColor)
				{
					m_imageTransparentColor = value;
					foreach (UIBarItem item in this.Items)
					{
						ImageListEx li = item.ImageList;
						if (li == m_imageList)
						{
							item.ImageTransparentColor = value;
						}
					}
					Invalidate();
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the width of separator in pixels. Value -1 means, that the separator will be drawn only in hot case or pressed case.
		/// Value 0 means, that no line will be drawn.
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

		/// <exclude/>
		protected virtual bool ShouldSerializeSeparatorThickness()
		{
			return m_separatorThickness != -1;
		}

		/// <exclude/>
		protected virtual UIButton OnCreateItemTemplate()
		{
			UIButton button = new UIButton(); // default constructor implements design time defaults
			button.PressedContentOffset = 0;
			return button;
		}

		/// <exclude/>
		protected virtual void OnOrientationChanged()
		{
		}

		/// <include file="Doc/UIBaseButtonBar.xml" path="doc/GetItemAtPoint/*"/>
		public virtual int GetItemAtPoint(Point pt)
		{
			Size sz = this.ContentSize;
			Rectangle rc = new Rectangle(0, 0, sz.Width, sz.Height);
			int count = this.Items.Count;
			if (count <= 0)
				return -1;

			if (!rc.Contains(pt))
				return -1;

			int c;
			int maxSize;
			if (m_orientation == Orientation.Horizontal)
			{
				c = pt.X;
				maxSize = rc.Width;
			}
			else
			{
				c = pt.Y;
				maxSize = rc.Height;
			}
			if (c >= 0 && c < maxSize)
			{
				int basePos = this.FirstVisible.m_position;
				if (m_scrollPos != ResetedScrollPos)
				{
					basePos -= m_scrollPos;
				}
				for (int i = m_firstVisible; i < count; i++)
				{
					UIBarItem item = this.Items[i];
					if (item.Visible)
					{
						int pos = item.m_position - basePos;
						if (pos <= c && pos + item.m_size > c)
							return i;
					}
				}
			}
			return -1;
		}

		/// <exclude/>
		protected UIBarItem FirstVisible
		{
			get
			{
				int count = this.Items.Count;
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

		/// <summary>
		/// Invalidates specific item and causes a paint message to be sent to the <see cref="UIBaseButtonBar"/>.
		/// </summary>
		/// <param name="item">Item to be invalidated.</param>
		public void Invalidate(UIBarItem item)
		{
			if (item.Visible)
				InvalidateContent(GetBounds(item));
		}

		void ItemInvalidated(object sender, UIInvalidateEventArgs e)
		{
			this.Invalidate();
		}

		/// <exclude/>
		virtual protected Rectangle GetBounds(UIBarItem item)
		{
			UIBarItem first = this.FirstVisible;
			if (first != null)
			{
				int scrollPos = (m_scrollPos == ResetedScrollPos) ? 0 : m_scrollPos;
				if (m_orientation == Orientation.Horizontal)
				{
					return new Rectangle(item.m_position - first.m_position + scrollPos, 0, item.m_size, ContentSize.Height);
				}
				else
				{
					return new Rectangle(0, item.m_position - first.m_position + scrollPos, ContentSize.Width, item.m_size);
				}
			}
			return Rectangle.Empty;
		}

		/// <exclude/>
		protected override void OnForegroundChanged(object sender, UITextEventArgs e)
		{
			m_templates.ResetDrawObjects(DrawObjects.Flags.FontChanged);
			base.OnForegroundChanged(sender, e);
		}

		/// <exclude/>
		protected internal override void OnFontChanged(UIElement fontOwner, Font font)
		{
			m_templates.ResetDrawObjects(DrawObjects.Flags.FontChanged);
			base.OnFontChanged(fontOwner, font);
			this.Rearrange();
		}

		/// <exclude/>
		protected virtual void DrawItem(UIPaintEventArgs e, int index, UIBarItem item, Rectangle rect, bool bChecked)
		{
			UIButton buttonTemplate = this.ItemTemplate;
			if (item.m_stateImages != null)
			{
				item.m_stateImages.TextImageRelation = m_textImageRelation;
				item.m_stateImages.TextImageSpacing = m_textImageSpacing;
				item.m_stateImages.ImageAlignment = buttonTemplate.ImageAlignment;
			}
			UIStateIcons tmpStateIcons = buttonTemplate.m_stateImages;
			buttonTemplate.m_stateImages = item.m_stateImages;
			buttonTemplate.Text = item.Text;
			buttonTemplate.Check = bChecked;
			buttonTemplate.Enabled = item.Enabled;
			buttonTemplate.DrawElement(e, rect.Location, rect.Size);
			buttonTemplate.m_stateImages = tmpStateIcons;
		}

		/// <exclude/>
		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			if (m_separatorThickness > 0)
			{
				m_separatorThickness = (int)(m_separatorThickness * factor.Width); // widths are the same
			}
			m_buttonSpacing = (int)(m_buttonSpacing * factor.Width);
			m_buttonSize = (int)(m_buttonSize * factor.Width);
			base.ScaleElement(factor, specified);
		}

		/// <exclude/>
		override protected void OnResize(Size newCtrlSize)
		{
			base.OnResize(newCtrlSize);
			this.Rearrange();
		}

		internal virtual void Rearrange()
		{
			SetFlags(ElementInternalFlags.LayoutUpdated, true);
			InvalidateContent();
		}

		/// <include file="Doc/UIElement.doc.xml" path="doc/members[@name='UIElement']/OnLayoutUpdated/*"/>
		override protected internal void OnLayoutUpdated()
		{
			if (IsLayoutSuspended)
				return;
			int pos = 0;
			int count = this.Items.Count;
			if (count > 0)
			{
				if (m_buttonSize > 0)
				{
					foreach (UIBarItem item in this.Items)
					{
						item.m_position = pos;
						if (item.Visible)
						{
							item.m_size = m_buttonSize;
							pos += item.m_size + m_buttonSpacing;
						}
						else
						{
							item.m_size = 0;
						}
					}
				}
				else
				{
					int maxSize = (m_orientation == Orientation.Horizontal) ? this.ContentSize.Width : this.ContentSize.Height; // just the first time when size is not set
					// find num visible items
					int numVisible = 0;
					foreach (UIBarItem item in this.Items)
					{
						if (item.Visible)
						{
							numVisible++;
						}
						else
						{
							item.m_position = 0;
							item.m_size = 0;
						}
					}
					// distribute space between items
					if (numVisible > 0)
					{
						int size = 0;
						if (m_buttonSpacing > 0)
						{
							int spacing = m_buttonSpacing;
							size = (maxSize - (numVisible - 1) * spacing) / numVisible;
						}
						else
						{
							size = maxSize / numVisible;	// last control might not be exact so fill rest of space to the bar
						}

						int visible = 0;
						for (int i = 0; i < count; i++)
						{
							UIBarItem item = this.Items[i];
							item.m_position = pos;
							if (item.Visible)
							{
								item.m_size = (visible < numVisible - 1) ? size : maxSize - pos; // last one is the rest
								pos += item.m_size + m_buttonSpacing;
								visible++;
							}
							else
							{
								item.m_size = 0;
							}
						}
					}
				}
				if (m_firstVisible < 0)
					m_firstVisible = 0;
				else if (m_firstVisible >= count)
					m_firstVisible = count - 1;
				if (!m_items[m_firstVisible].Visible)
				{
					int current = m_firstVisible;
					while (++m_firstVisible < count && !m_items[m_firstVisible].Visible)
					    ;
					if (m_firstVisible == count)
					{
						m_firstVisible = current;
						while (--m_firstVisible > 0 && !m_items[m_firstVisible].Visible)
							;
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

		void DrawLine(UIPaintEventArgs e, Rectangle r, Color lineColor, SolidBrush lineBrush)
		{
			r.Intersect(e.Clip.Rectangle);
			if (lineBrush != null)
				e.Graphics.FillRectangle(lineBrush, r);
			else
				e.VirtualBuffer.BlendRect(r, lineColor);
		}

		/// <exclude/>
		override protected void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			int count = (m_items != null) ? m_items.Count : 0;
			m_originOffset = Point.Empty;
			if (m_items != null && count > 0)
			{
				UIBarItem first;
				Rectangle clip = e.Clip.Rectangle;

				SolidBrush lineBrush = null;
				Color lineColor = this.BorderColor;
				int scrollPos = (m_scrollPos == ResetedScrollPos) ? 0 : m_scrollPos;
				int lineWidth = (m_separatorThickness < 0) ? this.BorderOffset : m_separatorThickness;
				if (lineWidth > 0)
				{
					if (lineColor.A == 255 || e.VirtualBuffer == null)
						lineBrush = new SolidBrush(lineColor);
				}

				first = this.FirstVisible;
				clip.Intersect(rect);
				if (this.Orientation == Orientation.Horizontal)
				{
					m_originOffset.X = scrollPos - first.m_position;
					int x = rect.X + m_originOffset.X;
					int y = rect.Y;
					int height = rect.Height;
					for (int i = 0; i < count; i++)
					{
						UIBarItem item = this.Items[i];
						if (item.Visible)
						{
							int pos = x + item.m_position;
							if (pos > clip.Right)
								break;
							if (pos + item.m_size > clip.Left)
							{
								// draw item
								Rectangle r = new Rectangle(pos, y, item.m_size, height);
								DrawItem(e, i, item, r, item.Check);
								if (lineWidth > 0 && i < count - 1)
								{ // draw line when separator is or could be visible
									r = new Rectangle(r.Right - lineWidth, rect.Top, lineWidth, height);
									DrawLine(e, r, lineColor, lineBrush);
								}
							}
						}
					}
				}
				else
				{
					m_originOffset.Y = scrollPos - first.m_position;
					int x = rect.X;
					int y = rect.Y + m_originOffset.Y;
					int width = rect.Width;
					for (int i = 0; i < count; i++)
					{
						UIBarItem item = this.Items[i];
						if (item.Visible)
						{
							int pos = y + item.m_position;
							if (pos > clip.Bottom)
								break;
							if (pos + item.m_size > clip.Top)
							{
								//draw item
								Rectangle r = new Rectangle(x, pos, width, item.m_size);
								DrawItem(e, i, item, r, item.Check);
								if (lineWidth > 0 && i < count - 1)
								{ // draw line when separator is or could be visible
									r = new Rectangle(r.Left, r.Bottom - lineWidth, width, lineWidth);
									DrawLine(e, r, lineColor, lineBrush);
								}
							}
						}
					}
				}
				if (lineBrush != null)
				{
					lineBrush.Dispose();
					lineBrush = null;
				}
			}
		}

		/// <exclude/>
		override protected void OnMouseDown(UIMouseEventArgs e)
		{
			this.ResetScrollPos();

			m_focusedButton = this.GetItemAtPoint(e.ContentLocation);
			m_activeItem = (m_focusedButton >= 0 && Items[m_focusedButton].Enabled) ? Items[m_focusedButton] : null;
			if (m_activeItem != null)
			{
				this.OnItemChecked(m_focusedButton, CheckAction.MouseDown);
				this.Update();
			}
			base.OnMouseDown(e);
		}

		/// <exclude/>
		override protected internal void OnMouseUp(UIMouseEventArgs e)
		{
			if (m_activeItem != null)
			{
				int i = this.GetItemAtPoint(e.ContentLocation);
				if (i < 0 || m_focusedButton != i)
				{
					e.UpEventCanceled = true;
					this.OnItemChecked(i, CheckAction.Canceled);
				}
				else
				{
					this.OnItemChecked(i, CheckAction.MouseUp);
				}
				this.m_focusedButton = this.m_selectedIndex;
				this.Update();
			}
			base.OnMouseUp(e);
		}

		/// <exclude/>
		virtual internal void OnItemPropertyChanged(UIBarItem item, BarItemPropertyName name)
		{
			if (name == BarItemPropertyName.Visible)
			{
				Rearrange();
			}
			else
			{
				if (item.Visible && item.m_size > 0)
				{
					Invalidate(item);
				}
			}
		}

		/// <exclude/>
		virtual internal void OnItemChecked(int itemIndex, CheckAction action)
		{
		}
		
		/// <exclude/>
		override protected void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Handled)
				return;
			switch (e.KeyCode)
			{
				case Keys.Left:
				{
					if (m_focusedButton - 1 >= 0)
					{
						m_focusedButton--;
						e.Handled = true;
					}
					break;
				}
				case Keys.Right:
				{
					if (m_focusedButton + 1 < this.Items.Count)
					{
						m_focusedButton++;
						e.Handled = true;
					}
					break;
				}
				case Keys.Space:
				case Keys.Enter:
				{
					if (m_focusedButton >= 0 && m_focusedButton < this.Items.Count)
					{
						e.Handled = true;
					}
					break;
				}
			}
		}

#endif

		#region Serialization

		/// <exclude/>
		protected internal override bool OnReadDescendantElement(UIReader reader, string elementName)
		{
			if (elementName == "Items")
			{
				this.Items.ReadXml(reader);
				return true;
			}
			return base.OnReadDescendantElement(reader, elementName);
		}

		/// <exclude/>
		protected internal override void OnWriteXml(UIWriter writer)
		{
			base.OnWriteXml(writer);
			if (Items.Count > 0 && !(this.Parent is UITabPanel)) // because of UITabPage
				Items.WriteXml(writer, "Items");
		}

		internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
		{
			base.SetDefaultAppearance(p, style);
			m_textAlignment = 0;
		}
		#endregion

		#region Items

		/// <summary>
		/// Called when a bar item has been added to the <see cref="Items"/> collection.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected internal virtual void OnButtonAdded(UIBarItemEventArgs e)
		{
			UIBarItem item = e.Item;
			if (item.ImageList == null && m_imageList != null)
			{
				item.ImageList = m_imageList;
				item.ImageTransparentColor = m_imageTransparentColor;
			}
			item.SetParent(this);
			Rearrange();
		}

		/// <summary>
		/// Called when a bar item has been removed from the <see cref="Items"/> collection.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected internal virtual void OnButtonRemoved(UIBarItemEventArgs e)
		{
			UIBarItem item = e.Item;
			if (item.ImageList == m_imageList)
			{
				item.ImageList = null;
			}
			item.SetParent(null);
			Rearrange();
		}

		/// <summary>
		/// Gets the collection of bar items.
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

		#region Bar item event args

		/// <summary>
		/// Contains event data for <see cref="UIBaseButtonBar.UIBarItemEventHandler"/>.
		/// </summary>
		public class UIBarItemEventArgs
		{
			UIBarItem m_item;

			/// <exclude/>
			public UIBarItemEventArgs(UIBarItem element)
			{
				m_item = element;
			}

			/// <include file="Doc/EventArgs.doc.xml" path="doc/members[@name='EventArgs']/Item/*"/>
			public UIBarItem Item
			{
				get { return m_item; }
			}
		}
		/// <summary>
		/// Represents the method that will handle the event concerning a bar item.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event data.</param>
		public delegate void UIBarItemEventHandler(object sender, UIBaseButtonBar.UIBarItemEventArgs e);

		#endregion Bar item event args

		#region ButtonBarItemCollection

		/// <summary>
		/// Represents the <see cref="UIBaseButtonBar"/> button item collection.
		/// </summary>
		/// <seealso cref="UIButtonBar"/>
		/// <seealso cref="UIToolBar"/>
		public class UIBarItemCollection : System.Collections.CollectionBase, IUISerializable
		{
			internal UIControl m_owner;

			/// <exclude/>
			public UIBarItemCollection(UIControl owner)
			{
				m_owner = owner;
			}

			/// <exclude/>
			public int GetChildIndex(UIBarItem child)
			{
				return this.List.IndexOf(child);
			}

			/// <include file="Doc/UIElement.doc.xml" path="doc/ElementCollection/IndexOf/*"/>
			public int IndexOf(UIBarItem value)
			{
				return this.List.IndexOf(value);
			}

			/// <include file="Doc/UIElement.doc.xml" path="doc/ElementCollection/Contains/*"/>
			public bool Contains(UIBarItem value)
			{
				return this.List.Contains(value);
			}

			/// <include file="Doc/UIElement.doc.xml" path="doc/ElementCollection/Add/*"/>
			public int Add(UIBarItem value)
			{
				return this.List.Add(value);
			}

			/// <include file="Doc/UIElement.doc.xml" path="doc/ElementCollection/Insert/*"/>
			public void Insert(int index, UIBarItem value)
			{
				this.List.Insert(index, value);
			}

			/// <include file="Doc/UIElement.doc.xml" path="doc/ElementCollection/Remove/*"/>
			public void Remove(UIBarItem value)
			{
				this.List.Remove(value);
			}

			/// <include file="Doc/UIElement.doc.xml" path="doc/ElementCollection/this/*"/>
			public UIBarItem this[int index]
			{
				get 
				{
					if (index >= 0 && index < this.List.Count)
						return (UIBarItem)this.InnerList[index];
					return null;
				}
				set 
				{
					if (index >= 0 && index < this.List.Count)
						this.List[index] = value;
				}
			}

			/// <exclude/>
			protected override void OnInsertComplete(int index, object value)
			{
				UIBarItem item = value as UIBarItem;
				if (item != null && m_owner != null)
				{
					((UIBaseButtonBar)m_owner).OnButtonAdded(new UIBarItemEventArgs(item));
				}
				base.OnInsertComplete(index, value);
			}

			/// <exclude/>
			protected override void OnRemoveComplete(int index, object value)
			{
				UIBarItem item = value as UIBarItem;
				if (item != null && m_owner != null)
				{
					((UIBaseButtonBar)m_owner).OnButtonRemoved(new UIBarItemEventArgs(item));
				}
				base.OnRemoveComplete(index, value);
			}

			/// <exclude/>
			protected override void OnClear()
			{
				for (int i = 0; i < this.Count; i++)
				{
					if (this.InnerList[i] != null)
					{
						OnRemoveComplete(i, this.InnerList[i]);
					}
				}
				base.OnClear();
			}

			internal void DisposeAndClear()
			{
				for (int i = 0; i < this.Count; i++)
				{
					if (this.InnerList[i] != null)
					{
						OnRemoveComplete(i, this.InnerList[i]);
						UIBarItem item = this.InnerList[i] as UIBarItem;
						if (item != null)
							item.Dispose();
					}
				}
				base.OnClear();
				this.InnerList.Clear();
			}

			#region Serialization
			/// <exclude/>
			public void ReadXml(UIReader reader)
			{
				DisposeAndClear();
				reader.ReadCollection(this, "BarItem", typeof(UIBarItem));
			}

			/// <exclude/>
			public void WriteXml(UIWriter writer, string name)
			{
				writer.WriteCollection(this, name, "BarItem", false);
			}
			#endregion
		}
		#endregion ButtonBarItemCollection

		#endregion
	}
	#endregion
}
