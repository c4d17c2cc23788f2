using System.Collections;
using TaldeVel;

namespace GUISubject.Helper
{
	/// <summary>
	/// Naming of the elements of the experiment tree.
	/// </summary>
	public static class ExperimentTreeHelper
	{
		/// <summary>
		/// The proposed name, or, when another child of the element's parent already has it, the
		/// name followed by the first free number ("Image_2", "Image_3", ...).
		/// </summary>
		public static string GenerateNewName(DMObject Element, string ProposedName)
		{
			DMObject parent = Element.GetParentElement();
			if (parent == null)
			{
				return ProposedName;
			}
			ArrayList siblingNames = new ArrayList();
			foreach (DMObjectChildInfo info in parent.GetChildrenInfo())
			{
				if (info.ElementID != Element.ElementID)
				{
					siblingNames.Add(info.Name);
				}
			}
			parent.Dispose();

			string name = ProposedName;
			for (int i = 2; siblingNames.Contains(name); i++)
			{
				name = ProposedName + "_" + i.ToString();
			}
			return name;
		}
	}
}
