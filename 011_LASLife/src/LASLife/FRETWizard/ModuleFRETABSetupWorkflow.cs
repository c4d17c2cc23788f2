/*
 * A FRET AB setup workflow panel with Donor and Acceptor step buttons, a sequential-acquisition
 * checkbox, and Load/Save buttons. An observer watches four FRET_AB server state entries and keeps
 * the buttons' enabled and checked state in step with them. Clicking a step button does not select
 * it locally: it sends a command that activates that step on the current ATL block. The button
 * then shows as checked through UpdateButtons once CurrentFRET_AB_Step changes. The checkbox
 * writes its value back into server state, and Load/Save pass a chosen file and the current block
 * ID to block commands.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

using VelmeTro.GUI;

using LASLife.Controls;
using HWServerConnection;
using SoftwarePatterns;
using ImageProcessing;
using GUISubject;

namespace LASLife.FRETWizard
{
	public class ModuleFRETABSetupWorkflow : System.Windows.Forms.UserControl
	{
		#region Constructor
		public ModuleFRETABSetupWorkflow()
		{
			// The observer reacts only to changes, so the entries registered here are also read
			// directly by UpdateButtons to set the initial state.
			m_Observer = SubjectManager.CreateObserver("ModuleFRETABSetupWorkflow");
			
			m_Observer.UpdateEvent				+= new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FRET_AB.CurrentFRET_AB_Step);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FRET_AB.CanDoAcceptor);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FRET_AB.CanDoDonor);            
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FRET_AB.IsSequentialSetupStepActive);            
            
			InitializeComponent();
			InitModule();
            
			// Must run after InitializeComponent, because it sets properties on the step buttons
			// that method creates.
			UpdateButtons();

			// Set after InitializeComponent, which assigns HelpIcon = false; moving this line
			// above it would lose the help icon.
			m_ControlPanelConfocal.HelpIcon = true;
			m_ControlPanelConfocal.HelpClicked += new EventHandler(Panel_HelpClicked);
        
		}

		private void Panel_HelpClicked(object sender, EventArgs e)
		{
			// Publishes the observer's name as the help ID, then calls Update so the change
			// reaches other observers.
			GUISubjectNode.Instance.HelpID.Set(m_Observer.Name);
			m_Observer.Update();
		}

		#endregion

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			// Guarded because m_Observer starts as null.
			if (m_Observer != null)
				((IDisposable)m_Observer).Dispose();
			base.Dispose (disposing);
		}
		#endregion

		#region Update
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			// A step change goes through UpdateButtons, which recomputes both Enabled and Checked
			// for both buttons.
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FRET_AB.CurrentFRET_AB_Step))
			{
				UpdateButtons();	
			}

		    
			// These availability changes update only Enabled; Checked is left unchanged until the
			// next step change.
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FRET_AB.CanDoDonor))
			{
				m_ButtonDonor.Enabled = ServerStateNode_Root.Instance.Acquire.FRET_AB.CanDoDonor.Get();
			}
		    
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FRET_AB.CanDoAcceptor))
			{
				m_ButtonAcceptor.Enabled = ServerStateNode_Root.Instance.Acquire.FRET_AB.CanDoAcceptor.Get();
			}

			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FRET_AB.IsSequentialSetupStepActive))
			{
				m_CheckBoxIsSequentialActive.Checked = ServerStateNode_Root.Instance.Acquire.FRET_AB.IsSequentialSetupStepActive.Value;
			}
		 
		}
		#endregion
		#region UI Events
		private void m_ButtonDonor_Click(object sender, System.EventArgs e)
		{
			// Holds the step the server currently has active, read before any command is sent.
			BRABETIX.EFRET_ABStep newStep = (BRABETIX.EFRET_ABStep)ServerStateNode_Root.Instance.Acquire.FRET_AB.CurrentFRET_AB_Step.Get();
		    
			if(newStep != BRABETIX.EFRET_ABStep.eFRET_ABStepDonor)
			{
				// The button is unchecked here. It becomes checked only when the server reports
				// the new step and UpdateButtons runs.
				m_ButtonDonor.Checked = false;
				Command_ATL_FRET_AB_ActivateDefinitionStep changeStepCommand = new Command_ATL_FRET_AB_ActivateDefinitionStep();
				changeStepCommand.BlockID = ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get();
				changeStepCommand.Step = (int)BRABETIX.EFRET_ABStep.eFRET_ABStepDonor;
				changeStepCommand.Do();
			}
			else
			{
				// Clicking the step that is already active sends no command and just keeps the
				// button checked.
				m_ButtonDonor.Checked = true;
			}
		}

		private void m_ButtonAcceptor_Click(object sender, System.EventArgs e)
		{
			// Same pattern as the Donor handler, for the acceptor step.
			BRABETIX.EFRET_ABStep newStep = (BRABETIX.EFRET_ABStep)ServerStateNode_Root.Instance.Acquire.FRET_AB.CurrentFRET_AB_Step.Get();
		    
			if(newStep != BRABETIX.EFRET_ABStep.eFRET_ABStepAcceptor)
			{
				m_ButtonAcceptor.Checked = false;
				Command_ATL_FRET_AB_ActivateDefinitionStep changeStepCommand = new Command_ATL_FRET_AB_ActivateDefinitionStep();
				changeStepCommand.BlockID = ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get();
				changeStepCommand.Step = (int)BRABETIX.EFRET_ABStep.eFRET_ABStepAcceptor;
				changeStepCommand.Do();
			}
			else
			{
				m_ButtonAcceptor.Checked = true;
			}
		}
        
		#endregion

		#region Control Logic
		protected override void OnResize (EventArgs e)
		{
			base.OnResize (e);
		}


		protected void InitModule()
		{
			this.Text = "Workflow";
			this.Name = "ModuleFRETABSetupWorkflow";
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_ControlPanelConfocal = new VelmeTro.GUI.LMSControlPanel();
			this.lmsButtonLoad = new VelmeTro.GUI.LMSButton();
			this.lmsButtonSave = new VelmeTro.GUI.LMSButton();
			this.label4 = new VelmeTro.GUI.LMSLabel();
			this.arrowControl3 = new LASLife.Controls.ArrowControl();
			this.label5 = new VelmeTro.GUI.LMSLabel();
			this.label6 = new VelmeTro.GUI.LMSLabel();
			this.arrowControl4 = new LASLife.Controls.ArrowControl();
			this.m_ButtonAcceptor = new VelmeTro.GUI.RALVONOPushButton();
			this.m_ButtonDonor = new VelmeTro.GUI.RALVONOPushButton();
			this.panelDivider2 = new VelmeTro.GUI.RALVONOPanel();
			this.m_CheckBoxIsSequentialActive = new VelmeTro.GUI.LMSCheckBox();
			this.m_ControlPanelConfocal.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_ControlPanelConfocal
			// 
			this.m_ControlPanelConfocal.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | 
				(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.m_ControlPanelConfocal.Animation = true;
			this.m_ControlPanelConfocal.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.m_ControlPanelConfocal.CaptionAsLink = false;
			this.m_ControlPanelConfocal.CaptionLine = false;
			this.m_ControlPanelConfocal.Controls.Add(this.lmsButtonLoad);
			this.m_ControlPanelConfocal.Controls.Add(this.lmsButtonSave);
			this.m_ControlPanelConfocal.Controls.Add(this.label4);
			this.m_ControlPanelConfocal.Controls.Add(this.arrowControl3);
			this.m_ControlPanelConfocal.Controls.Add(this.label5);
			this.m_ControlPanelConfocal.Controls.Add(this.label6);
			this.m_ControlPanelConfocal.Controls.Add(this.arrowControl4);
			this.m_ControlPanelConfocal.Controls.Add(this.m_ButtonAcceptor);
			this.m_ControlPanelConfocal.Controls.Add(this.m_ButtonDonor);
			this.m_ControlPanelConfocal.Controls.Add(this.panelDivider2);
			this.m_ControlPanelConfocal.Controls.Add(this.m_CheckBoxIsSequentialActive);
			this.m_ControlPanelConfocal.CornerType = VelmeTro.GUI.RoundedCorner.BOTTOM_LEFT_RIGHT;
			this.m_ControlPanelConfocal.ExtendedHeight = 696;
			this.m_ControlPanelConfocal.Floating = false;
			this.m_ControlPanelConfocal.FloatingState = false;
			this.m_ControlPanelConfocal.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_ControlPanelConfocal.HelpIcon = false;
			this.m_ControlPanelConfocal.LMSContextMenu = null;
			this.m_ControlPanelConfocal.Location = new System.Drawing.Point(8, 8);
			this.m_ControlPanelConfocal.MdiParent = null;
			this.m_ControlPanelConfocal.Name = "m_ControlPanelConfocal";
			this.m_ControlPanelConfocal.Opacity = 0;
			this.m_ControlPanelConfocal.Owner = null;
			this.m_ControlPanelConfocal.PanelState = VelmeTro.GUI.ControlPanelState.CollapsingPanel;
			this.m_ControlPanelConfocal.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Small;
			this.m_ControlPanelConfocal.ShowInTaskbar = false;
			this.m_ControlPanelConfocal.Size = new System.Drawing.Size(320, 696);
			this.m_ControlPanelConfocal.Steps = 3;
			this.m_ControlPanelConfocal.TabIndex = 13;
			this.m_ControlPanelConfocal.Text = "";
			this.m_ControlPanelConfocal.TopMost = false;
			this.m_ControlPanelConfocal.UseBackColor = false;
			// 
			// lmsButtonLoad
			// 
			this.lmsButtonLoad.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.lmsButtonLoad.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.lmsButtonLoad.CornerType = VelmeTro.GUI.RoundedCorner.BOTTOM_LEFT_RIGHT;
			this.lmsButtonLoad.FixAlignment = true;
			this.lmsButtonLoad.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
			this.lmsButtonLoad.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsButtonLoad.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.lmsButtonLoad.LMSContextMenu = null;
			this.lmsButtonLoad.Location = new System.Drawing.Point(160, 616);
			this.lmsButtonLoad.Name = "lmsButtonLoad";
			this.lmsButtonLoad.SecondTextLine = "";
			this.lmsButtonLoad.Size = new System.Drawing.Size(70, 25);
			this.lmsButtonLoad.TabIndex = 37;
			this.lmsButtonLoad.Text = "Load";
			this.lmsButtonLoad.Valid = false;
			this.lmsButtonLoad.Click += new System.EventHandler(this.lmsButtonLoad_Click);
			this.enabler2 = new LASLife.Modules.ScanDependentEnabler(this.lmsButtonLoad);
			// 
			// lmsButtonSave
			// 
			this.lmsButtonSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.lmsButtonSave.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.lmsButtonSave.CornerType = VelmeTro.GUI.RoundedCorner.BOTTOM_LEFT_RIGHT;
			this.lmsButtonSave.FixAlignment = true;
			this.lmsButtonSave.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
			this.lmsButtonSave.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsButtonSave.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.lmsButtonSave.LMSContextMenu = null;
			this.lmsButtonSave.Location = new System.Drawing.Point(240, 616);
			this.lmsButtonSave.Name = "lmsButtonSave";
			this.lmsButtonSave.SecondTextLine = "";
			this.lmsButtonSave.Size = new System.Drawing.Size(70, 25);
			this.lmsButtonSave.TabIndex = 36;
			this.lmsButtonSave.Text = "Save";
			this.lmsButtonSave.Valid = false;
			this.lmsButtonSave.Click += new System.EventHandler(this.lmsButtonSave_Click);
			this.enabler3 = new LASLife.Modules.ScanDependentEnabler(this.lmsButtonSave);
			// 
			// label4
			// 
			this.label4.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.Location = new System.Drawing.Point(12, 500);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(296, 40);
			this.label4.TabIndex = 12;
			this.label4.Text = "Go to step \"Bleach\"";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// arrowControl3
			// 
			this.arrowControl3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
			this.arrowControl3.Direction = LASLife.Controls.ArrowDirection.Bottom;
			this.arrowControl3.Location = new System.Drawing.Point(140, 304);
			this.arrowControl3.Name = "arrowControl3";
			this.arrowControl3.Offset = 12;
			this.arrowControl3.Size = new System.Drawing.Size(40, 172);
			this.arrowControl3.TabIndex = 11;
			this.arrowControl3.Text = "arrowControl2";
			// 
			// label5
			// 
			this.label5.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label5.Location = new System.Drawing.Point(12, 200);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(296, 40);
			this.label5.TabIndex = 10;
			this.label5.Text = "Define the Acceptor settings";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label6
			// 
			this.label6.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label6.Location = new System.Drawing.Point(12, 16);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(296, 40);
			this.label6.TabIndex = 9;
			this.label6.Text = "Define the Donor settings";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// arrowControl4
			// 
			this.arrowControl4.Direction = LASLife.Controls.ArrowDirection.Bottom;
			this.arrowControl4.Location = new System.Drawing.Point(140, 120);
			this.arrowControl4.Name = "arrowControl4";
			this.arrowControl4.Offset = 12;
			this.arrowControl4.Size = new System.Drawing.Size(40, 56);
			this.arrowControl4.TabIndex = 8;
			this.arrowControl4.Text = "arrowControl1";
			// 
			// m_ButtonAcceptor
			// 
			this.m_ButtonAcceptor.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.m_ButtonAcceptor.FixAlignment = true;
			this.m_ButtonAcceptor.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium;
			this.m_ButtonAcceptor.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9F, System.Drawing.FontStyle.Bold);
			this.m_ButtonAcceptor.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.m_ButtonAcceptor.LMSContextMenu = null;
			this.m_ButtonAcceptor.Location = new System.Drawing.Point(93, 248);
			this.m_ButtonAcceptor.Name = "m_ButtonAcceptor";
			this.m_ButtonAcceptor.SecondTextLine = "";
			this.m_ButtonAcceptor.Size = new System.Drawing.Size(135, 35);
			this.m_ButtonAcceptor.TabIndex = 7;
			this.m_ButtonAcceptor.Text = "Acceptor";
			this.m_ButtonAcceptor.Valid = false;
			this.m_ButtonAcceptor.Click += new System.EventHandler(this.m_ButtonAcceptor_Click);
			// 
			// m_ButtonDonor
			// 
			this.m_ButtonDonor.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.m_ButtonDonor.FixAlignment = true;
			this.m_ButtonDonor.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium;
			this.m_ButtonDonor.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9F, System.Drawing.FontStyle.Bold);
			this.m_ButtonDonor.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.m_ButtonDonor.LMSContextMenu = null;
			this.m_ButtonDonor.Location = new System.Drawing.Point(93, 64);
			this.m_ButtonDonor.Name = "m_ButtonDonor";
			this.m_ButtonDonor.SecondTextLine = "";
			this.m_ButtonDonor.Size = new System.Drawing.Size(135, 35);
			this.m_ButtonDonor.TabIndex = 6;
			this.m_ButtonDonor.Text = "Donor";
			this.m_ButtonDonor.Valid = false;
			this.m_ButtonDonor.Click += new System.EventHandler(this.m_ButtonDonor_Click);
			// 
			// panelDivider2
			// 
			this.panelDivider2.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.panelDivider2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)));
			this.panelDivider2.Location = new System.Drawing.Point(10, 650);
			this.panelDivider2.Name = "panelDivider2";
			this.panelDivider2.Size = new System.Drawing.Size(300, 1);
			this.panelDivider2.TabIndex = 35;
			// 
			// m_CheckBoxIsSequentialActive
			// 
			this.m_CheckBoxIsSequentialActive.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.m_CheckBoxIsSequentialActive.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.m_CheckBoxIsSequentialActive.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_CheckBoxIsSequentialActive.ForeColor = System.Drawing.Color.Black;
			this.m_CheckBoxIsSequentialActive.LMSContextMenu = null;
			this.m_CheckBoxIsSequentialActive.Location = new System.Drawing.Point(20, 660);
			this.m_CheckBoxIsSequentialActive.Name = "m_CheckBoxIsSequentialActive";
			this.m_CheckBoxIsSequentialActive.Size = new System.Drawing.Size(250, 21);
			this.m_CheckBoxIsSequentialActive.TabIndex = 7;
			this.m_CheckBoxIsSequentialActive.Text = "Sequential Acquisition in Setup-Step";
			this.m_CheckBoxIsSequentialActive.CheckedChanged += new System.EventHandler(this.m_CheckBoxIsSequentialActive_CheckedChanged);
			this.enabler1 = new LASLife.Modules.ScanDependentEnabler(this.m_CheckBoxIsSequentialActive);
			// 
			// ModuleFRETABSetupWorkflow
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)));
			this.Controls.Add(this.m_ControlPanelConfocal);
			this.Name = "ModuleFRETABSetupWorkflow";
			this.Size = new System.Drawing.Size(336, 712);
			this.m_ControlPanelConfocal.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Helper Functions
		/// <summary>
		/// Checked is only rewritten while a button is enabled, so a disabled button keeps its last
		/// Checked value. For example, with the step at Acceptor, canDoDonor true and canDoAcceptor
		/// false, Donor ends up enabled and unchecked, while Acceptor is disabled and keeps
		/// whatever Checked value it had.
		/// </summary>
		protected void UpdateButtons()
		{
			bool canDoDonor		= ServerStateNode_Root.Instance.Acquire.FRET_AB.CanDoDonor.Get();
			bool canDoAcceptor	= ServerStateNode_Root.Instance.Acquire.FRET_AB.CanDoAcceptor.Get();
			BRABETIX.EFRET_ABStep currentStep = (BRABETIX.EFRET_ABStep)ServerStateNode_Root.Instance.Acquire.FRET_AB.CurrentFRET_AB_Step.Get();
			m_ButtonDonor.Enabled = canDoDonor;
			
			if(canDoDonor)
			{
				m_ButtonDonor.Checked = (currentStep == BRABETIX.EFRET_ABStep.eFRET_ABStepDonor);
			}

			m_ButtonAcceptor.Enabled = canDoAcceptor;
			if(canDoAcceptor)
			{
				m_ButtonAcceptor.Checked = (currentStep == BRABETIX.EFRET_ABStep.eFRET_ABStepAcceptor);
			}
		}
		#endregion

		#region Wizard GUI Code
		private void m_CheckBoxIsSequentialActive_CheckedChanged(object sender, System.EventArgs e)
		{
			// Writes the checkbox value to server state, then calls Update so registered observers
			// are notified.
			ServerStateNode_Root.Instance.Acquire.FRET_AB.IsSequentialSetupStepActive.Set(m_CheckBoxIsSequentialActive.Checked);
			m_Observer.Update();
		}

		/// <summary>
		/// Loads a block definition (.fab or .xml) into the current ATL block.
		/// </summary>
		private void lmsButtonLoad_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.CheckPathExists = true;
			dlg.FilterIndex = 1;
			dlg.RestoreDirectory = true;
			dlg.InitialDirectory = CommonDataStructures.AppEnvironment.GetUserSettingsPath ();
			dlg.Filter = "FRET AB files(*.fab & *.xml)|*.fab;*.xml";

			// Exceptions from the dialog or the command are written to the debug trace and the
			// console only. The user sees no message.
			try
			{
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					Command_ATL_Block_Load_From_XML loadCommand = new Command_ATL_Block_Load_From_XML();
					loadCommand.ID = ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get();
					loadCommand.FileName = dlg.FileName;
					loadCommand.Do();
				}
			}
			catch (Exception ex)
			{
				DebugSystem.Trace (ex.ToString ());
				Console.WriteLine("Exception :" + ex.Message);
			}
		}

		/// <summary>
		/// Saves the current ATL block to a file. Only the .fab extension is offered here, although
		/// Load also accepts .xml.
		/// </summary>
		private void lmsButtonSave_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.CheckPathExists = true;
			dlg.InitialDirectory = CommonDataStructures.AppEnvironment.GetUserSettingsPath ();
			dlg.Filter = "FRET AB files(*.fab)|*.fab";

			try
			{
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					Command_ATL_Block_Save_From_XML saveCommand = new Command_ATL_Block_Save_From_XML();
					saveCommand.ID = ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get();
					saveCommand.FileName = dlg.FileName;
					saveCommand.Do();
				}
			}
			catch (Exception ex)
			{
				DebugSystem.Trace (ex.ToString ());
				Console.WriteLine("Exception :" + ex.Message);

			}
		}
		#endregion

		#region Wizard GUI Attributes
		private LASLife.Controls.ArrowControl arrowControl3;
		private VelmeTro.GUI.LMSLabel label5;
		private VelmeTro.GUI.LMSLabel label6;
		private LASLife.Controls.ArrowControl arrowControl4;
		private VelmeTro.GUI.RALVONOPushButton m_ButtonAcceptor;
		private VelmeTro.GUI.RALVONOPushButton m_ButtonDonor;
		private VelmeTro.GUI.LMSLabel label4;
		#endregion

		#region Private Members ////////////////////////////////////////
		private SoftwarePatterns.IObserver	m_Observer = null;
		private VelmeTro.GUI.LMSControlPanel m_ControlPanelConfocal;
		private VelmeTro.GUI.LMSCheckBox m_CheckBoxIsSequentialActive;
		private VelmeTro.GUI.RALVONOPanel panelDivider2;
		private VelmeTro.GUI.LMSButton lmsButtonSave;
		private VelmeTro.GUI.LMSButton lmsButtonLoad;
		/// <summary>
		/// Created in InitializeComponent around the checkbox, the Load button and the Save button.
		/// These fields keep references to those enablers.
		/// </summary>
		private LASLife.Modules.ScanDependentEnabler enabler1;
		private LASLife.Modules.ScanDependentEnabler enabler2;
		private LASLife.Modules.ScanDependentEnabler enabler3;
		
		#endregion Private Members ////////////////////////////////////////
	}
}
