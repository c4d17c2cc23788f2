/*
 * Provides a settings panel for resizing images: it shows the current size and bit depth, and lets
 * the user enter a new width, height, percentage or bit depth. The constructor links the panel to
 * a shared resize parameter entry and registers an observer on it. Each user edit is turned into a
 * new parameter set, written back with Set, and announced through SubjectManager.Update. When the
 * observer reports that the entry changed, InitialiseControls reloads every control from the entry
 * and the height handler recomputes the linked values. The m_Updating flag and the
 * m_LastWidth/m_LastHeight pair stop the width, height and percent inputs from feeding back into
 * each other while one of them is being applied.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SoftwarePatterns;

using VelmeTro.GUI;
using ResLibrary;

namespace LASLife.Modules {
	/// <summary>
	/// Holds the resize inputs. Width, height and percent are kept in proportion to the size loaded
	/// from the entry, and bit depth is chosen with radio buttons.
	/// </summary>
	public class ModuleResize : LMSControlPanel {
		private const int MAX_IM_SIZE = 32000;
		protected Bitmap m_Bitmap_Chain;
		private RALVONOFrameLabel ralvonoFrameLabelCurrentSize;
		private LMSLabel ralvonoLabelImWidth;
		private LMSLabel ralvonoLabelBitDepth;
		private LMSLabel ralvonoLabelImBitDepth;
		private LMSLabel ralvonoLabelWidth;
		private LMSLabel ralvonoLabelHeight;
		private LMSLabel ralvonoLabelImHeight;
		private RALVONOFrameLabel ralvonoFrameLabelRequiredSize;
		private RALVONOFrameLabel ralvonoFrameLabelRequBitDepth;
		private LMSRadioButton ralvonoRadioButton16Bit;
		private LMSLabel ralvonoLabelRequWidth;
		private RALVONOIntegerBox ralvonoTextBoxWidth;
		private RALVONOIntegerBox ralvonoTextBoxHeight;
		private LMSLabel ralvonoLabelNewSize;

		/// <summary>
		/// Width and height loaded from the entry by InitialiseControls. These are the 100%
		/// baseline that every percentage and proportional size is computed from.
		/// </summary>
		private int m_ImageWidth = 256;
		private int m_ImageHeight = 256;
		/// <summary>
		/// Last width and height applied by a handler or loaded from the entry. A submitted value
		/// equal to these is ignored, so resubmitting an unchanged box does nothing.
		/// </summary>
		private int m_LastWidth = 256;
		private int m_LastHeight = 256;
		private LMSNumericUpDown ralvonoNumericUpDownPercent;
		private LMSLabel ralvonoLabelPercent;
		private LMSRadioButton ralvonoRadioButton14Bit;
		private LMSRadioButton ralvonoRadioButton12Bit;
		private LMSRadioButton ralvonoRadioButton8Bit;
		private LMSLabel ralvonoLabelRequHeight;
		private LMSCheckBox ralvonoCheckBoxBitDepth;
		/// <summary>
		/// Shared subject entry read with Get and written with Set. The observer watches it for
		/// changes made elsewhere.
		/// </summary>
		private ITSubjectEntry<ImageConversion.ResizeTool.ParameterSet> m_EntryResizeParams;
		protected IObserver m_Observer;
		/// <summary>
		/// Local copy of the entry's parameters. It is refreshed with Get before each write, so it
		/// never holds edits of its own between calls.
		/// </summary>
		private ImageConversion.ResizeTool.ParameterSet m_ParameterSet;
		/// <summary>
		/// Set by every caller of ValidateNewImageSize while it runs. Changes that the call makes
		/// to the width, height or percent controls are then ignored by their own handlers.
		/// </summary>
		private bool m_Updating = false;

		/// <summary>
		/// Stores and reads the entry, registers the observer, builds the controls, applies
		/// localized labels and attaches the handlers. InitialiseControls comes last, so it runs
		/// with the handlers already attached.
		/// </summary>
		public ModuleResize(ITSubjectEntry<ImageConversion.ResizeTool.ParameterSet> ResizeToolParameterSet): base() {

			LinkHelp("DLG_process_resize_image.html");

			// keep a reference to the resize tool parameter set
			m_EntryResizeParams = ResizeToolParameterSet;
			m_ParameterSet = m_EntryResizeParams.Get();

			// setup the observer
			m_Observer = SubjectManager.CreateObserver("ModuleResizeSettings");
			// The handler is attached before Register, so notifications about the entry reach
			// OnUpdateObserver from the start.
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(m_EntryResizeParams);

			// InitComponent must run before the label texts and event subscriptions below, because
			// it creates the controls they refer to.
			InitComponent();
			InitModule();

			// Replaces the design-time English texts set in InitComponent with strings from the
			// resource object.
			ralvonoFrameLabelCurrentSize.Text = ResObj.Instance.GetString("ID_ModuleResize_CurrentSize");
			ralvonoLabelWidth.Text = ResObj.Instance.GetString("ID_ModuleResize_Width");
			ralvonoLabelHeight.Text = ResObj.Instance.GetString("ID_ModuleResize_Height");
			ralvonoLabelBitDepth.Text = ResObj.Instance.GetString("ID_ModuleResize_BitDepth");

			ralvonoFrameLabelRequiredSize.Text = ResObj.Instance.GetString("ID_ModuleResize_RequiredSize");
			ralvonoFrameLabelRequBitDepth.Text = ResObj.Instance.GetString("ID_ModuleResize_RequiredBitDepth");
			ralvonoRadioButton16Bit.Text = ResObj.Instance.GetString("ID_ModuleResize_16Bit");
			ralvonoRadioButton14Bit.Text = ResObj.Instance.GetString("ID_ModuleResize_14Bit");
			ralvonoRadioButton12Bit.Text = ResObj.Instance.GetString("ID_ModuleResize_12Bit");
			ralvonoRadioButton8Bit.Text = ResObj.Instance.GetString("ID_ModuleResize_8Bit");
			ralvonoLabelNewSize.Text = ResObj.Instance.GetString("ID_ModuleResize_NewSize");
			ralvonoLabelPercent.Text = ResObj.Instance.GetString("ID_ModuleResize_Percent");
			ralvonoLabelRequWidth.Text = ResObj.Instance.GetString("ID_ModuleResize_Width");
			ralvonoLabelRequHeight.Text = ResObj.Instance.GetString("ID_ModuleResize_Height");
			
			// The checkbox and the percent box get their handlers only here. The width and height
			// boxes report through TextSubmitted rather than on every keystroke.
			ralvonoCheckBoxBitDepth.CheckedChanged += new System.EventHandler(this.ralvonoCheckBoxBitDepth_CheckedChanged);
			ralvonoNumericUpDownPercent.ValueChanged+=new EventHandler(ralvonoNumericUpDownPercent_ValueChanged);
			ralvonoRadioButton8Bit.CheckedChanged += new EventHandler(ralvonoRadioButton8Bit_CheckedChanged);
			ralvonoRadioButton12Bit.CheckedChanged += new EventHandler(ralvonoRadioButton12Bit_CheckedChanged);
			ralvonoRadioButton14Bit.CheckedChanged += new EventHandler(ralvonoRadioButton14Bit_CheckedChanged);	
			ralvonoRadioButton16Bit.CheckedChanged += new EventHandler(ralvonoRadioButton16Bit_CheckedChanged);
			ralvonoTextBoxWidth.TextSubmitted += new EventHandler(ralvonoTextBoxWidth_TextSubmitted);
			ralvonoTextBoxHeight.TextSubmitted += new EventHandler(ralvonoTextBoxHeight_TextSubmitted);

			// Loads the entry's values into the controls. Because the radio handlers are already
			// attached, checking the matching depth button here can run UpdateBitDepth with the
			// same depth.
			InitialiseControls();
		}

		private void InitModule() {
			this.Name = "ModuleResize";
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Unhooks OnUpdateObserver before disposing the observer, so no update can reach this
			// panel through it afterwards. Nulling the field makes a second Dispose skip this
			// block.
			if( disposing ) {
				if (m_Observer != null) {
					m_Observer.UpdateEvent-=new ObserverUpdateHandler(OnUpdateObserver);
					m_Observer.Dispose();
					m_Observer = null;
				}
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Runs on observer notifications and acts only when this panel's entry is the one that
		/// changed.
		/// </summary>
		protected void OnUpdateObserver(object sender, System.EventArgs e) {
			try {
				if (m_Observer.HasEntryChanged(m_EntryResizeParams)) {
					// Reloads the controls and the 100% baseline from the entry. This leaves
					// m_LastHeight equal to the loaded height.
					InitialiseControls();
					// The height handler only acts when the box differs from m_LastHeight. Zeroing
					// it makes the next call recompute width and percent from the freshly loaded
					// height. For a 640x480 entry whose box reads 480, the percent is 480/480*100
					// = 100 and the width is 640.
					m_LastHeight = 0; // force the height to update
					ralvonoTextBoxHeight_TextSubmitted(this, null);
				}
			} catch (Exception ex) {
				string str = ex.Message;
				throw ex;
			}
		}

		/// <summary>
		/// Creates the child controls, places them inside three frames, and sizes the panel to fit
		/// the frames.
		/// </summary>
		private void InitComponent()
		{
			//  Panel1
			this.PanelState = VelmeTro.GUI.ControlPanelState.FullExt;
			this.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Module;
			this.Text = ResObj.Instance.GetString("ID_Module_Crop_Select");

			this.Visible = true;
			this.HelpIcon = true;

			// load the required images etc
			m_Bitmap_Chain = ResObj.Instance.GetBitmap("ID_Bitmap_Chain");

			/*		 * Instantiate the controls for the module
			 */
			ralvonoFrameLabelCurrentSize = new VelmeTro.GUI.RALVONOFrameLabel();
			ralvonoLabelImWidth = new VelmeTro.GUI.LMSLabel();
			ralvonoLabelBitDepth = new VelmeTro.GUI.LMSLabel();
			ralvonoLabelImBitDepth = new VelmeTro.GUI.LMSLabel();
			ralvonoLabelWidth = new VelmeTro.GUI.LMSLabel();
			ralvonoLabelHeight = new VelmeTro.GUI.LMSLabel();
			ralvonoLabelImHeight = new VelmeTro.GUI.LMSLabel();
			ralvonoFrameLabelRequiredSize = new VelmeTro.GUI.RALVONOFrameLabel();
			ralvonoFrameLabelRequBitDepth = new VelmeTro.GUI.RALVONOFrameLabel();
			ralvonoRadioButton16Bit = new VelmeTro.GUI.LMSRadioButton();
			ralvonoRadioButton14Bit = new VelmeTro.GUI.LMSRadioButton();
			ralvonoRadioButton12Bit = new VelmeTro.GUI.LMSRadioButton();
			ralvonoRadioButton8Bit = new VelmeTro.GUI.LMSRadioButton();
			ralvonoLabelRequWidth = new VelmeTro.GUI.LMSLabel();
			ralvonoLabelRequHeight = new VelmeTro.GUI.LMSLabel();
			ralvonoTextBoxWidth = new VelmeTro.GUI.RALVONOIntegerBox();
			ralvonoTextBoxHeight = new VelmeTro.GUI.RALVONOIntegerBox();
			ralvonoLabelNewSize = new VelmeTro.GUI.LMSLabel();
			ralvonoNumericUpDownPercent = new VelmeTro.GUI.LMSNumericUpDown();
			ralvonoLabelPercent = new VelmeTro.GUI.LMSLabel();
			// Layout is suspended on each frame and on the panel while children are added, then
			// resumed at the end of this method.
			this.ralvonoFrameLabelCurrentSize.SuspendLayout();
			this.ralvonoFrameLabelRequiredSize.SuspendLayout();
			this.ralvonoFrameLabelRequBitDepth.SuspendLayout();
			ralvonoCheckBoxBitDepth = new VelmeTro.GUI.LMSCheckBox();
			this.SuspendLayout();
			// 
			// ralvonoFrameLabelCurrentSize
			// 
			this.ralvonoFrameLabelCurrentSize.Controls.Add(this.ralvonoLabelImHeight);
			this.ralvonoFrameLabelCurrentSize.Controls.Add(this.ralvonoLabelHeight);
			this.ralvonoFrameLabelCurrentSize.Controls.Add(this.ralvonoLabelWidth);
			this.ralvonoFrameLabelCurrentSize.Controls.Add(this.ralvonoLabelImBitDepth);
			this.ralvonoFrameLabelCurrentSize.Controls.Add(this.ralvonoLabelBitDepth);
			this.ralvonoFrameLabelCurrentSize.Controls.Add(this.ralvonoLabelImWidth);
			this.ralvonoFrameLabelCurrentSize.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoFrameLabelCurrentSize.RALVONOContextMenu = null;
			this.ralvonoFrameLabelCurrentSize.Location = new System.Drawing.Point(16, 32);
			this.ralvonoFrameLabelCurrentSize.Name = "ralvonoFrameLabelCurrentSize";
			this.ralvonoFrameLabelCurrentSize.Size = new System.Drawing.Size(152, 168);
			this.ralvonoFrameLabelCurrentSize.TabIndex = 0;
			this.ralvonoFrameLabelCurrentSize.Text = "Current Size";
			// 
			// ralvonoLabelImHeight
			// 
			this.ralvonoLabelImHeight.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoLabelImHeight.RALVONOContextMenu = null;
			this.ralvonoLabelImHeight.Location = new System.Drawing.Point(88, 72);
			this.ralvonoLabelImHeight.Name = "ralvonoLabelImHeight";
			this.ralvonoLabelImHeight.Size = new System.Drawing.Size(56, 24);
			this.ralvonoLabelImHeight.TabIndex = 5;
			this.ralvonoLabelImHeight.Text = "256";
			this.ralvonoLabelImHeight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ralvonoLabelHeight
			// 
			this.ralvonoLabelHeight.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoLabelHeight.RALVONOContextMenu = null;
			this.ralvonoLabelHeight.Location = new System.Drawing.Point(8, 72);
			this.ralvonoLabelHeight.Name = "ralvonoLabelHeight";
			this.ralvonoLabelHeight.Size = new System.Drawing.Size(72, 24);
			this.ralvonoLabelHeight.TabIndex = 4;
			this.ralvonoLabelHeight.Text = "Height (pixels):";
			this.ralvonoLabelHeight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ralvonoLabelWidth
			// 
			this.ralvonoLabelWidth.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoLabelWidth.RALVONOContextMenu = null;
			this.ralvonoLabelWidth.Location = new System.Drawing.Point(8, 24);
			this.ralvonoLabelWidth.Name = "ralvonoLabelWidth";
			this.ralvonoLabelWidth.Size = new System.Drawing.Size(72, 24);
			this.ralvonoLabelWidth.TabIndex = 3;
			this.ralvonoLabelWidth.Text = "Width (pixels):";
			this.ralvonoLabelWidth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ralvonoLabelImBitDepth
			// 
			this.ralvonoLabelImBitDepth.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoLabelImBitDepth.RALVONOContextMenu = null;
			this.ralvonoLabelImBitDepth.Location = new System.Drawing.Point(88, 120);
			this.ralvonoLabelImBitDepth.Name = "ralvonoLabelImBitDepth";
			this.ralvonoLabelImBitDepth.Size = new System.Drawing.Size(56, 24);
			this.ralvonoLabelImBitDepth.TabIndex = 2;
			this.ralvonoLabelImBitDepth.Text = "8 bit";
			this.ralvonoLabelImBitDepth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ralvonoLabelBitDepth
			// 
			this.ralvonoLabelBitDepth.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoLabelBitDepth.RALVONOContextMenu = null;
			this.ralvonoLabelBitDepth.Location = new System.Drawing.Point(8, 120);
			this.ralvonoLabelBitDepth.Name = "ralvonoLabelBitDepth";
			this.ralvonoLabelBitDepth.Size = new System.Drawing.Size(72, 24);
			this.ralvonoLabelBitDepth.TabIndex = 1;
			this.ralvonoLabelBitDepth.Text = "Bit depth:";
			this.ralvonoLabelBitDepth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ralvonoLabelImWidth
			// 
			this.ralvonoLabelImWidth.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoLabelImWidth.RALVONOContextMenu = null;
			this.ralvonoLabelImWidth.Location = new System.Drawing.Point(88, 24);
			this.ralvonoLabelImWidth.Name = "ralvonoLabelImWidth";
			this.ralvonoLabelImWidth.Size = new System.Drawing.Size(56, 24);
			this.ralvonoLabelImWidth.TabIndex = 0;
			this.ralvonoLabelImWidth.Text = "256";
			this.ralvonoLabelImWidth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ralvonoFrameLabelRequiredSize
			// 
			this.ralvonoFrameLabelRequiredSize.Controls.Add(this.ralvonoTextBoxHeight);
			this.ralvonoFrameLabelRequiredSize.Controls.Add(this.ralvonoTextBoxWidth);
			this.ralvonoFrameLabelRequiredSize.Controls.Add(this.ralvonoLabelPercent);
			this.ralvonoFrameLabelRequiredSize.Controls.Add(this.ralvonoNumericUpDownPercent);
			this.ralvonoFrameLabelRequiredSize.Controls.Add(this.ralvonoLabelNewSize);
			this.ralvonoFrameLabelRequiredSize.Controls.Add(this.ralvonoLabelRequHeight);
			this.ralvonoFrameLabelRequiredSize.Controls.Add(this.ralvonoLabelRequWidth);
			this.ralvonoFrameLabelRequiredSize.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoFrameLabelRequiredSize.RALVONOContextMenu = null;
			this.ralvonoFrameLabelRequiredSize.Location = new System.Drawing.Point(184, 32);
			this.ralvonoFrameLabelRequiredSize.Name = "ralvonoFrameLabelRequiredSize";
			this.ralvonoFrameLabelRequiredSize.Size = new System.Drawing.Size(184, 168);
			this.ralvonoFrameLabelRequiredSize.TabIndex = 1;
			this.ralvonoFrameLabelRequiredSize.Text = "Required Size";
			// 
			// ralvonoTextBoxHeight
			// 
			this.ralvonoTextBoxHeight.AutoSubmit = false;
			this.ralvonoTextBoxHeight.BackColor = System.Drawing.Color.White;
			this.ralvonoTextBoxHeight.Border = true;
			this.ralvonoTextBoxHeight.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.ralvonoTextBoxHeight.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
			this.ralvonoTextBoxHeight.Font = new System.Drawing.Font("Arial", 8F);
			this.ralvonoTextBoxHeight.ForeColor = System.Drawing.Color.Black;
			this.ralvonoTextBoxHeight.Int16Value = ((System.Int16)(256));
			this.ralvonoTextBoxHeight.Int32Value = 256;
			this.ralvonoTextBoxHeight.Int64Value = ((System.Int64)(256));
			this.ralvonoTextBoxHeight.RALVONOContextMenu = null;
			this.ralvonoTextBoxHeight.Location = new System.Drawing.Point(88, 76);
			this.ralvonoTextBoxHeight.Name = "ralvonoTextBoxHeight";
			this.ralvonoTextBoxHeight.Size = new System.Drawing.Size(64, 20);
			this.ralvonoTextBoxHeight.SubmitInterval = 2000;
			this.ralvonoTextBoxHeight.TabIndex = 14;
			this.ralvonoTextBoxHeight.Text = "256";
			// 
			// ralvonoTextBoxWidth
			// 
			this.ralvonoTextBoxWidth.AutoSubmit = false;
			this.ralvonoTextBoxWidth.BackColor = System.Drawing.Color.White;
			this.ralvonoTextBoxWidth.Border = true;
			this.ralvonoTextBoxWidth.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.ralvonoTextBoxWidth.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
			this.ralvonoTextBoxWidth.Font = new System.Drawing.Font("Arial", 8F);
			this.ralvonoTextBoxWidth.ForeColor = System.Drawing.Color.Black;
			this.ralvonoTextBoxWidth.Int16Value = ((System.Int16)(256));
			this.ralvonoTextBoxWidth.Int32Value = 256;
			this.ralvonoTextBoxWidth.Int64Value = ((System.Int64)(256));
			this.ralvonoTextBoxWidth.RALVONOContextMenu = null;
			this.ralvonoTextBoxWidth.Location = new System.Drawing.Point(88, 28);
			this.ralvonoTextBoxWidth.Name = "ralvonoTextBoxWidth";
			this.ralvonoTextBoxWidth.Size = new System.Drawing.Size(64, 20);
			this.ralvonoTextBoxWidth.SubmitInterval = 2000;
			this.ralvonoTextBoxWidth.TabIndex = 13;
			this.ralvonoTextBoxWidth.Text = "256";
			// 
			// ralvonoLabelPercent
			// 
			this.ralvonoLabelPercent.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoLabelPercent.RALVONOContextMenu = null;
			this.ralvonoLabelPercent.Location = new System.Drawing.Point(160, 121);
			this.ralvonoLabelPercent.Name = "ralvonoLabelPercent";
			this.ralvonoLabelPercent.Size = new System.Drawing.Size(16, 23);
			this.ralvonoLabelPercent.TabIndex = 12;
			this.ralvonoLabelPercent.Text = "%";
			this.ralvonoLabelPercent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ralvonoNumericUpDownPercent
			// 
			this.ralvonoNumericUpDownPercent.DecimalPlaces = 0;
			this.ralvonoNumericUpDownPercent.Hexadecimal = false;
			// The four-int decimal constructor takes the low, middle and high 32 bits and a flags
			// word, so these arrays are plain whole numbers. That gives a step of 5, a range of 1
			// to 1000 and a start of 100.
			this.ralvonoNumericUpDownPercent.Increment = new System.Decimal(new int[] {
																					   5,
																					   0,
																					   0,
																					   0});
			this.ralvonoNumericUpDownPercent.InterceptArrowKeys = false;
			this.ralvonoNumericUpDownPercent.RALVONOContextMenu = null;
			this.ralvonoNumericUpDownPercent.Location = new System.Drawing.Point(88, 121);
			this.ralvonoNumericUpDownPercent.Maximum = new System.Decimal(new int[] {
																					1000,
																					0,
																					0,
																					0});
			this.ralvonoNumericUpDownPercent.Minimum = new System.Decimal(new int[] {
																					1,
																					0,
																					0,
																					0});
			this.ralvonoNumericUpDownPercent.Name = "ralvonoNumericUpDownPercent";
			this.ralvonoNumericUpDownPercent.ReadOnly = false;
			this.ralvonoNumericUpDownPercent.Size = new System.Drawing.Size(64, 23);
			this.ralvonoNumericUpDownPercent.TabIndex = 11;
			this.ralvonoNumericUpDownPercent.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.ralvonoNumericUpDownPercent.ThousandsSeparator = false;
			this.ralvonoNumericUpDownPercent.Value = new System.Decimal(new int[] {
																				  100,
																				  0,
																				  0,
																				  0});
			this.ralvonoNumericUpDownPercent.ValueWithoutEvent = new System.Decimal(new int[] {
																							  100,
																							  0,
																							  0,
																							  0});
			// 
			// ralvonoLabelNewSize
			// 
			this.ralvonoLabelNewSize.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoLabelNewSize.RALVONOContextMenu = null;
			this.ralvonoLabelNewSize.Location = new System.Drawing.Point(8, 124);
			this.ralvonoLabelNewSize.Name = "ralvonoLabelNewSize";
			this.ralvonoLabelNewSize.Size = new System.Drawing.Size(64, 20);
			this.ralvonoLabelNewSize.TabIndex = 10;
			this.ralvonoLabelNewSize.Text = "New Size:";
			this.ralvonoLabelNewSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ralvonoLabelRequHeight
			// 
			this.ralvonoLabelRequHeight.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoLabelRequHeight.RALVONOContextMenu = null;
			this.ralvonoLabelRequHeight.Location = new System.Drawing.Point(8, 76);
			this.ralvonoLabelRequHeight.Name = "ralvonoLabelRequHeight";
			this.ralvonoLabelRequHeight.Size = new System.Drawing.Size(72, 20);
			this.ralvonoLabelRequHeight.TabIndex = 7;
			this.ralvonoLabelRequHeight.Text = "Height (pixels):";
			// 
			// ralvonoLabelRequWidth
			// 
			this.ralvonoLabelRequWidth.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoLabelRequWidth.RALVONOContextMenu = null;
			this.ralvonoLabelRequWidth.Location = new System.Drawing.Point(8, 28);
			this.ralvonoLabelRequWidth.Name = "ralvonoLabelRequWidth";
			this.ralvonoLabelRequWidth.Size = new System.Drawing.Size(72, 20);
			this.ralvonoLabelRequWidth.TabIndex = 1;
			this.ralvonoLabelRequWidth.Text = "Width (pixels):";
			// 
			// ralvonoFrameLabelRequBitDepth
			// 
			this.ralvonoFrameLabelRequBitDepth.Controls.Add(this.ralvonoRadioButton8Bit);
			this.ralvonoFrameLabelRequBitDepth.Controls.Add(this.ralvonoRadioButton12Bit);
			this.ralvonoFrameLabelRequBitDepth.Controls.Add(this.ralvonoRadioButton16Bit);
			this.ralvonoFrameLabelRequBitDepth.Controls.Add(this.ralvonoCheckBoxBitDepth);
			this.ralvonoFrameLabelRequBitDepth.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoFrameLabelRequBitDepth.RALVONOContextMenu = null;
			this.ralvonoFrameLabelRequBitDepth.Location = new System.Drawing.Point(384, 32);
			this.ralvonoFrameLabelRequBitDepth.Name = "ralvonoFrameLabelRequBitDepth";
			this.ralvonoFrameLabelRequBitDepth.Size = new System.Drawing.Size(112, 168);
			this.ralvonoFrameLabelRequBitDepth.TabIndex = 0;
			this.ralvonoFrameLabelRequBitDepth.Text = "Required Bit Depth";
			// 
			// ralvonoRadioButton8Bit
			// 
			this.ralvonoRadioButton8Bit.BackColor = System.Drawing.SystemColors.Control;
			this.ralvonoRadioButton8Bit.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoRadioButton8Bit.ForeColor = System.Drawing.Color.Black;
			this.ralvonoRadioButton8Bit.RALVONOContextMenu = null;
			this.ralvonoRadioButton8Bit.Location = new System.Drawing.Point(8, 120);
			this.ralvonoRadioButton8Bit.Name = "ralvonoRadioButton8Bit";
			this.ralvonoRadioButton8Bit.Size = new System.Drawing.Size(72, 23);
			this.ralvonoRadioButton8Bit.TabIndex = 3;
			this.ralvonoRadioButton8Bit.Text = "8 bit";
			this.ralvonoRadioButton8Bit.CheckedChanged += new System.EventHandler(ralvonoRadioButton8Bit_CheckedChanged);
			// 
			// ralvonoRadioButton12Bit
			// 
			this.ralvonoRadioButton12Bit.BackColor = System.Drawing.SystemColors.Control;
			this.ralvonoRadioButton12Bit.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoRadioButton12Bit.ForeColor = System.Drawing.Color.Black;
			this.ralvonoRadioButton12Bit.RALVONOContextMenu = null;
			this.ralvonoRadioButton12Bit.Location = new System.Drawing.Point(8, 76);
			this.ralvonoRadioButton12Bit.Name = "ralvonoRadioButton12Bit";
			this.ralvonoRadioButton12Bit.Size = new System.Drawing.Size(72, 23);
			this.ralvonoRadioButton12Bit.TabIndex = 2;
			this.ralvonoRadioButton12Bit.Text = "12 bit";
			this.ralvonoRadioButton12Bit.CheckedChanged += new System.EventHandler(ralvonoRadioButton12Bit_CheckedChanged);
			// 
			// ralvonoRadioButton16Bit
			// 
			this.ralvonoRadioButton16Bit.BackColor = System.Drawing.SystemColors.Control;
			this.ralvonoRadioButton16Bit.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoRadioButton16Bit.ForeColor = System.Drawing.Color.Black;
			this.ralvonoRadioButton16Bit.RALVONOContextMenu = null;
			this.ralvonoRadioButton16Bit.Location = new System.Drawing.Point(8, 32);
			this.ralvonoRadioButton16Bit.Name = "ralvonoRadioButton16Bit";
			this.ralvonoRadioButton16Bit.Size = new System.Drawing.Size(72, 23);
			this.ralvonoRadioButton16Bit.TabIndex = 0;
			this.ralvonoRadioButton16Bit.Text = "16 bit";
			this.ralvonoRadioButton16Bit.CheckedChanged += new System.EventHandler(this.ralvonoRadioButton16Bit_CheckedChanged);
			// 
			// ralvonoCheckBoxBitDepth
			// 
			this.ralvonoCheckBoxBitDepth.Location = new System.Drawing.Point(8, 144);
			this.ralvonoCheckBoxBitDepth.Size = new System.Drawing.Size(72, 20);
			// 
			// ModuleResize
			// 
			this.Controls.Add(this.ralvonoFrameLabelRequiredSize);
			this.Controls.Add(this.ralvonoFrameLabelCurrentSize);
			this.Controls.Add(this.ralvonoFrameLabelRequBitDepth);
			this.Text = "Resize Image";
			this.ralvonoFrameLabelCurrentSize.ResumeLayout(false);
			this.ralvonoFrameLabelRequiredSize.ResumeLayout(false);
			this.ralvonoFrameLabelRequBitDepth.ResumeLayout(false);
			this.ResumeLayout(false);
			// Sizes the panel from the frames' bounds. The height is 32 + 168 + 10 = 210, below
			// the size frame. The width is 384 + 112 + 20 = 516, past the bit-depth frame.
			int panelHeight = (ralvonoFrameLabelRequiredSize.Top + ralvonoFrameLabelRequiredSize.Height)+10;
			int panelWidth = ralvonoFrameLabelRequBitDepth.Left + ralvonoFrameLabelRequBitDepth.Width + 20;
			this.Size = new Size(panelWidth, panelHeight);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Resets the bit-depth controls, then loads bit depth, size and the proportion baseline
		/// from the current entry.
		/// </summary>
		private void InitialiseControls() {
			// Clearing every radio first leaves at most one checked after the switch. Unchecking
			// does not touch the entry, because each radio handler acts only when its button
			// becomes checked.
			ralvonoRadioButton8Bit.Checked = false;
			ralvonoRadioButton12Bit.Checked = false;
			ralvonoRadioButton14Bit.Checked = false;
			ralvonoRadioButton16Bit.Checked = false;

			ralvonoRadioButton8Bit.Enabled = true;
			ralvonoRadioButton12Bit.Enabled = true;
			ralvonoRadioButton14Bit.Enabled = true;
			ralvonoRadioButton16Bit.Enabled = true;

			// The checkbox is hidden by default and shown only in the "Various" case below.
			ralvonoCheckBoxBitDepth.Visible = false;

			// Re-read so the controls reflect the entry's present state, not the copy cached when
			// the panel was built.
			m_ParameterSet = m_EntryResizeParams.Get();
			switch (m_ParameterSet.NewBitDepth) {
				// A depth of 0 is shown as "Various". Every depth radio is disabled, and the
				// unchecked checkbox is shown; ticking it is the only way to enable a choice.
				case 0:
					ralvonoRadioButton8Bit.Enabled = false;
					ralvonoRadioButton12Bit.Enabled = false;
					ralvonoRadioButton14Bit.Enabled = false;
					ralvonoRadioButton16Bit.Enabled = false;
					ralvonoLabelImBitDepth.Text = "Various";
					ralvonoCheckBoxBitDepth.Visible = true;
					ralvonoCheckBoxBitDepth.Checked = false;
					break;
				// Each supported depth checks its radio and shows the same localized text in the
				// current-depth label.
				case 8:
					ralvonoRadioButton8Bit.Checked = true;
					ralvonoLabelImBitDepth.Text = ResObj.Instance.GetString("ID_ModuleResize_8Bit");
					break;
				case 12:
					ralvonoRadioButton12Bit.Checked = true;
					ralvonoLabelImBitDepth.Text = ResObj.Instance.GetString("ID_ModuleResize_12Bit");
					break;
				case 14:
					ralvonoRadioButton14Bit.Checked = true;
					ralvonoLabelImBitDepth.Text = ResObj.Instance.GetString("ID_ModuleResize_14Bit");
					break;
				case 16:
					ralvonoRadioButton16Bit.Checked = true;
					ralvonoLabelImBitDepth.Text = ResObj.Instance.GetString("ID_ModuleResize_16Bit");
					break;
				// Any other depth shows a message and leaves all radios enabled and unchecked. The
				// current-depth label keeps its previous text.
				default: 
					RALVONOMessageBox.Show("Cannot handle required bit depth of " + m_ParameterSet.NewBitDepth.ToString());
					break;
			}
			// The required-size boxes and the current-size labels both start at the entry's new
			// size. Resizing is therefore expressed relative to what the entry already holds.
			ralvonoTextBoxWidth.Text = m_ParameterSet.NewWidth.ToString();
			ralvonoTextBoxHeight.Text = m_ParameterSet.NewHeight.ToString();
			ralvonoLabelImWidth.Text = m_ParameterSet.NewWidth.ToString();
			ralvonoLabelImHeight.Text = m_ParameterSet.NewHeight.ToString();

			// These become the 100% baseline for every later percentage.
			m_ImageWidth = (int)m_ParameterSet.NewWidth;
			m_ImageHeight = (int)m_ParameterSet.NewHeight;
			// Matching the last values to the loaded size makes a resubmit of the untouched boxes
			// a no-op.
			m_LastWidth = m_ImageWidth;
			m_LastHeight = m_ImageHeight;
		}

		/// <summary>
		/// Writes one bit depth into the entry and notifies observers. Width and height are taken
		/// from a fresh Get, so the current values in the entry are written back rather than the
		/// panel's cached copy.
		/// </summary>
		private void UpdateBitDepth(int nNewBitDepth) {
			m_ParameterSet = m_EntryResizeParams.Get();
			m_ParameterSet.NewBitDepth = (uint) nNewBitDepth;
			m_EntryResizeParams.Set(m_ParameterSet);
			// Notification goes through SubjectManager with this panel's observer, so other
			// observers of the entry can react.
			SubjectManager.Update(m_Observer);
		}

		/// <summary>
		/// Applies a computed size and percent: it updates the three inputs, stores width and
		/// height in the entry, and notifies observers. Every caller sets m_Updating beforehand, so
		/// setting the percent box here does not re-enter its ValueChanged handler.
		/// </summary>
		private void ValidateNewImageSize(int nWidth, int nHeight, int nPercent) {
			int w = nWidth;
			int h = nHeight;
			int p = nPercent;

			// Recording the values first means that a later TextSubmitted carrying these same
			// numbers is skipped.
			m_LastHeight = h;
			m_LastWidth = w;
			ralvonoTextBoxHeight.Text = h.ToString();
			ralvonoTextBoxWidth.Text = w.ToString();
			ralvonoNumericUpDownPercent.Value = (decimal)p;
			m_ParameterSet = m_EntryResizeParams.Get();
			// The entry receives what the integer boxes report after the text assignments above,
			// not the w and h arguments directly.
			m_ParameterSet.NewWidth = (uint) ralvonoTextBoxWidth.Int32Value;
			m_ParameterSet.NewHeight = (uint) ralvonoTextBoxHeight.Int32Value;
			m_EntryResizeParams.Set(m_ParameterSet);
			// Only width and height are written here; bit depth is left as read from the entry.
			SubjectManager.Update(m_Observer);
		}

		/// <summary>
		/// The radio handlers act only on the button that becomes checked. The button being
		/// unchecked in the same switch is ignored, so each selection writes one depth.
		/// </summary>
		private void ralvonoRadioButton16Bit_CheckedChanged(object sender, System.EventArgs e) {
			if (ralvonoRadioButton16Bit.Checked) {
				UpdateBitDepth(16);
			}
		}

		private void ralvonoRadioButton14Bit_CheckedChanged(object sender, System.EventArgs e) {
			if (ralvonoRadioButton14Bit.Checked) {
				UpdateBitDepth(14);
			}
		}

		private void ralvonoRadioButton12Bit_CheckedChanged(object sender, System.EventArgs e) {
			if (ralvonoRadioButton12Bit.Checked) {
				UpdateBitDepth(12);
			}
		}

		private void ralvonoRadioButton8Bit_CheckedChanged(object sender, System.EventArgs e) {
			if (ralvonoRadioButton8Bit.Checked) {
				UpdateBitDepth(8);
			}
		}

		/// <summary>
		/// Recomputes height and percent from a submitted width, keeping the loaded aspect ratio.
		/// </summary>
		private void ralvonoTextBoxWidth_TextSubmitted(object sender, System.EventArgs e) {
			// Skips the call while another handler is applying values, so programmatic text
			// changes do not start a second computation.
			if (m_Updating) return;
			// Unchanged widths are ignored. This also covers the re-submit of the width that
			// ValidateNewImageSize itself writes.
			if (m_LastWidth != ralvonoTextBoxWidth.Int32Value) {
				m_LastWidth = ralvonoTextBoxWidth.Int32Value;
				m_Updating = true;
				// Percent of the loaded width. With 640x480 loaded, a width of 320 gives
				// 320/640*100 = 50, and a width of 333 gives 52.03125.
				double dPercent = (double)ralvonoTextBoxWidth.Int32Value / (double)m_ImageWidth * 100.0;
				// The percent is kept at 1 or more. With a 640 baseline, a width of 3 gives 0.47,
				// which is raised to 1. The height then becomes (int)(480*1/100) = 4, while the
				// width stays 3.
				if (dPercent < 1) {
					dPercent = 1;
				}
				// The cast truncates. At 52.03125% of 480 the result is 249.75, which becomes 249.
				// The height is floored at 1 for very small baselines.
				int nHeight = (int)(m_ImageHeight * dPercent / 100);
				if (nHeight < 1) {
					nHeight = 1;
				}
				// The percent box gets the rounded value, so 52.03125 shows as 52. The width
				// passed is the submitted one, unchanged.
				ValidateNewImageSize(m_LastWidth, nHeight, (int)Math.Round(dPercent));
				m_Updating = false;
			}
		}

		/// <summary>
		/// Mirrors the width handler: a submitted height sets the width and percent from the loaded
		/// aspect ratio. With 640x480 loaded, a height of 240 gives 50% and a width of 320.
		/// OnUpdateObserver also calls it directly with null event args.
		/// </summary>
		private void ralvonoTextBoxHeight_TextSubmitted(object sender, System.EventArgs e) {
			if (m_Updating) return;
			// OnUpdateObserver zeroes m_LastHeight before calling, so this test passes for any
			// positive height in the box.
			if (m_LastHeight != ralvonoTextBoxHeight.Int32Value) {
				m_LastHeight = ralvonoTextBoxHeight.Int32Value;
				m_Updating = true;
				// The percent is derived from the height's share of the loaded height, and is
				// clamped to at least 1 just as in the width handler.
				double dPercent = (double)ralvonoTextBoxHeight.Int32Value / (double)m_ImageHeight * 100.0;
				if (dPercent < 1) {
					dPercent = 1;
				}
				// Truncated and floored at 1, as for the height in the width handler.
				int nWidth = (int)(m_ImageWidth * dPercent / 100);
				if (nWidth < 1) {
					nWidth = 1;
				}
				ValidateNewImageSize(nWidth, m_LastHeight, (int)Math.Round(dPercent));
				m_Updating = false;
			}
		}

		/// <summary>
		/// Only reachable in the "Various" state, where InitialiseControls shows this checkbox.
		/// </summary>
		private void ralvonoCheckBoxBitDepth_CheckedChanged(object sender, System.EventArgs e) {
			// this control only visible if "Various" so don't need to worry about other conditions here
			if (ralvonoCheckBoxBitDepth.Checked) {
				// Enabling the radios and checking 8 bit runs the 8-bit handler, which writes
				// depth 8 into the entry and notifies observers.
				ralvonoRadioButton8Bit.Enabled = true;
				ralvonoRadioButton12Bit.Enabled = true;
				ralvonoRadioButton14Bit.Enabled = true;
				ralvonoRadioButton16Bit.Enabled = true;
				ralvonoRadioButton8Bit.Checked = true;
			} else {
				// Disables and clears every radio. Clearing does not call UpdateBitDepth, so the
				// entry keeps whatever depth was last written while the box was ticked.
				ralvonoRadioButton8Bit.Enabled = false;
				ralvonoRadioButton12Bit.Enabled = false;
				ralvonoRadioButton14Bit.Enabled = false;
				ralvonoRadioButton16Bit.Enabled = false;
				ralvonoRadioButton8Bit.Checked = false;
				ralvonoRadioButton12Bit.Checked = false;
				ralvonoRadioButton14Bit.Checked = false;
				ralvonoRadioButton16Bit.Checked = false;
			}
		}

		/// <summary>
		/// Scales both dimensions of the loaded size by the chosen percent and applies them.
		/// </summary>
		private void ralvonoNumericUpDownPercent_ValueChanged(object sender, EventArgs e) {
			if (m_Updating) return;
			// Set before ValidateNewImageSize writes the text boxes and the percent. Any width,
			// height or percent handler triggered by those writes then returns at once.
			m_Updating = true;
			int p = (int)ralvonoNumericUpDownPercent.Value;
			// With 640x480 loaded, 75% gives 480 and 360. Unlike the text-box handlers, no floor
			// of 1 is applied, so 1% of a 50-pixel side gives (int)0.5 = 0.
			int w = (int)(m_ImageWidth * p / 100.0);
			int h = (int)(m_ImageHeight  * p / 100.0);
			// The percent passed is the box's own value, so no rounding is needed here.
			ValidateNewImageSize(w, h, p);
			m_Updating = false;
		}
	}
}
