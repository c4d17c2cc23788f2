using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TaldeVel;
using SoftwarePatterns;
using ImageProcessing.AviFile;
using Quantification.GraphicsObjects;
using CommonDataStructures.ROIs;


namespace ImageProcessing
{
	/// <summary>
    /// A filter to store VE images as a Microsoft AVI video file.
	/// </summary>
    public class AviExportFilter : ImageFilter, IDisposable
	{
		private string m_imageName = "";
		private DMObject m_imageSource = null;
		private bool m_useDirectories = false;
        private System.Drawing.Size m_frameSize;
		private AviManager m_aviManager = null;
		private double m_ManagedProgress = 0.0;
		private double m_ManagedProgressStep = 1.0;
		private ITSubjectEntry<double> m_progressDisplay;
		private BitmapFilter m_bitmapConverter;
		private VideoStream m_aviStream;
        private bool m_overlayImages = true;
        private LASLife.Commands.ExportMarkers m_exportMarkerEntries;
        protected bool m_useStoredAnnotations = false;
        protected ArrayList m_roiGraphics = new ArrayList();
        /// <summary>
        /// List of FilterPlugins that will be used for exporting Images
        /// </summary>
        public ArrayList FilterPlugins = new ArrayList();

        public bool UseStoredAnnotations
        {
            set { m_useStoredAnnotations = value; }
        }


		/// <summary>
		/// The input image to process
		/// </summary>
		public DMObject ImageSource
		{
			get { return m_imageSource; }
			set { m_imageSource = value; }
		}

		/// <summary>
		/// </summary>
		public bool UseOverlay
		{
			get { return m_overlayImages; }
			set { m_overlayImages = value; }
		}

		/// <summary>
		/// </summary>
		public bool UseDirectories
		{
			get { return m_useDirectories; }
			set { m_useDirectories = value; }
		}

        public ArrayList MarkerEntries
        {
            // This setter appends the list to the markers; it does not replace them.
            set { m_exportMarkerEntries.Add(value); }
        }

        private AviExportFilter(): base() 
        { 
            m_bitmapConverter = new BitmapFilter();
            m_exportMarkerEntries = new LASLife.Commands.ExportMarkers();
        }

		/// <summary>
		/// </summary>
        public AviExportFilter(string outputFilename)
		{
			m_imageName = outputFilename;
			m_bitmapConverter = new BitmapFilter();
            m_exportMarkerEntries = new LASLife.Commands.ExportMarkers();
		}

		/// <summary>
		/// </summary>
		public void  Save ( bool useOverlays, bool useCompression, double frameRate, ITSubjectEntry<double> progressDisplay)
		{
			m_overlayImages = useOverlays;
			
			bool doneWell = false;
			string exceptionMessage = "No Details";
			// remember the controls fot the progress display
			m_progressDisplay = progressDisplay;
			
			// initialize the frame numbers to 0
			// set up the handler for stepping through the source
			FrameFilter frameHandler = new FrameFilter();
			DMImage firstImage = GetFirstImage( m_imageSource);
			PrepareAnnotations(firstImage);
			frameHandler.InputImage = firstImage;
			frameHandler.GetFrame(0);
			int numChannels = (int)frameHandler.GetFrame(0).GetImageDescription().NumberOfChannels;
            
			try
			{
                m_exportMarkerEntries.Reset();

				// initialize the progress bar
				m_ManagedProgress = 0.0;
				m_progressDisplay.Set(m_ManagedProgress);
				SubjectManager.Update();
                DMImage sourceImage = GetFirstImage( m_imageSource);
                frameHandler.InputImage = sourceImage;
                ArrayList timeList = sourceImage.GetTimeStampList(0, new Hashtable(), EDimIdentifier.DimensionNone);
                if (timeList.Count > 0) m_exportMarkerEntries.StartTime = (DateTime) timeList[0];
                DMImageDescription desc = sourceImage.GetImageDescription ();
                DMDimensionDescription dimDesc = desc.GetDimDescription(EDimIdentifier.DimensionX);
                // Length is divided by element count to give the physical size of one pixel. The
                // "* 1" does not change the value.
                m_exportMarkerEntries.PixelSize = dimDesc.Length / dimDesc.NumberOfElements * 1;
                m_exportMarkerEntries.ImageWidth = frameHandler.GetFrameSize().Width ;
                m_exportMarkerEntries.Text = CreateFrameDescription (sourceImage, 0);

                if (useOverlays)
                {
                    m_ManagedProgressStep = 1.0 / CountFrames(m_imageSource);
                    if (timeList.Count > 0) m_exportMarkerEntries.ImageTime = (DateTime) timeList[0];

                    // create the image conversion filter
                    m_bitmapConverter.InputImage = frameHandler.GetFrame(0);

                    // create the AVI file
                    if (System.IO.File.Exists(m_imageName))
                    {
                        DialogResult Result = VelmeTro.GUI.RALVONOMessageBox.Show(m_imageName + " " + ResLibrary.ResObj.Instance.GetString("ID_AviExportFilter_MsgBox_FileExist"), "LAS AF", MessageBoxButtons.YesNo);
                        if (Result != DialogResult.Yes)
                        {
                            // Declining the overwrite leaves the method early. The finally block
                            // still runs, but SaveFilter and the error message are skipped.
                            return;
                        }
                    }
                    m_aviManager = new AviManager(m_imageName, false);

                    // get the first frame of the source image sequence
                    // and turn it into a bitmap compatible with the AVI codec
                    using (Bitmap CurrentBitmap = m_bitmapConverter.GetBitmap())
                    {
                        m_exportMarkerEntries.DrawToBitmap(CurrentBitmap);
                        if (m_useStoredAnnotations == true)
                        {
                            using (Graphics g = System.Drawing.Graphics.FromImage(CurrentBitmap))
                            {
                                // Annotations are drawn from last to first, so the first one in
                                // the list ends up on top.
                                for (int index = m_roiGraphics.Count - 1; index >= 0; index--)
                                {
                                    GraphicsObjectBase current = (GraphicsObjectBase)m_roiGraphics[index];
                                    current.Draw(g);
                                }
                            }
                        }
                        // create a new AVI video stream with just 1 frame
                        m_aviStream = m_aviManager.AddVideoStream(useCompression, frameRate, CurrentBitmap);
                    }

                    if (m_aviStream != null)
                    {
                        m_progressDisplay.Set(0.0);
                        SubjectManager.Update();

                        // remember the image size to resize the bitmap frames for the video source
                        // to a uniform size
                        m_frameSize = GetFirstFrameSize(m_imageSource);
                        // pass the image source and the output video stream
                        // export image series->Video Stream
                        bool skipFirstFrame = true;
                        // skipFirstFrame is passed by ref through the recursion and stays true
                        // only until the first image is reached.
                        SaveOverlayedImages(m_imageSource, ref m_aviStream, ref skipFirstFrame);
                    }
                    else
                    {
                        // Without a stream the empty AVI file is closed and deleted. doneWell is
                        // still set below, so no error box is shown.
                        m_aviManager.Close();
                        m_aviManager = null;
                        System.IO.File.Delete(m_imageName);
                    }
                    doneWell = true;
                }
                else
                {
                    // Every channel writes every frame, so the progress step divides by frames
                    // times channels. The cast to long keeps the multiplication out of int
                    // overflow.
                    m_ManagedProgressStep = 1.0 / (CountFrames(m_imageSource) * (long)numChannels);
					// create the AVI file
                    AviFile.Avi.AVICOMPRESSOPTIONS options = new AviFile.Avi.AVICOMPRESSOPTIONS();
                    bool opiptionsIsSet = false; // should we use options from first channel with the rest of channels ?
                    bool similarResult = false; // will we use the same result for all channels ?
					// save each channel in its own avi container file
					for (int channelNum = 0; channelNum < numChannels; channelNum++)
					{
                        frameHandler.InputImage = GetFirstImage(m_imageSource);
                        m_bitmapConverter.InputImage = frameHandler.GetFrame(0);
                        BitmapFilter.ParameterSet parameters = m_bitmapConverter.Parameters;
                        // Selects a single channel bit: channel 0 gives mask 1, channel 2 gives
                        // mask 4. Shifting a 32-bit int makes this valid only for channel numbers
                        // below 32.
                        parameters.ChannelBitMask = (uint) (1 << channelNum); // set the bitmask for just this channel
                        m_bitmapConverter.Parameters = parameters;
					
						// append channel number to file name
						string filename = System.IO.Path.GetFileNameWithoutExtension(m_imageName)
							+ channelNum.ToString("_chan00")
							+ System.IO.Path.GetExtension(m_imageName);
						filename = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(m_imageName), filename);

                        if (System.IO.File.Exists(filename))
                        {
                            DialogResult  Result = VelmeTro.GUI.RALVONOMessageBox.Show(filename + " " + ResLibrary.ResObj.Instance.GetString("ID_AviExportFilter_MsgBox_FileExist"),"LAS AF", MessageBoxButtons.YesNo);
                            if (Result != DialogResult.Yes)
                            {
                                // Declining any one channel file stops the whole export. Channels
                                // already written stay on disk and SaveFilter is not called.
                                return;
                            }
                        }
						m_aviManager = new AviManager(filename, false );

						// get the first frame of the source image sequence
						// and turn it into a bitmap compatible with the AVI codec
                        if (channelNum < timeList.Count)
                            m_exportMarkerEntries.ImageTime = (DateTime) timeList[(int) channelNum];
                        else
                            m_exportMarkerEntries.ImageTime = DateTime.MinValue;
                        using (Bitmap CurrentBitmap = m_bitmapConverter.GetBitmap())
                        {
                            m_exportMarkerEntries.DrawToBitmap(CurrentBitmap);
                            if (m_useStoredAnnotations == true)
                            {
                                using (Graphics g = System.Drawing.Graphics.FromImage(CurrentBitmap))
                                {
                                    for (int index = m_roiGraphics.Count - 1; index >= 0; index--)
                                    {
                                        GraphicsObjectBase current = (GraphicsObjectBase)m_roiGraphics[index];
                                        current.Draw(g);
                                    }
                                }
                            }
                            // create a new AVI video stream with just 1 frame
                            if (!opiptionsIsSet)
                            {
                                m_aviStream = m_aviManager.AddVideoStream(useCompression, frameRate, CurrentBitmap);
                                // A null stream means no stream was created with the requested
                                // options. The half-written file is deleted and the loop ends;
                                // doneWell is set so no error box follows.
                                if (m_aviStream == null)
                                {
                                    m_aviManager.Close();
                                    m_aviManager = null;
                                    // Setting this marks the stop as a normal end, not a failure,
                                    // so no error message is shown.
                                    doneWell = true; // we decided that we are done well
                                    System.IO.File.Delete(filename); //remove it since wrong options are specified
                                    break; // cancelling saving all paths
                                }
                                else
                                {
                                    // The compression options chosen for the first channel are
                                    // kept and reused for the others, so every channel file uses
                                    // the same codec settings.
                                    options = m_aviStream.CompressOptions;
                                    opiptionsIsSet = true;
                                    similarResult = true;
                                }
                            }
                            else
                            {
                                m_aviStream = m_aviManager.AddVideoStream(options, frameRate, CurrentBitmap);
                            }
                        }
						m_progressDisplay.Set(m_ManagedProgress + m_ManagedProgressStep);
						SubjectManager.Update();
						// remember the image size to resize the bitmap frames for the video source
						// to a uniform size
                        m_frameSize = GetFirstFrameSize(m_imageSource);
						// pass the image source and the output video stream
						// export image series->Video Stream
                        bool skipFirstFrame = true;
                        SaveNonOverlayedImages(m_imageSource, ref m_aviStream, channelNum, ref skipFirstFrame);
						doneWell = true;

						m_aviManager.Close();
						m_aviManager = null;
					}
                }
			}
			catch (Exception e)
			{
				DebugTracer trace = new DebugTracer();
				trace.Write(e);
				trace.Trace();
				exceptionMessage = e.Message;
			}
			finally
			{
				// Progress is always forced to complete, and any open AVI file is closed, even
				// after an exception or a declined prompt.
				m_progressDisplay.Set(1.0);
				SubjectManager.Update();
                if (m_aviManager != null)
                {
                    m_aviManager.Close();
                    m_aviManager = null;
                }
            }

            if (doneWell == false)
            {
                VelmeTro.GUI.RALVONOMessageBox.Show(ResLibrary.ResObj.Instance.GetString("ID_AviExportFilter_MsgBox_ExportError") + exceptionMessage ,
                    ResLibrary.ResObj.Instance.GetString("ID_AviExportFilter_MsgBox_ExportError_Caption"), 
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }

            // Filter videos are written after the main export, even when the main export failed.
            // They are not written when an overwrite prompt was declined.
            SaveFilter(useCompression, frameRate, progressDisplay);
		}

        public void SaveFilter(bool useCompression, double frameRate, ITSubjectEntry<double> progressDisplay)
        {


            // With no plugin in FilterPlugins this stays true, so an empty list exports nothing
            // and shows no error.
            bool doneWell = true;
            string exceptionMessage = "No Details";
            // remember the controls fot the progress display
            m_progressDisplay = progressDisplay;

            // initialize the frame numbers to 0
            // set up the handler for stepping through the source
            FrameFilter frameHandler = new FrameFilter();
            DMImage sourceImage = GetFirstImage(m_imageSource);
            PrepareAnnotations(sourceImage);
            frameHandler.InputImage = sourceImage;
            frameHandler.GetFrame(0);
			int numChannels = (int)frameHandler.GetFrame(0).GetImageDescription().NumberOfChannels;

            // Set all channels
            BitmapFilter.ParameterSet parameters = m_bitmapConverter.Parameters;
            // Save leaves the converter masked to one channel after a per-channel export. This
            // restores all channels before the filter videos are written.
            parameters.ChannelBitMask = uint.MaxValue;
            m_bitmapConverter.Parameters = parameters;

            try
            {
                foreach (FilterPlugin Plugin in FilterPlugins)
                {
                    if (Plugin != null)
                    {
                        // Reset for each plugin, so an exception in any one plugin makes the error
                        // box appear.
                        doneWell = false;
                        m_exportMarkerEntries.Reset();
                        
                        // initialize the progress bar
                        m_ManagedProgress = 0.0;
                        m_progressDisplay.Set(m_ManagedProgress);
                        SubjectManager.Update();
                        sourceImage = GetFirstImage(m_imageSource);
                        frameHandler.InputImage = sourceImage;
                        ArrayList timeList = sourceImage.GetTimeStampList(0, new Hashtable(), EDimIdentifier.DimensionNone);  
                        if (timeList.Count > 0) m_exportMarkerEntries.StartTime = (DateTime)timeList[0];
                        DMImageDescription desc = sourceImage.GetImageDescription();
                        DMDimensionDescription dimDesc = desc.GetDimDescription(EDimIdentifier.DimensionX);
                        m_exportMarkerEntries.PixelSize = dimDesc.Length / dimDesc.NumberOfElements * 1;
                        m_exportMarkerEntries.ImageWidth = frameHandler.GetFrameSize().Width;
                        m_exportMarkerEntries.Text = CreateFrameDescription(sourceImage, 0);

                        // Apply FilterPlugin on first image
                        m_ManagedProgressStep = 1.0 / CountFrames(m_imageSource);
                        if (timeList.Count > 0) m_exportMarkerEntries.ImageTime = (DateTime)timeList[0];
                        Plugin.Filter.InputImage = frameHandler.GetFrame(0);
                        Plugin.Filter.GenerateOutputData();

                        // create the image conversion filter
                        m_bitmapConverter.InputImage = Plugin.Filter.OutputImage;

                        // create the AVI file

                        string filename = System.IO.Path.GetFileNameWithoutExtension(m_imageName)
                            + Plugin.Label
                            + System.IO.Path.GetExtension(m_imageName);
                        filename = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(m_imageName), filename);

                        if (System.IO.File.Exists(filename))
                        {
                            DialogResult Result = VelmeTro.GUI.RALVONOMessageBox.Show(filename + " " + ResLibrary.ResObj.Instance.GetString("ID_AviExportFilter_MsgBox_FileExist"), "LAS AF", MessageBoxButtons.YesNo);
                            if (Result != DialogResult.Yes)
                            {
                                // Declining one plugin file ends all remaining plugin exports.
                                return;
                            }
                        }
                        m_aviManager = new AviManager(filename, false);

                        // get the first frame of the source image sequence
                        // and turn it into a bitmap compatible with the AVI codec
                        using (Bitmap CurrentBitmap = m_bitmapConverter.GetBitmap())
                        {
                            m_exportMarkerEntries.DrawToBitmap(CurrentBitmap);
                            if (m_useStoredAnnotations == true)
                            {
                                using (Graphics g = System.Drawing.Graphics.FromImage(CurrentBitmap))
                                {
                                    for (int index = m_roiGraphics.Count - 1; index >= 0; index--)
                                    {
                                        GraphicsObjectBase current = (GraphicsObjectBase)m_roiGraphics[index];
                                        current.Draw(g);
                                    }
                                }
                            }
                            // create a new AVI video stream with just 1 frame
                            m_aviStream = m_aviManager.AddVideoStream(useCompression, frameRate, CurrentBitmap);
                        }

                        if (m_aviStream != null)
                        {
                            m_progressDisplay.Set(0.0);
                            SubjectManager.Update();

                            // remember the image size to resize the bitmap frames for the video source
                            // to a uniform size
                            m_frameSize = GetFirstFrameSize(m_imageSource);
                            // pass the image source and the output video stream
                            // export image series->Video Stream
                            bool skipFirstFrame = true;
                            SaveFilterImages(m_imageSource, Plugin, ref m_aviStream, ref skipFirstFrame);
                        }
                        else
                        {
                            m_aviManager.Close();
                            m_aviManager = null;
                        }
                        doneWell = true;
                    }
                }
            }
            catch (Exception e)
            {
                DebugTracer trace = new DebugTracer();
                trace.Write(e);
                trace.Trace();
                exceptionMessage = e.Message;
            }
            finally
            {
                m_progressDisplay.Set(1.0);
                SubjectManager.Update();
                if (m_aviManager != null)
                {
                    m_aviManager.Close();
                    m_aviManager = null;
                }
            }

            if (doneWell == false)
            {
                VelmeTro.GUI.RALVONOMessageBox.Show(ResLibrary.ResObj.Instance.GetString("ID_AviExportFilter_MsgBox_ExportError") + exceptionMessage,
                    ResLibrary.ResObj.Instance.GetString("ID_AviExportFilter_MsgBox_ExportError_Caption"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Throws IndexOutOfRangeException when the source holds no image; Save and SaveFilter call
        /// this before their try blocks.
        /// </summary>
        private DMImage GetFirstImage ( DMObject source)
		{
			// if the source is an image, return it
			if (source is DMImage) 
					return source as DMImage;

			// else get and return the first image in the source
			foreach (DMObject dataElement in source)
			{
				if (dataElement is DMImage) 
								return dataElement as DMImage;
			}

			throw new IndexOutOfRangeException( "No image found in the series");
		}

		private Size GetFirstFrameSize ( DMObject source)
		{
			FrameFilter sizeCalculator = new FrameFilter();
			sizeCalculator.InputImage = GetFirstImage( source);
			return sizeCalculator.GetFrameSize();
		}

		/// <summary>
		/// Counts frames recursively. Only direct children are counted, so non-image elements that
		/// are not children of this source are left out. A source with no images gives 0, and the
		/// progress step then becomes infinity.
		/// </summary>
		private long CountFrames ( DMObject source)
		{
			long result = 0;

			FrameFilter sizeCalculator;

			// if the source is an image, return it
			if (source is DMImage) 
			{
				sizeCalculator = new FrameFilter();
				sizeCalculator.InputImage = source as DMImage;
				return sizeCalculator.GetFrameCount();
			}

			// else get and count the frames in there
			foreach (DMObject dataElement in source )
			{
                // NOT all children like the clusters, markers, ...
                DMObject parent = dataElement.GetParentElement ();
                // The parent check stops elements that the collection enumerates but does not own,
                // such as clusters or markers, from being counted.
                if ((parent != null) && (parent.ElementID == source.ElementID))
                {
                    result += CountFrames(dataElement);
                }
			}

			return result;
		}

        /// <summary>
        /// The shared annotation ROI set from the repository is cleared and refilled, so any
        /// earlier contents are lost.
        /// </summary>
        private ROISet LoadAnnotations(DMImage image)
        {
            ROISet all = CommonDataStructures.ROIs.ROIRepository.Instance.GetROISet(CommonDataStructures.ROIs.ROIRepository.ROISetID_Annotation);
            all.Clear();
            CommonDataStructures.Attachments.AnnotationsAttachment annotation = new CommonDataStructures.Attachments.AnnotationsAttachment();
            if (image != null)
            { // Get the attachment (the TaldeVel attachment)
                image.GetAttachment(annotation);
                // when we found the attachment and it contains some annotations lets create some ROIs
                if ((annotation.AnnotationArray != null) && (annotation.AnnotationArray.Count > 0))
                {
                    int setID = all.ID;
                    foreach (CommonDataStructures.ROIs.SingleROI s in annotation.AnnotationArray)
                    { // create annotations
                        all.Add(s);
                        System.Drawing.PointF translation = s.Transformation.Translation;
                        float x = translation.X; float y = translation.Y;
                        // Names are cleared so that annotations are drawn without labels.
                        s.Name = "";
                        // set data which was not present in VE
                        switch (s.ROIType)
                        {
                            case TaldeVel.EROIType.Line:
                            case TaldeVel.EROIType.Arrow:
                            case TaldeVel.EROIType.Polyline:
                            case TaldeVel.EROIType.Osculation:
                                {
                                    s.ROIColor = CommonDataStructures.ROIs.SingleROI.DefaultAnnotationColour;
                                    break;
                                }
                        }
                    }
                }
            }
            return all;
        }

        /// <summary>
        /// This only does something when stored annotations are enabled. It disposes the previous
        /// graphics and rebuilds them for this image, because each image can carry its own
        /// annotations.
        /// </summary>
        private void PrepareAnnotations(DMImage image)
        {
            // remove former annotations
            if (m_useStoredAnnotations == false)
            {
                return;
            }
            DMImageDescription imageDesc = image.GetImageDescription();
            DMDimensionDescription dimDescX = imageDesc.GetDimDescription(EDimIdentifier.DimensionX);

            while (m_roiGraphics.Count > 0)
            {
                GraphicsObjectBase anno = (GraphicsObjectBase)m_roiGraphics[0];
                m_roiGraphics.RemoveAt(0);
                anno.Dispose();
            }
            // read annotations
            ROISet annotations = LoadAnnotations(image);

            if ((annotations != null) && (annotations.Count > 0))
            { // Create a transformation (scaling transformation) for the holes
                CommonDataStructures.ScaleTransform pixelToWorldTransformation = new CommonDataStructures.ScaleTransform();

                // Create the scaling transformation from the image
                DMImageDescription desc = image.GetImageDescription();                
                DMDimensionDescription dimDescY = imageDesc.GetDimDescription(EDimIdentifier.DimensionY);
                // The world rectangle is centred on the origin of dims 0 and 1; the X origin is
                // negated while the Y origin is not. Together with the pixel drawing area, this
                // maps annotation coordinates onto the frame.
                pixelToWorldTransformation.WorldCoordinates = new System.Drawing.RectangleF(
                    (float)(-desc.GetDimDescription(0).Origin - (desc.GetDimDescription(0).Length / 2)),
                    (float)(desc.GetDimDescription(1).Origin - (desc.GetDimDescription(1).Length / 2)),
                    (float)desc.GetDimDescription(0).Length,
                    (float)desc.GetDimDescription(1).Length);
                pixelToWorldTransformation.YStart = CommonDataStructures.EnumYOrigin.UPPERLEFT;
                pixelToWorldTransformation.m_DrawingArea = new RectangleF(0, 0, (float)dimDescX.NumberOfElements, (float)dimDescY.NumberOfElements);

                // Loop over all the annotations in the holes list
                GraphicsObjectBase drawobj;
                foreach (CommonDataStructures.ROIs.ROI roi in annotations)
                {
                    drawobj = ROIGraphicsObjectConverter.ROIToGraphicsObject(roi);
                    drawobj.Transformation = pixelToWorldTransformation;
                    m_roiGraphics.Add(drawobj);
                }
            }
        }
		private void SaveOverlayedImages ( DMObject source, ref VideoStream outputStream, ref bool skipFirstFrame)
		{
			// if the source is an image, store it as bitmap to the video stream
			if (source is DMImage)
			{
				FrameFilter frameHandler = new FrameFilter();
				frameHandler.InputImage = source as DMImage;
                DMImage image = source as DMImage;
                PrepareAnnotations(image);
                ArrayList timeList = image.GetTimeStampList(0, new Hashtable(), EDimIdentifier.DimensionNone);
                DMImageDescription imgDesc = image.GetImageDescription();
                DMDimensionDescription dimDesc = imgDesc.GetDimDescription (EDimIdentifier.DimensionX);
                m_exportMarkerEntries.PixelSize = dimDesc.Length / dimDesc.NumberOfElements * 1;
                m_exportMarkerEntries.ImageWidth = frameHandler.GetFrameSize().Width ;
                // Scale markers are hidden unless the X unit is exactly "m", because the pixel
                // size is only meaningful in metres.
                m_exportMarkerEntries.Hide = !(dimDesc.Unit.CompareTo("m") == 0);
                // Frame 0 of the first image already went into the stream when AddVideoStream
                // created it, so only the very first image skips it. The flag is cleared through
                // ref so later images in a collection start at frame 0.
                long i = (skipFirstFrame == true) ? 1 : 0;
                skipFirstFrame = false; // skip only if we skip more than one image!
                for (; i < frameHandler.GetFrameCount (); i++)
				{
                    m_exportMarkerEntries.Text = CreateFrameDescription(source as DMImage, i);
                    // This path keeps the time stamp of channel 0 for each frame: frame i at i *
                    // channels, e.g. 3 channels and frame 2 read entry 6.
                    long index = i * image.GetImageDescription().NumberOfChannels;
                    if (index < timeList.Count)
                        m_exportMarkerEntries.ImageTime = (DateTime) timeList[(int) index];
                    else
                        m_exportMarkerEntries.ImageTime = DateTime.MinValue;

                    Bitmap currentFrame;
					// Images whose frame size differs from the first one are scaled to
					// m_frameSize, because every frame in one AVI stream must have the same size.
					if (m_frameSize != frameHandler.GetFrameSize()) 
					{
						// get the next frame of the source image sequence
						// and resize it,
						// and turn it into a bitmap compatible with the AVI codec
						m_bitmapConverter.InputImage = frameHandler.GetFrame(i);
						currentFrame = new Bitmap( (int)m_frameSize.Width, (int)m_frameSize.Height);
                        // Markers are drawn on the converter bitmap before scaling, so they are
                        // scaled together with the image.
                        using (Bitmap sourceFrame = m_bitmapConverter.GetBitmap())
                        {
                            m_exportMarkerEntries.DrawToBitmap(sourceFrame);
                            BitmapFilter.ResizeBitmap(sourceFrame, currentFrame);
                        }
					}
					else
                    { //m_frameSize == frameHandler.GetFrameSize()
						// get the next frame of the source image sequence
						// and turn it into a bitmap compatible with the AVI codec
						m_bitmapConverter.InputImage = frameHandler.GetFrame(i);
						// The converter bitmap itself is written and then disposed below. The next
						// GetBitmap call has to produce a fresh bitmap.
						currentFrame = m_bitmapConverter.GetBitmap();
                        m_exportMarkerEntries.DrawToBitmap(currentFrame);
                    }

                    if (m_useStoredAnnotations == true)
                    {
                        using (Graphics g = System.Drawing.Graphics.FromImage(currentFrame))
                        {
                            // take all annotation indices one by one
                            for (int index2 = m_roiGraphics.Count - 1; index2 >= 0; index2--)
                            {
                                GraphicsObjectBase current = (GraphicsObjectBase)m_roiGraphics[index2];
                                current.Draw(g);
                            }
                        }
                    }
					// save the frame to the video stream
					outputStream.AddFrame( currentFrame );
					// discard the frame
					currentFrame.Dispose(); 
					// draw the progress bar - pretty naive
					m_ManagedProgress = m_ManagedProgress + m_ManagedProgressStep;
					// Progress is rounded to two decimals, e.g. 0.4567 gives 0.46, so the display
					// changes at most 100 times.
					m_progressDisplay.Set(((int)((m_ManagedProgress*100) +0.5) )/100.0);
					SubjectManager.Update();
				}
                return;
			}

			// if the source is a collection or an experiment, loop through its image members
			if (source is DMCollection || source is DMExperiment)
			{
				foreach (DMObject dataElement in source )
				{
                    DMObject parent = dataElement.GetParentElement();
                    if ((parent != null) && (parent.ElementID == source.ElementID))
                    {
                        SaveOverlayedImages(dataElement, ref outputStream, ref skipFirstFrame);
                    }
				}
			}
		}
        private void SaveFilterImages(DMObject source, FilterPlugin Plugin, ref VideoStream outputStream, ref bool skipFirstFrame)
        {
            // if the source is an image, store it as bitmap to the video stream
            if (source is DMImage)
            {
                FrameFilter frameHandler = new FrameFilter();
                frameHandler.InputImage = source as DMImage;
                DMImage image = source as DMImage;
                PrepareAnnotations(image);
                ArrayList timeList = image.GetTimeStampList(0, new Hashtable(), EDimIdentifier.DimensionNone);
                DMImageDescription imgDesc = image.GetImageDescription();
                DMDimensionDescription dimDesc = imgDesc.GetDimDescription(EDimIdentifier.DimensionX);
                m_exportMarkerEntries.PixelSize = dimDesc.Length / dimDesc.NumberOfElements * 1;
                m_exportMarkerEntries.ImageWidth = frameHandler.GetFrameSize().Width;
                m_exportMarkerEntries.Hide = !(dimDesc.Unit.CompareTo("m") == 0);
                long i = (skipFirstFrame == true) ? 1 : 0;
                skipFirstFrame = false; // skip only if we skip more than one image!
                for (; i < frameHandler.GetFrameCount(); i++)
                {
                    m_exportMarkerEntries.Text = CreateFrameDescription(source as DMImage, i);
                    long index = i * image.GetImageDescription().NumberOfChannels;
                    if (index < timeList.Count)
                        m_exportMarkerEntries.ImageTime = (DateTime)timeList[(int)index];
                    else
                        m_exportMarkerEntries.ImageTime = DateTime.MinValue;

                    Bitmap currentFrame;
                    // In the resize branch the plugin filter is applied before scaling, so frames
                    // of a different size are written filtered too.
                    if (m_frameSize != frameHandler.GetFrameSize())
                    {
                        // get the next frame of the source image sequence
                        // and resize it,
                        // and turn it into a bitmap compatible with the AVI codec
                        Plugin.Filter.InputImage = frameHandler.GetFrame(i);
                        Plugin.Filter.GenerateOutputData();
                        m_bitmapConverter.InputImage = Plugin.Filter.OutputImage;
                        currentFrame = new Bitmap((int)m_frameSize.Width, (int)m_frameSize.Height);
                        using (Bitmap sourceFrame = m_bitmapConverter.GetBitmap())
                        {
                            m_exportMarkerEntries.DrawToBitmap(sourceFrame);
                            BitmapFilter.ResizeBitmap(sourceFrame, currentFrame);
                        }
                    }
                    else
                    { //m_frameSize == frameHandler.GetFrameSize()
                        // get the next frame of the source image sequence
                        // and turn it into a bitmap compatible with the AVI codec
                        Plugin.Filter.InputImage = frameHandler.GetFrame(i);
                        Plugin.Filter.GenerateOutputData();
                        m_bitmapConverter.InputImage = Plugin.Filter.OutputImage;
                        currentFrame = m_bitmapConverter.GetBitmap();
                        m_exportMarkerEntries.DrawToBitmap(currentFrame);
                    }

                    if (m_useStoredAnnotations == true)
                    {
                        using (Graphics g = System.Drawing.Graphics.FromImage(currentFrame))
                        {
                            // take all annotation indices one by one
                            for (int index2 = m_roiGraphics.Count - 1; index2 >= 0; index2--)
                            {
                                GraphicsObjectBase current = (GraphicsObjectBase)m_roiGraphics[index2];
                                current.Draw(g);
                            }
                        }
                    }
                    // save the frame to the video stream
                    outputStream.AddFrame(currentFrame);
                    // discard the frame
                    currentFrame.Dispose();
                    // draw the progress bar - pretty naive
                    m_ManagedProgress = m_ManagedProgress + m_ManagedProgressStep;
                    m_progressDisplay.Set(((int)((m_ManagedProgress * 100) + 0.5)) / 100.0);
                    SubjectManager.Update();
                }
                return;
            }

            // if the source is a collection or an experiment, loop through its image members
            if (source is DMCollection || source is DMExperiment)
            {
                foreach (DMObject dataElement in source)
                {
                    DMObject parent = dataElement.GetParentElement();
                    if ((parent != null) && (parent.ElementID == source.ElementID))
                    {
                        SaveFilterImages(dataElement, Plugin, ref outputStream, ref skipFirstFrame);
                    }
                }
            }
        }
		
		private void SaveNonOverlayedImages ( DMObject source, ref VideoStream outputStream, int channelNum, ref bool skipFirstFrame)
		{
			// if the source is an image, store it as bitmap to the video stream
			if (source is DMImage)
			{
				// get the next frame of the source image sequence
				// and resize it,
				// and turn it into a bitmap compatible with the AVI codec
				FrameFilter frameHandler = new FrameFilter();
				frameHandler.InputImage = source as DMImage;
                DMImage image = source as DMImage;
                PrepareAnnotations(image);
                ArrayList timeList = (source as DMImage).GetTimeStampList(0, new Hashtable(), EDimIdentifier.DimensionNone);
                DMImageDescription imgDesc = image.GetImageDescription();
                DMDimensionDescription dimDesc = imgDesc.GetDimDescription (EDimIdentifier.DimensionX);
                m_exportMarkerEntries.PixelSize = dimDesc.Length / dimDesc.NumberOfElements * 1;
                m_exportMarkerEntries.ImageWidth = frameHandler.GetFrameSize().Width ;
                long i = (skipFirstFrame == true) ? 1 : 0;
                skipFirstFrame = false; // skip only if we skip more than one image!
                for (; i < frameHandler.GetFrameCount () ; i++)
				{
					m_bitmapConverter.InputImage = frameHandler.GetFrame(i);
					BitmapFilter.ParameterSet parameters = m_bitmapConverter.Parameters;
					// The mask is set again on every frame because each new InputImage goes
					// through the same shared converter, and SaveFilter later sets it back to all
					// channels.
					parameters.ChannelBitMask = (uint) (1 << channelNum); // set the bitmask for just this channel
					m_bitmapConverter.Parameters = parameters;

                    m_exportMarkerEntries.Text = CreateFrameDescription(source as DMImage, i);
					// if the source is a gated image series: if >1 channels export only frames for one specified channel
					// the frames are == number of channels * number of gated pictures. And the current channel == number of current frame % num of channels.
                    int index = (int)i * image.GetImageDescription().NumberOfChannels + channelNum;
                    if (index < timeList.Count)
                        m_exportMarkerEntries.ImageTime = (DateTime)timeList[index];
                    else
                        m_exportMarkerEntries.ImageTime = DateTime.MinValue;
                    
                    Bitmap currentFrame;
					// Here markers are drawn after scaling, at full size, unlike the overlay path.
					if (m_frameSize != frameHandler.GetFrameSize())
					{
						currentFrame = new Bitmap( (int)m_frameSize.Width, (int)m_frameSize.Height);
						BitmapFilter.ResizeBitmap(m_bitmapConverter.GetBitmap(), currentFrame);
					}
					else
					{
						currentFrame = m_bitmapConverter.GetBitmap();
					}                    
                    m_exportMarkerEntries.DrawToBitmap(currentFrame);
                    if (m_useStoredAnnotations == true)
                    {
                        using (Graphics g = System.Drawing.Graphics.FromImage(currentFrame))
                        {
                            // take all annotation indices one by one
                            for (int index2 = m_roiGraphics.Count - 1; index2 >= 0; index2--)
                            {
                                GraphicsObjectBase current = (GraphicsObjectBase)m_roiGraphics[index2];
                                current.Draw(g);
                            }
                        }
                    }
					// save the frame to the video stream
					outputStream.AddFrame( currentFrame );
					// discard the frame
					currentFrame.Dispose(); 
					// draw the progress bar - pretty naive
					m_ManagedProgress = m_ManagedProgress + m_ManagedProgressStep;
					m_progressDisplay.Set(((int)((m_ManagedProgress*100) +0.5) )/100.0);
					SubjectManager.Update();
				}
                return;
			}

			// if the source is a collection or an experiment, loop through its image members
			if (source is DMCollection || source is DMExperiment ) 
			{
				foreach (DMObject dataElement in source )
				{
                    DMObject parent = dataElement.GetParentElement();
                    if ((parent != null) && (parent.ElementID == source.ElementID))
                    {
                        SaveNonOverlayedImages(dataElement, ref outputStream, channelNum, ref skipFirstFrame);
                    }
				}
			}
		}

        /// <summary>
        /// Builds one line per non-plane dimension. Uncalibrated dimensions (more than one element,
        /// zero length) show a 1-based position; calibrated ones show the value in µm, nm, seconds
        /// or the axis unit. Returns an empty string on a DMException.
        /// </summary>
        protected string CreateFrameDescription(DMImage image, long exposureNumber)
        {
            string fd = "";
            
            try
            {
                // identify image dimensions and lengths
                DMImageDescription imageDesc = image.GetImageDescription();

                ArrayList dimPositions = CreateDimPositions(image, exposureNumber);

                // identify the time stamps and format them as seconds since start
                ArrayList time = image.GetTimeStampList(0, new Hashtable(), EDimIdentifier.DimensionT);
                DateTime startTime = DateTime.MinValue;
                int iCount = 1;
                if (time.Count > 0) startTime = (DateTime)time[0];

                // inverse lookup: first search position in specific dimension from exposure number
                long remainder = exposureNumber;
                for (int i = 2; i < imageDesc.NumberOfDimensions; i++)
                {
                    DMDimensionDescription dimDesc = imageDesc.GetDimDescription(i);

                    string line = "";
                    long dimPos = (long)dimPositions[i - 2];
                    if ((dimDesc.NumberOfElements > 1) && (dimDesc.Length == 0.0))
                    {
                        line = String.Format(" {1} pos={0}\r\n", (dimPos + 1).ToString(), dimDesc.DimensionTag);
                        fd += line;
                    }
                    else
                    { // Calibrated
                        double value = dimDesc.GetPhysicalValueOfElement((uint)dimPos);
                        const double meterToMicroMeter = 1.0e6;
                        const double meterToNanoMeter = 1.0e9;
                        switch (dimDesc.DimID)
                        {
                            case EDimIdentifier.DimensionZ:
                                value *= meterToMicroMeter;
                                line = String.Format(" {1}={0}µm\r\n", value.ToString("0.0"), dimDesc.DimensionTag);
                                iCount *= (int)dimDesc.NumberOfElements;
                                break;
                            TimeSpan timespan;
                            case EDimIdentifier.DimensionDsLambda:
                                value *= meterToNanoMeter;
                                line = String.Format(" {1}={0}nm\r\n", value.ToString("0"), dimDesc.DimensionTag);
                                iCount *= (int)dimDesc.NumberOfElements;
                                break;
                            case EDimIdentifier.DimensionT:
                                // Elapsed seconds come from the time stamps only when there is
                                // exactly one stamp per T element; otherwise the calibrated value
                                // is shown.
                                if ((dimPos < time.Count) && ((int)dimDesc.NumberOfElements == time.Count) )
                                {
                                    DateTime timestamp = (DateTime)time[(int)dimPos];
                                    timespan = timestamp.Subtract(startTime);
                                    line = String.Format(" {1}={0}sec\r\n", timespan.TotalSeconds.ToString("0.000"), dimDesc.DimensionTag);
                                }
                                else
                                {
                                    line = String.Format(" {1}={0}sec\r\n", value.ToString("0.000"), dimDesc.DimensionTag);
                                }
                                break;
                            case EDimIdentifier.DimensionRotation:
                                line = String.Format(" {2}={0}{1}\r\n", value.ToString("0.0"), dimDesc.Unit, dimDesc.DimensionTag);
                                iCount *= (int)dimDesc.NumberOfElements;
                                break;
                        }
                        fd += line;
                    }
                }
            }
            catch (DMException e)
            {
                DebugTracer trace = new DebugTracer();
                trace.Write(e);
                trace.Trace();
                fd = string.Empty;
            }

            return fd;
        }

        /// <summary>
        /// Splits a linear frame number into one position per dimension from index 2 upward
        /// (dimensions 0 and 1 are the image plane). The lowest dimension varies fastest. Example:
        /// dims 2 and 3 with 3 and 4 elements, frame 7: divider starts at 12, dim 3 gets 7/3=2 rem
        /// 1, dim 2 gets 1/1=1, so after the reverse the result is [1, 2].
        /// </summary>
        private ArrayList CreateDimPositions(DMImage Img, long frameNumber)
        {
            // identify number of states in dimension 2..n as to convert exposure numbers into coordinates
            //set up strings
            DMImageDescription imageDesc = Img.GetImageDescription();
            long divider = 1;
            for (int i = 2; i < imageDesc.NumberOfDimensions; i++)
            {
                DMDimensionDescription dimDesc = imageDesc.GetDimDescription(i);
                divider *= (long)dimDesc.NumberOfElements;
            }

            // inverse lookup: determine tuple (each dimension shows its own position) from frame number
            ArrayList dimPositions = new ArrayList();
            long remainder = frameNumber;
            for (int i = imageDesc.NumberOfDimensions - 1; i >= 2; i--)
            {
                DMDimensionDescription dimDesc = imageDesc.GetDimDescription(i);
                // A dimension with zero elements makes the divider zero and the next division
                // throws.
                divider = divider / (long)dimDesc.NumberOfElements;
                long dimPos = remainder / divider;
                dimPositions.Add(dimPos);
                remainder = remainder - (dimPos * divider);
            }
            // Positions are collected from the highest dimension down; the reverse puts index 0 at
            // dimension 2, which is how CreateFrameDescription reads them (dimPositions[i - 2]).
            dimPositions.Reverse();
            return dimPositions;
        }

		#region Dispose
		/// <summary>
		/// We must dispose the undisposed objects
		/// </summary>
		public void Dispose()
		{
			// remove the image conversion filter
			if (m_bitmapConverter != null)
			{
				m_bitmapConverter.Dispose();
				m_bitmapConverter = null;
			}
            if (m_roiGraphics != null)
            {
                while (m_roiGraphics.Count > 0)
                {
                    GraphicsObjectBase current = (GraphicsObjectBase)m_roiGraphics[0];
                    m_roiGraphics.RemoveAt(0);
                    current.Dispose();
                }
            }
		}
		#endregion
	}
}
