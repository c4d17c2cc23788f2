/*
 * Builds a test configuration tab whose controls mirror the playground entries of the server test
 * node: two numeric values, two sliders each paired with a text box, and two buttons that run
 * playground commands. The constructor registers the four value entries with the observer and
 * reads labels, slider ranges and starting values once. It then places every control at fixed
 * pixel offsets on one tab page. User edits are parsed and written to the entries. The observer
 * handler copies any changed entry back into its controls, which keeps a slider and its text box
 * in step whichever one the user edits. Text that fails to parse shows a validation message and
 * keeps focus.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using VelmeTro.GUI;

namespace LASLife.Configuration
{
	/// <summary>
	/// User interface for the playground test configuration tab
	/// </summary>
	public class ConfigModulePlayground : ConfigBaseModule
	{

		LMSLabel m_LabelValue1 = new LMSLabel();
		RALVONOTextBox m_TextBoxValue1 = new RALVONOTextBox();

		LMSLabel m_LabelValue2 = new LMSLabel();
		RALVONOTextBox m_TextBoxValue2 = new RALVONOTextBox();

		LMSLabel m_LabelTrackBar1 = new LMSLabel();
		RALVONOTrackBar m_TrackBar1 = new RALVONOTrackBar();
		LMSLabel m_LabelTrackBar1Range = new LMSLabel();
		RALVONOTextBox m_TextBoxTrackBar1Value = new RALVONOTextBox();

		LMSLabel m_LabelTrackBar2 = new LMSLabel();
		RALVONOTrackBar m_TrackBar2 = new RALVONOTrackBar();
		LMSLabel m_LabelTrackBar2Range = new LMSLabel();
		RALVONOTextBox m_TextBoxTrackBar2Value = new RALVONOTextBox();

		RALVONOTextBox m_TextBoxParam1 = new RALVONOTextBox();
		LMSButton m_Button1 = new LMSButton();

		RALVONOTextBox m_TextBoxParam2 = new RALVONOTextBox();
		LMSButton m_Button2 = new LMSButton();

		/// <summary>
		/// Constructor method. The initialization of the graphical user interface should    
		/// be placed here.
		/// </summary>
		public ConfigModulePlayground()
		{
			// Only these four entries drive OnUpdateObserver; the labels, titles and slider limits
			// are read once below and are not refreshed later.
			m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Test.PlaygroundValue1);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Test.PlaygroundValue2);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Test.PlaygroundSlider1Value);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Test.PlaygroundSlider2Value);
			//
			// populate the tabpage (single page -> no need to resize collection)
			// using abolute positions
			//
			m_TabControl.Size = new System.Drawing.Size(m_TabControl.Size.Width, 500);
			// The tab control is fixed at 500 px high, and the module height follows it with a 40
			// px margin below.
			Height = m_TabControl.Bottom + 40;

			// Every position is relative to these offsets, so moving the whole layout means
			// changing only them.
			int i_Left = 0;
			int i_Top = 0;

			m_LabelValue1.Text = HWServerConnection.ServerStateNode_Root.Instance.Test.PlaygroundValue1Label.Value;
			AddControl(m_TabPageBlank, m_LabelValue1, i_Left+10, i_Top+20, 150, 20);
			m_TextBoxValue1.TextAlign = HorizontalAlignment.Right;
			m_TextBoxValue1.Text = HWServerConnection.ServerStateNode_Root.Instance.Test.PlaygroundValue1.Value.ToString();
			m_TextBoxValue1.TextSubmitted += new System.EventHandler(TextBoxValue1_TextSubmitted);
			// Text boxes sit 3 px higher than their labels, and trackbars 6 px higher, to line up
			// with the label text.
			AddControl(m_TabPageBlank, m_TextBoxValue1, i_Left+160, i_Top+20-3, 150, 20);

			m_LabelValue2.Text = HWServerConnection.ServerStateNode_Root.Instance.Test.PlaygroundValue2Label.Value;
			AddControl(m_TabPageBlank, m_LabelValue2, i_Left+10, i_Top+50, 150, 20);
			m_TextBoxValue2.TextAlign = HorizontalAlignment.Right;
			m_TextBoxValue2.Text = HWServerConnection.ServerStateNode_Root.Instance.Test.PlaygroundValue2.Value.ToString();
			m_TextBoxValue2.TextSubmitted += new System.EventHandler(TextBoxValue2_TextSubmitted);
			AddControl(m_TabPageBlank, m_TextBoxValue2, i_Left+160, i_Top+50-3, 150, 20);

			m_LabelTrackBar1.Text = HWServerConnection.ServerStateNode_Root.Instance.Test.PlaygroundSlider1Label.Value;
			AddControl(m_TabPageBlank, m_LabelTrackBar1, i_Left+10, i_Top+100, 150, 20);
			// Minimum and Maximum are assigned before Value, so the starting value is placed
			// within the server's limits rather than the control's defaults.
			m_TrackBar1.Minimum = HWServerConnection.ServerStateNode_Root.Instance.Test.PlaygroundSlider1Min.Value;
			m_TrackBar1.Maximum = HWServerConnection.ServerStateNode_Root.Instance.Test.PlaygroundSlider1Max.Value;
			m_TrackBar1.Value = HWServerConnection.ServerStateNode_Root.Instance.Test.PlaygroundSlider1Value.Value;
			// The handler is attached after the starting Value is set, so building the page does
			// not write the value back to the server.
			m_TrackBar1.ValueChanged += new System.EventHandler(TrackBar1_ValueChanged);
			AddControl(m_TabPageBlank, m_TrackBar1, i_Left+160, i_Top+100-6, 200, 20);
			// Shows the range, for example "(0 - 100)" for limits 0 and 100.
			m_LabelTrackBar1Range.Text = "(" + m_TrackBar1.Minimum.ToString() + " - " + m_TrackBar1.Maximum + ")";
			// Placed from the trackbar's Right edge, so it follows the trackbar's width; the value
			// box is in turn placed from this label's Right edge.
			AddControl(m_TabPageBlank, m_LabelTrackBar1Range, m_TrackBar1.Right + 6, i_Top+100, 70, 20);
			m_TextBoxTrackBar1Value.Text = m_TrackBar1.Value.ToString();
			m_TextBoxTrackBar1Value.TextAlign = HorizontalAlignment.Right;
			m_TextBoxTrackBar1Value.TextSubmitted += new System.EventHandler(TextBoxTrackBar1Value_TextSubmitted);
			AddControl(m_TabPageBlank, m_TextBoxTrackBar1Value, m_LabelTrackBar1Range.Right, i_Top+100-3, 50, 20);


			m_LabelTrackBar2.Text = HWServerConnection.ServerStateNode_Root.Instance.Test.PlaygroundSlider2Label.Value;
			AddControl(m_TabPageBlank, m_LabelTrackBar2, i_Left+10, i_Top+130, 150, 20);
			m_TrackBar2.Minimum = HWServerConnection.ServerStateNode_Root.Instance.Test.PlaygroundSlider2Min.Value;
			m_TrackBar2.Maximum = HWServerConnection.ServerStateNode_Root.Instance.Test.PlaygroundSlider2Max.Value;
			m_TrackBar2.Value = HWServerConnection.ServerStateNode_Root.Instance.Test.PlaygroundSlider2Value.Value;
			m_TrackBar2.ValueChanged += new System.EventHandler(TrackBar2_ValueChanged);
			AddControl(m_TabPageBlank, m_TrackBar2, i_Left+160, i_Top+130-6, 200, 20);
			m_LabelTrackBar2Range.Text = "(" + m_TrackBar2.Minimum.ToString() + " - " + m_TrackBar2.Maximum + ")";
			AddControl(m_TabPageBlank, m_LabelTrackBar2Range, m_TrackBar2.Right + 6, i_Top+130, 70, 20);
			m_TextBoxTrackBar2Value.Text = m_TrackBar2.Value.ToString();
			m_TextBoxTrackBar2Value.TextAlign = HorizontalAlignment.Right;
			m_TextBoxTrackBar2Value.TextSubmitted += new System.EventHandler(TextBoxTrackBar2Value_TextSubmitted);
			AddControl(m_TabPageBlank, m_TextBoxTrackBar2Value, m_LabelTrackBar2Range.Right, i_Top+130-3, 50, 20);

			m_TextBoxParam1.TextAlign = HorizontalAlignment.Right;
			// The parameter boxes are not bound to any server entry; they only share a row with
			// their button.
			AddControl(m_TabPageBlank, m_TextBoxParam1, i_Left+10, i_Top+203, 150, 20);
			m_Button1.Text = HWServerConnection.ServerStateNode_Root.Instance.Test.PlaygroundButton1Label.Value;
			m_Button1.Click += new System.EventHandler(Button1_Click);
			AddControl(m_TabPageBlank, m_Button1, m_TextBoxParam1.Right+5, i_Top+200, 150, 20);

			m_TextBoxParam2.TextAlign = HorizontalAlignment.Right;
			AddControl(m_TabPageBlank, m_TextBoxParam2, i_Left+10, i_Top+233, 150, 20);
			m_Button2.Text = HWServerConnection.ServerStateNode_Root.Instance.Test.PlaygroundButton2Label.Value;
			m_Button2.Click += new System.EventHandler(Button2_Click);
			AddControl(m_TabPageBlank, m_Button2, m_TextBoxParam2.Right+5, i_Top+230, 150, 20);
		}
		/// <summary>
		/// Sets position and size before adding the control to the container's collection.
		/// </summary>
		void AddControl(Control Container, Control Control, int nLeft, int nTop, int nWidth, int nHeight)
		{
			Control.Left = nLeft;
			Control.Top = nTop;
			Control.Width = nWidth;
			Control.Height = nHeight;
			Container.Controls.Add(Control);
		}

		/// <summary>
		/// Runs the second playground command.
		/// </summary>
		private void Button2_Click(object sender, System.EventArgs e)
		{
			// A new command is built per click, and its Do result is ignored.
			HWServerConnection.CommandPlayground2 Command = new HWServerConnection.CommandPlayground2();
			Command.Do();
		}

		/// <summary>
		/// Runs the first playground command.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			HWServerConnection.CommandPlayground1 Command = new HWServerConnection.CommandPlayground1();
			Command.Do();
		}
		private void TextBoxValue1_TextSubmitted(object sender, EventArgs e)
		{
			try
			{
				// Double.Parse uses the current culture, and a bad format, an overflow or a
				// failing setter all end in the validation message below.
				HWServerConnection.ServerStateNode_Root.Instance.Test.PlaygroundValue1.Value = Double.Parse(m_TextBoxValue1.Text);
			}
			catch (System.Exception)
			{
				m_TextBoxValue1.ShowValidationMessage("Invalid number");
				// Focus returns to the box so the user can correct the entry at once.
				m_TextBoxValue1.Focus();
			}
		}
		private void TextBoxValue2_TextSubmitted(object sender, EventArgs e)
		{
			try
			{
				HWServerConnection.ServerStateNode_Root.Instance.Test.PlaygroundValue2.Value = Double.Parse(m_TextBoxValue2.Text);
			}
			catch (System.Exception)
			{
				m_TextBoxValue2.ShowValidationMessage("Invalid number");
				m_TextBoxValue2.Focus();
			}
		}

		private void TrackBar1_ValueChanged(object sender, System.EventArgs e)
		{
			// Writes the slider position to the entry, then runs the observer so OnUpdateObserver
			// refreshes the paired text box.
			HWServerConnection.ServerStateNode_Root.Instance.Test.PlaygroundSlider1Value.Value = m_TrackBar1.Value;
			m_Observer.Update();
		}
		private void TextBoxTrackBar1Value_TextSubmitted(object sender, EventArgs e)
		{
			try
			{
				// Int32.Parse turns "42" into 42. After the write, the observer update moves the
				// trackbar and rewrites the box text.
				HWServerConnection.ServerStateNode_Root.Instance.Test.PlaygroundSlider1Value.Value = Int32.Parse(m_TextBoxTrackBar1Value.Text);
				m_Observer.Update();
			}
			catch (System.Exception)
			{
				// Non-integer text such as "4.5" fails to parse and lands here, leaving the entry
				// unchanged.
				m_TextBoxTrackBar1Value.ShowValidationMessage("Invalid integer");
				m_TextBoxTrackBar1Value.Focus();
			}
		}

		private void TrackBar2_ValueChanged(object sender, System.EventArgs e)
		{
			// Same path as slider 1, for the second slider entry.
			HWServerConnection.ServerStateNode_Root.Instance.Test.PlaygroundSlider2Value.Value = m_TrackBar2.Value;
			m_Observer.Update();
		}
		private void TextBoxTrackBar2Value_TextSubmitted(object sender, EventArgs e)
		{
			try
			{
				// Same parse-and-sync path as the first slider's text box.
				HWServerConnection.ServerStateNode_Root.Instance.Test.PlaygroundSlider2Value.Value = Int32.Parse(m_TextBoxTrackBar2Value.Text);
				m_Observer.Update();
			}
			catch (System.Exception)
			{
				m_TextBoxTrackBar2Value.ShowValidationMessage("Invalid integer");
				m_TextBoxTrackBar2Value.Focus();
			}
		}

		/// <summary>
		/// Disposes system resources occupied by the module.
		/// </summary>
		/// <param name="disposing">true, if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Managed components are released only on an explicit dispose, not from a finalizer;
			// the base class then finishes the cleanup.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Each entry is checked on its own, so only controls whose entry changed are overwritten,
		/// and the others keep whatever the user is editing.
		/// </summary>
		private void OnUpdateObserver(object sender, System.EventArgs e)
		{
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Test.PlaygroundValue1)) m_TextBoxValue1.Text = HWServerConnection.ServerStateNode_Root.Instance.Test.PlaygroundValue1.Value.ToString();
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Test.PlaygroundValue2)) m_TextBoxValue2.Text = HWServerConnection.ServerStateNode_Root.Instance.Test.PlaygroundValue2.Value.ToString();
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Test.PlaygroundSlider1Value))
			{
				// The trackbar and its text box are both set from the entry, which keeps the pair
				// in step after a change from either side.
				m_TrackBar1.Value = HWServerConnection.ServerStateNode_Root.Instance.Test.PlaygroundSlider1Value.Value;
				m_TextBoxTrackBar1Value.Text = HWServerConnection.ServerStateNode_Root.Instance.Test.PlaygroundSlider1Value.Value.ToString();
			}
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Test.PlaygroundSlider2Value))
			{
				m_TrackBar2.Value = HWServerConnection.ServerStateNode_Root.Instance.Test.PlaygroundSlider2Value.Value;
				m_TextBoxTrackBar2Value.Text = HWServerConnection.ServerStateNode_Root.Instance.Test.PlaygroundSlider2Value.Value.ToString();
			}
		}

		/// <summary>
		/// Dynamic adjustment of the height of the tab page.
		/// </summary>
		protected override void RelocateTabControls()
		{
			// Puts the 500 px height back whenever the base layout has changed it; the check
			// avoids resizing when it is already correct.
			if(m_TabControl.Height!=500) m_TabControl.Size = new System.Drawing.Size(m_TabControl.Size.Width, 500);
		}

		#region Init Controls
		/// <summary>
		/// Initializes the name of the module.
		/// </summary>
		protected override void InitModule()
		{
			// The module name is fixed rather than taken from the server state.
			Name = "ConfigModulePlayground";
		}

		/// <summary>
		/// Initializes the controls used in the top part of the user interface
		/// (everything *before* the tab control).
		/// </summary>
		protected override void CreateControls()
		{
			InitDescriptionControls();
		}

		/// <summary>
		/// Initializes the controls used in this module.
		/// </summary>
		protected void InitDescriptionControls()
		{
			// Shows the top separator line and hides the bottom one. The hardware description
			// label is hidden, and the identifier label shows the playground title instead.
			TopLine = true;
			BottomLine = false;
			m_LabelHWDescription.Visible = false;
			m_LabelFWIdentifier.Text = HWServerConnection.ServerStateNode_Root.Instance.Test.PlaygroundTitle.Value;
		}
		#endregion
	}
}
