/*
 * Maps a request element of METAR XML, reading only its type attribute into Type.
 */
using System.Xml.Serialization;

namespace PriroRel.Data.Metar
{
    [XmlRoot(ElementName = "request", Namespace = "", IsNullable = false)]
    [XmlType(AnonymousType = true)]
    public class MetarRequest
    {
        [XmlAttribute("type")]
        public string Type { get; set; }
    }
}
