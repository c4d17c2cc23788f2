/*
 * Builds and maintains the AOTF panel for the Chaser visible light source. The panel holds a
 * shutter state control, one intensity slider per visible laser line, a pulse-frequency combo box
 * that a link label shows and hides, and a 2-laser-PIE toggle with a label showing half the pulse
 * frequency. CheckLasers scans the confocal laser list for lasers that can pulse; this fixes the
 * frequency list and the laser node that the frequency and PIE controls write to. User edits are
 * written to server state nodes and then m_Observer.Update is called, while UpdateObserver copies
 * node changes back into the shutter control.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BRABETIX;
using GUISubject;
using HWServerConnection;
using VelmeTro.GUI;
using VelmeTro.Drawing;

namespace LASLife.Modules
{
	/// <summary>
	/// ModuleAOTF for Chaser with TCSLIB.ELightSourceQualifier.eLS_Visible.
	/// </summary>
	public class ModuleAOTF_ChaserVisible : ModuleAOTFObserver
	{
		protected LMSComboBox m_ComboBoxFrequency;
        protected RALVONOPushButton m_ButtonPIE;
        private System.Windows.Forms.ToolTip m_ToolTip = new System.Windows.Forms.ToolTip();
		/// <summary>
		/// True when CheckLasers found at least one laser whose CanDoPulseFreq is true; it decides
		/// the shutter caption and whether the link label and combo box start visible.
		/// </summary>
		private bool m_bUV405PulsedLaser;
		/// <summary>
		/// Set by CheckLasers to true once a second pulse-capable laser is counted; it gates the
		/// PIE recheck in UpdateObserver and the PIE button's visibility.
		/// </summary>
		private bool bCanDoPIE;
		private bool bCanDoDFLIM;
		/// <summary>
		/// Frequencies gathered from every pulse-capable laser, appended in scan order. Combo box
		/// items are added in the same order, so a combo index maps directly to an entry here.
		/// </summary>
		private ArrayList m_LaserFrequencyList = new ArrayList();
		/// <summary>
		/// Both node fields hold the last pulse-capable laser found by CheckLasers, and stay null
		/// if there is none.
		/// </summary>
		private ServerStateNode_Laser m_LaserNodePulsFrequency;
        private ServerStateNode_Laser m_LaserNodePIE;
        protected LMSLabel m_labelPIE;

		public ModuleAOTF_ChaserVisible( ServerStateNode_AOTF NodeAotf ) : base( NodeAotf )
		{
			// Register runs before RelocateControls, and RelocateControls dereferences the created
			// controls, so they must already exist at this point.
			Register();
			RelocateControls();
		}
        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                // The PIE controls are hidden before the observer is disposed and cleared, so no
                // further node updates reach them.
                m_labelPIE.Visible = false;
                m_ButtonPIE.Visible = false;
                if (m_Observer != null)
                {
                    m_Observer.Dispose();
                    m_Observer = null;
                }
            }
            base.Dispose(disposing);
        }
		public ModuleAOTF_ChaserVisible() : base( ELightSourceQualifier.eLS_Visible )
		{
			Register();
			RelocateControls();
		}
		
		
		private void Register()
		{
            m_Observer.Register( GUISubject.Helper.ShutterHelper.GetShutterCanDo( LightSourceQualifier ) );
            m_Observer.Register( GUISubject.Helper.ShutterHelper.GetShutterActive( LightSourceQualifier ) );
            m_Observer.Register( GUISubject.Helper.ShutterHelper.GetShutterBlocked( LightSourceQualifier ) );

            // The PIE node is registered only if CheckLasers has already assigned it; otherwise
            // only the three shutter nodes are watched.
            if (m_LaserNodePIE != null)
            {
                m_Observer.Register(m_LaserNodePIE.TwoLaserPIE);
            }
		}

		protected void CreateFrequencyControl()
		{
			this.m_ComboBoxFrequency = new LMSComboBox();
			this.m_ComboBoxFrequency.Name = "m_ComboBoxFrequency";
            this.m_ComboBoxFrequency.ReadOnly = true;
            // The combo box starts as wide as the panel minus a 5-pixel margin on each side, and
            // 10 pixels below the shutter control, which must already exist.
            this.m_ComboBoxFrequency.Width = base.Width - 10;
			this.m_ComboBoxFrequency.Location  = new Point( 5, m_StateInfo_Shutter.Bottom + 10 );
			this.m_ComboBoxFrequency.Width     = base.Width - 10;
			this.m_ComboBoxFrequency.Visible   = m_bUV405PulsedLaser;

			this.m_ComboBoxFrequency.SelectedIndexChanged += new EventHandler(m_ComboBoxFrequency_SelectedIndexChanged);

			base.Controls.Add ( m_ComboBoxFrequency );
		}
        protected void CreatePIEControl()
        {
            m_ButtonPIE = new RALVONOPushButton();
            m_ButtonPIE.Text = "2-laser-PIE";
            m_ButtonPIE.Width = base.Width - 10;
            m_ButtonPIE.Location = new Point(5, 80);
            // The button's width is taken from the combo box, so CreateFrequencyControl has to run
            // first.
            m_ButtonPIE.Size = new Size(m_ComboBoxFrequency.Width, 25);
            m_ButtonPIE.Visible = false;
            m_ButtonPIE.Enabled = false;
            m_ButtonPIE.CheckStateChanged += new EventHandler(m_ButtonPIE_CheckStateChanged);
     

            new System.Windows.Forms.ToolTip();

            m_labelPIE = new LMSLabel();
            m_labelPIE.Location = new System.Drawing.Point(5, 80);
            m_labelPIE.Name = "m_labelPIE";
            m_labelPIE.Size = new System.Drawing.Size(100, 25);
            m_labelPIE.AutoSize = true;
            m_labelPIE.TabIndex = 2;
            m_labelPIE.Text = "PIE frequency:";
            // The label stays hidden until the PIE button is checked; UpdatePIEfreq then shows it
            // and sets its text.
            m_labelPIE.Visible = false;
            m_labelPIE.Enabled = true;
            
            base.Controls.Add(m_ButtonPIE);
            base.Controls.Add(m_labelPIE);
        }
        private void m_ButtonPIE_CheckStateChanged(object sender, EventArgs e)
        {
            SetTwoLaserPIE();
        }
        protected void SetTwoLaserPIE()
        {
            if (m_LaserNodePIE != null)
            {
                // The button state is pushed to the server, the observer is refreshed, and then
                // the frequency label is recomputed from the pulse laser's current frequency.
                m_LaserNodePIE.TwoLaserPIE.Set(m_ButtonPIE.Checked);
                m_Observer.Update();
                UpdatePIEfreq();
            }
        }
        protected void UpdatePIEfreq()
        {
            if (m_ButtonPIE.Checked)
            {
               
                m_labelPIE.Visible = true;
                // The PIE frequency shown is half the pulse frequency, rounded to one decimal: 40
                // gives "20", and 25 gives 12.5, shown as "12.5".
                int freq = (int)m_LaserNodePulsFrequency.Frequency.Get();
                float result = (float)(freq / 2.0);
                String wert = System.Convert.ToString(Math.Round(result, 1));
                m_labelPIE.Text = "PIE frequency: " + wert + " MHz";
            }
            else
                m_labelPIE.Visible = false;
        }
       
        protected void CreateActiveStateInfoControls()
		{
			// The shutter control's initial checked and enabled states are read from the shutter
			// nodes. Its width is then fitted to the caption by SetShutterText.
			Boolean canDo  = (bool) GUISubject.Helper.ShutterHelper.GetShutterCanDo  ( LightSourceQualifier ).Get ();
			Boolean active = (bool) GUISubject.Helper.ShutterHelper.GetShutterActive ( LightSourceQualifier ).Get ();
			m_StateInfo_Shutter = new LMSStateInfoControl ();
			m_StateInfo_Shutter.Checked		= active;
			m_StateInfo_Shutter.Enabled		= canDo;
			m_StateInfo_Shutter.Anchor		= AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Bottom;
			m_StateInfo_Shutter.FixSize		= StateInfoSize.BIG;
			m_StateInfo_Shutter.Location	= new Point ( 8, 8 );
			m_StateInfo_Shutter.Text        = "";
            m_StateInfo_Shutter.CheckedChanged += new EventHandler(m_StateInfo_Shutter_CheckedChanged);
			base.Controls.Add ( m_StateInfo_Shutter );
			SetShutterText();
		}
		protected void CreateLabel()
		{
			// The link label is created only once. When clicked it toggles the frequency combo
			// box, and it is shown only when a pulsed laser exists.
			if ( m_LLabelLaser == null )
			{
				m_LLabelLaser = new LMSLinkLabel ();
				m_LLabelLaser.Name				= "LLabelLaser405Pulsed";
				m_LLabelLaser.Anchor			= AnchorStyles.Top | AnchorStyles.Left;
				m_LLabelLaser.TextAlign			= ContentAlignment.MiddleLeft;
				m_LLabelLaser.AutoSize			= true;
				m_LLabelLaser.Text				= "Frequency";
				m_LLabelLaser.Location			= new Point ( 5, base.Height - m_LLabelLaser.Height - 1);
				m_LLabelLaser.LinkClicked		+= new LinkLabelLinkClickedEventHandler(m_LLabelLaser_LinkClicked);
				m_LLabelLaser.Visible			= m_bUV405PulsedLaser;

				base.Controls.Add ( m_LLabelLaser );
			}
		}
		
		protected override void CreateControls()
		{
			// The order matters: the combo box is placed below the shutter control, the PIE button
			// takes the combo box's width, and InitFrequencyControl fills the combo box once it
			// exists.
			CreateActiveStateInfoControls();
			CreateLabel();
			CreateFrequencyControl();
            CreatePIEControl();

			InitFrequencyControl ();
		}

		protected override void UpdateObserver ( Object source, EventArgs e )
		{
			if (
			   m_Observer.HasEntryChanged ( GUISubject.Helper.ShutterHelper.GetShutterActive  ( LightSourceQualifier ) )
			|| m_Observer.HasEntryChanged ( GUISubject.Helper.ShutterHelper.GetShutterBlocked ( LightSourceQualifier ) )
			   )
			{
				// The handler is detached while Checked is written, so that this sync from the
				// server does not call ShutterActive.Set again through
				// m_StateInfo_Shutter_CheckedChanged. The control shows checked only when the
				// shutter is active and not blocked.
				m_StateInfo_Shutter.CheckedChanged -= new EventHandler(m_StateInfo_Shutter_CheckedChanged);
				m_StateInfo_Shutter.Checked = ( (bool) GUISubject.Helper.ShutterHelper.GetShutterActive  ( LightSourceQualifier ).Get () )
											&& ( ! GUISubject.Helper.ShutterHelper.GetShutterBlocked ( LightSourceQualifier ).Value );
				m_StateInfo_Shutter.CheckedChanged += new EventHandler(m_StateInfo_Shutter_CheckedChanged);
			}
			
			if ( m_Observer.HasEntryChanged ( GUISubject.Helper.ShutterHelper.GetShutterCanDo  ( LightSourceQualifier ) )
			||   m_Observer.HasEntryChanged ( GUISubject.Helper.ShutterHelper.GetShutterBlocked ( LightSourceQualifier ) )
			   )
			{
				// The control is enabled only when the shutter can act and is not blocked; a
				// change to the blocked node reevaluates both checked and enabled.
				m_StateInfo_Shutter.Enabled = ( ( bool ) GUISubject.Helper.ShutterHelper.GetShutterCanDo  ( LightSourceQualifier ).Get () )
										   && ( ! GUISubject.Helper.ShutterHelper.GetShutterBlocked ( LightSourceQualifier ).Value );
			}
            if (bCanDoPIE)
            {
                CheckLaserActivated();
            }
		}
		
		public override bool CheckLasers ()
		{
			int		nCounter = 0;
            m_bUV405PulsedLaser = false;
			
			// The list is rebuilt from scratch on each call. With two pulse-capable lasers, both
			// frequency lists are concatenated, and the node fields end up pointing at the second
			// laser.
			m_LaserFrequencyList.Clear();

            foreach (ServerStateNode_Laser laser in ServerStateNode_Root.Instance.Confocal.LaserList)
            {
				Boolean bPulsedLaser = (Boolean) laser.CanDoPulseFreq.Get();
				
				if ( bPulsedLaser )
				{
					m_bUV405PulsedLaser = true;
					nCounter++;
					m_LaserNodePulsFrequency = laser;
                    m_LaserNodePIE = laser;
					
					System.Array intArray = (System.Array) laser.FrequencyList.Get ();
					
					foreach ( int i in intArray )
					{
						m_LaserFrequencyList.Add ( i );
					}
					// With nCounter at 1 this is false, and from the second pulse-capable laser
					// onward it is true.
					this.bCanDoPIE = (nCounter < 2 ? false : true);
				}
			}
			
			return ( m_bUV405PulsedLaser );
		}
		
		protected override void UpdateLaserLineList()
		{
			base.UpdateLaserLineList ();

			int nBottom = 0;
			bool bPulsedLaser = false;
			
			// Sliders are built only for the Chaser visible qualifier, and only for lines whose
			// IsLineVisible node is true.
			if ( m_eAOTFQualifier == EAotfQualifier.eChaserVisible )
			{
				foreach ( ServerStateNode_AOTFLaserLine line in m_NodeAOTF )
				{
					if ( ( bool ) line.IsLineVisible.Get () )
					{
						ModuleAOTFSlider slider = new ModuleAOTFSlider ();
						slider.Size				= new System.Drawing.Size ( 42, m_nHeightOfSliderModule );
						slider.Wavelength		= ( int )					line.WaveLength.Get ();
						slider.LaserColor		= Draw.GetColorFromWaveLength ( slider.Wavelength );
						slider.Qualifier		= m_eAOTFQualifier;
						slider.AOTFIndex		= m_AOTFIndex;
						slider.Location			= new System.Drawing.Point ( m_NextPos, 40 );
                        // The slider range comes from the AOTF node's intensity minimum and
                        // maximum, converted from double to int.
                        slider.Minimum = Convert.ToInt32((Double)m_NodeAOTF.IntensityMin.Get());
                        slider.Maximum = Convert.ToInt32((Double)m_NodeAOTF.IntensityMax.Get());

                        ServerStateNode_AOTFLaserLineValue serverStateNode_AOTFLaserLineValue = (ServerStateNode_AOTFLaserLineValue)line[0];
						slider.RegisterObserver ( serverStateNode_AOTFLaserLineValue );
						slider.RegisterObserver ( line );
						// A slider is enabled only if its line is not deactivated and
						// LaserLineEnabled accepts its wavelength.
						slider.Enabled = !( bool ) line.IsLineDeactivated.Get () && LaserLineEnabled ( line.WaveLength.Value );

						// A line with a wavelength of 1 or more advances m_NextPos by 68 in total
						// (34 here plus 34 below), while a line with a wavelength below 1 advances
						// it by 34.
						if ( (int) line.WaveLength.Get () >= 1 )
						{
							m_NextPos += 34;
						}
						// With a pulsed laser present, a line whose wavelength is 1 or less gets a
						// hidden, disabled slider with intensity 10 and the 405 nm colour, and the
						// panel is widened by 80 pixels.
						if ( m_eAOTFQualifier == EAotfQualifier.eChaserVisible && this.m_bUV405PulsedLaser && slider.Wavelength <= 1 )
						{
							slider.Visible = slider.Enabled = false;
							slider.Intensity = 10;
							slider.LaserColor = Draw.GetColorFromWaveLength ( 405 );
							bPulsedLaser = true;
						}
						m_OutLaserLineList.Add ( slider );
						m_ModuleAOTFSliderList.Add ( slider );
						base.Controls.Add ( slider );
						nBottom = Math.Max ( nBottom, slider.Bottom );
						m_NextPos += 34;
					}
				}
				int nIntensity1 = bPulsedLaser ? 80 : 0;
                CheckLaserActivated();
				// Width is the final slider position plus the optional 80 pixels plus a 10-pixel
				// margin. Height is the lowest slider bottom plus m_SpaceBottom.
				base.Size = new Size ( m_NextPos + nIntensity1 + 10, nBottom + m_SpaceBottom );
			}
		}

        protected void CheckLaserActivated()
        {
            int count = 0;
            // Sliders with an intensity above zero are counted; the PIE button is enabled only
            // when exactly two such lines are active.
            foreach (ModuleAOTFSlider slider in m_ModuleAOTFSliderList)
            {
                if (slider.Intensity > 0)
                    count++;
            }
            if (count == 2)
            {
                m_ButtonPIE.Enabled = true;
            }
            else
            {
                // With any other count, the button is first loaded from the server's TwoLaserPIE
                // value, then unchecked, disabled, and the PIE frequency label hidden.
                if(m_LaserNodePIE != null)
                {
                    m_ButtonPIE.Checked = (bool)m_LaserNodePIE.TwoLaserPIE.Get();
                    if (m_ButtonPIE.Checked)
                        m_ButtonPIE.Checked = false;
                }
                m_ButtonPIE.Enabled = false;
                m_labelPIE.Visible = false;
            }
            m_ButtonPIE.Update();
        }
		
		protected override void RelocateControls()
		{
			// The link label sits at the bottom of the client area, the PIE button 35 pixels above
			// it, and the PIE label 3 pixels below the button.
			m_LLabelLaser.Location			= new Point ( 8, base.ClientSize.Height - m_LLabelLaser.Height - 1);
			m_ComboBoxFrequency.Location	= new Point ( 5, m_StateInfo_Shutter.Bottom + 10 );
			m_ComboBoxFrequency.Width		= base.Width - 10;

            m_ButtonPIE.Location = new Point(m_ComboBoxFrequency.Left, m_LLabelLaser.Top - 35);
            m_ButtonPIE.Width = m_ComboBoxFrequency.Width;

            m_labelPIE.Location = new Point(m_ComboBoxFrequency.Left + 2, m_ButtonPIE.Bottom + 3);
            m_labelPIE.Height = 25;

            EATLUIMode atlmode = (EATLUIMode)(int)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
          
            // The PIE button appears only in the two DFLIM ATL modes and only if both the PIE and
            // DFLIM flags are true. The label follows the button only while the button is checked.
            if (atlmode == EATLUIMode.eFLIM_DFLIM || atlmode == EATLUIMode.eFLIM_AOBS_DFLIM)
            {
                m_ButtonPIE.Visible = (bCanDoPIE && bCanDoDFLIM);
                if(m_ButtonPIE.Checked)
                    m_labelPIE.Visible = m_ButtonPIE.Visible;
            }
            else
            {
                m_ButtonPIE.Visible = false;
                m_labelPIE.Visible = false;
            }

		}
		
		protected override void SetShutterText()
		{
			// The caption is "405 Pulsed" when a pulsed laser was found, otherwise "Ext. Visible".
			// The control's width is the measured caption width plus 40 pixels, and its height is
			// left unchanged.
			Graphics graphicsLine = Graphics.FromHwnd ( this.Handle );
			
			if ( m_eAOTFQualifier == EAotfQualifier.eChaserVisible )
			{
				string label = "";
				
				if ( this.m_bUV405PulsedLaser )
				{
					label = "405 Pulsed";
				}
				else
				{
					label = "Ext. Visible";
				}
				m_StateInfo_Shutter.Text = label;

				SizeF stringSize = graphicsLine.MeasureString ( label, m_StateInfo_Shutter.Font );
				m_StateInfo_Shutter.Size = new System.Drawing.Size ( Convert.ToInt32 ( stringSize.Width ) + 40, m_StateInfo_Shutter.Size.Height );
			}
			
			graphicsLine.Dispose ();
		}


		public override void SetAOTF ( ServerStateNode_AOTF NodeAotf, int nAOTFIndex, ref ArrayList LaserLineList )
		{
			base.SetAOTF ( NodeAotf, nAOTFIndex, ref LaserLineList );
			
			// The base call sets m_eAOTFQualifier, and any qualifier other than Chaser visible is
			// rejected with an exception before the shutter visibility is set.
			if ( m_eAOTFQualifier != EAotfQualifier.eChaserVisible )
			{
				throw new Exception ();
			}
			NeedShutter();
		}
		
		private void NeedShutter()
		{
			Boolean bValue = false;
			// The shutter control is shown only if the CanDo node exists and reads true; a missing
			// node hides it.
			if ( GUISubject.Helper.ShutterHelper.GetShutterCanDo ( LightSourceQualifier ) != null )
			{
				bValue = (Boolean) GUISubject.Helper.ShutterHelper.GetShutterCanDo ( LightSourceQualifier ).Get ();
			}
			m_StateInfo_Shutter.Visible = bValue;
		}
		
		private void InitFrequencyControl()
		{
			if ( m_LaserNodePulsFrequency != null )
			{
				// Each entry becomes an "N MHz" item at the same index as in m_LaserFrequencyList.
				// The laser's current frequency is preselected only if it appears in that list.
				m_ComboBoxFrequency.Items.Clear ();

				foreach ( int freq in m_LaserFrequencyList )
				{
					string item = freq.ToString () + " MHz";
					m_ComboBoxFrequency.Items.Add ( item );
				}
				
				int nFreq = (int) m_LaserNodePulsFrequency.Frequency.Get();
				int nIndex = m_LaserFrequencyList.IndexOf ( nFreq );
				if ( nIndex >= 0 )
				{
					m_ComboBoxFrequency.SelectedIndex = nIndex;
				}
			}
		}

		public override Size CheckSize ()
		{
			// Height starts from the parent's height when there is a parent. Any slider that is
			// not at the standard height is resized, and then its bottom plus m_SpaceBottom sets
			// the height instead.
			int nLRight = 0, nRRight = 0, nHeight = this.Height;
			
			if ( this.Parent != null )
				nHeight = this.Parent.Height;
			
			foreach ( Control control in this.Controls )
			{
				if ( control is LMSStateInfoControl )
				{
					if ( nRRight < control.Right ) nRRight = control.Right;
				}
				if ( control is ModuleAOTFSlider )
				{
					if ( control.Height != m_nHeightOfSliderModule )
					{
						control.Height = m_nHeightOfSliderModule;
						nHeight = control.Bottom + m_SpaceBottom;
						OnSizeChanged ();
					}
					if ( control.Visible )
						nLRight = control.Right;
				}
			}
			// The panel is widened only when the right edge of the shutter control plus 8 exceeds
			// the current width. The combo box is then refit to the new width.
			if ( nRRight + 8 > this.Width )
			{
				base.Size = new Size ( nRRight + 8, this.Height );
				this.m_ComboBoxFrequency.Width = base.Width - 10;
				OnSizeChanged ();
				if ( this.m_bUV405PulsedLaser )
				{
					int nLeft = 0;

					// With a visible slider present, the combo box's left edge is half of what
					// remains after subtracting the last visible slider's right edge and the combo
					// width from the panel width; with none, it goes to 5.
					if ( nLRight > 0 )
					{
						nLeft = ( Width - nLRight - m_ComboBoxFrequency.Width ) / 2;
					}
					else
					{
						nLeft = 5;
					}
					m_ComboBoxFrequency.Location = new Point ( nLeft, m_ComboBoxFrequency.Location.Y );
				}
			}
			if ( nHeight != Height )
				Height = nHeight;
				
			nRRight = Right;
			
			return ( Size );
		}
		
		
		private void m_LLabelLaser_LinkClicked ( object sender, LinkLabelLinkClickedEventArgs e )
		{
			if ( this.m_LaserNodePulsFrequency != null )
			{
				if ( m_ComboBoxFrequency.Visible == false )
				{
					m_ComboBoxFrequency.Visible = true;
				
					// When the combo box is shown, it selects the laser's current frequency.
					// IndexOf returns -1 for a value not in the list, which clears the selection.
					int Frequency = (int) m_LaserNodePulsFrequency.Frequency.Get ();
					this.m_ComboBoxFrequency.SelectedIndex = m_LaserFrequencyList.IndexOf ( Frequency );
				}
				else
				{
					m_ComboBoxFrequency.Visible = false;
				}
			}
		}
		
		private void m_ComboBoxFrequency_SelectedIndexChanged ( object sender, EventArgs e )
		{
			// A frequency is written only while the combo box is visible and has a selection. The
			// selected index is looked up in m_LaserFrequencyList, which is aligned with the
			// items.
			if ( this.m_LaserNodePulsFrequency != null && m_ComboBoxFrequency.Visible && this.m_ComboBoxFrequency.SelectedIndex != -1 )
			{
				int nFrequency = (int) m_LaserFrequencyList [ m_ComboBoxFrequency.SelectedIndex ];
				m_LaserNodePulsFrequency.Frequency.Set ( nFrequency );
				m_Observer.Update ();
			}
		}
		
		private void m_StateInfo_Shutter_CheckedChanged(object sender, EventArgs e)
		{
			// The shutter active node is written only if the CanDo node exists, but the observer
			// is refreshed in every case.
			if ( GUISubject.Helper.ShutterHelper.GetShutterCanDo ( LightSourceQualifier ) != null )
			{
				GUISubject.Helper.ShutterHelper.GetShutterActive ( LightSourceQualifier ).Set ( m_StateInfo_Shutter.Checked );
			}
			m_Observer.Update ();
		}
	}
}
