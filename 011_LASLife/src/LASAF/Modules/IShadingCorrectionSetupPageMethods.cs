namespace LASAF.Modules
{
    //
    // Interface to the shading correction setup page
    //
	public interface IShadingCorrectionSetupPageMethods
	{
		/// <summary>
		/// Reloads the page from the current settings.
		/// </summary>
		void UpdateSettings();
	}
}
