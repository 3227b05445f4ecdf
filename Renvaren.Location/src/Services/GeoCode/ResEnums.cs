namespace Renvaren.Location.Services.GeoCode
{
	/// <summary>
	/// Unknown is -1, so Precise is the zero value, the default for an unset field.
	/// </summary>
	public enum eGeoPrecision { Unknown = -1, Precise, Interpolated, GeoCenter, Aproximated }
}

namespace Renvaren.Location.Services.GeoRoute
{
	public enum eTravelModes { Driving, Walking, Bicycling }
	public enum eRouteOptimization { MinimizeTime, MinimizeDistance, MinimizeTimeWithTraficInfo }
	public enum eWayType
	{
		Ignore,
		AvoidTolls,
		AvoidHighways
	}
	public enum eIconType { None, Airline, Auto, Bus, Ferry, Train, Walk, Other }
}

namespace Renvaren.Location.Services.Internals
{
	/// <summary>
	/// Numbers are explicit; UNRESOLVED is -1 and OK is 0.
	/// </summary>
	public enum eServiceStatus
	{
		UNRESOLVED					= -1,
		OK							= 0,
		NOT_FOUND					= 1,
		ZERO_RESULTS				= 2,
		MAX_WAYPOINTS_EXCEEDED		= 3,
		INVALID_REQUEST				= 4,
		OVER_QUERY_LIMIT			= 5,
		REQUEST_DENIED				= 6,
		UNKNOWN_ERROR				= 7,
		INTERNAL_SERVER_ERROR		= 8,
		SERVICE_UNAVAILABLE			= 9,
		UNAUTORIZED					= 10,
		HTTP_REQUEST_FAILED			= 11,
		XML_DESERIALIZE_FAILED		= 12,
		SERVICE_NOT_SUPPORTED		= 13
	}
}

namespace Renvaren.Location.Services
{
	/// <summary>
	/// Default is not a real provider; it means use ServiceSettings.DefaultProvider.
	/// </summary>
	public enum eServiceProvider { Default, Google, Bing }
}

namespace Renvaren.Location.Services.Map
{
	/// <summary>
	/// The Google URL sends the lower-case name, such as "png32" or "jpg"; Png is never sent.
	/// </summary>
	public enum eImgFormat { Png, Png32, Gif, Jpg }
}

namespace Renvaren.Location.GPS
{
	internal enum FixQuality { Unknown, Gps, DGps }
	internal enum FixSelection { Unknown, Auto, Manual }
	internal enum FixType { Unknown, XyD, XyzD }
	public enum GeoPositionStatus { Disabled, Ready, Initializing, NoData, Unknown }
}

namespace Renvaren.Location
{
	public enum eGPSFormat
	{
		/// <summary>
		/// Formats Latitude using 7 digits, Longitude using 8 digits.
		/// For example: N5106.9882, W11402.3518
		/// </summary>
		DDMMSS1,

		/// <summary>
		/// Formats Latitude using 2 digits, Longitude using 3 digits.
		/// For example: 51° 06.9882' N, 114° 02.3518' W
		/// </summary>
		DDMMSS2,

		/// <summary>
		/// Same as DDMMSS2 with the Latitude and Longitude swapped.
		/// For example: -114° 02.3518', 51° 06.9882'
		/// </summary>
		DDMMSS3,

		/// <summary>
		/// Same as DDMMSS2, but with a preceding sign depicting the direction.
		/// For example: +51° 06.9882', -114° 02.3518'
		/// </summary>
		DDMMSS4,

		/// <summary>
		/// For example: 51.1164713,-114.03919633333334
		/// </summary>
		URL,

		/// <summary>
		/// For example: N5106, E11432
		/// </summary>
		GPS1,

		/// <summary>
		/// For example: N510622, E1140223
		/// </summary>
		GPS2,

		/// <summary>
		/// For example: +51.110475,-114.038625
		/// </summary>
		DecimalDegrees
	}

	public enum eUnitSystems { Metric, Imperial }
}
