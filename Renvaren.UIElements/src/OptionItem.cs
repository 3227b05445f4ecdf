/*
 * Represents one row of an option view, holding the title, flags, layout position and height, and
 * an optional element built on demand by OnCreateElement. The element is registered as a template
 * with the owning view once the item's collection has an owner. Selecting and deselecting the item
 * switches the element between template and live control, copying text each way. Enabled and text
 * changes reach the owning view through the parent collection to repaint or recompute auto
 * heights.
 */
using System;
using System.Xml.Serialization;
using System.Drawing;
using System.ComponentModel;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Option item object that is used to store data in OptionView
	/// </summary>
	[DesignTimeVisible(false)]
	public class OptionItem : Component, IUISerializable
	{
		private OptionItemCollection m_parentCollection;
		internal InternalOptionItemFlags m_flags;
		internal string m_title;
		private string m_name;
		private object m_tag;
		internal int m_height;
		/// <summary>
		/// Stays at -1 until the item is positioned; Invalidate does nothing while it is negative.
		/// </summary>
		internal int m_position = -1;
		private UIElement m_element;

		/// <summary>
		/// Creates new instance of this class.
		/// </summary>
		public OptionItem()
		{
		}

		/// <summary>
		/// Creates new instance of this class with required title.
		/// </summary>
		/// <param name="title">The title of this item.</param>
		public OptionItem(string title)
		{
			m_title = title;
		}

		/// <summary>
		/// Destroys the option item object.
		/// </summary>
		/// <param name="disposing">True if this is called from <see cref="Dispose()"/>.</param>
		protected override void Dispose(bool disposing)
		{
			m_parentCollection = null;
			if (m_element != null)
			{
				m_element.Dispose();
				m_element = null;
			}
			base.Dispose(disposing);
		}

		#region Public members

		/// <summary>
		/// Determines whether the item is enabled or not.
		/// </summary>
		/// <remarks>Set the value to false to disable the item.</remarks>
		[DefaultValue(true), XmlAttribute]
		public virtual bool Enabled
		{
			get { return !((m_flags & InternalOptionItemFlags.Disabled) == InternalOptionItemFlags.Disabled); }
			set
			{
				// Setting the current value is a no-op. Reading RightControl here creates the
				// element if it does not exist yet.
				if (Enabled != value)
				{
					if (value)
						m_flags = m_flags & ~InternalOptionItemFlags.Disabled;
					else
						m_flags |= InternalOptionItemFlags.Disabled;
					if (this.RightControl != null)
						this.RightControl.Enabled = value;
					Invalidate();
				}
			}
		}


		[XmlIgnore]
		internal virtual string DisplayText
		{
			get { return m_title; }
		}
		/// <summary>
		/// Determines the item's text.
		/// </summary>
		[XmlAttribute]
		[DefaultValue("")]
		public virtual string Text
		{
			// A null title reads as an empty string here, while DisplayText returns the raw field,
			// which may be null.
			get { return m_title == null ? string.Empty : m_title; }
			set
			{
				if (m_title != value)
				{
					m_title = value;
					// AutoHeight items recompute their size instead of only repainting.
					if ((this.m_flags & InternalOptionItemFlags.AutoHeight) != 0)
						RefreshAutoHeight();
					else
						Invalidate();
				}
			}
		}

		[Obsolete("Use property \"Text\" instead of \"Title\" ")]
		[XmlIgnore]
		public string Title
		{
			get { return Text; }
			set { Text = value; }
		}

		/// <summary>
		/// Name of this item, can be used for retrieving of given item from <see cref="OptionItemCollection.IndexOf(string)">OptionItemCollection</see>
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Name
		{
			get
			{
				string name = m_name;
				// An empty name falls back to the site's name, then to "". The setter stores null
				// for an empty value, so this fallback applies.
				if (String.IsNullOrEmpty(name))
				{
					if (Site != null)
						name = Site.Name;
					if (name == null)
						name = "";
				}
				return name;
			}
			set
			{
				if (String.IsNullOrEmpty(value))
				{
					m_name = null;
					return;
				}

				m_name = value;
			}
		}

		/// <summary>
		/// Tag object that is used for any purpose.
		/// </summary>
		[XmlAttribute]
		public object Tag
		{
			get { return m_tag; }
			set { m_tag = value; }
		}
		protected virtual bool ShouldSerializeTag()
		{
			return Tag != null;
		}
		public virtual void ResetTag()
		{
			Tag = null;
		}

		#endregion

		internal int Bottom
		{
			// For example, position 40 and height 20 give a bottom of 60.
			get { return m_position + m_height; }
		}

		/// <summary>
		/// Invalidates this item.
		/// </summary>
		public virtual void Invalidate()
		{
			UIOptionView view = null;
			if (m_position >= 0 && m_parentCollection != null)
			{
				if ((view = m_parentCollection.Owner) != null)
					view.Invalidate(this);
			}
		}

		/// <summary>
		/// Only OptionLabel items are recalculated, and only while the view's layout is not
		/// suspended.
		/// </summary>
		internal void RefreshAutoHeight()
		{
			UIOptionView view = null;
			if (m_parentCollection != null)
			{
				if ((view = m_parentCollection.Owner) != null)
				{
					if (!view.IsLayoutSuspended)
					{
						if (this is OptionLabel)
							view.RecalculateAutoSizes((OptionLabel)this);
					}
				}
			}
		}

		internal void UpdateViewlayout()
		{
			UIOptionView view = null;
			if (m_parentCollection != null)
			{
				if ((view = m_parentCollection.Owner) != null)
				{
					if (!view.IsLayoutSuspended)
					{
						view.DoLayoutUpdate();
						view.InvalidateContent();
					}
				}
			}
		}

		#region Protected and internal members
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public OptionItemCollection ParentCollection
		{
			get { return m_parentCollection; }
		}

		#region Event handling

		/// <summary>
		/// Called after the parent collection of this item has changed.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected virtual void OnParentCollectionChanged(EventArgs e)
		{
		}

		#endregion

		/// <summary>
		/// Sets the value of ParentCollection property
		/// </summary>
		/// <param name="parentCollection">New OptionItemCollection</param>
		internal virtual void SetParentCollection(OptionItemCollection parentCollection)
		{
			// The element is registered again when it is not yet a template or belongs to another
			// view; bounds are applied only once the item has a height. A null collection clears
			// the link but leaves the element as it was.
			m_parentCollection = parentCollection;
			if (m_element != null && parentCollection != null)
			{
				UIOptionView owner;
				if ((owner = parentCollection.Owner) != null)
				{
					if (!m_element.IsTemplate || m_element.Parent != parentCollection.Owner)
					{
						m_element.RegisterAsTemplate(owner);
						if (m_height > 0)
							m_element.SetBounds(owner.ItemBounds(this));
					}
				}
			}
			OnParentCollectionChanged(EventArgs.Empty);
		}

		[XmlIgnore]
		public UIElement RightControl
		{
			get
			{
				// If OnCreateElement returns null, the field stays null and the next read calls it
				// again; LayoutPending is set either way.
				if (m_element == null)
				{
					UIOptionView owner;
					if ((m_element = OnCreateElement()) != null)
					{
						m_element.SetFlags(ElementInternalFlags.CanInvalidateTemplate, true);
						if (this.ParentCollection != null && (owner = this.ParentCollection.Owner) != null)
						{
							m_element.RegisterAsTemplate(owner);
							if (m_height > 0)
								m_element.SetBounds(owner.ItemBounds(this));
						}
						// Only focusable elements get the handler, which deselects the item when
						// focus leaves.
						if (m_element.IsFocusable)
							m_element.LostFocus += new EventHandler(OnLostFocus);
					}
					m_flags |= InternalOptionItemFlags.LayoutPending;
				}
				return m_element;
			}
		}

		internal bool HasVisibleFocusableControl
		{
			get
			{
				return m_element != null && m_element.IsEnabledVisible && m_element.IsFocusable && Enabled;
			}
		}

		void OnLostFocus(object sender, EventArgs e)
		{
			OnSelectionChanged(false);
		}

		protected virtual UIElement OnCreateElement()
		{
			return null;
		}

		/// <summary>
		/// Selecting an enabled item turns the template into a live control: it receives the title,
		/// is attached to its parent's native container if it lacks one, and is shown and focused.
		/// Deselecting copies the edited text back into Text, returns the element to template mode,
		/// hides it and focuses the view. Nothing happens for a missing or non-focusable element.
		/// </summary>
		protected internal virtual void OnSelectionChanged(bool bSelected)
		{
			if (m_element != null && m_element.IsFocusable)
			{
				if (bSelected)
				{
					if (this.Enabled)
					{
						this.m_flags |= InternalOptionItemFlags.Focused;
						this.m_element.SetFlags(ElementInternalFlags.Template, false);
						if (m_element is UIControl)
							((UIControl)m_element).Text = m_title;
						if (m_element.m_control == null)
						{
							UIControl parent = m_element.m_parent;
							UIControl parentControl = parent;
							if (parent != null && parentControl.m_control != null)
								m_element.SetContainer(parentControl.m_control, parentControl);
						}
						m_element.Visible = true;
						m_element.Focus();
					}
				}
				else
				{
					m_flags &= ~InternalOptionItemFlags.Focused;
					if (m_element.ElementIsVisible)
					{
						if (m_element is UIControl)
							this.Text = ((UIControl)m_element).Text;
						m_element.SetFlags(ElementInternalFlags.Template, true);
						m_element.Visible = false;
						m_element.Parent.Focus();
						if ((m_flags & InternalOptionItemFlags.AutoHeight) != 0)
						{
							UIOptionView view = (UIOptionView)m_element.Parent;
							if (view != null)
							{
								// LayoutPending is set only when the recalculation reports a
								// change, and the final Invalidate is skipped.
								if (view.RecalculateAutoSizes((OptionLabel)this))
									m_flags |= InternalOptionItemFlags.LayoutPending;
								return;
							}
						}
					}
				}
				Invalidate();
			}
		}

		/// <summary>
		/// Returns the element only when a layout is pending. An element flagged LayoutUpdated is
		/// laid out here and marks the item pending; LayoutPending is not cleared here.
		/// </summary>
		internal UIElement ControlToRecalculate
		{
			get
			{
				UIElement element = RightControl;
				if (element == null)
					return null;
				if (element.HasFlags(ElementInternalFlags.LayoutUpdated))
				{
					element.SetFlags(ElementInternalFlags.LayoutUpdated, false);
					element.DoLayoutUpdate();
					m_flags |= InternalOptionItemFlags.LayoutPending;
				}
				if ((m_flags & InternalOptionItemFlags.LayoutPending) == 0)
					return null;
				return element;
			}
		}

		protected internal virtual void DrawRightControl(UIPaintEventArgs e, Rectangle rect, Point pos)
		{
			UIElement element = this.RightControl;
			if (element != null && element.ElementIsVisible)
			{
				Point loc = element.Bounds.Location;
				// The element's bounds are relative to the item, so they are offset by the item's
				// drawing position.
				loc.Offset(pos.X, pos.Y);
				element.DrawElement(e, loc);
			}
		}
		#endregion

		#region XML serialization
		public virtual void ReadXml(UIReader reader)
		{
			reader.ReadProperties(this, null, null);
		}

		public virtual void WriteXml(UIWriter writer, string name)
		{
			writer.WriteProperties(name, this, true);
		}
		#endregion
	}
}
