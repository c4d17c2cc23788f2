/*
 * Mirrors the external AOTF's shutter state, draws an intensity slider for each visible laser
 * line, and lets the user pick a pulse frequency for a pulsed laser and switch two-laser PIE.
 * CheckLasers scans the confocal laser list and fills the shared fields that later steps read: the
 * pulsed flag, the frequency list, the pulsed laser node and the PIE flag. CreateControls builds
 * the controls in a fixed order, and UpdateLaserLineList adds sliders and sizes the panel. Server
 * changes arrive through UpdateObserver, which updates the shutter, the combo box and the PIE
 * button, while user actions write back to the server nodes and call m_Observer.Update().
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using BRABETIX;
using GUISubject.Helper;
using SoftwarePatterns;
using GUILogic;

using VelmeTro.GUI;
using VelmeTro.Drawing;
using HWServerConnection;

namespace LASLife.Modules
{
	/// <summary>
	/// AOTFExtern observes the AOTF of a paralax PC.
	/// It displays AOTFExtern (pulsed) shutter state and frequency. If the laser line is activated, it also shows the laser intensity
	/// </summary>
	public class ModuleAOTF_ChaserUV : ModuleAOTFObserver
	{
		#region Members

		/// <summary>
		/// true when UV405 in System/Config is set to Pulsed
		/// </summary>
		private bool m_bUV405PulsedLaser;

		/// <summary>
		/// Set by CheckLasers when the pulsed laser it last counted was at least the second. It
		/// gates the per-notification CheckLaserActivated call and, together with bCanDoDFLIM, the
		/// PIE button's visibility.
		/// </summary>
		private bool bCanDoPIE;

		/// <summary>
		/// Assigned only in UpdateLaserLineList, to true, when a visible line is built while a
		/// pulsed laser exists. It adds 80 px of panel width and is needed for the PIE button to
		/// show.
		/// </summary>
		private bool bCanDoDFLIM;

		/// <summary>
		/// List with possible frequencies which the UV 405 can manage
		/// </summary>
		private ArrayList m_LaserFrequencyList = new ArrayList();

		/// <summary>
		/// PulsedFrequency Node of UV 405
		/// </summary>
		private ServerStateNode_Laser m_LaserNodePulsFrequency;

		/// <summary>
		/// Always assigned together with m_LaserNodePulsFrequency, to the same pulsed laser node,
		/// so both fields name one laser. Its TwoLaserPIE flag follows the PIE button.
		/// </summary>
		private ServerStateNode_Laser m_LaserNodePIE;

		/// <summary>
		/// ComboBox to select the pulsed frequency for the pulsed UV 405
		/// </summary>
		protected LMSComboBox m_ComboBoxFrequency;

		/// <summary>
		/// Enabled only while exactly two lines have an intensity above zero.
		/// </summary>
		protected RALVONOPushButton m_ButtonPIE;

		/// <summary>
		/// Shows half the pulse frequency, and only while the PIE button is checked.
		/// </summary>
		protected LMSLabel m_labelPIE;

		private ToolTip m_ToolTip = new ToolTip();
		#endregion

		#region Constructor + Dispose

		/// <summary>
		/// Register and RelocateControls run after the base constructor and dereference the label,
		/// the combo box, the PIE controls and the shutter control. Those controls must therefore
		/// already exist when this body runs.
		/// </summary>
		public ModuleAOTF_ChaserUV(ServerStateNode_AOTF NodeAotf)
			: base(NodeAotf)
		{
			Register();
			RelocateControls();
		}

		/// <summary>
		/// The observer is disposed and set to null here, before base.Dispose runs.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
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

		/// <summary>
		/// Use this constructor if you want to be independent from an SystemConfiguration file.<br/>
		/// Like: ModuleAOTFObserver AOTFObserver=new ModuleAOTFObserver(new ApplicationConfiguration(ELightSourceQualifier.AOTF1);
		/// </summary>
		public ModuleAOTF_ChaserUV()
			: base(ELightSourceQualifier.AOTFExtern)
		{
			Register();
			RelocateControls();
		}

		#endregion

		#region Private/Protected Methods
		// ------------------------------------------------------------------
		/// <summary>
		/// Register all states for that controls have to watch
		/// </summary>
		// ------------------------------------------------------------------
		private void Register()
		{
			// These four entries drive the shutter and ATL-mode branches of UpdateObserver.
			m_Observer.Register(ShutterHelper.GetShutterCanDo(ELightSourceQualifier.AOTFExtern));
			m_Observer.Register(ShutterHelper.GetShutterActive(ELightSourceQualifier.AOTFExtern));
			m_Observer.Register(ShutterHelper.GetShutterBlocked(ELightSourceQualifier.AOTFExtern));
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);

			// Only set if CheckLasers found a pulsed laser before this call; otherwise no
			// frequency or PIE changes are observed.
			if (m_LaserNodePulsFrequency != null)
			{
				m_Observer.Register(m_LaserNodePulsFrequency.Frequency);
			}

			if (m_LaserNodePIE != null)
			{
				m_Observer.Register(m_LaserNodePIE.TwoLaserPIE);
			}


		}

		/// <summary>
		/// Function for create the controls to show and change the pulsed UV 405 frequency.
		/// </summary>
		protected void CreateFrequencyControl()
		{
			// Combobox for frequency control
			m_ComboBoxFrequency = new LMSComboBox();
			
			m_ComboBoxFrequency.Name = "m_ComboBoxFrequency";
			m_ComboBoxFrequency.ReadOnly = true;
			m_ComboBoxFrequency.Width = Width - 10;
			
			// Initial spot just below the shutter control; RelocateControls later moves it to the
			// right of the sliders.
			m_ComboBoxFrequency.Location = new Point(5, m_StateInfo_Shutter.Bottom + 10);
			
			m_ComboBoxFrequency.Width = Width - 10;

			// at the beginning the combox has to hide!
			m_ComboBoxFrequency.Visible = m_bUV405PulsedLaser;

			// if combobox in System setting activated/UV405 is free configurable
			// else combobox will be hide
			// event eventhandler in which the change of frequency will setting
			m_ComboBoxFrequency.SelectedIndexChanged += new System.EventHandler(this.m_ComboBoxFrequency_SelectedIndexChanged);

			this.Controls.Add(m_ComboBoxFrequency);
		}

		protected void CreatePIEControl()
		{
			// The tooltip is attached to the button and tells the user that exactly two pulsed
			// lasers must be active.
			ToolTip toolTip1 = new ToolTip();
			m_ButtonPIE = new RALVONOPushButton();

			m_ButtonPIE.Text = "2-laser-PIE";
			m_ButtonPIE.Width = Width - 10;
			m_ButtonPIE.Location = new System.Drawing.Point(5, 80);
			// Uses the combo box width, so CreateFrequencyControl must run before this method.
			m_ButtonPIE.Size = new System.Drawing.Size(m_ComboBoxFrequency.Width, 25);
			m_ButtonPIE.Visible = false;
			m_ButtonPIE.Enabled = false;
			m_ButtonPIE.TabIndex = 1;
			m_ButtonPIE.CheckStateChanged += new System.EventHandler(m_ButtonPIE_CheckStateChanged);
			toolTip1.SetToolTip(this.m_ButtonPIE, "Please, activate exactly 2 pulsed lasers.");
			toolTip1.Active = true;


			m_labelPIE = new LMSLabel();

			m_labelPIE.Location = new System.Drawing.Point(5, 80);
			m_labelPIE.Name = "m_labelPIE";
			m_labelPIE.Size = new System.Drawing.Size(100, 25);
			m_labelPIE.AutoSize = true;
			m_labelPIE.TabIndex = 2;
			m_labelPIE.Text = "PIE frequency:";
			m_labelPIE.Visible = false;
			m_labelPIE.Enabled = true;

			this.Controls.Add(m_ButtonPIE);
			this.Controls.Add(m_labelPIE);
		}

		void m_ButtonPIE_CheckStateChanged(object sender, EventArgs e)
		{
			// Every check-state change of the button is forwarded to the server flag.
			SetTwoLaserPIE();
		}

		/// <summary>
		/// Writes the button state to the server, notifies observers, then refreshes the PIE label.
		/// It does nothing while no pulsed laser node is known.
		/// </summary>
		protected void SetTwoLaserPIE()
		{
			if (m_LaserNodePIE != null)
			{
				m_LaserNodePIE.TwoLaserPIE.Set(m_ButtonPIE.Checked);
				m_Observer.Update();

				UpdatePIEfreq();

			}
		}

		/// <summary>
		/// Callers reach this only after checking the laser node for null, because the frequency
		/// node is read without a check when the button is checked.
		/// </summary>
		protected void UpdatePIEfreq()
		{
			// if PIE is checked then show PIE freq.

			if (m_ButtonPIE.Checked)
			{
				m_labelPIE.Visible = true;

				int iFreqPulsed = (int)m_LaserNodePulsFrequency.Frequency.Get();
				// The division is done as float so odd values keep their half. For example, 25 MHz
				// becomes 12.5 and the label reads "PIE frequency: 12.5 MHz", while 40 gives "20".
				float iFreqPIE = (float)iFreqPulsed / 2;

				Double valeur;
				string toto;

				valeur = Math.Round(iFreqPIE, 1);
				// Convert.ToString uses the current culture, so the decimal separator follows the
				// system locale.
				toto = System.Convert.ToString(valeur);

				m_labelPIE.Text = "PIE frequency: " + toto + " MHz";
			}
			else
			{
				m_labelPIE.Visible = false;
			}
		}

		/// <summary>
		/// show only the current lightsource state (Active or Shared) without to control them
		/// </summary>
		protected void CreateActiveStateInfoControls()
		{
			// Read once to set the starting state; later changes arrive through UpdateObserver.
			bool bCanDo = (bool)ShutterHelper.GetShutterCanDo(ELightSourceQualifier.AOTFExtern).Get();
			bool bActive = (bool)ShutterHelper.GetShutterActive(ELightSourceQualifier.AOTFExtern).Get();

			m_StateInfo_Shutter = new LMSStateInfoControl();
			m_StateInfo_Shutter.Checked = bActive;
			m_StateInfo_Shutter.Enabled = bCanDo;
			m_StateInfo_Shutter.Anchor = AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Left;
			m_StateInfo_Shutter.FixSize = StateInfoSize.Fix2State;
			m_StateInfo_Shutter.Location = new System.Drawing.Point(8, 8);
			// Left empty here; SetShutterText fills the text and widens the control to fit it.
			m_StateInfo_Shutter.Text = "";

			m_StateInfo_Shutter.CheckedChanged += new System.EventHandler(this.m_StateInfo_Shutter_CheckedChanged);
			this.Controls.Add(m_StateInfo_Shutter);
			SetShutterText();
		}

		/// <summary>
		/// Creates the frequency label control
		/// </summary>
		protected void CreateLabel()
		{
			// The guard ensures the link label is created only once, even if this method is called
			// again.
			if (m_LLabelLaser == null)
			{
				m_LLabelLaser = new LMSLinkLabel();
				m_LLabelLaser.Name = "LLabelLaser405Pulsed";
				m_LLabelLaser.Anchor = AnchorStyles.Top | AnchorStyles.Left;
				m_LLabelLaser.TextAlign = ContentAlignment.MiddleLeft;
				m_LLabelLaser.AutoSize = true;
				m_LLabelLaser.Text = "Frequency";
				m_LLabelLaser.Location = new Point(5, this.Height - m_LLabelLaser.Height - 1);
				m_LLabelLaser.LinkClicked += new LinkLabelLinkClickedEventHandler(this.m_LLabelLaser_LinkClicked);

				// if System Setting to UV 405 = PulsedLaser (true)
				m_LLabelLaser.Visible = m_bUV405PulsedLaser;

				this.Controls.Add(m_LLabelLaser);
			}
		}

		/// <summary>
		/// The order matters. The shutter control comes first because the combo box location uses
		/// its Bottom, and the combo box comes before the PIE button because the button copies its
		/// width. InitFrequencyControl runs last because it fills the combo box.
		/// </summary>
		protected override void CreateControls()
		{
			CreateActiveStateInfoControls();

			CreateLabel();

			CreateFrequencyControl();

			CreatePIEControl();

			
			InitFrequencyControl();
		}

		/// <summary>
		/// The handler is detached while Checked is set so the change is not written back to the
		/// server. The box shows active and not blocked; for example, active with blocked gives
		/// unchecked.
		/// </summary>
		protected override void UpdateObserver(object source, EventArgs e)
		{
			if (m_Observer.HasEntryChanged(ShutterHelper.GetShutterActive(LightSourceQualifier)) || 
				m_Observer.HasEntryChanged(ShutterHelper.GetShutterBlocked(LightSourceQualifier)))
			{
				m_StateInfo_Shutter.CheckedChanged -= new System.EventHandler(this.m_StateInfo_Shutter_CheckedChanged);
				m_StateInfo_Shutter.Checked = ((bool)ShutterHelper.GetShutterActive(LightSourceQualifier).Get()) && !(ShutterHelper.GetShutterBlocked(LightSourceQualifier).Value);
				m_StateInfo_Shutter.CheckedChanged += new System.EventHandler(this.m_StateInfo_Shutter_CheckedChanged);
			}

			// The shutter control can only be used when the shutter can act and is not blocked.
			if (m_Observer.HasEntryChanged(ShutterHelper.GetShutterCanDo(LightSourceQualifier)) || 
				m_Observer.HasEntryChanged(ShutterHelper.GetShutterBlocked(LightSourceQualifier)))
			{
				m_StateInfo_Shutter.Enabled = ((bool)ShutterHelper.GetShutterCanDo(LightSourceQualifier).Get()) && !(ShutterHelper.GetShutterBlocked(LightSourceQualifier).Value);
			}

			// update m_ComboBoxFrequency
			if (m_LaserNodePIE != null)
			{
				// m_LaserNodePIE and m_LaserNodePulsFrequency are the same node, so this keeps the
				// combo box in step with frequency changes made elsewhere.
				if (m_Observer.HasEntryChanged(m_LaserNodePIE.Frequency))
				{
					RefreshFrequency();
				}
			}

			// The active-line count can change with any intensity update, so the PIE button is
			// rechecked on every notification.
			if (bCanDoPIE)
			{
				CheckLaserActivated();
			}

			// PIE is only offered in some ATL modes, so a mode change re-evaluates visibility.
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ATL.ATLMode))
			{
				SetPIEVisibility();
			}
		}

		/// <summary>
		/// Now checking if UV 405 is pulsed
		/// </summary>
		public override bool CheckLasers()
		{
			// Each pulsed laser appends its frequencies to the list, and the last one found
			// becomes the node for both fields. For example, with the second and third lasers
			// pulsed, the count reaches 2, bCanDoPIE is true, the nodes point to the third laser,
			// and the list holds both frequency lists one after the other.
			m_bUV405PulsedLaser = false;
			int nLaserPulsedCount = 0;

			m_LaserFrequencyList.Clear();

			foreach (ServerStateNode_Laser server in ServerStateNode_Root.Instance.Confocal.LaserList)
			{
				bool bLaserPulsed = (bool)server.CanDoPulseFreq.Get();

				if (bLaserPulsed)
				{
					m_bUV405PulsedLaser = true;
					nLaserPulsedCount++;

					m_LaserNodePulsFrequency = server;
					m_LaserNodePIE = server;

					// Frequencies are concatenated without removing duplicates, so later IndexOf
					// lookups return the first match.
					Array PulsedFreqValues = (Array)server.FrequencyList.Get();
					foreach (int fre in PulsedFreqValues)
					{
						m_LaserFrequencyList.Add(fre);
					}

					if (nLaserPulsedCount >= 2)
					{
						bCanDoPIE = true;
					}
					else
					{
						bCanDoPIE = false;
					}

				} // if (bLaserPulsed)
			}

			// True when at least one laser reports that it can pulse.
			return m_bUV405PulsedLaser;
		}

		protected override void UpdateLaserLineList()
		{
			// The base class runs first; sliders are then appended to the lists it works with.
			base.UpdateLaserLineList();

			int iMaxBottom = 0;


			if (m_eAOTFQualifier == EAotfQualifier.eChaserUV)
			{
				// Add sliders
				foreach (ServerStateNode_AOTFLaserLine server in m_NodeAOTF)
				{
					if ((bool)server.IsLineVisible.Get())
					{
						ModuleAOTFSlider SliderCtrl = new ModuleAOTFSlider();

						// Sliders are 42 px wide and placed at m_NextPos, which this loop
						// advances.
						SliderCtrl.Size = new Size(42, m_nHeightOfSliderModule);

						SliderCtrl.Wavelength = (int)server.WaveLength.Get();

						SliderCtrl.LaserColor = Draw.GetColorFromWaveLength(SliderCtrl.Wavelength);

						SliderCtrl.Qualifier = m_eAOTFQualifier;
						SliderCtrl.AOTFIndex = m_AOTFIndex;

						SliderCtrl.Location = new Point(m_NextPos, 40);

						// Read from the Minimum/Maximum and not from system config
						// because for example the UV 405 has not the same intensity as the others
						SliderCtrl.Minimum = Convert.ToInt32((double)m_NodeAOTF.IntensityMin.Get());
						SliderCtrl.Maximum = Convert.ToInt32((double)m_NodeAOTF.IntensityMax.Get());

						// Child 0 is the line's intensity value node; CheckLaserActivated reads
						// the same child.
						ServerStateNode_AOTFLaserLineValue ValueNode = (ServerStateNode_AOTFLaserLineValue)server[0];
						SliderCtrl.RegisterObserver(ValueNode);
						SliderCtrl.RegisterObserver(server);

						// Disabled when the line is deactivated or LaserLineEnabled rejects its
						// wavelength.
						SliderCtrl.Enabled = !(bool)server.IsLineDeactivated.Get() && LaserLineEnabled(server.WaveLength.Value);

						// A line with wavelength >= 1 advances x by 34. With a pulsed laser, a
						// visible slider adds another 34, so m_NextPos 10 becomes 78 after one
						// slider.
						if ((int)server.WaveLength.Get() >= 1)
						{
							m_NextPos = m_NextPos + 34;
						}

						if (m_eAOTFQualifier == EAotfQualifier.eChaserUV && m_bUV405PulsedLaser)
						{
							SliderCtrl.LaserColor = Draw.GetColorFromWaveLength(SliderCtrl.Wavelength);
							bCanDoDFLIM = true;

							if (SliderCtrl.Visible)
							{
								m_NextPos = m_NextPos + 34;
							}
						}
						m_OutLaserLineList.Add(SliderCtrl);
						m_ModuleAOTFSliderList.Add(SliderCtrl);

						this.Controls.Add(SliderCtrl);

						iMaxBottom = Math.Max(iMaxBottom, SliderCtrl.Bottom);
					}
				} // foreach


				// Extra width leaves room for the frequency and PIE controls.
				int iExtraHeight = 0;

				if (bCanDoDFLIM)
				{
					iExtraHeight = 80;
				}

				// initial check
				CheckLaserActivated();

				// Width is the next slider position plus the extra width plus 10; height is the
				// lowest slider bottom plus the bottom spacing.
				this.Size = new Size(m_NextPos + iExtraHeight + 10, iMaxBottom + m_SpaceBottom);

			} // if AOTFExtern



		}

		protected void CheckLaserActivated()
		{
			// Counts lines whose first child has an intensity above zero. Exactly two enables the
			// button; any other count shows the server flag on the button, clears it if set,
			// disables the button and hides the label.
			int iActiveCount = 0;

			foreach (ServerStateNode_AOTFLaserLine server in m_NodeAOTF)
			{
				ServerStateNode_AOTFLaserLineValue server1 = (ServerStateNode_AOTFLaserLineValue)server[0];

				if (server1.Intensity.Value > 0)
				{
					iActiveCount++;
				}
			}

			// if only 2 lasers are active then activate the PIE checkbox
			if (iActiveCount == 2)
			{
				m_ButtonPIE.Enabled = true;
			}
			else
			{
				if (m_LaserNodePIE != null)
				{
					m_ButtonPIE.Checked = (bool)m_LaserNodePIE.TwoLaserPIE.Get();

					if (m_ButtonPIE.Checked)
					{
						m_ButtonPIE.Checked = false;
					}
				}

				m_ButtonPIE.Enabled = false;
				m_labelPIE.Visible = false;
			}

			// Invalidate followed by Update repaints the button at once instead of waiting for the
			// message loop.
			m_ButtonPIE.Invalidate();
			m_ButtonPIE.Update();
		}

		public override void SetAOTF(ServerStateNode_AOTF NodeAotf, int nAOTFIndex, ref ArrayList LaserLineList)
		{
			// The base class is set up first; any qualifier other than ChaserUV throws, and then
			// the shutter visibility is set.
			base.SetAOTF(NodeAotf, nAOTFIndex, ref LaserLineList);

			if (m_eAOTFQualifier != EAotfQualifier.eChaserUV)
			{
				throw new Exception();
			}

			NeedShutter();
		}

		protected override void RelocateControls()
		{
			// The link label sits at the bottom left. The combo box sits right of the sliders,
			// under the shutter control and with the same width. The PIE button is 35 px above the
			// link label, and the PIE label is 3 px below the button.
			m_LLabelLaser.Location = new Point(8, ClientSize.Height - m_LLabelLaser.Height - 1);

			// combobox
			m_ComboBoxFrequency.Location = new Point(m_NextPos + 3, m_StateInfo_Shutter.Bottom + 10);
			m_ComboBoxFrequency.Width = m_StateInfo_Shutter.Width;

			// button
			m_ButtonPIE.Location = new Point(m_ComboBoxFrequency.Left, m_LLabelLaser.Top - 35);
			m_ButtonPIE.Width = m_ComboBoxFrequency.Width;

			// label
			m_labelPIE.Location = new Point(m_ComboBoxFrequency.Left + 2, m_ButtonPIE.Bottom + 3);
			m_labelPIE.Height = 25;

			SetPIEVisibility();

		}

		protected void SetPIEVisibility()
		{
			// The ATL mode node is read as an int and cast to the mode enum.
			EATLUIMode eMode = (EATLUIMode)(int)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();

			// PIE is only shown in the SPC channel 2 and 3 modes. The label follows the button's
			// visibility only while the button is checked.
			if (eMode == EATLUIMode.SPCCh3Active || eMode == EATLUIMode.SPCCh2Active)
			{
				m_ButtonPIE.Visible = (bCanDoPIE && bCanDoDFLIM);


				if (m_ButtonPIE.Checked)
				{
					m_labelPIE.Visible = m_ButtonPIE.Visible;
				}

			}
			else
			{
				m_ButtonPIE.Visible = false;
				m_labelPIE.Visible = false;
			}
		}

		/// <summary>
		/// Sets the shutter text. The text has the form [Wavelength] module function like "488 IntFscan".
		/// Depending on pulsed laser settings
		/// the text changed to 488 IntFscan Pulsed
		/// </summary>
		protected override void SetShutterText()
		{
			// A Graphics object for the control's window measures the text and is disposed at the
			// end. The control becomes text width plus 40 px, and the combo box copies that width.
			Graphics g = Graphics.FromHwnd(Handle);

			if (m_eAOTFQualifier == EAotfQualifier.eChaserUV)
			{
				string stext = "";

				if (m_bUV405PulsedLaser)
				{
					stext = "Ext. Pulsed";
				}
				else
				{
					stext = "Ext. UV";
				}

				m_StateInfo_Shutter.Text = stext;
				SizeF SizeText = g.MeasureString(stext, m_StateInfo_Shutter.Font);
				m_StateInfo_Shutter.Size = new Size(Convert.ToInt32(SizeText.Width) + 40, m_StateInfo_Shutter.Size.Height);
				if (m_ComboBoxFrequency != null)
				{
					m_ComboBoxFrequency.Width = m_StateInfo_Shutter.Width;
				}
			}
			g.Dispose();
		}

		/// <summary>
		/// Sets Shutter CheckBox visible or invisible depending on shutter from system config
		/// </summary>
		private void NeedShutter()
		{
			// Defaults to hidden when there is no can-do node for this light source.
			bool bNeedShutter = false;
			if (ShutterHelper.GetShutterCanDo(LightSourceQualifier) != null)
			{
				bNeedShutter = (bool)ShutterHelper.GetShutterCanDo(LightSourceQualifier).Get();
			}
			m_StateInfo_Shutter.Visible = bNeedShutter;
		}

		/// <summary>
		/// Initial setting of m_ComboBoxFrequency
		/// </summary>
		private void InitFrequencyControl()
		{
			if (m_LaserNodePulsFrequency != null)
			{
				// The items mirror m_LaserFrequencyList index for index, so a SelectedIndex maps
				// straight back to a frequency. Setting the index raises SelectedIndexChanged,
				// which writes back only if the combo box is visible.
				m_ComboBoxFrequency.Items.Clear();

				foreach (int fre in m_LaserFrequencyList)
				{
					string toto = fre.ToString() + " MHz";
					m_ComboBoxFrequency.Items.Add(toto);
				}

				if (m_LaserNodePulsFrequency != null)
				{
					int iFreqPulsed = (int)m_LaserNodePulsFrequency.Frequency.Get();
					int iPulsIndex = m_LaserFrequencyList.IndexOf(iFreqPulsed);
					if (iPulsIndex >= 0)
					{
						m_ComboBoxFrequency.SelectedIndex = iPulsIndex;
					}
				}
			}
		}

		/// <summary>
		/// Refresh frequency the combo box of frequency
		/// </summary>
		public void RefreshFrequency()
		{
			// Selects the server's current frequency. If that value is not in the list, the
			// selection is left unchanged.
			if (m_LaserNodePulsFrequency != null)
			{
				int iFreqPulsed = (int)m_LaserNodePulsFrequency.Frequency.Get();
				int iPulsIndex = m_LaserFrequencyList.IndexOf(iFreqPulsed);
				if (iPulsIndex >= 0)
				{
					m_ComboBoxFrequency.SelectedIndex = iPulsIndex;
				}
			}
		}

		/// <summary>
		/// Resize the container using by if laser line sliders are switched on or off.It checks also every laser line
		/// use the same height.
		/// </summary>
		/// <returns></returns>
		public override Size CheckSize()
		{
			// Finds the rightmost visible control and forces every slider to the standard slider
			// height. The width only grows, to that right edge plus 8. The height becomes the
			// parent's height, or a slider bottom plus spacing when a slider had to be resized.
			int newWidth = 0;
			int iNewRight = 0;

			int iNewBottom = Height;
			if (Parent != null)
			{
				iNewBottom = Parent.Height;
			}


			foreach (Control ctrl in this.Controls)
			{
				
				if (iNewRight < ctrl.Right && ctrl.Visible)
				{
					iNewRight = ctrl.Right;

				}

				if (ctrl is ModuleAOTFSlider)
				{
					if (ctrl.Height != m_nHeightOfSliderModule)
					{
						ctrl.Height = m_nHeightOfSliderModule;
						iNewBottom = ctrl.Bottom + m_SpaceBottom;

						this.OnSizeChanged();

					}

					if (ctrl.Visible)
					{
						newWidth = Math.Max(ctrl.Right, newWidth);
					}
				}
			}



			if (iNewRight + 8 > this.Width)
			{
				this.Size = new Size(iNewRight + 8, this.Height);
				this.OnSizeChanged();
			}

			if (iNewBottom != Height)
			{
				Height = iNewBottom;

			}

			iNewRight = this.Right;

			return this.Size;
		}

		#endregion

		#region Events

		/// <summary>
		/// Toggles the combo box. When it is shown, it selects the current frequency; IndexOf gives
		/// -1 when that frequency is not listed.
		/// </summary>
		private void m_LLabelLaser_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{

			if (m_LaserNodePulsFrequency != null)
			{
				if (!m_ComboBoxFrequency.Visible)
				{
					m_ComboBoxFrequency.Visible = true;
					int iFreqPulsed = (int)m_LaserNodePulsFrequency.Frequency.Get();
					m_ComboBoxFrequency.SelectedIndex = m_LaserFrequencyList.IndexOf(iFreqPulsed);
				}
				else
				{
					m_ComboBoxFrequency.Visible = false;
				}
			}
		}

		/// <summary>
		/// The selected index is mapped back through the frequency list and written to the server,
		/// then observers are notified and the PIE label is refreshed. Selections made while the
		/// combo box is hidden, or an index of -1, are ignored.
		/// </summary>
		private void m_ComboBoxFrequency_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_LaserNodePulsFrequency != null)
			{
				if (m_ComboBoxFrequency.Visible && m_ComboBoxFrequency.SelectedIndex != -1)
				{
					int iSelectFreqValue = (int)m_LaserFrequencyList[m_ComboBoxFrequency.SelectedIndex];
					m_LaserNodePulsFrequency.Frequency.Set(iSelectFreqValue);
					m_Observer.Update();

					UpdatePIEfreq();

				}
			}
		}

		/// <summary>
		/// Set Shutter CheckBox state to AOTF confocal state
		/// </summary>
		private void m_StateInfo_Shutter_CheckedChanged(object sender, EventArgs e)
		{
			// The active flag is written only when a can-do node exists, but observers are
			// notified either way.
			if (ShutterHelper.GetShutterCanDo(LightSourceQualifier) != null)
			{
				ShutterHelper.GetShutterActive(LightSourceQualifier).Set(m_StateInfo_Shutter.Checked);
			}
			m_Observer.Update();
		}
		#endregion
	}
}
