/*
 * Maps one METAR element of an aviation weather XML response onto properties for XmlSerializer.
 * Read-only properties marked XmlIgnore derive typed values from the raw text fields on each read.
 * Two comparers sort reports by parsed observation time or by station id.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PriroRel.Data.Metar
{
    [XmlRoot(ElementName = "METAR", Namespace = "", IsNullable = false)]
    [XmlType(AnonymousType = true)]
    public partial class Metar
    {
        [XmlElement("raw_text")]
        public string RawText { get; set; }

        [XmlElement("station_id")]
        public string StationId { get; set; }

        [XmlElement("observation_time")]
        public string ObservationTimeText { get; set; }

        /// <summary>
        /// DateTime.TryParse uses the current culture; null or unparsable text gives
        /// DateTime.MinValue, so such reports sort before all others by time.
        /// </summary>
        [XmlIgnore]
        public DateTime ObservationTime
        {
            get
            {
                DateTime value;
                if (!DateTime.TryParse(ObservationTimeText, out value))
                    value = DateTime.MinValue;
                return value;
            }
        }

        [XmlElement("latitude")]
        public float Latitude { get; set; }

        [XmlElement("longitude")]
        public float Longitude { get; set; }

        /// <summary>
        /// On the nullable fields a missing element leaves null, while on the non-nullable fields a
        /// missing element reads as 0, which looks the same as a reported zero.
        /// </summary>
        [XmlElement("temp_c")]
        public float? TempC { get; set; }

        [XmlElement("dewpoint_c")]
        public float? DewpointC { get; set; }

        [XmlElement("wind_dir_degrees")]
        public int WindDirDegrees { get; set; }

        [XmlElement("wind_speed_kt")]
        public int? WindSpeedKt { get; set; }

        [XmlElement("wind_gust_kt")]
        public int WindGustKt { get; set; }

        [XmlElement("visibility_statute_mi")]
        public float? VisibilityStatuteMi { get; set; }

        [XmlElement("altim_in_hg")]
        public float AltimInHg { get; set; }

        [XmlElement("sea_level_pressure_mb")]
        public float SeaLevelPressureMb { get; set; }

        [XmlElement("quality_control_flags")]
        public MetarQualityControlFlags QualityControlFlags { get; set; }

        [XmlElement("wx_string")]
        public string WxString { get; set; }

        /// <summary>
        /// This is decoded again on each read; a null, empty or "NSW" weather string gives "No
        /// significant reported".
        /// </summary>
        [XmlIgnore]
        public string Weather
        {
            get { return WeatherDecoder.Decode(WxString); }
        }

        [XmlElement("sky_condition")]
        public MetarSkyCondition[] SkyCondition { get; set; }

        [XmlElement("flight_category")]
        public string FlightCategoryText { get; set; }
            
        /// <summary>
        /// Matching ignores case because of ToUpper, so "mvfr" gives Mvfr. Null, empty or any other
        /// text gives Unknown.
        /// </summary>
        [XmlIgnore]
        public MetarFlightCategory FlightCategory
        {
            get
            {
                var result = MetarFlightCategory.Unknown;

                if (!string.IsNullOrEmpty(FlightCategoryText))
                {
                    switch(FlightCategoryText.ToUpper())
                    {
                        case "VFR":
                            result = MetarFlightCategory.Vfr;
                            break;

                        case "MVFR":
                            result = MetarFlightCategory.Mvfr;
                            break;

                        case "IFR":
                            result = MetarFlightCategory.Ifr;
                            break;

                        case "LIFR":
                            result = MetarFlightCategory.Lifr;
                            break;
                    }
                }

                return result;
            }
        }

        [XmlElement("three_hr_pressure_tendency_mb")]
        public float ThreeHrPressureTendencyMb { get; set; }         

        [XmlElement("maxT_c")]
        public float MaxTc { get; set; }

        [XmlElement("minT_c")]
        public float MinTc { get; set; }

        [XmlElement("maxT24hr_c")]
        public float MaxT24HrC { get; set; }

        [XmlElement("minT24hr_c")]
        public float MinT24HrC { get; set; }

        [XmlElement("precip_in")]
        public float PrecipIn { get; set; }
         
        [XmlElement("pcp3hr_in")]
        public float Pcp3HrIn { get; set; }

        [XmlElement("pcp6hr_in")]
        public float Pcp6HrIn { get; set; }

        [XmlElement("pcp24hr_in")]
        public float Pcp24HrIn { get; set; }

        [XmlElement("snow_in")]
        public float SnowIn { get; set; }
        
        [XmlElement("vert_vis_ft")]
        public int VertVisFt { get; set; }

        [XmlElement("metar_type")]
        public string MetarType { get; set; }

        [XmlElement("elevation_m")]
        public float ElevationM { get; set; } 

        /// <summary>
        /// Uses the parsed time and the decoded category, so a bad time prints as DateTime.MinValue
        /// and an unknown category prints as Unknown.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} at {1} reporting {2}", StationId, ObservationTime, FlightCategory);
        }
    }

    /// <summary>
    /// Sorts in ascending order of parsed observation time. Both arguments must be non-null because
    /// their properties are read directly.
    /// </summary>
    public class ObservationTimeMetarComparer : IComparer<Metar>
    {
        public int Compare(Metar x, Metar y)
        {
            return x.ObservationTime.CompareTo(y.ObservationTime);
        }
    }

    public class StationIdMetarComparer : IComparer<Metar>
    {
        public int Compare(Metar x, Metar y)
        {
            // string.CompareTo is culture-sensitive. x must have a non-null StationId, while a
            // null id on y compares as smaller.
            return x.StationId.CompareTo(y.StationId);
        }
    }
}
