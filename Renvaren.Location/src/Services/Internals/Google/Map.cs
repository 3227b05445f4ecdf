/*
 * Builds the Google static map request URL from map options, marker groups and a path. GetUrl
 * writes size, format and map type into a common parameter string and places either a center with
 * zoom or a visible area. It then appends the fragments produced by ParseMarkers and ParsePath and
 * passes the pieces to Request.CreateUrl under the staticmap service name.
 */
using System;
using System.Collections.Generic;
using Renvaren.Location;
using Renvaren.Location.Services.GeoRoute;
using Renvaren.Location.Services.Map;
using Renvaren.Location.Services.Internals;

namespace Renvaren.Location.Services.Internals.Google
{
	static class Map
	{
		#region URL parsing
		public static string GetUrl(GeoMap.MapOptions Options, List<GeoMapMarkers> markers, GeoMapPath path)
		{
			string url = string.Empty;

			//Common Parameters
			string common = string.Format("&size={0}x{1}", Options.ImageSize.Width, Options.ImageSize.Height);//must be present, maximum possible is 640x640

			// Png and Roadmap are left out of the query, so only non-default format and map type
			// values add parameters, written in lower case; for example Jpg gives &format=jpg.
			if (Options.Format != eImgFormat.Png) common += ("&format=" + Options.Format.ToString().ToLower());
			if (Options.MapType != eMapType.Roadmap) common += ("&maptype=" + Options.MapType.ToString().ToLower());

			// A center takes precedence over ViewPoint; a center of any other type leaves the
			// location part empty.
			if (Options.Center != null)
			{
				if (Options.Center is GeoPoint)
					url = string.Format("center={0}&zoom={1}", ((GeoPoint)Options.Center).ToString(eGPSFormat.URL, ","), Options.Zoom);
				else if (Options.Center is Address)
					url = string.Format("center={0}&zoom={1}", ((Address)Options.Center).ToUrl(eServiceProvider.Google), Options.Zoom);
			}
			else if (Options.ViewPoint != null)
				url = string.Format("visible={0}", Options.ViewPoint.ToString());

			string tmpStr;

			if (markers != null)
			{
				tmpStr = ParseMarkers(markers);
				if (!string.IsNullOrEmpty(tmpStr))
				{
					// Both fragment builders begin each piece with '&', so this separator is added
					// only when a fragment lacks one.
					if (!string.IsNullOrEmpty(url) && !tmpStr.StartsWith("&"))
						url += "&";

					url += tmpStr;
				}
			}

			if (path != null)
			{
				tmpStr = ParsePath(path);

				if (!string.IsNullOrEmpty(tmpStr))
				{
					if (!string.IsNullOrEmpty(url) && !tmpStr.StartsWith("&"))
						url += "&";

					url += tmpStr;
				}
			}

			return Request.CreateUrl("staticmap", url, common);
		}
		#endregion

		#region private
		/// <summary>
		/// Each marker group becomes one &amp;markers= parameter: style settings that each end in
		/// '|', followed by its points separated by '|', e.g.
		/// &amp;markers=size:Mid|color:0xFF0000|label:A|point1|point2. Groups with a null Points
		/// list are skipped.
		/// </summary>
		static string ParseMarkers(List<GeoMapMarkers> markers)
		{
			string url = "";

			foreach (GeoMapMarkers marker in markers)
			{
				if (marker.Points == null)
					continue;

				string common = "";

				if (marker.MarkerSize != GeoMapMarkers.eGoogleMarkerSize.Default)
					common += string.Format("size:{0}|", marker.MarkerSize.ToString());

				if (marker.HasColor())
					common += string.Format("color:0x{0}{1}{2}|", marker.Color.R.ToString("X2"), marker.Color.G.ToString("X2"), marker.Color.B.ToString("X2"));

				// A custom icon wins over a label; when an icon is given, no label is written.
				if (!string.IsNullOrEmpty(marker.IconUrl))
				{
					common += string.Format("icon:{0}|", Uri.EscapeUriString(marker.IconUrl));
				}
				else if (!string.IsNullOrEmpty(marker.Label))
				{
					// Only the first character of the label is used, and only if it is an
					// uppercase letter or a digit, so the default label of a single space writes
					// nothing.
					char l = marker.Label[0];
					if ((l >= 'A' && l <= 'Z') || (l >= '0' && l <= '9'))//cannot contain blank, comas or lower-case
						common += string.Format("label:{0}|", l);
				}

				url += string.Format("&markers={0}", (common == "" ? "" : common));

				for (int i = 0; i < marker.Points.Count; i++)
				{
					object o = marker.Points[i];
					if (o is GeoPoint)
						url += string.Format("{0}{1}", (i == 0 ? "" : "|"), ((GeoPoint)o).ToString(eGPSFormat.URL, ","));
					else if (o is Address)
						url += string.Format("{0}{1}", (i == 0 ? "" : "|"), ((Address)o).ToUrl(eServiceProvider.Google));
				}
			}

			return url;
		}

		/// <summary>
		/// Returns the &amp;path= parameter with its weight and optional colors, then the route as
		/// an encoded polyline. A null Route yields an empty string, and a Route of any type other
		/// than GeoPolyline, List&lt;GeoPoint&gt; or GeoRouteResult gets no enc: part.
		/// </summary>
		static string ParsePath(GeoMapPath p)
		{
			if (p.Route == null)
				return "";

			GeoPolyline polyline = null;

			string url = string.Format("&path=weight:{0}", p.RouteWeight);
			if (p.HasRouteColor())
				url += string.Format("|color:0x{0}{1}{2}", p.RouteColor.R.ToString("X2"), p.RouteColor.G.ToString("X2"), p.RouteColor.B.ToString("X2"));
			if (p.HasMapFill())
				url += string.Format("|fillcolor:0x{0}{1}{2}", p.MapFill.R.ToString("X2"), p.MapFill.G.ToString("X2"), p.MapFill.B.ToString("X2"));

			if (p.Route is GeoPolyline)
				polyline = (GeoPolyline)p.Route;
			else if (p.Route is List<GeoPoint>)
				polyline = new GeoPolyline((List<GeoPoint>)p.Route);
			else if (p.Route is GeoRouteResult)
			{
				List<GeoPoint> points = new List<GeoPoint>();
				GeoRouteResult route = (GeoRouteResult)p.Route;
				// For each leg, the leg's own polyline points are used when present; otherwise the
				// encoded polylines of its itinerary items are decoded and joined in order.
				foreach (GeoRouteLeg rL in route.RouteLegs)
				{
					if (rL.Polyline != null && rL.Polyline.Points != null)
					{
						points.AddRange(rL.Polyline.Points);
						continue;
					}

					foreach (ItineraryItem iI in rL.ItineraryItems)
					{
						if (iI.Polyline != null)
						{
							List<GeoPoint> gp = GeoPolyline.DecodePoints(iI.Polyline.Polyline);
							points.AddRange(gp);
						}
					}
				}

				if (points != null)
					polyline = new GeoPolyline(points);
			}

			// The encoded polyline is data-escaped because its characters can include ones that
			// have meaning in a URL, such as '|' or '?'.
			if (polyline != null)
				url += string.Format("|enc:{0}", Uri.EscapeDataString(polyline.Polyline));

			return url;
		}
		#endregion
	}
}
