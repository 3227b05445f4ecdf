/*
 * Runs a fixed-size calibration screen on a 272×480 panel. The constructor builds the controls and
 * attaches the three button handlers. It then sets the starting display state and creates the
 * presenter last, passing in this view. Button presses call the presenter's PerformNextCalibration
 * or ExitCalibration. The presenter answers by setting the interface properties, and each setter
 * hands its change to ViewMethodAutoInvokeIfNeeded rather than touching the control directly. The
 * remark label, progress bar and button visibility are the only state these properties share.
 */
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;

using VELTELIX.Calibration.Presenter;
using VELTELIX.Calibration.Model;
using VELTELIX.Calibration;



namespace VELTELIX.Calibration.View
{
    /// <summary>
    /// Calibration screen that only shows state; every button forwards to the presenter, which
    /// drives the steps by setting the properties below.
    /// </summary>
    public class UICalibrationProcessView : UIUserPanel, ICalibrationProcessView
    {

        /// <summary>
        /// Assigned as the constructor's final step and never replaced, so every button handler
        /// talks to this one presenter instance.
        /// </summary>
        private CalibrationPresenter _presenter;
        /// <summary>
        /// Backing value for PassFailMessageColor; it is written only inside that setter's invoked
        /// delegate, never directly.
        /// </summary>
        private bool _passFailMessageColor;

        private UIGridPanel uiGridPanelBody;
        private UIProgressBar uiProgressBar;
        private UILabel uiLabelProcessRemark;

        private UIButton uiButtonNext;
        private UIButton uiButtonExit;
        private UIButton uiButtonSave;

        /// <summary>
        /// Stays null unless designer-added components exist, which is why Dispose checks it before
        /// disposing.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        
        /// <summary>
        /// InitializeComponent must run before initControlsEvent, because the handlers are attached
        /// to button fields that are still null until the designer code creates them.
        /// </summary>
        public UICalibrationProcessView(){
            InitializeComponent();
            initControlsEvent();

            // Starting state: the Next button is shown, Save is hidden, the progress bar is hidden
            // with no text, and remark text is white.
            this.ShowCalibrationControl = true;
            this.ShowSaveControl        = false;
            this.ShowProgress           = false;
            this.ProgressMessage        = string.Empty;
            this.PassFailMessageColor   = true;

            // The presenter is built last, after every display property has its starting value, so
            // anything it writes to the view during construction is not overwritten by those
            // defaults.
            this._presenter             = new CalibrationPresenter(new SixCalPlugCalibration(), this, new DalrovoEventHandlerV1());
        }

        /// <summary>
        /// Each handler is attached once here; attaching again would make a single press call the
        /// presenter twice.
        /// </summary>
        private void initControlsEvent()
        {
            this.uiButtonNext.Click += new UIMouseEventHandler(this.uiButtonNext_Click);
            this.uiButtonExit.Click += new UIMouseEventHandler(this.uiButtonExit_Click);
            this.uiButtonSave.Click += new UIMouseEventHandler(this.uiButtonSave_Click);
        }

        /// <summary>
        /// Save calls the same presenter method as Next; whether a press saves or advances is
        /// decided by the presenter's current state, not by which button was pressed.
        /// </summary>
        private void uiButtonSave_Click(object sender, UIMouseEventArgs e)
        {
            this._presenter.PerformNextCalibration();
        }

        private void uiButtonExit_Click(object sender, UIMouseEventArgs e)
        {
            // This view does no closing of its own; what Exit does is left entirely to the
            // presenter.
            this._presenter.ExitCalibration();
        }

        private void uiButtonNext_Click(object sender, UIMouseEventArgs e)
        {
            this._presenter.PerformNextCalibration();
        }   

        #region ICalibrationProcessView - Interface properties

        /// <summary>
        /// CurrentStep and ErrorMessage share one label, so the last one set is what both getters
        /// return.
        /// </summary>
        public string CurrentStep
        {
            get
            {
                return this.uiLabelProcessRemark.Text;
            }
            set
            {
                // Setters go through ViewMethodAutoInvokeIfNeeded so the presenter can update the
                // view from a non-UI thread.
                this.ViewMethodAutoInvokeIfNeeded(() => this.uiLabelProcessRemark.Text = value);
            }
        }
        /// <summary>
        /// Writes the same label as CurrentStep, so setting an error replaces the step prompt
        /// instead of adding to it.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return this.uiLabelProcessRemark.Text;
            }
            set
            {
                this.ViewMethodAutoInvokeIfNeeded(() => this.uiLabelProcessRemark.Text = value);
            }
        }
        /// <summary>
        /// The message is written to TextFormat, so it is shown through the bar's text format
        /// rather than as a plain caption.
        /// </summary>
        public string ProgressMessage
        {
            get
            {
                return this.uiProgressBar.TextFormat;
            }
            set
            {
                this.ViewMethodAutoInvokeIfNeeded(() => this.uiProgressBar.TextFormat = value);
            }
        }
        public bool ShowProgress
        {
            // Reports the bar's visibility only; whether the marquee is running is not tracked
            // separately.
            get
            {
                return uiProgressBar.Visible;
            }
            set
            {
                // The marquee is started or stopped in the same UI-thread call that changes
                // visibility, so the animation never runs while the bar is hidden.
                this.ViewMethodAutoInvokeIfNeeded(() =>
                {
                    if(value){
                        this.uiProgressBar.StartMarquee();
                    }
                    else{
                        this.uiProgressBar.StopMarquee();
                    }
                    // Visibility is changed after the marquee call, so on show the animation is
                    // already running when the bar appears.
                    this.uiProgressBar.Visible = value; 
                });
            }
        }


        /// <summary>
        /// Independent of ShowCalibrationControl, so Save and Next can be visible at the same time
        /// or both hidden.
        /// </summary>
        public bool ShowSaveControl
        {
            get
            {
                return this.uiButtonSave.Visible;
            }
            set
            {
                this.ViewMethodAutoInvokeIfNeeded(() => this.uiButtonSave.Visible = value);
            }
        }
        /// <summary>
        /// Controls only the Next button; there is no matching property for Exit, so its visibility
        /// stays as the designer set it.
        /// </summary>
        public bool ShowCalibrationControl
        {
            get
            {
                return this.uiButtonNext.Visible;
            }
            set
            {
                this.ViewMethodAutoInvokeIfNeeded(() => this.uiButtonNext.Visible = value);
            }
        }
        /// <summary>
        /// True shows the remark label in white, false in tomato; the flag is stored inside the
        /// invoked delegate, so the getter may return the old value until the UI thread has run it.
        /// </summary>
        public bool PassFailMessageColor
        {
            // Returns the stored flag rather than reading the label's ForeColor, so it reflects
            // the last setter delegate that has run.
            get
            {
                return this._passFailMessageColor;
            }
            set
            {
                this.ViewMethodAutoInvokeIfNeeded(() =>
                {
                    this._passFailMessageColor = value;
                    // Example: setting false stores false and turns the remark Tomato, and a later
                    // true brings it back to White.
                    if (this._passFailMessageColor)
                    {
                        this.uiLabelProcessRemark.ForeColor = Color.White;
                    }
                    else
                    {
                        this.uiLabelProcessRemark.ForeColor = Color.Tomato;
                    }
                });
               
            }
        }        


        #endregion //ICalibrationProcessView - Interface properties

        #region Designer code

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the Resco child elements go through
            // the base class.
            if (disposing && (components != null))
            {
                // Components are disposed only when disposing is true, meaning the call came from
                // Dispose() and not from a finalizer.
                components.Dispose();
            }
            // The base panel is disposed in every case, whether or not the container existed.
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.uiGridPanelBody = new Renvaren.UIElements.UIGridPanel();
            this.uiProgressBar = new Renvaren.UIElements.UIProgressBar();
            this.uiLabelProcessRemark = new Renvaren.UIElements.UILabel();
            this.uiButtonNext = new Renvaren.UIElements.UIButton();
            this.uiButtonExit = new Renvaren.UIElements.UIButton();
            this.uiButtonSave = new Renvaren.UIElements.UIButton();
            this.SuspendLayout();
            // 
            // uiGridPanelBody
            // 
            this.uiGridPanelBody.Children.Add((Renvaren.UIElements.UIElement)this.uiProgressBar, 0, 2, 3, 1);
            this.uiGridPanelBody.Children.Add((Renvaren.UIElements.UIElement)this.uiLabelProcessRemark, 0, 1, 3, 1);
            this.uiGridPanelBody.Children.Add((Renvaren.UIElements.UIElement)this.uiButtonNext, 2, 3);
            this.uiGridPanelBody.Children.Add((Renvaren.UIElements.UIElement)this.uiButtonExit, 0, 3);
            this.uiGridPanelBody.Children.Add((Renvaren.UIElements.UIElement)this.uiButtonSave, 1, 3);
            this.uiGridPanelBody.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelBody.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelBody.Columns.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelBody.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 272, 480);
            this.uiGridPanelBody.Name = "uiGridPanelBody";
            this.uiGridPanelBody.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelBody.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelBody.Rows.Add(new Renvaren.UIElements.GridLinePosition(100D, Renvaren.UIElements.GridLineValueType.Percentage, true));
            this.uiGridPanelBody.Rows.Add(new Renvaren.UIElements.GridLinePosition(80D, Renvaren.UIElements.GridLineValueType.Absolute, true));

            // 
            // uiProgressBar
            // 
            this.uiProgressBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(207)))), ((int)(((byte)(207)))), ((int)(((byte)(207)))));
            this.uiProgressBar.BackgroundGradient = new Renvaren.Drawing.GradientColor(System.Drawing.SystemColors.Control, Renvaren.Drawing.FillDirection.Vertical);
            this.uiProgressBar.BarStyle = Renvaren.UIElements.ProgressBarBarStyle.MarqueeContinuous;
            this.uiProgressBar.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 20, 50, 20, 50, 230, 33);
            this.uiProgressBar.Name = "uiProgressBar";
            this.uiProgressBar.ProgressFill.Gradient = new Renvaren.Drawing.GradientColor(System.Drawing.Color.Lime, Renvaren.Drawing.FillDirection.Vertical);
            this.uiProgressBar.TextFormat = "";

            // 
            // uiLabelProcessRemark
            // 
            this.uiLabelProcessRemark.AutoSize = false;
            this.uiLabelProcessRemark.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.uiLabelProcessRemark.ForeColor = System.Drawing.Color.White;
            this.uiLabelProcessRemark.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 270, 133);
            this.uiLabelProcessRemark.Name = "uiLabelProcessRemark";
            this.uiLabelProcessRemark.TabIndex = 1;
            this.uiLabelProcessRemark.Text = "Please insert Calibration Plug 1";
            this.uiLabelProcessRemark.TextAlignment = Renvaren.Drawing.Alignment.TopCenter;

            // 
            // uiButtonNext
            // 
            this.uiButtonNext.BackgroundGradient = new Renvaren.Drawing.GradientColor(System.Drawing.SystemColors.Desktop, Renvaren.Drawing.FillDirection.Vertical);
            this.uiButtonNext.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.uiButtonNext.ForeColor = System.Drawing.Color.White;
            this.uiButtonNext.IsFocusable = false;
            this.uiButtonNext.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 80);
            this.uiButtonNext.Name = "uiButtonNext";
            this.uiButtonNext.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonNext.PressedBackground.BorderColor = System.Drawing.Color.White;
            this.uiButtonNext.PressedBackground.BorderThickness = 1;
            this.uiButtonNext.RoundedCornerRadius = 15;
            this.uiButtonNext.TabIndex = 2;
            this.uiButtonNext.Text = "NEXT";
            // 
            // uiButtonExit
            // 
            this.uiButtonExit.BackgroundGradient = new Renvaren.Drawing.GradientColor(System.Drawing.SystemColors.Desktop, Renvaren.Drawing.FillDirection.Vertical);
            this.uiButtonExit.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.uiButtonExit.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.uiButtonExit.ForeColor = System.Drawing.Color.White;
            this.uiButtonExit.IsFocusable = false;
            this.uiButtonExit.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 80);
            this.uiButtonExit.Name = "uiButtonExit";
            this.uiButtonExit.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonExit.PressedBackground.BorderColor = System.Drawing.Color.White;
            this.uiButtonExit.PressedBackground.BorderThickness = 1;
            this.uiButtonExit.RoundedCornerRadius = 15;
            this.uiButtonExit.TabIndex = 3;
            this.uiButtonExit.Text = "Exit";
            // 
            // uiButtonSave
            // 
            this.uiButtonSave.BackgroundGradient = new Renvaren.Drawing.GradientColor(System.Drawing.SystemColors.Desktop, Renvaren.Drawing.FillDirection.Vertical);
            this.uiButtonSave.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.uiButtonSave.ForeColor = System.Drawing.Color.White;
            this.uiButtonSave.IsFocusable = false;
            this.uiButtonSave.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Stretch, Renvaren.UIElements.VAlignment.Stretch, 0, 0, 0, 0, 90, 80);
            this.uiButtonSave.Name = "uiButtonSave";
            this.uiButtonSave.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonSave.PressedBackground.BorderColor = System.Drawing.Color.White;
            this.uiButtonSave.PressedBackground.BorderThickness = 1;
            this.uiButtonSave.RoundedCornerRadius = 15;
            this.uiButtonSave.Text = "Save";

            // 
            // UICalibrationProcessView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Black;
            this.BackgroundGradient = new Renvaren.Drawing.GradientColor(System.Drawing.Color.Black, System.Drawing.Color.Black, System.Drawing.Color.Black, System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64))))), 50, 50, Renvaren.Drawing.FillDirection.Vertical);
            this.Children.Add((Renvaren.UIElements.UIElement)this.uiGridPanelBody);
            this.Size = new System.Drawing.Size(272, 480);
            this.ResumeLayout();

        }

        #endregion

        #endregion

        
    }
}
