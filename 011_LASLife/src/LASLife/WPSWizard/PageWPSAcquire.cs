/*
 * Lays out the acquisition step of the wizard and ties its Start/Stop button to the scanner state.
 * The constructor registers an observer on the scan state and places the two tab controls from the
 * page size. OnShowStep moves the shared slide editor and the shared scan buttons module onto this
 * page and syncs the button. The observer keeps the button text current. A click either stops the
 * acquisition, or calls BeforeScanStart and then starts a series through the shared scan buttons
 * subject.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.ApplicationWizard;
using VelmeTro.GUI;
using HWServerConnection;
using SoftwarePatterns;
using LASLife.TabPages;

namespace LASLife.WPSWizard
{
	/// <summary>
	/// Wizard step "Acquire": the acquisition settings on the left, the active wells of the
	/// pattern on the right, and the button that starts the acquisition of all active wells.
	/// Before the scan starts the wizard is called back (<see cref="BeforeScanStart"/>), so that the
	/// server gets the wells as they are active at that moment.
	/// </summary>
	public class PageWPSAcquire : StepPage
	{
		/// <summary>Called right before a scan starts.</summary>
		public delegate void BeforeScanStartDelegate(object sender, EventArgs e);

		/// <summary>Called right before a scan starts.</summary>
		public BeforeScanStartDelegate BeforeScanStart;

		/// <summary>
		/// Registered on the scan state only; disposed in Dispose.
		/// </summary>
		private IObserver m_Observer;
		/// <summary>
		/// Wizard data shared with the other steps; it holds the slide editor and the scan button
		/// visibility flags.
		/// </summary>
		private WPSData m_WPS;

		private RALVONOTabControl m_TabControlTools = new RALVONOTabControl();
		private TabPage m_TabPageAcquisition = new TabPage();
		private TabPageAcquisition m_TabPageAcquisitionContainer = new TabPageAcquisition(false);
		private RALVONOTabControl m_TabControlSlideEditor = new RALVONOTabControl();
		private TabPage m_TabPageSlideEditor = new TabPage();
		private LMSControlPanel m_ControlPanelSlideEditor = new LMSControlPanel();
		private LMSStateInfoControl m_ButtonAcquire = new LMSStateInfoControl();

		internal PageWPSAcquire(WPSData WPSData)
		{
			m_WPS = WPSData;

			m_Observer = SubjectManager.CreateObserver("PageWPSAcquire");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(ServerStateNode_Root.Instance.Acquire.ScanState);

			// Positions below are computed from the page size at construction; the anchors keep
			// them in place as the page resizes.
			this.SuspendLayout();
			InitializeComponent();
			InitTabControlTools();
			InitTabControlSlideEditor();
			this.ResumeLayout();
		}

		protected override void SetBasicScreenLayout()
		{
			//remove ApplicationWizard page 1 darker background area (ControlMain)
			if (this.Controls.Contains(this.panel1))
				this.Controls.Remove(panel1);
		}

		/// <summary>
		/// SetChildIndex 0 brings a control to the front, so the description, set last, ends up
		/// frontmost and the title just behind it.
		/// </summary>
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
			// A 330 px wide column at (8, 62) whose height leaves the top 62 px and the bottom 80
			// px free: a 600 px page gives 458 px.
			this.AddControl(this, m_TabControlTools, 8, 62, 330, this.Height - 80 - 62);

			m_TabPageAcquisition.Text = "Acquisition";
			m_TabControlTools.Controls.Add(m_TabPageAcquisition);
			m_TabPageAcquisitionContainer.Dock = DockStyle.Fill;
			m_TabPageAcquisition.Controls.Add(m_TabPageAcquisitionContainer);
		}

		private void InitTabControlSlideEditor()
		{
			m_TabControlSlideEditor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			// Starts 8 px right of the tools tab and ends 8 px before the page's right edge,
			// because the width subtracts the tools' right edge plus 16.
			this.AddControl(this, m_TabControlSlideEditor, m_TabControlTools.Right + 8, 62, this.Width - m_TabControlTools.Right - 16, this.Height - 80 - 62);

			m_TabPageSlideEditor.Text = "Matrix";
			m_TabControlSlideEditor.Controls.Add(m_TabPageSlideEditor);

			m_ControlPanelSlideEditor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_ControlPanelSlideEditor.Text = "Matrix Definition";
			m_ControlPanelSlideEditor.LinkHelp("DLG_wpa_acquire_matrix_definition.html");
			AddControl(this.m_TabPageSlideEditor, this.m_ControlPanelSlideEditor, 8, 8,
				m_TabPageSlideEditor.Width - 16, m_TabPageSlideEditor.Height - 16);

			m_ButtonAcquire.Text = "Start";
			m_ButtonAcquire.FixSize = StateInfoSize.Large;
			m_ButtonAcquire.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			m_ButtonAcquire.Click += new EventHandler(ButtonAcquire_Click);
			// Sits in the bottom 80 px strip, 8 px below its top and 16 px from the right edge.
			this.AddControl(this, m_ButtonAcquire, this.Width - m_ButtonAcquire.Width - 16, this.Height - 80 + 8, m_ButtonAcquire.Width, m_ButtonAcquire.Height);
		}

		/// <summary>
		/// The series is started only here, so the server always gets the active wells first.
		/// </summary>
		private void InitModuleScanButtons()
		{
			m_WPS.ScanButtonsDisableAndHide.StartSeries.Hide = true;
			m_WPS.ScanButtonsDisableAndHide.SingleCapture.Hide = true;
			m_WPS.ScanButtonsDisableAndHide.Capture.Hide = true;
			// Pause stays visible while the other listed buttons are hidden.
			m_WPS.ScanButtonsDisableAndHide.Pause.Hide = false;
			m_WPS.ScanButtonsDisableAndHide.BestFocus.Hide = true;
			LASLife.Modules.ModuleScanButtons.Instance.IsAtlLiveClockVisible = true;
			LASLife.Modules.ModuleScanButtons.Instance.BackColor = this.BackColor;
			LASLife.Modules.ModuleScanButtons.Instance.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			// The module is a single shared instance re-parented here on every show. Its width
			// leaves the acquire button's width plus 32 px free.
			LASLife.Modules.ModuleScanButtons.Instance.Size = new Size(this.Width - m_ButtonAcquire.Width - 32, 80);
			LASLife.Modules.ModuleScanButtons.Instance.Location = new Point(0, this.Height - 80);
			LASLife.Modules.ModuleScanButtons.Instance.Parent = this;
			LASLife.Modules.ModuleScanButtons.Instance.BringToFront();
			// Brought to front after the module, so the button stays above it wherever they
			// overlap.
			m_ButtonAcquire.BringToFront();
		}

		public override void OnShowStep()
		{
			base.OnShowStep();
			m_WPS.CalculateDisabledMargins();
			// The slide editor is shared by the steps: it moves to the step shown.
			m_WPS.SlideEditor.Parent = this.m_ControlPanelSlideEditor;
			// Single selection, and the selection left by another step is cleared on each show.
			m_WPS.SlideEditor.MultiSelect = false;
			m_WPS.SlideEditor.ClearSelection();
			m_WPS.SlideEditor.Left = 8;
			m_WPS.SlideEditor.Width = m_ControlPanelSlideEditor.Width - 16;
			m_WPS.SlideEditor.Top = 35;
			// The editor fills the panel below a 35 px header with 8 px free at the bottom: a 400
			// px panel gives 357 px.
			m_WPS.SlideEditor.Height = m_ControlPanelSlideEditor.Height - 8 - m_WPS.SlideEditor.Top;
			InitModuleScanButtons();
			// Syncs the button with the scan state as it is when the step is shown.
			UpdateButton();
		}

		private void OnUpdateObserver(object sender, EventArgs e)
		{
			if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.ScanState))
			{
				UpdateButton();
			}
		}

		/// <summary>
		/// The button starts while the scanner is idle and stops otherwise.
		/// </summary>
		private void UpdateButton()
		{
			bool idle = ServerStateNode_Root.Instance.Acquire.ScanState.Value == (int)BRABETIX.EScanState.eScanIdle;
			// Every state other than idle shows Stop with the button checked.
			m_ButtonAcquire.Checked = !idle;
			m_ButtonAcquire.Text = idle ? "Start" : "Stop";
		}

		private void ButtonAcquire_Click(object sender, EventArgs e)
		{
			// The scan state is read again at click time; the button text is not used.
			if (ServerStateNode_Root.Instance.Acquire.ScanState.Value != (int)BRABETIX.EScanState.eScanIdle)
			{
				new Command_StopAcquiring().Do();
				return;
			}
			if (BeforeScanStart != null)
			{
				// Runs synchronously before the start, so handlers can hand the active wells over
				// first; if one throws, the series does not start.
				BeforeScanStart(this, e);
			}
			// Starts the same way the hidden Start Series button of the scan buttons module does.
			GUISubject.SubjectNodes.CurrentScanButtonsSubjectNode.Instance.StartSeries.OnClick();
		}

		protected override void Dispose(bool disposing)
		{
			if (m_Observer != null)
			{
				m_Observer.Dispose();
				m_Observer = null;
			}
			// Dropping the delegate releases the handlers the page was holding.
			BeforeScanStart = null;
			base.Dispose(disposing);
		}
	}
}
