/*
 * Maps the site_type element, where each child marks one kind of observing site. A property stays
 * null when its child element is absent, so a null check tells which types a station lists.
 */
using System.Xml.Serialization;

namespace PriroRel.Data.Station
{
    [XmlRoot(ElementName = "site_type", Namespace = "", IsNullable = false)]
    [XmlType(AnonymousType = true)]
    public class StationSiteType
    {
        [XmlElement("METAR")]
        public object Metar { get; set; }

        [XmlElement("NEXRAD")]
        public object Nexrad { get; set; }

        [XmlElement("rawinsonde")]
        public object Rawinsonde { get; set; }

        [XmlElement("wind_profiler")]
        public object WindProfiler { get; set; }

        [XmlElement("WFO_office")]
        public object WfoOffice { get; set; }

        [XmlElement("TAF")]
        public object Taf { get; set; }

        [XmlElement("SYNOPS")]
        public object Synops { get; set; }
    }
}
