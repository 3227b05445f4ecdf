/*
 * Static helpers shared by the views. They marshal a delegate onto a control's thread, turn an
 * option-view selection into a state-machine transition or a cleared selection, and block nested
 * runs of a selection handler. They also shorten a label's text with a middle ellipsis until it
 * fits, and decorate option labels with marker text.
 */
namespace BelnoLor.Base
{
    using System.Windows.Forms;
    using Renvaren.UIElements;
    using Sigma.Controller;
    using Sigma.Model.Interfaces;
    using Sigma.Model.State;
    using Sigma.Model.Data;
    using Sigma.Model.Utilities;

    using System.Drawing;

    public class ViewUtility
    {
        /// <summary>
        /// Shared process-wide by every caller of SelectionChangedDoubleTriggerSoln; volatile so
        /// that each thread reads the latest value.
        /// </summary>
        private volatile static bool bSelectionChangeRoutineRunning;

        public static void ViewMethodAutoInvokeIfNeeded(Control c, DelegateVoidReturnVoidParam d)
        {
            ViewUtilityCrossCut.ViewMethodAutoInvokeIfNeeded(c, d);
        }

        public static void UiOptionViewBehaviorAfterItemSelected(bool itemSelectedSuccess, UIOptionView uioptionview)
        {
            // A refresh redraws the description line, while setting OptionLabel.Empty hides it.
            if (itemSelectedSuccess == true)
            {
                //Refresh Description Line
                uioptionview.Refresh();
            }
            else
            {
                //Hide Description Line
                uioptionview.SelectedItem = OptionLabel.Empty;
            }
        }

        public static void UiOptionViewStateMachineSetStateAndDoDefaultBehavior(IStateMachine statemachine, UIStates uistate, UIOptionView uioptionview)
        {
            // Undefined means no target state: the state machine is left unchanged and the
            // selection is cleared.
            if (uistate != UIStates.Undefined)
            {
                //Refresh Description Line
                ViewUtility.UiOptionViewBehaviorAfterItemSelected(true, uioptionview);

                // The option view is refreshed before the state switch.
                statemachine.SetCurrentState(uistate);
            }
            else
            {
                //Hide Description Line
                ViewUtility.UiOptionViewBehaviorAfterItemSelected(false, uioptionview);
            }
        }

        public static void AutoRefreshDisplayIfVisible(DelegateVoidReturnVoidParam delegateShow, Control c)
        {
            DelegateVoidReturnVoidParam xdelegate = delegate()
            {
                // Visibility is tested inside the marshalled delegate, on the control's thread, so
                // a hidden control skips the redraw.
                if (c.Visible)
                {
                    delegateShow();
                }
            };

            ViewUtility.ViewMethodAutoInvokeIfNeeded(c, xdelegate);
        }

        public static void SelectionChangedDoubleTriggerSoln(DelegateVoidReturnVoidParam d)
        {
            // A nested call, for example one raised by the routine itself changing a selection, is
            // dropped rather than queued; the finally block clears the flag even if d throws.
            if (!bSelectionChangeRoutineRunning)
            {
                try
                {
                    bSelectionChangeRoutineRunning = true;

                    d();
                }
                finally
                {
                    bSelectionChangeRoutineRunning = false;
                }
            }
        }

        public static void AutoEllipsisAtTheMiddleIfNeeded(UILabel lbl, string strdata)
        {
            lbl.Text = strdata;
    
            AutoEllipsisAtTheMiddleIfNeeded(lbl);
        }

        public static void AutoEllipsisAtTheMiddleIfNeeded(UILabel lbl)
        {
            string strdata = lbl.Text;

            Size sz = lbl.MeasureString(strdata);
            
            Size maxsz = lbl.Size;

            // Worked example for "ABCDEFGHIJ" (length 10): mid 5, left 4, right 6. The first pass
            // gives "ABCD...GHIJ", the next gives "ABC...HIJ", and so on. The fifth pass (left 0,
            // right 10) gives "...", after which left becomes -1 and the loop stops.
            int mid_idx = strdata.Length / 2;
            int midleft_idx = mid_idx - 1;
            int midright_idx = mid_idx + 1;

            // Because the test is >=, text that exactly fills the label's width is still
            // shortened.
            while (sz.Width >= maxsz.Width && midleft_idx >= 0 && midright_idx <= strdata.Length)
            {
                string lefthalf, righthalf;

                lefthalf = strdata.Substring(0, midleft_idx);
                righthalf = strdata.Substring(midright_idx, strdata.Length -  midright_idx );

               string resultdisp = lefthalf + "..." + righthalf;

               lbl.Text = resultdisp;

                // The text is remeasured after every cut, since removed characters differ in
                // width.
                sz = lbl.MeasureString(lbl.Text);

                midleft_idx -= 1;
                midright_idx += 1;
            }
        }

        public static void ChangeSelectedText( OptionLabel lbl)
        {
            // Wraps whatever text is present, so calling this twice nests the markers.
            lbl.Text =">> " + lbl.Text + " <<" ;
        }

        public static void SetSelectedText(OptionLabel lbl)
        {
            // Replaces the whole label text instead of wrapping it.
            lbl.Text = "<<< ";
        }
    }
}
