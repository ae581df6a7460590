using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using PriroRel.Data;
using PriroRel.Data.Metar;
using Microsoft.Phone.Controls;

namespace PriroRel.Controls
{
	/// <summary>
	/// Logic for BriefMetarControl.xaml
	/// </summary>
	public partial class BriefMetarControl
	{
		/// <summary>
		/// Wind text alternates between speed and gust; this holds which one is shown now.
		/// </summary>
		private bool _showingGusts;
		/// <summary>
		/// Stops a second timer from being created if the control is loaded again while its timer
		/// runs; Unloaded disposes the timer and clears this, so the next Loaded starts a new one.
		/// </summary>
		private bool _timerInitialized;
		private Timer _timer;

		public Data.Metar.Metar Metar { get; set; }

		/// <summary>
		/// Initializes a new instance of the BriefMetarControl class.
		/// </summary>
		public BriefMetarControl()
		{
			// Stays hidden until Loaded finds a report, so an item with no report never shows.
			Visibility = Visibility.Collapsed;

			InitializeComponent();
			Loaded += BriefMetarControlLoaded;
			Unloaded += BriefMetarControlUnloaded;
		}

		/// <summary>
		/// Called when the control leaves the page, so its gust timer stops with it.
		/// </summary>
		private void BriefMetarControlUnloaded(object sender, RoutedEventArgs e)
		{
			if (_timer != null)
				_timer.Dispose();
			_timerInitialized = false;
		}

		/// <summary>
		/// Called when the control is loaded and needs more initialization.
		/// </summary>
		/// <param name="sender">Object invoking the event.</param>
		/// <param name="e">Event parameter.</param>
		private void BriefMetarControlLoaded(object sender, RoutedEventArgs e)
		{
			// All display setup waits for Loaded because Metar is assigned after construction.
			if (Metar != null)
			{
				textBlockStationId.Text = Metar.StationId.ToUpper();
				textBlockFlightCategory.Text = Metar.FlightCategory.ToString().ToUpper();

				switch (Metar.FlightCategory)
				{
					case MetarFlightCategory.Vfr:
						rectangeFlightCategory.Fill = new SolidColorBrush(Color.FromArgb(0xFF, 0x96, 0xC8, 0x00));
						break;
					case MetarFlightCategory.Mvfr:
						rectangeFlightCategory.Fill = new SolidColorBrush(Color.FromArgb(0xFF, 0x3E, 0xB9, 0xFF));
						break;
					case MetarFlightCategory.Ifr:
						rectangeFlightCategory.Fill = new SolidColorBrush(Color.FromArgb(0xFF, 0xFF, 0x33, 0x33));
						break;
						case MetarFlightCategory.Lifr:
						rectangeFlightCategory.Fill = new SolidColorBrush(Color.FromArgb(0xFF, 0xff, 0x94, 0x16));
						break;
					// For an unknown category the colour box is hidden and the label cleared, so
					// no colour or text is shown.
					default:
						rectangeFlightCategory.Visibility = Visibility.Collapsed;
						textBlockFlightCategory.Text = string.Empty;
						break;
				}
				
				// A direction of zero or less is displayed as "Calm" whatever the speed, and the
				// wind sock stays hidden.
				if (Metar.WindDirDegrees > 0)
				{
					// We have wind direction, lets animate it.
					textBlockWindAngle.Text = string.Format("{0}º", Metar.WindDirDegrees);
					Utils.AnimateWindSock(imageWindSock, Metar.WindDirDegrees);
					textBlockWindSpeed.Text = string.Format("{0} knts", Metar.WindSpeedKt);
					textBlockWindAngle.Visibility = Visibility.Visible;
					imageWindSock.Visibility = Visibility.Visible;
					textBlockWindSpeed.Visibility = Visibility.Visible;

					// Setup a timer to flip wind speed with gust if there is gusts
					if (Metar.WindGustKt > 0 && !_timerInitialized)
					{
						// Flips every 1.5 seconds starting 1.5 seconds after load; only stations
						// that report a gust get a timer.
						_timer = new Timer(TimerTick);
						_timer.Change(1500, 1500);
						_timerInitialized = true;
					}
				}
				else
				{
					textBlockWindAngle.Text = "Calm";
					// The margin is adjusted here because the sock image next to the text stays
					// hidden when calm.
					textBlockWindAngle.Margin = new Thickness(35, 10, 0, 10);
					textBlockWindAngle.Visibility = Visibility.Visible;
				}
				Visibility = Visibility.Visible;
			}
		}

		/// <summary>
		/// Called when the timer tick for changing wind speed and gusts.
		/// </summary>
		private void TimerTick(object state)
		{
			// Runs on a thread-pool thread, so text changes go through the dispatcher while the
			// flag is toggled on the timer thread.
			if (_showingGusts)
			{
				textBlockWindSpeed.Dispatcher.BeginInvoke(() => { textBlockWindSpeed.Text = string.Format("{0} knts", Metar.WindSpeedKt); });
				_showingGusts = false;
			}
			else
			{
				textBlockWindSpeed.Dispatcher.BeginInvoke(() => { textBlockWindSpeed.Text = string.Format("{0} gusts", Metar.WindGustKt); });
				_showingGusts = true;
			}
		}

		/// <summary>
		/// Called when the user taps Remove All or Remove This from the options menu.
		/// </summary>
		/// <param name="sender">Object invoking the event.</param>
		/// <param name="e">Event parameter.</param>
		private void MenuItemClick(object sender, RoutedEventArgs e)
		{
			var element = sender as MenuItem;
			var parent = Parent as ListBox;

			if (element != null && parent != null)
			{
				// The parent list's Tag picks which stored list is changed: "favorite" or
				// "recent". Any other tag changes settings on neither list but still updates the
				// displayed list.
				string tag = parent.Tag as string;

				if (element.Name == "removeAll")
				{
					if (MessageBox.Show("Are you sure you want to clear the entire list?", "Clear list confirmation",
					                    MessageBoxButton.OKCancel) == MessageBoxResult.OK)
					{
						// Settings are loaded fresh so changes made since this control was created
						// are not overwritten.
						Data.Settings settings = Data.Settings.Load();
						switch (tag)
						{
							case "favorite":
								settings.FavoriteMetars.Clear();
								break;
							case "recent":
								settings.RecentMetars.Clear();
								break;
						}
						settings.Save();

						parent.Items.Clear();
					}
				}

				if (element.Name == "removeOne")
				{
					Data.Settings settings = Data.Settings.Load();
					switch (tag)
					{
						case "favorite":
							settings.RemoveFavoriteMetar(Metar.StationId);
							break;
						case "recent":
							settings.RemoveRecentMetar(Metar.StationId);
							break;
					}
					// Storage is saved first, then the item is removed from the visible list.
					settings.Save();
					parent.Items.Remove(this);
				}
			}
		}
	}
}
