/*
 * Dialog for entering annotation text, either as free text or as a formatted date and time, plus
 * the colour and font to draw it with. The Text and Date/Time radio pair switches between the two
 * modes by enabling the value and format frames. The source buttons (image time, now, other)
 * choose which moment goes into m_DateTime, and the format radios and lists set the show, long and
 * millisecond flags. Each such change ends in FormatDateTime, which rebuilds the string and writes
 * it into the value box. The parsed moment and the error texts are static, so every instance of
 * the dialog shares them.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using VelmeTro.GUI;
using VelmeTro.General;
using ResLibrary;
using CommonDataStructures.ROIs;

namespace LASLife.Forms
{
	/// <summary>
	/// Summary description for FormAnnDate.
	/// </summary>
	public class FormAnnDate : VelmeTro.GUI.LMSForm
	{
		private VelmeTro.GUI.LMSButton lmsButtonCancel;
		private VelmeTro.GUI.LMSButton lmsButtonOK;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		/// <summary>
		/// Written by FormatDateTime and by a submit in the value box, so typing that is never
		/// submitted does not reach it.
		/// </summary>
		private string m_DateTimeString = "";
		
		/// <summary>
		/// Static, so all instances read and write the same moment; ValidateDateTime and the source
		/// handlers replace it.
		/// </summary>
		private static System.DateTime m_DateTime = System.DateTime.Now;
		/// <summary>
		/// Per-instance moment from the DateTime setter; the image-date and Other buttons reset
		/// m_DateTime back to it.
		/// </summary>
		private System.DateTime m_DateTimeImage = System.DateTime.Now;
		
		private bool m_LongDate = false;
		private bool m_DateMode = false;

		private string m_LastText = "";//last text in text mode
		 
		/// <summary>
		/// Format flags read by FormatDateTime: the date-only and time-only radios set the first
		/// two, and the time-format list sets the last two.
		/// </summary>
		private bool m_ShowDate = true;
		private bool m_ShowTime = true;
		private bool m_LongTime = true;
		private bool m_Millisecs = true;
		private System.Windows.Forms.FontDialog fontDialog1;
		private System.Windows.Forms.ColorDialog colorDialog1;
		private VelmeTro.GUI.RALVONOTabControl lmsTabControl1;
		private VelmeTro.GUI.RALVONOTextBox lmsTextBoxValue;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private VelmeTro.GUI.RALVONOFrameLabel lmsFrameLabelFormat;
		private VelmeTro.GUI.LMSButton lmsButtonFont;
		private VelmeTro.GUI.LMSButton lmsButtonColour;
		private VelmeTro.GUI.LMSComboBox cboTimeFormat;
		private VelmeTro.GUI.LMSLabel lmsLabelTimeFormat;
		private VelmeTro.GUI.LMSComboBox cboFormat;
		private VelmeTro.GUI.LMSRadioButton lmsRadioButtonDateTime;
		private VelmeTro.GUI.LMSRadioButton lmsRadioButtonTime;
		private VelmeTro.GUI.LMSRadioButton lmsRadioButtonDate;
		private VelmeTro.GUI.LMSLabel lmsLabelDateFormat;
		private VelmeTro.GUI.LMSLabel lmsLabelDate;
		private VelmeTro.GUI.LMSLabel lmsLabelTime;
		private VelmeTro.GUI.RALVONOTextBox lmsTextBoxTime;
		private VelmeTro.GUI.LMSRadioButton lmsRadioButtonOther;
		private VelmeTro.GUI.LMSRadioButton lmsRadioButtonNow;
		private VelmeTro.GUI.LMSRadioButton lmsRadioButtonIm;
		private VelmeTro.GUI.LMSRadioButton lmsRadioButtonText;
		private VelmeTro.GUI.LMSRadioButton lmsRadioButtonDT;
		private System.Windows.Forms.DateTimePicker dtPicker;
		private VelmeTro.GUI.RALVONOFrameLabel lmsFrameLabelDateTime;
		private System.Drawing.Color m_TextColour = SingleROI.DefaultAnnotationColour;
		private System.Drawing.Font m_TextFont = new System.Drawing.Font("Arial", 10);
		/// <summary>
		/// These defaults are overwritten in the constructor from the value box's designer size.
		/// </summary>
		private int m_MinTextBoxHeight = 20;
		private int m_TextHeight = 20;
		private int m_TextWidth = 200;

		public FormAnnDate()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.Resize+=new EventHandler(FormAnnDate_Resize);

			// These selections and the DateTime radio are set before their handlers are attached
			// below, so they change no flags and trigger no formatting.
			cboFormat.SelectedIndex = 0;
			cboTimeFormat.SelectedIndex = 0;
			
			this.lmsRadioButtonDateTime.Checked = true;

			m_MinTextBoxHeight = lmsTextBoxValue.Height;
			m_TextWidth = lmsTextBoxValue.Width;
			m_TextHeight = m_MinTextBoxHeight;
			this.lmsButtonOK.Enabled = false;
			this.lmsRadioButtonDate.CheckedChanged += new EventHandler(lmsRadioButtonDate_CheckedChanged);
			this.lmsRadioButtonDateTime.CheckedChanged += new EventHandler(lmsRadioButtonDateTime_CheckedChanged);
			this.lmsRadioButtonTime.CheckedChanged += new EventHandler(lmsRadioButtonTime_CheckedChanged);
			this.lmsRadioButtonIm.CheckedChanged +=new EventHandler(lmsRadioButtonIm_CheckedChanged);
			this.lmsRadioButtonNow.CheckedChanged +=new EventHandler(lmsRadioButtonNow_CheckedChanged);
			this.lmsRadioButtonOther.CheckedChanged +=new EventHandler(lmsRadioButtonOther_CheckedChanged);
			this.cboFormat.SelectedIndexChanged+=new EventHandler(cboFormat_SelectedIndexChanged);
			this.cboTimeFormat.SelectedIndexChanged+=new EventHandler(cboTimeFormat_SelectedIndexChanged);
			this.lmsTextBoxValue.TextChanged+=new EventHandler(lmsTextBoxValue_TextChanged);
			this.lmsButtonColour.Click+=new EventHandler(lmsButtonColour_Click);
			this.lmsButtonFont.Click+=new EventHandler(lmsButtonFont_Click);
			this.dtPicker.CloseUp+=new EventHandler(dtPicker_CloseUp);
			this.lmsTextBoxTime.TextSubmitted+=new EventHandler(lmsTextBoxTime_TextSubmitted);
			this.lmsTextBoxValue.TextSubmitted +=new EventHandler(lmsTextBoxValue_TextSubmitted);
			// The attached handlers run here: checking the image radio formats the image moment
			// into the value box, then checking Text disables both frames, restores the empty
			// m_LastText and leaves OK disabled.
			this.lmsRadioButtonIm.Checked=true;
			this.lmsRadioButtonText.Checked = true;

			// A failing lookup is swallowed, so the calls after it keep their designer text; a
			// failure between a Clear and its Adds leaves that list short.
			try
			{
				this.lmsButtonCancel.Text = ResObj.Instance.GetString("ID_FormAnnDate_Cancel");
				this.lmsButtonOK.Text = ResObj.Instance.GetString("ID_FormAnnDate_OK");
				 
				this.lmsButtonColour.Text = ResObj.Instance.GetString("ID_FormAnnDate_Colour");
				this.lmsButtonFont.Text = ResObj.Instance.GetString("ID_FormAnnDate_Font");
				this.lmsRadioButtonIm.Text = ResObj.Instance.GetString("ID_FormAnnDate_ImDate");
				this.lmsRadioButtonNow.Text = ResObj.Instance.GetString("ID_FormAnnDate_Now");
				this.lmsRadioButtonOther.Text = ResObj.Instance.GetString("ID_FormAnnDate_Other");
				this.lmsLabelDate.Text = ResObj.Instance.GetString("ID_FormAnnDate_Date");
				this.lmsLabelTime.Text = ResObj.Instance.GetString("ID_FormAnnDate_Time"); 
				this.lmsRadioButtonDate.Text = ResObj.Instance.GetString("ID_FormAnnDate_DateOnly");
				this.lmsRadioButtonTime.Text = ResObj.Instance.GetString("ID_FormAnnDate_TimeOnly");
				this.lmsRadioButtonDateTime.Text = ResObj.Instance.GetString("ID_FormAnnDate_DateTime");
				this.lmsFrameLabelFormat.Text = ResObj.Instance.GetString("ID_FormAnnDate_DateTimeFormat");
				this.Text = ResObj.Instance.GetString("ID_FormAnnDate_Title");
				this.tabPage1.Text = ResObj.Instance.GetString("ID_FormAnnDate_Tab1Hdr");
				this.tabPage2.Text = ResObj.Instance.GetString("ID_FormAnnDate_Tab2Hdr");
				// Overwrites the static messages, so the latest dialog sets them for all
				// instances.
				m_ErrMsgDate = ResObj.Instance.GetString("ID_FormAnnDate_ErrMsg2");
				m_ErrMsgTime = ResObj.Instance.GetString("ID_FormAnnDate_ErrMsg1");

				this.cboFormat.Items.Clear();
				this.cboFormat.Items.Add(ResObj.Instance.GetString("ID_FormAnnDate_ShortDate"));
				this.cboFormat.Items.Add(ResObj.Instance.GetString("ID_FormAnnDate_LongDate"));
				
				this.cboTimeFormat.Items.Clear();
				this.cboTimeFormat.Items.Add(ResObj.Instance.GetString("ID_FormAnnDate_TimeMs"));
				this.cboTimeFormat.Items.Add(ResObj.Instance.GetString("ID_FormAnnDate_TimeSec"));
				this.cboTimeFormat.Items.Add(ResObj.Instance.GetString("ID_FormAnnDate_TimeHrsMins"));
			}
			catch (Exception ex)
			{
				string s = ex.Message;
			}
			this.lmsTextBoxValue.Focus();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			this.lmsButtonCancel = new VelmeTro.GUI.LMSButton();
			this.lmsButtonOK = new VelmeTro.GUI.LMSButton();
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.fontDialog1 = new System.Windows.Forms.FontDialog();
			this.lmsTabControl1 = new VelmeTro.GUI.RALVONOTabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.lmsRadioButtonDT = new VelmeTro.GUI.LMSRadioButton();
			this.lmsRadioButtonText = new VelmeTro.GUI.LMSRadioButton();
			this.lmsFrameLabelDateTime = new VelmeTro.GUI.RALVONOFrameLabel();
			this.dtPicker = new System.Windows.Forms.DateTimePicker();
			this.lmsLabelDate = new VelmeTro.GUI.LMSLabel();
			this.lmsLabelTime = new VelmeTro.GUI.LMSLabel();
			this.lmsTextBoxTime = new VelmeTro.GUI.RALVONOTextBox();
			this.lmsRadioButtonOther = new VelmeTro.GUI.LMSRadioButton();
			this.lmsRadioButtonNow = new VelmeTro.GUI.LMSRadioButton();
			this.lmsRadioButtonIm = new VelmeTro.GUI.LMSRadioButton();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.lmsFrameLabelFormat = new VelmeTro.GUI.RALVONOFrameLabel();
			this.lmsLabelDateFormat = new VelmeTro.GUI.LMSLabel();
			this.cboTimeFormat = new VelmeTro.GUI.LMSComboBox();
			this.lmsLabelTimeFormat = new VelmeTro.GUI.LMSLabel();
			this.cboFormat = new VelmeTro.GUI.LMSComboBox();
			this.lmsRadioButtonDateTime = new VelmeTro.GUI.LMSRadioButton();
			this.lmsRadioButtonTime = new VelmeTro.GUI.LMSRadioButton();
			this.lmsRadioButtonDate = new VelmeTro.GUI.LMSRadioButton();
			this.lmsButtonColour = new VelmeTro.GUI.LMSButton();
			this.lmsButtonFont = new VelmeTro.GUI.LMSButton();
			this.lmsTextBoxValue = new VelmeTro.GUI.RALVONOTextBox();
			((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).BeginInit();
			this.lmsTabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.lmsFrameLabelDateTime.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.lmsFrameLabelFormat.SuspendLayout();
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
			// lmsButtonCancel
			// 
			this.lmsButtonCancel.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.lmsButtonCancel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.lmsButtonCancel.CornerType = VelmeTro.GUI.RoundedCorner.topleft_lowright;
			this.lmsButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.lmsButtonCancel.FixAlignment = true;
			this.lmsButtonCancel.FixButtonSize = VelmeTro.GUI.ButtonSize.Normal;
			this.lmsButtonCancel.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsButtonCancel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.lmsButtonCancel.LMSContextMenu = null;
			this.lmsButtonCancel.Location = new System.Drawing.Point(296, 308);
			this.lmsButtonCancel.Name = "lmsButtonCancel";
			this.lmsButtonCancel.SecondTextLine = "";
			this.lmsButtonCancel.Size = new System.Drawing.Size(81, 25);
			this.lmsButtonCancel.TabIndex = 9;
			this.lmsButtonCancel.Text = "Cancel";
			this.lmsButtonCancel.UseVisualStyleBackColor = false;
			this.lmsButtonCancel.Valid = false;
			// 
			// lmsButtonOK
			// 
			this.lmsButtonOK.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.lmsButtonOK.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.lmsButtonOK.CornerType = VelmeTro.GUI.RoundedCorner.topleft_lowright;
			this.lmsButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.lmsButtonOK.FixAlignment = true;
			this.lmsButtonOK.FixButtonSize = VelmeTro.GUI.ButtonSize.Normal;
			this.lmsButtonOK.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsButtonOK.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.lmsButtonOK.LMSContextMenu = null;
			this.lmsButtonOK.Location = new System.Drawing.Point(200, 308);
			this.lmsButtonOK.Name = "lmsButtonOK";
			this.lmsButtonOK.SecondTextLine = "";
			this.lmsButtonOK.Size = new System.Drawing.Size(81, 25);
			this.lmsButtonOK.TabIndex = 10;
			this.lmsButtonOK.Text = "OK";
			this.lmsButtonOK.UseVisualStyleBackColor = false;
			this.lmsButtonOK.Valid = false;
			// 
			// lmsTabControl1
			// 
			this.lmsTabControl1.AdditionalButton = false;
			this.lmsTabControl1.Controls.Add(this.tabPage1);
			this.lmsTabControl1.Controls.Add(this.tabPage2);
			this.lmsTabControl1.EnableAdditionalButton = true;
			this.lmsTabControl1.Font = new System.Drawing.Font(FontHelper.FontName, 8F, System.Drawing.FontStyle.Bold);
			this.lmsTabControl1.ItemSize = new System.Drawing.Size(189, 31);
			this.lmsTabControl1.LMSContextMenu = null;
			this.lmsTabControl1.Location = new System.Drawing.Point(8, 32);
			this.lmsTabControl1.Name = "lmsTabControl1";
			this.lmsTabControl1.SelectedIndex = 0;
			this.lmsTabControl1.Size = new System.Drawing.Size(384, 240);
			this.lmsTabControl1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.lmsTabControl1.TabIndex = 13;
			// 
			// tabPage1
			// 
			this.tabPage1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)));
			this.tabPage1.Controls.Add(this.lmsRadioButtonDT);
			this.tabPage1.Controls.Add(this.lmsRadioButtonText);
			this.tabPage1.Controls.Add(this.lmsFrameLabelDateTime);
			this.tabPage1.Location = new System.Drawing.Point(4, 35);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(376, 201);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Date/Time";
			// 
			// lmsRadioButtonDT
			// 
			this.lmsRadioButtonDT.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)));
			this.lmsRadioButtonDT.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsRadioButtonDT.ForeColor = System.Drawing.Color.Black;
			this.lmsRadioButtonDT.LMSContextMenu = null;
			this.lmsRadioButtonDT.Location = new System.Drawing.Point(192, 16);
			this.lmsRadioButtonDT.Name = "lmsRadioButtonDT";
			this.lmsRadioButtonDT.Size = new System.Drawing.Size(136, 23);
			this.lmsRadioButtonDT.TabIndex = 13;
			this.lmsRadioButtonDT.Text = "Date/ Time";
			this.lmsRadioButtonDT.UseVisualStyleBackColor = false;
			// 
			// lmsRadioButtonText
			// 
			this.lmsRadioButtonText.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)));
			this.lmsRadioButtonText.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsRadioButtonText.ForeColor = System.Drawing.Color.Black;
			this.lmsRadioButtonText.LMSContextMenu = null;
			this.lmsRadioButtonText.Location = new System.Drawing.Point(24, 16);
			this.lmsRadioButtonText.Name = "lmsRadioButtonText";
			this.lmsRadioButtonText.Size = new System.Drawing.Size(136, 23);
			this.lmsRadioButtonText.TabIndex = 12;
			this.lmsRadioButtonText.Text = "Text";
			this.lmsRadioButtonText.UseVisualStyleBackColor = false;
			this.lmsRadioButtonText.CheckedChanged += new System.EventHandler(this.lmsRadioButtonText_CheckedChanged);
			// 
			// lmsFrameLabelDateTime
			// 
			this.lmsFrameLabelDateTime.Controls.Add(this.dtPicker);
			this.lmsFrameLabelDateTime.Controls.Add(this.lmsLabelDate);
			this.lmsFrameLabelDateTime.Controls.Add(this.lmsLabelTime);
			this.lmsFrameLabelDateTime.Controls.Add(this.lmsTextBoxTime);
			this.lmsFrameLabelDateTime.Controls.Add(this.lmsRadioButtonOther);
			this.lmsFrameLabelDateTime.Controls.Add(this.lmsRadioButtonNow);
			this.lmsFrameLabelDateTime.Controls.Add(this.lmsRadioButtonIm);
			this.lmsFrameLabelDateTime.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsFrameLabelDateTime.LMSContextMenu = null;
			this.lmsFrameLabelDateTime.Location = new System.Drawing.Point(24, 48);
			this.lmsFrameLabelDateTime.Name = "lmsFrameLabelDateTime";
			this.lmsFrameLabelDateTime.Size = new System.Drawing.Size(344, 144);
			this.lmsFrameLabelDateTime.TabIndex = 11;
			this.lmsFrameLabelDateTime.Text = "Date / Time Value";
			// 
			// dtPicker
			// 
			this.dtPicker.Location = new System.Drawing.Point(192, 75);
			this.dtPicker.Name = "dtPicker";
			this.dtPicker.Size = new System.Drawing.Size(128, 20);
			this.dtPicker.TabIndex = 17;
			// 
			// lmsLabelDate
			// 
			this.lmsLabelDate.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelDate.LMSContextMenu = null;
			this.lmsLabelDate.Location = new System.Drawing.Point(128, 79);
			this.lmsLabelDate.Name = "lmsLabelDate";
			this.lmsLabelDate.Size = new System.Drawing.Size(48, 16);
			this.lmsLabelDate.TabIndex = 16;
			this.lmsLabelDate.Text = "Date:";
			// 
			// lmsLabelTime
			// 
			this.lmsLabelTime.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelTime.LMSContextMenu = null;
			this.lmsLabelTime.Location = new System.Drawing.Point(128, 116);
			this.lmsLabelTime.Name = "lmsLabelTime";
			this.lmsLabelTime.Size = new System.Drawing.Size(48, 16);
			this.lmsLabelTime.TabIndex = 15;
			this.lmsLabelTime.Text = "Time:";
			this.lmsLabelTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lmsTextBoxTime
			// 
			this.lmsTextBoxTime.AutoSubmit = false;
			this.lmsTextBoxTime.BackColor = System.Drawing.Color.White;
			this.lmsTextBoxTime.Border = true;
			this.lmsTextBoxTime.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsTextBoxTime.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.lmsTextBoxTime.ColorSignalIfSubmitted = true;
			this.lmsTextBoxTime.Font = new System.Drawing.Font("Arial", 8F);
			this.lmsTextBoxTime.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxTime.LMSContextMenu = null;
			this.lmsTextBoxTime.Location = new System.Drawing.Point(192, 112);
			this.lmsTextBoxTime.Name = "lmsTextBoxTime";
			this.lmsTextBoxTime.SignalColor = System.Drawing.Color.FromArgb(((System.Byte)(166)), ((System.Byte)(68)), ((System.Byte)(41)));
			this.lmsTextBoxTime.SignalInterval = 100;
			this.lmsTextBoxTime.Size = new System.Drawing.Size(128, 20);
			this.lmsTextBoxTime.SubmitInterval = 2000;
			this.lmsTextBoxTime.TabIndex = 14;
			this.lmsTextBoxTime.Text = "01:01:01.111";
			// 
			// lmsRadioButtonOther
			// 
			this.lmsRadioButtonOther.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)));
			this.lmsRadioButtonOther.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsRadioButtonOther.ForeColor = System.Drawing.Color.Black;
			this.lmsRadioButtonOther.LMSContextMenu = null;
			this.lmsRadioButtonOther.Location = new System.Drawing.Point(24, 109);
			this.lmsRadioButtonOther.Name = "lmsRadioButtonOther";
			this.lmsRadioButtonOther.Size = new System.Drawing.Size(72, 23);
			this.lmsRadioButtonOther.TabIndex = 13;
			this.lmsRadioButtonOther.Text = "Other";
			this.lmsRadioButtonOther.UseVisualStyleBackColor = false;
			// 
			// lmsRadioButtonNow
			// 
			this.lmsRadioButtonNow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)));
			this.lmsRadioButtonNow.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsRadioButtonNow.ForeColor = System.Drawing.Color.Black;
			this.lmsRadioButtonNow.LMSContextMenu = null;
			this.lmsRadioButtonNow.Location = new System.Drawing.Point(24, 72);
			this.lmsRadioButtonNow.Name = "lmsRadioButtonNow";
			this.lmsRadioButtonNow.Size = new System.Drawing.Size(72, 23);
			this.lmsRadioButtonNow.TabIndex = 12;
			this.lmsRadioButtonNow.Text = "Now";
			this.lmsRadioButtonNow.UseVisualStyleBackColor = false;
			// 
			// lmsRadioButtonIm
			// 
			this.lmsRadioButtonIm.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)));
			this.lmsRadioButtonIm.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsRadioButtonIm.ForeColor = System.Drawing.Color.Black;
			this.lmsRadioButtonIm.LMSContextMenu = null;
			this.lmsRadioButtonIm.Location = new System.Drawing.Point(24, 32);
			this.lmsRadioButtonIm.Name = "lmsRadioButtonIm";
			this.lmsRadioButtonIm.Size = new System.Drawing.Size(112, 23);
			this.lmsRadioButtonIm.TabIndex = 11;
			this.lmsRadioButtonIm.Text = "Image date / time";
			this.lmsRadioButtonIm.UseVisualStyleBackColor = false;
			// 
			// tabPage2
			// 
			this.tabPage2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)));
			this.tabPage2.Controls.Add(this.lmsFrameLabelFormat);
			this.tabPage2.Controls.Add(this.lmsButtonColour);
			this.tabPage2.Controls.Add(this.lmsButtonFont);
			this.tabPage2.Location = new System.Drawing.Point(4, 35);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(376, 201);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Format";
			// 
			// lmsFrameLabelFormat
			// 
			this.lmsFrameLabelFormat.Controls.Add(this.lmsLabelDateFormat);
			this.lmsFrameLabelFormat.Controls.Add(this.cboTimeFormat);
			this.lmsFrameLabelFormat.Controls.Add(this.lmsLabelTimeFormat);
			this.lmsFrameLabelFormat.Controls.Add(this.cboFormat);
			this.lmsFrameLabelFormat.Controls.Add(this.lmsRadioButtonDateTime);
			this.lmsFrameLabelFormat.Controls.Add(this.lmsRadioButtonTime);
			this.lmsFrameLabelFormat.Controls.Add(this.lmsRadioButtonDate);
			this.lmsFrameLabelFormat.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsFrameLabelFormat.LMSContextMenu = null;
			this.lmsFrameLabelFormat.Location = new System.Drawing.Point(0, 16);
			this.lmsFrameLabelFormat.Name = "lmsFrameLabelFormat";
			this.lmsFrameLabelFormat.Size = new System.Drawing.Size(368, 144);
			this.lmsFrameLabelFormat.TabIndex = 13;
			this.lmsFrameLabelFormat.Text = "Date / Time Format";
			// 
			// lmsLabelDateFormat
			// 
			this.lmsLabelDateFormat.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelDateFormat.LMSContextMenu = null;
			this.lmsLabelDateFormat.Location = new System.Drawing.Point(128, 23);
			this.lmsLabelDateFormat.Name = "lmsLabelDateFormat";
			this.lmsLabelDateFormat.Size = new System.Drawing.Size(72, 24);
			this.lmsLabelDateFormat.TabIndex = 9;
			this.lmsLabelDateFormat.Text = "Date Format:";
			this.lmsLabelDateFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cboTimeFormat
			// 
			this.cboTimeFormat.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)));
			this.cboTimeFormat.DataSource = null;
			this.cboTimeFormat.Font = new System.Drawing.Font("UniversCond", 8F);
			this.cboTimeFormat.ForeColor = System.Drawing.Color.White;
			this.cboTimeFormat.ItemHeight = 13;
			this.cboTimeFormat.Items.AddRange(new object[] {
																													 "Time with milliseconds",
																													 "Time with seconds",
																													 "Hours, minutes"});
			this.cboTimeFormat.LMSContextMenu = null;
			this.cboTimeFormat.Location = new System.Drawing.Point(208, 64);
			this.cboTimeFormat.MaxDropDownItem = 10;
			this.cboTimeFormat.Name = "cboTimeFormat";
			this.cboTimeFormat.ReadOnly = false;
			this.cboTimeFormat.SelectedIndex = -1;
			this.cboTimeFormat.SelectedIndexWithoutEvent = -1;
			this.cboTimeFormat.SelectedItem = null;
			this.cboTimeFormat.Size = new System.Drawing.Size(152, 23);
			this.cboTimeFormat.TabIndex = 6;
			// 
			// lmsLabelTimeFormat
			// 
			this.lmsLabelTimeFormat.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelTimeFormat.LMSContextMenu = null;
			this.lmsLabelTimeFormat.Location = new System.Drawing.Point(128, 64);
			this.lmsLabelTimeFormat.Name = "lmsLabelTimeFormat";
			this.lmsLabelTimeFormat.Size = new System.Drawing.Size(72, 24);
			this.lmsLabelTimeFormat.TabIndex = 5;
			this.lmsLabelTimeFormat.Text = "Time Format:";
			this.lmsLabelTimeFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cboFormat
			// 
			this.cboFormat.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)));
			this.cboFormat.DataSource = null;
			this.cboFormat.Font = new System.Drawing.Font("UniversCond", 8F);
			this.cboFormat.ForeColor = System.Drawing.Color.White;
			this.cboFormat.ItemHeight = 13;
			this.cboFormat.Items.AddRange(new object[] {
																									"Short Date",
																									"Long Date"});
			this.cboFormat.LMSContextMenu = null;
			this.cboFormat.Location = new System.Drawing.Point(208, 24);
			this.cboFormat.MaxDropDownItem = 10;
			this.cboFormat.Name = "cboFormat";
			this.cboFormat.ReadOnly = false;
			this.cboFormat.SelectedIndex = -1;
			this.cboFormat.SelectedIndexWithoutEvent = -1;
			this.cboFormat.SelectedItem = null;
			this.cboFormat.Size = new System.Drawing.Size(152, 23);
			this.cboFormat.TabIndex = 4;
			// 
			// lmsRadioButtonDateTime
			// 
			this.lmsRadioButtonDateTime.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)));
			this.lmsRadioButtonDateTime.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsRadioButtonDateTime.ForeColor = System.Drawing.Color.Black;
			this.lmsRadioButtonDateTime.LMSContextMenu = null;
			this.lmsRadioButtonDateTime.Location = new System.Drawing.Point(8, 104);
			this.lmsRadioButtonDateTime.Name = "lmsRadioButtonDateTime";
			this.lmsRadioButtonDateTime.Size = new System.Drawing.Size(104, 23);
			this.lmsRadioButtonDateTime.TabIndex = 2;
			this.lmsRadioButtonDateTime.Text = "Date and time";
			this.lmsRadioButtonDateTime.UseVisualStyleBackColor = false;
			// 
			// lmsRadioButtonTime
			// 
			this.lmsRadioButtonTime.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)));
			this.lmsRadioButtonTime.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsRadioButtonTime.ForeColor = System.Drawing.Color.Black;
			this.lmsRadioButtonTime.LMSContextMenu = null;
			this.lmsRadioButtonTime.Location = new System.Drawing.Point(8, 64);
			this.lmsRadioButtonTime.Name = "lmsRadioButtonTime";
			this.lmsRadioButtonTime.Size = new System.Drawing.Size(104, 23);
			this.lmsRadioButtonTime.TabIndex = 1;
			this.lmsRadioButtonTime.Text = "Time only";
			this.lmsRadioButtonTime.UseVisualStyleBackColor = false;
			// 
			// lmsRadioButtonDate
			// 
			this.lmsRadioButtonDate.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)));
			this.lmsRadioButtonDate.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsRadioButtonDate.ForeColor = System.Drawing.Color.Black;
			this.lmsRadioButtonDate.LMSContextMenu = null;
			this.lmsRadioButtonDate.Location = new System.Drawing.Point(8, 24);
			this.lmsRadioButtonDate.Name = "lmsRadioButtonDate";
			this.lmsRadioButtonDate.Size = new System.Drawing.Size(104, 23);
			this.lmsRadioButtonDate.TabIndex = 0;
			this.lmsRadioButtonDate.Text = "Date only";
			this.lmsRadioButtonDate.UseVisualStyleBackColor = false;
			// 
			// lmsButtonColour
			// 
			this.lmsButtonColour.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)));
			this.lmsButtonColour.CornerType = VelmeTro.GUI.RoundedCorner.topleft_lowright;
			this.lmsButtonColour.FixAlignment = true;
			this.lmsButtonColour.FixButtonSize = VelmeTro.GUI.ButtonSize.Normal;
			this.lmsButtonColour.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsButtonColour.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.lmsButtonColour.LMSContextMenu = null;
			this.lmsButtonColour.Location = new System.Drawing.Point(168, 168);
			this.lmsButtonColour.Name = "lmsButtonColour";
			this.lmsButtonColour.SecondTextLine = "";
			this.lmsButtonColour.Size = new System.Drawing.Size(80, 25);
			this.lmsButtonColour.TabIndex = 7;
			this.lmsButtonColour.Text = "Colour...";
			this.lmsButtonColour.UseVisualStyleBackColor = false;
			this.lmsButtonColour.Valid = false;
			// 
			// lmsButtonFont
			// 
			this.lmsButtonFont.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)));
			this.lmsButtonFont.CornerType = VelmeTro.GUI.RoundedCorner.topleft_lowright;
			this.lmsButtonFont.FixAlignment = true;
			this.lmsButtonFont.FixButtonSize = VelmeTro.GUI.ButtonSize.Normal;
			this.lmsButtonFont.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsButtonFont.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.lmsButtonFont.LMSContextMenu = null;
			this.lmsButtonFont.Location = new System.Drawing.Point(272, 168);
			this.lmsButtonFont.Name = "lmsButtonFont";
			this.lmsButtonFont.SecondTextLine = "";
			this.lmsButtonFont.Size = new System.Drawing.Size(80, 25);
			this.lmsButtonFont.TabIndex = 8;
			this.lmsButtonFont.Text = "Font...";
			this.lmsButtonFont.UseVisualStyleBackColor = false;
			this.lmsButtonFont.Valid = false;
			// 
			// lmsTextBoxValue
			// 
			this.lmsTextBoxValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.lmsTextBoxValue.AutoSubmit = false;
			this.lmsTextBoxValue.BackColor = System.Drawing.Color.White;
			this.lmsTextBoxValue.Border = true;
			this.lmsTextBoxValue.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsTextBoxValue.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.lmsTextBoxValue.ColorSignalIfSubmitted = true;
			this.lmsTextBoxValue.Font = new System.Drawing.Font("Arial", 8F);
			this.lmsTextBoxValue.ForeColor = System.Drawing.Color.Black;
			this.lmsTextBoxValue.LMSContextMenu = null;
			this.lmsTextBoxValue.Location = new System.Drawing.Point(16, 280);
			this.lmsTextBoxValue.Name = "lmsTextBoxValue";
			this.lmsTextBoxValue.SignalColor = System.Drawing.Color.FromArgb(((System.Byte)(166)), ((System.Byte)(68)), ((System.Byte)(41)));
			this.lmsTextBoxValue.SignalInterval = 100;
			this.lmsTextBoxValue.Size = new System.Drawing.Size(360, 20);
			this.lmsTextBoxValue.SubmitInterval = 2000;
			this.lmsTextBoxValue.TabIndex = 14;
			// 
			// FormAnnDate
			// 
			this.CancelButton = this.lmsButtonCancel;
			this.ClientSize = new System.Drawing.Size(400, 344);
			this.Controls.Add(this.lmsTextBoxValue);
			this.Controls.Add(this.lmsTabControl1);
			this.Controls.Add(this.lmsButtonOK);
			this.Controls.Add(this.lmsButtonCancel);
			this.FontCaption = new System.Drawing.Font(FontHelper.FontName, 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(384, 272);
			this.Name = "FormAnnDate";
			this.Shadow = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Specify Text ";
			this.Controls.SetChildIndex(this.lmsButtonCancel, 0);
			this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
			this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
			this.Controls.SetChildIndex(this.CloseBtnBox, 0);
			this.Controls.SetChildIndex(this.lmsButtonOK, 0);
			this.Controls.SetChildIndex(this.lmsTabControl1, 0);
			this.Controls.SetChildIndex(this.lmsTextBoxValue, 0);
			((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).EndInit();
			this.lmsTabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.lmsFrameLabelDateTime.ResumeLayout(false);
			this.lmsFrameLabelDateTime.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			this.lmsFrameLabelFormat.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region properties
		public bool DateMode
		{
			set { m_DateMode = value; }
			get { return m_DateMode; }
		}
		public System.Drawing.Font TextFont
		{
			get { return m_TextFont; }
			set { m_TextFont = value; }
		}
		public System.Drawing.Color TextColour
		{
			get { return m_TextColour; }
			set { m_TextColour = value; }
		}
		public int TextWidth
		{
			get { return m_TextWidth; }
			set {m_TextWidth = value; }
		}
		public int TextHeight
		{
			get { return m_TextHeight; }
		}
		public string Caption
		{
			set { this.Text = value; }
		}
		public string CancelButtonText
		{
			set { this.lmsButtonCancel.Text = value; }
		}
		public string OKButtonText
		{
			set { this.lmsButtonOK.Text = value; }
		}
		public System.DateTime DateTime
		{
			set 
			{
				// Both fields take the value so the image-date and Other buttons can fall back to
				// it; the box is reformatted only in date mode, so free text is kept.
				m_DateTime = value;
				m_DateTimeImage = value;
				if (lmsFrameLabelDateTime.Enabled)
					FormatDateTime();
			}
			get { return m_DateTime; }
		}

		public string DateTimeString
		{
			set { m_DateTimeString = value; }
			get { return m_DateTimeString; }
		}

		/// <summary>
		/// The date comes first, short or long, followed by a space; then the time is added as
		/// long, long with milliseconds, or short. With only the date shown the trailing space
		/// stays, and with neither part shown the result is empty.
		/// </summary>
		private void FormatDateTime()
		{
			string date="", time = "";

			if (m_ShowDate)
			{
				if (m_LongDate)
					date = m_DateTime.ToLongDateString();
				else
					date = m_DateTime.ToShortDateString();
				date += " ";
			}

			if (m_ShowTime)
			{
				if (m_LongTime)
				{
					time = m_DateTime.ToLongTimeString();
					if (m_Millisecs)
					{
						// Milliseconds are appended as three digits: 14:05:09
						// with 7 ms gives "14:05:09.007", and with 250 ms gives "14:05:09.250".
						time += ".";
						time += m_DateTime.Millisecond.ToString("000");
					}
				}
				else
					time = m_DateTime.ToShortTimeString();
			}
			
			m_DateTimeString = date + time;
			lmsTextBoxValue.Text = m_DateTimeString;
		}

		/// <summary>
		/// m_DateTime is assigned only if DateTime.Parse succeeds, so bad input keeps the previous
		/// moment; bDate picks which message is shown, and callers format only on true.
		/// </summary>
		private static bool ValidateDateTime(string sDateTime, bool bDate)
		{
			bool bRet = false;
			try
			{
				m_DateTime = System.DateTime.Parse(sDateTime);
				bRet = true;
			}
			catch 
			{
				if (!bDate)
					RALVONOMessageBox.Show(m_ErrMsgTime);
				else
					RALVONOMessageBox.Show(m_ErrMsgDate);
			}
			return bRet;
		}

		#endregion properties
		private void FormAnnDate_Resize(object sender, System.EventArgs e)
		{
			// Keeps the buttons 10 pixels below the value box and the form 20 pixels below the
			// buttons.
			this.lmsButtonOK.Top = this.lmsTextBoxValue.Bottom + 10;
			this.lmsButtonCancel.Top = this.lmsButtonOK.Top;
			this.Height = this.lmsButtonOK.Bottom + 20;
			lmsTextBoxValue.SelectionStart = 0;
			// The value box is anchored left and right, so its width follows the form and is
			// exported through TextWidth.
			m_TextWidth = this.lmsTextBoxValue.Width;
		}
		/// <summary>
		/// Defaults used until the constructor loads localized text.
		/// </summary>
		private static string m_ErrMsgDate = "Please enter a valid date";
		private static string m_ErrMsgTime = "Please enter a valid time";

		/// <summary>
		/// Only the checking transition acts; unchecking leaves the flags alone.
		/// </summary>
		private void lmsRadioButtonDate_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.lmsRadioButtonDate.Checked == true)
			{
				cboTimeFormat.Enabled = false;
				cboFormat.Enabled = true;
				m_ShowDate = true;
				m_ShowTime = false;
				FormatDateTime();
			}
		}

		private void lmsRadioButtonTime_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.lmsRadioButtonTime.Checked == true)
			{
				cboTimeFormat.Enabled = true;
				cboFormat.Enabled = false;

				m_ShowTime = true;
				m_ShowDate = false;
				FormatDateTime();
			}
		}

		private void lmsRadioButtonDateTime_CheckedChanged(object sender, System.EventArgs e)
		{
			// Acts only while lmsRadioButtonDT is checked, then shows both parts and enables both
			// format lists.
			if (this.lmsRadioButtonDT.Checked == true)
			{
				cboTimeFormat.Enabled = true;
				cboFormat.Enabled = true;

				m_ShowDate = true;
				m_ShowTime = true;
				FormatDateTime();
			}
		}

		private void cboFormat_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index 0 means short date, and any higher index means long; -1, no selection, also
			// gives short.
			m_LongDate = false;
			if (cboFormat.SelectedIndex > 0)
				m_LongDate = true;
			FormatDateTime();
		}

		private void cboTimeFormat_SelectedIndexChanged(object sender, System.EventArgs e)
		{	 
			// Index 0 gives long time with milliseconds, 1 long time without them, and 2 short
			// time; index 1 keeps m_LongTime true, because 1 > 1 fails, and clears m_Millisecs.
			m_LongTime = true;
			m_Millisecs = true;
			if (cboTimeFormat.SelectedIndex > 1)
				m_LongTime = false;
			if (cboTimeFormat.SelectedIndex > 0)
				m_Millisecs = false;
			
			// With the Other source active, the time box is refreshed to the new format so that a
			// later submit parses text in the form shown.
			if (this.lmsRadioButtonOther.Checked == true && m_ShowTime)
			{
				string time = "";
				lmsTextBoxTime.Enabled = true;
				if (m_LongTime)
				{
					time = m_DateTime.ToLongTimeString();
					if (m_Millisecs)
					{
						time += ".";
						time += m_DateTime.Millisecond.ToString("000");
					}
				}
				else
					time = m_DateTime.ToShortTimeString();
				lmsTextBoxTime.Text = time;
			}
			FormatDateTime();
		}

		private void lmsButtonColour_Click(object sender, System.EventArgs e)
		{
			// Seeds the dialog with the current colour; only OK commits it, to both the field and
			// the preview.
			colorDialog1.Color = m_TextColour;
			DialogResult res = colorDialog1.ShowDialog();
			if (res == DialogResult.OK)
			{
				m_TextColour = colorDialog1.Color;
				lmsTextBoxValue.ForeColor = m_TextColour;
			}
		}

		private void lmsButtonFont_Click(object sender, System.EventArgs e)
		{
			fontDialog1.Font = m_TextFont;
			DialogResult res = fontDialog1.ShowDialog();
			if (res == DialogResult.OK)
			{
				lmsTextBoxValue.Font = fontDialog1.Font;
				// The box's height follows the new font; a height below the original leaves
				// m_TextHeight at its previous value, so a small font after a large one keeps the
				// larger height.
				if (lmsTextBoxValue.Height >= m_MinTextBoxHeight)
					m_TextHeight = lmsTextBoxValue.Height;
				m_TextFont = fontDialog1.Font;

				// Same layout as the Resize handler, because a taller box pushes the buttons down.
				this.lmsButtonOK.Top = this.lmsTextBoxValue.Bottom + 10;
				this.lmsButtonCancel.Top = this.lmsButtonOK.Top;
				this.Height = this.lmsButtonOK.Bottom + 20;
			}			
		}

		/// <summary>
		/// Checked is not tested, so this runs on unchecking too; each source handler resets
		/// m_DateTime and reformats on either transition.
		/// </summary>
		private void lmsRadioButtonIm_CheckedChanged(object sender, System.EventArgs e)
		{
			m_DateTime = m_DateTimeImage;
			dtPicker.Enabled = false;
			lmsTextBoxTime.Enabled = false;
			FormatDateTime();
		}

		private void lmsRadioButtonNow_CheckedChanged(object sender, System.EventArgs e)
		{
			m_DateTime = System.DateTime.Now;
			dtPicker.Enabled = false;
			lmsTextBoxTime.Enabled = false;
			FormatDateTime();
		}

		/// <summary>
		/// Starts from the image moment, then enables the picker only when the date is shown and
		/// the time box when either part is shown, filling both in the current formats.
		/// </summary>
		private void lmsRadioButtonOther_CheckedChanged(object sender, System.EventArgs e)
		{
			m_DateTime = m_DateTimeImage;
			dtPicker.Enabled = false;
			lmsTextBoxTime.Enabled = false;
			if (m_ShowDate)
			{
				dtPicker.Enabled = true;
				string date="";
				lmsTextBoxTime.Enabled = true;
				if(m_LongDate)
					date = m_DateTime.ToLongDateString();
				else
					date = m_DateTime.ToShortDateString();
				dtPicker.Text = date;
			}
			if (m_ShowTime)
			{
				string time = "";
				lmsTextBoxTime.Enabled = true;
				if (m_LongTime)
				{
					time = m_DateTime.ToLongTimeString();
					if (m_Millisecs)
					{
						time += ".";
						time += m_DateTime.Millisecond.ToString("000");
					}
				}
				else
					time = m_DateTime.ToShortTimeString();
				lmsTextBoxTime.Text = time;
			}
			FormatDateTime();
		}

		private void dtPicker_CloseUp(object sender, System.EventArgs e)
		{
			// The picked date is joined with the short time form; where that form has no seconds,
			// 14:05:09.250 parses back as 14:05:00.000.
			string time = m_DateTime.ToShortTimeString();
			string date = dtPicker.Text;
			string sDT = date + " " + time;
			if (ValidateDateTime(sDT, true))
				FormatDateTime();
		}

		private void lmsTextBoxTime_TextSubmitted(object sender, System.EventArgs e)
		{
			// Joins the current date with the typed time so that parsing yields a full moment;
			// false selects the time error message.
			string date = m_DateTime.ToShortDateString();
			string time = lmsTextBoxTime.Text;
			string sDT = date + " " + time;
			if (ValidateDateTime(sDT, false))
				FormatDateTime();
		}

		private void lmsRadioButtonText_CheckedChanged(object sender, System.EventArgs e)
		{
			// Only Text has a handler, and checking DT unchecks Text, so this runs for both
			// choices and follows DT's state.
			this.lmsFrameLabelDateTime.Enabled = this.lmsRadioButtonDT.Checked;
			this.lmsFrameLabelFormat.Enabled = this.lmsRadioButtonDT.Checked;
			if (lmsFrameLabelDateTime.Enabled)
			{
				// Saves the free text before FormatDateTime overwrites the box, so switching back
				// restores it.
				m_LastText = lmsTextBoxValue.Text;
				FormatDateTime();
				m_DateMode = true;
				this.lmsButtonOK.Enabled = true;
			}
			else
			{
				lmsTextBoxValue.Text = m_LastText;
				m_DateMode = false;
				// In text mode OK needs non-empty text, and the caret goes to the end of the
				// restored text.
				this.lmsButtonOK.Enabled = m_LastText.Length > 0;
				lmsTextBoxValue.SelectionStart = m_LastText.Length;
			}
		}

		private void lmsTextBoxValue_TextSubmitted(object sender, System.EventArgs e)
		{
			m_DateTimeString = lmsTextBoxValue.Text;
		}

		private void lmsTextBoxValue_TextChanged(object sender, System.EventArgs e)
		{
			// In date mode the box holds a formatted value, so OK is left enabled.
			if (!DateMode)
				this.lmsButtonOK.Enabled = lmsTextBoxValue.Text.Length > 0;
		}

	}
}
