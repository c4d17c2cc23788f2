/*
 * Runs a file chooser window that browses folders and returns the chosen paths. The folder text
 * box, list, preview and OK button share one state: the folder shown in m_TextFolder and the list
 * of chosen paths in m_PathNames. ShowFolder fills the list when the form loads, on Enter and on
 * double clicks. Picking entries fills the name box and the path list, then asks for a preview. OK
 * rebuilds the path list from the typed names, checks them and closes; the derived Open and Save
 * forms only pass in the preview delegate and the save flag.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using VelmeTro.General;

namespace VelmeTro.GUI
{
	/// <summary>
	/// The window of the library's file dialogs: the folder at the top, its sub-folders and the
	/// files that match the filter in a list, a preview of the selected file, and the file name
	/// with OK and Cancel. A double click on a folder opens it, ".." goes up. PathName is the full
	/// path of the chosen file, FileName its name; PathNames and FileNames hold all chosen files.
	/// </summary>
	public class RALVONOFileDialogForm : LMSForm
	{
		#region Attributes
		/// <summary>
		/// Entry that goes up one folder; folders themselves are listed in square brackets.
		/// </summary>
		private const string		m_strUp = "..";
		/// <summary>
		/// Called with this form, so it can read PathName or PathNames for the file to preview.
		/// </summary>
		private Converter<object, Image> m_CreatePreview;
		private bool				m_bSaveDialog;
		private RALVONOTextBox		m_TextFolder;
		private ListBox				m_ListFiles;
		private PictureBox			m_Preview;
		private RALVONOTextBox		m_TextFileName;
		private LMSButton			m_ButtonOK;
		private LMSButton			m_ButtonCancel;
		private string				m_InitialDirectory = string.Empty;
		private string				m_Filter = string.Empty;
		private string				m_DefaultExt = string.Empty;
		private bool				m_bMultiselect = false;
		private bool				m_bCheckFileExists;
		private bool				m_bCheckPathExists = true;
		private bool				m_bAddExtension = true;
		private ArrayList			m_PathNames = new ArrayList();
		#endregion

		#region Construction
		/// <summary>
		/// A file dialog window; createPreview (may be null) makes the preview of the selected
		/// file and receives this form.
		/// </summary>
		public RALVONOFileDialogForm(Converter<object, Image> createPreview, bool bSaveDialog)
		{
			m_CreatePreview = createPreview;
			m_bSaveDialog = bSaveDialog;
			// A save dialog may name a file that does not exist yet; an open dialog by default may
			// not.
			m_bCheckFileExists = !bSaveDialog;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ClientSize = new Size(560, 400);
			this.Text = bSaveDialog ? "Save" : "Open";

			m_TextFolder = new RALVONOTextBox();
			m_TextFolder.Bounds = new Rectangle(10, 30, 540, 20);
			m_TextFolder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			// Typing a folder path and pressing Enter shows it; a path that does not exist is
			// ignored.
			m_TextFolder.KeyDown += delegate(object sender, KeyEventArgs e)
			{
				if (e.KeyCode == Keys.Enter)
					ShowFolder(m_TextFolder.Text);
			};
			m_ListFiles = new ListBox();
			m_ListFiles.Bounds = new Rectangle(10, 56, 340, 270);
			m_ListFiles.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_ListFiles.SelectedIndexChanged += new EventHandler(ListFiles_SelectedIndexChanged);
			m_ListFiles.DoubleClick += new EventHandler(ListFiles_DoubleClick);
			m_Preview = new PictureBox();
			m_Preview.Bounds = new Rectangle(360, 56, 190, 190);
			m_Preview.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			m_Preview.SizeMode = PictureBoxSizeMode.Zoom;
			m_TextFileName = new RALVONOTextBox();
			m_TextFileName.Bounds = new Rectangle(10, 334, 540, 20);
			m_TextFileName.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_ButtonOK = new LMSButton();
			m_ButtonOK.Text = ResourceObjects.Instance.GetString("OK");
			m_ButtonOK.Location = new Point(310, 362);
			m_ButtonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			m_ButtonOK.Click += new EventHandler(ButtonOK_Click);
			m_ButtonCancel = new LMSButton();
			m_ButtonCancel.Text = ResourceObjects.Instance.GetString("Cancel");
			m_ButtonCancel.Location = new Point(430, 362);
			m_ButtonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			m_ButtonCancel.DialogResult = DialogResult.Cancel;
			this.Controls.AddRange(new Control[] { m_TextFolder, m_ListFiles, m_Preview, m_TextFileName, m_ButtonOK, m_ButtonCancel });
			this.AcceptButton = m_ButtonOK;
			this.CancelButton = m_ButtonCancel;
		}
		#endregion

		#region Folder and files
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			string strFolder = m_InitialDirectory;
			// InitialDirectory is read only here, so it must be set before the form is shown.
			if (strFolder.Length == 0 || !Directory.Exists(strFolder))
				strFolder = Directory.GetCurrentDirectory();
			ShowFolder(strFolder);
		}

		/// <summary>
		/// Lists the sub-folders of the folder and its files that match the filter.
		/// </summary>
		private void ShowFolder(string strFolder)
		{
			if (!Directory.Exists(strFolder))
				return;
			// Stores the full path, so ".." and folder double clicks can combine with the box's
			// text.
			strFolder = Path.GetFullPath(strFolder);
			m_TextFolder.Text = strFolder;
			m_ListFiles.BeginUpdate();
			m_ListFiles.Items.Clear();
			// Set on every refresh, so a change to Multiselect takes effect at the next
			// ShowFolder.
			m_ListFiles.SelectionMode = m_bMultiselect ? SelectionMode.MultiExtended : SelectionMode.One;
			// There is no ".." entry at a drive root, where GetParent returns null.
			if (Directory.GetParent(strFolder) != null)
				m_ListFiles.Items.Add(m_strUp);
			foreach (string strDir in Directory.GetDirectories(strFolder))
				m_ListFiles.Items.Add("[" + Path.GetFileName(strDir) + "]");
			ArrayList files = new ArrayList();
			// Patterns can overlap, as with "*.tif" and "*.*", so each path is added once. Sorting
			// the full paths of one folder sorts by name.
			foreach (string strPattern in CurrentPatterns())
			{
				foreach (string strFile in Directory.GetFiles(strFolder, strPattern))
				{
					if (!files.Contains(strFile))
						files.Add(strFile);
				}
			}
			files.Sort();
			foreach (string strFile in files)
				m_ListFiles.Items.Add(Path.GetFileName(strFile));
			m_ListFiles.EndUpdate();
		}

		/// <summary>
		/// The patterns of the filter's first entry ("Images|*.tif;*.bmp|All|*.*"), or "*".
		/// </summary>
		private string[] CurrentPatterns()
		{
			// "Images|*.tif;*.bmp|All|*.*" gives {"*.tif", "*.bmp"}. Later entries are ignored,
			// and an empty or one-part filter shows every file.
			string[] parts = m_Filter.Split('|');
			if (parts.Length < 2 || parts[1].Trim().Length == 0)
				return new string[] { "*" };
			return parts[1].Split(';');
		}

		private static bool IsFolderEntry(string strEntry)
		{
			// Tells the ".." entry and bracketed folder names apart from file names.
			return strEntry == m_strUp || (strEntry.StartsWith("[") && strEntry.EndsWith("]"));
		}

		private void ListFiles_DoubleClick(object sender, EventArgs e)
		{
			string strEntry = m_ListFiles.SelectedItem as string;
			if (strEntry == null)
				return;
			// ".." climbs from the folder in the text box. A bracketed entry has its brackets
			// stripped: "[Data]" opens the "Data" subfolder. Any other entry is a file, and acts
			// as OK.
			if (strEntry == m_strUp)
				ShowFolder(Directory.GetParent(m_TextFolder.Text).FullName);
			else if (IsFolderEntry(strEntry))
				ShowFolder(Path.Combine(m_TextFolder.Text, strEntry.Substring(1, strEntry.Length - 2)));
			else
				ButtonOK_Click(this, EventArgs.Empty);
		}

		private void ListFiles_SelectedIndexChanged(object sender, EventArgs e)
		{
			ArrayList names = new ArrayList();
			foreach (string strEntry in m_ListFiles.SelectedItems)
			{
				if (!IsFolderEntry(strEntry))
					names.Add(strEntry);
			}
			// With only folders selected, the last chosen name and paths stay as they were.
			if (names.Count == 0)
				return;
			// Several files show as "a.tif;b.tif", the form ButtonOK_Click splits again.
			m_TextFileName.Text = string.Join(";", (string[])names.ToArray(typeof(string)));
			// The paths are rebuilt before the preview, which reads them through this form.
			m_PathNames.Clear();
			foreach (string strName in names)
				m_PathNames.Add(Path.Combine(m_TextFolder.Text, strName));
			if (m_CreatePreview != null)
			{
				try
				{
					// A preview that throws leaves the picture empty instead of stopping the
					// dialog.
					m_Preview.Image = m_CreatePreview(this);
				}
				catch (Exception)
				{
					m_Preview.Image = null;
				}
			}
		}

		/// <summary>
		/// Takes the typed names, checks them as the Check... properties ask and closes with OK.
		/// </summary>
		private void ButtonOK_Click(object sender, EventArgs e)
		{
			string strFolder = m_TextFolder.Text;
			if (m_bCheckPathExists && !Directory.Exists(strFolder))
				return;
			// What was picked in the list is discarded. The typed text, which selection also
			// fills, decides the result.
			m_PathNames.Clear();
			foreach (string strTyped in m_TextFileName.Text.Split(';'))
			{
				string strName = strTyped.Trim();
				if (strName.Length == 0)
					continue;
				// With DefaultExt "tif" or ".tif", "scan" becomes "scan.tif"; "scan.bmp" keeps its
				// extension.
				if (m_bAddExtension && m_DefaultExt.Length > 0 && Path.GetExtension(strName).Length == 0)
					strName += "." + m_DefaultExt.TrimStart('.');
				string strPath = Path.IsPathRooted(strName) ? strName : Path.Combine(strFolder, strName);
				// A single missing file returns without closing and without a message.
				if (m_bCheckFileExists && !File.Exists(strPath))
					return;
				m_PathNames.Add(strPath);
			}
			// An empty name box leaves the dialog open.
			if (m_PathNames.Count == 0)
				return;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
		#endregion

		#region Properties
		/// <summary>Full path of the (first) chosen file.</summary>
		public string PathName
		{
			// Empty string rather than null when nothing was chosen.
			get { return m_PathNames.Count > 0 ? (string)m_PathNames[0] : string.Empty; }
			set
			{
				m_PathNames.Clear();
				if (!string.IsNullOrEmpty(value))
				{
					m_PathNames.Add(value);
					// Presetting a path also opens its folder when the form loads.
					string strDir = Path.GetDirectoryName(value);
					if (!string.IsNullOrEmpty(strDir))
						m_InitialDirectory = strDir;
					m_TextFileName.Text = Path.GetFileName(value);
				}
			}
		}

		/// <summary>Name of the (first) chosen file.</summary>
		public string FileName
		{
			get { return Path.GetFileName(PathName); }
			// Only fills the name box; PathName follows when OK is pressed.
			set { m_TextFileName.Text = value == null ? string.Empty : value; }
		}

		/// <summary>Full paths of all chosen files.</summary>
		public ArrayList PathNames
		{
			// A copy, so callers cannot change the form's list.
			get { return (ArrayList)m_PathNames.Clone(); }
		}

		/// <summary>Names of all chosen files.</summary>
		public ArrayList FileNames
		{
			get
			{
				ArrayList names = new ArrayList();
				foreach (string strPath in m_PathNames)
					names.Add(Path.GetFileName(strPath));
				return names;
			}
		}

		public string DefaultExt
		{
			get { return m_DefaultExt; }
			// Null becomes empty, so the Length checks in ButtonOK_Click need no null test.
			set { m_DefaultExt = value == null ? string.Empty : value; }
		}

		/// <summary>Filter as in FileDialog: pairs of description and patterns, all split by '|'.</summary>
		public string Filter
		{
			get { return m_Filter; }
			// Null becomes empty, so CurrentPatterns can split it.
			set { m_Filter = value == null ? string.Empty : value; }
		}

		public string InitialDirectory
		{
			get { return m_InitialDirectory; }
			set { m_InitialDirectory = value == null ? string.Empty : value; }
		}

		public bool Multiselect
		{
			get { return m_bMultiselect; }
			set { m_bMultiselect = value; }
		}

		public bool CheckFileExists
		{
			get { return m_bCheckFileExists; }
			set { m_bCheckFileExists = value; }
		}

		public bool CheckPathExists
		{
			get { return m_bCheckPathExists; }
			set { m_bCheckPathExists = value; }
		}

		public bool AddExtension
		{
			get { return m_bAddExtension; }
			set { m_bAddExtension = value; }
		}
		#endregion
	}

	/// <summary>
	/// The window of RALVONOFileOpenDialog.
	/// </summary>
	public class RALVONOFileOpenDialogForm : RALVONOFileDialogForm
	{
		/// <summary>
		/// The typed delegate is wrapped in the base class's Converter, and a null one stays null,
		/// so there is no preview.
		/// </summary>
		public RALVONOFileOpenDialogForm(RALVONOFileOpenDialog.DelegateCreateImage createPreview)
			: base(createPreview == null ? null : new Converter<object, Image>(createPreview), false)
		{
		}
	}

	/// <summary>
	/// The window of RALVONOFileSaveDialog.
	/// </summary>
	public class RALVONOFileSaveDialogForm : RALVONOFileDialogForm
	{
		/// <summary>
		/// Same as the open form, but passes true, so the base does not require chosen files to
		/// exist.
		/// </summary>
		public RALVONOFileSaveDialogForm(RALVONOFileSaveDialog.DelegateCreateImage createPreview)
			: base(createPreview == null ? null : new Converter<object, Image>(createPreview), true)
		{
		}
	}
}
