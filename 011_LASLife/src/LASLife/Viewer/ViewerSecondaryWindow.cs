/*
 * Panel that opens a separate, resizable viewer window for the element last selected with the
 * right mouse button in the experiment tree. The constructor builds a single viewer with its own
 * subject node and wraps it in a form owned by the main frame. MoveToScreen docks the panel into
 * that form, sizes the form to half of a screen's working area and shows it. A static count of
 * open instances staggers each new window's position.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CommonDataStructures;
using SoftwarePatterns;

using System.Drawing.Drawing2D;
using GUISubject;

namespace LASLife.Viewer
{
	/// <summary>
	/// Combination of MFC CDialog and ModelessDialog
	/// ----> ViewerSecondaryWindow	
	///	</summary>
	internal class ViewerSecondaryWindow : System.Windows.Forms.Panel
	{
		public System.Windows.Forms.Form m_ViewerForm;
		private static int m_NBinstances = 0;
		public ViewerControlSingle.SubjectNode m_viewerSubject;
		public ViewerControlSingle  m_viewer;

		public ViewerSecondaryWindow()
		{
			//init a viewer
			m_viewerSubject = new ViewerControlSingle.SubjectNode();
			// The element ID is copied once here, so later tree selections do not change this
			// window.
			m_viewerSubject.InputElementID.Value = ExpTreeSubjectNode.Instance.RightButtonSelectedElementID.Value;

			m_viewer = new ViewerControlSingle( m_viewerSubject, EViewerControlSingleFlags.eZoomEnabled );
            SoftwarePatterns.SubjectManager.Update();

			this.Controls.Add ( m_viewer );
	
            m_ViewerForm              = new System.Windows.Forms.Form( );		      
            m_ViewerForm.FormBorderStyle  = System.Windows.Forms.FormBorderStyle.Sizable;
			//owner is the main frame window
			m_ViewerForm.Owner            = MainFrame.Instance;
			m_ViewerForm.ShowInTaskbar    = true;
			m_ViewerForm.Visible          = false;
			m_ViewerForm.Icon = ResLibrary.ResObj.Instance.GetIcon("ID_ICON_LASAF");
			string title = "";
			// An element ID of 0 leaves the window title empty.
			if (m_viewerSubject.InputElementID.Value != 0)
				title = MainFrame.Instance.GetNodeInfo(m_viewerSubject.InputElementID.Value);

			m_ViewerForm.Text = title;
            
			MoveToScreen();
			
            //set size of viewer to form!
			m_viewer.Size = new System.Drawing.Size(m_ViewerForm.Size.Width, m_ViewerForm.Size.Height-29);
			m_viewer.Invalidate();
			m_viewer.Update();

			// The count goes up after MoveToScreen, so the first window opens at (350,100) and a
			// second at (380,130).
			m_NBinstances++;
		}

		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				base.Dispose( disposing );
				m_NBinstances--;
			}
		}

		protected override void OnResize(EventArgs e)
		{
			//set size of viewer to form!
			base.OnResize (e);


			m_viewer.Size = new System.Drawing.Size(m_ViewerForm.Size.Width, m_ViewerForm.Size.Height-29);
			m_viewer.Invalidate();
			m_viewer.Update();
		}

		private void MoveToScreen()
		{
			// While the main frame is minimized nothing is placed or shown, so the form stays
			// hidden and the panel has no parent.
			if ( MainFrame.Instance.WindowState != FormWindowState.Minimized )
			{
				Screen [] sScreens = Screen.AllScreens;
				Screen wPrimScreen = Screen.PrimaryScreen;
				int index=0;

				// With several screens, index 1 is used unless it is the primary screen.
				if (sScreens.Length>1)
				{
					// select secondary screen!
					if( wPrimScreen != sScreens[1] ) // it's workstation style...
						index = 1;
					else
						index = 0;
				}
				Rectangle wTemp;
				wTemp = sScreens[index].WorkingArea;
				int Height = wTemp.Height;
				int Width  = wTemp.Width;
				// A 1920 by 1040 working area gives a 960 by 520 form.
				wTemp.Height = Height/2;
				wTemp.Width  = Width/2;
				
				m_ViewerForm.WindowState = FormWindowState.Normal;
				m_ViewerForm.Size = new System.Drawing.Size (wTemp.Width, wTemp.Height);
				
				this.Size = m_ViewerForm.Size;
				this.Parent =  m_ViewerForm;
				
				this.Dock = DockStyle.Fill;
				
				m_ViewerForm.StartPosition = FormStartPosition.Manual;
				m_ViewerForm.DesktopLocation = new System.Drawing.Point(350+30*m_NBinstances, 100+30*m_NBinstances);
				m_ViewerForm.Show();
				m_ViewerForm.Visible = true;
			}
		}
	} // class ViewerSecondaryWindow
}
