/*
 * A panel with a single STED beam selection slider, built on the AOTF observer module. The
 * constructor stores the given node and registers its filter spectrum position with the inherited
 * observer. The slider is created only when the beam selection reports that it can be used, and
 * CheckSize keeps slider heights fixed while fitting the panel around its controls.
 */
using System;
using System.Drawing;

namespace LASLife.Modules
{
    /// <summary>
    /// Module - STED Beam Selection GUI
    /// </summary>
    public class ModuleZDonut : ModuleAOTFObserver
    {
        private ModuleZDonutSlider _Slider;
        public ModuleZDonutSlider Slider { get { return _Slider; } set { _Slider = value; } }

        private HWServerConnection.ServerStateNode_STEDBeamSelection NodeFW;

        /// <summary>
        /// Constructor
        /// </summary>
        public ModuleZDonut(HWServerConnection.ServerStateNode_STEDBeamSelection Node)
        {
            NodeFW = Node;
            Register();
            RelocateControls();
        }

        /// <summary>
        /// Register
        /// </summary>
        private void Register()
        {
            // m_Observer is inherited; this adds one more entry to it.
            m_Observer.Register(NodeFW.FilterSpectrumPos);
        }

        /// <summary>
        /// Create Controls
        /// </summary>
        protected override void CreateControls()
        {
            CreateSlider();
        }

        /// <summary>
        /// Update
        /// </summary>
        protected override void UpdateObserver(object source, EventArgs e)
        {
            base.UpdateObserver(source, e);
            m_Observer.HasEntryChanged(NodeFW.FilterSpectrumPos);
        }

        /// <summary>
        /// Create Slider
        /// </summary>
        public void CreateSlider()
        {
            // The slider is bound to the root's STEDBeamSelection node, not to the node passed to
            // the constructor. It is placed at (m_NextPos, 40) with a width of 42.
            bool feasible = (bool)HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.STEDBeamSelection.CanDo.Get();
            if (feasible)
            {
                _Slider = new ModuleZDonutSlider(HWServerConnection.ServerStateNode_Root.Instance.Confocal.HWParameter.STEDBeamSelection);
                _Slider.Location = new Point(m_NextPos, 40);
                _Slider.Size = new System.Drawing.Size(42, m_nHeightOfSliderModule);
                _Slider.Text = "XY";
                Controls.Add(_Slider);
                // The panel width becomes m_NextPos and its height is kept.
                Size = new Size(m_NextPos, Height);
            }
        }

        public override Size CheckSize()
        {
            // Get the max width
            int maxWidth = 0;
            // The height target defaults to the parent's height, or to the panel's own height when
            // it has no parent.
            int parentHeight = Height;
            if (Parent != null)
            {
                parentHeight = Parent.Height;
            }

            int BottomPos = parentHeight;
            foreach (System.Windows.Forms.Control ctrl in Controls)
            {
                if (maxWidth < ctrl.Right && ctrl.Visible)
                {
                    maxWidth = ctrl.Right;
                }
                // Chekc the height of the buttons to avoid extending the height
                if (ctrl is ModuleAOTFSlider && ctrl.Height != m_nHeightOfSliderModule)
                {
                    ctrl.Height = m_nHeightOfSliderModule;
                    BottomPos = ctrl.Bottom + m_SpaceBottom;
                    OnSizeChanged();
                }
            }

            // Update the width of the module
            if (maxWidth + 8 > Width)
            {
                Size = new Size(maxWidth + 8,Height);
                OnSizeChanged();
            }
            if (BottomPos != Height)
                Height = BottomPos;

            maxWidth = Right;
            return Size;
        }
    }
}
