/*
 * Edits the settings for combining two images: which two images to use, one of seven operations
 * and several output flags, all held in a shared ParameterSet subject entry and two image-id
 * subject entries. Every change to a control runs updateParams. It rebuilds the parameter set from
 * the controls, stores it, calls SubjectManager.Update and, unless constant mode is on, checks
 * whether the two images have matching dimensions. In the other direction, an observer registered
 * on the parameter entry calls OnUpdateObserver, which copies a changed parameter set back into
 * the controls. The constructor stores the entries before building the controls, because
 * InitComponents ends by checking the Sum radio button, which can already run updateParams.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using GUISubject;
using SoftwarePatterns;
using static ImageConversion.CombineTool;
using VelmeTro.GUI;
using TaldeVel;

namespace LASLife.Modules
{
    /// <summary>
    /// Panel for the combine-images step. Its state lives in the subject entries passed to the
    /// constructor; the controls are a view of that state that is kept in step in both directions.
    /// </summary>
    public class ModuleCombineControl : LMSControlPanel
    {
        private RALVONOFrameLabel OperationFrame;
        private LMSRadioButton SelectSum;
        private LMSRadioButton selectDifference;
        private LMSRadioButton SelectMean;
        private LMSRadioButton SelectProduct;
        private LMSRadioButton SelectMinimum;
        private LMSRadioButton SelectRatio;
        private LMSRadioButton SelectMaximum;
        private LMSCheckBox AbsValueCheckBox;
        private LMSCheckBox Output12BitCheckBox;
        private LMSCheckBox RescaleCheckBox;
        private RALVONOFrameLabel OutputOptionsFrame;
        private RALVONOFrameLabel SourceImagesFrame;
        /// <summary>
        /// Shows the name of the first source image. Its Tag holds that image's element id as a
        /// boxed int, which updateParams unboxes; until a button sets it, Tag is null and the image
        /// is skipped.
        /// </summary>
        private RALVONOTextBox FirstImageName;
        /// <summary>
        /// Same as FirstImageName, for the second source image.
        /// </summary>
        private RALVONOTextBox SecondImageName;
        private LMSButton SetFirstImageButton;
        private LMSButton SetSecondImageButton;
        private RALVONOFrameLabel UseConstFrame;
        /// <summary>
        /// Turns constant mode on or off. It has its own handler, which enables or disables the
        /// constant field and the second image button before calling updateParams.
        /// </summary>
        private LMSCheckBox ConstCheckBox;
        /// <summary>
        /// Constant value for constant mode, limited to whole numbers from 0 to 65535 and disabled
        /// until ConstCheckBox is checked.
        /// </summary>
        private LMSNumericUpDown ConstantUDC;
        
        // Required designer variable.
        private System.ComponentModel.Container _components = null;

        /// <summary>
        /// Shared parameter set that this panel reads in OnUpdateObserver and writes in
        /// updateParams; when it is null, updateParams does nothing.
        /// </summary>
        private ITSubjectEntry<ParameterSet> m_EntryCombineParams;
        /// <summary>
        /// Receives the element id of the first source image, but only when that id resolves to a
        /// DMImage.
        /// </summary>
        private ITSubjectEntry<int> m_firstImage;
        private ITSubjectEntry<int> m_secondImage;
        /// <summary>
        /// Observer registered on m_EntryCombineParams; Dispose releases it.
        /// </summary>
        protected IObserver m_Observer;
        protected IObserver m_Observer2;
        protected IObserver m_ObserverChangeButtons;

        /// <summary>
        /// Stores the three entries, registers the observer and then builds the controls. This
        /// order matters, because building the controls can already call updateParams, which reads
        /// the stored entries.
        /// </summary>
        public ModuleCombineControl (ITSubjectEntry<ParameterSet> CombineParameterSet, ITSubjectEntry<int> firstImage, ITSubjectEntry<int> secondImage)
        {
            this.LinkHelp("DLG_process_combine_images.html");
  
            m_EntryCombineParams = CombineParameterSet;
            m_firstImage = firstImage;
            m_secondImage = secondImage;
            // The observer is created and hooked to OnUpdateObserver before any control exists, so
            // it is already registered when the first updateParams call runs
            // SubjectManager.Update.
            m_Observer = SubjectManager.CreateObserver("ModuleCombineSettings");
            m_Observer.UpdateEvent +=new ObserverUpdateHandler (OnUpdateObserver);
            m_Observer.Register(m_EntryCombineParams);

            // InitializeComponent is empty; InitComponents creates and lays out every control and
            // wires its handlers.
            InitializeComponent();
            InitComponents();
            InitModule();
        }

        private void InitModule()
        {
            this.Name = "ModuleCombineControl";
        }

        /// <summary>
        /// Creates every child control, places it in one of four frames and wires its event. The
        /// radio buttons and the Output12Bit, Rescale and AbsValue check boxes go to
        /// OnParamChanged; ConstCheckBox and ConstantUDC have their own handlers, and both image
        /// buttons fill a name box from the tree selection.
        /// </summary>
        private void InitComponents()
        {
            this.OutputOptionsFrame = new VelmeTro.GUI.RALVONOFrameLabel();
            this.Output12BitCheckBox = new VelmeTro.GUI.LMSCheckBox();
            this.RescaleCheckBox = new VelmeTro.GUI.LMSCheckBox();
            this.OperationFrame = new VelmeTro.GUI.RALVONOFrameLabel();
            this.AbsValueCheckBox = new VelmeTro.GUI.LMSCheckBox();
            this.SelectMaximum = new VelmeTro.GUI.LMSRadioButton();
            this.SelectRatio = new VelmeTro.GUI.LMSRadioButton();
            this.SelectMinimum = new VelmeTro.GUI.LMSRadioButton();
            this.SelectProduct = new VelmeTro.GUI.LMSRadioButton();
            this.SelectMean = new VelmeTro.GUI.LMSRadioButton();
            this.selectDifference = new VelmeTro.GUI.LMSRadioButton();
            this.SelectSum = new VelmeTro.GUI.LMSRadioButton();
            this.SourceImagesFrame = new VelmeTro.GUI.RALVONOFrameLabel();
            this.FirstImageName = new VelmeTro.GUI.RALVONOTextBox();
            this.SecondImageName = new VelmeTro.GUI.RALVONOTextBox();
            this.SetFirstImageButton = new VelmeTro.GUI.LMSButton();
            this.SetSecondImageButton = new VelmeTro.GUI.LMSButton();
            this.UseConstFrame = new VelmeTro.GUI.RALVONOFrameLabel();
            this.ConstCheckBox = new VelmeTro.GUI.LMSCheckBox();
            this.ConstantUDC = new VelmeTro.GUI.LMSNumericUpDown();
            // 
            // ModuleCombineControl
            // 
            this.SelectSum.Select();
            // Layout stays suspended on the frames and the panel while their children are added;
            // the matching ResumeLayout(false) calls come at the end.
            this.OutputOptionsFrame.SuspendLayout();
            this.OperationFrame.SuspendLayout();
            this.SourceImagesFrame.SuspendLayout();
            this.UseConstFrame.SuspendLayout();
            this.SuspendLayout();
            // 
            // OutputOptionsFrame
            // 
            this.OutputOptionsFrame.Controls.Add(this.Output12BitCheckBox);
            this.OutputOptionsFrame.Controls.Add(this.RescaleCheckBox);
            this.OutputOptionsFrame.Font = new System.Drawing.Font("UniversCond", 8F);
            this.OutputOptionsFrame.LMSContextMenu = null;
            this.OutputOptionsFrame.Location = new System.Drawing.Point(16, 136);
            this.OutputOptionsFrame.Name = "OutputOptionsFrame";
            this.OutputOptionsFrame.Size = new System.Drawing.Size(216, 64);
            this.OutputOptionsFrame.TabIndex = 4;
            this.OutputOptionsFrame.Text = "Output Options";
            // 
            // Output12BitCheckBox
            // 
            this.Output12BitCheckBox.Font = new System.Drawing.Font("UniversCond", 8F);
            this.Output12BitCheckBox.ForeColor = System.Drawing.Color.Black;
            this.Output12BitCheckBox.LMSContextMenu = null;
            this.Output12BitCheckBox.Location = new System.Drawing.Point(16, 24);
            this.Output12BitCheckBox.Name = "Output12BitCheckBox";
            this.Output12BitCheckBox.Size = new System.Drawing.Size(104, 21);
            this.Output12BitCheckBox.TabIndex = 0;
            this.Output12BitCheckBox.Text = "12 Bit Output ";
            // Each output and operation control shares this handler, so any change to its state
            // rebuilds the whole parameter set.
            this.Output12BitCheckBox.CheckStateChanged += new System.EventHandler(this.OnParamChanged);
            // 
            // RescaleCheckBox
            // 
            this.RescaleCheckBox.Font = new System.Drawing.Font("UniversCond", 8F);
            this.RescaleCheckBox.ForeColor = System.Drawing.Color.Black;
            this.RescaleCheckBox.LMSContextMenu = null;
            this.RescaleCheckBox.Location = new System.Drawing.Point(120, 24);
            this.RescaleCheckBox.Name = "RescaleCheckBox";
            this.RescaleCheckBox.Size = new System.Drawing.Size(88, 21);
            this.RescaleCheckBox.TabIndex = 0;
            this.RescaleCheckBox.Text = "Rescale";
            this.RescaleCheckBox.CheckStateChanged += new System.EventHandler(this.OnParamChanged);

            // 
            // OperationFrame
            // 
            this.OperationFrame.Controls.Add(this.AbsValueCheckBox);
            this.OperationFrame.Controls.Add(this.SelectMaximum);
            this.OperationFrame.Controls.Add(this.SelectRatio);
            this.OperationFrame.Controls.Add(this.SelectMinimum);
            this.OperationFrame.Controls.Add(this.SelectProduct);
            this.OperationFrame.Controls.Add(this.SelectMean);
            this.OperationFrame.Controls.Add(this.selectDifference);
            this.OperationFrame.Controls.Add(this.SelectSum);
            this.OperationFrame.Font = new System.Drawing.Font("UniversCond", 8F);
            this.OperationFrame.LMSContextMenu = null;
            this.OperationFrame.Location = new System.Drawing.Point(392, 32);
            this.OperationFrame.Name = "OperationFrame";
            this.OperationFrame.Size = new System.Drawing.Size(312, 168);
            this.OperationFrame.TabIndex = 3;
            this.OperationFrame.Text = "Operation";
            // 
            // AbsValueCheckBox
            // 
            this.AbsValueCheckBox.Font = new System.Drawing.Font("UniversCond", 8F);
            this.AbsValueCheckBox.ForeColor = System.Drawing.Color.Black;
            this.AbsValueCheckBox.LMSContextMenu = null;
            // Sits below the Difference button; updateParams enables it only while Difference is
            // selected.
            this.AbsValueCheckBox.Location = new System.Drawing.Point(40, 96);
            this.AbsValueCheckBox.Name = "AbsValueCheckBox";
            this.AbsValueCheckBox.Size = new System.Drawing.Size(104, 21);
            this.AbsValueCheckBox.TabIndex = 2;
            this.AbsValueCheckBox.Text = "Absolute Value";
            this.AbsValueCheckBox.CheckStateChanged += new System.EventHandler(this.OnParamChanged);
            // 
            // SelectMaximum
            // 
            this.SelectMaximum.Font = new System.Drawing.Font("UniversCond", 8F);
            this.SelectMaximum.ForeColor = System.Drawing.Color.Black;
            this.SelectMaximum.LMSContextMenu = null;
            this.SelectMaximum.Location = new System.Drawing.Point(176, 128);
            this.SelectMaximum.Name = "SelectMaximum";
            this.SelectMaximum.Size = new System.Drawing.Size(128, 23);
            this.SelectMaximum.TabIndex = 7;
            this.SelectMaximum.Text = "Maximum";
            this.SelectMaximum.CheckedChanged += new System.EventHandler(this.OnParamChanged);
            // 
            // SelectRatio
            // 
            this.SelectRatio.Font = new System.Drawing.Font("UniversCond", 8F);
            this.SelectRatio.ForeColor = System.Drawing.Color.Black;
            this.SelectRatio.LMSContextMenu = null;
            this.SelectRatio.Location = new System.Drawing.Point(176, 64);
            this.SelectRatio.Name = "SelectRatio";
            this.SelectRatio.Size = new System.Drawing.Size(128, 23);
            this.SelectRatio.TabIndex = 5;
            this.SelectRatio.Text = "Ratio";
            this.SelectRatio.CheckedChanged += new System.EventHandler(this.OnParamChanged);
            // 
            // SelectMinimum
            // 
            this.SelectMinimum.Font = new System.Drawing.Font("UniversCond", 8F);
            this.SelectMinimum.ForeColor = System.Drawing.Color.Black;
            this.SelectMinimum.LMSContextMenu = null;
            this.SelectMinimum.Location = new System.Drawing.Point(176, 96);
            this.SelectMinimum.Name = "SelectMinimum";
            this.SelectMinimum.Size = new System.Drawing.Size(128, 23);
            this.SelectMinimum.TabIndex = 6;
            this.SelectMinimum.Text = "Minimum";
            this.SelectMinimum.CheckedChanged += new System.EventHandler(this.OnParamChanged);
            // 
            // SelectProduct
            // 
            this.SelectProduct.Font = new System.Drawing.Font("UniversCond", 8F);
            this.SelectProduct.ForeColor = System.Drawing.Color.Black;
            this.SelectProduct.LMSContextMenu = null;
            this.SelectProduct.Location = new System.Drawing.Point(176, 32);
            this.SelectProduct.Name = "SelectProduct";
            this.SelectProduct.Size = new System.Drawing.Size(128, 23);
            this.SelectProduct.TabIndex = 4;
            this.SelectProduct.Text = "Product";
            this.SelectProduct.CheckedChanged += new System.EventHandler(this.OnParamChanged);
            // 
            // SelectMean
            // 
            this.SelectMean.Font = new System.Drawing.Font("UniversCond", 8F);
            this.SelectMean.ForeColor = System.Drawing.Color.Black;
            this.SelectMean.LMSContextMenu = null;
            this.SelectMean.Location = new System.Drawing.Point(16, 128);
            this.SelectMean.Name = "SelectMean";
            this.SelectMean.Size = new System.Drawing.Size(128, 23);
            this.SelectMean.TabIndex = 3;
            this.SelectMean.Text = "Mean";
            this.SelectMean.CheckedChanged += new System.EventHandler(this.OnParamChanged);
            // 
            // selectDifference
            // 
            this.selectDifference.Font = new System.Drawing.Font("UniversCond", 8F);
            this.selectDifference.ForeColor = System.Drawing.Color.Black;
            this.selectDifference.LMSContextMenu = null;
            this.selectDifference.Location = new System.Drawing.Point(16, 64);
            this.selectDifference.Name = "selectDifference";
            this.selectDifference.Size = new System.Drawing.Size(128, 23);
            this.selectDifference.TabIndex = 1;
            this.selectDifference.Text = "Difference";
            this.selectDifference.CheckedChanged += new System.EventHandler(this.OnParamChanged);
            // 
            // SelectSum
            // 
            this.SelectSum.Font = new System.Drawing.Font("UniversCond", 8F);
            this.SelectSum.ForeColor = System.Drawing.Color.Black;
            this.SelectSum.LMSContextMenu = null;
            this.SelectSum.Location = new System.Drawing.Point(16, 32);
            this.SelectSum.Name = "SelectSum";
            this.SelectSum.Size = new System.Drawing.Size(128, 23);
            this.SelectSum.TabIndex = 0;
            this.SelectSum.Text = "Sum";
            this.SelectSum.CheckedChanged += new System.EventHandler(this.OnParamChanged);
            // 
            // SourceImagesFrame
            // 
            this.SourceImagesFrame.Controls.Add(this.SetSecondImageButton);
            this.SourceImagesFrame.Controls.Add(this.SetFirstImageButton);
            this.SourceImagesFrame.Controls.Add(this.SecondImageName);
            this.SourceImagesFrame.Controls.Add(this.FirstImageName);
            this.SourceImagesFrame.Font = new System.Drawing.Font("UniversCond", 8F);
            this.SourceImagesFrame.LMSContextMenu = null;
            this.SourceImagesFrame.Location = new System.Drawing.Point(16, 32);
            this.SourceImagesFrame.Name = "SourceImagesFrame";
            this.SourceImagesFrame.Size = new System.Drawing.Size(368, 104);
            this.SourceImagesFrame.TabIndex = 2;
            // The two name boxes are read-only views that only the First and Second buttons fill,
            // from the image selected in the experiment tree.
            this.SourceImagesFrame.Text = "Set Image Sources from Selected Image";
            // 
            // FirstImageName
            // 
            this.FirstImageName.AutoSubmit = false;
            this.FirstImageName.BackColor = System.Drawing.Color.White;
            this.FirstImageName.Border = true;
            this.FirstImageName.BorderColorBottom = System.Drawing.Color.FromArgb(127, 128, 128);
            this.FirstImageName.BorderColorTop = System.Drawing.Color.FromArgb(35, 39, 46);
            this.FirstImageName.Font = new System.Drawing.Font("Arial", 8F);
            this.FirstImageName.ForeColor = System.Drawing.Color.Black;
            this.FirstImageName.LMSContextMenu = null;
            this.FirstImageName.Location = new System.Drawing.Point(80, 32);
            this.FirstImageName.Name = "FirstImageName";
            this.FirstImageName.Size = new System.Drawing.Size(280, 20);
            this.FirstImageName.SubmitInterval = 2000;
            this.FirstImageName.TabIndex = 1;
            this.FirstImageName.Text = "";
            // Disabled so the user cannot type a name. A typed name would not set Tag, and Tag is
            // what updateParams uses.
            this.FirstImageName.Enabled = false;
            // 
            // SecondImageName
            // 
            this.SecondImageName.AutoSubmit = false;
            this.SecondImageName.BackColor = System.Drawing.Color.White;
            this.SecondImageName.Border = true;
            this.SecondImageName.BorderColorBottom = System.Drawing.Color.FromArgb(127, 128, 128);
            this.SecondImageName.BorderColorTop = System.Drawing.Color.FromArgb(35, 39, 46);
            this.SecondImageName.Font = new System.Drawing.Font("Arial", 8F);
            this.SecondImageName.ForeColor = System.Drawing.Color.Black;
            this.SecondImageName.LMSContextMenu = null;
            this.SecondImageName.Location = new System.Drawing.Point(80, 64);
            this.SecondImageName.Name = "SecondImageName";
            this.SecondImageName.Size = new System.Drawing.Size(280, 20);
            this.SecondImageName.SubmitInterval = 2000;
            this.SecondImageName.TabIndex = 3;
            this.SecondImageName.Text = "";
            this.SecondImageName.Enabled = false;
            // 
            // SetFirstImageButton
            // 
            this.SetFirstImageButton.CornerType = VelmeTro.GUI.RoundedCorner.BottomRight;
            this.SetFirstImageButton.FixAlignment = true;
            this.SetFirstImageButton.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
            this.SetFirstImageButton.Font = new System.Drawing.Font("UniversCond", 8F);
            this.SetFirstImageButton.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.SetFirstImageButton.LMSContextMenu = null;
            this.SetFirstImageButton.Location = new System.Drawing.Point(16, 32);
            this.SetFirstImageButton.Name = "SetFirstImageButton";
            this.SetFirstImageButton.SecondTextLine = "";
            this.SetFirstImageButton.Size = new System.Drawing.Size(64, 21);
            this.SetFirstImageButton.TabIndex = 4;
            this.SetFirstImageButton.Text = "First >>";
            this.SetFirstImageButton.Valid = false;
            this.SetFirstImageButton.Click += new System.EventHandler(this.SetFirstImageButton_Click);
            // 
            // SetSecondImageButton
            // 
            this.SetSecondImageButton.CornerType = VelmeTro.GUI.RoundedCorner.BottomRight;
            this.SetSecondImageButton.FixAlignment = true;
            this.SetSecondImageButton.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
            this.SetSecondImageButton.Font = new System.Drawing.Font("UniversCond", 8F);
            this.SetSecondImageButton.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.SetSecondImageButton.LMSContextMenu = null;
            this.SetSecondImageButton.Location = new System.Drawing.Point(16, 64);
            this.SetSecondImageButton.Name = "SetSecondImageButton";
            this.SetSecondImageButton.SecondTextLine = "";
            this.SetSecondImageButton.Size = new System.Drawing.Size(64, 21);
            this.SetSecondImageButton.TabIndex = 7;
            this.SetSecondImageButton.Text = "Second  >>";
            this.SetSecondImageButton.Valid = false;
            this.SetSecondImageButton.Click += new System.EventHandler(this.SetSecondImageButton_Click);
            // 
            // UseConstFrame
            // 
            this.UseConstFrame.Controls.Add(this.ConstantUDC);
            this.UseConstFrame.Controls.Add(this.ConstCheckBox);
            this.UseConstFrame.Font = new System.Drawing.Font("UniversCond", 8F);
            this.UseConstFrame.LMSContextMenu = null;
            this.UseConstFrame.Location = new System.Drawing.Point(240, 136);
            this.UseConstFrame.Name = "UseConstFrame";
            this.UseConstFrame.Size = new System.Drawing.Size(144, 64);
            this.UseConstFrame.TabIndex = 5;
            this.UseConstFrame.Text = "Use Constant";
            // 
            // ConstCheckBox
            // 
            this.ConstCheckBox.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ConstCheckBox.ForeColor = System.Drawing.Color.Black;
            this.ConstCheckBox.LMSContextMenu = null;
            this.ConstCheckBox.Location = new System.Drawing.Point(32, 24);
            this.ConstCheckBox.Name = "ConstCheckBox";
            this.ConstCheckBox.Size = new System.Drawing.Size(24, 21);
            this.ConstCheckBox.TabIndex = 0;
            // Uses ConstCheckBox_CheckedChanged instead of OnParamChanged, because switching
            // constant mode also enables or disables other controls.
            this.ConstCheckBox.CheckedChanged += new System.EventHandler(this.ConstCheckBox_CheckedChanged);
            // 
            // ConstantUDC
            // 
            this.ConstantUDC.DecimalPlaces = 0;
            this.ConstantUDC.Hexadecimal = false;
            // The decimal(int[]) constructor takes low, middle and high 32-bit parts followed by a
            // flags word, so this is an increment of 1.
            this.ConstantUDC.Increment = new decimal(new int[] {
                                                                   1,
                                                                   0,
                                                                   0,
                                                                   0});
            this.ConstantUDC.InterceptArrowKeys = false;
            this.ConstantUDC.LMSContextMenu = null;
            this.ConstantUDC.Location = new System.Drawing.Point(80, 24);
            // Upper limit of 65535, which keeps the Convert.ToInt32 in updateParams well within
            // int range.
            this.ConstantUDC.Maximum = new decimal(new int[] {
                                                                 65535,
                                                                 0,
                                                                 0,
                                                                 0});
            this.ConstantUDC.Minimum = new decimal(new int[] {
                                                                 0,
                                                                 0,
                                                                 0,
                                                                 0});
            this.ConstantUDC.Name = "ConstantUDC";
            this.ConstantUDC.ReadOnly = false;
            this.ConstantUDC.Size = new System.Drawing.Size(56, 23);
            this.ConstantUDC.TabIndex = 1;
            this.ConstantUDC.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ConstantUDC.ThousandsSeparator = false;
            this.ConstantUDC.Value = new decimal(new int[] {
                                                               0,
                                                               0,
                                                               0,
                                                               0});
            this.ConstantUDC.ValueWithoutEvent = new decimal(new int[] {
                                                                           0,
                                                                           0,
                                                                           0,
                                                                           0});
            this.ConstantUDC.Enabled = false;
            // The handler is wired after Value is set to 0, so the setup itself does not call
            // updateParams.
            this.ConstantUDC.ValueChanged += new System.EventHandler(this.ConstantUDC_Changed);

            // 
            // ModuleCombineControl
            // 
            this.Size = new System.Drawing.Size(720, 213);
            this.Controls.Add(this.UseConstFrame);
            this.Controls.Add(this.OutputOptionsFrame);
            this.Controls.Add(this.OperationFrame);
            this.Controls.Add(this.SourceImagesFrame);
            this.Name = "ModuleCombineControl";
            this.Text = "Combine Images";
            // ResumeLayout(false) lifts the suspension without forcing an immediate layout pass.
            this.OutputOptionsFrame.ResumeLayout(false);
            this.OperationFrame.ResumeLayout(false);
            this.SourceImagesFrame.ResumeLayout(false);
            this.UseConstFrame.ResumeLayout(false);
            this.ResumeLayout(false);
            // Set last, once every handler is wired and the entries are stored. If the button's
            // state changes here, CheckedChanged runs OnParamChanged and pushes an initial
            // parameter set with Sum as the operation.
            this.SelectSum.Checked = true;
        }

        #region Clean Up Any Resources Being Used
        /// <summary>
        /// Disposes the observer first, so it no longer calls OnUpdateObserver on a control being
        /// torn down, and then the component container.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( m_Observer != null )
                {
                    m_Observer.Dispose();
                    // Set to null so that a second Dispose call skips the observer.
                    m_Observer = null;
                }
                if( _components != null )
                    _components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }
        #endregion

        /// <summary>
        /// Copies the image selected in the experiment tree into the given name box. Its name goes
        /// into Text and its element id into Tag, and then the parameters are rebuilt.
        /// </summary>
        private void setControlToCurrentImage (RALVONOTextBox control)
        {
            // get the Selected Image, if it is one;
            DMObject element = null;
            // An id of 0 or below means nothing is selected, and the lookup is skipped.
            int parentID = (int)ExpTreeSubjectNode.Instance.SelectedElementID.Get();
            if (parentID > 0)
            {
                try
                {
                    element = DataManager.Instance.Factory.GetElement(parentID);
                }
                catch (DMException e)
                {
                    // A failed lookup is traced and not rethrown, so element stays null and the
                    // name box keeps its earlier image.
                    DebugTracer tracer = new DebugTracer();
                    tracer.Write(e);
                    tracer.Trace();
                }
            }
            if (element != null)
            {
                // A selected tree element that is not an image leaves the box unchanged, so a
                // button press with, for example, a folder selected has no visible effect.
                if (element is DMImage)
                {
                    DMImage image = (DMImage)element;
                    control.Text = image.Name.ToString();
                    // The id is stored as a boxed int, and updateParams later unboxes it with
                    // (int).
                    control.Tag = parentID;
                    control.Refresh();
                }
            }
            // Runs even when nothing was copied, so the parameter set and the size warning are
            // refreshed on each button press.
            updateParams();
        }//EOF setControlToCurrentImage

        /// <summary>
        /// Shared handler for the operation radio buttons and the Output12Bit, Rescale and AbsValue
        /// check boxes.
        /// </summary>
        public void OnParamChanged(object source, EventArgs e)
        {
            updateParams();
        }//EOF OnParamChanged

        /// <summary>
        /// Rebuilds the parameter set from the current control states and publishes it. Any control
        /// change leads here. The order is: resolve the two image ids, map the checked radio button
        /// to an operation code, copy the flags and the constant, store the set, notify, then check
        /// the sizes.
        /// </summary>
        private void updateParams()
        {
            if (m_EntryCombineParams != null)
            {
                // The set from the entry is changed field by field and then handed back with Set.
                ParameterSet parameter = (ParameterSet)m_EntryCombineParams.Get();

                DMObject element1 = null;
                DMObject element2 = null;
                int elementid;

                if (FirstImageName.Tag != null)
                {
                    // Each lookup uses the id stored by setControlToCurrentImage. The id entry is
                    // updated only when the element is still a DMImage; otherwise it keeps its
                    // previous value.
                    elementid = (int)FirstImageName.Tag;
                    element1 = DataManager.Instance.Factory.GetElement(elementid);
                    if (element1 != null)
                    {
                        if (element1 is DMImage)
                        {
                            m_firstImage.Set(elementid);
                        }
                    }
                }
                if (SecondImageName.Tag != null)
                {
                    elementid = (int)SecondImageName.Tag;
                    element2 = DataManager.Instance.Factory.GetElement(elementid);
                    if (element2 != null)
                    {
                        if (element2 is DMImage)
                        {
                            m_secondImage.Set(elementid);
                        }
                    }
                }

                // Operation codes are Sum 0, Difference 1, Product 2, Ratio 3, Maximum 4, Minimum
                // 5 and Mean 6. Starting at 0 means the set falls back to Sum if no button is
                // checked. OnUpdateObserver uses the same mapping in reverse.
                parameter.Operation = 0;
                if (SelectSum.Checked)
                {
                    parameter.Operation = 0;
                }
                else if (selectDifference.Checked)
                {
                    parameter.Operation = 1;
                }
                else if (SelectProduct.Checked)
                {
                    parameter.Operation = 2;
                }
                else if (SelectRatio.Checked)
                {
                    parameter.Operation = 3;
                }
                else if (SelectMaximum.Checked)
                {
                    parameter.Operation = 4;
                }
                else if (SelectMinimum.Checked)
                {
                    parameter.Operation = 5;
                }
                else if (SelectMean.Checked)
                {
                    parameter.Operation = 6;
                }
                // Absolute value applies only to Difference, so the box is greyed out for other
                // operations. Its checked state is still copied into AbsoluteValue below.
                AbsValueCheckBox.Enabled = selectDifference.Checked;

                // Each flag is true only for CheckState.Checked.
                parameter.Output12Bit = this.Output12BitCheckBox.CheckState == CheckState.Checked;
                parameter.Rescale = this.RescaleCheckBox.CheckState == CheckState.Checked;
                parameter.AbsoluteValue = this.AbsValueCheckBox.CheckState == CheckState.Checked;
                parameter.ConstantMode = this.ConstCheckBox.CheckState == CheckState.Checked;
                // The control has no decimal places and a range of 0 to 65535, so the conversion
                // yields that whole number unchanged.
                parameter.ConstantValue = Convert.ToInt32 (ConstantUDC.Value);

                // Stores the set, then asks the subject manager to notify observers. m_Observer is
                // registered on this entry, so a reported change can come back into
                // OnUpdateObserver.
                m_EntryCombineParams.Set(parameter);
                SubjectManager.Update();

                // In constant mode the second operand is the constant, so the dimension check
                // between the two images is skipped.
                if (!parameter.ConstantMode)
                {
                    warnWhenIncompatible (element1, element2);
                }
            }
        }//EOF updateParams

        /// <summary>
        /// Reads width, height, depth, time points and channel count from both images and shows a
        /// message box when they look mismatched. It returns quietly if either image is not yet
        /// chosen. It runs on every parameter change, so a mismatch brings the message up again
        /// after each change.
        /// </summary>
        private void warnWhenIncompatible (DMObject element1, DMObject element2)
        {
            if (element1 == null)
            {
                return;
            }
            if (element2 == null)
            {
                return;
            }
            // Dimensions that an image lacks, or all of them when it has no description, stay 0
            // and are compared as 0.
            DMImage image1 = element1 as DMImage;
            uint x1 = 0;
            uint y1 = 0;
            uint z1 = 0;
            uint t1 = 0;
            uint channels1 = 0;
            DMImage image2 = element2 as DMImage;
            uint x2 = 0;
            uint y2 = 0;
            uint z2 = 0;
            uint t2 = 0;
            uint channels2 = 0;
            DMImageDescription description = image1.GetImageDescription();
            if (description != null)
            {
                if (description.HasDimension(EDimIdentifier.Column))
                {
                    DMDimensionDescription dim = description.GetDimDescription(EDimIdentifier.Column);
                    // Column count goes into y and Row count into x. Both images are read the same
                    // way, so the comparison below is consistent.
                    y1 = (uint)dim.NumberOfElements;
                }
                if (description.HasDimension(EDimIdentifier.Row))
                {
                    DMDimensionDescription dim = description.GetDimDescription(EDimIdentifier.Row);
                    x1 = (uint)dim.NumberOfElements;
                }
                if (description.HasDimension(EDimIdentifier.Z))
                {
                    DMDimensionDescription dim = description.GetDimDescription(EDimIdentifier.Z);
                    z1 = (uint)dim.NumberOfElements;
                }
                if (description.HasDimension(EDimIdentifier.Time))
                {
                    DMDimensionDescription dim = description.GetDimDescription(EDimIdentifier.Time);
                    t1 = (uint)dim.NumberOfElements;
                }
                // Channel count is read whenever there is a description, whatever dimensions are
                // present.
                channels1 = (uint)description.NumberOfChannels;
            }
            description = image2.GetImageDescription();
            if (description != null)
            {
                if (description.HasDimension(EDimIdentifier.Column))
                {
                    DMDimensionDescription dim = description.GetDimDescription(EDimIdentifier.Column);
                    y2 = (uint)dim.NumberOfElements;
                }
                if (description.HasDimension(EDimIdentifier.Row))
                {
                    DMDimensionDescription dim = description.GetDimDescription(EDimIdentifier.Row);
                    x2 = (uint)dim.NumberOfElements;
                }
                if (description.HasDimension(EDimIdentifier.Z))
                {
                    DMDimensionDescription dim = description.GetDimDescription(EDimIdentifier.Z);
                    z2 = (uint)dim.NumberOfElements;
                }
                if (description.HasDimension(EDimIdentifier.Time))
                {
                    DMDimensionDescription dim = description.GetDimDescription(EDimIdentifier.Time);
                    t2 = (uint)dim.NumberOfElements;
                }
                channels2 = (uint)description.NumberOfChannels;
            }

            // The message is shown when warn ends up false; it stays true only on paths that have
            // already returned.
            bool warn = true;
            // When width and height differ, the message always appears. Example: 512 by 512
            // against 256 by 256.
            if (x1 == x2
                && y1 == y2)
            {
                // Equal in every respect means no message.
                if (z1 == z2
                    && t1 == t2
                    && channels1 == channels2)
                {
                    return;
                }
                // With equal width and height, a single-plane image on either side returns without
                // a message even if time or channels differ. Example: 512 by 512 by 1 against 512
                // by 512 by 30 gives no message.
                if (z1 < 2)
                {
                    return;
                }
                if (z2 < 2)
                {
                    return;
                }
                // Reached only when both images have at least two Z planes and Z, time or channels
                // differ. Example: 512 by 512 by 10 against 512 by 512 by 20 shows the message.
                warn = false;
            }
            else
            {
                warn = false;
            }
            if (!warn)
            {
                RALVONOMessageBox.Show("Images may not be of compatible size", "Combine");
            }

        }//EOF warnWhenIncompatible

        /// <summary>
        /// Copies a changed parameter set back into the controls. It is called through m_Observer,
        /// and only acts when the observer reports that m_EntryCombineParams changed. Each
        /// assignment that changes a control's state can fire that control's handler and so run
        /// updateParams with the controls as they are at that moment. The radio button is set
        /// before the flags and the constant.
        /// </summary>
        public void OnUpdateObserver(object source, EventArgs e)
        {
            try
            {
                if (m_Observer.HasEntryChanged(m_EntryCombineParams))
                {
                    ParameterSet parameter = (ParameterSet)m_EntryCombineParams.Get();

                    // Reverse of the mapping in updateParams.
                    if (parameter.Operation == 0)
                    {
                        this.SelectSum.Checked = true;
                    }
                    else if (parameter.Operation == 1)
                    {
                        this.selectDifference.Checked = true;
                    }
                    else if (parameter.Operation == 2)
                    {
                        this.SelectProduct.Checked = true;
                    }
                    else if (parameter.Operation == 3)
                    {
                        this.SelectRatio.Checked = true;
                    }
                    else if (parameter.Operation == 4)
                    {
                        this.SelectMaximum.Checked = true;
                    }
                    else if (parameter.Operation == 5)
                    {
                        this.SelectMinimum.Checked = true;
                    }
                    else if (parameter.Operation == 6)
                    {
                        this.SelectMean.Checked = true;
                    }
                    else
                    {
                        // An operation code outside 0 to 6 selects Difference, not Sum.
                        this.selectDifference.Checked = true;
                    }

                    // Flags are written as CheckState to match how updateParams reads them back.
                    if (parameter.Output12Bit)
                    {
                        this.Output12BitCheckBox.CheckState = CheckState.Checked;
                    }
                    else
                    {
                        this.Output12BitCheckBox.CheckState = CheckState.Unchecked;
                    }

                    if (parameter.Rescale)
                    {
                        this.RescaleCheckBox.CheckState = CheckState.Checked;
                    }
                    else
                    {
                        this.RescaleCheckBox.CheckState = CheckState.Unchecked;
                    }

                    if (parameter.AbsoluteValue)
                    {
                        this.AbsValueCheckBox.CheckState = CheckState.Checked;
                    }
                    else
                    {
                        this.AbsValueCheckBox.CheckState = CheckState.Unchecked;
                    }

                    // Changing this box also runs ConstCheckBox_CheckedChanged, which enables or
                    // disables the constant field and the Second button.
                    if (parameter.ConstantMode)
                    {
                        this.ConstCheckBox.CheckState = CheckState.Checked;
                    }
                    else
                    {
                        this.ConstCheckBox.CheckState = CheckState.Unchecked;
                    }
                    // Operation and ConstantValue are restored, but the image names and Tags are
                    // not, so the source boxes keep what the buttons last set.
                    this.ConstantUDC.Value = (decimal) (parameter.ConstantValue);
                }
            }
            catch (System.Exception ex)
            {
                string error = ex.Message;
                // Any failure while updating the controls is passed back to the caller of the
                // observer update.
                throw ex;
            }
        }// EOF OnUpdate
      
        /// <summary>
        /// Fills the first name box from the current tree selection.
        /// </summary>
        public void SetFirstImageButton_Click(object sender, EventArgs e)
        {
            setControlToCurrentImage(FirstImageName);
        }//EOF SetFirstImageButton_Click

        /// <summary>
        /// Fills the second name box from the current tree selection. It is disabled while constant
        /// mode is on.
        /// </summary>
        public void SetSecondImageButton_Click(object sender, EventArgs e)
        {
            setControlToCurrentImage(SecondImageName);
        }//EOF SetSecondImageButton_Click

   
        /// <summary>
        /// Constant mode swaps the second image for the constant: the constant field is enabled and
        /// the Second button disabled, or the other way round. The second name box and its Tag are
        /// left as they are, so updateParams still resolves the second image id.
        /// </summary>
        private void ConstCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.ConstCheckBox.CheckState == CheckState.Checked)
            {
                this.ConstantUDC.Enabled = true;
                this.SetSecondImageButton.Enabled = false;
            }
            else
            {
                this.ConstantUDC.Enabled = false;
                this.SetSecondImageButton.Enabled = true;
            }
            // Called directly because this check box is not wired to OnParamChanged.
            updateParams();
        }

        /// <summary>
        /// Any change to the constant value rebuilds and republishes the parameter set.
        /// </summary>
        private void ConstantUDC_Changed(object sender, System.EventArgs e)
        {
            updateParams();
        }
    }
}
