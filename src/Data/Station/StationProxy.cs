/*
 * Downloads station records over HTTP and hands them to listeners through
 * LoadStationDataCompleted. A call builds the query from an optional station code and the stored
 * RadialDistance. It starts a WebClient download, deserializes the text into a StationResponse and
 * raises the event with either the response or the download error.
 */
using System;
using System.Net;
using System.Text;
using System.Threading;
using PriroRel.Resources;

namespace PriroRel.Data.Station
{
    /// <summary>
    /// Each constructor fills one of the two properties and leaves the other null.
    /// </summary>
    public class StationResponseEventArgs : EventArgs
    {
        public StationResponse StationResponse { get; set; }
        public Exception Error { get; set; }

        public StationResponseEventArgs(StationResponse e)
        {
            StationResponse = e;
            Error = null;
        }

        public StationResponseEventArgs(Exception ex)
        {
            StationResponse = null;
            Error = ex;
        }
    }

    public class StationProxy
    {
        public event EventHandler<StationResponseEventArgs> LoadStationDataCompleted;

        public Disc RadialDistance { get; set; }

        /// <summary>
        /// The disc is stored, so later calls by station code also carry this radius filter.
        /// </summary>
        public void LoadStationDataAsync(Disc radialDistance)
        {
            RadialDistance = radialDistance;
            LoadStationDataAsync(string.Empty);
        }

        public void LoadStationDataAsync(string code)
        {
            // Each call uses its own WebClient, so overlapping calls each raise their own
            // completion event.
            var client = new WebClient();
            client.DownloadStringCompleted += ClientDownloadStringCompleted;
            client.DownloadStringAsync(new Uri(FormatRequest(code)));
        }

        private string FormatRequest(string code)
        {
            var request = new StringBuilder("http://weather.aero/dataserver1_4/httpparam?dataSource=stations&requestType=retrieve&format=xml");

            if (!string.IsNullOrEmpty(code))
                request.AppendFormat("&stationString={0}", code);

            // Appends the string form of the Disc object as it stands.
            if (RadialDistance != null && RadialDistance.IsValid)
                request.Append(RadialDistance);

            return request.ToString();
        }

        private void ClientDownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            // When Main.NetworkDelay is set, its text is read as milliseconds and blocks the
            // thread that handles the completion. Text that is not a number makes int.Parse throw.
            if(!string.IsNullOrEmpty(Main.NetworkDelay))
                Thread.Sleep(int.Parse(Main.NetworkDelay));

            if (e.Error == null)
            {
                // A response that fails to deserialize arrives as a null StationResponse with a
                // null Error, so handlers need to check both.
                var resp = Serializer.DeserializeFromXml<StationResponse>(e.Result);
                OnLoadStationDataCompleted(new StationResponseEventArgs(resp));
            }
            else
                OnLoadStationDataCompleted(new StationResponseEventArgs(e.Error));
        }

        protected virtual void OnLoadStationDataCompleted(StationResponseEventArgs e)
        {
            // Copying to a local keeps a handler removed on another thread from becoming null
            // between the check and the call.
            var handler = LoadStationDataCompleted;
            if (handler != null) handler(this, e);
        }
    }
}
