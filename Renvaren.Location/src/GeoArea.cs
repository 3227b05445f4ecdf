namespace Renvaren.Location {

    using System;
  

    /// <summary>
    /// GeoArea represents a rectangular area that encloses points or areas on earth.
    /// </summary>
    public class GeoArea {
        private const string _InvalidLimitsText = "The GeoArea object does not have a valid SouthWest or NorthEast limits.";

        /// <summary>
        /// The south-west (left, lower) corner of the rectangular area.
        /// </summary>
        public GeoPoint SouthWest { get; set; }
        /// <summary>
        /// The north-east (right, upper) corner of the rectangular area.
        /// </summary>
        public GeoPoint NorthEast { get; set; }

        /// <summary>
        /// Initializes a new instance of the GeoArea class.
        /// </summary>
        public GeoArea() {
            SouthWest = new GeoPoint();
            NorthEast = new GeoPoint();                     
        }

        /// <summary>
        /// Initializes a new instance of the GeoArea class with south latitude, west longitude, north latitude and east longitude specified.
        /// </summary>
        /// <param name="SouthLatitude">The latitude of the south-west (left, lower) corner of the rectangular area.</param>
        /// <param name="WestLongitude">The longitude of the south-west (left, lower) corner of the rectangular area.</param>
        /// <param name="NorthLatitude">The latitude of the north-east (right, upper) corner of the rectangular area.</param>
        /// <param name="EastLongitude">The longitude of the north-east (right, upper) corner of the rectangular area.</param>
        public GeoArea(double SouthLatitude, double WestLongitude, double NorthLatitude, double EastLongitude) {
            SouthWest = new GeoPoint(SouthLatitude, WestLongitude);
            NorthEast = new GeoPoint(NorthLatitude, EastLongitude);
        }
        /// <summary>
        /// Initializes a new instance of the GeoArea class with south-west (left, lower) and north-east (right, upper) corners of the rectangular area specified by p1 and p2 GeoPoints.
        /// </summary>
        /// <param name="southWest">The (left, lower) corner of the rectangular area.</param>
        /// <param name="northEast"> The (right, upper) corner of the rectangular area.</param>
        public GeoArea(GeoPoint southWest, GeoPoint northEast) {
            // Copies the corners, so later changes to the arguments do not reach this area.
            SouthWest = new GeoPoint(southWest);
            NorthEast = new GeoPoint(northEast);
        }

        /// <summary>
        /// Initializes a new instance of the GeoArea class with another GeoArea object.
        /// </summary>
        public GeoArea(GeoArea area) {
            SouthWest = new GeoPoint(area.SouthWest);
            NorthEast = new GeoPoint(area.NorthEast);
        }

        /// <summary>
        ///  Determines whether the GeoArea instance is valid.
        /// </summary>
        public bool IsValid {
            get {
                return SouthWest.IsValid && NorthEast.IsValid;
            }
        }

        /// <summary>
        /// Determines whether another GeoArea object is entirely enclosed within the GeoArea object.
        /// </summary>
        /// <param name="a">The GeoArea to test.</param>
        /// <returns>True if a is entirely enclosed within this GeoArea, False otherwise.</returns>
        public bool IsEnclosing(GeoArea a) {
            // Plain comparisons with no handling for the 180 meridian. This assumes both areas are
            // normalized.
            return (a.SouthWest.Longitude >= this.SouthWest.Longitude
                    && a.NorthEast.Longitude <= this.NorthEast.Longitude
                    && a.SouthWest.Latitude >= this.SouthWest.Latitude
                    && a.NorthEast.Latitude <= this.NorthEast.Latitude);
        }
        /// <summary>
        /// Determines whether p object is entirely enclosed within the GeoArea object.
        /// </summary>
        /// <param name="p">The GeoPoint to test.</param>
        /// <returns>True if p is entirely enclosed within this GeoArea object, False otherwise.</returns>
        public bool IsEnclosing(GeoPoint p) {
            return (p.Longitude >= this.SouthWest.Longitude
                    && p.Longitude <= this.NorthEast.Longitude
                    && p.Latitude >= this.SouthWest.Latitude
                    && p.Latitude <= this.NorthEast.Latitude);
        }
        /// <summary>
        /// Calculates the distance between the west side and the east side of the area in meters.
        /// </summary>
        public GeoDistance Width {
            get {

                if (!IsValid) {
                    return new GeoDistance(0);
                }

                // Measures the width along the mid latitude, since east-west distance shrinks
                // toward the poles.
                double avgLatitude = (SouthWest.Latitude + NorthEast.Latitude) / 2.0;
                GeoPoint p1 = new GeoPoint(avgLatitude, SouthWest.Longitude);
                GeoPoint p2 = new GeoPoint(avgLatitude, NorthEast.Longitude);

                return GeoDistance.PointDistance(p1, p2);
            }
        }

        /// <summary>
        /// Calculate the distance between the latitude of the bottom side and the north side of the area in meters.
        /// </summary>
        public GeoDistance Height {
            get {
                if (!IsValid) {
                    return new GeoDistance(0);
                }

                // Height is the meridian distance along the west edge.
                return new GeoDistance(SouthWest.GetDistanceInMeters(NorthEast.Latitude, SouthWest.Longitude));
            }
        }

        /// <summary>
        /// Enlarges the area so that it encloses the GeoPoint.
        /// </summary>
        /// <param name="p">The GeoPoint to enlarge the area if it was not entirely enclosed within the area.</param>
        public void EnlargeArea(GeoPoint p) {
            if (!p.IsValid) {
                return;
            }

            // An invalid area takes the point as its missing corner or corners, so the first valid
            // point gives a zero-size area.
            if (!IsValid) {
                if (!SouthWest.IsValid) {
                    SouthWest = new GeoPoint(p);
                }
                if (!NorthEast.IsValid) {
                    NorthEast = new GeoPoint(p);
                }
                NormalizeArea();
                return;
            }

            // Normalizes first so the comparisons below see SouthWest as the low corner and
            // NorthEast as the high one.
            NormalizeArea();
            // else-if is sufficient because after normalization a point cannot lie beyond both
            // sides at once.
            if (p.Longitude > NorthEast.Longitude) {
                NorthEast.Longitude = p.Longitude;
            }
            else if (p.Longitude < SouthWest.Longitude) {
                SouthWest.Longitude = p.Longitude;
            }

            if (p.Latitude > NorthEast.Latitude) {
                NorthEast.Latitude = p.Latitude;
            }
            else if (p.Latitude < SouthWest.Latitude) {
                SouthWest.Latitude = p.Latitude;
            }
        }
        /// <summary>
        /// Enlarges the area so area entirely enclosed other GeoArea.
        /// </summary>
        /// <param name="area">The GeoArea to enlarge the area if it was not entirely enclosed within the area.</param>
        public void EnlargeArea(GeoArea area) {
            if (!area.IsValid) {
                return;
            }

            EnlargeArea(area.SouthWest);
            EnlargeArea(area.NorthEast);
        }

        /// <summary>
        /// Ensures that a GeoArea structure has a non-negative width and height.
        /// </summary>
        public void NormalizeArea() {
            if (!IsValid) {
                return;
            }

            if (NorthEast.Latitude < SouthWest.Latitude) {
                double temp = SouthWest.Latitude;
                SouthWest.Latitude = NorthEast.Latitude;
                NorthEast.Latitude = temp;
            }
            if (NorthEast.Longitude < SouthWest.Longitude) {
                double temp = SouthWest.Longitude;
                SouthWest.Longitude = NorthEast.Longitude;
                NorthEast.Longitude = temp;
            }
        }

        /// <summary>
        /// Gets the center point of the GeoArea.
        /// </summary>
        public GeoPoint CenterPoint {
            get {
                if (!IsValid) {
                    throw new InvalidOperationException(_InvalidLimitsText);
                }
                // Midpoint of the corners with no wrap across the 180 meridian.
                return new GeoPoint(NorthEast.Latitude + (SouthWest.Latitude - NorthEast.Latitude) / 2.0,
                    SouthWest.Longitude + (NorthEast.Longitude - SouthWest.Longitude) / 2.0);
            }
        }

        /// <summary>
        ///  Inflates or shrinks the GeoArea structure by the specified amount
        /// </summary>
        /// <param name="left">The amount to be added/subtracted from the left of the GeoArea structure.</param>
        /// <param name="top">The amount to be added/subtracted from the top of the GeoArea structure.</param>
        /// <param name="right">The amount to be added/subtracted from the right of the GeoArea structure.</param>
        /// <param name="bottom">The amount to be added/subtracted from the bottom of the GeoArea structure.</param>
        public void InflateArea(GeoDistance left, GeoDistance top, GeoDistance right, GeoDistance bottom) {
            if (!IsValid) {
                throw new InvalidOperationException(_InvalidLimitsText);
            }

            // Normalizes first so that positive amounts move the edges outward. Move returns new
            // points, so corner objects shared with callers are not changed.
            NormalizeArea();
            NorthEast = NorthEast.Move(top.Meters, right.Meters);
            SouthWest = SouthWest.Move(-bottom.Meters, -left.Meters);
        }
        /// <summary>
        /// Inflates or shrinks the GeoArea structure by the specified amount
        /// </summary>
        /// <param name="x">The amount to be added/subtracted from both sides of the GeoArea structure. (left & right).</param>
        /// <param name="y">The amount to be added/subtracted from both sides of the GeoArea structure.(top &bottom).</param>
        public void InflateArea(GeoDistance x, GeoDistance y) {
            InflateArea(x, y, x, y);    
        }
        /// <summary>
        /// Inflates or shrinks the GeoArea structure by the specified amount
        /// </summary>
        /// <param name="d">The amount to be added/subtracted from the sides of the GeoArea structure (left,right,top,bottom).</param>
        public void InflateArea(GeoDistance d) {
            InflateArea(d, d, d, d);
        }

        /// <summary>
        /// Represents a rectangular area encloses the points or areas on earth.
        /// </summary>
        /// <returns>The string which represents a text view of the geoarea.</returns>
        public override string ToString() {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1}", SouthWest.ToString(eGPSFormat.URL, ","), NorthEast.ToString(eGPSFormat.URL, ","));
        }
    }
}
