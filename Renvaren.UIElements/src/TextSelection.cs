/*
 * Holds a selected run of text, given by its start index and length, together with the foreground
 * and background brushes used to draw it.
 */
using System.Xml.Serialization;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;
using Renvaren.Drawing;
using Renvaren.UIElements.Themes;

namespace Renvaren.UIElements
{
	internal struct TextSelection
	{
		public static TextSelection Empty = new TextSelection(null);

		public SolidBrush ForeBrush;
		public SolidBrush BackBrush;
		public int Length;
		public int StartIndex;

		/// <summary>
		/// Builds the empty selection used by Empty: StartIndex is -1, Length is 0 and both brushes
		/// stay null, whatever brush is passed in.
		/// </summary>
		public TextSelection(SolidBrush selectedBrush)
		{
			ForeBrush = null;
			BackBrush = null;
			Length = 0;
			StartIndex = -1;
		}

		public TextSelection(int start, int len, SolidBrush selectedBrush, SolidBrush selectedBackBrush)
		{
			StartIndex = start;
			Length = len;
			ForeBrush = selectedBrush;
			BackBrush = selectedBackBrush;
		}
	}
}
