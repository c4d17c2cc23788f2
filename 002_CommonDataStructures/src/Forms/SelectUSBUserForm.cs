/*
 * Lets the user pick one of the drives reported by AppEnvironment.SearchUserDrives. The
 * constructor fills the drive list once. Each entry shows the drive name, a volume label for
 * CD-ROM, RAM or removable drives, the drive type, and the user name read from the user file on
 * that drive. The drive matching the last used path in the path diversion file is preselected;
 * otherwise the last entry is. SelectedPath maps the chosen combo index straight back into
 * m_Drives.
 */
using System;

using System.IO;
using System.Windows.Forms;
using VelmeTro.GUI;
using VelmeTro.General;

namespace CommonDataStructures.Forms
{
	/// <summary>
	/// Summary description for SelectUSBUserForm.
	/// </summary>
	public class SelectUSBUserForm : LMSForm
	{
		private LMSButton			m_ButtonOK;
		private LMSControlPanel		ralvonoControlPanel1;
		private LMSComboBox			m_ComboBoxDriveList;
		/// <summary>
		/// Parallel to the combo box items: item i describes m_Drives[i]. SelectedPath depends on
		/// this order.
		/// </summary>
		private DriveInfo[]			m_Drives;


		private System.ComponentModel.Container components = null;

		public SelectUSBUserForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			ralvonoControlPanel1.Text = ResLibrary.ResObj.Instance.GetString("ID_SelectUSBUserForm_SelectUSBDrive");
			this.Text = ResLibrary.ResObj.Instance.GetString("ID_SelectUSBUserForm_Caption");

			// Must run after InitializeComponent, because it fills the combo box created there.
			RefreshDrives();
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
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_ButtonOK = new VelmeTro.GUI.LMSButton();
			this.ralvonoControlPanel1 = new VelmeTro.GUI.LMSControlPanel();
			this.m_ComboBoxDriveList = new VelmeTro.GUI.LMSComboBox();
			this.ralvonoControlPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// MinimizeBtnBox
			// 
			this.MinimizeBtnBox.Location = new System.Drawing.Point(313, 5);
			this.MinimizeBtnBox.Name = "MinimizeBtnBox";
			// 
			// MaximizeBtnBox
			// 
			this.MaximizeBtnBox.Location = new System.Drawing.Point(330, 5);
			this.MaximizeBtnBox.Name = "MaximizeBtnBox";
			// 
			// CloseBtnBox
			// 
			this.CloseBtnBox.Location = new System.Drawing.Point(347, 5);
			this.CloseBtnBox.Name = "CloseBtnBox";
			// 
			// m_ButtonOK
			// 
			this.m_ButtonOK.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.m_ButtonOK.CornerType = VelmeTro.GUI.RoundedCorner.CornerBottomLeft;
			this.m_ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_ButtonOK.FixAlignment = true;
			this.m_ButtonOK.FixButtonSize = VelmeTro.GUI.ButtonSize.Standard;
			this.m_ButtonOK.Font = VelmeTro.General.FontHelper.DefaultFont;
			this.m_ButtonOK.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.m_ButtonOK.RALVONOContextMenu = null;
			this.m_ButtonOK.Location = new System.Drawing.Point(124, 152);
			this.m_ButtonOK.Name = "m_ButtonOK";
			this.m_ButtonOK.SecondTextLine = "";
			this.m_ButtonOK.Size = new System.Drawing.Size(120, 25);
			this.m_ButtonOK.TabIndex = 8;
			this.m_ButtonOK.Text = "OK";
			this.m_ButtonOK.Valid = false;
			// 
			// ralvonoControlPanel1
			// 
			this.ralvonoControlPanel1.Animation = true;
			this.ralvonoControlPanel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ralvonoControlPanel1.CaptionAsLink = false;
			this.ralvonoControlPanel1.CaptionLine = true;
			this.ralvonoControlPanel1.Controls.Add(this.m_ComboBoxDriveList);
			this.ralvonoControlPanel1.CornerType = VelmeTro.GUI.RoundedCorner.CornerBottomLeft;
			this.ralvonoControlPanel1.ExtendedHeight = 100;
			this.ralvonoControlPanel1.Floating = false;
			this.ralvonoControlPanel1.FloatingState = false;
			this.ralvonoControlPanel1.Font = VelmeTro.General.FontHelper.DefaultFont;
			this.ralvonoControlPanel1.HelpIcon = false;
			this.ralvonoControlPanel1.RALVONOContextMenu = null;
			this.ralvonoControlPanel1.Location = new System.Drawing.Point(16, 32);
			this.ralvonoControlPanel1.MdiParent = null;
			this.ralvonoControlPanel1.Name = "ralvonoControlPanel1";
			this.ralvonoControlPanel1.Opacity = 0;
			this.ralvonoControlPanel1.Owner = null;
			this.ralvonoControlPanel1.PanelState = VelmeTro.GUI.ControlPanelState.Extended;
			this.ralvonoControlPanel1.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Colored;
			this.ralvonoControlPanel1.ShowInTaskbar = false;
			this.ralvonoControlPanel1.Size = new System.Drawing.Size(336, 100);
			this.ralvonoControlPanel1.Steps = 3;
			this.ralvonoControlPanel1.TabIndex = 9;
			this.ralvonoControlPanel1.Text = ResLibrary.ResObj.Instance.GetString("ID_SelectUSBUserForm_SelectUSBDrive");
			this.ralvonoControlPanel1.TopMost = false;
			this.ralvonoControlPanel1.UseBackColor = false;
			// 
			// m_ComboBoxDriveList
			// 
			this.m_ComboBoxDriveList.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.m_ComboBoxDriveList.DataSource = null;
			this.m_ComboBoxDriveList.Font = VelmeTro.General.FontHelper.DefaultFont;
			this.m_ComboBoxDriveList.ForeColor = System.Drawing.Color.White;
			this.m_ComboBoxDriveList.ItemHeight = 13;
			this.m_ComboBoxDriveList.RALVONOContextMenu = null;
			this.m_ComboBoxDriveList.Location = new System.Drawing.Point(42, 40);
			this.m_ComboBoxDriveList.MaxDropDownItem = 10;
			this.m_ComboBoxDriveList.Name = "m_ComboBoxDriveList";
			this.m_ComboBoxDriveList.ReadOnly = true;
			this.m_ComboBoxDriveList.SelectedIndex = -1;
			this.m_ComboBoxDriveList.SelectedIndexWithoutEvent = -1;
			this.m_ComboBoxDriveList.SelectedItem = null;
			this.m_ComboBoxDriveList.Size = new System.Drawing.Size(252, 23);
			this.m_ComboBoxDriveList.TabIndex = 2;
			this.m_ComboBoxDriveList.Text = "m_ComboBoxDriveList";
			// 
			// SelectUSBUserForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(368, 192);
			this.Controls.Add(this.ralvonoControlPanel1);
			this.Controls.Add(this.m_ButtonOK);
			this.MaximizeButton = false;
			this.MinimizeButton = false;
			this.Name = "SelectUSBUserForm";
			this.Resizeable = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = ResLibrary.ResObj.Instance.GetString("ID_SelectUSBUserForm_Caption");
			this.Controls.SetChildIndex(this.m_ButtonOK, 0);
			this.Controls.SetChildIndex(this.ralvonoControlPanel1, 0);
			this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
			this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
			this.Controls.SetChildIndex(this.CloseBtnBox, 0);
			this.ralvonoControlPanel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void RefreshDrives()
		{
			m_ComboBoxDriveList.Items.Clear();

			m_Drives	= AppEnvironment.SearchUserDrives();
			
			// load last used path
			string		fName			= AppEnvironment.GetUserPathDiversionFileName();
			string		LastUsedPath	= "";
			bool		bExist			= File.Exists(fName);
			UserPathDiversionFile	PathDiversionFile;

			// Without the diversion file LastUsedPath stays empty, and the selection falls back to
			// the last drive.
			if(bExist)
			{
				PathDiversionFile			= new UserPathDiversionFile();
				PathDiversionFile.PathAndFileName	= fName;
				PathDiversionFile.Load();
				LastUsedPath				= PathDiversionFile.LastUsedPath;
			}

			// build combobox
			int			i;
			int			IndexOfLastUsedPath	=-1;  // default: none
			for(i=0; i < m_Drives.Length; i++)
			{
				string UserName					= AppEnvironment.GetUserNameFromFile(AppEnvironment.CheckAndDrivePath(m_Drives[i]) + "\\" + UserFile.FileName);
				string VolumeLabel				= "";

				if	(m_Drives[i].DriveType == DriveType.CDRom ||
					m_Drives[i].DriveType == DriveType.Ram ||
					m_Drives[i].DriveType == DriveType.Removable)
				{
					VolumeLabel	= m_Drives[i].VolumeLabel;
					// The trailing space separates the label from the type, giving entries such as
					// "E:\(DATA Removable Drive) User: name".
					if(VolumeLabel.Length > 0){VolumeLabel += " ";};
				}
				
				string s						= string.Format("{0}({1}{2} Drive) User: {3}", m_Drives[i].Name, VolumeLabel, m_Drives[i].DriveType, UserName);

				m_ComboBoxDriveList.Items.Add(s);

				// If several drives match, the last one wins.
				if(LastUsedPath.CompareTo(AppEnvironment.CheckAndDrivePath(m_Drives[i])) == 0)
				{
					IndexOfLastUsedPath = i;
				}
			}

			// With no drives at all, the fallback sets index -1, and SelectedPath then returns
			// null.
			if(IndexOfLastUsedPath >= 0)
			{
				m_ComboBoxDriveList.SelectedIndex = IndexOfLastUsedPath;
			}
			else
			{
				// make the last drive selected
				m_ComboBoxDriveList.SelectedIndex = m_ComboBoxDriveList.Items.Count-1;
			}
		}

		public string		SelectedPath
		{
			get
			{
				string		Result = null;
				int			SelIndex = m_ComboBoxDriveList.SelectedIndex;

				// A null result stands for "no valid selection", including index -1.
				if(m_Drives != null && SelIndex >= 0 && SelIndex < m_Drives.Length)
				{
					Result = AppEnvironment.CheckAndDrivePath(m_Drives[SelIndex]);
				}

				return Result;
			}
		}


	}
}
