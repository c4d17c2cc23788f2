namespace LASLife.FRAPWizard
{
    partial class FRAPXTWorkflowROIBleach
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
            this.ralvonoLabel3 = new VelmeTro.GUI.LMSLabel();
            this.ralvonoLabel8 = new VelmeTro.GUI.LMSLabel();
            this.arrowControl2 = new LASLife.Controls.ArrowControl();
            this.arrowControl1 = new LASLife.Controls.ArrowControl();
            this.arrowControl4 = new LASLife.Controls.ArrowControl();
            this.ralvonoLabelMethod = new VelmeTro.GUI.LMSLabel();
            this.ralvonoLabel2 = new VelmeTro.GUI.LMSLabel();
            this.ralvonoLabel1 = new VelmeTro.GUI.LMSLabel();
            this.ralvonoLabel5 = new VelmeTro.GUI.LMSLabel();
            this.ralvonoLabel4 = new VelmeTro.GUI.LMSLabel();
            this.SuspendLayout();
            // 
            // ralvonoLabel3
            // 
            this.ralvonoLabel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ralvonoLabel3.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ralvonoLabel3.RALVONOContextMenu = null;
            this.ralvonoLabel3.Location = new System.Drawing.Point(0, 530);
            this.ralvonoLabel3.Name = "ralvonoLabel3";
            this.ralvonoLabel3.Size = new System.Drawing.Size(470, 23);
            this.ralvonoLabel3.TabIndex = 44;
            this.ralvonoLabel3.Text = "5. Switch to step \"Time Course\"";
            this.ralvonoLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ralvonoLabel8
            // 
            this.ralvonoLabel8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ralvonoLabel8.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ralvonoLabel8.RALVONOContextMenu = null;
            this.ralvonoLabel8.Location = new System.Drawing.Point(0, 407);
            this.ralvonoLabel8.Name = "ralvonoLabel8";
            this.ralvonoLabel8.Size = new System.Drawing.Size(470, 23);
            this.ralvonoLabel8.TabIndex = 42;
            this.ralvonoLabel8.Text = "3. Define the laser line and intensity of the Bleach-ROI";
            this.ralvonoLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // arrowControl2
            // 
            this.arrowControl2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.arrowControl2.Direction = LASLife.Controls.ArrowDirection.Bottom;
            this.arrowControl2.Location = new System.Drawing.Point(215, 456);
            this.arrowControl2.Name = "arrowControl2";
            this.arrowControl2.Offset = 12;
            this.arrowControl2.Size = new System.Drawing.Size(40, 50);
            this.arrowControl2.TabIndex = 41;
            this.arrowControl2.Text = "arrowControl2";
            // 
            // arrowControl1
            // 
            this.arrowControl1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.arrowControl1.Direction = LASLife.Controls.ArrowDirection.Bottom;
            this.arrowControl1.Location = new System.Drawing.Point(215, 338);
            this.arrowControl1.Name = "arrowControl1";
            this.arrowControl1.Offset = 12;
            this.arrowControl1.Size = new System.Drawing.Size(40, 50);
            this.arrowControl1.TabIndex = 39;
            this.arrowControl1.Text = "arrowControl1";
            // 
            // arrowControl4
            // 
            this.arrowControl4.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.arrowControl4.Direction = LASLife.Controls.ArrowDirection.Bottom;
            this.arrowControl4.Location = new System.Drawing.Point(215, 129);
            this.arrowControl4.Name = "arrowControl4";
            this.arrowControl4.Offset = 12;
            this.arrowControl4.Size = new System.Drawing.Size(40, 50);
            this.arrowControl4.TabIndex = 38;
            this.arrowControl4.Text = "arrowControl1";
            // 
            // ralvonoLabelMethod
            // 
            this.ralvonoLabelMethod.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ralvonoLabelMethod.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ralvonoLabelMethod.RALVONOContextMenu = null;
            this.ralvonoLabelMethod.Location = new System.Drawing.Point(0, 199);
            this.ralvonoLabelMethod.Name = "ralvonoLabelMethod";
            this.ralvonoLabelMethod.Size = new System.Drawing.Size(470, 23);
            this.ralvonoLabelMethod.TabIndex = 37;
            this.ralvonoLabelMethod.Text = "2. Define the Method of Bleaching";
            this.ralvonoLabelMethod.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ralvonoLabel2
            // 
            this.ralvonoLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ralvonoLabel2.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ralvonoLabel2.RALVONOContextMenu = null;
            this.ralvonoLabel2.Location = new System.Drawing.Point(32, 78);
            this.ralvonoLabel2.Name = "ralvonoLabel2";
            this.ralvonoLabel2.Size = new System.Drawing.Size(415, 48);
            this.ralvonoLabel2.TabIndex = 36;
            this.ralvonoLabel2.Text = "1. Define the positions of the Bleach-ROI in the Viewer Tool  Use Range ROI";
            this.ralvonoLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ralvonoLabel1
            // 
            this.ralvonoLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ralvonoLabel1.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ralvonoLabel1.RALVONOContextMenu = null;
            this.ralvonoLabel1.Location = new System.Drawing.Point(0, 26);
            this.ralvonoLabel1.Name = "ralvonoLabel1";
            this.ralvonoLabel1.Size = new System.Drawing.Size(464, 23);
            this.ralvonoLabel1.TabIndex = 35;
            this.ralvonoLabel1.Text = "Define setting for each Bleach-ROI";
            this.ralvonoLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ralvonoLabel5
            // 
            this.ralvonoLabel5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ralvonoLabel5.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9.75F);
            this.ralvonoLabel5.RALVONOContextMenu = null;
            this.ralvonoLabel5.Location = new System.Drawing.Point(35, 232);
            this.ralvonoLabel5.Name = "ralvonoLabel5";
            this.ralvonoLabel5.Size = new System.Drawing.Size(412, 35);
            this.ralvonoLabel5.TabIndex = 46;
            this.ralvonoLabel5.Text = " \"FlyMode\" (for fastest recording of recovery by bleaching and data readout in one" +
                " line)";
            this.ralvonoLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ralvonoLabel4
            // 
            this.ralvonoLabel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ralvonoLabel4.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9.75F);
            this.ralvonoLabel4.RALVONOContextMenu = null;
            this.ralvonoLabel4.Location = new System.Drawing.Point(38, 291);
            this.ralvonoLabel4.Name = "ralvonoLabel4";
            this.ralvonoLabel4.Size = new System.Drawing.Size(409, 35);
            this.ralvonoLabel4.TabIndex = 47;
            this.ralvonoLabel4.Text = "Click on \"ROI-Configuration\" to configure multiple ROIs. For each ROI a laser lin" +
                "e should be applied.";
            this.ralvonoLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FRAPXTWorkflowROIBleach
            // 
            this.Controls.Add(this.ralvonoLabel4);
            this.Controls.Add(this.ralvonoLabel5);
            this.Controls.Add(this.ralvonoLabel3);
            this.Controls.Add(this.ralvonoLabel8);
            this.Controls.Add(this.arrowControl2);
            this.Controls.Add(this.arrowControl1);
            this.Controls.Add(this.arrowControl4);
            this.Controls.Add(this.ralvonoLabelMethod);
            this.Controls.Add(this.ralvonoLabel2);
            this.Controls.Add(this.ralvonoLabel1);
            this.Name = "FRAPXTWorkflowROIBleach";
            this.Size = new System.Drawing.Size(470, 650);
            this.ResumeLayout(false);

        }

        #endregion

        private VelmeTro.GUI.LMSLabel ralvonoLabel3;
        private VelmeTro.GUI.LMSLabel ralvonoLabel8;
        private Controls.ArrowControl arrowControl2;
        private Controls.ArrowControl arrowControl1;
        private Controls.ArrowControl arrowControl4;
        private VelmeTro.GUI.LMSLabel ralvonoLabelMethod;
        private VelmeTro.GUI.LMSLabel ralvonoLabel2;
        private VelmeTro.GUI.LMSLabel ralvonoLabel1;
        private VelmeTro.GUI.LMSLabel ralvonoLabel5;
        private VelmeTro.GUI.LMSLabel ralvonoLabel4;
    }
}
