/*
 * Builds a fixed settings panel holding two group boxes, one for each side-loop order, and ties
 * each box's ratio and distance fields to entries of the subject node. InitControl creates one
 * SideLoopDescription per order, and each one adds its own group box to this panel. Each
 * description has its own observer on its two entries. It writes user edits into the entries and
 * refreshes its fields when the entries change. Disposing the panel disposes every description's
 * observer first, then the panel's own observer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;

using SoftwarePatterns;
using LASLife.Process;
using ResLibrary;
using GUISubject;

namespace LASLife.Modules
{
	internal class Module4PIDeconvFilterSettings : LMSControlPanel
	{
		/// <summary>
		/// Registers no entries here; its only shown use is the help handler, which calls Update
		/// after setting the help ID.
		/// </summary>
		protected IObserver m_Observer;

		protected ProcessControl4PIDeconvFilter.SubjectNode m_SubjectNode;

		/// <summary>
		/// Holds the descriptions so Dispose can release their observers; their group boxes live in
		/// this panel's Controls.
		/// </summary>
		System.Collections.Generic.List<SideLoopDescription> m_SLDList;

		public Module4PIDeconvFilterSettings(ProcessControl4PIDeconvFilter.SubjectNode SubjectNode)
			: base()
		{
			m_SLDList = new System.Collections.Generic.List<SideLoopDescription>();

			m_SubjectNode = SubjectNode;

			// The handler attached here is empty and virtual, so updates do nothing unless a
			// subclass overrides OnUpdateObserver.
			m_Observer = SubjectManager.CreateObserver("ModuleKernelFilterSettings");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(
					OnUpdateObserver);

			InitControl();
		}

		protected void InitControl()
		{
			this.SuspendLayout();

			Size = new Size(600, 200);

			// Label
			this.Text = ResObj.Instance.GetString("ID_Process_4PIDeconvSetting");

			// Module
			this.Name = "Module4PIDeconvFilterSettings";
			this.PanelState = ControlPanelState.Fixed;
			this.PanelStyle = ControlPanelStyle.AssistedLaunch;

			// Each group box is 68 pixels high, so the first spans y 30 to 98 and the second y 105
			// to 173, inside the 200-pixel panel height.
			m_SLDList.Add(new SideLoopDescription("Side loops of the first order", new Point(10,30), this, m_SubjectNode.m_ISERatio1, m_SubjectNode.m_ISEDistance1));
			m_SLDList.Add(new SideLoopDescription("Side loops of the second order", new Point(10, 105), this, m_SubjectNode.m_ISERatio2, m_SubjectNode.m_ISEDistance2));

			this.ResumeLayout();
		}

		protected override void Dispose(bool disposing)
		{
			// Only the descriptions' observers need explicit release here; their controls sit in
			// this panel's Controls, which base.Dispose disposes.
			if (disposing && m_SLDList != null)
			{
				foreach (SideLoopDescription sld in m_SLDList)
					sld.Dispose();
				m_SLDList.Clear();
			}
			if (disposing && m_Observer != null)
			{
				// Removing a new delegate instance works because delegates compare equal by target
				// and method.
				m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
				m_Observer.Dispose();
				m_Observer = null;
			}
			base.Dispose(disposing);
		}

		protected virtual void OnUpdateObserver(object sender, EventArgs e)
		{
		}

		private void Module4PIDeconvFilterSettings_HelpClicked(object sender, EventArgs e)
		{
			// The panel Name set in InitControl becomes the help ID, and Update then notifies
			// observers of the change.
			GUISubjectNode.Instance.HelpID.Set(this.Name);
			m_Observer.Update();
		}
	}

	/// <summary>
	/// Not a control itself: it creates a group box with two labelled numeric fields, places it on
	/// the given parent, and keeps both fields in step with two subject entries in both directions.
	/// </summary>
	class SideLoopDescription : IDisposable
	{
		private ITSubjectEntry<double> m_ISERatio;
		private ITSubjectEntry<int> m_ISEDistance;

		protected IObserver m_Observer = null;

		private VelmeTro.GUI.LMSLabel m_labelRatioToMain;
		private VelmeTro.GUI.LMSNumericUpDown m_numericUpDownRatioToMain;
		private VelmeTro.GUI.LMSNumericUpDown m_numericUpDownDistanceToMain;
		private VelmeTro.GUI.LMSLabel m_labelDistanceToMain;
		private VelmeTro.GUI.RALVONOFrameLabel m_groupBox_Order;
		private VelmeTro.GUI.LMSLabel m_labelRatioProcent;
		private VelmeTro.GUI.LMSLabel m_labelDistanceUnit;

		public SideLoopDescription(string Name, Point Location, LMSControlPanel Parent, ITSubjectEntry<double> ISERatio, ITSubjectEntry<int> ISEDistance)
		{
			m_ISERatio = ISERatio;
			m_ISEDistance = ISEDistance;

			// Registering both entries makes a change made elsewhere to either value call
			// OnUpdateObserver, which refreshes the fields.
			m_Observer = SubjectManager.CreateObserver("SideLoopDescription");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(m_ISERatio);
			m_Observer.Register(m_ISEDistance);

			// initialize auto windows generated control part
			m_labelRatioToMain = new VelmeTro.GUI.LMSLabel();
			m_numericUpDownRatioToMain = new VelmeTro.GUI.LMSNumericUpDown();
			m_numericUpDownDistanceToMain = new VelmeTro.GUI.LMSNumericUpDown();
			m_labelDistanceToMain = new VelmeTro.GUI.LMSLabel();
			m_groupBox_Order = new VelmeTro.GUI.RALVONOFrameLabel();
			m_labelRatioProcent = new VelmeTro.GUI.LMSLabel();
			m_labelDistanceUnit = new VelmeTro.GUI.LMSLabel();
			m_groupBox_Order.SuspendLayout();

			#region Windows controls

			// 
			// m_labelRatioToMain
			// 
			m_labelRatioToMain.AutoSize = true;
			m_labelRatioToMain.Location = new System.Drawing.Point(23, 28);
			m_labelRatioToMain.Name = "m_labelRatioToMain";
			m_labelRatioToMain.Size = new System.Drawing.Size(77, 13);
			m_labelRatioToMain.TabIndex = 0;
			m_labelRatioToMain.Text = "Ratio To Main:";
			// 
			// m_numericUpDownRatioToMain
			// 
			m_numericUpDownRatioToMain.Location = new System.Drawing.Point(106, 28);
			m_numericUpDownRatioToMain.Name = "m_numericUpDownRatioToMain";
			m_numericUpDownRatioToMain.Size = new System.Drawing.Size(71, 20);
			m_numericUpDownRatioToMain.TabIndex = 2;
			m_numericUpDownRatioToMain.DecimalPlaces = 2;
			// The initial value is set before ValueChanged is subscribed, so filling the field
			// does not write back into the entry.
			m_numericUpDownRatioToMain.Value = (decimal)(double)m_ISERatio.Value;
			m_numericUpDownRatioToMain.ValueChanged += new System.EventHandler(this.m_numericUpDownRatioToMain_ValueChanged);
			// 
			// m_numericUpDownDistanceToMain
			// 
			m_numericUpDownDistanceToMain.Location = new System.Drawing.Point(311, 28);
			m_numericUpDownDistanceToMain.Name = "m_numericUpDownDistanceToMain";
			m_numericUpDownDistanceToMain.Size = new System.Drawing.Size(71, 20);
			m_numericUpDownDistanceToMain.TabIndex = 4;
			m_numericUpDownDistanceToMain.Value = (decimal)m_ISEDistance.Value;
			m_numericUpDownDistanceToMain.ValueChanged += new System.EventHandler(this.m_numericUpDownDistanceToMain_ValueChanged);
			// 
			// m_labelDistanceToMain
			// 
			m_labelDistanceToMain.AutoSize = true;
			m_labelDistanceToMain.Location = new System.Drawing.Point(217, 28);
			m_labelDistanceToMain.Name = "m_labelDistanceToMain";
			m_labelDistanceToMain.Size = new System.Drawing.Size(94, 13);
			m_labelDistanceToMain.TabIndex = 3;
			m_labelDistanceToMain.Text = "Distance To Main:";
			// 
			// m_groupBox_Order
			// 
			m_groupBox_Order.Controls.Add(m_labelDistanceUnit);
			m_groupBox_Order.Controls.Add(m_labelDistanceToMain);
			m_groupBox_Order.Controls.Add(m_labelRatioProcent);
			m_groupBox_Order.Controls.Add(m_numericUpDownDistanceToMain);
			m_groupBox_Order.Controls.Add(m_labelRatioToMain);
			m_groupBox_Order.Controls.Add(m_numericUpDownRatioToMain);
			m_groupBox_Order.Location = Location;
			m_groupBox_Order.Name = "m_groupBox_Order";
			m_groupBox_Order.Size = new System.Drawing.Size(522, 68);
			m_groupBox_Order.TabIndex = 5;
			m_groupBox_Order.Text = Name;
			// 
			// m_labelRatioProcent
			// 
			m_labelRatioProcent.AutoSize = true;
			m_labelRatioProcent.Location = new System.Drawing.Point(181, 30);
			m_labelRatioProcent.Name = "m_labelRatioProcent";
			m_labelRatioProcent.Size = new System.Drawing.Size(15, 13);
			m_labelRatioProcent.TabIndex = 6;
			m_labelRatioProcent.Text = "%";
			// 
			// m_labelDistanceUnit
			// 
			m_labelDistanceUnit.AutoSize = true;
			m_labelDistanceUnit.Location = new System.Drawing.Point(388, 28);
			m_labelDistanceUnit.Name = "m_labelDistanceUnit";
			m_labelDistanceUnit.Size = new System.Drawing.Size(29, 13);
			m_labelDistanceUnit.TabIndex = 7;
			m_labelDistanceUnit.Text = "Pixel";

			#endregion

			// add newly created control group box for each order to the windows in Module4PIDeconvFilterSettings
			Parent.Controls.Add(m_groupBox_Order);
			m_groupBox_Order.ResumeLayout(false);
			m_groupBox_Order.PerformLayout();

		}

		/// <summary>
		/// The decimal field value is cast to int, dropping any fraction, and Update then notifies
		/// the entry's other observers.
		/// </summary>
		private void m_numericUpDownDistanceToMain_ValueChanged(object sender, EventArgs e)
		{
			m_ISEDistance.Value = (int)m_numericUpDownDistanceToMain.Value;
			m_Observer.Update();
		}

		private void m_numericUpDownRatioToMain_ValueChanged(object sender, EventArgs e)
		{
			m_ISERatio.Value = (double)m_numericUpDownRatioToMain.Value;
			m_Observer.Update();
		}


		#region Implementation of IDisposable
		/// <summary>
		/// Releases only the observer; the group box and its children belong to the parent's
		/// Controls and are disposed with it.
		/// </summary>
		public void Dispose()
		{
			if (m_Observer != null)
			{
				m_Observer.Dispose();
				m_Observer = null;
			}
		}
		#endregion

		#region Observer Method
		protected virtual void OnUpdateObserver(object sender, EventArgs e)
		{
			// Both fields are refreshed on any change to either entry.
			m_numericUpDownRatioToMain.Value = (decimal)(double)m_ISERatio.Value;
			m_numericUpDownDistanceToMain.Value = (decimal)(int)m_ISEDistance.Value;
		}
		#endregion
	}

}
