/*
 * Shows what is new in the current version. Done records that version as seen, so App's start-up
 * check stops sending the user here. It then moves on to the location permission page. The website
 * button opens the browser.
 */
using System;
using System.Windows;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;
using PriroRel.Data;

namespace PriroRel.Pages.Info {
    public partial class WhatsNew : PhoneApplicationPage {
        private readonly Data.Settings _settings = Data.Settings.Load();

        public WhatsNew() {
            InitializeComponent();
        }

        private void DoneClick(object sender, EventArgs e) {
            // Saving the current version as seen makes WhatsNewVersion equal Version, which is the
            // condition App checks before redirecting here.
            _settings.WhatsNewVersion = _settings.Version;
            _settings.Save();
            NavigationService.Navigate(new Uri("/Pages/Info/LocationPermission.xaml", UriKind.RelativeOrAbsolute));
        }

        private void WebsiteClick(object sender, RoutedEventArgs e) {
            var browse = new WebBrowserTask {Uri = new Uri("http://www.weather-app.example")};
            browse.Show();
        }
    }
}
