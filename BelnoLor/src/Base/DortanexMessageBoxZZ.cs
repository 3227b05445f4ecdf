/*
 * Owns two WXMessageBox instances built on the same parent and theme: a non-blocking one for wait
 * and OK messages and one whose ShowDialog blocks for a result. It also shows a choice box for
 * picking from a list. Each show, and the close of both boxes in CloseAsync, does its work only
 * when mMessageBoxLocker.CheckLockAndSetIfFree succeeds, so a call that overlaps another is
 * dropped rather than queued. Wait and OK messages are sent through ViewUtility with the parent
 * control. The delayed overloads start one-shot timers that close both boxes only if the
 * non-blocking box still shows the stored title.
 */
using System.Threading;
using BelnoLor.Skins;

using System.Windows.Forms;
using System;

namespace BelnoLor.Base
{
    public class DortanexMessageBoxZZ : IDortanexMessageBox, IDisposable
    {
        WXMessageBox mNonBlockingMessageBox;
        WXMessageBox mShowDialogBox;
        Control mParent;
        AbstractSkinTemplate mTheme;
        /// <summary>
        /// Shared by every show and close path; whichever path holds it makes the others skip their
        /// work instead of waiting for it.
        /// </summary>
        InterLocker mMessageBoxLocker = new InterLocker();
        public DortanexMessageBoxZZ(System.Windows.Forms.Control parent, AbstractSkinTemplate theme)
        {
            // The two boxes differ only in the third constructor argument: false for the wait/OK
            // box, true for the result-dialog box.
            mNonBlockingMessageBox = new WXMessageBox(parent, theme,false);
            mShowDialogBox = new WXMessageBox(parent, theme,true);

            mParent = parent;
            mTheme = theme;
        }
        ~DortanexMessageBoxZZ()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Only the explicit Dispose path frees both boxes and suppresses finalization; the
        /// finalizer passes false and returns at once.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposing) return;
            if (mNonBlockingMessageBox != null) mNonBlockingMessageBox.Dispose();
            if (mShowDialogBox != null) mShowDialogBox.Dispose();
            GC.SuppressFinalize(this);
        }
        System.Threading.Timer timeoutModal;
        string guititle = "";
        /// <summary>
        /// Runs once on the timer's thread. A title match leads to CloseAsync(0), which closes both
        /// boxes on that same thread; a message shown since with another title is left open.
        /// </summary>
        void OntimerelapsedModal(object state)
        {
            if (mNonBlockingMessageBox.GetTitle() == guititle)
            {
                CloseAsync();
            }
            timeoutModal.Dispose();
        }
        public void ShowModalMode(string title, string description, int delay)
        {
            guititle = title;
            if (timeoutModal != null) timeoutModal.Dispose();
            // Due after delay ms with period Timeout.Infinite, so it fires a single time; the
            // previous timer is disposed first so only the latest delay counts.
            timeoutModal = new System.Threading.Timer(OntimerelapsedModal, null, delay, Timeout.Infinite);
            ShowModalMode(title, description);
        }
        public void ShowModalMode(string description)
        {
            ShowModalMode(string.Empty, description);
        }

        public void ShowModalMode(string title, string description)
        {
            DebuggerFactory.DefaultDebugger.WriteLine("Show Modal Mode:" + description);

            DelegateVoidReturnVoidParam d = new DelegateVoidReturnVoidParam(delegate()
            {
                // If a close or another show holds the lock, this message is dropped, not retried.
                if (mMessageBoxLocker.CheckLockAndSetIfFree())
                {
                    try
                    {

                        // A wait message is not put up while the result-dialog box is visible.
                        if (mShowDialogBox.isFormVisible() == false)
                        {

                            DebuggerFactory.DefaultDebugger.WriteLine("Show Modal Mode: Setup");
                            // The message is shown only when Setup returns true; otherwise the
                            // lock is released with nothing displayed.
                            bool sucessFlag = mNonBlockingMessageBox.Setup(title, description, null, MessageBoxButtons.OK, false);
                            if (sucessFlag == true)
                            {
                                DebuggerFactory.DefaultDebugger.WriteLine("Show Modal Mode: Actual Operation Start");
                                mNonBlockingMessageBox.ShowModalMode();
                                // DoEvents processes the queued window messages while the lock is
                                // still held, before the delegate returns.
                                Application.DoEvents();
                                DebuggerFactory.DefaultDebugger.WriteLine("Show Modal Mode: Actual Operation Finished");
                            }
                        }
                    }
                    finally { mMessageBoxLocker.ReleaseLock(); }
                }
                DebuggerFactory.DefaultDebugger.WriteLine("Show Modal Mode: Finished");

            });
            ViewUtility.ViewMethodAutoInvokeIfNeeded(mParent, d);
        }
        public void CloseAsync()
        {
            CloseAsync(0);
        }
        /// <summary>
        /// The choice box is cancelled at once whatever timeinMsec is. A value of 0 closes the
        /// message boxes on the calling thread before returning; any other value closes them on a
        /// pool thread after that delay, so the caller doesn't wait.
        /// </summary>
        public void CloseAsync(int timeinMsec)
        {
            DebuggerFactory.DefaultDebugger.WriteLine("Close Async: " + timeinMsec.ToString());
            // The field is read into a local once, so the cancel delegate acts on the same box
            // even if ShowListBox clears the field; setting DialogResult ends that box's
            // ShowDialog, so ShowListBox returns null.
            DortanexChoiceBox choiceBox = mChoiceBox;
            if (choiceBox != null)
            {
                ViewUtility.ViewMethodAutoInvokeIfNeeded(choiceBox, new DelegateVoidReturnVoidParam(delegate()
                    {
                        choiceBox.DialogResult = DialogResult.Cancel;
                    }));
            }
            DelegateVoidReturnVoidParam d1 = new DelegateVoidReturnVoidParam(delegate()
            {
                // A close that finds the lock held is skipped, not deferred, including a delayed
                // close whose sleep ends while a show is running.
                if (mMessageBoxLocker.CheckLockAndSetIfFree() == true)
                {
                    try
                    {
                        mNonBlockingMessageBox.CloseAsync();
                        mShowDialogBox.CloseAsync();
                    }
                    finally { mMessageBoxLocker.ReleaseLock(); }
                }
            });
            if (timeinMsec != 0)
            {

                DelegateVoidReturnVoidParam d2 = new DelegateVoidReturnVoidParam(delegate()
                {
                    Thread.Sleep(timeinMsec);
                    d1();

                });
                ThreadPoolHelper.StaticStart(d2);
            }
            else
            {
                d1();
            }

        }

        /// <summary>
        /// Closes the result-dialog box first, outside the lock, then shows the OK text in the
        /// non-blocking box with Setup's last argument true. Unlike ShowModalMode it does not check
        /// whether the result box is visible. The DoEvents here runs on the calling thread before
        /// the delegate is dispatched.
        /// </summary>
        void ShowMessageBoxOk(string title, string description)
        {
            DebuggerFactory.DefaultDebugger.WriteLine("ShowMessageBox(string title, string description):" + description);
            Application.DoEvents();
            DelegateVoidReturnVoidParam d = new DelegateVoidReturnVoidParam(delegate()
            {

                mShowDialogBox.CloseAsync();
                if (mMessageBoxLocker.CheckLockAndSetIfFree())
                {
                    try
                    {
                        DebuggerFactory.DefaultDebugger.WriteLine("ShowMessageBox(string title, string description) else mShowDialogBox.isFormVisible()");
                        bool sucessFlag = mNonBlockingMessageBox.Setup(title, description, null, MessageBoxButtons.OK, true);
                        if (sucessFlag == true)
                        {
                            mNonBlockingMessageBox.ShowModalMode();
                        }
                    }
                    finally { mMessageBoxLocker.ReleaseLock(); }
                }
                DebuggerFactory.DefaultDebugger.WriteLine("ShowMessageBox(string title, string description): mMessageBoxLocker.CheckLockAndSetIfFree Fail()");
            });

            ViewUtility.ViewMethodAutoInvokeIfNeeded(mParent, d);
        }
        public void ShowMessageBoxOk(string description)
        {
            ShowMessageBoxOk(string.Empty, description);
        }
        System.Threading.Timer timeout;
        string gtitle = "";
        /// <summary>
        /// Same check as OntimerelapsedModal but with its own timer and stored title, so a delayed
        /// OK message and a delayed wait message keep separate timers.
        /// </summary>
        void Ontimerelapsed(object state)
        {
            if ( mNonBlockingMessageBox.GetTitle()==gtitle)
            {
                CloseAsync();
            }
            timeout.Dispose();
        }
        public void ShowMessageBoxOk(string title, string description, int delay)
        {
            gtitle =title ;
            if (timeout != null) timeout.Dispose();
            timeout = new System.Threading.Timer(Ontimerelapsed, null, delay, Timeout.Infinite);

            ShowMessageBoxOk(title, description);
        }

        DortanexChoiceBox mChoiceBox;
        /// <summary>
        /// Any box left from an earlier call is cancelled and disposed first. The new one is kept
        /// in the field while ShowDialog blocks so CloseAsync can cancel it; the result is the
        /// picked index only on OK, otherwise null.
        /// </summary>
        public int? ShowListBox(string title, string defaultText, string[] strList)
        {
            DebuggerFactory.DefaultDebugger.WriteLine("ShowListBox");
            closeChoiceBox();
            System.Nullable<int> index = null;
            mChoiceBox = new DortanexChoiceBox(mParent, mTheme);
            using (mChoiceBox)
            {
                IChoiceBox choiceBox = mChoiceBox;
                choiceBox.SetItems(strList);
                DialogResult dlgresult=mChoiceBox.ShowDialog();
                if (dlgresult==DialogResult.OK)
                {
                    index = choiceBox.GetIndex();
                }
            }
            mChoiceBox = null;
            return index;
        }

        private void closeChoiceBox()
        {
            DebuggerFactory.DefaultDebugger.WriteLine("CloseChoiceBox");
            if (mChoiceBox != null)
            {
                mChoiceBox.DialogResult = DialogResult.Cancel;
                mChoiceBox.Dispose();
                mChoiceBox = null;
            }
        }

        /// <summary>
        /// Returns Cancel without showing when the result box is already visible, when the lock is
        /// taken by another path, or when Setup returns false. bError holds Setup's return value,
        /// and ShowDialog runs only when it is true.
        /// </summary>
        public DialogResult ShowMessageBox(string title, string description, MessageBoxIcon icon, MessageBoxButtons button)
        {
            DebuggerFactory.DefaultDebugger.WriteLine("ShowMessageBox:" + description);

            DialogResult csResult = DialogResult.Cancel;
            bool bError = false;
            if (mShowDialogBox.isFormVisible() == false)
            {
                // CloseAsync closes on this thread under the same lock, so the lock is free again
                // before the check here. The sleep and DoEvents let the close settle.
                CloseAsync();
                Application.DoEvents();

                // The DoEvents calls on either side of the 150 ms sleep process queued window
                // messages while the UI thread waits.
                System.Threading.Thread.Sleep(150);
                Application.DoEvents();

                if (mMessageBoxLocker.CheckLockAndSetIfFree())
                {
                    try
                    {
                        bError = mShowDialogBox.Setup(title, description, null, button, true);
                        if (bError == true)
                        {
                            Application.DoEvents();
                            System.Threading.Thread.Sleep(150);
                            Application.DoEvents();
                        }
                    }
                    finally { mMessageBoxLocker.ReleaseLock(); }

                    // ShowDialog runs after the finally has released the lock, so a CloseAsync
                    // during the dialog can take the lock and reach mShowDialogBox.CloseAsync
                    // while it is open.
                    if (bError == true)
                    {
                        csResult = mShowDialogBox.ShowDialog();
                    }

                }
            }
            return csResult;
        }
    }
}
