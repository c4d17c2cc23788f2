/*
 * Runs a four-step shading correction setup wizard in a fixed-size, topmost dialog that has no
 * close, minimize or maximize buttons. The four page controls are created once and kept in a list
 * in the same order as the workflow bar items, so a click on the bar picks a page by its position.
 * The chosen page is swapped into the back panel and refreshed. The dialog hides itself when its
 * Close button is pressed, or when it is visible and the shared workflow-bar subject changes to a
 * value other than acquire.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.Drawing;
using VelmeTro.GUI;
using VelmeTro.SubControls;

using CommonDataStructures;
using GUISubject;
using SoftwarePatterns;
using LASLife.Viewer;

using LASAF.Modules.ShadingCorrectionSetup;

namespace LASAF.Modules
{
	internal class ModuleShadingCorrectionSetup : LMSForm
	{
		#region Fields
		protected IObserver	m_Observer;
		#endregion Fields

		private RALVONOWorkflowBar ralvonoWorkflowBar1;

		private WorkflowItem workflowItem1;
		private WorkflowItem workflowItem2;
		private WorkflowItem workflowItem3;
		private WorkflowItem workflowItem4;
		
		private LMSButton ralvonoButton1;
		private RALVONOPanel ralvonoPanelBack;
		
		private ShadingCorrectionSetupPage1 m_ShadingCorrectionSetupPage1;
		private ShadingCorrectionSetupPage2 m_ShadingCorrectionSetupPage2;
		private ShadingCorrectionSetupPage3 m_ShadingCorrectionSetupPage3;
		private ShadingCorrectionSetupPage4 m_ShadingCorrectionSetupPage4;
		private System.Windows.Forms.Panel panel1;
		
		/// <summary>
		/// Order must match the bar items (Settings, Prepare, Acquire, Restore), because pages are
		/// looked up by position. Each entry must implement IShadingCorrectionSetupPageMethods, or
		/// the casts throw.
		/// </summary>
		List<UserControl>	m_listAllShadingCorrectionSetupPages = new List<UserControl>(4);
		#region Constructor
		public ModuleShadingCorrectionSetup() :  base()
		{
			InitializeComponent();

			this.CloseButton						= false;
			this.MaximizeButton						= false;
			this.MinimizeButton						= false;

			//	setup WORKFLOW

			m_ShadingCorrectionSetupPage1 =  new ShadingCorrectionSetupPage1();
			m_ShadingCorrectionSetupPage2 =  new ShadingCorrectionSetupPage2();
			m_ShadingCorrectionSetupPage3 =  new ShadingCorrectionSetupPage3();
			m_ShadingCorrectionSetupPage4 =  new ShadingCorrectionSetupPage4();
			
			m_listAllShadingCorrectionSetupPages.Add((UserControl)m_ShadingCorrectionSetupPage1);
			m_listAllShadingCorrectionSetupPages.Add((UserControl)m_ShadingCorrectionSetupPage2);
			m_listAllShadingCorrectionSetupPages.Add((UserControl)m_ShadingCorrectionSetupPage3);
			m_listAllShadingCorrectionSetupPages.Add((UserControl)m_ShadingCorrectionSetupPage4);

			//	FIRST PAGE OF WORKFLOW is active

			ActivateSetupPage(0);
			// Marks the first bar item active to match page 0 shown above, since the designer
			// leaves ActiveItem at -1.
			ralvonoWorkflowBar1.WorkflowItems[0].Active = true;

			//	observe for changes that force to hide the page
			m_Observer = SubjectManager.CreateObserver("ModuleIlluminationWF");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			
			// After this call, changes to the workflow bar subject reach OnUpdateObserver.
			m_Observer.Register(GUISubjectNode.Instance.WorkflowBar);

		}
		#endregion Constructor
		
		#region Public Methods
		/// <summary>
		/// Refreshes every page, not only the one on display.
		/// </summary>
		public void UpdateSettings()
		{
			foreach (UserControl ctrl in m_listAllShadingCorrectionSetupPages)
			{
				((IShadingCorrectionSetupPageMethods)ctrl).UpdateSettings();
			}
		}
		#endregion Public Methods

		#region Private Methods
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModuleShadingCorrectionSetup));
			this.ralvonoWorkflowBar1 = new VelmeTro.GUI.RALVONOWorkflowBar();
			this.workflowItem1 = new VelmeTro.SubControls.WorkflowItem();
			this.workflowItem2 = new VelmeTro.SubControls.WorkflowItem();
			this.workflowItem3 = new VelmeTro.SubControls.WorkflowItem();
			this.workflowItem4 = new VelmeTro.SubControls.WorkflowItem();
			this.ralvonoButton1 = new VelmeTro.GUI.LMSButton();
			this.ralvonoPanelBack = new VelmeTro.GUI.RALVONOPanel();
			this.panel1 = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).BeginInit();
			this.SuspendLayout();
			// 
			// MinimizeBtnBox
			// 
			this.MinimizeBtnBox.Location = new System.Drawing.Point( 610, 5 );
			// 
			// MaximizeBtnBox
			// 
			this.MaximizeBtnBox.Location = new System.Drawing.Point( 627, 5 );
			// 
			// CloseBtnBox
			// 
			this.CloseBtnBox.Location = new System.Drawing.Point( 644, 5 );
			// 
			// ralvonoWorkflowBar1
			// 
			this.ralvonoWorkflowBar1.ActiveItem = -1;
			this.ralvonoWorkflowBar1.AdditionalActiveItemIndex = -1;
			this.ralvonoWorkflowBar1.AdditionalItems = ((System.Collections.ArrayList)(resources.GetObject( "ralvonoWorkflowBar1.AdditionalItems" )));
			this.ralvonoWorkflowBar1.Anchor = (( System.Windows.Forms.AnchorStyles )((( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right )));
			this.ralvonoWorkflowBar1.BackColor = System.Drawing.Color.FromArgb( ((int)(((byte)(212 )))), ((int)(((byte)(211 )))), ((int)(((byte)(204 )))) );
			this.ralvonoWorkflowBar1.Font = new System.Drawing.Font( "UniversCond", 10F );
			this.ralvonoWorkflowBar1.RALVONOContextMenu = null;
			this.ralvonoWorkflowBar1.Location = new System.Drawing.Point( 8, 35 );
			this.ralvonoWorkflowBar1.Name = "ralvonoWorkflowBar1";
			this.ralvonoWorkflowBar1.Size = new System.Drawing.Size( 645, 48 );
			this.ralvonoWorkflowBar1.TabIndex = 7;
			this.ralvonoWorkflowBar1.Text = "ralvonoWorkflowBar1";
			this.ralvonoWorkflowBar1.WidthModeSelector = 53;
			this.ralvonoWorkflowBar1.WorkflowBarText = "Create Shading Reference";
			this.ralvonoWorkflowBar1.WorkflowItems.Add( this.workflowItem1 );
			this.ralvonoWorkflowBar1.WorkflowItems.Add( this.workflowItem2 );
			this.ralvonoWorkflowBar1.WorkflowItems.Add( this.workflowItem3 );
			this.ralvonoWorkflowBar1.WorkflowItems.Add( this.workflowItem4 );
			this.ralvonoWorkflowBar1.WorkflowChanged += new System.EventHandler( this.ralvonoWorkflowBar1_WorkflowChanged );
			// 
			// workflowItem1
			// 
			this.workflowItem1.Active = false;
			this.workflowItem1.Attention = false;
			this.workflowItem1.Disabled = false;
			this.workflowItem1.ID = null;
			this.workflowItem1.Text = "Settings";
			// 
			// workflowItem2
			// 
			this.workflowItem2.Active = false;
			this.workflowItem2.Attention = false;
			this.workflowItem2.Disabled = false;
			this.workflowItem2.ID = null;
			this.workflowItem2.Text = "Prepare";
			// 
			// workflowItem3
			// 
			this.workflowItem3.Active = false;
			this.workflowItem3.Attention = false;
			this.workflowItem3.Disabled = false;
			this.workflowItem3.ID = null;
			this.workflowItem3.Text = "Acquire";
			// 
			// workflowItem4
			// 
			this.workflowItem4.Active = false;
			this.workflowItem4.Attention = false;
			this.workflowItem4.Disabled = false;
			this.workflowItem4.ID = null;
			this.workflowItem4.Text = "Restore";
			// 
			// ralvonoButton1
			// 
			this.ralvonoButton1.BackColor = System.Drawing.Color.Transparent;
			this.ralvonoButton1.CornerType = VelmeTro.GUI.RoundedCorner.Bl;
			this.ralvonoButton1.FixAlignment = true;
			this.ralvonoButton1.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
			this.ralvonoButton1.Font = new System.Drawing.Font( "UniversCond", 8F );
			this.ralvonoButton1.ForeColor = System.Drawing.Color.FromArgb( ((int)(((byte)(0 )))), ((int)(((byte)(0 )))), ((int)(((byte)(0 )))) );
			this.ralvonoButton1.RALVONOContextMenu = null;
			this.ralvonoButton1.Location = new System.Drawing.Point( 263, 396 );
			this.ralvonoButton1.Name = "ralvonoButton1";
			this.ralvonoButton1.SecondTextLine = "";
			this.ralvonoButton1.Size = new System.Drawing.Size( 135, 25 );
			this.ralvonoButton1.TabIndex = 8;
			this.ralvonoButton1.Text = "Close";
			this.ralvonoButton1.UseVisualStyleBackColor = true;
			this.ralvonoButton1.Valid = false;
			this.ralvonoButton1.Click += new System.EventHandler( this.ralvonoButton1_Click );
			// 
			// ralvonoPanelBack
			// 
			this.ralvonoPanelBack.Anchor = (( System.Windows.Forms.AnchorStyles )((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right )));
			this.ralvonoPanelBack.ControlAlignment = VelmeTro.Drawing.EnumControlAlignment.TopLeft;
			this.ralvonoPanelBack.CornerStyle = VelmeTro.GUI.RALVONOPanel.CornerStyles.Regular;
			this.ralvonoPanelBack.RALVONOContextMenu = null;
			this.ralvonoPanelBack.Location = new System.Drawing.Point( 12, 103 );
			this.ralvonoPanelBack.Name = "ralvonoPanelBack";
			this.ralvonoPanelBack.Size = new System.Drawing.Size( 640, 281 );
			this.ralvonoPanelBack.TabIndex = 9;
			this.ralvonoPanelBack.Text = "ralvonoPanelBack [VelmeTro.GUI.RALVONOPanel], BorderStyle: System.Windows.Forms.Bo" +
				"rderStyle.None";
			this.ralvonoPanelBack.XYOffset = new System.Drawing.Point( 0, 0 );
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.DimGray;
			this.panel1.Location = new System.Drawing.Point( 7, 385 );
			this.panel1.Margin = new System.Windows.Forms.Padding( 0 );
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size( 650, 3 );
			this.panel1.TabIndex = 10;
			// 
			// ModuleShadingCorrectionSetup
			// 
			this.ClientSize = new System.Drawing.Size( 665, 434 );
			this.ControlBox = false;
			this.Controls.Add( this.panel1 );
			this.Controls.Add( this.ralvonoWorkflowBar1 );
			this.Controls.Add( this.ralvonoButton1 );
			this.Controls.Add( this.ralvonoPanelBack );
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ModuleShadingCorrectionSetup";
			this.Resizeable = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Online Shading Correction Setup";
			this.TopMost = true;
			this.Controls.SetChildIndex( this.ralvonoPanelBack, 0 );
			this.Controls.SetChildIndex( this.ralvonoButton1, 0 );
			this.Controls.SetChildIndex( this.ralvonoWorkflowBar1, 0 );
			this.Controls.SetChildIndex( this.panel1, 0 );
			this.Controls.SetChildIndex( this.MinimizeBtnBox, 0 );
			this.Controls.SetChildIndex( this.MaximizeBtnBox, 0 );
			this.Controls.SetChildIndex( this.CloseBtnBox, 0 );
			((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).EndInit();
			this.ResumeLayout( false );
		}


		/// <summary>
		/// The index must be 0 to 3. An IndexOf result of -1 throws here, after the panel has
		/// already been emptied. Clearing only detaches the page, so each page keeps its state for
		/// the next visit.
		/// </summary>
		private void ActivateSetupPage(int nPageIndex)
		{
			//	clear the panel
			ralvonoPanelBack.Controls.Clear();
			//	find the correct panel and place it
			UserControl ctrl = m_listAllShadingCorrectionSetupPages[nPageIndex];
			ctrl.Location = new Point(0,0);
			ralvonoPanelBack.Controls.Add(ctrl);
			
			((IShadingCorrectionSetupPageMethods)ctrl).UpdateSettings();
			
		}
		
		

		private void OnUpdateObserver(object source, EventArgs e)
		{
			//not visible, not able to react
			if(!this.Visible)
				return;
			// Example: a change to any workflow bar value except eWFB_Acquire hides the dialog,
			// while a change to acquire leaves it shown.
			if(m_Observer.HasEntryChanged(GUISubjectNode.Instance.WorkflowBar))
			{
				EWorkflowBar value = GUISubjectNode.Instance.WorkflowBar.Get();
				if(EWorkflowBar.eWFB_Acquire  != value)
				{
					this.Hide();	
				}
			}

		}
		#endregion Private Methods

		#region Handler
		private void ralvonoButton1_Click(object sender, EventArgs e)
		{
			// Hides instead of closing, so the same form and pages can be shown again.
			this.Hide();	
		}

		private void ralvonoWorkflowBar1_WorkflowChanged(object sender, EventArgs e)
		{
			// The bar raises this with MessageArgs; the cast throws if other EventArgs arrive. The
			// page is the clicked item's place in the bar (the bar numbers only its additional items).
			RALVONOWorkflowBar.MessageArgs messageArgs = (RALVONOWorkflowBar.MessageArgs)e;
			ActivateSetupPage(ralvonoWorkflowBar1.WorkflowItems.IndexOf(messageArgs.Item));			
		}

		#endregion Handler
	}
}
