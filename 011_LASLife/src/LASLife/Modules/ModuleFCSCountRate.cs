/*
 * Shows live count rates for two channels in a control panel. The constructor registers an
 * observer on four hardware-server state entries, and any update from them refreshes all four
 * value labels together. Counts per second appear as grouped whole numbers and counts per molecule
 * with two decimals.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;

namespace LASLife.Modules
{   
    // <summary>
    // Count rate monitor for FCS signals
    // </summary>    
    public class ModuleFCSCountRate : LMSControlPanel
    {
        private LMSLabel lmsLabelChan1;
        private LMSLabel lmsLabelChan2;
        private LMSLabel lmsLabel1;
        private LMSLabel lmsLabel2;
        private LMSLabel LabelChan1Second;
        private LMSLabel LabelChan2Second;
        private LMSLabel LabelChan1Molecule;
        private LMSLabel LabelChan2Molecule;
        

        /// <summary>
        /// Held for the panel's lifetime. Dispose releases it and clears the field, so a repeated
        /// Dispose skips it.
        /// </summary>
        private SoftwarePatterns.IObserver m_Observer ;
        public ModuleFCSCountRate()
        {
            this.LinkHelp("DLG_smd_fcs_setup_fcs_count_rate_monitor.html");
            m_Observer = SoftwarePatterns.SubjectManager.CreateObserver("ModuleFCSCountRate");
            m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(m_Observer_UpdateEvent);

            //register with relevant subject entries
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CountsPerMolecule);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CountsPerSecond);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CountsPerMolecule2Chan);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CountsPerSecond2Chan);

            // The labels are created here, and UpdateCountsDisplay writes to them, so the first
            // refresh must come after this call.
            InitializeComponent();
            UpdateCountsDisplay();
            InitModule();
        }


        protected override void Dispose( bool disposing )
        {
            if (m_Observer != null)
            {

                m_Observer.Dispose();
                m_Observer = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The source is ignored. A change in any one registered entry rewrites all four labels.
        /// </summary>
        private void m_Observer_UpdateEvent(object source, EventArgs e)
        {
            UpdateCountsDisplay();
        }

        private void InitModule()
        {            
            this.Text = "Count Rate Monitor";
        }


        private void UpdateCountsDisplay()
        {
            try
            {
                // "#,0" rounds to a whole number with group separators: in en-US formatting,
                // 12345.6 gives "12,346". The molecule rows use "#,0.00", so 1234.567 gives
                // "1,234.57".
                LabelChan1Second.Text = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CountsPerSecond.Value.ToString("#,0");
                LabelChan2Second.Text = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CountsPerSecond2Chan.Value.ToString("#,0");

                LabelChan1Molecule.Text = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CountsPerMolecule.Value.ToString("#,0.00");
                LabelChan2Molecule.Text = HWServerConnection.ServerStateNode_Root.Instance.Acquire.FCS.FCS_OblaVio.CountsPerMolecule2Chan.Value.ToString("#,0.00");

            }
            catch (System.Exception e)
            {

                // A failure reading or formatting any value is traced and reported. Labels set
                // before the failure keep their new text, and the rest keep their old text.
                SoftwarePatterns.DebugTracer dt = new SoftwarePatterns.DebugTracer();
                dt.WriteLine(e.Message);
                dt.Trace();

                RALVONOMessageBox.Show("Initialization of FCS \"Count Rate Monitor\" failed");
            }

        }


        private void InitializeComponent()
        {
            this.lmsLabelChan1 = new VelmeTro.GUI.LMSLabel();
            this.lmsLabelChan2 = new VelmeTro.GUI.LMSLabel();
            this.lmsLabel1 = new VelmeTro.GUI.LMSLabel();
            this.lmsLabel2 = new VelmeTro.GUI.LMSLabel();
            this.LabelChan1Second = new VelmeTro.GUI.LMSLabel();
            this.LabelChan2Second = new VelmeTro.GUI.LMSLabel();
            this.LabelChan1Molecule = new VelmeTro.GUI.LMSLabel();
            this.LabelChan2Molecule = new VelmeTro.GUI.LMSLabel();
            this.SuspendLayout();
            // 
            // lmsLabelChan1
            // 
            this.lmsLabelChan1.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabelChan1.LMSContextMenu = null;
            this.lmsLabelChan1.Location = new System.Drawing.Point(111, 30);
            this.lmsLabelChan1.Name = "lmsLabelChan1";
            this.lmsLabelChan1.Size = new System.Drawing.Size(79, 13);
            this.lmsLabelChan1.TabIndex = 0;
            this.lmsLabelChan1.Text = "Channel A";
            this.lmsLabelChan1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lmsLabelChan2
            // 
            this.lmsLabelChan2.Font = new System.Drawing.Font("UniversCond", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmsLabelChan2.LMSContextMenu = null;
            this.lmsLabelChan2.Location = new System.Drawing.Point(202, 30);
            this.lmsLabelChan2.Name = "lmsLabelChan2";
            this.lmsLabelChan2.Size = new System.Drawing.Size(79, 13);
            this.lmsLabelChan2.TabIndex = 1;
            this.lmsLabelChan2.Text = "Channel B";
            this.lmsLabelChan2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lmsLabel1
            // 
            this.lmsLabel1.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabel1.LMSContextMenu = null;
            this.lmsLabel1.Location = new System.Drawing.Point(5, 49);
            this.lmsLabel1.Name = "lmsLabel1";
            this.lmsLabel1.Size = new System.Drawing.Size(100, 20);
            this.lmsLabel1.TabIndex = 4;
            this.lmsLabel1.Text = "Counts per Second";
            this.lmsLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lmsLabel2
            // 
            this.lmsLabel2.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabel2.LMSContextMenu = null;
            this.lmsLabel2.Location = new System.Drawing.Point(5, 86);
            this.lmsLabel2.Name = "lmsLabel2";
            this.lmsLabel2.Size = new System.Drawing.Size(100, 20);
            this.lmsLabel2.TabIndex = 7;
            this.lmsLabel2.Text = "Counts per molecule ";
            this.lmsLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelChan1Second
            // 
            this.LabelChan1Second.Font = new System.Drawing.Font("UniversCond", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelChan1Second.LMSContextMenu = null;
            this.LabelChan1Second.Location = new System.Drawing.Point(111, 47);
            this.LabelChan1Second.Name = "LabelChan1Second";
            this.LabelChan1Second.Size = new System.Drawing.Size(79, 23);
            this.LabelChan1Second.TabIndex = 8;
            this.LabelChan1Second.Text = "0";
            this.LabelChan1Second.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LabelChan2Second
            // 
            this.LabelChan2Second.Font = new System.Drawing.Font("UniversCond", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelChan2Second.LMSContextMenu = null;
            this.LabelChan2Second.Location = new System.Drawing.Point(198, 47);
            this.LabelChan2Second.Name = "LabelChan2Second";
            this.LabelChan2Second.Size = new System.Drawing.Size(79, 23);
            this.LabelChan2Second.TabIndex = 9;
            this.LabelChan2Second.Text = "0";
            this.LabelChan2Second.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LabelChan1Molecule
            // 
            this.LabelChan1Molecule.Font = new System.Drawing.Font("UniversCond", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelChan1Molecule.LMSContextMenu = null;
            this.LabelChan1Molecule.Location = new System.Drawing.Point(111, 83);
            this.LabelChan1Molecule.Name = "LabelChan1Molecule";
            this.LabelChan1Molecule.Size = new System.Drawing.Size(79, 23);
            this.LabelChan1Molecule.TabIndex = 10;
            this.LabelChan1Molecule.Text = "0";
            this.LabelChan1Molecule.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LabelChan2Molecule
            // 
            this.LabelChan2Molecule.Font = new System.Drawing.Font("UniversCond", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelChan2Molecule.LMSContextMenu = null;
            this.LabelChan2Molecule.Location = new System.Drawing.Point(198, 83);
            this.LabelChan2Molecule.Name = "LabelChan2Molecule";
            this.LabelChan2Molecule.Size = new System.Drawing.Size(79, 23);
            this.LabelChan2Molecule.TabIndex = 11;
            this.LabelChan2Molecule.Text = "0";
            this.LabelChan2Molecule.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ModuleFCSCountRate
            // 
            this.Controls.Add(this.LabelChan2Molecule);
            this.Controls.Add(this.LabelChan1Molecule);
            this.Controls.Add(this.LabelChan2Second);
            this.Controls.Add(this.LabelChan1Second);
            this.Controls.Add(this.lmsLabel2);
            this.Controls.Add(this.lmsLabel1);
            this.Controls.Add(this.lmsLabelChan2);
            this.Controls.Add(this.lmsLabelChan1);
            this.Name = "ModuleFCSCountRate";
            this.Size = new System.Drawing.Size(300, 132);
            this.ResumeLayout(false);

        }


    }
}
