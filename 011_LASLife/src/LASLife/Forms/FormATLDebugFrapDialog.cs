/*
 * A debug dialog for the FRAP ATL wizard. Toggling its checkbox sends a command that switches the
 * wizard on or off. Picking an item from its combo box (steps 1 to 4) sends a definition-step
 * command tagged with the current block ID. A static flag is set when a dialog is built and
 * cleared when it is disposed, so other code can check IsOpen. An observer is registered on the
 * current block ID node and released in Dispose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro;
using VelmeTro.GUI;

using SoftwarePatterns;

using HWServerConnection;

namespace LASLife.Forms
{
	//-----------------------------------------------------------------------
	//	Class:		FormATLDebugFrapDialog

	//	Purpose:	Dialog to debug the FRAP ATL wizard

	//-----------------------------------------------------------------------
	public class FormATLDebugFrapDialog : LMSForm
	{							   
		/// <summary>
		/// The flag is static, so it is shared by every instance: the last constructor sets it and
		/// any Dispose clears it.
		/// </summary>
		private static bool				m_IsOpen	= false;

		public static bool	IsOpen { get { return m_IsOpen; } }
	
		/// <summary>
		/// The setter stores the value into the static flag and then closes the form whatever the
		/// value was.
		/// </summary>
		public bool					DoClose { get { return m_IsOpen; } 
											  set { m_IsOpen = value; DlgClose(); } }

		protected void DlgClose()
		{			
			this.Close();
		}  
		
		private SoftwarePatterns.IObserver m_Observer;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.ComponentModel.IContainer components;
		private VelmeTro.GUI.LMSCheckBox ralvonoCheckBoxFrap;


		public FormATLDebugFrapDialog()
		{
			m_Observer = SubjectManager.CreateObserver("FormATLDebugFrapDialog");
			m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);
            // This registration stays live until Dispose releases the observer.
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID);

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// This must run after InitializeComponent, because comboBox1 is created there.
			InitStepItems();
			
			m_IsOpen = true;
		}

		void OnUpdateObserver(object sender, EventArgs e)
		{
		
			
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (m_Observer != null)
				{
					m_Observer.Dispose();
					m_Observer = null;
				} 
				
				
			}
			base.Dispose( disposing );
			// The flag is cleared only after the base dispose has run.
			m_IsOpen = false;

		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ralvonoCheckBoxFrap = new VelmeTro.GUI.LMSCheckBox();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.SuspendLayout();
			// 
			// MinimizeBtnBox
			// 
			this.MinimizeBtnBox.Location = new System.Drawing.Point(245, 5);
			this.MinimizeBtnBox.Name = "MinimizeBtnBox";
			// 
			// MaximizeBtnBox
			// 
			this.MaximizeBtnBox.Location = new System.Drawing.Point(262, 5);
			this.MaximizeBtnBox.Name = "MaximizeBtnBox";
			// 
			// CloseBtnBox
			// 
			this.CloseBtnBox.Location = new System.Drawing.Point(279, 5);
			this.CloseBtnBox.Name = "CloseBtnBox";
			// 
			// ralvonoCheckBoxFrap
			// 
			this.ralvonoCheckBoxFrap.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ralvonoCheckBoxFrap.Font = new System.Drawing.Font("UniversCond", 8*1);
			this.ralvonoCheckBoxFrap.ForeColor = System.Drawing.Color.BlueViolet;
			this.ralvonoCheckBoxFrap.RALVONOContextMenu = null;
			this.ralvonoCheckBoxFrap.Location = new System.Drawing.Point(144, 56);
			this.ralvonoCheckBoxFrap.Name = "ralvonoCheckBoxFrap";
			this.ralvonoCheckBoxFrap.Size = new System.Drawing.Size(104, 21);
			this.ralvonoCheckBoxFrap.TabIndex = 7;
			this.ralvonoCheckBoxFrap.Text = "Activate FRAP";
			this.ralvonoCheckBoxFrap.CheckedChanged += new System.EventHandler(this.ralvonoCheckBoxFrap_CheckedChanged);
			// 
			// comboBox1
			// 
			this.comboBox1.Location = new System.Drawing.Point(144, 104);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(88, 21);
			this.comboBox1.TabIndex = 8;
			this.comboBox1.Text = "1";
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(72, 112);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 16);
			this.label1.TabIndex = 9;
			this.label1.Text = "Def.Step          ";
			// 
			// FormATLDebugFrapDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(300, 300);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.ralvonoCheckBoxFrap);
			this.Name = "FormATLDebugFrapDialog";
			this.Text = "FRAP";
			this.Controls.SetChildIndex(this.ralvonoCheckBoxFrap, 0);
			this.Controls.SetChildIndex(this.comboBox1, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
			this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
			this.Controls.SetChildIndex(this.CloseBtnBox, 0);
			this.ResumeLayout(false);

		}
		#endregion
	
		private void InitStepItems()
		{
			comboBox1.Items.Clear();
			// This loop adds the items "1" to "4", so list index 0 stands for step 1.
			for( int i=1;i<5;i++)
			{
				string strCount  = i.ToString();
				comboBox1.Items.Add (strCount );
			}
		}
	
		private void ralvonoCheckBoxFrap_CheckedChanged(object sender, System.EventArgs e)
		{
			Command_ActivateFRAPWizard cmd = new Command_ActivateFRAPWizard();
			// The handler fires on every change, so both checking and unchecking send a command
			// carrying the new state.
			cmd.bActivate = ralvonoCheckBoxFrap.Checked;						
			cmd.Do();
		}

		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{			
			int iValue =  comboBox1.SelectedIndex;
			// SelectedIndex is -1 when no list item is selected, and then no command is sent.
			if (iValue!=-1)
			{
				Command_ATL_FRAP_ActivateDefinitionStep cmd = new Command_ATL_FRAP_ActivateDefinitionStep();
				// For example, picking "3" gives index 2, which sends Step 3.
				cmd.Step = iValue+1;
                // The block ID is read at send time, not when the dialog was opened.
                cmd.BlockID = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Get();
				cmd.Do();

			}

   		}

		private void richTextBox1_TextChanged(object sender, System.EventArgs e)
		{
		}
	}
}
