using System;
using System.Windows;
using Microsoft.Phone.Tasks;

namespace PriroRel.Pages.Info
{
	public partial class LocationPermission
	{
		/// <summary>
		/// Initializes a new instance of the LocationPermission class.
		/// </summary>
		public LocationPermission()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Called when the user taps on the done button.
		/// </summary>
		/// <param name="sender">Object invoking the event.</param>
		/// <param name="e">Event parameter.</param>
		private void DoneClick(object sender, EventArgs e)
		{
			// Goes forward to the main page instead of back, so this notice stays in the back
			// stack.
			NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.RelativeOrAbsolute));
		}

		/// <summary>
		/// Called when the privacy link is clicked and we need to display the privacy policy webpage.
		/// </summary>
		/// <param name="sender">Object invoking the event.</param>
		/// <param name="e">Event parameter.</param>
		private void PrivacyClick(object sender, RoutedEventArgs e)
		{
			// Shows the location privacy policy in the external browser, which leaves the app.
			var task = new WebBrowserTask { Uri = new Uri("http://www.metar-app.example/privacy-location.html") };
			task.Show();
		}
	}
}
