using System;
using System.Windows;

namespace PriroRel.Pages.Settings
{
	/// <summary>
	/// Logic for About.xaml
	/// </summary>
	public partial class About
	{
		/// <summary>
		/// Initializes a new instance of the About class.
		/// </summary>
		public About()
		{
			InitializeComponent();

			Loaded += AboutLoaded;
		}

		/// <summary>
		/// Called when the page is loaded.
		/// </summary>
		/// <param name="sender">Object invoking the event.</param>
		/// <param name="e">Event parameter.</param>
		private void AboutLoaded(object sender, RoutedEventArgs e)
		{
			// Before 2011 the text from the XAML stays as it is; from then on the range ends at
			// the device's current year, e.g. "2010-2013".
			if (DateTime.Now.Year > 2010)
				textBlockCopyright.Text = string.Format("© 2010-{0} Belsator, Inc.",
				                                        DateTime.Now.Year);
		}

		/// <summary>
		/// Called when the user taps on the website hyperlink.
		/// </summary>
		/// <param name="sender">Object invoking the event.</param>
		/// <param name="e">Event parameter.</param>
		private void BlockUrlClick(object sender, RoutedEventArgs e)
		{
			// Opens the external browser, which leaves the app.
			var task = new Microsoft.Phone.Tasks.WebBrowserTask {Uri = new Uri("http://www.metar-app.example")};
			task.Show();
		}
	}
}
