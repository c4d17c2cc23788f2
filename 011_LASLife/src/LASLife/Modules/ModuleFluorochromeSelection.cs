/*
 * A panel that lets the user name the fluorochrome of one camera channel and choose its lookup
 * table (LUT). The combo box lists fluorochrome files from the user settings folder. Picking one
 * loads that file into the channel. Typing a name writes it, renamed if another active channel
 * already uses it, into the channel's UserDefName node. The LUT button opens a dialog and writes
 * the chosen LUT into the matching server LUT entries, and a shared observer on the server nodes
 * drives every refresh; RegisterObserver must supply the channel node before most handlers can
 * work.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using VelmeTro.GUI;
using SoftwarePatterns;
using ResLibrary;
using HWServerConnection;
using CommonDataStructures;
using CommonDataStructures.LUTs;
using BRABETIX;

namespace LASLife.Modules
{
    public class ModuleFluorochromeSelection : VelmeTro.GUI.RALVONOPanel
    {
        #region Event Handling

        /// <summary>
        /// Raised from the LUTName setter only when the name actually changes, after the preview
        /// bitmap has been redrawn.
        /// </summary>
        public event EventHandler LUTChanged;

        #endregion

        #region Observer And Other Subject Callbacks

        /// <summary>
        /// Watches the LUT list and the camera colour-format flag from construction, and the
        /// channel node once RegisterObserver runs; its updates arrive in OnUpdateObserver.
        /// </summary>
        private SoftwarePatterns.IObserver m_Observer;

        #endregion


        #region Member Data

        /// <summary>
        /// Null until RegisterObserver is called; OnUpdateObserver and UpdateFluoName skip their
        /// work while it is null, but the other handlers dereference it directly.
        /// </summary>
        private ServerStateNode_CameraChannel m_ChannelNode;
        private VelmeTro.GUI.LMSComboBox m_ComboBoxName;
        private VelmeTro.GUI.LMSPictureBox m_PictureBoxLUT;
        private VelmeTro.GUI.LMSButton m_ButtonLUTSelection;
        /// <summary>
        /// Starts as "Green" so CreateLUTControls has a LUT to draw before the channel's own LUT is
        /// known.
        /// </summary>
        private String m_sLUTName;

        /// <summary>
        /// Passed to the load command as the channel index; set from outside through ChannelNumber
        /// and kept separately from m_eChannel.
        /// </summary>
        private Int32 m_nChannelNumber;
        private EChannel m_eChannel;
        /// <summary>
        /// True while a list selection is being handled, so OnFluoNameTextSubmitted returns at once
        /// and does not write the combo text back to the node during that time.
        /// </summary>
        private bool m_bDoNotSubmitTheSillyTextBoxContent = false;

        #endregion

        #region Construction And Destruction

        public ModuleFluorochromeSelection()
            : base(true)
        {
            // observer creation:
            m_Observer = SubjectManager.CreateObserver("ModuleDetectionUnit");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.LUT);
            m_Observer.Register(ServerStateNode_Root.Instance.Camera.Format.IsColor);

            m_sLUTName = "Green";
            m_nChannelNumber = 0;
            m_eChannel = EChannel.eChannel1;

            InitControl();						// standard method to initialize class instance before doing the stuff below.
            CreateControls();

            // Must follow CreateControls, because it uses the LUT button and the enabler that
            // CreateLUTControls creates.
            UpdateColorCameraSetting();

            PostMessage_ChangeUserPath.GetHandler().Event += new PostMessageChangeHandler(UserPathChanged);
        }

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            // The observer is disposed on both dispose paths, while the user-path handler is
            // removed only when disposing is true.
            if (m_Observer != null)
                m_Observer.Dispose();

            if (disposing)
            {
                // A new delegate instance still removes the handler, because delegates compare
                // equal by target and method.
                PostMessage_ChangeUserPath.GetHandler().Event -= new PostMessageChangeHandler(UserPathChanged);

            }
            base.Dispose(disposing);
        }

        #endregion

        #region Event Callbacks

        /// <summary>
        /// A change of user folder means a different set of fluorochrome files, so the list is
        /// rebuilt.
        /// </summary>
        private void UserPathChanged(object source, PostMessageArgs e)
        {
            UpdateFluoName();
        }

        /// <summary>
        /// Does nothing while the panel is hidden or before a channel node is registered.
        /// </summary>
        private void OnUpdateObserver(object sender, EventArgs e)
        {
            if (Visible && m_ChannelNode != null)
            {
                if (m_Observer.HasEntryChanged(m_ChannelNode.UserDefName))
                {
                    UpdateFluoName();
                }

                if (m_Observer.HasEntryChanged(m_ChannelNode.ChangeChannelConfFlag))
                {
                    UpdateComboText();
                }

                // The LUT name is re-read on every update, whatever changed; when the name is
                // unchanged the setter only re-checks the colour-camera state.
                foreach (ServerStateNode_LUT_Entry lut in ServerStateNode_Root.Instance.Acquire.LUT)
                {
                    if ((EChannel)lut.Channel.Get() == EChannel)
                        LUTName = (string)lut.LUTName.Get();
                }

                if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Camera.Format.IsColor))
                {
                    UpdateColorCameraSetting();
                }
            }
        }

        /// <summary>
        /// When the selected name differs from the channel's current name and the file &lt;settings
        /// path&gt;\&lt;name&gt;&lt;extension&gt; exists, that file is loaded into this channel. A
        /// failed load rebuilds the list so it shows the channel's real name again. The finally
        /// block clears the flag even if the load throws, so text submission is not left blocked.
        /// </summary>
        private void OnFluoNameSelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                m_bDoNotSubmitTheSillyTextBoxContent = true;
                if (m_ComboBoxName.SelectedIndex >= 0)
                {
                    String sFluoName = (String)(m_ChannelNode.UserDefName.Get());
                    String sSelectedFluoName = m_ComboBoxName.Text;

                    // Selecting the name the channel already has does nothing, so the same file is
                    // not loaded again.
                    if (sFluoName != sSelectedFluoName)
                    {
                        String settingsPath = AppEnvironment.GetUserSettingsPath();
                        sSelectedFluoName += AppEnvironment.FluorochromeDotExtension;

                        String fileName = settingsPath + "\\" + sSelectedFluoName;
                        if (File.Exists(fileName))
                        {
                            CommandSettings_LoadFluorochromSetting command = new CommandSettings_LoadFluorochromSetting();
                            command.FileName = fileName;
                            command.ChannelNumber = m_nChannelNumber;
                            if (!command.Do())
                                UpdateFluoName();
                        }
                    }
                }
            }
            finally
            {
                m_bDoNotSubmitTheSillyTextBoxContent = false;
            }
        }

        /// <summary>
        /// Blank text becomes "new", and CheckNewName may then add a suffix. The final text is
        /// written to the channel node, and the observer update lets other listeners see it.
        /// </summary>
        private void OnFluoNameTextSubmitted(object sender, EventArgs e)
        {
            if (m_bDoNotSubmitTheSillyTextBoxContent)
                return;
            if (m_ComboBoxName.Text.Trim().Length == 0)
            {
                m_ComboBoxName.Text = "new";
                m_ComboBoxName.Refresh();
            }

            CheckNewName(m_ComboBoxName.Text);
            m_ChannelNode.UserDefName.Set(m_ComboBoxName.Text);
            m_Observer.Update();
        }

        /// <summary>
        /// The &amp;&amp; short-circuits, so the dialog opens only while ScanState is 0; otherwise
        /// the click has no effect.
        /// </summary>
        private void m_ButtonLUTSelection_Click(object sender, EventArgs e)
        {
            LASLife.Forms.FormLUTSelection formSelecteLUT = new LASLife.Forms.FormLUTSelection((int)EChannel);
            formSelecteLUT.SelectedLUT = LUTName;
            if (ServerStateNode_Root.Instance.Acquire.ScanState.Value == 0
                && formSelecteLUT.ShowDialog() == DialogResult.OK)
            {
                // Setting LUTName first redraws the preview and raises LUTChanged, and only then
                // are the server nodes written.
                LUTName = formSelecteLUT.SelectedLUT;

                // iterate through all 4 channels and write lutname into node with appr. channle number
                foreach (ServerStateNode_LUT_Entry lut in ServerStateNode_Root.Instance.Acquire.LUT)
                {
                    if ((EChannel)lut.Channel.Get() == EChannel)
                    {
                        lut.LUTName.Set(LUTName);
                        m_Observer.Update();
                    }
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Uses fixed pixel positions. The combo box sits at (1,1) and is 150x23, so its Right is
        /// 151. The preview is placed at x = 156, y = 6 and is 60x15, and the button at x =
        /// 156+60+5 = 221, y = 3.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            m_ComboBoxName.Location = new Point(1, 1);
            m_ComboBoxName.Size = new Size(150, 23);

            m_PictureBoxLUT.Location = new Point(m_ComboBoxName.Right + 5, m_ComboBoxName.Top + 5);
            m_PictureBoxLUT.Size = new Size(60, 15);

            m_ButtonLUTSelection.Location = new Point(m_PictureBoxLUT.Right + 5, m_ComboBoxName.Top + 2);
        }

        /// <summary>
        /// Binds the panel to one channel node, adds that node to the observer, and fills the list
        /// at once.
        /// </summary>
        public void RegisterObserver(ServerStateNode_CameraChannel channel)
        {
            m_ChannelNode = channel;
            m_Observer.Register(m_ChannelNode);

            UpdateFluoName();
        }

        #endregion

        #region Other Protected Methods (In alphabetical order)

        protected void InitControl()
        {
            this.Name = "ModuleFluorochrome";
        }

        protected void CreateControls()
        {
            CreateComboBoxName();
            CreateLUTControls();
        }

        /// <summary>
        /// ReadOnly is false so names can be typed. List selections go to one handler and submitted
        /// text to the other.
        /// </summary>
        protected void CreateComboBoxName()
        {
            m_ComboBoxName = new LMSComboBox();
            m_ComboBoxName.Location = new System.Drawing.Point(0, 0);
            m_ComboBoxName.Size = new System.Drawing.Size(150, 23);
            m_ComboBoxName.ReadOnly = false;
            m_ComboBoxName.SelectedIndexChanged += new EventHandler(OnFluoNameSelectedIndexChanged);
            m_ComboBoxName.TextSubmitted += new EventHandler(OnFluoNameTextSubmitted);
            this.Controls.Add(m_ComboBoxName);
        }

        /// <summary>
        /// Static, so it is shared by every instance. While one instance is inside CheckNewName,
        /// calls from any instance return without checking.
        /// </summary>
        protected static bool m_bLockNewName;
        /// <summary>
        /// nIndex starts as the number of fluorochrome files whose stem equals the name. Example: a
        /// "FITC" file exists and another active channel uses "FITC", so nIndex = 1 and the name
        /// becomes "FITC_1". If a channel also uses "FITC_1", the next pass makes it "FITC_2". The
        /// loop ends after a full pass over the channels makes no change. The combo text is
        /// replaced only when nIndex &gt; 0, which includes the case where a file matched but no
        /// channel clashed.
        /// </summary>
        protected void CheckNewName(string sNewName)
        {
            if (!m_bLockNewName)
            {
                m_bLockNewName = true;
                //
                // check if the name already exists!
                //
                Int32 nIndex = 0;

                string settingsPath = AppEnvironment.GetUserSettingsPath();
                String[] sFileNames = Directory.GetFiles(settingsPath);
                string sDisplayName = sNewName;
                for (Int32 j = 0; j < sFileNames.Length; j++)
                {
                    String sFileName = sFileNames[j];
                    if (sFileName.IndexOf(AppEnvironment.FluorochromeDotExtension) >= 0)
                    {
                        // Removes the folder and its separator, then the last 4 characters, so the
                        // stem is right only for an extension of 4 characters including the dot.
                        String sFluorName = sFileName.Substring(settingsPath.Length + 1);
                        sFluorName = sFluorName.Remove(sFluorName.Length - 4, 4);

                        if (sFluorName == sNewName)
                        {
                            nIndex++;
                            sDisplayName = sFluorName;
                        }
                    }
                }
                String sOldNewName = "";
                do
                {   //as long as nothing changes, there may be any existing channel name until a new fluo set is loaded)
                    sOldNewName = sNewName;
                    foreach (ServerStateNode_CameraChannel i in ServerStateNode_Root.Instance.Camera.ChannelList)
                    {
                        if ((bool)i.IsActive.Get() && (EChannel)i.Channel.Get() != EChannel && (string)i.UserDefName.Get() == sNewName)
                        {
                            // Suffixes build on sDisplayName, which equals the typed name, so
                            // repeated clashes give name_1, name_2 and so on, not name_1_2.
                            sNewName = sDisplayName + "_" + nIndex.ToString();
                            nIndex++;
                        }    
                    }
                 }
                while (sNewName != sOldNewName);

                if (nIndex > 0)
                    m_ComboBoxName.Text = sNewName;

                m_bLockNewName = false;
            }
        }

        /// <summary>
        /// The first bitmap is drawn at the panel width and 90 px high, then stretched to the box.
        /// OnResize later shrinks the box to 60x15, and the LUTName setter redraws at the box's
        /// current size.
        /// </summary>
        protected void CreateLUTControls()
        {
            m_PictureBoxLUT = new LMSPictureBox();
            m_PictureBoxLUT.BackColor = Color.Black;
            m_PictureBoxLUT.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            m_PictureBoxLUT.Location = new Point(0, 0);
            m_PictureBoxLUT.Size = new Size(Width, 90);
            m_PictureBoxLUT.SizeMode = PictureBoxSizeMode.StretchImage;
            LUT lut = LUTRepository.Instance.GetLUT(m_sLUTName);
            m_PictureBoxLUT.Image = lut.GetBitmap(m_PictureBoxLUT.Size, false);

            m_ButtonLUTSelection = new LMSButton();
            m_ButtonLUTSelection.Name = "m_ButtonLUTSelection";
            m_ButtonLUTSelection.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            m_ButtonLUTSelection.FixAlignment = true;
            m_ButtonLUTSelection.FixButtonSize = ButtonSize.Small;
            m_ButtonLUTSelection.Image = ResObj.Instance.GetBitmap("ID_ICON_SELECT_COLOR_15x15");
            m_ButtonLUTSelection.Click += new System.EventHandler(m_ButtonLUTSelection_Click);
            m_ButtonLUTSelection.Visible = true;
			// The colour-camera state reaches this enabler through SetAdditionalEnableState in
			// UpdateColorCameraSetting.
			m_LutSelectorScanDependentEnabler = new ScanDependentEnabler(m_ButtonLUTSelection);

            this.Controls.Add(this.m_PictureBoxLUT);
            this.Controls.Add(this.m_ButtonLUTSelection);
        }


        /// <summary>
        /// The list is cleared before the null check, so it stays empty while no channel is bound.
        /// If the channel's name has no file, the text is set with no selection. Otherwise the
        /// matching item is selected, and the SelectedIndexChanged that follows sees the same name
        /// and loads nothing.
        /// </summary>
        public void UpdateFluoName()
        {
            m_ComboBoxName.Items.Clear();
            if (m_ChannelNode == null)
                return;
            //
            // read filenames and fill combobox
            //
            String sFluoName = (String)m_ChannelNode.UserDefName.Get();

            string settingsPath = AppEnvironment.GetUserSettingsPath();
            String[] sFileNames = Directory.GetFiles(settingsPath);
            bool bFound = false;
            for (Int32 j = 0; j < sFileNames.Length; j++)
            {
                String sFileName = sFileNames[j];
                if (sFileName.IndexOf(AppEnvironment.FluorochromeDotExtension) >= 0)
                {
                    String sFluorName = sFileName.Substring(settingsPath.Length + 1);
                    sFluorName = sFluorName.Remove(sFluorName.Length - 4, 4);
                    m_ComboBoxName.Items.Add(sFluorName);
                    if (sFluorName == sFluoName)
                        bFound = true;
                }
            }

            //
            // select Fluoname
            //
            if (!bFound)
                m_ComboBoxName.Text = sFluoName;
            for (Int32 j = 0; j < m_ComboBoxName.Items.Count; j++)
            {
                String sFluorName = (String)m_ComboBoxName.Items[j];
                if (sFluorName == sFluoName)
                {
                    m_ComboBoxName.SelectedIndex = j;
                    m_ComboBoxName.Text = sFluorName;
                }
            }

            // Also brings the LUT preview in line with this channel's server LUT entry.
            foreach (ServerStateNode_LUT_Entry lut in ServerStateNode_Root.Instance.Acquire.LUT)
            {
                if ((EChannel)lut.Channel.Get() == EChannel)
                    LUTName = (string)lut.LUTName.Get();
            }
        }

        /// <summary>
        /// Needs a registered channel node. If the channel's current name no longer has a file, the
        /// combo shows it with "*", and the same name is written back to the node so that observers
        /// get an update.
        /// </summary>
        public void UpdateFluoNameAfterDeleting()
        {
            String sFluoName = (String)m_ChannelNode.UserDefName.Get();

            string settingsPath = AppEnvironment.GetUserSettingsPath();
            String sFluoFileName = sFluoName + AppEnvironment.FluorochromeDotExtension;
            String sFileName = settingsPath + "\\" + sFluoFileName;
            if (!File.Exists(sFileName))
            {
                m_ComboBoxName.Text = sFluoName + "*";

                m_ChannelNode.UserDefName.Set(sFluoName);
                m_Observer.Update();
            }
        }

        /// <summary>
        /// Appends "*" when ChangeChannelConfFlag is set, and only if the name does not already
        /// contain one, so repeated updates never give "**".
        /// </summary>
        protected void UpdateComboText()
        {
            bool bChanged = (bool)m_ChannelNode.ChangeChannelConfFlag.Get();
            String sFluoName = (String)m_ChannelNode.UserDefName.Get();

            if (bChanged && sFluoName.IndexOf("*") < 0)
                sFluoName += "*";

            m_ComboBoxName.Text = sFluoName;
        }

        /// <summary>
        /// Selection is disabled only when the camera can do colour and the format is RGB. The
        /// button and the enabler always receive the same state.
        /// </summary>
        protected void UpdateColorCameraSetting()
        {
            // disable / enable the lutselection when it is a color camera and showing RGB => lutselection isnt possible
            bool bIsColourCam = ServerStateNode_Root.Instance.Camera.CanDoColour.Value;
            bool bIsRGB = ServerStateNode_Root.Instance.Camera.Format.IsColor.Value;

            if (bIsColourCam && bIsRGB)  // color mixing from CFC9000 can be ignored here because these cams has always only one channle!
            {
                m_ButtonLUTSelection.Enabled = false;
                m_LutSelectorScanDependentEnabler.SetAdditionalEnableState(false);
            }
            else
            {
                m_ButtonLUTSelection.Enabled = true;
                m_LutSelectorScanDependentEnabler.SetAdditionalEnableState(true);
            }
        }

        #endregion

        #region Variable Access Methods (In alphabetical order)

        public String FluoName
        {
            set { m_ComboBoxName.Text = value; }
            get { return m_ComboBoxName.Text; }
        }

        public Int32 ChannelNumber
        {
            set { m_nChannelNumber = value; }
            get { return m_nChannelNumber; }
        }

        /// <summary>
        /// Setting the channel loads that channel's LUT name from the server entries at once. If no
        /// entry matches, LUTName keeps its previous value.
        /// </summary>
        public EChannel EChannel
        {
            set 
            { 
                m_eChannel = value;
                foreach (ServerStateNode_LUT_Entry lut in ServerStateNode_Root.Instance.Acquire.LUT)
                {
                    if ((EChannel)lut.Channel.Get() == EChannel)
                        LUTName = (string)lut.LUTName.Get();
                }
            }
            get { return m_eChannel; }
        }

        /// <summary>
        /// An unchanged name skips the redraw and the event, but the colour-camera state is checked
        /// on every set. The null check covers calls made before CreateLUTControls has run.
        /// </summary>
        public String LUTName
        {
            set 
            {
                if (m_sLUTName != value)
                {
                    m_sLUTName = value;
                    if (m_PictureBoxLUT != null)
                    {
                        LUT lut = LUTRepository.Instance.GetLUT(m_sLUTName);
                        m_PictureBoxLUT.Image = lut.GetBitmap(m_PictureBoxLUT.Size, false);
                    }
                    if (LUTChanged != null)
                        LUTChanged(this, new EventArgs());
                }
                UpdateColorCameraSetting();
            }
            get { return m_sLUTName; }
        }
		/// <summary>
		/// Created in CreateLUTControls and read by UpdateColorCameraSetting, so it is null until
		/// the controls exist.
		/// </summary>
		protected ScanDependentEnabler m_LutSelectorScanDependentEnabler;

        #endregion
    }
}
