/*
 * Binds a beam slider list box and an auto-select checkbox to the STED beam slider nodes in the
 * server state tree. The constructor registers an observer on the slot position, the CanDo flag
 * and the auto-selection flag, then wires the UI handlers, fills the list and syncs the checkbox.
 * Observer changes drive the list contents, its selection and its enabled state. User actions
 * write the server nodes, call the observer's Update and refresh the UI directly. The list box is
 * enabled only while auto selection is off.
 */
using System;
using System.Collections.Generic;
using System.Text;

using ResLibrary;

using HWServerConnection;
using SoftwarePatterns;
using VelmeTro.GUI;

namespace LASLife.Modules
{
    /// <summary>
    /// STED beam slider module derived from the STED beam slider designer class.
    /// </summary>
    public class ModuleSTEDBeamSlider : LASLife.Modules.ModuleSTEDBeamSliderDesigner
    {
        /// <summary>
        /// Created in the constructor and disposed in Dispose; every handler below dereferences it,
        /// so it must exist before any handler is wired.
        /// </summary>
        private IObserver m_Observer = null;

        public ModuleSTEDBeamSlider()
            :base()
        {
            m_Observer = SubjectManager.CreateObserver("ModuleSTEDBeamSlider");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.STEDBeamSlider.CurrentSlotPosition);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.STEDBeamSlider.CanDo);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.IsSTEDBeamSliderAutoSelectionEnabled);

            // CreateFilterModule subscribes SelectedIndexChanged before InitFilterWheelList sets
            // SelectedIndex, so the handler runs during construction; because the selected item's
            // ID equals the current slot, it writes nothing then.
            CreateFilterModule();
            InitFilterWheelList();
			InitCheckBoxAutoSelect();
        }


        /// <summary>
        /// The observer is disposed only on an explicit dispose (disposing true), before the base
        /// class releases its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_Observer != null)
                {
                    m_Observer.Dispose();
                }
            }
			base.Dispose(disposing);
        }



        /// <summary>Update whether enable the list box </summary>
        protected void UpdateEnableFlagListBox()
        {
            bool boUserSelMode = true;
            // With auto selection on, the list is disabled so the user cannot pick a slot by hand.
            if ((bool)ServerStateNode_Root.Instance.Confocal.HWParameter.IsSTEDBeamSliderAutoSelectionEnabled.Get())
            {
                boUserSelMode = false;
            }
            m_ListBoxBeamSliderWheelLeft.Enabled = boUserSelMode;
        }

        
        /// <summary>
        /// Observer update
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnUpdateObserver(object sender, EventArgs e)
        {
            // Each registered entry is checked separately, so one update can rebuild the list,
            // reselect it and refresh the checkbox in turn; a CanDo change rebuilds the whole
            // list.
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.STEDBeamSlider.CanDo))
            {
                InitFilterWheelList();
            }
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.STEDBeamSlider.CurrentSlotPosition))
            {
                UpdateListBoxSelection();
            }
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.IsSTEDBeamSliderAutoSelectionEnabled))
            {
                m_CheckBoxAutoSelect.Checked = (bool)ServerStateNode_Root.Instance.Confocal.HWParameter.IsSTEDBeamSliderAutoSelectionEnabled.Get();
                UpdateEnableFlagListBox();
            }
        }


        /// <summary> Creating the filter module by subscribing all callbacks </summary>
		protected void CreateFilterModule()
        {
            m_ListBoxBeamSliderWheelLeft.SelectedIndexChanged += new EventHandler(m_ListBoxBeamSliderWheelLeft_SelectedIndexChanged);
			m_CheckBoxAutoSelect.Click += new EventHandler(m_CheckBoxAutoSelect_Click);
            
            UpdateEnableFlagListBox();
        }


		/// <summary>
		/// Runs after the click has toggled Checked, so the new state is written to the server
		/// flag, then the observer's Update is called and the list enablement is refreshed
		/// directly.
		/// </summary>
		private void m_CheckBoxAutoSelect_Click(object sender, EventArgs e)
		{
			//set attribute value
			ServerStateNode_Root.Instance.Confocal.HWParameter.IsSTEDBeamSliderAutoSelectionEnabled.Set(m_CheckBoxAutoSelect.Checked);

			//update observer
			m_Observer.Update();

			//update list box enable state
			UpdateEnableFlagListBox();
		}



        /// <summary> ListBoxBeamSliderWheelLeft Selected Item changed </summary>
        private void m_ListBoxBeamSliderWheelLeft_SelectedIndexChanged(object sender, EventArgs e)
        {
            // retrieve current actual slot ID
            int currentSlotId = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.STEDBeamSlider.CurrentSlotPosition.Get();
            // The selected ID is written only if it differs from the current slot and lies within
            // SlotIndexMin..SlotIndexMax; e.g. min 0, max 3, current 1: choosing ID 2 writes 2,
            // choosing ID 1 or ID 5 writes nothing.
            int currentSlotMax = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.STEDBeamSlider.SlotIndexMax.Get();
            int currentSlotMin = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.STEDBeamSlider.SlotIndexMin.Get();

            // retrieve slot information for current item
            ComboItem selItem = (ComboItem)m_ListBoxBeamSliderWheelLeft.SelectedItem;
            // SelectedItem is null when nothing is selected, for instance while Items.Clear
            // empties the list during a rebuild.
            if (selItem == null)
            {
                return;
            }

            // adjust if new slot is different
            if (currentSlotId != (int)selItem.ID && currentSlotMax >= (int)selItem.ID &&
                currentSlotMin <= (int)selItem.ID)
            {
                // After the write, the observer's Update is called and the list selection is
                // re-synced to the stored slot.
                ServerStateNode_Root.Instance.Confocal.HWParameter.STEDBeamSlider.CurrentSlotPosition.Set((int)selItem.ID);
                m_Observer.Update();
                UpdateListBoxSelection();
            }
        }

        /// <summary> Create the List Box for the beam slider </summary>
        protected void InitFilterWheelList()
        {
            // Any exception is traced and reported in a message box; the list may then be left
            // empty or partly filled.
            try
            {
                // reset listbox item
                m_ListBoxBeamSliderWheelLeft.Items.Clear();

                // retrieve list of filters that are present in the beam slider
                bool hasBeamSlider = ServerStateNode_Root.Instance.Confocal.HWParameter.STEDBeamSlider.CanDo.Value;
                if (hasBeamSlider)
                {
                    // retrieve current slot id
                    int curSlotID = ServerStateNode_Root.Instance.Confocal.HWParameter.STEDBeamSlider.CurrentSlotPosition.Value;

                    // IDs are enumeration positions 0, 1, 2..., so each item's index equals its
                    // ID; SelectedIndex = curSlotID relies on this, e.g. three filters and slot 2
                    // select the third item.
                    int id = 0;
                    foreach (ServerStateNode_Filter filter in ServerStateNode_Root.Instance.Confocal.HWParameter.STEDBeamSlider)
                    {
                        ComboItem labelled = new ComboItem((string)filter.FilterName.Get(), id++);
                        m_ListBoxBeamSliderWheelLeft.Items.Add(labelled);
                    }
                    
                    m_ListBoxBeamSliderWheelLeft.SelectedIndex = curSlotID;
                }

                // The frame is enabled only when a beam slider is present; without one the list
                // stays empty.
                m_FrameLabelBeamSliderWheel.Enabled = hasBeamSlider;
            }
            catch (Exception exp)
            {
                DebugSystem.Trace(exp.ToString());
                System.Console.WriteLine("Exception :" + exp.Message);
                RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_ConfigModuleBeamPath_MessageBox2"));
            }
        }
        
		
		/// <summary> Creating the checkbox to control auto selection</summary>
		protected void InitCheckBoxAutoSelect()
		{
			// The flag is read once here; later changes arrive through OnUpdateObserver.
			m_CheckBoxAutoSelect.Visible = true;
			m_CheckBoxAutoSelect.Checked = (bool)ServerStateNode_Root.Instance.Confocal.HWParameter.IsSTEDBeamSliderAutoSelectionEnabled.Get();
		}


        /// <summary> Update List Box Selection </summary>
        protected void UpdateListBoxSelection()
        {
            try
            {
                // check whether slider exists
                if (ServerStateNode_Root.Instance.Confocal.HWParameter.STEDBeamSlider.CanDo.Value)
                {
                    int currentSlotId = ServerStateNode_Root.Instance.Confocal.HWParameter.STEDBeamSlider.CurrentSlotPosition.Value;

                    // loop through list of items to find matching id
                    for (int i = 0; i < m_ListBoxBeamSliderWheelLeft.Items.Count; i++)
                    {
                        ComboItem item = (ComboItem)m_ListBoxBeamSliderWheelLeft.Items[i];
                        if ((int)item.ID == currentSlotId)
                        {
                            m_ListBoxBeamSliderWheelLeft.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                DebugSystem.Trace(exp.ToString());
            }
        }
    }
}
