namespace LASLife.FRETWizard
{
    partial class FRETAB_Workflow_Bleach
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lmsLabelStep1 = new VelmeTro.GUI.LMSLabel();
            this.lmsLabelStep3 = new VelmeTro.GUI.LMSLabel();
            this.lmsLabelStep4 = new VelmeTro.GUI.LMSLabel();
            this.lmsLabelStep2 = new VelmeTro.GUI.LMSLabel();
            this.arrowControl3 = new LASLife.Controls.ArrowControl();
            this.arrowControl2 = new LASLife.Controls.ArrowControl();
            this.arrowControl1 = new LASLife.Controls.ArrowControl();
            this.SuspendLayout();
            // 
            // lmsLabelStep1
            // 
            this.lmsLabelStep1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lmsLabelStep1.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9.749999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabelStep1.LMSContextMenu = null;
            this.lmsLabelStep1.Location = new System.Drawing.Point(0, 15);
            this.lmsLabelStep1.Name = "lmsLabelStep1";
            this.lmsLabelStep1.Size = new System.Drawing.Size(297, 19);
            this.lmsLabelStep1.TabIndex = 0;
            this.lmsLabelStep1.Text = "Define laser intensity for bleaching the acceptor";
            this.lmsLabelStep1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lmsLabelStep3
            // 
            this.lmsLabelStep3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lmsLabelStep3.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9.749999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabelStep3.LMSContextMenu = null;
            this.lmsLabelStep3.Location = new System.Drawing.Point(0, 285);
            this.lmsLabelStep3.Name = "lmsLabelStep3";
            this.lmsLabelStep3.Size = new System.Drawing.Size(297, 19);
            this.lmsLabelStep3.TabIndex = 1;
            this.lmsLabelStep3.Text = "Define Number of frames for bleaching";
            this.lmsLabelStep3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lmsLabelStep4
            // 
            this.lmsLabelStep4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lmsLabelStep4.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9.749999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabelStep4.LMSContextMenu = null;
            this.lmsLabelStep4.Location = new System.Drawing.Point(0, 420);
            this.lmsLabelStep4.Name = "lmsLabelStep4";
            this.lmsLabelStep4.Size = new System.Drawing.Size(297, 19);
            this.lmsLabelStep4.TabIndex = 2;
            this.lmsLabelStep4.Text = "Press \"Run Experiment\" button to start the experiment.";
            this.lmsLabelStep4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lmsLabelStep2
            // 
            this.lmsLabelStep2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lmsLabelStep2.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9.749999F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabelStep2.LMSContextMenu = null;
            this.lmsLabelStep2.Location = new System.Drawing.Point(0, 150);
            this.lmsLabelStep2.Name = "lmsLabelStep2";
            this.lmsLabelStep2.Size = new System.Drawing.Size(297, 19);
            this.lmsLabelStep2.TabIndex = 3;
            this.lmsLabelStep2.Text = "Draw Bleach ROI ( -> Image Viewer )";
            this.lmsLabelStep2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // arrowControl3
            // 
            this.arrowControl3.Direction = LASLife.Controls.ArrowDirection.Bottom;
            this.arrowControl3.Location = new System.Drawing.Point(120, 205);
            this.arrowControl3.Name = "arrowControl3";
            this.arrowControl3.Offset = 12;
            this.arrowControl3.Size = new System.Drawing.Size(40, 40);
            this.arrowControl3.TabIndex = 6;
            this.arrowControl3.Text = "arrowControl3";
            // 
            // arrowControl2
            // 
            this.arrowControl2.Direction = LASLife.Controls.ArrowDirection.Bottom;
            this.arrowControl2.Location = new System.Drawing.Point(120, 340);
            this.arrowControl2.Name = "arrowControl2";
            this.arrowControl2.Offset = 12;
            this.arrowControl2.Size = new System.Drawing.Size(40, 40);
            this.arrowControl2.TabIndex = 5;
            this.arrowControl2.Text = "arrowControl2";
            // 
            // arrowControl1
            // 
            this.arrowControl1.Direction = LASLife.Controls.ArrowDirection.Bottom;
            this.arrowControl1.Location = new System.Drawing.Point(120, 70);
            this.arrowControl1.Name = "arrowControl1";
            this.arrowControl1.Offset = 12;
            this.arrowControl1.Size = new System.Drawing.Size(40, 40);
            this.arrowControl1.TabIndex = 4;
            this.arrowControl1.Text = "arrowControl1";
            // 
            // FRETAB_Workflow_Bleach
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.arrowControl3);
            this.Controls.Add(this.arrowControl2);
            this.Controls.Add(this.arrowControl1);
            this.Controls.Add(this.lmsLabelStep2);
            this.Controls.Add(this.lmsLabelStep4);
            this.Controls.Add(this.lmsLabelStep3);
            this.Controls.Add(this.lmsLabelStep1);
            this.Name = "FRETAB_Workflow_Bleach";
            this.Size = new System.Drawing.Size(300, 576);
            this.ResumeLayout(false);

        }

        #endregion

        private VelmeTro.GUI.LMSLabel lmsLabelStep1;
        private VelmeTro.GUI.LMSLabel lmsLabelStep3;
        private VelmeTro.GUI.LMSLabel lmsLabelStep4;
        private VelmeTro.GUI.LMSLabel lmsLabelStep2;
        private LASLife.Controls.ArrowControl arrowControl1;
        private LASLife.Controls.ArrowControl arrowControl2;
        private LASLife.Controls.ArrowControl arrowControl3;
    }
}
