/*
 * Classes that XmlSerializer fills from a geocoding XML reply: a Result holds its address parts
 * and a Geometry. The Geometry turns its location_type text into an eGeoPrecision value, while its
 * location and viewport elements bind to point and area types.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Renvaren.Location.Services.Internals.Google.GeoCodeRequest
{
	public class Result
	{
		[XmlElement]
		public string type { get; set; }
		[XmlElement]
		public string formatted_address { get; set; }
		[XmlElement]
		public List<AddressComponent> address_component { get; set; }
		[XmlElement]
		public Geometry geometry { get; set; }	
	}

	public class AddressComponent
	{
		[XmlElement]
		public string long_name { get; set; }
		[XmlElement]
		public string short_name { get; set; }
		[XmlElement]
		public string type { get; set; }		
	}

	public class Geometry
	{
		#region precision parsing
		public GeoCode.eGeoPrecision LocationPrecise { get; set;}
		
		[XmlElement]
		public string location_type
		{
			get{ return LocationPrecise.ToString(); }
			// Unrecognized text leaves LocationPrecise as it was, which for a new object is
			// Precise (value 0), not Unknown; the getter returns the enum name, so the service's
			// original text does not round-trip.
			set{ switch(value)
			{
				case "ROOFTOP":
					LocationPrecise = GeoCode.eGeoPrecision.Precise;
					break;
				case "RANGE_INTERPOLATED":
					LocationPrecise = GeoCode.eGeoPrecision.Interpolated;
					break;
				case "GEOMETRIC_CENTER":
					LocationPrecise = GeoCode.eGeoPrecision.GeoCenter;
					break;
				case "APPROXIMATE":
					LocationPrecise = GeoCode.eGeoPrecision.Aproximated;
					break;
			}
		}
		}

		[XmlElement]
		public XMLGeoPoint location {get; set;}

		[XmlElement]
		public XMLGeoArea viewport { get; set; }
		#endregion
	}
}
