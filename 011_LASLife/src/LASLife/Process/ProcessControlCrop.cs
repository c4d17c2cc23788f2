/*
 * Drives the crop tool inside a single-viewer process control. A nested subject node holds the
 * crop parameters, the image definition and the module size, and three observers keep the
 * parameters in step with the rest of the application. The general observer reacts to a newly
 * selected image by rebuilding the definition and full-range parameters, and to any parameter
 * change by discarding the cached result. The dimensions observer copies active channels and slice
 * positions from the viewer, and the ROI observer turns the first crop ROI into start and stop
 * ranges for the first two dimensions. CreateTempResultImage runs CropTool on the selected image
 * with those parameters, and Apply saves the result and empties the crop ROI set.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using GUISubject;
using ResLibrary;
using LASLife.Viewer;
using SoftwarePatterns;
using VelmeTro.GUI;
using ImageConversion;
using ImageProcessing;
using GUISubject.SubjectNodes;
using GUISubject.Interfaces;
using TaldeVel;
using CommonDataStructures.ROIs;
using CommonDataStructures;
using LASLife.Modules;
using LASAF.Common;

namespace LASLife.Process
{
	/// <summary>
	/// ProcessControl for cropping.
	/// </summary>
	public class ProcessControlCrop : ProcessControlWithSingleViewer
	{
		public class SubjectNode : ProcessControl.SubjectNode {
			public ITSubjectEntry<CropTool.ParameterSet> CropParameterSet;
			public ITSubjectEntry<ImageDefinition>       CropImageDefn;
			public ITSubjectEntry<int>                   CropModuleSize;

			/// <summary>
			/// The entries are created with defaults, an empty parameter set, an empty image
			/// definition and a module size of 0. The constructor of the outer class replaces the
			/// first two right away.
			/// </summary>
			public SubjectNode() : base("ProcessControlCrop") {
				InitializeEntries();
			}

			private void InitializeEntries() {
				CropParameterSet = m_Subject.CreateEntry<CropTool.ParameterSet>("CropParameterSet", new CropTool.ParameterSet());
				ImageDefinition imageDefinition = new ImageDefinition();
				CropImageDefn = m_Subject.CreateEntry<ImageDefinition>("CropImageDefn", imageDefinition);
				CropModuleSize = m_Subject.CreateEntry<int>("CropModuleSize",0);
			}
		}

		//---
		private            IObserver          m_Observer;
		/// <summary>
		/// This observer watches viewer entries, whereas m_Observer watches the crop subject and
		/// the selected element.
		/// </summary>
		private            IObserver          m_ObserverDimensions;
		protected          IObserver          m_ObserverROI;
		protected          ITSubjectEntry<ObjectChangeDescription> m_EntryROISet;
		private            SubjectNode        m_ControlCropSubject;
		private            ROISet             m_ROISet;

		//---
		private ModuleCrop                    m_ModuleCrop;
		private CropTool                      m_CropTool;
        /// <summary>
        /// The array sizes in every parameter set are taken from this definition, so it must be set
        /// before SetUpParameterSet runs.
        /// </summary>
        private                  ImageDefinition              m_ImageDefn;

		public ProcessControlCrop()
		{
			Name = "ProcessControlCrop";
            
			m_ControlCropSubject = new SubjectNode();
			// The tool reports progress through the subject node's Progress entry, so the node has
			// to exist first.
			m_CropTool = new CropTool(m_ControlCropSubject.Progress);

			//create general observer for ProcessControlCrop
			m_Observer = SubjectManager.CreateObserver("ProcessControlCrop");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(m_ControlCropSubject.CropParameterSet);
			m_Observer.Register(m_ControlCropSubject.CropImageDefn);
			m_Observer.Register(m_ControlCropSubject.CropModuleSize);
			m_Observer.Register(ExpTreeSubjectNode.Instance.SelectedElementID);
            
            //create observer to synchronize settings from the viewer
            m_ObserverDimensions = SubjectManager.CreateObserver("Dimensions", EObserverUpdate.eInstant);
            m_ObserverDimensions.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserverDimensions);
            // channel registration
            m_ObserverDimensions.Register(m_ViewerSubject.ActiveChannels);
            m_ObserverDimensions.Register(m_ViewerSubject.SplitRGBChannels);
            m_ObserverDimensions.Register(m_ViewerSubject.CurrentDimPositions);

			// create subject for the ROI-Repository, register entry
			m_ROISet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_Crop);
			m_EntryROISet = m_ROISet.SubjectEntry;
			m_ObserverROI = SubjectManager.CreateObserver("ProcessControlCropROI");
			m_ObserverROI.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserverROI);
			m_ObserverROI.Register(m_EntryROISet);

			// image defintion
			m_ImageDefn = ProcessControlThreshold.SetUpImageDefinition();
			m_ControlCropSubject.CropImageDefn.Set(m_ImageDefn);
			//initialize parameter set
			CropTool.ParameterSet parameters = m_ControlCropSubject.CropParameterSet.Get();
			SetUpParameterSet(parameters);
			m_ControlCropSubject.CropParameterSet.Set(parameters);
            
			InitControl();

			// Operational stays false until the selected element yields an image that passes the
			// check.
			Operational = VerifyCurrentlySelectedImage();
        }
        
        private void SetUpParameterSet(CropTool.ParameterSet oParams)
        {
            // Every array is replaced, so earlier crop ranges are lost, with one channel flag per
            // channel and one slot per dimension.
            oParams.UseChannel = new bool[m_ImageDefn.NumChannels];
            oParams.CurrentPos = new uint[m_ImageDefn.NumDimensions];
            oParams.StartDim = new ulong[m_ImageDefn.NumDimensions];
            oParams.StopDim = new ulong[m_ImageDefn.NumDimensions];
            oParams.EveryDim = new ulong[m_ImageDefn.NumDimensions];
            oParams.UseEveryDim = new bool[m_ImageDefn.NumDimensions];
            oParams.SplitRGB = m_ViewerSubject.SplitRGBChannels.Value;
            
            uint uiActiveBitField = m_ViewerSubject.ActiveChannels.Get();
            for( int i = 0 ; i < m_ImageDefn.NumChannels && i < oParams.UseChannel.Length ; i++ )
            {
                // Bit i of the active-channel field enables channel i. For example, a field of 5
                // (binary 101) with three channels gives true, false, true.
                if( ( uiActiveBitField & ( 1 << i ) ) != 0 )
                {
                    oParams.UseChannel[i] = true;
                }
                else
                {
                    oParams.UseChannel[i] = false;
                }
            }
            for( int i = 0 ; i < m_ImageDefn.NumDimensions ; i++ )
            {
                // Ranges are 1-based and inclusive, so start 1 and stop ImSlices[i] cover the full
                // dimension, and a step of 1 keeps every element.
                oParams.StartDim[i] = 1;
                oParams.StopDim[i] = m_ImageDefn.ImSlices[i];

                oParams.EveryDim[i] = 1;
                oParams.UseEveryDim[i] = true;
            }
        }


		/// <summary>
		/// initializes the ProcessControl
		/// </summary>
		private void InitControl()
		{
			m_ModuleCrop = new ModuleCrop(m_ControlCropSubject.CropParameterSet ,m_ControlCropSubject.CropImageDefn ,m_ControlCropSubject.CropModuleSize);
			// The flags enable zoom and the ROI buttons on the viewer.
			Initialize("ID_Process_Crop", m_ControlCropSubject, m_ModuleCrop, EViewerControlSingleFlags.eZoomEnabled | EViewerControlSingleFlags.eShowROIButtons, false, true);

			// set only one observer to listen for ROIChange
			m_ViewerSubject.CurrentROISetID.Set(ROIRepository.ROISetID_Crop);

			//--- display decorators for Crop
			Viewer.Decorator.DecoratorROI decoROI;
			decoROI = new Viewer.Decorator.DecoratorROI(m_Viewer.Display
				, this.m_ViewerSubject
				, m_ViewerSubject.Display);
			m_Viewer.Display.EventProxy.RegisterDecoratorWithEventSet(decoROI, EDecoratorEventSet.eMouse | EDecoratorEventSet.eKeyboard | EDecoratorEventSet.ePainting);
			// It watches this tool's viewer subject, so it goes with the viewer's display.
			m_Viewer.Display.EventProxy.AssumeOwnershipOf(decoROI);
		}

		/// <summary>
		/// method that is called when the controls are disposed.
		/// This method will only be called, when the caller Dispose() explicitly,
		/// because this class is not the parent of any control inside it.
		/// The container wich contains the controls will be disposed by its parent.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The base is disposed first. Then each observer is unhooked, disposed and set to
			// null, so a second call to Dispose skips it.
			base.Dispose(disposing);

			//1.unregister ObserverObserver
			if (m_Observer != null)
			{
				m_Observer.UpdateEvent -= OnUpdateObserver;
				m_Observer.Dispose();
				m_Observer = null;
			}

            if (m_ObserverDimensions != null)
            {
                m_ObserverDimensions.UpdateEvent -= OnUpdateObserverDimensions;
                m_ObserverDimensions.Dispose();
                m_ObserverDimensions = null;
            }
            
			if (m_ObserverROI != null)
			{
				m_ObserverROI.UpdateEvent -= OnUpdateObserverROI;
				m_ObserverROI.Dispose();
				m_ObserverROI = null;
			}

			if (m_ControlCropSubject != null)
			{
				m_ControlCropSubject.Dispose();
				m_ControlCropSubject = null;
			}
		}
        
        protected override bool VerifyCurrentlySelectedImage()
        {
            // Requires the selected image to pass the filter check with 2 dimensions and 1
            // channel.
            return VerifyCurrentlySelectedImage(2/*requiredDimensions*/, 1 /*requiredChannels*/);
        }
        
        protected override bool VerifyCurrentlySelectedImage(int requiredDimensionCount, int requiredChannelCount)
        {
            bool imageIsValid = false;

			DMImage image = GUISubject.DataManager.RetrieveImage( ExpTreeSubjectNode.Instance.SelectedElementID.Get());
			if( image != null )
			{
				// If no image is retrieved for the selected element, the result stays false.
				imageIsValid = ImageProcessing.Filter.VerifyImage( image, requiredDimensionCount, requiredChannelCount );
			}
			return imageIsValid;
		}
		
		protected override DMImage CreateTempResultImage()
		{
			DMImage result = null;

			//get image from data manager
			DMObject element = null;
			// A DMException is only traced, so the method returns null and does not throw.
			try
			{
				element = GUISubject.DataManager.Instance.Factory.GetElement(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
			}
			catch (DMException e)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(e);
				tracer.Trace();
			}

			if (element != null && element is DMImage)
			{
				//set image and parameters for crop threshold component
				m_CropTool.InputImage = (DMImage)element;
				// The tool receives the current parameter set from the subject at call time, so
				// each run reflects the latest ROI and channel state.
				m_CropTool.ParamSet = m_ControlCropSubject.CropParameterSet.Get();

				//generate crop output image
				m_CropTool.GenerateOutputData();
				result = m_CropTool.OutputImage;
			}

			return result;
        }
        
		protected override void Cancel()
		{
			// Only raises the tool's stop flag; it does not wait for the tool.
			m_CropTool.StopExecution = true;
		}

		protected override void Reset()
		{
            //set splitRGB to false
			m_ViewerSubject.SplitRGBChannels.Value = false;
            //set default cropping Parameters
            CropTool.ParameterSet parameters = new CropTool.ParameterSet();
            SetUpParameterSet(parameters);
            
            uint uiActiveBitField = m_ViewerSubject.ActiveChannels.Get();
            for( int i = 0 ; i < m_ImageDefn.NumChannels && i < parameters.UseChannel.Length ; i++ )
            {
                if( ( uiActiveBitField & ( 1 << i ) ) != 0 )
                {
                    parameters.UseChannel[i] = true;
                }
                else
                {
                    parameters.UseChannel[i] = false;
                }
            }
            // Unlike SetUpParameterSet, Reset also copies the viewer's current slice positions, up
            // to the shorter of the two arrays.
            int[] positions = m_ViewerSubject.CurrentDimPositions.Get();
            for( int i = 0 ; i < positions.Length && i < parameters.CurrentPos.Length ; i++ )
            {
                parameters.CurrentPos[i] = (uint) positions[i];
            }
            m_ControlCropSubject.CropParameterSet.Set(parameters);
            //notify observers
            SubjectManager.Update();
        }

		protected override void Apply()
		{
            //apply (save) image 
            Apply("ID_ImageSuffix_Crop");
            //clear ROIs
            ulong roiID = ROIRepository.ROISetID_Crop;
			// The crop ROIs are emptied only after the save has run, so the next crop starts
			// without the old rectangle.
			ROISet roiSet = ROIRepository.Instance.GetROISet(roiID);
			if (roiSet != null)
			{
				roiSet.Clear();
            }


		}

		private void OnUpdateObserver(object sender, EventArgs e)
		{
			bool dataChanged = false;
			// A new selection counts as a data change and already resets the result. The parameter
			// check below runs only when the selection is unchanged.
			if (m_Observer.HasEntryChanged(ExpTreeSubjectNode.Instance.SelectedElementID))
			{
				//selected image has changed: reset TempResultImage in DataManager
				ResetTempResultImage();
				//check if new selected image is valid
				Operational = VerifyCurrentlySelectedImage();
				//switch image
				SwitchToImage(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
				dataChanged = true;
			}
			if (!dataChanged)
			{
				//parameters have changed, result image must be recalculated
				dataChanged = m_Observer.HasEntryChanged(m_ControlCropSubject.CropParameterSet); 
			}
			if(dataChanged)
			{
				//reset result image in dataManager, so it must be recalculated the next time it is requested
				ResetTempResultImage();
			}

			// The module size is checked on its own, because a layout change does not require
			// recalculating the result.
			if (m_Observer.HasEntryChanged(m_ControlCropSubject.CropModuleSize))
			{
				//the size of the module has changed, rearrange the controls on the viewer
				RearrangeChildControls();
			}
		}
        
        protected virtual void OnUpdateObserverROI(object sender, EventArgs e)
        {
            if (m_ObserverROI.HasEntryChanged(m_EntryROISet))
            {
                // Reads the viewer's current ROI set, which InitControl fixed to the crop set.
                ulong roiID = m_ViewerSubject.CurrentROISetID.Get();

                ROISet roiSet = ROIRepository.Instance.GetROISet(roiID);

                CropTool.ParameterSet parameters = m_ControlCropSubject.CropParameterSet.Get();

				//get image from data manager
				DMObject element = null;
				try
				{
					element = GUISubject.DataManager.Instance.Factory.GetElement(ExpTreeSubjectNode.Instance.SelectedElementID.Get() );
				}
				catch (DMException e1)
				{
					DebugTracer tracer = new DebugTracer();
					tracer.Write(e1);
					tracer.Trace();
				}

				if ( element != null && element is DMImage)
                {
                    // Only the first ROI in the set defines the crop.
                    if (roiSet.Count > 0)
                    {
                        // For example, a rectangle with Left 10.7 and Width 50.2 truncates to a
                        // start of 10 and a length of 50, which gives a stop of 59. A zero
                        // rectangle is clamped to start 1 and length 1, a single pixel in the
                        // corner.
                        RectangleF rectCrop = CalculateCroppingRectangle((ROI)roiSet[0], (DMImage)element);
						uint uiStartX = (uint)(rectCrop.Left);
						if (uiStartX < 1)
						{
							uiStartX = 1;
						}
						uint uiStartY = (uint)(rectCrop.Top);
						if (uiStartY < 1)
						{
							uiStartY = 1;
						}
						uint uiLength = (uint)(rectCrop.Width);
						if (uiLength < 1)
						{
							uiLength = 1;
						}
						// Length and height are clamped to the image size in dimensions 0 and 1.
						if (uiLength > (uint)m_ImageDefn.ImSlices[0])
						{
							uiLength = (uint)m_ImageDefn.ImSlices[0];
						}
						uint uiHeight = (uint)(rectCrop.Height);
						if (uiHeight < 1)
						{
							uiHeight = 1;
						}
						if (uiHeight > (uint)m_ImageDefn.ImSlices[1])
						{
							uiHeight = (uint)m_ImageDefn.ImSlices[1];
						}
						parameters.StartDim[0] = uiStartX;
						// Stop is start plus length minus one, so a clamped length can still place stop past
						// the image edge when start is above 1.
						parameters.StopDim[0] = uiStartX + uiLength - 1;
						parameters.StartDim[1] = uiStartY;
						parameters.StopDim[1] = uiStartY + uiHeight - 1;
						// A step larger than the new extent is reset to 1. For example, a step of
						// 4 over a length of 3 becomes 1.
						if (uiLength < parameters.EveryDim[0])
                        {
                            parameters.EveryDim[0] = 1;
                        }
						if (uiHeight < parameters.EveryDim[1])
                        {
                            parameters.EveryDim[1] = 1;
                        }
					}
                    else
                    {
						// With no ROI left, dimensions 0 and 1 return to their full range; any
						// other dimensions keep their values.
						parameters.StartDim[0] = 1;
						parameters.StopDim[0] = m_ImageDefn.ImSlices[0];
						parameters.StartDim[1] = 1;
						parameters.StopDim[1] = m_ImageDefn.ImSlices[1];
                    }
                    // The updated set is stored and SubjectManager.Update is called, which can in
                    // turn invalidate the cached result through m_Observer.
                    m_ControlCropSubject.CropParameterSet.Set(parameters);
                    //notify observers
                    SubjectManager.Update();
                }
            }
        }

		/// <summary>
		/// switches to a image identified by image ID
		/// sets up imageDefinition and parameters for ProcessControl
		/// </summary>
		/// <param name="ImageID"></param>
		private void SwitchToImage(int ImageID)
		{
			DMObject element = null;
			try
			{
				element = GUISubject.DataManager.RetrieveImage(ImageID, 2);
			}
			catch (DMException e)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(e);
				tracer.Trace();
			}
			if( element != null && element is DMImage)
			{
                // The definition comes from ProcessControlThreshold.SetUpImageDefinition and not
                // from the retrieved element, which only has to be a DMImage.
                m_ImageDefn = ProcessControlThreshold.SetUpImageDefinition();
				m_ControlCropSubject.CropImageDefn.Set(m_ImageDefn);
				// The definition is published and observed before the parameter set, so that the
				// arrays sized from it arrive second.
				SubjectManager.Update(m_Observer);
				// A fresh parameter set discards the previous image's crop ranges and steps.
				CropTool.ParameterSet parameters = new CropTool.ParameterSet();
				SetUpParameterSet(parameters);
				m_ControlCropSubject.CropParameterSet.Set(parameters);
				SubjectManager.Update(m_Observer);
			}
		}

		/// <summary>
		/// convenience method to calculate cropping Bounds from a RoI in screen coordinates
		/// </summary>
		/// <param name="roi">selected region of interest</param>
		/// <returns>bounds of the crop Threshold area in imageCoordinates</returns>
		private RectangleF CalculateCroppingRectangle(ROI roi, IImage image)
		{
			RectangleF rectangle = new RectangleF( 0, 0, 0, 0 );

			//coordinate system of the crop tool is completely different to the other ones used.
			// -> transformations must be done manually...
            try
            {
				DMDimensionDescription dim0 = image.GetImageDescription().GetDimDescription(0);
				DMDimensionDescription dim1 = image.GetImageDescription().GetDimDescription(1);
				ScaleTransform cropTransformation = new ScaleTransform();
				// The drawing area is measured in elements, so screen coordinates from the
				// transform are pixel positions in the image.
				cropTransformation.DrawingArea = new RectangleF( 0, 0, dim0.NumberOfElements, dim1.NumberOfElements );
                cropTransformation.YStart = EnumYOrigin.Top;
                // The world rectangle is taken from each dimension's Origin and Length; the x term
                // negates Origin while the y term does not.
                cropTransformation.WorldCoordinates = new RectangleF((float)(-dim0.Origin - dim0.Length / 2), (float)(dim1.Origin - dim1.Length / 2), (float)dim0.Length, (float)dim1.Length);

                rectangle = cropTransformation.TransWorldToScreen(roi.TransformedBounds.BoundingRect);

            }
			catch(Exception)
			{
				// do nothing, roi has no valid bounds. Leave 0,0,0,0 rectangle
			}
			return rectangle;
		}

		/// <summary>
		/// notification from GUISubject.ObserverViewer and reaction on notification change
		/// </summary>
		private void OnUpdateObserverDimensions(object sender, System.EventArgs e)
		{
            try
            {
                if (m_ObserverDimensions.HasEntryChanged(m_ViewerSubject.ActiveChannels))
                {
                    // For an RGB image whose channels are not split, one active bit covers three
                    // consecutive channels.
                    int iDivider = 1;
                    if (m_ViewerSubject.IsRGBImage.Value && !m_ViewerSubject.SplitRGBChannels.Value)
                    {
                        iDivider = 3;
                    }
                    uint uiActiveBitField = m_ViewerSubject.ActiveChannels.Get();
                    CropTool.ParameterSet parameters = m_ControlCropSubject.CropParameterSet.Get();
                    parameters.SplitRGB = m_ViewerSubject.SplitRGBChannels.Value;
                    for (int i = 0; i < m_ImageDefn.NumChannels && i < parameters.UseChannel.Length; i++)
                    {
						// For example, with a divider of 3, channel 4 gives 4/3, which truncates
						// to 1 and reads bit 1. A field of 2 with six channels therefore enables
						// channels 3, 4 and 5.
						if ((uiActiveBitField & (1 << (int)((float)i/(float)iDivider))) != 0)
						{
                            parameters.UseChannel[i] = true;
                        }
                        else
                        {
                            parameters.UseChannel[i] = false;
                        }
                    }
                    m_ControlCropSubject.CropParameterSet.Set(parameters);
                }
                if (m_ObserverDimensions.HasEntryChanged(m_ViewerSubject.CurrentDimPositions))
                {
                    int[] newPositions = m_ViewerSubject.CurrentDimPositions.Get();
                    CropTool.ParameterSet parameters = m_ControlCropSubject.CropParameterSet.Get();
                    // Positions are copied up to the shorter of the viewer array and the parameter
                    // array.
                    for (int i = 0; i < newPositions.Length && i < parameters.CurrentPos.Length; i++)
                    {
                        parameters.CurrentPos[i] = (uint)newPositions[i];
                    }
                    m_ControlCropSubject.CropParameterSet.Set(parameters);
                }
            }
            catch (Exception exception)
            {
                string Message = exception.Message;
                throw (exception);
            }
        }

        /// <summary>
        /// resets the currently drawn ROI
        /// </summary>
        private void ClearROI()
        {
			//make currently selected roiSet empty
			ulong roiID = m_ViewerSubject.CurrentROISetID.Get();
			ROISet roiSet = ROIRepository.Instance.GetROISet(roiID);

            // Clears and notifies only when the set has ROIs, so an empty set sends no update.
            if(roiSet.Count > 0)
            {
				roiSet.Clear();
				SubjectManager.Update();
			}
		}
	}
}
