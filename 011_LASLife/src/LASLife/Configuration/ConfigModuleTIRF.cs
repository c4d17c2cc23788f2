/*
 * Builds a configuration page for TIRF auto-alignment. It has a description panel on the left, a
 * divider, and a collimator panel on the right whose buttons run the collimator-enable and
 * auto-alignment commands and report progress in a status label below. CreateControls builds the
 * controls, then RelocateTabControls centres the panel group and sizes the tab control and form to
 * fit the status label. GIST support, read from the server state, picks the description text. It
 * also decides whether showing the page flags auto-alignment as started and whether closing it
 * turns off the alignment live image; closing always cancels auto-alignment.
 */
using System;
using System.Threading;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using SoftwarePatterns;
using VelmeTro.GUI;
using VelmeTro.General;
using CommonDataStructures;
using HWServerConnection;
using GUISubject;
using ResLibrary;

namespace LASLife.Configuration
{
    public class ConfigModuleTIRF : ConfigBaseModule
    {
        /// <summary>
        /// Hooks page closing and visibility changes, and links this page's help topic.
        /// </summary>
        public ConfigModuleTIRF()
            : base()
        {
            Close += new EventHandler(ConfigModuleTIRF_Close);
            VisibleChanged += new EventHandler(ConfigModuleTIRF_VisibleChanged);
            this.LinkHelp("DLG_acquire_tirf_configuration.html");
        }

        /// <summary>
        /// Acts only when the page becomes visible; hiding it does nothing. With GIST support it
        /// sets the shared TIRFAutoAlignmentStarted flag first and then calls m_Observer.Update.
        /// </summary>
        private void ConfigModuleTIRF_VisibleChanged(object sender, EventArgs e)
        {
            bool bSupported = ServerStateNode_Root.Instance.Microscope.IsGISTSupported.Value;
            if (Visible)
            {
                if (bSupported)
                {
                    GUISubjectNode.Instance.TIRFAutoAlignmentStarted.Value = true;
                    this.m_Observer.Update();
                }
            }
        }

        /// <summary>
        /// Cancels auto-alignment on every close. With GIST support it then deactivates the
        /// alignment live image through a command with bActivate set to false.
        /// </summary>
        private void ConfigModuleTIRF_Close(object sender, EventArgs e)
        {
            Command cmdStop = new CommandsMicroscope_TIRFAutoAlignmentCancel();
            cmdStop.Do();

            //close alignment camera
            bool bSupported = ServerStateNode_Root.Instance.Microscope.IsGISTSupported.Value;
            if (bSupported)
            {
                Command cmdClose = new Command_ActivateTIRFAlignmentLiveImage() { bActivate = false };
                cmdClose.Do();
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }


        /// <summary>
        /// Keeps the firmware description label stretched to 10 px short of the module's right
        /// edge, at a fixed height of 35. RelocateDescriptionControls applies the same rule.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            m_LabelFWDescription.Size = new Size(Right - 10 - m_LabelFWDescription.Location.X, 35);
        }

        /// <summary>
        /// Centres the description panel, divider and collimator panel as one group on the tab
        /// page, then sizes the status label, tab control and form from the result.
        /// </summary>
        protected override void RelocateTabControls()
        {
            base.RelocateTabControls();
            int nWidth = m_PanelCollimator.Right - m_PanelDescription.Left;
            // nWidth spans from the description panel's left edge to the collimator panel's right
            // edge, and the offset makes the right margin equal the left one. Example: left 20,
            // collimator right 700 and tab page right 800 give width 680 and offset (800 - 40 -
            // 680) / 2 = 40, so the group moves to 60..740. Run again, the same figures give (800
            // - 120 - 680) / 2 = 0, so repeated calls do not drift.
            int nXOffset = (m_TabPageBlank.Right - m_PanelDescription.Left * 2 - nWidth) / 2;
            m_PanelDescription.Location = new Point(m_PanelDescription.Location.X + nXOffset, m_PanelDescription.Location.Y);
            m_PanelDivider.Location = new Point(m_PanelDivider.Location.X + nXOffset, m_PanelDivider.Location.Y);
            m_PanelCollimator.Location = new Point(m_PanelCollimator.Location.X + nXOffset, m_PanelCollimator.Location.Y);
            // Stretches the divider down to 15 px below the collimator panel.
            m_PanelDivider.Size = new Size(m_PanelDivider.Width, m_PanelCollimator.Bottom + 15 - m_PanelDivider.Top);

            m_LabelWorking.Size = new Size(m_TabPageBlank.Width - 20, 20);
            // The status label spans the tab page less 10 px on each side and sits 10 px under the
            // divider. Its text is cleared on each relocation.
            m_LabelWorking.Location = new Point(10, m_PanelDivider.Bottom + 10);
            m_LabelWorking.Text = "";

            // The tab control ends 30 px below the status label and the form 40 px below the tab
            // control. Each size is set only when it differs.
            if (m_TabControl.Height != m_LabelWorking.Bottom + 30)
                m_TabControl.Height = m_LabelWorking.Bottom + 30;

            if (Height != m_TabControl.Bottom + 40)
                Height = m_TabControl.Bottom + 40;


        }

        /// <summary>
        /// Places the picture box, then right-aligns the two identifier labels with each other by
        /// shifting the narrower one right by the width difference. Example: HW width 120 and FW
        /// width 80 give a difference of 40, so HW sits at the picture's right + 5 and FW at right
        /// + 45.
        /// </summary>
        protected override void RelocateDescriptionControls()
        {
            m_PictureBox.Location = new Point(15, 35);
            int nDifference = 0;
            if (m_LabelHWIdentifier.Width >= m_LabelFWIdentifier.Width)
            {
                nDifference = m_LabelHWIdentifier.Width - m_LabelFWIdentifier.Width;
                m_LabelHWIdentifier.Location = new Point(m_PictureBox.Right + 5, 40);
                m_LabelFWIdentifier.Location = new Point(m_PictureBox.Right + 5 + nDifference, 70);
            }
            else
            {
                nDifference = m_LabelFWIdentifier.Width - m_LabelHWIdentifier.Width;
                m_LabelHWIdentifier.Location = new Point(m_PictureBox.Right + 5 + nDifference, 40);
                m_LabelFWIdentifier.Location = new Point(m_PictureBox.Right + 5, 70);
            }
            // Centres the firmware description vertically on the firmware identifier row and
            // starts it at the hardware identifier's left edge. AutoSize is turned off so the
            // width and the 35 px height set here hold.
            int nY = m_LabelFWIdentifier.Location.Y + (m_LabelFWIdentifier.Height - m_LabelFWDescription.Height) / 2;
            m_LabelFWDescription.Location = new Point(m_LabelHWIdentifier.Location.X, nY);
            m_LabelFWDescription.AutoSize = false;
            m_LabelFWDescription.TextAlign = ContentAlignment.MiddleLeft;
            m_LabelFWDescription.Size = new Size(Right - 10 - m_LabelFWDescription.Location.X, 35);
       }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }


        /// <summary>
        /// Takes the caption from the resource strings; Name is a fixed string.
        /// </summary>
        protected override void InitModule()
        {
            Text = ResObj.Instance.GetString("ID_ConfigModuleTIRF_Caption");
            Name = "ConfigModuleTIRF";
        }

        /// <summary>
        /// The order matters. CreatePanelDescription must run before CreateCollimatorControls,
        /// which sizes m_PanelDescription and places the divider from its right edge.
        /// m_LabelWorking exists only after CreateCollimatorControls, and the tab and form heights
        /// depend on it.
        /// </summary>
        protected override void CreateControls()
        {
            InitDescriptionControls();
            CreatePanelDescription();
            CreateCollimatorControls();
            m_TabControl.Size = new Size(m_TabControl.Size.Width, m_LabelWorking.Bottom + 30);
            Height = m_TabControl.Bottom + 40;
        }
        /// <summary>
        /// Fills the header with the camera icon, the auto-alignment title and the firmware
        /// description; the hardware description and firmware identifier are left empty.
        /// </summary>
        protected void InitDescriptionControls()
        {
            BottomLine = false;
            m_PictureBox.Image = ResObj.Instance.GetBitmap("ID_Config_Camera_enable");
            m_LabelHWIdentifier.Text = ResObj.Instance.GetString("ID_ConfigModuleTIRF_HWIdentifier") + " Auto alignment";
            m_LabelHWDescription.Text = "";
            m_LabelFWIdentifier.Text = "";
            m_LabelFWDescription.Text = ResObj.Instance.GetString("ID_ConfigModuleTIRF_FWDescription");
        }
        private void CreatePanelDescription()
        {
            // GIST support picks which resource texts make up the description. The panel's size is
            // set later in CreateCollimatorControls.
            bool bSupported = ServerStateNode_Root.Instance.Microscope.IsGISTSupported.Value;
            //Panel Description
            m_PanelDescription = new LMSControlPanel();

            m_PanelDescription.PanelStyle = ControlPanelStyle.PanelCaptionStyle200x50;
            m_PanelDescription.Floating = false;
            m_PanelDescription.Text = ResObj.Instance.GetString("ID_ConfigModuleTIRF_PanelDescription");
            m_PanelDescription.CaptionLine = true;
            m_PanelDescription.Location = new Point(20, 20);

            //Label Description
            m_LabelDescription = new LMSLabel();
            m_LabelDescription.Location = new Point(10, 30);
            m_LabelDescription.Size = new Size(280, 85);
            m_LabelDescription.Enabled = true;
            m_LabelDescription.TextAlign = ContentAlignment.TopLeft;

            if (bSupported)
            {
                m_LabelDescription.Text = ResObj.Instance.GetString("ID_ConfigModuleTIRF_GSD_LabelDescription1") +
                ResObj.Instance.GetString("ID_ConfigModuleTIRF_GSD_LabelDescription2") +
                ResObj.Instance.GetString("ID_ConfigModuleTIRF_GSD_LabelDescription3") +
                ResObj.Instance.GetString("ID_ConfigModuleTIRF_GSD_LabelDescription4");
            }
            else
            {
                m_LabelDescription.Text = ResObj.Instance.GetString("ID_ConfigModuleTIRF_LabelDescription1") +
                ResObj.Instance.GetString("ID_ConfigModuleTIRF_LabelDescription2") +
                ResObj.Instance.GetString("ID_ConfigModuleTIRF_LabelDescription3") +
                ResObj.Instance.GetString("ID_ConfigModuleTIRF_LabelDescription4") +
                ResObj.Instance.GetString("ID_ConfigModuleTIRF_LabelDescription5");
            }
            m_PanelDescription.Controls.Add(m_LabelDescription);

            m_TabPageBlank.Controls.Add(m_PanelDescription);
        }
        /// <summary>
        /// Builds the collimator panel, the divider and the status label. The two buttons and the
        /// long label are stacked top to bottom with 5 px gaps.
        /// </summary>
        protected void CreateCollimatorControls()
        {
            //Panel Collimator
            m_PanelCollimator = new LMSControlPanel();

            m_PanelCollimator.PanelStyle = ControlPanelStyle.PanelCaptionStyle200x50;
            m_PanelCollimator.Floating = false;
            m_PanelCollimator.Text = ResObj.Instance.GetString("ID_ConfigModuleTIRF_PanelCollimator");
            m_PanelCollimator.CaptionLine = true;

            //Divider
            m_PanelDivider = new Panel();
            m_PanelDivider.BackColor = LMSColor.GrayWhite;
            m_PanelDivider.AutoScroll = false;
            m_PanelDivider.Anchor = AnchorStyles.Top | AnchorStyles.Left;

            //Button EnableCollimator
            m_BtnEnableCollimator = new LMSButton();
            m_BtnEnableCollimator.Width = 120;
            m_BtnEnableCollimator.Location = new Point(10, 25);
            m_BtnEnableCollimator.Text = ResObj.Instance.GetString("ID_ConfigModuleTIRF_ButtonEnableCollimator");
            m_BtnEnableCollimator.Click += new EventHandler(OnColimmatorEnable);

            //Button Alignment
            m_BtnAutoAlignment = new LMSButton();
            m_BtnAutoAlignment.Width = 120;
            m_BtnAutoAlignment.Location = new Point(10, m_BtnEnableCollimator.Bottom + 5);
            m_BtnAutoAlignment.Text = ResObj.Instance.GetString("ID_ConfigModuleTIRF_ButtonAlignment");
            m_BtnAutoAlignment.Click += new EventHandler(OnAutoAlignment);

            //Label Description 1
            m_LabelDescription1 = new LMSLabel();
            m_LabelDescription1.Location = new Point(15, m_BtnAutoAlignment.Bottom + 5);
            m_LabelDescription1.Size = new Size(290, 85);
            m_LabelDescription1.Enabled = true;
            m_LabelDescription1.TextAlign = ContentAlignment.TopLeft;
            m_LabelDescription1.Text = ResObj.Instance.GetString("ID_ConfigModuleTIRF_LabelDescription1_1") +
                "\n" +
            ResObj.Instance.GetString("ID_ConfigModuleTIRF_LabelDescription1_2") +
            ResObj.Instance.GetString("ID_ConfigModuleTIRF_LabelDescription1_3") +
            ResObj.Instance.GetString("ID_ConfigModuleTIRF_LabelDescription1_4") +
            ResObj.Instance.GetString("ID_ConfigModuleTIRF_LabelDescription1_5");

            //Add Buttons to the panel
            m_PanelCollimator.Size = new Size(m_LabelDescription1.Right + 10, m_LabelDescription1.Bottom + 10);
            // The collimator panel wraps its label with a 10 px margin, and the description panel
            // gets the same size so both panels match.
            m_PanelDescription.Size = m_PanelCollimator.Size;

            // The divider sits 40 px right of the description panel and the collimator panel 40 px
            // right of the divider. RelocateTabControls later shifts all three by the same offset.
            m_PanelDivider.Location = new Point(m_PanelDescription.Right + 40, 5);
            m_PanelDivider.Size = new Size(3, m_TabPageBlank.Height - 10);
            m_PanelCollimator.Location = new Point(m_PanelDivider.Right + 40, 20);
            m_PanelCollimator.Controls.Add(m_BtnAutoAlignment);
            m_PanelCollimator.Controls.Add(m_BtnEnableCollimator);
            m_PanelCollimator.Controls.Add(m_LabelDescription1);

            //Label working
            m_LabelWorking = new LMSLabel();
            m_LabelWorking.Name = "m_LabelHWIdentifier";
            m_LabelWorking.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            m_LabelWorking.TextAlign = ContentAlignment.MiddleCenter;
            m_LabelWorking.Font = FontHelper.GetUniversB67Font(12, FontStyle.Bold);
            m_LabelWorking.ForeColor = LMSColor.GrayWhite;
            // The label's final size and place come from RelocateTabControls.
            m_LabelWorking.Location = new Point(5, 35);
            m_LabelWorking.AutoSize = false;
            m_LabelWorking.Text = ResObj.Instance.GetString("ID_ConfigModuleTIRF_LabelWorking1");
            
            m_TabPageBlank.Controls.Add(m_PanelDivider);
            m_TabPageBlank.Controls.Add(m_PanelCollimator);
            m_TabPageBlank.Controls.Add(m_LabelWorking);
        }

        /// <summary>
        /// Runs on the UI thread. Refresh paints the status text at once, because the Sleep and the
        /// alignment command block the thread and no paint would happen until they end. The wait
        /// cursor covers only the command, and the observer is updated before the finished text is
        /// shown.
        /// </summary>
        private void OnAutoAlignment(object sender, EventArgs e)
        {
                m_LabelWorking.Text = ResObj.Instance.GetString("ID_ConfigModuleTIRF_LabelWorking2");
                m_LabelWorking.Refresh();
                Thread.Sleep(1000);
                Command command = new CommandsMicroscope_TIRFAutoAlignment();
                MainFrame.Instance.Cursor = Cursors.WaitCursor;
                command.Do();
                MainFrame.Instance.Cursor = Cursors.Default;

                m_Observer.Update();
                m_LabelWorking.Text = ResObj.Instance.GetString("ID_ConfigModuleTIRF_LabelWorking3");
        }
        /// <summary>
        /// Follows the same sequence as OnAutoAlignment for enabling the collimator, but without
        /// the observer update.
        /// </summary>
        private void OnColimmatorEnable(object sender, EventArgs e)
        {
                m_LabelWorking.Text = ResObj.Instance.GetString("ID_ConfigModuleTIRF_LabelWorking4");
                m_LabelWorking.Refresh();
                Thread.Sleep(1000);
                Command command = new CommandsMicroscope_TIRFEnableCollimator();
                MainFrame.Instance.Cursor = Cursors.WaitCursor;
                command.Do();
                MainFrame.Instance.Cursor = Cursors.Default;
                m_LabelWorking.Text = ResObj.Instance.GetString("ID_ConfigModuleTIRF_LabelWorking5");
        }

        #region Variables
        protected LMSControlPanel m_PanelCollimator;
        protected LMSControlPanel m_PanelDescription;
        protected Panel m_PanelDivider;
        protected LMSLabel m_LabelDescription;
        protected LMSLabel m_LabelDescription1;
        protected LMSLabel m_LabelWorking;
        protected RALVONOTrackBar m_RangeControlCollimator;
        protected RALVONOTextBox m_TBCollimator;
        protected LMSButton m_BtnAutoAlignment;
        protected LMSButton m_BtnEnableCollimator;

        protected int m_CollimatorDevMin;
        protected int m_CollimatorDevMax;
        protected int m_CollimatorDev;

        protected bool m_bAlignmentCameraLoaded;

        #endregion
    }
}
