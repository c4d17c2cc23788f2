using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using ChartControl;
using TableControl;
using VelmeTro.GUI;

namespace LASAF.Tests
{
	/// <summary>
	/// The chart control of ChartControl (line and bar graphs on auto or manual axes, zoom and
	/// scroll, log scaling, tick spacing) and its table view. The charts are painted into bitmaps,
	/// as the control does for export.
	/// </summary>
	public class ChartControlTests
	{
		#region helpers

		/// <summary>
		/// A chart that zooms its x axis as the scaling dialog does when the user enters a manual x
		/// range inside the data range.
		/// </summary>
		private class ZoomChart : RALVONOChartControl
		{
			public bool ZoomX(double min, double max)
			{
				if (!CheckZoom(min, max, m_AutoXMin, m_AutoXMax))
					return false;
				m_eZoom = EChartZoom.eZoom_x;
				ZoomXAxisMin = min;
				ZoomXAxisMax = max;
				InitZoom_X(min, max);
				return true;
			}

			/// <summary>
			/// Opens the scaling dialog as the chart menu's Scaling item does and cancels it once
			/// it shows.
			/// </summary>
			public void OpenScalingAndCancel()
			{
				using (Timer timer = new Timer())
				{
					timer.Interval = 100;
					timer.Tick += delegate
					{
						foreach (Form form in Application.OpenForms)
							if (form is ChartScalingDialog)
							{
								timer.Stop();
								form.DialogResult = DialogResult.Cancel;
								return;
							}
					};
					timer.Start();
					DoScaling();
				}
			}
		}

		/// <summary>
		/// A table that takes left clicks at client positions.
		/// </summary>
		private class ClickTable : TableView
		{
			public void ClickAt(int x, int y)
			{
				OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
			}
		}

		private static T NewChart<T>(T chart) where T : RALVONOChartControl
		{
			chart.Size = new Size(400, 300);
			return chart;
		}

		private static LineGraph Line(params PointF[] points)
		{
			LineGraph graph = new LineGraph();
			graph.XYWorldData = points;
			return graph;
		}

		private static Bitmap Paint(RALVONOChartControl chart)
		{
			Bitmap bmp = new Bitmap(chart.Width, chart.Height);
			using (Graphics g = Graphics.FromImage(bmp))
				chart.DrawChart(g, chart.ClientRectangle);
			return bmp;
		}

		private static double VisibleXMin(RALVONOChartControl chart)
		{
			return chart.ChartDisplay.ScaleScreenToWorld_X(chart.ChartArea.Left);
		}

		private static double VisibleXMax(RALVONOChartControl chart)
		{
			return chart.ChartDisplay.ScaleScreenToWorld_X(chart.ChartArea.Right);
		}

		#endregion

		#region jobs

		[Fact]
		public void ALineGraphScalesTheAutoAxesToRoundedBoundsOfItsData()
		{
			using (RALVONOChartControl chart = NewChart(new RALVONOChartControl()))
			{
				chart.AutoScalingType = EAutoScalingType.e_all;
				LineGraph graph = Line(new PointF(3, 10), new PointF(600, 50), new PointF(1234, 0));
				Assert.True(chart.AddLineGraph(graph));
				Paint(chart).Dispose();

				// x 3..1234 is widened to the enclosing multiples of 100.
				Assert.Equal(0, chart.XAxisMin, 9);
				Assert.Equal(1300, chart.XAxisMax, 9);
				Assert.Equal(0, chart.YAxisMin, 9);
				Assert.Equal(50, chart.YAxisMax, 9);

				// The data lands on the chart area by that range: y 50 on its top edge.
				Rectangle area = chart.ChartArea;
				PointF[] pixels = graph.CalcScreenPoints();
				Assert.Equal(area.Left + 600.0 / 1300.0 * area.Width, pixels[1].X, 2);
				Assert.Equal(area.Top, pixels[1].Y, 2);
				Assert.Equal(area.Bottom, pixels[2].Y, 2);
			}
		}

		[Fact]
		public void ABarGraphDrawsEachBarFromItsValueDownOnTheScaledAxes()
		{
			using (RALVONOChartControl chart = NewChart(new RALVONOChartControl()))
			{
				chart.AutoScalingType = EAutoScalingType.eNone;
				chart.XAxisMin = 0;
				chart.XAxisMax = 10;
				chart.YAxisMin = 0;
				chart.YAxisMax = 100;
				BarGraph bars = new BarGraph();
				bars.BarColor = Color.Red;
				bars.XYWorldData = new PointF[] { new PointF(2, 25), new PointF(4, 50), new PointF(6, 75), new PointF(8, 100) };

				// Bars are no line graphs; they go into the chart view directly.
				Assert.False(chart.AddLineGraph(bars));
				chart.ChartDisplay.AddObject(bars);

				using (Bitmap bmp = Paint(chart))
				{
					ChartView view = chart.ChartDisplay;
					int red = Color.Red.ToArgb();
					// The bar at x 4 reaches from y 50 down to the axis and is 0.8 wide (40 % of the
					// point spacing on each side, at most a tenth of the range).
					Assert.Equal(red, bmp.GetPixel((int)view.ScaleWorldToScreen_X(4), (int)view.ScaleWorldToScreen_Y(45)).ToArgb());
					Assert.Equal(red, bmp.GetPixel((int)view.ScaleWorldToScreen_X(4.3), (int)view.ScaleWorldToScreen_Y(5)).ToArgb());
					Assert.NotEqual(red, bmp.GetPixel((int)view.ScaleWorldToScreen_X(4), (int)view.ScaleWorldToScreen_Y(55)).ToArgb());
					Assert.NotEqual(red, bmp.GetPixel((int)view.ScaleWorldToScreen_X(5), (int)view.ScaleWorldToScreen_Y(5)).ToArgb());
					Assert.Equal(red, bmp.GetPixel((int)view.ScaleWorldToScreen_X(8), chart.ChartArea.Top + 2).ToArgb());
				}
			}
		}

		[Fact]
		public void ZoomShowsThePickedXRangeAndScrollingMovesIt()
		{
			using (ZoomChart chart = new ZoomChart())
			{
				chart.HScroll = new LMSHScrollBar();
				NewChart(chart);
				chart.AutoScalingType = EAutoScalingType.e_all;
				chart.AddLineGraph(Line(new PointF(0, 1), new PointF(50, 5), new PointF(100, 2)));
				Paint(chart).Dispose();
				Assert.Equal(0, VisibleXMin(chart), 6);
				Assert.Equal(100, VisibleXMax(chart), 6);

				// A manual x range inside the data range becomes a zoom.
				chart.AutoScalingType = EAutoScalingType.eAuto_y;
				Assert.True(chart.ZoomX(25, 50));
				Paint(chart).Dispose();
				Assert.Equal(25, VisibleXMin(chart), 6);
				Assert.Equal(50, VisibleXMax(chart), 6);

				// The scroll bar counts pixels of the zoomed width (four chart widths here).
				int width = chart.ChartArea.Width;
				chart.SetHScrollPos(2 * width);
				Paint(chart).Dispose();
				Assert.Equal(50, VisibleXMin(chart), 6);
				Assert.Equal(75, VisibleXMax(chart), 6);

				// A position before the start is held at the start.
				chart.SetHScrollPos(-width);
				Assert.Equal(0, VisibleXMin(chart), 6);
				Assert.Equal(25, VisibleXMax(chart), 6);
			}
		}

		[Fact]
		public void AYRangeMovedAboveTheOldOneIsTickedFromItsNewMinimum()
		{
			using (RALVONOChartControl chart = NewChart(new RALVONOChartControl()))
			{
				chart.AutoScalingType = EAutoScalingType.eNone;
				chart.YAxisMin = 0;
				chart.YAxisMax = 1000;
				Paint(chart).Dispose();
				chart.YAxisMax = 3000;
				chart.YAxisMin = 2100;

				using (Bitmap bmp = Paint(chart))
				{
					// Major ticks reach 5 pixels left of the chart area, and that strip is not
					// filled. Taken as 0..3000, the axis would tick 2000, 2200, ... and leave 2100
					// on the bottom edge without a tick.
					Rectangle area = chart.ChartArea;
					Assert.True(bmp.GetPixel(area.Left - 4, area.Bottom).A > 0);
				}
			}
		}

		[Fact]
		public void ANormalFormatYAxisLabelsItsValuesUnscaled()
		{
			// A y axis of 0..5000 on its own transform, as the scatter plot joins its LUT scale.
			// Without a unit, the scientific format shows this span unscaled (0, 500, ...); the
			// normal format shows no magnitude text and must draw the same labels.
			ScaleTransform transform = new ScaleTransform();
			transform.Origin = new PointF(100, 210);
			transform.EndPoint_X = new PointF(300, 210);
			transform.EndPoint_Y = new PointF(100, 10);
			transform.SetWorldCoordinates(0, 1, 0, 5000, 0, 1);
			Bitmap[] bmps = new Bitmap[2];
			EAxisFormat[] formats = { EAxisFormat.eScientific, EAxisFormat.eNormal };
			for (int i = 0; i < 2; i++)
			{
				YAxis axis = new YAxis();
				axis.TheTransform = transform;
				axis.ChartArea = new RectangleF(100, 10, 200, 200);
				axis.AxisFormat = formats[i];
				bmps[i] = new Bitmap(320, 230);
				using (Graphics g = Graphics.FromImage(bmps[i]))
					axis.Draw(g);
			}
			for (int x = 0; x < 100; x++)
				for (int y = 0; y < 230; y++)
					Assert.Equal(bmps[0].GetPixel(x, y), bmps[1].GetPixel(x, y));
			bmps[0].Dispose();
			bmps[1].Dispose();
		}

		[Fact]
		public void CancellingTheScalingDialogKeepsTheZoomAndTheFullXRange()
		{
			using (ZoomChart chart = new ZoomChart())
			{
				chart.HScroll = new LMSHScrollBar();
				NewChart(chart);
				chart.AutoScalingType = EAutoScalingType.e_all;
				chart.AddLineGraph(Line(new PointF(0, 1), new PointF(50, 5), new PointF(100, 2)));
				Paint(chart).Dispose();
				chart.AutoScalingType = EAutoScalingType.eAuto_y;
				Assert.True(chart.ZoomX(25, 50));
				Paint(chart).Dispose();

				chart.OpenScalingAndCancel();
				Paint(chart).Dispose();
				Assert.Equal(0, chart.XAxisMin, 9);
				Assert.Equal(100, chart.XAxisMax, 9);
				Assert.Equal(25, VisibleXMin(chart), 6);
				Assert.Equal(50, VisibleXMax(chart), 6);
			}
		}

		[Fact]
		public void TheTableViewKeepsCellsInPlaceWhenRowsAndColumnsComeAndGo()
		{
			using (TableView table = new TableView())
			{
				table.Create(3, 2);
				for (int r = 0; r < 3; r++)
					for (int c = 0; c < 2; c++)
						table.SetItemText(r, c, r + "/" + c);

				table.InsertRow(1, "new");
				Assert.Equal(4, table.RowCount);
				Assert.Equal("new", table.GetHeaderItem_Y(1).Text);
				// A new row has a cell for every column.
				Assert.Equal(2, table.GetRow(1).Count);
				Assert.Equal("-", table.GetItem(1, 0).Text);
				Assert.Equal("1/0", table.GetItem(2, 0).Text);

				table.InsertColumn(0, "first");
				Assert.Equal(3, table.ColumnCount);
				Assert.Equal("first", table.GetHeaderItem_X(0).Text);
				Assert.Equal("2/1", table.GetItem(3, 2).Text);

				table.RemoveColumnAt(1);
				table.RemoveRowAt(0);
				Assert.Equal(3, table.RowCount);
				Assert.Equal("-", table.GetItem(0, 1).Text);
				Assert.Equal("2/1", table.GetItem(2, 1).Text);
				Assert.Null(table.GetItem(2, 2));
				Assert.Null(table.GetItem(3, 0));
			}
		}

		[Fact]
		public void RowsAndColumnsInsertedAtTheEndStayInStep()
		{
			using (TableView table = new TableView())
			{
				table.Create(3, 2);

				// A row inserted at the row count is appended with a cell for every column.
				table.InsertRow(3, "last");
				Assert.Equal(4, table.RowCount);
				Assert.Equal("last", table.GetHeaderItem_Y(3).Text);
				Assert.Equal(2, table.GetRow(3).Count);

				// A column index past the columns gives no row a cell more than there are columns.
				table.InsertColumn(2, "past");
				for (int r = 0; r < table.RowCount; r++)
					Assert.Equal(table.ColumnCount, table.GetRow(r).Count);
			}
		}

		[Fact]
		public void ClickingAHeaderSelectsItsWholeRowOrColumn()
		{
			using (ClickTable table = new ClickTable())
			{
				table.Size = new Size(400, 200);
				table.Create(3, 2);

				// Row headers are 80 wide below a 25 high column header band, rows 25 high.
				table.ClickAt(40, table.RectHeader_Y.Top + 25 + 12);
				Assert.Equal(2, table.SelectedItems.Count);
				Assert.True(table.GetItem(1, 0).Selected);
				Assert.True(table.GetItem(1, 1).Selected);

				// A column header click replaces that selection.
				table.ClickAt(table.RectHeader_X.Left + 120 + 60, 12);
				Assert.Equal(3, table.SelectedItems.Count);
				Assert.False(table.GetItem(1, 0).Selected);
				Assert.True(table.GetItem(0, 1).Selected);
				Assert.True(table.GetItem(2, 1).Selected);

				// A cell click selects that cell alone.
				table.ClickAt(table.RectRowsClient.Left + 10, table.RectRowsClient.Top + 10);
				Assert.Single(table.SelectedItems);
				Assert.True(table.GetItem(0, 0).Selected);
			}
		}

		#endregion

		#region rules and error paths

		[Fact]
		public void OnlyAutoScaledAxesFollowTheDataAndEmptyOrInvertedManualRangesAreNotTaken()
		{
			using (RALVONOChartControl chart = NewChart(new RALVONOChartControl()))
			{
				// By default only y follows the data; x keeps its 0..10.
				chart.AddLineGraph(Line(new PointF(200, 20), new PointF(700, 40)));
				Paint(chart).Dispose();
				Assert.Equal(0, chart.XAxisMin, 9);
				Assert.Equal(10, chart.XAxisMax, 9);
				Assert.Equal(20, chart.YAxisMin, 9);
				Assert.Equal(40, chart.YAxisMax, 9);

				// An empty or inverted manual range leaves the last one in force.
				chart.XAxisMin = 5;
				chart.XAxisMax = 5;
				Paint(chart).Dispose();
				Assert.Equal(0, chart.ChartDisplay.TheTransform.m_xmin, 9);
				Assert.Equal(10, chart.ChartDisplay.TheTransform.m_xmax, 9);
				chart.XAxisMin = 8;
				chart.XAxisMax = 2;
				Paint(chart).Dispose();
				Assert.Equal(10, chart.ChartDisplay.TheTransform.m_xmax, 9);
			}
		}

		[Fact]
		public void OutOfRangeScalingKeepsTheSetRangeAndWidensItOnlyForValuesOutsideIt()
		{
			using (RALVONOChartControl chart = NewChart(new RALVONOChartControl()))
			{
				chart.AutoScalingType = EAutoScalingType.OutOfRangeValues;
				chart.XAxisMin = 0;
				chart.XAxisMax = 4;
				chart.YAxisMin = -50;
				chart.YAxisMax = 50;
				LineGraph inside = Line(new PointF(1, 10), new PointF(2, -20), new PointF(3, 30));
				chart.AddLineGraph(inside);
				Paint(chart).Dispose();
				Assert.Equal(0, chart.XAxisMin, 9);
				Assert.Equal(4, chart.XAxisMax, 9);
				Assert.Equal(-50, chart.YAxisMin, 9);
				Assert.Equal(50, chart.YAxisMax, 9);

				chart.RemoveLineGraph(inside);
				chart.AddLineGraph(Line(new PointF(1, 10), new PointF(2, -20), new PointF(3, 80)));
				Paint(chart).Dispose();
				Assert.True(chart.YAxisMax >= 80);
				Assert.Equal(-50, chart.YAxisMin, 9);
				Assert.Equal(4, chart.XAxisMax, 9);
			}
		}

		[Fact]
		public void AnEmptySeriesGivesTheDefaultRangeAndAFlatOneIsSpreadByOnePercent()
		{
			using (RALVONOChartControl chart = NewChart(new RALVONOChartControl()))
			{
				chart.AutoScalingType = EAutoScalingType.e_all;
				LineGraph empty = Line(new PointF[0]);
				chart.AddLineGraph(empty);
				Paint(chart).Dispose();
				Assert.Equal(0, chart.XAxisMin, 9);
				Assert.Equal(10, chart.XAxisMax, 9);
				Assert.Equal(0, chart.YAxisMin, 9);
				Assert.Equal(10, chart.YAxisMax, 9);

				// Beside data the empty series does not pull the range to zero.
				chart.AddLineGraph(Line(new PointF(200, 5), new PointF(700, 5)));
				Paint(chart).Dispose();
				Assert.Equal(200, chart.XAxisMin, 6);
				Assert.Equal(700, chart.XAxisMax, 6);
				Assert.Equal(4.95, chart.YAxisMin, 6);
				Assert.Equal(5.05, chart.YAxisMax, 6);

				chart.RemoveLineGraph(empty);
				Paint(chart).Dispose();
				Assert.Equal(200, chart.XAxisMin, 6);
			}
		}

		[Fact]
		public void ALogAxisStartsAtATenthForZeroAndKeepsItsRangeAgainstNegativeValues()
		{
			using (RALVONOChartControl chart = NewChart(new RALVONOChartControl()))
			{
				chart.AutoScalingType = EAutoScalingType.e_all;
				chart.YScaling = EScalingType.eLog;
				LineGraph graph = Line(new PointF(0, 0), new PointF(50, 500), new PointF(100, 20));
				chart.AddLineGraph(graph);
				Paint(chart).Dispose();

				// Zero has no logarithm: the axis starts at 0.1 and ends at the next decade.
				Assert.Equal(0.1, chart.YAxisMin, 9);
				Assert.Equal(1000, chart.YAxisMax, 9);
				Rectangle area = chart.ChartArea;
				PointF[] pixels = graph.CalcScreenPoints();
				// The zero value sits on the x axis, the others by decades.
				Assert.Equal(area.Bottom, pixels[0].Y, 2);
				Assert.Equal(area.Bottom - (Math.Log10(500) + 1) / 4 * area.Height, pixels[1].Y, 1);

				// A negative value leaves no log range; the axis keeps the last valid one.
				chart.AddLineGraph(Line(new PointF(10, -5), new PointF(20, 30)));
				Paint(chart).Dispose();
				Assert.True(double.IsNaN(chart.YAxisMin));
				Assert.Equal(0.1, chart.ChartDisplay.TheTransform.m_ymin, 9);
				Assert.Equal(1000, chart.ChartDisplay.TheTransform.m_ymax, 9);
				Assert.Equal(area.Bottom, graph.CalcScreenPoints()[0].Y, 2);
			}
		}

		[Fact]
		public void LogYAxisLabelsEndAtTheTickStripAsLinearOnesDo()
		{
			using (RALVONOChartControl chart = NewChart(new RALVONOChartControl()))
			{
				chart.AutoScalingType = EAutoScalingType.eNone;
				chart.YScaling = EScalingType.eLog;
				chart.YAxisMin = 1;
				chart.YAxisMax = 1000;

				using (Bitmap bmp = Paint(chart))
				{
					// The tick strip is 9 pixels wide left of the chart area; the label "100"
					// two thirds up must end just left of it, not a label column further left.
					Rectangle area = chart.ChartArea;
					int row = area.Bottom - 2 * area.Height / 3;
					bool drawn = false;
					for (int x = area.Left - 19; x < area.Left - 9; x++)
						for (int y = row - 3; y <= row + 3; y++)
							drawn |= bmp.GetPixel(x, y).A > 0;
					Assert.True(drawn);
				}
			}
		}

		[Fact]
		public void APointArrayOnTwoLogAxesLandsOnItsDecades()
		{
			// Log x and log y from 1 to 1000 over 300 pixels each, as a quantify curve on log
			// axes is transformed, with no single y value transformed before.
			ScaleTransform transform = new ScaleTransform();
			transform.Origin = new PointF(10, 310);
			transform.EndPoint_X = new PointF(310, 310);
			transform.EndPoint_Y = new PointF(10, 10);
			transform.SetWorldCoordinates(1, 1000, 1, 1000, 0, 1);

			PointF[] pixels = transform.TransLogWorldToScreen(new PointF[] { new PointF(10, 100), new PointF(1000, 1) });
			Assert.Equal(110, pixels[0].X, 2);
			Assert.Equal(110, pixels[0].Y, 2);
			Assert.Equal(310, pixels[1].X, 2);
			Assert.Equal(310, pixels[1].Y, 2);
		}

		[Fact]
		public void ALinearTransformWithoutAZRangeMapsXAndY()
		{
			// A plain 2D chart: x 0..100 over 200 pixels and y 0..50 over 100 pixels, with no z
			// range and no z end point.
			ScaleTransform transform = new ScaleTransform();
			transform.Origin = new PointF(10, 110);
			transform.EndPoint_X = new PointF(210, 110);
			transform.EndPoint_Y = new PointF(10, 10);
			transform.SetWorldCoordinates(0, 100, 0, 50, 0, 0);

			Assert.Equal(110, transform.TransWorldToScreen_X(50), 3);
			Assert.Equal(60, transform.TransWorldToScreen_Y(25), 3);
			Assert.Equal(50, transform.TransScreenToWorld_X(110), 3);
		}

		[Fact]
		public void AZoomMustLieInsideTheDataRangeAndBeNarrowerThanIt()
		{
			using (ZoomChart chart = new ZoomChart())
			{
				chart.HScroll = new LMSHScrollBar();
				NewChart(chart);
				chart.AutoScalingType = EAutoScalingType.e_all;
				chart.AddLineGraph(Line(new PointF(0, 1), new PointF(100, 2)));
				Paint(chart).Dispose();
				chart.AutoScalingType = EAutoScalingType.eAuto_y;

				Assert.False(chart.ZoomX(0, 100));
				Assert.False(chart.ZoomX(50, 120));
				Assert.False(chart.ZoomX(-10, 50));
				Paint(chart).Dispose();
				Assert.Equal(0, VisibleXMin(chart), 6);
				Assert.Equal(100, VisibleXMax(chart), 6);
				Assert.Equal(EChartZoom.eNone, chart.ZoomStyle);
			}
		}

		[Fact]
		public void TickSpacingIsSnappedToOneTwoOrFiveTimesAPowerOfTen()
		{
			ChartAxisCalculator calc = new ChartAxisCalculator();

			Assert.True(calc.CalculateIntermediates(0, 87, 400));
			Assert.Equal(10, calc.LargeWorldTickInterval, 9);
			Assert.Equal(2.5, calc.SmallWorldTickInterval, 9);
			Assert.Equal(9, calc.LargeTickCount);
			Assert.Equal(35, calc.SmallTickCount);

			Assert.True(calc.CalculateIntermediates(0, 30, 400));
			Assert.Equal(5, calc.LargeWorldTickInterval, 9);

			Assert.True(calc.CalculateIntermediates(0, 0.2, 400));
			Assert.Equal(0.02, calc.LargeWorldTickInterval, 9);

			// An empty range is refused and the last spacing stays.
			Assert.False(calc.CalculateIntermediates(3, 3, 400));
			Assert.Equal(0.02, calc.LargeWorldTickInterval, 9);
		}

		#endregion
	}
}
