using System;
using System.ComponentModel;
using Renvaren.UIElements.Themes;
using Renvaren.Drawing;
using System.Xml.Serialization;

namespace Renvaren.UIElements
{
	/// <summary>
    /// Represents the ButtonMode to use in UISegmentedButtons.
    /// </summary>
    public enum ButtonMode
    {
        /// <summary>
        /// A check behaviour for item button is to use as radio buttons. 
        /// There is always only one item check at one time. 
        /// </summary>
        SegmentedRadioButton,

        /// <summary>
        /// A check behaviour for item button is to use as normal button push.
        /// </summary>
        SegmentedMomentaryButton,
        /// <summary>
        /// A check behaviour for item button is to use as check box. 
        /// More item buttons can be check at one time. 
        /// </summary>
        SegmentedCheckBox
    }

    
    /// <summary>
    /// UISegmentedButtons control represents a composite control that contains
    /// a grouping of related command items. An item is added as an UIBarItem and 
    /// is represented in UI by an UIHotItem.
    /// </summary>
    public class UISegmentedButtons : UIBaseButtonBar
    {        
        private ButtonMode m_buttonMode = ButtonMode.SegmentedRadioButton;                
        private UIBarItem m_oldCheckedItem;
        /// <summary>
        /// This field is static, so the saved state is shared by all instances of the bar.
        /// </summary>
        static internal bool m_bOldCheck;

        /// <summary>
        /// UISegmentedButtons constructor.
        /// </summary>
        public UISegmentedButtons()
        {
        }        
                
        /// <summary>
        /// Specifies the ButtonMode behaviour of a UISegmentedButtons
        /// </summary>
        [XmlAttribute]
        [DefaultValue(ButtonMode.SegmentedRadioButton)]
        public ButtonMode ButtonMode
        {
            get
            {
                return m_buttonMode;
            }
            set
            {
                if (m_buttonMode != value)
                {
                    m_buttonMode = value;
                    // Radio and momentary modes start with nothing checked when switched to; check
                    // box mode keeps the existing checks.
                    if (value != ButtonMode.SegmentedCheckBox)
                    {
                        foreach (UIBarItem it in Items)
                        {
                            it.Check = false;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Internal. 
        /// </summary>
        /// <param name="item">The item whose property changed.</param>
        /// <param name="name">The name of the changed property.</param>
        internal override void OnItemPropertyChanged(UIBarItem item, BarItemPropertyName name)
        {
            // Check changes are raised as ItemCheckChanged before the base class handles the
            // property change.
            if(name==BarItemPropertyName.Check)
                OnItemCheckChanged(new UIBarItemEventArgs(item));
            base.OnItemPropertyChanged(item, name);
        }

        /// <summary>
        /// Internal. 
        /// </summary>
        /// <param name="itemIndex">An item of index.</param>
        /// <param name="action">A check action.</param>
        internal override void OnItemChecked(int itemIndex, CheckAction action)
        {
            // Out-of-range indexes are ignored.
            if (itemIndex < 0 || itemIndex >= Items.Count)
                return;
            UIBarItem it = Items[itemIndex];            
            switch (action)
            {
                // Undoes the press: radio mode re-checks only the item remembered at mouse down,
                // and the other modes restore the pressed item's earlier state.
                case CheckAction.Canceled:
                    if (m_buttonMode == ButtonMode.SegmentedRadioButton)
                    {
                        foreach (UIBarItem id in Items)
                            id.Check = (id == m_oldCheckedItem);
                    }
                    else
                        it.Check = m_bOldCheck;
                    break;
                case CheckAction.MouseDown:
                    // Cleared first, so a cancel with nothing checked before the press leaves
                    // every item unchecked.
                    m_oldCheckedItem = null;
                    if (m_buttonMode == ButtonMode.SegmentedRadioButton)
                    {
                        // Only the first checked item is remembered and unchecked; radio mode
                        // expects at most one.
                        foreach (UIBarItem id in Items)
                            if (id.Check)
                            {
                                m_oldCheckedItem = id;
                                id.Check = false;
                                break;
                            }                        
                    }
                    else
                        m_bOldCheck = it.Check;
                    // The pressed item shows as checked while it is held, in every mode.
                    it.Check = true;
                    break;
                case CheckAction.MouseUp: 
                    // Radio mode keeps the check set at mouse down.
                    if (m_buttonMode == ButtonMode.SegmentedRadioButton)
                        break;
                    else if (m_buttonMode == ButtonMode.SegmentedCheckBox)
                    {
                        // Check box mode toggles the state saved at mouse down, not the pressed
                        // state set on mouse down.
                        it.Check = !m_bOldCheck;
                        break;
                    }
                    // Only momentary mode reaches the base handling.
                    base.OnItemChecked(itemIndex, action); 
                    break;
            }
        }

        /// <summary>
        /// Occurs when the checked item has been changed.
        /// Only for internal use.
        /// </summary>
        public event UIBaseButtonBar.UIBarItemEventHandler ItemCheckChanged;

		/// <summary>
        /// Raises the ItemCheckChanged event. Only for internal use.
        /// </summary>
        /// <param name="e">A UIBarItemEventArgs.</param>
        protected internal virtual void OnItemCheckChanged(UIBarItemEventArgs e)
        {
            if (ItemCheckChanged != null)
                ItemCheckChanged(this, e);
        }
        

        /// <summary>
        /// Internal.
        /// </summary>
        /// <param name="p">The default appearance.</param>
        /// <param name="style">Needed for colors.</param>
        internal override void SetDefaultAppearance(UIElementAppearance p, UIStyle style)
        {
            // set the items layout
            Colors colors = style.DefaultColors;
            colors.DefaultControlAppearance(p, 1, true);
            m_textAlignment = Alignment.MiddleCenter;

            // and also the appearance for the template items
            if ((style = style.AddElementStyle("ItemTemplate")) != null)
            {
                UIElementAppearance pItem = style.UIBaseAppearance;

                style.m_textAlignment = Alignment.MiddleCenter;
                colors.DefaultButtonAppearance(pItem, 0);
            }

        }
    }
}
