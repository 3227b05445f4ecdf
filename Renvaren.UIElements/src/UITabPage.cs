using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using Renvaren.UIElements.Design;

namespace Renvaren.UIElements
{
    /// <summary>
    /// Represents one page of a TabControl element.
    /// </summary>
    public class UITabPage : UIPanel
    {
        /// <summary>
        /// The bar item is created with the page and owned by it; the page's Text is mirrored from
        /// it.
        /// </summary>
        private UIBarItem m_barItem;

        ///<summary>
        ///Initializes a new instance of the <see cref="UITabPage">UITabPage</see> class.
        ///</summary>
        public UITabPage()
        {
            m_barItem = new UIBarItem();
            // Keeps the base Text in step when the bar item's text is changed directly, for
            // example by the tab bar.
            m_barItem.TextChanged += new EventHandler(OnBarItemTextChanged);
        }

        /// <summary>
        /// Adds nothing to the base disposal; the bar item and its TextChanged handler are not
        /// released here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        ///<summary>
        ///Gets the element's layout behavior.
        ///</summary>
        public override LayoutBehaviorRules LayoutBehavior
        {
            // Pages are positioned by their tab control, so layout rules are always None, whatever
            // was set.
            get { return LayoutBehaviorRules.None; }
        }

        /// <summary>
        /// Gets the tabitem that represents the UITabPage in the TabBar.
        /// </summary>
        /// <remarks>
        /// The tab item has basic information about th element like text, image, etc.
        /// Also holds information about tab item state.
        /// </remarks>
        [ XmlIgnore, DesignerSerializationVisibility(DesignerSerializationVisibility.Content), FilterElement("Renvaren.UIElements.Design.FilterUITabPageBarItem")]
        public UIBarItem ToolbarItem
        {
            get { return m_barItem; }
        }

        /// <summary>
        /// Gets or sets the text to be displayed by system TabBar for the specific TabPage.
        /// </summary>
        [XmlAttribute, DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            // The bar item is the source of truth for the text, not the base panel.
            get { return m_barItem.Text; }
            // Both are set. The bar item's TextChanged then writes the same value into base.Text
            // again, which is harmless.
            set { base.Text = value; m_barItem.Text = value; }
        }

        private void OnBarItemTextChanged(object sender, EventArgs e)
        {
            base.Text = m_barItem.Text;
        }

        /// <summary>
        /// Gets or sets the tab order of the UITabPage.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new int TabIndex
        {
            get { return base.TabIndex; }
            set { base.TabIndex = value; }
        }

        /// <summary>
        /// Gets or sets the element's content in the layout.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new ElementLayout Layout
        {
            get { return base.Layout; }
            set { base.Layout = value; }
        }

        /// <summary>
        /// Gets or sets the element's location in the layout.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Point Location
        {
            get { return base.Location; }
            set { base.Location = value; }
        }

        /// <summary>
        /// Margin is not supported for element UITabPage.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Thickness Margin
        {
            get { return base.Margin; }
            set { base.Margin = value; }
        }
        /// <summary>
        /// Gets or sets the element's size in the layout.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Size Size
        {
            get { return base.Size; }
            set { base.Size = value; }
        }

        /// <summary>
        /// Gets or sets the element's horizontal alignment.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new HAlignment HorizontalAlignment
        {
            get { return base.HorizontalAlignment; }
            set { base.HorizontalAlignment = value; }
        }

        /// <summary>
        /// Gets or sets the element's vertical alignment.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new VAlignment VerticalAlignment
        {
            get { return base.VerticalAlignment; }
            set { base.VerticalAlignment = value; }
        }
    }
}
