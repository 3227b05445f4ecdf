/*
 * A radio button built on the check box: it keeps the base class's state, events and layout, but
 * paints a circle with a filled dot in place of the square box and check mark. Checking a button
 * with a non-empty Group unchecks the other buttons of that Group under the same parent, and a
 * click can only check a button, never uncheck it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.Controls.CommonControls
{
	public class TouchRadioButton : TouchCheckBox
	{
		/// <summary>
		/// An empty string means no group, so checking this button leaves others alone.
		/// </summary>
		private string m_Group = "";
		/// <summary>
		/// Rebuilt from CheckBoxSize, padding and location on each paint by RefreshVariables.
		/// </summary>
		private Rectangle m_Circle;
		private Color m_IndeterminateColor = Color.Gray;

		public TouchRadioButton()
		{
			m_Circle = new Rectangle(2, 2, 14, 14);
		}

		public string Group
		{
			get 
			{
				return m_Group;
			}
			set
			{
				m_Group = value;
				this.Invalidate();
			}
		}

		public override bool Checked
		{
			get
			{
				return base.Checked;
			}
			set
			{
				// Only checking clears the group; setting false affects this button alone.
				if (!m_Group.Equals(""))
					if (value)
						this.GroupCheck();
				if (base.Checked != value)
				{
					base.Checked = value;
				}
				this.Invalidate();
			}
		}

		private void GroupCheck()
		{
			// Grouping reaches only siblings in the same parent; buttons in other containers are
			// never touched.
			if (this.Parent == null)
				return;
			// Matches by reference, so every other button in the group is unchecked,
			// whatever its Name.
			foreach (Control cont in this.Parent.Controls)
				if(cont is TouchRadioButton)
					if(!object.ReferenceEquals(cont, this) && this.m_Group == ((TouchRadioButton)cont).Group)
						((TouchRadioButton)cont).Checked = false;
		}

		protected override void OnPaintBox(PaintEventArgs e)
		{
			this.RefreshVariables();

			// At 96 DPI the dot is inset 3 pixels on each side: a 15x15 circle gets a 9x9 dot.
			float metric = e.Graphics.DpiX / 96;
			int interval = (int)(3 * metric);
			int metInt = (int)(6 * metric);

			if (this.CheckBoxBorder)
				using (Pen p = new Pen(BoxColor, metric))
					e.Graphics.DrawEllipse(p, m_Circle.X, this.Height / 2 - m_Circle.Height / 2, m_Circle.Width, m_Circle.Height);

			if (this.Checked && this.CheckedImage == null)
				using (SolidBrush br = new SolidBrush(BoxColor))
					e.Graphics.FillEllipse(br, m_Circle.X + interval, this.Height / 2 - m_Circle.Height / 2 + interval, m_Circle.Width - metInt, m_Circle.Height - metInt);

			// Indeterminate shows a gray dot, because the base mark-drawing overrides below draw
			// nothing.
			if (this.CheckState == CheckState.Indeterminate && this.IndeterminateImage == null)
				using (SolidBrush br = new SolidBrush(m_IndeterminateColor))
					e.Graphics.FillEllipse(br, m_Circle.X + interval, this.Height / 2 - m_Circle.Height / 2 + interval, m_Circle.Width - metInt, m_Circle.Height - metInt);
		}

		private void RefreshVariables()
		{
			if (this.CheckBoxLocation == RenvarenCheckBoxLocation.Left)
			{
				m_Circle.Size = CheckBoxSize;
				m_Circle.X = this.CheckBoxPadding + 2;
				m_Circle.Y = this.Height / 2 - this.CheckBoxSize.Height / 2;
			}
			else
			{
				m_Circle.Size = CheckBoxSize;
				m_Circle.X = this.Width - this.CheckBoxSize.Width - 2 - this.CheckBoxPadding;
				m_Circle.Y = this.Height / 2 - this.CheckBoxSize.Height / 2;
			}
		}

		/// <summary>
		/// The filled dot drawn in OnPaintBox replaces the check mark.
		/// </summary>
		protected override void OnPaintCheckedArrow(PaintEventArgs e)
		{
			
		}

		protected override void OnPaintIndeterminate(PaintEventArgs e)
		{
		}

		/// <summary>
		/// Returns false when already checked, so OnClick raises no Click event and the button
		/// stays checked.
		/// </summary>
		public override bool PerformClick()
		{
			if (!this.Checked)
			{
				this.Checked = !this.Checked;
				return true;
			}
			else
				return false;
		}
	}
}
