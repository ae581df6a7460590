using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Xml.Serialization;
using System.Device.Location;
using System.Net.NetworkInformation;
using System.Windows.Markup;
using PriroRel.Data;
using PriroRel.Data.Taf;
using PriroRel.Data.Metar;
using PriroRel.Controls;
using Metar = PriroRel.Data.Metar.Metar;
using PivotItem = Microsoft.Phone.Controls.PivotItem;

namespace PriroRel
{
	public partial class Results : PhoneApplicationPage
	{
		#region Members
        private String _code = null;
		private Data.Settings _settings = null;
		private RangeInfoList _rangeInfoList = null;
		private NavBar _navBar = null;
		private Pivot _pivotMain = null;
        /// <summary>
        /// Set once the first request comes back with no observations. The retry then asks for the
        /// single most recent observation from the last 48 hours. Each new load clears it.
        /// </summary>
        private bool _secondTry = false;
        private bool _defaultToRaw = false;
        private bool _busy = false;
        private bool _noTaf = false;
		#endregion

		#region Constructors
		public Results()
		{
			// Required to initialize variables
			InitializeComponent();
			Loaded += new RoutedEventHandler( ResultsLoaded );
		}

        private void ResultsLoaded( object sender, RoutedEventArgs e )
        {
			_secondTry = false;
			Initialize();
        }

		public void Initialize()
		{
            // Stays true until the load ends, in the forecast handler or in NoResultsFound. Until
            // then the app bar handlers ignore clicks, so a refresh can't start a second load
            // halfway through.
            _busy = true;

			// Get our code
			NavigationContext.QueryString.TryGetValue( "code", out _code );
			// Only the exact value "1" skips the forecast request. Any other value, or none, still
			// fetches it.
			string s; NavigationContext.QueryString.TryGetValue( "noTaf", out s );
			_noTaf = s == "1";

			// Get our list of Metar counts
			_rangeInfoList = new RangeInfoList();

			// Load settings
			_settings = Data.Settings.Load();
			_defaultToRaw = _settings.DefaultToRaw;

			// Show spiny
			progressBar.Visibility = Visibility.Visible;

			// Set up navigation bar
			_navBar = new NavBar()
			{
				Margin = new Thickness( 20, 0, 20, 0 )
			};

			// Set up main pivot
			_pivotMain = new Pivot()
			{
				Margin = new Thickness( 0 ),
				Visibility = System.Windows.Visibility.Collapsed
			};
			_pivotMain.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler( PivotMainSelectionChanged );

			// Remove all content except title
			MainContent.Children.Clear();
			MainContent.Children.Add( _navBar );
			MainContent.Children.Add( _pivotMain );

			// Remember to make title content visible
			PageTitle.Text = String.Format( "{0} weather", _code.ToUpper() );
			PageTitle.Visibility = System.Windows.Visibility.Visible;

			// Set toggle state of favorite button
			bool isFavorite = _settings.IsFavoriteMetar( _code );

			// Find buttons by text
			foreach( ApplicationBarIconButton b in this.ApplicationBar.Buttons )
			{
				// If the airport is already a favourite, the button is switched to its remove
				// form.
				if( isFavorite && b.Text == "favorite" )
				{
					b.IconUri = new Uri( "/Media/Icons/appbar.delete.rest.png", UriKind.Relative );
					b.Text = "unfavorite";
				}
				// Order matters. The raw button is first reset to its "raw" state, then flipped to
				// "full" if the setting says so. A refresh therefore always ends up matching the
				// setting, whatever state the button was left in.
				if( b.Text == "full" )
				{
					b.IconUri = new Uri( "/Media/Icons/appbar.raw.rest.png", UriKind.Relative );
					b.Text = "raw";
				}
				if( _defaultToRaw && b.Text == "raw" )
				{
					b.IconUri = new Uri( "/Media/Icons/appbar.raw.set.png", UriKind.Relative );
					b.Text = "full";
				}
			}

			// Call the service to get all metars
			MetarProxy proxyMetar;
			// The retry fetches only the newest report from a fixed 48 hour window. The normal
			// path fetches every report within the user's hour setting.
			if( _secondTry )
			{
				proxyMetar = new MetarProxy()
				{
					MostRecent = true,
					HoursBefore = 48
				};
			}
			else
			{
				proxyMetar = new MetarProxy()
				{
					MostRecent = false,
					MostRecentForEachStation = false,
					HoursBefore = _settings.HourBefore
				};
			}

			// Set up the event handler and make the call
			proxyMetar.LoadMetarDataCompleted += new EventHandler<MetarResponseEventArgs>( ProxyLoadMetarDataCompleted );
			// The metar handler starts the forecast request, or skips it, so the two requests
			// always run in that order.
			proxyMetar.LoadMetarDataAsync( _code );

			// UGTB
			if( _code.ToUpper() == "UGTB" )
				ApplicationTitle.Text = "YOU'RE ALWAYS WELCOME IN TBILISI";
		}

		// Metar data event
		private void ProxyLoadMetarDataCompleted( object sender, MetarResponseEventArgs e )
		{
			// Without errors we should have a response to show
			if( e.MetarResponse != null && e.Error == null && e.MetarResponse.Data != null )
			{
				// Do we have any results?
				if( e.MetarResponse.Data.NumResults > 0 )
				{
					// For safety, sort these again
					e.MetarResponse.Data.Sort( MetarSortOptions.ObservationTime );

					// Save the most recent
					_settings.AddRecentMetar( e.MetarResponse.Data.Metar[0] );

					// Store the data for settings
					_settings.Save();

					// Fill pivot with content
					foreach( Metar metar in e.MetarResponse.Data.Metar )
					{

						// Populate control
						MetarControl metarControl = new MetarControl()
						{
							Metar = metar,
							Settings = _settings,
							Raw = _defaultToRaw
						};

						// Called after Metar, Settings and Raw are set, because it builds the view
						// from them.
						metarControl.Initialize();

						PivotItem metarItem = new PivotItem()
						{
							Margin = new Thickness(0)
						};

						// The fixed height keeps the list inside the page so it scrolls.
						ListBox scrollItem = new ListBox() {
							Margin = new Thickness(10),
							Height = 516,
							VerticalAlignment = System.Windows.VerticalAlignment.Top
						};

						scrollItem.Items.Add( metarControl );

						metarItem.Content = scrollItem;

						// Add to items
						_pivotMain.Items.Add( metarItem );

						// Keep track of the time of this metar in the tag (Kind of like membership)
						metarItem.Tag = _rangeInfoList.Add( metar );
					}

					// Call the service to get all tafs
					TafProxy proxyTaf;
					// The forecast page is added after all the metar pages, so it is always last.
					if( !_noTaf )
					{
						proxyTaf = new TafProxy()
						{
							MostRecent = true,
							MostRecentForEachStation = true
						};

						// Set up the event handler and make the call
						proxyTaf.LoadTafDataCompleted += new EventHandler<TafResponseEventArgs>( ProxyLoadTafDataCompleted );
						proxyTaf.LoadTafDataAsync( _code );

						return;
					}

					// Mimic TAF response
					ProxyLoadTafDataCompleted( null, new TafResponseEventArgs( new TafResponse() ) );
					return;
				}
				else if( !_secondTry )
				{
					// Second Try
					_secondTry = true;
					// Re-runs the whole setup with _secondTry set. This happens at most once,
					// because the next empty result goes to NoResultsFound.
					Initialize();
					return;
				}
			}

			// No Results found
			NoResultsFound();
		}

		/// <summary>
		/// Shows a single "no data" page and hides the nav bar, since there are no ranges to
		/// navigate.
		/// </summary>
		private void NoResultsFound()
		{
			// Add to items
			PivotItem pivot = new PivotItem()
			{
				Margin = new Thickness( 0 ),
				Content = new NoDataControl()
			};

			_pivotMain.Items.Add( pivot );

			// Make it visible
			_pivotMain.Visibility = System.Windows.Visibility.Visible;
			progressBar.Visibility = System.Windows.Visibility.Collapsed;

			// Hide navigation
			_navBar.Visibility = System.Windows.Visibility.Collapsed;

			_busy = false;
		}

		// TAF data event
		private void ProxyLoadTafDataCompleted( object sender, TafResponseEventArgs e )
		{
			// Without errors we should have a response to show
			if( e.TafResponse != null && e.Error == null && e.TafResponse.Data != null && e.TafResponse.Data.NumResults > 0 )
			{
				// Should only be one of these per reponse
				Taf taf = e.TafResponse.Data.Taf[0];

				// Create a pivot item
				PivotItem pivotItem = new PivotItem()
				{
					Margin = new Thickness( 0 )
				};

				// Add to content

				ListBox scrollItem = new ListBox() {
							Margin = new Thickness(10),
							Height = 516,
							VerticalAlignment = System.Windows.VerticalAlignment.Top
						};

				// Now add a forecast control for each forecast in the taf
				int iCounter = 0;
				// Count gives each control its position within the forecast, starting at 0.
				foreach( TafForecast forecast in taf.Forecast )
				{
					ForecastControl forecastControl = new ForecastControl()
					{
						Forecast = forecast,
						Taf = taf,
						Settings = _settings,
						Raw = _defaultToRaw,
						Count = iCounter
					};

					forecastControl.Initialize();

					// Add to container
					scrollItem.Items.Add(forecastControl);
					++iCounter;
				}

				// Keep track of the time of this taf in the tag (Kind of like membership)
				pivotItem.Tag = _rangeInfoList.Add( taf );
				pivotItem.Content = scrollItem;

				// Add to items
				_pivotMain.Items.Add( pivotItem );

				// Jump to new item
				if( _pivotMain.Items.Count > 1 )
					_pivotMain.Dispatcher.BeginInvoke( () =>
						{
							// Count - 2 selects the last metar page, just before the new forecast
							// page. This is deferred through the dispatcher so the pivot has taken
							// in the new item first.
							_pivotMain.SelectedIndex = _pivotMain.Items.Count - 2;
						}
					);
			}
			else if( _pivotMain.Items.Count > 0 )
				_pivotMain.Dispatcher.BeginInvoke( () =>
					{
						// Without a forecast page, the last page is the last metar.
						_pivotMain.SelectedIndex = _pivotMain.Items.Count - 1;
					}
				);

			// Move navigation to the last item
			_navBar.Render( _rangeInfoList );

			// Make it visible
			_pivotMain.Visibility = System.Windows.Visibility.Visible;
			progressBar.Visibility = System.Windows.Visibility.Collapsed;

            _busy = false;
		}
		#endregion

		#region Commands
		// Settings click
		private void BarIconSettingsClick( object sender, EventArgs e )
		{
            // Debounce button
            if( _busy )
                return;

			// Navigates by setting Source rather than calling Navigate.
			NavigationService.Source = new Uri( "/Settings.xaml", UriKind.Relative );
		}

		// Refresh click
		private void BarIconRefreshClick( object sender, EventArgs e )
		{
            // Debounce button
            if( _busy )
                return;

			_secondTry = false;
			Initialize();
		}

		// Raw click
		private void BarIconRawClick( object sender, EventArgs e )
		{
            // Debounce button
            if( _busy )
                return;

            // Blocks other app bar actions while every page is re-rendered.
            _busy = true;

			ApplicationBarIconButton button = sender as ApplicationBarIconButton;
			if( button != null )
			{
				// The button text records the current mode: "raw" means the full view is showing,
				// "full" means the raw view is.
				if( button.Text == "raw" )
				{
					button.IconUri = new Uri( "/Media/Icons/appbar.raw.set.png", UriKind.Relative );
					button.Text = "full";
				}
				else
				{
					button.IconUri = new Uri( "/Media/Icons/appbar.raw.rest.png", UriKind.Relative );
					button.Text = "raw";
				}
			}

			// Force change re-render
			foreach( object o in _pivotMain.Items )
			{
				PivotItem item = o as PivotItem;
				if( item != null )
				{
					ListBox scroller = item.Content as ListBox;
					if( scroller != null )
					{
						foreach( object control in scroller.Items )
						{
							if( control is MetarControl )
							{
								MetarControl metarControl = control as MetarControl;
								// Each control is flipped from its own state rather than set from
								// the button. This keeps every page in step with the others.
								metarControl.Raw = !metarControl.Raw;
							}

							if( control is ForecastControl )
							{
								ForecastControl forecastControl = control as ForecastControl;
								forecastControl.Raw = !forecastControl.Raw;
							}
						}
					}
				}
			}

            _busy = false;
		}

		// Favorite click
		private void BarIconFavoriteClick( object sender, EventArgs e )
		{
            // Debounce button
            if( _busy )
                return;

            ApplicationBarIconButton button = sender as ApplicationBarIconButton;
			if( button != null )
			{
				if( button.Text == "favorite" )
				{
					// The button text decides whether to add or remove, so it must stay in step
					// with the saved favourites.
					_settings.AddFavoriteMetar( _code );
					button.IconUri = new Uri( "/Media/Icons/appbar.delete.rest.png", UriKind.Relative );
					button.Text = "unfavorite";
				}
				else
				{
					_settings.RemoveFavoriteMetar( _code );
					button.IconUri = new Uri( "/Media/Icons/appbar.favs.rest.png", UriKind.Relative );
					button.Text = "favorite";
				}
			}

			// Commit changes
			_settings.Save();
		}
		#endregion

		#region Events
		private void PivotMainSelectionChanged( object sender, System.Windows.Controls.SelectionChangedEventArgs e )
		{
			// Unpack current item
			PivotItem item = _pivotMain.SelectedItem as PivotItem;
			if( item != null )
			{
				// Pages without a RangeInfo tag set Current to null.
				_navBar.Current = item.Tag as RangeInfo;
				_navBar.Render( _rangeInfoList );
			}
		}
		#endregion
	}
}
