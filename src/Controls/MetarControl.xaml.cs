/*
 * Fills a METAR card from a Metar object and the user's unit settings, and lets callers show or
 * hide the raw report. The control starts collapsed. Metar, and optionally Settings, must be
 * assigned before Initialize runs. Initialize writes every text block and makes the card visible
 * only at its end. Missing readings show "Not reported" or a wind message instead of numbers, and
 * extra cloud layers make the layout taller. Raw can be set at any time to toggle the four
 * raw-report elements.
 */
using System;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using PriroRel.Data;
using PriroRel.Data.Metar;
using System.Text;

namespace PriroRel.Controls
{
    public partial class MetarControl
    {
        private Boolean _raw = false;
        public Metar Metar { private get; set; }
        public Data.Settings Settings { private get; set; }

        /// <summary>
        /// Setting this shows or hides the raw text, its image, rectangle and label together.
        /// Visible is paired with full opacity and Collapsed with zero, so each element is either
        /// fully shown or fully hidden.
        /// </summary>
        public Boolean Raw
        {
            get { return _raw; }
            set
            {
                _raw = value;

                var visibility = Visibility.Collapsed;
                var opacity = 0.0d;
                
                if (_raw)
                {
                    visibility = Visibility.Visible;
                    opacity = 1.0d;
                }

                textBlockRaw.Visibility = visibility;
                imageRaw.Visibility = visibility;
                rectangleRaw.Visibility = visibility;
                textBlockRawLabel.Visibility = visibility;

                textBlockRaw.Opacity = opacity;
                imageRaw.Opacity = opacity;
                rectangleRaw.Opacity = opacity;
                textBlockRawLabel.Opacity = opacity;
            }
        }

        public MetarControl()
        {
            // Collapsed before InitializeComponent so nothing appears until Initialize has filled
            // the fields and made the control visible.
            Visibility = Visibility.Collapsed;
            InitializeComponent();
        }

        /// <summary>
        /// Requires Metar to be set, because it is dereferenced throughout with no null check.
        /// Settings falls back to the stored copy when none was assigned.
        /// </summary>
        public void Initialize()
        {
            if (Settings == null)
                Settings = Data.Settings.Load();

            textBlockRaw.Text = Metar.RawText;
            
            var now = DateTime.Now;
            // The age in minutes decides the wording. Above 60 it is split into whole hours and
            // leftover minutes: 135 minutes gives hours 2 and minutesDifference 15, so the text
            // reads "2 hours 15 minutes ago". Exactly 60 still reads "60 minutes ago".
            var minutes = now.Subtract(Metar.ObservationTime).TotalMinutes;
            var hours = Math.Floor(now.Subtract(Metar.ObservationTime).TotalHours);
            var minutesDifference = now.Subtract(Metar.ObservationTime).Minutes;
            if (minutes > 60)
            {
                // Hours is floored, so any value below 2 (only 1 can reach here) takes the
                // singular.
                var hourLabel = hours < 2 ? string.Empty : "s";
                var timeLabel = minutesDifference == 1 ? string.Empty : "s";
                textBlockAge.Text = String.Format("METAR | {0:0} hour{2} {1:0} minute{3} ago", hours, minutesDifference, hourLabel, timeLabel);
            }
            else
            {
                // The label tests the rounded value because {0:0} prints rounded minutes; for
                // example, 1.4 prints "1" and gets "minute".
                var label = Math.Round(minutes) == 1 ? string.Empty : "s";
                textBlockAge.Text = String.Format("METAR | {0:0} minute{1} ago", minutes, label);
            }

            // Taf and Unknown fall through to default, which hides the coloured rectangle and
            // blanks the text. Each of the four flight-rule categories gets its own fill.
            textBlockFlightCategory.Text = Metar.FlightCategory.ToString().ToUpper();
            switch (Metar.FlightCategory)
            {
                case MetarFlightCategory.Vfr:
                    rectangeFlightCategory.Fill = new SolidColorBrush(Color.FromArgb(255, 150, 200, 0));
                    break;
                case MetarFlightCategory.Mvfr:
                    rectangeFlightCategory.Fill = new SolidColorBrush(Color.FromArgb(255, 62, 185, 255));
                    break;
                case MetarFlightCategory.Ifr:
                    rectangeFlightCategory.Fill = new SolidColorBrush(Color.FromArgb(255, 255, 51, 51));
                    break;
                case MetarFlightCategory.Lifr:
                    rectangeFlightCategory.Fill = new SolidColorBrush(Color.FromArgb(255, 255, 148, 22));
                    break;
                default:
                    rectangeFlightCategory.Visibility = Visibility.Collapsed;
                    textBlockFlightCategory.Text = String.Empty;
                    break;
            }
            
            // A positive speed shows the reading, zero means calm, and anything below zero is
            // treated as not reported.
            if (Metar.WindSpeedKt > 0)
            {
                // A direction of 0 is shown as variable ("VRB") with the wind sock hidden; only a
                // positive angle animates the sock.
                if (Metar.WindDirDegrees > 0)
                {
                    textBlockWindAngle.Text = String.Format("{0}º", Metar.WindDirDegrees);
                    Utils.AnimateWindSock(imageWindSock, Metar.WindDirDegrees);
                }
                else
                {
                    textBlockWindAngle.Text = "VRB";
                    textBlockWindAngle.Margin = new Thickness(10, 5, 0, 0);
                    imageWindSock.Visibility = Visibility.Collapsed;
                    imageWindSock.Opacity = 0;
                }
                textBlockWindSpeed.Text = String.Format("{0} knts", Metar.WindSpeedKt);

                textBlockWindAngle.Visibility = Visibility.Visible;
                // The wind sock shows only with a direction; the variable case keeps it collapsed.
                imageWindSock.Visibility = Metar.WindDirDegrees > 0 ? Visibility.Visible : Visibility.Collapsed;
                textBlockWindSpeed.Visibility = Visibility.Visible;

                // Gusts appear only when positive; otherwise the gust block keeps the state the
                // XAML gives it.
                if (Metar.WindGustKt > 0)
                {
                    textBlockWindSpeedGusts.Text = String.Format("{0} gusts", Metar.WindGustKt);
                    textBlockWindSpeedGusts.Visibility = Visibility.Visible;
                }
            }
            else if (Metar.WindSpeedKt == 0)
            {
                textBlockWindAngle.Text = "Wind calm";
                textBlockWindAngle.Margin = new Thickness(10, 5, 0, 0);
                textBlockWindAngle.Visibility = Visibility.Visible;
            }
            else
            {
                textBlockWindAngle.Text = "Wind not reported";
                // Spans two grid columns, giving the longer message the width of the neighbouring
                // column.
                textBlockWindAngle.SetValue(Grid.ColumnSpanProperty, 2);
                textBlockWindAngle.Margin = new Thickness(10, 5, 0, 0);
                textBlockWindAngle.Visibility = Visibility.Visible;
            }

            // Miles are shown unless metric visibility is chosen. The 0.# format keeps at most one
            // decimal, so 2.5 prints "2.5" and 10 prints "10".
            if (Metar.VisibilityStatuteMi != null)
            {
                if (Settings.MetricVisibility)
                {
                    textBlockVisibility.Text = String.Format("{0:0.#} km", Utils.MilesToKilometers(Metar.VisibilityStatuteMi));
                }
                else
                {
                    // Only exactly 1.0 takes the singular "mile".
                    var label = Metar.VisibilityStatuteMi == 1.0f ? string.Empty : "s";
                    textBlockVisibility.Text = String.Format("{0:0.#} mile{1}", Metar.VisibilityStatuteMi, label);
                }
            }
            else
            {
                textBlockVisibility.Text = "Not reported";
            }

            // Temperature is held in Celsius and converted to Fahrenheit only for display when
            // metric temperature is off.
            if (Metar.TempC != null)
            {
                if (Settings.MetricTemperature)
                {
                    textBlockTemperature.Text = String.Format("{0:0}ºC", Metar.TempC);
                }
                else
                {
                    textBlockTemperature.Text = String.Format("{0:0}ºF", Utils.CelsiusToFahrenheit(Metar.TempC));
                }
            }
            else
            {
                textBlockTemperature.Text = "Not reported";
            }

            if (Metar.DewpointC != null)
            {
                if (Settings.MetricTemperature)
                {
                    textBlockDewPoint.Text = String.Format("{0:0}ºC", Metar.DewpointC);
                }
                else
                {
                    textBlockDewPoint.Text = String.Format("{0:0}ºF", Utils.CelsiusToFahrenheit(Metar.DewpointC));
                }
            }
            else
            {
                textBlockDewPoint.Text = "Not reported";
            }

            // An altimeter value of 0 is taken as not reported. Inches print with two decimals and
            // millibars with one.
            if (Metar.AltimInHg != 0)
            {
                if (Settings.MetricPressure)
                {
                    textBlockPressure.Text = String.Format("{0:00.0} mb", Utils.InHgToMbars(Metar.AltimInHg));
                }
                else
                {
                    textBlockPressure.Text = String.Format("{0:00.00} inHg", Metar.AltimInHg);
                }
            }
            else
            {
                textBlockPressure.Text = "Not reported";
            }

            textBlockWeather.Text = Metar.Weather;

            if (Metar.SkyCondition != null)
            {
                var sb = new StringBuilder();
                var rows = 0;
                // Each layer is formatted with the cloud-unit setting and placed on its own line,
                // and rows counts the layers.
                foreach (var sc in Metar.SkyCondition)
                {
                    sb.AppendFormat("{0}\n", sc.ToString(Settings.MetricClouds));
                    rows++;
                }

                // With more than one layer, both the root and the cloud row grow by 20 per layer.
                // For example, 3 layers add 60 to the root height and set the row to 160; a single
                // layer keeps the XAML heights.
                if (rows > 1)
                {
                    LayoutRoot.Height = LayoutRoot.Height + (20 * rows);

                    rowClouds.Height = new GridLength(100 + (20 * rows));
                }

                textBlockClouds.Text = sb.ToString();
            }
            else
            {
                textBlockClouds.Text = "Not reported";
            }

            // show the metar
            Visibility = Visibility.Visible;
        }
    }
}
