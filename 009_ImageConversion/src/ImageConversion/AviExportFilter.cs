/*
 * Writes an image series from the experiment tree to AVI movie files, drawing marker entries,
 * frame descriptions and stored annotations into each frame. Save converts frame 0 of the first
 * valid image into a bitmap that opens each video stream. It then walks the node tree recursively
 * through one of three writers. These skip that already written frame and scale frames of other
 * sizes to the first frame's size. With overlays all channels go into one movie; without, one
 * movie per channel is written with a single-channel bit mask, and afterwards SaveFilter writes
 * one more movie per filter plugin. The converter, marker entries, annotation graphics, progress
 * counters, stream and manager are fields that each step leaves set for the next one to read.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Diagnostics;
using System.Windows.Forms;
using System.Text;
using System.IO;
using TaldeVel;
using SoftwarePatterns;
using CommonDataStructures;
using CommonDataStructures.Attachments;
using CommonDataStructures.ROIs;
using ImageConversion.AviFile;
using ImageConversion.Markers;
using ImageProcessing;
using VelmeTro.GUI;
using Quantification.GraphicsObjects;

namespace ImageConversion
{
  /// <summary>
  /// Provides saving capabilities for an image series in avi format.
  /// </summary>
  public class AviExportFilter : ImageFilter, IDisposable
  {
    /// <summary>
    /// Root of the export. The writers handle an image, a collection or an experiment; Save also
    /// uses its ElementID to find the matching tree node.
    /// </summary>
    TaldeVel.DMObject m_imageSource = null;

    /// <summary>
    /// Target path given to the public constructor. Per-channel and per-plugin file names are built
    /// from its directory, base name and extension.
    /// </summary>
    string m_imageName       = "";
    /// <summary>
    /// Set from the useOverlays argument of Save; chooses between one combined movie and one movie
    /// per channel.
    /// </summary>
    bool   m_overlayImages   = true;
    bool   m_useDirectories  = false;
    /// <summary>
    /// Size of frame 0 of the first valid image, read again before every frame walk. Any frame of
    /// another size is scaled into a new bitmap of this size, so one stream keeps one frame size.
    /// </summary>
    System.Drawing.Size m_frameSize;

    /// <summary>
    /// Writer for the movie currently open. It is set from CreateManager, closed and nulled after
    /// each file, and closed again in the finally blocks if an exception left it open.
    /// </summary>
    AviManager m_aviManager = null;
    /// <summary>
    /// Fraction of the export done so far. It is reset to 0 before writing starts (once before the
    /// channel loop in Save, once per plugin in SaveFilter) and raised by one step per written
    /// frame.
    /// </summary>
    double m_ManagedProgress    = 0;
    /// <summary>
    /// Progress share of one frame: 1 over the frame count, or over frames times channels when
    /// channels go to separate movies. For example, 50 frames and 3 channels give a step of 1/150.
    /// </summary>
    double m_ManagedProgressStep  = 1;

    /// <summary>
    /// Receives progress values; Save and SaveFilter store their argument here before any writer
    /// reports to it.
    /// </summary>
    ITSubjectEntry<double> m_progressDisplay;

    /// <summary>
    /// Turns one frame into a Bitmap. Its ChannelBitMask parameter picks the channels that are
    /// drawn, and that mask persists between exports on this instance.
    /// </summary>
    BitmapFilter          m_bitmapConverter = null;
    /// <summary>
    /// Stream opened with the first frame's bitmap and passed by reference into the recursive
    /// writers.
    /// </summary>
    VideoStream           m_aviStream = null;
    /// <summary>
    /// Overlay drawn on each frame. Its pixel size, image width, start time, image time and text
    /// are refreshed per image and per frame before DrawToBitmap.
    /// </summary>
    ExportMarkers m_exportMarkerEntries = null;

    /// <summary>
    /// When true, annotations attached to the images are turned into graphics and drawn on every
    /// frame. When false, PrepareAnnotations returns at once and nothing is drawn.
    /// </summary>
    protected bool m_useStoredAnnotations = false;

    /// <summary>
    /// Graphics objects for the current image's annotations, each carrying the transform to pixel
    /// coordinates. PrepareAnnotations disposes and replaces them per image, and Dispose releases
    /// the last set.
    /// </summary>
    protected ArrayList m_roiGraphics = new ArrayList();

    /// <summary>
    /// ImageProcessing.FilterPlugin entries; SaveFilter writes one extra movie per non-null entry
    /// and skips null entries.
    /// </summary>
    public ArrayList FilterPlugins = new ArrayList();

    /// <summary>
    /// Write-only; must be set before Save, because the first annotations are prepared before the
    /// try block.
    /// </summary>
    public bool UseStoredAnnotations
    {
      set { m_useStoredAnnotations = value; }
    }

    public DMObject ImageSource
    {
      get { return m_imageSource; }
      set { m_imageSource = value; }
    }

    public bool UseOverlay
    {
      get { return m_overlayImages; }
      set { m_overlayImages = value; }
    }

    public bool UseDirectories
    {
      get { return m_useDirectories; }
      set { m_useDirectories = value; }
    }

    /// <summary>
    /// Adds the given entries to the marker set instead of replacing it; both constructors create
    /// that set first.
    /// </summary>
    public ArrayList MarkerEntries
    {
      set { m_exportMarkerEntries.Add((ICollection)value); }
    }

    /// <summary>
    /// Shared setup for both constructors: creates the bitmap converter and the marker set that the
    /// properties and Save rely on.
    /// </summary>
    private void ctor()
    {
      m_bitmapConverter = new BitmapFilter();
      m_exportMarkerEntries = new ExportMarkers();
    }

    /// <summary>
    /// Private, so other classes can only use the constructor that takes a file name; here
    /// m_imageName stays empty.
    /// </summary>
    private AviExportFilter()
    {
      ctor();
    }

    public AviExportFilter(string outputFilename)
    {
      m_imageName = outputFilename;
      ctor();
    }

    /// <summary>
    /// Makes the writer of one movie file; every file of an export is begun here.
    /// </summary>
    protected virtual AviManager CreateManager(string fileName)
    {
      return new AviManager(fileName, false);
    }

    /// <summary>
    /// Saves the experiment as an avi file under the specified file name.
    /// </summary>
    /// <param name="useOverlays">Indicates whether to use or not to use overlays</param>
    /// <param name="useCompression">Indicates whether compression is used.</param>
    public void Save(bool useOverlays, bool useCompression, double frameRate, ITSubjectEntry<double> progressDisplay)
    {
      m_overlayImages = useOverlays;

      bool exportSuccessful = false;
      string exceptionString = "No Details";

      m_progressDisplay = progressDisplay;

      ExperimentManager expManager = ExperimentManager.Instance;
      // Tree node for the source, used only to count frames for the progress step.
      CommonDataStructures.DCNode node = expManager.GetNode(m_imageSource.ElementID);

      FrameFilter ff = new FrameFilter();
      // Called outside the try block, so a series with no valid image throws
      // IndexOutOfRangeException straight to the caller; neither the error box nor SaveFilter
      // runs.
      DMImage firstImage = GetFirstImage(m_imageSource);

      // Builds annotation graphics for the first image before its frame 0 is drawn; does nothing
      // unless UseStoredAnnotations was set.
      PrepareAnnotations(firstImage);

      ff.InputImage = firstImage;
      ff.GetFrame(0);

      // Channel count comes from frame 0 of the first image and sets how many per-channel movies
      // the non-overlay branch writes.
      uint channelCount = (uint)ff.GetFrame(0).GetImageDescription().NumberOfChannels;

      try
      {
        m_exportMarkerEntries.Reset();

        m_ManagedProgress = 0;
        m_progressDisplay.Set(m_ManagedProgress);
        SubjectManager.Update();

        firstImage = GetFirstImage(m_imageSource);

        ff.InputImage = firstImage;

        // Master time stamps of the first image. The writers index this list as frame times
        // channel count plus channel, so entry 0 is the first frame and entry n is frame 0 of
        // channel n.
        ArrayList times = firstImage.GetTimeStampList(0, new Hashtable(), EDimIdentifier.DimID_Master);
        if(times.Count > 0)
        {
          m_exportMarkerEntries.StartTime = (System.DateTime)times[0];
        }

        DMImageDescription firstImageDescription = firstImage.GetImageDescription();
        DMDimensionDescription firstXDescription = firstImageDescription.GetDimDescription (EDimIdentifier.DimID_X);

        // Physical length of the X dimension divided by its element count, the size of one pixel
        // along X.
        m_exportMarkerEntries.PixelSize = firstXDescription.Length / firstXDescription.NumberOfElements;
        m_exportMarkerEntries.ImageWidth = ff.GetFrameSize().Width;
        m_exportMarkerEntries.Text = CreateFrameDescription(firstImage, 0);

        if(useOverlays)
        {
          // One progress step per frame over the whole tree, since every channel shares each frame
          // in this mode.
          m_ManagedProgressStep = 1.0 / (double)CountFrames(node);

          if (times.Count > 0)
            {
              m_exportMarkerEntries.ImageTime = (System.DateTime)times[0];
            }

          m_bitmapConverter.InputImage = ff.GetFrame(0);

          // Declining to overwrite returns at once. The finally block still sets progress to 1,
          // but no error box is shown and SaveFilter is not called.
          if(File.Exists(m_imageName))
          {
            DialogResult res = RALVONOMessageBox.Show(m_imageName + " " +
              ResLibrary.ResObj.Instance.GetString("ID_AviExportFilter_MsgBox_FileExist"), "LAS AF", MessageBoxButtons.YesNo);

            if(res != DialogResult.Yes)
              return;
          }
      
          m_aviManager = CreateManager(m_imageName);

          // The converted frame 0 gets markers and annotations and then opens the stream; the
          // using block disposes it after AddVideoStream has been called with it.
          using (System.Drawing.Bitmap firstBitmap = m_bitmapConverter.GetBitmap())
          { 
          m_exportMarkerEntries.DrawToBitmap(firstBitmap);

          // Add Annotation to first frame of Video
          if (m_useStoredAnnotations)
            {
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(firstBitmap))
              {
                // Drawn from the last graphics object to the first, so earlier ones are painted
                // over the later ones.
                for (int i=m_roiGraphics.Count-1; i>=0; i--)
                {
                  GraphicsObjectBase ann = (GraphicsObjectBase)m_roiGraphics[i];
                  ann.Draw(g);
               }
             }
          }

          m_aviStream = m_aviManager.AddVideoStream (useCompression, frameRate, firstBitmap);
          } // using (firstBitmap)

          // With a null stream no frame can be added, so the manager is closed and the file
          // removed.
          if(m_aviStream != null)
          {
            m_progressDisplay.Set(0.0); 
            SubjectManager.Update();

            m_frameSize = GetFirstFrameSize(m_imageSource);
            // True because frame 0 of the first image is already in the stream; the writer skips
            // that frame once and then clears the flag.
            bool firstFrame = true;
            SaveOverlayedImages(m_imageSource, ref m_aviStream,  ref firstFrame);
          }
          else
          {
              m_aviManager.Close();
              m_aviManager = null;

              File.Delete(m_imageName);
          }

          exportSuccessful = true;
        }
        else // if not overlayed save each channel seperatly
        {
          // Every frame is written once per channel, so the step divides by frames times channels;
          // 40 frames and 2 channels give 1/80.
          m_ManagedProgressStep = 1.0 / ((double)CountFrames(node) * (double)channelCount);

          // Compression settings captured from the first channel's stream and reused for the other
          // channels, so all channel movies share them.
          Avi.AVICOMPRESSOPTIONS compressOptions = new Avi.AVICOMPRESSOPTIONS();
          bool optionsFound = false;
          
          // Set once a channel's stream holds frame 0 from AddVideoStream, so every channel skips
          // that frame in SaveNonOverlayedImages.
          bool firstFrame = false;

          // Each pass writes one movie with the converter masked to a single channel.
          for(int currentChan = 0; currentChan < channelCount; currentChan++)
          {
            ff.InputImage = GetFirstImage(m_imageSource);
            m_bitmapConverter.InputImage = ff.GetFrame(0);

            BitmapFilter.ParameterSet newParameter = m_bitmapConverter.Parameters;
            // Bit n selects channel n, so channel 2 gives mask 4.
            newParameter.ChannelBitMask = ((UInt32)1) << currentChan;
            m_bitmapConverter.Parameters = newParameter;

            // Base name plus the channel index in _chanNN form, then the original extension:
            // movie.avi and channel 2 give movie_chan02.avi in the same directory.
            string fileName = System.IO.Path.GetFileNameWithoutExtension(m_imageName) + currentChan.ToString("_chan00") +
              System.IO.Path.GetExtension(m_imageName);

            fileName = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(m_imageName), fileName);

            // Declining returns from Save; channel movies already written stay on disk and
            // SaveFilter is skipped.
            if(File.Exists(fileName))
            {
              DialogResult res = RALVONOMessageBox.Show(fileName + " " +
                ResLibrary.ResObj.Instance.GetString("ID_AviExportFilter_MsgBox_FileExist"), "LAS AF", MessageBoxButtons.YesNo);

              if(res != DialogResult.Yes)
                return;
            }

            // First image has a different creator than the others, so we create it here
            // We have to do this for each channel to prevent overlays
            m_aviManager = CreateManager(fileName);
            
            // Frame 0 of this channel takes stamp index currentChan; with fewer stamps than
            // channels DateTime.MinValue is used.
            if(currentChan < times.Count)
            {
              m_exportMarkerEntries.ImageTime = (System.DateTime)times[currentChan];
            }
            else
            {
              m_exportMarkerEntries.ImageTime = System.DateTime.MinValue;
            }

            using (Bitmap firstBitmap = m_bitmapConverter.GetBitmap())
            {
              m_exportMarkerEntries.DrawToBitmap(firstBitmap);

              // Add Annotation to first frame of Video
              if (m_useStoredAnnotations)
              {
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(firstBitmap))
                  {
                    for (int i=m_roiGraphics.Count-1; i>=0; i--)
                    {
                      GraphicsObjectBase ann = (GraphicsObjectBase)m_roiGraphics[i];
                      ann.Draw(g); 
                    }
                  }
              }

            // Only the first channel uses the useCompression overload; its stream's options are
            // then captured for the rest.
            if(optionsFound == false)
            {
              m_aviStream = m_aviManager.AddVideoStream (useCompression, frameRate, firstBitmap);
              
              // Without a first stream no channel can be written, so the file is removed and the
              // loop ends; exportSuccessful is set, so no error box follows.
              if(m_aviStream == null)
              {
                m_aviManager.Close();
                m_aviManager = null;
                
                exportSuccessful = true;
                File.Delete(fileName);
                break;
              }

              compressOptions = m_aviStream.CompressOptions;
              optionsFound  = true; 
              firstFrame = true;
            }
            else
            {
              // Later channels pass the captured options instead of the useCompression flag.
              m_aviStream = m_aviManager.AddVideoStream (compressOptions, frameRate, firstBitmap);
              firstFrame = true;
            }
            } // using (Bitmap firstBitmap = ...)

            // Progress starting point
            m_progressDisplay.Set(m_ManagedProgress + m_ManagedProgressStep); 
            SubjectManager.Update();

            // Save all other frames to stream
            m_frameSize = GetFirstFrameSize(m_imageSource);
            // firstFrame is true here, so this channel's walk skips frame 0 of the first image,
            // which already opened its stream.
            SaveNonOverlayedImages(m_imageSource, ref m_aviStream, currentChan, ref firstFrame);

            exportSuccessful = true;

            // Each channel's movie is closed before the next pass opens a new manager.
            m_aviManager.Close();
            m_aviManager = null;
          } // For each channel
        }
      }
      catch(Exception e)
      {
        // Exceptions from the export are traced, and only their message is kept for the error box
        // below.
        DebugTracer tracer = new DebugTracer();
        tracer.Write(e);
        tracer.Trace();
        exceptionString = e.Message;
      }
      finally 
      {
        // Runs on success, failure and the early returns alike, so the display ends at 1 and any
        // open manager is closed.
        m_progressDisplay.Set(1.0);
        SubjectManager.Update();

        if (m_aviManager != null)
        {
          m_aviManager.Close();
          m_aviManager = null;
        }
      }

      if(!exportSuccessful)
      {
        RALVONOMessageBox.Show(ResLibrary.ResObj.Instance.GetString("ID_AviExportFilter_MsgBox_ExportError") + exceptionString, 
          ResLibrary.ResObj.Instance.GetString("ID_AviExportFilter_MsgBox_ExportError_Caption"), MessageBoxButtons.OK,
          MessageBoxIcon.Error);
      }


      // Now process applied filter output images
      SaveFilter(useCompression, frameRate, progressDisplay);
    }

    /// <summary>
    /// Writes one movie per filter plugin, with each frame passed through the plugin's filter
    /// before conversion. Save calls it last; progress restarts at 0 for each plugin.
    /// </summary>
    public void SaveFilter(bool useCompression, double frameRate, ITSubjectEntry<double> progressDisplay)
    {
      // Starts true, so an empty or all-null plugin list shows no error box; each plugin sets it
      // false until its movie is done.
      bool exportSuccessful = true;
      string exceptionString = "No Details";

      m_progressDisplay = progressDisplay;

      FrameFilter ff = new FrameFilter();
      DMImage firstImage = GetFirstImage(m_imageSource);

      PrepareAnnotations(firstImage);

      ff.InputImage = firstImage;
      ff.GetFrame(0);

      uint channelCount = (uint)ff.GetFrame(0).GetImageDescription().NumberOfChannels;

      // The per-channel export in Save can leave a single-channel mask on the shared converter;
      // setting every bit makes all channels drawn again.
      BitmapFilter.ParameterSet bitmapFilterParameters = m_bitmapConverter.Parameters;
      bitmapFilterParameters.ChannelBitMask = uint.MaxValue;
      m_bitmapConverter.Parameters = bitmapFilterParameters;

      try
      {
        foreach (ImageProcessing.FilterPlugin Plugin in FilterPlugins)
        {
          if (null != Plugin)
          {

            exportSuccessful = false;

            m_exportMarkerEntries.Reset();

            m_ManagedProgress = 0;
            m_progressDisplay.Set(m_ManagedProgress);
            SubjectManager.Update();

            firstImage = GetFirstImage(m_imageSource);

            ff.InputImage = firstImage;

            ArrayList times = firstImage.GetTimeStampList(0, new Hashtable(), EDimIdentifier.DimID_Master);
            if (times.Count > 0)
            {
              m_exportMarkerEntries.StartTime = (System.DateTime)times[0];
            }

            DMImageDescription firstImageDescription = firstImage.GetImageDescription();
            DMDimensionDescription firstXDescription = firstImageDescription.GetDimDescription(EDimIdentifier.DimID_X);

            m_exportMarkerEntries.PixelSize = firstXDescription.Length / firstXDescription.NumberOfElements;
            m_exportMarkerEntries.ImageWidth = ff.GetFrameSize().Width;
            m_exportMarkerEntries.Text = CreateFrameDescription(firstImage, 0);

            // Steps count frames only, since all channels end up in one frame here.
            m_ManagedProgressStep = 1.0 / (double)CountFrames(m_imageSource.ElementID);

            if (times.Count > 0)
            {
              m_exportMarkerEntries.ImageTime = (System.DateTime)times[0];
            }

            // Frame 0 is run through the plugin, and its output, not the raw frame, becomes the
            // first bitmap.
            Plugin.Filter.InputImage = ff.GetFrame(0);
            Plugin.Filter.GenerateOutputData();
            m_bitmapConverter.InputImage = Plugin.Filter.OutputImage;

            // Plugin movie name is the base name, then the plugin's Label, then the original
            // extension; movie.avi with a label Sharp gives movieSharp.avi.
            string fileName = Path.GetFileNameWithoutExtension(m_imageName) + Plugin.Label +
              Path.GetExtension(m_imageName);

            fileName = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(m_imageName), fileName);
            
            if (File.Exists(fileName))
            {
              DialogResult res = RALVONOMessageBox.Show(fileName + " " +
                ResLibrary.ResObj.Instance.GetString("ID_AviExportFilter_MsgBox_FileExist"), "LAS AF", MessageBoxButtons.YesNo);

              // Declining ends SaveFilter for this plugin and all later ones.
              if (res != DialogResult.Yes)
                return;
            }

            // First image has a different creator than the others, so we create it here
            // We have to do this for each channel to prevent overlays
            m_aviManager = CreateManager(fileName);

            using (Bitmap firstBitmap = m_bitmapConverter.GetBitmap())
            {
              m_exportMarkerEntries.DrawToBitmap(firstBitmap);

              // Add Annotation to first frame of Video
              if (m_useStoredAnnotations)
              {
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(firstBitmap))
                  {
                    for (int i=m_roiGraphics.Count-1; i>=0; i--)
                      {
                        GraphicsObjectBase ann = (GraphicsObjectBase)m_roiGraphics[i];
                        ann.Draw(g);
                    }
                  }
              }

              m_aviStream = m_aviManager.AddVideoStream(useCompression, frameRate, firstBitmap);
            } // using (Bitmap firstBitmap = ...)

            // A null stream only closes the manager before the loop moves to the next plugin.
            if (m_aviStream != null)
            {
              m_progressDisplay.Set(0.0);
              SubjectManager.Update();

              m_frameSize = GetFirstFrameSize(m_imageSource);
              bool firstFrame = true;
              SaveFilterImages(m_imageSource, Plugin, ref m_aviStream, ref firstFrame);
            }
            else
            {
              m_aviManager.Close();
              m_aviManager = null;
            }

            exportSuccessful = true;
          } // if Plugin
        } // foreach
      }
      catch (Exception e)
      {
        DebugTracer tracer = new DebugTracer();
        tracer.Write(e);
        tracer.Trace();
        exceptionString = e.Message;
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

      if (!exportSuccessful)
      {
        RALVONOMessageBox.Show(ResLibrary.ResObj.Instance.GetString("ID_AviExportFilter_MsgBox_ExportError") + exceptionString,
          ResLibrary.ResObj.Instance.GetString("ID_AviExportFilter_MsgBox_ExportError_Caption"), MessageBoxButtons.OK,
          MessageBoxIcon.Error);
      }
    }

    #region Private member functions

    /// <summary>
    /// Checks if the specified image is valid for exporting.
    /// There are some conditions that need to be checked.
    /// </summary>
    /// <param name="Desc">The image.</param>
    /// <returns>True if image is valid, false otherwise.</returns>
    private bool CheckImage(DMImageDescription Desc)
    {
      // Null descriptions and images with at most one dimension are rejected, since dimensions 0
      // and 1 form the frame plane used by CountFrames and CreateDimPositions.
      if(Desc == null) return false;
      if(Desc.NumberOfDimensions <= 1) return false;

      return true;
    }

    /// <summary>
    /// Finds the first valid image inside a node and returns it.
    /// </summary>
    /// <param name="source">The node to search the frame in.</param>
    /// <returns>the first frame found</returns>
    private DMImage GetFirstImage(DMObject source)
    {
      // Resolves the object's tree node and searches it depth-first. The found image is returned,
      // not the source, so a collection yields its first valid image.
      CommonDataStructures.DCNode node  = CommonDataStructures.ExperimentManager.Instance.GetNode (source.ElementID);

      node = GetFirstImage(node);
      if(node == null)
      {
        // Thrown when the subtree holds no image with two or more dimensions.
        throw new IndexOutOfRangeException("No image found in the series");
      }

      return (DMImage)node.GetDataContainerElement ();
    }

        /// <summary>
        /// Finds the first valid image inside a node and returns it.
        /// </summary>
        /// <param name="source">The node to search the frame in.</param>
        /// <returns>the first frame found</returns>
        private CommonDataStructures.DCNode GetFirstImage(CommonDataStructures.DCNode Source)
        {
            // Depth-first pre-order search: the node itself if it is a valid image, otherwise its
            // children in order.
            if((Source.Type == typeof(DMImage)) && (CheckImage(Source.ImageDescription))) return (Source);

            CommonDataStructures.DCNode node;
            CommonDataStructures.DCNode child;

            foreach (CommonDataStructures.DCNode item in Source.Children)
            {
                if (item.Type == typeof(DMImage))
                {
                    // An image child that fails CheckImage is skipped without searching beneath
                    // it.
                    if (CheckImage(item.ImageDescription) == false) continue;

                    child = item;

                    return child;
                }

                //NOTE: We do this only, as long as we don't find an image.
                node = GetFirstImage(item);

                if (node != null)
                {
                    child = node;
                    return child;
                }

            }
            return null;
        }

    /// <summary>
    /// Gets the first frame size.
    /// </summary>
    /// <param name="image">The image.</param>
    /// <returns></returns>
    private Size GetFirstFrameSize(DMObject source)
    {
      // Uses its own frame filter, leaving the shared converter's input untouched.
      FrameFilter ff = new FrameFilter();
      ff.InputImage = GetFirstImage(source);
      
      return ff.GetFrameSize();
    }

    /// <summary>
    /// Counts the valid frame number for a series
    /// </summary>
    /// <param name="Source">The root node of the imagenode</param>
    /// <returns>Valid image stack count</returns>
    private long CountFrames(Int32 SourceElementID)
    {
      // Resolves the element ID to its tree node first; SaveFilter uses this overload, while Save
      // passes the node it already holds.
      CommonDataStructures.DCNode Source  = CommonDataStructures.ExperimentManager.Instance.GetNode (SourceElementID);

      return CountFrames(Source);
    }

        /// <summary>
        /// Counts the valid frame number for a series
        /// </summary>
        /// <param name="Source">The root node of the imagenode</param>
        /// <returns>Valid image stack count</returns>
        private long CountFrames(CommonDataStructures.DCNode Source)
        {
            // A missing node counts as 0 frames.
            if (Source == null) return 0;

            if (Source.Type == typeof(DMImage))
            {
                if (CheckImage(Source.ImageDescription) == false) return 0;

                // Frame count of one image comes from FrameFilter.CalculateFrameCount, with
                // dimensions 0 and 1 as the frame plane.
                return FrameFilter.CalculateFrameCount(Source.ImageDescription,
                                                       Source.ImageDescription.GetDimDescription(0).DimID,
                                                       Source.ImageDescription.GetDimDescription(1).DimID);
            }

            // Other nodes sum their children's counts recursively.
            long count = 0;
            foreach (CommonDataStructures.DCNode item in Source.Children)
            {
                count += CountFrames(item);
            }

            return count;
        }

    private ROISet LoadAnnotations(DMImage image)
    {
      // Takes the repository's annotation set and empties it before filling it with this image's
      // annotations.
      ROISet result = ROIRepository.Instance.GetROISet(ROIRepository.ROISetID_Annotation);
      result.Clear();

      AnnotationsAttachment annotAttach = new AnnotationsAttachment();

      if(image != null)
      {
        // Fills annotAttach from the image's attachment; an image without annotations leaves the
        // set empty.
        image.GetAttachment (annotAttach);
        if(annotAttach.AnnotationArray != null && annotAttach.AnnotationArray.Count > 0)
        {
          ulong setID = result.ID;

          foreach (SingleROI item in annotAttach.AnnotationArray)
          {
            result.Add (item);

            PointF translation = item.Transformation.Translation;

            item.Name = "";

            switch (item.ROIType)
            {
              // Annotation, text, line and profile entries get the default annotation colour;
              // other types keep their stored colour.
              case (EROIType.Annotation):
              case (EROIType.Text):
              case (EROIType.Line):
              case (EROIType.Profile):
              {
                item.ROIColor = SingleROI.DefaultAnnotationColour; 
                break;
              }
            }
          }
        }
      }

      return result;
    }

    private void PrepareAnnotations(DMImage image)
    {
      // Returns at once unless stored annotations are enabled, leaving any earlier graphics in
      // place.
      if (m_useStoredAnnotations == false) return;
    
      DMImageDescription imageDescription = image.GetImageDescription();
      DMDimensionDescription xDimDescription = imageDescription.GetDimDescription(EDimIdentifier.DimID_X);

      //clear graphics
      while (m_roiGraphics.Count > 0)
      {
        // Removed from the list before Dispose, so no disposed object stays in it.
        GraphicsObjectBase item = (GraphicsObjectBase) m_roiGraphics[0];
        m_roiGraphics.RemoveAt(0);
        item.Dispose();
      }

      ROISet annSet = LoadAnnotations(image);

      if(annSet != null && annSet.Count > 0)
      {
        // One scale transform shared by every annotation of this image maps its physical extent
        // onto the pixel grid.
        ScaleTransform st = new ScaleTransform();
        DMImageDescription desc = image.GetImageDescription();
        DMDimensionDescription ydim = imageDescription.GetDimDescription(EDimIdentifier.DimID_Y);

        // x starts at minus origin minus half the length of dimension 0, y at origin minus half
        // the length of dimension 1, with the full lengths as size. Origin 0 and length 100 on
        // both give (-50, -50, 100, 100).
        st.WorldCoordinates = new RectangleF((float)(-desc.GetDimDescription(0).Origin - desc.GetDimDescription(0).Length / 2),
         (float)(desc.GetDimDescription(1).Origin - desc.GetDimDescription(1).Length / 2),
          (float)desc.GetDimDescription(0).Length,
          (float)desc.GetDimDescription(1).Length);
        st.YStart = EnumYOrigin.Top;
        // Drawing area is one unit per pixel, from 0 to the X and Y element counts, with Y counted
        // from the top.
        st.m_DrawingArea = new RectangleF(0, 0, 
          (float)xDimDescription.NumberOfElements, 
          (float)ydim.NumberOfElements);

        foreach (ROI item in annSet)
        {
          GraphicsObjectBase gObj = ROIGraphicsObjectConverter.ROIToGraphicsObject(item);
          gObj.Transformation = st;

          m_roiGraphics.Add(gObj);
        }
      }
    }


        /// <summary>
        ///  Movies are not saved in their original non lut mapped state.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="outputStream"></param>
        /// <param name="skipFirstFrame"></param>
        private void SaveOverlayedImages(DMObject source, ref VideoStream outputStream, ref bool skipFirstFrame)
        {
            // An image source is written frame by frame; collections and experiments recurse into
            // their children; any other object writes nothing.
            if(source is DMImage)
            {
              if (CheckImage((source as DMImage).GetImageDescription()) == false) return;

                FrameFilter ff = new FrameFilter();

                ff.InputImage = (source as DMImage);

                Bitmap bmp;

                DMImage srcImage = source as DMImage;

                // Annotations are rebuilt per image, so each image draws its own attachment.
                PrepareAnnotations(srcImage);

                ArrayList timeList = srcImage.GetTimeStampList(0, new Hashtable(), EDimIdentifier.DimID_Master);

                DMImageDescription desc = srcImage.GetImageDescription();

                DMDimensionDescription XDims = desc.GetDimDescription (EDimIdentifier.DimID_X);

                m_exportMarkerEntries.PixelSize = XDims.Length / XDims.NumberOfElements;
                m_exportMarkerEntries.ImageWidth  = ff.GetFrameSize().Width;
                // Markers are hidden unless the X unit compares equal to "m".
                m_exportMarkerEntries.Hide  = XDims.Unit.CompareTo("m") != 0;

                // The flag is true only for the first image reached, whose frame 0 opened the
                // stream. Clearing it through ref makes every later image, including those found
                // in recursion, start at frame 0.
                long firstFrameIndex = (skipFirstFrame)?1:0;
                skipFirstFrame = false;

                for(long framecounter = firstFrameIndex; framecounter<ff.GetFrameCount (); framecounter ++)
                {
                  m_exportMarkerEntries.Text = CreateFrameDescription(source as DMImage, framecounter);

                  // Stamps are laid out per channel within each frame, so this reads channel 0 of
                  // the frame; frame 5 of a 3-channel image reads index 15.
                  long timeIndex = framecounter * srcImage.GetImageDescription().NumberOfChannels;

                  if (timeIndex < timeList.Count)
                  {
                    m_exportMarkerEntries.ImageTime = (System.DateTime)timeList[(int)timeIndex];
                  }
                  else
                  {
                    m_exportMarkerEntries.ImageTime = System.DateTime.MinValue;
                  }

                    // Frames sized unlike the first frame get markers at their own size and are
                    // then scaled into a 24-bit bitmap of the first frame's size.
                    if(m_frameSize != ff.GetFrameSize())
                    {
                        m_bitmapConverter.InputImage = ff.GetFrame(framecounter);
                        bmp = new Bitmap(m_frameSize.Width, m_frameSize.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                        using (Bitmap srcBmp = m_bitmapConverter.GetBitmap())
                        {
                            m_exportMarkerEntries.DrawToBitmap(srcBmp);
                            BitmapFilter.ResizeBitmap(srcBmp, bmp);
                        }
                    }
                    else
                    {
                        m_bitmapConverter.InputImage = ff.GetFrame(framecounter);
                        // Same size: the converted bitmap is used as is, with markers drawn on it.
                        bmp = m_bitmapConverter.GetBitmap();
                        m_exportMarkerEntries.DrawToBitmap(bmp);
                    }
                    

                    // Add annotations to the frame
                    if (m_useStoredAnnotations)
                    {
                        
                        using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
                        {
                            for (int i=m_roiGraphics.Count-1; i>=0; i--)
                            {
                                GraphicsObjectBase ann = (GraphicsObjectBase)m_roiGraphics[i];
                                ann.Draw(g); 
                            }
                        }
                    }


                    // The finished bitmap is added to the stream and then disposed, once per
                    // frame.
                    outputStream.AddFrame (bmp);
                    bmp.Dispose();

                    m_ManagedProgress += m_ManagedProgressStep;
                    // Shown progress is rounded to two decimals: 0.12345 gives 12.345 + 0.5 =
                    // 12.845, truncated to 12, shown as 0.12.
                    m_progressDisplay.Set(((int)(m_ManagedProgress * 100.0 + 0.5)) / 100.0);
                    SubjectManager.Update();
                }

                return;
            }

            if((source is DMCollection) || (source is DMExperiment))
            {
                // Children are read from the source's tree node and visited in order, passing the
                // skip flag through by reference.
                CommonDataStructures.DCNode sourceNode  = CommonDataStructures.ExperimentManager.Instance.GetNode (source.ElementID);

                foreach (CommonDataStructures.DCNode item in sourceNode.Children)
                {
                     DMObject newSrc = item.GetDataContainerElement ();
                     
                     SaveOverlayedImages(newSrc, ref outputStream, ref skipFirstFrame);
                }

                return;
            }
        }


        /// <summary>
        /// Same walk as SaveOverlayedImages, but every frame is passed through the plugin first.
        /// </summary>
        private void SaveFilterImages(DMObject source, ImageProcessing.FilterPlugin Plugin, ref VideoStream outputStream, ref bool skipFirstFrame)
        {
          if (source is DMImage)
          {
            if (CheckImage((source as DMImage).GetImageDescription()) == false) return;

            FrameFilter ff = new FrameFilter();
            ff.InputImage = (source as DMImage);

            Bitmap bmp;

            DMImage srcImage = source as DMImage;

            PrepareAnnotations(srcImage);

            ArrayList timeList = srcImage.GetTimeStampList(0, new Hashtable(), EDimIdentifier.DimID_Master);

            DMImageDescription desc = srcImage.GetImageDescription();

            DMDimensionDescription XDims = desc.GetDimDescription(EDimIdentifier.DimID_X);

            m_exportMarkerEntries.PixelSize = XDims.Length / XDims.NumberOfElements;
            m_exportMarkerEntries.ImageWidth = ff.GetFrameSize().Width;
            m_exportMarkerEntries.Hide = XDims.Unit.CompareTo("m") != 0;

            long firstFrameIndex = (skipFirstFrame) ? 1 : 0;
            skipFirstFrame = false;

            for (long framecounter = firstFrameIndex; framecounter < ff.GetFrameCount(); framecounter++)
            {
              m_exportMarkerEntries.Text = CreateFrameDescription(source as DMImage, framecounter);

              long timeIndex = framecounter * srcImage.GetImageDescription().NumberOfChannels;

              if (timeIndex < timeList.Count)
              {
                m_exportMarkerEntries.ImageTime = (System.DateTime)timeList[(int)timeIndex];
              }
              else
              {
                m_exportMarkerEntries.ImageTime = System.DateTime.MinValue;
              }

              if (m_frameSize != ff.GetFrameSize())
              {
                // The plugin filters each frame before conversion in both size branches, so the
                // stream holds only filtered frames.
                Plugin.Filter.InputImage = ff.GetFrame(framecounter);
                Plugin.Filter.GenerateOutputData();
                m_bitmapConverter.InputImage = Plugin.Filter.OutputImage;
                bmp = new Bitmap(m_frameSize.Width, m_frameSize.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                using (Bitmap srcBmp = m_bitmapConverter.GetBitmap())
                {
                  m_exportMarkerEntries.DrawToBitmap(srcBmp);
                  BitmapFilter.ResizeBitmap(srcBmp, bmp);
                }
              }
              else
              {
                Plugin.Filter.InputImage = ff.GetFrame(framecounter);
                Plugin.Filter.GenerateOutputData();
                m_bitmapConverter.InputImage = Plugin.Filter.OutputImage;

                bmp = m_bitmapConverter.GetBitmap();
                m_exportMarkerEntries.DrawToBitmap(bmp);
              }


              // Add annotations to the frame
              if (m_useStoredAnnotations)
              {
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
                {
                  for (int i=m_roiGraphics.Count-1; i>=0; i--)
                    {
                      GraphicsObjectBase ann = (GraphicsObjectBase)m_roiGraphics[i];
                      ann.Draw(g);
                    }
                }
              }


              outputStream.AddFrame(bmp);
              bmp.Dispose();

              m_ManagedProgress += m_ManagedProgressStep;
              m_progressDisplay.Set(((int)(m_ManagedProgress * 100.0 + 0.5)) / 100.0);
              SubjectManager.Update();
            }

            return;
          }

          if ((source is DMCollection) || (source is DMExperiment))
          {
            CommonDataStructures.DCNode sourceNode = CommonDataStructures.ExperimentManager.Instance.GetNode(source.ElementID);

            foreach (CommonDataStructures.DCNode item in sourceNode.Children)
            {
              DMObject newSrc = item.GetDataContainerElement();

              SaveFilterImages(newSrc, Plugin, ref outputStream, ref skipFirstFrame);
            }

            return;
          }
        }


        /// <summary>
        /// Same tree walk and first-frame skip as SaveOverlayedImages, but each frame is converted
        /// with only channelNum's bit set and takes that channel's time stamp.
        /// </summary>
        private void SaveNonOverlayedImages(DMObject source , ref VideoStream outputStream, int channelNum, ref bool skipFirstFrame)
        {
          if(source is DMImage)
          {
            if (CheckImage((source as DMImage).GetImageDescription()) == false) return;

            FrameFilter ff = new FrameFilter();

            ff.InputImage = (source as DMImage);

            Bitmap bmp;

            DMImage srcImage = source as DMImage;

            ArrayList timeList = srcImage.GetTimeStampList (0, new Hashtable (), EDimIdentifier.DimID_Master);

            PrepareAnnotations(srcImage);

            DMImageDescription desc = srcImage.GetImageDescription();

            DMDimensionDescription XDims = desc.GetDimDescription(EDimIdentifier.DimID_X);
            m_exportMarkerEntries.PixelSize = XDims.Length / XDims.NumberOfElements;
            m_exportMarkerEntries.ImageWidth  = ff.GetFrameSize().Width;

            long firstFrameIndex = (skipFirstFrame)?1:0;
            skipFirstFrame = false;

            for(long framecounter = firstFrameIndex; framecounter<ff.GetFrameCount (); framecounter ++)
            {
              m_bitmapConverter.InputImage = ff.GetFrame(framecounter);

              BitmapFilter.ParameterSet bitmapFilterParameters = m_bitmapConverter.Parameters;
              // The mask is set again for every frame after the input changes, keeping the
              // converter on this one channel.
              bitmapFilterParameters.ChannelBitMask = 1u << channelNum;
              m_bitmapConverter.Parameters = bitmapFilterParameters;

              m_exportMarkerEntries.Text = CreateFrameDescription(source as DMImage, framecounter);
              // Stamp index is frame times channels plus channel: frame 5, 3 channels, channel 1
              // gives 16.
              int timeIndex = (int)framecounter * srcImage.GetImageDescription().NumberOfChannels + channelNum;

              if (timeIndex < timeList.Count)
              {
                m_exportMarkerEntries.ImageTime = (System.DateTime)timeList[timeIndex];
              }
              else
              {
                m_exportMarkerEntries.ImageTime = System.DateTime.MinValue;
              }


              // In this writer, markers are drawn after any resize, on the bitmap that goes into
              // the stream.
              if (m_frameSize != ff.GetFrameSize())
              {
                bmp = new Bitmap(m_frameSize.Width, m_frameSize.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                BitmapFilter.ResizeBitmap(m_bitmapConverter.GetBitmap(), bmp);
              }
              else
              {
                bmp = m_bitmapConverter.GetBitmap();
              }

              m_exportMarkerEntries.DrawToBitmap(bmp);


              // Add annotations to the frame
              if (m_useStoredAnnotations)
              {
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
                {
                  for (int i=m_roiGraphics.Count-1; i>=0; i--)
                  {
                    GraphicsObjectBase ann = (GraphicsObjectBase)m_roiGraphics[i];
                    ann.Draw(g);
                  }
                }
              }


              outputStream.AddFrame (bmp);
              bmp.Dispose();

              m_ManagedProgress += m_ManagedProgressStep;
              m_progressDisplay.Set(((int)(m_ManagedProgress * 100.0 + 0.5)) / 100.0);
              SubjectManager.Update();
            }

            return;
          }

          if((source is DMCollection) || (source is DMExperiment))
          {
            CommonDataStructures.DCNode sourceNode  = CommonDataStructures.ExperimentManager.Instance.GetNode (source.ElementID);

            foreach (CommonDataStructures.DCNode item in sourceNode.Children)
            {
              DMObject newSrc = item.GetDataContainerElement ();

              SaveNonOverlayedImages(newSrc, ref outputStream, channelNum, ref skipFirstFrame);
            }

            return;
          }
    }

    /// <summary>
    /// Creates an array containing all positions for all dimensions except z, time and lambda.
    /// </summary>
    /// <param name="Img">The image.</param>
    /// <param name="frameNumber">The frame number.</param>
    /// <returns></returns>
    private ArrayList CreateDimPositions(DMImage Img, long frameNumber)
    {
      // Splits a frame number into one index per dimension from 2 upward, with the lowest of those
      // dimensions changing fastest.
      DMImageDescription Desc = Img.GetImageDescription();

      long mult = 1;

      // mult starts as the product of all element counts outside the frame plane.
      for(int i = 2; i<Desc.NumberOfDimensions; i++)
      {
        mult *= (long)Desc.GetDimDescription(i).NumberOfElements;
      }

      ArrayList list = new ArrayList();
      long Number = frameNumber;

      // From the highest dimension down, each index is the quotient by the product of the lower
      // counts. Z with 3 and T with 4 elements, frame 7: mult 12 becomes 3, T index 2, remainder
      // 1; mult becomes 1, Z index 1; [2,1] reversed gives [1,2].
      for(int i = Desc.NumberOfDimensions-1; i >= 2; i--)
      {
        DMDimensionDescription dDesc = Desc.GetDimDescription (i);

        mult /= (long)dDesc.NumberOfElements;

        long value = Number / mult;

        list.Add(value);
        Number -= value * mult;
      }

      // Reversed so entry 0 belongs to dimension 2, matching the j - 2 lookup in
      // CreateFrameDescription.
      list.Reverse();

      return list;
    }

        /// <summary>
        /// Creates a unique exposure description string.
        /// </summary>
        /// <param name="image">The image to use as a base.</param>
        /// <param name="exposureNumber">The exposure number.</param>
        /// <returns></returns>
        protected string CreateFrameDescription(DMImage image, long exposureNumber)
        {
            // Each dimension from 2 upward adds one line that starts with a space and ends in CR
            // LF; dimension IDs not handled below add nothing.
            string retString = "";

            try
            {
                DMImageDescription desc = image.GetImageDescription();
                // Time-dimension stamps; the first one is the zero point for elapsed-time labels.
                ArrayList lambdaList = image.GetTimeStampList(0, new Hashtable(), EDimIdentifier.DimID_Time);
                DateTime first = DateTime.MinValue;

                int i = 1;

                if (lambdaList.Count > 0) first = (DateTime)lambdaList[0];

                long exposureCounter = exposureNumber;

                ArrayList dimPos = CreateDimPositions(image, exposureCounter);

                for (int j = 2; j < desc.NumberOfDimensions; j++)
                {
                    string tmpString = "";
                    DMDimensionDescription dDesc = desc.GetDimDescription(j);
                    long value = (long)dimPos[j - 2];

                    // A dimension with several elements but zero length has no physical scale, so
                    // only the 1-based position is shown: index 2 gives pos=3.
                    if ((dDesc.NumberOfElements > 1) && (dDesc.Length == 0))
                    {
                        tmpString = " " + dDesc.DimensionTag + " pos=" + (value + 1).ToString() + "\r\n";
                        retString += tmpString;
                        continue;
                    }

                    // Physical value of the element at this index, scaled and labelled below by
                    // dimension type.
                    double refValue = dDesc.GetPhysicalValueOfElement((uint)value);

                    switch (dDesc.DimID)
                    {
                        case EDimIdentifier.DimID_Z:
                            {
                                // Z values are scaled by 10^6 and shown with one decimal in µm:
                                // 0.0000025 gives 2.5µm.
                                refValue *= 1000000;
                                tmpString = " " + dDesc.DimensionTag + "=" + refValue.ToString("0.0") + "µm\r\n";

                                i *= (int)dDesc.NumberOfElements;
                                break;
                            }

                        case EDimIdentifier.DimID_Lambda:
                        case EDimIdentifier.DimID_External_0:
                            {
                                // Lambda and External_0 are scaled by 10^9 and shown as whole nm:
                                // 0.000000488 gives 488nm.
                                refValue *= 1000000000;
                                tmpString = " " + dDesc.DimensionTag + "=" + refValue.ToString("0") + "nm\r\n";

                                i *= (int)dDesc.NumberOfElements;
                                break;
                            }

                        case EDimIdentifier.DimID_Time:
                            {
                                // Elapsed seconds since the first stamp are used only when this
                                // index has a stamp and the stamp count equals the element count;
                                // otherwise the physical value is shown. Both use three decimals.
                                if ((value < lambdaList.Count) && ((int)dDesc.NumberOfElements == lambdaList.Count))
                                {
                                    DateTime currentTime = (DateTime)lambdaList[(int)value];

                                    System.TimeSpan span = currentTime.Subtract(first);

                                    tmpString = " " + dDesc.DimensionTag + "=" + span.TotalSeconds.ToString("0.000") + "sec\r\n";
                                }
                                else
                                {
                                    tmpString = " " + dDesc.DimensionTag + "=" + refValue.ToString("0.000") + "sec\r\n";
                                }
                                
                                break;
                            }

                        case EDimIdentifier.DimID_External_2:
                            {
                                // External_2 shows the value with one decimal, followed by the
                                // dimension's own unit.
                                tmpString = " " + dDesc.DimensionTag + "=" + refValue.ToString("0.0") + dDesc.Unit + "\r\n";

                                i *= (int)dDesc.NumberOfElements;
                                break;
                            }
                    }

                    retString += tmpString;
                }
            }
            catch (DMException exception)
            {
                // A DMException yields an empty description instead of stopping the export; other
                // exceptions pass to the caller.
                DebugTracer tracer = new DebugTracer();
                tracer.Write(exception);
                tracer.Trace();
                retString = String.Empty;
            }

            return retString;
    }


    #endregion Private member functions

    #region IDisposable Members
    /// <summary>
    /// Releases the converter and the annotation graphics; the converter is nulled and the list
    /// emptied, so a second call does nothing.
    /// </summary>
    public void Dispose()
    {
      if(m_bitmapConverter != null)
      {
        m_bitmapConverter.Dispose();
        m_bitmapConverter = null;
      }

      if(m_roiGraphics != null)
      {
        //clear graphics
        while (m_roiGraphics.Count > 0)
        {
          GraphicsObjectBase item = (GraphicsObjectBase) m_roiGraphics[0];
          m_roiGraphics.RemoveAt(0);
          item.Dispose();
        }
       }
    }
    #endregion
  }
}
