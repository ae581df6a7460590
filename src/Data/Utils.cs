using System;
using System.Windows.Controls;
using System.Xml.Serialization;
using System.Windows;
using System.Device.Location;
using System.Windows.Media.Animation;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Navigation;

namespace PriroRel.Data
{
	public static class Utils
	{
		/// <summary>Creates a DateTime object from a string</summary>
		public static DateTime ToDateTime( string date )
		{
			// Returns MinValue for null, empty or unparsable input, so callers never get an
			// exception. Parsing follows the current culture.
			DateTime dateTime = DateTime.MinValue;

			if( !String.IsNullOrEmpty( date ) )
			{
				if( !DateTime.TryParse( date, out dateTime ) )
					dateTime = DateTime.MinValue;
			}

			return dateTime;
		}
		
		/// <summary>Animate the wind sock</summary>
		public static void AnimateWindSock( Image image, int angle )
		{
			// Animation time
			Storyboard storyboard = new Storyboard();
			DoubleAnimation doubleAnimation = new DoubleAnimation()
			{
				Duration = new Duration( TimeSpan.FromSeconds( 0.3 ) )
			};

			// Animation
			storyboard.Children.Add( doubleAnimation );

            // Rotation
            image.RenderTransform = new RotateTransform();

			// Targeting
			Storyboard.SetTarget( doubleAnimation, image );
			// Rotates from 90 degrees behind the target angle. For example, an angle of 270 swings
			// from 180 to 270 over 0.3 s.
			Storyboard.SetTargetProperty( doubleAnimation, new PropertyPath( "(Rectangle.RenderTransform).(RotateTransform.Angle)" ) );

			// From and to
			doubleAnimation.From = angle - 90;
			doubleAnimation.To = angle;

			// Start it all up
			storyboard.Begin();
		}

		// Calculate Celsius to Fahrenheit
		public static float? CelsiusToFahrenheit( float? celsius )
		{
			// Null in gives null out. For example, 20 becomes 68.
			return celsius * 9f / 5f + 32;
		}

		// Calculate Miles to Kilometers
		public static float? MilesToKilometers( float? miles )
		{
			// Null in gives null out. For example, 10 miles becomes about 16.09 km.
			return (float?) ( miles * 1.609344 );
		}

		// Calculate InHg to Mbars
		public static float InHgToMbars( float inHg )
		{
			// Our formula is accurate to three decimal places, so let's round to one since that's what NWS does
			return (float) Math.Round( inHg * 33.8639, 1 );
		}

		// Calculate Feet to Meters
		public static int FeetToMeters( int feet )
		{
			// Our formula is accurate to three decimal places, so let's round to one since that's what TERPS does
			return (int) Math.Round( feet * 1200.0 / 3937 );
		}

		// Return
		public static void Return( NavigationService navigationService )
		{
			// Falls back to the main page when there is no back history, for example after a deep
			// link.
			if( navigationService != null )
			{
				if( navigationService.CanGoBack )
					navigationService.GoBack();
				else
					navigationService.Navigate( new Uri( "/MainPage.xaml", UriKind.Relative ) );
			}
		}
	}
}
