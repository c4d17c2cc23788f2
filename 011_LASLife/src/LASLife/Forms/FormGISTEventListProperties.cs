/*
 * Shows an event list's properties: a multiline text box holds the list's comment, and a web
 * browser control is refreshed after the displayed XML file is edited. Setting ID loads the
 * element from the DataManager factory and copies its Comment into the text box. Apply Text and
 * Close both write the text back to the element and to the User-Comment node of the XML file. Save
 * As moves the XML, logo and XSL files to the chosen folder, and Dispose deletes any of them still
 * in place. The caller should set the three file paths and ID before the user acts, because
 * WriteCommentToXML depends on both.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Xml;

using GUISubject;
using GUISubject.ParameterSafes;

using SoftwarePatterns;

using HWServerConnection;

using ResLibrary;

namespace LASLife.Forms
{
	/// <summary>
	/// RALVONO form showing the properties of an event list and its user comment.
	/// </summary>
	public class FormGISTEventListProperties : VelmeTro.GUI.LMSForm
	{
		public AxSHDocVw.AxWebBrowser m_infoBrowser;
		private VelmeTro.GUI.LMSButton btnPrint;
		private VelmeTro.GUI.LMSButton btnClose;
		private VelmeTro.GUI.LMSButton btnApply;
		private Label lblDescription;
    private SaveFileDialog saveFileDialog;
    private System.ComponentModel.Container components = null;
		/// <summary>
		/// Paths of the XML, logo and XSL files; btnSaveAs_Click moves them and Dispose deletes any
		/// that still exist.
		/// </summary>
		private string m_displayedXmlFilename = "";
		private string m_displayedLogoName = "";
		private string m_displayedXslName = "";

		/// <summary>
		/// Offered as the default file name in the Save As dialog.
		/// </summary>
		private string m_saveAsFilename = "";
		public string SaveAsFilename
		{
			get
			{
				return m_saveAsFilename;
			}
			set
			{
				m_saveAsFilename = value;
			}
		}
		public string DisplayedXmlFilename
		{
			get
			{
				return m_displayedXmlFilename;
			}
			set
			{
				m_displayedXmlFilename = value;
			}
		}
		public string DisplayedLogoName
		{
			get
			{
				return m_displayedLogoName;
			}
			set
			{
				m_displayedLogoName = value;
			}
		}
		public string DisplayedXslName
		{
			get
			{
				return m_displayedXslName;
			}
			set
			{
				m_displayedXslName = value;
			}
		}
		private VelmeTro.GUI.LMSButton btnSaveAs;
    private VelmeTro.GUI.LMSButton BtnInsertText;
		/// <summary>
		/// Sent to the apply-settings command as DCImageID; it is set separately from ID.
		/// </summary>
		private uint m_DCGISTEventListID;
		/// <summary>
		/// Loaded by the ID setter and updated by WriteCommentToXML.
		/// </summary>
		private TaldeVel.DMGISTEventList m_GEL;
		private TextBox txtComment;
		public uint DCGISTEventListID
		{
			get { return m_DCGISTEventListID; }
			set 
			{
				m_DCGISTEventListID = value;
			}
		}
		public string UserComment
		{
			get { return txtComment.Text; }
			set 
			{
				// A multiline TextBox needs CRLF to show line breaks, so "a\nb" is shown as two
				// lines; WriteCommentToXML turns CRLF back into LF before storing.
				txtComment.Text = value.Replace("\n","\r\n");
			}
		}
		private int m_ID;
		public int ID
		{
			get
			{
				return m_ID;
			}
			set
			{
				// Only DMException is caught and reported; m_ID keeps the new value even when
				// loading fails.
				try
				{
						m_ID = value;
						m_GEL = DataManager.Instance.Factory.GetElement(m_ID)
							as TaldeVel.DMGISTEventList;
						UserComment		= m_GEL.Comment;
				}
				catch (TaldeVel.DMException exc)
				{
					DebugTracer tracer = new DebugTracer();
					tracer.Write(exc);
					tracer.Trace();
					VelmeTro.GUI.RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_ImagePropertiesError"),
						ResObj.Instance.GetString("ID_Error_Title"),
						MessageBoxButtons.OK, 
						MessageBoxIcon.Error);

				}
			}
		}
		public FormGISTEventListProperties()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// These localized captions replace the texts set in InitializeComponent.
			Text = ResObj.Instance.GetString("ID_ImagePropertiesTitle");
			BtnInsertText.Text		= ResObj.Instance.GetString("ID_ImagePropertiesInsert");
			btnApply.Text			= ResObj.Instance.GetString("ID_ImagePropertiesApply");
			btnSaveAs.Text			= ResObj.Instance.GetString("ID_ImagePropertiesSaveAs");
			btnPrint.Text			= ResObj.Instance.GetString("ID_ImagePropertiesPrint");
			btnClose.Text			= ResObj.Instance.GetString("ID_ImagePropertiesClose");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

			// Runs after base.Dispose. Files already moved by Save As are skipped by the Exists
			// checks, and any deletion error is ignored so Dispose does not throw.
			try
			{
				if (File.Exists(m_displayedXmlFilename))
				{
					File.Delete(m_displayedXmlFilename);
				}
				if (File.Exists(m_displayedLogoName))
				{
					File.Delete(m_displayedLogoName);
				}
				if (File.Exists(m_displayedXslName))
				{
					File.Delete(m_displayedXslName);
				}
			}
			catch
			{
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormGISTEventListProperties));
      this.m_infoBrowser = new AxSHDocVw.AxWebBrowser();
      this.btnApply = new VelmeTro.GUI.LMSButton();
      this.btnPrint = new VelmeTro.GUI.LMSButton();
      this.btnSaveAs = new VelmeTro.GUI.LMSButton();
      this.btnClose = new VelmeTro.GUI.LMSButton();
      this.txtComment = new System.Windows.Forms.TextBox();
      this.lblDescription = new System.Windows.Forms.Label();
      this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
      this.BtnInsertText = new VelmeTro.GUI.LMSButton();
      ((System.ComponentModel.ISupportInitialize)(this.m_infoBrowser)).BeginInit();
      this.SuspendLayout();
      // 
      // MinimizeBtnBox
      // 
      this.MinimizeBtnBox.Location = new System.Drawing.Point(529, 5);
      this.MinimizeBtnBox.Name = "MinimizeBtnBox";
      // 
      // MaximizeBtnBox
      // 
      this.MaximizeBtnBox.Location = new System.Drawing.Point(546, 5);
      this.MaximizeBtnBox.Name = "MaximizeBtnBox";
      // 
      // CloseBtnBox
      // 
      this.CloseBtnBox.Location = new System.Drawing.Point(563, 5);
      this.CloseBtnBox.Name = "CloseBtnBox";
      // 
      // m_infoBrowser
      // 
      this.m_infoBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.m_infoBrowser.Enabled = true;
      this.m_infoBrowser.Location = new System.Drawing.Point(8, 144);
      this.m_infoBrowser.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("m_infoBrowser.OcxState")));
      this.m_infoBrowser.Size = new System.Drawing.Size(568, 448);
      this.m_infoBrowser.TabIndex = 0;
      this.m_infoBrowser.TabStop = false;
      // 
      // btnApply
      // 
      this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.btnApply.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
      this.btnApply.CornerType = VelmeTro.GUI.RoundedCorner.Radius8;
      this.btnApply.FixAlignment = true;
      this.btnApply.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium;
      this.btnApply.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.btnApply.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
      this.btnApply.RALVONOContextMenu = null;
      this.btnApply.Location = new System.Drawing.Point(16, 608);
      this.btnApply.Name = "btnApply";
      this.btnApply.SecondTextLine = "";
      this.btnApply.Size = new System.Drawing.Size(104, 25);
      this.btnApply.TabIndex = 3;
      this.btnApply.Text = "Apply Settings";
      this.btnApply.Valid = false;
      this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
      // 
      // btnPrint
      // 
      this.btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnPrint.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
      this.btnPrint.CornerType = VelmeTro.GUI.RoundedCorner.Radius8;
      this.btnPrint.FixAlignment = true;
      this.btnPrint.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium;
      this.btnPrint.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.btnPrint.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
      this.btnPrint.RALVONOContextMenu = null;
      this.btnPrint.Location = new System.Drawing.Point(208, 608);
      this.btnPrint.Name = "btnPrint";
      this.btnPrint.SecondTextLine = "";
      this.btnPrint.Size = new System.Drawing.Size(104, 25);
      this.btnPrint.TabIndex = 4;
      this.btnPrint.Text = "Print";
      this.btnPrint.Valid = false;
      this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
      // 
      // btnSaveAs
      // 
      this.btnSaveAs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnSaveAs.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
      this.btnSaveAs.CornerType = VelmeTro.GUI.RoundedCorner.Radius8;
      this.btnSaveAs.FixAlignment = true;
      this.btnSaveAs.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium;
      this.btnSaveAs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.btnSaveAs.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
      this.btnSaveAs.RALVONOContextMenu = null;
      this.btnSaveAs.Location = new System.Drawing.Point(328, 608);
      this.btnSaveAs.Name = "btnSaveAs";
      this.btnSaveAs.SecondTextLine = "";
      this.btnSaveAs.Size = new System.Drawing.Size(104, 25);
      this.btnSaveAs.TabIndex = 5;
      this.btnSaveAs.Text = "Save as";
      this.btnSaveAs.Valid = false;
      this.btnSaveAs.Click += new System.EventHandler(this.btnSaveAs_Click);
      // 
      // btnClose
      // 
      this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnClose.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
      this.btnClose.CornerType = VelmeTro.GUI.RoundedCorner.Radius8;
      this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnClose.FixAlignment = true;
      this.btnClose.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium;
      this.btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.btnClose.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
      this.btnClose.RALVONOContextMenu = null;
      this.btnClose.Location = new System.Drawing.Point(456, 608);
      this.btnClose.Name = "btnClose";
      this.btnClose.SecondTextLine = "";
      this.btnClose.Size = new System.Drawing.Size(104, 25);
      this.btnClose.TabIndex = 6;
      this.btnClose.Text = "Close";
      this.btnClose.Valid = false;
      this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
      // 
      // txtComment
      // 
      this.txtComment.AcceptsReturn = true;
      this.txtComment.AcceptsTab = true;
      this.txtComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this.txtComment.Location = new System.Drawing.Point(136, 32);
      this.txtComment.Multiline = true;
      this.txtComment.Name = "txtComment";
      this.txtComment.Size = new System.Drawing.Size(440, 96);
      this.txtComment.TabIndex = 1;
      this.txtComment.Text = "";
      // 
      // lblDescription
      // 
      this.lblDescription.Location = new System.Drawing.Point(8, 40);
      this.lblDescription.Name = "lblDescription";
      this.lblDescription.Size = new System.Drawing.Size(80, 16);
      this.lblDescription.TabIndex = 8;
      this.lblDescription.Text = "Description";
      // 
      // BtnInsertText
      // 
      this.BtnInsertText.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
      this.BtnInsertText.CornerType = VelmeTro.GUI.RoundedCorner.Radius8;
      this.BtnInsertText.FixAlignment = true;
      this.BtnInsertText.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium;
      this.BtnInsertText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.BtnInsertText.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
      this.BtnInsertText.RALVONOContextMenu = null;
      this.BtnInsertText.Location = new System.Drawing.Point(8, 103);
      this.BtnInsertText.Name = "BtnInsertText";
      this.BtnInsertText.SecondTextLine = "";
      this.BtnInsertText.Size = new System.Drawing.Size(120, 25);
      this.BtnInsertText.TabIndex = 2;
      this.BtnInsertText.Text = "Apply Text";
      this.BtnInsertText.Valid = false;
      this.BtnInsertText.Click += new System.EventHandler(this.BtnInsertText_Click);
      // 
      // FormGISTEventListProperties
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(584, 640);
      this.Controls.Add(this.BtnInsertText);
      this.Controls.Add(this.lblDescription);
      this.Controls.Add(this.txtComment);
      this.Controls.Add(this.btnClose);
      this.Controls.Add(this.btnSaveAs);
      this.Controls.Add(this.btnPrint);
      this.Controls.Add(this.btnApply);
      this.Controls.Add(this.m_infoBrowser);
      this.FontCaption = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeButton = false;
      this.MinimizeButton = false;
      this.MinimumSize = new System.Drawing.Size(584, 640);
      this.Name = "FormImageProperties";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Experiment Data";
      this.Controls.SetChildIndex(this.m_infoBrowser, 0);
      this.Controls.SetChildIndex(this.btnApply, 0);
      this.Controls.SetChildIndex(this.btnPrint, 0);
      this.Controls.SetChildIndex(this.btnSaveAs, 0);
      this.Controls.SetChildIndex(this.btnClose, 0);
      this.Controls.SetChildIndex(this.txtComment, 0);
      this.Controls.SetChildIndex(this.lblDescription, 0);
      this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
      this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
      this.Controls.SetChildIndex(this.CloseBtnBox, 0);
      this.Controls.SetChildIndex(this.BtnInsertText, 0);
      ((System.ComponentModel.ISupportInitialize)(this.m_infoBrowser)).EndInit();
      this.ResumeLayout(false);

    }
		#endregion

		private void btnSaveAs_Click(object sender, System.EventArgs e)
		{
			saveFileDialog.AddExtension	    = true;
			saveFileDialog.CheckPathExists	= true;
			saveFileDialog.OverwritePrompt	= true;
			saveFileDialog.Filter			= "xml files (*.xml)|*.xml";
			saveFileDialog.DefaultExt		= "xml";
			saveFileDialog.Title			= "Save Image Properties";
			saveFileDialog.InitialDirectory	= ParameterSafe_ImageParameters.Instance.LastSaveDirectory;
			saveFileDialog.FileName			= m_saveAsFilename;
			if(saveFileDialog.ShowDialog()==DialogResult.OK)
			{
				try
				{
					// Each file is copied with overwrite and then its source is deleted. Logo and
					// XSL keep their own names in the folder of the chosen XML. If any step
					// throws, the remaining files are not moved and LastSaveDirectory is not
					// updated.
					FileInfo fi = new FileInfo(m_displayedXmlFilename);
					fi.CopyTo(saveFileDialog.FileName,true);
					fi.Delete();

					string destFilename = Path.Combine(Path.GetDirectoryName(saveFileDialog.FileName),Path.GetFileName(m_displayedLogoName));
					fi = new FileInfo(m_displayedLogoName);
					fi.CopyTo(destFilename,true);
					fi.Delete();

					destFilename = Path.Combine(Path.GetDirectoryName(saveFileDialog.FileName),Path.GetFileName(m_displayedXslName));
					fi = new FileInfo(m_displayedXslName);
					fi.CopyTo(destFilename,true);
					fi.Delete();

					// Stored only after all three files were moved, so the next dialog opens in
					// this folder.
					ParameterSafe_ImageParameters.Instance.LastSaveDirectory = Path.GetDirectoryName(saveFileDialog.FileName);
				}
				catch
				{
					VelmeTro.GUI.RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_ImagePropertiesSaveError"),
						ResObj.Instance.GetString("ID_Error_Title"),
						MessageBoxButtons.OK, 
						MessageBoxIcon.Error);
				}
			}
		}

		private void btnPrint_Click(object sender, System.EventArgs e)
		{
			// ExecWB takes both arguments by ref as object, so one boxed value serves both.
			// PROMPTUSER shows the print dialog.
			object o = 0;
			m_infoBrowser.ExecWB(SHDocVw.OLECMDID.OLECMDID_PRINT,SHDocVw.OLECMDEXECOPT.OLECMDEXECOPT_PROMPTUSER,ref o,ref o);
		}

		private void btnApply_Click(object sender, System.EventArgs e)
		{
			var l_command = new CommandScanner_ApplyImageSettings();
			l_command.DCImageID = m_DCGISTEventListID;
			l_command.Do();
		}

		private void BtnInsertText_Click(object sender, System.EventArgs e)
		{

			WriteCommentToXML();
		}

		private void WriteCommentToXML()
		{
			//Find current text box value and store it in both the .xml file and the data container. 
			try
			{
				// The element keeps LF line ends; for example "a\r\nb" is stored as "a\nb".
				m_GEL.Comment = UserComment.Replace("\r\n","\n");

				XmlDocument xmlOut = new XmlDocument();
				// With no resolver, Load does not fetch external resources named in the file.
				xmlOut.XmlResolver = null;
				xmlOut.Load(DisplayedXmlFilename);
				var l_underConstrictionNode = xmlOut.SelectSingleNode("//User-Comment");
				// If the file has no User-Comment node, it is saved unchanged. The node receives
				// the CRLF form of the text.
				if (l_underConstrictionNode != null) {l_underConstrictionNode.InnerText = UserComment;}
				xmlOut.Save(DisplayedXmlFilename);
				//Re-display the html script in the info browser.
				try
				{
					int RefreshParameter_Revert = 3;
					object REF_RefreshParameter_Revert = RefreshParameter_Revert;
					// Refresh2 takes its level by ref as object, so the int is boxed first. A
					// refresh error is ignored because the comment is already saved.
					m_infoBrowser.Refresh2(ref REF_RefreshParameter_Revert);
				}
				catch
				{
				}

			}
			catch
			{
			}
		}

		/// <summary>
		/// The comment is written before closing so edits not yet applied are kept. The button's
		/// DialogResult of OK is set in InitializeComponent.
		/// </summary>
		private void btnClose_Click(object sender, EventArgs e)
		{
			WriteCommentToXML();
			Close();
		}
	}
}
