using System.Windows.Forms;
using VelmeTro.GUI;
using HWServerConnection;
using SoftwarePatterns;


namespace LASAF.Forms
{
	public class FormPause : LMSForm
	{	
		#region Declarations

		//
		// Private members
		//
		private LMSControlPanel m_PanelUndo = new LMSControlPanel();
		private LMSButton m_ButtonUndo = new LMSButton();
		private LMSRadioButton m_RadioButtonCurrentPosition = new LMSRadioButton();
		private LMSRadioButton m_RadioButtonAllPositions = new LMSRadioButton();
		private LMSControlPanel m_PanelPauseTime = new LMSControlPanel();
		private LMSCheckBox m_CheckBoxAutoResume = new LMSCheckBox();
		private LMSLabel m_LabelPauseTime = new LMSLabel();
		private LMSLabel m_LabelRemainingTime = new LMSLabel();
		private LMSButton m_ButtonContinue = new LMSButton();

		//
		// Internal members
		//
		
		internal bool m_IgnoreEvents = false;

		//
		// Protected members
		//
		protected IObserver m_Observer;
		#endregion

		#region Public members
		public delegate void SimpleDelegate();

		public SimpleDelegate ContinueButtonClicked;
		#endregion
		#region Constructors and Destructors

		public FormPause()
		{
			//
			// LMS GUI designer requested
			//
			LinkHelp( "DLG_acquire_pause.html" );

			//
			// Initialization of window
			//
			Text = "Pause";
			MinimizeButton = false;
			MaximizeButton = false;
			CloseButton = false;
			Resizeable = false;
			TopMost = true;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Left = 360;
			Top = 640;
			Width = 220;
			
			//
			// Undo group
			//
			m_PanelUndo.Text = "Apply or Undo Changes";
			AddControl( this, m_PanelUndo,  10, 35, 200, 0);

			m_RadioButtonCurrentPosition.Text = "Current Position";
			m_RadioButtonCurrentPosition.Click += new System.EventHandler(RadioButtonCurrentPosition_Click);
			m_RadioButtonCurrentPosition.Visible = HWServerConnection.ServerStateNode_Root.Instance.Stage.UseMode.Value == (int)BRABETIX.EStageUseMode.E_MARK_AND_FIND_USE;
			AddControl( m_PanelUndo, m_RadioButtonCurrentPosition, 10, 25, 185, 20);

			m_RadioButtonAllPositions.Text = "All Positions";
			m_RadioButtonAllPositions.Click += new System.EventHandler(RadioButtonAllPositions_Click);
			m_RadioButtonAllPositions.Checked = true;
			m_RadioButtonAllPositions.Visible = HWServerConnection.ServerStateNode_Root.Instance.Stage.UseMode.Value == (int)BRABETIX.EStageUseMode.E_MARK_AND_FIND_USE;
			AddControl( m_PanelUndo, m_RadioButtonAllPositions, 10, 50, 185, 20);

			m_ButtonUndo.Text = "Undo";
			m_ButtonUndo.Click += new System.EventHandler(ButtonUndo_Click);
			AddControl( m_PanelUndo, m_ButtonUndo, 10, 80, 100, 20);
			m_PanelUndo.Height = m_ButtonUndo.Bottom + 10;

			//
			// Pause time group
			//
			m_PanelPauseTime.Text = "Pause Time";
			AddControl( this, m_PanelPauseTime, m_PanelUndo.Left, m_PanelUndo.Bottom + 10, m_PanelUndo.Width, 100);
			
			m_CheckBoxAutoResume.Text = "Resume Automatically";
			m_CheckBoxAutoResume.Click += new System.EventHandler(CheckBoxAutoResume_Click);
			m_CheckBoxAutoResume.Checked = HWServerConnection.ServerStateNode_Root.Instance.Acquire.InScanPauseResumeMode.Value == 1 ? true : false;
			AddControl( m_PanelPauseTime, m_CheckBoxAutoResume, 10, 25, 185, 20 );

			AddControl( m_PanelPauseTime, m_LabelPauseTime, 10, 55, 185, 20 );

			AddControl( m_PanelPauseTime, m_LabelRemainingTime, 10, 75, 185, 20 );

			//
			// Continue Button
			//
			m_ButtonContinue.Text = "Continue";
			m_ButtonContinue.Click += new System.EventHandler(ButtonContinue_Click);
			AddControl( this, m_ButtonContinue, Width - 90, m_PanelPauseTime.Bottom + 7, 80, 20);

			//
			// Set dialog size
			//
			Height = m_ButtonContinue.Bottom + 8;

			//
			// Creation of observers
			//
			CreateObserver();
		}

		protected override void Dispose( bool disposing )
		{
			if ( m_Observer != null )
			{
				m_Observer.Dispose();
			}
			base.Dispose (disposing);
		}
		#endregion

		//
		// Event handles declaration
		//
		private void ButtonContinue_Click(object sender, System.EventArgs e)
		{
			ContinueButtonClicked();
		}

		protected override void OnVisibleChanged ( System.EventArgs e )
		{
			base.OnVisibleChanged(e);
			
			if ( Visible )
			{
				// when visible, place the undo button below the position options if they are shown
				m_ButtonUndo.Top = HWServerConnection.ServerStateNode_Root.Instance.Stage.UseMode.Value == (int)BRABETIX.EStageUseMode.E_MARK_AND_FIND_USE ? 80 : 50;
			}
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// ignore close event
			e.Cancel = true;
		}

		#region Public methods
		public bool PauseEnabled
		{
			get
			{
				return m_ButtonUndo.Enabled;
			}
			set
			{
				m_RadioButtonCurrentPosition.Enabled = value;
				m_RadioButtonAllPositions.Enabled = value;
				m_ButtonUndo.Enabled = value;
			}
		}

		public void DisplayTimeIntervals(string PauseTimeLabel, string RemainingTimeLabel)
		{
			m_LabelPauseTime.Text = PauseTimeLabel;
			m_LabelRemainingTime.Text = RemainingTimeLabel;
		}
		
		#endregion

		#region Control handlers
		private void CheckBoxAutoResume_Click(object sender, System.EventArgs e)
		{
			HWServerConnection.ServerStateNode_Root.Instance.Acquire.InScanPauseResumeMode.Value = m_CheckBoxAutoResume.Checked ? 1 : 0;
		}

		private void ButtonUndo_Click(object sender, System.EventArgs e)
		{
			Command_UndoInSeriesPauseChanges cmd = new HWServerConnection.Command_UndoInSeriesPauseChanges();
			cmd.Do();
		}

		private void RadioButtonAllPositions_Click(object sender, System.EventArgs e)
		{
			if ( !m_IgnoreEvents )
			{
				HWServerConnection.ServerStateNode_Root.Instance.Acquire.IsSubmitInSeriesPauseChangesForCurrentXYPosOnlyActive.Value = m_RadioButtonCurrentPosition.Checked;
			}
			m_Observer.Update();
		}

		private void RadioButtonCurrentPosition_Click(object sender, System.EventArgs e)
		{
			HWServerConnection.ServerStateNode_Root.Instance.Acquire.IsSubmitInSeriesPauseChangesForCurrentXYPosOnlyActive.Value = m_RadioButtonCurrentPosition.Checked;
			m_Observer.Update();
		}
		#endregion

		#region Helper methods
		private void AddControl(Control Container, Control Control, int nLeft, int nTop, int nWidth, int nHeight)
		{
			Control.Left = nLeft;
			Control.Top = nTop;
			Control.Width = nWidth;
			Control.Height = nHeight;
			Container.Controls.Add( Control );
		}

		private void CreateObserver()
		{
			m_Observer = SubjectManager.CreateObserver( "FormPause" );
			m_Observer.UpdateEvent += new ObserverUpdateHandler( OnUpdateObserver );
			m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Stage.UseMode );
			m_Observer.Update();
		}
		#endregion

		#region Observer Event handles
		protected void OnUpdateObserver( object sender, System.EventArgs e )
		{
			if ( m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Stage.UseMode ) )
			{
				m_RadioButtonCurrentPosition.Visible = HWServerConnection.ServerStateNode_Root.Instance.Stage.UseMode.Value == (int)BRABETIX.EStageUseMode.E_MARK_AND_FIND_USE;
				m_RadioButtonAllPositions.Visible = HWServerConnection.ServerStateNode_Root.Instance.Stage.UseMode.Value == (int)BRABETIX.EStageUseMode.E_MARK_AND_FIND_USE; 
			}
		}
		#endregion

	}
}
