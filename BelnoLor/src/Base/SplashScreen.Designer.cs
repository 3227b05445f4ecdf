using System;
using System.Drawing;
using System.Windows.Forms;

namespace BelnoLor.Base
{
    partial class SplashScreen
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        
        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControl;
        private Renvaren.UIElements.UIImage uiImage1;
        private Renvaren.UIElements.UILabel uiLabelForDeveloperOnly;


        public SplashScreen()
        {
            Sigma.Model.Data.UnitInformation unitData = new Sigma.Model.Data.UnitInformation();
            string[] stringData = unitData.GetStringData("\\ResidentFlash3\\DeviceInfo\\DeviceConfig.dat");
            string model = stringData[2];
            string fileName = null;
            fileName = BelnoLor.Skins.AbstractSkinTemplate.Common_WireXpertSplashScreen(Convert.ToInt16(model));
            // Read through the file API, which follows the device's paths on every platform; GDI+ opens the
            // file name itself, and off Windows CE a backslashed path does not reach it.
            Bitmap IMG_SPLASH_SCREEN = new Bitmap(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(fileName)));

            InitializeComponent();

            uiImage1.Image = IMG_SPLASH_SCREEN;

            this.TopMost = true;
            this.WindowState = FormWindowState.Maximized;

            if (!Sigma.Model.GlobalConstants.BOOL_DEVELOPER_VERSION)
            {
                this.uiLabelForDeveloperOnly.Visible = false;
            }
            else
            {
                this.uiLabelForDeveloperOnly.Text = Sigma.Model.Utilities.NetworkHelper.GetAllIpAddressString();
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            e.Graphics.Clear(Color.Black);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(Color.Black);

        }
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.uiElementPanelControl = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiImage1 = new Renvaren.UIElements.UIImage();
            this.uiLabelForDeveloperOnly = new Renvaren.UIElements.UILabel();
            this.uiElementPanelControl.SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiElementPanelControl
            // 
            this.uiElementPanelControl.BackColor = System.Drawing.Color.Black;
            this.uiElementPanelControl.Children.Add(this.uiImage1);
            this.uiElementPanelControl.Children.Add(this.uiLabelForDeveloperOnly);
            this.uiElementPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiElementPanelControl.Name = "uiElementPanelControl";
            this.uiElementPanelControl.Size = new System.Drawing.Size(272, 480);
            // 
            // uiImage1
            // 
            this.uiImage1.ImageSizeMode = Renvaren.UIElements.ImageSizeMode.Fit;
            this.uiImage1.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 0, 0, 0, 272, 480);
            this.uiImage1.Name = "uiImage1";
            this.uiImage1.TabIndex = 2;
            // 
            // uiLabelForDeveloperOnly
            // 
            this.uiLabelForDeveloperOnly.AutoSize = false;
            this.uiLabelForDeveloperOnly.ForeColor = System.Drawing.Color.White;
            this.uiLabelForDeveloperOnly.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 5, 406, 0, 0, 134, 67);
            this.uiLabelForDeveloperOnly.Name = "uiLabelForDeveloperOnly";
            this.uiLabelForDeveloperOnly.TabIndex = 3;
            this.uiLabelForDeveloperOnly.Text = "Development  Version\r\nFor Internal Use Only";
            // 
            // SplashScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(272, 480);
            this.ControlBox = false;
            this.Controls.Add(this.uiElementPanelControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SplashScreen";
            this.Text = "SplashScreen";
            this.TopMost = true;
            this.uiElementPanelControl.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
