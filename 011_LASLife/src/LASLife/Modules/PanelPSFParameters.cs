/*
 * Shows and edits the PSF parameters held in a node taken from the quantification singleton: the
 * projection direction, the peak-finder threshold and width, and three graph-display flags. The
 * constructor builds the controls, registers the observer on all six parameters, then fills the
 * controls through UpdateUI. User edits are written back with Set, followed by
 * m_Observer.Update(). Observer events call UpdateUI to refresh the controls. m_bUpdateUI keeps
 * those refreshes from echoing back as edits.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;

using SoftwarePatterns;
using Quantification;

using Debug = SoftwarePatterns.DebugTracer;

namespace LASLife.Modules
{
  class PanelPSFParameters : RALVONOPanel
  {
    RALVONOFrameLabel m_FrameLabelProjection;
      LMSRadioButton m_RadioButton_Horzontal;
      LMSRadioButton m_RadioButton_Vertical;
      RALVONOFrameLabel m_FrameLabel_PeakFinder;
        LMSLabel m_Label_Threshold;
    RALVONOFrameLabel m_FrameLabel_GraphOptions;
      LMSCheckBox m_CheckBox_ShowThreshold;
      LMSCheckBox m_CheckBox_ShowHalfMaxima;
      LMSCheckBox m_CheckBox_ShowWeight;
        LMSLabel m_Label_Width;

  RALVONOTextBox m_TextBox_Width;
  RALVONOTextBox m_TextBox_Threshold;
        LMSButton m_ButtonOpenDeconvolution;

    QuantifyPSFSubjectNode m_Params;

    /// <summary>
    /// Set only while UpdateUI copies values into controls; every change handler returns early
    /// while it is true, so assigning Checked or Text in code is not written back to m_Params.
    /// </summary>
    bool m_bUpdateUI = false;

    protected IObserver m_Observer;
    
    public PanelPSFParameters()
    {
        m_Params = QuanificationLogic.Instance.QuantifyEntries.PSFParameters;
        InitializeComponent();
        // The button is built and wired in InitializeComponent but hidden here.
        m_ButtonOpenDeconvolution.Visible = false;
        m_Observer = SubjectManager.CreateObserver("ModuleQuantifyPSFParameters");
        m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

      // Each radio button's Tag holds the enum value it stands for; the shared CheckedChanged
      // handler casts it back.
      m_RadioButton_Horzontal.Tag = EPSFAverageProjectionMode.Horizontal;
      m_RadioButton_Vertical.Tag = EPSFAverageProjectionMode.Vertical;

      m_Observer.Register(m_Params.AverProjectionMode);
      m_Observer.Register(m_Params.PeakFinder_Threshold);
      m_Observer.Register(m_Params.PeakFinder_Width);
      m_Observer.Register(m_Params.Show_HalfMaxima);
      m_Observer.Register(m_Params.Show_Weight);
      m_Observer.Register(m_Params.Show_Threshold);

        UpdateUI();
    }
  
    void OnUpdateObserver(object sender, EventArgs e)
    {
            UpdateUI();
    }

    /// <summary>
    /// Unboxes all six parameters with explicit casts, so a value of another type throws
    /// InvalidCastException, which is logged and traced; controls assigned before the failing cast
    /// keep their new values.
    /// </summary>
    void UpdateUI()
    {
        m_bUpdateUI = true;

      try
      {
        EPSFAverageProjectionMode mode = (EPSFAverageProjectionMode)m_Params.AverProjectionMode.Get();
        double dThreshold = (double)m_Params.PeakFinder_Threshold.Get();
        UInt32 iWidth = (UInt32)m_Params.PeakFinder_Width.Get();
        bool bShowThreshold = (bool)m_Params.Show_Threshold.Get();
        bool bShowHalfMaxima = (bool)m_Params.Show_HalfMaxima.Get();
        bool bShowWeight = (bool)m_Params.Show_Weight.Get();

        // Formatted with the current culture, the same culture the submit handlers parse with, so
        // the text round-trips.
        m_TextBox_Threshold.Text = string.Format("{0}", dThreshold);
        m_TextBox_Width.Text = string.Format("{0}", iWidth);

        // A mode matching neither value leaves both buttons unchecked.
        m_RadioButton_Horzontal.Checked = (mode == EPSFAverageProjectionMode.Horizontal);
        m_RadioButton_Vertical.Checked = (mode == EPSFAverageProjectionMode.Vertical);

        m_CheckBox_ShowThreshold.Checked = bShowThreshold;
        m_CheckBox_ShowHalfMaxima.Checked = bShowHalfMaxima;
        m_CheckBox_ShowWeight.Checked = bShowWeight;
      }
      catch (Exception error)
      {
        Debug log = new Debug();

        log.Write(error);

        log.Trace();
      }

        // Cleared after the try/catch so a failed refresh does not leave the handlers muted.
        m_bUpdateUI = false;
    }

    void InitializeComponent()
    {
      m_FrameLabelProjection = new RALVONOFrameLabel();
        m_RadioButton_Vertical = new LMSRadioButton();
        m_RadioButton_Horzontal = new LMSRadioButton();
      m_FrameLabel_PeakFinder = new RALVONOFrameLabel();
        m_TextBox_Width = new RALVONOTextBox();
        m_Label_Width = new LMSLabel();
        m_TextBox_Threshold = new RALVONOTextBox();
        m_Label_Threshold = new LMSLabel();
      m_FrameLabel_GraphOptions = new RALVONOFrameLabel();
        m_CheckBox_ShowWeight = new LMSCheckBox();
        m_CheckBox_ShowHalfMaxima = new LMSCheckBox();
        m_CheckBox_ShowThreshold = new LMSCheckBox();

      m_FrameLabelProjection.SuspendLayout();
      m_FrameLabel_PeakFinder.SuspendLayout();
      m_FrameLabel_GraphOptions.SuspendLayout();

      SuspendLayout();

      // m_FrameLabelProjection
        m_FrameLabelProjection.Controls.Add(m_RadioButton_Vertical);
        m_FrameLabelProjection.Controls.Add(m_RadioButton_Horzontal);
        m_FrameLabelProjection.Font = new Font("Microsoft Sans Serif", 8F);
        m_FrameLabelProjection.RALVONOContextMenu = null;
        m_FrameLabelProjection.Location = new Point(8, 8);
        m_FrameLabelProjection.Name = "m_FrameLabelProjection";
        m_FrameLabelProjection.Size = new Size(120, 112);
        m_FrameLabelProjection.TabIndex = 0;
        m_FrameLabelProjection.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationPsfParameters_AvgProjection");

            // m_RadioButton_Vertical
            m_RadioButton_Vertical.BackColor = SystemColors.Control;
            m_RadioButton_Vertical.Font = new Font("Microsoft Sans Serif", 8F);
            m_RadioButton_Vertical.ForeColor = Color.Black;
            m_RadioButton_Vertical.RALVONOContextMenu = null;
            m_RadioButton_Vertical.Location = new Point(16, 64);
            m_RadioButton_Vertical.Name = "m_RadioButton_Vertical";
            m_RadioButton_Vertical.Size = new Size(80, 23);
            m_RadioButton_Vertical.TabIndex = 1;
            m_RadioButton_Vertical.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationPsfParameters_Vertical");
            m_RadioButton_Vertical.CheckedChanged += new EventHandler(m_RadioButton_AverProjection_CheckedChanged);

            // m_RadioButton_Horzontal
            m_RadioButton_Horzontal.BackColor = SystemColors.Control;
            m_RadioButton_Horzontal.Font = new Font("Microsoft Sans Serif", 8F);
            m_RadioButton_Horzontal.ForeColor = Color.Black;
            m_RadioButton_Horzontal.RALVONOContextMenu = null;
            m_RadioButton_Horzontal.Location = new Point(16, 32);
            m_RadioButton_Horzontal.Name = "m_RadioButton_Horzontal";
            m_RadioButton_Horzontal.Size = new Size(88, 23);
            m_RadioButton_Horzontal.TabIndex = 0;
            m_RadioButton_Horzontal.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationPsfParameters_Horizontal");
            m_RadioButton_Horzontal.CheckedChanged += new EventHandler(m_RadioButton_AverProjection_CheckedChanged);

      // m_FrameLabel_PeakFinder
        m_FrameLabel_PeakFinder.Controls.Add(m_TextBox_Width);
        m_FrameLabel_PeakFinder.Controls.Add(m_Label_Width);
        m_FrameLabel_PeakFinder.Controls.Add(m_TextBox_Threshold);
        m_FrameLabel_PeakFinder.Controls.Add(m_Label_Threshold);
        m_FrameLabel_PeakFinder.Font = new Font("Microsoft Sans Serif", 8F);
        m_FrameLabel_PeakFinder.RALVONOContextMenu = null;
        m_FrameLabel_PeakFinder.Location = new Point(136, 8);
        m_FrameLabel_PeakFinder.Name = "m_FrameLabel_PeakFinder";
        m_FrameLabel_PeakFinder.Size = new Size(136, 112);
        m_FrameLabel_PeakFinder.TabIndex = 1;
        m_FrameLabel_PeakFinder.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationPsfParameters_PeakFinder");

            // m_TextBox_Width
            m_TextBox_Width.AutoSubmit = false;
            m_TextBox_Width.BackColor = Color.White;
            m_TextBox_Width.Border = true;
            m_TextBox_Width.BorderColorBottom = Color.FromArgb(127, 128, 128);
            m_TextBox_Width.BorderColorTop = Color.FromArgb(35, 39, 46);
            m_TextBox_Width.ColorSignalIfSubmitted = true;
            m_TextBox_Width.Font = new Font("Arial", 8F);
            m_TextBox_Width.ForeColor = Color.Black;
            m_TextBox_Width.RALVONOContextMenu = null;
            m_TextBox_Width.Location = new Point(72, 64);
            m_TextBox_Width.Name = "m_TextBox_Width";
            m_TextBox_Width.SignalColor = Color.FromArgb(166, 68, 41);
            m_TextBox_Width.SignalInterval = 100;
            m_TextBox_Width.Size = new Size(56, 20);
            m_TextBox_Width.SubmitInterval = 2000;
            m_TextBox_Width.TabIndex = 3;
            m_TextBox_Width.Text = "10";
            m_TextBox_Width.Leave += new EventHandler(m_TextBox_Width_TextSubmitted);
            m_TextBox_Width.TextSubmitted += new EventHandler(m_TextBox_Width_TextSubmitted);

            // m_Label_Width
            m_Label_Width.Font = new Font("Microsoft Sans Serif", 8F);
            m_Label_Width.RALVONOContextMenu = null;
            m_Label_Width.Location = new Point(8, 64);
            m_Label_Width.Name = "m_Label_Width";
            m_Label_Width.Size = new Size(56, 23);
            m_Label_Width.TabIndex = 2;
            m_Label_Width.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationPsfParameters_Width") + ":";
            m_Label_Width.TextAlign = ContentAlignment.TopRight;

            // m_TextBox_Threshold
            m_TextBox_Threshold.AutoSubmit = false;
            m_TextBox_Threshold.BackColor = Color.White;
            m_TextBox_Threshold.Border = true;
            m_TextBox_Threshold.BorderColorBottom = Color.FromArgb(127, 128, 128);
            m_TextBox_Threshold.BorderColorTop = Color.FromArgb(35, 39, 46);
            m_TextBox_Threshold.ColorSignalIfSubmitted = true;
            m_TextBox_Threshold.Font = new Font("Arial", 8F);
            m_TextBox_Threshold.ForeColor = Color.Black;
            m_TextBox_Threshold.RALVONOContextMenu = null;
            m_TextBox_Threshold.Location = new Point(72, 40);
            m_TextBox_Threshold.Name = "m_TextBox_Threshold";
            m_TextBox_Threshold.SignalColor = Color.FromArgb(166, 68, 41);
            m_TextBox_Threshold.SignalInterval = 100;
            m_TextBox_Threshold.Size = new Size(56, 20);
            m_TextBox_Threshold.SubmitInterval = 2000;
            m_TextBox_Threshold.TabIndex = 1;
            m_TextBox_Threshold.Text = "10";
            m_TextBox_Threshold.Leave += new EventHandler(m_TextBox_Threshold_TextSubmitted);
            m_TextBox_Threshold.TextSubmitted += new EventHandler(m_TextBox_Threshold_TextSubmitted);

            // m_Label_Threshold
            m_Label_Threshold.Font = new Font("Microsoft Sans Serif", 8F);
            m_Label_Threshold.RALVONOContextMenu = null;
            m_Label_Threshold.Location = new Point(8, 40);
            m_Label_Threshold.Name = "m_Label_Threshold";
            m_Label_Threshold.Size = new Size(56, 23);
            m_Label_Threshold.TabIndex = 0;
            m_Label_Threshold.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationPsfParameters_Threshold") + ":";
            m_Label_Threshold.TextAlign = ContentAlignment.TopRight;

      // m_FrameLabel_GraphOptions
        m_FrameLabel_GraphOptions.Controls.Add(m_CheckBox_ShowWeight);
        m_FrameLabel_GraphOptions.Controls.Add(m_CheckBox_ShowHalfMaxima);
        m_FrameLabel_GraphOptions.Controls.Add(m_CheckBox_ShowThreshold);
        m_FrameLabel_GraphOptions.Font = new Font("Microsoft Sans Serif", 8F);
        m_FrameLabel_GraphOptions.RALVONOContextMenu = null;
        m_FrameLabel_GraphOptions.Location = new Point(8, 128);
        m_FrameLabel_GraphOptions.Name = "m_FrameLabel_GraphOptions";
        m_FrameLabel_GraphOptions.Size = new Size(264, 104);
        m_FrameLabel_GraphOptions.TabIndex = 2;
        m_FrameLabel_GraphOptions.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationPsfParameters_PeakFinderGraphOptions");

            // m_CheckBox_ShowWeight
            m_CheckBox_ShowWeight.BackColor = SystemColors.Control;
            m_CheckBox_ShowWeight.Font = new Font("Microsoft Sans Serif", 8F);
            m_CheckBox_ShowWeight.ForeColor = Color.Black;
            m_CheckBox_ShowWeight.RALVONOContextMenu = null;
            m_CheckBox_ShowWeight.Location = new Point(24, 72);
            m_CheckBox_ShowWeight.Name = "m_CheckBox_ShowWeight";
            m_CheckBox_ShowWeight.Size = new Size(120, 21);
            m_CheckBox_ShowWeight.TabIndex = 2;
            m_CheckBox_ShowWeight.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationPsfParameters_ShowWeight");
            m_CheckBox_ShowWeight.CheckedChanged += new EventHandler(m_CheckBox_ShowWeight_CheckedChanged);

            // m_CheckBox_ShowHalfMaxima
            m_CheckBox_ShowHalfMaxima.BackColor = SystemColors.Control;
            m_CheckBox_ShowHalfMaxima.Font = new Font("Microsoft Sans Serif", 8F);
            m_CheckBox_ShowHalfMaxima.ForeColor = Color.Black;
            m_CheckBox_ShowHalfMaxima.RALVONOContextMenu = null;
            m_CheckBox_ShowHalfMaxima.Location = new Point(24, 48);
            m_CheckBox_ShowHalfMaxima.Name = "m_CheckBox_ShowHalfMaxima";
            m_CheckBox_ShowHalfMaxima.Size = new Size(144, 21);
            m_CheckBox_ShowHalfMaxima.TabIndex = 1;
            m_CheckBox_ShowHalfMaxima.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationPsfParameters_ShowHalfMaxima");
            m_CheckBox_ShowHalfMaxima.CheckedChanged += new EventHandler(m_CheckBox_ShowHalfMaxima_CheckedChanged);

            // m_CheckBox_ShowThreshold
            m_CheckBox_ShowThreshold.BackColor = SystemColors.Control;
            m_CheckBox_ShowThreshold.Font = new Font("Microsoft Sans Serif", 8F);
            m_CheckBox_ShowThreshold.ForeColor = Color.Black;
            m_CheckBox_ShowThreshold.RALVONOContextMenu = null;
            m_CheckBox_ShowThreshold.Location = new Point(24, 24);
            m_CheckBox_ShowThreshold.Name = "m_CheckBox_ShowThreshold";
            m_CheckBox_ShowThreshold.Size = new Size(120, 21);
            m_CheckBox_ShowThreshold.TabIndex = 0;
            m_CheckBox_ShowThreshold.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationPsfParameters_ShowThreshold");
            m_CheckBox_ShowThreshold.CheckedChanged += new EventHandler(m_CheckBox_ShowThreshold_CheckedChanged);
            
            // m_ButtonOpenDeconvolution
            m_ButtonOpenDeconvolution = new LMSButton();
            m_ButtonOpenDeconvolution.Name = "m_ButtonOpenDeconvolution";
	          m_ButtonOpenDeconvolution.Anchor = (AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | AnchorStyles.Left);
        	    m_ButtonOpenDeconvolution.FixButtonSize = ButtonSize.Large;
            m_ButtonOpenDeconvolution.Text = "Deconvolution";
            m_ButtonOpenDeconvolution.Click += new EventHandler(m_ButtonOpenDeconvolution_Click);
        	m_ButtonOpenDeconvolution.Enabled = true;
        	m_ButtonOpenDeconvolution.Location = new Point(70, this.m_FrameLabel_GraphOptions.Bottom + 10);
	        m_ButtonOpenDeconvolution.Size = new Size(140, 20);

      Controls.Add(m_FrameLabel_PeakFinder);
      Controls.Add(m_FrameLabelProjection);
      Controls.Add(m_FrameLabel_GraphOptions);
      Controls.Add(m_ButtonOpenDeconvolution);
      Name = "PanelPSFParameters";
      Size = new Size(280, 280);
      
      m_FrameLabelProjection.ResumeLayout(false);
      m_FrameLabel_PeakFinder.ResumeLayout(false);
      m_FrameLabel_GraphOptions.ResumeLayout(false);
      ResumeLayout(false);
    }

    /// <summary>
    /// Creates a new command on each click and calls PostDo on it.
    /// </summary>
    void m_ButtonOpenDeconvolution_Click(object sender, System.EventArgs e)
    {
      LASLife.Commands.Command_OpenPointDeconvolutionWithPSFParameter cmd = new LASLife.Commands.Command_OpenPointDeconvolutionWithPSFParameter();
      cmd.PostDo();
    }

    /// <summary>
    /// Writes the sender's Tag without checking whether that button is now checked; UpdateUI then
    /// re-syncs both buttons to the stored mode.
    /// </summary>
    void m_RadioButton_AverProjection_CheckedChanged(object sender, EventArgs e)
    {
      if (m_bUpdateUI)
        return;

      LMSRadioButton radiobutton = (LMSRadioButton)sender;
      
      m_Params.AverProjectionMode.Set((EPSFAverageProjectionMode)radiobutton.Tag);
      UpdateUI();
      m_Observer.Update();
    }

    /// <summary>
    /// Wired to both Leave and TextSubmitted, so one edit can be set twice. Text like "abc" or ""
    /// makes Parse throw; the catch restores the stored value through UpdateUI and then shows the
    /// message. The bare catch also takes exceptions from Set or Update.
    /// </summary>
    void m_TextBox_Threshold_TextSubmitted(object sender, EventArgs e)
    {
        if (m_bUpdateUI)
            return;
        
        try
        {
            m_Params.PeakFinder_Threshold.Set(double.Parse(m_TextBox_Threshold.Text));
            m_Observer.Update();
        }
        catch
        {
            UpdateUI();

            m_TextBox_Threshold.ShowValidationMessage(ResLibrary.ResObj.Instance.GetString("ID_Message_EnterNumber"), 
                                                      m_Label_Threshold.Text);
        }
    }

  /// <summary>
  /// UInt32.Parse also throws for "-3" or for anything above 4294967295, so those inputs revert the
  /// same way as non-numeric text.
  /// </summary>
  void m_TextBox_Width_TextSubmitted(object sender, EventArgs e)
  {
    if (m_bUpdateUI)
      return;

    try
    {
      m_Params.PeakFinder_Width.Set(UInt32.Parse(m_TextBox_Width.Text));
      m_Observer.Update();
    }
    catch
    {
      UpdateUI();

      m_TextBox_Width.ShowValidationMessage(ResLibrary.ResObj.Instance.GetString("ID_Message_EnterNumber"), 
                                            m_Label_Width.Text);
    }
  }

  /// <summary>
  /// Copies the box's current state; no UpdateUI is needed because the control already shows the
  /// value.
  /// </summary>
  void m_CheckBox_ShowThreshold_CheckedChanged(object sender, System.EventArgs e)
  {
    if (m_bUpdateUI)
      return;
    
    m_Params.Show_Threshold.Set(m_CheckBox_ShowThreshold.Checked);
    m_Observer.Update();
  }

  void m_CheckBox_ShowHalfMaxima_CheckedChanged(object sender, System.EventArgs e)
  {
    if (m_bUpdateUI)
      return;
    
    m_Params.Show_HalfMaxima.Set(m_CheckBox_ShowHalfMaxima.Checked);
    m_Observer.Update();
  }

  void m_CheckBox_ShowWeight_CheckedChanged(object sender, System.EventArgs e)
  {
    if (m_bUpdateUI)
      return;
    
    m_Params.Show_Weight.Set(m_CheckBox_ShowWeight.Checked);
    m_Observer.Update();
  }
  }
}
