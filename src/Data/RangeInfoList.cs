/*
 * Collects time ranges built from METARs, TAF forecasts and TAFs, then lays them out along a
 * horizontal width. Compute must run after all Add calls. It shifts TAF entries so the earliest
 * one starts now, sorts the entries and fills missing end times. It then scales each duration into
 * a width, giving start and end offsets that run one after another.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PriroRel.Data
{
    public class RangeInfoList
    {
        #region Fields
        
        private readonly List<RangeInfo> _rangeInfo = new List<RangeInfo>();
        
        /// <summary>
        /// Caches the span in minutes. It is set on the first read of TotalRange and is never
        /// cleared, so later Adds or Compute calls reuse the first value.
        /// </summary>
        private int? _totalRange;

        #endregion
        
        #region Properties & Indexers
        
        public List<RangeInfo> RangeInfo
        {
            get { return _rangeInfo; }
        }

        /// <summary>
        /// Minutes from the earliest start to the latest end, rounded to an int. Min and Max throw
        /// on an empty list, so this is read only from Compute after its Count check.
        /// </summary>
        private double TotalRange
        {
            get
            {
                if (!_totalRange.HasValue && RangeInfo != null)
                {
                    var minDateTime = RangeInfo.Select(rangeinfo => rangeinfo.StartDateTime).Min();
                    var maxDateTime = RangeInfo.Select(rangeinfo => rangeinfo.EndDateTime).Max();

                    _totalRange = Convert.ToInt32(maxDateTime.Subtract(minDateTime).TotalMinutes);
                }

                return _totalRange ?? 0;
            }
        }

        #endregion
        
        #region Methods

        /// <summary>
        /// Each Add ignores null input and returns null. Otherwise it appends a new entry and
        /// returns it.
        /// </summary>
        public RangeInfo Add(Metar.Metar metar)
        {
            RangeInfo rinfo = null;

            if (metar != null)
            {
                rinfo = new RangeInfo(metar);
                _rangeInfo.Add(rinfo);
            }

            return rinfo;
        }

        public RangeInfo Add(Taf.TafForecast forecast)
        {
            RangeInfo rinfo = null;

            if (forecast != null)
            {
                rinfo = new RangeInfo(forecast);
                _rangeInfo.Add(rinfo);
            }

            return rinfo;
        }

        public RangeInfo Add(Taf.Taf taf)
        {
            RangeInfo rinfo = null;
            
            if (taf != null)
            {
                rinfo = new RangeInfo(taf);
                _rangeInfo.Add(rinfo);
            }

            return rinfo;
        }

        public void Compute(int forWidth)
        {
            if (_rangeInfo.Count > 0)
            {
                var now = DateTime.Now;
                // TAF entries are shifted before sorting so they are ordered by their shifted
                // times.
                OffsetTafs(now);

                _rangeInfo.Sort(new RangeInfoComparer());

                // An end equal to DateTime.MinValue marks an open range. It is closed at the start
                // of the following entry in comparer order, and the last entry is closed at now.
                for (var i = 0; i < _rangeInfo.Count -1; i++)
                {
                    if (_rangeInfo[i].EndDateTime == DateTime.MinValue)
                    {
                        _rangeInfo[i].EndDateTime = _rangeInfo[i + 1].StartDateTime;
                    }
                }
                if (_rangeInfo[_rangeInfo.Count - 1].EndDateTime == DateTime.MinValue)
                {
                    _rangeInfo[_rangeInfo.Count - 1].EndDateTime = now;
                }

                // TotalRange is read only after the end times are filled, so no MinValue end
                // enters the span.
                if (TotalRange > 0 && forWidth > 0)
                {
                    // For example, a 600-minute span with forWidth 300 gives a factor of 0.5. A
                    // 90-minute entry then gets width 45, and a 3-minute entry gets 1.5, which is
                    // raised to 2. Because of that minimum, the widths can add up to more than
                    // forWidth.
                    var factor = forWidth / TotalRange;
                    var start = 0d;
                    foreach (var rangeinfo in RangeInfo)
                    {
                        var width = rangeinfo.EndDateTime.Subtract(rangeinfo.StartDateTime).TotalMinutes;
                        width = factor*width;
                        if (width < 2d)
                        {
                            width = 2d;
                        }
    
                        // set stuff
                        rangeinfo.Width = width;
                        rangeinfo.Start = start;

                        start += width;

                        // Each entry starts where the previous one ended.
                        rangeinfo.End = start;
                    }
                }
            }
        }

        /// <summary>
        /// Finds the earliest start among Taf-category entries. FirstOrDefault yields
        /// DateTime.MinValue when there are none, and then nothing moves. Every TAF entry is
        /// shifted by the same amount, so spacing is kept: with the earliest at 12:00 and now at
        /// 14:30, a 12:00–18:00 entry becomes 14:30–20:30.
        /// </summary>
        private void OffsetTafs(DateTime now)
        {
            if (RangeInfo != null && RangeInfo.Count > 0)
            {
                // Get start time of earliest Taf forecast
                var startTime =
                    RangeInfo.Where(rangeinfo => rangeinfo.MetarFlightCategory == Metar.MetarFlightCategory.Taf)
                        .OrderBy(rangeinfo => rangeinfo.StartDateTime)
                        .Select(rangeinfo => rangeinfo.StartDateTime)
                        .FirstOrDefault();

                if (startTime != DateTime.MinValue)
                {
                    // grab the difference
                    var diff = now.Subtract(startTime);

                    // offset Taf RangeInfos by difference
                    foreach (var rangeinfo in RangeInfo)
                    {
                        if (rangeinfo.MetarFlightCategory == Metar.MetarFlightCategory.Taf)
                        {
                            rangeinfo.StartDateTime = rangeinfo.StartDateTime + diff;
                            rangeinfo.EndDateTime = rangeinfo.EndDateTime + diff;
                        }
                    }
                }
            }
        }

        #endregion
    }
}
