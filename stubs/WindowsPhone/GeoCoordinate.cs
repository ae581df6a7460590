// Stand-in for System.Device.Location.GeoCoordinate of Silverlight for Windows Phone, so that the
// data layer builds and runs on .NET. Only the members that src/Data calls.
using System;

namespace System.Device.Location
{
    public class GeoCoordinate
    {
        private double _latitude = double.NaN;
        private double _longitude = double.NaN;

        /// <summary>A new coordinate is unknown, as on the phone.</summary>
        public GeoCoordinate()
        {
        }

        public GeoCoordinate(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude
        {
            get { return _latitude; }
            set
            {
                if (value < -90 || value > 90)
                    throw new ArgumentOutOfRangeException("Latitude");
                _latitude = value;
            }
        }

        public double Longitude
        {
            get { return _longitude; }
            set
            {
                if (value < -180 || value > 180)
                    throw new ArgumentOutOfRangeException("Longitude");
                _longitude = value;
            }
        }

        public bool IsUnknown
        {
            get { return double.IsNaN(_latitude) || double.IsNaN(_longitude); }
        }
    }
}
