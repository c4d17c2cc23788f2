// FWHM entry

using System;
using System.Drawing;
using System.Windows.Forms;
using GUISubject;
using VelmeTro.GUI;
using SoftwarePatterns;
using ResLibrary;

namespace LASLife.Modules
{
    /// <summary>
    /// Collapsible panel that edits the STED PSF generator's FWHM and PSF type and keeps them in
    /// step with a shared subject entry. User edits are written into the entry, and observer
    /// updates from the entry are written back into the controls.
    /// </summary>
    public class ModuleSTEDPSFGenerator: LMSControlPanel
    {
        private LMSNumericUpDown m_NumericUpDownFWHM;
        private LMSNumericUpDown m_NumericUpDownLambda;
        private LMSLabel m_LabelLambda;
        private LMSLabel m_LabelFWHM;
        private LMSLabel m_LabelFWHM_NM;
        protected LMSComboBox m_ComboBoxPSFType;
        public System.Windows.Forms.CheckBox m_CheckBoxCorrection;
        /// <summary>
        /// Converts between the stored FWHM in meters and the displayed nanometres: 5e-8 is shown
        /// as 50, and 50 entered is stored as 5e-8.
        /// </summary>
        private static double NanoFactor = 1000000000;
        private ITSubjectEntry<ImageProcessing.STEDPSFGenerator.ParameterSet> m_EntrySTEDPSFGeneratorParams;
        private IObserver m_Observer;

        /// <summary>
        /// The observer is created, hooked to OnUpdateObserver and registered on the given entry.
        /// Only then does InitControl build the controls from the entry's current values.
        /// </summary>
        public ModuleSTEDPSFGenerator(ITSubjectEntry<ImageProcessing.STEDPSFGenerator.ParameterSet> STEDPSFGeneratorFilterParameterSet)
        {
            m_EntrySTEDPSFGeneratorParams = STEDPSFGeneratorFilterParameterSet;

            m_Observer = SubjectManager.CreateObserver("ModuleSTEDPSFGenerator");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.Register(m_EntrySTEDPSFGeneratorParams);

            InitControl();

        }

        protected override void Dispose(bool disposing)
        {
            // The observer is disposed on both the disposing and the finalizer paths. The
            // components container is disposed only when disposing.
            if (m_Observer != null)
                m_Observer.Dispose();

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        protected void InitControl()
        {
            // Reads the current parameter set once, to seed the FWHM and PSF type controls.
            ImageProcessing.STEDPSFGenerator.ParameterSet Lambda = (ImageProcessing.STEDPSFGenerator.ParameterSet)m_EntrySTEDPSFGeneratorParams.Get();

            this.m_NumericUpDownLambda = new LMSNumericUpDown();
            this.m_NumericUpDownFWHM = new LMSNumericUpDown();

            this.m_LabelLambda = new VelmeTro.GUI.LMSLabel();
            this.m_LabelFWHM = new VelmeTro.GUI.LMSLabel();
            this.m_LabelFWHM_NM = new VelmeTro.GUI.LMSLabel();

            this.m_CheckBoxCorrection = new LMSCheckBox();
            this.m_ComboBoxPSFType = new LMSComboBox();

            this.PanelState = VelmeTro.GUI.ControlPanelState.Expanded;
            this.PanelStyle = VelmeTro.GUI.ControlPanelStyle.WithCollapsButton;
            this.Size = new System.Drawing.Size(464, 90);
            this.Text = ResObj.Instance.GetString("ID_Process_STEDPSFGenerator");
            this.Name = "ModuleSTEDPSFGenerator";

            this.Controls.Add(this.m_CheckBoxCorrection);
            this.Controls.Add(this.m_NumericUpDownLambda);
            this.Controls.Add(this.m_NumericUpDownFWHM);
            this.Controls.Add(this.m_LabelFWHM);
            this.Controls.Add(this.m_LabelFWHM_NM);
            this.Controls.Add(this.m_ComboBoxPSFType);
            this.Controls.Add(this.m_LabelLambda);
            this.m_CheckBoxCorrection.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)),
                                                                         ((System.Byte)(211)), ((System.Byte)(204)));
            this.m_CheckBoxCorrection.Font = new System.Drawing.Font("UniversCond", 8F);
            this.m_CheckBoxCorrection.ForeColor = System.Drawing.Color.Black;
            this.m_CheckBoxCorrection.Location = new System.Drawing.Point(336, 40);
            this.m_CheckBoxCorrection.Name = "m_CheckBoxCorrection";
            this.m_CheckBoxCorrection.Size = new System.Drawing.Size(120, 21);
            this.m_CheckBoxCorrection.TabIndex = 2;
            this.m_CheckBoxCorrection.Text = ResObj.Instance.GetString("ID_ModuleSTEDPSFGenerator_Apply");
            this.m_CheckBoxCorrection.Checked = false;
            this.m_CheckBoxCorrection.CheckedChanged += new System.EventHandler(this.OnCheckBoxCorrection_CheckedChanged);
            // The checkbox is added to the panel but kept hidden.
            this.m_CheckBoxCorrection.Visible = false;

            // 
            // m_NumericUpDownFWHM
            // 
            this.m_NumericUpDownFWHM.DecimalPlaces = 0;
            this.m_NumericUpDownFWHM.Hexadecimal = false;
            this.m_NumericUpDownFWHM.Increment = 1;
            this.m_NumericUpDownFWHM.InterceptArrowKeys = false;
            this.m_NumericUpDownFWHM.LMSContextMenu = null;
            this.m_NumericUpDownFWHM.Location = new System.Drawing.Point(64, 40);
            this.m_NumericUpDownFWHM.Maximum = 100000;
            this.m_NumericUpDownFWHM.Minimum = 1;
            this.m_NumericUpDownFWHM.Name = "m_NumericUpDownFWHM";
            this.m_NumericUpDownFWHM.ReadOnly = false;
            this.m_NumericUpDownFWHM.Size = new System.Drawing.Size(64, 23);
            this.m_NumericUpDownFWHM.TabIndex = 3;
            this.m_NumericUpDownFWHM.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_NumericUpDownFWHM.ThousandsSeparator = false;
            this.m_NumericUpDownFWHM.Value = 0;
            // This handler is attached before the stored FWHM is assigned below. Any change event
            // raised by that assignment therefore writes the same value back into the entry.
            this.m_NumericUpDownFWHM.ValueChanged += new System.EventHandler(this.OnNumericUpDownRI_ValueChanged);
            this.m_NumericUpDownFWHM.Visible = true;

            // A DMException from looking up the selected experiment element is traced and
            // swallowed, so panel setup continues either way.
            try
            {
                GUISubject.DataManager.Instance.Factory.GetElement((int)GUISubject.ExpTreeSubjectNode.Instance.
                SelectedElementID.Get());
            }
            catch (TaldeVel.DMException e)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(e);
                tracer.Trace();
            }

            // Shows the stored FWHM in whole nanometres, since DecimalPlaces is 0.
            this.m_NumericUpDownFWHM.Value = (decimal)(NanoFactor * Lambda.FWHM);

            // 
            // m_LabelFWHM
            // 
            this.m_LabelFWHM.Font = new System.Drawing.Font("UniversCond", 8F);
            this.m_LabelFWHM.LMSContextMenu = null;
            this.m_LabelFWHM.Location = new System.Drawing.Point(16, 40);
            this.m_LabelFWHM.Name = "m_LabelFWHM";
            this.m_LabelFWHM.Size = new System.Drawing.Size(64, 23);
            this.m_LabelFWHM.TabIndex = 4;
            this.m_LabelFWHM.Text = ResObj.Instance.GetString("ID_ModuleSTEDPSFGenerator_FWHM");
            this.m_LabelFWHM.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // 
            // m_LabelFWHM_NM
            // 
            this.m_LabelFWHM_NM.Font = new System.Drawing.Font("UniversCond", 8F);
            this.m_LabelFWHM_NM.LMSContextMenu = null;
            this.m_LabelFWHM_NM.Location = new System.Drawing.Point(130, 40);
            this.m_LabelFWHM_NM.Name = "m_LabelFWHM_NM";
            this.m_LabelFWHM_NM.Size = new System.Drawing.Size(64, 23);
            this.m_LabelFWHM_NM.TabIndex = 4;
            this.m_LabelFWHM_NM.Text = "nm";
            this.m_LabelFWHM_NM.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // PSF Type
            //
            this.m_ComboBoxPSFType.Name = "m_ComboBoxPSFType";
            this.m_ComboBoxPSFType.ReadOnly = true;
            // The handler is attached before SelectedIndex is set below, so a change event there
            // stores that type back into the entry.
            this.m_ComboBoxPSFType.SelectedIndexChanged += new System.EventHandler(this.m_ComboBoxPSFType_SelectedIndexChanged);
            this.m_ComboBoxPSFType.Location = new System.Drawing.Point(220, 40);
            this.m_ComboBoxPSFType.Size = new System.Drawing.Size(150, 100);
            this.m_ComboBoxPSFType.Items.Clear();
            this.m_ComboBoxPSFType.Items.Add("Lorentz");
            this.m_ComboBoxPSFType.Items.Add("Gauss");
            // Index 0 is Lorentz and index 1 is Gauss. Any type other than Lorentz maps to index
            // 1.
            this.m_ComboBoxPSFType.SelectedIndex = (Lambda.Type == ImageProcessing.ESTEDPSFGenType.Lorentz) ? 0 : 1;

            // 
            // m_NumericUpDownLambda
            // 
            this.m_NumericUpDownLambda.DecimalPlaces = 0;
            this.m_NumericUpDownLambda.Hexadecimal = false;
            this.m_NumericUpDownLambda.Increment = 1;
            this.m_NumericUpDownLambda.InterceptArrowKeys = false;
            this.m_NumericUpDownLambda.LMSContextMenu = null;
            this.m_NumericUpDownLambda.Location = new System.Drawing.Point(120, 40);
            // The wavelength field and its label are built with fixed limits of 300..900 but stay
            // hidden. No handler connects them to the parameters.
            this.m_NumericUpDownLambda.Maximum = 900;
            this.m_NumericUpDownLambda.Minimum = 300;
            this.m_NumericUpDownLambda.Name = "m_NumericUpDownLambda";
            this.m_NumericUpDownLambda.ReadOnly = false;
            this.m_NumericUpDownLambda.Size = new System.Drawing.Size(48, 23);
            this.m_NumericUpDownLambda.TabIndex = 5;
            this.m_NumericUpDownLambda.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_NumericUpDownLambda.ThousandsSeparator = false;
            this.m_NumericUpDownLambda.Value = 666;
            this.m_NumericUpDownLambda.Visible = false;
            // 
            // m_LabelLambda
            // 
            this.m_LabelLambda.Font = new System.Drawing.Font("UniversCond", 8F);
            this.m_LabelLambda.LMSContextMenu = null;
            this.m_LabelLambda.Location = new System.Drawing.Point(168, 40);
            this.m_LabelLambda.Name = "m_LabelLambda";
            this.m_LabelLambda.Size = new System.Drawing.Size(64, 23);
            this.m_LabelLambda.TabIndex = 6;
            this.m_LabelLambda.Text = ResObj.Instance.GetString("ID_ModuleSTEDPSFGenerator_Lambda");
            this.m_LabelLambda.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_LabelLambda.Visible = false;
            ResumeLayout(false);
        }

        private void m_ComboBoxPSFType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Reads the entry, replaces only Type and stores the set back, so FWHM keeps its
            // stored value. SubjectManager.Update is then called with this panel's observer.
            m_NumericUpDownFWHM.Update();
            ImageProcessing.STEDPSFGenerator.ParameterSet Lambda = (ImageProcessing.STEDPSFGenerator.ParameterSet)m_EntrySTEDPSFGeneratorParams.Get();
            Lambda.Type = ( (m_ComboBoxPSFType.SelectedIndex == 0) ? ImageProcessing.ESTEDPSFGenType.Lorentz : ImageProcessing.ESTEDPSFGenType.Gauss);
            m_EntrySTEDPSFGeneratorParams.Set(Lambda);
            SubjectManager.Update(m_Observer);
        }


        private void OnNumericUpDownRI_ValueChanged(object sender, System.EventArgs e)
        {
            m_NumericUpDownFWHM.Update();
            ImageProcessing.STEDPSFGenerator.ParameterSet Lambda = (ImageProcessing.STEDPSFGenerator.ParameterSet)m_EntrySTEDPSFGeneratorParams.Get();
            // Converts the displayed nanometres back to meters: 120 becomes 1.2e-7.
            Lambda.FWHM = (double)m_NumericUpDownFWHM.Value / NanoFactor;
            m_EntrySTEDPSFGeneratorParams.Set(Lambda);
            SubjectManager.Update(m_Observer);
        }

        private void OnCheckBoxCorrection_CheckedChanged(object sender, System.EventArgs e)
        {
        }

        protected void OnUpdateObserver(object sender, System.EventArgs e)
        {
            // Acts only when this panel's entry changed, then refreshes both controls. Where the
            // new values differ from those shown, these assignments raise the controls' change
            // handlers, which write the same values back to the entry.
            if (m_Observer.HasEntryChanged(m_EntrySTEDPSFGeneratorParams))
            {
                ImageProcessing.STEDPSFGenerator.ParameterSet Lambda = (ImageProcessing.STEDPSFGenerator.ParameterSet)m_EntrySTEDPSFGeneratorParams.Get();

                m_NumericUpDownFWHM.Value = (decimal)(NanoFactor * Lambda.FWHM);
                m_ComboBoxPSFType.SelectedIndex = (Lambda.Type == ImageProcessing.ESTEDPSFGenType.Lorentz) ? 0 : 1;
            }
        }
    }
}
