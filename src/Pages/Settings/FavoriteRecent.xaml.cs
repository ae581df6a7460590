/*
 * Lets the user empty the stored favorite and recent airport lists. Settings are loaded once, when
 * the page is built. On load, the button for any empty list is relabeled and disabled. Each clear
 * handler empties its list, saves at once and disables the clicked button. Done only navigates
 * back.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using PriroRel.Data;

namespace PriroRel.Pages.Settings
{
	public partial class FavoriteRecent : PhoneApplicationPage
	{
		#region Members
		/// <summary>
		/// Both clear handlers share this one instance, so a save from either also writes any
		/// change the other has made.
		/// </summary>
		readonly Data.Settings _settings = Data.Settings.Load();
		#endregion

		#region Constructors
		public FavoriteRecent()
		{
			InitializeComponent();
			Loaded += new RoutedEventHandler( FavoriteRecentLoaded );
		}
		#endregion

		#region Events
		// Loaded event
		private void FavoriteRecentLoaded( object sender, RoutedEventArgs e )
		{
			// Check to see if there are favorites
			if( _settings.FavoriteMetars.Count == 0 )
			{
				buttonClearFavorite.Content = "No Favorite Airports";
				buttonClearFavorite.IsEnabled = false;
			}

			// Check to see if there are recents
			if( _settings.RecentMetars.Count == 0 )
			{
				buttonClearRecent.Content = "No Recent Airports";
				buttonClearRecent.IsEnabled = false;
			}
		}

		// Done
		private void DoneClick( object sender, EventArgs e )
		{
			// Go back
			Utils.Return( NavigationService );
		}

		// Clear Favorites
		private void ClearFavoriteClick( object sender, System.Windows.RoutedEventArgs e )
		{
			// Only the button that raised the click is disabled; its label stays as it was.
			Button button = sender as Button;
			if( button != null )
			{
				// Reset
				_settings.FavoriteMetars.Clear();

				// Save settings
				_settings.Save();

				// Disable
				button.IsEnabled = false;
			}
		}

		// Clear Recents
		private void ClearRecentClick( object sender, System.Windows.RoutedEventArgs e )
		{
			Button button = sender as Button;
			if( button != null )
			{
				// Reset
				_settings.RecentMetars.Clear();

				// Save settings
				_settings.Save();

				// Disable
				button.IsEnabled = false;
			}
		}
		#endregion
	}
}
