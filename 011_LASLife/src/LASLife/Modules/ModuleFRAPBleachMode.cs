/*
 * Shows a two-choice radio panel for FRAP bleaching, by ROI or by spot, and keeps it in step with
 * the server flag UseBleachPointInsteadOfROI. The constructor registers an observer on that flag
 * and on CanDoUseBleachPointInsteadOfROI. It then sets the panel's name, text and font, builds
 * both buttons, and copies the server state into them. Clicking a button writes the flag back
 * through OnRadioBleachModeCheckedChanged, and an observer update that reports a change to the
 * flag reloads the buttons through InitControls. On resize the buttons are spread evenly across
 * the width and the panel height is fitted to them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


using VelmeTro.GUI;
using LASLife.GUI;
using SoftwarePatterns;
using HWServerConnection;
using ResLibrary;

namespace LASLife.Modules
{
    /// <summary>
    /// Modules for FRAP timeline
    /// </summary>
    public class ModuleFRAPBleachMode : LMSControlPanel
	{
        #region control variables
        /// <summary>
        /// Observer on the two FRAP server nodes; it is created in the constructor and disposed in
        /// Dispose.
        /// </summary>
        private IObserver m_Observer = null;

        /// <summary>
        /// LMSRadioButton for Radio_Bleach_Mode_Roi
        /// </summary>
        protected LMSRadioButton m_BleachMode_Roi = null;

        protected LMSRadioButton m_BleachMode_Spot = null;

        #endregion

        #region constructor and destructor, init modules and lasaf events

        /// <summary>
        /// InitControls must follow CreateControls, because it sets Checked on both button fields,
        /// which are null until CreateControls assigns them.
        /// </summary>
        public ModuleFRAPBleachMode()
        {
            m_Observer = SubjectManager.CreateObserver("ModuleFRAPBleachROIs");
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FRAP.UseBleachPointInsteadOfROI);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.FRAP.CanDoUseBleachPointInsteadOfROI);

            m_Observer.Update();
            InitModule();
            CreateControls();
            InitControls();
        }


		protected override void Dispose(bool  disposing)
		{
			if(m_Observer!=null)
			{
				m_Observer.Dispose();
			}
			base.Dispose(disposing);
		}
        #endregion

        #region event functions

        private void OnUpdateObserver(object sender, EventArgs e)
        {
            // Only a change to the spot flag reloads the buttons; a change to
            // CanDoUseBleachPointInsteadOfROI alone does not reach InitControls.
            if (m_Observer.HasEntryChanged(ServerStateNode_Root.Instance.Acquire.FRAP.UseBleachPointInsteadOfROI))
            {
                InitControls();
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            ResizeControls();
        }
        #endregion;

        #region init, create controls

        protected void InitModule()
        {
            Name = "ModuleFRAPBleachMode";
            this.Text = "Mode of Bleaching";
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
         }

        protected void CreateControls()
        {
            // Graphics for the panel's window, used only to measure the two captions and disposed
            // once both are measured.
            Graphics Graph = Graphics.FromHwnd(Handle);

            // Create the radio button for beach by roi
            m_BleachMode_Roi = new LMSRadioButton ();
            m_BleachMode_Roi.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F,  System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            m_BleachMode_Roi.Name = "m_RadioNoise_BestSNR";

            m_BleachMode_Roi.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            m_BleachMode_Roi.Location = new System.Drawing.Point(10, 40);
            m_BleachMode_Roi.Text = "ROI";

            SizeF RoiBeachtextSize = Graph.MeasureString(m_BleachMode_Roi.Text, m_BleachMode_Roi.Font);
            // Button width is three times the measured caption width; for example, a caption
            // measuring 20.4 px rounds to 20 and gives a 60 x 25 button.
            int nSize = Convert.ToInt32(RoiBeachtextSize.Width) * 3;
            m_BleachMode_Roi.Size = new Size(nSize, 25);
            m_BleachMode_Roi.Checked = true;
            m_BleachMode_Roi.CheckedChanged += new System.EventHandler(OnRadioBleachModeCheckedChanged); 
            m_BleachMode_Roi.Visible = true;

            m_BleachMode_Spot = new LMSRadioButton ();
            m_BleachMode_Spot.Name = "m_RadioNoise_GainDependent";

            m_BleachMode_Spot.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            // Spot starts 10 px right of ROI on the same row until ResizeControls moves both.
            m_BleachMode_Spot.Location = new System.Drawing.Point(m_BleachMode_Roi.Right+10, m_BleachMode_Roi.Top);
            m_BleachMode_Spot.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F,  System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

            m_BleachMode_Spot.Text = "Spot";

            RoiBeachtextSize = Graph.MeasureString(m_BleachMode_Spot.Text, m_BleachMode_Roi.Font);
            Graph.Dispose();
            nSize = Convert.ToInt32(RoiBeachtextSize.Width) * 3;
            m_BleachMode_Spot.Size = new Size(nSize, 25);
            m_BleachMode_Spot.Checked = true;
            m_BleachMode_Spot.CheckedChanged += new System.EventHandler(OnRadioBleachModeCheckedChanged); 

            // Spot is shown only when the hardware reports that it can bleach by point; ROI is
            // always visible.
            m_BleachMode_Spot.Visible = (bool)ServerStateNode_Root.Instance.Acquire.FRAP.CanDoUseBleachPointInsteadOfROI.Get();

            // Add the controls
            this.Controls.Add (this.m_BleachMode_Roi);
            this.Controls.Add (this.m_BleachMode_Spot);
        }
        #endregion

        #region GUI helperfunctions
        protected void InitControls()
        {
            // Each Checked change made here raises OnRadioBleachModeCheckedChanged, which writes
            // the flag back to the server.
            bool canDoSpot = (bool)ServerStateNode_Root.Instance.Acquire.FRAP.CanDoUseBleachPointInsteadOfROI.Get();
            if ( canDoSpot )
            {
                m_BleachMode_Spot.Checked = (bool)ServerStateNode_Root.Instance.Acquire.FRAP.UseBleachPointInsteadOfROI.Get();
                m_BleachMode_Roi.Checked = !m_BleachMode_Spot.Checked;
            }
            else
            {
                // Without spot support, ROI is forced whatever the stored flag says.
                m_BleachMode_Roi.Checked = true;
                m_BleachMode_Spot.Checked = false;
            }
		}

        private void ResizeControls()
        {
            // Free width is split into three equal gaps: the left margin, the gap between the
            // buttons and the right margin. Width 200 with buttons of 60 and 80 gives nLeft 20, so
            // ROI spans 20 to 80 and Spot spans 100 to 180.
            int nLeft = (Width - (m_BleachMode_Roi.Width+m_BleachMode_Spot.Width))/3 ;

            m_BleachMode_Roi.Location = new Point(nLeft, m_BleachMode_Roi.Top );

            m_BleachMode_Spot.Location = new Point(m_BleachMode_Roi.Right+nLeft,m_BleachMode_Roi.Top);

            // Compute max. size
            if(Height != (m_BleachMode_Spot.Bottom + 20) )
            {
                // Setting Height raises another resize, which calls back into this method; the
                // inequality check ends that loop once the height equals Spot's bottom plus 20 px.
                Height = m_BleachMode_Spot.Bottom+20;
                SendSizeChangedEvent();
            }
        }

        #endregion

        #region event handlers

        private void OnRadioBleachModeCheckedChanged(object sender, EventArgs e)
        {
            bool useSpot = false;
            // Both buttons share this handler and only ROI is read, so the flag becomes true
            // exactly when ROI is unchecked.
            if( m_BleachMode_Roi.Checked)
            {
                useSpot = false;
            }
            else
            {
                useSpot = true;
            }

            ServerStateNode_Root.Instance.Acquire.FRAP.UseBleachPointInsteadOfROI.Set(useSpot);

            m_Observer.Update();
        }

        #endregion
    }
}
