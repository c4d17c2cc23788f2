/*
 * A fill-docked, auto-collapsing control panel container that registers itself with the GUI
 * manager and creates a named observer. Resizes and height changes route to ResizeModules, and the
 * observer's update event routes to OnUpdateObserver; both bodies are empty, as is CreateModules.
 */
using System;
using System.Windows.Forms;

using VelmeTro.GUI;

using GUISubject;

using SoftwarePatterns;

using LASLife.Modules;
using LASLife.GUI;

using Quantification;


namespace LASLife.TabPages
{
	/// <summary>
	/// Summary description for TabPageQuantifyMotionSpy.
	/// </summary>
	public class TabPageQuantifyMotionSpy : RALVONOControlPanelContainer
	{
		private IObserver m_Observer;

		public TabPageQuantifyMotionSpy()
		{
			Name = "TabPageQuantifyMotionSpy";
			Dock = DockStyle.Fill;

			GUIManager.Instance().RegisterGUIElement( this );

			AutomaticCollapsing = true;
			CreateModules();

			// Created after CreateModules. No entries are registered on it in this class.
			m_Observer = SubjectManager.CreateObserver("TabPageQuantifyMotionSpy");
			m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);
		}

		protected override void Dispose( bool disposing )
		{
			// The observer is disposed before the base container.
			if (m_Observer != null)
			{
				m_Observer.Dispose();
			}
			
			base.Dispose( disposing );
		}

		private void OnUpdateObserver ( object sender, System.EventArgs e )
		{
		}

		private void OnHeightChanged(object sender, System.EventArgs e)
		{
			ResizeModules();
		}

		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);
			ResizeModules();
		}

		protected void CreateModules()
		{
		}
		
		
		// resize module layout
		private void ResizeModules()
		{
		}
		
	}
}
