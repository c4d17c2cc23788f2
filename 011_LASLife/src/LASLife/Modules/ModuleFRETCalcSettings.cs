/*
 * Presents a docked settings panel for a FRET calculation and keeps it in step with a shared
 * FRETCalcParams subject entry. Four radio buttons pick one of four mean-intensity sets: donor or
 * acceptor, background or signal. The panel shows that set's three channel intensities, the four
 * coefficients and the channel 2 and channel 3 pixel shifts. Every edit follows one path: read the
 * params from the entry, change fields, Set them back and call SubjectManager.Update. An observer
 * registered on the same entry redraws the panel when that entry changes, and the Accept button
 * writes the shown intensities back into the selected set before raising a separate boolean accept
 * entry.
 */
using System;
using System.Globalization;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using VelmeTro.GUI;

using ResLibrary;
using LASLife.Process;
using SoftwarePatterns;

namespace LASLife.Modules {
    /// <summary>
    /// Summary description for ModuleFRETCalcSettings.
    /// </summary>
    public class ModuleFRETCalcSettings : LMSControlPanel {
        /// <summary>
        /// Character code compared against KeyPress input. The char is promoted to int for the
        /// comparison, so only the backspace character, code 8, matches.
        /// </summary>
        const int BACKSPACE = 8;
        const string NUMERIC_FORMAT_STRING = "0.00";

        /// <summary>
        /// Child controls, grouped by frame. The calibration frame holds the four radio buttons.
        /// The intensities frame holds three channel labels with read-only boxes and the Accept
        /// button. The coefficient frame holds four symbol labels and four value labels. The
        /// pixel-shift frame holds x and y spinners for two channel shifts.
        /// </summary>
        private VelmeTro.GUI.RALVONOFrameLabel lmsFrameLabelCal;
        private VelmeTro.GUI.LMSRadioButton lmsRadioDonorBackground;
        private VelmeTro.GUI.LMSRadioButton lmsRadioDonorSignal;
        private VelmeTro.GUI.LMSRadioButton lmsRadioAcceptorSignal;
        private VelmeTro.GUI.LMSRadioButton lmsRadioAcceptorBackground;
        private VelmeTro.GUI.RALVONOFrameLabel lmsFrameLabelInts;
        private VelmeTro.GUI.LMSLabel lmsLabelCh1;
        private VelmeTro.GUI.LMSLabel lmsLabelCh2;
        private VelmeTro.GUI.LMSLabel lmsLabelCh3;
        private VelmeTro.GUI.RALVONOTextBox lmsTextCh1;
        private VelmeTro.GUI.RALVONOTextBox lmsTextCh2;
        private VelmeTro.GUI.RALVONOTextBox lmsTextCh3;
        private VelmeTro.GUI.RALVONOFrameLabel lmsFrameLabelCoeff;
        private VelmeTro.GUI.LMSLabel lmsLabelAlpha;
        private VelmeTro.GUI.LMSLabel lmsLabelBeta;
        private VelmeTro.GUI.LMSLabel lmsLabelGamma;
        private VelmeTro.GUI.LMSLabel lmsLabelDelta;
        private VelmeTro.GUI.LMSLabel lmsLabelCoeff1;
        private VelmeTro.GUI.LMSLabel lmsLabelCoeff2;
        private VelmeTro.GUI.LMSLabel lmsLabelCoeff3;
        private VelmeTro.GUI.LMSLabel lmsLabelCoeff4;
        private VelmeTro.GUI.RALVONOFrameLabel lmsFrameLabelPxlShft;
        private VelmeTro.GUI.LMSLabel lmsLabelShift1;
        private VelmeTro.GUI.LMSLabel lmsLabelShift2;
        private VelmeTro.GUI.LMSLabel lmsLabelX1;
        private VelmeTro.GUI.LMSLabel lmsLabelY1;
        private VelmeTro.GUI.LMSLabel lmsLabelX2;
        private VelmeTro.GUI.LMSLabel lmsLabelY2;
        /// <summary>
        /// Spinner-to-field mapping, used both when displaying and when storing. X1 and Y1 hold the
        /// channel 2 to 1 shift (ShiftX2To1Donor, ShiftY2To1Donor). X2 and Y2 hold the channel 3 to
        /// 1 shift (ShiftX3To1Donor, ShiftY3To1Donor).
        /// </summary>
        private VelmeTro.GUI.LMSNumericUpDown lmsNumUpDownX1;
        private VelmeTro.GUI.LMSNumericUpDown lmsNumUpDownY1;
        private VelmeTro.GUI.LMSNumericUpDown lmsNumUpDownX2;
        private VelmeTro.GUI.LMSNumericUpDown lmsNumUpDownY2;
        private VelmeTro.GUI.LMSButton lmsButtonAccept;

        /// <summary>
        /// Created in the constructor and registered only on the params entry, so writes to the
        /// accept entry never reach OnUpdateObserver. The single-value handlers also pass it to
        /// SubjectManager.Update. Dispose sets it to null.
        /// </summary>
        private SoftwarePatterns.IObserver m_Observer;
        /// <summary>
        /// Shared parameter entry that every handler reads, changes and sets back. The caller
        /// supplies it, and this panel never replaces it.
        /// </summary>
        private SoftwarePatterns.ITSubjectEntry<FRETCalcParams> m_EntryFRETCalcParams;
        /// <summary>
        /// Boolean entry that this panel only writes, setting it to true after Accept has stored
        /// the intensities.
        /// </summary>
        private SoftwarePatterns.ITSubjectEntry<bool> m_EntryAccept;

        /// <summary>
        /// Together with m_bBackground, picks which of the four intensity sets the channel boxes
        /// show and Accept writes. The pairs are: true/true donor background, true/false donor
        /// signal, false/true acceptor background, false/false acceptor signal. Both start true to
        /// match the donor background radio button that InitControl checks.
        /// </summary>
        private bool m_bDonor = true;
        private bool m_bBackground = true;

        /// <summary>
        /// Stores both entries before creating the observer, because registration and the first
        /// display both read m_EntryFRETCalcParams. InitControl has to come before
        /// DisplayParamsForImage; in the other order the display would write into controls that do
        /// not exist yet and throw a NullReferenceException.
        /// </summary>
        public ModuleFRETCalcSettings(
            SoftwarePatterns.ITSubjectEntry<FRETCalcParams> FRETCalcParameterSet, 
            SoftwarePatterns.ITSubjectEntry<bool> Accept)
        {
            m_EntryFRETCalcParams = FRETCalcParameterSet;
            m_EntryAccept = Accept;

            m_Observer = SubjectManager.CreateObserver("ModuleFRETCalcSettings");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.Register(m_EntryFRETCalcParams);
            InitControl();
            // The spinners' ValueChanged handlers are already attached at this point. Any change
            // event raised while loading the stored shifts therefore runs them and sets the same
            // shift value back into the entry.
            DisplayParamsForImage();
        }
        
        #region Numeric Key Validation
        /// <summary>
        /// Filters KeyPress input as numeric only
        /// </summary>
        /// <returns>boolean value in as to whether or not the value is valid</returns>
        /// 
        public static bool ValidateNumericKeyPress(char cKeyChar, RALVONOTextBox txtControl)
        {
            // Starts from accepted and narrows in two passes. First, the key must be a digit,
            // backspace or the culture's decimal separator. Second, a separator is refused if the
            // box already holds one. Only the first character of NumberDecimalSeparator is
            // compared, and a minus sign or thousands separator fails the first pass.
            bool bRet = true;
            // get numeric format info from current culture
            NumberFormatInfo nfi = CultureInfo.CurrentCulture.NumberFormat;

            // get decimal separator - this value should be localized...
            char cDecimalSeparator = nfi.NumberDecimalSeparator[0];

            // Char.IsNumber accepts any Unicode numeric character, not only 0 to 9. Digits from
            // other scripts and characters such as superscript digits also pass this test.
            if(Char.IsNumber(cKeyChar) || cKeyChar == BACKSPACE || cKeyChar == cDecimalSeparator)
            {
                bRet = true;
            }
            else
            {
                bRet = false;
            }

            // if the key entered is the decimal separator...
            if (bRet == true && cKeyChar == cDecimalSeparator)
            {
                // check to see if one already exists in the text...
                // dont allow ".." or ".2.", etc...
                string strVal = txtControl.Text;
                // An empty box cannot contain a separator yet, so a separator typed as the first
                // character is accepted. The text can then start with it, for example .5 in a
                // culture that uses a period.
                if (strVal.Length > 0)
                {
                    // Searches the whole text, including any selected part the key would replace.
                    // With the text 12.5 and the key '.', IndexOf returns 2 and the key is
                    // refused.
                    int iDecimalSepLoc = strVal.IndexOf(cDecimalSeparator);
                    if (iDecimalSepLoc >= 0)// already exists
                    {
                        bRet = false;
                    }
                }
			}
			return bRet;
        }
        #endregion

        /// <summary>
        /// Builds every child control and wires the event handlers; the constructor calls it once.
        /// Layout is suspended on the four frames and on the panel at the start and resumed at the
        /// end, so the many position and size assignments do not each trigger a layout pass.
        /// </summary>
        protected void InitControl()
        {
            this.lmsFrameLabelCal = new VelmeTro.GUI.RALVONOFrameLabel();
            this.lmsRadioAcceptorBackground = new VelmeTro.GUI.LMSRadioButton();
            this.lmsRadioAcceptorSignal = new VelmeTro.GUI.LMSRadioButton();
            this.lmsRadioDonorSignal = new VelmeTro.GUI.LMSRadioButton();
            this.lmsRadioDonorBackground = new VelmeTro.GUI.LMSRadioButton();
            this.lmsFrameLabelInts = new VelmeTro.GUI.RALVONOFrameLabel();
            this.lmsTextCh3 = new VelmeTro.GUI.RALVONOTextBox();
            this.lmsTextCh2 = new VelmeTro.GUI.RALVONOTextBox();
            this.lmsTextCh1 = new VelmeTro.GUI.RALVONOTextBox();
            this.lmsLabelCh3 = new VelmeTro.GUI.LMSLabel();
            this.lmsLabelCh2 = new VelmeTro.GUI.LMSLabel();
            this.lmsLabelCh1 = new VelmeTro.GUI.LMSLabel();
            this.lmsButtonAccept = new VelmeTro.GUI.LMSButton();
            this.lmsFrameLabelCoeff = new VelmeTro.GUI.RALVONOFrameLabel();
            this.lmsLabelCoeff4 = new VelmeTro.GUI.LMSLabel();
            this.lmsLabelCoeff3 = new VelmeTro.GUI.LMSLabel();
            this.lmsLabelCoeff2 = new VelmeTro.GUI.LMSLabel();
            this.lmsLabelCoeff1 = new VelmeTro.GUI.LMSLabel();
            this.lmsLabelDelta = new VelmeTro.GUI.LMSLabel();
            this.lmsLabelGamma = new VelmeTro.GUI.LMSLabel();
            this.lmsLabelBeta = new VelmeTro.GUI.LMSLabel();
            this.lmsLabelAlpha = new VelmeTro.GUI.LMSLabel();
            this.lmsFrameLabelPxlShft = new VelmeTro.GUI.RALVONOFrameLabel();
            this.lmsNumUpDownX1 = new VelmeTro.GUI.LMSNumericUpDown();
            this.lmsNumUpDownY1 = new VelmeTro.GUI.LMSNumericUpDown();
            this.lmsNumUpDownX2 = new VelmeTro.GUI.LMSNumericUpDown();
            this.lmsNumUpDownY2 = new VelmeTro.GUI.LMSNumericUpDown();
            this.lmsLabelY2 = new VelmeTro.GUI.LMSLabel();
            this.lmsLabelX2 = new VelmeTro.GUI.LMSLabel();
            this.lmsLabelY1 = new VelmeTro.GUI.LMSLabel();
            this.lmsLabelX1 = new VelmeTro.GUI.LMSLabel();
            this.lmsLabelShift2 = new VelmeTro.GUI.LMSLabel();
            this.lmsLabelShift1 = new VelmeTro.GUI.LMSLabel();
            this.lmsFrameLabelCal.SuspendLayout();
            this.lmsFrameLabelInts.SuspendLayout();
            this.lmsFrameLabelCoeff.SuspendLayout();
            this.lmsFrameLabelPxlShft.SuspendLayout();
            this.SuspendLayout();
            // 
            // lmsFrameLabelCal
            // 
            this.lmsFrameLabelCal.Controls.Add(this.lmsRadioAcceptorBackground);
            this.lmsFrameLabelCal.Controls.Add(this.lmsRadioAcceptorSignal);
            this.lmsFrameLabelCal.Controls.Add(this.lmsRadioDonorSignal);
            this.lmsFrameLabelCal.Controls.Add(this.lmsRadioDonorBackground);
            // Frames and labels use UniversCond 8 pt, the channel text boxes use Arial 8 pt, and
            // the Greek coefficient labels use Symbol 12 pt.
            this.lmsFrameLabelCal.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsFrameLabelCal.LMSContextMenu = null;
            // Frames sit in three columns. Calibration starts at x 8 and is 184 wide, so it ends
            // at 192, leaving an 8 pixel gap before the intensities and coefficient frames at x
            // 200. Those end at 690. The pixel-shift frame runs from 696 to 864, inside the 880
            // pixel panel.
            this.lmsFrameLabelCal.Location = new System.Drawing.Point(8, 30);
            this.lmsFrameLabelCal.Name = "lmsFrameLabelCal";
            this.lmsFrameLabelCal.Size = new System.Drawing.Size(184, 176);
            this.lmsFrameLabelCal.TabIndex = 0;
            // Visible captions come from the resource string table through ResObj by key. Their
            // length therefore depends on the loaded resources, while the sizes set here stay
            // fixed.
            this.lmsFrameLabelCal.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_FRETCalc_Calibrations");
            // 
            // lmsRadioAcceptorBackground
            // 
            this.lmsRadioAcceptorBackground.BackColor = System.Drawing.SystemColors.Control;
            this.lmsRadioAcceptorBackground.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsRadioAcceptorBackground.ForeColor = Color.Black;
            this.lmsRadioAcceptorBackground.LMSContextMenu = null;
            this.lmsRadioAcceptorBackground.Location = new System.Drawing.Point(16, 106);
            this.lmsRadioAcceptorBackground.Name = "lmsRadioAcceptorBackground";
            // Each radio button is 160 wide at x 16, so it ends at 176, inside the 184 pixel
            // calibration frame.
            this.lmsRadioAcceptorBackground.Size = new System.Drawing.Size(160, 23);
            this.lmsRadioAcceptorBackground.TabIndex = 3;
            this.lmsRadioAcceptorBackground.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_FRETCalc_AcceptorBG");
            // Each radio button has its own handler, and each handler acts only when its own
            // button becomes checked.
            this.lmsRadioAcceptorBackground.CheckedChanged += new System.EventHandler(this.lmsRadioAcceptorBackground_CheckedChanged);
            // 
            // lmsRadioAcceptorSignal
            // 
            this.lmsRadioAcceptorSignal.BackColor = System.Drawing.SystemColors.Control;
            this.lmsRadioAcceptorSignal.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsRadioAcceptorSignal.ForeColor = Color.Black;
            this.lmsRadioAcceptorSignal.LMSContextMenu = null;
            this.lmsRadioAcceptorSignal.Location = new System.Drawing.Point(16, 143);
            this.lmsRadioAcceptorSignal.Name = "lmsRadioAcceptorSignal";
            this.lmsRadioAcceptorSignal.Size = new System.Drawing.Size(160, 23);
            this.lmsRadioAcceptorSignal.TabIndex = 2;
            this.lmsRadioAcceptorSignal.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_FRETCalc_AcceptorSignal");
            this.lmsRadioAcceptorSignal.CheckedChanged += new System.EventHandler(this.lmsRadioAcceptorSignal_CheckedChanged);
            // 
            // lmsRadioDonorSignal
            // 
            this.lmsRadioDonorSignal.BackColor = System.Drawing.SystemColors.Control;
            this.lmsRadioDonorSignal.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsRadioDonorSignal.ForeColor = Color.Black;
            this.lmsRadioDonorSignal.LMSContextMenu = null;
            this.lmsRadioDonorSignal.Location = new System.Drawing.Point(16, 69);
            this.lmsRadioDonorSignal.Name = "lmsRadioDonorSignal";
            this.lmsRadioDonorSignal.Size = new System.Drawing.Size(160, 23);
            this.lmsRadioDonorSignal.TabIndex = 1;
            this.lmsRadioDonorSignal.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_FRETCalc_DonorSignal");
            this.lmsRadioDonorSignal.CheckedChanged += new System.EventHandler(this.lmsRadioDonorSignal_CheckedChanged);
            // 
            // lmsRadioDonorBackground
            // 
            this.lmsRadioDonorBackground.BackColor = System.Drawing.SystemColors.Control;
            this.lmsRadioDonorBackground.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsRadioDonorBackground.ForeColor = Color.Black;
            this.lmsRadioDonorBackground.LMSContextMenu = null;
            // Top to bottom, the buttons are donor background, donor signal, acceptor background
            // and acceptor signal. They are spaced 37 pixels apart, at 32, 69, 106 and 143.
            this.lmsRadioDonorBackground.Location = new System.Drawing.Point(16, 32);
            this.lmsRadioDonorBackground.Name = "lmsRadioDonorBackground";
            this.lmsRadioDonorBackground.Size = new System.Drawing.Size(160, 23);
            this.lmsRadioDonorBackground.TabIndex = 0;
            this.lmsRadioDonorBackground.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_FRETCalc_DonorBackground");
            // Checked is set before the CheckedChanged handler is attached, so building the panel
            // neither runs the handler nor writes Donor and Background into the entry. m_bDonor
            // and m_bBackground already default to the matching true and true.
            this.lmsRadioDonorBackground.Checked = true;
            this.lmsRadioDonorBackground.CheckedChanged += new System.EventHandler(this.lmsRadioDonorBackground_CheckedChanged);
            // 
            // lmsFrameLabelInts
            // 
            this.lmsFrameLabelInts.Controls.Add(this.lmsTextCh3);
            this.lmsFrameLabelInts.Controls.Add(this.lmsTextCh2);
            this.lmsFrameLabelInts.Controls.Add(this.lmsTextCh1);
            this.lmsFrameLabelInts.Controls.Add(this.lmsLabelCh3);
            this.lmsFrameLabelInts.Controls.Add(this.lmsLabelCh2);
            this.lmsFrameLabelInts.Controls.Add(this.lmsLabelCh1);
            this.lmsFrameLabelInts.Controls.Add(this.lmsButtonAccept);
            this.lmsFrameLabelInts.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsFrameLabelInts.LMSContextMenu = null;
            this.lmsFrameLabelInts.Location = new System.Drawing.Point(200, 30);
            this.lmsFrameLabelInts.Name = "lmsFrameLabelInts";
            // The intensities frame is 490 by 64. Its right-most child, the Accept button, spans
            // 376 to 376 + 88 = 464, inside that width.
            this.lmsFrameLabelInts.Size = new System.Drawing.Size(490, 64);
            this.lmsFrameLabelInts.TabIndex = 1;
            this.lmsFrameLabelInts.Text = "Mean Intensities";
            this.lmsFrameLabelInts.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_FRETCalc_MeanInt");
            // 
            // lmsTextCh3
            // 
            this.lmsTextCh3.AutoSubmit = false;
            this.lmsTextCh3.BackColor = System.Drawing.Color.White;
            this.lmsTextCh3.Border = true;
            this.lmsTextCh3.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.lmsTextCh3.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
            this.lmsTextCh3.Font = new System.Drawing.Font("Arial", 8F);
            this.lmsTextCh3.ForeColor = Color.Black;
            this.lmsTextCh3.LMSContextMenu = null;
            // Each channel label sits 48 pixels left of its box, and each pair sits 120 pixels
            // after the previous one: labels at 8, 128 and 248, boxes at 56, 176 and 296. The Ch3
            // box ends at 352, before the Accept button at 376.
            this.lmsTextCh3.Location = new System.Drawing.Point(296, 32);
            this.lmsTextCh3.Name = "lmsTextCh3";
            this.lmsTextCh3.Size = new System.Drawing.Size(56, 20);
            this.lmsTextCh3.SubmitInterval = 2000;
            this.lmsTextCh3.TabIndex = 5;
            this.lmsTextCh3.Text = "";
            // The boxes are read-only, so their text is what DisplayParamsForImage wrote, and
            // Accept parses that same text back.
            this.lmsTextCh3.ReadOnly = true;            
            // 
            // lmsTextCh2
            // 
            this.lmsTextCh2.AutoSubmit = false;
            this.lmsTextCh2.BackColor = System.Drawing.Color.White;
            this.lmsTextCh2.Border = true;
            this.lmsTextCh2.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.lmsTextCh2.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
            this.lmsTextCh2.Font = new System.Drawing.Font("Arial", 8F);
            this.lmsTextCh2.ForeColor = Color.Black;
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
            this.lmsTextCh1.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.lmsTextCh1.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
            this.lmsTextCh1.Font = new System.Drawing.Font("Arial", 8F);
            this.lmsTextCh1.ForeColor = Color.Black;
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
            this.lmsLabelCh3.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_FRETCalc_Ch3");
            // 
            // lmsLabelCh2
            // 
            this.lmsLabelCh2.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabelCh2.LMSContextMenu = null;
            this.lmsLabelCh2.Location = new System.Drawing.Point(128, 32);
            this.lmsLabelCh2.Name = "lmsLabelCh2";
            this.lmsLabelCh2.Size = new System.Drawing.Size(40, 24);
            this.lmsLabelCh2.TabIndex = 1;
            this.lmsLabelCh2.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_FRETCalc_Ch2");
            // 
            // lmsLabelCh1
            // 
            this.lmsLabelCh1.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabelCh1.LMSContextMenu = null;
            this.lmsLabelCh1.Location = new System.Drawing.Point(8, 32);
            this.lmsLabelCh1.Name = "lmsLabelCh1";
            this.lmsLabelCh1.Size = new System.Drawing.Size(40, 24);
            this.lmsLabelCh1.TabIndex = 0;
            this.lmsLabelCh1.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_FRETCalc_Ch1");
            // 
            // lmsButtonAccept
            // 
            this.lmsButtonAccept.BackColor = System.Drawing.SystemColors.Control;
            this.lmsButtonAccept.FixAlignment = true;
            this.lmsButtonAccept.FixButtonSize = VelmeTro.GUI.ButtonSize.MEDIUM;
            this.lmsButtonAccept.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsButtonAccept.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.lmsButtonAccept.LMSContextMenu = null;
            this.lmsButtonAccept.Location = new System.Drawing.Point(376, 28);
            this.lmsButtonAccept.Name = "lmsButtonAccept";
            this.lmsButtonAccept.SecondTextLine = "";
            this.lmsButtonAccept.Size = new System.Drawing.Size(88, 25);
            this.lmsButtonAccept.TabIndex = 6;
            this.lmsButtonAccept.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_FRET_Accept");
            this.lmsButtonAccept.Valid = false;
            // Accept copies the three boxes into the currently selected intensity set and then
            // raises the accept entry.
            this.lmsButtonAccept.Click += new System.EventHandler(this.lmsButtonAccept_Click);
            // 
            // lmsFrameLabelCoeff
            // 
            this.lmsFrameLabelCoeff.Controls.Add(this.lmsLabelCoeff4);
            this.lmsFrameLabelCoeff.Controls.Add(this.lmsLabelCoeff3);
            this.lmsFrameLabelCoeff.Controls.Add(this.lmsLabelCoeff2);
            this.lmsFrameLabelCoeff.Controls.Add(this.lmsLabelCoeff1);
            this.lmsFrameLabelCoeff.Controls.Add(this.lmsLabelDelta);
            this.lmsFrameLabelCoeff.Controls.Add(this.lmsLabelGamma);
            this.lmsFrameLabelCoeff.Controls.Add(this.lmsLabelBeta);
            this.lmsFrameLabelCoeff.Controls.Add(this.lmsLabelAlpha);
            this.lmsFrameLabelCoeff.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsFrameLabelCoeff.LMSContextMenu = null;
            // Sits under the intensities frame, which starts at y 30 and is 64 high, so it ends at
            // 94. This frame starts at 104.
            this.lmsFrameLabelCoeff.Location = new System.Drawing.Point(200, 104);
            this.lmsFrameLabelCoeff.Name = "lmsFrameLabelCoeff";
            this.lmsFrameLabelCoeff.Size = new System.Drawing.Size(490, 70);
            this.lmsFrameLabelCoeff.TabIndex = 2;
            this.lmsFrameLabelCoeff.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_FRETCalc_FRETCoeff");
            // 
            // lmsLabelCoeff4
            // 
            this.lmsLabelCoeff4.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabelCoeff4.LMSContextMenu = null;
            // The value labels sit at x 64, 186, 308 and 430, 122 pixels apart, each just right of
            // its Greek symbol label.
            this.lmsLabelCoeff4.Location = new System.Drawing.Point(430, 24);
            this.lmsLabelCoeff4.Name = "lmsLabelCoeff4";
            this.lmsLabelCoeff4.Size = new System.Drawing.Size(50, 32);
            this.lmsLabelCoeff4.TabIndex = 7;
            // Placeholder until DisplayParamsForImage replaces it with FRETCoeff1 to FRETCoeff4.
            // These labels are display-only; nothing in this panel writes the coefficients.
            this.lmsLabelCoeff4.Text = "0";
            this.lmsLabelCoeff4.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lmsLabelCoeff3
            // 
            this.lmsLabelCoeff3.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabelCoeff3.LMSContextMenu = null;
            this.lmsLabelCoeff3.Location = new System.Drawing.Point(308, 24);
            this.lmsLabelCoeff3.Name = "lmsLabelCoeff3";
            this.lmsLabelCoeff3.Size = new System.Drawing.Size(50, 32);
            this.lmsLabelCoeff3.TabIndex = 6;
            this.lmsLabelCoeff3.Text = "0";
            this.lmsLabelCoeff3.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lmsLabelCoeff2
            // 
            this.lmsLabelCoeff2.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabelCoeff2.LMSContextMenu = null;
            this.lmsLabelCoeff2.Location = new System.Drawing.Point(186, 24);
            this.lmsLabelCoeff2.Name = "lmsLabelCoeff2";
            this.lmsLabelCoeff2.Size = new System.Drawing.Size(50, 32);
            this.lmsLabelCoeff2.TabIndex = 5;
            this.lmsLabelCoeff2.Text = "0";
            this.lmsLabelCoeff2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lmsLabelCoeff1
            // 
            this.lmsLabelCoeff1.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabelCoeff1.LMSContextMenu = null;
            this.lmsLabelCoeff1.Location = new System.Drawing.Point(64, 24);
            this.lmsLabelCoeff1.Name = "lmsLabelCoeff1";
            this.lmsLabelCoeff1.Size = new System.Drawing.Size(50, 32);
            this.lmsLabelCoeff1.TabIndex = 4;
            this.lmsLabelCoeff1.Text = "0";
            this.lmsLabelCoeff1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lmsLabelDelta
            // 
            this.lmsLabelDelta.Font = new System.Drawing.Font("Symbol", 12F);
            this.lmsLabelDelta.LMSContextMenu = null;
            this.lmsLabelDelta.Location = new System.Drawing.Point(366, 24);
            this.lmsLabelDelta.Name = "lmsLabelDelta";
            this.lmsLabelDelta.Size = new System.Drawing.Size(48, 32);
            this.lmsLabelDelta.TabIndex = 3;
            // A char plus a string is string concatenation, not numeric addition, so the label
            // reads the letter followed by an equals sign with a space on each side.
            this.lmsLabelDelta.Text = 'd' + " = ";
            this.lmsLabelDelta.TextAlign = ContentAlignment.MiddleRight;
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
            this.lmsLabelGamma.TextAlign = ContentAlignment.MiddleRight;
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
            this.lmsLabelBeta.TextAlign = ContentAlignment.MiddleRight;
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
            this.lmsLabelAlpha.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lmsFrameLabelPxlShft
            // 
            this.lmsFrameLabelPxlShft.Controls.Add(this.lmsNumUpDownY2);
            this.lmsFrameLabelPxlShft.Controls.Add(this.lmsNumUpDownX2);
            this.lmsFrameLabelPxlShft.Controls.Add(this.lmsNumUpDownY1);
            this.lmsFrameLabelPxlShft.Controls.Add(this.lmsNumUpDownX1);
            this.lmsFrameLabelPxlShft.Controls.Add(this.lmsLabelY2);
            this.lmsFrameLabelPxlShft.Controls.Add(this.lmsLabelX2);
            this.lmsFrameLabelPxlShft.Controls.Add(this.lmsLabelY1);
            this.lmsFrameLabelPxlShft.Controls.Add(this.lmsLabelX1);
            this.lmsFrameLabelPxlShft.Controls.Add(this.lmsLabelShift2);
            this.lmsFrameLabelPxlShft.Controls.Add(this.lmsLabelShift1);
            this.lmsFrameLabelPxlShft.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsFrameLabelPxlShft.LMSContextMenu = null;
            this.lmsFrameLabelPxlShft.Location = new System.Drawing.Point(696, 30);
            this.lmsFrameLabelPxlShft.Name = "lmsFrameLabelPxlShft";
            this.lmsFrameLabelPxlShft.Size = new System.Drawing.Size(168, 176);
            this.lmsFrameLabelPxlShft.TabIndex = 3;
            this.lmsFrameLabelPxlShft.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_FRETCalc_PixelShifts");
            // 
            // lmsNumUpDownY2
            // 
            this.lmsNumUpDownY2.DecimalPlaces = 0;
            this.lmsNumUpDownY2.Hexadecimal = false;
            // The decimal(int[]) constructor takes the low, middle and high 32-bit parts plus a
            // flags word. {1,0,0,0} is 1, so the spinner steps by whole units.
            this.lmsNumUpDownY2.Increment = new decimal(new int[] {
																	   1,
																	   0,
																	   0,
																	   0});
            this.lmsNumUpDownY2.InterceptArrowKeys = false;
            this.lmsNumUpDownY2.LMSContextMenu = null;
            this.lmsNumUpDownY2.Location = new System.Drawing.Point(120, 136);
            // Maximum of 100: the parts {100,0,0,0} with no flags set.
            this.lmsNumUpDownY2.Maximum = new decimal(new int[] {
																	100,
																	0,
																	0,
																	0});
            // Minimum of -100: the same 100 with a flags word of -2147483648, which sets only the
            // sign bit. Each shift is therefore limited to -100 through 100.
            this.lmsNumUpDownY2.Minimum = new decimal(new int[] {
																	100,
																	0,
																	0,
																	((System.Int32)(-2147483648))});
            this.lmsNumUpDownY2.Name = "lmsNumUpDownY2";
            this.lmsNumUpDownY2.ReadOnly = false;
            this.lmsNumUpDownY2.Size = new System.Drawing.Size(40, 23);
            this.lmsNumUpDownY2.TabIndex = 10;
            this.lmsNumUpDownY2.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.lmsNumUpDownY2.ThousandsSeparator = false;
            // Starts at 0 until DisplayParamsForImage loads the stored shift.
            this.lmsNumUpDownY2.Value = new decimal(new int[] {
																								0,
																								0,
																								0,
																								0});
            // Each spinner has its own ValueChanged handler that writes one shift field, following
            // the mapping on the field declarations.
            this.lmsNumUpDownY2.ValueChanged += new System.EventHandler(this.lmsNumUpDownY2_ValueChanged);
            // 
            // lmsNumUpDownX2
            // 
            this.lmsNumUpDownX2.DecimalPlaces = 0;
            this.lmsNumUpDownX2.Hexadecimal = false;
            this.lmsNumUpDownX2.Increment = new decimal(new int[] {
																	   1,
																	   0,
																	   0,
																	   0});
            this.lmsNumUpDownX2.InterceptArrowKeys = false;
            this.lmsNumUpDownX2.LMSContextMenu = null;
            this.lmsNumUpDownX2.Location = new System.Drawing.Point(120, 104);
            this.lmsNumUpDownX2.Maximum = new decimal(new int[] {
																	100,
																	0,
																	0,
																	0});
            this.lmsNumUpDownX2.Minimum = new decimal(new int[] {
																	100,
																	0,
																	0,
																	((System.Int32)(-2147483648))});
            this.lmsNumUpDownX2.Name = "lmsNumUpDownX2";
            this.lmsNumUpDownX2.ReadOnly = false;
            this.lmsNumUpDownX2.Size = new System.Drawing.Size(40, 23);
            this.lmsNumUpDownX2.TabIndex = 10;
            this.lmsNumUpDownX2.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.lmsNumUpDownX2.ThousandsSeparator = false;
            this.lmsNumUpDownX2.Value = new decimal(new int[] {
																								0,
																								0,
																								0,
																								0});
            this.lmsNumUpDownX2.ValueChanged += new System.EventHandler(this.lmsNumUpDownX2_ValueChanged);
            // 
            // lmsNumUpDownY1
            // 
            this.lmsNumUpDownY1.DecimalPlaces = 0;
            this.lmsNumUpDownY1.Hexadecimal = false;
            this.lmsNumUpDownY1.Increment = new decimal(new int[] {
																	   1,
																	   0,
																	   0,
																	   0});
            this.lmsNumUpDownY1.InterceptArrowKeys = false;
            this.lmsNumUpDownY1.LMSContextMenu = null;
            this.lmsNumUpDownY1.Location = new System.Drawing.Point(120, 56);
            this.lmsNumUpDownY1.Maximum = new decimal(new int[] {
																	100,
																	0,
																	0,
																	0});
            this.lmsNumUpDownY1.Minimum = new decimal(new int[] {
																	100,
																	0,
																	0,
																	((System.Int32)(-2147483648))});
            this.lmsNumUpDownY1.Name = "lmsNumUpDownY1";
            this.lmsNumUpDownY1.ReadOnly = false;
            this.lmsNumUpDownY1.Size = new System.Drawing.Size(40, 23);
            this.lmsNumUpDownY1.TabIndex = 10;
            this.lmsNumUpDownY1.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.lmsNumUpDownY1.ThousandsSeparator = false;
            this.lmsNumUpDownY1.Value = new decimal(new int[] {
																								0,
																								0,
																								0,
																								0});
            this.lmsNumUpDownY1.ValueChanged += new System.EventHandler(this.lmsNumUpDownY1_ValueChanged);
            // 
            // lmsNumUpDownX1
            // 
            this.lmsNumUpDownX1.DecimalPlaces = 0;
            this.lmsNumUpDownX1.Hexadecimal = false;
            this.lmsNumUpDownX1.Increment = new decimal(new int[] {
																	   1,
																	   0,
																	   0,
																	   0});
            this.lmsNumUpDownX1.InterceptArrowKeys = false;
            this.lmsNumUpDownX1.LMSContextMenu = null;
            this.lmsNumUpDownX1.Location = new System.Drawing.Point(120, 24);
            this.lmsNumUpDownX1.Maximum = new decimal(new int[] {
																	100,
																	0,
																	0,
																	0});
            this.lmsNumUpDownX1.Minimum = new decimal(new int[] {
																	100,
																	0,
																	0,
																	((System.Int32)(-2147483648))});
            this.lmsNumUpDownX1.Name = "lmsNumUpDownX1";
            this.lmsNumUpDownX1.ReadOnly = false;
            this.lmsNumUpDownX1.Size = new System.Drawing.Size(40, 23);
            this.lmsNumUpDownX1.TabIndex = 10;
            this.lmsNumUpDownX1.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.lmsNumUpDownX1.ThousandsSeparator = false;
            this.lmsNumUpDownX1.Value = new decimal(new int[] {
																								0,
																								0,
																								0,
																								0});
            this.lmsNumUpDownX1.ValueChanged += new System.EventHandler(this.lmsNumUpDownX1_ValueChanged);
            // 
            // lmsLabelY2
            // 
            this.lmsLabelY2.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabelY2.LMSContextMenu = null;
            this.lmsLabelY2.Location = new System.Drawing.Point(104, 136);
            this.lmsLabelY2.Name = "lmsLabelY2";
            this.lmsLabelY2.Size = new System.Drawing.Size(24, 24);
            this.lmsLabelY2.TabIndex = 5;
            this.lmsLabelY2.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_FRETCalc_y");
            // If the resource lookup returns an empty string, the label falls back to a literal
            // axis letter. The x and y labels for both shifts use this pattern.
            if(this.lmsLabelY2.Text == "")
            {
                this.lmsLabelY2.Text = "y";
            }
            this.lmsLabelY2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lmsLabelX2
            // 
            this.lmsLabelX2.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabelX2.LMSContextMenu = null;
            this.lmsLabelX2.Location = new System.Drawing.Point(104, 104);
            this.lmsLabelX2.Name = "lmsLabelX2";
            this.lmsLabelX2.Size = new System.Drawing.Size(24, 24);
            this.lmsLabelX2.TabIndex = 4;
            this.lmsLabelX2.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_FRETCalc_x");
            if (this.lmsLabelX2.Text == "")
            {
                this.lmsLabelX2.Text = "x";
            }
            this.lmsLabelX2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lmsLabelY1
            // 
            this.lmsLabelY1.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabelY1.LMSContextMenu = null;
            this.lmsLabelY1.Location = new System.Drawing.Point(104, 56);
            this.lmsLabelY1.Name = "lmsLabelY1";
            this.lmsLabelY1.Size = new System.Drawing.Size(24, 24);
            this.lmsLabelY1.TabIndex = 3;
            this.lmsLabelY1.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_FRETCalc_y");
            if (this.lmsLabelY1.Text == "")
            {
                this.lmsLabelY1.Text = "y";
            }
            this.lmsLabelY1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lmsLabelX1
            // 
            this.lmsLabelX1.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabelX1.LMSContextMenu = null;
            this.lmsLabelX1.Location = new System.Drawing.Point(104, 24);
            this.lmsLabelX1.Name = "lmsLabelX1";
            this.lmsLabelX1.Size = new System.Drawing.Size(24, 24);
            this.lmsLabelX1.TabIndex = 2;
            this.lmsLabelX1.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_FRETCalc_x");
            if (this.lmsLabelX1.Text == "")
            {
                this.lmsLabelX1.Text = "x";
            }
            this.lmsLabelX1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lmsLabelShift2
            // 
            this.lmsLabelShift2.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabelShift2.LMSContextMenu = null;
            // Shift2 captions the channel 3 to 1 spinners at y 104 and 136. Shift1 at y 40
            // captions the channel 2 to 1 spinners at y 24 and 56.
            this.lmsLabelShift2.Location = new System.Drawing.Point(16, 120);
            this.lmsLabelShift2.Name = "lmsLabelShift2";
            this.lmsLabelShift2.Size = new System.Drawing.Size(80, 32);
            this.lmsLabelShift2.TabIndex = 1;
            this.lmsLabelShift2.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_FRETCalc_Ch3To1");
            this.lmsLabelShift2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lmsLabelShift1
            // 
            this.lmsLabelShift1.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabelShift1.LMSContextMenu = null;
            this.lmsLabelShift1.Location = new System.Drawing.Point(16, 40);
            this.lmsLabelShift1.Name = "lmsLabelShift1";
            this.lmsLabelShift1.Size = new System.Drawing.Size(80, 32);
            this.lmsLabelShift1.TabIndex = 0;
            this.lmsLabelShift1.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_FRETCalc_Ch2To1");
            this.lmsLabelShift1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ModuleFRETCalcSettings
            // 
            this.Size = new System.Drawing.Size(880, 212);
            this.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleFRETCalc_Text");
            this.Name = "ModuleFRETCalcSettings";
            this.PanelState = VelmeTro.GUI.ControlPanelState.ATTACHED;
            this.PanelStyle = VelmeTro.GUI.ControlPanelStyle.HEADER;
            this.HelpIcon = true;
            // Help icon clicks go to ModuleFRETCalcSettings_HelpClicked, which uses the Name set
            // just above as the help key.
            this.HelpClicked += new System.EventHandler(this.ModuleFRETCalcSettings_HelpClicked);
            // The four frames are added to the panel after every child has been placed in its
            // frame.
            this.Controls.Add(this.lmsFrameLabelPxlShft);
            this.Controls.Add(this.lmsFrameLabelCoeff);
            this.Controls.Add(this.lmsFrameLabelInts);
            this.Controls.Add(this.lmsFrameLabelCal);
            // ResumeLayout(false) re-enables layout without forcing an immediate layout pass.
            this.lmsFrameLabelCal.ResumeLayout(false);
            this.lmsFrameLabelInts.ResumeLayout(false);
            this.lmsFrameLabelCoeff.ResumeLayout(false);
            this.lmsFrameLabelPxlShft.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Detaches and disposes the observer only on an explicit dispose. Setting it to null makes
        /// a second call skip this block; the base class then disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if(m_Observer != null)
                {
                    // Removing a newly built delegate works because delegates compare equal when
                    // they point to the same method on the same object.
                    m_Observer.UpdateEvent -= new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);
                    m_Observer.Dispose();
                    m_Observer = null;
                }
            }
            base.Dispose( disposing );
        }
        /// <summary>
        /// Runs on observer notifications. Only the params entry is registered, so this is the one
        /// entry whose change can redraw the panel.
        /// </summary>
        protected virtual void OnUpdateObserver(object sender, System.EventArgs e)
        {
            // HasEntryChanged filters the notification, so an update that did not touch the params
            // entry leaves the displayed values as they are.
            if(m_Observer.HasEntryChanged(m_EntryFRETCalcParams))
            {
                DisplayParamsForImage();
            }                        
        }

        private void lmsTextCh1_TextChanged(object sender, System.EventArgs e)
        {
            FRETCalcParams FRETParams = (FRETCalcParams)m_EntryFRETCalcParams.Get();

            if(m_bDonor)
            {
                if(m_bBackground)
                {
                    FRETParams.MeanIntCh1DonorBG = Convert.ToDouble(this.lmsTextCh1.Text);
                }
                else
                {
                    FRETParams.MeanIntCh1DonorSignal = Convert.ToDouble(this.lmsTextCh1.Text);
                }
            }
            else
            {
                if(m_bBackground)
                {
                    FRETParams.MeanIntCh1AcceptorBG = Convert.ToDouble(this.lmsTextCh1.Text);
                }
                else
                {
                    FRETParams.MeanIntCh1AcceptorSignal = Convert.ToDouble(this.lmsTextCh1.Text);
                }
            }
            m_EntryFRETCalcParams.Set(FRETParams);
            SubjectManager.Update(m_Observer);
        }

        private void lmsTextCh2_TextChanged(object sender, System.EventArgs e)
        {
            FRETCalcParams FRETParams = (FRETCalcParams)m_EntryFRETCalcParams.Get();

            if(m_bDonor)
            {
                if(m_bBackground)
                {
                    FRETParams.MeanIntCh2DonorBG = Convert.ToDouble(this.lmsTextCh2.Text);
                }
                else
                {
                    FRETParams.MeanIntCh2DonorSignal = Convert.ToDouble(this.lmsTextCh2.Text);
                }
            }
            else
            {
                if(m_bBackground)
                {
                    FRETParams.MeanIntCh2AcceptorBG = Convert.ToDouble(this.lmsTextCh2.Text);
                }
                else
                {
                    FRETParams.MeanIntCh2AcceptorSignal = Convert.ToDouble(this.lmsTextCh2.Text);
                }
            }
            m_EntryFRETCalcParams.Set(FRETParams);
            SubjectManager.Update(m_Observer);
        }

        private void lmsTextCh3_TextChanged(object sender, System.EventArgs e)
        {
            FRETCalcParams FRETParams = (FRETCalcParams)m_EntryFRETCalcParams.Get();

            if(m_bDonor)
            {
                if(m_bBackground)
                {
                    FRETParams.MeanIntCh3DonorBG = Convert.ToDouble(this.lmsTextCh3.Text);
                }
                else
                {
                    FRETParams.MeanIntCh3DonorSignal = Convert.ToDouble(this.lmsTextCh3.Text);
                }
            }
            else
            {
                if(m_bBackground)
                {
                    FRETParams.MeanIntCh3AcceptorBG = Convert.ToDouble(this.lmsTextCh3.Text);
                }
                else
                {
                    FRETParams.MeanIntCh3AcceptorSignal = Convert.ToDouble(this.lmsTextCh3.Text);
                }
            }
            m_EntryFRETCalcParams.Set(FRETParams);
            SubjectManager.Update(m_Observer);
        }

        /// <summary>
        /// When ValidateNumericKeyPress rejects a key, setting Handled drops it before it reaches
        /// the box. The sender must be an RALVONOTextBox, or the cast throws.
        /// </summary>
        private void OnNumericKeyPress(object sender, KeyPressEventArgs e)
        {
            if(!ValidateNumericKeyPress(e.KeyChar, (RALVONOTextBox)sender))
                e.Handled = true;
        }

        /// <summary>
        /// The four spinner handlers share one read-modify-write: fetch the params, overwrite one
        /// shift field, Set the object back and notify through SubjectManager.Update with this
        /// panel's observer. The decimal-to-int cast drops any fraction. With zero decimal places
        /// and a step of 1 the value is already whole, so for example 7 stays 7.
        /// </summary>
        private void lmsNumUpDownY2_ValueChanged(object sender, System.EventArgs e)
        {
            FRETCalcParams FRETParams = (FRETCalcParams)m_EntryFRETCalcParams.Get();
            // Y2 is the y shift for channel 3 to 1; the field written is the Donor one, whichever
            // radio button is checked.
            FRETParams.ShiftY3To1Donor = (int)this.lmsNumUpDownY2.Value;
            m_EntryFRETCalcParams.Set(FRETParams);
            SubjectManager.Update(m_Observer);
        }

        private void lmsNumUpDownX1_ValueChanged(object sender, System.EventArgs e)
        {
            FRETCalcParams FRETParams = (FRETCalcParams)m_EntryFRETCalcParams.Get();
            // X1 is the x shift for channel 2 to 1.
            FRETParams.ShiftX2To1Donor = (int)this.lmsNumUpDownX1.Value;
            m_EntryFRETCalcParams.Set(FRETParams);
            SubjectManager.Update(m_Observer);
        }

        private void lmsNumUpDownY1_ValueChanged(object sender, System.EventArgs e)
        {
            FRETCalcParams FRETParams = (FRETCalcParams)m_EntryFRETCalcParams.Get();
            // Y1 is the y shift for channel 2 to 1.
            FRETParams.ShiftY2To1Donor = (int)this.lmsNumUpDownY1.Value;
            m_EntryFRETCalcParams.Set(FRETParams);
            SubjectManager.Update(m_Observer);
        }

        private void lmsNumUpDownX2_ValueChanged(object sender, System.EventArgs e)
        {
            FRETCalcParams FRETParams = (FRETCalcParams)m_EntryFRETCalcParams.Get();
            // X2 is the x shift for channel 3 to 1.
            FRETParams.ShiftX3To1Donor = (int)this.lmsNumUpDownX2.Value;
            m_EntryFRETCalcParams.Set(FRETParams);
            SubjectManager.Update(m_Observer);
        }

        /// <summary>
        /// The four radio handlers differ only in the Donor and Background pair they set. Each
        /// stores the pair in the fields, redraws, then records the same pair in the params, so
        /// other readers of the entry see which set is selected.
        /// </summary>
        private void lmsRadioDonorBackground_CheckedChanged(object sender, System.EventArgs e)
        {
            bool bChecked = this.lmsRadioDonorBackground.Checked;
            // CheckedChanged fires whenever Checked changes, including a change to false. This
            // guard makes the handler act only when its own button turns on.
            if(bChecked)
            {
                m_bDonor = true;
                m_bBackground = true;
                // The fields have to be set before DisplayParamsForImage, which reads them to
                // choose which intensity set fills the boxes. In the other order the boxes would
                // keep showing the previous set.
                DisplayParamsForImage();
                FRETCalcParams FRETParams = (FRETCalcParams)m_EntryFRETCalcParams.Get();
                FRETParams.Donor = m_bDonor;
                FRETParams.Background = m_bBackground;
                m_EntryFRETCalcParams.Set(FRETParams);
                // Notifies through the overload without an observer argument, unlike the spinner
                // handlers and Accept's parameter update, which pass m_Observer.
                SubjectManager.Update();
            }
        }

        private void lmsRadioDonorSignal_CheckedChanged(object sender, System.EventArgs e)
        {
            bool bChecked = this.lmsRadioDonorSignal.Checked;
            if(bChecked)
            {
                m_bDonor = true;
                m_bBackground = false;
                DisplayParamsForImage();
                FRETCalcParams FRETParams = (FRETCalcParams)m_EntryFRETCalcParams.Get();
                FRETParams.Donor = m_bDonor;
                FRETParams.Background = m_bBackground;
                m_EntryFRETCalcParams.Set(FRETParams);
                SubjectManager.Update();
            }
        }

        private void lmsRadioAcceptorSignal_CheckedChanged(object sender, System.EventArgs e)
        {
            bool bChecked = this.lmsRadioAcceptorSignal.Checked;
            if(bChecked)
            {
                m_bDonor = false;
                m_bBackground = false;
                DisplayParamsForImage();
                FRETCalcParams FRETParams = (FRETCalcParams)m_EntryFRETCalcParams.Get();
                FRETParams.Donor = m_bDonor;
                FRETParams.Background = m_bBackground;
                m_EntryFRETCalcParams.Set(FRETParams);
                SubjectManager.Update();
            }
        }

        private void lmsRadioAcceptorBackground_CheckedChanged(object sender, System.EventArgs e)
        {
            bool bChecked = this.lmsRadioAcceptorBackground.Checked;
            if(bChecked)
            {
                m_bDonor = false;
                m_bBackground = true;
                DisplayParamsForImage();
                FRETCalcParams FRETParams = (FRETCalcParams)m_EntryFRETCalcParams.Get();
                FRETParams.Donor = m_bDonor;
                FRETParams.Background = m_bBackground;
                m_EntryFRETCalcParams.Set(FRETParams);
                SubjectManager.Update();
            }
        }

        /// <summary>
        /// Copies the entry's current params into the controls: the four shifts, the three
        /// intensities of the set chosen by m_bDonor and m_bBackground, and the four coefficients,
        /// each number formatted with two decimals. It is called from the constructor, from each
        /// radio handler, and when the observer sees the params entry change.
        /// </summary>
        private void DisplayParamsForImage()
        {
            FRETCalcParams FRETParams = (FRETCalcParams)m_EntryFRETCalcParams.Get();

            // Assigning a spinner Value can raise that spinner's ValueChanged, whose handler
            // writes the shift straight back into the entry and notifies.
            this.lmsNumUpDownX1.Value = FRETParams.ShiftX2To1Donor;
            this.lmsNumUpDownY1.Value = FRETParams.ShiftY2To1Donor;
            this.lmsNumUpDownX2.Value = FRETParams.ShiftX3To1Donor;
            this.lmsNumUpDownY2.Value = FRETParams.ShiftY3To1Donor;

            // The same four-way choice Accept uses when writing, so Accept stores into exactly the
            // set shown here.
            if(m_bDonor)
            {
                if(m_bBackground)
                {
                    this.lmsTextCh1.Text = FRETParams.MeanIntCh1DonorBG.ToString(NUMERIC_FORMAT_STRING);
                    this.lmsTextCh2.Text = FRETParams.MeanIntCh2DonorBG.ToString(NUMERIC_FORMAT_STRING);
                    this.lmsTextCh3.Text = FRETParams.MeanIntCh3DonorBG.ToString(NUMERIC_FORMAT_STRING);
                }
                else
                {
                    this.lmsTextCh1.Text = FRETParams.MeanIntCh1DonorSignal.ToString(NUMERIC_FORMAT_STRING);
                    this.lmsTextCh2.Text = FRETParams.MeanIntCh2DonorSignal.ToString(NUMERIC_FORMAT_STRING);
                    this.lmsTextCh3.Text = FRETParams.MeanIntCh3DonorSignal.ToString(NUMERIC_FORMAT_STRING);
                }
            }
            else
            {
                if(m_bBackground)
                {
                    this.lmsTextCh1.Text = FRETParams.MeanIntCh1AcceptorBG.ToString(NUMERIC_FORMAT_STRING);
                    this.lmsTextCh2.Text = FRETParams.MeanIntCh2AcceptorBG.ToString(NUMERIC_FORMAT_STRING);
                    this.lmsTextCh3.Text = FRETParams.MeanIntCh3AcceptorBG.ToString(NUMERIC_FORMAT_STRING);
                }
                else
                {
                    this.lmsTextCh1.Text = FRETParams.MeanIntCh1AcceptorSignal.ToString(NUMERIC_FORMAT_STRING);
                    this.lmsTextCh2.Text = FRETParams.MeanIntCh2AcceptorSignal.ToString(NUMERIC_FORMAT_STRING);
                    this.lmsTextCh3.Text = FRETParams.MeanIntCh3AcceptorSignal.ToString(NUMERIC_FORMAT_STRING);
                }
            }

            // Coefficients are only read from the entry; this panel shows them but does not
            // compute or store them.
            this.lmsLabelCoeff1.Text = FRETParams.FRETCoeff1.ToString(NUMERIC_FORMAT_STRING);
            this.lmsLabelCoeff2.Text = FRETParams.FRETCoeff2.ToString(NUMERIC_FORMAT_STRING);
            this.lmsLabelCoeff3.Text = FRETParams.FRETCoeff3.ToString(NUMERIC_FORMAT_STRING);
            this.lmsLabelCoeff4.Text = FRETParams.FRETCoeff4.ToString(NUMERIC_FORMAT_STRING);
        }

        private void lmsButtonAccept_Click(object sender, System.EventArgs e)
        {
            FRETCalcParams FRETParams = (FRETCalcParams)m_EntryFRETCalcParams.Get();

            if(m_bDonor)
            {
                if(m_bBackground)
                {
                    // Because the boxes show two decimals, Accept stores the rounded value. An
                    // intensity of 12.3456 displays as 12.35 and is written back as 12.35.
                    FRETParams.MeanIntCh1DonorBG = Convert.ToDouble(this.lmsTextCh1.Text);
                    FRETParams.MeanIntCh2DonorBG = Convert.ToDouble(this.lmsTextCh2.Text);
                    FRETParams.MeanIntCh3DonorBG = Convert.ToDouble(this.lmsTextCh3.Text);
                }
                else
                {
                    FRETParams.MeanIntCh1DonorSignal = Convert.ToDouble(this.lmsTextCh1.Text);
                    FRETParams.MeanIntCh2DonorSignal = Convert.ToDouble(this.lmsTextCh2.Text);
                    FRETParams.MeanIntCh3DonorSignal = Convert.ToDouble(this.lmsTextCh3.Text);
                }
            }
            else
            {
                if(m_bBackground)
                {
                    FRETParams.MeanIntCh1AcceptorBG = Convert.ToDouble(this.lmsTextCh1.Text);
                    FRETParams.MeanIntCh2AcceptorBG = Convert.ToDouble(this.lmsTextCh2.Text);
                    FRETParams.MeanIntCh3AcceptorBG = Convert.ToDouble(this.lmsTextCh3.Text);
                }
                else
                {
                    FRETParams.MeanIntCh1AcceptorSignal = Convert.ToDouble(this.lmsTextCh1.Text);
                    FRETParams.MeanIntCh2AcceptorSignal = Convert.ToDouble(this.lmsTextCh2.Text);
                    FRETParams.MeanIntCh3AcceptorSignal = Convert.ToDouble(this.lmsTextCh3.Text);
                }
            }
            // The parameters are set and published before the accept entry, so when the accept
            // flag goes true the params entry already holds the values just parsed.
            m_EntryFRETCalcParams.Set(FRETParams);
            SubjectManager.Update(m_Observer);

            // Every click sets this to true; nothing in this panel sets it back to false.
            m_EntryAccept.Set(true);
            SubjectManager.Update();
        }

        /// <summary>
        /// Puts this panel's Name, ModuleFRETCalcSettings as assigned in InitControl, into the
        /// shared help id entry, then notifies through this panel's observer.
        /// </summary>
        private void ModuleFRETCalcSettings_HelpClicked(object sender, System.EventArgs e)
        {
            GUISubject.GUISubjectNode.Instance.HelpID.Set(this.Name);
            m_Observer.Update();
        }
    }
}
