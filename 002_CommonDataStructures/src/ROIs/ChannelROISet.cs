/*
 * ROI set whose members are tagged by channel. For the bleach-coordinates channel G set type, a
 * channel holds one ROI: adding a ROI for a channel already present first removes the old one.
 * Each accepted ROI gets its channel number plus one appended to its name, is registered as a
 * child, and raises change notifications.
 */
using System;
using TaldeVel;

namespace CommonDataStructures.ROIs
{
	/// <summary>
	/// Summary description for ChannelROISet.
	/// </summary>
	internal class ChannelROISet : ROISet
	{
		internal ChannelROISet(EROIType eRoiType, EROIAction eRoiAction, EROITransformationType eRoiTransform, EROISetType eROISetType, bool bTransformToRealWorld)
		{
			base.ROIType				= eRoiType;
			base.ROITransformType		= eRoiTransform;
			base.ROIAction				= eRoiAction;
			base.ROISetType				= eROISetType;
			base.TransformToRealWorld	= bTransformToRealWorld;
			m_ChangeHelper_Members		= new ChangeHelper(this);
		}

		/// <summary>
		/// Finds the last stored ROI with the same channel. For the channel G set type, that ROI is
		/// removed and false is returned, so NewMember goes on to add the new one.
		/// </summary>
		private bool CheckChannelROI(ROI roi)
		{
			bool	bResult = false;
			ROI		roiToRemove = null;
			foreach (ROI thisRoi in m_ROIList)
			{
				if (thisRoi.Channel == roi.Channel)
				{
					roiToRemove = thisRoi;
					bResult = true;
				}
			}

			if ((bResult)&&(base.ROISetType == EROISetType.BLEACHCOORDINATES_CHANNEL_G)&&(roiToRemove!=null))
			{
				// The removal is done after the loop, so m_ROIList is not changed while it is
				// being enumerated.
				Remove(roiToRemove);
				bResult = false;
			}

			return bResult;
		}

		protected override bool NewMember(object Member)
		{
			bool bResult = true;

			if(Member is ROISet)
			{
				throw new Exception("Do not add ROISets to ROISets !!");
			}

			// check already added rois of the same channel
			if(((base.ROISetType == EROISetType.BLEACHCOORDINATES_CHANNEL_G))&&this.CheckChannelROI((ROI)Member))
			{
				bResult = false;
			}

			if(bResult)
			{
				int i		= 0;
				ROI roiTemp = (ROI)Member;

				if(m_ROIList.Count == 0)
				{
					// An empty set restarts its index list.
					m_IndexList.Clear();
				}
			
				// Example: a ROI named "ROI" on channel 0 becomes "ROI1".
				i = roiTemp.Channel + 1;
				roiTemp.Name += i.ToString();

				// The child is registered before the change events fire, so listeners already see
				// the new member.
				SetChild(roiTemp, true); // callback
				OnRoiChanged();
				m_ChangeHelper_Members.ChangeSubjectEntry();
			}

			return bResult;
		}
	}
}
