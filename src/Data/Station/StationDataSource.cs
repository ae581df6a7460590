/*
 * Maps a data_source element of station XML, reading only its name attribute into Name.
 */
using System.Xml.Serialization;

namespace PriroRel.Data.Station
{
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "data_source", Namespace = "", IsNullable = false)]
    public class StationDataSource
    {
        [XmlAttribute("name")]
        public string Name { get; set; }
    }
}
