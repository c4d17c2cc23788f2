/*
 * Builds a fixed-layout panel of numeric inputs, labels and a check box that edit a ParameterSet
 * held in a shared subject entry. The constructor stores the entry, registers an observer on it
 * and then builds the controls in InitControl. InitControl may also take the refractive index from
 * the image currently selected in the experiment tree. Each change handler reads the ParameterSet
 * from the entry, overwrites one field, stores it back with Set and calls SubjectManager.Update
 * with this module's observer. In the other direction, OnUpdateObserver copies the entry's fields
 * into the controls when the observer reports that the entry changed.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;

using TaldeVel;
using GUISubject;
using CommonDataStructures;
using static ImageProcessing.PSFGenerator;

using SoftwarePatterns;
using System.Diagnostics;

#endregion

namespace LASLife.Modules
{

    /// <summary>
    /// Module on the main physic application GUI index card for the PSF generator
    /// </summary>
    /// 
    /// <pseudocode>
    ///
    /// Set member GUI components to the according values
    ///
    /// </pseudocode>
    /// 
    public class ModulePSFGenerator : LMSControlPanel
    {

        /// <summary>
        /// InitControl hides the width and NA inputs and their labels, though their handlers stay
        /// attached. Lambda and NA share one position, as do Width and RI, so only one of each pair
        /// is seen.
        /// </summary>
        LMSNumericUpDown m_NumericUpDownCorrection;
        LMSNumericUpDown m_NumericUpDownLambda;
        LMSNumericUpDown m_NumericUpDownRI;
        LMSNumericUpDown m_NumericUpDownWidth;
        LMSNumericUpDown m_NumericUpDownNA;

        LMSLabel m_LabelCorrection;
        LMSLabel m_LabelLambda;
        LMSLabel m_LabelRI;
        LMSLabel m_LabelWidth;
        LMSLabel m_LabelNA;

        /// <summary>
        /// Checking this box enables the correction input and sets ApplyCorrection in the entry. It
        /// is public, so outside code can set Checked, and a change there runs the same handler.
        /// </summary>
        public CheckBox m_CheckBoxCorrection;

        /// <summary>
        /// Shared entry holding the parameter set; every handler here reads and rewrites it, and
        /// m_Observer watches it for outside changes.
        /// </summary>
        private ITSubjectEntry<ParameterSet> m_EntryPSFGeneratorParams;
        private IObserver m_Observer;

 
        public ModulePSFGenerator(ITSubjectEntry<ParameterSet> PSFGeneratorFilterParameterSet)
        {
            m_EntryPSFGeneratorParams = PSFGeneratorFilterParameterSet;

            // The observer is created and registered before InitControl runs, because
            // InitControl's refractive index assignment can already reach a handler that calls
            // SubjectManager.Update with this observer.
            m_Observer = SubjectManager.CreateObserver("ModulePSFGenerator");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.Register(m_EntryPSFGeneratorParams);

            InitControl();          
            
        
        }



        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        ///   true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // The observer is released whether or not disposing is true; the designer components
            // and the base panel follow.
            if (m_Observer != null)
            {
                m_Observer.Dispose();
            }

    	    if (disposing && (components != null)) 
	        {
		        components.Dispose();
	        }
	                    				                        
	        base.Dispose(disposing);
	        
   	    }

        /// <summary>
        /// Initializes the control
        /// </summary>
        protected void InitControl()
        {
            // Read once here; InitControl uses it only to hold the refractive index taken from a
            // selected image.
            ParameterSet PSFParams = (ParameterSet) m_EntryPSFGeneratorParams.Get();
            
            m_NumericUpDownCorrection = new LMSNumericUpDown();
            m_NumericUpDownLambda = new LMSNumericUpDown();
            m_NumericUpDownRI = new LMSNumericUpDown();
            m_NumericUpDownWidth = new LMSNumericUpDown();
            m_NumericUpDownNA = new LMSNumericUpDown();

            m_LabelCorrection = new LMSLabel();
            m_LabelLambda = new LMSLabel();
            m_LabelRI = new LMSLabel();
            m_LabelWidth = new LMSLabel();
            m_LabelNA = new LMSLabel();

            m_CheckBoxCorrection = new LMSCheckBox();
            

            // LMSControlPanel

            this.PanelState = ControlPanelState.Expanded;
            // The 464 x 90 panel holds a single row of controls at y = 40, ordered left to right
            // by their Location values.
            this.PanelStyle = ControlPanelStyle.Container;
            this.Size = new System.Drawing.Size(464,90);
            this.Text = ResLibrary.ResObj.Instance.GetString("ID_Process_PSFGenerator");
            this.Name = "ModulePSFGenerator";
            this.Controls.Add(m_CheckBoxCorrection);
            this.Controls.Add(m_NumericUpDownCorrection);
            this.Controls.Add(m_NumericUpDownLambda);
            this.Controls.Add(m_NumericUpDownRI);
            this.Controls.Add(m_NumericUpDownWidth);
            this.Controls.Add(m_NumericUpDownNA);
            this.Controls.Add(m_LabelCorrection);
            this.Controls.Add(m_LabelWidth);
            this.Controls.Add(m_LabelRI);
            this.Controls.Add(m_LabelLambda);
            this.Controls.Add(m_LabelNA);




            // LMSCheckBox
            m_CheckBoxCorrection.BackColor = Color.FromArgb(212, 211, 204);
            m_CheckBoxCorrection.Font = new Font("UniversCond", 8.0F);
            m_CheckBoxCorrection.ForeColor = Color.Black;
            m_CheckBoxCorrection.Location = new Point(336, 40);
            m_CheckBoxCorrection.Name = "m_CheckBoxCorrection";
            m_CheckBoxCorrection.Size = new Size(120, 21);
            m_CheckBoxCorrection.TabIndex = 2;
            m_CheckBoxCorrection.Text = ResLibrary.ResObj.Instance.GetString("ID_ModulePSFGenerator_Apply");
            m_CheckBoxCorrection.Checked = false;

            // Attached after Checked is set to false, so the initial state does not write to the
            // entry.
            m_CheckBoxCorrection.CheckedChanged += OnCheckBoxCorrection_CheckedChanged;

            // LMSNumericUpDownWidth

            m_NumericUpDownWidth.DecimalPlaces = 0;
            m_NumericUpDownWidth.Hexadecimal = false;
            // Decimal(int[]) takes the low, middle and high words plus a flags word. With flags 0
            // these are plain integers, so the width steps 64, 128, 192, 256.
            m_NumericUpDownWidth.Increment = new Decimal(new Int32[] { 64, 0, 0, 0 });
            m_NumericUpDownWidth.InterceptArrowKeys = false;
            m_NumericUpDownWidth.LMSContextMenu = null;
            m_NumericUpDownWidth.Location = new System.Drawing.Point(16, 40);
            m_NumericUpDownWidth.Maximum = new Decimal(new Int32[] { 256, 0, 0, 0 });
            m_NumericUpDownWidth.Minimum = new Decimal(new Int32[] { 64, 0, 0, 0 });
            m_NumericUpDownWidth.Name = "m_NumericUpDownWidth";
            m_NumericUpDownWidth.ReadOnly = false;
            m_NumericUpDownWidth.Size = new Size(48, 23);
            m_NumericUpDownWidth.TabIndex = 3;
            m_NumericUpDownWidth.TextAlign = HorizontalAlignment.Left;
            m_NumericUpDownWidth.ThousandsSeparator = false;
            m_NumericUpDownWidth.Value = new Decimal(new Int32[] { 64, 0, 0, 0 });
            
            // The input is hidden, so this handler runs only when code sets the value, for example
            // OnUpdateObserver.
            m_NumericUpDownWidth.ValueChanged += OnNumericUpDownWidth_ValueChanged;

            m_NumericUpDownWidth.Visible = false;

            // LMSNumericUpDownRI

            m_NumericUpDownRI.DecimalPlaces = 4;
            m_NumericUpDownRI.Hexadecimal = false;
            // The flags value 131072 is 0x20000, a scale of 2 in bits 16 to 23, so this increment
            // is 1 / 10^2 = 0.01. The default below, 133 with the same scale, is 1.33.
            m_NumericUpDownRI.Increment = new Decimal(new int[] {1, 0, 0, 131072 });
            m_NumericUpDownRI.InterceptArrowKeys = false;
            m_NumericUpDownRI.LMSContextMenu = null;
            m_NumericUpDownRI.Location = new System.Drawing.Point(16, 40);
            m_NumericUpDownRI.Maximum = new Decimal(new Int32[] { 2, 0, 0, 0 });
            m_NumericUpDownRI.Minimum = new Decimal(new Int32[] { 0, 0, 0, 0 });
            m_NumericUpDownRI.Name = "m_NumericUpDownRI";
            m_NumericUpDownRI.ReadOnly = false;
            m_NumericUpDownRI.Size = new Size(64, 23);
            m_NumericUpDownRI.TabIndex = 3;
            m_NumericUpDownRI.TextAlign = HorizontalAlignment.Left;
            m_NumericUpDownRI.ThousandsSeparator = false;


            m_NumericUpDownRI.Value = new Decimal(new int[] {133, 0, 0, 131072 });


            // Attached after the default 1.33 is set, so the default is not written to the entry.
            // The image-based assignment further down runs after this line, so it does pass
            // through the handler.
            m_NumericUpDownRI.ValueChanged += OnNumericUpDownRI_ValueChanged;

            m_NumericUpDownRI.Visible = true;

            
            
            // get Objective Refractive Index, if a Image element is selected
            DMObject dm_omject = null;
            try
            {
                // The selected element ID from the experiment tree is cast to int and looked up. A
                // DMException is only traced and leaves dm_omject null, so the default refractive
                // index stays; other exception types are not caught here.
                dm_omject = DataManager.Instance.Factory.GetElement((int) GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get ());
            }
            catch (DMException e)
            {
                DebugTracer dt = new DebugTracer();
                dt.Write(e);
                dt.Trace();
            }

            // Only an image element is read for hardware settings. For any other element type, or
            // none, the input keeps 1.33.
            if ((dm_omject != null) && (dm_omject is DMImage))
            {

                XMLAnalysator_HardwareSettings XMLHardwareSetting = new XMLAnalysator_HardwareSettings((DMImage)dm_omject);
            
                // Sets the field on the local PSFParams and then on the control. When the value
                // differs from 1.33, the control assignment can raise
                // OnNumericUpDownRI_ValueChanged, which reads the entry again and stores the value
                // there.
                PSFParams.RefractiveIndex = XMLHardwareSetting.GetObjectiveRefractiveIndex();
                m_NumericUpDownRI.Value = (decimal)PSFParams.RefractiveIndex;
            }

            // LMSLabelWidth

            m_LabelWidth.Font = new Font("UniversCond", 8.0F);
            m_LabelWidth.LMSContextMenu = null;
            m_LabelWidth.Location = new System.Drawing.Point(64, 40);
            m_LabelWidth.Name = "m_LabelWidth";
            m_LabelWidth.Size = new Size(64, 23);
            m_LabelWidth.TabIndex = 4;
            m_LabelWidth.Text = ResLibrary.ResObj.Instance.GetString("ID_ModulePSFGenerator_Width");
            m_LabelWidth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_LabelWidth.Visible = false;

            // LMSLabelRI

            m_LabelRI.Font = new Font("UniversCond", 8.0F);
            m_LabelRI.LMSContextMenu = null;
            m_LabelRI.Location = new System.Drawing.Point(80, 40);
            m_LabelRI.Name = "m_LabelRI";
            m_LabelRI.Size = new Size(64, 23);
            m_LabelRI.TabIndex = 4;
            m_LabelRI.Text = ResLibrary.ResObj.Instance.GetString("ID_ModulePSFGenerator_RI");
            m_LabelRI.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;



            // LMSNumericUpDownNumericalAperture


            m_NumericUpDownNA.DecimalPlaces = 2;
            // Same 0.01 step and 0 to 2 range as the refractive index input, with a default of 1.
            m_NumericUpDownNA.Hexadecimal = false;
            m_NumericUpDownNA.Increment = new Decimal(new int[] {1, 0, 0, 131072 });
            m_NumericUpDownNA.InterceptArrowKeys = false;
            m_NumericUpDownNA.LMSContextMenu = null;
            m_NumericUpDownNA.Location = new System.Drawing.Point(120, 40);
            m_NumericUpDownNA.Maximum = new Decimal(new Int32[] { 2, 0, 0, 0 });
            m_NumericUpDownNA.Minimum = new Decimal(new Int32[] { 0, 0, 0, 0 });
            m_NumericUpDownNA.Name = "m_NumericUpDownNA";
            m_NumericUpDownNA.ReadOnly = false;
            m_NumericUpDownNA.Size = new Size(48, 23);
            m_NumericUpDownNA.TabIndex = 5;
            m_NumericUpDownNA.TextAlign = HorizontalAlignment.Left;
            m_NumericUpDownNA.ThousandsSeparator = false;
            m_NumericUpDownNA.Value = new Decimal(new Int32[] { 1, 0, 0, 0 });
            m_NumericUpDownNA.ValueChanged += OnNumericUpDownNA_ValueChanged;
            m_NumericUpDownNA.Visible = false;



            // LMSNumericUpDownLambda

            m_NumericUpDownLambda.DecimalPlaces = 0;
            m_NumericUpDownLambda.Hexadecimal = false;
            m_NumericUpDownLambda.Increment = new Decimal(new Int32[] { 1, 0, 0, 0 });
            m_NumericUpDownLambda.InterceptArrowKeys = false;
            m_NumericUpDownLambda.LMSContextMenu = null;
            m_NumericUpDownLambda.Location = new System.Drawing.Point(120, 40);
            // Whole-number steps of 1 between 300 and 900, default 666. The handler is attached
            // after the default is set, so 666 is not written to the entry here.
            m_NumericUpDownLambda.Maximum = new Decimal(new Int32[] { 900, 0, 0, 0 });
            m_NumericUpDownLambda.Minimum = new Decimal(new Int32[] { 300, 0, 0, 0 });
            m_NumericUpDownLambda.Name = "m_NumericUpDownLambda";
            m_NumericUpDownLambda.ReadOnly = false;
            m_NumericUpDownLambda.Size = new Size(48, 23);
            m_NumericUpDownLambda.TabIndex = 5;
            m_NumericUpDownLambda.TextAlign = HorizontalAlignment.Left;
            m_NumericUpDownLambda.ThousandsSeparator = false;
            m_NumericUpDownLambda.Value = new Decimal(new Int32[] { 666, 0, 0, 0 });
            m_NumericUpDownLambda.ValueChanged += OnNumericUpDownLambda_ValueChanged;





            // This label sits at 168,40, the same spot as the NA label, which is hidden.
            m_LabelLambda.Font = new Font("UniversCond", 8.0F);
            m_LabelLambda.LMSContextMenu = null;
            m_LabelLambda.Location = new System.Drawing.Point(168, 40);
            m_LabelLambda.Name = "m_LabelLambda";
            m_LabelLambda.Size = new System.Drawing.Size(64, 23);
            m_LabelLambda.TabIndex = 6;
            m_LabelLambda.Text = ResLibrary.ResObj.Instance.GetString("ID_ModulePSFGenerator_Lambda");
            m_LabelLambda.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;





            // LMSLabelNA

            m_LabelNA.Font = new Font("UniversCond", 8.0F);
            m_LabelNA.LMSContextMenu = null;
            m_LabelNA.Location = new System.Drawing.Point(168, 40);
            m_LabelNA.Name = "m_LabelNA";
            m_LabelNA.Size = new Size(64, 23);
            m_LabelNA.TabIndex = 6;
            m_LabelNA.Text = ResLibrary.ResObj.Instance.GetString("ID_ModulePSFGenerator_Aperture");
            m_LabelNA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_LabelNA.Visible = false;

            // LMSLabelCorrection

            m_LabelCorrection.Font = new Font("UniversCond", 8.0F);
            m_LabelCorrection.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_LabelCorrection.LMSContextMenu = null;
            m_LabelCorrection.Location = new System.Drawing.Point(280, 40);
            m_LabelCorrection.Name = "m_LabelCorrection";
            m_LabelCorrection.Size = new Size(56, 24);
            m_LabelCorrection.TabIndex = 8;
            m_LabelCorrection.Text = ResLibrary.ResObj.Instance.GetString("ID_ModulePSFGenerator_Correction");
            m_LabelCorrection.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;


            // LMSNumericUpDownCorrection

            m_NumericUpDownCorrection.DecimalPlaces = 0;
            m_NumericUpDownCorrection.Hexadecimal = false;
            m_NumericUpDownCorrection.Increment = new Decimal(new Int32[] { 1, 0, 0, 0 });
            m_NumericUpDownCorrection.InterceptArrowKeys = false;
            m_NumericUpDownCorrection.LMSContextMenu = null;
            m_NumericUpDownCorrection.Location = new System.Drawing.Point(232, 40);
            m_NumericUpDownCorrection.Maximum = new Decimal(new Int32[] { 40, 0, 0, 0 });
            m_NumericUpDownCorrection.Minimum = new Decimal(new Int32[] { 0, 0, 0, 0 });
            m_NumericUpDownCorrection.Name = "m_NumericUpDownCorrection";
            m_NumericUpDownCorrection.ReadOnly = false;
            m_NumericUpDownCorrection.Size = new Size(48, 23);
            m_NumericUpDownCorrection.TabIndex = 7;
            m_NumericUpDownCorrection.TextAlign = HorizontalAlignment.Left;
            m_NumericUpDownCorrection.ThousandsSeparator = false;
            m_NumericUpDownCorrection.Value = new Decimal(new Int32[] { 0, 0, 0, 0 });

            // Stays disabled until the check box is checked; OnCheckBoxCorrection_CheckedChanged
            // switches it on and off.
            m_NumericUpDownCorrection.Enabled = false;

            m_NumericUpDownCorrection.ValueChanged += OnNumericUpDownCorrection_ValueChanged;

            this.ResumeLayout(false);
        }



        //---------------------------
        #region -- Events --

        //-------------------------------------------------------------------------------------
        /// <summary>
        /// If MCorrection value changed, write new values to entry
        /// </summary>
        private void OnNumericUpDownCorrection_ValueChanged(object sender, EventArgs e)
        {
            // All six handlers follow the same pattern: repaint, read the whole ParameterSet,
            // change one field, Set it back, then notify through SubjectManager. The (int) cast
            // truncates toward zero, but with DecimalPlaces 0 and step 1 the value is whole, so 12
            // stays 12.
            m_NumericUpDownCorrection.Update();
            
            ParameterSet PSFParams = (ParameterSet) m_EntryPSFGeneratorParams.Get();

            PSFParams.Correction = (int) m_NumericUpDownCorrection.Value;

            m_EntryPSFGeneratorParams.Set(PSFParams);

            SubjectManager.Update(m_Observer);
        }

        
        private void OnNumericUpDownRI_ValueChanged(object sender, EventArgs e)
        {
            m_NumericUpDownRI.Update();

            ParameterSet PSFParams = (ParameterSet) m_EntryPSFGeneratorParams.Get();

            // The decimal is converted to the nearest double, so 1.33 is stored as a double close
            // to 1.33.
            PSFParams.RefractiveIndex = (double) m_NumericUpDownRI.Value;

            m_EntryPSFGeneratorParams.Set(PSFParams);

            SubjectManager.Update(m_Observer);
        }

        private void OnNumericUpDownLambda_ValueChanged(object sender, EventArgs e)
        {
            m_NumericUpDownLambda.Update();


            ParameterSet PSFParams = (ParameterSet) m_EntryPSFGeneratorParams.Get();

            // Stored as a double even though the input only takes whole numbers, so 666 becomes
            // 666.0.
            PSFParams.lambda = (double) m_NumericUpDownLambda.Value;

            m_EntryPSFGeneratorParams.Set(PSFParams);

            SubjectManager.Update(m_Observer);
        }

        private void OnNumericUpDownWidth_ValueChanged(object sender, EventArgs e)
        {
            m_NumericUpDownWidth.Update();

            ParameterSet PSFParams = (ParameterSet) m_EntryPSFGeneratorParams.Get();

            // Stored as an int, with allowed values from 64 to 256 in steps of 64.
            PSFParams.Width = (int) m_NumericUpDownWidth.Value;

            m_EntryPSFGeneratorParams.Set(PSFParams);

            SubjectManager.Update(m_Observer);
        }

        private void OnNumericUpDownNA_ValueChanged(object sender, EventArgs e)
        {
            m_NumericUpDownNA.Update();

            ParameterSet PSFParams = (ParameterSet) m_EntryPSFGeneratorParams.Get();

            // Converted from decimal to double like the refractive index, within the input's range
            // of 0 to 2.
            PSFParams.NumericalAperture = (double) m_NumericUpDownNA.Value;

            m_EntryPSFGeneratorParams.Set(PSFParams);

            SubjectManager.Update(m_Observer);
        }

        private void OnCheckBoxCorrection_CheckedChanged(object sender, EventArgs e)
        {
            m_CheckBoxCorrection.Update();
                       
            ParameterSet PSFParams = (ParameterSet)m_EntryPSFGeneratorParams.Get();
            
            // The input's Enabled state and the ApplyCorrection flag always change together.
            // Unchecking leaves Correction at its last value and clears only the flag.
            if (m_CheckBoxCorrection.Checked == true)
            {                
                m_NumericUpDownCorrection.Enabled = true;
                PSFParams.ApplyCorrection = true;
            }
            else
            {
                m_NumericUpDownCorrection.Enabled = false;
                PSFParams.ApplyCorrection = false;
            }
            m_EntryPSFGeneratorParams.Set(PSFParams);

            SubjectManager.Update(m_Observer);   
        }



        #endregion


        /// <summary>
        /// Update controls from outside change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnUpdateObserver(Object sender, System.EventArgs e)
        {
            // Acts only when the observer reports that this entry changed; otherwise the controls
            // are left as they are.
            if (m_Observer.HasEntryChanged(m_EntryPSFGeneratorParams))
            {
                
                ParameterSet PSFParams = (ParameterSet) m_EntryPSFGeneratorParams.Get();

                // An assignment that changes a control's value can raise its ValueChanged or
                // CheckedChanged handler above. That handler then writes the entry back and calls
                // SubjectManager.Update again. The double fields are cast to decimal for the
                // inputs.
                m_NumericUpDownCorrection.Value = PSFParams.Correction;
                m_NumericUpDownNA.Value = (decimal) PSFParams.NumericalAperture;
                m_NumericUpDownRI.Value = (decimal) PSFParams.RefractiveIndex;
                m_NumericUpDownWidth.Value = PSFParams.Width;
                m_CheckBoxCorrection.Checked = PSFParams.ApplyCorrection;
            }
        }

    }
}
