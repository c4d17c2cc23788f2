/*
 * Builds the matrix screener's start page as one tab with four groups. It shows a button per
 * licensed application, and the export folder with delete-after-export and exporter-module
 * controls. It also holds a property grid with the settings of the chosen system number, and a
 * label with the CAM server address. User changes go out through ActionEvent as MatrixActionArgs,
 * while the host pushes state back in through properties such as EnableDeletingImages,
 * DataExporterLoaded and the CAM address. Choosing an application records it, highlights its
 * button and raises ButtonApplicationSelectClick; reading the choice back maps it through m_Panels
 * to the panel it opens.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FSGUILibrary.ScanningTemplate;
using FSMxGUILibrary.Common.Enumerations;

namespace FSMxGUILibrary.IntroPage
{
	/// <summary>
	/// Intro page of the matrix screener: the licensed applications to choose from, the data export
	/// (folder, deleting exported images, exporter module), the settings of the microscope system
	/// and the address of the remote (CAM) server.
	/// </summary>
	public class MatrixIntro1 : UserControl
	{
		#region Delegates and events
		/// <summary>Handler of the button events.</summary>
		public delegate void EventHandler(object sender, System.EventArgs e);
		/// <summary>Handler of the actions of the page.</summary>
		public delegate void ActionEventHandler(object sender, MatrixActionArgs e);

		public event ActionEventHandler ActionEvent;
		/// <summary>An application was chosen.</summary>
		public event EventHandler ButtonApplicationSelectClick;
		#endregion

		#region Members
		/// <summary>
		/// The panel each licensed application opens.
		/// </summary>
		private static readonly Dictionary<EMatrixApp, EMatrixApp> m_Panels = new Dictionary<EMatrixApp, EMatrixApp>
		{
			{ EMatrixApp.eFabaz, EMatrixApp.MatrixApplication0 },
			{ EMatrixApp.eHEK, EMatrixApp.MatrixApplication1 },
			{ EMatrixApp.eCell, EMatrixApp.MatrixApplication2 },
			{ EMatrixApp.eTransfection, EMatrixApp.MatrixApplication3 },
			{ EMatrixApp.eDecay, EMatrixApp.MatrixApplication4 },
			{ EMatrixApp.eBEST, EMatrixApp.MosaicApplication0 },
			{ EMatrixApp.eRapidFRET, EMatrixApp.MosaicApplication1 },
			{ EMatrixApp.eTurboFRET, EMatrixApp.MosaicApplication2 },
			{ EMatrixApp.ePolTracker, EMatrixApp.MosaicApplication3 },
			{ EMatrixApp.eTIRFMosaicBulk, EMatrixApp.MosaicApplication4 },
			{ EMatrixApp.eTIRFMosaicFine, EMatrixApp.MosaicApplication4 }
		};

		/// <summary>The exporter module button; its second line shows the module's state.</summary>
		public readonly FSGUILibrary.Button.Button btnEnableDataExporterModul = new FSGUILibrary.Button.Button();
		/// <summary>Id of the microscope system.</summary>
		public readonly NumericUpDown SystemID = new NumericUpDown();

		private readonly TabControl m_Tabs = new TabControl();
		/// <summary>
		/// One button per m_Panels key; EnableApplication looks buttons up here and UpdateSelection
		/// recolours them.
		/// </summary>
		private readonly Dictionary<EMatrixApp, System.Windows.Forms.Button> m_AppButtons = new Dictionary<EMatrixApp, System.Windows.Forms.Button>();
		private readonly Label m_SelectedApp = new Label();
		private readonly TextBox m_MediaPath = new TextBox();
		private readonly CheckBox m_DeleteImages = new CheckBox();
		private readonly PropertyGrid m_SystemData = new PropertyGrid();
		private readonly Label m_CAMAddress = new Label();
		/// <summary>
		/// Holds the application as chosen, not the panel it maps to; starts at eFabaz.
		/// </summary>
		private EMatrixApp m_Selected = EMatrixApp.eFabaz;
		private bool m_DataExporterLoaded;
		/// <summary>
		/// Both show as - until the host sets them.
		/// </summary>
		private string m_CAMIPAddress = "-";
		private string m_CAMPort = "-";
		/// <summary>
		/// Set while EnableDeletingImages writes the check, so that change is not reported back as
		/// a user action.
		/// </summary>
		private bool m_Updating;
		#endregion

		public MatrixIntro1()
		{
			TabPage page = new TabPage("Applications");
			FlowLayoutPanel flow = new FlowLayoutPanel();
			flow.Dock = DockStyle.Fill;
			flow.FlowDirection = FlowDirection.TopDown;
			flow.WrapContents = false;
			flow.AutoScroll = true;
			page.Controls.Add(flow);
			m_Tabs.TabPages.Add(page);
			m_Tabs.Dock = DockStyle.Fill;
			Controls.Add(m_Tabs);

			// applications
			FlowLayoutPanel apps = NewGroup(flow, "Applications");
			// Buttons start disabled, and only EnableApplication turns them on; the Tag holds the
			// application for OnApplicationClick.
			foreach (EMatrixApp app in m_Panels.Keys)
			{
				System.Windows.Forms.Button button = new System.Windows.Forms.Button();
				// Drops the first character of the enum name, so eHEK becomes HEK.
				button.Text = app.ToString().Substring(1);
				button.Size = new Size(140, 28);
				button.Enabled = false;
				button.Tag = app;
				button.Click += new System.EventHandler(OnApplicationClick);
				m_AppButtons.Add(app, button);
				apps.Controls.Add(button);
			}
			m_SelectedApp.AutoSize = true;
			apps.Controls.Add(m_SelectedApp);

			// data export
			FlowLayoutPanel export = NewGroup(flow, "Data export");
			m_MediaPath.ReadOnly = true;
			m_MediaPath.Width = 360;
			System.Windows.Forms.Button browse = new System.Windows.Forms.Button();
			browse.Text = "Browse...";
			browse.Click += new System.EventHandler(OnBrowseClick);
			m_DeleteImages.Text = "Delete the images after the export";
			m_DeleteImages.AutoSize = true;
			m_DeleteImages.CheckedChanged += new System.EventHandler(OnDeleteImagesChanged);
			btnEnableDataExporterModul.TextUp = "Data exporter";
			btnEnableDataExporterModul.Size = new Size(200, 40);
			btnEnableDataExporterModul.Click += new System.EventHandler(OnDataExporterClick);
			export.Controls.AddRange(new Control[] { m_MediaPath, browse, m_DeleteImages, btnEnableDataExporterModul });

			// system
			FlowLayoutPanel system = NewGroup(flow, "System");
			SystemID.Minimum = 0;
			SystemID.Maximum = 999;
			// Changing the number swaps the grid to that system's data; the grid starts on system
			// 0, set just below.
			SystemID.ValueChanged += delegate { m_SystemData.SelectedObject = IndividualSystemData.ForSystem((int)SystemID.Value); };
			m_SystemData.ToolbarVisible = false;
			m_SystemData.Size = new Size(420, 220);
			m_SystemData.SelectedObject = IndividualSystemData.ForSystem(0);
			m_SystemData.PropertyValueChanged += new PropertyValueChangedEventHandler(OnSystemDataChanged);
			system.Controls.Add(SystemID);
			system.Controls.Add(m_SystemData);

			// remote control
			FlowLayoutPanel cam = NewGroup(flow, "Remote control (CAM)");
			m_CAMAddress.AutoSize = true;
			cam.Controls.Add(m_CAMAddress);
			// Both run once here, so the label shows the - placeholders and the eFabaz button is
			// highlighted before the host assigns anything.
			UpdateCAMAddress();
			UpdateSelection();
		}

		#region Properties
		/// <summary>
		/// The chosen application; reading gives the panel it opens.
		/// </summary>
		public EMatrixApp TheCurrentSelectedApplicationIs
		{
			get
			{
				EMatrixApp panel;
				// After choosing eTurboFRET this returns MosaicApplication2, and eTIRFMosaicBulk
				// and eTIRFMosaicFine both return MosaicApplication4; a value that is no key of
				// m_Panels comes back unchanged.
				return m_Panels.TryGetValue(m_Selected, out panel) ? panel : m_Selected;
			}
			set
			{
				m_Selected = value;
				UpdateSelection();
			}
		}

		/// <summary>The tab header is hidden.</summary>
		public bool HideTabPages
		{
			set
			{
				// Write-only: flat buttons at a fixed 0 by 1 shrink the headers to a one-pixel
				// strip; false restores 60 by 18.
				m_Tabs.Appearance = value ? TabAppearance.FlatButtons : TabAppearance.Normal;
				m_Tabs.SizeMode = value ? TabSizeMode.Fixed : TabSizeMode.Normal;
				m_Tabs.ItemSize = value ? new Size(0, 1) : new Size(60, 18);
			}
		}

		/// <summary>Folder the experiments are exported to.</summary>
		public string MediaPath
		{
			get { return m_MediaPath.Text; }
			set { m_MediaPath.Text = value; }
		}

		/// <summary>Exported images are deleted.</summary>
		public bool EnableDeletingImages
		{
			get { return m_DeleteImages.Checked; }
			set
			{
				// Setting Checked raises CheckedChanged synchronously, so the flag must be on
				// during the assignment to keep OnDeleteImagesChanged silent.
				m_Updating = true;
				m_DeleteImages.Checked = value;
				m_Updating = false;
			}
		}

		/// <summary>The data exporter module is loaded.</summary>
		public bool DataExporterLoaded
		{
			get { return m_DataExporterLoaded; }
			set
			{
				m_DataExporterLoaded = value;
				// The green background is the only sign of the loaded state; clicking the button
				// does not set it.
				btnEnableDataExporterModul.BackColor = value ? Color.LightGreen : SystemColors.Control;
			}
		}

		/// <summary>The stage x axis of the chosen system counts opposite to the template.</summary>
		public bool SignOfXAxisIsNegative
		{
			// Read afresh for the current system number on every access.
			get { return IndividualSystemData.ForSystem((int)SystemID.Value).SignOfXAxisIsNegative; }
		}

		/// <summary>Address of the CAM server.</summary>
		public string CAMIPAddress
		{
			set
			{
				m_CAMIPAddress = value;
				UpdateCAMAddress();
			}
		}

		/// <summary>Port of the CAM server.</summary>
		public string CAMPortNumber
		{
			set
			{
				m_CAMPort = value;
				UpdateCAMAddress();
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Makes an application available (its licence is valid) or not.
		/// </summary>
		public void EnableApplication(EMatrixApp app, bool enable)
		{
			System.Windows.Forms.Button button;
			// An application with no button is ignored.
			if (m_AppButtons.TryGetValue(app, out button))
			{
				button.Enabled = enable;
			}
		}

		private void OnApplicationClick(object sender, System.EventArgs e)
		{
			// The selection is stored before the event is raised, so handlers reading
			// TheCurrentSelectedApplicationIs already see the new panel.
			TheCurrentSelectedApplicationIs = (EMatrixApp)((Control)sender).Tag;
			if (ButtonApplicationSelectClick != null)
			{
				ButtonApplicationSelectClick(sender, e);
			}
		}

		private void OnBrowseClick(object sender, System.EventArgs e)
		{
			using (FolderBrowserDialog dialog = new FolderBrowserDialog())
			{
				// Opens at the current folder; on cancel nothing changes and no action is raised.
				dialog.SelectedPath = MediaPath;
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					MediaPath = dialog.SelectedPath;
					MatrixActionArgs args = new MatrixActionArgs(EMatrixAction.eExportToDirectory);
					args.MatrixActionData.OnMediaPath = dialog.SelectedPath;
					RaiseAction(args);
				}
			}
		}

		private void OnDeleteImagesChanged(object sender, System.EventArgs e)
		{
			if (m_Updating)
			{
				return;
			}
			MatrixActionArgs args = new MatrixActionArgs(EMatrixAction.eDeleteImageOnDataExport);
			args.MatrixActionData.OnDataExporterDeleteImages = m_DeleteImages.Checked;
			RaiseAction(args);
		}

		private void OnDataExporterClick(object sender, System.EventArgs e)
		{
			MatrixActionArgs args = new MatrixActionArgs(EMatrixAction.eLoadDataExporter);
			// Asks for the opposite of the current loaded state; the flag itself changes only when
			// the host sets DataExporterLoaded.
			args.MatrixActionData.OnDataExporterModulLoad = !m_DataExporterLoaded;
			RaiseAction(args);
		}

		private void OnSystemDataChanged(object sender, PropertyValueChangedEventArgs e)
		{
			// Only properties whose names begin with Track, compared case-sensitively, are
			// reported; other edits stay in the grid.
			if (!e.ChangedItem.PropertyDescriptor.Name.StartsWith("Track", StringComparison.Ordinal))
			{
				return;
			}
			IndividualSystemData data = IndividualSystemData.ForSystem((int)SystemID.Value);
			MatrixActionArgs args = new MatrixActionArgs(EMatrixAction.eSetSymbol);
			// All three track flags are sent together, read from the data of the current system
			// number.
			args.MatrixActionData.OnTrackDirection = new TrackDirection { TrackXRevert = data.TrackXRevert, TrackYRevert = data.TrackYRevert, TrackXYFlipped = data.TrackXYFlipped };
			RaiseAction(args);
		}

		private void RaiseAction(MatrixActionArgs args)
		{
			if (ActionEvent != null)
			{
				ActionEvent(this, args);
			}
		}

		private void UpdateSelection()
		{
			foreach (KeyValuePair<EMatrixApp, System.Windows.Forms.Button> entry in m_AppButtons)
			{
				entry.Value.BackColor = entry.Key == m_Selected ? Color.LightSteelBlue : SystemColors.Control;
			}
			// Falls back to the enum name when the selection has no button, such as a panel value
			// set through the property.
			m_SelectedApp.Text = "Chosen: " + (m_AppButtons.ContainsKey(m_Selected) ? m_AppButtons[m_Selected].Text : m_Selected.ToString());
		}

		private void UpdateCAMAddress()
		{
			m_CAMAddress.Text = "IP address: " + m_CAMIPAddress + "   Port: " + m_CAMPort;
		}

		private static FlowLayoutPanel NewGroup(Control page, string title)
		{
			GroupBox group = new GroupBox();
			group.Text = title;
			group.AutoSize = true;
			FlowLayoutPanel flow = new FlowLayoutPanel();
			flow.Dock = DockStyle.Fill;
			flow.AutoSize = true;
			// Width is capped at 640 and a height of 0 sets no limit, so the left-to-right
			// controls wrap onto new lines instead of widening the group.
			flow.MaximumSize = new Size(640, 0);
			group.Controls.Add(flow);
			page.Controls.Add(group);
			return flow;
		}
		#endregion
	}
}
