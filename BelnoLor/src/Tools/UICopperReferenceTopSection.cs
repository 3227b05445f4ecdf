/*
 * Shows an image in a 255 by 170 panel filled by one image element of the same size. SetImage
 * replaces the displayed image, and SectionView returns the panel itself.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;

namespace BelnoLor.Tools {
    public class UICopperReferenceTopSection : UIUserPanel, IReferenceSection {
        private IContainer components;
        private UIImage uiImageCopper;

        public UICopperReferenceTopSection() {
            // This must run before SetImage is called, since it creates the image element that
            // SetImage writes to.
            InitializeComponent();
        }

        public void SetImage(Image i) {
            this.uiImageCopper.Image = i;
        }

        public UIUserPanel SectionView { get { return this; } }

        protected override void Dispose(bool disposing) {
            if(disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UICopperReferenceTopSection));
            this.uiImageCopper = new UIImage();
            ((UIElement)this).SuspendLayout();
            // 
            // uiImageCopper
            // 
            this.uiImageCopper.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 0, 0, 0, 0, 255, 170);
            this.uiImageCopper.Name = "uiImageCopper";
            // 
            // UICopperReferenceTopSection
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Children.Add(this.uiImageCopper);
            this.Size = new Size(255, 170);
            ((UIElement)this).ResumeLayout();
        }
    }
}
