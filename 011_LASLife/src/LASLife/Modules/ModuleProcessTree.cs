using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

using VelmeTro.GUI;
using SoftwarePatterns;

using LASLife.Process;

namespace LASLife.Modules
{
	/// <summary>
	/// Description of ModuleProcessTree.
	/// </summary>
	public class ModuleProcessTree : LMSControlPanel
	{
        /// <summary>
        /// The observer is created in the constructor and disposed in Dispose. After Dispose this
        /// field is null.
        /// </summary>
        private IObserver m_Observer;

        private LMSTreeView m_TreeView;

        protected System.Drawing.Bitmap m_Bitmap_Chain;

        private ProcessSubjectNode m_ProcessSubject;

		/// <summary>
		/// InitControl must run before the observer is registered, because OnUpdateObserver writes
		/// into m_TreeView.
		/// </summary>
		public ModuleProcessTree()
		{
			m_ProcessSubject = ProcessSubjectNode.Instance;
			
            this.Text = ResLibrary.ResObj.Instance.GetString( "ID_ModuleProcessTree_Caption" );
            this.Name = "ModuleProcessTree";

            m_Bitmap_Chain = ResLibrary.ResObj.Instance.GetBitmap( "ID_Bitmap_Chain" );

            InitControl();
            

            //Create an observer for the navigation subject
            m_Observer = SubjectManager.CreateObserver( "ModuleProcessTree" );
            m_Observer.UpdateEvent += new ObserverUpdateHandler( OnUpdateObserver );
            m_Observer.Register( m_ProcessSubject.ProcessTreeNodes );
            m_Observer.Register( m_ProcessSubject.CurrentProcessControl );

            LinkHelp("DLG_process_tools.html");
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if ( m_Observer != null )
                {
                    m_Observer.Dispose();
                    m_Observer = null;
                }

            }
            base.Dispose( disposing );
        }

        private void InitControl()
        {
            m_TreeView = new LMSTreeView();

            this.SuspendLayout();

            Controls.Add( m_TreeView );


            m_TreeView.Anchor = ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                             | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right );
            m_TreeView.Location = new System.Drawing.Point( 8, 32 );
            // The tree keeps 8 px side margins and starts 32 px from the top. The anchors keep
            // those distances when the panel is resized.
            m_TreeView.Size = new System.Drawing.Size( Width - 16, Height - 80 );

            m_TreeView.AfterSelect += new TreeViewEventHandler( OnTreeViewAfterSelect );


            this.ResumeLayout( );
        }

		/// <summary>
		/// Gets called every time the observer gets an update event.
		/// </summary>
        private void OnUpdateObserver( object sender, EventArgs e )
		{
			// The whole tree is rebuilt from the subject's node list. The ArrayList cast requires
			// the subject to hold an ArrayList of TreeNode.
			if( m_Observer.HasEntryChanged( m_ProcessSubject.ProcessTreeNodes ) )
				{
                    // Show all process chain nodes
                    ArrayList ProcessChainList = (ArrayList)m_ProcessSubject.ProcessTreeNodes.Get();

                    // The tree is cleared first so the old nodes are detached before the new list
                    // is added. A TreeNode can belong to only one tree at a time.
                    m_TreeView.Nodes.Clear();

                    foreach ( TreeNode PTNode in ProcessChainList )
					{
                        m_TreeView.Nodes.Add( PTNode );
					}// end for
					
					// expand all nodes in the tree, when set the new tree
                    m_TreeView.ExpandAll();
				}
			// set the current selected node in the tree, when someone sets a new node
			if( m_Observer.HasEntryChanged( m_ProcessSubject.CurrentProcessControl ) )
				{
                // Only an empty value clears the selection. A non-empty value does not move the
                // selection to the matching node.
                if ( m_ProcessSubject.CurrentProcessControl.Value == "" )
                    {
                    m_TreeView.SelectedNode = null;
                    }
				}
        }

        /// <summary>
        /// Event handler which is called as soon as a node is selected.
        /// </summary>
        /// <param name="sender">the TreeView object</param>
        /// <param name="e">TreeView event info</param>
        private void OnTreeViewAfterSelect ( object sender, TreeViewEventArgs e )
        {
            // The node's Tag is passed on as the current tool. All observers are then notified,
            // and this panel is one of them.
            m_ProcessSubject.CurrentProcessControl.Set( e.Node.Tag );
                SubjectManager.Update();
            }
    }
}
