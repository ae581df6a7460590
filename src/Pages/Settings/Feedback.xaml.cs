/*
 * Settings page with a Done action that returns through Utils.Return using this page's
 * NavigationService, and a website action that opens the phone's browser on a fixed address.
 */
using System;
using System.Windows;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using PriroRel.Data;
using Microsoft.Phone.Tasks;

namespace PriroRel.Pages.Settings
{
    public partial class Feedback : PhoneApplicationPage
    {
        public Feedback()
        {
            InitializeComponent();
        }

        void DoneClick(object sender, EventArgs e)
        {
            Utils.Return(NavigationService);
        }

        private void WebsiteClick(object sender, RoutedEventArgs e)
        {
            var webBrowserTask =
                new WebBrowserTask {Uri = new Uri("http://www.skyreport.example")};
            webBrowserTask.Show();
        }
    }
}
