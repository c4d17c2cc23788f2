/*
 * A Windows Forms user control that lets the user choose, for one channel, either a PSF image
 * taken from the current experiment or an automatically generated PSF. Callers set the
 * experiment's voxel dimensions, numerical aperture, refractive index and wavelengths before
 * calling DisplayPSFImages, because ImageFitsCriteria compares each candidate image against those
 * values. DisplayPSFImages walks the sibling images of the image selected in the experiment tree
 * and keeps the ones that fit. For each kept image it adds a combo entry and stores, at the same
 * index, its element ID and the channel that matched. The combo and check box handlers then update
 * m_DCElement, m_PSFChannel and m_GeneratePSF, and raise UserChangeEvent.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;

using CommonDataStructures;
using GUISubject;
using TaldeVel;
using LASLife.Forms;
using SoftwarePatterns;
using System.Runtime.CompilerServices;

namespace LASLife.Modules {
	public class ModuleSelectPSFChannel : System.Windows.Forms.UserControl {

		public delegate void UserChangeEventHandler(object sender, System.EventArgs e);

		/// <summary>
		/// This constant defines the maximum number of allowed PSF images in an experiment.
		/// </summary>
		private const int MAX_PSFS = 100;
		/// <summary>
		/// This string is used to define the output format of double values on the screen.
		/// </summary>
		private const string NUMERIC_FORMAT_STRING = "0.00";

		private VelmeTro.GUI.RALVONOFrameLabel lmsFrameLabel1;

		private VelmeTro.GUI.LMSLabel lmslblLambdaPSFVal;
		private VelmeTro.GUI.LMSLabel lmslblLambdaPSF;
		private VelmeTro.GUI.LMSComboBox lmscboPSF;
		private VelmeTro.GUI.LMSLabel lmslblVoxelSizeVal;
		private VelmeTro.GUI.LMSLabel lmslblVoxelSize;
		private VelmeTro.GUI.LMSLabel lmslblRefIndexVal;
		private VelmeTro.GUI.LMSLabel lmslblRefIndex;
		private VelmeTro.GUI.LMSCheckBox lmschkGeneratePSF;
		private VelmeTro.GUI.LMSLabel lmslblLambdaVal;
		private VelmeTro.GUI.LMSLabel lmslblLambda;
		private VelmeTro.GUI.LMSLabel lmslblFluoName;
		private VelmeTro.GUI.LMSLabel lmsLabelNoPSFs;
		private VelmeTro.GUI.LMSLabel lmsLabelNoPSFs2;

		private System.ComponentModel.Container components = null;

		// Control property values.

		public event UserChangeEventHandler UserChangeEvent;
		/// <summary>
		/// contains the element IDs of the PSF available
		/// </summary>
		private int[] m_Element = new int[MAX_PSFS];
		/// <summary>
		/// Parallel to m_Element: slot x holds the channel inside the PSF image of combo item x
		/// whose emission wavelengths matched. Both arrays are filled only by DisplayPSFImages, and
		/// MAX_PSFS caps how many items it adds.
		/// </summary>
		private int[] m_PSFChannels = new int[MAX_PSFS];

		/// <summary>
		/// Channel index within the chosen PSF image, copied from m_PSFChannels when a combo item
		/// is selected.
		/// </summary>
		private int m_PSFChannel;
		private int m_Channel;
		private string m_FluoName = "";
		/// <summary>
		/// Element ID of the chosen PSF image, or -1 while the generate-PSF box is checked.
		/// </summary>
		private int m_DCElement;
		private bool m_GeneratePSF;
		private XMLAnalysator_HardwareSettings.WaveLengthData	m_WaveLengths = new XMLAnalysator_HardwareSettings.WaveLengthData();
		private double m_NumAp;
		private double m_RefInd;
		private double m_VoxelLength, m_VoxelWidth, m_VoxelHeight;

		public int PsfChannel { get { return m_PSFChannel; } set { m_PSFChannel = value; } }

		public string FluoName {
			get { return m_FluoName; }
			set { m_FluoName = value; lmslblFluoName.Text = m_FluoName; }
		}

		public XMLAnalysator_HardwareSettings.WaveLengthData WaveLengths {
			get { return m_WaveLengths; }
			set { m_WaveLengths = value; lmslblLambdaVal.Text = m_WaveLengths.ToString(); lmslblLambdaVal.Refresh(); }
		}

		public int Channel {
			get { return m_Channel; }
			// Appends instead of replacing, so each assignment adds another number to the frame
			// caption: setting 1 and then 2 leaves the caption ending in " 1 2".
			set { m_Channel = value; lmsFrameLabel1.Text += " " + m_Channel.ToString(); }
		}

		public int DCElement {
			get { return m_DCElement; }
			set {
				m_DCElement = value;
				// A negative ID means "generate"; checking the box runs
				// lmschkGeneratePSF_CheckedChanged, which disables the PSF widgets and resets
				// m_DCElement to -1.
				if (m_DCElement < 0) {
					lmschkGeneratePSF.Checked = true;
				}
				else {
					// search the list for that element
					for (int x = 0; x < lmscboPSF.Items.Count; x++) {
						// Combo positions match m_Element indexes, so the item holding this ID is
						// selected. If several items share the ID, the last one wins; if none
						// matches, the selection stays as it is.
						if ((m_Element[x] == value) && (x != lmscboPSF.SelectedIndex)) {
							lmscboPSF.SelectedIndex = x;
						}
					}
				}
			}
		}

		public bool GeneratePsf {
			get { return m_GeneratePSF; }
			// Only stores the flag; unlike DCElement it does not touch the check box.
			set { m_GeneratePSF = value; }
		}

		/// <summary>
		/// Set the experiments' refractive index for filtering PSFs.
		/// </summary>

		public double RefInd {set {m_RefInd = value;}}
		/// <summary>
		/// ! Set the experiments' effective numerical aperture for filtering PSFs. 
		/// </summary>
		public double NumAp{set {m_NumAp = value;}}
		/// <summary>
		/// For filtering the PSFs stored in the IM, we need to know the voxel dimensions that
		/// were active at the time Imspector/Alrinor IM recorded the images
		/// </summary>
		public double VoxelLength{set {m_VoxelLength = value;}}
		/// <summary>
		/// For filtering the PSFs stored in the IM, we need to know the voxel dimensions that
		/// were active at the time Imspector/Alrinor IM recorded the images
		/// </summary>
		public double VoxelWidth{set {m_VoxelWidth = value;}}
		/// <summary>
		/// For filtering the PSFs stored in the IM, we need to know the voxel dimensions that
		/// were active at the time Imspector/Alrinor IM recorded the images
		/// </summary>
		public double VoxelHeight{set {m_VoxelHeight = value;}}

		public ModuleSelectPSFChannel() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Replaces the designer placeholder texts with the lambda symbol and localized
			// strings.
			lmslblLambda.Text = "λ = ";
			lmslblLambdaPSF.Text = "λ = ";
			// Base caption from resources; the Channel setter later appends the channel number to
			// it.
			lmsFrameLabel1.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_SelectPSFChannel_Channel");
			lmslblVoxelSize.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_SelectPSFImage_VoxelSize");
			lmslblRefIndex.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_SelectPSFImage_RefIndex");
			lmschkGeneratePSF.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_SelectPSFChannel_GeneratePSF");
			lmsLabelNoPSFs.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_SelectPSFChannel_NoPSFs");
			lmsLabelNoPSFs2.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_SelectPSFChannel_NoPSFs2");
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lmsFrameLabel1 = new VelmeTro.GUI.RALVONOFrameLabel();
			this.lmsLabelNoPSFs = new VelmeTro.GUI.LMSLabel();
			this.lmslblLambdaPSFVal = new VelmeTro.GUI.LMSLabel();
			this.lmslblLambdaPSF = new VelmeTro.GUI.LMSLabel();
			this.lmscboPSF = new VelmeTro.GUI.LMSComboBox();
			this.lmslblVoxelSizeVal = new VelmeTro.GUI.LMSLabel();
			this.lmslblVoxelSize = new VelmeTro.GUI.LMSLabel();
			this.lmslblRefIndexVal = new VelmeTro.GUI.LMSLabel();
			this.lmslblRefIndex = new VelmeTro.GUI.LMSLabel();
			this.lmschkGeneratePSF = new VelmeTro.GUI.LMSCheckBox();
			this.lmslblLambdaVal = new VelmeTro.GUI.LMSLabel();
			this.lmslblLambda = new VelmeTro.GUI.LMSLabel();
			this.lmslblFluoName = new VelmeTro.GUI.LMSLabel();
			this.lmsLabelNoPSFs2 = new VelmeTro.GUI.LMSLabel();
			this.lmsFrameLabel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// lmsFrameLabel1
			// 
			this.lmsFrameLabel1.Controls.Add(this.lmsLabelNoPSFs2);
			this.lmsFrameLabel1.Controls.Add(this.lmsLabelNoPSFs);
			this.lmsFrameLabel1.Controls.Add(this.lmslblLambdaPSFVal);
			this.lmsFrameLabel1.Controls.Add(this.lmslblLambdaPSF);
			this.lmsFrameLabel1.Controls.Add(this.lmscboPSF);
			this.lmsFrameLabel1.Controls.Add(this.lmslblVoxelSizeVal);
			this.lmsFrameLabel1.Controls.Add(this.lmslblVoxelSize);
			this.lmsFrameLabel1.Controls.Add(this.lmslblRefIndexVal);
			this.lmsFrameLabel1.Controls.Add(this.lmslblRefIndex);
			this.lmsFrameLabel1.Controls.Add(this.lmschkGeneratePSF);
			this.lmsFrameLabel1.Controls.Add(this.lmslblLambdaVal);
			this.lmsFrameLabel1.Controls.Add(this.lmslblLambda);
			this.lmsFrameLabel1.Controls.Add(this.lmslblFluoName);
			this.lmsFrameLabel1.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsFrameLabel1.LMSContextMenu = null;
			this.lmsFrameLabel1.Location = new System.Drawing.Point(8, 0);
			this.lmsFrameLabel1.Name = "lmsFrameLabel1";
			this.lmsFrameLabel1.Size = new System.Drawing.Size(576, 120);
			this.lmsFrameLabel1.TabIndex = 13;
			this.lmsFrameLabel1.Text = "Channel";
			// 
			// lmsLabelNoPSFs
			// 
			this.lmsLabelNoPSFs.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lmsLabelNoPSFs.LMSContextMenu = null;
			this.lmsLabelNoPSFs.Location = new System.Drawing.Point(280, 56);
			this.lmsLabelNoPSFs.Name = "lmsLabelNoPSFs";
			this.lmsLabelNoPSFs.Size = new System.Drawing.Size(232, 24);
			this.lmsLabelNoPSFs.TabIndex = 26;
			this.lmsLabelNoPSFs.Text = "No PSFs found";
			this.lmsLabelNoPSFs.Visible = false;
			// 
			// lmslblLambdaPSFVal
			// 
			this.lmslblLambdaPSFVal.Font = new System.Drawing.Font("Arial", 8F);
			this.lmslblLambdaPSFVal.ForeColor = System.Drawing.Color.Black;
			this.lmslblLambdaPSFVal.LMSContextMenu = null;
			this.lmslblLambdaPSFVal.Location = new System.Drawing.Point(492, 56);
			this.lmslblLambdaPSFVal.Name = "lmslblLambdaPSFVal";
			this.lmslblLambdaPSFVal.Size = new System.Drawing.Size(80, 24);
			this.lmslblLambdaPSFVal.TabIndex = 24;
			this.lmslblLambdaPSFVal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lmslblLambdaPSF
			// 
			this.lmslblLambdaPSF.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmslblLambdaPSF.LMSContextMenu = null;
			this.lmslblLambdaPSF.Location = new System.Drawing.Point(470, 56);
			this.lmslblLambdaPSF.Name = "lmslblLambdaPSF";
			this.lmslblLambdaPSF.Size = new System.Drawing.Size(24, 24);
			this.lmslblLambdaPSF.TabIndex = 23;
			this.lmslblLambdaPSF.Text = "? = ";
			this.lmslblLambdaPSF.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lmscboPSF
			// 
			this.lmscboPSF.BackColor = System.Drawing.SystemColors.Control;
			this.lmscboPSF.DataSource = null;
			this.lmscboPSF.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmscboPSF.ForeColor = System.Drawing.Color.White;
			this.lmscboPSF.ItemHeight = 13;
			this.lmscboPSF.LMSContextMenu = null;
			this.lmscboPSF.Location = new System.Drawing.Point(284, 24);
			this.lmscboPSF.MaxDropDownItem = 10;
			this.lmscboPSF.Name = "lmscboPSF";
			this.lmscboPSF.ReadOnly = true;
			this.lmscboPSF.SelectedIndex = -1;
			this.lmscboPSF.SelectedItem = null;
			this.lmscboPSF.Size = new System.Drawing.Size(268, 23);
			this.lmscboPSF.TabIndex = 22;
			this.lmscboPSF.SelectedIndexChanged += new System.EventHandler(this.lmscboPSF_SelectedIndexChanged);
			// 
			// lmslblVoxelSizeVal
			// 
			this.lmslblVoxelSizeVal.Font = new System.Drawing.Font("Arial", 8F);
			this.lmslblVoxelSizeVal.ForeColor = System.Drawing.Color.Black;
			this.lmslblVoxelSizeVal.LMSContextMenu = null;
			this.lmslblVoxelSizeVal.Location = new System.Drawing.Point(368, 90);
			this.lmslblVoxelSizeVal.Name = "lmslblVoxelSizeVal";
			this.lmslblVoxelSizeVal.Size = new System.Drawing.Size(176, 13);
			this.lmslblVoxelSizeVal.TabIndex = 21;
			// 
			// lmslblVoxelSize
			// 
			this.lmslblVoxelSize.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmslblVoxelSize.LMSContextMenu = null;
			this.lmslblVoxelSize.Location = new System.Drawing.Point(296, 90);
			this.lmslblVoxelSize.Name = "lmslblVoxelSize";
			this.lmslblVoxelSize.Size = new System.Drawing.Size(64, 13);
			this.lmslblVoxelSize.TabIndex = 20;
			this.lmslblVoxelSize.Text = "Voxel Size";
			// 
			// lmslblRefIndexVal
			// 
			this.lmslblRefIndexVal.Font = new System.Drawing.Font("Arial", 8F);
			this.lmslblRefIndexVal.ForeColor = System.Drawing.Color.Black;
			this.lmslblRefIndexVal.LMSContextMenu = null;
			this.lmslblRefIndexVal.Location = new System.Drawing.Point(368, 56);
			this.lmslblRefIndexVal.Name = "lmslblRefIndexVal";
			this.lmslblRefIndexVal.Size = new System.Drawing.Size(48, 24);
			this.lmslblRefIndexVal.TabIndex = 19;
			this.lmslblRefIndexVal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lmslblRefIndex
			// 
			this.lmslblRefIndex.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmslblRefIndex.LMSContextMenu = null;
			this.lmslblRefIndex.Location = new System.Drawing.Point(296, 56);
			this.lmslblRefIndex.Name = "lmslblRefIndex";
			this.lmslblRefIndex.Size = new System.Drawing.Size(64, 24);
			this.lmslblRefIndex.TabIndex = 18;
			this.lmslblRefIndex.Text = "Refr. Index";
			this.lmslblRefIndex.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lmschkGeneratePSF
			// 
			this.lmschkGeneratePSF.BackColor = System.Drawing.SystemColors.Control;
			this.lmschkGeneratePSF.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmschkGeneratePSF.ForeColor = System.Drawing.Color.Black;
			this.lmschkGeneratePSF.LMSContextMenu = null;
			this.lmschkGeneratePSF.Location = new System.Drawing.Point(16, 86);
			this.lmschkGeneratePSF.Name = "lmschkGeneratePSF";
			this.lmschkGeneratePSF.Size = new System.Drawing.Size(144, 21);
			this.lmschkGeneratePSF.TabIndex = 17;
			this.lmschkGeneratePSF.Text = "Auto Generate PSF";
			this.lmschkGeneratePSF.CheckedChanged += new System.EventHandler(this.lmschkGeneratePSF_CheckedChanged);
			// 
			// lmslblLambdaVal
			// 
			this.lmslblLambdaVal.Font = new System.Drawing.Font("Arial", 8F);
			this.lmslblLambdaVal.ForeColor = System.Drawing.Color.Black;
			this.lmslblLambdaVal.LMSContextMenu = null;
			this.lmslblLambdaVal.Location = new System.Drawing.Point(42, 56);
			this.lmslblLambdaVal.Name = "lmslblLambdaVal";
			this.lmslblLambdaVal.Size = new System.Drawing.Size(80, 24);
			this.lmslblLambdaVal.TabIndex = 15;
			this.lmslblLambdaVal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lmslblLambda
			// 
			this.lmslblLambda.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmslblLambda.LMSContextMenu = null;
			this.lmslblLambda.Location = new System.Drawing.Point(20, 56);
			this.lmslblLambda.Name = "lmslblLambda";
			this.lmslblLambda.Size = new System.Drawing.Size(24, 24);
			this.lmslblLambda.TabIndex = 14;
			this.lmslblLambda.Text = "? = ";
			this.lmslblLambda.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lmslblFluoName
			// 
			this.lmslblFluoName.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmslblFluoName.LMSContextMenu = null;
			this.lmslblFluoName.Location = new System.Drawing.Point(20, 32);
			this.lmslblFluoName.Name = "lmslblFluoName";
			this.lmslblFluoName.Size = new System.Drawing.Size(248, 16);
			this.lmslblFluoName.TabIndex = 13;
			// 
			// lmsLabelNoPSFs2
			// 
			this.lmsLabelNoPSFs2.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9.749999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lmsLabelNoPSFs2.LMSContextMenu = null;
			this.lmsLabelNoPSFs2.Location = new System.Drawing.Point(280, 88);
			this.lmsLabelNoPSFs2.Name = "lmsLabelNoPSFs2";
			this.lmsLabelNoPSFs2.Size = new System.Drawing.Size(232, 24);
			this.lmsLabelNoPSFs2.TabIndex = 27;
			this.lmsLabelNoPSFs2.Text = "PSF will be generated automatically";
			this.lmsLabelNoPSFs2.Visible = false;
			// 
			// ModuleSelectPSFChannel
			// 
			this.Controls.Add(this.lmsFrameLabel1);
			this.Name = "ModuleSelectPSFChannel";
			this.Size = new System.Drawing.Size(600, 132);
			this.lmsFrameLabel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Display the given PSf Images hold as DM Objects
		/// </summary>
		public void DisplayPSFImages() {
			// Initialize data

			DMExperiment		refDExp = null;			// experiment reference
			// Name of the selected image, used to keep that image out of its own PSF list.
			string				fluoName = "";
			int					iCounter = 0;			// image counter
			int					iCurrentElementId = (int)((ISubjectEntryReadOnly)GUISubject.ExpTreeSubjectNode.Instance.SelectedElementID).Get();

			DMObject			currentElement = DataManager.Instance.Factory.GetElement(iCurrentElementId); ;

			// If the selection is not an image, nothing is added, and the method ends by checking
			// the generate box.
			if (currentElement != null && currentElement is DMImage) {
				// get the current image element
				DMImage				currentImage = (DMImage) currentElement;
				fluoName = currentImage.GetName();

				// get the experiment
				DMObject parentElement = currentImage.GetParentElement();
				// Candidates are searched only when the image's parent is an experiment.
				if (parentElement is DMExperiment) {
					refDExp = (DMExperiment) parentElement;

					// get children info, for experiment just images
					ArrayList children = refDExp.GetChildrenInfo();

					foreach (DMObjectChildInfo child in children) {
						// cancel if maximum count is reached
						if (iCounter < MAX_PSFS) {
							// Each child gets its own try, so an exception (including one rethrown
							// by ImageFitsCriteria) is traced and that image skipped while the
							// loop goes on.
							try {
								DMObject element = DataManager.Instance.Factory.GetElement(child.ElementID);

								// is it an image?
								if (element is DMImage) {
									DMImage image = (DMImage) element;
									string name = image.GetName();

									// don't display the image itself
									if (name != fluoName) {
										if (ImageFitsCriteria(image, out int iPSFChannel, out string psfFluoname)) {
											// everything is cool
											string listEntry = name;
											// Appends the matched channel's user-defined name,
											// e.g. "psf01:   GFP" instead of just "psf01".
											if (psfFluoname.Length > 0) {
												listEntry += ":   " + psfFluoname;
											}
											lmscboPSF.Items.Add(listEntry);
											// Stored at the same index as the combo item just
											// added, which keeps both arrays in step with the
											// list.
											m_Element[iCounter] = child.ElementID;
											m_PSFChannels[iCounter] = iPSFChannel;
											// Add this object element to the received element list
											iCounter++;
										}
									}
								}
							}
							catch (Exception ex) {
								DebugTracer trc = new DebugTracer();
								trc.Write(ex);
								trc.Trace();
							}
						}
					}
					// close the experiment
					refDExp.Dispose();
				}
			}
			if (lmscboPSF.Items.Count > 0) {
				lmscboPSF.SelectedIndex = 0;
				// Called directly with null EventArgs, so UserChangeEvent listeners receive a null
				// e in this path.
				lmscboPSF_SelectedIndexChanged(this, null);
			}
			else {
				// No fitting PSF was found, so generation is forced.
				lmschkGeneratePSF.Checked = true;
			}
		}

		private void lmschkGeneratePSF_CheckedChanged(object sender, System.EventArgs e) {
			if (lmschkGeneratePSF.Checked) {
				// set values for automatically generated PSFs
				lmscboPSF.Enabled = false;
				lmslblLambdaPSF.Enabled = false;
				lmslblLambdaPSFVal.Enabled = false;
				lmslblRefIndex.Enabled = false;
				lmslblRefIndexVal.Enabled = false;
				lmslblVoxelSize.Enabled = false;
				lmslblVoxelSizeVal.Enabled = false;
				m_GeneratePSF = true;
				m_DCElement = -1;
			}
			else {
				// Switching to a listed PSF is allowed only when the list has entries; otherwise
				// the box is checked again, so it never stays unchecked with nothing to pick.
				if (lmscboPSF.Items.Count > 0) {
					// set values for selected channels
					lmscboPSF.Enabled = true;
					lmslblLambdaPSF.Enabled = true;
					lmslblLambdaPSFVal.Enabled = true;
					lmslblRefIndex.Enabled = true;
					lmslblRefIndexVal.Enabled = true;
					lmslblVoxelSize.Enabled = true;
					lmslblVoxelSizeVal.Enabled = true;
					m_GeneratePSF = false;
					// Relies on a valid SelectedIndex, which DisplayPSFImages sets to 0 whenever
					// it adds items.
					m_DCElement = m_Element[lmscboPSF.SelectedIndex];
				}
				else {
					lmschkGeneratePSF.Checked = true;
				}
			}
			// Raised in both branches, so listeners can reread DCElement and GeneratePsf.
			if (UserChangeEvent != null) {
				UserChangeEvent(this, e);
			}
		}

		private void lmscboPSF_SelectedIndexChanged(object sender, System.EventArgs e) {
			DMImage dmImage = null;
			// Needs SelectedIndex >= 0; the index maps the combo item to its stored element ID.
			int dmElement = m_Element[lmscboPSF.SelectedIndex];

			DMObject currentDMObject = DataManager.Instance.Factory.GetElement(dmElement);

			// If the element no longer loads as an image, the state and labels keep their old
			// values, but the event below still fires.
			if (currentDMObject != null && currentDMObject is DMImage) {
				m_DCElement = dmElement;
				m_PSFChannel = m_PSFChannels[lmscboPSF.SelectedIndex];

				XMLAnalysator_HardwareSettings currentImageHardwareSettings = new XMLAnalysator_HardwareSettings((DMImage)currentDMObject);
				dmImage = (DMImage)currentDMObject;
				DMImageDescription dmImageInfo = dmImage.GetImageDescription();

				// Wavelengths for PSF images:
				XMLAnalysator_HardwareSettings.WaveLengthData	psfWavelengths = currentImageHardwareSettings.GetEmmissionWavelengths((ushort) m_PSFChannel);
				lmslblLambdaPSFVal.Text = psfWavelengths.ToString();
				lmslblLambdaPSFVal.Refresh();

				// Index of refraction
				double refractiveIndex = currentImageHardwareSettings.GetObjectiveRefractiveIndex();
				// Formatted with "0.00": a refractive index of 1.518 is shown as "1.52".
				lmslblRefIndexVal.Text = refractiveIndex.ToString(NUMERIC_FORMAT_STRING);

				// Voxel length, height, width
				double voxelLength;
				double voxelWidth;
				double voxelHeight;
				bool voxelFound = DialogSelectPSFs.CalculateVoxelDimensions(dmImageInfo, out voxelLength, out voxelWidth, out voxelHeight);

				// When the voxel size cannot be calculated, the label keeps whatever text it had
				// before.
				if (voxelFound) {
					string unit = ResLibrary.ResObj.Instance.GetString("ID_Module_SelectPSFImage_Times");
					// The three dimensions are shown to two decimals, separated by the localized
					// unit string.
					string text = voxelLength.ToString(NUMERIC_FORMAT_STRING) + " " + unit + " " + voxelWidth.ToString(NUMERIC_FORMAT_STRING) + " " + unit + " " + voxelHeight.ToString(NUMERIC_FORMAT_STRING);
					lmslblVoxelSizeVal.Text = text;
				}
			}

			if (UserChangeEvent != null) {
				UserChangeEvent(this, e);
			}
		}

		/// <summary>
		/// This function checks if the PSF-image matches the given experiment data an thus can be used
		/// as a valid and useful PSF for deconvolution.
		/// </summary>
		/// <param name="im">The PSF-image</param>
		/// <returns>True if image fits criteria, fale if not</returns>
		bool ImageFitsCriteria(DMImage im, out int nPSFChannel, out string sPSFFluoName) {
			// Starts true, and each check can only clear it, so every test runs and the result is
			// true only if all of them pass.
			bool fit = true;

			sPSFFluoName = "";
			nPSFChannel = -1;
			try {
				double voxelLength;
				double voxelHeight;
				double voxelWidth;

				DMImageDescription dmImageInfo = im.GetImageDescription();
				bool voxelFound = DialogSelectPSFs.CalculateVoxelDimensions(dmImageInfo, out voxelLength, out voxelWidth, out voxelHeight);
				// If voxel dimensions cannot be calculated, the image is not rejected on voxel
				// size.
				if (voxelFound) {
					// Compares absolute values with a tolerance of 0.01: experiment 0.100 against
					// PSF 0.105 gives diff 0.005 and passes, while 0.120 gives 0.02 and fails.
					double diff = Math.Abs(voxelLength) - Math.Abs(m_VoxelLength);
					if ((diff > 0.01) || (diff < -0.01)) {
						fit = false;
					}
					diff = Math.Abs(voxelWidth) - Math.Abs(m_VoxelWidth);
					if ((diff > 0.01) || (diff < -0.01)) {
						fit = false;
					}
					diff = Math.Abs(voxelHeight) - Math.Abs(m_VoxelHeight);
					if ((diff > 0.01) || (diff < -0.01)) {
						fit = false;
					}
				}

				// Get a HardwareSettings object
				XMLAnalysator_HardwareSettings	hardwareSettings = new XMLAnalysator_HardwareSettings(im);

				// Numerical Aperture
				double nAp = hardwareSettings.GetObjectiveNumAperture();
				// The numerical aperture must match exactly, with no tolerance.
				if (nAp != m_NumAp) {
					fit = false;
				}

				// Emission wavelengths and fluorophores
				int noOfChannels = dmImageInfo.NumberOfChannels;
				int channelFound = -1;
				// The first PSF channel whose emission wavelengths pass IsInToleranceLimit with 50
				// against the experiment's wavelengths is taken, and its user-defined name is
				// returned.
				for (ushort psfImgChannel = 0; psfImgChannel < noOfChannels; psfImgChannel++) {
					XMLAnalysator_HardwareSettings.WaveLengthData emmWave = hardwareSettings.GetEmmissionWavelengths(psfImgChannel);
					if (m_WaveLengths.IsInToleranceLimit(emmWave, 50)) {
						channelFound = psfImgChannel;
						sPSFFluoName = hardwareSettings.GetUserDefName(psfImgChannel);
						break;
					}
				}
				// If no channel matches, nPSFChannel stays -1 and the image is rejected.
				if (channelFound == -1) {
					fit = false;
				} else {
					nPSFChannel = channelFound;
				}

				// Index of refraction
				double refIndPsf = hardwareSettings.GetObjectiveRefractiveIndex();
				// Tolerance of 0.1: 1.45 against 1.518 (diff 0.068) passes, while 1.33 against
				// 1.518 (diff 0.188) fails.
				if (Math.Abs(m_RefInd - refIndPsf) > .1) {
					fit = false;
				}
			} catch (Exception ex) {
				// Passes the failure on to DisplayPSFImages, which traces it and skips this image.
				throw ex;
			}
			return fit;
		}
	}
}
