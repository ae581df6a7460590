using System.Xml.Serialization;

namespace PriroRel.Data.Station
{
	/// <summary>
	/// Represents a AWC station response.
	/// </summary>
	[XmlType(AnonymousType = true)]
	[XmlRoot(ElementName = "data", Namespace = "", IsNullable = false)]
	public class StationData
	{
		/// <summary>
		/// Gets or sets the station.
		/// </summary>
		/// <value>
		/// The station.
		/// </value>
		[XmlElement(ElementName = "Station")]
		public Station[] Station { get; set; }

		/// <summary>
		/// Gets or sets the number results.
		/// </summary>
		/// <value>
		/// The number results.
		/// </value>
		[XmlAttribute("num_results")]
		public int NumResults { get; set; }
	}
}
