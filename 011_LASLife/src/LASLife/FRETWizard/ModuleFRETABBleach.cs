/*
 * Shows a labelled numeric field that edits the number of bleach frames in the server state tree's
 * FRET AB acquisition settings, and keeps the field in step with that entry. An observer
 * registered on the entry calls InitControls to reload the field whenever the entry changes
 * elsewhere. User edits take the opposite path: the handlers write the field's value into the
 * entry and then call the observer's Update. The constructor sets up the observer first, then
 * builds the controls, fills them from the tree and sizes the panel to fit them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using HWServerConnection;
using GUISubject;
using GUILogic;
using SoftwarePatterns;
using CommonDataStructures;
using VelmeTro.GUI;

namespace LASLife.FRETWizard
{
	/// <summary>
	/// Summary description for ModuleFRETABBleach.
	/// </summary>
	public class ModuleFRETABBleach : LMSControlPanel
	{
		/// <summary>
		/// Registered only on the bleach-frame entry. Its name is also the help ID that is
		/// published when the help icon is clicked.
		/// </summary>
		private IObserver m_Observer;

		private VelmeTro.GUI.LMSLabel m_LabelFrames;
		private VelmeTro.GUI.LMSNumericUpDown m_NumericFrames;
	
		#region Construction and Destruction

		public ModuleFRETABBleach()
		{
			// init observer 
			this.m_Observer = SoftwarePatterns.SubjectManager.CreateObserver("ModuleFRETABBleach");
			this.m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(this.OnUpdateObserver);
			this.m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_AB.NumberOfBleachFrames);	

			// CreateControls must run before InitControls and ResizeControls, because both of
			// those read m_NumericFrames.
			InitModule();
			CreateControls();
			InitControls();
			ResizeControls();

			// Help
			this.HelpIcon = true;
			this.HelpClicked += new EventHandler(this.Panel_HelpClicked);
		}

		/// <summary>
		/// Publishes the observer's name as the current help ID and then calls Update, so other
		/// listeners learn about the help request.
		/// </summary>
		private void Panel_HelpClicked(object sender, EventArgs e)
		{
			// notify helpID
			GUISubject.GUISubjectNode.Instance.HelpID.Set(this.m_Observer.Name);
			// notify function
			this.m_Observer.Update();
		}

		//
		// Clean up any resources being used.
		//
		protected override void Dispose (bool disposing)
		{
			// The observer is released before the base control is disposed.
			if (this.m_Observer != null) this.m_Observer.Dispose();

			base.Dispose(disposing);
		}
		#endregion

		#region Events

		/// <summary>
		/// Reloads the field only when the bleach-frame entry has changed, and ignores any other
		/// update that reaches this observer.
		/// </summary>
		private void OnUpdateObserver(object sender, System.EventArgs e)
		{
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_AB.NumberOfBleachFrames)) 
			{
				InitControls();
			}
		}

		/// <summary>
		/// Writes the spinner's value into the tree and then calls Update. Because DecimalPlaces is
		/// 0, the value is a whole number before Convert.ToInt32 is applied.
		/// </summary>
		private void m_NumericFrames_ValueChanged(object sender, EventArgs e)
		{
			HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_AB.NumberOfBleachFrames.Set(Convert.ToInt32(m_NumericFrames.Value));
			m_Observer.Update();
		}
		/// <summary>
		/// Same write-back path as ValueChanged, run when typed text is submitted instead of
		/// stepped with the arrows.
		/// </summary>
		private void m_NumericFrames_TextSubmitted(object sender, EventArgs e)
		{
			HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_AB.NumberOfBleachFrames.Set(Convert.ToInt32(m_NumericFrames.Value));
			m_Observer.Update();
		}

		#endregion


		#region Control Initialization

		protected void InitModule()
		{
			this.Name = "ModuleFRETABBleach";
			this.Text = "Settings";
		}

		/// <summary>
		/// Initialisation of the controls.
		/// </summary>
		protected void CreateControls()
		{
			//
			// m_LabelFrames
			// 
			this.m_LabelFrames = new VelmeTro.GUI.LMSLabel();
			this.m_LabelFrames.Name = "m_LabelFrames";
			this.m_LabelFrames.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.m_LabelFrames.Location = new System.Drawing.Point(12, 30);
			this.m_LabelFrames.Size = new System.Drawing.Size(75, 25);
			this.m_LabelFrames.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_LabelFrames.Text = "No. of frames :";

			// 
			// m_NumericFrames
			// 
			this.m_NumericFrames = new VelmeTro.GUI.LMSNumericUpDown();
			this.m_NumericFrames.Name = "m_NumericFrames";
			this.m_NumericFrames.DecimalPlaces = 0;
			this.m_NumericFrames.Hexadecimal = false;
			// The four-int decimal form {1,0,0,0} is the value 1, so each step is one frame. The
			// Minimum below, {0,0,0,0}, is 0.
			this.m_NumericFrames.Increment = new System.Decimal(new int[] {
				1,
				0,
				0,
			0});
			this.m_NumericFrames.InterceptArrowKeys = false;
			this.m_NumericFrames.LMSContextMenu = null;
			// Placed 5 px to the right of the label: 12 + 75 + 5 gives x = 92.
			this.m_NumericFrames.Location = new System.Drawing.Point(this.m_LabelFrames.Right + 5, 31);
			this.m_NumericFrames.Maximum = new System.Decimal(System.Int64.MaxValue);
			this.m_NumericFrames.Minimum = new System.Decimal(new int[] {
				0,
				0,
				0,
			0});
			this.m_NumericFrames.Size = new System.Drawing.Size(80, 25);
			this.m_NumericFrames.ThousandsSeparator = false;
			this.m_NumericFrames.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.m_NumericFrames.TextSubmitted += new System.EventHandler(this.m_NumericFrames_TextSubmitted);
			this.m_NumericFrames.ValueChanged += new System.EventHandler(this.m_NumericFrames_ValueChanged);

			this.Controls.Add(this.m_LabelFrames);
			this.Controls.Add(this.m_NumericFrames);
		}

		/// <summary>
		/// Initialisation of the controls with entries from the tree.
		/// Should be called, if the tree changes.
		/// </summary>
		protected void InitControls()
		{
			// m_NumericFrames
			int tNb = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_AB.NumberOfBleachFrames.Get();
			// Pulls the current entry value from the tree into the spinner. The constructor calls
			// this, and so does the observer callback on each change.
			m_NumericFrames.Value = Convert.ToDecimal(tNb);
		}

		/// <summary>
		/// Called when the control is resized.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);	
			ResizeControls();
		}

		/// <summary>
		/// Arragement of all controls.
		/// </summary>
		private void ResizeControls()
		{
			// The panel height follows the spinner: 31 + 25 + 10 = 66 px. The comparison means
			// that a resize caused by this assignment finds nothing left to change.
			if (this.Height != (this.m_NumericFrames.Bottom + 10)) 
			{
				this.Height = this.m_NumericFrames.Bottom + 10;
			}
		}
		#endregion
	}
}
