using System;
using System.Windows.Forms;

using VelmeTro;
using VelmeTro.GUI;

using SoftwarePatterns;

using GUISubject.SubjectNodes;
using GUISubject;
using LASLife.Modules;

using System.Xml;
using TaldeVel;
using DoubleViewerSubjectNode = LASLife.Viewer.ViewerControlDouble.SubjectNode;


namespace LASLife.Process
{
	/// <summary>
	/// The ProcessControlThreshold class implements the Control Structure for the Thresholding Operation
	/// </summary>
	public class ProcessControlThreshold : ProcessControlWithViewer
	{
		//############################
		// private data
		//############################

		// member declarations
		SoftwarePatterns.IObserver m_Observer = null;

		/// <summary>
		/// The global subject node containing all entries related to this control.
		/// </summary>
		public class SubjectNode : ProcessControl.SubjectNode
		{
			/// <summary>
			/// Public entry. The Threshold Filter parameter set.
			/// Lower and upper thresholds for each channel.
			/// </summary>
			public SoftwarePatterns.ITSubjectEntry
                <ImageProcessing.ThresholdFilter.ParameterSet> ThresholdFilterParameterSet = null;

			/// <summary>
			/// Public entry. The image definition of the currently selected image.
			/// </summary>
			public SoftwarePatterns.ITSubjectEntry<ImageDefinition> ThresholdImageDefn = null;
 
			/// <summary>
			/// Constructor. Initializes entries of the subnode
			/// </summary>
			public SubjectNode() : base("ProcessControlThreshold")
			{
				// Entries are created here, before the owning control registers its observer on
				// them or hands them to the settings module.
				this.InitializeEntries();
			}

			/// <summary>
			/// Initialize subject node entries
			/// </summary>
			private void InitializeEntries()
			{
				// threshold filter parameters
				ImageProcessing.ThresholdFilter.ParameterSet thresholdParams = new ImageProcessing.ThresholdFilter.ParameterSet();
				// The entries start as an empty parameter set and a blank definition.
				// SwitchToImage replaces both once a DMImage is selected.
				this.ThresholdFilterParameterSet = m_Subject.CreateEntry<ImageProcessing.ThresholdFilter.ParameterSet>
					("ThresholdFilterParameterSet", thresholdParams);

				// current threshold image definition
				ImageDefinition blankImageDefn = new ImageDefinition();
				this.ThresholdImageDefn = m_Subject.CreateEntry<ImageDefinition>("ThresholdImageDefn", blankImageDefn);
			}
		}
		/// <summary>
		/// Owned by this control and disposed in Dispose.
		/// </summary>
		private ProcessControlThreshold.SubjectNode m_ControlThresholdSubject = null;
		
		// GUI module
		private LASLife.Modules.ModuleThresholdFilterSettings m_ModuleThresholdFilterSettings = null;

		// member components
		private ImageProcessing.ThresholdFilter m_ThresholdFilter = null;
		private ProcessFilterProgressAdapter m_ProgressAdapter = null;

		// ImageDefinition cache
		private ImageDefinition m_ImageDefn = null;
		//############################
		// construction / destruction
		//############################
		/// <summary>
		/// Constructor
		/// </summary>
		public ProcessControlThreshold() : base()
		{
			this.Name = "ProcessControlThreshold";

			// create subject node
			m_ControlThresholdSubject = new SubjectNode();

			// create the filter interface
			m_ThresholdFilter = new ImageProcessing.ThresholdFilter();

			// create progress adapter
			m_ProgressAdapter = new ProcessFilterProgressAdapter(m_ThresholdFilter, m_ControlThresholdSubject.Progress);

			// create observer and register subscriptions
			m_Observer = SubjectManager.CreateObserver("ProcessControlThreshold");
			// From here on, changes to the parameter set, the image definition or the selected
			// element reach OnUpdateObserver. The handler ends by calling
			// SubjectManager.Update(m_Observer) to clear the changed flags.
			m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(this.OnUpdateObserver);
			m_Observer.Register(m_ControlThresholdSubject.ThresholdFilterParameterSet);
			m_Observer.Register(m_ControlThresholdSubject.ThresholdImageDefn);
			m_Observer.Register(ExpTreeSubjectNode.Instance.SelectedElementID);

			// create filter settings control panel
			m_ModuleThresholdFilterSettings = new ModuleThresholdFilterSettings (m_ControlThresholdSubject.ThresholdFilterParameterSet, m_ControlThresholdSubject.ThresholdImageDefn);

			// invoke base class initializations
			base.Initialize ("ID_Process_Thresholding",
				m_ControlThresholdSubject, 
				m_ModuleThresholdFilterSettings,
				false, false, true);

			// override the conversion filter attached to the right display zone
			m_Viewer.RightDisplay.ExternalFilter = m_ThresholdFilter;

			// check if the current parameters are valid for processing
			base.Operational = this.VerifyCurrentlySelectedImage();

            // if active, extract the settings of the chosen image
            if (base.Operational)
            {
                // switch viewers to denoted ID and update related entries
                SwitchToImage(ExpTreeSubjectNode.Instance.SelectedElementID.Get());

                // update the viewers
                UpdateViewer();

                // update all nodes
                SubjectManager.Update(m_Observer);
            }
		}

		/// <summary>
		/// Dispose allocated resources
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// invoke base class cleanup
			base.Dispose (disposing);

			// unregister observer & release
			if (m_Observer != null)
			{
				// Detach the handler before disposing the observer so no further update event
				// reaches this control.
				m_Observer.UpdateEvent -= new SoftwarePatterns.ObserverUpdateHandler(this.OnUpdateObserver);
				m_Observer.Dispose();
				m_Observer = null;
			}

			// dispose the subject node
			if (m_ControlThresholdSubject != null)
			{
				// Setting the field to null makes a second Dispose call skip this block.
				m_ControlThresholdSubject.Dispose();
				m_ControlThresholdSubject = null;
			}
		}
		//############################
		// *ProcessControl interface
		//############################
		/// <summary>
		/// Verify the currently active image (main viewer) for an allowed dimension/channel count
		/// </summary>
		/// <returns>True - if succesfully converted into an allowed format, false otherwise.</returns>
		protected override bool VerifyCurrentlySelectedImage()
		{
			// The arguments are the required dimension count and channel count, the same as for
			// the median and correlation panels.
			return VerifyCurrentlySelectedImage(2,1);
		}

		/// <summary>
		/// Override base class method
		/// </summary>
		/// <returns></returns>
		protected override DMImage CreateTempResultImage()
		{
			// Update the filter with Parameters from gui
			m_ThresholdFilter.Parameters = m_ControlThresholdSubject.ThresholdFilterParameterSet.Get();

			// invoke base class implementation
			return CreateTempResultImage(m_ThresholdFilter);

		}	

		/// <summary>
		/// Cancel currently active executions
		/// </summary>
		protected override void Cancel()
		{
			// stop any currently ongoing processes
			m_ThresholdFilter.StopExecution = true;
		}
		/// <summary>
		/// Resets custom parameters to default values.
		/// </summary>
		protected override void Reset()
		{
			// switch to the newly selected image with clean ImageDefinition and pipeline
			SwitchToImage(ExpTreeSubjectNode.Instance.SelectedElementID.Get());

			// update the viewers
			this.UpdateViewer();

            // update all nodes
            SoftwarePatterns.SubjectManager.Update(m_Observer);
			
		}

		/// <summary>
		/// Applies custom parameters for segmentation
		/// </summary>
		protected override void Apply()
		{
			// save new image in datamanager
			Apply("ID_Process_Threshold_Suffix");
		}

		// routine to handle update events
		private void OnUpdateObserver(object sender, System.EventArgs e)
		{
			// if currently selected image ID has changed, react
			if (m_Observer.HasEntryChanged(ExpTreeSubjectNode.Instance.SelectedElementID)) 
			{
				// check if image changed
				base.Operational = this.VerifyCurrentlySelectedImage();
				// update parameters
				if (base.Operational)
				{
					// Parameters are reloaded only for an image that passed verification.
					// Otherwise the previous parameter set and definition stay in place.
					SwitchToImage(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
				}
			}

			// The preview is dropped on every update, not only on a selection change, so any
			// threshold edit rebuilds the right display.
			this.ResetTempResultImage();
			
			// Pushes the current parameter set into the filter before the right display is asked
			// to refresh.
			UpdateViewer();

			// clean-up dirty flags
			SoftwarePatterns.SubjectManager.Update(m_Observer);
		}

		/// <summary>
		/// Sets up GUIThresholdChannels according to currently selected image
		/// </summary>
		/// <param name="ImageID">ID of given image</param>
		private void SwitchToImage(int ImageID)
		{
            // Starts empty. If retrieval fails or the object is not a DMImage, this empty set is
            // still published at the end, while ThresholdImageDefn keeps its previous value.
            ImageProcessing.ThresholdFilter.ParameterSet newParams = new ImageProcessing.ThresholdFilter.ParameterSet();
			DMObject imageObj = null;

			try
			{
				// A DMException is traced and not passed on, leaving imageObj null. Other
				// exception types propagate to the caller.
				imageObj = GUISubject.DataManager.RetrieveImage(ImageID);
			}
			catch (DMException exc)
			{
				// exception during collectImageInfo (generally a problem with the image)
				DebugTracer tracer = new DebugTracer();
				tracer.Write(exc);
				tracer.Trace();
			}

			// check for correct image type
			if (imageObj != null && imageObj is DMImage)
			{
				// The definition is read for the element selected in the experiment tree, not for
				// ImageID. Every caller passes that same selected ID.
				m_ImageDefn = ProcessControlThreshold.SetUpImageDefinition();
				int channelCount = m_ImageDefn.NumChannels;

				// update image input
				m_ThresholdFilter.InputImage = (DMImage) imageObj;

				// update GUI parameters
				newParams.ThresholdArray = new ImageProcessing.ThresholdFilter.Threshold[channelCount];

				// load threshold parameters
				for (int i=0; i<channelCount; i++)
				{
					// Fields are set directly on the array elements, which requires Threshold to
					// be a value type. The defaults are the channel Min and Max, e.g. Min 0 and
					// Max 255 give Lower 0 and Upper 255.
					newParams.ThresholdArray[i].Lower = m_ImageDefn.ChannelLowerThreshold[i];
					newParams.ThresholdArray[i].Upper = m_ImageDefn.ChannelUpperThreshold[i];
				}
				m_ControlThresholdSubject.ThresholdImageDefn.Set(m_ImageDefn);
			}			
			// Published in every case, including when no DMImage was found.
			m_ControlThresholdSubject.ThresholdFilterParameterSet.Set(newParams);
          
		}
		//////////////////////////
		///
		/// Utility Funcitons
		///
		//////////////////////////

		private void UpdateViewer()
		{
			// apply new GUI parameters to filter
			m_ThresholdFilter.Parameters = m_ControlThresholdSubject.ThresholdFilterParameterSet.Get();

			// update the viewer, this causes an updat from threshold settings. to adapt viewer to max image type
			DoubleViewerSubjectNode.Instance.RightDisplay.InputImageStatus.Set(DoubleViewerSubjectNode.Instance.RightDisplay.InputImageStatus.Get() + 1);
		}

		/// <summary>
		/// Convenience overload for the element currently selected in the experiment tree. It is
		/// public static because the correlation panel reuses it.
		/// </summary>
		public static ImageDefinition SetUpImageDefinition()
		{
			int imageID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();

			return ProcessControlThreshold.SetUpImageDefinition(imageID);
		}


		/// <summary>
		/// If the element is missing or not a DMImage, this returns NumChannels 0, null channel
		/// arrays and empty dimension arrays. The default of 1 in nOfChannels is never stored.
		/// </summary>
		public static ImageDefinition SetUpImageDefinition(int nElementID)
		{
			ImageDefinition imgDefn = new ImageDefinition();
			int nOfChannels = 1;

            try
            {
                DMImage Image = null;
                // The element is taken from the factory directly, not through
                // DataManager.RetrieveImage.
                DMObject imageObj = GUISubject.DataManager.Instance.Factory.GetElement(nElementID);
                if (imageObj != null && imageObj is DMImage)
                {
                    Image = (DMImage)imageObj;

                    DMImageDescription imgDescr = Image.GetImageDescription();

                    nOfChannels = imgDescr.NumberOfChannels;
                    imgDefn.NumChannels = nOfChannels;

                    imgDefn.ChannelNames = new string[nOfChannels];
                    imgDefn.ChannelLowerThreshold = new int[nOfChannels];
                    imgDefn.ChannelUpperThreshold = new int[nOfChannels];
                    imgDefn.ChannelBitDepth = new int[nOfChannels];
                    for (int nC = 0; nC < nOfChannels; nC++)
                    {
                        DMChannelDescription chanDescr = imgDescr.GetChannelDescription(nC);
                        // A null channel description leaves that index at 0 and with a null name.
                        if (chanDescr != null)
                        {
                            imgDefn.ChannelBitDepth[nC] = (int)chanDescr.Resolution;
                            imgDefn.ChannelLowerThreshold[nC] = (int)chanDescr.Min;
                            imgDefn.ChannelUpperThreshold[nC] = (int)chanDescr.Max;
                            // Only red, green and blue tags get a name. Every other tag keeps the
                            // empty string.
                            imgDefn.ChannelNames[nC] = "";
                            switch (chanDescr.ChannelTag)
                            {
                                case EChannelTag.EChannelTagRed:
                                    imgDefn.ChannelNames[nC] = "Red";
                                    break;
                                case EChannelTag.EChannelTagGreen:
                                    imgDefn.ChannelNames[nC] = "Green";
                                    break;
                                case EChannelTag.EChannelTagBlue:
                                    imgDefn.ChannelNames[nC] = "Blue";
                                    break;

                                default:
                                    break;
                            }
                        }
                    }
                    int nDimCount = imgDescr.NumberOfDimensions;
                    imgDefn.NumDimensions = nDimCount;
                    imgDefn.ImDimension = new EDimIdentifier[nDimCount];
                    // Holds one element count per dimension, in the same order as ImDimension. For
                    // example, dimensions of 512 and 256 elements give ImSlices {512, 256}.
                    imgDefn.ImSlices = new ulong[nDimCount];
                    for (int nD = 0; nD < nDimCount; nD++)
                    {
                        DMDimensionDescription DimDescr = imgDescr.GetDimDescription(nD);
                        imgDefn.ImDimension[nD] = DimDescr.DimID;
                        imgDefn.ImSlices[nD] = DimDescr.NumberOfElements;
                    }
                }

            }
            catch (Exception exc)
            {
                String errMsg = exc.Message;

                // Any exception from the lookup is passed on to the caller.
                throw exc;
            }

			return imgDefn;
		}

		//headerxml-Datei schreiben
		public static void SetUpImageXMLDefinition(DMImage image)
		{
			// Writes the channel and dimension descriptions as one Image element. Any exception
			// ends the export without reaching the caller.
			int nOfChannels = 1;
			try
			{
				double value; //helper
				// This creates or overwrites the file. A null encoding makes XmlTextWriter write
				// UTF-8.
				XmlTextWriter writer = new XmlTextWriter("d:\\p4rj\\MyImage.xml", null);
				writer.Formatting = Formatting.Indented;
				writer.WriteStartDocument();
				writer.WriteStartElement("Image");	


		
				DMImage Image = image;

				DMImageDescription imgDescr = Image.GetImageDescription();


		
				nOfChannels = imgDescr.NumberOfChannels;
				// Num_Channels is the descriptor count, but Channel elements are written only for
				// non-null descriptions, so there can be fewer of them.
				writer.WriteElementString("Num_Channels", XmlConvert.ToString(nOfChannels));
				for (int nC = 0; nC < nOfChannels; nC++)
				{
					DMChannelDescription chanDescr = imgDescr.GetChannelDescription(nC);
					if (chanDescr != null)
					{
						writer.WriteStartElement("Channel");//Kanaldesc
						// Tags other than red, green, blue and gray write no ChannelName element.
						switch (chanDescr.ChannelTag)
						{
							case EChannelTag.EChannelTagRed:
								writer.WriteElementString("ChannelName", "Red");
								break;
							case EChannelTag.EChannelTagGreen:
								writer.WriteElementString("ChannelName", "Green");
								break;
							case EChannelTag.EChannelTagBlue:
								writer.WriteElementString("ChannelName", "Blue");
								break;
							case EChannelTag.EChannelTagGray:
								writer.WriteElementString("ChannelName", "None");
								break;

						}

						int intValue = (int) chanDescr.Resolution;
						writer.WriteElementString("Resolution", intValue.ToString());

						intValue = (int) chanDescr.Min;
						writer.WriteElementString("Min", intValue.ToString());

						intValue = (int) chanDescr.Max; 
						writer.WriteElementString("Max", intValue.ToString());

						writer.WriteElementString("NameOfMeasuredQuantity", chanDescr.NameOfMeasuredQuantity); 
			
						writer.WriteElementString("Unit", chanDescr.Unit);

						writer.WriteElementString("Mem_Incr_Byte", chanDescr.MemoryOffset.BytesInc.ToString());
						writer.WriteElementString("Mem_Incr_Bit", chanDescr.MemoryOffset.BitInc.ToString());
						writer.WriteElementString("LUT_Name", chanDescr.LUTName);
						writer.WriteElementString("LUT_Inverted", chanDescr.bLUTInverted.ToString());
						writer.WriteEndElement();//Kanaldesc
					}
				}

				int nDimCount = imgDescr.NumberOfDimensions;
		
				for (int nD = 0; nD < nDimCount; nD++)
				{
					writer.WriteStartElement("Dimension");//Dimensiondesc
					DMDimensionDescription DimDescr = imgDescr.GetDimDescription(nD);

					// DimID holds one value, so at most one of these checks writes a Dim_ID.
					// Identifiers not listed write none.
					if (DimDescr.DimID == EDimIdentifier.EDimZ)
					{
						writer.WriteElementString("Dim_ID", "Z");
					}
					if (DimDescr.DimID == EDimIdentifier.EDimTile)
					{
						writer.WriteElementString("Dim_ID", "T");
					}
					if (DimDescr.DimID == EDimIdentifier.EDimDefault)
					{
						writer.WriteElementString("Dim_ID", "void");
					}
					if (DimDescr.DimID == EDimIdentifier.EDimX)
					{
						writer.WriteElementString("Dim_ID", "X");
					}
					if (DimDescr.DimID == EDimIdentifier.EDimY)
					{
						writer.WriteElementString("Dim_ID", "Y");
					}
					if (DimDescr.DimID == EDimIdentifier.EDimLambda)
					{
						writer.WriteElementString("Dim_ID", "Lambda");
					}
					if (DimDescr.DimID == EDimIdentifier.EDimLambdaExcitation)
					{
						writer.WriteElementString("Dim_ID", "LambdaExcitation");
					}
					if (DimDescr.DimID == EDimIdentifier.EDimRotation)
					{
						writer.WriteElementString("Dim_ID", "Rotation");
					}
					string tempStr = DimDescr.NumberOfElements.ToString();

					writer.WriteElementString("Elements", tempStr);

					value = (double) DimDescr.Origin;
					// Uses the current culture, so the decimal separator follows system settings.
					// With a point separator, 0.5 becomes 0.500000.
					tempStr = value.ToString("0.000000");
					writer.WriteElementString("Origin", tempStr);

					value = (double) DimDescr.Length;
					tempStr = value.ToString("0.000000");
					writer.WriteElementString("Length", tempStr);

					DMMemoryIncrement memIncr = DimDescr.MemoryIncrement;

					tempStr = memIncr.BytesInc.ToString();
					writer.WriteElementString("BytesInc", tempStr);

					tempStr = memIncr.BitInc.ToString();
					writer.WriteElementString("BitsInc", tempStr);

					tempStr = DimDescr.Unit;
					writer.WriteElementString("Unit", tempStr);
					writer.WriteEndElement();//Dimensiondesc
				}

				// Closes the Image element opened at the start. WriteEndDocument closes anything
				// still open.
				writer.WriteEndElement();//Image
				writer.WriteEndDocument();

				writer.Flush();
				writer.Close();

			}
			catch (Exception exc)
			{
				String errMsg = exc.Message;

			}
		}

		/// <summary>
		/// Exports the element selected in the experiment tree. A non-image element writes no file.
		/// </summary>
		public static void SetUpImageXMLDefinition()
		{
			try
			{
				DMObject imageObj = GUISubject.DataManager.Instance.Factory.GetElement(ExpTreeSubjectNode.Instance.SelectedElementID.Get());
				if (imageObj != null && imageObj is DMImage)
				{
					SetUpImageXMLDefinition((DMImage)imageObj);
				}

			}
			catch (Exception exc)
			{
				String errMsg = exc.Message;

			}
		}
	}
//==============================================

	public class ImageDefinition: ICloneable
	{
		/// <summary>
		/// All four channel arrays are indexed by channel and sized NumChannels when filled by
		/// SetUpImageDefinition.
		/// </summary>
		public int NumChannels = 0;
		public string [] ChannelNames = null;
		public int [] ChannelBitDepth = null;
		public int [] ChannelLowerThreshold = null;
		public int [] ChannelUpperThreshold = null;

		/// <summary>
		/// ImDimension and ImSlices are indexed by dimension and sized NumDimensions. They start
		/// empty rather than null.
		/// </summary>
		public int NumDimensions = 0;
		public EDimIdentifier [] ImDimension = new EDimIdentifier[0];
		public ulong [] ImSlices = new ulong[0];
		
		/// <summary>
		/// Copies element by element into new arrays sized by the count fields, so the source
		/// arrays must be at least that long. A count of 0 yields empty arrays, never null.
		/// </summary>
		public object Clone()
		{
			ImageDefinition imageDefn = new ImageDefinition();

			imageDefn.NumChannels = this.NumChannels;
			imageDefn.ChannelNames = new string[this.NumChannels];
			imageDefn.ChannelBitDepth = new int[this.NumChannels];
			imageDefn.ChannelLowerThreshold = new int[this.NumChannels];
			imageDefn.ChannelUpperThreshold = new int[this.NumChannels];
			for (int i=0; i<this.NumChannels; i++)
			{
				imageDefn.ChannelNames[i] = this.ChannelNames[i];
				imageDefn.ChannelBitDepth[i] = this.ChannelBitDepth[i];
				imageDefn.ChannelLowerThreshold[i] = this.ChannelLowerThreshold[i];
				imageDefn.ChannelUpperThreshold[i] = this.ChannelUpperThreshold[i];
			}

			imageDefn.NumDimensions = this.NumDimensions;
			imageDefn.ImDimension = new EDimIdentifier[this.NumDimensions];
			imageDefn.ImSlices = new ulong[this.NumDimensions];
			for (int j=0; j<this.NumDimensions; j++)
			{
				imageDefn.ImDimension[j] = this.ImDimension[j];
				imageDefn.ImSlices[j] = this.ImSlices[j];
			}

			return imageDefn;
		}
		public ImageDefinition()
		{
		}
	}
}
