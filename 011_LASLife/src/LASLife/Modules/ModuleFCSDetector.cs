/*
 * Shows two radio buttons for picking the internal or external FCS detector and keeps them in step
 * with the server state tree. An observer watches the detector availability flags, the
 * internal-detector-in-use flag and the FCS-active flag. When one of the first three changes,
 * InitDetector rebuilds the buttons' enabled and checked states. Toggling the internal button
 * writes its checked state back to the in-use flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;
using SoftwarePatterns;
using HWServerConnection;
using Quantification;

namespace LASLife.Modules
{
	public class ModuleFCSDetector : VelmeTro.GUI.LMSControlPanel
	{
		protected SoftwarePatterns.IObserver m_Observer;
		private VelmeTro.GUI.LMSRadioButton RadioIntern;
		private VelmeTro.GUI.LMSRadioButton RadioExtern;
		#region Constructors

        public ModuleFCSDetector()
		{
            LinkHelp("DLG_smd_flim_setup_flim_detector.html");
        
			//
			// Required for Windows Form Designer support.
			//
			InitializeComponent();

			// create observer
			m_Observer = SoftwarePatterns.SubjectManager.CreateObserver("ModuleFCSDetector");
			// The buttons exist only after InitializeComponent, so the handlers are attached after
			// it. They are also attached before InitDetector, so its initial Checked assignments
			// can raise RadioIntern_CheckedChanged, which writes back the value just read.
			m_Observer.UpdateEvent += m_Observer_UpdateEvent;
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CanDoInternFCSDetector);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CanDoExternFCSDetector);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsInternFCSDetectorUsed);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsFCSActive);
			this.RadioIntern.CheckedChanged += new System.EventHandler(this.RadioIntern_CheckedChanged);
			this.RadioExtern.CheckedChanged += new System.EventHandler(this.RadioExtern_CheckedChanged);

			// module configuration
			InitModule();
			InitDetector();

		}




		#endregion
		#region Cleanup

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose(bool disposing)
        {
            // The observer is released on both dispose paths and set to null, so a second Dispose
            // call skips it.
            if (m_Observer != null)
            {
                m_Observer.Dispose();
                m_Observer = null;
            }

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
		#endregion

		#region Event handlers
		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);

			if(!m_bDoAnimation)
				SendSizeChangedEvent();
		}

		#endregion

		#region Observer/changed entries handling
		private void m_Observer_UpdateEvent(Object source, EventArgs e)
		{
			// Only the two availability flags and the detector choice trigger a resync; a change
			// to IsFCSActive has no effect here.
			if  ( m_Observer.HasEntryChanged (ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CanDoInternFCSDetector)
				||
				  m_Observer.HasEntryChanged (ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CanDoExternFCSDetector)
				||
				  m_Observer.HasEntryChanged (ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsInternFCSDetectorUsed)
				)
				InitDetector();
		}
		#endregion

		#region Module configuration	
		private void InitModule()
		{
			Text = "FCS Detector";
		}
		private void InitDetector()
		{

			RadioExtern.Enabled  = ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CanDoExternFCSDetector.Value;
			RadioIntern.Enabled = ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CanDoInternFCSDetector.Value;

			// Checked is assigned only for an available option, so a disabled button keeps its
			// previous check state. The external button is checked exactly when the internal one
			// is not in use.
			if (ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CanDoExternFCSDetector.Value)
				RadioExtern.Checked = !ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsInternFCSDetectorUsed.Value;
			
			if (ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CanDoInternFCSDetector.Value)
				RadioIntern.Checked = ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsInternFCSDetectorUsed.Value;
		}
		private void RadioExtern_CheckedChanged(object sender, System.EventArgs e)
		{
			
		}

		private void RadioIntern_CheckedChanged(object sender, System.EventArgs e)
		{
			// The server flag follows the internal button, so it is written false when that button
			// is unchecked.
			ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.IsInternFCSDetectorUsed.Value = this.RadioIntern.Checked;
			m_Observer.Update();
		}

        private void InitializeComponent()
        {
            this.RadioIntern = new VelmeTro.GUI.LMSRadioButton();
            this.RadioExtern = new VelmeTro.GUI.LMSRadioButton();
            this.SuspendLayout();
            // 
            // RadioIntern
            // 
            this.RadioIntern.BackColor = System.Drawing.SystemColors.Control;
            this.RadioIntern.Font = new System.Drawing.Font("UniversCond", 8F);
            this.RadioIntern.ForeColor = System.Drawing.Color.Black;
            this.RadioIntern.LMSContextMenu = null;
            this.RadioIntern.Location = new System.Drawing.Point(10, 35);
            this.RadioIntern.Name = "RadioIntern";
            this.RadioIntern.Size = new System.Drawing.Size(115, 23);
            this.RadioIntern.TabIndex = 0;
            this.RadioIntern.TabStop = true;
            this.RadioIntern.Text = "Internal (SP FCS)";
            this.RadioIntern.UseVisualStyleBackColor = true;
            // 
            // RadioExtern
            // 
            this.RadioExtern.BackColor = System.Drawing.SystemColors.Control;
            this.RadioExtern.Font = new System.Drawing.Font("UniversCond", 8F);
            this.RadioExtern.ForeColor = System.Drawing.Color.Black;
            this.RadioExtern.LMSContextMenu = null;
            this.RadioExtern.Location = new System.Drawing.Point(10, 68);
            this.RadioExtern.Name = "RadioExtern";
            this.RadioExtern.Size = new System.Drawing.Size(115, 23);
            this.RadioExtern.TabIndex = 1;
            this.RadioExtern.TabStop = true;
            this.RadioExtern.Text = "External";
            this.RadioExtern.UseVisualStyleBackColor = false;
            // 
            // ModuleFCSDetector
            // 
            this.Controls.Add(this.RadioExtern);
            this.Controls.Add(this.RadioIntern);
            this.Name = "ModuleFCSDetector";
            this.Size = new System.Drawing.Size(216, 101);
            this.ResumeLayout(false);

        }

		#endregion
	}
}
