/*
 * Shows one TAF forecast period as a card in the user's chosen units. A caller sets Taf, Forecast,
 * Count and optionally Settings and Raw, then calls Initialize, which fills each text block from
 * the forecast. Rows for visibility and pressure, temperature, turbulence and icing collapse to
 * zero height when they have no data, and each collapse takes 100 off the card's total height.
 * Extra cloud layers make the card taller. The control starts collapsed, and Initialize and the
 * Raw setter decide together whether it appears, so that with raw mode on only a control whose
 * Count is 0 is shown.
 */
namespace PriroRel.Controls
{
    using PriroRel.Data;
    using PriroRel.Data.Taf;
    using System;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// User control used to display a TAF forecast.
    /// </summary>
    public partial class ForecastControl : UserControl
    {
        /// <summary>
        /// Flag indicating if this object has been initialized.
        /// </summary>
        private bool _isInitialized;

        /// <summary>
        /// Gets or sets the number of items in the TAF's list.
        /// </summary>
        public int Count { private get; set; }

        /// <summary>
        /// Gets or sets the TAF object that is being iterated over.
        /// </summary>
        public Taf Taf { private get; set; }

        /// <summary>
        /// Gets or sets the TAF particular forecast object.
        /// </summary>
        public TafForecast Forecast { private get; set; }

        /// <summary>
        /// Gets or sets the settings object containing user preferences.
        /// </summary>
        public Settings Settings { private get; set; }

        /// <summary>
        /// Bool for if we are using raw data or not.
        /// </summary>
        private bool _raw;

        /// <summary>
        /// Gets or sets a flag indicating whether to display raw or formatted data.
        /// </summary>
        public bool Raw
        {
            get { return _raw; }
            set
            {
                _raw = value;
                                
                // Visibility and opacity are set together, so the four raw-mode elements are
                // either fully shown at opacity 1.0 or collapsed at opacity 0.0.
                Visibility visibility;
                double opacity;

                if (_raw)
                {
                    visibility = Visibility.Visible;
                    opacity = 1.0;
                }
                else
                {
                    visibility = Visibility.Collapsed;
                    opacity = 0.0;
                }
                
                this.textBlockRaw.Visibility = visibility;
                this.imageRaw.Visibility = visibility;
                this.rectangleRaw.Visibility = visibility;
                this.textBlockRawLabel.Visibility = visibility;

                this.textBlockRaw.Opacity = opacity;
                this.imageRaw.Opacity = opacity;
                this.rectangleRaw.Opacity = opacity;
                this.textBlockRawLabel.Opacity = opacity;

                // update the visibility for grid we are in
                if (_isInitialized && this.Count > 0)
                {
                    // Only after Initialize has run, and only for a control with a positive Count,
                    // does raw mode hide the whole card. Before initialization this decision is
                    // left to the end of Initialize, which reads _raw.
                    this.Visibility = _raw ? Visibility.Collapsed : Visibility.Visible;
                }
            }
        }
        
        /// <summary>
        /// Constructor that initializes the UI components.
        /// </summary>
        public ForecastControl()
        {
            // The card stays collapsed until Initialize or the Raw setter chooses to show it, so a
            // card that was never filled takes no space.
            this.Visibility = Visibility.Collapsed;
            this.InitializeComponent();
        }

        /// <summary>
        /// Initializes the control data.
        /// </summary>
        public void Initialize()
        {
            ////////
            // The settings need to be created otherwise nothing will be visible
            // nor will we be able to use the preferences that error checking
            // was done for.
            ////////
            if (this.Settings == null)
            {
                // Falls back to the stored settings when the caller supplied none; every unit
                // choice below reads this object.
                this.Settings = Settings.Load();
            }

            /////
            // first things first, load the raw data which
            // we will need at some point
            /////
            this.textBlockRaw.Text = this.Taf.RawText;

            ///////
            // we will need this time and date for the 12 hour format
            ///////
            System.DateTime dateFrom = DateTime.Now;
            System.DateTime dateTo = DateTime.Now;
            
            // if we are not in the Prob mode then we have to change the date and time information
            if (Forecast.ChangeIndicatorText != "PROB")
            {
                ////
                // Solid time range
                ////
                if (this.Settings.MetricTime)
                {
                    // In 24-hour layout, a period from 5 March 14:00 to 20:00 reads as the change
                    // indicator followed by "05 Mar, 14:00 to 05 Mar, 20:00". Trim drops the
                    // leading space when the indicator formats as empty.
                    this.textBlockTimeRange.Text = string.Format("{0} {1:dd MMM, HH:mm} to {2:dd MMM, HH:mm}", this.Forecast.ChangeIndicator, this.Forecast.FcstTimeFrom, this.Forecast.FcstTimeTo).Trim();
                }
                else
                {
                    dateFrom = this.Forecast.FcstTimeFrom;
                    dateTo = this.Forecast.FcstTimeTo;
                    // In 12-hour layout, hh gives the hour on a 1–12 clock, and the AM/PM
                    // designator from ToString("tt") is lowercased and appended. So 14:30 becomes
                    // "02:30" followed by the lowercased designator, such as "pm" under an English
                    // culture.
                    this.textBlockTimeRange.Text = string.Format("{0} {1:MMM dd, hh:mm}{2} to {3:MMM dd, hh:mm}{4}", this.Forecast.ChangeIndicator, this.Forecast.FcstTimeFrom, dateFrom.ToString("tt").ToLower(), this.Forecast.FcstTimeTo, dateTo.ToString("tt").ToLower()).Trim();
                }
            }
            else
            {
                /////
                // "traveling" time range
                /////
                if (this.Settings.MetricTime)
                {
                    // The probability branch inserts the percentage right after the indicator; for
                    // example, a Probability of 30 puts "30%" before the time range.
                    this.textBlockTimeRange.Text = string.Format("{0} {1}% {2:dd MMM, HH:mm} to {3:dd MMM, HH:mm}", this.Forecast.ChangeIndicator, this.Forecast.Probability, this.Forecast.FcstTimeFrom, this.Forecast.FcstTimeTo).Trim();
                }
                else
                {
                    dateFrom = this.Forecast.FcstTimeFrom;
                    dateTo = this.Forecast.FcstTimeTo;
                    this.textBlockTimeRange.Text = string.Format("{0} {1}% {2:MMM dd, hh:mm}{3} to {4:MMM dd, hh:mm}{5}", this.Forecast.ChangeIndicator, this.Forecast.Probability, this.Forecast.FcstTimeFrom, dateFrom.ToString("tt").ToLower(), this.Forecast.FcstTimeTo, dateTo.ToString("tt").ToLower()).Trim();
                }
            }

            //////////
            // wind info
            //////////
            if (this.Forecast.WindSpeedKt > 0 && this.Forecast.WindSpeedKt != null)
            {
                // Only a positive direction turns the windsock to that heading. A direction of
                // zero or less shows "VRB", shifts the text's margin and sets the windsock's
                // opacity to 0.
                if (this.Forecast.WindDirDegrees > 0)
                {
                    this.textBlockWindAngle.Text = string.Format("{0}º", this.Forecast.WindDirDegrees);
                    Utils.AnimateWindSock(this.imageWindSock, this.Forecast.WindDirDegrees);
                }
                else
                {
                    this.textBlockWindAngle.Text = "VRB";
                    this.textBlockWindAngle.Margin = new Thickness(10, 5, 0, 0);
                    this.imageWindSock.Visibility = Visibility.Collapsed;
                    this.imageWindSock.Opacity = 0;
                }

                // The speed is shown in knots exactly as given, so 12 becomes "12 knts".
                this.textBlockWindSpeed.Text = string.Format("{0} knts", this.Forecast.WindSpeedKt);

                // reset
                this.textBlockWindAngle.Visibility = Visibility.Visible;
                this.imageWindSock.Visibility = Visibility.Visible;
                this.textBlockWindSpeed.Visibility = Visibility.Visible;

                // The gust line is only filled in and made visible when a gust above zero is
                // forecast; otherwise it keeps whatever state it already had.
                if (this.Forecast.WindGustKt > 0)
                {
                    this.textBlockWindSpeedGusts.Text = string.Format("{0} gusts", this.Forecast.WindGustKt);
                    this.textBlockWindSpeedGusts.Visibility = Visibility.Visible;
                }
            }
            else
            {
                // IF WIND SPEED EQUALS THIS THEN THERE IS NO WIND
                if (this.Forecast.WindSpeedKt == 0 && this.Forecast.WindSpeedKt != null)
                {
                    // A speed of exactly zero means calm, while a null speed falls through to the
                    // not-reported branch below.
                    this.textBlockWindAngle.Text = "Wind calm";
                    this.textBlockWindAngle.Margin = new Thickness(10, 5, 0, 0);
                    this.textBlockWindAngle.Visibility = Visibility.Visible;
                }
                else
                {
                    this.textBlockWindAngle.Text = "Wind not reported";
                    // The longer message spans two grid columns instead of one.
                    Grid.SetColumnSpan(this.textBlockWindAngle, 2);
                    this.textBlockWindAngle.Margin = new Thickness(10, 5, 0, 0);
                    this.textBlockWindAngle.Visibility = Visibility.Visible;
                }
            }

            //////
            // visibility info
            //////
            if (this.Forecast.VisibilityStatuteMi != null)
            {
                if (this.Settings.MetricVisibility)
                {
                    // Metric output converts miles to kilometres, and the 0.# format keeps at most
                    // one decimal, so 10.0 prints as "10".
                    this.textBlockVisibility.Text = string.Format("{0:0.#} km", Utils.MilesToKilometers(this.Forecast.VisibilityStatuteMi));
                }
                else
                {
                    // Only exactly 1.0 takes the singular, so 1 reads "1 mile" while 0.5 reads
                    // "0.5 miles".
                    string s = this.Forecast.VisibilityStatuteMi == 1.0f ? string.Empty : "s";
                    this.textBlockVisibility.Text = string.Format("{0:0.#} mile{1}", this.Forecast.VisibilityStatuteMi, s);
                }
            }
            else
            {
                this.textBlockVisibility.Text = "Not reported";
            }

            /////
            // pressure info
            /////
            if (this.Forecast.AltimInHg != 0)
            {
                // A pressure of 0 is treated as not reported rather than as a reading.
                if (this.Settings.MetricPressure)
                {
                    // The 00.0 format keeps one decimal and at least two integer digits. Inches
                    // use 00.00 instead, so 29.92 prints as "29.92 inHg".
                    this.textBlockPressure.Text = string.Format("{0:00.0} mb", Utils.InHgToMbars(this.Forecast.AltimInHg));
                }
                else
                {
                    this.textBlockPressure.Text = string.Format("{0:00.00} inHg", this.Forecast.AltimInHg);
                }
            }
            else
            {
                this.textBlockPressure.Text = "Not reported";
            }

            /////
            // collapse the visibility and pressure rows if there are no readings
            /////
            if (this.Forecast.VisibilityStatuteMi == null && this.Forecast.AltimInHg == 0)
            {
                // The shared row collapses, taking 100 off the card's height, only when both
                // visibility and pressure are missing. If just one of them is missing, the row
                // stays and that value shows "Not reported".
                this.rowVisibilityAndPressure.Height = new GridLength(0);
                this.LayoutRoot.Height -= 100;
            }

            ////////
            // temperature info
            ////////
            if (this.Forecast.Temperature != null && this.Forecast.Temperature.Length > 0)
            {
                // Only the first temperature entry is shown. Fahrenheit values are converted from
                // the Celsius fields and then rounded to whole degrees by the 0 format.
                TafTemperature temperature = this.Forecast.Temperature[0];
                if (this.Settings.MetricTemperature)
                {
                    this.textBlockTemperatureSurface.Text = string.Format("{0:0}ºC", temperature.SfcTempC);
                    this.textBlockTemperatureMin.Text = string.Format("{0:0}ºC", temperature.MinTempC);
                    this.textBlockTemperatureMax.Text = string.Format("{0:0}ºC", temperature.MaxTempC);
                }
                else
                {
                    this.textBlockTemperatureSurface.Text = string.Format("{0:0}ºF", Utils.CelsiusToFahrenheit(temperature.SfcTempC));
                    this.textBlockTemperatureMin.Text = string.Format("{0:0}ºF", Utils.CelsiusToFahrenheit(temperature.MinTempC));
                    this.textBlockTemperatureMax.Text = string.Format("{0:0}ºF", Utils.CelsiusToFahrenheit(temperature.MaxTempC));
                }
            }
            else
            {
                // no temperature, also collapse
                this.rowTemperature.Height = new GridLength(0);
                // Each collapsed row removes 100 from LayoutRoot, so a forecast lacking
                // temperature, turbulence and icing ends up 300 shorter than the card's starting
                // height.
                this.LayoutRoot.Height -= 100;
            }

            /////
            // weather condition information
            /////
            this.textBlockWeather.Text = this.Forecast.Weather;

            /////
            // sky conditions information
            /////
            if (this.Forecast.SkyCondition != null)
            {
                // Each sky layer goes on its own line, rendered with the cloud unit setting, and i
                // counts the layers for the height adjustment below.
                StringBuilder sb = new StringBuilder();
                int i = 0;
                foreach (TafSkyCondition condition in this.Forecast.SkyCondition)
                {
                    sb.AppendFormat("{0}\n", condition.ToString(this.Settings.MetricClouds));
                    i++;
                }

                if (i > 1)
                {
                    // Beyond one layer, the card and the cloud row grow by 20 per layer. For
                    // example, three layers add 60 to the card and make the row 160 high. A single
                    // layer leaves the row as laid out.
                    this.LayoutRoot.Height += (20 * i);
                    this.rowClouds.Height = new GridLength(100 + (20 * i));
                }

                this.textBlockClouds.Text = sb.ToString();
            }
            else
            {
                this.textBlockClouds.Text = "Not reported";
            }

            /////
            // turbulence information
            /////
            if (this.Forecast.TurbulenceCondition != null && this.Forecast.TurbulenceCondition.Length > 0)
            {
                // Only the first turbulence entry is shown. An altitude of 0 ft above ground is
                // labelled "Surface", and other altitudes follow the cloud unit setting, so that
                // same flag chooses feet or metres here.
                TafTurbulenceCondition condition = this.Forecast.TurbulenceCondition[0];
                this.textBlockTurbulence.Text = string.Format("{0}", condition.TurbulenceIntensity);

                if (condition.TurbulenceMinAltFtAgl == 0)
                {
                    this.textBlockTurbulenceMin.Text = "Surface";
                }
                else
                {
                    if (this.Settings.MetricClouds)
                    {
                        this.textBlockTurbulenceMin.Text = string.Format("{0} m", Utils.FeetToMeters(condition.TurbulenceMinAltFtAgl));
                    }
                    else
                    {
                        this.textBlockTurbulenceMin.Text = string.Format("{0} ft", condition.TurbulenceMinAltFtAgl);
                    }
                }

                if (condition.TurbulenceMaxAltFtAgl == 0)
                {
                    this.textBlockTurbulenceMax.Text = "Surface";
                }
                else
                {
                    if (this.Settings.MetricClouds)
                    {
                        this.textBlockTurbulenceMax.Text = string.Format("{0} m", Utils.FeetToMeters(condition.TurbulenceMaxAltFtAgl));
                    }
                    else
                    {
                        this.textBlockTurbulenceMax.Text = string.Format("{0} ft", condition.TurbulenceMaxAltFtAgl);
                    }
                }
            }
            else
            {
                // no turbulence, also collapse
                this.rowTurbulence.Height = new GridLength(0);
                this.LayoutRoot.Height -= 100;
            }

            /////
            // icing information
            /////
            if (this.Forecast.IcingCondition != null && this.Forecast.IcingCondition.Length > 0)
            {
                // Icing follows the turbulence pattern: it uses only the first entry and switches
                // units on the cloud setting. Only the lower bound is labelled "Surface" when it
                // is 0.
                TafIcingCondition condition = this.Forecast.IcingCondition[0];
                this.textBlockIcing.Text = string.Format("{0}", condition.IcingIntensity);

                if (condition.IcingMinAltFtAgl == 0)
                {
                    this.textBlockIcingMin.Text = "Surface";
                }
                else
                {
                    if (this.Settings.MetricClouds)
                    {
                        this.textBlockIcingMin.Text = string.Format("{0} m", Utils.FeetToMeters(condition.IcingMinAltFtAgl));
                    }
                    else
                    {
                        this.textBlockIcingMin.Text = string.Format("{0} ft", condition.IcingMinAltFtAgl);
                    }
                }

                if (this.Settings.MetricClouds)
                {
                    this.textBlockIcingMax.Text = string.Format("{0} m", Utils.FeetToMeters(condition.IcingMaxAltFtAgl));
                }
                else
                {
                    this.textBlockIcingMax.Text = string.Format("{0} ft", condition.IcingMaxAltFtAgl);
                }
            }
            else
            {
                // no icing, also collapse
                this.rowIcing.Height = new GridLength(0);
                this.LayoutRoot.Height -= 100;
            }

            // Marks the card ready so that later Raw changes may hide or show it. The card is then
            // shown when Count is 0 or raw mode is off, and is otherwise left collapsed.
            this._isInitialized = true;
            if (this.Count == 0 || !this._raw)
            {
                this.Visibility = Visibility.Visible;
            }
        }
    }
}
