/*
 * Modal dialog that gathers the settings for writing a .mov file: destination path, frame rate,
 * compression, channel overlay, stored annotations, views, ROIs and four kinds of quick annotation
 * markers. Most options read and write straight through to the shared
 * ParameterSafe_ImageExport.Instance, so a checkbox change is stored at once, while the frame rate
 * and the last save directory are stored only when the dialog closes with OK. The constructor
 * fills the controls from that store, builds m_annotations from the four stored AnnotationInfo
 * records, and only then sets m_bInitComplete so the CheckedChanged handlers begin reacting.
 * Setting ElementName, AnotationsAllowed, ViewsAvailable or ROIsAvailable afterwards re-syncs the
 * matching controls, and FileName, FrameRate and Annotations hold the result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.IO;

using SoftwarePatterns;

using CommonDataStructures.ROIs;
using CommonDataStructures.Attachments;

using TaldeVel;

using ImageConversion.Markers;

using ResLibrary;

using GUISubject.ParameterSafes;
using VelmeTro.GUI;
using System.Collections;

namespace LASLife.Forms
{
	/// <summary>
	/// Show infos and set the configuration data for QuickTime export.
	/// </summary>
	public class DialogExportQuickTime : VelmeTro.GUI.LMSForm
	{
        #region ------------- Constants ------------------
        /// <summary>
        /// Inclusive bounds checked by txtFrameRate_Validating and also formatted into the error
        /// message, so 0.1 and 100 are both accepted.
        /// </summary>
        const double m_minFramRate = 0.1;
        const double m_maxFrameRate = 100;
        #endregion

		private VelmeTro.GUI.LMSButton btnCancel;
		private VelmeTro.GUI.LMSButton btnOk;
        private VelmeTro.GUI.LMSCheckBox btnCompressionUsed;
        private VelmeTro.GUI.LMSLabel lblFrameRate;
        private VelmeTro.GUI.RALVONOTextBox txtFrameRate;

		/// <summary>
		/// Kept as a field so the name set through ElementName is already the dialog's FileName
		/// when Browse opens it.
		/// </summary>
		System.Windows.Forms.SaveFileDialog m_fileDialog = new System.Windows.Forms.SaveFileDialog();
		
		/// <summary>
		/// Starts true, so the quick annotation checkboxes stay enabled unless AnotationsAllowed is
		/// set to false.
		/// </summary>
		private bool m_bAnotationsAllowed = true;
		/// <summary>
		/// Live list of marker objects for the checked quick annotations; the CheckedChanged
		/// handlers add and remove entries, and Annotations hands out this same list.
		/// </summary>
		ArrayList m_annotations;
		
		bool m_bHideOverlays = false;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// False until the end of the constructor. The constructor assigns Checked on several
		/// boxes, which raises their CheckedChanged events; the guarded handlers return early, so
		/// no configuration form opens and no second marker is added for an annotation the
		/// constructor already built.
		/// </summary>
		private bool m_bInitComplete;
        private LMSCheckBox btnChannelsOverlayed;
        private LMSButton btnBrowseFolder;
        private LMSLabel lblFolderLocation;
        private RALVONOTextBox m_fileName;
        private string m_frameRateErrorMessage;
        private LMSCheckBox btnAddMicronMarker;
        private LMSCheckBox btnAddRelativeTimeStamp;
        private LMSCheckBox btnAddTimeStamp;
        private LMSCheckBox btnAddDimensionInfo;
        private LMSCheckBox btnUseSavedAnnotations;
        private RALVONOFrameLabel frameQuickAnnotations;
        private string m_frameRateErrorTitle;
        private LMSCheckBox btnExportViews;
        private LMSCheckBox btnExportROIs;
        private bool m_bViewsAvailable;
        private bool m_bROIsAvailable;
        private string m_elementName;

        public bool IsQuickTimeAvailable()
        {
            return ImageConversion.QuickTimeExportFilter.isQuickTimeAvailable();
        }

		public bool AnotationsAllowed
		{
			get
			{
				return m_bAnotationsAllowed;
			}
			set
			{
				m_bAnotationsAllowed = value;
				// Re-applies the enabled state at once, so the setter can be used after the dialog
				// is built.
				CheckAnotations();
			}
		}
		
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
		/// The four quick annotation boxes follow the flag alone; the stored-annotations box also
		/// needs HasStoredAnnotations, and it is shown checked only while enabled. Forcing Checked
		/// to false on a disabled box leaves the stored preference unchanged, because
		/// UseSavedAnnotations_CheckedChanged writes only while the box is enabled.
		/// </summary>
		private void CheckAnotations()
		{
			btnAddMicronMarker.Enabled = m_bAnotationsAllowed;
			btnAddRelativeTimeStamp.Enabled = m_bAnotationsAllowed;
			btnAddTimeStamp.Enabled = m_bAnotationsAllowed;
			btnAddDimensionInfo.Enabled = m_bAnotationsAllowed;
			
			btnUseSavedAnnotations.Enabled = m_bAnotationsAllowed && HasStoredAnnotations();
			btnUseSavedAnnotations.Checked = btnUseSavedAnnotations.Enabled && UseStoredAnnotations;
		}
		
		/// <summary>
		/// The box can show checked only when views are available, and it is disabled when they are
		/// not.
		/// </summary>
		private void CheckExportViews()
		{
			btnExportViews.Checked = ExportViews && m_bViewsAvailable;
			btnExportViews.Enabled = m_bViewsAvailable;
		}
		
		private void CheckExportROIs()
		{
			btnExportROIs.Checked = ExportROIs && m_bROIsAvailable;
			btnExportROIs.Enabled = m_bROIsAvailable;
		}

		public bool UseOverlays
		{
			get
			{
				return ParameterSafe_ImageExport.Instance.OverlayChannels;
			}
			set
			{
				ParameterSafe_ImageExport.Instance.OverlayChannels = value;
			}
		}
		
		public bool HideOverlays
		{
			get
			{
				return m_bHideOverlays;
			}
			set
			{
				m_bHideOverlays = value;
				// Only hides or shows the checkbox; the stored OverlayChannels value is left as it
				// is.
				btnChannelsOverlayed.Visible = !m_bHideOverlays;
			}
		}
		
		public bool UseStoredAnnotations
		{
			get
			{
				return ParameterSafe_ImageExport.Instance.UseStoredAnnotations;
			}
			set
			{
				ParameterSafe_ImageExport.Instance.UseStoredAnnotations = value;
			}
		}
		
		public bool ExportViews
		{
			get
			{
				return ParameterSafe_ImageExport.Instance.ExportViews;
			}
			set
			{
				ParameterSafe_ImageExport.Instance.ExportViews = value;
				CheckExportViews();
			}
		}
		
		public bool ExportROIs
		{
			get
			{
				return ParameterSafe_ImageExport.Instance.ExportROIs;
			}
			set
			{
				ParameterSafe_ImageExport.Instance.ExportROIs = value;
				CheckExportROIs();
			}
		}

		public string ElementName
		{
			get
			{
				return m_elementName;
			}
			set
			{
				m_elementName = value;
				
				// Replaces the element's extension with .mov and puts the result in the last save
				// directory; for example "Series 3.tif" with a last directory of D:\out gives
				// D:\out\Series 3.mov, shown in the text box and used as the save dialog default.
				string name = Path.GetFileNameWithoutExtension(value) + ".mov";
				name = Path.Combine(ParameterSafe_ImageExport.Instance.LastSaveDirectory, name);
				m_fileDialog.FileName = name;
				m_fileName.Text = name;
			}
		}
		
		public string FileName
		{
			get
			{
				// Returns whatever the text box holds, whether typed by hand or chosen through
				// Browse.
				return m_fileName.Text;
			}
			private set
			{
				m_fileName.Text = value;				
			}
		}
		
		public double FrameRate
		{
			get 
			{
                return Convert.ToDouble(txtFrameRate.Text);
			}
			set
			{
                try
                {
                    // One decimal place: 3 shows as "3.0" and 7.46 as "7.5"; if formatting throws,
                    // the box falls back to "3.0".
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
				// Compression is kept in the store's UseAVICompression entry, the same entry this
				// property reads back.
				return ParameterSafe_ImageExport.Instance.UseAVICompression;
			}
			set
			{
				ParameterSafe_ImageExport.Instance.UseAVICompression = value;
			}
		}
		
		/// <summary>
		/// The same list object the handlers change, not a copy.
		/// </summary>
		public ArrayList Annotations
		{
			get 
			{
				return m_annotations;
			}
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public DialogExportQuickTime()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// These Checked assignments raise CheckedChanged before m_bInitComplete is set; the
			// compression and overlay handlers only write the same stored value back.
			btnCompressionUsed.Checked = UseCompression;
			
            btnUseSavedAnnotations.Text = ResObj.Instance.GetString("ID_ExportImageUseStoredAnnotations");
			btnUseSavedAnnotations.Visible = true;
			// Same rule as CheckAnotations, without the AnotationsAllowed test because that flag
			// starts true.
			btnUseSavedAnnotations.Enabled = HasStoredAnnotations();
			btnUseSavedAnnotations.Checked = btnUseSavedAnnotations.Enabled && UseStoredAnnotations;

			btnChannelsOverlayed.Checked = UseOverlays;
			btnChannelsOverlayed.Text	   = ResObj.Instance.GetString("ID_Export_Image_Overlay_Channels");
			this.btnChannelsOverlayed.Visible = !m_bHideOverlays;

            btnCompressionUsed.Text = ResObj.Instance.GetString("ID_Export_Compression");
            lblFrameRate.Text = ResObj.Instance.GetString("ID_Export_Frame_Rate");

            this.Text = ResObj.Instance.GetString("ID_Export_QuickTime_Dlg_Name");
            lblFolderLocation.Text = ResObj.Instance.GetString("ID_Export_Destination_Folder");
			btnBrowseFolder.Text = ResObj.Instance.GetString("ID_Export_Browse");
			
			frameQuickAnnotations.Text = ResObj.Instance.GetString("ID_ExportQuickAnnots");
			
			btnAddMicronMarker.Text = ResObj.Instance.GetString("ID_ExportMicronMarker");
			btnAddRelativeTimeStamp.Text = ResObj.Instance.GetString("ID_ExportRelativeTime");
			btnAddTimeStamp.Text = ResObj.Instance.GetString("ID_ExportTimestamp");
			btnAddDimensionInfo.Text = ResObj.Instance.GetString("ID_ExportDimension");
			
			this.StartPosition = FormStartPosition.CenterScreen;

            string ratemessage = ResObj.Instance.GetString("ID_ExportQuickTimeRateError");
            // The resource text is a format template whose two placeholders receive "0.1" and
            // "100.0".
            m_frameRateErrorMessage = String.Format(ratemessage, m_minFramRate.ToString("0.0"), m_maxFrameRate.ToString("0.0"));
            m_frameRateErrorTitle = ResObj.Instance.GetString("ID_Error_Title");

            m_annotations = new ArrayList();
            
			//fill info...
			FrameRate = ParameterSafe_ImageExport.Instance.LastFrameRate;
            // Each stored record whose Show flag is set yields one marker, in the order timestamp,
            // relative timestamp, micron scale, dimension data, and its checkbox is checked to
            // match.
            ParameterSafe_ImageExport.AnnotationInfo info = ParameterSafe_ImageExport.Instance.TimeStampInfo;
			
			btnAddTimeStamp.Checked = info.Show;
			if(info.Show)
			{
				ExportMarkerDateTime marker = new ExportMarkerDateTime();
				marker.Color = info.Color;
			    marker.BackColor = info.BackColor;
				marker.FontSize = info.FontSize;
				marker.MarkerEntryDockingLocation = info.Position;
			    m_annotations.Add(marker);
			    marker.StartTime = DateTime.MinValue;
			}
			
			info = ParameterSafe_ImageExport.Instance.RelativeTimeStampInfo;
			btnAddRelativeTimeStamp.Checked = info.Show;
			if(info.Show)
			{
				ExportMarkerDateTime marker = new ExportMarkerDateTime();
				marker.Color = info.Color;
			    marker.BackColor = info.BackColor;
				marker.FontSize = info.FontSize;
				marker.MarkerEntryDockingLocation = info.Position;
			    // RelativeTime is what tells the two ExportMarkerDateTime markers apart; the
			    // uncheck handlers use it to remove the right one.
			    marker.RelativeTime = true;
			    m_annotations.Add(marker);
			}
			
			info = ParameterSafe_ImageExport.Instance.MicronScaleInfo;
			btnAddMicronMarker.Checked = info.Show;
			if(info.Show)
			{
				ExportMarkerMicron marker = new ExportMarkerMicron();
				marker.Color = info.Color;
			    marker.BackColor = info.BackColor;
				marker.FontSize = info.FontSize;
				marker.MarkerEntryDockingLocation = info.Position;
			    m_annotations.Add(marker);
			}
			
			info = ParameterSafe_ImageExport.Instance.DimensionDataInfo;
			btnAddDimensionInfo.Checked = info.Show;
			if(info.Show)
			{
				ExportMarkerText marker = new ExportMarkerText();
				marker.Color = info.Color;
			    marker.BackColor = info.BackColor;
				marker.FontSize = info.FontSize;
				marker.MarkerEntryDockingLocation = info.Position;
			    m_annotations.Add(marker);
			}
			
			this.Closing += new System.ComponentModel.CancelEventHandler(DialogExportQuickTime_Closing);
			// Set only after every Checked assignment above, so the guarded handlers ignored them.
			m_bInitComplete = true;
			
			// The availability flags are still false here, so the Views and ROIs boxes start
			// disabled and unchecked until ViewsAvailable or ROIsAvailable is set.
			CheckAnotations();
			CheckExportViews();
			CheckExportROIs();
		}


		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogExportQuickTime));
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
			this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
			this.btnCancel.CornerType = VelmeTro.GUI.RoundedCorner.BottomRight;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FixAlignment = true;
			this.btnCancel.FixButtonSize = VelmeTro.GUI.ButtonSize.NORMAL;
			this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.btnCancel.LMSContextMenu = null;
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
			this.btnOk.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
			this.btnOk.CornerType = VelmeTro.GUI.RoundedCorner.BottomRight;
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.FixAlignment = true;
			this.btnOk.FixButtonSize = VelmeTro.GUI.ButtonSize.NORMAL;
			this.btnOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.btnOk.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.btnOk.LMSContextMenu = null;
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
			this.btnCompressionUsed.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
			this.btnCompressionUsed.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.btnCompressionUsed.ForeColor = System.Drawing.Color.Black;
			this.btnCompressionUsed.LMSContextMenu = null;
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
			this.txtFrameRate.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.txtFrameRate.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
			this.txtFrameRate.ColorSignalIfSubmitted = true;
			this.txtFrameRate.Font = new System.Drawing.Font("Arial", 8F);
			this.txtFrameRate.ForeColor = System.Drawing.Color.Black;
			this.txtFrameRate.LMSContextMenu = null;
			this.txtFrameRate.Location = new System.Drawing.Point(120, 72);
			this.txtFrameRate.Name = "txtFrameRate";
			this.txtFrameRate.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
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
			this.lblFrameRate.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.lblFrameRate.BorderVisible = false;
			this.lblFrameRate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.lblFrameRate.LMSContextMenu = null;
			this.lblFrameRate.Location = new System.Drawing.Point(40, 72);
			this.lblFrameRate.Name = "lblFrameRate";
			this.lblFrameRate.Size = new System.Drawing.Size(72, 16);
			this.lblFrameRate.TabIndex = 8;
			this.lblFrameRate.Text = "Frames / sec";
			// 
			// btnChannelsOverlayed
			// 
			this.btnChannelsOverlayed.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
			this.btnChannelsOverlayed.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.btnChannelsOverlayed.ForeColor = System.Drawing.Color.Black;
			this.btnChannelsOverlayed.LMSContextMenu = null;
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
			this.btnBrowseFolder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
			this.btnBrowseFolder.CornerType = VelmeTro.GUI.RoundedCorner.BottomRight;
			this.btnBrowseFolder.FixAlignment = true;
			this.btnBrowseFolder.FixButtonSize = VelmeTro.GUI.ButtonSize.NORMAL;
			this.btnBrowseFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.btnBrowseFolder.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.btnBrowseFolder.LMSContextMenu = null;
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
			this.m_fileName.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.m_fileName.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
			this.m_fileName.ColorSignalIfSubmitted = true;
			this.m_fileName.Font = new System.Drawing.Font("Arial", 8F);
			this.m_fileName.ForeColor = System.Drawing.Color.Black;
			this.m_fileName.LMSContextMenu = null;
			this.m_fileName.Location = new System.Drawing.Point(120, 40);
			this.m_fileName.Name = "m_fileName";
			this.m_fileName.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
			this.m_fileName.SignalInterval = 100;
			this.m_fileName.Size = new System.Drawing.Size(192, 20);
			this.m_fileName.SubmitInterval = 2000;
			this.m_fileName.SubmitTextOnLostFocus = true;
			this.m_fileName.TabIndex = 0;
			// 
			// lblFolderLocation
			// 
			this.lblFolderLocation.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.lblFolderLocation.BorderVisible = false;
			this.lblFolderLocation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.lblFolderLocation.LMSContextMenu = null;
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
			this.frameQuickAnnotations.LMSContextMenu = null;
			this.frameQuickAnnotations.Location = new System.Drawing.Point(112, 229);
			this.frameQuickAnnotations.Name = "frameQuickAnnotations";
			this.frameQuickAnnotations.Size = new System.Drawing.Size(232, 128);
			this.frameQuickAnnotations.TabIndex = 13;
			this.frameQuickAnnotations.Text = "Add quick annotations";
			// 
			// btnAddDimensionInfo
			// 
			this.btnAddDimensionInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
			this.btnAddDimensionInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.btnAddDimensionInfo.ForeColor = System.Drawing.Color.Black;
			this.btnAddDimensionInfo.LMSContextMenu = null;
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
			this.btnAddMicronMarker.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
			this.btnAddMicronMarker.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.btnAddMicronMarker.ForeColor = System.Drawing.Color.Black;
			this.btnAddMicronMarker.LMSContextMenu = null;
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
			this.btnAddRelativeTimeStamp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
			this.btnAddRelativeTimeStamp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.btnAddRelativeTimeStamp.ForeColor = System.Drawing.Color.Black;
			this.btnAddRelativeTimeStamp.LMSContextMenu = null;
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
			this.btnAddTimeStamp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
			this.btnAddTimeStamp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.btnAddTimeStamp.ForeColor = System.Drawing.Color.Black;
			this.btnAddTimeStamp.LMSContextMenu = null;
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
			this.btnUseSavedAnnotations.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
			this.btnUseSavedAnnotations.Enabled = false;
			this.btnUseSavedAnnotations.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.btnUseSavedAnnotations.ForeColor = System.Drawing.Color.Black;
			this.btnUseSavedAnnotations.LMSContextMenu = null;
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
			this.btnExportViews.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
			this.btnExportViews.Enabled = false;
			this.btnExportViews.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.btnExportViews.ForeColor = System.Drawing.Color.Black;
			this.btnExportViews.LMSContextMenu = null;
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
			this.btnExportROIs.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
			this.btnExportROIs.Enabled = false;
			this.btnExportROIs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.btnExportROIs.ForeColor = System.Drawing.Color.Black;
			this.btnExportROIs.LMSContextMenu = null;
			this.btnExportROIs.Location = new System.Drawing.Point(119, 203);
			this.btnExportROIs.Name = "btnExportROIs";
			this.btnExportROIs.Size = new System.Drawing.Size(208, 21);
			this.btnExportROIs.TabIndex = 15;
			this.btnExportROIs.Text = "Export ROIs";
			this.btnExportROIs.UseVisualStyleBackColor = false;
			this.btnExportROIs.CheckedChanged += new System.EventHandler(this.btnExportROIs_CheckedChanged);
			// 
			// DialogExportQuickTime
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
			this.FontCaption = new System.Drawing.Font("UniversCond", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "DialogExportQuickTime";
			this.Resizeable = false;
			this.Text = "Export to QuickTime";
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

		private void CompressionUsed_CheckedChanged(object sender, System.EventArgs e)
		{
			this.UseCompression = this.btnCompressionUsed.Checked;
		}

		private void txtFrameRate_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
            try
            {
                double frameRateValue = Convert.ToDouble(txtFrameRate.Text);

                if (frameRateValue < m_minFramRate || frameRateValue > m_maxFrameRate)
                {                  
                    e.Cancel = true;
                    RALVONOMessageBox.Show(m_frameRateErrorMessage, m_frameRateErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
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

        private void txtFrameRate_Validated(object sender, System.EventArgs e)
        {
            // Runs only after Validating passed, and the round trip through the setter normalises
            // the text, for example "25" becomes "25.0".
            FrameRate = Convert.ToDouble(txtFrameRate.Text);
        }

		private void ChannelsOverlayed_CheckedChanged(object sender, System.EventArgs e)
		{
			if (btnChannelsOverlayed.Enabled)
			{
				UseOverlays = btnChannelsOverlayed.Checked;
			}
		}

		/// <summary>
		/// Options are reapplied on each click; InitialDirectory comes from the store and FileName
		/// keeps its previous value. Cancelling the save dialog leaves the text box unchanged.
		/// </summary>
		private void btnBrowseFolder_Click(object sender, System.EventArgs e)
		{
			m_fileDialog.OverwritePrompt = true;
			m_fileDialog.AddExtension = true;
			m_fileDialog.CheckPathExists = true;
			m_fileDialog.CreatePrompt = false;
			m_fileDialog.DefaultExt = "mov";
			m_fileDialog.Filter = "QuickTime file|*.mov";

			m_fileDialog.InitialDirectory = ParameterSafe_ImageExport.Instance.LastSaveDirectory;

			if (m_fileDialog.ShowDialog() == DialogResult.OK)
			{
				m_fileName.Text = m_fileDialog.FileName; 
			}
		}
		
		private void DialogExportQuickTime_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Nothing is stored on Cancel or when the window is closed without OK.
			if(DialogResult == DialogResult.OK)
			{
				//only save the directory switchted to if we write out a new file
				string lastDir = String.IsNullOrEmpty(m_fileName.Text) ? null : Path.GetDirectoryName(m_fileName.Text);

				if (Directory.Exists(lastDir))
				{
					ParameterSafe_ImageExport.Instance.LastSaveDirectory = lastDir;
				}
				
				// The getter parses the box text, so it relies on the text having passed
				// validation.
				ParameterSafe_ImageExport.Instance.LastFrameRate = FrameRate;
			}
		}
		
		/// <summary>
		/// Opens the configuration form modally, seeded with the stored record, then builds the
		/// marker from the values the form reports; the form's dialog result is not inspected.
		/// </summary>
		private void btnAddTimeStamp_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!m_bInitComplete)
				return;

			VelmeTro.GUI.LMSCheckBox box = sender as VelmeTro.GUI.LMSCheckBox;
			if(box == null)
				return;
			
			if(box.Checked)
			{
			    FormConfigureMarkerEntry configForm = new FormConfigureMarkerEntry();
				configForm.AnnotationInfo = ParameterSafe_ImageExport.Instance.TimeStampInfo;
				configForm.ShowDialog();
				
				ExportMarkerDateTime marker = new ExportMarkerDateTime();
				marker.Color = configForm.AnnotationColor;
				marker.BackColor = configForm.BackgroundColor;
				marker.FontSize = configForm.FontSize;
				marker.MarkerEntryDockingLocation = configForm.AnnotationPosition;
			    m_annotations.Add(marker);
			    marker.StartTime = DateTime.MinValue;
			    // Keeps the form's settings so the next dialog instance rebuilds this marker in
			    // its constructor.
			    ParameterSafe_ImageExport.Instance.TimeStampInfo = configForm.AnnotationInfo;
			}
			else
			{
				// Clearing Show on the stored record means the next dialog will neither check the
				// box nor recreate the marker.
				ParameterSafe_ImageExport.Instance.TimeStampInfo.Show = false;
				
				
				// Removes the first absolute-time marker. The break is needed because removing
				// from an ArrayList during foreach invalidates the enumerator, and the next step
				// would throw InvalidOperationException.
				foreach(ExportMarkerEntry marker in m_annotations)
			    {
			        ExportMarkerDateTime dt = marker as ExportMarkerDateTime;
			        if(dt != null && !dt.RelativeTime)
			        {
			            m_annotations.Remove(dt);
			            break;
			        }
				}
			}
		}
		
		/// <summary>
		/// Same flow as the timestamp handler, but for the marker whose RelativeTime is true.
		/// </summary>
		private void btnAddRelativeTimeStamp_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!m_bInitComplete)
				return;

			VelmeTro.GUI.LMSCheckBox box = sender as VelmeTro.GUI.LMSCheckBox;
			if(box == null)
				return;
			
			if(box.Checked)
			{
			    FormConfigureMarkerEntry configForm = new FormConfigureMarkerEntry();
				configForm.AnnotationInfo = ParameterSafe_ImageExport.Instance.RelativeTimeStampInfo;
				configForm.ShowDialog();
				
				ExportMarkerDateTime marker = new ExportMarkerDateTime();
				marker.Color = configForm.AnnotationColor;
				marker.BackColor = configForm.BackgroundColor;
				marker.FontSize = configForm.FontSize;
				marker.MarkerEntryDockingLocation = configForm.AnnotationPosition;
			    marker.RelativeTime = true;
			    m_annotations.Add(marker);
			    ParameterSafe_ImageExport.Instance.RelativeTimeStampInfo = configForm.AnnotationInfo;
			}
			else
			{
				ParameterSafe_ImageExport.Instance.RelativeTimeStampInfo.Show = false;
				
			    foreach(ExportMarkerEntry marker in m_annotations)
			    {
			        ExportMarkerDateTime dt = marker as ExportMarkerDateTime;
			        if(dt != null && dt.RelativeTime)
			        {
			            m_annotations.Remove(dt);
			            break;
			        }
				}
			}
		}
		
		/// <summary>
		/// Same flow for the micron scale; unchecking removes the first ExportMarkerMicron found in
		/// the list.
		/// </summary>
		private void btnAddMicronMarker_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!m_bInitComplete)
				return;

			VelmeTro.GUI.LMSCheckBox box = sender as VelmeTro.GUI.LMSCheckBox;
			if(box == null)
				return;
			
			if(box.Checked)
			{
			    FormConfigureMarkerEntry configForm = new FormConfigureMarkerEntry();
				configForm.AnnotationInfo = ParameterSafe_ImageExport.Instance.MicronScaleInfo;
				configForm.ShowDialog();
				
				ExportMarkerMicron marker = new ExportMarkerMicron();
				marker.Color = configForm.AnnotationColor;
				marker.BackColor = configForm.BackgroundColor;
				marker.FontSize = configForm.FontSize;
				marker.MarkerEntryDockingLocation = configForm.AnnotationPosition;
			    m_annotations.Add(marker);
			    ParameterSafe_ImageExport.Instance.MicronScaleInfo = configForm.AnnotationInfo;
			}
			else
			{
				ParameterSafe_ImageExport.Instance.MicronScaleInfo.Show = false;
				
			    foreach(ExportMarkerEntry marker in m_annotations)
			    {
			        ExportMarkerMicron nn = marker as ExportMarkerMicron;
			        if(nn != null)
			        {
			            m_annotations.Remove(nn);
			            break;
			        }
				}
			}
		}
		
		/// <summary>
		/// Same flow for dimension data; unchecking removes the first entry that is an
		/// ExportMarkerText.
		/// </summary>
		private void btnAddDimensionInfo_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!m_bInitComplete)
				return;

			VelmeTro.GUI.LMSCheckBox box = sender as VelmeTro.GUI.LMSCheckBox;
			if(box == null)
				return;
			
			if(box.Checked)
			{
			    FormConfigureMarkerEntry configForm = new FormConfigureMarkerEntry();
				configForm.AnnotationInfo = ParameterSafe_ImageExport.Instance.DimensionDataInfo;
				configForm.ShowDialog();
				
				ExportMarkerText marker = new ExportMarkerText();
				marker.Color = configForm.AnnotationColor;
				marker.BackColor = configForm.BackgroundColor;
				marker.FontSize = configForm.FontSize;
				marker.MarkerEntryDockingLocation = configForm.AnnotationPosition;
			    m_annotations.Add(marker);

			    ParameterSafe_ImageExport.Instance.DimensionDataInfo = configForm.AnnotationInfo;
			}
			else
			{
				ParameterSafe_ImageExport.Instance.DimensionDataInfo.Show = false;
				
			    foreach(ExportMarkerEntry marker in m_annotations)
			    {
			        ExportMarkerText nn = marker as ExportMarkerText;
			        if(nn != null)
			        {
			            m_annotations.Remove(nn);
			            break;
			        }
				}
			}
		}
		
		private void UseSavedAnnotations_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!m_bInitComplete)
				return;
				
			// The write happens only while the box is enabled, so CheckAnotations unchecking a
			// disabled box does not clear the stored choice.
			if (btnUseSavedAnnotations.Enabled)
			{
				UseStoredAnnotations = btnUseSavedAnnotations.Checked;
			}
		}

		/// <summary>
		/// Returns true only when an element is selected (ID above zero) and either the scale bar
		/// ROI set is not empty or the element itself or one of its DMImage children has a
		/// non-empty annotation array. A DMException is traced and the method returns false.
		/// </summary>
		private bool HasStoredAnnotations()
		{
			bool bHasStoredAnnotations = false;

			int idElement = GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get();
			try
			{
				if  (idElement > 0)
				{
					ROISet roiSet = ROIRepository.Instance.GetROISet(ROIRepository.ROISetIDScaleBar);
					if (roiSet.Count > 0)
					{
						return true;
					}

					// One attachment object is reused for every image; its AnnotationArray is read
					// right after each GetAttachment call.
					AnnotationsAttachment attachment = new AnnotationsAttachment();
					DMObject dmObj = GUISubject.DataManager.Instance.Factory.GetElement(idElement);

					ArrayList currentList = dmObj.GetChildren();
					// The element is appended to its children's list so the selected element
					// itself is also checked.
					currentList.Add(dmObj);
					foreach (DMObject child in currentList)
					{
						if (child != null && child is DMImage)
						{
							DMImage image = (DMImage)child;
							image.GetAttachment(attachment);
							if (attachment.AnnotationArray != null && attachment.AnnotationArray.Count > 0)
							{
								bHasStoredAnnotations = true;
								break;
							}
						}
					}
				}
			}
			catch (DMException exc)
			{
				DebugTracer trace = new DebugTracer();
				trace.Write(exc);
				trace.Trace();
			}

			return bHasStoredAnnotations;
		}

        private void btnExportViews_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!m_bInitComplete)
				return;
				
			// Like the other guarded handlers, only writes while enabled, so Checked changes made
			// to a disabled box are not saved.
			if (btnExportViews.Enabled)
			{
				ExportViews = btnExportViews.Checked;
			}
		}

		private void btnExportROIs_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!m_bInitComplete)
				return;
				
			// Mirrors the Views handler for the ROI export flag.
			if (btnExportROIs.Enabled)
			{
				ExportROIs = btnExportROIs.Checked;
			}
		}
	}

}
