/*
 * Drives a client's Required flag from a Windows Forms control: the flag is true only while the
 * control is visible, has a binding context and is not disposed. Visibility and binding-context
 * changes recheck it. The control's disposal disposes this manager, which unhooks the handlers and
 * disposes the client so its owner drops it.
 */
using System;
using System.Windows.Forms;


namespace SoftwarePatterns
{
    public class OperationRequiredClient_ControlManager : IDisposable
    {
        public OperationRequiredClient_ControlManager(OperationRequiredClient Client, Control Ctrl)
        {
            m_Ctrl = Ctrl;
            m_Client = Client;

            // No check runs here; the flag changes only once one of these events fires.
            m_Ctrl.BindingContextChanged += new EventHandler(this.m_Ctrl_BindingContextChanged);
            m_Ctrl.VisibleChanged += new EventHandler(this.m_Ctrl_VisibleChanged);
            m_Ctrl.Disposed += new EventHandler(this.m_Ctrl_Disposed);
        }


        public void Dispose()
        {
            if (m_Ctrl != null)
            {
                // A new delegate for the same instance and method compares equal, so these lines
                // remove the handlers added in the constructor.
                m_Ctrl.BindingContextChanged -= new EventHandler(this.m_Ctrl_BindingContextChanged);
                m_Ctrl.VisibleChanged -= new EventHandler(this.m_Ctrl_VisibleChanged);
                m_Ctrl.Disposed -= new EventHandler(this.m_Ctrl_Disposed);
                m_Ctrl = null;
            }

            if (m_Client != null)
            {
                m_Client.Dispose();
            }
            m_Client = null;
        }

        void CheckRequirement()
        {
            if (m_Ctrl == null)
            {
                return;
            }

            if (m_Client == null)
            {
                return;
            }

            bool bReq = true;
            bReq = bReq && m_Ctrl.Visible;
            bReq = bReq && (m_Ctrl.BindingContext != null);
            bReq = bReq && !m_Ctrl.IsDisposed;

            m_Client.Required = bReq;

        }

        void m_Ctrl_BindingContextChanged(object sender, EventArgs e)
        {
            CheckRequirement();
         }

        void m_Ctrl_VisibleChanged(object sender, EventArgs e)
        {
            CheckRequirement();
         }

        void m_Ctrl_Disposed(object sender, EventArgs e)
        {
            Dispose();
        }

        OperationRequiredClient m_Client;
        Control m_Ctrl;
    }    
}
