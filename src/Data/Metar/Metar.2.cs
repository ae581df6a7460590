using System;
using System.Device.Location;
using System.Xml.Serialization;

namespace PriroRel.Data.Metar
{
    /// <summary>
    /// Display model for one observation, built from parsed MetarData and carrying app-side fields
    /// such as LastViewed and IsNew.
    /// </summary>
    public class Metar
    {
        public Metar()
        {
            // An empty GeoCoordinate is unknown, so Location rebuilds it from Latitude and
            // Longitude on first read.
            _location = new GeoCoordinate();
        }

        /// <summary>
        /// Copies the parsed fields; WindSpeedKt becomes nullable here but the source is not, so a
        /// value built this way is never null.
        /// </summary>
        public Metar(MetarData metarData)
        {
            RawText = metarData.RawText;
            StationId = metarData.StationId;
            ObservationTime = metarData.ObservationTime;
            Weather = metarData.Weather;
            Latitude = metarData.Latitude;
            Longitude = metarData.Longitude;
            FlightCategory = metarData.FlightCategory;
            AltimInHg = metarData.AltimInHg;
            CloudBaseFtAGL = metarData.CloudBaseFtAGL;
            DewpointC = metarData.DewpointC;
            MetarTypeString = metarData.MetarTypeString;
            VisibilityStatuteMi = metarData.VisibilityStatuteMi;
            WeatherString = metarData.WeatherString;

            SkyCondition = metarData.SkyCondition;
            SkyCover = metarData.SkyCover;

            TempC = metarData.TempC;
            WindDirDegrees = metarData.WindDirDegrees;
            WindGustKt = metarData.WindGustKt;
            WindSpeedKt = metarData.WindSpeedKt;

            // Built directly so Location does not depend on the lazy rebuild.
            _location = new GeoCoordinate
                            {
                                Latitude = metarData.Latitude,
                                Longitude = metarData.Longitude
                            };

            //Other important properties
            LastViewed = DateTime.Now;
            // Both timestamps start at construction time, not observation time.
            LastFetched = DateTime.Now;
            IsNew = true;
        }

        #region MetarData

        public String RawText { get; set; }

        public String StationId { get; set; }

        public DateTime ObservationTime { get; set; }

        public String Weather { get; set; }

        public Double Latitude { get; set; }

        public Double Longitude { get; set; }

        public MetarFlightCategory FlightCategory { get; set; }

        private GeoCoordinate _location;

        /// <summary>
        /// Rebuilds from the latitude and longitude properties whenever the stored coordinate is
        /// missing or unknown, for example after deserialization.
        /// </summary>
        public GeoCoordinate Location
        {
            get
            {
                if (_location == null)
                {
                    _location = new GeoCoordinate();
                }
                if (_location.IsUnknown)
                {
                    _location = new GeoCoordinate
                                    {
                                        Latitude = Latitude,
                                        Longitude = Longitude
                                    };
                }
                return _location;
            }
            set { _location = value; }
        }

        public Double Distance { get; set; }

        public Single? TempC { get; set; }

        public Int32 WindDirDegrees { get; set; }

        public Int32? WindSpeedKt { get; set; }

        public Single? VisibilityStatuteMi { get; set; }

        public Double? DewpointC { get; set; }

        public String WeatherString { get; set; }

        public Int32 WindGustKt { get; set; }

        [XmlArrayItem("SkyCondition")]
        public MetarSkyCondition[] SkyCondition { get; set; }

        public String SkyCover { get; set; }

        public Single CloudBaseFtAGL { get; set; }

        public Single AltimInHg { get; set; }

        public String MetarTypeString { get; set; }

        public String WxString { get; set; }

        #endregion

        public DateTime LastViewed { get; set; }

        public DateTime LastFetched { get; set; }

        public Boolean IsNew { get; set; }
    }
}
