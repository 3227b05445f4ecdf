// Stand-in: the view helper UICalibrationProcessView calls as this.ViewMethodAutoInvokeIfNeeded(...)
// (its stale using named WX.Utilities.View, which no file holds). It does for a UIElement what the
// program's own ViewUtilityCrossCut.ViewMethodAutoInvokeIfNeeded (BelnoLor, Sigma.Controller) does for
// a Control; this library cannot reference the program.
using Renvaren.UIElements;
using Sigma.Model.Utilities;

namespace VELTELIX.Calibration.View
{
    internal static class ViewInvokeExtensions
    {
        /// <summary>
        /// Off the UI thread the call is posted with BeginInvoke; on the UI thread d runs at once.
        /// </summary>
        internal static void ViewMethodAutoInvokeIfNeeded(this UIElement e, DelegateVoidReturnVoidParam d)
        {
            if (e.InvokeRequired)
                e.BeginInvoke(d);
            else
                d();
        }
    }
}
