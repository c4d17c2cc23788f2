/*
 * Collects the settings for an AVI export: target file, frame rate, compression, channel overlay,
 * view and ROI export, and a list of quick-annotation marker objects. Most options read and write
 * straight through to the shared ParameterSafe_ImageExport instance, so a checkbox change is
 * stored at once, while the destination folder and frame rate are stored only when the dialog
 * closes with OK. The constructor fills the controls from that stored state and prebuilds markers
 * for every annotation whose Show flag is set. The checkbox handlers later add or remove markers,
 * opening FormConfigureMarkerEntry to pick colours, font size and position. m_bInitComplete keeps
 * those handlers idle while the constructor sets the boxes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using VelmeTro.GUI;

using CommonDataStructures.Attachments;
using CommonDataStructures.ROIs;

using GUISubject.ParameterSafes;

using ImageConversion;
using ImageConversion.Markers;

namespace LASLife.Forms
{
	/// <summary>
	/// Summary description for DialogExport.
	/// </summary>
	public class DialogExportAvi : VelmeTro.GUI.LMSForm
	{
        /// <summary>
        /// Inclusive bounds for the frame rate. txtFrameRate_Validating rejects values outside
        /// them, and the constructor formats both into the error text, so 0.1 and 100.0 appear as
        /// "0.1" and "100.0".
        /// </summary>
        private const double m_minFramRate = 0.1;
        private const double m_maxFrameRate = 100.0;

		private VelmeTro.GUI.LMSButton btnCancel;
		private VelmeTro.GUI.LMSButton btnOk;
		private VelmeTro.GUI.LMSCheckBox btnCompressionUsed;
		private VelmeTro.GUI.LMSLabel lblFrameRate;
		private VelmeTro.GUI.RALVONOTextBox txtFrameRate;
		/// <summary>
		/// Live list of ExportMarkerEntry objects handed out by Annotations. Each quick-annotation
		/// kind adds one entry when checked and removes one when unchecked.
		/// </summary>
		private ArrayList m_annotations = new ArrayList();
		private bool m_bHideOverlays = false;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// One dialog instance is kept for the form's lifetime, so the FileName that ElementName
		/// sets becomes the starting choice when Browse is clicked.
		/// </summary>
		private System.Windows.Forms.SaveFileDialog m_fileDialog = new System.Windows.Forms.SaveFileDialog();

		/// <summary>
		/// Stays false while the constructor sets Checked on the annotation boxes, so their
		/// handlers return early instead of opening the configuration form or adding duplicate
		/// markers.
		/// </summary>
		private bool m_bInitComplete = false;
		private bool m_bAnotationsAllowed = true;

		private VelmeTro.GUI.LMSCheckBox btnChannelsOverlayed;
		private VelmeTro.GUI.LMSButton btnBrowseFolder;
		private VelmeTro.GUI.LMSLabel lblFolderLocation;
		private VelmeTro.GUI.RALVONOTextBox m_fileName;
		private string m_frameRateErrorMessage;
		private VelmeTro.GUI.LMSCheckBox btnAddMicronMarker;
		private VelmeTro.GUI.LMSCheckBox btnAddRelativeTimeStamp;
		private VelmeTro.GUI.LMSCheckBox btnAddTimeStamp;
		private VelmeTro.GUI.LMSCheckBox btnAddDimensionInfo;
		private VelmeTro.GUI.LMSCheckBox btnUseSavedAnnotations;
		private VelmeTro.GUI.RALVONOFrameLabel frameQuickAnnotations;
		private string m_frameRateErrorTitle;
		private VelmeTro.GUI.LMSCheckBox btnExportViews;
		private VelmeTro.GUI.LMSCheckBox btnExportROIs;

		public bool AnotationsAllowed
		{
			get
			{
				return m_bAnotationsAllowed;
			}
			set
			{
				m_bAnotationsAllowed = value;
				CheckAnotations();
			}
		}
		private bool m_bViewsAvailable;
		public bool ViewsAvailable
		{
			get
			{
				return m_bViewsAvailable;
			}
			set
			{
				m_bViewsAvailable = value;
				CheckExportViews();
			}
		}

		private bool m_bROIsAvailable;
		public bool ROIsAvailable
		{
			get
			{
				return m_bROIsAvailable;
			}
			set
			{
				m_bROIsAvailable = value;
				CheckExportROIs();
			}
		}


		/// <summary>
		/// The saved-annotations box is enabled only when annotations are allowed and
		/// HasStoredAnnotations finds some. It is ticked only if it is enabled and the stored
		/// preference is on. Because UseSavedAnnotations_CheckedChanged writes back only when the
		/// box is enabled, a forced untick here leaves the stored preference as it was.
		/// </summary>
		private void CheckAnotations()
		{
			btnAddMicronMarker.Enabled       = m_bAnotationsAllowed;
			btnAddRelativeTimeStamp.Enabled  = m_bAnotationsAllowed;
			btnAddTimeStamp.Enabled          = m_bAnotationsAllowed;
			btnAddDimensionInfo.Enabled      = m_bAnotationsAllowed;
			
			btnUseSavedAnnotations.Enabled   = m_bAnotationsAllowed && this.HasStoredAnnotations();
			btnUseSavedAnnotations.Checked   = btnUseSavedAnnotations.Enabled && UseStoredAnnotations;
		}

		private void CheckExportViews()
		{
			// Checked is assigned while Enabled still holds its old value.
			// btnExportViews_CheckedChanged writes back only when the box is enabled, so when
			// views first become available the stored setting is shown without being rewritten.
			btnExportViews.Checked =ExportViews && m_bViewsAvailable;
			btnExportViews.Enabled = m_bViewsAvailable;
		}
		private void CheckExportROIs()
		{
			btnExportROIs.Checked =ExportROIs && m_bROIsAvailable;
			btnExportROIs.Enabled = m_bROIsAvailable;
		}

		/// <summary>
		/// Reads and writes the shared export settings directly; the dialog keeps no copy of this
		/// value.
		/// </summary>
		public bool UseOverlays
		{
			get
			{
                return
                    GUISubject.ParameterSafes.ParameterSafe_ImageExport.Instance.OverlayChannels;
			}
			set
			{
				GUISubject.ParameterSafes.ParameterSafe_ImageExport.Instance.OverlayChannels = value;
			}
		}
		/// <summary>
		/// Only hides the overlay checkbox; the stored UseOverlays value is not changed.
		/// </summary>
		public bool HideOverlays
		{
			get
			{
				return m_bHideOverlays;
			}
			set
			{
				m_bHideOverlays = value;
				btnChannelsOverlayed.Visible = !m_bHideOverlays;
			}
		}

		public bool UseStoredAnnotations
		{
			get
			{
				return
                    GUISubject.ParameterSafes.ParameterSafe_ImageExport.Instance.UseStoredAnnotations;
			}
			set
			{
				GUISubject.ParameterSafes.ParameterSafe_ImageExport.Instance.UseStoredAnnotations = value;
			}
		}

		public bool ExportViews
		{
			get
			{
                return
                    GUISubject.ParameterSafes.ParameterSafe_ImageExport.Instance.ExportViews;
			}
			set
			{
                GUISubject.ParameterSafes.ParameterSafe_ImageExport.Instance.ExportViews = value;
				CheckExportViews();
			}
		}
		
		public bool ExportROIs
		{
			get
			{
                return
                    GUISubject.ParameterSafes.ParameterSafe_ImageExport.Instance.ExportROIs;
			}
			set
			{
                GUISubject.ParameterSafes.ParameterSafe_ImageExport.Instance.ExportROIs = value;
				CheckExportROIs();
			}
		}

		private string m_elementName;
		/// <summary>
		/// Proposes a destination file from the element name. For example, "Series1.tif" becomes
		/// "Series1.avi" inside LastSaveDirectory, and that path is put into both the save dialog
		/// and the file name box.
		/// </summary>
		public string ElementName
		{
			get
			{
				return m_elementName;
			}
			set
			{
				m_elementName = value;

				string fileName = System.IO.Path.GetFileNameWithoutExtension(value) + ".avi";

				fileName = System.IO.Path.Combine(GUISubject.ParameterSafes.ParameterSafe_ImageExport.Instance.LastSaveDirectory, fileName);
				m_fileDialog.FileName = fileName;
				m_fileName.Text       = fileName;
			}
		}

		public string FileName
		{
			get
			{
				return m_fileName.Text;
			}
			private set
			{
				m_fileName.Text = value;
			}
		}

		/// <summary>
		/// The getter parses the text box with the current culture, and the setter formats with
		/// "0.0" in the same culture, so the two round-trip. For example, 12.34 is shown as "12.3".
		/// If formatting throws, the box falls back to "3.0".
		/// </summary>
		public double FrameRate
		{    
			get
			{
				return System.Convert.ToDouble(txtFrameRate.Text);
			}
			set
			{
				try
				{
					txtFrameRate.Text = value.ToString("0.0");
				}
				catch
				{
					txtFrameRate.Text = "3.0";
				}
			}
		}
		public bool UseCompression
		{
			get
			{
				return
                    GUISubject.ParameterSafes.ParameterSafe_ImageExport.Instance.UseAVICompression;
			}
			set
			{
                GUISubject.ParameterSafes.ParameterSafe_ImageExport.Instance.UseAVICompression =
					value;
			}
		}

		/// <summary>
		/// Returns the list object itself, so a caller sees every marker added or removed by the
		/// checkbox handlers up to the moment it reads the list.
		/// </summary>
		public ArrayList Annotations
		{
			get
			{
				return m_annotations;
			}
		}

        public DialogExportAvi()
		{
			// Controls must exist before any of the assignments below touch them.
			InitializeComponent();


			GUISubject.ParameterSafes.ParameterSafe_ImageExport.AnnotationInfo timeStampInfo;
            GUISubject.ParameterSafes.ParameterSafe_ImageExport.AnnotationInfo micronMarkerInfo;
            GUISubject.ParameterSafes.ParameterSafe_ImageExport.AnnotationInfo relativeTimeStampInfo;
            GUISubject.ParameterSafes.ParameterSafe_ImageExport.AnnotationInfo dimensionDataInfo;

			
            // CompressionUsed_CheckedChanged has no init guard, so this assignment may write the
            // same value straight back to the settings.
            btnCompressionUsed.Checked = UseCompression;
            btnUseSavedAnnotations.Text    = ResLibrary.ResObj.Instance.GetString("ID_ExportImageUseStoredAnnotations");
            btnUseSavedAnnotations.Visible = true;
            btnUseSavedAnnotations.Enabled = HasStoredAnnotations();
            // At this point m_bInitComplete is still false, so UseSavedAnnotations_CheckedChanged
            // ignores the change; CheckAnotations repeats this logic after initialisation.
            btnUseSavedAnnotations.Checked = btnUseSavedAnnotations.Enabled && UseStoredAnnotations;

			
            btnChannelsOverlayed.Checked  = UseOverlays;
			btnChannelsOverlayed.Text     = ResLibrary.ResObj.Instance.GetString("ID_Export_Image_Overlay_Channels");
			btnChannelsOverlayed.Visible  = !HideOverlays;
			btnCompressionUsed.Text       = ResLibrary.ResObj.Instance.GetString("ID_Export_Compression");
			lblFrameRate.Text             = ResLibrary.ResObj.Instance.GetString("ID_Export_Frame_Rate");
			Text                          = ResLibrary.ResObj.Instance.GetString("ID_Export_Avi_Dlg_Name");
			lblFolderLocation.Text        = ResLibrary.ResObj.Instance.GetString("ID_Export_Destination_Folder");
			btnBrowseFolder.Text          = ResLibrary.ResObj.Instance.GetString("ID_Export_Browse");
			frameQuickAnnotations.Text    = ResLibrary.ResObj.Instance.GetString("ID_ExportQuickAnnots");

			btnAddMicronMarker.Text       = ResLibrary.ResObj.Instance.GetString("ID_ExportMicronMarker");
			btnAddRelativeTimeStamp.Text  = ResLibrary.ResObj.Instance.GetString("ID_ExportRelativeTime");
			btnAddTimeStamp.Text          = ResLibrary.ResObj.Instance.GetString("ID_ExportTimestamp");
			btnAddDimensionInfo.Text      = ResLibrary.ResObj.Instance.GetString("ID_ExportDimension");
			StartPosition                 = System.Windows.Forms.FormStartPosition.CenterScreen;

			string errorFormat    = ResLibrary.ResObj.Instance.GetString("ID_ExportAviRateError");
			// The localised format receives the two bounds as its first and second arguments.
			m_frameRateErrorMessage = string.Format(errorFormat, m_minFramRate.ToString("0.0"), m_maxFrameRate.ToString("0.0"));
			m_frameRateErrorTitle   = ResLibrary.ResObj.Instance.GetString("ID_Error_Title");
			
			// Initialize the frame rate only one time a the configuration window is created
			FrameRate = GUISubject.ParameterSafes.ParameterSafe_ImageExport.Instance.LastFrameRate;
            // For each annotation kind, the checkbox mirrors the stored Show flag, and a matching
            // marker is built only when Show is set. The order is absolute timestamp, relative
            // timestamp, micron scale, then dimension text.
            timeStampInfo = GUISubject.ParameterSafes.ParameterSafe_ImageExport.Instance.TimeStampInfo;
			btnAddTimeStamp.Checked = timeStampInfo.Show;
			if (timeStampInfo.Show)
			{
				ImageConversion.Markers.ExportMarkerDateTime m_timeStamp = new ExportMarkerDateTime();
				m_timeStamp.Color       = timeStampInfo.Color;
				m_timeStamp.BackColor   = timeStampInfo.BackColor;
				m_timeStamp.FontSize    = timeStampInfo.FontSize;
				m_timeStamp.MarkerEntryDockingLocation = timeStampInfo.Position;
				
				m_annotations.Add(m_timeStamp);
				
				// The absolute timestamp gets StartTime set to DateTime.MinValue. The relative one
				// below is marked instead with RelativeTime = true, and the uncheck handlers use
				// that flag to tell the two apart in m_annotations.
				m_timeStamp.StartTime   = System.DateTime.MinValue;
			}
			relativeTimeStampInfo = GUISubject.ParameterSafes.ParameterSafe_ImageExport.Instance.RelativeTimeStampInfo;
			btnAddRelativeTimeStamp.Checked = relativeTimeStampInfo.Show;
			if (relativeTimeStampInfo.Show)
			{
				ImageConversion.Markers.ExportMarkerDateTime m_relativeTimeStamp    = new ExportMarkerDateTime();
				m_relativeTimeStamp.Color             = relativeTimeStampInfo.Color;
				m_relativeTimeStamp.BackColor         = relativeTimeStampInfo.BackColor;
				m_relativeTimeStamp.FontSize          = relativeTimeStampInfo.FontSize;
				m_relativeTimeStamp.MarkerEntryDockingLocation = relativeTimeStampInfo.Position;
				m_relativeTimeStamp.RelativeTime      = true;
				
				m_annotations.Add(m_relativeTimeStamp);
			}				
			micronMarkerInfo = GUISubject.ParameterSafes.ParameterSafe_ImageExport.Instance.MicronScaleInfo;
			btnAddMicronMarker.Checked = micronMarkerInfo.Show;
			if (micronMarkerInfo.Show)
			{	
				ImageConversion.Markers.ExportMarkerMicron m_micronMarker         = new ExportMarkerMicron();
				m_micronMarker.Color                   = micronMarkerInfo.Color;
				m_micronMarker.BackColor               = micronMarkerInfo.BackColor;
				m_micronMarker.FontSize                = micronMarkerInfo.FontSize;
				m_micronMarker.MarkerEntryDockingLocation          = micronMarkerInfo.Position;
				
				m_annotations.Add(m_micronMarker);
			}	
			dimensionDataInfo = GUISubject.ParameterSafes.ParameterSafe_ImageExport.Instance.DimensionDataInfo;
			btnAddDimensionInfo.Checked = dimensionDataInfo.Show;
			if (dimensionDataInfo.Show)
			{
				ImageConversion.Markers.ExportMarkerText   m_dimensionData        = new ExportMarkerText();
				m_dimensionData.Color                  = dimensionDataInfo.Color;
				m_dimensionData.BackColor              = dimensionDataInfo.BackColor;
				m_dimensionData.FontSize               = dimensionDataInfo.FontSize;
				m_dimensionData.MarkerEntryDockingLocation         = dimensionDataInfo.Position;
				
				m_annotations.Add(m_dimensionData);
			}
			// The folder and the frame rate are stored only when the dialog closes with OK; see
			// DialogExportAvi_Closing.
			Closing                             += new CancelEventHandler(DialogExportAvi_Closing);
			
			// The flag is raised before the Check calls, so any Checked change they cause is
			// handled normally. Each handler still writes back only when its box is enabled.
			this.m_bInitComplete = true;
			CheckAnotations();
			CheckExportViews();
			CheckExportROIs();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components need releasing when disposing is true; base.Dispose runs in
			// both cases.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogExportAvi));
			this.btnCancel = new VelmeTro.GUI.LMSButton();
			this.btnOk = new VelmeTro.GUI.LMSButton();
			this.btnCompressionUsed = new VelmeTro.GUI.LMSCheckBox();
			this.txtFrameRate = new VelmeTro.GUI.RALVONOTextBox();
			this.lblFrameRate = new VelmeTro.GUI.LMSLabel();
			this.btnChannelsOverlayed = new VelmeTro.GUI.LMSCheckBox();
			this.btnBrowseFolder = new VelmeTro.GUI.LMSButton();
			this.m_fileName = new VelmeTro.GUI.RALVONOTextBox();
			this.lblFolderLocation = new VelmeTro.GUI.LMSLabel();
			this.frameQuickAnnotations = new VelmeTro.GUI.RALVONOFrameLabel();
			this.btnAddDimensionInfo = new VelmeTro.GUI.LMSCheckBox();
			this.btnAddMicronMarker = new VelmeTro.GUI.LMSCheckBox();
			this.btnAddRelativeTimeStamp = new VelmeTro.GUI.LMSCheckBox();
			this.btnAddTimeStamp = new VelmeTro.GUI.LMSCheckBox();
			this.btnUseSavedAnnotations = new VelmeTro.GUI.LMSCheckBox();
			this.btnExportViews = new VelmeTro.GUI.LMSCheckBox();
			this.btnExportROIs = new VelmeTro.GUI.LMSCheckBox();
			((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).BeginInit();
			this.frameQuickAnnotations.SuspendLayout();
			this.SuspendLayout();
			// 
			// MinimizeBtnBox
			// 
			this.MinimizeBtnBox.Location = new System.Drawing.Point(345, 5);
			// 
			// MaximizeBtnBox
			// 
			this.MaximizeBtnBox.Location = new System.Drawing.Point(362, 5);
			// 
			// CloseBtnBox
			// 
			this.CloseBtnBox.Location = new System.Drawing.Point(379, 5);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.btnCancel.CornerType = ((VelmeTro.GUI.RoundedCorner)(VelmeTro.GUI.RoundedCorner.Custom));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FixAlignment = true;
			this.btnCancel.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
			this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.btnCancel.RALVONOContextMenu = null;
			this.btnCancel.Location = new System.Drawing.Point(296, 386);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.SecondTextLine = "";
			this.btnCancel.Size = new System.Drawing.Size(88, 25);
			this.btnCancel.TabIndex = 11;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = false;
			this.btnCancel.Valid = false;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.btnOk.CornerType = ((VelmeTro.GUI.RoundedCorner)(VelmeTro.GUI.RoundedCorner.Custom));
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.FixAlignment = true;
			this.btnOk.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
			this.btnOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.btnOk.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.btnOk.RALVONOContextMenu = null;
			this.btnOk.Location = new System.Drawing.Point(192, 386);
			this.btnOk.Name = "btnOk";
			this.btnOk.SecondTextLine = "";
			this.btnOk.Size = new System.Drawing.Size(88, 25);
			this.btnOk.TabIndex = 10;
			this.btnOk.Text = "OK";
			this.btnOk.UseVisualStyleBackColor = false;
			this.btnOk.Valid = false;
			// 
			// btnCompressionUsed
			// 
			this.btnCompressionUsed.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.btnCompressionUsed.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.btnCompressionUsed.ForeColor = System.Drawing.Color.Black;
			this.btnCompressionUsed.RALVONOContextMenu = null;
			this.btnCompressionUsed.Location = new System.Drawing.Point(120, 128);
			this.btnCompressionUsed.Name = "btnCompressionUsed";
			this.btnCompressionUsed.Size = new System.Drawing.Size(208, 21);
			this.btnCompressionUsed.TabIndex = 4;
			this.btnCompressionUsed.Text = "Use compression";
			this.btnCompressionUsed.UseVisualStyleBackColor = false;
			this.btnCompressionUsed.CheckedChanged += new System.EventHandler(this.CompressionUsed_CheckedChanged);
			// 
			// txtFrameRate
			// 
			this.txtFrameRate.AutoSubmit = false;
			this.txtFrameRate.BackColor = System.Drawing.Color.White;
			this.txtFrameRate.Border = true;
			this.txtFrameRate.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.txtFrameRate.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.txtFrameRate.ColorSignalIfSubmitted = true;
			this.txtFrameRate.Font = new System.Drawing.Font("Arial", 8F);
			this.txtFrameRate.ForeColor = System.Drawing.Color.Black;
			this.txtFrameRate.RALVONOContextMenu = null;
			this.txtFrameRate.Location = new System.Drawing.Point(120, 72);
			this.txtFrameRate.Name = "txtFrameRate";
			this.txtFrameRate.SignalColor = System.Drawing.Color.FromArgb(((System.Byte)(166)), ((System.Byte)(68)), ((System.Byte)(41)));
			this.txtFrameRate.SignalInterval = 100;
			this.txtFrameRate.Size = new System.Drawing.Size(40, 20);
			this.txtFrameRate.SubmitInterval = 2000;
			this.txtFrameRate.SubmitTextOnLostFocus = true;
			this.txtFrameRate.TabIndex = 2;
			this.txtFrameRate.Validating += new System.ComponentModel.CancelEventHandler(this.txtFrameRate_Validating);
			this.txtFrameRate.Validated += new System.EventHandler(this.txtFrameRate_Validated);
			// 
			// lblFrameRate
			// 
			this.lblFrameRate.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lblFrameRate.BorderVisible = false;
			this.lblFrameRate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.lblFrameRate.RALVONOContextMenu = null;
			this.lblFrameRate.Location = new System.Drawing.Point(40, 72);
			this.lblFrameRate.Name = "lblFrameRate";
			this.lblFrameRate.Size = new System.Drawing.Size(72, 16);
			this.lblFrameRate.TabIndex = 8;
			this.lblFrameRate.Text = "Frames / sec";
			// 
			// btnChannelsOverlayed
			// 
			this.btnChannelsOverlayed.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.btnChannelsOverlayed.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.btnChannelsOverlayed.ForeColor = System.Drawing.Color.Black;
			this.btnChannelsOverlayed.RALVONOContextMenu = null;
			this.btnChannelsOverlayed.Location = new System.Drawing.Point(120, 104);
			this.btnChannelsOverlayed.Name = "btnChannelsOverlayed";
			this.btnChannelsOverlayed.Size = new System.Drawing.Size(208, 21);
			this.btnChannelsOverlayed.TabIndex = 3;
			this.btnChannelsOverlayed.Text = "Overlay channels";
			this.btnChannelsOverlayed.UseVisualStyleBackColor = false;
			this.btnChannelsOverlayed.CheckedChanged += new System.EventHandler(this.ChannelsOverlayed_CheckedChanged);
			// 
			// btnBrowseFolder
			// 
			this.btnBrowseFolder.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.btnBrowseFolder.CornerType = ((VelmeTro.GUI.RoundedCorner)(VelmeTro.GUI.RoundedCorner.Custom));
			this.btnBrowseFolder.FixAlignment = true;
			this.btnBrowseFolder.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
			this.btnBrowseFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.btnBrowseFolder.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.btnBrowseFolder.RALVONOContextMenu = null;
			this.btnBrowseFolder.Location = new System.Drawing.Point(312, 38);
			this.btnBrowseFolder.Name = "btnBrowseFolder";
			this.btnBrowseFolder.SecondTextLine = "";
			this.btnBrowseFolder.Size = new System.Drawing.Size(72, 25);
			this.btnBrowseFolder.TabIndex = 1;
			this.btnBrowseFolder.Text = "Browse...";
			this.btnBrowseFolder.UseVisualStyleBackColor = false;
			this.btnBrowseFolder.Valid = false;
			this.btnBrowseFolder.Click += new System.EventHandler(this.btnBrowseFolder_Click);
			// 
			// m_fileName
			// 
			this.m_fileName.AutoSubmit = false;
			this.m_fileName.BackColor = System.Drawing.Color.White;
			this.m_fileName.Border = true;
			this.m_fileName.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.m_fileName.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.m_fileName.ColorSignalIfSubmitted = true;
			this.m_fileName.Font = new System.Drawing.Font("Arial", 8F);
			this.m_fileName.ForeColor = System.Drawing.Color.Black;
			this.m_fileName.RALVONOContextMenu = null;
			this.m_fileName.Location = new System.Drawing.Point(120, 40);
			this.m_fileName.Name = "m_fileName";
			this.m_fileName.SignalColor = System.Drawing.Color.FromArgb(((System.Byte)(166)), ((System.Byte)(68)), ((System.Byte)(41)));
			this.m_fileName.SignalInterval = 100;
			this.m_fileName.Size = new System.Drawing.Size(192, 20);
			this.m_fileName.SubmitInterval = 2000;
			this.m_fileName.SubmitTextOnLostFocus = true;
			this.m_fileName.TabIndex = 0;
			// 
			// lblFolderLocation
			// 
			this.lblFolderLocation.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lblFolderLocation.BorderVisible = false;
			this.lblFolderLocation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.lblFolderLocation.RALVONOContextMenu = null;
			this.lblFolderLocation.Location = new System.Drawing.Point(16, 44);
			this.lblFolderLocation.Name = "lblFolderLocation";
			this.lblFolderLocation.Size = new System.Drawing.Size(96, 12);
			this.lblFolderLocation.TabIndex = 12;
			this.lblFolderLocation.Text = "Destination File";
			// 
			// frameQuickAnnotations
			// 
			this.frameQuickAnnotations.Controls.Add(this.btnAddDimensionInfo);
			this.frameQuickAnnotations.Controls.Add(this.btnAddMicronMarker);
			this.frameQuickAnnotations.Controls.Add(this.btnAddRelativeTimeStamp);
			this.frameQuickAnnotations.Controls.Add(this.btnAddTimeStamp);
			this.frameQuickAnnotations.Font = new System.Drawing.Font("UniversCond", 8F);
			this.frameQuickAnnotations.RALVONOContextMenu = null;
			this.frameQuickAnnotations.Location = new System.Drawing.Point(112, 229);
			this.frameQuickAnnotations.Name = "frameQuickAnnotations";
			this.frameQuickAnnotations.Size = new System.Drawing.Size(232, 128);
			this.frameQuickAnnotations.TabIndex = 13;
			this.frameQuickAnnotations.Text = "Add quick annotations";
			// 
			// btnAddDimensionInfo
			// 
			this.btnAddDimensionInfo.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.btnAddDimensionInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.btnAddDimensionInfo.ForeColor = System.Drawing.Color.Black;
			this.btnAddDimensionInfo.RALVONOContextMenu = null;
			this.btnAddDimensionInfo.Location = new System.Drawing.Point(8, 96);
			this.btnAddDimensionInfo.Name = "btnAddDimensionInfo";
			this.btnAddDimensionInfo.Size = new System.Drawing.Size(216, 21);
			this.btnAddDimensionInfo.TabIndex = 9;
			this.btnAddDimensionInfo.Text = "Dimension data";
			this.btnAddDimensionInfo.UseVisualStyleBackColor = false;
			this.btnAddDimensionInfo.CheckedChanged += new System.EventHandler(this.btnAddDimensionInfo_CheckedChanged);
			// 
			// btnAddMicronMarker
			// 
			this.btnAddMicronMarker.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.btnAddMicronMarker.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.btnAddMicronMarker.ForeColor = System.Drawing.Color.Black;
			this.btnAddMicronMarker.RALVONOContextMenu = null;
			this.btnAddMicronMarker.Location = new System.Drawing.Point(8, 72);
			this.btnAddMicronMarker.Name = "btnAddMicronMarker";
			this.btnAddMicronMarker.Size = new System.Drawing.Size(216, 21);
			this.btnAddMicronMarker.TabIndex = 8;
			this.btnAddMicronMarker.Text = "Micron scale";
			this.btnAddMicronMarker.UseVisualStyleBackColor = false;
			this.btnAddMicronMarker.CheckedChanged += new System.EventHandler(this.btnAddMicronMarker_CheckedChanged);
			// 
			// btnAddRelativeTimeStamp
			// 
			this.btnAddRelativeTimeStamp.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.btnAddRelativeTimeStamp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.btnAddRelativeTimeStamp.ForeColor = System.Drawing.Color.Black;
			this.btnAddRelativeTimeStamp.RALVONOContextMenu = null;
			this.btnAddRelativeTimeStamp.Location = new System.Drawing.Point(8, 48);
			this.btnAddRelativeTimeStamp.Name = "btnAddRelativeTimeStamp";
			this.btnAddRelativeTimeStamp.Size = new System.Drawing.Size(216, 21);
			this.btnAddRelativeTimeStamp.TabIndex = 7;
			this.btnAddRelativeTimeStamp.Text = "Relative timestamp";
			this.btnAddRelativeTimeStamp.UseVisualStyleBackColor = false;
			this.btnAddRelativeTimeStamp.CheckedChanged += new System.EventHandler(this.btnAddRelativeTimeStamp_CheckedChanged);
			// 
			// btnAddTimeStamp
			// 
			this.btnAddTimeStamp.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.btnAddTimeStamp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.btnAddTimeStamp.ForeColor = System.Drawing.Color.Black;
			this.btnAddTimeStamp.RALVONOContextMenu = null;
			this.btnAddTimeStamp.Location = new System.Drawing.Point(8, 24);
			this.btnAddTimeStamp.Name = "btnAddTimeStamp";
			this.btnAddTimeStamp.Size = new System.Drawing.Size(216, 21);
			this.btnAddTimeStamp.TabIndex = 6;
			this.btnAddTimeStamp.Text = "Timestamp";
			this.btnAddTimeStamp.UseVisualStyleBackColor = false;
			this.btnAddTimeStamp.CheckedChanged += new System.EventHandler(this.btnAddTimeStamp_CheckedChanged);
			// 
			// btnUseSavedAnnotations
			// 
			this.btnUseSavedAnnotations.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.btnUseSavedAnnotations.Enabled = false;
			this.btnUseSavedAnnotations.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.btnUseSavedAnnotations.ForeColor = System.Drawing.Color.Black;
			this.btnUseSavedAnnotations.RALVONOContextMenu = null;
			this.btnUseSavedAnnotations.Location = new System.Drawing.Point(120, 152);
			this.btnUseSavedAnnotations.Name = "btnUseSavedAnnotations";
			this.btnUseSavedAnnotations.Size = new System.Drawing.Size(208, 21);
			this.btnUseSavedAnnotations.TabIndex = 5;
			this.btnUseSavedAnnotations.Text = "Use stored annotations";
			this.btnUseSavedAnnotations.UseVisualStyleBackColor = false;
			this.btnUseSavedAnnotations.CheckedChanged += new System.EventHandler(this.UseSavedAnnotations_CheckedChanged);
			// 
			// btnExportViews
			// 
			this.btnExportViews.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.btnExportViews.Enabled = false;
			this.btnExportViews.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.btnExportViews.ForeColor = System.Drawing.Color.Black;
			this.btnExportViews.RALVONOContextMenu = null;
			this.btnExportViews.Location = new System.Drawing.Point(120, 178);
			this.btnExportViews.Name = "btnExportViews";
			this.btnExportViews.Size = new System.Drawing.Size(208, 21);
			this.btnExportViews.TabIndex = 14;
			this.btnExportViews.Text = "Export Views ";
			this.btnExportViews.UseVisualStyleBackColor = false;
			this.btnExportViews.CheckedChanged += new System.EventHandler(this.btnExportViews_CheckedChanged);
			// 
			// btnExportROIs
			// 
			this.btnExportROIs.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.btnExportROIs.Enabled = false;
			this.btnExportROIs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.btnExportROIs.ForeColor = System.Drawing.Color.Black;
			this.btnExportROIs.RALVONOContextMenu = null;
			this.btnExportROIs.Location = new System.Drawing.Point(119, 203);
			this.btnExportROIs.Name = "btnExportROIs";
			this.btnExportROIs.Size = new System.Drawing.Size(208, 21);
			this.btnExportROIs.TabIndex = 15;
			this.btnExportROIs.Text = "Export ROIs";
			this.btnExportROIs.UseVisualStyleBackColor = false;
			this.btnExportROIs.CheckedChanged += new System.EventHandler(this.btnExportROIs_CheckedChanged);
			// 
			// DialogExportAvi
			// 
			this.ClientSize = new System.Drawing.Size(400, 426);
			this.Controls.Add(this.btnExportROIs);
			this.Controls.Add(this.btnExportViews);
			this.Controls.Add(this.btnUseSavedAnnotations);
			this.Controls.Add(this.frameQuickAnnotations);
			this.Controls.Add(this.btnBrowseFolder);
			this.Controls.Add(this.m_fileName);
			this.Controls.Add(this.lblFolderLocation);
			this.Controls.Add(this.btnChannelsOverlayed);
			this.Controls.Add(this.txtFrameRate);
			this.Controls.Add(this.lblFrameRate);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnCompressionUsed);
			this.FontCaption = new System.Drawing.Font("UniversCond", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "DialogExportAvi";
			this.Resizeable = false;
			this.Text = "Export to AVI";
			this.Controls.SetChildIndex(this.btnCompressionUsed, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.btnOk, 0);
			this.Controls.SetChildIndex(this.lblFrameRate, 0);
			this.Controls.SetChildIndex(this.txtFrameRate, 0);
			this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
			this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
			this.Controls.SetChildIndex(this.CloseBtnBox, 0);
			this.Controls.SetChildIndex(this.btnChannelsOverlayed, 0);
			this.Controls.SetChildIndex(this.lblFolderLocation, 0);
			this.Controls.SetChildIndex(this.m_fileName, 0);
			this.Controls.SetChildIndex(this.btnBrowseFolder, 0);
			this.Controls.SetChildIndex(this.frameQuickAnnotations, 0);
			this.Controls.SetChildIndex(this.btnUseSavedAnnotations, 0);
			this.Controls.SetChildIndex(this.btnExportViews, 0);
			this.Controls.SetChildIndex(this.btnExportROIs, 0);
			((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).EndInit();
			this.frameQuickAnnotations.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Events on Form Elements
		/// <summary>
		/// The value is stored immediately, not when the dialog closes.
		/// </summary>
		private void CompressionUsed_CheckedChanged(object sender, System.EventArgs e)
		{
			UseCompression = btnCompressionUsed.Checked;
		}
		/// <summary>
		/// Setting e.Cancel keeps focus in the text box until the value is accepted. For example,
		/// "150" or "0.05" is out of range and shows the message, while text that cannot be parsed
		/// is rejected silently through the catch.
		/// </summary>
		private void txtFrameRate_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				double rate = System.Convert.ToDouble(txtFrameRate.Text);
				if (rate < m_minFramRate || rate > m_maxFrameRate)
				{
					e.Cancel = true;
					VelmeTro.GUI.RALVONOMessageBox.Show(m_frameRateErrorMessage, m_frameRateErrorTitle,
						MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				else
				{
					e.Cancel = false;
				}
			}
			catch
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Runs only after validation succeeded. Writing the parsed value back through FrameRate
		/// normalises the text, so "25" becomes "25.0".
		/// </summary>
		private void txtFrameRate_Validated(object sender, System.EventArgs e)
		{
			FrameRate = System.Convert.ToDouble(txtFrameRate.Text);
		}
		/// <summary>
		/// The value is written only while the box is enabled, so programmatic changes to a
		/// disabled box leave the stored setting alone.
		/// </summary>
		private void ChannelsOverlayed_CheckedChanged(object sender, System.EventArgs e)
		{
			if (btnChannelsOverlayed.Enabled)
			{
				UseOverlays = this.btnChannelsOverlayed.Checked;
			}
		}

		/// <summary>
		/// Starts in the last folder stored at an OK close and asks before overwriting an existing
		/// file. If the user cancels, the file name box keeps its previous text.
		/// </summary>
		private void btnBrowseFolder_Click(object sender, System.EventArgs e)
		{
			m_fileDialog.OverwritePrompt  = true;
			m_fileDialog.AddExtension     = true;
			m_fileDialog.CheckPathExists  = true;
			m_fileDialog.CreatePrompt     = false;
			m_fileDialog.DefaultExt       = "avi";
			m_fileDialog.Filter           = "AVI file|*.avi";
            m_fileDialog.InitialDirectory =
                GUISubject.ParameterSafes.ParameterSafe_ImageExport.Instance.LastSaveDirectory;
			if (m_fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				m_fileName.Text = m_fileDialog.FileName;
			}
		}
		/// <summary>
		/// Runs for every close, but stores nothing unless the result is OK.
		/// </summary>
		private void DialogExportAvi_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (DialogResult == System.Windows.Forms.DialogResult.OK)
			{
				// An empty file name yields null, and Directory.Exists(null) returns false. So
				// LastSaveDirectory is updated only to a folder that exists; for example,
				// "out\run.avi" gives "out" if that folder is present.
				string lastDir = String.IsNullOrEmpty(m_fileName.Text) ? null : System.IO.Path.GetDirectoryName(m_fileName.Text);
				if (System.IO.Directory.Exists(lastDir))
				{
                    GUISubject.ParameterSafes.ParameterSafe_ImageExport.Instance.LastSaveDirectory =
						lastDir;
				}
                // Reads FrameRate from the text box, which is stored even when the folder was not.
                GUISubject.ParameterSafes.ParameterSafe_ImageExport.Instance.LastFrameRate =
					this.FrameRate;
			}
		}

		/// <summary>
		/// Checking the box opens the configuration form seeded with the stored TimeStampInfo.
		/// After the form closes, a marker is built from the form's values and the form's
		/// AnnotationInfo is stored back. Unchecking clears the stored Show flag and removes one
		/// marker.
		/// </summary>
		private void btnAddTimeStamp_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!this.m_bInitComplete) return;

			VelmeTro.GUI.LMSCheckBox chk = sender as VelmeTro.GUI.LMSCheckBox;

			if (chk != null)
			{
				if (chk.Checked)
				{
					FormConfigureMarkerEntry form = new FormConfigureMarkerEntry();
                    form.AnnotationInfo =
                        GUISubject.ParameterSafes.ParameterSafe_ImageExport.Instance.TimeStampInfo;
					form.ShowDialog();

					ImageConversion.Markers.ExportMarkerDateTime m_timeStamp = new ExportMarkerDateTime();
					m_timeStamp.Color       = form.AnnotationColor;
					m_timeStamp.BackColor   = form.BackgroundColor;
					m_timeStamp.FontSize    = form.FontSize;
					m_timeStamp.MarkerEntryDockingLocation = form.AnnotationPosition;
				
					m_annotations.Add(m_timeStamp);
				
					m_timeStamp.StartTime = System.DateTime.MinValue;
                    GUISubject.ParameterSafes.ParameterSafe_ImageExport.Instance.TimeStampInfo =
						form.AnnotationInfo;
				}
				else
				{
                    GUISubject.ParameterSafes.ParameterSafe_ImageExport.Instance.TimeStampInfo.Show = false;

					foreach (ImageConversion.Markers.ExportMarkerEntry entry in m_annotations)
					{
						ImageConversion.Markers.ExportMarkerDateTime m_timeStamp = entry as ExportMarkerDateTime;
						// Only a DateTime marker with RelativeTime false counts here, so the
						// relative timestamp stays in the list.
						if (m_timeStamp != null && !m_timeStamp.RelativeTime)
						{
							m_annotations.Remove(m_timeStamp);
							// Leaving the loop right after Remove is required: changing an
							// ArrayList while a foreach enumerates it makes the next MoveNext
							// throw.
							break;
						}
					}
				}
			}
		}
		/// <summary>
		/// Follows the same pattern as btnAddTimeStamp_CheckedChanged, but uses
		/// RelativeTimeStampInfo and marks the new marker with RelativeTime = true.
		/// </summary>
		private void btnAddRelativeTimeStamp_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!this.m_bInitComplete) return;

			VelmeTro.GUI.LMSCheckBox chk = sender as VelmeTro.GUI.LMSCheckBox;

			if (chk != null)
			{
				if (chk.Checked)
				{
					FormConfigureMarkerEntry form = new FormConfigureMarkerEntry();
                    form.AnnotationInfo =
                        GUISubject.ParameterSafes.ParameterSafe_ImageExport.Instance.RelativeTimeStampInfo;
					form.ShowDialog();

					ImageConversion.Markers.ExportMarkerDateTime m_relativeTimeStamp    = new ExportMarkerDateTime();
					m_relativeTimeStamp.Color             = form.AnnotationColor;
					m_relativeTimeStamp.BackColor         = form.BackgroundColor;
					m_relativeTimeStamp.FontSize          = form.FontSize;
					m_relativeTimeStamp.MarkerEntryDockingLocation = form.AnnotationPosition;
					m_relativeTimeStamp.RelativeTime      = true;
				
					m_annotations.Add(m_relativeTimeStamp);	
                    GUISubject.ParameterSafes.ParameterSafe_ImageExport.Instance.RelativeTimeStampInfo =
						form.AnnotationInfo;
				}
				else
				{
					GUISubject.ParameterSafes.ParameterSafe_ImageExport.Instance.RelativeTimeStampInfo.Show = false;

					foreach (ImageConversion.Markers.ExportMarkerEntry entry in m_annotations)
					{
						ImageConversion.Markers.ExportMarkerDateTime m_relativeTimeStamp = entry as ExportMarkerDateTime;
						// Matches only the relative DateTime marker, which leaves the absolute
						// timestamp in place.
						if (m_relativeTimeStamp != null && m_relativeTimeStamp.RelativeTime)
						{
							m_annotations.Remove(m_relativeTimeStamp);
							break;
						}
					}
				}
				
			}
		}
		/// <summary>
		/// Follows the same pattern, using MicronScaleInfo and an ExportMarkerMicron. The removal
		/// takes the first ExportMarkerMicron found in the list.
		/// </summary>
		private void btnAddMicronMarker_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!this.m_bInitComplete) return;

			VelmeTro.GUI.LMSCheckBox chk = sender as VelmeTro.GUI.LMSCheckBox;

			if (chk != null)
			{
				if (chk.Checked)
				{
					FormConfigureMarkerEntry form = new FormConfigureMarkerEntry();
                    form.AnnotationInfo =
                        GUISubject.ParameterSafes.ParameterSafe_ImageExport.Instance.MicronScaleInfo;
					form.ShowDialog();

					ImageConversion.Markers.ExportMarkerMicron m_micronMarker         = new ExportMarkerMicron();
					m_micronMarker.Color                   = form.AnnotationColor;
					m_micronMarker.BackColor               = form.BackgroundColor;
					m_micronMarker.FontSize                = form.FontSize;
					m_micronMarker.MarkerEntryDockingLocation          = form.AnnotationPosition;
				
					m_annotations.Add(m_micronMarker);	
                    GUISubject.ParameterSafes.ParameterSafe_ImageExport.Instance.MicronScaleInfo =
						form.AnnotationInfo;
				}
				else
				{
					GUISubject.ParameterSafes.ParameterSafe_ImageExport.Instance.MicronScaleInfo.Show = false;

					foreach (ImageConversion.Markers.ExportMarkerEntry entry in m_annotations)
					{
						ImageConversion.Markers.ExportMarkerMicron m_micronMarker = entry as ExportMarkerMicron;
						if (m_micronMarker != null)
						{
							m_annotations.Remove(m_micronMarker);
							break;
						}
					}
				}
				
			}
		}
		/// <summary>
		/// Follows the same pattern, using DimensionDataInfo and an ExportMarkerText. The removal
		/// takes the first entry that casts to ExportMarkerText.
		/// </summary>
		private void btnAddDimensionInfo_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!m_bInitComplete) return;

			VelmeTro.GUI.LMSCheckBox chk = sender as VelmeTro.GUI.LMSCheckBox;

			if (chk != null)
			{
				if (chk.Checked)
				{
					FormConfigureMarkerEntry form = new FormConfigureMarkerEntry();
                    form.AnnotationInfo =
                        GUISubject.ParameterSafes.ParameterSafe_ImageExport.Instance.DimensionDataInfo;
					form.ShowDialog();

					ImageConversion.Markers.ExportMarkerText m_dimensionData        = new ExportMarkerText();
					m_dimensionData.Color                  = form.AnnotationColor;
					m_dimensionData.BackColor              = form.BackgroundColor;
					m_dimensionData.FontSize               = form.FontSize;
					m_dimensionData.MarkerEntryDockingLocation         = form.AnnotationPosition;
				
					m_annotations.Add(m_dimensionData);	
                    GUISubject.ParameterSafes.ParameterSafe_ImageExport.Instance.DimensionDataInfo =
						form.AnnotationInfo;
				}
				else
				{
                    GUISubject.ParameterSafes.ParameterSafe_ImageExport.Instance.DimensionDataInfo.Show = false;

					foreach (ImageConversion.Markers.ExportMarkerEntry entry in m_annotations)
					{
						ImageConversion.Markers.ExportMarkerText m_dimensionData = entry as ExportMarkerText;
						if (m_dimensionData != null)
						{
							m_annotations.Remove(m_dimensionData);
							break;
						}
					}
				}
			}
		}
		/// <summary>
		/// Writes the preference only after initialisation and only while the box is enabled. A
		/// forced untick from CheckAnotations therefore does not overwrite UseStoredAnnotations.
		/// </summary>
		private void UseSavedAnnotations_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!this.m_bInitComplete) return;

			if (this.btnUseSavedAnnotations.Enabled)
			{
				UseStoredAnnotations = this.btnUseSavedAnnotations.Checked;
			}
		}


		/// <summary>
		/// Returns false when no element is selected (ID 0 or less). Returns true at once if the
		/// scale-bar ROI set has any entries. Otherwise it checks the selected element and its
		/// children for an image whose annotations attachment holds a non-empty AnnotationArray.
		/// </summary>
		private bool HasStoredAnnotations()
		{
			bool hasAnnotations = false;

            int selectedElementID =
                GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get();

            try
            {
                if (selectedElementID > 0)
                {
                    // Check for scale Bar ROISet
                    CommonDataStructures.ROIs.ROISet scaleBarSet =
						CommonDataStructures.ROIs.ROIRepository.Instance.GetROISet(
						CommonDataStructures.ROIs.ROIRepository.ROISetIDScaleBar);
                    if (scaleBarSet.Count > 0) return true;

					AnnotationsAttachment annotationsAttachment = new AnnotationsAttachment();
                    TaldeVel.DMObject entry = null;
                    ArrayList elementList = new ArrayList(20);

                    if (selectedElementID > 0)
                    {
                        entry = GUISubject.DataManager.Instance.Factory.GetElement(
							selectedElementID);
                        // The children list replaces the empty list created above, and the element
                        // itself is then appended, so the element is checked after its children.
                        elementList = entry.GetChildren();
                    }
                    elementList.Add(entry);

                    foreach (TaldeVel.DMObject obj in elementList)
                    {
                        // Only DMImage objects carry the attachment checked here; null entries and
                        // other object kinds are skipped.
                        if (obj == null || (!(obj is TaldeVel.DMImage))) continue;

                        TaldeVel.DMImage image = (TaldeVel.DMImage)obj;
                        // The same attachment object is passed to each image, and its
                        // AnnotationArray is inspected right after the call.
                        image.GetAttachment((TaldeVel.DMAttachment)
							annotationsAttachment);
                        if (annotationsAttachment.AnnotationArray != null
                            && annotationsAttachment.AnnotationArray.Count > 0)
                        {
                            hasAnnotations = true;
                            break;
                        }
                    }
                }
            }
            catch (TaldeVel.DMException ex)
            {
                // A DMException is traced, and the method returns whatever was found before it was
                // thrown, which is false unless an earlier image matched.
                SoftwarePatterns.DebugTracer tracer = new SoftwarePatterns.DebugTracer();
                tracer.Write(ex);
                tracer.Trace();
            }
            return hasAnnotations;
		}

		#endregion
		/// <summary>
		/// Follows the same rule as the ROI handler below: after initialisation, an enabled box
		/// writes straight to the shared ExportViews setting.
		/// </summary>
		private void btnExportViews_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!this.m_bInitComplete) return;

			if (this.btnExportViews.Enabled)
			{
				ExportViews = this.btnExportViews.Checked;
			}
		}
		private void btnExportROIs_CheckedChanged(object sender, System.EventArgs e)
		{
			// Programmatic changes during construction, or while the box is disabled because no
			// ROIs are available, do not change the stored ExportROIs value.
			if (!this.m_bInitComplete) return;

			if (this.btnExportROIs.Enabled)
			{
				ExportROIs = this.btnExportROIs.Checked;
			}
		}

	}
}
