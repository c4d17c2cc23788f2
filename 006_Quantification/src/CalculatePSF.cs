/*
 * Builds an averaged intensity profile across a rectangular ROI for each channel of the current
 * image, then reports up to three peaks of that profile in a table and as event markers.
 * CreateOutputs clips the ROI to the image and picks the averaged dimension from the projection
 * mode. It then builds the shared m_CurrentAxis of physical distances along the other dimension
 * and calls CalculatePSF once per channel on a single-channel sub-image. CalculatePSF reads raw
 * memory, writes one averaged value per step into a Graph and passes that graph to PSFAnalyse. It
 * turns the returned peaks into table rows and markers. m_CurrentAxis must be built before
 * CalculatePSF runs, since both the graph and every reported distance index into it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using TaldeVel;
using CommonDataStructures;
using CommonDataStructures.ROIs;
using SoftwarePatterns;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Quantification
{
	/// <summary>
	/// Zusammenfassung für CalculatorPSF.
	/// </summary>
	public class CalculatorPSF : CalculatorSingleFrame
	{
		/// <summary>
		/// Physical distance of each profile position from the first clipped position, rebuilt by
		/// each CreateOutputs call; its count equals the number of graph values CalculatePSF
		/// produces.
		/// </summary>
		Axis m_CurrentAxis;
		QuantifyPSFSubjectNode m_Params;

		// Methoden --------------------------------------------------------------------

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="ResourceInfoData">Picture Info und zugehöriges Image</param>
		/// <param name="Results">QuantificationResults</param>
		public CalculatorPSF(CalculatorSourceData ResourceInfoData, QuantificationResults Results, QuantifyPSFSubjectNode Params)
			: base ( EROIType.RECTANGLE, ResourceInfoData, Results)
		{
			m_Params = Params;
			ArrayList ToRegister = new ArrayList();
			ToRegister.Add(m_Params.AverProjectionMode);
			ToRegister.Add(m_Params.PeakFinder_Threshold);
			ToRegister.Add(m_Params.PeakFinder_Width);
			ToRegister.Add(m_Params.Show_HalfMaxima);
			ToRegister.Add(m_Params.Show_Threshold);
			ToRegister.Add(m_Params.Show_Weight);

			RegisterOtherEntries(ToRegister);
		}

		/// <summary>
		/// PSF Berechnung
		/// </summary>
		/// <param name="SingleChannelImage">Ein einkanaliges Bild ohne versatz auf 0 gehoben.</param>
		/// <param name="DimInfoPixels">Die Pixelpixelbeschreibung des Eingabebildes</param>
		/// <param name="DimInfoLines">Die linesbeschreibung des Eingabebildes</param>
		/// <param name="MinPixel">Die x-Koordinate des Startpixels[ROI]</param>
		/// <param name="NumPixels">Anzahl der zu verarbeitenden Pixels[ROI]</param>
		/// <param name="MinLine">Die y-Koordinate der Startline[ROI]</param>
		/// <param name="NumLines">Anzahl der zu verarbeitenden Lines[ROI]</param>
		/// <param name="GraphResult">Das beschreibdene ResultObjekt, in das die PSFKurve geschrieben werden soll.</param>
		/// <param name="TabelResult">Das beschreibdene ResultObjekt, in das die Tabellenwerte geschrieben werden soll.</param>
		private unsafe void CalculatePSF(IImage SingleChannelImage,
			DMDimensionDescription DimInfoPixels, DMDimensionDescription DimInfoLines,
			int MinPixel, int NumPixels,
			int MinLine, int NumLines,
			ResultObject GraphResult, ResultObject TabelResult)
		{
			// Breite im Physikalischen holen
			CommonDataStructures.Graph Graph = new CommonDataStructures.Graph(m_CurrentAxis);

			DMImageDescription LocalInfo = SingleChannelImage.GetImageDescription();
			MemoryAccess MemoryAccessor = SingleChannelImage.GetMemory( false );
			DMChannelDescription ChannelDescr = LocalInfo.GetChannelDescription(0);

			Graph.Label = ResLibrary.ResObj.Instance.GetString("ID_CalculatorHistogram_Label");

			// Rounds the channel resolution up to whole bytes: 12 bits gives 12/8 = 1, plus 1 for
			// the remainder, so 2 bytes.
			uint BytesPerPixel = ChannelDescr.Resolution/8;

			if (ChannelDescr.Resolution % 8 > 0)
				BytesPerPixel ++; 

			// Daten kopieren
			byte *DataPointer = (byte*)MemoryAccessor.GetMemoryPtr();

			// Start address of the ROI: MinLine steps of the line increment plus MinPixel steps of
			// the pixel increment. The caller passes the averaged dimension as the pixel arguments
			// and the profiled dimension as the line arguments.
			ulong Offset = (DimInfoLines.MemoryIncrement.BytesInc * (uint)(MinLine))
				+ (DimInfoPixels.MemoryIncrement.BytesInc * (uint)(MinPixel));

			DataPointer += Offset;

			// Zeilenwerte aufaddieren
			uint OverallSum = 0;
			for (uint Line=0 ; Line < NumLines ; Line++)
			{
				// The sum restarts for each line, so every graph value is the mean of that line
				// alone.
				OverallSum = 0;

				// Zeile zeilenpixelweise durchlaufen
				byte* pBaseAddr = DataPointer;
				for (uint Pixel = 0 ; Pixel < NumPixels ; Pixel++)
				{
					// Only 8-bit and 16-bit samples are read; wider samples fall into default and
					// add nothing, so their line mean is 0.
					switch (BytesPerPixel)
					{
						case 1:
							OverallSum += *pBaseAddr;
							break;
						case 2:
							OverallSum += *((ushort*)pBaseAddr);
							break;
						default:
							break;
					}

					// Zeilenpixeladresse aktualisieren
					pBaseAddr += DimInfoPixels.MemoryIncrement.BytesInc;
					
				}

				// Summe noch durch Zeilenpixel der Zeile teilen
				GraphValue GVal;
				GVal.AxisIndex = Line;
				// Mean over the NumPixels samples, rounded to two decimals, so a sum of 1000 over
				// 3 pixels gives 333.33. AxisIndex is the line number, which matches the entry at
				// that index of m_CurrentAxis.
				GVal.Value = Math.Round((double)OverallSum/(double)NumPixels, 2);
				Graph.Add(GVal);

				// Adresse zeilenweise vorrücken
				DataPointer += DimInfoLines.MemoryIncrement.BytesInc;
			}
			
			// Speicher schließen
			MemoryAccessor.Dispose();
			GraphResult.Object = Graph;

			// Tabelle in ResultObject schreiben
			Table_PSF Table = new Table_PSF();

			// do analyses

			double Threshold = (double)m_Params.PeakFinder_Threshold.Get();
			uint Width = (uint)m_Params.PeakFinder_Width.Get();

			EventMarkers eventmarkers = m_Results.OwnerCollection.EventMarkers;

			List<AcquisitionEvent> events = new List<AcquisitionEvent>();
			// PSFAnalyse receives the finished profile together with the configured threshold and
			// width; its Result supplies the peaks used below.
			PSFAnalyse overall = new PSFAnalyse(Graph, Threshold, Width);
			// save weight in event markers

			bool bShowWeight = (bool)m_Params.Show_Weight.Get();
			bool bShowThreshold = (bool)m_Params.Show_Threshold.Get();
			bool bShowFullMaxWidth = (bool)m_Params.Show_HalfMaxima.Get();
			AcquisitionEvent ev = null;

			// der vordere peak wird an die erste stelle geschoben, der erste peak danach
			// wird auf den zweiten platz gesetzt
			int peaknum=0;
			 // Peaks are keyed by weight position, so iterating Values yields them left to right
			 // along the profile. SortedList.Add throws on a duplicate key, and that exception
			 // reaches the catch in CreateOutputs.
			 SortedList peaklist = new SortedList();

			foreach (PSFPeakInfo q in overall.Result)
			{
				peaklist.Add(q.WeightPos, q);
			}
  
			foreach(PSFPeakInfo aw in peaklist.Values)
			{
				// A peak counts as the main one when its weight position coincides with the global
				// maximum position.
				bool MainPeak = (aw.GlobalMaxPos == aw.WeightPos);

				// Only the first three peaks by position fill rows, matching the three rows of
				// Table_PSF; markers below are still produced for every peak.
				if (peaknum < 3)
				{
					// update result table
					Table_PSF.PeakTable pt = Table.Peaks[peaknum];
				
					if (MainPeak)
						pt.Description.Set("Main Peak (0. order)");
					else
					{
						// A side peak in the first row is labelled left and any later one right,
						// whatever its position relative to the main peak.
						if (peaknum == 0)
							pt.Description.Set("1. order, left");
						else
							pt.Description.Set("1. order, right");
					}
					
					// FWHM is the physical distance between the two half-maximum positions, each
					// truncated to an axis index; a value below 0 marks a missing position and
					// gives "-".
					if (MainPeak && aw.HalfFullLeftPos >= 0.0 && aw.HalfFullRightPos >= 0.0)
					{
						pt.FWHM.SetDouble(Math.Abs(m_CurrentAxis[(uint)aw.HalfFullLeftPos]-m_CurrentAxis[(uint)aw.HalfFullRightPos]), m_CurrentAxis.Unit);
					}
					else
						pt.FWHM.Set("-");

					pt.MaxValue.SetDouble(aw.Max, "");

					if (!MainPeak)
					{
						double MainHeight = 0;
						// Height above the peak minimum relative to the global maximum's height
						// above that same minimum, in percent: Max 60, Min 10 and GlobalMax 110
						// give 50/100*100 = 50. A zero or negative denominator leaves 0.
						if (aw.GlobalMax-aw.Min > 0)
							MainHeight = (aw.Max-aw.Min)/(aw.GlobalMax-aw.Min)*100;
						
						pt.RatioToMainPeak.SetDouble(MainHeight, "%");

						if (aw.WeightPos >= 0 && aw.GlobalMaxPos >= 0)
						{
							// Distance between this peak's weight position and the global maximum,
							// once in axis units and once as an index difference.
							double Distance = Math.Abs(m_CurrentAxis[(uint)aw.WeightPos]-m_CurrentAxis[(uint)aw.GlobalMaxPos]);

							pt.DistanceToMainPeak.SetDouble(Distance, m_CurrentAxis.Unit);
							pt.DistanceToMainInPixel.Set( Math.Abs(aw.GlobalMaxPos-aw.WeightPos));
						}
					}
					else
					{
						pt.RatioToMainPeak.Set("-");
						pt.DistanceToMainPeak.Set("-");
						pt.DistanceToMainInPixel.Set("-");
					}
				}

				// Each marker is placed at the physical axis value of its position and is skipped
				// where that position is negative.
				if (bShowWeight && aw.WeightPos >= 0)
				{			
					ev = new AcquisitionEvent();
					ev.Name = "Weight";
					ev.Type = 0;
					ev.RelativeTime = m_CurrentAxis[(uint)aw.WeightPos];
					events.Add(ev);
				}
				if (bShowThreshold)
				{
					if (aw.StartPos >= 0)
					{
						ev = new AcquisitionEvent();
						ev.Name = "Threshold";
						ev.Type = 0;
						ev.RelativeTime = m_CurrentAxis[(uint)aw.StartPos];
						events.Add(ev);
					}

					if (aw.StartPos >= 0 && aw.Length > 0)
					{
						ev = new AcquisitionEvent();
						ev.Name = "Threshold";
						ev.Type = 0;
						// End marker at the last plateau position, StartPos + Length - 1; with
						// StartPos 40 and Length 5 it sits at index 44.
						ev.RelativeTime = m_CurrentAxis[(uint)(aw.StartPos+aw.Length-1)];
						events.Add(ev);	
					}
				}

				if (bShowFullMaxWidth)
				{
					if (aw.HalfFullLeftPos >= 0)
					{
						ev = new AcquisitionEvent();
						ev.Name = "Half Full Left";
						ev.Type = 0;
						ev.RelativeTime = m_CurrentAxis[(uint)aw.HalfFullLeftPos];
						events.Add(ev);	
					}

					if (aw.HalfFullRightPos >= 0)
					{
						ev = new AcquisitionEvent();
						ev.Name = "Half Full Right";
						ev.Type = 0;
						ev.RelativeTime = m_CurrentAxis[(uint)aw.HalfFullRightPos];
						events.Add(ev);	
					}
				}
				peaknum ++;
			}

			// Each call assigns a new event list to the owner collection's markers, so after the
			// channel loop the markers of the last channel computed remain.
			eventmarkers.Events = events;

			TabelResult.Object = Table;
		}

		// Quantify aufs ROI anwenden
		protected override void CreateOutputs(ROI roi, ROIToChannelInfo Info)
		{
			// Only single ROIs provide the bounds used below; any other ROI produces no output.
			if (!(roi is SingleROI))
				return;

			DMImageDescription SrcImgInfo = m_CurrentSubImage.GetImageDescription();

			// Rectangle errechnen
			DMDimensionDescription DimInfoPixels = SrcImgInfo.GetDimDescription(0);
			DMDimensionDescription DimInfoLines = SrcImgInfo.GetDimDescription(1);

			// Achsenwerte
			ScaleTransform scale = new ScaleTransform();
			scale.DrawingArea = new RectangleF(0,0,DimInfoPixels.NumberOfElements, DimInfoLines.NumberOfElements );
			scale.YStart = EnumYOrigin.Top;
			// Maps the image's physical extent onto its pixel grid, so the ROI bounds given in
			// world coordinates can be turned into pixel and line indices.
			scale.WorldCoordinates = new RectangleF((float)(- DimInfoPixels.Origin - DimInfoPixels.Length/2), (float)(DimInfoLines.Origin - DimInfoLines.Length/2), (float)DimInfoPixels.Length, (float)DimInfoLines.Length);
			SingleROI _roi = (SingleROI) roi;
			RectangleF rect = _roi.TransformedBounds.BoundingRect;
			rect = scale.TransWorldToScreen(rect);

			// Coordinates are truncated toward zero and ordered, since the transformed rectangle
			// may be flipped.
			int StartPixel = (int) Math.Min(rect.Left, rect.Right);
			int EndPixel = (int) Math.Max(rect.Left, rect.Right);
			int StartLine = (int) Math.Min(rect.Top, rect.Bottom);
			int EndLine = (int) Math.Max(rect.Top, rect.Bottom);

			// Clips to the image: a start past the last element or an end at or below 0 means
			// there is no overlap and nothing is produced. For example, an image 512 pixels wide
			// with bounds -10.4 to 600.2 gives pixels 0 to 511.
			StartPixel = Math.Max(0,StartPixel);
			if (StartPixel >= (int)(DimInfoPixels.NumberOfElements))
				return;
			if (EndPixel <= 0)
				return;
			EndPixel = Math.Min(EndPixel, (int)(DimInfoPixels.NumberOfElements) -1);
			
			StartLine = Math.Max(0,StartLine);
			if (StartLine >= (int)(DimInfoLines.NumberOfElements))
				return;
			if (EndLine <= 0)
				return;
			EndLine = Math.Min(EndLine , (int)(DimInfoLines.NumberOfElements) -1);

			DMDimensionDescription AverDimInfo;
			DMDimensionDescription OtherDimInfo;
			int AverStart;
			int AverLen;
			int OtherStart;
			int OtherLen;

			EPSFAverageProjectionMode AverageProjectionMode = 
				(EPSFAverageProjectionMode)m_Params.AverProjectionMode.Get();
		
			// Vertical mode averages along pixels and profiles along lines, and any other mode
			// swaps them. Lengths are inclusive, so pixels 10 to 19 give 10.
			if (AverageProjectionMode == EPSFAverageProjectionMode.eVertical)
			{
				AverStart = StartPixel;
				AverLen = EndPixel - StartPixel +1;
				OtherStart = StartLine;
				OtherLen = EndLine - StartLine +1;
				AverDimInfo = DimInfoPixels;
				OtherDimInfo = DimInfoLines;
			}
			else
			{
				AverStart = StartLine;
				AverLen = EndLine - StartLine +1;
				OtherStart = StartPixel;
				OtherLen = EndPixel - StartPixel +1;
				AverDimInfo = DimInfoLines;
				OtherDimInfo = DimInfoPixels;
			}

			// create new axis
			// , currently only from left to right
			m_CurrentAxis = new Axis();

			// Axis values are distances from the first clipped element, so the profile axis starts
			// at 0 regardless of the image origin.
			double StartWorld = OtherDimInfo.GetPhysicalValueOfElement((ulong)(uint)(OtherStart));
			for (int i=0;i<OtherLen;i++)
			{
				double CurWorld = OtherDimInfo.GetPhysicalValueOfElement((ulong)(uint)(i+OtherStart));
				CurWorld = Math.Abs(CurWorld-StartWorld);
				m_CurrentAxis.Add(CurWorld);
			}
			m_CurrentAxis.Unit = OtherDimInfo.Unit;

			 double Max = 0;
			 // The largest maximum of any channel is reported as the graph's possible maximum for
			 // all channels.
			 for (int i=0;i<SrcImgInfo.NumberOfChannels;i++) 
				 Max = Math.Max(Max, SrcImgInfo.GetChannelDescription(i).Max);    
			m_Results.SetMaximalPossibleValue( "PSF Graph", Max );

			// Bezug schließen
			Info.LastROISate = roi.SubjectEntry.Status;

			int ChannelCount = SrcImgInfo.NumberOfChannels;

			// The clone is reused for every channel. Its channel list is emptied and refilled with
			// one copy whose memory offset is zero, while the real offset goes to GetSubImage, so
			// the sub-image starts at that channel's data.
			DMImageDescription TargetImgInfo = (DMImageDescription)SrcImgInfo.Clone();

			for (int ChannelIndex = 0 ; ChannelIndex < ChannelCount ; ChannelIndex++)
			{
				// Zielbild für einen Kanal erzeugen
				TargetImgInfo.RemoveAllChannelDescriptions();

				DMChannelDescription OrgChannelDescr = SrcImgInfo.GetChannelDescription( ChannelIndex );

				// und offset auf 0
				DMChannelDescription TargetChannelDescr = (DMChannelDescription) OrgChannelDescr.Clone();
				TargetChannelDescr.MemoryOffset.BytesInc = 0;

				// set chan descr
				TargetImgInfo.AddChannelDescription(TargetChannelDescr, true);

				IImage image = m_CurrentSubImage.GetSubImage( OrgChannelDescr.MemoryOffset.BytesInc, TargetImgInfo );


				ResultObject GraphResultObj;
				ResultObject TableResultObj;

				Hashtable pDict;
				// if not exists, create new!

				if (Info.ChannelGraphResults.Count <= ChannelIndex)
				{
					// e.) create results
					pDict = new Hashtable();
					// Result objects are created only the first time a channel index is reached
					// and are reused by index afterwards. The key combines the ROI's subject ID
					// and name with a 1-based channel number.
					string ROIName = roi.SubjectEntry.ID.ToString() + @"\" + roi.Name;
					pDict.Add("ROIs", ROIName);
					pDict.Add("Channels" , "Channel " + ( ChannelIndex + 1 ).ToString());

					GraphResultObj = m_Results.CreateResultObject(pDict, "PSF Graph");
					// f.) selector anonym...farbe setzen..für darstellung in chart
					GraphResultObj.SetSelectorColor( "ROIs", roi.ROIColor );
					GraphResultObj.SetSelectorColor("Channels",
						ChannelColorAnalyser.GetChannelColor( m_CurrentSubImage, ChannelIndex ));
					// Line styles cycle through the first five DashStyle values by channel index.
					GraphResultObj.SetSelectorLineStyle( "Channels",
						(System.Drawing.Drawing2D.DashStyle)(ChannelIndex%5) );

					Info.ChannelGraphResults.Add( GraphResultObj );

					// Tabelle erzeugen
					TableResultObj = m_Results.CreateResultObject(pDict, "PSF Table");
					TableResultObj.SetSelectorColor( "ROIs", roi.ROIColor );
					TableResultObj.SetSelectorColor("Channels",
						ChannelColorAnalyser.GetChannelColor( m_CurrentSubImage, ChannelIndex ));
						
					Info.ChannelTableResults.Add( TableResultObj );
				}

				GraphResultObj = (ResultObject)Info.ChannelGraphResults[ChannelIndex];
				TableResultObj = (ResultObject)Info.ChannelTableResults[ChannelIndex];
								   
				// Quantify durchführen
				try 
				{					
					// The argument order maps the averaged dimension onto the pixel parameters of
					// CalculatePSF and the profiled dimension onto its line parameters.
					CalculatePSF(image, AverDimInfo, OtherDimInfo, AverStart, AverLen, OtherStart, OtherLen,
						GraphResultObj, TableResultObj);
				}
				catch(Exception e)
				{
					DebugTracer _tracer = new DebugTracer();
					_tracer.Write(e);
					_tracer.Trace();

					// On failure the results of this and all later channels are dropped and the
					// remaining channels are skipped.
					while (Info.ChannelGraphResults.Count > ChannelIndex)
					{
						int LastGraph = Info.ChannelGraphResults.Count - 1;
						((ResultObject)Info.ChannelGraphResults[LastGraph]).Dispose();
						Info.ChannelGraphResults.RemoveAt( LastGraph );
					}
					while (Info.ChannelTableResults.Count > ChannelIndex)
					{
						int LastTable = Info.ChannelTableResults.Count - 1;
						((ResultObject)Info.ChannelTableResults[LastTable]).Dispose();
						Info.ChannelTableResults.RemoveAt( LastTable );
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// One peak as read from PSFAnalyse.Result; its positions are indices into the profile and
	/// m_CurrentAxis, and CalculatorPSF checks them for negative values before indexing the axis.
	/// </summary>
	public class PSFPeakInfo
	{
		public int StartPos ; // Die Position, an der die Peaks beginnen.
		public int Length ; // Die anzahl der Plateaupositionen.
		public double Max ; // der erste Wert über dem Schwellwert wird hier gespeichert
		public int LeftMaxPos ;
		public int RightMaxPos ;
		public double Average ;
		public int WeightPos ;
		public int GlobalMaxPos ; //allgemeines maximum
		public double Min ; //minimum innerhalb des peaks
		public double GlobalMax ;
		public double HalfFullLeftPos;
		public double HalfFullRightPos;

		public PSFPeakInfo()
		{
			Length= 0 ;
			GlobalMax = Max = 0;
			Min = 0;
			Average = 0;
			// Position fields set to -1 here are treated as not found by every check in
			// CalculatorPSF.
			StartPos = LeftMaxPos = RightMaxPos = GlobalMaxPos= -1;
			HalfFullLeftPos = HalfFullRightPos = WeightPos -1;
		}
	}

	/// <summary>
	/// Keeps peaks ordered by Length, longest first.
	/// </summary>
	internal class PSFPeakMap
	{
		System.Collections.ArrayList m_List = new System.Collections.ArrayList();

		public PSFPeakMap()
		{
		}

		public void Insert( PSFPeakInfo Info )
		{
			bool Inserted = false;

			// Inserts before the first entry that is strictly shorter, so equal lengths keep their
			// insertion order: lengths 5,3 plus a new 3 give 5,3,3, and a new 4 goes to index 1.
			for (int i=0 ; i < m_List.Count ; i++)
			{
				PSFPeakInfo RefInfo = (PSFPeakInfo)m_List[i];
				if (RefInfo.Length < Info.Length)
				{
					Inserted = true;
					m_List.Insert(i, Info);
					break;
				}
			}

			if (!Inserted)
				m_List.Add(Info);
		}

		public int Count
		{
			get
			{
				return m_List.Count;
			}
		}

		public PSFPeakInfo this[int index]
		{
			get
			{
				return (PSFPeakInfo)m_List[index];
			}
		}
	}
}
