/*
 * Describes one coloured span on a time line, built from a METAR observation, a TAF forecast
 * period or a TAF bulletin, each with a flight category. Start, End and Width are filled in by the
 * caller for layout. RangeInfoComparer orders spans by start time.
 */
using System;
using System.Windows.Media;
using PriroRel.Data.Metar;
using PriroRel.Data.Taf;

namespace PriroRel.Data {
    public class RangeInfo {
        public DateTime StartDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
        public MetarFlightCategory MetarFlightCategory { get; set; }
        public double Start { get; set; }
        public double End { get; set; }
        public double Width { get; set; }

        /// <summary>
        /// A new brush is made on each read. Any category without its own case falls back to dark
        /// grey.
        /// </summary>
        public Brush FillColor {
            get {
                switch (MetarFlightCategory) {
                    case MetarFlightCategory.Vfr:
                        return new SolidColorBrush(Color.FromArgb(255, 150, 200, 0));
                    case MetarFlightCategory.Mvfr:
                        return new SolidColorBrush(Color.FromArgb(255, 62, 185, 255));
                    case MetarFlightCategory.Ifr:
                        return new SolidColorBrush(Color.FromArgb(255, 255, 51, 51));
                    case MetarFlightCategory.Lifr:
                        return new SolidColorBrush(Color.FromArgb(255, 255, 148, 22));
                    case MetarFlightCategory.Taf:
                        return new SolidColorBrush(Color.FromArgb(255, 0, 28, 66));
                }
                return new SolidColorBrush(Color.FromArgb(255, 64, 64, 64)); //default
            }
        }

        /// <summary>
        /// A METAR gives only a start time, so EndDateTime stays at its default value.
        /// </summary>
        public RangeInfo(Metar.Metar metar) {
            StartDateTime = metar.ObservationTime;
            MetarFlightCategory = metar.FlightCategory;
        }

        /// <summary>
        /// Forecast periods always use the Taf category, so they all share the same fill colour
        /// whatever the forecast conditions.
        /// </summary>
        public RangeInfo(TafForecast forecast) {
            StartDateTime = forecast.FcstTimeFrom;
            EndDateTime = forecast.FcstTimeTo;
            MetarFlightCategory = MetarFlightCategory.Taf;
        }

        /// <summary>
        /// A bulletin is shown as a one-hour span from its issue time, for example 12:00 to 13:00.
        /// </summary>
        public RangeInfo(Taf.Taf taf) {
            StartDateTime = taf.BulletinTime;
            EndDateTime = taf.BulletinTime.AddHours(1);
            MetarFlightCategory = MetarFlightCategory.Taf;
        }

        public override string ToString() {
            return string.Format("{0} - {1} - [{2}]", StartDateTime, EndDateTime, MetarFlightCategory);
        }
    }

    public class RangeInfoComparer : System.Collections.Generic.IComparer<RangeInfo> {
        public int Compare(RangeInfo x, RangeInfo y) {
            return x.StartDateTime.CompareTo(y.StartDateTime);
        }
    }
}
