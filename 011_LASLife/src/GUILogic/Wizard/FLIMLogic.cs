using System;
using SoftwarePatterns;
using GUISubject;

namespace GUILogic.Wizard.FLIMWizard
{
	/// <summary>
	/// Logic of the FLIM wizard: while it lives, the application is in the FLIM wizard
	/// (GUISubjectNode.IsFFLIMwizard).
	/// </summary>
	public class FLIMLogic : IDisposable
	{
		public FLIMLogic()
		{
			GUISubjectNode.Instance.IsFFLIMwizard.Set(true);
			SubjectManager.Update();
		}

		/// <summary>
		/// The wizard is closed: the application leaves the FLIM wizard.
		/// </summary>
		public void Dispose()
		{
			GUISubjectNode.Instance.IsFFLIMwizard.Set(false);
			SubjectManager.Update();
		}
	}
}
