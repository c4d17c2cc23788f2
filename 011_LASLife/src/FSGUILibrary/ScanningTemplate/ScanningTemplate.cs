using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using FSGUILibrary.ScanningTemplate.Command;

namespace FSGUILibrary.ScanningTemplate
{
	/// <summary>
	/// The scanning template of the matrix screener: the wells of a slide and the scan fields in
	/// them. The user selects fields (click, Ctrl+click, drag a frame), gives them jobs, switches them
	/// on or off and marks autofocus, drift compensation, tracking and pump fields. Whatever needs
	/// the microscope goes out as an <see cref="MatrixActionArgs"/> action to the page.
	/// </summary>
	public class ScanningTemplate : UserControl
	{
		#region Defines
		/// <summary>Job name of a field without job.</summary>
		public const string NoJobAssigned = "No Job Assigned";

		private static readonly CultureInfo m_Culture = CultureInfo.InvariantCulture;
		private static readonly Color[] m_JobColors = { Color.LightGreen, Color.LightSkyBlue, Color.Khaki, Color.Plum, Color.LightSalmon, Color.Aquamarine, Color.Wheat, Color.Pink };
		#endregion

		#region Members
		private ScanMatrix m_Matrix;
		private readonly EAPPLICATIONTYPE m_ApplicationType;
		private readonly ExperimentSettings m_Settings = new ExperimentSettings();
		private IndividualSystemData m_SystemData = IndividualSystemData.ForSystem(0);
		private int m_SystemID;
		private readonly MotorizedCorrRing m_CorrRing = new MotorizedCorrRing();
		private readonly TemplateFolder m_Folder = new TemplateFolder();
		private readonly List<CAMScanField> m_CamFields = new List<CAMScanField>();
		private CurrentJobData[] m_Jobs = new CurrentJobData[0];
		private ScanField m_BlinkerField;
		private bool m_BlinkOn;
		private bool m_ScanStarted;
		private string m_LastImagePath = string.Empty;
		private DialogResult m_MsgDialogResult = DialogResult.None;

		// geometry in micrometers
		private double m_StartX;
		private double m_StartY;
		private double m_FieldDistX;
		private double m_FieldDistY;
		private double m_WellDistX;
		private double m_WellDistY;
		private double m_ImageWidth = 100;
		private double m_ImageHeight = 100;
		private double m_Rotation;

		// drive limits in meters
		private double m_MinX = double.MinValue;
		private double m_MaxX = double.MaxValue;
		private double m_MinY = double.MinValue;
		private double m_MaxY = double.MaxValue;
		private double m_MaxAFRange;
		private bool m_AFHighSpeed;

		private readonly Timer m_BlinkTimer = new Timer();
		private readonly NumericUpDown m_NumWellsX;
		private readonly NumericUpDown m_NumWellsY;
		private readonly NumericUpDown m_NumFieldsX;
		private readonly NumericUpDown m_NumFieldsY;
		private readonly ComboBox m_ComboAFPattern;
		private readonly Panel m_View;
		private readonly Label m_Status;
		private readonly List<KeyValuePair<Rectangle, ScanField>> m_FieldRects = new List<KeyValuePair<Rectangle, ScanField>>();
		private Point m_DragStart;
		private Rectangle m_DragRect;
		private bool m_Dragging;
		#endregion

		#region Events
		/// <summary>Raised for every action the page has to carry out.</summary>
		internal event EventHandler<MatrixActionArgs> ActionEvent;
		/// <summary>Raised with the well's column and row (from 0) when the mosaic area of a well changed.</summary>
		internal event Action<int, int> MosaicChanged;
		#endregion

		/// <summary>
		/// A template of one slide with one well of one field.
		/// </summary>
		public ScanningTemplate(EAPPLICATIONTYPE applicationType)
		{
			m_ApplicationType = applicationType;

			m_NumWellsX = NewCount(1, 48);
			m_NumWellsY = NewCount(1, 32);
			m_NumFieldsX = NewCount(1, 100);
			m_NumFieldsY = NewCount(1, 100);
			m_ComboAFPattern = new ComboBox();
			m_ComboAFPattern.DropDownStyle = ComboBoxStyle.DropDownList;
			m_ComboAFPattern.Items.AddRange(Enum.GetNames(typeof(AutoFocusPatternMethod)));
			m_ComboAFPattern.SelectedIndex = 0;
			m_ComboAFPattern.Width = 140;
			m_ComboAFPattern.SelectedIndexChanged += delegate { ApplyAutoFocusPattern(); };

			FlowLayoutPanel bar = new FlowLayoutPanel();
			bar.Dock = DockStyle.Top;
			bar.Height = 30;
			bar.WrapContents = false;
			bar.Controls.Add(NewLabel("Wells x/y"));
			bar.Controls.Add(m_NumWellsX);
			bar.Controls.Add(m_NumWellsY);
			bar.Controls.Add(NewLabel("Fields x/y"));
			bar.Controls.Add(m_NumFieldsX);
			bar.Controls.Add(m_NumFieldsY);
			bar.Controls.Add(NewLabel("AF map"));
			bar.Controls.Add(m_ComboAFPattern);
			// a mosaic well gets its fields from its area, not from the counts
			m_NumFieldsX.Enabled = m_NumFieldsY.Enabled = applicationType != EAPPLICATIONTYPE.Mosaic;

			m_View = new Panel();
			m_View.Dock = DockStyle.Fill;
			m_View.BackColor = Color.FromArgb(240, 240, 236);
			m_View.Paint += new PaintEventHandler(OnViewPaint);
			m_View.Resize += delegate { m_View.Invalidate(); };
			m_View.MouseDown += new MouseEventHandler(OnViewMouseDown);
			m_View.MouseMove += new MouseEventHandler(OnViewMouseMove);
			m_View.MouseUp += new MouseEventHandler(OnViewMouseUp);
			m_View.DoubleClick += new EventHandler(OnViewDoubleClick);
			m_View.ContextMenuStrip = CreateContextMenu();
			// the panel draws itself in one go
			typeof(Panel).GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(m_View, true, null);

			m_Status = new Label();
			m_Status.Dock = DockStyle.Bottom;
			m_Status.Height = 20;

			Controls.Add(m_View);
			Controls.Add(bar);
			Controls.Add(m_Status);

			BuildMatrix();
			m_NumWellsX.ValueChanged += delegate { BuildMatrix(); };
			m_NumWellsY.ValueChanged += delegate { BuildMatrix(); };
			m_NumFieldsX.ValueChanged += delegate { BuildMatrix(); };
			m_NumFieldsY.ValueChanged += delegate { BuildMatrix(); };

			m_BlinkTimer.Interval = 500;
			m_BlinkTimer.Tick += delegate { m_BlinkOn = !m_BlinkOn; m_View.Invalidate(); };
		}

		#region Properties
		/// <summary>The fields of the template.</summary>
		public ScanMatrix Matrix { get { return m_Matrix; } }

		/// <summary>How the fields are laid out.</summary>
		public EAPPLICATIONTYPE ApplicationType { get { return m_ApplicationType; } }

		/// <summary>The system the template runs on; chooses its <see cref="IndividualSystemData"/>.</summary>
		public int SystemID
		{
			get { return m_SystemID; }
			set
			{
				m_SystemID = value;
				m_SystemData = IndividualSystemData.ForSystem(value);
			}
		}

		/// <summary>Settings of the current system.</summary>
		public IndividualSystemData IndividualSystemData { get { return m_SystemData; } }

		/// <summary>Type of the current system.</summary>
		public ESYSTEMTYPE SystemType { get; set; }

		/// <summary>Help file shown on F1.</summary>
		public string HelpFile { get; set; }

		/// <summary>The motorized correction ring of the current objective.</summary>
		public MotorizedCorrRing MotorizedCorrRing { get { return m_CorrRing; } }

		/// <summary>Folders of the template.</summary>
		public TemplateFolder Folder { get { return m_Folder; } }

		/// <summary>Answer of the last message box action.</summary>
		public DialogResult MsgDialogResult
		{
			set { m_MsgDialogResult = value; }
		}

		/// <summary>The field being scanned; it blinks in the template.</summary>
		public ScanField BlinkerField
		{
			get { return m_BlinkerField; }
			set
			{
				m_BlinkerField = value ?? m_Matrix.Data[0][0][0][0][0];
				if (!m_BlinkTimer.Enabled)
				{
					m_BlinkTimer.Start();
				}
				m_View.Invalidate();
			}
		}

		/// <summary>Mode of the z drive the field z positions belong to (EZUSEMODE value).</summary>
		public int ZUseMode { get; set; }

		/// <summary>Block id of the autofocus job, 0 for none.</summary>
		public int AutofocusJobID { get; set; }

		/// <summary>Block id of the tracking job.</summary>
		public int TrackingJobID { get; set; }

		/// <summary>Trigger input of the experiment.</summary>
		public int TriggerIN { get; set; }

		/// <summary>Trigger output of the experiment; output trigger 1 until one is chosen.</summary>
		public int TriggerOUT { get; set; } = 4;

		/// <summary>The experiment waits for triggers.</summary>
		public bool EnableTrigger { get; internal set; }

		/// <summary>The drift compensation autofocus is used.</summary>
		public bool EnableDrift { get; internal set; }

		/// <summary>Water is pumped during the experiment.</summary>
		public bool EnablePump { get; internal set; }

		/// <summary>The tracking job is used.</summary>
		public bool EnableTracking { get; internal set; }

		/// <summary>Remote (CAM) control is licensed.</summary>
		internal bool CanDoCAM { get; set; }

		/// <summary>The experiment settings shown for editing.</summary>
		internal object Settings { get { return m_Settings; } }

		public int TriggerRepeatCycles { get { return m_Settings.TriggerRepeatCycles; } }
		/// <summary>Time between the starts of two loops in seconds.</summary>
		public int ExperimenTimeDistance { get { return m_Settings.RepeatTime; } }
		/// <summary>Number of loops of the experiment.</summary>
		public int ExperimentLoopCount { get { return m_Settings.LoopCount; } }
		/// <summary>Pumping time in milliseconds.</summary>
		public int PumpTime { get { return m_Settings.PumpTime; } }
		/// <summary>Wait after pumping in milliseconds.</summary>
		public int PumpDelay { get { return m_Settings.PumpDelay; } }
		/// <summary>Loops between two pumpings.</summary>
		public int PumpRepeatInterval { get { return m_Settings.PumpRepeatInterval; } }
		/// <summary>Loops between two tracking scans.</summary>
		public int TrackRepeatInterval { get { return m_Settings.TrackRepeatInterval; } }
		/// <summary>Loops between two drift compensations.</summary>
		public int DriftRepeatInterval
		{
			get { return m_Settings.DriftRepeatInterval; }
			set { m_Settings.DriftRepeatInterval = value; }
		}
		/// <summary>Slices of the drift compensation autofocus.</summary>
		public int DriftSliceCount { get { return m_Settings.DriftSliceCount; } }
		/// <summary>Scan range of the drift compensation autofocus in micrometers, within the drive limits.</summary>
		public double DriftScanRange
		{
			get { return m_MaxAFRange > 0 ? Math.Min(m_Settings.DriftScanRange, m_MaxAFRange * 1E6) : m_Settings.DriftScanRange; }
		}
		/// <summary>The autofocus result is shifted by <see cref="AutoFocusDzOffset"/>.</summary>
		public bool EnableAutoFocusDZOffset { get { return m_Settings.EnableAutoFocusDZOffset; } }
		/// <summary>Shift of the autofocus result in micrometers.</summary>
		public double AutoFocusDzOffset { get { return m_Settings.AutoFocusDzOffset; } }

		/// <summary>Which fields the focus map is measured at.</summary>
		public AutoFocusPatternMethod AutoFocusPattern
		{
			get { return (AutoFocusPatternMethod)m_ComboAFPattern.SelectedIndex; }
		}

		public int CountOfWellsX { get { return m_Matrix.Data[0].Length; } }
		public int CountOfWellsY { get { return m_Matrix.Data[0][0].Length; } }
		/// <summary>Field columns of a well as set in the template.</summary>
		public int CountOfScanFieldsX { get { return (int)m_NumFieldsX.Value; } }
		/// <summary>Field rows of a well as set in the template.</summary>
		public int CountOfScanFieldsY { get { return (int)m_NumFieldsY.Value; } }

		/// <summary>Number of fields with a job.</summary>
		public int TotalAssignedJobs { get { return m_Matrix.AllFields().Count(f => f.JobId != 0); } }
		/// <summary>Number of fields.</summary>
		public int TotalCountOfFields { get { return m_Matrix.AllFields().Count(); } }

		/// <summary>The chosen scan job is used for the live image.</summary>
		public bool SelectedScanJobIsLiveImage { get; internal set; }
		/// <summary>Block id of the chosen scan job.</summary>
		public uint SelectedScanJobID { get; internal set; }
		internal string SelectedScanJobName { get; private set; }
		internal EJOBTYPE SelectedScanJobType { get; private set; }

		/// <summary>
		/// A remote (CAM) command came in: the template does its part and hands it on to the page.
		/// Without the CAM licence the clients get an error.
		/// </summary>
		public string CAMCommandReceived
		{
			set
			{
				if (InvokeRequired)
				{
					BeginInvoke(new Action<string>(OnCAMCommand), value);
				}
				else
				{
					OnCAMCommand(value);
				}
			}
		}

		/// <summary>
		/// Path of the last exported image batch; a new path is reported to the CAM clients.
		/// </summary>
		public string CAMPathToLastImageBatchSaved
		{
			set
			{
				string path = value ?? string.Empty;
				if (path.Length > 0 && path != m_LastImagePath)
				{
					SendCAMMessage("/inf:imagesaved /relpath:\"" + path + "\"");
				}
				m_LastImagePath = path;
			}
		}
		#endregion

		#region Geometry
		/// <summary>
		/// Sets the grid: start point of the first field, distance of the fields and of the wells (micrometers).
		/// </summary>
		internal void SetGeometry(double startX, double startY, double fieldDistX, double fieldDistY, double wellDistX, double wellDistY)
		{
			m_StartX = startX;
			m_StartY = startY;
			m_FieldDistX = fieldDistX;
			m_FieldDistY = fieldDistY;
			m_WellDistX = wellDistX;
			m_WellDistY = wellDistY;
			UpdatePositions();
		}

		/// <summary>
		/// Sets the size of one image (micrometers), the tile of a mosaic.
		/// </summary>
		internal void SetSingleImageSize(double width, double height)
		{
			m_ImageWidth = Math.Max(1, Math.Abs(width));
			m_ImageHeight = Math.Max(1, Math.Abs(height));
			if (m_ApplicationType == EAPPLICATIONTYPE.Mosaic)
			{
				BuildMatrix();
			}
		}

		/// <summary>
		/// Sets the rotation of the scan fields in degrees (marked fields keep their own).
		/// </summary>
		internal void SetScanFieldRotation(double angle)
		{
			m_Rotation = angle;
			UpdatePositions();
		}

		/// <summary>
		/// Builds the fields anew from the counts (or the mosaic areas); the jobs and marks of
		/// fields that still exist are kept.
		/// </summary>
		private void BuildMatrix()
		{
			int wellsX = (int)m_NumWellsX.Value;
			int wellsY = (int)m_NumWellsY.Value;
			ScanField[][][][][] data = new ScanField[1][][][][];
			ScanWell[][][] wells = new ScanWell[1][][];
			data[0] = new ScanField[wellsX][][][];
			wells[0] = new ScanWell[wellsX][];
			for (int u = 0; u < wellsX; u++)
			{
				data[0][u] = new ScanField[wellsY][][];
				wells[0][u] = new ScanWell[wellsY];
				for (int v = 0; v < wellsY; v++)
				{
					ScanWell old = OldWell(u, v);
					ScanWell well = new ScanWell(CountOfScanFieldsX, CountOfScanFieldsY);
					if (old != null && old.MosaicDefined)
					{
						well.MosaicStartX = old.MosaicStartX;
						well.MosaicStartY = old.MosaicStartY;
						well.MosaicEndX = old.MosaicEndX;
						well.MosaicEndY = old.MosaicEndY;
						well.MosaicDefined = true;
					}
					if (m_ApplicationType == EAPPLICATIONTYPE.Mosaic && well.MosaicDefined)
					{
						well.XCountOfFields = TileCount(well.MosaicEndX - well.MosaicStartX, m_ImageWidth);
						well.YCountOfFields = TileCount(well.MosaicEndY - well.MosaicStartY, m_ImageHeight);
					}
					wells[0][u][v] = well;
					data[0][u][v] = new ScanField[well.XCountOfFields][];
					for (int x = 0; x < well.XCountOfFields; x++)
					{
						data[0][u][v][x] = new ScanField[well.YCountOfFields];
						for (int y = 0; y < well.YCountOfFields; y++)
						{
							data[0][u][v][x][y] = OldField(u, v, x, y) ?? new ScanField(1, u + 1, v + 1, x + 1, y + 1);
						}
					}
				}
			}
			m_Matrix = new ScanMatrix(data, wells);
			m_BlinkerField = data[0][0][0][0][0];
			m_CamFields.RemoveAll(c => !ScanFieldExists(0, c.CScanField.WellX - 1, c.CScanField.WellY - 1, c.CScanField.FieldX - 1, c.CScanField.FieldY - 1)
				|| m_Matrix.Data[0][c.CScanField.WellX - 1][c.CScanField.WellY - 1][c.CScanField.FieldX - 1][c.CScanField.FieldY - 1] != c.CScanField);
			ApplyAutoFocusPattern();
			UpdatePositions();
		}

		private ScanWell OldWell(int u, int v)
		{
			return m_Matrix != null && u < m_Matrix.Well[0].Length && v < m_Matrix.Well[0][u].Length ? m_Matrix.Well[0][u][v] : null;
		}

		private ScanField OldField(int u, int v, int x, int y)
		{
			return m_Matrix != null && ScanFieldExists(0, u, v, x, y) ? m_Matrix.Data[0][u][v][x][y] : null;
		}

		/// <summary>
		/// Number of tiles of the given size that cover a length, at least one.
		/// </summary>
		private static int TileCount(double length, double tile)
		{
			return Math.Min(100, (int)Math.Ceiling(Math.Abs(length) / tile - 1E-9) + 1);
		}

		/// <summary>
		/// Computes the stage positions of all fields that are not marked by hand and checks them
		/// against the drive limits.
		/// </summary>
		private void UpdatePositions()
		{
			for (int u = 0; u < m_Matrix.Data[0].Length; u++)
			{
				for (int v = 0; v < m_Matrix.Data[0][u].Length; v++)
				{
					ScanWell well = m_Matrix.Well[0][u][v];
					bool mosaic = m_ApplicationType == EAPPLICATIONTYPE.Mosaic && well.MosaicDefined;
					double originX = mosaic ? well.MosaicStartX : m_StartX + u * m_WellDistX;
					double originY = mosaic ? well.MosaicStartY : m_StartY + v * m_WellDistY;
					double stepX = mosaic ? (well.MosaicEndX < well.MosaicStartX ? -m_ImageWidth : m_ImageWidth) : m_FieldDistX;
					double stepY = mosaic ? (well.MosaicEndY < well.MosaicStartY ? -m_ImageHeight : m_ImageHeight) : m_FieldDistY;
					for (int x = 0; x < well.XCountOfFields; x++)
					{
						for (int y = 0; y < well.YCountOfFields; y++)
						{
							ScanField field = m_Matrix.Data[0][u][v][x][y];
							if (!field.Marked)
							{
								field.FieldXCoordinate = (originX + x * stepX) * 1E-6;
								field.FieldYCoordinate = (originY + y * stepY) * 1E-6;
								field.FieldRotation = m_Rotation;
							}
							field.OutOfRange = field.FieldXCoordinate < m_MinX || field.FieldXCoordinate > m_MaxX
								|| field.FieldYCoordinate < m_MinY || field.FieldYCoordinate > m_MaxY;
						}
					}
				}
			}
			UpdateView();
		}

		/// <summary>
		/// Sets the moving range of the stage (meters); fields outside are not scanned.
		/// </summary>
		public void SetDriveMovingRangeLimits(double minX, double maxX, double minY, double maxY, double minZ, double maxZ)
		{
			m_MinX = minX;
			m_MaxX = maxX;
			m_MinY = minY;
			m_MaxY = maxY;
			UpdatePositions();
		}

		/// <summary>
		/// Whether the field exists (indexes from 0).
		/// </summary>
		public bool ScanFieldExists(int slide, int wellX, int wellY, int fieldX, int fieldY)
		{
			ScanField[][][][][] data = m_Matrix.Data;
			return slide >= 0 && slide < data.Length
				&& wellX >= 0 && wellX < data[slide].Length
				&& wellY >= 0 && wellY < data[slide][wellX].Length
				&& fieldX >= 0 && fieldX < data[slide][wellX][wellY].Length
				&& fieldY >= 0 && fieldY < data[slide][wellX][wellY][fieldX].Length;
		}

		/// <summary>
		/// A position marked in the live image (stage position in meters, angle in degrees): the next
		/// field that is not marked yet takes it over.
		/// </summary>
		internal void MarkPosition(double x, double y, double z, double angle)
		{
			ScanField field = m_Matrix.AllFields().FirstOrDefault(f => !f.Marked);
			if (field == null)
			{
				return;
			}
			field.FieldXCoordinate = x;
			field.FieldYCoordinate = y;
			field.FieldZCoordinate = z;
			field.FieldRotation = angle;
			field.Marked = true;
			UpdatePositions();
		}

		/// <summary>
		/// The user clicked into the live image at the given stage position (meters, degrees).
		/// With <paramref name="markField"/> the position becomes the next field, with
		/// <paramref name="selectField"/> the field nearest to it is selected.
		/// </summary>
		public void OnLiveImageMouseClick(double x, double y, double z, double angle, bool markField, bool selectField)
		{
			if (markField)
			{
				MarkPosition(x, y, z, angle);
			}
			if (selectField)
			{
				ScanField nearest = m_Matrix.AllFields().OrderBy(f => Math.Pow(f.FieldXCoordinate - x, 2) + Math.Pow(f.FieldYCoordinate - y, 2)).First();
				AllScanFieldSelections(false);
				nearest.Selected = true;
				UpdateView();
			}
		}

		/// <summary>
		/// Sets the mosaic area of a well or of all wells of a slide (micrometers).
		/// </summary>
		private void SetMosaic(int slide, int u, int v, Action<ScanWell> set)
		{
			if (slide != 0)
			{
				return;
			}
			List<Point> changed = new List<Point>();
			for (int wu = 0; wu < CountOfWellsX; wu++)
			{
				for (int wv = 0; wv < CountOfWellsY; wv++)
				{
					if ((u < 0 || u == wu) && (v < 0 || v == wv))
					{
						ScanWell well = m_Matrix.Well[0][wu][wv];
						if (!well.MosaicDefined)
						{
							well.MosaicStartX = well.MosaicEndX = m_StartX + wu * m_WellDistX;
							well.MosaicStartY = well.MosaicEndY = m_StartY + wv * m_WellDistY;
							well.MosaicDefined = true;
						}
						set(well);
						changed.Add(new Point(wu, wv));
					}
				}
			}
			BuildMatrix();
			foreach (Point well in changed)
			{
				if (MosaicChanged != null)
				{
					MosaicChanged(well.X, well.Y);
				}
			}
		}

		public void MosaicCalibrationImageStartXToWell(int slide, int u, int v, double value) { SetMosaic(slide, u, v, w => w.MosaicStartX = value); }
		public void MosaicCalibrationImageStartYToWell(int slide, int u, int v, double value) { SetMosaic(slide, u, v, w => w.MosaicStartY = value); }
		public void MosaicCalibrationImageEndXToWell(int slide, int u, int v, double value) { SetMosaic(slide, u, v, w => w.MosaicEndX = value); }
		public void MosaicCalibrationImageEndYToWell(int slide, int u, int v, double value) { SetMosaic(slide, u, v, w => w.MosaicEndY = value); }
		public void MosaicCalibrationImageStartXToAllWells(int slide, double value) { SetMosaic(slide, -1, -1, w => w.MosaicStartX = value); }
		public void MosaicCalibrationImageStartYToAllWells(int slide, double value) { SetMosaic(slide, -1, -1, w => w.MosaicStartY = value); }
		public void MosaicCalibrationImageEndXToAllWells(int slide, double value) { SetMosaic(slide, -1, -1, w => w.MosaicEndX = value); }
		public void MosaicCalibrationImageEndYToAllWells(int slide, double value) { SetMosaic(slide, -1, -1, w => w.MosaicEndY = value); }

		/// <summary>
		/// The fields of the calibration scan: the first and the last tile of every well with a
		/// mosaic area and a job, so that their overlap can be checked.
		/// </summary>
		public ICollection<ScanField> GetMosaicCalibrationFields()
		{
			List<ScanField> fields = new List<ScanField>();
			for (int u = 0; u < CountOfWellsX; u++)
			{
				for (int v = 0; v < CountOfWellsY; v++)
				{
					ScanWell well = m_Matrix.Well[0][u][v];
					ScanField first = m_Matrix.Data[0][u][v][0][0];
					ScanField last = m_Matrix.Data[0][u][v][well.XCountOfFields - 1][well.YCountOfFields - 1];
					if (well.MosaicDefined && first.JobId != 0)
					{
						fields.Add(first);
						if (last != first)
						{
							fields.Add(last);
						}
					}
				}
			}
			return fields;
		}
		#endregion

		#region Z positions and autofocus
		/// <summary>
		/// The fields' z positions now belong to another z drive.
		/// </summary>
		public void ZUseModeChanged(EZUSEMODE mode)
		{
			ZUseMode = (int)mode;
		}

		/// <summary>
		/// Shifts the z position of all fields (micrometers).
		/// </summary>
		public void MatrixAddZOffsetToAllFields(double offset)
		{
			foreach (ScanField field in m_Matrix.AllFields())
			{
				field.FieldZCoordinate += offset * 1E-6;
			}
		}

		/// <summary>
		/// Sets the z position of all fields (meters).
		/// </summary>
		public void MatrixSetZPositionForAllFields(double z)
		{
			foreach (ScanField field in m_Matrix.AllFields())
			{
				field.FieldZCoordinate = z;
			}
		}

		/// <summary>
		/// Whether the autofocus job is a high speed autofocus.
		/// </summary>
		public void AutoFocusIsHighSpeed(bool highSpeed)
		{
			m_AFHighSpeed = highSpeed;
			UpdateView();
		}

		/// <summary>
		/// Range (meters) the autofocus may search in; limits the drift compensation range.
		/// </summary>
		public void AutoFocusDriveLimits(double min, double max)
		{
			m_MaxAFRange = Math.Max(min, max);
		}

		/// <summary>
		/// Answer to <see cref="EMatrixAction.GetStagePosition"/>: the selected fields are set to the
		/// stage position (one field in x, y and z, several in z only).
		/// </summary>
		public void CurrentStagePosition(StagePosition position)
		{
			List<ScanField> selected = SelectedFields();
			foreach (ScanField field in selected)
			{
				if (selected.Count == 1)
				{
					field.FieldXCoordinate = position.XPosition;
					field.FieldYCoordinate = position.YPosition;
					field.Marked = true;
				}
				field.FieldZCoordinate = position.ZPosition;
			}
			UpdatePositions();
		}

		private void ApplyAutoFocusPattern()
		{
			if (m_Matrix == null)
			{
				return;
			}
			bool grid = AutoFocusPattern == AutoFocusPatternMethod.WellGrid || AutoFocusPattern == AutoFocusPatternMethod.OverWellBorderGrid;
			foreach (ScanField field in m_Matrix.AllFields())
			{
				if (grid)
				{
					field.Indicator = ScanFieldIndicator.Autofocus;
				}
				else if (field.Indicator == ScanFieldIndicator.Autofocus && !field.Marked)
				{
					field.Indicator = ScanFieldIndicator.None;
				}
			}
			UpdateView();
		}
		#endregion

		#region Jobs and selection
		/// <summary>
		/// Selects or deselects all fields.
		/// </summary>
		public void AllScanFieldSelections(bool select)
		{
			foreach (ScanField field in m_Matrix.AllFields())
			{
				field.Selected = select;
			}
			UpdateView();
		}

		/// <summary>
		/// Adds the fields of a job to the selection.
		/// </summary>
		public void SelectFieldsOfJob(string jobName)
		{
			foreach (ScanField field in m_Matrix.AllFields().Where(f => f.JobName == jobName))
			{
				field.Selected = true;
			}
			UpdateView();
		}

		/// <summary>
		/// Takes the jobs from the selected fields.
		/// </summary>
		public void DeleteAllJobsFromSelectedFields()
		{
			foreach (ScanField field in SelectedFields())
			{
				field.JobId = 0;
				field.JobName = NoJobAssigned;
			}
			UpdateView();
		}

		/// <summary>
		/// Gives the selected fields a job.
		/// </summary>
		/// <param name="patternPath">Pattern file of the job (not used by the template).</param>
		/// <param name="jobName">Name of the job.</param>
		/// <param name="jobId">Block id of the job.</param>
		public void AssignJobToSelectedFields(string patternPath, string jobName, int jobId)
		{
			foreach (ScanField field in SelectedFields())
			{
				field.JobId = jobId;
				field.JobName = jobName;
			}
			UpdateView();
		}

		/// <summary>
		/// The job names of all fields, each once (fields without job give <see cref="NoJobAssigned"/>).
		/// </summary>
		public List<string> GetAssignedJobs()
		{
			return m_Matrix.AllFields().Select(f => f.JobName).Distinct().ToList();
		}

		/// <summary>
		/// Whether any field has a job.
		/// </summary>
		public bool IsJobAssigned()
		{
			return m_Matrix.AllFields().Any(f => f.JobId != 0);
		}

		/// <summary>
		/// Answer to <see cref="EMatrixAction.GetJobIDName"/>: the fields of the job get its name.
		/// </summary>
		public void JobIDName(int jobId, string name)
		{
			RenameBlockID((uint)jobId, name);
		}

		/// <summary>
		/// A job was renamed.
		/// </summary>
		public void RenameBlockID(uint blockId, string name)
		{
			foreach (ScanField field in m_Matrix.AllFields().Where(f => f.JobId != 0 && (uint)f.JobId == blockId))
			{
				field.JobName = name;
			}
			UpdateView();
		}

		/// <summary>
		/// The jobs got new block ids (after a pattern was loaded); the fields follow.
		/// </summary>
		public void ReplaceBlockIDs(ref uint[] oldBlockIDs, ref uint[] newBlockIDs, ref string[] newBlockNames)
		{
			Dictionary<uint, int> index = new Dictionary<uint, int>();
			for (int i = 0; i < oldBlockIDs.Length; i++)
			{
				index[oldBlockIDs[i]] = i;
			}
			int found;
			foreach (ScanField field in m_Matrix.AllFields().Where(f => f.JobId != 0 && index.TryGetValue((uint)f.JobId, out found)))
			{
				int i = index[(uint)field.JobId];
				field.JobId = (int)newBlockIDs[i];
				field.JobName = newBlockNames[i];
			}
			if (AutofocusJobID != 0 && index.TryGetValue((uint)AutofocusJobID, out found))
			{
				AutofocusJobID = (int)newBlockIDs[found];
			}
			if (TrackingJobID != 0 && index.TryGetValue((uint)TrackingJobID, out found))
			{
				TrackingJobID = (int)newBlockIDs[found];
			}
			UpdateView();
		}

		/// <summary>
		/// The jobs of the pattern editor; fields whose job is gone lose it.
		/// </summary>
		public void SetJobIDData(CurrentJobData[] jobs)
		{
			m_Jobs = jobs ?? new CurrentJobData[0];
			foreach (ScanField field in m_Matrix.AllFields().Where(f => f.JobId != 0 && !m_Jobs.Any(j => j.JobID == (uint)f.JobId)))
			{
				field.JobId = 0;
				field.JobName = NoJobAssigned;
			}
			UpdateView();
		}

		/// <summary>
		/// The job chosen in the pattern editor becomes the chosen scan job of the template.
		/// </summary>
		public void UpdateJobListInMatrixApp(int jobId, string name, EJOBTYPE type)
		{
			SelectedScanJobID = (uint)jobId;
			SelectedScanJobName = name;
			SelectedScanJobType = type;
			UpdateView();
		}

		/// <summary>
		/// The last loop took the given time (seconds); a shorter repeat time is raised to it.
		/// </summary>
		/// <returns>Whether the repeat time changed.</returns>
		internal bool EnsureRepeatTime(int loopTime)
		{
			if (loopTime <= m_Settings.RepeatTime)
			{
				return false;
			}
			m_Settings.RepeatTime = loopTime;
			return true;
		}

		/// <summary>
		/// Chooses the scan job for the live image and tells the page.
		/// </summary>
		internal void SelectScanJob(uint jobId, string name, bool forLiveImage)
		{
			SelectedScanJobID = jobId;
			SelectedScanJobName = name;
			SelectedScanJobIsLiveImage = forLiveImage;
			MatrixActionArgs args = new MatrixActionArgs(EMatrixAction.ScanJobSelected);
			args.MatrixActionData.OnScanJobSelected = new ScanJobSelection { JobName = name, ActivatedForLiveImage = forLiveImage };
			RaiseAction(args);
			UpdateView();
		}

		private List<ScanField> SelectedFields()
		{
			return m_Matrix.AllFields().Where(f => f.Selected).ToList();
		}
		#endregion

		#region CAM
		/// <summary>
		/// The fields of the remote position list.
		/// </summary>
		public ICollection<CAMScanField> GetCamScanFieldList()
		{
			return new List<CAMScanField>(m_CamFields);
		}

		public void SendCAMScanStart()
		{
			m_ScanStarted = true;
			SendCAMMessage("/inf:scanstart");
		}

		/// <summary>
		/// Reports the end of a scan that was started.
		/// </summary>
		public void SendCAMScanFinished()
		{
			if (m_ScanStarted)
			{
				m_ScanStarted = false;
				SendCAMMessage("/inf:scanfinished");
			}
		}

		public void SendCAMScanPause()
		{
			SendCAMMessage("/inf:scanpause");
		}

		public void SendCAMCurrentLoopStatus(int loop)
		{
			SendCAMMessage("/inf:loop /loop:" + loop.ToString(m_Culture));
		}

		public void SendCAMCurrentFCSCountRate(int countsPerSecond, int countsPerSecond2, double countsPerMolecule, double countsPerMolecule2)
		{
			SendCAMMessage(string.Format(m_Culture, "/inf:fcs /cps:{0} /cps2:{1} /cpm:{2} /cpm2:{3}", countsPerSecond, countsPerSecond2, countsPerMolecule, countsPerMolecule2));
		}

		/// <summary>
		/// The matrix application is closed.
		/// </summary>
		public void LASAFMatrixApplicationClose()
		{
			m_BlinkTimer.Stop();
			SendCAMMessage("/inf:closed");
		}

		/// <summary>
		/// Sends a message of this template to the CAM clients (only with the CAM licence).
		/// </summary>
		internal void SendCAMMessage(string message)
		{
			if (!CanDoCAM)
			{
				return;
			}
			MatrixActionArgs args = new MatrixActionArgs(EMatrixAction.CAMCommand);
			args.MatrixActionData.OnCAMCommand = new CAMCommand(ECAMCOMMANDTYPE.UpdateClientApplicationStates,
				string.Format(m_Culture, "/app:matrix /sys:{0} {1}", m_SystemID, message));
			RaiseAction(args);
		}

		private void OnCAMCommand(string text)
		{
			CAMCommand command = CAMCommand.Parse(text);
			if (!CanDoCAM)
			{
				command = new CAMCommand(ECAMCOMMANDTYPE.UpdateClientApplicationStates, "/err no CAM license " + command.ToSend);
			}

			switch (command.ToDo)
			{
				case ECAMCOMMANDTYPE.AddPositionsToList:
					ScanField field = FindField(command.AddToListObject.Slide, command.AddToListObject.WellX, command.AddToListObject.WellY, command.AddToListObject.FieldX, command.AddToListObject.FieldY);
					if (field == null)
					{
						command.ToSend = "/err field not found " + command.ToSend;
					}
					else
					{
						m_CamFields.Add(new CAMScanField(field, command.AddToListObject));
					}
					break;
				case ECAMCOMMANDTYPE.RemoveFields:
					CAMAddToListObject remove = command.AddToListObject;
					m_CamFields.RemoveAll(c => !command.Has("fieldx") || (c.CScanField.WellX == remove.WellX && c.CScanField.WellY == remove.WellY
						&& c.CScanField.FieldX == remove.FieldX && c.CScanField.FieldY == remove.FieldY));
					break;
				case ECAMCOMMANDTYPE.EnableScanField:
					CAMEnableScanFieldObject enable = command.EnableScanFieldListObject;
					ScanField enabledField = FindField(enable.Slide, enable.WellX, enable.WellY, enable.FieldX, enable.FieldY);
					if (enabledField != null)
					{
						enabledField.Enabled = enable.FieldEnabled;
						UpdateView();
					}
					break;
				case ECAMCOMMANDTYPE.SetAutofocusOffset:
					m_Settings.EnableAutoFocusDZOffset = true;
					m_Settings.AutoFocusDzOffset = command.Double("value");
					break;
				case ECAMCOMMANDTYPE.LoadMap:
					if (command.Text("file").Length > 0)
					{
						LoadTemplate(command.Text("file"));
					}
					break;
				case ECAMCOMMANDTYPE.GetStatus:
					command.ToSend = string.Format(m_Culture, "/app:matrix /sys:{0} /inf:status /scanning:{1} /assigned:{2} /total:{3} /camlist:{4}",
						m_SystemID, m_ScanStarted ? 1 : 0, TotalAssignedJobs, TotalCountOfFields, m_CamFields.Count);
					break;
			}

			MatrixActionArgs args = new MatrixActionArgs(EMatrixAction.CAMCommand);
			args.MatrixActionData.OnCAMCommand = command;
			RaiseAction(args);
		}

		/// <summary>
		/// The field at the given places (from 1; a slide of 0 is the first slide), or null.
		/// </summary>
		private ScanField FindField(int slide, int wellX, int wellY, int fieldX, int fieldY)
		{
			int s = Math.Max(slide, 1) - 1;
			return ScanFieldExists(s, wellX - 1, wellY - 1, fieldX - 1, fieldY - 1) ? m_Matrix.Data[s][wellX - 1][wellY - 1][fieldX - 1][fieldY - 1] : null;
		}
		#endregion

		#region Actions
		private void RaiseAction(MatrixActionArgs args)
		{
			if (ActionEvent != null)
			{
				ActionEvent(this, args);
			}
		}

		/// <summary>
		/// Asks the page to show a message box and returns the answer.
		/// </summary>
		private DialogResult ShowMessage(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			m_MsgDialogResult = DialogResult.None;
			MatrixActionArgs args = new MatrixActionArgs(EMatrixAction.MsgBox);
			args.MatrixActionData.OnMessageBox = new MessageBoxData { Text = text, Caption = "Matrix Screener", MsgBoxButtons = buttons, MsgBoxIcon = icon };
			RaiseAction(args);
			return m_MsgDialogResult;
		}

		/// <summary>
		/// Switches the selected fields on or off and tells the page which fields changed.
		/// </summary>
		private void SetSelectedEnabled(bool enabled)
		{
			MatrixActionArgs args = new MatrixActionArgs(EMatrixAction.ScanFieldsEnabledUpdate);
			foreach (ScanField field in SelectedFields().Where(f => f.Enabled != enabled))
			{
				field.Enabled = enabled;
				args.MatrixActionData.OnScanFieldsEnabledStatusChanged.Add(field);
			}
			UpdateView();
			if (args.MatrixActionData.OnScanFieldsEnabledStatusChanged.Count > 0)
			{
				RaiseAction(args);
			}
		}

		/// <summary>
		/// Asks the page to move the stage to the selected field.
		/// </summary>
		private void MoveToSelectedField()
		{
			ScanField field = SelectedFields().FirstOrDefault();
			if (field == null)
			{
				return;
			}
			bool rotated = m_ApplicationType == EAPPLICATIONTYPE.MarkAndFind;
			MatrixActionArgs args = new MatrixActionArgs(rotated ? EMatrixAction.MoveToXYZAPosition : EMatrixAction.MoveToXYZPosition);
			StagePosition position = new StagePosition { XPosition = field.FieldXCoordinate * 1E6, YPosition = field.FieldYCoordinate * 1E6, ZPosition = field.FieldZCoordinate, Angle = field.FieldRotation };
			if (rotated)
			{
				args.MatrixActionData.OnMoveToXYZAPosition = position;
			}
			else
			{
				args.MatrixActionData.OnMoveToXYZPosition = position;
			}
			RaiseAction(args);
		}

		/// <summary>
		/// Toggles a mark on the selected fields: set on all when one of them lacks it, else taken away.
		/// </summary>
		private void ToggleMark(Func<ScanField, bool> get, Action<ScanField, bool> set)
		{
			List<ScanField> selected = SelectedFields();
			bool value = selected.Any(f => !get(f));
			foreach (ScanField field in selected)
			{
				set(field, value);
			}
			UpdateView();
		}
		#endregion

		#region Save and load
		private void OnSaveClick(object sender, EventArgs e)
		{
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.Filter = "Matrix template (*.xml)|*.xml";
				dialog.InitialDirectory = m_Folder.MediaPath ?? string.Empty;
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					SaveTemplate(dialog.FileName);
				}
			}
		}

		private void OnLoadClick(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = "Matrix template (*.xml)|*.xml";
				dialog.InitialDirectory = m_Folder.MediaPath ?? string.Empty;
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					LoadTemplate(dialog.FileName);
				}
			}
		}

		/// <summary>
		/// Writes the template (counts, fields with jobs and marks) and asks the page to save the pattern.
		/// </summary>
		internal void SaveTemplate(string path)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement("ScanningTemplate");
			doc.AppendChild(root);
			root.SetAttribute("WellsX", CountOfWellsX.ToString(m_Culture));
			root.SetAttribute("WellsY", CountOfWellsY.ToString(m_Culture));
			root.SetAttribute("FieldsX", CountOfScanFieldsX.ToString(m_Culture));
			root.SetAttribute("FieldsY", CountOfScanFieldsY.ToString(m_Culture));
			root.SetAttribute("AFPattern", AutoFocusPattern.ToString());
			root.SetAttribute("AFJobID", AutofocusJobID.ToString(m_Culture));
			root.SetAttribute("TrackingJobID", TrackingJobID.ToString(m_Culture));
			foreach (ScanField field in m_Matrix.AllFields())
			{
				XmlElement element = doc.CreateElement("Field");
				element.SetAttribute("WellX", field.WellX.ToString(m_Culture));
				element.SetAttribute("WellY", field.WellY.ToString(m_Culture));
				element.SetAttribute("FieldX", field.FieldX.ToString(m_Culture));
				element.SetAttribute("FieldY", field.FieldY.ToString(m_Culture));
				element.SetAttribute("Enabled", field.Enabled ? "1" : "0");
				element.SetAttribute("JobID", field.JobId.ToString(m_Culture));
				element.SetAttribute("JobName", field.JobName);
				element.SetAttribute("Z", field.FieldZCoordinate.ToString("R", m_Culture));
				element.SetAttribute("Flags", string.Format(m_Culture, "{0}{1}{2}{3}", field.IsDriftCompensationField ? "D" : "", field.IsTrackingField ? "T" : "",
					field.IsPumpScanField ? "P" : "", field.Indicator == ScanFieldIndicator.Autofocus ? "A" : ""));
				if (field.Marked)
				{
					element.SetAttribute("X", field.FieldXCoordinate.ToString("R", m_Culture));
					element.SetAttribute("Y", field.FieldYCoordinate.ToString("R", m_Culture));
					element.SetAttribute("Rotation", field.FieldRotation.ToString("R", m_Culture));
				}
				root.AppendChild(element);
			}
			doc.Save(path);

			MatrixActionArgs args = new MatrixActionArgs(EMatrixAction.SaveMap);
			args.MatrixActionData.OnSave = path;
			RaiseAction(args);
		}

		/// <summary>
		/// Reads a template written by <see cref="SaveTemplate"/>, asks the page to load the pattern
		/// and asks for the names of the jobs.
		/// </summary>
		internal void LoadTemplate(string path)
		{
			XmlDocument doc = new XmlDocument();
			try
			{
				doc.Load(path);
			}
			catch (Exception e)
			{
				ShowMessage("The template " + path + " could not be read: " + e.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			XmlElement root = doc.DocumentElement;
			m_Matrix = null;
			m_NumWellsX.Value = Clamp(m_NumWellsX, root.GetAttribute("WellsX"));
			m_NumWellsY.Value = Clamp(m_NumWellsY, root.GetAttribute("WellsY"));
			m_NumFieldsX.Value = Clamp(m_NumFieldsX, root.GetAttribute("FieldsX"));
			m_NumFieldsY.Value = Clamp(m_NumFieldsY, root.GetAttribute("FieldsY"));
			AutoFocusPatternMethod pattern;
			if (Enum.TryParse(root.GetAttribute("AFPattern"), out pattern))
			{
				m_ComboAFPattern.SelectedIndex = (int)pattern;
			}
			BuildMatrix();
			AutofocusJobID = ReadInt(root, "AFJobID");
			TrackingJobID = ReadInt(root, "TrackingJobID");

			foreach (XmlElement element in root.GetElementsByTagName("Field"))
			{
				ScanField field = FindField(1, ReadInt(element, "WellX"), ReadInt(element, "WellY"), ReadInt(element, "FieldX"), ReadInt(element, "FieldY"));
				if (field == null)
				{
					continue;
				}
				string flags = element.GetAttribute("Flags");
				field.Enabled = element.GetAttribute("Enabled") != "0";
				field.JobId = ReadInt(element, "JobID");
				field.JobName = field.JobId != 0 ? element.GetAttribute("JobName") : NoJobAssigned;
				field.FieldZCoordinate = ReadDouble(element, "Z");
				field.IsDriftCompensationField = flags.Contains("D");
				field.IsTrackingField = flags.Contains("T");
				field.IsPumpScanField = flags.Contains("P");
				field.Indicator = flags.Contains("A") ? ScanFieldIndicator.Autofocus : ScanFieldIndicator.None;
				if (element.HasAttribute("X"))
				{
					field.FieldXCoordinate = ReadDouble(element, "X");
					field.FieldYCoordinate = ReadDouble(element, "Y");
					field.FieldRotation = ReadDouble(element, "Rotation");
					field.Marked = true;
				}
			}
			UpdatePositions();

			MatrixActionArgs args = new MatrixActionArgs(EMatrixAction.LoadMap);
			args.MatrixActionData.OnLoad = path;
			RaiseAction(args);

			foreach (int jobId in m_Matrix.AllFields().Where(f => f.JobId != 0).Select(f => f.JobId).Distinct().ToList())
			{
				MatrixActionArgs ask = new MatrixActionArgs(EMatrixAction.GetJobIDName);
				ask.MatrixActionData.OnGetJobIDName = jobId;
				RaiseAction(ask);
			}
		}

		private static int ReadInt(XmlElement element, string name)
		{
			int value;
			return int.TryParse(element.GetAttribute(name), NumberStyles.Integer, m_Culture, out value) ? value : 0;
		}

		private static double ReadDouble(XmlElement element, string name)
		{
			double value;
			return double.TryParse(element.GetAttribute(name), NumberStyles.Float, m_Culture, out value) ? value : 0;
		}

		private static decimal Clamp(NumericUpDown control, string text)
		{
			decimal value;
			if (!decimal.TryParse(text, NumberStyles.Integer, m_Culture, out value))
			{
				return control.Value;
			}
			return Math.Max(control.Minimum, Math.Min(control.Maximum, value));
		}
		#endregion

		#region View
		private ContextMenuStrip CreateContextMenu()
		{
			ContextMenuStrip menu = new ContextMenuStrip();
			menu.Items.Add("Select all", null, delegate { AllScanFieldSelections(true); });
			menu.Items.Add("Enable selected fields", null, delegate { SetSelectedEnabled(true); });
			menu.Items.Add("Disable selected fields", null, delegate { SetSelectedEnabled(false); });
			menu.Items.Add("Remove jobs from selected fields", null, delegate
			{
				if (ShowMessage("Remove the jobs from the selected fields?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					DeleteAllJobsFromSelectedFields();
				}
			});
			menu.Items.Add(new ToolStripSeparator());
			menu.Items.Add("Autofocus point", null, delegate { ToggleMark(f => f.Indicator == ScanFieldIndicator.Autofocus, (f, on) => { f.Indicator = on ? ScanFieldIndicator.Autofocus : ScanFieldIndicator.None; }); });
			menu.Items.Add("Drift compensation field", null, delegate { ToggleMark(f => f.IsDriftCompensationField, (f, on) => { f.IsDriftCompensationField = on; }); });
			ToolStripItem tracking = menu.Items.Add("Tracking field", null, delegate { ToggleMark(f => f.IsTrackingField, (f, on) => { f.IsTrackingField = on; }); });
			// tracking fields only where the tracking is switched on
			menu.Opening += delegate { tracking.Enabled = EnableTracking; };
			menu.Items.Add("Pump field", null, delegate { ToggleMark(f => f.IsPumpScanField, (f, on) => { f.IsPumpScanField = on; }); });
			menu.Items.Add(new ToolStripSeparator());
			menu.Items.Add("Learn stage position", null, delegate
			{
				MatrixActionArgs args = new MatrixActionArgs(EMatrixAction.GetStagePosition);
				args.MatrixActionData.OnGetStagePosition = new StagePosition();
				RaiseAction(args);
			});
			menu.Items.Add("Move to field", null, delegate { MoveToSelectedField(); });
			menu.Items.Add(new ToolStripSeparator());
			menu.Items.Add("Save template...", null, new EventHandler(OnSaveClick));
			menu.Items.Add("Load template...", null, new EventHandler(OnLoadClick));
			return menu;
		}

		private void UpdateView()
		{
			if (m_Matrix == null)
			{
				return;
			}
			m_Status.Text = string.Format(m_Culture, "{0} assigned / {1} total | scan job: {2}{3}", TotalAssignedJobs, TotalCountOfFields,
				SelectedScanJobName ?? "-", m_AFHighSpeed ? " | high speed autofocus" : string.Empty);
			m_View.Invalidate();
		}

		private void OnViewPaint(object sender, PaintEventArgs e)
		{
			m_FieldRects.Clear();
			Rectangle area = Rectangle.Inflate(m_View.ClientRectangle, -4, -4);
			int wellsX = CountOfWellsX;
			int wellsY = CountOfWellsY;
			float wellWidth = (float)area.Width / wellsX;
			float wellHeight = (float)area.Height / wellsY;
			using (Font font = new Font(FontFamily.GenericSansSerif, 7f))
			{
				for (int u = 0; u < wellsX; u++)
				{
					for (int v = 0; v < wellsY; v++)
					{
						RectangleF wellRect = new RectangleF(area.X + u * wellWidth, area.Y + v * wellHeight, wellWidth - 3, wellHeight - 3);
						e.Graphics.DrawRectangle(Pens.DimGray, wellRect.X, wellRect.Y, wellRect.Width, wellRect.Height);
						ScanWell well = m_Matrix.Well[0][u][v];
						float fieldWidth = (wellRect.Width - 2) / well.XCountOfFields;
						float fieldHeight = (wellRect.Height - 2) / well.YCountOfFields;
						for (int x = 0; x < well.XCountOfFields; x++)
						{
							for (int y = 0; y < well.YCountOfFields; y++)
							{
								ScanField field = m_Matrix.Data[0][u][v][x][y];
								Rectangle rect = Rectangle.Round(new RectangleF(wellRect.X + 1 + x * fieldWidth, wellRect.Y + 1 + y * fieldHeight, Math.Max(1, fieldWidth - 1), Math.Max(1, fieldHeight - 1)));
								m_FieldRects.Add(new KeyValuePair<Rectangle, ScanField>(rect, field));
								DrawField(e.Graphics, font, rect, field);
							}
						}
					}
				}
			}
			if (m_Dragging)
			{
				e.Graphics.DrawRectangle(Pens.Blue, m_DragRect);
			}
		}

		private void DrawField(Graphics graphics, Font font, Rectangle rect, ScanField field)
		{
			Color color = !field.Enabled ? Color.LightGray
				: field.JobId != 0 ? m_JobColors[Math.Abs(field.JobId) % m_JobColors.Length] : Color.White;
			if (field == m_BlinkerField && m_BlinkOn)
			{
				color = Color.Red;
			}
			using (Brush brush = new SolidBrush(color))
			{
				graphics.FillRectangle(brush, rect);
			}
			graphics.DrawRectangle(field.Selected ? Pens.Blue : Pens.Gray, rect);
			string marks = (field.Indicator == ScanFieldIndicator.Autofocus ? "A" : "") + (field.IsDriftCompensationField ? "D" : "")
				+ (field.IsTrackingField ? "T" : "") + (field.IsPumpScanField ? "P" : "");
			if (marks.Length > 0 && rect.Width > 12 && rect.Height > 10)
			{
				graphics.DrawString(marks, font, Brushes.Black, rect.X + 1, rect.Y + 1);
			}
		}

		private ScanField HitField(Point point)
		{
			foreach (KeyValuePair<Rectangle, ScanField> entry in m_FieldRects)
			{
				if (entry.Key.Contains(point))
				{
					return entry.Value;
				}
			}
			return null;
		}

		private void OnViewMouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				m_DragStart = e.Location;
				m_DragRect = new Rectangle(e.Location, Size.Empty);
				m_Dragging = true;
			}
		}

		private void OnViewMouseMove(object sender, MouseEventArgs e)
		{
			if (m_Dragging)
			{
				m_DragRect = Rectangle.FromLTRB(Math.Min(m_DragStart.X, e.X), Math.Min(m_DragStart.Y, e.Y), Math.Max(m_DragStart.X, e.X), Math.Max(m_DragStart.Y, e.Y));
				m_View.Invalidate();
			}
		}

		private void OnViewMouseUp(object sender, MouseEventArgs e)
		{
			if (!m_Dragging)
			{
				return;
			}
			m_Dragging = false;
			bool add = (ModifierKeys & Keys.Control) == Keys.Control;
			if (m_DragRect.Width < 3 && m_DragRect.Height < 3)
			{
				ScanField hit = HitField(e.Location);
				if (!add)
				{
					AllScanFieldSelections(false);
				}
				if (hit != null)
				{
					hit.Selected = !add || !hit.Selected;
				}
			}
			else
			{
				if (!add)
				{
					AllScanFieldSelections(false);
				}
				foreach (KeyValuePair<Rectangle, ScanField> entry in m_FieldRects.Where(r => r.Key.IntersectsWith(m_DragRect)))
				{
					entry.Value.Selected = true;
				}
			}
			UpdateView();
		}

		private void OnViewDoubleClick(object sender, EventArgs e)
		{
			ScanField field = HitField(m_View.PointToClient(MousePosition));
			if (field != null)
			{
				MatrixActionArgs args = new MatrixActionArgs(EMatrixAction.ScanFieldSelected);
				args.MatrixActionData.OnScanField = field;
				RaiseAction(args);
			}
		}

		protected override void OnHelpRequested(HelpEventArgs hevent)
		{
			if (!string.IsNullOrEmpty(HelpFile) && File.Exists(HelpFile))
			{
				Help.ShowHelp(this, HelpFile);
				hevent.Handled = true;
			}
			base.OnHelpRequested(hevent);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_BlinkTimer.Dispose();
			}
			base.Dispose(disposing);
		}

		private static NumericUpDown NewCount(int min, int max)
		{
			NumericUpDown count = new NumericUpDown();
			count.Minimum = min;
			count.Maximum = max;
			count.Value = min;
			count.Width = 48;
			return count;
		}

		private static Label NewLabel(string text)
		{
			Label label = new Label();
			label.Text = text;
			label.AutoSize = true;
			label.Margin = new Padding(6, 7, 2, 0);
			return label;
		}
		#endregion

		#region class ExperimentSettings
		/// <summary>
		/// The experiment settings of the template, edited in a property grid.
		/// </summary>
		private sealed class ExperimentSettings
		{
			[Category("Experiment"), Description("Number of loops.")]
			public int LoopCount { get; set; } = 1;
			[Category("Experiment"), Description("Time between the starts of two loops in seconds.")]
			public int RepeatTime { get; set; }
			[Category("Pump"), Description("Pumping time in milliseconds.")]
			public int PumpTime { get; set; }
			[Category("Pump"), Description("Wait after pumping in milliseconds.")]
			public int PumpDelay { get; set; }
			[Category("Pump"), Description("Loops between two pumpings.")]
			public int PumpRepeatInterval { get; set; } = 1;
			[Category("Tracking"), Description("Loops between two tracking scans.")]
			public int TrackRepeatInterval { get; set; } = 1;
			[Category("Drift compensation"), Description("Loops between two drift compensations.")]
			public int DriftRepeatInterval { get; set; } = 1;
			[Category("Drift compensation"), Description("Slices of the autofocus.")]
			public int DriftSliceCount { get; set; } = 10;
			[Category("Drift compensation"), Description("Scan range of the autofocus in micrometers.")]
			public double DriftScanRange { get; set; } = 20;
			[Category("Drift compensation"), Description("Shift the autofocus result.")]
			public bool EnableAutoFocusDZOffset { get; set; }
			[Category("Drift compensation"), Description("Shift of the autofocus result in micrometers.")]
			public double AutoFocusDzOffset { get; set; }
			[Category("Trigger"), Description("Repeat cycles of the trigger.")]
			public int TriggerRepeatCycles { get; set; } = 1;
		}
		#endregion
	}
}
