using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using VelmeTro.GUI;

using SoftwarePatterns;
using GUISubject;
using HWServerConnection;
using BRABETIX;



namespace LASLife.Modules
{
	//##ModelId=4553A72C01F6
	/// <summary>
	/// This class represent control panel for the FLIM detector selection.
	/// </summary>
	public class ModuleFLIMDetector : LMSControlPanel
	{
		
		//##ModelId=4553A72C029F
		protected IObserver m_Observer;

		#region Control Variables
		private LMSRadioButton RadioIntern;
		private LMSRadioButton RadioExtern;
		#endregion // Control Variables

		//##ModelId=4553A72C0282
		public ModuleFLIMDetector()
		{
			// Help
			LinkHelp("DLG_smd_flim_setup_flim_detector.html");
			
			// Required designer variable.
			InitializeComponent();

			// Create Observer for FLIM node subjects.
			m_Observer = SubjectManager.CreateObserver("ModuleFLIMDetector");
			// The handler only reacts to the three detector subjects; IsFLIMActive is registered
			// but changes to it do not trigger a refresh here.
			m_Observer.UpdateEvent += new ObserverUpdateHandler(m_Observer_UpdateEvent);

			// Register the subject for norification.
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FLIM.CanDoInternFlimDetector);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FLIM.CanDoExternFlimDetector);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FLIM.IsInternFlimDetectorUsed);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FLIM.IsFLIMActive);

			// Register control event-handler
			RadioIntern.CheckedChanged += new EventHandler(this.RadioIntern_CheckedChanged);
			RadioExtern.CheckedChanged += new EventHandler(this.RadioExtern_CheckedChanged);

			// Set existing values
			InitModule();
			// Must run after the observer and radio handlers are wired, so setting Checked here
			// writes the current server state straight back through RadioIntern_CheckedChanged.
			InitDetector();
		}

		//##ModelId=4553A72C0281
		protected override void Dispose( bool disposing )
		{
			// The observer is released on both the disposing and the finalizer path, and nulled so
			// a second Dispose does not dispose it twice.
			if (m_Observer != null) 
			{
				m_Observer.Dispose();
				m_Observer = null;
			}
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region LMSControlPanel overrides

		//##ModelId=4553A72C0274
		protected override void OnResize(EventArgs e)
		{
			// Workaround: prevent the animation from announcing incorrect BottomBorderY!
			base.OnResize (e);
			if (!m_bDoAnimation)
				SendSizeChangedEvent();
		}

		#endregion

		#region Observer and update methods

		//##ModelId=4553A72C026E
		/// <summary>
		/// Called when an observed subject changed.
		/// </summary>
		/// <param name="source">Object that triggers the event.</param>
		/// <param name="e">Event arguments.</param>
		private void m_Observer_UpdateEvent(object source, EventArgs e)
		{
			// Any change to capability or the chosen detector re-reads all three values, because
			// enabling and checking depend on each other.
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FLIM.CanDoInternFlimDetector)	||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FLIM.CanDoExternFlimDetector)	||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FLIM.IsInternFlimDetectorUsed))
			{
				InitDetector();
			}
		}

		#endregion

		#region Module specific methods
		/// <summary>
		/// Initializations at start-up.
		/// </summary>
		private void InitModule()
		{
			Text = "FLIM Detector";
		}

		/// <summary>
		/// A radio button is only checked or unchecked when its detector is available; an
		/// unavailable one keeps its previous Checked state and is merely disabled.
		/// </summary>
		private void InitDetector()
		{
			RadioExtern.Enabled = ServerStateNode_Root.Instance.Acquire.FLIM.CanDoExternFlimDetector.Value;
			RadioIntern.Enabled = ServerStateNode_Root.Instance.Acquire.FLIM.CanDoInternFlimDetector.Value;
			// Extern is set first and Intern last, so when both detectors are available the Intern
			// value from the server wins any radio-group interplay.
			if (ServerStateNode_Root.Instance.Acquire.FLIM.CanDoExternFlimDetector.Value)
				RadioExtern.Checked = !ServerStateNode_Root.Instance.Acquire.FLIM.IsInternFlimDetectorUsed.Value;
			if (ServerStateNode_Root.Instance.Acquire.FLIM.CanDoInternFlimDetector.Value)
				RadioIntern.Checked = ServerStateNode_Root.Instance.Acquire.FLIM.IsInternFlimDetectorUsed.Value;
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Called when the checked state of RadioExtern is changed.
		/// </summary>
		/// <param name="sender">Object that triggers the event.</param>
		/// <param name="e">An object that contains parameters for this method.</param>
		private void RadioExtern_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Called when the checked state of RadioIntern is changed.
		/// Updates the data to the Node.
		/// </summary>
		/// <param name="sender">Object that triggers the event.</param>
		/// <param name="e">An object that contains parameters for this method.</param>
		private void RadioIntern_CheckedChanged(object sender, System.EventArgs e)
		{
			// Unchecking Intern by selecting Extern also fires this handler, so the server flag
			// becomes false without a handler on the Extern button.
			ServerStateNode_Root.Instance.Acquire.FLIM.IsInternFlimDetectorUsed.Value = RadioIntern.Checked;
			// Pushes the new value so other observers of IsInternFlimDetectorUsed are notified.
			m_Observer.Update();
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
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
			this.RadioIntern.Text = "Internal (SP FLIM)";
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
			// ModuleFLIMDetector
			// 
			this.Controls.Add(this.RadioExtern);
			this.Controls.Add(this.RadioIntern);
			this.Name = "ModuleFLIMDetector";
			this.Size = new System.Drawing.Size(216, 101);
			this.ResumeLayout(false);

		}
		#endregion // Component Designer generated code
	}
}
