/*
 * A panel captioned Settings whose only work is to create a subject-manager observer when it is
 * built and to dispose of that observer before the base panel is disposed.
 */
using System;
using System.Windows.Forms;
using VelmeTro.GUI;
using HWServerConnection;
using ChartControl;
using GUISubject;
using GUISubject.SubjectNodes;
using SoftwarePatterns;
using LASLife.Viewer;

namespace LASLife.FLIM
{
	/// <summary>
	/// Summary description for ModuleFLIMMeasurementDuration.
	/// </summary>
	public class ModuleFLIMMeasurementDuration : LMSControlPanel
	{
		private IObserver				m_Observer = null;

		public ModuleFLIMMeasurementDuration()
		{
			m_Observer = SubjectManager.CreateObserver("ModuleFLIMMeasurement");

			// InitModule runs after the observer exists and only sets the control's Name and its
			// caption text.
			InitModule();
		}

		protected override void Dispose( bool disposing )
		{
			if (m_Observer != null)
			{
				m_Observer.Dispose();
			}
			base.Dispose( disposing );
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
		}

		private void OnUpdateObserver(object sender, System.EventArgs e)
		{
		}

		protected void InitModule()
		{
			Name = "ModuleFLIMMeasurementDuration";
			this.Text ="Settings";
		}

	}
}
