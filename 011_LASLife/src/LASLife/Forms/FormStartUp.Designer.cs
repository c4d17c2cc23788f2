namespace LASLife.Forms
{
    /// <summary>
    /// Summary description for FormStartUp.
    /// </summary>
    public partial class FormStartUp {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                Shadow = false;

                if (m_ServerInterface != null) {
                    m_ServerInterface.AsyncMessages -= new HWServerConnection.ServerInterface.AsyncMessageHandler(FormStartUp_AsyncMessage);
                }

                SoftwarePatterns.TPostMessage<GUISubject.PostMessages.PostMessage_HWMessageInitDevice>.GetHandler().Event -= new SoftwarePatterns.PostMessageChangeHandler(ProcessHWInitEvents);
                UnregisterAfterShowingMessageBoxEvent();

                if (components != null) {
                    components.Dispose();
                }
            }
            
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormStartUp));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.m_ButtonOK = new VelmeTro.GUI.LMSButton();
            this.m_ButtonCancel = new VelmeTro.GUI.LMSButton();
            this.lmsContextMenu = new VelmeTro.GUI.RALVONOContextMenu();
            this.m_ContextMenuMicroscope = new VelmeTro.GUI.RALVONOContextMenu();
            this.lmsLinkLabel1 = new VelmeTro.GUI.LMSLinkLabel();
            this.m_LinkLabelMicroscope = new VelmeTro.GUI.LMSLinkLabel();
            this.lmsLabel1 = new VelmeTro.GUI.LMSLabel();
            this.lmsCheckBox_Resonant = new VelmeTro.GUI.LMSCheckBox();
            this.lmsCheckBox_Hawkeye = new VelmeTro.GUI.LMSCheckBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.lmsCheckBox_STED_MP = new VelmeTro.GUI.LMSCheckBox();
            this.lmsLabelRemotecare = new VelmeTro.GUI.LMSLabel();
            ((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // MinimizeBtnBox
            // 
            this.MinimizeBtnBox.Location = new System.Drawing.Point(525, 5);
            // 
            // MaximizeBtnBox
            // 
            this.MaximizeBtnBox.Location = new System.Drawing.Point(542, 5);
            // 
            // CloseBtnBox
            // 
            this.CloseBtnBox.Location = new System.Drawing.Point(559, 5);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(1, 1);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(511, 126);
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            // 
            // m_ButtonOK
            // 
            this.m_ButtonOK.BackColor = System.Drawing.Color.Transparent;
            this.m_ButtonOK.CornerType = VelmeTro.GUI.RoundedCorner.RoundedLeftRight;
            this.m_ButtonOK.Enabled = false;
            this.m_ButtonOK.FixAlignment = true;
            this.m_ButtonOK.FixButtonSize = VelmeTro.GUI.ButtonSize.BigButton;
            this.m_ButtonOK.Font = new System.Drawing.Font("UniversCond", 8F);
            this.m_ButtonOK.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.m_ButtonOK.LMSContextMenu = null;
            this.m_ButtonOK.Location = new System.Drawing.Point(20, 325);
            this.m_ButtonOK.Name = "m_ButtonOK";
            this.m_ButtonOK.SecondTextLine = "";
            this.m_ButtonOK.Size = new System.Drawing.Size(80, 25);
            this.m_ButtonOK.TabIndex = 7;
            this.m_ButtonOK.Text = "OK";
            this.m_ButtonOK.UseVisualStyleBackColor = false;
            this.m_ButtonOK.Valid = false;
            this.m_ButtonOK.Visible = false;
            this.m_ButtonOK.Click += new System.EventHandler(this.m_ButtonOK_Click);
            // 
            // m_ButtonCancel
            // 
            this.m_ButtonCancel.BackColor = System.Drawing.Color.Transparent;
            this.m_ButtonCancel.CornerType = VelmeTro.GUI.RoundedCorner.RoundedLeftRight;
            this.m_ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_ButtonCancel.Enabled = false;
            this.m_ButtonCancel.FixAlignment = true;
            this.m_ButtonCancel.FixButtonSize = VelmeTro.GUI.ButtonSize.BigButton;
            this.m_ButtonCancel.Font = new System.Drawing.Font("UniversCond", 8F);
            this.m_ButtonCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.m_ButtonCancel.LMSContextMenu = null;
            this.m_ButtonCancel.Location = new System.Drawing.Point(108, 325);
            this.m_ButtonCancel.Name = "m_ButtonCancel";
            this.m_ButtonCancel.SecondTextLine = "";
            this.m_ButtonCancel.Size = new System.Drawing.Size(80, 25);
            this.m_ButtonCancel.TabIndex = 8;
            this.m_ButtonCancel.Text = "Cancel";
            this.m_ButtonCancel.UseVisualStyleBackColor = false;
            this.m_ButtonCancel.Valid = false;
            this.m_ButtonCancel.Visible = false;
            // 
            // lmsContextMenu
            // 
            this.lmsContextMenu.Visible = false;
            // 
            // m_ContextMenuMicroscope
            // 
            this.m_ContextMenuMicroscope.Visible = false;
            // 
            // lmsLinkLabel1
            // 
            this.lmsLinkLabel1.BackColor = System.Drawing.Color.Transparent;
            this.lmsLinkLabel1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsLinkLabel1.BorderVisible = false;
            this.lmsLinkLabel1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lmsLinkLabel1.Enabled = false;
            this.lmsLinkLabel1.Font = new System.Drawing.Font("UniversCond", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLinkLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lmsLinkLabel1.LinkArea = new System.Windows.Forms.LinkArea(0, 13);
            this.lmsLinkLabel1.LMSContextMenu = null;
            this.lmsLinkLabel1.Location = new System.Drawing.Point(199, 328);
            this.lmsLinkLabel1.Name = "lmsLinkLabel1";
            this.lmsLinkLabel1.Size = new System.Drawing.Size(80, 16);
            this.lmsLinkLabel1.TabIndex = 9;
            this.lmsLinkLabel1.TabStop = true;
            this.lmsLinkLabel1.Text = "Configuration";
            this.lmsLinkLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lmsLinkLabel1.Visible = false;
            this.lmsLinkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lmsLinkLabel1_LinkClicked);
            // 
            // m_LinkLabelMicroscope
            // 
            this.m_LinkLabelMicroscope.BackColor = System.Drawing.Color.Transparent;
            this.m_LinkLabelMicroscope.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.m_LinkLabelMicroscope.BorderVisible = false;
            this.m_LinkLabelMicroscope.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_LinkLabelMicroscope.Enabled = false;
            this.m_LinkLabelMicroscope.Font = new System.Drawing.Font("UniversCond", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_LinkLabelMicroscope.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.m_LinkLabelMicroscope.LinkArea = new System.Windows.Forms.LinkArea(0, 16);
            this.m_LinkLabelMicroscope.LMSContextMenu = null;
            this.m_LinkLabelMicroscope.Location = new System.Drawing.Point(289, 328);
            this.m_LinkLabelMicroscope.Name = "m_LinkLabelMicroscope";
            this.m_LinkLabelMicroscope.Size = new System.Drawing.Size(100, 16);
            this.m_LinkLabelMicroscope.TabIndex = 9;
            this.m_LinkLabelMicroscope.TabStop = true;
            this.m_LinkLabelMicroscope.Text = "Microscope Stand";
            this.m_LinkLabelMicroscope.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_LinkLabelMicroscope.Visible = false;
            this.m_LinkLabelMicroscope.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_LinkLabelMicroscope_LinkClicked);
            // 
            // lmsLabel1
            // 
            this.lmsLabel1.BackColor = System.Drawing.Color.Transparent;
            this.lmsLabel1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsLabel1.BorderVisible = false;
            this.lmsLabel1.Font = new System.Drawing.Font("UniversCond", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabel1.ForeColor = System.Drawing.Color.Gray;
            this.lmsLabel1.LMSContextMenu = null;
            this.lmsLabel1.Location = new System.Drawing.Point(25, 325);
            this.lmsLabel1.Name = "lmsLabel1";
            this.lmsLabel1.Size = new System.Drawing.Size(466, 16);
            this.lmsLabel1.TabIndex = 10;
            this.lmsLabel1.Text = "Copyright 1997 - 2011 VelmeTro CMS GmbH, Sample Street 1, D-00000 Sampletown";
            // 
            // lmsCheckBox_Resonant
            // 
            this.lmsCheckBox_Resonant.BackColor = System.Drawing.Color.Transparent;
            this.lmsCheckBox_Resonant.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsCheckBox_Resonant.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lmsCheckBox_Resonant.LMSContextMenu = null;
            this.lmsCheckBox_Resonant.Location = new System.Drawing.Point(78, 352);
            this.lmsCheckBox_Resonant.Name = "lmsCheckBox_Resonant";
            this.lmsCheckBox_Resonant.Size = new System.Drawing.Size(176, 21);
            this.lmsCheckBox_Resonant.TabIndex = 11;
            this.lmsCheckBox_Resonant.Text = "Activate Resonant Scanner";
            this.lmsCheckBox_Resonant.UseVisualStyleBackColor = false;
            this.lmsCheckBox_Resonant.Visible = false;
            // 
            // lmsCheckBox_Hawkeye
            // 
            this.lmsCheckBox_Hawkeye.BackColor = System.Drawing.Color.Transparent;
            this.lmsCheckBox_Hawkeye.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsCheckBox_Hawkeye.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lmsCheckBox_Hawkeye.LMSContextMenu = null;
            this.lmsCheckBox_Hawkeye.Location = new System.Drawing.Point(78, 351);
            this.lmsCheckBox_Hawkeye.Name = "lmsCheckBox_Hawkeye";
            this.lmsCheckBox_Hawkeye.Size = new System.Drawing.Size(176, 21);
            this.lmsCheckBox_Hawkeye.TabIndex = 11;
            this.lmsCheckBox_Hawkeye.Text = "Activate AFC";
            this.lmsCheckBox_Hawkeye.UseVisualStyleBackColor = false;
            this.lmsCheckBox_Hawkeye.Visible = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(390, 230);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(120, 78);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 12;
            this.pictureBox2.TabStop = false;
            // 
            // lmsCheckBox_STED_MP
            // 
            this.lmsCheckBox_STED_MP.BackColor = System.Drawing.Color.Transparent;
            this.lmsCheckBox_STED_MP.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsCheckBox_STED_MP.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lmsCheckBox_STED_MP.LMSContextMenu = null;
            this.lmsCheckBox_STED_MP.Location = new System.Drawing.Point(309, 351);
            this.lmsCheckBox_STED_MP.Name = "lmsCheckBox_STED_MP";
            this.lmsCheckBox_STED_MP.Size = new System.Drawing.Size(95, 21);
            this.lmsCheckBox_STED_MP.TabIndex = 13;
            this.lmsCheckBox_STED_MP.Text = "Activate STED";
            this.lmsCheckBox_STED_MP.UseVisualStyleBackColor = false;
            this.lmsCheckBox_STED_MP.Visible = false;
            // 
            // lmsLabelRemotecare
            // 
            this.lmsLabelRemotecare.BackColor = System.Drawing.Color.Transparent;
            this.lmsLabelRemotecare.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.lmsLabelRemotecare.BorderVisible = false;
            this.lmsLabelRemotecare.Font = new System.Drawing.Font("UniversCond", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabelRemotecare.ForeColor = System.Drawing.Color.Gray;
            this.lmsLabelRemotecare.LMSContextMenu = null;
            this.lmsLabelRemotecare.Location = new System.Drawing.Point(425, 354);
            this.lmsLabelRemotecare.Name = "lmsLabelRemotecare";
            this.lmsLabelRemotecare.Size = new System.Drawing.Size(156, 16);
            this.lmsLabelRemotecare.TabIndex = 10;
            this.lmsLabelRemotecare.Text = "";
            // 
            // FormStartUp
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.ClientSize = new System.Drawing.Size(580, 380);
            this.ControlBox = false;
            this.Controls.Add(this.lmsCheckBox_STED_MP);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.m_LinkLabelMicroscope);
            this.Controls.Add(this.lmsLinkLabel1);
            this.Controls.Add(this.m_ButtonCancel);
            this.Controls.Add(this.lmsCheckBox_Hawkeye);
            this.Controls.Add(this.lmsCheckBox_Resonant);
            this.Controls.Add(this.m_ButtonOK);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lmsLabelRemotecare);
            this.Controls.Add(this.lmsLabel1);
            this.DrawCaptionLine = false;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "FormStartUp";
            this.Resizeable = false;
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "";
            this.UseBackColor = true;
            this.Controls.SetChildIndex(this.lmsLabel1, 0);
            this.Controls.SetChildIndex(this.lmsLabelRemotecare, 0);
            this.Controls.SetChildIndex(this.pictureBox1, 0);
            this.Controls.SetChildIndex(this.m_ButtonOK, 0);
            this.Controls.SetChildIndex(this.lmsCheckBox_Resonant, 0);
            this.Controls.SetChildIndex(this.lmsCheckBox_Hawkeye, 0);
            this.Controls.SetChildIndex(this.m_ButtonCancel, 0);
            this.Controls.SetChildIndex(this.lmsLinkLabel1, 0);
            this.Controls.SetChildIndex(this.m_LinkLabelMicroscope, 0);
            this.Controls.SetChildIndex(this.pictureBox2, 0);
            this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
            this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
            this.Controls.SetChildIndex(this.CloseBtnBox, 0);
            this.Controls.SetChildIndex(this.lmsCheckBox_STED_MP, 0);
            ((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
