// Stand-in: the distance type that GeoPoint and GeoArea name and no file held; written from
// their calls (a length in meters, made from a number or from two points).
namespace Renvaren.Location {

    /// <summary>
    /// Represents a distance on earth in meters.
    /// </summary>
    public class GeoDistance {

        private double _Meters;

        /// <summary>
        /// Initializes a new instance of the GeoDistance class with a distance in meters.
        /// </summary>
        public GeoDistance(double meters) {
            _Meters = meters;
        }

        /// <summary>
        /// Gets the distance in meters.
        /// </summary>
        public double Meters {
            get { return _Meters; }
        }

        /// <summary>
        /// Computes the distance between two points.
        /// </summary>
        public static GeoDistance PointDistance(GeoPoint p1, GeoPoint p2) {
            return new GeoDistance(p1.GetDistanceInMeters(p2));
        }
    }
}
