/*
 * The main page holds a pivot with new, favorite and recent tabs. It loads each tab's control only
 * when that tab is selected or the user asks for a refresh. The constructor picks the starting tab
 * from the saved settings. Selection changes, returning to the page and the refresh button all go
 * through CheckControls. That method shows the progress bar, and ControlInitializeCompleted hides
 * it again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using PriroRel.Data;
using PriroRel.Data.Station;

namespace PriroRel {
    public partial class MainPage : PhoneApplicationPage {
        /// <summary>
        /// A Favorite start screen selects pivot index 1 and Recent selects index 2. Any other
        /// value leaves the index set in the page markup.
        /// </summary>
        public MainPage() {
            InitializeComponent();
            var settings = Data.Settings.Load();
            switch (settings.StartScreen.Screen) {
                case Screens.Favorite:
                    PivotMain.SelectedIndex = 1;
                    break;
                case Screens.Recent:
                    PivotMain.SelectedIndex = 2;
                    break;
            }
            // When the start screen is Automatic, the recent tab opens if there are recent METARs;
            // otherwise the pivot keeps its default item.
            if (settings.StartScreen.Screen == Screens.Automatic && settings.RecentMetars.Count > 0) {
                PivotMain.SelectedIndex = 2;
            }
        }
        /// <summary>
        /// Only the selected tab is checked, and it is matched by its pivot item name. A control
        /// that is already loaded is left alone unless forceRefresh is true.
        /// </summary>
        private void CheckControls(bool forceRefresh = false) {
            var pivotItem = PivotMain.SelectedItem as PivotItem;
            if (pivotItem != null) {
                if (pivotItem.Name == "new") {
                    if (newControl.NeedsInitialization || forceRefresh) {
                        progressBar.Visibility = Visibility.Visible;
                        newControl.Initialize();
                    }
                }
                if (pivotItem.Name == "recent") {
                    if (recentControl.NeedsInitialization || forceRefresh) {
                        progressBar.Visibility = Visibility.Visible;
                        recentControl.Initialize();
                    }
                }
                if (pivotItem.Name == "favorite") {
                    if (favoriteControl.NeedsInitialization || forceRefresh) {
                        progressBar.Visibility = Visibility.Visible;
                        favoriteControl.Initialize();
                    }
                }
            }
        }
        private void ControlInitializeCompleted(object sender, EventArgs e) {
            progressBar.Visibility = Visibility.Collapsed;
        }
        private void PivotMainSelectionChanged(object sender, SelectionChangedEventArgs e) {
            CheckControls();
        }
        /// <summary>
        /// Coming back to the page reloads nothing that is already loaded; it only fills the
        /// current tab if it still needs it.
        /// </summary>
        protected override void OnNavigatedTo(NavigationEventArgs e) {
            CheckControls();
        }
        private void BarIconSettingsClick(object sender, EventArgs e) {
            NavigationService.Source = new Uri("/Settings.xaml", UriKind.Relative);
        }
        private void BarIconRefreshClick(object sender, EventArgs e) {
            // Refresh is ignored while the progress bar is showing, so a load that is still
            // running is not started again.
            if (progressBar.Visibility == Visibility.Visible) return;
            CheckControls(true);
        }
    }
}
