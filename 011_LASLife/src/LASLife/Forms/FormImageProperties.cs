using System;
using System.Drawing;
using System.Windows.Forms;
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
	/// RALVONO form showing the properties of an image (the XML file the properties command
	/// wrote) and its user comment. The properties are shown as a tree of the XML.
	/// </summary>
	public class FormImageProperties : VelmeTro.GUI.LMSForm
	{
		#region PropertiesView

		/// <summary>
		/// Shows an XML file as a tree: an element per node, its attributes as "name: value"
		/// below it, an element that holds only text as "name: text".
		/// </summary>
		public class PropertiesView : TreeView
		{
			private string m_FileName = "";

			/// <summary>
			/// Shows the XML file named by URL (a path or a file URL); the other arguments are
			/// not used.
			/// </summary>
			public void Navigate2(ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
			{
				string fileName = Convert.ToString(URL);
				Uri uri;
				if (Uri.TryCreate(fileName, UriKind.Absolute, out uri) && uri.IsFile)
				{
					fileName = uri.LocalPath;
				}
				m_FileName = fileName;
				Reload();
			}

			/// <summary>
			/// Reads the shown file again.
			/// </summary>
			public void Reload()
			{
				XmlDocument doc = new XmlDocument();
				// no external DTDs or entities are fetched
				doc.XmlResolver = null;
				doc.Load(m_FileName);

				BeginUpdate();
				Nodes.Clear();
				Nodes.Add(CreateNode(doc.DocumentElement));
				Nodes[0].Expand();
				EndUpdate();
			}

			private static TreeNode CreateNode(XmlElement Element)
			{
				TreeNode node = new TreeNode(Element.Name);
				foreach (XmlAttribute attribute in Element.Attributes)
				{
					node.Nodes.Add(attribute.Name + ": " + attribute.Value);
				}
				foreach (XmlNode child in Element.ChildNodes)
				{
					if (child is XmlElement)
					{
						node.Nodes.Add(CreateNode((XmlElement)child));
					}
					else if (child is XmlText || child is XmlCDataSection)
					{
						node.Text = Element.Name + ": " + child.Value;
					}
				}
				return node;
			}
		}

		#endregion PropertiesView

		#region Fields

		public PropertiesView m_infoBrowser;
		private VelmeTro.GUI.LMSButton btnClose;
		private VelmeTro.GUI.LMSButton btnApply;
		private VelmeTro.GUI.LMSButton btnSaveAs;
		private VelmeTro.GUI.LMSButton BtnInsertText;
		private Label lblDescription;
		private TextBox txtComment;
		private SaveFileDialog saveFileDialog;
		private System.ComponentModel.Container components = null;
		private string m_displayedXmlFilename = "";
		private string m_displayedLogoName = "";
		private string m_displayedXslName = "";
		private string m_saveAsFilename = "";
		private uint m_DCImageID;
		private int m_ID;
		private TaldeVel.DMImage m_Image;

		#endregion Fields

		#region Properties

		/// <summary>
		/// The file name Save As proposes.
		/// </summary>
		public string SaveAsFilename
		{
			get { return m_saveAsFilename; }
			set { m_saveAsFilename = value; }
		}

		/// <summary>
		/// The properties file; it is deleted with the dialog unless saved.
		/// </summary>
		public string DisplayedXmlFilename
		{
			get { return m_displayedXmlFilename; }
			set { m_displayedXmlFilename = value; }
		}

		/// <summary>
		/// The logo the properties file shows; it is deleted with the dialog unless saved.
		/// </summary>
		public string DisplayedLogoName
		{
			get { return m_displayedLogoName; }
			set { m_displayedLogoName = value; }
		}

		/// <summary>
		/// The stylesheet of the properties file; it is deleted with the dialog unless saved.
		/// </summary>
		public string DisplayedXslName
		{
			get { return m_displayedXslName; }
			set { m_displayedXslName = value; }
		}

		/// <summary>
		/// The image whose settings Apply Settings loads into the scanner.
		/// </summary>
		public uint DCImageID
		{
			get { return m_DCImageID; }
			set { m_DCImageID = value; }
		}

		public string UserComment
		{
			get { return txtComment.Text; }
			set
			{
				// the text box needs CR LF line breaks; the image keeps plain LF
				txtComment.Text = value.Replace("\n", "\r\n");
			}
		}

		/// <summary>
		/// The image whose comment the dialog edits.
		/// </summary>
		public int ID
		{
			get { return m_ID; }
			set
			{
				try
				{
					m_ID = value;
					m_Image = DataManager.Instance.Factory.GetElement(m_ID) as TaldeVel.DMImage;
					UserComment = m_Image.Comment;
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

		#endregion Properties

		public FormImageProperties()
		{
			InitializeComponent();
			Text = ResObj.Instance.GetString("ID_ImagePropertiesTitle");
			BtnInsertText.Text = ResObj.Instance.GetString("ID_ImagePropertiesInsert");
			btnApply.Text = ResObj.Instance.GetString("ID_ImagePropertiesApply");
			btnSaveAs.Text = ResObj.Instance.GetString("ID_ImagePropertiesSaveAs");
			btnClose.Text = ResObj.Instance.GetString("ID_ImagePropertiesClose");
		}

		/// <summary>
		/// Clean up any resources being used; the displayed files live only as long as the
		/// dialog (Save As moves them away first).
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);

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

		private void InitializeComponent()
		{
			this.m_infoBrowser = new PropertiesView();
			this.btnApply = new VelmeTro.GUI.LMSButton();
			this.btnSaveAs = new VelmeTro.GUI.LMSButton();
			this.btnClose = new VelmeTro.GUI.LMSButton();
			this.BtnInsertText = new VelmeTro.GUI.LMSButton();
			this.txtComment = new System.Windows.Forms.TextBox();
			this.lblDescription = new System.Windows.Forms.Label();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.SuspendLayout();
			// 
			// m_infoBrowser
			// 
			this.m_infoBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_infoBrowser.Location = new System.Drawing.Point(8, 144);
			this.m_infoBrowser.Name = "m_infoBrowser";
			this.m_infoBrowser.Size = new System.Drawing.Size(568, 448);
			this.m_infoBrowser.TabIndex = 0;
			this.m_infoBrowser.TabStop = false;
			// 
			// btnApply
			// 
			this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnApply.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium;
			this.btnApply.Location = new System.Drawing.Point(16, 608);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(104, 25);
			this.btnApply.TabIndex = 3;
			this.btnApply.Text = "Apply Settings";
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// btnSaveAs
			// 
			this.btnSaveAs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSaveAs.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium;
			this.btnSaveAs.Location = new System.Drawing.Point(328, 608);
			this.btnSaveAs.Name = "btnSaveAs";
			this.btnSaveAs.Size = new System.Drawing.Size(104, 25);
			this.btnSaveAs.TabIndex = 5;
			this.btnSaveAs.Text = "Save as";
			this.btnSaveAs.Click += new System.EventHandler(this.btnSaveAs_Click);
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnClose.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium;
			this.btnClose.Location = new System.Drawing.Point(456, 608);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(104, 25);
			this.btnClose.TabIndex = 6;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// BtnInsertText
			// 
			this.BtnInsertText.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium;
			this.BtnInsertText.Location = new System.Drawing.Point(8, 103);
			this.BtnInsertText.Name = "BtnInsertText";
			this.BtnInsertText.Size = new System.Drawing.Size(120, 25);
			this.BtnInsertText.TabIndex = 2;
			this.BtnInsertText.Text = "Apply Text";
			this.BtnInsertText.Click += new System.EventHandler(this.BtnInsertText_Click);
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
			// 
			// lblDescription
			// 
			this.lblDescription.Location = new System.Drawing.Point(8, 40);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(80, 16);
			this.lblDescription.TabIndex = 8;
			this.lblDescription.Text = "Description";
			// 
			// FormImageProperties
			// 
			this.ClientSize = new System.Drawing.Size(584, 640);
			this.Controls.Add(this.BtnInsertText);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.txtComment);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnSaveAs);
			this.Controls.Add(this.btnApply);
			this.Controls.Add(this.m_infoBrowser);
			this.MaximizeButton = false;
			this.MinimizeButton = false;
			this.MinimumSize = new System.Drawing.Size(584, 640);
			this.Name = "FormImageProperties";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Experiment Data";
			this.ResumeLayout(false);
		}

		#endregion

		#region Event handlers

		/// <summary>
		/// Moves the properties file, the logo and the stylesheet to the chosen place, the latter
		/// two next to the XML file under their own names.
		/// </summary>
		private void btnSaveAs_Click(object sender, System.EventArgs e)
		{
			saveFileDialog.AddExtension = true;
			saveFileDialog.CheckPathExists = true;
			saveFileDialog.OverwritePrompt = true;
			saveFileDialog.Filter = "xml files (*.xml)|*.xml";
			saveFileDialog.DefaultExt = "xml";
			saveFileDialog.Title = "Save Image Properties";
			saveFileDialog.InitialDirectory = ParameterSafe_ImageParameters.Instance.LastSaveDirectory;
			saveFileDialog.FileName = m_saveAsFilename;
			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				try
				{
					string destFolder = Path.GetDirectoryName(saveFileDialog.FileName);
					MoveFile(m_displayedXmlFilename, saveFileDialog.FileName);
					MoveFile(m_displayedLogoName, Path.Combine(destFolder, Path.GetFileName(m_displayedLogoName)));
					MoveFile(m_displayedXslName, Path.Combine(destFolder, Path.GetFileName(m_displayedXslName)));
					ParameterSafe_ImageParameters.Instance.LastSaveDirectory = destFolder;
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

		private static void MoveFile(string Source, string Destination)
		{
			FileInfo fi = new FileInfo(Source);
			fi.CopyTo(Destination, true);
			fi.Delete();
		}

		private void btnApply_Click(object sender, System.EventArgs e)
		{
			CommandScanner_ApplyImageSettings l_command = new CommandScanner_ApplyImageSettings();
			l_command.DCImageID = m_DCImageID;
			l_command.Do();
		}

		private void BtnInsertText_Click(object sender, System.EventArgs e)
		{
			WriteCommentToXML();
		}

		/// <summary>
		/// Stores the comment in the image and in the User-Comment node of the properties file,
		/// then shows the file again. Failures are ignored, so closing is never blocked.
		/// </summary>
		private void WriteCommentToXML()
		{
			try
			{
				m_Image.Comment = UserComment.Replace("\r\n", "\n");

				XmlDocument xmlOut = new XmlDocument();
				xmlOut.XmlResolver = null;
				xmlOut.Load(DisplayedXmlFilename);
				XmlNode l_commentNode = xmlOut.SelectSingleNode("//User-Comment");
				if (l_commentNode != null)
				{
					l_commentNode.InnerText = UserComment;
				}
				xmlOut.Save(DisplayedXmlFilename);
				m_infoBrowser.Reload();
			}
			catch
			{
			}
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			// closing saves the comment first
			WriteCommentToXML();
			Close();
		}

		#endregion Event handlers
	}
}
