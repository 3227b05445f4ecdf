namespace Renvaren.Location {

    using System;
    using Renvaren.Location.GPS;


    /// <summary>
    /// Represents a point on earth specified by its latitude and longitude.
    /// </summary>
    public class GeoPoint : IEquatable<GeoPoint>, ICloneable {

        /// <summary>
        /// NaN in either field marks the point as not set, and IsValid tests exactly that.
        /// </summary>
        private double _Latitude;
        private double _Longitude;

        /// <summary>
        /// Initializes a new instance of the GeoPoint class. 
        /// </summary>
        public GeoPoint() {
            // A point built with no arguments starts invalid rather than at 0,0, so callers can
            // tell "no fix" from a real position.
            _Latitude = double.NaN;
            _Longitude = double.NaN;
        }
        /// <summary>
        /// Initializes a new instance of the GeoPoint class with another GeoPoint. 
        /// </summary>
        /// <param name="p">A coordinates of a point.</param>
        public GeoPoint(GeoPoint p) {
            // Goes through the setters, so a source point that is invalid copies as NaN, because
            // NaN fails both range comparisons and is accepted.
            Latitude = p.Latitude;
            Longitude = p.Longitude;
        }
        /// <summary>
        /// Initializes a new instance of the GeoPoint class with specified latitude and longitude.
        /// </summary>
        /// <param name="latitude">A double value, the latitude in degrees. It must be in range -90.0 to 90.0.</param>
        /// <param name="longitude">A double value, the longitude in degrees. It must be in range -180.0 to 180.0.</param>
        public GeoPoint(double latitude, double longitude) {
            Latitude = latitude;
            Longitude = longitude;
        }

        /// <summary>
        /// The latitude in degrees. 
        /// </summary>
        public double Latitude {
            get { return _Latitude; }
            set {
                // NaN passes this check because every comparison with NaN is false; that is what
                // lets the invalid marker be stored.
                if (value > 90 || value < -90) {
                    throw new ArgumentOutOfRangeException("Latitude", "The value of the parameter must be from -90.0 to 90.0.");
                }
                _Latitude = value;
            }
        }

        /// <summary>
        /// The longitude in degrees. 
        /// </summary>
        public double Longitude {
            get { return _Longitude; }
            set {
                // As with latitude, NaN is let through, while infinities and values past 180
                // throw.
                if (value > 180 || value < -180) {
                    throw new ArgumentOutOfRangeException("Longitude", "The value of the parameter must be from -180.0 to 180.0.");
                }
                _Longitude = value;
            }
        }

        /// <summary>
        /// A bool that determines whether the point is valid.
        /// </summary>
        public bool IsValid { get { return !double.IsNaN(_Latitude) && !double.IsNaN(_Longitude); } }

        /// <summary>
        /// A bool value, true if the latitude is in the northern hemisphere.
        /// </summary>
        /// <remarks>The return value is always true for the Equator.</remarks>
        public bool NorthernHemisphere { get { return IsValid && _Latitude >= 0; } }
        /// <summary>
        /// A bool value, true if the latitude is in the southern hemisphere.
        /// </summary>
        /// <remarks>The return value is always true for the Equator.</remarks>
        public bool SouthernHemisphere { get { return IsValid && _Latitude <= 0; } }

        /// <summary>
        /// A bool value, true if the longitude is in the eastern hemisphere.
        /// </summary>
        /// <remarks>The return value is always true for the Prime Meridian.</remarks>
        public bool EasternHemisphere { get { return IsValid && _Longitude >= 0; } }
        /// <summary>
        /// A bool value, true if the longitude is in the western hemisphere.
        /// </summary>
        /// <remarks>The return value is always true for the Prime Meridian.</remarks>
        public bool WesternHemisphere { get { return IsValid && _Longitude <= 0; } }

        /// <summary>
        /// Determines whether this GeoPoint instance and a specified GeoPoint object have the same value.
        /// </summary>
        /// <param name="p">The GeoPoint to compare to this instance.</param>
        /// <returns>true if the value of the p parameter is the same as the value of this instance of the GeoPoint class; otherwise, false.</returns>
        public bool Equals(GeoPoint p) {
            if (p == null) {
                return false;
            }
            
            // Two invalid points count as equal, and an invalid point never equals a valid one.
            if (!this.IsValid || !p.IsValid) {
                return !this.IsValid && !p.IsValid;
            }

            return (p.Latitude == this.Latitude) && (p.Longitude == this.Longitude);
        }

		/// <summary>
		///  Determines whether the specified System.Object object has the same value as this
		///  instance of the GeoPoint class.
		/// </summary>        
		/// <param name="obj">The GeoPint to compare with this instance.</param>
		/// <returns>true if p is a GeoPoint instance and has the same value as this instance;
		///  otherwise, false.</returns>
		public override bool Equals(object obj)
		{
			if (obj is GeoPoint)
			{
				return Equals(obj as GeoPoint);
			}
			// Reached only for non-GeoPoint objects, so it falls back to reference equality and
			// returns false for anything but the same instance.
			return base.Equals(obj);
		}

        /// <summary>
        /// Serves as a hash function for a particular type, suitable for use in hashing algorithms and data structures like a hash table.
        /// </summary>
        /// <returns>A hash code for the current GeoPoint object.</returns>
        public override int GetHashCode() {
            // Mixes both coordinates so points that differ only in longitude still tend to hash
            // apart; equal coordinates always give equal hashes.
            return (391 + Latitude.GetHashCode()) * 23 + Longitude.GetHashCode();
        }
        /// <summary>
        /// Returns a shallow copy of the current GeoPoint object.
        /// </summary>
        object ICloneable.Clone() {
            return MemberwiseClone();
        }
        /// <summary>
        /// Returns a shallow copy of the current GeoPoint object.
        /// </summary>
        private GeoPoint Clone() {
            return (GeoPoint)MemberwiseClone();
        }

        /// <summary>
        /// Computes the distance from this instance GeoPoint to the other GeoPoint in meters.
        /// </summary>
        /// <param name="other">The end point of the computed distance.</param>
        /// <returns>The distance between this GeoPoint (latitude, longitude) to the other(latitude, longitude) in meters.</returns>
        public double GetDistanceInMeters(GeoPoint other) {
            return GetDistanceInMeters(other.Latitude, other.Longitude);
        }
        /// <summary>
        /// Computes the distance between two points, the originator is this GeoPoint instance.
        /// </summary>
        /// <param name="latitude">The latitude in degrees of the other point.</param>
        /// <param name="longitude">The longitude in degrees of the other point.</param>
        /// <returns>The distance from this GeoPoint to the specified (latitude, longitude) in meters.</returns>
        public double GetDistanceInMeters(double latitude, double longitude) {
            // Only NaN is rejected here; the range limits come from the setters.
            if (double.IsNaN(Latitude) || double.IsNaN(Longitude) || double.IsNaN(latitude) || double.IsNaN(longitude)) {
                throw new ArgumentException("latitude or longitude is not a number NaN");
            }

            double longitude1 = Longitude * (Math.PI / 180);
            double latitude1 = Latitude * (Math.PI / 180);

            double longitude2 = longitude * (Math.PI / 180);
            double latitude2 = latitude * (Math.PI / 180);

            double deltaLongitude = longitude2 - longitude1;
            double deltaLatitude = latitude2 - latitude1;

            // Haversine formula on a sphere of GeoConstants.avg_earth_radius. For example, one
            // degree of latitude gives c of about 0.01745 and a result of about 111,290 m.
            double a = (Math.Pow((Math.Sin((deltaLatitude) / 2)), 2.0)) +
                       ((Math.Cos(latitude1)) * (Math.Cos(latitude2)) * (Math.Pow((Math.Sin((deltaLongitude) / 2)), 2)));
            // Atan2 of sqrt(a) and sqrt(1 - a) stays well defined when a is at or near 0 or 1,
            // where an arcsine form would lose accuracy.
            double c = 2 * (Math.Atan2(Math.Sqrt(a), Math.Sqrt(1.0 - a)));

            return GeoConstants.avg_earth_radius * c;
        }

        /// <summary>
        /// Moves this GeoPoint with specified distance in north & south and east & west.
        /// </summary>
        /// <param name="latitudeMovement">The movement in meters in north & south.  
        /// A positive values is to move north and a negative values in south.</param>
        /// <param name="longituteMovement">The movement in meters in east & west.  
        /// A positive values is to move east and a negative values in west.</param>
        /// <returns>A new GeoPoint.</returns>
        public GeoPoint Move(double latitudeMovement, double longituteMovement) {
            // Turns meters into degrees through the polar circumference. For example, 1000 m north
            // is about 1000 / 39,940,650 * 360, or 0.009 degrees.
            double resultLatitude = Latitude + (latitudeMovement / GeoConstants.polar_circumference) * 360;
            // Clamps at the poles instead of wrapping over them, so a long move north stops at 90.
            if (resultLatitude < -90) {
                resultLatitude = -90;
            }
            else if (resultLatitude > 90) {
                resultLatitude = 90;
            }
            
            // Longitude scaling uses the cosine of the mid latitude of the move. At 60 degrees the
            // cosine is 0.5, so 1000 m east is about 0.018 degrees. At a pole the cosine is 0 and
            // the result is infinite.
            double avgLatitude = (Latitude + resultLatitude) / 2.0;
            double resultLongitude = Longitude + (longituteMovement / (GeoConstants.equatorial_circumference * Math.Cos(avgLatitude * GeoConstants.deg2rad))) * 360;
            // Wraps longitude back into the -180 to 180 range. For example, 181 becomes -179.
            resultLongitude = resultLongitude % 360;
            while (resultLongitude > 180) {
                resultLongitude -= 360;
            }
            while (resultLongitude < -180) {
                resultLongitude += 360;
            }

            return new GeoPoint(resultLatitude, resultLongitude);
        }
        /// <summary>
        /// Moves this GeoPoint with specified distance in north & south and east & west.
        /// </summary>
        /// <param name="latitudeMovement">The movement in meters in north & south.  
        /// A positive values is to move north and a negative values in south.</param>
        /// <param name="longituteMovement">The movement in meters in east & west.  
        /// A positive values is to move east and a negative values in west.</param>
        /// <returns>A new GeoPoint.</returns>
        public GeoPoint Move(GeoDistance latitudeMovement, GeoDistance longituteMovement) {
            return Move(latitudeMovement.Meters, longituteMovement.Meters);
        }

        /// <summary>
        /// Computes the distance to the other GeoPoint.
        /// </summary>
        /// <param name="other">The end point of the computed distance.</param>
        /// <returns>A GeoDistance from this GeoPoint to the other GeoPoint.</returns>
        public GeoDistance GetDistanceTo(GeoPoint other) {
            return new GeoDistance(GetDistanceInMeters(other));
        }
        /// <summary>
        /// Compute the distance between consecutive GeoPoints.
        /// </summary>
        /// <param name="p">An array of GeoPoints.</param>
        /// <returns>The total distance between two GeoPoints.</returns>
        public static GeoDistance Distance(params GeoPoint[] p) {
            double retVal = 0;
            // For fewer than two points the loop does not run and the distance is 0. A null
            // element throws.
            for (int i = 0; i < p.Length - 1; i++) {
                retVal += p[i].GetDistanceInMeters(p[i + 1]);
            }

            // Truncates the sum to whole meters before building the GeoDistance.
            return new GeoDistance((long)retVal);
        }

        /// <summary>
        /// Returns a string representing of the coordinates in the specified format.
        /// </summary>
        /// <param name="fmt">The specified format.</param>
        /// <param name="delimiter">It is the latitude and longitude separator.</param>
        /// <returns>A string which represents a text view of the coordinates in the specified format.</returns>
        /// <example>
        /// <code>
        /// GeoPoint gp = new GeoPoint(49.1874562, 16.6094793);
        /// gp.ToString(eGPSFormat.GPS1, ",");
        /// </code>
        /// <para>
        /// The previous code creates a string which represents the coordinates 
        /// in the GPS1 format, separated by the comma delimiter.  
        /// </para>
        /// </example>
        public string ToString(eGPSFormat fmt, string delimiter) {

            double latitude;
            double longitude;
            char northHemisphere = 'N';
            char eastHemisphere = 'E';
            int latitudeDegrees;
            int longitudeDegrees;
            int latitudeSeconds;
            int longitudeSeconds;

            // URL format uses the signed decimal values with a fixed comma, and ignores delimiter
            // and hemisphere letters.
            if (fmt == eGPSFormat.URL) {
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1}", this.Latitude, this.Longitude);
            }

            latitude = this.Latitude;
            longitude = this.Longitude;

            // The later formats take magnitudes; the sign is carried by the N/S and E/W letters
            // instead.
            if (latitude < 0) {
                latitude *= -1;
                northHemisphere = 'S';
            }

            if (longitude < 0) {
                longitude *= -1;
                eastHemisphere = 'W';
            }

            if (fmt == eGPSFormat.DecimalDegrees) {
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}{2}{3}{4}", latitude, northHemisphere, delimiter, longitude, eastHemisphere);
            }

            // Rounds to whole arc seconds, adding 0.5 before truncation because the value is
            // already non-negative. For example, 49.1874562 gives 177075 s and 49 degrees.
            latitudeSeconds = (int)((latitude * 3600) + 0.5);
            longitudeSeconds = (int)((longitude * 3600) + 0.5);

            latitudeDegrees = latitudeSeconds / 3600;
            longitudeDegrees = longitudeSeconds / 3600;

            if (fmt == eGPSFormat.GPS1) {
                // Degrees followed by decimal minutes from the rounded seconds. For example,
                // 177075 - 176400 = 675 s, which is 11.25 minutes.
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1} {2}{3}{4} {5} {6}", northHemisphere, latitudeDegrees,
                    ((float)(latitudeSeconds - 3600 * latitudeDegrees)) / 60.0, delimiter, eastHemisphere, longitudeDegrees, ((float)(longitudeSeconds - 3600 * longitudeDegrees)) / 60.0);
            }

            if (fmt == eGPSFormat.GPS2) {
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1}{2}{3}{4} {5}{6}", latitudeDegrees, ((float)(latitudeSeconds - 3600 * latitudeDegrees)) / 60.0,
                    northHemisphere, delimiter, longitudeDegrees, ((float)(longitudeSeconds - 3600 * longitudeDegrees)) / 60.0, eastHemisphere);
            }

            if (fmt == eGPSFormat.DDMMSS1) {
                // The third value is total seconds modulo 60, i.e. the seconds within the minute.
                // For 177075 it is 15, so the output is 49:11:15.
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}:{1:00}:{2:00}{3}{4}{5}:{6:00}:{7:00}{8}", latitudeDegrees, (latitudeSeconds - 3600 * latitudeDegrees) / 60,
                    latitudeSeconds - 60 * (latitudeSeconds / 60), northHemisphere, delimiter, longitudeDegrees, (longitudeSeconds - 3600 * longitudeDegrees) / 60,
                    longitudeSeconds - 60 * (longitudeSeconds / 60), eastHemisphere);
            }
            if (fmt == eGPSFormat.DDMMSS2) {
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}°{1:00}\'{2:00}\"{3}{4}{5}°{6:00}\'{7:00}\"{8}", latitudeDegrees, (latitudeSeconds - 3600 * latitudeDegrees) / 60,
                    latitudeSeconds - 60 * (latitudeSeconds / 60), northHemisphere, delimiter, longitudeDegrees, (longitudeSeconds - 3600 * longitudeDegrees) / 60,
                    longitudeSeconds - 60 * (longitudeSeconds / 60), eastHemisphere);
            }
            if (fmt == eGPSFormat.DDMMSS3) {
                return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}d {1:00}\' {2:00}\" {3}{4}{5}° {6:00}\' {7:00}\" {8}", latitudeDegrees, (latitudeSeconds - 3600 * latitudeDegrees) / 60,
                    latitudeSeconds - 60 * (latitudeSeconds / 60), northHemisphere, delimiter, longitudeDegrees, (longitudeSeconds - 3600 * longitudeDegrees) / 60,
                    longitudeSeconds - 60 * (longitudeSeconds / 60), eastHemisphere);
            }

            // Any format not matched above falls through to this hemisphere-first degrees, minutes
            // and seconds layout.
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1} {2:00} {3:00}{4}{5}{6} {7:00} {8:00}", northHemisphere, latitudeDegrees, (latitudeSeconds - 3600 * latitudeDegrees) / 60, 
                 latitudeSeconds - 60 * (latitudeSeconds / 60), delimiter, eastHemisphere,
                 longitudeDegrees, (longitudeSeconds - 3600 * longitudeDegrees) / 60, longitudeSeconds - 60 * (longitudeSeconds / 60));
        }

        /// <summary>
        /// Represents a point on earth specified by its latitude and longitude.
        /// </summary>
        /// <returns>The string which represents a text view of the geoPoint in default eGPSFormat.DecimalDegrees format.</returns>
        public override string ToString() {
            return ToString(eGPSFormat.DecimalDegrees, ",");
        }

        /// <summary>
        /// Initializes a new instance of the GeoPoint class with specified latitude and longitude.
        /// </summary>
        /// <param name="latitude">A string value, the latitude in degrees, minutes and seconds, for example 12° 15' 45.4"</param>
        /// <param name="longitude">A string value, the longitude in degrees, minutes and seconds.</param>
        public GeoPoint(string latitude, string longitude) {
            int iEnd;
            // The end index is ignored here; each string is parsed from its start on its own.
            Latitude = Convert(latitude, 0, out iEnd);
            Longitude = Convert(longitude, 0, out iEnd);
        }
        /// <summary>
        /// Initializes a new instance of the GeoPoint class with the latitude and longitude given in parameter
        /// </summary>
        /// <param name="str">A string containing the latitude and the lngitude</param>
        public GeoPoint(string str) {
            int iEnd;
            Latitude = Convert(str, 0, out iEnd);
            // Longitude is parsed only when the latitude parse found a separator. A following iEnd
            // below 0 means the text ended without a complete value, and both coordinates become
            // 0.
            if (iEnd > 0) {
                Longitude = Convert (str, iEnd, out iEnd);
            }
            if (iEnd < 0) {
                Latitude = Longitude = 0;
            }
        }

        /// <summary>
        /// Standard conversions of GPS cordinates from string.
        /// </summary>
        /// <param name="str">A string representation of the coordinates.</param>
        /// <param name="iIndex">The index in str string, from which it will be converted.</param>
        /// <param name="iEnd">The index of converted part of the string.</param>
        /// <returns>The value in degrees of converted geocordinates.</returns>
        private double Convert(string str, int iIndex, out int iEnd) {
            // iHem collects the sign from '-', 'S' or 'W' and is applied to the combined value.
            int iHem = 1;
            int valueCount = 0;
            int iLength = str.Length;
            double[] val = new double[3];
            char chHem = ' ';
            double dVal = 0;
            // -1 means no separator has been seen yet. The outer loop stops as soon as a separator
            // sets it.
            iEnd = -1;
            val[0] = val[1] = val[2] = 0;
            char c;
            while (iIndex < iLength && iEnd < 0) {
                c = str[iIndex++];
                if (c >= '0' && c <= '9') {
                    int iStart = iIndex - 1;
                    dVal = 0;
                    while (iIndex < iLength) {
                        char cNum = str[iIndex++];
                        if (cNum < '0' || cNum > '9') {
                            if (cNum != '.') {
                                iIndex--;
                                break;
                            }
                        }
                    }
                    string strDbl = str.Substring(iStart, iIndex - iStart);
                    try {
                        dVal = System.Convert.ToDouble(strDbl, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch {
                        // An unparsable number makes the whole coordinate 0, with iEnd left at -1.
                        return 0;
                    }
                    // Numbers fill degrees, minutes and seconds in order of appearance. A fourth
                    // number before a separator throws IndexOutOfRangeException.
                    val[valueCount++] = dVal;
                    if (iIndex == iLength){
                        iEnd = iLength;
                    }
                    continue;
                }
                switch (c) {
                    case'°':
                    case'd':
                        val[0] = dVal;
                        break;
                    case'\'':
                        val[1] = dVal;
                        break;
                    case'"':
                        val[2] = dVal;
                        break;
                    // A space ends the coordinate only right after a hemisphere letter that follows
                    // a number, so "N 49 11" keeps reading.
                    case' ':
                        if (chHem != ' ' && valueCount > 0 && str[iIndex - 2] == chHem){
                            iEnd = iIndex;
                        }
                        break;
                    case',':
                    case';':
                        iEnd = iIndex;
                        break;
                    case'N':
                        chHem = c;
                        break;
                    case'S':
                        chHem = c;
                        iHem *= -1;
                        break;
                    case'E':
                        chHem = c;
                        break;
                    case'W':
                        chHem = c;
                        iHem *= -1;
                        break;
                    case'-':
                        iHem = -1;
                        break;
                }
            }

            // Reaching the end of the text after at least one number counts as a complete value.
            if (iIndex == iLength && valueCount > 0){
                iEnd = iIndex;
            }
            // A single number with no hemisphere letter is returned with the sign collected in
            // iHem.
            if (valueCount == 1 && chHem == ' '){
                return iHem * dVal;
            }
            // Combines the parts as degrees + minutes / 60 + seconds / 3600. For example, 12, 15
            // and 45.4 give about 12.2626.
            return iHem * (val[0] + val[1] / 60 + val[2] / 3600);
        }
    }
}
