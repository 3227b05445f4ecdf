/*
 * Carries one template-selection request. The list view, the data item and its index are fixed at
 * construction. UIControl starts null and is the only writable member, so event handlers can
 * replace the control that DataTemplateSelector returns.
 */
using System;


namespace Renvaren.UIElements
{
    public class SelectTemplateEventArgs : EventArgs
    {
        private UIBaseListView m_container;
        private object m_item;
        private int m_itemIndex;
        private UIControl m_uiControl;

          public SelectTemplateEventArgs(UIBaseListView container, object item, int itemIndex)
        {
            this.m_container = container;
            this.m_item = item;
            this.m_itemIndex = itemIndex;
            this.m_uiControl = null;
        }

        public UIBaseListView Container
        {
            get { return m_container; }
        }

        public object Item
        {
            get { return m_item; }
        }

        public int ItemIndex
        {
            get { return m_itemIndex; }
        }
        
        public UIControl UIControl
        {
            get { return m_uiControl; }
            set { this.m_uiControl = value; }
        }
        
    }
}
