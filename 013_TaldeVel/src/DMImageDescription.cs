using System;
using System.Collections;
using System.Reflection;
using RALVONODataContainer;

namespace TaldeVel
{
  /// <summary>
  /// An image description object.
  /// </summary>
  [DefaultMember("Item")]
  public class DMImageDescription : ICloneable
  {
    /// <summary> List of dimensions. </summary>
    private ArrayList  m_DimList;

    /// <summary> List of channels. </summary>
    private ArrayList  m_ChannelList;

    /// <summary>
    /// Constructor. Not initializing the two diminsions and channels and their dimensions.
    /// </summary>
    public DMImageDescription() 
    {
      m_DimList     = new ArrayList();
      m_ChannelList = new ArrayList();
    }

    /// <summary>
    /// Returns the number of dimensions in the image description.
    /// </summary>
    public int NumberOfDimensions
    {
      get{ return m_DimList.Count; }
    }

    /// <summary>
    /// Tests whether image description contains dimension descrition with dim ID dimID.
    /// </summary>
    /// <param name="dimID">Identification of dimension in question.</param>
    /// <returns>True if dimension description is contained, otherwise false.</returns>
    public bool HasDimension( EDimIdentifier dimID )
    {
      return ( GetIndexOfDimDescription( dimID ) != -1 );
    }

    /// <summary>
    /// Retrieves the DMDimensionDescription, which is identified by the given dimension identifier.
    /// </summary>
    /// <param name="dimID">The identifier of dimension.</param>
    /// <returns>The dimension description great for specified dimension ID.</returns>
    public DMDimensionDescription GetDimDescription( EDimIdentifier dimID )
    {
      int  Index = GetIndexOfDimDescription( dimID );
      // An absent ID gives -1, which makes ArrayList throw ArgumentOutOfRangeException; unlike the
      // channel lookup this does not return null.
      return m_DimList[ Index ] as DMDimensionDescription;
    }

    /// <summary>
    /// Retrieves the DMDimensionDescription at 'index'.
    /// </summary>
    /// <param name="index">The dimensions index.</param>
    /// <returns>The dimension description at specified index.</returns>
    public DMDimensionDescription GetDimDescription(int index)
    {
      return m_DimList[ index ] as DMDimensionDescription;
    }

    /// <summary>
    /// Tries to add DMDimensionDescription 'DimDesc' to the list of dimensions. If the dimension ID
    /// 'DimDesc' already exists, it will be overwritten if 'bOverwrite' is 'true'. The local storing 
    /// position can be used for iteration.
    /// </summary>
    /// <param name="DimDesc">DMDimensionDescription object describing a dimension.</param>
    /// <param name="bOverwrite">Controls whether dimension is overwritten or not.</param>
    /// <returns>True if dimension description is added.</returns>
    public bool AddDimDescription( DMDimensionDescription DimDesc, bool bOverwrite)
    {
      bool Ret = true;
      EDimIdentifier ID = DimDesc.DimID;
      // Undefined IDs are refused because the index lookup can never find them again.
      if(ID == EDimIdentifier.eUndefined)
        Ret = false;
      else
      {
        int Index = GetIndexOfDimDescription(ID);
        if (Index != -1)
        {
          // An existing ID is replaced in place, so a dimension's list position stays the same
          // when it is overwritten.
          if (true == bOverwrite)
            m_DimList[Index] = DimDesc.Clone();
          else
            Ret = false;
        }
        else
          m_DimList.Add( DimDesc.Clone() );
      }
      return Ret;
    }

    /// <summary>
    /// Deletes the DMDimensionDescription at position 'index'. Using this function, iterating trough
    /// the DMDimensionDescription objects with the GetDimDescription( ePosition ) member function
    /// becomes a kind of nonsense. You are then encouraged to use the index-version.
    /// </summary>
    /// <param name="index">The list position at which an item should be removed.</param>
    public void RemoveDimDescription( int index )
    {
      // Indexes out of range are ignored silently.
      if( ( index >= 0 ) && ( index < m_DimList.Count ) )
        m_DimList.RemoveAt( index );
    }

    /// <summary>
    /// Deletes the DMDimensionDescription with the dimension ID dimID, if there is one.
    /// </summary>
    /// <param name="dimID">Identification of the dimension to remove.</param>
    public void RemoveDimDescription( EDimIdentifier dimID )
    {
      RemoveDimDescription( GetIndexOfDimDescription( dimID ) );
    }

    /// <summary>
    /// Removes all DMDimensionDescription objects from the list.
    /// </summary>
    public void RemoveAllDimDescriptions()
    {
      m_DimList.Clear();
    }

    public virtual object Clone()
    {
      DMImageDescription Ret = new DMImageDescription();

      int NoD = NumberOfDimensions;
      int i;
      for(i=0; i < NoD; ++i)
        Ret.m_DimList.Add( (m_DimList[i] as DMDimensionDescription).Clone() );

      int NoC = NumberOfChannels;
      for(i=0; i < NoC; ++i)
        Ret.m_ChannelList.Add( (m_ChannelList[i] as DMChannelDescription).Clone() );

      return Ret;
    }

    /// <summary>
    /// Compares the image description object with a second image description object.
    /// </summary>
    /// <param name="pOther">The object for reference</param>
    /// <returns>Is true if both are completely equal</returns>
    public bool Equals(DMImageDescription pOther)
    {
      // Elements are compared by position, so the same entries in a different order count as
      // different.
      bool Ret = ((pOther.NumberOfChannels == NumberOfChannels) 
                && (pOther.NumberOfDimensions == NumberOfDimensions));
      int i=0;
      if(Ret)
        for(; i<NumberOfChannels; ++i )
        {
          Ret &= (GetChannelDescription(i).Equals( pOther.GetChannelDescription(i) ));
          if(!Ret)
            break;
        }
      i=0;
      if(Ret)
        for(; i<NumberOfDimensions; ++i )
        {
          Ret &= (GetDimDescription(i).Equals( pOther.GetDimDescription(i) ));
          if(!Ret)
            break;
        }
      return Ret;
    }

    /// <summary>
    /// Returns the number of channels in the image description.
    /// </summary>
    public int NumberOfChannels
    {
      get{ return m_ChannelList.Count; }
    }

    /// <summary>
    /// Tests whether image description contains channel descrition with dim ID channelTag.
    /// </summary>
    /// <param name="channelTag">Identification of channel in question.</param>
    /// <returns>True if channel description is contained, otherwise false.</returns>
    public bool HasChannel( EChannelTag channelTag )
    {
      return ( GetIndexOfChannelDescription( channelTag ) != -1 );
    }

    /// <summary>
    /// Retrieves the DMChannelDescription with the specified channel tag or null if not existent.
    /// </summary>
    /// <param name="channelTag">The channel tag.</param>
    /// <returns>The channel description for specified channel tag.</returns>
    public DMChannelDescription GetChannelDescription( EChannelTag channelTag )
    {
      int  Index = GetIndexOfChannelDescription( channelTag );
      if ( Index == -1 )
        return null;
      return m_ChannelList[ Index ] as DMChannelDescription;
    }

    /// <summary>
    /// Retrieves the DMChannelDescription at index.
    /// </summary>
    /// <param name="index">The channel index.</param>
    /// <returns>The channel description at specified index.</returns>
    public DMChannelDescription GetChannelDescription(int index)
    {
      return m_ChannelList[ index ] as DMChannelDescription;
    }

    /// <summary>
    /// Tries to add DMChannelDescription 'ChannelDesc' to the list of channels. If the channel tag
    /// 'ChannelDesc' already exists, it will be overwritten if 'bOverwrite' is 'true'. 
    /// </summary>
    /// <param name="ChannelDesc">DMChannelDescription object describing a channel.</param>
    /// <param name="bOverwriteTaggedChannel">Controls whether channel is overwritten or not.</param>
    /// <returns>True if channel description is added.</returns>
    public bool AddChannelDescription( DMChannelDescription ChannelDesc, bool bOverwriteTaggedChannel )
    {
      bool Ret = true;
      // Unlike dimensions, an undefined tag is not refused: lookup always returns -1, so each such
      // channel is appended as a new one.
      int Index = GetIndexOfChannelDescription( ChannelDesc.ChannelTag );
      if (Index == -1)
        m_ChannelList.Add( ChannelDesc.Clone() );
      else if (bOverwriteTaggedChannel)
        m_ChannelList[Index] = ChannelDesc.Clone();
      else
        Ret = false;
      return Ret;
    }

    /// <summary>
    /// Sets channel description on a certain index. This may be handy if you use a DMChannelDescription
    /// object to access the image memory or some of its values.
    /// </summary>
    /// <param name="ChannelDesc">The new channel description</param>
    /// <param name="index">The index of the channel description to be exchanged</param>
    /// <returns>True if action was successful</returns>
    public bool SetChannelDescription( DMChannelDescription ChannelDesc, int index )
    {
      bool Ret = true;
      // Only existing slots can be replaced; this never grows the list.
      if (index < 0 || index > m_ChannelList.Count-1)
        Ret = false;
      else
        m_ChannelList[index] = ChannelDesc.Clone();
      return Ret;
    }

    /// <summary>
    /// Removes all DMChannelDescription objects from the list.
    /// </summary>
    public void RemoveAllChannelDescriptions()
    {
      m_ChannelList.Clear();
    }

    /// <summary>
    /// Returns the bytes required to perform a copy operation into another memory area.
    /// </summary>
    public UInt64 RequiredMemorySize
    { 
      get
      {
        UInt64 Stride, NoB, BitInc, NoE, Bytes, BytesInc;
        int i;

        int dimensionCount =  NumberOfDimensions;
        Bytes = 0;
        for (i=0; i<dimensionCount; ++i)
        {
          DMDimensionDescription Dim = GetDimDescription(i);
          if(Dim.NumberOfElements>0)
          {
            NoE = Dim.NumberOfElements;
            // Offset of the last element is BytesInc*(n-1), not the size of n elements; e.g. 640
            // elements with 3 byte steps give 1917.
            Stride = Dim.MemoryIncrement.BytesInc * (--NoE);
            BitInc = Dim.MemoryIncrement.BitInc * NoE;
            // Bits are turned into whole bytes, rounding up; 12 leftover bits add 1 byte and 4
            // bits that don't fill a byte add 1 more.
            Stride += (BitInc>>3);
            if((BitInc & 0x07) >0)
              ++Stride;
            Bytes += Stride;
          }
        }

        int channelCount = NumberOfChannels;
        Stride = 0;
        // With no channels the value size stays 1 byte.
        NoB = 1;
        for (i=0; i<channelCount; ++i)
        {
          DMChannelDescription Chan = GetChannelDescription(i);
          DMMemoryIncrement Offs = Chan.MemoryOffset;
          BitInc = Offs.BitInc;
          BytesInc = Offs.BytesInc + (BitInc>>3);
          if((BitInc & 0x07) >0)
            ++BytesInc;
          // Channels share the same pixel, so only the largest channel offset counts, not their
          // sum.
          if (BytesInc > Stride)
            Stride = BytesInc;
          // Only the last channel's width is used, rounded up to whole bytes; 12 bits give 2.
          NoB = (Chan.Resolution >> 3);
          if( (Chan.Resolution & 0x07) >0 )
            ++NoB;
        }

        // Last element offset plus largest channel offset plus one value size; e.g. 640x480 RGB,
        // strides 3 and 1920: 1917+919680+2+1 = 921600.
        return (NoB + Stride + Bytes);
      } 
    }

    /// <summary>
    /// Returns if the image description seems to describe a common RGB image. 
    /// That is the channel descriptions contain descriptions for R, G and B channel.
    /// </summary>
    public bool IsRGBImage()
    {
      return ( HasChannel(EChannelTag.eChan_R) 
        && HasChannel(EChannelTag.eChan_G) 
        && HasChannel(EChannelTag.eChan_B) );
    }

    /// <summary>
    ////Returns the index for a DimensionID within the array "dimlist
    ////If this expression does not exist, -1 is gonna be returned"
    /// </summary>
    /// <param name="dimID">The dimensions identification</param>
    /// <returns>The index</returns>
    private int GetIndexOfDimDescription( EDimIdentifier dimID )
    {
      // Undefined never matches, so lookups, HasDimension and adding all treat it as absent.
      if( dimID == EDimIdentifier.eUndefined) //Should never be put in here....
        return -1;
      int imax = m_DimList.Count;
      for(int i=0; i<imax; ++i)
      {
        if ( ( m_DimList[i] as DMDimensionDescription ).DimID == dimID)
          return i;
      }
      return -1;
    }

    /// <summary>
    ////Returns the index for a ChannelTag within the channel list.
    ////If this expression does not exist, -1 is gonna be returned
    /// </summary>
    /// <param name="channelTag">The channels tag.</param>
    /// <returns>The channels index.</returns>
    private int GetIndexOfChannelDescription( EChannelTag channelTag )
    {
      if( channelTag == EChannelTag.eChan_Undefined) //Should never be put in here....
        return -1;
      int imax = m_ChannelList.Count;
      for(int i=0; i<imax; ++i)
      {
        if ( ( m_ChannelList[i] as DMChannelDescription ).ChannelTag == channelTag)
          return i;
      }
      return -1;
    }
  }
}
