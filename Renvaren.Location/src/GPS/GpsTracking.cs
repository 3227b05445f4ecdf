namespace Renvaren.Location.GPS {

    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;


    /// <summary>
    /// Helper class for creating GPS tracking reports.
    /// </summary>
    public class GpsTracking : IDisposable {

        /// <summary>
        /// Minimum gap between fixes before the system idle timer is reset, while
        /// PreventDeviceSuspend is set.
        /// </summary>
        static readonly TimeSpan MinIdleTimerResetInterval = new TimeSpan(0, 0, 10);

        private GpsDevice _GPS;
        private bool _DisposeGPS;

        private List<GeoPosition> _Points;
        private GeoPosition _LastPoint;
        private TimeSpan _MinimalTimeDifference = new TimeSpan(0, 0, 10);
        private GeoDistance _MinimalDistance = new GeoDistance(50);
        /// <summary>
        /// The default tolerance is 1.05 squared, which RouteAccuracy reports as 0.95.
        /// </summary>
        private double _SquareTolerance = Math.Pow(1.05, 2);

        /// <summary>
        /// An accessor for the list of track points.
        /// </summary>
        public List<GeoPosition> TrackList { get { return _Points; } }

        /// <summary>
        /// The minimal time difference between two consecutive track points.
        /// </summary>
        public TimeSpan MinimalTimeDifference { get { return _MinimalTimeDifference; } set { _MinimalTimeDifference = value; } }
        /// <summary>
        /// The minimal distance between two consecutive track points. Must be larger than 1 meter.
        /// </summary>
        public GeoDistance MinimalDistance 
        {
            get { return _MinimalDistance; } 
            set 
            {
                if (value.Meters < 1)
                {
                    throw new ArgumentException("MinimalDistance must be more than 1 meter.");
                }
                _MinimalDistance = value; 
            }
        }
        /// <summary>
        /// This sets the accuracy for the linear interpolation routing algorithm.
        /// </summary>
        /// <remarks>
        /// Should be between 0.0 and 1.0. The higher the accuracy is, the more points are stored. 1.0 saves all points.
        /// </remarks>
        public double RouteAccuracy {
            // Maps accuracy to tolerance as 2 minus the square root. An accuracy of 1.0 gives a
            // tolerance of 1, and since the ratio can never be below 1 no point is dropped. An
            // accuracy of 0.0 gives 4.
            get { return 2 - Math.Sqrt(_SquareTolerance); }
            set {
                if (value < 0 || value > 1) {
                    throw new ArgumentException("RouteAccuracy must be a double between 0.0 and 1.0");
                }
                _SquareTolerance = Math.Pow(2 - value, 2);
            }
        }

        /// <summary>
        /// Counts fixes dropped by the filters. Stop subtracts one when it appends the last point
        /// anyway.
        /// </summary>
        internal int ThrownPoints { get; private set; }

        /// <summary>
        /// The flag for periodically reseting the system idle timer, which keeps the device from suspending while tracking. 
        /// </summary>
        public bool PreventDeviceSuspend { get; set; }

        /// <summary>
        ///  Encapsulates the track points in the shortest, lossless text format called trackPolyline.
        /// </summary>
        public GeoPolyline Polyline {
            get {
                return new GeoPolyline(_Points != null ? GeoPolyline.EncodePoints(_Points) : string.Empty);
            }
        }

        /// <summary>
        /// Occurs when the status of the GPS device changes.
        /// </summary>
        public event EventHandler<StatusChangedEventArgs> StatusChanged {
            // Forwards directly to the device, so this throws after Dispose has set _GPS to null.
            add { _GPS.StatusChanged += value; }
            remove { _GPS.StatusChanged -= value; }
        }

        /// <summary>
        /// Initializes a new instance of the GpsTracking class for storing track points with the default GpsDevice.
        /// </summary>
        public GpsTracking() {
            this._DisposeGPS = true;
            this._GPS = GpsDevice.Create();
            this._GPS.PositionChanged += OnPositionChanged;
        }

        /// <summary>
        ///  Initializes a new instance of the GpsTracking class for storing track points from the specified GPS device.
        /// </summary>
        /// <param name="device">The device to get the positions from.</param>
        /// <param name="dispose">If you pass true to this parameter, the GpsDevice will dispose on GpsTracking disposing true.</param>
        public GpsTracking(GpsDevice device, bool dispose) {
            this._DisposeGPS = dispose;
            this._GPS = device;
            this._GPS.PositionChanged += OnPositionChanged;
        }


        /// <summary>
        /// This destructor will run only if the Dispose method does not get called.
        /// </summary>
        ~GpsTracking() {
            Dispose(false);
        }
        /// <summary>
        /// Disposes the GpsTracking and the GpsDevice - closes the serial port, disposes all its resources.
        /// </summary>
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Disposes the GpsTracking and the GpsDevice - closes the serial port, disposes all its resources.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            // The device is disposed only when this instance owns it; otherwise the reference is
            // just released.
            if (this._GPS != null) {
                if (this._DisposeGPS) {
                    this._GPS.Dispose(disposing);
                }
                this._GPS.PositionChanged -= OnPositionChanged;
                this._GPS = null;
            }
            _Points = null;
        }


        /// <summary>
        /// Starts the GPS device, opens the serial port and begins receiving GPS signals. 
        /// </summary>
        public bool Start() {
            // The list is created only once, so calling Start again keeps the existing track.
            if (this._Points == null) {
                _Points = new List<GeoPosition>(256);
                ThrownPoints = 0;
            }
            return this._GPS.Start();
        }

        /// <summary>
        /// Stops the GPS device, closes the serial port and stops receiving GPS signals.
        /// </summary>
        public void Stop() {
            _GPS.Stop();

            if (_Points != null && _LastPoint != null) {
                lock (_Points) {
                    int cnt = _Points.Count;
                    // Compares references to decide whether the last seen point is already in the
                    // list before appending it.
                    if (cnt > 0 && _Points[cnt - 1] != _LastPoint) {
                        ThrownPoints--;
                        TrackList.Add(_LastPoint);
                        OnTrackListChanged();
                    }
                }
            }
            _LastPoint = null;
        }

        /// <summary>
        /// Clears the gps tracking points.
        /// </summary>
        public void Clear() {
            // Throws NullReferenceException before Start or after Dispose, because _Points is null
            // then.
            _Points.Clear();
        }


        /// <summary>
        /// Occurs when the track point list significantly changed.
        /// </summary>
        public event EventHandler TrackListChanged;
        /// <summary>
        /// Ths routine raises the TrackListChanged event.
        /// </summary>
        protected void OnTrackListChanged() {
            if (TrackListChanged != null) {
                TrackListChanged(this, EventArgs.Empty);
            }
        }

        private void OnPositionChanged(object sender, PositionChangedEventArgs e) {
            GeoPosition point = e.Position, trackPoint;
            double a, b;
            int cnt;

            // Throws if a position arrives before Start has created the list.
            lock (_Points) {
                cnt = _Points.Count;
                _LastPoint = point;
                if (cnt >= 1) {
                    // The last stored point is used as the reference, so dropped fixes never
                    // become the new base.
                    GeoPosition lastStored = _Points[cnt - 1];
                    if (PreventDeviceSuspend && (point.TimeStamp - lastStored.TimeStamp) > MinIdleTimerResetInterval) {
                        SystemIdleTimerReset();
                    }
                    
                    // Time filter first: fixes closer than _MinimalTimeDifference to the last
                    // stored point are dropped.
                    if ((point.TimeStamp - lastStored.TimeStamp) < _MinimalTimeDifference) {
                        ThrownPoints++;
                        return;
                    }
                    // Distance filter: fixes within MinimalDistance of the last stored point are
                    // dropped.
                    if (point.GetDistanceInMeters(lastStored) < MinimalDistance.Meters) {
                        ThrownPoints++;
                        return;
                    }
                    if (cnt >= 2) {
                        trackPoint = TrackList[cnt - 2];
                        // a is the squared span from the point before last to the new fix. b is
                        // the squared length of the path through the last point, in raw degrees
                        // with no cosine scaling.
                        a = SquareDistance(point.Latitude - trackPoint.Latitude, point.Longitude - trackPoint.Longitude);
                        b = Math.Pow(Math.Sqrt(SquareDistance(lastStored.Latitude - trackPoint.Latitude, lastStored.Longitude - trackPoint.Longitude)) +
                            Math.Sqrt(SquareDistance(lastStored.Latitude - point.Latitude, lastStored.Longitude - point.Longitude)), 2);
                        // Drops the new fix when the detour via the last point is under the
                        // tolerance times the direct span. For example, with sides 3 and 4 against
                        // a span of 5, b / a = 49 / 25 = 1.96, which is above 1.1025, so the fix is
                        // kept. a = 0 is skipped to avoid dividing by zero.
                        if (a != 0 && b >= a && (b / a) < _SquareTolerance) {
                            ThrownPoints++;
                            return;
                        }
                    }
                    
                }
            }
            // Added outside the lock, so it can race with Stop adding a point under the lock.
            TrackList.Add(point);
            OnTrackListChanged();
        }

        private double SquareDistance(double x, double y) {
            return x * x + y * y;
        }

        #region DLLImports
        // SystemIdleTimerReset : Reset the system idle timer.
        [DllImport("coredll.dll")]
        private static extern void SystemIdleTimerReset();
        #endregion
    }
}
