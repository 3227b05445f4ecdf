/*
 * Wraps a label inside a panel as an in-form status message that starts hidden and is shown with
 * new text on demand.
 */
using System.Windows.Forms;

namespace BelnoLor.Data
{
	public class TestDataMenuMessageBox : ITestDataMenuMessageBox
	{
		private Label mLabel;
		private Panel mPanel;

		public TestDataMenuMessageBox(
			Label lbl, 
			Panel p
		)
		{
			mLabel = lbl;
			mPanel = p;
			mLabel.Visible = true;
			Hide();
		}

		public void ShowAndSetText(string text)
		{
			mLabel.Text = text;
			mPanel.Visible = true;
			// Processes pending window messages so the panel paints before the caller goes on with
			// work that holds the UI thread.
			Application.DoEvents();
		}

		public void Hide()
		{
			mPanel.Visible = false;
		}
	}
}
