using System;
using System.Xml;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;
using SoftwarePatterns;

namespace CommonDataStructures.LUTs
{
	/// <summary>
	/// Summary description for LUT.
	/// </summary>
	public class LUT : IDisposable
	{
		/// <summary>
		///	"Real" 16 bit lut
		/// </summary>
		private RGBColor[]				m_RGBValues16bit = null;

		/// <summary>
		///	"Real" 12 bit lut
		/// </summary>
		private RGBColor[]				m_RGBValues12bit = null;

		/// <summary>
		///	"Real" 14 bit lut
		/// </summary>
		private RGBColor[]				m_RGBValues14bit = null;

		/// <summary>
		///	Mapped 8 bit lut
		/// </summary>
		private RGBColor[]				m_RGBValues8bit = null;

		/// <summary>
		///	Array containing 256 colors, each representing lut segment.
		///	The 16 bit lut will be constructed by interpolation.
		///	The interpolation factor will be also calculated from
		///	the number of array items.
		///	Each array item denotes the start and end color of the lut segment
		/// </summary>
		private ArrayList				m_LUTSegments;

		/// <summary>
		///	The name of the lut
		/// </summary>
		private string					m_Name;

		/// <summary>
		///	Color for overmodulated pixels
		/// </summary>
		private RGBColor				m_Overmodulated = RGBColor.Empty;
		
		/// <summary>
		///	Color for undermodulated pixels
		/// </summary>
		private RGBColor				m_Undermodulated = RGBColor.Empty;

		/// <summary>
		///	There are some standard Luts, which should not be edited
		/// </summary>
		private bool					m_bIsCustomLUT = true;

		/// <summary>
		/// Used only by the combining and gamma factories, which fill the bit-depth arrays
		/// directly. Segments stay null, so these LUTs cannot rebuild an array lazily or be written
		/// back through ToXML.
		/// </summary>
		private LUT()
		{
			m_Name = string.Empty;
		}

		/// <summary>
		///	Create Look-up table and calculate 16, 12 and 8 bit values
		/// </summary>
		/// <param name="Name">Name of the Lut</param>
		/// <param name="bIsCustomLUT">False for standard luts, which should not be edited</param>
		/// <param name="LUTSegments">List of lut segments</param>
		/// <param name="over">Color for overmodulated pixels</param>
		/// <param name="under">Color for undermodulated pixels</param>
		/// <param name="bSuspendInitialization">When this is set to true, the "Xbit-arrays" are set to null. XML-LUTs only contain a few base-
		///  colors and are not initialized immediately.</param>
		public LUT( string Name, bool bIsCustomLUT, ArrayList LUTSegments, RGBColor over, 
			RGBColor under, bool bSuspendInitialization)
		{
			m_Name = Name;
			m_bIsCustomLUT = bIsCustomLUT;
			m_Overmodulated = over;
			m_Undermodulated = under;
			m_LUTSegments = LUTSegments;

			// Create color lut
			if( !bSuspendInitialization)
			{
				// The 14 bit array is not built here. GetRGBArray creates it on first request.
				m_RGBValues16bit = CreateRGBValues( 16, LUTSegments, over, under);
				m_RGBValues12bit = CreateRGBValues( 12, LUTSegments, over, under);
				m_RGBValues8bit = CreateRGBValues( 8, LUTSegments, over, under);
			}
		}//LUT() constructor

		/// <summary>
		/// Initialize a LUT from its XML representation
		/// </summary>
		public LUT( XmlElement LUTNode)
		{
			// Any malformed child is traced and swallowed. The LUT then keeps whatever segments
			// were read before the failure, and it may even have none.
			try
			{
				m_Name = LUTNode.GetAttribute( "Name");
				m_LUTSegments = new ArrayList();

				// Every child is cast to XmlElement, so a comment or text node under the LUT node
				// throws and ends the parse early.
				foreach(XmlElement LUTElement in LUTNode.ChildNodes)
				{
					if( LUTElement.Name == "Undermodulated")
					{
						m_Undermodulated = RGBColor.FromXML( LUTElement.ChildNodes[0] as XmlElement);
					}
					if( LUTElement.Name == "Overmodulated")
					{
						m_Overmodulated = RGBColor.FromXML( LUTElement.ChildNodes[0] as XmlElement);
					}

					if( LUTElement.Name == "LUTSegment")
					{
						// Each LUTSegment holds a variable number of base colours. Its length sets
						// how finely that segment is interpolated.
						RGBColor[]	segment = new RGBColor[LUTElement.ChildNodes.Count];
					
						for( int i = 0; i < LUTElement.ChildNodes.Count ; i++)
						{
							segment[i] = RGBColor.FromXML( LUTElement.ChildNodes[i] as XmlElement);
						}

						m_LUTSegments.Add( segment);
					}
				}
			}
			catch( Exception Ex)
			{
				SoftwarePatterns.DebugTracer MyDebugTracer = new DebugTracer();
				MyDebugTracer.Write( Ex);
				MyDebugTracer.Trace();
			}
		}//LUT()




		/// <summary>
		/// Only the lookup arrays are dropped. The segments are kept, so a later GetRGBArray call
		/// rebuilds the array instead of failing.
		/// </summary>
		public void Dispose()
		{
			m_RGBValues8bit = null;
			m_RGBValues12bit = null;
			m_RGBValues16bit = null;

			GC.Collect();
			GC.WaitForPendingFinalizers();
		}//Dispose()

		/// <summary>
		///	Creates the rgb array from LUTSegments object list
		///	Each LUTSegment represents in approximation a cos-shifted rgb-rainbow.
		///	The number of LUTSegments determines the steep of the cossinus curve,
		///	i.e.	direction changes = (NoOfLUTSegments-1)
		/// </summary>
		/// <param name="bitResolution">The depth of the lut to generate</param>
		/// <param name="LUTSegments">List of cossinus curves</param>
		/// <param name="over">Color for overmodulated pixels</param>
		/// <param name="under">Color for undermodulated pixels</param>
		/// <returns>Smooth bit shifted rgb array</returns>
		private RGBColor[] CreateRGBValues( byte bitResolution, ArrayList LUTSegments, RGBColor over, RGBColor under)
		{
			// An n-bit table has 2^n entries, one per intensity value, for example 4096 entries
			// for 12 bit.
			int maxColors = 1<<bitResolution;
			RGBColor[]	retVal = new RGBColor[maxColors];

			if( LUTSegments.Count == 1)
				InterpolateLUTSegment( LUTSegments[0] as RGBColor[], retVal, 0, retVal.Length-1);
			else
			{
				// Each segment gets stepIncrement + 1 slots. For 8 bit with 4 segments this gives
				// (256-4)/4 = 63, so the ranges are 0..63, 64..127, 128..191 and 192..255, with no
				// overlap.
				double	stepIncrement = (double)(maxColors - LUTSegments.Count)/(double)LUTSegments.Count;
				double	startIndex = 0;

				for( int i = 0 ; i < LUTSegments.Count ;  i++)
				{
					//  the '+ 0.00005d' is there only for the wrong rounding of 
					//	of double to integer- conversion. It maybe necessary
					//	to replace the double calculation by integer calculation 
					//	to improve performance.
					//	According to "Programmieren in C" it takes 44 processor 
					//	cycles for integer division and 159 for double division.
					InterpolateLUTSegment( LUTSegments[i] as RGBColor[], retVal,
								(int)(startIndex+0.00005d), 
								(int)(startIndex + stepIncrement+0.00005d));
					// The +1 starts the next segment just after the inclusive end of the previous
					// one.
					startIndex += stepIncrement + 1;
				}
			}

			//	Set under and overmodulated colors:
			//	Index 0 is always undermodulated
			//	Index max-1	& that maximale Index is always overmodulated
			if(	!under.IsEmpty)
			{
				retVal[0].R = under.R;
				retVal[0].G = under.G;
				retVal[0].B = under.B;
			}	

			// Overmodulation marks the two top entries, not only the last one. The maxColors > 1
			// check keeps index maxColors-2 from going negative.
			if( !over.IsEmpty && maxColors > 1)
			{
				retVal[maxColors-2].R = over.R;
				retVal[maxColors-2].G = over.G;
				retVal[maxColors-2].B = over.B;

				retVal[maxColors-1].R = over.R;
				retVal[maxColors-1].G = over.G;
				retVal[maxColors-1].B = over.B;
			}


			return retVal;
		}//CreateRGBValues()

		/// <summary>
		///	Assigning interpolated colors from srcSegment to range startDestIndex - endDestIndex.
		/// </summary>
		/// <param name="srcSegment">Current LUT segment without interpolated colors</param>
		/// <param name="destSegment">The complete array without interpolated colors</param>
		/// <param name="startDestIndex">The index where to start the interpolated color assignment</param>
		/// <param name="endDestIndex">The index where to end the interpolated color assignment</param>
		private void InterpolateLUTSegment( RGBColor[] srcSegment, RGBColor[] destSegment, 
			int startDestIndex, int endDestIndex)
		{
			// An empty or one-slot destination range, or an index beyond the array, is skipped
			// silently, and those entries keep their default colour.
			if( startDestIndex < destSegment.Length && endDestIndex < destSegment.Length && 
				endDestIndex > startDestIndex && srcSegment.Length > 0)
			{
				double	destIdx = 0;

				//	interpolation = (srcSegment.Length -1)/(endDestIndex - startDestIndex)
				double	interpolation = ((double)(srcSegment.Length -1
					))/((double)(endDestIndex - startDestIndex));
			
				//	both boundaries are inclusive
				for( double destSegIndex = startDestIndex ; destSegIndex <= endDestIndex ; destSegIndex ++)
				{
					int	srcSegIndex1 = (int)(destIdx + 0.00005d);
					int destSegmentIndex = (int)(destSegIndex+0.00005d);
					// relShift is the fractional position between two neighbouring source colours,
					// used as the linear blend weight.
					double	relShift= destIdx - srcSegIndex1;
					RGBColor	color = srcSegment[srcSegIndex1];
					RGBColor	nextColor = srcSegment[srcSegIndex1];
					// At the last source colour there is no right neighbour, so the colour blends
					// with itself.
					if( srcSegIndex1 < (srcSegment.Length-1))
					{
						nextColor = srcSegment[srcSegIndex1+1];
					}

					color.R = (byte)( (1-relShift)*(color.R) + relShift*nextColor.R);
					color.G = (byte)( (1-relShift)*(color.G) + relShift*nextColor.G);
					color.B = (byte)( (1-relShift)*(color.B) + relShift*nextColor.B);
					destSegment[destSegmentIndex] = color;

					destIdx+=interpolation;
				}
			}
		}//InterpolateLUTSegment()

		public bool IsCustomLUT
		{
			get{ return m_bIsCustomLUT;}
		}//IsCustomLUT

		/// <summary>
		///	Returns the rgb-arry depending on given bitResolution
		/// </summary>
		/// <param name="bitResolution">The depth of the lut to return</param>
		/// <returns>the desiderated clone array</returns>
		public RGBColor[] GetRGBArray( byte bitResolution)
		{
			// Only 8, 12, 14 and 16 are supported. Any other depth returns null. The cached array
			// itself is returned, not a copy, so callers that modify it change the LUT.
			switch(bitResolution)
			{
				case	8:
				{
					if( m_RGBValues8bit == null)
					{
						m_RGBValues8bit = this.CreateRGBValues( 8, 
							m_LUTSegments, m_Overmodulated, m_Undermodulated);
					}
					return m_RGBValues8bit;
				}//case 8
				case	12:
				{
					if( m_RGBValues12bit == null)
					{
						m_RGBValues12bit = this.CreateRGBValues( 12, 
							m_LUTSegments, m_Overmodulated, m_Undermodulated);
					}

					return m_RGBValues12bit;
				}//case 12
				case	14:
				{
					if( m_RGBValues14bit == null)
					{
						m_RGBValues14bit = this.CreateRGBValues( 14, 
							m_LUTSegments, m_Overmodulated, m_Undermodulated);
					}

					return m_RGBValues14bit;
				}//case 14
				case	16:
				{
					if( m_RGBValues16bit == null)
					{
						m_RGBValues16bit = this.CreateRGBValues( 16, 
							m_LUTSegments, m_Overmodulated, m_Undermodulated);
					}

					return m_RGBValues16bit;
				}//case 16
			}//switch

			return null;
		}//GetRGBArray

		/// <summary>
		///	The name of the lut
		/// </summary>
		public string Name
		{
			get{ return m_Name;}
		}//Name

		/// <summary>
		///	Creates a Bitmap out of LUT and returns it
		/// </summary>
		/// <param name="bitmapSize">Sizes of the created bitmap</param>
		/// <param name="bVertical">Determines whether LUT should be oriented horizontal or vertical</param>
		/// <returns>The Bitmap or width = 1 and height = 1 if bitmapSize is invalid</returns>
		public Bitmap GetBitmap( Size bitmapSize, bool bVertical)
		{
			// A 1x1 placeholder keeps callers from receiving null when the size is zero or
			// negative.
			Bitmap retVal = new Bitmap(1,1);
			if( bitmapSize.Width > 0 && bitmapSize.Height > 0)
			{
				retVal = new Bitmap(bitmapSize.Width, bitmapSize.Height);
				FillBitmap( retVal, bVertical);
			}

			return retVal;
		}//GetBitmap

		/// <summary>
		/// Fills an existing bitmap with this LUT's pattern
		/// </summary>
		public void FillBitmap( Bitmap bitmap, bool bVertical)
		{
			if( bitmap.Width > 0 && bitmap.Height > 0)
			{
				if( m_RGBValues12bit == null)
				{
					m_RGBValues12bit = CreateRGBValues( 12, m_LUTSegments, 
						m_Overmodulated, m_Undermodulated);
				}

				Rectangle rect = new Rectangle(0,0,bitmap.Width, bitmap.Height);
				// Format24bppRgb stores each pixel as B, G, R bytes, which is why the writes below
				// go blue first.
				BitmapData bitmapData = bitmap.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
				int stride = bitmapData.Stride;
				// offset skips the padding at the end of each row, because Stride is rounded up
				// past Width*3 bytes.
				int offset = stride - bitmap.Width*3;
				unsafe
				{
					byte *b = (byte *)(void *)bitmapData.Scan0;
					if( bVertical)
					{
						// In vertical mode the top row shows 4095 and the bottom row shows 0. The
						// 12 bit table is sampled evenly, so a 100-pixel height steps about 41.4
						// per row. The accuLut > -.5 guard stops before a negative index.
						double	lin12bit = 4095d/(double)(bitmap.Height-1);
						double	accuLut = 4095d;
						for(int i = 0; i < bitmap.Height && accuLut > -.5; i++) 
						{
							RGBColor rgb = m_RGBValues12bit[(int)(accuLut + .5)];
							for(int j = 0; j < bitmap.Width; j++) 
							{
								*(b++) = rgb.B;
								*(b++) = rgb.G;
								*(b++) = rgb.R;
							}
							accuLut -= lin12bit;
							b += offset;
						}//for
					}//vertical
					else
					{
						// In horizontal mode the left column is 0 and the right column is 4095.
						// Every row repeats the same gradient, so accuLut is reset per row.
						double	lin12bit = 4095d/(double)(bitmap.Width-1);
						double	accuLut = 0d;
						for(int i = 0; i < bitmap.Height; i++) 
						{
							for(int j = 0; j < bitmap.Width; j++) 
							{
								RGBColor rgb = m_RGBValues12bit[ (int)(accuLut + .5)];
								*(b++) = rgb.B;
								*(b++) = rgb.G;
								*(b++) = rgb.R;
								accuLut += lin12bit;
							}//for
							accuLut = 0d;
							b += offset;
						}//for
					}
				}

				bitmap.UnlockBits( bitmapData);
			}
		}//FillBitmap

		/// <summary>
		///	Returns a xml-node containing the Name of the lut, overmodulated/undermodulated color and
		/// every lut-segment.
		/// </summary>
		public XmlElement ToXML()
		{
			XmlDocument	LUTDoc = new XmlDocument();
			XmlElement	LUTNode = LUTDoc.CreateElement( "LUT");

			LUTNode.SetAttribute( "Name", m_Name);

			if( !m_Overmodulated.IsEmpty)
			{
				XmlElement	XMLOver = LUTDoc.CreateElement( "Overmodulated");
				XMLOver.AppendChild( LUTDoc.ImportNode( m_Overmodulated.ToXML(), true));
				LUTNode.AppendChild( XMLOver);
			}

			if( !m_Undermodulated.IsEmpty)
			{
				XmlElement	XMLUnder = LUTDoc.CreateElement( "Undermodulated");
				XMLUnder.AppendChild( LUTDoc.ImportNode( m_Undermodulated.ToXML(), true));
				LUTNode.AppendChild( XMLUnder);
			}

			// This enumerates m_LUTSegments, so it needs a LUT built from segments or XML.
			foreach( RGBColor[] segment in m_LUTSegments)
			{
				XmlElement	XMLLUTSegment = LUTDoc.CreateElement( "LUTSegment");

				foreach( RGBColor rgbColor in segment)
				{
					XMLLUTSegment.AppendChild( LUTDoc.ImportNode( rgbColor.ToXML(), true));
				}
				LUTNode.AppendChild( XMLLUTSegment);
			}

			return LUTNode;
		}//ToXML()

		/// <summary>
		///	Creates RGB color values for specified interval according to innerLUT
		///	The greater the interval, the more LUT segments are left out
		/// </summary>
		/// <param name="outerLUT">the one, which mustn't be changed</param>
		/// <param name="innerLUT">the inner LUT, which will be fit into outerLUT</param>
		/// <param name="intervalStart">the start color to look up</param>
		/// <param name="intervalEnd">the end color to look up</param>
		/// <returns></returns>
		public static LUT CombineLUTs( LUT outerLUT, LUT innerLUT, double intervalStart, double intervalEnd)
		{
			// Cloning keeps the outer LUT unchanged while the interval is overwritten in the copy.
			LUT	retVal = new LUT();

			retVal.m_RGBValues8bit = (RGBColor[])(outerLUT.GetRGBArray( 8).Clone());
			retVal.m_RGBValues12bit = (RGBColor[])(outerLUT.GetRGBArray( 12).Clone());
			retVal.m_RGBValues14bit = (RGBColor[])(outerLUT.GetRGBArray( 14).Clone());
			retVal.m_RGBValues16bit = (RGBColor[])(outerLUT.GetRGBArray( 16).Clone());

			RGBColor[]	srcArray8 = innerLUT.GetRGBArray( 8);
			RGBColor[]	srcArray12 = innerLUT.GetRGBArray( 12);
			RGBColor[]	srcArray14 = innerLUT.GetRGBArray( 14);
			RGBColor[]	srcArray16 = innerLUT.GetRGBArray( 16);

			// The interval bounds are fractions of full scale, 0..1. Each is rounded to the
			// nearest index at this bit depth.
			long	startIdx8 = (int)(intervalStart*255d + 0.5);
			long	endIdx8 =	(int)(intervalEnd*255d + 0.5);

			//	normalization constant, with range maximum inclusive
			double	normCInv8 = 1d/(intervalEnd - intervalStart + 1d/255d);

			for( long i = 0 ; i <= endIdx8-startIdx8 ; i ++)
			{
				retVal.m_RGBValues8bit[startIdx8 + i] = srcArray8[
					(long)(i * normCInv8 + 0.5)];
			}

			long	startIdx12 = (long)(intervalStart*4095d + 0.5);
			long	endIdx12 =	(long)(intervalEnd*4095d + 0.5);

			//	normalization constant, with range maximum inclusive
			double	normCInv12 = 1d/(intervalEnd - intervalStart + 1d/4095d);

			for( long i = 0 ; i <= endIdx12-startIdx12 ; i ++)
			{
				retVal.m_RGBValues12bit[startIdx12+i] = srcArray12[
					(long)(i * normCInv12 + 0.5)];
			}

			long	startIdx14 = (long)(intervalStart*16383d + 0.5);
			long	endIdx14 =	(long)(intervalEnd*16383d + 0.5);

			//	normalization constant, with range maximum inclusive
			double	normCInv14 = 1d/(intervalEnd - intervalStart + 1d/16383d);

			for( long i = 0 ; i <= endIdx14-startIdx14 ; i ++)
			{
				retVal.m_RGBValues14bit[startIdx14+i] = srcArray14[
					(long)(i * normCInv14 + 0.5)];
			}

			long	startIdx16 = (long)(intervalStart*65535d + 0.5);
			long	endIdx16 =	(long)(intervalEnd*65535d + 0.5);

			//	normalization constant, with range maximum inclusive
			double	normCInv16 = 1d/(intervalEnd - intervalStart + 1d/65535d);

			for( long i = 0 ; i <= endIdx16-startIdx16 ; i ++)
			{
				retVal.m_RGBValues16bit[startIdx16+i] = srcArray16[
					(long)(i * normCInv16 + 0.5)];
			}

			return retVal;
		}//CombineLUTs

		/// <summary>
		///	Creates RGB color values for specified interval according to innerLUT
		///	The greater the interval, the more LUT segments are left out
		///	The inner LUT is fit to range [0..1], rest is filled with white or black
		///	the	color on the boundaries
		/// </summary>
		/// <param name="innerLUT">the inner LUT, which will be fit into outerLUT</param>
		/// <param name="intervalStart">the start color to look up</param>
		/// <param name="intervalEnd">the end color to look up</param>
		/// <returns></returns>
		public static LUT CombineLUTs( LUT innerLUT, double intervalStart, double intervalEnd)
		{
			LUT	retVal = new LUT();

			retVal.m_RGBValues8bit = (RGBColor[])(innerLUT.GetRGBArray( 8).Clone());
			retVal.m_RGBValues12bit = (RGBColor[])(innerLUT.GetRGBArray( 12).Clone());
			retVal.m_RGBValues14bit = (RGBColor[])(innerLUT.GetRGBArray( 14).Clone());
			retVal.m_RGBValues16bit = (RGBColor[])(innerLUT.GetRGBArray( 16).Clone());

			// These are the uncloned source arrays. Reading from them is unaffected by the writes
			// into retVal's copies.
			RGBColor[]	srcArray8 = innerLUT.GetRGBArray( 8);
			RGBColor[]	srcArray12 = innerLUT.GetRGBArray( 12);
			RGBColor[]	srcArray14 = innerLUT.GetRGBArray( 14);
			RGBColor[]	srcArray16 = innerLUT.GetRGBArray( 16);

			RGBColor	max = RGBColor.FromColor(Color.White);
			RGBColor	min = RGBColor.FromColor(Color.Black);

			// The colours below and above the interval are the inner LUT's own first and last
			// entries. They are read before any entry is overwritten.
			if( retVal.m_RGBValues8bit.Length > 0)
			{
				max = retVal.m_RGBValues8bit[retVal.m_RGBValues8bit.Length-1];
				min = retVal.m_RGBValues8bit[0];

				long	startIdx8 = (int)(intervalStart*255d + 0.5);
				long	endIdx8 =	(int)(intervalEnd*255d + 0.5);

				//	normalization constant, with range maximum inclusive
				double	normCInv8 = 1d/(intervalEnd - intervalStart + 1d/255d);

				for( long i = 0 ; i < startIdx8 ; i ++)
				{
					retVal.m_RGBValues8bit[i] = min;
				}

				for( long i = 0 ; i <= endIdx8-startIdx8 ; i ++)
				{
					retVal.m_RGBValues8bit[startIdx8 + i] = srcArray8[
						(long)(i * normCInv8 + 0.5)];
				}

				// For 8 bit the fill starts after endIdx8. The deeper tables below start at endIdx
				// itself, so their last interval entry becomes max.
				for( long i = endIdx8 + 1 ; i < retVal.m_RGBValues8bit.Length ; i ++)
				{
					retVal.m_RGBValues8bit[i] = max;
				}
			}

			if( retVal.m_RGBValues12bit.Length > 0)
			{
				max = retVal.m_RGBValues12bit[retVal.m_RGBValues12bit.Length-1];
				min = retVal.m_RGBValues12bit[0];

				long	startIdx12 = (long)(intervalStart*4095d + 0.5);
				long	endIdx12 =	(long)(intervalEnd*4095d + 0.5);

				//	normalization constant, with range maximum inclusive
				double	normCInv12 = 1d/(intervalEnd - intervalStart + 1d/4095d);

				for( long i = 0 ; i < startIdx12 ; i ++)
				{
					retVal.m_RGBValues12bit[i] = min;
				}

				for( long i = 0 ; i <= endIdx12-startIdx12 ; i ++)
				{
					retVal.m_RGBValues12bit[startIdx12+i] = srcArray12[
						(long)(i * normCInv12 + 0.5)];
				}

				for( long i = endIdx12 ; i < retVal.m_RGBValues12bit.Length ; i ++)
				{
					retVal.m_RGBValues12bit[i] = max;
				}
			}

			if( retVal.m_RGBValues14bit.Length > 0)
			{
				max = retVal.m_RGBValues14bit[retVal.m_RGBValues14bit.Length-1];
				min = retVal.m_RGBValues14bit[0];

				long	startIdx14 = (long)(intervalStart*16383d + 0.5);
				long	endIdx14 =	(long)(intervalEnd*16383d + 0.5);

				//	normalization constant, with range maximum inclusive
				double	normCInv14 = 1d/(intervalEnd - intervalStart + 1d/16383d);

				for( long i = 0 ; i < startIdx14 ; i ++)
				{
					retVal.m_RGBValues14bit[i] = min;
				}

				for( long i = 0 ; i <= endIdx14-startIdx14 ; i ++)
				{
					retVal.m_RGBValues14bit[startIdx14+i] = srcArray14[
						(long)(i * normCInv14 + 0.5)];
				}

				for( long i = endIdx14 ; i < retVal.m_RGBValues14bit.Length ; i ++)
				{
					retVal.m_RGBValues14bit[i] = max;
				}
			}

			if( retVal.m_RGBValues16bit.Length > 0)
			{
				max = retVal.m_RGBValues16bit[retVal.m_RGBValues16bit.Length-1];
				min = retVal.m_RGBValues16bit[0];

				long	startIdx16 = (long)(intervalStart*65535d + 0.5);
				long	endIdx16 =	(long)(intervalEnd*65535d + 0.5);

				//	normalization constant, with range maximum inclusive
				double	normCInv16 = 1d/(intervalEnd - intervalStart + 1d/65535d);

				for( long i = 0 ; i < startIdx16 ; i ++)
				{
					retVal.m_RGBValues16bit[i] = min;
				}

				for( long i = 0 ; i <= endIdx16-startIdx16 ; i ++)
				{
					retVal.m_RGBValues16bit[startIdx16+i] = srcArray16[
						(long)(i * normCInv16 + 0.5)];
				}

				for( long i = endIdx16 ; i < retVal.m_RGBValues16bit.Length ; i ++)
				{
					retVal.m_RGBValues16bit[i] = max;
				}
			}

			return retVal;
		}//CombineLUTs


		/// <summary>
		///	Creates a gamma corrected LUT out of a source LUT
		///	Correction is done by the function g[x] = x^(1/gamma)
		/// </summary>
		public static LUT GammaCorrectLUT( LUT scrLUT, double gamma)
		{
			try
			{
				LUT	retVal = new LUT();

				retVal.m_RGBValues8bit = (RGBColor[])(scrLUT.GetRGBArray( 8).Clone());
				retVal.m_RGBValues12bit = (RGBColor[])(scrLUT.GetRGBArray( 12).Clone());
				retVal.m_RGBValues14bit = (RGBColor[])(scrLUT.GetRGBArray( 14).Clone());
				retVal.m_RGBValues16bit = (RGBColor[])(scrLUT.GetRGBArray( 16).Clone());

				RGBColor[]	srcArray8 = scrLUT.GetRGBArray( 8);
				RGBColor[]	srcArray12 = scrLUT.GetRGBArray( 12);
				RGBColor[]	srcArray14 = scrLUT.GetRGBArray( 14);
				RGBColor[]	srcArray16 = scrLUT.GetRGBArray( 16);

				// The remap is srcIdx = max * (idx/max)^(1/gamma). For example, with gamma 2 and 8
				// bit, idx 64 reads source entry about 127. Math.Min clamps rounding overshoot at
				// the top.
				double	gammaDiv = 1d/gamma;

				// Each table is indexed by its full range. This assumes the source arrays have
				// exactly 2^n entries.
				for( long idx = 0 ; idx <= 255 ; idx ++)
				{
					double d = Math.Pow( 255d, gammaDiv);
					long srcIdx = (long)Math.Min( 255d, 255*Math.Pow( idx, gammaDiv)/d);

					retVal.m_RGBValues8bit[idx] = srcArray8[srcIdx];
				}

				for( long idx = 0 ; idx <= 4095 ; idx ++)
				{
					double d = Math.Pow( 4095d, gammaDiv);
					long srcIdx = (long)Math.Min( 4095d, 4095*Math.Pow( idx, gammaDiv)/d);

					retVal.m_RGBValues12bit[idx] = srcArray12[srcIdx];
				}

				for( long idx = 0 ; idx <= 16383 ; idx ++)
				{
					double d = Math.Pow( 16383d, gammaDiv);
					long srcIdx = (long)Math.Min( 16383d, 16383*Math.Pow( idx, gammaDiv)/d);

					retVal.m_RGBValues14bit[idx] = srcArray14[srcIdx];
				}

				for( long idx = 0 ; idx <= 65535 ; idx ++)
				{
					double d = Math.Pow( 65535d, gammaDiv);
					long srcIdx = (long)Math.Min( 65535d, 65535*Math.Pow( idx, gammaDiv)/d);

					retVal.m_RGBValues16bit[idx] = srcArray16[srcIdx];
				}
				return retVal;
			}
			catch(Exception Ex)
			{
				// On any failure the unmodified source LUT is returned, not a copy, so the caller
				// may receive the same instance it passed in.
				SoftwarePatterns.DebugTracer MyDebugTracer = new DebugTracer();
				MyDebugTracer.Write( Ex);
				MyDebugTracer.Trace();
				return scrLUT;
			}
		}//GammaCorrectLUT

		/// <summary>
		/// This reads the top entry of the 8 bit table, which is the overmodulated colour whenever
		/// one is set.
		/// </summary>
		public Color MaxColor
		{
			get
			{
				RGBColor [] Colors = GetRGBArray( 8);
				RGBColor maxColor = Colors[Colors.Length-1];
				return Color.FromArgb( maxColor.R, maxColor.G, maxColor.B);
			}	
		}//MaxColor

		public Color MinColor
		{
			get
			{
				RGBColor [] Colors = GetRGBArray( 8);
				RGBColor minColor = Colors[0];
				return Color.FromArgb( minColor.R, minColor.G, minColor.B);
			}	
		}//MinColor
	}
}//namespace CommonDataStructures.LUTs
