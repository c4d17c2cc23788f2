namespace LASLife.Modules
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using VelmeTro.GUI;
    using VelmeTro.General;

	/// <summary>
	/// Panel that displays a help text.
	/// </summary>
	public class ModuleHelpText : LMSControlPanel
	{
		private LMSLabel lmsLabel1;

		public ModuleHelpText()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not when called from
			// the finalizer.
			if( disposing && components != null ) {
				components.Dispose();
			}
			// Runs in both cases so the base panel and its child controls, including the label,
			// are always released.
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.lmsLabel1 = new VelmeTro.GUI.LMSLabel();
            this.SuspendLayout();
            // 
            // lmsLabel1
            // 
            this.lmsLabel1.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabel1.LMSContextMenu = null;
            this.lmsLabel1.Location = new System.Drawing.Point(16, 34);
            this.lmsLabel1.Name = "lmsLabel1";
            this.lmsLabel1.Size = new System.Drawing.Size(338, 64);
            this.lmsLabel1.TabIndex = 0;
            this.lmsLabel1.Click += new System.EventHandler(this.lmsLabel1_Click);
            // 
            // ModuleHelpText
            // 
            this.Controls.Add(this.lmsLabel1);
            this.Name = "ModuleHelpText";
            this.Size = new System.Drawing.Size(368, 112);
            this.ResumeLayout(false);

		}

		#endregion

        /// <summary>
        /// Write-only: the text is kept only in the label, so callers cannot read it back through
        /// this property.
        /// </summary>
        public string HelpText
        {
            set
            {
                lmsLabel1.Text = value;
            }
        }

        private void lmsLabel1_Click(object sender, System.EventArgs e)
        {
        
        }
    }
}
