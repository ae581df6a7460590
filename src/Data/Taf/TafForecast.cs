/*
 * Maps one forecast element of a TAF XML response. Times, the change indicator and weather are
 * kept as raw text, and decoded forms are exposed through properties the serializer ignores.
 * Repeated sky, turbulence, icing and temperature elements become arrays with one entry per
 * element.
 */
using System.Xml.Serialization;

namespace PriroRel.Data.Taf
{
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "forecast", Namespace = "", IsNullable = false)]
    public class TafForecast
    {
        [XmlElement("fcst_time_from")]
        public string FcstTimeFromText { get; set; }

        [XmlIgnore]
        public System.DateTime FcstTimeFrom
        {
            // Converted from the stored text on every read, so it always follows FcstTimeFromText.
            get { return Utils.ToDateTime(FcstTimeFromText); }
        }

        [XmlElement("fcst_time_to")]
        public string FcstTimeToText { get; set; }

        [XmlIgnore]
        public System.DateTime FcstTimeTo
        {
            // Like FcstTimeFrom, this is recomputed from FcstTimeToText on each read.
            get { return Utils.ToDateTime(FcstTimeToText); }
        }

        [XmlElement("change_indicator")]
        public string ChangeIndicatorText { get; set; }

        [XmlIgnore]
        public string ChangeIndicator
        {
            get
            {
                // Only the four known codes are expanded to words; any other value, null included,
                // gives an empty string. For example, TEMPO gives Temporary.
                switch (ChangeIndicatorText)
                {
                    case "FM":
                        return "From";
                    case "TEMPO":
                        return "Temporary";
                    case "BECMG":
                        return "Becoming";
                    case "PROB":
                        return "Probability";
                }

                return string.Empty;
            }
        }

        [XmlElement("time_becoming")]
        public string TimeBecoming { get; set; }

        [XmlElement("probability")]
        public int Probability { get; set; }

        [XmlElement("wind_dir_degrees")]
        public short WindDirDegrees { get; set; }

        /// <summary>
        /// Nullable, so a forecast without a wind speed element stays null instead of reading as
        /// zero.
        /// </summary>
        [XmlElement("wind_speed_kt")]
        public int? WindSpeedKt { get; set; }

        [XmlElement("wind_gust_kt")]
        public int WindGustKt { get; set; }

        [XmlElement("wind_shear_hgt_ft_agl")]
        public short WindShearHgtFtAgl { get; set; }

        [XmlElement("wind_shear_dir_degrees")]
        public short WindShearDirDegrees { get; set; }

        [XmlElement("wind_shear_speed_kt")]
        public int WindShearSpeedKt { get; set; }

        /// <summary>
        /// Nullable for the same reason, so missing visibility stays null.
        /// </summary>
        [XmlElement("visibility_statute_mi")]
        public float? VisibilityStatuteMi { get; set; }

        [XmlElement("altim_in_hg")]
        public float AltimInHg { get; set; }

        [XmlElement("vert_vis_ft")]
        public short VertVisFt { get; set; }

        [XmlElement("wx_string")]
        public string WxString { get; set; }

        [XmlIgnore]
        public string Weather
        {
            // Decoded from WxString on each read; nothing is cached.
            get { return WeatherDecoder.Decode(WxString); }
        }

        [XmlElement("not_decoded")]
        public string NotDecoded { get; set; }

        [XmlElement("sky_condition")]
        public TafSkyCondition[] SkyCondition { get; set; }

        [XmlElement("turbulence_condition")]
        public TafTurbulenceCondition[] TurbulenceCondition { get; set; }

        [XmlElement("icing_condition")]
        public TafIcingCondition[] IcingCondition { get; set; }

        [XmlElement("temperature")]
        public TafTemperature[] Temperature { get; set; }
    }
}
