/*
 * A list row panel that holds a checkbox and a label inside a black border. The constructor only
 * runs InitializeComponent, and this class neither reads the checkbox nor changes the label, so
 * the label keeps its designer text.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Renvaren.UIElements;

namespace BelnoLor.Common
{
    /// <summary>
    /// List row with a delete checkbox and a description label; sizes and positions come only from
    /// the designer.
    /// </summary>
    public class UIUserPanelUnselected : UIUserPanel
    {       
        public UIUserPanelUnselected()
        {
            InitializeComponent();        
        }       

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            // components stays null in this class, so only the base disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.chkBoxForDelete = new Renvaren.UIElements.UICheckBox();
            this.uiLabelDesc = new Renvaren.UIElements.UILabel();
            this.SuspendLayout();
            // 
            // chkBoxForDelete
            // 
            this.chkBoxForDelete.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 5, 9, 0, 0, 29, 29);
            this.chkBoxForDelete.Name = "chkBoxForDelete";
            // 
            // uiLabelDesc
            // 
            this.uiLabelDesc.AutoSize = false;
            this.uiLabelDesc.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.uiLabelDesc.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 40, 14, 0, 0, 132, 30);
            this.uiLabelDesc.Name = "uiLabelDesc";
            this.uiLabelDesc.Text = "uiLabel1";
            // 
            // UIUserPanelUnselected
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BorderColor = System.Drawing.Color.Black;
            this.Children.Add(this.chkBoxForDelete);
            this.Children.Add(this.uiLabelDesc);
            this.Size = new System.Drawing.Size(242, 47);
            this.ResumeLayout();

        }
        private System.ComponentModel.IContainer components;
        private UICheckBox chkBoxForDelete;
        private UILabel uiLabelDesc;

        #endregion
    }
}
