/*
 * Edits the basic 3D deconvolution parameters held in a shared subject entry through a panel of
 * Windows Forms controls. The constructor registers an observer on that entry whose update event
 * runs SetControls, builds the controls in InitControl and then loads them from the stored set.
 * Each control handler reads the set with Get, changes its field, writes it back with Set and
 * calls SubjectManager.Update with the panel's observer. SetControls goes the other way, and
 * because assigning a control's value can raise that control's handler, loading the controls can
 * also write into the entry. The method combo, the Auto Generate PSF box and the Set PSF button
 * together decide the per-channel PSF array, where an all-null array stands for theoretical PSF
 * generation.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Globalization;

using General = VelmeTro.General;
using GUI = VelmeTro.GUI;

using DMImage = TaldeVel.DMImage;
using DMObject = TaldeVel.DMObject;
using DMChannelDescription = TaldeVel.DMChannelDescription;
using DMException = TaldeVel.DMException;
using DMImageDescription = TaldeVel.DMImageDescription;
using DMParameter = TaldeVel.DMParameter;
using DMParameterDescription = TaldeVel.DMParameterDescription;
using DMParameterType = TaldeVel.DMParameterType;
using DMPoint3D = TaldeVel.DMPoint3D;
using DMVector3D = TaldeVel.DMVector3D;
using IImage = TaldeVel.IImage;
using ParameterSet = ImageProcessing.Deconvolution3DFilter.ParameterSet;

using LASLife.Forms;
using ImageProcessing;
using TaldeVel;
using GUISubject;
using ImageConversion;
using MacroInterface;
using SoftwarePatterns;
using VelmeTro.GUI;

namespace LASLife.Modules
{
    /// <summary>
    /// Panel for the basic 3D deconvolution settings.
    /// </summary>
    public class ModuleDeblur3DBasic : LMSControlPanel
    {
        /// <summary>
        /// Refractive index input. The KeyPress filter limits what can be typed, and the
        /// TextSubmitted handler clamps the parsed value into
        /// MIN_REFRACTIVE_INDEX..MAX_REFRACTIVE_INDEX before storing it.
        /// </summary>
        private RALVONOTextBox lmsTextRefInd;
        private LMSLabel lmsLabelRefInd;
        private LMSNumericUpDown lmsNumUpDownIterations;
        private LMSLabel lmsLabelIterations;
        private LMSLabel lmsLabelMethod;
        /// <summary>
        /// Method choice. Index 0 is blind deconvolution and indices 1 to 3 are non-blind methods;
        /// lmsComboMethod_SelectedIndexChanged and SetControls must keep this mapping in step with
        /// the item order added in InitControl.
        /// </summary>
        private LMSComboBox lmsComboMethod;
        private LMSButton lmsButtonSetPSF;
        private LMSCheckBox lmsCheckBoxFasterProc;
        /// <summary>
        /// When checked, the PSF array stored in the entry is all null and Set PSF is disabled.
        /// SetControls checks it exactly when every stored PSF is null.
        /// </summary>
        private LMSCheckBox lmsCheckBoxGeneratePSF;
        private LMSButton lmsButtonSetExpertSettings;
        private LMSButton lmsButtonSetWavelength;
        private LMSCheckBox lmsCheckBoxRemoveBackground;
        private LMSCheckBox lmsCheckBoxRescaleIntensity;
        private LMSCheckBox lmsCheckBoxResizeResolutionTo16Bit;
        private LMSLabel lmsLabelAutoquant;

        /// <summary>
        /// Created in the constructor and registered on m_EntryDeconFilterParams. Its UpdateEvent
        /// runs SetControls, and every Get/Set handler passes it to SubjectManager.Update after
        /// writing. Disposed in Dispose.
        /// </summary>
        protected IObserver m_Observer = null;
        /// <summary>
        /// The shared parameter set this panel edits. The expert and wavelength forms write through
        /// its Value property; the other handlers write through Get and Set.
        /// </summary>
        protected ITSubjectEntry<ImageProcessing.Deconvolution3DFilter.ParameterSet> m_EntryDeconFilterParams = null;
        /// <summary>
        /// Inclusive bounds for the refractive index. Unparseable or out-of-range input is replaced
        /// by MIN_REFRACTIVE_INDEX, so typing 3.5 stores 1.
        /// </summary>
        private const double MAX_REFRACTIVE_INDEX = 3.0;
        private const double MIN_REFRACTIVE_INDEX = 1.0;
        /// <summary>
        /// Let through by OnRefIndKeyPress so the user can still delete characters.
        /// </summary>
        private const char BACKSPACE = '\b';

        private const int MAX_CHANNELS = 8;
        /// <summary>
        /// Channel count for the all-null PSF array built when auto generation is checked.
        /// MAX_CHANNELS only covers the time before SetControls replaces it with the stored PSF
        /// array's length.
        /// </summary>
        private int m_NumChannels = MAX_CHANNELS;
        /// <summary>
        /// Per-channel PSF images and names. SetControls recreates them from the stored set and the
        /// Set PSF dialog refills them; unchecking Auto Generate PSF puts these images back into
        /// the entry.
        /// </summary>
        private TaldeVel.IImage[] m_PSFImages;
        private String[] m_PSFNames;
        /// <summary>
        /// Data manager element ids chosen per channel in the PSF dialog, where a negative id means
        /// none. SetControls resets them all to 0, and the dialog receives a clone as its starting
        /// selection.
        /// </summary>
        private int[] m_PSFElements;

        /// <summary>
        /// The entry must be assigned and the observer created before InitControl, because
        /// InitControl reads the entry's Value for the check boxes and calls SubjectManager.Update
        /// with m_Observer. SetControls runs last since it writes into the controls that
        /// InitControl creates.
        /// </summary>
        public ModuleDeblur3DBasic(ITSubjectEntry<ImageProcessing.Deconvolution3DFilter.ParameterSet> DeconParameterSet)
            : base()
        {
            // --- registering the module html helpfile---
            LinkHelp("DLG_process_3d_deconvolution_deconvolution_settings.html");
            m_EntryDeconFilterParams = DeconParameterSet;
            m_Observer = SubjectManager.CreateObserver("ModuleDecon3D");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.Register(m_EntryDeconFilterParams);

            InitControl();
            SetControls();
        }


        /// <summary>
        /// Creates, positions and wires every control, loads three check boxes from the entry and
        /// fills the method combo. Selecting the first combo item here runs the method handler,
        /// which widens the panel, so any position computed after that uses the new width.
        /// </summary>
        protected void InitControl()
        {
            this.Size = new System.Drawing.Size(510, 200);
            this.Text = "Deconvolution settings";

            lmsTextRefInd = new RALVONOTextBox();
            lmsLabelRefInd = new LMSLabel();
            lmsNumUpDownIterations = new LMSNumericUpDown();
            lmsLabelIterations = new LMSLabel();
            lmsLabelMethod = new LMSLabel();
            lmsComboMethod = new LMSComboBox();
            lmsButtonSetPSF = new LMSButton();
            lmsButtonSetExpertSettings = new LMSButton();
            lmsButtonSetWavelength = new LMSButton();
            lmsCheckBoxFasterProc = new LMSCheckBox();
            lmsCheckBoxGeneratePSF = new LMSCheckBox();
            lmsCheckBoxRemoveBackground = new LMSCheckBox();
            lmsCheckBoxRescaleIntensity = new LMSCheckBox();
            lmsCheckBoxResizeResolutionTo16Bit = new LMSCheckBox();
            lmsLabelAutoquant = new LMSLabel();
            this.SuspendLayout();
            // 
            // lmsNumUpDownIterations
            // 
            lmsNumUpDownIterations.DecimalPlaces = 0;
            lmsNumUpDownIterations.Hexadecimal = false;
            // The int arrays are decimal's low, middle, high and flags words. They give an
            // increment of 1, a range of 1 to 10000 and a start value of 10; 10000 also fits the
            // UInt16 that OnIterationsValueChanged converts to.
            lmsNumUpDownIterations.Increment = new System.Decimal(new int[] {
            1,
            0,
            0,
            0});
            lmsNumUpDownIterations.InterceptArrowKeys = false;
            lmsNumUpDownIterations.LMSContextMenu = null;
            lmsNumUpDownIterations.Location = new System.Drawing.Point(138, 40);
            lmsNumUpDownIterations.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            lmsNumUpDownIterations.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            lmsNumUpDownIterations.Name = "lmsNumUpDownIterations";
            lmsNumUpDownIterations.ReadOnly = false;
            lmsNumUpDownIterations.Size = new System.Drawing.Size(56, 23);
            lmsNumUpDownIterations.TabIndex = 1;
            lmsNumUpDownIterations.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            lmsNumUpDownIterations.ThousandsSeparator = false;
            // The start value is set before ValueChanged is wired at the next statement, so it
            // does not reach the entry. SetControls later replaces it with the stored count.
            lmsNumUpDownIterations.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            lmsNumUpDownIterations.ValueChanged += new System.EventHandler(this.OnIterationsValueChanged);
            // 
            // lmsLabelIterations
            // 
            lmsLabelIterations.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, (float)(8));
            lmsLabelIterations.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            lmsLabelIterations.LMSContextMenu = null;
            lmsLabelIterations.Location = new System.Drawing.Point(16, 44);
            lmsLabelIterations.Name = "lmsLabelIterations";
            lmsLabelIterations.Size = new System.Drawing.Size(100, 20);
            lmsLabelIterations.TabIndex = 0;
            lmsLabelIterations.Text = "Total Iterations";

            // 
            // lmsTextRefInd
            // 
            lmsTextRefInd.BackColor = Color.FromArgb(255, 255, 255);
            lmsTextRefInd.LMSContextMenu = null;
            // Placed 10 pixels under the iterations box. Its top of 40 plus its height of 23 gives
            // a Bottom of 63, so this box sits at y 73.
            lmsTextRefInd.Location = new System.Drawing.Point(lmsNumUpDownIterations.Left, lmsNumUpDownIterations.Bottom + 10);
            lmsTextRefInd.Name = "lmsTextRefInd";
            lmsTextRefInd.Size = new System.Drawing.Size(56, 20);
            lmsTextRefInd.SubmitInterval = ((int)(2000));
            lmsTextRefInd.TabIndex = 7;
            // Placeholder text only; SetControls overwrites it with the stored refractive index.
            lmsTextRefInd.Text = "1.0";
            this.lmsTextRefInd.TextSubmitted += new System.EventHandler(this.lmsTextRefInd_TextSubmitted);
            this.lmsTextRefInd.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnRefIndKeyPress);
            // 
            // lmsLabelRefInd
            // 
            lmsLabelRefInd.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, (float)(8));
            lmsLabelRefInd.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            lmsLabelRefInd.LMSContextMenu = null;
            lmsLabelRefInd.Location = new System.Drawing.Point(lmsLabelIterations.Left, lmsLabelIterations.Bottom + 10);
            lmsLabelRefInd.Name = "lmsLabelRefInd";
            lmsLabelRefInd.Size = new System.Drawing.Size(116, 20);
            lmsLabelRefInd.Text = "Refractive Index:";
            // 
            // lmsComboMethod
            // 
            lmsComboMethod.BackColor = System.Drawing.SystemColors.Control;
            lmsComboMethod.DataSource = null;
            lmsComboMethod.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, (float)(8));
            lmsComboMethod.ForeColor = Color.White;
            lmsComboMethod.ItemHeight = 13;
            lmsComboMethod.Location = new System.Drawing.Point(330, 40);
            lmsComboMethod.MaxDropDownItem = 10;
            lmsComboMethod.Name = "lmsComboMethod";
            lmsComboMethod.ReadOnly = true;
            lmsComboMethod.SelectedIndex = -1;
            lmsComboMethod.SelectedItem = null;
            lmsComboMethod.Size = new System.Drawing.Size(136, 23);
            lmsComboMethod.TabIndex = 0;
            this.lmsComboMethod.SelectedIndexChanged += new System.EventHandler(this.lmsComboMethod_SelectedIndexChanged);
            // 
            // lmsLabelMethod
            // 
            lmsLabelMethod.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, (float)(8));
            lmsLabelMethod.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            lmsLabelMethod.LMSContextMenu = null;
            lmsLabelMethod.Location = new System.Drawing.Point(270, 44);
            lmsLabelMethod.Name = "lmsLabelMethod";
            lmsLabelMethod.Size = new System.Drawing.Size(50, 24);
            lmsLabelMethod.TabIndex = 4;
            lmsLabelMethod.Text = "Method:";
            // 
            // lmsButtonSetPSF
            // 
            lmsButtonSetPSF.BackColor = System.Drawing.SystemColors.Control;
            lmsButtonSetPSF.FixAlignment = true;
            lmsButtonSetPSF.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
            lmsButtonSetPSF.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, (float)(8));
            lmsButtonSetPSF.ForeColor = Color.FromArgb(255, 255, 255);
            lmsButtonSetPSF.LMSContextMenu = null;
            // x 520 lies past the panel's starting width of 510, so the button only shows once the
            // method handler widens the panel to 680.
            lmsButtonSetPSF.Location = new System.Drawing.Point(520, 90);
            lmsButtonSetPSF.Name = "lmsButtonSetPSF";
            lmsButtonSetPSF.SecondTextLine = "";
            lmsButtonSetPSF.Size = new System.Drawing.Size(100, 25);
            lmsButtonSetPSF.TabIndex = 2;
            lmsButtonSetPSF.Text = "Set PSF";
            lmsButtonSetPSF.Valid = false;
            this.lmsButtonSetPSF.Click += new System.EventHandler(this.lmsButtonSetPSF_Click);
            // Stays disabled until the method handler finds auto generation both enabled and
            // unchecked.
            lmsButtonSetPSF.Enabled = false;
            // 
            // lmsButtonSetExpertSettings
            // 
            lmsButtonSetExpertSettings.BackColor = System.Drawing.SystemColors.Control;
            lmsButtonSetExpertSettings.FixAlignment = true;
            lmsButtonSetExpertSettings.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
            lmsButtonSetExpertSettings.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, (float)(8));
            lmsButtonSetExpertSettings.ForeColor = Color.FromArgb(255, 255, 255);
            lmsButtonSetExpertSettings.LMSContextMenu = null;
            // this.Bottom is the panel's top plus its height of 200, so the button sits 30 pixels
            // above the panel's lower edge; with a top of 0 that is y 170.
            lmsButtonSetExpertSettings.Location = new System.Drawing.Point(lmsLabelRefInd.Left, this.Bottom - 30);
            lmsButtonSetExpertSettings.Name = "lmsButtonSetExpertSettings";
            lmsButtonSetExpertSettings.SecondTextLine = "";
            lmsButtonSetExpertSettings.Size = new System.Drawing.Size(100, 25);
            lmsButtonSetExpertSettings.TabIndex = 2;
            lmsButtonSetExpertSettings.Text = "Set Expert Settings";
            lmsButtonSetExpertSettings.Valid = false;
            this.lmsButtonSetExpertSettings.Click += new System.EventHandler(this.lmsButtonSetExpertSettings_Click);
            lmsButtonSetExpertSettings.Enabled = true;
            // 
            // lmsButtonSetWavelength
            // 
            lmsButtonSetWavelength.BackColor = System.Drawing.SystemColors.Control;
            lmsButtonSetWavelength.FixAlignment = true;
            lmsButtonSetWavelength.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
            lmsButtonSetWavelength.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, (float)(8));
            lmsButtonSetWavelength.ForeColor = Color.FromArgb(255, 255, 255);
            lmsButtonSetWavelength.LMSContextMenu = null;
            lmsButtonSetWavelength.Location = new System.Drawing.Point(lmsButtonSetExpertSettings.Right + 10, this.Bottom - 30);
            lmsButtonSetWavelength.Name = "lmsButtonSetWavelength";
            lmsButtonSetWavelength.SecondTextLine = "";
            lmsButtonSetWavelength.Size = new System.Drawing.Size(100, 25);
            lmsButtonSetWavelength.TabIndex = 2;
            lmsButtonSetWavelength.Text = "Set Wavelength";
            lmsButtonSetWavelength.Valid = false;
            this.lmsButtonSetWavelength.Click += new System.EventHandler(this.lmsButtonSetWavelength_Click);
            lmsButtonSetWavelength.Enabled = true;
            // 
            // lmsCheckBoxFasterProc
            // 
            lmsCheckBoxFasterProc.Size = new System.Drawing.Size(200, 23);
            lmsCheckBoxFasterProc.Location = new System.Drawing.Point(270, 80);
            lmsCheckBoxFasterProc.Text = "Faster processing / Lower resolution";
            this.lmsCheckBoxFasterProc.CheckedChanged += new System.EventHandler(this.lmsCheckBoxFasterProc_CheckedChanged);
            // 
            // lmsCheckBoxRemoveBackground
            // 
            lmsCheckBoxRemoveBackground.Size = new System.Drawing.Size(200, 23);
            lmsCheckBoxRemoveBackground.Location = new System.Drawing.Point(270, lmsCheckBoxFasterProc.Bottom + 10);
            lmsCheckBoxRemoveBackground.Text = "Remove Background";
            this.lmsCheckBoxRemoveBackground.CheckedChanged += new System.EventHandler(this.lmsCheckBoxRemoveBackground_CheckedChanged);
            // The handler is wired before Checked is assigned. If this assignment changes the box,
            // the handler runs and writes the same stored value back into the entry; the next two
            // check boxes follow the same order.
            lmsCheckBoxRemoveBackground.Checked = m_EntryDeconFilterParams.Value.RemoveBackground;
            // 
            // lmsCheckBoxRescaleIntensity
            // 
            lmsCheckBoxRescaleIntensity.Size = new System.Drawing.Size(200, 23);
            lmsCheckBoxRescaleIntensity.Location = new System.Drawing.Point(270, lmsCheckBoxRemoveBackground.Bottom + 10);
            lmsCheckBoxRescaleIntensity.Text = "Rescale Intensity";
            this.lmsCheckBoxRescaleIntensity.CheckedChanged += new System.EventHandler(this.lmsCheckBoxRescaleIntensity_CheckedChanged);
            lmsCheckBoxRescaleIntensity.Checked = m_EntryDeconFilterParams.Value.RescaleIntensity;
            // 
            // lmsCheckBoxResizeResolutionTo16Bit
            // 
            lmsCheckBoxResizeResolutionTo16Bit.Size = new System.Drawing.Size(200, 23);
            lmsCheckBoxResizeResolutionTo16Bit.Location = new System.Drawing.Point(270, lmsCheckBoxRescaleIntensity.Bottom + 10);
            lmsCheckBoxResizeResolutionTo16Bit.Text = "Resize to 16 bit depth";
            this.lmsCheckBoxResizeResolutionTo16Bit.CheckedChanged += new System.EventHandler(this.lmsCheckBoxResizeResolutionTo16Bit_CheckedChanged);
            lmsCheckBoxResizeResolutionTo16Bit.Checked = m_EntryDeconFilterParams.Value.ResizeResolutionTo16Bit;
            // 
            // lmsCheckBoxGeneratePSF
            // 
            lmsCheckBoxGeneratePSF.Size = new System.Drawing.Size(130, 23);
            lmsCheckBoxGeneratePSF.Location = new System.Drawing.Point(520, 44);
            lmsCheckBoxGeneratePSF.Text = "Auto Generate PSF";
            this.lmsCheckBoxGeneratePSF.CheckedChanged += new System.EventHandler(this.lmsCheckBoxGeneratePSF_CheckedChanged);
            //
            // resources
            //
            lmsLabelRefInd.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_Deblur3D_RefInd");
            lmsLabelIterations.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_Deblur3D_NumIterations");
            lmsLabelMethod.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_Deblur3D_Method");
            lmsButtonSetPSF.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_Deblur3D_SetPSF");
            lmsCheckBoxFasterProc.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_Deblur3D_FasterProc");
            // Item order fixes the index mapping: 0 is blind, 1 is Wiener filtering, 2 is inverse
            // filtering and 3 is the CONV_IMD method. The handler also recognises the index 2 item
            // by its resource text.
            lmsComboMethod.Items.Add(ResLibrary.ResObj.Instance.GetString("ID_Module_Deblur3D_Blind"));
            lmsComboMethod.Items.Add(ResLibrary.ResObj.Instance.GetString("ID_Module_Deblur3D_NonBlind1"));
            lmsComboMethod.Items.Add(ResLibrary.ResObj.Instance.GetString("ID_Module_Deblur3D_NonBlind2"));
            lmsComboMethod.Items.Add(ResLibrary.ResObj.Instance.GetString("ID_Module_Deblur3D_NonBlind3"));
            // Setting SelectedIndex here fires lmsComboMethod_SelectedIndexChanged, which writes
            // BlindDeconv = true into the shared set and enables the PSF controls. The stored set
            // is put back afterwards, so SetControls then reselects the stored method.
            ParameterSet StoredParams = (ParameterSet)m_EntryDeconFilterParams.Get();
            lmsComboMethod.SelectedIndex = 0;
            m_EntryDeconFilterParams.Set(StoredParams);
            SubjectManager.Update(m_Observer);
            lmsCheckBoxGeneratePSF.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_Deblur3D_GeneratePSF");
            //
            // autoquant label
            //
            lmsLabelAutoquant.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, (float)(8));
            lmsLabelAutoquant.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            lmsLabelAutoquant.LMSContextMenu = null;
            lmsLabelAutoquant.Size = new System.Drawing.Size(150, 40);
            // By now the method handler has set Width to 680, so the label lands at x 680 - 150 -
            // 20 = 510 and y 200 - 40 - 10 = 150.
            lmsLabelAutoquant.Location = new System.Drawing.Point(this.Width - (lmsLabelAutoquant.Width) - 20, (this.Height - (lmsLabelAutoquant.Height) - 10));
            lmsLabelAutoquant.Name = "lmsLabelAutoquant";
            lmsLabelAutoquant.Text = "AutoQuant (TM) Deconvolution algorithms licensed from Example Imaging Inc Copyright 2009";
            // 
            // ModuleDeblur3DBasic
            // 
            this.Controls.Add(lmsLabelIterations);
            this.Controls.Add(lmsNumUpDownIterations);
            this.Controls.Add(lmsLabelRefInd);
            this.Controls.Add(lmsTextRefInd);
            this.Controls.Add(lmsButtonSetPSF);
            this.Controls.Add(lmsLabelMethod);
            this.Controls.Add(lmsComboMethod);
            this.Controls.Add(lmsCheckBoxFasterProc);
            this.Controls.Add(lmsCheckBoxRemoveBackground);
            this.Controls.Add(lmsCheckBoxRescaleIntensity);
            this.Controls.Add(lmsCheckBoxResizeResolutionTo16Bit);
            this.Controls.Add(lmsCheckBoxGeneratePSF);
            this.Controls.Add(lmsButtonSetExpertSettings);
            this.Controls.Add(lmsButtonSetWavelength);
            this.Controls.Add(lmsLabelAutoquant);
            this.Name = "ModuleDeblur3DBasic";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Disposes the observer created in the constructor before the base class disposes the
        /// panel. The null check covers the case where no observer was created.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_Observer != null)
            {
                m_Observer.Dispose();
            }

            base.Dispose(disposing);
        }



        /// <summary>
        /// Reloads every control from the stored set whenever the observer receives an update.
        /// </summary>
        private void OnUpdateObserver(object sender, EventArgs e)
        {

            SetControls();

        }

        /// <summary>
        /// The spin box allows only whole numbers from 1 to 10000, so the UInt16 conversion stays
        /// in range.
        /// </summary>
        private void OnIterationsValueChanged(object sender, EventArgs e)
        {
            ParameterSet CopyParams = (ParameterSet)m_EntryDeconFilterParams.Get();
            CopyParams.Iterations = Convert.ToUInt16(lmsNumUpDownIterations.Value);
            m_EntryDeconFilterParams.Set(CopyParams);
            SubjectManager.Update(m_Observer);
        }

        private void lmsTextRefInd_TextSubmitted(object sender, EventArgs e)
        {
            double refVal;

            try
            {
                refVal = Convert.ToDouble(lmsTextRefInd.Text);

            }
            catch
            {
                lmsTextRefInd.Text = MIN_REFRACTIVE_INDEX.ToString();
                refVal = MIN_REFRACTIVE_INDEX;
            }

            if ((refVal < MIN_REFRACTIVE_INDEX) || (refVal > MAX_REFRACTIVE_INDEX))
            {
                lmsTextRefInd.Text = MIN_REFRACTIVE_INDEX.ToString();
            }

            ParameterSet CopyParams = (ParameterSet)m_EntryDeconFilterParams.Get();
            // The stored value is parsed again from the text box rather than taken from refVal, so
            // any reset made above is what reaches the entry.
            CopyParams.RefractiveIndex = Convert.ToDouble(lmsTextRefInd.Text);
            // Puts the stored iteration count back into the spin box before the set is written.
            lmsNumUpDownIterations.Value = CopyParams.Iterations;
            m_EntryDeconFilterParams.Set(CopyParams);

            SubjectManager.Update(m_Observer);
        }
        /// <summary>
        /// Filters keystrokes in the refractive index box by setting Handled, which drops the
        /// character. Digits as judged by Char.IsNumber, backspace and the current culture's
        /// decimal separator pass. A minus sign or letters are rejected, so negative values cannot
        /// be typed.
        /// </summary>
        private void OnRefIndKeyPress(object sender, KeyPressEventArgs e)
        {
            bool bGoodValue = true;

            // Check for valid keypress values
            System.Globalization.NumberFormatInfo nfi = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
            char chPeriod = nfi.NumberDecimalSeparator[0];

            if ((!Char.IsNumber(e.KeyChar)) && (e.KeyChar != BACKSPACE)
                && (e.KeyChar != chPeriod))
            {
                bGoodValue = false;
            }

            if (bGoodValue)
            {
                // Only allow one decimal point
                if (e.KeyChar == chPeriod)
                {
                    // A second separator is refused. With text "1.5", IndexOf finds the separator
                    // at index 1, so a further "." is dropped; an empty text always accepts it.
                    string strTemp = lmsTextRefInd.Text;

                    if (strTemp.Length > 0)
                    {
                        int CountPeriods = strTemp.IndexOf(chPeriod);

                        if (CountPeriods >= 0)
                        {
                            bGoodValue = false;
                        }
                    }
                }
            }

            if (!bGoodValue)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Translates the chosen method into BlindDeconv and DeconvMethod, then sets which PSF
        /// controls can be used. In the non-blind branch, an index outside 1 to 3, such as -1,
        /// leaves DeconvMethod as stored.
        /// </summary>
        private void lmsComboMethod_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ParameterSet CopyParams = (ParameterSet)m_EntryDeconFilterParams.Get();
            lmsCheckBoxFasterProc.Enabled = true;
            lmsNumUpDownIterations.Enabled = true;
            if (lmsComboMethod.SelectedIndex == 0)
            {
                CopyParams.BlindDeconv = true;
            }
            else
            {
                CopyParams.BlindDeconv = false;
                switch (lmsComboMethod.SelectedIndex)
                {
                    case 1: CopyParams.DeconvMethod = ImageProcessing.EDeconvolutionMethod.METHOD_WIENER_FILTERING; break;
                    case 2: CopyParams.DeconvMethod = ImageProcessing.EDeconvolutionMethod.METHOD_INVERSE_FILTERING; break;
                    case 3: CopyParams.DeconvMethod = ImageProcessing.EDeconvolutionMethod.METHOD_CONV_IMD; break;
                    default: break;
                }
            }
            String nonBlindMethodText = ResLibrary.ResObj.Instance.GetString("ID_Module_Deblur3D_NonBlind2");
            // The inverse-filtering item is matched by its resource text. Choosing it disables
            // iterations and Set PSF and forces auto generation on.
            if (lmsComboMethod.Text == nonBlindMethodText)
            {
                lmsNumUpDownIterations.Enabled = false;
                lmsButtonSetPSF.Enabled = false;
                lmsCheckBoxGeneratePSF.Checked = true;
                // Checking the box above can run lmsCheckBoxGeneratePSF_CheckedChanged, which
                // stores an all-null PSF array. Rereading the entry here takes that array and its
                // names, so the Set at the end does not restore the ones read at the top of this
                // method.
                ParameterSet StoredParams = (ParameterSet)m_EntryDeconFilterParams.Get();
                CopyParams.PSFArray = StoredParams.PSFArray;
                CopyParams.PSFNames = StoredParams.PSFNames;
                lmsCheckBoxGeneratePSF.Enabled = false;
            }
            else
            {
                lmsCheckBoxGeneratePSF.Enabled = true;
                CopyParams.PsfGuessMethIsPGM_THEORETICAL_EST = true;
            }
            // The theoretical-estimate flag ends up matching the check box in both branches.
            CopyParams.PsfGuessMethIsPGM_THEORETICAL_EST = lmsCheckBoxGeneratePSF.Checked;
            // Set PSF is usable only when the box can be changed and is unchecked. For the Wiener
            // item with the box cleared it is enabled; for the inverse-filtering item it never is.
            lmsButtonSetPSF.Enabled = (lmsCheckBoxGeneratePSF.Enabled && (!lmsCheckBoxGeneratePSF.Checked));
            lmsCheckBoxGeneratePSF.Visible = true;
            lmsButtonSetPSF.Visible = true;
            // 520 + 130 + 30 gives 680, wide enough to show the PSF check box and button placed at
            // x 520.
            this.Width = lmsCheckBoxGeneratePSF.Left + lmsCheckBoxGeneratePSF.Width + 30;
            Refresh();

            m_EntryDeconFilterParams.Set(CopyParams);

            SubjectManager.Update(m_Observer);

            return;
        }

        /// <summary>
        /// Opens the expert parameters form modally, seeded with the entry's current Value. Only on
        /// OK is the form's result copied into a local set and assigned back to Value, so Cancel
        /// leaves the entry as it was.
        /// </summary>
        private void lmsButtonSetExpertSettings_Click(object sender, System.EventArgs e)
        {
            FormDeconvParams form = new FormDeconvParams();

            form.PushDeconParams(m_EntryDeconFilterParams.Value);
            form.DesktopLocation = new Point(400, 400);

            DialogResult dlgResult = form.ShowDialog();

            if (dlgResult == DialogResult.OK)
            {
                ParameterSet tempParams = m_EntryDeconFilterParams.Value;
                form.PopDeconParams(ref tempParams);
                m_EntryDeconFilterParams.Value = tempParams;
            }
        }

        /// <summary>
        /// Follows the same pattern as the expert form, except that the wavelength form is sized by
        /// the number of emission wavelengths in the stored set.
        /// </summary>
        private void lmsButtonSetWavelength_Click(object sender, System.EventArgs e)
        {
            FormDeconvWavelength form = new FormDeconvWavelength(m_EntryDeconFilterParams.Value.EmmWavelength.Length);

            form.PushDeconParams(m_EntryDeconFilterParams.Value);
            form.DesktopLocation = new Point(400, 400);

            DialogResult dlgResult = form.ShowDialog();

            if (dlgResult == DialogResult.OK)
            {
                ParameterSet tempParams = m_EntryDeconFilterParams.Value;
                form.PopDeconParams(ref tempParams);
                m_EntryDeconFilterParams.Value = tempParams;
            }
        }

        /// <summary>
        /// Lets the user pick a PSF image per channel and stores the result as the entry's PSF
        /// array and names. The dialog gets a clone of m_PSFElements, so its edits reach this panel
        /// only through the loop below after OK.
        /// </summary>
        private void lmsButtonSetPSF_Click(object sender, System.EventArgs e)
        {
            ParameterSet CopyParams = (ParameterSet)m_EntryDeconFilterParams.Get();
            DialogSelectPSFs psfDlg = new DialogSelectPSFs(CopyParams.EmmWavelength);

            psfDlg.PsfImageElements = (int[])m_PSFElements.Clone();
            DialogResult dlgResult = psfDlg.ShowDlg();

            if (dlgResult == DialogResult.OK)
            {

                int numChannels;
                numChannels = psfDlg.NumChannels;

                // Fresh arrays sized by the dialog's channel count replace the previous selection.
                // Slots left unset stay null.
                m_PSFImages = new IImage[numChannels];
                m_PSFNames = new String[numChannels];

                for (int ch = 0; ch < numChannels; ch++)
                {
                    int psfElement = psfDlg.PSFImageElement(ch);
                    m_PSFElements[ch] = psfElement;
                    // A negative element id means no PSF for the channel, which stores a null
                    // image below.
                    if (psfElement > -1)
                    {
                        int psfImageChannel = psfDlg.PSFChannel(ch);
                        DMObject psfObject = null;

                        // A DMException is traced and leaves psfObject null. The channel then
                        // keeps the "Auto generate PSF" name and a null image.
                        try
                        {
                            psfObject = GUISubject.DataManager.Instance.Factory.GetElement(psfElement);
                        }
                        catch (DMException dme)
                        {
                            DebugTracer tracer = new DebugTracer();
                            tracer.Write((System.Exception)dme);
                            tracer.Trace();
                        }

                        m_PSFNames[ch] = "Auto generate PSF";

                        // Objects that are not a DMImage are treated like a failed lookup.
                        if ((psfObject != null) && (psfObject is DMImage))
                        {
                            DMImage psfImage = (DMImage)psfObject;
                            m_PSFNames[ch] = psfObject.GetName();
                            DMImageDescription psfImageDesc = (DMImageDescription)psfImage.GetImageDescription();
                            int psfImageNumChannels = psfImageDesc.NumberOfChannels;
                            // GetSubImage starts at the chosen channel's original offset, and the
                            // cloned channel description gets offset 0 because that channel's data
                            // is the first in the sub-image. For example, a channel with a
                            // BytesInc of 4096 yields a sub-image starting 4096 bytes into the
                            // source.
                            if (psfImageNumChannels > 1)
                            {
                                // Create a new image description for a single channel
                                DMImageDescription chanImageDesc = (DMImageDescription)psfImageDesc.Clone();

                                // remove all the channel descriptions and then readd just the one we need
                                chanImageDesc.RemoveAllChannelDescriptions();
                                DMChannelDescription fromChanDesc = (DMChannelDescription)psfImageDesc.GetChannelDescription(psfImageChannel);
                                // clone this to a new channel
                                DMChannelDescription toChanDesc = (DMChannelDescription)fromChanDesc.Clone();

                                // reset the memory offset
                                toChanDesc.MemoryOffset.BytesInc = 0;
                                chanImageDesc.AddChannelDescription(toChanDesc, true);

                                IImage psfSingleChannelImage = psfImage.GetSubImage(fromChanDesc.MemoryOffset.BytesInc, chanImageDesc);

                                m_PSFImages[ch] = psfSingleChannelImage;
                            }
                            else
                            {
                                m_PSFImages[ch] = psfImage;
                            }
                        }
                    }
                    else
                    {
                        m_PSFImages[ch] = null;
                    }
                }

                // The entry is read again after the dialog closes and is given the panel's new
                // arrays themselves.
                ParameterSet CopyParams2 = (ParameterSet)m_EntryDeconFilterParams.Get();
                CopyParams2.PSFArray = m_PSFImages;
                CopyParams2.PSFNames = m_PSFNames;
                m_EntryDeconFilterParams.Set(CopyParams2);
                SubjectManager.Update(m_Observer);
            }
            return;
        }

        /// <summary>
        /// Checked stores a BinningXY of 2 and unchecked stores 1. SetControls checks the box only
        /// for 2, so any other stored binning shows as unchecked.
        /// </summary>
        private void lmsCheckBoxFasterProc_CheckedChanged(object sender, System.EventArgs e)
        {

            ParameterSet CopyParams = (ParameterSet)m_EntryDeconFilterParams.Get();

            if (lmsCheckBoxFasterProc.Checked)
            {
                CopyParams.BinningXY = 2;
            }
            else
            {
                CopyParams.BinningXY = 1;
            }

            m_EntryDeconFilterParams.Set(CopyParams);

            SubjectManager.Update(m_Observer);
        }

        /// <summary>
        /// Stores the check box state in RemoveBackground and notifies through the observer. The
        /// rescale and 16-bit handlers below follow the same steps.
        /// </summary>
        private void lmsCheckBoxRemoveBackground_CheckedChanged(object sender, System.EventArgs e)
        {

            ParameterSet CopyParams = (ParameterSet)m_EntryDeconFilterParams.Get();

            CopyParams.RemoveBackground = lmsCheckBoxRemoveBackground.Checked;

            m_EntryDeconFilterParams.Set(CopyParams);

            SubjectManager.Update(m_Observer);
        }

        private void lmsCheckBoxRescaleIntensity_CheckedChanged(object sender, System.EventArgs e)
        {

            ParameterSet CopyParams = (ParameterSet)m_EntryDeconFilterParams.Get();

            CopyParams.RescaleIntensity = lmsCheckBoxRescaleIntensity.Checked;

            m_EntryDeconFilterParams.Set(CopyParams);

            SubjectManager.Update(m_Observer);
        }

        private void lmsCheckBoxResizeResolutionTo16Bit_CheckedChanged(object sender, System.EventArgs e)
        {

            ParameterSet CopyParams = (ParameterSet)m_EntryDeconFilterParams.Get();

            CopyParams.ResizeResolutionTo16Bit = lmsCheckBoxResizeResolutionTo16Bit.Checked;

            m_EntryDeconFilterParams.Set(CopyParams);

            SubjectManager.Update(m_Observer);
        }


        /// <summary>
        /// Switches between theoretical PSF generation and the PSFs kept in m_PSFImages. Checking
        /// stores an array of m_NumChannels null images, which SetControls later reads back as auto
        /// generation. Unchecking restores m_PSFImages, the last loaded or dialog-chosen images,
        /// and enables Set PSF. Names are kept either way.
        /// </summary>
        private void lmsCheckBoxGeneratePSF_CheckedChanged(object sender, System.EventArgs e)
        {

            ParameterSet CopyParams = (ParameterSet)m_EntryDeconFilterParams.Get();
            if (lmsCheckBoxGeneratePSF.Checked)
            {
                lmsButtonSetPSF.Enabled = false;
                IImage[] autoPSF = new IImage[m_NumChannels];
                for (int i = 0; i < m_NumChannels; i++)
                {
                    autoPSF[i] = null;
                }
                CopyParams.PSFArray = autoPSF;
                CopyParams.PSFNames = m_PSFNames;
                CopyParams.PsfGuessMethIsPGM_THEORETICAL_EST = true;
            }
            else
            {
                lmsButtonSetPSF.Enabled = true;
                CopyParams.PSFArray = m_PSFImages;
                CopyParams.PSFNames = m_PSFNames;
                CopyParams.PsfGuessMethIsPGM_THEORETICAL_EST = false;
            }

            m_EntryDeconFilterParams.Set(CopyParams);

            SubjectManager.Update(m_Observer);
        }

        /// <summary>
        /// Loads every control from the stored set and rebuilds the per-channel arrays from the
        /// length of PSFArray. Assigning SelectedIndex or Checked can raise the matching handlers,
        /// which write into the entry and call SubjectManager.Update again.
        /// </summary>
        private void SetControls()
        {
            ParameterSet CopyParams = (ParameterSet)m_EntryDeconFilterParams.Get();

            lmsTextRefInd.Text = CopyParams.RefractiveIndex.ToString();
            lmsNumUpDownIterations.Value = (decimal)(CopyParams.Iterations);

            // PSFArray sets the channel count for all three arrays. PSFNames may be shorter and is
            // padded below.
            m_NumChannels = CopyParams.PSFArray.Length;

            m_PSFImages = new TaldeVel.IImage[m_NumChannels];
            m_PSFNames = new String[m_NumChannels];
            m_PSFElements = new Int32[m_NumChannels];

            for (int i = 0; i < m_NumChannels; i++)
            {
                m_PSFElements[i] = 0;
            }
            if (CopyParams.BlindDeconv)
            {
                // The index is assigned only when it differs from the current one.
                if (lmsComboMethod.SelectedIndex != 0)
                {
                    lmsComboMethod.SelectedIndex = 0;
                }
            }
            else
            {
                // Maps the stored method to its combo index, the reverse of the handler's switch.
                // A method not listed leaves now at 0, which selects the blind item.
                int now = 0;
                switch (CopyParams.DeconvMethod)
                {
                    case ImageProcessing.EDeconvolutionMethod.METHOD_INVERSE_FILTERING:
                        now = 2;
                        break;

                    case ImageProcessing.EDeconvolutionMethod.METHOD_WIENER_FILTERING:
                        now = 1;
                        break;

                    case ImageProcessing.EDeconvolutionMethod.METHOD_CONV_IMD:
                        now = 3;
                        break;
                }
                lmsComboMethod.SelectedIndex = now;
            }

            bool bAllPSFsAreNull = true;

            for (int i = 0; i < m_NumChannels; i++)
            {
                m_PSFImages[i] = CopyParams.PSFArray[i];
                if (CopyParams.PSFArray[i] != null)
                {
                    bAllPSFsAreNull = false;
                }
                // Missing names are filled with "Auto generate PSF". With three PSFs and one name,
                // channels 1 and 2 get that text.
                if (CopyParams.PSFNames.Length > i)
                {
                    m_PSFNames[i] = CopyParams.PSFNames[i];
                }
                else
                {
                    m_PSFNames[i] = "Auto generate PSF";
                }
            }

            // Automatically uncheck "Auto Generate PSF" when a PSF exists
            if (bAllPSFsAreNull)
            {
                // With zero channels the loop never runs, so bAllPSFsAreNull stays true and the
                // box is checked.
                lmsCheckBoxGeneratePSF.Checked = true;
            }
            else
            {
                lmsCheckBoxGeneratePSF.Checked = false;
            }

            CopyParams.PsfGuessMethIsPGM_THEORETICAL_EST = lmsCheckBoxGeneratePSF.Checked;

            // Only a binning of 2 counts as faster processing.
            if (CopyParams.BinningXY == 2)
            {
                lmsCheckBoxFasterProc.Checked = true;
            }
            else
            {
                lmsCheckBoxFasterProc.Checked = false;
            }

            lmsCheckBoxRescaleIntensity.Checked = CopyParams.RescaleIntensity;
            lmsCheckBoxRemoveBackground.Checked = CopyParams.RemoveBackground;
        }

    }
}
