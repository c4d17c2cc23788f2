namespace VelmeTro.ApplicationWizard
{
	using System.Drawing;

	/// <summary>
	/// Description of IOverviewPageData.
	/// </summary>
	public interface IOverviewPageData
	{
		Size DisplaySize
		{
		 get;
		}

		StepOverviewItem[] Items
		{ 
		 get; 
		}
	}
}
