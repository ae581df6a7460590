/*
 * Maps a TAF XML element into fields through XmlSerializer attributes. Each time is kept as its
 * raw text, and a matching DateTime property converts that text through Utils.ToDateTime on every
 * read. XmlIgnore keeps those derived properties out of serialization. Each repeated forecast
 * element becomes one entry in Forecast.
 */
using PriroRel.Data;
using System;
using System.Xml.Serialization;

namespace PriroRel.Data.Taf {
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="TAF", Namespace="", IsNullable=false)]
    public class Taf
    {
        [XmlElement("raw_text")]
        public string RawText { get; set; }

        [XmlElement("station_id")]
        public string StationId { get; set; }

        [XmlElement("issue_time")]
        public string IssueTimeText { get; set; }

        [XmlIgnore]
        public DateTime IssueTime
        {
            // The value is parsed again on each access rather than stored, so it always matches
            // the current IssueTimeText.
            get { return Utils.ToDateTime(IssueTimeText); }
        }

        [XmlElement("bulletin_time")]
        public string BulletinTimeText { get; set; }

        [XmlIgnore]
        public DateTime BulletinTime
        {
            get { return Utils.ToDateTime(BulletinTimeText); }
        }

        [XmlElement("valid_time_from")]
        public string ValidTimeFromText { get; set; }

        [XmlIgnore]
        public DateTime ValidTimeFrom
        {
            get { return Utils.ToDateTime(ValidTimeFromText); }
        }

        [XmlElement("valid_time_to")]
        public string ValidTimeToText { get; set; }

        [XmlIgnore]
        public DateTime ValidTimeTo
        {
            get { return Utils.ToDateTime(ValidTimeToText); }
        }

        [XmlElement("remarks")]
        public string Remarks { get; set; }

        [XmlElement("latitude")]
        public float Latitude { get; set; }

        [XmlElement("longitude")]
        public float Longitude { get; set; }

        [XmlElement("elevation_m")]
        public float ElevationM { get; set; }

        /// <summary>
        /// With XmlElement on an array, the forecast elements sit directly under TAF, with no
        /// wrapping element.
        /// </summary>
        [XmlElement("forecast")]
        public TafForecast[] Forecast { get; set; }
    }
}
