/*
 * Lets the user open the store page for the app, or leave the page through Utils.Return.
 */
using System;
using System.Windows;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;
using PriroRel.Data;

namespace PriroRel.Pages.Settings {
    public partial class Buy : PhoneApplicationPage {
        public Buy() {
            InitializeComponent();
        }

        private void DoneClick(object sender, EventArgs e) {
            Utils.Return(NavigationService);
        }

        /// <summary>
        /// Opens the Marketplace details page for the app identifier.
        /// </summary>
        private void BuyClick(object sender, RoutedEventArgs e) {
            var task = new MarketplaceDetailTask();
            // The Applications content type makes the task read the identifier as an app rather
            // than another kind of store content.
            task.ContentType = MarketplaceContentType.Applications;
            task.ContentIdentifier = "00000000-0000-0000-0000-000000000000";
            task.Show();
        }
    }
}
