/*
 * Holds the line drawn on a map: Route may be a GeoPolyline, a point list or a GeoRouteResult,
 * styled by color, fill and weight. Colors left unset equal DefaultColor and are omitted from the
 * URL.
 */
using System.Collections.Generic;
using System.Drawing;
using Renvaren.Location.Services.GeoRoute;

namespace Renvaren.Location.Services.Map
{
	public class GeoMapPath
	{
		public object Route;
		public Color RouteColor;
		private static Color _DefaultColor = new Color();
		internal static Color DefaultColor { get { return _DefaultColor; } }
		public bool HasRouteColor()
		{ return (RouteColor == DefaultColor) ? false : true; }
		public bool HasMapFill()
		{ return (MapFill == DefaultColor) ? false : true; }
		public Color MapFill = DefaultColor;
		public int RouteWeight = 3;

		#region Constructors
		public GeoMapPath(GeoPolyline polyline)
		{
			Route = polyline;
		}

		public GeoMapPath(GeoRouteResult route)
		{
			Route = route;
		}

		/// <summary>
		/// Any point sequence is converted into a GeoPolyline up front.
		/// </summary>
		public GeoMapPath(System.Collections.IEnumerable points)
		{
			Route = new GeoPolyline(points);
		}

		public GeoMapPath()
		{ }
		#endregion
	}
}
