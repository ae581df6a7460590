using System.Xml.Serialization;

namespace PriroRel.Data.Taf
{
	/// <summary>
	/// Represents a AWC TAF data source attribute.
	/// </summary>
	[XmlType(AnonymousType = true)]
	[XmlRoot(ElementName = "data_source", Namespace = "", IsNullable = false)]
	public class TafDataSource
	{
		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>
		/// The name.
		/// </value>
		[XmlAttribute("name")]
		public string Name { get; set; }
	}
}
