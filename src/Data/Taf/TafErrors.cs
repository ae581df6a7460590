/*
 * XML binding for an errors element, mapping the text of its error child to Error.
 */
using System.Xml.Serialization;

namespace PriroRel.Data.Taf
{
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(ElementName = "errors", Namespace = "", IsNullable = false)]
    public class TafErrors
    {
        #region Properties & indexers
        
        [XmlElementAttribute("error")]
        public string Error { get; set; }

        #endregion
    }
}
