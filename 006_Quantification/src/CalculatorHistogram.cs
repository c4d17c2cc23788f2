using System;
using System.Collections;

using TaldeVel;
using CommonDataStructures;
using CommonDataStructures.ROIs;
using SoftwarePatterns;

namespace Quantification
{
	/// <summary>
	/// Zusammenfassung für CCalculatorHistogram.
	/// </summary>
	public class CalculatorHistogram : CalculatorSingleFrame
	{
		/// <summary>
		/// Bin-position axis, shared by every region and channel of one image; rebuilt only when
		/// the image changes.
		/// </summary>
		Axis m_Axis;
		int m_LastImageID = 0;

		// Methoden --------------------------------------------------------------------

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="ResourceInfoData">Picture Info und zugehöriges Image</param>
		/// <param name="Results">QuantificationResults</param>
		public CalculatorHistogram(CalculatorSourceData ResourceInfoData, QuantificationResults Results)
			: base ( EROIType.ELLIPSE | EROIType.RECTANGLE | EROIType.POLYGON, ResourceInfoData, Results)
		{ }

		/// <summary>
		/// Histogram berechnung
		/// </summary>
		/// <param name="evaluator"></param>
		/// <param name="GraphResult">Das beschreibende ResultObject, in das die Histogrammkurve geschrieben werden soll.</param>
		/// <param name="TabelResult">Das beschreibende ResultObject, in das die Tabellenwerte geschrieben werden soll.</param>
		private void CalculateHistogram(ROIEvaluator evaluator, ResultObject GraphResult, ResultObject TabelResult, ResultObject TopoResult)
		{
			ROIStatistics stat = evaluator.GetStatistics();
			// A new image may have another value range or bin count, so the cached axis is dropped
			// and rebuilt below.
			if (m_LastImageID != m_CurrentImage.ElementID)
			{
				m_Axis = null;
				m_LastImageID = m_CurrentImage.ElementID;
			}

			// Bin positions are only appended while the axis is new, so a reused axis never gets
			// them twice.
			bool bNewAxis = false;

			// ggf. x-Achse erzeugen
			if (m_Axis == null)
			{
				m_Axis = new Axis();
				bNewAxis = true;
			}

			// x.)...Achse einstellen
			m_Axis.Unit = evaluator.InputImage.GetImageDescription().GetChannelDescription(0).Unit;
			// An empty unit falls back to a fixed label so the axis still shows one.
			if (m_Axis.Unit.Length == 0)
				m_Axis.Unit = "gray values";

			Graph pGraph_ = new Graph(m_Axis);
			pGraph_.Label = ResLibrary.ResObj.Instance.GetString("ID_CalculatorHistogram_Label");

			// Breite im Physikalischen holen
			int lBinCount = stat.Histogram.Length;

			DMImageDescription OrgImgDescr = m_CurrentSubImage.GetImageDescription();
			DMChannelDescription ChannelDescr = OrgImgDescr.GetChannelDescription(0);

			// Range is read from channel 0 of the current sub-image, so every channel shares one
			// value range on the axis.
			double PhysMin = ChannelDescr.Min;
			double PhysMax = ChannelDescr.Max;

			// workaround...wenn max und min gleich sind, ist das Image unbehandelt
			if (PhysMin == PhysMax)
			{
				// Without a range, bins map 1:1 to raw values, e.g. 256 bins give 0..255 and a bin
				// width of 1.
				PhysMin = 0;
				PhysMax = lBinCount -1;
			}

			// Bins sit on both ends of the range, hence count-1 steps: range 0..10 with 11 bins
			// gives width 1. A single bin divides by zero.
			double PhysBinWidth = Math.Abs((PhysMax - PhysMin) / (lBinCount -1));

			DMDimensionDescription DimInfoPixels = OrgImgDescr.GetDimDescription(0);
			DMDimensionDescription DimInfoLines = OrgImgDescr.GetDimDescription(1);
			// Despite the names, X holds the pixel count and Y the total field area; after the
			// division Y is the area of one pixel.
			double PhysPixelSizeX = DimInfoPixels.NumberOfElements*DimInfoLines.NumberOfElements;
			double PhysPixelSizeY = DimInfoPixels.Length*DimInfoLines.Length; // in m^2
			PhysPixelSizeY = PhysPixelSizeY/PhysPixelSizeX ;
			// ROI area is pixel area times the number of pixels in the ROI.
			double CellArea = PhysPixelSizeY * stat.PixelCount;
			double CellVolume = 0;

			// Histogrammkurve erzeugen und in Ergebniss speichern
			for (int i=0; i< lBinCount; i++)
			{
				// The axis is filled only on its first use, while the graph is rebuilt every call.
				if (bNewAxis)
					m_Axis.Add(PhysMin + PhysBinWidth*i);
				GraphValue GVal;
				GVal.AxisIndex = (uint) i;
				GVal.Value = stat.Histogram[i];
				pGraph_.Add(GVal);

				// Volumen ist: Integral I(Pixelsize*Height) = PhysPixelSizeY * I(Height)
				CellVolume += PhysPixelSizeY * m_Axis[(uint)i] * stat.Histogram[i];
			}

			// Kurve in ResultObject schreiben
			GraphResult.Object = pGraph_;

			// Tabelle in ResultObject schreiben
		
					
			Table_Histogram Table = new Table_Histogram();

			Table.MeanValue.SetDouble(stat.MeanValue, m_Axis.Unit);
			Table.PixelCount.Set(stat.PixelCount);
			Table.PixelSum.Set(stat.PixelSum);
			if (stat.Histogram.Length > 1)
			{
				// Raw min/max are mapped onto the axis range from its first to its last bin; with 256
				// bins and axis 0..510, raw 255 becomes 510. Needs at least two bins.
				Table.Minimum.SetDouble(m_Axis[(uint)0] + (double)stat.Min/(stat.Histogram.Length-1)*(m_Axis.Max - m_Axis[(uint)0]), m_Axis.Unit);
				Table.Maximum.SetDouble(m_Axis[(uint)0] + (double)stat.Max/(stat.Histogram.Length-1)*(m_Axis.Max - m_Axis[(uint)0]), m_Axis.Unit);
			}
			Table.Area.SetDoubleWithSquareUnit(CellArea, DimInfoPixels.Unit); 
			
			// Histogrammstatistik berechnen
			HistogramAnalyse temp = new HistogramAnalyse(pGraph_);

			Table.Variance.SetDouble(temp.variance, m_Axis.Unit);
			Table.AverageDeviation.SetDouble(temp.average_deviation,m_Axis.Unit);
			Table.StandardDeviation.SetDouble(temp.standard_deviation,m_Axis.Unit);
			Table.MaxPeak.SetDouble(temp.MaxPeak ,m_Axis.Unit);
			Table.MaxValley.SetDouble(temp.MaxValley ,m_Axis.Unit);
			TabelResult.Object = Table;

			// Volume and surface figures exist only for channels whose unit is metres (height
			// images).
			if (TopoResult != null)
			{
				Table_Topo TopoTable = new Table_Topo();

				TopoTable.Volume.SetDoubleWithCubedUnit(CellVolume,m_Axis.Unit);
				TopoTable.SurfaceArea.SetDoubleWithSquareUnit(stat.SurfaceArea, m_Axis.Unit);
				// Ratio of true surface to flat ROI area; an empty ROI gives a zero divisor.
				TopoTable.SurfaceAreaOverArea.SetDouble(stat.SurfaceArea/CellArea, "");

				TopoResult.Object = TopoTable;
			}
		}

		// Quantify aufs ROI anwenden
		protected override void CreateOutputs(ROI roi, ROIToChannelInfo Info)
		{
			// Im Histogramm steht immer eine 0 in das Ergebnis, damit kein Wert der letzten Berechnung verwendet wird
			m_Results.SetMaximalPossibleValue( "Histogram Graph", 0.0 );

			// Stores the ROI state these outputs belong to.
			Info.LastROISate = roi.SubjectEntry.Status;

			DMImageDescription OrigDescr = m_CurrentSubImage.GetImageDescription();

			ROIEvaluator evaluator= new ROIEvaluator();
			// Surface area is always computed, even for channels without a topography table.
			evaluator.CalcSurfaceArea = true;

			int ChannelCount = OrigDescr.NumberOfChannels;

			evaluator.ROI = roi;

			// One cloned description is reused per channel: emptied and given only that channel
			// each pass.
			DMImageDescription NewDescr = (DMImageDescription)OrigDescr.Clone();

			for (int ChannelIndex = 0 ; ChannelIndex < ChannelCount ; ChannelIndex++)
			{
				// Zielbild für ganzen Kanal erzeugen
				NewDescr.RemoveAllChannelDescriptions();
				DMChannelDescription OrgChannelDescr = OrigDescr.GetChannelDescription( ChannelIndex );

				// set offset to zero...
				DMChannelDescription TargetChannelDescr = (DMChannelDescription) OrgChannelDescr.Clone();
				// The sub-image already starts at the channel's offset, so the channel inside it
				// must start at 0.
				TargetChannelDescr.MemoryOffset.BytesInc = 0;

				// set chan descr
				NewDescr.AddChannelDescription(TargetChannelDescr, true);

				IImage image = m_CurrentSubImage.GetSubImage( OrgChannelDescr.MemoryOffset.BytesInc, NewDescr );

				// To be able to trace back the evaluater to the ROI...
				evaluator.InputImage = image;
				bool TopologicalStat = OrgChannelDescr.Unit.CompareTo("m") == 0;
			   
				ResultObject GraphResultObj;
				ResultObject TableResultObj;
				ResultObject TopoResultObj = null;
				Hashtable pDict;

				// Result objects are created once per channel and reused on later runs.
				if (Info.ChannelGraphResults.Count <= ChannelIndex)
				{
					// e.) create results
					pDict = new Hashtable();
					string ROIName = roi.SubjectEntry.ID.ToString() + @"\" + roi.Name;
					pDict.Add("ROIs", ROIName);
					pDict.Add("Channels" , "Channel " + ( ChannelIndex + 1 ).ToString());


					GraphResultObj = m_Results.CreateResultObject(pDict, "Histogram Graph");
					// f.) Selector anonym...für darstellung in chart
					GraphResultObj.SetSelectorColor( "ROIs", roi.ROIColor );
					GraphResultObj.SetSelectorColor("Channels",
						 ChannelColorAnalyser.GetChannelColor( m_CurrentSubImage, ChannelIndex ));
					// The dash style cycles through five values so neighbouring channels differ.
					GraphResultObj.SetSelectorLineStyle( "Channels", (System.Drawing.Drawing2D.DashStyle)(ChannelIndex%5) );

					Info.ChannelGraphResults.Add( GraphResultObj );

					// Tabelle erzeugen
					TableResultObj = m_Results.CreateResultObject(pDict, "Histogram Table");
					TableResultObj.SetSelectorColor( "ROIs", roi.ROIColor );
					TableResultObj.SetSelectorColor("Channels",
						ChannelColorAnalyser.GetChannelColor( m_CurrentSubImage, ChannelIndex ));
												
					Info.ChannelTableResults.Add( TableResultObj );

	                if (TopologicalStat)
	                {
						TopoResultObj= m_Results.CreateResultObject(pDict, "Topo Table");
						TopoResultObj.SetSelectorColor( "ROIs", roi.ROIColor );
						TopoResultObj.SetSelectorColor("Channels",
							ChannelColorAnalyser.GetChannelColor( m_CurrentSubImage, ChannelIndex ));

						// Topo results sit in OtherResults, which gets entries only for metre
						// channels, so a channel's topo entry is found by counting the earlier
						// metre channels.
						Info.OtherResults.Add(TopoResultObj);
					}
				}

				GraphResultObj = (ResultObject)Info.ChannelGraphResults[ChannelIndex];
				TableResultObj = (ResultObject)Info.ChannelTableResults[ChannelIndex];
				// Reused channels without a topo entry keep TopoResultObj null, so no topo table
				// is written.
				if (TopologicalStat)
				{
					int TopoIndex = 0;
					for (int k = 0; k < ChannelIndex; k++)
						if (OrigDescr.GetChannelDescription(k).Unit.CompareTo("m") == 0)
							TopoIndex++;
					if (Info.OtherResults.Count > TopoIndex)
						TopoResultObj = (ResultObject)Info.OtherResults[TopoIndex];
				}
			   
				try 
				{	
					// wird bei Autofocus benutzt..aber ausgenommen
					if (m_CurrentImage.GetName() != "AutoFocusHS")
						CalculateHistogram(evaluator, GraphResultObj, TableResultObj, TopoResultObj);
				}
				catch(Exception e)
				{
					DebugTracer _tracer = new DebugTracer();
					_tracer.Write(e);
					_tracer.Trace();

					// On failure the results of this and all later channels are removed and
					// disposed, and the remaining channels are skipped.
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
}
