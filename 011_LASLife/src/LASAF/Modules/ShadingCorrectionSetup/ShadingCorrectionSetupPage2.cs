/*
 * Wizard page that shows three setup steps and a button for storing the current stage position.
 * The constructor sets the button caption from the stage's XY capability, then attaches a
 * ScanDependentEnabler to the page with Continuous turned off. A click on the button creates a
 * CommandSettings_StoreOSCposition and calls Do.
 */
#region using

using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;

using HWServerConnection;
#endregion

namespace LASAF.Modules.ShadingCorrectionSetup
{
  public class ShadingCorrectionSetupPage2 : UserControl, IShadingCorrectionSetupPageMethods
  {
    public ShadingCorrectionSetupPage2()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      // systems without an XY stage can only store the Z position
      bool hasXY = HWServerConnection.ServerStateNode_Root.Instance.Stage.CanDoStage.Value;
      // The capability is read once, here, so the designer caption "Store positions" is always
      // replaced before the page is shown.
      if (hasXY)
        lmsButton1.Text = "Store XYZ position";
      else
        lmsButton1.Text = "Store Z position";

      // Created after InitializeComponent, so the page's controls already exist when the enabler
      // receives it.
      m_ScanDependentEnabler = new LASLife.Modules.ScanDependentEnabler(this);
      m_ScanDependentEnabler.Continuous = false;
    }

    #region Dispose

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.lmsLabelStep3 = new VelmeTro.GUI.LMSLabel();
        this.lmsLabel3 = new VelmeTro.GUI.LMSLabel();
        this.lmsButton1 = new VelmeTro.GUI.LMSButton();
        this.lmsLabel4 = new VelmeTro.GUI.LMSLabel();
        this.lmsLabel2 = new VelmeTro.GUI.LMSLabel();
        this.lmsLabelStep1 = new VelmeTro.GUI.LMSLabel();
        this.lmsTextStep1 = new VelmeTro.GUI.LMSLabel();
        this.lmsLabel1 = new VelmeTro.GUI.LMSLabel();
        this.SuspendLayout();
        // 
        // lmsLabelStep3
        // 
        this.lmsLabelStep3.BackColor = System.Drawing.Color.Transparent;
        this.lmsLabelStep3.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
        this.lmsLabelStep3.BorderVisible = false;
        this.lmsLabelStep3.Font = new System.Drawing.Font("UniversCond", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lmsLabelStep3.LMSContextMenu = null;
        this.lmsLabelStep3.Location = new System.Drawing.Point(33, 214);
        this.lmsLabelStep3.Name = "lmsLabelStep3";
        this.lmsLabelStep3.Size = new System.Drawing.Size(100, 23);
        this.lmsLabelStep3.TabIndex = 8;
        this.lmsLabelStep3.Text = "Step 3";
        // 
        // lmsLabel3
        // 
        this.lmsLabel3.BackColor = System.Drawing.Color.Transparent;
        this.lmsLabel3.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
        this.lmsLabel3.BorderVisible = false;
        this.lmsLabel3.Font = new System.Drawing.Font("UniversCond", 8F);
        this.lmsLabel3.LMSContextMenu = null;
        this.lmsLabel3.Location = new System.Drawing.Point(132, 216);
        this.lmsLabel3.Name = "lmsLabel3";
        this.lmsLabel3.Size = new System.Drawing.Size(432, 45);
        this.lmsLabel3.TabIndex = 7;
        this.lmsLabel3.Text = "Please move the stage to a position completely outside the slide, then lower the z" +
            "-drive a few microns out of focus.";
        // 
        // lmsButton1
        // 
        this.lmsButton1.BackColor = System.Drawing.Color.Transparent;
        this.lmsButton1.CornerType = VelmeTro.GUI.RoundedCorner.TopLeft;
        this.lmsButton1.FixAlignment = true;
        this.lmsButton1.FixButtonSize = VelmeTro.GUI.ButtonSize.Normal;
        this.lmsButton1.Font = new System.Drawing.Font("UniversCond", 8F);
        this.lmsButton1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
        this.lmsButton1.LMSContextMenu = null;
        this.lmsButton1.Location = new System.Drawing.Point(476, 137);
        this.lmsButton1.Name = "lmsButton1";
        this.lmsButton1.SecondTextLine = "";
        this.lmsButton1.Size = new System.Drawing.Size(113, 25);
        this.lmsButton1.TabIndex = 6;
        this.lmsButton1.Text = "Store positions";
        this.lmsButton1.UseVisualStyleBackColor = true;
        this.lmsButton1.Valid = false;
        this.lmsButton1.Click += new System.EventHandler(this.lmsButton1_Click);
        // 
        // lmsLabel4
        // 
        this.lmsLabel4.BackColor = System.Drawing.Color.Transparent;
        this.lmsLabel4.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
        this.lmsLabel4.BorderVisible = false;
        this.lmsLabel4.Font = new System.Drawing.Font("UniversCond", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lmsLabel4.LMSContextMenu = null;
        this.lmsLabel4.Location = new System.Drawing.Point(32, 141);
        this.lmsLabel4.Name = "lmsLabel4";
        this.lmsLabel4.Size = new System.Drawing.Size(100, 23);
        this.lmsLabel4.TabIndex = 5;
        this.lmsLabel4.Text = "Step 2";
        // 
        // lmsLabel2
        // 
        this.lmsLabel2.BackColor = System.Drawing.Color.Transparent;
        this.lmsLabel2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
        this.lmsLabel2.BorderVisible = false;
        this.lmsLabel2.Font = new System.Drawing.Font("UniversCond", 8F);
        this.lmsLabel2.LMSContextMenu = null;
        this.lmsLabel2.Location = new System.Drawing.Point(131, 143);
        this.lmsLabel2.Name = "lmsLabel2";
        this.lmsLabel2.Size = new System.Drawing.Size(333, 45);
        this.lmsLabel2.TabIndex = 4;
        this.lmsLabel2.Text = "Press the button <Store...> to save the current xy-stage and focus position. The " +
            "positions can be restored on the last wizard-step \"Restore\".";
        // 
        // lmsLabelStep1
        // 
        this.lmsLabelStep1.BackColor = System.Drawing.Color.Transparent;
        this.lmsLabelStep1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
        this.lmsLabelStep1.BorderVisible = false;
        this.lmsLabelStep1.Font = new System.Drawing.Font("UniversCond", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lmsLabelStep1.LMSContextMenu = null;
        this.lmsLabelStep1.Location = new System.Drawing.Point(33, 68);
        this.lmsLabelStep1.Name = "lmsLabelStep1";
        this.lmsLabelStep1.Size = new System.Drawing.Size(100, 23);
        this.lmsLabelStep1.TabIndex = 3;
        this.lmsLabelStep1.Text = "Step 1";
        // 
        // lmsTextStep1
        // 
        this.lmsTextStep1.BackColor = System.Drawing.Color.Transparent;
        this.lmsTextStep1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
        this.lmsTextStep1.BorderVisible = false;
        this.lmsTextStep1.Font = new System.Drawing.Font("UniversCond", 8F);
        this.lmsTextStep1.LMSContextMenu = null;
        this.lmsTextStep1.Location = new System.Drawing.Point(132, 68);
        this.lmsTextStep1.Name = "lmsTextStep1";
        this.lmsTextStep1.Size = new System.Drawing.Size(432, 45);
        this.lmsTextStep1.TabIndex = 2;
        this.lmsTextStep1.Text = "Please finalize the experiment definition before proceeding with the next step. E" +
            "specially the number of channels and the lightpath settings for each channel shou" +
            "ld not be changed furthermore.";
        // 
        // lmsLabel1
        // 
        this.lmsLabel1.AutoSize = true;
        this.lmsLabel1.BackColor = System.Drawing.Color.Transparent;
        this.lmsLabel1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
        this.lmsLabel1.BorderVisible = false;
        this.lmsLabel1.Font = new System.Drawing.Font("UniversCond", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lmsLabel1.LMSContextMenu = null;
        this.lmsLabel1.Location = new System.Drawing.Point(30, 20);
        this.lmsLabel1.Name = "lmsLabel1";
        this.lmsLabel1.Size = new System.Drawing.Size(269, 16);
        this.lmsLabel1.TabIndex = 1;
        this.lmsLabel1.Text = "Prepare acquistion of shading reference";
        // 
        // ShadingCorrectionSetupPage2
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.lmsLabelStep3);
        this.Controls.Add(this.lmsLabel3);
        this.Controls.Add(this.lmsButton1);
        this.Controls.Add(this.lmsLabel4);
        this.Controls.Add(this.lmsLabel2);
        this.Controls.Add(this.lmsLabelStep1);
        this.Controls.Add(this.lmsTextStep1);
        this.Controls.Add(this.lmsLabel1);
        this.Name = "ShadingCorrectionSetupPage2";
        this.Size = new System.Drawing.Size(640, 280);
        this.ResumeLayout(false);
        this.PerformLayout();

    }
    #endregion

    /// <summary>
    /// Empty because this page has no settings of its own.
    /// </summary>
    public void UpdateSettings()
    {
    }

    private System.ComponentModel.IContainer components;
    private VelmeTro.GUI.LMSLabel lmsLabel1;
    private LASLife.Modules.ScanDependentEnabler m_ScanDependentEnabler;
    private VelmeTro.GUI.LMSLabel lmsTextStep1;
    private VelmeTro.GUI.LMSLabel lmsLabelStep1;
    private VelmeTro.GUI.LMSButton lmsButton1;
    private VelmeTro.GUI.LMSLabel lmsLabelStep3;
    private VelmeTro.GUI.LMSLabel lmsLabel3;
    private VelmeTro.GUI.LMSLabel lmsLabel2;
    private VelmeTro.GUI.LMSLabel lmsLabel4;

	private void lmsButton1_Click(object sender, System.EventArgs e)
	{
        // A new command object is built on each click.
        CommandSettings_StoreOSCposition storePos = new CommandSettings_StoreOSCposition();
        storePos.Do();
	}
}
}
