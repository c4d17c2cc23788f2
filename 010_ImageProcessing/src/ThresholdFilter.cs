using System;
using System.Runtime.InteropServices;
using TaldeVel;
using CommonDataStructures;

namespace ImageProcessing
{
    /// <summary>
    /// Thresholds each channel of a frame separately; a pixel inside its channel's [Lower, Upper]
    /// range is written to the output, as is or as the bit depth's full-scale value.
    /// </summary>
    public class ThresholdFilter : ImageToImageFilter
    {
	#region struct definitions
	// struct Threshold 
	// definition of the 'Threshold' structure
	[StructLayout(LayoutKind.Sequential)]
	public struct Threshold
	{	
	// constructor
	public Threshold()
	{
		// All zero by default, so a fresh Threshold passes only pixels whose value is exactly 0.
		Upper = default(Int32);
		Lower = default(Int32);
		Binary = default(bool);
	} // public Threshold()

	// variables
	// Initial value: Int32 Upper = 0
	public Int32 Upper;
	// Initial value: Int32 Lower = 0
	public Int32 Lower;
	// Initial value: Boolean Binary = False
	[MarshalAs(UnmanagedType.U1)]
	public bool Binary;
	} // public struct Threshold

	// end of struct Threshold
        // struct ParameterSet 
	// definition of the 'ParameterSet' structure
	[StructLayout(LayoutKind.Sequential)]
	public struct ParameterSet
	{
		
		// constructor
		public ParameterSet()
		{
			// Starts with an empty array, which VerifyParameters rejects for any image that has
			// channels.
			Threshold[] NewThreshold = new Threshold[0];
			NewThreshold.Initialize();
			ThresholdArray = NewThreshold;
		} // public ParameterSet()

		/// <summary>
		/// Deep copy: the returned set gets its own array, so changing it never touches this
		/// instance's thresholds.
		/// </summary>
		public ParameterSet Clone() 
		{			
			int i;
			
			// variables
			ParameterSet NewParams = new ParameterSet();
			Threshold[] NewThreshold = new Threshold[0];
			NewThreshold.Initialize();

			NewParams.ThresholdArray = NewThreshold;
			// The copy has the same length as the source; a zero-length source gives a zero-length
			// copy.
			NewThreshold = new Threshold[ThresholdArray.Length];
			NewThreshold.Initialize();

		        NewParams.ThresholdArray = NewThreshold;
			
		    i = 0;
        				
			Threshold[] sourceThresholds = ThresholdArray;
			for (;i< sourceThresholds.Length;i++)
			{
				NewThreshold[i].Lower = sourceThresholds[i].Lower;
				NewThreshold[i].Upper = ThresholdArray[i].Upper;
				NewThreshold[i].Binary = ThresholdArray[i].Binary;
			} // for (;i<ThresholdArray.Length;i++)

			return NewParams;
			
		} // public ParameterSet Clone() 

		// operators
		public static bool operator ==(ParameterSet a, ParameterSet b)
		{
			// Sets are equal only when lengths match and every Lower, Upper and Binary matches in
			// order; the loop stops at the first difference.
			int i = 0;
			Threshold[] ThresholdArray = a.ThresholdArray;
			int length = ThresholdArray.Length;
			bool returnValue = length == b.ThresholdArray.Length;
			if (returnValue)
			{
				while (i < length)
				{
					bool equal = ThresholdArray[i].Lower == b.ThresholdArray[i].Lower;
					returnValue &= equal;
					equal = ThresholdArray[i].Upper == b.ThresholdArray[i].Upper;
					returnValue &= equal;
					equal = ThresholdArray[i].Binary == b.ThresholdArray[i].Binary;
					returnValue &= equal;
					i++;
					if (!returnValue)
						break;
				} 
			}
			return returnValue;
		}	

		// end of operators		
		public static bool operator !=(ParameterSet a, ParameterSet b) { return !(a == b); }


		// variables
		public Threshold[] ThresholdArray;

	} // public struct ParameterSet

	// end of struct ParameterSet
	#endregion

	    protected ThresholdFilter.ParameterSet m_Parameters = new ThresholdFilter.ParameterSet();

	/// <summary>
	/// The output image is created before UpdateOutputData, so processing always writes into a
	/// freshly described buffer.
	/// </summary>
	public override void GenerateOutputData()
	{
		m_pOutputImage = CreateOutputImage(GetType().ToString());
		UpdateOutputData();
	} // public void GenerateOutputData()

	/// <summary>
	/// Thresholds every frame of the input into the output image made by GenerateOutputData.
	/// </summary>
	public override void UpdateOutputData()
	{
		// An input given after the output was made (the ortho sections share this filter, each
		// with frames of its own size) first gets an output of its own layout: ProcessFrame reads
		// the input with the output's layout.
		if (m_pOutputImage != null && m_pOutputImageDescription == null)
		{
			GenerateOutputData();
			return;
		}
		unsafe
		{
			UpdateFrames(delegate(byte* pSrc, byte* pDest, long frame, long frameCount)
			{
				DMImageDescription pOutDesc = m_pOutputImage.GetImageDescription();
				return ProcessFrame(pSrc, pDest, pOutDesc.GetChannelDescription(0).Resolution, pOutDesc, m_Parameters.ThresholdArray);
			});
		}
	} // public override void UpdateOutputData()

	// properties
	public ThresholdFilter.ParameterSet Parameters
	{
		get
		{
			// Returns a clone so callers can't change the filter's thresholds without going
			// through the setter.
			return m_Parameters.Clone();
		} // get

		set 
		{
			// Compares by value, so the change event fires only when some threshold differs.
			if (m_Parameters != value)
			{
				// Keeps the caller's array itself, so later edits to that array change the filter
				// without raising the event.
				m_Parameters = value;
				InvokeParametersChanged(this);
			} // if (m_Parameters != value)
		} // set
	} // public ThresholdFilter.ParameterSet Parameters

	[return: MarshalAs(UnmanagedType.U1)]
	protected override bool VerifyParameters()
	{
		bool Result;

		// variables
		IImage pInput = this.m_pInputImage;
		
		// Requires one Threshold per input channel; with no input image the check fails.
		Result = (pInput != null) && (m_Parameters.ThresholdArray.Length == pInput.GetImageDescription().NumberOfChannels);
		
		
		return Result;
	} // protected override bool VerifyParameters()

	/// <summary>
	/// Builds the output layout with channels as consecutive planes. Example: 512x512, 2-byte
	/// elements, 3 channels gives channel offsets 0, 524288 and 1048576 bytes, and a plane stride
	/// in dimension 2 of 1572864 bytes.
	/// </summary>
	protected override DMImageDescription CreateOutputImageDescription()
	{
		DMImageDescription returnValue = null;
		int i;

		// variables
		IImage image = this.m_pInputImage;
		int j;		
		
		if (image != null)		
		{
			returnValue = image.GetImageDescription().Clone() as DMImageDescription;                   
			DMDimensionDescription xDimension = returnValue.GetDimDescription(0);			
			DMDimensionDescription yDimension = returnValue.GetDimDescription(1);			
			DMImageDescription inputDescription = this.m_pInputImage.GetImageDescription();			
			// planeCount is the product of the sizes of the higher dimensions already handled, so
			// each dimension's stride is the previous stride times the previous size.
			ulong planeCount = 1uL;                                    
			i = 2;			

			// 2D images have no higher dimensions, so only the channel offsets are set.
			if (2 < returnValue.NumberOfDimensions) 
            {
				for (;;)
				{
					ulong bytesInc;

					// variables
					ulong elementBytesInc = xDimension.MemoryIncrement.BytesInc;	
					bytesInc = (ulong)inputDescription.NumberOfChannels 
						* yDimension.NumberOfElements 
						* xDimension.NumberOfElements 
						* elementBytesInc * planeCount;			    						
			        
					returnValue.GetDimDescription(i).MemoryIncrement.BytesInc = bytesInc;			       
					
					planeCount = inputDescription.GetDimDescription(i).NumberOfElements * planeCount;			        
					i++;					
								    
					if (i >= returnValue.NumberOfDimensions) 
					{
						break;
				    } // if (i >= returnValue.NumberOfDimensions)
                } // for (;;)
			} // if (2 < returnValue.NumberOfDimensions)

			j = 0;            			

			// Channel j starts at j full x*y planes, so channels never overlap.
			if (0 < returnValue.NumberOfChannels) {
				for (;;)
				{
					// variables
					DMChannelDescription channelDescription = returnValue.GetChannelDescription(j);

					channelDescription.MemoryOffset.BytesInc = xDimension.MemoryIncrement.BytesInc 
						* yDimension.NumberOfElements 
						* xDimension.NumberOfElements  
						* (ulong)j;                    					
			            
					returnValue.SetChannelDescription(channelDescription, j);					
					j++;
					
					if (j >= returnValue.NumberOfChannels)
					{
						break;
					} // if (j >= returnValue.NumberOfChannels)
				} // for (;;)
			} // if (0 < returnValue.NumberOfChannels)
		
			return returnValue;
		} // if (image != null)

		 return null;
	
	} // protected override DMImageDescription CreateOutputImageDescription()

	/// <summary>
	/// Always returns true, even when the channel count does not match and nothing is written.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	private unsafe bool ProcessFrame(byte* pSrc, byte* pDest, uint resolution, DMImageDescription pImageDesc, ThresholdFilter.Threshold[] ThresholdArray)
	{
		ulong x;

		// variables
		DMDimensionDescription xDimension = pImageDesc.GetDimDescription(0);
		uint destOffset;
		uint srcOffset;		
		int i;
		ushort value12;
		uint xCount;
		ushort value14;
		ushort value8;
		ushort value16;
		DMDimensionDescription yDimension = pImageDesc.GetDimDescription(1);	
		// A mismatched threshold count leaves the destination unchanged.
		if (ThresholdArray.Length == pImageDesc.NumberOfChannels)
		{
            i = 0;						                     
			if (0 < pImageDesc.NumberOfChannels)		       
			{												
				for (;;)									
				{													
					// Source and destination use the same channel offset, so both buffers must
					// share one layout.
					srcOffset = (uint)pImageDesc.GetChannelDescription(i).MemoryOffset.BytesInc;	
					destOffset = srcOffset;								
						
					ThresholdFilter.Threshold threshold = ThresholdArray[i];
					for (uint y = 0; y < yDimension.NumberOfElements; y = y + 1)
					{			
						xCount = 0;
						if (0 < xDimension.NumberOfElements)
						{
							// Resolution minus 8 picks the branch: 0 for 8-bit, 4 for 12-bit, 6
							// for 14-bit and 8 for 16-bit; any other depth writes nothing.
							uint ByteCase = resolution - 8;							
							x = 0;										
							for (;;)										
							{												
								switch (ByteCase)
								{												
								    case 0:
									    // Bounds are inclusive. Pixels outside the range are not
									    // written, so the destination keeps whatever it held.
									    value8 = *(pSrc + ((int)(xDimension.MemoryIncrement.BytesInc * x) + (int)srcOffset));
										if ((int)value8 >= threshold.Lower && (int)value8 <= threshold.Upper)
										{
											if (threshold.Binary) 
											{												
												value8 = 255;
											} // if (threshold.Binary)
											*(sbyte*)(pDest + ((int)(xDimension.MemoryIncrement.BytesInc * x) + (int)destOffset)) = (sbyte)value8;
										} // if ((int)value8 >= threshold.Lower && (int)value8 <= threshold.Upper)
									break;
								    case 4:
									    // Masks to the low 12 bits (4095), so bits above the data
									    // width don't affect the comparison.
									    value12 = (ushort)(*(ushort*)(pSrc + ((int)(xDimension.MemoryIncrement.BytesInc * x) + (int)srcOffset)) & 4095);
										if ((int)value12 >= threshold.Lower && (int)value12 <= threshold.Upper)
										{
											if (threshold.Binary) 
											{												
												value12 = 4095;
											} // if (threshold.Binary)
											*(ushort*)(pDest + ((int)(xDimension.MemoryIncrement.BytesInc * x) + (int)destOffset)) = value12;
										} // if ((int)value12 >= threshold.Lower && (int)value12 <= threshold.Upper)
									break;
								    case 6:
										// Masks to the low 14 bits (16383) for the same reason.
										value14 = (ushort)(*(ushort*)(pSrc + ((int)(xDimension.MemoryIncrement.BytesInc * x) + (int)srcOffset)) & 16383);
										if ((int)value14 >= threshold.Lower && (int)value14 <= threshold.Upper)
										{
											if (threshold.Binary) 
											{												
												value14 = 16383;
											} // if (threshold.Binary)
											*(ushort*)(pDest + ((int)(xDimension.MemoryIncrement.BytesInc * x) + (int)destOffset)) = value14;
										} // if ((int)value14 >= threshold.Lower && (int)value14 <= threshold.Upper)
									break;
								    case 8:										
										// variables
										value16 = *(ushort*)(pSrc + ((int)(xDimension.MemoryIncrement.BytesInc * x) + (int)srcOffset));
										if ((int)value16 >= threshold.Lower && (int)value16 <= threshold.Upper)
										{                                            
											if (threshold.Binary)
											{
												value16 = 65535;
											} // if (threshold.Binary)
											*(ushort*)(pDest + ((int)(xDimension.MemoryIncrement.BytesInc * x) + (int)destOffset)) = value16;	
										} // if ((int)value16 >= threshold.Lower && (int)value16 <= threshold.Upper)
									break;									
								}											
														
								xCount++;				
								x = (ulong)xCount;	
								
								if (x >= xDimension.NumberOfElements)
								{
									break;
								} // if (x >= xDimension.NumberOfElements)
							}  // for (;;)
						} // if (0 < xDimension.NumberOfElements)
						
						// variables
						destOffset = (uint)yDimension.MemoryIncrement.BytesInc + destOffset;       				
			        			   
						// Rows step by the y stride, so row padding is skipped correctly.
						srcOffset = (uint)yDimension.MemoryIncrement.BytesInc + srcOffset;       			
					}  // for (uint y = 0; y < yDimension.NumberOfElements; y = y + 1)
				
					i++;
					if (i >= pImageDesc.NumberOfChannels) 
					{
						break;
					} // if (i >= pImageDesc.NumberOfChannels)
				} // for (;;)
			} // if (0 < pImageDesc.NumberOfChannels)
		} // if (ThresholdArray.Length == pImageDesc.NumberOfChannels)
		return true;
	} // unsafe bool ProcessFrame(byte* pSrc, byte* pDest, uint resolution, DMImageDescription pImageDesc, ThresholdFilter.Threshold[] ThresholdArray)	
    } // public class ThresholdFilter : ImageToImageFilter
} // namespace ImageProcessing
