namespace PriroRel.Controls
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using PriroRel.Components;
    using PriroRel.Data;
    using PriroRel.Data.Metar;
    using Microsoft.Phone.Controls;

    /// <summary>
    /// UserControl that defines the favorites
    /// </summary>
    public partial class Favorite : UserControl, IPivotInitializable
    {
        /// <summary>
        /// Gets a reference to the new flag.
        /// </summary>
        public bool NeedsInitialization
        {
            // Reading this property reloads the settings and records the current favorites list,
            // so a second read returns false unless the list changed in between.
            get
            {
                this._needsInitialization = false;
                this._settings = Settings.Load();
                
                // this checks to see if the list of stations has been modified; a list that was
                // never shown starts as empty, so only emptying a shown list counts as a change.
                if (this._favoriteCache != this._settings.FavoriteMetarsList)
                {
                    this._favoriteCache = this._settings.FavoriteMetarsList;
                    this._needsInitialization = true;
                }

                return this._needsInitialization;
            }
        }

        /// <summary>
        /// Stores the last station list in memory so it can validate if
        /// anything has been changed in the settings and only load WHEN
        /// needed
        /// </summary>
        private string _favoriteCache = string.Empty;

        /// <summary>
        /// Cached flag for faster reponse when the page navigated to.
        /// </summary>
        private bool _needsInitialization = true;
        
        /// <summary>
        /// Cached settings for faster response when a refresh is pulled.
        /// </summary>
        private Settings _settings = Settings.Load();

        /// <summary>
        /// Constructor that initializes the UI components.
        /// </summary>
        public Favorite()
        {
            // initially, hide the favorite so that it doesn't consume space
            this.Visibility = Visibility.Collapsed;

            this.InitializeComponent();
        }

        /// <summary>
        /// Initializes the control
        /// </summary>
        public void Initialize()
        {
            // clear the contents
            this.listBoxStations.Items.Clear();

            // create the proxy that loads the most recent METAR of each station
            MetarProxy proxy = new MetarProxy();
            // Only the latest report for each favorite station is requested, giving one row per
            // station.
            proxy.MostRecentForEachStation = true;
            proxy.LoadMetarDataCompleted += new EventHandler<MetarResponseEventArgs>(this.ProxyLoadMetarDataCompleted);

            // if there are favorites
            if (this._settings.FavoriteMetars != null && this._settings.FavoriteMetars.Count > 0)
            {
                // load the data for the favorites
                proxy.LoadMetarDataAsync(this._settings.FavoriteMetarsList);
            }
            else
            {
                // With no favorites, completion is raised at once so the containing pivot page can
                // stop its progress indicator.
                this.OnControlInitializeCompleted(new EventArgs()); 
            }

            // set the visibility for the favorites to visible
            this.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Handler for a METAR loading completed
        /// </summary>
        /// <param name="sender">A reference to the proxy</param>
        /// <param name="e">Arguments from event.</param>
        private void ProxyLoadMetarDataCompleted(object sender, MetarResponseEventArgs e)
        {
            // make sure there isn't an error and there is information
            if (e.MetarResponse != null && e.Error == null
                && e.MetarResponse.Data != null && e.MetarResponse.Data.NumResults > 0)
            {
                // Sorting by station id keeps the favorites in a steady order whatever order the
                // service returns them in.
                e.MetarResponse.Data.Sort(MetarSortOptions.StationId);
                
                // create the brief METars for the results
                foreach (Metar metar in e.MetarResponse.Data.Metar)
                {
                    // create a new brief control for the metar
                    BriefMetarControl control = new BriefMetarControl();
                    control.Metar = metar;
                    
                    // add it to the favorite's list
                    this.listBoxStations.Items.Add(control);
                }  
            }

            // raise the event that we are complete.
            this.OnControlInitializeCompleted(new EventArgs());
        }

        /// <summary>
        /// Called when one of the favorites are tapped to get to the Results.xaml page
        /// </summary>
        /// <param name="sender">Reference to the list box.</param>
        /// <param name="e">Arguments from gesture event.</param>
        private void ListBoxStationsTap(object sender, Microsoft.Phone.Controls.GestureEventArgs e)
        {
            // Only a selected item that is a brief METAR with data leads to navigation; taps on
            // anything else do nothing.
            BriefMetarControl briefControl = listBoxStations.SelectedItem as BriefMetarControl;

            if (briefControl != null && briefControl.Metar != null)
            {
                PhoneApplicationFrame phoneFrame = Application.Current.RootVisual as PhoneApplicationFrame;
                if (phoneFrame != null)
                {
                    listBoxStations.SelectedItem = null;
                    // The station id is passed to the results page in its query string under the
                    // "code" key.
                    phoneFrame.Navigate(new Uri(string.Format("/Results.xaml?code={0}", briefControl.Metar.StationId), UriKind.Relative));        
                }
            }
        }

        /// <summary>
        /// An event raised when the control initializes and warrants
        /// passing that data to the container pivot page to stop
        /// the progress bar
        /// </summary>
        public event EventHandler<EventArgs> ControlInitializeCompleted;

        /// <summary>
        /// Actual method that raises the event
        /// </summary>
        /// <param name="e">Arguments for the event.</param>
        protected virtual void OnControlInitializeCompleted(EventArgs e)
        {
            // The handler is copied first so that a subscriber removed after the null check cannot
            // cause a null call.
            EventHandler<EventArgs> handler = this.ControlInitializeCompleted;
            if (handler != null)
            {
                // raise the event
                handler(this, e);
            }
        }
    }
}
