/*
 * Lets the user pick a drive from a dialog. On construction the form fills a combo box with one
 * entry per drive that AppEnvironment.SearchUserDrives returns. Each entry shows the root name,
 * the volume label for some drive types, the drive type and the user name read from that drive's
 * user file. It preselects the drive whose path matches the last used path stored in the diversion
 * file, and otherwise the last entry. After the dialog closes, SelectedPath maps the combo box
 * index back to the drive array, so the item order and m_Drives must stay in step.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LASAF.Forms
{
	/// <summary>
	/// Dialog for selecting the user drive.
	/// </summary>
	public class SelectUSBUserForm : VelmeTro.GUI.LMSForm
	{
		private VelmeTro.GUI.LMSButton m_ButtonOK;
		private VelmeTro.GUI.LMSControlPanel ralvonoControlPanel1;
		private VelmeTro.GUI.LMSComboBox m_ComboBoxDriveList;
        /// <summary>
        /// Holds the drives in the same order as the combo box items, so item i describes
        /// m_Drives[i].
        /// </summary>
        private System.IO.DriveInfo[] m_Drives;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SelectUSBUserForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// RefreshDrives runs after InitializeComponent because it fills m_ComboBoxDriveList,
			// which InitializeComponent creates.
			this.ralvonoControlPanel1.Text = ResLibrary.ResObj.Instance.GetString("ID_SelectUSBUserForm_SelectUSBDrive");
			this.Text = ResLibrary.ResObj.Instance.GetString("ID_SelectUSBUserForm_Caption");
			RefreshDrives();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
			this.m_ButtonOK.CornerType = VelmeTro.GUI.RoundedCorner.Around;
			this.m_ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_ButtonOK.FixAlignment = true;
			this.m_ButtonOK.FixButtonSize = VelmeTro.GUI.ButtonSize.Large;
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
			this.ralvonoControlPanel1.CornerType = VelmeTro.GUI.RoundedCorner.Around;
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
			this.ralvonoControlPanel1.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Extendend;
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

            m_Drives = CommonDataStructures.AppEnvironment.SearchUserDrives();

            //Get all info to pre-select in the form
            string diversionFileName = CommonDataStructures.AppEnvironment.GetUserPathDiversionFileName();
            // Stays empty when there is no diversion file, so no drive path can match and the
            // last-entry fallback applies.
            string divertedPath = "";
            bool fileExists = System.IO.File.Exists(diversionFileName);
            CommonDataStructures.UserPathDiversionFile diversionFile;
            if (fileExists)
            {
                diversionFile = new CommonDataStructures.UserPathDiversionFile();
                diversionFile.PathAndFileName = diversionFileName;
                diversionFile.Load();
                divertedPath = diversionFile.LastUsedPath;
            }
            int preselectedItemIndex = -1;

            for (int i = 0; i < m_Drives.Length; i++)
            {
                //Find user in the per driveuser file
                string userName = CommonDataStructures.AppEnvironment.GetUserNameFromFile(CommonDataStructures.AppEnvironment.CheckAndDrivePath(m_Drives[i]) + "\\" + CommonDataStructures.UserFile.FileName);

                //Display driveType and Description
                string driveDescription = "";
                // Only CD-ROM, RAM and removable drives show their volume label; other types leave
                // the description empty. For example, a removable drive with label STICK at E:\
                // appears as "E:\(STICK Removable Drive) User: " followed by the user name.
                switch (m_Drives[i].DriveType)
                {
                    case System.IO.DriveType.CDRom:
                    case System.IO.DriveType.Ram:
                    case System.IO.DriveType.Removable:
                        driveDescription = m_Drives[i].VolumeLabel;
                        // A space is added only after a non-empty label, so an unlabeled drive
                        // reads "(Removable Drive)" rather than "( Removable Drive)".
                        if (driveDescription.Length > 0)
                        {
                            driveDescription += " ";
                        }
                        break;
                }

                //Find USER in file
                string detailString = string.Format("{0}({1}{2} Drive) User: {3}", m_Drives[i].Name, driveDescription, m_Drives[i].DriveType, userName);
                m_ComboBoxDriveList.Items.Add(detailString);

                //Find pre-selected item
                if (divertedPath.CompareTo(CommonDataStructures.AppEnvironment.CheckAndDrivePath(m_Drives[i])) == 0)
                {
                    // The loop keeps going after a match, so if several drives match the diverted
                    // path, the last one is preselected.
                    preselectedItemIndex = i;
                }
            }
            if (preselectedItemIndex >= 0)
            {
                m_ComboBoxDriveList.SelectedIndex = preselectedItemIndex;
            }
            else
            {
                // With no drives, Items.Count-1 is -1, which leaves nothing selected.
                m_ComboBoxDriveList.SelectedIndex = m_ComboBoxDriveList.Items.Count-1;
            }
        }

        /// <summary>
        /// Gets the selected ROOT path on the drive. 
        /// This path is independent from the CheckAndDrivePath-Function, since this function can create sub-dirs for working.
        /// In case of the dialog, this functions must not be used, since the SelectUserDialog can not be started when the diversionfile only gets available after its closing. 
        /// This is the case when the External drive is indetified, not yet selected from the dropdown list, and a button is pressed, that tries to acces this function.
        /// </summary>
        /// <value>The selected ROOT path.</value>
        public string SelectedPath
        {
            get
            {
                string path = null;
                int index = m_ComboBoxDriveList.SelectedIndex;
                // Returns null when drives were never loaded, nothing is selected, or the index
                // falls outside m_Drives. Otherwise it returns the CheckAndDrivePath result for
                // the drive at the selected index.
                if ((m_Drives != null) && (index >= 0) && (index < m_Drives.Length))
                {
                    path = CommonDataStructures.AppEnvironment.CheckAndDrivePath(m_Drives[index]);
                }
                return path;
            }
        }



	}
}
