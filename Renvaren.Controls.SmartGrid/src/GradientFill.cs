// Stand-in: the SmartGrid's gradient helper used by Cell and CheckBoxCell for Vista-style header
// and selection backgrounds. The gradient itself is the one of the Renvaren drawing library.
namespace Renvaren.Controls.SmartGrid
{
	using System.Drawing;

	internal sealed class GradientFill
	{
		/// <summary>
		/// Fills rc with the Vista-style gradient made from color.
		/// </summary>
		public static void DrawVistaGradient(Graphics gr, Color color, Rectangle rc, FillDirection fillDirection)
		{
			Renvaren.Drawing.GraphicsEx.DrawVistaGradient(gr, color, rc,
				fillDirection == FillDirection.Vertical ? Renvaren.Drawing.FillDirection.Vertical : Renvaren.Drawing.FillDirection.Horizontal);
		}
	}
}
