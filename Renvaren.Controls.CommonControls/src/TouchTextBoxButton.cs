/*
 * Models a small image button hosted by another control, together with a list that owns such
 * buttons and re-announces their events. The host reports pointer positions and bounds through
 * MouseDown, MouseMove and MouseUp. Those calls drive the Pushed state and the Click event. Draw
 * paints the current image, optionally colour-keyed, or a black outline when there is no image.
 * Most property setters raise Changed only on a real change. The collection hooks each stored
 * button's Changed and Click and re-raises them with the button's index, applies its scale factor
 * to buttons as they enter, and reports Inserted, Removed and Cleared with event args carrying the
 * button and index.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;

namespace Renvaren.Controls.CommonControls
{
	#region TouchTextBoxButton 

	public class TouchTextBoxButton : Component
	{
		/// <summary>
		/// Last factor passed to Scale; starts at identity, so calling Scale with (1,1) on a fresh
		/// button leaves Size alone.
		/// </summary>
		SizeF m_scaleFactor = new SizeF(1, 1);

		/// <summary>
		/// Multiplies the current Size by the new factor, not by the ratio to the old one,
		/// truncating with the int cast. For example, 16x16 scaled by (1.5,1.5) gives 24x24, and a
		/// later Scale(2,2) gives 48x48. Repeating the same factor is a no-op.
		/// </summary>
		public virtual void Scale(SizeF factor)
		{
			if (m_scaleFactor != factor)
				Size	= new Size((int)(Size.Width * factor.Width), (int)(Size.Height * factor.Height));
			m_scaleFactor = factor;
		}

		#region Fields

		/// <summary>
		/// Held as null when empty; the Name getter turns null back into "".
		/// </summary>
		private string							m_name				= "";
		/// <summary>
		/// Changed only through the internal setter, which raises no Changed event.
		/// </summary>
		private bool							m_visible			= false;
		private TouchTextBoxButtonVisibleMode   m_visibleMode		= TouchTextBoxButtonVisibleMode.Always;
		private Size							m_size				= new Size( 16, 16 );
		private TouchTextBoxButtonAlignment		m_alignment			= TouchTextBoxButtonAlignment.Left;
		private Image							m_image				= null;
		private Image							m_imagePushed		= null;
		private bool							m_pushed			= false;
		private TouchTextBoxButtonStyle			m_butonStyle		= TouchTextBoxButtonStyle.PushButton;
		private bool							m_autoResize		= false;
		private bool							m_autoTransparent	= false;
		/// <summary>
		/// Color.Transparent here means "no colour key"; GetImageAttributes clears the key for it.
		/// </summary>
		private Color							m_transparentColor	= Color.Transparent;
		/// <summary>
		/// One ImageAttributes instance is reused by every Draw and reconfigured on each call; it
		/// is disposed in Dispose.
		/// </summary>
		private ImageAttributes					m_imageAttributes	= new ImageAttributes();

		#endregion

		#region Constructor

		public TouchTextBoxButton() {}

		#endregion

		#region Dispose

		/// <summary>
		/// Disposes the attributes only on the disposing path. It then drops references to both
		/// images and to both handler lists, so subscribers are no longer reachable from this
		/// button. The images themselves are not disposed here.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && m_imageAttributes != null)
				m_imageAttributes.Dispose();
			m_imageAttributes = null;
			m_image	= null;
			m_imagePushed = null;
			m_changed = null;
			m_click = null;
			base.Dispose (disposing);
		}

		#endregion

		#region Properties

		public string Name
		{
			get { return m_name != null ? m_name : ""; }
			set { m_name = string.IsNullOrEmpty(value) ? null : value; }
		}

		public Size Size
		{
			get { return m_size; }
			set
			{
				// Same pattern for each notifying setter: Changed fires only when the value
				// differs, which keeps the collection's re-raised Changed free of repeats.
				if( m_size != value )
				{
					m_size	= value;
					OnChanged(EventArgs.Empty);
				}
			}
		}

		public TouchTextBoxButtonAlignment Alignment
		{
			get { return m_alignment; }
			set
			{
				if( m_alignment != value )
				{
					m_alignment = value;
					OnChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Follows the designer ShouldSerialize convention, so Alignment is written out only when
		/// it differs from its Left default.
		/// </summary>
		protected virtual bool ShouldSerializeAlignment()
		{
			return Alignment != TouchTextBoxButtonAlignment.Left;
		}

		public Image Image
		{
			get { return m_image;	}
			set
			{
				if( m_image != value )
				{
					m_image	= value;
					OnChanged(EventArgs.Empty);
				}	
			}
		}

		public Image ImagePushed
		{
			get { return m_imagePushed; }
			set
			{
				if( m_imagePushed != value )
				{
					m_imagePushed = value;
					OnChanged(EventArgs.Empty);
				}
			}
		}

		public bool Pushed
		{
			get { return m_pushed;	}
			set
			{
				if( m_pushed != value )
				{
					m_pushed = value;
					OnChanged(EventArgs.Empty);
				}
			}
		}

		public TouchTextBoxButtonStyle Style
		{
			get { return m_butonStyle;	}
			set
			{
				if( m_butonStyle != value )
				{
					m_butonStyle = value;
					OnChanged(EventArgs.Empty);
				}
			}
		}

		protected virtual bool ShouldSerializeStyle()
		{
			return Style != TouchTextBoxButtonStyle.PushButton;
		}


		public bool AutoResize
		{
			get { return m_autoResize;	}
			set
			{
				if( m_autoResize != value )
				{
					m_autoResize = value;
					OnChanged(EventArgs.Empty);
				}		
			}
		}

		public bool AutoTransparent
		{
			get { return m_autoTransparent; }
			set
			{
				if( m_autoTransparent != value )
				{
					m_autoTransparent = value;
					OnChanged(EventArgs.Empty);
				}	
			}
		}

		public Color TransparentColor
		{
			get { return m_transparentColor; }
			set
			{
				if( m_transparentColor != value )
				{
					// An empty colour is stored as Color.Transparent, which GetImageAttributes
					// treats as no transparency.
					if( value.IsEmpty )
						value = Color.Transparent;
					m_transparentColor = value;
					OnChanged(EventArgs.Empty);
				}
			}
		}

		public bool Visible
		{
			get { return m_visible;	}
			// Does not raise Changed.
			internal set { m_visible = value; }
		}

		public TouchTextBoxButtonVisibleMode VisibleMode
		{
			get { return m_visibleMode; }
			set
			{
				if( m_visibleMode != value )
				{
					m_visibleMode = value;
					OnChanged(EventArgs.Empty);
				}
			}
		}

		protected virtual bool ShouldSerializeVisibleMode()
		{
			return VisibleMode != TouchTextBoxButtonVisibleMode.Always;
		}

		#endregion

		#region Operations

		/// <summary>
		/// Uses ImagePushed only while Pushed and when one is set, otherwise Image. Without
		/// AutoResize the image keeps its own size and is centred with integer division. For
		/// example, 20x20 bounds at (0,0) with a 16x16 image give (2,2,16,16). An image larger than
		/// the bounds gets negative offsets and extends past them. With AutoResize the image is
		/// stretched to drawBounds.
		/// </summary>
		public virtual void Draw(Graphics gr, Rectangle drawBounds)
		{
			Image im = Image;
			if (Pushed && ImagePushed != null)
				im = ImagePushed;
			if (im != null)
			{
				Rectangle actualBounds = drawBounds;
				if (AutoResize == false)
					actualBounds = new Rectangle(drawBounds.X + (drawBounds.Width - im.Width) / 2, drawBounds.Y + (drawBounds.Height - im.Height) / 2, im.Width, im.Height);
				Renvaren.Drawing.GraphicsEx.DrawImageEx(gr, im, actualBounds, 0, 0, im.Width, im.Height, GetImageAttributes(im));
			}
			else
			{
				// DrawRectangle covers X..X+Width inclusive, so shrinking by one keeps a 16x16
				// outline inside the 16 pixels of the bounds.
				drawBounds.Width--;
				drawBounds.Height--;
				using ( Pen pen = new Pen(Color.Black) )
					gr.DrawRectangle(pen, drawBounds);
			}
		}

		/// <summary>
		/// A PushButton only becomes pushed on press; its click comes later from MouseUp. Other
		/// styles click at once on a press inside the bounds, and ToggleButton flips Pushed there.
		/// </summary>
		public virtual void MouseDown(Rectangle bounds, int x, int y)
		{
			if( bounds.Contains( x, y ) )
			{
				if( Style == TouchTextBoxButtonStyle.PushButton )
				{
					Pushed = true;
				}
				else
				{
					PerformClick();
				}
			}
		}

		/// <summary>
		/// Makes Pushed follow the pointer, so dragging out of the bounds before release cancels
		/// the click and dragging back in restores it.
		/// </summary>
		public virtual void MouseMove(Rectangle bounds, int x, int y)
		{
			if( Style == TouchTextBoxButtonStyle.PushButton )
			{
				Pushed = bounds.Contains( x, y );
			}
		}

		/// <summary>
		/// Reads Pushed before clearing it, so Click fires only if the pointer was inside at the
		/// last down or move. The bounds and coordinates are not used here. Changed for the release
		/// comes before Click.
		/// </summary>
		public virtual void MouseUp(Rectangle bounds, int x, int y)
		{
			if( Style == TouchTextBoxButtonStyle.PushButton )
			{
				bool isPushed = Pushed;
				Pushed = false;
				if( isPushed )
				{
					PerformClick();
				}
			}
		}

		/// <summary>
		/// For ToggleButton, flipping Pushed raises Changed before Click is raised.
		/// </summary>
		public virtual void PerformClick()
		{
			if( Style == TouchTextBoxButtonStyle.ToggleButton )
			{
				Pushed = !Pushed;
			}
			OnClick(EventArgs.Empty);
		}

		/// <summary>
		/// With AutoTransparent, the top-left pixel becomes the key and TransparentColor is
		/// ignored. An image that is not a Bitmap is copied into a temporary Bitmap just to read
		/// that pixel, then the copy is disposed.
		/// </summary>
		private ImageAttributes GetImageAttributes(Image image)
		{
			Color transCol = TransparentColor;
			if (AutoTransparent)
			{
				bool dispose = false;
				Bitmap bf = image as Bitmap;
				if (bf == null)
				{
					bf = new Bitmap(image);
					dispose = true;
				}
				if (bf != null)
				{
					transCol = bf.GetPixel(0, 0);
					if (dispose)
						bf.Dispose();
				}
			}
			// SetColorKey with equal low and high values makes exactly that colour transparent.
			if (transCol == Color.Transparent)
				m_imageAttributes.ClearColorKey();
			else
				m_imageAttributes.SetColorKey(transCol, transCol);
			// The shared instance is returned, so its key stays valid only until the next call.
			return m_imageAttributes;
		}

		#endregion

		#region Events

		#region EventHandlers

		/// <summary>
		/// Backing delegates for the hand-written event accessors below; Dispose sets both to null.
		/// </summary>
		private EventHandler m_changed;
		private EventHandler m_click;

		#endregion

		public event EventHandler Changed
		{
			// Lock-free subscription: the combined delegate is stored only if the field still
			// holds the value read, otherwise the loop retries with the newer value.
			add
			{
				EventHandler handler;
				EventHandler newHandler = m_changed;
				do
				{
					handler = newHandler;
					EventHandler newHandler2 = (EventHandler)Delegate.Combine(handler, value);
					newHandler = System.Threading.Interlocked.CompareExchange(ref m_changed, newHandler2, handler);
				} while(newHandler != handler);
			}
			remove
			{
				EventHandler handler;
				EventHandler newHandler = m_changed;
				do
				{
					handler = newHandler;
					EventHandler newHandler2 = (EventHandler)Delegate.Remove(handler, value);
					newHandler = System.Threading.Interlocked.CompareExchange(ref m_changed, newHandler2, handler);
				} while(newHandler != handler);
			}
		}

		/// <summary>
		/// Does nothing when there are no subscribers.
		/// </summary>
		protected virtual void OnChanged(EventArgs e)
		{
			if (m_changed != null)
				m_changed(this, e);
		}

		public event EventHandler Click
		{
			add
			{
				EventHandler handler;
				EventHandler newHandler = m_click;
				do
				{
					handler = newHandler;
					EventHandler newHandler2 = (EventHandler)Delegate.Combine(handler, value);
					newHandler = System.Threading.Interlocked.CompareExchange(ref m_click, newHandler2, handler);
				} while(newHandler != handler);
			}
			remove
			{
				EventHandler handler;
				EventHandler newHandler = m_click;
				do
				{
					handler = newHandler;
					EventHandler newHandler2 = (EventHandler)Delegate.Remove(handler, value);
					newHandler = System.Threading.Interlocked.CompareExchange(ref m_click, newHandler2, handler);
				} while(newHandler != handler);
			}
		}

		protected virtual void OnClick(EventArgs e)
		{
			if (m_click != null)
				m_click(this, e);
		}

		#endregion
	}

	#endregion

	#region TouchTextBoxButtonCollection

	/// <summary>
	/// List of buttons backed by an ArrayList; every mutation path goes through the explicit IList
	/// members or RemoveAt, so hooking, scaling and notifications stay in one place.
	/// </summary>
	public class TouchTextBoxButtonCollection : IList, ICollection, IEnumerable
	{
		/// <summary>
		/// Applied to every button as it is added, inserted or set, and to all stored buttons
		/// whenever Scale receives a different factor.
		/// </summary>
		SizeF m_scaleFactor = new SizeF(1, 1);

		public virtual void Scale(SizeF factor)
		{
			if (m_scaleFactor != factor)
				foreach (TouchTextBoxButton b in this)
					b.Scale(factor);
			m_scaleFactor = factor;
		}

		ArrayList m_list = new ArrayList();

		/// <summary>
		/// The two forwarding delegates are created once so the same instances can be subtracted
		/// again in RemoveButtonEvents.
		/// </summary>
		public TouchTextBoxButtonCollection()
		{
			m_buttonChanged = new EventHandler(ButtonChanged);
			m_buttonClick = new EventHandler(ButtonClick);
		}

		/// <summary>
		/// Goes through the explicit IList.Add, which scales, raises Inserted and hooks events.
		/// </summary>
		public int Add(TouchTextBoxButton button)
		{
			return List.Add(button);
		}

		/// <summary>
		/// Unhooks every button, then raises a single Cleared with a null button and index -1; no
		/// Removed fires per button.
		/// </summary>
		public void Clear()
		{
			for (int i = 0; i < Count; i++)
				RemoveButtonEvents(this[i]);
			InnerList.Clear();
			OnCleared(new TouchTextBoxButtonEventArgs(null, -1));
		}

		public bool Contains(TouchTextBoxButton button)
		{
			return List.Contains(button);
		}

		public int IndexOf(TouchTextBoxButton button)
		{
			return List.IndexOf(button);
		}

		public void Insert(int index, TouchTextBoxButton button)
		{
			List.Insert(index, button);
		}

		public void Remove(TouchTextBoxButton button)
		{
			List.Remove(button);
		}

		/// <summary>
		/// Unhooks before removing, then raises Removed with the index the button had.
		/// </summary>
		public void RemoveAt(int index)
		{
			if (index < 0 || index >= Count)
				throw new ArgumentOutOfRangeException();
			TouchTextBoxButton bt = this[index];
			RemoveButtonEvents(bt);
			InnerList.RemoveAt(index);
			OnRemoved(new TouchTextBoxButtonEventArgs(bt, index));
		}

		public int Count { get { return InnerList.Count; } }

		public bool IsReadOnly { get { return false; } }

		/// <summary>
		/// Routed through IList; the getter's cast throws InvalidCastException if a non-button
		/// object was stored via the IList members.
		/// </summary>
		public TouchTextBoxButton this[int index]
		{
			get { return (TouchTextBoxButton)List[index]; }
			set { List[index] = value; }
		}

		/// <summary>
		/// Returns this, so calls on List reach the explicit IList implementations rather than the
		/// ArrayList.
		/// </summary>
		protected IList List { get { return this; } }

		protected ArrayList InnerList { get { return m_list; } }

		#region TouchTextBoxButtonEnumerator class

		/// <summary>
		/// Reads the collection live by index with no snapshot, so changes made during enumeration
		/// are seen as they happen.
		/// </summary>
		private class TouchTextBoxButtonEnumerator : IEnumerator
		{
			private TouchTextBoxButtonCollection m_list;
			private int m_index = -1;
			private TouchTextBoxButton m_currentElement = null;
			public TouchTextBoxButtonEnumerator(TouchTextBoxButtonCollection list)
			{
				m_list = list;
			}

			public TouchTextBoxButton Current
			{
				get
				{
					// Current throws before the first MoveNext and after the end has been reached.
					if( m_index < 0 )
						throw new InvalidOperationException();
					if( m_index > m_list.Count - 1 )
						throw new InvalidOperationException();

					return m_currentElement;
				}
			}

			object IEnumerator.Current { get { return Current; } }

			/// <summary>
			/// Advances then fetches. With Count 2, the index goes -1→0, then 0→1, and the third
			/// call returns false and parks the index at 2.
			/// </summary>
			public bool MoveNext()
			{
				if( m_index < m_list.Count - 1 )
				{
					m_currentElement = m_list[++m_index];
					return true;
				}

				m_index = m_list.Count;
				return false;
			}

			public void Reset()
			{
				m_index = -1;
				m_currentElement = null;
			}
		}

		#endregion

		/// <summary>
		/// Null-tolerant, because the IList members accept null and non-button values.
		/// </summary>
		private void AddButtonEvents(TouchTextBoxButton button)
		{
			if (button != null)
			{
				button.Changed += m_buttonChanged;
				button.Click += m_buttonClick;
			}
		}

		private void RemoveButtonEvents(TouchTextBoxButton button)
		{
			if (button != null)
			{
				button.Changed -= m_buttonChanged;
				button.Click -= m_buttonClick;
			}
		}

		#region Events

		#region EventHandlers

		private EventHandler m_buttonChanged;
		private EventHandler m_buttonClick;
		private TouchTextBoxButtonEventHandler m_inserted;
        private TouchTextBoxButtonEventHandler m_removed;
        private TouchTextBoxButtonEventHandler m_cleared;
        private TouchTextBoxButtonEventHandler m_changed;
        private TouchTextBoxButtonEventHandler m_click;

		#endregion

		public event TouchTextBoxButtonEventHandler Inserted
		{
			add
			{
				TouchTextBoxButtonEventHandler handler;
				TouchTextBoxButtonEventHandler newHandler = m_inserted;
				do
				{
					handler = newHandler;
					TouchTextBoxButtonEventHandler newHandler2 = (TouchTextBoxButtonEventHandler)Delegate.Combine(handler, value);
					newHandler = System.Threading.Interlocked.CompareExchange(ref m_inserted, newHandler2, handler);
				} while(newHandler != handler);
			}
			remove
			{
				TouchTextBoxButtonEventHandler handler;
				TouchTextBoxButtonEventHandler newHandler = m_inserted;
				do
				{
					handler = newHandler;
					TouchTextBoxButtonEventHandler newHandler2 = (TouchTextBoxButtonEventHandler)Delegate.Remove(handler, value);
					newHandler = System.Threading.Interlocked.CompareExchange(ref m_inserted, newHandler2, handler);
				} while(newHandler != handler);
			}
		}

		public event TouchTextBoxButtonEventHandler Removed
		{
			add
			{
				TouchTextBoxButtonEventHandler handler;
				TouchTextBoxButtonEventHandler newHandler = m_removed;
				do
				{
					handler = newHandler;
					TouchTextBoxButtonEventHandler newHandler2 = (TouchTextBoxButtonEventHandler)Delegate.Combine(handler, value);
					newHandler = System.Threading.Interlocked.CompareExchange(ref m_removed, newHandler2, handler);
				} while(newHandler != handler);
			}
			remove
			{
				TouchTextBoxButtonEventHandler handler;
				TouchTextBoxButtonEventHandler newHandler = m_removed;
				do
				{
					handler = newHandler;
					TouchTextBoxButtonEventHandler newHandler2 = (TouchTextBoxButtonEventHandler)Delegate.Remove(handler, value);
					newHandler = System.Threading.Interlocked.CompareExchange(ref m_removed, newHandler2, handler);
				} while(newHandler != handler);
			}
		}

		public event TouchTextBoxButtonEventHandler Cleared
		{
			add
			{
				TouchTextBoxButtonEventHandler handler;
				TouchTextBoxButtonEventHandler newHandler = m_cleared;
				do
				{
					handler = newHandler;
					TouchTextBoxButtonEventHandler newHandler2 = (TouchTextBoxButtonEventHandler)Delegate.Combine(handler, value);
					newHandler = System.Threading.Interlocked.CompareExchange(ref m_cleared, newHandler2, handler);
				} while(newHandler != handler);
			}
			remove
			{
				TouchTextBoxButtonEventHandler handler;
				TouchTextBoxButtonEventHandler newHandler = m_cleared;
				do
				{
					handler = newHandler;
					TouchTextBoxButtonEventHandler newHandler2 = (TouchTextBoxButtonEventHandler)Delegate.Remove(handler, value);
					newHandler = System.Threading.Interlocked.CompareExchange(ref m_cleared, newHandler2, handler);
				} while(newHandler != handler);
			}
		}

		public event TouchTextBoxButtonEventHandler Changed
		{
			add
			{
				TouchTextBoxButtonEventHandler handler;
				TouchTextBoxButtonEventHandler newHandler = m_changed;
				do
				{
					handler = newHandler;
					TouchTextBoxButtonEventHandler newHandler2 = (TouchTextBoxButtonEventHandler)Delegate.Combine(handler, value);
					newHandler = System.Threading.Interlocked.CompareExchange(ref m_changed, newHandler2, handler);
				} while(newHandler != handler);
			}
			remove
			{
				TouchTextBoxButtonEventHandler handler;
				TouchTextBoxButtonEventHandler newHandler = m_changed;
				do
				{
					handler = newHandler;
					TouchTextBoxButtonEventHandler newHandler2 = (TouchTextBoxButtonEventHandler)Delegate.Remove(handler, value);
					newHandler = System.Threading.Interlocked.CompareExchange(ref m_changed, newHandler2, handler);
				} while(newHandler != handler);
			}
		}

		public event TouchTextBoxButtonEventHandler Click
		{
			add
			{
				TouchTextBoxButtonEventHandler handler;
				TouchTextBoxButtonEventHandler newHandler = m_click;
				do
				{
					handler = newHandler;
					TouchTextBoxButtonEventHandler newHandler2 = (TouchTextBoxButtonEventHandler)Delegate.Combine(handler, value);
					newHandler = System.Threading.Interlocked.CompareExchange(ref m_click, newHandler2, handler);
				} while(newHandler != handler);
			}
			remove
			{
				TouchTextBoxButtonEventHandler handler;
				TouchTextBoxButtonEventHandler newHandler = m_click;
				do
				{
					handler = newHandler;
					TouchTextBoxButtonEventHandler newHandler2 = (TouchTextBoxButtonEventHandler)Delegate.Remove(handler, value);
					newHandler = System.Threading.Interlocked.CompareExchange(ref m_click, newHandler2, handler);
				} while(newHandler != handler);
			}
		}

		protected virtual void OnInserted(TouchTextBoxButtonEventArgs e)
		{
			if (m_inserted != null)
				m_inserted(this, e);
		}

		protected virtual void OnRemoved(TouchTextBoxButtonEventArgs e)
		{
			if (m_removed != null)
				m_removed(this, e);
		}

		protected virtual void OnCleared(TouchTextBoxButtonEventArgs e)
		{
			if (m_cleared != null)
				m_cleared(this, e);
		}

		protected virtual void OnChanged(TouchTextBoxButtonEventArgs e)
		{
			if (m_changed != null)
				m_changed(this, e);
		}

		protected virtual void OnClick(TouchTextBoxButtonEventArgs e)
		{
			if (m_click != null)
				m_click(this, e);
		}

		/// <summary>
		/// Turns a button's Changed into the collection's Changed, looking up the index by linear
		/// search; it is -1 if the button is no longer stored.
		/// </summary>
		private void ButtonChanged(object sender, EventArgs e)
		{
			TouchTextBoxButton btn = sender as TouchTextBoxButton;
			if (btn != null)
			{
				int index = IndexOf(btn);
				OnChanged(new TouchTextBoxButtonEventArgs(sender as TouchTextBoxButton, index));
			}
		}

		private void ButtonClick(object sender, EventArgs e)
		{
			TouchTextBoxButton btn = sender as TouchTextBoxButton;
			if (btn != null)
			{
				int index = IndexOf(btn);
				OnClick(new TouchTextBoxButtonEventArgs(sender as TouchTextBoxButton, index));
			}
		}

		#endregion

		#region IList members

		/// <summary>
		/// Accepts any object; only buttons are scaled. Scaling happens before the handlers are
		/// hooked, so a resize caused by the scale is not re-raised as collection Changed. Inserted
		/// fires before hooking too.
		/// </summary>
		int IList.Add(object value)
		{
			int res = InnerList.Add(value);
			TouchTextBoxButton btn = value as TouchTextBoxButton;
			if (btn != null)
				btn.Scale(m_scaleFactor);
			OnInserted(new TouchTextBoxButtonEventArgs(btn, res));
			AddButtonEvents(btn);
			return res;
		}

		bool IList.Contains(object value)
		{
			return InnerList.Contains(value);
		}

		int IList.IndexOf(object value)
		{
			return InnerList.IndexOf(value);
		}

		/// <summary>
		/// ArrayList.Insert throws for an index outside 0..Count, before any event is raised.
		/// </summary>
		void IList.Insert(int index, object value)
		{
			InnerList.Insert(index, value);
			TouchTextBoxButton btn = value as TouchTextBoxButton;
			if (btn != null)
				btn.Scale(m_scaleFactor);
			OnInserted(new TouchTextBoxButtonEventArgs(btn, index));
			AddButtonEvents(btn);
		}

		bool IList.IsFixedSize { get { return false; } }

		/// <summary>
		/// Does nothing when the value is absent; otherwise it uses RemoveAt, so Removed fires as
		/// usual.
		/// </summary>
		void IList.Remove(object value)
		{
			int index = List.IndexOf(value);
			if (index >= 0)
				RemoveAt(index);
		}

		/// <summary>
		/// Replacing an entry raises Removed for the old value and then Inserted for the new one at
		/// the same index. Setting the same button unhooks and then rehooks it.
		/// </summary>
		object IList.this[int index]
		{
			get { return m_list[index]; }
			set
			{
				TouchTextBoxButton old = m_list[index] as TouchTextBoxButton;
				RemoveButtonEvents(old);
				m_list[index] = value;
				OnRemoved(new TouchTextBoxButtonEventArgs(old, index));
				TouchTextBoxButton btn = value as TouchTextBoxButton;
				if (btn != null)
					btn.Scale(m_scaleFactor);
				OnInserted(new TouchTextBoxButtonEventArgs(btn, index));
				AddButtonEvents(btn);
			}
		}

		#endregion

		#region ICollection members

		/// <summary>
		/// Copies the raw stored objects.
		/// </summary>
		public void CopyTo(Array array, int index)
		{
			InnerList.CopyTo(array, index);
		}

		bool ICollection.IsSynchronized { get { return InnerList.IsSynchronized; } }

		object ICollection.SyncRoot { get { return InnerList.SyncRoot; } }

		#endregion

		#region IEnumerable members
		
		/// <summary>
		/// Scale's foreach uses this enumerator and casts each element to TouchTextBoxButton.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return new TouchTextBoxButtonEnumerator(this);
		}

		#endregion
	}

	#endregion
	
	#region TouchTextBoxButtonEventArgs class

	/// <summary>
	/// Does not derive from EventArgs. Index is -1 for Cleared and for a button not found in the
	/// list.
	/// </summary>
	public class TouchTextBoxButtonEventArgs
	{
		private TouchTextBoxButton m_button;
		private int m_index;

		public TouchTextBoxButtonEventArgs(TouchTextBoxButton button, int index)
		{
			m_button = button;
			m_index = index;
		}

		public TouchTextBoxButton Button { get { return m_button; } }
		public int Index { get {return m_index; } }
	}
	
	#endregion
}
