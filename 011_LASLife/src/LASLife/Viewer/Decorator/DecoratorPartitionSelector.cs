using System;
using CommonDataStructures;

namespace LASLife.Viewer.Decorator
{
    /// <summary>
    /// Decorator for selecting viewer parititions.
    /// </summary>
    public class DecoratorPartitionSelector : BDecorator
    {
        /// <summary>
        /// The standard constructor.
        /// </summary>
        public DecoratorPartitionSelector(ViewerControlMultiple associatedViewerControl)
            : base(associatedViewerControl)
        {
        }
        /// <summary>
        /// Virtual method of the base class.
        /// </summary>
        override public void OnEnter(object sender, System.EventArgs e)
        {
            ((ViewerControlMultiple)m_AssociatedControl).UpdateActivePartition();
        }

        /// <summary>
        /// Virtual method of the base class.
        /// </summary>
        override public void OnDoubleClick(object sender, System.EventArgs e)
        {
            //toggle view mode
            EViewMode mode = ViewerControlMultiple.SubjectNode.Instance.ViewMode.Get();

            // Double-click toggles between channel view and single view; any mode other than
            // eChannel switches to eChannel.
            if (mode == EViewMode.eChannel)
                ViewerControlMultiple.SubjectNode.Instance.ViewMode.Set(EViewMode.eSingle);
            else
                ViewerControlMultiple.SubjectNode.Instance.ViewMode.Set(EViewMode.eChannel);

            // The global update notifies observers of the view mode change.
            SoftwarePatterns.SubjectManager.Update();
        }

    } // class DecoratorPartitionSelector
}
