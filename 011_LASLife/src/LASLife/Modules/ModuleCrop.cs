/*
 * Builds a framed crop panel in which the user chooses a sub-range of each higher image dimension
 * and one sampling step shared by X and Y, and keeps the display in step with two shared subject
 * entries. The constructor reads the current crop parameters and image definition, registers an
 * observer on each, builds the child controls, then lays them out for the image's dimension count.
 * On a change, OnUpdateObserver reloads the entry that changed: a new image definition rebuilds
 * the layout, and new parameters refresh the step box, result size and range controls. The step
 * box, the Set Start and Set End buttons and the radio buttons write user choices back, and each
 * layout pass publishes the panel's new height through the module-size entry.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using ResLibrary;
using VelmeTro;
using VelmeTro.GUI;
using SoftwarePatterns;
using LASLife.Process;
using ImageConversion;
using static ImageConversion.CropTool;


namespace LASLife.Modules
{
    public class ModuleCrop : VelmeTro.GUI.LMSControlPanel
    {
        /// <summary>
        /// Range controls for dimensions 2, 3 and 4 of the image: element i always serves dimension
        /// i + 2, because dimensions 0 and 1 are handled by the frame's step box and result-size
        /// label.
        /// </summary>
        private ModuleCropControll[] m_Control;
        /// <summary>
        /// Radio buttons paired one-to-one with m_Control; they are shown only for images with more
        /// than three dimensions and choose which range control is active.
        /// </summary>
        private LMSRadioButton[] m_SelectButton;
        private RALVONOFrameLabel lmsFrameLabelDim4;
        private LMSLabel lmsLabelResultSize;
        private LMSLabel lmsLabelResultSizeValue;
        private LMSLabel lmsLabelEveryY;
        private LMSLabel lmsLabelEveryY2;
        private LMSNumericUpDown lmsNumericUpDownEveryY;
        private LMSButton lmsButtonSetStart;
        private LMSButton lmsButtonSetEnd;
        private LMSLabel lmsLabelROIOnly;
        protected Bitmap m_Bitmap_Chain;
        private ITSubjectEntry<ParameterSet> m_EntryCropParams;
        private ITSubjectEntry<ImageDefinition> m_EntryImageDefn;
        private ITSubjectEntry<int> m_EntryModuleSize;
        protected IObserver m_Observer;
        protected IObserver m_Observer2;
        protected IObserver m_ObserverChangeButtons;
        private ImageDefinition m_ImageDefn;
        private ParameterSet m_ParameterSet;
        /// <summary>
        /// Panel height right after InitComponent (250); each layout pass starts from it before
        /// computing the height the dimension count needs.
        /// </summary>
        private int m_InitialSize;
        /// <summary>
        /// The three range-control rows sit 70 pixels apart (95, 165, 235); these Y values also
        /// serve as the heights at which the Set Start and Set End buttons are placed.
        /// </summary>
        private int m_InitialFrame1Pos;
        private int m_InitialFrame2Pos;
        private int m_InitialFrame3Pos;
        private int m_InitialFrame4Pos;
        /// <summary>
        /// Starting Y of the Set Start and Set End buttons (230), restored at the start of each
        /// layout pass.
        /// </summary>
        private int m_InitialButtonPos;
        /// <summary>
        /// X of the radio-button column, taken as 20 pixels left of the frame (24 - 20 = 4); the
        /// frame and range controls sit 25 pixels further right, at 29.
        /// </summary>
        private int m_InitialLeftPos;
        /// <summary>
        /// Index into m_Control (not a dimension number) of the control that Set Start and Set End
        /// write to; the dimension is this value plus 2.
        /// </summary>
        private int m_CurrentControl;

        public ModuleCrop(ITSubjectEntry<ParameterSet> CropFilterParameterSet, ITSubjectEntry<ImageDefinition> imgDefn, ITSubjectEntry<int> modSize)
        {
            LinkHelp("DLG_process_crop_select_required_image_components.html");
            m_EntryCropParams = CropFilterParameterSet;
            // Both entry values are cached before InitComponent, because InitialiseControls reads
            // m_ImageDefn to decide what to show.
            m_ParameterSet = (ParameterSet)m_EntryCropParams.Get();
            m_EntryImageDefn = imgDefn;
            m_ImageDefn = (ImageDefinition)imgDefn.Get();
            m_EntryModuleSize = modSize;
            // Two observers are used so OnUpdateObserver can tell, through HasEntryChanged,
            // whether the crop parameters or the image definition changed; both raise the same
            // handler.
            m_Observer = SubjectManager.CreateObserver("ModuleCropSettings");
            m_Observer2 = SubjectManager.CreateObserver("ModuleCropImage");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            m_Observer2.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.Register(m_EntryCropParams);
            m_Observer2.Register(m_EntryImageDefn);
            // The controls must exist before m_InitialLeftPos reads the frame's position, and
            // before InitialiseControls lays them out.
            InitComponent();
            m_InitialLeftPos = lmsFrameLabelDim4.Left - 20;
            InitialiseControls();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_Observer != null)
                {
                    // Removing a freshly created delegate works because delegates compare equal
                    // when they share target and method, so this detaches the handler added in the
                    // constructor.
                    m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
                    ((IDisposable)m_Observer).Dispose();
                    m_Observer = null;
                }
                if (m_Observer2 != null)
                {
                    m_Observer2.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
                    ((IDisposable)m_Observer2).Dispose();
                    m_Observer2 = null;
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs for either observer. The image definition is checked first so that a parameter
        /// change arriving together with it is applied against the new dimension count and the
        /// rebuilt controls. A definition with no dimensions stops after the parameter set is
        /// cached.
        /// </summary>
        protected void OnUpdateObserver(object sender, EventArgs e)
        {
            try
            {
                if (m_Observer2.HasEntryChanged(m_EntryImageDefn))
                {
                    m_ImageDefn = (ImageDefinition)m_EntryImageDefn.Get();
                    InitialiseControls();
                }

                if (m_Observer.HasEntryChanged(m_EntryCropParams))
                {
                    m_ParameterSet = (ParameterSet)m_EntryCropParams.Get();
                    if (m_ImageDefn.NumDimensions < 1)
                    {
                        return;
                    }
                    if (m_ImageDefn.NumDimensions > 1)
                    {
                        // The step cannot exceed the smaller of the cropped X and Y lengths; for
                        // example an X range of 0 to 511 (512) and a Y range of 100 to 199 (100)
                        // gives a maximum of 100.
                        ulong OverallMax = m_ParameterSet.StopDim[0] - m_ParameterSet.StartDim[0] + 1;
                        ulong MaxEnd = m_ParameterSet.StopDim[1] - m_ParameterSet.StartDim[1] + 1;
                        if (MaxEnd < OverallMax)
                        {
                            OverallMax = MaxEnd;
                        }
                        // The box displays the Y step only; the handler for this box writes the
                        // same value to X and Y.
                        lmsNumericUpDownEveryY.Value = (decimal)m_ParameterSet.EveryDim[1];
                        lmsNumericUpDownEveryY.Maximum = (decimal)OverallMax;
                        CalculateImageSize();
                    }
                    if (m_ImageDefn.NumDimensions > 2)
                    {
                        // Parameter index i maps to range control i - 2, bounded by both the
                        // image's dimensions and the three controls, so dimensions beyond the
                        // fifth are not shown.
                        for (int i = 2; i < m_ImageDefn.NumDimensions && i - 2 < m_Control.Length; i++)
                        {
                            // The step is set to 1 before the start and end values and only
                            // afterwards to the stored step, so the range is always written while
                            // the control's step is at its smallest.
                            m_Control[i - 2].EveryValue = 1;
                            m_Control[i - 2].FromValue = (int)m_ParameterSet.StartDim[i];
                            m_Control[i - 2].ToValue = (int)m_ParameterSet.StopDim[i];
                            m_Control[i - 2].EveryValue = (int)m_ParameterSet.EveryDim[i];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
               string str = ex.Message;
               throw ex;
            }

        }

        private void InitComponent()
        {
            PanelState = ControlPanelState.Open;
            PanelStyle = ControlPanelStyle.Framed;
            Text = ResObj.Instance.GetString("ID_Module_Crop_Select");
            Visible = true;
            m_Bitmap_Chain = ResObj.Instance.GetBitmap("ID_Bitmap_Chain");

            // Exactly three range controls and three radio buttons are created up front;
            // InitialiseControls only shows, hides and repositions them.
            m_Control = new ModuleCropControll[3];
            m_SelectButton = new LMSRadioButton[3];
            for (int i = 0; i < 3; i++)
            {
                m_Control[i] = new ModuleCropControll();
                m_Control[i].Visible = true;
                m_SelectButton[i] = new LMSRadioButton();
                m_SelectButton[i].Visible = false;
            }

            lmsLabelResultSize = new LMSLabel();
            lmsLabelResultSizeValue = new LMSLabel();
            lmsFrameLabelDim4 = new RALVONOFrameLabel();
            lmsLabelEveryY = new LMSLabel();
            lmsNumericUpDownEveryY = new LMSNumericUpDown();
            lmsLabelEveryY2 = new LMSLabel();
            lmsButtonSetStart = new LMSButton();
            lmsButtonSetEnd = new LMSButton();
            lmsLabelROIOnly = new LMSLabel();
            lmsFrameLabelDim4.SuspendLayout();
            SuspendLayout();

            // The row positions are fixed here rather than read from the controls, so each layout
            // pass can return every control to a known place.
            m_InitialFrame1Pos = 95;
            m_InitialFrame2Pos = 165;
            m_InitialFrame3Pos = 235;

            // lmsFrameLabelDim4
            lmsFrameLabelDim4.Font = new Font("UniversCond", 8f);
            lmsFrameLabelDim4.LMSContextMenu = null;
            lmsFrameLabelDim4.Location = new Point(24, 30);
            lmsFrameLabelDim4.Name = "lmsFrameLabelDim4";
            lmsFrameLabelDim4.Size = new Size(498, 60);
            lmsFrameLabelDim4.TabIndex = 14;
            lmsFrameLabelDim4.Text = " ";
            // The frame's top (30) is recorded so that, for images without dimensions, the buttons
            // can be placed just below it.
            m_InitialFrame4Pos = lmsFrameLabelDim4.Location.Y;
            Controls.Add(lmsFrameLabelDim4);

            // lmsLabelResultSize
            lmsLabelResultSize.Font = new Font("UniversCond", 8f);
            lmsLabelResultSize.LMSContextMenu = null;
            lmsLabelResultSize.Location = new Point(16, 24);
            lmsLabelResultSize.Name = "lmsLabelResultSize";
            lmsLabelResultSize.Size = new Size(80, 24);
            lmsLabelResultSize.TabIndex = 15;
            lmsLabelResultSize.Text = ResObj.Instance.GetString("ID_Module_Crop_ResultSize");
            lmsLabelResultSize.TextAlign = ContentAlignment.MiddleLeft;

            // lmsLabelResultSizeValue
            lmsLabelResultSizeValue.Font = new Font("UniversCond", 8f);
            lmsLabelResultSizeValue.ForeColor = Color.Black;
            lmsLabelResultSizeValue.LMSContextMenu = null;
            lmsLabelResultSizeValue.Location = new Point(100, 24);
            lmsLabelResultSizeValue.Name = "lmsLabelResultSizeValue";
            lmsLabelResultSizeValue.Size = new Size(100, 24);
            lmsLabelResultSizeValue.TabIndex = 17;
            lmsLabelResultSizeValue.Text = "0 x 0";
            lmsLabelResultSizeValue.TextAlign = ContentAlignment.MiddleLeft;

            // lmsLabelEveryY
            lmsLabelEveryY.Font = new Font("UniversCond", 8f);
            lmsLabelEveryY.LMSContextMenu = null;
            lmsLabelEveryY.Location = new Point(430, 24);
            lmsLabelEveryY.Name = "lmsLabelEveryY";
            lmsLabelEveryY.Size = new Size(64, 24);
            lmsLabelEveryY.TabIndex = 19;
            lmsLabelEveryY.Text = ResObj.Instance.GetString("ID_Module_Crop_Position");
            lmsLabelEveryY.TextAlign = ContentAlignment.MiddleLeft;

            // lmsNumericUpDownEveryY
            lmsNumericUpDownEveryY.DecimalPlaces = 0;
            lmsNumericUpDownEveryY.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            lmsNumericUpDownEveryY.Hexadecimal = false;
            lmsNumericUpDownEveryY.Increment = new decimal(1);
            lmsNumericUpDownEveryY.InterceptArrowKeys = false;
            lmsNumericUpDownEveryY.LMSContextMenu = null;
            lmsNumericUpDownEveryY.Location = new Point(360, 25);
            // Minimum and maximum both start at 1, so only a step of 1 is possible until the image
            // definition supplies a larger maximum.
            lmsNumericUpDownEveryY.Maximum = new decimal(1);
            lmsNumericUpDownEveryY.Minimum = new decimal(1);
            lmsNumericUpDownEveryY.Name = "lmsNumericUpDownEveryY";
            lmsNumericUpDownEveryY.ReadOnly = false;
            lmsNumericUpDownEveryY.Size = new Size(60, 23);
            lmsNumericUpDownEveryY.TabIndex = 20;
            lmsNumericUpDownEveryY.TextAlign = HorizontalAlignment.Center;
            lmsNumericUpDownEveryY.ThousandsSeparator = false;
            lmsNumericUpDownEveryY.Value = new decimal(1);
            // Attached after Value is set to 1 here, so this initial value does not publish a
            // parameter change.
            lmsNumericUpDownEveryY.ValueChanged += new EventHandler(lmsNumericUpDownEveryY_ValueChanged);

            // lmsLabelEveryY2
            lmsLabelEveryY2.Font = new Font("UniversCond", 8f);
            lmsLabelEveryY2.ForeColor = Color.Black;
            lmsLabelEveryY2.LMSContextMenu = null;
            lmsLabelEveryY2.Location = new Point(280, 24);
            lmsLabelEveryY2.Name = "lmsLabelEveryY2";
            lmsLabelEveryY2.Size = new Size(64, 24);
            lmsLabelEveryY2.TabIndex = 21;
            lmsLabelEveryY2.Text = ResObj.Instance.GetString("ID_Module_Crop_YEvery");
            lmsLabelEveryY2.TextAlign = ContentAlignment.MiddleRight;

            // Result size, step box and their labels are children of the frame, so they move with
            // it when it is repositioned.
            lmsFrameLabelDim4.Controls.Add(lmsLabelResultSize);
            lmsFrameLabelDim4.Controls.Add(lmsLabelResultSizeValue);
            lmsFrameLabelDim4.Controls.Add(lmsLabelEveryY);
            lmsFrameLabelDim4.Controls.Add(lmsNumericUpDownEveryY);
            lmsFrameLabelDim4.Controls.Add(lmsLabelEveryY2);

            // lmsButtonSetStart
            lmsButtonSetStart.BackColor = SystemColors.Control;
            lmsButtonSetStart.FixAlignment = true;
            lmsButtonSetStart.FixButtonSize = ButtonSize.Small;
            lmsButtonSetStart.Font = new Font("UniversCond", 8f);
            lmsButtonSetStart.ForeColor = Color.FromArgb(255, 255, 255);
            lmsButtonSetStart.LMSContextMenu = null;
            lmsButtonSetStart.Location = new Point(38, 230);
            lmsButtonSetStart.Name = "lmsButtonSetStart";
            lmsButtonSetStart.SecondTextLine = "";
            lmsButtonSetStart.Size = new Size(100, 25);
            lmsButtonSetStart.TabIndex = 1;
            lmsButtonSetStart.Text = ResObj.Instance.GetString("ID_Module_Crop_SetStart");
            lmsButtonSetStart.Valid = false;
            lmsButtonSetStart.Click += new EventHandler(lmsButtonSetStart_Click);
            m_InitialButtonPos = lmsButtonSetStart.Location.Y;

            // lmsButtonSetEnd
            lmsButtonSetEnd.BackColor = SystemColors.Control;
            lmsButtonSetEnd.FixAlignment = true;
            lmsButtonSetEnd.FixButtonSize = ButtonSize.Small;
            lmsButtonSetEnd.Font = new Font("UniversCond", 8f);
            lmsButtonSetEnd.ForeColor = Color.FromArgb(255, 255, 255);
            lmsButtonSetEnd.LMSContextMenu = null;
            lmsButtonSetEnd.Location = new Point(174, 230);
            lmsButtonSetEnd.Name = "lmsButtonSetEnd";
            lmsButtonSetEnd.SecondTextLine = "";
            lmsButtonSetEnd.Size = new Size(100, 25);
            lmsButtonSetEnd.TabIndex = 2;
            lmsButtonSetEnd.Text = ResObj.Instance.GetString("ID_Module_Crop_SetEnd");
            lmsButtonSetEnd.Valid = false;
            lmsButtonSetEnd.Click += new EventHandler(lmsButtonSetEnd_Click);

            Controls.Add(lmsButtonSetStart);
            Controls.Add(lmsButtonSetEnd);
            Controls.Add(lmsLabelROIOnly);
            for (int i = 0; i < 3; i++)
            {
                Controls.Add(m_Control[i]);
                Controls.Add(m_SelectButton[i]);
                // All three radio buttons share one handler, which tells them apart by comparing
                // sender with m_SelectButton.
                m_SelectButton[i].CheckedChanged += new EventHandler(ModuleCrop_CheckedChanged);
            }

            Name = "ModuleCrop";
            Size = new Size(560, 250);
            // Captured after Size is set, so it holds 250.
            m_InitialSize = Height;
            lmsFrameLabelDim4.ResumeLayout(false);
            ResumeLayout(false);
        }

        private void SetButtonsTop(int top)
        {
            lmsButtonSetStart.Location = new Point(lmsButtonSetStart.Location.X, top);
            lmsButtonSetEnd.Location = new Point(lmsButtonSetEnd.Location.X, top);
        }

        /// <summary>
        /// The height is the bottom of the buttons plus a 10-pixel margin; for example buttons at
        /// 165 with height 25 give 200. The new height is stored in the module-size entry and
        /// SubjectManager.Update is called with m_Observer.
        /// </summary>
        private void PublishModuleSize()
        {
            Height = lmsButtonSetStart.Location.Y + lmsButtonSetStart.Height + 10;
            m_EntryModuleSize.Set(Height);
            SubjectManager.Update(m_Observer);
        }

        /// <summary>
        /// Resets the size, positions and visibility of every child first, so a new image
        /// definition never inherits the layout of the previous one; then shows only what the
        /// dimension count needs and publishes the resulting height.
        /// </summary>
        private void InitialiseControls()
        {
            try
            {
                Visible = true;
                Height = m_InitialSize;
                SetButtonsTop(m_InitialButtonPos);

                int left = m_InitialLeftPos + 25;
                lmsFrameLabelDim4.Location = new Point(left, m_InitialFrame4Pos);
                m_Control[0].Location = new Point(left, m_InitialFrame1Pos);
                m_Control[1].Location = new Point(left, m_InitialFrame2Pos);
                m_Control[2].Location = new Point(left, m_InitialFrame3Pos);
                m_SelectButton[0].Location = new Point(m_InitialLeftPos, m_InitialFrame1Pos + 20);
                m_SelectButton[1].Location = new Point(m_InitialLeftPos, m_InitialFrame2Pos + 20);
                m_SelectButton[2].Location = new Point(m_InitialLeftPos, m_InitialFrame3Pos + 20);

                lmsLabelROIOnly.Visible = false;
                lmsButtonSetStart.Visible = true;
                lmsButtonSetEnd.Visible = true;
                for (int i = 0; i < 3; i++)
                {
                    m_SelectButton[i].Visible = false;
                }
                lmsFrameLabelDim4.Visible = true;
                lmsFrameLabelDim4.Text = ResObj.Instance.GetString("ID_Module_Crop_ROIRange");
                // The step goes back to 1 before the new maximum is set further down.
                lmsNumericUpDownEveryY.Value = new decimal(1);

                int numDimensions = m_ImageDefn.NumDimensions;

                // With no dimensions the range controls are hidden and disabled, and the buttons
                // move just below the frame (30 + 60 + 10 = 100) before the size is published.
                if (numDimensions < 1)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        m_Control[i].Visible = false;
                        m_SelectButton[i].Visible = false;
                        m_Control[i].Enabled = false;
                    }
                    SetButtonsTop(m_InitialFrame4Pos + lmsFrameLabelDim4.Height + 10);
                    PublishModuleSize();
                    return;
                }

                if (numDimensions < 2)
                {
                    lmsLabelEveryY.Visible = false;
                    lmsLabelEveryY2.Visible = false;
                    lmsNumericUpDownEveryY.Visible = false;
                }
                else
                {
                    // The step maximum is the smaller image extent; for example a 1024 by 512
                    // image allows steps up to 512, and the result label starts as the full size,
                    // 1024 followed by the resource separator and 512.
                    ulong maxEvery = m_ImageDefn.ImSlices[0];
                    ulong sizeY = m_ImageDefn.ImSlices[1];
                    if (sizeY < maxEvery)
                    {
                        maxEvery = sizeY;
                    }
                    lmsNumericUpDownEveryY.Maximum = (decimal)maxEvery;
                    lmsLabelResultSizeValue.Text = m_ImageDefn.ImSlices[0].ToString()
                        + ResObj.Instance.GetString("ID_Module_Crop_Times")
                        + m_ImageDefn.ImSlices[1].ToString();
                }

                for (int i = 0; i < 3; i++)
                {
                    // Control i appears only when the image has dimension i + 2; with four
                    // dimensions, controls 0 and 1 are shown and control 2 is hidden.
                    if (numDimensions < i + 3)
                    {
                        m_Control[i].Visible = false;
                    }
                    else
                    {
                        m_Control[i].DisplayText = FindLabelForDimension(i + 2);
                        m_Control[i].Visible = true;
                        m_Control[i].MaxValue = (int)m_ImageDefn.ImSlices[i + 2];
                        m_Control[i].ParamsSubjectEntry = m_EntryCropParams;
                        m_Control[i].EntryNum = i + 2;
                        // Only the first shown control starts enabled; with several, the radio
                        // buttons later decide which is enabled.
                        if (i > 0)
                        {
                            m_Control[i].Enabled = false;
                        }
                    }
                }

                // One radio button per dimension from index 2 on, capped at three; checking the
                // first raises ModuleCrop_CheckedChanged, which enables its control and makes it
                // current.
                if (numDimensions > 3)
                {
                    for (int i = 0; i < numDimensions - 2 && i < m_SelectButton.Length; i++)
                    {
                        m_SelectButton[i].Visible = true;
                    }
                    m_SelectButton[0].Checked = true;
                }
                // With exactly three dimensions there are no radio buttons, so the single range
                // control is enabled and made current directly.
                if (numDimensions == 3)
                {
                    m_Control[0].Enabled = true;
                    m_CurrentControl = 0;
                }

                Visible = true;
                // The buttons go to the row after the last visible range control: 3 dimensions put
                // them at 165, 4 at 235, and 5 below the third control. With fewer than 3
                // dimensions there is nothing to set, so they are hidden. With 6 or more no branch
                // applies and they keep 230.
                if (numDimensions < 3)
                {
                    SetButtonsTop(m_InitialFrame1Pos);
                    lmsButtonSetStart.Visible = false;
                    lmsButtonSetEnd.Visible = false;
                }
                else if (numDimensions < 4)
                {
                    SetButtonsTop(m_InitialFrame2Pos);
                }
                else if (numDimensions < 5)
                {
                    SetButtonsTop(m_InitialFrame3Pos);
                }
                else if (numDimensions < 6)
                {
                    SetButtonsTop(m_InitialFrame3Pos + m_Control[2].Height + 20);
                }
                PublishModuleSize();

                // Which frame title and step label are used depends on whether the image's second
                // dimension is Z.
                if (m_ImageDefn.ImDimension[1] == TaldeVel.EDimIdentifier.DimZ)
                {
                    lmsFrameLabelDim4.Text = ResObj.Instance.GetString("ID_Module_Crop_ROIRangeZ");
                    lmsLabelEveryY2.Text = ResObj.Instance.GetString("ID_Module_Crop_XZEvery");
                }
                else
                {
                    lmsFrameLabelDim4.Text = ResObj.Instance.GetString("ID_Module_Crop_ROIRange");
                    lmsLabelEveryY2.Text = ResObj.Instance.GetString("ID_Module_Crop_XYEvery");
                }
            }
            catch (Exception ex)
            {
                string str = ex.Message;
                throw ex;
            }
        }

        /// <summary>
        /// Maps the dimension identifier at nIndex in ImDimension to the caption of its range
        /// control; both lambda identifiers share a caption, and any identifier not listed gets the
        /// generic caption.
        /// </summary>
        private string FindLabelForDimension(int nIndex)
        {
            string label = " ";
            switch (m_ImageDefn.ImDimension[nIndex])
            {
                case TaldeVel.EDimIdentifier.DimY:
                    label = ResObj.Instance.GetString("ID_Module_Crop_YSel");
                    break;
                case TaldeVel.EDimIdentifier.DimZ:
                    label = ResObj.Instance.GetString("ID_Module_Crop_ZStackSel");
                    break;
                case TaldeVel.EDimIdentifier.DimT:
                    label = ResObj.Instance.GetString("ID_Module_Crop_TimeSel");
                    break;
                case TaldeVel.EDimIdentifier.DimLambda:
                case TaldeVel.EDimIdentifier.DimLambdaEx:
                    label = ResObj.Instance.GetString("ID_Module_Crop_LambdaSel");
                    break;
                case TaldeVel.EDimIdentifier.DimRotation:
                    label = ResObj.Instance.GetString("ID_Module_Crop_RotationSel");
                    break;
                default:
                    label = ResObj.Instance.GetString("ID_Module_Crop_OtherSel");
                    break;
            }
            return label;
        }

        /// <summary>
        /// Each axis size is the inclusive range length divided by its step, truncated; for example
        /// start 0, stop 511, step 2 gives 512 / 2 = 256, and stop 510 gives 511 / 2 = 255.
        /// </summary>
        private void CalculateImageSize()
        {
            ulong sizeX = (m_ParameterSet.StopDim[0] - m_ParameterSet.StartDim[0] + 1) / m_ParameterSet.EveryDim[0];
            ulong sizeY = (m_ParameterSet.StopDim[1] - m_ParameterSet.StartDim[1] + 1) / m_ParameterSet.EveryDim[1];
            lmsLabelResultSizeValue.Text = sizeX.ToString() + ResObj.Instance.GetString("ID_Module_Crop_Times") + sizeY.ToString();
        }

        private void lmsButtonSetEnd_Click(object sender, EventArgs e)
        {
            try
            {
                ParameterSet parameters = (ParameterSet)m_EntryCropParams.Get();
                // The active control index plus 2 is the image dimension whose current position is
                // read.
                int dimension = m_CurrentControl + 2;
                // The value written is one more than the stored current position, so a position of
                // 9 becomes 10.
                m_Control[m_CurrentControl].ToValue = (int)parameters.CurrentPos[dimension] + 1;
            }
            catch (Exception ex)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(ex);
                tracer.Trace();
                // If reading the position fails, the error is traced and the end value falls back
                // to 1.
                m_Control[m_CurrentControl].ToValue = 1;
            }
        }

        private void lmsButtonSetStart_Click(object sender, EventArgs e)
        {
            ParameterSet parameters = (ParameterSet)m_EntryCropParams.Get();
            // Same mapping as Set End, writing the start value of the active control; no fallback
            // is applied here.
            m_Control[m_CurrentControl].FromValue = (int)parameters.CurrentPos[m_CurrentControl + 2] + 1;
        }

        /// <summary>
        /// Reads the latest parameter set before changing it, so only the X and Y steps are
        /// replaced; both receive the box's value before the set is written back, published and
        /// used to recompute the result size.
        /// </summary>
        private void lmsNumericUpDownEveryY_ValueChanged(object sender, EventArgs e)
        {
            m_ParameterSet = (ParameterSet)m_EntryCropParams.Get();
            m_ParameterSet.EveryDim[0] = (uint)lmsNumericUpDownEveryY.Value;
            m_ParameterSet.EveryDim[1] = (uint)lmsNumericUpDownEveryY.Value;
            m_EntryCropParams.Set(m_ParameterSet);
            SubjectManager.Update(m_Observer);
            CalculateImageSize();
        }

        /// <summary>
        /// For each shown dimension with a radio button, the control paired with the sender follows
        /// the sender's checked state and every other one takes the opposite state. The sender's
        /// index becomes m_CurrentControl whether it was checked or unchecked.
        /// </summary>
        private void ModuleCrop_CheckedChanged(object sender, EventArgs e)
        {
            LMSRadioButton button = (LMSRadioButton)sender;
            for (int i = 2; i < m_ImageDefn.NumDimensions && i - 2 < m_SelectButton.Length; i++)
            {
                if (sender == m_SelectButton[i - 2])
                {
                    m_Control[i - 2].Enabled = button.Checked;
                    m_CurrentControl = i - 2;
                }
                else
                {
                    m_Control[i - 2].Enabled = !button.Checked;
                }
            }
        }
    }
}
