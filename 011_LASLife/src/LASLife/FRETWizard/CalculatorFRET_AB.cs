using System;
using System.Collections;
using TaldeVel;
using SoftwarePatterns;
using Quantification;
using CommonDataStructures.ROIs;
using CommonDataStructures;
using LASLife.Commands;
using VelmeTro.GUI;
using GUILogic;
using GUISubject;
using ImageProcessing;

namespace LASLife.FRETWizard 
{
    // This calculator class implements the FRET AB calculation feature of the
	// LAS AF FRET FRAP wizard. It's timed by observing the ROI-bleach data
	// unit in the viewer. This calculator can only work with LAS-X data, 
	// i.e. META files. The calculator works on the data unit of the ROI-Bleach
	// data unit in the viewer.
	public class CalculatorFRET_AB : System.IDisposable
	{
		//---------------------------------------------------
		// Members

		// The input resource info data
		protected CalculatorSourceData m_ResourceInfoData;

		// Calculated results
		protected QuantificationResults m_Results;

		// Input to observe
		protected IObserver							m_Observer;

		// Current input image to observe changes of
		protected DMImage							m_CurrentImage_PRE;		
		protected DMImage							m_CurrentImage_POST;	

		// map to hold the result object and the two PMTs
		// which are used for the FRET_AB result calculation
		protected Hashtable							m_ROIToChannelsMap = new Hashtable();

		// Hold result objects with result tables!
		protected ArrayList							m_ResultTableObjects = new ArrayList();

		//---------------------------------------------------
		// Constructor and Dispose
		public CalculatorFRET_AB (CalculatorSourceData ResourceInfoData, QuantificationResults Results)
		{
			m_Results = Results;
			m_ResourceInfoData = ResourceInfoData;

			// Any change of the viewer element, the ROI set or the enable flag recalculates; the
			// first result is computed at once.
			m_Observer = SubjectManager.CreateObserver(GetType().ToString());
			m_Observer.Register(m_ResourceInfoData.ViewerInputElementID);
			m_Observer.Register(m_ResourceInfoData.ROISetEntry);
			m_Observer.Register(m_ResourceInfoData.CalculationEnabledEntry);
			m_Observer.UpdateEvent += new ObserverUpdateHandler(m_Observer_UpdateEvent);

			Calculate();
		}

		public void Dispose()
		{
			// The pre and post images are owned here and disposed once the calculator is done.
			if(m_CurrentImage_PRE != null)
			{
				m_CurrentImage_PRE.Dispose();
			}
			m_CurrentImage_PRE = null;
			
			if(m_CurrentImage_POST != null)
			{
				m_CurrentImage_POST.Dispose();
			}
			m_CurrentImage_POST = null;

			if (m_Observer != null)
			{
				m_Observer.Dispose();
			}
			m_Observer = null;
			m_Results = null;

			ClearResults();
		}
		#region Properties
		//---------------------------------------------------
		// Properties

		// Retrieval of index specific image statistics
		public QuantificationResults Results
		{
			get { return m_Results; }
		}
		#endregion

		#region Methods
		// Checks input for valid data
		private bool CheckInputImages()
		{
			// Returns true only when two distinct images with at least two channels are found; on
			// false both image fields are null or untouched from this call.
			try
			{
				// Clear
				if (m_CurrentImage_PRE != null)
				{
					m_CurrentImage_PRE.Dispose();
				}
				if (m_CurrentImage_POST != null && m_CurrentImage_POST != m_CurrentImage_PRE)
				{
					m_CurrentImage_POST.Dispose();
				}
				m_CurrentImage_PRE = m_CurrentImage_POST = null;

				// Retrieve current image
				int ElementID = m_ResourceInfoData.ViewerInputElementID.Get();
				DMObject obj = DataManager.Instance.Factory.GetElement(ElementID);
				if (obj == null)
				{
					return false;
				}

				// Collection needed
				DMCollection collection = null;
				// The element may be the collection itself or one of its images, in which case its
				// parent is used.
				if (obj as DMCollection != null)
				{
					collection = (DMCollection)obj;
				}
				else
				{
					obj = obj.GetParentElement();
					if (obj as DMCollection != null)
					{
						collection = (DMCollection)obj;
					}
				}

				if (collection == null)
				{
					return false;
				}

				// Catch PRE
				ArrayList ChildrenInfo = collection.GetChildrenInfo();
				foreach (DMObjectChildInfo ChildInfo in ChildrenInfo)
				{
					DMImage Image = DataManager.RetrieveImage(ChildInfo.ElementID);
					if (Image != null)
					{
						// The first child with two or more channels is the pre bleach image;
						// images skipped are disposed at once.
						if (Image.GetImageDescription().NumberOfChannels >= 2)
						{
							m_CurrentImage_PRE = Image;
							break;
						}
						Image.Dispose();
					}
				}

				if (m_CurrentImage_PRE == null)
				{
					return false;
				}

				// Catch POST, searching from the end
				ChildrenInfo.Reverse();
				foreach (DMObjectChildInfo ChildInfo in ChildrenInfo)
				{
					DMImage Image = DataManager.RetrieveImage(ChildInfo.ElementID);
					if (Image != null)
					{
						if (Image.GetImageDescription().NumberOfChannels >= 2)
						{
							m_CurrentImage_POST = Image;
							break;
						}
						Image.Dispose();
					}	
				}
				
				if (m_CurrentImage_POST == null)
				{
					return false;
				}

				// A single usable image cannot serve as both pre and post, so the check fails.
				if (m_CurrentImage_PRE == m_CurrentImage_POST)
				{
					m_CurrentImage_PRE = m_CurrentImage_POST = null;
					return false;
				}
			}
			catch(Exception e)
			{
				DebugTracer Tracer = new DebugTracer();
				Tracer.Write(e);
				Tracer.Trace();
				return false;
			}
			return true;
		}

		// Retrieval of a dedicated sub image.
		private IImage GetSubImage(DMImage Parent, int ChannelNr)
		{
			DMImageDescription MetaDataDesc = Parent.GetImageDescription();
			int NrDimensions = MetaDataDesc.NumberOfDimensions;
			
			// Keeps only the first two dimensions and one channel, so the sub image is a single 2D
			// plane.
			if (NrDimensions < 2)
			{
				throw new Exception("Wrong dimension number");
			}

			DMImageDescription ImageDataDesc = (DMImageDescription)MetaDataDesc.Clone();
			ImageDataDesc.RemoveAllDimDescriptions();

			ulong Offset=0;

			for (int i=0;i<NrDimensions;i++)
			{
				DMDimensionDescription DimDesc = MetaDataDesc.GetDimDescription(i);
			
				if (i >= 2)
				{
					break;
				}

				ImageDataDesc.AddDimDescription(DimDesc, true);
			}
 

			ImageDataDesc.RemoveAllChannelDescriptions();

			DMChannelDescription channelDesc = MetaDataDesc.GetChannelDescription(ChannelNr);
			// The channel offset moves into the sub image start, so the channel description itself
			// starts at zero.
			Offset = channelDesc.MemoryOffset.BytesInc;
			channelDesc.MemoryOffset.BytesInc = 0;
			ImageDataDesc.AddChannelDescription(channelDesc, false);
			return Parent.GetSubImage(Offset, ImageDataDesc);	
		}

		// Clears all objects in results
		private void ClearResults()
		{
			foreach(ResultObject resultObj in m_ResultTableObjects)
			{
				resultObj.Dispose();
			}
			m_ResultTableObjects.Clear();
		}

		// Calculates the FRET AB values
		private void Calculate()
		{
			try
			{		
				// Check inputs
				if (!CheckInputImages())
				{
					// Stale results from earlier inputs are removed when the inputs become
					// invalid.
					ClearResults();
					return;
				}

				// Retrieve pre channel
				IImage imgPre_0 = GetSubImage(m_CurrentImage_PRE, 0);

				// Retrieve post channel
				IImage imgPost_0 = GetSubImage(m_CurrentImage_POST, 0);
				
				// Retrieve pre channel
				IImage imgPre_1 = GetSubImage(m_CurrentImage_PRE, 1);

				// Retrieve post channel
				IImage imgPost_1 = GetSubImage(m_CurrentImage_POST, 1);

				// Create evaluator
				ROIEvaluator eval = new ROIEvaluator();

				// Retrieve ROI's enclosing the area to measure 
				ObjectChangeDescription ocd = m_ResourceInfoData.ROISetEntry.Get();
				ROISet roiSet = (ROISet)ocd.Object;

				// Reset result
				int count = 0;
				ClearResults();

				// Iterate through ROI's
				foreach(ROI roi in roiSet)
				{
					// rectangle, polygon (freehand drawings are polygons)
					if ((roi.ROIType & (EROIType.eROIRectangle | EROIType.eROIPolygon)) == 0)
					{
						continue;
					}

					// -------------------------------------------
					// Donor Channel
					eval.ROI = roi;
					eval.InputImage = imgPre_0;
					ROIStatistics Stats = eval.GetStatistics();
					double dPre_0 = Stats.MeanValue;

					eval.InputImage = imgPost_0;
					Stats = eval.GetStatistics();
					double dPost_0 = Stats.MeanValue;

					// -------------------------------------------
					// Acceptor Channel
					eval.InputImage = imgPre_1;
					Stats = eval.GetStatistics();					
					double dPre_1 = Stats.MeanValue;

					eval.InputImage = imgPost_1;
					Stats = eval.GetStatistics();
					double dPost_1 = Stats.MeanValue;

					// -------------------------------------------
					// evaluate efficiency [0, 1]
					double dDiff = dPost_0 - dPre_0;
					double dEfficiency;

					// Avoid dividing by 0
					if (dDiff <=0 ||
						dPost_0 <=0)
					{
						dEfficiency = 0;
					}
					else
					{
						dEfficiency = dDiff / dPost_0;
					}

					// -------------------------------------------
					// Save results in result container					
					Table_FRET_AB Results = new Table_FRET_AB();

					// Donor
					Results.DonorPre.Set(Math.Round(dPre_0, 2));
					Results.DonorPost.Set(Math.Round(dPost_0, 2));

					// Acceptor
					Results.AcceptorPre.Set(Math.Round(dPre_1, 2));
					Results.AcceptorPost.Set(Math.Round(dPost_1, 2));
					
					// Efficiency
					Results.Efficency.Set(Math.Round(dEfficiency, 4));
				
					// Create unique hash table
					ResultObject resObj = null;
					Hashtable nameValueHashtable = new Hashtable();
					
					// Add ROI name to result
					string ROIName = roi.Name;
					// The ROI name keys the result row, so each ROI gets its own result object.
					nameValueHashtable.Add("ROIs" , ROIName);

					// Add to results
					resObj = m_Results.CreateResultObject(nameValueHashtable, "FRET AB");  
					resObj.SetSelectorColor("ROIs", roi.ROIColor); // Set a channel selector color

					//Add to internal Bookkeeping to update later
					m_ResultTableObjects.Add(resObj);
					
					// Save results in container
					resObj.Object = Results;
					count++;
				}
			}
			catch(Exception e)
			{
				DebugTracer Tracer = new DebugTracer();
				Tracer.Write(e);
				Tracer.Trace();
				ClearResults();
			}
		}

		// Observer callback
		private void m_Observer_UpdateEvent (object source, EventArgs e)
		{
			// Calculation runs when no enable entry exists.
			bool bCalculationEnabled = true;

			//First of all, check, if calculation is enabled 
			if (m_ResourceInfoData.CalculationEnabledEntry != null)
			{
				bCalculationEnabled = m_ResourceInfoData.CalculationEnabledEntry.Get();
			}

			if (!bCalculationEnabled)
			{
				return;
			}
		
			Calculate();
		}
		#endregion
	}
}
