/*
 * Shows a borderless, topmost form at (0, 150) holding a themed list of strings and reports which
 * one the user picks. Callers fill the list with SetItems, show the form, then read GetIndex.
 * Selecting an item stores its index and sets DialogResult to OK, which ends a modal ShowDialog.
 */
using System.Windows.Forms;
using Renvaren.UIElements;
using BelnoLor.Skins;

namespace BelnoLor.Base
{
    public class SigmaChoiceBox : Form, IChoiceBox
    {
        // fields
        private Control mParentForm = null;

        private AbstractSkinTemplate mTheme;

        /// <summary>
        /// Stays -1 until an item is selected, so GetIndex returns -1 if no choice was made.
        /// </summary>
        private int mIdx = -1;

        // methods
        public SigmaChoiceBox(Control parentForm, AbstractSkinTemplate theme)
            : base()
        {
            InitializeComponent();

            //set the Location and Size stuff when managed
            // Mono places a form at its own default spot unless the start position is manual.
            this.StartPosition = FormStartPosition.Manual;
            this.Location = new System.Drawing.Point(0, 150);
            this.TopMost = true;

            mParentForm = parentForm;
            mTheme = theme;
            // The theme is applied after InitializeComponent because it styles the list view
            // created there.
            initTheme();
            initEvent();

        }

        private void initEvent()
        {
            this.uilistviewItems.SelectedIndexChanged += new SelectedIndexChangedEventHandler(uilistviewItems_SelectedIndexChanged);
        }

        public void SetItems(string[] items)
        {
            // Replaces the designer's placeholder items A, B and C.
            this.uilistviewItems.StringData = items;
        }

        public int GetIndex()
        {
            return mIdx;
        }

        // events
        private void uilistviewItems_SelectedIndexChanged(object sender, Renvaren.UIElements.SelectedIndexChangedEventArgs e)
        {
            this.mIdx = this.uilistviewItems.SelectedIndex;
            this.DialogResult = DialogResult.OK;
        }

        // private method
        private void initTheme()
        {
            mTheme.applyUIListViewThemeBig(this.uilistviewItems);
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Renvaren.UIElements.Controls.UIElementPanelControl uiElementPanelControlChoiceBox;
        private Renvaren.UIElements.UIListView uilistviewItems;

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
            this.uiElementPanelControlChoiceBox = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uilistviewItems = new Renvaren.UIElements.UIListView();
            this.uiElementPanelControlChoiceBox.SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiElementPanelControlChoiceBox
            // 
            this.uiElementPanelControlChoiceBox.BackColor = System.Drawing.Color.White;
            this.uiElementPanelControlChoiceBox.Children.Add(this.uilistviewItems);
            this.uiElementPanelControlChoiceBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiElementPanelControlChoiceBox.Name = "uiElementPanelControlChoiceBox";
            this.uiElementPanelControlChoiceBox.Size = new System.Drawing.Size(270, 206);
            // 
            // uilistviewItems
            // 
            this.uilistviewItems.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.Vertical;
            this.uilistviewItems.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.uilistviewItems.BounceMode = Renvaren.UIElements.BounceMode.None;
            this.uilistviewItems.ItemLineColor = System.Drawing.Color.Gainsboro;
            this.uilistviewItems.ItemLineThickness = 1;
            this.uilistviewItems.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 13, 21, 0, 0, 242, 189);
            this.uilistviewItems.Name = "uilistviewItems";
            this.uilistviewItems.ScrollBarsVisibility = System.Windows.Forms.ScrollBars.Vertical;
            this.uilistviewItems.StringData = new string[] { "A", "B", "C" };
            // 
            // SigmaChoiceBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(270, 206);
            this.ControlBox = false;
            this.Controls.Add(this.uiElementPanelControlChoiceBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 150);
            this.Name = "SigmaChoiceBox";
            this.Text = "WXMessageBox";
            this.uiElementPanelControlChoiceBox.ResumeElementLayout(false);
            this.ResumeLayout(false);
        }
    }
}
