namespace PriroRel.Data.Taf
{
    using System.Xml.Serialization;

    /// <summary>
    /// Holds the request portion of the TAF
    /// </summary>
    [XmlType(AnonymousType = true)]
    [XmlRoot("request", Namespace = "", IsNullable = false)]
    public class TafRequest
    {
        /// <summary>
        /// Gets or sets the request type. For instance search by station
        /// </summary>
        [XmlAttribute("type")]
        public string Type { get; set; }
    }
}
