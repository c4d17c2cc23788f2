/*
 * Reads a one-dimensional image as a graph of values over an axis, decoding 8, 16 or 32-bit
 * integer and 32 or 64-bit float samples from raw memory. The data either comes from an existing
 * image or is copied from any IGraph into a new two-channel image. Memory is reached through a
 * window of at most one megabyte, which GetValue and GetValueRange remap on demand via SetPointer.
 * SetImage must run before any read, so that the descriptions, the lock and the window state are
 * set. Dispose releases the window, the lock and a held DMImage.
 */
using System;
using System.Drawing;
using TaldeVel;

namespace CommonDataStructures
{
	#region DataContainerGraph
	/// <summary>
	/// Summary description for DataContainerGraph.
	/// </summary>
	public class DataContainerGraph : IGraph, IDisposable
	{
		public TaldeVel.IImage Image
		{
			get { return m_Image; }
		}
		public DataContainerGraph(IImage Image)
		{
			// A DMImage is swapped for the object the client's factory returns for its element ID;
			// "as" yields null when that object is not a DMImage.
			if(Image is DMImage)
				Image = DataContainerClient.Instance().GetFactory().GetElement(((DMObject)Image).GetElementID()) as DMImage;
			SetImage(Image);
		}

		/// <summary>
		/// Copies any other graph into a new image that interleaves values and axis values as
		/// doubles, 16 bytes per element, also when Other is already a DataContainerGraph, so the
		/// copy keeps its values and its own image when the source changes or is disposed.
		/// </summary>
		public unsafe DataContainerGraph(IGraph Other)
		{
			// mir schwant böses ...
			DMImageDescription desc = new DMImageDescription();
			DMChannelDescription chan = new DMChannelDescription();
			// Both channels are 64-bit floats. Channel 0 at byte 0 holds the value and channel 1
			// at byte 8 the axis value, which GetValue later finds through channel 1's BytesInc.
			chan.DataType = EDataType.FLOAT;
			chan.Min = chan.Max = 0;
			chan.MemoryOffset.BitInc = 0;
			chan.MemoryOffset.BytesInc = 0;
			chan.Resolution = 64;
			chan.ChannelTag = EChannelTag.UNKONWN;
			desc.AddChannelDescription(chan, false);
			chan.MemoryOffset.BitInc = 0;
			chan.MemoryOffset.BytesInc = 8;
			desc.AddChannelDescription(chan, false);

			DMDimensionDescription dim = new DMDimensionDescription();
			dim.NumberOfElements = Other.Count;
			dim.MemoryIncrement.BitInc = 0;
			// Each element takes 16 bytes, with the two doubles side by side, so element 3 starts
			// at byte 48.
			dim.MemoryIncrement.BytesInc = 16;
			// Origin and Length span the first and last axis values; for example, 5 and 25 give
			// origin 5 and length 20.
			dim.Origin = Other.GetPhysValAt(0).AxisValue;
			dim.Length = Other.GetPhysValAt(Other.Count-1).AxisValue - dim.Origin;
			dim.Unit = Other.Axis.Unit;
			// The axis has no standard identifier; an undefined one is refused by the description.
			dim.DimID = EDimIdentifier.eDim_channel;
			desc.AddDimDescription(dim, false);

			DMImage img = DMImage.CreateNewImage("Graph", "DCGraph", desc);
			MemoryAccess ma = img.GetMemory(true);
			byte * valuePtr = (byte*)ma.GetMemoryPtr();
			byte * axisValuePtr = valuePtr + 8;
			// Both pointers advance by the 16-byte stride, so valuePtr stays on byte 0 and
			// axisValuePtr on byte 8 of each element.
			for(uint i = 0; i < Other.Count; ++i)
			{
				double * valueSlot = (double*)valuePtr;
				double * axisValueSlot = (double*)axisValuePtr;
				PhysicalGraphValue pgv = Other.GetPhysValAt(i);
				*valueSlot = pgv.Value;
				*axisValueSlot = pgv.AxisValue;
				valuePtr += (int)(dim.MemoryIncrement.BytesInc);
				axisValuePtr += (int)(dim.MemoryIncrement.BytesInc);
			}
			// The write access is released before SetImage takes its own lock and read windows.
			ma.Dispose();

			SetImage(img);
		}

		#region Private Member
		private IImage m_Image;
		
		private MemoryAccess m_MA;
		private MemoryLock m_Lock;

		private DMImageDescription m_ImgDesc;
		private DMChannelDescription m_Chan0;
		private DMDimensionDescription	m_Dim0;
		/// <summary>
		/// Points at byte m_LocalOffset of the image memory, or is zero when no window is mapped.
		/// </summary>
		private IntPtr m_Pointer;
		private UInt64 m_LocalOffset;
		/// <summary>
		/// Size of one mapped window: 1,048,576 bytes.
		/// </summary>
		private UInt64 m_MemAccesGranularity = 1024 * 1024*1;

		private string m_Unit = "";
		private string m_Label = "";

		private bool m_Selected = true;
		
		private DataContainerAxis m_Axis;
		#endregion

		#region Private Functions
		/// <summary>
		/// The axis and the lock are built for the new image and the descriptions are reread. Then
		/// any old window is released and the pointer cleared, so the next read maps a window of
		/// the new image.
		/// </summary>
		private unsafe void SetImage(IImage Image)
		{
			m_Image = Image;
			m_Axis = new DataContainerAxis(m_Image);
			m_Lock = m_Image.LockMemory(false);
			UpdateImage();
			if(m_MA != null)
				m_MA.Dispose();
			m_MA = null;
			m_Pointer = (IntPtr)(void*)0;
		}
		private void UpdateImage()
		{
			m_ImgDesc = m_Image.GetImageDescription();
			m_Chan0 = m_ImgDesc.GetChannelDescription(0);
			m_Unit = m_Chan0.Unit;
			m_Label = m_Chan0.NameOfMeasuredQuantity;
			m_Dim0 = m_ImgDesc.GetDimDescription(0);
		}

		private unsafe void GetValue(UInt32 Index, out double Axis, out double Value)
		{
			Axis = 0;
			Value = 0;
			// Indices at or beyond NumberOfElements throw, so any index on an empty image throws.
			if(Index >= m_Dim0.NumberOfElements)
				throw new Exception("index out of range");
			UInt64 offset = 0;
			UInt64 offset2 = 0;
			offset = m_Dim0.MemoryIncrement.BytesInc * (UInt64) Index;

			// With one channel the axis value is computed linearly. With two, it is read from
			// channel 1 at its byte offset within the element.
			bool singlechannel = m_ImgDesc.NumberOfChannels < 2;
			//axis value and value should be at different memory locations
			if(singlechannel)
			{
				double d = 0;
				// Example: origin 0, length 10 and 11 elements give a step of 1, so index 4 has
				// axis value 4. A single element gets step 0 and the origin.
				if(m_Dim0.NumberOfElements > 1)
					d = m_Dim0.Length/(m_Dim0.NumberOfElements-1);
				Axis = m_Dim0.Origin + Index * d;
			}
			else
			{
				offset2 = m_ImgDesc.GetChannelDescription(1).MemoryOffset.BytesInc;
			}

			// The current window is reused only if the offset lies within the granularity bytes
			// after m_LocalOffset; otherwise SetPointer maps a new one.
			bool bfitsinold = m_MA != null;
			bfitsinold &= m_LocalOffset <= offset;
			bfitsinold &= (offset-m_LocalOffset) < m_MemAccesGranularity;
			if(!bfitsinold)
			{
				SetPointer(offset);
			}
			byte* ptr = (byte*)(void*)m_Pointer;
			ptr += (offset - m_LocalOffset);
			// Float samples are taken as stored, and an unlisted float resolution leaves Value at
			// 0.
			if(m_Chan0.DataType == EDataType.FLOAT)
			{
				switch(m_Chan0.Resolution)
				{
					case 64:
						Value = *(double*)ptr;
						if(!singlechannel)
							Axis = *(double*)(ptr + offset2);
						break;
					case 32:
						Value = *(float*)ptr;
						if(!singlechannel)
							Axis = *(float*)(ptr + offset2);
						break;
				}
			}
			else if(m_Chan0.DataType == EDataType.INT)
			{
				switch(m_Chan0.Resolution)
				{
					case 8:
						Value = *(byte*)ptr;
						break;
					case 16:
						Value = *(UInt16*)ptr;
						break;
					case 32:
						Value = *(UInt32*)ptr;
						break;
				}
				// Integer samples are scaled from 0..2^Resolution-1 onto the channel's Min..Max.
				// With Min 0, Max 10 and 8 bits, raw 51 gives 51/255*10 = 2.
				double denom = ((Int64)0x01 << (int)m_Chan0.Resolution) - 1;
				Value = m_Chan0.Min + (Value / denom) * (m_Chan0.Max - m_Chan0.Min);
			}
		}

		private unsafe void SetPointer(UInt64 Offset)
		{
			// Windows are aligned to multiples of the granularity and clipped to the end of image
			// memory. Offset 3,000,000 maps the window at 2,097,152, and the element lies 902,848
			// bytes into it.
			UInt64 multiple = Offset / m_MemAccesGranularity;
			m_LocalOffset = multiple * m_MemAccesGranularity;
			UInt64 size = m_Image.GetMemorySize() - m_LocalOffset;
			if(size > m_MemAccesGranularity)
				size = m_MemAccesGranularity;
			// The old window is released before the new one is requested, so at most one is held.
			if(m_MA != null)
			{
				m_MA.Dispose();
				m_MA = null;
			}
			m_MA = m_Image.GetMemory(m_LocalOffset, size, true);
			m_Pointer = (IntPtr)m_MA.GetMemoryPtr();
		}
		#endregion

		#region IGraph Members
		
		public bool GetBounds(out double xmin, out double ymin, out double xmax, out double ymax)
		{
			xmin = m_Axis.Min;
			xmax = m_Axis.Max;
			// The y bounds come from channel 0's Min and Max, not from the data.
			ymin = m_Chan0.Min;
			ymax = m_Chan0.Max;
			return true;
		}

		/// <summary>
		/// Returns display points for the axis range MinAxis..MaxAxis, reduced to about
		/// WantedNumberOfValues intervals. Only single-channel images are handled; others give
		/// null.
		/// </summary>
		public unsafe PointF[] GetValueRange(double MinAxis, double MaxAxis, bool bLastAndNext, int WantedNumberOfValues)
		{
			bool bIsValid = m_ImgDesc.NumberOfChannels < 2;
			if(!bIsValid)
				return null;
			double axisInc = 0;
			if(m_Dim0.NumberOfElements > 1)
				axisInc = m_Dim0.Length/(m_Dim0.NumberOfElements-1);
			double startIndex = (MinAxis - m_Dim0.Origin)/axisInc;
			// One extra index is taken before the start and one after the end, clamped to the
			// data, so the line reaches past the visible range.
			Int64	startOfDataIndex = (Int64)startIndex - 1;
			if(startOfDataIndex < 0)
				startOfDataIndex = 0;

			double endIndex = (MaxAxis - m_Dim0.Origin)/axisInc;
			Int64	firstPixelAfterStandardRange = (Int64)endIndex + 1;
			if(firstPixelAfterStandardRange >= (Int64)m_Dim0.NumberOfElements)
				firstPixelAfterStandardRange = (Int64)m_Dim0.NumberOfElements - 1;

			bool bstdRangeValid = true;
			bstdRangeValid &= (startOfDataIndex < (Int64)m_Dim0.NumberOfElements);
			bstdRangeValid &= (firstPixelAfterStandardRange >= 0);

			if(!bstdRangeValid)
				return new PointF[0];

			Int64 numberOfrelevantMeasurements = firstPixelAfterStandardRange - startOfDataIndex + 1;
			double requestedNumberOfPointsPerMeasurement = 1;
			// Zero or a negative count asks for every measurement. If there are fewer than twice
			// the wanted count, every measurement is returned as is: 1000 measurements with 100
			// wanted stay 100 intervals of 10, while 600 wanted becomes 1000 single points.
			if(WantedNumberOfValues <= 0)
				WantedNumberOfValues = (Int32)numberOfrelevantMeasurements;
			if(WantedNumberOfValues > numberOfrelevantMeasurements)
				WantedNumberOfValues = (Int32)numberOfrelevantMeasurements;
			if(WantedNumberOfValues*2 > numberOfrelevantMeasurements)
				WantedNumberOfValues = (Int32)numberOfrelevantMeasurements;

			bool bMore = false;
			// When reducing, each interval yields two points, its minimum and its maximum, so 100
			// intervals give 200 points.
			if(numberOfrelevantMeasurements > WantedNumberOfValues)
			{
				requestedNumberOfPointsPerMeasurement = numberOfrelevantMeasurements/(double)WantedNumberOfValues;
				bMore = true;
			}

			// Caps the samples scanned per interval; with 100 wanted values the cap is 10,485.
			Int64 maxMeasurementsInSingleBlock = (Int64)m_MemAccesGranularity / WantedNumberOfValues;

			
			PointF[] retVal;
			if(bMore)
				retVal = new PointF[WantedNumberOfValues*2];
			else
				retVal = new PointF[WantedNumberOfValues];
			int counter = 0;

			for(Int32 currentMeasurement = 0; currentMeasurement < WantedNumberOfValues; currentMeasurement++)
			{
				Int64 intervallStart2 = startOfDataIndex + (Int64)(currentMeasurement*requestedNumberOfPointsPerMeasurement);
				Int64 numberOfMeasurements = 1;
				if(intervallStart2 > firstPixelAfterStandardRange)
					intervallStart2 = firstPixelAfterStandardRange;

				Int64 intervallEnd=0;

				if(bMore)
				{
					intervallEnd = startOfDataIndex + (Int64)((currentMeasurement+1)*requestedNumberOfPointsPerMeasurement);
					if(intervallEnd > firstPixelAfterStandardRange)
						intervallEnd = firstPixelAfterStandardRange;
					numberOfMeasurements = intervallEnd-intervallStart2;
					numberOfMeasurements = Math.Max(numberOfMeasurements, 1);

					//Anzahl der Messwerte fuer einen aufrunden/abrunden Vorgang
					if(numberOfMeasurements > maxMeasurementsInSingleBlock)
						numberOfMeasurements = maxMeasurementsInSingleBlock;
				}


				double sum = 0;
				double min=0, minX=0, max=0, maxX=0;

				for(Int64 minmaxCounter = 0; minmaxCounter < numberOfMeasurements; minmaxCounter++)
				{
					UInt64 x = m_Dim0.MemoryIncrement.BytesInc * (UInt64)(intervallStart2+minmaxCounter);
					// A zero pointer or a missing window forces SetPointer, which also covers the
					// first read after SetImage.
					bool bFits = m_Pointer != (IntPtr)(void*)0;
					bFits &= m_MA != null;
					bool bFitsInOld = bFits;
					bFitsInOld &= m_LocalOffset <= x;
					bFitsInOld &= (x-m_LocalOffset) < m_MemAccesGranularity;
					if(!bFitsInOld)
					{
						SetPointer(x);
					}
					byte* ptr = (byte*)(void*)m_Pointer;
					ptr += (x-m_LocalOffset);
					double tmp = 0;
					// The axis value is derived from origin and step, matching the single-channel
					// rule in GetValue.
					double tmpX = m_Dim0.Origin + (intervallStart2+minmaxCounter)*axisInc;
					if(m_Chan0.DataType == EDataType.FLOAT)
					{
						switch(m_Chan0.Resolution)
						{
							case 32:
								tmp = *(float*)ptr;
								break;
							case 64:
								tmp = *(double*)ptr;
								break;
						}
					}
					else if(m_Chan0.DataType == EDataType.INT)
					{
						switch(m_Chan0.Resolution)
						{
							case 8:
								tmp = *(byte*)ptr;
								break;
							case 16:
								tmp = *(UInt16*)ptr;
								break;
							case 32:
								tmp = *(UInt32*)ptr;
								break;
						}
						
						double denom = ((Int64)0x01 << (int)m_Chan0.Resolution) - 1;
						tmp = m_Chan0.Min + (tmp/denom) * (m_Chan0.Max - m_Chan0.Min);
					}

					if(minmaxCounter == 0)
					{
						min = max = tmp;
						minX = maxX = tmpX;	// Anfang Block: wird nur benoetigt wenn 'bMore'
					}
					else
					{
						if(min > tmp)
						{	min = tmp;	minX = tmpX;	}
						if(max < tmp)
						{	max = tmp;	maxX = tmpX;	}
					}
					// sum collects axis values, so the X of the point is the mean axis position of
					// the interval.
					sum += tmpX;
				}

				// If the maximum came before the minimum, the two are swapped so the pair is
				// emitted in axis order and keeps the shape of the drawn line.
				if(minX > maxX)
				{
					double tmp = max;
					max=min;min=tmp;	//max switch min
				}
				sum /= numberOfMeasurements;
				PointF vals = new PointF((float)sum, (float)min);	
				retVal[counter++] = vals;

				if(bMore)
				{
					vals = new PointF((float)sum, (float)max);	
					retVal[counter++] = vals;
				}
			}
			return retVal;
		}
		public bool Selected
		{
			get{return m_Selected;}
			set{m_Selected = value;}
		}
		public IAxis Axis
		{
			get{return m_Axis;}
		}
		/// <summary>
		/// Only the value and the index are filled; the computed axis value is dropped.
		/// </summary>
		public GraphValue this[uint index]
		{
			get
			{
				GraphValue gv = new GraphValue();
				double d, a;
				GetValue(index, out a, out d);
				gv.AxisIndex = index;
				gv.Value = d;
				return gv;
			}
		}
		public string Unit
		{
			get{return m_Unit;}
			set{m_Unit = value;}
		}
		public string Label
		{
			get{return m_Label;}
		}
		public uint Count
		{
			get{return (UInt32)m_Dim0.NumberOfElements;}
		}
		public PhysicalGraphValue GetPhysValAt(uint Index)
		{
			PhysicalGraphValue rev = new PhysicalGraphValue();
			double d, a;
			GetValue(Index, out a, out d);
			rev.Value = d;
			rev.AxisValue = a;
			rev.PauseAfter = false;
			return rev;
		}
		public PointF GetPhysPointFValAt(uint Index)
		{
			PointF ret = new PointF();
			double d, a;
			GetValue(Index, out a, out d);
			ret.X = (float)a;
			ret.Y = (float)d;
			return ret;
		}
		public PhysicalGraphValue GetGraphValueByAxisIndex(uint iAxisIndex)
		{
			PhysicalGraphValue ret = new PhysicalGraphValue();
			return ret;
		}
		#region IDisposable Member

		/// <summary>
		/// A held DMImage is disposed with the graph, including one obtained in the first
		/// constructor, so callers must not use it afterwards.
		/// </summary>
		public void Dispose()
		{
			if(m_MA!=null)
				m_MA.Dispose();
			m_MA = null;
			if(m_Lock!=null)
				m_Lock.Dispose();
			m_Lock = null;
			if(m_Image is DMImage)
				((DMImage)m_Image).Dispose();
		}

		#endregion
		#endregion
	}
	#endregion
}
