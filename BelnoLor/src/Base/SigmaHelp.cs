/*
 * Opens a fixed help page in a modal browser dialog when the file exists and does nothing
 * otherwise; the parameterless Show passes TouchLens_Setup as its default state.
 */
using Sigma.Model.Interfaces;
using Sigma.Model.State;
using Sigma.Model.Data;
using System.Windows.Forms;
using System.IO;
using BelnoLor.Common;

namespace BelnoLor.Base
{
    public class SigmaHelp : ISigmaHelp
    {
        public SigmaHelp(IStateMachine m)
        {
        }

        #region ISigmaHelp Members

        public void Show()
        {
            UIStates state = UIStates.TouchLens_Setup;

            Show(state);
        }

        public void Show(UIStates state)
        {
            string fileName = @"\ResidentFlash2\Sigma\Help\index.html";

            if (File.Exists(fileName))
            {
                // The using block disposes the dialog once ShowDialog returns.
                using (SigmaBrowserHelp browser = new SigmaBrowserHelp())
                {

                    browser.LoadHtmlFile(fileName);

                    browser.ShowDialog();
                }
            }
        }

        #endregion
    }

}
