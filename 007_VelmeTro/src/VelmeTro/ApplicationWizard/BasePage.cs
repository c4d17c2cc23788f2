using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;

namespace VelmeTro.ApplicationWizard
{
	public class BasePage : System.Windows.Forms.UserControl
	{
		protected System.Windows.Forms.Panel panel1;
		protected System.Windows.Forms.Panel m_PanelLeft;
		protected System.Windows.Forms.Panel panel2;
		protected System.Windows.Forms.Panel m_PanelBottom;
		protected System.Windows.Forms.Panel m_PanelMain;
		protected VelmeTro.GUI.LMSLabel m_Title;
		protected VelmeTro.GUI.LMSLabel m_Description;

		private System.ComponentModel.Container components = null;

		protected int							m_stepNumber						= 0;
		protected RALVONOWizardControl				m_Owner								= null;
		protected StepOverviewItem				m_overviewEntry						= new StepOverviewItem();
		protected bool							m_showInContentsPage				= true;
		protected bool							m_disabled							= true;
		public	bool							m_SetFrameLayout					= true;
        protected string						m_overviewTitle						= "";
        protected string						m_overviewDescription				= "";
        protected string						m_stepTitle							= "";
        protected string						m_nextStep							= "";
        
		public BasePage()
		{
			InitializeComponent();

			// Runs after InitializeComponent so that overrides can use the panels and labels.
			// Because it is a virtual call from the constructor, an override runs before the
			// derived constructor body, so it must not rely on state set there.
			SetBasicScreenLayout();	

			// This class does not add the entry to its own Controls. These bounds apply wherever
			// ContentsEntry is placed.
			m_overviewEntry.Location = new System.Drawing.Point(48, 50);
			m_overviewEntry.Name = "m_overviewEntry";
			m_overviewEntry.Size = new System.Drawing.Size(376, 120);
		}

		protected virtual void SetBasicScreenLayout()
		{
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Sets the bounds before adding, so the control enters the container already sized.
		/// </summary>
		protected void AddControl(Control Container, Control Control, int nLeft, int nTop, int nWidth, int nHeight)
		{
			Control.Left = nLeft;
			Control.Top = nTop;
			Control.Width = nWidth;
			Control.Height = nHeight;
			Container.Controls.Add(Control);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_Title = new VelmeTro.GUI.LMSLabel();
			this.m_Description = new VelmeTro.GUI.LMSLabel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.m_PanelLeft = new System.Windows.Forms.Panel();
			this.m_PanelBottom = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.m_PanelMain = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_Title
			// 
			this.m_Title.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.m_Title.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F);
			this.m_Title.RALVONOContextMenu = null;
			this.m_Title.Location = new System.Drawing.Point(11, 8);
			this.m_Title.Name = "m_Title";
			this.m_Title.Size = new System.Drawing.Size(800, 20);
			this.m_Title.TabIndex = 0;
			this.m_Title.Text = "Wizard Title :  Step N";
			// 
			// m_Description
			// 
			this.m_Description.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.m_Description.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.m_Description.RALVONOContextMenu = null;
			this.m_Description.Location = new System.Drawing.Point(11, 36);
			this.m_Description.Name = "m_Description";
			this.m_Description.Size = new System.Drawing.Size(800, 24);
			this.m_Description.TabIndex = 1;
			this.m_Description.Text = "This is the nth step of this wizard here you will...";
			// 
			// panel1
			// 
			this.panel1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Controls.Add(this.m_PanelBottom);
			this.panel1.Location = new System.Drawing.Point(8, 70);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(784, 474);
			this.panel1.TabIndex = 2;
			// 
			// m_PanelLeft
			// 
			this.m_PanelLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_PanelLeft.Location = new System.Drawing.Point(0, 0);
			this.m_PanelLeft.Name = "m_PanelLeft";
			this.m_PanelLeft.Size = new System.Drawing.Size(336, 410);
			this.m_PanelLeft.TabIndex = 0;
			// 
			// m_PanelBottom
			// 
			this.m_PanelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_PanelBottom.Location = new System.Drawing.Point(0, 410);
			this.m_PanelBottom.Name = "m_PanelBottom";
			this.m_PanelBottom.Size = new System.Drawing.Size(784, 64);
			this.m_PanelBottom.TabIndex = 2;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.m_PanelMain);
			this.panel2.Controls.Add(this.m_PanelLeft);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(784, 410);
			this.panel2.TabIndex = 3;
			// 
			// m_PanelMain
			// 
			this.m_PanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_PanelMain.Location = new System.Drawing.Point(336, 0);
			this.m_PanelMain.Name = "m_PanelMain";
			this.m_PanelMain.Size = new System.Drawing.Size(448, 410);
			this.m_PanelMain.TabIndex = 1;
			// 
			// BasePage
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.m_Description);
			this.Controls.Add(this.m_Title);
			this.Controls.SetChildIndex(this.panel1, 0);
			this.Name = "BasePage";
			this.Size = new System.Drawing.Size(800, 548);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Public properties
		/// <summary>
		/// Return the step of the wizard
		/// </summary>
		public int StepNumber
		{
			get { return m_stepNumber; }
			set 
			{
				 m_stepNumber = value; 
				 // The overview entry counts from zero, so step 1 becomes entry 0.
				 m_overviewEntry.StepNumber = value - 1;
			}
		}

		/// <summary>
		/// Return the overview title
		/// </summary>
        public string OverviewTitle
        {
            get { return m_overviewTitle; }
            // Keeps the field and the entry in step. Writing the entry directly through
            // ContentsEntry bypasses the field, and this getter then returns the old value.
            set { m_overviewTitle = value; m_overviewEntry.Title = value; }
        }

        /// <summary>
        /// Return the overview Description
        /// </summary>
        public string OverviewDescription
        {
            get { return m_overviewDescription; }
            set { m_overviewDescription = value; m_overviewEntry.Description = value; }
        }

        /// <summary>
        /// Return the overview image
        /// </summary>
        public Image OverviewImage
        {
            // There is no backing field. The image lives only on the entry.
            get { return m_overviewEntry.StepImage; }
            set { m_overviewEntry.StepImage = value; }
        }

        /// <summary>
        /// Return the step title
        /// </summary>
        public string StepTitle
        {
            // Only stored here. What is shown on screen is Title.
            get { return m_stepTitle; }
            set { m_stepTitle = value; }
        }

        /// <summary>
        /// Return the title 
        /// </summary>
        public string Title
        {
            // Reads and writes the label itself, so the text on screen and this value cannot
            // differ.
            get { return m_Title.Text; }
            set { m_Title.Text = value; }
        }

        /// <summary>
        /// Return the Description 
        /// </summary>
        public string Description
        {
            get { return m_Description.Text; }
            set { m_Description.Text = value; }
        }

        /// <summary>
        /// Return the overview location
        /// </summary>
        public Point OverViewLocation
        {
            get { return m_overviewEntry.Location; }
            set { m_overviewEntry.Location = value; }
        }

		public StepOverviewItem ContentsEntry
		{
			get { return m_overviewEntry; }
		}

        /// <summary>
        /// Return wether this page should be shown in the contents page or not
        /// </summary>
        public bool ShowInContentsPage
        {
            get { return m_showInContentsPage; }
            set { m_showInContentsPage = value; }
        }

		#endregion
 
		#region Event stuff
		/// <summary>
		/// Deal with leaving a step
		/// </summary>
		public virtual void OnExitStep()
		{			
			;
		}

		/// <summary>
		/// Do special stuff when the step is actually shown
		/// Here you should insert any initialisation code that 
		/// must happen when this step is visited
		/// </summary>
		public virtual void OnShowStep()
		{			
			;
		}

		/// <summary>
		/// Do special stuff when the wizard is about to die
		/// usefull if you make your own pages and you 
		/// may need to free resources
		/// </summary>
		public virtual void OnClosing()
		{			
			;
		}

		/// <summary>
		/// Merely a hook to do any screen layout fiddling that needs doing
		/// after SetFrameLayout has been called.
		/// </summary>
		public virtual void CalculatePositions()
		{
			;
		}

		/// <summary>
		/// Generic function trapped at the wizard level to see if the 
		/// step change can occur
		/// </summary>
		public virtual void ConfirmStepChange(object sender, System.ComponentModel.CancelEventArgs e)
		{
			;
		}
		
		/// <summary>
		/// Generic function trapped at wizard level to see if someone 
		/// can click close at this point
		/// </summary>
		public virtual void ConfirmStepClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			;
		}
		#endregion

        public RALVONOWizardControl ParentWizard
        {
            // Expects the page to sit inside one container that the wizard holds. It returns null
            // when there is no parent or no grandparent, and the cast throws if the grandparent is
            // another type.
            get { if (this.Parent != null) return (RALVONOWizardControl)this.Parent.Parent; return null; }
        }


		//ONLY TO BE CALLED WHEN THE PAGE HAS BEEN MADE PART OF THE WIZARD
		public RALVONOWizardControl Owner
		{
			// Set explicitly and separate from ParentWizard. It stays null until assigned.
			get { return m_Owner; }
			set { m_Owner = value; }
		}


        public string NextStep
        {
            get { return m_nextStep; }
            set { m_nextStep = value; }
        }

		public bool Disabled
		{
			get { return m_disabled; }
            set { m_disabled = value; }
		}

	}
}
