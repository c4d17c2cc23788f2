using System;
using System.Collections.Generic;

namespace FSGUILibrary.ScanningTemplate
{
	#region Enumerations

	/// <summary>
	/// Z drive that positions the scan fields; the values are those of the hardware server's z use mode.
	/// </summary>
	public enum EZUSEMODE
	{
		UseNothing = 0,
		UseGalvo = 1,
		UseZWide = 2,
		UseBoth = 3,
		UseMicFineFocus = 4,
		UseMicrotome = 5
	}

	/// <summary>
	/// System the template runs on; the values are those of the hardware server's current system type.
	/// </summary>
	public enum ESYSTEMTYPE
	{
		Unknown = 0,
		SP = 1,
		SP2 = 2,
		NT = 3,
		NT2 = 4,
		ICM1000 = 5,
		SL = 6,
		MA4 = 7,
		Quasar = 8,
		ASMDW = 9
	}

	/// <summary>
	/// How the fields of a template are laid out.
	/// </summary>
	public enum EAPPLICATIONTYPE
	{
		/// <summary>A regular grid of fields in each well.</summary>
		Matrix = 0,
		/// <summary>Each well is tiled from its mosaic start point to its end point.</summary>
		Mosaic = 1,
		/// <summary>Fields are grid positions that can be marked at single positions with their own rotation.</summary>
		MarkAndFind = 2
	}

	/// <summary>
	/// Kind of a scan job of the pattern editor.
	/// </summary>
	public enum EJOBTYPE
	{
		Unknown = 0,
		ScanJob = 1,
		AutofocusJob = 2,
		Pattern = 3
	}

	/// <summary>
	/// Which fields the focus map is measured at.
	/// </summary>
	public enum AutoFocusPatternMethod
	{
		/// <summary>Every field, well by well.</summary>
		WellGrid = 0,
		/// <summary>The marked fields, well by well.</summary>
		WellPoints = 1,
		/// <summary>Every field, one map over the well borders.</summary>
		OverWellBorderGrid = 2,
		/// <summary>The marked fields, one map over the well borders.</summary>
		OverWellBorderPoints = 3
	}

	/// <summary>
	/// Mark of a field in the focus map.
	/// </summary>
	public enum ScanFieldIndicator
	{
		None = 0,
		Autofocus = 1
	}

	#endregion

	/// <summary>
	/// One scan field of the template: its place (slide, well and field, counted from 1), its stage
	/// position in meters and the job that scans it.
	/// </summary>
	public class ScanField
	{
		#region Members
		private bool m_Enabled = true;
		#endregion

		internal ScanField(int slideNo, int wellX, int wellY, int fieldX, int fieldY)
		{
			SlideNo = slideNo;
			WellX = wellX;
			WellY = wellY;
			FieldX = fieldX;
			FieldY = fieldY;
			JobName = ScanningTemplate.NoJobAssigned;
		}

		#region Properties
		/// <summary>Slide number, from 1.</summary>
		public int SlideNo { get; private set; }
		/// <summary>Well column, from 1.</summary>
		public int WellX { get; private set; }
		/// <summary>Well row, from 1.</summary>
		public int WellY { get; private set; }
		/// <summary>Field column in the well, from 1.</summary>
		public int FieldX { get; private set; }
		/// <summary>Field row in the well, from 1.</summary>
		public int FieldY { get; private set; }

		/// <summary>Stage x position in meters.</summary>
		public double FieldXCoordinate { get; internal set; }
		/// <summary>Stage y position in meters.</summary>
		public double FieldYCoordinate { get; internal set; }
		/// <summary>Z position in meters.</summary>
		public double FieldZCoordinate { get; set; }
		/// <summary>Scan field rotation in degrees.</summary>
		public double FieldRotation { get; internal set; }

		/// <summary>Whether the field is scanned: switched on by the user and inside the drive limits.</summary>
		public bool Enabled
		{
			get { return m_Enabled && !OutOfRange; }
			internal set { m_Enabled = value; }
		}

		/// <summary>Block id of the assigned job, 0 for none.</summary>
		public int JobId { get; internal set; }
		/// <summary>Name of the assigned job.</summary>
		public string JobName { get; internal set; }

		/// <summary>The drift compensation autofocus runs at this field.</summary>
		public bool IsDriftCompensationField { get; internal set; }
		/// <summary>The tracking job runs at this field.</summary>
		public bool IsTrackingField { get; internal set; }
		/// <summary>Water is pumped at this field.</summary>
		public bool IsPumpScanField { get; internal set; }
		/// <summary>Mark of the field in the focus map.</summary>
		public ScanFieldIndicator Indicator { get; internal set; }

		internal bool Selected { get; set; }
		internal bool OutOfRange { get; set; }
		/// <summary>The position was marked by hand and does not follow the grid.</summary>
		internal bool Marked { get; set; }
		#endregion
	}

	/// <summary>
	/// One well of the template with its number of fields and its mosaic area (micrometers).
	/// </summary>
	public class ScanWell
	{
		internal ScanWell(int xCount, int yCount)
		{
			XCountOfFields = xCount;
			YCountOfFields = yCount;
		}

		/// <summary>Number of field columns.</summary>
		public int XCountOfFields { get; internal set; }
		/// <summary>Number of field rows.</summary>
		public int YCountOfFields { get; internal set; }

		internal double MosaicStartX { get; set; }
		internal double MosaicStartY { get; set; }
		internal double MosaicEndX { get; set; }
		internal double MosaicEndY { get; set; }
		internal bool MosaicDefined { get; set; }
	}

	/// <summary>
	/// All fields of the template: <c>Data[slide][wellX][wellY][fieldX][fieldY]</c> and <c>Well[slide][wellX][wellY]</c>, from 0.
	/// </summary>
	public class ScanMatrix
	{
		internal ScanMatrix(ScanField[][][][][] data, ScanWell[][][] well)
		{
			Data = data;
			Well = well;
		}

		/// <summary>Fields by slide, well and field.</summary>
		public ScanField[][][][][] Data { get; private set; }
		/// <summary>Wells by slide and well.</summary>
		public ScanWell[][][] Well { get; private set; }

		/// <summary>
		/// All fields in scan order.
		/// </summary>
		internal IEnumerable<ScanField> AllFields()
		{
			foreach (ScanField[][][][] slide in Data)
				foreach (ScanField[][][] column in slide)
					foreach (ScanField[][] well in column)
						foreach (ScanField[] fieldColumn in well)
							foreach (ScanField field in fieldColumn)
								yield return field;
		}
	}

	/// <summary>
	/// Settings of one microscope system (chosen by its system id on the intro page): axis
	/// directions of the stage and how the experiment treats autofocus map and mosaics.
	/// </summary>
	public class IndividualSystemData
	{
		#region Members
		private static readonly Dictionary<int, IndividualSystemData> m_Systems = new Dictionary<int, IndividualSystemData>();
		#endregion

		/// <summary>
		/// The settings of a system; the same object for the same id.
		/// </summary>
		public static IndividualSystemData ForSystem(int systemId)
		{
			lock (m_Systems)
			{
				IndividualSystemData data;
				if (!m_Systems.TryGetValue(systemId, out data))
				{
					data = new IndividualSystemData();
					m_Systems.Add(systemId, data);
				}
				return data;
			}
		}

		#region Properties
		/// <summary>The viewer shows the tracking x direction reversed.</summary>
		public bool TrackXRevert { get; set; }
		/// <summary>The viewer shows the tracking y direction reversed.</summary>
		public bool TrackYRevert { get; set; }
		/// <summary>The viewer shows tracking x and y swapped.</summary>
		public bool TrackXYFlipped { get; set; }
		/// <summary>The stage x axis counts opposite to the template.</summary>
		public bool SignOfXAxisIsNegative { get; set; }
		/// <summary>The stage y axis counts opposite to the template.</summary>
		public bool SignOfYAxisIsNegative { get; set; }
		/// <summary>Number of autofocus points between two pumpings.</summary>
		public int WaterPumpIntervall { get; set; }
		/// <summary>Pump water while the autofocus map is scanned.</summary>
		public bool EnableWaterPumpWhileAFMapScan { get; set; }
		/// <summary>Forecast mode of the autofocus (0 off).</summary>
		public int MakeAFForecastStatus { get; set; }
		/// <summary>Mosaic files are not built after the scan.</summary>
		public bool DoNotGenerateMosaicFilesAFterScan { get; set; }
		#endregion
	}

	/// <summary>
	/// Motorized correction ring of the objective (angles in the hardware's unit).
	/// </summary>
	public class MotorizedCorrRing
	{
		public double Angle { get; set; }
		public double AngleMin { get; set; }
		public double AngleMax { get; set; }
	}

	/// <summary>
	/// Folders the template works with.
	/// </summary>
	public class TemplateFolder
	{
		/// <summary>Folder the experiment data is exported to; relative CAM file names are resolved against it.</summary>
		public string MediaPath { get; set; }
	}

	/// <summary>
	/// A job of the pattern editor as the template knows it.
	/// </summary>
	public class CurrentJobData
	{
		public bool IsPattern { get; set; }
		public uint JobID { get; set; }
		public string JobName { get; set; }
	}
}
