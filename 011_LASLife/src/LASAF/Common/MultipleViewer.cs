/*
 * Adapts the multiple-viewer subject node to the IViewer interface for the LASAF side. Its working
 * members read their values from the singleton MultipleViewerSubjectNode.Instance on every access,
 * so the class keeps no image state of its own besides its event subscriptions. CurrentRoiSet
 * turns the node's stored set id into a set by looking it up in ROIRepository.Instance. The
 * protected On… methods raise the four IViewer events with empty arguments.
 */
using System;
using System.Drawing;
using GUISubject.Interfaces;
using TaldeVel;
using MultipleViewerSubjectNode = LASLife.Viewer.ViewerControlMultiple.SubjectNode;

namespace LASAF.Common
{
	/// <summary>
	/// Ich bin ein viewer
	/// </summary>
	class MultipleViewer: IViewer
	{

		#region Implementation of IViewer

		public event EventHandler CurrentRoiSetChanged;
		
		public event EventHandler ActiveChannelsChanged;

		public event EventHandler FrameIndexChanged;

		public event EventHandler CrosshairPositionChanged;

		public void DisplayImage(DMImage dmImage)
		{
			throw new NotImplementedException();
		}

		public ImageProcessing.FilterPlugin[] FilterPlugins
		{
			get
			{
				return MultipleViewerSubjectNode.Instance.FilterPlugins.Value;
			}
		}

		public CommonDataStructures.ROIs.ROISet CurrentRoiSet
		{
			get
			{
				// An id of 0 means no set is selected, and null is returned without asking the
				// repository.
				ulong roiSetId = MultipleViewerSubjectNode.Instance.CurrentROISetID.Value;
				if (roiSetId != 0)
				{
					CommonDataStructures.ROIs.ROISet roiSet = CommonDataStructures.ROIs.ROIRepository.Instance.GetROISet(roiSetId);
					// An unknown id and an existing but empty set are both reported as null, so
					// callers never get a set with zero entries. For example, id 5 mapping to a
					// set with Count 0 returns null.
					if (roiSet == null || roiSet.Count <= 0)
					{
						return null;
					}
					return roiSet;
				}
				return null;
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		public bool IsRgbImage
		{
			get { throw new NotImplementedException(); }
		}

		public bool SplitRgbChannels
		{
			get { throw new NotImplementedException(); }
		}

		public System.UInt32 ActiveChannels
		{ 
			get {throw new NotImplementedException(); }
			set {throw new NotImplementedException(); }
		}

		public Int32 ChannelCount
		{
			get { throw new NotImplementedException(); }
		}

		public Int32 GlobalFrameIndex
		{
			// The value is read from the subject node on each call and not cached, so two reads
			// can differ if the node changes in between.
			get { return MultipleViewerSubjectNode.Instance.CurrentImageFrameIndex.Value; }
		}

		public Int32 ActivePartitionIndex
		{
			get { return MultipleViewerSubjectNode.Instance.ActivePartitionIndex.Value; }
		}

		public GUISubject.Interfaces.IDimensionFrameIndex FrameIndex { get { throw new NotImplementedException(); } }

		public Int32 CurrentImageId
		{
			get { return MultipleViewerSubjectNode.Instance.CurrentImageID.Value; }
		}

		public Point CrosshairPosition
		{
			get { throw new NotImplementedException(); } 
			set { throw new NotImplementedException(); }
		}

		public void ClearRois()
		{
			throw new NotImplementedException();
		}

		#endregion

		protected virtual void OnCurrentRoiSetChanged()
		{
			// The handler is copied to a local first. If the last subscriber unsubscribes between
			// the null check and the call, the local still holds the delegate and no
			// NullReferenceException occurs.
			EventHandler handler = CurrentRoiSetChanged;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		protected virtual void OnActiveChannelsChanged()
		{
			EventHandler handler = ActiveChannelsChanged;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		protected virtual void OnFrameIndexChanged()
		{
			EventHandler handler = FrameIndexChanged;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		protected virtual void OnCrosshairPositionChanged()
		{
			EventHandler handler = CrosshairPositionChanged;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}
	}
}
