/*
 * Builds a panel with two read-only drop-down lists for the confocal hardware's trigger inputs and
 * outputs. At construction it registers an observer on six hardware-parameter nodes. It fills each
 * list from TriggerInArray or TriggerOutArray when the matching CanDo value is positive, then sets
 * the title, registers the panel with GUIManager and fits its height. Each entry is text derived
 * from a trigger enum value relative to eInTrigger1 or eOutTrigger1. A selection is parsed back
 * into the enum and written as an int to SetTriggerIn or SetTriggerOut, and resizing centers each
 * list with its caption label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using VelmeTro.GUI;
using LASLife.GUI;
using GUISubject;
using SoftwarePatterns;
using HWServerConnection;
using ResLibrary;
using BRABETIX;

namespace LASLife.Modules
{
	public class ModuleTrigger : LMSControlPanel
	{
        #region Member Variables
        /// <summary>
        /// Observer created in the constructor and disposed in Dispose; both selection handlers
        /// call its Update after writing a trigger value.
        /// </summary>
        private IObserver m_Observer = null;
        private GUISubjectNode m_GUISubject = null;

        private LMSLabel m_LabelTrigger = null;

        private LMSLabel m_LabelTriggerInput = null;
        private LMSLabel m_LabelTriggerOutput = null;
        private LMSComboBox m_ComboBoxTriggerIn = null;
        private LMSComboBox m_ComboBoxTriggerOut = null;

        protected Bitmap m_Bitmap_Chain = null;

        /// <summary>
        /// Raw values last read from the server; the combo items are added in the same order, one
        /// per element.
        /// </summary>
        private System.Array m_TriggerInList = null;
        private System.Array m_TriggerOutList = null;

        #endregion

        #region Contructor, Destructor

        /// <summary>
        /// CreateControls must run before InitControl, because InitControl sizes the panel from
        /// m_ComboBoxTriggerOut.Bottom.
        /// </summary>
        public ModuleTrigger()
        {
            m_GUISubject = GUISubjectNode.Instance;

            m_Observer = SubjectManager.CreateObserver("ModuleTrigger");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

            // Observe the appropriate nodes.
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoTriggerIn);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoTriggerOut);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.TriggerInArray);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.TriggerOutArray);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.SetTriggerIn);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.SetTriggerOut);
            
            // Create controls
            CreateControls();

            // First update of GUI settings.
            InitControl();
        }

		protected override void Dispose(bool  disposing)
		{
			if(m_Observer!=null)
			{
				m_Observer.Dispose();
			}
			base.Dispose(disposing);
        }

        #endregion

        #region Methods

        private void OnUpdateObserver(object sender, System.EventArgs e)
        {
            m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.TriggerInArray);
            m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.TriggerOutArray);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            ResizeControls();
        }

        /// <summary>
        /// With the default layout the output box spans y 58 to 81, so the panel height becomes 81
        /// + 10 = 91.
        /// </summary>
        protected void InitControl()
        {
            this.Text = ResObj.Instance.GetString("ID_Module_Trigger");

            this.Name = "ModuleTrigger";

            // Register module
            GUIManager.Instance().RegisterGUIElement(this);

            m_Bitmap_Chain = ResObj.Instance.GetBitmap("ID_Bitmap_Chain");

            // Set the size of the component.
            this.Height = m_ComboBoxTriggerOut.Bottom + 10;
        }

        protected void CreateControls()
        {
            // Create the TRIGGER control
            CreateTriggerControls();

            // Update the trigger controls
            InitTriggerControls();
        }

        protected void CreateTriggerControls()
        {

            m_LabelTrigger = new LMSLabel();
            m_LabelTrigger.Name = "m_LabelTrigger";
            m_LabelTrigger.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;

            m_LabelTrigger.Location = new System.Drawing.Point(0, 0);
            m_LabelTrigger.Size = new Size(0, 0);
            ((Label)m_LabelTrigger).TextAlign = ContentAlignment.MiddleLeft;
            m_LabelTrigger.Text = "Trigger";


            m_ComboBoxTriggerIn = new LMSComboBox();
            m_ComboBoxTriggerIn.Name = "m_ComboBoxTriggerIn";
            m_ComboBoxTriggerIn.ReadOnly = true; // To make sure no direct editing of the box is possible, but only through selection from the ThumbDown Menu 


            m_ComboBoxTriggerIn.Location = new System.Drawing.Point(10, 25);
            m_ComboBoxTriggerIn.Size = new Size(120, 23);
            m_ComboBoxTriggerIn.SelectedIndexChanged += new System.EventHandler(m_ComboBoxTriggerIn_SelectedIndexChanged);

            ScanDependentEnabler SDEnabler_TriggerIn = new ScanDependentEnabler(m_ComboBoxTriggerIn);

            m_ComboBoxTriggerOut = new LMSComboBox();
            m_ComboBoxTriggerOut.Name = "m_ComboBoxTriggerOut";
            m_ComboBoxTriggerOut.ReadOnly = true; // To make sure no direct editing of the box is possible, but only through selection from the ThumbDown Menu 

            // The output box sits 10 px below the input box at the same left edge; the input box
            // spans y 25 to 48, so the output box starts at 58.
            m_ComboBoxTriggerOut.Location = new System.Drawing.Point(m_ComboBoxTriggerIn.Left, m_ComboBoxTriggerIn.Bottom + 10);
            m_ComboBoxTriggerOut.Size = new Size(120, 23);
            m_ComboBoxTriggerOut.SelectedIndexChanged += new System.EventHandler(m_ComboBoxTriggerOut_SelectedIndexChanged);

            ScanDependentEnabler SDEnabler_TriggerOut = new ScanDependentEnabler(m_ComboBoxTriggerOut);

            // Create the labels for a Trigger
            // m_LabelTriggerInput
            // ====================================
            m_LabelTriggerInput = new LMSLabel();
            m_LabelTriggerInput.Name = "m_LabelTriggerInput";
            m_LabelTriggerInput.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;

            // Caption labels sit 10 px right of their boxes, at x 130 + 10 = 140 until the first
            // resize.
            m_LabelTriggerInput.Location = new System.Drawing.Point(m_ComboBoxTriggerIn.Right + 10, m_ComboBoxTriggerIn.Top);
            m_LabelTriggerInput.Size = new Size(50, 23);
            ((Label)m_LabelTriggerInput).TextAlign = ContentAlignment.MiddleLeft;
            m_LabelTriggerInput.Text = "Input";

            // m_LabelTriggerOutput
            // ====================================
            m_LabelTriggerOutput = new LMSLabel();
            m_LabelTriggerOutput.Name = "m_LabelTriggerOutput";
            m_LabelTriggerOutput.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;

            m_LabelTriggerOutput.Location = new System.Drawing.Point(m_ComboBoxTriggerOut.Right + 10, m_ComboBoxTriggerOut.Top);
            m_LabelTriggerOutput.Size = new Size(50, 23);
            ((Label)m_LabelTriggerOutput).TextAlign = ContentAlignment.MiddleLeft;
            m_LabelTriggerOutput.Text = "Output";


            this.Controls.Add(m_ComboBoxTriggerIn);
            this.Controls.Add(m_ComboBoxTriggerOut);
			this.Controls.Add(m_LabelTriggerInput);
			this.Controls.Add(m_LabelTriggerOutput);
        }

        protected void InitTriggerControls()
        {
            try
            {

                // Check if trigger in is supported.
                int nCanDoTriggerIn = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoTriggerIn.Get();
                // A CanDoTriggerIn of zero or less leaves the input list empty and m_TriggerInList
                // null.
                if (nCanDoTriggerIn > 0)
                {
                    m_TriggerInList = (System.Array)ServerStateNode_Root.Instance.Confocal.HWParameter.TriggerInArray.Get();
                    // Each array element must be an int for the foreach cast; the following enum
                    // cast accepts any int, even one with no named member.
                    foreach (int nValue in m_TriggerInList)
                    {
                    
                        BRABETIX.ETriggerQualifier e_TriggerInName = (ETriggerQualifier)nValue;
                        // eInTrigger1 is the zero reference, so eInTrigger1 itself shows as "Input: 1".
                        BRABETIX.ETriggerQualifier EReferenceZero = ETriggerQualifier.eInTrigger1;
                        // An element equal to eInTrigger1 + 2 becomes "Input: 3"; an element
                        // outside the first four becomes "No Input: ".
                        string strTriggerIn = CreateTriggerString("Input: ", "No Input: ", e_TriggerInName, EReferenceZero);

                        m_ComboBoxTriggerIn.Items.Add(strTriggerIn);
                    }
                }

                // Check if trigger out is supported.
                int nCanDoTriggerOut = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.CanDoTriggerOut.Get();
                if (nCanDoTriggerOut > 0)
                {
                    m_TriggerOutList = (System.Array)ServerStateNode_Root.Instance.Confocal.HWParameter.TriggerOutArray.Get();
                    foreach (int nValue in m_TriggerOutList)
                    {
                    
                        BRABETIX.ETriggerQualifier e_TriggerOutName = (ETriggerQualifier)nValue;
                        BRABETIX.ETriggerQualifier EReferenceZero = ETriggerQualifier.eOutTrigger1;
                        string strTriggerOut = CreateTriggerString("Output: ", "No Output: ", e_TriggerOutName, EReferenceZero);

                        m_ComboBoxTriggerOut.Items.Add(strTriggerOut);
                    }
                }
            }
            catch (Exception e)
            {                        
                // A failure, such as Get returning something that is not an int or an array, ends
                // filling early. Items already added stay in the lists, and the user sees a
                // message box.
                SoftwarePatterns.DebugSystem.Trace(e.ToString());
                System.Console.WriteLine("Exception :" + e.Message);
                RALVONOMessageBox.Show("Can't initialize trigger controls.");
            }
        }

        protected string CreateTriggerString(string BaseName, string DefaultName, BRABETIX.ETriggerQualifier TriggerEnum, BRABETIX.ETriggerQualifier TriggerEnumFirst)
        {
            string strValue = "";
            // Position relative to the first trigger, counted from 1, and only 1 to 4 get a
            // number. For example, eOutTrigger1 + 3 gives 4 and "Output: 4", while eOutTrigger1 -
            // 1 gives 0 and the bare DefaultName. Every out-of-range value yields the same text.
            int ITrigger = (int)TriggerEnum - (int)TriggerEnumFirst + 1;
            if (ITrigger > 0 && ITrigger <= 4)
            {
                strValue = ITrigger.ToString();
                strValue = BaseName + strValue;
            }
            else
            {
                strValue = DefaultName;
            }
            return strValue;
        }
        /// <summary>
        /// Inverse of CreateTriggerString. "Input: 3" with eInTrigger1 gives eInTrigger1 + 2. A name with a
        /// different prefix, or a number outside 1..4, returns the value -1 cast to the enum.
        /// </summary>
        protected BRABETIX.ETriggerQualifier GetTriggerQualifier(string BaseName, string Name, BRABETIX.ETriggerQualifier TriggerEnumFirst)
        {
            BRABETIX.ETriggerQualifier eReturnValue = (BRABETIX.ETriggerQualifier)(-1);
            // A Name shorter than BaseName, such as an empty selection text, makes Substring throw
            // ArgumentOutOfRangeException. A "No Input: " entry fails this prefix test and returns
            // -1.
            if (Name.Substring(0, BaseName.Length) != BaseName)
            {
                return eReturnValue;
            }
            int nLength = Name.Length - BaseName.Length;
            string strInputNumber = Name.Substring(BaseName.Length, nLength);
            // Everything after the prefix must parse as an integer, or Convert.ToInt32 throws
            // FormatException; the numbered entries built by CreateTriggerString always parse.
            int nInput = System.Convert.ToInt32(strInputNumber);

            if (nInput > 0 && nInput <= 4)
            {
                nInput--;
                eReturnValue = (BRABETIX.ETriggerQualifier)((int)TriggerEnumFirst + nInput);
            }
            return eReturnValue;
        }
        
        private void ResizeControls()
        {
            // Centers the box-and-label pair. Width 300 with a 120 px box, a 50 px label and a 10
            // px gap gives (300 - 180) / 2 = 60, which puts the box at 60 and the label at 190.
            // The output row reuses nLeft, which lines up because both rows use the same sizes.
            int nLeft = (Width - (m_ComboBoxTriggerIn.Width + m_LabelTriggerInput.Width + 10)) / 2;

            m_ComboBoxTriggerIn.Location = new Point(nLeft, m_ComboBoxTriggerIn.Top );
            m_LabelTriggerInput.Location = new Point(m_ComboBoxTriggerIn.Right + 10, m_ComboBoxTriggerIn.Top);

            m_ComboBoxTriggerOut.Location = new Point(nLeft, m_ComboBoxTriggerOut.Top);
            m_LabelTriggerOutput.Location = new Point(m_ComboBoxTriggerOut.Right + 10, m_ComboBoxTriggerOut.Top);
        }
        #endregion;

        #region Event handlers

        private void m_ComboBoxTriggerIn_SelectedIndexChanged(object sender, System.EventArgs e)
        {

            // Convert the user input into trigger description
            BRABETIX.ETriggerQualifier EReferenceZero = ETriggerQualifier.eInTrigger1;
            // The shown text is parsed rather than SelectedIndex, so the result depends only on
            // the string; a "No Input: " entry yields -1.
            BRABETIX.ETriggerQualifier e_TriggerInName = GetTriggerQualifier("Input: ", m_ComboBoxTriggerIn.Text, EReferenceZero);

            // The enum reaches the server as a plain int, including -1 when the text did not parse
            // to a number from 1 to 4.
            ServerStateNode_Root.Instance.Confocal.HWParameter.SetTriggerIn.Set((int)e_TriggerInName);

            m_Observer.Update();

        }
        private void m_ComboBoxTriggerOut_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Convert the user input into trigger description
            BRABETIX.ETriggerQualifier EReferenceZero = ETriggerQualifier.eOutTrigger1;
            // This uses the same conversion as the input box, with eOutTrigger1 as the zero reference.
            BRABETIX.ETriggerQualifier e_TriggerOutName = GetTriggerQualifier("Output: ", m_ComboBoxTriggerOut.Text, EReferenceZero);

            
            // As for the input, a "No Output: " entry or an unparsable number is sent as -1.
            ServerStateNode_Root.Instance.Confocal.HWParameter.SetTriggerOut.Set((int)e_TriggerOutName);

  
            m_Observer.Update();

        }

        #endregion
    }
}
