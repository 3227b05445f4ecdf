/*
 * Implements a combo box whose drop-down is a UIRoller instead of a plain list view, wired to the
 * same UIComboBox selection and click handlers. The drop-down width is fitted to the roller.
 * UIComboBox.OnDroppingDown passes straight to its base for this type, so only this sizing
 * applies.
 */
using System;
 
namespace Renvaren.UIElements
{
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Xml.Serialization;
	using Renvaren.UIElements.Binding;
	using Renvaren.Drawing;
	using Element = UIComboBox;
    
    #region CLASS: UIRollerPicker

    public class UIRollerPicker : UIComboBox
    {
        public UIRollerPicker()
        {
        }

        #region IDisposable Impl
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        #endregion

		#region H:CreateDropDownContent
		/// <summary>
		/// Unlike the list view version, no border or scroll bar mode is set here.
		/// </summary>
		protected override UIControl CreateDropDownContent()
		{
            UIRoller d = new UIRoller();
            d.SelectedIndexChanged += new SelectedIndexChangedEventHandler(OnSelectedIndexChanged);
            d.Click += new UIMouseEventHandler(OnDropDownClick);
			return d;
		}
		#endregion

        #region H:OnDropDownClick
        protected override void OnDropDownClick(object sender, UIMouseEventArgs e)
        {
            base.OnDropDownClick(sender, e);
        }
        #endregion

        #region H:OnDroppingDown
        protected override void OnDroppingDown(System.ComponentModel.CancelEventArgs args)
        {
            // Width: DropDownWidth used as stored when positive, otherwise the control's width,
            // then widened to at least the roller's optimal cell width. The height stays at the
            // roller's current height. Example: a control 80 wide with an optimal cell 120 wide
            // gives a drop-down 120 wide.
            UIRoller l = this.ListView as UIRoller;
            if (l != null)
            {
                int w = this.DropDownWidth;
                if (w <= 0)
                    w = this.Width;

                // The layout is refreshed first when it is flagged as out of date, so the measured
                // cell width is current.
                if (l.HasFlags(ElementInternalFlags.LayoutUpdated))
                    l.UpdateLayout();
                int nRollerW = l.GetOptimalCellSize().Width;

                if (w < nRollerW)
                    w = nRollerW;

                l.AutoSize = false;
                l.Size = new Size(w, l.Height);
                base.OnDroppingDown(args);
                l.Focus(); 
            }
            else
                base.OnDroppingDown(args);
			
        }
        #endregion
    }
    #endregion
}
