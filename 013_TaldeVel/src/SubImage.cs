using System;
using System.Drawing;

namespace TaldeVel
{
  /// <summary>
  /// A part of an image: its own description over the parent image's memory from an offset on.
  /// </summary>
  public class SubImage : IImage
  {
    /// <summary> The image whose memory this is part of. </summary>
    private DMImage            m_Parent;

    /// <summary> Byte offset in the parent's memory. </summary>
    private UInt64             m_Offset;

    /// <summary> The description of the part. </summary>
    private DMImageDescription m_Description;

    /// <summary>
    /// Constructor
    /// </summary>
    public SubImage(DMImage Parent, UInt64 Offset, DMImageDescription Description)
    {
      m_Parent      = Parent;
      m_Offset      = Offset;
      m_Description = (DMImageDescription)Description.Clone();
    }

    /// <summary>
    /// The image whose memory this is part of
    /// </summary>
    public DMImage Parent
    {
      get { return m_Parent; }
    }

    public MemoryAccess GetMemory(UInt64 Offset, UInt64 Size, bool bFlushOnRelease)
    {
      return m_Parent.GetMemory(m_Offset + Offset, Size, bFlushOnRelease);
    }

    public MemoryAccess GetMemory(bool bFlushOnRelease)
    {
      return m_Parent.GetMemory(m_Offset, GetMemorySize(), bFlushOnRelease);
    }

    public SubImage GetSubImage(UInt64 Offset, DMImageDescription Desc)
    {
      return new SubImage(m_Parent, m_Offset + Offset, Desc);
    }

    public SubImage GetRegion(Rectangle region)
    {
      return DMImage.RegionOf(m_Parent, m_Offset, m_Description, region);
    }

    public DMImageDescription GetImageDescription()
    {
      return (DMImageDescription)m_Description.Clone();
    }

    public CPPDCImageRef GetDCImageRef()
    {
      return m_Parent.GetDCImageRef();
    }

    public MemoryLock LockMemory(bool bChangeMemoryFlagAfterRelease)
    {
      return m_Parent.LockMemory(bChangeMemoryFlagAfterRelease);
    }

    /// <summary>
    /// The bytes the description addresses
    /// </summary>
    public UInt64 GetMemorySize()
    {
      return m_Description.RequiredMemorySize;
    }

    public UInt64 GetMemoryOffset()
    {
      return m_Offset;
    }

    public Rectangle FrameRectangle
    {
      get { return DMImage.FrameOf(m_Description); }
    }

    /// <summary>
    /// The parent image's name
    /// </summary>
    public string Name
    {
      get { return m_Parent.Name; }
      set { m_Parent.Name = value; }
    }

    /// <summary>
    /// The parent image's element ID
    /// </summary>
    public int ElementID
    {
      get { return m_Parent.ElementID; }
    }

    /// <summary>
    /// Copies the parent image's attachments onto Target
    /// </summary>
    public void CopyAttachmentsTo(DMObject Target)
    {
      m_Parent.CopyAttachmentsTo(Target);
    }
  }
}
