/*
 * Event data that carries a template action together with the index and data object of the list
 * view item it came from, all fixed at construction.
 */
using System;

namespace Renvaren.UIElements
{
	public class UIListViewTemplateActionEventArgs : EventArgs
	{
		private UITemplateActionEventArgs m_actionEvent;
		private int m_itemIndex;
		private object m_itemData;

		public UIListViewTemplateActionEventArgs(UITemplateActionEventArgs action, int index, object data)
		{
			m_actionEvent = action;
			m_itemIndex = index;
			m_itemData = data;
		}

		public UITemplateActionEventArgs ActionEvent { get { return m_actionEvent; } }
		public int ItemIndex { get { return m_itemIndex; } }
		public object ItemData { get { return m_itemData; } }
	}
}
