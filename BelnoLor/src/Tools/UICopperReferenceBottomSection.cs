/*
 * Shows remark text in a 255 by 170 panel that holds one label of the same size, aligned top-right
 * with a left padding of 10. SectionView returns the panel itself as the section view.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sigma.Model.Data;
using BelnoLor.Skins;
using Renvaren.UIElements;

namespace BelnoLor.Tools {
    public class UICopperReferenceBottomSection : UIUserPanel, IReferenceSection {
        private IContainer components;
        private UILabel uiLabelRemarks;

        public UICopperReferenceBottomSection(AbstractSkinTemplate theme_manager) {
            InitializeComponent();

            // This runs after InitializeComponent because the label exists only once that call has
            // created it.
            theme_manager.applyUILabelRegularTheme(uiLabelRemarks);
        }

        public void SetRemarks(string text) {
            uiLabelRemarks.Text = text;
        }

        public UIUserPanel SectionView { get { return this; } }

        protected override void Dispose(bool disposing) {
            if(disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.uiLabelRemarks = new UILabel();
            ((UIElement)this).SuspendLayout();
            // 
            // uiLabelRemarks
            // 
            this.uiLabelRemarks.AutoSize = false;
            this.uiLabelRemarks.Layout = new ElementLayout(HAlignment.Left, VAlignment.Top, 0, 0, 0, 0, 255, 170);
            this.uiLabelRemarks.Name = "uiLabelRemarks";
            this.uiLabelRemarks.TextAlignment = Renvaren.Drawing.Alignment.TopRight;
            this.uiLabelRemarks.TextPadding = new Thickness(10, 0, 0, 0);
            // 
            // UICopperReferenceBottomSection
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Children.Add(this.uiLabelRemarks);
            this.Size = new Size(255, 170);
            ((UIElement)this).ResumeLayout();
        }
    }
}
