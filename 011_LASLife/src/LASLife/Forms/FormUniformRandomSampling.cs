/*
 * Shows a tile-scan grid in which the user marks tiles for uniform random sampling, and keeps
 * those marks in step with server and GUI state nodes. The constructor registers an observer on
 * those nodes, sizes the grid from ScanFieldX/ScanFieldY and loads the stored sample list into it;
 * later observer events redraw the grid, the offset label and the interval spinners. User actions
 * (clicking a tile, Generator, Clear All, Reset, Load, Save, the interval spinners) write to state
 * nodes and then call m_Observer.Update. The flat sample list is column-major (index = col * Rows
 * + row), and TransferGridList and UpdateGrid reorder it according to the X/Y axis flip states.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using SoftwarePatterns;

using LASLife.Controls;

using HWServerConnection;
using GUISubject;

using CommonDataStructures.SISystem;

using VelmeTro.GUI;

using LASLife;

using LASLife.Modules;


using PeldaRa.RandomNumbers;

namespace LASLife.Forms
{
	public class FormUniformRandomSampling : LMSForm
	{
		private RALVONOFrameLabel lmsFrameLabelIntervall;
		private LMSNumericUpDown lmsNumericUpDownColumn;
		private LMSNumericUpDown lmsNumericUpDownRow;
		private TileScanGridControl m_tileScanGridControl1;
		private LMSLabel lmsLabelColumns;
		private LMSLabel labelRows;
		private LMSButton lmsButtonGenerator;
		private LMSButton lmsButtonLoad;
		private LMSButton lmsButtonSave;
		private LMSButton lmsButtonClearAll;
		private LMSButton lmsButtonReset;
		private LMSLabel LabelRandomOffset;
		private LMSLabel LabelRandomOffsetValues;
		/// <summary>
		/// Shared by every instance of the form: set true once InitializeComponent has run, and
		/// cleared in Dispose only when disposing is true.
		/// </summary>
		private static bool m_IsOpen = false;
		/// <summary>
		/// Flat array with one 0/1 entry per tile, column-major, taken from
		/// UniformRandomSamplingList; grid transfers run only when its length equals Columns *
		/// Rows.
		/// </summary>
		private System.Array m_GridList;
		/// <summary>
		/// Seeded in the constructor; each Generator call takes two draws from it for the random
		/// column and row values.
		/// </summary>
		private Ran2 Rn;


		/// <summary>
		/// Every write to a state node in this form is followed by a call to Update on this
		/// observer.
		/// </summary>
		private IObserver m_Observer = null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Raised from Dispose before the observer and components are disposed.
		/// </summary>
		public event EventHandler Finished;

		/// <summary>
		/// Lets other code check whether a form instance is currently open before it creates
		/// another.
		/// </summary>
		public static bool IsOpen
		{
			get
			{
				return m_IsOpen;
			}
		}

		public FormUniformRandomSampling()
		{
			// Create the observer to update the graphical elements
			m_Observer = SubjectManager.CreateObserver("FormUniformRandomSampling");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(m_Observer_UpdateEvent);

			// These are the nodes whose changes m_Observer_UpdateEvent tests with HasEntryChanged.
			m_Observer.Register(ServerStateNode_Root.Instance.Stage.TileScan.ScanFieldX);
			m_Observer.Register(ServerStateNode_Root.Instance.Stage.TileScan.ScanFieldY);
			m_Observer.Register(ServerStateNode_Root.Instance.Stage.TileScan.UniformRandomSamplingList);
			m_Observer.Register(ServerStateNode_Root.Instance.Stage.TileScan.SetElementUniformRandomSList);
			m_Observer.Register(ServerStateNode_Root.Instance.Stage.TileScan.ResetElementUniformRandomSList);
			m_Observer.Register(ServerStateNode_Root.Instance.Stage.TileScan.FileNamePoints);
			m_Observer.Register(ServerStateNode_Root.Instance.Stage.TileScan.SavePointsToFile);
			m_Observer.Register(ServerStateNode_Root.Instance.Stage.TileScan.LoadPointsfromFile);
			m_Observer.Register(ServerStateNode_Root.Instance.Stage.TileScan.RandomValueCol);
			m_Observer.Register(ServerStateNode_Root.Instance.Stage.TileScan.RandomValueRaw);
			m_Observer.Register(ServerStateNode_Root.Instance.Stage.TileScan.IntervalURSCols);
			m_Observer.Register(ServerStateNode_Root.Instance.Stage.TileScan.IntervalURSRaws);
			m_Observer.Register(ServerStateNode_Root.Instance.Stage.TileScan.RandomOffsetColMicrons);
			m_Observer.Register(ServerStateNode_Root.Instance.Stage.TileScan.RandomOffsetRawMicrons);
			m_Observer.Register(GUISubjectNode.Instance.XaxesFlipState);
			m_Observer.Register(GUISubjectNode.Instance.YaxesFlipState);

			// Creates m_tileScanGridControl1 and the spinners, so it must run before the grid and
			// spinner setup below.
			InitializeComponent();
			m_IsOpen = true;

			try
			{
				// Init Grid, you need the rows / cols for initialization
				m_tileScanGridControl1.Columns = ServerStateNode_Root.Instance.Stage.TileScan.ScanFieldX.Get();
				m_tileScanGridControl1.Rows = ServerStateNode_Root.Instance.Stage.TileScan.ScanFieldY.Get();
				m_GridList = ServerStateNode_Root.Instance.Stage.TileScan.UniformRandomSamplingList.Get();

				// InitGrid reads the list from the node again, replacing the array fetched just
				// above.
				InitGrid();
				ServerStateNode_Root.Instance.Stage.TileScan.UniformRandomSamplingList.Set(m_GridList);
				m_Observer.Update();
				
				// Replaces the designer range of 0..100 with 1..Columns, so the Generator loop
				// step is never zero.
				this.lmsNumericUpDownColumn.Minimum = 1;
				this.lmsNumericUpDownColumn.Maximum = m_tileScanGridControl1.Columns;
				int column = GUISubjectNode.Instance.UniformRandomIntervalColumns.Get();
				this.lmsNumericUpDownColumn.Value = column;
				// A stored interval above the new Maximum falls back to 1 here, whereas
				// UpdateControls clamps it to Maximum instead.
				this.lmsNumericUpDownColumn.Value = this.lmsNumericUpDownColumn.Value > this.lmsNumericUpDownColumn.Maximum ? 1 : this.lmsNumericUpDownColumn.Value;

                this.lmsNumericUpDownRow.Minimum = 1;
                this.lmsNumericUpDownRow.Maximum = m_tileScanGridControl1.Rows;
				int row = GUISubjectNode.Instance.UniformRandomIntervalRows.Get();
				this.lmsNumericUpDownRow.Value = row;
                this.lmsNumericUpDownRow.Value = this.lmsNumericUpDownRow.Value > this.lmsNumericUpDownRow.Maximum ? 1 : this.lmsNumericUpDownRow.Value;
				
				// Publishes the spinner values to IntervalURSCols and IntervalURSRaws.
				UpdateInterval();

				// The offset label and grid offset are refreshed only when a sample list already
				// exists.
				if(m_GridList.Length > 0)
				{
					UpdateGridOffset();
				}

				// The enablers are kept in fields so they live as long as the form.
				enabler1 = new ScanDependentEnabler(lmsNumericUpDownColumn);
				enabler2 = new ScanDependentEnabler(lmsNumericUpDownRow);
				enabler3 = new ScanDependentEnabler(lmsButtonGenerator);
				enabler4 = new ScanDependentEnabler(lmsButtonLoad);
				enabler5 = new ScanDependentEnabler(lmsButtonSave);
				enabler6 = new ScanDependentEnabler(lmsButtonClearAll);
				enabler7 = new ScanDependentEnabler(m_tileScanGridControl1);

				// Writes the possibly adjusted spinner values back to the GUI node, so a value
				// reset to 1 replaces the stored one.
				GUISubjectNode.Instance.UniformRandomIntervalColumns.Set((int)lmsNumericUpDownColumn.Value);
				GUISubjectNode.Instance.UniformRandomIntervalRows.Set((int)lmsNumericUpDownRow.Value);
				m_Observer.Update();
				
				Rn = new Ran2();
				// The current second is 0–59, so Idum starts at one of 60 values between 0 and
				// -59.
				int numseed = DateTime.Now.Second;
				Rn.Idum = -numseed;
			}
			catch(Exception ex)
			{
				// A failure is only traced; the form stays open with whatever setup finished
				// before the exception.
				DebugTracer PT = new DebugTracer();
				PT.Write(ex);
				PT.Trace();
			}
			// Disables Generator only when both dimensions are zero or less; the update handler
			// instead enables it from whichever dimension changed.
			if(m_tileScanGridControl1.Rows <= 0 && m_tileScanGridControl1.Columns <=0)
			{
				lmsButtonGenerator.Enabled = false;
			}
		}

		private void m_Observer_UpdateEvent(object source, EventArgs e)
		{
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Stage.TileScan.ScanFieldX) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Stage.TileScan.ScanFieldY) )
			{
				// Each dimension is reapplied only when it differs from the grid's value; if both
				// change, the Enabled state from the row check is the one kept.
				if(m_tileScanGridControl1.Columns != ServerStateNode_Root.Instance.Stage.TileScan.ScanFieldX.Get() )
				{
					m_tileScanGridControl1.Columns = ServerStateNode_Root.Instance.Stage.TileScan.ScanFieldX.Get();
					lmsNumericUpDownColumn.Maximum = m_tileScanGridControl1.Columns;
					lmsButtonGenerator.Enabled = ( m_tileScanGridControl1.Columns > 0);
				}
				if(m_tileScanGridControl1.Rows != ServerStateNode_Root.Instance.Stage.TileScan.ScanFieldY.Get() )
				{
					m_tileScanGridControl1.Rows = ServerStateNode_Root.Instance.Stage.TileScan.ScanFieldY.Get();
					lmsNumericUpDownRow.Maximum = m_tileScanGridControl1.Rows;
					lmsButtonGenerator.Enabled =  (m_tileScanGridControl1.Rows > 0);
				}
			}


			// A new list from the server is redrawn through UpdateGrid, which applies the flip
			// states.
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Stage.TileScan.UniformRandomSamplingList) )
			{
				UpdateGrid();
			}
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Stage.TileScan.RandomOffsetColMicrons) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Stage.TileScan.RandomOffsetRawMicrons) )
			{
				UpdateGridOffset();
			}
			if(m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Stage.TileScan.IntervalURSCols) ||
				m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Stage.TileScan.IntervalURSRaws) )
			{
				// Copies interval values set elsewhere into the spinners.
				lmsNumericUpDownRow.Value = ServerStateNode_Root.Instance.Stage.TileScan.IntervalURSRaws.Get();
				lmsNumericUpDownColumn.Value = ServerStateNode_Root.Instance.Stage.TileScan.IntervalURSCols.Get();
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Raised on every Dispose call, including one where disposing is false.
			if(Finished != null)
				Finished(this, new EventArgs());
			if( disposing )
			{
				m_IsOpen = false;
				if (components != null) 
				{
					components.Dispose();
				}
			}

			// The observer is disposed whether or not disposing is true.
			if(m_Observer != null)
			{
				// Dispost the observer
				m_Observer.Dispose();
			}
			base.Dispose( disposing );
		}

		#region vom Designer geschriebener Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lmsFrameLabelIntervall = new VelmeTro.GUI.RALVONOFrameLabel();
			this.lmsLabelColumns = new VelmeTro.GUI.LMSLabel();
			this.labelRows = new VelmeTro.GUI.LMSLabel();
			this.lmsNumericUpDownColumn = new VelmeTro.GUI.LMSNumericUpDown();
			this.lmsNumericUpDownRow = new VelmeTro.GUI.LMSNumericUpDown();
			this.lmsButtonGenerator = new VelmeTro.GUI.LMSButton();
			this.lmsButtonLoad = new VelmeTro.GUI.LMSButton();
			this.lmsButtonSave = new VelmeTro.GUI.LMSButton();
			this.lmsButtonClearAll = new VelmeTro.GUI.LMSButton();
			this.lmsButtonReset = new VelmeTro.GUI.LMSButton();
			this.LabelRandomOffset = new VelmeTro.GUI.LMSLabel();
			this.LabelRandomOffsetValues = new VelmeTro.GUI.LMSLabel();
			this.m_tileScanGridControl1 = new LASLife.Controls.TileScanGridControl();
			((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).BeginInit();
			this.lmsFrameLabelIntervall.SuspendLayout();
			this.SuspendLayout();
			// 
			// MinimizeBtnBox
			// 
			this.MinimizeBtnBox.Enabled = false;
			this.MinimizeBtnBox.Location = new System.Drawing.Point(727, 5);
			// 
			// MaximizeBtnBox
			// 
			this.MaximizeBtnBox.Location = new System.Drawing.Point(744, 5);
			// 
			// CloseBtnBox
			// 
			this.CloseBtnBox.Location = new System.Drawing.Point(761, 5);
			// 
			// lmsFrameLabelIntervall
			// 
			this.lmsFrameLabelIntervall.Controls.AddRange(new System.Windows.Forms.Control[] {
																								  this.lmsLabelColumns,
																								  this.labelRows,
																								  this.lmsNumericUpDownColumn,
																								  this.lmsNumericUpDownRow});
			this.lmsFrameLabelIntervall.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsFrameLabelIntervall.LMSContextMenu = null;
			this.lmsFrameLabelIntervall.Location = new System.Drawing.Point(623, 70);
			this.lmsFrameLabelIntervall.Name = "lmsFrameLabelIntervall";
			this.lmsFrameLabelIntervall.Size = new System.Drawing.Size(131, 102);
			this.lmsFrameLabelIntervall.TabIndex = 11;
			this.lmsFrameLabelIntervall.Text = "Intervall";
			// 
			// lmsLabelColumns
			// 
			this.lmsLabelColumns.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.lmsLabelColumns.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.lmsLabelColumns.BorderVisible = false;
			this.lmsLabelColumns.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelColumns.LMSContextMenu = null;
			this.lmsLabelColumns.Location = new System.Drawing.Point(12, 27);
			this.lmsLabelColumns.Name = "lmsLabelColumns";
			this.lmsLabelColumns.Size = new System.Drawing.Size(51, 23);
			this.lmsLabelColumns.TabIndex = 16;
			this.lmsLabelColumns.Text = "Columns";
			this.lmsLabelColumns.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelRows
			// 
			this.labelRows.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.labelRows.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.labelRows.BorderVisible = false;
			this.labelRows.Font = new System.Drawing.Font("UniversCond", 8F);
			this.labelRows.LMSContextMenu = null;
			this.labelRows.Location = new System.Drawing.Point(12, 53);
			this.labelRows.Name = "labelRows";
			this.labelRows.Size = new System.Drawing.Size(51, 23);
			this.labelRows.TabIndex = 15;
			this.labelRows.Text = "Rows";
			this.labelRows.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lmsNumericUpDownColumn
			// 
			this.lmsNumericUpDownColumn.DecimalPlaces = 0;
			this.lmsNumericUpDownColumn.Hexadecimal = false;
			this.lmsNumericUpDownColumn.Increment = new System.Decimal(new int[] {
																					 1,
																					 0,
																					 0,
																					 0});
			this.lmsNumericUpDownColumn.InterceptArrowKeys = false;
			this.lmsNumericUpDownColumn.LMSContextMenu = null;
			this.lmsNumericUpDownColumn.Location = new System.Drawing.Point(69, 27);
			this.lmsNumericUpDownColumn.Maximum = new System.Decimal(new int[] {
																				   100,
																				   0,
																				   0,
																				   0});
			this.lmsNumericUpDownColumn.Minimum = new System.Decimal(new int[] {
																				   0,
																				   0,
																				   0,
																				   0});
			this.lmsNumericUpDownColumn.Name = "lmsNumericUpDownColumn";
			this.lmsNumericUpDownColumn.ReadOnly = false;
			this.lmsNumericUpDownColumn.Size = new System.Drawing.Size(49, 23);
			this.lmsNumericUpDownColumn.TabIndex = 2;
			this.lmsNumericUpDownColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.lmsNumericUpDownColumn.ThousandsSeparator = false;
			this.lmsNumericUpDownColumn.TotalDigits = 0;
			this.lmsNumericUpDownColumn.Value = new System.Decimal(new int[] {
																				 1,
																				 0,
																				 0,
																				 0});
			this.lmsNumericUpDownColumn.ValueWithoutEvent = new System.Decimal(new int[] {
																							 1,
																							 0,
																							 0,
																							 0});
			this.lmsNumericUpDownColumn.Click += new System.EventHandler(this.lmsNumericUpDownColumn_Click);
			// 
			// lmsNumericUpDownRow
			// 
			this.lmsNumericUpDownRow.DecimalPlaces = 0;
			this.lmsNumericUpDownRow.Hexadecimal = false;
			this.lmsNumericUpDownRow.Increment = new System.Decimal(new int[] {
																				  1,
																				  0,
																				  0,
																				  0});
			this.lmsNumericUpDownRow.InterceptArrowKeys = false;
			this.lmsNumericUpDownRow.LMSContextMenu = null;
			this.lmsNumericUpDownRow.Location = new System.Drawing.Point(69, 53);
			this.lmsNumericUpDownRow.Maximum = new System.Decimal(new int[] {
																				100,
																				0,
																				0,
																				0});
			this.lmsNumericUpDownRow.Minimum = new System.Decimal(new int[] {
																				0,
																				0,
																				0,
																				0});
			this.lmsNumericUpDownRow.Name = "lmsNumericUpDownRow";
			this.lmsNumericUpDownRow.ReadOnly = false;
			this.lmsNumericUpDownRow.Size = new System.Drawing.Size(49, 23);
			this.lmsNumericUpDownRow.TabIndex = 1;
			this.lmsNumericUpDownRow.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.lmsNumericUpDownRow.ThousandsSeparator = false;
			this.lmsNumericUpDownRow.TotalDigits = 0;
			this.lmsNumericUpDownRow.Value = new System.Decimal(new int[] {
																			  1,
																			  0,
																			  0,
																			  0});
			this.lmsNumericUpDownRow.ValueWithoutEvent = new System.Decimal(new int[] {
																						  1,
																						  0,
																						  0,
																						  0});
			this.lmsNumericUpDownRow.Click += new System.EventHandler(this.lmsNumericUpDownRow_Click);
			// 
			// lmsButtonGenerator
			// 
			this.lmsButtonGenerator.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.lmsButtonGenerator.CornerType = VelmeTro.GUI.RoundedCorner.All;
			this.lmsButtonGenerator.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.lmsButtonGenerator.FixAlignment = true;
			this.lmsButtonGenerator.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium;
			this.lmsButtonGenerator.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsButtonGenerator.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.lmsButtonGenerator.LMSContextMenu = null;
			this.lmsButtonGenerator.Location = new System.Drawing.Point(647, 209);
			this.lmsButtonGenerator.Name = "lmsButtonGenerator";
			this.lmsButtonGenerator.SecondTextLine = "";
			this.lmsButtonGenerator.Size = new System.Drawing.Size(88, 25);
			this.lmsButtonGenerator.TabIndex = 13;
			this.lmsButtonGenerator.Text = "Generator";
			this.lmsButtonGenerator.UseVisualStyleBackColor = false;
			this.lmsButtonGenerator.Valid = false;
			this.lmsButtonGenerator.Click += new System.EventHandler(this.lmsButtonGenerator_Click);
			// 
			// lmsButtonLoad
			// 
			this.lmsButtonLoad.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.lmsButtonLoad.CornerType = VelmeTro.GUI.RoundedCorner.All;
			this.lmsButtonLoad.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.lmsButtonLoad.FixAlignment = true;
			this.lmsButtonLoad.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium;
			this.lmsButtonLoad.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsButtonLoad.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.lmsButtonLoad.LMSContextMenu = null;
			this.lmsButtonLoad.Location = new System.Drawing.Point(647, 289);
			this.lmsButtonLoad.Name = "lmsButtonLoad";
			this.lmsButtonLoad.SecondTextLine = "";
			this.lmsButtonLoad.Size = new System.Drawing.Size(88, 25);
			this.lmsButtonLoad.TabIndex = 14;
			this.lmsButtonLoad.Text = "Load";
			this.lmsButtonLoad.UseVisualStyleBackColor = false;
			this.lmsButtonLoad.Valid = false;
			this.lmsButtonLoad.Click += new System.EventHandler(this.lmsButtonLoad_Click);
			// 
			// lmsButtonSave
			// 
			this.lmsButtonSave.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.lmsButtonSave.CornerType = VelmeTro.GUI.RoundedCorner.All;
			this.lmsButtonSave.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.lmsButtonSave.FixAlignment = true;
			this.lmsButtonSave.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium;
			this.lmsButtonSave.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsButtonSave.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.lmsButtonSave.LMSContextMenu = null;
			this.lmsButtonSave.Location = new System.Drawing.Point(647, 329);
			this.lmsButtonSave.Name = "lmsButtonSave";
			this.lmsButtonSave.SecondTextLine = "";
			this.lmsButtonSave.Size = new System.Drawing.Size(88, 25);
			this.lmsButtonSave.TabIndex = 15;
			this.lmsButtonSave.Text = "Save";
			this.lmsButtonSave.UseCompatibleTextRendering = true;
			this.lmsButtonSave.UseVisualStyleBackColor = false;
			this.lmsButtonSave.Valid = false;
			this.lmsButtonSave.Click += new System.EventHandler(this.lmsButtonSave_Click);
			// 
			// lmsButtonClearAll
			// 
			this.lmsButtonClearAll.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.lmsButtonClearAll.CornerType = VelmeTro.GUI.RoundedCorner.All;
			this.lmsButtonClearAll.DialogResult = System.Windows.Forms.DialogResult.Abort;
			this.lmsButtonClearAll.FixAlignment = true;
			this.lmsButtonClearAll.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium;
			this.lmsButtonClearAll.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsButtonClearAll.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.lmsButtonClearAll.LMSContextMenu = null;
			this.lmsButtonClearAll.Location = new System.Drawing.Point(647, 369);
			this.lmsButtonClearAll.Name = "lmsButtonClearAll";
			this.lmsButtonClearAll.SecondTextLine = "";
			this.lmsButtonClearAll.Size = new System.Drawing.Size(88, 25);
			this.lmsButtonClearAll.TabIndex = 16;
			this.lmsButtonClearAll.Text = "Clear All";
			this.lmsButtonClearAll.UseVisualStyleBackColor = false;
			this.lmsButtonClearAll.Valid = false;
			this.lmsButtonClearAll.Click += new System.EventHandler(this.lmsButtonClearAll_Click);
			// 
			// lmsButtonReset
			// 
			this.lmsButtonReset.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.lmsButtonReset.CornerType = VelmeTro.GUI.RoundedCorner.All;
			this.lmsButtonReset.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.lmsButtonReset.FixAlignment = true;
			this.lmsButtonReset.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium;
			this.lmsButtonReset.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsButtonReset.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.lmsButtonReset.LMSContextMenu = null;
			this.lmsButtonReset.Location = new System.Drawing.Point(647, 249);
			this.lmsButtonReset.Name = "lmsButtonReset";
			this.lmsButtonReset.SecondTextLine = "";
			this.lmsButtonReset.Size = new System.Drawing.Size(88, 25);
			this.lmsButtonReset.TabIndex = 17;
			this.lmsButtonReset.Text = "Reset";
			this.lmsButtonReset.UseVisualStyleBackColor = false;
			this.lmsButtonReset.Valid = false;
			this.lmsButtonReset.Click += new System.EventHandler(this.lmsButtonReset_Click);
			// 
			// LabelRandomOffset
			// 
			this.LabelRandomOffset.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.LabelRandomOffset.BorderVisible = false;
			this.LabelRandomOffset.Font = new System.Drawing.Font("UniversCond", 8F);
			this.LabelRandomOffset.LMSContextMenu = null;
			this.LabelRandomOffset.Location = new System.Drawing.Point(58, 41);
			this.LabelRandomOffset.Name = "LabelRandomOffset";
			this.LabelRandomOffset.Size = new System.Drawing.Size(127, 23);
			this.LabelRandomOffset.TabIndex = 18;
			this.LabelRandomOffset.Text = "First field random offset x,y:";
			// 
			// LabelRandomOffsetValues
			// 
			this.LabelRandomOffsetValues.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.LabelRandomOffsetValues.BorderVisible = false;
			this.LabelRandomOffsetValues.Font = new System.Drawing.Font("UniversCond", 8F);
			this.LabelRandomOffsetValues.LMSContextMenu = null;
			this.LabelRandomOffsetValues.Location = new System.Drawing.Point(186, 41);
			this.LabelRandomOffsetValues.Name = "LabelRandomOffsetValues";
			this.LabelRandomOffsetValues.Size = new System.Drawing.Size(176, 23);
			this.LabelRandomOffsetValues.TabIndex = 19;
			// 
			// m_tileScanGridControl1
			// 
			this.m_tileScanGridControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_tileScanGridControl1.Columns = 5;
			this.m_tileScanGridControl1.GridOffset = LASLife.Controls.ETileScanGridOffset.Origin;
			this.m_tileScanGridControl1.Location = new System.Drawing.Point(45, 67);
			this.m_tileScanGridControl1.Name = "m_tileScanGridControl1";
			this.m_tileScanGridControl1.Rows = 5;
			this.m_tileScanGridControl1.Size = new System.Drawing.Size(557, 389);
			this.m_tileScanGridControl1.TabIndex = 12;
			this.m_tileScanGridControl1.Text = "tileScanGridControl1";
			this.m_tileScanGridControl1.FlagChanged += new LASLife.Controls.TileScanGridControl.GridItemFlagChanged(this.tileScanGridControl1_FlagChanged);
			// 
			// FormUniformRandomSampling
			// 
			this.ClientSize = new System.Drawing.Size(782, 497);
			this.Controls.Add(this.LabelRandomOffsetValues);
			this.Controls.Add(this.LabelRandomOffset);
			this.Controls.Add(this.lmsButtonReset);
			this.Controls.Add(this.lmsButtonClearAll);
			this.Controls.Add(this.lmsButtonSave);
			this.Controls.Add(this.lmsButtonLoad);
			this.Controls.Add(this.lmsButtonGenerator);
			this.Controls.Add(this.m_tileScanGridControl1);
			this.Controls.Add(this.lmsFrameLabelIntervall);
			this.FontCaption = new System.Drawing.Font("UniversCond", (float) 8, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "FormUniformRandomSampling";
			this.Resizeable = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Uniform Random Sampling";
			this.Controls.SetChildIndex(this.lmsFrameLabelIntervall, 0);
			this.Controls.SetChildIndex(this.m_tileScanGridControl1, 0);
			this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
			this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
			this.Controls.SetChildIndex(this.CloseBtnBox, 0);
			this.Controls.SetChildIndex(this.lmsButtonGenerator, 0);
			this.Controls.SetChildIndex(this.lmsButtonLoad, 0);
			this.Controls.SetChildIndex(this.lmsButtonSave, 0);
			this.Controls.SetChildIndex(this.lmsButtonClearAll, 0);
			this.Controls.SetChildIndex(this.lmsButtonReset, 0);
			this.Controls.SetChildIndex(this.LabelRandomOffset, 0);
			this.Controls.SetChildIndex(this.LabelRandomOffsetValues, 0);
			((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).EndInit();
			this.lmsFrameLabelIntervall.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private ScanDependentEnabler enabler1;
		private ScanDependentEnabler enabler2;
		private ScanDependentEnabler enabler3;
		private ScanDependentEnabler enabler4;
		private ScanDependentEnabler enabler5;
		private ScanDependentEnabler enabler6;
		private ScanDependentEnabler enabler7;		
		
		#endregion

		/// <summary>
		/// Zeroes the stored random column and row values; the tile flags are left as they are.
		/// </summary>
		private void lmsButtonReset_Click(object sender, System.EventArgs e)
		{
			ServerStateNode_Root.Instance.Stage.TileScan.RandomValueCol.Set(0.0);
			ServerStateNode_Root.Instance.Stage.TileScan.RandomValueRaw.Set(0.0);
			m_Observer.Update();
		}

		private void tileScanGridControl1_FlagChanged(object source, LASLife.Controls.TileScanGridControl.GridItemFlagChangedArgs e)
		{
			// Column-major index matching the list layout; with Rows = 5, a tile at column 2, row
			// 3 gives 5 * 2 + 3 = 13. The whole list is transferred before the element index is
			// set.
			int index = m_tileScanGridControl1.Rows * e.ColumnIndex + e.RowIndex;
			TransferGridList();
			
			ServerStateNode_Root.Instance.Stage.TileScan.SetElementUniformRandomSList.Set(index);
			m_Observer.Update();
		}

		private void lmsButtonClearAll_Click(object sender, System.EventArgs e)
		{
			ClearFlagsAll();
		}

		private void lmsButtonGenerator_Click(object sender, System.EventArgs e)
		{
			// Clears the local grid first so that only the new pattern remains; Generator then
			// publishes it through TransferGridList.
			m_tileScanGridControl1.ClearAllFlags();
			Generator();
		}

		private void lmsButtonLoad_Click(object sender, System.EventArgs e)
		{
			LoadFile();
		}

		private void lmsButtonSave_Click(object sender, System.EventArgs e)
		{
			SaveFile();
		}

		private void lmsNumericUpDownColumn_Click(object sender, System.EventArgs e)
		{
			// Stores the interval in the GUI node for the next time the form opens, then publishes
			// it to the server node through UpdateInterval.
			GUISubjectNode.Instance.UniformRandomIntervalColumns.Set((int)lmsNumericUpDownColumn.Value);
			m_Observer.Update();
			UpdateInterval();
		}

		private void lmsNumericUpDownRow_Click(object sender, System.EventArgs e)
		{
			GUISubjectNode.Instance.UniformRandomIntervalRows.Set((int)lmsNumericUpDownRow.Value);
			m_Observer.Update();
			UpdateInterval();
		}

		#region weitere Methoden

		protected void UpdateControls()
		{
			// Clamps the spinner values to the current grid size and then republishes the
			// intervals.
			lmsNumericUpDownColumn.Maximum = m_tileScanGridControl1.Columns;
			lmsNumericUpDownRow.Maximum = m_tileScanGridControl1.Rows;

			lmsNumericUpDownRow.Value = lmsNumericUpDownRow.Value > lmsNumericUpDownRow.Maximum ? lmsNumericUpDownRow.Maximum : lmsNumericUpDownRow.Value;
			lmsNumericUpDownColumn.Value = lmsNumericUpDownColumn.Value > lmsNumericUpDownColumn.Maximum ? lmsNumericUpDownColumn.Maximum : lmsNumericUpDownColumn.Value;

			UpdateInterval();
		}
		
		protected void ClearFlagsAll()
		{
			m_tileScanGridControl1.ClearAllFlags();
			// Clears the local grid and signals the server through ResetElementUniformRandomSList;
			// m_GridList is not transferred here.
			ServerStateNode_Root.Instance.Stage.TileScan.ResetElementUniformRandomSList.Set(1);
			m_Observer.Update();
		}

		/// <summary>
		/// Flags every Nth row and Mth column starting at tile (0,0). For example, with 5 rows, row
		/// interval 2, 4 columns and column interval 3, it flags rows 0, 2, 4 × columns 0, 3, which
		/// is 6 tiles. The two random draws are not used for the pattern; they are only stored in
		/// RandomValueCol and RandomValueRaw.
		/// </summary>
		protected void Generator()
		{
			double randomCol = Rn.ran2();
			double randomRow = Rn.ran2();
			for (int row = 0; row < m_tileScanGridControl1.Rows; row += (int)lmsNumericUpDownRow.Value) 
				for (int col = 0; col < m_tileScanGridControl1.Columns; col += (int)lmsNumericUpDownColumn.Value)	
					m_tileScanGridControl1.SetFlag(row, col, true);

			TransferGridList();
			ServerStateNode_Root.Instance.Stage.TileScan.RandomValueCol.Set(randomCol);
			ServerStateNode_Root.Instance.Stage.TileScan.RandomValueRaw.Set(randomRow);
			m_Observer.Update();

		}

		/// <summary>
		/// Copies grid flags into m_GridList as 1 or 0, reordered by the flip states. No flip:
		/// column-major in place. X and Y flipped: the whole order is reversed. X only: columns are
		/// taken from last to first. Y only: rows within each column are taken from last to first.
		/// With 2 rows, 3 columns and only X flipped, tile (row 0, col 2) goes to index 0. If the
		/// length does not match Columns * Rows, nothing is copied, but a non-empty list is still
		/// published.
		/// </summary>
		protected void TransferGridList()
		{
			bool bXFlipState = GUISubjectNode.Instance.XaxesFlipState.Get();
			bool bYFlipState = GUISubjectNode.Instance.YaxesFlipState.Get();
			if (bXFlipState == false && bYFlipState == false && 
				m_GridList.Length == (m_tileScanGridControl1.Columns * m_tileScanGridControl1.Rows) )
			{
				int _i = 0;
				for (int _col = 0; _col < m_tileScanGridControl1.Columns; _col++)
					for (int _row = 0; _row < m_tileScanGridControl1.Rows; _row++)
					{
						bool _b = m_tileScanGridControl1.GetFlag (_row, _col);
						if (_b == true)
						{
							m_GridList.SetValue(1, _i);
						}
						else
						{
							m_GridList.SetValue(0, _i);
						}

						_i ++;
					}
			}
			if (bXFlipState == true)
			{
				if (bYFlipState == true && 
					m_GridList.Length == (m_tileScanGridControl1.Columns * m_tileScanGridControl1.Rows) )
				{
					int _i = 0;
					int _index = 0;
					// Last list index; in a 3 × 2 grid this is 5, so tile (0,0) lands at index 5
					// and the last tile at index 0.
					int all = m_tileScanGridControl1.Columns * m_tileScanGridControl1.Rows -1;
					for (int _col = 0; _col < m_tileScanGridControl1.Columns; _col++)
						for (int _row = 0; _row < m_tileScanGridControl1.Rows; _row++)
						{
							bool _b = m_tileScanGridControl1.GetFlag (_row, _col);
							_index = all - _i;
							if (_b == true)
							{
								m_GridList.SetValue(1, _index);
							}
							else
							{
								m_GridList.SetValue(0, _index);
							}

							_i ++;
						}
				}
			}
			if (bXFlipState == true && bYFlipState == false && 
				m_GridList.Length == (m_tileScanGridControl1.Columns * m_tileScanGridControl1.Rows) )
			{
				int _i = 0;
				for (int _col = m_tileScanGridControl1.Columns -1; _col >=0; _col--)
					for (int _row = 0; _row < m_tileScanGridControl1.Rows; _row++)
					{
						bool _b = m_tileScanGridControl1.GetFlag (_row, _col);
						if (_b == true)
						{
							m_GridList.SetValue(1, _i);
						}
						else
						{
							m_GridList.SetValue(0, _i);
						}

						_i ++;
					}
			}
			if (bXFlipState == false)
			{
				if (bYFlipState == true && 
					m_GridList.Length == (m_tileScanGridControl1.Columns * m_tileScanGridControl1.Rows) )
				{
					int _i = 0;
					for (int _col = 0; _col < m_tileScanGridControl1.Columns; _col ++)
						for (int _row = m_tileScanGridControl1.Rows -1; _row >=0; _row--)
						{
							bool _b = m_tileScanGridControl1.GetFlag (_row, _col);
							if (_b == true)
							{
								m_GridList.SetValue(1, _i);
							}
							else
							{
								m_GridList.SetValue(0, _i);
							}

							_i ++;
						}
				}
			}
			// An empty list is never written back to the server node.
			if (m_GridList.Length > 0)
			{
				ServerStateNode_Root.Instance.Stage.TileScan.UniformRandomSamplingList.Set(m_GridList);
				m_Observer.Update();
			}
		}

		/// <summary>
		/// The selected file is opened only to check that it can be read, then closed; the server
		/// reads it once FileNamePoints and then LoadPointsfromFile are set, in that order.
		/// </summary>
		protected void LoadFile()
		{
			Stream strm;
			OpenFileDialog loadGridDlg1 = new OpenFileDialog();

			loadGridDlg1.InitialDirectory = CommonDataStructures.AppEnvironment.GetUserDataPath();
			loadGridDlg1.Filter = "Tile scan files(*.ts & *.xml)|*.ts;*.xml";
			loadGridDlg1.FilterIndex = 1;
			loadGridDlg1.RestoreDirectory = true;
			if(loadGridDlg1.ShowDialog() == DialogResult.OK)
			{
				if((strm = loadGridDlg1.OpenFile()) != null)
				{
					try{
						ServerStateNode_Root.Instance.Stage.TileScan.FileNamePoints.Set(loadGridDlg1.FileName);
						m_Observer.Update();
						ServerStateNode_Root.Instance.Stage.TileScan.LoadPointsfromFile.Set(true);
						m_Observer.Update();
					}
					catch (Exception ex) 
					{
						// Errors from setting the nodes are traced and written to the console; the
						// stream is still closed afterwards.
						SoftwarePatterns.DebugSystem.Trace( ex.ToString() );
						Console.WriteLine("Exception :" + ex.Message);
					}	
					strm.Close();
				}
			}
		}

		/// <summary>
		/// SaveFileDialog.OpenFile creates or truncates the chosen file. The stream is closed
		/// before the server is told to write, so the file is not held open by this form.
		/// </summary>
		protected void SaveFile()
		{
			Stream strm;
			SaveFileDialog saveGridDlg1 = new SaveFileDialog();

			saveGridDlg1.InitialDirectory = CommonDataStructures.AppEnvironment.GetUserDataPath();
			saveGridDlg1.Filter = "Tile scan files(*.ts)|*.ts;";
			saveGridDlg1.FilterIndex = 1;
			saveGridDlg1.RestoreDirectory = true;
			saveGridDlg1.AddExtension = true;
			saveGridDlg1.CheckPathExists = true;
			saveGridDlg1.OverwritePrompt = true;
			saveGridDlg1.ValidateNames = true;
			if(saveGridDlg1.ShowDialog() == DialogResult.OK)
			{
				if((strm = saveGridDlg1.OpenFile()) != null)
				{
					try{
						if (saveGridDlg1.FileName != "")
						{
							// The stream is closed only inside this branch; the file name is set
							// before SavePointsToFile so the server writes to the chosen path.
							strm.Close();
							ServerStateNode_Root.Instance.Stage.TileScan.FileNamePoints.Set(saveGridDlg1.FileName);
							m_Observer.Update();
							ServerStateNode_Root.Instance.Stage.TileScan.SavePointsToFile.Set(true);
							m_Observer.Update();
						}
					}
					catch (Exception ex) 
					{
						SoftwarePatterns.DebugSystem.Trace( ex.ToString() );
						Console.WriteLine("Exception :" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Loads the stored list column-major with no flip handling; any value greater than 0
		/// counts as a flagged tile. If the length does not match Columns * Rows, the grid is left
		/// unchanged.
		/// </summary>
		protected void InitGrid()
		{
			m_GridList = ServerStateNode_Root.Instance.Stage.TileScan.UniformRandomSamplingList.Get();
			if ( m_GridList.Length == (m_tileScanGridControl1.Columns * m_tileScanGridControl1.Rows) )
			{
				int _i = 0;
				int _a = 0;
				for (int _col = 0; _col < m_tileScanGridControl1.Columns; _col ++)
					for (int _row = 0; _row < m_tileScanGridControl1.Rows; _row ++)
					{
						_a = (int) m_GridList.GetValue(_i);

						bool _b = _a > 0 ? true : false;
						m_tileScanGridControl1.SetFlag(_row, _col, _b);
						_i ++;
					}
			}
		}

		/// <summary>
		/// The inverse of TransferGridList for each flip state. With both axes flipped, walking
		/// columns and rows backwards reads the list in reverse order, which matches the reversed
		/// index used when writing.
		/// </summary>
		protected void UpdateGrid()
		{
			m_GridList = ServerStateNode_Root.Instance.Stage.TileScan.UniformRandomSamplingList.Get();
			bool bXFlipState = GUISubjectNode.Instance.XaxesFlipState.Get();
			bool bYFlipState = GUISubjectNode.Instance.YaxesFlipState.Get();
			if (bXFlipState == false && bYFlipState == false && 
				m_GridList.Length == (m_tileScanGridControl1.Columns * m_tileScanGridControl1.Rows) )
			{
				int _i = 0;
				int _val = 0;
				for (int _col = 0; _col < m_tileScanGridControl1.Columns; _col ++)
					for (int _row = 0; _row < m_tileScanGridControl1.Rows;  _row ++)
					{
						_val = (int) m_GridList.GetValue(_i);
						bool _b = _val > 0 ? true : false;
						m_tileScanGridControl1.SetFlag(_row, _col, _b);
						_i ++;
					}
			}
			if (bXFlipState == true)
			{
				if (bYFlipState == true && 
					m_GridList.Length == (m_tileScanGridControl1.Columns * m_tileScanGridControl1.Rows) )
				{
					int _i = 0;
					int _val = 0;
					for (int _col = m_tileScanGridControl1.Columns -1; _col >=0; _col --)
						for (int _row =  m_tileScanGridControl1.Rows -1; _row >= 0; _row--)
						{
							_val = (int) m_GridList.GetValue(_i);
							bool _b = _val > 0 ? true : false;
							m_tileScanGridControl1.SetFlag(_row, _col, _b);
							_i ++;
						}
				}
			}
			if (bXFlipState == true && bYFlipState == false && 
				m_GridList.Length == (m_tileScanGridControl1.Columns * m_tileScanGridControl1.Rows) )
			{
				int _i = 0;
				int _val = 0;
				for (int _col = m_tileScanGridControl1.Columns -1; _col >=0; _col--)
					for (int _row = 0; _row < m_tileScanGridControl1.Rows; _row ++)
					{
						_val = (int) m_GridList.GetValue(_i);
						bool _b = _val > 0 ? true : false;
						m_tileScanGridControl1.SetFlag(_row, _col, _b);
						_i ++;
					}
			}
			if (bXFlipState == false)
			{
				if (bYFlipState == true && 
					m_GridList.Length == (m_tileScanGridControl1.Columns * m_tileScanGridControl1.Rows) )
				{
					int _i = 0;
					int _val = 0;
					for (int _col = 0; _col < m_tileScanGridControl1.Columns; _col ++)
						for (int _row = m_tileScanGridControl1.Rows -1; _row >=0; _row--)
						{
							_val = (int) m_GridList.GetValue(_i);
							bool _b = _val > 0 ? true : false;
							m_tileScanGridControl1.SetFlag(_row, _col, _b);
							_i ++;
						}
				}
			}
		}

		/// <summary>
		/// Publishes both spinner values to the server interval nodes.
		/// </summary>
		protected void UpdateInterval()
		{
			ServerStateNode_Root.Instance.Stage.TileScan.IntervalURSCols.Set((int)lmsNumericUpDownColumn.Value);
			ServerStateNode_Root.Instance.Stage.TileScan.IntervalURSRaws.Set((int)lmsNumericUpDownRow.Value);
			m_Observer.Update();
		}
		
		/// <summary>
		/// Shows the random offsets with the X and Y image-size units and selects the grid offset
		/// mode from the zero/non-zero pattern: both zero gives 0, only the row offset non-zero
		/// gives 1, only the column offset non-zero gives 2, and both non-zero gives 3. For
		/// example, col = 0 and raw = 12.5 selects 1.
		/// </summary>
		protected void UpdateGridOffset()
		{
			double col = (double) ServerStateNode_Root.Instance.Stage.TileScan.RandomOffsetColMicrons.Get();
			double raw = (double) ServerStateNode_Root.Instance.Stage.TileScan.RandomOffsetRawMicrons.Get();
			
			ServerStateNode_AcquireImageSizeInfo sn = HWServerConnection.ServerStateNode_Root.Instance.Acquire.ImageSizeInfo;
			LMSQuantity lmsq = new LMSQuantity();
			lmsq.BaseUnit = sn.UnitImageSizeX.Get();
			lmsq.Value = col;
			string sCol = lmsq.CreateFullString(col,1);
			lmsq.BaseUnit = sn.UnitImageSizeY.Get();
			lmsq.Value = raw;
			string sRaw = lmsq.CreateFullString(raw,1);
			this.LabelRandomOffsetValues.Text = sCol + ", " + sRaw;
			// Forces an immediate repaint of the label.
			this.LabelRandomOffsetValues.Update();
			int gridOffsetvalue = 0;
			if(col==0 && raw==0)
			{
				gridOffsetvalue = 0;
			}
			else if(col==0 && raw!=0)
			{
				gridOffsetvalue = 1;
			}
			else if(col!=0 && raw==0)
			{
				gridOffsetvalue = 2;
			}
			else
			{
				gridOffsetvalue = 3;
			}

			m_tileScanGridControl1.GridOffset = (ETileScanGridOffset) gridOffsetvalue;
		}

		#endregion


	}
}
