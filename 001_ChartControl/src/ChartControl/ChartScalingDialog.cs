/*
 * Shows a fixed-size dialog that wraps a ChartScalingPanel, where the user edits per-axis ranges,
 * autoscaling and scaling type, with OK and Cancel buttons below it. The constructor builds the
 * controls and sizes the form around the panel. Init then fills the panel, and the read-back
 * properties query the panel live, so there is no second copy of the values. The panel's change
 * events are raised again as the dialog's own events, so listeners can react while the dialog is
 * open. An optional one-second timer raises EventTimerUpdate until the dialog is disposed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;

using ResLibrary;
using TableControl.Items;

using SoftwarePatterns;

namespace ChartControl
{
public class ChartScalingDialog 
	: LMSForm
{
	/// <summary>
	/// Each of these is raised again from the matching panel event, or from the timer, with the
	/// dialog as sender.
	/// </summary>
	public event EventHandler EventAutoScalingState;
	public event EventHandler EventMinMaxSettingsChanged;
	public event EventHandler EventScalingTypeChanged;
	public event EventHandler EventTimerUpdate;

	protected ChartScalingPanel		m_PanelScaling;
	private LMSButton	m_BtnAccept;
	private LMSButton	m_BtnCancel;

	protected CommonDataStructures.SISystem.LMSQuantity m_Quantity;

	/// <summary>
	/// Stays null unless the constructor got bSetTimer true, which is why DeleteTimer and the tick
	/// handler test for null.
	/// </summary>
	private Timer m_Timer;

	/// <summary>
	/// InstallControls must run before CreateLayout, because the layout reads the sizes of the
	/// panel and buttons that it creates.
	/// </summary>
	public ChartScalingDialog(bool bSetTimer)
	{
        Text = ResObj.Instance.GetString("ID_ChartScalingDialog_Caption");        
		m_Quantity = new CommonDataStructures.SISystem.LMSQuantity();
		Resizeable = false;
		MaximizeButton = false;
		MinimizeButton = false;

		// Installieren der Controls jeweils mit den Eventhandlern
		InstallControls();

		// in CreateLayout die Controls positionieren
		CreateLayout();
		

		if (bSetTimer)
		{
			// This is the Windows Forms timer, so Tick runs on the UI thread, once per 1000 ms
			// interval.
			m_Timer = new Timer();
			m_Timer.Interval = 1000;

			m_Timer.Tick += new EventHandler(m_Timer_Tick);

			m_Timer.Start();
		}

	}
	
	protected override void Dispose( bool disposing )
	{
		// Stopping the timer before base disposal keeps ticks from reaching handlers while the
		// form is torn down.
		DeleteTimer ();

		base.Dispose( disposing );
	}

	private void InstallControls()
	{
		m_PanelScaling = new ChartScalingPanel();
		m_PanelScaling.EventMinMaxSettingsChanged += new EventHandler (m_PanelScaling_EventMinMaxSettingsChanged);
		m_PanelScaling.EventScalingTypeChanged += new EventHandler (m_PanelScaling_EventScalingTypeChanged);
		m_PanelScaling.EventAutoScalingState += new EventHandler (m_PanelScaling_EventAutoScalingState);

		m_PanelScaling.m_NumUpDown_Xmin.TextSubmitted +=new EventHandler(OnXminTextSubmitted);
		m_PanelScaling.m_NumUpDown_Xmax.TextSubmitted +=new EventHandler(OnXmaxTextSubmitted);
		m_PanelScaling.m_NumUpDown_Ymin.TextSubmitted +=new EventHandler(OnYminTextSubmitted);
		m_PanelScaling.m_NumUpDown_Ymax.TextSubmitted +=new EventHandler(OnYmaxTextSubmitted);

		m_BtnAccept = new LMSButton ();
		m_BtnAccept.Text = ResObj.Instance.GetString ("ID_STRING_Ok");	
		m_BtnAccept.Click += new EventHandler (OnAccept);

		m_BtnCancel = new LMSButton ();
		m_BtnCancel.Text = ResObj.Instance.GetString ("ID_STRING_Cancel");	
		m_BtnCancel.Click += new EventHandler (OnCancel);

		// Alle Controls an diese Form dranhängen
		Controls.Add (m_PanelScaling);
		Controls.Add (m_BtnAccept);
		Controls.Add (m_BtnCancel);

	}

	private void CreateLayout()
	{
		// With L = 10 and a panel 300 wide, the panel sits at (10, 30) and the form is 320 wide.
		// Each button is (320 - 30) / 2 = 145 wide. OK starts at x = 10 and Cancel at x = 165,
		// leaving 10 px margins and a 10 px gap.
		int L = 10;

		// Positionieren der einzelnen sonstigen Controls
		m_PanelScaling.Location = new Point(L, 3 * L);

		Width = m_PanelScaling.Width + 2 * L;
		Height = m_PanelScaling.Height + 5 * L + m_BtnCancel.Height;

		m_BtnAccept.Size = new Size((Width - 3 * L) / 2, m_BtnAccept.Height);
		m_BtnCancel.Size = m_BtnAccept.Size;

		m_BtnAccept.Location = new Point(L, m_PanelScaling.Bottom + L);
		m_BtnCancel.Location = new Point(m_BtnAccept.Right + L, m_PanelScaling.Bottom + L);

	}
	/// <summary>
	/// Returns false and changes nothing if any bound is NaN; only NaN is rejected here. If a panel
	/// setter throws, it returns false, but the values set before the throw stay applied.
	/// </summary>
	public bool Init (double xmin, double xmax, double ymin, double ymax, EAutoScalingType eXScaleAuto, EAutoScalingType eYScaleAuto, EScalingType eXScalingType, EScalingType eYScalingType)
	{
		bool bRet = true;

		try
		{
			bRet &= !double.IsNaN (xmin);
			bRet &= !double.IsNaN (xmax);
			bRet &= !double.IsNaN (ymin);
			bRet &= !double.IsNaN (ymax);

			if (bRet)
			{
				Xmax = xmax;
				Xmin = xmin;
				Ymin = ymin;
				Ymax = ymax;

				m_PanelScaling.XAutoScaling = eXScaleAuto;
				m_PanelScaling.YAutoScaling = eYScaleAuto;
				m_PanelScaling.XScalingType = eXScalingType;
				m_PanelScaling.YScalingType = eYScalingType;
			}
		}
		catch (Exception)
		{
			bRet = false;
		}

		return bRet;
	}

	/// <summary>
	/// Passes the absolute limits to the panel unchanged.
	/// </summary>
	public void SetMaximalXRange (double AbsMin, double AbsMax)
	{
		m_PanelScaling.SetMaximalXRange (AbsMin, AbsMax);
	}

	public void SetMaximalYRange (double AbsMin, double AbsMax)
	{
		m_PanelScaling.SetMaximalYRange (AbsMin, AbsMax);
	}


	/// <summary>
	/// The panel's sender and arguments are dropped; subscribers get the dialog and a fresh
	/// EventArgs.
	/// </summary>
	private void m_PanelScaling_EventMinMaxSettingsChanged (object sender, System.EventArgs e)
	{
		if (EventMinMaxSettingsChanged != null)
		{
			EventMinMaxSettingsChanged (this, new System.EventArgs ());
		}
	}

	private void m_PanelScaling_EventScalingTypeChanged (object sender, System.EventArgs e)
	{
		if (EventScalingTypeChanged != null)
		{
			EventScalingTypeChanged (this, new System.EventArgs ());
		}
	}

	private void m_PanelScaling_EventAutoScalingState (object sender, System.EventArgs e)
	{
		if (EventAutoScalingState != null)
		{
			EventAutoScalingState (this, new System.EventArgs ());
		}
	}

	/// <summary>
	/// Unlike the panel relays, this passes on the timer's own EventArgs.
	/// </summary>
	private void m_Timer_Tick(object sender, EventArgs e)
	{
		if (m_Timer != null && EventTimerUpdate != null)
		{
			EventTimerUpdate (this, e);
		}
	}

	private void OnCancel(object sender, EventArgs e)
	{
		DialogResult = DialogResult.Cancel;
		Close ();
	}

	/// <summary>
	/// Setting DialogResult before Close lets a ShowDialog caller tell OK from Cancel.
	/// </summary>
	private void OnAccept(object sender, EventArgs e)
	{
		DialogResult = DialogResult.OK;
		Close ();
	}


	private void DeleteTimer()
	{
		if (m_Timer != null)
		{
			m_Timer.Stop();
			m_Timer.Dispose();
		}
	}

	#region Wert-Eigenschaften

	/// <summary>
	/// These getters read the panel's current state, so after Cancel they still return whatever the
	/// user left in it.
	/// </summary>
	public EAutoScalingType eAutoScale
	{
		get {return m_PanelScaling.eAutoScale; }
	}

	public EAutoScalingType XAutoScaling
	{
		get {return m_PanelScaling.XAutoScaling; }
	}
	public EAutoScalingType YAutoScaling
	{
		get {return m_PanelScaling.YAutoScaling; }
	}
    public EScalingType XScalingType
    {
        get { return m_PanelScaling.XScalingType; }
    }
    public EScalingType YScalingType
    {
        get { return m_PanelScaling.YScalingType;  }
    }


	public double Xmin
	{
		get {return m_PanelScaling.Xmin;}
		set {
			double dValue = (double)value;
			m_PanelScaling.Xmin = dValue;}
	}

	public double Xmax
	{
		get {return m_PanelScaling.Xmax;}
		set {
			double dValue = (double)value;
			m_PanelScaling.Xmax = dValue;}
	}

	public double Ymin
	{
		get {return m_PanelScaling.Ymin;}
		set {
			double dValue = (double)value;
			m_PanelScaling.Ymin = dValue;}
	}
	public double Ymax
	{
		get {return m_PanelScaling.Ymax;}
		set {
			double dValue = (double)value;
			m_PanelScaling.Ymax = dValue;}
	}

	#endregion Wert-Eigenschaften


	#region Textbox-Enterzeichen-Events
	/// <summary>
	/// Subscribed in InstallControls, but the body is empty, so submitting text in the field has no
	/// effect at the dialog level.
	/// </summary>
	private void OnXminTextSubmitted(object sender, EventArgs e)
	{
	}

	private void OnXmaxTextSubmitted(object sender, EventArgs e)
	{
	}
	private void OnYminTextSubmitted(object sender, EventArgs e)
	{
	}
	private void OnYmaxTextSubmitted(object sender, EventArgs e)
	{
	}
	#endregion Textbox-Enterzeichen-Events
}
}
