#region File Header
// ******************************************************************************
// 
//  Name:	ProcessControlBackgroundSub
// 
//  Summary: Information and modules for image processing
//
// ******************************************************************************

#endregion File Header

using System;

using System.Drawing;
using ImageConversion;
using ImageProcessing;
using SoftwarePatterns;
using CommonDataStructures;
using CommonDataStructures.ROIs;
using GUISubject.SubjectNodes;
using TaldeVel;

using VelmeTro.GUI;

using GUISubject;
using GUISubject.Interfaces;
using LASLife.Viewer;
using LASLife.Viewer.Decorator;
using DoubleViewerSubjectNode = LASLife.Viewer.ViewerControlDouble.SubjectNode;

namespace LASLife.Process
{
	/// <summary>
	/// Environment part of the Process module for Background Substraction
	/// </summary>
	
	public class ProcessControlBackgroundSub : ProcessControlWithViewer
	{
		#region Data members

        IObserver							m_Observer;
        IObserver                           m_ObserverROI;

        protected ITSubjectEntry<ObjectChangeDescription> m_EntryROISet;

		private ROISet						m_ROISet;

		private SubjectNode                 m_ControlBackgroundSubSubject;
		private Modules.ModuleBackgroundSubFilterSettings
			m_ModuleBackgroundSubFilterSettings;
		private BackgroundSubFilter         m_BackgroundSubFilter;
		private ProcessFilterProgressAdapter
			m_ProgressAdapter;
		private ImageDefinition m_ImageDefn;
		private FrameFilter m_FrameFilter = new FrameFilter();
		#endregion

		#region Subject class
        /// <summary>
        /// Subject class for Background
        /// </summary>
        public class SubjectNode: ProcessControl.SubjectNode
        {
            #region Data members

			public ITSubjectEntry<BackgroundSubFilter.ParameterSet>
				BackgroundSubFilterParameterSet;

			public ITSubjectEntry<ImageDefinition>
				BackgroundSubImageDefn;

			public DoubleViewerSubjectNode Dimensions = DoubleViewerSubjectNode.Instance;
			
			#endregion

            public SubjectNode()
                : base("ProcessControlBackgroundSub")
            {
               InitializeEntries();
            }

			private void InitializeEntries()
			{
				BackgroundSubFilter.ParameterSet backgroundSubFilterParameterSet = new BackgroundSubFilter.ParameterSet();

				BackgroundSubFilterParameterSet =
					m_Subject.CreateEntry<BackgroundSubFilter.ParameterSet>("BackgroundSubFilterParameterSet", backgroundSubFilterParameterSet);

				ImageDefinition backgroundSubImageDefn = new ImageDefinition();

				BackgroundSubImageDefn = m_Subject.CreateEntry<ImageDefinition>("BackgroundSubImageDefn", backgroundSubImageDefn);
			}
    	}
			#endregion Subject class

		#region Constructor
		public ProcessControlBackgroundSub()
		{
			this.Name = "ProcessControlBackgroundSub";

			// create subject node needed for GUI communication
			m_ControlBackgroundSubSubject = new SubjectNode();
			m_BackgroundSubFilter = new BackgroundSubFilter();
			
			//Provides progress reports to associated Subject Node
			m_ProgressAdapter = new ProcessFilterProgressAdapter(m_BackgroundSubFilter, m_ControlBackgroundSubSubject.Progress);
			
			//Set up observer
			m_Observer = SubjectManager.CreateObserver("ProcessControlBackgroundSub");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(m_ControlBackgroundSubSubject.BackgroundSubFilterParameterSet);
			m_Observer.Register(ExpTreeSubjectNode.Instance.SelectedElementID);
			
			//Observation of ROIs
			m_ROISet = CommonDataStructures.ROIs.ROIRepository.Instance.GetROISet(CommonDataStructures.ROIs.ROIRepository.ROISetID_Background);
			m_EntryROISet = m_ROISet.SubjectEntry;			
			
			m_ObserverROI = SubjectManager.CreateObserver("ProcessControlBackgroundROI");
			m_ObserverROI.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserverROI);
			m_ObserverROI.Register(m_EntryROISet);
			m_ObserverROI.Register(DoubleViewerSubjectNode.Instance.CurrentImageFrameIndex);
			
			//Currently Selected Image
			SwitchToImage((int)ExpTreeSubjectNode.Instance.SelectedElementID.Get());
	
			//Create Module
			m_ModuleBackgroundSubFilterSettings = new LASLife.Modules.ModuleBackgroundSubFilterSettings(
				m_ControlBackgroundSubSubject.BackgroundSubFilterParameterSet, 
				m_ControlBackgroundSubSubject.BackgroundSubImageDefn,
				m_ControlBackgroundSubSubject.Dimensions.ActiveChannels);
			
			//Initialize
			this.Initialize("ID_Process_BackgroundSub", m_ControlBackgroundSubSubject, m_ModuleBackgroundSubFilterSettings,
			                false, false, true);

			//Set up the Viewer
			m_Viewer.RightDisplay.ExternalFilter = m_BackgroundSubFilter;
			
			//Currently selected image is appropriate for this filter?
			this.Operational = VerifyCurrentlySelectedImage();	
			
			DoubleViewerSubjectNode.Instance.CurrentROISetID.Set(CommonDataStructures.ROIs.ROIRepository.ROISetID_Background);
			
            DecoratorROI decoratorROI = new DecoratorROI(
				this.m_Viewer.LeftDisplay,
				DoubleViewerSubjectNode.Instance,
				DoubleViewerSubjectNode.Instance.LeftDisplay);
			this.m_Viewer.LeftDisplay.EventProxy.RegisterDecoratorWithEventSet( decoratorROI, Viewer.EDecoratorEventSet.eMouse | Viewer.EDecoratorEventSet.eKeyboard | Viewer.EDecoratorEventSet.ePainting);
			
			if(Operational)
			{
				this.UpdateViewer();
				//Make apply button clickable
				SubjectManager.Update(m_Observer);
			}
		}
		
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if ( m_Observer != null )
			{
				m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
				m_Observer.Dispose();
				m_Observer = null;
				
				m_ObserverROI.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserverROI);
				m_ObserverROI.Dispose();
				m_ObserverROI = null;
			}
			ClearROI();
			if (m_ControlBackgroundSubSubject != null)
			{
				m_ControlBackgroundSubSubject.Dispose();
				m_ControlBackgroundSubSubject = null;
			}
		}

        /// <summary>
		/// Verifies that the ID of the currently selected image describes an image that is
		/// appropriate for this filter module
		/// </summary>
		
		#endregion Constructor

		#region Abstract Method Overrides

		protected override bool VerifyCurrentlySelectedImage()
		{
			return VerifyCurrentlySelectedImage(2,1);
		}

        /// <summary>
        /// Verifies that the ID of the currently selected image describes an image that is appropriate for this filter module with the correct 
		/// number of channels and frames.
        /// </summary>
        protected override bool VerifyCurrentlySelectedImage(int requiredDimensionCount, int requiredChannelCount)
		{
			bool bImageVerified = false;
			//Get the currently selected image
			DMImage image = DataManager.RetrieveImage((int)ExpTreeSubjectNode.Instance.SelectedElementID.Get());

			if (image != null)
			{
				bImageVerified = Filter.VerifyImage(image, requiredDimensionCount, requiredChannelCount);
			}
			
			return bImageVerified;
		}

        // Creates target image that serves as input for the filter during the preview stage
        protected override DMImage CreateTempResultImage()
        {

			m_BackgroundSubFilter.Parameters = m_ControlBackgroundSubSubject.BackgroundSubFilterParameterSet.Get();
			return CreateTempResultImage(m_BackgroundSubFilter);
        }

        protected override void Cancel()
        {
            m_BackgroundSubFilter.StopExecution = true;
        }

        protected override void Reset()
        {
			SwitchToImage((int)ExpTreeSubjectNode.Instance.SelectedElementID.Get());
			this.UpdateViewer();
			SubjectManager.Update(m_Observer);
		}

        protected override void Apply()
        {
            Apply("ID_Process_Background_Suffix");
        }

		#endregion Abstract Method Overrides

		#region Observers
        private void OnUpdateObserver(object sender, System.EventArgs e)
        {

            if(m_Observer.HasEntryChanged( ExpTreeSubjectNode.Instance.SelectedElementID ) )
            {
				
                this.Operational = VerifyCurrentlySelectedImage();
				if (Operational)
				{
					SwitchToImage((int)ExpTreeSubjectNode.Instance.SelectedElementID.Get());
				}
				ClearROI();
            }

            ResetTempResultImage();
            UpdateViewer();
			SubjectManager.Update(m_Observer);
			//Make apply button clickable
        }

		protected virtual void OnUpdateObserverROI(object sender, EventArgs e)
		{
			if (m_ObserverROI.HasEntryChanged(m_EntryROISet) || m_ObserverROI.HasEntryChanged(DoubleViewerSubjectNode.Instance.CurrentImageFrameIndex))
			{
				ulong id = (ulong) DoubleViewerSubjectNode.Instance.CurrentROISetID.Get();
				ROISet currROISet = CommonDataStructures.ROIs.ROIRepository.Instance.GetROISet(id);
				
				BackgroundSubFilter.ParameterSet parameters = m_ControlBackgroundSubSubject.BackgroundSubFilterParameterSet.Get();
				DMObject dmObject = null;
				try
				{
					dmObject = GUISubject.DataManager.Instance.Factory.GetElement((int)ExpTreeSubjectNode.Instance.SelectedElementID.Get());
				}
				catch(DMException e1)
				{
					DebugTracer tracer = new DebugTracer();
					tracer.Write(e1);
					tracer.Trace();
				}
				
				m_ModuleBackgroundSubFilterSettings.ModuleEnabled(true);
				if (dmObject != null && dmObject is DMImage)
				{
					if(currROISet.Count > 0)
					{
						m_ModuleBackgroundSubFilterSettings.ModuleEnabled(false);
						RectangleF cropRect = CalculateCroppingRectangle((CommonDataStructures.ROIs.ROI)currROISet[0], (DMImage)dmObject);
						int cropLeft = (int)cropRect.Left;
						int cropTop = (int)cropRect.Top;
						int cropWidth = (int)cropRect.Width;
						int cropHeight = (int)cropRect.Height;

						int[] roiBounds = new int[4];
						roiBounds[0] = cropLeft;
						roiBounds[1] = cropLeft+cropWidth;
						roiBounds[2] = cropTop;
						roiBounds[3] = cropTop+cropHeight;

						parameters.ChannelParamsArray = new BackgroundSubFilter.ChannelParams[((DMImage)dmObject).GetImageDescription().NumberOfChannels];

						//find max in ROI
						FindMax((DMImage)dmObject, roiBounds, parameters);
					}
					m_ControlBackgroundSubSubject.BackgroundSubFilterParameterSet.Set(parameters);
					SubjectManager.Update(m_Observer);
				}
			}
		}

        private unsafe bool FindMax(IImage pInputFrame, int[] roiBounds, BackgroundSubFilter.ParameterSet oParams)
        {
            bool success = true;

            m_FrameFilter.InputImage = pInputFrame;
            IImage inputFrame = m_FrameFilter.GetFrame((long)DoubleViewerSubjectNode.Instance.CurrentImageFrameIndex.Get()); 
            DMDimensionDescription xdim = inputFrame.GetImageDescription().GetDimDescription(0);
			DMDimensionDescription zdim = inputFrame.GetImageDescription().GetDimDescription(1);

            uint x, z;
            uint address = 0; //要素番号
            uint pixelsInRow = 0;
            int i = 0;
            uint x1, x2, z1, z2;

			//bad numbers check
			if( roiBounds[0] < 1 ){ roiBounds[0] = 0;}
			if( roiBounds[1] < 1 ){ roiBounds[1] = 0;}
			if( roiBounds[2] < 1 ){ roiBounds[2] = 0;}
			if( roiBounds[3] < 1 ){ roiBounds[3] = 0;}

            x1 = (uint)roiBounds[0];
            x2 = (uint)roiBounds[1];
            z1 = (uint)roiBounds[2];
            z2 = (uint)roiBounds[3];

            if (x2 > xdim.NumberOfElements)
            {
                x2 = (uint)xdim.NumberOfElements;
            }
            if (z2 > zdim.NumberOfElements)
            {
                z2 = (uint)zdim.NumberOfElements;
            }

            MemoryAccess iterImg = null;
            byte* p;

            try
            {
                // Get pointer to image data
                iterImg = inputFrame.GetMemory(false);
                if (iterImg == null)
                    throw new System.Exception("Error accessing image memory.");

                p = (byte*)iterImg.GetMemoryPtr();
				
				//for every channels
				for (i = 0; i < inputFrame.GetImageDescription().NumberOfChannels; i++)
				{
					oParams.ChannelParamsArray[i].threshold = 0;
					DMChannelDescription c = inputFrame.GetImageDescription().GetChannelDescription(i);
					address = (uint)c.MemoryOffset.BytesInc;
					byte Resolution = (byte)c.Resolution;
					
					//Set address to top of ROI
					address += (uint)zdim.MemoryIncrement.BytesInc * z1;
					
					for (z = z1; z < z2; z++)
                    {
						pixelsInRow = 0;
                        for (x = x1; x < x2; x++)
                        {
							ushort dataVal = 0;
							byte* ptr = (byte*)(p + address + (x * xdim.MemoryIncrement.BytesInc));
							if( Resolution == 8 )
								dataVal = *ptr;
							else if( Resolution == 12 )
								dataVal = (ushort)((*(ushort*)ptr) & 4095);
							else if( Resolution == 16 )
								dataVal = *((ushort*)ptr);
							
							if(dataVal > oParams.ChannelParamsArray[i].threshold)
							{
								oParams.ChannelParamsArray[i].threshold = dataVal;
							}
							pixelsInRow++;
                        }
						address += (uint)zdim.MemoryIncrement.BytesInc;
                    }
				}
            }
			catch(System.Exception e1)
			{
				string str = e1.Message;
			}

            if (iterImg != null)
            {
                iterImg.Dispose();
            }
            return success;
        }
		#endregion
		#region miscellaneous functions

		/// <summary>
		/// Calculates the cropping rectangle in image coordinates for a given roi and image
		/// </summary>
		/// <param name="roi">roi from which the cropping rectangle is calculated</param>
		/// <param name="image">image in which the roi resides</param>
		/// <returns>cropping rectangle in image coordinates</returns>
		
		private RectangleF CalculateCroppingRectangle(
			CommonDataStructures.ROIs.ROI roi,
			IImage image)
		{
			RectangleF cropRect = new RectangleF(0.0f, 0.0f, 0.0f, 0.0f);

			try
			{
				DMDimensionDescription xDim = image.GetImageDescription().GetDimDescription(0);
				DMDimensionDescription yDim = image.GetImageDescription().GetDimDescription(1);

				ScaleTransform scaleTransform = new ScaleTransform();
				scaleTransform.DrawingArea = new RectangleF(0.0f, 0.0f, xDim.NumberOfElements,
					yDim.NumberOfElements);
				scaleTransform.YStart = EnumYOrigin.Bottom;
				scaleTransform.WorldCoordinates = new RectangleF((float)(-xDim.Origin - xDim.Length / 2.0),
					(float)(yDim.Origin - yDim.Length / 2.0), (float)xDim.Length, (float)yDim.Length);

				RectangleF roiRect = roi.TransformedBounds.BoundingRect;
			
				cropRect = scaleTransform.TransWorldToScreen(roiRect);
			
			}
			catch (System.Exception)
			{
			}

			return cropRect;
		}

		#endregion

		#region Helpers

		private void SwitchToImage(int ImageID)
		{
			BackgroundSubFilter.ParameterSet parameters = new BackgroundSubFilter.ParameterSet();
			DMObject dmObject = null;
			try
			{
				dmObject = DataManager.RetrieveImage(ImageID, 2);
			}
			catch (DMException e1)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(e1);
				tracer.Trace();
			}

			if (dmObject != null && dmObject is DMImage)
			{
				this.m_ImageDefn = ProcessControlThreshold.SetUpImageDefinition();
				int nChannels = this.m_ImageDefn.NumChannels;

				this.m_ControlBackgroundSubSubject.BackgroundSubImageDefn.Set(this.m_ImageDefn);

				parameters.ChannelParamsArray = new BackgroundSubFilter.ChannelParams[nChannels];
				
				for (int channel = 0; channel < nChannels; ++channel)
				{
					parameters.ChannelParamsArray[channel].threshold = 0;
				}
			}

			this.m_ControlBackgroundSubSubject.BackgroundSubFilterParameterSet.Set(parameters);
		}
		
		private void UpdateViewer()
		{
			//Set parameter info
			this.m_BackgroundSubFilter.Parameters = this.m_ControlBackgroundSubSubject.BackgroundSubFilterParameterSet.Get();
			
			//Update the right display
			DoubleViewerSubjectNode.Instance.RightDisplay.InputImageStatus.Set(
				(int)DoubleViewerSubjectNode.Instance.RightDisplay.InputImageStatus.Get() + 1);
		}
		
		private void ClearROI()
		{
			ulong id = (ulong) DoubleViewerSubjectNode.Instance.CurrentROISetID.Get();
			ROISet currROISet = CommonDataStructures.ROIs.ROIRepository.Instance.GetROISet(id);
			if (currROISet.Count > 0)
			{
				currROISet.Clear();
				SubjectManager.Update();
			}
		}
		#endregion Helpers
	}
}
