using System;
using System.Drawing;
using System.Windows.Forms;

using SoftwarePatterns;

namespace LASLife.TabPages
{
	/// <summary>
	/// Summary description for GISTPanelProcessing.
	/// </summary>
	public partial class GISTPanelProcessing : LASLife.TabPages.GISTPanelProcessingDesigner
  {
    private SoftwarePatterns.IObserver m_Observer;

    /// <summary>
    /// Margin kept free on the right and bottom when the tab control is resized.
    /// </summary>
    private int m_XOffset = 8;
    private int m_YOffset = 8;

    public GISTPanelProcessing()
    {
      // The observer is created here and released in Dispose, so its update handler stays attached
      // for the panel's whole lifetime.
      m_Observer = SoftwarePatterns.SubjectManager.CreateObserver("GISTPanelProcessing");
      m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(m_Observer_UpdateEvent);

      InitTabLayout();
      SetControlNamesFromResLibrary();
    }

    /// <summary>
    /// The panel registers no entries of its own, so there is nothing to refresh here; the tabs
    /// it hosts observe what they show.
    /// </summary>
    private void m_Observer_UpdateEvent(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// init layout order
    /// </summary>
    protected void InitTabLayout()
    {
      //order of docking points is important!
      scrollableGISTTabOfflineDetection1.Dock = System.Windows.Forms.DockStyle.Fill;
      scrollableGISTTabDataAnalysis1.Dock = System.Windows.Forms.DockStyle.Fill;
      scrollableGISTTabDisplay1.Dock = System.Windows.Forms.DockStyle.Fill;
    }

    /// <summary>
    /// Init tab Name from ressource lib with current language
    /// </summary>
    protected void SetControlNamesFromResLibrary()
    {
      tabPageProcessing.Text = ResLibrary.ResObj.Instance.GetString("ID_GIST_Step3TabName1");
      tabPageDataAnalysis.Text = ResLibrary.ResObj.Instance.GetString("ID_GIST_Step3TabName2");
      tabPageDisplay.Text = ResLibrary.ResObj.Instance.GetString("ID_GIST_Step3TabName3");
    }


    protected override void Dispose( bool disposing )
		{
			// The observer is disposed before the base dispose, and regardless of the disposing
			// flag.
			if( null != m_Observer )
        m_Observer.Dispose();      
			
      base.Dispose(disposing);
		}

    /// <summary>
    /// dynamically resize the tab control over the wole panel
    /// </summary>
    protected void ResizeTabControl()
    {
      // Sizes the tab control to reach from its own location to the panel edge, minus the offset
      // margins. Example: a 400x300 panel with the control at (8,8) gives 400-(8+8)=384 by
      // 300-(8+8)=284. A panel smaller than location plus offset yields a negative size.
      TabControlGISTProcessing.Size = new Size(Width - (TabControlGISTProcessing.Location.X + m_XOffset), Height - (TabControlGISTProcessing.Location.Y + m_YOffset));
    }

    /// <summary>
    /// resize event for resizing tab control
    /// </summary>
    /// <param name="e"></param>
    override protected void OnResize(EventArgs e)
    {
      // The base handler runs first, so Width and Height already hold the new size when the tab
      // control is resized.
      base.OnResize (e);
      ResizeTabControl();
    }
  }
}
