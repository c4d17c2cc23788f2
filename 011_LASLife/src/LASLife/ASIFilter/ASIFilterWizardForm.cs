/*
 * Hosts a two-step wizard for setting up and calibrating an ASI filter wheel, in a form sized to
 * nearly fill the first screen. The caller's filter-position subject is handed to the calibration
 * page and registered with an observer, together with the DisableFormCreated flag; when that flag
 * changes to true, the form brings itself to the front. Pixel-shift calibration is switched on for
 * the hardware server when the form is constructed and switched off again in Dispose. While the
 * wizard is open, ModuleAcquisitionModeWF is listed as not available. Closing the wizard clears
 * that list and the main-frame disable flag, pushes the change through SubjectManager, and then
 * closes the form.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using VelmeTro.GUI;
using VelmeTro.ApplicationWizard;
using SoftwarePatterns;
using GUISubject;


namespace LASLife.ASIFilter
{
	public class ASIFilterWizardForm : VelmeTro.GUI.LMSForm 
	{
		/// <summary>
		/// Raises UpdateEvent into OnUpdateObserver for the registered subjects; it is disposed in
		/// Dispose.
		/// </summary>
		IObserver	m_Observer;

		/// <summary>
		/// Shared with PageASIFilterCalibration and registered with the observer, so both see the
		/// same filter position.
		/// </summary>
		protected ITSubjectEntry<int> m_CurrentFilterPos;

		private RALVONOWizardControl m_Wizard;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ASIFilterWizardForm( ITSubjectEntry<int> CurrentFilterPos ) {

			m_CurrentFilterPos = CurrentFilterPos;

			// The handler is attached before the subjects are registered, so it is in place before
			// any change is reported.
			m_Observer = SubjectManager.CreateObserver( "ASIFilterWizardForm" );
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register( GUISubjectNode.Instance.DisableFormCreated );
			m_Observer.Register( m_CurrentFilterPos );

			( new HWServerConnection.CommandSettings_EnablePixelShiftCalibration() { Enable = true } ).Do();

			// InitializeComponent creates m_Wizard, so the sizing and wizard setup below must come
			// after this call.
			InitializeComponent();
			BackColor = System.Drawing.Color.WhiteSmoke;

			// Sizes the form to the first screen minus 10 px on every side. For example, bounds of
			// 1920x1080 give 1900x1060 at (5,5). If no screen is reported, the designer size of
			// 830x650 is kept.
			Screen[] screens = Screen.AllScreens;
			if( screens.Length > 0 ) {

				Rectangle screenRect = screens[0].Bounds;
				
				Location = new System.Drawing.Point( 5, 5 );
				screenRect.Inflate( -10, -10 );

				this.Size = new System.Drawing.Size( screenRect.Width, screenRect.Height );
				m_Wizard.Size = this.Size;
			}

			m_Wizard.Title = "ASI-Filter Wheel";
			m_Wizard.WizardClosing += new CancelEventHandler(this.Wizard_WizardClosing);
			m_Wizard.StepChanging += new CancelEventHandler(this.m_Wizard_StepChanging);

			// Pages are added after sizing because each page takes its height from this.Height.
			AddPages();
			m_Wizard.EnableAllSteps(true);

			m_Wizard.OverViewPageTitle="ASI-Filter Wheel";
			m_Wizard.OverViewPageDescription="Fluorescence Recovery After Photobleaching: Bleach selected regions with high laser intensity and observe the recovery of fluorescence";
			
			// The overview page is 110 px shorter than the form, e.g. 950 px for a 1060 px form.
			m_Wizard.OverViewPageSize = new Size( this.Width, this.Height - 110);

			ShowInTaskbar = true;
			
			TopMost = false;

			InitStep();
			
			// Wizard_WizardClosing resets this list to an empty ArrayList.
			ArrayList modules = new ArrayList();
			modules.Add("ModuleAcquisitionModeWF");

			GUISubjectNode.Instance.NotAvailableModules.Set(modules);

			m_Observer.Update();
		}
		
		/// <summary>
		/// The observer is disposed and the disable command is sent whether or not disposing is
		/// true. Only the designer components depend on the flag.
		/// </summary>
		protected override void Dispose( bool disposing ) 
		{
			if( m_Observer != null ) 
			{
				m_Observer.Dispose();
			}

			if( disposing ) 
			{
				if( components != null )
				{
					components.Dispose();
				}
			}

			( new HWServerConnection.CommandSettings_EnablePixelShiftCalibration() { Enable = false } ).Do();

			base.Dispose( disposing );
		}


		/// <summary>
		/// Only a change to DisableFormCreated is acted on, and only when its new value is true.
		/// </summary>
		void OnUpdateObserver( object sender, EventArgs e ) {
			if( m_Observer.HasEntryChanged( GUISubjectNode.Instance.DisableFormCreated ) ) {
				if( GUISubjectNode.Instance.DisableFormCreated.Get() == true )
					this.BringToFront();
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ASIFilterWizardForm));
			this.m_Wizard = new VelmeTro.ApplicationWizard.RALVONOWizardControl();
			this.SuspendLayout();
			// 
			// MinimizeBtnBox
			// 
			this.MinimizeBtnBox.Location = new System.Drawing.Point(775, 5);
			this.MinimizeBtnBox.Name = "MinimizeBtnBox";
			// 
			// MaximizeBtnBox
			// 
			this.MaximizeBtnBox.Location = new System.Drawing.Point(792, 5);
			this.MaximizeBtnBox.Name = "MaximizeBtnBox";
			// 
			// CloseBtnBox
			// 
			this.CloseBtnBox.Location = new System.Drawing.Point(809, 5);
			this.CloseBtnBox.Name = "CloseBtnBox";
			// 
			// m_Wizard
			// 
			this.m_Wizard.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.m_Wizard.Animation = true;
			this.m_Wizard.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.m_Wizard.CaptionLine = true;
			this.m_Wizard.CornerType = VelmeTro.GUI.RoundedCorner.Normal;
			this.m_Wizard.ExtendedHeight = 650;
			this.m_Wizard.FirstStep = "";
			this.m_Wizard.Floating = false;
			this.m_Wizard.FloatingState = false;
			this.m_Wizard.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.m_Wizard.HelpIcon = false;
			this.m_Wizard.LMSContextMenu = null;
			this.m_Wizard.Location = new System.Drawing.Point(0, 0);
			this.m_Wizard.MdiParent = null;
			this.m_Wizard.Name = "m_Wizard";
			this.m_Wizard.OverViewPageDescription = "Shows the sequence of steps that will be performed";
			this.m_Wizard.OverViewPageSize = new System.Drawing.Size(816, 712);
			this.m_Wizard.OverViewPageTitle = "m_Wizard Overview";
			this.m_Wizard.Owner = null;
			this.m_Wizard.PanelState = VelmeTro.GUI.ControlPanelState.Normal;
			this.m_Wizard.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Normal;
			this.m_Wizard.ShowInTaskbar = false;
			this.m_Wizard.Size = new System.Drawing.Size(830, 650);
			this.m_Wizard.Steps = 3;
			this.m_Wizard.TabIndex = 0;
			this.m_Wizard.Text = "m_Wizard";
			this.m_Wizard.Title = "m_Wizard Title";
			this.m_Wizard.TopMost = false;
			// 
			// ASIFilterWizardForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(830, 650);
			this.CloseButton = false;
			this.Controls.Add(this.m_Wizard);
			this.DrawCaptionLine = false;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeButton = false;
			this.MinimizeButton = false;
			this.Name = "ASIFilterWizardForm";
			this.Resizeable = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "";
			this.Controls.SetChildIndex(this.m_Wizard, 0);
			this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
			this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
			this.Controls.SetChildIndex(this.CloseBtnBox, 0);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Repeats the constructor's sizing at load time. It then sends the disabler form back if
		/// one exists, otherwise the main frame, so that this form ends up on top.
		/// </summary>
		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			
			Screen[] screens = Screen.AllScreens;
			if( screens.Length > 0 ) 
			{
				Rectangle screenRect = screens[0].Bounds;
				
				Location = new System.Drawing.Point( 5, 5 );
				screenRect.Inflate( -10, -10 );
				
				this.Size = new System.Drawing.Size( screenRect.Width, screenRect.Height );
				m_Wizard.Size = this.Size;
			}

			
			if(LASAF.Forms.FormDisabler.Instance != null) {
				LASAF.Forms.FormDisabler.Instance.SendToBack();
			} else {
				MainFrame.Instance.SendToBack();
			}
			this.BringToFront();

		}

		/// <summary>
		/// Setup is added before calibration, which gives it step 1 in the wizard.
		/// </summary>
		private void AddPages()
		{
			AddPage1();
			AddPage2();
		}
		private void AddPage1()
		{
			PageASIFilterSetup			page	= new PageASIFilterSetup();

			page.StepTitle					= "Setup";
			page.OverviewTitle				= "Setup:";
			page.OverviewDescription		= "Adjust hardware parameters for pre- and postbleach imaging.";
			page.Title						= "Step 1"; 
			page.Description				= "Adjust hardware parameters for pre- and postbleach imaging.\n" + 
											  "- Set general settings at a low laser intensity for imaging fluorescence before and after bleaching.";
			// Names the StepTitle of the page added in AddPage2.
			page.NextStep					= "Calibrate";
			page.StepNumber					= 1;
			// Leaves 70 px below the page, e.g. 990 px for a 1060 px form.
			page.Size						= new Size(this.Width, this.Height - 70);
			page.OverviewImage				= ResLibrary.ResObj.Instance.GetBitmap( "FRAP_Step1" );
			
			m_Wizard.AddPage(page);
			
			// save the first step to go back to it for a new acquistion sequence
			m_Wizard.FirstStep=page.StepTitle;
			
		}

		private void AddPage2()
		{
			PageASIFilterCalibration		page	= new PageASIFilterCalibration( m_CurrentFilterPos );
			page.StepTitle					= "Calibrate";
			page.OverviewTitle				= "Calibrate:";
			page.OverviewDescription		= "Tune the laser power for bleaching.\nDefine ROI for bleaching.\nStart experiment.";
			page.Title						= "Step 2"; 
			page.Description				= "Tune the laser power for bleaching.\nDefine ROI for bleaching.";
			page.NextStep					= "Time Course";
			page.StepNumber					= 2;
			page.Size						= new Size(this.Width, this.Height - 70);
			page.OverviewImage				= ResLibrary.ResObj.Instance.GetBitmap( "FRAP_Step2" );

			m_Wizard.AddPage(page);
		}

		/// <summary>
		/// The flags are reset and SubjectManager.Update is called before Close, so observers see
		/// the main frame re-enabled and all modules available before the form goes away.
		/// </summary>
		private void Wizard_WizardClosing(object sender, CancelEventArgs e)
		{
			GUISubjectNode.Instance.DisableMainFrame.Set( false );
			GUISubjectNode.Instance.NotAvailableModules.Set( new ArrayList() );

			SubjectManager.Update();

			Close();
		}
		private void m_Wizard_StepChanging(object sender, CancelEventArgs e)
		{
		}
		
		private void InitStep()
		{
		}
		private void ShowStep(BRABETIX.EFRAPStep eStep)
		{
		}

	}
}
