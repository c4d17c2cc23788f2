using System;
using System.Drawing;
using ImageConversion.AviFile;
using QuickTime;

namespace ImageConversion
{
  /// <summary>
  /// Provides saving capabilities for an image series in QuickTime format. The frames are made as
  /// for an avi file (overlays or one movie per channel, markers, stored annotations, one movie per
  /// filter plugin); QuickTime writes them into the movie files.
  /// </summary>
  public class QuickTimeExportFilter : AviExportFilter
  {
    public QuickTimeExportFilter(string outputFilename) : base(outputFilename)
    {
    }

    /// <summary>
    /// Tells whether QuickTime is installed; without it there is no QuickTime export.
    /// </summary>
    public static bool isQuickTimeAvailable()
    {
      return QTQuickTime.IsQuickTimeAvailable();
    }

    protected override AviManager CreateManager(string fileName)
    {
      return new QuickTimeMovieManager(fileName);
    }

    #region Movie writing

    /// <summary>
    /// Writes one QuickTime movie in the place of an avi file.
    /// </summary>
    private class QuickTimeMovieManager : AviManager
    {
      private string m_fileName;
      private QTMovie m_movie = null;

      public QuickTimeMovieManager(string fileName)
      {
        m_fileName = fileName;
      }

      /// <summary>
      /// Begins the movie, sized after the first frame, and writes that frame. QuickTime stores the
      /// frames uncompressed, whatever the options ask for.
      /// </summary>
      public override VideoStream AddVideoStream(Avi.AVICOMPRESSOPTIONS compressOptions, double frameRate, Bitmap firstFrame)
      {
        m_movie = new QTMovie(m_fileName, firstFrame.Width, firstFrame.Height, frameRate);
        VideoStream stream = new QuickTimeVideoStream(this, m_movie, compressOptions, frameRate, firstFrame.Width, firstFrame.Height);
        stream.AddFrame(firstFrame);
        return stream;
      }

      public override void Close()
      {
        if (m_movie != null)
        {
          m_movie.Close();
          m_movie = null;
        }
      }
    }

    /// <summary>
    /// Hands every frame to the QuickTime movie.
    /// </summary>
    private class QuickTimeVideoStream : VideoStream
    {
      private QTMovie m_movie;

      public QuickTimeVideoStream(AviManager manager, QTMovie movie, Avi.AVICOMPRESSOPTIONS compressOptions, double frameRate, int width, int height)
        : base(manager, compressOptions, frameRate, width, height)
      {
        m_movie = movie;
      }

      public override void AddFrame(Bitmap bmp)
      {
        m_movie.AddFrame(bmp);
      }
    }

    #endregion
  }
}
