using System;
using System.IO.IsolatedStorage;
using System.Net;
using System.Text;

using PriroRel.Resources;

namespace PriroRel.Data.Taf
{
    /// <summary>
    /// Wraps one request to the public prirorel data server for TAF forecasts and raises
    /// LoadTafDataCompleted once per call, with either the parsed response or the error.
    /// </summary>
    public class TafProxy
    {
        public event EventHandler<TafResponseEventArgs> LoadTafDataCompleted;

        public Int32 HoursBefore { get; set; }
        public Boolean MostRecent { get; set; }
        public Boolean MostRecentForEachStation { get; set; }
        public Disc RadialDistance { get; set; }
        
        /// <summary>
        /// Defaults ask for the last 12 hours and keep only the newest forecast per station.
        /// </summary>
        public TafProxy()
        {
            HoursBefore = 12;
            MostRecent = false;
            MostRecentForEachStation = true;
        }

        /// <summary>  
        /// Starts loading the TAF data for the given station code.
        /// </summary>
        public void LoadTafDataAsync(String code)
        {
            // A new WebClient per call, so overlapping requests each get their own completion.
            var wc = new WebClient();
            wc.DownloadStringCompleted += new DownloadStringCompletedEventHandler(ClientDownloadStringCompleted);
            wc.DownloadStringAsync(new Uri(FormatRequest(code)));
        }

        /// <summary>
        /// Builds the TAF request uri for the given station code.
        /// </summary>
        private String FormatRequest(String code)
        {
            var request = new StringBuilder();
            // HoursBefore goes in unconditionally; the other parameters are appended only when
            // set, so the query string never carries empty values.
            request.AppendFormat("http://weather.aero/dataserver1_4/httpparam?dataSource=tafs&requestType=retrieve&format=xml&hoursBeforeNow={0}", HoursBefore);

            //if code is empty, allow uri to pull back defaults
            if (!String.IsNullOrEmpty(code))
            {
                request.AppendFormat("&stationString={0}", code);
            }

            if (MostRecent)
            {
                request.Append("&mostRecent=true");
            }

            if (MostRecentForEachStation)
            {
                request.Append("&mostRecentForEachStation=true");
            }

            // The disc formats its own query fragment, so its ToString must begin with an
            // ampersand to join this string correctly.
            if (RadialDistance != null && RadialDistance.IsValid)
            {
                request.Append(RadialDistance.ToString());
            }

// ReSharper disable RedundantToStringCall
            return request.ToString();
// ReSharper restore RedundantToStringCall
        }

        /// <summary>
        /// Runs on whatever thread WebClient completes on; handlers that touch UI must take that
        /// into account.
        /// </summary>
        private void ClientDownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            //test purposes only
            if (!String.IsNullOrEmpty(Main.NetworkDelay))
            {
                System.Threading.Thread.Sleep(Int32.Parse(Main.NetworkDelay));
            }

            if (e.Error == null)
            {
                // A parse failure yields a null TafResponse rather than an error, so subscribers
                // still get their completion.
                var tafResponse = Serializer.DeserializeFromXml<TafResponse>(e.Result);
                OnLoadTafDataCompleted(new TafResponseEventArgs(tafResponse));
            }
            else
            {
                OnLoadTafDataCompleted(new TafResponseEventArgs(e.Error));
            }
        }

        protected virtual void OnLoadTafDataCompleted(TafResponseEventArgs e)
        {
            // Copied to a local so a handler removed between the null check and the call cannot
            // cause a null reference.
            var handler = LoadTafDataCompleted;
            if (handler != null) handler(this, e);
        }
    }
}
