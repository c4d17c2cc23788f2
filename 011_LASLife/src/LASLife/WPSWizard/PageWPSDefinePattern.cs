/*
 * Lets the user pick a slide template, either from the template folder's list or through a file
 * dialog, and loads it into the slide editor that the steps share. Loading copies the template's
 * matrix and element distances to the WPS data and the server state node, and its grid sizes to
 * the meander counter. Deactivate and Activate All change elements' Active flags, then recompute
 * the disabled margins and redraw. The diameter box shows the server value in micrometers;
 * m_Diameter changes only when ValidateDiameterOfInterest accepts the text.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using VelmeTro.ApplicationWizard;
using VelmeTro.GUI;
using HWServerConnection;
using CommonDataStructures;

namespace LASLife.WPSWizard
{
	/// <summary>
	/// Wizard step "Define Pattern": a slide template is chosen from the template folder (or any
	/// template file), wells without specimen are deactivated in the slide editor, and the diameter
	/// of interest of each well is entered.
	/// </summary>
	public class PageWPSDefinePattern : StepPage
	{
		/// <summary>
		/// Shared width of the Load, Deactivate and Activate All buttons.
		/// </summary>
		private const int ButtonWidth = 140;

		private WPSData m_WPS;
		private bool m_bPatternSelected;
		/// <summary>
		/// Starts as the server value times 1,000,000 (e.g. 0.0005 gives 500), then takes each
		/// value that ValidateDiameterOfInterest accepts.
		/// </summary>
		private double m_Diameter;

		private RALVONOTabControl m_TabControlTools = new RALVONOTabControl();
		private TabPage m_TabPagePattern = new TabPage();
		private LMSControlPanel m_ControlPanelTemplate = new LMSControlPanel();
		private ListBox m_ListTemplates = new ListBox();
		private LMSButton m_ButtonLoad = new LMSButton();
		private LMSLabel m_LabelDiameter = new LMSLabel();
		private RALVONOTextBox m_TextBoxDiameter = new RALVONOTextBox();
		private RALVONOTabControl m_TabControlSlideEditor = new RALVONOTabControl();
		private TabPage m_TabPageSlideEditor = new TabPage();
		private LMSControlPanel m_ControlPanelSlideEditor = new LMSControlPanel();
		private LMSButton m_ButtonDeactivate = new LMSButton();
		private LMSButton m_ButtonActivateAll = new LMSButton();

		internal PageWPSDefinePattern(WPSData WPSData)
		{
			m_WPS = WPSData;

			this.SuspendLayout();
			InitializeComponent();
			InitTabControlTools();
			InitTabControlSlideEditor();
			this.ResumeLayout();
			// The list is filled only here, so templates added to the folder later are not listed
			// on this page.
			FillTemplateList();
		}

		#region Properties
		/// <summary>
		/// Folder of the slide templates.
		/// </summary>
		public static string TemplateFolder
		{
			get { return Path.Combine(AppEnvironment.GetUserDataPath(), "SlideTemplates"); }
		}

		/// <summary>
		/// True when the template folder holds at least one slide template (*.xml).
		/// </summary>
		public static bool TemplatesExist()
		{
			return Directory.Exists(TemplateFolder) && Directory.GetFiles(TemplateFolder, "*.xml").Length > 0;
		}

		/// <summary>
		/// A template has been loaded into the slide editor.
		/// </summary>
		public bool IsPatternSelected
		{
			// Needs both a successful LoadTemplate and matrices still present in the shared slide
			// editor.
			get { return m_bPatternSelected && m_WPS.SlideEditor.Matrices != null; }
		}

		/// <summary>
		/// Diameter of interest of a well in micrometers, as last validated.
		/// </summary>
		public double Diameter
		{
			get { return m_Diameter; }
		}
		#endregion

		protected override void SetBasicScreenLayout()
		{
			//remove ApplicationWizard page 1 darker background area (ControlMain)
			if (this.Controls.Contains(this.panel1))
				this.Controls.Remove(panel1);
		}

		private void InitializeComponent()
		{
			this.m_Title.Name = "m_Title";
			this.m_Description.Name = "m_Description";
			this.m_overviewEntry.Name = "m_overviewEntry";

			this.BackColor = Color.FromArgb(212, 211, 204);
			this.Controls.SetChildIndex(this.m_Title, 0);
			this.Controls.SetChildIndex(this.m_Description, 0);
		}

		private void InitTabControlTools()
		{
			m_TabControlTools.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			// Placed at y 62 with 80 pixels left free at the bottom; e.g. a page 600 high gives a
			// tab 458 high.
			this.AddControl(this, m_TabControlTools, 8, 62, 330, this.Height - 80 - 62);

			m_TabPagePattern.Text = "Pattern";
			m_TabControlTools.Controls.Add(m_TabPagePattern);

			m_ControlPanelTemplate.Text = "Slide Template";
			m_ControlPanelTemplate.LinkHelp("DLG_wpa_define_pattern.html");
			// Height 0 for now; it is set at the end of this method, once the text box's bottom is
			// known.
			AddControl(this.m_TabPagePattern, this.m_ControlPanelTemplate, 8, 8, 306, 0);

			m_ListTemplates.SelectedIndexChanged += new EventHandler(ListTemplates_SelectedIndexChanged);
			this.AddControl(this.m_ControlPanelTemplate, this.m_ListTemplates, 5, 35, 296, 160);

			m_ButtonLoad.Text = "Load Template...";
			m_ButtonLoad.Click += new EventHandler(ButtonLoad_Click);
			this.AddControl(this.m_ControlPanelTemplate, this.m_ButtonLoad, 5, m_ListTemplates.Bottom + 7, ButtonWidth, 20);

			m_LabelDiameter.Text = "Diameter of Interest / µ" + ServerStateNode_Root.Instance.Acquire.WellPlateScreening.UnitDiameterOfInterest.Value + ":";
			this.AddControl(this.m_ControlPanelTemplate, this.m_LabelDiameter, 5, m_ButtonLoad.Bottom + 10, 170, 20);
			// The box shows this converted value, so the number the user edits is in micrometers.
			m_Diameter = ServerStateNode_Root.Instance.Acquire.WellPlateScreening.DiameterOfInterest.Value * 1000000.0;
			m_TextBoxDiameter.Text = m_Diameter.ToString(CultureInfo.CurrentCulture);
			m_TextBoxDiameter.TextAlign = HorizontalAlignment.Right;
			this.AddControl(this.m_ControlPanelTemplate, this.m_TextBoxDiameter, m_LabelDiameter.Right, m_LabelDiameter.Top - 3, 80, 20);

			m_ControlPanelTemplate.Height = m_TextBoxDiameter.Bottom + 10;
		}

		private void InitTabControlSlideEditor()
		{
			m_TabControlSlideEditor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			// Starts 8 pixels right of the tools tab and takes the rest of the page width, keeping
			// 8 pixels at each side.
			this.AddControl(this, m_TabControlSlideEditor, m_TabControlTools.Right + 8, 62, this.Width - m_TabControlTools.Right - 16, this.Height - 80 - 62);

			m_TabPageSlideEditor.Text = "Matrix";
			m_TabControlSlideEditor.Controls.Add(m_TabPageSlideEditor);

			m_ControlPanelSlideEditor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_ControlPanelSlideEditor.Text = "Matrix Definition";
			m_ControlPanelSlideEditor.LinkHelp("DLG_wpa_define_pattern_matrix_definition.html");
			AddControl(this.m_TabPageSlideEditor, this.m_ControlPanelSlideEditor, 8, 8,
				m_TabPageSlideEditor.Width - 16, m_TabPageSlideEditor.Height - 16);

			m_ButtonDeactivate.Text = "Deactivate Elements";
			m_ButtonDeactivate.Click += new EventHandler(ButtonDeactivate_Click);
			this.AddControl(this.m_ControlPanelSlideEditor, this.m_ButtonDeactivate, 5, 35, ButtonWidth, 20);

			m_ButtonActivateAll.Text = "Activate All";
			m_ButtonActivateAll.Click += new EventHandler(ButtonActivateAll_Click);
			this.AddControl(this.m_ControlPanelSlideEditor, this.m_ButtonActivateAll, m_ButtonDeactivate.Right + 8, 35, ButtonWidth, 20);
		}

		public override void OnShowStep()
		{
			base.OnShowStep();
			// The slide editor is shared by the steps: it moves to the step shown.
			m_WPS.SlideEditor.Parent = this.m_ControlPanelSlideEditor;
			m_WPS.SlideEditor.MultiSelect = true;
			m_WPS.SlideEditor.Left = 8;
			m_WPS.SlideEditor.Width = m_ControlPanelSlideEditor.Width - 16;
			// The editor sits below the button row and fills the rest of the panel, with 8 pixel
			// margins.
			m_WPS.SlideEditor.Top = m_ButtonDeactivate.Bottom + 8;
			m_WPS.SlideEditor.Height = m_ControlPanelSlideEditor.Height - 8 - m_WPS.SlideEditor.Top;
			// Matrices exist only once a template has been loaded, so an empty editor is not
			// drawn.
			if (m_WPS.SlideEditor.Matrices != null)
			{
				m_WPS.SlideEditor.Draw();
			}
		}

		/// <summary>
		/// Reads the diameter of interest; a value that is no positive number is refused with a
		/// message at the text box.
		/// </summary>
		/// <returns>Whether the value is valid.</returns>
		public bool ValidateDiameterOfInterest()
		{
			double value;
			// Parsed in the current culture, so a German system takes "12,5". Zero, negatives and
			// unparsable text leave m_Diameter unchanged.
			if (!double.TryParse(m_TextBoxDiameter.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value) || value <= 0)
			{
				m_TextBoxDiameter.ShowValidationMessage("Wrong value");
				return false;
			}
			m_Diameter = value;
			return true;
		}

		/// <summary>
		/// Lists the templates (*.xml) of the template folder.
		/// </summary>
		private void FillTemplateList()
		{
			m_ListTemplates.Items.Clear();
			if (!Directory.Exists(TemplateFolder))
			{
				return;
			}
			foreach (string file in Directory.GetFiles(TemplateFolder, "*.xml"))
			{
				// Only the name without extension is listed; the selection handler appends ".xml"
				// again, so entry "A" loads "A.xml" from the template folder.
				m_ListTemplates.Items.Add(Path.GetFileNameWithoutExtension(file));
			}
		}

		private void ListTemplates_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_ListTemplates.SelectedItem != null)
			{
				// Picking an entry loads it at once. Picking the entry already selected raises no
				// event and does not load it again.
				LoadTemplate(Path.Combine(TemplateFolder, m_ListTemplates.SelectedItem + ".xml"));
			}
		}

		private void ButtonLoad_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = "Slide templates (*.xml)|*.xml";
				dialog.InitialDirectory = TemplateFolder;
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					LoadTemplate(dialog.FileName);
				}
			}
		}

		/// <summary>
		/// Loads a template into the slide editor and passes its layout and distances on to the
		/// meander counter and the server; the alignment starts anew.
		/// </summary>
		private void LoadTemplate(string fileName)
		{
			SlideTemplate template = new SlideTemplate();
			// A failed load leaves the editor, the distances and m_bPatternSelected as they were.
			if (!template.LoadFile(fileName))
			{
				return;
			}
			m_WPS.SlideEditor.Matrices = template.Matrices;
			m_WPS.MatrixDistanceX = template.MatrixDistanceX;
			m_WPS.MatrixDistanceY = template.MatrixDistanceY;
			m_WPS.ElementDistanceX = template.ElementDistanceX;
			m_WPS.ElementDistanceY = template.ElementDistanceY;
			// Dimension 0 gives rows and dimension 1 columns. The element counts come from the
			// first matrix only, e.g. 2×3 matrices of 8×12 wells give 2, 3, 8 and 12.
			m_WPS.MeanderCounter.MatrixRows = template.Matrices.GetLength(0);
			m_WPS.MeanderCounter.MatrixCols = template.Matrices.GetLength(1);
			m_WPS.MeanderCounter.ElementRows = template.Matrices[0, 0].Elements.GetLength(0);
			m_WPS.MeanderCounter.ElementCols = template.Matrices[0, 0].Elements.GetLength(1);
			// A new layout makes any corners read earlier meaningless, so the corner count starts
			// again.
			m_WPS.CornersRead = 0;

			ServerStateNode_WellPlateScreening wps = ServerStateNode_Root.Instance.Acquire.WellPlateScreening;
			wps.MatrixDistanceX.Value = template.MatrixDistanceX;
			wps.MatrixDistanceY.Value = template.MatrixDistanceY;
			wps.ElementDistanceX.Value = template.ElementDistanceX;
			wps.ElementDistanceY.Value = template.ElementDistanceY;
			// Notifies the observers of the server node values set just above.
			SoftwarePatterns.SubjectManager.Update();

			m_bPatternSelected = true;
			// The margins depend on the loaded matrices, so they are recomputed before drawing.
			m_WPS.CalculateDisabledMargins();
			m_WPS.SlideEditor.Draw();
		}

		/// <summary>
		/// Sets the selected elements of the slide editor active or inactive.
		/// </summary>
		private void SetSelectedActive(bool active, bool all)
		{
			if (m_WPS.SlideEditor.Matrices == null)
			{
				return;
			}
			// foreach over the two-dimensional arrays visits every matrix and every element in
			// each.
			foreach (Matrix matrix in m_WPS.SlideEditor.Matrices)
			{
				foreach (MatrixElement element in matrix.Elements)
				{
					// With all set, every element is changed whether selected or not.
					if (all || element.Selected)
					{
						element.Active = active;
					}
				}
			}
			// Clearing the selection keeps the next Deactivate from acting on elements selected
			// earlier.
			m_WPS.SlideEditor.ClearSelection();
			m_WPS.CalculateDisabledMargins();
			m_WPS.SlideEditor.Draw();
		}

		private void ButtonDeactivate_Click(object sender, EventArgs e)
		{
			SetSelectedActive(false, false);
		}

		private void ButtonActivateAll_Click(object sender, EventArgs e)
		{
			SetSelectedActive(true, true);
		}
	}
}
