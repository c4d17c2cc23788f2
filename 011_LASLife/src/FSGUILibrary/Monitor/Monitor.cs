/*
 * Builds a WinForms control that shows a running screening experiment as rows of caption and value
 * in a two-column table. The constructor adds every row through AddValue or AddBar, both of which
 * go through AddRow, so the order of those calls is the order on screen. The returned controls are
 * kept in readonly fields. Callers push text through the set-only Value properties and numbers
 * through the status bar properties, which forward to the private StatusBar class. That class
 * clamps its fill to the range and repaints whenever a property changes.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace FSGUILibrary.Monitor
{
	/// <summary>
	/// Level of the remote (CAM) loop the experiment runs in.
	/// </summary>
	public enum CAMLEVEL
	{
		/// <summary>The experiment itself.</summary>
		NoCAM = 0,
		/// <summary>A first level CAM job list.</summary>
		FirstLevel = 1,
		/// <summary>A second level CAM job list.</summary>
		SecondLevel = 2
	}

	/// <summary>
	/// Shows the state of a running matrix screener experiment: times, current field and job, and
	/// the progress of the images, of the loop and of the current loop.
	/// </summary>
	public class Monitor : UserControl
	{
		#region Members
		private readonly TableLayoutPanel m_Table = new TableLayoutPanel();
		private readonly Label m_ScanStatus;
		private readonly Label m_StartTimeOfScan;
		private readonly Label m_TotalRunTime;
		private readonly Label m_EstimatedRunTime;
		private readonly Label m_RunTimePerLoop;
		private readonly Label m_TimeUntilNextScan;
		private readonly Label m_TotalCountOfFields;
		private readonly Label m_TotalCountOfImages;
		private readonly Label m_ScanJob;
		private readonly Label m_CurrentWell;
		private readonly Label m_CurrentField;
		private readonly Label m_CurrentXPosition;
		private readonly Label m_CurrentYPosition;
		private readonly Label m_CurrentZPosition;
		private readonly Label m_CAMLevel;
		private readonly StatusBar m_WholeBar;
		private readonly StatusBar m_LoopBar;
		private readonly StatusBar m_CurrentBar;
		/// <summary>
		/// Backs CAMLevel and starts as NoCAM, the enum's 0 value.
		/// </summary>
		private CAMLEVEL m_Level;
		#endregion

		public Monitor()
		{
			m_Table.Dock = DockStyle.Fill;
			m_Table.ColumnCount = 2;
			// Captions get a fixed 130 pixel column; values take all the remaining width.
			m_Table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130));
			m_Table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			Controls.Add(m_Table);

			m_ScanStatus = AddValue("Scan status");
			m_StartTimeOfScan = AddValue("Start of scan");
			m_TotalRunTime = AddValue("Total run time");
			m_EstimatedRunTime = AddValue("Estimated run time");
			m_RunTimePerLoop = AddValue("Run time per loop");
			m_TimeUntilNextScan = AddValue("Next scan in");
			m_TotalCountOfFields = AddValue("Fields");
			m_TotalCountOfImages = AddValue("Images");
			m_ScanJob = AddValue("Scan job");
			m_CurrentWell = AddValue("Current well");
			m_CurrentField = AddValue("Current field");
			m_CurrentXPosition = AddValue("x position");
			m_CurrentYPosition = AddValue("y position");
			m_CurrentZPosition = AddValue("z position");
			m_CAMLevel = AddValue("CAM level");
			m_WholeBar = AddBar("Images");
			m_LoopBar = AddBar("Loops");
			m_CurrentBar = AddBar("Current loop");
			// Must follow AddValue("CAM level"), because the setter writes into m_CAMLevel, which
			// is null before that call.
			CAMLevel = CAMLEVEL.NoCAM;
		}

		#region Values
		/// <summary>
		/// The labels show "-" from AddValue until a value is set. These properties are write-only,
		/// so the label text is the only copy kept.
		/// </summary>
		public string ValueScanStatus { set { m_ScanStatus.Text = value; } }
		public string ValueStartTimeOfScan { set { m_StartTimeOfScan.Text = value; } }
		public string ValueTotalRunTime { set { m_TotalRunTime.Text = value; } }
		public string ValueEstimatedRunTime { set { m_EstimatedRunTime.Text = value; } }
		public string ValueRunTimePerLoop { set { m_RunTimePerLoop.Text = value; } }
		public string ValueTimeUntilNextScan { set { m_TimeUntilNextScan.Text = value; } }
		public string ValueTotalCountOfFields { set { m_TotalCountOfFields.Text = value; } }
		public string ValueTotalCountOfImages { set { m_TotalCountOfImages.Text = value; } }
		public string ValueScanJob { set { m_ScanJob.Text = value; } }
		public string ValueCurrentWell { set { m_CurrentWell.Text = value; } }
		public string ValueCurrentField { set { m_CurrentField.Text = value; } }
		public string ValueCurrentXPosition { set { m_CurrentXPosition.Text = value; } }
		public string ValueCurrentYPosition { set { m_CurrentYPosition.Text = value; } }
		public string ValueCurrentZPosition { set { m_CurrentZPosition.Text = value; } }

		/// <summary>The CAM level of the running loop.</summary>
		public CAMLEVEL CAMLevel
		{
			get { return m_Level; }
			set
			{
				m_Level = value;
				// NoCAM shows as "-" and the other levels as their number; for example,
				// SecondLevel shows "2".
				m_CAMLevel.Text = value == CAMLEVEL.NoCAM ? "-" : ((int)value).ToString(CultureInfo.CurrentCulture);
			}
		}
		#endregion

		#region Status bars
		/// <summary>
		/// These forward straight to the three bars, which accept any values, even a maximum below
		/// the minimum.
		/// </summary>
		public double WholeStatusBarMinimum { get { return m_WholeBar.Minimum; } set { m_WholeBar.Minimum = value; } }
		public double WholeStatusBarMaximum { get { return m_WholeBar.Maximum; } set { m_WholeBar.Maximum = value; } }
		public double WholeStatusBarValue { get { return m_WholeBar.Value; } set { m_WholeBar.Value = value; } }
		public bool WholeStatusBarShowPercent { get { return m_WholeBar.ShowPercent; } set { m_WholeBar.ShowPercent = value; } }
		public double LoopStatusBarMinimum { get { return m_LoopBar.Minimum; } set { m_LoopBar.Minimum = value; } }
		public double LoopStatusBarMaximum { get { return m_LoopBar.Maximum; } set { m_LoopBar.Maximum = value; } }
		public double LoopStatusBarValue { get { return m_LoopBar.Value; } set { m_LoopBar.Value = value; } }
		public bool LoopStatusBarShowPercent { get { return m_LoopBar.ShowPercent; } set { m_LoopBar.ShowPercent = value; } }
		public double CurrentStatusBarMinimum { get { return m_CurrentBar.Minimum; } set { m_CurrentBar.Minimum = value; } }
		public double CurrentStatusBarMaximum { get { return m_CurrentBar.Maximum; } set { m_CurrentBar.Maximum = value; } }
		public double CurrentStatusBarValue { get { return m_CurrentBar.Value; } set { m_CurrentBar.Value = value; } }
		public bool CurrentStatusBarShowPercent { get { return m_CurrentBar.ShowPercent; } set { m_CurrentBar.ShowPercent = value; } }
		#endregion

		private Label AddValue(string caption)
		{
			Label value = new Label();
			value.AutoSize = true;
			value.Text = "-";
			AddRow(caption, value);
			return value;
		}

		private StatusBar AddBar(string caption)
		{
			// Height 16 fits within the 20 pixel rows that AddRow sets, and Dock Fill stretches
			// the bar across the value column.
			StatusBar bar = new StatusBar();
			bar.Height = 16;
			bar.Dock = DockStyle.Fill;
			AddRow(caption, bar);
			return bar;
		}

		private void AddRow(string caption, Control value)
		{
			Label label = new Label();
			label.AutoSize = true;
			label.Text = caption;
			// RowCount++ yields the old count as the index and grows the table. The first row goes
			// to index 0, and after the 15 values and 3 bars RowCount is 18.
			int row = m_Table.RowCount++;
			// Each row gets a fixed 20 pixel height instead of sizing to its content.
			m_Table.RowStyles.Add(new RowStyle(SizeType.Absolute, 20));
			m_Table.Controls.Add(label, 0, row);
			m_Table.Controls.Add(value, 1, row);
		}

		#region class StatusBar
		/// <summary>
		/// A progress bar over any range; the value may lie outside it and is drawn clamped.
		/// Shows the value as "value / maximum" or in percent.
		/// </summary>
		private sealed class StatusBar : Control
		{
			private double m_Minimum;
			private double m_Maximum = 100;
			private double m_Value;
			private bool m_ShowPercent;

			public StatusBar()
			{
				// The bar paints itself entirely in OnPaint with double buffering. ResizeRedraw
				// repaints on every resize so the fill keeps its share of the new width.
				SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			}

			/// <summary>
			/// Each setter calls Invalidate, so a change shows on the next paint.
			/// </summary>
			public double Minimum { get { return m_Minimum; } set { m_Minimum = value; Invalidate(); } }
			public double Maximum { get { return m_Maximum; } set { m_Maximum = value; Invalidate(); } }
			public double Value { get { return m_Value; } set { m_Value = value; Invalidate(); } }
			public bool ShowPercent { get { return m_ShowPercent; } set { m_ShowPercent = value; Invalidate(); } }

			protected override void OnPaint(PaintEventArgs e)
			{
				// The rectangle is one pixel smaller in each direction so that DrawRectangle's
				// outline, which covers Width+1 by Height+1 pixels, stays inside the control.
				Rectangle rect = new Rectangle(0, 0, Width - 1, Height - 1);
				double span = m_Maximum - m_Minimum;
				// part is the filled share, clamped to 0..1; a range whose span is 0 or less gives
				// 0. For example, minimum 0, maximum 200 and value 50 give part 0.25, so with
				// Width 101 the fill is 25 pixels. Value 250 gives part 1, a full bar.
				double part = span > 0 ? Math.Max(0, Math.Min(1, (m_Value - m_Minimum) / span)) : 0;
				e.Graphics.FillRectangle(Brushes.White, rect);
				e.Graphics.FillRectangle(Brushes.SteelBlue, 0, 0, (int)(rect.Width * part), Height);
				e.Graphics.DrawRectangle(Pens.Gray, rect);
				// The percent text uses the clamped part, while the other text uses the raw
				// numbers. With minimum 0, maximum 200 and value 250 the bar shows "100 %" or "250
				// / 200". The second form ignores the minimum: minimum 10, maximum 20 and value 15
				// read "15 / 20" at half fill.
				string text = m_ShowPercent ? (part * 100).ToString("0", CultureInfo.CurrentCulture) + " %"
					: string.Format(CultureInfo.CurrentCulture, "{0} / {1}", m_Value, m_Maximum);
				TextRenderer.DrawText(e.Graphics, text, Font, rect, Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			}
		}
		#endregion
	}
}
