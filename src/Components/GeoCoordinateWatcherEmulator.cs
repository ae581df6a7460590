/*
 * Stands in for a real position watcher by reporting one fixed coordinate on a timer. Start
 * reports NoData through StatusChanged and starts a two-second DispatcherTimer. The first tick
 * moves the status to Initializing and raises StatusChanged again. Every later tick raises
 * PositionChanged with the same coordinate and a DateTime.MinValue timestamp. Stop reports
 * Disabled only if the timer was running, and a later Start replays the NoData, Initializing,
 * positions sequence from the beginning.
 */
using System;
using System.Device.Location;
using System.Windows.Threading;

namespace PriroRel.Components
{
    public class GeoCoordinateWatcherEmulator : IGeoPositionWatcher<GeoCoordinate>
    {
        private readonly GeoCoordinate _currentPosition;
        private readonly DispatcherTimer _timer;
        private DateTime _lastUpdate;
        private GeoPositionStatus _currentStatus;

        public GeoCoordinateWatcherEmulator()
        {
            // The timestamp stays DateTime.MinValue for the object's lifetime because each tick
            // resets it, so Position and PositionChanged never carry a real time.
            _lastUpdate = DateTime.MinValue;
            _currentPosition = new GeoCoordinate(32.82, -117.12);
            _currentStatus = GeoPositionStatus.Disabled;

            // DispatcherTimer raises Tick on the dispatcher of the thread that created the
            // emulator, so handlers run on that thread (for example the UI thread).
            _timer = new DispatcherTimer {Interval = TimeSpan.FromMilliseconds(2000)};
            _timer.Tick += TimerTick;
        }

        #region implementation of IGeoPositionWatcher<GeoCoordinate>

        public event EventHandler<GeoPositionStatusChangedEventArgs> StatusChanged;
        public event EventHandler<GeoPositionChangedEventArgs<GeoCoordinate>> PositionChanged;

        private void TimerTick(object sender, EventArgs e)
        {
            _lastUpdate = DateTime.MinValue;

            // Status is NoData only on the first tick after Start, so that tick reports the status
            // change and each later tick reports the position.
            if (_currentStatus == GeoPositionStatus.NoData)
            {
                _currentStatus = GeoPositionStatus.Initializing;
                if (StatusChanged != null)
                    StatusChanged(this, new GeoPositionStatusChangedEventArgs(_currentStatus));
            }
            else
            {
                if (PositionChanged != null)
                    PositionChanged(this, new GeoPositionChangedEventArgs<GeoCoordinate>(new GeoPosition<GeoCoordinate>(_lastUpdate, _currentPosition)));
            }
        }

        #region Implementation of IGeoPositionWatcher<GeoCoordinate>

        public void Start(bool suppressPermissionPrompt)
        {
            Start();
        }

        /// <summary>
        /// The prompt flag and the timeout play no part, and the result is true on every call.
        /// </summary>
        public bool TryStart(bool suppressPermissionPrompt, TimeSpan timeout)
        {
            Start();

            return true;
        }

        public void Start()
        {
            // Resetting to NoData here makes the next tick report Initializing again, even if
            // Start is called while already running.
            _currentStatus = GeoPositionStatus.NoData;
            if (StatusChanged != null)
                StatusChanged(this, new GeoPositionStatusChangedEventArgs(_currentStatus));
            _timer.Start();
        }

        public void Stop()
        {
            // The check keeps a second Stop from raising a duplicate Disabled event.
            if (_timer.IsEnabled)
            {
                _currentStatus = GeoPositionStatus.Disabled;
                _timer.Stop();
                if (StatusChanged != null)
                    StatusChanged(this, new GeoPositionStatusChangedEventArgs(_currentStatus));
            }
        }

        public GeoPosition<GeoCoordinate> Position
        {
            get {                
                // A new GeoPosition is built on every read from the fixed coordinate and the
                // current timestamp.
                return new GeoPosition<GeoCoordinate>
                                       {
                                           Location = _currentPosition,
                                           Timestamp = _lastUpdate
                                       };
            }
        }

        public GeoPositionStatus Status
        {
            get { return _currentStatus; }
        }

        public int MovementThreshold { get; set; }

        public GeoPositionPermission Permission { get; set; }

        #endregion

        #endregion
    }
}
