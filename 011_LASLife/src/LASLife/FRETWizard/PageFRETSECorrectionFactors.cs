/*
 * Keeps the FRET SE correction-factor page in step with shared subject-node entries: the selected
 * correction mode, three ROI channel values, the mean intensities of each correction mode, the
 * four factors Alpha to Delta and a shading image ID. The constructor registers these entries with
 * one observer, builds the controls and fills them. Afterwards OnUpdateObserver refreshes
 * captions, radio buttons and text fields whenever a registered entry changes. User actions flow
 * the other way: radio buttons, text boxes and buttons write into the subject nodes and then call
 * m_Observer.Update. Accept copies ROI values into the current mode's means, Calculate turns the
 * means of all four modes into factors, and Load and Save move the factors between the subject
 * node and either a collection attachment or an XML .fsc file.
 */
using System;
using System.Xml;
using VelmeTro.ApplicationWizard;
using SoftwarePatterns;
using GUISubject;
using GUISubject.SubjectNodes;
using GUISubject.XmlParsing;
using VelmeTro.GUI;
using System.Windows.Forms;
using System.Drawing;
using HWServerConnection;
using CommonDataStructures;
using CommonDataStructures.Attachments;
using TaldeVel;
using LASLife.Controls;
using ArrowDirection = LASLife.Controls.ArrowDirection;
using LASLife.Modules;
using ImageProcessing;
using MultipleViewerSubjectNode = LASLife.Viewer.ViewerControlMultiple.SubjectNode;

namespace LASLife.FRETWizard
{
	/// <summary>
	/// Wizard page for determining the FRET SE correction factors.
	/// </summary>
	public class PageFRETSECorrectionFactors : StepPage
	{
		/// <summary>
		/// The page's single observer. Every change of a registered entry arrives through its
		/// UpdateEvent in OnUpdateObserver, its Name is reused as the help ID in Panel_HelpClicked,
		/// and Dispose releases it before the base class disposes the controls.
		/// </summary>
		private IObserver          m_Observer;
		/// <summary>
		/// Parser shared by the file branches of Load and Save. The RootName set in the constructor
		/// is both the root element a saved file gets and the first step of the XPath that Load
		/// uses to find the Calibration element.
		/// </summary>
		private XmlBaseFileParser  m_XMLHandler;

		/// <summary>
		/// Tab control in the main panel; OnResize sets its bounds explicitly, keeping it 8 px in
		/// from the left edge and as tall as the panel.
		/// </summary>
		private RALVONOTabControl ralvonoTabControl2;
		/// <summary>
		/// Tab control holding the experiment tree in the left panel. OnResize also treats it as
		/// the sign that InitComponents has already created the page's controls.
		/// </summary>
		private RALVONOTabControl m_TabControlExperiments;
		private RALVONOTabPage m_TabPageExperiments;
		private RALVONOControlPanelContainer ContainerTreeView;
		/// <summary>
		/// Created by CreateExperimentTree rather than InitComponents and placed inside
		/// ContainerTreeView.
		/// </summary>
		private ModuleExperimentTree ModuleExperimentTree;
		private RALVONOTabPage tabPage1;
		private RALVONOControlPanelContainer ContainerWorkflow;
		private LMSLabel label1;
		private RALVONOFrameLabel ralvonoFrameLabel1;
		/// <summary>
		/// Large workflow panel holding the instruction labels, arrows and the correction-factor
		/// frame. OnResize centres it horizontally, and its help icon is switched on only at the
		/// end of the constructor.
		/// </summary>
		private LMSControlPanel m_ControlPanelWorkflow;
		private LMSLabel label3;
		private LMSLabel label4;
		private LMSLabel label5;
		private LMSLabel label6;
		private LMSLabel ralvonoLabel1;
		private LMSLabel ralvonoLabel7;
		private LMSLabel ralvonoLabel8;
		private LMSLabel ralvonoLabel9;
		private LMSLabel ralvonoLabel10;
		private ArrowControl arrowControl1;
		private ArrowControl arrowControl2;
		private ArrowControl arrowControl3;
		private ArrowControl arrowControl6;
		/// <summary>
		/// Editable factor boxes. UpdateTextFields fills them with values rounded to four decimals,
		/// and their TextSubmitted handlers parse the text and write it into FactorAlpha to
		/// FactorDelta.
		/// </summary>
		private RALVONOTextBox m_TBDelta;
		private RALVONOTextBox m_TBGamma;
		private RALVONOTextBox m_TBBeta;
		private RALVONOTextBox m_TBAlpha;
		/// <summary>
		/// One radio button per correction mode. Each Tag holds the EFRET_SE_CorrectionMode it
		/// stands for, which CheckRadioButton compares and OnCorrectionModeChanged casts back.
		/// </summary>
		private LMSRadioButton m_RBAcceptorBackground;
		private LMSRadioButton m_RBAcceptorSignal;
		private LMSRadioButton m_RBDonorBackground;
		private LMSRadioButton m_RBDonorSignal;
		private RALVONOTabControl ralvonoTabControl1;
		private RALVONOTabPage tabPage2;
		private LMSControlPanel ralvonoControlPanel1;
		private LMSLabel ralvonoLabel13;
		/// <summary>
		/// Editable mean intensities of the correction node for the current mode, one per channel.
		/// Edits are dropped and the boxes are not refreshed while no current correction node
		/// exists.
		/// </summary>
		private RALVONOTextBox m_TBIntensityChannel3;
		private RALVONOTextBox m_TBIntensityChannel2;
		private RALVONOTextBox m_TBIntensityChannel1;
		private LMSLabel ralvonoLabel14;
		private LMSButton m_ButtonAccept;
		private LMSLabel ralvonoLabel15;
		private LMSLabel m_LabelShadingImage;
		private LMSLabel m_LabelShadingImageName;
		private LMSButton m_ButtonSetShadingImage;
		private LMSButton m_ButtonResetShadingImage;
		private LMSControlPanel ralvonoControlPanel2;
		private LMSLabel ralvonoLabel16;
		private LMSLabel ralvonoLabel11;
		private LMSLabel ralvonoLabel12;
		/// <summary>
		/// Thin black line that CheckRadioButton and OnCorrectionModeChanged move vertically to 8
		/// px below a mode radio button.
		/// </summary>
		private RALVONOPanel panelDivider1;
		private RALVONOPanel panelDivider2;
		private RALVONOPanel panelDivider3;
		private RALVONOPanel panelDivider4;
		private RALVONOTabControl ralvonoTabControl3;
		private System.Windows.Forms.TabPage tabPage3;
		private LMSControlPanel ralvonoControlPanel3;
		/// <summary>
		/// Read-only display of ROIValueChannel1 to 3. The Accept button copies these same subject
		/// values into the means of the current correction mode.
		/// </summary>
		private LMSLabel m_LabelROIIntensityCh1;
		private LMSLabel m_LabelROIIntensityCh2;
		private LMSLabel m_LabelROIIntensityCh3;
		private LMSButton m_ButtonCalculate;
		private LMSButton m_ButtonLoad;
		private LMSButton m_ButtonSave;
		/// <summary>
		/// Chooses where Load and Save work: unchecked means the attachment of the collection
		/// selected in the experiment tree, checked means an .fsc file picked in a file dialog.
		/// </summary>
		private LMSCheckBox m_CheckBoxFromFile;
		/// <summary>
		/// Created by CreateScanButtons and docked to fill the bottom panel.
		/// </summary>
		private ModuleScanButtons m_ModuleScanButtons;

		/// <summary>
		/// Create an instance of PageFRETSECorrectionFactors.
		/// </summary>
		public PageFRETSECorrectionFactors()
		{
			// The parser lives as long as the page, so the same instance serves every Load and
			// Save click; Save gives it a fresh document each time through CreateNewDocument.
			m_XMLHandler = new XmlBaseFileParser();
			m_XMLHandler.RootName = "FRET_SE_COEFFICIENTS";

			// Create an observer for the FRET SE Wizard pages
			m_Observer = SubjectManager.CreateObserver("PageFRETSECorrectionFactors");

			// Tell the observer what his on Update Event Procedure is
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

			// register to the nodes that are interessting for these components
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CurrentFRET_SE_Step);
			// Server-side FRET SE entries; their changes also run OnUpdateObserver, which then at
			// least refreshes the text fields.
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CanDoStepSearchPos);
			// CurrentCorrectionMode drives the radio buttons; the ROI, factor and shading entries
			// below feed UpdateTextFields and the shading label.
			m_Observer.Register(FRETSESubjectNode.Instance.CurrentCorrectionMode);
			m_Observer.Register(FRETSESubjectNode.Instance.ROIValueChannel1);
			m_Observer.Register(FRETSESubjectNode.Instance.ROIValueChannel2);
			m_Observer.Register(FRETSESubjectNode.Instance.ROIValueChannel3);
			m_Observer.Register(FRETSESubjectNode.Instance.FactorAlpha);
			m_Observer.Register(FRETSESubjectNode.Instance.FactorBeta);
			m_Observer.Register(FRETSESubjectNode.Instance.FactorGamma);
			m_Observer.Register(FRETSESubjectNode.Instance.FactorDelta);
			m_Observer.Register(FRETSESubjectNode.Instance.ShadingImageMatrixId);
			// A change of the viewer's input element tells OnUpdateObserver to look up the
			// selected collection again and rename the correction-factors panel.
			m_Observer.Register(MultipleViewerSubjectNode.Instance.InputElementID);
			// Each of the four correction nodes adds its three mean values, so a change to any of
			// these twelve entries, whether typed in a box or set by Accept, also reaches
			// OnUpdateObserver.
			RegisterNode(FRETSESubjectNode.Instance.CorrectionDonorSignal);
			RegisterNode(FRETSESubjectNode.Instance.CorrectionDonorBK);
			RegisterNode(FRETSESubjectNode.Instance.CorrectionAcceptorSignal);
			RegisterNode(FRETSESubjectNode.Instance.CorrectionAcceptorBK);
			

			// initialize controls
			InitializeComponent();
			// InitComponents creates the page's own controls after InitializeComponent has sized
			// the base panels. The three Update calls that follow read FRETSESubjectNode and write
			// into these controls, so they cannot run before it.
			InitComponents();
			UpdateRadioButtons();
			UpdateTabControl();
			UpdateTextFields();

			// Needs ContainerTreeView from InitComponents, and takes the tree's initial size from
			// that container's current size.
			this.CreateExperimentTree();

			//Create Scan Buttons
			CreateScanButtons();

			// Fills the shading label once at start-up, replacing its initial text; later it is
			// refreshed from OnUpdateObserver or directly by the shading buttons.
			UpdateShadingImageName();

			// InitComponents set HelpIcon to false, so the icon appears only because of this later
			// assignment; clicking it runs Panel_HelpClicked.
			m_ControlPanelWorkflow.HelpIcon = true;
			m_ControlPanelWorkflow.HelpClicked += new EventHandler(Panel_HelpClicked);
		}


		/// <summary>
		/// Publishes the observer's name, "PageFRETSECorrectionFactors" from the constructor, as
		/// the help ID and then calls Update so that observers of HelpID can react to the new
		/// value.
		/// </summary>
		private void Panel_HelpClicked(object sender, EventArgs e)
		{
			// retrieve ID of help to be displayed
			GUISubjectNode.Instance.HelpID.Set( m_Observer.Name );

			// cause an update so that the help system gets started
			m_Observer.Update();
		}

		/// <summary>
		/// Disposes the observer of this page.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// release the observer
			if( m_Observer != null )
			{
				// The null check keeps Dispose from throwing when no observer was created; the
				// observer is released before base.Dispose tears down the controls.
				m_Observer.Dispose();
			}

			base.Dispose(disposing);
		}


		/// <summary>
		/// Registers the three mean-value entries of one correction node with the page's observer.
		/// The constructor calls it once per correction mode, so edits or Accept clicks for any
		/// mode reach OnUpdateObserver, not only those for the current mode.
		/// </summary>
		private void RegisterNode(FRET_SE_CorrectionSubjectNode Node)
		{
			m_Observer.Register(Node.MeanValueChannel3);
			m_Observer.Register(Node.MeanValueChannel1);
			m_Observer.Register(Node.MeanValueChannel2);
		}

		/// <summary>
		/// Runs for every change of a registered entry. Each branch asks HasEntryChanged about one
		/// entry and refreshes only the parts that depend on it; UpdateTextFields runs at the end
		/// in every case because most registered entries (factors, ROI values, means) feed it.
		/// </summary>
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			// query whether the current FRET SE wizard step has changed
			m_Observer.HasEntryChanged( HWServerConnection.ServerStateNode_Root.Instance.Acquire.FRET_SE.CurrentFRET_SE_Step );

			// Is the new image ?
			if( m_Observer.HasEntryChanged( MultipleViewerSubjectNode.Instance.InputElementID ) )
			{
				// Re-reads the experiment tree selection when the viewer input changes. The
				// collection or experiment found there names the correction-factors panel, and it
				// is the same object that Load and Save use when the file checkbox is clear.
				DMObject colObj = GetCurrentCollection();
				if( colObj != null )
				{
					// GetName of the collection or experiment is appended to the fixed caption
					// prefix, e.g. a collection named Sample1 gives "Correction factors :
					// Sample1".
					ralvonoControlPanel3.Text = "Correction factors : " + colObj.GetName();
				}
				else
				{
					ralvonoControlPanel3.Text = "Correction factors : no FRET SE collection selected";
				}
			}

			// Refreshes the shading label when ShadingImageMatrixId changes; the label itself
			// shows the image stored in SourceShadingImageId.
			if( m_Observer.HasEntryChanged( FRETSESubjectNode.Instance.ShadingImageMatrixId ) )
			{
				UpdateShadingImageName();
			}

			// Has the sub page changed ?
			if( m_Observer.HasEntryChanged( FRETSESubjectNode.Instance.CurrentCorrectionMode ) )
			{
				// The radio buttons follow a mode that may have been set elsewhere;
				// CheckRadioButton changes only buttons whose state differs from the stored mode.
				UpdateRadioButtons();
				UpdateTabControl();
			}

			// Runs on every update, so the text fields always mirror the subject nodes; this can
			// also overwrite text typed into a box but not yet submitted.
			UpdateTextFields();
		}

		/// <summary>
		/// Lays out the page's controls by hand relative to the base panels. The null check skips
		/// this while InitComponents has not yet created the controls, for example when
		/// InitializeComponent sets the page size.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			if (m_TabControlExperiments != null)
			{
				m_TabControlExperiments.Location = new Point(0, 0);
				m_TabControlExperiments.Size      = new Size(m_PanelLeft.Width,m_PanelLeft.Height - 0);

				ralvonoTabControl2.Location = new Point(8, 0);
				ralvonoTabControl2.Size     = new Size(m_PanelMain.Width - 8, m_PanelMain.Height);
				
				// Centres the workflow panel with integer division; a 448 px main panel and a 688
				// px workflow panel give (448 - 688) / 2 = -120, so a main panel narrower than the
				// workflow panel pushes it past the left edge.
				m_ControlPanelWorkflow.Location = new Point((m_PanelMain.Width - m_ControlPanelWorkflow.Width) / 2, 4);
				// Only the height follows the container, leaving 16 px spare; the width stays at
				// the value set in InitComponents.
				m_ControlPanelWorkflow.Size = new Size(m_ControlPanelWorkflow.Width, ContainerWorkflow.Height-16);
			}
		}

		// -------------------Window Designer generated code-------------------
		private void InitializeComponent()
		{
			// this
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Size = new System.Drawing.Size(784, 485);
			// 
			// m_PanelLeft
			// 
			this.m_PanelLeft.Size = new System.Drawing.Size(336, 421);
			// 
			// panel2
			// 
			this.panel2.Size = new System.Drawing.Size(784, 421);
			// 
			// m_PanelBottom
			// 
			this.m_PanelBottom.Location = new System.Drawing.Point(0, 421);
			// 
			// m_PanelMain
			// 
			this.m_PanelMain.Size = new System.Drawing.Size(448, 421);
			// 
			// PageFRETSECorrectionFactors
			// 
			this.Name = "PageFRETSECorrectionFactors";
			this.Size = new System.Drawing.Size(800, 559);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		// -------------------Window Designer generated code-------------------

		// -------------------Window Designer generated code-------------------
		private void InitComponents()
		{
			// Every control field is instantiated before any property is set, because later blocks
			// add controls to parents created elsewhere and read positions such as
			// arrowControl6.Bottom and m_ButtonSave.Right.
			this.ralvonoTabControl2 = new RALVONOTabControl();
			this.m_TabControlExperiments = new RALVONOTabControl();
			this.m_TabPageExperiments = new RALVONOTabPage();
			this.ContainerTreeView = new RALVONOControlPanelContainer();
			this.tabPage1 = new RALVONOTabPage();
			this.ContainerWorkflow = new RALVONOControlPanelContainer();
			this.m_ControlPanelWorkflow = new LMSControlPanel();
			this.arrowControl1 = new ArrowControl();
			this.arrowControl2 = new ArrowControl();
			this.arrowControl3 = new ArrowControl();
			this.arrowControl6 = new ArrowControl();
			this.label4 = new LMSLabel();
			this.label3 = new LMSLabel();
			this.label1 = new LMSLabel();
			this.label6 = new LMSLabel();
			this.ralvonoFrameLabel1 = new RALVONOFrameLabel();
			this.ralvonoLabel10 = new LMSLabel();
			this.m_TBDelta = new RALVONOTextBox();
			this.ralvonoLabel9 = new LMSLabel();
			this.m_TBGamma = new RALVONOTextBox();
			this.ralvonoLabel8 = new LMSLabel();
			this.m_TBBeta = new RALVONOTextBox();
			this.ralvonoLabel7 = new LMSLabel();
			this.m_TBAlpha = new RALVONOTextBox();
			this.ralvonoLabel1 = new LMSLabel();
			this.m_RBAcceptorBackground = new LMSRadioButton();
			this.m_RBAcceptorSignal = new LMSRadioButton();
			this.m_RBDonorBackground = new LMSRadioButton();
			this.m_RBDonorSignal = new LMSRadioButton();
			this.label5 = new LMSLabel();
			this.ralvonoTabControl1 = new RALVONOTabControl();
			this.tabPage2 = new RALVONOTabPage();
			this.ralvonoControlPanel1 = new LMSControlPanel();
			this.ralvonoLabel13 = new LMSLabel();
			this.m_TBIntensityChannel3 = new RALVONOTextBox();
			this.m_TBIntensityChannel2 = new RALVONOTextBox();
			this.m_TBIntensityChannel1 = new RALVONOTextBox();
			this.ralvonoLabel14 = new LMSLabel();
			this.m_ButtonAccept = new LMSButton();
			this.m_ButtonSetShadingImage = new LMSButton();
			this.m_ButtonResetShadingImage = new LMSButton();
			this.ralvonoLabel15 = new LMSLabel();
			this.m_LabelShadingImage = new LMSLabel();
			this.m_LabelShadingImageName = new LMSLabel();
			this.ralvonoControlPanel2 = new LMSControlPanel();
			this.ralvonoLabel16 = new LMSLabel();
			this.ralvonoLabel11 = new LMSLabel();
			this.ralvonoLabel12 = new LMSLabel();
			this.panelDivider1 = new RALVONOPanel();
			this.m_LabelROIIntensityCh1 = new LMSLabel();
			this.m_LabelROIIntensityCh2 = new LMSLabel();
			this.m_LabelROIIntensityCh3 = new LMSLabel();
			this.panelDivider2 = new RALVONOPanel();
			this.panelDivider3 = new RALVONOPanel();
			this.panelDivider4 = new RALVONOPanel();
			this.ralvonoTabControl3 = new RALVONOTabControl();
			this.tabPage3 = new RALVONOTabPage();
			this.ralvonoControlPanel3 = new LMSControlPanel();
			this.m_ButtonCalculate = new LMSButton();
			this.m_ButtonLoad = new LMSButton();
			this.m_ButtonSave = new LMSButton();
			this.m_CheckBoxFromFile = new LMSCheckBox();

			// ralvonoTabControl2
			// 
			this.m_PanelMain.Controls.Add(this.ralvonoTabControl2);
			// Anchored to all four sides inside m_PanelMain, although OnResize also sets its
			// location and size explicitly.
			this.ralvonoTabControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.ralvonoTabControl2.TabPages.Add(this.tabPage1);
			this.ralvonoTabControl2.AdditionalButton = false;
			this.ralvonoTabControl2.EnableAdditionalButton = true;
			this.ralvonoTabControl2.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 8F, System.Drawing.FontStyle.Bold);
			this.ralvonoTabControl2.ItemSize = new System.Drawing.Size(200, 15);
			this.ralvonoTabControl2.RALVONOContextMenu = null;
			this.ralvonoTabControl2.Location = new System.Drawing.Point(0, 0);
			this.ralvonoTabControl2.Name = "ralvonoTabControl2";
			this.ralvonoTabControl2.SelectedIndex = 0;
			this.ralvonoTabControl2.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.ralvonoTabControl2.TabIndex = 0;

			// 
			// m_PanelLeft
			// 
			this.m_PanelLeft.Controls.Add(this.m_TabControlExperiments);
			// 
			// m_TabControlExperiments
			// 
			this.m_TabControlExperiments.TabPages.Add(this.m_TabPageExperiments);
			this.m_TabControlExperiments.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.m_TabControlExperiments.AdditionalButton = false;
			this.m_TabControlExperiments.EnableAdditionalButton = true;

			this.m_TabControlExperiments.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 8F, System.Drawing.FontStyle.Bold);
			this.m_TabControlExperiments.ItemSize = new System.Drawing.Size(200, 15);
			this.m_TabControlExperiments.RALVONOContextMenu = null;
			this.m_TabControlExperiments.Location = new System.Drawing.Point(4, 4);
			// Initial bounds inside the left panel; OnResize later moves it to (0, 0) and
			// stretches it over the whole left panel.
			this.m_TabControlExperiments.Size = new System.Drawing.Size(328, 402);
			this.m_TabControlExperiments.Name = "m_TabControlExperiments";
			this.m_TabControlExperiments.SelectedIndex = 0;
			this.m_TabControlExperiments.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.m_TabControlExperiments.TabIndex = 0;

			// 
			// m_TabPageExperiments
			// 
			this.m_TabPageExperiments.Controls.Add(this.ContainerTreeView);
			this.m_TabPageExperiments.Location = new System.Drawing.Point(0, 0);
			this.m_TabPageExperiments.Name = "m_TabPageExperiments";
			this.m_TabPageExperiments.TabIndex = 0;


			// 
			// ContainerTreeView
			// 
			this.ContainerTreeView.AutomaticCollapsing = false;
			// Fills the experiment tab page; CreateExperimentTree later sizes the tree from this
			// container's dimensions.
			this.ContainerTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ContainerTreeView.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ContainerTreeView.Location = new System.Drawing.Point(0, 0);
			this.ContainerTreeView.Name = "ContainerTreeView";
			this.ContainerTreeView.TabIndex = 0;

			// 
			// m_PanelBottom
			// 
			this.m_PanelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			// Docked to the bottom, so the parent decides its final position; this location and
			// the one set in InitializeComponent are overridden by docking. CreateScanButtons
			// later fills this 64 px strip.
			this.m_PanelBottom.Location = new System.Drawing.Point(0, 410);
			this.m_PanelBottom.Name = "m_PanelBottom";
			this.m_PanelBottom.Size = new System.Drawing.Size(784, 64);
			this.m_PanelBottom.TabIndex = 2;

			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.ContainerWorkflow);
			this.tabPage1.Location = new System.Drawing.Point(0, 0);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.TabIndex = 0;

			// 
			// ContainerWorkflow
			// 
			this.ContainerWorkflow.Controls.Add(this.m_ControlPanelWorkflow);
			this.ContainerWorkflow.AutomaticCollapsing = false;
			this.ContainerWorkflow.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ContainerWorkflow.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ContainerWorkflow.Location = new System.Drawing.Point(0, 0);
			this.ContainerWorkflow.Name = "ContainerWorkflow";
			this.ContainerWorkflow.TabIndex = 0;

			// 
			// m_ControlPanelWorkflow
			// 
			this.m_ControlPanelWorkflow.Animation = true;
			// Anchored top, bottom and left but not right, so resizing changes only its height;
			// OnResize recentres it horizontally.
			this.m_ControlPanelWorkflow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
			// This grey is repeated on the labels, buttons and inner control panels so they blend
			// into the panels they sit on.
			this.m_ControlPanelWorkflow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.m_ControlPanelWorkflow.CaptionLine = true;
			this.m_ControlPanelWorkflow.Controls.Add(this.label6);
			this.m_ControlPanelWorkflow.Controls.Add(this.label4);
			this.m_ControlPanelWorkflow.Controls.Add(this.label3);
			this.m_ControlPanelWorkflow.Controls.Add(this.label1);
			this.m_ControlPanelWorkflow.Controls.Add(this.ralvonoFrameLabel1);
			this.m_ControlPanelWorkflow.Controls.Add(this.arrowControl1);
			this.m_ControlPanelWorkflow.Controls.Add(this.arrowControl6);
			// panelDivider4 is added to ralvonoFrameLabel1 again further down. A Windows Forms
			// control can have only one parent, so the later Add decides where it ends up.
			this.m_ControlPanelWorkflow.Controls.Add(panelDivider4);
			this.m_ControlPanelWorkflow.CornerType = ((VelmeTro.GUI.RoundedCorner)(8));
			this.m_ControlPanelWorkflow.ExtendedHeight = 736;
			this.m_ControlPanelWorkflow.Floating = false;
			this.m_ControlPanelWorkflow.FloatingState = false;
			this.m_ControlPanelWorkflow.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_ControlPanelWorkflow.HelpIcon = false;
			this.m_ControlPanelWorkflow.RALVONOContextMenu = null;
			this.m_ControlPanelWorkflow.Location = new System.Drawing.Point(16, 32);
			this.m_ControlPanelWorkflow.MdiParent = null;
			this.m_ControlPanelWorkflow.Name = "m_ControlPanelWorkflow";
			this.m_ControlPanelWorkflow.Owner = null;
			this.m_ControlPanelWorkflow.PanelState = ((VelmeTro.GUI.ControlPanelState)(1));
			this.m_ControlPanelWorkflow.PanelStyle = ((VelmeTro.GUI.ControlPanelStyle)(1));
			this.m_ControlPanelWorkflow.ShowInTaskbar = false;
			this.m_ControlPanelWorkflow.Size = new System.Drawing.Size(688, 736);
			this.m_ControlPanelWorkflow.Steps = 3;
			this.m_ControlPanelWorkflow.TabIndex = 7;
			this.m_ControlPanelWorkflow.Text = "Workflow";
			this.m_ControlPanelWorkflow.TopMost = false;
			// 
			// arrowControl1
			// 
			this.arrowControl1.Direction = ArrowDirection.Right;
			// Points right from the left column towards the two instruction labels at x 296,
			// sitting between label6 at y 80 and label4 at y 112.
			this.arrowControl1.Location = new System.Drawing.Point(192, 88);
			this.arrowControl1.Name = "arrowControl1";
			this.arrowControl1.Offset = 12;
			this.arrowControl1.Size = new System.Drawing.Size(64, 32);
			this.arrowControl1.TabIndex = 14;
			this.arrowControl1.Text = "arrowControl1";
			// 
			// arrowControl6
			// 
			this.arrowControl6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left));
			// Points down from beneath the correction-factor frame, which ends at 144 + 500 = 644,
			// towards label3.
			this.arrowControl6.Direction = ArrowDirection.Bottom;
			this.arrowControl6.Location = new System.Drawing.Point(324, 652);
			this.arrowControl6.Name = "arrowControl6";
			this.arrowControl6.Offset = 12;
			this.arrowControl6.Size = new System.Drawing.Size(40, 46);
			this.arrowControl6.TabIndex = 15;
			this.arrowControl6.Text = "arrowControl6";

			// 
			// label6
			// 
			this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.label6.AutoSize = true;
			this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, (System.Drawing.FontStyle.Bold), System.Drawing.GraphicsUnit.Point, 0);
			this.label6.Location = new System.Drawing.Point(296, 80);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(179, 17);
			this.label6.TabIndex = 12;
			this.label6.Text = "Draw ROI in the image viewer.";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label4
			// 
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.label4.AutoSize = true;
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, (System.Drawing.FontStyle.Bold), System.Drawing.GraphicsUnit.Point, 0);
			this.label4.Location = new System.Drawing.Point(296, 112);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(223, 17);
			this.label4.TabIndex = 11;
			this.label4.Text = "Accept intensity values for calculation.";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, (System.Drawing.FontStyle.Bold), System.Drawing.GraphicsUnit.Point, 0);
			// Placed directly below arrowControl6, whose Bottom is 652 + 46 = 698, so
			// arrowControl6 must already have its location and size when this line runs.
			this.label3.Location = new System.Drawing.Point(16, arrowControl6.Bottom);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(656, 30);
			this.label3.TabIndex = 9;
			this.label3.Text = "Go to step \"Evaluation\".";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, (System.Drawing.FontStyle.Bold), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(167, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(355, 18);
			this.label1.TabIndex = 1;
			this.label1.Text = "Select image set for definition of Signal and Background.";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ralvonoFrameLabel1
			// 
			this.ralvonoFrameLabel1.Controls.Add(panelDivider1);
			// The frame collects the mode buttons, the mean and ROI tab, the calculate button, the
			// arrows and the factor tab; panelDivider1 is moved inside it by CheckRadioButton and
			// OnCorrectionModeChanged.
			this.ralvonoFrameLabel1.Controls.Add(this.ralvonoTabControl1);
			// m_ButtonAccept is added to ralvonoControlPanel2 again further down. Because a
			// control has a single parent, the later Add determines its final parent.
			this.ralvonoFrameLabel1.Controls.Add(m_ButtonAccept);
			this.ralvonoFrameLabel1.Controls.Add(this.ralvonoLabel1);
			this.ralvonoFrameLabel1.Controls.Add(this.m_RBDonorSignal);
			this.ralvonoFrameLabel1.Controls.Add(this.m_RBDonorBackground);
			this.ralvonoFrameLabel1.Controls.Add(this.m_RBAcceptorSignal);
			this.ralvonoFrameLabel1.Controls.Add(this.m_RBAcceptorBackground);
			this.ralvonoFrameLabel1.Controls.Add(panelDivider4);
			this.ralvonoFrameLabel1.Controls.Add(this.ralvonoTabControl3);
			this.ralvonoFrameLabel1.Controls.Add(this.m_ButtonCalculate);
			this.ralvonoFrameLabel1.Controls.Add(this.arrowControl2);
			this.ralvonoFrameLabel1.Controls.Add(this.arrowControl3);
			this.ralvonoFrameLabel1.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoFrameLabel1.RALVONOContextMenu = null;
			// The frame covers x 57 to 631 and y 144 to 644 of the workflow panel, leaving 8 px
			// before arrowControl6 begins at y 652.
			this.ralvonoFrameLabel1.Location = new System.Drawing.Point(57, 144);
			this.ralvonoFrameLabel1.Name = "ralvonoFrameLabel1";
			this.ralvonoFrameLabel1.Size = new System.Drawing.Size(574, 500);
			this.ralvonoFrameLabel1.TabIndex = 10;
			this.ralvonoFrameLabel1.Text = "Correction factors";

			// 
			// ralvonoLabel10
			// 
			this.ralvonoLabel10.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ralvonoLabel10.RALVONOContextMenu = null;
			this.ralvonoLabel10.Location = new System.Drawing.Point(350, 35);
			this.ralvonoLabel10.Name = "ralvonoLabel10";
			this.ralvonoLabel10.Size = new System.Drawing.Size(32, 20);
			this.ralvonoLabel10.TabIndex = 29;
			// The label text is a single character converted from a code point; appending "" turns
			// the char into the string Text needs. The other three factor labels use the same
			// pattern, each sitting 40 px left of its text box.
			this.ralvonoLabel10.Text = Convert.ToChar(0x3B4) +"";
			this.ralvonoLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// m_TBDelta
			// 
			this.m_TBDelta.AutoSubmit = false;
			// All four factor boxes share colours, font and a 48 x 20 size; only location, tab
			// index and submit handler differ between them.
			this.m_TBDelta.BackColor = System.Drawing.Color.White;
			this.m_TBDelta.Border = true;
			this.m_TBDelta.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.m_TBDelta.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.m_TBDelta.Font = new System.Drawing.Font("Arial", 8F);
			this.m_TBDelta.ForeColor = System.Drawing.Color.Black;
			this.m_TBDelta.RALVONOContextMenu = null;
			this.m_TBDelta.Location = new System.Drawing.Point(390, 35);
			this.m_TBDelta.Name = "m_TBDelta";
			this.m_TBDelta.Size = new System.Drawing.Size(48, 20);
			this.m_TBDelta.SubmitInterval = 2000;
			this.m_TBDelta.TabIndex = 28;
			this.m_TBDelta.Text = "";
			// Submitted text is parsed and written to FactorDelta through m_TBDelta_TextSubmitted
			// and On_TextSubmitted.
			this.m_TBDelta.TextSubmitted += new System.EventHandler(this.m_TBDelta_TextSubmitted);

			// 
			// ralvonoLabel9
			// 
			this.ralvonoLabel9.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ralvonoLabel9.RALVONOContextMenu = null;
			this.ralvonoLabel9.Location = new System.Drawing.Point(238, 35);
			this.ralvonoLabel9.Name = "ralvonoLabel9";
			this.ralvonoLabel9.Size = new System.Drawing.Size(32, 20);
			this.ralvonoLabel9.TabIndex = 27;
			this.ralvonoLabel9.Text = Convert.ToChar(0x3b3) +"";
			this.ralvonoLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// m_TBGamma
			// 
			this.m_TBGamma.AutoSubmit = false;
			this.m_TBGamma.BackColor = System.Drawing.Color.White;
			this.m_TBGamma.Border = true;
			this.m_TBGamma.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.m_TBGamma.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.m_TBGamma.Font = new System.Drawing.Font("Arial", 8F);
			this.m_TBGamma.ForeColor = System.Drawing.Color.Black;
			this.m_TBGamma.RALVONOContextMenu = null;
			this.m_TBGamma.Location = new System.Drawing.Point(278, 35);
			this.m_TBGamma.Name = "m_TBGamma";
			this.m_TBGamma.Size = new System.Drawing.Size(48, 20);
			this.m_TBGamma.SubmitInterval = 2000;
			this.m_TBGamma.TabIndex = 26;
			this.m_TBGamma.Text = "";
			this.m_TBGamma.TextSubmitted += new System.EventHandler(this.m_TBGamma_TextSubmitted);

			// 
			// ralvonoLabel8
			// 
			this.ralvonoLabel8.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ralvonoLabel8.RALVONOContextMenu = null;
			this.ralvonoLabel8.Location = new System.Drawing.Point(134, 35);
			this.ralvonoLabel8.Name = "ralvonoLabel8";
			this.ralvonoLabel8.Size = new System.Drawing.Size(32, 20);
			this.ralvonoLabel8.TabIndex = 25;
			this.ralvonoLabel8.Text = Convert.ToChar(0x3b2) +"";
			this.ralvonoLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// m_TBBeta
			// 
			this.m_TBBeta.AutoSubmit = false;
			this.m_TBBeta.BackColor = System.Drawing.Color.White;
			this.m_TBBeta.Border = true;
			this.m_TBBeta.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.m_TBBeta.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.m_TBBeta.Font = new System.Drawing.Font("Arial", 8F);
			this.m_TBBeta.ForeColor = System.Drawing.Color.Black;
			this.m_TBBeta.RALVONOContextMenu = null;
			this.m_TBBeta.Location = new System.Drawing.Point(174, 35);
			this.m_TBBeta.Name = "m_TBBeta";
			this.m_TBBeta.Size = new System.Drawing.Size(48, 20);
			this.m_TBBeta.SubmitInterval = 2000;
			this.m_TBBeta.TabIndex = 24;
			this.m_TBBeta.Text = "";
			this.m_TBBeta.TextSubmitted += new System.EventHandler(this.m_TBBeta_TextSubmitted);

			// 
			// ralvonoLabel7
			// 
			this.ralvonoLabel7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ralvonoLabel7.RALVONOContextMenu = null;
			this.ralvonoLabel7.Location = new System.Drawing.Point(30, 35);
			this.ralvonoLabel7.Name = "ralvonoLabel7";
			this.ralvonoLabel7.Size = new System.Drawing.Size(32, 20);
			this.ralvonoLabel7.TabIndex = 23;
			this.ralvonoLabel7.Text = Convert.ToChar(0x3b1) + "";
			this.ralvonoLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// m_TBAlpha
			// 
			this.m_TBAlpha.AutoSubmit = false;
			this.m_TBAlpha.BackColor = System.Drawing.Color.White;
			this.m_TBAlpha.Border = true;
			this.m_TBAlpha.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.m_TBAlpha.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.m_TBAlpha.Font = new System.Drawing.Font("Arial", 8F);
			this.m_TBAlpha.ForeColor = System.Drawing.Color.Black;
			this.m_TBAlpha.RALVONOContextMenu = null;
			this.m_TBAlpha.Location = new System.Drawing.Point(70, 35);
			this.m_TBAlpha.Name = "m_TBAlpha";
			this.m_TBAlpha.Size = new System.Drawing.Size(48, 20);
			this.m_TBAlpha.SubmitInterval = 2000;
			this.m_TBAlpha.TabIndex = 22;
			this.m_TBAlpha.Text = "";
			this.m_TBAlpha.TextSubmitted += new System.EventHandler(this.m_TBAlpha_TextSubmitted);

			// 
			// ralvonoLabel1
			// 
			this.ralvonoLabel1.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoLabel1.RALVONOContextMenu = null;
			this.ralvonoLabel1.Location = new System.Drawing.Point(24, 40);
			this.ralvonoLabel1.Name = "ralvonoLabel1";
			this.ralvonoLabel1.Size = new System.Drawing.Size(128, 16);
			this.ralvonoLabel1.TabIndex = 11;
			this.ralvonoLabel1.Text = "Image set:";
			// 
			// m_RBAcceptorBackground
			// 
			bool IsConfocal = FRETSESubjectNode.Instance.IsConfocal.Get();

			// offset is 0, so the four mode buttons sit at their base heights 72, 112, 152 and
			// 192, 40 px apart; a different value would shift all four together.
			int offset = 0;

			// Unlike the other three mode buttons, this one gets the panel grey instead of a
			// transparent background.
			this.m_RBAcceptorBackground.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.m_RBAcceptorBackground.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_RBAcceptorBackground.ForeColor = System.Drawing.Color.Black;
			this.m_RBAcceptorBackground.RALVONOContextMenu = null;
			this.m_RBAcceptorBackground.Location = new System.Drawing.Point(24, 192 + offset);
			this.m_RBAcceptorBackground.Name = "m_RBAcceptorBackground";
			this.m_RBAcceptorBackground.Size = new System.Drawing.Size(166, 23);
			this.m_RBAcceptorBackground.TabIndex = 10;
			this.m_RBAcceptorBackground.Text = "Acceptor only - Background";
			// The Tag carries the correction mode this button stands for; CheckRadioButton
			// compares it with CurrentCorrectionMode and OnCorrectionModeChanged casts it back, so
			// each mode button needs one.
			this.m_RBAcceptorBackground.Tag = EFRET_SE_CorrectionMode.AcceptorOnlyBackground;
			// All four mode buttons share one CheckedChanged handler, which tells them apart by
			// sender and Tag.
			this.m_RBAcceptorBackground.CheckedChanged += new EventHandler(this.OnCorrectionModeChanged);

			// 
			// m_RBAcceptorSignal
			// 
			this.m_RBAcceptorSignal.BackColor = System.Drawing.Color.Transparent;
			this.m_RBAcceptorSignal.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_RBAcceptorSignal.ForeColor = System.Drawing.Color.Black;
			this.m_RBAcceptorSignal.RALVONOContextMenu = null;
			this.m_RBAcceptorSignal.Location = new System.Drawing.Point(24, 152 + offset);
			this.m_RBAcceptorSignal.Name = "m_RBAcceptorSignal";
			this.m_RBAcceptorSignal.Size = new System.Drawing.Size(166, 23);
			this.m_RBAcceptorSignal.TabIndex = 0;
			this.m_RBAcceptorSignal.Text = "Acceptor only - Signal";
			this.m_RBAcceptorSignal.Tag = EFRET_SE_CorrectionMode.AcceptorOnlySignal;
			this.m_RBAcceptorSignal.CheckedChanged += new EventHandler(this.OnCorrectionModeChanged);
			
			// 
			// m_RBDonorBackground
			// 
			this.m_RBDonorBackground.BackColor = System.Drawing.Color.Transparent;
			this.m_RBDonorBackground.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_RBDonorBackground.ForeColor = System.Drawing.Color.Black;
			this.m_RBDonorBackground.RALVONOContextMenu = null;
			this.m_RBDonorBackground.Location = new System.Drawing.Point(24, 112 + offset);
			this.m_RBDonorBackground.Name = "m_RBDonorBackground";
			this.m_RBDonorBackground.Size = new System.Drawing.Size(166, 23);
			this.m_RBDonorBackground.TabIndex = 0;
			this.m_RBDonorBackground.Text = "Donor only - Background";
			this.m_RBDonorBackground.Tag = EFRET_SE_CorrectionMode.DonorOnlyBackground;
			this.m_RBDonorBackground.CheckedChanged += new EventHandler(this.OnCorrectionModeChanged);

			// 
			// m_RBDonorSignal
			// 
			this.m_RBDonorSignal.BackColor = System.Drawing.Color.Transparent;
			this.m_RBDonorSignal.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_RBDonorSignal.ForeColor = System.Drawing.Color.Black;
			this.m_RBDonorSignal.RALVONOContextMenu = null;
			// Topmost mode button: y 72 and 23 px high, so its Bottom is 95 and panelDivider1
			// moves to y 103 when it is chosen.
			this.m_RBDonorSignal.Location = new System.Drawing.Point(24, 72 + offset);
			this.m_RBDonorSignal.Name = "m_RBDonorSignal";
			this.m_RBDonorSignal.Size = new System.Drawing.Size(166, 23);
			this.m_RBDonorSignal.TabIndex = 0;
			this.m_RBDonorSignal.Text = "Donor only - Signal";
			this.m_RBDonorSignal.Tag = EFRET_SE_CorrectionMode.DonorOnlySignal;
			this.m_RBDonorSignal.CheckedChanged += new EventHandler(this.OnCorrectionModeChanged);

			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(0, 0);
			this.label5.Name = "label5";
			this.label5.TabIndex = 0;
			this.label5.Text = "Test";
			// 
			// ralvonoTabControl1
			//
			this.ralvonoTabControl1.Controls.Add(this.tabPage2);
			this.ralvonoTabControl1.AdditionalButton = false;

			this.ralvonoTabControl1.EnableAdditionalButton = true;
			this.ralvonoTabControl1.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 8F, System.Drawing.FontStyle.Bold);
			this.ralvonoTabControl1.ItemSize = new System.Drawing.Size(317, 15);
			this.ralvonoTabControl1.RALVONOContextMenu = null;
			// Sits right of the mode buttons at x 240, 320 x 224, and carries the mean intensity
			// and ROI intensity panels on its single page.
			this.ralvonoTabControl1.Location = new System.Drawing.Point(240, 32);
			this.ralvonoTabControl1.Name = "ralvonoTabControl1";
			this.ralvonoTabControl1.SelectedIndex = 0;
			this.ralvonoTabControl1.Size = new System.Drawing.Size(320, 224);
			this.ralvonoTabControl1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.ralvonoTabControl1.TabIndex = 33;

			// 
			// tabPage2
			// 
			this.tabPage2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)));
			// The ROI panel (y 88) sits below the mean panel (y 8) on this page.
			this.tabPage2.Controls.Add(this.ralvonoControlPanel2);
			this.tabPage2.Controls.Add(this.ralvonoControlPanel1);
			this.tabPage2.Location = new System.Drawing.Point(4, 19);
			this.tabPage2.Name = "tabPage1";
			this.tabPage2.Size = new System.Drawing.Size(312, 201);
			this.tabPage2.TabIndex = 0;


			// 
			// ralvonoControlPanel1
			// 
			this.ralvonoControlPanel1.Animation = true;
			this.ralvonoControlPanel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ralvonoControlPanel1.CaptionLine = true;
			this.ralvonoControlPanel1.Controls.Add(this.ralvonoLabel15);
			this.ralvonoControlPanel1.Controls.Add(this.ralvonoLabel14);
			this.ralvonoControlPanel1.Controls.Add(this.ralvonoLabel13);
			this.ralvonoControlPanel1.Controls.Add(this.m_TBIntensityChannel3);
			this.ralvonoControlPanel1.Controls.Add(this.m_TBIntensityChannel2);
			this.ralvonoControlPanel1.Controls.Add(this.m_TBIntensityChannel1);
			this.ralvonoControlPanel1.CornerType = ((VelmeTro.GUI.RoundedCorner)(8));
			this.ralvonoControlPanel1.ExtendedHeight = 72;
			this.ralvonoControlPanel1.Floating = false;
			this.ralvonoControlPanel1.FloatingState = false;
			this.ralvonoControlPanel1.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoControlPanel1.HelpIcon = false;
			this.ralvonoControlPanel1.RALVONOContextMenu = null;
			this.ralvonoControlPanel1.Location = new System.Drawing.Point(8, 8);
			this.ralvonoControlPanel1.MdiParent = null;
			this.ralvonoControlPanel1.Name = "ralvonoControlPanel1";
			this.ralvonoControlPanel1.Owner = null;
			this.ralvonoControlPanel1.PanelState = ((VelmeTro.GUI.ControlPanelState)(1));
			this.ralvonoControlPanel1.PanelStyle = ((VelmeTro.GUI.ControlPanelStyle)(1));
			this.ralvonoControlPanel1.ShowInTaskbar = false;
			this.ralvonoControlPanel1.Size = new System.Drawing.Size(296, 72);
			this.ralvonoControlPanel1.Steps = 3;
			this.ralvonoControlPanel1.TabIndex = 0;
			this.ralvonoControlPanel1.Text = "Mean Intensity :";
			this.ralvonoControlPanel1.TopMost = false;
			// 
			// ralvonoLabel13
			// 
			this.ralvonoLabel13.AutoSize = true;
			this.ralvonoLabel13.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ralvonoLabel13.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoLabel13.RALVONOContextMenu = null;
			this.ralvonoLabel13.Location = new System.Drawing.Point(8, 36);
			this.ralvonoLabel13.Name = "ralvonoLabel3";
			this.ralvonoLabel13.Size = new System.Drawing.Size(41, 16);
			this.ralvonoLabel13.TabIndex = 24;
			// Channel labels sit 96 px apart at x 8, 104 and 200 with their boxes 48 px to the
			// right at x 56, 152 and 248; the ROI panel repeats this grid so values of the same
			// channel line up.
			this.ralvonoLabel13.Text = "Ch1 (A) :";
			// 
			// m_TBIntensityChannel3
			// 
			this.m_TBIntensityChannel3.AutoSubmit = false;
			this.m_TBIntensityChannel3.BackColor = System.Drawing.Color.White;
			this.m_TBIntensityChannel3.Border = true;
			this.m_TBIntensityChannel3.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.m_TBIntensityChannel3.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.m_TBIntensityChannel3.Font = new System.Drawing.Font("Arial", 8F);
			this.m_TBIntensityChannel3.ForeColor = System.Drawing.Color.Black;
			this.m_TBIntensityChannel3.RALVONOContextMenu = null;
			this.m_TBIntensityChannel3.Location = new System.Drawing.Point(248, 34);
			this.m_TBIntensityChannel3.Name = "m_TBIntensityChannel3";
			this.m_TBIntensityChannel3.Size = new System.Drawing.Size(40, 20);
			this.m_TBIntensityChannel3.SubmitInterval = 2000;
			this.m_TBIntensityChannel3.TabIndex = 23;
			this.m_TBIntensityChannel3.Text = "";
			this.m_TBIntensityChannel3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// Submitted text goes to MeanValueChannel3 of the current correction node, if one
			// exists.
			this.m_TBIntensityChannel3.TextSubmitted += new System.EventHandler(this.m_TBIntensityChannel3_TextSubmitted);

			// 
			// m_TBIntensityChannel2
			// 
			this.m_TBIntensityChannel2.AutoSubmit = false;
			this.m_TBIntensityChannel2.BackColor = System.Drawing.Color.White;
			this.m_TBIntensityChannel2.Border = true;
			this.m_TBIntensityChannel2.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.m_TBIntensityChannel2.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.m_TBIntensityChannel2.Font = new System.Drawing.Font("Arial", 8F);
			this.m_TBIntensityChannel2.ForeColor = System.Drawing.Color.Black;
			this.m_TBIntensityChannel2.RALVONOContextMenu = null;
			this.m_TBIntensityChannel2.Location = new System.Drawing.Point(152, 34);
			this.m_TBIntensityChannel2.Name = "m_TBIntensityChannel2";
			this.m_TBIntensityChannel2.Size = new System.Drawing.Size(40, 20);
			this.m_TBIntensityChannel2.SubmitInterval = 2000;
			this.m_TBIntensityChannel2.TabIndex = 22;
			this.m_TBIntensityChannel2.Text = "";
			this.m_TBIntensityChannel2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.m_TBIntensityChannel2.TextSubmitted += new System.EventHandler(this.m_TBIntensityChannel2_TextSubmitted);

			// 
			// m_TBIntensityChannel1
			// 
			this.m_TBIntensityChannel1.AutoSubmit = false;
			this.m_TBIntensityChannel1.BackColor = System.Drawing.Color.White;
			this.m_TBIntensityChannel1.Border = true;
			this.m_TBIntensityChannel1.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.m_TBIntensityChannel1.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.m_TBIntensityChannel1.Font = new System.Drawing.Font("Arial", 8F);
			this.m_TBIntensityChannel1.ForeColor = System.Drawing.Color.Black;
			this.m_TBIntensityChannel1.RALVONOContextMenu = null;
			this.m_TBIntensityChannel1.Location = new System.Drawing.Point(56, 34);
			this.m_TBIntensityChannel1.Name = "m_TBIntensityChannel1";
			this.m_TBIntensityChannel1.Size = new System.Drawing.Size(40, 20);
			this.m_TBIntensityChannel1.SubmitInterval = 2000;
			this.m_TBIntensityChannel1.TabIndex = 21;
			// Initial text only; UpdateTextFields in the constructor replaces it with
			// MeanValueChannel1 of the current correction node when such a node exists.
			this.m_TBIntensityChannel1.Text = "4000";
			this.m_TBIntensityChannel1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.m_TBIntensityChannel1.TextSubmitted += new System.EventHandler(this.m_TBIntensityChannel1_TextSubmitted);

			// 
			// ralvonoLabel14
			// 
			this.ralvonoLabel14.AutoSize = true;
			this.ralvonoLabel14.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ralvonoLabel14.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoLabel14.RALVONOContextMenu = null;
			this.ralvonoLabel14.Location = new System.Drawing.Point(104, 36);
			this.ralvonoLabel14.Name = "ralvonoLabel14";
			this.ralvonoLabel14.Size = new System.Drawing.Size(41, 16);
			this.ralvonoLabel14.TabIndex = 25;
			this.ralvonoLabel14.Text = "Ch2 (B) :";
			// 
			// m_ButtonAccept
			// 
			this.m_ButtonAccept.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.m_ButtonAccept.FixAlignment = true;
			this.m_ButtonAccept.FixButtonSize = VelmeTro.GUI.ButtonSize.LargeButtonSize;
			this.m_ButtonAccept.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_ButtonAccept.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.m_ButtonAccept.RALVONOContextMenu = null;
			// Coordinates are relative to its final parent ralvonoControlPanel2, placing it at x
			// 176 to 280 and y 72 to 97, below panelDivider2 at y 60.
			this.m_ButtonAccept.Location = new System.Drawing.Point(176, 72);
			this.m_ButtonAccept.Name = "m_ButtonAccept";
			this.m_ButtonAccept.SecondTextLine = "";
			this.m_ButtonAccept.Size = new System.Drawing.Size(104, 25);
			this.m_ButtonAccept.TabIndex = 27;
			this.m_ButtonAccept.Text = "Accept";
			this.m_ButtonAccept.Valid = false;
			// Clicking copies the live ROI values into the means of the current correction mode.
			this.m_ButtonAccept.Click += new System.EventHandler(this.m_ButtonAccept_Click);

			// 
			// m_ButtonSetShadingImage
			// 
			this.m_ButtonSetShadingImage.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.m_ButtonSetShadingImage.FixAlignment = true;
			this.m_ButtonSetShadingImage.FixButtonSize = VelmeTro.GUI.ButtonSize.LargeButtonSize;
			this.m_ButtonSetShadingImage.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_ButtonSetShadingImage.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.m_ButtonSetShadingImage.RALVONOContextMenu = null;
			this.m_ButtonSetShadingImage.Location = new System.Drawing.Point(8, 100);
			this.m_ButtonSetShadingImage.Name = "m_ButtonSetShadingImage";
			this.m_ButtonSetShadingImage.SecondTextLine = "";
			this.m_ButtonSetShadingImage.Size = new System.Drawing.Size(104, 25);
			this.m_ButtonSetShadingImage.TabIndex = 27;
			this.m_ButtonSetShadingImage.Text = "Set Shading Image";
			this.m_ButtonSetShadingImage.Valid = false;
			// Clicking takes the image currently shown in the multiple viewer as shading source.
			this.m_ButtonSetShadingImage.Click += new System.EventHandler(this.m_ButtonSetShadingImage_Click);

			// 
			// m_ButtonResetShadingImage
			// 
			this.m_ButtonResetShadingImage.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.m_ButtonResetShadingImage.FixAlignment = true;
			this.m_ButtonResetShadingImage.FixButtonSize = VelmeTro.GUI.ButtonSize.LargeButtonSize;
			this.m_ButtonResetShadingImage.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_ButtonResetShadingImage.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.m_ButtonResetShadingImage.RALVONOContextMenu = null;
			this.m_ButtonResetShadingImage.Location = new System.Drawing.Point(120, 100);
			this.m_ButtonResetShadingImage.Name = "m_ButtonResetShadingImage";
			this.m_ButtonResetShadingImage.SecondTextLine = "";
			this.m_ButtonResetShadingImage.Size = new System.Drawing.Size(104, 25);
			this.m_ButtonResetShadingImage.TabIndex = 27;
			this.m_ButtonResetShadingImage.Text = "Reset";
			this.m_ButtonResetShadingImage.Valid = false;
			this.m_ButtonResetShadingImage.Click += new System.EventHandler(this.m_ButtonResetShadingImage_Click);

			//
			// ralvonoLabel15
			//
			this.ralvonoLabel15.AutoSize = true;
			this.ralvonoLabel15.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ralvonoLabel15.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoLabel15.RALVONOContextMenu = null;
			this.ralvonoLabel15.Location = new System.Drawing.Point(200, 36);
			this.ralvonoLabel15.Name = "ralvonoLabel15";
			this.ralvonoLabel15.Size = new System.Drawing.Size(40, 16);
			this.ralvonoLabel15.TabIndex = 26;
			this.ralvonoLabel15.Text = "Ch3 (C) :";


			// 
			// m_LabelShadingImage
			// 
			this.m_LabelShadingImage.AutoSize = true;
			this.m_LabelShadingImage.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.m_LabelShadingImage.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_LabelShadingImage.RALVONOContextMenu = null;
			this.m_LabelShadingImage.Location = new System.Drawing.Point(8, 36);
			this.m_LabelShadingImage.Name = "m_LabelShadingImage";
			this.m_LabelShadingImage.Size = new System.Drawing.Size(120, 16);
			this.m_LabelShadingImage.TabIndex = 26;
			this.m_LabelShadingImage.Text = "Defined Shading Image:";
			// 
			// m_LabelShadingImageName
			// 
			this.m_LabelShadingImageName.AutoSize = true;
			this.m_LabelShadingImageName.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.m_LabelShadingImageName.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_LabelShadingImageName.RALVONOContextMenu = null;
			this.m_LabelShadingImageName.Location = new System.Drawing.Point(8, 66);
			this.m_LabelShadingImageName.Name = "m_LabelShadingImageName";
			this.m_LabelShadingImageName.Size = new System.Drawing.Size(120, 16);
			this.m_LabelShadingImageName.TabIndex = 26;
			// Initial text; UpdateShadingImageName overwrites it in the constructor with the
			// quoted image name or "Not defined".
			this.m_LabelShadingImageName.Text = "This is the name";

			// 
			// ralvonoControlPanel2
			// 
			this.ralvonoControlPanel2.Animation = true;
			this.ralvonoControlPanel2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ralvonoControlPanel2.CaptionLine = true;
			this.ralvonoControlPanel2.Controls.Add(panelDivider2);
			this.ralvonoControlPanel2.Controls.Add(m_LabelROIIntensityCh3);
			this.ralvonoControlPanel2.Controls.Add(m_LabelROIIntensityCh2);
			this.ralvonoControlPanel2.Controls.Add(m_LabelROIIntensityCh1);
			this.ralvonoControlPanel2.Controls.Add(this.ralvonoLabel16);
			this.ralvonoControlPanel2.Controls.Add(this.ralvonoLabel11);
			this.ralvonoControlPanel2.Controls.Add(this.ralvonoLabel12);
			// Added after ralvonoFrameLabel1 has already added it, so this panel is the button's
			// final parent.
			this.ralvonoControlPanel2.Controls.Add(this.m_ButtonAccept);
			this.ralvonoControlPanel2.CornerType = ((VelmeTro.GUI.RoundedCorner)(8));
			// ExtendedHeight and Size height are both 104, leaving room below the Accept button,
			// which ends at y 97.
			this.ralvonoControlPanel2.ExtendedHeight = 104;
			this.ralvonoControlPanel2.Floating = false;
			this.ralvonoControlPanel2.FloatingState = false;
			this.ralvonoControlPanel2.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoControlPanel2.HelpIcon = false;
			this.ralvonoControlPanel2.RALVONOContextMenu = null;
			this.ralvonoControlPanel2.Location = new System.Drawing.Point(8, 88);
			this.ralvonoControlPanel2.MdiParent = null;
			this.ralvonoControlPanel2.Name = "ralvonoControlPanel2";
			this.ralvonoControlPanel2.Owner = null;
			this.ralvonoControlPanel2.PanelState = ((VelmeTro.GUI.ControlPanelState)(1));
			this.ralvonoControlPanel2.PanelStyle = ((VelmeTro.GUI.ControlPanelStyle)(1));
			this.ralvonoControlPanel2.ShowInTaskbar = false;
			this.ralvonoControlPanel2.Size = new System.Drawing.Size(296, 104);
			this.ralvonoControlPanel2.Steps = 3;
			this.ralvonoControlPanel2.TabIndex = 1;
			this.ralvonoControlPanel2.Text = "ROI Intensity :";
			this.ralvonoControlPanel2.TopMost = false;
			// 
			// ralvonoLabel16
			// 
			this.ralvonoLabel16.AutoSize = true;
			this.ralvonoLabel16.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ralvonoLabel16.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoLabel16.RALVONOContextMenu = null;
			this.ralvonoLabel16.Location = new System.Drawing.Point(200, 36);
			this.ralvonoLabel16.Name = "ralvonoLabel16";
			this.ralvonoLabel16.Size = new System.Drawing.Size(40, 16);
			this.ralvonoLabel16.TabIndex = 26;
			this.ralvonoLabel16.Text = "Ch3 (C) :";
			// 
			// ralvonoLabel11
			// 
			this.ralvonoLabel11.AutoSize = true;
			this.ralvonoLabel11.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ralvonoLabel11.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 8.249999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ralvonoLabel11.RALVONOContextMenu = null;
			this.ralvonoLabel11.Location = new System.Drawing.Point(104, 36);
			this.ralvonoLabel11.Name = "ralvonoLabel11";
			this.ralvonoLabel11.Size = new System.Drawing.Size(42, 17);
			this.ralvonoLabel11.TabIndex = 25;
			this.ralvonoLabel11.Text = "Ch2 (B) :";
			// 
			// ralvonoLabel12
			// 
			this.ralvonoLabel12.AutoSize = true;
			this.ralvonoLabel12.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ralvonoLabel12.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoLabel12.RALVONOContextMenu = null;
			this.ralvonoLabel12.Location = new System.Drawing.Point(8, 36);
			this.ralvonoLabel12.Name = "ralvonoLabel12";
			this.ralvonoLabel12.Size = new System.Drawing.Size(41, 16);
			this.ralvonoLabel12.TabIndex = 24;
			this.ralvonoLabel12.Text = "Ch1 (A) :";
			
			// 
			// panelDivider1
			// 
			this.panelDivider1.BackColor = System.Drawing.Color.Black;
			// Initial position only; CheckRadioButton and OnCorrectionModeChanged move it
			// vertically to 8 px below a mode button, keeping x 50 and the 190 x 1 size.
			this.panelDivider1.Location = new System.Drawing.Point(50, 104);
			this.panelDivider1.Name = "panelDivider1";
			this.panelDivider1.Size = new System.Drawing.Size(190, 1);
			this.panelDivider1.TabIndex = 34;
			// 
			// m_LabelROIIntensityCh1
			// 
			this.m_LabelROIIntensityCh1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.m_LabelROIIntensityCh1.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_LabelROIIntensityCh1.RALVONOContextMenu = null;
			this.m_LabelROIIntensityCh1.Location = new System.Drawing.Point(56, 34);
			this.m_LabelROIIntensityCh1.Name = "m_LabelROIIntensityCh1";
			this.m_LabelROIIntensityCh1.Size = new System.Drawing.Size(40, 20);
			this.m_LabelROIIntensityCh1.TabIndex = 27;
			this.m_LabelROIIntensityCh1.Text = "255";
			this.m_LabelROIIntensityCh1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// m_LabelROIIntensityCh2
			//
			this.m_LabelROIIntensityCh2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.m_LabelROIIntensityCh2.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_LabelROIIntensityCh2.RALVONOContextMenu = null;
			this.m_LabelROIIntensityCh2.Location = new System.Drawing.Point(152, 34);
			this.m_LabelROIIntensityCh2.Name = "m_LabelROIIntensityCh2";
			this.m_LabelROIIntensityCh2.Size = new System.Drawing.Size(40, 20);
			this.m_LabelROIIntensityCh2.TabIndex = 28;
			this.m_LabelROIIntensityCh2.Text = "255";
			this.m_LabelROIIntensityCh2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// m_LabelROIIntensityCh3
			//
			this.m_LabelROIIntensityCh3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.m_LabelROIIntensityCh3.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_LabelROIIntensityCh3.RALVONOContextMenu = null;
			this.m_LabelROIIntensityCh3.Location = new System.Drawing.Point(248, 34);
			this.m_LabelROIIntensityCh3.Name = "m_LabelROIIntensityCh3";
			this.m_LabelROIIntensityCh3.Size = new System.Drawing.Size(40, 20);
			this.m_LabelROIIntensityCh3.TabIndex = 29;
			this.m_LabelROIIntensityCh3.Text = "255";
			this.m_LabelROIIntensityCh3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// panelDivider2
			//
			this.panelDivider2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)));
			// Separates the ROI values (y 34 to 54) from the Accept button at y 72 inside the ROI
			// panel.
			this.panelDivider2.Location = new System.Drawing.Point(12, 60);
			this.panelDivider2.Name = "panelDivider2";
			this.panelDivider2.Size = new System.Drawing.Size(272, 1);
			this.panelDivider2.TabIndex = 35;


			// 
			// panelDivider3
			// 
			this.panelDivider3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)));
			// Separates the factor boxes (y 35 to 55) from the Load, Save and checkbox row at y 74
			// inside the factor panel.
			this.panelDivider3.Location = new System.Drawing.Point(12, 65);
			this.panelDivider3.Name = "panelDivider3";
			this.panelDivider3.Size = new System.Drawing.Size(456, 1);
			this.panelDivider3.TabIndex = 35;

			// 
			// panelDivider4
			// 
			this.panelDivider4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)));
			// Runs almost the full frame width at y 265, just below ralvonoTabControl1, which ends
			// at 32 + 224 = 256, and above the calculate button at y 290.
			this.panelDivider4.Location = new System.Drawing.Point(12, 265);
			this.panelDivider4.Name = "panelDivider4";
			this.panelDivider4.Size = new System.Drawing.Size(550, 1);
			this.panelDivider4.TabIndex = 34;


			// 
			// ralvonoTabControl3
			//
			this.ralvonoTabControl3.Controls.Add(this.tabPage3);
			this.ralvonoTabControl3.AdditionalButton = false;

			this.ralvonoTabControl3.EnableAdditionalButton = true;
			this.ralvonoTabControl3.Font = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 8F, System.Drawing.FontStyle.Bold);
			this.ralvonoTabControl3.ItemSize = new System.Drawing.Size(501, 15);
			this.ralvonoTabControl3.RALVONOContextMenu = null;
			// Placed below the calculate button (y 290 to 315) and the arrows (y 284 to 332),
			// ending at 342 + 136 = 478 inside the 500 px frame.
			this.ralvonoTabControl3.Location = new System.Drawing.Point(35, 342);

			this.ralvonoTabControl3.Name = "ralvonoTabControl3";
			this.ralvonoTabControl3.SelectedIndex = 0;
			this.ralvonoTabControl3.Size = new System.Drawing.Size(504, 136);
			this.ralvonoTabControl3.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.ralvonoTabControl3.TabIndex = 33;

			// 
			// tabPage3
			// 
			this.tabPage3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)));
			this.tabPage3.Controls.Add(this.ralvonoControlPanel3);
			this.tabPage3.Location = new System.Drawing.Point(4, 19);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(496, 117);
			this.tabPage3.TabIndex = 0;

			// 
			// ralvonoControlPanel3
			// 
			this.ralvonoControlPanel3.Animation = true;
			this.ralvonoControlPanel3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ralvonoControlPanel3.CaptionLine = true;
			// Holds the four factor labels and boxes above panelDivider3 and the Load, Save and
			// file checkbox row below it.
			this.ralvonoControlPanel3.Controls.Add(this.ralvonoLabel10);
			this.ralvonoControlPanel3.Controls.Add(this.m_TBDelta);
			this.ralvonoControlPanel3.Controls.Add(this.ralvonoLabel9);
			this.ralvonoControlPanel3.Controls.Add(this.m_TBGamma);
			this.ralvonoControlPanel3.Controls.Add(this.ralvonoLabel8);
			this.ralvonoControlPanel3.Controls.Add(this.m_TBBeta);
			this.ralvonoControlPanel3.Controls.Add(this.ralvonoLabel7);
			this.ralvonoControlPanel3.Controls.Add(this.m_TBAlpha);
			this.ralvonoControlPanel3.Controls.Add(panelDivider3);
			this.ralvonoControlPanel3.Controls.Add(m_ButtonLoad);
			this.ralvonoControlPanel3.Controls.Add(m_ButtonSave);
			this.ralvonoControlPanel3.Controls.Add(this.m_CheckBoxFromFile);
			this.ralvonoControlPanel3.CornerType = ((VelmeTro.GUI.RoundedCorner)(8));
			this.ralvonoControlPanel3.ExtendedHeight = 72;
			this.ralvonoControlPanel3.Floating = false;
			this.ralvonoControlPanel3.FloatingState = false;
			this.ralvonoControlPanel3.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoControlPanel3.HelpIcon = false;
			this.ralvonoControlPanel3.RALVONOContextMenu = null;
			this.ralvonoControlPanel3.Location = new System.Drawing.Point(8, 0);
			this.ralvonoControlPanel3.MdiParent = null;
			this.ralvonoControlPanel3.Name = "ralvonoControlPanel3";
			this.ralvonoControlPanel3.Owner = null;
			this.ralvonoControlPanel3.PanelState = ((VelmeTro.GUI.ControlPanelState)(1));
			this.ralvonoControlPanel3.PanelStyle = ((VelmeTro.GUI.ControlPanelStyle)(1));
			this.ralvonoControlPanel3.ShowInTaskbar = false;
			this.ralvonoControlPanel3.Size = new System.Drawing.Size(480, 106);
			this.ralvonoControlPanel3.Steps = 3;
			this.ralvonoControlPanel3.TabIndex = 0;
			// Initial caption only; OnUpdateObserver replaces it with the selected collection's
			// name, or a no-selection text, whenever the viewer input changes.
			this.ralvonoControlPanel3.Text = "Correction factors :";
			this.ralvonoControlPanel3.TopMost = false;

			// 
			// m_ButtonCalculate
			// 
			this.m_ButtonCalculate.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.m_ButtonCalculate.FixAlignment = true;
			this.m_ButtonCalculate.FixButtonSize = VelmeTro.GUI.ButtonSize.LargeButtonSize50x150;
			this.m_ButtonCalculate.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_ButtonCalculate.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.m_ButtonCalculate.RALVONOContextMenu = null;
			// Centred between arrowControl2 at x 70 and arrowControl3 at x 464; clicking turns the
			// stored means of all four modes into the factors.
			this.m_ButtonCalculate.Location = new System.Drawing.Point(212, 290);
			this.m_ButtonCalculate.Name = "m_ButtonCalculate";
			this.m_ButtonCalculate.SecondTextLine = "";
			this.m_ButtonCalculate.Size = new System.Drawing.Size(150, 25);
			this.m_ButtonCalculate.TabIndex = 27;
			this.m_ButtonCalculate.Text = "Calculate factors";
			this.m_ButtonCalculate.Valid = false;
			this.m_ButtonCalculate.Click += new System.EventHandler(this.m_ButtonCalculate_Click);

			// 
			// m_ButtonLoad
			// 
			this.m_ButtonLoad.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.m_ButtonLoad.FixAlignment = true;
			this.m_ButtonLoad.FixButtonSize = VelmeTro.GUI.ButtonSize.LargeButtonSize;
			this.m_ButtonLoad.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_ButtonLoad.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.m_ButtonLoad.RALVONOContextMenu = null;
			this.m_ButtonLoad.Location = new System.Drawing.Point(10, 74);
			this.m_ButtonLoad.Name = "m_ButtonLoad";
			this.m_ButtonLoad.SecondTextLine = "";
			this.m_ButtonLoad.Size = new System.Drawing.Size(104, 25);
			this.m_ButtonLoad.TabIndex = 27;
			this.m_ButtonLoad.Text = "Load";
			this.m_ButtonLoad.Valid = false;
			this.m_ButtonLoad.Click += new System.EventHandler(this.m_ButtonLoad_Click);

			// 
			// m_ButtonSave
			// 
			this.m_ButtonSave.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.m_ButtonSave.FixAlignment = true;
			this.m_ButtonSave.FixButtonSize = VelmeTro.GUI.ButtonSize.LargeButtonSize;
			this.m_ButtonSave.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_ButtonSave.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.m_ButtonSave.RALVONOContextMenu = null;
			this.m_ButtonSave.Location = new System.Drawing.Point(160, 74);
			this.m_ButtonSave.Name = "m_ButtonSave";
			this.m_ButtonSave.SecondTextLine = "";
			this.m_ButtonSave.Size = new System.Drawing.Size(104, 25);
			this.m_ButtonSave.TabIndex = 27;
			this.m_ButtonSave.Text = "Save";
			this.m_ButtonSave.Valid = false;
			this.m_ButtonSave.Click += new System.EventHandler(this.m_ButtonSave_Click);
			
			// 
			// m_CheckBoxFromFile
			// 
			this.m_CheckBoxFromFile.Name = "m_CheckBoxFromFile";
			this.m_CheckBoxFromFile.Width = 130;
			// Reads m_ButtonSave.Right, so the save button must be positioned and sized first;
			// with x 160 and width 104 the checkbox starts at 264 + 30 = 294.
			this.m_CheckBoxFromFile.Location = new System.Drawing.Point(m_ButtonSave.Right+30, 74);
			this.m_CheckBoxFromFile.Checked = false;
			this.m_CheckBoxFromFile.Text = "Load/Save from File";

			// 
			// arrowControl2
			// 
			this.arrowControl2.Direction = ArrowDirection.Bottom;
			// Both arrows point down from the measurement area towards the factor tab at y 342,
			// flanking the calculate button.
			this.arrowControl2.Location = new System.Drawing.Point(70, 284);
			this.arrowControl2.Name = "arrowControl2";
			this.arrowControl2.Offset = 12;
			this.arrowControl2.Size = new System.Drawing.Size(40, 48);
			this.arrowControl2.TabIndex = 15;
			this.arrowControl2.Text = "arrowControl2";
			// 
			// arrowControl3
			// 
			this.arrowControl3.Direction = ArrowDirection.Bottom;
			this.arrowControl3.Location = new System.Drawing.Point(464, 284);
			this.arrowControl3.Name = "arrowControl3";
			this.arrowControl3.Offset = 12;
			this.arrowControl3.Size = new System.Drawing.Size(40, 48);
			this.arrowControl3.TabIndex = 15;
			this.arrowControl3.Text = "arrowControl3";
		}



		/// <summary>
		/// Builds the experiment tree inside ContainerTreeView. The tree is added first so it has
		/// its parent, then inset 8 px left and 4 px top with 16 px taken off width and height; the
		/// all-side anchor keeps these margins when the container later resizes.
		/// </summary>
		protected void CreateExperimentTree()
		{
			this.ModuleExperimentTree = new ModuleExperimentTree();
			this.ContainerTreeView.Controls.Add(this.ModuleExperimentTree);

			this.ModuleExperimentTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.ModuleExperimentTree.Location = new System.Drawing.Point(8, 4);
			this.ModuleExperimentTree.Size = new System.Drawing.Size(ContainerTreeView.Width - 16,ContainerTreeView.Height - 16);
		}

		/// <summary>
		/// Fills the bottom panel with the scan button module, copying the page's background
		/// colour; the constructor calls it after InitComponents so the bottom panel is already
		/// configured.
		/// </summary>
		protected void CreateScanButtons()
		{
			m_ModuleScanButtons = new ModuleScanButtons(false);
			this.m_ModuleScanButtons.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_ModuleScanButtons.BackColor = this.BackColor;
			this.m_ModuleScanButtons.Visible = true;
			this.m_PanelBottom.Controls.Add(this.m_ModuleScanButtons);		
		}
		// -------------------Window Designer generated code-------------------

		private void CheckRadioButton(LMSRadioButton Btn)
		{
			// if the tag of the radio button is of type enum EFRET_SE_CorrectionMode
			if(Btn.Tag is EFRET_SE_CorrectionMode)
			{
				EFRET_SE_CorrectionMode Mode = (EFRET_SE_CorrectionMode) Btn.Tag;
				// True only for the button whose Tag equals the mode stored in
				// CurrentCorrectionMode.
				bool HasToBeChecked = (Mode == FRETSESubjectNode.Instance.CurrentCorrectionMode.Get());

				// the radiobutton does not show the current enum
				// => the radiobutton has to be updated
				if (HasToBeChecked != Btn.Checked)
				{
					// Checked is written only when it differs, so buttons already in the right
					// state raise no CheckedChanged. A newly checked button runs
					// OnCorrectionModeChanged, which stores the same mode again and calls
					// m_Observer.Update.
					Btn.Checked = HasToBeChecked;
					// The divider moves for every button whose state this method changes, checked
					// or unchecked, so after UpdateRadioButtons it ends 8 px under the last such
					// button in call order.
					panelDivider1.Location = new System.Drawing.Point(panelDivider1.Location.X, Btn.Bottom + 8);
				}
			}
		}

		/// <summary>
		/// Runs CheckRadioButton for the four mode buttons in a fixed order, AcceptorBackground
		/// first and DonorSignal last; called at construction and whenever CurrentCorrectionMode
		/// changes.
		/// </summary>
		private void UpdateRadioButtons()
		{
			CheckRadioButton(m_RBAcceptorBackground);
			CheckRadioButton(m_RBAcceptorSignal);
			CheckRadioButton(m_RBDonorBackground);
			CheckRadioButton(m_RBDonorSignal);
		}

		private void UpdateTabControl()
		{
			EFRET_SE_CorrectionMode Mode = FRETSESubjectNode.Instance.CurrentCorrectionMode.Get();
		}

		// updates the text boxes marked with m_TBXXXX
		private void UpdateTextFields()
		{
			// update the correction factors
			double Value = (double)FRETSESubjectNode.Instance.FactorAlpha.Get();
			// Value holds Alpha here and is reused below for channel 1 of the means and ROI
			// values; Beta and Gamma are likewise reused for channels 2 and 3.
			double Beta  = (double)FRETSESubjectNode.Instance.FactorBeta.Get();
			double Gamma = (double)FRETSESubjectNode.Instance.FactorGamma.Get();
			double Delta = (double)FRETSESubjectNode.Instance.FactorDelta.Get();
			// Rounding to four decimals affects only the displayed text, not the stored factors:
			// 1.666666 becomes "1.6667". ToString uses the current culture, the same culture
			// ReadTextBox parses with when a box is submitted.
			Value = System.Math.Round(Value, 4);
			Beta  = System.Math.Round(Beta,  4);
			Gamma = System.Math.Round(Gamma, 4); 
			Delta = System.Math.Round(Delta, 4);
			m_TBAlpha.Text = Value.ToString();
			m_TBBeta .Text = Beta .ToString();
			m_TBGamma.Text = Gamma.ToString();
			m_TBDelta.Text = Delta.ToString();

			// Without a current correction node the method stops after the factors, so the mean
			// boxes and the ROI labels keep whatever text they had.
			FRET_SE_CorrectionSubjectNode Coeff = FRETSESubjectNode.Instance.GetCurrentCorrectionSubjectNode();
			if(Coeff == null)
				return;
			
			// update the mean intensity values
			Value = (double)Coeff.MeanValueChannel1.Get();
			Beta  = (double)Coeff.MeanValueChannel2.Get();
			Gamma = (double)Coeff.MeanValueChannel3.Get();
			// Means are shown unrounded, unlike the factors above.
			m_TBIntensityChannel1.Text = Value.ToString();
			m_TBIntensityChannel2.Text = Beta.ToString();
			m_TBIntensityChannel3.Text = Gamma.ToString();

			// update ROI Values
			Value = (double)FRETSESubjectNode.Instance.ROIValueChannel1.Get();
			Beta  = (double)FRETSESubjectNode.Instance.ROIValueChannel2.Get();
			Gamma = (double)FRETSESubjectNode.Instance.ROIValueChannel3.Get();
			// ROI values are also shown unrounded and are displayed only when a current correction
			// node exists.
			m_LabelROIIntensityCh1.Text = Value.ToString();
			m_LabelROIIntensityCh2.Text = Beta .ToString();
			m_LabelROIIntensityCh3.Text = Gamma.ToString();
		}

		/// <summary>
		/// Shows the image stored in SourceShadingImageId, wrapped in double quotes, or "Not
		/// defined" in quotes when DataManager returns no image for that ID.
		/// </summary>
		private void UpdateShadingImageName()
		{
			int ImageID = FRETSESubjectNode.Instance.SourceShadingImageId.Get();
			DMImage image = DataManager.RetrieveImage( ImageID );

			string ImageName = "Not defined";
			if( image != null )
				ImageName = image.Name;

			m_LabelShadingImageName.Text = "\"" + ImageName + "\"";
		}

		// a radio button has been checked
		private void OnCorrectionModeChanged(object sender, EventArgs e)
		{
			// Shared by all four mode buttons; a sender that is not an LMSRadioButton is ignored.
			LMSRadioButton Btn = sender as LMSRadioButton;
			if( Btn == null )
				return;

			// if the radio button is not checked  => do nothing
			if( Btn.Checked == false )
				return;

			// extract the tag of the radiobutton
			EFRET_SE_CorrectionMode Mode = (EFRET_SE_CorrectionMode) Btn.Tag;

			// store the enum in the subject node
			FRETSESubjectNode.Instance.CurrentCorrectionMode.Set( Mode );

			// cause an update
			m_Observer.Update();

			// update the tabcontrols
			UpdateTabControl();

			// Moves the divider 8 px below the chosen button; AcceptorBackground at y 192 with
			// height 23 gives y 223.
			panelDivider1.Location = new System.Drawing.Point(panelDivider1.Location.X, Btn.Bottom + 8);
		}
		
		/// <summary>
		/// Takes the image currently shown in the multiple viewer as shading source.
		/// OnUpdateObserver refreshes the label only on ShadingImageMatrixId changes, so the label
		/// is refreshed here directly after the update.
		/// </summary>
		private void m_ButtonSetShadingImage_Click(object sender, EventArgs e)
		{
			// Store the ID of the current image of the multiple viewer
			FRETSESubjectNode.Instance.SourceShadingImageId.Set( MultipleViewerSubjectNode.Instance.CurrentImageID.Get() );

			// cause an update
			m_Observer.Update();
			UpdateShadingImageName();
		}

		/// <summary>
		/// Clears the stored shading source ID and refreshes the label, which then shows "Not
		/// defined" whenever DataManager finds no image for the stored ID.
		/// </summary>
		private void m_ButtonResetShadingImage_Click(object sender, EventArgs e)
		{
			// Reset the shading image ID to 0
			FRETSESubjectNode.Instance.SourceShadingImageId.Set( 0 );

			// cause an update
			m_Observer.Update();
			UpdateShadingImageName();
		}

		/// <summary>
		/// Copies the three live ROI values into the means of the correction node for the current
		/// mode, so one measurement per mode builds up the twelve inputs of
		/// m_ButtonCalculate_Click. If no current node exists, the first Set throws, the catch
		/// traces it and no mean changes.
		/// </summary>
		private void m_ButtonAccept_Click(object sender, EventArgs e)
		{
			try
			{
				FRET_SE_CorrectionSubjectNode Coeff = FRETSESubjectNode.Instance.GetCurrentCorrectionSubjectNode();
				double Value = (double)FRETSESubjectNode.Instance.ROIValueChannel1.Get();
				double Val2  = (double)FRETSESubjectNode.Instance.ROIValueChannel2.Get();
				double Val3  = (double)FRETSESubjectNode.Instance.ROIValueChannel3.Get();
				Coeff.MeanValueChannel1.Set( Value );
				Coeff.MeanValueChannel2.Set( Val2 );
				Coeff.MeanValueChannel3.Set( Val3 );
			
				// cause an update
				m_Observer.Update();
				// UpdateTextFields is called directly as well, so the mean boxes show the copied
				// values right away.
				UpdateTextFields();
			}
			catch (Exception Ex)
			{
				DebugTracer dt = new DebugTracer();
				dt.Write(Ex);
				dt.Trace();
			}
		}
		
		/// <summary>
		/// Parses the box text into Result with the current culture; empty text gives 0. On a parse
		/// error the exception is traced, the user is told to enter valid numbers and the box is
		/// reset to Result, which still holds the caller's value because double.Parse threw before
		/// assigning.
		/// </summary>
		private void ReadTextBox( RALVONOTextBox TB, ref double Result )
		{
			try
			{
				if( TB.Text.Length > 0 )
					Result = double.Parse( TB.Text );
				else
					Result = 0;
			}
			catch (Exception Ex)
			{
				DebugTracer dt = new DebugTracer();
				dt.Write(Ex);
				dt.Trace();
				RALVONOMessageBox.Show( "Please enter valid numbers" );
				TB.Text = Result.ToString();
			}
		}

		/// <summary>
		/// Common path for the seven editable boxes: start from the entry's current value, let
		/// ReadTextBox replace it with the parsed text, write it back and notify observers. After a
		/// parse error the old value is simply written again, e.g. entry 0.5 and invalid text leave
		/// 0.5 stored and shown.
		/// </summary>
		private void On_TextSubmitted(RALVONOTextBox TextBox, ITSubjectEntry<double> Entry)
		{
			double Value = (double) Entry.Get();
			ReadTextBox( TextBox, ref Value );
			Entry.Set( Value );

			// update all other components
			m_Observer.Update();
		}

		/// <summary>
		/// Edits go to the current mode's node; with no current correction node the submitted text
		/// is not stored anywhere.
		/// </summary>
		private void m_TBIntensityChannel1_TextSubmitted(object sender, System.EventArgs e)
		{
			FRET_SE_CorrectionSubjectNode Node = FRETSESubjectNode.Instance.GetCurrentCorrectionSubjectNode();
			if( Node == null )
				return;
			On_TextSubmitted(m_TBIntensityChannel1, Node.MeanValueChannel1);
		}

		/// <summary>
		/// Same as channel 1, writing MeanValueChannel2 of the current correction node.
		/// </summary>
		private void m_TBIntensityChannel2_TextSubmitted(object sender, System.EventArgs e)
		{
			FRET_SE_CorrectionSubjectNode Node = FRETSESubjectNode.Instance.GetCurrentCorrectionSubjectNode();
			if( Node == null )
				return;
			On_TextSubmitted(m_TBIntensityChannel2, Node.MeanValueChannel2);
		}

		/// <summary>
		/// Same as channel 1, writing MeanValueChannel3 of the current correction node.
		/// </summary>
		private void m_TBIntensityChannel3_TextSubmitted(object sender, System.EventArgs e)
		{
			FRET_SE_CorrectionSubjectNode Node = FRETSESubjectNode.Instance.GetCurrentCorrectionSubjectNode();
			if( Node == null )
				return;
			On_TextSubmitted(m_TBIntensityChannel3, Node.MeanValueChannel3);
		}

		/// <summary>
		/// Derives the four factors from the means stored for the four correction modes. Each
		/// signal has its background subtracted per channel, then Beta = IccDn / DeltaDonor, Alpha
		/// = DeltaAcceptor / IccAd, Gamma = IccNa / IccAd and Delta = DeltaAcceptor / IccNa.
		/// </summary>
		private void m_ButtonCalculate_Click(object sender, System.EventArgs e)
		{
			FRETSESubjectNode Node = FRETSESubjectNode.Instance;

			// Each factor keeps 0 when its denominator below is zero.
			double Alpha = 0;
			double Beta  = 0;
			double Gamma = 0;
			double Delta = 0;

			// Reads all twelve means, three channels for each of the four correction nodes,
			// regardless of which mode is currently selected.
			double DonorSignalCh1      = (double)Node.CorrectionDonorSignal.MeanValueChannel1.Get();
			double DonorSignalCh2      = (double)Node.CorrectionDonorSignal.MeanValueChannel2.Get();
			double DonorSignalCh3      = (double)Node.CorrectionDonorSignal.MeanValueChannel3.Get();
			double DonorBackgroundCh1  = (double)Node.CorrectionDonorBK.MeanValueChannel1.Get();
			double DonorBackgroundCh2  = (double)Node.CorrectionDonorBK.MeanValueChannel2.Get();
			double DonorBackgroundCh3  = (double)Node.CorrectionDonorBK.MeanValueChannel3.Get();

			double AcceptorSignalCh1     = (double)Node.CorrectionAcceptorSignal.MeanValueChannel1.Get();
			double AcceptorSignalCh2     = (double)Node.CorrectionAcceptorSignal.MeanValueChannel2.Get();
			double AcceptorSignalCh3     = (double)Node.CorrectionAcceptorSignal.MeanValueChannel3.Get();
			double AcceptorBackgroundCh1 = (double)Node.CorrectionAcceptorBK.MeanValueChannel1.Get();
			double AcceptorBackgroundCh2 = (double)Node.CorrectionAcceptorBK.MeanValueChannel2.Get();
			double AcceptorBackgroundCh3 = (double)Node.CorrectionAcceptorBK.MeanValueChannel3.Get();

			// subtract the offset
			double DeltaDonor    = DonorSignalCh1 - DonorBackgroundCh1;
			// Example: donor signal 1000 and 400 on channels 1 and 2 with background 100 and 40
			// gives DeltaDonor 900 and IccDn 360; acceptor signal 500, 300 and 1000 with
			// background 50, 30 and 100 gives DeltaAcceptor 450, IccNa 270 and IccAd 900.
			double DeltaAcceptor = AcceptorSignalCh1 - AcceptorBackgroundCh1;
			double IccDn         = DonorSignalCh2 - DonorBackgroundCh2;
			double IccNa         = AcceptorSignalCh2 - AcceptorBackgroundCh2;
			double IccDd         = DonorSignalCh3 - DonorBackgroundCh3;
			double IccAd         = AcceptorSignalCh3 - AcceptorBackgroundCh3;

			// Only the donor differences are clamped at zero; DeltaAcceptor, IccNa and IccAd keep
			// negative values, so an acceptor background above its signal can give negative Alpha,
			// Gamma or Delta.
			DeltaDonor = System.Math.Max( DeltaDonor, 0 );
			IccDn      = System.Math.Max( IccDn,      0 );
			IccDd      = System.Math.Max( IccDd,      0 );

			// With the example numbers Alpha = 450 / 900 = 0.5 and Gamma = 270 / 900 = 0.3. The
			// exact comparison with 0 only prevents division by zero; very small denominators
			// still give very large factors.
			if(IccAd != 0)
			{
				Alpha = DeltaAcceptor / IccAd;
				Gamma = IccNa / IccAd;
			}

			// Delta = 450 / 270 = 1.666…, shown as 1.6667 by UpdateTextFields.
			if(IccNa != 0)
			{
				Delta = DeltaAcceptor / IccNa;
			}


			// A donor signal at or below its background was clamped to 0 above and so leaves Beta
			// at 0; in the example Beta = 360 / 900 = 0.4.
			if(DeltaDonor != 0)
			{
				Beta = IccDn / DeltaDonor;
			}

			// All four factors are stored even when some stayed 0, replacing any values loaded or
			// typed before.
			FRETSESubjectNode.Instance.FactorAlpha.Set( Alpha );
			FRETSESubjectNode.Instance.FactorBeta .Set( Beta );
			FRETSESubjectNode.Instance.FactorGamma.Set( Gamma );
			FRETSESubjectNode.Instance.FactorDelta.Set( Delta );
			
			// cause an update
			UpdateTextFields();
			m_Observer.Update();
		}

		/// <summary>
		/// Returns the element selected in the experiment tree when it is a collection or an
		/// experiment, otherwise its direct parent if that is one, otherwise null. IDs below 2
		/// return null without asking DataManager, and only one parent level is checked.
		/// </summary>
		private TaldeVel.DMObject GetCurrentCollection()
		{
			int ExpID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();

			// return null, when the element id is no valid experiment element ID
			if( ExpID < 2 )
				return null;

			DMObject ColObj = DataManager.GetElement( ExpID );

			bool IsValid = false;
			// what type is the element ?
			IsValid |= ColObj is DMCollection;
			IsValid |= ColObj is DMExperiment;

			if( IsValid == false )
			{
				// is there a parent element
				ColObj = ColObj.GetParentElement();

				// IsValid is still false here, so these tests decide on the parent alone; a parent
				// of another type makes the method return null.
				IsValid |= ColObj is DMCollection;
				IsValid |= ColObj is DMExperiment;
			}

			if( IsValid == false )
				ColObj = null;

			return ColObj;
		}

		/// <summary>
		/// Loads the four factors into FRETSESubjectNode, either from the FRET_SEAttachment of the
		/// selected collection or, with the checkbox set, from the Calibration element of an .fsc
		/// file. Exceptions from either branch are caught and traced, so a failing load shows no
		/// message to the user.
		/// </summary>
		private void m_ButtonLoad_Click(object sender, System.EventArgs e)
		{
			try
			{
				if( m_CheckBoxFromFile.Checked == false)
				{
					DMObject ColObj = GetCurrentCollection();
					// Att is filled by GetAttachment and its four values replace the current
					// factors. With no selected collection ColObj is null, GetAttachment throws
					// and the outer catch traces it, so no factor changes.
					FRET_SEAttachment Att = new FRET_SEAttachment();
					ColObj.GetAttachment( Att );
					FRETSESubjectNode.Instance.FactorAlpha.Set( Att.Alpha );
					FRETSESubjectNode.Instance.FactorBeta .Set( Att.Beta );
					FRETSESubjectNode.Instance.FactorGamma.Set( Att.Gamma );
					FRETSESubjectNode.Instance.FactorDelta.Set( Att.Delta );
					// SubjectManager.Update runs once, after all four factors have been set.
					SubjectManager.Update();
				}
				else
				{
					OpenFileDialog theDialog	= new OpenFileDialog();
					theDialog.CheckPathExists	= true;
					theDialog.FilterIndex		= 1;
					theDialog.RestoreDirectory	= true;
					// The dialog opens in the FRET SE user data folder and lists only .fsc files.
					theDialog.InitialDirectory  = AppEnvironment.GetFRETSEUserDataPath();
					theDialog.Filter			= "FRETSE Coefficients(*.fsc)|*.fsc;";

					try
					{
						if(theDialog.ShowDialog()==DialogResult.OK)
						{
							string filename =theDialog.FileName;
							
							if (m_XMLHandler.LoadDocument(filename)==true)
							{
								// Looks for the Calibration element directly under the root that
								// Save writes. A missing element or attribute throws inside this
								// try; factors set before the failing one keep their new values,
								// e.g. a file without Gamma updates Alpha and Beta only, and
								// SubjectManager.Update is skipped.
								XmlNode node = m_XMLHandler.Document.SelectSingleNode("/" + m_XMLHandler.RootName + "/Calibration");
								// Parsing uses FRET_SEAttachment.DefaultCultureInfo, the same
								// culture Save formats with, so the decimal format agrees between
								// writing and reading.
								FRETSESubjectNode.Instance.FactorAlpha.Set(double.Parse(node.Attributes["Alpha"].Value, FRET_SEAttachment.DefaultCultureInfo));
								FRETSESubjectNode.Instance.FactorBeta .Set(double.Parse(node.Attributes["Beta"].Value, FRET_SEAttachment.DefaultCultureInfo));
								FRETSESubjectNode.Instance.FactorGamma.Set(double.Parse(node.Attributes["Gamma"].Value, FRET_SEAttachment.DefaultCultureInfo));
								FRETSESubjectNode.Instance.FactorDelta.Set(double.Parse(node.Attributes["Delta"].Value, FRET_SEAttachment.DefaultCultureInfo));
								SubjectManager.Update();
							}
						}
					}
					catch (Exception Ex)
					{
						DebugSystem.Trace(Ex.ToString());
						Console.WriteLine("Exception :" + Ex.Message);
					}
				}
			}
			catch (Exception Ex)
			{
				DebugTracer dt = new DebugTracer();
				dt.Write(Ex);
				dt.Trace();
			}
		}

		/// <summary>
		/// Writes the current factors either into the selected collection's FRET_SEAttachment or
		/// into a new .fsc file, depending on the checkbox.
		/// </summary>
		private void m_ButtonSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				if( m_CheckBoxFromFile.Checked == false)
				{
					DMObject ColObj = GetCurrentCollection();
					FRET_SEAttachment Att = new FRET_SEAttachment();
					// && binds tighter than ||, so the test below reads (all four stored values 0)
					// || (user answers Yes); by short-circuiting the question is asked only when
					// at least one stored value is non-zero, and answering No writes nothing.
					ColObj.GetAttachment( Att );

					// nothing has had been set yet
					// or the user wants to overwrite the existing values
					if( (Att.Alpha == 0) &&
						(Att.Beta == 0) &&
						(Att.Gamma == 0) && 
						(Att.Delta == 0) ||
						DialogResult.Yes == RALVONOMessageBox.Show("Overwrite existing values?","Save calibration factors",MessageBoxButtons.YesNo, MessageBoxIcon.Question) )
					{
						// The factors are copied from the subject node into the attachment and
						// written back to the collection only after that check passes.
						Att.Alpha = (double)FRETSESubjectNode.Instance.FactorAlpha.Get();
						Att.Beta  = (double)FRETSESubjectNode.Instance.FactorBeta .Get();
						Att.Gamma = (double)FRETSESubjectNode.Instance.FactorGamma.Get();
						Att.Delta = (double)FRETSESubjectNode.Instance.FactorDelta.Get();
						ColObj.SetAttachment(Att, true);
					}
				}
				else
				{
					// The file branch writes whatever the subject node holds, with no check for
					// zero factors.
					SaveFileDialog theDialog	= new SaveFileDialog();
					theDialog.CheckPathExists	= true;
					theDialog.InitialDirectory  = AppEnvironment.GetFRETSEUserDataPath();
					theDialog.OverwritePrompt	= true;
					theDialog.Filter			= "FRETSE Coefficients(*.fsc)|*.fsc;";

					try
					{
						if(theDialog.ShowDialog()==DialogResult.OK)
						{
							// A new document is created for each save, and this method appends one
							// Calibration element with the four factors under its root.
							m_XMLHandler.FileType = ".fsc";
							string filename =theDialog.FileName;
							m_XMLHandler.CreateNewDocument(filename);

							// create the new element
							XmlElement NewFRETSECalibration = m_XMLHandler.Document.CreateElement("Calibration");
							// Values are formatted with FRET_SEAttachment.DefaultCultureInfo so
							// that Load, which parses with the same culture, reads them back.
							NewFRETSECalibration.SetAttribute("Alpha", ((double)FRETSESubjectNode.Instance.FactorAlpha.Get()).ToString(FRET_SEAttachment.DefaultCultureInfo));
							NewFRETSECalibration.SetAttribute("Beta", ((double)FRETSESubjectNode.Instance.FactorBeta.Get()).ToString(FRET_SEAttachment.DefaultCultureInfo));
							NewFRETSECalibration.SetAttribute("Gamma", ((double)FRETSESubjectNode.Instance.FactorGamma.Get()).ToString(FRET_SEAttachment.DefaultCultureInfo));
							NewFRETSECalibration.SetAttribute("Delta", ((double)FRETSESubjectNode.Instance.FactorDelta.Get()).ToString(FRET_SEAttachment.DefaultCultureInfo));
							// append it to the document
							m_XMLHandler.Document.DocumentElement.AppendChild(NewFRETSECalibration);

							// The file is written only after the element has been appended; any
							// exception in this block is traced and printed to the console without
							// a message to the user.
							m_XMLHandler.SaveToDisk();
						}
					}
					catch (Exception Ex)
					{
						DebugSystem.Trace(Ex.ToString());
						Console.WriteLine("Exception :" + Ex.Message);
					}
				}
			}
			catch (Exception Ex)
			{
				DebugTracer dt = new DebugTracer();
				dt.Write(Ex);
				dt.Trace();
			}
		}

		/// <summary>
		/// Each factor box writes straight into its factor entry; unlike the intensity boxes, no
		/// current correction node is needed.
		/// </summary>
		private void m_TBAlpha_TextSubmitted(object sender, System.EventArgs e)
		{
			On_TextSubmitted( m_TBAlpha, FRETSESubjectNode.Instance.FactorAlpha );
		}

		private void m_TBBeta_TextSubmitted(object sender, System.EventArgs e)
		{
			// Same path as Alpha, writing FactorBeta.
			On_TextSubmitted( m_TBBeta,  FRETSESubjectNode.Instance.FactorBeta );
		}

		private void m_TBGamma_TextSubmitted(object sender, System.EventArgs e)
		{
			// Same path as Alpha, writing FactorGamma.
			On_TextSubmitted( m_TBGamma, FRETSESubjectNode.Instance.FactorGamma );
		}
		
		private void m_TBDelta_TextSubmitted(object sender, System.EventArgs e)
		{
			// Same path as Alpha, writing FactorDelta.
			On_TextSubmitted( m_TBDelta, FRETSESubjectNode.Instance.FactorDelta );
		}

	}
}
