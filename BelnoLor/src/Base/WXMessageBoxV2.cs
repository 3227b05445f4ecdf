/*
 * Shows a borderless, topmost message box over a parent control, with a text label and up to three
 * image buttons, and lets worker threads drive it. Setup fills the text and picks the buttons on
 * the parent's thread; a yes/no layout sets a shared flag that marks the box as meant for a real
 * modal dialog. ShowModalMode shows the box without ShowDialog and disables the parent, guarded by
 * an InterLocker; CloseAsync undoes that or, when the flag is set, ends the dialog with No. Button
 * taps go through btnClickCommon, which picks between these endings, and each cross-thread step is
 * awaited through its own ManualResetEvent.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Renvaren.Controls.OutlookControls;
using Sigma.Model.Utilities;
using BelnoLor.Skins;

namespace BelnoLor.Base
{
    public class WXMessageBoxV2 : Form
    {
        /// <summary>
        /// Poll interval in milliseconds for ShowModalMode's wait loop, so a caller on the parent's
        /// thread pumps messages about every 50 ms.
        /// </summary>
        private const int INT_DELAY = 50;
        private const DialogResult DEFAULT_OK_DIALOGRES = DialogResult.Yes;
        /// <summary>
        /// Title passed to Setup, kept only for GetTitle; it is never written to the form's
        /// caption.
        /// </summary>
        private string gtitle = "";

        private readonly Control mParentForm;
        private readonly AbstractSkinTemplate mTheme;
        /// <summary>
        /// Taken by ShowModalMode when it shows the box and released by CloseAsync; while it is
        /// held, ShowModalMode shows nothing.
        /// </summary>
        private readonly InterLocker interlockerIsOpen = new InterLocker();
        /// <summary>
        /// Lets ShowModalMode's worker wait for each step it hands to the parent's thread.
        /// </summary>
        private readonly ManualResetEvent manualresetEventModalMode = new ManualResetEvent(false);
        /// <summary>
        /// Tells ShowModalMode's caller that the worker has finished, on every path.
        /// </summary>
        private readonly ManualResetEvent manualresentEventOVerAll = new ManualResetEvent(false);
        /// <summary>
        /// Lets CloseAsync's worker wait until its step on the parent's thread has run.
        /// </summary>
        private readonly ManualResetEvent manualresetEventCloseAsync = new ManualResetEvent(false);
        private readonly ManualResetEvent manualresetEventCloseAsyncOverAll = new ManualResetEvent(false);
        /// <summary>
        /// True from Setup of a yes/no layout until a button tap or CloseAsync ends that dialog;
        /// while true, Setup leaves the box unchanged and ShowModalMode shows nothing.
        /// </summary>
        private bool isShowDialogRes = false;
        /// <summary>
        /// Lets Setup block until setupNoThread has run.
        /// </summary>
        private readonly ManualResetEvent manualResetEventSetup = new ManualResetEvent(false);

        private System.ComponentModel.IContainer components = null;
        private Label uiLabelText;
        private ImageButton imageButton1;
        private ImageButton imageButton2;
        private ImageButton imageButton3;

        public WXMessageBoxV2(Control parentForm, AbstractSkinTemplate theme)
        {
            InitializeComponent();
            // Mono places a form at its own default spot unless the start position is manual.
            StartPosition = FormStartPosition.Manual;
            Location = new System.Drawing.Point(0, 150);
            TopMost = true;
            // Trims 10 pixels from the form's height. On the device the form's size still held the
            // caption and border it had when the designer set the 219-pixel client size; here the
            // borderless form keeps only that client size, so the trim comes off the frame it had.
            Size = new System.Drawing.Size(Size.Width, Size.Height + SystemInformation.CaptionHeight - 10);
            mParentForm = parentForm;
            mTheme = theme;

            // Theme images go on before the button text is cleared, so each button shows only its
            // image.
            initTheme();
            imageButton1.Text = "";
            imageButton2.Text = "";
            imageButton3.Text = "";

            imageButton1.Click += new EventHandler(button1_Click);
            imageButton2.Click += new EventHandler(button2_Click);
            imageButton3.Click += new EventHandler(button3_Click);
            // Mono's ShowDialog disables every open form, this box too when it was shown before;
            // once shown it takes taps again.
            VisibleChanged += delegate { if (Visible) Enabled = true; };
        }

        /// <summary>
        /// Right button gives Cancel; the left and middle buttons both give Yes.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            btnClickCommon(DialogResult.Cancel);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            btnClickCommon(DialogResult.Yes);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            btnClickCommon(DialogResult.Yes);
        }

        /// <summary>
        /// Left and middle buttons take the Okay footer image and the right one the Cancel image,
        /// matching the results their handlers report.
        /// </summary>
        private void initTheme()
        {
            mTheme.applyImageButtonTheme(imageButton1);
            mTheme.applyImageButtonTheme(imageButton2);
            mTheme.applyImageButtonTheme(imageButton3);
            imageButton1.ImageDefault = mTheme.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Okay);
            imageButton2.ImageDefault = mTheme.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Okay);
            imageButton3.ImageDefault = mTheme.GetImageFromFooterButtonImgList(AbstractSkinTemplate.FooterButtonImgIDX.Cancel);
        }


        /// <summary>
        /// In yes/no mode setting DialogResult ends the ShowDialog call with the tapped result, and
        /// clearing the flag lets later Setup calls apply again. Otherwise the box came from
        /// ShowModalMode and CloseAsync hides it, dropping the tapped result in favour of OK.
        /// </summary>
        private void btnClickCommon(DialogResult dr)
        {
            if (GetShowDialogFlag()) //modal mode
            {
                DialogResult = dr;
                SetShowDialogFlag(false);
            }
            else//not modal 
            {
                CloseAsync();
            }
        }
        /// <summary>
        /// Same mapping as the image-button handlers: left and middle give Yes, right gives Cancel.
        /// </summary>
        private void uiButtonLeft_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            btnClickCommon(DialogResult.Yes);
        }

        private void uiButtonMiddle_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            btnClickCommon(DialogResult.Yes);
        }

        private void uiButtonRight_Click(object sender, Renvaren.UIElements.UIMouseEventArgs e)
        {
            btnClickCommon(DialogResult.Cancel);
        }
        public string GetTitle()
        {
            return gtitle;
        }

        //don't let user show dialog directly, use this method instead
        public void ShowModalMode()
        {
            // The sequence runs on a pool thread so it can block on the handshake events while the
            // parent's thread does the UI work.
            DelegateVoidReturnVoidParam delegateVoidReturnVoidParam = () =>
            {
                if (GetShowDialogFlag())//bail out since showDialog is used
                {
                    manualresentEventOVerAll.Set();
                    return;
                }
                // The lock is taken before the box is shown, so a second ShowModalMode while the
                // box is open skips straight to signalling its caller.
                if (interlockerIsOpen.IsFree())
                {
                    interlockerIsOpen.ForceSetToLock();
                    manualresetEventModalMode.Reset();
                    DelegateVoidReturnVoidParam delegateVoidCloseAsyncReturn = delegate
                    {
                        Show();
                        this.Refresh();
                        manualresetEventModalMode.Set();
                    };
                    // The worker waits for Show and Refresh to finish before disabling the parent,
                    // so the parent is never disabled while the box is not yet on screen.
                    ViewUtility.ViewMethodAutoInvokeIfNeeded(mParentForm, delegateVoidCloseAsyncReturn);
                    manualresetEventModalMode.WaitOne();
                    DelegateVoidReturnVoidParam delegateVoidCloseAsyncReturn_p = delegate
                     {
                         mParentForm.Enabled = false;
                         manualresetEventModalMode.Set();
                     };
                    // Reset again because the first handshake left the event set.
                    manualresetEventModalMode.Reset();
                    ViewUtility.ViewMethodAutoInvokeIfNeeded(mParentForm, delegateVoidCloseAsyncReturn_p);
                    manualresetEventModalMode.WaitOne();
                }
                // Set on every path, including the early bail-out for a yes/no dialog, so the
                // caller is never left blocked.
                manualresentEventOVerAll.Set();
            };
            // Reset before the worker starts, so a signal left from an earlier call cannot end
            // this wait early.
            manualresentEventOVerAll.Reset();
            ThreadPoolHelper.StaticStart(delegateVoidReturnVoidParam);
            // A caller on the UI thread keeps handling messages while it waits (Mono does not run
            // the steps marshalled to a blocked UI thread).
            while (!manualresentEventOVerAll.WaitOne(INT_DELAY, false))
            {
                // A caller on a worker thread just waits in 50 ms slices; only a caller on the
                // parent's thread pumps messages.
                if (!mParentForm.InvokeRequired)
                {
                    Application.DoEvents();
                }
            }
        }

        //don't let user close dialog directly, use this method instead
        public void CloseAsync()
        {
            // CloseAsync returns at once and a pool thread does the closing. If the flag is clear
            // and the lock is free, the box is not open and nothing happens.
            DelegateVoidReturnVoidParam delegateVoidReturnVoidParam = () =>
            {
                bool statusShowdialogRes = GetShowDialogFlag();
                if (statusShowdialogRes || !interlockerIsOpen.IsFree())
                {
                    // Yes/no path: clearing the flag first lets the next Setup apply, and setting
                    // DialogResult to No on the parent's thread ends the ShowDialog call; the
                    // parent's Enabled state is left alone.
                    if (statusShowdialogRes)
                    {
                        SetShowDialogFlag(false);
                        interlockerIsOpen.ReleaseLock();
                        manualresetEventCloseAsync.Reset();
                        DelegateVoidReturnVoidParam delegateVoidCloseAsyncReturn = delegate
                        {
                            DialogResult = DialogResult.No;
                            manualresetEventCloseAsync.Set();
                        };
                        ViewUtility.ViewMethodAutoInvokeIfNeeded(mParentForm, delegateVoidCloseAsyncReturn);
                        manualresetEventCloseAsync.WaitOne();
                        return;
                    }
                    // Path for a box opened by ShowModalMode: re-enabling the parent reverses
                    // ShowModalMode's disable, and Hide keeps the form alive so ShowModalMode can
                    // show it again.
                    interlockerIsOpen.ReleaseLock();
                    manualresetEventCloseAsync.Reset();
                    DelegateVoidReturnVoidParam delegateVoidCloseAsyncReturn_p = delegate
                    {
                        mParentForm.Enabled = true;
                        DialogResult = DialogResult.OK;
                        Hide();
                        mParentForm.Focus();

                        manualresetEventCloseAsync.Set();
                    };
                    ViewUtility.ViewMethodAutoInvokeIfNeeded(mParentForm, delegateVoidCloseAsyncReturn_p);
                    manualresetEventCloseAsync.WaitOne();
                }
            };
            ThreadPoolHelper.StaticStart(delegateVoidReturnVoidParam);
        }

        /// <summary>
        /// Set by setupNoThread for yes/no layouts and cleared by btnClickCommon or CloseAsync;
        /// setting it from outside makes ShowModalMode and Setup skip their work.
        /// </summary>
        public void SetShowDialogFlag(bool f)
        {
            isShowDialogRes = f;
        }

        public bool GetShowDialogFlag()
        {
            return isShowDialogRes;
        }

        private static readonly object lockObj = new object();
        /// <summary>
        /// Blocks the calling thread until setupNoThread has run on the parent's thread, so text
        /// and buttons are in place before the box is shown.
        /// </summary>
        public void Setup(string title, string description, System.Drawing.Image icon, MessageBoxButtons messageboxButton, Boolean bShowButons)
        {
            manualResetEventSetup.Reset();
            DelegateVoidReturnVoidParam delegateVoidDefaultArgs = () =>
            {
                setupNoThread(title, description, icon, messageboxButton, bShowButons);
                manualResetEventSetup.Set();
            };

            ViewUtility.ViewMethodAutoInvokeIfNeeded(mParentForm, delegateVoidDefaultArgs);
            manualResetEventSetup.WaitOne();



        }

        private void setupNoThread(string title, string description, System.Drawing.Image icon, MessageBoxButtons messageboxButton, Boolean bShowButons)
        {
            // While a yes/no dialog is pending, a new Setup is ignored, so its text and buttons
            // stay until that dialog is answered or closed.
            if (GetShowDialogFlag())
            {
                return;
            }
            gtitle = title;
            mTheme.applyWinFormLabelHeaderTheme(uiLabelText, false);
            uiLabelText.Text = description;

            // Example: OK shows only the middle button; YesNo and every other MessageBoxButtons
            // value show left and right and set the flag; bShowButons false hides all three and
            // leaves the flag alone.
            if (bShowButons)
            {
                switch (messageboxButton)
                {
                    case MessageBoxButtons.OK:
                        setButtonsVisibility(false, true, false);//1 middle
                        break;
                    case MessageBoxButtons.YesNo:
                    default:
                        SetShowDialogFlag(true);
                        setButtonsVisibility(true, false, true);
                        break;
                }

            }
            else
            {
                setButtonsVisibility(false, false, false);
            }
        }

        private void setButtonsVisibility(Boolean btn1, Boolean btn2, Boolean btn3)
        {
            imageButton1.Visible = btn1;
            imageButton2.Visible = btn2;
            imageButton3.Visible = btn3;

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a 270 by 219 borderless form: the label at (18,14) sized 234 by 127, and three
        /// 91 by 60 buttons in a row at y 152, starting at x 4, 90 and 178.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiLabelText = new Label();
            this.imageButton1 = new ImageButton();
            this.imageButton2 = new ImageButton();
            this.imageButton3 = new ImageButton();
            this.SuspendLayout();
            // 
            // uiLabelText
            // 
            this.uiLabelText.BackColor = System.Drawing.Color.DimGray;
            this.uiLabelText.ForeColor = System.Drawing.Color.White;
            this.uiLabelText.Location = new System.Drawing.Point(18, 14);
            this.uiLabelText.Name = "uiLabelText";
            this.uiLabelText.Size = new System.Drawing.Size(234, 127);
            this.uiLabelText.Text = "label1";
            // 
            // imageButton1
            // 
            this.imageButton1.BackColor = System.Drawing.Color.Silver;
            this.imageButton1.Location = new System.Drawing.Point(4, 152);
            this.imageButton1.Name = "imageButton1";
            this.imageButton1.Size = new System.Drawing.Size(91, 60);
            this.imageButton1.TabIndex = 4;
            this.imageButton1.Text = "imageButton1";
            // 
            // imageButton2
            // 
            this.imageButton2.BackColor = System.Drawing.Color.Silver;
            this.imageButton2.Location = new System.Drawing.Point(90, 152);
            this.imageButton2.Name = "imageButton2";
            this.imageButton2.Size = new System.Drawing.Size(91, 60);
            this.imageButton2.TabIndex = 5;
            this.imageButton2.Text = "imageButton2";
            // 
            // imageButton3
            // 
            this.imageButton3.BackColor = System.Drawing.Color.Silver;
            this.imageButton3.Location = new System.Drawing.Point(178, 152);
            this.imageButton3.Name = "imageButton3";
            this.imageButton3.Size = new System.Drawing.Size(91, 60);
            this.imageButton3.TabIndex = 6;
            this.imageButton3.Text = "imageButton3";
            // 
            // WXMessageBoxV2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.DimGray;
            this.ClientSize = new System.Drawing.Size(270, 219);
            this.ControlBox = false;
            this.Controls.Add(this.imageButton3);
            this.Controls.Add(this.imageButton2);
            this.Controls.Add(this.imageButton1);
            this.Controls.Add(this.uiLabelText);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 150);
            this.Name = "WXMessageBoxV2";
            this.Text = "WXMessageBox";
            this.ResumeLayout(false);
        }
    }
}
