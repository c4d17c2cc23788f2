using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;


namespace VelmeTro.ApplicationWizard
{
	/// <summary>
	/// RALVONOWizardControl provides a control for emulating a Wizard when the 
	/// standard behavior of a wizard won't work.
	/// </summary>
	public class RALVONOWizardControl : VelmeTro.GUI.LMSControlPanel, IOverviewPageData
	{
		#region Variable declarations

		#region EVENT HANDLER VARIABLES
		// Define event handlers for the custom control
		
		/// Event handler if a step is added
		[Description("Event fired if step is added."), Bindable(true), Category("Step Events")]
		public event System.EventHandler StepAdded;
		
		/// Event handler if the selected page is changing
		[Category("Step Events"), Bindable(true), Description("Event fired if selected page is changing.")]
		public event System.ComponentModel.CancelEventHandler StepChanging; 
		
		/// Event handler if the selected page changed
		[Category("Step Events"), Description("Event fired if selected page has changed"), Bindable(true)]
		public event System.EventHandler StepChanged;

		/// Event handler if Close button is pressed
		[Bindable(true), Category("Wizard Events"), Description("Event fired before Close is selected.")]
		public event System.ComponentModel.CancelEventHandler WizardClosing;
		
		#endregion EVENT HANDLER VARIABLES 

		
		/// <summary>
		/// The collection of wizard pages
		/// </summary>
		protected System.Collections.Hashtable m_pages = new System.Collections.Hashtable(10);

		/// <summary>
		/// The Wizard Overview page
		/// </summary>
		protected OverviewPage m_OverviewPage = new OverviewPage();

		/// <summary>
		/// The flow bar interpreting the various steps of the task
		/// </summary>
		protected RALVONOWizardFlowBar m_stepIndicatorBar;

		/// <summary>
		/// The title of the wizard - goes above the items to show progress through the operation.
		/// </summary>
		protected VelmeTro.GUI.LMSLabel m_wizardTitle;

		/// <summary>
		/// The onscreen space which will follow the steps of the user interaction.
		/// </summary>
		protected VelmeTro.GUI.RALVONOPanel m_stepPanel;

		#endregion Variable declarations


		#region Constructors	
		/// <summary>
		/// Constructor
		/// </summary>
		public RALVONOWizardControl()
		{
			InitializeComponent();

			
			// The flow bar's events are routed through this control so pages can veto or react
			// before outside listeners see them.
			m_stepIndicatorBar.WizardClosing += new CancelEventHandler(m_stepIndicatorBar_WizardClosing);
			m_stepIndicatorBar.StepChanged += new System.EventHandler(m_stepIndicator_StepChanged);
			m_stepIndicatorBar.StepChanging += new System.ComponentModel.CancelEventHandler(m_stepIndicatorBar_StepChanging);
			m_stepIndicatorBar.StepAdded += new EventHandler(m_stepIndicatorBar_StepAdded);

			// The step panel sits just below the caption and stops 20 pixels above the flow bar,
			// so it never overlaps the step tabs.
			m_stepPanel.Location = new System.Drawing.Point(1,m_CaptionHeight+1);
			int nHeight = m_stepIndicatorBar.Location.Y - 20;
			m_stepPanel.Size = new System.Drawing.Size(this.ClientSize.Width - 2, nHeight);

			m_wizardTitle.Size = new System.Drawing.Size(this.ClientRectangle.Width - 10,(int)m_wizardTitle.Font.GetHeight());

			// The overview page must be configured before it is shown, because ShowOverViewPage
			// reads its StepTitle and StepNumber for the flow bar item.
			CreateOverviewPage();
			ShowOverViewPage();
		}		

		#endregion Constructors


		#region Cleanup

		protected override void Dispose( bool disposing )
		{
			// Pages are disposed even when disposing is false, since the control owns every page
			// added through AddPage.
			foreach(BasePage page in m_pages.Values)
			{
				page.Dispose();
			}
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}		
		#endregion Cleanup

		#region Overriddes
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);
			// The overview page is resized on both size events so its entries are repositioned
			// whichever one fires.
			m_OverviewPage.Size = this.ClientSize;
			m_OverviewPage.CalculatePositions();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			m_OverviewPage.Size = this.ClientSize;
			m_OverviewPage.CalculatePositions();
		}

		#endregion Overriddes

		#region public methods
		/// <summary>
		/// Allows the control to be enabled/disabled except for in the steps bar.
		/// The steps bar is made by a third party and to enable individual steps
		/// would require alot of modification to those controls.
		/// </summary>
		/// <param name="bEnable">if true, steps are disabled</param>
		public void EnableAllSteps(bool bEnable)
		{
            m_stepIndicatorBar.EnableAllSteps(bEnable);
		}

		/// <summary>
		/// Title of the wizard
		/// </summary>
		public string Title
		{
			get
			{
				return m_wizardTitle.Text;
			}
			set
			{
				m_wizardTitle.Text = value;
			}
		}

		/// <summary>
		/// Adds a page to the wizard pages collection
		/// </summary>
		/// <param name="newPage">page to put into the collection</param>
		public void AddPage(BasePage newPage)
		{
			// Newly added pages are always one step later than the last one added
			newPage.StepNumber += 1;   

			foreach(BasePage item in m_pages.Values)
			{
				if(item.StepNumber == newPage.StepNumber )
				{
					throw new ArgumentException("Page number is already in the collection");
				}
			}
			// Pages are keyed by StepTitle, so both the step number and the title must be unique;
			// a duplicate of either throws before anything is changed.
			if(m_pages.ContainsKey(newPage.StepTitle))
			{
				throw new ArgumentException("Page title is already in the collection");
			}
	
			// The flow bar item is added before the page is stored, so a failure in the flow bar
			// leaves the collection untouched.
			AddFlowbarItem(newPage.StepTitle, newPage.StepNumber);

			
			m_pages.Add(newPage.StepTitle, newPage);

			newPage.Owner = this;

			// Each page contributes its contents entry to the overview, which is laid out again
			// after every addition.
			m_OverviewPage.Controls.Add(newPage.ContentsEntry);
			m_OverviewPage.CalculatePositions();
		}

		/// <summary>
		/// Adds the overview step to the flow bar and displays the overview page.
		/// </summary>
		private void ShowOverViewPage()
		{
			AddFlowbarItem(m_OverviewPage.StepTitle, m_OverviewPage.StepNumber);
			m_stepPanel.Controls.Add(m_OverviewPage);
			// Step 1 is the overview page, whose StepNumber is set to 1 in CreateOverviewPage.
			m_stepIndicatorBar.ShowStep(1);
		}

		/// <summary>
		/// Page in the collection of pages that is shown when the previous
		/// page is closed by pressing the Next button on the prior page.
		/// </summary>
		/// <param name="name">name of the page as displayed on the tag</param>
		private void ShowPage(string name)
		{
			BasePage pg;
			// The overview page is not stored in m_pages, so its fixed step title is handled
			// separately here.
			if(name == "Overview")
			{
				pg = m_OverviewPage;
			}
			else
			{
				if(!m_pages.ContainsKey(name))
				{
					throw new ArgumentOutOfRangeException("name", "Wizard page not in the collection");
				}
			
				pg = (BasePage)m_pages[name];
			}

			// Only one page is ever hosted in the step panel; the previous page is removed before
			// the new one is added.
			foreach(Control shown in m_stepPanel.Controls)
			{
				BasePage prevPg = shown as BasePage;
				if(prevPg != null)
				{
					StepChanging -= new CancelEventHandler(prevPg.ConfirmStepChange);
				}
			}
			m_stepPanel.Controls.Clear();
			m_stepPanel.Controls.Add(pg);

			// link change in step with page
			StepChanging += new CancelEventHandler(pg.ConfirmStepChange);

			// Enable the next step
			EnableStep(pg.NextStep);


			// Draw the page as not having been drawn before
			pg.OnShowStep();
		}

		
		public string OverViewPageTitle
		{
			get
			{
				return m_OverviewPage.Title;
			}
			set
			{
				m_OverviewPage.Title = value;
			}
		}

		
		public string OverViewPageDescription
		{
			get
			{
				return m_OverviewPage.Description;
			}
			set
			{
				m_OverviewPage.Description = value;
			}
		}

		
		public Size OverViewPageSize
		{
			get
			{
				return m_OverviewPage.Size;
			}
			set
			{
				m_OverviewPage.Size = value;
				m_OverviewPage.CalculatePositions();
			}
		}
		
		#endregion public methods

		
		#region Private methods


		private void InitializeComponent()
		{
			m_stepIndicatorBar = new VelmeTro.ApplicationWizard.RALVONOWizardFlowBar();
			m_wizardTitle = new VelmeTro.GUI.LMSLabel();
			m_stepPanel = new VelmeTro.GUI.RALVONOPanel();
			this.SuspendLayout();
			// 
			// CloseBtnBox
			// 
			CloseBtnBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			CloseBtnBox.Cursor = System.Windows.Forms.Cursors.Hand;
			CloseBtnBox.Location = new System.Drawing.Point(17, 17);
			CloseBtnBox.Name = "CloseBtnBox";
			CloseBtnBox.Size = new System.Drawing.Size(12, 12);
			CloseBtnBox.TabIndex = 0;
			CloseBtnBox.TabStop = false;
			CloseBtnBox.Visible = false;
			// 
			// m_stepIndicatorBar
			// 
			m_stepIndicatorBar.ActiveItem = -1;
			m_stepIndicatorBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			m_stepIndicatorBar.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			m_stepIndicatorBar.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
			m_stepIndicatorBar.RALVONOContextMenu = null;
			m_stepIndicatorBar.Location = new System.Drawing.Point(1, 656);
			m_stepIndicatorBar.Name = "m_stepIndicatorBar";
			m_stepIndicatorBar.Size = new System.Drawing.Size(814, 48);
			m_stepIndicatorBar.TabIndex = 0;
			// 
			// m_wizardTitle
			// 
			m_wizardTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			m_wizardTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			m_wizardTitle.RALVONOContextMenu = null;
			m_wizardTitle.Location = new System.Drawing.Point(5, 5);
			m_wizardTitle.Name = "m_wizardTitle";
			m_wizardTitle.Size = new System.Drawing.Size(500, 10);
			m_wizardTitle.TabIndex = 1;
			m_wizardTitle.Text = "Wizard Title";
			m_wizardTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// m_stepPanel
			// 
			m_stepPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			m_stepPanel.ControlAlignment = VelmeTro.Drawing.EnumControlAlignment.None;
			m_stepPanel.RALVONOContextMenu = null;
			m_stepPanel.Location = new System.Drawing.Point(10, 5);
			m_stepPanel.Name = "m_stepPanel";
			m_stepPanel.Size = new System.Drawing.Size(790, 600);
			m_stepPanel.TabIndex = 3;
			m_stepPanel.XYOffset = new System.Drawing.Point(0, 0);
			// 
			// RALVONOWizardControl
			// 
			this.Controls.Add(m_stepPanel);
			this.Controls.Add(m_wizardTitle);
			this.Controls.Add(m_stepIndicatorBar);
			ExtendedHeight = 712;
			this.Size = new System.Drawing.Size(816, 712);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Create the overview page
		/// </summary>
		protected void CreateOverviewPage()
		{
			m_OverviewPage.Parent = this;
			m_OverviewPage.Title = "Wizard Overview";
			m_OverviewPage.StepTitle = "Overview";
			m_OverviewPage.Description = "Shows the sequence of steps " +
				"that will be performed";
			m_OverviewPage.OverviewTitle = "Overview";
			m_OverviewPage.Location = new Point(0,0);
			m_OverviewPage.Size = this.ClientSize;
			m_OverviewPage.Dock = System.Windows.Forms.DockStyle.Fill;
			m_OverviewPage.StepNumber = 1;
		}
		
		/// <summary>
		/// This function add a steps bar item to the collction of
		/// displayed steps.
		/// </summary>
		/// <param name="stepName">Text for the step tab</param>
		/// <param name="stepNumber">Number of the step</param>
		protected void AddFlowbarItem(string stepName, int stepNumber)
		{
			IFlowItem item = new WizardFlowItem();
			
			item.Active = false;
			item.Active = false;
			item.Attention = false;
			item.Disabled = true;
			item.Text = stepName;

			item.Index = stepNumber;

			m_stepIndicatorBar.AddItem(item);
		}

		/// <summary>
		/// Check with the page to see if it's OK to close.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void m_stepIndicatorBar_WizardClosing(object sender, CancelEventArgs e)
		{
			// The flow bar is expected to pass CancelStepChangeMessageArgs here; the page is found
			// by its step title, and a title not in the collection, such as the overview, yields
			// null and skips the page checks.
			VelmeTro.ApplicationWizard.CancelStepChangeMessageArgs args = e as VelmeTro.ApplicationWizard.CancelStepChangeMessageArgs;
			BasePage page = (BasePage)m_pages[args.CurrentStepName];
			if(page != null)
			{
                page.ConfirmStepClosing(sender, e);

				// the user has not pressed a button to say OK to close.
				if(!e.Cancel)
				{
					page.OnClosing();   // cancel parameter is always false here
				}
			}

			// Fire messages to tell anyone who is listening that the wizard 
			// is closing.
			if( (!e.Cancel) && (WizardClosing != null) )
			{
				WizardClosing(sender, e);
			}
		}

		public System.Drawing.Size DisplaySize
		{
			get
			{
				return m_stepPanel.Size;
			}
		}

		
		/// <summary>
		/// Return an array of the step sumnmaries the user entered
		/// </summary>
		public StepOverviewItem[] Items
		{
			get
			{
				// The user may have clicked finish to close without
				// creating any pages - only an overview page.

				StepOverviewItem[] list = null;
				// Pages are numbered from 2 because the overview takes step 1, so a page with
				// StepNumber 3 lands at index 1; gaps in the numbering would leave null slots or
				// overflow the array.
				int overviewIndex = 0;
				// With no pages beyond the overview the result is null, not an empty array.
				if(m_pages.Count > 0)
				{
					list = new StepOverviewItem[m_pages.Count];
                    
					foreach(BasePage item in m_pages.Values)
					{
                        overviewIndex = item.StepNumber - 2;    // -2 due to zero based array + first page (overview) being in the mix
                        list[overviewIndex] = item.ContentsEntry;
					}
				}

				return list;
			}
		}
		
		/// <summary>
		/// Message routine to send message from one part of the wizard to another
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e">
		/// new step/old step defined in VelmeTro.ApplicationWizard.StepChangeMessageArgs
		/// </param>
		protected void m_stepIndicatorBar_StepChanging(object sender, CancelEventArgs e)
		{
			// Cancel is reset first so that each page handler linked in ShowPage starts from an
			// uncancelled state.
			e.Cancel = false;

			// update wizard
			if(StepChanging != null)
			{
				StepChanging(sender, e);
			}

			// another routine has decided this change shall not happen
			if(!e.Cancel)
			{
				// OnExitStep runs only after every StepChanging listener has accepted the change.
				VelmeTro.ApplicationWizard.CancelStepChangeMessageArgs args = e as VelmeTro.ApplicationWizard.CancelStepChangeMessageArgs;
				BasePage page = (BasePage)m_pages[args.CurrentStepName];
				if(page != null)
				{
					page.OnExitStep();
				}
			}
		}

		/// <summary>
		/// When the step has actually changed - 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e">
		/// new step/old step defined in VelmeTro.ApplicationWizard.StepChangeMessageArgs
		/// </param>
		protected void m_stepIndicator_StepChanged(object sender, System.EventArgs e)
		{
			// update wizard display properly
			if(StepChanged != null)
			{
				StepChanged(sender, e);
			}

			// The page switch happens only when the flow bar supplies StepChangeMessageArgs naming
			// the new step.
			VelmeTro.ApplicationWizard.StepChangeMessageArgs args = e as VelmeTro.ApplicationWizard.StepChangeMessageArgs;
			if(args != null)
			{
				// Display the step's page
				ShowPage(args.StepName);
			}

		}
	
		#endregion Private methods

		
		#region Public step control methods

		/// <summary>
		/// Show the selected step
		/// </summary>
		/// <param name="stepName">String name of step to show</param>
		public void ShowStep(string stepName)
		{
			// Look for the subsequent step so that it can be enabled.
			if(m_pages.Count > 0)
			{
				string nextStep = string.Empty;
				if(stepName == m_OverviewPage.StepTitle)
				{
					nextStep = m_OverviewPage.NextStep;
				}
				else
				{
					// A step name not in the collection gives null here and the NextStep read then
					// throws.
					nextStep = ((BasePage)m_pages[stepName]).NextStep;
				}
			
				// Enable the next step if it exists, step to the next
				// will necessitate the next step to be on.
				if(nextStep.Length != 0)
				{
					EnableStep(nextStep);
				}

				// Display the requested step.
				m_stepIndicatorBar.ShowStep(stepName);
				m_stepIndicatorBar.Refresh();
			}
		}

		/// <summary>
		/// Show the selected step
		/// </summary>
		/// <param name="stepIndex">Location index of the step.</param>
		public void ShowStep(int stepIndex)
		{
			m_stepIndicatorBar.ShowStep(stepIndex);
		}

		/// <summary>
		/// Something (like a data import) has modified the contents of the wizard
		/// send a message to whomever cares that the content has been added.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_stepIndicatorBar_StepAdded(object sender, EventArgs e)
		{
			if(StepAdded != null)
			{
				StepAdded(sender, e);
			}
		}

        /// <summary>
        /// Enable specified step - Sets it TabEnable property to true
        /// </summary>
        /// <param name="stepName"></param>
        public void EnableStep(string stepName)
        {
            m_stepIndicatorBar.EnableStep(stepName);
        }

        /// <summary>
        /// Allow the step to be enabled/disabled
        /// </summary>
        /// <param name="stepName">name of the step as shown on the tab</param>
        /// <param name="bEnable">if true, step is enabled</param>
        public void EnableStep(string stepName, bool bEnable)
        {
            m_stepIndicatorBar.EnableStep(stepName, bEnable);
        }

        /// <summary>
        /// The Last Step - The 'Next' button must be pressed to move to a new step,
        /// but Next won't be pressed in the last step, only Close will be pressed, 
        /// so to kick that thing off, I call DisableCloseStep
        /// </summary>
        /// <param name="bEnable"></param>
        public void DisableCloseStep(bool bEnable)
        {
            m_stepIndicatorBar.DisableCloseStep(bEnable);
        }

        /// <summary>
        /// Set the width of the arrows which connect the tabs
        /// </summary>
        public void SetWidthOfArrows(int nWidth)
        {
            m_stepIndicatorBar.WidthOfArrows = nWidth;
        }

		public string FirstStep
		{
			get
			{
				// The 'Next Step' of the overview is the first step
				// the user enters.
				return m_OverviewPage.NextStep;
			}

			set
			{
				// Setting the first step also enables it, so the user can leave the overview
				// straight away.
				m_OverviewPage.NextStep = value;
				EnableStep(value);
			}

		}

		/// <summary>
		/// Return a pointer to the named page
		/// </summary>
		/// <param name="pageTitle">name of the page</param>
		/// <returns>handle to the page or null</returns>
		public BasePage GetNamedPage(string pageTitle)
		{
			BasePage basePg = null;
			// The overview page is matched by its Title, while the other pages are matched by
			// StepTitle.
			if(pageTitle == m_OverviewPage.Title)
			{
				basePg = m_OverviewPage;
			}
			else
			{
				foreach( BasePage pg in m_pages.Values)
				{
					if(pg.StepTitle == pageTitle)
					{
						basePg = pg;
						break;
					}
				}
				
			}
			return basePg;
		}

		/// <summary>
		/// Allow access to the collection of pages which make up the internal 
		/// wizard pages
		/// </summary>
		public Hashtable Pages
		{
			get
			{
				return m_pages;
			}
		}

		
		#endregion Public step control methods
	}
}
