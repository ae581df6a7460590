/*
 * Runs the data layer's request jobs end to end against the local weather server, which each
 * test's constructor selects as the HTTP proxy. The static helpers LoadMetars, LoadTaf and
 * LoadStations attach to a proxy's completion event, start the request and return the event
 * arguments as a task through Server.Wait; RuleTests reuses them. The tests then check decoding,
 * filtering and sorting against the records from the data folder, whose times have been shifted to
 * end just before now. Settings and the timeline layout built from loaded reports are checked as
 * well.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using PriroRel.Data;
using PriroRel.Data.Metar;
using PriroRel.Data.Station;
using PriroRel.Data.Taf;
using Xunit;

namespace PriroRel.Tests
{
    /// <summary>
    /// Each job of the app's data layer, through its proxies and classes as the pages call them,
    /// against the data server stand-in.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Runs before each test, so every test starts with the proxy aimed at the usual server;
        /// Server.Use starts that server only on its first call, through its Lazy address.
        /// </summary>
        public JobTests()
        {
            Server.Use();
        }

        /// <summary>As the Results page asks for a station's METARs.</summary>
        internal static Task<MetarResponseEventArgs> LoadMetars(MetarProxy proxy, string code)
        {
            // The handler is attached before the request starts, so the completion is caught even
            // if the proxy raises it at once.
            return Server.Wait<MetarResponseEventArgs>(done =>
                {
                    proxy.LoadMetarDataCompleted += (sender, e) => done(e);
                    proxy.LoadMetarDataAsync(code);
                });
        }

        internal static Task<TafResponseEventArgs> LoadTaf(string code, TafProxy proxy = null)
        {
            // With no proxy passed, the request asks for the single newest TAF, and the newest per
            // station as well; TafForecastsAreDecoded relies on this to get exactly one TAF from
            // Single().
            proxy = proxy ?? new TafProxy {MostRecent = true, MostRecentForEachStation = true};
            return Server.Wait<TafResponseEventArgs>(done =>
                {
                    proxy.LoadTafDataCompleted += (sender, e) => done(e);
                    proxy.LoadTafDataAsync(code);
                });
        }

        /// <summary>
        /// The start step is a delegate because station requests come in two forms: by station code
        /// in RuleTests, and by a Disc around a point in NearbyStationsAreThoseWithinTheRadius.
        /// </summary>
        internal static Task<StationResponseEventArgs> LoadStations(Action<StationProxy> start)
        {
            var proxy = new StationProxy();
            return Server.Wait<StationResponseEventArgs>(done =>
                {
                    proxy.LoadStationDataCompleted += (sender, e) => done(e);
                    start(proxy);
                });
        }

        private static async Task<MetarData> LoadStationMetars(string code)
        {
            // Both MostRecent flags are off, so every METAR of the station within the settings'
            // hour span comes back, not only the newest.
            var proxy = new MetarProxy {MostRecent = false, MostRecentForEachStation = false, HoursBefore = Data.Settings.Load().HourBefore};
            var e = await LoadMetars(proxy, code);
            Assert.Null(e.Error);
            // Sorting is skipped on an empty result; the KPWT test reaches this path with zero
            // results.
            if (e.MetarResponse.Data.NumResults > 0)
                e.MetarResponse.Data.Sort(MetarSortOptions.ObservationTime);
            return e.MetarResponse.Data;
        }

        [Fact]
        public async Task ResultsPageShowsStationMetarsDecoded()
        {
            // The lowercase code still matches, because the server upper-cases both the requested
            // ids and each record's station_id before comparing.
            var metars = (await LoadStationMetars("ksea")).Metar;

            // This checks that Sort(ObservationTime) left the reports oldest first, so Last()
            // below is the newest.
            Assert.Equal(metars.OrderBy(m => m.ObservationTime).ToArray(), metars);
            Assert.Equal(new[] {MetarFlightCategory.Vfr, MetarFlightCategory.Mvfr, MetarFlightCategory.Ifr, MetarFlightCategory.Lifr, MetarFlightCategory.Mvfr},
                         metars.Select(m => m.FlightCategory));
            var latest = metars.Last();
            Assert.Equal("Light Rain Showers, Mist", latest.Weather);
            Assert.Equal(new[] {"Few at 1200 feet agl", "Broken at 2200 feet agl", "Overcast at 3500 feet agl"},
                         latest.SkyCondition.Select(c => c.ToString(false)));
            // The same first layer in meters: 1200 feet × 0.3048 = 365.76, shown as 366.
            Assert.Equal("Few at 366 meters agl", latest.SkyCondition[0].ToString(true));
            Assert.Equal(10, latest.WindSpeedKt);
        }

        [Fact]
        public async Task ResultsPageRetriesOver48HoursForTheLastMetar()
        {
            // KPWT has no METAR within the settings' hour span, so the first load is empty; the
            // retry widens the window to 48 hours and asks only for the newest report.
            Assert.Equal(0, (await LoadStationMetars("KPWT")).NumResults);

            var retry = await LoadMetars(new MetarProxy {MostRecent = true, HoursBefore = 48}, "KPWT");

            Assert.Equal(1, retry.MetarResponse.Data.NumResults);
            // The single report must be between 24 and 48 hours old, which puts it inside the
            // retry's 48-hour window.
            Assert.InRange(DateTime.Now - retry.MetarResponse.Data.Metar[0].ObservationTime, TimeSpan.FromHours(24), TimeSpan.FromHours(48));

            // With MostRecent set and no per-station grouping, the server keeps the one newest of
            // all matching records, so KSEA gives one result even though it has several reports.
            var latest = await LoadMetars(new MetarProxy {MostRecent = true, MostRecentForEachStation = false, HoursBefore = 48}, "KSEA");
            Assert.Equal(1, latest.MetarResponse.Data.NumResults);
        }

        [Fact]
        public async Task FavoritesListOneMetarPerStationSortedById()
        {
            var settings = Data.Settings.Load();
            // KZZZ is added to the favourites, yet the expected list leaves it out, so a code with
            // no records simply yields nothing rather than failing the request.
            settings.AddFavoriteMetar("KZZZ");
            // The server sorts matches newest first, groups them by station_id and keeps the first
            // of each group, giving one METAR per station.
            var proxy = new MetarProxy {MostRecentForEachStation = true};

            var e = await LoadMetars(proxy, settings.FavoriteMetarsList);
            // Replies come back newest first, so they are sorted by station id here before being
            // compared with the alphabetical list.
            e.MetarResponse.Data.Sort(MetarSortOptions.StationId);

            Assert.Equal(new[] {"KBOS", "KDEN", "KJFK", "KLAX", "KORD", "KSEA", "KSFO"},
                         e.MetarResponse.Data.Metar.Select(m => m.StationId));
            Assert.Equal(7, e.MetarResponse.Data.NumResults);
        }

        [Fact]
        public async Task TafForecastsAreDecoded()
        {
            var e = await LoadTaf("KSEA");

            var taf = e.TafResponse.Data.Taf.Single();
            // The first forecast period has no change indicator and reads as an empty string.
            Assert.Equal(new[] {"", "Temporary", "From", "Becoming", "Probability"}, taf.Forecast.Select(f => f.ChangeIndicator));
            Assert.Equal("Moderate", taf.Forecast[2].TurbulenceCondition[0].TurbulenceIntensity);
            Assert.Equal("Light", taf.Forecast[2].IcingCondition[0].IcingIntensity);
            Assert.Equal(30, taf.Forecast[4].Probability);
            var temperature = taf.Forecast[0].Temperature[0];
            Assert.Equal(new[] {8f, 9f, 5f}, new[] {temperature.SfcTempC, temperature.MaxTempC, temperature.MinTempC});
            // The issue time was shifted along with the rest of the data, so it falls within the
            // last twelve hours.
            Assert.True(taf.IssueTime > DateTime.Now.AddHours(-12));
            var sky = taf.Forecast[0].SkyCondition[0];
            Assert.Equal("Broken at 2500 feet agl", sky.ToString(false));
            Assert.Equal("Broken at 762 meters agl", sky.ToString(true));

            // A 24-hour request using MostRecent alone must land on the same TAF as the default
            // request, which also sets MostRecent.
            var latest = await LoadTaf("KSEA", new TafProxy {MostRecent = true, MostRecentForEachStation = false, HoursBefore = 24});
            Assert.Equal(taf.IssueTime, latest.TafResponse.Data.Taf.Single().IssueTime);
        }

        [Fact]
        public async Task NearbyStationsAreThoseWithinTheRadius()
        {
            // A 25-mile disc around 47.45 N, 122.31 W; the server keeps each station whose
            // great-circle distance from the centre is at most 25 miles.
            var e = await LoadStations(proxy => proxy.LoadStationDataAsync(new Disc(47.45, -122.31, 25)));

            var stations = e.StationResponse.Data.Station.ToDictionary(s => s.StationId);
            Assert.Equal(new[] {"KBFI", "KPWT", "KRNT", "KSEA", "KSEW"}, stations.Keys.OrderBy(id => id));
            // SiteType has one entry for METAR reporting and one for TAF reporting; a missing kind
            // gives null. KRNT has METARs but no TAFs, and KSEW has neither.
            Assert.NotNull(stations["KSEA"].SiteType.Taf);
            Assert.NotNull(stations["KRNT"].SiteType.Metar);
            Assert.Null(stations["KRNT"].SiteType.Taf);
            Assert.Null(stations["KSEW"].SiteType.Metar);
            Assert.Null(stations["KSEW"].SiteType.Taf);
            Assert.Equal(47.53, stations["KBFI"].Location.Latitude, 2);
        }

        [Fact]
        public void SettingsStartWithDefaultsAndKeepChanges()
        {
            var settings = Data.Settings.Load();
            Assert.Equal(14, settings.FavoriteMetars.Count);
            Assert.Contains("KSEA", settings.FavoriteMetars);
            Assert.Empty(settings.RecentMetars);
            // The two versions differ at first; setting WhatsNewVersion to Version and saving
            // makes a later Load report them as equal.
            Assert.NotEqual(settings.Version, settings.WhatsNewVersion);
            Assert.Equal(Screens.Automatic, settings.StartScreen.Screen);

            settings.WhatsNewVersion = settings.Version;
            settings.Save();
            var loaded = Data.Settings.Load();
            Assert.Equal(loaded.Version, loaded.WhatsNewVersion);

            loaded.AddFavoriteMetar("KRNT");
            // Adding the same code twice keeps one copy, so the favourites behave as a set.
            loaded.AddFavoriteMetar("KRNT");
            Assert.Equal(1, loaded.FavoriteMetars.Count(code => code == "KRNT"));
            Assert.True(loaded.IsFavoriteMetar("KRNT"));
            loaded.RemoveFavoriteMetar("KRNT");
            Assert.False(loaded.IsFavoriteMetar("KRNT"));

            // Recent METARs are kept by station id without duplicates: KRNT added twice and then
            // KBFI give "KRNT KBFI", and removing KRNT leaves "KBFI".
            loaded.AddRecentMetar(new Metar {StationId = "KRNT"});
            loaded.AddRecentMetar(new Metar {StationId = "KRNT"});
            loaded.AddRecentMetar(new Metar {StationId = "KBFI"});
            Assert.Equal("KRNT KBFI", loaded.RecentMetarsList);
            loaded.RemoveRecentMetar("KRNT");
            Assert.Equal("KBFI", loaded.RecentMetarsList);
        }

        [Fact]
        public async Task TimelineLaysOutMetarsAndTheTafFromNow()
        {
            // Every KSEA METAR is added oldest first, then the TAF, whose range Add returns so
            // that it can be checked after Compute.
            var list = new RangeInfoList();
            foreach (var metar in (await LoadStationMetars("KSEA")).Metar)
                list.Add(metar);
            var taf = list.Add((await LoadTaf("KSEA")).TafResponse.Data.Taf[0]);

            // Compute lays the ranges out across a width of 440; the checks below expect
            // back-to-back ranges running from 0 at the first start to about 440 at the TAF's end.
            list.Compute(440);

            var ranges = list.RangeInfo;
            Assert.Same(taf, ranges.Last());
            // The TAF's range starts at the moment of Compute and covers one hour, so it is last
            // and shows the time from now on.
            Assert.InRange(DateTime.Now - taf.StartDateTime, TimeSpan.Zero, TimeSpan.FromMinutes(1));
            Assert.Equal(taf.StartDateTime.AddHours(1), taf.EndDateTime);
            Assert.Equal(0, ranges[0].Start);
            for (var i = 0; i < ranges.Count - 1; i++)
            {
                Assert.Equal(ranges[i + 1].StartDateTime, ranges[i].EndDateTime);
                Assert.Equal(ranges[i + 1].Start, ranges[i].End);
                Assert.Equal(ranges[i].End - ranges[i].Start, ranges[i].Width, 6);
            }
            // Of the 440 units, the one-hour TAF takes between 80 and 110, and the METAR history
            // fills the rest.
            Assert.InRange(taf.End, 435, 445);
            Assert.InRange(taf.Width, 80, 110);
        }
    }
}
