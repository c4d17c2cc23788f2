using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FSGUILibrary.ScanningTemplate.Command;

namespace FSGUILibrary.ScanningTemplate
{
	/// <summary>
	/// What a matrix screener control asks its page to do.
	/// </summary>
	public enum EMatrixAction
	{
		/// <summary>Save the pattern of the template (OnSave: file name).</summary>
		SaveMap,
		/// <summary>Load the pattern of the template (OnLoad: file name).</summary>
		LoadMap,
		/// <summary>Move the stage to a field (OnScanField).</summary>
		ScanFieldSelected,
		/// <summary>Fill in the stage position (OnGetStagePosition).</summary>
		GetStagePosition,
		/// <summary>Fields were switched on or off (OnScanFieldsEnabledStatusChanged).</summary>
		ScanFieldsEnabledUpdate,
		/// <summary>A scan job was chosen (OnScanJobSelected).</summary>
		ScanJobSelected,
		/// <summary>A remote (CAM) command came in or an answer goes out (OnCAMCommand).</summary>
		CAMCommand,
		/// <summary>Show a message box; the answer goes to ScanningTemplate.MsgDialogResult (OnMessageBox).</summary>
		MsgBox,
		/// <summary>Tell the template the name of a job id (OnGetJobIDName).</summary>
		GetJobIDName,
		/// <summary>Move the stage in x and y (OnMoveToXYPosition, micrometers).</summary>
		MoveToXYPosition,
		/// <summary>Move the stage in x, y and z (OnMoveToXYZPosition).</summary>
		MoveToXYZPosition,
		/// <summary>Move the stage and turn the scan field (OnMoveToXYZAPosition).</summary>
		MoveToXYZAPosition,
		/// <summary>Move the focus drive (OnMoveToZPosition, meters).</summary>
		MoveToZPosition,
		/// <summary>The calibration values of the template are to be read again.</summary>
		CalibrationUpdated,
		/// <summary>Give all jobs the autofocus settings of the autofocus job.</summary>
		SyncAllBlocksToAFJob,
		/// <summary>The export folder was chosen (OnMediaPath).</summary>
		eExportToDirectory,
		/// <summary>Images are deleted after the export, or not (OnDataExporterDeleteImages).</summary>
		eDeleteImageOnDataExport,
		/// <summary>The data exporter module is to be loaded or unloaded (OnDataExporterModulLoad).</summary>
		eLoadDataExporter,
		/// <summary>The tracking directions shown in the viewer changed (OnTrackDirection).</summary>
		eSetSymbol
	}

	/// <summary>
	/// Event data of a matrix screener action.
	/// </summary>
	public class MatrixActionArgs : EventArgs
	{
		public MatrixActionArgs(EMatrixAction action)
		{
			MatrixAction = action;
			MatrixActionData = new MatrixActionData();
		}

		/// <summary>The action.</summary>
		public EMatrixAction MatrixAction { get; private set; }

		/// <summary>The data that goes with it.</summary>
		public MatrixActionData MatrixActionData { get; private set; }
	}

	/// <summary>
	/// The data of a matrix screener action; only the entry named by the action is filled.
	/// </summary>
	public class MatrixActionData
	{
		public MatrixActionData()
		{
			OnScanFieldsEnabledStatusChanged = new List<ScanField>();
		}

		public string OnSave { get; set; }
		public string OnLoad { get; set; }
		public ScanField OnScanField { get; set; }
		public StagePosition OnGetStagePosition { get; set; }
		public List<ScanField> OnScanFieldsEnabledStatusChanged { get; private set; }
		public ScanJobSelection OnScanJobSelected { get; set; }
		public CAMCommand OnCAMCommand { get; set; }
		public MessageBoxData OnMessageBox { get; set; }
		public int OnGetJobIDName { get; set; }
		public StagePosition OnMoveToXYPosition { get; set; }
		public StagePosition OnMoveToXYZPosition { get; set; }
		public StagePosition OnMoveToXYZAPosition { get; set; }
		public double OnMoveToZPosition { get; set; }
		public string OnMediaPath { get; set; }
		public bool OnDataExporterDeleteImages { get; set; }
		public bool OnDataExporterModulLoad { get; set; }
		public TrackDirection OnTrackDirection { get; set; }
	}

	/// <summary>
	/// A stage position (and scan field angle in degrees).
	/// </summary>
	public class StagePosition
	{
		public double XPosition { get; set; }
		public double YPosition { get; set; }
		public double ZPosition { get; set; }
		public double Angle { get; set; }
	}

	/// <summary>
	/// The scan job chosen in a job list.
	/// </summary>
	public class ScanJobSelection
	{
		public string JobName { get; set; }
		/// <summary>The job is to be used for the live image.</summary>
		public bool ActivatedForLiveImage { get; set; }
	}

	/// <summary>
	/// A message box to show.
	/// </summary>
	public class MessageBoxData
	{
		public string Text { get; set; }
		public string Caption { get; set; }
		public MessageBoxButtons MsgBoxButtons { get; set; }
		public MessageBoxIcon MsgBoxIcon { get; set; }
	}

	/// <summary>
	/// Tracking directions as the viewer shows them.
	/// </summary>
	public class TrackDirection
	{
		public bool? TrackXRevert { get; set; }
		public bool? TrackYRevert { get; set; }
		public bool? TrackXYFlipped { get; set; }
	}
}
