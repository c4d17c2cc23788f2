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
		/// <summary>
		/// The server's step count and bleach point mode; a change of either rebuilds the panels.
		/// </summary>
		private ISubjectEntryReadOnly m_StepCountEntry;
		private ITSubjectEntryReadOnly<bool> m_PointBleachEntry;
		private List<LMSControlPanel> m_StepModules = new List<LMSControlPanel>();
		private LMSButton m_ButtonAddPostBleach;

		#endregion

		#region Construction

		public ModuleFRAPTimeCourse()
			: this("ModuleFRAPTimeCourse", ServerStateNode_Root.Instance.Acquire.FRAP.DefinitionStepList.CountEntry, ServerStateNode_Root.Instance.Acquire.FRAP.UseBleachPointInsteadOfROI)
		{
		}

		/// <summary>
		/// sName names the panel and its observer; the panels are rebuilt whenever StepCountEntry or
		/// PointBleachEntry changes.
		/// </summary>
		protected ModuleFRAPTimeCourse(string sName, ISubjectEntryReadOnly StepCountEntry, ITSubjectEntryReadOnly<bool> PointBleachEntry)
		{
			m_StepCountEntry = StepCountEntry;
			m_PointBleachEntry = PointBleachEntry;

			this.Name = sName;
			this.Text = "Time Course";
			this.Size = new Size(450, 215);

			m_ButtonAddPostBleach = new LMSButton();
			m_ButtonAddPostBleach.Name = "m_ButtonAddPostBleach";
			m_ButtonAddPostBleach.Text = "+";
			m_ButtonAddPostBleach.Size = new Size(30, 30);
			m_ButtonAddPostBleach.Click += new EventHandler(m_ButtonAddPostBleach_Click);
			this.Controls.Add(m_ButtonAddPostBleach);

			m_Observer = SubjectManager.CreateObserver(sName);
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(m_StepCountEntry);
			m_Observer.Register(m_PointBleachEntry);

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
			foreach (LMSControlPanel stepModule in m_StepModules)
			{
				this.Controls.Remove(stepModule);
				stepModule.Dispose();
			}
			m_StepModules = NewStepModules(m_PointBleachEntry.Value);
			foreach (LMSControlPanel stepModule in m_StepModules)
			{
				this.Controls.Add(stepModule);
			}
			ResumeLayout(false);

			LayoutStepModules();
		}

		/// <summary>
		/// One step panel (ModuleFRAPBleachTimeStep) for each FRAP definition step of the server, in
		/// the server's order.
		/// </summary>
		protected virtual List<LMSControlPanel> NewStepModules(bool bPointBleach)
		{
			List<LMSControlPanel> stepModules = new List<LMSControlPanel>();
			foreach (ServerStateNode_DefinitionStep step in ServerStateNode_Root.Instance.Acquire.FRAP.DefinitionStepList)
			{
				ModuleFRAPBleachTimeStep stepModule = new ModuleFRAPBleachTimeStep(bPointBleach);
				stepModule.RegisterObserver(step);
				stepModules.Add(stepModule);
			}
			return stepModules;
		}

		/// <summary>
		/// Places the step panels 5 pixels apart below the caption, and the add button right of
		/// the last one.
		/// </summary>
		private void LayoutStepModules()
		{
			int nLeft = 5;
			int nTop = CaptionHeight + 5;
			foreach (LMSControlPanel stepModule in m_StepModules)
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
			if (m_Observer.HasEntryChanged(m_StepCountEntry) || m_Observer.HasEntryChanged(m_PointBleachEntry))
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
