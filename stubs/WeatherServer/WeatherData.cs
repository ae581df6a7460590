// The data server stand-in's answers: it filters the records of data/ by the request's
// parameters and writes the server's <response> document.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Microsoft.AspNetCore.Http;

namespace WeatherServer
{
    public class WeatherData
    {
        private const double EarthRadiusMiles = 3958.8;

        /// <summary>The records of each data source, and the element that dates them.</summary>
        private readonly Dictionary<string, XElement[]> _records = new Dictionary<string, XElement[]>();
        private readonly Dictionary<string, string> _timeElement = new Dictionary<string, string>
            {
                {"metars", "observation_time"},
                {"tafs", "issue_time"},
                {"stations", null}
            };

        private readonly DateTime _newestObservation;
        private int _requestIndex;

        public WeatherData(string folder)
        {
            _records["metars"] = Load(folder, "metars.xml", "METAR");
            _records["tafs"] = Load(folder, "tafs.xml", "TAF");
            _records["stations"] = Load(folder, "stations.xml", "Station");
            _newestObservation = _records["metars"].Max(r => Time(r, "observation_time"));
        }

        public string Answer(IQueryCollection query)
        {
            var source = query["dataSource"].ToString().ToLowerInvariant();
            var index = Interlocked.Increment(ref _requestIndex);
            XElement[] records;
            if (!_records.TryGetValue(source, out records))
                return Response(index, source, "Invalid dataSource: " + source, new XElement[0]);

            // Every time in the data moves by one offset that puts the newest observation a few
            // minutes before now, so the data never ages out.
            var now = DateTime.UtcNow;
            // Unlike the live server, which answers with current reports, this stub moves every
            // stored time by one whole-minute offset so that the newest METAR lands seven to eight
            // minutes before now; for example, a newest observation two days and 7.5 minutes old
            // gives 2880.5 minutes, floored to 2880, leaving it 7.5 minutes old.
            var offset = TimeSpan.FromMinutes(Math.Floor((now.AddMinutes(-7) - _newestObservation).TotalMinutes));
            var found = records.Select(r => Shift(new XElement(r), offset));

            var ids = query["stationString"].ToString()
                .Split(new[] {' ', ','}, StringSplitOptions.RemoveEmptyEntries)
                .Select(id => id.ToUpperInvariant()).ToList();
            if (ids.Count > 0)
                found = found.Where(r => ids.Contains(((string) r.Element("station_id")).ToUpperInvariant()));

            var radial = query["radialDistance"].ToString();
            if (radial.Length > 0)
            {
                // MILES;LON,LAT
                var parts = radial.Split(';', ',');
                double miles, longitude, latitude;
                if (parts.Length != 3 || !TryNumber(parts[0], out miles) || !TryNumber(parts[1], out longitude) ||
                    !TryNumber(parts[2], out latitude))
                    return Response(index, source, "Invalid radialDistance: " + radial, new XElement[0]);
                found = found.Where(r => Miles(latitude, longitude, (double) r.Element("latitude"),
                                               (double) r.Element("longitude")) <= miles);
            }

            var timeElement = _timeElement[source];
            if (timeElement != null)
            {
                double hours;
                if (TryNumber(query["hoursBeforeNow"].ToString(), out hours))
                    found = found.Where(r => Time(r, timeElement) >= now.AddHours(-hours));

                found = found.OrderByDescending(r => Time(r, timeElement));
                if (string.Equals(query["mostRecentForEachStation"].ToString(), "true", StringComparison.OrdinalIgnoreCase))
                    found = found.GroupBy(r => (string) r.Element("station_id")).Select(g => g.First());
                // The single newest record of all that match.
                if (string.Equals(query["mostRecent"].ToString(), "true", StringComparison.OrdinalIgnoreCase))
                    found = found.Take(1);
            }

            return Response(index, source, null, found.ToArray());
        }

        private static XElement[] Load(string folder, string file, string element)
        {
            return XDocument.Load(Path.Combine(folder, file)).Root.Elements(element).ToArray();
        }

        private static string Response(int index, string source, string error, XElement[] found)
        {
            // The live server reports in time_taken_ms how long the request took; this stub always
            // writes 0, and its warnings element is always empty.
            var response = new XElement("response",
                new XAttribute("version", "1.2"),
                new XElement("request_index", index),
                new XElement("data_source", new XAttribute("name", source)),
                new XElement("request", new XAttribute("type", "retrieve")),
                new XElement("errors", error == null ? null : new XElement("error", error)),
                new XElement("warnings"),
                new XElement("time_taken_ms", 0),
                new XElement("data", new XAttribute("num_results", found.Length), found));
            return new XDocument(new XDeclaration("1.0", "UTF-8", null), response).ToString();
        }

        /// <summary>Moves every time element and attribute of the record by the offset.</summary>
        private static XElement Shift(XElement record, TimeSpan offset)
        {
            foreach (var element in record.DescendantsAndSelf().Where(e => !e.HasElements && e.Name.LocalName.Contains("time")))
                element.Value = Shift(element.Value, offset);
            foreach (var attribute in record.Descendants().Attributes().Where(a => a.Name.LocalName.Contains("time")))
                attribute.Value = Shift(attribute.Value, offset);
            return record;
        }

        private static string Shift(string text, TimeSpan offset)
        {
            DateTime time;
            return ParseTime(text, out time) ? (time + offset).ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture) : text;
        }

        private static DateTime Time(XElement record, string element)
        {
            DateTime time;
            return ParseTime((string) record.Element(element), out time) ? time : DateTime.MinValue;
        }

        private static bool ParseTime(string text, out DateTime time)
        {
            return DateTime.TryParse(text, CultureInfo.InvariantCulture,
                                     DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out time);
        }

        private static bool TryNumber(string text, out double value)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>Great-circle distance in statute miles.</summary>
        private static double Miles(double latitude1, double longitude1, double latitude2, double longitude2)
        {
            Func<double, double> radians = degrees => degrees * Math.PI / 180;
            var dLatitude = radians(latitude2 - latitude1);
            var dLongitude = radians(longitude2 - longitude1);
            var a = Math.Pow(Math.Sin(dLatitude / 2), 2) +
                    Math.Cos(radians(latitude1)) * Math.Cos(radians(latitude2)) * Math.Pow(Math.Sin(dLongitude / 2), 2);
            return 2 * EarthRadiusMiles * Math.Asin(Math.Sqrt(a));
        }
    }
}
