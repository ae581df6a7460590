/*
 * Maps the warnings element, keeping the warning child as one text value.
 */
using System.Xml.Serialization;

namespace PriroRel.Data.Metar
{
    [XmlRoot(ElementName = "warnings", Namespace = "", IsNullable = false)]
    [XmlType(AnonymousType = true)]
    public class MetarWarnings
    {
        [XmlElement("warning")]
        public string Warning { get; set; }
    }
}
