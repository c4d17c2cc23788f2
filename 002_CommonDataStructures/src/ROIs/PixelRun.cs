using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using SoftwarePatterns;
using CommonDataStructures.ROIs;
using TaldeVel;

namespace CommonDataStructures.ROIs
{
  public struct PixelRun
  {
    public Point Start;
    /// <summary>
    /// Precomputed index of Start in the flat data buffer, so a run can be reached without working
    /// out row times width again.
    /// </summary>
    public ulong MemOffset; // offset in linear datamemsize for better performance
    /// <summary>
    /// A single run holds at most 65535 pixels.
    /// </summary>
    public ushort RunLength;
  }
}
