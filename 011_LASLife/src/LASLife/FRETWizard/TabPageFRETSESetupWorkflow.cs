/*
 * A tab page for the FRET_SE setup step that mirrors server state into step buttons and sends
 * commands when the user picks a step. One observer watches the current step, the four per-step
 * capability flags and the sequence flag. Each change goes through OnUpdateObserver into
 * UpdateButtons, which sets Enabled and Checked on the push buttons. Clicking a step button does
 * not check it directly: it sends an activate-definition-step command for the current ATL block.
 * The button becomes checked only when the server reports the new step back. The constructor
 * creates the observer before InitializeComponent builds the controls, and only then calls
 * CheckSystemWorkflow and UpdateButtons, which touch those controls.
 */
namespace LASLife.FRETWizard
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using VelmeTro.GUI;
	using SoftwarePatterns;
    using CommonDataStructures;    
	using LASLife.Modules;
    using GUISubject;
    
	/// <summary>
	/// Holds two alternative panels, widefield and confocal, at the same location and size.
	/// CheckSystemWorkflow keeps only one of them in Controls.
	/// </summary>
	public class TabPageFRETSESetupWorkflow : UserControl
	{
      #region Private members
      /// <summary>
      /// Created and registered in the constructor and disposed in Dispose. Its Name is also used
      /// as the help identifier.
      /// </summary>
      SoftwarePatterns.IObserver m_Observer;
	  private LASLife.Controls.ArrowControl arrowControl2;
	  private VelmeTro.GUI.LMSLabel label1;
	  private LASLife.Controls.ArrowControl arrowControl1;
	  private VelmeTro.GUI.RALVONOPushButton m_ButtonAcceptor;
	  private VelmeTro.GUI.RALVONOPushButton m_ButtonDonor;
	  private VelmeTro.GUI.LMSLabel label4;
	  private VelmeTro.GUI.LMSLabel label5;
	  private VelmeTro.GUI.LMSLabel label6;
	  private LASLife.Controls.ArrowControl arrowControl4;
	  private VelmeTro.GUI.LMSLabel label7;
	  private VelmeTro.GUI.LMSLabel label8;
	  private VelmeTro.GUI.LMSLabel label9;
	  private VelmeTro.GUI.LMSLabel label10;
	  private LASLife.Controls.ArrowControl arrowControl5;
	  private VelmeTro.GUI.RALVONOPushButton m_ButtonFRET;
	  private VelmeTro.GUI.LMSLabel label12;
	  private VelmeTro.GUI.LMSLabel label13;
	  private VelmeTro.GUI.LMSLabel label15;
	  private VelmeTro.GUI.LMSLabel label16;
	  private VelmeTro.GUI.LMSLabel label17;
	  private VelmeTro.GUI.LMSLabel label18;
	  private LASLife.Controls.ArrowControl arrowControl6;
	  private VelmeTro.GUI.RALVONOPushButton m_ButtonAcceptorConfocal;
	  private VelmeTro.GUI.RALVONOPushButton m_ButtonDonorFRET;
	  private VelmeTro.GUI.LMSControlPanel m_ControlPanelWidefield;
	  private VelmeTro.GUI.LMSControlPanel m_ControlPanelConfocal;
	  private VelmeTro.GUI.LMSButton lmsButtonSave;
	  private VelmeTro.GUI.LMSButton lmsButtonLoad;
	  private VelmeTro.GUI.LMSLabel labelDonorSet;
	  private VelmeTro.GUI.LMSLabel labelFRETSet;
	  private VelmeTro.GUI.LMSLabel labelStepCorrection;
	  private VelmeTro.GUI.LMSLabel labelAcceptorSet;
	  private VelmeTro.GUI.LMSLabel labelFilterCube;
	  private LASLife.Controls.ArrowControl arrow2;
	  private VelmeTro.GUI.LMSCheckBox m_CheckBoxIsWholeSequenceInSetup;
	  private VelmeTro.GUI.RALVONOPanel panelDivider2;
      /// <summary>
      /// Each enabler wraps one control built in InitializeComponent: enabler1 the sequence
      /// checkbox, enabler2 the Load button and enabler3 the Save button.
      /// </summary>
      private ScanDependentEnabler enabler1;
      private ScanDependentEnabler enabler2;
      private ScanDependentEnabler enabler3;
      #endregion

		public TabPageFRETSESetupWorkflow()
		{
			#region Observer
			// The name given here is the same string that Panel_HelpClicked later publishes as
			// HelpID.
			m_Observer = SubjectManager.CreateObserver("TabPageFRETSESetupWorkflow");

			m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver); 

            // Observe Data which indicates a selection operation
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CurrentFRET_SE_Step);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CanDoStepAcceptor);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CanDoStepDonor);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CanDoStepDonorFRET);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CanDoStepFRET);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.IsWholeSequenceInSetup);

            #endregion

		  // Must run before CheckSystemWorkflow, UpdateButtons and the checkbox assignment below,
		  // because all of them dereference controls created here.
		  InitializeComponent();

          CheckSystemWorkflow();
		
          UpdateButtons();

          // The CheckedChanged handler is already attached at this point, so this assignment may
          // run it. That would write the same value back to IsWholeSequenceInSetup.
          m_CheckBoxIsWholeSequenceInSetup.Checked = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.IsWholeSequenceInSetup.Get();

		  #region HelpEvent
		  // The designer leaves HelpIcon false on both panels, so it is switched on here. Both
		  // panels are wired, although only one stays in Controls.
		  m_ControlPanelConfocal.HelpIcon = true;
		  m_ControlPanelConfocal.HelpClicked += new EventHandler(Panel_HelpClicked);
		  m_ControlPanelWidefield.HelpIcon = true;
		  m_ControlPanelWidefield.HelpClicked += new EventHandler(Panel_HelpClicked);
		  #endregion 
		}

		/// <summary>
		/// Publishes this page's observer name as the help identifier and then calls Update on the
		/// observer, the same two-step pattern used after the checkbox writes its node.
		/// </summary>
		private void Panel_HelpClicked(object sender, EventArgs e)
		{
			GUISubjectNode.Instance.HelpID.Set(m_Observer.Name);
			m_Observer.Update();
		}

		/// <summary>
		/// The observer is disposed whether disposing is true or false, and before the base class
		/// releases the child controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (m_Observer != null)
				m_Observer.Dispose();

			base.Dispose( disposing );
		}

		private void OnUpdateObserver(object sender, System.EventArgs e)
		{
            // Each registered entry is tested on its own, because several may change in one
            // notification. A step change refreshes every button, and a capability change
            // refreshes them too so that a re-enabled button shows the current step.
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CurrentFRET_SE_Step))
            {
                UpdateButtons();
            }

            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CanDoStepDonorFRET))
            {
                UpdateButtons();
                // The Enabled assignment comes after UpdateButtons and reads the same flag again.
                m_ButtonDonorFRET.Enabled = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CanDoStepDonorFRET.Get();
            }

            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CanDoStepAcceptor))
            {
                UpdateButtons();
                m_ButtonAcceptor.Enabled =  HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CanDoStepAcceptor.Get();
                // Both acceptor buttons follow the same flag, because either panel may be the one
                // on screen.
                m_ButtonAcceptorConfocal.Enabled = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CanDoStepAcceptor.Get();
            }

            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CanDoStepDonor))
            {
                UpdateButtons();
                m_ButtonDonor.Enabled = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CanDoStepDonor.Get();  
            }

            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CanDoStepFRET))
            {
                UpdateButtons();
                m_ButtonFRET.Enabled = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CanDoStepFRET.Get();
            }

            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.IsWholeSequenceInSetup))
            {
                // The value comes from the node, so if the CheckedChanged handler runs it writes
                // back the value just read.
                m_CheckBoxIsWholeSequenceInSetup.Checked = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.IsWholeSequenceInSetup.Get();
            }
 		}


		private void m_CheckBoxIsWholeSequenceInSetup_CheckedChanged(object sender, System.EventArgs e)
		{
			// The checkbox writes to the server node directly; the incoming notification for this
			// node only mirrors it back.
			HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.IsWholeSequenceInSetup.Set(m_CheckBoxIsWholeSequenceInSetup.Checked);
			m_Observer.Update();
		}

        /// <summary>
        /// If the current step is already DonorFRET, the click only re-asserts Checked. Otherwise
        /// the button is cleared and the step change is requested. Example: step is Donor and the
        /// user clicks this button; Checked becomes false and a command with Step =
        /// eFRET_SEStepDonorFRET is sent. When CurrentFRET_SE_Step then changes, UpdateButtons sets
        /// Checked true.
        /// </summary>
        private void m_ButtonDonorFRET_Click(object sender, System.EventArgs e)
        {
            BRABETIX.EFRET_SEStep defStep = (BRABETIX.EFRET_SEStep)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CurrentFRET_SE_Step.Get();            

            if (defStep != BRABETIX.EFRET_SEStep.eFRET_SEStepDonorFRET)
            {
                m_ButtonDonorFRET.Checked = false;

                HWServerConnection.Command_ATL_FRET_SE_ActivateDefinitionStep command =
                    new HWServerConnection.Command_ATL_FRET_SE_ActivateDefinitionStep();

                // The step is activated for the block that is current in ATL at click time. The
                // Load and Save handlers use the same block id.
                command.BlockID = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get();
                command.Step = (int)BRABETIX.EFRET_SEStep.eFRET_SEStepDonorFRET;

                command.Do();
            }
            else
                m_ButtonDonorFRET.Checked = true;
        }

		/// <summary>
		/// Also wired to m_ButtonAcceptorConfocal in InitializeComponent, so it clears or sets both
		/// acceptor buttons together, whichever one raised the click.
		/// </summary>
		private void m_ButtonAcceptor_Click(object sender, System.EventArgs e)
		{
            BRABETIX.EFRET_SEStep defStep = (BRABETIX.EFRET_SEStep)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CurrentFRET_SE_Step.Get();

            if (defStep != BRABETIX.EFRET_SEStep.eFRET_SEStepAcceptor)
            {
                m_ButtonAcceptor.Checked        = false;
                m_ButtonAcceptorConfocal.Checked = false;

                HWServerConnection.Command_ATL_FRET_SE_ActivateDefinitionStep command =
                    new HWServerConnection.Command_ATL_FRET_SE_ActivateDefinitionStep();

                command.BlockID = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get();
                command.Step = (int)BRABETIX.EFRET_SEStep.eFRET_SEStepAcceptor;

                command.Do();
            }
            else
            {
                m_ButtonAcceptor.Checked        = true;
                m_ButtonAcceptorConfocal.Checked = true;
            }
		}

		/// <summary>
		/// Same pattern as the DonorFRET handler, for the FRET step: clear and request when the
		/// step differs, re-check when it already matches.
		/// </summary>
		private void m_ButtonFRET_Click(object sender, System.EventArgs e)
		{
            BRABETIX.EFRET_SEStep defStep = (BRABETIX.EFRET_SEStep)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CurrentFRET_SE_Step.Get();

            if (defStep != BRABETIX.EFRET_SEStep.eFRET_SEStepFRET)
            {
                m_ButtonFRET.Checked = false;

                HWServerConnection.Command_ATL_FRET_SE_ActivateDefinitionStep command =
                    new HWServerConnection.Command_ATL_FRET_SE_ActivateDefinitionStep();

                command.BlockID = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get();
                command.Step = (int)BRABETIX.EFRET_SEStep.eFRET_SEStepFRET;

                command.Do();
            }
            else
                m_ButtonFRET.Checked = true;
		}

		/// <summary>
		/// Same pattern as the DonorFRET handler, for the Donor step.
		/// </summary>
		private void m_ButtonDonor_Click(object sender, System.EventArgs e)
		{
            BRABETIX.EFRET_SEStep defStep = (BRABETIX.EFRET_SEStep)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CurrentFRET_SE_Step.Get();

            if (defStep != BRABETIX.EFRET_SEStep.eFRET_SEStepDonor)
            {
                m_ButtonDonor.Checked = false;

                HWServerConnection.Command_ATL_FRET_SE_ActivateDefinitionStep command =
                    new HWServerConnection.Command_ATL_FRET_SE_ActivateDefinitionStep();

                command.BlockID = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get();
                command.Step = (int)BRABETIX.EFRET_SEStep.eFRET_SEStepDonor;

                command.Do();
            }
            else
            {
                m_ButtonDonor.Checked = true;
            }

		}

		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		   this.m_ControlPanelWidefield = new VelmeTro.GUI.LMSControlPanel();
		   this.labelFilterCube = new VelmeTro.GUI.LMSLabel();
		   this.arrowControl6 = new LASLife.Controls.ArrowControl();
		   this.label18 = new VelmeTro.GUI.LMSLabel();
		   this.label17 = new VelmeTro.GUI.LMSLabel();
		   this.label16 = new VelmeTro.GUI.LMSLabel();
		   this.label15 = new VelmeTro.GUI.LMSLabel();
		   this.label12 = new VelmeTro.GUI.LMSLabel();
		   this.label13 = new VelmeTro.GUI.LMSLabel();
		   this.labelDonorSet = new VelmeTro.GUI.LMSLabel();
		   this.label9 = new VelmeTro.GUI.LMSLabel();
		   this.label10 = new VelmeTro.GUI.LMSLabel();
		   this.arrowControl5 = new LASLife.Controls.ArrowControl();
		   this.labelFRETSet = new VelmeTro.GUI.LMSLabel();
		   this.m_ButtonFRET = new VelmeTro.GUI.RALVONOPushButton();
		   this.label8 = new VelmeTro.GUI.LMSLabel();
		   this.label7 = new VelmeTro.GUI.LMSLabel();
		   this.labelStepCorrection = new VelmeTro.GUI.LMSLabel();
		   this.arrowControl2 = new LASLife.Controls.ArrowControl();
		   this.labelAcceptorSet = new VelmeTro.GUI.LMSLabel();
		   this.label1 = new VelmeTro.GUI.LMSLabel();
		   this.arrowControl1 = new LASLife.Controls.ArrowControl();
		   this.m_ButtonAcceptor = new VelmeTro.GUI.RALVONOPushButton();
		   this.m_ButtonDonor = new VelmeTro.GUI.RALVONOPushButton();
		   this.m_ControlPanelConfocal = new VelmeTro.GUI.LMSControlPanel();
		   this.lmsButtonLoad = new VelmeTro.GUI.LMSButton();
		   this.lmsButtonSave = new VelmeTro.GUI.LMSButton();
		   this.label4 = new VelmeTro.GUI.LMSLabel();
		   this.arrow2 = new LASLife.Controls.ArrowControl();
		   this.label5 = new VelmeTro.GUI.LMSLabel();
		   this.label6 = new VelmeTro.GUI.LMSLabel();
		   this.arrowControl4 = new LASLife.Controls.ArrowControl();
		   this.m_ButtonAcceptorConfocal = new VelmeTro.GUI.RALVONOPushButton();
		   this.m_ButtonDonorFRET = new VelmeTro.GUI.RALVONOPushButton();
		   this.m_CheckBoxIsWholeSequenceInSetup = new VelmeTro.GUI.LMSCheckBox();
		   this.panelDivider2 = new VelmeTro.GUI.RALVONOPanel();
		   this.m_ControlPanelWidefield.SuspendLayout();
		   this.m_ControlPanelConfocal.SuspendLayout();
		   this.SuspendLayout();
		   // 
		   // m_ControlPanelWidefield
		   // 
		   this.m_ControlPanelWidefield.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		   this.m_ControlPanelWidefield.Animation = true;
		   this.m_ControlPanelWidefield.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
		   this.m_ControlPanelWidefield.CaptionAsLink = false;
		   this.m_ControlPanelWidefield.CaptionLine = false;
		   this.m_ControlPanelWidefield.Controls.Add(this.labelFilterCube);
		   this.m_ControlPanelWidefield.Controls.Add(this.arrowControl6);
		   this.m_ControlPanelWidefield.Controls.Add(this.label18);
		   this.m_ControlPanelWidefield.Controls.Add(this.label17);
		   this.m_ControlPanelWidefield.Controls.Add(this.label16);
		   this.m_ControlPanelWidefield.Controls.Add(this.label15);
		   this.m_ControlPanelWidefield.Controls.Add(this.label12);
		   this.m_ControlPanelWidefield.Controls.Add(this.label13);
		   this.m_ControlPanelWidefield.Controls.Add(this.labelDonorSet);
		   this.m_ControlPanelWidefield.Controls.Add(this.label9);
		   this.m_ControlPanelWidefield.Controls.Add(this.label10);
		   this.m_ControlPanelWidefield.Controls.Add(this.arrowControl5);
		   this.m_ControlPanelWidefield.Controls.Add(this.labelFRETSet);
		   this.m_ControlPanelWidefield.Controls.Add(this.m_ButtonFRET);
		   this.m_ControlPanelWidefield.Controls.Add(this.label8);
		   this.m_ControlPanelWidefield.Controls.Add(this.label7);
		   this.m_ControlPanelWidefield.Controls.Add(this.labelStepCorrection);
		   this.m_ControlPanelWidefield.Controls.Add(this.arrowControl2);
		   this.m_ControlPanelWidefield.Controls.Add(this.labelAcceptorSet);
		   this.m_ControlPanelWidefield.Controls.Add(this.label1);
		   this.m_ControlPanelWidefield.Controls.Add(this.arrowControl1);
		   this.m_ControlPanelWidefield.Controls.Add(this.m_ButtonAcceptor);
		   this.m_ControlPanelWidefield.Controls.Add(this.m_ButtonDonor);
		   this.m_ControlPanelWidefield.CornerType = VelmeTro.GUI.RoundedCorner.All;
		   this.m_ControlPanelWidefield.ExtendedHeight = 696;
		   this.m_ControlPanelWidefield.Floating = false;
		   this.m_ControlPanelWidefield.FloatingState = false;
		   this.m_ControlPanelWidefield.Font = new System.Drawing.Font("UniversCond", 8F);
		   this.m_ControlPanelWidefield.HelpIcon = false;
		   this.m_ControlPanelWidefield.LMSContextMenu = null;
		   this.m_ControlPanelWidefield.Location = new System.Drawing.Point(8, 8);
		   this.m_ControlPanelWidefield.MdiParent = null;
		   this.m_ControlPanelWidefield.Name = "m_ControlPanelWidefield";
		   this.m_ControlPanelWidefield.Opacity = 0;
		   this.m_ControlPanelWidefield.Owner = null;
		   this.m_ControlPanelWidefield.PanelState = VelmeTro.GUI.ControlPanelState.Open;
		   this.m_ControlPanelWidefield.PanelStyle = VelmeTro.GUI.ControlPanelStyle.ExtendControl;
		   this.m_ControlPanelWidefield.ShowInTaskbar = false;
		   this.m_ControlPanelWidefield.Size = new System.Drawing.Size(320, 696);
		   this.m_ControlPanelWidefield.Steps = 3;
		   this.m_ControlPanelWidefield.TabIndex = 0;
		   this.m_ControlPanelWidefield.Text = "";
		   this.m_ControlPanelWidefield.TopMost = false;
		   this.m_ControlPanelWidefield.UseBackColor = false;
		   // 
		   // labelFilterCube
		   // 
		   this.labelFilterCube.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		   this.labelFilterCube.Location = new System.Drawing.Point(16, 216);
		   this.labelFilterCube.Name = "labelFilterCube";
		   this.labelFilterCube.Size = new System.Drawing.Size(80, 16);
		   this.labelFilterCube.TabIndex = 28;
		   this.labelFilterCube.Text = "-  Filter Cube";
		   this.labelFilterCube.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		   // 
		   // arrowControl6
		   // 
		   this.arrowControl6.Direction = LASLife.Controls.ArrowDirection.Bottom;
		   this.arrowControl6.Location = new System.Drawing.Point(140, 112);
		   this.arrowControl6.Name = "arrowControl6";
		   this.arrowControl6.Offset = 12;
		   this.arrowControl6.Size = new System.Drawing.Size(40, 40);
		   this.arrowControl6.TabIndex = 27;
		   this.arrowControl6.Text = "arrowControl6";
		   // 
		   // label18
		   // 
		   this.label18.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		   this.label18.AutoSize = true;
		   this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		   this.label18.Location = new System.Drawing.Point(16, 80);
		   this.label18.Name = "label18";
		   this.label18.Size = new System.Drawing.Size(140, 16);
		   this.label18.TabIndex = 26;
		   this.label18.Text = "3. ROI in the image viewer.";
		   this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		   // 
		   // label17
		   // 
		   this.label17.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		   this.label17.AutoSize = true;
		   this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		   this.label17.Location = new System.Drawing.Point(16, 60);
		   this.label17.Name = "label17";
		   this.label17.Size = new System.Drawing.Size(228, 16);
		   this.label17.TabIndex = 25;
		   this.label17.Text = "2. Camera resolution in \"Light Path settings\".";
		   this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		   // 
		   // label16
		   // 
		   this.label16.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		   this.label16.AutoSize = true;
		   this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		   this.label16.Location = new System.Drawing.Point(16, 40);
		   this.label16.Name = "label16";
		   this.label16.Size = new System.Drawing.Size(260, 16);
		   this.label16.TabIndex = 24;
		   this.label16.Text = "1. Identical settings for Donor, FRET and Acceptor.";
		   this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		   // 
		   // label15
		   // 
		   this.label15.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		   this.label15.AutoSize = true;
		   this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		   this.label15.Location = new System.Drawing.Point(16, 184);
		   this.label15.Name = "label15";
		   this.label15.Size = new System.Drawing.Size(92, 16);
		   this.label15.TabIndex = 23;
		   this.label15.Text = "-  Excitation " + (HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Value == 0 ? "Laser" : "Filter");
		   this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		   // 
		   // label12
		   // 
		   this.label12.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		   this.label12.AutoSize = true;
		   this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		   this.label12.Location = new System.Drawing.Point(16, 232);
		   this.label12.Name = "label12";
		   this.label12.Size = new System.Drawing.Size(35, 16);
		   this.label12.TabIndex = 22;
		   this.label12.Text = "-  LUT";
		   this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		   // 
		   // label13
		   // 
		   this.label13.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		   this.label13.AutoSize = true;
		   this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		   this.label13.Location = new System.Drawing.Point(16, 200);
		   this.label13.Name = "label13";
		   this.label13.Size = new System.Drawing.Size(88, 16);
		   this.label13.TabIndex = 21;
		   this.label13.Text = "-  Emission Filter";
		   this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		   // 
		   // labelDonorSet
		   // 
		   this.labelDonorSet.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		   this.labelDonorSet.AutoSize = true;
		   this.labelDonorSet.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		   this.labelDonorSet.Location = new System.Drawing.Point(16, 160);
		   this.labelDonorSet.Name = "labelDonorSet";
		   this.labelDonorSet.Size = new System.Drawing.Size(256, 17);
		   this.labelDonorSet.TabIndex = 20;
		   this.labelDonorSet.Text = "Click on \"Donor\" and define Donor-settings :";
		   this.labelDonorSet.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		   // 
		   // label9
		   // 
		   this.label9.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		   this.label9.AutoSize = true;
		   this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		   this.label9.Location = new System.Drawing.Point(16, 384);
		   this.label9.Name = "label9";
		   this.label9.Size = new System.Drawing.Size(35, 16);
		   this.label9.TabIndex = 19;
		   this.label9.Text = "-  LUT";
		   this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		   // 
		   // label10
		   // 
		   this.label10.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		   this.label10.AutoSize = true;
		   this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		   this.label10.Location = new System.Drawing.Point(16, 368);
		   this.label10.Name = "label10";
		   this.label10.Size = new System.Drawing.Size(88, 16);
		   this.label10.TabIndex = 18;
		   this.label10.Text = "-  Emission Filter";
		   this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		   // 
		   // arrowControl5
		   // 
		   this.arrowControl5.Direction = LASLife.Controls.ArrowDirection.Bottom;
		   this.arrowControl5.Location = new System.Drawing.Point(140, 440);
		   this.arrowControl5.Name = "arrowControl5";
		   this.arrowControl5.Offset = 12;
		   this.arrowControl5.Size = new System.Drawing.Size(40, 40);
		   this.arrowControl5.TabIndex = 17;
		   this.arrowControl5.Text = "arrowControl5";
		   // 
		   // labelFRETSet
		   // 
		   this.labelFRETSet.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		   this.labelFRETSet.AutoSize = true;
		   this.labelFRETSet.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		   this.labelFRETSet.Location = new System.Drawing.Point(21, 346);
		   this.labelFRETSet.Name = "labelFRETSet";
		   this.labelFRETSet.Size = new System.Drawing.Size(256, 17);
		   this.labelFRETSet.TabIndex = 16;
		   this.labelFRETSet.Text = "Click on \"FRET\" and define FRET- settings :";
		   this.labelFRETSet.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		   // 
		   // m_ButtonFRET
		   // 
		   this.m_ButtonFRET.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
		   this.m_ButtonFRET.FixAlignment = true;
		   this.m_ButtonFRET.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium_135;
		   this.m_ButtonFRET.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9F, System.Drawing.FontStyle.Bold);
		   this.m_ButtonFRET.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
		   this.m_ButtonFRET.LMSContextMenu = null;
		   this.m_ButtonFRET.Location = new System.Drawing.Point(96, 392);
		   this.m_ButtonFRET.Name = "m_ButtonFRET";
		   this.m_ButtonFRET.SecondTextLine = "";
		   this.m_ButtonFRET.Size = new System.Drawing.Size(135, 35);
		   this.m_ButtonFRET.TabIndex = 15;
		   this.m_ButtonFRET.Text = "FRET";
		   this.m_ButtonFRET.Valid = false;
		   this.m_ButtonFRET.Click += new System.EventHandler(this.m_ButtonFRET_Click);
		   // 
		   // label8
		   // 
		   this.label8.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		   this.label8.AutoSize = true;
		   this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		   this.label8.Location = new System.Drawing.Point(16, 536);
		   this.label8.Name = "label8";
		   this.label8.Size = new System.Drawing.Size(35, 16);
		   this.label8.TabIndex = 14;
		   this.label8.Text = "-  LUT";
		   this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		   // 
		   // label7
		   // 
		   this.label7.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		   this.label7.AutoSize = true;
		   this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		   this.label7.Location = new System.Drawing.Point(16, 520);
		   this.label7.Name = "label7";
		   this.label7.Size = new System.Drawing.Size(92, 16);
		   this.label7.TabIndex = 13;
		   this.label7.Text = this.label15.Text;
		   this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		   // 
		   // labelStepCorrection
		   // 
		   this.labelStepCorrection.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		   this.labelStepCorrection.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		   this.labelStepCorrection.Location = new System.Drawing.Point(16, 664);
		   this.labelStepCorrection.Name = "labelStepCorrection";
		   this.labelStepCorrection.Size = new System.Drawing.Size(232, 24);
		   this.labelStepCorrection.TabIndex = 12;
		   this.labelStepCorrection.Text = "Go to step \"Correction Images\"";
		   this.labelStepCorrection.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		   // 
		   // arrowControl2
		   // 
		   this.arrowControl2.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
		   this.arrowControl2.Direction = LASLife.Controls.ArrowDirection.Bottom;
		   this.arrowControl2.Location = new System.Drawing.Point(140, 608);
		   this.arrowControl2.Name = "arrowControl2";
		   this.arrowControl2.Offset = 12;
		   this.arrowControl2.Size = new System.Drawing.Size(40, 40);
		   this.arrowControl2.TabIndex = 11;
		   this.arrowControl2.Text = "arrowControl2";
		   // 
		   // labelAcceptorSet
		   // 
		   this.labelAcceptorSet.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		   this.labelAcceptorSet.AutoSize = true;
		   this.labelAcceptorSet.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		   this.labelAcceptorSet.Location = new System.Drawing.Point(16, 496);
		   this.labelAcceptorSet.Name = "labelAcceptorSet";
		   this.labelAcceptorSet.Size = new System.Drawing.Size(286, 17);
		   this.labelAcceptorSet.TabIndex = 10;
		   this.labelAcceptorSet.Text = "Click on \"Acceptor\" and define acceptor settings :";
		   this.labelAcceptorSet.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		   // 
		   // label1
		   // 
		   this.label1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		   this.label1.AutoSize = true;
		   this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		   this.label1.Location = new System.Drawing.Point(16, 16);
		   this.label1.Name = "label1";
		   this.label1.Size = new System.Drawing.Size(56, 17);
		   this.label1.TabIndex = 9;
		   this.label1.Text = "Define ...";
		   this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		   // 
		   // arrowControl1
		   // 
		   this.arrowControl1.Direction = LASLife.Controls.ArrowDirection.Bottom;
		   this.arrowControl1.Location = new System.Drawing.Point(140, 298);
		   this.arrowControl1.Name = "arrowControl1";
		   this.arrowControl1.Offset = 12;
		   this.arrowControl1.Size = new System.Drawing.Size(40, 40);
		   this.arrowControl1.TabIndex = 8;
		   this.arrowControl1.Text = "arrowControl1";
		   // 
		   // m_ButtonAcceptor
		   // 
		   this.m_ButtonAcceptor.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
		   this.m_ButtonAcceptor.FixAlignment = true;
		   this.m_ButtonAcceptor.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium_135;
		   this.m_ButtonAcceptor.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9F, System.Drawing.FontStyle.Bold);
		   this.m_ButtonAcceptor.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
		   this.m_ButtonAcceptor.LMSContextMenu = null;
		   this.m_ButtonAcceptor.Location = new System.Drawing.Point(93, 552);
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
		   this.m_ButtonDonor.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium_135;
		   this.m_ButtonDonor.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9F, System.Drawing.FontStyle.Bold);
		   this.m_ButtonDonor.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
		   this.m_ButtonDonor.LMSContextMenu = null;
		   this.m_ButtonDonor.Location = new System.Drawing.Point(93, 224);
		   this.m_ButtonDonor.Name = "m_ButtonDonor";
		   this.m_ButtonDonor.SecondTextLine = "";
		   this.m_ButtonDonor.Size = new System.Drawing.Size(135, 35);
		   this.m_ButtonDonor.TabIndex = 6;
		   this.m_ButtonDonor.Text = "Donor";
		   this.m_ButtonDonor.Valid = false;
		   this.m_ButtonDonor.Click += new System.EventHandler(this.m_ButtonDonor_Click);
		   // 
		   // m_ControlPanelConfocal
		   // 
		   this.m_ControlPanelConfocal.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		   this.m_ControlPanelConfocal.Animation = true;
		   this.m_ControlPanelConfocal.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
		   this.m_ControlPanelConfocal.CaptionAsLink = false;
		   this.m_ControlPanelConfocal.CaptionLine = false;
		   this.m_ControlPanelConfocal.Controls.Add(this.lmsButtonLoad);
		   this.m_ControlPanelConfocal.Controls.Add(this.lmsButtonSave);
		   this.m_ControlPanelConfocal.Controls.Add(this.label4);
		   this.m_ControlPanelConfocal.Controls.Add(this.arrow2);
		   this.m_ControlPanelConfocal.Controls.Add(this.label5);
		   this.m_ControlPanelConfocal.Controls.Add(this.label6);
		   this.m_ControlPanelConfocal.Controls.Add(this.arrowControl4);
		   this.m_ControlPanelConfocal.Controls.Add(this.m_ButtonAcceptorConfocal);
		   this.m_ControlPanelConfocal.Controls.Add(this.m_ButtonDonorFRET);
		   this.m_ControlPanelConfocal.Controls.Add(this.m_CheckBoxIsWholeSequenceInSetup);
		   this.m_ControlPanelConfocal.Controls.Add(this.panelDivider2);
		   this.m_ControlPanelConfocal.CornerType = VelmeTro.GUI.RoundedCorner.All;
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
		   this.m_ControlPanelConfocal.PanelState = VelmeTro.GUI.ControlPanelState.Open;
		   this.m_ControlPanelConfocal.PanelStyle = VelmeTro.GUI.ControlPanelStyle.ExtendControl;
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
		   this.lmsButtonLoad.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
		   this.lmsButtonLoad.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
		   this.lmsButtonLoad.CornerType = VelmeTro.GUI.RoundedCorner.All;
		   this.lmsButtonLoad.FixAlignment = true;
		   this.lmsButtonLoad.FixButtonSize = VelmeTro.GUI.ButtonSize.Small_70;
		   this.lmsButtonLoad.Font = new System.Drawing.Font("UniversCond", 8F);
		   this.lmsButtonLoad.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
		   this.lmsButtonLoad.LMSContextMenu = null;
		   this.lmsButtonLoad.Location = new System.Drawing.Point(152, 616);
		   this.lmsButtonLoad.Name = "lmsButtonLoad";
		   this.lmsButtonLoad.SecondTextLine = "";
		   this.lmsButtonLoad.Size = new System.Drawing.Size(70, 25);
		   this.lmsButtonLoad.TabIndex = 14;
		   this.lmsButtonLoad.Text = "Load";
		   this.lmsButtonLoad.Valid = false;
		   this.lmsButtonLoad.Click += new System.EventHandler(this.lmsButtonLoad_Click);
           this.enabler2 = new LASLife.Modules.ScanDependentEnabler( this.lmsButtonLoad );
		   // 
		   // lmsButtonSave
		   // 
		   this.lmsButtonSave.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
		   this.lmsButtonSave.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
		   this.lmsButtonSave.CornerType = VelmeTro.GUI.RoundedCorner.All;
		   this.lmsButtonSave.FixAlignment = true;
		   this.lmsButtonSave.FixButtonSize = VelmeTro.GUI.ButtonSize.Small_70;
		   this.lmsButtonSave.Font = new System.Drawing.Font("UniversCond", 8F);
		   this.lmsButtonSave.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
		   this.lmsButtonSave.LMSContextMenu = null;
		   this.lmsButtonSave.Location = new System.Drawing.Point(232, 616);
		   this.lmsButtonSave.Name = "lmsButtonSave";
		   this.lmsButtonSave.SecondTextLine = "";
		   this.lmsButtonSave.Size = new System.Drawing.Size(70, 25);
		   this.lmsButtonSave.TabIndex = 13;
		   this.lmsButtonSave.Text = "Save";
		   this.lmsButtonSave.Valid = false;
		   this.lmsButtonSave.Click += new System.EventHandler(this.lmsButtonSave_Click);
           this.enabler3 = new LASLife.Modules.ScanDependentEnabler( this.lmsButtonSave );
		   // 
		   // label4
		   // 
		   this.label4.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		   this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		   this.label4.Location = new System.Drawing.Point(55, 544);
		   this.label4.Name = "label4";
		   this.label4.Size = new System.Drawing.Size(210, 40);
		   this.label4.TabIndex = 12;
		   this.label4.Text = "Go to step \"Correction Images\"";
		   this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		   // 
		   // arrow2
		   // 
		   this.arrow2.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom);
		   this.arrow2.Direction = LASLife.Controls.ArrowDirection.Bottom;
		   this.arrow2.Location = new System.Drawing.Point(140, 390);
		   this.arrow2.Name = "arrow2";
		   this.arrow2.Offset = 12;
		   this.arrow2.Size = new System.Drawing.Size(40, 135);
		   this.arrow2.TabIndex = 11;
		   this.arrow2.Text = "arrow2";
		   // 
		   // label5
		   // 
		   this.label5.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		   this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		   this.label5.Location = new System.Drawing.Point(55, 275);
		   this.label5.Name = "label5";
		   this.label5.Size = new System.Drawing.Size(210, 40);
		   this.label5.TabIndex = 10;
		   this.label5.Text = "Define the Acceptor settings";
		   this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		   // 
		   // label6
		   // 
		   this.label6.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		   this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		   this.label6.Location = new System.Drawing.Point(55, 16);
		   this.label6.Name = "label6";
		   this.label6.Size = new System.Drawing.Size(210, 40);
		   this.label6.TabIndex = 9;
		   this.label6.Text = "Define the Donor settings";
		   this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		   // 
		   // arrowControl4
		   // 
		   this.arrowControl4.Direction = LASLife.Controls.ArrowDirection.Bottom;
		   this.arrowControl4.Location = new System.Drawing.Point(140, 135);
		   this.arrowControl4.Name = "arrowControl4";
		   this.arrowControl4.Offset = 12;
		   this.arrowControl4.Size = new System.Drawing.Size(40, 120);
		   this.arrowControl4.TabIndex = 8;
		   this.arrowControl4.Text = "arrowControl1";
		   // 
		   // m_ButtonAcceptorConfocal
		   // 
		   this.m_ButtonAcceptorConfocal.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
		   this.m_ButtonAcceptorConfocal.FixAlignment = true;
		   this.m_ButtonAcceptorConfocal.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium_135;
		   this.m_ButtonAcceptorConfocal.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9F, System.Drawing.FontStyle.Bold);
		   this.m_ButtonAcceptorConfocal.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
		   this.m_ButtonAcceptorConfocal.LMSContextMenu = null;
		   this.m_ButtonAcceptorConfocal.Location = new System.Drawing.Point(90, 335);
		   this.m_ButtonAcceptorConfocal.Name = "m_ButtonAcceptorConfocal";
		   this.m_ButtonAcceptorConfocal.SecondTextLine = "";
		   this.m_ButtonAcceptorConfocal.Size = new System.Drawing.Size(140, 35);
		   this.m_ButtonAcceptorConfocal.TabIndex = 7;
		   this.m_ButtonAcceptorConfocal.Text = "Acceptor";
		   this.m_ButtonAcceptorConfocal.Valid = false;
		   this.m_ButtonAcceptorConfocal.Click += new System.EventHandler(this.m_ButtonAcceptor_Click);
		   // 
		   // m_ButtonDonorFRET
		   // 
		   this.m_ButtonDonorFRET.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
		   this.m_ButtonDonorFRET.FixAlignment = true;
		   this.m_ButtonDonorFRET.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium_135;
		   this.m_ButtonDonorFRET.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9F, System.Drawing.FontStyle.Bold);
		   this.m_ButtonDonorFRET.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
		   this.m_ButtonDonorFRET.LMSContextMenu = null;
		   this.m_ButtonDonorFRET.Location = new System.Drawing.Point(90, 80);
		   this.m_ButtonDonorFRET.Name = "m_ButtonDonorFRET";
		   this.m_ButtonDonorFRET.SecondTextLine = "";
		   this.m_ButtonDonorFRET.Size = new System.Drawing.Size(140, 35);
		   this.m_ButtonDonorFRET.TabIndex = 6;
		   this.m_ButtonDonorFRET.Text = "Donor + FRET";
		   this.m_ButtonDonorFRET.Valid = false;
		   this.m_ButtonDonorFRET.Click += new System.EventHandler(this.m_ButtonDonorFRET_Click);
		   // 
		   // panelDivider2
		   // 
		   this.panelDivider2.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		   this.panelDivider2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)));
		   this.panelDivider2.Location = new System.Drawing.Point(10, 650);
		   this.panelDivider2.Name = "panelDivider2";
		   this.panelDivider2.Size = new System.Drawing.Size(300, 1);
		   this.panelDivider2.TabIndex = 35;
		   // 
		   // m_CheckBoxIsWholeSequenceInSetup
		   // 
		   this.m_CheckBoxIsWholeSequenceInSetup.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		   this.m_CheckBoxIsWholeSequenceInSetup.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
		   this.m_CheckBoxIsWholeSequenceInSetup.Font = new System.Drawing.Font("UniversCond", 8F);
		   this.m_CheckBoxIsWholeSequenceInSetup.ForeColor = System.Drawing.Color.Black;
		   this.m_CheckBoxIsWholeSequenceInSetup.LMSContextMenu = null;
		   this.m_CheckBoxIsWholeSequenceInSetup.Location = new System.Drawing.Point(20, this.panelDivider2.Top + 10);
		   this.m_CheckBoxIsWholeSequenceInSetup.Name = "m_CheckBoxIsWholeSequenceInSetup";
		   this.m_CheckBoxIsWholeSequenceInSetup.Size = new System.Drawing.Size(250, 21);
		   this.m_CheckBoxIsWholeSequenceInSetup.TabIndex = 7;
		   this.m_CheckBoxIsWholeSequenceInSetup.Text = "Sequential Acquisition in Setup-Step";
		   this.m_CheckBoxIsWholeSequenceInSetup.CheckedChanged += new System.EventHandler(this.m_CheckBoxIsWholeSequenceInSetup_CheckedChanged);
           this.enabler1 = new LASLife.Modules.ScanDependentEnabler( this.m_CheckBoxIsWholeSequenceInSetup );
		   // 
		   // TabPageFRETSESetupWorkflow
		   // 
		   this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)));
		   this.Controls.Add(this.m_ControlPanelConfocal);
		   this.Controls.Add(this.m_ControlPanelWidefield);
		   this.Name = "TabPageFRETSESetupWorkflow";
		   this.Size = new System.Drawing.Size(336, 712);
		   this.m_ControlPanelWidefield.ResumeLayout(false);
		   this.m_ControlPanelConfocal.ResumeLayout(false);
		   this.ResumeLayout(false);
		}
		#endregion

        #region Display Functions
        /// <summary>
        /// Reads IsConfocal once, at construction. That node is not registered with the observer,
        /// so a later change does not swap the panels. Removing the other panel from Controls
        /// leaves only the chosen one on the page.
        /// </summary>
        protected void CheckSystemWorkflow()
        {
            bool isConfocal = GUISubject.SubjectNodes.FRETSESubjectNode.Instance.IsConfocal.Get();

            
            if (isConfocal)
            {
                // Confocal
                Controls.Remove(m_ControlPanelWidefield);
                m_ControlPanelConfocal.Visible = true;
            }
            else
            {
                // Widefield
                Controls.Remove(m_ControlPanelConfocal);
                m_ControlPanelWidefield.Visible = true;
            }
        }

        /// <summary>
        /// Enabled always follows its capability flag, but Checked is recomputed only for enabled
        /// buttons, so a disabled button keeps its last Checked value. Example: step is Acceptor
        /// with CanDoStepAcceptor and CanDoStepDonor true and CanDoStepFRET false. Both acceptor
        /// buttons become enabled and checked, Donor becomes enabled and unchecked, and FRET
        /// becomes disabled with its previous Checked left as it was.
        /// </summary>
        protected void UpdateButtons()
        {
            bool enableDonorFRET    = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CanDoStepDonorFRET.Get();
            bool enableAcceptor     = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CanDoStepAcceptor.Get();           
            bool enableDonor        = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CanDoStepDonor.Get();
            bool enableFRET         = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CanDoStepFRET.Get();
            // The step is read once and compared against each enum value, so at most one step's
            // buttons end up checked by this call.
            BRABETIX.EFRET_SEStep definitionStep = (BRABETIX.EFRET_SEStep)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CurrentFRET_SE_Step.Get();

            m_ButtonDonorFRET.Enabled = enableDonorFRET;
            if (enableDonorFRET)
                m_ButtonDonorFRET.Checked = (definitionStep == BRABETIX.EFRET_SEStep.eFRET_SEStepDonorFRET);

            m_ButtonAcceptor.Enabled = enableAcceptor;
            m_ButtonAcceptorConfocal.Enabled = enableAcceptor;
            if (enableAcceptor)
            {
                m_ButtonAcceptor.Checked = (definitionStep == BRABETIX.EFRET_SEStep.eFRET_SEStepAcceptor);
                m_ButtonAcceptorConfocal.Checked = (definitionStep == BRABETIX.EFRET_SEStep.eFRET_SEStepAcceptor);
            }

            m_ButtonDonor.Enabled = enableDonor;
            if (enableDonor)
                m_ButtonDonor.Checked = (definitionStep == BRABETIX.EFRET_SEStep.eFRET_SEStepDonor);
           
            m_ButtonFRET.Enabled    = enableFRET;
            if (enableFRET)
                m_ButtonFRET.Checked = (definitionStep == BRABETIX.EFRET_SEStep.eFRET_SEStepFRET);

        }

        // Load resp. Save protocol as xml
        private void lmsButtonLoad_Click(object sender, System.EventArgs e)
        {
            // Opens in the user settings folder and accepts .fse or .xml files. The chosen file is
            // loaded into the current ATL block by a server command, and this page does not touch
            // the buttons itself.
            System.Windows.Forms.OpenFileDialog sceneDialog = new System.Windows.Forms.OpenFileDialog();
            sceneDialog.CheckPathExists = true;
            sceneDialog.FilterIndex     = 1;
            sceneDialog.RestoreDirectory = true;
            sceneDialog.InitialDirectory = AppEnvironment.GetUserSettingsPath();
            // Within the filter string, the part before the bar is the displayed text and the
            // semicolon separates the two patterns.
            sceneDialog.Filter = "FRET SE files(*.fse & *.xml)|*.fse;*.xml";
            try
            {
                // Cancelling the dialog sends no command.
                if (sceneDialog.ShowDialog() == DialogResult.OK)
                {                
                    HWServerConnection.Command_ATL_Block_Load_From_XML command =
                    new HWServerConnection.Command_ATL_Block_Load_From_XML();
                    command.ID = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get();
                    command.FileName = sceneDialog.FileName;
                    command.Do();
                }
            }
            catch (System.Exception ex)
            {
				// Failures from the dialog or from the command are traced and printed, then
				// swallowed, so the click handler never throws to the form.
				DebugSystem.Trace(ex.ToString());
                System.Console.WriteLine("Exception :" + ex.Message);
            }
        }

        /// <summary>
        /// Mirrors the Load handler, but the filter offers only .fse. The current ATL block is
        /// written to the chosen file by a server command.
        /// </summary>
        private void lmsButtonSave_Click(object sender, System.EventArgs e)
        {
            // Show save dialog
            System.Windows.Forms.SaveFileDialog sceneDialog = new System.Windows.Forms.SaveFileDialog();
            sceneDialog.CheckPathExists = true;
            sceneDialog.InitialDirectory = AppEnvironment.GetUserSettingsPath();
            sceneDialog.Filter = "FRET SE files(*.fse)|*.fse";

            try
            {
                if (sceneDialog.ShowDialog() == DialogResult.OK)
                {

                    // Built only after the user confirms a file name. Cancelling leaves the block
                    // unsaved and sends nothing.
                    HWServerConnection.Command_ATL_Block_Save_From_XML command =
                        new HWServerConnection.Command_ATL_Block_Save_From_XML();
                    command.ID = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get();
                    command.FileName = sceneDialog.FileName; 
                    command.Do();
                }
            }
            catch (System.Exception ex )
            {
				// Same handling as Load: the exception is traced and printed and does not leave
				// the handler.
				DebugSystem.Trace(ex.ToString());
                System.Console.WriteLine("Exception :" + ex.Message);
            }
        }

        #endregion
    }
}
