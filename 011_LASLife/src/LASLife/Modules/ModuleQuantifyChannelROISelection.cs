/*
 * A Windows Forms control panel shows two checked lists side by side, ROIs on the left and
 * channels on the right, each mirroring an ArrayList of ROIChannelInfo held in a subject entry. An
 * observer registered on both list entries and a visibility flag calls UpdateUIChannelsAndRois
 * when a list entry changes. That method rebuilds both lists, sets the visibility entry and
 * resizes the panel. A checkbox click flips the Selection of the matching info, writes the list
 * back to its entry and calls Update on the observer. The _Global subclass switches the watched
 * entries whenever the current intensity tool changes.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using SoftwarePatterns;
using VelmeTro.GUI;
using MacroInterface;

using ResLibrary;

namespace LASLife.Modules
{
    public class ModuleQuantifyChannelROISelection : LMSControlPanel
    {
        /// <summary>
        /// Receives change notifications for the list entries and the visibility entry; disposed in
        /// Dispose.
        /// </summary>
        protected IObserver m_Observer = null;
        /// <summary>
        /// The subclass replaces this and the channel entry when the tool changes, so handlers
        /// always read the list through the field instead of keeping a copy.
        /// </summary>
        protected ITSubjectEntry<ArrayList> m_ROIListEntry = null;
        protected ITSubjectEntry<ArrayList> m_ChannelListEntry = null;
        
        private LMSCheckedListBox m_ROIFrameList = null;
        private LMSCheckedListBox m_ChannelFrameList = null;
        /// <summary>
        /// Shared visibility flag from the quantification subject node; set true whenever either
        /// list has at least one item.
        /// </summary>
        protected ITSubjectEntry<bool> m_IsVisible = null;
        /// <summary>
        /// Gap in pixels at the panel edges, below the caption and between the two lists.
        /// </summary>
        private int m_nDistBorder = 6;




        public ModuleQuantifyChannelROISelection(ITSubjectEntry<ArrayList> ROIListEntry, ITSubjectEntry<ArrayList> ChannelListEntry)
            : base()
        {
            LinkHelp("DLG_quantify_select_channels_and_rois.html");

            m_ROIListEntry = ROIListEntry;
            m_ChannelListEntry = ChannelListEntry;

            Text = ResObj.Instance.GetString("ID_ModuleQuantifyChannelROISelection_Header");

            // Must be assigned before CreateObserver, which registers it.
            m_IsVisible = Quantification.QuantificationSubjectNode.Instance.ChannelRoiSelectionVisible;


            // The entries and the flag must be set before the observer registers them, and the
            // controls must exist before UpdateUIChannelsAndRois uses both list boxes.
            CreateObserver();
            CreateControls();

            UpdateUIChannelsAndRois();
        }

        private void CreateObserver()
        {
            m_Observer = SubjectManager.CreateObserver("ModuleQuantifyChannelROISelection");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

            m_Observer.Register(m_ROIListEntry);
            m_Observer.Register(m_ChannelListEntry);
            m_Observer.Register(m_IsVisible);

            m_Observer.Update();


        }


        protected override void Dispose(bool disposing)
        {
            // The observer is disposed whether or not disposing is true, before the base class
            // releases its own resources.
            if (m_Observer != null)
            {
                m_Observer.Dispose();
            }
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }


        private void CreateControls()
        {
            m_ROIFrameList = new LMSCheckedListBox();
            m_ROIFrameList.Name = "m_ROIFrameList";
            m_ROIFrameList.SelectionMode = SelectionMode.One;	// NOTE: Need this so that ItemCheck events get fired
            m_ROIFrameList.ItemCheck += OnROIFrameListSelectedItemWillChange;
            // A single click toggles the check box and raises ItemCheck.
            m_ROIFrameList.CheckOnClick = true;
            // Width is replaced by ResizeDisplayArea; this height is only the starting one.
            m_ROIFrameList.Size = new Size(50, 20);


            m_ChannelFrameList = new LMSCheckedListBox();
            m_ChannelFrameList.Name = "m_ChannelFrameList";
            m_ChannelFrameList.SelectionMode = SelectionMode.One;	// NOTE: Need this so that ItemCheck events get fired
            m_ChannelFrameList.ItemCheck += OnChannelFrameListSelectedItemWillChange;
            m_ChannelFrameList.CheckOnClick = true;
            m_ChannelFrameList.Size = new Size(50, 20);

            Controls.Add(m_ROIFrameList);
            Controls.Add(m_ChannelFrameList);

        }



        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            

            // Layout is skipped while the base-class animation flag is set.
            if (m_bDoAnimation == false)
            {
                ResizeDisplayArea();
            }
        }


        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // Re-laid out on every visibility change, animated or not.
            ResizeDisplayArea();
        }



        protected void OnUpdateObserver(object sender, EventArgs e)
        {
            OnUpdate();
        }


        protected virtual void OnUpdate()
        {
            // Both checks run the same rebuild, so it runs twice when both lists changed; a change
            // of m_IsVisible alone causes no rebuild.
            if (m_Observer.HasEntryChanged(m_ROIListEntry))
            {
                UpdateUIChannelsAndRois();
            }

            if (m_Observer.HasEntryChanged(m_ChannelListEntry))
            {
                UpdateUIChannelsAndRois();
            }
        }

        protected void UpdateUIChannelsAndRois()
        {
            // ROIs

            m_ROIFrameList.Items.Clear();

            // Each element must be a ROIChannelInfo, or the cast in the foreach throws
            // InvalidCastException.
            ArrayList ROIList = (ArrayList)m_ROIListEntry.Get();

            int nCount = 0;
            foreach (Quantification.ROIChannelInfo ROIChannelInfo in ROIList)
            {
                string pattern = "\\";
                char[] tokens = pattern.ToCharArray();

                // The display name is the second backslash-separated part when there is one:
                // "Series1\ROI 2\x" shows "ROI 2", while a name with no backslash is shown whole.
                // The full info stays on the item, so matching later uses the full name.
                string[] subString = ROIChannelInfo.name.Split(tokens);
                String strName = ROIChannelInfo.name;
                if (subString.GetLength(0) >= 2)
                {
                    strName = subString[1];
                }

                m_ROIFrameList.Items.Add(new Quantification.Helpers.ROIChannelObject(strName, ROIChannelInfo));

                bool bCheck = ROIChannelInfo.Selected;
                // nCount is the index of the item just added, so each check state lands on its own
                // item.
                m_ROIFrameList.SetItemChecked(nCount, bCheck);
                nCount++;
            }
            // Visible rows are clamped to 2..15: 0 items gives 2, 7 gives 7 and 40 gives 15.
            m_ROIFrameList.VisibleItems = Math.Max(Math.Min(nCount, 15), 2);
            m_ROIFrameList.UpdateAutoSize();

            
            // Channels

            m_ChannelFrameList.Items.Clear();

            ArrayList ChannelList = (ArrayList)m_ChannelListEntry.Get();

            nCount = 0;
            foreach (Quantification.ROIChannelInfo ChannelInfo in ChannelList)
            {
                m_ChannelFrameList.Items.Add(new Quantification.Helpers.ROIChannelObject(ChannelInfo.name, ChannelInfo));

                bool bCheck = ChannelInfo.Selected;
                m_ChannelFrameList.SetItemChecked(nCount, bCheck);
                nCount++;
            }
            m_ChannelFrameList.VisibleItems = Math.Max(Math.Min(nCount, 15), 2);
            m_ChannelFrameList.UpdateAutoSize();

            // Visibility

            if ((ChannelList.Count == 0) && (ROIList.Count == 0))
            {
                m_IsVisible.Set(false);
            }
            else
            {
                m_IsVisible.Set(true);
            }

            // Height

            {
                // ResizeDisplayArea also lays out the lists. Its height is adopted only when it
                // differs and the panel is in Full state, and then a size-changed event is sent.
                Size DisplayAreaSize = ResizeDisplayArea();

                if (Height != DisplayAreaSize.Height
                && PanelState == ControlPanelState.Full)
                {
                    Height = DisplayAreaSize.Height;
                    SendSizeChangedEvent();
                }
            }



        }

        // Return the required size
        private Size ResizeDisplayArea()
        {
            // Both lists start below the caption. Each is half of the width left after three gaps:
            // a width of 306 gives (306-18)/2 = 144, and the channel list starts at 6+144+6 = 156.
            m_ROIFrameList.Location = new Point(m_nDistBorder, CaptionHeight + m_nDistBorder);
            m_ROIFrameList.Size = new Size((Width - 3 * m_nDistBorder) / 2, m_ROIFrameList.Height);

            m_ChannelFrameList.Location = new Point(m_ROIFrameList.Right + m_nDistBorder, CaptionHeight + m_nDistBorder);
            m_ChannelFrameList.Size = new Size(m_ROIFrameList.Width, m_ChannelFrameList.Height);

            // An empty list is hidden, but its Bottom still counts in the required height because
            // Bottom does not depend on Visible.
            m_ROIFrameList.Visible = m_ROIFrameList.Items.Count > 0;
            m_ChannelFrameList.Visible = m_ChannelFrameList.Items.Count > 0;

            // The required height is the lower list's bottom plus one gap.
            int nHeight = Math.Max(m_ROIFrameList.Bottom, m_ChannelFrameList.Bottom) + m_nDistBorder;

            return new Size(Width, nHeight);
        }



        /// <summary>
        /// The event arguments are ignored; only the flag tells which list and which entry to use.
        /// </summary>
        private void OnROIFrameListSelectedItemWillChange(object sender, EventArgs e)
        {
            ChannelROIFrameListSelectedItemWillChange(true);
        }
        private void OnChannelFrameListSelectedItemWillChange(object sender, EventArgs e)
        {
            ChannelROIFrameListSelectedItemWillChange(false);
        }
        private void ChannelROIFrameListSelectedItemWillChange(bool bROIsChanged)
        {
            LMSCheckedListBox FrameListToUse = bROIsChanged ? m_ROIFrameList : m_ChannelFrameList;
            ArrayList DataSeriesList = (ArrayList)(bROIsChanged? m_ROIListEntry.Get() : m_ChannelListEntry.Get());
            ITSubjectEntry<ArrayList> SubjectToUpdate = bROIsChanged ? m_ROIListEntry : m_ChannelListEntry;
            // The item is taken from SelectedItem, not from the event index; when nothing is
            // selected the method changes nothing.
            Quantification.Helpers.ROIChannelObject ROIChannHelper = (Quantification.Helpers.ROIChannelObject)FrameListToUse.SelectedItem;
            if (ROIChannHelper != null)
            {
                Quantification.ROIChannelInfo ROIChannInfo = (Quantification.ROIChannelInfo)ROIChannHelper.Tag;
                foreach (Quantification.ROIChannelInfo DataSerInfo in DataSeriesList)
                {
                    string InfoName = DataSerInfo.name;
                    // String.CompareTo is culture-sensitive, and the break means only the first
                    // info with an equal full name is changed.
                    if (ROIChannInfo.name.CompareTo(InfoName) == 0) // take the one which identifies the ROI or Channel name
                    {
                        int nIdx = FrameListToUse.Items.IndexOf(ROIChannHelper);
                        // GetItemChecked is read here while handling ItemCheck, so it still returns
                        // the state from before the click; the new state is its inverse.
                        bool bSelected = !FrameListToUse.GetItemChecked(nIdx);
                        DataSerInfo.Selection = bSelected ? 1 : 0;
                        break;
                    }
                }
                // Writes each Selection value with its index to the trace output.
                int nCount = 0;
                string strText = bROIsChanged ? "ROI" : "Channel";
                foreach (Quantification.ROIChannelInfo DataSerInfo in DataSeriesList)
                {
                    Trace.WriteLine("Selected " + strText + "[" + nCount + "].Selection = " + DataSerInfo.Selection);
                    nCount++;
                }

                // The list was changed in place, so the same instance is set back into its entry,
                // and Update is then called on the observer.
                SubjectToUpdate.Set(DataSeriesList);
                m_Observer.Update();

            }
        }
    }

    public class ModuleQuantifyChannelROISelection_Global : LASLife.Modules.ModuleQuantifyChannelROISelection
    {

        /// <summary>
        /// The base constructor registers the line-profile entries first; registering the tool
        /// entry and calling UpdateSubjectEntries then switches to the pair for the current tool.
        /// </summary>
        public ModuleQuantifyChannelROISelection_Global()
            : base(Quantification.QuanificationLogic.Instance.QuantifyEntries.LineProfileEntries.ROISelection, Quantification.QuanificationLogic.Instance.QuantifyEntries.LineProfileEntries.ChannelSelection)
        {
            m_Observer.Register(Quantification.QuanificationLogic.Instance.QuantifyEntries.CurrentIntensityTool); // To set the correct subjects to see
            UpdateSubjectEntries();
        }


        private void UpdateSubjectEntries()
        {
            // The old entries are unregistered before the fields are replaced; otherwise they
            // would stay registered and keep raising updates.
            m_Observer.UnRegister(m_ROIListEntry);
            m_Observer.UnRegister(m_ChannelListEntry);

            Quantification.QuanificationLogic.SQuantifySubjectEntries QuantifyEntries = Quantification.QuanificationLogic.Instance.QuantifyEntries;
            // The cast assumes the tool entry holds an EQuantifyIntensityToolType value.
            Quantification.EQuantifyIntensityToolType QuantifyIntensityToolType = (Quantification.EQuantifyIntensityToolType)QuantifyEntries.CurrentIntensityTool.Get();
            switch (QuantifyIntensityToolType)
            {
                case Quantification.EQuantifyIntensityToolType.LineProfile:
                    m_ROIListEntry = QuantifyEntries.LineProfileEntries.ROISelection;
                    m_ChannelListEntry = QuantifyEntries.LineProfileEntries.ChannelSelection;
                    break;
                case Quantification.EQuantifyIntensityToolType.StackProfile:
                    m_ROIListEntry = QuantifyEntries.StackProfileEntries.ROISelection;
                    m_ChannelListEntry = QuantifyEntries.StackProfileEntries.ChannelSelection;
                    break;
                case Quantification.EQuantifyIntensityToolType.Histogram:
                    m_ROIListEntry = QuantifyEntries.HistogramEntries.ROISelection;
                    m_ChannelListEntry = QuantifyEntries.HistogramEntries.ChannelSelection;
                    break;
                case Quantification.EQuantifyIntensityToolType.PSF:
                    m_ROIListEntry = QuantifyEntries.PSFEntries.ROISelection;
                    m_ChannelListEntry = QuantifyEntries.PSFEntries.ChannelSelection;
                    break;
                // Any other tool value falls back to the line-profile entries.
                default:
                    m_ROIListEntry = QuantifyEntries.LineProfileEntries.ROISelection;
                    m_ChannelListEntry = QuantifyEntries.LineProfileEntries.ChannelSelection;
                    break;
            }

            // The lists are rebuilt from the new entries before those entries are registered with
            // the observer.
            UpdateUIChannelsAndRois();

            m_Observer.Register(m_ROIListEntry);
            m_Observer.Register(m_ChannelListEntry);
        }

        protected override void OnUpdate()
        {
            // A tool change is handled first so that base.OnUpdate then checks the newly chosen
            // entries.
            if (m_Observer.HasEntryChanged(Quantification.QuanificationLogic.Instance.QuantifyEntries.CurrentIntensityTool))
            {
                UpdateSubjectEntries();
            }
            base.OnUpdate();
        }

    }
}
