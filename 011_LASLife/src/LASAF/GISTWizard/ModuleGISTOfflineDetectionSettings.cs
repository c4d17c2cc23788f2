/*
 * Builds the offline particle-detection settings panel: the user picks up to three frame ranges of
 * a Z-stack image, a detection threshold, a camera gain and an optional pixel size, then either
 * queues GIST evaluation commands per range or crops the ranges into a new merged image. The
 * shared state is the parallel begin/end lists of 1-based frame numbers, the count of active
 * ranges and the frame limits. Text boxes, the range bar and the add/remove buttons all edit that
 * state, CheckRangeValues and CorrectRangeValues keep it ordered, and the Update* and
 * DrawTrapezoids methods push it back to the controls. An observer on viewer, experiment-tree and
 * GIST server nodes reloads the limits from the selected image when the GIST step is 4, drives the
 * progress bar and re-runs single-frame evaluation when the viewed frame changes. InitArrays must
 * run before any other method, because all of them index the lists it creates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro;
using VelmeTro.General;
using VelmeTro.GUI;
using SoftwarePatterns;
using GUISubject.SubjectNodes;
using GUISubject;
using CommonDataStructures.Attachments;
using GUILogic.Wizard.GIST;
using ImageConversion;
using HWServerConnection;
using TaldeVel;
using ResLibrary;
using VelmeTro.Win32;
using GUISubject.Helper;

using ImageProcessing;
using MultipleViewerSubjectNode = LASLife.Viewer.ViewerControlMultiple.SubjectNode;

namespace LASAF.GISTWizard
{
	/// <summary>
	/// Summary description for ModuleGISTOfflineDetectionSettings.
	/// </summary>
	public class ModuleGISTOfflineDetectionSettings : GISTWizard.GISTOfflineDetectionSettings
	{
		/// <summary>
		/// Created and registered in the constructor; any change of a registered node raises
		/// OnUpdateObserver. It is disposed in Dispose.
		/// </summary>
		private IObserver observer = null;
		private bool disposed = false;

		/// <summary>
		/// Number of ranges in use, kept between 1 and m_MaxFrameRanges by the add/remove handlers;
		/// only the first m_FrameRanges entries of the range lists are checked, sent or drawn.
		/// </summary>
		private int m_FrameRanges;
		/// <summary>
		/// Set to 3 in InitArrays, matching the three ModuleGISTFrameRange panels and the three
		/// preset entries of each range list.
		/// </summary>
		private int m_MaxFrameRanges;
		/// <summary>
		/// First and last selectable frame, 1-based and inclusive; 1 and 1000 until
		/// FillInternValuesAndUpdate reads the image's Z dimension.
		/// </summary>
		private int m_Minimum;
		private int m_Maximum;
		/// <summary>
		/// Minimum width CorrectRangeValues gives a range: 5 % of the span plus one, truncated; for
		/// 1..1000 that is (int)(999*0.05)+1 = 49+1 = 50.
		/// </summary>
		private int m_minRange;

		/// <summary>
		/// Gain used for evaluation; zero or less counts as missing in ButtonEvaluate_Click, and
		/// GetCameraGainFactorFromImageID yields -1 when the image has none.
		/// </summary>
		private double m_dCameraGain;

		/// <summary>
		/// Boxed ints, parallel to m_aRangeEnd: entry i is the first frame of range i. All three
		/// entries always exist, even for hidden ranges, so removed ranges keep their values for a
		/// later add.
		/// </summary>
		private System.Collections.ArrayList m_aRangeBegin;
		private System.Collections.ArrayList m_aRangeEnd;
		/// <summary>
		/// The three range panels in range order; index i here matches index i of the begin/end
		/// lists.
		/// </summary>
		private System.Collections.ArrayList m_aModuleFrameRange;
		/// <summary>
		/// Screen x positions per active range, rebuilt by DrawTrapezoids and handed by reference
		/// to the trapezoid control.
		/// </summary>
		private System.Collections.Generic.List<int> m_aScreenPosBottomLeft;
		private System.Collections.Generic.List<int> m_aScreenPosBottomRight;
		private System.Collections.Generic.List<int> m_aScreenPosTopLeft;
		private System.Collections.Generic.List<int> m_aScreenPosTopRight;

		/// <summary>
		/// Event list reused by DoSingleActiveFrameEvaluation. While it is non-null, a change of
		/// the viewed frame re-runs single-frame evaluation. Evaluate and a selection or step
		/// change set it back to null.
		/// </summary>
		private DMGISTEventList m_tempSingleFrameEvaluateGEL = null;
		/// <summary>
		/// Parameters of the last single-frame command, compared on the next call to decide whether
		/// a fresh event list is needed.
		/// </summary>
		private int lastSingleEvaluationImageID = 0;
		private ulong lastSingleEvaluationFramePos = 0;
		private double lastSingleEvaluationThreshold = 0.0;
		private double lastSingleEvaluationCameraGain = 0.0;

		/// <summary>
		/// Total frames queued, the denominator of the progress bar in OnUpdateObserver; it grows
		/// with each evaluation and is reset when the server reports nothing left.
		/// </summary>
		private int m_NrOfFramesInQueue;

		/// <summary>
		/// Return the Panel Control. An external module could dock on this control.
		/// </summary>
		public LMSControlPanel Panel
		{
			get { return this.PanelOfflineDetection; }
		}
		private HWServerConnection.ServerStateNode_GIST_Processing gistNodeProcessing =
			ServerStateNode_Root.Instance.Acquire.InScanImageProcessing.GIST;
		private HWServerConnection.ServerStateNode_InScanImageProcessing inScanImageNode =
			ServerStateNode_Root.Instance.Acquire.InScanImageProcessing;

		#region Constructors, Destructor and general functions
		/// <summary> 
		/// Constructor.
		/// </summary>
		public ModuleGISTOfflineDetectionSettings()
		{
			PanelOfflineDetection.LinkHelp("ModuleGISTOfflineDetectionSettings.html");

			// The observer must exist before the registrations below and before OnUpdateObserver
			// can run.
			this.observer = SubjectManager.CreateObserver("ModuleGISTOfflineDetectionSettings");
			this.observer.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);

			this.observer.Register(MultipleViewerSubjectNode.Instance.CurrentImageID);
			this.observer.Register(MultipleViewerSubjectNode.Instance.CurrentImageFrameIndex);
			this.observer.Register(ExpTreeSubjectNode.Instance.SelectedElementID);
			this.observer.Register(ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep);
			this.observer.Register(ServerStateNode_Root.Instance.Acquire.GIST.DetectionThreshold);
			this.observer.Register(ServerStateNode_Root.Instance.Acquire.GIST.PixelSizeInImage);
			this.observer.Register(GISTSubjectNode.Instance.GISTFrameCount);
			this.observer.Register(GISTSubjectNode.Instance.NrOfFramesInQueue);
			
			// Init all internal intern arrays
			this.InitArrays();
			// InitRangeControl and InitRangePanelNames index the lists and panels that InitArrays
			// just filled.
			this.InitRangeControl();
			this.InitRangePanelNames();

			// Update and fill all text boxes
			this.UpdateTextValues();
			// The panels, buttons and range bar are filled before RegisterEvents, so these text
			// writes do not reach the handlers.
			this.UpdateRangePanels();
			this.UpdateRangeButtons();
			this.UpdateRangeControl();
			this.UpdateTextBoxPixelSize();
			this.UpdateTextBoxDetectionThreshold();

			// Register all events
			this.RegisterEvents();

			// Fill all intern variables
			this.FillInternValuesAndUpdate();
			
			// Draw the defined trapez 
			this.DrawTrapezoids();

			this.SetControlNamesFromResLibrary();

			// Resets the progress total after the initial fill.
			this.m_NrOfFramesInQueue = 0;

			// The advanced settings link is hidden, and its click handler does nothing.
			this.LinkLabelAdvancedSettings.Visible = false;

		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The flag makes repeated Dispose calls skip the cleanup; the base class is still
			// called each time.
			if (!this.disposed)
			{
				if (disposing)
				{
					// Disposing the observer first stops further OnUpdateObserver calls on a panel
					// that is going away.
					if (this.observer != null) this.observer.Dispose();

					// Ensures all threads in a queue of fifo3 not finished before data container is disposed
					// load next dummy image to empty all loading threads of fifo3
					GISTCommand.Instance.DoLoadImageAhead(0);
				}
				this.disposed = true;

			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Register all events that should be handled by this module
		/// </summary>
		protected void RegisterEvents()
		{
			// The detection threshold and range boxes react to TextSubmitted, while the pixel
			// size, frame and gain boxes react to TextChanged and so act on each edit.
			this.ButtonAddRange.Click += new EventHandler(ButtonAddRange_Click);
			this.ButtonCancel.Click += new EventHandler(ButtonCancel_Click);
			this.ButtonRemoveRange.Click += new EventHandler(ButtonRemoveRange_Click);
			this.ButtonTruncateRange.Click += new EventHandler(ButtonTruncateRange_Click);
			this.ButtonEvaluate.Click += new EventHandler(ButtonEvaluate_Click);

			this.LinkLabelCameraGain.LinkClicked += new LinkLabelLinkClickedEventHandler(LinkLabelCameraGain_Click);
			this.LinkLabelAdvancedSettings.LinkClicked += new LinkLabelLinkClickedEventHandler(LinkLabelAdvancedSettings_Click);
			
			this.CheckBoxCreateHighResImage.CheckedChanged += new EventHandler(CheckBoxCreateHighResImage_CheckedChanged);
			this.TextBoxDetectionThreshold.TextSubmitted += new EventHandler(TextBoxDetectionThreshold_TextSubmitted);
			this.TextBoxPixelSize.TextChanged += new EventHandler(TextBoxPixelSize_TextChanged);
			this.TextBoxActualFrameValue.TextChanged += new EventHandler(TextBoxActualFrameValue_TextChanged);
			this.TextBoxCameraGainValue.TextChanged += new EventHandler(TextBoxCameraGainValue_TextChanged);

			this.TrackBarFrames.ValueChanged += new EventHandler(TrackBarFrames_ValueChanged);
			this.MultipleImageRangeBar.EventMouseUp += new EventHandler(MultipleImageRangeBar_EventWorldDataMouseUp);
			this.MultipleImageRangeBar.EventKeyUp += new EventHandler(MultipleImageRangeBar_EventKeyUp);
			this.MultipleImageRangeBar.EventDataChanged += new EventHandler(MultipleImageRangeBar_EventWorldDataChanged);

			// All three panels share one start handler and one end handler; the Tag values 1..3
			// set in InitRangeControl tell them which range was edited.
			for (int i = 0; i < m_MaxFrameRanges; i++)
			{
				((ModuleGISTFrameRange)this.m_aModuleFrameRange[i]).TextBoxRangeStart.TextSubmitted += new EventHandler(TextBoxRangeStart_TextSubmitted);
				((ModuleGISTFrameRange)this.m_aModuleFrameRange[i]).TextBoxRangeEnd.TextSubmitted += new EventHandler(TextBoxRangeEnd_TextSubmitted);
			}
		}

		/// <summary>
		/// Initialize all internal arrays of our module
		/// </summary>
		protected void InitArrays()
		{
			// Init the range limits and standard values
			this.m_Minimum = 1;
			this.m_Maximum = 1000;
			this.m_MaxFrameRanges = 3;
			this.m_FrameRanges = 1;
			// Derived from the default limits; FillInternValuesAndUpdate recomputes it for each
			// image.
			m_minRange = ((int)((m_Maximum - m_Minimum) * 0.05) + 1);

			// Init the array of frame ranges
			this.m_aRangeBegin = new System.Collections.ArrayList();
			// The default ranges are 1..1000, 250..400 and 450..600. Only the first is active at
			// first, and it overlaps the others, so adding a range triggers CorrectRangeValues.
			this.m_aRangeBegin.Add(m_Minimum);
			this.m_aRangeBegin.Add(250);
			this.m_aRangeBegin.Add(450);
			this.m_aRangeEnd = new System.Collections.ArrayList();
			this.m_aRangeEnd.Add(m_Maximum);
			this.m_aRangeEnd.Add(400);
			this.m_aRangeEnd.Add(600);
			this.m_aModuleFrameRange = new System.Collections.ArrayList();
			this.m_aModuleFrameRange.Add(this.moduleGISTFrameRange1);
			this.m_aModuleFrameRange.Add(this.moduleGISTFrameRange2);
			this.m_aModuleFrameRange.Add(this.moduleGISTFrameRange3);

			// Init the list of trapezoid points
			this.m_aScreenPosBottomLeft = new System.Collections.Generic.List<int>();
			this.m_aScreenPosBottomRight = new System.Collections.Generic.List<int>();
			this.m_aScreenPosTopLeft = new System.Collections.Generic.List<int>();
			this.m_aScreenPosTopRight = new System.Collections.Generic.List<int>();
		}

		/// <summary>
		/// Init the frame range control
		/// </summary>
		protected void InitRangeControl()
		{
			// The Tags are 1-based; the range box handlers subtract 1 to get the list index.
			for (int i = 0; i < m_MaxFrameRanges; i++)
			{
				((ModuleGISTFrameRange)this.m_aModuleFrameRange[i]).TextBoxRangeStart.Text = this.m_aRangeBegin[i].ToString();
				((ModuleGISTFrameRange)this.m_aModuleFrameRange[i]).TextBoxRangeEnd.Text = this.m_aRangeEnd[i].ToString();
				((ModuleGISTFrameRange)this.m_aModuleFrameRange[i]).Tag = i + 1;
				((ModuleGISTFrameRange)this.m_aModuleFrameRange[i]).TextBoxRangeStart.Tag = i + 1;
				((ModuleGISTFrameRange)this.m_aModuleFrameRange[i]).TextBoxRangeEnd.Tag = i + 1;
			}
		}

		/// <summary>
		/// Init all panel names of the frame passes
		/// </summary>
		protected void InitRangePanelNames()
		{
			// Captions are read from the resource library and numbered from 1.
			for (int i = 0; i < this.m_MaxFrameRanges; i++)
			{
				((ModuleGISTFrameRange)this.m_aModuleFrameRange[i]).Panel.Text = ResLibrary.ResObj.Instance.GetString("ID_GIST_Range") + " " + (i + 1).ToString();
				((ModuleGISTFrameRange)this.m_aModuleFrameRange[i]).LabelRangeStart.Text = ResLibrary.ResObj.Instance.GetString("ID_GIST_Frame");
				((ModuleGISTFrameRange)this.m_aModuleFrameRange[i]).LabelRangeEnd.Text = ResLibrary.ResObj.Instance.GetString("ID_GIST_EndFrame");
			}
		}
		#endregion Constructors, Destructor and general functions

		#region Control-Events

		/// <summary>
		/// Event-Handler: 
		/// add a new range to frame selection and checks if ranges are valid
		/// </summary>
		private void ButtonAddRange_Click(object sender, System.EventArgs e)
		{
			// A range is added only below the maximum of three. The newly active range keeps its
			// stored values, which are checked with the others.
			if (this.m_FrameRanges < this.m_MaxFrameRanges)
			{
				this.m_FrameRanges++;

				// Example with the defaults: ranges 1..1000 and 250..400 fail the ordering rule,
				// and the correction turns them into 1..950 and 951..1000.
				if (!this.CheckRangeValues())
				{
					this.CorrectRangeValues();		// Help user to correct fault entries	
				}

				// The range bar is rebuilt first, then the panels show the corrected numbers, then
				// the trapezoids are drawn against the new bar positions.
				this.UpdateRangeControl();
				this.UpdateRangePanels();

				this.DrawTrapezoids();
			}

			// The buttons are refreshed even when nothing was added, so Add becomes disabled at
			// three ranges.
			this.UpdateRangeButtons();
		}

		/// <summary>
		/// Event-Handler: 
		/// cancel all current job queues
		/// </summary>
		private void ButtonCancel_Click(object sender, EventArgs e)
		{
			GISTCommand.Instance.DoStopGISTCalculation();
		}

		private void ButtonRemoveRange_Click(object sender, System.EventArgs e)
		{
			// At least one range always stays. The dropped range's values remain in the lists for
			// a later add.
			if (this.m_FrameRanges > 1)
			{
				this.m_FrameRanges--;

				// Only the remaining ranges are checked, since CheckRangeValues stops at
				// m_FrameRanges.
				if (!this.CheckRangeValues())
				{
					this.CorrectRangeValues();
				}

				this.UpdateRangeControl();
				this.UpdateRangePanels();

				this.DrawTrapezoids();
			}

			this.UpdateRangeButtons();

		}

		/// <summary>
		/// Event-Handler: 
		/// truncate range of the selected image and create output image
		/// </summary>
		private void ButtonTruncateRange_Click(object sender, System.EventArgs e)
		{
			// Any exception, including the one AddOutputImage throws for a missing parent, is only
			// traced; the user sees no message.
			try
			{
				CropTool truncateTool = new CropTool(GUISubjectNode.Instance.Progress);

				ExpTreeSubjectNode tsn = ExpTreeSubjectNode.Instance;
				// The source is the highlighted tree element, while AddOutputImage names and
				// places the result by the selected element.
				int inputImageID = tsn.HighlightedElementID.Get();

				truncateTool.InputImage = GUISubject.DataManager.GetElement(inputImageID) as DMImage;

				DMImageDescription desc = truncateTool.InputImage.GetImageDescription();

				// Only images with exactly three dimensions, the third being Z, can be cropped.
				if ((desc.NumberOfDimensions != 3) || (desc.GetDimDescription(2).DimID != EDimIdentifier.EDimZ))
				{
					RALVONOMessageBox.Show("Invalid input.");
					return;
				}

				DMImage tmpOutputImage = null;
				DMImage outputImage = null;

				// Per-dimension crop bounds, reused for every range; x and y always keep their
				// full extent from 1 to the element count.
				ulong[] aStartDims = new ulong[3] { 1, 1, 1 };
				ulong[] aStopDims = new ulong[3] { 0, 0, 0 };
				ulong[] aEveryDims = new ulong[3] { 1, 1, 1 };
				bool[] bUseEveryDims = new bool[3] { true, true, true };

				truncateTool.ParamSet.StartDim = aStartDims;
				truncateTool.ParamSet.StopDim = aStopDims;
				truncateTool.ParamSet.EveryDim = aEveryDims;
				truncateTool.ParamSet.UseEveryDim = bUseEveryDims;
				// Only channel 0 is enabled; the other channel flags keep the default false.
				truncateTool.ParamSet.UseChannel = new bool[desc.NumberOfChannels];
				truncateTool.ParamSet.UseChannel[0] = true;

				for (int r = 0; r < m_FrameRanges; r++)
				{
					truncateTool.ParamSet.StopDim[0] = desc.GetDimDescription(0).NumberOfElements;
					truncateTool.ParamSet.StopDim[1] = desc.GetDimDescription(1).NumberOfElements;
					// The Z bounds take the range's stored 1-based first and last frame unchanged.
					truncateTool.ParamSet.StartDim[2] = (ulong)((int)(m_aRangeBegin[r]));
					truncateTool.ParamSet.StopDim[2] = (ulong)((int)(m_aRangeEnd[r]));
					
					// Do truncate and get output image
					truncateTool.GenerateOutputData();
					outputImage = truncateTool.OutputImage as DMImage;

					// Cropped data has first frame index set to 1 (instead of 0)!
					DMImageDescription resDesc = outputImage.GetImageDescription();
					// The Z axis of each cropped piece is rebased to origin 0 with length count-1;
					// for example, 50 frames give origin 0 and length 49.
					if (outputImage.GetImageDescription().NumberOfDimensions > 2)
					{
						resDesc.GetDimDescription(2).Origin = 0;	
						resDesc.GetDimDescription(2).Length = outputImage.GetImageDescription().GetDimDescription(2).NumberOfElements - 1;	
						
						// Set changed desc
						outputImage.SetImageDescription(resDesc);
					}
					
					// The first piece becomes the accumulator. Each later piece is merged onto it
					// along Z, the merged axis is rebased the same way, and the piece is disposed.
					if (tmpOutputImage != null)
					{
						// Merge temporal output data > merge orginal dimensions and set first frame index to 1
						MergeFilter mergeTool = new MergeFilter(tmpOutputImage, outputImage);
						MergeFilter.ParameterSet mergeParams = new MergeFilter.ParameterSet();
						mergeParams.MergeDimension = EDimIdentifier.EDimZ;
						mergeTool.Parameters = mergeParams;

						DMImageDescription imgDesc = tmpOutputImage.GetImageDescription();
						mergeTool.UpdateOutputData();
						tmpOutputImage = mergeTool.OutputImage as DMImage;

						// Cropped data has first frame index set to 1 (instead of 0)!
						imgDesc = tmpOutputImage.GetImageDescription();
						imgDesc.GetDimDescription(2).Origin = 0;	
						imgDesc.GetDimDescription(2).Length = tmpOutputImage.GetImageDescription().GetDimDescription(2).NumberOfElements - 1;	

						// Set changed desc
						tmpOutputImage.SetImageDescription(imgDesc);

						outputImage.Dispose();
					}
					else
					{
						tmpOutputImage = outputImage;
					}
				}
			
			// With one range, this is the single cropped piece; otherwise it is the merge of all
			// pieces in range order.
			AddOutputImage(tmpOutputImage);
			}
			catch (Exception err)
			{
				DebugSystem.Trace(err.ToString());
			}

		}

		/// <summary>
		/// Event-Handler: 
		/// evaluate frames and generate event list
		/// </summary>
		private void ButtonEvaluate_Click(object sender, EventArgs e)
		{
			// Clearing the temporary list stops frame changes from re-running single-frame
			// evaluation during this batch.
			this.m_tempSingleFrameEvaluateGEL = null;
			
			int currentImageID = MultipleViewerSubjectNode.Instance.CurrentImageID.Get();
			double threshold = ServerStateNode_Root.Instance.Acquire.GIST.DetectionThreshold.Value;

			// A gain of zero or below leads to a prompt. No switches the gain field to edit mode
			// and aborts; Yes continues with a gain of 50.
			if (0.0 >= this.m_dCameraGain)
			{
				if (DialogResult.Yes != RALVONOMessageBox.Show(
					"No valid camera gain factor is set. \nThis could be caused by the following factors:" +
					"\n    1. The image contains no camera gain factor value." +
					"\n    2. The camera gain calibration was never run successful." +
					"\n\nShould the evaluation run after all using \"50\" as default value?",
					"Offline Particle Detection",
					MessageBoxButtons.YesNo, 
					MessageBoxIcon.Question))
				{
					// Edit field to gain
					this.WriteCameraGain(true);
					return;
				}
				else
				{
					this.m_dCameraGain = 50.0;
					this.TextBoxCameraGainValue.Text = this.m_dCameraGain.ToString();
					LabelCameraGainValue.Text = Math.Round(m_dCameraGain, 1).ToString();
				}
			}

			// Leaves single-frame mode, which DoSingleActiveFrameEvaluation enables with view
			// value 1 and EvaluateSingleFrame true.
			GISTSubjectNode.Instance.ActivateGISTViews.Value = 7; // Classic off/on GIST
			GISTSubjectNode.Instance.EvaluateSingleFrame.Value = false;

			// Check pixel size
			double pixelSize = 0.0;

			// The pixel size is sent only when a high-resolution image is requested; otherwise 0
			// is passed.
			if (this.CheckBoxCreateHighResImage.Checked)
			{
				pixelSize =  ServerStateNode_Root.Instance.Acquire.GIST.PixelSizeInImage.Value;
			}

			// Create new event list
			DMGISTEventList gisteventlist = DMGISTEventList.CreateNewGISTEventList(currentImageID);

			// Document the number of frames to process for the progress bar
			for (int i = 0; i < m_FrameRanges; i++)
			{
				// Converts the 1-based frames to 0-based positions, clamped at 0; range 1..950 is
				// sent as 0..949.
				ulong rangeBegin = (ulong)Math.Max(0, (int)(m_aRangeBegin[i]) - 1);
				ulong rangeEnd = (ulong)Math.Max(0, (int)(m_aRangeEnd[i]) - 1);
				// Adds end minus begin, which is 949 for 1..950, onto any count still pending from
				// earlier commands.
				this.m_NrOfFramesInQueue += (int)(m_aRangeEnd[i]) - (int)(m_aRangeBegin[i]);
				GISTCommand.Instance.DoGISTCommand((uint)currentImageID, (uint)gisteventlist.GetElementID(), rangeBegin, rangeEnd, threshold, this.m_dCameraGain,pixelSize,2.0,false);
			}

			// Marks the end of the command batch after all ranges are queued.
			GISTCommand.Instance.DoGISTCommandsFinished();
		}

		/// <summary>
		/// Event-Handler: 
		/// event handler for new range selections
		/// </summary>
		private void MultipleImageRangeBar_EventWorldDataChanged(object sender, EventArgs e)
		{
			// The event index selects which range the bar moved; X1 and X2 are truncated to frame
			// numbers. No check runs here; only the panels and trapezoids follow the bar.
			LMSMultipleRangeBar.RangeDataArgs rangeDataArgs = (LMSMultipleRangeBar.RangeDataArgs)e;
			this.m_aRangeBegin[rangeDataArgs.index] = (int)rangeDataArgs.X1;
			this.m_aRangeEnd[rangeDataArgs.index] = (int)rangeDataArgs.X2;
			this.UpdateRangePanels();
			this.DrawTrapezoids();
		}

		/// <summary>
		/// Event-Handler: 
		/// event handler for new range selections
		/// </summary>
		private void MultipleImageRangeBar_EventWorldDataMouseUp(object sender, EventArgs e)
		{
			// Same update as the data-changed handler, for the end of a mouse drag.
			LMSMultipleRangeBar.RangeDataArgs rangeDataArgs = (LMSMultipleRangeBar.RangeDataArgs)e;
			this.m_aRangeBegin[rangeDataArgs.index] = (int)rangeDataArgs.X1;
			this.m_aRangeEnd[rangeDataArgs.index] = (int)rangeDataArgs.X2;
			this.UpdateRangePanels();
			this.DrawTrapezoids();
		}

		/// <summary>
		/// Event-Handler: 
		/// event handler for new range selections
		/// </summary>
		private void MultipleImageRangeBar_EventKeyUp(object sender, EventArgs e)
		{
			// Same update as the data-changed handler, for keyboard moves on the bar.
			LMSMultipleRangeBar.RangeDataArgs rangeDataArgs = (LMSMultipleRangeBar.RangeDataArgs)e;
			this.m_aRangeBegin[rangeDataArgs.index] = (int)rangeDataArgs.X1;
			this.m_aRangeEnd[rangeDataArgs.index] = (int)rangeDataArgs.X2;
			this.UpdateRangePanels();
			this.DrawTrapezoids();
		}

		/// <summary>
		/// Event-Handler: 
		/// event handler to select a frame of the current selected image
		/// </summary>
		private void TrackBarFrames_ValueChanged(object sender, EventArgs e)
		{
			try
			{				
				// The track bar's Minimum and Maximum keep the index inside the current frame
				// limits; the text box mirrors it before the viewer is moved.
				int imageIndex = this.TrackBarFrames.Value;
				this.TextBoxActualFrameValue.Text = imageIndex.ToString();

				this.SetFrameToValue(imageIndex);
			}
			catch (Exception err)
			{
				DebugSystem.Trace(err.ToString());
				Console.WriteLine("Exception :" + err.Message);
				RALVONOMessageBox.Show("Sorry, this is not a valid number.");
			}
		}

		/// <summary>
		/// Event-Handler: 
		/// event handler to select the threshold for the frame evaluation
		/// </summary>
		private void TextBoxDetectionThreshold_TextSubmitted(object sender, EventArgs e)
		{
			try
			{
				// The server value is written, and the current frame re-evaluated, only when the
				// entered number differs. Invalid text makes Convert throw and shows the message.
				if (ServerStateNode_Root.Instance.Acquire.GIST.DetectionThreshold.Value != Convert.ToDouble(this.TextBoxDetectionThreshold.Text))
				{
					ServerStateNode_Root.Instance.Acquire.GIST.DetectionThreshold.Value = Convert.ToDouble(this.TextBoxDetectionThreshold.Text);
					this.DoSingleActiveFrameEvaluation();
				}
			}
			catch (Exception err)
			{
				DebugSystem.Trace(err.ToString());
				Console.WriteLine("Exception :" + err.Message);
				RALVONOMessageBox.Show("Sorry, this is not a valid number.");
			}
		}

		/// <summary>
		/// Event-Handler: 
		/// event handler to display choosen image frame
		/// </summary>
		private void TextBoxActualFrameValue_TextChanged(object sender, EventArgs e)
		{
			try
			{
				// Numbers outside m_Minimum..m_Maximum are ignored silently. Empty or non-numeric
				// text throws and shows the message.
				int imageIndex = Convert.ToInt32(this.TextBoxActualFrameValue.Text);
				
				if ((m_Minimum <= imageIndex) && (m_Maximum >= imageIndex))
				{
					this.TrackBarFrames.Value = imageIndex;

					this.SetFrameToValue(imageIndex);
				}
			}
			catch (Exception err)
			{
				DebugSystem.Trace(err.ToString());
				Console.WriteLine("Exception :" + err.Message);
				RALVONOMessageBox.Show("Sorry, this is not a valid number.");
			}
		}

		/// <summary>
		/// Event-Handler: 
		/// event handler to check range start values
		/// </summary>
		private void TextBoxRangeStart_TextSubmitted(object sender, EventArgs e)
		{
			try
			{
				RALVONOTextBox box = sender as RALVONOTextBox;
				if (box != null)
				{
					int newValue = Convert.ToInt32(box.Text);
					// Tag 1..3 maps to list index 0..2.
					int frameRangeID = (int)box.Tag - 1;

					// Submitting an unchanged value does nothing.
					if ((int)this.m_aRangeBegin[frameRangeID] != newValue)
					{
						this.m_aRangeBegin[frameRangeID] = newValue;

						// The panels are rewritten only after a correction; otherwise the box
						// already shows the user's number. The range bar is rebuilt either way.
						if (!this.CheckRangeValues())
						{
							this.CorrectRangeValues();		// Help user to correct fault entries
							this.UpdateRangePanels();
						}

						this.UpdateRangeControl();

						this.DrawTrapezoids();
					}
				}
			}
			catch (Exception err)
			{
				DebugSystem.Trace(err.ToString());
				Console.WriteLine("Exception :" + err.Message);
				RALVONOMessageBox.Show("Sorry, this is not a valid number.");
			}
		}

		/// <summary>
		/// Event-Handler: 
		/// event handler to check range end values
		/// </summary>
		private void TextBoxRangeEnd_TextSubmitted(object sender, EventArgs e)
		{
			try
			{
				RALVONOTextBox box = sender as RALVONOTextBox;
				if (box != null)
				{
					int newValue = Convert.ToInt32(box.Text);
					// Same flow as the start handler, applied to the end of the range.
					int frameRangeID = (int)box.Tag - 1;

					if ((int)this.m_aRangeEnd[frameRangeID] != newValue)
					{
						this.m_aRangeEnd[frameRangeID] = newValue;

						// A correction can move other ranges too, so all panels are refreshed.
						if (!this.CheckRangeValues())
						{
							this.CorrectRangeValues();		// Help user to correct fault entries
							this.UpdateRangePanels();
						}

						this.UpdateRangeControl();

						this.DrawTrapezoids();
					}
				}
			}
			catch (Exception err)
			{
				DebugSystem.Trace(err.ToString());
				Console.WriteLine("Exception :" + err.Message);
				RALVONOMessageBox.Show("Sorry, this is not a valid number.");
			}
		}

		/// <summary>
		/// Event-Handler: 
		/// event handler to check valid pixel size
		/// </summary>
		private void TextBoxPixelSize_TextChanged(object sender, EventArgs e)
		{
			try
			{
				// The value is stored on the server node on every text change.
				double newValue = Convert.ToDouble(this.TextBoxPixelSize.Text);

				// Negative input is rejected by writing the stored value back into the box.
				if (0.0 <= newValue)
				{
					ServerStateNode_Root.Instance.Acquire.GIST.PixelSizeInImage.Value = newValue;
					// Runs the observer now. OnUpdateObserver rewrites the box only when its
					// parsed text differs from the stored value, so partial input such as "12."
					// stays in place while typing.
					this.observer.Update();
				}
				else
				{
					newValue = ((int)ServerStateNode_Root.Instance.Acquire.GIST.PixelSizeInImage.Value);
					this.TextBoxPixelSize.Text = Math.Round(newValue, 1).ToString();
				}
			}
			catch (Exception err)
			{
				DebugSystem.Trace(err.ToString());
				Console.WriteLine("Exception :" + err.Message);
				RALVONOMessageBox.Show("Sorry, this is not a valid number.");
			}
		}

		/// <summary>
		/// Event-Handler: 
		/// event handler to check valid camera gain
		/// </summary>
		private void TextBoxCameraGainValue_TextChanged(object sender, EventArgs e)
		{
			try
			{
				// Zero is accepted here, but ButtonEvaluate_Click treats it as missing.
				double newValue = Convert.ToDouble(this.TextBoxCameraGainValue.Text);

				if (0.0 <= newValue)
				{
					m_dCameraGain = newValue;
					LabelCameraGainValue.Text = Math.Round(m_dCameraGain, 1).ToString();
					// Any accepted gain, including a rewrite from FillInternValuesAndUpdate,
					// re-runs single-frame evaluation.
					this.DoSingleActiveFrameEvaluation();
				}
				else
				{
					// Negative input reverts both the box and the label to the previous gain, for
					// example the -1 read from an image without a gain attachment.
					this.TextBoxCameraGainValue.Text = this.m_dCameraGain.ToString();
					LabelCameraGainValue.Text = Math.Round(m_dCameraGain, 1).ToString();
				}
			}
			catch (Exception err)
			{
				DebugSystem.Trace(err.ToString());
				Console.WriteLine("Exception :" + err.Message);
				RALVONOMessageBox.Show("Sorry, this is not a valid number.");
			}
		}

		/// <summary>
		/// Event-Handler: 
		/// event handler to update visability of pixel size text field
		/// </summary>
		private void CheckBoxCreateHighResImage_CheckedChanged(object sender, EventArgs e)
		{
			// Refreshes the box value and enables it only while the checkbox is ticked.
			this.UpdateTextBoxPixelSize();
		}

		private void LinkLabelCameraGain_Click(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The link toggles: a visible read-only label means the user is entering edit mode,
			// otherwise the user is leaving it.
			bool writable = this.LabelCameraGainValue.Visible;
			this.WriteCameraGain(writable);
		}
		private void LinkLabelAdvancedSettings_Click(object sender, LinkLabelLinkClickedEventArgs e)
		{

		}

		/// <summary>
		/// Event-Handler: 
		/// event handler update current status
		/// </summary>
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			// Selected Element has changed (might be inside GIST script)
			if (this.observer.HasEntryChanged(ExpTreeSubjectNode.Instance.SelectedElementID)
				|| this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep))
			{
				// Any selection or step change drops the temporary single-frame list.
				if (this.m_tempSingleFrameEvaluateGEL != null)
				{
					// GEL was deleted by DataManger.Clear()
					this.m_tempSingleFrameEvaluateGEL = null;
				}
				// Only in GIST step 4 are the image's limits and gain loaded; other steps queue
				// the dummy load with ID 0.
				if (ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep.Value == 4)
				{
					this.FillInternValuesAndUpdate();
					// A negative image ID is clamped to 0 before the cast to uint.
					int currentImageID = MultipleViewerSubjectNode.Instance.CurrentImageID.Value;

					// Warm up image and its details
					GISTCommand.Instance.DoLoadImageAhead((uint)Math.Max(0, currentImageID));
				}
				else
				{
					// load next dummy image to empty all loading threads of fifo3
					GISTCommand.Instance.DoLoadImageAhead(0);
				}
			}

			// Threshold has  changed
			if (this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.GIST.DetectionThreshold))
			{
				this.UpdateTextBoxDetectionThreshold();
			}

			// Pixel size in image has changed
			if (this.observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.GIST.PixelSizeInImage))
			{
				// The box is rewritten only if its text does not parse, or parses to a different
				// value, so typing in it is not overwritten.
				double shownValue;
				if (!double.TryParse(this.TextBoxPixelSize.Text, out shownValue) || shownValue != ServerStateNode_Root.Instance.Acquire.GIST.PixelSizeInImage.Value)
				{
					this.UpdateTextBoxPixelSize();
				}
			}

			// Frame position for progress has changed
			if (this.observer.HasEntryChanged(GISTSubjectNode.Instance.NrOfFramesInQueue)
				&& (ServerStateNode_Root.Instance.Acquire.GIST.CurrentGISTStep.Value == 4))
			{
				// Update progress bar only during analysation stage
				int currentFramePosition = GISTSubjectNode.Instance.NrOfFramesInQueue.Value;
				
				// A reported count of zero or less means the queue is empty, so the local total
				// restarts for the next batch.
				if (0 >= currentFramePosition)
				{
					this.m_NrOfFramesInQueue = 0;
				}
				
				// Progress is 1 minus remaining/total; with 949 queued and 300 remaining it is
				// about 0.68. The Cancel button shows only below 1, and with a total of 0 progress
				// stays at 1.
				double percentProgress = 1.0;
				if (this.m_NrOfFramesInQueue > 0)
				{
					percentProgress -= (double)(currentFramePosition) / (double)(this.m_NrOfFramesInQueue);
				}
				
				GUISubjectNode.Instance.Progress.Set(percentProgress);
				this.ButtonCancel.Visible = (percentProgress < 1.0);
			}

			// Current frame index has changed
			if (this.observer.HasEntryChanged(MultipleViewerSubjectNode.Instance.CurrentImageFrameIndex))
			{
				try
				{
					// The viewer's frame index is 0-based; the text box shows it 1-based.
					int currentImageIndex = 1 + MultipleViewerSubjectNode.Instance.CurrentImageFrameIndex.Value;

					// Text that does not parse throws; the exception is caught below and only
					// traced.
					if (Convert.ToInt32(this.TextBoxActualFrameValue.Text) != currentImageIndex)
					{
						this.TextBoxActualFrameValue.Text = currentImageIndex.ToString();
					}

					// Single-frame evaluation re-runs only while a temporary list exists, that is
					// after an earlier single evaluation that no batch or selection change has
					// cleared.
					if (this.m_tempSingleFrameEvaluateGEL != null)
					{
						// try single frame evaluation, if visible
						this.DoSingleActiveFrameEvaluation();
					}
				}
				catch (Exception err)
				{
					DebugSystem.Trace(err.ToString());
					Console.WriteLine("Exception :" + err.Message);
				}
			}
		}
		#endregion Control-Events

		#region Functions

		/// <summary>
		/// Update new range control values
		/// </summary>
		protected void UpdateRangeControl()
		{
			// Clears the range bars and rebuilds one bar per active range from the stored values.
			this.MultipleImageRangeBar.Maximum = this.m_Maximum;
			this.MultipleImageRangeBar.Minimum = this.m_Minimum;
			this.MultipleImageRangeBar.RemoveAllRangeBars();

			for (int i = 0; i < this.m_FrameRanges; i++)
			{
				this.MultipleImageRangeBar.AddControl((int)this.m_aRangeBegin[i], (int)this.m_aRangeEnd[i]);
			}

			// UpdateRangeBarMinMax runs in a second pass, after every bar has been added.
			for (int i = 0; i < this.m_FrameRanges; i++)
			{
				this.MultipleImageRangeBar.UpdateRangeBarMinMax(i);
			}
		}

		/// <summary>
		/// Update the range control input fields
		/// </summary>
		protected void UpdateRangePanels()
		{
			// All three panels are written, hidden ones included; a panel is visible only while
			// its index is below m_FrameRanges.
			for (int i = 0; i < m_MaxFrameRanges; i++)
			{
				((ModuleGISTFrameRange)this.m_aModuleFrameRange[i]).Visible = (this.m_FrameRanges >= (i + 1));

				((ModuleGISTFrameRange)this.m_aModuleFrameRange[i]).TextBoxRangeStart.Text = ((int)this.m_aRangeBegin[i]).ToString();
				((ModuleGISTFrameRange)this.m_aModuleFrameRange[i]).TextBoxRangeEnd.Text = ((int)this.m_aRangeEnd[i]).ToString();
			}
		}

		/// <summary>
		/// Update the state of the range control buttons and visability of th range control panels
		/// </summary>
		protected void UpdateRangeButtons()
		{
			this.ButtonAddRange.Enabled = (this.m_FrameRanges < this.m_MaxFrameRanges);
			this.ButtonRemoveRange.Enabled = (this.m_FrameRanges > 1);
		}

		/// <summary>
		/// Update all fixed text values of the module
		/// </summary>
		protected void UpdateTextValues()
		{
			this.LabelFrameMinValue.Text = this.m_Minimum.ToString();
			this.LabelFrameMaxValue.Text = this.m_Maximum.ToString();
			this.TextBoxActualFrameValue.Text = this.m_Minimum.ToString();

			// Minimum and Maximum are set before Value, and the current frame resets to the first
			// frame.
			this.TrackBarFrames.Minimum = this.m_Minimum;
			this.TrackBarFrames.Maximum = this.m_Maximum;
			this.TrackBarFrames.Value = this.m_Minimum;
		}

		/// <summary>
		/// Update new pixel size
		/// </summary>
		protected void UpdateTextBoxPixelSize()
		{
			double pixelSize = ServerStateNode_Root.Instance.Acquire.GIST.PixelSizeInImage.Value;
			// The value is shown rounded to one decimal; the box is editable only when a
			// high-resolution image is requested.
			this.TextBoxPixelSize.Text = Math.Round(pixelSize, 1).ToString();
			this.TextBoxPixelSize.Enabled = this.CheckBoxCreateHighResImage.Checked;
		}

		/// <summary>
		/// Update new threshold
		/// </summary>
		protected void UpdateTextBoxDetectionThreshold()
		{
			double threshold = ServerStateNode_Root.Instance.Acquire.GIST.DetectionThreshold.Value;
			// The threshold is shown rounded to one decimal.
			this.TextBoxDetectionThreshold.Text = Math.Round(threshold, 1).ToString();
		}

		/// <summary>
		/// Check the plausibility of the user range inputs
		/// </summary>
		protected bool CheckRangeValues()
		{
			bool bRangesValid = true;

			// Every active range must satisfy min <= begin < end <= max, and each begin must be
			// strictly above the previous end. For example, 1..950 followed by 950..1000 fails.
			for (int i = 0; i < this.m_FrameRanges; i++)
			{
				bRangesValid &= (m_Minimum <= (int)this.m_aRangeBegin[i]);
				bRangesValid &= ((int)this.m_aRangeBegin[i] < (int)this.m_aRangeEnd[i]);
				bRangesValid &= ((int)this.m_aRangeEnd[i] <= this.m_Maximum);

				if (i > 0)
				{
					bRangesValid &= ((int)this.m_aRangeEnd[(i - 1)] < (int)this.m_aRangeBegin[i]);
				}
			}

			return (bRangesValid);
		}

		/// <summary>
		/// Try to correct some plausibility failures
		/// </summary>
		protected void CorrectRangeValues()
		{
			// The forward pass moves each begin after the previous end and up to the minimum,
			// widens empty ranges by m_minRange, and caps each end so every later range keeps
			// m_minRange frames.
			for (int i = 0; i < this.m_FrameRanges; i++)
			{
				if (i > 0)
				{
					// A begin is moved only when the previous end is greater than it; an equal
					// value is left unchanged.
					if ((int)this.m_aRangeEnd[(i - 1)] > (int)this.m_aRangeBegin[i])
					{
						this.m_aRangeBegin[i] = (int)this.m_aRangeEnd[(i - 1)] + 1;
					}
				}

				if (m_Minimum > (int)this.m_aRangeBegin[i])
				{
					this.m_aRangeBegin[i] = m_Minimum;
				}

				if ((int)this.m_aRangeBegin[i] >= (int)this.m_aRangeEnd[i])
				{
					this.m_aRangeEnd[i] = (int)this.m_aRangeBegin[i] + m_minRange;
				}

				// Example with three ranges, m_minRange 50 and maximum 1000: the ends are capped
				// at 900, 950 and 1000.
				if ((int)this.m_aRangeEnd[i] > (m_Maximum - m_minRange * (m_FrameRanges - i - 1)))
				{
					this.m_aRangeEnd[i] = m_Maximum - m_minRange * (m_FrameRanges - i - 1);
				}
			}

			// The backward pass pulls begins below their end where capping emptied a range, then
			// moves them again after the previous end.
			for (int i = (this.m_FrameRanges - 1); i >= 0; i--)
			{
				if ((int)this.m_aRangeBegin[i] >= (int)this.m_aRangeEnd[i])
				{
					this.m_aRangeBegin[i] = (int)this.m_aRangeEnd[i] - m_minRange;
				}

				if (i > 0)
				{
					if ((int)this.m_aRangeEnd[(i - 1)] > (int)this.m_aRangeBegin[i])
					{
						this.m_aRangeBegin[i] = (int)this.m_aRangeEnd[(i - 1)] + 1;
					}
				}
			}
		}

		/// <summary>
		/// Fill internal variables from current selected image
		/// </summary>
		protected void FillInternValuesAndUpdate()
		{
			// The panel stays disabled, with transparent trapezoids, unless a Z-stack image
			// without an M dimension is selected.
			this.PanelOfflineDetection.Enabled = false;

			int imageID = 0;
			this.ColorTrapezoids(false);
			
			// Get selected element - Id from experiment-tree and check if image -> get image properties
			DMObject element = null;
			try
			{
				// A DMException is traced and leaves the element null, which keeps the panel
				// disabled.
				imageID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
				element = GUISubject.DataManager.Instance.Factory.GetElement(imageID);
			}
			catch (DMException ex)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(ex);
				tracer.Trace();
			}

			if ((element != null) && (element is DMImage))
			{
				DMImageDescription desc = ((DMImage)element).GetImageDescription();
				
				if (desc.HasDimension(EDimIdentifier.EDimZ) && !desc.HasDimension(EDimIdentifier.EDimM))
				{
					// Get Z-Dimension
					DMDimensionDescription dimension = null;
					dimension = ((DMImage)element).GetImageDescription().GetDimDescription(EDimIdentifier.EDimZ);

					if (dimension != null)
					{
						// Fill internal range variables
						this.m_Minimum = (int)dimension.Origin + 1; // Offset 1
						this.m_Maximum = (int)dimension.NumberOfElements;
						this.m_FrameRanges = 1;
						this.m_minRange = ((int)((m_Maximum - m_Minimum) * 0.05) + 1);
						// Any previous ranges are replaced by one range covering all frames.
						this.m_aRangeBegin[0] = this.m_Minimum;
						this.m_aRangeEnd[0] = this.m_Maximum;

						// Update the whole control
						this.UpdateTextValues();
						this.UpdateRangePanels();
						this.UpdateRangeButtons();
						this.UpdateRangeControl();
						this.ColorTrapezoids(true);
						this.DrawTrapezoids();

						//Set new camera gain value
						m_dCameraGain = this.GetCameraGainFactorFromImageID(imageID);
						this.TextBoxCameraGainValue.Text = this.m_dCameraGain.ToString();
						LabelCameraGainValue.Text = Math.Round(m_dCameraGain, 1).ToString();

						this.PanelOfflineDetection.Enabled = true;
					}
				}
			}
		}

		/// <summary>
		/// Set current frame to value
		/// </summary>
		protected void SetFrameToValue(int imIndex)
		{
			int imageID = MultipleViewerSubjectNode.Instance.CurrentImageID.Get();

			// Do only exist active GIST Settings active when data manager is not in clear state (image id is > 0)
			if (imageID >= 0)
			{
				// DimPos is indexed from dimension 2, so entry 0 is the third image dimension.
				int[] DimPos = MultipleViewerSubjectNode.Instance.CurrentDimPositions.Get();

				// select element - Id from experiment-tree
				DMObject element = null;
				try
				{
					element = GUISubject.DataManager.Instance.Factory.GetElement(imageID);
				}
				catch (DMException ex)
				{
					DebugTracer tracer = new DebugTracer();
					tracer.Write(ex);
					tracer.Trace();
				}

				if ((element != null) && (element is DMImage))
				{
					DMImageDescription desc = ((DMImage)element).GetImageDescription();
					if (desc.HasDimension(EDimIdentifier.EDimZ))
					{
						int numberOfDimensions = desc.NumberOfDimensions;

						for (int dimOffset = 2; dimOffset < numberOfDimensions; dimOffset++)
						{
							if (desc.GetDimDescription(dimOffset).DimID == EDimIdentifier.EDimZ)
							{
								// Frame 5 is stored as position 4.
								DimPos[dimOffset - 2] = imIndex - 1; // [first dim index is 0]
							}
						}

						// The new positions are written back to the viewer node, and the observer
						// is run at once.
						MultipleViewerSubjectNode.Instance.CurrentDimPositions.Set(DimPos);
						this.observer.Update();
					}
				}
			}
		}

		/// <summary>
		/// Add output image to experiment tree
		/// </summary>
		/// <param name="resultImage">Image to add</param>
		private void AddOutputImage(DMImage resultImage)
		{
			// The selected element is the source image; the result is moved under its parent, next
			// to it.
			DMObject element = GUISubject.DataManager.Instance.Factory.GetElement(ExpTreeSubjectNode.Instance.SelectedElementID.Get());

			DMObject parentObj = element.GetParentElement();
			if (parentObj == null)
			{
				// This exception propagates to ButtonTruncateRange_Click, which traces it.
				throw new Exception("No valid parent element");
			}

			int parentID = parentObj.GetElementID();
			GUISubject.DataManager.Instance.DataContainer.MoveElement(resultImage.ElementID, parentID);

			string oldImageName = element.Name;

			// Adjust current window title
			String newName = "_Truncated";
			// Both branches build the name from the source name plus "_Truncated"; GenerateNewName
			// receives the result image.
			if (oldImageName.Length == 0)
			{
				resultImage.Name = ExperimentTreeHelper.GenerateNewName(resultImage, element.Name + newName);
			}
			else
			{
				resultImage.Name = ExperimentTreeHelper.GenerateNewName(resultImage, oldImageName + newName);
			}

			// force clear all active state positions
			ExpTreeSubjectNode.Instance.SelectedElementID.Set(resultImage.ElementID);
			ExpTreeSubjectNode.Instance.HighlightedElementID.Set(resultImage.ElementID);
			ExpTreeSubjectNode.Instance.SelectedElementIDs.Set(new int[1] { resultImage.ElementID });

			SubjectManager.Update();
			WindowsAPI.DoPaintEvents();
		}

		/// <summary>
		/// Get the camera gain factor, which may be attached to the image
		/// </summary>
		/// <param name="imageID">ID for exisiting GIST attachment</param>
		/// <returns>the gain factor of the image</returns>
		protected double GetCameraGainFactorFromImageID(int imageID)
		{
			// -1 is returned when no gain can be read, which callers treat as missing.
			double gainFactor = -1.0;

			// IDs of 1 or below are only traced, not looked up.
			if (1 >= imageID)
			{
				DebugSystem.Trace("1 >= currentImageID");
				Console.WriteLine("1 >= currentImageID");
			}
			else
			{
				GISTAttachment gistAttachment = new GISTAttachment();
				DMObject element = GUISubject.DataManager.GetElement(imageID);

				// The gain is read only when the element exists and GetAttachment returns true.
				if ((element != null) && (element.GetAttachment(gistAttachment)))
				{
					gainFactor = gistAttachment.GISTGainFactor;
				}
			}

			return gainFactor;
		}

		private void DoSingleActiveFrameEvaluation()
		{
			try
			{
				int currentImageID = MultipleViewerSubjectNode.Instance.CurrentImageID.Get();

				// Runs only for image IDs above 1; exceptions are traced and ignored.
				if (1 < currentImageID)
				{  
					// Single-frame evaluation never requests a high-resolution image.
					double pixelSize = 0;
					
					double threshold = ServerStateNode_Root.Instance.Acquire.GIST.DetectionThreshold.Value;

					// With no valid local gain, the camera's current GIST gain from the server
					// node is used.
					double eventGain = this.m_dCameraGain;
					if (m_dCameraGain <= 0.0)
					{
						eventGain = ServerStateNode_Root.Instance.Acquire.GIST.CameraCurrentGISTGain.Value;
					}

					ulong framePos = (ulong)MultipleViewerSubjectNode.Instance.CurrentImageFrameIndex.Value;

					GISTSubjectNode.Instance.ActivateGISTViews.Value = 1; // Single frame event view
					GISTSubjectNode.Instance.EvaluateSingleFrame.Value = true;
					SubjectManager.Update();
					
					// A fresh list is created when none exists, the frame did not move forward, or
					// the image, threshold or gain changed. Stepping from frame 3 to 4 reuses the
					// list; going from 4 back to 2, or re-running 4, starts a new one.
					if ((this.m_tempSingleFrameEvaluateGEL == null) ||
						(this.lastSingleEvaluationFramePos >= framePos) ||
						(this.lastSingleEvaluationImageID != currentImageID) ||
						(this.lastSingleEvaluationThreshold != threshold) ||
						(this.lastSingleEvaluationCameraGain != eventGain))
					{
						// Create new event list for new frame
						this.m_tempSingleFrameEvaluateGEL = DMGISTEventList.CreateNewGISTEventList(currentImageID);
						DataManager.Instance.DataContainer.MoveElement(this.m_tempSingleFrameEvaluateGEL.GetElementID(), 0);
					}

					// Counts the single frame toward the progress total.
					m_NrOfFramesInQueue++;
					// Begin and end are the same 0-based frame, so exactly one frame is processed.
					GISTCommand.Instance.DoGISTCommand((uint)currentImageID, (uint)this.m_tempSingleFrameEvaluateGEL.GetElementID(), framePos, framePos, threshold, eventGain, pixelSize, 2.0,false);
					GISTCommand.Instance.DoGISTCommandsFinished();
			
					// The parameters are recorded after the command is queued, for the comparison
					// on the next call.
					this.lastSingleEvaluationFramePos = framePos;
					this.lastSingleEvaluationImageID = currentImageID;
					this.lastSingleEvaluationThreshold = threshold;
					this.lastSingleEvaluationCameraGain = eventGain;
				}
			}
			catch (Exception err)
			{
				DebugSystem.Trace(err.ToString());
				Console.WriteLine("Exception :" + err.Message);
			}
		}

		/// <summary>
		/// Set camera gain as editable or write only
		/// </summary>
		protected void WriteCameraGain(bool bWritable)
		{
			// The label and the text box are shown in turn; the link text shows the action that
			// toggles back.
			this.LabelCameraGainValue.Visible = !bWritable;
			this.TextBoxCameraGainValue.Visible = bWritable;
			this.TextBoxCameraGainValue.Enabled = bWritable;
			
			if (bWritable)
			{
				this.LinkLabelCameraGain.Text = "done";
			}
			else
			{
				this.LinkLabelCameraGain.Text = "edit";
			}
		}

        /// <summary>
		/// Colors the trapezoids depending on whether an image exists, 
		/// where the trapezoids are drawn to anyway.
		/// </summary>
		/// <param name="bShow">if set an existing image is choosen</param>
		protected void ColorTrapezoids( bool bShow )
		{
			// With bShow false, both fill and line are transparent, so the shape is invisible
			// while its coordinates stay set.
			if (bShow)
			{
				this.lmsMultipleTrapezoid1.FillColor = LMSColor.DustyGray;
				this.lmsMultipleTrapezoid1.LineColor = LMSColor.GrayWhite;
			}
			else
			{
				this.lmsMultipleTrapezoid1.FillColor = System.Drawing.Color.Transparent;
				this.lmsMultipleTrapezoid1.LineColor = System.Drawing.Color.Transparent;
			}
			Invalidate();
		}

		/// <summary>
		/// Draw the trapezoids (that deflect from the x-axis) to visualize the frame offsets.
		/// </summary>
		protected void DrawTrapezoids()
		{
			try
			{
				// The lists are the same objects given to the trapezoid control, so they are
				// cleared and refilled rather than replaced.
				this.m_aScreenPosBottomLeft.Clear();
				this.m_aScreenPosBottomRight.Clear();
				this.m_aScreenPosTopLeft.Clear();
				this.m_aScreenPosTopRight.Clear();

				int iTrapezoidLeft = this.lmsMultipleTrapezoid1.Left;
				int iMbarLeft=this.MultipleImageRangeBar.Left;

				for (int i = 0; i < this.m_FrameRanges; i++)
				{
					// Each trapezoid joins a range's panel at the bottom to its span on the range
					// bar at the top.
					int iLeftPos = ((ModuleGISTFrameRange)this.m_aModuleFrameRange[i]).Left;
					int iRightPos = ((ModuleGISTFrameRange)this.m_aModuleFrameRange[i]).Right;
					double iLeftTrapezPos = this.MultipleImageRangeBar.TransWorldToScreen_X((int)this.m_aRangeBegin[i]);
					double iRightTrapezPos = this.MultipleImageRangeBar.TransWorldToScreen_X((int)this.m_aRangeEnd[i]);

					// The bottom shoulder [5] is used to shorten width of the trapez to fit with the panel
					this.m_aScreenPosBottomLeft.Add((iLeftPos - iTrapezoidLeft + 5));
					this.m_aScreenPosBottomRight.Add((iRightPos - iTrapezoidLeft - 5));

					// Translate absolute to relative panel coordinates
					this.m_aScreenPosTopLeft.Add((int)Math.Round(iLeftTrapezPos) - (iTrapezoidLeft - iMbarLeft));
					this.m_aScreenPosTopRight.Add((int)Math.Round(iRightTrapezPos) - (iTrapezoidLeft - iMbarLeft));
				}

				this.lmsMultipleTrapezoid1.xBottomLeft = this.m_aScreenPosBottomLeft;
				this.lmsMultipleTrapezoid1.xBottomRight = this.m_aScreenPosBottomRight;
				this.lmsMultipleTrapezoid1.xTopLeft = this.m_aScreenPosTopLeft;
				this.lmsMultipleTrapezoid1.xTopRight = this.m_aScreenPosTopRight;

				// Repaints so the new coordinates and colors show.
				this.Invalidate();
			}
			catch (Exception err)
			{
				DebugSystem.Trace(err.ToString());
			}
		}
		
		/// <summary>
		/// Init Controls with resource-Strings
		/// </summary>
		protected void SetControlNamesFromResLibrary()
		{
			// Captions are read from the resource library by key.
			this.PanelOfflineDetection.Text = ResObj.Instance.GetString("ID_GIST_OfflineParticleDetectionSettings");
			this.ButtonEvaluate.Text = ResObj.Instance.GetString("ID_GIST_Evaluate");
			this.ButtonCancel.Text = ResObj.Instance.GetString("ID_GIST_CancelEventlistJobs");
			this.ButtonRemoveRange.Text = ResObj.Instance.GetString("ID_GIST_RemoveRange");
			this.ButtonAddRange.Text = ResObj.Instance.GetString("ID_GIST_AddRange");
			this.ButtonTruncateRange.Text = ResObj.Instance.GetString("ID_GIST_Truncate");
			this.CheckBoxCreateHighResImage.Text = ResObj.Instance.GetString("ID_GIST_CreateHighResImageWithPixelSize");
			this.LabelDetectionThresholdPercent.Text = ResObj.Instance.GetString("ID_GIST_PhotonsPerPixel");
			this.Labelnm.Text = ResObj.Instance.GetString("ID_GIST_UnitNM");
			this.LabelRangeSelection.Text = ResObj.Instance.GetString("ID_GIST_SelectRangeForAnalysis");
			this.LabelActualFrame.Text = ResObj.Instance.GetString("ID_GIST_ActualFrame");
			this.LabelDetectionThreshold.Text = ResObj.Instance.GetString("ID_GIST_EventDetectionThreshold");
			this.LinkLabelAdvancedSettings.Text = ResObj.Instance.GetString("ID_GIST_AdvancedSettings");
			this.MultipleImageRangeBar.Text = ResObj.Instance.GetString("ID_GIST_Frames");
		}
		#endregion Functions

		/// <summary>
		/// Gets the occupied space of the module
		/// </summary>
		public Size GetSizeOfModule()
		{
			// The size is the union of visible control bounds with an empty rectangle at the
			// origin, so it spans from (0,0) to the farthest visible edge.
			int actLeft = int.MaxValue;
			Rectangle resultRect = new Rectangle();

			foreach (Control control in this.Controls)
			{
				if (control.Visible)
				{
					actLeft = Math.Min(actLeft, control.Left);
					resultRect = Rectangle.Union(resultRect, control.Bounds);
				}
			}

			// If the leftmost visible control is within 5 px of the left edge, all controls,
			// hidden ones included, move right so it sits at 5. With a left of 2, each moves by 3.
			// The size returned is measured before this shift.
			if (actLeft < 5)
			{
				// Shift all by 5 pixels to the right
				foreach (Control control in this.Controls)
				{
					control.Location = new System.Drawing.Point(
						control.Location.X + (5 - actLeft),
						control.Location.Y);
				}
			}

			// With no visible control, the left stays int.MaxValue, nothing moves and the size is
			// 0 by 0.
			return new System.Drawing.Size(
				resultRect.Width,
				resultRect.Height);
		}
	}
}
