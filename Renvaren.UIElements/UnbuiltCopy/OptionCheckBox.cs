using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Xml.Serialization;
using Renvaren.Drawing;
using Renvaren.UIElements.Actions;
using Renvaren.UIElements.Themes;

namespace Renvaren.UIElements
{
    /// <summary>
    /// Represents a OptionItem with checkbox
    /// </summary>
    public class OptionCheckBox : OptionLabel
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public OptionCheckBox()
        {
            // Full-row toggling is on by default. Clearing FullRowCheck limits toggling to the
            // checkbox itself.
            m_flags |= InternalOptionItemFlags.FullRowChecks; // check by default
        }
        /// <summary>
        /// Gets or sets the checkbox state of the OptionItem
        /// </summary>
        [DefaultValue(false)]
        [XmlAttribute]
        public virtual bool Checked
        {
            get
            {
                UIElement rc = RightControl;
                // With no button on the right, the item reports checked.
                if (rc == null || rc is UIButton == false)
                    return true;
                return ((UIButton)rc).IsPressed;
            }
            set
            {
                // Reading Checked here may create the right control through RightControl.
                bool bCurrentValue = Checked; // calls RightControl
                if (bCurrentValue != value)
                {
                    UIOptionItemChangingEventArgs e = new UIOptionItemChangingEventArgs(this, bCurrentValue, value);
                    OnItemChanging(e);
                    if (e.Cancel)
                        return;
                    // A handler can replace the new value, so the value actually applied comes
                    // from e.NewValue.
                    value = (bool)e.NewValue;
                    UIElement rc = RightControl; // call RightControl
                    if (rc != null && rc is UIButton)
                    {
                        ((UIButton)rc).Check = value;
                        Invalidate();
                    }
                    // The changed event fires even when there is no button to update.
                    OnItemChanged(new UIOptionActionEventArgs(this));
                }
            }
        }
        /// <summary>
        /// Gets or sets whether the OptionCheckBox will toggle its value when pressed anywhere,
        /// or only when it's actual checkbox is pressed.
        /// </summary>
        [XmlIgnore]
        public bool FullRowCheck
        {
            get { return (m_flags & InternalOptionItemFlags.FullRowChecks) != InternalOptionItemFlags.None; }
            set
            {
                if (value)
                    m_flags |= InternalOptionItemFlags.FullRowChecks;
                else
                    m_flags &= ~InternalOptionItemFlags.FullRowChecks;
            }
        }
        /// <summary>
        /// Called when creating the right contrl.
        /// </summary>
        /// <returns></returns>
        protected override UIElement OnCreateElement()
        {
            UICheckBox chk = new UICheckBox();
            chk.CheckAlign = Alignment.Center;
            chk.IsFocusable = false;
            chk.AutoSize = false;
            chk.FocusedBackground.BorderThickness = 0;
            // The layout size is based on the checked image when one exists, otherwise on the
            // default size, plus border and padding.
            Size rcSize = (chk.CheckedBoxImage == null) ? chk.DefaultSize : chk.CheckedBoxImage.Size;
            chk.AddBorderAndPadding(ref rcSize);
            chk.Layout = new ElementLayout(HAlignment.Right, VAlignment.Center, Thickness.Empty, rcSize);
            return chk;
        }
    }
}
