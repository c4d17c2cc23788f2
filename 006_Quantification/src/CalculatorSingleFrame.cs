/*
 * Base for calculators that compute one set of results per ROI on the image plane a viewer
 * currently shows. The observer watches the current image, dimension positions and ROI set, plus
 * the optional live-data, channel-mask and calculation-enabled entries, and any extra entries a
 * subclass passes to RegisterOtherEntries. On each update, a changed image, enable flag or extra
 * entry triggers Reset, which reloads the image and releases all ROI results. A changed position
 * only rebuilds the X/Y sub image. After that, every ROI matching the type filter gets a
 * ROIToChannelInfo filled by the overridable CreateOutputs. The map from ROI entry IDs to these
 * infos is rebuilt on every update.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ResLibrary;
using TaldeVel;
using CommonDataStructures;
using CommonDataStructures.ROIs;
using SoftwarePatterns;

namespace Quantification
{
	/// <summary>
	/// Summary description for CalculatorSingleFrame.
	/// </summary>
	public class CalculatorSingleFrame : IDisposable
	{

		protected CalculatorSourceData		m_ResourceInfoData;
		protected QuantificationResults		m_Results;
		protected IObserver					m_Observer;
		protected DMImage					m_CurrentImage;
		protected IImage					m_CurrentSubImage;
		/// <summary>
		/// Bit mask tested against each ROI's type; ROIs with no common bit are skipped.
		/// </summary>
		protected EROIType					m_ROIFilter;

		/// <summary>
		/// Keyed by each ROI's subject entry ID; each value owns the result objects made for that
		/// ROI.
		/// </summary>
		protected Hashtable m_ROIToChannelsMap = new Hashtable();
		/// <summary>
		/// Entries in this list force a full Reset when they change, unlike the position and
		/// live-data entries.
		/// </summary>
		protected ArrayList m_OtherDataChangedEntries = new ArrayList();


		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="ROIFilter">The ROI type to take into account</param>
		/// <param name="ResourceInfoData">The source ROI model</param>
		/// <param name="Results">The result set to write to</param>
		public CalculatorSingleFrame(EROIType ROIFilter, CalculatorSourceData ResourceInfoData, QuantificationResults Results)
		{
			m_Results				= Results;
			m_ResourceInfoData		= ResourceInfoData;
			m_ROIFilter				= ROIFilter;
			m_Observer				= SubjectManager.CreateObserver(this.GetType().ToString());
			m_Observer.Register(m_ResourceInfoData.ViewerCurrentImage);
			m_Observer.Register(m_ResourceInfoData.ViewerDimPositions);
			m_Observer.Register(m_ResourceInfoData.ROISetEntry);


			if (m_ResourceInfoData.LiveImageDataCangendEntry != null)
				m_Observer.Register(m_ResourceInfoData.LiveImageDataCangendEntry);
			
			if (m_ResourceInfoData.AcquisitionCurrentChannelMask != null)
				m_Observer.Register(m_ResourceInfoData.AcquisitionCurrentChannelMask);
			
			if(m_ResourceInfoData.CalculationEnabledEntry!=null)
				m_Observer.Register(m_ResourceInfoData.CalculationEnabledEntry);
			m_Observer.UpdateEvent	+= new ObserverUpdateHandler(m_Observer_UpdateEvent);
		}
		/// <summary>
		/// register other objects that will cause an update if changed
		/// </summary>
		/// <param name="List">A list of ISubjectEntry objects</param>
		protected void RegisterOtherEntries( ArrayList List)
		{
			// Each entry is both watched by the observer and remembered, so the update handler can
			// test it for changes.
			foreach(ISubjectEntry entry in List )
			{
				m_Observer.Register(entry);
				m_OtherDataChangedEntries.Add(entry);
			}
		}




		/// <summary>
		/// dispose
		/// </summary>
		public void Dispose()
		{
			m_CurrentSubImage	= null;
			if(m_CurrentImage != null)
				m_CurrentImage.Dispose();
			m_CurrentImage		= null;
			if(m_Observer != null)
				m_Observer.Dispose();
			m_Observer			 = null;
			m_Results			 = null;
		}
		/// <summary>
		/// gets the result set
		/// </summary>
		public QuantificationResults Results
		{
			get
			{
				return m_Results;
			}
		}
		/// <summary>
		/// update the sub image
		/// </summary>
		private void ResetSubImage()
		{
			m_CurrentSubImage = null;
			if(m_CurrentImage == null)
				return;
			int[] current = (int[])m_ResourceInfoData.ViewerDimPositions.Get();
			DMImageDescription imgDesc = m_CurrentImage.GetImageDescription();
			int numdims = imgDesc.NumberOfDimensions;

			// The position array holds one index for each dimension beyond X and Y; any other
			// count leaves no sub image.
			if(numdims != current.Length+2)
				return;

			DMImageDescription newImgDesc = (DMImageDescription)imgDesc.Clone();
			newImgDesc.RemoveAllDimDescriptions();
			ulong offset=0;
			for(int i=0;i<numdims;++i)
			{
				DMDimensionDescription dim = imgDesc.GetDimDescription(i);
				if(i<2)
				{
					newImgDesc.AddDimDescription(dim, true);
				}
				else
				{
					// Each higher dimension moves the start by position times its byte step and is
					// cut to one element, so the sub image is the single X/Y plane at the current
					// position.
					uint pos = (uint)(current[i-2]);
					offset += pos*dim.MemoryIncrement.BytesInc;
					dim.NumberOfElements = 1;
				}
			}

			m_CurrentSubImage = m_CurrentImage.GetSubImage(offset,newImgDesc);
		}

		/// <summary>
		/// update the source image
		/// </summary>
		private void Reset()
		{
			try
			{
				// ROI results are released before the image, so no result outlives the image it
				// was computed on.
				ResetROIs();
				m_CurrentSubImage = null;
				if(m_CurrentImage != null)
					m_CurrentImage.Dispose();
				m_CurrentImage = null;
				int objectID = (int)m_ResourceInfoData.ViewerCurrentImage.Get();
				if(objectID==0)
					return;

				DMObject obj = DataContainerClient.Instance().GetFactory().GetElement(objectID);
				if(obj is DMImage)
				{
					m_CurrentImage = (DMImage)obj;
					ResetSubImage();
				}
				else if(obj!=null)
				{
					obj.Dispose();
				}
			}
			catch(DMException)
			{
				// assume an invalid ID
			}
		}

		/// <summary>
		/// release all ROI based results
		/// </summary>
		private void ResetROIs()
		{
			// Disposes every result object held by each info, then empties the lists and the map.
			foreach(ROIToChannelInfo info in m_ROIToChannelsMap.Values)
			{
				foreach(ResultObject obj in info.ChannelGraphResults)
				{
					obj.Dispose();
				}
				foreach(ResultObject obj in info.ChannelTableResults)
				{
					obj.Dispose();
				}
				foreach(ResultObject obj in info.OtherResults)
				{
					obj.Dispose();
				}
				info.ChannelGraphResults.Clear();
				info.ChannelTableResults.Clear();
				info.OtherResults.Clear();

			}
			m_ROIToChannelsMap.Clear();
		}
		/// <summary>
		/// function to create the output data for an ROI
		/// </summary>
		/// <param name="roi">The ROI to use</param>
		/// <param name="Info">The OUT info</param>
		virtual protected void CreateOutputs(ROI roi ,ROIToChannelInfo Info)
		{
		}
		/// <summary>
		/// called on of the observed data has changed
		/// </summary>
		/// <param name="source">caller</param>
		/// <param name="e">argument</param>
		private void m_Observer_UpdateEvent(object source, EventArgs e)
		{
			bool reset = false;
			bool newPos = false;


			// A live-data or channel-mask change marks all ROIs as needing a new calculation
			// without reloading the image.
			if(m_ResourceInfoData.LiveImageDataCangendEntry != null)
				newPos |= m_Observer.HasEntryChanged(m_ResourceInfoData.LiveImageDataCangendEntry);
			if(m_ResourceInfoData.AcquisitionCurrentChannelMask != null)
				newPos |= m_Observer.HasEntryChanged(m_ResourceInfoData.AcquisitionCurrentChannelMask);


			reset |= m_Observer.HasEntryChanged(m_ResourceInfoData.ViewerCurrentImage);

			// Every entry is checked even after one has changed, so the observer queries every
			// entry on each update.
			foreach(ISubjectEntry entry in m_OtherDataChangedEntries)
			{
				reset |= m_Observer.HasEntryChanged(entry);
			}
			bool calc = true;
			if(m_ResourceInfoData.CalculationEnabledEntry != null)
			{
				reset |= m_Observer.HasEntryChanged(m_ResourceInfoData.CalculationEnabledEntry);
				calc = (bool)m_ResourceInfoData.CalculationEnabledEntry.Get();
			}
			// While calculation is disabled nothing is recomputed and the old results stay as they
			// are.
			if(!calc)
				return;


			if(reset != false)
			{
				Reset();
			}
			else 
			{
				if(m_Observer.HasEntryChanged(m_ResourceInfoData.ViewerDimPositions))
				{
					ResetSubImage();
					newPos=true;
				}
				if(newPos)
				{
					// Setting 0 makes the stored state differ from a ROI's status, unless that
					// status is 0.
					foreach(ROIToChannelInfo info in m_ROIToChannelsMap.Values)
					{
						info.LastROISate = 0;
					}
				}


			}


			bool ROIChangeCheckNeeded = false;
			ROIChangeCheckNeeded |= m_Observer.HasEntryChanged(m_ResourceInfoData.ROISetEntry);

			if(m_CurrentSubImage == null)
				return;

			// The ROI set arrives wrapped in a change description; its Object is cast to ROISet.
			ObjectChangeDescription ocd = (ObjectChangeDescription)m_ResourceInfoData.ROISetEntry.Get();
			ROISet rs = (ROISet)ocd.Object;
			Hashtable NewROIToChannelsMap = new Hashtable();
			// Existing ROI results are released before the loop fills the new map.
			ResetROIs();
			m_ROIToChannelsMap.Clear();

			foreach(CommonDataStructures.ROIs.ROI roi in rs)
			{
				bool calcme;
				//filter by type
				if((roi.ROIType & m_ROIFilter) == 0)
					continue;
				calcme = true;
				ulong ID = roi.SubjectEntry.ID;

				// For an ID already in the map, its info is moved to the new map and is
				// recalculated only if the ROI status differs from the stored one.
				if(m_ROIToChannelsMap.Contains(ID))
				{
					// we may already have the info object
					ROIToChannelInfo oldROIInfo=(ROIToChannelInfo)m_ROIToChannelsMap[ID];
					NewROIToChannelsMap.Add(ID, oldROIInfo);

					// do we need to take care?
					if(roi.SubjectEntry.Status == oldROIInfo.LastROISate)
					{
						calcme=false;
					}
					//remove reference of the old data
					m_ROIToChannelsMap.Remove(ID);
				}
				if(calcme)
				{
					ROIToChannelInfo Info=null;
					bool inMap=false;

					if(NewROIToChannelsMap.Contains(ID))
					{
						inMap = true;
						Info=(ROIToChannelInfo)NewROIToChannelsMap[ID];
					}
					else 
						Info = new ROIToChannelInfo();

					// Subclasses create and attach their result objects to Info here; the base
					// implementation adds nothing.
					CreateOutputs(roi,Info);
 
					// New infos enter the map once; an info reused from the old map is already
					// there.
					if(!inMap)
						NewROIToChannelsMap.Add(ID,Info);

				}


			}
			// release all ROIs not needed anymore
			ResetROIs();
			// replace with new list
			m_ROIToChannelsMap=NewROIToChannelsMap;

		}
	}
}
