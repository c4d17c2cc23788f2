/*
 * Builds a control panel where the user picks how sequential scanning alternates (between lines,
 * frames or stacks), sees the settings of the current ATL block as numbered toolbar buttons, and
 * loads or saves those settings. The constructor registers an observer on a set of hardware-server
 * state nodes and then builds the controls. From then on OnUpdateObserver reacts to whichever
 * nodes changed: the ATL mode switches the panel on or off, the sequential mode re-syncs the radio
 * buttons, the settings count rebuilds the toolbar, and the current setting ID moves the check
 * mark. The toolbar, context-menu and radio handlers mostly send commands or write server nodes
 * rather than editing the controls, so the controls are refreshed through the observer. The
 * toolbar holds a Minus button first, one check button per setting and a Plus button. Several
 * methods find Minus and Plus by their string tags and the setting buttons by their 1-based
 * integer tags.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SoftwarePatterns;
using VelmeTro.GUI;
using VelmeTro.SubControls;
using VelmeTro.General;
using BRABETIX;
using HWServerConnection;
using GUISubject;
using MacroInterface;
using LASLife.Forms;

namespace LASLife.Modules
{
	/// <summary>
	/// Zusammenfassung für ModuleSequentialScan.
	/// </summary>
	public class ModuleSequentialScan : LMSControlPanel
	{
		/// <summary>
		/// Watches the server-state nodes registered in the constructor. OnUpdateObserver asks it
		/// which of them changed, and Dispose releases it.
		/// </summary>
		private IObserver					m_Observer                  = null;
		/// <summary>
		/// Holds Minus, one check button per setting of the current block, and Plus.
		/// UpdateSequentialToolBar replaces its buttons whenever the number of setting buttons no
		/// longer matches the block's count.
		/// </summary>
		private LMSToolBar					m_ToolBarSettings			= null;
		/// <summary>
		/// Each radio's Tag holds its ESequentialMode, which SequentialModeRadiosChanged unboxes to
		/// decide the mode to write.
		/// </summary>
		private LMSRadioButton				m_RButtonLines				= null;
		private LMSRadioButton				m_RButtonFrames				= null;
		private LMSRadioButton				m_RButtonStacks				= null;
		private LMSButton					m_ButtonLoad				= null;
		private LMSButton					m_ButtonSave				= null;
		/// <summary>
		/// One enabler is created for each radio button and for the Load and Save buttons in
		/// CreateSequentialModeControls.
		/// </summary>
		private ScanDependentEnabler        m_Enabler1                  = null;
		private ScanDependentEnabler        m_Enabler2                  = null;
		private ScanDependentEnabler        m_Enabler3                  = null;
		private ScanDependentEnabler        m_Enabler4                  = null;
		private ScanDependentEnabler        m_Enabler5                  = null;
		/// <summary>
		/// Toolbar row count at the last layout. SetPositionOfToolBar compares it with the
		/// toolbar's current Rows to grow or shrink the panel by 37 pixels per row.
		/// </summary>
		private int							m_Rows;
		protected System.Drawing.Bitmap		m_Bitmap_Chain				= null;

		/// <summary>
		/// Konstruktor für ModuleSequentialScan.
		/// </summary>
		public ModuleSequentialScan()
		{
            this.LinkHelp("DLG_acquire_sequential_scan.html");

            // register CD notification events...
            m_Observer = SubjectManager.CreateObserver("ModuleSequentialScan");
            // OnUpdateObserver runs for notifications from the nodes registered below and tests
            // each one with HasEntryChanged.
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.SequentialMode);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.CountEntry);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSetting.SettingID);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.CanDoChangeOnIdleOrPrepare);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.CanDoChangeOnLive);

			// These three per-mode capability flags decide whether each radio button may be
			// enabled.
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoSeqFrameByFrame);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoSeqLineByLine);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoSeqStackByStack);

            // CreateControls reads the same server nodes to give the controls their initial state.
            // It also creates m_RButtonLines, so it must run before the next line subscribes to
            // that button's event.
            InitControl();
			CreateControls();

			// Every change to the Lines radio's enabled state, whatever caused it, is checked
			// again against LineByLineEnabledState.
			m_RButtonLines.EnabledChanged += new EventHandler(m_RButtonLines_EnabledChanged);
		}
		/// <summary>
		/// Line-by-line is allowed only when the idle/prepare change permission, the line
		/// capability flag and the radio button's parent are all enabled. Any exception while
		/// reading the nodes is traced and gives false.
		/// </summary>
		private bool LineByLineEnabledState
		{
			get
			{
				try
				{
					// there may be CAN mode restrictions for the scan direction 
					bool TakeCanLimitsIntoAccount = HWServerConnection.ServerStateNode_Root.Instance.Acquire.CanDoChangeOnIdleOrPrepare.Value;
					bool SeqLineEnable = HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoSeqLineByLine.Value;
					return TakeCanLimitsIntoAccount && SeqLineEnable && m_RButtonLines.Parent.Enabled;
				}
				catch (Exception e)
				{
					DebugTracer dbgTracer = new DebugTracer();
					dbgTracer.Write(e);
					dbgTracer.Trace();
				}

				return false;
			}
		}
		/// <summary>
		/// Reverts any enable change that disagrees with LineByLineEnabledState. For example,
		/// setting Enabled to true while CanDoSeqLineByLine is false sets it straight back to
		/// false. The reassignment raises this event again, and the inequality test then ends the
		/// cycle because the states agree.
		/// </summary>
		private void m_RButtonLines_EnabledChanged(object sender, EventArgs e)
		{
			if(m_RButtonLines.Enabled!=LineByLineEnabledState)
			{
				m_RButtonLines.Enabled=LineByLineEnabledState;
			}
		}

		/// <summary>
		/// The observer is disposed whatever the disposing flag says, before the base class runs
		/// its own disposal.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( m_Observer != null )
			{
				m_Observer.Dispose();
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// Each block tests one watched node and refreshes only the controls tied to it. Several
		/// blocks can run in one call, and later blocks overwrite Enabled values set by earlier
		/// ones. For example, if ATLMode and CanDoSeqStackByStack change together, m_RButtonStacks
		/// ends up following the stack capability flag alone.
		/// </summary>
		private void OnUpdateObserver(object sender, EventArgs e)
		{	
			//ATL Mode
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode))
			{
				// With the mode off, the panel and all five controls are disabled. Otherwise each
				// radio needs both the idle/prepare change permission and its own capability flag,
				// and Load and Save are enabled unconditionally in that branch.
				EATLUIMode eATLUIMode = (EATLUIMode)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
				if (eATLUIMode == EATLUIMode.eATLUIModeOff)
				{
					Enabled						= false;
                    m_RButtonFrames.Enabled = false;
                    m_RButtonLines.Enabled = false;
                    m_RButtonStacks.Enabled = false;
                    m_ButtonLoad.Enabled = false;
                    m_ButtonSave.Enabled = false;
				}
				else 
				{
					Enabled						= true;
					bool seqChangeState			= HWServerConnection.ServerStateNode_Root.Instance.Acquire.CanDoChangeOnIdleOrPrepare.Value;
					m_RButtonFrames.Enabled		= seqChangeState && 
                        (bool)HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoSeqFrameByFrame.Get();
					m_RButtonLines.Enabled		= seqChangeState && 
                        (bool)HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoSeqLineByLine.Get();
					m_RButtonStacks.Enabled		= seqChangeState && 
                        (bool)HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoSeqStackByStack.Get();
					m_ButtonLoad.Enabled		= true;
					m_ButtonSave.Enabled		= true;
				}
			}

			//Mode
			if ( m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.SequentialMode))
			{
				// The radios are enabled from their capability flags, and the one matching the new
				// mode is checked.
				InitSequentialModeControls();
			}

			//SeqCount
			if ( m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.CountEntry))
			{
				// A count change rebuilds the toolbar only when the number of setting buttons
				// differs from the new count.
				UpdateSequentialToolBar();
			}
			
			//Setting.ID
			if ( m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSetting.SettingID))
			{
				// Moves the check mark to the button of the setting the server now reports as
				// current.
				SelectCurrentSetting();
			}

			//CAN restriction info: changed?
			if ( m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.CanDoChangeOnIdleOrPrepare)
				|| m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.CanDoChangeOnLive))
			{
				//Plus / Minus Buttons
				SetEnableStateOfToolBarButtons();
			}

			//CAN restriction info: changed?
			if ( m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoSeqFrameByFrame))
			{
				// Here frames and stacks follow their capability flag alone, without the
				// idle/prepare permission.
				m_RButtonFrames.Enabled		= (bool)HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoSeqFrameByFrame.Get();
			}

			//CAN restriction info: changed?
			if ( m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoSeqLineByLine)
				|| m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.CanDoChangeOnIdleOrPrepare))
			{
                // This block also runs when only the idle/prepare permission changed, so the Lines
                // radio reflects both values. Its EnabledChanged handler additionally requires the
                // parent to be enabled.
                bool TakeCanLimitsIntoAccount = HWServerConnection.ServerStateNode_Root.Instance.Acquire.CanDoChangeOnIdleOrPrepare.Value;
                bool SeqLine = HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoSeqLineByLine.Value;
                m_RButtonLines.Enabled = TakeCanLimitsIntoAccount && SeqLine;
			}

			//CAN restriction info: changed?
			if ( m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoSeqStackByStack))
			{
				m_RButtonStacks.Enabled		= (bool)HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoSeqStackByStack.Get();
			}
		}

		/// <summary>
		/// Gives the text for the max-count message in the Plus handler. A mode not listed gives an
		/// empty string.
		/// </summary>
		private string GetSequentialModeString(ESequentialMode eMode)
		{
			switch(eMode)
			{
				case ESequentialMode.eSequentialFrame:
					return "between frame";
				case ESequentialMode.eSequentialLine:
					return "between line";
				case ESequentialMode.eSequentialStack:
					return "between stacks";
				default:
					return "";
			}
		}

		/// <summary>
		/// Eventhandler für ToolBarButtonevents
		/// </summary>
		private void m_ToolBarSettings_ButtonClick(object sender, EventArgs e)
		{	
			// The cast assumes the toolbar raises clicks with ToolBarBtnClickEventArgs. The
			// clicked button's Tag picks the action: the string Plus, the string Minus, or
			// otherwise a 1-based setting number.
			LMSToolBar.ToolBarBtnClickEventArgs ty = (LMSToolBar.ToolBarBtnClickEventArgs)e;
		
			if(ty.Button.Tag.ToString() == "Plus")
			{
				// Sporadisch wird bei mehreren Plus-Btn-Klicks nach einander mehrfache Verarbeitung dieses
				// Chain-Code - auch mit enabled Plus-Btn trotz Max-Sequenz-Anzahl erreicht.
				
				ty.Button.Enabled = false; // Workarround - does not help

				int iSeqCount;
				int iMaxSeqCount;
				ESequentialMode eMode;
						
				//Add new Sequential
				eMode = (ESequentialMode)(int)HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.SequentialMode.Get();
				// The server's line-by-line limit applies only in line mode, and every other mode
				// is capped at 32. For example, in frame mode with 32 settings, 32 < 32 is false,
				// so the message box reports the limit and no setting is created.
				iMaxSeqCount = (int)HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.SequenceLineByLineCountLimit.Get();
				if(eMode != ESequentialMode.eSequentialLine) iMaxSeqCount = 32;
				iSeqCount = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Count;
				if(iSeqCount < iMaxSeqCount)
				{
					try
					{
						// Creates a setting in the current block. DoSync is given the CountEntry
						// node and 1000*2 along with the command. Exceptions are only traced, and
						// the Plus button is re-enabled below in either case.
						LMSCommand.DoSync(
							new Command_ATL_Setting_Create()
							{
								BlockID = (uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get()
							},
							HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.CountEntry,1000*2);		

					}
					catch (Exception ex)
					{
						SoftwarePatterns.DebugTracer dt = new SoftwarePatterns.DebugTracer();
						dt.Write(ex);
						dt.Trace();
					}
				}
				else
				{						
					RALVONOMessageBox.Show(String.Format("Sequential {0} is only possible with max. {1} sequences!",
						GetSequentialModeString(eMode),iMaxSeqCount.ToString()));
				}
				// Reached on both the created and the rejected path, so Plus is re-enabled in
				// both.
				ty.Button.Enabled = true; // Workarround against asynchonous handing of buttons - does not help
				return;
			}
			else if(ty.Button.Tag.ToString() == "Minus")
			{
				//Remove last Sequential
				DeleteSequence((uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSetting.SettingID.Get());
				// Minus has deleted the setting the CurrentSetting node names, which need not be
				// the last in the block.
				return;
			}
			else// Sequenz-Btn mit Info "Scan n"
			{
				// Only a button that is checked after the click leads to activation. Its tag N
				// maps to index N-1 in the current block, and a tag beyond the block's count does
				// nothing.
				if (ty.Button.CheckState)
				{
					int iButtonTagIndex;
					int iCount;

					iButtonTagIndex = Convert.ToInt32(ty.Button.Tag);
					iCount = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Count;

					//Nothing to do!!!
					if( (iButtonTagIndex - 1) >= iCount) return;
				
					// The setting at that index supplies the SettingID for the activate command.
					// SelectCurrentSetting moves the check mark when the SettingID node reports a
					// change.
					ServerStateNode_ATL_SettingInfo Setting = (ServerStateNode_ATL_SettingInfo)
						HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock[iButtonTagIndex-1];
					
					Command_ATL_Setting_Activate cmdActivateSetting = new Command_ATL_Setting_Activate()
					{
						BlockID = (uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get(),
						SettingID = (uint)Setting.SettingID.Get()
					};
				
					cmdActivateSetting.Do();
				}
			}

		}
		
		/// <summary>
		/// Eventhandler zum Verschieben einer Sequence vor/vor
		/// </summary>
		private void OnSequenceMoveTo(object sender, EventArgs e)
		{
			// The menu command's Tag is copied from a setting button, so it is a 1-based setting
			// number. The dialog works with 1-based positions and the command with 0-based
			// indices. For example, moving scan 3 to position 1 sends OldIndex 2 and NewIndex 0.
			int iOldIndex, iNewIndex;

			MenuCommand menuCommand = (MenuCommand)sender;
			
			iOldIndex = Convert.ToInt32(menuCommand.Tag)-1;
			
			FormMoveFluorochrom formMove = new FormMoveFluorochrom();
			formMove.CurrentPosition = iOldIndex+1;
			// The dialog's ChannelCount is set to the number of settings in the block, which sets
			// the range of positions it offers.
			formMove.ChannelCount    = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Count;
			formMove.Text			 = "Move Sequence To";

			if(formMove.ShowDialog()==DialogResult.OK) 
			{
				Command_ATL_Setting_MoveSequence cmdMoveSeq = new Command_ATL_Setting_MoveSequence()
				{
					BlockID = (uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get(),
					OldIndex = iOldIndex,
					NewIndex = (formMove.NewPosition-1)
				};
				
				cmdMoveSeq.Do();
			}
		}

		/// <summary>
		/// Eventhandler zum löschen einer Sequence
		/// </summary>
		private void OnSequenceDelete(object sender, EventArgs e)
		{
			MenuCommand menuCommand = (MenuCommand)sender;
			// Converts the 1-based tag to a block index, so the SettingID that DeleteSequence
			// needs can be looked up.
			int iSettingIndex = Convert.ToInt32(menuCommand.Tag)-1;
			
			ServerStateNode_ATL_SettingInfo settingNode	= (ServerStateNode_ATL_SettingInfo)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock[iSettingIndex];
			DeleteSequence((uint)settingNode.SettingID.Get());
		}

		/// <summary>
		/// Minus and the context menu both delete through this method, which always targets the
		/// current block's BlockID.
		/// </summary>
		private void DeleteSequence(uint settingID)
		{
			Command_ATL_Setting_Delete cmdDeleteSeq = new Command_ATL_Setting_Delete()
			{
				BlockID = (uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get(),
				SettingID = settingID
			};
			cmdDeleteSeq.Do();
		}

		/// <summary>
		/// Eventhandler für Radiobuttons
		/// </summary>
		private void SequentialModeRadiosChanged(object sender, EventArgs e)
		{
			// CheckedChanged fires for the radio being unchecked as well as the one being checked,
			// and only the checked one goes on. The node is written only when the mode differs, so
			// checking a radio in InitSequentialModeControls does not write back the value just
			// read. Exceptions, including a bad Tag unbox, are traced and ignored.
			try
			{
				LMSRadioButton radioButton = (LMSRadioButton)sender;

				if (radioButton != null && radioButton.Tag != null && radioButton.Checked == true)
				{
					ESequentialMode Mode = (ESequentialMode)HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.SequentialMode.Get();
					ESequentialMode NewMode = (ESequentialMode)radioButton.Tag;

					if (Mode != NewMode)
					{
						HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.SequentialMode.Set((int)NewMode);
						m_Observer.Update();
					}
				}
			}
			catch (Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
			}
		}

		/// <summary>
		/// Positioniere alle Controls im umgebenden Container (Panel)
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			// Centres the toolbar at y 25 and stacks the radios 2 pixels apart below it. Load and
			// Save sit 10 pixels from the right edge, level with the Lines and Frames radios.
			// Load's size is set before its Width gives the shared left edge. For example, a width
			// of 400 puts both buttons at x 290.
			base.OnResize(e);
			
			//Toolbar
			m_ToolBarSettings.Location	= new Point((Width - m_ToolBarSettings.Width)/2, 25);
			
			//Line by Line
			m_RButtonLines.Location		= new Point(10, m_ToolBarSettings.Bottom + 10);
			m_RButtonLines.Size			= new Size(150, 25);

			//Frame by Frame
			m_RButtonFrames.Location	= new Point(10, m_RButtonLines.Bottom + 2);
			m_RButtonFrames.Size		= new Size(150, 25);

			//Stack by Stack
			m_RButtonStacks.Location	= new Point(10, m_RButtonFrames.Bottom + 2);
			m_RButtonStacks.Size		= new Size(150, 25);

			//Load button
			m_ButtonLoad.Size			= new Size(100, 25);

			//Save button
			m_ButtonSave.Size			= new Size(100, 25);

			//Calculate position of Load and Save buttons
			int iLoadSaveBtnLeft;

			//Now position     
			iLoadSaveBtnLeft		= Width - (m_ButtonLoad.Width + 10);
			m_ButtonLoad.Location	= new Point(iLoadSaveBtnLeft, m_RButtonLines.Top+1);
			m_ButtonSave.Location	= new Point(iLoadSaveBtnLeft, m_RButtonFrames.Top+1);
		}

		#region Controls

		protected void InitControl()
		{
			Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleSequentialScan_Caption");
			Name = "ModuleSequentialScan";
			m_Bitmap_Chain = ResLibrary.ResObj.Instance.GetBitmap("ID_Bitmap_Chain");
		}

		/// <summary>
		/// Order matters here. The toolbar must exist before the radios, whose positions use its
		/// Bottom, and the radios must exist before InitSequentialModeControls enables and checks
		/// them. UpdateSequentialToolBar then replaces the placeholder buttons if the block holds
		/// anything other than one setting.
		/// </summary>
		protected void CreateControls()
		{
			CreateSequentialToolBar();
			CreateSequentialModeControls();
			InitSequentialModeControls();

			UpdateSequentialToolBar();
		}

		#region SequentialScan ToolBar
		/// <summary>
		/// Builds a placeholder toolbar for a block with one setting: a disabled Minus, a checked
		/// "scan 1" with integer tag 1, and Plus. Columns is 6, and Rows and m_Rows both start at
		/// 1, so SetPositionOfToolBar measures later row changes from one row.
		/// </summary>
		protected void CreateSequentialToolBar()
		{
            ToolBarBtn tbbMinus = new ToolBarBtn();
            ToolBarBtn tbbMain = new ToolBarBtn();
            ToolBarBtn tbbPlus = new ToolBarBtn();

			//Create ToolBar
			m_ToolBarSettings				= new LMSToolBar();
			m_ToolBarSettings.Name			= "m_ToolBarSettings";
			m_ToolBarSettings.Buttons.AddRange(new ToolBarBtn[]{tbbMinus,tbbMain,tbbPlus});
			m_ToolBarSettings.Controls.AddRange(new ToolBarBtn[]{tbbMinus,tbbMain,tbbPlus});
			m_ToolBarSettings.Font          = FontHelper.GetUnivers57Font(9f,FontStyle.Bold);
			// Its height of 37 matches the per-row height SetPositionOfToolBar uses.
			m_ToolBarSettings.Size			= new Size(215, 37); //2 Buttonwidth+2
			m_ToolBarSettings.Location		= new Point((Width - m_ToolBarSettings.Width)/2, 25);
			m_ToolBarSettings.Rows          = m_Rows = 1;
			m_ToolBarSettings.Columns		= 6;
			m_ToolBarSettings.ButtonClick += new EventHandler(m_ToolBarSettings_ButtonClick);

			tbbMinus.Style					= ToolBarBtnStyle.PushButton;
			tbbMinus.Font					= FontHelper.GetUnivers57Font(18,FontStyle.Bold);
			tbbMinus.Text					= "-";
			tbbMinus.Index					= 0;
			tbbMinus.Tag					= "Minus";
			tbbMinus.Enabled				= false;

			tbbMain.Style					= ToolBarBtnStyle.CheckButton;
			tbbMain.Text					= "scan\n   1";
			tbbMain.Index					= 1;
			tbbMain.Tag						= 1;
			tbbMain.CheckState				= true;

			tbbPlus.Style					= ToolBarBtnStyle.PushButton;
			tbbPlus.Font					= FontHelper.GetUnivers57Font(18,FontStyle.Bold);
			tbbPlus.Text					= "+";
			tbbPlus.Index					= 5;
			tbbPlus.Tag						= "Plus";

			//Add Controls
			Controls.Add(m_ToolBarSettings);
		}
	
		#endregion

		#region Sequential Mode

		/// <summary>
		/// Creates the three radios and the Load and Save buttons, each with its own
		/// ScanDependentEnabler. The positions here use 10-pixel gaps, and OnResize later lays them
		/// out again with 2-pixel gaps and moves Load and Save to the right edge.
		/// </summary>
		protected void CreateSequentialModeControls()
		{
			// m_RButtonLines ...
			m_RButtonLines						= new LMSRadioButton();
			m_RButtonLines.Name					= "m_RButtonLines";
			m_RButtonLines.Anchor				= AnchorStyles.Left | AnchorStyles.Top;
			m_RButtonLines.Location				= new Point(10, m_ToolBarSettings.Bottom + 10);
			m_RButtonLines.Size					= new Size(150, 25);
			m_RButtonLines.Text					= ResLibrary.ResObj.Instance.GetString("ID_ModuleSequentialScan_BetweenLines");
			m_RButtonLines.Tag					= ESequentialMode.eSequentialLine;
			m_RButtonLines.CheckedChanged		+= new EventHandler(SequentialModeRadiosChanged);
			m_Enabler1							= new ScanDependentEnabler( m_RButtonLines );

			// m_RButtonFrames...
			m_RButtonFrames						= new LMSRadioButton();
			m_RButtonFrames.Name				= "m_RButtonFrames";
			m_RButtonFrames.Anchor				= AnchorStyles.Left | AnchorStyles.Top;
			m_RButtonFrames.Location			= new Point(10, m_RButtonLines.Bottom + 10);
			m_RButtonFrames.Size				= new Size(150, 25);
			m_RButtonFrames.Text				= ResLibrary.ResObj.Instance.GetString("ID_ModuleSequentialScan_BetweenFrames");
			m_RButtonFrames.Tag					= ESequentialMode.eSequentialFrame;
			m_RButtonFrames.CheckedChanged		+= new EventHandler(SequentialModeRadiosChanged);
			m_Enabler2							= new ScanDependentEnabler( m_RButtonFrames );

			// m_RButtonStacks...
			m_RButtonStacks						= new LMSRadioButton();
			m_RButtonStacks.Name				= "m_RButtonStacks";       
			m_RButtonStacks.Anchor				= AnchorStyles.Left | AnchorStyles.Top;
			m_RButtonStacks.Location			= new Point(10, m_RButtonFrames.Bottom + 10);
			m_RButtonStacks.Size				= new Size(150, 25);
			m_RButtonStacks.Text				= ResLibrary.ResObj.Instance.GetString("ID_ModuleSequentialScan_BetweenStacks");
			m_RButtonStacks.Tag					= ESequentialMode.eSequentialStack;
			m_RButtonStacks.CheckedChanged		+= new EventHandler(SequentialModeRadiosChanged);
			m_Enabler3							= new ScanDependentEnabler( m_RButtonStacks );


			// m_BtnLoad...
			m_ButtonLoad						= new LMSButton();
			m_ButtonLoad.BackColor				= System.Drawing.SystemColors.Control;
			m_ButtonLoad.CornerType				= RoundedCorner.All;
			m_ButtonLoad.FixAlignment			= true;
			m_ButtonLoad.FixButtonSize			= ButtonSize.MidSize; 
			m_ButtonLoad.Font					= FontHelper.DefaultFont;
			m_ButtonLoad.ForeColor				= System.Drawing.Color.FromArgb( ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)) );
			m_ButtonLoad.LMSContextMenu			= null;
			m_ButtonLoad.Location				= new Point(m_RButtonLines.Right + 2, m_RButtonLines.Top+1);
			m_ButtonLoad.Name					= "m_ButtonLoad";
			m_ButtonLoad.SecondTextLine			= "";
			m_ButtonLoad.Size					= new Size(100, 25);
			m_ButtonLoad.TabIndex				= 27;
			m_ButtonLoad.Text					= "Load";
			m_ButtonLoad.Valid					= false;
            m_ButtonLoad.Click += new EventHandler(m_ButtonLoad_Click);
            m_ButtonLoad.EnabledChanged += new EventHandler(m_ButtonLoad_EnabledChanged);
            m_Enabler4 = new ScanDependentEnabler(m_ButtonLoad);

			// m_BtnSave...
			m_ButtonSave						= new LMSButton();
			m_ButtonSave.BackColor				= System.Drawing.SystemColors.Control;
			m_ButtonSave.CornerType				= RoundedCorner.All;
			m_ButtonSave.FixAlignment			= true;
			m_ButtonSave.FixButtonSize			= ButtonSize.MidSize;
			m_ButtonSave.Font					= FontHelper.DefaultFont;
			m_ButtonSave.ForeColor				= System.Drawing.Color.FromArgb( ((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)) );
			m_ButtonSave.LMSContextMenu			= null;
			m_ButtonSave.Location				= new Point(m_RButtonFrames.Right + 2, m_RButtonFrames.Top+1);
			m_ButtonSave.Name					= "m_ButtonSave";
			m_ButtonSave.SecondTextLine			= "";
			m_ButtonSave.Size					= new Size(100, 25);
			m_ButtonSave.TabIndex				= 27;
			m_ButtonSave.Text					= "Save";
			m_ButtonSave.Valid					= false;
            m_ButtonSave.Click += new EventHandler(m_ButtonSave_Click);
            m_Enabler5 = new ScanDependentEnabler(m_ButtonSave);

			Controls.Add(m_RButtonLines);
			Controls.Add(m_RButtonFrames);
			Controls.Add(m_RButtonStacks);
			Controls.Add(m_ButtonLoad);
			Controls.Add(m_ButtonSave);
		}

		/// <summary>
		/// Move To is offered only when the block has more than one setting, and Delete is always
		/// offered. Both commands copy the button's Tag, so their handlers know which setting the
		/// menu belongs to. The count is read when the menu is built, and UpdateSequentialToolBar
		/// rebuilds all buttons whenever the count changes.
		/// </summary>
		protected void CreateContextMenu(ToolBarBtn btn)
		{
			RALVONOContextMenu contextMenu = new RALVONOContextMenu();
			MenuCommand menuCommand;
		  
			if(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Count > 1)
			{
				//1.Menue ----------
				menuCommand		    = new MenuCommand();
				menuCommand.Text    = ResLibrary.ResObj.Instance.GetString("ID_Fluorochrome_ContextMenu_MoveTo");
				menuCommand.Click  += new EventHandler(OnSequenceMoveTo);
				menuCommand.Tag     = btn.Tag;
				contextMenu.MenuCommands.Add(menuCommand);
			}

			//2.Menue ----------
			menuCommand = new MenuCommand();
			menuCommand.Text = ResLibrary.ResObj.Instance.GetString("ID_Fluorochrome_ContextMenu_Delete");
			menuCommand.Click += new EventHandler(OnSequenceDelete);
			menuCommand.Tag = btn.Tag;
			contextMenu.MenuCommands.Add(menuCommand);

			btn.LMSContextMenu = contextMenu;
		}
		#endregion

        /// <summary>
        /// Writes each enabled-state change of the Load button to the console.
        /// </summary>
        private void m_ButtonLoad_EnabledChanged(object sender, EventArgs e)
        {
            LMSButton button = (LMSButton)sender;
            System.Console.WriteLine("ModuleSequentialScan: Load Button Enabled State: {0}", button.Enabled);
        }

		/// <summary>
		/// Enables the radios from the capability flags alone and checks the one matching the
		/// current mode. A mode matching none leaves the checks unchanged. Setting
		/// m_RButtonLines.Enabled goes through m_RButtonLines_EnabledChanged, which may switch it
		/// off again. Checking a radio raises CheckedChanged, which finds the mode unchanged and
		/// writes nothing.
		/// </summary>
		protected void InitSequentialModeControls()
		{
			try
			{
				ESequentialMode esmMode     = (ESequentialMode)HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.SequentialMode.Get();
				m_RButtonLines.Enabled		= (bool)HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoSeqLineByLine.Get();
				m_RButtonFrames.Enabled		= (bool)HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoSeqFrameByFrame.Get();
				m_RButtonStacks.Enabled		= (bool)HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.CanDoSeqStackByStack.Get();
			
				if(esmMode == ESequentialMode.eSequentialLine) m_RButtonLines.Checked = true;
				if(esmMode == ESequentialMode.eSequentialFrame) m_RButtonFrames.Checked = true;
				if(esmMode == ESequentialMode.eSequentialStack) m_RButtonStacks.Checked = true;
			}
			catch (Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
			}
		}

		/// <summary>
		/// Increment sequence count
		/// </summary>
		protected void AddSequence()
		{			
			//Get count
			int sequences = (int)GUISubjectNode.Instance.Sequences.Get();
			
			//Set count and active sequence
			GUISubjectNode.Instance.Sequences.Set(++sequences);
			// The active index is zero-based, so after incrementing to n sequences the last one,
			// n-1, becomes active. For example, going from 2 to 3 selects index 2.
			GUISubjectNode.Instance.ActiveSequenceIndex.Set(sequences-1);
			m_Observer.Update();
			
			// Minus is enabled as soon as more than one sequence exists.
			if(sequences > 1)
			{
				// Switch On Minus Button
				foreach(ToolBarBtn btn in m_ToolBarSettings.Buttons)
				{
					if(btn.Tag.ToString() == "Minus")
					{
						btn.Enabled = true;
					}
				}			
			}
		}
		
		/// <summary>
		/// Decrement sequence count
		/// </summary>
		protected void RemoveSequence()
		{			
			//Get count
			int sequences = (int)GUISubjectNode.Instance.Sequences.Get();

			// The count never drops below 1. At 1 it stays 1 and the active index is set to 0.
			if(sequences > 1)
				GUISubjectNode.Instance.Sequences.Set(--sequences);
			
			//Set current sequence
			GUISubjectNode.Instance.ActiveSequenceIndex.Set(sequences-1);
			m_Observer.Update();			

			// Minus is disabled once one sequence or fewer remain.
			if(sequences <= 1)
			{				
				// Switch Off Minus Button
				foreach(ToolBarBtn btn in m_ToolBarSettings.Buttons)
				{
					if(btn.Tag.ToString() == "Minus")
					{
						btn.Enabled = false;
					}
				}
			}
		}

		protected void UpdateSequentialToolBar()
		{
			//Get Sequential Settings count
			int iSetupCount = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Count;
			int iBtnCount = iSetupCount + 2; //with minus/plus

			// Rebuilds only when the number of setting buttons (all buttons minus Minus and Plus)
			// differs from the block count. Both Minus and Plus must be present, because
			// GetIndexOfButton returns -1 otherwise. Their enabled states are carried over to the
			// new buttons.
			if(iSetupCount != (m_ToolBarSettings.Buttons.Count-2)) //-2 Ohne MinusPlus button
			{
				//Save current state of Plus and Minus Buttons
				ToolBarBtn btnMinus = m_ToolBarSettings.Buttons[GetIndexOfButton("Minus")];
				ToolBarBtn btnPlus = m_ToolBarSettings.Buttons[GetIndexOfButton("Plus")];
				bool bMinusEnabled = btnMinus.Enabled;
				bool bPlusEnabled = btnPlus.Enabled;

				//Dispose old toolbar buttons
				foreach(ToolBarBtn btn in m_ToolBarSettings.Buttons)
				{
					// The old buttons are disposed before the collection is cleared and refilled.
					btn.Dispose();
				}

				//Create new toolbar buttons
				m_ToolBarSettings.Buttons.Clear();
				ToolBarBtn[] Buttons = new ToolBarBtn[iBtnCount];
				int iButtonTagIndex=0;
				for(int i=0;i<iBtnCount;i++)
				{
					// With up to six buttons (four settings), Plus goes last. With more, Plus
					// stays at slot 5, the end of the first six-column row, and the setting
					// buttons continue after it. For example, six settings give eight buttons:
					// Minus, scan 1–4, Plus, scan 5, scan 6. Counting Minus is what makes the
					// setting numbers start at 1.
					if(iBtnCount <= 6)
					{
						if(i == 0)
						{
							Buttons[i] = new ToolBarBtn();
							Buttons[i].Style = ToolBarBtnStyle.PushButton;
							Buttons[i].Font = FontHelper.GetUnivers57Font(18,FontStyle.Bold);
							Buttons[i].Text = "-";
							Buttons[i].Tag = "Minus";
							Buttons[i].Enabled = bMinusEnabled;
							iButtonTagIndex++;
						}
						else if(i == (iBtnCount - 1))
						{
							Buttons[i] = new ToolBarBtn();
							Buttons[i].Style = ToolBarBtnStyle.PushButton;
							Buttons[i].Font = FontHelper.GetUnivers57Font(18,FontStyle.Bold);
							Buttons[i].Text = "+";
							Buttons[i].Tag = "Plus";
							Buttons[i].Enabled = bPlusEnabled;
						}
						else
						{ 
							Buttons[i] = new ToolBarBtn();
							Buttons[i].Style = ToolBarBtnStyle.CheckButton;
							Buttons[i].Text = "scan" + "\n" + "   " + iButtonTagIndex.ToString();
							Buttons[i].Tag = iButtonTagIndex;
							iButtonTagIndex++;
						 }
					}
					if(iBtnCount > 6)
					{
						if(i == 0)
						{
							Buttons[i] = new ToolBarBtn();
							Buttons[i].Style = ToolBarBtnStyle.PushButton;
							Buttons[i].Font = FontHelper.GetUnivers57Font(18,FontStyle.Bold);
							Buttons[i].Text = "-";
							Buttons[i].Tag = "Minus";
							Buttons[i].Enabled = bMinusEnabled;
							iButtonTagIndex++;
						}
						else if(i == 5)
						{
							Buttons[i] = new ToolBarBtn();
							Buttons[i].Style = ToolBarBtnStyle.PushButton;
							Buttons[i].Font = FontHelper.GetUnivers57Font(18,FontStyle.Bold);
							Buttons[i].Text = "+";
							Buttons[i].Tag = "Plus";
							Buttons[i].Enabled = bPlusEnabled;
						}
						else
						{ 
							Buttons[i] = new ToolBarBtn();
							Buttons[i].Style = ToolBarBtnStyle.CheckButton;
							Buttons[i].Text = "scan" + "\n" + "   " + iButtonTagIndex.ToString();
							Buttons[i].Tag = iButtonTagIndex;
							iButtonTagIndex++;
						 }
					}
					//Add context menu
					if(Buttons[i].Tag.ToString() != "Plus" && Buttons[i].Tag.ToString() != "Minus")
						CreateContextMenu(Buttons[i]);
				}

				//ToolBar Add Signal/Plus/Minus Button
				m_ToolBarSettings.Buttons.AddRange(Buttons);
				m_ToolBarSettings.Columns = 6;
				m_ToolBarSettings.Rows = 1;
				
				// Minus and Plus are re-evaluated from the new count, the current setting is
				// checked, and then the toolbar is re-centred and the panel height adjusted to its
				// Rows.
				CheckStateOfPlusMinusButtons();
				SelectCurrentSetting();
				SetPositionOfToolBar();
			}
		}

		/// <summary>
		/// Returns the position of the first button whose tag, as a string, equals sTag, or -1 if
		/// none matches.
		/// </summary>
		private int GetIndexOfButton(string sTag)
		{
			int iIndex=-1;
			for(int i=0;i<m_ToolBarSettings.Buttons.Count;i++)
			{
				ToolBarBtn btn = m_ToolBarSettings.Buttons[i];					
				if(btn.Tag.ToString() == sTag)
				{
					iIndex = i;
					break;
				}					
			}
			return iIndex;
		}

		private void SetPositionOfToolBar()
		{
			//Position of toolbar: center it
			m_ToolBarSettings.Location = new Point((Width - m_ToolBarSettings.Width)/2,m_ToolBarSettings.Location.Y);	
			// The toolbar is 37 pixels high per row. The panel's extended height changes by the
			// row difference, so going from 1 row to 2 with ExtendedHeight 150 gives 187.
			m_ToolBarSettings.Size = new Size(m_ToolBarSettings.Size.Width,m_ToolBarSettings.Rows*37);

			int iExtendHeight = ExtendedHeight+((m_ToolBarSettings.Rows-m_Rows)*37);
			m_Rows = m_ToolBarSettings.Rows;
			
			// An extended panel takes the new height at once and raises its size event. Otherwise
			// only ExtendedHeight is stored.
			if(ExtendedHeight!=iExtendHeight)
			{
				if (PanelState == ControlPanelState.Extended)
				{
					Height = iExtendHeight;
					SendSizeChangedEvent();
				}
				else 
				{
					ExtendedHeight = iExtendHeight;
				}				
			}
		}

		/// <summary>
		/// Plus is enabled in both branches. Minus is enabled only while the block holds more than
		/// one setting, so it is unavailable when a single setting remains.
		/// </summary>
		private void CheckStateOfPlusMinusButtons()
		{
			int iSetupCount = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Count;

			if(iSetupCount > 1) //Add Minus Button
			{
				foreach(ToolBarBtn btn in m_ToolBarSettings.Buttons)
				{
					if(btn.Tag.ToString() == "Minus")
					{
						btn.Enabled	= true;
					}
					if(btn.Tag.ToString() == "Plus")
					{
						btn.Enabled	= true;
					}
				}
			}
			else // Remove Minus Button
			{
				foreach(ToolBarBtn btn in m_ToolBarSettings.Buttons)
				{
					if(btn.Tag.ToString() == "Minus")
					{
						btn.Enabled	= false;
					}
					if(btn.Tag.ToString() == "Plus")
					{
						btn.Enabled	= true;
					}
				}			
			}
		}

		/// <summary>
		/// Finds the 0-based position of the current SettingID in the block, or 0 if it is absent,
		/// and the last match wins. The button whose 1-based tag equals that position plus one is
		/// checked and all other setting buttons are unchecked. For example, if the current setting
		/// is third, "scan 3" is checked.
		/// </summary>
		private void SelectCurrentSetting()
		{
			uint uiCurrentSetting_ID;
			int iSelectIndex=0, iTempIndex=0;
			uint Setting_ID;

			//Get current setting ID
			uiCurrentSetting_ID = (uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSetting.SettingID.Get();
			foreach(ServerStateNode_ATL_SettingInfo Setup in HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock)
			{
				Setting_ID = (uint)Setup.SettingID.Get();
				if(Setting_ID == uiCurrentSetting_ID)
				{
					iSelectIndex = iTempIndex;
				}
				iTempIndex++;
			}
			
			foreach(ToolBarBtn btn in m_ToolBarSettings.Buttons)
			{					
				if(btn.Tag.ToString() != "Plus" && btn.Tag.ToString() != "Minus")
				{
					if(((Convert.ToInt32(btn.Tag))-1) == iSelectIndex) 
					{
						btn.CheckState = true;
					}
					else
					{
						btn.CheckState = false;
					}
				}
			}
		}

		/// <summary>
		/// When idle/prepare changes are forbidden, line mode disables only Minus and Plus, so the
		/// setting buttons can still be clicked. Other modes disable the whole toolbar. When
		/// changes are allowed, the toolbar is enabled and Minus and Plus are set again from the
		/// settings count.
		/// </summary>
		private void SetEnableStateOfToolBarButtons()
		{			
			ESequentialMode esmMode 		= (ESequentialMode)HWServerConnection.ServerStateNode_Root.Instance.Confocal.ScanningParameter.SequentialMode.Get();
			bool bChangeOnIdleOrPrepareState= (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.CanDoChangeOnIdleOrPrepare.Get();
			bool bChangeOnLiveState			= (bool)HWServerConnection.ServerStateNode_Root.Instance.Acquire.CanDoChangeOnLive.Get();					

			if(!bChangeOnIdleOrPrepareState) //Button - und -
			{
                if (esmMode == ESequentialMode.eSequentialLine)
                {
                    ToolBarBtn btnMinus = m_ToolBarSettings.Buttons[GetIndexOfButton("Minus")];
                    ToolBarBtn btnPlus = m_ToolBarSettings.Buttons[GetIndexOfButton("Plus")];

                    btnMinus.Enabled = bChangeOnIdleOrPrepareState ? bChangeOnLiveState : false;
                    btnPlus.Enabled = bChangeOnIdleOrPrepareState ? bChangeOnLiveState : false;
                }
                else
                {
                    m_ToolBarSettings.Enabled = bChangeOnIdleOrPrepareState ? bChangeOnLiveState : false;
                }
			}
			else
			{
                m_ToolBarSettings.Enabled = true;
                CheckStateOfPlusMinusButtons();
			}
		}

		#region Event Handler & predefined functions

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
			// The main frame shows a wait cursor while the load command runs. Nothing in this
			// method updates the panel's controls.
			MainFrame.Instance.Cursor = Cursors.WaitCursor;
			GUISubject.Commands.Command_CommandsSequentialScan_Load cmdLoadFile = new GUISubject.Commands.Command_CommandsSequentialScan_Load();
			cmdLoadFile.Do();
			MainFrame.Instance.Cursor = Cursors.Default;
		}

		private void SaveSequentialSettings()
		{
			// Runs the save command without changing the cursor.
			GUISubject.Commands.Command_CommandsSequentialScan_Save cmdSaveFile = new GUISubject.Commands.Command_CommandsSequentialScan_Save();
			cmdSaveFile.Do();
		}
		#endregion

		#endregion

	}
}
