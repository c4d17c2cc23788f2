/*
 * Edits the export settings held by the ParameterSafe_ImageExport singleton. The constructor loads
 * the controls from it. The caller then sets the availability properties, and each of them reruns
 * CheckOptions to enable the boxes and recheck them from the stored values. One of the Show
 * methods sets the caption and hides the options the format lacks before showing the dialog
 * modally. On an OK close the Closing handler requires an existing folder, writes the choices back
 * to the singleton and builds the annotation markers. The public getters combine Enabled with
 * Checked, so a disabled option reads as false.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using VelmeTro.GUI;


using GUISubject.ParameterSafes;

using ImageConversion.Markers;

namespace LASLife.Forms
{
	/// <summary>
	/// Settings of an image export (TIFF, JPEG, DICOM, ASCII): the destination folder and what is
	/// written. The settings start from the last export and are kept for the next one when the
	/// dialog closes with OK.
	/// </summary>
	public class DialogExportImage : VelmeTro.GUI.LMSForm
	{
		#region Members

		private VelmeTro.GUI.LMSLabel lblFolderLocation;
		private VelmeTro.GUI.RALVONOTextBox m_FolderName;
		private VelmeTro.GUI.LMSButton btnBrowseFolder;
		private VelmeTro.GUI.LMSCheckBox btnUseDirectories;
		private VelmeTro.GUI.LMSCheckBox btnRAWImage;
		private VelmeTro.GUI.LMSCheckBox btnChannelsOverlayed;
		private VelmeTro.GUI.LMSCheckBox btnExportLUT;
		private VelmeTro.GUI.LMSCheckBox btnExportViews;
		private VelmeTro.GUI.LMSCheckBox btnExportROIs;
		private VelmeTro.GUI.LMSCheckBox btnUseSavedAnnotations;
		private VelmeTro.GUI.LMSCheckBox btnAddMicronMarker;
		private VelmeTro.GUI.LMSCheckBox btnAddTimeStamp;
		private VelmeTro.GUI.LMSLabel lblQuality;
		private System.Windows.Forms.NumericUpDown m_Quality;
		private VelmeTro.GUI.LMSButton btnOK;
		private VelmeTro.GUI.LMSButton btnCancel;

		/// <summary>
		/// Views and ROIs start unavailable, so their boxes stay disabled until the caller sets
		/// ViewsAvailable or ROIsAvailable.
		/// </summary>
		private bool m_bAnotationsAllowed = true;
		private bool m_bViewsAvailable;
		private bool m_bROIsAvailable;
		private bool m_bDirectoriesUsedEnabled = true;
		private bool m_bUseRGBProperties = true;
		private uint m_MaxChannelResolution = 8;
		/// <summary>
		/// One list for the life of the dialog; it is cleared and refilled on each OK close.
		/// </summary>
		private ArrayList m_annotations = new ArrayList();

		#endregion

		#region Construction

		/// <summary>
		/// Builds the controls from the remembered export settings.
		/// </summary>
		public DialogExportImage()
		{
			InitializeComponent();

			m_FolderName.Text = ParameterSafe_ImageExport.Instance.LastSaveDirectory;
			btnUseDirectories.Checked = ParameterSafe_ImageExport.Instance.UseDirectories;
			btnRAWImage.Checked = ParameterSafe_ImageExport.Instance.RAWImage;
			btnChannelsOverlayed.Checked = ParameterSafe_ImageExport.Instance.OverlayChannels;
			btnExportLUT.Checked = ParameterSafe_ImageExport.Instance.ExportLUT;
			btnAddTimeStamp.Checked = ParameterSafe_ImageExport.Instance.TimeStampInfo.Show;
			btnAddMicronMarker.Checked = ParameterSafe_ImageExport.Instance.MicronScaleInfo.Show;
			// Clamps the stored quality to the control's range of 1 to 100, since NumericUpDown
			// rejects a Value outside Minimum and Maximum; a stored 0 becomes 1 and 150 becomes
			// 100.
			m_Quality.Value = Math.Max(m_Quality.Minimum, Math.Min(m_Quality.Maximum, ParameterSafe_ImageExport.Instance.Quality));

			Closing += new CancelEventHandler(DialogExportImage_Closing);
			// Views, ROIs and stored annotations are not loaded above; this call checks them from
			// the stored settings when they are enabled.
			CheckOptions();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Each availability setter reruns CheckOptions, which resets the Views, ROIs and stored
		/// annotation boxes from the stored settings. Values given through ExportViews, ExportROIs
		/// or UseStoredAnnotations must therefore be set after these setters.
		/// </summary>
		public bool AnotationsAllowed
		{
			get { return m_bAnotationsAllowed; }
			set { m_bAnotationsAllowed = value; CheckOptions(); }
		}

		/// <summary>
		/// A single image is written to a file of its own; several elements always use
		/// directories, so the choice is offered only for those.
		/// </summary>
		public bool DirectoriesUsedEnabled
		{
			get { return m_bDirectoriesUsedEnabled; }
			set { m_bDirectoriesUsedEnabled = value; CheckOptions(); }
		}

		/// <summary>
		/// False for RGB images, which have no raw data apart from their colours.
		/// </summary>
		public bool UseRGBProperties
		{
			get { return m_bUseRGBProperties; }
			set { m_bUseRGBProperties = value; CheckOptions(); }
		}

		public bool ViewsAvailable
		{
			get { return m_bViewsAvailable; }
			set { m_bViewsAvailable = value; CheckOptions(); }
		}

		public bool ROIsAvailable
		{
			get { return m_bROIsAvailable; }
			set { m_bROIsAvailable = value; CheckOptions(); }
		}

		/// <summary>
		/// Bits per channel of the deepest exported image; raw data is offered when it is more
		/// than the 8 bits of the rendered export.
		/// </summary>
		public uint MaxChannelResolution
		{
			get { return m_MaxChannelResolution; }
			set { m_MaxChannelResolution = value; CheckOptions(); }
		}

		public string OutputFolder
		{
			get { return m_FolderName.Text; }
			set { m_FolderName.Text = value; }
		}

		public bool UseDirectories
		{
			// When the choice is not offered, this reads true whatever the box shows.
			get { return btnUseDirectories.Checked || !m_bDirectoriesUsedEnabled; }
			set { btnUseDirectories.Checked = value; }
		}

		public bool RAWImage
		{
			// With UseRGBProperties true and MaxChannelResolution 12, the box is enabled and its
			// check counts; at 8 it is disabled and this reads false even when checked.
			get { return btnRAWImage.Enabled && btnRAWImage.Checked; }
			set { btnRAWImage.Checked = value; }
		}

		public bool UseOverlays
		{
			get { return btnChannelsOverlayed.Checked; }
			set { btnChannelsOverlayed.Checked = value; }
		}

		public bool ExportLUT
		{
			get { return btnExportLUT.Checked; }
			set { btnExportLUT.Checked = value; }
		}

		public bool ExportViews
		{
			get { return btnExportViews.Enabled && btnExportViews.Checked; }
			set { btnExportViews.Checked = value; }
		}

		public bool ExportROIs
		{
			get { return btnExportROIs.Enabled && btnExportROIs.Checked; }
			set { btnExportROIs.Checked = value; }
		}

		public bool UseStoredAnnotations
		{
			get { return btnUseSavedAnnotations.Enabled && btnUseSavedAnnotations.Checked; }
			set { btnUseSavedAnnotations.Checked = value; }
		}

		/// <summary>
		/// JPEG quality, 1 to 100.
		/// </summary>
		public int Quality
		{
			get { return (int)m_Quality.Value; }
			// Clamps like the constructor: 0 becomes 1 and 250 becomes 100.
			set { m_Quality.Value = Math.Max(m_Quality.Minimum, Math.Min(m_Quality.Maximum, value)); }
		}

		/// <summary>
		/// The markers of the quick annotations chosen; filled when the dialog closes with OK.
		/// </summary>
		public ArrayList Annotations
		{
			// The same instance is returned every time, so a caller holding it sees the markers of
			// the latest OK close.
			get { return m_annotations; }
		}

		#endregion

		#region Show

		public DialogResult ShowTiffDialog()
		{
			return ShowExportDialog("Export TIFF", false, true);
		}

		public DialogResult ShowJpegDialog()
		{
			return ShowExportDialog("Export JPEG", true, true);
		}

		/// <summary>
		/// Hidden boxes keep their state, so UseOverlays and ExportLUT still return what the
		/// constructor loaded.
		/// </summary>
		public DialogResult ShowDicomDialog()
		{
			return ShowExportDialog("Export DICOM", false, false);
		}

		public DialogResult ShowASCIIDialog()
		{
			return ShowExportDialog("Export ASCII", false, false);
		}

		/// <summary>
		/// JPEG has a quality, and only rendered formats (TIFF, JPEG) carry overlays, LUTs and
		/// annotations.
		/// </summary>
		private DialogResult ShowExportDialog(string Caption, bool bQuality, bool bRendered)
		{
			Text = Caption;
			lblQuality.Visible = bQuality;
			m_Quality.Visible = bQuality;
			btnChannelsOverlayed.Visible = bRendered;
			btnExportLUT.Visible = bRendered;
			btnAddMicronMarker.Visible = bRendered;
			btnAddTimeStamp.Visible = bRendered;
			btnUseSavedAnnotations.Visible = bRendered;
			// Blocks until the dialog closes; if the Closing handler cancels because the folder is
			// missing, the dialog stays open and this does not return yet.
			return ShowDialog();
		}

		#endregion

		#region Event handling

		private void CheckOptions()
		{
			btnUseDirectories.Enabled = m_bDirectoriesUsedEnabled;
			btnRAWImage.Enabled = m_bUseRGBProperties && m_MaxChannelResolution > 8;
			btnExportViews.Enabled = m_bViewsAvailable;
			btnExportROIs.Enabled = m_bROIsAvailable;
			btnAddMicronMarker.Enabled = m_bAnotationsAllowed;
			btnAddTimeStamp.Enabled = m_bAnotationsAllowed;
			btnUseSavedAnnotations.Enabled = m_bAnotationsAllowed;
			// Only an enabled box is checked from the stored value, so a box disabled here is also
			// unchecked.
			btnExportViews.Checked = btnExportViews.Enabled && ParameterSafe_ImageExport.Instance.ExportViews;
			btnExportROIs.Checked = btnExportROIs.Enabled && ParameterSafe_ImageExport.Instance.ExportROIs;
			btnUseSavedAnnotations.Checked = btnUseSavedAnnotations.Enabled && ParameterSafe_ImageExport.Instance.UseStoredAnnotations;
		}

		private void btnBrowseFolder_Click(object sender, System.EventArgs e)
		{
			using (FolderBrowserDialog dialog = new FolderBrowserDialog())
			{
				// The browser starts at the typed folder; if it is cancelled, the text stays
				// unchanged.
				dialog.SelectedPath = m_FolderName.Text;
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					m_FolderName.Text = dialog.SelectedPath;
				}
			}
		}

		/// <summary>
		/// On OK the folder must exist; the settings are then kept and the quick annotations are
		/// turned into markers in the colours and places of the stored annotation settings.
		/// </summary>
		private void DialogExportImage_Closing(object sender, CancelEventArgs e)
		{
			// Any close other than OK saves nothing and leaves Annotations as it was.
			if (DialogResult != DialogResult.OK)
			{
				return;
			}
			// Directory.Exists is false for an empty or malformed path, so an empty folder box
			// also keeps the dialog open.
			if (!System.IO.Directory.Exists(m_FolderName.Text))
			{
				RALVONOMessageBox.Show("The folder " + m_FolderName.Text + " does not exist.", Text);
				e.Cancel = true;
				return;
			}

			ParameterSafe_ImageExport settings = ParameterSafe_ImageExport.Instance;
			settings.LastSaveDirectory = m_FolderName.Text;
			// These values are saved from the box state even when the box is disabled or hidden;
			// the constructor reloads them next time.
			settings.UseDirectories = btnUseDirectories.Checked;
			settings.RAWImage = btnRAWImage.Checked;
			settings.OverlayChannels = btnChannelsOverlayed.Checked;
			settings.ExportLUT = btnExportLUT.Checked;
			// A disabled box was forced unchecked by CheckOptions, so these are saved only when
			// enabled, leaving the stored preference unchanged.
			if (btnExportViews.Enabled)
				settings.ExportViews = btnExportViews.Checked;
			if (btnExportROIs.Enabled)
				settings.ExportROIs = btnExportROIs.Checked;
			if (btnUseSavedAnnotations.Enabled)
				settings.UseStoredAnnotations = btnUseSavedAnnotations.Checked;
			// Quality is visible only in the JPEG dialog, so only a JPEG export changes the stored
			// quality.
			if (m_Quality.Visible)
				settings.Quality = (int)m_Quality.Value;

			m_annotations.Clear();
			// The info is read, its Show flag is changed and it is assigned back through the
			// property, so the stored setting takes the new flag together with its colours, font
			// size and position.
			ParameterSafe_ImageExport.AnnotationInfo timeStampInfo = settings.TimeStampInfo;
			timeStampInfo.Show = btnAddTimeStamp.Enabled && btnAddTimeStamp.Checked;
			settings.TimeStampInfo = timeStampInfo;
			if (timeStampInfo.Show)
			{
				ExportMarkerDateTime timeStamp = new ExportMarkerDateTime();
				timeStamp.Color = timeStampInfo.Color;
				timeStamp.BackColor = timeStampInfo.BackColor;
				timeStamp.FontSize = timeStampInfo.FontSize;
				timeStamp.MarkerEntryDockingLocation = timeStampInfo.Position;
				timeStamp.StartTime = System.DateTime.MinValue;
				m_annotations.Add(timeStamp);
			}
			// Same read, change and write-back as for the time stamp; the marker takes the stored
			// colours, font size and docking position.
			ParameterSafe_ImageExport.AnnotationInfo micronMarkerInfo = settings.MicronScaleInfo;
			micronMarkerInfo.Show = btnAddMicronMarker.Enabled && btnAddMicronMarker.Checked;
			settings.MicronScaleInfo = micronMarkerInfo;
			if (micronMarkerInfo.Show)
			{
				ExportMarkerMicron micronMarker = new ExportMarkerMicron();
				micronMarker.Color = micronMarkerInfo.Color;
				micronMarker.BackColor = micronMarkerInfo.BackColor;
				micronMarker.FontSize = micronMarkerInfo.FontSize;
				micronMarker.MarkerEntryDockingLocation = micronMarkerInfo.Position;
				m_annotations.Add(micronMarker);
			}
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Every option box sits at x 16 and is 260 by 20; the caller gives only the name, text and
		/// top.
		/// </summary>
		private VelmeTro.GUI.LMSCheckBox NewCheckBox(string Name, string Text, int Top)
		{
			VelmeTro.GUI.LMSCheckBox checkBox = new VelmeTro.GUI.LMSCheckBox();
			checkBox.BackColor = System.Drawing.Color.Transparent;
			checkBox.Location = new System.Drawing.Point(16, Top);
			checkBox.Name = Name;
			checkBox.Size = new System.Drawing.Size(260, 20);
			checkBox.Text = Text;
			return checkBox;
		}

		/// <summary>
		/// Option rows step 24 pixels from y 88 to 280, with quality at 308 and the buttons at 344,
		/// in a 304 by 384 client area. OK and Cancel carry DialogResult values and are the accept
		/// and cancel buttons, so Enter and Esc close the dialog through the Closing handler.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblFolderLocation = new VelmeTro.GUI.LMSLabel();
			this.m_FolderName = new VelmeTro.GUI.RALVONOTextBox();
			this.btnBrowseFolder = new VelmeTro.GUI.LMSButton();
			this.btnUseDirectories = NewCheckBox("btnUseDirectories", "Use Directories", 88);
			this.btnRAWImage = NewCheckBox("btnRAWImage", "RAW Data", 112);
			this.btnChannelsOverlayed = NewCheckBox("btnChannelsOverlayed", "Overlay Channels", 136);
			this.btnExportLUT = NewCheckBox("btnExportLUT", "Export LUT", 160);
			this.btnExportViews = NewCheckBox("btnExportViews", "Export Views", 184);
			this.btnExportROIs = NewCheckBox("btnExportROIs", "Export ROIs", 208);
			this.btnUseSavedAnnotations = NewCheckBox("btnUseSavedAnnotations", "Use Stored Annotations", 232);
			this.btnAddMicronMarker = NewCheckBox("btnAddMicronMarker", "Micron Marker", 256);
			this.btnAddTimeStamp = NewCheckBox("btnAddTimeStamp", "Time Stamp", 280);
			this.lblQuality = new VelmeTro.GUI.LMSLabel();
			this.m_Quality = new System.Windows.Forms.NumericUpDown();
			this.btnOK = new VelmeTro.GUI.LMSButton();
			this.btnCancel = new VelmeTro.GUI.LMSButton();
			((System.ComponentModel.ISupportInitialize)(this.m_Quality)).BeginInit();
			this.SuspendLayout();
			// 
			// lblFolderLocation
			// 
			this.lblFolderLocation.BackColor = System.Drawing.Color.Transparent;
			this.lblFolderLocation.Location = new System.Drawing.Point(16, 32);
			this.lblFolderLocation.Name = "lblFolderLocation";
			this.lblFolderLocation.Size = new System.Drawing.Size(260, 20);
			this.lblFolderLocation.Text = "Destination Folder:";
			// 
			// m_FolderName
			// 
			this.m_FolderName.BackColor = System.Drawing.Color.White;
			this.m_FolderName.Border = true;
			this.m_FolderName.Location = new System.Drawing.Point(16, 56);
			this.m_FolderName.Name = "m_FolderName";
			this.m_FolderName.Size = new System.Drawing.Size(200, 20);
			// 
			// btnBrowseFolder
			// 
			this.btnBrowseFolder.BackColor = System.Drawing.Color.Transparent;
			this.btnBrowseFolder.Location = new System.Drawing.Point(224, 54);
			this.btnBrowseFolder.Name = "btnBrowseFolder";
			this.btnBrowseFolder.Size = new System.Drawing.Size(64, 24);
			this.btnBrowseFolder.Text = "Browse";
			this.btnBrowseFolder.Click += new System.EventHandler(this.btnBrowseFolder_Click);
			// 
			// lblQuality
			// 
			this.lblQuality.BackColor = System.Drawing.Color.Transparent;
			this.lblQuality.Location = new System.Drawing.Point(16, 308);
			this.lblQuality.Name = "lblQuality";
			this.lblQuality.Size = new System.Drawing.Size(100, 20);
			this.lblQuality.Text = "Quality (%):";
			// 
			// m_Quality
			// 
			this.m_Quality.Location = new System.Drawing.Point(120, 308);
			this.m_Quality.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.m_Quality.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
			this.m_Quality.Name = "m_Quality";
			this.m_Quality.Size = new System.Drawing.Size(64, 20);
			this.m_Quality.Value = new decimal(new int[] { 100, 0, 0, 0 });
			// 
			// btnOK
			// 
			this.btnOK.BackColor = System.Drawing.Color.Transparent;
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(120, 344);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(80, 25);
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.Color.Transparent;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(208, 344);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 25);
			this.btnCancel.Text = "Cancel";
			// 
			// DialogExportImage
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(304, 384);
			this.Controls.Add(this.lblFolderLocation);
			this.Controls.Add(this.m_FolderName);
			this.Controls.Add(this.btnBrowseFolder);
			this.Controls.Add(this.btnUseDirectories);
			this.Controls.Add(this.btnRAWImage);
			this.Controls.Add(this.btnChannelsOverlayed);
			this.Controls.Add(this.btnExportLUT);
			this.Controls.Add(this.btnExportViews);
			this.Controls.Add(this.btnExportROIs);
			this.Controls.Add(this.btnUseSavedAnnotations);
			this.Controls.Add(this.btnAddMicronMarker);
			this.Controls.Add(this.btnAddTimeStamp);
			this.Controls.Add(this.lblQuality);
			this.Controls.Add(this.m_Quality);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Name = "DialogExportImage";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Export";
			((System.ComponentModel.ISupportInitialize)(this.m_Quality)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
