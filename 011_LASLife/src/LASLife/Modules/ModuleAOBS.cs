/*
 * Shows one column per AOBS channel from the server state tree, with a fluorescence and a
 * reflection radio button and a double-mode check box for each laser line. The constructor
 * registers an observer on the list-wide flags and on each channel's entries, builds the controls,
 * and then syncs them from the server state. When the server changes, OnUpdateObserver re-syncs
 * the controls through UpdateStateOfAOBSLines. When the user changes a control, the CheckedChanged
 * handlers write the new value back to every channel whose laser line matches the control's Tag.
 * The m_bOnUpdateObserver flag keeps those handlers from writing back while the controls are being
 * synced from the server.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;
using VelmeTro.General;
using SoftwarePatterns;

using ResLibrary;

using HWServerConnection;

namespace LASLife.Modules
{
	/// <summary>
	/// Floating control panel whose left part is a fixed label column and whose right part grows by
	/// 50 pixels per channel.
	/// </summary>
	public class ModuleAOBS :
		VelmeTro.GUI.LMSControlPanel
	{
		private IObserver m_Observer = null;
		private LMSLabel m_LabelFluo = null;
		private LMSLabel m_LabelRefl = null;
		private LMSLabel m_LabelDoubleModeEnabled = null;
		/// <summary>
		/// Holds one AOBSLineControls per channel, in the order the AOBSList enumerates.
		/// UpdateStateOfAOBSLines matches the two by index.
		/// </summary>
		private ArrayList AOBSControls = null;

        // this flag is set to true while the OnUpdateObserver methode is runing. Its to avoid deadlock situations.
        private bool m_bOnUpdateObserver = false;

		public ModuleAOBS()
		{
            LinkHelp("DLG_acquire_aobs_configuration.html");

            // The entries registered here are exactly the ones OnUpdateObserver tests with
            // HasEntryChanged.
            m_Observer = SubjectManager.CreateObserver("ModuleAOBS");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);

            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.AOBSList.IsDoublingPossible);
            foreach( ServerStateNode_AOBSChannel AOBSLine in ServerStateNode_Root.Instance.Confocal.AOBSList )
            {
                m_Observer.Register(AOBSLine.IsUsed);
                m_Observer.Register(AOBSLine.IsReflection);
                m_Observer.Register(AOBSLine.IsDoubleModeEnabled);
                m_Observer.Register(AOBSLine.LaserLine);
            }
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.AOBSList.CandoEnhancedDynamics);

            // CreateControls must run before UpdateStateOfAOBSLines, which reads
            // AOBSControls.Count and m_LabelDoubleModeEnabled. Both are still null until then.
            InitModule();
            InitControl();
            CreateControls();
            UpdateStateOfAOBSLines();
		}

		private void InitModule()
		{
			this.Name = "ModuleAOBS";
		}

		protected override void Dispose( bool disposing )
		{
			// The observer is disposed before the base class tears down the controls.
			if( m_Observer != null )
			{
				m_Observer.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Module Interface

        /// <summary>
        /// ORs together the changed state of every registered entry and re-syncs the controls only
        /// if at least one changed.
        /// </summary>
        private void OnUpdateObserver(Object sender, EventArgs e)
        {
            try
            {
                // While this flag is set, the Checked assignments in UpdateStateOfAOBSLines still
                // raise CheckedChanged, but the handlers return at once and so do not echo server
                // values back. The finally block clears the flag even if the update throws.
                m_bOnUpdateObserver = true;

                bool bNeedsUpdate = false;
                bNeedsUpdate |= m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.AOBSList.IsDoublingPossible);
                bNeedsUpdate |= m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.AOBSList.CandoEnhancedDynamics);
                foreach( ServerStateNode_AOBSChannel AOBSLine in ServerStateNode_Root.Instance.Confocal.AOBSList )
                {
                    bNeedsUpdate |= m_Observer.HasEntryChanged(AOBSLine.IsUsed);
                    bNeedsUpdate |= m_Observer.HasEntryChanged(AOBSLine.IsReflection);
                    bNeedsUpdate |= m_Observer.HasEntryChanged(AOBSLine.IsDoubleModeEnabled);
                    bNeedsUpdate |= m_Observer.HasEntryChanged(AOBSLine.LaserLine);
                }
                if (bNeedsUpdate == true) 
                {
                    UpdateStateOfAOBSLines();
                }
            }
            finally
            {
                m_bOnUpdateObserver = false;
            }
        }

        #endregion

        #region Control Events

        /// <summary>
        /// Tag holds the laser line value. Every channel with that laser line is updated, so two
        /// channels sharing a line both change.
        /// </summary>
        private void cbDoubleModeEnabled_CheckedChanged(object sender, EventArgs e)
        {
            if (m_bOnUpdateObserver) { return; }

            LMSCheckBox cb = (LMSCheckBox)sender;
            int iLine = (int)cb.Tag;
            foreach( ServerStateNode_AOBSChannel AOBSLine in ServerStateNode_Root.Instance.Confocal.AOBSList )
            {
                if( (int)AOBSLine.LaserLine.Get() == iLine )
                {
                    AOBSLine.IsDoubleModeEnabled.Set(cb.Checked);
                    m_Observer.Update();
                }
            }
        }
        /// <summary>
        /// Writes the inverse of its own state, so selecting fluorescence stores IsReflection
        /// false, the same value rbRefl_CheckedChanged stores when reflection is cleared.
        /// </summary>
        private void rbFluo_CheckedChanged(object sender, EventArgs e)
        {
            if (m_bOnUpdateObserver) { return; }

            LMSRadioButton rb = (LMSRadioButton)sender;
            int iLine = (int)rb.Tag;
            foreach( ServerStateNode_AOBSChannel AOBSLine in ServerStateNode_Root.Instance.Confocal.AOBSList )
            {
                if( (int)AOBSLine.LaserLine.Get() == iLine )
                {
                    AOBSLine.IsReflection.Set(!rb.Checked);
                    m_Observer.Update();
                }
            }
        }
        private void rbRefl_CheckedChanged(object sender, EventArgs e)
        {
            if (m_bOnUpdateObserver) { return; }

            LMSRadioButton rb = (LMSRadioButton)sender;
            int iLine = (int)rb.Tag;
            foreach( ServerStateNode_AOBSChannel AOBSLine in ServerStateNode_Root.Instance.Confocal.AOBSList )
            {
                if( (int)AOBSLine.LaserLine.Get() == iLine )
                {
                    AOBSLine.IsReflection.Set(rb.Checked);
                    m_Observer.Update();
                }
            }
        }

        /// <summary>
        /// Draws the panel's top, bottom and right edges plus row separators at y 30 and 60. These
        /// split the line label (y 1), fluorescence (33) and reflection (63) rows. The line at 90
        /// is drawn only while the double-mode row is shown.
        /// </summary>
        private void panel_Paint(object sender, PaintEventArgs e)
        {
            RALVONOPanel panel = (RALVONOPanel)sender;
            Graphics g = e.Graphics;
            Pen penSeparators = new Pen( LMSColor.AgateGray );

            g.DrawLine( penSeparators, 0, 0, panel.ClientRectangle.Width - 1, 0 );
            g.DrawLine( penSeparators, 0, panel.ClientRectangle.Bottom - 1, panel.ClientRectangle.Width - 1, panel.ClientRectangle.Bottom - 1 );
            g.DrawLine( penSeparators, panel.ClientRectangle.Width - 1, 0, panel.ClientRectangle.Width - 1, panel.ClientRectangle.Bottom );

            g.DrawLine( penSeparators, 0, 30, panel.ClientRectangle.Width - 1, 30 );
            g.DrawLine( penSeparators, 0, 60, panel.ClientRectangle.Width - 1, 60 );
            if( m_LabelDoubleModeEnabled.Visible == true )
            {
                g.DrawLine( penSeparators, 0, 90, panel.ClientRectangle.Width - 1, 90 );
            }
            penSeparators.Dispose();
        }


		/// <summary>
		/// Draws the box around the label column, spanning x 8 to 118 and y 25 to 144 to match the
		/// channel panels at y=25 with height 120. Its inner lines at 55, 85 and 115 are the panel
		/// separators 30, 60 and 90 shifted by 25.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			Graphics g = e.Graphics;
			Pen penSeparators = new Pen( LMSColor.AgateGray );
			g.DrawRectangle( penSeparators, 8, 25, 110, 119 );
			g.DrawLine( penSeparators, 9, 55,  118, 55 );
			g.DrawLine( penSeparators, 9, 85,  118, 85 );
            if( m_LabelDoubleModeEnabled.Visible == true )
            {
                g.DrawLine( penSeparators, 9, 115,  118, 115 );
            }
			penSeparators.Dispose();
		}

		protected void InitControl()
		{
            Text = ResObj.Instance.GetString("ID_ModuleAOBS_Caption");
			Floating = true;
		}

		protected void CreateControls()
		{
			AOBSControls = new ArrayList();
			CreateLabels();
			CreateAOBSControls();
		}


		/// <summary>
		/// The three labels start 1 pixel below each separator of the label box: at 56, 86 and 116.
		/// </summary>
		protected void CreateLabels()
		{
			m_LabelFluo = new LMSLabel();
			m_LabelFluo.Name = "m_LabelFluo";
			m_LabelFluo.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_LabelFluo.TextAlign = ContentAlignment.MiddleCenter;
			m_LabelFluo.Size = new Size( 108, 28 );
			m_LabelFluo.Location = new Point( 10, 56 );
			m_LabelFluo.Text = ResObj.Instance.GetString("ID_ModuleAOBS_Fluo");

			m_LabelRefl = new LMSLabel();
			m_LabelRefl.Name = "m_LabelRefl";
			m_LabelRefl.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_LabelRefl.TextAlign = ContentAlignment.MiddleCenter;
			m_LabelRefl.Size = new Size( 108, 28 );
			m_LabelRefl.Location = new Point( 10, 86 );
			m_LabelRefl.Text = ResObj.Instance.GetString("ID_ModuleAOBS_Refl");

			m_LabelDoubleModeEnabled = new LMSLabel();
			m_LabelDoubleModeEnabled.Name = "m_LabelDoubleModeEnabled";
			m_LabelDoubleModeEnabled.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_LabelDoubleModeEnabled.TextAlign = ContentAlignment.MiddleCenter;
			m_LabelDoubleModeEnabled.Size = new Size( 108, 28 );
			m_LabelDoubleModeEnabled.Location = new Point( 10, 116 );
			m_LabelDoubleModeEnabled.Text = ResObj.Instance.GetString("ID_ModuleAOBS_DoubleModeEnabled");

			Controls.Add(m_LabelFluo);
			Controls.Add(m_LabelRefl);
			Controls.Add(m_LabelDoubleModeEnabled);
		}

        protected void CreateAOBSControls()
		{
			// The first channel panel starts at x=119, just right of the label box's edge at 118.
			int iXPos = 119;
			int iRight = 0;
            string strUnit = " " + (string)ServerStateNode_Root.Instance.Confocal.AOBSList.LaserLineUnit.Get();
            foreach( ServerStateNode_AOBSChannel AOBSLine in ServerStateNode_Root.Instance.Confocal.AOBSList )
			{
				AOBSLineControls alcTmp = new AOBSLineControls();
                int iLine = (int)AOBSLine.LaserLine.Get();
                bool bIsUsed = (bool)AOBSLine.IsUsed.Get();

				RALVONOPanel Panel = new RALVONOPanel();
				Panel.BackColor = LMSColor.GrayWhite;
				Panel.Location = new Point( iXPos, 25 );
				Panel.Size = new Size( 50, 120 );
				Panel.Paint += new PaintEventHandler(this.panel_Paint);

				LMSLabel lblLine = new LMSLabel();
				lblLine.Anchor = AnchorStyles.Top | AnchorStyles.Left;
				lblLine.TextAlign = ContentAlignment.MiddleCenter;
				lblLine.Size = new Size( 48, 28 );
				lblLine.Location = new Point( 0, 1 );
				lblLine.Text = iLine.ToString() + strUnit;
				lblLine.Tag = iLine;
				lblLine.Enabled = bIsUsed;
				alcTmp.label = lblLine;

				LMSRadioButton rbFluo = new LMSRadioButton();
				rbFluo.BackColor = Color.White;
				rbFluo.Anchor = AnchorStyles.Top | AnchorStyles.Left;
				rbFluo.Size = new Size( 24, 23 );
				rbFluo.Location = new Point( 13, 33 );
				rbFluo.Text = "";
				rbFluo.Tag = iLine;
                // An unused line shows neither option selected, and its controls are disabled
                // below.
                if (bIsUsed == true) {
                    rbFluo.Checked = !(bool)AOBSLine.IsReflection.Get();
                }
                else {
                    rbFluo.Checked = false;
                }
				// The handler is attached only after Checked is set, so building the controls does
				// not write values back to the server.
				rbFluo.CheckedChanged += new EventHandler(this.rbFluo_CheckedChanged);
				rbFluo.Enabled = bIsUsed;
				alcTmp.rbFluo = rbFluo;

				LMSRadioButton rbRefl = new LMSRadioButton();
				rbRefl.Anchor = AnchorStyles.Top | AnchorStyles.Left;
				rbRefl.Size = new Size( 24, 23 );
				rbRefl.Location = new Point( 13, 63 );
				rbRefl.Text = "";
				rbRefl.Tag = iLine;
                if (bIsUsed == true) {
                    rbRefl.Checked = (bool)AOBSLine.IsReflection.Get();
                }
                else {
                    rbRefl.Checked = false;
                }
				rbRefl.CheckedChanged += new EventHandler(this.rbRefl_CheckedChanged);
				rbRefl.Enabled = bIsUsed;
				alcTmp.rbRefl = rbRefl;

				LMSCheckBox cbDME = new LMSCheckBox();
				cbDME.Anchor = AnchorStyles.Top | AnchorStyles.Left;
				cbDME.Size = new Size( 24, 23 );
				cbDME.Location = new Point( 13, 93 );
				cbDME.Text = "";
				cbDME.Tag = iLine;
                if (bIsUsed == true) {
                    cbDME.Checked = (bool)AOBSLine.IsDoubleModeEnabled.Get();
                }
                else {
                    cbDME.Checked = false;
                }
				cbDME.CheckedChanged += new EventHandler(this.cbDoubleModeEnabled_CheckedChanged);
				cbDME.Enabled = bIsUsed;
				alcTmp.cbDoubleModeEnabled = cbDME;

				AOBSControls.Add(alcTmp);
				// With three channels, the panels sit at x 119, 169 and 219. The last one ends at
				// 269, giving a panel width of 277. With no channels, iRight stays 0.
				iXPos += 50;
				iRight = Panel.Right + 8;

				Panel.Controls.Add(lblLine);
				Panel.Controls.Add(rbFluo);
				Panel.Controls.Add(rbRefl);
				Panel.Controls.Add(cbDME);
				Controls.Add(Panel);
			}
            Size = new Size(iRight, 156);
		}


        /// <summary>
        /// Assumes the AOBSList still enumerates in the same order and has no more entries than
        /// when CreateControls ran, since each channel is paired with AOBSControls[iIndex]. The
        /// Tags and label texts are refreshed because a channel's laser line may have changed.
        /// </summary>
        protected void UpdateStateOfAOBSLines()
        {
            if (AOBSControls.Count > 0)
            {
                string strUnit = " " + (string)ServerStateNode_Root.Instance.Confocal.AOBSList.LaserLineUnit.Get();
                int iIndex = 0;

                // The double-mode box stays enabled when doubling is possible or when it is
                // already checked. For example, with doubling impossible and the box checked, it
                // remains enabled so the user can still clear it.
                bool bSetDoubleMode = (bool)ServerStateNode_Root.Instance.Confocal.AOBSList.IsDoublingPossible.Get();
                foreach (ServerStateNode_AOBSChannel AOBSLine in ServerStateNode_Root.Instance.Confocal.AOBSList)
                {
                    int iLine = (int)AOBSLine.LaserLine.Get();
                    bool bUsed = (bool)AOBSLine.IsUsed.Get();
                    bool bReflection = (bool)AOBSLine.IsReflection.Get();

                    AOBSLineControls alcTmp = (AOBSLineControls)AOBSControls[iIndex];
                    alcTmp.label.Tag = iLine;
                    alcTmp.label.Enabled = bUsed;
                    alcTmp.label.Text = iLine.ToString() + strUnit;
                    alcTmp.rbFluo.Tag = iLine;
                    alcTmp.rbRefl.Tag = iLine;
                    alcTmp.rbFluo.Enabled = bUsed;
                    alcTmp.rbRefl.Enabled = bUsed;
                    alcTmp.cbDoubleModeEnabled.Tag = iLine;

                    // This runs once per channel but always assigns the same list-wide value. The
                    // separator lines drawn in OnPaint and panel_Paint follow
                    // m_LabelDoubleModeEnabled.Visible.
                    m_LabelDoubleModeEnabled.Visible = alcTmp.cbDoubleModeEnabled.Visible = ServerStateNode_Root.Instance.Confocal.AOBSList.CandoEnhancedDynamics.Value;
                    if (bUsed == true)
                    {
                        alcTmp.rbFluo.Checked = !bReflection;
                        alcTmp.rbRefl.Checked = bReflection;

                        alcTmp.cbDoubleModeEnabled.Checked = (bool)AOBSLine.IsDoubleModeEnabled.Get();
                        alcTmp.cbDoubleModeEnabled.Enabled = bSetDoubleMode || alcTmp.cbDoubleModeEnabled.Checked;
                    }
                    else
                    {
                        alcTmp.rbFluo.Checked = false;
                        alcTmp.rbRefl.Checked = false;
                        alcTmp.cbDoubleModeEnabled.Checked = false;
                        alcTmp.cbDoubleModeEnabled.Enabled = false;
                    }
                    iIndex++;

                }
            }
        }
        #endregion
	}

	/// <summary>
	/// Groups one channel's four controls. Each control's Tag carries the laser line value that the
	/// event handlers use to find the channel.
	/// </summary>
	public class AOBSLineControls
	{
		public LMSLabel label;
		public LMSRadioButton rbFluo;
		public LMSRadioButton rbRefl;
		public LMSCheckBox cbDoubleModeEnabled;
	}
}
