/*
 * XML mapping for an "errors" element whose "error" child is read as text.
 */
namespace PriroRel.Data.Station {
    using System.Xml.Serialization;

    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(ElementName = "errors", Namespace = "", IsNullable = false)]
    public class StationErrors {
        [XmlElementAttribute("error")]
        public string Error { get; set; }
    }
}
