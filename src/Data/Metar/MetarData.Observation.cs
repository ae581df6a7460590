/*
 * Holds one METAR observation as read from XML, together with the flight-category enum.
 * Temperature and dew point are nullable so an absent reading stays distinct from zero, and sky
 * layers form an array.
 */
using System;
using System.Device.Location;
using System.Xml.Serialization;

namespace PriroRel.Data.Metar
{
    /// <summary>
    /// Taf and Unknown sit beside the four flight-rule categories; the METAR card gives a colour
    /// only to those four.
    /// </summary>
    public enum MetarFlightCategory
    {
        Vfr,
        Mvfr,
        Ifr,
        Lifr,
        Taf,
        Unknown
    }

    public partial class MetarData
    {
        # region MetarData

        public String RawText { get; set; }

        public String StationId { get; set; }

        public DateTime ObservationTime { get; set; }

        public String Weather { get; set; }

        public Double Latitude { get; set; }

        public Double Longitude { get; set; }

        public MetarFlightCategory FlightCategory { get; set; }

        public Single? TempC { get; set; }

        public Int32 WindDirDegrees { get; set; }

        public Int32 WindSpeedKt { get; set; }

        public Single VisibilityStatuteMi { get; set; }

        public Double? DewpointC { get; set; }

        public String WeatherString { get; set; }

        public Int32 WindGustKt { get; set; }

        /// <summary>
        /// Each element of the array is serialized as a SkyCondition element.
        /// </summary>
        [XmlArrayItem("SkyCondition")]
        public MetarSkyCondition[] SkyCondition { get; set; }

        public String SkyCover { get; set; }

        public Single CloudBaseFtAGL { get; set; }

        public Single AltimInHg { get; set; }

        public String MetarTypeString { get; set; }

        public String WxString { get; set; }

        #endregion
    }
}
