/*
 * Settings page. On load it checks the purchase state: a non-trial license is saved as purchased,
 * and a trial adds a purchase entry at the top of the list. Tapping an entry navigates to its
 * target page, and Done returns through Utils.Return.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using PriroRel.Controls;
using PriroRel.Data;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Marketplace;

namespace PriroRel
{
    public partial class Settings
    {
        /// <summary>
        /// Loaded once, when the page object is created; later changes made elsewhere are not
        /// reread.
        /// </summary>
        private readonly PriroRel.Data.Settings _settings = PriroRel.Data.Settings.Load();
        private readonly LicenseInformation _licenseInformation = new LicenseInformation();

        public Settings()
        {
            InitializeComponent();
            Loaded += SettingsLoaded;
        }

        private void SettingsLoaded(object sender, RoutedEventArgs e)
        {
            if (!_settings.IsPurchased)
            {
                if (_licenseInformation.IsTrial() == false)
                {
                    // Saving right away means later loads skip the license check, because
                    // IsPurchased is already true.
                    _settings.IsPurchased = true;
                    _settings.Save();
                }
                else
                {
                    // Loaded can fire again when the page is shown again; the Tag string marks
                    // that the entry was already inserted, which stops a duplicate.
                    if ((string)listBoxSettings.Tag != "purchase button added")
                    {
                        listBoxSettings.Items.Insert(0, new SettingsItem
                        {
                            Label = "Purchase application",
                            Description = "get full version of the PriroRel",
                            TargetPage = "/Pages/Settings/Buy.xaml"
                        });
                        listBoxSettings.Tag = "purchase button added";
                    }
                }
            }
        }

        private void SettingsItemTap(object sender, GestureEventArgs e)
        {
            // Acts on whatever item is selected when the tap arrives; items with no TargetPage do
            // nothing. The selection is cleared once used, so a later tap off the items opens
            // nothing.
            var settingsItem = listBoxSettings.SelectedItem as SettingsItem;
            if (settingsItem != null && !string.IsNullOrEmpty(settingsItem.TargetPage))
            {
                listBoxSettings.SelectedItem = null;
                // Setting Source starts the navigation to the relative page path.
                NavigationService.Source = new Uri(settingsItem.TargetPage, UriKind.Relative);
            }
        }

        private void DoneClick(object sender, EventArgs e)
        {
            Utils.Return(NavigationService);
        }
    }
}
