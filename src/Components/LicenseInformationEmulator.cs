namespace PriroRel.Components
{
	/// <summary>
	/// Emulates the license information.
	/// </summary>
	public class LicenseInformationEmulator
	{
		/// <summary>
		/// Determines whether the application is running as a trial.
		/// </summary>
		/// <returns>Whether this should be running in trial purposes.</returns>
		public bool IsTrial()
		{
			// Always reports trial mode, so any code that checks it behaves as the trial build.
			return true;
		}
	}
}
