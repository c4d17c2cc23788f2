/*
 * Edits the dye collection held by the DyeRepository singleton and shows one dye's spectrum. The
 * tree groups dyes by their Predefined flag. Selecting a node sets dCurrent, copies it into
 * dCreated for the detail text boxes, and draws either its stored emission graph or a synthetic
 * curve in the chart while filling the point table. Text loaded through FormTextLoader is parsed
 * into points, written into the table and then into dCurrent.EmissionGraph. Accept writes the
 * boxes back into the repository, and the toolbar buttons save, reload or reset the whole
 * repository against an XML file in the user settings folder.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using System.Globalization;

using CommonDataStructures;
using CommonDataStructures.Dyes;
using VelmeTro.GUI;
using VelmeTro.SubControls;
using VelmeTro.Collections;
using VelmeTro.General;
using MacroInterface;
using ChartControl;
using ResLibrary;

namespace LASLife.Forms
{
	/// <summary>
	/// Editor for the fluorochrome (dye) database and its spectra.
	/// </summary>
	public class FormFluorochromeProperties : VelmeTro.GUI.LMSForm
	{
		#region variables

		#region Members

		/// <summary>
		/// File name only; save and reload join it to AppEnvironment.GetUserSettingsPath() with a
		/// backslash.
		/// </summary>
		private const string dataFile = "Fluorochromes.xml";

		#endregion

		#region System.Windows.Forms.Controls
		private LMSButton btnClose;
		private LMSButton btnApply;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private RALVONOControlPanelContainer lmsControlPanelContainer1;
		private RALVONOChartControl m_Spectra;
		/// <summary>
		/// Tracks every LineGraph added to m_Spectra so clearGraphs can remove them again; both
		/// addGraph overloads append here.
		/// </summary>
		private System.Collections.ArrayList m_SpectraGraphs = new ArrayList();
		private LMSListView editTable;
		private LMSButton btnReset;
		private LMSButton saveDyes;
		private LMSButton reloadDyes;
		private LMSButton defaultDyes;
		private System.Windows.Forms.ToolTip toolTip1;
		private RALVONOTextBox inName;
		private RALVONOTextBox inEmission;
		private RALVONOTextBox inExcitation;
		private RALVONOTextBox inFullName;
		private RALVONOTextBox inComment;
		private System.Windows.Forms.Label lName;
		private System.Windows.Forms.Label lFullName;
		private System.Windows.Forms.Label lComment;
		private System.Windows.Forms.Label lCube;
		private System.Windows.Forms.Label lEmission;
		private System.Windows.Forms.Label lExcitation;
		private LMSButton inAccept;
		private RALVONOTextBox inCube;
		private LMSButton getData;
		private System.Data.DataSet ds = new System.Data.DataSet();
		private System.Data.DataView dv = new System.Data.DataView();
		/// <summary>
		/// The repository's own Dye object found by name in StainsTreeView_AfterSelect, not a copy,
		/// so table edits written into it change the repository directly; it stays null until a dye
		/// node is selected.
		/// </summary>
		private Dye dCurrent;

		#endregion
		private LMSTreeView StainsTreeView;
		private LMSControlPanel lmsControlPanel1;
		private LMSControlPanel lmsControlPanel2;
		private System.Windows.Forms.Label lblDate;
		private RALVONOTextBox inDate;
		private LMSCheckedListBox graphList;
		/// <summary>
		/// Written by Apply from the selected node and by attemptToFind; reload and reset read it
		/// to reselect the same dye afterwards.
		/// </summary>
		public string SelectedName = "";
		/// <summary>
		/// Working copy behind the detail text boxes: a clone of dCurrent, or a new Dye when
		/// nothing is selected; Accept writes the boxes into it.
		/// </summary>
		private Dye dCreated;
		#endregion

		#region Methods

		public FormFluorochromeProperties()
		{
			InitializeComponent();

			// refresh uses controls that InitializeComponent creates, so the two calls must stay
			// in this order.
			refresh();
		}
		#region ChartMethods
		#region Utilities
		/// <summary>
		/// fill the stain tree from the dye repository and set up the chart,
		/// the context menu and the dye details
		/// </summary>
		private void refresh()
		{
            loadFluorochromesFromDyes();
            addSpectrum();
            // add a context manu for the Stain treeview

            CreateContextMenu(StainsTreeView);

            editTable.SelectedIndexChanged += new LMSListView.ClickedEventHandler(editTable_SelectedIndexChanged);

			refreshDetails();
        }
        private void loadFluorochromesFromDyes()
        {
            // fill the tree view from the dye repository
            Dye[] allStains = DyeRepository.Instance.AvailableDyes;

            // An empty repository leaves the tree as it was, old nodes included.
            if (allStains.Length > 0)
            {

                this.StainsTreeView.Nodes.Clear();
                TreeNode node = new TreeNode("Alrinor");

                TreeNode userNode = new TreeNode("User");

                this.StainsTreeView.Nodes.Add(node);
                this.StainsTreeView.Nodes.Add(userNode);

                foreach (Dye d in allStains)
                {
                    TreeNode snode = new TreeNode(d.Name);

                    // Predefined 0 puts a dye in the user group, and inAccept_Click sets 0 on dyes
                    // it creates; any other value goes under the first group node.
                    if (d.Predefined == 0) userNode.Nodes.Add(snode);
                    else node.Nodes.Add(snode);
                }

                this.StainsTreeView.ExpandAll();
                this.StainsTreeView.Refresh();
            }
        }
        protected void CreateContextMenu(LMSTreeView treeView)
        {

            // ContextMenu...
            RALVONOContextMenu treeContextMenu = new RALVONOContextMenu();
            // Save
            MenuCommand mnuSave = new MenuCommand();
            mnuSave.Text = "Save";
            mnuSave.Click += new EventHandler(OnSaveDye);
            // The menu entries carry the tree's Tag, but the handlers shown here never read
            // sender.
            mnuSave.Tag = treeView.Tag;
            treeContextMenu.MenuCommands.Add(mnuSave);

            // Delete
            MenuCommand mnuDelete = new MenuCommand();
            mnuDelete.Text = "Delete";
            mnuDelete.Click += new EventHandler(OnDeleteDye);
            mnuDelete.Tag = treeView.Tag;
            treeContextMenu.MenuCommands.Add(mnuDelete);


            // Remove -- 
           MenuCommand mnuRemove = new MenuCommand();
            mnuRemove.Text = "Remove";
           mnuRemove.Click += new EventHandler(OnRemoveDye);
            mnuRemove.Tag = treeView.Tag;
            treeContextMenu.MenuCommands.Add(mnuRemove);

            // Assign ContextMenu...
            treeView.LMSContextMenu = treeContextMenu;
            
        }

 private void OnDeleteDye (object sender, EventArgs e)
        {

            //          Remove the selected node
            if (dCurrent != null)
            {
                // dCurrent is not cleared, so the refreshDetails call inside refresh still fills
                // the boxes from the removed dye.
                DyeRepository.Instance.RemoveDye(dCurrent);
                refresh();
            }
        }
       
        private void OnRemoveDye(object sender, EventArgs e)
		{
        }

		private void OnSaveDye( object sender, EventArgs e)
		{
            // The Save menu entry reuses the Accept button path; inAccept_Click never reads its
            // arguments, so null is fine here.
            inAccept_Click(this, null);
		}

		#endregion
		#region Chart add delete modify clear

    

        private void addSpectrum()
        {
            // Create the Graph Control...
            this.m_Spectra = new ChartControl.RALVONOChartControl();
            this.lmsControlPanelContainer1.Controls.Add(this.m_Spectra);


            this.m_Spectra.BackColor = lmsControlPanelContainer1.BackColor;
            // Fixed axes of 300–900 nm and 0–100 % with auto-scaling off; the synthetic curves in
            // addGraph sample the same wavelength range.
            this.m_Spectra.XAxisMax = 900.0;
            this.m_Spectra.XAxisMin = 300.0;
            this.m_Spectra.XDescriptionText = "nm";
            this.m_Spectra.YAxisMax = 100.0;
            this.m_Spectra.YAxisMin = 0.0;
            this.m_Spectra.YDescriptionText = "%";
            this.m_Spectra.AutoScalingType = ChartControl.EAutoScalingType.eNone;
            // default colors
            this.m_Spectra.TickColor = lmsControlPanelContainer1.BackColor;
            this.m_Spectra.ChartBackColor = lmsControlPanelContainer1.BackColor;
            this.m_Spectra.GridColor = lmsControlPanelContainer1.BackColor;
            this.m_Spectra.Dock = System.Windows.Forms.DockStyle.Fill;
            // Amplitude 0 makes every sample 0, giving a flat line before any dye is selected;
            // position 0 is below 380 nm, so the line is black.
            addGraph(0, 0, 0);
            m_Spectra.Refresh();
        }
        private void addGraph(float ampl, float pos, float width)
        {
            LineGraph line;

            line = new LineGraph();

            // Integer arithmetic gives x = 300 + i*600/60 = 300 + 10*i, so the 60 samples run from
            // 300 to 890 nm in 10 nm steps; 900 itself is never sampled.
            int points = 60;
            PointF[] graph = new PointF[points];
            for (int i = 0; i < points; i++)
            {
                float x = 300 + i * (900 - 300) / points;
                // Y is 100 times the curve value truncated to an int; for amplitude 1, peak 488
                // and width 100, x = 490 gives 100*exp(-10*0.0004) ≈ 99.6, stored as 99.
                graph[i] = new PointF(x, (int)(100.0F * gausslike(ampl, pos, width, x)));
            }
            line.XYWorldData = graph;

            line.ShowDataMarkers = false;
            line.LineColor = wavelengthToColor(pos);

            this.m_Spectra.AddLineGraph(line);

            m_SpectraGraphs.Add(line);
            lmsControlPanelContainer1.Controls.Add(this.m_Spectra);
            m_Spectra.Refresh();
        }

		/// <summary>
		/// The stored points are drawn unchanged; pos only picks the line colour.
		/// </summary>
		private void addGraph(PointF[] graphPoints,float pos)
		{
			LineGraph line;

			line = new LineGraph();

			line.XYWorldData = graphPoints;

			line.ShowDataMarkers = false;
			line.LineColor = wavelengthToColor(pos);

			this.m_Spectra.AddLineGraph(line);

			m_SpectraGraphs.Add(line);
            lmsControlPanelContainer1.Controls.Add(this.m_Spectra);
			m_Spectra.Refresh();
		}
		/// <summary>
		/// Removes every tracked line from the chart, then empties the list so the same lines are
		/// not removed twice.
		/// </summary>
		private void clearGraphs()
		{
			foreach (LineGraph line in m_SpectraGraphs)
			{
				this.m_Spectra.RemoveLineGraph(line);
			}
			m_SpectraGraphs.Clear();
		}


		#endregion
		#region Utilities

		/// <summary>
		/// Piecewise-linear wavelength to RGB map; the ifs all run in order, so at shared bounds
		/// such as 440 or 490 the later branch wins. Example 465 nm: R 0, G (465-440)/50 = 0.5, B
		/// 1, giving (0, 127, 255). Below 380 the result is black and from 645 up it is pure red.
		/// </summary>
		private Color wavelengthToColor(float wl)
		{
			float R = 1.0F;
			float G = 1.0F;
			float B = 1.0F;

			if (wl < 380.0F)
			{
				R = 0.0F;
				G = 0.0F;
				B = 0.0F;
			}
			if ((wl >= 380.0F) & (wl <= 440.0F))
			{
				R = -1.0F * (wl - 440.0F) / (440.0F - 380.0F);
				G = 0.0F;
				B = 1.0F;
			}
			if ((wl >= 440.0F) & (wl <= 490.0F))
			{
				R = 0.0F;
				G = (wl - 440.0F) / (490.0F - 440.0F);
				B = 1.0F;
			}
			if ((wl >= 490.0F) & (wl <= 510.0F))
			{
				R = 0.0F;
				G = 1.0F;
				B = -1.0F * (wl - 510.0F) / (510.0F - 490.0F);
			}
			if ((wl >= 510) & (wl <= 580))
			{
				R = (wl - 510.0F) / (580.0F - 510.0F);
				G = 1.0F;
				B = 0.0F;
			}
			if ((wl >= 580.0F) & (wl <= 645.0F))
			{
				R = 1.0F;
				G = -1.0F * (wl - 645.0F) / (645.0F - 580.0F);
				B = 0.0F;
			}
			if (wl >= 645.0F)
			{
				R = 1.0F;
				G = 0.0F;
				B = 0.0F;
			}
//			colour	value[nm]
//			violet	380–450
//			blue	450–495
//			green	495–570
//			yellow	570–590
//			orange	590–620
//			red		620–750

			return Color.FromArgb((int)(R * 255), (int)(G * 255), (int)(B * 255));
		}

        /// <summary>
        /// Computes a*exp(-10*((p-b)/k)^2): a is the peak height, b the centre and k the width
        /// scale. The value halves at |p-b| ≈ 0.263*k, so k = 100 gives a full width at half height
        /// of about 53 nm. Changing divide changes the width of every synthetic curve.
        /// </summary>
        private float gausslike(float a, float b, float k, float p)
        {
			float divide = 10; //<= must be changed carefully
			return (float)(a * Math.Exp(-divide * Math.Pow((p - b) / k, 2)));
		}
        #endregion
        #endregion
        #endregion
        #region windowsMethods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }


            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            VelmeTro.Collections.GLColumn c1;
            VelmeTro.Collections.GLColumn c2;

            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormFluorochromeProperties));
            this.btnApply = new VelmeTro.GUI.LMSButton();
            this.btnClose = new VelmeTro.GUI.LMSButton();
            this.lmsControlPanelContainer1 = new VelmeTro.GUI.RALVONOControlPanelContainer();
            this.editTable = new VelmeTro.GUI.LMSListView();
            this.btnReset = new VelmeTro.GUI.LMSButton();
            this.saveDyes = new VelmeTro.GUI.LMSButton();
            this.reloadDyes = new VelmeTro.GUI.LMSButton();
            this.defaultDyes = new VelmeTro.GUI.LMSButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.inAccept = new VelmeTro.GUI.LMSButton();
            this.lExcitation = new System.Windows.Forms.Label();
            this.lEmission = new System.Windows.Forms.Label();
            this.inCube = new VelmeTro.GUI.RALVONOTextBox();
            this.lCube = new System.Windows.Forms.Label();
            this.lComment = new System.Windows.Forms.Label();
            this.lFullName = new System.Windows.Forms.Label();
            this.lName = new System.Windows.Forms.Label();
            this.inComment = new VelmeTro.GUI.RALVONOTextBox();
            this.inFullName = new VelmeTro.GUI.RALVONOTextBox();
            this.inExcitation = new VelmeTro.GUI.RALVONOTextBox();
            this.inEmission = new VelmeTro.GUI.RALVONOTextBox();
            this.inName = new VelmeTro.GUI.RALVONOTextBox();
            this.getData = new VelmeTro.GUI.LMSButton();
            this.StainsTreeView = new VelmeTro.GUI.LMSTreeView();
            this.lmsControlPanel1 = new VelmeTro.GUI.LMSControlPanel();
            this.lmsControlPanel2 = new VelmeTro.GUI.LMSControlPanel();
            this.inDate = new VelmeTro.GUI.RALVONOTextBox();
            this.lblDate = new System.Windows.Forms.Label();
            this.graphList = new VelmeTro.GUI.LMSCheckedListBox();
            this.lmsControlPanel1.SuspendLayout();
            this.lmsControlPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // MinimizeBtnBox
            // 
            this.MinimizeBtnBox.Location = new System.Drawing.Point(769, 5);
            this.MinimizeBtnBox.Name = "MinimizeBtnBox";
            // 
            // MaximizeBtnBox
            // 
            this.MaximizeBtnBox.Location = new System.Drawing.Point(786, 5);
            this.MaximizeBtnBox.Name = "MaximizeBtnBox";
            // 
            // CloseBtnBox
            // 
            this.CloseBtnBox.Location = new System.Drawing.Point(803, 5);
            this.CloseBtnBox.Name = "CloseBtnBox";
            // 
            // btnApply
            // 
            this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnApply.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.btnApply.FixAlignment = true;
            this.btnApply.FixButtonSize = VelmeTro.GUI.ButtonSize.MEDIUM;
            this.btnApply.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.btnApply.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.btnApply.LMSContextMenu = null;
            this.btnApply.Location = new System.Drawing.Point(592, 504);
            this.btnApply.Name = "btnApply";
            this.btnApply.SecondTextLine = "";
            this.btnApply.Size = new System.Drawing.Size(104, 25);
            this.btnApply.TabIndex = 1;
            this.btnApply.Text = "Apply";
            this.btnApply.Valid = false;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.FixAlignment = true;
            this.btnClose.FixButtonSize = VelmeTro.GUI.ButtonSize.MEDIUM;
            this.btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.btnClose.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.btnClose.LMSContextMenu = null;
            this.btnClose.Location = new System.Drawing.Point(704, 504);
            this.btnClose.Name = "btnClose";
            this.btnClose.SecondTextLine = "";
            this.btnClose.Size = new System.Drawing.Size(104, 25);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Close";
            this.btnClose.Valid = false;
            // 
            // lmsControlPanelContainer1
            // 
            this.lmsControlPanelContainer1.AutomaticCollapsing = false;
            this.lmsControlPanelContainer1.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsControlPanelContainer1.Location = new System.Drawing.Point(360, 56);
            this.lmsControlPanelContainer1.Name = "lmsControlPanelContainer1";
            this.lmsControlPanelContainer1.Size = new System.Drawing.Size(448, 256);
            this.lmsControlPanelContainer1.TabIndex = 9;
            // 
            // editTable
            // 
            this.editTable.AllowColumnResize = true;
            this.editTable.AllowMultiselect = false;
            this.editTable.AlternateBackground = System.Drawing.Color.DarkGreen;
            this.editTable.AlternatingColors = false;
            this.editTable.AutoHeight = true;
            this.editTable.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.editTable.BackgroundStretchToFit = true;
            c1 = new VelmeTro.Collections.GLColumn();
            c1.ActivatedEmbeddedType = VelmeTro.GUI.GLActivatedEmbeddedTypes.Default;
            c1.CheckBoxes = false;
            c1.ImageIndex = -1;
            c1.Name = "Wavelength";
            c1.NumericSort = false;
            c1.Text = "nm";
            c1.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            c1.Width = 50;
            c2 = new VelmeTro.Collections.GLColumn();
            c2.ActivatedEmbeddedType = VelmeTro.GUI.GLActivatedEmbeddedTypes.Numeric;
            c2.CheckBoxes = false;
            c2.ImageIndex = -1;
            c2.Name = "Signal";
            c2.NumericSort = false;
            c2.Text = " % ";
            c2.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            c2.Width = 50;
            this.editTable.Columns.AddRange(new VelmeTro.Collections.GLColumn[] {
            c1,
            c2});
            this.editTable.Font = new System.Drawing.Font("UniversCond", 8F);
            this.editTable.FullRowSelect = true;
            this.editTable.GridColor = System.Drawing.Color.LightGray;
            this.editTable.GridLines = VelmeTro.GUI.GLGridLines.None;
            this.editTable.GridLineStyle = VelmeTro.GUI.GLGridLineStyles.Small;
            this.editTable.GridTypes = VelmeTro.GUI.GLGridTypes.HorizontalOnly;
            this.editTable.HeaderHeight = 16;
            this.editTable.HeaderVisible = true;
            this.editTable.HeaderWordWrap = false;
            this.editTable.HotColumnTracking = false;
            this.editTable.HotItemTracking = false;
            this.editTable.HotTrackingColor = System.Drawing.Color.LightGray;
            this.editTable.HoverEvents = false;
            this.editTable.HoverTime = 1;
            this.editTable.ImageList = null;
            this.editTable.ItemHeight = 18;
            this.editTable.ItemWordWrap = false;
            this.editTable.LMSContextMenu = null;
            this.editTable.Location = new System.Drawing.Point(8, 72);
            this.editTable.Name = "editTable";
            this.editTable.Selectable = true;
            this.editTable.SelectedTextColor = System.Drawing.Color.White;
            this.editTable.SelectionColor = System.Drawing.Color.DarkBlue;
            this.editTable.ShowBorder = true;
            this.editTable.ShowFocusRect = false;
            this.editTable.Size = new System.Drawing.Size(120, 376);
            this.editTable.SortType = VelmeTro.GUI.SortTypes.None;
            this.editTable.TabIndex = 14;
            this.editTable.Text = "lmsListView1";
            this.editTable.Click += new System.EventHandler(this.editTable_Click);
            // 
            // btnReset
            // 
            this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnReset.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.btnReset.FixAlignment = true;
            this.btnReset.FixButtonSize = VelmeTro.GUI.ButtonSize.MEDIUM;
            this.btnReset.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.btnReset.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.btnReset.LMSContextMenu = null;
            this.btnReset.Location = new System.Drawing.Point(704, 472);
            this.btnReset.Name = "btnReset";
            this.btnReset.SecondTextLine = "";
            this.btnReset.Size = new System.Drawing.Size(104, 25);
            this.btnReset.TabIndex = 18;
            this.btnReset.Text = "Reset";
            this.btnReset.Valid = false;
            // 
            // saveDyes
            // 
            this.saveDyes.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.saveDyes.FixAlignment = true;
            this.saveDyes.FixButtonSize = VelmeTro.GUI.ButtonSize.SMALL;
            this.saveDyes.Font = new System.Drawing.Font("UniversCond", 8F);
            this.saveDyes.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.saveDyes.Image = ((System.Drawing.Image)(resources.GetObject("saveDyes.Image")));
            this.saveDyes.LMSContextMenu = null;
            this.saveDyes.Location = new System.Drawing.Point(776, 24);
            this.saveDyes.Name = "saveDyes";
            this.saveDyes.SecondTextLine = "";
            this.saveDyes.Size = new System.Drawing.Size(35, 35);
            this.saveDyes.TabIndex = 21;
            this.saveDyes.Text = "lmsButton1";
            this.toolTip1.SetToolTip(this.saveDyes, "Save to database");
            this.saveDyes.Valid = false;
            this.saveDyes.Click += new System.EventHandler(this.saveDyes_Click);
            // 
            // reloadDyes
            // 
            this.reloadDyes.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.reloadDyes.FixAlignment = true;
            this.reloadDyes.FixButtonSize = VelmeTro.GUI.ButtonSize.SMALL;
            this.reloadDyes.Font = new System.Drawing.Font("UniversCond", 8F);
            this.reloadDyes.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.reloadDyes.Image = ((System.Drawing.Image)(resources.GetObject("reloadDyes.Image")));
            this.reloadDyes.LMSContextMenu = null;
            this.reloadDyes.Location = new System.Drawing.Point(744, 24);
            this.reloadDyes.Name = "reloadDyes";
            this.reloadDyes.SecondTextLine = "";
            this.reloadDyes.Size = new System.Drawing.Size(35, 35);
            this.reloadDyes.TabIndex = 22;
            this.reloadDyes.Text = "lmsButton1";
            this.toolTip1.SetToolTip(this.reloadDyes, "Load from database");
            this.reloadDyes.Valid = false;
            this.reloadDyes.Click += new System.EventHandler(this.reloadDyes_Click);
            // 
            // defaultDyes
            // 
            this.defaultDyes.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.defaultDyes.FixAlignment = true;
            this.defaultDyes.FixButtonSize = VelmeTro.GUI.ButtonSize.SMALL;
            this.defaultDyes.Font = new System.Drawing.Font("UniversCond", 8F);
            this.defaultDyes.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.defaultDyes.Image = ((System.Drawing.Image)(resources.GetObject("defaultDyes.Image")));
            this.defaultDyes.LMSContextMenu = null;
            this.defaultDyes.Location = new System.Drawing.Point(712, 24);
            this.defaultDyes.Name = "defaultDyes";
            this.defaultDyes.SecondTextLine = "";
            this.defaultDyes.Size = new System.Drawing.Size(35, 35);
            this.defaultDyes.TabIndex = 23;
            this.defaultDyes.Text = "lmsButton1";
            this.toolTip1.SetToolTip(this.defaultDyes, "Reset to defaults");
            this.defaultDyes.Valid = false;
            this.defaultDyes.Click += new System.EventHandler(this.defaultDyes_Click);
            // 
            // inAccept
            // 
            this.inAccept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.inAccept.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.inAccept.FixAlignment = true;
            this.inAccept.FixButtonSize = VelmeTro.GUI.ButtonSize.MEDIUM;
            this.inAccept.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.inAccept.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.inAccept.LMSContextMenu = null;
            this.inAccept.Location = new System.Drawing.Point(592, 472);
            this.inAccept.Name = "inAccept";
            this.inAccept.SecondTextLine = "";
            this.inAccept.Size = new System.Drawing.Size(104, 25);
            this.inAccept.TabIndex = 16;
            this.inAccept.Text = "Accept";
            this.inAccept.Valid = false;
            this.inAccept.Click += new System.EventHandler(this.inAccept_Click);
            // 
            // lExcitation
            // 
            this.lExcitation.Location = new System.Drawing.Point(432, 368);
            this.lExcitation.Name = "lExcitation";
            this.lExcitation.Size = new System.Drawing.Size(96, 16);
            this.lExcitation.TabIndex = 15;
            this.lExcitation.Text = "Excitation max";
            this.lExcitation.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // lEmission
            // 
            this.lEmission.Location = new System.Drawing.Point(576, 368);
            this.lEmission.Name = "lEmission";
            this.lEmission.Size = new System.Drawing.Size(88, 16);
            this.lEmission.TabIndex = 14;
            this.lEmission.Text = "Emission max";
            this.lEmission.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // inCube
            // 
            this.inCube.AutoSubmit = false;
            this.inCube.BackColor = System.Drawing.Color.White;
            this.inCube.Border = true;
            this.inCube.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.inCube.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
            this.inCube.Font = new System.Drawing.Font("Arial", 8F);
            this.inCube.ForeColor = System.Drawing.Color.Black;
            this.inCube.LMSContextMenu = null;
            this.inCube.Location = new System.Drawing.Point(776, 368);
            this.inCube.Name = "inCube";
            this.inCube.Size = new System.Drawing.Size(32, 20);
            this.inCube.SubmitInterval = 2000;
            this.inCube.TabIndex = 13;
            this.inCube.Text = "666";
            // 
            // lCube
            // 
            this.lCube.Location = new System.Drawing.Point(720, 368);
            this.lCube.Name = "lCube";
            this.lCube.Size = new System.Drawing.Size(48, 16);
            this.lCube.TabIndex = 12;
            this.lCube.Text = "Cube";
            this.lCube.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // lComment
            // 
            this.lComment.Location = new System.Drawing.Point(368, 392);
            this.lComment.Name = "lComment";
            this.lComment.Size = new System.Drawing.Size(56, 16);
            this.lComment.TabIndex = 9;
            this.lComment.Text = "Comment";
            this.lComment.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // lFullName
            // 
            this.lFullName.Location = new System.Drawing.Point(368, 344);
            this.lFullName.Name = "lFullName";
            this.lFullName.Size = new System.Drawing.Size(56, 16);
            this.lFullName.TabIndex = 8;
            this.lFullName.Text = "Full Name";
            this.lFullName.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // lName
            // 
            this.lName.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.lName.Location = new System.Drawing.Point(368, 320);
            this.lName.Name = "lName";
            this.lName.Size = new System.Drawing.Size(56, 16);
            this.lName.TabIndex = 7;
            this.lName.Text = "Name";
            this.lName.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // inComment
            // 
            this.inComment.AutoSubmit = false;
            this.inComment.BackColor = System.Drawing.Color.White;
            this.inComment.Border = true;
            this.inComment.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.inComment.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
            this.inComment.Font = new System.Drawing.Font("Arial", 8F);
            this.inComment.ForeColor = System.Drawing.Color.Black;
            this.inComment.LMSContextMenu = null;
            this.inComment.Location = new System.Drawing.Point(432, 392);
            this.inComment.Multiline = true;
            this.inComment.Name = "inComment";
            this.inComment.Size = new System.Drawing.Size(376, 64);
            this.inComment.SubmitInterval = 2000;
            this.inComment.TabIndex = 5;
            this.inComment.Text = "comment";
            // 
            // inFullName
            // 
            this.inFullName.AutoSubmit = false;
            this.inFullName.BackColor = System.Drawing.Color.White;
            this.inFullName.Border = true;
            this.inFullName.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.inFullName.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
            this.inFullName.Font = new System.Drawing.Font("Arial", 8F);
            this.inFullName.ForeColor = System.Drawing.Color.Black;
            this.inFullName.LMSContextMenu = null;
            this.inFullName.Location = new System.Drawing.Point(432, 344);
            this.inFullName.Name = "inFullName";
            this.inFullName.Size = new System.Drawing.Size(376, 20);
            this.inFullName.SubmitInterval = 2000;
            this.inFullName.TabIndex = 4;
            this.inFullName.Text = "full name";
            // 
            // inExcitation
            // 
            this.inExcitation.AutoSubmit = false;
            this.inExcitation.BackColor = System.Drawing.Color.White;
            this.inExcitation.Border = true;
            this.inExcitation.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.inExcitation.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
            this.inExcitation.Font = new System.Drawing.Font("Arial", 8F);
            this.inExcitation.ForeColor = System.Drawing.Color.Black;
            this.inExcitation.LMSContextMenu = null;
            this.inExcitation.Location = new System.Drawing.Point(536, 368);
            this.inExcitation.Name = "inExcitation";
            this.inExcitation.Size = new System.Drawing.Size(32, 20);
            this.inExcitation.SubmitInterval = 2000;
            this.inExcitation.TabIndex = 3;
            this.inExcitation.Text = "666";
            // 
            // inEmission
            // 
            this.inEmission.AutoSubmit = false;
            this.inEmission.BackColor = System.Drawing.Color.White;
            this.inEmission.Border = true;
            this.inEmission.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.inEmission.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
            this.inEmission.Font = new System.Drawing.Font("Arial", 8F);
            this.inEmission.ForeColor = System.Drawing.Color.Black;
            this.inEmission.LMSContextMenu = null;
            this.inEmission.Location = new System.Drawing.Point(672, 368);
            this.inEmission.Name = "inEmission";
            this.inEmission.Size = new System.Drawing.Size(32, 20);
            this.inEmission.SubmitInterval = 2000;
            this.inEmission.TabIndex = 2;
            this.inEmission.Text = "666";
            // 
            // inName
            // 
            this.inName.AutoSubmit = false;
            this.inName.BackColor = System.Drawing.Color.White;
            this.inName.Border = true;
            this.inName.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.inName.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
            this.inName.Font = new System.Drawing.Font("Arial", 8F);
            this.inName.ForeColor = System.Drawing.Color.Black;
            this.inName.LMSContextMenu = null;
            this.inName.Location = new System.Drawing.Point(432, 320);
            this.inName.Name = "inName";
            this.inName.Size = new System.Drawing.Size(112, 20);
            this.inName.SubmitInterval = 2000;
            this.inName.TabIndex = 1;
            this.inName.Text = "new dye name";
            // 
            // getData
            // 
            this.getData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.getData.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.getData.FixAlignment = true;
            this.getData.FixButtonSize = VelmeTro.GUI.ButtonSize.MEDIUM;
            this.getData.Font = new System.Drawing.Font("UniversCond", 8F);
            this.getData.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.getData.LMSContextMenu = null;
            this.getData.Location = new System.Drawing.Point(8, 456);
            this.getData.Name = "getData";
            this.getData.SecondTextLine = "";
            this.getData.Size = new System.Drawing.Size(120, 25);
            this.getData.TabIndex = 18;
            this.getData.Text = "Get  Data Points";
            this.getData.Valid = false;
            this.getData.Click += new System.EventHandler(this.getData_Click);
            // 
            // StainsTreeView
            // 
            this.StainsTreeView.AllowAfterSelectIfSelected = false;
            this.StainsTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.StainsTreeView.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
            this.StainsTreeView.Font = new System.Drawing.Font("UniversCond", 8F);
            this.StainsTreeView.ImageList = null;
            this.StainsTreeView.Indent = 19;
            this.StainsTreeView.IsVScrollVisible = false;
            this.StainsTreeView.LabelEdit = false;
            this.StainsTreeView.LMSContextMenu = null;
            this.StainsTreeView.Location = new System.Drawing.Point(8, 32);
            this.StainsTreeView.Name = "StainsTreeView";
            this.StainsTreeView.PathSeparator = "\\";
            this.StainsTreeView.SelectedImageIndex = -1;
            this.StainsTreeView.Size = new System.Drawing.Size(152, 448);
            this.StainsTreeView.SystemImageList = null;
            this.StainsTreeView.TabIndex = 25;
            this.StainsTreeView.Text = "lmsTreeView1";
            this.StainsTreeView.UseDefaultToolTips = true;
            this.StainsTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.StainsTreeView_AfterSelect);
            // 
            // lmsControlPanel1
            // 
            this.lmsControlPanel1.Animation = true;
            this.lmsControlPanel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.lmsControlPanel1.CaptionLine = true;
            this.lmsControlPanel1.Controls.Add(this.StainsTreeView);
            this.lmsControlPanel1.CornerType = VelmeTro.GUI.RoundedCorner.TOP_TO_BOTTOM;
            this.lmsControlPanel1.ExtendedHeight = 488;
            this.lmsControlPanel1.Floating = false;
            this.lmsControlPanel1.FloatingState = false;
            this.lmsControlPanel1.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsControlPanel1.HelpIcon = false;
            this.lmsControlPanel1.LMSContextMenu = null;
            this.lmsControlPanel1.Location = new System.Drawing.Point(8, 48);
            this.lmsControlPanel1.MdiParent = null;
            this.lmsControlPanel1.Name = "lmsControlPanel1";
            this.lmsControlPanel1.Owner = null;
            this.lmsControlPanel1.PanelState = VelmeTro.GUI.ControlPanelState.EXTENDED;
            this.lmsControlPanel1.PanelStyle = VelmeTro.GUI.ControlPanelStyle.RIGHT;
            this.lmsControlPanel1.ShowInTaskbar = false;
            this.lmsControlPanel1.Size = new System.Drawing.Size(168, 488);
            this.lmsControlPanel1.Steps = 3;
            this.lmsControlPanel1.TabIndex = 28;
            this.lmsControlPanel1.Text = "Table of Spectra";
            this.lmsControlPanel1.TopMost = false;
            // 
            // lmsControlPanel2
            // 
            this.lmsControlPanel2.Animation = true;
            this.lmsControlPanel2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.lmsControlPanel2.CaptionLine = true;
            this.lmsControlPanel2.Controls.Add(this.graphList);
            this.lmsControlPanel2.Controls.Add(this.editTable);
            this.lmsControlPanel2.Controls.Add(this.getData);
            this.lmsControlPanel2.CornerType = VelmeTro.GUI.RoundedCorner.TOP_TO_BOTTOM;
            this.lmsControlPanel2.ExtendedHeight = 488;
            this.lmsControlPanel2.Floating = false;
            this.lmsControlPanel2.FloatingState = false;
            this.lmsControlPanel2.Font = new System.Drawing.Font("UniversCond", 8F);
            this.lmsControlPanel2.HelpIcon = false;
            this.lmsControlPanel2.LMSContextMenu = null;
            this.lmsControlPanel2.Location = new System.Drawing.Point(184, 48);
            this.lmsControlPanel2.MdiParent = null;
            this.lmsControlPanel2.Name = "lmsControlPanel2";
            this.lmsControlPanel2.Owner = null;
            this.lmsControlPanel2.PanelState = VelmeTro.GUI.ControlPanelState.EXTENDED;
            this.lmsControlPanel2.PanelStyle = VelmeTro.GUI.ControlPanelStyle.LEFT;
            this.lmsControlPanel2.ShowInTaskbar = false;
            this.lmsControlPanel2.Size = new System.Drawing.Size(136, 488);
            this.lmsControlPanel2.Steps = 3;
            this.lmsControlPanel2.TabIndex = 29;
            this.lmsControlPanel2.Text = "Spectrum data points";
            this.lmsControlPanel2.TopMost = false;
            // 
            // inDate
            // 
            this.inDate.AutoSubmit = false;
            this.inDate.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(223)), ((System.Byte)(218)));
            this.inDate.Border = true;
            this.inDate.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.inDate.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
            this.inDate.Font = new System.Drawing.Font("Arial", 8F);
            this.inDate.ForeColor = System.Drawing.Color.Black;
            this.inDate.LMSContextMenu = null;
            this.inDate.Location = new System.Drawing.Point(696, 320);
            this.inDate.Name = "inDate";
            this.inDate.ReadOnly = true;
            this.inDate.Size = new System.Drawing.Size(112, 20);
            this.inDate.SubmitInterval = 2000;
            this.inDate.TabIndex = 30;
            this.inDate.Text = "";
            // 
            // lblDate
            // 
            this.lblDate.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
            this.lblDate.Location = new System.Drawing.Point(632, 320);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(56, 16);
            this.lblDate.TabIndex = 31;
            this.lblDate.Text = "Date";
            this.lblDate.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // graphList
            // 
            this.graphList.CheckOnClick = false;
            this.graphList.ColumnWidth = 0;
            this.graphList.ItemHeight = 18;
            this.graphList.Items.AddRange(new object[] {
            "Emission",
            "Exitation"});
            this.graphList.LMSContextMenu = null;
            this.graphList.Location = new System.Drawing.Point(8, 32);
            this.graphList.MultiColumn = false;
            this.graphList.Name = "graphList";
            this.graphList.SelectedIndex = -1;
            this.graphList.SelectedItem = null;
            this.graphList.SelectedValue = null;
            this.graphList.SelectionMode = SelectionMode.One;
            this.graphList.Size = new System.Drawing.Size(120, 38);
            this.graphList.Sorted = false;
            this.graphList.TabIndex = 19;
            this.graphList.Text = "lmsCheckedListBox1";
            this.graphList.TopIndex = 0;
            this.graphList.ValueMember = "";
            this.graphList.VisibleItems = 2;
            // 
            // FormFluorochromeProperties
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(824, 544);
            this.Controls.Add(this.inDate);
            this.Controls.Add(this.lblDate);
            this.Controls.Add(this.lmsControlPanel2);
            this.Controls.Add(this.lmsControlPanel1);
            this.Controls.Add(this.defaultDyes);
            this.Controls.Add(this.reloadDyes);
            this.Controls.Add(this.saveDyes);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.lmsControlPanelContainer1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.inFullName);
            this.Controls.Add(this.inExcitation);
            this.Controls.Add(this.inEmission);
            this.Controls.Add(this.inName);
            this.Controls.Add(this.inComment);
            this.Controls.Add(this.lComment);
            this.Controls.Add(this.lFullName);
            this.Controls.Add(this.lName);
            this.Controls.Add(this.lExcitation);
            this.Controls.Add(this.lEmission);
            this.Controls.Add(this.inCube);
            this.Controls.Add(this.lCube);
            this.Controls.Add(this.inAccept);
            this.FontCaption = new System.Drawing.Font(VelmeTro.General.FontHelper.FontName, 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeButton = false;
            this.MinimizeButton = false;
            this.MinimumSize = new System.Drawing.Size(448, 312);
            this.Name = "FormFluorochromeProperties";
            this.Resizeable = false;
            this.Text = "Spectra DataBase";
            this.Controls.SetChildIndex(this.inAccept, 0);
            this.Controls.SetChildIndex(this.lCube, 0);
            this.Controls.SetChildIndex(this.inCube, 0);
            this.Controls.SetChildIndex(this.lEmission, 0);
            this.Controls.SetChildIndex(this.lExcitation, 0);
            this.Controls.SetChildIndex(this.lName, 0);
            this.Controls.SetChildIndex(this.lFullName, 0);
            this.Controls.SetChildIndex(this.lComment, 0);
            this.Controls.SetChildIndex(this.inComment, 0);
            this.Controls.SetChildIndex(this.inName, 0);
            this.Controls.SetChildIndex(this.inEmission, 0);
            this.Controls.SetChildIndex(this.inExcitation, 0);
            this.Controls.SetChildIndex(this.inFullName, 0);
            this.Controls.SetChildIndex(this.btnApply, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.lmsControlPanelContainer1, 0);
            this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
            this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
            this.Controls.SetChildIndex(this.CloseBtnBox, 0);
            this.Controls.SetChildIndex(this.btnReset, 0);
            this.Controls.SetChildIndex(this.saveDyes, 0);
            this.Controls.SetChildIndex(this.reloadDyes, 0);
            this.Controls.SetChildIndex(this.defaultDyes, 0);
            this.Controls.SetChildIndex(this.lmsControlPanel1, 0);
            this.Controls.SetChildIndex(this.lmsControlPanel2, 0);
            this.Controls.SetChildIndex(this.lblDate, 0);
            this.Controls.SetChildIndex(this.inDate, 0);
            this.lmsControlPanel1.ResumeLayout(false);
            this.lmsControlPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
        #region windows Events
        private void btnApply_Click(object sender, EventArgs e)
		{
			// Any selected node counts, group nodes included, so their caption can end up in
			// SelectedName.
			if (StainsTreeView.SelectedNode != null)
			{
				SelectedName = StainsTreeView.SelectedNode.Text;
			}
			else
			{
				SelectedName = "";
			}
		}

		#region utilities
		/// <summary>
		/// find a stain and highlight it if found
		/// </summary>
		/// <param name="someName"></param>
		public void attemptToFind(string someName)
		{
			// SelectedName is set even when no node matches.
			SelectedName = someName;
			TreeNodeCollection nodes = StainsTreeView.Nodes;
			// Only the children of the top-level nodes are searched, so group captions never
			// match. The search term is upper-cased and trimmed, but the node text is only
			// upper-cased, and the first match wins.
			foreach (TreeNode tn in nodes)
			{
				TreeNodeCollection elements = tn.Nodes;
				foreach (TreeNode td in elements)
				{
					if (someName.ToUpper().Trim() == td.Text.ToUpper())
					{
						StainsTreeView.SelectedNode = td;
						return;
					}
				}
			}
			return;
		}
		/// <summary>
		/// fill the edit table with the graph
		/// </summary>
		/// <param name="graph"></param>
		private void fillEditTable(PointF[] graph)
		{
			// Appends without clearing; both callers clear editTable.Items first.
			foreach (PointF pt in graph)
			{
				VelmeTro.Collections.GLItem item = new VelmeTro.Collections.GLItem();
				VelmeTro.Collections.GLSubItem subitemSignal = new VelmeTro.Collections.GLSubItem();
				// Numbers are written with the current culture, and graphFromEditTable reads them
				// back with the same culture.
				item.Text = pt.X.ToString();
				subitemSignal.Text = pt.Y.ToString();
				item.SubItems.Add(subitemSignal);
				editTable.Items.Add(item);
			}
		}
		/// <summary>
		/// get a graph from table
		/// </summary>
		/// <returns></returns>
		private PointF[] graphFromEditTable()
		{
			// An empty table yields null, which makes the selection handler draw the synthetic
			// curve instead of a stored graph.
			int tableCount = editTable.Items.Count;
			if (tableCount > 0)
			{
				PointF[] graph = new PointF[tableCount];
				int i = 0;
				foreach (GLItem item in editTable.Items)
				{
					graph[i].X = (float)Convert.ToDouble(item.Text);
					graph[i].Y = (float)Convert.ToDouble(item.SubItems[1].Text);
					i++;
				}
				return graph;
			}
			return null;
		}
		#endregion
		#region changes from editing the table
		private void editTable_Click(object sender, EventArgs e)
		{

		}

		#endregion // editing table
		#region changes from fluorochrome list
        private void saveDyes_Click(object sender, EventArgs e)
        {
            // Saving only goes ahead when no file exists or the user confirms the overwrite; the
            // dialog defaults to No.
            bool doit = false;
            string  folder = AppEnvironment.GetUserSettingsPath();
            string    file = dataFile;
            string fullpath = folder + @"\" + file;
            if (!File.Exists(fullpath)) doit = true;
            else
            {
                if (RALVONOMessageBox.Show("Do you really want to overwrite the existing fluorochrome database ?",
                    "Question",MessageBoxButtons.YesNo,MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2 ) == DialogResult.Yes)
                {
                    // The old file is deleted before saveDyesToFile writes the new one.
                    File.Delete(fullpath);
                    doit = true;
                }
            } // end new file

            if (doit)
            {
				DyeRepository.Instance.saveDyesToFile(fullpath);

		    }
        }

        private void reloadDyes_Click(object sender, EventArgs e)
        {
            // check if the file exists
            string folder = AppEnvironment.GetUserSettingsPath();
            string file = dataFile;
            string fullpath = folder + @"\" + file;
            if (File.Exists(fullpath))
            {
                // On success the tree is rebuilt and the dye that was selected before is selected
                // again by name.
                bool success = DyeRepository.Instance.loadDyesFromFile(fullpath);
                if (success)
                {
                    string active = this.SelectedName;
                    this.loadFluorochromesFromDyes();
					attemptToFind(active);
				}
                else
                {
                    RALVONOMessageBox.Show("There is a problem reloading the stain database\n\n(database was not reloaded)", "Stain Editor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                RALVONOMessageBox.Show("There is no stain database to reload", "Stain Editor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }

        private void btnSettings_Click(object sender, EventArgs e)
		{
			if (dCurrent != null)
			{
				// An empty emission array is treated the same as null and replaced with the
				// repository's emptyGraph.
				if ((dCurrent.EmissionGraph != null) && (dCurrent.EmissionGraph.Length <= 0))
				{
					dCurrent.EmissionGraph = null;
				}
				if (dCurrent.EmissionGraph == null)
				{
					dCurrent.EmissionGraph = DyeRepository.Instance.emptyGraph();
					attemptToFind("");
					attemptToFind(dCurrent.Name);
				}
			}
		}

        private void defaultDyes_Click(object sender, EventArgs e)
        {
            if (RALVONOMessageBox.Show("Do you really want to reset the  fluorochrome database to original defaults?",
                "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {

			    string active = this.SelectedName;
				// Only reselects within the current tree; unlike reload, loadFluorochromesFromDyes
				// is not called here.
				DyeRepository.Instance.Reset();
				attemptToFind(active);
		    }
        }

		private void btnModify_Click(object sender, EventArgs e)
		{
		}

		// the table has changed
		private void editTable_SelectedIndexChanged(object source, ClickEventArgs e)
		{
			// Runs on the table's SelectedIndexChanged and is also called directly by analyze with
			// null arguments. It writes the whole table into dCurrent, not dCreated, so the
			// repository dye changes at once.
			if (dCurrent != null)
			{
				// The empty search matches no dye node, so it only clears SelectedName; the name
				// search that follows then selects the dye again.
				dCurrent.EmissionGraph = graphFromEditTable();
				// refresh the chart
				attemptToFind("");
				attemptToFind(dCurrent.Name);
			}
		}
		#endregion // changes from fluorochrome list

		#region changes from dye editor
		private void refreshDetails()
        {
            if (dCurrent != null)
            {
                // Cloning keeps text-box edits away from the repository until Accept.
                dCreated = dCurrent.Clone();
            }
            else
            {
                dCreated = new Dye();
            }
            inName.Text = dCreated.Name;
            inFullName.Text = dCreated.Fullname;
            inEmission.Text = dCreated.Emission.ToString();
            inExcitation.Text = dCreated.Excitation.ToString();
            inComment.Text = dCreated.Comment;
            inCube.Text = dCreated.Cube;
            inDate.Text = dCreated.Date.ToString();

        }
        private void inAccept_Click(object sender, EventArgs e)
        {
            // refreshDetails runs during construction, so dCreated is already set here.
            if (dCreated != null)
            {
                dCreated.Name = inName.Text;
                dCreated.Fullname = inFullName.Text;
                // Text that is not an integer, such as "488.5" or an empty box, makes
                // Convert.ToInt32 throw before the repository is touched.
                dCreated.Emission = Convert.ToInt32(inEmission.Text);
                dCreated.Excitation = Convert.ToInt32(inExcitation.Text);
                dCreated.Comment = inComment.Text;
                dCreated.ContrastingMethod = "";
                dCreated.Cube = inCube.Text;
                dCreated.Predefined = 0;
                dCreated.Date = DateTime.Now;




                // For an existing name, the repository's dye is updated field by field from the
                // boxes. It keeps its own Predefined value and emission graph, and the tree is not
                // rebuilt because the name is unchanged.
                if (DyeRepository.Instance.Exists(dCreated.Name))
                {
                    if (RALVONOMessageBox.Show("Do you really want to overwrite the existing fluorochrome " + dCreated.Name + "?", "Overwrite", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        Dye testDye = DyeRepository.Instance.GetDye(dCreated.Name);
                        testDye.Fullname = inFullName.Text;
                        testDye.Emission = Convert.ToInt32(inEmission.Text);
                        testDye.Excitation = Convert.ToInt32(inExcitation.Text);
                        testDye.Comment = inComment.Text;
                        testDye.ContrastingMethod = "";
                        testDye.Cube = inCube.Text;
                        testDye.Date = DateTime.Now;
                        attemptToFind(testDye.Name);
                    }
                }
                else
                {
                    // A new name adds dCreated itself, not a copy, then rebuilds the tree and
                    // selects the new node.
                    DyeRepository.Instance.AddDye(dCreated);
                    loadFluorochromesFromDyes();
                    attemptToFind(dCreated.Name);
                }
            }
        }

        private void getData_Click(object sender, EventArgs e)
        {
            ArrayList lines = new ArrayList();
            // The dialog fills this list; analyze reads only its first entry.
            FormTextLoader dlg = new FormTextLoader();
			dlg.TextArrayList = lines;

			if (dlg.ShowDialog() == DialogResult.OK)
            {
                analyze(lines);
            }
        }

        private void analyze(ArrayList getText)
        {
            int    limes = getText.Count;
            // Requires at least one entry in the list. The first entry is split on '\n' and '\r'
            // separately, so a CRLF pair leaves empty lines, which match no numbers.
            string line1 = getText[0].ToString();
            string lineDiv = "\n\r";
            char[] divChars = lineDiv.ToCharArray();
            string[] lines = line1.Split(divChars);
            int splitLines=lines.Length;
			ArrayList parsedData = new ArrayList();
            ((System.Collections.CollectionBase)editTable.Items).Clear();
			// Matches optionally signed decimals with an optional exponent, such as -1.5e3. A
			// comma is not part of a number, so "1,5" gives two numbers, 1 and 5.
			string decOnly = @"[-+]?([0-9]*\.)?[0-9]+([eE][-+]?[0-9]+)?";
			MatchCollection mc;
            Regex r = new Regex(decOnly, RegexOptions.Multiline)
		;
			for (int i = 0; i < lines.Length; i++)
			{
				mc = r.Matches(lines[i]);
				int numCount = mc.Count;
				// First pass: any line with two or more numbers yields a point from its last two,
				// so "1 488 35.2" gives (488, 35.2). Numbers are parsed as en-US regardless of the
				// UI culture.
				if (numCount > 1)
				{
					// find the last two numbers
					PointF pve;

					pve = new PointF();
					pve.X = (float)Convert.ToDouble(mc[numCount - 2].Value, new CultureInfo("en-US", false)); 
					pve.Y = (float)Convert.ToDouble(mc[numCount - 1].Value, new CultureInfo("en-US", false)); 
					parsedData.Add(pve);
				}
			}
			// Second pass, only when the first found nothing: lines with exactly one number
			// alternate between wavelength and value. "488", "35.2", "490", "40" gives (488, 35.2)
			// and (490, 40). Lines with other counts are skipped without resetting the pairing.
			if (parsedData.Count == 0)
			{
				// too bad, try another algo
				float nmFloat = 300.0F;
				float valFloat = 0.0F;
				bool waiting = false;
				for (int i = 0; i < lines.Length; i++)
				{
					mc = r.Matches(lines[i]);
					int numCount = mc.Count;
					if (numCount == 1)
					{
						if (waiting)
						{
							// first value must have been a wavelength
							valFloat = (float)Convert.ToDouble(mc[0].Value, new CultureInfo("en-US", false));
							PointF pve;
							pve = new PointF();
							pve.X = nmFloat;
							pve.Y = valFloat;
							parsedData.Add(pve);
							waiting = false;
						}
						else
						{
							nmFloat = (float)Convert.ToDouble(mc[0].Value, new CultureInfo("en-US", false));
							waiting = true;
						}
					}
				}

			}
			// anything found?
			if (parsedData.Count > 0)
			{
				int graphCount = parsedData.Count;
				PointF[] graphData = new PointF[graphCount];
				for (int k = 0;k<graphCount;k++)
				{
					graphData[k] = (PointF)parsedData[k];
				}
				// The parsed points are shown in the table and then pushed into dCurrent through
				// the selection handler.
				fillEditTable(graphData);
				editTable.Refresh();
				editTable_SelectedIndexChanged(this, null);



			}

        }
        #endregion

        #region changes from tree

		/// <summary>
		/// Looks up the dye by exact, case-sensitive name. A group node matches nothing and leaves
		/// dCurrent as it was, which is then redrawn.
		/// </summary>
		private void StainsTreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
            string active = "";

            // get the locater for the stain

            active = StainsTreeView.SelectedNode.Text;
            Dye[] dyes = DyeRepository.Instance.AvailableDyes;


            if (dyes.Length > 0)
            {
                foreach (Dye d in dyes)
                {
                    if (d.Name == active)
                    {
                        dCurrent = d;
                        break;
                    }
                }
                refreshDetails();
                if (dCurrent != null)
                {
                    int emission = dCurrent.Emission;
                    int excitation = dCurrent.Excitation;

                    ((System.Collections.CollectionBase)editTable.Items).Clear();
                    // The chart and table are cleared before drawing so only the selected dye's
                    // curve and points remain.
                    clearGraphs();
                    if (dCurrent.EmissionGraph != null)
                    {
                        // The stored graph is coloured by the excitation wavelength, not the
                        // emission wavelength.
                        addGraph(dCurrent.EmissionGraph, (float)excitation);
                        fillEditTable(dCurrent.EmissionGraph);
                    }
                    else
                    {
                        // Without a stored graph, a synthetic curve is drawn with its 100 % peak
                        // at the excitation wavelength and width scale 100; the table stays empty.
                        addGraph(1, excitation, 100);
                    }
                    editTable.Refresh();
                }
            }
        }
        #endregion

       #endregion
	}
}
