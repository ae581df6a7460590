using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Threading;
using PriroRel.Data;
using Microsoft.Phone.Shell;

namespace PriroRel.Pages.Settings
{
	/// <summary>
	/// Logic for Units.xaml
	/// </summary>
	public partial class Units
	{
		/// <summary>
		/// Settings are read once when the page is constructed, so Done writes back whatever was
		/// loaded at that time plus the five radio choices.
		/// </summary>
		private readonly Data.Settings _settings = Data.Settings.Load();

		/// <summary>
		/// Initializes a new instance of the Units class.
		/// </summary>
		public Units()
		{
			InitializeComponent();

			Loaded += UnitsLoaded;
		}

		/// <summary>
		/// Called when the page is loaded and the RadioButtons need to act accordingly.
		/// </summary>
		/// <param name="sender">Object invoking the event.</param>
		/// <param name="e">Event parameter.</param>
		private void UnitsLoaded(object sender, RoutedEventArgs e)
		{
			// Each pair of buttons maps one boolean setting: the metric option is checked when the
			// setting is true, otherwise the imperial one.
			SelectRadioButton(_settings.MetricVisibility ? radioButtonKilometers : radioButtonMiles);
			SelectRadioButton(_settings.MetricTemperature ? radioButtonCelsius : radioButtonFahrenheit);
			SelectRadioButton(_settings.MetricPressure ? radioButtonMillibars : radioButtonInHg);
			SelectRadioButton(_settings.MetricClouds ? radioButtonMeters : radioButtonFeet);
			SelectRadioButton(_settings.MetricTime ? radioButton24h : radioButton12h);
		}

		/// <summary>
		/// Called when the user taps on the done button.
		/// </summary>
		/// <param name="sender">Object invoking the event.</param>
		/// <param name="e">Event parameter.</param>
		private void DoneClick(object sender, EventArgs e)
		{
			// An unchecked or indeterminate button counts as false, so with neither button of a
			// pair checked the imperial unit is stored.
			_settings.MetricVisibility = (radioButtonKilometers.IsChecked ?? false);
			_settings.MetricTemperature = (radioButtonCelsius.IsChecked ?? false);
			_settings.MetricPressure = (radioButtonMillibars.IsChecked ?? false);
			_settings.MetricClouds = (radioButtonMeters.IsChecked ?? false);
			_settings.MetricTime = (radioButton24h.IsChecked ?? false);

			// Saving happens before leaving the page; Cancel skips this step, so nothing changed
			// on the page is kept.
			_settings.Save();
			PriroRel.Data.Utils.Return(NavigationService);
		}

		/// <summary>
		/// Called when the user taps on the cancel button.
		/// </summary>
		/// <param name="sender">Object invoking the event.</param>
		/// <param name="e">Event parameter.</param>
		private void CancelClick(object sender, EventArgs e)
		{
			PriroRel.Data.Utils.Return(NavigationService);
		}

		/// <summary>
		/// Selects the specified radio button.
		/// </summary>
		/// <param name="button">The RadioButton to be selected.</param>
		private static void SelectRadioButton(RadioButton button)
		{
			// Checking is queued on the dispatcher instead of being set directly in the Loaded
			// handler; a null button is ignored.
			if (button != null)
				button.Dispatcher.BeginInvoke(() => button.IsChecked = true);
		}
	}
}
