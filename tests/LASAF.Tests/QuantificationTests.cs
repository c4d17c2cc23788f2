/*
 * Tests the quantification calculators on tiny synthetic images whose expected results can be
 * worked out by hand. Helpers build 8 bit images with interleaved channels and 1 µm pixels, map
 * pixel positions to world coordinates centred on the image, and hand image and ROIs to one
 * process-wide logic object through subject entries. SubjectManager.Update then runs the
 * calculators, and results are looked up by calculator type and table entry name. The logic and
 * its ROI set are static and shared, so Show empties and refills the ROIs on every call. The fit,
 * export, marker, composite and online tests build their calculators or objects directly.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using CommonDataStructures;
using CommonDataStructures.ROIs;
using ImageProcessing;
using Quantification;
using Quantification.GraphicsObjects;
using SoftwarePatterns;
using TaldeVel;
using Xunit;

namespace LASAF.Tests
{
	/// <summary>
	/// xUnit does not run tests of the same collection in parallel, so no two of them touch the
	/// shared container and logic at the same time.
	/// </summary>
	[Collection("DataContainer")]
	public class QuantificationTests
	{
		#region helpers

		/// <summary> Pixel size of the test images: 1 µm. </summary>
		private const double PixelSize = 1e-6;

		/// <summary>
		/// Sets up the data container client, logs on and initialises the experiment manager;
		/// images and the logic are created only after this has run.
		/// </summary>
		private static void Client()
		{
			Assert.True(DataContainerClient.CreateAndInitInstance());
			DataContainerClient.Instance().LogOn("tester", "LAS AF");
			ExperimentManager.Init();
		}

		/// <summary>
		/// An 8 bit image of Width x Height pixels of 1 µm with the given channels interleaved per
		/// pixel; Value(x, y, channel) gives each pixel.
		/// </summary>
		private static unsafe DMImage NewImage(int Width, int Height, int Channels, Func<int, int, int, byte> Value)
		{
			// The container must exist before CreateNewImage can register the image.
			Client();
			DMImageDescription Desc = new DMImageDescription();
			EDimIdentifier[] IDs = { EDimIdentifier.eDim_x, EDimIdentifier.eDim_y };
			ulong[] Counts = { (ulong)Width, (ulong)Height };
			// Strides in bytes for interleaved channels: for 8 x 8 pixels with 2 channels, x steps
			// by 2 and y by 16.
			ulong[] Strides = { (ulong)Channels, (ulong)(Channels * Width) };
			for (int i = 0; i < 2; ++i)
			{
				DMDimensionDescription Dim = new DMDimensionDescription();
				Dim.DimID = IDs[i];
				Dim.NumberOfElements = Counts[i];
				// Physical extent of the axis: 8 pixels of 1e-6 m give 8e-6 m.
				Dim.Length = PixelSize * Counts[i];
				Dim.Unit = "m";
				Dim.MemoryIncrement = new DMMemoryIncrement(Strides[i], 0);
				Desc.AddDimDescription(Dim, true);
			}
			// Only three tags exist, so Channels must be 1 to 3.
			EChannelTag[] Tags = { EChannelTag.eChan_R, EChannelTag.eChan_G, EChannelTag.eChan_B };
			for (int c = 0; c < Channels; ++c)
			{
				DMChannelDescription Chan = new DMChannelDescription();
				Chan.ChannelTag = Tags[c];
				Chan.Resolution = 8;
				Chan.Max = 255;
				Chan.NameOfMeasuredQuantity = "Intensity";
				Chan.Unit = "";
				Chan.LUTName = Tags[c].ToString();
				// Channel c is byte c inside each pixel, which matches the write loop below.
				Chan.MemoryOffset = new DMMemoryIncrement((ulong)c, 0);
				Desc.AddChannelDescription(Chan, true);
			}
			DMImage Image = DMImage.CreateNewImage("Quantify", "", Desc);
			MemoryAccess Access = Image.GetMemory(true);
			byte* p = (byte*)Access.GetMemoryPtr();
			for (int y = 0; y < Height; ++y)
				for (int x = 0; x < Width; ++x)
					for (int c = 0; c < Channels; ++c)
						p[(y * Width + x) * Channels + c] = Value(x, y, c);
			Access.Dispose();
			return Image;
		}

		/// <summary>
		/// World coordinates of a point of an 8 x 8 test image given in pixels: pixel (i, j) spans
		/// i..i+1 and j..j+1, and the image centre (4, 4) is the world origin.
		/// </summary>
		private static PointF World(double PixelX, double PixelY)
		{
			// Pixel 2 maps to (2 - 4) * 1e-6 = -2e-6 m and pixel 6 to 2e-6 m, so World(2, 2) to
			// World(6, 6) encloses pixels 2..5.
			return new PointF((float)((PixelX - 4) * PixelSize), (float)((PixelY - 4) * PixelSize));
		}

		private static SingleROI NewROI(EROIType Type, params PointF[] Vertices)
		{
			// The ROI allows every action and transformation.
			SingleROI roi = new SingleROI(Type, EROIAction.eROIAllActions, EROITransformationType.eROIAllTransformations);
			roi.Vertices = Vertices;
			return roi;
		}

		/// <summary>
		/// The viewer and acquisition entries the main frame hands to the quantification logic.
		/// The logic is one per process, so all tests share it and its ROI set.
		/// </summary>
		private static QuantifySourceData s_Source;
		/// <summary>
		/// The ROI set whose SubjectEntry feeds the logic; Show replaces its contents.
		/// </summary>
		private static ROISet s_ROIs;

		/// <summary>
		/// Builds the logic only on the first call. Later calls return the existing instance and
		/// ignore any changes a test made to s_Source.
		/// </summary>
		private static QuanificationLogic Logic()
		{
			if (QuanificationLogic.Instance == null)
			{
				Client();
				ISubject subject = SubjectManager.CreateSubject("QuantificationTestsViewer");
				s_ROIs = ROIRepository.Instance.CreateROISet();
				QuantifySourceData source = new QuantifySourceData();
				source.ViewerInputElementID = subject.CreateEntry<int>("InputElementID", 0);
				source.ViewerCurrentImage = subject.CreateEntry<int>("CurrentImageID", 0);
				source.ViewerDimPositions = subject.CreateEntry<int[]>("CurrentDimPositions", new int[0]);
				source.ViewerScatterplotMatrix = subject.CreateEntry<byte[,]>("ScatterplotMatrix", new byte[0, 0]);
				// Mask 1 makes only channel 0 active; Colocalize raises it to 3.
				source.ViewerActiveChannelMask = subject.CreateEntry<uint>("ActiveChannels", 1);
				source.ViewerFocusedChannelMask = subject.CreateEntry<uint>("FocusedChannelMask", 1);
				source.ViewerFilterPlugins = subject.CreateEntry<FilterPlugin[]>("FilterPlugins", new FilterPlugin[0]);
				source.ROISetEntry = s_ROIs.SubjectEntry;
				// The scaling ROI set is a separate set and stays empty.
				source.ROISetEntryScaling = ROIRepository.Instance.CreateROISet().SubjectEntry;
				source.ROIScalingEnabled = subject.CreateEntry<bool>("ROIScalingEnabled", false);
				source.LiveAcquisitionChannelOffset = subject.CreateEntry<uint>("LiveAcquisitionChannelOffset", 0);
				source.ViewerChannelCount = subject.CreateEntry<int>("ChannelCount", 0);
				source.HelpID = subject.CreateEntry<string>("HelpID", "");
				source.AcquisitionCurrentInFramePos = subject.CreateEntry<uint>("CurrentInFramePos", 0);
				source.AcquisitionCurrentLiveCycle = subject.CreateEntry<uint>("CurrentLiveCycle", 0);
				source.AcquisitionCurrentFrameNr = subject.CreateEntry<uint>("CurrentFrameNr", 0);
				source.AcquisitionCurrentDCImageID = subject.CreateEntry<uint>("CurrentDCImageID", 0);
				source.AcquisitionCurrentChannelMask = subject.CreateEntry<uint>("CurrentChannelMask", 0);
				source.AcquisitionLiveClock = subject.CreateEntry<double>("LiveClockCurrentFrame", 0.0);
				source.AcquisitionCurrentDCParentID = subject.CreateEntry<uint>("CurrentDCParentID", 0);
				source.Progress = subject.CreateEntry<double>("Progress", 0.0);
				source.ROIZoomFactorLiveScan = subject.CreateEntry<double>("ROIZoomFactorLiveScan", 1.0);
				source.ScanState = subject.CreateEntry<int>("ScanState", 0);
				s_Source = source;
				QuanificationLogic.Create(source, null);
				// Calculation is switched on here. The following Update propagates this and the
				// new entries before any test runs.
				QuanificationLogic.Instance.CalculationEnabledEntry.Value = true;
				SubjectManager.Update();
			}
			return QuanificationLogic.Instance;
		}

		/// <summary>
		/// Shows the image in the viewer with the given ROIs as the only quantification ROIs, and
		/// lets the calculators run.
		/// </summary>
		private static QuanificationLogic Show(DMImage Image, params ROI[] ROIs)
		{
			QuanificationLogic logic = Logic();
			// Removing from the front until empty drops ROIs left by earlier tests, so results
			// refer only to the ROIs given here.
			while (s_ROIs.Count > 0)
				s_ROIs.RemoveAt(0);
			foreach (ROI roi in ROIs)
				s_ROIs.Add(roi);
			// Both entries get the image's ElementID. The Update after them runs the calculators,
			// so results exist when Show returns.
			s_Source.ViewerInputElementID.Value = Image.ElementID;
			s_Source.ViewerCurrentImage.Value = Image.ElementID;
			SubjectManager.Update();
			return logic;
		}

		/// <summary>
		/// Linear search returning the first entry with the name. An absent name throws
		/// ArgumentException carrying it, so a renamed entry fails the test. The cast needs the
		/// concrete Table type.
		/// </summary>
		private static ITableEntry Entry(ITable Table, string Name)
		{
			Table table = (Table)Table;
			for (int i = 0; i < table.Count; ++i)
				if (table[i].Name == Name)
					return table[i];
			throw new ArgumentException(Name);
		}

		private static double Number(ITable Table, string Name)
		{
			return Convert.ToDouble(Entry(Table, Name).RealValue);
		}

		private static ResultObject Single(QuantificationResultsCollection Collection, string CalculatorType)
		{
			// An empty selector map with the calculator type selects among the main results.
			// Assert.Single fails unless exactly one object matches.
			ArrayList found = ((QuantificationResults)Collection.MainQuantResult).Select(new Hashtable(), CalculatorType);
			return Assert.Single(found.ToArray().Cast<ResultObject>());
		}

		#endregion

		#region jobs

		[Fact]
		public void TheHistogramOfARectangleRoiGivesMeanMinMaxAndArea()
		{
			// Value 10 * x; the rectangle covers the pixels x 2..5 and y 2..5.
			DMImage image = NewImage(8, 8, 1, (x, y, c) => (byte)(10 * x));

			// Pixels 2..5 hold 20, 30, 40 and 50, so the mean is 35 over 4 x 4 = 16 pixels.
			QuanificationLogic logic = Show(image, NewROI(EROIType.eROIRectangle, World(2, 2), World(6, 2), World(6, 6), World(2, 6)));

			ITable table = (ITable)Single(logic.HistogramResults, "Histogram Table").Object;
			Assert.Equal(35.0, Number(table, "Mean Value"), 6);
			Assert.Equal(20.0, Number(table, "Minimum"), 6);
			Assert.Equal(50.0, Number(table, "Maximum"), 6);
			Assert.Equal(16.0, Number(table, "Pixel Count"), 6);
			// Area is in m²: 16 pixels of 1e-12 m² times 1e12 gives 16.
			Assert.Equal(16.0, Number(table, "Area") * 1e12, 6);
		}

		[Fact]
		public void ALineProfileSamplesTheImageAlongTheLine()
		{
			// A horizontal line through row 3 from the centre of pixel 1 to that of pixel 6 of a 20
			// per pixel ramp.
			DMImage image = NewImage(8, 8, 1, (x, y, c) => (byte)(20 * x));
			// Row 3's centre is at y = 3.5, and the line runs from pixel centre 1.5 to 6.5.
			QuanificationLogic logic = Show(image, NewROI(EROIType.eROILine, World(1.5, 3.5), World(6.5, 3.5)));

			IGraph graph = (IGraph)Single(logic.LineProfileResults, "Line Profile Graph").Object;
			// Five samples over the five pixels of length, from end to end: x = 1, 2.25, ..., 6.
			Assert.Equal(5u, graph.Count);
			for (uint i = 0; i < graph.Count; ++i)
				Assert.Equal(20.0 + 25.0 * i, graph[i].Value, 6);
			ITable table = (ITable)Single(logic.LineProfileResults, "Line Profile Table").Object;
			// Length 6.5 - 1.5 = 5 pixels, 5e-6 m, times 1e6.
			Assert.Equal(5.0, Number(table, "Length") * 1e6, 3);
		}

		/// <summary>
		/// Shows the two channel 2 x 2 image a = (50, 100, 150, 200), b = (100, 50, 200, 150),
		/// whose Pearson coefficient is 0.6 and whose overlap coefficient is 28 / 30, with a
		/// scatterplot filter of the given background thresholds and every value pair marked.
		/// </summary>
		private static QuanificationLogic Colocalize(float Background)
		{
			byte[] a = { 50, 100, 150, 200 };
			byte[] b = { 100, 50, 200, 150 };
			// Channel 0 takes a and channel 1 takes b, row-major, so pixel (1, 0) is (100, 50).
			DMImage image = NewImage(2, 2, 2, (x, y, c) => c == 0 ? a[y * 2 + x] : b[y * 2 + x]);
			// Ensures s_Source exists before its entries are written.
			Logic();
			// A value of 1 in every cell marks each of the 256 x 256 value pairs.
			byte[,] matrix = new byte[256, 256];
			for (int i = 0; i < 256; ++i)
				for (int j = 0; j < 256; ++j)
					matrix[i, j] = 1;
			s_Source.ViewerScatterplotMatrix.Value = matrix;
			// Mask 3 sets bits 0 and 1, making both channels active.
			s_Source.ViewerActiveChannelMask.Value = 3;
			ScatterplotFilter filter = new ScatterplotFilter();
			// The parameter set is read, changed and assigned back, which works whether
			// ParameterSet is a value or a reference type.
			ScatterplotFilter.ParameterSet parameters = filter.Parameters;
			parameters.BackgroundChannel0 = Background;
			parameters.BackgroundChannel1 = Background;
			filter.Parameters = parameters;
			s_Source.ViewerFilterPlugins.Value = new FilterPlugin[] { new FilterPlugin(filter, true, "Scatterplot") };
			// No ROIs are passed.
			return Show(image);
		}

		private static ITable ColocTable(QuantificationResultsCollection Results)
		{
			// Overall colocalization results are fetched by name rather than by calculator type.
			ArrayList found = Results.GetExistingQuantificationResultsByName("ColocalizationOverall").GetAllResultObjects();
			return (ITable)Assert.Single(found.ToArray().Cast<ResultObject>()).Object;
		}

		[Fact]
		public void ColocalizationGivesThePearsonAndOverlapCoefficientsOfTheTwoChannels()
		{
			// Both channels have mean 125 and deviation products of 4 x 1875 = 7500; the squared
			// deviations sum to 12500, and 7500 / 12500 = 0.6.
			ITable table = ColocTable(Colocalize(0f).ColocalizationResults);
			Assert.Equal(0.6, Convert.ToDouble(Entry(table, "Pearson's Correlation").RealValue), 4);
			// Sum a*b = 70000 and sum a² = sum b² = 75000, so 70000 / 75000 = 28 / 30.
			Assert.Equal(28.0 / 30.0, Convert.ToDouble(Entry(table, "Overlap Coefficient").RealValue), 4);
		}

		/// <summary> Fit data of y = 4 exp(-x / 2) + 1 at x = 0, 0.5, ..., 10. </summary>
		private static QuantifyStandardFitCalculator NewFit(double RangeLeft, double RangeRight, bool RangeActive, out QuantifyDataFitSubjectEntries Entries, out QuantificationResults Results)
		{
			QuantificationResultsCollection collection = new QuantificationResultsCollection();
			// The results use only the "ROIs" selector, so each result object needs exactly that
			// key.
			Results = collection.CreateQuantificationResults(new ArrayList { "ROIs" });
			Axis axis = new Axis();
			Graph graph = new Graph(axis);
			for (uint i = 0; i <= 20; ++i)
			{
				double x = 0.5 * i;
				axis.Add(x);
				GraphValue value;
				value.AxisIndex = i;
				// x = 0 gives 5 and x = 10 gives 4 exp(-5) + 1.
				value.Value = 4 * Math.Exp(-x / 2) + 1;
				graph.Add(value);
			}
			ResultObject data = Results.CreateResultObject(new Hashtable { { "ROIs", "ROI1" } }, "Stack Profile");
			data.Object = graph;

			ISubject subject = SubjectManager.CreateSubject("QuantificationTestsFit");
			TwoValues range = new TwoValues();
			range.val1 = RangeLeft;
			range.val2 = RangeRight;
			// The range entry applies only when RangeActive is true. AutoFit is switched on.
			Entries = new QuantifyDataFitSubjectEntries(subject.CreateEntry<bool>("RangeActive", RangeActive),
				subject.CreateEntry<TwoValues>("Range", range), subject.CreateEntry<bool>("AutoFit", true));
			Entries.FitModelTypeEntry.Value = (int)FitFunctionType.eSingleExponential;
			// The same results object is passed for both results parameters.
			return new QuantifyStandardFitCalculator(Results, Results, data, Entries);
		}

		[Fact]
		public void ASingleExponentialFitFindsAmplitudeTimeConstantAndOffset()
		{
			QuantifyDataFitSubjectEntries entries;
			QuantificationResults results;
			QuantifyStandardFitCalculator fit = NewFit(0, 0, false, out entries, out results);

			fit.Fit();

			// Parameter order is amplitude, time constant, offset: 4, 2 and 1 for the data of
			// NewFit.
			double[] p = entries.ParamVectorEntry.Value.Cast<ParamInfo>().Select(i => i.Value).ToArray();
			Assert.Equal(3, p.Length);
			Assert.Equal(4.0, p[0], 3);
			Assert.Equal(2.0, p[1], 3);
			Assert.Equal(1.0, p[2], 3);
			IGraph curve = (IGraph)Assert.Single(results.Select(new Hashtable(), "Fit").ToArray().Cast<ResultObject>()).Object;
			Assert.Equal(21u, curve.Count);
			// The curve reproduces the data at x = 0: 4 exp(0) + 1 = 5.
			Assert.Equal(5.0, curve[0].Value, 3);
			ITable table = (ITable)Assert.Single(results.Select(new Hashtable(), "Fit Table").ToArray().Cast<ResultObject>()).Object;
			Assert.Equal(2.0, Number(table, "Tau1"), 3);
			fit.Dispose();
		}

		#endregion

		#region rules and error paths

		[Fact]
		public void AResultObjectNeedsExactlyTheSelectorsOfItsResults()
		{
			QuantificationResults results = new QuantificationResultsCollection().CreateQuantificationResults(new ArrayList { "Channels", "ROIs" });

			// A missing "ROIs" key throws.
			Assert.Throws<Exception>(() => results.CreateResultObject(new Hashtable { { "Channels", "Channel 1" } }, "Graph"));
			// A key outside the selectors, "Cells", throws too, so the key set must match exactly.
			Assert.Throws<Exception>(() => results.CreateResultObject(new Hashtable { { "Channels", "Channel 1" }, { "Cells", "ROI1" } }, "Graph"));
			ResultObject ok = results.CreateResultObject(new Hashtable { { "Channels", "Channel 1" }, { "ROIs", "ROI1" } }, "Graph");
			Assert.Equal("ROI1", ok.SelectorMap["ROIs"]);
		}

		[Fact]
		public void TheFitGuessTakesTheAmplitudeSignFromTheDirectionOfTheCurve()
		{
			QuantifyDataFitSubjectEntries entries;
			QuantificationResults results;
			QuantifyStandardFitCalculator fit = NewFit(0, 0, false, out entries, out results);
			double[] x = { 0, 1, 2, 3 };

			// Falling to 1: offset at the minimum, positive amplitude.
			double[] falling = fit.GetInitialGuess(x, new double[] { 9, 5, 3, 1 }, 3);
			Assert.Equal(8.0, falling[0]);
			Assert.Equal(1.0, falling[2]);
			// Rising to 9: offset at the maximum, negative amplitude.
			double[] rising = fit.GetInitialGuess(x, new double[] { 1, 5, 7, 9 }, 3);
			Assert.Equal(-8.0, rising[0]);
			Assert.Equal(9.0, rising[2]);
			// The double exponential splits amplitude and time constant between its terms.
			double[] twice = fit.GetInitialGuess(x, new double[] { 9, 5, 3, 1 }, 5);
			Assert.Equal(4.0, twice[0]);
			Assert.Equal(twice[0], twice[3]);
			Assert.Equal(twice[1], twice[4]);
			// A parameter count of 4 gives null.
			Assert.Null(fit.GetInitialGuess(x, new double[] { 9, 5, 3, 1 }, 4));
			fit.Dispose();
		}

		[Fact]
		public void AFitRangeOfASinglePointIsNotFitted()
		{
			QuantifyDataFitSubjectEntries entries;
			QuantificationResults results;
			// Range 3 to 3 contains a single sample.
			QuantifyStandardFitCalculator fit = NewFit(3.0, 3.0, true, out entries, out results);

			fit.Fit();

			// The fit result object exists, but it holds no graph, and every parameter stays 0.
			Assert.False(Assert.Single(results.Select(new Hashtable(), "Fit").ToArray().Cast<ResultObject>()).Object is IGraph);
			Assert.All(entries.ParamVectorEntry.Value.Cast<ParamInfo>(), i => Assert.Equal(0.0, i.Value));
			fit.Dispose();
		}

		[Fact]
		public void AFitRangeReachingPastTheDataStartsAtItsLeftMarker()
		{
			QuantifyDataFitSubjectEntries entries;
			QuantificationResults results;
			// The right marker 20 lies beyond the data, which ends at 10.
			QuantifyStandardFitCalculator fit = NewFit(4.0, 20.0, true, out entries, out results);

			fit.Fit();

			// The right marker falls back to the last x, 10; the fit covers x = 4, 4.5, ..., 10.
			IGraph curve = (IGraph)Assert.Single(results.Select(new Hashtable(), "Fit").ToArray().Cast<ResultObject>()).Object;
			// x from 4 to 10 in steps of 0.5 gives 13 points.
			Assert.Equal(13u, curve.Count);
			Assert.Equal(4.0, curve.GetPhysPointFValAt(0).X, 6);
			fit.Dispose();
		}

		[Fact]
		public void TheCsvExportOfGraphsOnDifferentAxesKeepsTheColumnsOfAnEndedGraph()
		{
			QuantificationResults results = new QuantificationResultsCollection().CreateQuantificationResults(new ArrayList { "ROIs" });
			// Graph 1 has 2 axis points and graph 2 has 3; values are 1, 2 and 3 by index.
			double[][] axes = { new double[] { 0, 1 }, new double[] { 0, 5, 10 } };
			for (int g = 0; g < 2; ++g)
			{
				Axis axis = new Axis();
				Graph graph = new Graph(axis);
				for (uint i = 0; i < axes[g].Length; ++i)
				{
					axis.Add(axes[g][i]);
					GraphValue value;
					value.AxisIndex = i;
					value.Value = i + 1;
					graph.Add(value);
				}
				ResultObject result = results.CreateResultObject(new Hashtable { { "ROIs", "ROI" + (g + 1) } }, "Stack Profile");
				result.Object = graph;
			}
			// The temporary file is deleted in the finally block even if an assert fails.
			string file = System.IO.Path.GetTempFileName();
			try
			{
				new ExportExcel2(true).Export(results.GetAllResultObjects(), "Head", "", file, false);

				// The first graph has ended at the third row: its axis and value cells stay empty.
				string[] lines = System.IO.File.ReadAllLines(file);
				Assert.Equal(5, lines.Length);
				// The last data row holds graph 2's axis 10 and value 3 after the two empty cells
				// of graph 1.
				Assert.Equal(",,10,3", lines[4]);
			}
			finally
			{
				System.IO.File.Delete(file);
			}
		}

		[Fact]
		public void TheAllInOneCsvExportWithNoChannelSelectedFailsInsteadOfReportingSuccess()
		{
			// ChannelSelection belongs to the shared logic, so it is saved here and restored in
			// the finally block.
			ChartSubjectEntries entries = Logic().QuantifyEntries.StackProfileEntries;
			ArrayList channels = entries.ChannelSelection.Value;
			QuantificationResults results = new QuantificationResultsCollection().CreateQuantificationResults(new ArrayList { "ROIs", "Channels" });
			Axis axis = new Axis();
			Graph graph = new Graph(axis);
			axis.Add(0.0);
			GraphValue value;
			value.AxisIndex = 0;
			value.Value = 1;
			graph.Add(value);
			results.CreateResultObject(new Hashtable { { "ROIs", "seq\\ROI1" }, { "Channels", "Ch1" } }, "Stack Profile").Object = graph;
			string file = System.IO.Path.GetTempFileName();
			// An empty selection is the case under test.
			entries.ChannelSelection.Value = new ArrayList();
			try
			{
				// Like the other export paths, a failure reaches the caller as an exception.
				Assert.Throws<DivideByZeroException>(() => new ExportExcel(true).Export(results.GetAllResultObjects(),
					EQuantifyDisplaySort.eAll, EQuantifyIntensityToolType.eStackProfile, file));
			}
			finally
			{
				entries.ChannelSelection.Value = channels;
				System.IO.File.Delete(file);
			}
		}

		[Fact]
		public void APolygonGrownPastTheMarkerLimitKeepsNoMarkersAtItsOldVertices()
		{
			Client();
			// A triangle with 3 vertices, well below the marker limit.
			SingleROI roi = NewROI(EROIType.eROIPolygon, new PointF(10, 10), new PointF(40, 10), new PointF(35, 40));
			ScaleTransform transform = new ScaleTransform();
			transform.DrawingArea = new RectangleF(0, 0, 100, 100);
			GraphicsObjectBase polygon = ROIGraphicsObjectConverter.ROIToGraphicsObject(roi);
			polygon.Transformation = transform;
			polygon.Selected = true;
			// Screen position of the triangle's vertex (35, 40) under the 100 x 100 drawing area.
			PointF oldVertex = transform.TransWorldToScreen(new PointF(35, 40));
			using (Bitmap bitmap = new Bitmap(100, 100))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				// Drawing a selected object lays out its markers; the hit test on the vertex finds
				// a marker.
				polygon.Draw(g);
				Assert.Equal(EnumTransformType.TranslateDataPoints, polygon.CheckTransformType(oldVertex));

				// 60 vertices on a circle far from the old ones: more than the 50 that get markers.
				roi.Vertices = Enumerable.Range(0, 60).Select(i => new PointF(
					70 + 10 * (float)Math.Cos(i * Math.PI / 30), 70 + 10 * (float)Math.Sin(i * Math.PI / 30))).ToArray();
				// Redrawing with the 60 vertex circle rebuilds the markers.
				polygon.Draw(g);
			}

			// No marker is left at the old vertex position.
			Assert.Equal(EnumTransformType.None, polygon.CheckTransformType(oldVertex));
			polygon.Dispose();
		}

		[Fact]
		public void ColocalizationCountsPixelsInsideTheBackgroundEllipseAsBackground()
		{
			// With both background thresholds at 0.5 (128), the pairs (50, 100) and (100, 50)
			// lie inside the ellipse and the other two outside.
			ITable table = ColocTable(Colocalize(0.5f).ColocalizationResults);
			// Each pixel is 1 µm², so 2 pixels print as 2.00 µm² with two decimals.
			Assert.Equal("2.00 µm²", Entry(table, "Area Background").ValueAsString);
			Assert.Equal("2.00 µm²", Entry(table, "Area Foreground").ValueAsString);
			Assert.Equal("4.00 µm²", Entry(table, "Area Image").ValueAsString);
		}

		[Fact]
		public void TheHistogramLeavesOutRoisThatAreNoAreas()
		{
			// Pixel value x.
			DMImage image = NewImage(8, 8, 1, (x, y, c) => (byte)x);

			QuanificationLogic logic = Show(image, NewROI(EROIType.eROILine, World(1.5, 3.5), World(6.5, 3.5)));

			// A line has no area, so no histogram result object is created at all.
			Assert.Empty(((QuantificationResults)logic.HistogramResults.MainQuantResult).GetAllResultObjects());
		}

		[Fact]
		public void TheStatisticsOfACompositeLeaveOutItsInvertedInnerRoi()
		{
			// Value 10 * x; the outer rectangle covers the pixels 2..5, the inner one 3..4.
			DMImage image = NewImage(8, 8, 1, (x, y, c) => (byte)(10 * x));
			SingleROI outer = NewROI(EROIType.eROIRectangle, World(2, 2), World(6, 2), World(6, 6), World(2, 6));
			SingleROI inner = NewROI(EROIType.eROIRectangle, World(3, 3), World(5, 3), World(5, 5), World(3, 5));
			// Evaluated directly, without the logic.
			ROIEvaluator evaluator = new ROIEvaluator();
			evaluator.InputImage = image;
			// The composite of outer and inner excludes the inner pixels.
			evaluator.ROI = new CompositeROI(new ArrayList { outer, inner });

			ROIStatistics stats = evaluator.GetStatistics();

			// 16 - 4 pixels with the sum 16 * 35 - 4 * 35.
			Assert.Equal(12.0, stats.PixelCount);
			// The inner pixels 3..4 hold 30 and 40 with mean 35, so the mean stays (560 - 140) /
			// 12 = 35.
			Assert.Equal(35.0, stats.MeanValue, 6);
		}

		[Fact]
		public void ALineReachingOutOfTheImageIsCutAtItsBorder()
		{
			DMImage image = NewImage(8, 8, 1, (x, y, c) => (byte)(20 * x));
			// The line starts 4 pixels left of the image and ends at pixel centre 4.5 of row 3.
			QuanificationLogic logic = Show(image, NewROI(EROIType.eROILine, World(-4, 3.5), World(4.5, 3.5)));

			IGraph graph = (IGraph)Single(logic.LineProfileResults, "Line Profile Graph").Object;
			Assert.Equal(4u, graph.Count);
			// The profile begins at the left border, where pixel 0 holds 0.
			Assert.Equal(0.0, graph[0].Value, 6);
		}

		[Fact]
		public void TheOnlineStackProfileAddsAPointPerAcquiredFrameAtTheLiveClockTime()
		{
			// A uniform value of 40, so each sample is 40.
			DMImage image = NewImage(4, 4, 1, (x, y, c) => 40);
			ISubject subject = SubjectManager.CreateSubject("QuantificationTestsOnline");
			CalculatorSourceData source = new CalculatorSourceData();
			// The calculator gets its own empty ROI set, separate from the shared logic.
			source.ROISetEntry = ROIRepository.Instance.CreateROISet().SubjectEntry;
			ITSubjectEntry<uint> imageID = subject.CreateEntry<uint>("CurrentDCImageID", (uint)image.ElementID);
			ITSubjectEntry<uint> inFramePos = subject.CreateEntry<uint>("CurrentInFramePos", 0);
			ITSubjectEntry<uint> channelMask = subject.CreateEntry<uint>("CurrentChannelMask", 0);
			ITSubjectEntry<double> clock = subject.CreateEntry<double>("LiveClock", 10.0);
			ITSubjectEntry<bool> enabled = subject.CreateEntry<bool>("Enabled", true);
			source.AcquisitionCurrentDCImageID = imageID;
			source.CalculationEnabledEntry = enabled;
			QuantificationResults results = new QuantificationResultsCollection().CreateQuantificationResults(new ArrayList { "Channels", "ROIs" });
			CalculatorOnlineStackProfile online = new CalculatorOnlineStackProfile(source, results, inFramePos, channelMask, clock);
			// Times are shifted so the first frame is at 0: clock 10 and 12.5 give 0 and 2.5.
			online.SetFirstTimePointToZero = true;
			online.ClearResultsOnDisable = true;

			channelMask.Value = 1;
			// A nonzero channel mask and the Update record the first point at clock 10.
			SubjectManager.Update();
			clock.Value = 12.5;
			inFramePos.Value = 1;
			// A new clock value and in-frame position record the second point at 12.5.
			SubjectManager.Update();

			IGraph graph = (IGraph)results.Select(new Hashtable(), "OnlineStackProfile").ToArray().Cast<ResultObject>()
				.Select(r => r.Object).OfType<IGraph>().Single();
			Assert.Equal(2u, graph.Count);
			Assert.Equal(0.0, graph.GetPhysPointFValAt(0).X, 6);
			Assert.Equal(2.5, graph.GetPhysPointFValAt(1).X, 6);
			Assert.Equal(40.0, graph[1].Value, 6);

			enabled.Value = false;
			// Because ClearResultsOnDisable is set, disabling removes every result object.
			SubjectManager.Update();
			Assert.Empty(results.GetAllResultObjects());
			online.Dispose();
		}

		#endregion
	}
}
