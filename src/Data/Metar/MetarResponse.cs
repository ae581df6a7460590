/*
 * Root envelope for METAR query results. It shares the root name "response" with the station
 * envelope, so the type passed to the deserializer decides which shape is read. The constructor
 * sets Version to the same value as DefaultValue, so serializing an unchanged object leaves the
 * version attribute out.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace PriroRel.Data.Metar
{
    [XmlRoot(ElementName = "response", Namespace = "", IsNullable = false)]
    [XmlType(AnonymousType = true)]
    public class MetarResponse
    {
        public MetarResponse()
        {
            Version = "1.2";
        }

        [XmlElement("request_index")]
        public int RequestIndex { get; set; }

        [XmlElement("data_source")]
        public MetarDataSource DataSource { get; set; }

        [XmlElement("request")]
        public MetarRequest Request { get; set; }

        [XmlElement("errors")]
        public MetarErrors Errors { get; set; }

        [XmlElement("warnings")]
        public MetarWarnings Warnings { get; set; }

        [XmlElement("time_taken_ms")]
        public int TimeTakenMs { get; set; }

        [XmlElement("data")]
        public MetarData Data { get; set; }

        [XmlAttribute("version")]
        [DefaultValue("1.2")]
        public string Version { get; set; }
    }
}
