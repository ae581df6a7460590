/*
 * The root response element of a TAF request, read and written by XmlSerializer. It holds the
 * request index, timing, data source, request, errors, warnings and the returned data.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace PriroRel.Data.Taf
{
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "response", Namespace = "", IsNullable = false)]
    public class TafResponse
    {
        [XmlElement("request_index")]
        public int RequestIndex { get; set; }

        [XmlElement("data_source")]
        public TafDataSource DataSource { get; set; }

        [XmlElement("request")]
        public TafRequest Request { get; set; }

        [XmlElement("errors")]
        public TafErrors Errors { get; set; }

        [XmlElement("warnings")]
        public TafWarnings Warnings { get; set; }

        [XmlElement("time_taken_ms")]
        public int TimeTakenMs { get; set; }

        [XmlElement("data")]
        public TafData Data { get; set; }

        /// <summary>
        /// With DefaultValue, XmlSerializer leaves the attribute out when it equals "1.2". The
        /// constructor presets the same value, so a document without the attribute also reads as
        /// "1.2".
        /// </summary>
        [XmlAttribute("version"), DefaultValue("1.2")]
        public string Version { get; set; }

        public TafResponse()
        {
            Version = "1.2";
        }
    }
}
