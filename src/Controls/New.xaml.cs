/*
 * Shows a search pane where a typed four-letter station code opens the results page and, when a
 * search radius is set, lists nearby airports around the device's position. A host reads
 * NeedsInitialization, which reloads settings and detects a changed radius or unit, and then calls
 * Initialize, which clears the list and starts the location watcher. The first position fix stops
 * the watcher and starts an asynchronous station search around it. The search callback filters and
 * sorts the stations into the list box. ControlInitializeCompleted is raised there, and also when
 * the radius is zero or location fails. The settings object, current location and station list are
 * shared by these steps.
 */
using System;
using System.Collections.Generic;
using System.Device.Location;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using PriroRel.Components;
using PriroRel.Data;
using PriroRel.Data.Station;

namespace PriroRel.Controls
{
    /// <summary>A new search.</summary>
    public partial class New : UserControl, IPivotInitializable
    {
        /// <summary>The geo coordinate.</summary>
        private GeoCoordinate _currentLocation;

        /// <summary>The radius cache.</summary>
        private int _radiusCache;

        /// <summary>The metric visibility cache.</summary>
        private bool _metricVisibilityCache;

        /// <summary>Event queue for all listeners interested in ControlInitializeCompleted events.</summary>
        public event EventHandler<EventArgs> ControlInitializeCompleted;

        /// <summary>The location watcher.</summary>
        private readonly GeoCoordinateWatcher _geoCoordinateWatcher = new GeoCoordinateWatcher();

        /// <summary>true if needs initialization.</summary>
        private bool _needsInitialization = true;

        /// <summary>
        /// Each read reloads settings and compares the radius and unit against values cached by the
        /// previous read. Reading has side effects: it replaces _settings and updates the caches.
        /// With the cache at 0 and a saved radius of 50, the first read returns true and caches 50,
        /// and a second read returns false. A radius of zero or below always returns true.
        /// </summary>
        public bool NeedsInitialization
        {
            get
            {
                _needsInitialization = false;
                // Initialize and the location and search handlers all use this reloaded object, so
                // they see the values just compared.
                _settings = Data.Settings.Load();

                if (_settings.Radius > 0)
                {
                    // A unit switch alone also forces a rebuild, because the status text shows the
                    // radius in the chosen unit.
                    if (_radiusCache != _settings.Radius ||
                        _metricVisibilityCache != _settings.MetricVisibility)
                    {
                        _radiusCache = _settings.Radius;
                        _metricVisibilityCache = _settings.MetricVisibility;
                        _needsInitialization = true;
                    }
                }
                else
                {
                    _needsInitialization = true;
                }

                return _needsInitialization;
            }
        }

        /// <summary>The settings.</summary>
        private Data.Settings _settings = Data.Settings.Load();

        /// <summary>The stations.</summary>
        private readonly List<StationControl> _stations = new List<StationControl>();

        /// <summary>Initializes a new instance of the PriroRel.Controls.New class.</summary>
        public New()
        {
            InitializeComponent();
        }

        /// <summary>Initializes this object.</summary>
        public void Initialize()
        {
            // Old results are dropped first, so no stale stations show while the new location is
            // being detected.
            _stations.Clear();
            listBoxStations.Items.Clear();

            // A zero radius turns the nearby search off: the text is emptied and completion is
            // raised at once, without starting the watcher.
            if (_settings.Radius == 0)
            {
                textBlockLocalStations.Text = String.Empty;
                OnControlInitializeCompleted(new EventArgs());
            }
            else
            {
                textBlockLocalStations.Text = "Detecting your location...";
                // Handlers are detached before they are attached, so repeated initialisation keeps
                // one subscription each and every fix starts one station search.
                _geoCoordinateWatcher.MovementThreshold = 200.0;
                _geoCoordinateWatcher.PositionChanged -= GeoCoordinateWatcherPositionChanged;
                _geoCoordinateWatcher.StatusChanged -= GeoCoordinateWatcherStatusChanged;
                _geoCoordinateWatcher.PositionChanged += GeoCoordinateWatcherPositionChanged;
                _geoCoordinateWatcher.StatusChanged += GeoCoordinateWatcherStatusChanged;
                // The false argument does not suppress the permission prompt; results then arrive
                // through the StatusChanged and PositionChanged handlers.
                _geoCoordinateWatcher.Start(false);
            }
        }

        /// <summary>Geo coordinate watcher status changed.</summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">GeoPositionStatusChangedEventArgs.</param>
        private void GeoCoordinateWatcherStatusChanged(object sender, GeoPositionStatusChangedEventArgs e)
        {
            // Disabled and NoData are the failures: they stop the watcher and report completion
            // here. Ready means a fix, which PositionChanged turns into a station search.
            if (e.Status == GeoPositionStatus.Disabled || e.Status == GeoPositionStatus.NoData)
            {
                // A failed watcher is stopped so it does not keep running. The Permission check
                // then tells a refused permission apart from a simple lack of data.
                _geoCoordinateWatcher.Stop();

                if (_geoCoordinateWatcher.Permission == GeoPositionPermission.Denied)
                {
                    textBlockLocalStations.Text = "Location data is not accessible.";
                }
                else
                {
                    textBlockLocalStations.Text = "Location data is not available.";
                }

                // Completion is raised on failure too, so the host is not left waiting for a
                // search that will never start.
                OnControlInitializeCompleted(new EventArgs());
            }
        }

        /// <summary>Geo coordinate watcher position changed.</summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">GeoPositionChangedEventArgs.</param>
        private void GeoCoordinateWatcherPositionChanged(object sender, GeoPositionChangedEventArgs<GeoCoordinate> e)
        {
            // Stopping on the first fix means one search per Initialize; later movement does not
            // search again until Initialize runs. If the fix is unknown, no search starts and
            // completion is not raised from this handler.
            _geoCoordinateWatcher.Stop();

            if (!e.Position.Location.IsUnknown)
            {
                _currentLocation = e.Position.Location;

                if (_settings.MetricVisibility)
                {
                    // Radius is kept in miles and converted only for display; the {0:0} format
                    // rounds to a whole number.
                    textBlockLocalStations.Text = String.Format("Searching for airports in the {0:0} km radius...", Utils.MilesToKilometers(_settings.Radius));
                }
                else
                {
                    textBlockLocalStations.Text = String.Format("Searching for airports in the {0:0} mile radius...", _settings.Radius);
                }

                // A fresh proxy is used for each search, and the handler is attached before the
                // call so the result is not missed.
                var proxy = new StationProxy();
                proxy.LoadStationDataCompleted += StationProxyLoadStationDataCompleted;
                // The search disc is centred on the fix and uses the radius in miles, as stored in
                // settings.
                proxy.LoadStationDataAsync(new Disc(_currentLocation, _settings.Radius));
            }
        }

        /// <summary>Event handler. Called by buttonRequest for click events.</summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Routed event information.</param>
        private void ButtonRequestClick(object sender, RoutedEventArgs e)
        {
            // The code must be exactly four characters; the null-or-empty test runs first, so
            // Length is never read on null. For example, "ABC" shows the error, while "ABCD"
            // navigates.
            if (!String.IsNullOrEmpty(textBoxIcaoCode.Text) && textBoxIcaoCode.Text.Length == 4)
            {
                var rootFrame = Application.Current.RootVisual as PhoneApplicationFrame;
                if (rootFrame != null)
                {
                    // The results page receives the typed code as its code query parameter.
                    rootFrame.Navigate(new Uri(String.Format("/Results.xaml?code={0}", textBoxIcaoCode.Text),
                                               UriKind.Relative));
                }
            }
            else
            {
                textBlockErrorMessage.Visibility = Visibility.Visible;
            }
        }

        /// <summary>Text box icao code text changed.</summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Text changed event information.</param>
        private void TextBoxIcaoCodeTextChanged(object sender, TextChangedEventArgs e)
        {
            if (!String.IsNullOrEmpty(textBoxIcaoCode.Text))
            {
                // Replacing Text moves the caret, so the saved SelectionStart is restored to keep
                // typing at the same place.
                var startPosition = textBoxIcaoCode.SelectionStart;
                textBoxIcaoCode.Text = textBoxIcaoCode.Text.ToUpper();
                textBoxIcaoCode.SelectionStart = startPosition;
            }

            // Any edit hides an error left by a failed request.
            textBlockErrorMessage.Visibility = Visibility.Collapsed;
        }

        /// <summary>Station proxy load station data completed.</summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">StationResponseEventArgs.</param>
        private void StationProxyLoadStationDataCompleted(object sender, StationResponseEventArgs e)
        {
            // The response replaces whatever the list held, so both collections are cleared again
            // here.
            _stations.Clear();
            listBoxStations.Items.Clear();

            // A failed call, missing data or zero results all skip filling the list. They end in
            // the "No airports found" text, and completion is still raised.
            if (e.StationResponse != null && e.Error == null && e.StationResponse.Data != null &&
                e.StationResponse.Data.NumResults > 0)
            {
                foreach (var station in e.StationResponse.Data.Station)
                {
                    // Only stations that report METAR or TAF data are kept; all other stations are
                    // dropped.
                    if (station.SiteType != null && (station.SiteType.Metar != null || station.SiteType.Taf != null))
                    {
                        var stationControl = new StationControl
                                                 {
                                                     Station = station,
                                                     CurrentLocation = _currentLocation,
                                                     Settings = _settings
                                                 };
                        // The distance from the current fix is computed for each kept station
                        // before the list is sorted and shown.
                        stationControl.CalculateDistance();
                        _stations.Add(stationControl);
                    }
                }

                // Stations are sorted before being added to the list box, so the display order is
                // the comparer's order.
                _stations.Sort(new StationControlComparer());

                foreach (var station in _stations)
                {
                    listBoxStations.Items.Add(station);
                }
            }

            // The list box count is checked after filtering, so a response whose stations all lack
            // METAR and TAF also gives the no-airports text.
            if (listBoxStations.Items.Count > 0)
            {
                if (_settings.MetricVisibility)
                {
                    textBlockLocalStations.Text = String.Format("Local airports in the {0:0} km radius:",
                                                                Utils.MilesToKilometers(_settings.Radius));
                }
                else
                {
                    textBlockLocalStations.Text = String.Format("Local airports in the {0:0} mile radius:",
                                                                _settings.Radius);
                }
            }
            else
            {
                // This prompt matches TextBlockLocalStationsTap, which opens the location settings
                // page.
                textBlockLocalStations.Text = "No airports found. Tap here to adjust radius.";
            }

            // Reached on every outcome of the search, so the host is always told when the search
            // has finished.
            OnControlInitializeCompleted(new EventArgs());
        }

        /// <summary>Event handler. Called by listBoxStations for tap events.</summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Gesture event information.</param>
        private void ListBoxStationsTap(object sender, Microsoft.Phone.Controls.GestureEventArgs e)
        {
            // The selected item is one of the StationControl objects added by the search callback.
            var stationControl = listBoxStations.SelectedItem as StationControl;

            if (stationControl != null && stationControl.Station != null)
            {
                var rootFrame = Application.Current.RootVisual as PhoneApplicationFrame;
                if (rootFrame != null)
                {
                    // Selection is cleared before navigating, so the list comes back with nothing
                    // selected.
                    listBoxStations.SelectedItem = null;
                    bool noTaf = true;

                    if (stationControl.Station.SiteType != null && stationControl.Station.SiteType.Taf != null)
                    {
                        noTaf = false;
                    }

                    // A station without TAF data adds noTaf=1. For example, a METAR-only station
                    // gives "/Results.xaml?code=ABCD&noTaf=1".
                    rootFrame.Navigate(new Uri(String.Format("/Results.xaml?code={0}{1}", stationControl.Station.StationId, noTaf ? "&noTaf=1" : ""),
                                               UriKind.Relative));
                }
            }
        }

        /// <summary>Event handler. Called by textBlockLocalStations for tap events.</summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Gesture event information.</param>
        private void TextBlockLocalStationsTap(object sender, Microsoft.Phone.Controls.GestureEventArgs e)
        {
            var rootFrame = Application.Current.RootVisual as PhoneApplicationFrame;
            if (rootFrame != null)
            {
                // The status text opens location settings on any tap, whatever message it
                // currently shows.
                rootFrame.Navigate(new Uri("/Pages/Settings/Location.xaml", UriKind.Relative));
            }
        }

        /// <summary>Executes the control initialize completed action.</summary>
        /// <param name="e">Event information to send to registered event handlers.</param>
        protected virtual void OnControlInitializeCompleted(EventArgs e)
        {
            // Handlers are copied to a local first, so a handler removed between the null check
            // and the call cannot cause a null reference.
            var handler = ControlInitializeCompleted;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>Key down.</summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Key event information.</param>
        private void TextBoxIcaoCodeKeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the code box submits just like the request button.
            if (e.Key == Key.Enter)
            {
                ButtonRequestClick(sender, new RoutedEventArgs());
            }
        }
    }
}
