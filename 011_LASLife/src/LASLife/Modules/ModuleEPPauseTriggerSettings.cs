/*
 * Presents a settings panel for the trigger-in and the three trigger-out settings (on start, on
 * end, on delay) of the single sequence block given to the constructor, plus that block's pause
 * time split into minutes and seconds. The constructor runs a fixed order: observer, embedded
 * control, event wiring, combo lists from the hardware trigger arrays, then loading the block's
 * values into the controls. Each user edit goes to one of four Set…Values methods, which send a
 * command only for a pause block while the sequence list is nonempty. Pause-time edits are written
 * straight into the block. Observer updates reload the controls from the block and hide the panel
 * when the ATL mode entry changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;
using LASLife.DesignerControls;
using SoftwarePatterns;
using HWServerConnection;
using BRABETIX;


namespace LASLife.Modules
{
	/// <summary>
	/// Summary description for ModuleEPPauseTriggerSettings.
	/// </summary>
	public class ModuleEPPauseTriggerSettings : LMSControlPanel
	{
		/// <summary>
		/// Created in CreateObserver and disposed in Dispose; SetPauseTime also calls Update on it
		/// after writing the pause time.
		/// </summary>
		protected SoftwarePatterns.IObserver	m_Observer					= null;
		private	LASLife.DesignerControls.EPPauseTriggerSettingsControl
												m_TriggerControl			= null;
		/// <summary>
		/// The block every getter reads and every command targets; the shown code assigns it only
		/// in the constructor, so the panel stays bound to one block for its lifetime.
		/// </summary>
		private	ServerStateNode_ATL_SequenceBlockInfo
												m_CurrentBlock				= null;
		/// <summary>
		/// True only while the constructor loads values, so the Set…Values methods return early
		/// when filling check boxes fires CheckedChanged; later reloads from m_Observer_UpdateEvent
		/// run with it false.
		/// </summary>
		private	bool							m_IsInitializing			= false;

		/// <summary>
		/// The order below matters: controls must exist before callbacks are wired, and combo items
		/// must be filled before UpdateTriggerCombos looks up names in them.
		/// </summary>
		public ModuleEPPauseTriggerSettings( ServerStateNode_ATL_SequenceBlockInfo _CurrentBlock)
		{
			m_IsInitializing = true;
			m_CurrentBlock = _CurrentBlock;

			//
			// set help file
			//
			LinkHelp("DLG_ldm_acquire_trigger_settings.html");

			//
			// initializations
			//
			InitModule();

			//
			// Subject/Observer creation
			//
			CreateObserver();

			//
			// control initializations
			//
			CreateControls();

			InstallControlCallbacks();

			// Fills the combo item lists; UpdateTriggerCombos selects by searching these items for
			// a trigger name, so it must run after this.
			InitTriggerControls();

			UpdateTriggerCombos();
			UpdateTriggerControls();
			// From here on, any change to a trigger control reaches the server as a command.
			m_IsInitializing = false;
		}

		/// <summary>
		/// The observer is disposed before the base class so no further update events reach this
		/// panel while its controls are torn down.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (m_Observer != null)
				m_Observer.Dispose();

			base.Dispose (disposing);
		}

		private void CreateObserver()
		{
			m_Observer = SubjectManager.CreateObserver( "ModuleEPPauseTriggerSettings");

			// Only the ATL mode entry is registered, yet the handler reloads every control on each
			// update it receives.
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);

			m_Observer.UpdateEvent += new ObserverUpdateHandler(m_Observer_UpdateEvent);
		}

		/// <summary>
		/// Hides the panel when the ATL mode has changed, but still reloads all controls from the
		/// block afterwards.
		/// </summary>
		private void m_Observer_UpdateEvent(object source, System.EventArgs e)
		{
			if( m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode))
				Hide();

			UpdateTriggerControls();
		}

		/// <summary>
		/// Initializes common host module variables.
		/// Call before creating Subject/Observer.
		/// </summary>
		private void InitModule()
		{
			Text = "Trigger Settings: ";
			Name = "ModuleEPJobTriggerSettings";
		}

		/// <summary>
		/// The embedded control sits at (5, 25), and the panel is sized to fit it with 10 pixels of
		/// margin on the right and bottom; for a 400 by 300 control the panel becomes 410 by 335.
		/// </summary>
		private void CreateControls()
		{
			m_TriggerControl = new LASLife.DesignerControls.EPPauseTriggerSettingsControl();
			m_TriggerControl.Name = "m_TriggerControl";
			m_TriggerControl.Location = new Point(5, 25); 
			Size = new Size( m_TriggerControl.Width + 10,  m_TriggerControl.Bottom + 10);
			Controls.Add( m_TriggerControl);
		}

		/// <summary>
		/// Three kinds of event are wired: combo selection changes, text submissions and check box
		/// changes, plus the close button.
		/// </summary>
		private void InstallControlCallbacks()
		{
			m_TriggerControl.ComboBoxTriggerINStart.SelectedIndexChanged += new EventHandler(ComboBoxTriggerINStart_SelectedIndexChanged);
			m_TriggerControl.ComboBoxTriggerOutOnStart.SelectedIndexChanged += new EventHandler(ComboBoxTriggerOutOnStart_SelectedIndexChanged);
			m_TriggerControl.ComboBoxTriggerOutOnEnd.SelectedIndexChanged += new EventHandler(ComboBoxTriggerOutOnEnd_SelectedIndexChanged);
			m_TriggerControl.ComboBoxTrigOutOnDelay.SelectedIndexChanged += new EventHandler(ComboBoxTrigOutOnDelay_SelectedIndexChanged);

			// The minutes and seconds boxes get their own handlers that write the pause time,
			// while the description boxes are routed into the matching Set…Values method.
			m_TriggerControl.TextBoxDescriptionTrigInOnStart.TextSubmitted			+= new EventHandler(TextBoxDescriptionTrigIn_TextSubmitted);
			m_TriggerControl.TextBoxDescriptionTrigOutOnStart.TextSubmitted			+= new EventHandler(TextBoxDescriptionTrigOutOnStart_TextSubmitted);
			m_TriggerControl.TextBoxDescriptionTrigOutOnEnd.TextSubmitted			+= new EventHandler(TextBoxDescriptionTrigOutOnEnd_TextSubmitted);
			m_TriggerControl.TextBoxDescTrigOutOnDelay.TextSubmitted				+= new EventHandler(TextBoxDescTrigOutOnDelay_TextSubmitted);
			m_TriggerControl.TextBoxSecondsTrigOutOnDelay.TextSubmitted				+= new EventHandler(TextBoxSecondsTrigOutOnDelay_TextSubmitted);
			m_TriggerControl.TextBoxMinutesTrigOutOnDelay.TextSubmitted				+= new EventHandler(TextBoxMinutesTrigOutOnDelay_TextSubmitted);

			m_TriggerControl.CheckBoxRecEventTriggerIn.CheckedChanged				+= new EventHandler(CheckBoxRecEventTriggerIn_CheckedChanged);
			m_TriggerControl.CheckBoxRecEventTrigOutStart.CheckedChanged			+= new EventHandler(CheckBoxRecEventTrigOutStart_CheckedChanged);
			m_TriggerControl.CheckBoxRecEventTrigOutEnd.CheckedChanged				+= new EventHandler(CheckBoxRecEventTrigOutEnd_CheckedChanged);
			m_TriggerControl.CheckBoxRecEventTrigOutOnDelay.CheckedChanged			+= new EventHandler(CheckBoxRecEventTrigOutOnDelay_CheckedChanged);
			m_TriggerControl.CheckBoxShowGraphTriggerIn.CheckedChanged				+= new EventHandler(CheckBoxShowGraphTriggerIn_CheckedChanged);
			m_TriggerControl.CheckBoxShowGraphTrigOutStart.CheckedChanged			+= new EventHandler(CheckBoxShowGraphTrigOutStart_CheckedChanged);
			m_TriggerControl.CheckBoxShowGraphTrigOutEnd.CheckedChanged				+= new EventHandler(CheckBoxShowGraphTrigOutEnd_CheckedChanged);
			m_TriggerControl.CheckBoxShowGraphTrigOutOnDelay.CheckedChanged			+= new EventHandler(CheckBoxShowGraphTrigOutOnDelay_CheckedChanged);

			m_TriggerControl.ButtonClose.Click += new EventHandler(ButtonClose_Click);
		}

		private void ButtonClose_Click(object sender, System.EventArgs e)
		{
			SendCloseEvent();
		}

		/// <summary>
		/// Each handler for one trigger group resends that group's whole set of four values
		/// (trigger, description, graph flag, event-list flag), not just the changed control.
		/// </summary>
		private void CheckBoxShowGraphTriggerIn_CheckedChanged(object sender, System.EventArgs e)
		{
			SetTriggerInOnStartValues();
		}

		private void CheckBoxRecEventTriggerIn_CheckedChanged(object sender, System.EventArgs e)
		{
			SetTriggerInOnStartValues();
		}

		private void TextBoxDescriptionTrigIn_TextSubmitted(object sender, System.EventArgs e)
		{
			SetTriggerInOnStartValues();
		}


		private void ComboBoxTriggerINStart_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetTriggerInOnStartValues();
		}
		private void ComboBoxTriggerOutOnStart_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetTriggerOutOnStartValues();
		}

		private void CheckBoxShowGraphTrigOutStart_CheckedChanged(object sender, System.EventArgs e)
		{
			SetTriggerOutOnStartValues();
		}

		private void CheckBoxRecEventTrigOutStart_CheckedChanged(object sender, System.EventArgs e)
		{
			SetTriggerOutOnStartValues();
		}

		private void TextBoxDescriptionTrigOutOnStart_TextSubmitted(object sender, System.EventArgs e)
		{
			SetTriggerOutOnStartValues();
		}

		private void ComboBoxTriggerOutOnEnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetTriggerOutOnEndValues();
		}

		private void CheckBoxShowGraphTrigOutEnd_CheckedChanged(object sender, System.EventArgs e)
		{
			SetTriggerOutOnEndValues();
		}

		private void CheckBoxRecEventTrigOutEnd_CheckedChanged(object sender, System.EventArgs e)
		{
			SetTriggerOutOnEndValues();
		}

		private void TextBoxDescriptionTrigOutOnEnd_TextSubmitted(object sender, System.EventArgs e)
		{
			SetTriggerOutOnEndValues();
		}

		private void CheckBoxShowGraphTrigOutOnDelay_CheckedChanged(object sender, System.EventArgs e)
		{
			SetTriggerOutOnDelayValues();
		}

		private void CheckBoxRecEventTrigOutOnDelay_CheckedChanged(object sender, System.EventArgs e)
		{
			SetTriggerOutOnDelayValues();
		}

		private void TextBoxDescTrigOutOnDelay_TextSubmitted(object sender, System.EventArgs e)
		{
			SetTriggerOutOnDelayValues();
		}

		private void ComboBoxTrigOutOnDelay_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetTriggerOutOnDelayValues();
		}

		/// <summary>
		/// Replaces only the minutes and keeps the seconds as currently stored; with 2 min 5 s
		/// stored and "3" entered, SetPauseTime stores 185 seconds.
		/// </summary>
		private void TextBoxMinutesTrigOutOnDelay_TextSubmitted(object sender, System.EventArgs e)
		{
			double dCurrentMinutes = 0, dCurrentSeconds = 0;
			// When the block cannot do a frame-synced trigger out, the edit is ignored;
			// UpdateTriggerControls also disables these boxes in that case.
			bool CanDoFrameSyncTrigOut = (bool) m_CurrentBlock.CanDoFrameSyncTriggerOut.Get();
			if( true == CanDoFrameSyncTrigOut)
			{
				// Read before parsing so the catch block can restore the previous minutes.
				GetPauseTime(out dCurrentMinutes, out dCurrentSeconds);
				try 
				{
					double dMinutes = Convert.ToDouble(m_TriggerControl.TextBoxMinutesTrigOutOnDelay.Text);
					
					SetPauseTime( dMinutes, dCurrentSeconds);
				}
				catch
				{
					// The bare catch also covers failures inside SetPauseTime, so any of them
					// shows this message and puts the previous value back into the box.
					m_TriggerControl.TextBoxMinutesTrigOutOnDelay.ShowValidationMessage( "Invalid Number!");
					m_TriggerControl.TextBoxMinutesTrigOutOnDelay.Text = dCurrentMinutes.ToString();
				}
			}
		}

		/// <summary>
		/// Mirrors the minutes handler but keeps the stored minutes; seconds of 60 or more are not
		/// carried here, so 1 min plus "90" stores 150 seconds, which the next reload shows as 2
		/// min 30 s.
		/// </summary>
		private void TextBoxSecondsTrigOutOnDelay_TextSubmitted(object sender, System.EventArgs e)
		{
			double dCurrentMinutes = 0, dCurrentSeconds = 0;
			bool CanDoFrameSyncTrigOut = (bool) m_CurrentBlock.CanDoFrameSyncTriggerOut.Get();
			if( true == CanDoFrameSyncTrigOut)
			{
				GetPauseTime(out dCurrentMinutes, out dCurrentSeconds);
				try 
				{
					double dSeconds = Convert.ToDouble(m_TriggerControl.TextBoxSecondsTrigOutOnDelay.Text);
					SetPauseTime(  dCurrentMinutes, dSeconds);
				}
				catch
				{
					m_TriggerControl.TextBoxSecondsTrigOutOnDelay.ShowValidationMessage( "Invalid Number!");
					m_TriggerControl.TextBoxSecondsTrigOutOnDelay.Text = dCurrentSeconds.ToString();
					return;
				}
			}
		}

		/// <summary>
		/// Called from every trigger-in control event; sends nothing during construction, when the
		/// sequence list is empty, or when the block is not a pause block.
		/// </summary>
		private void SetTriggerInOnStartValues()
		{
			if( true == m_IsInitializing)
				return;

			int nCount = ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.Count;

			// The block type is read from the block each time, not cached, so a type change made
			// elsewhere takes effect on the next edit.
			if(nCount > 0 && ((EATLBlockType) m_CurrentBlock.Type.Get()) == EATLBlockType.eATLBlockPause )
			{
				// The four Set…Values methods differ only in the command class and the control
				// group they pass to SendTriggerValues.
				Command_ATL_Sequence_Trigger cmdSetTriggerInOnStart = new Command_ATL_Sequence_SetInTrigger();
				SendTriggerValues( cmdSetTriggerInOnStart, m_TriggerControl.ComboBoxTriggerINStart, 
									m_TriggerControl.TextBoxDescriptionTrigInOnStart,
									m_TriggerControl.CheckBoxShowGraphTriggerIn,
									m_TriggerControl.CheckBoxRecEventTriggerIn );
			}
		}

		/// <summary>
		/// Same guards as SetTriggerInOnStartValues, sending the out-on-start control group.
		/// </summary>
		private void SetTriggerOutOnStartValues()
		{
			if( true == m_IsInitializing)
				return;

			int nCount = ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.Count;

			if(nCount > 0 && ((EATLBlockType) m_CurrentBlock.Type.Get()) == EATLBlockType.eATLBlockPause )
			{
				Command_ATL_Sequence_Trigger cmdSetTriggerInOnStart = new Command_ATL_Sequence_SetOutTriggerOnStart();
				SendTriggerValues( cmdSetTriggerInOnStart, m_TriggerControl.ComboBoxTriggerOutOnStart, 
									m_TriggerControl.TextBoxDescriptionTrigOutOnStart,
									m_TriggerControl.CheckBoxShowGraphTrigOutStart,
									m_TriggerControl.CheckBoxRecEventTrigOutStart );
			}
		}

		/// <summary>
		/// Same guards as SetTriggerInOnStartValues, sending the out-on-end control group.
		/// </summary>
		private void SetTriggerOutOnEndValues()
		{
			if( true == m_IsInitializing)
				return;

			int nCount = ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.Count;

			if(nCount > 0 && ((EATLBlockType) m_CurrentBlock.Type.Get()) == EATLBlockType.eATLBlockPause )
			{
				Command_ATL_Sequence_Trigger cmdSetTriggerInOnStart = new Command_ATL_Sequence_SetOutTriggerOnEnd();
				SendTriggerValues( cmdSetTriggerInOnStart, m_TriggerControl.ComboBoxTriggerOutOnEnd, 
									m_TriggerControl.TextBoxDescriptionTrigOutOnEnd,
									m_TriggerControl.CheckBoxShowGraphTrigOutEnd,
									m_TriggerControl.CheckBoxRecEventTrigOutEnd );
			}
		}

		/// <summary>
		/// Same guards as SetTriggerInOnStartValues, sending the out-on-delay control group.
		/// </summary>
		private void SetTriggerOutOnDelayValues()
		{
			if( true == m_IsInitializing)
				return;

			int nCount = ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.Count;

			if(nCount > 0 && ((EATLBlockType) m_CurrentBlock.Type.Get()) == EATLBlockType.eATLBlockPause )
			{
				Command_ATL_Sequence_Trigger cmdSetTriggerInOnStart = new Command_ATL_Sequence_SetDelayOutTrigger();
				SendTriggerValues( cmdSetTriggerInOnStart, m_TriggerControl.ComboBoxTrigOutOnDelay, 
									m_TriggerControl.TextBoxDescTrigOutOnDelay,
									m_TriggerControl.CheckBoxShowGraphTrigOutOnDelay,
									m_TriggerControl.CheckBoxRecEventTrigOutOnDelay );
			}
		}

		/// <summary>
		/// Splits the stored total seconds for display; 125 s gives 2 min and 5 s.
		/// </summary>
		private void GetPauseTime(out double dMinutes, out double dSeconds)
		{
			double dTotalSeconds = (double) m_CurrentBlock.PauseTime.Get();
			dMinutes = Math.Floor( dTotalSeconds / 60);
			// Math.Round uses round-half-to-even and runs after the floor, so 119.6 s gives 1 min
			// and 60 s, and 2.5 s gives 0 min and 2 s.
			dSeconds = Math.Round( (dTotalSeconds - dMinutes * 60));
		}

		private void SetPauseTime(double dMinutes, double dSeconds)
		{
			// Stored as total seconds, the unit GetPauseTime reads back, so minutes and seconds
			// round-trip through one value.
			double dTotalSeconds = dMinutes * 60 + dSeconds;
			m_CurrentBlock.PauseTime.Set(dTotalSeconds);
			m_Observer.Update();
		}

		/// <summary>
		/// The four Get…Values methods copy description and both flags from the block into one
		/// control group; the trigger combos are set separately by UpdateTriggerCombos.
		/// </summary>
		private void GetTriggerInOnStartValues()
		{
			m_TriggerControl.TextBoxDescriptionTrigInOnStart.Text				= (string) m_CurrentBlock.TriggerIn_Description.Get();
			m_TriggerControl.CheckBoxShowGraphTriggerIn.Checked					= (bool) m_CurrentBlock.TriggerIn_ShowInGraph.Get();
			m_TriggerControl.CheckBoxRecEventTriggerIn.Checked					= (bool) m_CurrentBlock.TriggerIn_RecordInEventList.Get();
		}

		private void GetTriggerOutOnStartValues()
		{
			m_TriggerControl.TextBoxDescriptionTrigOutOnStart.Text				= (string) m_CurrentBlock.OutTriggerOnStart_Description.Get();
			m_TriggerControl.CheckBoxShowGraphTrigOutStart.Checked				= (bool) m_CurrentBlock.OutTriggerOnStart_ShowInGraph.Get();
			m_TriggerControl.CheckBoxRecEventTrigOutStart.Checked				= (bool) m_CurrentBlock.OutTriggerOnStart_RecordInEventList.Get();
		}

		private void GetTriggerOutOnEndValues()
		{
			m_TriggerControl.TextBoxDescriptionTrigOutOnEnd.Text				= (string) m_CurrentBlock.OutTriggerOnEnd_Description.Get();
			m_TriggerControl.CheckBoxShowGraphTrigOutEnd.Checked				= (bool) m_CurrentBlock.OutTriggerOnEnd_ShowInGraph.Get();
			m_TriggerControl.CheckBoxRecEventTrigOutEnd.Checked					= (bool) m_CurrentBlock.OutTriggerOnEnd_RecordInEventList.Get();
		}

		private void GetTriggerOutOnDelayValues()
		{
			m_TriggerControl.TextBoxDescTrigOutOnDelay.Text						= (string) m_CurrentBlock.OutTriggerOnDelay_Description.Get();
			m_TriggerControl.CheckBoxShowGraphTrigOutOnDelay.Checked			= (bool) m_CurrentBlock.OutTriggerOnDelay_ShowInGraph.Get();
			m_TriggerControl.CheckBoxRecEventTrigOutOnDelay.Checked				= (bool) m_CurrentBlock.OutTriggerOnDelay_RecordInEventList.Get();
		}

		/// <summary>
		/// Builds the combo item lists from the hardware's trigger arrays; on any exception it
		/// traces, prints and shows a message, leaving the combos as far as they got.
		/// </summary>
		protected void InitTriggerControls()
		{
			try
			{
				// Get returns an object, so it is unboxed to uint before the cast to the enum.
				ESystemType eType = (ESystemType) (uint) ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentSystemType.Get();

				// For the two development-box system types nothing is filled and the combos keep
				// whatever items the control had.
				if( ESystemType.ESystemType_SP2_HI_DevelopBox  != eType &&
					ESystemType.ESystemType_SP2_HI_DevelopBox2 != eType)
				{
					int nTriggerIn = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoTriggerIn.Get();

					// Trigger-in items are only rebuilt when the hardware reports trigger-in
					// capability above zero.
					if( nTriggerIn > 0)
					{
						System.Array aTriggersIn	= (System.Array) ServerStateNode_Root.Instance.Confocal.HWParameter.TriggerInArray.Get();

						m_TriggerControl.ComboBoxTriggerINStart.Items.Clear();

						// Items follow the hardware array order, and each text comes from
						// GetTriggerText so that GetTriggerQualifier can map the selected text
						// back; a value with no name is added as an empty item, which maps back to
						// eNoTrigger.
						foreach( int i in aTriggersIn)
						{
							ETriggerQualifier eTriggerIn = (ETriggerQualifier) i;
							if( eTriggerIn != ETriggerQualifier.eNoTrigger)
							{
								string strTriggerName = GetTriggerText(eTriggerIn);
								m_TriggerControl.ComboBoxTriggerINStart.Items.Add(strTriggerName);
							}
							else
								m_TriggerControl.ComboBoxTriggerINStart.Items.Add("None");
						}
					}

					int nTriggerOut = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoTriggerOut.Get();

					// The on-start and on-end lists are cleared even when no out triggers are
					// reported, so they end up empty in that case.
					m_TriggerControl.ComboBoxTriggerOutOnStart.Items.Clear();
					m_TriggerControl.ComboBoxTriggerOutOnEnd.Items.Clear();
					if( nTriggerOut > 0)
					{
						System.Array aTriggersOut	= (System.Array) ServerStateNode_Root.Instance.Confocal.HWParameter.TriggerOutArray.Get();
					
						// One pass fills all three out-trigger combos with the same names, so they
						// offer the same choices in the same order.
						foreach( int i in aTriggersOut)
						{
							ETriggerQualifier eTriggerOut = (ETriggerQualifier) i;
							if( eTriggerOut != ETriggerQualifier.eNoTrigger)
							{
								string strTriggerName = GetTriggerText(eTriggerOut);
								m_TriggerControl.ComboBoxTriggerOutOnStart.Items.Add(strTriggerName);
								m_TriggerControl.ComboBoxTriggerOutOnEnd.Items.Add(strTriggerName);
								m_TriggerControl.ComboBoxTrigOutOnDelay.Items.Add(strTriggerName);
							}
							else
							{
								m_TriggerControl.ComboBoxTriggerOutOnStart.Items.Add("None");
								m_TriggerControl.ComboBoxTriggerOutOnEnd.Items.Add("None");
								m_TriggerControl.ComboBoxTrigOutOnDelay.Items.Add("None");
							}
						}
					}
				}
			}
			catch( System.Exception e)
			{
				// The full exception goes to the debug trace and only the message to the console;
				// the user sees a fixed text.
				DebugSystem.Trace(e.ToString());
				Console.WriteLine("Exception :" + e.Message);
				RALVONOMessageBox.Show("Can't initialize trigger controls.");
			}
		}
		/// <summary>
		/// Reloads the description and flag controls of all four groups, then the pause time;
		/// called at construction and on every observer update.
		/// </summary>
		protected void UpdateTriggerControls()
		{
			GetTriggerInOnStartValues();
			GetTriggerOutOnStartValues();
			GetTriggerOutOnEndValues();
			GetTriggerOutOnDelayValues();

			double dCurrentMinutes = 0, dCurrentSeconds = 0;
			bool CanDoFrameSyncTrigOut = (bool) m_CurrentBlock.CanDoFrameSyncTriggerOut.Get();
			// Both pause-time boxes are enabled only while the block can do a frame-synced trigger
			// out.
			m_TriggerControl.TextBoxSecondsTrigOutOnDelay.Enabled = CanDoFrameSyncTrigOut;
			m_TriggerControl.TextBoxMinutesTrigOutOnDelay.Enabled = CanDoFrameSyncTrigOut;

			// When that is false the boxes are left with their earlier text.
			if( true == CanDoFrameSyncTrigOut)
			{
				GetPauseTime(out dCurrentMinutes, out dCurrentSeconds);
			
				m_TriggerControl.TextBoxSecondsTrigOutOnDelay.Text = dCurrentSeconds.ToString();
				m_TriggerControl.TextBoxMinutesTrigOutOnDelay.Text = dCurrentMinutes.ToString();
			}
		}

		/// <summary>
		/// Selects each combo's item by name using SelectedIndexWithoutEvent, so loading a
		/// selection never fires SelectedIndexChanged and sends no command; does nothing when the
		/// sequence list is empty.
		/// </summary>
		protected void UpdateTriggerCombos()
		{			
			int nCurrentIndex		= -1;
			int nCount =  ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.Count;

			if( nCount > 0)
			{
				ServerStateNode_ATL_SequenceBlockInfo block;

				block = m_CurrentBlock;

				// getting ID #s from microscope
				ETriggerQualifier eTriggerInID				= (ETriggerQualifier)(int)block.TriggerIn.Get();
				// eTriggerOutID is read here and replaced below for pause blocks.
				ETriggerQualifier eTriggerOutID				= (ETriggerQualifier)(int)block.TriggerOut.Get();

				ETriggerQualifier eSeqTrigOutStartID		= (ETriggerQualifier)(int)block.OutTriggerOnStart.Get();
				ETriggerQualifier eSeqTrigOutEndID			= (ETriggerQualifier)(int)block.OutTriggerOnEnd.Get();
				ETriggerQualifier eSeqTrigOutOnDelayID		= (ETriggerQualifier)(int)block.OutTriggerOnDelay.Get();
				// For a pause block the general trigger-out value is taken from the on-delay
				// setting instead.
				if ( ((EATLBlockType) block.Type.Get()) == EATLBlockType.eATLBlockPause)
				{
					eTriggerOutID = ( ETriggerQualifier) block.OutTriggerOnDelay.Get();
				}
				bool bComboBoxEnabled = true;
				// When the block's type value is 7, all four trigger combos are disabled; any
				// other type enables them.
				if( 7 == (int) block.Type.Get())
				{
					bComboBoxEnabled = false;
				}
				m_TriggerControl.ComboBoxTriggerINStart.Enabled = bComboBoxEnabled;
				m_TriggerControl.ComboBoxTriggerOutOnStart.Enabled = bComboBoxEnabled;
				m_TriggerControl.ComboBoxTriggerOutOnEnd.Enabled = bComboBoxEnabled;
				m_TriggerControl.ComboBoxTrigOutOnDelay.Enabled = bComboBoxEnabled;

				// Names are produced with the same GetTriggerText used to fill the combos, so a
				// stored trigger matches its item text.
				string strTriggerInName		= GetTriggerText(eTriggerInID);
				string strTriggerOutName	= GetTriggerText(eTriggerOutID);

				string strSeqTrigOutStart	= GetTriggerText(eSeqTrigOutStartID);
				string strSeqTrigOutEnd		= GetTriggerText(eSeqTrigOutEndID);
				string strSeqTrigOutOnDelay	= GetTriggerText(eSeqTrigOutOnDelayID);

				// try to find the index in the list
				nCurrentIndex = m_TriggerControl.ComboBoxTriggerINStart.Items.IndexOf(
					strTriggerInName);

				// set index
				m_TriggerControl.ComboBoxTriggerINStart.SelectedIndexWithoutEvent = nCurrentIndex;
			
				// IndexOf returns -1 when the name is not among the items, and that -1 is passed
				// on as the selected index.
				nCurrentIndex = m_TriggerControl.ComboBoxTriggerOutOnStart.Items.IndexOf(
					strSeqTrigOutStart);

				// set index
				m_TriggerControl.ComboBoxTriggerOutOnStart.SelectedIndexWithoutEvent = nCurrentIndex;

				nCurrentIndex = m_TriggerControl.ComboBoxTriggerOutOnEnd.Items.IndexOf(
					strSeqTrigOutEnd);

				// set index
				m_TriggerControl.ComboBoxTriggerOutOnEnd.SelectedIndexWithoutEvent = nCurrentIndex;

				nCurrentIndex = m_TriggerControl.ComboBoxTrigOutOnDelay.Items.IndexOf(
					strSeqTrigOutOnDelay);

				// set index
				m_TriggerControl.ComboBoxTrigOutOnDelay.SelectedIndexWithoutEvent = nCurrentIndex;
			}
		}

		/// <summary>
		/// Get the string from the trigger qualifer
		/// </summary>
		private string GetTriggerText( ETriggerQualifier eTrigger)
		{
			// Values not listed, including any not reported by the hardware lists, fall to the
			// default and give an empty name.
			string strTriggerName				= "";

			switch ( eTrigger )
			{
				case ETriggerQualifier.eNoTrigger:
					strTriggerName				= "None";
					break;

				case ETriggerQualifier.eInTrigger1:
					strTriggerName				= "IN 1";
					break;

				case ETriggerQualifier.eInTrigger2:
					strTriggerName				= "IN 2";
					break;

				case ETriggerQualifier.eInTrigger3:
					strTriggerName				= "IN 3";
					break;

				case ETriggerQualifier.eInTrigger4:
					strTriggerName				= "IN 4";
					break;

				case ETriggerQualifier.eInTrigger5:
					strTriggerName				= "IN 5";
					break;

				case ETriggerQualifier.eInTrigger6:
					strTriggerName				= "IN 6";
					break;

				case ETriggerQualifier.eOutTrigger1:
					strTriggerName				= "OUT 1";
					break;

				case ETriggerQualifier.eOutTrigger2:
					strTriggerName				= "OUT 2";
					break;

				case ETriggerQualifier.eOutTrigger3:
					strTriggerName				= "OUT 3";
					break;

				case ETriggerQualifier.eOutTrigger4:
					strTriggerName				= "OUT 4";
					break;

				case ETriggerQualifier.eOutTrigger5:
					strTriggerName				= "OUT 5";
					break;

				case ETriggerQualifier.eOutTrigger6:
					strTriggerName				= "OUT 6";
					break;

				case ETriggerQualifier.eOutTrigger7:
					strTriggerName				= "OUT 7";
					break;

				case ETriggerQualifier.eOutTrigger8:
					strTriggerName				= "OUT 8";
					break;

				default:
					strTriggerName				= "";
					break;
			}

			return strTriggerName;
		}

		/// <summary>
		/// Get the trigger qualifier from the name
		/// </summary>
		private ETriggerQualifier GetTriggerQualifier( string strTriggerName)
		{
			ETriggerQualifier eTrigger			= ETriggerQualifier.eNoTrigger;

			// The inverse of GetTriggerText; any text it does not list, including an empty string,
			// gives eNoTrigger.
			switch ( strTriggerName )
			{
				case "None":
					eTrigger					= ETriggerQualifier.eNoTrigger;
					break;

				case "IN 1":
					eTrigger					= ETriggerQualifier.eInTrigger1;
					break;

				case "IN 2":
					eTrigger					= ETriggerQualifier.eInTrigger2;
					break;

				case "IN 3":
					eTrigger					= ETriggerQualifier.eInTrigger3;
					break;

				case "IN 4":
					eTrigger					= ETriggerQualifier.eInTrigger4;
					break;

				case "IN 5":
					eTrigger					= ETriggerQualifier.eInTrigger5;
					break;

				case "IN 6":
					eTrigger					= ETriggerQualifier.eInTrigger6;
					break;

				case "OUT 1":
					eTrigger					= ETriggerQualifier.eOutTrigger1;
					break;

				case "OUT 2":
					eTrigger					= ETriggerQualifier.eOutTrigger2;
					break;

				case "OUT 3":
					eTrigger					= ETriggerQualifier.eOutTrigger3;
					break;

				case "OUT 4":
					eTrigger					= ETriggerQualifier.eOutTrigger4;
					break;

				case "OUT 5":
					eTrigger					= ETriggerQualifier.eOutTrigger5;
					break;

				case "OUT 6":
					eTrigger					= ETriggerQualifier.eOutTrigger6;
					break;

				case "OUT 7":
					eTrigger					= ETriggerQualifier.eOutTrigger7;
					break;

				case "OUT 8":
					eTrigger					= ETriggerQualifier.eOutTrigger8;
					break;

				default:
					eTrigger					= ETriggerQualifier.eNoTrigger;
					break;
			}

			return eTrigger;
		}

		/// <summary>
		/// With no selection (index -1) the result is eNoTrigger, so a send from an unselected
		/// combo sets no trigger.
		/// </summary>
		private ETriggerQualifier GetTriggerQualifier( LMSComboBox combo)
		{
			if( combo.SelectedIndex >= 0)
			{
				// Items are cast to string, which holds because InitTriggerControls only adds
				// strings.
				string strTriggerName = (string)combo.Items[combo.SelectedIndex];
				ETriggerQualifier eTrigger = GetTriggerQualifier(strTriggerName);
				return eTrigger;
			}
			return ETriggerQualifier.eNoTrigger;
		}

		/// <summary>
		/// Fills the command from the current sequence block ID, the block's element ID and the
		/// given control group, then runs it.
		/// </summary>
		private void SendTriggerValues( Command_ATL_Sequence_Trigger cmd, LMSComboBox Trigger, 
										RALVONOTextBox Description, CheckBox ShowInGraph, CheckBox RecordEvent)
		{
			cmd.BlockIDOfSequence			= (uint) ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();
			cmd.ElementID					= (uint) m_CurrentBlock.ElementID.Get();
			// The enum is sent as its integer value.
			cmd.Trigger						= (int) GetTriggerQualifier(Trigger);
			cmd.Description					= Description.Text;
			cmd.bShowInGraph				= ShowInGraph.Checked;
			cmd.bRecordInEventList			= RecordEvent.Checked;

			try
			{
				// A failing command is reported with the full exception text, and the controls
				// keep the user's entries rather than being reset to the block's values.
				cmd.Do();
			}
			catch( System.Exception e)
			{
				RALVONOMessageBox.Show(e.ToString());
			}
		}
	}
}
