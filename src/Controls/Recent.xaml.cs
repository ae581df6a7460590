using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PriroRel.Components;
using PriroRel.Data.Metar;
using Microsoft.Phone.Controls;

namespace PriroRel.Controls
{
	/// <summary>
	/// Logic for Recent.xaml
	/// </summary>
	public partial class Recent : IPivotInitializable
	{
		private Data.Settings _settings = Data.Settings.Load();
		private string _recentMetarCache = string.Empty;
		private bool _needsInitialization;

		/// <summary>
		/// Reading this property has side effects: it reloads settings and updates the cache. A
		/// second read with no change between returns false.
		/// </summary>
		public bool NeedsInitialization
		{
			get
			{
				_needsInitialization = false;

				_settings = Data.Settings.Load();

				// The cache starts empty, so an empty list needs no first load, but emptying a shown
				// list is a change and reloads it empty.
				if (_recentMetarCache != _settings.RecentMetarsList)
				{
					// Update strings now.
					_recentMetarCache = _settings.RecentMetarsList;
					_needsInitialization = true;
				}

				return _needsInitialization;
			}
		}

		/// <summary>
		/// Initializes a new instance of the Recent class.
		/// </summary>
		public Recent()
		{
			Visibility = Visibility.Collapsed;
			InitializeComponent();
		}

		/// <summary>
		/// Completion is always raised, either at once when there are no recent stations or from
		/// the service callback.
		/// </summary>
		public void Initialize()
		{
			// Remove all items
			listBoxStations.Items.Clear();

			// Create and call service
			var proxy = new MetarProxy();
			// A new proxy is created per call, so the handler is attached only once to each proxy.
			proxy.LoadMetarDataCompleted += ProxyLoadMetarDataCompleted;

			if (_settings.RecentMetars.Count > 0)
				proxy.LoadMetarDataAsync(_settings.RecentMetarsList);
			else
				OnControlInitializeCompleted(new EventArgs());

			Visibility = Visibility.Visible;
		}

		/// <summary>
		/// Called when the METAR service is done loading.
		/// </summary>
		/// <param name="sender">Object invoking the event.</param>
		/// <param name="e">Event parameter.</param>
		private void ProxyLoadMetarDataCompleted(object sender, MetarResponseEventArgs e)
		{
			// A failed request or zero results leaves the list empty, but completion is still
			// raised so the caller is not left waiting.
			if (e.MetarResponse != null && e.Error == null && e.MetarResponse.Data.NumResults > 0)
			{
				// Sorted by station id so the list order is stable no matter what order the
				// service returns.
				e.MetarResponse.Data.Sort(MetarSortOptions.StationId);

				foreach (Data.Metar.Metar metar in e.MetarResponse.Data.Metar)
				{
					// Create and get our Brief METAR from our custom control.
					var briefMetar = new BriefMetarControl {Metar = metar};

					// Add Brief METAR to our list so it is viewed.
					listBoxStations.Items.Add(briefMetar);
				}
			}

			OnControlInitializeCompleted(new EventArgs());
		}

		/// <summary>
		/// Called when the user taps on the list box containing the weather.
		/// </summary>
		/// <param name="sender">Object invoking the event.</param>
		/// <param name="e">Event parameter.</param>
		private void ListBoxStationsTap(object sender, GestureEventArgs e)
		{
			// Only taps on an item whose report is loaded navigate; the station id goes to the
			// results page as the code query value.
			var brief = listBoxStations.SelectedItem as BriefMetarControl;
			if (brief != null && brief.Metar != null)
			{
				var frame = Application.Current.RootVisual as PhoneApplicationFrame;
				if (frame != null)
				{
					listBoxStations.SelectedItem = null;
					frame.Navigate(new Uri(string.Format("/Results.xaml?code={0}", brief.Metar.StationId), UriKind.Relative));
				}
			}
		}

		/// <summary>
		/// Event triggered when the control is done initializing.
		/// </summary>
		public event EventHandler<EventArgs> ControlInitializeCompleted;

		/// <summary>
		/// Method to trigger the ControlInitializeCompleted event.
		/// </summary>
		/// <param name="e">Event parameter.</param>
		protected virtual void OnControlInitializeCompleted(EventArgs e)
		{
			// The handler is copied first so a listener removed between the check and the call
			// cannot cause a null invocation.
			var handler = ControlInitializeCompleted;
			if (handler != null)
				handler(this, e);
		}
	}
}
