/*
 * Shows a borderless, topmost drop-down window that holds a tree of cloned nodes for a tree-style
 * combo box. The constructor copies the caller's nodes and view settings, then selects the node
 * whose depth-first position matches the given index. Hovering moves the selection, and a click
 * raises SelectionChanged with the node's text and depth-first index, then a timer closes the form
 * once the left button is released. The arrow keys step the selection by depth-first position, and
 * Enter, Tab and Escape close the form. The static counter m_nIndex is shared by both tree walks,
 * so it must be reset to zero before each walk.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using VelmeTro.Delegates;
using VelmeTro.GUI;
using VelmeTro.General;
using VelmeTro.Win32;

namespace VelmeTro.SubControls
{
    [ToolboxItem(false)]
    public class TreeComboBoxPopUpForm : System.Windows.Forms.Form
    {
        #region Event
        public event ComboSelectionChangedEventHandler SelectionChanged;
        #endregion Event

        #region Attributes
        private System.ComponentModel.IContainer components;
        private Control parent;
        private ComboTreeView    m_TreeView;        
        private Timer   m_CloseTimer = new Timer();

        private int     m_DropDownWidth;
        private int     m_VisibleItems;
        /// <summary>
        /// Running depth-first position counter used by both tree walks; being static, it is shared
        /// by every instance of this form.
        /// </summary>
        private static int m_nIndex;
        #endregion Attributes

        #region Constructor
        public TreeComboBoxPopUpForm(Control parent, int visibleItems, string selectedText, int dropDownWidth, LMSTreeView treeview, int nSelectedIndex, int nRadius)
        {
            this.parent = parent;
            m_DropDownWidth = dropDownWidth;
            m_VisibleItems = visibleItems;
            m_CloseTimer.Interval = 100;
            m_CloseTimer.Tick += new EventHandler(m_CloseTimer_Tick);
            InitializeComponent();

            // Each node is cloned because a TreeNode can belong to only one tree view at a time.
            foreach (TreeNode node in treeview.Nodes)
            {
                TreeNode tmpNode = (TreeNode)node.Clone();
                m_TreeView.Nodes.Add(tmpNode); 
            }
            m_nIndex = 0;
            SelectIndexBasedNode(m_TreeView.Nodes, nSelectedIndex);
            m_TreeView.Indent = treeview.Indent;
            m_TreeView.PathSeparator = treeview.PathSeparator;
            m_TreeView.ImageIndex = treeview.ImageIndex;
            m_TreeView.ImageList = treeview.ImageList;
            m_TreeView.Collapsible = false;
			m_TreeView.ComboRadius = nRadius;
			m_TreeView.ItemHeight = 18;
            m_TreeView.SystemImageList = treeview.SystemImageList;
            
            this.Width = m_DropDownWidth;
            // Sizes the popup to show exactly the requested rows, e.g. 18 pixels times 8 visible
            // items gives 144.
            this.Height = m_TreeView.ItemHeight * m_VisibleItems;
            SetCornerType(RoundedCorner.Bottom);
            BackColor = LMSColor.SignalGray;
        }

		/// <summary>
		/// Ticks every 100 ms after a click and closes the form on the first tick at which the left
		/// mouse button is no longer held.
		/// </summary>
		void m_CloseTimer_Tick(object sender, EventArgs e)
		{
			if ((Control.MouseButtons & MouseButtons.Left) == 0)
			{
				m_CloseTimer.Stop();
				// Mono closes no disabled form.
				this.Enabled = true;
				this.Close();
			}
		}

        /// <summary>
        /// Numbers nodes in pre-order, counting collapsed children too: for root A with children A1
        /// and A2, then root B, the numbers are A=0, A1=1, A2=2, B=3. It writes the selected node's
        /// number into nIndex and leaves nIndex unchanged if no node is selected.
        /// </summary>
        public void GetSelectedNodeIndex(TreeNodeCollection parentNodes, ref int nIndex)
        {
            foreach (TreeNode node in parentNodes)
            {
                if (node.IsSelected == true)
                {
                    nIndex = m_nIndex;    
                }
                m_nIndex++;
                GetSelectedNodeIndex(node.Nodes, ref nIndex);
            }
        }

        /// <summary>
        /// Uses the same numbering as GetSelectedNodeIndex and selects the node whose number equals
        /// nIndex; for -1 or an index past the last node, the selection stays as it was.
        /// </summary>
        private void SelectIndexBasedNode(TreeNodeCollection parentNodes, int nIndex)
        {
            foreach (TreeNode node in parentNodes)
            {
                if (nIndex == m_nIndex)
                {
                    SelectedNode = node;   
                }
                m_nIndex++;
                SelectIndexBasedNode(node.Nodes, nIndex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
        
                m_CloseTimer.Tick -= new EventHandler(m_CloseTimer_Tick);
            
                if (!m_TreeView.IsDisposed)
                {
                    m_TreeView.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            m_TreeView = new ComboTreeView();
            SuspendLayout();
            // 
            // treeView
            //             
            m_TreeView.BorderColor = Color.FromArgb(35,39,46);
			m_TreeView.AllowAfterSelectIfSelected = false;
            m_TreeView.ComboRadius = 18;
            m_TreeView.Dock = DockStyle.Fill;
            m_TreeView.Font = new Font("UniversCond", 8f);
            m_TreeView.ImageList = null;
            m_TreeView.Indent = 19;
            m_TreeView.IsVScrollVisible = false;
            m_TreeView.ItemHeight = 18;
            m_TreeView.LabelEdit = false;
            m_TreeView.RALVONOContextMenu = null;
            m_TreeView.Location = new Point(0,0);
            m_TreeView.Name = "m_TreeView";
            m_TreeView.PathSeparator = @"\";
            m_TreeView.SelectedImageIndex = -1;
            m_TreeView.Size = new Size(192,120);
            m_TreeView.SystemImageList = null;
            m_TreeView.TabIndex = 0;
            m_TreeView.UseDefaultToolTips = true;

            m_TreeView.InternalMouseWheel += new MouseEventHandler(m_TreeView_MouseWheel);
            m_TreeView.InternalMouseDown += new MouseEventHandler(m_TreeView_MouseDown);
            m_TreeView.InternalMouseMove += new MouseEventHandler(m_TreeView_MouseMove);  
            // 
            // TreeComboBoxPopUpForm
            //             
            AutoScaleBaseSize = new Size(5,13);
            BackColor = SystemColors.Control;
            ClientSize = new Size(192,120);
            ControlBox = false;
			Name = "TreeComboBoxPopUpForm";
            Controls.Add(m_TreeView);      
            FormBorderStyle = FormBorderStyle.None;      
            ShowInTaskbar = false;
            TopMost = true;          
            Resize += new EventHandler(ComboBoxPopUpForm_Resize);

            ResumeLayout(false);
        }

        /// <summary>
        /// GetNodeAt returns null over empty space, so hovering below the last row clears the
        /// selection; focus is then handed back to the owning control.
        /// </summary>
        private void m_TreeView_MouseMove(object sender, MouseEventArgs e)
        {
            TreeNode hoverNode = m_TreeView.GetNodeAt(e.X, e.Y);
            if (m_TreeView.SelectedNode != hoverNode)
            {
                m_TreeView.SelectedNode = hoverNode;
            }
            if (!parent.Focused) parent.Focus();
        }

        /// <summary>
        /// The form is disabled while the timer waits for the button release; the tick handler
        /// re-enables it before closing.
        /// </summary>
        private void m_TreeView_MouseDown(object sender, MouseEventArgs e)
        {
            OnSelectionChanged();
            this.Enabled = false;
            m_CloseTimer.Start();
        }
        
        private void m_TreeView_MouseWheel(object sender, MouseEventArgs e)
        {  
            m_TreeView.SendMouseWheelEvent(sender, e);
        }

        private void ComboBoxPopUpForm_Resize(object sender, EventArgs e)
        {   
            if (Width != m_DropDownWidth) 
            {
                Width = m_DropDownWidth;
            }
        }

        public void SendMouseWheelEvent(object sender, MouseEventArgs e)
        { 
            m_TreeView.SendMouseWheelEvent(sender, e);
        }

        /// <summary>
        /// Down and Up find the current position and select the next or previous one: with position
        /// 2 selected, Down asks for 3 and Up asks for 1. With nothing selected, nIndex stays -1,
        /// so Down selects node 0.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (msg.Msg == RALVONOHelper.WM_KEYDOWN) // RALVONOHelper.WM_KEYDOWN = 256
            {
                if (keyData == Keys.Down)
                {
                    // Handle down key
                    Console.WriteLine("Popup: KeyDown\n");
                    m_nIndex = 0;
                    int nIndex = -1;
                    GetSelectedNodeIndex(m_TreeView.Nodes, ref nIndex);

                    m_nIndex = 0;
                    SelectIndexBasedNode(m_TreeView.Nodes, ++nIndex);
                    return true;
                }
                if (keyData == Keys.Up)
                {
                    // Handle up key
                    Console.WriteLine("Popup: KeyUp\n");
                    m_nIndex = 0;
                    int nIndex = -1;
                    GetSelectedNodeIndex(m_TreeView.Nodes, ref nIndex);

                    m_nIndex = 0;
                    SelectIndexBasedNode(m_TreeView.Nodes, --nIndex);
                    return true;
                }
                if (keyData == Keys.Escape)
                {
                    Close();
                    return true;
                }
                if (keyData == Keys.Return)
                {
                    SelectedNode = m_TreeView.SelectedNode;
                    Close();
                    return true;
                }
                if (keyData == Keys.Tab)
                {
                    SelectedNode = m_TreeView.SelectedNode;
                    Close();
                    // Tab closes the popup and also passes the key on to the base handler, unlike
                    // Enter and Escape.
                    return base.ProcessCmdKey(ref msg, keyData);
                }
            } 
            // Every other key and message is reported as handled, so none of them reaches the base
            // processing.
            return true;
        }

        /// <summary>
        /// Raises the event only when a node is selected, sending the node's text and its pre-order
        /// index.
        /// </summary>
        private void OnSelectionChanged()
        {
            if (m_TreeView.SelectedNode != null)
            {
                m_nIndex = 0;
                int nIndex = -1;

                GetSelectedNodeIndex(m_TreeView.Nodes, ref nIndex);

                ComboSelChangedEventArgs arg = new ComboSelChangedEventArgs(m_TreeView.SelectedNode.Text, nIndex);
                if (SelectionChanged != null)
                {
                    this.SelectionChanged(this, arg);
                }
            }
        }

        /// <summary>
        /// Has an empty body, so the call in the constructor has no effect.
        /// </summary>
        public void SetCornerType(RoundedCorner corner)
        { 
        }
        #endregion

        #region Methods'n'Props
        public TreeNode SelectedNode
        {
            get
            {
                return m_TreeView.SelectedNode;
            }
            set
            {
                m_TreeView.SelectedNode = value;        
            }
        }

		/// <summary>
		/// Returns the control that was passed to the constructor, not the form's container.
		/// </summary>
		public Control Parent
		{
			get
			{
				return parent;
			}
		}
        #endregion Methods'n'Props
	}//End Class
}//End namespace
