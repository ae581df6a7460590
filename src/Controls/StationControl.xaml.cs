/*
 * Shows one weather station in a list: its identifier and its distance from the current location,
 * in kilometres or miles depending on the settings. Callers set Station, CurrentLocation and
 * Settings before the control loads. On load, the distance text is shown only when the station has
 * METAR site data, and the TAF marker is greyed when it has no TAF data. StationControlComparer
 * sorts controls by that distance, nearest first.
 */
using System;
using System.Device.Location;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using PriroRel.Data.Station;
using PriroRel.Data;

namespace PriroRel.Controls {
    public partial class StationControl {
        public Station Station { get; set; }
        public GeoCoordinate CurrentLocation { get; set; }
        public int Distance { get; private set; }
        public Data.Settings Settings { private get; set; }

        public StationControl() {
            InitializeComponent();
            Loaded += StationControlLoaded;
        }

        private void StationControlLoaded(object sender, RoutedEventArgs e) {
            if (Station == null) return;
            textBlockStationId.Text = Station.StationId.ToUpper();
            if (Station.SiteType != null) {
                if (Station.SiteType.Metar != null) {
                    textBlockDistance.Visibility = Visibility.Visible;
                }
                if (Station.SiteType.Taf == null) {
                    rectangleTaf.Fill = new SolidColorBrush(Color.FromArgb(255, 215, 215, 215));
                }
            }
            // A Distance of 0 is treated as not yet calculated, so it is worked out on load. A
            // station less than half a unit away comes back as 0 again.
            if (Distance == 0) {
                CalculateDistance();
            }
            if (Settings.MetricVisibility) {
                textBlockDistance.Text = string.Format("{0} km", Distance);
            } else {
                // The plural is dropped only for exactly 1, so the text reads "0 miles", "1 mile"
                // or "2 miles".
                var postfix = Distance == 1 ? "" : "s";
                textBlockDistance.Text = string.Format("{0} mile{1}", Distance, postfix);
            }
        }

        public void CalculateDistance() {
            // If there is no current location, or the station has no location, Distance keeps its
            // old value, which is 0 unless it was set before.
            if (CurrentLocation != null) {
                var location = Station.Location;
                if (location != null) {
                    if (Settings.MetricVisibility) {
                        // GetDistanceTo gives metres; dividing by 1000 (or 1609.344 for miles) and
                        // rounding with Convert.ToInt32 turns 3600 m into 4 km, or 3600 m into 2
                        // miles.
                        Distance = Convert.ToInt32(CurrentLocation.GetDistanceTo(location)/1000);
                    } else {
                        Distance = Convert.ToInt32(CurrentLocation.GetDistanceTo(location)/1609.344);
                    }
                }
            }
        }

        public override string ToString() {
            if (Station != null) {
                return string.Format("Station: {0}", Station.StationId);
            }
            return base.ToString();
        }
    }

    public class StationControlComparer : System.Collections.Generic.IComparer<StationControl> {
        /// <summary>
        /// Sorts ascending by the whole-unit distance; stations with the same rounded distance
        /// compare as equal.
        /// </summary>
        public int Compare(StationControl x, StationControl y) {
            return x.Distance.CompareTo(y.Distance);
        }
    }
}
