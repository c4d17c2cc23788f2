/*
 * Builds the control panel for the MP2 AOTF: a shutter indicator, a link label naming the matching
 * laser, and a row of sliders for gain, offset and each visible laser line. Both constructors
 * register observer entries for shutter, acquisition and sequential state, then position the link
 * label. UpdateObserver keeps the shutter indicator in step with those entries. CheckLasers finds
 * the laser whose light-source qualifier matches and names the link after it. Sliders are laid out
 * left to right from m_NextPos, which every added slider advances by 34 pixels, and the panel is
 * resized to fit.
 */
#region Usings

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Win32;
using BRABETIX;
using HWServerConnection;
using SoftwarePatterns;
using VelmeTro.GUI;
using VelmeTro.General;
using GUISubject;
using GUISubject.Helper;
using MacroInterface;
using VelmeTro.Drawing;

#endregion

namespace LASLife.Modules
{
	/// <summary>
	/// Combines OPO AOTF, MP AOTF and MP laser.
	/// </summary>
	public class ModuleAOTF_MP2Laser : ModuleAOTFObserver
	{

		#region Attributes

		/// <summary>
		/// Set by CheckLasers and returned by it: true once a laser with this panel's light-source
		/// qualifier exists.
		/// </summary>
		private bool m_bLaserOK			= false;
		private bool m_bHasFilterWheel 	= false;
		/// <summary>
		/// Set to true by CreateFilterWheelSlider and exposed through HasBeamSplitter.
		/// </summary>
		private bool m_bHasBeamSplitter	= false;

		/// <summary>
		/// Mirrors the SequentialState entry and is refreshed whenever the observer reports that it
		/// changed.
		/// </summary>
		private bool m_bSequentialState = false;

		/// <summary>
		/// Laser found by CheckLasers. It supplies the link text and decides which dialog a link
		/// click opens.
		/// </summary>
		ServerStateNode_Laser       _Laser;

		/// <summary>
		/// Raised on a link click, before any laser dialog is opened.
		/// </summary>
		public event EventHandler LinkLabelClicked;

		#endregion

		#region Constructors

		/// <summary>
		/// Throws a plain Exception when the base constructor did not set the AOTF qualifier to
		/// eMP2.
		/// </summary>
		public ModuleAOTF_MP2Laser( ServerStateNode_AOTF NodeAotf )
			: base( NodeAotf )
		{
			if( m_eAOTFQualifier != EAotfQualifier.eMP2 )
			{
				throw new Exception();
			}
			Register();
			RelocateControls();
		}

		/// <summary>
		/// Uses the MP2Laser light source with no AOTF node, so no qualifier check is made here.
		/// </summary>
		public ModuleAOTF_MP2Laser() : base( ELightSourceQualifier.MP2Laser )
		{
			Register();
			RelocateControls();
		}
		#endregion

		#region Methods


		/// <summary>
		/// A change to any of these entries triggers the observer callback, which runs
		/// UpdateObserver.
		/// </summary>
		private void Register()
		{
			m_Observer.Register( ShutterHelper.GetShutterCanDo( LightSourceQualifier ) );
			m_Observer.Register( ShutterHelper.GetShutterActive( LightSourceQualifier ) );
			m_Observer.Register( ShutterHelper.GetShutterBlocked( LightSourceQualifier ) );
			
			m_Observer.Register( ServerStateNode_Root.Instance.Acquire.CanDoChangeOnIdleOrPrepare );
			m_Observer.Register( ServerStateNode_Root.Instance.Acquire.CanDoChangeOnLive );

			m_Observer.Register( GUISubjectNode.Instance.SequentialState );
		}

		/// <summary>
		/// The shutter indicator is created first at (8, 8), and then the link label.
		/// </summary>
		protected override void CreateControls()
		{
			CreateActiveStateInfoControls();
			CreateLabel();
		}

		/// <summary>
		/// The shutter reads as on only when it is active and not blocked, and it can be clicked
		/// only when it can-do and is not blocked. A change to the blocked entry therefore
		/// refreshes both.
		/// </summary>
		protected override void UpdateObserver( object source, EventArgs e )
		{
			base.UpdateObserver(source, e);

			if  (  m_Observer.HasEntryChanged( ShutterHelper.GetShutterActive( LightSourceQualifier ) ) 
				   ||  m_Observer.HasEntryChanged( ShutterHelper.GetShutterBlocked( LightSourceQualifier ) ) )
			{
				m_StateInfo_Shutter.Checked = ShutterHelper.GetShutterActive( LightSourceQualifier ).Get() && !ShutterHelper.GetShutterBlocked( LightSourceQualifier ).Value;
			}

			if  (  m_Observer.HasEntryChanged( ShutterHelper.GetShutterCanDo( LightSourceQualifier ) ) 
				   ||  m_Observer.HasEntryChanged( ShutterHelper.GetShutterBlocked( LightSourceQualifier ) ) )
			{
				m_StateInfo_Shutter.Enabled = ShutterHelper.GetShutterCanDo( LightSourceQualifier ).Get() && !ShutterHelper.GetShutterBlocked( LightSourceQualifier ).Value;
			}

			if( m_Observer.HasEntryChanged( GUISubjectNode.Instance.SequentialState ) )
			{
				m_bSequentialState = GUISubjectNode.Instance.SequentialState.Get();
			}
		}

		/// <summary>
		/// Every laser is scanned, so the last match wins. When none match, the flag is false but
		/// _Laser keeps any earlier value.
		/// </summary>
		public override bool CheckLasers()
		{
			m_bLaserOK = false;
			foreach( ServerStateNode_Laser laser in ServerStateNode_Root.Instance.Confocal.LaserList )
			{
				if( (ELightSourceQualifier)laser.LightSourceQualifier.Get() == this.LightSourceQualifier )
				{
					_Laser = laser;
					m_bLaserOK = true;
				}
			}
			if( m_bLaserOK )
			{
				UpdateLaserLinkName();
			}

			return m_bLaserOK;
		}

		private void UpdateLaserLinkName()
		{
			// Guarded because the label may be created before CheckLasers has found a laser, or
			// the other way round.
			if( _Laser != null && m_LLabelLaser != null)
			{
				m_LLabelLaser.Text = _Laser.LaserName.Get() + " Laser";
			}
		}

		/// <summary>
		/// Example: starting from m_NextPos = P with gain/offset support and two visible lines,
		/// sliders go at P, P+34, P+68 and P+102, and m_NextPos ends at P+136.
		/// </summary>
		protected override void UpdateLaserLineList()
		{
			base.UpdateLaserLineList();

			int nHeight = 0;

			if( m_NodeAOTF != null )
			{
				// Nothing is added unless the helper returns a shutter can-do node.
				bool bShutterPresent = ( null != ShutterHelper.GetShutterCanDo( LightSourceQualifier ) ) ;

				if( m_eAOTFQualifier == EAotfQualifier.eMP2 )
				{
					if( bShutterPresent )
					{
						ModuleAOTFSlider moduleSlider;

						// Gain and offset sliders share the GainOffsetMin..GainOffsetMax range and
						// go only into m_OutLaserLineList, not m_ModuleAOTFSliderList, and they do
						// not count toward nHeight.
						if( (bool)m_NodeAOTF.CanDoGainOffset.Get() )
						{
							// two additional rows for offset and gain
							moduleSlider = new ModuleAOTFSlider();
							moduleSlider.Size = new Size( 42, m_nHeightOfSliderModule );
							moduleSlider.WavelengthMP = "Gain";
							moduleSlider.LaserColor = LMSColor.CoralRed;

							// SHOW PARAMETERS/ADD MODULE
							moduleSlider.Qualifier = m_eAOTFQualifier;
							moduleSlider.AOTFIndex = m_AOTFIndex;

							moduleSlider.Location = new Point( m_NextPos , 40 );
							moduleSlider.Minimum = Convert.ToInt32(m_NodeAOTF.GainOffsetMin.Get());
							moduleSlider.Maximum = Convert.ToInt32(m_NodeAOTF.GainOffsetMax.Get());
							moduleSlider.RegisterGainValue( m_NodeAOTF );
							m_OutLaserLineList.Add( moduleSlider );
							Controls.Add( moduleSlider );
							m_NextPos += 34;

							moduleSlider = new ModuleAOTFSlider();
							moduleSlider.Size = new Size( 42, m_nHeightOfSliderModule );
							moduleSlider.WavelengthMP = "Offset";
							moduleSlider.LaserColor = LMSColor.CoralRed;

							// SHOW PARAMETERS/ADD MODULE
							moduleSlider.Qualifier = m_eAOTFQualifier;
							moduleSlider.AOTFIndex = m_AOTFIndex;

							moduleSlider.Location = new Point( m_NextPos , 40 );
							moduleSlider.Minimum = Convert.ToInt32(m_NodeAOTF.GainOffsetMin.Get());
							moduleSlider.Maximum = Convert.ToInt32(m_NodeAOTF.GainOffsetMax.Get());
							moduleSlider.RegisterOffsetValue( m_NodeAOTF );
							m_OutLaserLineList.Add( moduleSlider );
							Controls.Add( moduleSlider );
							m_NextPos += 34;
						}
						foreach(ServerStateNode_AOTFLaserLine laserLineNode in m_NodeAOTF)
						{
							// Hidden lines get no slider and do not advance m_NextPos.
							if( true == laserLineNode.IsLineVisible.Get() )
							{
								// OPO lines get the floating-point slider and all others the plain
								// one.
								if( LightSourceQualifier == ELightSourceQualifier.OPOLaser )
								{
									moduleSlider = new ModuleAOTFFLoatingPointSlider();
								}
								else
								{
									moduleSlider = new ModuleAOTFSlider();
								}
								moduleSlider.Size = new Size( 42, m_nHeightOfSliderModule );
								moduleSlider.Wavelength = laserLineNode.WaveLength.Get();
								moduleSlider.LaserColor = Draw.GetColorFromWaveLength( moduleSlider.Wavelength );

								// SHOW PARAMETERS/ADD MODULE
								moduleSlider.Qualifier = m_eAOTFQualifier;
								moduleSlider.AOTFIndex = m_AOTFIndex;

								moduleSlider.Location = new Point( m_NextPos , 40 );
								moduleSlider.Minimum = Convert.ToInt32(m_NodeAOTF.IntensityMin.Get());
								moduleSlider.Maximum = Convert.ToInt32(m_NodeAOTF.IntensityMax.Get());
								ServerStateNode_AOTFLaserLineValue laserLineValueNode;
								// Index 0 is taken as the line's value node, and it is registered
								// before the line node itself.
								laserLineValueNode = (ServerStateNode_AOTFLaserLineValue)laserLineNode[0];
								moduleSlider.RegisterObserver( laserLineValueNode );
								moduleSlider.RegisterObserver( laserLineNode );
								if( LightSourceQualifier == ELightSourceQualifier.OPOLaser )
								{
									moduleSlider.WavelengthMP ="OPO";
								}
								else
								{
									moduleSlider.WavelengthMP = "MP2";
								}
								moduleSlider.LaserColor = LMSColor.CoralRed;
								moduleSlider.NoBackgroundIntensity = true;
								// A slider is usable only when its line is not deactivated and
								// LaserLineEnabled accepts its wavelength.
								moduleSlider.Enabled = !laserLineNode.IsLineDeactivated.Get() && LaserLineEnabled( laserLineNode.WaveLength.Value );

								m_OutLaserLineList.Add( moduleSlider );
								m_ModuleAOTFSliderList.Add( moduleSlider );
								Controls.Add( moduleSlider );
								// Only laser-line sliders set the panel height, as the lowest
								// bottom edge among them.
								nHeight = Math.Max( nHeight, moduleSlider.Bottom );
								m_NextPos += 34;
							}
						}
						if ( null != m_ComboBoxMode  )
						{
							// Reserves half the mode combo box's width at the right end of the
							// row.
							m_NextPos += m_ComboBoxMode.Width / 2;
						}
						// Example: m_NextPos 150 and a slider bottom of 200 give a width of 160
						// and a height of 200 + m_SpaceBottom. With no visible lines, nHeight
						// stays 0.
						Size = new Size( m_NextPos + 10, nHeight + m_SpaceBottom );
					}
				}
			}
		}

		protected override void RelocateControls()
		{
			// Keeps the laser link one pixel above the panel's bottom edge; it depends on the
			// current height, so it runs after sizing.
			m_LLabelLaser.Location = new System.Drawing.Point(8, ClientSize.Height - m_LLabelLaser.Height - 1);
		}
		/// <summary>
		/// The base setup runs before the check, so a non-MP2 node has already been applied when
		/// the exception is thrown.
		/// </summary>
		public override void SetAOTF( ServerStateNode_AOTF NodeAotf, int nAOTFIndex, ref ArrayList LaserLineList )
		{
			base.SetAOTF( NodeAotf, nAOTFIndex, ref LaserLineList );
			if( m_eAOTFQualifier != EAotfQualifier.eMP2 )
			{
				throw new Exception();
			}
		}

		#endregion

		#region not avaliable methods

		/// <summary>
		/// At first only the active entry sets the check mark. Later updates in UpdateObserver also
		/// take the blocked entry into account. The indicator is hidden when the shutter cannot
		/// act.
		/// </summary>
		protected void CreateActiveStateInfoControls()
		{
			m_StateInfo_Shutter = new LMSStateInfoControl();
			m_StateInfo_Shutter.Checked = ShutterHelper.GetShutterActive( LightSourceQualifier ).Get();
			m_StateInfo_Shutter.Enabled = ShutterHelper.GetShutterCanDo( LightSourceQualifier ).Get();
			m_StateInfo_Shutter.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			m_StateInfo_Shutter.FixSize = StateInfoSize.WIDTH;
			m_StateInfo_Shutter.Location = new Point(8, 8);
			m_StateInfo_Shutter.Click += new EventHandler( m_StateInfo_Shutter_Click );
			m_StateInfo_Shutter.Visible = ShutterHelper.GetShutterCanDo( LightSourceQualifier ).Get();
			Controls.Add(m_StateInfo_Shutter);
		}

		/// <summary>
		/// Creates the label only once. Its text is filled now if a laser is already known,
		/// otherwise by CheckLasers.
		/// </summary>
		protected void CreateLabel()
		{
			if(m_LLabelLaser == null)
			{
				m_LLabelLaser = new LMSLinkLabel();
				
				m_LLabelLaser.Name = "m_LLabelLaser";
				m_LLabelLaser.Anchor = (AnchorStyles.Left | AnchorStyles.Top);
				m_LLabelLaser.TextAlign = ContentAlignment.MiddleLeft;
				m_LLabelLaser.AutoSize = true;
				m_LLabelLaser.LinkClicked += new LinkLabelLinkClickedEventHandler( m_LLabelLaserMP_LinkClicked );
				m_LLabelLaser.Visible = true;

				UpdateLaserLinkName();

				Controls.Add(m_LLabelLaser);
			}
		}

		/// <summary>
		/// MP2 shows the AOTF type name and widens the indicator to the measured text plus 40
		/// pixels. Example: a text measured at 60.4 gives a width of 100.
		/// </summary>
		protected override void SetShutterText()
		{
			Graphics g;
			g = Graphics.FromHwnd( this.Handle);

			if( m_eAOTFQualifier == EAotfQualifier.eMP2)
			{


				m_StateInfo_Shutter.Text		 = m_AOTFTypeName;
				SizeF stringSizeAOTF;
				stringSizeAOTF = g.MeasureString( m_AOTFTypeName, m_StateInfo_Shutter.Font );
				m_StateInfo_Shutter.Size = new System.Drawing.Size( Convert.ToInt32(stringSizeAOTF.Width) + 40 , m_StateInfo_Shutter.Size.Height);


			}
			else
			{
				// Other qualifiers get fixed text and keep their current size.
				m_StateInfo_Shutter.Text = "MP2";
			}
			g.Dispose();
		}
		protected override void OnLocationChanged(EventArgs e)
		{
			base.OnLocationChanged (e);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Appends the attenuation slider at the current end of the row and returns it to the
		/// caller.
		/// </summary>
		public ModulePolarizationSlider CreateAttenuationSlider()
		{
			ModulePolarizationSlider moduleAttenuationSlider = new ModulePolarizationSlider( ServerStateNode_Root.Instance.Confocal.HWParameter.AttenuationMP2 );
			moduleAttenuationSlider.Location = new Point( m_NextPos , 40 );
			moduleAttenuationSlider.Size = new Size( 42, m_nHeightOfSliderModule );
			Controls.Add( moduleAttenuationSlider );
			m_NextPos += 34;

			return moduleAttenuationSlider;
		}

		public ModuleFilterWheelSlider CreateFilterWheelSlider()
		{
			// Uses the second beam-splitter wheel when its CanDo is true, otherwise the first.
			bool beamSplitterDevice2Exists = ((ServerStateNode_FilterWheel)ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationBeamSplitterMP2).CanDo.Value;
			ServerStateNode_FilterWheel filterWheelNode;
			if( beamSplitterDevice2Exists == false )
			{
				filterWheelNode = ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationBeamSplitterMP;
			}
			else
			{
				filterWheelNode = ServerStateNode_Root.Instance.Confocal.HWParameter.ExcitationBeamSplitterMP2;
			}

			ModuleFilterWheelSlider moduleSlider = new ModuleFilterWheelSlider( filterWheelNode, "MPSliderObserver" );
			moduleSlider.Location = new Point( m_NextPos , 40 );
			moduleSlider.Size = new Size( 42, m_nHeightOfSliderModule );
			Controls.Add( moduleSlider );
			m_NextPos += 34;
			m_bHasBeamSplitter = true;

			return moduleSlider;
		}

		/// <summary>
		/// Width only grows, to the rightmost state-info control plus 8. Example: a right edge of
		/// 120 on a panel 100 wide gives 128. Height starts from the parent's height when there is
		/// one. Any slider of the wrong height is reset, and the panel height becomes that slider's
		/// bottom plus m_SpaceBottom, with the last such slider winning.
		/// </summary>
		public override Size CheckSize()
		{
			int nMaxWidth = 0;
			int nMaxHeight = Height;

			if (Parent != null)
				nMaxHeight = Parent.Height;

            foreach (Control child in this.Controls)
			{
                if (child is LMSStateInfoControl)
				{
					if( nMaxWidth < child.Right )
					{
						nMaxWidth = child.Right;
					}
				}

                if (child is ModuleAOTFSlider || child is ModuleFilterWheelSlider)
				{
					if( child.Height != m_nHeightOfSliderModule )
					{
						child.Height = m_nHeightOfSliderModule;
						nMaxHeight = child.Bottom + m_SpaceBottom;
						OnSizeChanged();
					}
				}

			}

			if( nMaxWidth + 8 > Width)
			{
				Size = new Size( nMaxWidth + 8, Height );
				OnSizeChanged();
			}

			if( nMaxHeight != Height )
			{
				Height = nMaxHeight;
			}

			return Size;
		}

		#endregion

		#region not avaliable Properties

		public bool FilterWheel
		{
			get
			{
				return m_bHasFilterWheel;
			}
		}

		public bool HasBeamSplitter
		{
			get
			{
				return m_bHasBeamSplitter;
			}
		}

		#endregion

		#region Eventhandler

		private void m_StateInfo_Shutter_Click(object sender, System.EventArgs e)
		{
			// restore display state
			m_StateInfo_Shutter.Checked = ShutterHelper.GetShutterActive(LightSourceQualifier).Value;

			CommandScanner_ActivateMP2Shutter command = new CommandScanner_ActivateMP2Shutter();
            // Sends 0 when the shutter is active and 1 when it is not, so each click requests the
            // opposite state.
            command.Activate = (uint)((ShutterHelper.GetShutterActive(LightSourceQualifier).Value) ? 0 : 1);
            LMSCommand.DoSync(command, ShutterHelper.GetShutterActive(LightSourceQualifier), 3000);
		}

		/// <summary>
		/// Outside handlers run first. The laser type then picks the MP2 dialog or the OPO module.
		/// While either is open, the link stays disabled until its Closing event enables it again.
		/// </summary>
		private void m_LLabelLaserMP_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
		{
			if( LinkLabelClicked != null )
			{
				LinkLabelClicked.Invoke( sender, e );
			}
			if( _Laser != null &&  (EAotfQualifier)_Laser.LaserType.Get() ==  EAotfQualifier.eMP2)
			{
				ModuleLaserMPdialog dlgLaser= new ModuleLaserMPdialog((int)EAotfQualifier.eMP2);
				dlgLaser.TopMost = true;
				dlgLaser.Show();
				m_LLabelLaser.Enabled = false;
				dlgLaser.Closing += new CancelEventHandler(DlgLaser_Closing);
			}
			if( _Laser != null &&  (EAotfQualifier)_Laser.LaserType.Get() ==  EAotfQualifier.OPOLaser)
			{
				ModuleFSOPOLaser moduleFSOPO = new ModuleFSOPOLaser( _Laser );
				moduleFSOPO.TopMost = true;
				moduleFSOPO.Show();
				m_LLabelLaser.Enabled = false;
				moduleFSOPO.Closing += new CancelEventHandler(DlgLaser_Closing);
				SubjectManager.Update();
			}
			SubjectManager.Update();
		}
		/// <summary>
		/// Shared by both dialogs, so closing either one re-enables the link.
		/// </summary>
		private void DlgLaser_Closing( object sender, CancelEventArgs e )
		{
			m_LLabelLaser.Enabled = true;
		}

		#endregion

	}
}
