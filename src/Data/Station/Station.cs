/*
 * Maps a station XML element into fields through XmlSerializer attributes and derives a
 * GeoCoordinate from its latitude and longitude.
 */
using PriroRel.Data;
using System.Device.Location;
using System.Xml.Serialization;

namespace PriroRel.Data.Station {
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="station", Namespace="", IsNullable=false)]
    public class Station {
        
        [XmlElement("station_id")]
        public string StationId { get; set; }

        [XmlElement("wmo_id")]
        public string WmoId { get; set; }

        [XmlElement("latitude")]
        public float Latitude { get; set; }

        [XmlElement("longitude")]
        public float Longitude { get; set; }

        [XmlElement("elevation_m")]
        public float ElevationM { get; set; }

        [XmlElement("site")]
        public string Site { get; set; }

        [XmlElement("state")]
        public string State { get; set; }

        [XmlElement("country")]
        public string Country { get; set; }

        [XmlElement("site_type")]
        public StationSiteType SiteType { get; set; }

        [XmlIgnore]
        public GeoCoordinate Location
        {
            get
            {
                try {
                    // A new GeoCoordinate is built on every read. GeoCoordinate throws when
                    // latitude falls outside -90..90 or longitude outside -180..180; such values
                    // yield null instead.
                    return new GeoCoordinate(Latitude, Longitude);
                }
                catch {
                    return null;
                }
            }
        }
    }
}
