/*
 * Builds a WinForms panel for an AOTF whose qualifier must be the visible one: a shutter toggle,
 * one slider per visible laser line, and link labels that open a laser power panel and an EPS
 * values dialog. Create registers the shutter can-do, active and blocked entries with the
 * inherited observer. UpdateObserver then copies changes in those entries into the toggle, and
 * toggling the control writes the shutter state back. UpdateLaserLineList lays the sliders out
 * from left to right and sizes the panel around them. CheckSize and RelocateControls keep the
 * panel and the labels fitted to the parent.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using HWServerConnection;
using VelmeTro.GUI;

namespace LASLife.Modules
{
	// class ModuleAOTF_VisibleLaser defines the GUI-Module for a visible AOTF/laser system
	public class ModuleAOTF_VisibleLaser : ModuleAOTFObserver
	{
		/// <summary>
		/// Set from NodeAotf.CanDoPowerControl by the node constructor; the parameterless
		/// constructor leaves it at its default false, so the EPS label is created hidden there.
		/// </summary>
		private bool EPSVisible;
		public ModuleAOTF_VisibleLaser(ServerStateNode_AOTF NodeAotf) : base(NodeAotf)
		{
			// Any node whose AOTF qualifier is not the visible one throws here, before any control
			// is created.
			if ( (this.m_eAOTFQualifier != BRABETIX.EAotfQualifier.eVisible) )
			{
				// incompatible parameter
				throw new System.Exception();
			}

			// Must be assigned before Create, because CreateEpsLabel reads it to set the label's
			// visibility.
			this.EPSVisible = NodeAotf.CanDoPowerControl.Value;
			this.Create();
		}

		public ModuleAOTF_VisibleLaser() : base(BRABETIX.ELightSourceQualifier.eLS_Visible)
		{
			this.Create();
		}

		void Create()
		{			
			// Registering these three entries is what lets HasEntryChanged in UpdateObserver
			// report changes to them.
			m_Observer.Register(GUISubject.Helper.ShutterHelper.GetShutterCanDo(this.LightSourceQualifier));
			m_Observer.Register(GUISubject.Helper.ShutterHelper.GetShutterActive(this.LightSourceQualifier));
			m_Observer.Register(GUISubject.Helper.ShutterHelper.GetShutterBlocked(this.LightSourceQualifier));
			
			CreateActiveStateInfoControls();

			// Only if a line exists that supports LinearOutputPower you want to see the Power Button!
			foreach(ServerStateNode_Laser laser in ServerStateNode_Root.Instance.Confocal.LaserList )
			{
				// The laser power label is created once, as soon as any laser in the list supports
				// linear output power; if none does, it is not created here.
				if (laser.CanDoLinearOutputPower.Value )
				{
					CreateLabel();
					break;
				}
			}
			
			CreateEpsLabel();
		}

		protected override void UpdateObserver(object source,
			System.EventArgs e)
		{
			// Always call the Observer in the Base class
			// the Observer in AOTF Base class take care about
			// all States that should be the same in both Modules AOTF and AOTF Expanded
			base.UpdateObserver(source, e);

			if ( (m_Observer.HasEntryChanged(GUISubject.Helper.ShutterHelper.GetShutterActive(this.LightSourceQualifier))) ||
				 (m_Observer.HasEntryChanged(GUISubject.Helper.ShutterHelper.GetShutterBlocked(this.LightSourceQualifier)))    )
			{
				// Update the Active State of this AOTF
				this.m_StateInfo_Shutter.CheckedChanged -= new System.EventHandler(m_StateInfo_Shutter_CheckedChanged);
				// Checked is true only when the shutter is active and not blocked, e.g. active
				// with blocked set gives unchecked; the handler is detached around this assignment
				// so the change is not written back to the shutter.
				this.m_StateInfo_Shutter.Checked = ((bool)(GUISubject.Helper.ShutterHelper.GetShutterActive(this.LightSourceQualifier).Get()) && (GUISubject.Helper.ShutterHelper.GetShutterBlocked(this.LightSourceQualifier).Value == false) ) ;
				this.m_StateInfo_Shutter.CheckedChanged += new System.EventHandler(m_StateInfo_Shutter_CheckedChanged);
			}

			// The toggle is enabled only when the shutter can do its job and is not blocked; a
			// change to either entry re-evaluates it.
			if ( (m_Observer.HasEntryChanged(GUISubject.Helper.ShutterHelper.GetShutterCanDo(this.LightSourceQualifier))) ||
				 (m_Observer.HasEntryChanged(GUISubject.Helper.ShutterHelper.GetShutterBlocked(this.LightSourceQualifier))) )
			{
				// Update the Active State button Enable state
				this.m_StateInfo_Shutter.Enabled = ((bool)(GUISubject.Helper.ShutterHelper.GetShutterCanDo(this.LightSourceQualifier).Get()) && (GUISubject.Helper.ShutterHelper.GetShutterBlocked(this.LightSourceQualifier).Value == false) );
			}
		}

		/// <summary>
		/// Adds nothing to the base check and returns its result unchanged.
		/// </summary>
		public override bool CheckLasers()
		{
			// tell concrete class to own work is done
			return base.CheckLasers();
		}

		protected override void UpdateLaserLineList()
		{
			// first clean up the laser list
			base.UpdateLaserLineList();

			// Tracks the lowest slider bottom, which sets the panel height below.
			int bottomLastSlider = 0;
			if (m_eAOTFQualifier == BRABETIX.EAotfQualifier.eVisible)
			{
				foreach(ServerStateNode_AOTFLaserLine lonode in m_NodeAOTF)
				{	
					ModuleAOTFSlider ms;

					// Lines that are not visible get neither a slider nor a horizontal slot.
					if ( (bool) lonode.IsLineVisible.Get() )
					{						
						ms = new ModuleAOTFSlider();		
						ms.Size = new System.Drawing.Size(42, m_nHeightOfSliderModule);
						ms.Wavelength = (int) lonode.WaveLength.Get();
						ms.LaserColor = VelmeTro.Drawing.Draw.GetColorFromWaveLength( ms.Wavelength );
						ms.Qualifier = this.m_eAOTFQualifier;
						ms.AOTFIndex = this.m_AOTFIndex;
						// Each slider is 42 pixels wide, but the start position advances by only
						// 34 pixels per visible line.
						ms.Location = new Point(this.m_NextPos, 40);
						ms.Minimum = Convert.ToInt32(m_NodeAOTF.IntensityMin.Get());
						ms.Maximum = Convert.ToInt32(m_NodeAOTF.IntensityMax.Get());
						// The line's first child is taken as its value node; the cast throws if
						// that child is of another type.
						ServerStateNode_AOTFLaserLineValue lonValue = (ServerStateNode_AOTFLaserLineValue)lonode[0];
						ms.RegisterObserver(lonValue);
						ms.RegisterObserver(lonode);
						// A slider is usable only if its line is not deactivated and
						// LaserLineEnabled accepts its wavelength.
						ms.Enabled = ( (!(bool)lonode.IsLineDeactivated.Get()) && LaserLineEnabled( lonode.WaveLength.Value ));					
				
						m_OutLaserLineList.Add(ms);
						this.m_ModuleAOTFSliderList.Add(ms);
						this.Controls.Add(ms);
				
						bottomLastSlider = Math.Max(bottomLastSlider, ms.Bottom);
						this.m_NextPos += 34;
					}
				}
				// For example, three visible lines starting at m_NextPos 8 leave m_NextPos at 110,
				// which gives a panel width of 120.
				this.Size = new Size(this.m_NextPos+10, bottomLastSlider + m_SpaceBottom);
			}
		}
 
		protected override void RelocateControls()
		{
			if (m_LLabelLaser != null)
			{
				// The laser power link sits 8 pixels from the left and 1 pixel above the bottom of
				// the client area; the EPS link is right-aligned, 13 pixels in from the panel
				// width.
				m_LLabelLaser.Location = new Point(8, this.ClientSize.Height - m_LLabelLaser.Height-1);
			}
			if (m_LEpsLabelLaser != null)
			{
				m_LEpsLabelLaser.Location = new Point(this.Width - m_LEpsLabelLaser.Width - 13, this.ClientSize.Height - m_LEpsLabelLaser.Height-1);
			}
		}

		protected void CreateActiveStateInfoControls()
		{
			m_StateInfo_Shutter = new LMSStateInfoControl();	

			m_StateInfo_Shutter.Checked = (bool)(GUISubject.Helper.ShutterHelper.GetShutterActive(this.LightSourceQualifier).Get());
			m_StateInfo_Shutter.Enabled = (bool)(GUISubject.Helper.ShutterHelper.GetShutterCanDo(this.LightSourceQualifier).Get());
			m_StateInfo_Shutter.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			m_StateInfo_Shutter.FixSize = VelmeTro.GUI.StateInfoSize.SShutter;
			m_StateInfo_Shutter.Location = new System.Drawing.Point(8, 8);
			m_StateInfo_Shutter.Text = m_AOTFTypeName;
			m_StateInfo_Shutter.CheckedChanged += new System.EventHandler(m_StateInfo_Shutter_CheckedChanged);
			this.Controls.Add(m_StateInfo_Shutter);
		}


		protected override void SetShutterText()
		{
			// The Graphics created from the window handle is used only to measure the caption, and
			// is disposed at the end of the method.
			Graphics gr = Graphics.FromHwnd(this.Handle);
			if ( m_eAOTFQualifier == BRABETIX.EAotfQualifier.eVisible )
			{
				m_StateInfo_Shutter.Text = m_AOTFTypeName;
				System.Drawing.SizeF size;
				size = gr.MeasureString(m_AOTFTypeName, m_StateInfo_Shutter.Font);
				// The toggle is widened to the measured caption width plus 40 pixels, and keeps
				// its height.
				m_StateInfo_Shutter.Size = new Size(Convert.ToInt32(size.Width) + 40, m_StateInfo_Shutter.Size.Height);
			}

			gr.Dispose();
		}

		protected void CreateLabel()
		{
			m_LLabelLaser = new VelmeTro.GUI.LMSLinkLabel();
			m_LLabelLaser.TextAlign = ContentAlignment.MiddleLeft;
			m_LLabelLaser.AutoSize = true;
			m_LLabelLaser.Text = "Laser Power";
			m_LLabelLaser.LinkClicked += new LinkLabelLinkClickedEventHandler(m_LLabelLaser_LinkClicked);
			this.Controls.Add(m_LLabelLaser);
		}

		protected void CreateEpsLabel()
		{
			m_LEpsLabelLaser = new VelmeTro.GUI.LMSLinkLabel();
			m_LEpsLabelLaser.TextAlign = ContentAlignment.MiddleLeft;
			m_LEpsLabelLaser.AutoSize = true;
			m_LEpsLabelLaser.Text = "Eps Laser Values";
			m_LEpsLabelLaser.LinkClicked += new LinkLabelLinkClickedEventHandler(m_LEpsLabelLaser_LinkClicked);
			m_LEpsLabelLaser.Visible = EPSVisible;
			this.Controls.Add(m_LEpsLabelLaser);
		}

		public override void SetAOTF(ServerStateNode_AOTF NodeAotf,
			int nAOTFIndex,
			ref System.Collections.ArrayList LaserLineList)
		{
			base.SetAOTF(NodeAotf, nAOTFIndex, ref LaserLineList);
			// The qualifier is checked only after base.SetAOTF has run, so a node that is not
			// visible throws after the base has already taken it.
			if (m_eAOTFQualifier != BRABETIX.EAotfQualifier.eVisible)
			{
				// incompatible parameter
				throw new System.Exception();
			}
		}

		/// <summary>
		/// Width only ever grows, to the right edge of the rightmost state-info control plus 8.
		/// Height comes from the parent when there is one, unless a slider had to be reset to the
		/// module height; that slider's bottom plus the bottom spacing then wins.
		/// </summary>
		public override Size CheckSize()
		{			
			int widthControls = 0;			
			int height = this.Height;

			if( this.Parent != null )
				height = this.Parent.Height;

			foreach(Control c in this.Controls)
			{
				if ( c is LMSStateInfoControl )
				{
					if ( widthControls < c.Right )
					{
						widthControls = c.Right;
					}
				}

				if (c is ModuleAOTFSlider)
				{
					if (c.Height != m_nHeightOfSliderModule)
					{
						c.Height = m_nHeightOfSliderModule;
						height = c.Bottom + m_SpaceBottom;
						OnSizeChanged();
					}
				}
			}

			// + 8 is for the border params in Mainframe.cs (checkForPanelSize())
			if (widthControls + 8 > this.Width)
			{
				this.Size = new Size(widthControls + 8, this.Height);
				OnSizeChanged();
			}

			if (height != this.Height)
			{
				this.Height = height;
			}

			return this.Size;
		}

		private void m_StateInfo_Shutter_CheckedChanged(object sender,
			System.EventArgs e)
		{
			// Writes the toggle state into the shutter-active entry, then updates the observer.
			GUISubject.Helper.ShutterHelper.GetShutterActive(this.LightSourceQualifier).Set(m_StateInfo_Shutter.Checked);
			this.m_Observer.Update();
		}

		private void m_LLabelLaser_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ModuleLaserPower mlp = new ModuleLaserPower();
			// Each click creates a new laser power module and floats it over the main frame.
			mlp.FloatPanel(LASLife.MainFrame.Instance, false);
		}

		private void m_LEpsLabelLaser_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Opens a new modal EPS dialog for this AOTF node on each click.
			LASAF.Modules.ModuleEpsLaser mlp = new LASAF.Modules.ModuleEpsLaser(m_NodeAOTF);
			mlp.ShowDialog();
		}
	}
}
