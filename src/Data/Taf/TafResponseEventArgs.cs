/*
 * Carries a TAF load's outcome to handlers: each constructor sets either the response or the
 * exception, leaving the other null.
 */
using System;

namespace PriroRel.Data.Taf
{
	public class TafResponseEventArgs : EventArgs
	{
		public TafResponse TafResponse { get; set; }
		public Exception Error { get; set; }

		public TafResponseEventArgs( TafResponse e )
		{
			TafResponse = e;
			Error = null;
		}

		public TafResponseEventArgs( Exception ex )
		{
			TafResponse = null;
			Error = ex;
		}
	}
}
