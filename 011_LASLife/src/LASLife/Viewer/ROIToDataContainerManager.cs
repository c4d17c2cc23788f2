using System;
using System.Collections;
using System.Drawing;

using SoftwarePatterns;
using CommonDataStructures.ROIs;
using TaldeVel;

using ROI = CommonDataStructures.ROIs.ROI;
using ROISet = CommonDataStructures.ROIs.ROISet;

namespace LASLife.Viewer
{
	/// <summary>
	/// Binds a ROI set of the application to a ROI set element of the data container, where the
	/// hardware server and the file functions see it. On construction an empty ROI set is filled
	/// from the element, otherwise the element is filled from the ROI set; while the manager
	/// lives, every change of the ROI set is written to the element again. Each single ROI becomes
	/// one ROI element with the ROI's name, colour, type, actions, transformations and vertices;
	/// the single ROIs of a composite are written one by one.
	/// </summary>
	public class ROIToDataContainerManager : IDisposable
	{
		#region Members
		private ROISet m_ROISet;
		private DMROISet m_DMROISet;
		private IValidator m_Observer;
		private bool m_bReading = false;
		#endregion

		#region Construction/Destruction
		public ROIToDataContainerManager(ROISet roiSet, DMROISet dmROISet)
		{
			m_ROISet = roiSet;
			m_DMROISet = dmROISet;
			m_ROISet.DataManagerROI = m_DMROISet;

			if (m_ROISet.Count == 0)
			{
				ReadFromDataContainer();
			}
			else
			{
				WriteToDataContainer();
			}

			m_Observer = SubjectManager.CreateValidator("ROIToDataContainerManager");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(m_ROISet.SubjectEntry);
		}

		/// <summary>
		/// Ends the binding; the ROI set and the element keep their contents.
		/// </summary>
		public void Dispose()
		{
			if (m_Observer != null)
			{
				m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
				m_Observer.Dispose();
				m_Observer = null;
			}
			if (m_ROISet != null && m_ROISet.DataManagerROI == m_DMROISet)
			{
				m_ROISet.DataManagerROI = null;
			}
			m_ROISet = null;
			m_DMROISet = null;
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Adds one single ROI to the ROI set for every ROI element of the data container set.
		/// </summary>
		private void ReadFromDataContainer()
		{
			m_bReading = true;
			try
			{
				foreach (DMObject child in m_DMROISet.GetChildren())
				{
					DMROISingle dmROI = child as DMROISingle;
					if (dmROI == null)
						continue;

					DMROISingleDescription description = dmROI.ROISingleDescription;
					SingleROI roi = new SingleROI(description.ROIType, description.ROIAction, description.ROITransformType);
					if (description.Vertices != null && description.Vertices.Length > 0)
					{
						roi.Vertices = description.Vertices;
					}
					roi.Transformation = description.Transformation;
					// The set takes name and colour from the element it is linked to.
					roi.DataManagerROI = dmROI;
					m_ROISet.Add(roi);
				}
			}
			finally
			{
				m_bReading = false;
			}
		}

		/// <summary>
		/// Replaces the ROI elements of the data container set by the single ROIs of the ROI set.
		/// </summary>
		private void WriteToDataContainer()
		{
			foreach (DMObject child in m_DMROISet.GetChildren())
			{
				child.Delete();
			}

			ArrayList singles = new ArrayList();
			foreach (ROI roi in m_ROISet)
			{
				CollectSingles(roi, singles);
			}
			foreach (SingleROI roi in singles)
			{
				DMROISingleDescription description = new DMROISingleDescription();
				description.Color = (uint)roi.ROIColor.ToArgb();
				description.ROIType = roi.ROIType;
				description.ROIAction = roi.ROIAction;
				description.ROITransformType = roi.ROITransformType;
				description.Vertices = roi.Vertices;
				description.Transformation = roi.ResultantTransformation;

				DMROISingle dmROI = DMROISingle.CreateNewROISingle(roi.Name, description);
				m_DMROISet.AddChild(dmROI);
				roi.DataManagerROI = dmROI;
			}
		}

		/// <summary>
		/// The single ROIs of a ROI, descending into composites.
		/// </summary>
		private static void CollectSingles(ROI roi, ArrayList singles)
		{
			if (roi is SingleROI)
			{
				singles.Add(roi);
			}
			else if (roi is IEnumerable)
			{
				foreach (ROI member in (IEnumerable)roi)
				{
					CollectSingles(member, singles);
				}
			}
		}

		private void OnUpdateObserver(object sender, EventArgs e)
		{
			if (m_ROISet != null && !m_bReading && m_Observer.HasEntryChanged(m_ROISet.SubjectEntry))
			{
				WriteToDataContainer();
			}
		}
		#endregion
	}
}
