/*
 * Builds and maintains a configuration page with two panels. The acquisition panel has a
 * sample-rate slider, a text box and one ChannelSettings row per server DAQ channel. The trigger
 * panel lists each configured trigger with a High/Low choice that writes the trigger's Invert
 * flag. CreateControls builds everything in a fixed order, and from then on the page reads and
 * writes state nodes under ServerStateNode_Root.Instance directly. The slider, text box and
 * observer paths convert between a server rate and a slider position in OuterMin1..OuterMax1 by
 * linear scaling, write CurrentSampleRate and then call m_Observer.Update. Observer notifications
 * re-apply the current maximum rate to the slider and show or hide acquisition controls when
 * CanDoDAQ changes.
 */
using System;
using System.Text;

using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

using SoftwarePatterns;

using ResLibrary;

using CommonDataStructures;

using GUISubject;

using LASLife.Configuration;

using HWServerConnection;
using LMSRoutedInterfacesWrapper;

using VelmeTro.GUI;
using VelmeTro.General;


namespace LASLife.Configuration
{
	/// <summary>
	/// Configuration module for the data acquisition and the trigger settings.
	/// </summary>
	public class ConfigModuleElektrophysiology : ConfigBaseModule
	{
		/// <summary>
		/// Controls of the module
		/// </summary>
		protected VelmeTro.GUI.LMSControlPanel   m_ControlPanelAquisitionBox;
		/// <summary>
		/// Holds the trigger rows and their headers; UpdateTriggerConfigList sizes it to its rows
		/// and RelocateTabControls positions it.
		/// </summary>
		protected VelmeTro.GUI.LMSControlPanel   m_PanelTriggerConfig;
		/// <summary>
		/// Inner panel inside m_ControlPanelAquisitionBox that carries the rate slider, the text
		/// box and the channel rows; after creation its visibility follows CanDoDAQ.
		/// </summary>
		protected PanelDataAquisitionBox		          m_PanelAquisitionBox;

		/// <summary>
		/// Column headers of the trigger panel; their Left, Right and Bottom values place every
		/// trigger row, the divider and the painted line.
		/// </summary>
		protected VelmeTro.GUI.LMSLabel		  m_LabelPulseForm1;
		protected VelmeTro.GUI.LMSLabel		  m_LabelPulseForm2;
		protected VelmeTro.GUI.LMSLabel		  m_LabelINTriggerChannel;
		protected VelmeTro.GUI.LMSLabel		  m_LabelOUTTriggerChannel;

		protected VelmeTro.GUI.RALVONOPanel		  m_PanelDivider;

		// list of channels
		protected ArrayList m_ChannelList = new ArrayList();

		/// <summary>
		/// Creates the module and registers the observed nodes.
		/// </summary>
		public ConfigModuleElektrophysiology()
		{
			// The update handler is attached first and the seven nodes are registered after it.
			// Only CurrentMaxSampleRate and CanDoDAQ lead to work in that handler.
			LinkHelp("DLG_configuration_trigger_settings.html");

			m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(m_Observer_UpdateEvent);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Confocal.TriggerConfiguration.CountEntry);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.CurrentMaxChannelCount);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.SampleRateMax);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.SampleRateMin);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.CurrentSampleRate);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.CurrentMaxSampleRate);
			m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.CanDoDAQ);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
        }

		#region Observer updates
		/// <summary>
		/// Method gets called each time an observed node has been updated.
		/// </summary>
		/// <param name="source">The observer who called this method.</param>
		/// <param name="e">The event args.</param>
		private void m_Observer_UpdateEvent(object source, System.EventArgs e)
		{
			// Each node is tested separately with HasEntryChanged, so several branches can run in
			// one call. Changes to CountEntry, SampleRateMin, SampleRateMax and CurrentSampleRate
			// reach this handler but match no branch; in this class the trigger and channel lists
			// are rebuilt only in CreateControls.
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.CurrentMaxChannelCount))
			{
				// not necessary
			}
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.CurrentMaxSampleRate))
			{
				SetCurrentMaxSampleRateLimitation();
			}
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.CanDoDAQ))
			{			
				UpdateDAQAvailability();                
			}			
		}
		#endregion		

		#region Overridden functions
		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize (e);
		}


		/// <summary>
		/// Lays out the two panels inside the tab page and sizes m_TabControl to fit them. The
		/// acquisition panel's height depends on ElectroPhysiologyCanDoMode and on the trigger
		/// panel's height. The trigger panel moves below the acquisition panel only when CanDoDAQ
		/// is true.
		/// </summary>
		protected override void RelocateTabControls()
		{
			// overriden base method
			base.RelocateTabControls ();

			// set the acquisition panel first
			int height = 560;
			// The 560-pixel total is shared by both panels. In the second branch a trigger panel
			// 250 high leaves the acquisition panel 560 - 250 - 20 = 290 high, and the inner panel
			// fills it down to 10 pixels above its bottom.
			m_ControlPanelAquisitionBox.Location = new Point(5, 5);						
			m_ControlPanelAquisitionBox.Height = height;						

			// the trigger panel
			m_PanelTriggerConfig.Location = m_ControlPanelAquisitionBox.Location;

			// In Only_Triggers mode the trigger panel is hidden and the acquisition panel keeps
			// the full 560 height; in both branches the 620-wide inner panel sits inside the
			// 630-wide outer one.
			if ( GUISubject.GUISubjectNode.Instance.ElectroPhysiologyCanDoMode.Value == ECanDoModeEP.Only_Triggers )
			{
				m_PanelTriggerConfig.Visible = false;

				m_ControlPanelAquisitionBox.Width = 630;
				m_PanelAquisitionBox.Height = m_ControlPanelAquisitionBox.Height - m_PanelAquisitionBox.Top - 10;
				m_PanelAquisitionBox.Width = 620;
			}
			else
			{
				m_PanelTriggerConfig.Visible = true;

				m_ControlPanelAquisitionBox.Height = height - m_PanelTriggerConfig.Height - 20;
				m_ControlPanelAquisitionBox.Width = 630;
				m_PanelAquisitionBox.Height = m_ControlPanelAquisitionBox.Height - m_PanelAquisitionBox.Top - 10;
				m_PanelAquisitionBox.Width = 620;
			}

			// With DAQ available the trigger panel goes 20 pixels below the acquisition panel: a
			// Bottom of 5 + 290 = 295 puts it at y 315. Without DAQ it stays at (5, 5), where the
			// acquisition panel was created hidden.
			if ( HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.CanDoDAQ.Value == true )
			{
				m_PanelTriggerConfig.Location = new Point(m_ControlPanelAquisitionBox.Left, m_ControlPanelAquisitionBox.Bottom + 20);
			}

			// The tab control ends 40 pixels below whichever panel reaches lower, counting the
			// trigger panel even when hidden; the size is assigned only when the height differs.
			int iMaxBottom = Math.Max (m_PanelTriggerConfig.Bottom, m_ControlPanelAquisitionBox.Bottom);
			if ( m_TabControl.Height != (iMaxBottom + 40))
				m_TabControl.Size = new Size(m_TabControl.Size.Width, iMaxBottom + 40);
		}
		#endregion

		/// <summary>
		/// Stacks the ChannelSettings rows in list order, 32 pixels apart starting at 0, so three
		/// channels land at y 0, 32 and 64. Only Location is set. It runs after each rebuild of the
		/// list and whenever the acquisition control panel changes size.
		/// </summary>
		private void RelocateChannelPanels()
		{
			int y = 0;

			foreach (ChannelSettings ctrl in m_ChannelList)
			{
				ctrl.Location = new Point(0, y);
				y += 32;
			}
		}

		/// <summary>
		/// Inits the module.
		/// </summary>
		protected override void InitModule()
		{
			Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleTrigger_Caption");			
            Name = "ConfigModuleElektrophysiology";
        }

		/// <summary>
		/// Fills the header description controls inherited from the base module. It runs before the
		/// acquisition panel exists, so in UpdateDAQAvailability the null check skips the panel
		/// visibility and only the label is set.
		/// </summary>
		protected void InitDescriptionControls()
		{
			TopLine = true;
			BottomLine = false;

			m_PictureBox.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Electrophysiologie_enable");
			m_LabelHWIdentifier.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleTrigger_Type");
			// This replaces the resource text just put into m_LabelHWIdentifier with "E-Phys/Trig"
			// or "Triggers", depending on CanDoDAQ.
			UpdateDAQAvailability();
			m_LabelHWDescription.Visible = false;
			m_LabelFWIdentifier.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleTrigger_Version");
			m_LabelFWDescription.Text = "";
		}

		/// <summary>
		/// Reflects CanDoDAQ in the header label and in the inner acquisition panel. Only the inner
		/// panel is toggled here; the outer control panel's visibility is set once, when it is
		/// created.
		/// </summary>
		private void UpdateDAQAvailability()
		{
			if ( HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.CanDoDAQ.Value == true )
				m_LabelHWIdentifier.Text = "E-Phys/Trig";
			else
				m_LabelHWIdentifier.Text = "Triggers";

			if ( m_PanelAquisitionBox != null )
				m_PanelAquisitionBox.Visible  = HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.CanDoDAQ.Value;
		}

		/// <summary>
		/// Puts the server's current rate on the slider and in the text box, so it needs
		/// m_PanelAquisitionBox and runs after CreateAquisitionBoxControls. Here SampleRateMax
		/// holds CurrentMaxSampleRate and SampleRateHardwareMax holds SampleRateMax, the other way
		/// round from the event handlers below.
		/// </summary>
		private void InitDACSampleRate()
		{
			double SampleRate				= (double)HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.CurrentSampleRate.Get();
			double SampleRateMin			= (double)HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.SampleRateMin.Get();
			double SampleRateMax			= (double)HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.CurrentMaxSampleRate.Get();
			double SampleRateHardwareMax	= (double)HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.SampleRateMax.Get();
			int Value1		= m_PanelAquisitionBox.TrackBarSampleRate.Value1;
			double OuterMin	= m_PanelAquisitionBox.TrackBarSampleRate.OuterMin1;
			double OuterMax	= m_PanelAquisitionBox.TrackBarSampleRate.OuterMax1;

			// Maps the rate to a position over SampleRateMin..SampleRateMax. With the 0..1000
			// range set at creation, a minimum of 1000, a maximum of 101000 and a rate of 51000
			// give 50000 * 1000 / 100000 = 500; the int cast truncates. The position is assigned
			// through Value2WithoutEvent rather than Value2.
			m_PanelAquisitionBox.TrackBarSampleRate.Value2WithoutEvent
				= (int) ( (SampleRate - SampleRateMin) * (OuterMax-OuterMin) / (SampleRateHardwareMax-SampleRateMin) + OuterMin);
			// Value3 is the right-hand marker for the current maximum, scaled by the same factor
			// but without subtracting SampleRateMin first; with the numbers above and a current
			// maximum of 51000 it comes to 510.
			m_PanelAquisitionBox.TrackBarSampleRate.Value3
				= (int) (SampleRateMax *(OuterMax-OuterMin) / (SampleRateHardwareMax-SampleRateMin) + OuterMin);
			
			// The box shows the rate divided by 1000 and rounded to three decimals in the current
			// culture, so 51000 shows as 51 and 12345.6 as 12.346, or 12,346 where the comma is
			// the decimal separator.
			SampleRate = Math.Round( SampleRate/1000.0, 3);
				m_PanelAquisitionBox.TextBoxSampleRate.Text 
				= Convert.ToString(SampleRate, CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Each step depends on the ones before it. The header comes first, then the acquisition
		/// panel. The trigger panel follows, since its first X uses the acquisition panel's Right.
		/// Next come the slider values and the trigger rows, which need the column header labels,
		/// and last the channel rows. Finally the tab control ends 50 pixels below the lower panel
		/// and the module 40 below the tab control.
		/// </summary>
		protected override void CreateControls()
		{
			InitDescriptionControls();
			CreateAquisitionBoxControls();
			CreateTriggerControls();
			InitDACSampleRate();

			UpdateTriggerConfigList();
			UpdateDACChannelsList();

			int iMaxBottom = Math.Max (m_PanelTriggerConfig.Bottom, m_ControlPanelAquisitionBox.Bottom);
			m_TabControl.Size = new Size(m_TabControl.Size.Width, iMaxBottom + 50);
			Height = m_TabControl.Bottom + 40;
		}

		/// <summary>
		/// Creates the outer acquisition control panel and the inner PanelDataAquisitionBox on the
		/// blank tab page. The slider gets a 0..1000 position range with the right marker at 1000.
		/// Every rate conversion in this class reads OuterMin1 and OuterMax1 back instead of using
		/// these constants. The outer panel starts hidden when CanDoDAQ is false.
		/// </summary>
		protected void CreateAquisitionBoxControls()
		{
			m_ControlPanelAquisitionBox = new VelmeTro.GUI.LMSControlPanel();
			m_ControlPanelAquisitionBox.PanelStyle = ControlPanelStyle.Simple;
			m_ControlPanelAquisitionBox.Floating = false;
			m_ControlPanelAquisitionBox.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleEP_PanelAquisitionBox");
			m_ControlPanelAquisitionBox.CaptionLine = true;
			m_ControlPanelAquisitionBox.SizeChanged += new System.EventHandler(this.m_ControlPanelAquisitionBox_SizeChanged);
			m_ControlPanelAquisitionBox.Visible = HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.CanDoDAQ.Value;

			m_PanelAquisitionBox = new PanelDataAquisitionBox();
			m_PanelAquisitionBox.Location = new Point(8, 33);
			m_PanelAquisitionBox.TrackBarSampleRate.HideLeftMarker = true;
			m_PanelAquisitionBox.TrackBarSampleRate.RightMarkerAutopos = true;
			m_PanelAquisitionBox.TrackBarSampleRate.Value1 = 0;
			m_PanelAquisitionBox.TrackBarSampleRate.Value2 = 0;
			m_PanelAquisitionBox.TrackBarSampleRate.Value3 = 1000;
			m_PanelAquisitionBox.TrackBarSampleRate.OuterMin1 = 0;
			m_PanelAquisitionBox.TrackBarSampleRate.OuterMax1 = 1000;
			m_PanelAquisitionBox.TrackBarSampleRate.TickFrequency = 20;
			// Three paths change the rate: moving the slider, submitting text and leaving the text
			// box. Both text paths parse, clamp and map the same way and differ only in how a bad
			// value is reported.
			m_PanelAquisitionBox.TrackBarSampleRate.EventValue2Changed += new System.EventHandler(this.TrackBarSampleRate_EventValue2Changed);
			m_PanelAquisitionBox.TextBoxSampleRate.TextSubmitted += new EventHandler(TextBoxSampleRate_TextSubmitted);
			m_PanelAquisitionBox.TextBoxSampleRate.LostFocus += new EventHandler(TextBoxSampleRate_LostFocus);

			// Wraps the inner panel with an 8-pixel right margin and 10 below it;
			// RelocateTabControls later overrides these sizes.
			m_ControlPanelAquisitionBox.Size = new Size(m_PanelAquisitionBox.Right + 8, m_PanelAquisitionBox.Bottom + 10);
			m_ControlPanelAquisitionBox.Controls.Add(m_PanelAquisitionBox);
			// add the groupbox to the blank tabpage...
			this.m_TabPageBlank.Controls.Add(m_ControlPanelAquisitionBox);
		}
		
		/// <summary>
		/// Builds the trigger panel shell: IN and OUT trigger-channel headers, a pulse-form header
		/// beside each, and a 2-pixel divider. UpdateTriggerConfigList places its rows from these
		/// labels' Left, Right and Bottom, so this method must run first.
		/// </summary>
		protected void CreateTriggerControls()
		{
			m_PanelTriggerConfig = new VelmeTro.GUI.LMSControlPanel();
			m_PanelTriggerConfig.PanelStyle = ControlPanelStyle.Simple;
			m_PanelTriggerConfig.Floating = false;
			m_PanelTriggerConfig.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleEP_PanelTriggerConfig");
			m_PanelTriggerConfig.CaptionLine = true;
			m_PanelTriggerConfig.Size = new Size(300, 250);
			m_PanelTriggerConfig.Paint += new System.Windows.Forms.PaintEventHandler(this.m_PanelTriggerConfig_Paint);
			// This position beside the acquisition panel is temporary; RelocateTabControls moves
			// the panel.
			m_PanelTriggerConfig.Location = new Point(m_ControlPanelAquisitionBox.Right + 20, 33);

			// Create divider
			m_PanelDivider = new VelmeTro.GUI.RALVONOPanel();
			m_PanelDivider.BackColor = VelmeTro.General.LMSColor.DustyGray;
			m_PanelDivider.AutoScroll = false;
			m_PanelDivider.Anchor	  = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			// Its size and position are set again at the end of UpdateTriggerConfigList, once the
			// panel's final height is known.
			m_PanelDivider.Size		  = new Size(2, m_PanelTriggerConfig.Height-40);
			
			// Create Labels
			m_LabelINTriggerChannel = new VelmeTro.GUI.LMSLabel();
			m_LabelINTriggerChannel.Name = "m_LabelINTriggerChannel";
			m_LabelINTriggerChannel.Text = "IN-" + ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleEP_LabelTriggerChannel");
			m_LabelINTriggerChannel.Width = 100;
			// The IN column starts at x 10 and is 100 wide, so its pulse-form header follows at x
			// 120.
			m_LabelINTriggerChannel.Location = new Point(10, 30);
			m_LabelINTriggerChannel.Font = FontHelper.GetUnivers57Font(8f, FontStyle.Bold);
			m_LabelINTriggerChannel.TextAlign = ContentAlignment.MiddleLeft;

			m_LabelPulseForm1 = new VelmeTro.GUI.LMSLabel();
			m_LabelPulseForm1.Name = "m_LabelPulseForm1";
			m_LabelPulseForm1.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleEP_LabelPulseForm");
			m_LabelPulseForm1.Width = 100;
			m_LabelPulseForm1.Location = new Point(m_LabelINTriggerChannel.Right + 10, 30);
			m_LabelPulseForm1.Font = FontHelper.GetUnivers57Font(8f, FontStyle.Bold);
			m_LabelPulseForm1.TextAlign = ContentAlignment.MiddleLeft;

			m_LabelOUTTriggerChannel = new VelmeTro.GUI.LMSLabel();
			m_LabelOUTTriggerChannel.Name = "m_LabelOUTTriggerChannel";
			m_LabelOUTTriggerChannel.Text = "OUT-" + ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleEP_LabelTriggerChannel");
			m_LabelOUTTriggerChannel.Width = 100;
			// The OUT column starts at a fixed x 300, with its pulse-form header at 300 + 100 + 10
			// = 410.
			m_LabelOUTTriggerChannel.Location = new Point(300, 30);
			m_LabelOUTTriggerChannel.Font = FontHelper.GetUnivers57Font(8f, FontStyle.Bold);
			m_LabelOUTTriggerChannel.TextAlign = ContentAlignment.MiddleLeft;

			m_LabelPulseForm2 = new VelmeTro.GUI.LMSLabel();
			m_LabelPulseForm2.Name = "m_LabelPulseForm2";
			m_LabelPulseForm2.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleEP_LabelPulseForm");
			m_LabelPulseForm2.Width = 100;
			m_LabelPulseForm2.Location = new Point(m_LabelOUTTriggerChannel.Right + 10, 30);
			m_LabelPulseForm2.Font = FontHelper.GetUnivers57Font(8f, FontStyle.Bold);
			m_LabelPulseForm2.TextAlign = ContentAlignment.MiddleLeft;

			m_PanelTriggerConfig.Controls.AddRange(new System.Windows.Forms.Control[] {
				m_LabelINTriggerChannel,
				m_LabelPulseForm1,
				m_LabelOUTTriggerChannel,
				m_LabelPulseForm2,
				m_PanelDivider
				});

			this.m_TabPageBlank.Controls.Add(m_PanelTriggerConfig);
		}

		/// <summary>
		/// Rebuilds one row per trigger in TriggerConfiguration: a description label plus a panel
		/// with a High and a Low radio button. IN triggers and eNoTrigger stack in the left column
		/// and OUT triggers in the right, each column with its own running y. Old rows are found by
		/// the Names given here, so the headers and divider survive. The panel is then sized to the
		/// widest row and the taller column.
		/// </summary>
		protected void UpdateTriggerConfigList()
		{		
			// set the line-begins
			int yIN = m_LabelINTriggerChannel.Bottom + 15;
			// Both columns start 15 pixels below their header; both headers sit at y 30.
			int yOUT = m_LabelOUTTriggerChannel.Bottom + 15;
			
			// right border of all created controls, gives the panel's width
			int xMax = m_LabelINTriggerChannel.Left;
			
			// remove previous controls
			ArrayList removalList = new ArrayList();
			// Matches are collected first and removed in a second loop, because removing from
			// Controls while enumerating that same collection would disturb the enumeration.
			foreach ( Control c in m_PanelTriggerConfig.Controls )
			{
				if ( c.Name == "PanelRadioButtons" || c.Name == "TriggerDescriptionLabel" )
					removalList.Add(c);
			}
			foreach ( Control c in removalList )
				m_PanelTriggerConfig.Controls.Remove(c);

			// loop through the list and create new controls
			foreach (HWServerConnection.ServerStateNode_Trigger trigger in HWServerConnection.ServerStateNode_Root.Instance.Confocal.TriggerConfiguration)
			{
				// These defaults place a row in the IN column; any qualifier outside both case
				// groups below keeps them.
				int xLabel = m_LabelINTriggerChannel.Left;
				int xCandidate = m_LabelPulseForm1.Left;
				
				int TriggerChannelPosY = yIN;
				// The server stores the trigger as a number that is cast to
				// BRABETIX.ETriggerQualifier; its label is both the visible text and the key that
				// links the radio buttons back to this trigger.
				int TriggerChannel = (int) trigger.Trigger.Get();
				string text = GetTriggerText((BRABETIX.ETriggerQualifier)TriggerChannel);
				bool Invert = (bool)trigger.Invert.Get();

				switch ( (BRABETIX.ETriggerQualifier)TriggerChannel  )
				{
					case BRABETIX.ETriggerQualifier.eNoTrigger:
					case BRABETIX.ETriggerQualifier.eInTrigger1:
					case BRABETIX.ETriggerQualifier.eInTrigger2:
					case BRABETIX.ETriggerQualifier.eInTrigger3:
					case BRABETIX.ETriggerQualifier.eInTrigger4:
					case BRABETIX.ETriggerQualifier.eInTrigger5:
					case BRABETIX.ETriggerQualifier.eInTrigger6:
						xLabel = m_LabelINTriggerChannel.Left;
						xCandidate = m_LabelPulseForm1.Left;
						TriggerChannelPosY = yIN;
						break;
						
					case BRABETIX.ETriggerQualifier.eOutTrigger1:
					case BRABETIX.ETriggerQualifier.eOutTrigger2:
					case BRABETIX.ETriggerQualifier.eOutTrigger3:
					case BRABETIX.ETriggerQualifier.eOutTrigger4:
					case BRABETIX.ETriggerQualifier.eOutTrigger5:
					case BRABETIX.ETriggerQualifier.eOutTrigger6:
					case BRABETIX.ETriggerQualifier.eOutTrigger7:
					case BRABETIX.ETriggerQualifier.eOutTrigger8:
						xLabel = m_LabelOUTTriggerChannel.Left;
						xCandidate = m_LabelPulseForm2.Left;
						TriggerChannelPosY = yOUT;
						break;
				}
				
				#region create Label
				// The description label reuses the IN header's width in both columns.
				LMSLabel LabelTest			= new LMSLabel();
				LabelTest.Name				= "TriggerDescriptionLabel";
				LabelTest.Text				= text;
				LabelTest.Width				= m_LabelINTriggerChannel.Width;
				LabelTest.Location			= new Point(xLabel, TriggerChannelPosY);
				m_PanelTriggerConfig.Controls.Add(LabelTest);
				#endregion
				
				#region create High / Low buttons
				// Both buttons get the trigger label as Name and "High" or "Low" as Tag;
				// OnRadioButtonCheckedChanged uses these to find the trigger and the value. High
				// stands for Invert false, Low for true. The handler is attached before Checked is
				// assigned, so if that raises CheckedChanged the handler writes the same Invert
				// value back.
				LMSRadioButton radioButtonHigh = new LMSRadioButton();
				radioButtonHigh.Name			= text;
				radioButtonHigh.Tag				= "High";
				radioButtonHigh.Text			= ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleEP_RadioButtonHigh");
				radioButtonHigh.Size			= new Size(66, 23);
				radioButtonHigh.Location		= new Point(1, 1);
				radioButtonHigh.CheckedChanged	+= new EventHandler(OnRadioButtonCheckedChanged);
				radioButtonHigh.Checked			= !Invert;

				LMSRadioButton radioButtonLow	= new LMSRadioButton();
				radioButtonLow.Name				= text;
				radioButtonLow.Tag				= "Low";
				radioButtonLow.Text				= ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleEP_RadioButtonLow");
				radioButtonLow.Size				= new Size(66, 23);
				radioButtonLow.Location			= new Point(radioButtonHigh.Right + 5, 1);
				radioButtonLow.CheckedChanged	+= new EventHandler(OnRadioButtonCheckedChanged);
				radioButtonLow.Checked			= Invert;

				// Each pair sits in its own panel named PanelRadioButtons, which keeps pairs of
				// different rows in separate groups and lets the next rebuild find it. Width: High
				// at x 1 is 66 wide, Low starts at 67 + 5 = 72 and ends at 138, plus 1 gives 139.
				RALVONOPanel panel					= new RALVONOPanel();
				panel.Name						= "PanelRadioButtons";
				panel.Tag						= text;
				panel.Size						= new Size((int)(radioButtonLow.Right + 1), 25);
				panel.Location					= new Point((int)(xCandidate), LabelTest.Top-5);
				panel.Controls.Add(radioButtonHigh);
				panel.Controls.Add(radioButtonLow);
				m_PanelTriggerConfig.Controls.Add(panel);
				#endregion
				// xMax is the right edge of the widest row plus 10: an OUT row gives 410 + 139 +
				// 10 = 559, IN rows alone give 120 + 139 + 10 = 269.
				xMax = Math.Max(panel.Right + 10, xMax);
				
				// Advances the y of the column that got this row. panel.Bottom + 10 equals the
				// label top - 5 + 25 + 10, so rows in one column are 30 pixels apart.
				switch ( (BRABETIX.ETriggerQualifier)TriggerChannel  )
				{
					case BRABETIX.ETriggerQualifier.eNoTrigger:
					case BRABETIX.ETriggerQualifier.eInTrigger1:
					case BRABETIX.ETriggerQualifier.eInTrigger2:
					case BRABETIX.ETriggerQualifier.eInTrigger3:
					case BRABETIX.ETriggerQualifier.eInTrigger4:
					case BRABETIX.ETriggerQualifier.eInTrigger5:
					case BRABETIX.ETriggerQualifier.eInTrigger6:
						yIN = panel.Bottom + 10;
						break;
						
					case BRABETIX.ETriggerQualifier.eOutTrigger1:
					case BRABETIX.ETriggerQualifier.eOutTrigger2:
					case BRABETIX.ETriggerQualifier.eOutTrigger3:
					case BRABETIX.ETriggerQualifier.eOutTrigger4:
					case BRABETIX.ETriggerQualifier.eOutTrigger5:
					case BRABETIX.ETriggerQualifier.eOutTrigger6:
					case BRABETIX.ETriggerQualifier.eOutTrigger7:
					case BRABETIX.ETriggerQualifier.eOutTrigger8:
						yOUT = panel.Bottom + 10;
						break;
				}
			}
			// set the bottom
			int max = Math.Max(yIN, yOUT);
			// With no triggers the width stays 10, the IN header's Left, and the height is the
			// header bottom plus 15. The divider then goes 2 pixels right of the IN header and is
			// 40 pixels shorter than the panel.
			m_PanelTriggerConfig.Size = new Size(xMax, max);
			m_PanelDivider.Location		  = new Point(m_LabelINTriggerChannel.Right+2, m_LabelINTriggerChannel.Top);
			m_PanelDivider.Size = new Size(2, m_PanelTriggerConfig.Height-40);
		}

		/// <summary>
		/// Replaces the ChannelSettings rows with one new row per channel enumerated from
		/// DAQConfiguration. Old rows are removed from the inner panel and disposed before the list
		/// is cleared. Each new row is named from the channel's TerminalName, and
		/// RelocateChannelPanels stacks them.
		/// </summary>
		protected void UpdateDACChannelsList()
		{
			foreach ( ChannelSettings ctrl in m_ChannelList )
			{
				m_PanelAquisitionBox.RemoveChannel(ctrl);						
				ctrl.Dispose();
			}

			m_ChannelList.Clear();

			foreach (HWServerConnection.ServerStateNode_DAQChannel channel in HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration)
			{
				ChannelSettings channelSettings = new ChannelSettings(channel);
				channelSettings.ChannelName = (string)channel.TerminalName.Get();				
				m_ChannelList.Add(channelSettings);
				m_PanelAquisitionBox.AddChannel(channelSettings);
			}

			RelocateChannelPanels();
		}

		/// <summary>
		/// Handles text submitted in the box. The text is in kHz in the current culture, so "51"
		/// becomes 51000. It is clamped to SampleRateMin..CurrentMaxSampleRate, and both the slider and
		/// the server rate are set. If the text does not parse, a message is shown and the box is
		/// reset to the server's current rate, so an invalid entry never reaches the server.
		/// </summary>
		private void TextBoxSampleRate_TextSubmitted(object sender, EventArgs e)
		{
			double SampleRate				= (double)HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.CurrentSampleRate.Get();
			double SampleRateHardwareMax	= (double)HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.CurrentMaxSampleRate.Get();
			double SampleRateMin			= (double)HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.SampleRateMin.Get();
			double SampleRateMax			= (double)HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.SampleRateMax.Get();
			double OuterMin					= m_PanelAquisitionBox.TrackBarSampleRate.OuterMin1;
			double OuterMax					= m_PanelAquisitionBox.TrackBarSampleRate.OuterMax1;
			try
			{
				double val				= Convert.ToDouble( m_PanelAquisitionBox.TextBoxSampleRate.Text, CultureInfo.CurrentCulture);
				val *= 1000.0d;
				// Here SampleRateHardwareMax holds CurrentMaxSampleRate, while the position scales
				// over the full SampleRateMin..SampleRateMax range. With a current maximum of
				// 51000, "120" becomes 120000 and clamps to 51000; with a minimum of 1000 and
				// SampleRateMax 101000 that gives position 500.
				val = Math.Min(Math.Max(val, SampleRateMin), SampleRateHardwareMax);
				m_PanelAquisitionBox.TrackBarSampleRate.Value2WithoutEvent = (int) ( (val - SampleRateMin) * (OuterMax-OuterMin) / (SampleRateMax-SampleRateMin) + OuterMin);
				HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.CurrentSampleRate.Set(val);
				m_Observer.Update();
			}
			catch
			{
				// Any exception in the block lands here, whether from parsing or from the server
				// write, and the box is restored from the rate read before the attempt.
				m_PanelAquisitionBox.TextBoxSampleRate.ShowValidationMessage("Value is not valid!");
                
				SampleRate = Math.Round( SampleRate/1000.0, 3);
				m_PanelAquisitionBox.TextBoxSampleRate.Text 
					= Convert.ToString(SampleRate, CultureInfo.CurrentCulture);
			}
		}

		/// <summary>
		/// Same parsing, clamping and slider mapping as TextBoxSampleRate_TextSubmitted, run when
		/// the box loses focus; a failure shows a message box instead of the box's validation
		/// message.
		/// </summary>
		private void TextBoxSampleRate_LostFocus(object sender, EventArgs e)
		{
			double SampleRate				= (double)HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.CurrentSampleRate.Get();
			double SampleRateHardwareMax	= (double)HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.CurrentMaxSampleRate.Get();
			double SampleRateMin			= (double)HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.SampleRateMin.Get();
			double SampleRateMax			= (double)HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.SampleRateMax.Get();
			double OuterMin					= m_PanelAquisitionBox.TrackBarSampleRate.OuterMin1;
			double OuterMax					= m_PanelAquisitionBox.TrackBarSampleRate.OuterMax1;
			try
			{
				double val				= Convert.ToDouble( m_PanelAquisitionBox.TextBoxSampleRate.Text, CultureInfo.CurrentCulture);
				val *= 1000.0d;
				val = Math.Min(Math.Max(val, SampleRateMin), SampleRateHardwareMax);
				m_PanelAquisitionBox.TrackBarSampleRate.Value2WithoutEvent = (int) ( (val - SampleRateMin) * (OuterMax-OuterMin) / (SampleRateMax-SampleRateMin) + OuterMin);
				HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.CurrentSampleRate.Set(val);
				m_Observer.Update();
			}
			catch
			{
				RALVONOMessageBox.Show("Value is not valid!");
                
				SampleRate = Math.Round( SampleRate/1000.0, 3);
				m_PanelAquisitionBox.TextBoxSampleRate.Text 
					= Convert.ToString(SampleRate, CultureInfo.CurrentCulture);
			}
		}

		/// <summary>
		/// Converts the position back to a rate: position * (SampleRateMax - SampleRateMin) /
		/// (OuterMax1 - OuterMin1) + SampleRateMin, clamped to SampleRateMin..CurrentMaxSampleRate.
		/// With a minimum of 1000, a maximum of 101000 and positions 0..1000, position 500 gives
		/// 51000, shown as 51. Past the right marker the clamp holds the rate at the current
		/// maximum. Exceptions are swallowed.
		/// </summary>
		private void TrackBarSampleRate_EventValue2Changed(object sender, System.EventArgs e)
		{
			double SampleRateMin			= (double)HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.SampleRateMin.Get();
			double SampleRateMax			= (double)HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.SampleRateMax.Get();
			double SampleRateHardwareMax	= (double)HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.CurrentMaxSampleRate.Get();
			double sliderPos				= m_PanelAquisitionBox.TrackBarSampleRate.Value2;
			double OuterMin					= m_PanelAquisitionBox.TrackBarSampleRate.OuterMin1;
			double OuterMax					= m_PanelAquisitionBox.TrackBarSampleRate.OuterMax1;
			try
			{
				double val = (sliderPos - OuterMin) * (SampleRateMax-SampleRateMin) / (OuterMax-OuterMin) + SampleRateMin;
				val = Math.Min(Math.Max(val, SampleRateMin), SampleRateHardwareMax);
				HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.CurrentSampleRate.Set(val);
				val = Math.Round( val/1000.0, 3);
				m_PanelAquisitionBox.TextBoxSampleRate.Text 
					= Convert.ToString(val, CultureInfo.CurrentCulture);
				m_Observer.Update();
			}
			catch
			{}
		}

		/// <summary>
		/// Runs when the server reports a new current maximum. With a minimum of 1000 and
		/// SampleRateMax 101000, a new maximum of 51000 gives Value3 = 51000 * 1000 / 100000 = 510.
		/// A slider at 600 is set to 510, which maps back to 510 * 100 + 1000 = 52000. That clamps
		/// to 51000, is written to the server and shows as 51.
		/// </summary>
		private void SetCurrentMaxSampleRateLimitation()
		{
			double SampleRateHardwareMax	= (double)HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.CurrentMaxSampleRate.Get();
			double SampleRateMin			= (double)HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.SampleRateMin.Get();
			double SampleRateMax			= (double)HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.SampleRateMax.Get();
			double OuterMin					= m_PanelAquisitionBox.TrackBarSampleRate.OuterMin1;
			double OuterMax					= m_PanelAquisitionBox.TrackBarSampleRate.OuterMax1;

			m_PanelAquisitionBox.TrackBarSampleRate.Value3
				= (int) (SampleRateHardwareMax * (OuterMax-OuterMin) / (SampleRateMax-SampleRateMin) + OuterMin);

			// Only a slider beyond the new marker is changed; a rising maximum leaves the slider
			// where it is.
			if ( m_PanelAquisitionBox.TrackBarSampleRate.Value2 > m_PanelAquisitionBox.TrackBarSampleRate.Value3 )
			{
				m_PanelAquisitionBox.TrackBarSampleRate.Value2 =  m_PanelAquisitionBox.TrackBarSampleRate.Value3;
				double sliderPos				= m_PanelAquisitionBox.TrackBarSampleRate.Value2;
				try
				{
					double val = (sliderPos - OuterMin) * (SampleRateMax-SampleRateMin) / (OuterMax-OuterMin) + SampleRateMin;
					val = Math.Min(Math.Max(val, SampleRateMin), SampleRateHardwareMax);
					HWServerConnection.ServerStateNode_Root.Instance.DAQConfiguration.CurrentSampleRate.Set(val);
					val = Math.Round( val/1000.0, 3);
					m_PanelAquisitionBox.TextBoxSampleRate.Text 
						= Convert.ToString(val, CultureInfo.CurrentCulture);
					m_Observer.Update();
				}
				catch
				{}
			}
		}


		//--------------------------------------------------------------------------------

		private void m_ControlPanelAquisitionBox_SizeChanged(object sender, EventArgs e)
		{
			// Keeps the channel rows stacked when the outer panel is resized, for example by
			// RelocateTabControls.
			RelocateChannelPanels();
		}

		//--------------------------------------------------------------------------------

		private void m_PanelTriggerConfig_Paint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Pen p = new Pen(LMSColor.DustyGray);
			g.DrawLine(p, m_LabelINTriggerChannel.Right + 5, 30, m_LabelINTriggerChannel.Right + 5, 
				m_PanelTriggerConfig.Height - 10);
		}

		//--------------------------------------------------------------------------------

		private void OnRadioButtonCheckedChanged( object sender, EventArgs e )
		{
			// Only a button that became checked writes anything; its partner's uncheck event
			// matches the same trigger but does nothing. The loop stops at the first trigger whose
			// label equals the button's Name, and only once the checked branch has run.
			LMSRadioButton btn = (LMSRadioButton) sender;
			
			// go through all modules
			foreach (HWServerConnection.ServerStateNode_Trigger trigger in HWServerConnection.ServerStateNode_Root.Instance.Confocal.TriggerConfiguration)
			{
				int TriggerChannel = (int) trigger.Trigger.Get();
				string text = GetTriggerText((BRABETIX.ETriggerQualifier)TriggerChannel);
				
				// find the corresponding  module, set the incoming value
				if ( btn.Name == text )
				{
					if ( btn.Checked == true )
					{
						// "High" writes Invert false and "Low" writes true, matching how
						// UpdateTriggerConfigList checked the buttons from Invert.
						switch ( (string) btn.Tag )
						{
							case "High":
								trigger.Invert.Set(false);
								m_Observer.Update();
								break;

							case "Low":
								trigger.Invert.Set(true);
								m_Observer.Update();
								break;
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Maps a trigger qualifier to its label, so eInTrigger1 becomes "IN 1" and eOutTrigger8 becomes
		/// "OUT 8". eNoTrigger and unknown values give an empty string. Since the label also serves
		/// as the radio button Name, it acts as the lookup key in OnRadioButtonCheckedChanged.
		/// </summary>
		private string GetTriggerText(BRABETIX.ETriggerQualifier eTrigger)
		{
			string text = "";
			switch ( eTrigger  )
			{
				case BRABETIX.ETriggerQualifier.eNoTrigger:
					text = "";
					break;

				case BRABETIX.ETriggerQualifier.eInTrigger1:
					text = "IN 1";
					break;
				case BRABETIX.ETriggerQualifier.eInTrigger2:
					text = "IN 2";
					break;
				case BRABETIX.ETriggerQualifier.eInTrigger3:
					text = "IN 3";
					break;
				case BRABETIX.ETriggerQualifier.eInTrigger4:
					text = "IN 4";
					break;
				case BRABETIX.ETriggerQualifier.eInTrigger5:
					text = "IN 5";
					break;
				case BRABETIX.ETriggerQualifier.eInTrigger6:
					text = "IN 6";
					break;

				case BRABETIX.ETriggerQualifier.eOutTrigger1:
					text = "OUT 1";
					break;
				case BRABETIX.ETriggerQualifier.eOutTrigger2:
					text = "OUT 2";
					break;
				case BRABETIX.ETriggerQualifier.eOutTrigger3:
					text = "OUT 3";
					break;
				case BRABETIX.ETriggerQualifier.eOutTrigger4:
					text = "OUT 4";
					break;
				case BRABETIX.ETriggerQualifier.eOutTrigger5:
					text = "OUT 5";
					break;
				case BRABETIX.ETriggerQualifier.eOutTrigger6:
					text = "OUT 6";
					break;
				case BRABETIX.ETriggerQualifier.eOutTrigger7:
					text = "OUT 7";
					break;
				case BRABETIX.ETriggerQualifier.eOutTrigger8:
					text = "OUT 8";
					break;

				default:
					text = "";
					break;
			}	
			return text;
		}
	}
}
