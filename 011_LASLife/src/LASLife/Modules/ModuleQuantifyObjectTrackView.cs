/*
 * Shows the current frame of the current image in a zoomable viewer that carries an object-tracker
 * decorator for mouse input and a snapshot decorator for painting. The view is kept in step with
 * the tracking results through one observer. The constructor takes the results at positions 0 and
 * 4 of the tracking selection and registers their entries, the result list's own entry and the
 * viewer positions. When the list changes, the two results are chosen again and re-registered. A
 * change to the positions or to result 0 redraws the frame, and a change to result 4 redraws it
 * and stores a bitmap of the view back into result 4.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using VelmeTro;
using VelmeTro.GUI;
using SoftwarePatterns;
using GUISubject;
using LASLife.Viewer;
using LASLife.Viewer.Decorator;

using CommonDataStructures;
using ImageProcessing;
using Quantification;

using ResLibrary;
using TaldeVel;

using MacroInterface;

namespace LASLife.Modules
{
	/// <summary>
	/// Summary description for ModuleQuantifyObjectTrackiew.
	/// </summary>
	internal class ModuleQuantifyObjectTrackView : LMSControlPanel
	{
		#region members
		
		protected IObserver m_Observer;
		protected ViewerPartitionZoom m_Partition;
		protected ViewerDisplayImage m_ImageDisplay;
		protected FrameFilter m_FrameFilter;
		protected IQuantificationResults m_MotionResults;

		/// <summary>
		/// Receives mouse events from the display; the snapshot decorator below takes part in
		/// painting instead.
		/// </summary>
		public DecoratorObjectTracker m_MotionDecorator;
		protected DecoratorSnapshot m_SnapshotDecorator;

		/// <summary>
		/// Result at position 0 of the tracking selection; a change to its entry redraws the frame.
		/// m_snapImage is position 4, and its changes trigger a snapshot.
		/// </summary>
		private ResultObject m_obj;
		private ResultObject m_snapImage;

		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		public ModuleQuantifyObjectTrackView()
		{
            LinkHelp("DLG_quantify_object_path.html");
			this.Text = "Object Path";

			m_ImageDisplay = new ViewerDisplayImage(0);
			m_ImageDisplay.ExternalLUT = CommonDataStructures.LUTs.LUTRepository.Instance.GetLUT("Gray");
			m_MotionDecorator = new DecoratorObjectTracker(m_ImageDisplay);
			m_SnapshotDecorator = new DecoratorSnapshot(m_ImageDisplay, "Snapshot");

			m_ImageDisplay.EventProxy.RegisterDecoratorWithEventSet(m_MotionDecorator, EDecoratorEventSet.eMouse);
			m_ImageDisplay.EventProxy.RegisterDecoratorWithEventSet(m_SnapshotDecorator, EDecoratorEventSet.ePainting);

			m_Partition                = new ViewerPartitionZoom(1,m_ImageDisplay, new ViewerButtonsZoom.SubjectNode());
			m_Partition.Margin = 30;
			
			m_FrameFilter   = new FrameFilter();
			m_MotionResults = QuanificationLogic.Instance.TrackingResults;
			// An empty filter table and empty string are passed to Select, and positions 0 and 4
			// are read directly, so the list must hold at least five items or the ArrayList
			// indexer throws.
			ArrayList l_resx = m_MotionResults.Select(new Hashtable(), "");
			m_obj = (ResultObject)(l_resx[0]);
			m_snapImage = (ResultObject)(l_resx[4]);

			m_Observer     = SubjectManager.CreateObserver("ModuleQuantifyObjectTrackView");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);

			m_Observer.Register(m_MotionResults.SubjectEntry);
			// A result can be null, so it is registered only when present; the same checks guard
			// every later use.
			if (m_obj != null)
				m_Observer.Register(m_obj.SubjectEntry);
			if (m_snapImage != null)
				m_Observer.Register(m_snapImage.SubjectEntry);
			m_Observer.Register(QuanificationLogic.Instance.SourceData.ViewerDimPositions);

			m_Observer.Update();

			this.Controls.Add(m_Partition);

			// Draws the first frame at once instead of waiting for an entry to change.
			UpdateMotionImage();
		}

		protected override void Dispose( bool disposing )
		{
			// The observer is released before the base control is disposed.
			if( m_Observer != null )
				m_Observer.Dispose();
			
			base.Dispose( disposing );
		}

		
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			SetControlsSize();
		}

		private void SetControlsSize()
		{
			// The zoom partition sits under two normal-sized button rows plus 5 pixels, with 10
			// pixels at each side; if ButtonSizeNormal were 24, it would start at y = 53 and be
			// Height - 63 tall.
			m_Partition.Location = new Point( 10, 2*ResourceUtilities.ButtonSizeNormal+5);
			m_Partition.Size     = new Size( Width - 20, Height - (10+2*ResourceUtilities.ButtonSizeNormal+5));
		}

		protected void OnUpdateObserver(Object sender, EventArgs e)
		{
			// The old entries are unregistered before choosing again, so results that left
			// positions 0 and 4 no longer reach this handler.
			if (m_Observer.HasEntryChanged (m_MotionResults.SubjectEntry))
			{
				if (m_obj != null)
					m_Observer.UnRegister(m_obj.SubjectEntry);
				if (m_snapImage != null)
					m_Observer.UnRegister(m_snapImage.SubjectEntry);
				ArrayList l_resx = m_MotionResults.Select(new Hashtable(), "");
				m_obj = (ResultObject)(l_resx[0]);
				m_snapImage = (ResultObject)(l_resx[4]);
				if (m_obj != null)
					m_Observer.Register(m_obj.SubjectEntry);
				if (m_snapImage != null)
					m_Observer.Register(m_snapImage.SubjectEntry);
 			}
			if( m_Observer.HasEntryChanged(QuanificationLogic.Instance.SourceData.ViewerDimPositions) )
			{
				UpdateMotionImage ();
			}
			if (m_obj != null)
				if( m_Observer.HasEntryChanged(m_obj.SubjectEntry)) 
				{
					UpdateMotionImage ();
				}
			if (m_snapImage != null)
				if( m_Observer.HasEntryChanged(m_snapImage.SubjectEntry)) 
				{
					SnapMotionImage();
				}
		}

		private void UpdateMotionImage()
		{
			// The frame index is read as an int and widened to long; an index at or past the frame
			// count leaves the previous image on screen.
			long l_frame_index = (int) ViewerControlMultiple.SubjectNode.Instance.CurrentImageFrameIndex.Get();
			// The image is fetched again by its current ID on each call, so a change of image, not
			// just of frame, is picked up.
			m_FrameFilter.InputImage = (TaldeVel.IImage) DataManager.RetrieveImage ((int)ViewerControlMultiple.SubjectNode.Instance.CurrentImageID.Get());
			if (l_frame_index < m_FrameFilter.GetFrameCount())
			{
				TaldeVel.IImage l_image = m_FrameFilter.GetFrame (l_frame_index);
				m_ImageDisplay.InputImage = l_image;
				m_ImageDisplay.Invalidate();
				m_ImageDisplay.Update();			
			}
		}
		private void SnapMotionImage()
		{
			long l_frame_index = (int) ViewerControlMultiple.SubjectNode.Instance.CurrentImageFrameIndex.Get();
			m_FrameFilter.InputImage = (TaldeVel.IImage) DataManager.RetrieveImage ((int)ViewerControlMultiple.SubjectNode.Instance.CurrentImageID.Get());
			if (l_frame_index < m_FrameFilter.GetFrameCount())
			{
				TaldeVel.IImage l_image = m_FrameFilter.GetFrame (l_frame_index);
				m_ImageDisplay.InputImage = l_image;
				m_ImageDisplay.Invalidate();
				m_ImageDisplay.Update();
				// Taken after Invalidate and Update, so the bitmap shows the frame that was just
				// set.
				Bitmap imgsnap = m_ImageDisplay.Snapshot ();
				TaldeVel.DMImage img = TaldeVel.DMImage.CreateNewImage ("Object Path", "Object Path", imgsnap);
				// The selection is read again, and the new image is written into the result then
				// at position 4, not into the cached m_snapImage.
				ArrayList l_resx = QuanificationLogic.Instance.TrackingResults.Select(new Hashtable(), "");
				ResultObject l_snapImage = (ResultObject)(l_resx[4]);
				l_snapImage.Object = img;
			}
		}

    }
}
