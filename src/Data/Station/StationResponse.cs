/*
 * Root envelope for station query results, read by StationProxy through Serializer. It has the
 * same shape and root name as the METAR envelope. Version defaults to "1.0" in both the
 * constructor and DefaultValue, so an unchanged value is left out when serializing.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace PriroRel.Data.Station
{
    [XmlRoot(ElementName = "response", Namespace = "", IsNullable = false)]
    [XmlType(AnonymousType = true)]
    public class StationResponse
    {
        public StationResponse()
        {
            Version = "1.0";
        }

        [XmlAttribute("version")]
        [DefaultValue("1.0")]
        public string Version { get; set; }

        [XmlElement("request_index")]
        public int RequestIndex { get; set; }

        [XmlElement("data_source")]
        public StationDataSource DataSource { get; set; }

        [XmlElement("request")]
        public StationRequest Request { get; set; }

        [XmlElement("errors")]
        public StationErrors Errors { get; set; }

        [XmlElement("warnings")]
        public StationWarnings Warnings { get; set; }

        [XmlElement("time_taken_ms")]
        public int TimeTakenMs { get; set; }

        [XmlElement("data")]
        public StationData Data { get; set; }
    }
}
