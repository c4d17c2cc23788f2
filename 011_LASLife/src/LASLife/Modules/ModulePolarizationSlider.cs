/*
 * Provides a vertical slider that sets the position of a filter on one attenuation node and shows
 * it as a percentage of the node's range. The constructor registers an observer on that node's
 * slot, capability, position, range and mode entries, then builds and sizes the controls. Moving
 * the slider writes FilterSpectrumPos to the node and starts a two-second timer. Until the timer
 * fires, position updates from the server are ignored so they cannot fight the user's drag.
 * Clicking the percentage label opens a dialog that turns a typed percentage into a slider
 * position.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using VelmeTro.GUI;
using VelmeTro.Drawing;
using SoftwarePatterns;
using HWServerConnection;
using LASLife.Forms;

namespace LASLife.Modules
{
  public class ModulePolarizationSlider : Control
  {
    IObserver m_Observer;

    RALVONOTrackBar m_TrackbarAttenuation;
    LMSLabel m_LabelWavelength;
    LMSLabel m_LabelIntensity;

    ArrayList m_dSlotValueFW = new ArrayList();

    /// <summary>
    /// Server node whose filter position and range this control reads and writes.
    /// </summary>
    ServerStateNode_AttenuationMP m_AttenuationMP;

    Color m_Color;
    
    public event EventHandler ValueChanged;
    System.Windows.Forms.Timer timer;
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// True from the moment the slider is moved until the timer fires. While set, position changes
    /// from the observer do not refresh the label.
    /// </summary>
    bool TimerRunning;

    public bool LaserOn = false;


    
    public ModulePolarizationSlider(ServerStateNode_AttenuationMP Node)
    {
      // Stored before the observer is created, because the Register calls below read entries from
      // this node.
      this.m_AttenuationMP = Node;

      this.m_Observer = SubjectManager.CreateObserver("ModuleMPAttenuationSlider");
      this.m_Observer.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);
      this.m_Observer.Register(m_AttenuationMP.CurrentSlotPosition);
      this.m_Observer.Register(m_AttenuationMP.CanDo);
      this.m_Observer.Register(m_AttenuationMP.FilterSpectrumPos);
      this.m_Observer.Register(m_AttenuationMP.FilterSpectrumPosMax);
      this.m_Observer.Register(m_AttenuationMP.FilterSpectrumPosMin);
      this.m_Observer.Register(m_AttenuationMP.IsSpectrumTurnMode);

      
      this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
      this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
      this.BackColor = Color.Transparent;

      this.CreateControls();
      this.InitPolarizationTrackBar();
      // Creates the timer after the controls, because the trackbar handler that uses it only fires
      // on user interaction.
      this.InitializeComponent();

      this.m_LabelIntensity.Cursor = Cursors.Hand;
      // The percentage label works as a button that opens the percentage input dialog.
      this.m_LabelIntensity.Click += new EventHandler(m_LabelIntensity_Click);
    }

    /// <summary>
    /// Sets up the two-second timer that ends the quiet period after a slider move.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.timer = new System.Windows.Forms.Timer(this.components);
      this.timer.Interval = 2000;
      this.timer.Stop();
      this.timer.Tick += new System.EventHandler(this.timer_Tick);
    }

    /// <summary>
    /// Fires once, two seconds after the last slider move, then shows the position the node reports
    /// by then.
    /// </summary>
    private void timer_Tick(object sender, EventArgs e)
    {
      TimerRunning = false;
      timer.Stop();
      UpdateFilterPos();
    }

    /// <summary>
    /// Re-initializes the slider when the capability or range changes. Position changes only
    /// refresh the label when no slider-driven quiet period is running.
    /// </summary>
    private void OnUpdateObserver(object sender, EventArgs e)
    {
      if (m_Observer.HasEntryChanged(m_AttenuationMP.CanDo))
      {
        this.InitPolarizationTrackBar();
      }

      if (m_Observer.HasEntryChanged(m_AttenuationMP.FilterSpectrumPosMax) || m_Observer.HasEntryChanged(m_AttenuationMP.FilterSpectrumPosMin))
      {
        this.InitPolarizationTrackBar();
      }

      if (m_Observer.HasEntryChanged(m_AttenuationMP.FilterSpectrumPos) && !TimerRunning)
      {
        UpdateFilterPos();
      }
    }

    /// <summary>
    /// Asks for a percentage and converts it to a filter position within the node's range.
    /// </summary>
    protected virtual void m_LabelIntensity_Click(object sender, EventArgs e)
    {
      FormValueInput form = new FormValueInput();

      form.Value = Percent().ToString();
      form.Unit = "%";
      form.Text = "Intensity of Laser: " + this.m_LabelWavelength.Text;
      // Places the dialog centred above the control, with its bottom edge at the control's bottom.
      form.Location = new Point(this.ScreenPos.X - form.Size.Width / 2, this.ScreenPos.Y - form.Size.Height);

      int nMax;
      int nMin;
      double dSpan;
      double dNewPos;

      if (form.ShowDialog() == DialogResult.OK)
      {
        try
        {
          nMax = Convert.ToInt32(m_AttenuationMP.FilterSpectrumPosMax.Get());
          nMin = Convert.ToInt32(m_AttenuationMP.FilterSpectrumPosMin.Get());
          Convert.ToInt32(m_AttenuationMP.FilterSpectrumPos.Get());
          dSpan = nMax - nMin;
          // Maps the percentage onto the range linearly: with a minimum of 0 and a maximum of 200,
          // 25 % gives 0 + 2 × 25 = 50.
          dNewPos = nMin + ((dSpan / 100) * Convert.ToDouble(form.Value));
          // Setting Value instead of ValueWithoutEvent lets the trackbar's ValueChanged handler
          // write the new position to the node.
          this.m_TrackbarAttenuation.Value = (int)dNewPos;

          SubjectManager.Update();
        }
        catch (Exception err)
        {
          DebugSystem.Trace(err.ToString());
          System.Console.WriteLine("Exception :" + err.Message);
          RALVONOMessageBox.Show("Sorry, this is not a valid number.");
        }
      }
    }

    /// <summary>
    /// Reads the current position, silently moves the slider to it, and returns the position as a
    /// whole-number percentage of the range.
    /// </summary>
    private double Percent()
    {
      double dCurPos = (double)m_AttenuationMP.FilterSpectrumPos.Get();
      m_TrackbarAttenuation.ValueWithoutEvent = Convert.ToInt32(dCurPos);
      double dCurPos2 = Math.Round(dCurPos, 1);

      double dMax = (double)m_AttenuationMP.FilterSpectrumPosMax.Get();
      double dMin = (double)m_AttenuationMP.FilterSpectrumPosMin.Get();

      int nMax = Convert.ToInt32(dMax);
      int nMin = Convert.ToInt32(dMin);
      int nCurPos = Convert.ToInt32(dCurPos);

      // The position is rounded to one decimal and the percentage is truncated. With a minimum of
      // 0, a maximum of 200 and a position of 57.26, this gives 57.3 / 200 × 100 = 28.65, returned
      // as 28.
      double dPerc = (double)(((dCurPos2 - nMin) / ((nMax - nMin)) * 100));
      return (int)dPerc;
    }


    /// <summary>
    /// Refreshes the percentage label from the node. A failed read is traced and leaves the label
    /// as it was.
    /// </summary>
    protected void UpdateFilterPos()
    {
       try
      {
        double dPerc = Percent();
        this.m_LabelIntensity.Text = dPerc.ToString() +" %";
      }
      catch (Exception err)
      {
        DebugSystem.Trace(err.ToString());
      }
    }

    private void OnValueChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Bottom centre of this control in screen coordinates, or (0, 0) when it has no parent.
    /// </summary>
    public Point ScreenPos
    {
      get
      {
        if (this.Parent != null)
        {
          return this.Parent.PointToScreen(new Point(this.Left + this.Width / 2, this.Bottom));
        }
        return new Point(0, 0);
      }
    }

    /// <summary>
    /// Replaces the layout from CreateControls: 11 px labels at the top and bottom, and the
    /// trackbar filling the height between them.
    /// </summary>
    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);
      this.m_LabelIntensity.Location = new Point(0, 0);
      this.m_LabelIntensity.Size = new Size(this.Width, 11);
      this.m_LabelWavelength.Location = new Point(0, this.Height-11);
      this.m_LabelWavelength.Size = new Size(this.Width, 11);
      this.m_TrackbarAttenuation.Location = new Point(8, 13);
      this.m_TrackbarAttenuation.Size = new Size(32, this.Height - 26);
    }

    /// <summary>
    /// Builds the two labels and the vertical trackbar. Their sizes depend on the control's size at
    /// that moment, so OnResize redoes the layout later.
    /// </summary>
    protected virtual void CreateControls()
    {
      this.m_TrackbarAttenuation = new RALVONOTrackBar();
      this.m_LabelWavelength = new LMSLabel();
      this.m_LabelIntensity = new LMSLabel();

      this.Text = "Attenuation Slider";
      this.Controls.Add(this.m_LabelIntensity);
      this.Controls.Add(this.m_LabelWavelength);
      this.Controls.Add(this.m_TrackbarAttenuation);

      this.m_LabelIntensity.Location = new Point(0, 0);
      this.m_LabelIntensity.Size = new Size(this.Width, 18);
      this.m_LabelIntensity.Text = "0 %";
      this.m_LabelIntensity.TextAlign = ContentAlignment.MiddleCenter;

      
      this.m_LabelWavelength.Location = new Point(0, this.Height - 18);
      this.m_LabelWavelength.Size =  new Size(this.Width, 18);
      this.m_LabelWavelength.Text = "Trans";
      this.m_LabelWavelength.TextAlign = ContentAlignment.MiddleCenter;
    
      this.m_TrackbarAttenuation.AutoSize = false;
      this.m_TrackbarAttenuation.Location = new Point(5, 20);
      this.m_TrackbarAttenuation.Orientation = Orientation.Vertical;
      this.m_TrackbarAttenuation.Size = new Size(32, this.Height - 40);
      this.m_TrackbarAttenuation.TickFrequency = 1;

      this.m_TrackbarAttenuation.ValueChanged += new EventHandler(this.m_TrackbarAttenation_ValueChanged);

      this.LaserColor = Draw.GetColorFromWaveLength(0);
    }

    protected void SendValueChangedEvent()
    {
      if (this.ValueChanged != null)
      {
        this.ValueChanged(this, new EventArgs());
      }
    }
    
    #region properties
    /// <summary>
    /// Setting the colour also gives the trackbar a gradient fill from this colour to a darker
    /// shade of it.
    /// </summary>
    public Color LaserColor
    {
      get
      {
        return this.m_Color;
      }
      set
      {
        this.m_Color = value;
        this.m_TrackbarAttenuation.GradientFillColor_1 = this.m_Color;
        this.m_TrackbarAttenuation.GradientFillColor_2 = Draw.getDarkColor(m_Color, 120);
        this.m_TrackbarAttenuation.ColorFiller = true;
        this.m_TrackbarAttenuation.UseGradientFillColoring = true;
      }
    }

    /// <summary>
    /// Stored only as the bottom label's text. The getter parses that text as an integer, so it
    /// only reads back values set through this property.
    /// </summary>
    public int Wavelength
    {
      get
      {
        return Convert.ToInt32(this.m_LabelWavelength.Text);
      }
      set
      {
        this.m_LabelWavelength.Text = value.ToString();
      }
    }
    #endregion

    /// <summary>
    /// When the node allows it, copies the node's range and position into the trackbar and label.
    /// Read or conversion failures are only traced.
    /// </summary>
    protected void InitPolarizationTrackBar()
    {
      try
      {
        bool bCanDo = (bool)m_AttenuationMP.CanDo.Get();
        double pos = (double)m_AttenuationMP.FilterSpectrumPos.Get();
        double max = (double)m_AttenuationMP.FilterSpectrumPosMax.Get();
        double min = (double)m_AttenuationMP.FilterSpectrumPosMin.Get();

        if (bCanDo)
        {
          int nMax = Convert.ToInt32(max);
          int nMin = Convert.ToInt32(min);
          int nCurPos = Convert.ToInt32(pos);

          m_TrackbarAttenuation.Maximum = nMax;
          m_TrackbarAttenuation.Minimum = nMin;
          
          int tickFreq;
          // The tick spacing is a tenth of the range width, rounded half up, and either bound
          // order is accepted. A span of 47 gives 4 with remainder 7, so the spacing is 5.
          if (nMax >= nMin)
          {
            tickFreq = (nMax - nMin)/10;
            long lftValue = (nMax-nMin)%10;
            if (lftValue >= 5)
            {
              tickFreq++;
            }
          }
          else
          {
            tickFreq = (nMin-nMax)/10;
            long lftValue = (nMin-nMax)%10;
            if (lftValue >= 5)
            {
              tickFreq++;
            }
          }
          this.m_TrackbarAttenuation.TickFrequency = tickFreq;
          // Moves the slider without raising ValueChanged, so initializing does not write the
          // position back to the node.
          this.m_TrackbarAttenuation.ValueWithoutEvent = nCurPos;

          double dPos = Math.Round(pos, 1);
          int dPerc = (int)(((dPos - nMin) / (nMax - nMin)) * 100); 

          this.m_LabelIntensity.Text = dPerc.ToString() + " %";
        }
      }
      catch (Exception err)
      {
        DebugSystem.Trace(err.ToString());
        System.Console.WriteLine("Exception :" + err.Message);
      }
    }

    /// <summary>
    /// Sends each new slider position to the node and restarts the two-second quiet period, so only
    /// the last move counts.
    /// </summary>
    private void m_TrackbarAttenation_ValueChanged(object sender, EventArgs e)
    {
      try
      {
        double pos = this.m_TrackbarAttenuation.Value;
        m_AttenuationMP.FilterSpectrumPos.Set(pos);
        m_Observer.Update();

        // Stopping before Start resets the interval, so the timer fires two seconds after the
        // latest move and not after the first one.
        if (TimerRunning)
        {
          timer.Stop();
        }
        timer.Start();
        TimerRunning = true;
        UpdateFilterPos();

      }
      catch (Exception err)
      {
        DebugSystem.Trace(err.ToString());
      }
    }
    
    /// <summary>
    /// Releases the observer only on explicit disposal, before disposing the base control.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.m_Observer != null)
      {
        this.m_Observer.Dispose();
        this.m_Observer = null;
      }
      base.Dispose(disposing);

    }
  }
}
