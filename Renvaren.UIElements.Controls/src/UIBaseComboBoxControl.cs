/*
 * Base control for combo-box-style elements. A subclass passes its element to the constructor,
 * which casts it to UIBaseComboBox and then calls the virtual OnInitializeComponent to subscribe
 * to the element's DropDown and DropDownClosed events. Those handlers raise the events again
 * through OnDropDown and OnDropDownClosed, using delegate fields kept on this control.
 * Dispose(true) detaches the same handlers before the base disposes. Most other properties forward
 * to the element, and the ShouldSerialize/Reset pairs give designers Left and Bottom as defaults.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Renvaren.Drawing;

namespace Renvaren.UIElements.Controls
{
    public class UIBaseComboBoxControl : UIElementControl
    {
        /// <summary>
        /// Internal so derived controls can cast it to their own element type. Because 'as' is
        /// used, it is null when the passed control is not a UIBaseComboBox.
        /// </summary>
        internal UIBaseComboBox m_comboBox;
        /// <summary>
        /// Subscriber lists for the events raised again on this control, updated by the custom add
        /// and remove accessors.
        /// </summary>
        private EventHandler dropDown;
        private EventHandler dropDownClosed;

        public UIBaseComboBoxControl(UIControl ctrl)
            : base(ctrl)
        {
            m_comboBox = this.UIControl as UIBaseComboBox;
            // This runs from the base constructor, before any derived constructor body. An
            // override that does not call this base version leaves DropDown and DropDownClosed
            // unforwarded.
            OnInitializeComponent();
        }


        static UIBaseComboBoxControl()
        {
            Type tmpForceInitialize = typeof(RoundedCornerStyles);
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removing freshly created delegates still works because delegate equality
                // compares target and method, so these lines detach the handlers added in
                // OnInitializeComponent.
                m_comboBox.DropDown -= new EventHandler(m_comboBox_DropDown);
                m_comboBox.DropDownClosed -= new EventHandler(m_comboBox_DropDownClosed);
            }
            base.Dispose(disposing);
        }


        protected virtual void OnInitializeComponent()
        {
            m_comboBox.DropDown += new EventHandler(m_comboBox_DropDown);
            m_comboBox.DropDownClosed += new EventHandler(m_comboBox_DropDownClosed);
        }



        public DropDownAlign DropDownAlign
        {
            get { return m_comboBox.DropDownAlign; }
            set
            {
                if (value != m_comboBox.DropDownAlign)
                {
                    m_comboBox.DropDownAlign = value;
                }
            }
        }

        protected virtual bool ShouldSerializeDropDownAlign()
        {
            // The designer writes DropDownAlign only when it differs from Left, which is the value
            // ResetDropDownAlign restores.
            return this.DropDownAlign != DropDownAlign.Left;
        }

        public virtual void ResetDropDownAlign()
        {
            this.DropDownAlign = DropDownAlign.Left;
        }



        public System.Drawing.Color TriangleColor
        {
            get { return m_comboBox.TriangleColor; }
            set { m_comboBox.TriangleColor = value; }
        }

        public DropDownPosition DropDownPosition
        {
            get { return m_comboBox.DropDownPosition; }
            set
            {
                if (value != m_comboBox.DropDownPosition)
                {
                    m_comboBox.DropDownPosition = value;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public UIComboBoxStyle DropDownStyle
        {
            // With no element held, the getter reports DropDownList and the setter ignores the
            // value.
            get { return m_comboBox == null ? UIComboBoxStyle.DropDownList : m_comboBox.DropDownStyle; }
            set
            {
                if (m_comboBox != null)
                {
                    m_comboBox.DropDownStyle = value;
                }
            }
        }

        protected virtual bool ShouldSerializeDropDownPosition()
        {
            // DropDownPosition is serialized only when it is not Bottom, the value
            // ResetDropDownPosition sets.
            return this.DropDownPosition != DropDownPosition.Bottom;
        }

        public virtual void ResetDropDownPosition()
        {
            this.DropDownPosition = DropDownPosition.Bottom;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool DroppedDown
        {
            get { return m_comboBox.DroppedDown; }
            set { m_comboBox.DroppedDown = value; }
        }

        public event EventHandler DropDown
        {
            add { dropDown = (EventHandler)Delegate.Combine(dropDown, value); }
            remove { dropDown = (EventHandler)Delegate.Remove(dropDown, value); }
        }

        protected virtual void OnDropDown(EventArgs e)
        {
            if (dropDown != null)
            {
                // The sender is this control rather than the inner element, so subscribers see the
                // wrapper.
                dropDown(this, e);
            }
        }

        private void m_comboBox_DropDown(object sender, EventArgs e)
        {
            OnDropDown(e);
        }

        public event EventHandler DropDownClosed
        {
            add { dropDownClosed = (EventHandler)Delegate.Combine(dropDownClosed, value); }
            remove { dropDownClosed = (EventHandler)Delegate.Remove(dropDownClosed, value); }
        }

        protected virtual void OnDropDownClosed(EventArgs e)
        {
            if (dropDownClosed != null)
            {
                dropDownClosed(this, e);
            }
        }

        private void m_comboBox_DropDownClosed(object sender, EventArgs e)
        {
            OnDropDownClosed(e);
        }
    }
}
