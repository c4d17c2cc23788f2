/*
 * Builds a narrow vertical toolbar panel with zoom-in, zoom-out and 1:1 buttons that edit a shared
 * zoom subject. The subject holds three entries: a 1:1 flag, a relative factor and coordinates. A
 * click is routed by the button's Tag to a handler that changes the subject and then calls
 * SubjectManager.Update so other observers see the change. An observer on the 1:1 entry keeps the
 * checkbox button in step when that flag is changed elsewhere.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using ResLibrary;
using SoftwarePatterns;
using VelmeTro.General;
using VelmeTro.Drawing;
using VelmeTro.GUI;

namespace LASLife.Viewer
{
	public class ViewerButtonsZoom : LMSBufferedPanel
	{
		/// <summary>
		/// Shared zoom state published under the name "ViewerZoom". Its defaults are 1:1 off, a
		/// relative factor of 1.0 and coordinates (0.5, 0.5).
		/// </summary>
		public class SubjectNode : SoftwarePatterns.SubjectNode
		{
			public ITSubjectEntry<bool> OneToOne;
			public ITSubjectEntry<double> RelativeFactor;
			public ITSubjectEntry<PointF> Coordinates;

			public SubjectNode() : base( "ViewerZoom")
			{
				InitializeEntries();
			}

			private void InitializeEntries()
			{
				OneToOne = m_Subject.CreateEntry<bool>( "OneToOne", false);
				RelativeFactor = m_Subject.CreateEntry<double>( "RelativeFactor", 1.0);
				Coordinates = m_Subject.CreateEntry<PointF>( "Coordinates", new PointF(0.5f, 0.5f));
			}
		}

		// Members
		protected LMSToolBar m_ToolBar = null;
		protected VelmeTro.SubControls.ToolBarBtn BtnZoomIn = null;
		protected VelmeTro.SubControls.ToolBarBtn BtnZoomOut = null;
		protected VelmeTro.SubControls.ToolBarBtn BtnZoomOneToOne = null;
		protected IObserver m_Observer = null;
		protected ToolTip m_ToolTip = null;
		protected SubjectNode m_ZoomSubject = null;

		public enum EZoomType {eZoomIn, eZoomOut, eZoomOneToOne};

		#region Construction/Destruction
		/// <summary>
		/// The subject must be stored before CreateObserver runs, because that method registers the
		/// subject's OneToOne entry.
		/// </summary>
		public ViewerButtonsZoom( SubjectNode subjectNode)
		{
			m_ZoomSubject = subjectNode;

			// Tool Bar.
			m_ToolBar = new VelmeTro.GUI.LMSToolBar();
			m_ToolBar.ButtonClick += new EventHandler(OnToolBarClicked);

			// Add Tool-bar controls to panel.
			Controls.Add(m_ToolBar);

			// Tooltip.
			m_ToolTip = new ToolTip();
			m_ToolTip.AutoPopDelay = 5000;
			m_ToolTip.InitialDelay = 300;
			m_ToolTip.ReshowDelay = 500;
			m_ToolTip.ShowAlways = true;

			CreateObserver();
			CreateToolBarButtons();
			// The panel is 40 px wide, a little wider than the 37 px toolbar that SetToolBarSize
			// builds.
			Width = 40;
		}

		private void CreateObserver(){
			m_Observer = SubjectManager.CreateObserver( "ViewerButtonsZoom");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			// Only OneToOne is registered here, so changes to RelativeFactor or Coordinates never
			// reach OnUpdateObserver.
			m_Observer.Register( m_ZoomSubject.OneToOne);
		}

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (m_Observer != null){
				m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
				m_Observer.Dispose();
				m_Observer = null;
			}
		}
		#endregion
		#endregion

		private void OnUpdateObserver(object sender, EventArgs e){
			// Mirrors the shared flag into the checkbox, so the button also reflects changes made
			// by other code.
			if ( m_Observer.HasEntryChanged( m_ZoomSubject.OneToOne)){
				BtnZoomOneToOne.CheckState = m_ZoomSubject.OneToOne.Get();
			}
		}

		private void CreateToolBarButtons()
		{
			// Zoom in.
			BtnZoomIn = new VelmeTro.SubControls.ToolBarBtn();
			BtnZoomIn.CheckState = false;
			BtnZoomIn.Font = FontHelper.DefaultFont;
			BtnZoomIn.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
			BtnZoomIn.Image = ResObj.Instance.GetBitmap( "ID_ICON_ZOOM_IN_24x24");
			BtnZoomIn.Name = "BtnZoomIn";
			BtnZoomIn.Tag = EZoomType.eZoomIn;
			BtnZoomIn.Style = VelmeTro.SubControls.ToolBarBtnStyle.Standard;
			m_ToolBar.Buttons.Add( BtnZoomIn);
			m_ToolTip.SetToolTip( BtnZoomIn, "Zoom in");

			// Zoom out.
			BtnZoomOut = new VelmeTro.SubControls.ToolBarBtn();
			BtnZoomOut.CheckState = false;
			BtnZoomOut.Font = FontHelper.DefaultFont;
			BtnZoomOut.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
			BtnZoomOut.Image = ResObj.Instance.GetBitmap( "ID_ICON_ZOOM_OUT_24x24");
			BtnZoomOut.Name = "BtnZoomOut";
			BtnZoomOut.Tag = EZoomType.eZoomOut;
			BtnZoomOut.Style = VelmeTro.SubControls.ToolBarBtnStyle.Standard;
			m_ToolBar.Buttons.Add( BtnZoomOut);
			m_ToolTip.SetToolTip( BtnZoomOut, "Zoom out");

			// Set the toolbar buttons.
			SetToolBarSize();

			// Zoom 1:1.
			BtnZoomOneToOne = new VelmeTro.SubControls.ToolBarBtn();
			BtnZoomOneToOne.CheckState = false;
			BtnZoomOneToOne.Font = FontHelper.DefaultFont;
			BtnZoomOneToOne.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
			BtnZoomOneToOne.Image = ResObj.Instance.GetBitmap( "ID_ICON_ZOOM_FULLSIZE");
			BtnZoomOneToOne.Name = "BtnZoomOneToOne";
			BtnZoomOneToOne.Tag = EZoomType.eZoomOneToOne;
			BtnZoomOneToOne.Style = VelmeTro.SubControls.ToolBarBtnStyle.CheckBox;
			m_ToolBar.Buttons.Add( BtnZoomOneToOne);
			m_ToolTip.SetToolTip( BtnZoomOneToOne, "Zoom 1:1");

			// Set the toolbar buttons.
			SetToolBarSize();
		}

		#region Event handling of toolbar's buttons

		//Button events
		private void OnToolBarClicked(object sender, EventArgs e)
		{
			// The cast relies on the toolbar passing ToolBarBtnClickEventArgs, and on every button
			// carrying an EZoomType Tag. All three buttons created above do.
			LMSToolBar.ToolBarBtnClickEventArgs buttonArgs = (LMSToolBar.ToolBarBtnClickEventArgs) e;
			VelmeTro.SubControls.ToolBarBtn button = buttonArgs.Button;
			EZoomType eZoomType = (EZoomType)button.Tag;
			switch (eZoomType){
				case ViewerButtonsZoom.EZoomType.eZoomIn:
					ZoomIn();
					break;
				case ViewerButtonsZoom.EZoomType.eZoomOut:
					ZoomOut();
					break;
				case ViewerButtonsZoom.EZoomType.eZoomOneToOne:
					ZoomOneToOne();
					break;
			}
		}

		private void ZoomIn()
		{
			// if eZoomOneToOne then no zooming
			double scale = (double)m_ZoomSubject.RelativeFactor.Get();
			// While 1:1 is active, a press only leaves 1:1 mode and keeps the factor. For example,
			// with a factor of 2.0 and 1:1 on, the first press turns 1:1 off and leaves 2.0. The
			// next press sets 4.0.
			if (m_ZoomSubject.OneToOne.Get())
			{
				BtnZoomOneToOne.CheckState = false;
				m_ZoomSubject.OneToOne.Set( false);
			}
			else{
				m_ZoomSubject.RelativeFactor.Set( scale*2.0);
			}
			// Publishes the changed entries to every registered observer.
			SubjectManager.Update();
		}

		private void ZoomOut()
		{
			// if eZoomOneToOne then no zooming
			double scale = (double) m_ZoomSubject.RelativeFactor.Get();
			if (m_ZoomSubject.OneToOne.Get())
			{
				BtnZoomOneToOne.CheckState = false;
				m_ZoomSubject.OneToOne.Set( false);
			}
			else
			{
				// Each press halves the factor, for example 1.0 to 0.5 to 0.25. No lower bound is
				// applied here.
				m_ZoomSubject.RelativeFactor.Set( scale/2.0);
			}
			SubjectManager.Update();
		}

		private void ZoomOneToOne()
		{
			// if eZoomOneToOne then zoom to 1:1
			m_ZoomSubject.OneToOne.Set( BtnZoomOneToOne.CheckState);
			SubjectManager.Update();
		}

		#endregion
		protected void SetToolBarSize()
		{
			// Set toolbar layout.
			m_ToolBar.Rows = m_ToolBar.Buttons.Count;
			m_ToolBar.Columns = 1;

			// Size-to-fit: toolbar.
			m_ToolBar.Size = new Size( 32+5, m_ToolBar.Buttons.Count * (32+5));

			// Size-to-fit: panel.
			Size = new Size( Size.Width, m_ToolBar.Height);
			
		}

		// Repositioning of toolbar when resizing tab
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			// The layout is recomputed on every resize. Since SetToolBarSize forces the panel
			// height to the toolbar height, any outside change to the height is undone.
			SetToolBarSize();
		}

		
	}
}
