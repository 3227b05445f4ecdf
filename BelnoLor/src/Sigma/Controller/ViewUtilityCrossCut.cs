/*
 * Runs delegates on a control's UI thread and classifies dialog results. ViewUtilityController
 * binds a parent control once and forwards to the static ViewUtilityCrossCut helpers.
 */
using System;
using System.Windows.Forms;
using Sigma.Model.Utilities;

namespace Sigma.Controller
{
    public class ViewUtilityController : IViewUtilityController
    {
        Control mParentForm;
        public ViewUtilityController( Control parentform )
        {
            this.mParentForm = parentform;
        }


        /// <summary>
        /// Uses the control given to the constructor, which must not be null.
        /// </summary>
        public void ViewMethodAutoInvokeIfNeeded( DelegateVoidReturnVoidParam d )
        {
            ViewUtilityCrossCut.ViewMethodAutoInvokeIfNeeded(mParentForm, d);
        }

        public void ViewMethodAutoInvokeIfNeeded(Control c , DelegateVoidReturnVoidParam d )
        {
            ViewUtilityCrossCut.ViewMethodAutoInvokeIfNeeded(c , d);
        }
    }

    public class ViewUtilityCrossCut
    {
        static object objLock = new object();

        /// <summary>
        /// From another thread the delegate is queued with BeginInvoke and this returns before it
        /// runs; on the UI thread it runs at once. Callers therefore cannot count on the delegate
        /// having finished in the first case.
        /// </summary>
        public static void ViewMethodAutoInvokeIfNeeded(Control c, DelegateVoidReturnVoidParam d)
        {
            if (c.InvokeRequired)
            {
                c.BeginInvoke(d);
            }
            else
            {
                d();
            }
        }

        /// <summary>
        /// Queues the delegate even on the UI thread, so it runs only after the current message has
        /// been handled.
        /// </summary>
        public static void ViewMethodForceInvoke ( Control c , DelegateVoidReturnVoidParam d )
        {
            c.BeginInvoke(d);
        }

        public static Boolean IsDialogResultOkOrYes(DialogResult dr)
        {
            if ((dr == DialogResult.OK) || (dr == DialogResult.Yes))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Only Cancel counts; No and Abort return false.
        /// </summary>
        public static Boolean IsDialogResultCancelled(DialogResult dr)
        {
            if (dr == DialogResult.Cancel)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

    }
}
