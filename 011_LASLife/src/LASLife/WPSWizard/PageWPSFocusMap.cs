/*
 * Lets the user define a focus map for well plate screening on one wizard step: pick a sparse
 * pattern of fields over the slide editor's matrices, set the autofocus range and step count, and
 * start or stop recording. The constructor subscribes to slide editor clicks, registers an
 * observer on three server state nodes, then builds the two tab panels and the shared scan button
 * strip. On each show, the pattern is re-marked, the shared slide editor is moved into this page
 * and the first active field is selected, which sends a move command for it. Record walks the
 * marked fields in meander order, sends them as an XML definition and starts autofocus. Observer
 * updates then follow the stage through the marked fields and put the button back into Record
 * mode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using GUISubject;
using HWServerConnection;
using LASLife.Modules;
using VelmeTro.ApplicationWizard;
using VelmeTro.GUI;
using SoftwarePatterns;
namespace LASLife.WPSWizard
{
	public class PageWPSFocusMap : VelmeTro.ApplicationWizard.StepPage
	{
		private const int LeftPanelLabelWidth1 = 130;
		private const int LeftPanelLabelWidth2 = 100;
		private const int LeftPanelFieldWidth = 60;
		private const int LeftPanelButtonWidth = 60;
		private const int LabelSpaceX = 4;
		private const int ButtonWidth = 100;
		/// <summary>
		/// Its UpdateEvent drives OnUpdateObserver, and each branch there tests one of the three
		/// registered nodes with HasEntryChanged; the text box handlers call Update right after
		/// writing a state value.
		/// </summary>
		private SoftwarePatterns.IObserver m_Observer;
		/// <summary>
		/// Shared wizard data whose SlideEditor, MeanderCounter and active row and column bounds
		/// are read throughout; Dispose clears it after unhooking the click handler.
		/// </summary>
		private WPSData m_WPS;
		/// <summary>
		/// Reset to zero and recounted only after both increments pass validation, so a rejected
		/// increment leaves the previous count.
		/// </summary>
		private int m_nFieldsToBeMeasuredCount;
		private VelmeTro.GUI.RALVONOTabControl m_TabControlTools = new VelmeTro.GUI.RALVONOTabControl();
		private TabPage m_TabPageTools = new TabPage();
		private VelmeTro.GUI.LMSControlPanel m_ControlPanelTools = new VelmeTro.GUI.LMSControlPanel();
		private VelmeTro.GUI.LMSLabel m_LabelFMIncrementX = new VelmeTro.GUI.LMSLabel();
		private VelmeTro.GUI.LMSLabel m_LabelFMIncrementY = new VelmeTro.GUI.LMSLabel();
		private VelmeTro.GUI.RALVONOTextBox m_TextBoxFMIncrementX = new VelmeTro.GUI.RALVONOTextBox();
		private VelmeTro.GUI.LMSLabel m_LabelFMPositionsX = new VelmeTro.GUI.LMSLabel();
		private VelmeTro.GUI.RALVONOTextBox m_TextBoxFMIncrementY = new VelmeTro.GUI.RALVONOTextBox();
		private VelmeTro.GUI.LMSLabel m_LabelFMPositionsY = new VelmeTro.GUI.LMSLabel();
		private VelmeTro.GUI.LMSLabel m_LabelFMMaxAutofocusRange = new VelmeTro.GUI.LMSLabel();
		private VelmeTro.GUI.RALVONOTextBox m_TextBoxFMMaxAutofocusRange = new VelmeTro.GUI.RALVONOTextBox();
		private VelmeTro.GUI.LMSLabel m_LabelFMAutofocusStackSectionCount = new VelmeTro.GUI.LMSLabel();
		private VelmeTro.GUI.RALVONOTextBox m_TextBoxFMAutofocsuStackSectionCount = new VelmeTro.GUI.RALVONOTextBox();
		/// <summary>
		/// Tag holds a bool: false means the next click records, true means it stops; it turns true
		/// after the start commands and false when the AF position list flag changes.
		/// </summary>
		private VelmeTro.GUI.LMSButton m_ButtonFMRecord = new VelmeTro.GUI.LMSButton();
		private VelmeTro.GUI.RALVONOTabControl m_TabControlSlideEditor = new VelmeTro.GUI.RALVONOTabControl();
		private TabPage m_TabPageSlideEditor = new TabPage();
		private VelmeTro.GUI.LMSControlPanel m_ControlPanelSlideEditor = new VelmeTro.GUI.LMSControlPanel();
		private VelmeTro.GUI.LMSButton m_ButtonReadZLevel = new VelmeTro.GUI.LMSButton();
		/// <summary>
		/// Events and observer are wired before the controls exist; layout is suspended while the
		/// tools panel, the slide editor panel (placed from the tools panel's Right and Height) and
		/// the scan strip are built in that order.
		/// </summary>
		internal PageWPSFocusMap(WPSData WPSData)
		{
			this.m_WPS = WPSData;
			// The editor belongs to the shared WPSData, so this subscription is removed in
			// Dispose; the handler ignores clicks while the editor sits under another parent.
			this.m_WPS.SlideEditor.MatrixElementClick += new SlideEditor.MatrixElementClickDelegate(this.SlideEditor_MatrixElementClick);
			this.m_Observer = SubjectManager.CreateObserver("PageWPSFocusMap");
			this.m_Observer.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);
			this.m_Observer.Register(ServerStateNode_Root.Instance.Acquire.WellPlateScreening.AFPositionList.UpdateFlag);
			this.m_Observer.Register(ServerStateNode_Root.Instance.Stage.SelectedPosition);
			this.m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ScanState);
			base.SuspendLayout();
			this.InitializeComponent();
			this.InitTabControlTools();
			this.InitTabControlSlideEditor();
			this.InitModuleScanButtons();
			base.ResumeLayout();
		}
		/// <summary>
		/// Removes the base page's panel1 from this page's controls; the Contains check makes
		/// repeated calls do nothing.
		/// </summary>
		protected override void SetBasicScreenLayout()
		{
			if (base.Controls.Contains(this.panel1))
			{
				base.Controls.Remove(this.panel1);
			}
		}
		private void InitTabControlTools()
		{
			this.m_TabControlTools.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left);
			// 330 pixels wide from y 62, ending 80 pixels above the bottom, which is the height of
			// the scan button strip placed in InitModuleScanButtons.
			base.AddControl(this, this.m_TabControlTools, 8, 62, 330, base.Height - 80 - 62);
			this.m_TabControlTools.Controls.Add(this.m_TabPageTools);
			this.m_ControlPanelTools.Text = "Pattern";
			this.m_ControlPanelTools.LinkHelp("DLG_wpa_focus_map_pattern.html");
			// Height starts at 0 and is set at the end, once the Record button's bottom is known.
			base.AddControl(this.m_TabPageTools, this.m_ControlPanelTools, 8, 8, 306, 0);
			this.m_LabelFMIncrementX.Text = "Measure 1 of";
			base.AddControl(this.m_ControlPanelTools, this.m_LabelFMIncrementX, 5, 35, 130, 20);
			this.m_TextBoxFMIncrementX.TextAlign = HorizontalAlignment.Right;
			this.m_TextBoxFMIncrementX.KeyPress += new KeyPressEventHandler(this.TextBoxFMIncrementX_KeyPress);
			this.m_TextBoxFMIncrementX.Leave += new EventHandler(this.TextBoxFMIncrementX_Leave);
			this.m_TextBoxFMIncrementX.Text = "1";
			// Each field starts at its label's Right: label at x 5, 130 wide, gives field x 135 to
			// 195 and the caption at 195 + 4 = 199.
			base.AddControl(this.m_ControlPanelTools, this.m_TextBoxFMIncrementX, this.m_LabelFMIncrementX.Right, 32, 60, 20);
			this.m_LabelFMPositionsX.Text = "Positions in x";
			base.AddControl(this.m_ControlPanelTools, this.m_LabelFMPositionsX, this.m_TextBoxFMIncrementX.Right + 4, 35, 100, 20);
			this.m_LabelFMIncrementY.Text = "Measure 1 of";
			base.AddControl(this.m_ControlPanelTools, this.m_LabelFMIncrementY, 5, this.m_LabelFMIncrementX.Bottom + 7, 130, 20);
			this.m_TextBoxFMIncrementY.TextAlign = HorizontalAlignment.Right;
			this.m_TextBoxFMIncrementY.Text = "1";
			this.m_TextBoxFMIncrementY.KeyPress += new KeyPressEventHandler(this.TextBoxFMIncrementY_KeyPress);
			this.m_TextBoxFMIncrementY.Leave += new EventHandler(this.TextBoxFMIncrementY_Leave);
			base.AddControl(this.m_ControlPanelTools, this.m_TextBoxFMIncrementY, this.m_LabelFMIncrementY.Right, this.m_LabelFMIncrementY.Top - 3, 60, 20);
			this.m_LabelFMPositionsY.Text = "Positions in y";
			base.AddControl(this.m_ControlPanelTools, this.m_LabelFMPositionsY, this.m_TextBoxFMIncrementY.Right + 4, this.m_LabelFMIncrementY.Top, 100, 20);
			this.m_LabelFMMaxAutofocusRange.Text = "Max. Autofocus Range / µ" + ServerStateNode_Root.Instance.Acquire.WellPlateScreening.UnitAutofocusRange.Value + ":";
			base.AddControl(this.m_ControlPanelTools, this.m_LabelFMMaxAutofocusRange, 5, this.m_LabelFMIncrementY.Bottom + 7, 130, 20);
			// The stored range is multiplied by 1,000,000 for display; the submit handler divides
			// by the same factor, so both must change together.
			this.m_TextBoxFMMaxAutofocusRange.Text = (ServerStateNode_Root.Instance.Acquire.WellPlateScreening.AutofocusRange.Value * 1000000.0).ToString();
			this.m_TextBoxFMMaxAutofocusRange.TextAlign = HorizontalAlignment.Right;
			this.m_TextBoxFMMaxAutofocusRange.TextSubmitted += new EventHandler(this.m_TextBoxFMMaxAutofocusRange_TextSubmitted);
			base.AddControl(this.m_ControlPanelTools, this.m_TextBoxFMMaxAutofocusRange, this.m_LabelFMMaxAutofocusRange.Right, this.m_LabelFMMaxAutofocusRange.Top - 3, 60, 20);
			this.m_LabelFMAutofocusStackSectionCount.Text = "Number of Steps:";
			base.AddControl(this.m_ControlPanelTools, this.m_LabelFMAutofocusStackSectionCount, 5, this.m_LabelFMMaxAutofocusRange.Bottom + 7, 130, 20);
			this.m_TextBoxFMAutofocsuStackSectionCount.Text = ServerStateNode_Root.Instance.Acquire.WellPlateScreening.AutofocusStackSectionCount.Value.ToString();
			this.m_TextBoxFMAutofocsuStackSectionCount.TextAlign = HorizontalAlignment.Right;
			this.m_TextBoxFMAutofocsuStackSectionCount.TextSubmitted += new EventHandler(this.m_TextBoxFMAutofocsuStackSectionCount_TextSubmitted);
			base.AddControl(this.m_ControlPanelTools, this.m_TextBoxFMAutofocsuStackSectionCount, this.m_LabelFMAutofocusStackSectionCount.Right, this.m_LabelFMAutofocusStackSectionCount.Top - 3, 60, 20);
			this.m_ButtonFMRecord.Tag = false;
			this.m_ButtonFMRecord.Text = "Record";
			this.m_ButtonFMRecord.Click += new EventHandler(this.ButtonFMRecord_Click);
			// Right-aligned: panel width minus an 8-pixel margin minus the 60-pixel width, e.g.
			// 306 - 8 - 60 = 238.
			base.AddControl(this.m_ControlPanelTools, this.m_ButtonFMRecord, this.m_ControlPanelTools.Width - 8 - 60, this.m_LabelFMAutofocusStackSectionCount.Bottom + 7, 60, 20);
			// The panel ends 10 pixels below the Record button, so any control added below it
			// needs this line moved after it.
			this.m_ControlPanelTools.Height = this.m_ButtonFMRecord.Bottom + 10;
		}
		private void InitTabControlSlideEditor()
		{
			this.m_TabControlSlideEditor.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			// Fills the rest of the width with 8-pixel gaps: for a page 800 wide and tools Right
			// 338, x is 346 and width 800 - 338 - 16 = 446.
			base.AddControl(this, this.m_TabControlSlideEditor, this.m_TabControlTools.Right + 8, 62, base.Width - this.m_TabControlTools.Right - 16, this.m_TabControlTools.Height);
			this.m_TabPageSlideEditor.Text = "Matrix";
			this.m_TabControlSlideEditor.Controls.Add(this.m_TabPageSlideEditor);
			this.m_ControlPanelSlideEditor.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.m_ControlPanelSlideEditor.Text = "Matrix Definition";
			this.m_ControlPanelSlideEditor.LinkHelp("DLG_wpa_focus_map_matrix_definition.html");
			base.AddControl(this.m_TabPageSlideEditor, this.m_ControlPanelSlideEditor, 8, 8, this.m_TabPageSlideEditor.Width - 16, this.m_TabPageSlideEditor.Height - 16);
			this.m_ButtonReadZLevel.Text = "Read z-Level";
			this.m_ButtonReadZLevel.Click += new EventHandler(this.ButtonReadZLevel_Click);
			// LocateSlideMultiEditor puts the slide editor from y 62, below this button, which
			// ends at y 55.
			base.AddControl(this.m_ControlPanelSlideEditor, this.m_ButtonReadZLevel, 5, 35, 100, 20);
		}
		/// <summary>
		/// Hides five scan buttons through the shared flags and moves the ModuleScanButtons
		/// singleton into this page as an 80-pixel strip along the bottom; OnShowStep repeats it so
		/// the strip is reattached and restyled on each show.
		/// </summary>
		private void InitModuleScanButtons()
		{
			this.m_WPS.ScanButtonsDisableAndHide.StartSeries.Hide = true;
			this.m_WPS.ScanButtonsDisableAndHide.SingleCapture.Hide = true;
			this.m_WPS.ScanButtonsDisableAndHide.Capture.Hide = true;
			this.m_WPS.ScanButtonsDisableAndHide.Pause.Hide = true;
			this.m_WPS.ScanButtonsDisableAndHide.BestFocus.Hide = true;
			ModuleScanButtons.Instance.IsAtlLiveClockVisible = false;
			ModuleScanButtons.Instance.BackColor = this.BackColor;
			ModuleScanButtons.Instance.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			ModuleScanButtons.Instance.Size = new Size(base.Width, 80);
			ModuleScanButtons.Instance.Location = new Point(0, base.Height - 80);
			ModuleScanButtons.Instance.Parent = this;
			ModuleScanButtons.Instance.BringToFront();
		}
		/// <summary>
		/// Calling SetChildIndex with 0 for the title and then for the description leaves the
		/// description first and the title second in the z-order, both in front of the other
		/// controls.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_Title.Name = "m_Title";
			this.m_Description.Name = "m_Description";
			this.m_overviewEntry.Name = "m_overviewEntry";
			this.BackColor = Color.FromArgb(212, 211, 204);
			base.Controls.SetChildIndex(this.m_Title, 0);
			base.Controls.SetChildIndex(this.m_Description, 0);
		}
		/// <summary>
		/// The clicked element argument is not read; the current selection is read back from the
		/// editor instead and a move command is sent with its matrix and element indices.
		/// OnShowStep also calls this directly.
		/// </summary>
		private void SlideEditor_MatrixElementClick(MatrixElement me)
		{
			if (this.m_WPS.SlideEditor.Parent == this.m_ControlPanelSlideEditor)
			{
				// Filled by SelectedMatrixElement with the matrix and element indices used in the
				// command.
				SlideEditor.ElementPosition selectedMatrixElement = new SlideEditor.ElementPosition();
				this.m_WPS.SlideEditor.SelectedMatrixElement(selectedMatrixElement);
				new Command_ATL_WellPlateScreening_MoveToElement
				{
					MatrixRow = selectedMatrixElement.MatrixRow,
					MatrixCol = selectedMatrixElement.MatrixCol,
					ElementRow = selectedMatrixElement.Row,
					ElementCol = selectedMatrixElement.Col
				}.Do();
			}
		}
		/// <summary>
		/// Marks the selected field, redraws and sends SetCurrentZPos for it, or shows a message
		/// when nothing is selected. The mark lasts only until the next DisplayFieldsToBeMeasured,
		/// which starts with UnmarkAll (a field losing focus, Record, or showing the step).
		/// </summary>
		private void ButtonReadZLevel_Click(object sender, EventArgs e)
		{
			if (this.m_WPS.SlideEditor.SelectedMatrixElement() != null)
			{
				SlideEditor.ElementPosition selectedMatrixElement = new SlideEditor.ElementPosition();
				this.m_WPS.SlideEditor.SelectedMatrixElement(selectedMatrixElement).Marked = true;
				this.m_WPS.SlideEditor.Draw();
				new Command_ATL_WellPlateScreening_SetCurrentZPos
				{
					MatrixRow = selectedMatrixElement.MatrixRow,
					MatrixCol = selectedMatrixElement.MatrixCol,
					ElementRow = selectedMatrixElement.Row,
					ElementCol = selectedMatrixElement.Col
				}.Do();
				return;
			}
			VelmeTro.GUI.RALVONOMessageBox.Show("Please select an element", "Well Plate Acquisition");
		}
		private void TextBoxFMIncrementX_Leave(object sender, EventArgs e)
		{
			this.DisplayFieldsToBeMeasured();
		}
		private void TextBoxFMIncrementY_Leave(object sender, EventArgs e)
		{
			this.DisplayFieldsToBeMeasured();
		}
		private void TextBoxFMIncrementX_KeyPress(object sender, KeyPressEventArgs e)
		{
		}
		private void TextBoxFMIncrementY_KeyPress(object sender, KeyPressEventArgs e)
		{
		}
		/// <summary>
		/// Parses with the current culture, so in a culture using a decimal comma "12,5" becomes
		/// 12.5 and is stored as 1.25E-05; any exception restores the value captured before parsing
		/// and traces the error.
		/// </summary>
		private void m_TextBoxFMMaxAutofocusRange_TextSubmitted(object sender, EventArgs e)
		{
			double previousRange = ServerStateNode_Root.Instance.Acquire.WellPlateScreening.AutofocusRange.Value * 1000000.0;
			try
			{
				double newRange = System.Convert.ToDouble(this.m_TextBoxFMMaxAutofocusRange.Text, System.Globalization.CultureInfo.CurrentCulture);
				newRange /= 1000000.0;
				ServerStateNode_Root.Instance.Acquire.WellPlateScreening.AutofocusRange.Value = newRange;
				this.m_Observer.Update();
			}
			catch (System.Exception ex)
			{
				this.m_TextBoxFMMaxAutofocusRange.Text = previousRange.ToString();
				this.m_TextBoxFMMaxAutofocusRange.ShowValidationMessage("Wrong value");
				DebugTracer debugTracer = new DebugTracer();
				debugTracer.Write(ex);
				debugTracer.Trace();
			}
		}
		/// <summary>
		/// Non-integer text or a count below 3 restores the stored count with a message: "2" is
		/// rejected as too small, "3" is stored and pushed with Update.
		/// </summary>
		private void m_TextBoxFMAutofocsuStackSectionCount_TextSubmitted(object sender, EventArgs e)
		{
			int previousCount = ServerStateNode_Root.Instance.Acquire.WellPlateScreening.AutofocusStackSectionCount.Value;
			int sectionCount;
			if (!int.TryParse(this.m_TextBoxFMAutofocsuStackSectionCount.Text, out sectionCount))
			{
				this.m_TextBoxFMAutofocsuStackSectionCount.Text = previousCount.ToString();
				this.m_TextBoxFMAutofocsuStackSectionCount.ShowValidationMessage("Wrong value");
				return;
			}
			sectionCount = int.Parse(this.m_TextBoxFMAutofocsuStackSectionCount.Text);
			if (sectionCount < 3)
			{
				this.m_TextBoxFMAutofocsuStackSectionCount.Text = previousCount.ToString();
				this.m_TextBoxFMAutofocsuStackSectionCount.ShowValidationMessage("Value too small");
				return;
			}
			ServerStateNode_Root.Instance.Acquire.WellPlateScreening.AutofocusStackSectionCount.Value = sectionCount;
			this.m_Observer.Update();
		}
		/// <summary>
		/// In Stop mode only StopAcquiring is sent; Tag and the caption go back to Record later, in
		/// OnUpdateObserver, when the AF position list flag changes.
		/// </summary>
		private void ButtonFMRecord_Click(object sender, EventArgs e)
		{
			if ((bool)this.m_ButtonFMRecord.Tag)
			{
				Command_StopAcquiring command_StopAcquiring = new Command_StopAcquiring();
				command_StopAcquiring.Do();
			}
			else
			{
				// Re-marks the pattern from the current increments, clearing any Read z-Level
				// marks; if an increment is invalid, that call shows the message and the check
				// below returns without sending anything.
				this.DisplayFieldsToBeMeasured();
				int incrementX;
				int incrementY;
				if (!int.TryParse(this.m_TextBoxFMIncrementX.Text, out incrementX) || !int.TryParse(this.m_TextBoxFMIncrementY.Text, out incrementY) || incrementX <= 0 || incrementY <= 0)
				{
					return;
				}
				// The marked fields become the definition for the current ATL block, and autofocus
				// then starts on the element selected in the experiment tree.
				XmlDocument def = this.XMLFocusMap();
				new Command_ATL_WellPlateScreening_SetDefinitionMatrix
				{
					Definition = def,
					BlockID = ServerStateNode_Root.Instance.Acquire.ATL.CurrentBlock.BlockID.Value,
					UseAutofocusMatrix = true
				}.Do();

				ExpTreeSubjectNode instance = GUISubject.ExpTreeSubjectNode.Instance;
				Command_StartWellPlateAutoFocus command_StartWellPlateAutoFocus = new Command_StartWellPlateAutoFocus();
				command_StartWellPlateAutoFocus.CurrentDCObjectID = instance.SelectedElementID.Get();
				command_StartWellPlateAutoFocus.Do();
				// Switches to Stop mode only after both commands have been issued.
				this.m_ButtonFMRecord.Text = "Stop";
				this.m_ButtonFMRecord.Tag = true;
			}
		}
		/// <summary>
		/// The null checks make a second call skip straight to base.Dispose.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (this.m_WPS != null)
			{
				this.m_WPS.SlideEditor.MatrixElementClick -= new SlideEditor.MatrixElementClickDelegate(this.SlideEditor_MatrixElementClick);
				this.m_WPS = null;
			}
			if (this.m_Observer != null)
			{
				this.m_Observer.Dispose();
				this.m_Observer = null;
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Order matters: marks are set first, then the editor is moved into this page so the click
		/// handler's parent check passes, then placed, and only then is the start field selected.
		/// </summary>
		public override void OnShowStep()
		{
			base.OnShowStep();
			this.DisplayFieldsToBeMeasured();
			this.m_WPS.SlideEditor.Parent = this.m_ControlPanelSlideEditor;
			this.LocateSlideMultiEditor();
			int matrixRow = 0;
			int matrixCol = 0;
			int elementRow = 0;
			int elementCol = 0;
			this.m_WPS.SlideEditor.ClearSelection();
			// Element dimensions come from matrix [0,0] alone, so the split of global indices
			// assumes every matrix has that size: with 3 element rows, FirstActiveRow 7 gives
			// matrix row 2, element row 1.
			MatrixElement[,] elements = this.m_WPS.SlideEditor.Matrices[0, 0].Elements;
			matrixRow = this.m_WPS.FirstActiveRow / elements.GetLength(0);
			elementRow = this.m_WPS.FirstActiveRow % elements.GetLength(0);
			// True for an even row: 3 / 2.0 is 1.5, not 1, so row 3 starts at LastActiveCol, while
			// row 4 starts at FirstActiveCol.
			if ((double)this.m_WPS.FirstActiveRow / 2.0 == (double)((int)((double)this.m_WPS.FirstActiveRow / 2.0)))
			{
				matrixCol = this.m_WPS.FirstActiveCol / elements.GetLength(1);
				elementCol = this.m_WPS.FirstActiveCol % elements.GetLength(1);
			}
			else
			{
				matrixCol = this.m_WPS.LastActiveCol / elements.GetLength(1);
				elementCol = this.m_WPS.LastActiveCol % elements.GetLength(1);
			}
			MatrixElement matrixElement = this.m_WPS.SlideEditor.Matrices[matrixRow, matrixCol].Elements[elementRow, elementCol];
			matrixElement.Selected = true;
			// Calling the click handler directly sends the move command to this start field.
			this.SlideEditor_MatrixElementClick(matrixElement);
			this.InitModuleScanButtons();
		}
		/// <summary>
		/// Places the editor inside the panel with 8-pixel side margins, from y 62 down to 8 pixels
		/// above the panel bottom.
		/// </summary>
		private void LocateSlideMultiEditor()
		{
			this.m_WPS.SlideEditor.Left = 8;
			this.m_WPS.SlideEditor.Width = this.m_ControlPanelSlideEditor.Width - 16;
			this.m_WPS.SlideEditor.Top = 62;
			this.m_WPS.SlideEditor.Height = this.m_ControlPanelSlideEditor.Height - 8 - this.m_WPS.SlideEditor.Top;
		}
		/// <summary>
		/// Builds a Pattern root with one Matrix child each time the meander enters a new
		/// sub-matrix and a Field with an ID for each marked element, in visiting order.
		/// </summary>
		private XmlDocument XMLFocusMap()
		{
			XmlDocument xmlDocument = new XmlDocument();
			XmlElement xmlPattern = xmlDocument.CreateElement("Pattern");
			xmlDocument.AppendChild(xmlPattern);
			XmlElement xmlMatrix = null;
			Matrix matrix = null;
			this.m_WPS.MeanderCounter.Reset();
			do
			{
				// A new Matrix element is opened whenever the meander moves into another
				// sub-matrix, so fields are grouped in meander order; this relies on
				// SubMatrixChanged being true right after Reset, otherwise xmlMatrix and matrix
				// are still null.
				if (this.m_WPS.MeanderCounter.SubMatrixChanged)
				{
					xmlMatrix = xmlDocument.CreateElement("Matrix");
					xmlPattern.AppendChild(xmlMatrix);
					matrix = this.m_WPS.SlideEditor.Matrices[this.m_WPS.MeanderCounter.MatrixRow, this.m_WPS.MeanderCounter.MatrixCol];
				}
				MatrixElement matrixElement = matrix.Elements[this.m_WPS.MeanderCounter.ElementRow, this.m_WPS.MeanderCounter.ElementCol];
				if (matrixElement.Marked)
				{
					XmlElement xmlField = xmlDocument.CreateElement("Field");
					// Packs the four indices into one byte each: indices 1, 2, 3, 4 give 16777216
					// + 131072 + 768 + 4 = 16909060; each index must stay below 256 to keep to its
					// own byte.
					int fieldId = (this.m_WPS.MeanderCounter.MatrixRow << 24) + (this.m_WPS.MeanderCounter.MatrixCol << 16) + (this.m_WPS.MeanderCounter.ElementRow << 8) + this.m_WPS.MeanderCounter.ElementCol;
					xmlField.SetAttribute("ID", fieldId.ToString());
					xmlMatrix.AppendChild(xmlField);
				}
			}
			while (this.m_WPS.MeanderCounter.Increment());
			return xmlDocument;
		}
		/// <summary>
		/// Clears all marks first, then validates both increments (parse, then greater than zero)
		/// and focuses the bad box; on failure the editor keeps no marks and is not redrawn.
		/// </summary>
		private void DisplayFieldsToBeMeasured()
		{
			this.m_WPS.SlideEditor.UnmarkAll();
			int increment = -1;
			if (!int.TryParse(this.m_TextBoxFMIncrementX.Text, out increment))
			{
				VelmeTro.GUI.RALVONOMessageBox.Show("Invalid x increment value");
				this.m_TextBoxFMIncrementX.Focus();
				return;
			}
			if (!int.TryParse(this.m_TextBoxFMIncrementY.Text, out increment))
			{
				VelmeTro.GUI.RALVONOMessageBox.Show("Invalid y increment value");
				this.m_TextBoxFMIncrementY.Focus();
				return;
			}
			int incrementX = System.Int32.Parse(this.m_TextBoxFMIncrementX.Text);
			int incrementY = System.Int32.Parse(this.m_TextBoxFMIncrementY.Text);
			if (incrementX <= 0)
			{
				VelmeTro.GUI.RALVONOMessageBox.Show("Invalid x increment value");
				this.m_TextBoxFMIncrementX.Focus();
				return;
			}
			if (incrementY <= 0)
			{
				VelmeTro.GUI.RALVONOMessageBox.Show("Invalid y increment value");
				this.m_TextBoxFMIncrementY.Focus();
				return;
			}
			this.m_nFieldsToBeMeasuredCount = 0;
			for (int i = 0; i < this.m_WPS.SlideEditor.Matrices.GetLength(0); i++)
			{
				for (int j = 0; j < this.m_WPS.SlideEditor.Matrices.GetLength(1); j++)
				{
					Matrix matrix = this.m_WPS.SlideEditor.Matrices[i, j];
					for (int k = 0; k < matrix.Elements.GetLength(0); k++)
					{
						for (int l = 0; l < matrix.Elements.GetLength(1); l++)
						{
							// Converts matrix and element indices to a global row and column so
							// they can be compared with the WPSData active bounds.
							int globalRow = i * matrix.Elements.GetLength(0) + k;
							int globalCol = j * matrix.Elements.GetLength(1) + l;
							// Only active elements are marked: the four corners of the active
							// bounds, the grid every incrementX columns and incrementY rows from
							// the first active corner, the grid columns on the last row and the
							// grid rows on the last column. Columns 0 to 5, rows 0 to 3, both
							// increments 2: rows 0 and 2 get columns 0, 2, 4 and 5, and row 3 gets
							// columns 0, 2, 4 and 5.
							if (matrix.Elements[k, l].Active && ((globalCol == this.m_WPS.FirstActiveCol && (globalRow == this.m_WPS.FirstActiveRow || globalRow == this.m_WPS.LastActiveRow)) || (globalCol == this.m_WPS.LastActiveCol && (globalRow == this.m_WPS.FirstActiveRow || globalRow == this.m_WPS.LastActiveRow)) || ((globalCol - this.m_WPS.FirstActiveCol) % incrementX == 0 && (globalRow - this.m_WPS.FirstActiveRow) % incrementY == 0) || ((globalCol - this.m_WPS.FirstActiveCol) % incrementX == 0 && globalRow == this.m_WPS.LastActiveRow) || ((globalRow - this.m_WPS.FirstActiveRow) % incrementY == 0 && globalCol == this.m_WPS.LastActiveCol)))
							{
								matrix.Elements[k, l].Marked = true;
								this.m_nFieldsToBeMeasuredCount++;
							}
						}
					}
				}
			}
			this.m_WPS.SlideEditor.Draw();
		}
		/// <summary>
		/// Three independent checks; when the first one finds its field it returns at once, so the
		/// other two are not evaluated in that call.
		/// </summary>
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			// Runs only while CurrentStep is 3, the stage position entry changed and the position
			// is not negative.
			if (ServerStateNode_Root.Instance.Acquire.WellPlateScreening.CurrentStep.Value == 3 && this.m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Stage.SelectedPosition) && ServerStateNode_Root.Instance.Stage.SelectedPosition.Value > -1)
			{
				Matrix matrix = null;
				int markedFieldIndex = 0;
				this.m_WPS.MeanderCounter.Reset();
				do
				{
					if (this.m_WPS.MeanderCounter.SubMatrixChanged)
					{
						matrix = this.m_WPS.SlideEditor.Matrices[this.m_WPS.MeanderCounter.MatrixRow, this.m_WPS.MeanderCounter.MatrixCol];
					}
					MatrixElement matrixElement = matrix.Elements[this.m_WPS.MeanderCounter.ElementRow, this.m_WPS.MeanderCounter.ElementCol];
					// The counter advances only on marked fields because of short-circuiting, and
					// the postfix compares the old value, so position 0 selects the first marked
					// field in meander order, as in XMLFocusMap.
					if (matrixElement.Marked && markedFieldIndex++ == ServerStateNode_Root.Instance.Stage.SelectedPosition.Value)
					{
						this.m_WPS.SlideEditor.ClearSelection();
						matrixElement.Selected = true;
						this.m_WPS.SlideEditor.Draw();
						return;
					}
				}
				while (this.m_WPS.MeanderCounter.Increment());
			}
			if (this.m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.WellPlateScreening.AFPositionList.UpdateFlag))
			{
				// An update of the AF position list puts the button back into Record mode.
				this.m_ButtonFMRecord.Tag = false;
				this.m_ButtonFMRecord.Text = "Record";
			}
			if (this.m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ScanState))
			{
				// The button is disabled exactly while ScanState equals 1.
				this.m_ButtonFMRecord.Enabled = !(ServerStateNode_Root.Instance.Acquire.ScanState.Value == 1);
			}
		}
	}
}
