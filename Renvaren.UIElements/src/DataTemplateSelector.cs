/*
 * Chooses the control template for a list item: SelectTemplate takes the container's default
 * template, raises SelectTamplate so handlers can replace args.UIControl, and returns whatever
 * control the args hold afterwards.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Renvaren.UIElements
{
    public class DataTemplateSelector : System.ComponentModel.Component
    {
        public event SelectTemplateEventHandler SelectTamplate;

        protected virtual void OnSelectTemplate(SelectTemplateEventArgs e)
        {
            if (SelectTamplate != null)
                SelectTamplate(this, e);
        }

        public UIControl SelectTemplate(UIBaseListView container, Object item, int itemIndex)
        {
            SelectTemplateEventArgs args = new SelectTemplateEventArgs(container, item, itemIndex);
            args.UIControl = container.SelectDefaultTemplate(item, itemIndex);
            OnSelectTemplate(args);
            return args.UIControl;       
        }

    }
}
