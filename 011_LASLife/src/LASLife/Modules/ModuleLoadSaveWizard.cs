/*
 * A collapsible control panel with two buttons that load or save the current ATL block's settings
 * as XML files. Each button opens a file dialog that starts in the user settings folder and uses a
 * static filter shared by all instances. When the user confirms, it runs a command carrying the
 * current block ID and the chosen path. The constructor creates the buttons before the panel is
 * used, because OnResize and the Enable properties dereference them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SoftwarePatterns;
using VelmeTro.General;
using VelmeTro.GUI;
using ResLibrary;
using HWServerConnection;
using CommonDataStructures;

namespace LASLife.Modules
{
	public class ModuleLoadSaveWizard : LMSControlPanel
	{
		#region Fields
		
		/// <summary>
		/// Observer obtained from the subject manager by name; its update handler is empty, and
		/// Dispose releases it before the base panel.
		/// </summary>
		private			IObserver			m_Observer;

		private			LMSButton			m_ButtonLoad;
		private			LMSButton			m_ButtonSave;

		/// <summary>
		/// Static, so assigning OpenFileFilter or SaveFileFilter changes the filter for every
		/// panel's later dialogs, not just one instance.
		/// </summary>
		private static	string				m_OpenFileFilter = "xml files (*.xml)|*.xml";
		private static 	string				m_SaveFileFilter = "xml files (*.xml)|*.xml";

		#endregion

		#region Constructor, Destructor

		public ModuleLoadSaveWizard()
			: base()
		{
			// Creates an ModuleSequentialScan observer
			m_Observer = SubjectManager.CreateObserver("ModuleSequentialScan");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

			// Initialize the control and controls
			InitControl();
			CreateControls();
		}

		protected override void Dispose( bool disposing )
		{
			if (m_Observer != null)
				m_Observer.Dispose();
			
			base.Dispose(disposing);
		}
		
		private void OnUpdateObserver(object sender, EventArgs e)
		{
		}
		#endregion

		#region Layout

		/// <summary>
		/// Buttons are re-sized and re-placed on every resize, overriding the placeholder values
		/// set when they were created.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			m_ButtonLoad.Size		= new System.Drawing.Size(100, 25);
			m_ButtonSave.Size		= new System.Drawing.Size(100, 25);
			
			// align controls in parent window
			m_ButtonLoad.Location			= new Point(10				, 35										); 
			// Save sits 5 px right of Load: Load spans x 10 to 110, so Save starts at 115, both at
			// y 35.
			m_ButtonSave.Location			= new Point(m_ButtonLoad.Right + 5	, 35										);

			// change height of control panel
			if(!m_bDoAnimation)
				if(this.Height != m_ButtonSave.Bottom + 10 && this.PanelState == ControlPanelState.Open)
				{
					this.Height		= m_ButtonSave.Bottom + 10;
					this.SendSizeChangedEvent();
				}
		}

		protected void InitControl()
		{
			// The help page depends on the ATL mode read from the server state: the FRAP_XT wizard
			// mode gets the XT page, and every other mode gets the standard one.
			LinkHelp((ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value == (UInt32)BRABETIX.EATLUIMode.eATLUIModeWizardFRAP_XT) ? "DLG_frap_xt_setup_frap_settings.html" : "DLG_frap_setup_frap_settings.html");

			this.Text	= ResObj.Instance.GetString("ID_ModuleLoadSaveWizard_Caption");
			Name		= "ModuleLoadSaveWizard";
		}

		protected void CreateControls()
		{
			CreateLoadSaveButtons();
		}

		protected void CreateLoadSaveButtons()
		{
			// Create Load Button first
			m_ButtonLoad = new LMSButton();

			// set some properties
			m_ButtonLoad.BackColor			= System.Drawing.SystemColors.Control;
			// Rounds every corner except bottom-right.
			m_ButtonLoad.CornerType			= ((VelmeTro.GUI.RoundedCorner)(((VelmeTro.GUI.RoundedCorner.BottomLeft | VelmeTro.GUI.RoundedCorner.TopLeft) 
				| VelmeTro.GUI.RoundedCorner.TopRight)));
			m_ButtonLoad.FixAlignment		= true;
			m_ButtonLoad.FixButtonSize		= VelmeTro.GUI.ButtonSize.Large;
			m_ButtonLoad.Font				= VelmeTro.General.FontHelper.DefaultFont;
			m_ButtonLoad.ForeColor			= System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			m_ButtonLoad.LMSContextMenu		= null;
			m_ButtonLoad.Location			= new System.Drawing.Point(0, 0);
			m_ButtonLoad.Name				= "m_ButtonLoad";
			m_ButtonLoad.SecondTextLine		= "";
			m_ButtonLoad.Size				= new System.Drawing.Size(100, 25);
			m_ButtonLoad.TabIndex			= 27;
			m_ButtonLoad.Text				= "Load";
			m_ButtonLoad.Valid				= false;
			m_ButtonLoad.Click				+= new EventHandler(m_ButtonLoad_Click);

			m_ButtonSave = new LMSButton();

			// set some properties
			m_ButtonSave.BackColor			= System.Drawing.SystemColors.Control;
			m_ButtonSave.CornerType			= ((VelmeTro.GUI.RoundedCorner)(((VelmeTro.GUI.RoundedCorner.BottomLeft | VelmeTro.GUI.RoundedCorner.TopLeft) 
				| VelmeTro.GUI.RoundedCorner.TopRight)));
			m_ButtonSave.FixAlignment		= true;
			m_ButtonSave.FixButtonSize		= VelmeTro.GUI.ButtonSize.Large;
			m_ButtonSave.Font				= VelmeTro.General.FontHelper.DefaultFont;
			m_ButtonSave.ForeColor			= System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			m_ButtonSave.LMSContextMenu		= null;
			m_ButtonSave.Location			= new System.Drawing.Point(0, 0);
			m_ButtonSave.Name				= "m_ButtonSave";
			m_ButtonSave.SecondTextLine		= "";
			m_ButtonSave.Size				= new System.Drawing.Size(100, 25);
			m_ButtonSave.TabIndex			= 27;
			m_ButtonSave.Text				= "Save";
			m_ButtonSave.Valid				= false;
			m_ButtonSave.Click				+= new EventHandler(m_ButtonSave_Click);

			// Adding the buttons after configuring them makes them children of this panel, so they
			// are laid out by OnResize and disposed with the panel.
			Controls.Add(m_ButtonLoad);
			Controls.Add(m_ButtonSave);

		}

		#endregion

		#region Properties

		public static string OpenFileFilter
		{
			get { return m_OpenFileFilter; }
			set { m_OpenFileFilter = value; }
		}

		public static string SaveFileFilter
		{
			get { return m_SaveFileFilter; }
			set { m_SaveFileFilter = value; }
		}

		/// <summary>
		/// Forwards straight to the button, so it is valid only after CreateControls has run, which
		/// the constructor guarantees.
		/// </summary>
		public bool EnableLoadButton
		{
			get { return this.m_ButtonLoad.Enabled; }
			set { this.m_ButtonLoad.Enabled= value; }
		}

		public bool EnableSaveButton
		{
			get { return this.m_ButtonSave.Enabled; }
			set { this.m_ButtonSave.Enabled= value; }
		}

		#endregion
		
		# region Event handlers

		private void m_ButtonLoad_Click(object sender, EventArgs e)
		{
			LoadSequentialSettings();
		}

		private void m_ButtonSave_Click(object sender, EventArgs e)
		{
			SaveSequentialSettings();
		}

		private void LoadSequentialSettings()
		{
			OpenFileDialog OpenFileDlg	= new OpenFileDialog();
			OpenFileDlg.CheckPathExists = true;
			// FilterIndex is 1-based, selecting the first filter entry.
			OpenFileDlg.FilterIndex		= 1;
			// Restores the process working directory after the dialog closes.
			OpenFileDlg.RestoreDirectory = true;
			OpenFileDlg.InitialDirectory = AppEnvironment.GetUserSettingsPath();
			OpenFileDlg.Filter			= OpenFileFilter;

			try
			{

				if (OpenFileDlg.ShowDialog() == DialogResult.OK)
				{
					// The block ID is read at click time, so the command targets whichever block
					// is current when the user confirms. Cancelling the dialog issues no command.
					new Command_ATL_Block_Load_From_XML() { ID = (uint)ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get(), FileName = OpenFileDlg.FileName }.Do(); 
				}

			} 
			catch (Exception x) 
			{
				DebugSystem.Trace(x.ToString());
				Console.WriteLine("Exception :" +x.Message);
			}

		}

		private void SaveSequentialSettings()
		{

			// Unlike loading, RestoreDirectory and FilterIndex keep their dialog defaults here.
			SaveFileDialog SaveFileDlg		= new SaveFileDialog();
			SaveFileDlg.CheckPathExists		= true;
			SaveFileDlg.InitialDirectory	= AppEnvironment.GetUserSettingsPath();
			SaveFileDlg.Filter				= SaveFileFilter;

			try
			{

				if (SaveFileDlg.ShowDialog() == DialogResult.OK)
				{
					// Same pattern as loading: the current block ID and the chosen path go into
					// the save command, which runs only on OK.
					new Command_ATL_Block_Save_From_XML() { ID = (uint)ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get(), FileName = SaveFileDlg.FileName }.Do();
				}

			} 
			catch (Exception x) 
			{
				DebugSystem.Trace(x.ToString());
				Console.WriteLine("Exception :" +x.Message);
			}
		}

		# endregion
	}
}
