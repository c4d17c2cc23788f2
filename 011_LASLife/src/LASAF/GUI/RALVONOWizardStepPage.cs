using System;
using System.Collections.Generic;
using VelmeTro.ApplicationWizard;
using LASLife;
using GUILogic.Wizard;
using VelmeTro.GUI;
using System.Windows.Forms;
using SoftwarePatterns;

namespace LASAF.GUI
{
	/// <summary>
	/// A base class for wizard pages with IDisposable
	/// </summary>
	public class RALVONOWizardStepPage : StepPage
	{
        /// <summary>
        /// True if disposed
        /// </summary>
        private bool _disposed;


        /// <summary>
        /// Adds the main panel of GUI
        /// </summary>
        protected void AddMainPanel()
        {
            // Each shared-panel helper catches and traces its own exceptions, so a failure while
            // placing one panel does not stop the page from being built.
            try
            {
                // TabBeamPath is one shared instance, and a control has only one parent; the
                // Contains check keeps it from being added twice to this page.
                if (!m_PanelMain.Contains(MainFrame.Instance.TabBeamPath))
                {
                    MainFrame.Instance.TabBeamPath.Visible = true;
                    m_PanelMain.Controls.Add(MainFrame.Instance.TabBeamPath);
                }
            }
            catch (Exception ex)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(ex);
                tracer.Trace();
            }

        }

        /// <summary>
        /// Inserts tab acquire into the left side of the GUI
        /// </summary>
        protected void AddAcquireTab()
        {
            try
            {
                if (!m_PanelLeft.Contains(MainFrame.Instance.TabAcquire))
                {
                    MainFrame.Instance.TabAcquire.Anchor =	AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
                    MainFrame.Instance.TabAcquire.Dock = DockStyle.Fill;
                    // The left panel takes the width of the acquire tab before the tab is added,
                    // so the docked tab keeps the width it already has.
                    m_PanelLeft.Width = MainFrame.Instance.TabAcquire.Width;
                    m_PanelLeft.Controls.Add(MainFrame.Instance.TabAcquire);
                }
            }
            catch (Exception ex)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(ex);
                tracer.Trace();
            }

        }

        /// <summary>
        /// Removes the active part of the GUI from the Controls
        /// </summary>
        protected virtual void RemoveContent()
        {
            try
            {
                // Only the shared tabs are removed and not disposed, so that other pages can host
                // them again; Remove does nothing when the tab is not a child here.
                m_PanelMain.Controls.Remove(MainFrame.Instance.TabBeamPath);
                m_PanelLeft.Controls.Remove(MainFrame.Instance.TabAcquire);
            }
            catch (Exception ex)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(ex);
                tracer.Trace();
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Implementation of IDisposable
        /// </summary>
        /// <param name="disposing">Whether or not disposing was initiated by Dispose()</param>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // Release managed resources
                    DisposeManagedResources();

                }
                // release unmanaged resources
                DisposeUnmanagedResources();
                // Set before calling the base class, so a repeated Dispose does not remove the
                // content again.
                _disposed = true;
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Implement this method to release managed resources
        /// </summary>
        protected virtual void DisposeManagedResources()
        {
            try
            {
                RemoveContent();
            }
            catch (Exception ex)
            {
                DebugTracer tracer = new DebugTracer();
                tracer.Write(ex);
                tracer.Trace();
            }
        }

        /// <summary>
        /// Implement this method to release unmanaged resources
        /// </summary>
        protected virtual void DisposeUnmanagedResources()
        {
        }
    }
}
