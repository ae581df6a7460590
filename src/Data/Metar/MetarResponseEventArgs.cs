using System;

namespace PriroRel.Data.Metar
{
	/// <summary>
	/// Contains the Metar Response Event-arguments.
	/// </summary>
	public class MetarResponseEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the MetarResponseEventArgs class.
		/// </summary>
		/// <param name="e">MetarResponse object</param>
		public MetarResponseEventArgs(MetarResponse e)
		{
			// Exactly one of MetarResponse and Error is set by each constructor; consumers check
			// both.
			MetarResponse = e;
			Error = null;
		}

		/// <summary>
		/// Initializes a new instance of the MetarResponseEventArgs class.
		/// </summary>
		/// <param name="ex">The Exception received.</param>
		public MetarResponseEventArgs(Exception ex)
		{
			MetarResponse = null;
			Error = ex;
		}

		/// <summary>
		/// Gets or sets the metar response.
		/// </summary>
		/// <value>
		/// The metar response.
		/// </value>
		public MetarResponse MetarResponse { get; set; }

		/// <summary>
		/// Gets or sets the error.
		/// </summary>
		/// <value>
		/// The error.
		/// </value>
		public Exception Error { get; set; }
	}
}
