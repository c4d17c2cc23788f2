/*
 * Edits three FLIM acquisition settings held under ServerStateNode_Root.Instance.Acquire.FLIM: run
 * count, comment and measurement base name. The constructor builds the controls, registers an
 * observer on those three nodes, then fills the text boxes with the current values. A user edit
 * goes from a box's TextSubmitted handler into the node's Value, followed by m_Observer.Update().
 * Changes reported back arrive in m_Observer_UpdateEvent, which rewrites only the boxes whose node
 * changed. Base-name input is screened both per key and on submit, and any rejected or failing
 * submit puts the previous node value back into the box.
 */
using System;
using System.Windows.Forms;
using VelmeTro.GUI;
using SoftwarePatterns;
using HWServerConnection;

namespace LASLife.Modules
{
	/// <summary>
	/// Module to manage and control series definitions for FLIM measurements
	/// </summary>
	public class ModuleFLIMExperimentDefinition : VelmeTro.GUI.LMSControlPanel
	{
		#region controls
		private VelmeTro.GUI.LMSLabel lmsLabel1;
		public VelmeTro.GUI.RALVONOTextBox TextBoxBaseName;
		private VelmeTro.GUI.LMSLabel lmsLabel2;
		public VelmeTro.GUI.RALVONOTextBox TextBoxRun;
		private VelmeTro.GUI.LMSLabel lmsLabel3;
		public VelmeTro.GUI.RALVONOTextBox TextBoxComment;
		#endregion

		#region declarations
		/// <summary>
		/// Shared by the update handler and all three submit handlers; set to null in Dispose.
		/// </summary>
		protected IObserver m_Observer;
		#endregion

		#region constructor / destructor

		private void InitializeComponent()
		{
			this.lmsLabel1 = new VelmeTro.GUI.LMSLabel();
			this.TextBoxBaseName = new VelmeTro.GUI.RALVONOTextBox();
			this.lmsLabel2 = new VelmeTro.GUI.LMSLabel();
			this.TextBoxRun = new VelmeTro.GUI.RALVONOTextBox();
			this.lmsLabel3 = new VelmeTro.GUI.LMSLabel();
			this.TextBoxComment = new VelmeTro.GUI.RALVONOTextBox();
			this.SuspendLayout();
			// 
			// lmsLabel1
			// 
			this.lmsLabel1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.lmsLabel1.BorderVisible = false;
			this.lmsLabel1.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabel1.LMSContextMenu = null;
			this.lmsLabel1.Location = new System.Drawing.Point(10, 35);
			this.lmsLabel1.Name = "lmsLabel1";
			this.lmsLabel1.Size = new System.Drawing.Size(59, 23);
			this.lmsLabel1.TabIndex = 0;
			this.lmsLabel1.Text = "Base name";
			this.lmsLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TextBoxBaseName
			// 
			this.TextBoxBaseName.AutoSubmit = false;
			this.TextBoxBaseName.BackColor = System.Drawing.Color.White;
			this.TextBoxBaseName.Border = true;
			this.TextBoxBaseName.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.TextBoxBaseName.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
			this.TextBoxBaseName.ColorSignalIfSubmitted = true;
			this.TextBoxBaseName.Font = new System.Drawing.Font("Arial", 8F);
			this.TextBoxBaseName.ForeColor = System.Drawing.Color.Black;
			this.TextBoxBaseName.LMSContextMenu = null;
			this.TextBoxBaseName.Location = new System.Drawing.Point(66, 37);
			this.TextBoxBaseName.Name = "TextBoxBaseName";
			this.TextBoxBaseName.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
			this.TextBoxBaseName.SignalInterval = 100;
			this.TextBoxBaseName.Size = new System.Drawing.Size(132, 20);
			this.TextBoxBaseName.SubmitInterval = 2000;
			this.TextBoxBaseName.TabIndex = 1;
			this.TextBoxBaseName.TextSubmitted += new System.EventHandler(this.TextBoxBaseName_TextSubmitted);
			this.TextBoxBaseName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnBaseNameKeyPress);
			// 
			// lmsLabel2
			// 
			this.lmsLabel2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.lmsLabel2.BorderVisible = false;
			this.lmsLabel2.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabel2.LMSContextMenu = null;
			this.lmsLabel2.Location = new System.Drawing.Point(226, 35);
			this.lmsLabel2.Name = "lmsLabel2";
			this.lmsLabel2.Size = new System.Drawing.Size(31, 23);
			this.lmsLabel2.TabIndex = 2;
			this.lmsLabel2.Text = "Run";
			this.lmsLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TextBoxRun
			// 
			this.TextBoxRun.AutoSubmit = false;
			this.TextBoxRun.BackColor = System.Drawing.Color.White;
			this.TextBoxRun.Border = true;
			this.TextBoxRun.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.TextBoxRun.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
			this.TextBoxRun.ColorSignalIfSubmitted = true;
			this.TextBoxRun.Font = new System.Drawing.Font("Arial", 8F);
			this.TextBoxRun.ForeColor = System.Drawing.Color.Black;
			this.TextBoxRun.LMSContextMenu = null;
			this.TextBoxRun.Location = new System.Drawing.Point(248, 37);
			this.TextBoxRun.Name = "TextBoxRun";
			this.TextBoxRun.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
			this.TextBoxRun.SignalInterval = 100;
			this.TextBoxRun.Size = new System.Drawing.Size(49, 20);
			this.TextBoxRun.SubmitInterval = 2000;
			this.TextBoxRun.TabIndex = 3;
			this.TextBoxRun.TextSubmitted += new System.EventHandler(this.TextBoxRun_TextSubmitted);
			// 
			// lmsLabel3
			// 
			this.lmsLabel3.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.lmsLabel3.BorderVisible = false;
			this.lmsLabel3.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabel3.LMSContextMenu = null;
			this.lmsLabel3.Location = new System.Drawing.Point(10, 74);
			this.lmsLabel3.Name = "lmsLabel3";
			this.lmsLabel3.Size = new System.Drawing.Size(59, 23);
			this.lmsLabel3.TabIndex = 4;
			this.lmsLabel3.Text = "Comment";
			this.lmsLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TextBoxComment
			// 
			this.TextBoxComment.AutoSubmit = false;
			this.TextBoxComment.BackColor = System.Drawing.Color.White;
			this.TextBoxComment.Border = true;
			this.TextBoxComment.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.TextBoxComment.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
			this.TextBoxComment.ColorSignalIfSubmitted = true;
			this.TextBoxComment.Font = new System.Drawing.Font("Arial", 8F);
			this.TextBoxComment.ForeColor = System.Drawing.Color.Black;
			this.TextBoxComment.LMSContextMenu = null;
			this.TextBoxComment.Location = new System.Drawing.Point(66, 85);
			this.TextBoxComment.Multiline = true;
			this.TextBoxComment.Name = "TextBoxComment";
			this.TextBoxComment.SignalColor = System.Drawing.Color.FromArgb(((int)(((byte)(166)))), ((int)(((byte)(68)))), ((int)(((byte)(41)))));
			this.TextBoxComment.SignalInterval = 100;
			this.TextBoxComment.Size = new System.Drawing.Size(231, 92);
			this.TextBoxComment.SubmitInterval = 2000;
			this.TextBoxComment.TabIndex = 5;
			this.TextBoxComment.TextSubmitted += new System.EventHandler(this.TextBoxComment_TextSubmitted);
			// 
			// ModuleFLIMExperimentDefinition
			// 
			this.Controls.Add(this.TextBoxComment);
			this.Controls.Add(this.lmsLabel3);
			this.Controls.Add(this.TextBoxRun);
			this.Controls.Add(this.lmsLabel2);
			this.Controls.Add(this.TextBoxBaseName);
			this.Controls.Add(this.lmsLabel1);
			this.Name = "ModuleFLIMExperimentDefinition";
			this.Size = new System.Drawing.Size(320, 187);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		public ModuleFLIMExperimentDefinition()
		{
			this.LinkHelp("DLG_smd_flim_measurement_file_series_definitions.html");

			InitializeComponent();

			// The handler is attached before the nodes are registered, and InitModule runs last so
			// the text boxes already exist when they are filled.
			m_Observer = SubjectManager.CreateObserver("ModuleFLIMExperimentDefinition");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(m_Observer_UpdateEvent);

			// register
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FLIM.RunCount);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FLIM.Comment);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FLIM.BaseNameMeasurement);

			InitModule();
		}

		protected override void Dispose( bool disposing )
		{
			// Released whether or not disposing is true, and nulled so a second Dispose call skips
			// it.
			if ( m_Observer != null )
			{
				m_Observer.Dispose();
				m_Observer = null;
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

		#endregion

		private void m_Observer_UpdateEvent(object source, EventArgs e)
		{
			// Each node is checked on its own, so an update overwrites only the boxes whose node
			// changed and leaves text in the others alone.
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FLIM.RunCount))
				TextBoxRun.Text = ServerStateNode_Root.Instance.Acquire.FLIM.RunCount.Value.ToString();
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FLIM.Comment))
				TextBoxComment.Text = ServerStateNode_Root.Instance.Acquire.FLIM.Comment.Value.ToString();
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FLIM.BaseNameMeasurement))
				TextBoxBaseName.Text = ServerStateNode_Root.Instance.Acquire.FLIM.BaseNameMeasurement.Value.ToString();
		}

		private void InitModule()
		{
			this.Text = "File / Series Definitions";
			
			TextBoxRun.Text = ServerStateNode_Root.Instance.Acquire.FLIM.RunCount.Value.ToString();
			TextBoxComment.Text = ServerStateNode_Root.Instance.Acquire.FLIM.Comment.Value.ToString();
			TextBoxBaseName.Text = ServerStateNode_Root.Instance.Acquire.FLIM.BaseNameMeasurement.Value.ToString();
		}

		#region module resizing

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// No size-changed event is sent while the panel is animating.
			if(!this.m_bDoAnimation)
			{
				// the PanelState property gives back the state of the panel in the main window,
				// we only want to issue the size change event when this control panel is really visible
				if (PanelState == ControlPanelState.Visible)
				{
					SendSizeChangedEvent();
				}
			}
		}
		#endregion

		/// <summary>
		/// Accepts at most 50 characters and no '*' or '?'. For example, a 51-character name shows
		/// a message and restores oldName. m_Observer.Update() still runs after a rejection.
		/// </summary>
		private void TextBoxBaseName_TextSubmitted(object sender, EventArgs e)
		{
			string oldName = ServerStateNode_Root.Instance.Acquire.FLIM.BaseNameMeasurement.Value;
			try
			{
				string name = TextBoxBaseName.Text;
				if (name.Length > 50)
				{
					TextBoxBaseName.ShowValidationMessage("Sorry, name is too long.");
					TextBoxBaseName.Text = oldName;
				}
				else if (name.Contains("*") || name.Contains("?"))
				{
					TextBoxBaseName.ShowValidationMessage("Sorry, no wildcard characters allowed in name.");
					TextBoxBaseName.Text = oldName;
				}

				else
				{
				ServerStateNode_Root.Instance.Acquire.FLIM.BaseNameMeasurement.Value = name;
				}
				// inform all observers about the change
				m_Observer.Update();

			}
			catch (Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);

				TextBoxBaseName.ShowValidationMessage("Sorry, this is not a valid string.");
				TextBoxBaseName.Text = oldName;
			}
		}



		/// <summary>
		/// Blocks the listed characters, and once the box holds 50 characters it blocks every key
		/// except backspace (char 8). Text that does not arrive by key press is not screened here,
		/// which is why the submit handler checks length and wildcards again.
		/// </summary>
		private void OnBaseNameKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			bool result = true;
			switch (e.KeyChar)
			{
				case '!':
				case '"':
				case '$':
				case '&':
				case '*':
				case '/':
				case ':':
				case ';':
				case '<':
				case '=':
				case '>':
				case '?':
				case '\\':
				case '^':
				case '|':
				case '\u20AC':
					result = false;
					break;
			}
			if ((result) && (50 <= TextBoxBaseName.Text.Length) && (e.KeyChar != 8))
				result = false;
			if (!result)
				e.Handled = true;
		}

		private void TextBoxRun_TextSubmitted(object sender, EventArgs e)
		{
			// Read before parsing so the catch block can restore it.
			int oldValue = ServerStateNode_Root.Instance.Acquire.FLIM.RunCount.Value;
			try
			{
				// Text such as "abc", "3.5" or an empty box makes the conversion throw, which
				// sends control to the catch block, where the old value is written back.
				int iValue = Convert.ToInt32(TextBoxRun.Text,System.Globalization.CultureInfo.CurrentCulture);
				ServerStateNode_Root.Instance.Acquire.FLIM.RunCount.Value = iValue;
				// inform all observers about the change
				m_Observer.Update();

			}
			catch (Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);

				TextBoxRun.ShowValidationMessage("Sorry, this is not a valid value.");
				TextBoxRun.Text = oldValue.ToString();
			}
		}

		private void TextBoxComment_TextSubmitted(object sender, EventArgs e)
		{
			string oldString = ServerStateNode_Root.Instance.Acquire.FLIM.Comment.Value;
			try 
			{
				string iString = TextBoxComment.Text;
				// No content rules apply to the comment, so the catch block is reached only if the
				// assignment or Update throws.
				ServerStateNode_Root.Instance.Acquire.FLIM.Comment.Value = iString;
				// inform all observers about the change
				m_Observer.Update();

			}
			catch (Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);

				TextBoxComment.ShowValidationMessage("Sorry, this is not a valid string.");
				TextBoxComment.Text = oldString;
			}
		}
	}
}
