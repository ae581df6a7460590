/*
 * Maps one temperature XML element with no namespace onto a class whose four attributes become
 * properties; valid_time is kept as a string, not parsed.
 */
using System.Device.Location;
using System.Xml.Serialization;

namespace PriroRel.Data.Taf
{
	[XmlRoot( ElementName = "temperature", Namespace = "", IsNullable = false ), XmlType( AnonymousType = true )]
	public class TafTemperature
	{
		[XmlAttribute( "valid_time" )]
		public string ValidTime { get; set; }
		[XmlAttribute( "sfc_temp_c" )]
		public float SfcTempC { get; set; }
		[XmlAttribute( "max_temp_c" )]
		public float MaxTempC { get; set; }
		[XmlAttribute( "min_temp_c" )]
		public float MinTempC { get; set; }
	}
}
