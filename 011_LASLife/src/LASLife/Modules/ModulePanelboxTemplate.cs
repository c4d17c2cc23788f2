/*
 * Lists panel box template files from two directories in one combo box, the TemplatePath directory
 * first and the ActualUserTemplatePath directory after it, and loads the chosen file through a
 * server command. The same panel saves new user templates and deletes existing ones.
 * m_companyTemplatesNb marks where the first section ends, so a combo index alone decides which
 * directory a name is resolved against and whether Delete is enabled. UpdateComboSettings rebuilds
 * the list during construction, after a LoadSaveMode change, and after every save or delete. The
 * two directories and the file extension are read from the server state node each time they are
 * used, so they are never cached here.
 */
using System;
using GUISubject;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using SoftwarePatterns;
using LASLife.Forms;

using VelmeTro.GUI;


namespace LASLife.Modules
{
	/// <summary>
	/// ModulePanelboxTemplate
	/// </summary>
    public class ModulePanelboxTemplate : LMSControlPanel
    {
        /// <summary>
        /// Created and registered in the constructor for LoadSaveMode only, and disposed in
        /// Dispose.
        /// </summary>
        private IObserver                   m_Observer;

		private LMSComboBox					m_ComboSettings;
		private LMSButton					m_ButtonSave;
		private LMSButton					m_ButtonDelete;

		/// <summary>
		/// Number of combo items taken from TemplatePath; items at indices below it come from that
		/// directory, and items at or above it come from the user path. It is set again only when
		/// that directory exists.
		/// </summary>
		private int							m_companyTemplatesNb;
		/// <summary>
		/// Number of user items; while the list is filled it also serves as the running offset past
		/// the first section.
		/// </summary>
		private int							m_userTemplatesNb;

        /// <summary>
        /// Constructor
        /// </summary>
		public ModulePanelboxTemplate() : base()
        {

            // Create and register the module observer.
            this.m_Observer = SubjectManager.CreateObserver("ModulePanelboxTemplate");
            this.m_Observer.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);
            // The handler is attached before registering, so the first notification after
            // registration reaches OnUpdateObserver.
            this.m_Observer.Register(GUISubject.GUISubjectNode.Instance.LoadSaveMode); 

			// InitControl sets the header text and name first; CreateControls then builds the
			// combo, which fills itself from the server paths, and the buttons.
			InitControl();
			CreateControls();
        } // ModulePanelboxTemplate

        /// <summary>
        /// Dispose all module members and relations with other modules and/or 
        /// services.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Destroy the observer.
            if(this.m_Observer != null) this.m_Observer.Dispose();

            
            base.Dispose( disposing );
        } // Dispose

        /// <summary>
        /// The module's observer entry point.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnUpdateObserver(object sender, EventArgs e)
        {
			// Only LoadSaveMode is observed; the header text is re-read from the resources and the
			// list is rebuilt with an empty name, so nothing is re-selected.
			if( m_Observer.HasEntryChanged(GUISubjectNode.Instance.LoadSaveMode) )
			{
				SetModuleText();
				UpdateComboSettings(String.Empty , false);
			}
        } // OnUpdateObserver

		/// <summary>
		/// Loads the selected template from the directory of its section. Example: with 3 items
		/// from TemplatePath and 2 user items, index 1 loads from TemplatePath with Delete
		/// disabled, and index 4 loads from the user path with Delete enabled. Index -1, left after
		/// the list is cleared, matches neither branch and loads nothing.
		/// </summary>
		private void m_ComboSettings_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int iLoadIndex = m_ComboSettings.SelectedIndex;

			string sExtension = (string)HWServerConnection.ServerStateNode_Root.Instance.Confocal.PanelBox.TemplateDotExtension.Get();

			//switch selected index between "company" and "user" section
			if (iLoadIndex >= 0 && iLoadIndex < m_companyTemplatesNb)
			{//company
				string sLoadFile  = (string)HWServerConnection.ServerStateNode_Root.Instance.Confocal.PanelBox.TemplatePath.Get();
				// The file name is directory, backslash, item text and the extension, the same
				// extension used as the search pattern when the list was filled.
				sLoadFile = sLoadFile + "\\" + (string)m_ComboSettings.Items[iLoadIndex]  + sExtension; 
				HWServerConnection.CommandSettings_LoadPanelBoxTemplate cmd = new HWServerConnection.CommandSettings_LoadPanelBoxTemplate();
				cmd.FileName = sLoadFile;
				cmd.Do();
				// Templates from TemplatePath cannot be deleted here, because the delete handler
				// only looks in the user path.
				m_ButtonDelete.Enabled = false;
			}
			else if (iLoadIndex >= m_companyTemplatesNb)
			{//user
				string sLoadFile  = (string)HWServerConnection.ServerStateNode_Root.Instance.Confocal.PanelBox.ActualUserTemplatePath.Get();
				sLoadFile = sLoadFile + "\\" + (string)m_ComboSettings.Items[iLoadIndex]  + sExtension; 
				HWServerConnection.CommandSettings_LoadPanelBoxTemplate cmd = new HWServerConnection.CommandSettings_LoadPanelBoxTemplate();
				cmd.FileName = sLoadFile;
				cmd.Do();
				m_ButtonDelete.Enabled = true;
			}
		}

		#region LMS events
		/// <summary>
		/// Deletes the selected item's file from the user template path only, relying on Delete
		/// being disabled while an item from the first section is selected. Every failure is traced
		/// and shown as a message instead of being thrown.
		/// </summary>
		private void m_ButtonDelete_Click(object sender, System.EventArgs e)
		{
			try
			{
				//get selected route setting
				string sSelectedItem = "";
				if ( m_ComboSettings.SelectedIndex >=0 && m_ComboSettings.SelectedIndex < m_ComboSettings.Items.Count )
				{
					sSelectedItem = (string)m_ComboSettings.Items[ m_ComboSettings.SelectedIndex ]; 
				}

				string  sStorePath   = (string)HWServerConnection.ServerStateNode_Root.Instance.Confocal.PanelBox.ActualUserTemplatePath.Get();
				string sExtension  = (string)HWServerConnection.ServerStateNode_Root.Instance.Confocal.PanelBox.TemplateDotExtension.Get();

				// Empty when no item is selected, because the index check above left the default.
				if( sSelectedItem.Length == 0 )
				{
					RALVONOMessageBox.Show(	// At present no settings marked! 
						ResLibrary.ResObj.Instance.GetString( "ID_ModuleLoadSaveDeleteSettings_DeleteUnnamedFile" ), 
						ResLibrary.ResObj.Instance.GetString( "ID_ModuleLoadSaveDeleteSettings_UnnamedFile" ),  
						MessageBoxButtons.OK, MessageBoxIcon.Hand );
				}
				else
				{
					if( !Directory.Exists( sStorePath ) )
					{
						RALVONOMessageBox.Show(	// Template path is not set or directory does not exist!
							ResLibrary.ResObj.Instance.GetString( "ID_ModuleLoadSaveDeleteSettings_TemplateDirNotExists" ), 
							ResLibrary.ResObj.Instance.GetString( "ID_ModuleLoadSaveDeleteSettings_UnknownDir" ),  
							MessageBoxButtons.OK, MessageBoxIcon.Hand );
					}
					else
					{
						//write definitions file to settings directory
						sStorePath  = sStorePath +  "\\" + sSelectedItem + sExtension; 

						// File.Exists is evaluated first, so the question is asked only for a file
						// that is present. The default button is No, so a file is deleted only on
						// an explicit Yes.
						if ( File.Exists(sStorePath) && RALVONOMessageBox.Show(	// <currentSetting> exists.\n\nDo you want to delete system settings?
							ResLibrary.ResObj.Instance.GetString( "ID_ModuleLoadSaveDeleteSettings_DelExistingSetting" ), 
							ResLibrary.ResObj.Instance.GetString( "ID_STRING_Question" ), 
							MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2 ) == DialogResult.Yes)
						{
							// Delete system settings
							File.Delete(sStorePath  ) ;
						}
						// The list is rebuilt even when nothing was deleted, and because an empty
						// name is passed, the selection ends up cleared.
						UpdateComboSettings( "", false );
					}

				}
			}
			catch(System.Exception exc)
			{
				DebugTracer dt = new DebugTracer();
				dt.Write(exc);			
				dt.Trace();
				///Error while deleting panel box settings:\n
				RALVONOMessageBox.Show( ResLibrary.ResObj.Instance.GetString( "ID_ErrorWhileDeleting" ) + exc.Message );
			}
		}

		/// <summary>
		/// Asks for a new name, then has the server write the current panel box state to that name
		/// in the user template path. An existing file is replaced only after a Yes answer.
		/// Afterwards the list is rebuilt with the new entry selected.
		/// </summary>
		private void m_ButtonSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				//get selected setting
				string  sSelectedItem = "" ;
				if ( m_ComboSettings.SelectedIndex >=0 && m_ComboSettings.SelectedIndex < m_ComboSettings.Items.Count )
				{
					sSelectedItem = (string)m_ComboSettings.Items[ m_ComboSettings.SelectedIndex ]; 
				}

				FormSavePanelbox fsm = new FormSavePanelbox();
				fsm.PanelName =	"";
				//New setting:
				fsm.LabelText =	ResLibrary.ResObj.Instance.GetString( "ID_ModulePanelBoxSettings_NewSetting" ) + " :";

				// Cancelling the dialog leaves everything unchanged.
				if ( fsm.ShowDialog()== DialogResult.OK )
				{
					bool bSave = false;

					string sStorePath   = (string)HWServerConnection.ServerStateNode_Root.Instance.Confocal.PanelBox.ActualUserTemplatePath.Get();
					string sExtension  = (string)HWServerConnection.ServerStateNode_Root.Instance.Confocal.PanelBox.TemplateDotExtension.Get();

					if( fsm.PanelName.Length == 0 )
					{
						RALVONOMessageBox.Show(	// At present no settings marked! 
							ResLibrary.ResObj.Instance.GetString( "ID_ModuleLoadSaveDeleteSettings_SaveUnnamedFile" ), 
							ResLibrary.ResObj.Instance.GetString( "ID_ModuleLoadSaveDeleteSettings_UnnamedFile" ),  
							MessageBoxButtons.OK, MessageBoxIcon.Hand );
					}
					else
					{
						if( !Directory.Exists( sStorePath ) )
						{
							RALVONOMessageBox.Show(	// Template path is not set or directory does not exist!
								ResLibrary.ResObj.Instance.GetString( "ID_ModuleLoadSaveDeleteSettings_TemplateDirNotExists" ), 
								ResLibrary.ResObj.Instance.GetString( "ID_ModuleLoadSaveDeleteSettings_UnknownDir" ),  
								MessageBoxButtons.OK, MessageBoxIcon.Hand );
						}
						else
						{
							//write definitions file to settings directory
							sStorePath   = sStorePath +  "\\" + fsm.PanelName + sExtension; 

							// bSave stays false when the user answers No to overwriting, so
							// neither the save command nor the list rebuild runs.
							if ( !File.Exists(sStorePath) )
							{//just save: file not available
								bSave = true;
							}
							else if ( RALVONOMessageBox.Show(	// <currentSetting> exists.\n\nDo you want to overwrite it?
								ResLibrary.ResObj.Instance.GetString( "ID_ModuleLoadSaveDeleteSettings_SaveExistingSetting" ), 
								ResLibrary.ResObj.Instance.GetString( "ID_STRING_Question" ), 
								MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2 ) == DialogResult.Yes)
							{//allready exists
								// The old file is removed before the save command is issued.
								File.Delete(sStorePath) ;
								bSave = true;
							}

							if ( bSave )
							{
								HWServerConnection.CommandSettings_SavePanelBoxTemplate cmd = new HWServerConnection.CommandSettings_SavePanelBoxTemplate();
								cmd.FileName = sStorePath;
								cmd.Do();
								// The saved file is in the user section, so its index is
								// m_companyTemplatesNb plus its position among the user files.
								UpdateComboSettings( fsm.PanelName, true );
							}
						}
					}
				}
			}
			catch(System.Exception exc)
			{
				DebugTracer dt = new DebugTracer();
				dt.Write(exc);			
				dt.Trace();
				///Error while saving panel box settings:\n
				RALVONOMessageBox.Show( ResLibrary.ResObj.Instance.GetString( "ID_ErrorWhileSaving" ) + exc.Message );
			}

		}
		#endregion LMS events

        #region Resize
        /// <summary>
        /// Arranges the module's controls and adapts its height
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            // Lays out the combo and the two buttons side by side and fits the height to them;
            // nothing moves while m_bDoAnimation is set. Example: with Width 200, the combo is 184
            // wide at (8,30), each button is (200-20)/2 = 90 wide, Delete starts at x 8 and Save
            // at x 8+90+4 = 102, and both sit 10 pixels below the combo's bottom.
            base.OnResize(e);

            if (!this.m_bDoAnimation)
            {
				m_ComboSettings.Location   = new Point(8, 30);
				m_ComboSettings.Size       = new Size( this.Width - 16, 23);

				int iOffsetControCtrl = (this.Width - 20 ) / 2;

				m_ButtonDelete.Location = new Point(8, m_ComboSettings.Bottom + 10);
				m_ButtonDelete.Width    = iOffsetControCtrl;

				m_ButtonSave.Location = new Point(m_ButtonDelete.Right +4, m_ComboSettings.Bottom + 10);
				m_ButtonSave.Width    = iOffsetControCtrl;

				// +10 pixel visual border
				if ( Height != m_ButtonSave.Bottom + 10 )
					{
					// Height is assigned only when it differs; assigning it resizes the control
					// again, and on that second pass the heights match, so the loop stops.
					Height = m_ButtonSave.Bottom + 10;
					SendSizeChangedEvent();
				}
			}
        } // OnResize
        #endregion Resize

		#region Init Control
		/// <summary>
		///  Init control
		/// </summary>
        protected void InitControl()
        {
			SetModuleText();

			Name = "ModulePanelboxTemplate";

			//no help possible at present
			HelpIcon = false;
			// The handler is empty and the help icon is hidden.
			this.HelpClicked +=new EventHandler(ModulePanelboxTemplate_HelpClicked);

		}


		/// <summary>
		///  create controls
		/// </summary>
        protected void CreateControls()
        {
			CreateComboSettings();
			CreateButtonSave();
		}


		/// <summary>
		///  creates load settings combo
		/// </summary>
        protected void CreateComboSettings()
        {
		    m_ComboSettings = new LMSComboBox();
			m_ComboSettings.Name = "m_ComboSettings";
		    m_ComboSettings.ReadOnly = true ;
		    // Overwritten by OnResize, which places the combo at (8,30).
		    m_ComboSettings.Location = new Point(8, 25);
			m_ComboSettings.SelectedIndexChanged += new EventHandler(m_ComboSettings_SelectedIndexChanged);
			m_ComboSettings.MaxDropDownItem = 10 ;

			this.Controls.Add( m_ComboSettings );

			UpdateComboSettings( "", false );
		}

		/// <summary>
		///  Updates system settings list
		/// </summary>
		/// 
		/// <param name="sCurrentSetting">name of current setting (if applicable)</param>
		/// <param name="bWithEvent">whether the current setting is selected via <see cref="SelectedIndex"/>; 
		/// otherwise <see cref="LMSComboBox.SelectedIndexWithoutEvent"/> of <see cref="m_ComboSettings"/> is used</param>
		protected void UpdateComboSettings( string sCurrentSetting, bool bWithEvent )
		{
			// Clears the combo, then appends file names without their extension from TemplatePath
			// and then from the user path, counting each section. An item equal to sCurrentSetting
			// is selected at its combined index. Example: A and B in TemplatePath and C in the
			// user path gives [A,B,C], and "C" selects index 2. If the same name exists in both
			// sections, the user match is selected because it is handled later. Exceptions are
			// traced and swallowed, which can leave a partly filled list.
			string sExtension = "";

			try
			{
				sExtension = (string)HWServerConnection.ServerStateNode_Root.Instance.Confocal.PanelBox.TemplateDotExtension.Get();

				string sItem;

				// The index is reset before Items.Clear, through the same
				// SelectedIndexWithoutEvent route the SelectedIndex setter uses.
				m_ComboSettings.SelectedIndexWithoutEvent = -1;
				m_ComboSettings.Text = "";

				//delete the item lists
				m_ComboSettings.Items.Clear();

				// Reused for the user directory after Clear.
				ArrayList files = new ArrayList();

				// read in all default templates
				string sLoadFile  = (string)HWServerConnection.ServerStateNode_Root.Instance.Confocal.PanelBox.TemplatePath.Get();
				if(Directory.Exists(sLoadFile))
				{
					foreach (string sFile in Directory.GetFiles(sLoadFile, "*" + sExtension))
					{
						sItem = System.IO.Path.GetFileName(sFile);
						files.Add(sItem);
					}
		
					// Both section counters are reset only inside the branch where their directory
					// exists.
					m_companyTemplatesNb = 0;
					foreach (string sFile in files)
					{
						sItem = System.IO.Path.GetFileNameWithoutExtension(sFile);
						m_ComboSettings.Items.Add(sItem);

						//select 
						if( sItem == sCurrentSetting )
						{
							if ( bWithEvent )
							{
								SelectedIndex = m_companyTemplatesNb;
							}
							else
							{
								m_ComboSettings.SelectedIndexWithoutEvent = m_companyTemplatesNb;
							}
						}
						m_companyTemplatesNb++;
					}
				}

				// read in all user templates
				sLoadFile  = (string)HWServerConnection.ServerStateNode_Root.Instance.Confocal.PanelBox.ActualUserTemplatePath.Get();
				if(Directory.Exists(sLoadFile))
				{
					string[] stringArray = Directory.GetFiles(sLoadFile, "*" + sExtension);
					files.Clear();

					for( int iFilesCount = 0; iFilesCount < stringArray.Length; iFilesCount++ )
					{
						sItem = System.IO.Path.GetFileName(stringArray[iFilesCount]);
						files.Add(sItem);
					}

					m_userTemplatesNb = 0;
					foreach (string sFile in files)
					{
						sItem = System.IO.Path.GetFileNameWithoutExtension(sFile);
						m_ComboSettings.Items.Add(sItem);

						//select 
						if( sItem == sCurrentSetting )
						{
							if ( bWithEvent )
							{
								// Combined index: the first section's count plus this file's
								// position among the user files.
								SelectedIndex = m_companyTemplatesNb+m_userTemplatesNb;
							}
							else
							{
								m_ComboSettings.SelectedIndexWithoutEvent = m_companyTemplatesNb + m_userTemplatesNb;
							}
						}
						m_userTemplatesNb++;
					}
				}

				// SelectedIndex reads the combo's current index; when a match was selected above,
				// that index is assigned directly to the combo's own SelectedIndex.
				if( SelectedIndex >= 0 )
				{
					m_ComboSettings.SelectedIndex = SelectedIndex;
				}
			}
			catch(System.Exception exc)
			{
				DebugTracer dt = new DebugTracer();
				dt.Write(exc);			
				dt.Trace();
			}
		}

		/// <summary>
		///  creates save button
		/// </summary>
		protected void CreateButtonSave()
		{
			// The width of 90 is replaced by OnResize, which gives each button half the available
			// width.
			m_ButtonSave = new LMSButton();
			m_ButtonSave.Name = "m_ButtonSave";
			m_ButtonSave.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_ButtonSave.FixButtonSize = ButtonSize.Small;
			m_ButtonSave.Width = 90;
			// Save
			m_ButtonSave.Text = ResLibrary.ResObj.Instance.GetString( "ID_ModulePanelboxTemplate_Save" );
			m_ButtonSave.Visible = true;

			m_ButtonSave.Click += new EventHandler( m_ButtonSave_Click );

			Controls.Add( m_ButtonSave );


			m_ButtonDelete = new LMSButton();
			m_ButtonDelete.Name = "m_ButtonDelete";
			m_ButtonDelete.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_ButtonDelete.FixButtonSize = ButtonSize.Small;
			m_ButtonDelete.Width = 90;
			// Delete
			m_ButtonDelete.Text = ResLibrary.ResObj.Instance.GetString( "ID_ModulePanelboxTemplate_Delete" );
			m_ButtonDelete.Visible = true;

			m_ButtonDelete.Click += new EventHandler( m_ButtonDelete_Click );

			Controls.Add( m_ButtonDelete );
		}

        /// <summary>
        /// Sets the header text of the module
        /// </summary>
        protected void SetModuleText()
        {
			// Panel Box Templates
            Text = ResLibrary.ResObj.Instance.GetString("ID_ModulePanelboxTemplate_Header");
        }
		#endregion Init Control

		#region Help
		/// <summary>
		/// help button was clicked
		/// </summary>
		private void ModulePanelboxTemplate_HelpClicked(object sender, EventArgs e)
		{

		}
		#endregion Help

		#region Props
		/// <summary>
		///  sets selectedIndex of combo without event
		/// </summary>
		public int SelectedIndex
		{
			// The getter reads the combo's index; the setter goes through
			// SelectedIndexWithoutEvent and also clears the combo text.
			get
			{
				return m_ComboSettings.SelectedIndex;
			}
			set
			{
				m_ComboSettings.SelectedIndexWithoutEvent = value;
				m_ComboSettings.Text = "";
			}
		}
		#endregion

    } // ModulePanelboxTemplate
} // namespace
