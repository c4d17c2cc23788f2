/*
 * Describes one entry of a RALVONOWorkflowBar: its text, ID and active, disabled and attention
 * states, plus public layout fields and bitmaps. When the item knows its bar through m_Control,
 * changing Text, Attention, Disabled or Active calls Refresh on that bar so the change shows at
 * once; ID changes do not. The item also owns a component container that Dispose releases.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;


using VelmeTro.GUI;

namespace VelmeTro.SubControls
{
        
    [ToolboxItem(false)]
    public class WorkflowItem : System.ComponentModel.Component
    {
        string m_Text = null;
        object m_ID = null;
        bool m_Active = false;
        bool m_Disabled;
        bool m_Attention = false;

        /// <summary>
        /// None of these public fields is set in this class, so their values come from outside
        /// code; Index only reads m_Index.
        /// </summary>
        public int m_Index;
        public bool m_MouseOver = false;
        public Region m_RegionTop = null;
        public Region m_RegionActiveTop = null;
        public Region m_RegionBottom = null;
        public Rectangle m_LabelRectangle = new Rectangle();
        public Region m_RegionClick = null;
        public Rectangle m_PictureRect = new Rectangle();
        
        public Bitmap BitmapDisabled;
        public Bitmap BitmapActive;

        /// <summary>
        /// Back-reference to the owning bar; while it is null, property changes are stored without
        /// any refresh.
        /// </summary>
        internal RALVONOWorkflowBar m_Control = null;

        private Container components = null;

        public WorkflowItem()
        {
            InitializeComponent();
            // Text starts as an empty string rather than null.
            m_Text = "";
            
            m_Disabled = false;
            m_Attention = false;

        }

        /// <summary>
        /// The container is released only on explicit disposal, not on a finalizer call.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region "Private Methods"
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        
        #endregion
        #region "Public Properties"
        #region "Public Properties - Text"
        
        [Category("Item Properties")]
        [Description("Text of the workflow item.")]
        [Bindable(true)]
        public string Text
        {
            get { 
                return m_Text; 
            }
            set { 
                m_Text = value;
                // The value is stored before Refresh so the bar redraws with the new text.
                if (m_Control != null)
                {
                    m_Control.Refresh();
                }
            }
        }

        #endregion
        #region "Public Properties - Attention"
        [Category("Item Properties")]
        [Description("Attention state of the workflow item.")]
        [Bindable(true)]
        public bool Attention
        {
            get
            {
                return m_Attention;
            }
            set
            {
                m_Attention = value;
                if (m_Control != null)
                {
                    m_Control.Refresh();
                }
            }
        }

        #endregion
        #region "Public Properties - Disabled"
        
        [Category("Item Properties")]
        [Description("Set the disable state of the workflow item.")]
        [Bindable(true)]
        public bool Disabled
        {
            get { 
                return m_Disabled; 
            }
            set { 
                m_Disabled = value;
                if (m_Control != null)
                {
                    m_Control.Refresh();
                }
            }
        }
        #endregion
        #region "Public Properties - ID"
        
        [Category("Item Properties")]
        [Description("ID of the item.")]
        [Bindable(true)]
        public object ID
        {
            get { 
                return m_ID; 
            }
            // Unlike the other setters, this one does not refresh the bar.
            set { 
                m_ID = value;
            }
        }
        #endregion
        #region "Public Properties - Active State"
        
        [Category("Item Properties")]
        [Description("Activation state of the item.")]
        [Bindable(true)]
        public bool Active
        {
            get { 
                return m_Active; 
            }
            set { 
                m_Active = value;
                if (m_Control != null)
                {
                    m_Control.Refresh();
                }
            }
        }
        #endregion
        #region "Public Properties - Item Index"
        /// <summary>
        /// Read-only here; the value is whatever was last written to the public m_Index field, 0 by
        /// default.
        /// </summary>
        public int Index
        {
            get
            {
                return m_Index;
            }
        }
        #endregion
        #endregion
    }
}
