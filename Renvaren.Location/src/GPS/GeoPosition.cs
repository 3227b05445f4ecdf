namespace Renvaren.Location.GPS {

    using System;

    /// <summary>
    /// Encapsulates geographical position computed by the GPS receiver.
    /// </summary>
    public class GeoPosition : GeoPoint, IEquatable<GeoPosition>, ICloneable {

        private double course;
        private double speed;
        private double horizontalAccuracy;
        private double verticalAccuracy;

        /// <summary>
        /// The time the position was determined.
        /// </summary>
        public DateTime TimeStamp { get; set; }
        /// <summary>
        ///  The altitude in meters. 
        /// </summary>
        public double Altitude { get; set; }
        /// <summary>
        /// The course in degrees. Actual direction from the receiver to North.
        /// </summary>
        public double Course {
            get { return course; }
            set {
                if (value < 0 || value > 360) {
                    throw new ArgumentOutOfRangeException("Course", "The value of the parameter must be from 0.0 to 360.0.");
                }
                course = value;
            }
        }
        /// <summary>
        /// The velocity in kilometers per hour.
        /// </summary>
        public double Speed {
            get { return speed; }
            set {
                if (value < 0) {
                    throw new ArgumentOutOfRangeException("Speed", "The value of the parameter must be greater than or equal to zero.");
                }
                speed = value;
            }
        }

        /// <summary>
        ///  A interval of error in meters, which is accurate around the coordinates given by the GeoPoint point class. Can be NaN only when point data are NaN.
        /// </summary>
        public double HorizontalAccuracy {
            get { return horizontalAccuracy; }
            set {
                if (value < 0) {
                    throw new ArgumentOutOfRangeException("HorizontalAccuracy", "The value of the property must be greater than or equal to zero.");
                }
                // Zero is stored as NaN, so an accuracy of 0 reads back as unknown.
                horizontalAccuracy = value == 0.0 ? double.NaN : value;
            }
        }
        /// <summary>
        /// A interval of error in meters, which is accurate around the altitude.
        /// </summary>
        public double VerticalAccuracy {
            get { return verticalAccuracy; }
            set {
                if (value < 0) {
                    throw new ArgumentOutOfRangeException("VerticalAccuracy", "The value of the parameter must be greater than or equal to zero.");
                }
                verticalAccuracy = value == 0.0 ? double.NaN : value; 
            }
        }

        /// <summary>
        /// Initializes a new instance of the GeoPosition class with no specified coordinates or time.
        /// </summary>
        public GeoPosition() : base() {
            // This constructor stamps the current local time, not a receiver time.
            TimeStamp = DateTime.Now;
            Latitude = double.NaN;
            Longitude = double.NaN;
            Altitude = double.NaN;
            HorizontalAccuracy = double.NaN;
            VerticalAccuracy = double.NaN;
            // NaN passes the Speed check because the comparison with NaN is false; the same holds
            // for Course below.
            Speed = double.NaN;
            Course = double.NaN;
        }

        /// <summary>
        ///   Initializes a new instance of the GeoPosition class with a specified time and two dimensional coordinates, 
        ///   the altitude, accuracies, speed and course is unknown and it is set to NaN.
        /// </summary>
        /// <param name="timeStamp">The time the position was determined.</param>
        /// <param name="latitude">The latitude in degrees.</param>
        /// <param name="longitude">The longitude in degrees.</param>
        public GeoPosition(DateTime timeStamp, double latitude, double longitude) {
            TimeStamp = timeStamp;
            Latitude = latitude;
            Longitude = longitude;
            Altitude = double.NaN;
            HorizontalAccuracy = double.NaN;
            VerticalAccuracy = double.NaN;
            Speed = double.NaN;
            Course = double.NaN;
        }

        /// <summary>
        ///  Initializes a new instance of the GeoPosition class with a specified GeoPoint and time.
        /// </summary>
        /// <param name="timeStamp">The time the position was determined.</param>
        /// <param name="p">The point on earth specified by its latitude and longitude</param>
        public GeoPosition(DateTime timeStamp, GeoPoint p) {
            TimeStamp = timeStamp;
            Latitude = p.Latitude;
            Longitude = p.Longitude;
            Altitude = double.NaN;
            HorizontalAccuracy = double.NaN;
            VerticalAccuracy = double.NaN;
            Speed = double.NaN;
            Course = double.NaN;
        }

        /// <summary>
        ///  Initializes a new instance of the GeoPosition class with a specified time and three-dimensional coordinates.
        /// </summary>
        /// <param name="timeStamp">The time the position was determined.</param>
        /// <param name="latitude">The latitude in degrees.</param>
        /// <param name="longitude">The longitude in degrees.</param>
        /// <param name="altitude">The altitude in meters.</param>
        public GeoPosition(DateTime timeStamp, double latitude, double longitude, double altitude) {
            TimeStamp = timeStamp;
            Latitude = latitude;
            Longitude = longitude;
            Altitude = altitude;
            HorizontalAccuracy = double.NaN;
            VerticalAccuracy = double.NaN;
            Speed = double.NaN;
            Course = double.NaN;
        }

        /// <summary>
        ///  Initializes a new instance of the GeoPosition class with specified time, 
        ///  three-dimensional coordinates of the position, accuracies (horizontal and vertical), speed and course.
        /// </summary>
        /// <param name="timeStamp">The time the position was determined.</param>
        /// <param name="latitude">The latitude in degrees.</param>
        /// <param name="longitude">The longitude in degrees.</param>
        /// <param name="altitude">The altitude in meters.</param>
        /// <param name="horizontalAccuracy">The horizontal accuracy in meters.</param>
        /// <param name="verticalAccuracy">The vertical accuracy in meters.</param>
        /// <param name="speed">The speed in kilometers per hour.</param>
        /// <param name="course">The current direction in degrees.</param>
        public GeoPosition(DateTime timeStamp, double latitude, double longitude, double altitude, double horizontalAccuracy, double verticalAccuracy, double speed, double course) {
            TimeStamp = timeStamp;
            Latitude = latitude;
            Longitude = longitude;
            Altitude = altitude;
            HorizontalAccuracy = horizontalAccuracy;
            VerticalAccuracy = verticalAccuracy;
            Speed = speed;
            Course = course;
        }

        /// <summary>
        /// Determines whether this GeoPosition instance and a specified GeoPosition object have the same value.
        /// </summary>
        /// <param name="other">The GeoPosition to compare to this instance.</param>
        /// <returns>True if the value of the p paramter is the same as the value of this instance of the GeoPosition class, otherwise false.</returns>
        public bool Equals(GeoPosition other) {
            // base.Equals treats two invalid points as equal, and Altitude is compared with
            // double.Equals, so NaN altitudes match each other.
            if (base.Equals(other)) {
                if (Altitude.Equals(other.Altitude))
                    return TimeStamp.Equals(other.TimeStamp);
            }
            return false;
        }
		/// <summary>
		/// Determines whether the specified System.Object is equal to the specified GeoPosition object. 
		/// </summary>
		/// <param name="obj">The GeoPosition to compare with this instance.</param>
		/// <returns>True if the specified System.Object is equal to this instance; otherwise, false.</returns>
		public override bool Equals(object obj)
		{
			if(obj is GeoPosition)
			{
				return Equals(obj as GeoPosition);
			}
			// Reached only for non-GeoPosition objects. A plain GeoPoint goes to GeoPoint's
			// overload and can compare equal by coordinates alone, so equality is not symmetric
			// across the two types.
			return base.Equals(obj);
		}
		/// <summary>
        /// Serves as a hash function for a particular type, suitable for use in hashing algorithms and data structures like a hash table
        /// </summary>
        /// <returns>A hash code for the current GeoPosition object.</returns>
        public override int GetHashCode() {
            // Extends the base hash with altitude and time stamp, matching the fields Equals
            // compares.
            return (base.GetHashCode() * 23 + Altitude.GetHashCode()) * 23 + TimeStamp.GetHashCode();
        }
        /// <summary>
        /// Copies the this GeoPosition object.
        /// </summary>
        /// <returns>A shallow copy of this GeoPosition object</returns>
        object ICloneable.Clone() {
            return MemberwiseClone();
        }

        /// <summary>
        /// Copies the this GeoPosition object.
        /// </summary>
        /// <returns>A shallow copy of this GeoPosition object</returns>
        public GeoPosition Clone() {
            return (GeoPosition) MemberwiseClone();
        }
    }
}
