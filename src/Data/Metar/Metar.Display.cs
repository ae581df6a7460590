/*
 * Builds the stored Metar from a downloaded MetarData and keeps its map position. The copying
 * constructor converts a few fields into the forms this class holds: the observation time as
 * round-trip "o" text and the flight category as its enum name. It also stamps the result as new
 * and just fetched. Location is rebuilt from Latitude and Longitude whenever it is null or
 * unknown.
 */
using System;
using System.Device.Location;
using System.Xml.Serialization;

namespace PriroRel.Data.Metar
{
    public partial class Metar
    {
        public Metar()
        {
            // An empty GeoCoordinate is unknown, so the first read of Location rebuilds it from
            // Latitude and Longitude once those are set.
            _location = new GeoCoordinate();
        }

        public Metar(MetarData metarData)
        {
            RawText = metarData.RawText;
            StationId = metarData.StationId;
            ObservationTimeText = metarData.ObservationTime.ToString("o");
            WxString = metarData.WxString;
            // Coordinates are narrowed to float here, while the GeoCoordinate built below keeps
            // the full double values.
            Latitude = (float) metarData.Latitude;
            Longitude = (float) metarData.Longitude;
            FlightCategoryText = metarData.FlightCategory.ToString();
            AltimInHg = metarData.AltimInHg;
            CloudBaseFtAGL = metarData.CloudBaseFtAGL;
            DewpointC = (float?) metarData.DewpointC;
            MetarTypeString = metarData.MetarTypeString;
            VisibilityStatuteMi = metarData.VisibilityStatuteMi;
            WeatherString = metarData.WeatherString;

            SkyCondition = metarData.SkyCondition;
            SkyCover = metarData.SkyCover;

            TempC = metarData.TempC;
            WindDirDegrees = metarData.WindDirDegrees;
            WindGustKt = metarData.WindGustKt;
            WindSpeedKt = metarData.WindSpeedKt;

            _location = new GeoCoordinate
                            {
                                Latitude = metarData.Latitude,
                                Longitude = metarData.Longitude
                            };

            //Other important properties
            LastViewed = DateTime.Now;
            LastFetched = DateTime.Now;
            IsNew = true;
        }

        #region MetarData

        private GeoCoordinate _location;

        public GeoCoordinate Location
        {
            get
            {
                // Handles a location cleared to null through the setter, replacing it with an
                // unknown one that the next check then rebuilds.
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

        public String WeatherString { get; set; }

        public String SkyCover { get; set; }

        public Single CloudBaseFtAGL { get; set; }

        public String MetarTypeString { get; set; }

        #endregion

        public DateTime LastViewed { get; set; }

        public DateTime LastFetched { get; set; }

        public Boolean IsNew { get; set; }
    }
}
