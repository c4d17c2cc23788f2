/*
 * Provides an expanded, rounded panel for setting up an image deconvolution: the user picks two
 * source images from the experiment tree's current selection, chooses one of three methods and
 * types a regularisation value. All state lives in three subject entries passed in by the caller:
 * one parameter set and two image IDs. The event handlers write to these entries and then trigger
 * a SubjectManager update. An observer registered on the same entries calls OnUpdateObserver when
 * they change; it rewrites the matching text boxes and, after image changes, rebuilds the method
 * list through UpdateParameterUI. The constructor must build the controls before the observer and
 * UpdateParameterUI touch them.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using SoftwarePatterns;

using LASLife;

using TaldeVel;
using VelmeTro.GUI;

namespace LASLife.Modules
{
	public class ModuleDeconvControl : VelmeTro.GUI.LMSControlPanel
	{
		#region Instance variables

		protected System.Drawing.Bitmap m_Bitmap_Chain;

        private VelmeTro.GUI.RALVONOFrameLabel ralvonoLabel_Parameters;
        private VelmeTro.GUI.RALVONOFrameLabel ralvonoFrameLabel_Images;

        private VelmeTro.GUI.LMSLabel ralvonoLabel_DeconvMethod;
        private VelmeTro.GUI.LMSComboBox ralvonoComboBox_DeconvMethod;
        private VelmeTro.GUI.RALVONOTextBox ralvonoTextBox_Parameter;
        private VelmeTro.GUI.LMSLabel ralvonoLabel_Parameter;
        private VelmeTro.GUI.RALVONOTextBox ralvonoTextBox_FirstImage;
        private VelmeTro.GUI.RALVONOTextBox ralvonoTextBox_SecondImage;
        private VelmeTro.GUI.LMSButton ralvonoButton_FirstImage;
        private VelmeTro.GUI.LMSButton ralvonoButton_SecondImage;

        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.Container _components = null;

        /// <summary>
        /// Shared deconvolution settings. Handlers always read the current set, change one field
        /// and store the whole set back with Set, so a method change keeps the regularisation value
        /// and the reverse.
        /// </summary>
        private SoftwarePatterns.ITSubjectEntry<ImageProcessing.DeconvFilter.ParameterSet> m_EntryDeconvParams;
        /// <summary>
        /// Element IDs of the two chosen source images. The buttons write them, and
        /// OnUpdateObserver resolves them to names through GUISubject.DataManager.
        /// </summary>
        private SoftwarePatterns.ITSubjectEntry<int> m_EntryFirstImageID;
        private SoftwarePatterns.ITSubjectEntry<int> m_EntrySecondImageID;

		/// <summary>
		/// Watches the three entries; created in the constructor once every control exists, and
		/// disposed in Dispose.
		/// </summary>
		protected SoftwarePatterns.IObserver  m_Observer 	= null;

		#endregion

		#region Constructor and destructor

		/// <summary>
		/// Constructor
		/// </summary>
		public ModuleDeconvControl(SoftwarePatterns.ITSubjectEntry<ImageProcessing.DeconvFilter.ParameterSet> DeconvParams,
            SoftwarePatterns.ITSubjectEntry<int> firstImage,
            SoftwarePatterns.ITSubjectEntry<int> secondImage)
			: base()
		{
            base.LinkHelp("DLG_process_Deconv_images.html");

			// Entries
			m_EntryDeconvParams = DeconvParams;
            // The entries are stored before any initialisation because InitComponents' handlers
            // and UpdateParameterUI read them.
            m_EntryFirstImageID = firstImage;
            m_EntrySecondImageID = secondImage;

            // Initialize Components
            InitializeComponent();

			// Init GUI elements
			InitComponents();

			// Init module
			InitModule();

			// Create Observer and register entries / subscriptions
			m_Observer = SubjectManager.CreateObserver("ModuleDeconvSettings");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

            // After registration, HasEntryChanged in OnUpdateObserver can tell which of these
            // three entries changed.
            m_Observer.Register(m_EntryDeconvParams);
            m_Observer.Register(m_EntryFirstImageID);
            m_Observer.Register(m_EntrySecondImageID);
            
            // Runs after InitComponents because it writes into the combo box and parameter text
            // box created there; it fills the method list and shows the current regularisation
            // value at start.
            UpdateParameterUI();
        }

        private void InitModule()
        {
			this.Name = "ModuleDeconvControl";
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed cleanup happens here: the designer container and the observer;
			// base.Dispose runs in both cases.
			if( disposing )
			{
				if(_components != null)
				{
					_components.Dispose();
				}

				if(m_Observer != null)
				{
					m_Observer.Dispose();
					// Setting the field to null, together with the check above, stops a second
					// Dispose call from disposing the observer twice.
					m_Observer = null;
				}			
			}

			base.Dispose( disposing );
		}

        #endregion

        #region GUI

        private void InitComponents()
        {
            // Panel state and style are set again near the end of this method, after the children
            // are added.
            this.PanelState = VelmeTro.GUI.ControlPanelState.Expanded;
            this.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Round;
            this.Visible = true;

            ralvonoLabel_Parameters = new VelmeTro.GUI.RALVONOFrameLabel();
            ralvonoComboBox_DeconvMethod = new VelmeTro.GUI.LMSComboBox();
            ralvonoFrameLabel_Images = new VelmeTro.GUI.RALVONOFrameLabel();
            ralvonoTextBox_FirstImage = new VelmeTro.GUI.RALVONOTextBox();
            ralvonoTextBox_SecondImage = new VelmeTro.GUI.RALVONOTextBox();
            ralvonoButton_FirstImage = new VelmeTro.GUI.LMSButton();
            ralvonoButton_SecondImage = new VelmeTro.GUI.LMSButton();      
            
            ralvonoLabel_DeconvMethod = new VelmeTro.GUI.LMSLabel();
            ralvonoTextBox_Parameter = new VelmeTro.GUI.RALVONOTextBox();
            ralvonoLabel_Parameter = new VelmeTro.GUI.LMSLabel();

            // Layout of both frames and of the panel is suspended while children are added and
            // positioned, and resumed in reverse order at the end.
            this.ralvonoLabel_Parameters.SuspendLayout();
            this.ralvonoFrameLabel_Images.SuspendLayout();
            this.SuspendLayout();

            //ralvonoLabel_Parameters

            this.ralvonoLabel_Parameters.Controls.Add(this.ralvonoComboBox_DeconvMethod);
            this.ralvonoLabel_Parameters.Controls.Add(this.ralvonoLabel_DeconvMethod);
            this.ralvonoLabel_Parameters.Controls.Add(this.ralvonoTextBox_Parameter);
            this.ralvonoLabel_Parameters.Controls.Add(this.ralvonoLabel_Parameter);
            this.ralvonoLabel_Parameters.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ralvonoLabel_Parameters.RALVONOContextMenu = null;
            // Frames sit side by side: the images frame spans x 16 to 384 (16 + 368) and this one
            // x 392 to 632 (392 + 240), leaving an 8 pixel gap and a 16 pixel right margin in the
            // 648 wide panel.
            this.ralvonoLabel_Parameters.Location = new System.Drawing.Point(392, 32);
            this.ralvonoLabel_Parameters.Name = "ralvonoLabel_Parameters";
            this.ralvonoLabel_Parameters.Size = new System.Drawing.Size(240, 104);
            this.ralvonoLabel_Parameters.TabIndex = 3;

            this.ralvonoLabel_DeconvMethod.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ralvonoLabel_DeconvMethod.RALVONOContextMenu = null;
            this.ralvonoLabel_DeconvMethod.Location = new System.Drawing.Point(20, 38);
            this.ralvonoLabel_DeconvMethod.Name = "ralvonoLabel_Parameters";
            this.ralvonoLabel_DeconvMethod.Size = new System.Drawing.Size(90, 23);
            this.ralvonoLabel_DeconvMethod.TabIndex = 3;
            this.ralvonoLabel_DeconvMethod.Enabled = true;

            this.ralvonoComboBox_DeconvMethod.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ralvonoComboBox_DeconvMethod.RALVONOContextMenu = null;
            // The combo box ends at x 180 (60 + 120), the same right edge as the parameter text
            // box (140 + 40).
            this.ralvonoComboBox_DeconvMethod.Location = new System.Drawing.Point(60, 32);
            this.ralvonoComboBox_DeconvMethod.Name = "ralvonoComboBox_DeconvMethod";
            this.ralvonoComboBox_DeconvMethod.Size = new System.Drawing.Size(120, 23);
            this.ralvonoComboBox_DeconvMethod.ReadOnly = true;
            this.ralvonoComboBox_DeconvMethod.TabIndex = 4;
            // Selecting a method writes its index into the parameter set as m_Method.
            this.ralvonoComboBox_DeconvMethod.SelectedIndexChanged += new System.EventHandler(this.ralvonoComboBox_DeconvMethod_SelectedIndexChanged);
            this.ralvonoComboBox_DeconvMethod.Enabled = true;
            
            this.ralvonoTextBox_Parameter.AutoSubmit = false;
            this.ralvonoTextBox_Parameter.BackColor = System.Drawing.Color.White;
            this.ralvonoTextBox_Parameter.Border = true;
            this.ralvonoTextBox_Parameter.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.ralvonoTextBox_Parameter.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
            this.ralvonoTextBox_Parameter.Font = new System.Drawing.Font("Arial", 8F);
            this.ralvonoTextBox_Parameter.ForeColor = System.Drawing.Color.Black;
            this.ralvonoTextBox_Parameter.RALVONOContextMenu = null;
            this.ralvonoTextBox_Parameter.Location = new System.Drawing.Point(140, 64);
            this.ralvonoTextBox_Parameter.Name = "ralvonoTextBox_Parameter";
            this.ralvonoTextBox_Parameter.Size = new System.Drawing.Size(40, 20);
            this.ralvonoTextBox_Parameter.SubmitInterval = 2000;
            this.ralvonoTextBox_Parameter.TabIndex = 1;
            this.ralvonoTextBox_Parameter.Text = "";
            this.ralvonoTextBox_Parameter.Enabled = true;
            // The typed value is parsed and stored only when the box raises TextSubmitted, not on
            // each keystroke.
            this.ralvonoTextBox_Parameter.TextSubmitted += new EventHandler(this.ralvonoTextBox_ParameterTextSubmitted);
            
            this.ralvonoLabel_Parameter.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ralvonoLabel_Parameter.RALVONOContextMenu = null;
            // The label runs from x 20 to 130 (20 + 110), leaving a 10 pixel gap before the text
            // box at 140.
            this.ralvonoLabel_Parameter.Location = new System.Drawing.Point(20, 64);
            this.ralvonoLabel_Parameter.Name = "ralvonoLabel_Parameters";
            this.ralvonoLabel_Parameter.Size = new System.Drawing.Size(110, 23);
            this.ralvonoLabel_Parameter.TabIndex = 3;
            this.ralvonoLabel_Parameter.Enabled = true;
            this.ralvonoLabel_Parameter.Text = "Regularisation Param.:";
            
            //General Parameters
            //ralvonoFrameLabel_Images 

            this.ralvonoFrameLabel_Images.Controls.Add(this.ralvonoButton_SecondImage);
            this.ralvonoFrameLabel_Images.Controls.Add(this.ralvonoButton_FirstImage);
            
            this.ralvonoFrameLabel_Images.Controls.Add(this.ralvonoTextBox_SecondImage);
            this.ralvonoFrameLabel_Images.Controls.Add(this.ralvonoTextBox_FirstImage);
            this.ralvonoFrameLabel_Images.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ralvonoFrameLabel_Images.RALVONOContextMenu = null;
            // Rows inside this frame are at y 32 (first image) and y 64 (second image); each
            // button is 64 wide at x 16, so the 280 wide text box starting at x 80 ends at 360,
            // inside the 368 wide frame.
            this.ralvonoFrameLabel_Images.Location = new System.Drawing.Point(16, 32);
            this.ralvonoFrameLabel_Images.Name = "ralvonoFrameLabel_Images";
            this.ralvonoFrameLabel_Images.Size = new System.Drawing.Size(368, 104);
            this.ralvonoFrameLabel_Images.TabIndex = 2;
            // ralvonoTextBox_FirstImage
            this.ralvonoTextBox_FirstImage.AutoSubmit = false;
            this.ralvonoTextBox_FirstImage.BackColor = System.Drawing.Color.White;
            this.ralvonoTextBox_FirstImage.Border = true;
            this.ralvonoTextBox_FirstImage.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.ralvonoTextBox_FirstImage.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
            this.ralvonoTextBox_FirstImage.Font = new System.Drawing.Font("Arial", 8F);
            this.ralvonoTextBox_FirstImage.ForeColor = System.Drawing.Color.Black;
            this.ralvonoTextBox_FirstImage.RALVONOContextMenu = null;
            this.ralvonoTextBox_FirstImage.Location = new System.Drawing.Point(80, 32);
            this.ralvonoTextBox_FirstImage.Name = "ralvonoTextBox_FirstImage";
            this.ralvonoTextBox_FirstImage.Size = new System.Drawing.Size(280, 20);
            this.ralvonoTextBox_FirstImage.SubmitInterval = 2000;
            this.ralvonoTextBox_FirstImage.TabIndex = 1;
            this.ralvonoTextBox_FirstImage.Text = "";
            // Image names cannot be typed; only the buttons and the observer write this text, from
            // the selected image.
            this.ralvonoTextBox_FirstImage.Enabled = false;
            // ralvonoTextBox_SecondImage
            this.ralvonoTextBox_SecondImage.AutoSubmit = false;
            this.ralvonoTextBox_SecondImage.BackColor = System.Drawing.Color.White;
            this.ralvonoTextBox_SecondImage.Border = true;
            this.ralvonoTextBox_SecondImage.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.ralvonoTextBox_SecondImage.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
            this.ralvonoTextBox_SecondImage.Font = new System.Drawing.Font("Arial", 8F);
            this.ralvonoTextBox_SecondImage.ForeColor = System.Drawing.Color.Black;
            this.ralvonoTextBox_SecondImage.RALVONOContextMenu = null;
            this.ralvonoTextBox_SecondImage.Location = new System.Drawing.Point(80, 64);
            this.ralvonoTextBox_SecondImage.Name = "ralvonoTextBox_SecondImage";
            this.ralvonoTextBox_SecondImage.Size = new System.Drawing.Size(280, 20);
            this.ralvonoTextBox_SecondImage.SubmitInterval = 2000;
            this.ralvonoTextBox_SecondImage.TabIndex = 3;
            this.ralvonoTextBox_SecondImage.Text = "";
            this.ralvonoTextBox_SecondImage.Enabled = false;
            // ralvonoButton_FirstImage
            this.ralvonoButton_FirstImage.CornerType = VelmeTro.GUI.RoundedCorner.SouthWest;
            this.ralvonoButton_FirstImage.FixAlignment = true;
            this.ralvonoButton_FirstImage.FixButtonSize = VelmeTro.GUI.ButtonSize.Vierzig;
            this.ralvonoButton_FirstImage.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ralvonoButton_FirstImage.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.ralvonoButton_FirstImage.RALVONOContextMenu = null;
            this.ralvonoButton_FirstImage.Location = new System.Drawing.Point(16, 32);
            this.ralvonoButton_FirstImage.Name = "ralvonoButton_FirstImage";
            this.ralvonoButton_FirstImage.SecondTextLine = "";
            this.ralvonoButton_FirstImage.Size = new System.Drawing.Size(64, 21);
            this.ralvonoButton_FirstImage.TabIndex = 4;
            this.ralvonoButton_FirstImage.Valid = false;
            // Takes whatever is selected in the experiment tree as the first source image.
            this.ralvonoButton_FirstImage.Click += new EventHandler(this.ralvonoButton_FirstImage_Click);
            // ralvonoButton_SecondImage 
            this.ralvonoButton_SecondImage.CornerType = VelmeTro.GUI.RoundedCorner.SouthWest;
            this.ralvonoButton_SecondImage.FixAlignment = true;
            this.ralvonoButton_SecondImage.FixButtonSize = VelmeTro.GUI.ButtonSize.Vierzig;
            this.ralvonoButton_SecondImage.Font = new System.Drawing.Font("UniversCond", 8F);
            this.ralvonoButton_SecondImage.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.ralvonoButton_SecondImage.RALVONOContextMenu = null;
            this.ralvonoButton_SecondImage.Location = new System.Drawing.Point(16, 64);
            this.ralvonoButton_SecondImage.Name = "ralvonoButton_SecondImage";
            this.ralvonoButton_SecondImage.SecondTextLine = "";
            this.ralvonoButton_SecondImage.Size = new System.Drawing.Size(64, 21);
            this.ralvonoButton_SecondImage.TabIndex = 7;
            this.ralvonoButton_SecondImage.Valid = false;
            this.ralvonoButton_SecondImage.Click += new EventHandler(this.ralvonoButton_SecondImage_Click);

            // Add all to the Gui
            this.Controls.Add(this.ralvonoLabel_Parameters);
            this.Controls.Add(this.ralvonoFrameLabel_Images);

            //Language
            this.ralvonoLabel_Parameters.Text = ResLibrary.ResObj.Instance.GetString("ID_Process_DeconvOptions");
            this.ralvonoLabel_DeconvMethod.Text = ResLibrary.ResObj.Instance.GetString("ID_Process_DeconvMethod");  
            this.ralvonoFrameLabel_Images.Text = ResLibrary.ResObj.Instance.GetString("ID_Process_DeconvSourceImages");
            this.ralvonoButton_FirstImage.Text = ResLibrary.ResObj.Instance.GetString("ID_Process_DeconvSourceImage");
            this.ralvonoButton_SecondImage.Text = ResLibrary.ResObj.Instance.GetString("ID_Process_DeconvSecondImages");
            this.Text      = ResLibrary.ResObj.Instance.GetString("ID_Process_DeconvImages");

            m_Bitmap_Chain = ResLibrary.ResObj.Instance.GetBitmap("ID_Bitmap_Chain");

            this.PanelState = VelmeTro.GUI.ControlPanelState.Expanded;
            this.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Round;

            // 158 pixels high: both frames start at y 32 and are 104 high, ending at y 136, which
            // leaves 22 pixels below them.
            this.Size = new System.Drawing.Size(648, 158);
            this.CornerType = VelmeTro.GUI.RoundedCorner.SouthWest;
            this.ralvonoFrameLabel_Images.ResumeLayout();
            this.ralvonoLabel_Parameters.ResumeLayout();
            this.ResumeLayout();
        }

        private void InitializeComponent()
        {
        }

        #endregion

        public void OnUpdateObserver(Object source, EventArgs e)
        {
            // Each entry is checked on its own, so one notification can update several boxes. The
            // image branches each call UpdateParameterUI, so if both image IDs changed the method
            // list is rebuilt twice.
            if (m_Observer.HasEntryChanged(m_EntryFirstImageID) == true)
            {
                // When no image is returned for the stored ID, the box is cleared instead of
                // keeping the old name.
                TaldeVel.DMImage firstimage = GUISubject.DataManager.RetrieveImage( (int)m_EntryFirstImageID.Get()); 
                if (firstimage != null)
                {
                    ralvonoTextBox_FirstImage.Text = firstimage.Name.ToString();
                }
                else
                {
                    ralvonoTextBox_FirstImage.Text = "";
                }
                ralvonoTextBox_FirstImage.Refresh();
                UpdateParameterUI();
            }
            if (m_Observer.HasEntryChanged(m_EntrySecondImageID) == true)
            {
                TaldeVel.DMImage secondimage = GUISubject.DataManager.RetrieveImage( (int)m_EntrySecondImageID.Get()); 

                if (secondimage != null)
                {
                    ralvonoTextBox_SecondImage.Text = secondimage.Name.ToString();
                }
                else
                {
                    ralvonoTextBox_SecondImage.Text = "";
                }
                ralvonoTextBox_SecondImage.Refresh();
                UpdateParameterUI();
            }
            // A parameter change only rewrites the regularisation text. The combo box selection is
            // refreshed only through UpdateParameterUI, which runs here only when an image ID
            // changed.
            if (m_Observer.HasEntryChanged(m_EntryDeconvParams) == true)
            {
                ImageProcessing.DeconvFilter.ParameterSet newParams = (ImageProcessing.DeconvFilter.ParameterSet)m_EntryDeconvParams.Get();
                ralvonoTextBox_Parameter.Text = newParams.m_Regularisation1.ToString();
            }
        }

        public void ralvonoButton_FirstImage_Click(object sender, System.EventArgs e)
        {
            // Uses the element currently selected in the experiment tree. If no image is returned
            // for it, the entry and text box stay unchanged, but the parameter UI is still
            // refreshed.
            TaldeVel.DMImage image = GUISubject.DataManager.RetrieveImage( 
                (int)GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get());

            if (image != null)
            {
                m_EntryFirstImageID.Set(image.GetElementID());
                ralvonoTextBox_FirstImage.Text = image.Name.ToString();
                ralvonoTextBox_FirstImage.Refresh();

                // Broadcasts with no argument, unlike the parameter handlers, which pass
                // m_Observer.
                SubjectManager.Update();
            }

            UpdateParameterUI();
        }

        public void ralvonoButton_SecondImage_Click(object sender, System.EventArgs e)
        {
            TaldeVel.DMImage image = GUISubject.DataManager.RetrieveImage( 
                (int)GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID.Get());

            if (image != null)
            {
                // Same flow as the first-image button, writing the second entry instead.
                m_EntrySecondImageID.Set(image.GetElementID());
                ralvonoTextBox_SecondImage.Text = image.Name.ToString();
                ralvonoTextBox_SecondImage.Refresh();

                SubjectManager.Update();
            }

            UpdateParameterUI();
        }

        private void ralvonoTextBox_ParameterTextSubmitted(object sender, EventArgs e)
        {
            try
            {
                // Read-modify-write of the shared set, so m_Method is kept while only the
                // regularisation value changes.
                ImageProcessing.DeconvFilter.ParameterSet newParams = (ImageProcessing.DeconvFilter.ParameterSet)m_EntryDeconvParams.Get();

                // double.Parse follows the current culture's decimal separator, so whether "0.5"
                // or "0,5" is accepted depends on the system's regional settings.
                newParams.m_Regularisation1 = double.Parse(ralvonoTextBox_Parameter.Text);
                
                // Set runs only after a successful parse, so rejected input never reaches the
                // entry.
                m_EntryDeconvParams.Set(newParams);
                SubjectManager.Update(m_Observer);
            }
            catch (Exception)
            {
                // Every exception from Get, Parse, Set or Update ends here. The stored value keeps
                // its old number while the text box still shows the rejected text.
                RALVONOMessageBox.Show("Invalid parameters!");
            }
        }
        
        private void ralvonoComboBox_DeconvMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            ImageProcessing.DeconvFilter.ParameterSet newParams = (ImageProcessing.DeconvFilter.ParameterSet)m_EntryDeconvParams.Get();
            int newIndex = ralvonoComboBox_DeconvMethod.SelectedIndex;
            // An index of -1 (no item selected, for example while the list is cleared and
            // refilled) keeps the stored method; the set is still written back and an update is
            // still triggered.
            if (newIndex >= 0)
            {
                newParams.m_Method = newIndex;
            }
            m_EntryDeconvParams.Set(newParams);
            SubjectManager.Update(m_Observer);
        }

        private void UpdateParameterUI()
        {
            // The list is cleared and refilled on every call, so items never pile up. Their order
            // defines the stored method numbers: 0 Compensation, 1 Signal Energy, 2 Wiener Filter.
            // Reordering them changes the meaning of saved m_Method values.
            ralvonoComboBox_DeconvMethod.Items.Clear();
            ralvonoComboBox_DeconvMethod.Items.Add("Compensation");
            ralvonoComboBox_DeconvMethod.Items.Add("Signal Energy");
            ralvonoComboBox_DeconvMethod.Items.Add("Wiener Filter");

            ImageProcessing.DeconvFilter.ParameterSet newParams = (ImageProcessing.DeconvFilter.ParameterSet)m_EntryDeconvParams.Get();
            ralvonoTextBox_Parameter.Text = newParams.m_Regularisation1.ToString();
            // m_Method is used directly as the item index, so it is expected to be 0, 1 or 2 to
            // match the three items above.
            ralvonoComboBox_DeconvMethod.SelectedIndex = newParams.m_Method;

            GUISubject.DataManager.RetrieveImage((int)m_EntryFirstImageID.Get());
        }
	}
}
