/*
 * Shows the FRET calculation parameters from one shared subject entry in a dark control panel, and
 * writes edits back to that entry; a second integer entry holds the chosen FRET method. The
 * constructor builds the controls with InitControl and registers two observers, both handled by
 * OnUpdateObserver, which redraws everything through DisplayParamsForImage when either entry
 * changes. Every edit follows the same path: Get the parameter set, change one field, Set it back,
 * then call SubjectManager.Update. Coefficients are sent one at a time when their text is
 * submitted. Background intensities are sent together by the Accept button. Changing the method
 * combo writes the method entry.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

using VelmeTro.GUI;
using ResLibrary;

using SoftwarePatterns;
using ImageProcessing;

namespace LASLife.Modules
{
	/// <summary>
	/// Control panel for FRET calculation parameters.
	/// </summary>
	public class ModuleFRETCalcApp : LMSControlPanel
	{
    // Controls - data
    private RALVONOFrameLabel lmsFrameLabelInts;
    private LMSLabel lmsLabelCh1;
    private LMSLabel lmsLabelCh2;
    private LMSLabel lmsLabelCh3;
    /// <summary>
    /// Read-only boxes for background intensities 0, 1 and 2 of the parameter set, shown to two
    /// decimals. OnAccept parses their text back, so whatever they display is what gets written.
    /// </summary>
    private RALVONOTextBox lmsTextCh1;
    private RALVONOTextBox lmsTextCh2;
    private RALVONOTextBox lmsTextCh3;

    // Controls - FRET Coefficients
    private RALVONOFrameLabel lmsFrameLabelCoeff;
    private LMSLabel lmsLabelAlpha;
    private LMSLabel lmsLabelBeta;
    private LMSLabel lmsLabelGamma;
    private LMSLabel lmsLabelDelta;
    /// <summary>
    /// Editable boxes for Alpha, Beta, Gamma and Delta, in that order. Each filters keystrokes
    /// through OnNumericKeyPress and writes its own field when TextSubmitted fires.
    /// </summary>
    private RALVONOTextBox lmsTextBoxCoeff1;
    private RALVONOTextBox lmsTextBoxCoeff2;
    private RALVONOTextBox lmsTextBoxCoeff3;
    private RALVONOTextBox lmsTextBoxCoeff4;

    // Controls - FRET Method
    private RALVONOFrameLabel lmsFrameLabelMethod;
    private LMSLabel lmsLabelMethod;
    /// <summary>
    /// Items are added in the order Jalink, Wouters, Japanese, and matched by their localized text
    /// in both directions (SetMethodIndex and the change handler).
    /// </summary>
    private LMSComboBox lmsComboMethod;
    /// <summary>
    /// Placed inside the intensities frame; its click handler commits all three background
    /// intensities at once.
    /// </summary>
    private LMSButton lmsButtonAccept;

    // Subject entries
    private IObserver m_Observer;
    /// <summary>
    /// Observes m_RequiredMethod, while m_Observer observes the parameter set; both feed the same
    /// update handler.
    /// </summary>
    private IObserver m_Observer2;
    /// <summary>
    /// Shared FRET parameter set holding the channel background intensities and the four
    /// coefficients; other modules can read and change it.
    /// </summary>
    private ITSubjectEntry<ImageProcessing.FRETFilter.ParameterSet> m_EntryFRETCalcParams;
    /// <summary>
    /// Holds the selected method as an int that is read and written as a FRETMethod value.
    /// </summary>
    private ITSubjectEntry<int> m_RequiredMethod;

    // Constants
    private const int BACKSPACE = 8;
    /// <summary>
    /// Two fixed decimals, so 3.14159 is shown as "3.14"; the coefficient boxes do not use this
    /// format.
    /// </summary>
    private const string NUMERIC_FORMAT_STRING = "0.00";

    /// <summary>
		/// Creates a new instance of the FRET calculation module.
		/// </summary>
		public ModuleFRETCalcApp(
                              ITSubjectEntry<ImageProcessing.FRETFilter.ParameterSet> FRETCalcParameterSet,
                              ITSubjectEntry<int> RequiredMethod
                            )
		{
      // Initialise subject data entries
      m_EntryFRETCalcParams = FRETCalcParameterSet;

      // Initialise module observer
      m_Observer = SubjectManager.CreateObserver("ModuleFRETCalcApp");
      // Subscribes before Register so the handler is in place once the parameter entry is
      // observed.
      m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
      m_Observer.Register(m_EntryFRETCalcParams);

      // Initialise controls
      this.InitControl();

      // Set up new observer to observe whether we want to display 
      // jalink/wuthers FRET method
      m_RequiredMethod = RequiredMethod;
      // The method entry is assigned only after InitControl, so InitControl must not touch it. The
      // display call below reads both entries, so it has to come after this assignment.
      m_Observer2 = SubjectManager.CreateObserver("ModuleFRETCalcApp2");
      // Both observers use one handler, which asks each observer whether its own entry changed.
      m_Observer2.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
      m_Observer2.Register(m_RequiredMethod);
    
      // Display current settings
      this.DisplayParamsForImage();

		}
    /// <summary>
		/// Used to validate key strokes so that the textbox only accepts numeric values.
		/// Backspace is also permitted.
		/// </summary>
		/// <param name="cKeyChar"></param>
		/// <param name="txtControl"></param>
		/// <returns></returns>
		public static bool ValidateNumericKeyPress (char cKeyChar, RALVONOTextBox txtControl)
		{
			// Starts out accepted and is cleared by either check below. A character is refused
			// when it is not numeric, not backspace and not the decimal separator. It is also
			// refused when it is a separator and the box already holds one.
			bool bValidatePassed = true;
			NumberFormatInfo numFormat = CultureInfo.CurrentCulture.NumberFormat;
			// Only the first character of the current culture's decimal separator is used. So in a
			// culture using ',' a '.' keystroke is refused, and the reverse holds in a culture
			// using '.'.
			char cDecSep = numFormat.NumberDecimalSeparator[0];

			// Verify that the typed character is numeric
			if (!Char.IsNumber (cKeyChar) && (cKeyChar != BACKSPACE) && (cKeyChar != cDecSep))
				bValidatePassed = false;
    
			// Check if a decimal separator has been inserted and is valid.
			if (bValidatePassed && cKeyChar == cDecSep)
				{
					// The whole current text is searched, so a second separator is refused
					// wherever the caret is; "1.5" plus '.' gives false, while "15" plus '.' gives
					// true.
					string strTemp = txtControl.Text;
					if (strTemp.Length > 0)
					{
						int nSepIndex = strTemp.IndexOf (cDecSep);
						if (nSepIndex >= 0)
							bValidatePassed = false;
					}
				}
    
			// A minus sign or a letter is refused, so values typed this way can only be
			// non-negative.
			return bValidatePassed;
    }

    
    /// <summary>
    /// Builds, styles and positions every control and wires their events. It must run before
    /// DisplayParamsForImage because that method writes into these controls. Nothing here reads or
    /// writes the subject entries.
    /// </summary>
    protected void InitControl()
    {
      // Setup controls
      this.lmsFrameLabelInts = new RALVONOFrameLabel();

      this.lmsTextCh3 = new RALVONOTextBox();
      this.lmsTextCh2 = new RALVONOTextBox();
      this.lmsTextCh1 = new RALVONOTextBox();

      this.lmsLabelCh3 = new LMSLabel();
      this.lmsLabelCh2 = new LMSLabel();
      this.lmsLabelCh1 = new LMSLabel();

      this.lmsFrameLabelCoeff = new RALVONOFrameLabel();

      this.lmsTextBoxCoeff1 = new RALVONOTextBox();
      this.lmsTextBoxCoeff2 = new RALVONOTextBox();
      this.lmsTextBoxCoeff3 = new RALVONOTextBox();
      this.lmsTextBoxCoeff4 = new RALVONOTextBox();

      this.lmsLabelDelta = new LMSLabel();
      this.lmsLabelGamma = new LMSLabel();
      this.lmsLabelBeta = new LMSLabel();
      this.lmsLabelAlpha = new LMSLabel();

      // Layout is held on the two frames, the method frame and the panel while children are added
      // and sized, and resumed at the end in the same set.
      this.lmsFrameLabelInts.SuspendLayout();
      this.lmsFrameLabelCoeff.SuspendLayout();

      this.lmsFrameLabelMethod = new RALVONOFrameLabel();
      this.lmsLabelMethod = new LMSLabel();
      this.lmsComboMethod = new LMSComboBox();


      this.lmsButtonAccept = new LMSButton();
      this.lmsFrameLabelMethod.SuspendLayout();
      this.SuspendLayout();



      // 
      // lmsFrameLabelInts
      // 
      this.lmsFrameLabelInts.Controls.Add(this.lmsButtonAccept);
      this.lmsFrameLabelInts.Controls.Add(this.lmsTextCh3);
      this.lmsFrameLabelInts.Controls.Add(this.lmsTextCh2);
      this.lmsFrameLabelInts.Controls.Add(this.lmsTextCh1);
      this.lmsFrameLabelInts.Controls.Add(this.lmsLabelCh3);
      this.lmsFrameLabelInts.Controls.Add(this.lmsLabelCh2);
      this.lmsFrameLabelInts.Controls.Add(this.lmsLabelCh1);
      this.lmsFrameLabelInts.Font = new System.Drawing.Font("UniversCond", 8F);
      this.lmsFrameLabelInts.LMSContextMenu = null;
      // Intensities frame at (216,30) and coefficient frame at (216,100), each 488 by 60, so they
      // stack with a 10-pixel gap; the method frame sits to their left at x = 8.
      this.lmsFrameLabelInts.Location = new System.Drawing.Point(216, 30);
      this.lmsFrameLabelInts.Name = "lmsFrameLabelInts";
      this.lmsFrameLabelInts.Size = new System.Drawing.Size(488, 60);
      this.lmsFrameLabelInts.TabIndex = 1;
      // Visible text comes from the resource table by key, so labels follow the current language.
      this.lmsFrameLabelInts.Text = ResObj.Instance.GetString("ID_Module_FRETApp_MeanInt");


      // 
      // lmsTextCh3
      // 
      this.lmsTextCh3.AutoSubmit = false;
      this.lmsTextCh3.BackColor = System.Drawing.Color.White;
      this.lmsTextCh3.Border = true;
      this.lmsTextCh3.BorderColorBottom = System.Drawing.Color.FromArgb(127, 128, 128);
      this.lmsTextCh3.BorderColorTop = System.Drawing.Color.FromArgb(35, 39, 46);
      this.lmsTextCh3.Font = new System.Drawing.Font("Arial", 8F);
      this.lmsTextCh3.ForeColor = System.Drawing.Color.Black;
      this.lmsTextCh3.LMSContextMenu = null;
      this.lmsTextCh3.Location = new System.Drawing.Point(296, 32);
      this.lmsTextCh3.Name = "lmsTextCh3";
      this.lmsTextCh3.Size = new System.Drawing.Size(56, 20);
      this.lmsTextCh3.SubmitInterval = 2000;
      this.lmsTextCh3.TabIndex = 5;
      this.lmsTextCh3.Text = "";
      // Users can't type here; the value only changes through DisplayParamsForImage when the
      // parameter entry is updated.
      this.lmsTextCh3.ReadOnly = true;


      // 
      // lmsTextCh2
      // 
      this.lmsTextCh2.AutoSubmit = false;
      this.lmsTextCh2.BackColor = System.Drawing.Color.White;
      this.lmsTextCh2.Border = true;
      this.lmsTextCh2.BorderColorBottom = System.Drawing.Color.FromArgb(127, 128, 128);
      this.lmsTextCh2.BorderColorTop = System.Drawing.Color.FromArgb(35, 39, 46);
      this.lmsTextCh2.Font = new System.Drawing.Font("Arial", 8F);
      this.lmsTextCh2.ForeColor = System.Drawing.Color.Black;
      this.lmsTextCh2.LMSContextMenu = null;
      this.lmsTextCh2.Location = new System.Drawing.Point(176, 32);
      this.lmsTextCh2.Name = "lmsTextCh2";
      this.lmsTextCh2.Size = new System.Drawing.Size(56, 20);
      this.lmsTextCh2.SubmitInterval = 2000;
      this.lmsTextCh2.TabIndex = 4;
      this.lmsTextCh2.Text = "";
      this.lmsTextCh2.ReadOnly = true;


      // 
      // lmsTextCh1
      // 
      this.lmsTextCh1.AutoSubmit = false;
      this.lmsTextCh1.BackColor = System.Drawing.Color.White;
      this.lmsTextCh1.Border = true;
      this.lmsTextCh1.BorderColorBottom = System.Drawing.Color.FromArgb(127, 128, 128);
      this.lmsTextCh1.BorderColorTop = System.Drawing.Color.FromArgb(35, 39, 46);
      this.lmsTextCh1.Font = new System.Drawing.Font("Arial", 8F);
      this.lmsTextCh1.ForeColor = System.Drawing.Color.Black;
      this.lmsTextCh1.LMSContextMenu = null;
      this.lmsTextCh1.Location = new System.Drawing.Point(56, 32);
      this.lmsTextCh1.Name = "lmsTextCh1";
      this.lmsTextCh1.Size = new System.Drawing.Size(56, 20);
      this.lmsTextCh1.SubmitInterval = 2000;
      this.lmsTextCh1.TabIndex = 3;
      this.lmsTextCh1.Text = "";
      this.lmsTextCh1.ReadOnly = true;


      // 
      // lmsLabelCh3
      // 
      this.lmsLabelCh3.Font = new System.Drawing.Font("UniversCond", 8F);
      this.lmsLabelCh3.LMSContextMenu = null;
      this.lmsLabelCh3.Location = new System.Drawing.Point(248, 32);
      this.lmsLabelCh3.Name = "lmsLabelCh3";
      this.lmsLabelCh3.Size = new System.Drawing.Size(40, 24);
      this.lmsLabelCh3.TabIndex = 2;
      this.lmsLabelCh3.Text = ResObj.Instance.GetString("ID_Module_FRETCalc_Ch3");


      // 
      // lmsLabelCh2
      // 
      this.lmsLabelCh2.Font = new System.Drawing.Font("UniversCond", 8F);
      this.lmsLabelCh2.LMSContextMenu = null;
      this.lmsLabelCh2.Location = new System.Drawing.Point(128, 32);
      this.lmsLabelCh2.Name = "lmsLabelCh2";
      this.lmsLabelCh2.Size = new System.Drawing.Size(40, 24);
      this.lmsLabelCh2.TabIndex = 1;
      this.lmsLabelCh2.Text = ResObj.Instance.GetString("ID_Module_FRETCalc_Ch2");


      // 
      // lmsLabelCh1
      // 
      this.lmsLabelCh1.Font = new System.Drawing.Font("UniversCond", 8F);
      this.lmsLabelCh1.LMSContextMenu = null;
      this.lmsLabelCh1.Location = new System.Drawing.Point(8, 32);
      this.lmsLabelCh1.Name = "lmsLabelCh1";
      this.lmsLabelCh1.Size = new System.Drawing.Size(40, 24);
      this.lmsLabelCh1.TabIndex = 0;
      this.lmsLabelCh1.Text = ResObj.Instance.GetString("ID_Module_FRETCalc_Ch1");
      

      // 
      // lmsButtonAccept
      // 
      this.lmsButtonAccept.BackColor = System.Drawing.SystemColors.Control;
      this.lmsButtonAccept.FixAlignment = true;
      this.lmsButtonAccept.FixButtonSize = ButtonSize.Normal;
      this.lmsButtonAccept.Font = new System.Drawing.Font("UniversCond", 8F);
      this.lmsButtonAccept.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
      this.lmsButtonAccept.LMSContextMenu = null;
      this.lmsButtonAccept.Location = new System.Drawing.Point(376, 27);
      this.lmsButtonAccept.Name = "lmsButtonAccept";
      this.lmsButtonAccept.SecondTextLine = "";
      this.lmsButtonAccept.Size = new System.Drawing.Size(88, 25);
      this.lmsButtonAccept.TabIndex = 6;
      this.lmsButtonAccept.Text = ResObj.Instance.GetString("ID_Module_FRET_Accept");
      this.lmsButtonAccept.Valid = false;
      // Pressing Accept parses the three read-only boxes and publishes them into the parameter
      // set.
      this.lmsButtonAccept.Click += new System.EventHandler(this.OnAccept);
               
      
      // 
      // lmsFrameLabelCoeff
      // 
      this.lmsFrameLabelCoeff.Controls.Add(this.lmsTextBoxCoeff4);
      this.lmsFrameLabelCoeff.Controls.Add(this.lmsTextBoxCoeff3);
      this.lmsFrameLabelCoeff.Controls.Add(this.lmsTextBoxCoeff2);
      this.lmsFrameLabelCoeff.Controls.Add(this.lmsTextBoxCoeff1);
      this.lmsFrameLabelCoeff.Controls.Add(this.lmsLabelDelta);
      this.lmsFrameLabelCoeff.Controls.Add(this.lmsLabelGamma);
      this.lmsFrameLabelCoeff.Controls.Add(this.lmsLabelBeta);
      this.lmsFrameLabelCoeff.Controls.Add(this.lmsLabelAlpha);
      this.lmsFrameLabelCoeff.Font = new System.Drawing.Font("UniversCond", 8F);
      this.lmsFrameLabelCoeff.LMSContextMenu = null;
      this.lmsFrameLabelCoeff.Location = new System.Drawing.Point(216, 100);
      this.lmsFrameLabelCoeff.Name = "lmsFrameLabelCoeff";
      this.lmsFrameLabelCoeff.Size = new System.Drawing.Size(488, 60);
      this.lmsFrameLabelCoeff.TabIndex = 2;
      this.lmsFrameLabelCoeff.Text = ResObj.Instance.GetString("ID_Module_FRETCalc_FRETCoeff");
      

      // 
      // lmsTextBoxCoeff1
      // 
      this.lmsTextBoxCoeff1.AutoSubmit = false;
      this.lmsTextBoxCoeff1.BackColor = System.Drawing.Color.White;
      this.lmsTextBoxCoeff1.Border = true;
      this.lmsTextBoxCoeff1.BorderColorBottom = System.Drawing.Color.FromArgb(127, 128, 128);
      this.lmsTextBoxCoeff1.BorderColorTop = System.Drawing.Color.FromArgb(35, 39, 46);
      this.lmsTextBoxCoeff1.Font = new System.Drawing.Font("Arial", 8F);
      this.lmsTextBoxCoeff1.ForeColor = System.Drawing.Color.Black;
      this.lmsTextBoxCoeff1.LMSContextMenu = null;
      this.lmsTextBoxCoeff1.Location = new System.Drawing.Point(48, 32);
      this.lmsTextBoxCoeff1.Name = "lmsTextBoxCoeff1";
      this.lmsTextBoxCoeff1.Size = new System.Drawing.Size(56, 20);
      this.lmsTextBoxCoeff1.SubmitInterval = 2000;
      this.lmsTextBoxCoeff1.TabIndex = 8;
      this.lmsTextBoxCoeff1.Text = "";
      // Each coefficient box shares the same key filter, which cancels refused characters by
      // marking the event handled.
      this.lmsTextBoxCoeff1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnNumericKeyPress);
      // Each box has its own submit handler that writes exactly one of Alpha, Beta, Gamma or
      // Delta.
      this.lmsTextBoxCoeff1.TextSubmitted += new System.EventHandler(this.lmsTextBoxCoeff1_TextSubmitted);


      // 
      // lmsTextBoxCoeff2
      // 
      this.lmsTextBoxCoeff2.AutoSubmit = false;
      this.lmsTextBoxCoeff2.BackColor = System.Drawing.Color.White;
      this.lmsTextBoxCoeff2.Border = true;
      this.lmsTextBoxCoeff2.BorderColorBottom = System.Drawing.Color.FromArgb(127, 128, 128);
      this.lmsTextBoxCoeff2.BorderColorTop = System.Drawing.Color.FromArgb(35, 39, 46);
      this.lmsTextBoxCoeff2.Font = new System.Drawing.Font("Arial", 8F);
      this.lmsTextBoxCoeff2.ForeColor = System.Drawing.Color.Black;
      this.lmsTextBoxCoeff2.LMSContextMenu = null;
      this.lmsTextBoxCoeff2.Location = new System.Drawing.Point(168, 32);
      this.lmsTextBoxCoeff2.Name = "lmsTextBoxCoeff2";
      this.lmsTextBoxCoeff2.Size = new System.Drawing.Size(56, 20);
      this.lmsTextBoxCoeff2.SubmitInterval = 2000;
      this.lmsTextBoxCoeff2.TabIndex = 9;
      this.lmsTextBoxCoeff2.Text = "";
      this.lmsTextBoxCoeff2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnNumericKeyPress);
      this.lmsTextBoxCoeff2.TextSubmitted += new System.EventHandler(this.lmsTextBoxCoeff2_TextSubmitted);

      // 
      // lmsTextBoxCoeff3
      // 
      this.lmsTextBoxCoeff3.AutoSubmit = false;
      this.lmsTextBoxCoeff3.BackColor = System.Drawing.Color.White;
      this.lmsTextBoxCoeff3.Border = true;
      this.lmsTextBoxCoeff3.BorderColorBottom = System.Drawing.Color.FromArgb(127, 128, 128);
      this.lmsTextBoxCoeff3.BorderColorTop = System.Drawing.Color.FromArgb(35, 39, 46);
      this.lmsTextBoxCoeff3.Font = new System.Drawing.Font("Arial", 8F);
      this.lmsTextBoxCoeff3.ForeColor = System.Drawing.Color.Black;
      this.lmsTextBoxCoeff3.LMSContextMenu = null;
      this.lmsTextBoxCoeff3.Location = new System.Drawing.Point(288, 32);
      this.lmsTextBoxCoeff3.Name = "lmsTextBoxCoeff3";
      this.lmsTextBoxCoeff3.Size = new System.Drawing.Size(56, 20);
      this.lmsTextBoxCoeff3.SubmitInterval = 2000;
      this.lmsTextBoxCoeff3.TabIndex = 10;
      this.lmsTextBoxCoeff3.Text = "";
      this.lmsTextBoxCoeff3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnNumericKeyPress);
      this.lmsTextBoxCoeff3.TextSubmitted += new System.EventHandler(this.lmsTextBoxCoeff3_TextSubmitted);

      // 
      // lmsTextBoxCoeff4
      // 
      this.lmsTextBoxCoeff4.AutoSubmit = false;
      this.lmsTextBoxCoeff4.BackColor = System.Drawing.Color.White;
      this.lmsTextBoxCoeff4.Border = true;
      this.lmsTextBoxCoeff4.BorderColorBottom = System.Drawing.Color.FromArgb(127, 128, 128);
      this.lmsTextBoxCoeff4.BorderColorTop = System.Drawing.Color.FromArgb(35, 39, 46);
      this.lmsTextBoxCoeff4.Font = new System.Drawing.Font("Arial", 8F);
      this.lmsTextBoxCoeff4.ForeColor = System.Drawing.Color.Black;
      this.lmsTextBoxCoeff4.LMSContextMenu = null;
      this.lmsTextBoxCoeff4.Location = new System.Drawing.Point(420, 32);
      this.lmsTextBoxCoeff4.Name = "lmsTextBoxCoeff4";
      this.lmsTextBoxCoeff4.Size = new System.Drawing.Size(56, 20);
      this.lmsTextBoxCoeff4.SubmitInterval = 2000;
      this.lmsTextBoxCoeff4.TabIndex = 11;
      this.lmsTextBoxCoeff4.Text = "";
      this.lmsTextBoxCoeff4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnNumericKeyPress);
      this.lmsTextBoxCoeff4.TextSubmitted += new System.EventHandler(this.lmsTextBoxCoeff4_TextSubmitted);
			
			
      // 
      // lmsLabelDelta
      // 
      this.lmsLabelDelta.Font = new System.Drawing.Font("Symbol", 12F);
      this.lmsLabelDelta.LMSContextMenu = null;
      this.lmsLabelDelta.Location = new System.Drawing.Point(366, 24);
      this.lmsLabelDelta.Name = "lmsLabelDelta";
      this.lmsLabelDelta.Size = new System.Drawing.Size(48, 32);
      this.lmsLabelDelta.TabIndex = 3;
      // The Symbol font draws Latin letters as Greek glyphs, so 'd' + " = " shows delta; a, b and
      // g below do the same for alpha, beta and gamma.
      this.lmsLabelDelta.Text = 'd' + " = ";
      this.lmsLabelDelta.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      
      // 
      // lmsLabelGamma
      // 
      this.lmsLabelGamma.Font = new System.Drawing.Font("Symbol", 12F);
      this.lmsLabelGamma.LMSContextMenu = null;
      this.lmsLabelGamma.Location = new System.Drawing.Point(244, 24);
      this.lmsLabelGamma.Name = "lmsLabelGamma";
      this.lmsLabelGamma.Size = new System.Drawing.Size(40, 32);
      this.lmsLabelGamma.TabIndex = 2;
      this.lmsLabelGamma.Text = 'g' + " = ";
      this.lmsLabelGamma.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      
      // 
      // lmsLabelBeta
      // 
      this.lmsLabelBeta.Font = new System.Drawing.Font("Symbol", 12F);
      this.lmsLabelBeta.LMSContextMenu = null;
      this.lmsLabelBeta.Location = new System.Drawing.Point(130, 24);
      this.lmsLabelBeta.Name = "lmsLabelBeta";
      this.lmsLabelBeta.Size = new System.Drawing.Size(32, 32);
      this.lmsLabelBeta.TabIndex = 1;
      this.lmsLabelBeta.Text = 'b' + " = ";
      this.lmsLabelBeta.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      
      // 
      // lmsLabelAlpha
      // 
      this.lmsLabelAlpha.Font = new System.Drawing.Font("Symbol", 12F);
      this.lmsLabelAlpha.LMSContextMenu = null;
      this.lmsLabelAlpha.Location = new System.Drawing.Point(16, 24);
      this.lmsLabelAlpha.Name = "lmsLabelAlpha";
      this.lmsLabelAlpha.Size = new System.Drawing.Size(32, 32);
      this.lmsLabelAlpha.TabIndex = 0;
      this.lmsLabelAlpha.Text = 'a' + " = ";
      this.lmsLabelAlpha.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      

      // 
      // lmsFrameLabelMethod
      //       
      this.lmsFrameLabelMethod.Controls.Add(this.lmsComboMethod);
      this.lmsFrameLabelMethod.Controls.Add(this.lmsLabelMethod);
      this.lmsFrameLabelMethod.Font = new System.Drawing.Font("UniversCond", 8F);
      this.lmsFrameLabelMethod.LMSContextMenu = null;
      this.lmsFrameLabelMethod.Location = new System.Drawing.Point(8,30);
      this.lmsFrameLabelMethod.Name = "lmsFrameLabelMethod";
      this.lmsFrameLabelMethod.Size = new System.Drawing.Size(200,100);
      // Overrides the height of 100 set just above so the frame spans both right-hand frames: 100
      // + 60 − 30 = 130. It relies on those frames being positioned earlier in this method.
      this.lmsFrameLabelMethod.Height = this.lmsFrameLabelCoeff.Top + this.lmsFrameLabelCoeff.Height - this.lmsFrameLabelInts.Top;
      this.lmsFrameLabelMethod.TabIndex = 3;
      this.lmsFrameLabelMethod.Text = ResObj.Instance.GetString("ID_Module_FRETCalc_FRET");

      // 
      // lmsLabelMethod
      // 
      this.lmsLabelMethod.Font = new System.Drawing.Font("UniversCond", 8F);
      this.lmsLabelMethod.LMSContextMenu = null;
      this.lmsLabelMethod.Location = new System.Drawing.Point(16, 32);
      this.lmsLabelMethod.Name = "lmsLabelMethod";
      this.lmsLabelMethod.Size = new System.Drawing.Size(56, 24);
      this.lmsLabelMethod.TabIndex = 0;
      this.lmsLabelMethod.Text = ResObj.Instance.GetString("ID_Module_FRETCalc_Method");

      // 
      // lmsComboMethod
      // 
      this.lmsComboMethod.BackColor = System.Drawing.SystemColors.Control;
      this.lmsComboMethod.DataSource = null;
      this.lmsComboMethod.Font = new System.Drawing.Font("UniversCond", 8F);
      this.lmsComboMethod.ForeColor = System.Drawing.Color.White;
      this.lmsComboMethod.ItemHeight = 13;
      this.lmsComboMethod.LMSContextMenu = null;
      this.lmsComboMethod.Location = new System.Drawing.Point(72, 24);
      this.lmsComboMethod.MaxDropDownItem = 10;
      this.lmsComboMethod.Name = "lmsComboMethod";
      this.lmsComboMethod.ReadOnly = false;
      this.lmsComboMethod.SelectedIndex = -1;
      this.lmsComboMethod.SelectedItem = null;
      this.lmsComboMethod.Size = new System.Drawing.Size(120, 23);
      this.lmsComboMethod.TabIndex = 1;
      this.lmsComboMethod.Text = "";
      // Index 0 is Jalink, 1 Wouters and 2 Japanese, and SetMethodIndex finds these same strings
      // by comparing text.
      this.lmsComboMethod.Items.Add(ResObj.Instance.GetString("ID_Module_FRETCalc_Jalink"));
      this.lmsComboMethod.Items.Add(ResObj.Instance.GetString("ID_Module_FRETCalc_Wouters"));
      this.lmsComboMethod.Items.Add(ResObj.Instance.GetString("ID_Module_FRETCalc_Japanese"));
      // The default selection is set before the change handler is attached, so this first
      // selection never reaches the handler. That matters because m_RequiredMethod is still
      // unassigned while InitControl runs.
      this.lmsComboMethod.SelectedIndex = 0;
      this.lmsComboMethod.ReadOnly = true;
      this.lmsComboMethod.SelectedIndexChanged += new System.EventHandler(this.lmsComboMethod_SelectedIndexChanged);

			
      // 
      // ModuleFRETCalcApp
      // 
      this.Size = new System.Drawing.Size(728,170);
      this.Text = ResObj.Instance.GetString("ID_ModuleFRETCalcApp_Text");
      this.Name = "ModuleFRETCalcApp";
      this.PanelState = ControlPanelState.Opened;
      this.PanelStyle = ControlPanelStyle.Dark;
      this.Controls.Add(this.lmsFrameLabelCoeff);
      this.Controls.Add(this.lmsFrameLabelInts);
      this.Controls.Add(this.lmsFrameLabelMethod);
    
      // End
      this.lmsFrameLabelMethod.ResumeLayout(false);
      this.lmsFrameLabelInts.ResumeLayout(false);
      this.lmsFrameLabelCoeff.ResumeLayout(false);
      this.ResumeLayout(false);

      
    }

     /// <summary>
    /// ModuleFRETCalcApp Dispose.
    /// Detaches and disposes the parameter observer.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Both observers are detached and disposed here.
      if( disposing && ( null != m_Observer2 ) )
      {
        // Removing a newly created delegate works because C# delegates compare equal by target and
        // method; clearing the field makes a repeated Dispose skip this block.
        m_Observer2.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
        m_Observer2.Dispose();
        m_Observer2 = null;
      }
      // The parameter observer is detached after the method observer, and both before the base
      // panel is disposed.
      if( disposing && ( null != m_Observer ) )
      {
        m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
        m_Observer.Dispose();
        m_Observer = null;
      }
      base.Dispose( disposing );
    }
    
    
   
    /// <summary>
		/// OnUpdateObserver.
		/// This function is called when an observed subject entry has been
		/// updated by another module. The FRET parameters or the selected
		/// method may have changed and this module redisplays them.
		/// </summary>
		/// <param name="sender">The object wishing to interact with this module</param>
		/// <param name="e">Event arguments passed from the calling module</param>
		protected virtual void OnUpdateObserver(object sender, EventArgs e)
		{
			// Update the display if the FRET parameters or the required method changed
			if ( m_Observer.HasEntryChanged(m_EntryFRETCalcParams) ||
           m_Observer2.HasEntryChanged(m_RequiredMethod))
			{
        // Redraws every control from both entries, not only the part that changed.
        this.DisplayParamsForImage();
			}
		}


    private void OnAccept(object sender, EventArgs e)
    {
        // The set's ChannelBackgroundIntensities must have at least three elements, or the writes
        // below fail.
        ImageProcessing.FRETFilter.ParameterSet FRETParams = 
       (ImageProcessing.FRETFilter.ParameterSet)m_EntryFRETCalcParams.Get();
      // send data down the subject
      FRETParams.ChannelBackgroundIntensities[0] =Convert.ToDouble(this.lmsTextCh1.Text);
      FRETParams.ChannelBackgroundIntensities[1] = Convert.ToDouble(this.lmsTextCh2.Text);
      FRETParams.ChannelBackgroundIntensities[2] = Convert.ToDouble(this.lmsTextCh3.Text);

      // The edited set is stored back before observers are notified, so they read the new values.
      m_EntryFRETCalcParams.Set(FRETParams);
      // The same notification call is used by each coefficient handler.
      SubjectManager.Update(m_Observer);
      
    }


    /// <summary>
    /// Copies the entry values into the controls: intensities with two decimals, coefficients with
    /// default formatting, and the method as a combo selection. It is called by the constructor and
    /// by OnUpdateObserver.
    /// </summary>
    private void DisplayParamsForImage()
    {
      try
      {
        ImageProcessing.FRETFilter.ParameterSet FRETParams = 
			    (ImageProcessing.FRETFilter.ParameterSet)m_EntryFRETCalcParams.Get();

        // Rounded for display, so after Accept a stored 3.14159 comes back as 3.14, since OnAccept
        // parses this text.
        this.lmsTextCh1.Text = FRETParams.ChannelBackgroundIntensities[0].ToString(NUMERIC_FORMAT_STRING);
        this.lmsTextCh2.Text = FRETParams.ChannelBackgroundIntensities[1].ToString(NUMERIC_FORMAT_STRING);
        this.lmsTextCh3.Text = FRETParams.ChannelBackgroundIntensities[2].ToString(NUMERIC_FORMAT_STRING);

        // Default ToString keeps full precision, so the coefficients are not rounded on the way
        // back.
        this.lmsTextBoxCoeff1.Text = FRETParams.Alpha.ToString();
        this.lmsTextBoxCoeff2.Text = FRETParams.Beta.ToString();
        this.lmsTextBoxCoeff3.Text = FRETParams.Gamma.ToString();
        this.lmsTextBoxCoeff4.Text = FRETParams.Delta.ToString();

        // The stored int is cast to the enum and mapped to a combo item by SetMethodIndex.
        ImageProcessing.FRETMethod method = (ImageProcessing.FRETMethod)m_RequiredMethod.Get();
        SetMethodIndex(method);
      }
      catch (System.Exception Ex)
      {
        System.String Message = Ex.Message;
        // Any failure while reading or formatting is passed on to the caller.
        throw Ex;
      }
    }

    /// <summary>
    /// Runs for each coefficient box; a character refused by ValidateNumericKeyPress is marked
    /// handled and never reaches the text.
    /// </summary>
    private void OnNumericKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
      // Pass to verify that keyed character is a numeric character or
      // a backspace.
      if (!ValidateNumericKeyPress(e.KeyChar, (RALVONOTextBox)sender))
        e.Handled = true;
		}

    /// <summary>
    /// Maps the selected localized item back to a FRETMethod and stores it as an int in
    /// m_RequiredMethod.
    /// </summary>
    private void lmsComboMethod_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      ImageProcessing.FRETMethod MethodChanged = ImageProcessing.FRETMethod.JALINK;
      // Assumes an item is selected; the mapping is by text, not by index.
      string  strMethod = lmsComboMethod.SelectedItem.ToString();
      // Any text other than the Wouters or Japanese string falls back to JALINK from the initial
      // value above.
      if (strMethod == ResObj.Instance.GetString("ID_Module_FRETCalc_Wouters"))
      {
        MethodChanged = ImageProcessing.FRETMethod.WOUTER;
      }
       if (strMethod == ResObj.Instance.GetString("ID_Module_FRETCalc_Japanese"))
      {
        MethodChanged = ImageProcessing.FRETMethod.JAPAN;
      }
      // The enum is stored as its int value, which DisplayParamsForImage casts back.
      m_RequiredMethod.Set((int)MethodChanged);
      // Unlike the other writers, this call passes no observer.
      SubjectManager.Update();
    }

    /// <summary>
    /// Parses the box text as a double and stores it in Alpha. Getting the set, changing one field
    /// and Setting it back leaves the other fields as they were read.
    /// </summary>
    private void lmsTextBoxCoeff1_TextSubmitted(object sender, System.EventArgs e)
    {
      RALVONOTextBox theControl = (RALVONOTextBox)sender;
      
      try
      {
        string validInput = theControl.Text;

        double AlphaCoeff = Convert.ToDouble(validInput);

        ImageProcessing.FRETFilter.ParameterSet FRETParams = 
          (ImageProcessing.FRETFilter.ParameterSet)m_EntryFRETCalcParams.Get();
        
        FRETParams.Alpha = AlphaCoeff;
        m_EntryFRETCalcParams.Set(FRETParams);

        // Observers are told only after the new Alpha has been stored.
        SubjectManager.Update(m_Observer);
      }
      catch (System.Exception Ex)
      {
        System.String Message = Ex.Message;
        // On a parse or update failure, focus returns to the box so the value can be corrected;
        // nothing is written.
        theControl.Focus();
      }
    }

    /// <summary>
    /// Same flow as the Alpha handler, storing the parsed value in Beta.
    /// </summary>
    private void lmsTextBoxCoeff2_TextSubmitted(object sender, System.EventArgs e)
    {
      RALVONOTextBox theControl = (RALVONOTextBox)sender;
      
      try
      {
        string validInput = theControl.Text;

        double BetaCoeff = Convert.ToDouble(validInput);

        ImageProcessing.FRETFilter.ParameterSet FRETParams = 
          (ImageProcessing.FRETFilter.ParameterSet)m_EntryFRETCalcParams.Get();
        
        FRETParams.Beta = BetaCoeff;
        m_EntryFRETCalcParams.Set(FRETParams);

        SubjectManager.Update(m_Observer);
      }
      catch (System.Exception Ex)
      {
        System.String Message = Ex.Message;
        theControl.Focus();
      }
    }

    /// <summary>
    /// Same flow as the Alpha handler, storing the parsed value in Gamma.
    /// </summary>
    private void lmsTextBoxCoeff3_TextSubmitted(object sender, System.EventArgs e)
    {
      RALVONOTextBox theControl = (RALVONOTextBox)sender;
      
      try
      {
        string validInput = theControl.Text;

        double Gamma = Convert.ToDouble(validInput);

        ImageProcessing.FRETFilter.ParameterSet FRETParams = 
          (ImageProcessing.FRETFilter.ParameterSet)m_EntryFRETCalcParams.Get();
        
        FRETParams.Gamma = Gamma;
        m_EntryFRETCalcParams.Set(FRETParams);

        SubjectManager.Update(m_Observer);
      }
      catch (System.Exception Ex)
      {
        System.String Message = Ex.Message;
        theControl.Focus();
      }
    }

    /// <summary>
    /// Same flow as the Alpha handler, storing the parsed value in Delta.
    /// </summary>
    private void lmsTextBoxCoeff4_TextSubmitted(object sender, System.EventArgs e)
    {
      RALVONOTextBox theControl = (RALVONOTextBox)sender;
      
      try
      {
        string validInput = theControl.Text;

        double Delta = Convert.ToDouble(validInput);

        ImageProcessing.FRETFilter.ParameterSet FRETParams = 
          (ImageProcessing.FRETFilter.ParameterSet)m_EntryFRETCalcParams.Get();
        
        FRETParams.Delta = Delta;
        m_EntryFRETCalcParams.Set(FRETParams);

        SubjectManager.Update(m_Observer);
      }
      catch (System.Exception Ex)
      {
        System.String Message = Ex.Message;
        theControl.Focus();
      }
    }

    /// <summary>
    /// Chooses a resource key for the method, then selects the combo item whose text equals that
    /// key's localized string.
    /// </summary>
    private void SetMethodIndex(ImageProcessing.FRETMethod eMethod)
    {      
      // JALINK and any value not listed below keep the Jalink key.
      string strMethod = "ID_Module_FRETCalc_Jalink";//Jalink
      switch (eMethod)
      {
        case ImageProcessing.FRETMethod.WOUTER:
          strMethod = "ID_Module_FRETCalc_Wouters";
          break;
        case ImageProcessing.FRETMethod.JAPAN:
          strMethod = "ID_Module_FRETCalc_Japanese";
          break;
        default:
          break;
      }
      // Every item is checked with no break, so if two items matched, the last one would stay
      // selected. If none matches, the selection is left as it was.
      for (int i=0; i < lmsComboMethod.Items.Count; i++)
      {        
        // Compares localized text, so items and lookups must come from the same resource table and
        // language.
        if (ResObj.Instance.GetString(strMethod) == lmsComboMethod.Items[i].ToString())
        {
          lmsComboMethod.SelectedIndex = i;
        } 
      }
    }

    


 }
}
