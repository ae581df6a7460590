using System.Xml.Serialization;

namespace PriroRel.Data.Metar
{
	/// <summary>
	/// Represents a AWC METAR quality control flags object.
	/// </summary>
	[XmlType(AnonymousType = true)]
	[XmlRoot(ElementName = "quality_control_flags", Namespace = "", IsNullable = false)]
	public class MetarQualityControlFlags
	{
		/// <summary>
		/// Gets or sets the corrected.
		/// </summary>
		/// <value>
		/// The corrected.
		/// </value>
		[XmlElement(ElementName = "corrected")]
		public string Corrected { get; set; }

		/// <summary>
		/// Gets or sets the automatic.
		/// </summary>
		/// <value>
		/// The automatic.
		/// </value>
		[XmlElement(ElementName = "auto")]
		public string Auto { get; set; }

		/// <summary>
		/// Gets or sets the automatic station.
		/// </summary>
		/// <value>
		/// The automatic station.
		/// </value>
		[XmlElement(ElementName = "auto_station")]
		public string AutoStation { get; set; }

		/// <summary>
		/// Gets or sets the maintenance indicator on.
		/// </summary>
		/// <value>
		/// The maintenance indicator on.
		/// </value>
		[XmlElement(ElementName = "maintenance_indicator_on")]
		public string MaintenanceIndicatorOn { get; set; }

		/// <summary>
		/// Gets or sets the no signal.
		/// </summary>
		/// <value>
		/// The no signal.
		/// </value>
		[XmlElement(ElementName = "no_signal")]
		public string NoSignal { get; set; }

		/// <summary>
		/// Gets or sets the lightning sensor off.
		/// </summary>
		/// <value>
		/// The lightning sensor off.
		/// </value>
		[XmlElement(ElementName = "lightning_sensor_off")]
		public string LightningSensorOff { get; set; }

		/// <summary>
		/// Gets or sets the freezing rain sensor off.
		/// </summary>
		/// <value>
		/// The freezing rain sensor off.
		/// </value>
		[XmlElement(ElementName = "freezing_rain_sensor_off")]
		public string FreezingRainSensorOff { get; set; }

		/// <summary>
		/// Gets or sets the present weather sensor off.
		/// </summary>
		/// <value>
		/// The present weather sensor off.
		/// </value>
		[XmlElement(ElementName = "present_weather_sensor_off")]
		public string PresentWeatherSensorOff { get; set; }
	}
}
