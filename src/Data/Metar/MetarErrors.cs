/*
 * Maps an errors XML element to an object, with the text of its error child element read into
 * Error.
 */
using PriroRel.Data;
using System.Xml.Serialization;

namespace PriroRel.Data.Metar {
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="errors", Namespace="", IsNullable=false)]
    public class MetarErrors {
        [XmlElement("error")]
        public string Error { get; set; }
    }
}
