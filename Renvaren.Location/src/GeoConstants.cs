namespace Renvaren.Location {
	/// <summary>
	/// Global constants of Geo based on WGS84.
	/// </summary>
	internal class GeoConstants {
		/// <summary>
		/// The mathematical constant PI
		/// </summary>
		public const double PI = 3.141592653589793238462643383279502884197169399;
		/// <summary>
		/// The conversion constant to convert from degrees to radians. Degree * deg2rad equals Radians.
		/// </summary>
		public const double deg2rad = 0.017453292519943295769236907684886;

		/// <summary>
		/// The mean earth radius in meters.
		/// </summary>
		public const double avg_earth_radius = 6376500;

		/// <summary>
		/// The mean earth's equatorial radius in meters.
		/// </summary>
		public const double equatorial_radius = 6378137.0;
		/// <summary>
		/// The mean earth's polar radius in meters.
		/// </summary>
		public const double polar_radius = 6356752.3;

		/// <summary>
		/// The earth's equatorial circumference in meters.
		/// </summary>
		public const double equatorial_circumference = equatorial_radius * 2.0 * PI;
		/// <summary>
		/// The earth's polar circumference in meters.
		/// </summary>
		public const double polar_circumference = polar_radius * 2.0 * PI;
	}
}
