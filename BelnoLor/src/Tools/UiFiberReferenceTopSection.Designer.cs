namespace BelnoLor.Tools
{
    partial class UIFiberReferenceTopSection
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.uiImageFiberConfiguration = new Renvaren.UIElements.UIImage();
            this.SuspendLayout();
            // 
            // uiImageFiberConfiguration
            // 
            this.uiImageFiberConfiguration.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 0, 0, 0, 255, 170);
            this.uiImageFiberConfiguration.Name = "uiImageFiberConfiguration";
            // 
            // UIFiberReferenceTopSection
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Children.Add(this.uiImageFiberConfiguration);
            this.Size = new System.Drawing.Size(255, 170);
            this.ResumeLayout();
        }

        private Renvaren.UIElements.UIImage uiImageFiberConfiguration;
    }
}
