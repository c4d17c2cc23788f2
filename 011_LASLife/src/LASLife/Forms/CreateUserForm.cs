/*
 * Lets the user pick a ready drive other than A, B or C and write a user name onto it.
 * RefreshDrives fills the combo box and m_PathList side by side, so a combo index is also the
 * index of that drive's root path; it runs at construction and on Refresh. Create looks up the
 * selected path and asks before overwriting an existing LAS AF\LASAFUser.xml. It then calls
 * CreateUserFolderAndFile and sets DialogResult to OK only when that call returns true.
 */
using System;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


using VelmeTro.GUI;

namespace LASLife.Forms
{
    public class CreateUserForm : VelmeTro.GUI.LMSForm
    {
        private VelmeTro.GUI.LMSControlPanel lmsControlPanel1;
        private VelmeTro.GUI.LMSControlPanel lmsControlPanel2;

        private VelmeTro.GUI.RALVONOTextBox		m_UserName;
        private VelmeTro.GUI.LMSButton			lmsButton1;
        private VelmeTro.GUI.LMSButton			lmsButton2;
        private VelmeTro.GUI.LMSComboBox		m_ComboBoxDriveList;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Root paths of the listed drives, in the same order as the combo box items; both are
        /// cleared and refilled together.
        /// </summary>
        private ArrayList									m_PathList = new ArrayList();

        public CreateUserForm()
        {
            LinkHelp( "DLG_configuration_create_user_on_usb_stick.html" );
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();


            // Runs after InitializeComponent because it fills m_ComboBoxDriveList, which is
            // created there.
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
            this.lmsControlPanel1 = new VelmeTro.GUI.LMSControlPanel();
            this.m_ComboBoxDriveList = new VelmeTro.GUI.LMSComboBox();
            this.lmsButton1 = new VelmeTro.GUI.LMSButton();
            this.lmsControlPanel2 = new VelmeTro.GUI.LMSControlPanel();
            this.m_UserName = new VelmeTro.GUI.RALVONOTextBox();
            this.lmsButton2 = new VelmeTro.GUI.LMSButton();
            ((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).BeginInit();
            this.lmsControlPanel1.SuspendLayout();
            this.lmsControlPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // MinimizeBtnBox
            // 
            this.MinimizeBtnBox.Location = new System.Drawing.Point(338, 5);
            // 
            // MaximizeBtnBox
            // 
            this.MaximizeBtnBox.Location = new System.Drawing.Point(355, 5);
            // 
            // CloseBtnBox
            // 
            this.CloseBtnBox.Location = new System.Drawing.Point(372, 5);
            // 
            // lmsControlPanel1
            // 
            this.lmsControlPanel1.Animation = true;
            this.lmsControlPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.lmsControlPanel1.CaptionAsLink = false;
            this.lmsControlPanel1.CaptionLine = true;
            this.lmsControlPanel1.Controls.Add(this.m_ComboBoxDriveList);
            this.lmsControlPanel1.Controls.Add(this.lmsButton1);
            this.lmsControlPanel1.CornerType = VelmeTro.GUI.RoundedCorner.Rounded;
            this.lmsControlPanel1.ExtendedHeight = 112;
            this.lmsControlPanel1.Floating = false;
            this.lmsControlPanel1.FloatingState = false;
            this.lmsControlPanel1.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsControlPanel1.HelpIcon = false;
            this.lmsControlPanel1.LMSContextMenu = null;
            this.lmsControlPanel1.Location = new System.Drawing.Point(16, 40);
            this.lmsControlPanel1.MdiParent = null;
            this.lmsControlPanel1.Name = "lmsControlPanel1";
            this.lmsControlPanel1.Opacity = 0;
            this.lmsControlPanel1.Owner = null;
            this.lmsControlPanel1.PanelState = VelmeTro.GUI.ControlPanelState.Normal;
            this.lmsControlPanel1.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Attached;
            this.lmsControlPanel1.ShowInTaskbar = false;
            this.lmsControlPanel1.Size = new System.Drawing.Size(365, 112);
            this.lmsControlPanel1.Steps = 3;
            this.lmsControlPanel1.TabIndex = 7;
            this.lmsControlPanel1.Text = "Select Drive";
            this.lmsControlPanel1.TopMost = false;
            this.lmsControlPanel1.UseBackColor = false;
            // 
            // m_ComboBoxDriveList
            // 
            this.m_ComboBoxDriveList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.m_ComboBoxDriveList.DataSource = null;
            this.m_ComboBoxDriveList.Font = new System.Drawing.Font("UniversCond", 8F);
            this.m_ComboBoxDriveList.ForeColor = System.Drawing.Color.White;
            this.m_ComboBoxDriveList.ItemHeight = 13;
            this.m_ComboBoxDriveList.LMSContextMenu = null;
            this.m_ComboBoxDriveList.Location = new System.Drawing.Point(40, 32);
            this.m_ComboBoxDriveList.MaxDropDownItem = 10;
            this.m_ComboBoxDriveList.Name = "m_ComboBoxDriveList";
            this.m_ComboBoxDriveList.ReadOnly = true;
            this.m_ComboBoxDriveList.SelectedIndex = -1;
            this.m_ComboBoxDriveList.SelectedIndexWithoutEvent = -1;
            this.m_ComboBoxDriveList.SelectedItem = null;
            this.m_ComboBoxDriveList.Size = new System.Drawing.Size(284, 23);
            this.m_ComboBoxDriveList.TabIndex = 5;
            this.m_ComboBoxDriveList.Text = "lmsComboBox1";
            // 
            // lmsButton1
            // 
            this.lmsButton1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.lmsButton1.CornerType = VelmeTro.GUI.RoundedCorner.Rounded;
            this.lmsButton1.FixAlignment = true;
            this.lmsButton1.FixButtonSize = VelmeTro.GUI.ButtonSize.Normal;
            this.lmsButton1.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsButton1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lmsButton1.LMSContextMenu = null;
            this.lmsButton1.Location = new System.Drawing.Point(138, 72);
            this.lmsButton1.Name = "lmsButton1";
            this.lmsButton1.SecondTextLine = "";
            this.lmsButton1.Size = new System.Drawing.Size(88, 25);
            this.lmsButton1.TabIndex = 3;
            this.lmsButton1.Text = "Refresh";
            this.lmsButton1.UseVisualStyleBackColor = false;
            this.lmsButton1.Valid = false;
            this.lmsButton1.Click += new System.EventHandler(this.lmsButton1_Click);
            // 
            // lmsControlPanel2
            // 
            this.lmsControlPanel2.Animation = true;
            this.lmsControlPanel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.lmsControlPanel2.CaptionAsLink = false;
            this.lmsControlPanel2.CaptionLine = true;
            this.lmsControlPanel2.Controls.Add(this.m_UserName);
            this.lmsControlPanel2.CornerType = VelmeTro.GUI.RoundedCorner.Rounded;
            this.lmsControlPanel2.ExtendedHeight = 88;
            this.lmsControlPanel2.Floating = false;
            this.lmsControlPanel2.FloatingState = false;
            this.lmsControlPanel2.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsControlPanel2.HelpIcon = false;
            this.lmsControlPanel2.LMSContextMenu = null;
            this.lmsControlPanel2.Location = new System.Drawing.Point(16, 168);
            this.lmsControlPanel2.MdiParent = null;
            this.lmsControlPanel2.Name = "lmsControlPanel2";
            this.lmsControlPanel2.Opacity = 0;
            this.lmsControlPanel2.Owner = null;
            this.lmsControlPanel2.PanelState = VelmeTro.GUI.ControlPanelState.Normal;
            this.lmsControlPanel2.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Attached;
            this.lmsControlPanel2.ShowInTaskbar = false;
            this.lmsControlPanel2.Size = new System.Drawing.Size(365, 88);
            this.lmsControlPanel2.Steps = 3;
            this.lmsControlPanel2.TabIndex = 8;
            this.lmsControlPanel2.Text = "User Name";
            this.lmsControlPanel2.TopMost = false;
            this.lmsControlPanel2.UseBackColor = false;
            // 
            // m_UserName
            // 
            this.m_UserName.AutoSubmit = false;
            this.m_UserName.BackColor = System.Drawing.Color.White;
            this.m_UserName.Border = true;
            this.m_UserName.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.m_UserName.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.m_UserName.ColorSignalIfSubmitted = true;
            this.m_UserName.Font = new System.Drawing.Font("Arial", 8F);
            this.m_UserName.ForeColor = System.Drawing.Color.Black;
            this.m_UserName.LMSContextMenu = null;
            this.m_UserName.Location = new System.Drawing.Point(106, 40);
            this.m_UserName.Name = "m_UserName";
            this.m_UserName.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
            this.m_UserName.SignalInterval = 100;
            this.m_UserName.Size = new System.Drawing.Size(152, 20);
            this.m_UserName.SubmitInterval = 2000;
            this.m_UserName.TabIndex = 2;
            this.m_UserName.Text = "MyUser";
            // 
            // lmsButton2
            // 
            this.lmsButton2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.lmsButton2.CornerType = VelmeTro.GUI.RoundedCorner.Rounded;
            this.lmsButton2.FixAlignment = true;
            this.lmsButton2.FixButtonSize = VelmeTro.GUI.ButtonSize.Normal;
            this.lmsButton2.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsButton2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lmsButton2.LMSContextMenu = null;
            this.lmsButton2.Location = new System.Drawing.Point(129, 272);
            this.lmsButton2.Name = "lmsButton2";
            this.lmsButton2.SecondTextLine = "";
            this.lmsButton2.Size = new System.Drawing.Size(135, 25);
            this.lmsButton2.TabIndex = 9;
            this.lmsButton2.Text = "Create";
            this.lmsButton2.UseVisualStyleBackColor = false;
            this.lmsButton2.Valid = false;
            this.lmsButton2.Click += new System.EventHandler(this.lmsButton2_Click);
            // 
            // CreateUserForm
            // 
            this.ClientSize = new System.Drawing.Size(393, 320);
            this.Controls.Add(this.lmsButton2);
            this.Controls.Add(this.lmsControlPanel2);
            this.Controls.Add(this.lmsControlPanel1);
            this.Name = "CreateUserForm";
            this.Resizeable = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Create User On USB Stick";
            this.Controls.SetChildIndex(this.lmsControlPanel1, 0);
            this.Controls.SetChildIndex(this.lmsControlPanel2, 0);
            this.Controls.SetChildIndex(this.lmsButton2, 0);
            this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
            this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
            this.Controls.SetChildIndex(this.CloseBtnBox, 0);
            ((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).EndInit();
            this.lmsControlPanel1.ResumeLayout(false);
            this.lmsControlPanel1.PerformLayout();
            this.lmsControlPanel2.ResumeLayout(false);
            this.lmsControlPanel2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private void RefreshDrives()
        {
            m_ComboBoxDriveList.Items.Clear();
            m_PathList.Clear();

            System.IO.DriveInfo[] driveList = DriveInfo.GetDrives();
            
            for( int i=0; i < driveList.Length; i++ )
            {
                // IsReady is checked first because DriveInfo throws when VolumeLabel is read on a
                // drive that is not ready.
                if( ( driveList[i].IsReady == true ) && 
                    ( driveList[i].DriveType != System.IO.DriveType.NoRootDirectory ))
                {
                    string path = driveList[i].RootDirectory.FullName;

                    // Skips roots containing A, B or C; a root path is just letter, colon and
                    // backslash, so "C:\" is dropped and "E:\" kept.
                    if( (path.IndexOf("A") < 0) && ( path.IndexOf("B") < 0 ) && ( path.IndexOf("C") < 0 ) )
                    {
                        string     appPath  = path + "LAS AF";
                        string userName = "";
                        // The name is read only when both the folder and the file exist; otherwise
                        // the item ends with an empty name.
                        if( System.IO.Directory.Exists( appPath ) && System.IO.File.Exists( appPath + "\\LASAFUser.xml" ) )
                        {
                            userName = CommonDataStructures.AppEnvironment.GetUserNameFromFile( appPath + "\\LASAFUser.xml" );
                        }

                        // Added just before its combo item so the indices match; an item reads
                        // like "E:\ (LABEL Removable Drive) name".
                        m_PathList.Add( path );
                        string item = String.Format("{0} ({1} {2} Drive) {3}", path, driveList[i].VolumeLabel, driveList[i].DriveType, userName );
                        m_ComboBoxDriveList.Items.Add( item );
                    }
                }
            }

            // Selects the last listed drive; with no drives Count-1 is -1, leaving nothing
            // selected.
            m_ComboBoxDriveList.SelectedIndex = m_ComboBoxDriveList.Items.Count-1;
        }

        private void lmsButton1_Click(object sender, System.EventArgs e)
        {
            RefreshDrives();
        }

        private void lmsButton2_Click(object sender, System.EventArgs e)
        {
            int index = m_ComboBoxDriveList.SelectedIndex;

            string path = null;
            // A selection of -1 or one outside m_PathList leaves path null.
            if( (index >= 0) && (index < m_PathList.Count ) )
            {
                path = (string)m_PathList[index];
            }
            // For "E:\" this checks "E:\LAS AF\LASAFUser.xml", the same file RefreshDrives reads.
            if( System.IO.File.Exists( path + "LAS AF" + "\\LASAFUser.xml" ) )
            {
                if( RALVONOMessageBox.Show ( "Overwrite existing user name?", "Create USB Drive User", MessageBoxButtons.YesNo) != DialogResult.Yes )
                {
                    return;
                }
            }

			bool retVal = false;
			// Without a path no creation is tried and retVal stays false, so the failure message
			// appears.
			if (path != null)
			{
				retVal = CommonDataStructures.AppEnvironment.CreateUserFolderAndFile(path, m_UserName.Text);
			}

            if ( retVal == false )
            {
                RALVONOMessageBox.Show( "Cannot create user"  );
                return;
            }

            DialogResult = DialogResult.OK;
        }
    }
}
