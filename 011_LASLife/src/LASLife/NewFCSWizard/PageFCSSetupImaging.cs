namespace LASLife.NewFCSWizard
{
	/// <summary>
	/// Step "Setup Imaging": like the corr-ring step it shows the wizard's shared acquire tab (with
	/// the imaging workflow tab), the beam path tab and the scan buttons.
	/// </summary>
	public class PageFCSSetupImaging : PageFCSCorring
	{
		public PageFCSSetupImaging(FCSWizardPanel parentForm) : base(parentForm)
		{
		}
	}
}
