/*
 * A settings page with a check box and a radius slider. It loads the saved settings when the page
 * is created and shows the radius controls only while the box is ticked. The radius is labelled in
 * miles or kilometers depending on the saved units. On save it writes the slider value as the
 * radius, or 0 when the box is off, then navigates back.
 */
using System;
using System.Windows;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;

namespace PriroRel.Pages.Settings
{
    public partial class Location
    {
        /// <summary>
        /// This one instance feeds the initial display and is the object that Save writes out.
        /// </summary>
        private readonly Data.Settings _settings = Data.Settings.Load();

        public Location()
        {
            InitializeComponent();
            Loaded += LocationLoaded;
        }

        private void LocationLoaded(object sender, RoutedEventArgs e)
        {
            // A saved radius of 0 or less means the option is off, so the box is unticked and the
            // slider keeps its own value.
            if (_settings.Radius > 0)
            {
                sliderRadius.Value = _settings.Radius;
            }
            else
            {
                checkBoxLocation.IsChecked = false;
            }

            // This call reuses the click handler with null arguments to match control visibility
            // to the check box; the handler ignores its arguments.
            LocationClick(null, null);
        }

        private void SliderRadiusValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The check skips labelling while the text block field is still unset.
            if (textBlockRadius != null)
            {
                if (_settings.MetricVisibility)
                {
                    // The slider value is taken as miles and converted, then shown with no
                    // decimals.
                    textBlockRadius.Text = string.Format("{0:0} km", Data.Utils.MilesToKilometers((float) e.NewValue));
                }
                else
                {
                    // For example, 1 gives "1 mile" and 20 gives "20 miles".
                    var plural = e.NewValue > 1 ? "s" : "";
                    textBlockRadius.Text = string.Format("{0:0} mile{1}", e.NewValue, plural);
                }
            }
        }

        private void BarIconSaveClick(object sender, EventArgs e)
        {
            // Slider visibility stands for the check box state. A hidden slider saves 0, which the
            // page reads back as unticked, while a visible one is rounded to whole units.
            if (sliderRadius.Visibility == Visibility.Visible)
            {
                _settings.Radius = Convert.ToInt32(sliderRadius.Value);
            }
            else
            {
                _settings.Radius = 0;
            }

            _settings.Save();

            Data.Utils.Return(NavigationService);
        }

        private void BarIconCancelClick(object sender, EventArgs e)
        {
            Data.Utils.Return(NavigationService);
        }

        private void PrivacyClick(object sender, RoutedEventArgs e)
        {
            var webBrowserTask = new WebBrowserTask {Uri = new Uri("http://www.flightwx.example/privacy-location.html")};
            webBrowserTask.Show();
        }

        private void LocationClick(object sender, RoutedEventArgs e)
        {
            if (checkBoxLocation != null)
            {
                if (checkBoxLocation.IsChecked == true)
                {
                    // Ticking the box with no saved radius sets a default of 20 and moves the
                    // slider to match.
                    if (_settings.Radius == 0)
                    {
                        _settings.Radius = 20;
                        sliderRadius.Value = 20;
                    }

                    textBlockRadius.Visibility = Visibility.Visible;
                    textBlockRadiusLabel.Visibility = Visibility.Visible;
                    sliderRadius.Visibility = Visibility.Visible;
                }
                else
                {
                    textBlockRadius.Visibility = Visibility.Collapsed;
                    textBlockRadiusLabel.Visibility = Visibility.Collapsed;
                    sliderRadius.Visibility = Visibility.Collapsed;
                }
            }
        }
    }
}
