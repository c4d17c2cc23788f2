using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;
using SoftwarePatterns;
using HWServerConnection;

namespace LASLife.Modules
{
	/// <summary>
	/// The time course of a FRAP experiment: one step panel (ModuleFRAPBleachTimeStep) per FRAP
	/// definition step of the server, pre-bleach, bleach and post-bleach steps side by side, and a
	/// button that adds a further post-bleach step. The panels are rebuilt whenever the server's
	/// step list or the bleach point mode changes.
	/// </summary>
	public class ModuleFRAPTimeCourse : LMSControlPanel
	{
		#region local members

		private IObserver m_Observer;
		private List<ModuleFRAPBleachTimeStep> m_StepModules = new List<ModuleFRAPBleachTimeStep>();
		private LMSButton m_ButtonAddPostBleach;

		#endregion

		#region Construction

		public ModuleFRAPTimeCourse()
		{
			this.Name = "ModuleFRAPTimeCourse";
			this.Text = "Time Course";
			this.Size = new Size(450, 215);

			m_ButtonAddPostBleach = new LMSButton();
			m_ButtonAddPostBleach.Name = "m_ButtonAddPostBleach";
			m_ButtonAddPostBleach.Text = "+";
			m_ButtonAddPostBleach.Size = new Size(30, 30);
			m_ButtonAddPostBleach.Click += new EventHandler(m_ButtonAddPostBleach_Click);
			this.Controls.Add(m_ButtonAddPostBleach);

			m_Observer = SubjectManager.CreateObserver("ModuleFRAPTimeCourse");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FRAP.DefinitionStepList.CountEntry);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FRAP.UseBleachPointInsteadOfROI);

			CreateStepModules();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && m_Observer != null)
			{
				m_Observer.Dispose();
				m_Observer = null;
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Step panels

		/// <summary>
		/// Replaces the step panels by one panel for each definition step of the server, in the
		/// server's order, laid out from left to right with the add button after the last one.
		/// </summary>
		private void CreateStepModules()
		{
			SuspendLayout();
			foreach (ModuleFRAPBleachTimeStep stepModule in m_StepModules)
			{
				this.Controls.Remove(stepModule);
				stepModule.Dispose();
			}
			m_StepModules.Clear();

			bool bPointBleach = ServerStateNode_Root.Instance.Acquire.FRAP.UseBleachPointInsteadOfROI.Value;
			foreach (ServerStateNode_DefinitionStep step in ServerStateNode_Root.Instance.Acquire.FRAP.DefinitionStepList)
			{
				ModuleFRAPBleachTimeStep stepModule = new ModuleFRAPBleachTimeStep(bPointBleach);
				stepModule.RegisterObserver(step);
				m_StepModules.Add(stepModule);
				this.Controls.Add(stepModule);
			}
			ResumeLayout(false);

			LayoutStepModules();
		}

		/// <summary>
		/// Places the step panels 5 pixels apart below the caption, and the add button right of
		/// the last one.
		/// </summary>
		private void LayoutStepModules()
		{
			int nLeft = 5;
			int nTop = CaptionHeight + 5;
			foreach (ModuleFRAPBleachTimeStep stepModule in m_StepModules)
			{
				stepModule.Location = new Point(nLeft, nTop);
				nLeft = stepModule.Right + 5;
			}
			m_ButtonAddPostBleach.Location = new Point(nLeft, nTop);
		}

		#endregion

		#region Event handlers

		private void OnUpdateObserver(object sender, EventArgs e)
		{
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FRAP.DefinitionStepList.CountEntry) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FRAP.UseBleachPointInsteadOfROI))
			{
				CreateStepModules();
			}
		}

		private void m_ButtonAddPostBleach_Click(object sender, EventArgs e)
		{
			Command_ATL_FRAP_AddNewPostBleach command = new Command_ATL_FRAP_AddNewPostBleach();
			command.Do();
			m_Observer.Update();
		}

		#endregion
	}
}
