/*
 * Combo-box control backed by a UIRollerPicker created in the constructor. It adds DropDownElement
 * and StringData, each reached by casting the inherited m_comboBox.
 */
using System.ComponentModel;


namespace Renvaren.UIElements.Controls
{
    public class UIRollerPickerControl : UIBaseComboBoxControl
    {
        public UIRollerPickerControl()
            : base(new UIRollerPicker())
        {

        }



        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public UIRoller DropDownElement
        {
            get { return (UIRoller)((UIRollerPicker)m_comboBox).ListView; }
        }



        public string[] StringData
        {
            get { return ((UIComboBox)m_comboBox).StringData; }
            set { ((UIComboBox)m_comboBox).StringData = value; }
        }
    }
}
