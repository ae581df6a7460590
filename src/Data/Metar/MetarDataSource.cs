/*
 * Maps a data_source XML element for XmlSerializer, reading its name attribute into Name.
 */
using System.Xml.Serialization;

namespace PriroRel.Data.Metar
{
    [XmlType(AnonymousType = true)]
    [XmlRoot(ElementName = "data_source", Namespace = "", IsNullable = false)]
    public class MetarDataSource
    {
        [XmlAttribute("name")]
        public string Name { get; set; }
    }
}
