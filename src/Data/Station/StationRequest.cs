/*
 * XML mapping for a "request" element; only its "type" attribute is read, as a string.
 */
namespace PriroRel.Data.Station {
    using System;
    using System.Xml.Serialization;

    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(ElementName = "request", Namespace = "", IsNullable = false)]
    public class StationRequest {
        [XmlAttributeAttribute("type")]
        public string Type { get; set; }
    }
}
