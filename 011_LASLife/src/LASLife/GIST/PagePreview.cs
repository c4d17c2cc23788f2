/*
 * Wizard page for the preview step, holding a row of scan buttons anchored to the page's bottom
 * and sides. On show it adds the acquire tab and main panel, shows the experiments and acquire
 * pages but hides setup, and places the buttons below the beam path tab. On exit it records the
 * image the viewer currently shows as the GIST preview image. It also registers an observer on the
 * GIST running flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using GUISubject;
using GUISubject.SubjectNodes;

using HWServerConnection;

using LASLife.Modules;
using MultipleViewerSubjectNode = LASLife.Viewer.ViewerControlMultiple.SubjectNode;


namespace LASLife.GIST
{
	public class PagePreview : GISTPage
	{
		private SoftwarePatterns.IObserver	_Observer	= null;
		
		public PagePreview()
		{
			_Observer			= SoftwarePatterns.SubjectManager.CreateObserver("PagePreview");
			_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);
			
			_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.GIST.IsRunning);

			m_moduleGISTScanButtons			= new LASAF.GISTWizard.ModuleGISTScanButtons();
			m_moduleGISTScanButtons.BackColor	= this.BackColor;
			m_moduleGISTScanButtons.Anchor		= AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
			m_moduleGISTScanButtons.Parent		= this;
			m_moduleGISTScanButtons.BringToFront();
		}

		LASAF.GISTWizard.ModuleGISTScanButtons	m_moduleGISTScanButtons	= null;

		private void OnUpdateObserver(object sender, EventArgs e)
		{
		}

		public override void OnExitStep() 
		{
			//Adopt : heavy coupling betweer GIST page and scrollabe viewer ...
			GISTSubjectNode.Instance.PreviewImageID.Value	= MultipleViewerSubjectNode.Instance.CurrentImageID.Value;

			base.OnExitStep();
		}

		public override void OnShowStep() 
		{
			this.SuspendLayout();
			
			base.OnShowStep();

			AddAcquireTab();
			AddMainPanel();

			MainFrame.Instance.TabAcquire.TabPageExperimentsVisible	= true;
			MainFrame.Instance.TabAcquire.TabPageSetupVisible		= false;
			MainFrame.Instance.TabAcquire.TabPageAcquireVisible		= true;

			// The buttons are full page width and 60 px high, with their top at TabBeamPath.Bottom
			// + 60 + 20; for example, a tab bottom of 300 puts them at y = 380.
			m_moduleGISTScanButtons.Size		= new Size(this.Width, 60);
			m_moduleGISTScanButtons.Location	= new System.Drawing.Point(0, MainFrame.Instance.TabBeamPath.Bottom + m_moduleGISTScanButtons.Height + 20);

			this.ResumeLayout();
		}

		protected override void Dispose( bool disposing )
		{
			// The IsDisposed check makes a second Dispose call do nothing.
			if (!this.IsDisposed) 
			{
				if (_Observer != null)
					_Observer.Dispose();

				// Detaches the shared ModuleScanButtons before base.Dispose, which disposes child
				// controls, so that it survives if it was placed on this page.
				ModuleScanButtons.Instance.Parent	= null;

				base.Dispose (disposing);
				
				Controls.Clear();
			}
	
		}
	}
}
