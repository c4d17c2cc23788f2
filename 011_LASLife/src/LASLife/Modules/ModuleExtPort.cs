/*
 * Shows the slots of an external detection filter wheel in a read-only combo box and keeps the
 * selection in step with server state. The constructor registers an observer on the wheel's
 * current slot and availability flag, then builds and fills the combo box. Server changes arrive
 * through OnUpdateObserver, which refills the list when availability changes and moves the
 * selection when the slot changes. User choices leave through the combo's change handler, which
 * writes the slot back. On dispose, a usable wheel is moved to the slot held in m_IndexMirror
 * before the observer is released.
 */
using System;
using VelmeTro.GUI;
using System.Drawing;
using System.Windows.Forms;
using HWServerConnection;
using ResLibrary;
using SoftwarePatterns;

namespace LASLife.Modules
{
    public class ModuleExtPort : LMSControlPanel
    {
        private IObserver m_Observer;
        private LMSComboBox m_ComboBoxExternalFW;
        /// <summary>
        /// Slot written on dispose: starts as SlotIndexMax, then becomes the index of the last
        /// filter whose name contains "Mirror" or "mirror", e.g. names A, Mirror 1, B give 1.
        /// </summary>
        private int m_IndexMirror;
        protected Bitmap m_Bitmap_Chain;

        public ModuleExtPort()
        {
            m_Observer = SubjectManager.CreateObserver("ModuleExtPort");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.CurrentSlotPosition);
            m_Observer.Register(ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.CanDo);
            // CreateControls must run before InitControl, which sizes the panel from the combo
            // box's Bottom.
            CreateControls();
            InitControl();
        }

        protected override void Dispose(bool disposing)
        {
            // Not inside a try, so a failing server read here escapes Dispose before the observer
            // and base are disposed.
            bool bCanDo = (bool)ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.CanDo.Get();
            if (bCanDo)
            {
                ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.CurrentSlotPosition.Set(m_IndexMirror);
                m_Observer.Update();
            }

            if (m_Observer != null) m_Observer.Dispose();
            base.Dispose(disposing);
        }

        private void OnUpdateObserver(object sender, EventArgs e)
        {
            // A change in availability rebuilds the whole list, not just the selection.
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.CanDo))
            {
                InitExternalFW();
            }

            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.CurrentSlotPosition))
            {
                try
                {
                    int slotIndex = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.CurrentSlotPosition.Get();
                    // Setting the index raises SelectedIndexChanged; the handler then sees the
                    // slot equal to the server value and writes nothing. An index outside the list
                    // throws and is only traced.
                    m_ComboBoxExternalFW.SelectedIndex = slotIndex;
                }
                catch (Exception exp)
                {
                    DebugSystem.Trace(exp.ToString());
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ResizeControls();
        }

        protected void InitControl()
        {
            LinkHelp("DLG_fcs_setup_imaging_x1_port.html");
            Text = "X1-Port";
            this.Name = "ModuleExtPort";
            m_Bitmap_Chain = ResObj.Instance.GetBitmap("ID_Bitmap_Chain");
            // With the combo at top 30 and height 23, the panel becomes 63 high.
            Height = m_ComboBoxExternalFW.Bottom + 10;
        }

        protected void CreateControls()
        {
            CreateExtPortControl();

            InitExternalFW();
        }

        protected void CreateExtPortControl()
        {
            m_ComboBoxExternalFW = new LMSComboBox();
            m_ComboBoxExternalFW.ReadOnly = true;
            m_ComboBoxExternalFW.Location = new Point(10, 30);
            m_ComboBoxExternalFW.Size = new Size(150, 23);
            m_ComboBoxExternalFW.SelectedIndexChanged += new EventHandler(m_ComboBoxExternalFW_SelectedIndexChanged);
            Controls.Add(m_ComboBoxExternalFW);
        }

        protected void InitExternalFW()
        {
            try
            {
                bool bCanDo = (bool)ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.CanDo.Get();
                if (bCanDo)
                {
                    int slotIndex = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.CurrentSlotPosition.Get();

                    // Items are cleared only when the wheel is usable, so an unusable wheel leaves
                    // any earlier list in place.
                    m_ComboBoxExternalFW.Items.Clear();
                    int index = 0;
                    m_IndexMirror = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.SlotIndexMax.Get();

                    foreach (ServerStateNode_Filter filter in ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW)
                    {
                        string name = (string)filter.FilterName.Get();
                        m_ComboBoxExternalFW.Items.Add(name);
                        // Only these two casings match; "MIRROR" would not.
                        if ((name.IndexOf("Mirror") >= 0) || (name.IndexOf("mirror") >= 0))
                        {
                            m_IndexMirror = index;
                        }
                        index++;
                    }

                    // Assumes server slot numbers match list positions starting at zero.
                    m_ComboBoxExternalFW.SelectedIndex = slotIndex;
                }

            }
            catch (Exception exp)
            {
                DebugSystem.Trace(exp.ToString());
                System.Console.WriteLine("Exception :" + exp.Message);
                RALVONOMessageBox.Show("Can't initialize external detection filter wheel.");
            }
        }

        private void ResizeControls()
        {
            // Centers the combo with a 10-pixel allowance, e.g. width 300 gives (300 - 160) / 2 =
            // 70; the top stays unchanged.
            int left = (Width - (m_ComboBoxExternalFW.Width + 10)) / 2;
            m_ComboBoxExternalFW.Location = new Point(left, m_ComboBoxExternalFW.Top);
        }

        private void m_ComboBoxExternalFW_SelectedIndexChanged(object sender, EventArgs e)
        {
            int slotIndex = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.CurrentSlotPosition.Get();
            int max = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.SlotIndexMax.Get();
            int min = (int)ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.SlotIndexMin.Get();

            // Writes only a real change inside [min, max]; an index of -1, as after Clear, passes
            // only if min is -1 or lower.
            if ((slotIndex != m_ComboBoxExternalFW.SelectedIndex) && (max >= m_ComboBoxExternalFW.SelectedIndex) && (min <= m_ComboBoxExternalFW.SelectedIndex))
            {
                ServerStateNode_Root.Instance.Confocal.HWParameter.ExDetFW.CurrentSlotPosition.Set(m_ComboBoxExternalFW.SelectedIndex);
                m_Observer.Update();
            }
        }

    }
}
