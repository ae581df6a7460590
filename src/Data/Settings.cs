/*
 * Keeps the user's preferences and station lists in one object, stored under the "Settings" key of
 * the isolated application settings. Load returns the stored object. On first run it instead
 * returns a seeded copy with fourteen favourite stations and the current version. If reading
 * throws, it returns a bare default with null lists. Callers change the object through the add and
 * remove methods, which tolerate null lists and skip duplicates, then call Save to put it back.
 */
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Linq;
using PriroRel.Data.Metar;

namespace PriroRel.Data
{
    /// <summary>
    /// The position of each value is what StartScreenSetting.Index stores, so reordering the values
    /// changes what saved choices mean.
    /// </summary>
    public enum Screens
    {
        Automatic,
        New,
        Favorite,
        Recent
    }

    public class Settings
    {
        /// <summary>
        /// Written to Version only when Load creates first-run settings.
        /// </summary>
        private const Int32 VERSION = 6;
        private StartScreenSetting _startScreen;
        public List<String> RecentMetars { get; set; }
        public List<String> FavoriteMetars { get; set; }
        public Int32 Radius { get; set; }
        public Int32 HourBefore { get; set; }
        public Int32 Version { get; set; }
        public Int32 WhatsNewVersion { get; set; }


        public Boolean MetricVisibility { get; set; }


        public Boolean MetricTemperature { get; set; }


        public Boolean MetricPressure { get; set; }


        public Boolean MetricClouds { get; set; }

        public Boolean MetricTime { get; set; }

        public Boolean DefaultToRaw { get; set; }

        public Boolean IsPurchased { get; set; }

        /// <summary>
        /// Station codes joined with single spaces; for example, KSEA and KSFO give "KSEA KSFO".
        /// The result is empty when the list is null.
        /// </summary>
        public String RecentMetarsList
        {
            get
            {
                if (RecentMetars != null)
                {
                    return String.Join(" ", RecentMetars.ToArray());
                }
                return String.Empty;
            }
        }

        public String FavoriteMetarsList
        {
            get
            {
                if (FavoriteMetars != null)
                {
                    return String.Join(" ", FavoriteMetars.ToArray());
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Created on first read with the Automatic index, so callers never receive null even after
        /// null is assigned.
        /// </summary>
        public StartScreenSetting StartScreen
        {
            get
            {
                if (_startScreen == null)
                {
                    _startScreen = new StartScreenSetting
                                       {
                                           Index = (Int32)Screens.Automatic
                                       };
                }
                return _startScreen;
            }
            set { _startScreen = value; }
        }

        /// <summary>
        /// Only scalar defaults are set here; both lists stay null until an add method or Load
        /// creates them.
        /// </summary>
        public Settings()
        {
            Radius = 20;
            HourBefore = 5;
            MetricVisibility = false;
            MetricTemperature = false;
            MetricPressure = false;
            MetricClouds = false;
			MetricTime = false;
			DefaultToRaw = false;
        }

        /// <summary>
        /// Records the station id rather than the object. A null metar is ignored, and an id
        /// already in the list is not added again. The first call creates the list.
        /// </summary>
        public void AddRecentMetar(Metar.Metar metar)
        {
            if (metar != null)
            {
                if (RecentMetars == null)
                {
                    RecentMetars = new List<String>
                                       {
                                           metar.StationId
                                       };
                }
                else if (!RecentMetars.Contains(metar.StationId))
                {
                    RecentMetars.Add(metar.StationId);
                }
            }
        }

        /// <summary>
        /// Same rules as for recent stations: null is ignored, the list is created on the first
        /// add, and exact-match duplicates are skipped.
        /// </summary>
        public void AddFavoriteMetar(String metar)
        {
            if (metar != null)
            {
                if (FavoriteMetars == null)
                {
                    FavoriteMetars = new List<String>
                                          {
                                              metar
                                          };
                }
                else if (!FavoriteMetars.Contains(metar))
                {
                    FavoriteMetars.Add(metar);
                }
            }
        }

        /// <summary>
        /// Removes one matching entry; it does nothing for null input, a null list or a code that
        /// is absent.
        /// </summary>
        public void RemoveFavoriteMetar(String metar)
        {
            if (metar != null)
            {
                if (FavoriteMetars != null)
                {
                    FavoriteMetars.Remove(metar);
                }
            }
        }

        public void RemoveRecentMetar(String metar)
        {
            if (metar != null)
            {
                if (RecentMetars != null)
                {
                    RecentMetars.Remove(metar);
                }
            }
        }

        public Boolean IsFavoriteMetar(String metar)
        {
            // Returns false for a null code or a null list, so callers need not check either.
            return (metar != null && FavoriteMetars != null && FavoriteMetars.Contains(metar));
        }

        /// <summary>
        /// Only places this object in the application settings dictionary; writing it to storage
        /// happens when the platform saves that dictionary.
        /// </summary>
        public void Save()
        {
            IsolatedStorageSettings.ApplicationSettings["Settings"] = this;
        }

        public static Settings Load()
        {
            Settings settings;
            try
            {
                // A missing key means first run. The seeded object is returned but is not stored
                // until Save is called.
                if (!IsolatedStorageSettings.ApplicationSettings.TryGetValue("Settings", out settings))
                {
                    settings = new Settings
                                   {
                                       RecentMetars = new List<String>(),
                                       FavoriteMetars = new List<String>
                                                            {
                                                                "KSEA",
                                                                "KSFO",
                                                                "KLAX",
                                                                "KSLC",
                                                                "KLAS",
                                                                "KPHX",
                                                                "KDEN",
                                                                "KORD",
                                                                "KCLT",
                                                                "KDFW",
                                                                "KATL",
                                                                "KBOS",
                                                                "KJFK",
                                                                "KMIA",
                                                            },
                                       StartScreen = new StartScreenSetting
                                                         {
                                                             Index = (int) Screens.Automatic
                                                         },
                                       Version = VERSION,
                                       WhatsNewVersion = 0,
                                       MetricVisibility = false,
                                       MetricTemperature = false,
                                       MetricPressure = false,
                                       MetricClouds = false,
                                       MetricTime = false,
									   DefaultToRaw = false,
                                       IsPurchased = false,
                                   };
                }
            }
            catch
            {
                // Any failure while reading falls back to the constructor defaults: null station
                // lists, Version 0, and an Automatic start screen once it is read.
                settings = new Settings();
            }
            return settings;
        }
    }
}
