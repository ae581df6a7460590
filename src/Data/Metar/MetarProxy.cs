/*
 * Builds a METAR retrieve query for an aviation weather data server and downloads it
 * asynchronously with WebClient. When the download ends, the result is parsed into a
 * MetarResponse, and LoadMetarDataCompleted is raised with either the response or the error. Set
 * the query properties before calling LoadMetarDataAsync, because FormatRequest reads them at call
 * time.
 */
using System;
using System.Net;
using System.Text;
using System.Threading;
using PriroRel.Data;
using PriroRel.Resources;

namespace PriroRel.Data.Metar
{
    public class MetarProxy
    {
        public event EventHandler<MetarResponseEventArgs> LoadMetarDataCompleted;

        public int HoursBefore { private get; set; }

        public bool MostRecent { private get; set; }

        public bool MostRecentForEachStation { private get; set; }

        public Disc RadialDistance { get; set; }

        public MetarProxy()
        {
            // The defaults ask for the last 12 hours and only the newest report per station.
            HoursBefore = 12;
            MostRecent = false;
            MostRecentForEachStation = true;
        }

        public void LoadMetarDataAsync(string code)
        {
            // Each call uses a new WebClient, so overlapping loads each raise the event
            // separately.
            var wc = new WebClient();
            wc.DownloadStringCompleted += ClientDownloadStringCompleted;
            wc.DownloadStringAsync(new Uri(FormatRequest(code)));
        }

        private string FormatRequest(string code)
        {
            var sb = new StringBuilder();
            // For example, code "KSEA" with the defaults gives
            // hoursBeforeNow=12&stationString=KSEA&mostRecentForEachStation=true. An empty or null
            // code leaves out the station filter.
            sb.AppendFormat("http://weather.aero/dataserver1_4/httpparam?dataSource=metars&requestType=retrieve&format=xml&hoursBeforeNow={0}", HoursBefore);
            if (!string.IsNullOrEmpty(code))
            {
                sb.AppendFormat("&stationString={0}", code);
            }

            if (MostRecent)
            {
                sb.Append("&mostRecent=true");
            }

            if (MostRecentForEachStation)
            {
                sb.Append("&mostRecentForEachStation=true");
            }

            if (RadialDistance != null && RadialDistance.IsValid)
            {
                // The text of RadialDistance.ToString() is appended as it stands, and only when
                // IsValid is true.
                sb.Append(RadialDistance.ToString());
            }

            return sb.ToString();
        }

        private void ClientDownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            if (!string.IsNullOrEmpty(Main.NetworkDelay))
            {
                // Thread.Sleep takes milliseconds, so NetworkDelay must be an integer string; this
                // blocks the thread that runs the handler.
                Thread.Sleep(int.Parse(Main.NetworkDelay));
            }

            if (e.Error == null)
            {
                // The event is raised on whatever thread runs this handler; a reply that cannot be
                // read yields a null MetarResponse rather than an error.
                var response = Serializer.DeserializeFromXml<MetarResponse>(e.Result);
                OnLoadMetarDataCompleted(new MetarResponseEventArgs(response));
            }
            else
            {
                OnLoadMetarDataCompleted(new MetarResponseEventArgs(e.Error));
            }
        }

        protected virtual void OnLoadMetarDataCompleted(MetarResponseEventArgs e)
        {
            // Copying the delegate first means that a handler removed between the null check and
            // the call cannot cause a null invoke. If there are no subscribers, nothing happens.
            EventHandler<MetarResponseEventArgs> handler = LoadMetarDataCompleted;
            if (handler != null) handler(this, e);
        }
    }
}
