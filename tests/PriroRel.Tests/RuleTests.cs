/*
 * Checks the rules the data layer rests on: decoding of weather and sky codes, unit conversions,
 * the limits and query text of Disc, the start-screen mapping, and the fallback values for codes
 * that cannot be read. The last two tests point the HTTP proxy setting at a failing server, one
 * that answers with non-XML text and one where nothing listens. Each then runs one METAR, one TAF
 * and one station request through the JobTests helpers and checks what each completion event
 * carries. Both restore the usual server in finally.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using PriroRel.Data;
using PriroRel.Data.Metar;
using PriroRel.Data.Station;
using PriroRel.Data.Taf;
using Xunit;

namespace PriroRel.Tests
{
    /// <summary>
    /// The rules and error paths that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// The cases cover a missing code, NSW in lower case, the + (heavy) and - (light) prefixes,
        /// two groups joined by a comma, and a trailing letter that the decoder leaves out, as
        /// -FZDZX still reads Light Freezing Drizzle.
        /// </summary>
        [Theory]
        [InlineData(null, "No significant reported")]
        [InlineData("nsw", "No significant reported")]
        [InlineData("+FC", "Tornado")]
        [InlineData("+TSRA VCSH", "Heavy Thunderstorm Rain, Showers in vicinity")]
        [InlineData("-FZDZX", "Light Freezing Drizzle")]
        public void WeatherStringsAreDecoded(string weather, string decoded)
        {
            Assert.Equal(decoded, WeatherDecoder.Decode(weather));
        }

        [Fact]
        public void SkyConditionsReadInEitherUnit()
        {
            // 2500 feet × 0.3048 = 762.0 meters; CLR has no cloud base and reads as clear below a
            // fixed limit, 3700 meters for a METAR but 12000 feet for a TAF.
            Assert.Equal("Broken at 2500 feet agl", new MetarSkyCondition {SkyCover = "BKN", CloudBaseFtAgl = 2500}.ToString(false));
            Assert.Equal("Broken at 762 meters agl", new MetarSkyCondition {SkyCover = "BKN", CloudBaseFtAgl = 2500}.ToString(true));
            Assert.Equal("Clear below 3700 meters agl", new MetarSkyCondition {SkyCover = "CLR"}.ToString(true));
            Assert.Equal("Scattered at 914 meters agl", new TafSkyCondition {SkyCover = "SCT", CloudBaseFtAgl = 3000}.ToString(true));
            Assert.Equal("Clear below 12000 feet agl", new TafSkyCondition {SkyCover = "CLR"}.ToString(false));
        }

        [Fact]
        public void UnitsConvert()
        {
            // 20 °C × 9/5 + 32 = 68 °F, and null passes through as null; 10 miles ≈ 16.09 km, and
            // 29.92 inHg ≈ 1013.2 mbar.
            Assert.Equal(68f, Utils.CelsiusToFahrenheit(20));
            Assert.Null(Utils.CelsiusToFahrenheit(null));
            Assert.Equal(16.09f, Utils.MilesToKilometers(10).Value, 2);
            Assert.Equal(1013.2f, Utils.InHgToMbars(29.92f));
            Assert.Equal(762, Utils.FeetToMeters(2500));
        }

        [Fact]
        public void DiscIsValidInsideItsLimitsAndWritesItsQuery()
        {
            // The radius must be above 0 and below 500 miles, with latitude within ±90 and
            // longitude within ±180, and the edges 90 and -180 still count as valid. The
            // two-argument Disc takes a 20-mile radius, and its query writes miles, longitude,
            // then latitude, each to two places, the order the server parses.
            Assert.True(new Disc(90, -180, 499).IsValid);
            Assert.False(new Disc(47, -122, 0).IsValid);
            Assert.False(new Disc(47, -122, 500).IsValid);
            Assert.False(new Disc(90.5, -122).IsValid);
            Assert.False(new Disc(47, 180.5).IsValid);
            Assert.Equal("&radialDistance=20.00;-122.30,47.45", new Disc(47.45, -122.3).ToString());
        }

        [Fact]
        public void StartScreenIndexesMapToScreens()
        {
            // Indexes 0 to 3 map to the four screens in order, and an index past them, such as 7,
            // falls back to Automatic; ToString gives the Title.
            Assert.Equal(new[] {Screens.Automatic, Screens.New, Screens.Favorite, Screens.Recent, Screens.Automatic},
                         new[] {0, 1, 2, 3, 7}.Select(i => new StartScreenSetting {Index = i}.Screen));
            Assert.Equal("Recent", new StartScreenSetting {Title = "Recent", Index = 3}.ToString());
        }

        [Fact]
        public void ObservationsAndForecastsReadTheirCodes()
        {
            // Unreadable codes fall back: an unknown flight category gives Unknown (case is
            // ignored, as ifr shows), a bad time gives DateTime.MinValue, NOSIG gives an empty
            // change indicator, turbulence code 7 reads Severe, and an icing code with no name is
            // returned unchanged.
            Assert.Equal(MetarFlightCategory.Ifr, new Metar {FlightCategoryText = "ifr"}.FlightCategory);
            Assert.Equal(MetarFlightCategory.Unknown, new Metar {FlightCategoryText = "XYZ"}.FlightCategory);
            Assert.Equal(DateTime.MinValue, new Metar {ObservationTimeText = "not a time"}.ObservationTime);
            Assert.Equal("", new TafForecast {ChangeIndicatorText = "NOSIG"}.ChangeIndicator);
            Assert.Equal("Severe", new TafTurbulenceCondition {TurbulenceIntensityText = "7"}.TurbulenceIntensity);
            Assert.Equal("X", new TafIcingCondition {IcingIntensityText = "X"}.IcingIntensity);
        }

        [Fact]
        public void StationOutsideTheGlobeHasNoLocation()
        {
            // A latitude beyond 90 gives a null Location rather than a coordinate.
            Assert.Null(new Station {Latitude = 91, Longitude = 10}.Location);
            Assert.NotNull(new Station {Latitude = 47, Longitude = -122}.Location);
        }

        /// <summary>
        /// Awaits the three requests one after another and returns their completion arguments in a
        /// fixed order: METAR, TAF, then station.
        /// </summary>
        private static async Task<object[]> LoadAll()
        {
            return new object[]
                {
                    await JobTests.LoadMetars(new MetarProxy(), "KSEA"),
                    await JobTests.LoadTaf("KSEA"),
                    await JobTests.LoadStations(proxy => proxy.LoadStationDataAsync("KSEA"))
                };
        }

        [Fact]
        public async Task ReplyThatIsNotXmlGivesNoResponseAndNoError()
        {
            var app = WebApplication.CreateBuilder().Build();
            app.Urls.Add("http://127.0.0.1:0");
            // Every request, whatever its path, gets this HTML text, which is not a well-formed
            // XML document.
            app.Run(context => context.Response.WriteAsync("<html>down for maintenance"));
            await app.StartAsync();
            try
            {
                Server.Use(app.Urls.First());
                var replies = await LoadAll();

                var metar = (MetarResponseEventArgs) replies[0];
                var taf = (TafResponseEventArgs) replies[1];
                var station = (StationResponseEventArgs) replies[2];
                // A reply that cannot be read as XML leaves both the response and the error null
                // in all three event arguments.
                Assert.Equal(new object[] {null, null, null, null, null, null},
                             new object[] {metar.MetarResponse, metar.Error, taf.TafResponse, taf.Error, station.StationResponse, station.Error});
            }
            finally
            {
                await app.StopAsync();
                // Restores the usual server, so later tests, which share the process-wide proxy
                // setting, are not aimed at the stopped one.
                Server.Use();
            }
        }

        [Fact]
        public async Task UnreachableServerGivesAnError()
        {
            // Binding to port 0 and then stopping yields a port that was free a moment ago; with
            // nothing listening there, the connection through the proxy fails.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop();
            try
            {
                Server.Use("http://127.0.0.1:" + port);
                var replies = await LoadAll();

                // The failed connection surfaces as a WebException in Error, with no response
                // object.
                Assert.IsType<WebException>(((MetarResponseEventArgs) replies[0]).Error);
                Assert.Null(((MetarResponseEventArgs) replies[0]).MetarResponse);
                Assert.IsType<WebException>(((TafResponseEventArgs) replies[1]).Error);
                Assert.IsType<WebException>(((StationResponseEventArgs) replies[2]).Error);
            }
            finally
            {
                Server.Use();
            }
        }
    }
}
