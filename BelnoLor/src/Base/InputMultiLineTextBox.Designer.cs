using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;

namespace BelnoLor.Base
{
	partial class InputMultiLineTextBox
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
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
            this.uiElementPanelControlUpper = new Renvaren.UIElements.Controls.UIElementPanelControl();
            this.uiLabelTitle = new Renvaren.UIElements.UILabel();
            this.uiTextBoxInput = new Renvaren.UIElements.UITextBox();
            this.uiTextBoxButton1 = new Renvaren.UIElements.UITextBoxButton();
            this.uiButtonCancel = new Renvaren.UIElements.UIButton();
            this.uiButtonOK = new Renvaren.UIElements.UIButton();
            this.uiElementPanelControlUpper.SuspendElementLayout();
            this.SuspendLayout();
            // 
            // uiElementPanelControlUpper
            // 
            this.uiElementPanelControlUpper.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.None;
            this.uiElementPanelControlUpper.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.uiElementPanelControlUpper.BorderThickness = 2;
            this.uiElementPanelControlUpper.BounceMode = Renvaren.UIElements.BounceMode.BothSides;
            this.uiElementPanelControlUpper.Children.Add(this.uiLabelTitle);
            this.uiElementPanelControlUpper.Children.Add(this.uiTextBoxInput);
            this.uiElementPanelControlUpper.Children.Add(this.uiButtonCancel);
            this.uiElementPanelControlUpper.Children.Add(this.uiButtonCancel);
            this.uiElementPanelControlUpper.Children.Add(this.uiButtonOK);
            this.uiElementPanelControlUpper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiElementPanelControlUpper.Name = "uiElementPanelControlUpper";
            this.uiElementPanelControlUpper.ScrollBarsVisibility = System.Windows.Forms.ScrollBars.None;
            this.uiElementPanelControlUpper.Size = new System.Drawing.Size(270, 420);
            this.uiElementPanelControlUpper.TabIndex = 3;
            // 
            // uiLabelTitle
            // 
            this.uiLabelTitle.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.uiLabelTitle.ForeColor = System.Drawing.Color.Cyan;
            this.uiLabelTitle.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 11, 7, 0, 0, 36, 20);
            this.uiLabelTitle.Name = "uiLabelTitle";
            this.uiLabelTitle.Text = "Title";
            // 
            // uiTextBoxInput
            // 
            this.uiTextBoxInput.AllowedScrollDirection = Renvaren.UIElements.ScrollDirection.Vertical;
            this.uiTextBoxInput.Buttons.Add(this.uiTextBoxButton1);
            this.uiTextBoxInput.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular);
            this.uiTextBoxInput.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 5, 30, 0, 0, 258, 133);
            this.uiTextBoxInput.Multiline = true;
            this.uiTextBoxInput.Name = "uiTextBoxInput";
            this.uiTextBoxInput.RoundedCornerRadius = 5;
            this.uiTextBoxInput.ScrollBarsVisibility = System.Windows.Forms.ScrollBars.Vertical;
            this.uiTextBoxInput.TabIndex = 2;
            this.uiTextBoxInput.Text = "uiTextBox1";
            // 
            // uiTextBoxButton1
            // 
            this.uiTextBoxButton1.Action = Renvaren.UIElements.TextBoxAction.Clear;
            this.uiTextBoxButton1.BackColor = System.Drawing.Color.Transparent;
            this.uiTextBoxButton1.BorderThickness = 0;
            this.uiTextBoxButton1.HorizontalAlignment = Renvaren.UIElements.HAlignment.Right;
            this.uiTextBoxButton1.Name = "uiTextBoxButton1";
            this.uiTextBoxButton1.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiTextBoxButton1.Size = new System.Drawing.Size(18, 18);
            this.uiTextBoxButton1.StateIcon = Renvaren.UIElements.StateIcon.Delete;
            this.uiTextBoxButton1.VisibleMode = Renvaren.UIElements.UITextBoxButtonVisibleMode.WhileEditing;
            // 
            // uiButtonCancel
            // 
            this.uiButtonCancel.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonCancel.ForeColor = System.Drawing.Color.White;
            this.uiButtonCancel.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 0, 171, 780, 0, 136, 60);
            this.uiButtonCancel.Name = "uiButtonCancel";
            this.uiButtonCancel.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonCancel.TabIndex = 3;
            this.uiButtonCancel.Click += new Renvaren.UIElements.UIMouseEventHandler(this.uiButtonCancel_Click);
            // 
            // uiButtonOK
            // 
            this.uiButtonOK.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonOK.ForeColor = System.Drawing.Color.White;
            this.uiButtonOK.Layout = new Renvaren.UIElements.ElementLayout(Renvaren.UIElements.HAlignment.Left, Renvaren.UIElements.VAlignment.Top, 136, 171, 0, 0, 136, 60);
            this.uiButtonOK.Name = "uiButtonOK";
            this.uiButtonOK.PressedBackground.BackColor = System.Drawing.Color.Transparent;
            this.uiButtonOK.TabIndex = 1;
            this.uiButtonOK.Click += new Renvaren.UIElements.UIMouseEventHandler(this.uiButtonOK_Click);
            // 
            // InputMultiLineTextBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(270, 420);
            this.ControlBox = false;
            this.Controls.Add(this.uiElementPanelControlUpper);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "InputMultiLineTextBox";
            this.Text = "InputMultiLineTextBox";
            this.uiElementPanelControlUpper.ResumeElementLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private UIElementPanelControl uiElementPanelControlUpper;
        private UIButton uiButtonCancel;
        private UIButton uiButtonOK;
        private UILabel uiLabelTitle;
        private UITextBox uiTextBoxInput;
        private UITextBoxButton uiTextBoxButton1;



    }
}
