/*
 * Wraps one caller-supplied WXMessageBoxV2 and uses it for wait messages, OK messages and result
 * dialogs, and shows a separate choice box for picking from a list. Wait and OK messages are
 * skipped while the box's show-dialog flag is set, and ShowMessageBox sets that flag around its
 * blocking ShowDialog. The delayed overloads start a one-shot timer that later closes the box only
 * if its title still equals the title stored when the timer started. Closing cancels any open
 * choice box first and then closes the wait box under an InterLocker.
 */
using System.Threading;
using BelnoLor.Skins;

using System.Windows.Forms;
using System;
using Sigma.Model.Interfaces;
using Sigma.Model.Utilities;

namespace BelnoLor.Base
{
    public class SigmaMessageBoxV2 : ISigmaMessageBox, IDisposable
    {
        WXMessageBoxV2 mWaitMessageBox;
        Control mParent;
        AbstractSkinTemplate mTheme;
        /// <summary>
        /// Makes overlapping closes skip: a close that finds the lock held does nothing instead of
        /// calling mWaitMessageBox.CloseAsync a second time.
        /// </summary>
        InterLocker interlockClosingInprogress = new InterLocker();

        public SigmaMessageBoxV2(WXMessageBoxV2 m, System.Windows.Forms.Control parent, AbstractSkinTemplate theme)
        {
            mWaitMessageBox= m ;

            mParent = parent;
            mTheme = theme;


        }
        ~SigmaMessageBoxV2()
        {
            Dispose();
        }

        public void Dispose()
        {
        }
        private static readonly object objlock = new object(); 
        System.Threading.Timer timeoutModal;
        string guititle = "";
        /// <summary>
        /// Runs once, delay ms after the delayed ShowModalMode overload. The title check keeps an
        /// old timer from closing a newer message; e.g. if ShowModalMode("B", ...) without a delay
        /// follows a delayed "A", the box reads "B" when the timer fires and nothing closes.
        /// </summary>
        void OntimerelapsedModal(object state)
        {
            if (mWaitMessageBox.GetTitle() == guititle)
            {
                CloseAsync();
            }
            timeoutModal.Dispose();
        }
        public void ShowModalMode(string title, string description, int delay)
        {
            guititle = title;
            // Stops the previous timer so that only the latest delayed show schedules a close.
            if (timeoutModal != null) timeoutModal.Dispose();
            // A due time of delay ms with period Timeout.Infinite makes the callback fire a single
            // time.
            timeoutModal = new System.Threading.Timer(OntimerelapsedModal, null, delay, Timeout.Infinite);
            ShowModalMode(title, description);
        }
        public void ShowModalMode(string description)
        {
            ShowModalMode(string.Empty, description);
        }

        /// <summary>
        /// While a result dialog from ShowMessageBox is open, the flag is set and wait messages are
        /// ignored. As the program's SigmaMessageBoxZZ, the box MainForm named, the show runs on
        /// the UI thread: a caller off it does not wait for it (the UI thread may be waiting for
        /// that caller, as the Data list's opening does).
        /// </summary>
        public void ShowModalMode(string title, string description)
        {
          ViewUtility.ViewMethodAutoInvokeIfNeeded(mParent, delegate
          {
            if (!mWaitMessageBox.GetShowDialogFlag()) // btn event 발생 무시
            {
                
                mWaitMessageBox.Setup(title, description, null, MessageBoxButtons.OK, false);
                mWaitMessageBox.ShowModalMode();
            }
          });
        }
        public void CloseAsync()
        {
            prvCloseAsync(0);
            
        }

        /// <summary>
        /// With 0 the close runs on the calling thread before returning; with any other value
        /// ThreadPoolHelper.StaticStart runs it after sleeping that many milliseconds.
        /// </summary>
        public void prvCloseAsync(int timeinMsec)
        {
            // Reading the field into a local once keeps the delegate on the same box even if
            // ShowListBox clears the field meanwhile; setting DialogResult on a modal form ends
            // its ShowDialog, so the list call returns null.
            SigmaChoiceBox choiceBox = mChoiceBox;
            if (choiceBox != null)
            {
                ViewUtility.ViewMethodAutoInvokeIfNeeded(choiceBox, new DelegateVoidReturnVoidParam(delegate()
                {
                    choiceBox.DialogResult = DialogResult.Cancel;
                }));
            }

            DelegateVoidReturnVoidParam d2 = new DelegateVoidReturnVoidParam(delegate()
            {
                Thread.Sleep(timeinMsec);

                // Only a caller that finds the lock free closes the box, and the finally releases
                // it even if the close throws.
                if( interlockClosingInprogress.CheckLockAndSetIfFree()==true)
                {
                    try
                    {
                        mWaitMessageBox.CloseAsync();
                    }
                    finally
                    {
                        interlockClosingInprogress.ReleaseLock();
                    }
                }

            });

            if (timeinMsec == 0)
            {
                d2();
            }
            else
            {
                ThreadPoolHelper.StaticStart(d2);
            }

        }
        public void CloseAsync(int timeinMsec)
        {
            prvCloseAsync(timeinMsec);

        }
        /// <summary>
        /// Like the wait-message show but passes true as Setup's last argument and runs directly on
        /// the calling thread.
        /// </summary>
        void ShowMessageBox(string title, string description)
        {
           
            if (!mWaitMessageBox.GetShowDialogFlag()) // btn event 발생 무시
            {
        

                mWaitMessageBox.Setup(title, description, null, MessageBoxButtons.OK, true);

                mWaitMessageBox.ShowModalMode();
          
            }
        }
        public void ShowMessageBoxOk(string description)
        {
            ShowMessageBox(string.Empty, description);
        }
        System.Threading.Timer timeout;
        string gtitle = "";
        /// <summary>
        /// Same title check as OntimerelapsedModal, but with its own timer and stored title, so a
        /// delayed wait message and a delayed OK message don't replace each other's timers.
        /// </summary>
        void Ontimerelapsed(object state)
        {
            if ( mWaitMessageBox.GetTitle() == gtitle)
            {
                CloseAsync();
            }
            timeout.Dispose();
        }
        public void ShowMessageBoxOk(string title, string description, int delay)
        {
            gtitle = title;
            if (timeout != null) timeout.Dispose();
            timeout = new System.Threading.Timer(Ontimerelapsed, null, delay, Timeout.Infinite);

            ShowMessageBox(title, description);

        }

        SigmaChoiceBox mChoiceBox;
        /// <summary>
        /// Blocks until the choice box closes and returns the picked index only on OK, otherwise
        /// null. The field holds the box while it is open so prvCloseAsync can cancel it, and is
        /// cleared after the using block disposes it.
        /// </summary>
        public int? ShowListBox(string title, string defaultText, string[] strList)
        {
            closeChoiceBox();
            System.Nullable<int> index = null;
            mChoiceBox = new SigmaChoiceBox ( mParent, mTheme);
            using (mChoiceBox)
            {
                IChoiceBox choiceBox = mChoiceBox;
                choiceBox.SetItems(strList);
                DialogResult dlgresult = mChoiceBox.ShowDialog();
                if (dlgresult == DialogResult.OK)
                {
                    index = choiceBox.GetIndex();
                }
            }
            mChoiceBox = null;
            return index;
        }

        private void closeChoiceBox()
        {
            if (mChoiceBox != null)
            {
                mChoiceBox.DialogResult = DialogResult.Cancel;
                mChoiceBox.Dispose();
                mChoiceBox = null;
            }
        }

        /// <summary>
        /// Returns Cancel without showing anything while the flag marks a result dialog as open.
        /// Otherwise it closes the wait message and any choice box, processes pending window
        /// messages, and keeps the flag set while ShowDialog blocks, so wait and OK messages are
        /// skipped until the dialog returns.
        /// </summary>
        public DialogResult ShowMessageBox(string title, string description, MessageBoxIcon icon, MessageBoxButtons button)
        {
           
            DialogResult csResult = DialogResult.Cancel;

            if (mWaitMessageBox.GetShowDialogFlag() == false)
            {

             CloseAsync();
    
                System.Threading.Thread.Sleep(50);
                Application.DoEvents();


                    mWaitMessageBox.Setup(title, description, null, button, true);
                        System.Threading.Thread.Sleep(50);

              mWaitMessageBox.SetShowDialogFlag(true);
                          csResult = mWaitMessageBox.ShowDialog();
                          mWaitMessageBox.SetShowDialogFlag(false);

            }
            return csResult;
        }
    }
}
