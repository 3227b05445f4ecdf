/*
 * Shows an RTF help file in a read-only rich text box with selection turned off, inside a
 * borderless, maximized form. The caller passes the file path to LoadRtfFile after construction,
 * and Close ends the view.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.Controls.RichTextBox;

namespace BelnoLor.Common
{
	public class SigmaRtfHelp : Form
	{
		private System.ComponentModel.IContainer components;
		private Renvaren.Controls.RichTextBox.RichTextBox rTextBox;
		private Button btnClose;
		private Label label1;

		#region " Constructor "

		public SigmaRtfHelp()
			: base()
		{
			InitializeComponent();
			btnClose.Focus();
		}

		#endregion

		#region "Public Methords"

		public void LoadRtfFile(string file)
		{
			// The path is passed on unchanged, without the separator conversion that the browser
			// form applies.
			rTextBox.LoadFile(file);

		}



		#endregion



		private void btnClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}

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
			this.rTextBox = new Renvaren.Controls.RichTextBox.RichTextBox();
			this.btnClose = new Button();
			this.label1 = new Label();
			this.SuspendLayout();
			// 
			// rTextBox
			// 
			this.rTextBox.AutoWordSelection = false;
			this.rTextBox.BackColor = Color.White;
			this.rTextBox.DisableSelection = true;
			this.rTextBox.Location = new Point(18, 44);
			this.rTextBox.Name = "rTextBox";
			this.rTextBox.ReadOnly = true;
			this.rTextBox.ScrollBars = ScrollBars.Vertical;
			this.rTextBox.Size = new Size(236, 369);
			this.rTextBox.TabIndex = 0;
			// 
			// btnClose
			// 
			this.btnClose.BackColor = Color.LightSkyBlue;
			this.btnClose.Location = new Point(55, 419);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new Size(163, 49);
			this.btnClose.TabIndex = 1;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new EventHandler(this.btnClose_Click);
			// 
			// label1
			// 
			this.label1.Font = new Font("Arial", 16F, FontStyle.Italic);
			this.label1.ForeColor = Color.FromArgb(0, 192, 192);
			this.label1.Location = new Point(33, 10);
			this.label1.Name = "label1";
			this.label1.Size = new Size(207, 31);
			this.label1.Text = "Help Center";
			this.label1.TextAlign = ContentAlignment.TopCenter;
			// 
			// SigmaRtfHelp
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = Color.FromArgb(0, 0, 64);
			this.ClientSize = new Size(640, 480);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.rTextBox);
			this.FormBorderStyle = FormBorderStyle.None;
			this.Name = "SigmaRtfHelp";
			this.Text = "SigmaRtfHelp";
			this.WindowState = FormWindowState.Maximized;
			this.ResumeLayout(false);
		}

	}
}
