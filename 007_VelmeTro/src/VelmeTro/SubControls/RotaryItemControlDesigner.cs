using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;

using VelmeTro.General;
using VelmeTro.GUI;





using System.Windows.Forms;
using System.Windows.Forms.Design;

using VelmeTro.SubControls;


namespace VelmeTro.SubControls
{
    #region ColorControl

    /// <summary>
    /// Designer for RALVONORotarySwitch. It keeps RotaryItems consistent when an item or the
    /// switch itself is deleted, and it reports each change so that designer undo works.
    /// </summary>
    public class RotaryItemControlDesigner : ControlDesigner
    {
        private LMSRotarySwitch MyControl;

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            MyControl = (LMSRotarySwitch) component;

            // We use this to notify the designer that our control has changed, we want the VS.NET designer to take care of tracking undo operations, etc..
            IComponentChangeService CCS = (IComponentChangeService)GetService(typeof(IComponentChangeService));

            // We listen for ComponentRemoving event which gets raised when the user deletes a child control and we clean up.
            CCS.ComponentRemoving += new ComponentEventHandler(OnComponentRemoving);
        }//Initialize

        // We need to make sure we destroy any child controls that we might have created.
        private void OnComponentRemoving(object sender, ComponentEventArgs e)
        {
            // We need to destroy our items
            IComponentChangeService CCS = (IComponentChangeService)GetService(typeof(IComponentChangeService));

            // If the user is removing a child object we clean up the collection on our main control.

            if (e.Component is RotaryItem)
            {
                RotaryItem TargetComponent = (RotaryItem)e.Component;
                // Removal is bracketed by OnComponentChanging and OnComponentChanged so the
                // designer records it. Items that are not in this switch's collection are ignored.
                if (MyControl.RotaryItems.Contains(TargetComponent))
                {
                    // Notify the whole environment that we are changing the value of MyControl.RotaryItems,
                    // so that it knows how to keep track of undo operations, etc...

                    CCS.OnComponentChanging(MyControl, null);
                    MyControl.RotaryItems.Remove(TargetComponent);
                    CCS.OnComponentChanged(MyControl, null, null, null);
                }//if (MyControl.RotaryItems.Contains(TargetComponent))
            }// if (e.Component is RotaryItem)

            // If the user is removing our main control we clean up all child objects
            if (e.Component == MyControl)
            {
                IDesignerHost DH = (IDesignerHost)GetService(typeof(IDesignerHost));
                // Work backward from the end of the collection due to how collections work.
                for (int iRectanglenum = MyControl.RotaryItems.Count - 1; iRectanglenum >= 0; iRectanglenum--)
                {
                    RotaryItem TargetComponent = MyControl.RotaryItems[iRectanglenum];
                    CCS.OnComponentChanging(MyControl, null);
                    MyControl.RotaryItems.Remove(TargetComponent);
                    DH.DestroyComponent(TargetComponent);
                    CCS.OnComponentChanged(MyControl, null, null, null);
                }//for (iRectanglenum = MyControl.RotaryItems.Count-1; iRectanglenum>= 0; iRectanglenum--)  
            }//if (e.Component == MyControl)

        }//OnComponentRemoving




        protected override void Dispose(bool disposing)
        {
            IComponentChangeService CCS = (IComponentChangeService)GetService(typeof(IComponentChangeService));
            // Unsubscribing here stops the removed designer from reacting to later deletions.
            CCS.ComponentRemoving -= new ComponentEventHandler(OnComponentRemoving);
            base.Dispose(disposing);
        }//(Dispose(bool disposing))
        /// <summary>
        /// Listing the items as associated components makes the designer copy and delete them
        /// together with the switch.
        /// </summary>
        public override ICollection AssociatedComponents
        {
            get
            {
                return (MyControl.RotaryItems);
            }
        }

    }//public class RotaryItemControlDesigner : ControlDesigner
    #endregion ColorControl
}
