/*
 * Lets the user choose which screen the app opens on. Once the page loads, the picker is set from
 * the saved setting. Each selection is held in a field and toggles the description's visibility.
 * Done copies the held choice into settings and saves before going back; Cancel goes back without
 * saving anything.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using PriroRel.Data;

namespace PriroRel.Pages.Settings
{
	public partial class StartScreen : PhoneApplicationPage
	{
		#region Members
		/// <summary>
		/// Set only in the selection handler; Done writes whatever it holds at that moment into
		/// settings.
		/// </summary>
		private StartScreenSetting _startScreen = null;
		readonly Data.Settings _settings = Data.Settings.Load();
		#endregion

		#region Constructors
		public StartScreen()
		{
			InitializeComponent();
			Loaded += new RoutedEventHandler( this.StartScreenLoaded );
		}

        private void StartScreenLoaded( object sender, RoutedEventArgs e )
        {
			// Setting the index here can itself raise the selection handler, which then fills the
			// held choice and updates the description.
			listPicker.SelectedIndex = _settings.StartScreen.Index;
        }
		#endregion

		#region Events
		// Change event
		private void ListPickerSelectionChanged( object sender, SelectionChangedEventArgs e )
		{
			// Unpack item
			ListPicker picker = sender as ListPicker;
			if( picker != null )
			{
				_startScreen = picker.SelectedItem as StartScreenSetting;
				if( _startScreen != null && textBlockDescription != null )
				{
					// The description is shown only for the Automatic start screen.
					if( _startScreen.Screen == Screens.Automatic )
						textBlockDescription.Dispatcher.BeginInvoke( () =>
							{
								textBlockDescription.Visibility = System.Windows.Visibility.Visible;
							}
						);
					else
						textBlockDescription.Dispatcher.BeginInvoke( () =>
							{
								textBlockDescription.Visibility = System.Windows.Visibility.Collapsed;
							}
						);
				}
			}
		}

		// Done
		private void DoneClick( object sender, EventArgs e )
		{
			// Save settings
			_settings.StartScreen = _startScreen;
			_settings.Save();

			// Go back
			Utils.Return( NavigationService );
		}

		// Cancel
		private void CancelClick( object sender, EventArgs e )
		{
			// Go back
			Utils.Return( NavigationService );
		}
		#endregion
	}
}
