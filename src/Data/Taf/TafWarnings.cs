/*
 * XML binding for a warnings element, mapping the text of its warning child element to Warning.
 */
using System.Xml.Serialization;

namespace PriroRel.Data.Taf
{
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(ElementName = "warnings", Namespace = "", IsNullable = false)]
    public class TafWarnings
    {
        #region Properties & indexers
        
        [XmlElementAttribute("warning")]
        public string Warning { get; set; }

        #endregion
    }
}
