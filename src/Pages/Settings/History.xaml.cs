/*
 * Edits how many hours of history to keep and whether data opens in raw form by default. Changes
 * go into a Settings instance loaded when the page is created. Only Save writes them back; Cancel
 * returns without saving.
 */
using System;
using System.Windows;
using Microsoft.Phone.Controls;
using PriroRel.Data;

namespace PriroRel.Pages.Settings {
    public partial class History : PhoneApplicationPage {
        private readonly Data.Settings _settings = Data.Settings.Load();

        public History() {
            InitializeComponent();
            Loaded += HistoryLoaded;
        }

        /// <summary>
        /// The slider and the raw checkbox are seeded from the saved values on Loaded, which also
        /// fires the ValueChanged handler and updates the label.
        /// </summary>
        private void HistoryLoaded(object sender, RoutedEventArgs e) {
            // Setting the slider here also fires SliderHistoryValueChanged, so the label shows the
            // saved value at once.
            sliderHistory.Value = _settings.HourBefore;
            checkBoxDefaultRaw.IsChecked = _settings.DefaultToRaw;
        }

        private void SliderHistoryValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            // ValueChanged can fire while the markup is still loading, before the label exists, so
            // a missing label is skipped.
            if (textBlockHistory != null) {
                // The plural is dropped for values of 1 or less, so 1 reads "1 hour" and 6 reads
                // "6 hours".
                var plural = e.NewValue > 1 ? "s" : "";
                textBlockHistory.Text = string.Format("{0:0} hour{1}", e.NewValue, plural);
            }
        }

        private void BarIconSaveClick(object sender, EventArgs e) {
            // The slider value is a double; Convert.ToInt32 rounds it to the nearest hour, so 2.6
            // is saved as 3.
            _settings.HourBefore = Convert.ToInt32(sliderHistory.Value);
            _settings.Save();
            Utils.Return(NavigationService);
        }

        private void BarIconCancelClick(object sender, EventArgs e) {
            Utils.Return(NavigationService);
        }

        private void CheckBoxDefaultRawChecked(object sender, RoutedEventArgs e) {
            // This only changes the in-memory settings; it is saved to storage only when Save is
            // pressed.
            _settings.DefaultToRaw = (checkBoxDefaultRaw.IsChecked == true);
        }
    }
}
