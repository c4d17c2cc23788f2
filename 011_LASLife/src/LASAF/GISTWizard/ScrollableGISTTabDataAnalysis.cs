/*
 * Hosts one GISTProcessingTabDataAnalysis in a scroll panel with 12-pixel scroll bars and a fixed
 * gray background. Whenever the panel is shown or resized, the module is put back at (0,0) and
 * sized by its own GetSizeOfModule. As a result, the scroll range follows the module's size rather
 * than the panel's.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;
using VelmeTro.General;

using HWServerConnection;

using LASAF.GISTWizard;

using LASLife.Modules;
using LASLife.GIST;

namespace LASAF.GISTWizard
{
	public class ScrollableGISTTabDataAnalysis : RALVONOScrollPanel
	{
		GISTProcessingTabDataAnalysis	m_TabDataAnalysis	= null;
		
		public ScrollableGISTTabDataAnalysis()
		{
			this.Name		= "ScrollableGISTTabDataAnalysis";
			this.Text		= this.ToString();
			m_TabDataAnalysis	= new GISTProcessingTabDataAnalysis();

			this.AutoScroll	= true;
			this.AddControl(m_TabDataAnalysis);

			this.ScrollBarWidth	= 12;
		}


		protected override void Dispose( bool disposing )
		{
			base.Dispose (disposing);
		}

		/// <summary>
		/// Only the getter is overridden, so reading BackColor always yields this gray whatever was
		/// assigned.
		/// </summary>
		public override System.Drawing.Color BackColor
		{
			get
			{
				return VelmeTro.General.LMSColor.AgateGray;
			}
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated (e);

			if(m_TabDataAnalysis != null)
			{
				m_TabDataAnalysis.Location = new System.Drawing.Point(0, 0);
				// Undocking lets the explicit Size from GetSizeOfModule take effect, so the
				// content can be larger than the panel and scroll.
				m_TabDataAnalysis.Dock = DockStyle.None;
			}
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged (e);
			
			m_TabDataAnalysis.Location = new System.Drawing.Point(0, 0);
			m_TabDataAnalysis.Size = m_TabDataAnalysis.GetSizeOfModule();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			m_TabDataAnalysis.Location = new System.Drawing.Point(0, 0);
			m_TabDataAnalysis.Size = m_TabDataAnalysis.GetSizeOfModule();
		}
		
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
		}
	}
}
