using System;
using System.Drawing;


namespace Sigma.Model.Wiremap
{
	/// <summary>
	/// Class representing wiremap graphics data
	/// </summary>
	public class WireMapGraphicsData
	{

		public Graphics graphics;						// Graphics instance used to draw wiremap bitmap					
		public Size size;								// Current size of the main graphics object
		public bool showShieldConnection;				// To toggle between connections with drain wire and without
		public Color textColor;							// Color to be udes for text
	}

	/// <summary>
	/// Interface Type for the extensions.
	/// Any custom changes and addition extend this class
	/// If a new bitmap need to added, changes to be done here
	/// </summary>
	public abstract class IWireMap
	{
		/// <summary>
		/// returns a transparent color to be used for wiremap bitmap handling
		/// </summary>
		public static Color ImageTransparentColor { get { return Color.Honeydew; } }
		
		/// <summary>
		/// Input is of type WireMapOperationInput that holds colors, test mode, testresult for
		/// Cat5, probetype for relevant fiber.
		/// </summary>
		/// <param name="wmapInput">Input passed to construct corresponding wiremap</param>
		/// <returns>Bitmap to display</returns>
		public abstract Bitmap GetWireMapBitmap(WireMapOperationInput wmapInput);
	}

	public class WireMapGraphicsFactory
	{
		/// <summary>
		/// Always returns the small wiremap renderer.
		/// </summary>
		public static IWireMap GetDefaultWireMapFactory()
		{
			return new WiremapGraphicsSmall();
		}
	}

}
