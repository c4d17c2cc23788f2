using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using HWServerConnection;
using SoftwarePatterns;
using GUISubject;

namespace LASLife.FLIM
{
	/// <summary>
	/// Panel hosting the FLIM wizard.
	/// </summary>
	internal class FLIMWizardPanel : System.Windows.Forms.Panel
	{
		private SoftwarePatterns.IObserver _Observer;
		VelmeTro.ApplicationWizard.RALVONOWizardControl _Wizard = new VelmeTro.ApplicationWizard.RALVONOWizardControl();
		
		GUILogic.Wizard.FLIMWizard.FLIMLogic m_FLIM_Logic    = new GUILogic.Wizard.FLIMWizard.FLIMLogic();

		/// <summary>
		/// Current number of open dialogs
		/// </summary>
		private static uint m_numberOfInstances = 0;

		/// <summary>
		/// 
		/// </summary>
		public FLIMWizardPanel()
		{
			// Both state nodes raise OnUpdateObserver, but the handler only reads ScanState.
			_Observer = SoftwarePatterns.SubjectManager.CreateObserver("FLIMWizardPanel");
			_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);
			_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState);
			_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.FLIM.IsRunning);

			// some initial settings, before adding to the main control
			BackColor = System.Drawing.Color.WhiteSmoke;
			_Wizard.Title = "FLIM";
			_Wizard.WizardClosing += new System.ComponentModel.CancelEventHandler(Wizard_WizardClosing);
			_Wizard.StepChanging += new System.ComponentModel.CancelEventHandler(Wizard_StepChanging);
			Controls.Add(_Wizard);

			// add steps
			AddSteps();
			// Enables every step at first, whatever the current scan state is. Steps are not
			// limited until the first observer update.
			_Wizard.EnableAllSteps(true);
			// show imaging setup by default
			_Wizard.ShowStep("Setup Imaging");

			// Count the open instances of the dialog
			m_numberOfInstances++;
		}

		/// <summary>
		/// Creates the individual steps for the wizard and adds them to the
		/// wizard control. 
		/// </summary>
		private void AddSteps()
		{
			// Step 0:
			VelmeTro.ApplicationWizard.StepPage wizard;
			// Step 0 has StepNumber 1, and each later step is one higher. The StepChanging handler
			// subtracts 1 from the next step index when it sends the step to the server.
			wizard = new PageCorringImaging();
			wizard.Title = "Step 0";
			wizard.StepTitle = "Setup Corr-ring";
			wizard.OverviewTitle = wizard.StepTitle;
			string text = "All parameters for corr-ring imaging are defined, saving and reloading of settings possible.";
			wizard.OverviewDescription = text;
			wizard.Description = text;
			wizard.StepNumber = 1;
			// NextStep names must match a StepTitle exactly. Step 2 points to "Measurements", the
			// last page's title.
			wizard.NextStep = "Setup Imaging";
			wizard.Dock = System.Windows.Forms.DockStyle.Fill;
			wizard.OverviewImage = ResLibrary.ResObj.Instance.GetBitmap("SMDFLIMOverview_Step1");
			_Wizard.AddPage(wizard);

			// Step 1:
			wizard = new PageSetupImaging();
			wizard.Title = "Step 1";
			wizard.StepTitle = "Setup Imaging";
			wizard.OverviewTitle = wizard.StepTitle;
			text = "All parameters for normal imaging are defined, saving and reloading of settings possible.";
			wizard.OverviewDescription = text;
			wizard.Description = text;
			wizard.StepNumber = 2;
			wizard.NextStep = "Setup FLIM";
			wizard.Dock = System.Windows.Forms.DockStyle.Fill;
			// This page shares the same overview bitmap as Step 0.
			wizard.OverviewImage = ResLibrary.ResObj.Instance.GetBitmap("SMDFLIMOverview_Step1");
			_Wizard.AddPage(wizard);

			// Step 2:
			wizard = new PageSetupFLIM();
			wizard.Title = "Step 2";
			wizard.StepTitle = "Setup FLIM";
			wizard.OverviewTitle = wizard.StepTitle;
			text = "All parameters for FLIM measurement are defined, FLIM settings can be saved and reloaded, test measurements can be performed.";
			wizard.OverviewDescription = text;
			wizard.Description = text;
			wizard.StepNumber = 3;
			wizard.NextStep = "Measurements";
			wizard.Dock = System.Windows.Forms.DockStyle.Fill;
			wizard.OverviewImage = ResLibrary.ResObj.Instance.GetBitmap("SMDFLIMOverview_Step2");
			_Wizard.AddPage(wizard);
		
			// Step 3:
			wizard = new PageMeasurement();
			wizard.Title = "Step 3";
			wizard.StepTitle = "Measurements";
			wizard.OverviewTitle = wizard.StepTitle;
			text = "Single FLIM images, FLIM stacks or time series of FLIM images can be defined, FLIM file names can be specified, FLIM measurements can be started.";
			wizard.OverviewDescription = text;
			wizard.Description = text;
			wizard.StepNumber = 4;
			wizard.NextStep = "Close";
			wizard.Dock = System.Windows.Forms.DockStyle.Fill;
			wizard.OverviewImage = ResLibrary.ResObj.Instance.GetBitmap("SMDFLIMOverview_Step3");
			_Wizard.AddPage(wizard);
		}

		/// <summary>
		/// Wizard Closed by viewing Close Page, so stop the wizard here
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Wizard_WizardClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Enable the main frame again
			GUISubject.GUISubjectNode.Instance.DisableMainFrame.Value = false;

			// make all modules available again
			GUISubject.GUISubjectNode.Instance.NotAvailableModules.Set(new ArrayList());
			// Pushes the main frame and module changes out before the wizard is torn down.
			SoftwarePatterns.SubjectManager.Update();
			// Observer updates stop here; the wizard is disposed once this event has returned.
			if (null != _Observer)
			{
				_Observer.Dispose();
				_Observer = null;
			}
			BeginInvoke(new MethodInvoker(_Wizard.Dispose));
			// disable main wizard
			(new HWServerConnection.Command_ActivateFLIMWizard() { bActivate = false } ).Do();

			// release reset close step
			_Wizard.DisableCloseStep(true);
		}

		/// <summary>
		/// Act on the change of the steps of the wizard
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Wizard_StepChanging(object sender, System.ComponentModel.CancelEventArgs e)
		{
			(new HWServerConnection.Command_ATL_FLIM_ActivateDefinitionStep(){ Step = (e as VelmeTro.ApplicationWizard.CancelStepChangeMessageArgs).NextStepIndex-1}).Do();
		}
		
		/// <summary>
		/// METHOD :Actualize the panel size of the child including de panel leicamicrosystem.
		/// ( used in the constructor and also in the resivedmessage. ).
		/// PARAMETERS :Width,height.
		/// RESULT :In the contructor, initialize panel size.
		///         in the WndProc, Resize when we resize the control
		/// </summary>
		private void SetChildPanelSize()
		{
			Rectangle rc = new Rectangle(ClientRectangle.Location, ClientSize);
			// Shrinks the area by 10 on the left and right and by 25 on the top and bottom.
			// Example: a 400x600 client area gives a 380x550 wizard.
			rc.Inflate(-10, -25);

			_Wizard.Location = new System.Drawing.Point(5, 5);
			_Wizard.Size = new System.Drawing.Size(rc.Width, rc.Height);

			// Leaves 110 pixels below the overview page for the wizard's own controls. With a
			// client height under 160 this height becomes negative.
			_Wizard.OverViewPageSize = new System.Drawing.Size(rc.Width, rc.Height - 110);
		}
		
		/// <summary>
		/// When the Panel GetsResidded a WM_SIZE Message,Redraw it.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize (e);
			SetChildPanelSize();
		}

		/// <summary>
		/// The scan state changed: steps are only available while no scan is running
		/// </summary>
		private void OnUpdateObserver(object sender, System.EventArgs e)
		{	
				// Steps can only be used while ScanState is 0. Every non-zero value counts as
				// scanning.
				_Wizard.EnableAllSteps(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Value == 0);
				// The close step is disabled while scanning, so the wizard cannot close during an
				// acquisition.
				_Wizard.DisableCloseStep(!(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanState.Value == 0));
		}
		/// <summary> 
		///destructor 
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Checks IsDisposed before calling base.Dispose, so a second Dispose call does
			// nothing.
			if (!IsDisposed)
			{
				// The wait cursor is always reset in the finally block, even if a Dispose call
				// throws.
				Cursor.Current = Cursors.WaitCursor;
				try
				{
					if (null != _Observer)
					{
						_Observer.Dispose();
						_Observer = null;

					}
					// Dispose would throw a NullReferenceException if it ran after these fields
					// had been nulled, so the IsDisposed check above guards against that.
					m_FLIM_Logic.Dispose();
					m_FLIM_Logic = null;
					_Wizard.Dispose();
					_Wizard = null;

					// The base call comes after the wizard's own disposal. Clear then only
					// detaches controls that have already been disposed.
					base.Dispose (disposing);

					this.Controls.Clear();
					// Compiler optimization takes out the call to the finalizer
					// as dispose has already cleaned up stuff,so, we need to explicitly
					// instruct the compiler here not to do the optimization
					System.GC.ReRegisterForFinalize(this);
				}
				finally
				{
					Cursor.Current = Cursors.Default;
				}
			}
		}
		/// <summary>
		/// destructor 
		/// </summary>
		~FLIMWizardPanel()
		{
			// The instance count only drops when the finalizer runs, so it lags behind the point
			// where the wizard is closed. The static count is also not synchronized with the
			// finalizer thread.
			try{m_numberOfInstances-- ;}
			catch{}
		}
	}
}
