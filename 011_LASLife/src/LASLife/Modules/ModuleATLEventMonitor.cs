/*
 * Panel that lists acquisition event markers in three columns (name, time, type) and lets the user
 * rename an event and edit its description. One observer watches the ATL mode entry and, when
 * markers are given, the markers' subject entry, and any update rebuilds the whole list. Each
 * row's Tag holds the event's index in the markers' Events list. Edits read Events, change the
 * event at that index, assign the list back and call SubjectManager.Update. m_ItemInfo keeps the
 * selected row, so later edits of a cell or the description know which event to change.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;

using VelmeTro.SubControls;
using VelmeTro.General;
using VelmeTro.GUI;
using SoftwarePatterns;
using CommonDataStructures;
using HWServerConnection;
using GUISubject.Helper;
using VelmeTro.Collections;
namespace LASLife.Modules
{
	/// Summary description for ModuleEventMonitor.
	public class ModuleATLEventMonitor : LMSControlPanel
	{		
		/// <summary>
		/// Selection state shared by the change handlers. CurrentItem is set on row selection and
		/// read by every edit path.
		/// </summary>
		class ItemInfo
		{	
			public GLSubItem CurrentSubItem;
			public GLItem CurrentItem;		
			public GLColumn CurrentColum;
			public int LastColumnIndex;
			public int LastRowIndex;
			
		}

		private ItemInfo m_ItemInfo = new ItemInfo();
		
		#region fields
		
		private IObserver m_Observer;

		private LMSListView m_ListView;
		private RALVONOTextBox m_TextBoxItemDesc;

		private ServerStateNode_Root m_serverState;
	
		protected ITSubjectEntry<ObjectChangeDescription> m_EventMarkersEntry;
		protected Quantification.EventMarkers m_EventMarkers;
	
		private List<AcquisitionEvent> m_Events;
	
		protected LMSLabel m_LabelName;
		private int m_nEventCount;
		#endregion

		/// <summary>
		/// EventMarkers may be null. Then no marker entry is registered, UpdateEventList does
		/// nothing and the list stays empty.
		/// </summary>
		public ModuleATLEventMonitor(Quantification.EventMarkers EventMarkers) : base()
		{
			base.LinkHelp("DLG_quantify_event_monitor.html");

			m_serverState = ServerStateNode_Root.Instance;
			m_Observer = SubjectManager.CreateObserver("ModuleATLEventMonitor");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(m_Observer_UpdateEvent);
			
			m_Observer.Register(m_serverState.Acquire.ATL.ATLMode);
			
			m_EventMarkers = EventMarkers;
			if (m_EventMarkers != null)
			{
				m_EventMarkersEntry = m_EventMarkers.SubjectEntry;
				m_Observer.Register(m_EventMarkersEntry);
			}
			
			InitModule();
			CreateModules();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);
			if (m_Observer != null)
			{
				m_Observer.Dispose();
				m_Observer = null;
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			ResizeModules();
		}

		private void InitModule()
		{
			this.Name = "ModuleATLEventMonitor";
		}

		private void CreateModules()
		{
			m_ListView = new VelmeTro.GUI.LMSListView();
			m_ListView.Location = new Point(8, 30);
			// The list takes four fifths of the panel height. For example, a height of 300 gives a
			// 240-high list ending at y 270, with the label placed at 275.
			m_ListView.Size = new Size(this.Width-16, (4*this.Height)/5);
			m_ListView.Anchor = AnchorStyles.Top|AnchorStyles.Left|AnchorStyles.Right;
			m_ListView.ItemWordWrap = false;
			m_ListView.Selectable = true;
			m_ListView.FullRowSelect = true;
			m_ListView.AllowMultiselect = false;
			m_ListView.AutoHeight = false;
			CreateColumnHeader();

			this.m_LabelName = new LMSLabel();
			this.m_LabelName.Anchor = AnchorStyles.Top|AnchorStyles.Left|AnchorStyles.Right;
			this.m_LabelName.Size = new Size(this.Width-16, 25);
			this.m_LabelName.Location = new Point(8, this.m_ListView.Bottom+5);
			this.m_LabelName.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleQuantifyEventMonitor_LabelAnnotation")+":";
			this.m_LabelName.TextAlign = ContentAlignment.BottomLeft;

			m_TextBoxItemDesc = new RALVONOTextBox();
			m_TextBoxItemDesc.Multiline = true;
			m_TextBoxItemDesc.Location = new Point(8, m_LabelName.Bottom+3);
			// The text box fills the space below the label down to 20 pixels above the panel's
			// bottom edge.
			m_TextBoxItemDesc.Size = new Size(this.Width-16, this.Height-m_LabelName.Bottom-20);
			m_TextBoxItemDesc.Anchor = AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
			m_TextBoxItemDesc.TextSubmitted += new EventHandler(m_TextBoxItemDesc_TextSubmitted);
			m_TextBoxItemDesc.ReadOnly = false;
			
			this.Controls.Add(m_ListView);
			this.Controls.Add(m_TextBoxItemDesc);
			this.Controls.Add(m_LabelName);
			// Fills the list at once, so it is populated before the first observer update.
			UpdateEventList();
			
		}
		/// <summary>
		/// Repeats the layout from CreateModules with the current size on every resize.
		/// </summary>
		private void ResizeModules()
		{
			m_ListView.Location = new Point(8, 30);
			m_ListView.Size = new Size(this.Width-16, (4*this.Height)/5);
			this.m_LabelName.Location = new Point(8, this.m_ListView.Bottom+5);
			this.m_LabelName.Size = new Size(this.Width-16, 25);
			m_TextBoxItemDesc.Location = new Point(8, m_LabelName.Bottom+3);
			m_TextBoxItemDesc.Size = new Size(this.Width-16, this.Height-m_LabelName.Bottom-20);
		}
		
		/// <summary>
		/// Any observed change, whether ATL mode or markers, rebuilds the whole list and then
		/// stores the current event count.
		/// </summary>
		private void m_Observer_UpdateEvent(object source, EventArgs e)
		{
			UpdateEventList();
			if (m_EventMarkers != null)
				m_nEventCount = m_EventMarkers.Events.Count;
		}

		private void CreateColumnHeader()
		{
			GLColumn colName = new GLColumn(ResLibrary.ResObj.Instance.GetString("ID_ModuleQuantifyEventMonitor_ColName"));
			colName.TextAlignment = ContentAlignment.MiddleCenter;
			colName.ActivatedEmbeddedType = GLActivatedEmbeddedTypes.TextBox;
			colName.Width = 120;
			
			GLColumn colTime = new GLColumn(ResLibrary.ResObj.Instance.GetString("ID_ModuleQuantifyEventMonitor_ColTime"));
			colTime.TextAlignment = ContentAlignment.MiddleCenter;
			colTime.Width = 120;

			GLColumn colType = new GLColumn(ResLibrary.ResObj.Instance.GetString("ID_ModuleQuantifyEventMonitor_ColType"));
			colType.TextAlignment = ContentAlignment.MiddleCenter;
			colType.Width = 120;
			m_ListView.Columns.Add(colName);
			m_ListView.Columns.Add(colTime);
			m_ListView.Columns.Add(colType);
		}

		private void UpdateEventList()
		{
			if (m_EventMarkers != null)
			{
				m_LabelName.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleQuantifyEventMonitor_LabelAnnotation")+":";

				m_Events = m_EventMarkers.Events;
				m_ListView.Items.Clear();
				ArrayList ItemStrings = new ArrayList();
				// The index advances for every event, hidden ones included, so a row's Tag is the
				// position in the full Events list, not the row number.
				int nItemIndexInList = -1;
				foreach(AcquisitionEvent l_event in m_Events)
				{
					nItemIndexInList ++;
					if(l_event.bShowInEventList)
					{
						ItemStrings.Clear();
						ItemStrings.Add(l_event.Name);
						// Records the position of the time column (1), so extra timestamps can
						// overwrite just that string.
						int timestampIndex = ItemStrings.Count;
						ItemStrings.Add(AcquisitionHelper.CreateTimeString(l_event.RelativeTime));
						ItemStrings.Add(AcquisitionHelper.ExtractEventType(l_event));
						AddItem(ItemStrings, nItemIndexInList);

						// Each extra timestamp adds another row with the same name, type and Tag
						// but its own time. An event with two extra timestamps gives three rows
						// that all edit the same event.
						foreach(AcquisitionEvent.TimeInfo time in l_event.ExtraTimeStamps)
						{
							ItemStrings[timestampIndex] = AcquisitionHelper.CreateTimeString(time.RelativeTime);
							AddItem(ItemStrings, nItemIndexInList);
						}
					}

				}
				#region Select first item
		
				if (m_ListView.Items.Count > 0)
				{
					GLItem oItem = m_ListView.Items[0];
					oItem.Selected = true;			
				}
				#endregion
				m_ListView.Invalidate();
				m_ListView.Update();
				
			}
		}
		
		
		/// <summary>
		/// Builds one row with one sub-item per string, hooks change handlers on the row and on
		/// each sub-item, and stores the event index in Tag.
		/// </summary>
		private void AddItem(ArrayList ItemStringList, int iIndexInList)
		{
			if (m_ListView != null)
			{
				GLItem oItem = new GLItem (m_ListView);
				oItem.BackColor = Color.White;
				oItem.ChangedEvent +=new ChangedEventHandler(Item_ChangedEvent);
				oItem.Tag = iIndexInList;
				foreach(string strSubitem in ItemStringList)
				{
					GLSubItem oSubItem = new GLSubItem();
					oSubItem.Text = strSubitem;
					oSubItem.BackColor = Color.White;
				
					oSubItem.ChangedEvent +=new ChangedEventHandler(subItem_ChangedEvent);
                
					oItem.SubItems.Add(oSubItem);	
				}
				m_ListView.Items.Add(oItem);	
			}
		}
		
		/// <summary>
		/// A sub-item selection is recorded only after a row has been selected. For text input, the
		/// column is found from the sub-item's position in the selected row.
		/// </summary>
		private void subItem_ChangedEvent(object source, ChangedEventArgs e)
		{	
			// select subitem
			if(e.ChangedType == ChangedTypes.Selected)
			{
                if (m_ItemInfo.CurrentItem != null) 
				{
					m_ItemInfo.CurrentSubItem = e.SubItem;
				}
			}
			
			// change subitem text
			if (e.ChangedType == ChangedTypes.TextInput
				&& m_ItemInfo.CurrentItem != null) 
			{
				m_ItemInfo.LastColumnIndex =
					m_ItemInfo.CurrentItem.SubItems.IndexOf(e.SubItem);
				if (m_ItemInfo.LastColumnIndex >= 0) 
				{
					GLColumn col = m_ListView.Columns[m_ItemInfo.LastColumnIndex];
				 
					List<AcquisitionEvent> lEvents = m_EventMarkers.Events;		// get a copy
					int iIndex = (int)m_ItemInfo.CurrentItem.Tag;
					AcquisitionEvent l_event = lEvents[iIndex];
					if (l_event != null)
					{										
						switch (m_ItemInfo.LastColumnIndex)
						{
							// Only column 0, the name column with an embedded text box, is written
							// back to the event, and the label then shows the new name. Edits in
							// other columns change nothing on the event, but the list is still
							// assigned back and an update is sent.
							case 0:	
								l_event.Name = e.SubItem.Text;
								this.m_LabelName.Text = e.SubItem.Text + " " + ResLibrary.ResObj.Instance.GetString("ID_ModuleQuantifyEventMonitor_LabelAnnotation")+":";
								break;
							default:
								break;
						}
						m_EventMarkers.Events = lEvents;			//set the Copy back
						SubjectManager.Update(m_Observer);
					}
				}
			}
		}
		
		/// <summary>
		/// Selecting a row shows its first cell (the name) in the label and the event's description
		/// in the text box.
		/// </summary>
		private void Item_ChangedEvent(object source, ChangedEventArgs e)
		{
			// select item
			if (e.ChangedType == ChangedTypes.Selected
				&& e.Item.Selected) 
			{
				m_ItemInfo.CurrentItem = e.Item;
				
				if (e.Item.SubItems.Count > 0)
				{
					GLSubItem oSubItem = e.Item.SubItems[0];
					this.m_LabelName.Text = oSubItem.Text + " " + ResLibrary.ResObj.Instance.GetString("ID_ModuleQuantifyEventMonitor_LabelAnnotation")+":";
			
					int iIndex = (int)e.Item.Tag;
					AcquisitionEvent l_event = m_EventMarkers.Events[iIndex];
					if (l_event != null)
					{
						m_TextBoxItemDesc.Text = l_event.Description;
					}
				}
			}
		}

		/// <summary>
		/// Looks up an event through AcquisitionHelper in the current Events list.
		/// </summary>
		private AcquisitionEvent GetEventByItemIndex(int SearchIndex)
		{
			
			List<AcquisitionEvent> lEvents = m_EventMarkers.Events;
			return AcquisitionHelper.GetEventByItemIndex(lEvents, SearchIndex);
		
		}
		/// <summary>
		/// Writes the text box contents into the description of the selected row's event and sends
		/// an update. Any exception during this is caught and ignored.
		/// </summary>
		private void m_TextBoxItemDesc_TextSubmitted(object sender, EventArgs e)
		{
			
			try 
			{
				if (m_ItemInfo.CurrentItem != null) 
				{
					int iIndex = (int)m_ItemInfo.CurrentItem.Tag;
					List<AcquisitionEvent> lEvents = m_EventMarkers.Events;		// get a copy
					AcquisitionEvent l_event = lEvents[iIndex];
					if (l_event != null)
					{										
						l_event.Description = m_TextBoxItemDesc.Text;
					
						m_EventMarkers.Events = lEvents;			//set the Copy back
						SubjectManager.Update(m_Observer);
					}
				}
			} 
			catch(Exception)
			{}
		}
	}
}
