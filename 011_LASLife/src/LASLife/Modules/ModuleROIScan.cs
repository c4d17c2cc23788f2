using System;
using System.Drawing;
using System.Windows.Forms;

using SoftwarePatterns;
using VelmeTro.GUI;
using HWServerConnection;

namespace LASLife.Modules
{
	/// <summary>
	/// Panel of the beam path that switches the ROI scan on and off (Confocal/ROIScan/EnableRoiScan).
	/// The check box is offered only while the scanner can do ROI scans and is locked while a scan
	/// runs.
	/// </summary>
	public class ModuleROIScan : LMSControlPanel
	{
		#region Fields

		private IObserver				m_Observer;
		private LMSCheckBox				m_CheckBoxROIScan;
		private ScanDependentEnabler	m_EnablerROIScan;

		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		public ModuleROIScan()
		{
			this.Name = "ModuleROIScan";
			this.Text = "ROI Scan";

			CreateControls();

			m_Observer = SubjectManager.CreateObserver("ModuleROIScan");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.ROIScan.EnableRoiScan);
			m_Observer.Register(ServerStateNode_Root.Instance.Confocal.ROIScan.CanDoROIScan);

			// Shows the server state at once, not only after the next change.
			UpdateControls();
		}

		protected override void Dispose(bool disposing)
		{
			if (m_Observer != null)
			{
				m_Observer.Dispose();
				m_Observer = null;
			}
			if (m_EnablerROIScan != null)
			{
				m_EnablerROIScan.Dispose();
				m_EnablerROIScan = null;
			}
			base.Dispose(disposing);
		}

		#region Controls

		private void CreateControls()
		{
			m_CheckBoxROIScan = new LMSCheckBox();
			m_CheckBoxROIScan.Name = "m_CheckBoxROIScan";
			m_CheckBoxROIScan.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_CheckBoxROIScan.Location = new Point(10, CaptionHeight + 4);
			m_CheckBoxROIScan.Size = new Size(160, 20);
			m_CheckBoxROIScan.Text = "Enable ROI Scan";
			m_CheckBoxROIScan.CheckedChanged += new EventHandler(m_CheckBoxROIScan_CheckedChanged);
			this.Controls.Add(m_CheckBoxROIScan);

			m_EnablerROIScan = new ScanDependentEnabler(m_CheckBoxROIScan);

			this.Height = m_CheckBoxROIScan.Bottom + 6;
		}

		/// <summary>
		/// Sets the check box from the server without sending the state back.
		/// </summary>
		private void UpdateControls()
		{
			bool bCanDo = ServerStateNode_Root.Instance.Confocal.ROIScan.CanDoROIScan.Value;
			bool bEnabled = ServerStateNode_Root.Instance.Confocal.ROIScan.EnableRoiScan.Value;

			m_CheckBoxROIScan.CheckedChanged -= new EventHandler(m_CheckBoxROIScan_CheckedChanged);
			m_CheckBoxROIScan.Checked = bCanDo && bEnabled;
			m_CheckBoxROIScan.CheckedChanged += new EventHandler(m_CheckBoxROIScan_CheckedChanged);

			m_EnablerROIScan.SetAdditionalEnableState(bCanDo);
		}

		#endregion

		#region Events

		private void OnUpdateObserver(object sender, EventArgs e)
		{
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.ROIScan.EnableRoiScan) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.ROIScan.CanDoROIScan))
			{
				UpdateControls();
			}
		}

		private void m_CheckBoxROIScan_CheckedChanged(object sender, EventArgs e)
		{
			ServerStateNode_Root.Instance.Confocal.ROIScan.EnableRoiScan.Set(m_CheckBoxROIScan.Checked);
			m_Observer.Update();
		}

		#endregion
	}
}
