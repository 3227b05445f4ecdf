/*
 * Panel made a tab stop; outside Windows CE it assigns itself a new Font of the same name, size
 * and style.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.Controls.CommonControls
{
	public class TabsPanel : System.Windows.Forms.Panel
	{
		public TabsPanel()
		{
			this.TabStop = true;
			if(Environment.OSVersion.Platform != PlatformID.WinCE) 
			{
				this.Font = new Font(this.Font.Name, this.Font.Size, this.Font.Style);
			}

		}
	}
}
