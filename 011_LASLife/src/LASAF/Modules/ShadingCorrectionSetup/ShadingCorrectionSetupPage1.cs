/*
 * Shows and edits the camera's online shading correction activation state through two checkboxes.
 * An observer created in the constructor watches the camera's activation and definition state
 * nodes; when either changes while the page is visible, UpdateSettings maps the stored enum value
 * back onto the boxes. Each checkbox click combines both boxes into one enum value, writes it to
 * the activation node and calls Update on the observer. The two boxes encode four states: neither
 * checked is OFF, only the live-image box is LIVEVIEW_AND_EXPERIMENT, only the series-scan box is
 * EXPERIMENT_ONLY, and both is ON.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using HWServerConnection;
using LASLife.Modules;
using SoftwarePatterns;
using BRABETIX;
using VelmeTro.GUI;

namespace LASAF.Modules.ShadingCorrectionSetup
{
	public class ShadingCorrectionSetupPage1 : UserControl, IShadingCorrectionSetupPageMethods
	{
		private LMSLabel ralvonoLabel1;
		private LMSCheckBox ralvonoCheckBox1;
		private LMSCheckBox ralvonoCheckBox2;
		private LMSLabel ralvonoLabel2;
		/// <summary>
		/// Observer named after this page; its UpdateEvent drives OnUpdateObserver.
		/// </summary>
		private IObserver m_Observer;
		private ScanDependentEnabler m_ScanDependentEnabler;
		private System.ComponentModel.IContainer components;

		public ShadingCorrectionSetupPage1()
		{
			InitializeComponent();

			// The observer is set up only after InitializeComponent, and its handler is attached
			// before registration, so the checkboxes exist before any update can reach
			// UpdateSettings.
			m_Observer = SubjectManager.CreateObserver("ShadingCorrectionSetupPage1");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.OnlineShadingCorrectionExperimentActivationState);
			m_Observer.Register(ServerStateNode_Root.Instance.Camera.OnlineShadingCorrectionExperimentDefinitionState);

			m_ScanDependentEnabler = new ScanDependentEnabler(this);
		}

		#region IShadingCorrectionSetupPageMethods Members

		/// <summary>
		/// Sets the boxes as the inverse of the click handlers' mapping, using only the activation
		/// value.
		/// </summary>
		public void UpdateSettings()
		{
			int state = ServerStateNode_Root.Instance.Camera.OnlineShadingCorrectionExperimentActivationState.Value;
			int camMode = ServerStateNode_Root.Instance.Camera.OnlineShadingCorrectionExperimentDefinitionState.Value;
			bool showNotification = ServerStateNode_Root.Instance.Camera.IsOnlineShadingCorrectionNotificationsEnabled.Value;

			switch ((EOnlineShadingCorrectionActivationState) state)
			{
				case EOnlineShadingCorrectionActivationState.ONLINE_SHADING_CORRECTION_ACTIVATION_STATE_LIVEVIEW_AND_EXPERIMENT :
					ralvonoCheckBox1.Checked = true;
					ralvonoCheckBox2.Checked = false;
					break;
				case EOnlineShadingCorrectionActivationState.ONLINE_SHADING_CORRECTION_ACTIVATION_STATE_EXPERIMENT_ONLY :
					ralvonoCheckBox1.Checked = false;
					ralvonoCheckBox2.Checked = true;
					break;
				case EOnlineShadingCorrectionActivationState.ONLINE_SHADING_CORRECTION_ACTIVATION_STATE_ON :
					ralvonoCheckBox1.Checked = true;
					ralvonoCheckBox2.Checked = true;
					break;
				// Covers OFF and any other integer, since the int is cast to the enum without a
				// range check; both boxes end up cleared.
				default :
					ralvonoCheckBox1.Checked = false;
					ralvonoCheckBox2.Checked = false;
					break;

			}
		}

		#endregion

		/// <summary>
		/// Builds the new state from both boxes instead of toggling one flag. For example, checking
		/// this box while box 2 is already checked gives ON, and unchecking it again gives
		/// EXPERIMENT_ONLY.
		/// </summary>
		private void ralvonoCheckBox1_Click(object sender, EventArgs e)
		{
			int newState = 0;
			if (ralvonoCheckBox1.Checked) 
			{
				if (ralvonoCheckBox2.Checked) 
				{
					newState = (int) EOnlineShadingCorrectionActivationState.ONLINE_SHADING_CORRECTION_ACTIVATION_STATE_ON;
				}
				else 
				{
					newState = (int) EOnlineShadingCorrectionActivationState.ONLINE_SHADING_CORRECTION_ACTIVATION_STATE_LIVEVIEW_AND_EXPERIMENT;
				}
			}
			else 
			{
				if (ralvonoCheckBox2.Checked) 
				{
					newState = (int) EOnlineShadingCorrectionActivationState.ONLINE_SHADING_CORRECTION_ACTIVATION_STATE_EXPERIMENT_ONLY;
				}
				else 
				{
					newState = (int) EOnlineShadingCorrectionActivationState.ONLINE_SHADING_CORRECTION_ACTIVATION_STATE_OFF;
				}
			}

			// The shared camera node is the only place the choice is stored; the page keeps no
			// copy of the state apart from the checkbox values.
			ServerStateNode_Root.Instance.Camera.OnlineShadingCorrectionExperimentActivationState.Value = newState;

			m_Observer.Update();
		}

		/// <summary>
		/// Mirrors ralvonoCheckBox1_Click with the roles swapped, so both handlers produce the same
		/// value for the same pair of box states.
		/// </summary>
		private void ralvonoCheckBox2_Click(object sender, EventArgs e)
		{
			int newState = 0;
			if (ralvonoCheckBox2.Checked) 
			{
				if (ralvonoCheckBox1.Checked) 
				{
					newState = (int) EOnlineShadingCorrectionActivationState.ONLINE_SHADING_CORRECTION_ACTIVATION_STATE_ON;
				}
				else 
				{
					newState = (int) EOnlineShadingCorrectionActivationState.ONLINE_SHADING_CORRECTION_ACTIVATION_STATE_EXPERIMENT_ONLY;
				}
			}
			else 
			{
				if (ralvonoCheckBox1.Checked) 
				{
					newState = (int) EOnlineShadingCorrectionActivationState.ONLINE_SHADING_CORRECTION_ACTIVATION_STATE_LIVEVIEW_AND_EXPERIMENT;
				}
				else 
				{
					newState = (int) EOnlineShadingCorrectionActivationState.ONLINE_SHADING_CORRECTION_ACTIVATION_STATE_OFF;
				}
			}

			ServerStateNode_Root.Instance.Camera.OnlineShadingCorrectionExperimentActivationState.Value = newState;

			m_Observer.Update();
		}

		private void OnUpdateObserver(object sender, System.EventArgs e)
		{
			// A hidden page keeps its current boxes until a later change arrives while it is
			// visible or UpdateSettings is called directly.
			if (this.Visible == false) return;
			if (this.Disposing) return;

			// Only a change to one of the two registered nodes triggers a refresh; the definition
			// state is watched, but the boxes depend only on the activation value.
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.OnlineShadingCorrectionExperimentActivationState) || m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.OnlineShadingCorrectionExperimentDefinitionState))
			{
				UpdateSettings();
			}
		}

		// Clean up any resources being used.
		protected override void Dispose(bool disposing)
		{
			// Only the designer container is released here, and only when disposing is true.
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ralvonoLabel2 = new LMSLabel();
			this.ralvonoCheckBox2 = new LMSCheckBox();
			this.ralvonoCheckBox1 = new LMSCheckBox();
			this.ralvonoLabel1 = new LMSLabel();
			this.SuspendLayout();
			// 
			// ralvonoLabel2
			// 
			this.ralvonoLabel2.BackColor = System.Drawing.Color.Transparent;
			this.ralvonoLabel2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.ralvonoLabel2.BorderVisible = false;
			this.ralvonoLabel2.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoLabel2.RALVONOContextMenu = null;
			this.ralvonoLabel2.Location = new System.Drawing.Point(82, 149);
			this.ralvonoLabel2.Name = "ralvonoLabel2";
			this.ralvonoLabel2.Size = new System.Drawing.Size(370, 80);
			this.ralvonoLabel2.TabIndex = 4;
			this.ralvonoLabel2.Text = "Attention !  Depending on the camera model and the selected resolution this opti" + 
				"on may reduce the framerate of live view .";
			// 
			// ralvonoCheckBox2
			// 
			this.ralvonoCheckBox2.BackColor = System.Drawing.Color.Transparent;
			this.ralvonoCheckBox2.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoCheckBox2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.ralvonoCheckBox2.RALVONOContextMenu = null;
			this.ralvonoCheckBox2.Location = new System.Drawing.Point(52, 73);
			this.ralvonoCheckBox2.Name = "ralvonoCheckBox2";
			this.ralvonoCheckBox2.Size = new System.Drawing.Size(261, 21);
			this.ralvonoCheckBox2.TabIndex = 2;
			this.ralvonoCheckBox2.Text = "Enable Online Shading Correction on series scan";
			this.ralvonoCheckBox2.UseVisualStyleBackColor = true;
			this.ralvonoCheckBox2.Click += new System.EventHandler(this.ralvonoCheckBox2_Click);
			// 
			// ralvonoCheckBox1
			// 
			this.ralvonoCheckBox1.BackColor = System.Drawing.Color.Transparent;
			this.ralvonoCheckBox1.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoCheckBox1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.ralvonoCheckBox1.RALVONOContextMenu = null;
			this.ralvonoCheckBox1.Location = new System.Drawing.Point(52, 125);
			this.ralvonoCheckBox1.Name = "ralvonoCheckBox1";
			this.ralvonoCheckBox1.Size = new System.Drawing.Size(331, 21);
			this.ralvonoCheckBox1.TabIndex = 1;
			this.ralvonoCheckBox1.Text = "Enable Online Shading Correction on live image and series scan";
			this.ralvonoCheckBox1.UseVisualStyleBackColor = true;
			this.ralvonoCheckBox1.Click += new System.EventHandler(this.ralvonoCheckBox1_Click);
			// 
			// ralvonoLabel1
			// 
			this.ralvonoLabel1.AutoSize = true;
			this.ralvonoLabel1.BackColor = System.Drawing.Color.Transparent;
			this.ralvonoLabel1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.ralvonoLabel1.BorderVisible = false;
			this.ralvonoLabel1.Font = new System.Drawing.Font("UniversCond", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ralvonoLabel1.RALVONOContextMenu = null;
			this.ralvonoLabel1.Location = new System.Drawing.Point(30, 20);
			this.ralvonoLabel1.Name = "ralvonoLabel1";
			this.ralvonoLabel1.Size = new System.Drawing.Size(114, 16);
			this.ralvonoLabel1.TabIndex = 0;
			this.ralvonoLabel1.Text = "General settings";
			// 
			// ShadingCorrectionSetupPage1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ralvonoLabel2);
			this.Controls.Add(this.ralvonoCheckBox2);
			this.Controls.Add(this.ralvonoCheckBox1);
			this.Controls.Add(this.ralvonoLabel1);
			this.Name = "ShadingCorrectionSetupPage1";
			this.Size = new System.Drawing.Size(640, 280);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
