/*
 * Gathers what an export command works on. The constructor copies the viewer's filter plugins into
 * FilterPlugins. GetSelectedElements turns the export tree's selected IDs into elements and drops
 * any element whose ancestor is also selected, so each subtree is taken once, through its top
 * element.
 */
using System;
using System.Collections;
using TaldeVel;
using LASLife.Viewer;
using SoftwarePatterns;
using ImageProcessing;


namespace GUISubject.Commands
{
	/// <summary>
	/// Summary description for CommandExport.
	/// </summary>
	class CommandExport : Command
	{
		public ArrayList FilterPlugins = new ArrayList();

		protected CommandExport() : base()
		{
			FilterPlugin[] viewerFilterPlugins = (FilterPlugin[])ViewerControlMultiple.SubjectNode.Instance.FilterPlugins.Get();
			for(int i = 0; i < viewerFilterPlugins.Length; i++)
			{
				FilterPlugins.Add(viewerFilterPlugins[i]);
			}
		}
		
		/// <summary>
		/// Returns elements in the order of the selected IDs and skips IDs of 1 or less. Example:
		/// with IDs 5 and 7 selected, where 5 is the parent of 7, only element 5 is returned.
		/// </summary>
		protected ArrayList GetSelectedElements()
		{
			ExpTreeSubjectNode	ExportTreeSubject = ExpTreeSubjectNode.Instance;

			int[]		SelectedElementIDs	= (int[]) ExportTreeSubject.SelectedElementIDs.Get();
			ArrayList	SelectedElements	= new ArrayList();
			// Holds the selected IDs as keys so each ancestor check is a single lookup; the values
			// are unused.
			Hashtable	SelectedIDSet			= new Hashtable();

			for (int It = 0; It < SelectedElementIDs.Length; ++It)
				SelectedIDSet.Add(SelectedElementIDs[It], 0);
			 
			for (int It = 0; It < SelectedElementIDs.Length; ++It)
			{
				int				ElementID	= SelectedElementIDs[It];
				DMObject		Element		= null;
				
				if (ElementID > 1)
					Element = DataManager.Instance.Factory.GetElement(ElementID);
			
				if (Element != null)
				{
					DMObject CurrentObject;
					bool NoAncestorSelected = true;
					for( CurrentObject = Element; CurrentObject != null; CurrentObject = CurrentObject.GetParentElement())
					{
						if(Element != CurrentObject)
						{
							NoAncestorSelected = NoAncestorSelected && !SelectedIDSet.Contains(CurrentObject.ElementID);
						}
					}
					if(NoAncestorSelected)
					{
						SelectedElements.Add(Element);
					}
				}
			}

			return SelectedElements;
		}
	}
}
