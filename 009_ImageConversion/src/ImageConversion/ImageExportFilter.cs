/*
 * Exports image data from a data-model tree to picture files, one per frame or per channel, plus
 * one XML file per image. Save picks the path from the source's type: a single image, or an
 * experiment or collection walked recursively, with each child image getting a unique name. While
 * recursing, m_outputFolder and m_imageName hold state shared by the whole walk; nested levels
 * extend them as subfolders or name prefixes. SaveImage loops over frames and hands each to the
 * delegate chosen by GetSaveImageHandler. A cancel flag set by a dialog or an error stops every
 * pending loop. RawExportFilter instead streams raw frame memory into a single file through
 * DimensionFilter callbacks.
 */
namespace ImageConversion {
	using System;
	using System.IO;
	using System.Collections;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Windows.Forms;

	using ResLibrary;
	using VelmeTro.GUI;
	using SoftwarePatterns;
	using CommonDataStructures;
	using CommonDataStructures.Attachments;
	using CommonDataStructures.ROIs;
	using VelmeTro.Win32;

	using TaldeVel;

	using ImageProcessing;

	using Quantification.GraphicsObjects;

	/// <summary>
	/// Base exporter; subclasses supply m_fileExtension, the codec and encoder parameters, and may
	/// override Save or GetSaveImageHandler.
	/// </summary>
	public class ImageExportFilter : ImageFilter, IDisposable {

		protected BitmapFilter m_bitmapConverter;
		protected Bitmap       m_bitmap;

		/// <summary>
		/// Naming data for one dimension above X and Y; accumulatedLength is the product of the
		/// element counts of all lower such dimensions, so a frame index divided by it gives this
		/// dimension's position.
		/// </summary>
		protected struct DimInfo {
			public string dimName;
			public ulong dimLength;
			public ulong accumulatedLength;
			public string ToStringFormat;
		}
		/// <summary>
		/// Filled by GetDimensionalInfo for the current image; index 0 is image dimension 2.
		/// </summary>
		protected DimInfo[] m_dimInfo;

		/// <summary>
		/// Timestamps of the current image, read by the marker drawing in both save handlers by
		/// frame and channel index.
		/// </summary>
		protected ArrayList m_imageTimes = null;

		protected DMObject m_imageSource;

		protected ImageCodecInfo m_imageCodecInfo;
		protected Encoder        m_encoder;
		protected EncoderParameter   m_encoderParameter;
		protected EncoderParameters  m_encoderParameters;

		protected string  m_fileExtension = "";
		protected string  m_outputFolder  = "";
        protected string  m_imageName     = ""; // whitout slashes
		protected bool    m_overlayImages = true;
		protected bool    m_useDirectories = true;
		/// <summary>
		/// Running progress fraction for the current image, raised by m_ManagedProgressStep (one
		/// over the frame count) per frame.
		/// </summary>
		protected double  m_ManagedProgress = 0;
		protected double  m_ManagedProgressStep = 1;
		protected ITSubjectEntry<double> m_progressDisplay;
		protected delegate void  SaveImageHandler(IImage image, string fileName, int frameNumber);
		/// <summary>
		/// Set at the start of each Save so that a change to UseOverlay takes effect on the next
		/// export.
		/// </summary>
		protected SaveImageHandler m_ImageSaver;

		/// <summary>
		/// GraphicsObjectBase instances built from stored annotations, owned here and disposed when
		/// rebuilt or in Dispose.
		/// </summary>
		protected ArrayList m_roiGraphics = new ArrayList();
		protected Markers.ExportMarkers m_exportMarkerEntries;
		protected bool m_useStoredAnnotations = false;
		protected bool m_useShowMarkers       = true;

		/// <summary>
		/// Once set, it is never cleared in the code shown here, so every later overwrite check
		/// fails and every frame and child loop exits.
		/// </summary>
		protected bool m_CancelPressed    = false;
		/// <summary>
		/// Set by a Yes answer so later existing files are overwritten without asking; SaveImage
		/// resets it at the start of each image's frames.
		/// </summary>
		protected bool m_OverrideFiles    = false;

		// ------------------------------------------------------
		// property members
		// ------------------------------------------------------

		public ArrayList FilterPlugins = new ArrayList();

		public string OutputFolder {
			get { return this.m_outputFolder; }
			set { this.m_outputFolder = value; }
		}

		public string ImageName {
			get { return m_imageName; }
			set { m_imageName = value; }
		}

		public DMObject ImageSource {
			get { return this.m_imageSource; }
			set { this.m_imageSource = value; }
		}

		public bool UseOverlay {
			get { return m_overlayImages; }
			set { m_overlayImages = value; }
		}

		public bool UseDirectories {
			get { return m_useDirectories; }
			set { m_useDirectories = value; }
		}

		/// <summary>
		/// Write-only: each assignment adds the list to the export markers instead of replacing
		/// earlier entries.
		/// </summary>
		public ArrayList MarkerEntries {
			set { m_exportMarkerEntries.Add(value); }
		}

		public bool UseStoredAnnotations {
			set { m_useStoredAnnotations = value; }
		}

		// ------------------------------------------------------
		// functions
		// ------------------------------------------------------
		public ImageExportFilter() : base() {
			this.m_bitmapConverter = new BitmapFilter();
			m_exportMarkerEntries = new Markers.ExportMarkers();
		}


		/// <summary>
		/// Overlay mode writes one composite file per frame; otherwise each channel gets its own
		/// file.
		/// </summary>
		protected virtual SaveImageHandler GetSaveImageHandler() {
			if (m_overlayImages) {
				return new SaveImageHandler(this.SaveOverlayedImage);
			}
			return new SaveImageHandler(this.SaveDiscreteImage);
		}

		public virtual void Save(ITSubjectEntry<double> progressDisplay) {

			// The handler and progress sink must be set before any SaveImage call, which uses
			// both.
			m_ImageSaver     = GetSaveImageHandler();
			m_progressDisplay = progressDisplay;

			// Clearing the name prefix makes top-level names start from the source or child names.
			m_imageName = "";
			DirectoryInfo directoryInfo = new DirectoryInfo(this.m_outputFolder);
			if (!directoryInfo.Exists) 
				directoryInfo.Create();

			// Sources of any other type write nothing beyond the created output folder.
			if (this.m_imageSource is DMImage) {
				this.SaveImage((DMImage) m_imageSource, m_imageSource.Name);
				return;
			}
			if (this.m_imageSource is DMExperiment) {
				this.SaveExperiment((DMExperiment) m_imageSource);
				return;
			}
			if (this.m_imageSource is DMCollection) {
				this.SaveCollection((DMCollection) m_imageSource, m_imageSource.Name);
				return;
			}
		}

		/// <summary>
		/// Splits a linear frame index into positions along dimensions 2 and above, dimension 2
		/// varying fastest. Example with dimension 2 of 3 elements and dimension 3 of 4: baseFactor
		/// starts at 12; for frame 7, dimension 3 gives 12/4=3, 7/3=2, rest 1; dimension 2 gives 1,
		/// 1/1=1; reversed result is [1, 2].
		/// </summary>
		private ArrayList CreateDimPositions(DMImage Img, long frameNumber) {
			DMImageDescription dimIDesc = Img.GetImageDescription();
			long baseFactor = 1;
			int i = 0;
			for (i=2;i<dimIDesc.NumberOfDimensions;i++)
				baseFactor *= (long)dimIDesc.GetDimDescription(i).NumberOfElements;
			ArrayList result = new ArrayList();
			long frameRest = frameNumber;
			for (i=dimIDesc.NumberOfDimensions-1;i>=2;i--) {
				DMDimensionDescription Dim = dimIDesc.GetDimDescription(i);
				
				baseFactor = baseFactor/ (long)Dim.NumberOfElements;
				long rel = frameRest / baseFactor;
				result.Add(rel);
				frameRest -= rel * baseFactor;
			}
			// Positions are collected from the highest dimension down, so reversing puts dimension
			// 2 at index 0.
			result.Reverse();

			return result;
		}

		/// <summary>
		/// Returns whether the file may be written. No skips just this file; Cancel also sets the
		/// cancel flag, which stops the remaining frames and children.
		/// </summary>
		protected bool CheckFileOverwrite(string FileName) {
			if (m_CancelPressed)
				return false;
			if (m_OverrideFiles)
				return true;
			if (!File.Exists(FileName))
				return true;
			DialogResult def = RALVONOMessageBox.Show(FileName + " " + ResObj.Instance.GetString("ID_AviExportFilter_MsgBox_FileExist"),
				"LAS AF",
				MessageBoxButtons.YesNoCancel);
			if (def == DialogResult.Yes) {
				m_OverrideFiles = true;
				return true;
			}
			if (def == DialogResult.Cancel){
				m_CancelPressed = true;
			}
			return false;		
		}

		/// <summary>
		/// Builds the per-frame caption for the markers, one line per dimension above X and Y, with
		/// physical values scaled to µm, nm or seconds; dimension types not listed add nothing. On
		/// a DMException the caption is empty.
		/// </summary>
		protected string CreateFrameDescription(DMImage image, long exposureNumber) {
			string result = "";
			try {
				DMImageDescription dimIDesc = image.GetImageDescription();

				// The first timestamp is the zero point, so times print relative to the image's
				// first frame.
				ArrayList timeList = image.GetTimeStampList(0, new Hashtable(), EDimIdentifier.DimTime);
				// time as get by LAS AF is the start time (Timestamp / 2 from the attachments)
				DateTime zeroTime = DateTime.MinValue;
				if (timeList.Count > 0) {
					zeroTime = (DateTime) timeList[0];
				}

				long frameNumber = exposureNumber;
				ArrayList dimPositions = this.CreateDimPositions(image, frameNumber);
				for (int i=2;i<dimIDesc.NumberOfDimensions;i++) {
					string tmp = "";
					// using tag-names to build header / frame enumeration!
					DMDimensionDescription dim = dimIDesc.GetDimDescription(i);
					long rel = (long) dimPositions[i-2];
					// A dimension with several elements but no physical length shows its 1-based
					// index, so position 0 prints as pos=1.
					if (dim.NumberOfElements > 1 && dim.Length == 0) {
						tmp = string.Format(" {1} pos={0}\r\n", (rel+1).ToString(), dim.DimensionTag);
						result += tmp;
						continue;
					}
					double dimValue = dim.GetPhysicalValueOfElement((uint)rel);
					switch (dim.DimID) {
						case EDimIdentifier.DimZ: 
							dimValue *= 1e6; // scale to µm
							tmp = string.Format(" {1}={0}µm\r\n", dimValue.ToString("0.0"), dim.DimensionTag);
							break;
						case EDimIdentifier.DimWavelength:
						case EDimIdentifier.DimEmissionWavelength: 
							dimValue *= 1e9; // scale to nm
							tmp = string.Format(" {1}={0}nm\r\n", dimValue.ToString("0"), dim.DimensionTag);
							break;
						case EDimIdentifier.DimTime:
							// Real timestamps are used only when there is one per element of the
							// time dimension; otherwise the dimension's own physical value is
							// printed.
							if (rel < timeList.Count && (int) dim.NumberOfElements == timeList.Count) {
								DateTime frameTime = (DateTime) timeList[(int)rel];
								TimeSpan timeDiff = frameTime.Subtract(zeroTime);
								tmp = string.Format(" {1}={0}sec\r\n", timeDiff.TotalSeconds.ToString("0.000"), dim.DimensionTag);
							} else {
								tmp = string.Format(" {1}={0}sec\r\n", dimValue.ToString("0.000"), dim.DimensionTag);
							}
							break;				
						case EDimIdentifier.DimPhotoelectricMultWindow:
							tmp = string.Format(" {2}={0}{1}\r\n", dimValue.ToString("0.0"), dim.Unit, dim.DimensionTag);
							break;				
					}
					result += tmp;
				}
			} catch (DMException e) {
				DebugTracer trace = new DebugTracer();
				trace.Write(e);
				trace.Trace();
				result = string.Empty;
			}
			return result;
		}
	
		/// <summary>
		/// Makes a child name unique within one parent and records it. If "A" is taken, the next
		/// "A" becomes "A_0", then "A_1".
		/// </summary>
		private string CheckName(string NewName, Hashtable ExistingNames) {
			string result = NewName;
			int idxName = 0;
			while (ExistingNames.Contains(result)) {
				result = NewName + "_" + idxName.ToString();
				idxName++;
			}

			ExistingNames.Add(result, result);
			return result;
		}

		/// <summary>
		/// Children go into a subfolder named after the experiment (without extension), or, without
		/// directories, get the experiment name as a prefix.
		/// </summary>
		protected void SaveExperiment(DMExperiment experiment) {
			// create subfolders
			string oldFolder  = m_outputFolder;
			if (m_useDirectories) {
				m_outputFolder += "\\" + Path.GetFileNameWithoutExtension(experiment.Name);
				DirectoryInfo subfolder = new DirectoryInfo(m_outputFolder);
				if (!subfolder.Exists) 
					subfolder.Create();
			} else {
				if (m_imageName.Length == 0)
					m_imageName = Path.GetFileNameWithoutExtension(experiment.Name);
				else
					m_imageName = m_imageName + "_" + Path.GetFileNameWithoutExtension(experiment.Name);
			}
			ArrayList children = experiment.GetChildrenInfo();
			Hashtable namesList = new Hashtable();
			// A child that is neither image nor collection is skipped, but its name still reserves
			// a slot in namesList.
			foreach (DMObjectChildInfo info in children) {
				if (m_CancelPressed)
					break;

				DataContainerClient toConvert = DataContainerClient.Instance();

				DMObject actChild = toConvert.GetFactory().GetElement(info.ElementID);
				string actName = CheckName(info.Name, namesList);

				if (actChild is DMImage)
					this.SaveImage((DMImage) actChild, actName);

				if (actChild is DMCollection)
					this.SaveCollection((DMCollection)actChild, actName);
			}

			// Restoring the folder keeps later siblings from landing in this experiment's
			// subfolder.
			m_outputFolder = oldFolder;
		}
		
		/// <summary>
		/// Same walk as SaveExperiment but restores both folder and name prefix, so sibling
		/// collections do not inherit each other's names.
		/// </summary>
		protected void SaveCollection(DMCollection collection, string Name) {
			// create subfolders
			string oldFolder  = m_outputFolder;
			string oldName    = m_imageName;

			if (m_useDirectories) {
				m_outputFolder += "\\" + Name;
				DirectoryInfo subfolder = new DirectoryInfo(m_outputFolder);
				if (!subfolder.Exists) 
					subfolder.Create();
			} else {
				if (m_imageName.Length == 0)
					m_imageName = Name;
				else
					m_imageName = m_imageName + "_" + Name;
			}

			ArrayList children = collection.GetChildrenInfo();
			Hashtable namesList = new Hashtable();
			foreach (DMObjectChildInfo info in children) {
				if (m_CancelPressed)
					break;

				DMObject actChild = DataContainerClient.Instance().GetFactory().GetElement(info.ElementID);
				string actName = CheckName(info.Name, namesList);

				if (actChild is DMImage)
					SaveImage((DMImage) actChild, actName);

				if (actChild is DMCollection)
					SaveCollection((DMCollection) actChild, actName);
			}

			m_outputFolder = oldFolder;
			m_imageName    = oldName;
		}

		/// <summary>
		/// Fills m_dimInfo for dimensions 2 and above. With counts 3 and 4, accumulatedLength
		/// becomes 1 and 3, and both formats are "0".
		/// </summary>
		protected void GetDimensionalInfo(DMImageDescription description) {

			this.m_dimInfo = new ImageExportFilter.DimInfo[description.NumberOfDimensions-2];
			ulong lengthAccum = 1;
			for (int i=2;i<description.NumberOfDimensions;i++) {
				this.m_dimInfo[i-2].accumulatedLength = lengthAccum;
				this.m_dimInfo[i-2].dimName = DMDimensionDescription.GetDimensionNameTagFor(description.GetDimDescription(i).DimID);
				this.m_dimInfo[i-2].dimLength = description.GetDimDescription(i).NumberOfElements;

				this.m_dimInfo[i-2].ToStringFormat = SuggestDimCountToStringFormat(this.m_dimInfo[i-2].dimLength);
				lengthAccum *= m_dimInfo[i-2].dimLength;
			}
		}

		/// <summary>
		/// Builds a zero-padding format wide enough for the largest index, N-1. N=10 gives 9 and
		/// "0"; N=11 gives 10 and "00"; N=1 stays 1 and gives "0"; N=0 gives an empty format.
		/// </summary>
		protected string SuggestDimCountToStringFormat(ulong NumberOfElements) {
			string result = "";
			if (NumberOfElements > 1)
				NumberOfElements = NumberOfElements - 1;
			while (NumberOfElements > 0) {
				result += "0";
				NumberOfElements /= 10;
			}
			return result;
		}

		/// <summary>
		/// Turns a frame index into a file suffix, highest dimension first. With counts 3 and 4 and
		/// frame 7: the upper dimension gives 7/3=2 with rest 1, the lower gives 1/1=1, so the
		/// suffix is "_" + upper name + "2" + "_" + lower name + "1".
		/// </summary>
		protected string FileDimName(long frameNumber) {
			string result = "";
			if (this.m_dimInfo.Length > 0)
				for (int i=this.m_dimInfo.Length-1; i>=0; i--) {
					long actDimLenght = (long) this.m_dimInfo[i].accumulatedLength;
					long actDimPosition = frameNumber / actDimLenght;
					result = string.Format("{0}_{1}{2}", result, this.m_dimInfo[i].dimName, actDimPosition.ToString(m_dimInfo[i].ToStringFormat));
					frameNumber -= (long) (actDimPosition * (long) m_dimInfo[i].accumulatedLength);
				}
			return result;
		}

		protected void SaveImage(DMImage image, string FileName) {
			// An image without both X and Y cannot be rendered, so nothing is written for it.
			if (image.GetImageDescription().NumberOfDimensions < 2) // no dimentional data no picture!
				return;

			// Marker state is reset per image, with its start time taken from the first timestamp.
			this.m_exportMarkerEntries.Reset();

			this.m_imageTimes = image.GetTimeStampList(0, new Hashtable(), EDimIdentifier.DimNone);
			if (this.m_imageTimes.Count > 0) {
				this.m_exportMarkerEntries.StartTime = (DateTime) this.m_imageTimes[0];
			}

			string oldName    = m_imageName;
			if (m_imageName.Length == 0)
				m_imageName   = FileName;
			else
				m_imageName   = m_imageName + "_" + FileName;


			FrameFilter procImg = new FrameFilter();
			procImg.InputImage = image;
			GetDimensionalInfo(image.GetImageDescription());

			this.m_ManagedProgress = 0;
			// Progress goes from 0 to 1 within each image, not across the whole tree.
			this.m_ManagedProgressStep = 1.0 / procImg.GetFrameCount();
			m_progressDisplay.Set(0.0);
			SoftwarePatterns.SubjectManager.Update();
			WindowsAPI.DoPaintEvents();

			DMImageDescription dims = image.GetImageDescription();
			DMDimensionDescription dimX = dims.GetDimDescription(EDimIdentifier.DimX);
			// Physical length per pixel along X; markers are hidden when X is not measured in
			// metres.
			this.m_exportMarkerEntries.PixelSize = dimX.Length / dimX.NumberOfElements;
			this.m_exportMarkerEntries.ImageWidth = procImg.GetFrameSize().Width;
			this.m_exportMarkerEntries.Hide = (dimX.Unit.CompareTo("m") != 0);

			// Must come before the frame loop, which draws m_roiGraphics into each bitmap.
			PrepareAnnotations(image);

			string strXML = image.GetXMLAsString();
			// The XML file uses the prefixed image name without any frame suffix, so there is one
			// per image.
			string xmlFileName = string.Format("{0}\\{1}.xml", this.m_outputFolder, this.m_imageName);
			FileStream fileStream = new FileStream(xmlFileName, FileMode.Create, FileAccess.Write);
			StreamWriter streamWriter = new StreamWriter(fileStream);
			streamWriter.Write(strXML);
			streamWriter.Flush();
			fileStream.Close();

			m_OverrideFiles = false;
			// The DICOM path hands over the whole image with its frame count in one call instead
			// of frame by frame.
			if (this is DICOMExportFilter) {
				m_ImageSaver(image, string.Format("{0}\\{1}", this.m_outputFolder, this.m_imageName), (int) procImg.GetFrameCount());
				m_progressDisplay.Set(1.0);
				SoftwarePatterns.SubjectManager.Update();
				m_imageName = oldName;
				return;
			}
			// Stops early when a file dialog was cancelled or a frame failed.
			for (long i=0; i< procImg.GetFrameCount(); i++) {
				if (m_CancelPressed)
					break;
				try {
					m_exportMarkerEntries.Text = CreateFrameDescription(image, i);
					IImage actFrame = procImg.GetFrame(i);
					string fileName = string.Format("{0}\\{1}{2}", this.m_outputFolder, this.m_imageName, FileDimName(i));
					m_ImageSaver(actFrame, fileName, (int) i);

					//--- save images from plugins
					foreach(FilterPlugin plugin in this.FilterPlugins)
					{
						if (plugin != null)
						{
                            plugin.Filter.InputImage = actFrame;
                            plugin.Filter.GenerateOutputData();
                            // Each plugin's output is written next to the frame, with the plugin
                            // label appended to the file name.
                            m_ImageSaver(plugin.Filter.OutputImage, fileName+plugin.Label, (int)i);
                        }
					}
					//--- end of (save images from plugins)
	
					// Update Progress:
					m_ManagedProgress += m_ManagedProgressStep;
					// Rounded to two decimals: with 3 frames the first step gives 0.33.
					m_progressDisplay.Set((double)( ((int) (m_ManagedProgress * 100 + 0.5)) / 100.0 ) );
					SoftwarePatterns.SubjectManager.Update();
				} catch (Exception ex) {
                    DebugSystem.Trace(ex.ToString());
                    // Any failure in a frame cancels the rest of the export, including other
                    // images in the tree.
                    m_CancelPressed = true;
					RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_Export_File_Error"),
						ResObj.Instance.GetString("ID_Export_File_Error_Title"),
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
				}
			}


			m_progressDisplay.Set(1.0);
			SoftwarePatterns.SubjectManager.Update();
			// Restores the prefix so the next sibling image starts from the parent's name.
			m_imageName = oldName;
		}

		/// <summary>
		/// Reuses the shared annotation set from the repository, clearing it and refilling it from
		/// the image's attachment. Names are blanked so no legend is drawn.
		/// </summary>
		private CommonDataStructures.ROIs.ROISet LoadAnnotations(DMImage image) {
			ROISet annotations = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_Annotation);
			annotations.Clear();
			AnnotationsAttachment annotationsAttachment = new AnnotationsAttachment();

			// find annotations attachment
			if (image != null) {
				image.GetAttachment(annotationsAttachment);

				if(annotationsAttachment.AnnotationArray != null && annotationsAttachment.AnnotationArray.Count > 0)
				{
					foreach(CommonDataStructures.ROIs.SingleROI NewROI in annotationsAttachment.AnnotationArray)
					{
						annotations.Add(NewROI);  
						
						// to delete the written "legend":
						NewROI.Name = "";

						// to delete the measurement textbox
						EROIType TempType = NewROI.ROIType;
						// Uses the non-short-circuit | operator; with plain bool comparisons the
						// result matches ||.
						if ( (TempType == EROIType.TextLabel) 
							| (TempType == EROIType.Rectangle) 
							| (TempType == EROIType.InfiniteLine) 
							| (TempType == EROIType.Arrow) ) 
						{
							// to delete the pixel icon at the bottom left corner of an text label
							NewROI.ROIColor = SingleROI.DefaultAnnotationColour; 
						}

					}// end of foreach
				}
			} // image exists

			return annotations;
		}

		/// <summary>
		/// Rebuilds m_roiGraphics for this image only when stored annotations are enabled,
		/// disposing the previous graphics first.
		/// </summary>
		private void PrepareAnnotations(DMImage image) {
			
			if (!m_useStoredAnnotations)
				return;

			DMImageDescription imageDesc = image.GetImageDescription();
			DMDimensionDescription dimX = imageDesc.GetDimDescription(0);
			
			while (m_roiGraphics.Count > 0) {
				GraphicsObjectBase idx = (GraphicsObjectBase) m_roiGraphics[0];
				m_roiGraphics.RemoveAt(0);
				idx.Dispose();
			}

			ROISet roiSet = LoadAnnotations(image);
			if ((roiSet != null) && (roiSet.Count > 0)) {
				// create coordinates stuff
				
				ScaleTransform xform = new ScaleTransform();

				DMImageDescription description = image.GetImageDescription();
				DMDimensionDescription dimY = imageDesc.GetDimDescription(1);

				// The world rectangle spans the image's physical extent around its origin (X
				// origin negated), mapped onto a pixel area of width by height elements with Y
				// starting at the top.
				xform.WorldCoordinates = new RectangleF( (float)(-description.GetDimDescription(0).Origin - (description.GetDimDescription(0).Length/2.0)),
					(float)(description.GetDimDescription(1).Origin - (description.GetDimDescription(1).Length/2.0)),
					(float)(description.GetDimDescription(0).Length),
					(float)(description.GetDimDescription(1).Length) );
				xform.YStart = EnumYOrigin.Top;
				xform.m_DrawingArea = new RectangleF(0, 0, (float)(dimX.NumberOfElements), (float)(dimY.NumberOfElements));

				IEnumerator roiEnu = roiSet.GetEnumerator();
				while (roiEnu.MoveNext()) {
					ROI actRoi = (ROI) roiEnu.Current;
					GraphicsObjectBase go = ROIGraphicsObjectConverter.ROIToGraphicsObject(actRoi);
					go.Transformation = xform;
					m_roiGraphics.Add(go);
				}
			}
		}

		/// <summary>
		/// Writes one file per channel, named with a two-digit channel suffix; RGB images are
		/// passed to the overlay writer instead, because their channels form one picture.
		/// </summary>
		protected void SaveDiscreteImage(IImage image, string fileName, int frameNumber) {
			DMImageDescription description = image.GetImageDescription();
			if (description.IsRGBImage()) {
				this.SaveOverlayedImage(image, fileName, frameNumber);
				return;
			}
			
			this.m_bitmapConverter.InputImage = image;
			BitmapFilter.ParameterSet bfp = m_bitmapConverter.Parameters;
			int channels = description.NumberOfChannels;
			for (int i=0; i<channels; i++) {
				string actFileName = string.Format("{0}_ch{1}.{2}", fileName, i.ToString("00"), this.m_fileExtension);
				if (this.CheckFileOverwrite(actFileName)) {
					// Selects only channel i, for example channel 2 gives mask 4 and the suffix
					// "_ch02".
					bfp.ChannelBitMask = (uint) (1 << i);
					m_bitmapConverter.Parameters = bfp;
					// The using block disposes each channel bitmap after saving; m_bitmap still
					// refers to it afterwards.
					using (m_bitmap = m_bitmapConverter.GetBitmapKillBuffer()) {
						if (this.m_useStoredAnnotations) {

							// affects now also markers and textlabels
							using (Graphics actGraphicsObj = Graphics.FromImage(m_bitmap)) {
								// Annotations are drawn in reverse list order, so the first one
								// ends up on top.
								for (int idx = m_roiGraphics.Count-1; idx >= 0; idx--) {
									GraphicsObjectBase goBase = (GraphicsObjectBase) m_roiGraphics[idx];
									goBase.Draw(actGraphicsObj);
								}
							}
						}

						if (m_useShowMarkers) {
							// draw showMarkers
							try {
								// The timestamps hold one entry per channel per frame; frame 3 of
								// a 2-channel image, channel 1, reads index 7. A missing entry
								// draws with DateTime.MinValue.
								int imageTimePos = frameNumber * channels + i;
								if (imageTimePos < this.m_imageTimes.Count) {
									m_exportMarkerEntries.ImageTime = (DateTime) this.m_imageTimes[imageTimePos];
								} else
									m_exportMarkerEntries.ImageTime = DateTime.MinValue;
								this.m_exportMarkerEntries.DrawToBitmap(m_bitmap);
							} catch (Exception e) {
								DebugTracer trace = new DebugTracer();
								trace.Write(e);
								trace.Trace();
							}
						}
						// Written through a managed file, so the path is mapped as for the export's
						// other files (Mono does not map the paths GDI+ opens itself).
						using (FileStream imageFile = new FileStream(actFileName, FileMode.Create))
							m_bitmap.Save(imageFile, m_imageCodecInfo, m_encoderParameters);
					}
				}
			}
		}

		/// <summary>
		/// Writes all channels as one picture per frame; a refused overwrite skips the frame, and a
		/// null bitmap shows a too-large message.
		/// </summary>
		protected void SaveOverlayedImage(IImage image, string fileName, int frameNumber) {
			this.m_bitmapConverter.InputImage = image;
			fileName = fileName + "." + this.m_fileExtension;
			if (!this.CheckFileOverwrite(fileName))
				return;

			using (m_bitmap = m_bitmapConverter.GetBitmapKillBuffer()) {
			// Attach scale bar, if existing
				if (m_bitmap != null) {
				
					if (this.m_useStoredAnnotations) {
						using (Graphics actGraphicsObj = Graphics.FromImage(m_bitmap)) {

							for (int idx = m_roiGraphics.Count-1; idx >= 0; idx--) {
								// Each annotation is drawn under its own try, so one failing shape
								// does not stop the others.
								try {
									GraphicsObjectBase goBase = (GraphicsObjectBase) m_roiGraphics[idx];
									goBase.Draw(actGraphicsObj);
								} catch (Exception e) {
									DebugTracer trace = new DebugTracer();
									trace.Write(e);
									trace.Trace();
								}
							}
						}
					}

					if (m_useShowMarkers) {
						try {
							// Uses the timestamp of the frame's first channel, frame times channel
							// count.
							int facFrameNumber = frameNumber * image.GetImageDescription().NumberOfChannels;
							if (facFrameNumber < this.m_imageTimes.Count) {
								m_exportMarkerEntries.ImageTime = (DateTime) this.m_imageTimes[facFrameNumber];
							} else
								m_exportMarkerEntries.ImageTime = DateTime.MinValue;
							this.m_exportMarkerEntries.DrawToBitmap(m_bitmap);
						} catch (Exception e) {
							DebugTracer trace = new DebugTracer();
							trace.Write(e);
							trace.Trace();
						}
					}
					using (FileStream imageFile = new FileStream(fileName, FileMode.Create))
						m_bitmap.Save(imageFile, m_imageCodecInfo, m_encoderParameters);
				} else {
					RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_ImageExportFilter_MsgBox_ToLarge"));
				}
			}
		}

		/// <summary>
		/// Returns the first installed GDI+ encoder whose MIME type matches exactly, or null.
		/// </summary>
		public static ImageCodecInfo GetEncoderInfo(String mimeType) {
			ImageCodecInfo[] encoders;
			encoders = ImageCodecInfo.GetImageEncoders();
			for(int j = 0; j < encoders.Length; ++j)
			{
				if(encoders[j].MimeType == mimeType)
					return encoders[j];    
			}
			return null;
		}
	
		/// <summary>
		/// Each owned resource is released and its field nulled, so a second call does nothing for
		/// those fields.
		/// </summary>
		public virtual void Dispose() {
			if (this.m_encoderParameters != null) {
				this.m_encoderParameters.Dispose();
				this.m_encoderParameters = null;
			}
			
			if (this.m_bitmapConverter != null) {
				this.m_bitmapConverter.Dispose();
				this.m_bitmapConverter = null;
			}

			if (this.m_roiGraphics != null) {
				while (m_roiGraphics.Count > 0) {
					GraphicsObjectBase idx = (GraphicsObjectBase) m_roiGraphics[0];
					m_roiGraphics.RemoveAt(0);
					idx.Dispose();
				}
			}
		}

		protected void AddMarker(Bitmap bmap) {
		}
	}

	/// <summary>
	/// Exports doubles data to a file. (no image data, no implicit rescaling, no marker-set applying)
	/// </summary>
	public class RawExportFilter : ImageExportFilter {
		private FileStream     m_file       = null;
		private BinaryWriter   m_fileWriter = null;
	
		public RawExportFilter() : base() {}

		/// <summary>
		/// Init sets the "lrs" extension; the default constructor leaves the extension empty.
		/// </summary>
		public RawExportFilter(string outputFolder, string filename) : base() {
			Init();
			this.OutputFolder = outputFolder;
			this.m_imageName  = filename;
				this.m_imageName  = filename;
		}

		protected void Init() {
			this.m_fileExtension = "lrs";
		}

		/// <summary>
		/// overrides the parent-hood
		/// writes all image-data in one-file..
		/// </summary>
		/// <param name="progressDisplay">the progress can observe the current progress</param>
		public override void Save(ITSubjectEntry<double> progressDisplay) {

			DirectoryInfo directoryInfo = new DirectoryInfo(this.m_outputFolder);
			if (!directoryInfo.Exists) 
				directoryInfo.Create();

			// The source is cast to DMImage, so experiments and collections are not supported
			// here.
			try {				
				DimensionFilter iteratorFilter = new DimensionFilter();
				iteratorFilter.ImageSource       = (DMImage) m_imageSource;
				// these delegates cannot be newly assigned during live-cycle
				//     m_FrameProcessor and m_StartDimension maybe better inherited-overrided...
				iteratorFilter.m_FrameProcessor  = new DimensionFilter.NewFrameHandler(this.SaveChannelData);
				iteratorFilter.m_StartDimension  = new DimensionFilter.DimensionStartedHandler(this.StartStackSave);
				iteratorFilter.m_EndDimension    = new DimensionFilter.DimensionEndedHandler (this.EndStackSave);
				iteratorFilter.Filename   = Path.Combine(this.m_outputFolder, this.m_imageName);
                iteratorFilter.FileExtension = this.m_fileExtension;
				iteratorFilter.Iterate(progressDisplay);
			} catch (Exception e){
				throw e;
			} finally {
				// Closing in finally releases the output file even when iteration throws.
				EndStackSave();
			}
		}

		/// <summary>
		/// Copies one frame's memory to the open file, first as whole doubles and then the leftover
		/// bytes. A 20-byte block gives 2 doubles and 4 single bytes. Requires StartStackSave to
		/// have opened m_fileWriter.
		/// </summary>
		public unsafe void SaveChannelData(MemoryAccess imageData) {
			// most reasonable situation: image data > 8 Bytes and image-data is aligned!
			double* memChunk = (double*) imageData.GetMemoryPtr();
			ulong actByteOffset = (ulong) imageData.GetSize();

			ulong remainingChunks = (ulong) actByteOffset / sizeof(double);
			ulong remainingBytes  = (ulong) actByteOffset % sizeof(double);

			for (;remainingChunks >0; remainingChunks--) {
				m_fileWriter.Write(*memChunk++);
			}
			byte* actPtr2 = (byte *) memChunk;
			for (;remainingBytes > 0; remainingBytes--) {
				m_fileWriter.Write(*actPtr2++);
			}
		}

		// maybe should be hidden by filter-binding... 
		public void StartStackSave(string filename) {
			// CreateNew throws if the file already exists, so an earlier export is never
			// overwritten.
			m_file = new FileStream (filename, FileMode.CreateNew);
			m_fileWriter = new BinaryWriter(m_file);
		}

		/// <summary>
		/// Closing the writer also closes m_file; nulling both lets this run from finally and again
		/// from Dispose.
		/// </summary>
		public void EndStackSave() {
			if (m_fileWriter != null) {
				m_fileWriter.Close();
				m_fileWriter = null;
			}
			if (m_file != null) {
				m_file.Close();
				m_file = null;
			}
		}

		/// <summary>
		/// Closes any stack file that is still open after the base resources are released.
		/// </summary>
		public override void Dispose() {
			base.Dispose();
			EndStackSave();
		}
	}
}
