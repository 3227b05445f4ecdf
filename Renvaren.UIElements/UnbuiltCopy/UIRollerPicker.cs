/*
 * A combo box whose drop-down content is a roller. CreateDropDownContent builds the roller and
 * routes its selection changes and clicks to the combo box handlers, and OnDroppingDown sizes it
 * before the base drop-down logic runs and then focuses it.
 */
using Renvaren.UIElements;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Renvaren.UIElements
{
    /// <summary>
    /// Provides a combo box control that shows a roller in its drop-down.
    /// </summary>
    public class UIRollerPicker : UIComboBox
	{
        /// <summary>
        /// Initializes a new instance of UIRollerPicker class.
        /// </summary>
		public UIRollerPicker()
        {
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

		protected override UIControl CreateDropDownContent()
		{

			UIRoller fileRoller = new UIRoller();
			fileRoller.SelectedIndexChanged += new Renvaren.UIElements.SelectedIndexChangedEventHandler(this.OnSelectedIndexChanged);
			fileRoller.Click += new UIMouseEventHandler(OnDropDownClick);
			return fileRoller;
		}

		protected override void OnDropDownClick(object sender, UIMouseEventArgs e)
		{
			base.OnDropDownClick(sender, e);
		}

		/// <summary>
		/// The width is DropDownWidth, or the control width when that is zero or less, then widened
		/// to the roller's optimal cell width; e.g. DropDownWidth 0, Width 80, cell 120 gives 120.
		/// Pending layout runs first so the cell size is measured on an updated layout.
		/// </summary>
		protected override void OnDroppingDown(CancelEventArgs args)
		{
			UIRoller roller = ListView as UIRoller;

			if (roller != null)
			{
				int w = this.DropDownWidth;
				if (w <= 0)
					w = this.Width;

				if (roller.HasFlags(ElementInternalFlags.LayoutUpdated))
                    roller.UpdateLayout();

				int pw = roller.GetOptimalCellSize().Width;
                
				if ( w < pw)
					w = pw;

				roller.AutoSize = false;
				roller.Size = new Size(w, roller.Height);
				base.OnDroppingDown(args);

				roller.Focus();
			}
			else
				base.OnDroppingDown(args);
		}
	}
}
