/*
 * Shows and controls one laser's state, held in a server state node chosen by the laser type
 * passed to the constructor. The constructor finds that node, registers an observer on its
 * entries, builds the controls from the node's limits and fills them, and OnUpdateObserver then
 * refreshes only the parts whose observed entries changed. User actions write back into the node
 * and push an update: the wavelength is sent when Tune is pressed, the shutter follows how long
 * its button is held, and the GDD curve and fine-tuning steps go through the combo box and
 * toolbar. TargetWavelength is shared by the slider, the numeric box and Tune. Outside the free
 * version, a two-second timer also watches the server message for a communication break.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;
using SoftwarePatterns;
using HWServerConnection;
using GUISubject;

namespace LASLife.Modules
{
	public class ModuleLaserMPdialog : VelmeTro.GUI.LMSForm
	{
		/// <summary>
		/// Receives change notices for the laser entries registered in Register and for the laser
		/// list count; disposed together with the form.
		/// </summary>
		private SoftwarePatterns.IObserver m_Observer = null;

        private VelmeTro.GUI.RALVONOFrameLabel ralvonoFrameLabelCurrLaser;
		private VelmeTro.GUI.LMSCheckBox ralvonoCheckBoxExtSync;
		private VelmeTro.GUI.LMSLabel ralvonoLabelPulsing;
		private VelmeTro.GUI.LMSLabel ralvonoLabelPowerStatus;
		private VelmeTro.GUI.LMSLabel ralvonoLabelWaveLengthMax;
		private VelmeTro.GUI.LMSLabel ralvonoLabelWaveLengthMin;
		private VelmeTro.GUI.LMSNumericUpDown ralvonoNumericUpDownWaveLength;
		private VelmeTro.GUI.RALVONOTrackBar ralvonoTrackBarWavelength;
		private VelmeTro.GUI.RALVONOFrameLabel ralvonoFrameLabelAdjust;
		private VelmeTro.GUI.LMSButton ralvonoBtnApplyWL;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private VelmeTro.GUI.LMSLabel ralvonoLabelEmission;
		private VelmeTro.GUI.LMSStateInfoControl m_ButtonShutter;
		/// <summary>
		/// Laser type to look up; it is compared against each node's LaserType and against the
		/// qualifiers in SetShutterText.
		/// </summary>
		private int m_nLaserType = 0;
		/// <summary>
		/// Static, so IsOpen reads one flag shared by every instance of this dialog.
		/// </summary>
		private static bool m_IsOpen = false;
		/// <summary>
		/// Wavelength picked in the slider or numeric box and not yet sent; Tune writes it to the
		/// node.
		/// </summary>
		private int TargetWavelength;
		private bool m_bComPortReady = true;
		private bool m_bIsPulsing = false;
		private bool m_bPowerState;
		/// <summary>
		/// True only between a MouseDown on a closed shutter and the next MouseUp; it tells a long
		/// press from other clicks.
		/// </summary>
		private bool m_bTimerRunning = false;
		/// <summary>
		/// Text shown in the red COM label when the link is lost; the tick handler compares against
		/// it so it disables the controls only once.
		/// </summary>
		private string m_sCommunication = "Laser not connected!";
		/// <summary>
		/// Stays null when no laser node has a matching type; most methods check for that before
		/// reading it.
		/// </summary>
		private HWServerConnection.ServerStateNode_Laser m_LaserNode;
        /// <summary>
        /// Times how long the shutter button is held.
        /// </summary>
        private SoftwarePatterns.HiResTimer m_Timer;
        private VelmeTro.GUI.RALVONOFrameLabel ralvonoFrameLabelCurrValue;
        private VelmeTro.GUI.LMSLabel ralvonoLabelWave;
		private VelmeTro.GUI.LMSLabel ralvonoLabel3;
		private VelmeTro.GUI.LMSLabel ralvonoLabelWaveValue;
		private VelmeTro.GUI.LMSLabel ralvonoLabelPower;
		private VelmeTro.GUI.LMSLabel ralvonoLabelMode;
		private VelmeTro.GUI.LMSLabel ralvonoLabelShutter;
        private VelmeTro.GUI.LMSLabel ralvonoLabelShutterValue;
        private VelmeTro.GUI.LMSLabel ralvonoLabelPowerCurrentValue;
		private VelmeTro.GUI.LMSLabel ralvonoLabelPowerUnit;
		private VelmeTro.GUI.LMSLabel ralvonoLabelWaveUnit;
		private VelmeTro.GUI.LMSLabel ralvonoLabelComPort;
		private System.Windows.Forms.Timer tRequestServerInterface;
		private VelmeTro.GUI.RALVONOFrameLabel ralvonoFrameLabelGDD;
		private VelmeTro.GUI.LMSLabel ralvonoLabelGDDCurve;
		private VelmeTro.GUI.LMSComboBox ralvonoGDDCurveComboBox;
		private VelmeTro.GUI.LMSToolBar ralvonoToolBarGDDFineTuning;
		private VelmeTro.GUI.LMSLabel ralvonoLabelGDDFineTuning;
		private VelmeTro.GUI.LMSLabel ralvonoLabelGDDFineTuningStatus;

		

		/// <summary>
		/// The node must be found before InitializeComponent runs, because the designer code reads
		/// its WavelengthMin/Max and TargetWavelength to set the numeric box bounds and the first
		/// slider and numeric values.
		/// </summary>
		public ModuleLaserMPdialog( int LaserType)
		{
			m_nLaserType = LaserType;
			m_Timer = new HiResTimer();

            m_Observer = SubjectManager.CreateObserver( "ModuleLaserMPdialog" );
            m_Observer.UpdateEvent += new ObserverUpdateHandler( OnUpdateObserver );
			// Also watches the laser list's count entry, so the observer is notified when lasers
			// are added or removed.
			m_Observer.Register( ( ( ( ServerStateNode_Root.Instance ).Confocal ).LaserList as SubjectNodeArray ).CountEntry );

			GetServerNodeLaser();
            Register();

			// Starts from the laser's current wavelength when it lies inside its range; for
			// example, with a range of 680 to 1080 and a reported 1200, the target starts at 680.
			if(IsMPWavelengthValid())
			{
				TargetWavelength = m_LaserNode.Wavelength.Value;
			}
			else
			{
				TargetWavelength = m_LaserNode.WavelengthMin.Value;
			}
			
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// These run after InitializeComponent because they overwrite designer defaults: the
			// title, shutter text, slider range and enabled states. The COM check comes last so it
			// wins over InitControls.
			SetShutterText();
			InitControls();
			InitModule();
			DisableControlsIfComPortLost();

			ralvonoGDDCurveComboBox.DropDown +=new EventHandler(ralvonoGDDCurveComboBox_DropDown);
			ralvonoGDDCurveComboBox.DropDownClose +=new EventHandler(ralvonoGDDCurveComboBox_DropDownClose);

			tRequestServerInterface = new System.Windows.Forms.Timer();

            // The polling timer is created in every case but only started and wired outside the
            // free version.
            if ( !CommonDataStructures.License.LicenseHelper.IsFreeVersion )
            {
                tRequestServerInterface.Tick += new System.EventHandler( tRequestServerInterface_Tick );
                tRequestServerInterface.Interval = 2000;
                tRequestServerInterface.Start();
            }
            
		}

		/// <summary>
		/// TopMost is cleared while the GDD curve list is open and set back when it closes.
		/// </summary>
		private void ralvonoGDDCurveComboBox_DropDownClose(object sender, EventArgs e)
		{
			TopMost = true;
		}

		private void ralvonoGDDCurveComboBox_DropDown(object sender, EventArgs e)
		{
			TopMost = false;
		}

        /// <summary>
        /// Registers each laser entry that OnUpdateObserver or the Init methods read; an entry left
        /// out here never reports a change.
        /// </summary>
        private void Register()
		{
			if( m_LaserNode != null )
			{
				m_Observer.Register( m_LaserNode.OutputPower );
                m_Observer.Register( m_LaserNode.OutputPowerUnit );
                m_Observer.Register( m_LaserNode.Wavelength );
				m_Observer.Register( m_LaserNode.WavelengthMax );
				m_Observer.Register( m_LaserNode.WavelengthMin );
				m_Observer.Register( m_LaserNode.ShutterState );
				m_Observer.Register( m_LaserNode.PowerState );
				m_Observer.Register( m_LaserNode.IsPulsing );
				m_Observer.Register( m_LaserNode.IsComPortReady );
				m_Observer.Register( m_LaserNode.ExtSynchronisation );
				m_Observer.Register( m_LaserNode.ActiveGDDCurve );
				m_Observer.Register( m_LaserNode.GDDFineTuningStatus );
				m_Observer.Register( m_LaserNode.CanDoPrechirp );
			}			
		}

		private void InitModule()
		{
			this.Name = "ModuleLaserMPdialog";
			// A help click stores this form's Name as the help ID and pushes an observer update.
			HelpIcon = true;
			HelpClicked += new EventHandler( OnHelpClicked );
		}

		private void OnHelpClicked( object sender, System.EventArgs e )
		{
            GUISubject.GUISubjectNode.Instance.HelpID.Set( this.Name );
			m_Observer.Update();
		}

		public static bool IsOpen
		{
			get
			{
				return m_IsOpen;
			}
		}

		/// <summary>
		/// Stops the polling timer before the base dispose so no tick runs against disposed
		/// controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( m_Observer != null )
			{
				m_Observer.Dispose();
			}
			m_IsOpen = false;

			tRequestServerInterface.Stop();

			base.Dispose( disposing );
		}
		
		/// <summary>
		/// The change flags are read only when a laser node exists; with none, every flag stays
		/// false and nothing is redrawn.
		/// </summary>
		private void OnUpdateObserver( object sender, System.EventArgs e )
		{
			bool isPulsingHasChanged = false;
			bool isPowerStateHasChanged = false;
			bool isOutputPowerHasChanged = false;
			bool isWLHasChanged = false;
			bool isShutterStateHasChanged = false;
			bool isComPortStateHasChanged = false;
			bool isActiveGDDCurveHasChanged = false;
			bool isGDDFineTuningStatusHasChanged = false;
			bool isCanDoPrechirpHasChanged = false;

			if ( m_LaserNode != null )
			{
				isOutputPowerHasChanged = m_Observer.HasEntryChanged( m_LaserNode.OutputPower );
				isPulsingHasChanged = m_Observer.HasEntryChanged( m_LaserNode.IsPulsing );
				isPowerStateHasChanged = m_Observer.HasEntryChanged( m_LaserNode.PowerState );
				isShutterStateHasChanged = m_Observer.HasEntryChanged( m_LaserNode.ShutterState );
				isWLHasChanged = m_Observer.HasEntryChanged( m_LaserNode.Wavelength );
				isComPortStateHasChanged = m_Observer.HasEntryChanged( m_LaserNode.IsComPortReady );
				isActiveGDDCurveHasChanged = m_Observer.HasEntryChanged( m_LaserNode.ActiveGDDCurve );
				isGDDFineTuningStatusHasChanged = m_Observer.HasEntryChanged( m_LaserNode.GDDFineTuningStatus );
				isCanDoPrechirpHasChanged = m_Observer.HasEntryChanged( m_LaserNode.CanDoPrechirp );

                // Re-enables or disables the input controls when the port state flips; this is
                // also the only path that clears the tick handler's lost-link text.
                if (isComPortStateHasChanged)
                {
                    DisableControlsIfComPortLost();
                }

				// Selects the combo item whose ID equals the node's active curve; if no item
				// matches, the selection is left unchanged.
				if (isActiveGDDCurveHasChanged)
				{
					// Set combobox to new active GDD curve
					for (int i = 0; i < ralvonoGDDCurveComboBox.Items.Count; i++)
					{
						ComboItem currentItem = (ComboItem)ralvonoGDDCurveComboBox.Items[i];
						if (System.Convert.ToInt32(currentItem.ID) == (int)m_LaserNode.ActiveGDDCurve.Get())
						{
							ralvonoGDDCurveComboBox.SelectedIndex = i;
						}
					}
				}

				if (isGDDFineTuningStatusHasChanged)
				{
					UpdateGDDFineTuningToolBar();
				}
			}
			if ( isPulsingHasChanged )
			{
				UpdatePulsingControl();
			}
			// Power, output, shutter and pulsing changes all redraw through UpdateControls, which
			// also refreshes the power and shutter displays.
			if ( isPowerStateHasChanged ||
				isOutputPowerHasChanged ||
				isShutterStateHasChanged ||
				isPulsingHasChanged
				)
			{
				UpdateControls();
			}
			if( isWLHasChanged )
			{
				UpdateControls();
			}

			if (isCanDoPrechirpHasChanged)
			{
				UpdateGDDState();
			}
		}

		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ModuleLaserMPdialog));
            this.ralvonoFrameLabelCurrLaser = new VelmeTro.GUI.RALVONOFrameLabel();
            this.ralvonoLabelShutterValue = new VelmeTro.GUI.LMSLabel();
            this.ralvonoLabelShutter = new VelmeTro.GUI.LMSLabel();
            this.ralvonoLabelMode = new VelmeTro.GUI.LMSLabel();
            this.ralvonoLabelPower = new VelmeTro.GUI.LMSLabel();
            this.ralvonoLabelEmission = new VelmeTro.GUI.LMSLabel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.ralvonoLabelPowerStatus = new VelmeTro.GUI.LMSLabel();
            this.ralvonoLabelPulsing = new VelmeTro.GUI.LMSLabel();
            this.ralvonoCheckBoxExtSync = new VelmeTro.GUI.LMSCheckBox();
            this.ralvonoLabelWaveLengthMax = new VelmeTro.GUI.LMSLabel();
            this.ralvonoLabelWaveLengthMin = new VelmeTro.GUI.LMSLabel();
            this.ralvonoNumericUpDownWaveLength = new VelmeTro.GUI.LMSNumericUpDown();
            this.ralvonoTrackBarWavelength = new VelmeTro.GUI.RALVONOTrackBar();
            this.ralvonoFrameLabelAdjust = new VelmeTro.GUI.RALVONOFrameLabel();
            this.ralvonoBtnApplyWL = new VelmeTro.GUI.LMSButton();
            this.m_ButtonShutter = new VelmeTro.GUI.LMSStateInfoControl();
            this.ralvonoFrameLabelCurrValue = new VelmeTro.GUI.RALVONOFrameLabel();
            this.ralvonoFrameLabelGDD = new VelmeTro.GUI.RALVONOFrameLabel();
            this.ralvonoLabelWaveUnit = new VelmeTro.GUI.LMSLabel();
            this.ralvonoLabelWaveValue = new VelmeTro.GUI.LMSLabel();
            this.ralvonoLabelPowerUnit = new VelmeTro.GUI.LMSLabel();
            this.ralvonoLabelPowerCurrentValue = new VelmeTro.GUI.LMSLabel();
            this.ralvonoGDDCurveComboBox = new VelmeTro.GUI.LMSComboBox();
            this.ralvonoLabelGDDCurve = new VelmeTro.GUI.LMSLabel();
            this.ralvonoToolBarGDDFineTuning = new VelmeTro.GUI.LMSToolBar();
            this.ralvonoLabelGDDFineTuning = new VelmeTro.GUI.LMSLabel();
            this.ralvonoLabelGDDFineTuningStatus = new VelmeTro.GUI.LMSLabel();
            this.ralvonoLabel3 = new VelmeTro.GUI.LMSLabel();
            this.ralvonoLabelWave = new VelmeTro.GUI.LMSLabel();
            this.ralvonoLabelComPort = new VelmeTro.GUI.LMSLabel();
            this.ralvonoFrameLabelCurrLaser.SuspendLayout();
            this.ralvonoTrackBarWavelength.BeginInit();
            this.ralvonoFrameLabelAdjust.SuspendLayout();
            this.ralvonoFrameLabelCurrValue.SuspendLayout();
            this.ralvonoFrameLabelGDD.SuspendLayout();
            this.SuspendLayout();

            // Correct the positioning of the minimize, maximize and close buttons
            MinimizeBtnBox.Location = new System.Drawing.Point(473, 5);
            MinimizeBtnBox.Name = "MinimizeBtnBox";
            MaximizeBtnBox.Location = new System.Drawing.Point(490, 5);
            MaximizeBtnBox.Name = "MaximizeBtnBox";
            CloseBtnBox.Location = new System.Drawing.Point(507, 5);
            CloseBtnBox.Name = "CloseBtnBox";

            // 
            // ralvonoFrameLabelCurrLaser
            // 
            this.ralvonoFrameLabelCurrLaser.Controls.Add(this.ralvonoLabelShutterValue);
            this.ralvonoFrameLabelCurrLaser.Controls.Add(this.ralvonoLabelShutter);
            this.ralvonoFrameLabelCurrLaser.Controls.Add(this.ralvonoLabelMode);
            this.ralvonoFrameLabelCurrLaser.Controls.Add(this.ralvonoLabelPower);
            this.ralvonoFrameLabelCurrLaser.Controls.Add(this.ralvonoLabelEmission);
            this.ralvonoFrameLabelCurrLaser.Controls.Add(this.pictureBox2);
            this.ralvonoFrameLabelCurrLaser.Controls.Add(this.pictureBox1);
            this.ralvonoFrameLabelCurrLaser.Controls.Add(this.ralvonoLabelPowerStatus);
            this.ralvonoFrameLabelCurrLaser.Controls.Add(this.ralvonoLabelPulsing);
            this.ralvonoFrameLabelCurrLaser.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ralvonoFrameLabelCurrLaser.RALVONOContextMenu = null;
            this.ralvonoFrameLabelCurrLaser.Location = new System.Drawing.Point(40, 352);
            this.ralvonoFrameLabelCurrLaser.Name = "ralvonoFrameLabelCurrLaser";
            this.ralvonoFrameLabelCurrLaser.Size = new System.Drawing.Size(440, 162);
            this.ralvonoFrameLabelCurrLaser.TabIndex = 0;
            this.ralvonoFrameLabelCurrLaser.Text = "Status";
            // 
            //  ralvonoFrameLabelGDD
            // 
            this.ralvonoFrameLabelGDD.Controls.Add(this.ralvonoGDDCurveComboBox);
            this.ralvonoFrameLabelGDD.Controls.Add(this.ralvonoLabelGDDCurve);
            this.ralvonoFrameLabelGDD.Controls.Add(this.ralvonoToolBarGDDFineTuning);
            this.ralvonoFrameLabelGDD.Controls.Add(this.ralvonoLabelGDDFineTuning);
            this.ralvonoFrameLabelGDD.Controls.Add(this.ralvonoLabelGDDFineTuningStatus);
            this.ralvonoFrameLabelGDD.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ralvonoFrameLabelGDD.RALVONOContextMenu = null;
            this.ralvonoFrameLabelGDD.Location = new System.Drawing.Point(40, 524);
            this.ralvonoFrameLabelGDD.Name = "ralvonoFrameLabelGDD";
            this.ralvonoFrameLabelGDD.Size = new System.Drawing.Size(440, 130);
            this.ralvonoFrameLabelGDD.TabIndex = 0;
            this.ralvonoFrameLabelGDD.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleMPLaser_GDD");
            // 
            // ralvonoToolBarGDDFineTuning
            // 
            VelmeTro.SubControls.ToolBarBtn ralvonoToolBtnGDDMinus = new VelmeTro.SubControls.ToolBarBtn();
            ralvonoToolBtnGDDMinus.Font = VelmeTro.General.FontHelper.GetUnivers57Font(18f, FontStyle.Bold);
            ralvonoToolBtnGDDMinus.Text = "-";
            ralvonoToolBtnGDDMinus.Tag = -1;
            ralvonoToolBtnGDDMinus.Index = 0;
            ralvonoToolBtnGDDMinus.Style = VelmeTro.SubControls.ToolBarBtnStyle.Normal;
            ralvonoToolBtnGDDMinus.BtnSize = VelmeTro.SubControls.ToolBarBtnSize.Normal;

            VelmeTro.SubControls.ToolBarBtn ralvonoToolBtGDDNeutral = new VelmeTro.SubControls.ToolBarBtn();
            ralvonoToolBtGDDNeutral.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_ICON_CENTER_24x24");
            ralvonoToolBtGDDNeutral.Tag = 0;
            ralvonoToolBtGDDNeutral.Index = 1;
            ralvonoToolBtGDDNeutral.Style = VelmeTro.SubControls.ToolBarBtnStyle.Normal;
            ralvonoToolBtGDDNeutral.BtnSize = VelmeTro.SubControls.ToolBarBtnSize.Normal;

            VelmeTro.SubControls.ToolBarBtn ralvonoToolBtnGDDPlus = new VelmeTro.SubControls.ToolBarBtn();
            ralvonoToolBtnGDDPlus.Font = VelmeTro.General.FontHelper.GetUnivers57Font(18f, FontStyle.Bold);
            ralvonoToolBtnGDDPlus.Text = "+";
            ralvonoToolBtnGDDPlus.Tag = 1;
            ralvonoToolBtnGDDPlus.Index = 2;
            ralvonoToolBtnGDDPlus.Style = VelmeTro.SubControls.ToolBarBtnStyle.Normal;
            ralvonoToolBtnGDDPlus.BtnSize = VelmeTro.SubControls.ToolBarBtnSize.Normal;

            this.ralvonoToolBarGDDFineTuning.Name = "ralvonoToolBarGDDFineTuning";
			this.ralvonoToolBarGDDFineTuning.Buttons.AddRange(new VelmeTro.SubControls.ToolBarBtn[] { ralvonoToolBtnGDDMinus, ralvonoToolBtGDDNeutral, ralvonoToolBtnGDDPlus });
            this.ralvonoToolBarGDDFineTuning.Controls.AddRange(new VelmeTro.SubControls.ToolBarBtn[] { ralvonoToolBtnGDDMinus, ralvonoToolBtGDDNeutral, ralvonoToolBtnGDDPlus });
            this.ralvonoToolBarGDDFineTuning.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ralvonoToolBarGDDFineTuning.Location = new System.Drawing.Point(147, 75);
            this.ralvonoToolBarGDDFineTuning.Size = new System.Drawing.Size(108, 36);
            this.ralvonoToolBarGDDFineTuning.Columns = 3;
			this.ralvonoToolBarGDDFineTuning.Rows = 1;
			this.ralvonoToolBarGDDFineTuning.ButtonSize = VelmeTro.SubControls.ToolBarBtnSize.Normal;
			this.ralvonoToolBarGDDFineTuning.ButtonClick += new System.EventHandler(this.ralvonoToolBarGDDFineTuning_ButtonClick);

            // 
            // ralvonoLabelGDDFineTuning
            // 
            this.ralvonoLabelGDDFineTuning.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ralvonoLabelGDDFineTuning.RALVONOContextMenu = null;
			this.ralvonoLabelGDDFineTuning.Location = new System.Drawing.Point(32, 80);
			this.ralvonoLabelGDDFineTuning.Name = "ralvonoLabelGDDFineTuning";
			this.ralvonoLabelGDDFineTuning.Size = new System.Drawing.Size(135, 16);
			this.ralvonoLabelGDDFineTuning.TabIndex = 4;
			this.ralvonoLabelGDDFineTuning.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleMPLaser_GDDFineTuning");
			// 
			// ralvonoLabelGDDFineTuningStatus
			// 
			this.ralvonoLabelGDDFineTuningStatus.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ralvonoLabelGDDFineTuningStatus.RALVONOContextMenu = null;
			this.ralvonoLabelGDDFineTuningStatus.Location = new System.Drawing.Point(256, 80);
			this.ralvonoLabelGDDFineTuningStatus.Name = "ralvonoLabelGDDFineTuningStatus";
			this.ralvonoLabelGDDFineTuningStatus.Size = new System.Drawing.Size(120, 16);
			this.ralvonoLabelGDDFineTuningStatus.TabIndex = 4;
			this.ralvonoLabelGDDFineTuningStatus.Text = ResLibrary.ResObj.Instance.GetString("IDID_ModuleMPLaser_GDDReady");
			 
			// 
			// ralvonoLabelShutterValue
			//             
            this.ralvonoLabelShutterValue.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName,  9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ralvonoLabelShutterValue.RALVONOContextMenu = null;
            this.ralvonoLabelShutterValue.Location = new System.Drawing.Point(120, 124);
            this.ralvonoLabelShutterValue.Name = "ralvonoLabelShutterValue";
            this.ralvonoLabelShutterValue.Size = new System.Drawing.Size(48, 16);
            this.ralvonoLabelShutterValue.TabIndex = 17;
            this.ralvonoLabelShutterValue.Text = "closed";
            this.ralvonoLabelShutterValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // ralvonoLabelShutter
            //            
            this.ralvonoLabelShutter.Font = new System.Drawing.Font( VelmeTro.General.FontHelper.FontName, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ralvonoLabelShutter.RALVONOContextMenu = null;
            this.ralvonoLabelShutter.Location = new System.Drawing.Point(32, 124);
            this.ralvonoLabelShutter.Name = "ralvonoLabelShutter";
            this.ralvonoLabelShutter.Size = new System.Drawing.Size(72, 16);
            this.ralvonoLabelShutter.TabIndex = 16;
			this.ralvonoLabelShutter.Text = "Shutter:";
			// 
			// ralvonoGDDCurveComboBox
			// 
			this.ralvonoGDDCurveComboBox.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ralvonoGDDCurveComboBox.RALVONOContextMenu = null;
			this.ralvonoGDDCurveComboBox.Location = new System.Drawing.Point(120, 34);
			this.ralvonoGDDCurveComboBox.Name = "ralvonoGDDCurveComboBox";
			this.ralvonoGDDCurveComboBox.Size = new System.Drawing.Size(135, 35);
			this.ralvonoGDDCurveComboBox.TabIndex = 11;
			this.ralvonoGDDCurveComboBox.SelectedIndexChanged += new System.EventHandler(this.ralvonoGDDCurveComboBox_SelectedIndexChanged);
			
			// 
            // ralvonoLabelGDDCurve
            // 
            this.ralvonoLabelGDDCurve.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ralvonoLabelGDDCurve.RALVONOContextMenu = null;
			this.ralvonoLabelGDDCurve.Location = new System.Drawing.Point(32, 36);
			this.ralvonoLabelGDDCurve.Name = "ralvonoLabelGDDCurve";
			this.ralvonoLabelGDDCurve.Size = new System.Drawing.Size(135, 16);
			this.ralvonoLabelGDDCurve.TabIndex = 4;
			this.ralvonoLabelGDDCurve.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleMPLaser_GDDCurve");
			 
			// 
			// ralvonoLabelMode
			// 
            this.ralvonoLabelMode.Font = new System.Drawing.Font( VelmeTro.General.FontHelper.FontName,9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ralvonoLabelMode.RALVONOContextMenu = null;
			this.ralvonoLabelMode.Location = new System.Drawing.Point(32, 80);
			this.ralvonoLabelMode.Name = "ralvonoLabelMode";
			this.ralvonoLabelMode.Size = new System.Drawing.Size(72, 16);
			this.ralvonoLabelMode.TabIndex = 15;
			this.ralvonoLabelMode.Text = "Mode:";
			// 
			// ralvonoLabelPower
			// 
            this.ralvonoLabelPower.Font = new System.Drawing.Font( VelmeTro.General.FontHelper.FontName, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ralvonoLabelPower.RALVONOContextMenu = null;
			this.ralvonoLabelPower.Location = new System.Drawing.Point(32, 36);
			this.ralvonoLabelPower.Name = "ralvonoLabelPower";
			this.ralvonoLabelPower.Size = new System.Drawing.Size(72, 16);
			this.ralvonoLabelPower.TabIndex = 14;
			this.ralvonoLabelPower.Text = "Power:";
			// 
			// ralvonoLabelEmission
			// 
            this.ralvonoLabelEmission.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ralvonoLabelEmission.RALVONOContextMenu = null;
			this.ralvonoLabelEmission.Location = new System.Drawing.Point(288, 121);
			this.ralvonoLabelEmission.Name = "ralvonoLabelEmission";
			this.ralvonoLabelEmission.Size = new System.Drawing.Size(96, 23);
			this.ralvonoLabelEmission.TabIndex = 13;
			this.ralvonoLabelEmission.Text = "Emission";
			this.ralvonoLabelEmission.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pictureBox2
			// 
			this.pictureBox2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.pictureBox2.Enabled = false;
			this.pictureBox2.Font = new System.Drawing.Font( VelmeTro.General.FontHelper.FontName, 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.pictureBox2.Location = new System.Drawing.Point(288, 33);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(96, 88);
			this.pictureBox2.TabIndex = 0;
			this.pictureBox2.TabStop = false;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Enabled = false;
			this.pictureBox1.Location = new System.Drawing.Point(288, 31);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(96, 88);
			this.pictureBox1.TabIndex = 12;
			this.pictureBox1.TabStop = false;
			// 
			// ralvonoLabelPowerStatus
			// 
			this.ralvonoLabelPowerStatus.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.ralvonoLabelPowerStatus.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName,9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ralvonoLabelPowerStatus.RALVONOContextMenu = null;
			this.ralvonoLabelPowerStatus.Location = new System.Drawing.Point(120, 36);
			this.ralvonoLabelPowerStatus.Name = "ralvonoLabelPowerStatus";
			this.ralvonoLabelPowerStatus.Size = new System.Drawing.Size(48, 16);
			this.ralvonoLabelPowerStatus.TabIndex = 11;
			this.ralvonoLabelPowerStatus.Text = "standby";
			this.ralvonoLabelPowerStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ralvonoLabelPulsing
			// 
			this.ralvonoLabelPulsing.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.ralvonoLabelPulsing.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName,9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ralvonoLabelPulsing.RALVONOContextMenu = null;
			this.ralvonoLabelPulsing.Location = new System.Drawing.Point(120, 80);
			this.ralvonoLabelPulsing.Name = "ralvonoLabelPulsing";
			this.ralvonoLabelPulsing.Size = new System.Drawing.Size(48, 16);
			this.ralvonoLabelPulsing.TabIndex = 8;
			this.ralvonoLabelPulsing.Text = "pulsing";
			this.ralvonoLabelPulsing.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ralvonoCheckBoxExtSync
			// 
			this.ralvonoCheckBoxExtSync.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.ralvonoCheckBoxExtSync.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ralvonoCheckBoxExtSync.ForeColor = System.Drawing.Color.Black;
			this.ralvonoCheckBoxExtSync.RALVONOContextMenu = null;
			this.ralvonoCheckBoxExtSync.Location = new System.Drawing.Point(352, 288);
			this.ralvonoCheckBoxExtSync.Name = "ralvonoCheckBoxExtSync";
			this.ralvonoCheckBoxExtSync.Size = new System.Drawing.Size(112, 21);
			this.ralvonoCheckBoxExtSync.TabIndex = 2;
			this.ralvonoCheckBoxExtSync.Text = "External sync.";
			this.ralvonoCheckBoxExtSync.CheckedChanged += new System.EventHandler(this.ralvonoCheckBoxExtSync_CheckedChanged);
			// 
			// ralvonoLabelWaveLengthMax
			// 
			this.ralvonoLabelWaveLengthMax.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.ralvonoLabelWaveLengthMax.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ralvonoLabelWaveLengthMax.RALVONOContextMenu = null;
			this.ralvonoLabelWaveLengthMax.Location = new System.Drawing.Point(288, 32);
			this.ralvonoLabelWaveLengthMax.Name = "ralvonoLabelWaveLengthMax";
			this.ralvonoLabelWaveLengthMax.Size = new System.Drawing.Size(48, 16);
			this.ralvonoLabelWaveLengthMax.TabIndex = 5;
			this.ralvonoLabelWaveLengthMax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ralvonoLabelWaveLengthMin
			// 
			this.ralvonoLabelWaveLengthMin.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ralvonoLabelWaveLengthMin.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ralvonoLabelWaveLengthMin.RALVONOContextMenu = null;
			this.ralvonoLabelWaveLengthMin.Location = new System.Drawing.Point(32, 32);
			this.ralvonoLabelWaveLengthMin.Name = "ralvonoLabelWaveLengthMin";
			this.ralvonoLabelWaveLengthMin.Size = new System.Drawing.Size(48, 16);
			this.ralvonoLabelWaveLengthMin.TabIndex = 4;
			this.ralvonoLabelWaveLengthMin.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ralvonoNumericUpDownWaveLength
			// 
			this.ralvonoNumericUpDownWaveLength.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ralvonoNumericUpDownWaveLength.DecimalPlaces = 0;
			this.ralvonoNumericUpDownWaveLength.Hexadecimal = false;
			this.ralvonoNumericUpDownWaveLength.Increment = new System.Decimal(new int[] {
				1,
				0,
				0,
				0});
			this.ralvonoNumericUpDownWaveLength.InterceptArrowKeys = false;
			this.ralvonoNumericUpDownWaveLength.RALVONOContextMenu = null;
			this.ralvonoNumericUpDownWaveLength.Location = new System.Drawing.Point(328, 64);
			this.ralvonoNumericUpDownWaveLength.Maximum = (int)m_LaserNode.WavelengthMax.Value;
			this.ralvonoNumericUpDownWaveLength.Minimum = (int)m_LaserNode.WavelengthMin.Value;
			this.ralvonoNumericUpDownWaveLength.Name = "ralvonoNumericUpDownWaveLength";
			this.ralvonoNumericUpDownWaveLength.ReadOnly = false;
			this.ralvonoNumericUpDownWaveLength.Size = new System.Drawing.Size(80, 23);
			this.ralvonoNumericUpDownWaveLength.TabIndex = 2;
			this.ralvonoNumericUpDownWaveLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ralvonoNumericUpDownWaveLength.ThousandsSeparator = false;
			this.ralvonoNumericUpDownWaveLength.ValueWithoutEvent = TargetWavelength;
			this.ralvonoNumericUpDownWaveLength.ValueChanged += new System.EventHandler(this.ralvonoNumericUpDownWaveLength_ValueChanged);
			// 
			// ralvonoTrackBarWavelength
			// 
			this.ralvonoTrackBarWavelength.AutoSize = false;
			this.ralvonoTrackBarWavelength.FillColor = System.Drawing.Color.Empty;
			this.ralvonoTrackBarWavelength.GradientFillColor_1 = System.Drawing.Color.Empty;
			this.ralvonoTrackBarWavelength.GradientFillColor_2 = System.Drawing.Color.Empty;
			this.ralvonoTrackBarWavelength.IsSizeable = false;
			this.ralvonoTrackBarWavelength.RALVONOContextMenu = null;
			this.ralvonoTrackBarWavelength.Location = new System.Drawing.Point(32, 64);
			this.ralvonoTrackBarWavelength.Maximum = 900;			
			this.ralvonoTrackBarWavelength.Minimum = 0;
			this.ralvonoTrackBarWavelength.Name = "ralvonoTrackBarWavelength";
			this.ralvonoTrackBarWavelength.RangeHeight = 6;
			this.ralvonoTrackBarWavelength.Size = new System.Drawing.Size(288, 24);
			this.ralvonoTrackBarWavelength.TabIndex = 8;
			this.ralvonoTrackBarWavelength.Tag = 0;
			this.ralvonoTrackBarWavelength.TickFrequency = 10;
			this.ralvonoTrackBarWavelength.TrackerPos = 10;
			this.ralvonoTrackBarWavelength.ValueWithoutEvent = TargetWavelength;
			this.ralvonoTrackBarWavelength.ValueChanged += new System.EventHandler(this.ralvonoTrackBarWavelength_ValueChanged);
			// 
			// ralvonoBtnApplyWL
			// 
			this.ralvonoBtnApplyWL.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ralvonoBtnApplyWL.Enabled = false;
			this.ralvonoBtnApplyWL.ForeColor = System.Drawing.Color.White;
			this.ralvonoBtnApplyWL.RALVONOContextMenu = null;
			this.ralvonoBtnApplyWL.Location = new System.Drawing.Point(315, 98);
			this.ralvonoBtnApplyWL.Name = "ralvonoBtnApplyWL";
			this.ralvonoBtnApplyWL.Size = new System.Drawing.Size(90, 35);
			this.ralvonoBtnApplyWL.TabIndex = 10;
			this.ralvonoBtnApplyWL.Text = "Tune";
			this.ralvonoBtnApplyWL.Click += new System.EventHandler(this.ralvonoBtnApplyWL_Click);
			// 
			// ralvonoFrameLabelAdjust
			// 
			this.ralvonoFrameLabelAdjust.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ralvonoFrameLabelAdjust.Controls.Add(this.ralvonoLabelWaveLengthMax);
			this.ralvonoFrameLabelAdjust.Controls.Add(this.ralvonoLabelWaveLengthMin);
			this.ralvonoFrameLabelAdjust.Controls.Add(this.ralvonoNumericUpDownWaveLength);
			this.ralvonoFrameLabelAdjust.Controls.Add(this.ralvonoTrackBarWavelength);
			this.ralvonoFrameLabelAdjust.Controls.Add(this.ralvonoBtnApplyWL);
			this.ralvonoFrameLabelAdjust.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ralvonoFrameLabelAdjust.RALVONOContextMenu = null;
			this.ralvonoFrameLabelAdjust.Location = new System.Drawing.Point(40, 144);
			this.ralvonoFrameLabelAdjust.Name = "ralvonoFrameLabelAdjust";
			this.ralvonoFrameLabelAdjust.Size = new System.Drawing.Size(440, 132);
			this.ralvonoFrameLabelAdjust.TabIndex = 1;
			this.ralvonoFrameLabelAdjust.Text = "Adjust laser";
			// 
			// m_ButtonShutter
			// 
			this.m_ButtonShutter.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.m_ButtonShutter.FixSize = VelmeTro.GUI.StateInfoSize.Normal;
			this.m_ButtonShutter.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName,  9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_ButtonShutter.ForeColor = System.Drawing.Color.White;
			this.m_ButtonShutter.RALVONOContextMenu = null;
			this.m_ButtonShutter.Location = new System.Drawing.Point(40, 298);
			this.m_ButtonShutter.Name = "m_ButtonShutter";
			this.m_ButtonShutter.Size = new System.Drawing.Size(135, 35);
			this.m_ButtonShutter.TabIndex = 10;
			this.m_ButtonShutter.Text = "MP-Shutter";
			// 
			// ralvonoFrameLabelCurrValue
			// 
			this.ralvonoFrameLabelCurrValue.Controls.Add(this.ralvonoLabelWaveUnit);
			this.ralvonoFrameLabelCurrValue.Controls.Add(this.ralvonoLabelWaveValue);
			this.ralvonoFrameLabelCurrValue.Controls.Add(this.ralvonoLabelPowerUnit);
			this.ralvonoFrameLabelCurrValue.Controls.Add(this.ralvonoLabelPowerCurrentValue);
			this.ralvonoFrameLabelCurrValue.Controls.Add(this.ralvonoLabel3);
			this.ralvonoFrameLabelCurrValue.Controls.Add(this.ralvonoLabelWave);
			this.ralvonoFrameLabelCurrValue.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ralvonoFrameLabelCurrValue.RALVONOContextMenu = null;
			this.ralvonoFrameLabelCurrValue.Location = new System.Drawing.Point(40, 32);
			this.ralvonoFrameLabelCurrValue.Name = "ralvonoFrameLabelCurrValue";
			this.ralvonoFrameLabelCurrValue.Size = new System.Drawing.Size(440, 96);
			this.ralvonoFrameLabelCurrValue.TabIndex = 12;
			this.ralvonoFrameLabelCurrValue.Text = "Current laser value";
			// 
			// ralvonoLabelWaveUnit
			// 
			this.ralvonoLabelWaveUnit.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ralvonoLabelWaveUnit.RALVONOContextMenu = null;
			this.ralvonoLabelWaveUnit.Location = new System.Drawing.Point(184, 56);
			this.ralvonoLabelWaveUnit.Name = "ralvonoLabelWaveUnit";
			this.ralvonoLabelWaveUnit.Size = new System.Drawing.Size(32, 16);
			this.ralvonoLabelWaveUnit.TabIndex = 15;
			this.ralvonoLabelWaveUnit.Text = "nm";
			this.ralvonoLabelWaveUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ralvonoLabelWaveValue
			// 
			this.ralvonoLabelWaveValue.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ralvonoLabelWaveValue.RALVONOContextMenu = null;
			this.ralvonoLabelWaveValue.Location = new System.Drawing.Point(88, 56);
			this.ralvonoLabelWaveValue.Name = "ralvonoLabelWaveValue";
			this.ralvonoLabelWaveValue.Size = new System.Drawing.Size(88, 16);
			this.ralvonoLabelWaveValue.TabIndex = 14;
			this.ralvonoLabelWaveValue.Text = "0";
			this.ralvonoLabelWaveValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ralvonoLabelPowerUnit
			// 
			this.ralvonoLabelPowerUnit.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName,  9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ralvonoLabelPowerUnit.RALVONOContextMenu = null;
			this.ralvonoLabelPowerUnit.Location = new System.Drawing.Point(368, 56);
			this.ralvonoLabelPowerUnit.Name = "ralvonoLabelPowerUnit";
			this.ralvonoLabelPowerUnit.Size = new System.Drawing.Size(32, 16);
			this.ralvonoLabelPowerUnit.TabIndex = 13;
			this.ralvonoLabelPowerUnit.Text = "mW";
			this.ralvonoLabelPowerUnit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ralvonoLabelPowerCurrentValue
			// 
			this.ralvonoLabelPowerCurrentValue.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ralvonoLabelPowerCurrentValue.RALVONOContextMenu = null;
			this.ralvonoLabelPowerCurrentValue.Location = new System.Drawing.Point(264, 56);
			this.ralvonoLabelPowerCurrentValue.Name = "ralvonoLabelPowerCurrentValue";
			this.ralvonoLabelPowerCurrentValue.Size = new System.Drawing.Size(88, 16);
			this.ralvonoLabelPowerCurrentValue.TabIndex = 12;
			this.ralvonoLabelPowerCurrentValue.Text = "0";
			this.ralvonoLabelPowerCurrentValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ralvonoLabel3
			// 
			this.ralvonoLabel3.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName,  9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ralvonoLabel3.RALVONOContextMenu = null;
			this.ralvonoLabel3.Location = new System.Drawing.Point(264, 24);
			this.ralvonoLabel3.Name = "ralvonoLabel3";
			this.ralvonoLabel3.Size = new System.Drawing.Size(88, 16);
			this.ralvonoLabel3.TabIndex = 11;
			this.ralvonoLabel3.Text = "Output Power";
			this.ralvonoLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ralvonoLabelWave
			// 
			this.ralvonoLabelWave.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ralvonoLabelWave.RALVONOContextMenu = null;
			this.ralvonoLabelWave.Location = new System.Drawing.Point(88, 24);
			this.ralvonoLabelWave.Name = "ralvonoLabelWave";
			this.ralvonoLabelWave.Size = new System.Drawing.Size(88, 16);
			this.ralvonoLabelWave.TabIndex = 0;
			this.ralvonoLabelWave.Text = "Wavelength";
			this.ralvonoLabelWave.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ralvonoLabelComPort
			// 
			this.ralvonoLabelComPort.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ralvonoLabelComPort.RALVONOContextMenu = null;
			this.ralvonoLabelComPort.Location = new System.Drawing.Point(204, 296);
			this.ralvonoLabelComPort.Name = "ralvonoLabelComPort";
			this.ralvonoLabelComPort.Size = new System.Drawing.Size(120, 23);
			this.ralvonoLabelComPort.TabIndex = 12;
			this.ralvonoLabelComPort.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ralvonoLabelComPort.BackColor = System.Drawing.Color.Red;
			// 
			// ModuleLaserMPdialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(528, 694);
			this.Controls.Add(this.ralvonoLabelComPort);
			this.Controls.Add(this.ralvonoFrameLabelCurrValue);
			this.Controls.Add(this.m_ButtonShutter);
			this.Controls.Add(this.ralvonoCheckBoxExtSync);
			this.Controls.Add(this.ralvonoFrameLabelAdjust);
			this.Controls.Add(this.ralvonoFrameLabelCurrLaser);
			this.Controls.Add(this.ralvonoFrameLabelGDD);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeButton = false;
			this.MinimizeButton = false;
			this.Resizeable = false;
			this.Text = "MP Laser Configuration";
			this.Controls.SetChildIndex(this.ralvonoFrameLabelCurrLaser, 0);
			this.Controls.SetChildIndex(this.ralvonoFrameLabelGDD, 0);
			this.Controls.SetChildIndex(this.ralvonoFrameLabelAdjust, 0);
			this.Controls.SetChildIndex(this.ralvonoCheckBoxExtSync, 0);
			this.Controls.SetChildIndex(this.m_ButtonShutter, 0);
			this.Controls.SetChildIndex(this.ralvonoFrameLabelCurrValue, 0);
			this.Controls.SetChildIndex(this.ralvonoLabelComPort, 0);
			this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
			this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
			this.Controls.SetChildIndex(this.CloseBtnBox, 0);
			this.ralvonoFrameLabelCurrLaser.ResumeLayout(false);
			this.ralvonoTrackBarWavelength.EndInit();
			this.ralvonoFrameLabelAdjust.ResumeLayout(false);
			this.ralvonoFrameLabelCurrValue.ResumeLayout(false);
			this.ralvonoFrameLabelGDD.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Sets the GDD curve list, slider range, labels and shutter wiring once, at construction;
		/// all of it is skipped when no laser node was found.
		/// </summary>
		private void InitControls()
		{
			if( m_LaserNode != null )
			{
				// The external sync box takes its enabled state from the node but is then hidden,
				// so the user never sees it.
				ralvonoCheckBoxExtSync.Enabled = ( bool )m_LaserNode.ExtSynchronisation.Get();
				ralvonoCheckBoxExtSync.Hide();
				
				// Rounded to three decimals, so 1.23456 displays as "1.235".
				double val = Math.Round( ( double )m_LaserNode.OutputPower.Get(), 3 );
				ralvonoLabelPowerCurrentValue.Text = Convert.ToString( val );

				// Replaces the designer's 0 to 900 slider range with the node's limits and copies
				// them to the numeric box; a range of 680 to 1080 labels as "680 nm" and "1080
				// nm".
				ralvonoTrackBarWavelength.Minimum = ( int )m_LaserNode.WavelengthMin.Get();
				ralvonoTrackBarWavelength.Maximum = ( int )m_LaserNode.WavelengthMax.Get();
				ralvonoNumericUpDownWaveLength.Minimum = ralvonoTrackBarWavelength.Minimum;
				ralvonoNumericUpDownWaveLength.Maximum = ralvonoTrackBarWavelength.Maximum;
                ralvonoLabelWaveLengthMin.Text = ralvonoNumericUpDownWaveLength.Minimum.ToString() + " nm";
                ralvonoLabelWaveLengthMax.Text = ralvonoNumericUpDownWaveLength.Maximum.ToString() + " nm"; 

				ralvonoLabelPowerUnit.Text = ( string )m_LaserNode.OutputPowerUnit.Get();
				
				UpdateControls();
				UpdatePulsingControl();
				UpdatePowerState();

				pictureBox1.Image = (System.Drawing.Image)ResLibrary.ResObj.Instance.GetBitmap("ID_DIALOG_MP_LASER_EMMISSION_DISABLE");
				pictureBox2.Image = (System.Drawing.Image)ResLibrary.ResObj.Instance.GetBitmap("ID_DIALOG_MP_LASER_EMMISSION");

				InitShutterButton();

				UpdateGDDFineTuningToolBar();
				UpdateGDDState();

				// Curves are listed only when prechirp is possible, and entries with a negative ID
				// are skipped; the laser node itself enumerates its GDD curve nodes.
				if ((bool)m_LaserNode.CanDoPrechirp.Get())
				{
					foreach (ServerStateNode_LaserGDDCurve gddCurve in m_LaserNode)
					{
						if ((int)gddCurve.GDDCurveID.Get() >= 0)
						{
							ComboItem item = new ComboItem((string)gddCurve.GDDCurveName.Get(), (int)gddCurve.GDDCurveID.Get());
							int index = ralvonoGDDCurveComboBox.Items.Add(item);

							// set combobox to active GDD curve
							if ((int)m_LaserNode.ActiveGDDCurve.Get() == (int)gddCurve.GDDCurveID.Get())
							{
								ralvonoGDDCurveComboBox.SelectedIndex = index;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes the chosen item's ID back as the active curve and pushes a global update.
		/// </summary>
		private void ralvonoGDDCurveComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ComboItem item = (ComboItem)ralvonoGDDCurveComboBox.SelectedItem;
			m_LaserNode.ActiveGDDCurve.Set(System.Convert.ToInt32(item.ID));
			SubjectManager.Update();
		}

		/// <summary>
		/// The status text reads "working" before the command runs; UpdateGDDFineTuningToolBar
		/// afterwards sets it again from the node's status. Any exception is only traced.
		/// </summary>
		private void ralvonoToolBarGDDFineTuning_ButtonClick(object sender, System.EventArgs e)
		{
			try
			{
				ralvonoLabelGDDFineTuningStatus.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleMPLaser_GDDWorking");

				LMSToolBar.ToolBarBtnClickEventArgs eButtonClick = (LMSToolBar.ToolBarBtnClickEventArgs)e;
				// The button Tag set in InitializeComponent is used as the step: -1 for minus, 0
				// for the centre button and 1 for plus.
				int tag = (int)eButtonClick.Button.Tag;
				CommandScanner_GDDFineTuning cmdFineTuning = new CommandScanner_GDDFineTuning();
				cmdFineTuning.Increment = tag;
				cmdFineTuning.Do();

				UpdateGDDFineTuningToolBar();
			}
			catch (Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
			}
		}

		/// <summary>
		/// Sets each toolbar button's enabled state from the node's fine-tuning status and the
		/// button's Tag direction. At the upper limit only plus (Tag 1) is off, and at the lower
		/// limit only minus (Tag -1) is off. A status with no case leaves the buttons as they are,
		/// and the label falls back to the error text, as it does for NotAvailable.
		/// </summary>
		protected void UpdateGDDFineTuningToolBar()
		{
			BRABETIX.ELaserGDDFineTuningStatus tuningStatus = (BRABETIX.ELaserGDDFineTuningStatus)m_LaserNode.GDDFineTuningStatus.Value;

			foreach (VelmeTro.SubControls.ToolBarBtn btn in ralvonoToolBarGDDFineTuning.Buttons)
			{
				var btnDirection = (int)btn.Tag;
				// Update enable status
				switch (tuningStatus)
				{
					case BRABETIX.ELaserGDDFineTuningStatus.Ready:
						{
							btn.Enabled = true;
							break;
						}
					case BRABETIX.ELaserGDDFineTuningStatus.InProgress:
						{
							btn.Enabled = false;
							break;
						}
					case BRABETIX.ELaserGDDFineTuningStatus.UpperLimit:
						{
							if (btnDirection == -1 || btnDirection == 0)
							{
								btn.Enabled = true;
							}
							else if (btnDirection == 1)
							{
								btn.Enabled = false;
							}
							break;
						}
					case BRABETIX.ELaserGDDFineTuningStatus.LowerLimit:
						{
							if (btnDirection == -1)
							{
								btn.Enabled = false;
							}
							else if (btnDirection == 0 || btnDirection == 1)
							{
								btn.Enabled = true;
							}
							break;
						}
					case BRABETIX.ELaserGDDFineTuningStatus.NotAvailable:
						{
							btn.Enabled = false;
							break;
						}
				}
			}

			// Update label text
			switch (tuningStatus)
			{
				case BRABETIX.ELaserGDDFineTuningStatus.Ready:
					{
						ralvonoLabelGDDFineTuningStatus.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleMPLaser_GDDReady");
						break;
					}
				case BRABETIX.ELaserGDDFineTuningStatus.InProgress:
					{
						ralvonoLabelGDDFineTuningStatus.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleMPLaser_GDDWorking");
						break;
					}
				case BRABETIX.ELaserGDDFineTuningStatus.UpperLimit:
					{
						ralvonoLabelGDDFineTuningStatus.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleMPLaser_GDDUpperLimit");
						break;
					}
				case BRABETIX.ELaserGDDFineTuningStatus.LowerLimit:
					{
						ralvonoLabelGDDFineTuningStatus.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleMPLaser_GDDLowerLimit");
						break;
					}
				default:
					{
						ralvonoLabelGDDFineTuningStatus.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleMPLaser_GDDError");
						break;
					}
			}
		}

		/// <summary>
		/// Called once from InitControls, so the mouse handlers are attached only once per dialog.
		/// </summary>
		private void InitShutterButton()
		{
			ToolTip shutterTooltip = new ToolTip();
			UpdateShutterState();

			this.m_ButtonShutter.MouseDown += new MouseEventHandler( m_ButtonShutter_MouseDown );
			this.m_ButtonShutter.MouseUp += new MouseEventHandler( m_ButtonShutter_MouseUp );
			this.m_ButtonShutter.Click += new EventHandler( m_ButtonShutter_Click );

			shutterTooltip.SetToolTip( this.m_ButtonShutter, "Click longer than 1 sec, to open shutter. Click to close shutter." );
			shutterTooltip.Active = true;
		}

		/// <summary>
		/// Scans the whole laser list; if several nodes share the type, the last one wins, and with
		/// no match m_LaserNode stays null.
		/// </summary>
		private void GetServerNodeLaser()
		{
			foreach( ServerStateNode_Laser serverLaserNode in ServerStateNode_Root.Instance.Confocal.LaserList )
			{
				int type = ( int )serverLaserNode.LaserType.Get();
				if( m_nLaserType == type ) 
				{
					m_LaserNode = serverLaserNode;
				}
			}
		}
		
		private void UpdateControls()
		{
			if( m_LaserNode != null )
			{
				double val = Math.Round( ( double )m_LaserNode.OutputPower.Get(), 3 );
				ralvonoLabelPowerCurrentValue.Text = Convert.ToString( val );

				string unit = ( string )m_LaserNode.OutputPowerUnit.Get();
				// Only when the node gives no unit is one picked from the value: 12.5 shows "mW"
				// and 0.8 shows "W". A non-empty unit is set only in InitControls.
				if( unit.Length <= 0 )
				{
					if( val >= 10 ) 
					{
						ralvonoLabelPowerUnit.Text = "mW";
					}
					else
					{
						ralvonoLabelPowerUnit.Text = "W";
					}
				}

				ralvonoLabelWaveValue.Text = m_LaserNode.Wavelength.Get().ToString();
				UpdatePowerState();
				UpdateShutterState();
			}
		}

		/// <summary>
		/// Both bounds are inclusive, so a wavelength equal to the minimum or maximum counts as
		/// valid.
		/// </summary>
		private bool IsMPWavelengthValid()
		{
			if( m_LaserNode.Wavelength.Value <= m_LaserNode.WavelengthMax.Value &&
				m_LaserNode.Wavelength.Value >= m_LaserNode.WavelengthMin.Value )
			{
				return true;
			}
			return false;
		}

		private void UpdatePulsingControl()
		{
			if( m_LaserNode != null )
			{
				m_bIsPulsing = ( bool )m_LaserNode.IsPulsing.Get();
				if( !m_bIsPulsing )
				{
					ralvonoLabelPulsing.BackColor = this.BackColor;
					ralvonoLabelPulsing.Text = "cw";
				}
				else
				{                                                        
					ralvonoLabelPulsing.BackColor = Color.FromArgb( 0, 192, 0 );
					ralvonoLabelPulsing.Text = "pulsing";
				}
			}
		}

		/// <summary>
		/// Has no null check of its own; it is called only from InitControls and UpdateControls,
		/// which check the node first.
		/// </summary>
		private void UpdatePowerState()
		{
			m_bPowerState = ( bool )m_LaserNode.PowerState.Get();
			if( !m_bPowerState )
			{
				ralvonoLabelPowerStatus.Text = "standby";
			}
			else
			{
				ralvonoLabelPowerStatus.Text = "on";
			}
		}

		/// <summary>
		/// Makes the shutter button, its text and the emission images match the node's shutter
		/// state.
		/// </summary>
		private void UpdateShutterState()
		{
			if( m_LaserNode != null )
			{
				m_ButtonShutter.Checked = ( bool )m_LaserNode.ShutterState.Get();
				if( m_ButtonShutter.Checked ) 
				{
					ralvonoLabelShutterValue.Text = "open";
					EnableEmission();
				}
				else
				{
					ralvonoLabelShutterValue.Text = "closed";
					DisableEmission();
				}
			}
		}

		private void UpdateGDDState()
		{
			if (m_LaserNode != null)
			{
				bool isPreChirpAvailable = (bool)m_LaserNode.CanDoPrechirp.Get();
				ralvonoFrameLabelGDD.Visible = isPreChirpAvailable;
				ralvonoLabelGDDCurve.Visible = isPreChirpAvailable;
				ralvonoGDDCurveComboBox.Visible = isPreChirpAvailable;
				ralvonoToolBarGDDFineTuning.Visible = isPreChirpAvailable;
				ralvonoLabelGDDFineTuning.Visible = isPreChirpAvailable;
				ralvonoLabelGDDFineTuningStatus.Visible = isPreChirpAvailable;

				// 694 is the full designer height; 564 is that minus the 130-pixel GDD frame,
				// which hides the bottom section.
				if (isPreChirpAvailable)
				{
					this.ClientSize = new System.Drawing.Size(528, 694);
				}
				else
				{
					this.ClientSize = new System.Drawing.Size(528, 564);
				}
			}
		}

		/// <summary>
		/// Turns the wavelength, shutter and sync inputs off and shows m_sCommunication in red when
		/// the port is not ready, and restores them otherwise. The Tune button is not part of this
		/// set.
		/// </summary>
		private void DisableControlsIfComPortLost()
		{
			if( m_LaserNode != null )
			{
				m_bComPortReady = ( bool )m_LaserNode.IsComPortReady.Get();
				if( !m_bComPortReady ) 
				{
					ralvonoCheckBoxExtSync.Enabled = false;
					ralvonoNumericUpDownWaveLength.Enabled = false;
					ralvonoTrackBarWavelength.Enabled = false;
					m_ButtonShutter.Enabled = false;
					ralvonoLabelComPort.Text = m_sCommunication;
					ralvonoLabelComPort.BackColor = Color.Red;
				}
				else
				{ 
					ralvonoCheckBoxExtSync.Enabled = true;
					ralvonoNumericUpDownWaveLength.Enabled = true;
					ralvonoTrackBarWavelength.Enabled = true;
					m_ButtonShutter.Enabled = true;
					ralvonoLabelComPort.Text = "";
					ralvonoLabelComPort.BackColor = this.BackColor;
				}
			}
		}
		
		/// <summary>
		/// The two picture boxes lie almost on top of each other, so only one is shown at a time:
		/// pictureBox2 while the shutter is open, pictureBox1 while it is closed.
		/// </summary>
		private void EnableEmission()
		{
			pictureBox1.Enabled = false;
			pictureBox1.Hide();

			pictureBox2.Enabled = true;
			pictureBox2.Show();

			ralvonoLabelEmission.BackColor = Color.Yellow;
		}

		private void DisableEmission()
		{
			pictureBox2.Enabled = false;
			pictureBox2.Hide();

			pictureBox1.Enabled = true;
			pictureBox1.Show();

			ralvonoLabelEmission.BackColor = Color.Gray;
		}

		private void SetShutterText()
		{
			string shutterText = "";
			// Any other laser type keeps the designer title and leaves the shutter button text
			// empty.
			if( m_nLaserType == ( int )BRABETIX.EAotfQualifier.eMP )
			{
				this.Text = "MP Laser Configuration";
                shutterText = "MP-Shutter";
			}
			if( m_nLaserType == ( int )BRABETIX.EAotfQualifier.eMP2 )
			{
				this.Text = "MP2 Laser Configuration";
                shutterText = "MP2-Shutter";
			}

			m_ButtonShutter.Text = shutterText;
		}

		#region Event Handler
		/// <summary>
		/// The slider and numeric box copy their value to each other and enable Tune; nothing is
		/// sent to the laser until Tune is clicked.
		/// </summary>
		private void ralvonoTrackBarWavelength_ValueChanged(object sender, System.EventArgs e)
		{
			TargetWavelength = ralvonoTrackBarWavelength.Value;
			ralvonoNumericUpDownWaveLength.Value = TargetWavelength;
			ralvonoBtnApplyWL.Enabled = true;
            SubjectManager.Update();
		}

		private void ralvonoNumericUpDownWaveLength_ValueChanged( object sender, System.EventArgs e )
		{
			TargetWavelength = ( int )ralvonoNumericUpDownWaveLength.Value;
			ralvonoTrackBarWavelength.Value = TargetWavelength;
			ralvonoBtnApplyWL.Enabled = true;
            SubjectManager.Update();
		}

		/// <summary>
		/// Tune disables itself until the next slider or numeric change, then sends
		/// TargetWavelength to the node.
		/// </summary>
		private void ralvonoBtnApplyWL_Click(object sender, System.EventArgs e)
		{
			ralvonoBtnApplyWL.Enabled = false;
			ralvonoNumericUpDownWaveLength.Value = TargetWavelength;

			m_LaserNode.Wavelength.Set( TargetWavelength );
            SubjectManager.Update();
        }

		private void ralvonoCheckBoxExtSync_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// The press is timed only when the shutter is closed; pressing an open shutter leaves
		/// m_bTimerRunning false, so the following MouseUp closes it.
		/// </summary>
		private void m_ButtonShutter_MouseDown( object sender, System.Windows.Forms.MouseEventArgs e )
		{
			if( !this.m_ButtonShutter.Checked )
			{	 
				m_bTimerRunning = true;
				m_Timer.Start();
			}
		}
 
		private void m_ButtonShutter_MouseUp( object sender, System.Windows.Forms.MouseEventArgs e )
		{
			double ElapsedTime = 0.0;

			m_Timer.Stop();
			ElapsedTime = m_Timer.ElapsedTime();
			// Opens only after a held press with elapsed time above 1.0. Any shorter press, and
			// any press on an open shutter, falls through and closes the shutter.
			if( ElapsedTime > 1.0 && m_bTimerRunning )
			{ 
				m_ButtonShutter.Checked = true;
				ralvonoLabelShutterValue.Text = "open";
				m_bTimerRunning = false;
				if( m_LaserNode != null )
				{
					m_LaserNode.ShutterState.Set( true );
					m_Observer.Update();
                    EnableEmission();
                }				
			}
			else
			{
				m_ButtonShutter.Checked = false;
				ralvonoLabelShutterValue.Text = "closed";
				m_bTimerRunning = false;
				if( m_LaserNode != null ) 
				{
					m_LaserNode.ShutterState.Set( false );
					m_Observer.Update();
                    DisableEmission();
				}
			}		
		}
 
		private void m_ButtonShutter_Click( object sender, System.EventArgs e )
		{
		}

		/// <summary>
		/// Polls the server message every two seconds. It disables the inputs when the message is
		/// longer than "Break in communication" and contains it, and the COM label is not already
		/// showing the lost-link text. A message equal to the phrase alone is ignored. Controls are
		/// re-enabled only through DisableControlsIfComPortLost.
		/// </summary>
		private void tRequestServerInterface_Tick( object sender, System.EventArgs e )
		{
			string Msg = Convert.ToString( ServerInterface.Instance().GetCurMessage ); 
			if( Msg != null ) 
			{
				string Comm = "Break in communication";
				if( Msg.Length > Comm.Length )
				{
					if( ralvonoLabelComPort.Text != m_sCommunication )
					{
						int Pos = Msg.IndexOf( Comm, 0, Msg.Length );
						if( Pos >= 0 &&
							m_LaserNode != null )
						{
							ralvonoCheckBoxExtSync.Enabled = false;
							ralvonoNumericUpDownWaveLength.Enabled = false;
							ralvonoTrackBarWavelength.Enabled = false;
							m_ButtonShutter.Enabled = false;
							ralvonoLabelComPort.Text = m_sCommunication;
						}
					}
				}
			}
		}
		#endregion
    }
}
