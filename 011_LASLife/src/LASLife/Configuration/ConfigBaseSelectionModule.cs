using System;
using System.Collections;

using SoftwarePatterns;
using GUISubject;
using HWServerConnection;
using VelmeTro;
using VelmeTro.GUI;
using VelmeTro.SubControls;
using ResLibrary;

namespace LASLife.Configuration
{
    /// <summary>
    ///  Description of ConfigBaseSelectionModule.
    /// </summary>
    public class ConfigBaseSelectionModule : RALVONOConfigItemContainer
    {
        /// <summary>
        /// Private observer for this module; disposed in Dispose.
        /// </summary>
        protected IObserver	m_Observer;

        public ConfigBaseSelectionModule()
        {
            // lokaler Observer
            m_Observer   = SubjectManager.CreateObserver( "ConfigBaseSelectionModule" );

            // Active UpdateEvent-Mechanismus
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

            // register tree node for observer
            // register server entries in observer
            m_Observer.Register(GUISubjectNode.Instance.AvailableConfigIcons);
            m_Observer.Register(GUISubjectNode.Instance.ConfigID);
            // Changes of these two nodes rebuild the icons, because subclasses can build a
            // different icon set for them.
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode);
            m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType);

            // set eventhandler for activation
            base.ItemActivatedEvent += new VelmeTro.Delegates.ConfigItemActivatedEventHandler(ConfigBaseSelectionModule_ItemActivatedEvent);

            // copy table to base Class
            base.TableOfAllItemIDs = (Hashtable) GUISubjectNode.Instance.AvailableConfigIcons.Get();

            // Virtual calls from the constructor run subclass overrides before the subclass
            // constructor body has run, so overrides must not rely on subclass field
            // initialisation.
            InitControl();
            CreateIcons();
        }


        protected override void Dispose(bool disposing)
        {
            // release observer (to prevent that the observer is still registered for
            // hardware nodes that are released while accessing them.)
            if (m_Observer != null)
                m_Observer.Dispose();

            // The observer is disposed first so no update arrives while the nodes or controls are
            // being released.
            base.Dispose( disposing );
        }

        #region private functions

        void OnUpdateObserver(Object sender, EventArgs e)
        {
            // Only the active icon is marked again; the icon set stays as it is.
            if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.ConfigID))
            {
                CheckIconState( (string) GUISubjectNode.Instance.ConfigID.Get() );
            }

            if (m_Observer.HasEntryChanged(GUISubjectNode.Instance.AvailableConfigIcons))
            {
                // copy table to base Class
                TableOfAllItemIDs = (Hashtable) GUISubjectNode.Instance.AvailableConfigIcons.Get();

                // reorganize and create ConfigItems
                OrganizeIcons();
            }

            // Checked mode in TCS changed
            if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode) ||
                m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.DataSourceType.CurrentType))
            {
                CreateIcons();
            }
        }

        // If a new configuration was selected, set CONFIG_ID
        private void ConfigBaseSelectionModule_ItemActivatedEvent(object source, VelmeTro.Delegates.ConfigItemActivatedArgs e)
        {
            // Sets the selected config and notifies all observers, this module included, which
            // then marks the active icon through ConfigID.
            GUISubjectNode.Instance.ConfigID.Set( e.ConfigID );
            SubjectManager.Update();
        }

        // override this to initialize the object in the constructor
        protected virtual void InitControl()
        {
        }

        // Override this to Create the Icons.
        // Look into subclasses for examples
        protected virtual void CreateIcons()
        {
            // reoganize and create ConfigItems
            OrganizeIcons();

            // and check state
            CheckIconState( (string) GUISubjectNode.Instance.ConfigID.Get() );
        }
        #endregion
    }
}
