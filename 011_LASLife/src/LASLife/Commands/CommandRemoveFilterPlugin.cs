/*
 * Removes from the shared subject node's filter plugin list every plugin that wraps the given
 * filter object, writes the shorter array back and triggers a subject update; DoCommand returns
 * false only when no filter was passed in.
 */
using System;
using System.Collections;
using SoftwarePatterns;

namespace LASLife.Commands
{
	public class CommandRemoveFilterPlugin : Command
	{
		private ImageProcessing.ImageToImageFilter m_Filter = null;
	
		public CommandRemoveFilterPlugin(ImageProcessing.ImageToImageFilter filter) {
			m_Filter = filter;
		}

		protected override bool DoCommand()
		{
			if (m_Filter != null) {
				ImageProcessing.FilterPlugin[] filters = (ImageProcessing.FilterPlugin[]) Viewer.ViewerControlMultiple.SubjectNode.Instance.FilterPlugins.Get() ;

				ArrayList remainingFilterPlugins = new ArrayList();
				for (int nFilter = 0; nFilter < filters.Length; nFilter ++) {
					// Compared by reference, so every plugin holding this exact filter object is
					// dropped, and a filter not in the list leaves the count unchanged.
					if (filters[nFilter].Filter != m_Filter) {
						remainingFilterPlugins.Add(filters[nFilter]);
					}
				}
				if (remainingFilterPlugins.Count < filters.Length) {	// only update if a filter was removed
					Viewer.ViewerControlMultiple.SubjectNode.Instance.FilterPlugins.Set((ImageProcessing.FilterPlugin[])remainingFilterPlugins.ToArray(typeof(ImageProcessing.FilterPlugin)));
					SubjectManager.Update ();
				}
				return true;
			}
			else 
				return false;
		}
	}
}
