/*
 * Opens a separate viewer window for the element that was right-clicked in the experiment tree. It
 * builds a single-viewer subject bound to that element and hosts a stand-alone viewer control in
 * this panel. The panel sits inside a new form owned by the main frame and titled with the
 * element's node info. MoveToScreen sizes the form to half of a screen's working area and offsets
 * each new window using a static count of open instances.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GUISubject;
using GUISubject.SubjectNodes;
using ResLibrary;
using SoftwarePatterns;
using Viewer;
using LASAF.Common;

namespace LASLife.ViewerWindow
{

    /// <summary>
    /// Summary description for ViewerSecondaryWindow.
    /// </summary>
    internal class ViewerSecondaryWindow : Panel
    {
        #region MemberVariables
        public Form m_ViewerForm;
        public SingleViewerSubjectNode m_viewerSubject;
        public ViewerControlSingle m_viewer;
        /// <summary>
        /// Shared across all instances; incremented at the end of the constructor, decremented on
        /// disposal, and used to cascade start positions.
        /// </summary>
        static private int m_NBinstances = 0;
        #endregion // MemberVariables

        #region PublicFunctions
        public ViewerSecondaryWindow()
        {
            m_viewerSubject = new SingleViewerSubjectNode();
            // The element comes from the right-click selection, not from the normal tree
            // selection.
            m_viewerSubject.InputElementID.Value = ExpTreeSubjectNode.Instance.RightButtonSelectedElementID.Value;

            m_viewer = new ViewerControlSingle(m_viewerSubject, EViewerControlSingleFlags.StandAlone, new MessageBoxMessageNotificator());
            SubjectManager.Update();
            Controls.Add(m_viewer);

            m_ViewerForm = new Form();
            m_ViewerForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            m_ViewerForm.Owner = MainFrame.Instance;
            m_ViewerForm.ShowInTaskbar = true;
            m_ViewerForm.Visible = false;
            m_ViewerForm.Icon = ResObj.Instance.GetIcon("ID_ICON_LASAF");

            string title = "";
            // An element ID of 0 leaves the window title empty.
            if (m_viewerSubject.InputElementID.Value != 0)
            {
                title = MainFrame.Instance.GetNodeInfo(m_viewerSubject.InputElementID.Value);
            }
            m_ViewerForm.Text = title;
            
            // This call parents the panel into the form and shows it. If the main frame is
            // minimized, neither happens and the form stays hidden.
            MoveToScreen();

            m_viewer.Size = new Size(m_ViewerForm.Size.Width, m_ViewerForm.Size.Height-29/*Notwendig, weil sonst die Scrollbars weit überstehen*/);
            m_viewer.Invalidate();
            m_viewer.Update();
            // The counter rises only after positioning, so the first window is placed with a count
            // of 0, at (350, 100).
            m_NBinstances++;
        }

        
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                base.Dispose(disposing);
                // The counter decreases only on the disposing path.
                m_NBinstances--;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // The size comes from the form, not from this panel. For example, a 960x540 form gives
            // a 960x511 viewer.
            m_viewer.Size = new Size(m_ViewerForm.Size.Width, m_ViewerForm.Size.Height - 29/*Notwendig, weil sonst die Scrollbars weit überstehen*/);
            m_viewer.Invalidate();
            m_viewer.Update();
        }
        #endregion // PublicFunctions

        #region PrivateFunctions
        private void MoveToScreen()
        {
            if (MainFrame.Instance.WindowState != FormWindowState.Minimized)
            {
                Screen [] screens = Screen.AllScreens;
                Screen primaryScreen = Screen.PrimaryScreen;

                int screenIndex = 0;
                // With several screens, screens[1] is used unless it is the primary screen, in
                // which case screen 0 is used; with a single screen, index 0 is used.
                if (screens.Length > 1)
                {
                    if (primaryScreen != screens[1])
                    {
                        screenIndex = 1;
                    }
                    else
                    {
                        screenIndex = 0;
                    }
                }

                Rectangle area = screens[screenIndex].WorkingArea;

                int h = area.Height;
                int w = area.Width;
                // Halves the working area; for example, 1920x1040 becomes 960x520.
                area.Height = h / 2;
                area.Width = w / 2;

                m_ViewerForm.WindowState = FormWindowState.Normal;

                
                m_ViewerForm.Size = new Size(area.Width, area.Height);

                Size = (m_ViewerForm.Size);

                Parent = m_ViewerForm;
                Dock = DockStyle.Fill;
                m_ViewerForm.StartPosition = FormStartPosition.Manual;
                // Each open instance shifts the window by 30 pixels; with two already open, it
                // lands at (410, 160).
                m_ViewerForm.DesktopLocation = new Point(350 + 30 * m_NBinstances, 100 + 30 * m_NBinstances);
                m_ViewerForm.Show();
                m_ViewerForm.Visible = true;
            }
        }

        #endregion // PrivateFunctions
    }
}
