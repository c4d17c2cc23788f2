/*
 * Provides a small panel for spectral dye separation: two radio buttons choose between rescaling
 * per channel and across all channels, and a button asks for matrix editing. The panel reports
 * user actions, raising RescaleEvent when the choice really changes and EditEvent on a click, and
 * callers read or set the choice through Rescale. With the rescale-only flag the Functions frame
 * holding the edit button is never added and the panel is made shorter.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using VelmeTro.GUI;


using SoftwarePatterns;


namespace LASLife.Modules
{
	/// <summary>
	/// This is a spectral editing and controlling elements module for LAS AF.
	/// </summary>
	public class ModuleDyeSepFunctions : RALVONOPanel
	{
		#region Event Handling
		public event ModuleDyeSepFunctions.RescaleEventHandler RescaleEvent; 
		public delegate void RescaleEventHandler(object sender, EventArgs e);

		public event ModuleDyeSepFunctions.RescaleEventHandler EditEvent; 
		public delegate void EditEventHandler(object sender, EventArgs e);

		#endregion

		#region Controls
		private RALVONOFrameLabel lmsFrameLabelRescale;
		private LMSRadioButton lmsRadioAllChannels;
		private LMSRadioButton lmsRadioPerChannel;

		private LMSButton lmsButtonEdit;

		private RALVONOFrameLabel lmsFrameLabel1;
		#endregion

		#region properties
		/// <summary>
		/// True means per channel; the per-channel radio button mirrors it and the all-channels
		/// button shows its inverse.
		/// </summary>
		bool m_Rescale;
		bool m_RescaleOnly;

		/// <summary>
		/// The field is written before the radio buttons, so the CheckedChanged handler finds no
		/// difference and a change made through this property raises no RescaleEvent.
		/// </summary>
		public bool Rescale
		{
			get
			{
				return m_Rescale;
			}
			set
			{
				m_Rescale = value;
				lmsRadioPerChannel.Checked = m_Rescale;
				lmsRadioAllChannels.Checked = !m_Rescale;
			}
		}

		/// <summary>
		/// The edit button starts disabled in InitComponent; callers enable it through this
		/// property.
		/// </summary>
		public bool EnableEditMatrix
		{
			set
			{
				lmsButtonEdit.Enabled = value;
			}
		}

		#endregion

		#region construction and destruction
		public ModuleDyeSepFunctions() : this(false, false)
		{
		}

		/// <summary>
		/// Handlers are attached before the initial Checked values are set, but m_Rescale already
		/// matches them, so construction raises no event. The resource strings replace the
		/// placeholder texts set in InitComponent.
		/// </summary>
		public ModuleDyeSepFunctions(bool bRescale, bool bRescaleOnly) : base()
		{
			//Set Attributes
			m_Rescale = bRescale;
			m_RescaleOnly = bRescaleOnly;

			//Build up Controls
			InitComponent();

			//add controls
			if(!m_RescaleOnly)
				this.Controls.Add(lmsFrameLabel1);

			lmsFrameLabelRescale.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_DyeSepFunctions_Rescale");
			lmsRadioAllChannels.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_DyeSepFunctions_AllChannels");
			lmsRadioPerChannel.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_DyeSepFunctions_PerChannel");
			lmsButtonEdit.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_DyeSepFunctions_Edit");

			//event handling
			lmsRadioAllChannels.CheckedChanged += new EventHandler(lmsRadioAllChannels_CheckedChanged);
			lmsRadioPerChannel.CheckedChanged += new EventHandler(lmsRadioAllChannels_CheckedChanged);

			lmsButtonEdit.Click += new EventHandler(lmsButtonEdit_Click);

			lmsRadioPerChannel.Checked = m_Rescale;
			lmsRadioAllChannels.Checked = !m_Rescale;
		}

		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );

		}
		#endregion

		#region components designer
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Initializes all components.
		/// </summary>
		private void InitComponent()
		{
			//Panels
			this.lmsFrameLabelRescale = new RALVONOFrameLabel();
			this.lmsFrameLabel1 = new RALVONOFrameLabel();
			// Layout of both frames and of the panel is suspended while controls are added and
			// resumed at the end of the method.
			this.lmsFrameLabelRescale.SuspendLayout();
			this.lmsFrameLabel1.SuspendLayout();
			this.SuspendLayout();

			//Buttons
			this.lmsRadioAllChannels = new LMSRadioButton();
			this.lmsRadioPerChannel = new LMSRadioButton();
			this.lmsButtonEdit = new LMSButton();
			
			// 
			// panelRescale
			//
			this.lmsFrameLabelRescale.Controls.Add(this.lmsRadioAllChannels);
			this.lmsFrameLabelRescale.Controls.Add(this.lmsRadioPerChannel);
			this.lmsFrameLabelRescale.Font = new Font("UniversCond", 8F);
			this.lmsFrameLabelRescale.LMSContextMenu = null;
			this.lmsFrameLabelRescale.Location = new System.Drawing.Point(16, 14);
			this.lmsFrameLabelRescale.Name = "lmsFrameLabelRescale";
			this.lmsFrameLabelRescale.Size = new System.Drawing.Size(130, 80);
			this.lmsFrameLabelRescale.TabIndex = 0;
			this.lmsFrameLabelRescale.Text = "Rescale";
			// 
			// radioButtonAll
			// 
			this.lmsRadioAllChannels.BackColor = System.Drawing.SystemColors.Control;
			this.lmsRadioAllChannels.Font = new Font("UniversCond", 8F);
			this.lmsRadioAllChannels.ForeColor = System.Drawing.Color.Black;
			this.lmsRadioAllChannels.LMSContextMenu = null;
			this.lmsRadioAllChannels.Location = new System.Drawing.Point(10, 50);
			this.lmsRadioAllChannels.Name = "lmsRadioAllChannels";
			this.lmsRadioAllChannels.Size = new System.Drawing.Size(110, 23);
			this.lmsRadioAllChannels.TabIndex = 0;
			// 
			// radioButtonPer
			// 
			this.lmsRadioPerChannel.BackColor = System.Drawing.SystemColors.Control;
			this.lmsRadioPerChannel.Font = new Font("UniversCond", 8F);
			this.lmsRadioPerChannel.ForeColor = System.Drawing.Color.Black;
			this.lmsRadioPerChannel.LMSContextMenu = null;
			this.lmsRadioPerChannel.Location = new System.Drawing.Point(10, 20);
			this.lmsRadioPerChannel.Name = "lmsRadioPerChannel";
			this.lmsRadioPerChannel.Size = new System.Drawing.Size(104, 23);
			this.lmsRadioPerChannel.TabIndex = 1;
			// 
			// buttonEdit
			// 
			this.lmsButtonEdit.BackColor = System.Drawing.SystemColors.Control;
			this.lmsButtonEdit.Enabled = false;
			this.lmsButtonEdit.FixAlignment = true;
			this.lmsButtonEdit.FixButtonSize = VelmeTro.GUI.ButtonSize.Big;
			this.lmsButtonEdit.Font = new Font("UniversCond", 8F);
			this.lmsButtonEdit.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.lmsButtonEdit.LMSContextMenu = null;
			this.lmsButtonEdit.Location = new System.Drawing.Point(16, 105);
			this.lmsButtonEdit.Name = "lmsButtonEdit";
			this.lmsButtonEdit.SecondTextLine = "";
			this.lmsButtonEdit.Size = new System.Drawing.Size(96, 25);
			this.lmsButtonEdit.TabIndex = 2;
			this.lmsButtonEdit.Text = "Edit Matrix";
			this.lmsButtonEdit.Valid = false;
			//
			// frameLabel1
			//
			this.lmsFrameLabel1.Controls.Add(this.lmsButtonEdit);
			this.lmsFrameLabel1.Font = new Font("UniversCond", 8F);
			this.lmsFrameLabel1.LMSContextMenu = null;
			this.lmsFrameLabel1.Location = new System.Drawing.Point(0, 0);
			this.lmsFrameLabel1.Name = "lmsFrameLabel1";
			this.lmsFrameLabel1.Size = new System.Drawing.Size(168, 144);
			this.lmsFrameLabel1.TabIndex = 4;
			this.lmsFrameLabel1.Text = "Functions";


			//Add to this-Panel
			this.Controls.Add(this.lmsFrameLabelRescale);
			this.Name = "ModuleDyeSepFunctions";
			// Height 100 fits the rescale frame alone; 152 also fits the Functions frame with the
			// edit button.
			if(m_RescaleOnly)
				this.Size = new System.Drawing.Size(176, 100);
			else
				this.Size = new System.Drawing.Size(176, 152);

			this.lmsFrameLabelRescale.ResumeLayout(false);
			this.lmsFrameLabel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Events
		/// <summary>
		/// Shared by both radio buttons, so one switch fires CheckedChanged twice. Only the call
		/// that finds m_Rescale differing from the per-channel button updates it, so RescaleEvent
		/// is raised once, whichever button's event comes first.
		/// </summary>
		private void lmsRadioAllChannels_CheckedChanged(object sender, EventArgs e)
		{
			if(m_Rescale != lmsRadioPerChannel.Checked)
			{
				m_Rescale = lmsRadioPerChannel.Checked;
				if(RescaleEvent != null)
				{
					this.RescaleEvent(this, e);
				}
			}
		}

		/// <summary>
		/// The panel does nothing with the click itself; it only forwards it to EditEvent
		/// subscribers.
		/// </summary>
		private void lmsButtonEdit_Click(object sender, EventArgs e)
		{
			if(EditEvent != null)
			{
				this.EditEvent(this, e);
			}
		}

		#endregion
	}
}
