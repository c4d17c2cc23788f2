/*
 * A control panel that shows the entries of a subject list of ROIChannelInfo objects as a
 * checkable list, where each check mark mirrors an entry's selection state. An observer watches
 * the list entry and a shared visibility entry. When the list entry changes, UpdateOtherGraphs
 * rebuilds the items, sets visibility from whether the list is empty, and resizes the panel.
 * Checking an item writes the new state into the matching ROIChannelInfo, stores the list back
 * into the entry and updates the observer. Subclasses can swap m_OtherGraphsListEntry and
 * re-register it with the observer.
 */
using System;
using System.Text;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;
using SoftwarePatterns;
using VelmeTro.GUI;
using VelmeTro.General;
using Quantification;
using LASLife.GUI;
using Quantification.Helpers;

namespace LASLife.Modules
{
	/// <summary>
    /// Docu Controlpanel for selecting the other graph for display within the chart bounding box of the quantify program.
	/// </summary>
	public class ModuleQuantifyOtherGraphsSelection : VelmeTro.GUI.LMSControlPanel
	{
		#region implementation data
        /// <summary>
        /// Created in CreateObserver and disposed in Dispose. Subclasses use it to register
        /// additional entries.
        /// </summary>
        protected IObserver m_Observer = null;
        protected ITSubjectEntry<ArrayList> m_OtherGraphsListEntry; //entry referencing the other graphs visibilties 
		#endregion  implementation data

        /// <summary>
        /// Margin in pixels around the list, used both for its position and for the panel height
        /// that ResizeDisplayArea returns.
        /// </summary>
        int m_nDistBorder = 6;

        private LMSCheckedListBox m_OtherGraphsFrameList;
        protected ToolTip m_ToolTip;

        /// <summary>
        /// Global entry from QuantificationSubjectNode. It is set to false when the list is empty
        /// and true otherwise, so other code sharing this entry sees the same state.
        /// </summary>
        protected ITSubjectEntry<bool> m_IsVisible;

		/// <summary>
        /// Docu constructor of the ModuleQuantifyOtherGraphsSelection class; provide a parameter for the entry containing the List of other selectable graphs
		/// </summary>
        public ModuleQuantifyOtherGraphsSelection(ITSubjectEntry<ArrayList> OtherGraphsListEntry)
        {
            // The entry must be assigned before CreateObserver, because that method registers it.
            m_OtherGraphsListEntry = OtherGraphsListEntry;

            this.Text = ResLibrary.ResObj.Instance.GetString("ID_ModuleQuantifyOtherGraphSelection_Header");

            m_IsVisible = QuantificationSubjectNode.Instance.OtherGraphsSelectionVisible;

            CreateObserver();
            CreateControls();
            
            // Fills the list once the list box exists; CreateControls must run before this call.
            UpdateOtherGraphs();
        }

        private void CreateObserver()
        {
            m_Observer = SubjectManager.CreateObserver("ModuleQuantifyOtherGraphsSelection");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

            m_Observer.Register(m_OtherGraphsListEntry);

            m_Observer.Register(m_IsVisible);

            // Update is called right after registering both entries, before any controls are
            // created.
            m_Observer.Update();
        }

        protected override void Dispose(bool disposing)
        {
            // The observer is disposed whether or not disposing is true.
            if (m_Observer != null)
                m_Observer.Dispose();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void CreateControls()
        {
            m_OtherGraphsFrameList = new LMSCheckedListBox();
            m_OtherGraphsFrameList.Name = "m_OtherGraphsFrameList";
            m_OtherGraphsFrameList.SelectionMode = SelectionMode.One;
            m_OtherGraphsFrameList.SelectedIndexChanged += OnOtherGraphsFrameListSelectedIndexChanged;
            m_OtherGraphsFrameList.MouseMove += OnOtherGraphsFrameListMouseMove;
            m_OtherGraphsFrameList.InternalMouseMove += OnOtherGraphsFrameListMouseMove;
            m_OtherGraphsFrameList.CheckOnClick = true;
            m_OtherGraphsFrameList.Size = new System.Drawing.Size(50, 20);
            Controls.Add(m_OtherGraphsFrameList);

            m_ToolTip = new ToolTip();
            m_OtherGraphsFrameList.SetToolTip(m_ToolTip, "Select other graphs");
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Layout is skipped while the inherited animation flag is set; OnVisibleChanged lays
            // the list out unconditionally.
            if (!m_bDoAnimation)
                ResizeDisplayArea();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            ResizeDisplayArea();
        }

        protected void OnUpdateObserver(object sender, EventArgs e)
        {
            OnUpdate();
        }

        protected virtual void OnUpdate()
        {
            // Only a change to the list entry rebuilds the items; a change to the visibility entry
            // alone does nothing here.
            if (m_Observer.HasEntryChanged(m_OtherGraphsListEntry))
                UpdateOtherGraphs();
        }

        protected void UpdateOtherGraphs()
        {
            // The list is cleared and refilled from scratch each time, so the order of the items
            // follows the entry's ArrayList.
            m_OtherGraphsFrameList.Items.Clear();

            ArrayList otherGraphs = (ArrayList)m_OtherGraphsListEntry.Get();
            int index = 0;
            // The loop index matches the position of the item just added, which SetItemChecked
            // needs.
            foreach (ROIChannelInfo rci in otherGraphs)
            {
                m_OtherGraphsFrameList.Items.Add(new ROIChannelObject(rci.Text, rci));

                bool bCheck = rci.Selected;
                m_OtherGraphsFrameList.SetItemChecked(index, bCheck);
                index++;
            }

            //make visible length of listbox depending on the number of items
            m_OtherGraphsFrameList.VisibleItems = Math.Max(Math.Min(index, 15), 2);

            //Adjust the autosize property depending on number of items
            m_OtherGraphsFrameList.UpdateAutoSize();

            if (otherGraphs.Count == 0)
                m_IsVisible.Set(false);
            else
                m_IsVisible.Set(true);

            //update the size of the control-panel
            Size sizeNewPanel = ResizeDisplayArea();
            // The new height is applied only when the panel is maximized, and SendSizeChangedEvent
            // is only sent when the height actually changes.
            if (Height != sizeNewPanel.Height && PanelState == ControlPanelState.Maximized)
            {
                Height = sizeNewPanel.Height;
                SendSizeChangedEvent();
            }
        }

        /// <summary>
        /// Docu resizing of the displayed list
        /// </summary>
        private Size ResizeDisplayArea() 
        {
            // The list sits one margin below the caption and is inset one margin on each side. For
            // example, CaptionHeight 20 and Width 300 put it at (6, 26) with a width of 288.
            m_OtherGraphsFrameList.Location = new System.Drawing.Point(m_nDistBorder, CaptionHeight + m_nDistBorder);
            m_OtherGraphsFrameList.Size = new System.Drawing.Size(Width - 2 * m_nDistBorder, m_OtherGraphsFrameList.Height);
            // An empty list is hidden, but its Bottom still feeds the height calculation below.
            m_OtherGraphsFrameList.Visible = m_OtherGraphsFrameList.Items.Count > 0;

            int posBottomContent1 = m_OtherGraphsFrameList.Bottom + m_nDistBorder;

            int nNewHeight = posBottomContent1;

            // The returned height is the list's bottom edge plus one margin. A list at y = 26 with
            // height 100 gives 132. The caller decides whether to apply it.
            return new Size(Width, nNewHeight);
        }

        private void OnOtherGraphsFrameListSelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_OtherGraphsFrameList.SelectedItem == null)
                return;

            ArrayList ls = (ArrayList)m_OtherGraphsListEntry.Get();
            foreach (ROIChannelInfo rci in ls)
            {
                string key = rci.name;
                // SelectedItem is read inside the loop; the handler returns early when nothing
                // is selected.
                ROIChannelObject rco = (ROIChannelObject)m_OtherGraphsFrameList.SelectedItem;
                ROIChannelInfo rciTemp = (ROIChannelInfo)rco.Tag;
                // The selected item is matched to a list entry by name. If two entries share a
                // name, only the first one is updated.
                if (rciTemp.name.CompareTo(key) == 0)
                {
                    int pos = m_OtherGraphsFrameList.Items.IndexOf(rco);
                    bool bCheck = m_OtherGraphsFrameList.GetItemChecked(pos);
                    // Selection is written as 1 or 0 from the item's current check mark.
                    rci.Selection = (bCheck)? 1 : 0;

                    break;
                }
            }

            // The same ArrayList is written back to the entry, and the observer is updated
            // afterwards.
            m_OtherGraphsListEntry.Set(ls);
            m_Observer.Update();
        }

        private void OnOtherGraphsFrameListMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // IndexFromPoint returns a negative value when the pointer is not over an item, so the
            // range check below skips that case.
            int displayIndex = m_OtherGraphsFrameList.IndexFromPoint(e.X, e.Y);

            if (displayIndex >= 0 && displayIndex < m_OtherGraphsFrameList.Items.Count)
            {
                ROIChannelObject hoveredItem = (ROIChannelObject)m_OtherGraphsFrameList.Items[displayIndex];
                ROIChannelInfo rci = (ROIChannelInfo)hoveredItem.Tag;
                // The tooltip is only reassigned when the hovered entry's name differs from the
                // current text, so moving within one item does not reset it.
                if (m_OtherGraphsFrameList.GetToolTip(m_ToolTip).CompareTo(rci.name) != 0)
                    m_OtherGraphsFrameList.SetToolTip(m_ToolTip, rci.name);
            }
        }
	}
}
