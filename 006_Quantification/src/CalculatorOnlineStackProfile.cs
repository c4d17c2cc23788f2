using System;
using System.Collections;

using SoftwarePatterns;
using TaldeVel;
using CommonDataStructures;
using CommonDataStructures.ROIs;

namespace Quantification
{
	/// <summary>
	/// Computes the stack profile while an acquisition runs. Each time new image data arrives (the
	/// position in the frame or the delayed channel mask of the acquisition changes), the plane of
	/// the acquired image at the current frame number and in-frame position is evaluated: every area
	/// ROI, or the whole plane when there is none, gets one point per acquired channel at the time
	/// of the live clock. Graph and table of each ROI and channel are written to the results with
	/// the calculator type "OnlineStackProfile".
	/// </summary>
	public class CalculatorOnlineStackProfile : IDisposable
	{
		#region member variables
		private const string CALCULATOR_TYPE = "OnlineStackProfile";

		private CalculatorSourceData m_ResourceInfoData;
		private QuantificationResults m_Results;
		private ITSubjectEntryReadOnly<uint> m_AcquisitionCurrentInFramePos;
		private ITSubjectEntryReadOnly<uint> m_AcquisitionCurrentChannelMask;
		private ITSubjectEntryReadOnly<double> m_AcquisitionLiveClock;
		private IObserver m_Observer;

		private ITSubjectEntry<double> m_PositionMarkerAxisValue;
		private ITSubjectEntry<bool> m_PositionMarkerEnabled;
		private ITSubjectEntry<uint> m_PositionMarkerAxisIndex;

		/// <summary>
		/// The time axis shared by all graphs; one entry per evaluated plane.
		/// </summary>
		private Axis_StackProfile m_Axis;
		/// <summary>
		/// Maps "ROI ID/channel" to its StackProfileGraphHolder; ROI ID 0 is the whole plane.
		/// </summary>
		private Hashtable m_Holders = new Hashtable();
		/// <summary>
		/// Image ID, frame number and in-frame position of the plane the last axis entry belongs to.
		/// </summary>
		private string m_LastPlaneKey = null;
		private bool m_bClearResultsOnDisable = false;
		private bool m_bSetFirstTimePointToZero = false;
		private bool m_bFirstTimeFound = false;
		private double m_FirstTime = 0;
		#endregion

		#region construction/destruction
		/// <summary>
		/// Constructor. The acquisition entries may be null; a calculator without them never
		/// receives new data.
		/// </summary>
		public CalculatorOnlineStackProfile(CalculatorSourceData ResourceInfoData, QuantificationResults Results,
			ITSubjectEntryReadOnly<uint> AcquisitionCurrentInFramePos,
			ITSubjectEntryReadOnly<uint> AcquisitionCurrentChannelMask,
			ITSubjectEntryReadOnly<double> AcquisitionLiveClock)
		{
			m_ResourceInfoData = ResourceInfoData;
			m_Results = Results;
			m_AcquisitionCurrentInFramePos = AcquisitionCurrentInFramePos;
			m_AcquisitionCurrentChannelMask = AcquisitionCurrentChannelMask;
			m_AcquisitionLiveClock = AcquisitionLiveClock;
			m_Axis = CreateAxis();

			m_Observer = SubjectManager.CreateObserver(GetType().ToString());
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			if (m_AcquisitionCurrentInFramePos != null)
				m_Observer.Register(m_AcquisitionCurrentInFramePos);
			if (m_AcquisitionCurrentChannelMask != null)
				m_Observer.Register(m_AcquisitionCurrentChannelMask);
			if (m_ResourceInfoData.CalculationEnabledEntry != null)
				m_Observer.Register(m_ResourceInfoData.CalculationEnabledEntry);
		}

		/// <summary>
		/// The observer is disposed before the graphs, so no update writes into a disposed result.
		/// </summary>
		public void Dispose()
		{
			if (m_Observer != null)
				m_Observer.Dispose();
			m_Observer = null;
			Reset();
		}
		#endregion

		#region properties
		/// <summary>
		/// The results the graphs are written to
		/// </summary>
		public QuantificationResults Results
		{
			get { return m_Results; }
		}

		/// <summary>
		/// When true, switching the calculation off removes all graphs.
		/// </summary>
		public bool ClearResultsOnDisable
		{
			get { return m_bClearResultsOnDisable; }
			set { m_bClearResultsOnDisable = value; }
		}

		/// <summary>
		/// When true, times are counted from the first evaluated plane, which gets time 0;
		/// otherwise the live clock is taken as it is.
		/// </summary>
		public bool SetFirstTimePointToZero
		{
			get { return m_bSetFirstTimePointToZero; }
			set { m_bSetFirstTimePointToZero = value; }
		}

		/// <summary>
		/// Receives the axis value of the newest point.
		/// </summary>
		public ITSubjectEntry<double> PositionMarkerAxisValue
		{
			get { return m_PositionMarkerAxisValue; }
			set { m_PositionMarkerAxisValue = value; }
		}

		/// <summary>
		/// Set true as soon as a point exists, false after a reset.
		/// </summary>
		public ITSubjectEntry<bool> PositionMarkerEnabled
		{
			get { return m_PositionMarkerEnabled; }
			set { m_PositionMarkerEnabled = value; }
		}

		/// <summary>
		/// Receives the axis index of the newest point.
		/// </summary>
		public ITSubjectEntry<uint> PositionMarkerAxisIndex
		{
			get { return m_PositionMarkerAxisIndex; }
			set { m_PositionMarkerAxisIndex = value; }
		}
		#endregion

		#region public methods
		/// <summary>
		/// Removes all graphs and tables and starts a new, empty time axis.
		/// </summary>
		public void Reset()
		{
			foreach (StackProfileGraphHolder holder in m_Holders.Values)
				holder.Dispose();
			m_Holders.Clear();
			m_Axis = CreateAxis();
			m_LastPlaneKey = null;
			m_bFirstTimeFound = false;
			if (m_PositionMarkerEnabled != null)
				m_PositionMarkerEnabled.Set(false);
		}
		#endregion

		#region privates
		private static Axis_StackProfile CreateAxis()
		{
			Axis_StackProfile axis = new Axis_StackProfile();
			axis.Unit = "s";
			return axis;
		}

		private void OnUpdateObserver(object sender, EventArgs e)
		{
			bool bNewData = false;
			if (m_AcquisitionCurrentInFramePos != null)
				bNewData |= m_Observer.HasEntryChanged(m_AcquisitionCurrentInFramePos);
			if (m_AcquisitionCurrentChannelMask != null)
				bNewData |= m_Observer.HasEntryChanged(m_AcquisitionCurrentChannelMask);

			bool bEnabled = true;
			if (m_ResourceInfoData.CalculationEnabledEntry != null)
			{
				bEnabled = (bool)m_ResourceInfoData.CalculationEnabledEntry.Get();
				if (m_Observer.HasEntryChanged(m_ResourceInfoData.CalculationEnabledEntry) && !bEnabled && m_bClearResultsOnDisable)
				{
					Reset();
					SubjectManager.Update();
				}
			}

			if (bNewData && bEnabled)
			{
				try
				{
					EvaluateCurrentPlane();
				}
				catch (Exception ex)
				{
					// A plane that cannot be read adds no point; the next data is tried again.
					DebugTracer tracer = new DebugTracer();
					tracer.Write(ex);
					tracer.Trace();
				}
			}
		}

		/// <summary>
		/// Adds the points of the plane that is being acquired now.
		/// </summary>
		private void EvaluateCurrentPlane()
		{
			if (m_ResourceInfoData.AcquisitionCurrentDCImageID == null)
				return;
			int imageID = (int)(uint)m_ResourceInfoData.AcquisitionCurrentDCImageID.Get();
			if (imageID == 0)
				return;

			DMImage image = DataContainerClient.Instance().GetFactory().GetElement(imageID) as DMImage;
			if (image == null)
				return;

			uint frameNr = 0;
			if (m_ResourceInfoData.AcquisitionCurrentFrameNr != null)
				frameNr = (uint)m_ResourceInfoData.AcquisitionCurrentFrameNr.Get();
			uint inFramePos = 0;
			if (m_AcquisitionCurrentInFramePos != null)
				inFramePos = (uint)m_AcquisitionCurrentInFramePos.Get();
			uint channelMask = 0;
			if (m_AcquisitionCurrentChannelMask != null)
				channelMask = (uint)m_AcquisitionCurrentChannelMask.Get();

			MemoryLock memLock = image.LockMemory(false);
			try
			{
				DMImageDescription desc = image.GetImageDescription();
				IImage plane = GetPlane(image, desc, frameNr, inFramePos);

				// A new plane adds one axis entry at the live clock time; data of the same plane
				// arriving later (further channels) is written to that entry.
				string planeKey = imageID + "/" + frameNr + "/" + inFramePos;
				if (planeKey != m_LastPlaneKey)
				{
					double time = 0;
					if (m_AcquisitionLiveClock != null)
						time = (double)m_AcquisitionLiveClock.Get();
					if (!m_bFirstTimeFound)
					{
						m_FirstTime = time;
						m_bFirstTimeFound = true;
					}
					if (m_bSetFirstTimePointToZero)
						time -= m_FirstTime;

					m_Axis.AddIndexRange(1);
					m_Axis[m_Axis.Count - 1] = time;
					m_LastPlaneKey = planeKey;
				}
				uint axisIndex = m_Axis.Count - 1;

				ArrayList rois = GetAreaROIs();
				ArrayList usedKeys = new ArrayList();
				for (int channel = 0; channel < desc.NumberOfChannels; channel++)
				{
					// An empty mask means that all channels came in.
					if (channelMask != 0 && (channelMask & (1u << channel)) == 0)
					{
						foreach (ROI roi in rois)
							usedKeys.Add(GetHolderKey(roi, channel));
						continue;
					}

					foreach (ROI roi in rois)
					{
						StackProfileGraphHolder holder = GetHolder(roi, channel);
						usedKeys.Add(GetHolderKey(roi, channel));

						ROIEvaluator evaluator = new ROIEvaluator();
						evaluator.InputImage = plane;
						evaluator.ROI = roi;
						evaluator.ChannelNumber = (uint)channel;
						ROIStatistics statistics = evaluator.GetStatistics();

						ulong roiState = 1;
						if (roi != null)
							roiState = roi.SubjectEntry.Status;
						StackProfileValue value = new StackProfileValue();
						value.Set(axisIndex, roiState, statistics);

						uint lastIndex = holder.Graph.Count;
						if (lastIndex > 0 && holder.Graph.Get(lastIndex - 1).AxisIndex == axisIndex)
							holder.Graph.Set(value, lastIndex - 1);
						else
							holder.Graph.Add(value);

						holder.Graph.Unit = statistics.Unit;
						holder.IntensityUnit = statistics.Unit;
						CalculatorStackProfile.AnalyseGraph(holder);
					}
				}

				// Graphs of ROIs that were deleted go away with them.
				ArrayList goneKeys = new ArrayList();
				foreach (string key in m_Holders.Keys)
				{
					if (!usedKeys.Contains(key))
						goneKeys.Add(key);
				}
				foreach (string key in goneKeys)
				{
					((StackProfileGraphHolder)m_Holders[key]).Dispose();
					m_Holders.Remove(key);
				}

				if (m_PositionMarkerEnabled != null)
					m_PositionMarkerEnabled.Set(true);
				if (m_PositionMarkerAxisValue != null)
					m_PositionMarkerAxisValue.Set(m_Axis[axisIndex]);
				if (m_PositionMarkerAxisIndex != null)
					m_PositionMarkerAxisIndex.Set(axisIndex);
			}
			finally
			{
				memLock.Dispose();
			}
			SubjectManager.Update();
		}

		/// <summary>
		/// The plane of the image at the given frame number (time) and in-frame position (z). A
		/// position past the end of its dimension is taken as the last element; all other
		/// dimensions beyond x and y are taken at their first element.
		/// </summary>
		private static IImage GetPlane(DMImage Image, DMImageDescription Desc, uint FrameNr, uint InFramePos)
		{
			DMImageDescription planeDesc = (DMImageDescription)Desc.Clone();
			planeDesc.RemoveAllDimDescriptions();
			planeDesc.AddDimDescription(Desc.GetDimDescription(0), false);
			planeDesc.AddDimDescription(Desc.GetDimDescription(1), false);

			ulong offset = 0;
			for (int i = 2; i < Desc.NumberOfDimensions; i++)
			{
				DMDimensionDescription dim = Desc.GetDimDescription(i);
				ulong pos = 0;
				if (dim.DimID == EDimIdentifier.DimT)
					pos = FrameNr;
				else if (dim.DimID == EDimIdentifier.DimZ)
					pos = InFramePos;
				if (pos >= dim.NumberOfElements)
					pos = dim.NumberOfElements - 1;
				offset += pos * dim.MemoryIncrement.BytesInc;
			}
			return Image.GetSubImage(offset, planeDesc);
		}

		/// <summary>
		/// The area ROIs of the ROI set; a list holding only null (the whole plane) when there is
		/// none.
		/// </summary>
		private ArrayList GetAreaROIs()
		{
			ArrayList rois = new ArrayList();
			if (m_ResourceInfoData.ROISetEntry != null)
			{
				ObjectChangeDescription changeDescription = (ObjectChangeDescription)m_ResourceInfoData.ROISetEntry.Get();
				ROISet set = changeDescription.Object as ROISet;
				if (set != null)
				{
					foreach (ROI roi in set)
					{
						if (((int)roi.ROIType & (int)EROIType.eROIAllAreaTypes) != 0)
							rois.Add(roi);
					}
				}
			}
			if (rois.Count == 0)
				rois.Add(null);
			return rois;
		}

		private static string GetHolderKey(ROI Roi, int Channel)
		{
			ulong roiID = Roi == null ? 0 : Roi.SubjectEntry.ID;
			return roiID + "/" + Channel;
		}

		/// <summary>
		/// The holder of a ROI and channel; a new one gets its graph and table result objects with
		/// the same selectors as the stack profile ("ROIs" and "Channels").
		/// </summary>
		private StackProfileGraphHolder GetHolder(ROI Roi, int Channel)
		{
			string key = GetHolderKey(Roi, Channel);
			StackProfileGraphHolder holder = (StackProfileGraphHolder)m_Holders[key];
			if (holder != null)
				return holder;

			Hashtable sel = new Hashtable();
			string roiHead = "Frame";
			if (Roi != null)
				roiHead = Roi.SubjectEntry.ID + "\\" + Roi.Name;
			sel.Add("ROIs", roiHead);
			sel.Add("Channels", "Channel " + (Channel + 1).ToString());

			ResultObject graphResult = m_Results.CreateResultObject(sel, CALCULATOR_TYPE);
			graphResult.Name = QuantifySelectionInfo.CreateName(sel);
			ResultObject tableResult = m_Results.CreateResultObject(sel, CALCULATOR_TYPE);
			if (Roi != null)
			{
				graphResult.SetSelectorColor("ROIs", Roi.ROIColor);
				tableResult.SetSelectorColor("ROIs", Roi.ROIColor);
			}

			holder = new StackProfileGraphHolder(graphResult, tableResult);
			holder.ChannelNumber = Channel;
			holder.ROIID = Roi == null ? 0 : Roi.SubjectEntry.ID;
			holder.Graph = new Graph_StackProfile(m_Axis, EStackProfileDimIdentifier.eDim_t);
			holder.Table = new Table_StackProfile();
			holder.Graph.Label = ResLibrary.ResObj.Instance.GetString("ID_CalculatorOnlineStackProfile_Label");
			m_Holders.Add(key, holder);
			return holder;
		}
		#endregion
	}
}
