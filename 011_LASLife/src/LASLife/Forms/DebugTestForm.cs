/*
 * Shows and edits a set of test values held in the server state tree (three doubles, three ints
 * and a name for each), and runs a timed test that changes gain and offset on AOTF nodes. An
 * observer registered on the twelve test IDs calls UpdateValues when they change, so the boxes and
 * labels follow server state. Submit parses the boxes back and writes them to the server. The
 * "Test MP" button toggles a timer whose Tick steps Gain and/or Offset of the nodes collected in
 * the constructor, according to the selected mode.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using VelmeTro.GUI;
using SoftwarePatterns;
using LASLife;
using HWServerConnection;
using BRABETIX;

namespace LASLife.Forms
{
  /// <summary>
  /// Zusammenfassung für DebugTestForm.
  /// </summary>
  public class DebugTestForm : System.Windows.Forms.Form
  {		
    private System.Windows.Forms.Label m_label_TestDouble1;
    private System.Windows.Forms.TextBox m_textBox_TestDouble1;
    private System.Windows.Forms.Label m_label_TestDouble2;
    private System.Windows.Forms.TextBox m_textBox_TestDouble2;
    private System.Windows.Forms.Label m_label_TestDouble3;
    private System.Windows.Forms.TextBox m_textBox_TestDouble3;
    private System.Windows.Forms.Label m_label_TestInt1;
    private System.Windows.Forms.TextBox m_textBox_TestInt1;
    private System.Windows.Forms.Label m_label_TestInt2;
    private System.Windows.Forms.TextBox m_textBox_TestInt2;
    private System.Windows.Forms.Label m_label_TestInt3;
    private System.Windows.Forms.TextBox m_textBox_TestInt3;
    /// <summary>
    /// Receives change notifications for the registered test IDs; Dispose disposes it and sets it
    /// to null.
    /// </summary>
    protected IObserver		m_Observer;
    private System.Windows.Forms.Button m_buttonSubmit;
    private System.Windows.Forms.Button m_TestMPSlider;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.TextBox m_textBox_Speed;
    private System.Windows.Forms.Label m_label_Speed;
    private System.Windows.Forms.CheckBox m_checkBox_ChangeOffset;
    private System.Windows.Forms.CheckBox m_checkBox_ChangeGain;
    private System.Windows.Forms.ComboBox m_comboBox_Mode;
    private System.ComponentModel.Container components;

    /// <summary>
    /// Filled once in the constructor with the AOTF nodes qualified eMP or eMP2; only these are
    /// changed by the timer.
    /// </summary>
    private List<ServerStateNode_AOTF> m_MP_AOTFList = new List<ServerStateNode_AOTF>();
    /// <summary>
    /// Windows Forms timer, so Tick runs on the UI thread; the interval in milliseconds comes from
    /// the speed box.
    /// </summary>
    private Timer m_MPTimer = new Timer(); 

    public DebugTestForm()
    {
      //
      // Erforderlich für die Windows Form-Designerunterstützung
      //
      InitializeComponent();

      // The observer and its handler are set up before the Register calls, so changes to the
      // registered IDs reach OnUpdateObserver.
      m_Observer = SubjectManager.CreateObserver("DebugTestForm");	
      m_Observer.UpdateEvent +=new ObserverUpdateHandler(OnUpdateObserver);	  

      m_Observer.Register(ServerStateNode_Root.Instance.Test.TestDouble1ID);
      m_Observer.Register(ServerStateNode_Root.Instance.Test.TestDouble2ID);
      m_Observer.Register(ServerStateNode_Root.Instance.Test.TestDouble3ID);
      m_Observer.Register(ServerStateNode_Root.Instance.Test.NameTestDouble1ID);
      m_Observer.Register(ServerStateNode_Root.Instance.Test.NameTestDouble2ID);
      m_Observer.Register(ServerStateNode_Root.Instance.Test.NameTestDouble3ID);
      m_Observer.Register(ServerStateNode_Root.Instance.Test.TestInt1ID);
      m_Observer.Register(ServerStateNode_Root.Instance.Test.TestInt2ID);
      m_Observer.Register(ServerStateNode_Root.Instance.Test.TestInt3ID);
      m_Observer.Register(ServerStateNode_Root.Instance.Test.NameTestInt1ID);
      m_Observer.Register(ServerStateNode_Root.Instance.Test.NameTestInt2ID);
      m_Observer.Register(ServerStateNode_Root.Instance.Test.NameTestInt3ID);

      // Fills the boxes and labels with the current server values before any notification arrives.
      UpdateValues();

      // Selects the nodes for the timer test; nodes with any other qualifier are skipped.
      foreach(ServerStateNode_AOTF AOTFItem in ServerStateNode_Root.Instance.Confocal.AOTFList)
      {
        string Type = AOTFItem.AOTFType.Get();
        EAotfQualifier eQualifier = (EAotfQualifier)AOTFItem.AOTFeType.Get();

        if(eQualifier == EAotfQualifier.eMP)
        {
          m_MP_AOTFList.Add(AOTFItem);
        }
        else if (eQualifier == EAotfQualifier.eMP2)
        {
          m_MP_AOTFList.Add(AOTFItem);
        }

      }
      
      m_MPTimer.Tick +=new EventHandler(m_MPTimer_Tick);

      // 100 ms; writing it to the speed box fires m_textBox_Speed_TextChanged, which sets the same
      // interval again.
      m_MPTimer.Interval = 100;
      m_textBox_Speed.Text = m_MPTimer.Interval.ToString();
      // Index 0 is Increase, so a tick has a defined mode from the start.
      m_comboBox_Mode.SelectedIndex = 0;

    }//Konstruktor

    /// <summary>
    /// Each tick picks step factors from the mode and changes Gain and/or Offset on each selected
    /// node that can do gain/offset. It then wraps or clamps the result to
    /// GainOffsetMin..GainOffsetMax and calls SubjectManager.Update.
    /// </summary>
    private void m_MPTimer_Tick(object sender, EventArgs e)
    {
      // Mode
      // 0 Increment
      // 1 Decrement
      // 2 Random

      double i = 0;
      double j = 0;

      // i is the signed step direction and j switches on random mode; with any other index both
      // stay 0, so each changed value becomes 0.
      switch( m_comboBox_Mode.SelectedIndex )
      {
        case 0:
          i = 1;
          j = 0;
          break;
        case 1:
          i = -1;
          j = 0;
          break;
        case 2:
          i = 0;
          j = 1;
          break;
      }

      System.Random rnd = new System.Random();

      foreach (ServerStateNode_AOTF AOTFItem in m_MP_AOTFList)
      {

        // Nodes whose CanDoGainOffset is false keep their values.
        if (AOTFItem.CanDoGainOffset.Value == true)
        {

          // Change Gain
          if( m_checkBox_ChangeGain.Checked == true )
          {
             
            // Width of the allowed range; used as the exclusive upper bound of the random value.
            double Rans = AOTFItem.GainOffsetMax.Value - AOTFItem.GainOffsetMin.Value;

            // Increase gives old + Next(10), a step of 0..9; Decrease gives old - Next(10); Random
            // gives Next(range), i.e. 0..range-1, not shifted by the minimum. Example: min 0, max
            // 100, Gain 95, Increase with a draw of 7 gives 102.
            AOTFItem.Gain.Value = Math.Abs(i) * ( i * rnd.Next( 10 ) + AOTFItem.Gain.Value ) + j * rnd.Next( (int) Rans);

            // Above the maximum, Increase and Decrease wrap to the minimum and Random clamps to
            // the maximum; in the example 102 becomes 0.
            if( AOTFItem.Gain.Value > AOTFItem.GainOffsetMax.Value )
              AOTFItem.Gain.Value = Math.Abs(i) * AOTFItem.GainOffsetMin.Value + Math.Abs(j) * AOTFItem.GainOffsetMax.Value; 

            // Below the minimum, Decrease wraps to the maximum (3 - 8 = -5 becomes 100) and Random
            // clamps to the minimum.
            if( AOTFItem.Gain.Value < AOTFItem.GainOffsetMin.Value )
              AOTFItem.Gain.Value = Math.Abs(i) * AOTFItem.GainOffsetMax.Value + Math.Abs(j) * AOTFItem.GainOffsetMin.Value; 
          }

          // Change Offset
          if( m_checkBox_ChangeOffset.Checked == true )
          {              
            double Rans = AOTFItem.GainOffsetMax.Value - AOTFItem.GainOffsetMin.Value;

            // Same stepping and wrap rules as for Gain, applied to Offset and checked against the
            // same GainOffsetMin/Max range.
            AOTFItem.Offset.Value = Math.Abs(i) * ( i * rnd.Next( 10 ) + AOTFItem.Offset.Value ) + j * rnd.Next( (int) Rans );

            if( AOTFItem.Offset.Value > AOTFItem.GainOffsetMax.Value )
              AOTFItem.Offset.Value = Math.Abs(i) * AOTFItem.GainOffsetMin.Value + Math.Abs(j) * AOTFItem.GainOffsetMax.Value; 

            if( AOTFItem.Offset.Value < AOTFItem.GainOffsetMin.Value )
              AOTFItem.Offset.Value = Math.Abs(i) * AOTFItem.GainOffsetMax.Value + Math.Abs(j) * AOTFItem.GainOffsetMin.Value; 
          }
        }
      }

      // Called once after all nodes are written, not once per node.
      SubjectManager.Update();
    }

    /// <summary>
    /// Refreshes all boxes from server state on any registered change, which overwrites edits that
    /// were not yet submitted.
    /// </summary>
    protected void OnUpdateObserver(object sender, EventArgs e)
    {
      UpdateValues();
    }

    /// <summary>
    /// Die benutzten Ressourcen bereinigen.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
        // The timer is stopped before disposal, so no further Tick fires on this form.
        m_MPTimer.Stop();
        m_MPTimer.Dispose();
        // The null check and reset let a repeated Dispose pass without touching the observer
        // again.
        if( m_Observer != null )
        {
          m_Observer.Dispose();
          m_Observer = null;
        }
      }
      base.Dispose( disposing );
    }

    #region Vom Windows Form-Designer generierter Code
    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung. 
    /// Der Inhalt der Methode darf mit dem Code-Editor nicht geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      this.m_label_TestDouble1 = new System.Windows.Forms.Label();
      this.m_textBox_TestDouble1 = new System.Windows.Forms.TextBox();
      this.m_label_TestDouble2 = new System.Windows.Forms.Label();
      this.m_textBox_TestDouble2 = new System.Windows.Forms.TextBox();
      this.m_label_TestDouble3 = new System.Windows.Forms.Label();
      this.m_textBox_TestDouble3 = new System.Windows.Forms.TextBox();
      this.m_label_TestInt1 = new System.Windows.Forms.Label();
      this.m_textBox_TestInt1 = new System.Windows.Forms.TextBox();
      this.m_label_TestInt2 = new System.Windows.Forms.Label();
      this.m_textBox_TestInt2 = new System.Windows.Forms.TextBox();
      this.m_label_TestInt3 = new System.Windows.Forms.Label();
      this.m_textBox_TestInt3 = new System.Windows.Forms.TextBox();
      this.m_buttonSubmit = new System.Windows.Forms.Button();
      this.m_TestMPSlider = new System.Windows.Forms.Button();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.m_comboBox_Mode = new System.Windows.Forms.ComboBox();
      this.m_checkBox_ChangeOffset = new System.Windows.Forms.CheckBox();
      this.m_checkBox_ChangeGain = new System.Windows.Forms.CheckBox();
      this.m_textBox_Speed = new System.Windows.Forms.TextBox();
      this.m_label_Speed = new System.Windows.Forms.Label();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // m_label_TestDouble1
      // 
      this.m_label_TestDouble1.Location = new System.Drawing.Point(64, 24);
      this.m_label_TestDouble1.Name = "m_label_TestDouble1";
      this.m_label_TestDouble1.Size = new System.Drawing.Size(144, 23);
      this.m_label_TestDouble1.TabIndex = 0;
      this.m_label_TestDouble1.Text = "label1";
      this.m_label_TestDouble1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // m_textBox_TestDouble1
      // 
      this.m_textBox_TestDouble1.Location = new System.Drawing.Point(232, 24);
      this.m_textBox_TestDouble1.Name = "m_textBox_TestDouble1";
      this.m_textBox_TestDouble1.Size = new System.Drawing.Size(100, 20);
      this.m_textBox_TestDouble1.TabIndex = 1;
      this.m_textBox_TestDouble1.Text = "textBox1";
      this.m_textBox_TestDouble1.TextChanged += new System.EventHandler(this.m_textBox_TestDouble1_TextChanged);
      // 
      // m_label_TestDouble2
      // 
      this.m_label_TestDouble2.Location = new System.Drawing.Point(64, 44);
      this.m_label_TestDouble2.Name = "m_label_TestDouble2";
      this.m_label_TestDouble2.Size = new System.Drawing.Size(144, 23);
      this.m_label_TestDouble2.TabIndex = 0;
      this.m_label_TestDouble2.Text = "label1";
      this.m_label_TestDouble2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // m_textBox_TestDouble2
      // 
      this.m_textBox_TestDouble2.Location = new System.Drawing.Point(232, 44);
      this.m_textBox_TestDouble2.Name = "m_textBox_TestDouble2";
      this.m_textBox_TestDouble2.Size = new System.Drawing.Size(100, 20);
      this.m_textBox_TestDouble2.TabIndex = 1;
      this.m_textBox_TestDouble2.Text = "textBox1";
      this.m_textBox_TestDouble2.TextChanged += new System.EventHandler(this.m_textBox_TestDouble2_TextChanged);
      // 
      // m_label_TestDouble3
      // 
      this.m_label_TestDouble3.Location = new System.Drawing.Point(64, 64);
      this.m_label_TestDouble3.Name = "m_label_TestDouble3";
      this.m_label_TestDouble3.Size = new System.Drawing.Size(144, 23);
      this.m_label_TestDouble3.TabIndex = 0;
      this.m_label_TestDouble3.Text = "label1";
      this.m_label_TestDouble3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // m_textBox_TestDouble3
      // 
      this.m_textBox_TestDouble3.Location = new System.Drawing.Point(232, 64);
      this.m_textBox_TestDouble3.Name = "m_textBox_TestDouble3";
      this.m_textBox_TestDouble3.Size = new System.Drawing.Size(100, 20);
      this.m_textBox_TestDouble3.TabIndex = 1;
      this.m_textBox_TestDouble3.Text = "textBox1";
      this.m_textBox_TestDouble3.TextChanged += new System.EventHandler(this.m_textBox_TestDouble3_TextChanged);
      // 
      // m_label_TestInt1
      // 
      this.m_label_TestInt1.Location = new System.Drawing.Point(64, 104);
      this.m_label_TestInt1.Name = "m_label_TestInt1";
      this.m_label_TestInt1.Size = new System.Drawing.Size(144, 23);
      this.m_label_TestInt1.TabIndex = 0;
      this.m_label_TestInt1.Text = "label1";
      this.m_label_TestInt1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // m_textBox_TestInt1
      // 
      this.m_textBox_TestInt1.Location = new System.Drawing.Point(232, 104);
      this.m_textBox_TestInt1.Name = "m_textBox_TestInt1";
      this.m_textBox_TestInt1.Size = new System.Drawing.Size(100, 20);
      this.m_textBox_TestInt1.TabIndex = 1;
      this.m_textBox_TestInt1.Text = "textBox1";
      this.m_textBox_TestInt1.TextChanged += new System.EventHandler(this.m_textBox_TestInt1_TextChanged);
      // 
      // m_label_TestInt2
      // 
      this.m_label_TestInt2.Location = new System.Drawing.Point(64, 124);
      this.m_label_TestInt2.Name = "m_label_TestInt2";
      this.m_label_TestInt2.Size = new System.Drawing.Size(144, 23);
      this.m_label_TestInt2.TabIndex = 0;
      this.m_label_TestInt2.Text = "label1";
      this.m_label_TestInt2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // m_textBox_TestInt2
      // 
      this.m_textBox_TestInt2.Location = new System.Drawing.Point(232, 124);
      this.m_textBox_TestInt2.Name = "m_textBox_TestInt2";
      this.m_textBox_TestInt2.Size = new System.Drawing.Size(100, 20);
      this.m_textBox_TestInt2.TabIndex = 1;
      this.m_textBox_TestInt2.Text = "textBox1";
      this.m_textBox_TestInt2.TextChanged += new System.EventHandler(this.m_textBox_TestInt2_TextChanged);
      // 
      // m_label_TestInt3
      // 
      this.m_label_TestInt3.Location = new System.Drawing.Point(64, 144);
      this.m_label_TestInt3.Name = "m_label_TestInt3";
      this.m_label_TestInt3.Size = new System.Drawing.Size(144, 23);
      this.m_label_TestInt3.TabIndex = 0;
      this.m_label_TestInt3.Text = "label1";
      this.m_label_TestInt3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // m_textBox_TestInt3
      // 
      this.m_textBox_TestInt3.Location = new System.Drawing.Point(232, 144);
      this.m_textBox_TestInt3.Name = "m_textBox_TestInt3";
      this.m_textBox_TestInt3.Size = new System.Drawing.Size(100, 20);
      this.m_textBox_TestInt3.TabIndex = 1;
      this.m_textBox_TestInt3.Text = "textBox1";
      this.m_textBox_TestInt3.TextChanged += new System.EventHandler(this.m_textBox_TestInt3_TextChanged);
      // 
      // m_buttonSubmit
      // 
      this.m_buttonSubmit.Location = new System.Drawing.Point(165, 206);
      this.m_buttonSubmit.Name = "m_buttonSubmit";
      this.m_buttonSubmit.Size = new System.Drawing.Size(75, 23);
      this.m_buttonSubmit.TabIndex = 2;
      this.m_buttonSubmit.Text = "Submit";
      this.m_buttonSubmit.Click += new System.EventHandler(this.m_buttonSubmit_Click);
      // 
      // m_TestMPSlider
      // 
      this.m_TestMPSlider.Location = new System.Drawing.Point(125, 113);
      this.m_TestMPSlider.Name = "m_TestMPSlider";
      this.m_TestMPSlider.Size = new System.Drawing.Size(75, 23);
      this.m_TestMPSlider.TabIndex = 3;
      this.m_TestMPSlider.Text = "Test MP";
      this.m_TestMPSlider.UseVisualStyleBackColor = true;
      this.m_TestMPSlider.Click += new System.EventHandler(this.m_TestMPSlider_Click);
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.m_comboBox_Mode);
      this.groupBox1.Controls.Add(this.m_checkBox_ChangeOffset);
      this.groupBox1.Controls.Add(this.m_checkBox_ChangeGain);
      this.groupBox1.Controls.Add(this.m_textBox_Speed);
      this.groupBox1.Controls.Add(this.m_TestMPSlider);
      this.groupBox1.Controls.Add(this.m_label_Speed);
      this.groupBox1.Location = new System.Drawing.Point(40, 252);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(314, 142);
      this.groupBox1.TabIndex = 4;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "MP Test";
      // 
      // m_comboBox_Mode
      // 
      this.m_comboBox_Mode.FormattingEnabled = true;
      this.m_comboBox_Mode.Items.AddRange(new object[] {
            "Increase",
            "Decrease",
            "Random"});
      this.m_comboBox_Mode.Location = new System.Drawing.Point(97, 80);
      this.m_comboBox_Mode.Name = "m_comboBox_Mode";
      this.m_comboBox_Mode.Size = new System.Drawing.Size(121, 21);
      this.m_comboBox_Mode.TabIndex = 9;
      // 
      // m_checkBox_ChangeOffset
      // 
      this.m_checkBox_ChangeOffset.AutoSize = true;
      this.m_checkBox_ChangeOffset.Location = new System.Drawing.Point(6, 57);
      this.m_checkBox_ChangeOffset.Name = "m_checkBox_ChangeOffset";
      this.m_checkBox_ChangeOffset.Size = new System.Drawing.Size(94, 17);
      this.m_checkBox_ChangeOffset.TabIndex = 8;
      this.m_checkBox_ChangeOffset.Text = "Change Offset";
      this.m_checkBox_ChangeOffset.UseVisualStyleBackColor = true;
      // 
      // m_checkBox_ChangeGain
      // 
      this.m_checkBox_ChangeGain.AutoSize = true;
      this.m_checkBox_ChangeGain.Location = new System.Drawing.Point(6, 34);
      this.m_checkBox_ChangeGain.Name = "m_checkBox_ChangeGain";
      this.m_checkBox_ChangeGain.Size = new System.Drawing.Size(88, 17);
      this.m_checkBox_ChangeGain.TabIndex = 7;
      this.m_checkBox_ChangeGain.Text = "Change Gain";
      this.m_checkBox_ChangeGain.UseVisualStyleBackColor = true;
      // 
      // m_textBox_Speed
      // 
      this.m_textBox_Speed.Location = new System.Drawing.Point(198, 30);
      this.m_textBox_Speed.Name = "m_textBox_Speed";
      this.m_textBox_Speed.Size = new System.Drawing.Size(100, 20);
      this.m_textBox_Speed.TabIndex = 6;
      this.m_textBox_Speed.Text = "textBox1";
      this.m_textBox_Speed.TextChanged += new System.EventHandler(this.m_textBox_Speed_TextChanged);
      // 
      // m_label_Speed
      // 
      this.m_label_Speed.Location = new System.Drawing.Point(30, 30);
      this.m_label_Speed.Name = "m_label_Speed";
      this.m_label_Speed.Size = new System.Drawing.Size(144, 23);
      this.m_label_Speed.TabIndex = 5;
      this.m_label_Speed.Text = "Update Speed";
      this.m_label_Speed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // DebugTestForm
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(432, 445);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.m_buttonSubmit);
      this.Controls.Add(this.m_textBox_TestDouble1);
      this.Controls.Add(this.m_textBox_TestDouble2);
      this.Controls.Add(this.m_textBox_TestDouble3);
      this.Controls.Add(this.m_textBox_TestInt1);
      this.Controls.Add(this.m_textBox_TestInt2);
      this.Controls.Add(this.m_textBox_TestInt3);
      this.Controls.Add(this.m_label_TestDouble1);
      this.Controls.Add(this.m_label_TestDouble2);
      this.Controls.Add(this.m_label_TestDouble3);
      this.Controls.Add(this.m_label_TestInt1);
      this.Controls.Add(this.m_label_TestInt2);
      this.Controls.Add(this.m_label_TestInt3);
      this.Name = "DebugTestForm";
      this.Text = "DebugTestForm";
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    /// <summary>
    /// Doubles are formatted with ParameterSafeArchive.Culture, so Submit, which parses with the
    /// same culture, reads them back; ints and names use plain ToString.
    /// </summary>
    private void UpdateValues()
    {
      ServerStateNode_Test Node = ServerStateNode_Root.Instance.Test;

      m_textBox_TestDouble1.Text = ((double)Node.TestDouble1ID.Get()).ToString(ParameterSafeArchive.Culture);
      m_textBox_TestDouble2.Text = ((double)Node.TestDouble2ID.Get()).ToString(ParameterSafeArchive.Culture);
      m_textBox_TestDouble3.Text = ((double)Node.TestDouble3ID.Get()).ToString(ParameterSafeArchive.Culture);

      m_label_TestDouble1.Text = Node.NameTestDouble1ID.Get().ToString();
      m_label_TestDouble2.Text = Node.NameTestDouble2ID.Get().ToString();
      m_label_TestDouble3.Text = Node.NameTestDouble3ID.Get().ToString();

      m_textBox_TestInt1.Text = Node.TestInt1ID.Get().ToString();
      m_textBox_TestInt2.Text = Node.TestInt2ID.Get().ToString();
      m_textBox_TestInt3.Text = Node.TestInt3ID.Get().ToString();

      m_label_TestInt1.Text = Node.NameTestInt1ID.Get().ToString();
      m_label_TestInt2.Text = Node.NameTestInt2ID.Get().ToString();
      m_label_TestInt3.Text = Node.NameTestInt3ID.Get().ToString();
    }

    private void m_textBox_TestDouble1_TextChanged(object sender, System.EventArgs e)
    {
    
    }

    private void m_textBox_TestDouble2_TextChanged(object sender, System.EventArgs e)
    {
    
    }

    private void m_textBox_TestDouble3_TextChanged(object sender, System.EventArgs e)
    {
    
    }

    private void m_textBox_TestInt1_TextChanged(object sender, System.EventArgs e)
    {
    
    }

    private void m_textBox_TestInt2_TextChanged(object sender, System.EventArgs e)
    {
    
    }

    private void m_textBox_TestInt3_TextChanged(object sender, System.EventArgs e)
    {
    
    }

    /// <summary>
    /// Parses the six boxes in order and writes each value right after parsing it. A bad entry
    /// throws, which skips the remaining writes while the earlier ones stay set, and its message is
    /// shown.
    /// </summary>
    private void m_buttonSubmit_Click(object sender, System.EventArgs e)
    {
      try
      {
        double DoubleValue = Convert.ToDouble(m_textBox_TestDouble1.Text, ParameterSafeArchive.Culture);
        ServerStateNode_Root.Instance.Test.TestDouble1ID.Set(DoubleValue);

        DoubleValue = Convert.ToDouble(m_textBox_TestDouble2.Text, ParameterSafeArchive.Culture);
        ServerStateNode_Root.Instance.Test.TestDouble2ID.Set(DoubleValue);

        DoubleValue = Convert.ToDouble(m_textBox_TestDouble3.Text, ParameterSafeArchive.Culture);
        ServerStateNode_Root.Instance.Test.TestDouble3ID.Set(DoubleValue);

        // Ints are parsed with the current culture, unlike the doubles.
        int IntValue = Convert.ToInt32(m_textBox_TestInt1.Text);
        ServerStateNode_Root.Instance.Test.TestInt1ID.Set(IntValue);

        IntValue = Convert.ToInt32(m_textBox_TestInt2.Text);
        ServerStateNode_Root.Instance.Test.TestInt2ID.Set(IntValue);

        IntValue = Convert.ToInt32(m_textBox_TestInt3.Text);
        ServerStateNode_Root.Instance.Test.TestInt3ID.Set(IntValue);
      }
      catch(Exception E)
      {
        RALVONOMessageBox.Show(E.Message);
      }
      // Runs whether or not parsing failed.
      m_Observer.Update();
    }

    /// <summary>
    /// Toggles the MP test; a second click stops the timer.
    /// </summary>
    private void m_TestMPSlider_Click(object sender, System.EventArgs e)
    {
      if(m_MPTimer.Enabled == true)
        m_MPTimer.Stop();
      else
        m_MPTimer.Start();
    }

    /// <summary>
    /// Non-numeric text, and values of zero or less that the timer's Interval rejects, are ignored
    /// and the previous interval is kept.
    /// </summary>
    private void m_textBox_Speed_TextChanged(object sender, System.EventArgs e)
    {
      try
      {
        m_MPTimer.Interval = int.Parse(m_textBox_Speed.Text);
      }
      catch{}
    }
  }
}
