/*
 * Aligns the channels of the selected image by shifting each one by its own pixel offset,
 * optionally cropping away the borders the shifts expose. SwitchToImage reads the selected image
 * and fills the shared subject entries: size, physical size, image definition and time stamps. It
 * also resets every channel shift to zero. The alignment module and a pixel-shift mouse decorator
 * on the left display edit the parameter entry. The observer reacts to new selections, frame
 * changes, mouse releases and parameter changes by pushing parameters into the filter and bumping
 * display status counters. The filter stays attached to both displays as an external filter except
 * while Apply builds the final result through the filter and, when enabled, the crop tool.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;

using LASLife.Viewer;
using VelmeTro.GUI;
using ImageConversion;
using ImageProcessing;
using TaldeVel;

using ResLibrary;
using SoftwarePatterns;
using GUISubject;
using DoubleViewerSubjectNode = LASLife.Viewer.ViewerControlDouble.SubjectNode;

namespace LASLife.Process
{
	public class ProcessControlImageAlignment : ProcessControlWithViewer
	{
		public class SubjectNode : ProcessControl.SubjectNode
		{
			/// <summary>
			/// Holds the decorator's mouse state and pixel offset, which the module and observer
			/// both use.
			/// </summary>
			public Viewer.Decorator.DecoratorPixelShift.SubjectNode PixelShiftDecorator = new Viewer.Decorator.DecoratorPixelShift.SubjectNode();

			public ITSubjectEntry<ImageAlignmentFilter.ParameterSet> ImageAlignmentFilterParameterSet;
			public ITSubjectEntry<int> CurrentImageWidth;
			public ITSubjectEntry<int> CurrentImageHeight;
			public ITSubjectEntry<ImageDefinition> ImageDefn;
			public ITSubjectEntry<bool> DoCropAfterImageAlignment;
			public ITSubjectEntry<SizeF> CurrentPhysicalSize;

			/// <summary>
			/// This is the double viewer's shared singleton node, so any change made through it
			/// affects the viewer for every user.
			/// </summary>
			public DoubleViewerSubjectNode Dimensions = DoubleViewerSubjectNode.Instance;

			public SubjectNode():base("ProcessControlImageAlignment")
			{
				InitializeEntries();
			}

			private void InitializeEntries()
			{
				// Settings for filters
				ImageAlignmentFilterParameterSet = m_Subject.CreateEntry<ImageAlignmentFilter.ParameterSet>("ImageAlignmentFilterParameterSet", (new ImageAlignmentFilter.ParameterSet()));

				// Width and height stay 0 until SwitchToImage finds an image.
				CurrentImageWidth = m_Subject.CreateEntry<int>("CurrentImageWidth", 0);
				CurrentImageHeight = m_Subject.CreateEntry<int>("CurrentImageHeight", 0);

				ImageDefinition defn = new ImageDefinition();
				ImageDefn = m_Subject.CreateEntry<ImageDefinition>("ImageDefn", defn);

				// Cropping after alignment is on by default.
				DoCropAfterImageAlignment = m_Subject.CreateEntry<bool>("DoCropAfterImageAlignment", true);
				CurrentPhysicalSize = m_Subject.CreateEntry<SizeF>("CurrentPhysicalSize", new SizeF(0, 0));
			}
		}


		private IObserver m_Observer;
		private SubjectNode m_ControlImageAlignmentSubject;

		private LASLife.Modules.ModuleImageAlignment m_ModuleImageAlignment;

		private ImageAlignmentFilter m_ImageAlignmentFilter;
		private CropTool m_CropTool;

		private ProcessFilterProgressAdapter m_ProgressAdapter;

		private ImageDefinition m_ImageDefn;
		private ArrayList m_TimeStampsInput;
		private Viewer.Decorator.DecoratorPixelShift m_Decorator;
		private Cursor m_Cursor;

		public ProcessControlImageAlignment()
		{
			Name = "ProcessControlImageAlignment";
			
			m_ControlImageAlignmentSubject = new SubjectNode();

			//View both channels at once when possible
			m_ControlImageAlignmentSubject.Dimensions.AllowSplitRGBChannels.Value = false;

			// Set up Image processing algorithms
			m_ImageAlignmentFilter = new ImageAlignmentFilter();
			// The crop tool and the filter report into the same Progress entry.
			m_CropTool = new CropTool(m_ControlImageAlignmentSubject.Progress);
			m_ProgressAdapter = new ProcessFilterProgressAdapter(m_ImageAlignmentFilter, m_ControlImageAlignmentSubject.Progress);
			m_TimeStampsInput = new ArrayList();

			// Set up observer
			m_Observer = SubjectManager.CreateObserver("ProcessControlImageAlignment");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);	
			m_Observer.Register(m_ControlImageAlignmentSubject.ImageAlignmentFilterParameterSet);
			m_Observer.Register(ExpTreeSubjectNode.Instance.SelectedElementID);
			m_Observer.Register(DoubleViewerSubjectNode.Instance.CurrentImageFrameIndex);
			m_Observer.Register(m_ControlImageAlignmentSubject.PixelShiftDecorator.MouseDown);
	
			// Runs before the module is built, so the entries it receives already hold values for
			// the selected image.
			SwitchToImage(ExpTreeSubjectNode.Instance.SelectedElementID.Get());

			m_ModuleImageAlignment = new LASLife.Modules.ModuleImageAlignment(m_ControlImageAlignmentSubject.ImageAlignmentFilterParameterSet, 
				                                                                    m_ControlImageAlignmentSubject.CurrentImageWidth,
							                                                        m_ControlImageAlignmentSubject.CurrentImageHeight,
							                                                        m_ControlImageAlignmentSubject.ImageDefn,
							                                                        m_ControlImageAlignmentSubject.Dimensions.ActiveChannels,
                                                                                        m_ControlImageAlignmentSubject.Dimensions.IsRGBImage,
                                                                                        m_ControlImageAlignmentSubject.DoCropAfterImageAlignment,
				                                                                        m_ControlImageAlignmentSubject.CurrentPhysicalSize,
				                                                                        m_ControlImageAlignmentSubject.PixelShiftDecorator.MousePixelOffset,
				                                                                        m_ControlImageAlignmentSubject.PixelShiftDecorator.MouseDown
				                                                  );
			Initialize("ID_Process_ImageAlignment", m_ControlImageAlignmentSubject, m_ModuleImageAlignment, false, true, true);

			// The filter is attached to both displays so they show the shifts live; Apply detaches
			// and reattaches it.
			m_Viewer.RightDisplay.ExternalFilter = m_ImageAlignmentFilter;
			m_Viewer.LeftDisplay.ExternalFilter = m_ImageAlignmentFilter;


			// Attach decorator for shift measuring

			try
			{
				string strResourceName = "ResLibrary.HandOpen.cur";
				// The hand cursor is read from the assembly that defines ResObj; any failure is
				// traced and the default cursor is used instead.
				Assembly currentAssembly = Assembly.GetAssembly(typeof(ResObj)); // this assembly MUST contain the cursor icons!!

				using (Stream strm = currentAssembly.GetManifestResourceStream(strResourceName))
				{
					m_Cursor = new Cursor(strm);
				}
			}
			catch (Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				// fall back to default cursor
				if (m_Cursor == null)
				{	
					m_Cursor = Cursors.Default;
				}
			}
			// Only the left display gets the cursor and the decorator, so shifts are measured on
			// that side.
			m_Viewer.LeftDisplay.Cursor = m_Cursor;

			m_Decorator = new Viewer.Decorator.DecoratorPixelShift(m_Viewer.LeftDisplay, m_ControlImageAlignmentSubject.PixelShiftDecorator);
			// The decorator receives the left display's mouse events.
			m_Viewer.LeftDisplay.EventProxy.RegisterDecoratorWithEventSet(m_Decorator, EDecoratorEventSet.eMouse);
			
			// Set Operational before UpdateObserver, so that full reference to m_Observer is obtained.
			// Otherwise UpdateObserver result is lost.
			Operational = VerifyCurrentlySelectedImage();
			if(Operational)
			{
				// Refreshes both displays, then pushes pending updates through this control's
				// observer.
				UpdateViewer(true);
				SubjectManager.Update(m_Observer);
			}

			// The module gets the viewer last, after Initialize has made m_Viewer usable above.
			m_ModuleImageAlignment.Viewer = m_Viewer;
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose(disposing);

			if(m_Observer != null)
			{
				m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);	
				m_Observer.Dispose();
				m_Observer = null;
			}

			if(m_ControlImageAlignmentSubject != null)
			{
				m_ControlImageAlignmentSubject.Dispose();
				m_ControlImageAlignmentSubject = null;
			}
		}

		protected override bool VerifyCurrentlySelectedImage()
		{
			// Alignment needs a two-dimensional image with two channels.
			bool bVerified = VerifyCurrentlySelectedImage(2, /* RequiredChannelCount */ 2);
			return bVerified;
		}

		protected override bool VerifyCurrentlySelectedImage(int requiredDimensionCount, int requiredChannelCount)
		{
			bool bVerified = false;
			// Looks up the selected element by ID; if nothing is found, the check fails.
			DMImage oImage = GUISubject.DataManager.RetrieveImage(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
			if(oImage != null)
			{
				bVerified = ImageProcessing.Filter.VerifyImage(oImage, requiredDimensionCount, requiredChannelCount);
			}
			return bVerified;
		}

		protected override DMImage CreateTempResultImage()
		{
			// The crop flag is read once so the filter and the crop step agree for this run.
			bool bCrop = m_ControlImageAlignmentSubject.DoCropAfterImageAlignment.Get();

			m_ImageAlignmentFilter.Parameters = m_ControlImageAlignmentSubject.ImageAlignmentFilterParameterSet.Get();
			m_ImageAlignmentFilter.m_bPreview = false;
			m_ImageAlignmentFilter.m_bDoCrop = bCrop;

			DMImage preProcessedImage = CreateTempResultImage(m_ImageAlignmentFilter);
			// The time stamps captured by SwitchToImage are copied onto the filtered image.
			preProcessedImage.SetTimeStampList(m_TimeStampsInput);

			if(bCrop == true)
			{
				// When cropping, the crop tool's output replaces the filtered image.
				m_CropTool.InputImage = preProcessedImage;
				m_CropTool.ParamSet = new CropTool.ParameterSet();
				SetUpParameterSet(m_CropTool.ParamSet);
				m_CropTool.GenerateOutputData();
				preProcessedImage = m_CropTool.OutputImage;
			}

			return preProcessedImage;
		}
		
		/// <summary>
		/// Derives the crop window from the channel shifts. Positive shifts raise the start on an
		/// axis, negative shifts raise how much is trimmed from the end, and each is at least 1.
		/// For example, shifts (3,-2) and (-5,4) on a 512-wide X axis give MaxX 3 and MinX 5, so X
		/// runs from 3 to 507. On Y they give MaxY 4 and MinY 2.
		/// </summary>
		private void SetUpParameterSet(CropTool.ParameterSet oParams)
		{
			// Array sizes come from m_ImageDefn, which only SwitchToImage sets for a DMImage.
			oParams.UseChannel = new bool[m_ImageDefn.NumChannels];
			oParams.CurrentPos = new uint[m_ImageDefn.NumDimensions];
			oParams.StartDim = new ulong[m_ImageDefn.NumDimensions];
			oParams.StopDim = new ulong[m_ImageDefn.NumDimensions];
			oParams.EveryDim = new ulong[m_ImageDefn.NumDimensions];
			oParams.UseEveryDim = new bool[m_ImageDefn.NumDimensions];
			
			for(int i = 0; i < m_ImageDefn.NumChannels && i < oParams.UseChannel.Length; i++)
			{
				oParams.UseChannel[i] = true;
			}

			// Starting at 1 means a zero shift still trims one pixel on that side.
			ulong MaxXshift = 1;
			ulong MaxYshift = 1;
			ulong MinXshift = 1;
			ulong MinYshift = 1;

			// Parameters are re-read from the entry so the window matches the shifts just applied.
			m_ImageAlignmentFilter.Parameters = m_ControlImageAlignmentSubject.ImageAlignmentFilterParameterSet.Get();
			
			for(int chIndex = 0; chIndex < m_ImageAlignmentFilter.Parameters.ChannelParamsArray.Length; chIndex++)
			{
				ImageAlignmentFilter.ChannelParams chPar = m_ImageAlignmentFilter.Parameters.ChannelParamsArray[chIndex];

				if(chPar.PixelShiftX >= 0)
				{
					MaxXshift = Math.Max((ulong) chPar.PixelShiftX, MaxXshift);
				}
				else
				{
					MinXshift = Math.Max((ulong) Math.Abs(chPar.PixelShiftX), MinXshift);
				}

				if(chPar.PixelShiftY >= 0)
				{
					MaxYshift = Math.Max((ulong) chPar.PixelShiftY, MaxYshift);
				}
				else
				{
					MinYshift = Math.Max((ulong) Math.Abs(chPar.PixelShiftY), MinYshift);
				}
			}

			for(int i = 0; i < m_ImageDefn.NumDimensions;i++)
			{
				EDimIdentifier dimId = m_ImageDefn.ImDimension[i];

				// Axes other than X and Y start at 1 and stop at their full slice count.
				oParams.StartDim[i] = 1;
				if(dimId == EDimIdentifier.X)
				{
					oParams.StartDim[i] = MaxXshift;
				}
				if(dimId == EDimIdentifier.Y)
				{
					oParams.StartDim[i] = MaxYshift;
				}

				oParams.StopDim[i] = m_ImageDefn.ImSlices[i];
				if(dimId == EDimIdentifier.X)
				{
					oParams.StopDim[i] = m_ImageDefn.ImSlices[i] - MinXshift;
				}
				if(dimId == EDimIdentifier.Y)
				{
					oParams.StopDim[i] = m_ImageDefn.ImSlices[i] - MinYshift;
				}

				// Every step is 1, so no planes or pixels are skipped.
				oParams.EveryDim[i] = 1;
				oParams.UseEveryDim[i] = true;
			}
		}

		protected override void Cancel()
		{
			m_ImageAlignmentFilter.StopExecution = true;
			// Both stages are flagged, since a run may be in either one.
			m_CropTool.StopExecution = true;
		}

		protected override void Reset()
		{
			// SwitchToImage zeroes every shift for the selected image; both displays are then
			// redrawn.
			SwitchToImage(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
			UpdateViewer(true);
			SubjectManager.Update(m_Observer);
		}

		protected override void Apply()
		{
			// The filter is taken off the displays while the result is built, and put back
			// afterwards on every path.
			m_Viewer.RightDisplay.ExternalFilter = null;
			m_Viewer.LeftDisplay.ExternalFilter = null;

			m_ImageAlignmentFilter.m_bApplyToAllFrames = false;

			// Only stacks or series are asked about. Yes processes all frames, No only the current
			// one, and Cancel restores the displays and stops.
			if(m_ImageDefn.NumDimensions > 2)
			{
				DialogResult result = RALVONOMessageBox.Show("Do you wish to apply to the entire Z stack or time series ?", "Image Alignment question", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if(result == DialogResult.Cancel)
				{
					m_Viewer.RightDisplay.ExternalFilter = m_ImageAlignmentFilter;
					m_Viewer.LeftDisplay.ExternalFilter = m_ImageAlignmentFilter;
					return;
				}
				if(result == DialogResult.Yes)
				{
					// The flag is set here and cleared at the start of each Apply.
					m_ImageAlignmentFilter.m_bApplyToAllFrames = true;
				}
			}

			m_ImageAlignmentFilter.m_bPreview = false;

			// The result is rebuilt here rather than reusing any cached preview, so it reflects
			// the frame choice above.
			m_TempResultImage = CreateTempResultImage();

			Apply("ID_ImageSuffix_ImageAlignment");

			m_Viewer.RightDisplay.ExternalFilter = m_ImageAlignmentFilter;
			m_Viewer.LeftDisplay.ExternalFilter = m_ImageAlignmentFilter;

		}

		/// <summary>
		/// Order matters: a mouse release clears the flags set by selection or frame changes. A
		/// parameter change afterwards sets both again.
		/// </summary>
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			bool bUpdateRightViewer = false;
			bool bUpdateLeftViewer = false;

			if (m_Observer.HasEntryChanged(ExpTreeSubjectNode.Instance.SelectedElementID))
			{
				// The image is only switched if the new selection passes the check; otherwise the
				// control is just disabled.
				Operational = VerifyCurrentlySelectedImage();
				if (Operational)
				{
					SwitchToImage(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
					bUpdateRightViewer = true;
				}
			}

			if (m_Observer.HasEntryChanged(DoubleViewerSubjectNode.Instance.CurrentImageFrameIndex))
			{
				ImageAlignmentFilter.ParameterSet filterPars = m_ControlImageAlignmentSubject.ImageAlignmentFilterParameterSet.Get();
				// The viewer's frame index is copied into the parameters so the filter works on
				// the frame shown.
				filterPars.CurrentFrameIndex = DoubleViewerSubjectNode.Instance.CurrentImageFrameIndex.Get();
				m_ControlImageAlignmentSubject.ImageAlignmentFilterParameterSet.Set(filterPars);
				bUpdateRightViewer = true;
			}

			if (m_Observer.HasEntryChanged(m_ControlImageAlignmentSubject.PixelShiftDecorator.MouseDown))
			{
				// While the mouse is still held, this check leaves the flags alone.
				if(m_ControlImageAlignmentSubject.PixelShiftDecorator.MouseDown.Get() != true)
				{
					bUpdateRightViewer = false;
					bUpdateLeftViewer = false;
				}
			}

			if (m_Observer.HasEntryChanged(m_ControlImageAlignmentSubject.ImageAlignmentFilterParameterSet))
			{						
				bUpdateRightViewer = true;
				bUpdateLeftViewer = true;
			}
			
			// Only the right flag gates the refresh; the left display is redrawn only together
			// with the right.
			if (bUpdateRightViewer)
			{
				ResetTempResultImage();
				UpdateViewer(bUpdateLeftViewer);
				SubjectManager.Update(m_Observer);
			}
		}

		/// <summary>
		/// Switch to a new image. This goes through all filters and switches them to the
		/// new settings, and also handles the changed Dimensions sent to the DoubleViewer
		/// </summary>
		/// <param name="ImageID"></param>
		private void SwitchToImage(int ImageID)
		{
			ImageAlignmentFilter.ParameterSet filterPars = new ImageAlignmentFilter.ParameterSet();

			// If retrieval fails or yields a non-image, the defaults below are still stored: an
			// empty parameter set.
			DMObject oImage = null;
			
			try
			{
				oImage = GUISubject.DataManager.RetrieveImage  ( ImageID );
			}
			catch(DMException exc)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(exc);
				tracer.Trace();
			}

			if(oImage != null)
			{
				if(oImage is DMImage)
				{
					// The image definition comes from the threshold control's static helper, not
					// from oImage itself.
					m_ImageDefn = ProcessControlThreshold.SetUpImageDefinition();
					int numChannels = m_ImageDefn.NumChannels;
					m_ControlImageAlignmentSubject.ImageDefn.Set(m_ImageDefn);
					// Width and height are the element counts of dimensions 0 and 1; the physical
					// size uses those dimensions' lengths.
					m_ControlImageAlignmentSubject.CurrentImageWidth.Set((int) ((DMImage) oImage).GetImageDescription().GetDimDescription(0).NumberOfElements);
					m_TimeStampsInput = ((DMImage) oImage).GetTimeStampList();

					DMDimensionDescription xDim = ((DMImage) oImage).GetImageDescription().GetDimDescription(0);
					DMDimensionDescription yDim = ((DMImage) oImage).GetImageDescription().GetDimDescription(1);
					SizeF size = new SizeF((float) xDim.Length, (float) yDim.Length);

					m_ControlImageAlignmentSubject.CurrentPhysicalSize.Set(size);

					m_ControlImageAlignmentSubject.CurrentImageHeight.Set((int) ((DMImage) oImage).GetImageDescription().GetDimDescription(1).NumberOfElements);

					// One parameter entry per channel, with every shift reset to zero.
					filterPars.ChannelParamsArray = new ImageAlignmentFilter.ChannelParams[numChannels];

					for(int i = 0; i < numChannels; i++)
					{
						filterPars.ChannelParamsArray[i].PixelShiftX = 0;
						filterPars.ChannelParamsArray[i].PixelShiftY = 0;
					}

					// A frame index is only carried for images with more than two dimensions.
					if(m_ImageDefn.NumDimensions > 2)
					{
						filterPars.CurrentFrameIndex = DoubleViewerSubjectNode.Instance.CurrentImageFrameIndex.Get();
					}
				}
			}

			m_ControlImageAlignmentSubject.ImageAlignmentFilterParameterSet.Set(filterPars);


		}

		private void UpdateViewer(bool bUpdateLeftViewer)
		{
			// The filter gets the current parameters before the displays are told to redraw.
			m_ImageAlignmentFilter.Parameters = m_ControlImageAlignmentSubject.ImageAlignmentFilterParameterSet.Get();

			if (bUpdateLeftViewer)
			{
				// The status entries act as change counters: 4 becomes 5, which signals a new
				// input to that display.
				DoubleViewerSubjectNode.Instance.LeftDisplay.InputImageStatus.Set(DoubleViewerSubjectNode.Instance.LeftDisplay.InputImageStatus.Get() + 1);
			}
			DoubleViewerSubjectNode.Instance.RightDisplay.InputImageStatus.Set(DoubleViewerSubjectNode.Instance.RightDisplay.InputImageStatus.Get() + 1);
		}
	}
}
