/*
 * Root "data" element of a TAF response: each "TAF" child becomes an array entry, and
 * "num_results" is read from an attribute.
 */
namespace PriroRel.Data.Taf {
    using System.Xml.Serialization;

    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(ElementName = "data", Namespace = "", IsNullable = false)]
    public class TafData {
        [XmlElementAttribute("TAF")]
        public Taf[] Taf { get; set; }

        [XmlAttributeAttribute("num_results")]
        public int NumResults { get; set; }
    }
}
