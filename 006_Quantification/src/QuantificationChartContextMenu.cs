/*
 * Builds a chart right-click menu whose items depend on capability flags read from a
 * ChartSubjectEntries object, and turns item clicks into public events. The entries constructor
 * builds the menu first and then registers an observer on those entries and on the shared
 * range-marker and data-picker states of QuantificationSubjectNode.Instance. When the observer
 * fires, a change to the range-marker state only re-enables the two range-marker items in place,
 * while a change to the export-to-dye-DB, normalize-capability or normalize-value entries rebuilds
 * the whole menu. Toggle handlers write the shared state entries, call m_Observer.Update() and
 * then raise their event.
 */
using System;

using VelmeTro.GUI;
using VelmeTro.SubControls;
using ResLibrary;
using SoftwarePatterns;
namespace Quantification
{
	public class QuantificationChartContextMenu:RALVONOContextMenu
	{
		/// <summary>
		/// Supplies every capability and state entry the menu reads; it stays null with the
		/// parameterless constructor, in which case all flags stay false, the dye-DB check is
		/// skipped and the menu has no items.
		/// </summary>
		ChartSubjectEntries			m_ChartEntries	= null;
		/// <summary>
		/// Created only by the entries constructor, so Dispose and the handlers that use it rely on
		/// that constructor having been used.
		/// </summary>
		IObserver					m_Observer		= null;

		MenuCommand MCRangeTool		= null;
		MenuCommand MCDataPickerTool = null;

		/// <summary>
		/// The range-marker items are rebuilt on every CreateMenu and exist only while
		/// m_CanDoRangeMarker is true, which is why OnUpdateObserver checks that flag before
		/// touching them.
		/// </summary>
		MenuCommand mcRangeMarker;
		MenuCommand mcRangeMarkerZoom;
		MenuCommand mcCrossMarker;
		MenuCommand mcScaling		= null;
		MenuCommand mcExport	= null;
		MenuCommand mcGraphView			= null;

		MenuCommand MCTiffFile			= null;
		MenuCommand MCJpegFile			= null;
		MenuCommand MCExcelFile			= null;

		MenuCommand MCBarGraph = null;
		MenuCommand MCLineGraph = null;

		MenuCommand MCNormalize = null;

		MenuCommand MCShowDataPoints = null;
		MenuCommand mcExportToDyeDB	= null;

		public event EventHandler EventScalingCommand;
		public event EventHandler EventExportTiffCommand;
		public event EventHandler EventExportJpegCommand;
		public event EventHandler EventExportExcelCommand;
		
		public event EventHandler EventRangeMarkerSelect;
		public event EventHandler EventRangeMarkerZoomSelect;
		public event EventHandler EventCrossMarkerSelect;
		
		public event EventHandler EventBarGraphSelect;
		public event EventHandler EventLineGraphSelect;
		public event EventHandler EventNormalizeCommand;
		public event EventHandler EventShowDataPointsCommand;
		public event EventHandler EventExportToDyeDBCommand;

		/// <summary>
		/// Snapshots of the capability entries; they are re-read only when CheckCanDo runs at the
		/// start of CreateMenu.
		/// </summary>
		bool						m_CanDoRangeMarker		= false;
		bool						m_bCanDoScaling			= false;
		bool						m_bCanDoExport			= false;
		bool						m_bCanDoDataPicker		= false;
		bool						m_CanDoChangeDataAppearance	= false;
		bool						m_bCanDoNormalize		= false;

		/// <summary>
		/// CreateMenu must run after m_ChartEntries is assigned, because CheckCanDo and the
		/// normalize and dye-DB items read it.
		/// </summary>
		public QuantificationChartContextMenu(ChartSubjectEntries ChartEntries)
		{
			m_ChartEntries = ChartEntries;

			CreateMenu();

			CreateObserver();
		}
		public QuantificationChartContextMenu()
		{
			CreateMenu();
		}

		/// <summary>
		/// Every entry registered here will raise OnUpdateObserver; the handler then uses
		/// HasEntryChanged to tell which of them matter.
		/// </summary>
		private void CreateObserver(){
			m_Observer = SubjectManager.CreateObserver("QuantificationChartContextMenu");
			m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);
			m_Observer.Register(m_ChartEntries.CanDoRangeMarkerEntry);
			m_Observer.Register(m_ChartEntries.CanDoExportEntry);
			m_Observer.Register(m_ChartEntries.CanDoScalingEntry);
			m_Observer.Register(m_ChartEntries.CanDoDataPickerEntry);
			m_Observer.Register(m_ChartEntries.CanDoChangeDataAppearanceEntry);
			m_Observer.Register(m_ChartEntries.CanDoExportTODyeDB);
			m_Observer.Register(m_ChartEntries.DataAppearanceEntry);
			m_Observer.Register(QuantificationSubjectNode.Instance.RangeMarkerActiveState);
			m_Observer.Register(QuantificationSubjectNode.Instance.DataPickerActiveState);
			m_Observer.Register(m_ChartEntries.CanDoNormalizeEntry);
			m_Observer.Register(m_ChartEntries.NormalizeEntry);
		}

		/// <summary>
		/// The observer is disposed before the base menu so that no update arrives for a menu that
		/// is being torn down.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(m_Observer != null)	m_Observer.Dispose();
			base.Dispose (disposing);
		}

		/// <summary>
		/// Each entry's Get() result is cast to bool; with no entries the flags keep their previous
		/// values.
		/// </summary>
		private void CheckCanDo(){
			if(m_ChartEntries != null){
				m_CanDoRangeMarker =			(bool)(m_ChartEntries.CanDoRangeMarkerEntry).Get();
				m_bCanDoDataPicker =			(bool)(m_ChartEntries.CanDoDataPickerEntry).Get();
				m_bCanDoExport =				(bool)(m_ChartEntries.CanDoExportEntry).Get();
				m_bCanDoScaling =				(bool)(m_ChartEntries.CanDoScalingEntry).Get();
				m_CanDoChangeDataAppearance =	(bool)(m_ChartEntries.CanDoChangeDataAppearanceEntry).Get();
				m_bCanDoNormalize =				(bool)(m_ChartEntries.CanDoNormalizeEntry).Get();
			}
		}
		/// <summary>
		/// Rebuilds the menu from scratch: the old commands are disposed and cleared first, so a
		/// rebuild from OnUpdateObserver never leaves duplicate items.
		/// </summary>
		private void CreateMenu(){
			CheckCanDo();

			foreach(MenuCommand element in MenuCommands){
				element.Dispose();
			}
			MenuCommands.Clear();

			if(m_bCanDoNormalize){
				MCNormalize = new MenuCommand("Normalize");
				// The check mark copies NormalizeEntry.Value at build time; a NormalizeEntry
				// change triggers a rebuild, which keeps the mark in step.
				MCNormalize.Checked = m_ChartEntries.NormalizeEntry.Value;
				MCNormalize.Click += new EventHandler(OnNormalizeData);
				this.MenuCommands.Add(MCNormalize);
			}
			if(m_CanDoRangeMarker){
				MCRangeTool = new MenuCommand();
				MCRangeTool.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationChartContextMenu_MenuRangeMarker");
				this.MenuCommands.Add(MCRangeTool);

				mcRangeMarker = new MenuCommand();
				mcRangeMarker.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationChartContextMenu_MenuDelete");
				mcRangeMarker.Click += new EventHandler(mcRangeMarker_Click);
				// Both sub-items start enabled only if the shared range-marker state is already
				// true.
				mcRangeMarker.Enabled = (bool)(QuantificationSubjectNode.Instance.RangeMarkerActiveState).Get();
				MCRangeTool.MenuCommands.Add(mcRangeMarker);

				mcRangeMarkerZoom = new MenuCommand();
				mcRangeMarkerZoom.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationChartContextMenu_MenuZoom");
				mcRangeMarkerZoom.Click += new EventHandler(mcRangeMarkerZoom_Click);
				mcRangeMarkerZoom.Enabled = (bool)(QuantificationSubjectNode.Instance.RangeMarkerActiveState).Get();
				MCRangeTool.MenuCommands.Add(mcRangeMarkerZoom);
			}
			if(m_bCanDoDataPicker){
				MCDataPickerTool = new MenuCommand();
				MCDataPickerTool.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationChartContextMenu_MenuDataPicker");
				this.MenuCommands.Add(MCDataPickerTool);

				mcCrossMarker = new MenuCommand();
				mcCrossMarker.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationChartContextMenu_MenuDelete");
				mcCrossMarker.Click += new EventHandler(mcCrossMarker_Click);
				MCDataPickerTool.MenuCommands.Add(mcCrossMarker);
			}

			if(m_bCanDoScaling){
				mcScaling = new MenuCommand();
				mcScaling.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationChartContextMenu_MenuScaling");
				mcScaling.Click += new EventHandler(OnMCScaling);
				this.MenuCommands.Add(mcScaling);
			}
			// This item reads its entry directly rather than through a cached flag, so it needs
			// its own null check.
			if(m_ChartEntries != null && m_ChartEntries.CanDoExportTODyeDB.Value){
				mcExportToDyeDB = new MenuCommand();
				mcExportToDyeDB.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationChartContextMenu_MenuExportToDyeDB");
				mcExportToDyeDB.Click += new EventHandler(mcExportToDyeDB_Click);
				this.MenuCommands.Add(mcExportToDyeDB);
			}
			if(m_bCanDoExport){
				mcExport = new MenuCommand();
				mcExport.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationChartContextMenu_MenuExport");
				this.MenuCommands.Add(mcExport);
					
				// The three export formats use fixed labels instead of resource strings.
				MCTiffFile = new MenuCommand();
				MCTiffFile.Text = "Tiff";
				MCTiffFile.Click += new EventHandler(OnExportTiff);

				MCJpegFile = new MenuCommand();
				MCJpegFile.Text = "Jpeg";
				MCJpegFile.Click += new EventHandler(OnExportJpeg);
				
				MCExcelFile = new MenuCommand();
				MCExcelFile.Text = "Excel";
				MCExcelFile.Click += new EventHandler(OnExportExcel);

				mcExport.MenuCommands.Add(MCTiffFile);
				mcExport.MenuCommands.Add(MCJpegFile);
				mcExport.MenuCommands.Add(MCExcelFile);
			}
			if (m_CanDoChangeDataAppearance){
				mcGraphView = new MenuCommand();
				mcGraphView.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationChartContextMenu_MenuGraphView");
				this.MenuCommands.Add(mcGraphView);

				MCBarGraph = new MenuCommand();
				MCBarGraph.Text= ResLibrary.ResObj.Instance.GetString("ID_QuantificationChartContextMenu_MenuBarGraph");
				MCBarGraph.Click += new EventHandler(OnMCShowBarGraph);

				MCLineGraph = new MenuCommand();
				MCLineGraph.Text = ResLibrary.ResObj.Instance.GetString("ID_QuantificationChartContextMenu_MenuLineGraph");
				MCLineGraph.Click += new EventHandler(OnMCShowLineGraph);

				// Line is added before Bar, so it is listed first in the submenu.
				mcGraphView.MenuCommands.Add(MCLineGraph);
				mcGraphView.MenuCommands.Add(MCBarGraph);				
			}//end bracket if (m_CanDoChangeDataAppearance)
		}

		private void mcExportToDyeDB_Click(object sender, EventArgs e){
			if (EventExportToDyeDBCommand != null) {
				EventExportToDyeDBCommand(sender, e);
			}
				
		}

		protected void OnUpdateObserver(object sender, EventArgs e)
		{
			// The flag check keeps the handler away from range-marker items that were never
			// created.
			if(m_Observer.HasEntryChanged(QuantificationSubjectNode.Instance.RangeMarkerActiveState) && m_CanDoRangeMarker){
				mcRangeMarker.Enabled = (bool)(QuantificationSubjectNode.Instance.RangeMarkerActiveState).Get();
				mcRangeMarkerZoom.Enabled = QuantificationSubjectNode.Instance.RangeMarkerActiveState.Value;
			}
			// Bool |= does not short-circuit, so HasEntryChanged runs for all three entries on
			// every update.
			bool bCreateMenu = false;
			bCreateMenu |= m_Observer.HasEntryChanged(m_ChartEntries.CanDoExportTODyeDB);
			bCreateMenu |= m_Observer.HasEntryChanged(m_ChartEntries.CanDoNormalizeEntry);
			bCreateMenu |= m_Observer.HasEntryChanged(m_ChartEntries.NormalizeEntry);
			if(bCreateMenu){
				CreateMenu();
			}
		}

		private void OnMCScaling(object sender, EventArgs e){
			if (EventScalingCommand != null) 
				EventScalingCommand(sender, e);
		}

		private void OnExportTiff(object sender, EventArgs e){
			if (EventExportTiffCommand != null) 
				EventExportTiffCommand(sender, e);
		}

		private void OnExportJpeg(object sender, EventArgs e){
			if (EventExportJpegCommand != null) 
				EventExportJpegCommand(sender, e);
		}
		private void OnExportExcel(object sender, EventArgs e){
			if (EventExportExcelCommand != null) 
				EventExportExcelCommand(sender, e);
		}

		/// <summary>
		/// Bar and line views exclude each other. For example, with Line checked, a click on Bar
		/// checks Bar, unchecks Line and sets eBar; a second click on Bar unchecks it and sets
		/// eNone.
		/// </summary>
		private void OnMCShowBarGraph(object sender, EventArgs e){
			MenuCommand m = (MenuCommand)sender;
			if(m.Checked == true){
				m.Checked = false;
                m_ChartEntries.DataAppearanceEntry.Set(EGraphAppearance.eNone);
			}
			else{
				m.Checked = true;
				MCLineGraph.Checked = false;
                m_ChartEntries.DataAppearanceEntry.Set(EGraphAppearance.eBar);
			}
			// Called after the appearance entry is set and before listeners are raised.
			m_Observer.Update();
			if (EventBarGraphSelect != null) 
				EventBarGraphSelect(sender, e);
		}
		private void OnMCShowLineGraph(object sender, EventArgs e){
			MenuCommand m = (MenuCommand)sender;
			if(m.Checked == true){
				m.Checked = false;
                m_ChartEntries.DataAppearanceEntry.Set(EGraphAppearance.eNone);
			}
			else{
				m.Checked = true;
				MCBarGraph.Checked = false;
                m_ChartEntries.DataAppearanceEntry.Set(EGraphAppearance.eLine);
			}
			m_Observer.Update();
			if (EventLineGraphSelect != null) 
				EventLineGraphSelect(sender, e);
		}

		/// <summary>
		/// The toggle uses Enabled rather than Checked. Turning it off also disables the zoom item
		/// and sets the shared state to false; turning it on enables only this item.
		/// </summary>
		private void mcRangeMarker_Click(object sender, EventArgs e){					
			MenuCommand m = (MenuCommand)sender;
			if(m.Enabled == true){
				m.Enabled = false;
				mcRangeMarkerZoom.Enabled = false;
				(QuantificationSubjectNode.Instance.RangeMarkerActiveState).Set(false);
			}
			else{
				m.Enabled = true;
				(QuantificationSubjectNode.Instance.RangeMarkerActiveState).Set(true);
			}
			m_Observer.Update();

			if (EventRangeMarkerSelect != null) 
				EventRangeMarkerSelect(sender, e);
		}

		/// <summary>
		/// Unlike the other handlers, this one raises its event before calling m_Observer.Update().
		/// </summary>
		private void mcRangeMarkerZoom_Click(object sender, EventArgs e){
			MenuCommand m = (MenuCommand)sender;
			if(m.Enabled == true){
				mcRangeMarker.Enabled = false;
				m.Enabled = false;
				(QuantificationSubjectNode.Instance.RangeMarkerActiveState).Set(false);
			}
			else{
				m.Enabled = true;			
				(QuantificationSubjectNode.Instance.RangeMarkerActiveState).Set(true);
			}

			if (EventRangeMarkerZoomSelect != null) 
				EventRangeMarkerZoomSelect(sender, e);

			m_Observer.Update();
		}


		/// <summary>
		/// The data-picker state follows this item's check mark: checked means active.
		/// </summary>
		private void mcCrossMarker_Click(object sender, EventArgs e){
			MenuCommand m = (MenuCommand)sender;
			if(m.Checked == true){
				m.Checked = false;
				(QuantificationSubjectNode.Instance.DataPickerActiveState).Set(false);
			}
			else{
				m.Checked = true;				
				(QuantificationSubjectNode.Instance.DataPickerActiveState).Set(true);
			}
			m_Observer.Update();

			if (EventCrossMarkerSelect != null) 
				EventCrossMarkerSelect(sender, e);
		}

		private void mcZoom_Click(object sender, System.EventArgs e){
		}

		/// <summary>
		/// Flips only the check mark; NormalizeEntry is not written here.
		/// </summary>
		private void OnNormalizeData(object sender, EventArgs e){
			MCNormalize.Checked = !(MCNormalize.Checked);
			if(EventNormalizeCommand != null)
				EventNormalizeCommand(sender, e);
		}
		private void MCShowDataPoints_Click(object sender, EventArgs e){
			MCShowDataPoints.Checked = !(MCShowDataPoints.Checked);
			if(EventShowDataPointsCommand != null)
				EventShowDataPointsCommand(sender, e);
		}
	}
}
