/*
 * Edits one FRAP definition step: a line count in a numeric box, a time in a text box, and a
 * delete button. The observer is registered on the FRAP bleach-mode node when the panel is built,
 * and on the step node once RegisterObserver is called. Any update from either node refreshes the
 * controls and raises StepChanged. User edits write into the step node, call the observer's Update
 * and raise StepChanged. Until RegisterObserver is called, the edit handlers do nothing and
 * UpdateControls skips its work.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;
using SoftwarePatterns;  
using HWServerConnection;
using BRABETIX;
using ResLibrary;
using TaldeVel;

namespace LASLife.Modules
{
	public class ModuleFRAPXTBleachTimeStep : LMSControlPanel
	{
		private IObserver m_Observer;
		private ServerStateNode_DefinitionStepXT m_DefinitionStep;

		private LMSNumericUpDown m_NumericLines;
		private RALVONOTextBox m_TextBoxTime;
		private LMSCheckBox m_CheckBoxMinimize;
		private LMSButton m_ButtonDelete;

		/// <summary>
		/// Fixed at construction and read only in CreateControls: it hides the line count and makes
		/// the time read-only.
		/// </summary>
		private bool m_bPointBleachMode = false;

		public event EventHandler StepChanged;

		public ModuleFRAPXTBleachTimeStep(bool bIsPointBleachstep)
		{
			m_bPointBleachMode = bIsPointBleachstep;
			m_Observer = SubjectManager.CreateObserver("ModuleTScan");
			m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FRAP.UseBleachMode);

			this.PanelStyle = ControlPanelStyle.Flat;
			this.Size = new Size(100,170);
			CreateControls();
		}

		protected override void Dispose(bool disposing)
		{
			if (m_DefinitionStep!=null)
			{
				// Unregisters the step node while the observer still exists, then disposes the
				// observer.
				m_Observer.UnRegister(m_DefinitionStep);
			}
			if (m_Observer!=null) m_Observer.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Refreshes the controls from the node values before notifying StepChanged listeners.
		/// </summary>
		void OnUpdateObserver(object sender, EventArgs e)
		{
			UpdateControls();
			SendStepChangedEvent();
		}

		private void m_NumericLines_ValueChanged(object sender, EventArgs e)
		{
			if (m_DefinitionStep!=null)
			{
				// Convert.ToInt32 rounds the decimal and throws OverflowException above
				// Int32.MaxValue, even though Maximum is set to Int64.MaxValue.
				m_DefinitionStep.LineCount.Set(Convert.ToInt32(m_NumericLines.Value));
				m_Observer.Update();
				SendStepChangedEvent();
			}
		}
		/// <summary>
		/// Performs the same write as ValueChanged, for a value submitted by typing.
		/// </summary>
		private void m_NumericLines_TextSubmitted(object sender, EventArgs e)
		{
			if (m_DefinitionStep!=null)
			{
				m_DefinitionStep.LineCount.Set(Convert.ToInt32(m_NumericLines.Value));
				m_Observer.Update();
				SendStepChangedEvent();
			}
		}
		private void m_TextBoxTime_TextSubmitted(object sender, EventArgs e)
		{
			if (m_DefinitionStep!=null)
			{
				double value;
				// On a parse failure the node keeps its old time and only a message is shown.
				// Parsing follows the current culture.
				if (double.TryParse(m_TextBoxTime.Text,out value))
				{
					m_DefinitionStep.Time.Value = value;
					m_Observer.Update();
					SendStepChangedEvent();
				}
				else
				{
					m_TextBoxTime.ShowValidationMessage("Invalid number");
				}
			}
		}
		private void m_CheckBoxMinimize_CheckedChanged(object sender, EventArgs e)
		{
		}

		private void m_ButtonDelete_Click(object sender, EventArgs e)
		{
			if (m_DefinitionStep!=null)
			{
				// Only sends a remove command for this step type. The panel itself is not changed
				// here.
				HWServerConnection.Command_ATL_FRAP_RemovePostBleach cmdDelStep= new HWServerConnection.Command_ATL_FRAP_RemovePostBleach();
				cmdDelStep.eRemoveStep = (EFRAPDefinitionStep)m_DefinitionStep.StepType.Get();
				cmdDelStep.Do();
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
		}


		/// <summary>
		/// The delete button is shown only for step types whose enum value is greater than the
		/// bleach step, so the bleach step itself cannot be removed from here.
		/// </summary>
		public void RegisterObserver(ServerStateNode_DefinitionStepXT step)
		{
			m_DefinitionStep = step;
			m_Observer.Register(m_DefinitionStep);
			if ((EFRAPDefinitionStep)m_DefinitionStep.StepType.Get()>EFRAPDefinitionStep.eFRAPDefinitionStepBleach)
				m_ButtonDelete.Visible = true;
			else
				m_ButtonDelete.Visible = false;
			this.UpdateControls();
		}


		/// <summary>
		/// Stacks the controls vertically, placing each one from the previous control's Bottom, so
		/// the order in which they are created sets the layout.
		/// </summary>
		protected void CreateControls()
		{
			m_NumericLines = new LMSNumericUpDown();
			m_NumericLines.Name = "m_NumericLines";
			m_NumericLines.DecimalPlaces = 0;
			m_NumericLines.Hexadecimal = false;
			m_NumericLines.Increment = 1;
			m_NumericLines.InterceptArrowKeys = false;
			m_NumericLines.RALVONOContextMenu = null;
			m_NumericLines.Location = new Point(10, 30);
			m_NumericLines.Maximum = Int64.MaxValue;
			// The minimum of 1 keeps the line count positive.
			m_NumericLines.Minimum = 1;
			m_NumericLines.Size = new Size(80,25);
			m_NumericLines.ThousandsSeparator = false;
			m_NumericLines.TextAlign = HorizontalAlignment.Right;
			m_NumericLines.TextSubmitted += new EventHandler(m_NumericLines_TextSubmitted);
			m_NumericLines.ValueChanged += new EventHandler(m_NumericLines_ValueChanged);
			m_NumericLines.Visible=!m_bPointBleachMode;
			
			// Text box
			m_TextBoxTime = new RALVONOTextBox();
			m_TextBoxTime.Name = "m_TextBoxTime";
			m_TextBoxTime.RALVONOContextMenu = null;
			m_TextBoxTime.Location = new Point(10,m_NumericLines.Bottom + 10);
			m_TextBoxTime.Size = new Size(80,25);
			m_TextBoxTime.TextAlign = HorizontalAlignment.Right;
			m_TextBoxTime.TextSubmitted += new EventHandler(m_TextBoxTime_TextSubmitted);
			m_TextBoxTime.ReadOnly = m_bPointBleachMode;

			// Checkbox MINIMIZE
			m_CheckBoxMinimize = new LMSCheckBox();
			m_CheckBoxMinimize.Name = "m_CheckBoxMinimize";
			m_CheckBoxMinimize.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_CheckBoxMinimize.Text = "minimize";
			m_CheckBoxMinimize.Location = new Point(10, m_TextBoxTime.Bottom + 10);
			m_CheckBoxMinimize.Size = new Size(80, 23);
			m_CheckBoxMinimize.Checked = false;
			// Created hidden and unchecked, and nothing shown here makes it visible.
			m_CheckBoxMinimize.Visible = false;

			m_CheckBoxMinimize.CheckAlign=ContentAlignment.MiddleRight;

			m_CheckBoxMinimize.CheckedChanged +=new EventHandler(m_CheckBoxMinimize_CheckedChanged);

			// Button DELETE
			m_ButtonDelete = new LMSButton();
			m_ButtonDelete.Name="m_ButtonDelete";
			m_ButtonDelete.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			m_ButtonDelete.Location = new Point(10, m_CheckBoxMinimize.Bottom + 15);
			m_ButtonDelete.FixButtonSize = ButtonSize.Small;
			
			m_ButtonDelete.Width = 80;
			m_ButtonDelete.Text = "Delete";
			m_ButtonDelete.Click += new EventHandler(m_ButtonDelete_Click);
			// add controls

			this.Controls.Add(m_NumericLines);
			this.Controls.Add(m_TextBoxTime);
			this.Controls.Add(m_CheckBoxMinimize);
			this.Controls.Add(m_ButtonDelete);
		}
		
		protected void UpdateControls()
		{
			try
			{
				if (m_DefinitionStep!=null)
				{
					int lines = (int)m_DefinitionStep.LineCount.Get();
					double dblTime = (double)m_DefinitionStep.Time.Get();
					EFRAPDefinitionStep eStep = (EFRAPDefinitionStep)m_DefinitionStep.StepType.Get();
					// A resource string ending in "1" is cut at its first "1". For example,
					// "Bleach1" becomes "Bleach", and "Step 1 of 1" becomes "Step ".
					string strText = ResLibrary.ResObj.Instance.GetString(eStep.ToString());
					if (strText.EndsWith("1"))
						strText = strText.Remove(strText.IndexOf("1"));
					this.Text = strText;

					// Uses ValueWithoutEvent rather than Value while refreshing from the node,
					// keeping the refresh apart from the ValueChanged write-back path.
					m_NumericLines.ValueWithoutEvent = (decimal)Convert.ToInt32(lines);
					// Shows three decimals, so a time of 1.5 appears as "1.500".
					m_TextBoxTime.Text = dblTime.ToString("0.000");				
				}
			}
			catch (Exception Ex)
			{
				// Exceptions are traced and swallowed, so a failed read leaves the controls
				// showing their previous values.
				DebugSystem.Trace(Ex.ToString());
			}
		}

		protected void SendStepChangedEvent()
		{
			// Raised only when listeners are attached.
			if (StepChanged!=null)
				StepChanged(this, new EventArgs());
		}
	}
}
