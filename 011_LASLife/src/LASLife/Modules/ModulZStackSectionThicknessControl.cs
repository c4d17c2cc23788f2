/*
 * Presents the optical section thickness formula with its inputs, and lets the user edit the
 * emission wavelength and refractive index or send half the thickness to the Z-stack step size.
 * The constructor registers an observer on the pinhole, the objective slot, the microscope
 * refractive index and three section-thickness entries, then builds the child control, sizes the
 * panel and fills the fields. User edits write into the shared subject entries and then call
 * SubjectManager.Update. The observer refreshes the fields through UpdateControls when the section
 * thickness or the microscope refractive index has changed. The observer is disposed together with
 * the panel.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using GUISubject;
using GUISubject.Helper;
using VelmeTro.GUI;
using VelmeTro.SubControls;
using SoftwarePatterns;

namespace LASLife.Modules
{
    public class ModulZStackSectionThicknessControl : LMSControlPanel
    {    
        /// <summary>
        /// Raises OnUpdateObserver through UpdateEvent; it is created and registered in the
        /// constructor and disposed in Dispose.
        /// </summary>
        private IObserver m_Observer;
        private ZStackSectionThicknessControl m_Control;
        private ArrayList m_PointEntryList = new ArrayList();

        public ModulZStackSectionThicknessControl() : base()
		{
            m_Observer = SubjectManager.CreateObserver("ModulZStackSectionThicknessControl");
            m_Observer.UpdateEvent += OnUpdateObserver;

            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAU);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Microscope.SlotPosition);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Microscope.RefractionIndex);
            m_Observer.Register(GUISubject.GUISubjectNode.Instance.SectionThicknessLambdaEM);
            m_Observer.Register(GUISubject.GUISubjectNode.Instance.SectionThickness);
            m_Observer.Register(GUISubject.GUISubjectNode.Instance.SectionThicknessDefraction);
            
            // The child control has to exist before SetSize and UpdateControls run, because both
            // read m_Control.
            InitControl();
            CreateControls();
            SetSize();

            UpdateControls();
		}
        #region initialization & (de)construction

        protected void InitControl()
        {
            this.Text = "Formula of Optical Section Thickness";
            this.Name = "ZStackSectionThicknessControl";
        }

        protected void CreateControls()
        {
            m_Control = new ZStackSectionThicknessControl();
            m_Control.Location = new System.Drawing.Point(10, 25);
            m_Control.lmsTextBoxWavelength.TextSubmitted += new EventHandler(lmsTextBoxWavelength_TextSubmitted);            
            m_Control.m_CheckBox_Refractive.CheckedChanged += new EventHandler(m_CheckBox_Refractive_CheckedChanged);
            m_Control.ButtonSetdZ.Click += new EventHandler(ButtonSetdZ_Click);
            m_Control.lmsTextBoxRefractIndex.TextSubmitted += new EventHandler(lmsTextBoxRefractIndex_TextSubmitted);

            // The text box starts from the section-thickness index. The checkbox is cleared when
            // that index differs from the microscope's. Because CheckedChanged is already wired
            // above, clearing a checked box here runs that handler, which enables the text box and
            // stores its value.
            double refractIndex_Def = (double)GUISubject.GUISubjectNode.Instance.SectionThicknessDefraction.Get();
            double refractIndex_Micro = (double)HWServerConnection.ServerStateNode_Root.Instance.Microscope.RefractionIndex.Get();
            m_Control.lmsTextBoxRefractIndex.Text = refractIndex_Def.ToString();
            if (refractIndex_Def != refractIndex_Micro)
            {
                m_Control.m_CheckBox_Refractive.CheckState = CheckState.Unchecked;
            }

            // ToolTip
            System.Windows.Forms.ToolTip drPlusToolTip = new System.Windows.Forms.ToolTip();
            drPlusToolTip.SetToolTip(m_Control.ButtonSetdZ, "Half-Value dz to Z-Stack control");
            drPlusToolTip.Active = true;

            // Multipoton dedicated visibility
            m_Control.m_CheckBoxMultiphotonExcitation.Visible = ShowMultiphotonExcitation();
            // The click handler is attached only when the checkbox is shown, so a hidden checkbox
            // never changes the formula or the pinhole.
            if(m_Control.m_CheckBoxMultiphotonExcitation.Visible)
            {
                m_Control.m_CheckBoxMultiphotonExcitation.Click += new EventHandler(CheckBoxMultiphotonExcitationClick);
            }

            this.Controls.Add(m_Control);
        }

        /// <summary>
        /// Checking relabels the formula with a 1.5 factor and forces the pinhole to 1 AU, then
        /// refreshes the fields so the pinhole box shows 1. Unchecking only restores the label and
        /// leaves the pinhole unchanged.
        /// </summary>
        private void CheckBoxMultiphotonExcitationClick(object sender, EventArgs e)
        {
            //MP with 2*1.22*lambda*AU is twice smaller for objective lense focusing a PSF. 
            if (m_Control.m_CheckBoxMultiphotonExcitation.Checked)
            {
                m_Control.lmsLabel_Formula.Text = "1.5 * √ ((λ * n / NA² )² + (AU * n * √2 * 1.22 * λ / NA² )² )";

                HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAU.Value = 1;
                m_Observer.Update();

                this.UpdateControls();
            }
            else
            {
                m_Control.lmsLabel_Formula.Text = "√ ((λ * n / NA² )² + (AU * n * √2 * 1.22 * λ / NA² )² )";
            }

        }

        private bool ShowMultiphotonExcitation()
        {
            // True only when at least one detection unit passes the "NDD" filter and the
            // MPDedicated flag is set.
            return DetectorHelper.GetFilteredDetectionUnits("NDD").Count > 0 && GUISubjectNode.Instance.MPDedicated.Value;
        }

        /// <summary>
        /// Event handler for Refraction index text box
        /// </summary>
        private void lmsTextBoxRefractIndex_TextSubmitted(object sender, EventArgs e)
        {
            try
            {
                double refrectIndex = Convert.ToDouble(m_Control.lmsTextBoxRefractIndex.Text);
                GUISubject.GUISubjectNode.Instance.SectionThicknessDefraction.Set(refrectIndex);

                SoftwarePatterns.SubjectManager.Update();
            }
            catch (Exception exp)
            {
                DebugSystem.Trace(exp.ToString());
                m_Control.lmsTextBoxRefractIndex.ShowValidationMessage
                    ("Sorry, this is not a valid number.");
            }
        }

        /// <summary>
        /// Checked means the microscope's refractive index is used and the text box is locked.
        /// Unchecked means the index is read back from the text box. In both cases
        /// SubjectManager.Update then notifies the observers.
        /// </summary>
        void m_CheckBox_Refractive_CheckedChanged(object sender, EventArgs e)
        {
            if (m_Control.m_CheckBox_Refractive.CheckState == CheckState.Checked)
            {
                m_Control.lmsTextBoxRefractIndex.Enabled = false;
                double relractIndex = (double)HWServerConnection.ServerStateNode_Root.Instance.Microscope.RefractionIndex.Get();
                GUISubject.GUISubjectNode.Instance.SectionThicknessDefraction.Set(relractIndex);
            }
            else
            {
                m_Control.lmsTextBoxRefractIndex.Enabled = true;
                double refractIndexText = Convert.ToDouble(m_Control.lmsTextBoxRefractIndex.Text);
                GUISubject.GUISubjectNode.Instance.SectionThicknessDefraction.Set(refractIndexText);
            }

            SoftwarePatterns.SubjectManager.Update();
        }
        
        void ButtonSetdZ_Click( object sender, EventArgs e)
        {
            // Half of the section thickness is divided by 10^6 to give the Z-stack step size; for
            // example, a thickness of 1.2 gives 1.2 / 2 / 1000000 = 6e-7.
            double dzValue = (double)GUISubject.GUISubjectNode.Instance.SectionThickness.Get();
            HWServerConnection.ServerStateNode_Root.Instance.Acquire.ZStackInfo.StepSize.Set(dzValue / 2 / Math.Pow(10, 6));
            m_Observer.Update();
        }

        /// <summary>
        /// Event handler wavelength
        /// </summary>
        private void lmsTextBoxWavelength_TextSubmitted(object sender, EventArgs e)
        {
            try
            {
                // The text box works in thousandths of the stored value: entering 520 stores 0.52,
                // and UpdateControls multiplies by 1000 to show 520 again.
                double wvalue = Convert.ToDouble(m_Control.lmsTextBoxWavelength.Text);
                double LambaEm = (float)wvalue / 1000;

                GUISubject.GUISubjectNode.Instance.SectionThicknessLambdaEM.Set(LambaEm);
                SoftwarePatterns.SubjectManager.Update();
            }
            catch (Exception exp)
            {
                DebugSystem.Trace(exp.ToString());
                System.Console.WriteLine("Exception :" + exp.Message);
                m_Control.lmsTextBoxWavelength.ShowValidationMessage
                    ("Sorry, this is not a valid number.");
                
                return;
            }
        }

        /// <summary>
        /// When the Control box is resized we adjust the size of the Control, 
        /// using the value of attribute m_Control.Width.
        /// </summary>
        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            // The size is left unchanged while m_bDoAnimation is set.
            if (!m_bDoAnimation)
                SetSize();
        }

        /// <summary>
        /// Set the size of the module according to the position of the control.
        /// </summary>
        private void SetSize()
        {
            // Re-pins the control at (10, 25), so the 20 added to its width leaves a 10-pixel
            // margin on each side.
            m_Control.Location = new System.Drawing.Point(10, 25);

            Width = m_Control.Width + 20;
            // The height follows the control only when the panel is maximized, ending 8 pixels
            // below it; a control bottom of 300 gives a height of 308.
            if ((Height != m_Control.Bottom + 8) && (PanelState == ControlPanelState.Maximized)) 
                Height = m_Control.Bottom + 8;
        }

        /// <summary>
        /// Method which observer the control.
        /// </summary>
        /// <param name="sender"></param>
        private void OnUpdateObserver(System.Object sender, EventArgs e)
        {         
            // Only these two entries lead to UpdateControls; changes to the other registered
            // entries, such as the pinhole or the wavelength, are not acted on here.
            if (m_Observer.HasEntryChanged(GUISubject.GUISubjectNode.Instance.SectionThickness))
            {
                UpdateControls();
            }

            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Microscope.RefractionIndex))
            {
                UpdateControls();
            }
        }

        /// <summary>
        /// Method which updates the control.
        /// </summary>
        protected void UpdateControls()
        {
            // If reading or casting any entry fails, the error is traced and the fields already
            // written keep their new text.
            try
            {
                double penAU = (double)HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.PinholeAU.Get();

                // SlotPosition is used as the index of the current objective in ObjectiveList.
                uint Index = (uint)HWServerConnection.ServerStateNode_Root.Instance.Microscope.SlotPosition.Get();

                double refraction = (double)GUISubject.GUISubjectNode.Instance.SectionThicknessDefraction.Get();
                double dziValue = (double)GUISubject.GUISubjectNode.Instance.SectionThickness.Get();
                double dlambdaEm = (double)GUISubject.GUISubjectNode.Instance.SectionThicknessLambdaEM.Get();

                
                HWServerConnection.ServerStateNode_ObjectiveList objList =
                HWServerConnection.ServerStateNode_Root.Instance.Microscope.ObjectiveList;

                // When the slot index is outside the objective list, NA stays at 1 and is shown as
                // 1.
                double NAValue = 1; // minimum NA

                if (Index >= 0 && Index < objList.Count)
                {
                    HWServerConnection.ServerStateNode_ObjectiveInfo objInfo;
                    objInfo = (HWServerConnection.ServerStateNode_ObjectiveInfo)objList[(int)Index];
                    NAValue = (double)objInfo.NumericalAperture.Value;
                }
                // The section thickness and refractive index are shown to three decimals and the
                // pinhole to two. The wavelength is scaled by 1000, so 0.52 is shown as 520.
                double Rounded = Math.Round((double)dziValue, 3);

                m_Control.lmsTextBox_dZPH.Text = Rounded.ToString();
                m_Control.lmsTextBoxNA.Text = NAValue.ToString();
                Rounded = Math.Round((double)refraction, 3);
                m_Control.lmsTextBoxRefractIndex.Text = Rounded.ToString();
                Rounded = Math.Round((double)penAU, 2);
                m_Control.lmsTextBoxPH.Text = Rounded.ToString();
                m_Control.lmsTextBoxWavelength.Text = (dlambdaEm * 1000).ToString();
            }
            catch (Exception e)
            {
                DebugSystem.Trace(e.ToString());
            }
        }

        /// <summary>
        /// Cleaning up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // The observer is released after the base cleanup has run.
            if (m_Observer != null)
            {
                m_Observer.Dispose();
            }
        }

        #endregion initialization & (de)construction
    }
}
