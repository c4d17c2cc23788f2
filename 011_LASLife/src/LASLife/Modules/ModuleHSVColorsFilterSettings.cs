/*
 * Edits the per-channel hue, saturation and value (or lightness) settings of an HSV colour filter
 * that are kept in a shared subject entry. The constructor caches the entries, registers
 * observers, builds the controls, fills the channel list and then syncs the colour-space radio
 * buttons. Moving a trackbar only sets its numeric up-down. The up-down's ValueChanged handler
 * writes a copied channel array back to the entry, either for the selected channel or for every
 * channel in the corrected mask. Changes made elsewhere come back through the observers and are
 * loaded into the up-downs while m_bUpdating is set, so loading does not write back. A change to
 * the active channels or the RGB flag rebuilds the combo, and m_ChannelNumbers maps combo rows to
 * image channel indices.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;



using TaldeVel;
using VelmeTro.GUI;
using VelmeTro;

using SoftwarePatterns;
using GUISubject.SubjectNodes;
using ResLibrary ;
using ImageProcessing;
using ImageConversion;
using CommonDataStructures;
using LASLife.Process;
using MultipleViewerSubjectNode = LASLife.Viewer.ViewerControlMultiple.SubjectNode;
using ViewerSubjectNode = LASLife.Viewer.ViewerControl.SubjectNode;



namespace LASLife.Modules
{
	public class ModuleHSVColorsFilterSettings : LMSControlPanel
	{
		/// <summary>
		/// Capacity of m_ChannelNumbers: FillChannelComboBox uses one slot for each active channel
		/// it lists.
		/// </summary>
		private const int MAX_CHANNELS = 30;
		private LMSComboBox					m_ComboChannel;
		private LMSLabel					m_LabelColorSpace;
		private LMSRadioButton				m_RadioButton_HSL;
		private LMSRadioButton				m_RadioButton_HSV;
		private LMSLabel					m_LabelChannel;
		private RALVONOTrackBar					m_TrackbarHue;
		private LMSNumericUpDown			m_NumUpDownHue;
		private LMSLabel				m_LabelHue;
		private LMSLabel				m_LabelSaturation;
		private LMSNumericUpDown			m_NumUpDownSaturation;
		private RALVONOTrackBar					m_TrackbarSaturation;
		private LMSLabel				m_LabelValue;
		private LMSNumericUpDown			m_NumUpDownValue;
		private RALVONOTrackBar					m_TrackbarValue;
		/// <summary>
		/// Maps a combo row to an image channel index, with the "All" row left out. For example,
		/// active mask 0b1010 gives the rows "All", "Channel2", "Channel4" and {1, 3} here. Row 2
		/// becomes position 1, which is image channel 3.
		/// </summary>
		private int [ ] m_ChannelNumbers		= new int[MAX_CHANNELS];

		/// <summary>
		/// m_Observer watches the parameter entry and m_Observer2 watches the image definition.
		/// Both raise OnUpdateObserver, which calls HasEntryChanged on each one to tell which entry
		/// changed.
		/// </summary>
		private IObserver						m_Observer				= null ;
		private IObserver						m_Observer2				= null ;
		/// <summary>
		/// Watches both the active-channel mask and the RGB flag, so a change to either one
		/// rebuilds the channel list.
		/// </summary>
		private IObserver					m_ObserverActiveChannels = null ;


		/// <summary>
		/// Holds the filter parameters this panel reads and writes. Each handler calls Get afresh
		/// rather than relying on a cached copy.
		/// </summary>
		private ITSubjectEntry<ImageProcessing.HSVColorsFilter.ParameterSet>	m_EntryHSVColorsFilterParams = null ;	
		private ITSubjectEntry<ImageDefinition>						m_EntryImageDefn = null ;
		/// <summary>
		/// Bit i set means image channel i is active. Both the combo rows and the corrected mask
		/// are derived from it.
		/// </summary>
		private ITSubjectEntry<UInt32>								m_EntryActiveChannels = null ;
		/// <summary>
		/// When true, each active channel stands for three consecutive slots in ChannelParamsArray
		/// (see GetCorrectedChannelMask).
		/// </summary>
		private ITSubjectEntry<bool>								m_EntryIsRGBImage = null ;

		/// <summary>
		/// Cached image definition. Its NumChannels limits which mask bits are scanned. It is
		/// refreshed when the image-definition entry changes or through the ImageDefn setter.
		/// </summary>
		private ImageDefinition								m_ImageDefn = null ;
		/// <summary>
		/// Set only when FillChannelComboBox finds the viewer's current image. That image supplies
		/// the user-defined channel names.
		/// </summary>
		private DMImage m_Image = null;
		/// <summary>
		/// Snapshot of the parameters, taken in the constructor and whenever the image definition
		/// changes. The edit handlers read the entry itself instead of this field.
		/// </summary>
		private ImageProcessing.HSVColorsFilter.ParameterSet	m_ColorFilterParams ;
		/// <summary>
		/// True when the combo holds more than one channel and so has an "All channels" row at
		/// index 0. In that case every other row sits one place later than its m_ChannelNumbers
		/// slot.
		/// </summary>
		private bool				m_bSameAdjustColoursForAllChannels = false ;
		/// <summary>
		/// Set while entry values are pushed into the up-downs. The ValueChanged handlers then only
		/// move their trackbars and skip writing to the entry.
		/// </summary>
		private bool				m_bUpdating = false;
		/// <summary>
		/// Mask of the ChannelParamsArray slots that the "All channels" row edits. For RGB images,
		/// each active channel becomes three bits.
		/// </summary>
		private UInt32				m_CorrectedChannelMask ;		
		protected Bitmap				m_Bitmap_Chain = null;


		/// <summary>
		/// The entries and m_ImageDefn must be assigned before InitControl, FillChannelComboBox and
		/// UpdateColorSpace run. The combo fill reads the RGB flag and the channel count, and
		/// UpdateColorSpace needs the radio buttons to exist.
		/// </summary>
		public ModuleHSVColorsFilterSettings(
			ITSubjectEntry<ImageProcessing.HSVColorsFilter.ParameterSet> HSVColorsFilterParameterSet, 
			ITSubjectEntry<ImageDefinition> imageDefn,
			ITSubjectEntry<UInt32> activeChannels,
			ITSubjectEntry<bool> IsRGBImage)
		{
			this.LinkHelp("DLG_process_adjust_colors_filter_settings.html");

			m_EntryHSVColorsFilterParams = HSVColorsFilterParameterSet ;
			m_ColorFilterParams = (ImageProcessing.HSVColorsFilter.ParameterSet)m_EntryHSVColorsFilterParams.Get () ;


			m_EntryImageDefn = imageDefn ;
			m_ImageDefn = (ImageDefinition)imageDefn.Get () ;

			m_EntryActiveChannels = activeChannels ;
			m_EntryIsRGBImage = IsRGBImage ;

			// Two separate observers let OnUpdateObserver tell a parameter change apart from an
			// image-definition change, even though both share one handler.
			m_Observer = SubjectManager.CreateObserver ("ModuleHSVColorsFilterSettings" );
			m_Observer2 = SubjectManager.CreateObserver ("ModuleHSVColorsFilterSettings2" );
			m_Observer.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);
			m_Observer2.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);
			m_Observer.Register(m_EntryHSVColorsFilterParams);
			m_Observer2.Register(m_EntryImageDefn );

			// This observer is created in postponed update mode and has its own handler, which
			// rebuilds the channel list instead of reloading values.
			m_ObserverActiveChannels = SubjectManager.CreateObserver ("ActiveChannels", EObserverUpdate.ePostponed);
			m_ObserverActiveChannels.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserverActiveChannels);
			m_ObserverActiveChannels.Register (m_EntryActiveChannels);
			m_ObserverActiveChannels.Register (m_EntryIsRGBImage);

			// Order matters: the controls must exist before the combo is filled and the radio
			// buttons are set.
			InitControl();

			FillChannelComboBox();

			UpdateColorSpace();

		}
		/// <summary>
		/// Replaces only the cached definition. The channel list and the mask are not rebuilt until
		/// FillChannelComboBox runs again.
		/// </summary>
		public ImageDefinition ImageDefn
		{
			set
			{
				m_ImageDefn = value;
			}
		}

		/// <summary>
		/// Creates and places every control, gives each trackbar the same range as its up-down, and
		/// wires the change handlers. Hue runs from -180 to 180, while saturation and value run
		/// from -100 to 100 in percent units.
		/// </summary>
		protected void InitControl()
		{	ImageProcessing.HSVColorsFilter.ParameterSet filterSettings = (ImageProcessing.HSVColorsFilter.ParameterSet)m_EntryHSVColorsFilterParams.Get () ;

			m_ComboChannel = new VelmeTro.GUI.LMSComboBox();
			m_LabelColorSpace = new VelmeTro.GUI.LMSLabel();
			m_RadioButton_HSL = new VelmeTro.GUI.LMSRadioButton();
			m_RadioButton_HSV = new VelmeTro.GUI.LMSRadioButton();
			m_LabelChannel = new VelmeTro.GUI.LMSLabel();
			m_TrackbarHue = new VelmeTro.GUI.RALVONOTrackBar();
			m_NumUpDownHue = new VelmeTro.GUI.LMSNumericUpDown();
			m_LabelHue = new LMSLabel();
			m_LabelSaturation = new LMSLabel();
			m_NumUpDownSaturation = new VelmeTro.GUI.LMSNumericUpDown();
			m_TrackbarSaturation = new VelmeTro.GUI.RALVONOTrackBar();
			m_LabelValue = new LMSLabel() ;
			m_NumUpDownValue = new VelmeTro.GUI.LMSNumericUpDown();
			m_TrackbarValue = new VelmeTro.GUI.RALVONOTrackBar();

			// Layout is suspended while the controls are configured and added, then resumed
			// without forcing an immediate layout pass.
			this.SuspendLayout();

			//			
			// ModuleHSVColorsFilterSettings
			//
			this.Size = new System.Drawing.Size(760, 160);
			this.Text = ResObj.Instance.GetString ("ID_Process_FilterSettings");
			this.Name = "ModuleHSVColorsFilterSettings";
			this.PanelState = VelmeTro.GUI.ControlPanelState.CaptionBar;
			this.PanelStyle = VelmeTro.GUI.ControlPanelStyle.SmallControl;

			m_Bitmap_Chain = (Bitmap)ResObj.Instance.GetObject("ID_Bitmap_Chain");


			//			
			// m_ComboChannel
			//
			this.m_ComboChannel.BackColor = System.Drawing.SystemColors.Control;
			this.m_ComboChannel.DataSource = null;
			this.m_ComboChannel.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_ComboChannel.ForeColor = System.Drawing.Color.White;
			this.m_ComboChannel.ItemHeight = 13;
			this.m_ComboChannel.LMSContextMenu = null;
			this.m_ComboChannel.Location = new System.Drawing.Point( 16, 32);
			this.m_ComboChannel.MaxDropDownItem = 31;
			this.m_ComboChannel.Name = "m_ComboChannel";
			this.m_ComboChannel.ReadOnly = true;
			this.m_ComboChannel.SelectedIndex = -1;
			this.m_ComboChannel.SelectedItem = null;
			this.m_ComboChannel.Size = new System.Drawing.Size(136, 23);
			this.m_ComboChannel.TabIndex = 0;
			// A row change loads the stored values of that row's channel into the up-downs.
			this.m_ComboChannel.SelectedIndexChanged += new System.EventHandler(this.OnChannelSelectedIndexChanged);
			//
			// m_LabelColorSpace
			//
			this.m_LabelColorSpace.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_LabelColorSpace.LMSContextMenu = null;
			this.m_LabelColorSpace.Location = new System.Drawing.Point(16, 64);
			this.m_LabelColorSpace.Name = "m_LabelColorSpace";
			this.m_LabelColorSpace.Size = new System.Drawing.Size(130, 24);
			this.m_LabelColorSpace.TabIndex = 1;
			this.m_LabelColorSpace.Text = ResObj.Instance.GetString ("ID_Module_HSVColor_ColorSpace");
			this.m_LabelColorSpace.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			

			// m_RadioButton_HSL
			this.m_RadioButton_HSL.BackColor = System.Drawing.SystemColors.Control;
			this.m_RadioButton_HSL.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.m_RadioButton_HSL.ForeColor = System.Drawing.Color.Black;
			this.m_RadioButton_HSL.LMSContextMenu = null;
			this.m_RadioButton_HSL.Location = new System.Drawing.Point( 24, (int)90);// Y = 64 + 26
			this.m_RadioButton_HSL.Name = "m_RadioButton_HSL";
			this.m_RadioButton_HSL.Size = new System.Drawing.Size(80, 23);
			this.m_RadioButton_HSL.TabIndex = 15;
			this.m_RadioButton_HSL.Text = "HSL";
			// Both radio buttons write the same bUseHSL flag, one from its own Checked state and
			// the other from its negation.
			this.m_RadioButton_HSL.CheckedChanged += new System.EventHandler(this.m_RadioButton_HSL_CheckedChanged);

			// m_RadioButton_HSV
			this.m_RadioButton_HSV.BackColor = System.Drawing.SystemColors.Control;
			this.m_RadioButton_HSV.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.m_RadioButton_HSV.ForeColor = System.Drawing.Color.Black;
			this.m_RadioButton_HSV.LMSContextMenu = null;
			this.m_RadioButton_HSV.Location = new System.Drawing.Point( 24, 118);// Y = 90 + 23 + 5
			this.m_RadioButton_HSV.Name = "m_RadioButton_HSV";
			this.m_RadioButton_HSV.Size = new System.Drawing.Size(80, 23);
			this.m_RadioButton_HSV.TabIndex = 16;
			this.m_RadioButton_HSV.Text = "HSV";
			this.m_RadioButton_HSV.CheckedChanged += new System.EventHandler(this.m_RadioButton_HSV_CheckedChanged);








			//
			// m_LabelChannel
			//
			this.m_LabelChannel.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_LabelChannel.LMSContextMenu = null;
			this.m_LabelChannel.Location = new System.Drawing.Point(176, 31);
			this.m_LabelChannel.Name = "m_LabelChannel";
			this.m_LabelChannel.Size = new System.Drawing.Size(128, 24);
			this.m_LabelChannel.TabIndex = 1;
			this.m_LabelChannel.Text = ResObj.Instance.GetString ("ID_Module_AdjustColour_Channel2");
			this.m_LabelChannel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// m_TrackbarHue
			//
			this.m_TrackbarHue.AutoSize = false;
			this.m_TrackbarHue.FillColor = System.Drawing.Color.Empty;
			this.m_TrackbarHue.GradientFillColor_1 = System.Drawing.Color.Empty;
			this.m_TrackbarHue.GradientFillColor_2 = System.Drawing.Color.Empty;
			this.m_TrackbarHue.IsSizeable = false;
			this.m_TrackbarHue.LMSContextMenu = null;
			this.m_TrackbarHue.Location = new System.Drawing.Point(262, 31);
			// The trackbar range matches m_NumUpDownHue, so either control can copy the other's
			// value without leaving its range.
			this.m_TrackbarHue.Maximum = 180;
			this.m_TrackbarHue.Minimum = -180;
			this.m_TrackbarHue.Name = "m_TrackbarHue";
			this.m_TrackbarHue.Size = new System.Drawing.Size(250, 24);
			this.m_TrackbarHue.TabIndex = 2;
			this.m_TrackbarHue.TransparentBackround = true;
			this.m_TrackbarHue.TickFrequency = 20; 

			// Scrolling only sets the up-down, and the up-down's ValueChanged handler does the
			// real work.
			this.m_TrackbarHue.Scroll+= new System.EventHandler(this.m_TrackbarHue_Scroll);
			//
			this.m_NumUpDownHue.DecimalPlaces = 0;
			this.m_NumUpDownHue.Hexadecimal = false;
			this.m_NumUpDownHue.Increment = new decimal(1);
			this.m_NumUpDownHue.InterceptArrowKeys = false;
			this.m_NumUpDownHue.LMSContextMenu = null;
			this.m_NumUpDownHue.Location = new System.Drawing.Point(540, 32);
			this.m_NumUpDownHue.Maximum = new decimal(180);
			this.m_NumUpDownHue.Minimum = new decimal(-180);
			this.m_NumUpDownHue.Name = "m_NumUpDownHue";
			this.m_NumUpDownHue.ReadOnly = false;
			this.m_NumUpDownHue.Size = new System.Drawing.Size(56, 23);
			this.m_NumUpDownHue.TabIndex = 3;
			this.m_NumUpDownHue.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_NumUpDownHue.ThousandsSeparator = false;
			// The handler is attached after the initial value is set, so this setup writes nothing
			// to the entry. Stored values arrive later through the channel-change and observer
			// handlers.
			this.m_NumUpDownHue.Value = new decimal(0);
			this.m_NumUpDownHue.ValueChanged += new System.EventHandler(this.OnHueValueChanged);
			//
			// m_LabelHue
			//
			this.m_LabelHue.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_LabelHue.LMSContextMenu = null;
			this.m_LabelHue.Location = new System.Drawing.Point(612, 32);
			this.m_LabelHue.Name = "m_LabelHue";
			this.m_LabelHue.Size = new System.Drawing.Size(120, 24);
			this.m_LabelHue.TabIndex = 4;
			this.m_LabelHue.Text = ResObj.Instance.GetString ("ID_Module_HSVColor_Hue");//"Hue";
			this.m_LabelHue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// m_LabelSaturation
			//
			this.m_LabelSaturation.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_LabelSaturation.LMSContextMenu = null;
			this.m_LabelSaturation.Location = new System.Drawing.Point(612, 78);
			this.m_LabelSaturation.Name = "m_LabelSaturation";
			this.m_LabelSaturation.Size = new System.Drawing.Size(120, 24);
			this.m_LabelSaturation.TabIndex = 7;
			this.m_LabelSaturation.Text = ResObj.Instance.GetString ("ID_Module_HSVColor_Saturation");//"Saturation"; 
			this.m_LabelSaturation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			//
			// numUpDownSaturation
			//
			this.m_NumUpDownSaturation.DecimalPlaces = 0;
			this.m_NumUpDownSaturation.Hexadecimal = false;
			this.m_NumUpDownSaturation.Increment = new decimal(1);
			this.m_NumUpDownSaturation.InterceptArrowKeys = false;
			this.m_NumUpDownSaturation.LMSContextMenu = null;
			this.m_NumUpDownSaturation.Location = new System.Drawing.Point(540, 78);
			// Shown as a percentage. The handler stores the value divided by 100, so 50 becomes
			// 0.5.
			this.m_NumUpDownSaturation.Maximum = new decimal(100);
			this.m_NumUpDownSaturation.Minimum = new decimal(-100);
			this.m_NumUpDownSaturation.Name = "m_NumUpDownSaturation";
			this.m_NumUpDownSaturation.ReadOnly = false;
			this.m_NumUpDownSaturation.Size = new System.Drawing.Size(56, 23);
			this.m_NumUpDownSaturation.TabIndex = 6;
			this.m_NumUpDownSaturation.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_NumUpDownSaturation.ThousandsSeparator = false;
			this.m_NumUpDownSaturation.Value = new decimal(0);
			this.m_NumUpDownSaturation.ValueChanged += new System.EventHandler(this.OnSaturationValueChanged);


			//
			// m_TrackbarSaturaton
			//
			this.m_TrackbarSaturation.AutoSize = false;
			this.m_TrackbarSaturation.FillColor = System.Drawing.Color.Empty;
			this.m_TrackbarSaturation.GradientFillColor_1 = System.Drawing.Color.Empty;
			this.m_TrackbarSaturation.GradientFillColor_2 = System.Drawing.Color.Empty;
			this.m_TrackbarSaturation.IsSizeable = false;
			this.m_TrackbarSaturation.LMSContextMenu = null;
			this.m_TrackbarSaturation.Location = new System.Drawing.Point(262, 78);
			this.m_TrackbarSaturation.Maximum = 100;
			this.m_TrackbarSaturation.Minimum = -100;
			this.m_TrackbarSaturation.Name = "m_TrackbarSaturation";
			this.m_TrackbarSaturation.Size = new System.Drawing.Size(250, 24);
			this.m_TrackbarSaturation.TabIndex = 5;
			this.m_TrackbarSaturation.TransparentBackround = true;

			this.m_TrackbarSaturation.TickFrequency = 20; 

			this.m_TrackbarSaturation.Scroll+= new System.EventHandler(this.m_TrackbarSaturation_Scroll);
			//
			// m_LabelValue
			//
			this.m_LabelValue.Font = new System.Drawing.Font("UniversCond", 8F);
			this.m_LabelValue.LMSContextMenu = null;
			this.m_LabelValue.Location = new System.Drawing.Point(612, 125);
			this.m_LabelValue.Name = "m_LabelValue";
			this.m_LabelValue.Size = new System.Drawing.Size(120, 24);
			this.m_LabelValue.TabIndex = 7;
			this.m_LabelValue.Text = ResObj.Instance.GetString ("ID_Module_HSVColor_Value");//"Value";
			this.m_LabelValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			//
			// numUpDownValue
			//
			this.m_NumUpDownValue.DecimalPlaces = 0;
			this.m_NumUpDownValue.Hexadecimal = false;
			this.m_NumUpDownValue.Increment = new decimal(1);
			this.m_NumUpDownValue.InterceptArrowKeys = false;
			this.m_NumUpDownValue.LMSContextMenu = null;
			this.m_NumUpDownValue.Location = new System.Drawing.Point(540, 125);
			// Same percent scale as saturation: -100 is stored as -1.0 and 100 as 1.0.
			this.m_NumUpDownValue.Maximum = new decimal(100);
			this.m_NumUpDownValue.Minimum = new decimal(-100);
			this.m_NumUpDownValue.Name = "m_NumUpDownValue";
			this.m_NumUpDownValue.ReadOnly = false;
			this.m_NumUpDownValue.Size = new System.Drawing.Size(56, 23);
			this.m_NumUpDownValue.TabIndex = 9;
			this.m_NumUpDownValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_NumUpDownValue.ThousandsSeparator = false;
			this.m_NumUpDownValue.Value = new decimal(0);
			this.m_NumUpDownValue.ValueChanged += new System.EventHandler(this.OnValueValueChanged);


			//
			// m_TrackbarValue
			//
			this.m_TrackbarValue.AutoSize = false;
			this.m_TrackbarValue.FillColor = System.Drawing.Color.Empty;
			this.m_TrackbarValue.GradientFillColor_1 = System.Drawing.Color.Empty;
			this.m_TrackbarValue.GradientFillColor_2 = System.Drawing.Color.Empty;
			this.m_TrackbarValue.IsSizeable = false;
			this.m_TrackbarValue.LMSContextMenu = null;
			this.m_TrackbarValue.Location = new System.Drawing.Point(262, 125);
			this.m_TrackbarValue.Maximum = 100;
			this.m_TrackbarValue.Minimum = -100;
			this.m_TrackbarValue.Name = "m_TrackbarValue";
			this.m_TrackbarValue.Size = new System.Drawing.Size(250, 24);
			this.m_TrackbarValue.TabIndex = 8;
			this.m_TrackbarValue.TransparentBackround = true;

			this.m_TrackbarValue.TickFrequency = 20; 

			this.m_TrackbarValue.Scroll+= new System.EventHandler(this.m_TrackbarValue_Scroll);
			//
			// control panel controls
			//
			Controls.Add (this.m_LabelSaturation);
			Controls.Add (this.m_NumUpDownSaturation);
			Controls.Add (this.m_TrackbarSaturation);
			Controls.Add (this.m_LabelHue);
			Controls.Add (this.m_NumUpDownHue);
			Controls.Add (this.m_TrackbarHue);
			Controls.Add (this.m_LabelValue);
			Controls.Add (this.m_NumUpDownValue);
			Controls.Add (this.m_TrackbarValue);
			
			Controls.Add (this.m_LabelChannel);
			Controls.Add (this.m_ComboChannel);
			Controls.Add (this.m_RadioButton_HSL);
			Controls.Add (this.m_LabelColorSpace);
			Controls.Add (this.m_RadioButton_HSV);

			this.ResumeLayout(false);
		}


		/// <summary>
		/// Pushes the stored colour space into the radio buttons and relabels the third row
		/// "Lightness" for HSL or "Value" for HSV.
		/// </summary>
		private void UpdateColorSpace () 
		{
			ImageProcessing.HSVColorsFilter.ParameterSet filterSettings = (ImageProcessing.HSVColorsFilter.ParameterSet)m_EntryHSVColorsFilterParams.Get () ;

			// Both buttons are set explicitly from the one flag, so they always show opposite
			// states after this call.
			m_RadioButton_HSV.Checked = !filterSettings.bUseHSL;
			m_RadioButton_HSL.Checked = filterSettings.bUseHSL;


			if (filterSettings.bUseHSL)
				m_LabelValue.Text = ResObj.Instance.GetString ("ID_Module_HSVColor_Lightness");
			else
				m_LabelValue.Text = ResObj.Instance.GetString ("ID_Module_HSVColor_Value");

		}



	
		/// <summary>
		/// Clicking HSL unchecks HSV, which gives bUseHSL = true here. HSL's own handler then
		/// computes the same value, so the order in which the two handlers fire does not change the
		/// result.
		/// </summary>
		private void m_RadioButton_HSV_CheckedChanged(object sender, System.EventArgs e)
		{
			ImageProcessing.HSVColorsFilter.ParameterSet filterSettings = (ImageProcessing.HSVColorsFilter.ParameterSet)m_EntryHSVColorsFilterParams.Get () ;

			filterSettings.bUseHSL = (!m_RadioButton_HSV.Checked);
			
			// Writes the changed set back through Value, notifies the parameter observer, then
			// re-syncs the radio buttons and label from the entry.
			m_EntryHSVColorsFilterParams.Value = filterSettings;

			m_Observer.Update ();
			UpdateColorSpace ();

		}
		
		private void m_RadioButton_HSL_CheckedChanged(object sender, System.EventArgs e)
		{	
			ImageProcessing.HSVColorsFilter.ParameterSet filterSettings = (ImageProcessing.HSVColorsFilter.ParameterSet)m_EntryHSVColorsFilterParams.Get () ;

			// Stores the same flag as the HSV handler computes, taken directly from this button's
			// state.
			filterSettings.bUseHSL = m_RadioButton_HSL.Checked ;

			m_EntryHSVColorsFilterParams.Value = filterSettings;

			m_Observer.Update ();
			UpdateColorSpace ();

		}


		/// <summary>
		/// Each observer is unhooked from its handler before it is disposed. The field is then
		/// cleared so a second Dispose call skips it.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(m_Observer != null)
				{
					m_Observer.UpdateEvent -= new ObserverUpdateHandler(this.OnUpdateObserver);
					m_Observer.Dispose();
					m_Observer = null;
				}
				if(m_Observer2 != null)
				{
					m_Observer2.UpdateEvent -= new ObserverUpdateHandler(this.OnUpdateObserver);
					m_Observer2.Dispose();
					m_Observer2 = null;
				}
				if (m_ObserverActiveChannels != null)
				{
					m_ObserverActiveChannels.UpdateEvent -= new ObserverUpdateHandler(this.OnUpdateObserverActiveChannels);
					m_ObserverActiveChannels.Dispose ();
					m_ObserverActiveChannels = null ;
				}

			}


			base.Dispose( disposing );


		}


		/// <summary>
		/// Keeps the trackbar in step with the up-down. When not loading, it writes the hue to the
		/// selected channel, or to every masked channel when the "All" row is selected.
		/// </summary>
		private void OnHueValueChanged(object sender, System.EventArgs e )
		{
			LMSNumericUpDown control = (LMSNumericUpDown)sender;
			// Repaints the up-down at once, before the slower parameter update below.
			control.Update();

			// Compared first so a value that came from the trackbar itself is not set back onto
			// it.
			if (m_TrackbarHue.Value != m_NumUpDownHue.Value)
			{					
				m_TrackbarHue.Value = (int)m_NumUpDownHue.Value ;
			}

			// A SelectedIndex of -1 means the combo is empty, so there is no channel to write.
			if (!m_bUpdating && m_ComboChannel.SelectedIndex >= 0)
			{	ImageProcessing.HSVColorsFilter.ParameterSet colorFilterParams = (ImageProcessing.HSVColorsFilter.ParameterSet)m_EntryHSVColorsFilterParams.Get () ;

				// prepare a new matrix colors settings that are a copy of the old ones
				ImageProcessing.HSVColorsFilter.ChannelParams [] newChannelParamsArray = new ImageProcessing.HSVColorsFilter.ChannelParams [colorFilterParams.ChannelParamsArray.Length];
				// The edit goes into a fresh array, so the array reachable from the set returned
				// by Get is not changed in place before Set. The element fields are set directly
				// on the new array, which relies on ChannelParams being a value type.
				for (int i = 0; i < colorFilterParams.ChannelParamsArray.Length; i++)
				{
					newChannelParamsArray[i].Saturation = colorFilterParams.ChannelParamsArray[i].Saturation;
					newChannelParamsArray[i].Hue = colorFilterParams.ChannelParamsArray[i].Hue;
					newChannelParamsArray[i].Value = colorFilterParams.ChannelParamsArray[i].Value;
				}
				colorFilterParams.ChannelParamsArray = newChannelParamsArray;


				// With an "All" row, row k above 0 maps to slot k-1. Row 0 maps to slot 0, but
				// that index is only used when a single channel is being written.
				int ActiveChannelIndex = m_ComboChannel.SelectedIndex ;
				if (m_bSameAdjustColoursForAllChannels && m_ComboChannel.SelectedIndex>0)
					--ActiveChannelIndex;
				int ActualChannelIndex = m_ChannelNumbers[ActiveChannelIndex];

				// Writes one channel when a specific channel row is selected or when there is no
				// "All" row. Otherwise it writes each slot whose bit is set in
				// m_CorrectedChannelMask.
				if( m_ComboChannel.SelectedIndex > 0 || !m_bSameAdjustColoursForAllChannels) 
				{
					colorFilterParams.ChannelParamsArray[ActualChannelIndex].Hue = (int)control.Value;
				}
				else
				{
					int ArrayLength = colorFilterParams.ChannelParamsArray.Length ;
					for (int i = 0; i < ArrayLength; i++)
					{
						// For an RGB image with active channel 1, the corrected mask sets bits 3
						// to 5, so all three of its colour slots get the same hue.
						if ((m_CorrectedChannelMask & (1<<i)) != 0)	// channel i is active
							colorFilterParams.ChannelParamsArray[i].Hue = (int)control.Value;
					} 

				}
				// Storing the whole set and then notifying through SubjectManager is how other
				// observers of the entry learn about the change.
				m_EntryHSVColorsFilterParams.Set (colorFilterParams);
				SubjectManager.Update (m_Observer);
			}
		}
		/// <summary>
		/// Same flow as the hue handler, but the percent value is divided by 100 before storing, so
		/// 25 becomes 0.25.
		/// </summary>
		private void OnSaturationValueChanged(object sender, System.EventArgs e )
		{	try
			{
			LMSNumericUpDown control = (LMSNumericUpDown)sender;
			control.Update();

			if (m_TrackbarSaturation.Value != m_NumUpDownSaturation.Value)
			{				
				m_TrackbarSaturation.Value = (int)m_NumUpDownSaturation.Value ;
			}

			if (!m_bUpdating && m_ComboChannel.SelectedIndex >= 0)
			{	ImageProcessing.HSVColorsFilter.ParameterSet filterSettings = (ImageProcessing.HSVColorsFilter.ParameterSet)m_EntryHSVColorsFilterParams.Get () ;

				// prepare a new matrix colors settings that are a copy of the old ones
				ImageProcessing.HSVColorsFilter.ChannelParams [] newChannelParamsArray = new ImageProcessing.HSVColorsFilter.ChannelParams [filterSettings.ChannelParamsArray.Length];

				for (int i = 0; i < filterSettings.ChannelParamsArray.Length; i++)
				{
					newChannelParamsArray[i].Saturation = filterSettings.ChannelParamsArray[i].Saturation;
					newChannelParamsArray[i].Hue = filterSettings.ChannelParamsArray[i].Hue;
					newChannelParamsArray[i].Value = filterSettings.ChannelParamsArray[i].Value;
				}
				filterSettings.ChannelParamsArray = newChannelParamsArray;


				int ActiveChannelIndex = m_ComboChannel.SelectedIndex ;
				if (m_bSameAdjustColoursForAllChannels && m_ComboChannel.SelectedIndex>0)
					--ActiveChannelIndex;
				int ActualChannelIndex = m_ChannelNumbers[ActiveChannelIndex];

				if( m_ComboChannel.SelectedIndex > 0 || !m_bSameAdjustColoursForAllChannels)
				{
					// The int cast drops nothing because the up-down has no decimal places. The
					// division by 100.0 is done in double, so 50 still becomes 0.5.
					filterSettings.ChannelParamsArray[ActualChannelIndex].Saturation = (int)control.Value/100.0 ;
				}
				else
				{
					int ArrayLength = filterSettings.ChannelParamsArray.Length ;

					for (int i = 0; i < ArrayLength; i++)
					{
						// Only slots inside the corrected mask change. Inactive channels keep
						// their stored saturation.
						if ((m_CorrectedChannelMask & (1<<i)) != 0)	// channel i is active
							filterSettings.ChannelParamsArray[i].Saturation = (double)control.Value/100.0 ;
					} 


				}
				m_EntryHSVColorsFilterParams.Set (filterSettings);
				SubjectManager.Update (m_Observer);
			}
			}
			catch (Exception ex)
			{
				String err = ex.Message ;
				throw ex ;
			}
		}

		/// <summary>
		/// Same flow as the saturation handler, applied to the Value field (lightness in HSL mode).
		/// The value is stored as a fraction, for example -40 becomes -0.4.
		/// </summary>
		private void OnValueValueChanged(object sender, System.EventArgs e )
		{
			LMSNumericUpDown control = (LMSNumericUpDown)sender;
			control.Update();

			if (m_TrackbarValue.Value != m_NumUpDownValue.Value)
			{				
				m_TrackbarValue.Value = (int)m_NumUpDownValue.Value ;
			}

			if (!m_bUpdating && m_ComboChannel.SelectedIndex >= 0)
			{	ImageProcessing.HSVColorsFilter.ParameterSet colorFilterParams = (ImageProcessing.HSVColorsFilter.ParameterSet)m_EntryHSVColorsFilterParams.Get () ;

				// prepare a new matrix colors settings that are a copy of the old ones
				ImageProcessing.HSVColorsFilter.ChannelParams [] newChannelParamsArray = new ImageProcessing.HSVColorsFilter.ChannelParams [colorFilterParams.ChannelParamsArray.Length];
				for (int i = 0; i < colorFilterParams.ChannelParamsArray.Length; i++)
				{
					newChannelParamsArray[i].Saturation = colorFilterParams.ChannelParamsArray[i].Saturation;
					newChannelParamsArray[i].Hue = colorFilterParams.ChannelParamsArray[i].Hue;
					newChannelParamsArray[i].Value = colorFilterParams.ChannelParamsArray[i].Value;
				}
				colorFilterParams.ChannelParamsArray = newChannelParamsArray;


				int ActiveChannelIndex = m_ComboChannel.SelectedIndex ;
				if (m_bSameAdjustColoursForAllChannels && m_ComboChannel.SelectedIndex>0)
					--ActiveChannelIndex;
				int ActualChannelIndex = m_ChannelNumbers[ActiveChannelIndex];

				if( m_ComboChannel.SelectedIndex > 0 || !m_bSameAdjustColoursForAllChannels) 
				{
					// A single channel is chosen here, so only its slot changes.
					colorFilterParams.ChannelParamsArray[ActualChannelIndex].Value = (double)control.Value/100.0 ;
				}
				else
				{
					int ArrayLength = colorFilterParams.ChannelParamsArray.Length ;

					for (int i = 0; i < ArrayLength; i++)
					{
						if ((m_CorrectedChannelMask & (1<<i)) != 0)	// channel i is active
							colorFilterParams.ChannelParamsArray[i].Value = (double)control.Value/100.0 ;
					} 
				}
				m_EntryHSVColorsFilterParams.Set (colorFilterParams);
				SubjectManager.Update (m_Observer);
			}
		}
	//-------------
		private void m_TrackbarSaturation_Scroll(object sender, System.EventArgs e)
		{	m_NumUpDownSaturation.Value = m_TrackbarSaturation.Value ;
		}

		/// <summary>
		/// Each trackbar only sets its up-down. The up-down's handler then sees that the trackbar
		/// already matches and goes straight to updating the entry.
		/// </summary>
		private void m_TrackbarHue_Scroll(object sender, System.EventArgs e)
		{	m_NumUpDownHue.Value = m_TrackbarHue.Value ;
		}

		private void m_TrackbarValue_Scroll(object sender, System.EventArgs e)
		{	m_NumUpDownValue.Value = m_TrackbarValue.Value ;	
		}
	
	//-------------

		
		private void OnChannelSelectedIndexChanged(object sender, System.EventArgs e)
		{	
			// Maps the selected row to a channel slot the same way the edit handlers do. The "All"
			// row (row 0) shows the first active channel's values.
			int ChannelIndex = m_ComboChannel.SelectedIndex ;

			if (m_bSameAdjustColoursForAllChannels && m_ComboChannel.SelectedIndex>0)
				--ChannelIndex;
			int ActualChannelIndex = m_ChannelNumbers[ChannelIndex];

			ImageProcessing.HSVColorsFilter.ParameterSet colorFilterParams = (ImageProcessing.HSVColorsFilter.ParameterSet)m_EntryHSVColorsFilterParams.Get () ;

			// The flag is set while the up-downs are loaded, so their handlers move the trackbars
			// but do not write the same values back.
			m_bUpdating = true;
			// Loads only if the stored array is long enough for that channel. Otherwise the
			// up-downs keep their previous values.
			if (colorFilterParams.ChannelParamsArray.GetLength(0) > ActualChannelIndex)
			{
				m_NumUpDownHue.Value = (decimal)colorFilterParams.ChannelParamsArray[ActualChannelIndex].Hue;
				// Stored fractions are turned back into percent, for example 0.25 shows as 25.
				m_NumUpDownSaturation.Value = (decimal)(colorFilterParams.ChannelParamsArray[ActualChannelIndex].Saturation *100);
				m_NumUpDownValue.Value = (decimal)(colorFilterParams.ChannelParamsArray[ActualChannelIndex].Value * 100);
			}
			m_bUpdating = false;		
		}

		/// <summary>
		/// Returns the active-channel mask. For RGB images, each active channel i is expanded to
		/// bits 3i, 3i+1 and 3i+2. For example, mask 0b101 with three channels gives 0x7 | (0x7
		/// &lt;&lt; 6) = 0x1C7.
		/// </summary>
		private UInt32 GetCorrectedChannelMask()
		{
			bool bUnCorrectedForRGB = m_EntryIsRGBImage.Value;
			UInt32 CorrectionMask = (uint) m_EntryActiveChannels.Value ;

			if (bUnCorrectedForRGB)	// if the values must be corrected for RGB so that all three channels stay active
			{
				int nChannels = m_ImageDefn.NumChannels;

				UInt32 NewCorrectionMask = (uint) 0;
				// Only the lowest NumChannels bits of the incoming mask are examined.
				for (int i_Channel = 0; i_Channel < nChannels; i_Channel++)
				{
					if ((CorrectionMask & (1<<i_Channel))!=0)
					{	// if the channel is active ...
						UInt32 v_color_channel_bits = (uint)(0x7<<(i_Channel*3));			// ... set the mask with 3 ones to address all three color channels together

						NewCorrectionMask |= v_color_channel_bits;
					}
				}
				CorrectionMask = NewCorrectionMask;
			}
			return CorrectionMask;
		}


		/// <summary>
		/// Rebuilds the channel combo from the active-channel mask. It recomputes the corrected
		/// mask, lists each active channel with a 1-based number plus any user-defined name,
		/// records the mapping, adds an "All" row when there is more than one channel, and selects
		/// row 0.
		/// </summary>
		private void FillChannelComboBox()
		{
			bool bIsRGBImage = m_EntryIsRGBImage.Value;

			m_CorrectedChannelMask = GetCorrectedChannelMask();


			CommonDataStructures.XMLAnalysator_HardwareSettings xmlHWSettings = null;
			DMImage hw_CurImage = null;

			// Asks the data manager for the image the viewer currently shows. When none is
			// returned, channel names are left out and only the numbers appear.
			hw_CurImage = GUISubject.DataManager.RetrieveImage((int) ((ViewerSubjectNode)MultipleViewerSubjectNode.Instance).CurrentImageID.Get());
			if(hw_CurImage != null) 
			{
				m_Image  = hw_CurImage;
				xmlHWSettings = new CommonDataStructures.XMLAnalysator_HardwareSettings(m_Image );
			}
			String channelNumericDefn, channelTextDefn ;
			String allChannelsName = ResObj.Instance.GetString ("ID_Module_Threshold_All"); //"All Channels";
			String channelName = ResObj.Instance.GetString ("ID_Module_AdjustColour_Channel"); //Channel 
			UInt32 ActiveChannelMask = (uint)m_EntryActiveChannels.Value;


			// The list is cleared before the mask check, so an empty mask leaves the combo empty
			// and m_bSameAdjustColoursForAllChannels unchanged.
			m_ComboChannel.Items.Clear ();
			if (ActiveChannelMask != 0)
			{	int ImgChannelIndex = 0 ;

				int NumFilterChannels = m_ImageDefn.NumChannels ;
				if (m_EntryIsRGBImage.Value == true)
					NumFilterChannels /= 3 ;
				for( int channelIndex = 0; channelIndex < m_ImageDefn.NumChannels; channelIndex++ )
				{
					if( (ActiveChannelMask & (1 << channelIndex)) != 0)
					{	//if the channel i is active 
						int tempIndex = channelIndex + 1;
						// Builds labels such as "Channel3: " for image channel 2, followed by the
						// user-defined name when it is non-empty.
						channelNumericDefn = channelName + tempIndex.ToString() + ": ";
						if (xmlHWSettings != null)
						{
							channelTextDefn = xmlHWSettings.GetUserDefName((UInt16)channelIndex);
							if((channelTextDefn != null) && (channelTextDefn.Length > 0))
								channelNumericDefn += channelTextDefn;
						}


						m_ComboChannel.Items.Add(channelNumericDefn);
						// The slot counter only advances for active channels, so consecutive combo
						// rows map to possibly non-consecutive image channels.
						m_ChannelNumbers [ImgChannelIndex++] = channelIndex ;
					}
				}

				m_bSameAdjustColoursForAllChannels = ((m_ComboChannel.Items.Count > 1)) ?true : false;
				if (m_bSameAdjustColoursForAllChannels == true) 
				{
					// Inserting the "All" row last shifts every channel row down by one, which the
					// index handlers undo with a decrement.
					m_ComboChannel.Items.Insert(0, allChannelsName);
				}
				// Selecting row 0 loads the displayed values, which are the first active channel's
				// values when the "All" row is present.
				m_ComboChannel.SelectedIndex = 0;
			}
		}

 
		/// <summary>
		/// Shared by both observers. An image-definition change refreshes the caches and rebuilds
		/// the channel list. A parameter change reloads the selected channel's values into the
		/// up-downs.
		/// </summary>
		protected virtual void OnUpdateObserver(Object sender, System.EventArgs e)
		{
			if (m_Observer2.HasEntryChanged(m_EntryImageDefn))
			{
				m_ImageDefn = (ImageDefinition)m_EntryImageDefn.Get () ;
				m_ColorFilterParams = (ImageProcessing.HSVColorsFilter.ParameterSet)m_EntryHSVColorsFilterParams.Get();

				FillChannelComboBox();
			}

			// Reload only applies when a row is selected, because the slot mapping needs a valid
			// SelectedIndex.
			if (m_Observer.HasEntryChanged(m_EntryHSVColorsFilterParams) && m_ComboChannel.SelectedIndex >= 0)
			{
				int ActiveChannelIndex = m_ComboChannel.SelectedIndex ;
				if (m_bSameAdjustColoursForAllChannels == true && m_ComboChannel.SelectedIndex>0)
					--ActiveChannelIndex;
				int ActualChannelIndex = m_ChannelNumbers[ActiveChannelIndex];


				ImageProcessing.HSVColorsFilter.ParameterSet filterSettings = (ImageProcessing.HSVColorsFilter.ParameterSet)m_EntryHSVColorsFilterParams.Get () ;

				// The flag keeps the reload from writing the same values back and notifying again.
				m_bUpdating = true;
				m_NumUpDownHue.Value = (decimal)filterSettings.ChannelParamsArray[ActualChannelIndex].Hue;
				m_NumUpDownSaturation.Value = (decimal)(filterSettings.ChannelParamsArray[ActualChannelIndex].Saturation *100);
				m_NumUpDownValue.Value = (decimal)(filterSettings.ChannelParamsArray[ActualChannelIndex].Value * 100);
				m_bUpdating = false;

			}
		}	

		/// <summary>
		/// The active mask or the RGB flag changed, so the corrected mask and the channel list are
		/// rebuilt. FillChannelComboBox recomputes the mask too, so both values come from the same
		/// entries.
		/// </summary>
		private void OnUpdateObserverActiveChannels (object sender, System.EventArgs e)
		{
			try
			{
				m_CorrectedChannelMask = GetCorrectedChannelMask ();
				FillChannelComboBox ();
			}
			catch (Exception ex)
			{
				String err = ex.Message ;
				throw ex ;
			}
		}
	}
}
