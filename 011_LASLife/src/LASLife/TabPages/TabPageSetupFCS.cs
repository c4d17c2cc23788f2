/*
 * Stacks FCS control modules down a fill-docked tab page and shows only those whose Tag matches
 * the current FCS step held in the server state tree. An observer on the CurrentFCSStep node calls
 * UpdateFCSStep, which caches the step and relays out the page. Resizes of the page and height
 * changes of tagged modules also lead to ResizeModules. ResizeModules sets visibility from each
 * tagged module's Tag, stacks the visible ones from the top, and puts the untagged count-rate
 * module below them. ResizeModules dereferences every module field, so it relies on CreateModules
 * having run.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;

using HWServerConnection;
using SoftwarePatterns;
using BRABETIX;

namespace LASLife.TabPages
{

  /// <summary>
  /// Summary description for TabPageSetupFCS.
  /// </summary>
  public class TabPageSetupFCS : RALVONOControlPanelContainer
  {
    /// <summary>
    /// Created under the page's Name and registered only on the CurrentFCSStep node.
    /// </summary>
    private IObserver m_Observer;

    private LASLife.Modules.ModuleFCSSetupAndRun m_ModuleFCSSetupPinhole;

    private LASLife.Modules.ModuleFCSCountRate m_ModuleCountRate;

    private LASLife.Modules.ModuleFCSTimeSeries m_ModuleFCSTimeSeries;

    private LASLife.Modules.ModuleFCSPointMeasurement m_ModulePointMeasurement;

    private LASLife.Modules.ModuleFCSDetector m_ModuleFCSDetector;

    /// <summary>
    /// Cached step that ResizeModules compares with each tagged module's Tag. It holds the enum's
    /// default value until UpdateFCSStep first runs.
    /// </summary>
    private EFCS_Step m_eFCSStep;

    public TabPageSetupFCS()
      : base()
    {
      this.Name = "TabPageSetupFCS";
      this.Dock = System.Windows.Forms.DockStyle.Fill;

      // Uses the Name assigned above, so those two lines must keep this order.
      m_Observer = SubjectManager.CreateObserver( this.Name );
      m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler( m_Observer_UpdateEvent );
      m_Observer.Register( HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CurrentFCSStep );

      this.AutomaticCollapsing = true;

      // Create Modules
      CreateModules( );

      // Update
      UpdateFCSStep();

      // Resize 
      ResizeModules();
    }

    private void m_Observer_UpdateEvent( object source, EventArgs e )
    {
      // The handler can run for other changes, so only a change of CurrentFCSStep leads to a
      // relayout.
      if ( m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CurrentFCSStep ) )
      {
        UpdateFCSStep();
      }
    }

    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        LASLife.GUI.GUIManager.Instance().UnRegisterGUIElement( this );
      }
      base.Dispose( disposing );
    }

    /// <summary>
    /// Subscribed on the four tagged modules, so a growing or shrinking module pushes the modules
    /// below it down or up.
    /// </summary>
    private void OnModuleHeightChanged( object sender, EventArgs e )
    {
      ResizeModules();
    }

    protected override void OnResize( EventArgs e )
    {
      // Base runs first so that this.Width is current when each module takes the page width minus
      // 16.
      base.OnResize( e );
      ResizeModules();
    }

    protected void CreateModules()
    {
      int eATLMode = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Value;

      m_ModuleFCSDetector = new LASLife.Modules.ModuleFCSDetector();
      m_ModuleFCSDetector.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      m_ModuleFCSDetector.Location = new System.Drawing.Point( 8, 8 );
      m_ModuleFCSDetector.PanelStyle = ControlPanelStyle.Single;
      m_ModuleFCSDetector.Floating = false;
      m_ModuleFCSDetector.Visible = true;
      // The Tag chooses the step in which a module is shown: detector and pinhole in setup, time
      // series and point measurement in measurement.
      m_ModuleFCSDetector.Tag = EFCS_Step.eFCS_StepFCSSetup;

      m_ModuleFCSSetupPinhole = new LASLife.Modules.ModuleFCSSetupAndRun();
      m_ModuleFCSSetupPinhole.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      m_ModuleFCSSetupPinhole.Location = new System.Drawing.Point( 8, 8 );
      m_ModuleFCSSetupPinhole.PanelStyle = ControlPanelStyle.Single;
      m_ModuleFCSSetupPinhole.Floating = false;
      m_ModuleFCSSetupPinhole.Visible = true;
      m_ModuleFCSSetupPinhole.Tag = EFCS_Step.eFCS_StepFCSSetup;

      m_ModuleFCSTimeSeries = new LASLife.Modules.ModuleFCSTimeSeries();
      m_ModuleFCSTimeSeries.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      // These chained positions are only a start, because ResizeModules sets every location again.
      m_ModuleFCSTimeSeries.Location = new System.Drawing.Point( 8, m_ModuleFCSSetupPinhole.Bottom + 8 );
      m_ModuleFCSTimeSeries.PanelStyle = ControlPanelStyle.Single;
      m_ModuleFCSTimeSeries.Floating = false;
      m_ModuleFCSTimeSeries.Visible = true;
      m_ModuleFCSTimeSeries.Tag = EFCS_Step.eFCS_StepMeasurement;

      m_ModulePointMeasurement = new LASLife.Modules.ModuleFCSPointMeasurement();
      m_ModulePointMeasurement.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      m_ModulePointMeasurement.Location = new System.Drawing.Point( 8, m_ModuleFCSTimeSeries.Bottom + 8 );
      m_ModulePointMeasurement.PanelStyle = ControlPanelStyle.Single;
      m_ModulePointMeasurement.Floating = false;
      m_ModulePointMeasurement.Visible = true;
      m_ModulePointMeasurement.Tag = EFCS_Step.eFCS_StepMeasurement;

      m_ModuleCountRate = new LASLife.Modules.ModuleFCSCountRate();
      m_ModuleCountRate.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      m_ModuleCountRate.Location = new System.Drawing.Point( 8, m_ModulePointMeasurement.Bottom + 8 );
      m_ModuleCountRate.PanelStyle = ControlPanelStyle.Single;
      m_ModuleCountRate.Floating = false;
      // No Tag is set, so this module stays visible in every step and is left out of the
      // visibility checks.
      m_ModuleCountRate.Visible = true;

      // The count-rate module is not subscribed, because it is placed last and nothing below it
      // needs moving.
      m_ModuleFCSDetector.HeightChanged += new EventHandler( OnModuleHeightChanged );
      m_ModuleFCSSetupPinhole.HeightChanged += new EventHandler( OnModuleHeightChanged );
      m_ModuleFCSTimeSeries.HeightChanged += new EventHandler( OnModuleHeightChanged );
      m_ModulePointMeasurement.HeightChanged += new EventHandler( OnModuleHeightChanged );

      this.Controls.Add( m_ModuleFCSDetector );
      this.Controls.Add( m_ModuleFCSSetupPinhole );
      this.Controls.Add( m_ModuleFCSTimeSeries );
      this.Controls.Add( m_ModulePointMeasurement );
      this.Controls.Add( m_ModuleCountRate );

      // Runs while m_eFCSStep still has its default value, and the constructor then calls
      // UpdateFCSStep to apply the real step.
      ResizeModules();
    }

    private void UpdateFCSStep()
    {
      // A server value that matches neither step hides all four tagged modules, which leaves only
      // the count-rate module at top 8.
      this.m_eFCSStep = (EFCS_Step)HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CurrentFCSStep.Value;
      ResizeModules();
    }

    protected void ResizeModules()
    {
      // Running y position, starting at an 8-pixel top margin.
      int nTop = 8;


      m_ModuleFCSDetector.Visible = ( (EFCS_Step)m_ModuleFCSDetector.Tag == m_eFCSStep );
      m_ModuleFCSSetupPinhole.Visible = ( (EFCS_Step)m_ModuleFCSSetupPinhole.Tag == m_eFCSStep );
      m_ModuleFCSTimeSeries.Visible = ( (EFCS_Step)m_ModuleFCSTimeSeries.Tag == m_eFCSStep );
      m_ModulePointMeasurement.Visible = ( (EFCS_Step)m_ModulePointMeasurement.Tag == m_eFCSStep );

      if ( m_eFCSStep == EFCS_Step.eFCS_StepFCSSetup )
      {
        m_ModuleFCSDetector.Location = new System.Drawing.Point( 8, nTop );
        // Minus 16 leaves an 8-pixel margin on each side.
        m_ModuleFCSDetector.Width = this.Width - 16;
        nTop = m_ModuleFCSDetector.Bottom + 8;

        m_ModuleFCSSetupPinhole.Location = new System.Drawing.Point( 8, nTop );
        m_ModuleFCSSetupPinhole.Width = this.Width - 16;
        nTop = m_ModuleFCSSetupPinhole.Bottom + 8;
      }


      // Example: a time series 100 high goes at 8, the point measurement at 118, and with a height
      // of 50 the count-rate module goes at 178. This step uses 10-pixel gaps, while setup uses 8.
      if ( m_eFCSStep == EFCS_Step.eFCS_StepMeasurement )
      {
        m_ModuleFCSTimeSeries.Location = new System.Drawing.Point( 8, nTop );
        m_ModuleFCSTimeSeries.Width = this.Width - 16;
        nTop = m_ModuleFCSTimeSeries.Bottom + 10;

        m_ModulePointMeasurement.Location = new System.Drawing.Point( 8, nTop );
        m_ModulePointMeasurement.Width = this.Width - 16;
        nTop = m_ModulePointMeasurement.Bottom + 10;
      }

      // Count
      m_ModuleCountRate.Location = new System.Drawing.Point( 8, nTop );
      // Placed at nTop in every step, so it follows whichever group is visible.
      m_ModuleCountRate.Width = this.Width - 16;
    }


  }
}
