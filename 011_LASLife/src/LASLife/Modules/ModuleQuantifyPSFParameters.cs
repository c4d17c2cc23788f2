using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using VelmeTro.GUI;
using ChartControl;
using SoftwarePatterns;
using ResLibrary;
using GUISubject;



namespace LASLife.Modules
{
    /// <summary>
    /// Its height follows the inner parameter panel plus a 10-pixel margin below it.
    /// </summary>
    public class ModuleQuantifyPSFParameters : LMSControlPanel
    {
        private PanelPSFParameters m_PanelPSFParameters;

        protected IObserver m_Observer;
        protected ISubject m_Subject;

        /// <summary>
        /// The values are not in kind order: offset sits between the first and second
        /// amplitude/decay pairs, so code that casts these to indices must use this order.
        /// </summary>
        public enum EParamType
        {
            eAmplitude1 = 0,
            eTau1,
            eOffset,
            eAmplitude2,
            eTau2
        }

        public ModuleQuantifyPSFParameters()
        {
            Text = ResObj.Instance.GetString("ID_QuantificationPsfParameters_Header");
            HelpIcon = true;
            HelpClicked += new EventHandler(ModuleQuantifyPSFParameters_HelpClicked);
            m_PanelPSFParameters = new PanelPSFParameters();

            // Create subject
            m_Subject = SubjectManager.CreateSubject("ModuleQuantifyPSFParametersSubject");

            // Create Observer
            CreateObserver();

            // Install manual events
            InstallControlEvents();

            // Runs before the inner panel is added and placed, so it cannot rely on the panel's
            // final location or the module's height.
            InitControls();

            // Add Panel to controls
            Controls.Add(m_PanelPSFParameters);

            // Apply relative coordinates to panel
            m_PanelPSFParameters.Location = new Point(10, 25);

            // Set the height of the control panel to the bottom of the bottom most child panel
            Height = m_PanelPSFParameters.Bottom + 10;
        }

        private void ModuleQuantifyPSFParameters_HelpClicked(object sender, EventArgs e)
        {
            // The help ID is set to this module's observer name before the update, so whatever
            // reacts to the update reads the ID of this panel.
            GUISubjectNode.Instance.HelpID.Set(m_Observer.Name);
            m_Observer.Update();
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            Console.WriteLine("Location:{0}", Location);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // If we are animating we shouldn't be affecting the relative sizes of the panels
            if (!m_bDoAnimation)
            {
                // Apply relative coordinates to panel
                m_PanelPSFParameters.Location = new Point(10, 25);

                // Set the height of the control panel
                if (Height != m_PanelPSFParameters.Bottom + 10 && PanelState == ControlPanelState.Channel)
                {
                    // Set the height of the control panel to the bottom of the bottom most child panel
                    Height = m_PanelPSFParameters.Bottom + 10;

                    // Only reached when the height actually changed in Channel state, so listeners
                    // are told once per real change and a resize that already matches sends
                    // nothing.
                    SendSizeChangedEvent();
                }
            }
        }

        private void InstallControlEvents()
        {
        }

        private void InitControls()
        {
        }

        // Creates the observer for this class
        private void CreateObserver()
        {
            // Create Observer
            m_Observer = SubjectManager.CreateObserver("ModuleQuantifyPSFParameters");
            // Add the event handler to the observer
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
        }

        private void OnUpdateObserver(object sender, EventArgs e)
        {
        }

        // Cleaning up resources and subscriptions
        protected override void Dispose(bool disposing)
        {
            // The base class is disposed first, then the subject and observer, each only if it was
            // created.
            base.Dispose(disposing);
            if (m_Subject != null) m_Subject.Dispose();
            if (m_Observer != null) m_Observer.Dispose();
        }
    }
}
