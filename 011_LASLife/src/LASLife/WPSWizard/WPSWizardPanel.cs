using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using VelmeTro.ApplicationWizard;

using BRABETIX;
using ResLibrary;
using GUISubject;
using HWServerConnection;
using SoftwarePatterns;
using LASLife.Modules;
using System.Xml;

namespace LASLife.WPSWizard
{
	/// <summary>
	/// The WPSWizardPanel class is a Panel with a RALVONOWizardControl. The Wizard is
	/// used for the step-by-step excecution of the WPS (well plate screening) macro.
	/// The wizard concept is like an installation dialog for a software application.
	/// It consists of several pages (dialog pages) each with a well defined start- 
	/// end point. Additionally there is an optional overview page where the user
	/// can navigate to all the available pages.
	/// </summary>
	public class WPSWizardPanel : System.Windows.Forms.Panel
	{
		private IObserver m_Observer							= null;		//!< the observer for listening to the subject change events.
		private RALVONOWizardControl m_Wizard						= null;		//!< instance of the RALVONOWizardControl class that encapsulates the wizard functionality.
		private PageWPSDefinePattern m_PageWPSDefinePattern		= null;		//!< the page Define Pattern which defines the pattern to be optimized/recorded
		private PageWPSAlign m_PageWPSAlign						= null;		//!< the page Align which define the aligneent of the referance marks used by the pattern
		private PageWPSFocusMap	m_PageWPSFocusMap				= null;		//!< the page Foucus Map which define the z plane of interest for each point of the optimized pattern
		private WPSData m_WPS = new WPSData();

		private bool _disposed; // To detect redundant dispose calls

		/// <summary>
		/// Default Constructor: initializes the panel and creates the 
		/// wizard pages.
		/// </summary>
		public WPSWizardPanel()
		{
			// Registrations happen before InitializeComponent, so an update that arrives this
			// early would find m_Wizard still null.
			m_Observer = SoftwarePatterns.SubjectManager.CreateObserver("WPSWizardPanel");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.WellPlateScreening.CurrentStep);
			m_Observer.Register(GUISubjectNode.Instance.DisableFormCreated);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.WellPlateScreening.CanDoStepAlign);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.WellPlateScreening.CanDoStepIdentifyZLevel);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.WellPlateScreening.CanDoStepAcquire);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.WellPlateScreening.CanDoStepPostProcess);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.CanDoChangeOnIdleOrPrepare);			
			
			InitializeComponent();

			BackColor = System.Drawing.Color.WhiteSmoke;

			// Set the Wizardcontrol size
			Screen[] screens = Screen.AllScreens;			
			// The wizard is sized only when at least one screen is reported; otherwise it keeps
			// the size set in InitializeComponent.
			if (screens.Length > 0)
			{						 
				SetChildPanelSize();
			}

			m_Wizard.Title = "Well Plate Acquisition";
			m_Wizard.WizardClosing += new CancelEventHandler(Wizard_WizardClosing);
			m_Wizard.StepChanging += new CancelEventHandler(m_Wizard_StepChanging);

			AddPages();
			m_Wizard.EnableAllSteps(true);

			m_Wizard.OverViewPageTitle = "Well Plate Acquisition";
			m_Wizard.OverViewPageDescription = null;
			// This overrides the size set by SetChildPanelSize with the full panel width and the
			// same 110 pixel reduction of the height.
			m_Wizard.OverViewPageSize = new Size(Width, this.Height - 110);

			m_WPS.SlideEditor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			// Runs after AddPages, because ShowStep finds pages by their step titles.
			InitStep();
		}

		protected override void Dispose(bool disposing)
		{
			if( !_disposed )
			{
				// Any exception is traced and swallowed. A throw part way through skips the rest
				// of the cleanup, including base.Dispose. _disposed is still set, so the cleanup
				// is never retried.
				try
				{
					(ModuleScanButtons.Instance as Control).Parent = null;						
					m_Wizard.WizardClosing -= new CancelEventHandler(Wizard_WizardClosing);
					m_Wizard.StepChanging -= new CancelEventHandler(m_Wizard_StepChanging);
																												
					m_Wizard.Dispose();

					// The slide editor is disposed only while the observer is still set, and both
					// are handled in the same pass.
					if(m_Observer!= null)
					{
						m_WPS.SlideEditor.Dispose();
						m_Observer.Dispose();
						m_Observer = null;
					}

					m_WPS.Dispose();
					m_WPS = null;
				
					base.Dispose( disposing );
				}
				catch(Exception ex)
				{
					DebugTracer dt = new SoftwarePatterns.DebugTracer();
					dt.Write(ex);
					dt.Trace();

				}
				finally
				{
					// Do Not De-Reference Disposed objects.
					_disposed = true; 
				}
			}
		}
		/// <summary>
		/// Initialize all the components
		/// </summary>
		private void InitializeComponent() 
		{
			ResourceManager resources = new System.Resources.ResourceManager(typeof(WPSWizardPanel));
			this.m_Wizard = new VelmeTro.ApplicationWizard.RALVONOWizardControl();
			this.SuspendLayout();
			// 
			// wizardWPS
			// 
			this.m_Wizard.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.m_Wizard.Animation = true;
			this.m_Wizard.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.m_Wizard.CaptionLine = true;
			this.m_Wizard.CornerType = VelmeTro.GUI.RoundedCorner.All;
			this.m_Wizard.ExtendedHeight = 650;
			this.m_Wizard.FirstStep = "";
			this.m_Wizard.Floating = false;
			this.m_Wizard.FloatingState = false;
			this.m_Wizard.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.m_Wizard.HelpIcon = false;
			this.m_Wizard.RALVONOContextMenu = null;
			this.m_Wizard.Location = new System.Drawing.Point(0, 0);
			this.m_Wizard.MdiParent = null;
			this.m_Wizard.Name = "m_Wizard";
			this.m_Wizard.OverViewPageDescription = "Shows the sequence of steps that will be performed";
			this.m_Wizard.OverViewPageSize = new System.Drawing.Size(816, 712);
			this.m_Wizard.OverViewPageTitle = "m_Wizard Overview";
			this.m_Wizard.Owner = null;
			this.m_Wizard.PanelState = VelmeTro.GUI.ControlPanelState.Closed;
			this.m_Wizard.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Standard;
			this.m_Wizard.ShowInTaskbar = false;
			this.m_Wizard.Size = new System.Drawing.Size(830, 650);
			this.m_Wizard.Steps = 3;
			this.m_Wizard.TabIndex = 0;
			this.m_Wizard.Text = "m_Wizard";
			this.m_Wizard.Title = "m_Wizard Title";
			this.m_Wizard.TopMost = false;
			// 
			// WPSWizardPanel
			// 
			this.ClientSize = new System.Drawing.Size(830, 650);
			this.Controls.Add(this.m_Wizard);
			this.Name = "WPSWizard";
			this.Text = "";
			this.Controls.SetChildIndex(this.m_Wizard, 0);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Add all the wizard pages to the wizard in the desired order
		/// </summary>
		private void AddPages()
		{
			AddPageDefinePattern();
			AddPageAlign();
			AddPageFocusMap();
			AddPageAcquire();
			AddPagePostProcess();
		}
		private void AddPageDefinePattern()
		{			
			m_PageWPSDefinePattern = new PageWPSDefinePattern(m_WPS);
			m_PageWPSDefinePattern.StepTitle = "Define Pattern";
			m_PageWPSDefinePattern.OverviewTitle = m_PageWPSDefinePattern.StepTitle;
			m_PageWPSDefinePattern.Title = m_PageWPSDefinePattern.StepTitle;
			string description = "Select a slide template from the list.\nDeactivate elements without specimen by selecting them with the mouse in the slide editor and clicking the button \"Deactivate Elements\".";
			m_PageWPSDefinePattern.OverviewDescription = description;
			m_PageWPSDefinePattern.Description = description;
			// StepNumber ties the page to the server's step enum. NextStep must equal the
			// StepTitle of the following page.
			m_PageWPSDefinePattern.StepNumber = (int)EWellPlateScreening_Step.eWellPlateScreening_StepDefineScanPattern;
			m_PageWPSDefinePattern.NextStep = "Align";
			m_PageWPSDefinePattern.Dock = DockStyle.Fill;
			m_PageWPSDefinePattern.OverviewImage = ResObj.Instance.GetBitmap("FRAP_Step4");

			m_Wizard.AddPage(m_PageWPSDefinePattern);
		}
		private void AddPageAlign()
		{
			// Align page
			m_PageWPSAlign = new PageWPSAlign(m_WPS);
			m_PageWPSAlign.StepTitle = "Align";
			m_PageWPSAlign.Title = m_PageWPSAlign.StepTitle;
			m_PageWPSAlign.OverviewTitle = m_PageWPSAlign.StepTitle;
			string description = "Move the stage to the selected element, focus and click \"Read Position\". In all other corners just focus without xy-alignment. Select XYZ position for the first well only and check XY for the other corner positions. In case of problems adjust the distance in the template using \"Define Pattern\". Adjust z for each position carefully, because this defines the starting points of the focus map.";
			m_PageWPSAlign.OverviewDescription = description;
			m_PageWPSAlign.Description = description;
			m_PageWPSAlign.StepNumber = (int)EWellPlateScreening_Step.eWellPlateScreening_StepAlign;
			m_PageWPSAlign.NextStep = "Focus Map";
			m_PageWPSAlign.Dock = DockStyle.Fill;
			m_PageWPSAlign.OverviewImage = ResObj.Instance.GetBitmap("FRAP_Step4");

			m_Wizard.AddPage(m_PageWPSAlign);
		}
		private void AddPageFocusMap()
		{
			// Focus Map
			m_PageWPSFocusMap = new PageWPSFocusMap(m_WPS);
			m_PageWPSFocusMap.StepTitle = "Focus Map";
			m_PageWPSFocusMap.Title = m_PageWPSFocusMap.StepTitle;
			m_PageWPSFocusMap.OverviewTitle = m_PageWPSFocusMap.StepTitle;
			string description = "Input the increment of elements to be measured and click \"Record\". The missing elements will be interpolated.\r\nIf necessary set additional interpolation points by selecting them with the mouse and clicking the button \"Read z-Level\".";
			m_PageWPSFocusMap.OverviewDescription = description;
			m_PageWPSFocusMap.Description = description;
			m_PageWPSFocusMap.StepNumber = (int)EWellPlateScreening_Step.eWellPlateScreening_StepIdentifyZLevel;
			m_PageWPSFocusMap.NextStep = "Acquire";
			m_PageWPSFocusMap.Dock = DockStyle.Fill;
			m_PageWPSFocusMap.OverviewImage = ResObj.Instance.GetBitmap("FRAP_Step4");

			m_Wizard.AddPage(m_PageWPSFocusMap);
		}
		private void AddPageAcquire()
		{
			// Acquire
			PageWPSAcquire pageAcquire = new PageWPSAcquire(m_WPS);
			pageAcquire.StepTitle = "Acquire";
			pageAcquire.OverviewTitle = "Acquire";
			pageAcquire.OverviewDescription = "Acquire";
			pageAcquire.Title = "Acquire";
			pageAcquire.Description = null;
			pageAcquire.StepNumber = (int)EWellPlateScreening_Step.eWellPlateScreening_StepAcquire;
			pageAcquire.NextStep = "Post-Process";
			pageAcquire.Dock = DockStyle.Fill;
			pageAcquire.OverviewImage = ResObj.Instance.GetBitmap("FRAP_Step4");
			pageAcquire.Tag = EWellPlateScreening_Step.eWellPlateScreening_StepAcquire;
			// The acquire page calls back here before a scan, so the field definition is refreshed
			// at that point too, not only on a step change.
			pageAcquire.BeforeScanStart = new PageWPSAcquire.BeforeScanStartDelegate(ModuleScanButtons_BeforeScanStart);
			m_Wizard.AddPage(pageAcquire);

		}
		/// <summary>
		/// Runs right before a scan starts, so the server gets the fields as they are active at
		/// that moment.
		/// </summary>
		private void ModuleScanButtons_BeforeScanStart(object sender, EventArgs e)
		{
			SetExperimentDefinition();
		}

		private void AddPagePostProcess()
		{
			// The post-process page is the only one built without the shared WPSData.
			PageWPSPostProcess pagePostProcess = new PageWPSPostProcess();
			pagePostProcess.StepTitle = "Post-Process";
			pagePostProcess.OverviewTitle = "Post-Process";
			pagePostProcess.OverviewDescription = "Post-Process";
			pagePostProcess.Title = "Post-Process";
			pagePostProcess.Description = null;
			pagePostProcess.StepNumber = (int)EWellPlateScreening_Step.eWellPlateScreening_StepPostProcess;
			pagePostProcess.NextStep = "Close";
			pagePostProcess.Dock = DockStyle.Fill;
			pagePostProcess.OverviewImage = ResObj.Instance.GetBitmap("FRAP_Step4");
			m_Wizard.AddPage(pagePostProcess);
		}

		/// <summary>
		/// This method is called when the observer received an update message.
		/// The structure of the observer is based on the respective GUI subject.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnUpdateObserver(object sender, EventArgs e)
		{	
			// Bring to front if dialog is opened
			if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.DisableFormCreated) && 
				GUISubjectNode.Instance.DisableFormCreated.Get())
			{
				this.BringToFront();
			}

			// Navigate to the appropriate wizard page depending on the processing states of WPS
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.WellPlateScreening.CurrentStep))
			{
				// The server's step value is cast straight to the enum. Unknown values end on the
				// Overview page through GetStepName.
				EWellPlateScreening_Step eWPSStep = (EWellPlateScreening_Step)ServerStateNode_Root.Instance.Acquire.WellPlateScreening.CurrentStep.Value;
				ShowStep(eWPSStep);
			}
			
			// If anything else changes, check if the current page is still changeable
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.CanDoChangeOnIdleOrPrepare))
			{
				EnableDisableStepsScanDependend();
			}
			// When CanDoChangeOnIdleOrPrepare and a step flag change in the same update, the steps
			// are re-evaluated twice. The result is the same both times.
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.WellPlateScreening.CanDoStepAlign)||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.WellPlateScreening.CanDoStepAcquire)||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.WellPlateScreening.CanDoStepIdentifyZLevel)||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.WellPlateScreening.CanDoStepPostProcess))
			{
				EnableDisableStepsScanDependend();
			}
		
		}

		/// <summary>
		/// Resize the child control
		/// </summary>
		private void SetChildPanelSize()
		{
			Rectangle rect = new Rectangle(ClientRectangle.Location, ClientSize);
			// Inflate with negative values shrinks each side, so the width loses 20 and the height
			// loses 50. An 830x650 client area gives an 810x600 wizard and an 810x490 overview
			// page.
			rect.Inflate(-10, -25);

			m_Wizard.Location = new Point(5,5);
			m_Wizard.Size = new Size(rect.Width, rect.Height);

			m_Wizard.OverViewPageSize = new Size(rect.Width, rect.Height - 110);
		}

		/// <summary>
		/// calls ShowStep -> navigates to the appropriate wizard page
		/// </summary>
		private void InitStep()
		{
			try
			{
				// Exceptions are only traced, so the panel is still built when the server state
				// cannot be read or cast.
				EWellPlateScreening_Step eWPSStep = (EWellPlateScreening_Step)ServerStateNode_Root.Instance.Acquire.WellPlateScreening.CurrentStep.Value;
				ShowStep(eWPSStep);
			}
			catch(Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
			}
		}

		private XmlDocument MatrixesXMLExperiment()
		{
			XmlDocument experiment = new XmlDocument();
			XmlElement pattern = experiment.CreateElement("Pattern");
			experiment.AppendChild(pattern);

			XmlElement matrix = null;
			Matrix submatrix = null;
			// Reset makes every call walk the whole pattern from the first position, whatever an
			// earlier walk left behind.
			m_WPS.MeanderCounter.Reset();
			do
			{
				// After Reset the counter has to report SubMatrixChanged on its first position.
				// Otherwise matrix and submatrix are still null when they are used below.
				if (m_WPS.MeanderCounter.SubMatrixChanged)
				{
					matrix = experiment.CreateElement("Matrix");
					pattern.AppendChild(matrix);

					submatrix = m_WPS.SlideEditor.Matrices[m_WPS.MeanderCounter.MatrixRow, m_WPS.MeanderCounter.MatrixCol];
				}
				// Inactive elements get no Field node. A Matrix element is still written even if
				// none of its fields are active.
				if (submatrix.Elements[m_WPS.MeanderCounter.ElementRow, m_WPS.MeanderCounter.ElementCol].Active)
				{
					XmlElement field = experiment.CreateElement("Field");
					// Packs the four indices into one integer, one byte each: matrix row << 24,
					// matrix column << 16, element row << 8, element column. For example, matrix
					// (1,2) and element (3,4) give 16777216 + 131072 + 768 + 4 = 16909060. Each
					// index must stay within 0..255, or it spills into the byte above it.
					field.SetAttribute("ID", ((m_WPS.MeanderCounter.MatrixRow << 24) + (m_WPS.MeanderCounter.MatrixCol << 16) + (m_WPS.MeanderCounter.ElementRow << 8) + m_WPS.MeanderCounter.ElementCol).ToString());
					matrix.AppendChild(field);
				}
			}
			while (m_WPS.MeanderCounter.Increment());
			return experiment;
		}

		/// <summary>
		/// overridden onResize-method (is called when the panel is resized)
		/// </summary>
		/// <param name="e">reference to the event argument</param>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);			

			//Adjust the Child-Controll
			SetChildPanelSize();
		}

		/// <summary>
		/// This method is set to handle the OnWizardClose event.
		/// </summary>
		/// <param name="sender">the object that signalled the event</param>
		/// <param name="e">reference to the event arguments</param>
		private void Wizard_WizardClosing(object sender, CancelEventArgs e)
		{
			// The main frame is re-enabled and the list of unavailable modules is cleared. Update
			// publishes both before the server is told to leave well plate screening.
			GUISubjectNode.Instance.DisableMainFrame.Value = false;
			GUISubjectNode.Instance.NotAvailableModules.Set(new ArrayList());
			SubjectManager.Update();

			ServerCommands.Exit_WellPlateScreening();			
		}

		
		/// <summary>
		/// This method is set to handle the StepChanging event.
		/// The current wizard step is validated and the new step is
		/// sent to the server.
		/// </summary>
		/// <param name="sender">the object that signalled the event</param>
		/// <param name="e">reference to the event arguments</param>
		private void m_Wizard_StepChanging(object sender, CancelEventArgs e)
		{
			VelmeTro.ApplicationWizard.CancelStepChangeMessageArgs changeMessage = e as VelmeTro.ApplicationWizard.CancelStepChangeMessageArgs;

			CommandChangeWizardStep cmd = new Command_ATL_WellPlateScreening_ActivateDefinitionStep();
			// A wizard step index is the enum value plus one, so the 1-based wizard index is
			// shifted back before the cast. The same offset is used for NextStepIndex below.
			switch((EWellPlateScreening_Step)(changeMessage.CurrentStepIndex - 1))
			{
				case EWellPlateScreening_Step.eWellPlateScreening_StepDefineScanPattern:
					if (!m_PageWPSDefinePattern.IsPatternSelected)
					{
						VelmeTro.GUI.RALVONOMessageBox.Show("No pattern selected");
						e.Cancel = true;
						return;
					}
					if (m_PageWPSDefinePattern.ValidateDiameterOfInterest())
					{
						// Set the diameter for this well depended scan
						ServerStateNode_Root.Instance.Acquire.WellPlateScreening.DiameterOfInterest.Value = (double)m_PageWPSDefinePattern.Diameter / 1000000.0;
					}
					else
					{
						// A failed validation cancels the change without a message box here.
						e.Cancel = true;
						return;
					}
					break;

				case EWellPlateScreening_Step.eWellPlateScreening_StepAlign:
					// Veto relocation if all 4 corners have not been read yet.
					if (m_WPS.CornersRead < 4 && (changeMessage.NextStepIndex-1) != 1)
					{
						VelmeTro.GUI.RALVONOMessageBox.Show("All 4 corner fields must be read to complete the alignment.");
						e.Cancel = true;
						return;
					}
					break;
			}
			switch((EWellPlateScreening_Step)(changeMessage.NextStepIndex-1))
			{
				case EWellPlateScreening_Step.eWellPlateScreening_StepDefineScanPattern:
					break;
				case EWellPlateScreening_Step.eWellPlateScreening_StepAcquire:
					// Prepare fields to be scanned (also to do a isWPSExperimentConfirmed in the Server - lastGoodCondition)
					SetExperimentDefinition();
					break;
			}

			// The server receives the enum value of the target step, not the wizard's 1-based
			// index. Any veto above returns before this, so a cancelled change sends nothing.
			cmd.Step = changeMessage.NextStepIndex - 1;
			cmd.Do();
		}

		private void SetExperimentDefinition()
		{
			// BlockID comes from the current ATL block. The cast requires CurrentBlock to be a
			// ServerStateNode_ATL_BlockInfo.
			new Command_ATL_WellPlateScreening_SetDefinitionMatrix()
			{
				Definition = MatrixesXMLExperiment(),
				BlockID = ((ServerStateNode_ATL_BlockInfo)ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock).BlockID.Value,
			}.Do();
		}

		private void LocateSlideMultiEditor(int nYOffset)
		{
			m_WPS.SlideEditor.Left = 15;
			m_WPS.SlideEditor.Width = m_WPS.SlideEditor.Parent.Width - 30;
			m_WPS.SlideEditor.Top = 15 + nYOffset;
			m_WPS.SlideEditor.Height = m_WPS.SlideEditor.Parent.Height - m_WPS.SlideEditor.Top - 15;
		}

		/// <summary>
		/// show the page of the wizard corresponding to the step in the macro
		/// </summary>
		/// <param name="eStep">the step of the mircro to be shown</param>
		private void ShowStep(EWellPlateScreening_Step eStep)
		{		
			string name = GetStepName(eStep);
			// The step is shown first. Its neighbours are then enabled from the server flags
			// alone, without the idle-or-prepare condition.
			m_Wizard.ShowStep(name);	

			// Enable Step Align
			m_Wizard.EnableStep("Align", ServerStateNode_Root.Instance.Acquire.WellPlateScreening.CanDoStepAlign.Value);
				
			// Enable Step Identify ZLevel
			m_Wizard.EnableStep("Focus Map", ServerStateNode_Root.Instance.Acquire.WellPlateScreening.CanDoStepIdentifyZLevel.Value);

			// Enable Step Acquire
			m_Wizard.EnableStep("Acquire", ServerStateNode_Root.Instance.Acquire.WellPlateScreening.CanDoStepAcquire.Value);

			// Enable Step Post-Process
			m_Wizard.EnableStep("Post-Process", ServerStateNode_Root.Instance.Acquire.WellPlateScreening.CanDoStepPostProcess.Value);

		}

		/// <summary>
		/// disables all steps which need preparation step to be done
		/// </summary>
		private void EnableDisableStepsScanDependend()
		{
			// True means changes are allowed in idle or prepare state. When it is false, every
			// step is disabled, whatever the per-step server flags say.
			bool bScanning = ServerStateNode_Root.Instance.Acquire.CanDoChangeOnIdleOrPrepare.Value;

			// Enable Step Overview
			m_Wizard.EnableStep("Overview", bScanning);

			// Enable Step Define Pattern
			m_Wizard.EnableStep("Define Pattern", bScanning);

			// Enable Step Align
			m_Wizard.EnableStep("Align", (ServerStateNode_Root.Instance.Acquire.WellPlateScreening.CanDoStepAlign.Value && bScanning));

			// Enable Step Identify ZLevel
			m_Wizard.EnableStep("Focus Map", (ServerStateNode_Root.Instance.Acquire.WellPlateScreening.CanDoStepIdentifyZLevel.Value && bScanning));

			// Enable Step Acquire
			m_Wizard.EnableStep("Acquire", (ServerStateNode_Root.Instance.Acquire.WellPlateScreening.CanDoStepAcquire.Value && bScanning));

			// Enable Step Post-Process
			m_Wizard.EnableStep("Post-Process", (ServerStateNode_Root.Instance.Acquire.WellPlateScreening.CanDoStepPostProcess.Value && bScanning));

		}

		/// <summary>
		/// The returned names must match the StepTitle of each page exactly, since the wizard looks
		/// pages up by name. Any unlisted value maps to Overview.
		/// </summary>
		private string GetStepName(EWellPlateScreening_Step eStep)
		{
			string stepName = "";
			switch(eStep)
			{
				case EWellPlateScreening_Step.eWellPlateScreening_StepOverview:
					stepName = "Overview";	
					break;
				case EWellPlateScreening_Step.eWellPlateScreening_StepDefineScanPattern:
					stepName = "Define Pattern";	
					break;
				case EWellPlateScreening_Step.eWellPlateScreening_StepAlign:
					stepName = "Align";
					break;
				case EWellPlateScreening_Step.eWellPlateScreening_StepIdentifyZLevel:
					stepName = "Focus Map";
					break;
				case EWellPlateScreening_Step.eWellPlateScreening_StepAcquire:
					stepName = "Acquire";
					break;
				case EWellPlateScreening_Step.eWellPlateScreening_StepPostProcess:
					stepName = "Post-Process";
					break;
				default:
					stepName = "Overview";
					break;
			}
			return stepName;
		}
	}
}
