/*
 * Shows a set of result tables as one grid. Each distinct selector ID gets a column, and a merge
 * evaluator aligns the rows. The grid is rebuilt whenever a registered result object notifies the
 * observer. SetTables swaps the observed set by unregistering the old subject entries before
 * registering the new ones, then rebuilds. RebuildTables adds or removes only the difference
 * between the needed size and the size the base view already holds. A right click opens a menu
 * whose single command exports the current result objects.
 */
using System;
using System.Collections;
using System.Drawing;

using ResLibrary;

using ChartControl;
using CommonDataStructures;
using VelmeTro.SubControls;
using SoftwarePatterns;
using TableControl;
using VelmeTro.GUI;

namespace Quantification
{
	public class QuantificationSingleTableObserver : TableView
	{
		#region Members
		protected ArrayList m_ExistingDataTables = new ArrayList();
		protected ArrayList m_DataTables = new ArrayList();
		protected IObserver m_Observer;
		protected VelmeTro.GUI.LMSHScrollBar	m_hScroll;
		protected VelmeTro.GUI.LMSVScrollBar	m_vScroll;
		/// <summary>
		/// Chooses how column names are cut from the ID: empty, "ROIs" or "Channels".
		/// </summary>
		private string		m_SelectorName = "";
		/// <summary>
		/// Rows and columns the base view holds after the last rebuild.
		/// </summary>
		private int			m_nLastRowCount;
		private int			m_nLastColumnCount;
		private VelmeTro.GUI.RALVONOContextMenu		m_ContextMenu;
		#endregion members

		#region Constructor
		public QuantificationSingleTableObserver(ArrayList DataTables,string SelectorName)
		{
			this.m_SelectorName = SelectorName;
			this.m_DataTables = DataTables;
			this.SetVelmeTroUIStyles();
			this.CreateObserver();
			this.RebuildTables();
			this.CreateContextMenu();
		}
		public QuantificationSingleTableObserver()
		{
			this.SetVelmeTroUIStyles();
			this.CreateObserver();
			this.RebuildTables();
			this.CreateContextMenu();
		}

		#region ContextMenu
		private void CreateContextMenu()
		{
			m_ContextMenu	= new VelmeTro.GUI.RALVONOContextMenu();
			MenuCommand tmpCommand;
			tmpCommand = new MenuCommand(ResObj.Instance.GetString("ID_QuantificationChartContextMenu_MenuExport"));
			tmpCommand.Click += new System.EventHandler(this.mcExport_Click);
			m_ContextMenu.MenuCommands.Add(tmpCommand);
		}
		#endregion ContextMenu

		private void SetVelmeTroUIStyles()
		{
			VelmeTro.General.LMSColor		ColorFactory = new VelmeTro.General.LMSColor(this.Enabled);
			base.ColorSelectedCell	= ColorFactory.GetCoralRed();
			base.ColorText			= ColorFactory.GetBlack();
			base.ColorSelectedText	= ColorFactory.GetWhite();
			base.ColorSelectedHeader	= ColorFactory.GetAgateGray();
			base.ColorHeader_X = ColorFactory.GetGrayWhite();
			base.ColorHeader_Y = ColorFactory.GetGrayWhite();
			base.WidthHeader_Y = 80;
			base.Padding = 0;
		}

		#endregion Constructor
		public void Init(ArrayList DataTables,string SelectorName)
		{
			this.m_SelectorName = SelectorName;
			this.SetTables(DataTables);
		}
		protected override void Dispose(bool disposing)
		{
			if (m_Observer != null)
				m_Observer.Dispose();
			base.Dispose (disposing);
		}
		private void CreateObserver()
		{
			m_Observer = SubjectManager.CreateObserver("QuantificationSingleTableObserver");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
		}
		/// <summary>
		/// Objects that are not tables are still registered, although RebuildTables skips them.
		/// </summary>
		public void SetTables(ArrayList DataTables)
		{
			foreach(ResultObject o in m_DataTables)
			{
				m_Observer.UnRegister(o.SubjectEntry);
			}
			m_DataTables = new ArrayList();
			foreach(ResultObject o in DataTables)
			{
				this.m_DataTables.Add(o);
				m_Observer.Register(o.SubjectEntry);
			}
			this.RebuildTables();
		}
		/// <summary>
		/// Tables are grouped by selector ID into columns, and row names and offsets come from
		/// TableMergeEvaluator. Every cell is first set to "-" and then overwritten from the
		/// subtables.
		/// </summary>
		public void RebuildTables()
		{
			Hashtable	htTableInfos = new Hashtable();//ID <-> TableInfo
			ArrayList	arTableInfos = new ArrayList();
			Hashtable	ExistingSelectorMap = null;
			TableMergeEvaluator mergeEval = new TableMergeEvaluator();
			ArrayList bob = new ArrayList();
			char[] delimiter = "\\/".ToCharArray();
			Graphics g = this.CreateGraphics();
			int maxrowNameWidth = 0;
			foreach (ResultObject o in m_DataTables)
			{
				ITable table = o.Object as ITable;
				if (table != null)
				{
					// The first table's selector map fixes the keys and their order for every ID.
					// Keys an object lacks are skipped, so values R1 and C2 give "R1/C2".
					if (ExistingSelectorMap == null)
					{
						ExistingSelectorMap = o.SelectorMap;
					}
					string ID = "";
					bool FirstItem = true;
					foreach (string key in ExistingSelectorMap.Keys)
					{
						if (o.SelectorMap.Contains(key))
						{
							if(!FirstItem)
								ID += "/";
							FirstItem = false;
							ID += (string)o.SelectorMap[key];
						}
					}
					string name = ID;
					// Splits on '\' or '/' into at most three parts, so "A/B/C/D" gives A, B and
					// "C/D". With "A/B/C", an empty selector yields "A/C", "ROIs" yields "A" with
					// corner text "C", and "Channels" yields "C" with corner text "A". With only
					// "A/B", an empty selector yields "B".
					string[] selectorParts = ID.Split(delimiter, 3);
					if (m_SelectorName == "")
					{
						if (selectorParts.GetLength(0) >= 3)
							name = selectorParts[0] + "/" + selectorParts[2];
						else if (selectorParts.GetLength(0) >= 2)
							name = selectorParts[1];
					}
					else if (m_SelectorName.Equals("ROIs"))
					{
						if (selectorParts.GetLength(0) >= 3)
						{
							name = selectorParts[0];
							base.TopLeftText = selectorParts[2];
						}
					}
					else if (m_SelectorName.Equals("Channels") && selectorParts.GetLength(0) >= 3)
					{
						name = selectorParts[2];
						base.TopLeftText = selectorParts[0];
					}
					// Objects with an empty ID are dropped. Objects sharing an ID share one
					// column, and their tables stack at the merge start rows.
					if (ID != "")
					{
						TableInfo tableInfo = null;
						if (htTableInfos.Contains(ID))
						{
							tableInfo = (TableInfo)htTableInfos[ID];
						}
						else
						{
							tableInfo = new TableInfo();
							tableInfo.ID = ID;
							tableInfo.Name = name;
							htTableInfos.Add(ID, tableInfo);
							arTableInfos.Add(tableInfo);
						}
						tableInfo.SubTables.Add(table);
						bob.Add(table);
					}
				}
			}

			mergeEval.Analyse(bob);
			ArrayList rowNames = mergeEval.NameList;

			int rows =rowNames.Count;
			int columns = arTableInfos.Count;
			
			// Resizes incrementally from the last counts, so an unchanged shape adds or removes
			// nothing.
			while (m_nLastColumnCount > columns)
			{
				base.RemoveColumn();
				m_nLastColumnCount--;
			}
			while (m_nLastColumnCount < columns)
			{
				base.AddColumn();
				m_nLastColumnCount++;
			}
			while (m_nLastRowCount > rows)
			{
				base.RemoveRow();
				m_nLastRowCount--;
			}
			while (m_nLastRowCount < rows)
			{
				base.AddRow();
				m_nLastRowCount++;
			}
			for (int j = 0; j < columns; j++)
			{
				for (int i = 0; i < rows; i++)
				{
					base.SetItemText(i, j, "-");
					// Row headers are rewritten once per column; with zero columns they stay unset
					// and the header width becomes 20.
					base.SetHeaderText_Y(i, (string)rowNames[i]);
					SizeF  strSize = g.MeasureString((string)rowNames[i],this.Font);
					maxrowNameWidth = Math.Max(maxrowNameWidth, (int)strSize.Width);
				}
			}
			g.Dispose();
			base.WidthHeader_Y = maxrowNameWidth + 20;
			int k = 0;
			foreach (TableInfo tableInfo in arTableInfos)
			{
				base.SetHeaderText_X(k, tableInfo.Name);
				foreach (CommonDataStructures.Table tableSingle in tableInfo.SubTables)
				{
					int startRow = mergeEval.GetStartRow(tableSingle);
					for (int i = 0; i < tableSingle.Count; i++)
					{
						ITableEntry entry = tableSingle[i] ;
						base.SetItemText(startRow + i, k, entry.ValueAsString);
					}
				}
				k++;
			}
			m_nLastRowCount = rowNames.Count;
			m_nLastColumnCount = arTableInfos.Count;
			// Height covers the rows, the header row, the scroll bar and 10 pixels; width covers
			// the columns, the row header and 1 pixel.
			int height = ((int)rowNames.Count+1)*base.GlobalCellHeight + ((System.Windows.Forms.Control)m_HScroll).Height +10;
			int width = (int)(arTableInfos.Count)*base.GlobalCellWidth + base.WidthHeader_Y+1;
			base.Size =  new Size(width,height);
		}
		/// <summary>
		/// Invalidate followed by Update repaints the rebuilt grid at once instead of waiting for
		/// the next paint.
		/// </summary>
		protected void  OnUpdateObserver(object sender, EventArgs args)
		{
			this.RebuildTables();
			base.Invalidate();
			base.Update();
		}

		public VelmeTro.GUI.RALVONOContextMenu LMSContextMenu
		{
			get
			{
				return m_ContextMenu;
			}
			set
			{
				m_ContextMenu = value;
			}
		}
		/// <summary>
		/// The base handling runs first; only the right button shows the menu, at the click point.
		/// </summary>
		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				m_ContextMenu.Show(this, new Point(e.X, e.Y));
			}
		}
		private void mcExport_Click(object sender, EventArgs e)
		{
			QuantificationCommandTableExportExcel Export = new QuantificationCommandTableExportExcel();
			Export.Tables = m_DataTables;
			Export.Do();
		}
	}
}
