using System;
using System.ComponentModel;

namespace Renvaren.UIElements
{
	/// <summary>
	/// A DataTemplateSelector is an object which provides custom logic to choose a mapping between a Item and specific UIControl.
	/// </summary>
	
	public class DataTemplateSelector : Component
	{
		/// <summary>
		/// Called to choose a specific UIControl given an Item. You should create your own DataTemplateSelector, override this function to provide custom DataTemplate selection logic.
		/// </summary>
		/// <param name="container"></param>
		/// <param name="item"></param>
		/// <param name="itemIndex"></param>
		/// <returns></returns>
		public UIControl SelectTemplate(UIBaseListView container, object item, int itemIndex)
		{
			// The container's default template is chosen first, so handlers see it in UIControl
			// and may keep it or replace it.
			SelectTemplateEventArgs e = new SelectTemplateEventArgs(container, item, itemIndex);
			e.UIControl = container.SelectDefaultTemplate(item, itemIndex);
			OnSelectTemplate(e);
			// Whatever the last handler set is returned, which may be null if a handler cleared
			// it.
			return e.UIControl;
		}

		/// <summary>
		/// Raises the select template event.
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnSelectTemplate(SelectTemplateEventArgs e)
		{
			if (SelectTamplate != null)
				SelectTamplate(this, e);
		}

		/// <summary>
		/// Occurs when the select template.
		/// </summary>
		public event SelectTemplateEventHandler SelectTamplate;
	}
	/// <summary>
	/// Provides data for the SelectTamplate event.
	/// </summary>
	public class SelectTemplateEventArgs : EventArgs
	{
		private UIBaseListView m_container;
		private object m_item;
		private int m_itemIndex;
		private UIControl m_uiControl;

		/// <summary>
		/// UIControl starts as null; SelectTemplate fills it with the container's default before
		/// raising the event.
		/// </summary>
		public SelectTemplateEventArgs(
			UIBaseListView container,
			object item,
			int itemIndex
			){
				m_container = container;
				m_item		= item;
				m_itemIndex = itemIndex;
                m_uiControl = null;
		}

		/// <summary>SelectTemplateEventArgs.Container property.
		/// <para>Gets <see cref="UIBaseListView"/> container.</para>
		/// </summary>
		public UIBaseListView Container 
		{
            get
            {
                return m_container;
            }
		}

		/// <summary>SelectTemplateEventArgs.Item property.
		/// <para>Gets <see cref="object"/> item.</para>
		/// </summary>
		public object Item 
		{
            get
            {
                return m_item;
            }
		}
		/// <summary>SelectTemplateEventArgs.UIControl property.
		/// <para>Gets or sets <see cref="UIControl"/> uiControl.</para>
		/// </summary>
		public UIControl UIControl 
		{
			get
			{
				return m_uiControl;
			}
			set
			{
				m_uiControl = value;
			}
		}

		/// <summary>SelectTemplateEventArgs.ItemIndex property.
		/// <para>Gets <see cref="int"/> ItemIndex.</para>
		/// </summary>
		public int ItemIndex 
		{
            get
            {
                return m_itemIndex;
            }
		}

    }
}
