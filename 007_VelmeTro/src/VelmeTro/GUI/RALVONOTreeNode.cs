/*
 * Tree node that carries three extra flags, selected, cut and partly selected, beside the standard
 * node data.
 */
using System.Windows.Forms;


namespace VelmeTro.GUI
{    
    public class RALVONOTreeNode : TreeNode

    {
        /// <summary>
        /// The flags start false and are only stored; nothing in this class reacts when they
        /// change.
        /// </summary>
        private bool m_isSelected;
        private bool m_isCut;
        private bool m_isPartSelected;

        public RALVONOTreeNode()
        {
        }
        
        public RALVONOTreeNode (string text)
        : base (text)
        {
        }

        /// <summary>
        /// The children array is handed to the base as TreeNode[] through array covariance, so
        /// every child is a RALVONOTreeNode.
        /// </summary>
        public RALVONOTreeNode (string text, RALVONOTreeNode[] children)
        : base (text, (TreeNode[])children)
        {
        }

        public RALVONOTreeNode (string text, int imageIndex, int selectedImageIndex,
                            RALVONOTreeNode[] children)
        : base (text, imageIndex, selectedImageIndex, (TreeNode[])children)
        {
        }

        public bool IsSelected
        {   
            get
            {
                return m_isSelected;
            }
            set
            {   
                m_isSelected = value;
            }
        }

        public bool IsCut
        {   
            get
            {
                return m_isCut;
            }
            set
            {   
                m_isCut = value;
            }
        }
        /// <summary>
        /// Kept apart from IsSelected; setting one does not change the other.
        /// </summary>
        public bool IsPartSelected
        {
            get
            {
                return m_isPartSelected;
            }
            set
            {
                m_isPartSelected = value;
            }
        }

    }
}
