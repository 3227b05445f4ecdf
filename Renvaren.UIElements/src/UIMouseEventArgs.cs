/*
 * Mouse event data passed through a tree of UIElements. It keeps the pointer position in container
 * coordinates together with the current target element, and converts to element, container, screen
 * or content coordinates on demand. The element's offset within its container is cached, with
 * int.MaxValue in X meaning not yet computed, and it is recomputed on first use. The Set overloads
 * retarget the same object as the pointer moves between elements. Leaving an element outside a
 * down event sends it a MouseUp flagged as up and click cancelled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements.Controls;

namespace Renvaren.UIElements
{
	public class UIMouseEventArgs : EventArgs
	{
		private MouseButtons m_button;
		internal UIElement m_element;
		private Point m_currentLocation;
		private Point m_mouseDownLocation;
		private Point m_containerOffset;
		private int m_mouseDownTime;
		internal MouseFlags m_flags;

		public UIMouseEventArgs(UIElement element)
		{
			m_element = element;
			// int.MaxValue in X marks the container offset as not yet computed.
			m_containerOffset.X = int.MaxValue;
			m_mouseDownTime = Environment.TickCount;
		}

		public UIMouseEventArgs(UIElement element, MouseEventArgs e)
		{
			m_element = element;
			m_containerOffset.X = int.MaxValue;
			m_mouseDownTime = Environment.TickCount;
			Set(e);
			m_mouseDownLocation = m_currentLocation;
		}

		internal UIMouseEventArgs(UIElement element, UIMouseEventArgs child)
		{
			// Position, button, time and flags come from the child, and the offset is recomputed
			// lazily for the new element.
			m_flags = child.m_flags;
			m_button = child.m_button;
			m_element = element;
			m_containerOffset.X = int.MaxValue;
			m_currentLocation = child.m_currentLocation;
			m_mouseDownLocation = child.m_mouseDownLocation;
			m_mouseDownTime = child.m_mouseDownTime;
		}

		public Point Convert(Point elementPosition, CoordinateSystem type)
		{
			// For example, with an offset of (10,20), the element point (5,5) becomes (15,25) in
			// container coordinates.
			if (m_containerOffset.X == int.MaxValue)
				m_containerOffset = m_element.ElementToContainer().Location;
			switch (type)
			{
				case CoordinateSystem.Screen:
					elementPosition.Offset(m_containerOffset.X, m_containerOffset.Y);
					return m_element.ElementContainer.PointToScreen(elementPosition);
				case CoordinateSystem.Container:
					elementPosition.Offset(m_containerOffset.X, m_containerOffset.Y);
					return elementPosition;
				case CoordinateSystem.Content:
					// For content coordinates, the content location is subtracted, and a scroll
					// view then maps the result into its document.
					Point location = m_element.ContentLocation;
					elementPosition.Offset(-location.X, -location.Y);
					if (m_element is UIScrollView)
						return ((UIScrollView)m_element).ContentPointToDocumentPoint(elementPosition);
					return elementPosition;
				default:
					return elementPosition;
			}
		}

		public MouseButtons Button 
		{
			get { return m_button; }
		}

		public int MouseDownTickCount 
		{
			get { return m_mouseDownTime; }
		}

		public Point MouseDownLocation
		{
			get 
			{
				if (m_containerOffset.X == int.MaxValue)
					m_containerOffset = m_element.ElementToContainer().Location;
				// Both locations are stored in container coordinates. For example, a down event at
				// (30,40) with an offset of (10,20) reads as (20,20) for the element.
				return new Point(m_mouseDownLocation.X - m_containerOffset.X, m_mouseDownLocation.Y - m_containerOffset.Y);
			}
		}

		public Point FormLocation
		{
			get { return m_currentLocation; }
		}

		public Point Location
		{
			get
			{
				if (m_containerOffset.X == int.MaxValue)
					m_containerOffset = m_element.ElementToContainer().Location;
				return new Point(m_currentLocation.X - m_containerOffset.X, m_currentLocation.Y - m_containerOffset.Y);
			}
		}

		public Point ContentLocation 
		{
            get { return Convert(Location, CoordinateSystem.Content); }
        }

		public bool UpEventCanceled 
		{
			get { return (m_flags & MouseFlags.UpEventCanceled) != 0; }
			internal set
			{
				// The bit is cleared first and set only for true; ClickCanceled and TouchCapture
				// follow the same pattern.
				m_flags &= ~MouseFlags.UpEventCanceled;
				if (value)
					m_flags |= MouseFlags.UpEventCanceled;
			}
		}

		internal bool ClickCanceled 
		{
			get { return (m_flags & MouseFlags.ClickCanceled) != 0; }
			set
			{
				m_flags &= ~MouseFlags.ClickCanceled;
				if (value)
					m_flags |= MouseFlags.ClickCanceled;
			}
		}

		internal bool MouseInElement(UIElement element)
		{
			Point pos = this.Location;
			// True only with no flags set at all, so TouchCapture alone also makes it false.
			return (m_flags == 0) && element == m_element && pos.X >= 0 && pos.Y >= 0 && pos.X < m_element.Width && pos.Y < m_element.Height;
		}

		internal void Set(MouseEventArgs e)
		{
			m_currentLocation.X = e.X;
			m_currentLocation.Y = e.Y;
			m_button = e.Button;
		}

		internal void Set(UIElement element)
		{
			// Only the cached offset moves, so Location becomes relative to the given element
			// while m_element stays unchanged.
			if (element != m_element)
				m_containerOffset = element.ElementToContainer().Location;
		}

		internal void Set(UIElement element, MouseEventArgs e)
		{
			m_currentLocation.X = e.X;
			m_currentLocation.Y = e.Y;
			m_button = e.Button;
			// A null element keeps the previous target and its offset.
			if (element != m_element && element != null)
			{
				m_element = element;
				m_containerOffset = element.ElementToContainer().Location;
			}
		}

		internal void Set(UIElement element, bool bDownEvent)
		{
			if (element != m_element)
			{
				if (m_element != null && (!bDownEvent))
				{
					// The old element receives its MouseUp with the up and click marked cancelled.
					// The flags are then cleared so they don't carry over to the new element.
					m_flags |= MouseFlags.UpEventCanceled | MouseFlags.ClickCanceled;
					m_element.OnMouseUp(this);
				}
				m_element = element;
				m_flags &= ~(MouseFlags.UpEventCanceled | MouseFlags.ClickCanceled);
				m_containerOffset.X = int.MaxValue;
				// Entering a scroll view sets the gesture move threshold from its
				// TouchScrollSensitivity.
				if (element is UIScrollView)
					UIElementControl.MouseGesture.MoveTreshold = ((UIScrollView)element).TouchScrollSensitivity;
			}
		}

		internal void SetNewActiveElement(UIElement newEvent, GestureDirection gesture)
		{
			UIElement oldEvent = m_element;
			if(newEvent != oldEvent)
			{
				// Passing false sends the old element its cancelled MouseUp; the new element then
				// receives a replayed mouse-down, and its container is updated.
				Set(newEvent, false);
				UIElementControl.MouseGesture.HasTouchMove = gesture;
				newEvent.ProcessMouseDown(this);
				newEvent.ElementContainer.Update();
			}
		}

		public GestureDirection HasTouchMove
		{
			get { return UIElementControl.MouseGesture.HasTouchMove; }
		}

		public bool TouchCapture
		{
			get { return (m_flags & MouseFlags.TouchCapture) != 0; }
			set
			{
				m_flags &= ~MouseFlags.TouchCapture;
				if (value)
					m_flags |= MouseFlags.TouchCapture;
			}
		}
	}
}
