/*
 * Declares running a delegate on the UI thread of a bound parent control or of a given control.
 */
using System.Windows.Forms;
using Sigma.Model.Utilities;


namespace Sigma.Controller
{
    public interface IViewUtilityController
    {
        void ViewMethodAutoInvokeIfNeeded(DelegateVoidReturnVoidParam d);
        void ViewMethodAutoInvokeIfNeeded(Control c, DelegateVoidReturnVoidParam d);
    }
}
