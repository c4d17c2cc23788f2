/*
 * Runs the alignment step of a well plate wizard. The user reads the stage position at four corner
 * elements of the slide matrix, in the order top-left, top-right, bottom-left, bottom-right, and
 * each reading is sent to the server with its corner index. WPSData holds the state the steps
 * share: the slide editor, the count of corners read and the chosen Z-drive mode.
 * ButtonReadPos_Click moves through the corners; for each one it checks the selection, records the
 * position, then preselects the next corner and asks the stage to move there. An observer on the
 * server flag CanMoveToNextPosition resets the alignment when the flag turns false. OnShowStep
 * reattaches the shared editor and scan buttons each time the step is shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VelmeTro.ApplicationWizard;
using VelmeTro.GUI;
using HWServerConnection;
using BRABETIX;
using SoftwarePatterns;
using System.Drawing;
using System.Xml.Serialization;
using LASLife.Viewer;
using ImageProcessing;
using GUISubject;
using GUILogic;
using LASLife.TabPages;
using Microsoft.Win32;

namespace LASLife.WPSWizard
{
	public class PageWPSAlign : StepPage
	{
		/// <summary>
		/// Width of each of the two alignment buttons, which sit side by side at x 5 and x 153 in a
		/// 306 wide panel.
		/// </summary>
		private const int ButtonWidth = 140;

		private IObserver m_Observer;

		private WPSData m_WPS;
		/// <summary>
		/// Z and wide-Z readings taken at the last accepted corner; ValidZDrivesUse compares the
		/// current readings against these to see which drive was moved.
		/// </summary>
		private double m_PrevPositionZ;
		private double m_PrevPositionZWide;
		/// <summary>
		/// These flags persist across corners 1 to 3 and are cleared only when the first corner is
		/// read, so moving Z before one corner and wide-Z before a later one still counts as using
		/// both drives.
		/// </summary>
		private bool m_PositionZChanged;
		private bool m_PositionZWideChanged;

		private RALVONOTabControl m_TabControlTools = new RALVONOTabControl();
		private TabPage m_TabPageAlign = new TabPage();
		private LMSControlPanel m_ControlPanelAlign = new LMSControlPanel();
		private LMSButton m_ButtonReadPos = new LMSButton();
		private LMSButton m_ButtonReset = new LMSButton();
		private TabPage m_TabPageAcquisition = new TabPage();
		private RALVONOControlPanelContainer m_TabPageAcquisitionContainer = new RALVONOControlPanelContainer();
		private RALVONOTabControl m_TabControlSlideEditor = new RALVONOTabControl();
		private TabPage m_TabPageSlideEditor = new TabPage();
		private LMSControlPanel m_ControlPanelSlideEditor = new LMSControlPanel();
		private Panel m_PanelBeamPath = new System.Windows.Forms.Panel();
		private TabControlBeamPath m_TabControlBeamPath = new LASLife.TabPages.TabControlBeamPath(false);


		internal PageWPSAlign(WPSData WPSData)
		{
			m_WPS = WPSData;
			// The handler is removed again in Dispose, because the slide editor belongs to WPSData
			// and outlives this page.
			m_WPS.SlideEditor.MatrixElementClick += new SlideEditor.MatrixElementClickDelegate(SlideEditor_MatrixElementClick);

			m_Observer = SubjectManager.CreateObserver("PageWPSAlign");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			// Only CanMoveToNextPosition is watched; OnUpdateObserver resets the alignment when it
			// turns false.
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.WellPlateScreening.CanMoveToNextPosition);

			// The Init methods run in this order because the editor and beam path controls are
			// placed relative to m_TabControlTools.Right, which is set in InitTabControlTools.
			this.SuspendLayout();
			InitializeComponent();
			InitTabControlTools();
			InitTabControlSlideEditorBeamPath();
			InitModuleScanButtons();
			this.ResumeLayout();
		}

		protected override void SetBasicScreenLayout()
		{
			//remove ApplicationWizard page 1 darker background area (ControlMain)
			if (this.Controls.Contains(this.panel1))
				this.Controls.Remove(panel1);
		}

		private void InitTabControlTools()
		{
			m_TabControlTools.SelectedIndexChanged += new EventHandler(m_TabControlTools_SelectedIndexChanged);
			m_TabControlTools.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			// The tool tabs run from y 62 down to 80 pixels above the bottom, leaving that strip
			// for the scan buttons placed in InitModuleScanButtons. For a height of 700 the tabs
			// are 558 high and end at 620, where the buttons begin.
			this.AddControl(this, m_TabControlTools, 8, 62, 330, this.Height - 80 - 62);

			m_TabPageAlign.Text = "Align";
			m_TabControlTools.Controls.Add(m_TabPageAlign);

			m_TabPageAcquisition.Text = "Acquisition";
			m_TabControlTools.Controls.Add(m_TabPageAcquisition);

			m_ControlPanelAlign.Text = "Pattern Settings";
			m_ControlPanelAlign.LinkHelp("DLG_wpa_align_pattern_settings.html");
			AddControl(this.m_TabPageAlign, this.m_ControlPanelAlign, 8, 8, 306, 0);

			m_ButtonReadPos.Text = "Read Position";
			m_ButtonReadPos.Click += new EventHandler(ButtonReadPos_Click);
			this.AddControl(this.m_ControlPanelAlign, this.m_ButtonReadPos, 5, 35, ButtonWidth, 20);

			m_ButtonReset.Text = "Reset Alignment";
			m_ButtonReset.Click += new EventHandler(ButtonReset_Click);
			this.AddControl(this.m_ControlPanelAlign, this.m_ButtonReset, 153, 35, ButtonWidth, 20);

			// Sizes the panel to just below the buttons: 35 + 20 + 7 gives 62.
			m_ControlPanelAlign.Height = m_ButtonReadPos.Bottom + 7;
			// The acquisition tab depends on the data source type. Camera sources get the
			// widefield page.
			if (ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType.Value == (uint)EDataSource.eDataSourceCamera)
			{
				m_TabPageAcquisitionContainer = new TabPageAcquisitionWF();
			}
			else
			{
				m_TabPageAcquisitionContainer = new TabPageAcquisition(false);
			}
			m_TabPageAcquisitionContainer.Dock = DockStyle.Fill;
			m_TabPageAcquisition.Controls.Add(m_TabPageAcquisitionContainer);
		}

		private void InitTabControlSlideEditorBeamPath()
		{
			m_TabControlSlideEditor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.AddControl(this, m_TabControlSlideEditor, m_TabControlTools.Right + 8, 62, this.Width - m_TabControlTools.Right - 16, this.Height - 80 - 62);

			m_TabPageSlideEditor.Text = "Matrix";
			m_TabControlSlideEditor.Controls.Add(m_TabPageSlideEditor);

			m_ControlPanelSlideEditor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_ControlPanelSlideEditor.Text = "Matrix Definition";
			m_ControlPanelSlideEditor.LinkHelp("DLG_wpa_align_matrix_definition.html");
			AddControl(this.m_TabPageSlideEditor, this.m_ControlPanelSlideEditor, 8, 8,
				m_TabPageSlideEditor.Width - 16, m_TabPageSlideEditor.Height - 16);
			AddControl(this.m_TabPageSlideEditor, this.m_WPS.SlideEditor, 8, 62,
				m_TabPageSlideEditor.Width - 16, this.m_ControlPanelSlideEditor.Height - 16);

			m_PanelBeamPath.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			// The beam path panel covers the same horizontal span as the matrix tab control,
			// starting 12 pixels higher. m_TabControlTools_SelectedIndexChanged shows only one of
			// the two at a time.
			this.AddControl(this, m_PanelBeamPath, m_TabControlTools.Right, 50, this.Width - m_TabControlTools.Right, this.Height - 80 - 62 + 20);
			m_TabControlBeamPath.Dock = DockStyle.Fill;
			m_TabControlBeamPath.Visible = false;
			m_PanelBeamPath.Controls.Add(m_TabControlBeamPath);
		}

		private void InitModuleScanButtons()
		{
			// Hides the capture and series buttons, so only the remaining scan buttons can be used
			// during alignment.
			m_WPS.ScanButtonsDisableAndHide.StartSeries.Hide = true;
			m_WPS.ScanButtonsDisableAndHide.SingleCapture.Hide = true;
			m_WPS.ScanButtonsDisableAndHide.Capture.Hide = true;
			m_WPS.ScanButtonsDisableAndHide.Pause.Hide = true;
			m_WPS.ScanButtonsDisableAndHide.BestFocus.Hide = true;
			LASLife.Modules.ModuleScanButtons.Instance.IsAtlLiveClockVisible = false;
			LASLife.Modules.ModuleScanButtons.Instance.BackColor = this.BackColor;
			LASLife.Modules.ModuleScanButtons.Instance.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			LASLife.Modules.ModuleScanButtons.Instance.Size = new Size(this.Width, 80);
			LASLife.Modules.ModuleScanButtons.Instance.Location = new Point(0, this.Height - 80);
			// ModuleScanButtons is a single shared instance; setting Parent moves it onto this
			// page. OnShowStep calls this method again so the buttons return here whenever the
			// step is shown.
			LASLife.Modules.ModuleScanButtons.Instance.Parent = this;
			LASLife.Modules.ModuleScanButtons.Instance.BringToFront();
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

		/// <summary>
		/// The clicked element is ignored; the move uses the editor's current selection. The stage
		/// moves only when the editor is hosted on this page, at least one corner has been read and
		/// the server allows a move. As a result, clicking before the first corner is read only
		/// selects an element.
		/// </summary>
		private void SlideEditor_MatrixElementClick(MatrixElement me)
		{
			if (this.m_WPS.SlideEditor.Parent == this.m_ControlPanelSlideEditor
				&& this.m_WPS.CornersRead > 0
				&& ServerStateNode_Root.Instance.Acquire.WellPlateScreening.CanMoveToNextPosition.Value)
			{
				SlideEditor.ElementPosition ep = new SlideEditor.ElementPosition();
				m_WPS.SlideEditor.SelectedMatrixElement(ep);

				new Command_ATL_WellPlateScreening_MoveToElement()
				{
					MatrixRow = ep.MatrixRow,
					MatrixCol = ep.MatrixCol,
					ElementRow = ep.Row,
					ElementCol = ep.Col
				}.Do();
			}
		}


		private void m_TabControlTools_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Tab 0 is Align, which shows the matrix, and tab 1 is Acquisition, which shows the
			// beam path.
			if (m_TabControlTools.SelectedIndex == 0)
			{
				m_TabControlSlideEditor.Visible = true;
				m_TabControlBeamPath.Visible = false;
			}
			if (m_TabControlTools.SelectedIndex == 1)
			{
				m_TabControlBeamPath.Visible = true;
				m_TabControlSlideEditor.Visible = false;
			}
		}

		private void Reset()
		{
			//clear
			m_WPS.SlideEditor.UnmarkAll();
			m_WPS.SlideEditor.ClearSelection();
			MatrixElement[,] el = m_WPS.SlideEditor.Matrices[0, 0].Elements;
			// Converts a plate-wide element index into a matrix index and an element index inside
			// that matrix, using the size of matrix [0,0] for every matrix. With 8 element rows
			// per matrix, FirstActiveRow 10 gives matrix row 1 and element row 2.
			m_WPS.SlideEditor.Matrices[m_WPS.FirstActiveRow / el.GetLength(0), m_WPS.FirstActiveCol / el.GetLength(1)].Elements[m_WPS.FirstActiveRow % el.GetLength(0), m_WPS.FirstActiveCol % el.GetLength(1)].Selected = true;
			m_WPS.SlideEditor.Draw();
			// This runs while CornersRead still holds its old value, so the stage returns to the
			// first active element only if at least one corner had been read. Zeroing the count
			// first would block the move.
			SlideEditor_MatrixElementClick(m_WPS.SlideEditor.Matrices[0, 0].Elements[0, 0]);

			m_ButtonReadPos.Enabled = true;
			m_WPS.CornersRead = 0;
			m_WPS.AlignZUseMode = EZUseMode.eUseNothing;
		}

		private void ButtonReset_Click(object sender, EventArgs e)
		{
			Reset();
		}

		private void SelectedMatrixElementReadPosition()
		{
			Command_ATL_WellPlateScreening_SetCurrentXYZPos commandSetCurrentXYZPos = new Command_ATL_WellPlateScreening_SetCurrentXYZPos();

			SlideEditor.ElementPosition ep = new SlideEditor.ElementPosition();
			// SelectedMatrixElement fills ep with the matrix and element coordinates of the
			// selection. The element is marked and then deselected, so HorizontalLineDefined can
			// find it later and the next corner can be selected.
			MatrixElement me = m_WPS.SlideEditor.SelectedMatrixElement(ep);
			me.Marked = true;
			me.Selected = false;
			// The current count, taken before the increment, is the corner index 0 to 3 sent to
			// the server.
			commandSetCurrentXYZPos.MeasuredElementPosIndex = m_WPS.CornersRead;
			commandSetCurrentXYZPos.AlignZUseMode = (int)m_WPS.AlignZUseMode;
			commandSetCurrentXYZPos.MatrixRow = ep.MatrixRow;
			commandSetCurrentXYZPos.MatrixCol = ep.MatrixCol;
			commandSetCurrentXYZPos.ElementRow = ep.Row;
			commandSetCurrentXYZPos.ElementCol = ep.Col;
			commandSetCurrentXYZPos.Do();
			m_WPS.CornersRead++;
		}

		/// <summary>
		/// Finds the first marked element, scanning matrix rows, then matrix columns, then element
		/// rows, then element columns. It returns true when the current selection lies in the same
		/// matrix row and element row as that element, and false when nothing is marked.
		/// </summary>
		private bool HorizontalLineDefined()
		{
			int im;
			int mrow = 0;
			Matrix[,] mxs = m_WPS.SlideEditor.Matrices;
			for (im = 0; im < mxs.GetLength(0); im++)
			{
				for (int imx = 0; imx < mxs.GetLength(1); imx++)
				{
					mrow = 0;
					for (; mrow < mxs[im, imx].Elements.GetLength(0); mrow++)
					{
						for (int i = 0; i < mxs[im, imx].Elements.GetLength(1); i++)
						{
							if (mxs[im, imx].Elements[mrow, i].Marked)
							{
								SlideEditor.ElementPosition ep = new SlideEditor.ElementPosition();
								m_WPS.SlideEditor.SelectedMatrixElement(ep);
								return im == ep.MatrixRow && mrow == ep.Row;
							}
						}
					}
				}
			}
			return false;
		}

		private bool ValidZDrivesUse()
		{
			// In wide-Z mode the check passes at once, and the stored readings and flags are not
			// updated.
			if (ServerStateNode_Root.Instance.Acquire.ZPositionMode.Value == (int)EZUseMode.eUseZWide)
			{
				m_WPS.AlignZUseMode = EZUseMode.eUseZWide;
				return true;
			}
			// Readings are compared for exact equality, so any change since the last accepted
			// corner counts as use of that drive.
			if (ServerStateNode_Root.Instance.Acquire.ZPosition.Value != m_PrevPositionZ)
			{
				m_PositionZChanged = true;
				m_WPS.AlignZUseMode = (EZUseMode)ServerStateNode_Root.Instance.Acquire.ZPositionMode.Value;
			}
			if (ServerStateNode_Root.Instance.Acquire.ZWidePosition.Value != m_PrevPositionZWide)
			{
				m_PositionZWideChanged = true;
				m_WPS.AlignZUseMode = EZUseMode.eUseZWide;
			}
			// When both drives have been moved, the whole alignment is cleared and the user must
			// start again from the first corner.
			if (m_PositionZChanged && m_PositionZWideChanged)
			{
				RALVONOMessageBox.Show("Using both z-drives is not allowed while measuring the alignment of the slide. Please repeat the measurement starting with the first element.", "Well Plate Acquisition");
				Reset();
				return false;
			}
			m_PrevPositionZ = ServerStateNode_Root.Instance.Acquire.ZPosition.Value;
			m_PrevPositionZWide = ServerStateNode_Root.Instance.Acquire.ZWidePosition.Value;
			return true;
		}

		/// <summary>
		/// Returns true, after telling the user, if any active element other than the selected one
		/// lies in the given inclusive row and column range of mx. The range is the area between
		/// the selection and that matrix's outer corner, so a valid corner has no active elements
		/// beyond it.
		/// </summary>
		private bool InvalidCornerPosition(Matrix mx, SlideEditor.ElementPosition ep, int iFirstRow, int iLastRow, int iFirstCol, int iLastCol)
		{
			for (int ir = iFirstRow; ir <= iLastRow; ir++)
			{
				for (int ic = iFirstCol; ic <= iLastCol; ic++)
				{
					if (mx.Elements[ir, ic].Active)
					{
						if (ir != ep.Row || ic != ep.Col)
						{
							RALVONOMessageBox.Show("The corners for the alignment must enclose all active elements.", "Well Plate Acquisition");
							return true;
						}
					}
				}
			}
			return false;
		}

		private void ButtonReadPos_Click(object sender, EventArgs e)
		{
			SlideEditor.ElementPosition ep = new SlideEditor.ElementPosition();
			Matrix mx;
			MatrixElement me;
			// CornersRead picks the corner to read next: 0 top-left, 1 top-right, 2 bottom-left, 3
			// bottom-right. Each case checks the selection and records it, then selects the next
			// corner from the first and last active row and column, and requests a move to it.
			switch (m_WPS.CornersRead)
			{
				case 0:
					{
						m_WPS.SlideEditor.SelectedMatrixElement(ep);
						// For the first corner, the area checked runs from the origin of matrix
						// [0,0] to the selected element.
						if (InvalidCornerPosition(m_WPS.SlideEditor.Matrices[0, 0], ep, 0, ep.Row, 0, ep.Col)) return;
						SelectedMatrixElementReadPosition();
                        // Sets the Z baselines and clears both flags here, so drive changes are
                        // tracked from the first corner onward.
                        m_PrevPositionZ = ServerStateNode_Root.Instance.Acquire.ZPosition.Value;
                        m_PrevPositionZWide = ServerStateNode_Root.Instance.Acquire.ZWidePosition.Value;
						m_PositionZChanged = false;
                        m_PositionZWideChanged = false;
						mx = m_WPS.SlideEditor.Matrices[ep.MatrixRow, m_WPS.SlideEditor.Matrices.GetUpperBound(1) - ep.MatrixCol];
						MatrixElement[,] el = m_WPS.SlideEditor.Matrices[0, 0].Elements;
						me = m_WPS.SlideEditor.Matrices[m_WPS.FirstActiveRow / el.GetLength(0), m_WPS.LastActiveCol / el.GetLength(1)].Elements[m_WPS.FirstActiveRow % el.GetLength(0), m_WPS.LastActiveCol % el.GetLength(1)];
						// The next corner is selected only when the server allows a move. In both
						// cases the click handler is called, and it checks the same condition
						// again before moving.
						if (ServerStateNode_Root.Instance.Acquire.WellPlateScreening.CanMoveToNextPosition.Value)
						{
							me.Selected = true;
						}
						SlideEditor_MatrixElementClick(me);
					}
					break;
				case 1:
					m_WPS.SlideEditor.SelectedMatrixElement(ep);
					mx = m_WPS.SlideEditor.Matrices[0, m_WPS.SlideEditor.Matrices.GetUpperBound(1)];
					if (InvalidCornerPosition(mx, ep, 0, ep.Row, ep.Col, mx.Elements.GetUpperBound(1))) return;
					// The top-right corner must share its matrix row and element row with the
					// first marked corner.
					if (!HorizontalLineDefined())
					{
						RALVONOMessageBox.Show("The second element to be measured must be in the same row as the first measured element.", "Well Plate Acquisition");
						return;
					}
					else 
						if (ValidZDrivesUse())
						{
							SelectedMatrixElementReadPosition();
							mx = m_WPS.SlideEditor.Matrices[m_WPS.SlideEditor.Matrices.GetUpperBound(0) - ep.MatrixRow, m_WPS.SlideEditor.Matrices.GetUpperBound(1) - ep.MatrixCol];
							MatrixElement[,] el = m_WPS.SlideEditor.Matrices[0, 0].Elements;
							me = m_WPS.SlideEditor.Matrices[m_WPS.LastActiveRow / el.GetLength(0), m_WPS.FirstActiveCol / el.GetLength(1)].Elements[m_WPS.LastActiveRow % el.GetLength(0), m_WPS.FirstActiveCol % el.GetLength(1)];
							me.Selected = true;

							SlideEditor_MatrixElementClick(me);
						}
					break;
				case 2:
					m_WPS.SlideEditor.SelectedMatrixElement(ep);
					mx = m_WPS.SlideEditor.Matrices[m_WPS.SlideEditor.Matrices.GetUpperBound(0), 0];
					if (InvalidCornerPosition(mx, ep, ep.Row, mx.Elements.GetUpperBound(0), 0, ep.Col)) return;
					else
						if (ValidZDrivesUse())
						{
							SelectedMatrixElementReadPosition();
							mx = m_WPS.SlideEditor.Matrices[ep.MatrixRow, m_WPS.SlideEditor.Matrices.GetUpperBound(1) - ep.MatrixCol];
							MatrixElement[,] el = m_WPS.SlideEditor.Matrices[0, 0].Elements;
							me = m_WPS.SlideEditor.Matrices[m_WPS.LastActiveRow / el.GetLength(0), m_WPS.LastActiveCol / el.GetLength(1)].Elements[m_WPS.LastActiveRow % el.GetLength(0), m_WPS.LastActiveCol % el.GetLength(1)];
							me.Selected = true;

							SlideEditor_MatrixElementClick(me);
						}
					break;
				case 3:
					m_WPS.SlideEditor.SelectedMatrixElement(ep);
					mx = m_WPS.SlideEditor.Matrices[m_WPS.SlideEditor.Matrices.GetUpperBound(0), m_WPS.SlideEditor.Matrices.GetUpperBound(1)];
					if (InvalidCornerPosition(mx, ep, ep.Row, mx.Elements.GetUpperBound(0), ep.Col, mx.Elements.GetUpperBound(1))) return;
					else
						if (ValidZDrivesUse())
						{
							SelectedMatrixElementReadPosition();
							// After the fourth reading the button is disabled; Reset enables it
							// again.
							RALVONOMessageBox.Show("Alignment completed", "Well Plate Acquisition");
							m_ButtonReadPos.Enabled = false;
						}
					break;
			}
			// Redraws after every click, including rejected ones, so the marks and the selection
			// shown match the current state.
			m_WPS.SlideEditor.Draw();
		}

		/// <summary>
		/// Returns the first selected element in the same scan order as HorizontalLineDefined, or
		/// null if nothing is selected.
		/// </summary>
		private MatrixElement SelectedMatrixElement
		{
			get
			{
				for (int i = 0; i < m_WPS.SlideEditor.Matrices.GetLength(0); i++)
				{
					for (int j = 0; j < m_WPS.SlideEditor.Matrices.GetLength(1); j++)
					{
						Matrix mx = m_WPS.SlideEditor.Matrices[i, j];
						for (int k = 0; k < mx.Elements.GetLength(0); k++)
						{
							for (int l = 0; l < mx.Elements.GetLength(1); l++)
							{
								if (mx.Elements[k, l].Selected)
									return mx.Elements[k, l];
							}
						}
					}
				}
				return null;
			}
		}

		private void OnUpdateObserver(object sender, EventArgs e)
		{
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.WellPlateScreening.CanMoveToNextPosition))
			{
				if (!ServerStateNode_Root.Instance.Acquire.WellPlateScreening.CanMoveToNextPosition.Value)
				{
					Reset();
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (m_WPS != null)
			{
				// A new delegate for the same method and target equals the one added in the
				// constructor, so this removes that handler.
				m_WPS.SlideEditor.MatrixElementClick -= new SlideEditor.MatrixElementClickDelegate(SlideEditor_MatrixElementClick);
				m_WPS = null;
			}
			if (m_Observer != null)
			{
				m_Observer.Dispose();
				m_Observer = null;
			}
			base.Dispose(disposing);
		}

		public override void OnShowStep()
		{
			base.OnShowStep();
			// CalculateDisabledMargins is called before the selection step below, which reads
			// FirstActiveRow and FirstActiveCol.
			m_WPS.CalculateDisabledMargins();
			// Hosting the shared editor in this panel is what enables moves in
			// SlideEditor_MatrixElementClick.
			m_WPS.SlideEditor.Parent = this.m_ControlPanelSlideEditor;
			m_WPS.SlideEditor.MultiSelect = false;
			// The first active element is preselected only when no corner has been read, so
			// returning to this step part-way keeps the pending corner.
			if (m_WPS.CornersRead == 0)
			{
				m_WPS.SlideEditor.ClearSelection();
				MatrixElement[,] el = m_WPS.SlideEditor.Matrices[0, 0].Elements;
				m_WPS.SlideEditor.Matrices[m_WPS.FirstActiveRow / el.GetLength(0), m_WPS.FirstActiveCol / el.GetLength(1)].Elements[m_WPS.FirstActiveRow % el.GetLength(0), m_WPS.FirstActiveCol % el.GetLength(1)].Selected = true;
			}
			m_WPS.SlideEditor.Left = 8;
			m_WPS.SlideEditor.Width = m_ControlPanelSlideEditor.Width - 16;
			m_WPS.SlideEditor.Top = 35;
			m_WPS.SlideEditor.Height = m_ControlPanelSlideEditor.Height - 8 - m_WPS.SlideEditor.Top;
			InitModuleScanButtons();
		}
	}
}
