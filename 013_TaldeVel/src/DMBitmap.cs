using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace TaldeVel
{
  /// <summary>
  /// Retrieves a bitmap object from the container
  /// </summary>
  public partial class DMBitmap : IDisposable
  {
    /// <summary>
    /// The bitmap image
    /// </summary>
    private System.Drawing.Bitmap  m_pBitmap = null;

    /// <summary>
    /// The memory access
    /// </summary>
    private MemoryAccess m_pMemoryAccess = null;

    /// <summary>
    /// Contructs a bitmap from the image memoroy 
    /// </summary>
    /// <param name="pMemoryAccess">The memory </param>
    /// <param name="pImageDesc">The image decription</param>
    private unsafe System.Drawing.Bitmap  CreateBitmap(MemoryAccess pMemoryAccess, DMImageDescription  pImageDesc)
    {
      UInt64            Width, Height, Stride;

      // Extract dimensions
      Width        = pImageDesc.GetDimDescription(0).NumberOfElements;
      // Dimension 0 is taken as width and 1 as height by position, not by ID; fewer than two
      // dimensions throw.
      Height       = pImageDesc.GetDimDescription(1).NumberOfElements;
      Stride       = pImageDesc.GetDimDescription(1).MemoryIncrement.BytesInc;

      // GDI+ wants a row stride that is a multiple of 4, and 24-bit RGB needs three 8-bit channels
      // at byte offsets 0, 1 and 2.
      if ((0    == (Stride & 3))
        && (3   == pImageDesc.NumberOfChannels) 
        && (8   == pImageDesc.GetChannelDescription(0).Resolution) 
        && (0   == pImageDesc.GetChannelDescription(0).MemoryOffset.BytesInc)
        && (8   == pImageDesc.GetChannelDescription(1).Resolution) 
        && (1   == pImageDesc.GetChannelDescription(1).MemoryOffset.BytesInc)
        && (8   == pImageDesc.GetChannelDescription(2).Resolution) 
        && (2   == pImageDesc.GetChannelDescription(2).MemoryOffset.BytesInc) )
      {
        // The bitmap uses the container memory without copying, so m_pMemoryAccess must stay alive
        // as long as the bitmap does.
        IntPtr Scan0    = new System.IntPtr(pMemoryAccess.GetMemoryPtr());
        // The casts to int cut off sizes above Int32.MaxValue.
        return new System.Drawing.Bitmap((int)Width, (int)Height, (int)Stride, PixelFormat.Format24bppRgb, Scan0);
      }
      return null; //as no other than 8*RGB images are supported by .bmp yet
    }

    /// <summary>
    /// Releases the unmanaged ressources. If the bitmap is still needed somewhere, it is forwarded to
    /// GC the image destruction (calling its finalize function and freeing the wrapper class destructor).
    /// </summary>
    public virtual void Dispose()
    {
      Dispose( true );
      GC.SuppressFinalize( this );
    }

    /// <summary>
    /// Releases the unmanaged ressources. If the bitmap is still needed somewhere, it is forwarded to
    /// GC the image destruction (calling its finalize function and freeing the wrapper class destructor).
    /// </summary>
    protected virtual void Dispose( bool bDisposing )
    {
      if (bDisposing)
      {
        // The memory is released before the bitmap that points into it; no drawing may happen in
        // between.
        if (m_pMemoryAccess != null)
          m_pMemoryAccess.Dispose();
        if (m_pBitmap != null)
          m_pBitmap.Dispose();
      }
    }

    /// <summary>
    /// Constructs a bitmap image out of an IImage instance. If the image is 
    /// not usable for a wrapper-conform image conversion, then a null pointer is returned.
    /// To check whether this is the case, ask the Bitmap member property. This does not
    /// throw an exception.
    /// </summary>
    /// <param name="pImage">a wrapper-conform image object</param>
    public DMBitmap( IImage pImage )
    {
      if ( pImage != null)
      {
        // No exception escapes for a null image or memory; Bitmap just stays null.
        m_pMemoryAccess         = pImage.GetMemory( true );
        if( m_pMemoryAccess  != null)
        {
          DMImageDescription Desc = pImage.GetImageDescription();
          m_pBitmap               = CreateBitmap( m_pMemoryAccess, Desc );
        }
      }
    }

    /// <summary>
    /// Property m_pBitmap getter.
    /// </summary>
    public System.Drawing.Bitmap Bitmap
    {
      get { return m_pBitmap; }
    }

    /// <summary>
    /// Suppresses the finalization and runs the finalizer immediately.
    /// </summary>
    public void Destroy()
    {
      // Suppressed first, so the cleanup runs now and not a second time from the collector.
      GC.SuppressFinalize(this);
      Dispose(false);
    }
    

  }
}
