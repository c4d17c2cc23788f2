/*
 * Lets the user define loops between elements of the current ATL sequence, list the loops already
 * in it, and remove one. The constructor subscribes an observer to server state entries for the
 * block list, the current block and the current sequence list. OnUpdateObserver refills the start
 * and end combo boxes when the sequence block ID or entry count changes, and rebuilds the loop
 * list when the sequence-entry-changed flag is raised. The Define and Remove buttons build
 * commands from the selected items and run them with Do. The dialog itself is only refreshed later
 * through the observer. The static open flag is shared by every instance; it is set by the
 * constructor and cleared by Dispose.
 */
namespace LASLife.Forms
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using LASLife.GUI;
    using VelmeTro.General;
    using VelmeTro.GUI;
    using SoftwarePatterns;
    using HWServerConnection;
    using GUISubject;

    /// <summary>
    /// Dialog for defining and removing loops in the current sequence.
    /// </summary>
    public class FormATLDebugSequenceDialog : LMSForm
	{
        #region Form data.

        GUISubjectNode  m_GUISubject;
		IObserver       m_Observer;
        /// <summary>
        /// Element ID sent as LastLoopElementID by the Remove and Define commands; the Remove
        /// handler resets it to 0 after sending.
        /// </summary>
        uint            nLastLoopElementID;
        /// <summary>
        /// Element IDs kept index-aligned with the rows of lmsListBox1, so row i of the list box
        /// describes the loop stored on element m_LoopList[i]; both are cleared and refilled
        /// together in InitListboxItems.
        /// </summary>
        ArrayList       m_LoopList;
        private LMSLabel lmsLabelLoop;
        private LMSNumericUpDown lmsNumericUpDownLoop;
        private LMSButton lmsButtonRemoveLoop;
        private LMSComboBox lmsComboBox2;
        private LMSComboBox lmsComboBox3;
        private LMSLabel lmsLabel2;
        private LMSLabel lmsLabel3;
        private RALVONOFrameLabel lmsFrameLabel1;
        private LMSButton lmsLoopButton;
        private System.Windows.Forms.PrintDialog printDialog1;
        protected ArrayList BlockIDList;
        private RALVONOFrameLabel lmsFrameLabel2;
        private LMSListBox lmsListBox1;
        private LMSButton lmsButton1;
        /// <summary>
        /// Static, so it reports whether any instance of this dialog is currently open, not one
        /// particular instance.
        /// </summary>
        static bool m_IsOpen;

        /// <summary>
        /// Holds the open state of the dialog
        /// </summary>
        public static bool IsOpen { get { return m_IsOpen; } }

        #endregion


        /// <summary>
        /// Initilalizes a new instance of the FormATLDebugSequenceDialog class.
        /// </summary>
        public FormATLDebugSequenceDialog()
		{
            m_LoopList = new ArrayList();

			m_GUISubject     = GUISubjectNode.Instance;
			m_Observer       = SubjectManager.CreateObserver("FormATLDebugSequenceDialog");
			// The handler must be attached before registering entries, so that no update raised
			// for them is missed.
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.BlockList.CountEntry);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Name);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.Type);

            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CountEntry);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceEntryChanged);

			// InitializeComponent has to run before the two Init methods, because they fill list
			// box and combo box controls that it creates.
			InitializeComponent();
            InitListboxItems();
            InitSequenceLoopBoxItems();
            m_IsOpen = true;
            nLastLoopElementID = 0;
		}

		#region Event-Handler

		/// <summary>
		/// Handles changes of the observed server state entries.
		/// </summary>
		/// <param name="sender">The object that invoked the event.</param>
		/// <param name="e">The event's arguments.</param>
		private void OnUpdateObserver(object sender, System.EventArgs e)
		{
			m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.BlockList.CountEntry);
            // A different sequence block or a changed entry count means the combo box indices no
            // longer match the sequence list, so both combo boxes are rebuilt.
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID) ||
                    m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CountEntry))
            {
                InitSequenceLoopBoxItems();
            }
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceEntryChanged))
            {
                ((HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceEntryChanged) as ISubjectEntry).Set(false);
                m_Observer.Update();
                InitListboxItems();
            }
		}

		#endregion

		#region Form methods

		/// <summary>
		/// Make sure that the memory used by this class is release
		/// by releasing the form explicit on leaving the forms method.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && m_Observer!=null)
			{
				m_Observer.Dispose();
				m_Observer = null;
			}

			base.Dispose(disposing);
            // Cleared after the base disposal, so IsOpen reports false once the form is gone,
            // whether or not disposing was true.
            m_IsOpen = false;
        }
        #endregion Form methods

        #region Windows Form Designer generated code
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.lmsLabelLoop = new VelmeTro.GUI.LMSLabel();
            this.lmsNumericUpDownLoop = new VelmeTro.GUI.LMSNumericUpDown();
            this.lmsButtonRemoveLoop = new VelmeTro.GUI.LMSButton();
            this.lmsComboBox2 = new VelmeTro.GUI.LMSComboBox();
            this.lmsComboBox3 = new VelmeTro.GUI.LMSComboBox();
            this.lmsLabel2 = new VelmeTro.GUI.LMSLabel();
            this.lmsLabel3 = new VelmeTro.GUI.LMSLabel();
            this.lmsLoopButton = new VelmeTro.GUI.LMSButton();
            this.lmsFrameLabel1 = new VelmeTro.GUI.RALVONOFrameLabel();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.lmsFrameLabel2 = new VelmeTro.GUI.RALVONOFrameLabel();
            this.lmsListBox1 = new VelmeTro.GUI.LMSListBox();
            this.lmsButton1 = new VelmeTro.GUI.LMSButton();
            this.lmsFrameLabel1.SuspendLayout();
            this.lmsFrameLabel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // MinimizeBtnBox
            // 
            this.MinimizeBtnBox.Location = new System.Drawing.Point(297, 5);
            this.MinimizeBtnBox.Name = "MinimizeBtnBox";
            // 
            // MaximizeBtnBox
            // 
            this.MaximizeBtnBox.Location = new System.Drawing.Point(314, 5);
            this.MaximizeBtnBox.Name = "MaximizeBtnBox";
            // 
            // CloseBtnBox
            // 
            this.CloseBtnBox.Location = new System.Drawing.Point(331, 5);
            this.CloseBtnBox.Name = "CloseBtnBox";
            // 
            // lmsLabelLoop
            // 
            this.lmsLabelLoop.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabelLoop.LMSContextMenu = null;
            this.lmsLabelLoop.Location = new System.Drawing.Point(56, 112);
            this.lmsLabelLoop.Name = "lmsLabelLoop";
            this.lmsLabelLoop.Size = new System.Drawing.Size(48, 24);
            this.lmsLabelLoop.TabIndex = 31;
            this.lmsLabelLoop.Text = " Count";
            this.lmsLabelLoop.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lmsNumericUpDownLoop
            // 
            this.lmsNumericUpDownLoop.AccessibleRole = System.Windows.Forms.AccessibleRole.TitleBar;
            this.lmsNumericUpDownLoop.DecimalPlaces = 0;
            this.lmsNumericUpDownLoop.Hexadecimal = false;
            this.lmsNumericUpDownLoop.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.lmsNumericUpDownLoop.InterceptArrowKeys = false;
            this.lmsNumericUpDownLoop.LMSContextMenu = null;
            this.lmsNumericUpDownLoop.Location = new System.Drawing.Point(112, 112);
            this.lmsNumericUpDownLoop.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.lmsNumericUpDownLoop.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.lmsNumericUpDownLoop.Name = "lmsNumericUpDownLoop";
            this.lmsNumericUpDownLoop.ReadOnly = false;
            this.lmsNumericUpDownLoop.Size = new System.Drawing.Size(88, 23);
            this.lmsNumericUpDownLoop.TabIndex = 33;
            this.lmsNumericUpDownLoop.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.lmsNumericUpDownLoop.ThousandsSeparator = false;
            this.lmsNumericUpDownLoop.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.lmsNumericUpDownLoop.ValueWithoutEvent = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.lmsNumericUpDownLoop.Click += new System.EventHandler(this.lmsNumericUpDownLoop_Click);
            this.lmsNumericUpDownLoop.ValueChanged += new System.EventHandler(this.lmsNumericUpDownLoop_ValueChanged);
            // 
            // lmsButtonRemoveLoop
            // 
            this.lmsButtonRemoveLoop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.lmsButtonRemoveLoop.Enabled = false;
            this.lmsButtonRemoveLoop.FixAlignment = true;
            this.lmsButtonRemoveLoop.FixButtonSize = VelmeTro.GUI.ButtonSize.Common;
            this.lmsButtonRemoveLoop.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsButtonRemoveLoop.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lmsButtonRemoveLoop.LMSContextMenu = null;
            this.lmsButtonRemoveLoop.Location = new System.Drawing.Point(104, 136);
            this.lmsButtonRemoveLoop.Name = "lmsButtonRemoveLoop";
            this.lmsButtonRemoveLoop.SecondTextLine = "";
            this.lmsButtonRemoveLoop.Size = new System.Drawing.Size(112, 25);
            this.lmsButtonRemoveLoop.TabIndex = 34;
            this.lmsButtonRemoveLoop.Text = "Remove Loop";
            this.lmsButtonRemoveLoop.Valid = false;
            this.lmsButtonRemoveLoop.Click += new System.EventHandler(this.lmsButtonRemoveLoop_Click);
            // 
            // lmsComboBox2
            // 
            this.lmsComboBox2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.lmsComboBox2.DataSource = null;
            this.lmsComboBox2.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsComboBox2.ForeColor = System.Drawing.Color.White;
            this.lmsComboBox2.ItemHeight = 13;
            this.lmsComboBox2.LMSContextMenu = null;
            this.lmsComboBox2.Location = new System.Drawing.Point(176, 72);
            this.lmsComboBox2.MaxDropDownItem = 10;
            this.lmsComboBox2.Name = "lmsComboBox2";
            this.lmsComboBox2.ReadOnly = false;
            this.lmsComboBox2.SelectedIndex = -1;
            this.lmsComboBox2.SelectedIndexWithoutEvent = -1;
            this.lmsComboBox2.SelectedItem = null;
            this.lmsComboBox2.Size = new System.Drawing.Size(120, 23);
            this.lmsComboBox2.TabIndex = 35;
            // 
            // lmsComboBox3
            // 
            this.lmsComboBox3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.lmsComboBox3.DataSource = null;
            this.lmsComboBox3.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsComboBox3.ForeColor = System.Drawing.Color.White;
            this.lmsComboBox3.ItemHeight = 13;
            this.lmsComboBox3.LMSContextMenu = null;
            this.lmsComboBox3.Location = new System.Drawing.Point(24, 72);
            this.lmsComboBox3.MaxDropDownItem = 6;
            this.lmsComboBox3.Name = "lmsComboBox3";
            this.lmsComboBox3.ReadOnly = false;
            this.lmsComboBox3.SelectedIndex = -1;
            this.lmsComboBox3.SelectedIndexWithoutEvent = -1;
            this.lmsComboBox3.SelectedItem = null;
            this.lmsComboBox3.Size = new System.Drawing.Size(120, 23);
            this.lmsComboBox3.TabIndex = 36;
            // 
            // lmsLabel2
            // 
            this.lmsLabel2.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabel2.LMSContextMenu = null;
            this.lmsLabel2.Location = new System.Drawing.Point(184, 48);
            this.lmsLabel2.Name = "lmsLabel2";
            this.lmsLabel2.Size = new System.Drawing.Size(104, 24);
            this.lmsLabel2.TabIndex = 37;
            this.lmsLabel2.Text = "Start element of Loop";
            this.lmsLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lmsLabel3
            // 
            this.lmsLabel3.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLabel3.LMSContextMenu = null;
            this.lmsLabel3.Location = new System.Drawing.Point(24, 48);
            this.lmsLabel3.Name = "lmsLabel3";
            this.lmsLabel3.Size = new System.Drawing.Size(120, 24);
            this.lmsLabel3.TabIndex = 38;
            this.lmsLabel3.Text = "End element of Loop";
            this.lmsLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lmsLoopButton
            // 
            this.lmsLoopButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.lmsLoopButton.FixAlignment = true;
            this.lmsLoopButton.FixButtonSize = VelmeTro.GUI.ButtonSize.Common;
            this.lmsLoopButton.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsLoopButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lmsLoopButton.LMSContextMenu = null;
            this.lmsLoopButton.Location = new System.Drawing.Point(104, 152);
            this.lmsLoopButton.Name = "lmsLoopButton";
            this.lmsLoopButton.SecondTextLine = "";
            this.lmsLoopButton.Size = new System.Drawing.Size(112, 25);
            this.lmsLoopButton.TabIndex = 39;
            this.lmsLoopButton.Text = "Define Loop";
            this.lmsLoopButton.Valid = false;
            this.lmsLoopButton.Click += new System.EventHandler(this.lmsLoopButton_Click);
            // 
            // lmsFrameLabel1
            // 
            this.lmsFrameLabel1.Controls.Add(this.lmsLoopButton);
            this.lmsFrameLabel1.Controls.Add(this.lmsComboBox2);
            this.lmsFrameLabel1.Controls.Add(this.lmsLabelLoop);
            this.lmsFrameLabel1.Controls.Add(this.lmsNumericUpDownLoop);
            this.lmsFrameLabel1.Controls.Add(this.lmsLabel2);
            this.lmsFrameLabel1.Controls.Add(this.lmsComboBox3);
            this.lmsFrameLabel1.Controls.Add(this.lmsLabel3);
            this.lmsFrameLabel1.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsFrameLabel1.LMSContextMenu = null;
            this.lmsFrameLabel1.Location = new System.Drawing.Point(16, 32);
            this.lmsFrameLabel1.Name = "lmsFrameLabel1";
            this.lmsFrameLabel1.Size = new System.Drawing.Size(320, 192);
            this.lmsFrameLabel1.TabIndex = 40;
            this.lmsFrameLabel1.Text = "Define new Loop";
            this.lmsFrameLabel1.Paint += new System.Windows.Forms.PaintEventHandler(lmsFrameLabel1_Paint);
            // 
            // lmsFrameLabel2
            // 
            this.lmsFrameLabel2.Controls.Add(this.lmsListBox1);
            this.lmsFrameLabel2.Controls.Add(this.lmsButtonRemoveLoop);
            this.lmsFrameLabel2.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsFrameLabel2.LMSContextMenu = null;
            this.lmsFrameLabel2.Location = new System.Drawing.Point(16, 248);
            this.lmsFrameLabel2.Name = "lmsFrameLabel2";
            this.lmsFrameLabel2.Size = new System.Drawing.Size(320, 176);
            this.lmsFrameLabel2.TabIndex = 41;
            this.lmsFrameLabel2.Text = "Existing Loops";
            // 
            // lmsListBox1
            // 
            this.lmsListBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lmsListBox1.ColumnWidth = 0;
            this.lmsListBox1.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsListBox1.ImageIndex = -1;
            this.lmsListBox1.ImageList = null;
            this.lmsListBox1.ItemHeight = 18;
            this.lmsListBox1.LMSContextMenu = null;
            this.lmsListBox1.Location = new System.Drawing.Point(16, 32);
            this.lmsListBox1.MultiColumn = false;
            this.lmsListBox1.Name = "lmsListBox1";
            this.lmsListBox1.SelectedImageIndex = -1;
            this.lmsListBox1.SelectedIndex = -1;
            this.lmsListBox1.SelectedItem = null;
            this.lmsListBox1.SelectedValue = null;
            this.lmsListBox1.SelectionMode = System.Windows.Forms.SelectionMode.One;
            this.lmsListBox1.Size = new System.Drawing.Size(288, 92);
            this.lmsListBox1.Sorted = false;
            this.lmsListBox1.TabIndex = 0;
            this.lmsListBox1.Text = "lmsListBox1";
            this.lmsListBox1.TopIndex = 0;
            this.lmsListBox1.ValueMember = "";
            this.lmsListBox1.VisibleItems = 5;
            this.lmsListBox1.SelectedIndexChanged += new System.EventHandler(this.lmsListBox1_SelectedIndexChanged);
            // 
            // lmsButton1
            // 
            this.lmsButton1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.lmsButton1.FixAlignment = true;
            this.lmsButton1.FixButtonSize = VelmeTro.GUI.ButtonSize.Common;
            this.lmsButton1.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsButton1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lmsButton1.LMSContextMenu = null;
            this.lmsButton1.Location = new System.Drawing.Point(232, 440);
            this.lmsButton1.Name = "lmsButton1";
            this.lmsButton1.SecondTextLine = "";
            this.lmsButton1.Size = new System.Drawing.Size(104, 25);
            this.lmsButton1.TabIndex = 42;
            this.lmsButton1.Text = "Close";
            this.lmsButton1.Valid = false;
            this.lmsButton1.Click += new System.EventHandler(this.lmsButton1_Click);
            // 
            // FormATLDebugSequenceDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(352, 472);
            this.Controls.Add(this.lmsButton1);
            this.Controls.Add(this.lmsFrameLabel2);
            this.Controls.Add(this.lmsFrameLabel1);
            this.FontCaption = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeButton = false;
            this.MinimizeButton = false;
            this.Name = "FormATLDebugSequenceDialog";
            this.Resizeable = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Loop Settings";
            this.HelpIcon = true;
            this.HelpClicked+=new EventHandler(this_HelpClicked);
            this.Controls.SetChildIndex(this.lmsFrameLabel1, 0);
            this.Controls.SetChildIndex(this.lmsFrameLabel2, 0);
            this.Controls.SetChildIndex(this.lmsButton1, 0);
            this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
            this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
            this.Controls.SetChildIndex(this.CloseBtnBox, 0);
            this.lmsFrameLabel1.ResumeLayout(false);
            this.lmsFrameLabel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

		#region Event-Handler

		/// <summary>
		/// Requests the help page for this dialog.
		/// </summary>
		/// <param name="sender">The object that invoked the event.</param>
		private void this_HelpClicked(object sender, System.EventArgs e)
		{
			// The form's Name is published as the help ID, and Update is then called on the
			// observer.
			GUISubjectNode.Instance.HelpID.Set(this.Name);
			m_Observer.Update();
		}

        /// <summary>
        /// Rebuilds the loop list from the elements whose LoopToNextElementID is non-zero. For
        /// example, element B with LoopToNextElementID pointing to element A and LoopCount 3 gives
        /// the row "A &lt;-- B ( 3x )", and B's own element ID goes into m_LoopList.
        /// </summary>
        private void InitListboxItems()
        {
            lmsListBox1.Items.Clear();
            m_LoopList.Clear();
            foreach (ServerStateNode_ATL_SequenceBlockInfo SequenceElement in HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList)
            {
                uint elementID = SequenceElement.LoopToNextElementID.Get();
                if (elementID > 0)
                {
                    string startName = GetNameForElement(elementID);
                    string endName = SequenceElement.Name.Get();
                    int loopCount = SequenceElement.LoopCount.Get();
                    lmsListBox1.Items.Add(startName + " <-- " + endName + " ( " + loopCount.ToString() + "x )");
                    m_LoopList.Add(SequenceElement.ElementID.Get());
                }
            }

        }

        /// <summary>
        /// Finds an element's name by linear search, keeping the last match; returns an empty
        /// string when no element has the ID.
        /// </summary>
        private string GetNameForElement(uint ID)
        {
            string retStr = "";
            uint  nElementID;
            foreach (ServerStateNode_ATL_SequenceBlockInfo SequenceElement in HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList)
            {
                nElementID = SequenceElement.ElementID.Get();
                if (nElementID == ID)
                {
                    retStr = SequenceElement.Name.Get();
                }
            }
            return retStr;
        }

        /// <summary>
        /// Returns the position of the last element with the given ID in CurrentSequenceList, or -1
        /// when none matches. A match at the third entry gives 2.
        /// </summary>
        private int GetIndexForElement(uint ID)
        {
            int retIndex = 0;
            int nLocIndex = -1;
            uint  nElementID;
            foreach (ServerStateNode_ATL_SequenceBlockInfo SequenceElement in HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList)
            {
                nElementID = SequenceElement.ElementID.Get();
                if (nElementID == ID)
                {
                    nLocIndex = retIndex;
                }
                retIndex++;
            }
            return nLocIndex;
        }

        /// <summary>
        /// Both combo boxes receive the element names in sequence-list order, so a combo box
        /// SelectedIndex is also an index into CurrentSequenceList; the Define handler depends on
        /// this.
        /// </summary>
        private void InitSequenceLoopBoxItems()
        {
            lmsComboBox2.Items.Clear();
            lmsComboBox2.Text = "";
            lmsComboBox3.Items.Clear();
            lmsComboBox3.Text = "";
            foreach (ServerStateNode_ATL_SequenceBlockInfo SequenceElement in HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList)
            {
                string locStr = SequenceElement.Name.Get();
                lmsComboBox2.Items.Add(locStr);
                lmsComboBox3.Items.Add(locStr);
            }
        }
		#endregion

        private void lmsNumericUpDownLoop_Click(object sender, EventArgs e)
        {

        }
 
        private void lmsButtonRemoveLoop_Click(object sender, EventArgs e)
        {
            // The Remove button is only enabled while a row is selected, so SelectedIndex is
            // expected to be a valid row index for m_LoopList here.
            nLastLoopElementID = (uint)(m_LoopList[lmsListBox1.SelectedIndex]);
            Command_ATL_Sequence_RemoveLoop com1 = new Command_ATL_Sequence_RemoveLoop();
            int totalcount = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.Count;
            // No command is sent for an empty sequence or for an element ID of 0.
            if (totalcount > 0 && nLastLoopElementID > 0)
            {
                com1.BlockIDOfSequence = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();
                com1.LastLoopElementID = nLastLoopElementID;
                com1.Do();
                nLastLoopElementID = 0;
            }
        }

        private void lmsLoopButton_Click(object sender, EventArgs e)
        {
            // Nothing happens unless both combo boxes have a selection.
            if ((lmsComboBox2.SelectedItem != null) && (lmsComboBox3.SelectedItem != null))
            {
                Command_ATL_Sequence_DefineLoopWithLoopCount com = new Command_ATL_Sequence_DefineLoopWithLoopCount();
                com.BlockIDOfSequence = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList.CurrentSequenceBlockID.Get();
                // lmsComboBox2's index picks the element that will carry the loop; it becomes
                // LastLoopElementID. lmsComboBox3's element becomes NextElementID, the target that
                // FillLoopValues later reads back from LoopToNextElementID.
                ServerStateNode_ATL_SequenceBlockInfo firstElement = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList[lmsComboBox2.SelectedIndex] as ServerStateNode_ATL_SequenceBlockInfo;
                com.LastLoopElementID = firstElement.ElementID.Get();
                nLastLoopElementID = com.LastLoopElementID;
                ServerStateNode_ATL_SequenceBlockInfo secondElement = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList[lmsComboBox3.SelectedIndex] as ServerStateNode_ATL_SequenceBlockInfo;
                com.NextElementID = secondElement.ElementID.Get();
                int iLoops = (int)lmsNumericUpDownLoop.Value;
                // The up-down control's minimum is already 1; Math.Max also keeps the count at 1
                // or more if that value were lower, so 0 would become 1.
                com.RepeatCount = Math.Max(1, iLoops);
                try
                {
                    com.Do();
                }
                catch (Exception ex)
                {
                    // A failing command is shown to the user as the full exception text instead of
                    // being propagated.
                    RALVONOMessageBox.Show(ex.ToString());
                }
            }

        }

        private void lmsNumericUpDownLoop_ValueChanged(object sender, EventArgs e)
        {

        }

        private void lmsButton1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Draws a red bracket over the two combo box labels. With lmsLabel2 at x 184, width 104,
        /// and lmsLabel3 at x 24, width 120, the ends sit at x 236 and x 84. The bracket rises 14
        /// pixels above the labels' top of 48 to y 34, and its arrow sits at (84, 46), above the
        /// end-element label.
        /// </summary>
        private void lmsFrameLabel1_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Pen pen = new Pen(LMSColor.CoralRed, 2);
            int startX = lmsLabel2.Left + lmsLabel2.Width/2;
            int endX = lmsLabel3.Left + lmsLabel3.Width / 2;
            g.DrawLine(pen, startX, lmsLabel2.Top, startX, lmsLabel2.Top - 14);
            g.DrawLine(pen, startX, lmsLabel2.Top - 14, endX, lmsLabel2.Top - 14);
            g.DrawLine(pen, endX, lmsLabel2.Top - 14, endX, lmsLabel2.Top);
            DrawArrow(g, LMSColor.CoralRed, new Point(endX, lmsLabel2.Top-2), false);
        }

        /// <summary>
        /// Draws a small arrowhead as six one-pixel vertical strokes, three on each side of
        /// startPoint.X. For bUp false, the strokes nearest the center reach down to startPoint.Y
        /// and the outer ones stop 2 and 4 pixels higher, so the head points down; bUp true mirrors
        /// this upward. Antialiasing is switched on for the strokes and reset to
        /// SmoothingMode.Default afterwards.
        /// </summary>
        private void DrawArrow(Graphics g, Color col, Point startPoint, bool bUp)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Pen pen = new Pen(col, 1);
            Point p1, p2;
            if (bUp == false)
            {
                p1 = new Point(startPoint.X - 2, startPoint.Y);
                p2 = new Point(startPoint.X - 2, startPoint.Y - 6);
                g.DrawLine(pen, p1, p2);
                p1 = new Point(startPoint.X - 3, startPoint.Y - 2);
                p2 = new Point(startPoint.X - 3, startPoint.Y - 7);
                g.DrawLine(pen, p1, p2);
                p1 = new Point(startPoint.X - 4, startPoint.Y - 4);
                p2 = new Point(startPoint.X - 4, startPoint.Y - 8);
                g.DrawLine(pen, p1, p2);

                p1 = new Point(startPoint.X + 1, startPoint.Y);
                p2 = new Point(startPoint.X + 1, startPoint.Y - 6);
                g.DrawLine(pen, p1, p2);
                p1 = new Point(startPoint.X + 2, startPoint.Y - 2);
                p2 = new Point(startPoint.X + 2, startPoint.Y - 7);
                g.DrawLine(pen, p1, p2);
                p1 = new Point(startPoint.X + 3, startPoint.Y - 4);
                p2 = new Point(startPoint.X + 3, startPoint.Y - 8);
                g.DrawLine(pen, p1, p2);
            }
            else
            {
                p1 = new Point(startPoint.X - 2, startPoint.Y);
                p2 = new Point(startPoint.X - 2, startPoint.Y + 6);
                g.DrawLine(pen, p1, p2);
                p1 = new Point(startPoint.X - 3, startPoint.Y + 2);
                p2 = new Point(startPoint.X - 3, startPoint.Y + 7);
                g.DrawLine(pen, p1, p2);
                p1 = new Point(startPoint.X - 4, startPoint.Y + 4);
                p2 = new Point(startPoint.X - 4, startPoint.Y + 8);
                g.DrawLine(pen, p1, p2);

                p1 = new Point(startPoint.X + 1, startPoint.Y);
                p2 = new Point(startPoint.X + 1, startPoint.Y + 6);
                g.DrawLine(pen, p1, p2);
                p1 = new Point(startPoint.X + 2, startPoint.Y + 2);
                p2 = new Point(startPoint.X + 2, startPoint.Y + 7);
                g.DrawLine(pen, p1, p2);
                p1 = new Point(startPoint.X + 3, startPoint.Y + 4);
                p2 = new Point(startPoint.X + 3, startPoint.Y + 8);
                g.DrawLine(pen, p1, p2);
            }
            pen.Dispose();
            g.SmoothingMode = SmoothingMode.Default;
        }

        /// <summary>
        /// Remove is only enabled while a row is selected. A selection also copies that loop's
        /// values into the Define controls.
        /// </summary>
        private void lmsListBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lmsListBox1.SelectedIndex >= 0)
            {
                lmsButtonRemoveLoop.Enabled = true;
            }
            else
            {
                lmsButtonRemoveLoop.Enabled = false;
            }
            FillLoopValues();
        }

        /// <summary>
        /// Loads the selected loop back into the Define controls. The element carrying the loop
        /// goes into lmsComboBox2, its LoopToNextElementID target into lmsComboBox3, and its
        /// LoopCount into the up-down control. For example, a row for element B at sequence
        /// position 4 that loops to A at position 1 selects index 4 and index 1. An ID that is not
        /// found gives index -1, which clears that combo box's selection.
        /// </summary>
        private void FillLoopValues()
        {
            if (lmsListBox1.SelectedIndex < 0)
            {
                return;
            }
            uint reqElementID = (uint)(m_LoopList[lmsListBox1.SelectedIndex]);
            foreach (ServerStateNode_ATL_SequenceBlockInfo locSQ in HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentSequenceList)
            {
                uint loc1ElementID = locSQ.ElementID.Get();
                if (reqElementID == loc1ElementID)
                {
                    uint loc2ElementID = locSQ.LoopToNextElementID.Get();
                    int startIndex = GetIndexForElement(reqElementID);
                    int endIndex = GetIndexForElement(loc2ElementID); 
                    int LoopNum = locSQ.LoopCount.Get();
                    this.lmsComboBox3.SelectedIndex = endIndex;
                    this.lmsComboBox2.SelectedIndex = startIndex;
                    this.lmsNumericUpDownLoop.Value = Convert.ToInt32(LoopNum);
                }
            }
        }

    }
}
