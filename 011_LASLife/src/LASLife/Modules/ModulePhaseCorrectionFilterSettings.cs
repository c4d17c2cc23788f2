/*
 * Lets the user set a phase correction filter's pixel displacement and border style, and request
 * an automatic run, through a settings panel bound to three shared subject entries supplied by the
 * caller. The constructor registers an observer on the parameter set and image width entries, then
 * builds the widgets in InitControl; InitControl must run before any update reaches
 * OnUpdateObserver, because that handler uses those widgets. Widget events read the parameter set,
 * change one field, write it back and call SubjectManager.Update. Observer updates flow the other
 * way: they resize the displacement range when the width changes and copy displacement and border
 * style into the widgets. The track bar and the numeric up-down mirror each other, and equality
 * checks end each round trip.
 */
#region "Using Directives"
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

using SoftwarePatterns;
using VelmeTro.GUI;
using ImageProcessing;
using ResLibrary;

#endregion
namespace LASLife.Modules
{
    public class ModulePhaseCorrectionFilterSettings : LMSControlPanel
    {
        #region "Private Attributes"

        /// <summary>
        /// Numeric view of the displacement; its ValueChanged handler is the only place that writes
        /// the displacement to the parameter set.
        /// </summary>
        private LMSNumericUpDown lmsNumericUpDownDisplacement;
        private LMSButton lmsButtonAuto;
        private RALVONOFrameLabel lmsFrameLabelPixelDisplacement;
        private RALVONOFrameLabel lmsFrameLabelBorderStyle;
        private LMSRadioButton lmsRadioButtonInterpolate;
        private LMSRadioButton lmsRadioButtonTrim;
        private LMSRadioButton lmsRadioButtonOriginal;
        /// <summary>
        /// Slider view of the displacement; its events only forward the value to the numeric
        /// up-down.
        /// </summary>
        private RALVONOTrackBar lmsTrackBarPixelDisplacement;
       
        private IObserver m_Observer;
        /// <summary>
        /// Shared parameter set, always read and written whole: each change gets the current set,
        /// edits one field and sets it back.
        /// </summary>
        private ITSubjectEntry<PhaseCorrectionFilter.ParameterSet> m_EntryPhaseCorrectionFilterParams;
        /// <summary>
        /// Image width; a quarter of it sets the displacement range on either side of zero.
        /// </summary>
        private ITSubjectEntry<int> m_EntryImageWidth;
        /// <summary>
        /// Counter that the Auto button increments; this panel does not register on it, so the
        /// change reaches only other observers.
        /// </summary>
        private ITSubjectEntry<int> m_AutoButtonStatus;
        #endregion

        #region "Protected Attributes"

        /// <summary>
        /// Loaded from resources at the end of InitControl.
        /// </summary>
        protected Bitmap m_Bitmap_Chain;

        #endregion

        #region "Construction / Destruction"

        public ModulePhaseCorrectionFilterSettings(ITSubjectEntry<PhaseCorrectionFilter.ParameterSet> phaseCorrectionFilterParameterSet, ITSubjectEntry<int> imageWidthEntry, ITSubjectEntry<int> autoButtonStatus)
        {
            LinkHelp("DLG_process_adjust_phase_filter_settings.html");

            m_EntryPhaseCorrectionFilterParams = phaseCorrectionFilterParameterSet;
            m_EntryImageWidth = imageWidthEntry;
            m_AutoButtonStatus = autoButtonStatus;
            m_Observer = SubjectManager.CreateObserver("ModulePhaseCorrectionFilterSettings");
            m_Observer.UpdateEvent += OnUpdateObserver;
            // Only the parameter set and the width are observed here; the auto counter is written
            // but not watched.
            m_Observer.Register(m_EntryPhaseCorrectionFilterParams);
            m_Observer.Register(m_EntryImageWidth);
            InitControl();
        }

        protected void InitControl()
        {
            PhaseCorrectionFilter.ParameterSet phaseCorrectionFilterParams = (PhaseCorrectionFilter.ParameterSet)m_EntryPhaseCorrectionFilterParams.Get();
            int imageWidth = (int)m_EntryImageWidth.Get();
            // The range is symmetric around zero; for example, width 1024 gives -256 to 256.
            int displacement = imageWidth / 4;
            lmsTrackBarPixelDisplacement = new RALVONOTrackBar();
            lmsNumericUpDownDisplacement = new LMSNumericUpDown();
            lmsButtonAuto = new LMSButton();
            lmsFrameLabelPixelDisplacement = new RALVONOFrameLabel();
            lmsFrameLabelBorderStyle = new RALVONOFrameLabel();
            lmsRadioButtonInterpolate = new LMSRadioButton();
            lmsRadioButtonTrim = new LMSRadioButton();
            lmsRadioButtonOriginal = new LMSRadioButton();
            ((System.ComponentModel.ISupportInitialize)(lmsTrackBarPixelDisplacement)).BeginInit();
            lmsFrameLabelPixelDisplacement.SuspendLayout();
            lmsFrameLabelBorderStyle.SuspendLayout();
            this.SuspendLayout();
            // 
            // ModulePhaseCorrectionFilterSettings
            // 
            this.Size = new System.Drawing.Size(630, 162);
            // The panel caption and every label text come from the string resources.
            this.Text = ResObj.Instance.GetString("ID_Process_FilterSettings");
            this.Name = "ModulePhaseCorrectionFilterSettings";
            this.PanelState = VelmeTro.GUI.ControlPanelState.FIX;
            this.PanelStyle = VelmeTro.GUI.ControlPanelStyle.LIGHT;
            this.Controls.Add(this.lmsFrameLabelBorderStyle);
            this.Controls.Add(this.lmsFrameLabelPixelDisplacement);
            // 
            // lmsTrackBarPixelDisplacement
            // 
            this.lmsTrackBarPixelDisplacement.AutoSize = false;
            this.lmsTrackBarPixelDisplacement.FillColor = System.Drawing.Color.Empty;
            this.lmsTrackBarPixelDisplacement.GradientFillColor_1 = System.Drawing.Color.Empty;
            this.lmsTrackBarPixelDisplacement.GradientFillColor_2 = System.Drawing.Color.Empty;
            this.lmsTrackBarPixelDisplacement.IsSizeable = false;
            this.lmsTrackBarPixelDisplacement.LMSContextMenu = null;
            this.lmsTrackBarPixelDisplacement.Location = new System.Drawing.Point(4, 56);
            this.lmsTrackBarPixelDisplacement.Maximum = displacement;
            this.lmsTrackBarPixelDisplacement.Minimum = -displacement;
            // Ticks fall at a quarter of the positive half-range; with the 1024-pixel example that
            // is every 64 pixels.
            this.lmsTrackBarPixelDisplacement.TickFrequency = this.lmsTrackBarPixelDisplacement.Maximum / 4;
            // The stored value is loaded before the handlers below are attached, so loading it
            // does not write it back to the parameter set.
            this.lmsTrackBarPixelDisplacement.Value = phaseCorrectionFilterParams.Displacement;
            this.lmsTrackBarPixelDisplacement.Name = "lmsTrackBarPixelDisplacement";
            this.lmsTrackBarPixelDisplacement.Size = new System.Drawing.Size(424, 24);
            this.lmsTrackBarPixelDisplacement.TabIndex = 0;
            this.lmsTrackBarPixelDisplacement.ShowTicks = true;
            this.lmsTrackBarPixelDisplacement.TransparentBackround = true;
            // ValueChanged and Scroll share one handler, so any change, whether from dragging or
            // from code, is forwarded to the numeric up-down.
            this.lmsTrackBarPixelDisplacement.ValueChanged += new System.EventHandler(this.lmsTrackBarPixelDisplacement_Scroll);
            this.lmsTrackBarPixelDisplacement.Scroll += new System.EventHandler(this.lmsTrackBarPixelDisplacement_Scroll);
            // 
            // lmsNumericUpDownDisplacement
            // 
            this.lmsNumericUpDownDisplacement.DecimalPlaces = 0;
            this.lmsNumericUpDownDisplacement.Hexadecimal = false;
            // Built from the decimal's four-int bit form: low word 1, no scale and no sign, so the
            // step is 1.
            this.lmsNumericUpDownDisplacement.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.lmsNumericUpDownDisplacement.InterceptArrowKeys = false;
            this.lmsNumericUpDownDisplacement.LMSContextMenu = null;
            this.lmsNumericUpDownDisplacement.Location = new System.Drawing.Point(192, 24);
            this.lmsNumericUpDownDisplacement.Maximum = new decimal(displacement);
            this.lmsNumericUpDownDisplacement.Minimum = new decimal(-displacement);
            this.lmsNumericUpDownDisplacement.Name = "lmsNumericUpDownDisplacement";
            this.lmsNumericUpDownDisplacement.ReadOnly = false;
            this.lmsNumericUpDownDisplacement.Size = new System.Drawing.Size(64, 23);
            this.lmsNumericUpDownDisplacement.TabIndex = 2;
            this.lmsNumericUpDownDisplacement.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.lmsNumericUpDownDisplacement.ThousandsSeparator = false;
            // Set before ValueChanged is attached below, so the initial value does not trigger a
            // write to the parameter set.
            if (lmsNumericUpDownDisplacement.Value != phaseCorrectionFilterParams.Displacement)
            {
                lmsNumericUpDownDisplacement.Value = phaseCorrectionFilterParams.Displacement;
            }
            this.lmsNumericUpDownDisplacement.ValueChanged += new System.EventHandler(this.lmsNumericUpDownDisplacement_ValueChanged);
            // 
            // lmsButtonAuto
            // 
            this.lmsButtonAuto.BackColor = System.Drawing.SystemColors.Control;
            this.lmsButtonAuto.FixAlignment = true;
            this.lmsButtonAuto.FixButtonSize = VelmeTro.GUI.ButtonSize.SMALL;
            this.lmsButtonAuto.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsButtonAuto.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.lmsButtonAuto.LMSContextMenu = null;
            this.lmsButtonAuto.Location = new System.Drawing.Point(168, 88);
            this.lmsButtonAuto.Name = "lmsButtonAuto";
            this.lmsButtonAuto.SecondTextLine = "";
            this.lmsButtonAuto.Size = new System.Drawing.Size(96, 25);
            this.lmsButtonAuto.TabIndex = 3;
            this.lmsButtonAuto.Text = ResObj.Instance.GetString("ID_Process_Auto");
            this.lmsButtonAuto.Valid = false;
            this.lmsButtonAuto.Click += new System.EventHandler(this.lmsButtonAuto_Click);
            // 
            // lmsFrameLabelPixelDisplacement
            // 
            this.lmsFrameLabelPixelDisplacement.Controls.Add(this.lmsTrackBarPixelDisplacement);
            this.lmsFrameLabelPixelDisplacement.Controls.Add(this.lmsNumericUpDownDisplacement);
            this.lmsFrameLabelPixelDisplacement.Controls.Add(this.lmsButtonAuto);
            // Radio state is loaded while the radio buttons' CheckedChanged handlers are still
            // unattached, so this does not write the border style back.
            this.UpdateRadioButtons(phaseCorrectionFilterParams);
            this.lmsFrameLabelPixelDisplacement.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsFrameLabelPixelDisplacement.LMSContextMenu = null;
            this.lmsFrameLabelPixelDisplacement.Location = new System.Drawing.Point(10, 26);
            this.lmsFrameLabelPixelDisplacement.Name = "lmsFrameLabelPixelDisplacement";
            this.lmsFrameLabelPixelDisplacement.Size = new System.Drawing.Size(432, 127);
            this.lmsFrameLabelPixelDisplacement.TabIndex = 4;
            this.lmsFrameLabelPixelDisplacement.Text = ResObj.Instance.GetString("ID_Process_PixelDisplacement");
            // 
            // lmsFrameLabelBorderStyle
            // 
            this.lmsFrameLabelBorderStyle.Controls.Add(this.lmsRadioButtonInterpolate);
            this.lmsFrameLabelBorderStyle.Controls.Add(this.lmsRadioButtonTrim);
            this.lmsFrameLabelBorderStyle.Controls.Add(this.lmsRadioButtonOriginal);
            this.lmsFrameLabelBorderStyle.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsFrameLabelBorderStyle.LMSContextMenu = null;
            this.lmsFrameLabelBorderStyle.Location = new System.Drawing.Point(464, 26);
            this.lmsFrameLabelBorderStyle.Name = "lmsFrameLabelBorderStyle";
            this.lmsFrameLabelBorderStyle.Size = new System.Drawing.Size(152, 128);
            this.lmsFrameLabelBorderStyle.TabIndex = 5;
            this.lmsFrameLabelBorderStyle.Text = ResObj.Instance.GetString("ID_Process_BorderStyle");
            // 
            // lmsRadioButtonInterpolate
            // 
            this.lmsRadioButtonInterpolate.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsRadioButtonInterpolate.ForeColor = System.Drawing.Color.Black;
            this.lmsRadioButtonInterpolate.LMSContextMenu = null;
            this.lmsRadioButtonInterpolate.Location = new System.Drawing.Point(32, 24);
            this.lmsRadioButtonInterpolate.Name = "lmsRadioButtonInterpolate";
            this.lmsRadioButtonInterpolate.Size = new System.Drawing.Size(96, 23);
            this.lmsRadioButtonInterpolate.TabIndex = 0;
            this.lmsRadioButtonInterpolate.Text = ResObj.Instance.GetString("ID_Process_Interpolate");
            // All three radio buttons share one handler, which tells them apart by sender.
            this.lmsRadioButtonInterpolate.CheckedChanged += new System.EventHandler(this.lmsRadioButton_CheckedChanged);
            // 
            // lmsRadioButtonTrim
            // 
            this.lmsRadioButtonTrim.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsRadioButtonTrim.ForeColor = System.Drawing.Color.Black;
            this.lmsRadioButtonTrim.LMSContextMenu = null;
            this.lmsRadioButtonTrim.Location = new System.Drawing.Point(32, 56);
            this.lmsRadioButtonTrim.Name = "lmsRadioButtonTrim";
            this.lmsRadioButtonTrim.Size = new System.Drawing.Size(80, 23);
            this.lmsRadioButtonTrim.TabIndex = 0;
            this.lmsRadioButtonTrim.Text = ResObj.Instance.GetString("ID_Process_Trim");
            this.lmsRadioButtonTrim.CheckedChanged += new System.EventHandler(this.lmsRadioButton_CheckedChanged);
            // 
            // lmsRadioButtonOriginal
            // 
            this.lmsRadioButtonOriginal.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsRadioButtonOriginal.ForeColor = System.Drawing.Color.Black;
            this.lmsRadioButtonOriginal.LMSContextMenu = null;
            this.lmsRadioButtonOriginal.Location = new System.Drawing.Point(32, 88);
            this.lmsRadioButtonOriginal.Name = "lmsRadioButtonOriginal";
            this.lmsRadioButtonOriginal.Size = new System.Drawing.Size(80, 23);
            this.lmsRadioButtonOriginal.TabIndex = 0;
            this.lmsRadioButtonOriginal.Text = ResObj.Instance.GetString("ID_Process_Original");
            this.lmsRadioButtonOriginal.CheckedChanged += new System.EventHandler(this.lmsRadioButton_CheckedChanged);
            // 
            // ModulePhaseCorrectionFilterSettings
            // 
            ((System.ComponentModel.ISupportInitialize)(lmsTrackBarPixelDisplacement)).EndInit();
            lmsFrameLabelPixelDisplacement.ResumeLayout(false);
            lmsFrameLabelBorderStyle.ResumeLayout(false);
            this.ResumeLayout(false);
            this.Name = "ModulePhaseCorrectionFilterSettings";

            m_Bitmap_Chain = ResObj.Instance.GetBitmap("ID_Bitmap_Chain");
        }

        #endregion

        #region "Event Handling"

        #region "Panel Preset Event Handling"

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_Observer != null)
            {
                // Detaching, disposing and nulling the observer means a second Dispose call skips
                // this block and no further update reaches the panel.
                m_Observer.UpdateEvent -= OnUpdateObserver;
                m_Observer.Dispose();
                m_Observer = null;
            }

            base.Dispose(disposing);
        }

        #endregion

        #region "Widget Event Handling"

        private void lmsNumericUpDownDisplacement_ValueChanged(object sender, EventArgs e)
        {
            // Forces the numeric up-down to repaint now.
            lmsNumericUpDownDisplacement.Update();

            // synchronize displacement track bar
            if ((int)(this.lmsTrackBarPixelDisplacement.Value) != (int)(this.lmsNumericUpDownDisplacement.Value))
            {
                // The value is copied to the track bar only when it differs. The track bar's
                // ValueChanged comes back to this handler through the numeric up-down, and once
                // both hold the same value that chain has nothing left to change.
                lmsTrackBarPixelDisplacement.Value = (int)lmsNumericUpDownDisplacement.Value;
            }

            // synchronize operations
            PhaseCorrectionFilter.ParameterSet phaseCorrectionFilterParams = (PhaseCorrectionFilter.ParameterSet)m_EntryPhaseCorrectionFilterParams.Get();
            // The whole set is read, edited and written back, then other observers are notified
            // through SubjectManager. For example, typing 40 stores Displacement 40 and leaves the
            // border style unchanged.
            phaseCorrectionFilterParams.Displacement = (int)lmsNumericUpDownDisplacement.Value;
            m_EntryPhaseCorrectionFilterParams.Set(phaseCorrectionFilterParams);
            SubjectManager.Update(m_Observer);
        }

        private void lmsTrackBarPixelDisplacement_Scroll(object sender, EventArgs e)
        {
            // Routing through the numeric up-down lets its ValueChanged handler alone store the
            // value; for example, dragging to -12 sets the numeric to -12, which then writes -12
            // to the parameter set.
            lmsNumericUpDownDisplacement.Value = lmsTrackBarPixelDisplacement.Value;
        }

        private void lmsRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // The border style is chosen by which button raised the event; that button's Checked
            // state is not read.
            PhaseCorrectionFilter.ParameterSet phaseCorrectionFilterParams = (PhaseCorrectionFilter.ParameterSet)m_EntryPhaseCorrectionFilterParams.Get();
            if (sender == lmsRadioButtonInterpolate)
            {
                phaseCorrectionFilterParams.BorderStyle = EPhaseCorrectionBorderStyle.INTERPOLATE;
            }
            else if (sender == lmsRadioButtonOriginal)
            {
                phaseCorrectionFilterParams.BorderStyle = EPhaseCorrectionBorderStyle.ORIGINAL;
            }
            else if (sender == lmsRadioButtonTrim)
            {
                phaseCorrectionFilterParams.BorderStyle = EPhaseCorrectionBorderStyle.TRIM;
            }

            // The set is written back even if no branch matched, in which case its content is
            // unchanged.
            m_EntryPhaseCorrectionFilterParams.Set(phaseCorrectionFilterParams);
            SubjectManager.Update(m_Observer);
        }

        private void lmsButtonAuto_Click(object sender, EventArgs e)
        {
            // Adds one to the counter on every click, for example 3 becomes 4, so observers of
            // that entry see a change each time.
            m_AutoButtonStatus.Set(1 + (int)m_AutoButtonStatus.Get());
            SubjectManager.Update(m_Observer);
        }

        #endregion

        #region "Observer Event Handling"

        protected virtual void OnUpdateObserver(object sender, EventArgs e)
        {
            // responds to image width update
            if (m_Observer.HasEntryChanged(m_EntryImageWidth))
            {
                // The range is updated before the value. When both entries change in the same
                // update, a displacement that is only valid in the new range is applied after the
                // bounds have moved. Same quarter-width rule as InitControl: for example, width
                // 512 gives -128 to 128 with ticks every 32.
                int displacement = (int)m_EntryImageWidth.Get() / 4;
                lmsTrackBarPixelDisplacement.Maximum = displacement;
                lmsTrackBarPixelDisplacement.Minimum = -displacement;
                lmsTrackBarPixelDisplacement.TickFrequency = lmsTrackBarPixelDisplacement.Maximum / 4;
                lmsNumericUpDownDisplacement.Maximum = displacement;
                lmsNumericUpDownDisplacement.Minimum = -displacement;
            }

            // responds to filter operation updates
            if (m_Observer.HasEntryChanged(m_EntryPhaseCorrectionFilterParams))
            {
                // update trackbar and numeric up down values
                PhaseCorrectionFilter.ParameterSet phaseCorrectionFilterParams = (PhaseCorrectionFilter.ParameterSet)m_EntryPhaseCorrectionFilterParams.Get();
                // Assigned without a check; the track bar's change event then reaches the numeric
                // up-down through the Scroll handler.
                lmsTrackBarPixelDisplacement.Value = phaseCorrectionFilterParams.Displacement;
                // The equality check skips setting an equal value, so an update caused by this
                // panel's own write does not start another write.
                if ((int)lmsNumericUpDownDisplacement.Value != phaseCorrectionFilterParams.Displacement)
                {
                    lmsNumericUpDownDisplacement.Value = phaseCorrectionFilterParams.Displacement;
                }
                // update radio buttons
                UpdateRadioButtons(phaseCorrectionFilterParams);
            }
        }

        /// <summary>
        /// Checks the radio button matching the stored style; a style outside the three handled
        /// cases leaves all buttons as they are.
        /// </summary>
        private void UpdateRadioButtons(PhaseCorrectionFilter.ParameterSet phaseCorrectionFilterParams)
        {
            switch (phaseCorrectionFilterParams.BorderStyle)
            {
                case EPhaseCorrectionBorderStyle.INTERPOLATE:
                    lmsRadioButtonInterpolate.Checked = true;
                    break;

                case EPhaseCorrectionBorderStyle.ORIGINAL:
                    lmsRadioButtonOriginal.Checked = true;
                    break;

                case EPhaseCorrectionBorderStyle.TRIM:
                    lmsRadioButtonTrim.Checked = true;
                    break;
            }
        }


        #endregion

        #endregion
    }
}
