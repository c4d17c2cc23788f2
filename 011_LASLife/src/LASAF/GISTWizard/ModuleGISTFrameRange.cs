/*
 * Provides a GIST frame-range control that watches two entries of the acquisition GIST server
 * node, auto event control and automatic image acquisition, through an observer set up in the
 * constructor. Whenever either entry changes, the observer's update handler calls UpdateAllValues
 * to refresh the control. The observer lives as long as the control and is released in Dispose.
 */
using System;
using System.Windows.Forms;

using SoftwarePatterns;
using HWServerConnection;
using GUILogic;

using TaldeVel;
using CommonDataStructures;


namespace LASAF.GISTWizard
{
    public class ModuleGISTFrameRange : GISTFrameRange
    {
        #region Attributes

        /// <summary>
        /// Created and registered in the constructor; its UpdateEvent drives OnUpdateObserver, and
        /// it is disposed at most once in Dispose(true).
        /// </summary>
        private IObserver observer;

        /// <summary>
        /// Taken from the root server state singleton when the control is built; the code here only
        /// registers and queries its entries.
        /// </summary>
        private ServerStateNode_GIST gistNode = ServerStateNode_Root.Instance.Acquire.GIST;
        private bool disposed;

        #endregion  // Attributes

        #region Properties

        /// <summary>
        /// Returns the inherited ControlPanelFrameRange unchanged.
        /// </summary>
        public VelmeTro.GUI.LMSControlPanel Panel
        {
            get
            {
                return this.ControlPanelFrameRange;
            }
        }

        #endregion  // Properties

        #region Constructors

        public ModuleGISTFrameRange()
        {
            observer = SubjectManager.CreateObserver("ModuleGISTFrameRange");
            observer.UpdateEvent += new ObserverUpdateHandler(this.OnUpdateObserver);
            observer.Register(gistNode.AutoEventControlIsActive);
            observer.Register(gistNode.AutomaticImageAcquisitionIsActive);

            this.RegisterEvents();
        }

        #endregion // Constructors

        #region Methods

        protected override void Dispose (bool disposing)
        {
            // The disposed flag keeps the observer from being disposed twice when Dispose is
            // called more than once, while base.Dispose still runs on every call.
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (this.observer != null)
                    {
                        this.observer.Dispose ();
                    }
                }
                disposed = true;
            }
            base.Dispose (disposing);
        }

        #region private methods

        private void OnUpdateObserver(object sender, EventArgs e)
        {
            // Both entries are tested independently, so if both changed in one notification
            // UpdateAllValues runs twice.
            if (observer.HasEntryChanged(gistNode.AutoEventControlIsActive))
            {
                UpdateAllValues();
            }
            if (observer.HasEntryChanged(gistNode.AutomaticImageAcquisitionIsActive))
            {
                UpdateAllValues();
            }
        }

        protected void RegisterEvents()
        {
        }

        #endregion // private methods

        #region ModuleGISTFrameRange events

        private void TextBoxRangeStart_TextChanged(object sender, EventArgs e)
        {
        }

        private void TextBoxRangeEnd_TextChanged(object sender, EventArgs e)
        {
        }

        #endregion // ModuleGISTFrameRange events

        #region protected methods

        protected void UpdateAllValues()
        {
        }

        #endregion // protected methods

        #endregion  // Methods
    }

}
