/*
 * Shows a help page inside a borderless, maximized form that holds an embedded web browser. The
 * caller builds the form and then passes a file path to LoadHtmlFile. The Close button is the only
 * way out, because the control box and border are turned off.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace BelnoLor.Common
{
	public class SigmaBrowserHelp : Form
	{
		private System.ComponentModel.IContainer components;
		private Button btnClose;
		private Label label1;
		private WebBrowser webbrowserHelp;
		private Panel panel1;
		
		#region " Constructor "

		public SigmaBrowserHelp()
			: base()
		{
			InitializeComponent();
			// Focus goes to Close so that the button can be pressed straight away.
			btnClose.Focus();
		}

		#endregion

		#region "Public Methords"

		public void LoadHtmlFile(string file)
		{
			// The Uri constructor needs an absolute path or URI, so a relative file name throws
			// before navigation starts.
			// The device path uses backslashes; on Mono the Uri takes the path with the platform's separator.
			webbrowserHelp.Navigate(new Uri(file.Replace('\\', System.IO.Path.DirectorySeparatorChar)));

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

		/// <summary>
		/// The browser sits inside panel1 and nearly fills it. Layout stays suspended until every
		/// control has been added.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnClose = new Button();
			this.label1 = new Label();
			this.webbrowserHelp = new WebBrowser();
			this.panel1 = new Panel();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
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
			// webbrowserHelp
			// 
			this.webbrowserHelp.Location = new Point(2, 0);
			this.webbrowserHelp.Name = "webbrowserHelp";
			this.webbrowserHelp.Size = new Size(244, 372);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.webbrowserHelp);
			this.panel1.Location = new Point(12, 41);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(246, 372);
			// 
			// SigmaBrowserHelp
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = Color.Black;
			this.ClientSize = new Size(272, 480);
			this.ControlBox = false;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SigmaBrowserHelp";
			this.Text = "SigmaRtfHelp";
			this.WindowState = FormWindowState.Maximized;
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

	}
}
