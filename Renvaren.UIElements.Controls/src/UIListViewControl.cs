/*
 * Exposes a UIListView element, supplied by the caller and also handed to the base, through a
 * control. Selected-item colours and font, scroll position, touch scrolling, bounce mode and
 * scroll bar settings are read and written directly on the element. The SelectedIndexChanging and
 * SelectedIndexChanged accessors attach subscribers straight to the element's events without
 * wrapping them, so handlers receive the element's sender and arguments. The element reference is
 * the only state this class keeps.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System;
using System.Xml.Serialization;

namespace Renvaren.UIElements.Controls
{
	public class UIListViewControl : UIElementControl
	{
        internal UIListView m_listView;

        public UIListViewControl(UIListView ctrl)
            : base(ctrl)
		{
			// Kept typed so the forwarding members need no cast from the base's reference.
			m_listView = ctrl;
		}

        public System.Drawing.Color SelectedBackColor
        {
            get { return m_listView.SelectedBackColor; }
            set { m_listView.SelectedBackColor = value; }
        }

        public System.Drawing.Color SelectedForeColor
        {
            get { return m_listView.SelectedForeColor; }
            set { m_listView.SelectedForeColor = value; }
        }

        public System.Drawing.Font SelectedFont
        {
            get { return m_listView.SelectedFont; }
            set { m_listView.SelectedFont = value; }
        }

		/// <summary>
		/// Visible serialization lets a designer persist the scroll offset.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public System.Drawing.Point ScrollPosition
		{
			get { return m_listView.ScrollPosition; }
			set { m_listView.ScrollPosition = value; }
		}

		public int TouchScrollFriction
		{
			get { return m_listView.TouchScrollFriction; }
			set { m_listView.TouchScrollFriction = value; }
		}

		public int TouchScrollSensitivity
		{
			get { return m_listView.TouchScrollSensitivity; }
			set { m_listView.TouchScrollSensitivity = value; }
		}

		public BounceMode BounceMode
		{
			get { return m_listView.BounceMode; }
			set { m_listView.BounceMode = value; }
		}

		/// <summary>
		/// This is an alias over ScrollBarsMode: true sets AutoHide and false sets Default. For
		/// example, if the mode is something other than Default or AutoHide, setting this to false
		/// replaces it with Default. The getter returns true only while the mode is exactly
		/// AutoHide.
		/// </summary>
		[Obsolete("Use property \"ScrollBarsMode=ScrollBarsMode.AutoHide\" instead of \"AutoHideScrollers\" ")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool AutoHideScrollers
		{
			get { return m_listView.ScrollBarsMode == ScrollBarsMode.AutoHide; }
			set { m_listView.ScrollBarsMode = value ? ScrollBarsMode.AutoHide : ScrollBarsMode.Default;}
		}

		public ScrollBarsMode ScrollBarsMode
		{
			get { return m_listView.ScrollBarsMode; }
			set { m_listView.ScrollBarsMode = value;}
		}

		public System.Windows.Forms.ScrollBars ScrollBarsVisibility
		{
			get { return m_listView.ScrollBarsVisibility; }
			set { m_listView.ScrollBarsVisibility = value; }
		}

		public int HorizontalScrollBarSize
		{
			get { return m_listView.HorizontalScrollBarSize; }
			set { m_listView.HorizontalScrollBarSize = value; }
		}

		public int VerticalScrollBarSize
		{
			get { return m_listView.VerticalScrollBarSize; }
			set { m_listView.VerticalScrollBarSize = value; }
		}

       

        public event SelectedIndexChangingEventHandler SelectedIndexChanging
        {
            add { m_listView.SelectedIndexChanging += value; }
            remove { m_listView.SelectedIndexChanging -= value; }
        }

        public event SelectedIndexChangedEventHandler SelectedIndexChanged
        {
            add { m_listView.SelectedIndexChanged += value; }
            remove { m_listView.SelectedIndexChanged -= value; }
        }
	}
}
