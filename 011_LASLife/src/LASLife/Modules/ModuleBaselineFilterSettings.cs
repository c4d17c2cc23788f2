/*
 * A docked panel with a combo box for the baseline correction mode and a checkbox for increasing
 * dynamics, each bound two ways to a subject entry passed into the constructor. A user edit writes
 * the entry and calls SubjectManager.Update with this panel's observer. Changes made elsewhere
 * arrive in OnUpdateObserver, which copies both entries back into the controls. The combo's
 * selected index is the integer stored in the correction entry.
 */
using System;
using System.Windows.Forms;

using System.Drawing;
using VelmeTro.GUI;

using SoftwarePatterns;

using ResLibrary;


namespace LASLife.Modules
{
	/// <summary>
	/// 	Funktionpanel for Baselinefilter settings
	/// </summary>
	public class ModuleBaselineFilterSettings : LMSControlPanel
	{
		/// <summary>
		/// Holds the combo index: 0 minimum, 1 mean, 2 eliminate autofluorescence, following the
		/// item order in InitBaselineControl.
		/// </summary>
		private ITSubjectEntry<int> m_RequiredCorrection;
		private ITSubjectEntry<bool> m_IncreaseDynamics;

		//gui
		protected LMSLabel			m_LabelCorrection;
		protected	LMSComboBox		m_ComboCorrection;
		public		LMSCheckBox		m_CheckBoxIncreaseDynamics;

		//gui update
		protected IObserver m_Observer;
		protected ITSubjectEntry<int> m_EntryBaselineFilterParams;

		protected Bitmap m_Bitmap_Chain;

		/// <summary>
		/// 	Create new instance
		/// </summary>
		public ModuleBaselineFilterSettings( ITSubjectEntry<int> requiredCorrection,
											 ITSubjectEntry<bool> increaseDynamics
                                           )
		{
			LinkHelp( "DLG_process_adjust_baseline_filter_settings.html" );

			m_RequiredCorrection = requiredCorrection;
			m_IncreaseDynamics	 = increaseDynamics;

			// Controls are built before the observer exists, and the entries are only read back on
			// the first observer update.
			InitBaselineControl();

			//update of gui
			m_Observer = SubjectManager.CreateObserver("ModuleBaselineFilterSettings");
			m_Observer.UpdateEvent += new ObserverUpdateHandler( OnUpdateObserver );
			m_Observer.Register(m_RequiredCorrection);
			m_Observer.Register(m_IncreaseDynamics);
		}

        //panel init
		protected void InitBaselineControl()
		{
			m_ComboCorrection		= new LMSComboBox();

			m_LabelCorrection		= new LMSLabel();
			m_CheckBoxIncreaseDynamics= new LMSCheckBox();

			SuspendLayout();

			//--- panel-----------------------------
			Size						= new Size(500, 90);
			Text						= ResObj.Instance.GetString( "ID_Process_FilterSettings" );
			Name						= "ModuleBaselineFilterSettings";
			PanelState					= ControlPanelState.Docked;
			PanelStyle					= ControlPanelStyle.Normal;

			Controls.Add(m_LabelCorrection);
			Controls.Add(m_ComboCorrection);
			Controls.Add(m_CheckBoxIncreaseDynamics);

			m_Bitmap_Chain				= ResObj.Instance.GetBitmap( "ID_Bitmap_Chain" );

			//--- beginning of filter
			m_LabelCorrection.Name			= "LabelCorrection";
			m_LabelCorrection.Location		= new Point( 240, 44 );
			m_LabelCorrection.Size			= new Size( 60, 16 );
			m_LabelCorrection.Text			= ResObj.Instance.GetString( "ID_ModuleBaselineFilter_Correction" );
			
			m_ComboCorrection.Anchor		= AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_ComboCorrection.Name			= "ComboCorrection";
			m_ComboCorrection.Location		= new Point( 32, 40 );
			m_ComboCorrection.Size			= new Size( 200, 16 );
			m_ComboCorrection.Text			= null;
			m_ComboCorrection.Items.Clear();
			m_ComboCorrection.Items.Add( ResObj.Instance.GetString( "ID_ModuleBaselineFilter_Minimum" ));
			m_ComboCorrection.Items.Add( ResObj.Instance.GetString( "ID_ModuleBaselineFilter_Mean" ));
			m_ComboCorrection.Items.Add( ResObj.Instance.GetString("ID_ModuleBaselineFilter_Eliminate_Autofluorescence"));

			// Set before the handler is attached on the next line, so initialization does not
			// write 0 into the correction entry.
			m_ComboCorrection.SelectedIndex	= 0;
			m_ComboCorrection.SelectedIndexChanged += new System.EventHandler( this.m_ComboCorrection_SelectedIndexChanged );
			m_ComboCorrection.ReadOnly		= true;

			m_CheckBoxIncreaseDynamics.Location = new Point( 350, 40 );
			m_CheckBoxIncreaseDynamics.Size     = new Size( 120, 16 );
			ResObj.Instance.GetString( "ID_ModuleBaselineFilter_IncreaseDynamics" );
			m_CheckBoxIncreaseDynamics.Text     = ResObj.Instance.GetString( "ID_ModuleBaselineFilter_IncreaseDynamics" );
			m_CheckBoxIncreaseDynamics.CheckedChanged += new System.EventHandler(this.m_CheckBoxIncreaseDynamics_CheckedChanged);

			ResumeLayout( false );
		}

		protected override void Dispose( bool disposing )
		{
			if( m_Observer != null)
			{
				m_Observer.Dispose();
			}

			base.Dispose( disposing );
		}


        /// <summary>
        /// 	Eventhandler for Baselinefilter correction mode
        /// </summary>
        private void m_ComboCorrection_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Also runs when OnUpdateObserver changes SelectedIndex, which writes the same index
			// back into the entry.
			m_RequiredCorrection.Set( m_ComboCorrection.SelectedIndex );
			
			SubjectManager.Update( m_Observer );
		}

        private void m_CheckBoxIncreaseDynamics_CheckedChanged(object sender, System.EventArgs e)
		{
			m_IncreaseDynamics.Set( m_CheckBoxIncreaseDynamics.Checked );

			SubjectManager.Update(m_Observer);
		}
	

		//gui update
		protected void OnUpdateObserver(object sender, EventArgs e)
		{
			// A change to either entry refreshes both controls; correction values at or above the
			// item count (3) are ignored and the combo keeps its selection.
			if(m_Observer.HasEntryChanged(m_RequiredCorrection) || m_Observer.HasEntryChanged(m_IncreaseDynamics))
			{
				int intCorrection = (int)m_RequiredCorrection.Get();
				if( intCorrection<m_ComboCorrection.Items.Count )
				{
					m_ComboCorrection.SelectedIndex= intCorrection;
				}
				bool dynamics = (bool)m_IncreaseDynamics.Get();
				// Setting Checked raises CheckedChanged only when the state differs, which then
				// writes the same value back.
				m_CheckBoxIncreaseDynamics.Checked = dynamics;
			}
		}
	}
}
