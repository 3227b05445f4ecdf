namespace BelnoLor.Autotest
{
    partial class UiImagePanelFiber
    {
        private System.ComponentModel.IContainer components = null;
        private Renvaren.UIElements.UILabel uilblLength;
        private Renvaren.UIElements.UIImage uiImgFiberConf;
        private Renvaren.UIElements.UILabel uilblConnection;
        private Renvaren.UIElements.UILabel uilblSplices;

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
            this.uilblLength = new Renvaren.UIElements.UILabel();
            this.uiImgFiberConf = new Renvaren.UIElements.UIImage();
            this.uilblConnection = new Renvaren.UIElements.UILabel();
            this.uilblSplices = new Renvaren.UIElements.UILabel();
            this.SuspendLayout();
            // 
            // uilblLength
            // 
            this.uilblLength.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 77, 71, 0, 0, 44, 15);
            this.uilblLength.Name = "uilblLength";
            this.uilblLength.TabIndex = 2;
            this.uilblLength.Text = "uiLabel1";
            // 
            // uiImgFiberConf
            // 
            this.uiImgFiberConf.BorderThickness = 1;
            this.uiImgFiberConf.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 6, 0, 0, 0, 258, 168);
            this.uiImgFiberConf.Name = "uiImgFiberConf";
            this.uiImgFiberConf.TabIndex = 1;
            // 
            // uilblConnection
            // 
            this.uilblConnection.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 71, 117, 0, 0, 44, 15);
            this.uilblConnection.Name = "uilblConnection";
            this.uilblConnection.TabIndex = 4;
            this.uilblConnection.Text = "uiLabel4";
            // 
            // uilblSplices
            // 
            this.uilblSplices.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 71, 144, 0, 0, 44, 15);
            this.uilblSplices.Name = "uilblSplices";
            this.uilblSplices.TabIndex = 4;
            this.uilblSplices.Text = "uiLabel5";
            // 
            // UiImagePanelFiber
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Children.Add(this.uiImgFiberConf);
            this.Children.Add(this.uilblLength);
            this.Children.Add(this.uilblConnection);
            this.Children.Add(this.uilblSplices);
            this.Size = new System.Drawing.Size(272, 177);
            this.ResumeLayout();
        }
    }
}
