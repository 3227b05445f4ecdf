/*
 * Groups map markers that share one style: Points mixes GeoPoint and Address objects added through
 * the constructors or AddPoints. Size, color, icon and label are read by the Google URL builder,
 * while BingMarkerType is set by the constructors that take it.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Renvaren.Location.Services.Map
{
	public class GeoMapMarkers
	{
		#region enums
		public enum eGoogleMarkerSize { Default, Tiny, Mid, Small }
		#endregion

		public List<object> Points { get; private set; }
		public eGoogleMarkerSize MarkerSize = eGoogleMarkerSize.Default;
		public Color Color = DefaultColor;
		public string IconUrl = null;
		public int BingMarkerType = 1;
		/// <summary>
		/// The single-space default is not a letter or digit, so Google gets no label unless one is
		/// set.
		/// </summary>
		public string Label = " ";

		#region contstructors
		public GeoMapMarkers(Color col, eGoogleMarkerSize size, string label, params GeoPoint[] locations)
		{
			Color = col;
			MarkerSize = size;
			Label = label;
			AddPoints(locations);
		}

		public GeoMapMarkers(Color col, eGoogleMarkerSize size, string label, params Address[] addresses)
		{
			Color = col;
			MarkerSize = size;
			Label = label;
			AddPoints(addresses);
		}

		public GeoMapMarkers(int bingMarkerType, string label, params GeoPoint[] locations)
		{
			BingMarkerType = bingMarkerType;
			Label = label;
			AddPoints(locations);
		}

		public GeoMapMarkers(int bingMarkerType, string label, params Address[] addresses)
		{
			BingMarkerType = bingMarkerType;
			Label = label;
			AddPoints(addresses);
		}
		#endregion

		public void AddPoints(params GeoPoint[] p)
		{
			if (Points == null)
				Points = new List<object>();
			Points.AddRange(p);
		}

		public void AddPoints(params Address[] addresses)
		{
			if (Points == null)
				Points = new List<object>();

			Points.AddRange(addresses);
		}

		/// <summary>
		/// The default Color struct counts as no color, so the Google URL then leaves out the color
		/// setting.
		/// </summary>
		internal bool HasColor()
		{ return (Color == DefaultColor) ? false : true; }
		#region Default Color
		private static Color _DefaultColor = new Color();
		internal static Color DefaultColor { get { return _DefaultColor; } }
		#endregion
	}
}
