using System;
using SoftwarePatterns;

namespace MacroInterface {
    /// <summary>
    /// The macro server of the main application: what macro clients do goes through it. It is
    /// bound to the experiment tree's selected element; the FCS wizard hooks into it to let a
    /// client start a measurement or change the wizard step.
    /// </summary>
    public class MacroServer : IDisposable {

        /// <summary>
        /// Changes the FCS wizard to the step; returns the command that did it, or null when the
        /// wizard cannot change now.
        /// </summary>
        public delegate Command ChangeFCSStep(BRABETIX.EFCS_Step Step);

        /// <summary>
        /// Set by the FCS measurement page while it is open: starts (true) or stops (false) an
        /// FCS measurement for a client.
        /// </summary>
        public static Action<bool> RunFCS = null;

        /// <summary>
        /// Set by the FCS wizard while it is open: changes the wizard step for a client.
        /// </summary>
        public static ChangeFCSStep ChangeFCSWizardStep = null;

        private ISubjectEntryReadOnly m_SelectedElementID = null;
        private object m_MainApp = null;

        /// <summary>
        /// A server bound to nothing.
        /// </summary>
        public MacroServer () {
        }

        /// <summary>
        /// A server of the main application MainApp, bound to the entry holding the selected
        /// element's ID.
        /// </summary>
        public MacroServer (ISubjectEntryReadOnly SelectedElementID, object MainApp) {
            m_SelectedElementID = SelectedElementID;
            m_MainApp = MainApp;
        }

        /// <summary>
        /// Ends the server: it lets go of the application and the selected element.
        /// </summary>
        public void Dispose () {
            m_SelectedElementID = null;
            m_MainApp = null;
        }
    }
}
