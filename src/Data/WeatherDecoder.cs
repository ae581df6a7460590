/*
 * Turns a METAR present-weather string into English text. Decode splits the string on spaces and
 * sends each group to DecodeChunk, then joins the phrases with ", ". DecodeChunk strips the
 * intensity and vicinity prefixes, reads the rest as two-letter codes and adds the qualifiers back
 * as words. For example, "-RA BR" becomes "Light Rain" and "Mist", giving "Light Rain, Mist".
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace PriroRel.Data
{
    internal static class WeatherDecoder
    {
        /// <summary>
        /// Keys are upper-case two-letter codes and the default comparer is case-sensitive, so
        /// lower-case groups find no match.
        /// </summary>
        private static readonly Dictionary<string, string> WeatherLookup =
            new Dictionary<string, string>
                {
                	{"MI", "Shallow"},
                	{"BC", "Patches"},
                	{"PR", "Partial"},
                	{"TS", "Thunderstorm"},
                	{"BL", "Blowing"},
                	{"SH", "Showers"},
                	{"DR", "Drifting"},
                	{"FZ", "Freezing"},
                	{"DZ", "Drizzle"},
                	{"RA", "Rain"},
                	{"SN", "Snow"},
                	{"SG", "Snow grains"},
                	{"IC", "Ice crystals"},
                	{"PL", "Ice pellets"},
                	{"GR", "Hail"},
                	{"GS", "Small hail/snow pellets"},
                	{"UP", "Unknown precipitation in automated observations"},
                	{"BR", "Mist"},
                	{"FG", "Fog"},
                	{"FU", "Smoke"},
                	{"VA", "Volcanic Ash"},
                	{"SA", "Sand"},
                	{"HZ", "Haze"},
                	{"PY", "Spray"},
                	{"DU", "Widespread dust"},
                	{"SQ", "Squall"},
                	{"SS", "Sandstorm"},
                	{"DS", "Dust storm"},
                	{"PO", "Well developed dust/sand whirls"},
                	{"FC", "Funnel cloud"},
                
                };

        internal static string Decode(string weather)
        {
            var builder = new StringBuilder();

            // The "NSW" check ignores case, unlike the code lookup later.
            if (string.IsNullOrEmpty(weather))
                builder.Append("No significant reported");
            else if (weather.ToUpper() == "NSW")
                builder.Append("No significant reported");

            // The builder is still empty only when real weather text is present, so the split
            // never sees null.
            if (builder.Length == 0)
            {
                var chunks = weather.Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries);
                foreach (var chunk in chunks)
                {
                    var phrase = DecodeChunk(chunk);
                    // The separator goes before every phrase except the first; an unknown group
                    // gives no phrase and no separator.
                    if (builder.Length > 0 && phrase.Length > 0)
                        builder.Append(", ");

                    builder.AppendFormat("{0}", phrase);
                }
            }

            // If every group is unknown, the result is an empty string.
            return builder.ToString().Trim();
        }

        private static string DecodeChunk(string weather)
        {
            var builder = new StringBuilder();

            if (!string.IsNullOrEmpty(weather))
            {
                // An exact "+FC" is matched before the prefixes are stripped, so "-FC" still
                // decodes as "Light Funnel cloud".
                if (weather == "+FC")
                {
                    builder.Append("Tornado");
                    return builder.ToString().Trim();
                }

                var light = false;
                var heavy = false;
                var vicinity = false;

                // "-" is checked before "+", so "-+RA" sets both flags and, because each prefix is
                // inserted at the front, gives "Heavy Light Rain".
                if (weather.StartsWith("-"))
                {
                    light = true;
                    weather = weather.Remove(0, 1);
                }

                if (weather.StartsWith("+"))
                {
                    heavy = true;
                    weather = weather.Remove(0, 1);
                }

                if (weather.StartsWith("VC"))
                {
                    vicinity = true;
                    weather = weather.Remove(0, 2);
                }

                // SHRA is handled on its own because pairwise decoding would give "Showers Rain".
                if (weather == "SHRA")
                {
                    builder.Append("Rain Showers");
                }
                else
                {
                    // Codes are read two characters at a time; an unknown pair adds nothing and an
                    // odd last character is dropped, so "TSRAX" gives "Thunderstorm Rain".
                    while (weather.Length > 1)
                    {
                        var value = weather.Substring(0, 2);
                        string interp;
                        if (WeatherLookup.TryGetValue(value, out interp))
                            builder.AppendFormat("{0} ", interp);
                        weather = weather.Remove(0, 2);
                    }
                }

                // Inserting at index 0 puts the intensity word before all decoded codes; for
                // example "+TSRA" gives "Heavy Thunderstorm Rain".
                if (light)
                    builder.Insert(0, "Light ");
                if (heavy)
                    builder.Insert(0, "Heavy ");
                // The trailing space left by the loop is folded into the suffix here, and
                // otherwise removed by the final Trim.
                if (vicinity)
                    builder.Append(" in vicinity").Replace("  ", " ");
            }

            return builder.ToString().Trim();
        }
    }
}
