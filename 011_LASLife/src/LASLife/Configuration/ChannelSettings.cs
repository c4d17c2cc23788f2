/*
 * Shows and edits one DAQ channel's settings in a single row: active flag, minimum and maximum
 * voltage, description text and display color. The constructor registers an observer on the
 * channel's five state entries and on the configuration's CanDoActivateChannel entry, builds the
 * controls from the current values, and wires their events. Edits are written back through the
 * entries' Set and followed by m_Observer.Update. The UpdateEvent handler pulls into the controls
 * only the entries the observer reports as changed. Voltage input is clamped to the
 * configuration's global range and rejected if it would put the minimum above the maximum.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using HWServerConnection;
using VelmeTro.GUI;
using SoftwarePatterns;

namespace LASLife.Configuration
{
	public sealed class ChannelSettings : RALVONOPanel
	{
		/// <summary>
		/// Created in the constructor and released in Dispose, which also nulls it so a second
		/// Dispose skips it.
		/// </summary>
		private	IObserver							m_Observer	= null;
		/// <summary>
		/// The channel node every handler reads and writes; it is dereferenced at once in the
		/// constructor, so a null channel throws there.
		/// </summary>
		private	ServerStateNode_DAQChannel			m_Channel	= null;
		/// <summary>
		/// A single dialog is reused for every click; it starts at black rather than the channel's
		/// color, so the color it shows first can differ from the patch.
		/// </summary>
		private	RALVONOColorDialog						m_ColorDialog;
		private	LMSCheckBox							CheckBoxChannel;
		private	RALVONOTextBox							TextBoxMinVoltage;
		private	RALVONOTextBox							TextBoxMaxVoltage;
		private	RALVONOTextBox							TextBoxUserDefName;
		private	LMSLabel							LabelMin;
		private	LMSLabel							LabelMax;
		private	LMSLabel							LabelName;
		private	LMSLabel							LabelColor;
		private	LMSPictureBox						ColorPatch;

		public ChannelSettings(ServerStateNode_DAQChannel Channel)
		{
			m_Channel = Channel;

			// Registering each entry is what lets HasEntryChanged in m_Observer_UpdateEvent report
			// it; an entry left unregistered here would never refresh its control.
			m_Observer = SubjectManager.CreateObserver("ChannelSettings");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(m_Observer_UpdateEvent);
			m_Observer.Register(m_Channel.VoltageMax);
			m_Observer.Register(m_Channel.VoltageMin);
			m_Observer.Register(m_Channel.IsActive);
			m_Observer.Register(m_Channel.UserDefName);
			m_Observer.Register(m_Channel.UserDefColor);
			m_Observer.Register(ServerStateNode_Root.Instance.DAQConfiguration.CanDoActivateChannel);
			
			CheckBoxChannel = new LMSCheckBox();
			CheckBoxChannel.Name = "CheckBoxChannel";
			// Every later control is placed from the previous control's Right, so changing one
			// width shifts all controls to its right.
			CheckBoxChannel.Location = new Point(1,1);
			CheckBoxChannel.Width  = 90;
			CheckBoxChannel.Height = 30;
			// Checked is set before CheckedChanged is hooked, so loading the initial value does
			// not write IsActive back to the channel.
			CheckBoxChannel.Checked = (bool)m_Channel.IsActive.Get();
			CheckBoxChannel.TabIndex = 0;
			CheckBoxChannel.CheckedChanged += new EventHandler(CheckBoxChannel_CheckedChanged);		
			
			LabelMin = new LMSLabel();
			LabelMin.Name = "LabelMin";
			LabelMin.Location = new Point(CheckBoxChannel.Right+10,CheckBoxChannel.Top-1);
			LabelMin.Width  = 65;
			LabelMin.Height = 30;
			LabelMin.Text = "Min Voltage:";
			LabelMin.TextAlign = ContentAlignment.MiddleLeft;
			LabelMin.TabIndex = 1;
			
			TextBoxMinVoltage = new RALVONOTextBox();
			TextBoxMinVoltage.Name = "TextBoxMinVoltage";
			TextBoxMinVoltage.Location = new Point(LabelMin.Right+3, CheckBoxChannel.Top);
			TextBoxMinVoltage.Width  = 50;
			TextBoxMinVoltage.Height = 30;
			TextBoxMinVoltage.TabIndex = 2;
			TextBoxMinVoltage.TextSubmitted += new EventHandler(TextBoxMinVoltage_TextSubmitted);
			TextBoxMinVoltage.LostFocus += new EventHandler(OnTextMinVoltageBoxLostFocus);
			TextBoxMinVoltage.Text = Convert.ToString((double)m_Channel.VoltageMin.Get());
			
			LabelMax = new LMSLabel();
			LabelMax.Name = "LabelMin";
			LabelMax.Location = new Point(TextBoxMinVoltage.Right+10, CheckBoxChannel.Top-1);
			LabelMax.Width  = 65;
			LabelMax.Height = 30;
			LabelMax.Text = "Max Voltage:";
			LabelMax.TextAlign = ContentAlignment.MiddleLeft;
			LabelMax.TabIndex = 3;
			
			TextBoxMaxVoltage = new RALVONOTextBox();
			TextBoxMaxVoltage.Name = "TextBoxMaxVoltage";
			TextBoxMaxVoltage.Location = new Point(LabelMax.Right+3, TextBoxMaxVoltage.Top);
			TextBoxMaxVoltage.Width  = 50;
			TextBoxMaxVoltage.Height = 30;
			TextBoxMaxVoltage.TabIndex = 4;
			TextBoxMaxVoltage.TextSubmitted += new EventHandler(TextBoxMaxVoltage_TextSubmitted);
			TextBoxMaxVoltage.LostFocus += new EventHandler(OnTextMaxVoltageBoxLostFocus);
			TextBoxMaxVoltage.Text = Convert.ToString((double)m_Channel.VoltageMax.Get());

			LabelName = new LMSLabel();
			LabelName.Name = "LabelName";
			LabelName.Location = new Point(TextBoxMaxVoltage.Right+10,CheckBoxChannel.Top-1);
			LabelName.Width  = 65;
			LabelName.Height = 30;
			LabelName.Text = "Description:";
			LabelName.TextAlign = ContentAlignment.MiddleLeft;
			LabelName.TabIndex = 5;
			
			TextBoxUserDefName = new RALVONOTextBox();
			TextBoxUserDefName.Name = "TextBoxUserDefName";
			TextBoxUserDefName.Location = new Point(LabelName.Right+3, CheckBoxChannel.Top);
			TextBoxUserDefName.Width  = 60;
			TextBoxUserDefName.Height = 30;
			TextBoxUserDefName.TabIndex = 6;
			TextBoxUserDefName.TextSubmitted += new EventHandler(TextBoxUserDefName_TextSubmitted);
			TextBoxUserDefName.LostFocus +=new EventHandler(OnTextUserDefNameBoxLostFocus);
			TextBoxUserDefName.Text = m_Channel.UserDefName.Value;

			LabelColor = new LMSLabel();
			LabelColor.Name = "LabelColor";
			LabelColor.Location = new Point(TextBoxUserDefName.Right+10,CheckBoxChannel.Top-1);
			LabelColor.Width  = 50;
			LabelColor.Height = 30;
			LabelColor.Text =	"Color:";
			LabelColor.TextAlign = ContentAlignment.MiddleLeft;
			LabelColor.TabIndex = 7;
			
			// The color is kept as an unsigned Win32 COLORREF (0x00BBGGRR, so 0x000000FF is red)
			// and is cast to int for ColorTranslator.FromWin32.
			uint color = m_Channel.UserDefColor.Value;

			// Create the RALVONOColorDialog
			m_ColorDialog = new RALVONOColorDialog();
			m_ColorDialog.Color = System.Drawing.Color.Black;

			ColorPatch	= new LMSPictureBox();
			ColorPatch.LMSContextMenu = null;
			ColorPatch.Location		= new System.Drawing.Point(LabelColor.Right+3,CheckBoxChannel.Top);
			ColorPatch.Name			= "ColorPatch";
			ColorPatch.Size			= new System.Drawing.Size(30, 20);
			ColorPatch.BackColor	= ColorTranslator.FromWin32((int)color);
			ColorPatch.BorderStyle	= System.Windows.Forms.BorderStyle.FixedSingle;
			ColorPatch.TabIndex		= 8;
			ColorPatch.Click += new EventHandler(ColorPatch_Clicked);
		
			Controls.Add(TextBoxMaxVoltage);
			Controls.Add(TextBoxMinVoltage);
			Controls.Add(CheckBoxChannel);
			Controls.Add(TextBoxUserDefName);
			Controls.Add(LabelMin);
			Controls.Add(LabelMax);
			Controls.Add(LabelName);
			Controls.Add(LabelColor);
			Controls.Add(ColorPatch);

			// The panel has a fixed 600 by 30 size; controls placed past 600 pixels would be
			// clipped.
			Size = new Size(600, 30);
		}

		/// <summary>
		/// Refreshes only the controls whose entries the observer reports as changed, so unrelated
		/// controls keep any text the user is still typing.
		/// </summary>
		private void m_Observer_UpdateEvent(object source, EventArgs e)
		{
			if (m_Observer.HasEntryChanged(m_Channel.IsActive))
			{
				bool canActivate = (bool)(HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.CanDoActivateChannel.Get());
				// An IsActive change reaches the checkbox only while activation is allowed;
				// otherwise the checkbox keeps its previous state.
				if (canActivate)
				{
					CheckBoxChannel.Checked = (bool)m_Channel.IsActive.Get();
				}
			}
			
			if (m_Observer.HasEntryChanged(m_Channel.VoltageMin))
			{	
				TextBoxMinVoltage.Text = ((double)m_Channel.VoltageMin.Get()).ToString();
			}

			if (m_Observer.HasEntryChanged(m_Channel.VoltageMax))
			{
				TextBoxMaxVoltage.Text = ((double)m_Channel.VoltageMax.Get()).ToString();
			}
			
			if (m_Observer.HasEntryChanged(m_Channel.UserDefName))
			{
				TextBoxUserDefName.Text = m_Channel.UserDefName.Value;
			}
			
			if (m_Observer.HasEntryChanged(m_Channel.UserDefColor))
			{
				ColorPatch.BackColor = ColorTranslator.FromWin32((Int32)m_Channel.UserDefColor.Value);
			}

			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.DAQConfiguration.CanDoActivateChannel))
			{
				bool canActivate = (bool)(HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.CanDoActivateChannel.Get());
				bool isActives   = (bool)(m_Channel.IsActive.Get());
				// The checkbox is disabled only when activation is not allowed and the channel is
				// inactive, so an already active channel can still be unchecked.
				if ((!canActivate) && (!isActives))
				{
					CheckBoxChannel.Enabled = false;
				}
				else
				{
					CheckBoxChannel.Enabled = true;
				}
			}
			
		}

		/// <summary>
		/// The base panel is disposed first, then the observer, so no further update events reach
		/// this panel's handlers.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );

			if (m_Observer != null)
			{
				m_Observer.Dispose();
				m_Observer = null;
			}
		}

		/// <summary>
		/// Validates the typed minimum when the box loses focus. oldStr holds the stored minimum so
		/// the box can be restored on any rejection.
		/// </summary>
		private void OnTextMinVoltageBoxLostFocus(object sender, System.EventArgs e)
		{
			double minVal = (double)m_Channel.VoltageMin.Get();
			double maxVal = (double)m_Channel.VoltageMax.Get();
			string oldStr = minVal.ToString();
			try
			{

				double min   = (double)HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.VoltageMin.Get();
				double max   = (double)HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.VoltageMax.Get();
				 
				// Check min value 
				minVal = Convert.ToDouble(TextBoxMinVoltage.Text);
				// Clamps to the configuration range: with a range of -10 to 10, typing 15 gives
				// 10, and typing -20 gives -10.
				minVal = Math.Min(Math.Max(minVal,min),max);

				// Compared against the channel's stored maximum, not the global one; with a
				// clamped 10 and a channel maximum of 5 the value is rejected.
				if (minVal > maxVal)
				{
					RALVONOMessageBox.Show("Min cannot be greater than Maximum");
					TextBoxMinVoltage.Text = oldStr;
				}
				else
				{
					m_Channel.VoltageMin.Set(minVal);
					// Even after a successful Set the box shows the old value again; the new value
					// only appears once the observer reports VoltageMin as changed.
					TextBoxMinVoltage.Text = oldStr;
                    m_Observer.Update();
				}
			}
			catch
			{
				RALVONOMessageBox.Show("Wrong string format !");
				TextBoxMinVoltage.Text = oldStr;
			}
		}

		/// <summary>
		/// Mirror of the minimum handler for the maximum, run when the box loses focus.
		/// </summary>
		private void OnTextMaxVoltageBoxLostFocus(object sender, System.EventArgs e)
		{
			double maxVal = (double)m_Channel.VoltageMax.Get();
			double minVal = (double)m_Channel.VoltageMin.Get();
			string oldStr = maxVal.ToString();
			try
			{
				double min   = (double)HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.VoltageMin.Get();
				double max   = (double)HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.VoltageMax.Get();

				// Check max value 
				maxVal = Convert.ToDouble(TextBoxMaxVoltage.Text);
				// Clamps high first and then low, so if the global minimum exceeded the global
				// maximum the result would be the global minimum.
				maxVal = Math.Max(Math.Min(maxVal,max),min);

				// Rejected when the clamped value falls below the channel's stored minimum, for
				// example 2 against a minimum of 3.
				if (maxVal < minVal)
				{
					RALVONOMessageBox.Show("Min cannot be greater than Maximum");
					TextBoxMaxVoltage.Text = oldStr;
				}
				else
				{
					m_Channel.VoltageMax.Set(maxVal);
					TextBoxMaxVoltage.Text = oldStr;
					m_Observer.Update();
				}
			}
			catch (Exception ex)
			{
				RALVONOMessageBox.Show("Wrong string format !" + ex.Message);
				TextBoxMaxVoltage.Text = oldStr;
			}
		}

		/// <summary>
		/// Stores whatever text the box holds, with no checks; on an exception the message is shown
		/// but the box keeps the rejected text.
		/// </summary>
		private void OnTextUserDefNameBoxLostFocus(object sender, System.EventArgs e)
		{
			string name = TextBoxUserDefName.Text;

			try
			{
				m_Channel.UserDefName.Set(name);
				m_Observer.Update();
			}
			catch(Exception ex)
			{
				RALVONOMessageBox.Show("Wrong string format !" + ex.Message);
			}
		}

		/// <summary>
		/// Same write as the focus-loss path, triggered by submitting the text.
		/// </summary>
		private void TextBoxUserDefName_TextSubmitted(object sender, System.EventArgs e)
		{
			string name = TextBoxUserDefName.Text;

			try
			{
				m_Channel.UserDefName.Set(name);
				m_Observer.Update();
			}
			catch(Exception ex)
			{
				RALVONOMessageBox.Show("Wrong string format !" + ex.Message);
			}
		}

		/// <summary>
		/// Same validation as OnTextMaxVoltageBoxLostFocus, but the range conflict is reported on
		/// the text box itself, and on success the typed text is left in place.
		/// </summary>
		private void TextBoxMaxVoltage_TextSubmitted(object sender, System.EventArgs e)
		{

			double maxVal = (double)m_Channel.VoltageMax.Get();
			double minVal = (double)m_Channel.VoltageMin.Get();
			string oldStr = maxVal.ToString();
			try
			{
				double min   = (double)HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.VoltageMin.Get();
				double max   = (double)HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.VoltageMax.Get();

				// Check max value 
				maxVal = Convert.ToDouble(TextBoxMaxVoltage.Text);
				maxVal = Math.Max(Math.Min(maxVal,max),min);

				if (maxVal < minVal)
				{
					TextBoxMaxVoltage.ShowValidationMessage("Min cannot be greater than Maximum");
					TextBoxMaxVoltage.Text = oldStr;
				}
				else
				{
					m_Channel.VoltageMax.Set(maxVal);
					m_Observer.Update();
				}
			}
			catch (Exception ex)
			{
				RALVONOMessageBox.Show("Wrong string format !" + ex.Message);
				TextBoxMaxVoltage.Text = oldStr;
			}
		}

		/// <summary>
		/// Same validation as OnTextMinVoltageBoxLostFocus, but reported on the text box itself,
		/// and successful input is not reset to the old text.
		/// </summary>
		private void TextBoxMinVoltage_TextSubmitted(object sender, System.EventArgs e)
		{
			double minVal = (double)m_Channel.VoltageMin.Get();
			double maxVal = (double)m_Channel.VoltageMax.Get();
			string oldStr = minVal.ToString();
			try
			{

				double min   = (double)HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.VoltageMin.Get();
				double max   = (double)HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.VoltageMax.Get();
				 
				// Check min value 
				minVal = Convert.ToDouble(TextBoxMinVoltage.Text);
				minVal = Math.Min(Math.Max(minVal,min),max);

				if (minVal > maxVal)
				{
					TextBoxMinVoltage.ShowValidationMessage("Min cannot be greater than Maximum");
					TextBoxMinVoltage.Text = oldStr;
				}
				else
				{
					m_Channel.VoltageMin.Set(minVal);
					m_Observer.Update();
				}
			}
			catch
			{
				RALVONOMessageBox.Show("Wrong string format !");
				TextBoxMinVoltage.Text = oldStr;
			}
		
		}

		/// <summary>
		/// The patch and the channel are changed only when the dialog returns OK; cancelling leaves
		/// both as they were.
		/// </summary>
		private void ColorPatch_Clicked(object sender, System.EventArgs e)
		{
			
			if (m_ColorDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				ColorPatch.BackColor = m_ColorDialog.Color;
				// ToWin32 drops the alpha channel, so only the red, green and blue parts are
				// stored.
				m_Channel.UserDefColor.Set((uint)ColorTranslator.ToWin32(m_ColorDialog.Color));
				m_Observer.Update();
			}

		}

		/// <summary>
		/// Any change to Checked, from the user or from the update handler, writes the state back
		/// to the channel and calls Update.
		/// </summary>
		private void CheckBoxChannel_CheckedChanged(object sender, EventArgs e)
		{
			m_Channel.IsActive.Set(CheckBoxChannel.Checked);
			m_Observer.Update();
		}

		/// <summary>
		/// Reads and sets only the checkbox caption; it is not stored in the channel and is
		/// separate from UserDefName.
		/// </summary>
		public String ChannelName
		{
			get
			{
				return CheckBoxChannel.Text;
			}
			set
			{
				CheckBoxChannel.Text = value;
			}
		}
	}
}
