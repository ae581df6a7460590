/*
 * Describes a circular area by a centre point in degrees and a radius, built from raw coordinates,
 * a GeoCoordinate or a Metar's position. IsValid checks the three values against fixed ranges, and
 * ToString renders the area as a query-string fragment.
 */
using System.Device.Location;
using System.Globalization;
using PriroRel.Data.Metar;

namespace PriroRel.Data
{
    public class Disc
    {
        #region Constructors

        public Disc()
        {
        }

        /// <summary>
        /// Each non-default constructor takes the radius as optional, so a caller that passes only
        /// a position gets a radius of 20.
        /// </summary>
        public Disc(double latitude, double longitude, float radius = 20f)
        {
            Latitude = latitude;
            Longitude = longitude;
            Radius = radius;
        }

        public Disc(GeoCoordinate location, float radius = 20f)
        {
            Latitude = location.Latitude;
            Longitude = location.Longitude;
            Radius = radius;
        }

        public Disc(Metar.Metar metar, float radius = 20f)
        {
            Latitude = metar.Latitude;
            Longitude = metar.Longitude;
            Radius = radius;
        }

        #endregion

        #region Properties & indexers

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public float Radius { get; set; }

        /// <summary>
        /// The radius bounds are exclusive and the coordinate bounds are inclusive: Radius 500 or 0
        /// makes the disc invalid, while Latitude 90 or Longitude -180 passes.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // Radius must be between > 0 and 500
                if (Radius <= 0 || Radius >= 500)
                {
                    return false;
                }

                // Lat must be between -90 and > 90
                if (Latitude < -90 || Latitude > 90)
                {
                    return false;
                }

                // Long must be between -180 and > 180
                if (Longitude < -180 || Longitude > 180)
                {
                    return false;
                }

                return true;
            }
        }

        #endregion
        
        #region Methods

        /// <summary>
        /// Uses the invariant culture so the decimal separator is always a dot. Longitude comes
        /// before latitude: Radius 20, Latitude 51.5, Longitude -0.12 gives
        /// "&amp;radialDistance=20.00;-0.12,51.50".
        /// </summary>
        public override string ToString()
        {
            var radius = Radius.ToString("0.00", CultureInfo.InvariantCulture);
            var longitude = Longitude.ToString("0.00", CultureInfo.InvariantCulture);
            var latitude = Latitude.ToString("0.00", CultureInfo.InvariantCulture);

            return string.Format("&radialDistance={0};{1},{2}", radius, longitude, latitude);
        }

        #endregion
    }
}
