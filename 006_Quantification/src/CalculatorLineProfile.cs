/*
 * Builds intensity profiles of the current sub-image along line, polyline and range ROIs, giving
 * one graph and one statistics table per channel. CreateOutputs first has CreateLineList turn the
 * ROI's world-coordinate vertices into clipped LineInfo segments in pixel coordinates. CreateAxis
 * then lays out one axis position per sample point along the cumulative length.
 * CalculateLineProfile or CalculateRangeProfile walks the same list in the same order, so each
 * value's AxisIndex matches that axis. Raw channel memory of 1 or 2 bytes per value is read and
 * scaled into the channel's Min–Max range, and AnalyseGraph condenses each graph into a table.
 */
using System;
using System.Text;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CommonDataStructures;
using CommonDataStructures.ROIs;
using TaldeVel;
using SoftwarePatterns;
using HWServerConnection;
using ResLibrary;
using EScanState = BRABETIX.EScanState;
using DebugTracer = SoftwarePatterns.DebugTracer;

namespace Quantification
{
	public class CalculatorLineProfile : CalculatorSingleFrame
	{
		/// <summary>
		/// Stores each channel's graph under a "mem_"-prefixed ROI id while __bTest is set, and is
		/// cleared on every channel while __bTestClear is set.
		/// </summary>
		CalculatorMemorizer m_TestMem;
		/// <summary>
		/// Sample points per pixel of segment length; a value of 1 also switches both samplers to
		/// bilinear or row-averaging reads instead of nearest-pixel reads.
		/// </summary>
		ITSubjectEntry<uint> m_OverSampling;
		bool __bTest = false;
		bool __bTestClear = false;
		public CalculatorLineProfile(CalculatorSourceData ResourceInfoData, QuantificationResults Results, ITSubjectEntry<uint> Oversampling)
			: base(EROIType.eROI_Line | EROIType.eROI_Poly, ResourceInfoData, Results)
		{
			m_TestMem = new CalculatorMemorizer(ResourceInfoData, Results);
			m_OverSampling = Oversampling;
			m_Observer.Register(m_OverSampling);
		}

		public ITSubjectEntry<uint> Oversampling
		{
			get { return m_OverSampling; }
			set { m_OverSampling = value; }
		}

		/// <summary>
		/// Converts a pixel index to physical coordinates through the X (dimension 0) and Y
		/// (dimension 1) descriptions of the current sub-image.
		/// </summary>
		private PointF  GetPhysicalInFramePos(Point Pixel)
		{
			DMImageDescription ImageDesc = m_CurrentSubImage.GetImageDescription();
			DMDimensionDescription XDimDesc = ImageDesc.GetDimDescription(0);
			DMDimensionDescription YDimDesc = ImageDesc.GetDimDescription(1);

			PointF N = new PointF();
			N.X = (float)XDimDesc.GetPhysicalValueOfElement((ulong)(uint)Pixel.X);
			N.Y = (float)YDimDesc.GetPhysicalValueOfElement((ulong)(uint)Pixel.Y);
			return N;
		}

		private double CalcLength(PointF A, PointF B)
		{
			double dx = A.X - B.X;
			double dy = A.Y - B.Y;

			return Math.Sqrt(dx * dx + dy * dy);
		}

		/// <summary>
		/// Signed vertical extent only; range ROIs measure their length along Y.
		/// </summary>
		private float CalcRangeLength(PointF A, PointF B)
		{
			return B.Y-A.Y;			
		}

		private void Swap(ref PointF A, ref PointF B)
		{
			PointF t = A;
			A = B;
			B = t;
		}
		private void Swap(ref float A, ref float B)
		{
			float t = A;
			A = B;
			B = t;
		}

		/// <summary>
		/// Lets ClipLineInY reuse the X clipper on transposed points.
		/// </summary>
		private void SwapXY(ref PointF A)
		{
			float t = A.X;
			float k = A.Y;
			A.Y = t;
			A.X = k;
		}
		/// <summary>
		/// Clips the segment to the band Left..Right and writes the new ends back through the refs.
		/// The ends are ordered by X for the work and swapped back on success, so the caller's
		/// direction is kept.
		/// </summary>
		private bool ClipLineInX(ref PointF A, ref PointF B, float Left, float Right)
		{
			bool Need2Swap = A.X > B.X;
			bool LineIsInside = false;

			if (Need2Swap)
			{
				Swap(ref A, ref B);
			}

			// Rejected when entirely left or entirely right of the band; an end lying exactly on a
			// bound still counts as inside.
			if (B.X < Left)
			{
				return LineIsInside;
			}
			if (A.X > Right)
			{
				return LineIsInside;
			}

			// For a vertical segment (A.X == B.X) both flags are false, so the non-finite slope
			// below is never applied.
			bool ClipLeft = A.X < Left && B.X > Left;
			bool ClipRight = A.X < Right && B.X > Right;

			float k;
			float m;

			// Line through A and B as y = k·x + m; e.g. A=(-5,0), B=(5,10), Left=0 gives k=1, m=5,
			// and A becomes (0,5).
			k = (B.Y-A.Y)/(B.X-A.X);
			m = A.Y - k * A.X;

			if (ClipLeft)
			{
				A.X = Left;
				A.Y = k*A.X+m;
			}
			if (ClipRight)
			{
				B.X = Right;
				B.Y = k*B.X+m;
			}
			if (Need2Swap)
			{
				Swap(ref A, ref B);
			}
			LineIsInside = true;

			return LineIsInside;
		}
		/// <summary>
		/// Transposes both points so ClipLineInX clips Y against Top..Bottom, then transposes them
		/// back.
		/// </summary>
		private bool ClipLineInY(ref PointF A, ref PointF B, float Top, float Bottom)
		{
			SwapXY(ref A);
			SwapXY(ref B);
			bool ReturnValue = ClipLineInX(ref A, ref B, Top, Bottom);
			SwapXY(ref A);
			SwapXY(ref B);

			return ReturnValue;
		}
		/// <summary>
		/// Clips X first, then Y on the X-clipped points; both steps run, and the result is false
		/// if either rejects.
		/// </summary>
		private bool ClipLine(ref PointF A, ref PointF B, RectangleF Rect)
		{
			bool ReturnValue = true;

			ReturnValue &= ClipLineInX(ref A, ref B, Rect.Left, Rect.Right);
			ReturnValue &= ClipLineInY(ref A, ref B, Rect.Top, Rect.Bottom);

			return ReturnValue;
		}
		/// <summary>
		/// Returns one LineInfo for the world-space segment A→B, or null when it lies outside
		/// ImageRect. WholeLength, the profile length before this segment, always grows by the
		/// unclipped length, so later segments keep their true position along the ROI even when
		/// this one is cut.
		/// </summary>
		private LineInfo CreateLineInfo(ref double WholeLength, PointF A, PointF B, RectangleF ImageRect, ScaleTransform RealWorldToImageTrans, double width)
		{
			LineInfo ReturnValue = null;

			PointF OrigA = A;
			double LengthClip = CalcLength(A, B);

			if (ClipLine(ref A, ref B, ImageRect))
			{
				// Offset places the clipped start on the profile: WholeLength 20 with 3 world
				// units cut from the start gives Offset 23.
				double DiffLen =  CalcLength(OrigA, A);

				ReturnValue = new LineInfo();
				ReturnValue.A                    = A;
				ReturnValue.B                    = B;
				ReturnValue.Offset               = WholeLength + DiffLen;
				ReturnValue.ClippedLength        = CalcLength(ReturnValue.A, ReturnValue.B);
				// ClippedLength stays in world units for the axis; the endpoints are now converted
				// to pixel coordinates for sampling.
				ReturnValue.A                    = RealWorldToImageTrans.TransWorldToScreen(ReturnValue.A);
				ReturnValue.B                    = RealWorldToImageTrans.TransWorldToScreen(ReturnValue.B);
				// Line width is converted from world to pixel length and rounded, with a minimum
				// of 1 pixel.
				ReturnValue.Width                = Math.Max(1, Math.Round(RealWorldToImageTrans.TransWorldToScreenLenght_DX(width)));
				
				double BigLength = CalcLength(ReturnValue.A, ReturnValue.B);
				// The count comes from pixel length, not world length: 10.4 pixels at oversampling
				// 2 gives round(20.8) = 21 points.
				ReturnValue.NumberOfSamplePoints = (uint) System.Math.Round(BigLength*(uint)m_OverSampling.Get());
			}
			WholeLength = WholeLength + LengthClip;

			return ReturnValue;
		}

		/// <summary>
		/// Range ROIs span the full window height between two X positions. The pair is ordered by
		/// X, and null is returned with WholeLength unchanged when it only touches or misses the
		/// window. Otherwise X is clamped to the window and Y is set from ImageRect.Top to Bottom.
		/// </summary>
		private LineInfo CreateRangeInfo(ref double WholeLength, PointF A, PointF B, RectangleF ImageRect, ScaleTransform RealWorldToImageTrans)
		{
			LineInfo ReturnValue = null;

			bool Need2Swap = A.X > B.X;

			if (Need2Swap)
				Swap(ref A, ref B);

			float MarkerInWorld_XLeft = A.X;
			float MarkerInWorld_XRight = B.X;

			float ImageInWorld_XLeft = ImageRect.Left; 
			float ImageInWorld_XRight = ImageRect.Right; 

			if (MarkerInWorld_XRight <= ImageInWorld_XLeft) // outside image
				return ReturnValue;

			if (MarkerInWorld_XLeft >= ImageInWorld_XRight) // outside image
				return ReturnValue;

			if (MarkerInWorld_XLeft < ImageInWorld_XLeft ) // clip the left 
				A.X = ImageRect.Left; 

			if (MarkerInWorld_XRight > ImageInWorld_XRight ) // clip the right
				B.X = ImageRect.Right; 

			A.Y = ImageRect.Top;
			B.Y = ImageRect.Bottom;

			PointF OrigA = new PointF(A.X, A.Y); // save startpoint

			// Range lengths are vertical, so ClippedLength is the world window height and
			// WholeLength grows by it.
			float LengthClip = CalcRangeLength(A, B);    // calculate clipped length in world coordinates
			float DiffLen = CalcRangeLength(OrigA, A);   // calc. diff_len for advancing in world coordinates

			ReturnValue = new LineInfo();				// initialize return object
			ReturnValue.A = A;
			ReturnValue.B = B;
			ReturnValue.Offset = WholeLength + DiffLen;
			ReturnValue.ClippedLength = CalcRangeLength(ReturnValue.A, ReturnValue.B);

			ReturnValue.A = RealWorldToImageTrans.TransWorldToScreen(ReturnValue.A);
			ReturnValue.B = RealWorldToImageTrans.TransWorldToScreen(ReturnValue.B);
				
			// At least one pixel of height, so a degenerate range still yields as many points as
			// the oversampling value.
			float len = Math.Max(1, 	
				CalcRangeLength(ReturnValue.A, ReturnValue.B));
			ReturnValue.NumberOfSamplePoints = (uint) Math.Round(len * (uint)m_OverSampling.Get());

			WholeLength = WholeLength + LengthClip;

			if (Double.IsNaN(ReturnValue.A.X))
			{
				// cancel operation
				return ReturnValue;
			}


			return ReturnValue;
		}

		/// <summary>
		/// Turns the ROI's transformed vertices into the ordered LineInfo list that the axis and
		/// the samplers both walk; anything other than a SingleROI gives an empty list.
		/// </summary>
		private ArrayList CreateLineList(ROI roi)
		{
			ArrayList ReturnValue = new ArrayList();
			SingleROI SROI = roi as SingleROI;

			if (SROI == null)
				return ReturnValue;

			DMImageDescription ImageDesc = m_CurrentSubImage.GetImageDescription();
			DMDimensionDescription XDimDesc = ImageDesc.GetDimDescription(0);
			DMDimensionDescription YDimDesc = ImageDesc.GetDimDescription(1);

			// Maps world coordinates onto a pixel rectangle of the image size, with Y counted
			// downward from the top.
			ScaleTransform RealWorldToImageTrans = new ScaleTransform();
			RealWorldToImageTrans.DrawingArea = new RectangleF(0, 0, (float) XDimDesc.NumberOfElements, (float) YDimDesc.NumberOfElements);
			RealWorldToImageTrans.YStart = EnumYOrigin.Top;

			// the +-0.5 for the world rectangle is needed to have the 'middle' of the world aligned in the middle of the image
			float WorldX = (float) (-XDimDesc.Origin-0.5*XDimDesc.Length); 
			float WorldY = (float) (YDimDesc.Origin-0.5*YDimDesc.Length);
			float WorldWidth= (float) XDimDesc.Length;
			float WorldHeight= (float) YDimDesc.Length;

			RectangleF WorldRect = new RectangleF(WorldX, WorldY, WorldWidth, WorldHeight);

			double ZoomFactor;
			// During continuous scan the world window shrinks about its centre by the live-scan
			// zoom factor: width 100 with factor 2 becomes 50, inflated by −25 on each side.
			if ( (EScanState)QuanificationLogic.Instance.SourceData.ScanState.Get() == EScanState.eScanContinuous )
			{
				ZoomFactor =(double) QuanificationLogic.Instance.SourceData.ROIZoomFactorLiveScan.Get(); 
				float NewWorldHeight = (float)(WorldRect.Height/ZoomFactor);
				float NewWorldWidth = (float)(WorldRect.Width/ZoomFactor);
				WorldRect.Inflate(0.5f*(NewWorldWidth-WorldRect.Width), 0.5f*(NewWorldHeight-WorldRect.Height));
			}




			RealWorldToImageTrans.WorldCoordinates = WorldRect;

			PointF[] Vertex = SROI.TransformedVertices;
			int NumberOfVertex = Vertex.Length;
			double WholeLength = 0;
			// How many vertices back the current segment starts; it grows while short segments are
			// merged.
			int Delta = 1;

			for (int VertexIndex = 1; VertexIndex < NumberOfVertex; VertexIndex++)
			{
				LineInfo tempInfo = null;
				if (roi.ROIType == EROIType.eROI_Range)
				{
					tempInfo = CreateRangeInfo(ref WholeLength, Vertex[VertexIndex-1], Vertex[VertexIndex], 
						WorldRect, RealWorldToImageTrans);
				}
				else
				{
					// Kept so a rejected short segment's length can be undone before it is merged
					// into the next one.
					double DummyLength = WholeLength;
					tempInfo = CreateLineInfo(ref WholeLength, Vertex[VertexIndex-Delta], Vertex[VertexIndex], 
						WorldRect, RealWorldToImageTrans, roi.LineWidth);
					if (tempInfo != null)
					{
						// Segments with fewer than 2 samples are dropped and joined to the next:
						// with V0–V1 too short, index 2 builds V0–V2 with Delta 2. A short last
						// segment is kept with 1 sample only when nothing was added yet, so a tiny
						// ROI still yields a point.
						if (tempInfo.NumberOfSamplePoints < 2)
						{
							if (VertexIndex == (NumberOfVertex - 1) && ReturnValue.Count == 0)
								tempInfo.NumberOfSamplePoints = 1;
							else
							{
								WholeLength = DummyLength;
								Delta += 1;
								continue;
							}
						}
						Delta = 1;
					}
				}

				// Null means the segment was fully outside the window; WholeLength still advanced
				// for it.
				if (tempInfo != null)
				{
					ReturnValue.Add(tempInfo);
				}
			}

			// Closed ROIs get the closing segment from the last vertex back to the first, without
			// short-segment merging.
			if (SROI.IsClosed)
			{
				LineInfo tempInfo = CreateLineInfo(ref WholeLength, Vertex[NumberOfVertex-1], Vertex[0], 
					WorldRect, RealWorldToImageTrans, roi.LineWidth);
				if (tempInfo != null)
				{
					ReturnValue.Add(tempInfo);
				}
			}


			return ReturnValue;
		}

		/// <summary>
		/// Lays out one axis position per sample point, segment by segment in list order, so the
		/// n-th entry matches the n-th sampled value. The unit comes from dimension 1, or from
		/// dimension 0 for one-dimensional images.
		/// </summary>
		private Axis CreateAxis(ArrayList LineList)
		{
			Axis ReturnValue = new Axis();

			int AxisNo = 1;

			if (AxisNo >= m_CurrentSubImage.GetImageDescription().NumberOfDimensions)
				AxisNo = 0;

			ReturnValue.Unit = m_CurrentSubImage.GetImageDescription().GetDimDescription(AxisNo).Unit;

			foreach (LineInfo info in LineList)
			{
				uint NumberOfSamplePoints         = info.NumberOfSamplePoints;
				double ClippedLength              = info.ClippedLength;
				double Space                      = 0;
				double WholeOffset                = 0;
				// Spreads the points from Offset to just short of Offset + ClippedLength: length
				// 10 with 5 points gives step 2.499975 and a last position of 9.9999. A single
				// point gets step 0 and sits at Offset.
				if (NumberOfSamplePoints > 1)
					Space                      = ClippedLength * 0.99999 / (NumberOfSamplePoints-1);

				for (uint i = 0;i<NumberOfSamplePoints;i++)
				{
					ReturnValue.Add(info.Offset+WholeOffset);
					WholeOffset = WholeOffset + Space;
				}
			}

			return ReturnValue;
		}

		/// <summary>
		/// Builds the segment list and axis once per call and shares them across all channels.
		/// Graph and table result objects live in two parallel lists indexed by channel number and
		/// are created on first use.
		/// </summary>
		protected override void CreateOutputs(ROI roi, ROIToChannelInfo Info)
		{
			ArrayList LineList = CreateLineList(roi);

			DMImageDescription Desc = m_CurrentSubImage.GetImageDescription();
			Info.LastROISate = roi.SubjectEntry.Status;
			int NumberOfChannels = Desc.NumberOfChannels;
			Axis theAxis = CreateAxis(LineList);
			// The upper bound for the graph type is the largest channel Max across all channels.
			double MaxOfChannels = 0;
			for (int Channel = 0; Channel < NumberOfChannels; Channel++)
			{
				MaxOfChannels = Math.Max(MaxOfChannels,
					Desc.GetChannelDescription(Channel).Max);
			}

			m_Results.SetMaximalPossibleValue("Line Profile Graph", MaxOfChannels);

			for (int Channel = 0; Channel < NumberOfChannels; Channel++)
			{
				DMChannelDescription ChannelDesc = Desc.GetChannelDescription(Channel);

				// Channels are visited in ascending order, so Count equals Channel whenever a new
				// pair is created.
				if (Info.ChannelGraphResults.Count <= Channel) // Create ResultObjects for new Channels
				{
					Hashtable Selectors							= new Hashtable();
					string ID										= roi.SubjectEntry.ID + "\\" + roi.Name;

					Selectors.Add("ROIs", ID);
					Selectors.Add("Channels", "Channel "+(Channel+1).ToString());
					ResultObject obj = m_Results.CreateResultObject(Selectors, "Line Profile Graph");
					obj.SetSelectorColor("ROIs", roi.ROIColor);
					obj.SetSelectorColor("Channels", ChannelColorAnalyser.GetChannelColor(m_CurrentSubImage, Channel));
					// Line style cycles through five dash styles by channel index.
					obj.SetSelectorLineStyle("Channels", (DashStyle) (Channel%5));

					Info.ChannelGraphResults.Add(obj);
					
					obj = m_Results.CreateResultObject(Selectors, "Line Profile Table");
					obj.SetSelectorColor("ROIs", roi.ROIColor);
					obj.SetSelectorColor("Channels", ChannelColorAnalyser.GetChannelColor(m_CurrentSubImage, Channel));
					
					Info.ChannelTableResults.Add(obj);
				}

				ResultObject Graph = (ResultObject)Info.ChannelGraphResults[Channel];
				ResultObject Table = (ResultObject)Info.ChannelTableResults[Channel];
				CommonDataStructures.Graph TheGraph = null;
				CommonDataStructures.Table TheTable_LineProfile = null;
				
				try
				{
					// Images with this name get no profile; graph and table stay null and are
					// stored as null.
					if (m_CurrentImage.GetName() != "AutoFocusHS" )
					{
						// The ROI type bits choose line/polyline sampling or range sampling over
						// the same LineList and axis.
						if (((int)roi.ROIType & (int)(EROIType.eROI_Line |
							EROIType.eROI_Poly)) != 0 )
						{
							TheGraph = CalculateLineProfile(theAxis, LineList, Channel);
						}
						else if ( (((int)roi.ROIType) & (int ) EROIType.eROI_Range) != 0 )
						{
							TheGraph = CalculateRangeProfile(theAxis, LineList, Channel);
						} 

						TheTable_LineProfile = AnalyseGraph(TheGraph);
					}

					if (__bTest == true)
					{
						string ID										= roi.SubjectEntry.ID + "\\" + roi.Name;
						Hashtable Attributes = new Hashtable();

						Attributes.Add("ROIs", "mem_" + ID);
						Attributes.Add("Channels", "Channel " + (Channel+1).ToString());
						m_TestMem.Memorize(Attributes, new Hashtable(), TheGraph);
					}

					if (__bTestClear == true)
					{
						m_TestMem.Clear();
					}
					
				}
				catch(Exception Ex)
				{
					DebugTracer Tracer = new DebugTracer();
					Tracer.Write(Ex);
					Tracer.Trace();
					TheGraph = null;
					TheTable_LineProfile = null;

					// On failure the results of this and all later channels are removed and
					// disposed, and later channels are skipped. They are created again in channel
					// order on the next run, since the count then falls short.
					while (Info.ChannelGraphResults.Count > Channel)
					{
						int LastGraph = Info.ChannelGraphResults.Count - 1;
						((ResultObject)Info.ChannelGraphResults[LastGraph]).Dispose();
						Info.ChannelGraphResults.RemoveAt(LastGraph);
					}
					while (Info.ChannelTableResults.Count > Channel)
					{
						int LastTable = Info.ChannelTableResults.Count - 1;
						((ResultObject)Info.ChannelTableResults[LastTable]).Dispose();
						Info.ChannelTableResults.RemoveAt(LastTable);
					}
					
					break;
				}				

				// Replaces this channel's previous graph and table contents.
				Graph.Object = TheGraph;
				Table.Object  = TheTable_LineProfile;

			}
		}

		/// <summary>
		/// Appends NumberOfSamplePoints values for one segment and advances AxisPos by one per
		/// value, so consecutive segments continue on the shared axis. Each value averages
		/// Info.Width reads taken at perpendicular offsets 0..Width−1 from the line.
		/// </summary>
		private unsafe void  SampleLine(LineInfo Info, Graph graph, MemoryAccess MA, int ChannelNumber, ref uint AxisPos)
		{
			DMImageDescription ImageDesc   = m_CurrentSubImage.GetImageDescription();
			DMChannelDescription ChannelDesc = ImageDesc.GetChannelDescription(ChannelNumber);
			DMDimensionDescription XDimDesc = ImageDesc.GetDimDescription(0);
			DMDimensionDescription YDimDesc = ImageDesc.GetDimDescription(1);

			uint NumberOfSamplePoints = Info.NumberOfSamplePoints;
			double FinalValue;
			int LastX = 200000;
			int LastY = 200000;

			uint s1, I1, I2, I4;
			I4 = I2 = I1 = s1 = 0;
			// Bytes per value round the resolution up: 8 bits gives 1 byte and 12 bits gives 2.
			// Reads happen only for 1 or 2 bytes; other sizes leave the read values at 0.
			uint ChannelSizeInBytes     = ChannelDesc.Resolution/8;
			int NumberOfColorsPerChannel = 1 << (int)ChannelDesc.Resolution; // 2^(resolution)
			double ValueRange = ChannelDesc.Max-ChannelDesc.Min;
			// Scale from raw value to channel units: resolution 8 with Min 0 and Max 255 gives
			// 255/255 = 1.
			double PixelValueToColorValue = ValueRange/(NumberOfColorsPerChannel-1d);

			if (ChannelDesc.Resolution % 8 > 0)
				ChannelSizeInBytes++;
		
			int MaxImageWidth = (int) XDimDesc.NumberOfElements-1;
			int MaxImageHeight = (int) YDimDesc.NumberOfElements-1;
			
			// Clamps the endpoints to pixel indices 0..size−1 in place on the LineInfo, so later
			// channels see the clamped values.
			Info.A.X = Math.Min(Info.A.X, MaxImageWidth); 
			Info.A.X = Math.Max(Info.A.X, 0);
			Info.A.Y = Math.Min(Info.A.Y, MaxImageHeight);
			Info.A.Y = Math.Max(Info.A.Y, 0);
			
			Info.B.X = Math.Min(Info.B.X, MaxImageWidth);
			Info.B.X = Math.Max(Info.B.X, 0);
			Info.B.Y = Math.Min(Info.B.Y, MaxImageHeight);
			Info.B.Y = Math.Max(Info.B.Y, 0);


			byte* MemPtr = (byte*)MA.GetMemoryPtr();
			MemPtr		 += ChannelDesc.MemoryOffset.BytesInc;

			// Samples run evenly from A (Param 0) to B (Param 1); a single sample sits at A.
			for (uint SampleNo = 0; SampleNo < NumberOfSamplePoints; SampleNo++)
			{
				double Param = 0;
				if (NumberOfSamplePoints > 1)
				{
					Param = ( (double) SampleNo ) / (double)( NumberOfSamplePoints-1 );
				}
				double SUM = 0;
				
				double FX;
				double FY;
				// SUM is accumulated in the loop's increment clause, after each read.
				for (int j = 0;j < (int) Info.Width;j++, SUM += FinalValue)
				{					
					FX = Info.A.X+(Info.B.X-Info.A.X)*Param;
					FY = Info.A.Y+(Info.B.Y-Info.A.Y)*Param;
					// Perpendicular step: for A=(0,0), B=(10,0) the direction is (10,0), so each j
					// moves the point 1 pixel toward smaller Y. The band therefore lies on one
					// side of the line only.
					PointF NormalWithOffset = PointF.Subtract(Info.B, new SizeF(Info.A));
					double len = (double) System.Math.Sqrt(NormalWithOffset.X*NormalWithOffset.X + NormalWithOffset.Y*NormalWithOffset.Y);
					if (len > 0)
					{
						FX += (NormalWithOffset.Y/len) * j;
						FY -= (NormalWithOffset.X/len) * j;
					}

					// clip value to boundaries
					FX = Math.Min(FX, MaxImageWidth+0.5-0.00001f);
					FY = Math.Min(FY, MaxImageHeight+0.5-0.00001f);

					// shift the necessary "half" to get the right point for
					// the middle of the centered pixel  (-0.5, -0.5)
					FX -= 0.5;
					FY -= 0.5;

					FX = Math.Max(FX, 0);
					FY = Math.Max(FY, 0);
	
					FinalValue = 0;
					if (m_OverSampling.Value == 1) //Linear
					{
						int X = (int)FX;
						int Y = (int)FY;

						double DFX = FX-X;
						double DFY = FY-Y;

						// The four neighbours are reloaded only when the integer cell changes;
						// LastX/LastY start at 200000 so the first sample always loads. The
						// earlier cap keeps X ≤ width−2 and Y ≤ height−2, so the right and lower
						// neighbours exist.
						if ( X != LastX || Y != LastY )
						{
							s1 = I1 = I2 = I4 = 0;
							if (X > -1 && Y > -1 && Y < MaxImageHeight && X < MaxImageWidth)
							{
								uint PtrPos = (uint)X * (uint)XDimDesc.MemoryIncrement.BytesInc + (uint)Y * (uint)YDimDesc.MemoryIncrement.BytesInc;
								switch(ChannelSizeInBytes)
								{
									case 1:
										s1 = MemPtr[PtrPos];
										I1 = MemPtr[PtrPos+XDimDesc.MemoryIncrement.BytesInc];
										I2 = MemPtr[PtrPos+YDimDesc.MemoryIncrement.BytesInc];
										I4 = MemPtr[PtrPos+(XDimDesc.MemoryIncrement.BytesInc+YDimDesc.MemoryIncrement.BytesInc)];
									break;
									case 2:
										s1 = *(ushort*)(MemPtr+PtrPos);
										I1 = *(ushort*)(MemPtr+PtrPos+XDimDesc.MemoryIncrement.BytesInc);
										I2 = *(ushort*)(MemPtr+PtrPos+YDimDesc.MemoryIncrement.BytesInc);
										I4 = *(ushort*)(MemPtr+PtrPos+(XDimDesc.MemoryIncrement.BytesInc+YDimDesc.MemoryIncrement.BytesInc));
									break;
								}
							}
						}
						// Bilinear form: it yields s1 at (DFX,DFY) = (0,0), I1 at (1,0), I2 at
						// (0,1) and I4 at (1,1).
						double    A = s1;
						double    B = (double)I1-s1;
						double    C = (double)I2-s1;
						double    D = (double)s1-I1-I2+I4;
						FinalValue = A+B*DFX+C*DFY+D*DFX*DFY;


						LastX = X;
						LastY = Y;
					}
					else
					{
						// Other oversampling values read only the nearest pixel.
						int X = (int) System.Math.Round(FX);
						int Y = (int) System.Math.Round(FY);
						if (X > -1 && Y > -1)
						{
							uint PtrPos = (uint)X * (uint)XDimDesc.MemoryIncrement.BytesInc + (uint)Y * (uint)YDimDesc.MemoryIncrement.BytesInc;
							switch(ChannelSizeInBytes)
							{
								case 1:
									FinalValue = MemPtr[PtrPos];
									break;
								case 2:
									FinalValue = *(ushort*)(MemPtr+PtrPos);
									break;
							}
						}
					}
					
				}
				GraphValue Value = new GraphValue();
				Value.AxisIndex     = AxisPos;
				// Mean over the Width reads, scaled into channel units; NaN is replaced by 0.
				Value.Value         = ChannelDesc.Min + PixelValueToColorValue*SUM/Info.Width;

				if (Double.IsNaN(Value.Value))
				{
					Value.Value = 0;
				}

				graph.Add(Value);
				AxisPos = AxisPos + 1;
			}
		}
		/// <summary>
		/// Appends one value per sample point for a range, walking rows from the top with Y =
		/// rows·SampleNo/N; 4 points on a 100-row image sample rows 0, 25, 50 and 75. NaN endpoints
		/// skip the range without advancing AxisPos.
		/// </summary>
		private unsafe void SampleRange(LineInfo Info, Graph graph, MemoryAccess MA, int ChannelNumber, ref uint AxisPos)
		{
			DMImageDescription ImageDesc   = m_CurrentSubImage.GetImageDescription();
			DMChannelDescription ChannelDesc = ImageDesc.GetChannelDescription(ChannelNumber);
			DMDimensionDescription XDimDesc = ImageDesc.GetDimDescription(0);
			DMDimensionDescription YDimDesc = ImageDesc.GetDimDescription(1);

			if (Double.IsNaN(Info.A.X))
			{
				return;
				// abort this range
			}

			uint NumberOfSamplePoints = Info.NumberOfSamplePoints;
			float X;
			float Y;
			int IntegerYPixel;
			int IntegerXPixel;
			uint ChannelSizeInBytes     = ChannelDesc.Resolution/8;
			int NumberOfColorsPerChannel = 1 << (int)ChannelDesc.Resolution; // 2^(resolution)
			double ValueRange = ChannelDesc.Max-ChannelDesc.Min;
			double PixelValueToColorValue = ValueRange/(NumberOfColorsPerChannel-1d);
			if (ChannelDesc.Resolution % 8 > 0)
				ChannelSizeInBytes++;

			byte* MemPtr = (byte*)MA.GetMemoryPtr();
			MemPtr		 += ChannelDesc.MemoryOffset.BytesInc;

			for (uint SampleNo = 0; SampleNo < NumberOfSamplePoints; 
				SampleNo++)
			{
				// Always starts at the leftmost of the two X positions.
				X = Info.A.X < Info.B.X ? Info.A.X : Info.B.X;
				Y = ((float)YDimDesc.NumberOfElements)*( (float) SampleNo ) / (float)( NumberOfSamplePoints );

				uint Sum = 0;

				uint DeltaSum;
				if (m_OverSampling.Value == 1) //Linear
				{
					IntegerXPixel = (int) X;
					IntegerYPixel = (int) Y;

					// At oversampling 1 the value is the integer mean of DeltaSum pixels rightward
					// along the row, where DeltaSum = |B.X − A.X| truncated, at least 1; pixels
					// 10, 11 and 13 give 34/3 = 11.
					DeltaSum = (uint)Math.Abs(Info.B.X - Info.A.X);
					DeltaSum = Math.Max(1,DeltaSum);
					uint PtrPos = (uint)IntegerXPixel * (uint)XDimDesc.MemoryIncrement.BytesInc + (uint)IntegerYPixel * (uint)YDimDesc.MemoryIncrement.BytesInc;
					
					{
						switch(ChannelSizeInBytes)
						{
							case 1:
								for (uint i = 0;i<DeltaSum; i++)
								{
									Sum += *( (MemPtr+PtrPos)+XDimDesc.MemoryIncrement.BytesInc*(i) );
								}
								Sum /= DeltaSum;
								break;
							case 2:
								for (uint i = 0;i<DeltaSum; i++)
								{
									Sum += *( (ushort*)((MemPtr+PtrPos)+XDimDesc.MemoryIncrement.BytesInc*(i)) );
								}
								Sum /= DeltaSum;
								break;
						}
					}
				}
				else
				{
					// Otherwise a single nearest pixel at the left X is read.
					IntegerXPixel = (int) System.Math.Round(X);
					IntegerYPixel = (int) System.Math.Round(Y);
					if (IntegerXPixel > -1 && IntegerYPixel > -1)
					{
						uint PtrPos = (uint)IntegerXPixel * (uint)XDimDesc.MemoryIncrement.BytesInc + (uint)IntegerYPixel * (uint)YDimDesc.MemoryIncrement.BytesInc;
						switch(ChannelSizeInBytes)
						{
							case 1:
								Sum = MemPtr[PtrPos];
								break;
							case 2:
								Sum = *(ushort*)(MemPtr+PtrPos);
								break;
						}
					}
				}
				
				GraphValue Value = new GraphValue();
				Value.AxisIndex     = AxisPos;
				Value.Value         = ChannelDesc.Min + PixelValueToColorValue*Sum;
				graph.Add(Value);
				AxisPos = AxisPos + 1;
			}
		}

		/// <summary>
		/// Samples every segment in list order into a new graph on the given axis. AxisPos runs
		/// across segments, so the values line up with the axis from CreateAxis; the memory access
		/// is disposed after sampling.
		/// </summary>
		private CommonDataStructures.Graph CalculateLineProfile(Axis axis, ArrayList LineList, int ChannelNumber)
		{
			DMImageDescription ImageDesc       = m_CurrentSubImage.GetImageDescription();
			DMChannelDescription ChannelDesc   = ImageDesc.GetChannelDescription(ChannelNumber);
			MemoryAccess MA                    = m_CurrentSubImage.GetMemory(false);
			CommonDataStructures.Graph graph   = new CommonDataStructures.Graph(axis);

			if (ChannelDesc.Unit.Length == 0)
				graph.Unit = "";
			else 
				graph.Unit =    ChannelDesc.Unit;

			graph.Label = ResObj.Instance.GetString("ID_CalculatorLineProfile_Label");

			uint AxisPos = 0;  // the first axis position has value 0, because the axis should be physical

			foreach (LineInfo Info in LineList)
			{
				SampleLine(Info, graph, MA, ChannelNumber, ref AxisPos);
			}

			MA.Dispose();
			return graph;
		}
		/// <summary>
		/// Same flow as CalculateLineProfile, but each segment goes through SampleRange.
		/// </summary>
		private CommonDataStructures.Graph CalculateRangeProfile(Axis axis, ArrayList LineList, int ChannelNumber)
		{
			DMImageDescription ImageDesc       = m_CurrentSubImage.GetImageDescription();
			DMChannelDescription ChannelDesc   = ImageDesc.GetChannelDescription(ChannelNumber);
			MemoryAccess MA                    = m_CurrentSubImage.GetMemory(false);
			CommonDataStructures.Graph graph   = new CommonDataStructures.Graph(axis);

			if (ChannelDesc.Unit.Length == 0)
				graph.Unit = "";
			else 
				graph.Unit =    ChannelDesc.Unit;

			graph.Label = ResObj.Instance.GetString("ID_CalculatorLineProfile_Label");

			uint AxisPos = 0;  // the first axis position has value 0, because the axis should be physical

			foreach (LineInfo Info in LineList)
			{
				SampleRange(Info, graph, MA, ChannelNumber, ref AxisPos);
			}

			MA.Dispose();
			return graph;
		}

		/// <summary>
		/// Condenses the graph through GraphAnalyse into a line profile table; length and positions
		/// take the axis unit, and amplitude-based values take the graph unit.
		/// </summary>
		private CommonDataStructures.Table AnalyseGraph(CommonDataStructures.Graph TheGraph)
		{
			Table_LineProfile TheTable = new Table_LineProfile();
			GraphAnalyse  TheAnalyse = new GraphAnalyse(TheGraph);

			TheTable.PhysicalLength.SetDouble(TheAnalyse.PhysicalLength, TheGraph.Axis.Unit);
			TheTable.NumberOfPixels.Set((int)TheAnalyse.NumberOfPixels);
			TheTable.MinAmplitude.SetDouble(TheAnalyse.MinAmplitude, TheGraph.Unit);
			TheTable.MaxAmplitude.SetDouble(TheAnalyse.MaxAmplitude, TheGraph.Unit);
			TheTable.PosMin.SetDouble(TheAnalyse.PosMin, TheGraph.Axis.Unit);
			TheTable.PosMax.SetDouble(TheAnalyse.PosMax, TheGraph.Axis.Unit);
			TheTable.CenterOfMassPos.SetDouble(TheAnalyse.CenterOfMassPos, TheGraph.Axis.Unit);
			TheTable.Mean.SetDouble(TheAnalyse.Mean, TheGraph.Unit);
			TheTable.Variance.SetDouble(TheAnalyse.Variance, TheGraph.Unit);
			TheTable.Average_Deviation.SetDouble(TheAnalyse.Average_Deviation, TheGraph.Unit);
			TheTable.Standard_Deviation.SetDouble(TheAnalyse.Standard_Deviation, TheGraph.Unit);
			TheTable.MaxPeak.SetDouble(TheAnalyse.MaxPeak, TheGraph.Unit);
			TheTable.MaxValley.SetDouble(TheAnalyse.MaxValley, TheGraph.Unit);


			return TheTable;
		}
		/// <summary>
		/// One clipped segment of the profile as consumed by CreateAxis and the samplers.
		/// </summary>
		private class LineInfo
		{
			/// <summary>
			/// Start position of this segment along the whole profile, in world units.
			/// </summary>
			public double Offset;
			/// <summary>
			/// Endpoints in pixel coordinates after the world-to-image transform.
			/// </summary>
			public PointF A;
			public PointF B;
			/// <summary>
			/// Band width in pixels, at least 1.
			/// </summary>
			public double Width;
			public uint NumberOfSamplePoints;
			public double ClippedLength;		// The clipped length of the line
		}

	}
}
