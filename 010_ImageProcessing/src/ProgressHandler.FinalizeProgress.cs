namespace ImageProcessing
{
using System;

public partial class ProgressHandler
{
	/// <summary>
	/// Marks the calculation as complete: sets the progress to 1 and passes it on to the parent or to the Progress event.
	/// </summary>
	public void FinalizeProgress()
	{
		m_Progress = 1.0;
		if (m_pParent == null)
		{
			if (Progress != null)
				Progress(m_Progress, "");
		}
		else
		{
			m_pParent.SubProgressCallback("");
		}
	}
}
}
