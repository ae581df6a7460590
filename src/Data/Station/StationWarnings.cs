/*
 * XML mapping for a "warnings" element whose "warning" child is read as text.
 */
namespace PriroRel.Data.Station {
    using System.Xml.Serialization;

    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(ElementName = "warnings", Namespace = "", IsNullable = false)]
    public class StationWarnings {
        [XmlElementAttribute("warning")]
        public string Warning { get; set; }
    }
}
