/*
 * Shows a configuration page with one panel holding two radio buttons, which choose between the
 * restricted and the whole range of the SuperZ acquisition feature; each button is labeled with
 * its range in micrometers. The constructor hooks the inherited observer to four server
 * acquisition nodes, and any change on them runs UpdateUI, which copies the server state into the
 * controls. CreateControls must build the panel and buttons before UpdateUI touches them. The
 * user's choice flows the other way: the radio handler writes EnableWholeRangeOfSuperZ and updates
 * the observer. The m_bAnalyseRadioActive flag keeps UpdateUI's own Checked assignments from being
 * written back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SoftwarePatterns;
using VelmeTro;
using VelmeTro.GUI;
using VelmeTro.SubControls;

using HWServerConnection;
using ResLibrary;
using LASLife.Modules;

namespace LASLife.Configuration
{
    /// <summary>
    /// ConfigModuleSuperZ module to select the range of the SuperZ feature
    /// </summary>
    public class ConfigModuleSuperZ : ConfigBaseModule
    {
        protected LMSControlPanel		m_ModuleSuperZ;
        private LMSRadioButton			m_RadioRestrictedRange;
        private LMSRadioButton			m_RadioWholeRange;

        protected System.Drawing.Bitmap m_Bitmap_help;
        /// <summary>
        /// True only while UpdateUI runs, so m_RadioRangeCheckedChanged can tell check changes made
        /// in code from user clicks.
        /// </summary>
        protected bool					m_bAnalyseRadioActive;

        public ConfigModuleSuperZ()
        {
            // Active UpdateEvent-Mechanismus
            m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

            // regsiter hardware entries to update the control
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.EnableWholeRangeOfSuperZ);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.WholeRangeOfSuperZ);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.RestrictedRangeOfSuperZ);
            m_Observer.Register(ServerStateNode_Root.Instance.Acquire.CanDoSuperZ);
            LinkHelp("DLG_configuration_super_z_configuration.html");
        }

        private void OnUpdateObserver(Object sender, EventArgs e)
        {
            // Any change on the registered nodes refreshes the whole page; the handler does not
            // check which node changed.
            UpdateUI();
        }

        /// <summary>
        /// Update the control depending on hardware stated
        /// </summary>
        private void UpdateUI()
        {
            //
            // prevents to run function when CheckedChanged in radio buttons generates events
            //
            m_bAnalyseRadioActive = true;
            try
            {
                // enable module only, if SuperZ is available
                bool bCanDoSuperZ = (bool) ServerStateNode_Root.Instance.Acquire.CanDoSuperZ.Get();
                // The whole panel is enabled or disabled as one unit, following the server's
                // CanDoSuperZ flag.
                m_ModuleSuperZ.Enabled = bCanDoSuperZ;

                bool bWholeRange            = (bool) ServerStateNode_Root.Instance.Acquire.EnableWholeRangeOfSuperZ.Get();
                double dWholeRangeValue     = (double) ServerStateNode_Root.Instance.Acquire.WholeRangeOfSuperZ.Get();
                double dRestrictedRangeValue= (double) ServerStateNode_Root.Instance.Acquire.RestrictedRangeOfSuperZ.Get();

                // The server values are multiplied by 1000 before display. For example, 0.25
                // becomes 250 and is shown as "250.0" by the "0.0" format.
                dWholeRangeValue            *= 1000;    // in micrometer
                dRestrictedRangeValue       *= 1000;    // in micrometer

                // Setting Checked on both buttons fires CheckedChanged on each. The flag set above
                // makes the handler return at once, so the server value read here is not written
                // back.
                m_RadioRestrictedRange.Checked  = !bWholeRange;
                m_RadioWholeRange.Checked       = bWholeRange;

                // The caption is the resource text followed by the value and the unit string in
                // parentheses. It is rebuilt on every update so it follows the current server
                // values.
                m_RadioWholeRange.Text      = ResLibrary.ResObj.Instance.GetString( "ID_ConfigModuleSuperZ_RadioButtonWholeRange" ) + " (" + dWholeRangeValue.ToString("0.0") + " " + ResLibrary.ResObj.Instance.GetString( "ID_ConfigModuleSuperZ_Unit" ) + ")";
                m_RadioRestrictedRange.Text = ResLibrary.ResObj.Instance.GetString( "ID_ConfigModuleSuperZ_RestrictedRange" ) + " (" + dRestrictedRangeValue.ToString("0.0") + " " + ResLibrary.ResObj.Instance.GetString( "ID_ConfigModuleSuperZ_Unit" ) + ")";
            }
            finally
            {
                // Reset in finally so that a failed cast or read above cannot leave the handler
                // ignoring every later user click.
                m_bAnalyseRadioActive = false;
            }
        }

        #region private functions

        protected override void InitModule()
        {
            // GUI

            this.Text           = ResObj.Instance.GetString("ID_ConfigModuleSuperZ_Caption");
            this.Name           = "ConfigModuleSuperZ";
        }

        /// <summary>
        /// Initialize the description controls
        /// </summary>
        protected void InitDescriptionControls()
        {
            // GUI
            // set no border on the bottom line
            this.BottomLine                 = false;

            m_PictureBox.Image              = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_SuperZ_enable");
            m_LabelHWIdentifier.Text        = ResObj.Instance.GetString("ID_ConfigModuleSuperZ_HWIdentifier");
            m_LabelHWDescription.Text       = " ";
            m_LabelFWDescription.Text       = "";
        }

        /// <summary>
        /// delegate function
        /// </summary>
        protected override void CreateControls()
        {
            // Order matters: UpdateUI reads and writes m_ModuleSuperZ and both radio buttons,
            // which exist only after CreateModuleSuperZ has run.
            InitDescriptionControls();
            CreateModuleSuperZ();
            UpdateUI();
        }

        private void m_RadioRangeCheckedChanged(object sender, System.EventArgs e)
        {
            if (m_bAnalyseRadioActive)
                return;

            try
            {
                LMSRadioButton radio = sender as LMSRadioButton;
                if (radio != null)
                {
                    // Switching buttons raises CheckedChanged twice, once for the button being
                    // cleared and once for the one being set. Only the checked one passes here, so
                    // the server is written once per switch. The Tag is false for the
                    // restricted-range button and true for the whole-range one.
                    if( radio.Checked && radio.Tag is bool )
                    {
                        // Also the tag is a boolean
                        bool bWholeRange = (bool) radio.Tag;
                        ServerStateNode_Root.Instance.Acquire.EnableWholeRangeOfSuperZ.Set( bWholeRange );
                        m_Observer.Update();

                        // The warning appears only when the whole range is chosen, and only after
                        // the new value has been set and the observer updated.
                        if( bWholeRange )
                        {
                            RALVONOMessageBox.Show( ResObj.Instance.GetString( "ID_ConfigModuleSuperZ_MessageBox1" ), ResObj.Instance.GetString( "ID_STRING_Warning" ), MessageBoxButtons.OK, MessageBoxIcon.Warning );
                        }
                    }
                }
            }
            catch(Exception exept)
            {
                // Any exception from writing the node or showing the message is traced rather than
                // rethrown, so a failed click does not propagate out of the event handler.
                DebugTracer myTracer = new DebugTracer();
                myTracer.Write(exept);
                myTracer.Trace();
            }
        }

        /// <summary>
        /// Adjust position of the control inside this tab control 
        /// </summary>
        protected override void RelocateTabControls()
        {
            //
            // update size (LMSContrlPanels)
            //

            m_ModuleSuperZ.Size                     = new Size(m_TabPageBlank.Width-40, m_ModuleSuperZ.Height);

            //
            // update height (config page / tab page)
            //
            if( (m_TabControl.Height + 0) != (m_ModuleSuperZ.Bottom + 50) )
            {
                // The tab control is kept 50 pixels taller than the panel's bottom edge. With the
                // initial panel at y 20 and height 200, that comes to 270. The size is assigned
                // only when it differs.
                m_TabControl.Size = new Size(m_TabControl.Size.Width, m_ModuleSuperZ.Bottom + 50);
            }
            if( this.Height != (m_TabControl.Bottom + 40) )
            {
                // The page ends 40 pixels below the tab control, so the page height follows the
                // panel by way of the tab control.
                this.Height    = (m_TabControl.Bottom + 40);
            }
        }

        /// <summary>
        /// Create the module SuperZ
        /// </summary>
        private void CreateModuleSuperZ()
        {
            // Layout values are in pixels. The first button sits 50 below the panel top at x 30,
            // and the next one 35 lower, so the buttons land at (30, 50) and (30, 85).
            int gap     = 50;
            int indent  = 30;
            int height  = 35;
            int val     = gap;


            m_ModuleSuperZ                      = new LMSControlPanel();
            m_ModuleSuperZ.Name                 = "ModuleSuperZ";
            m_ModuleSuperZ.CaptionLine          = true;
            m_ModuleSuperZ.Anchor               = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_ModuleSuperZ.Location             = new Point(20, 20);
            m_ModuleSuperZ.Size                 = new Size(300, 200);
            m_ModuleSuperZ.Text                 = ResObj.Instance.GetString("ID_ConfigModuleSuperZ_ModuleSuperZ");

            new ScanDependentEnabler( m_ModuleSuperZ );

            // add to Tab Page with for the controls 
            m_TabPageBlank.Controls.Add(m_ModuleSuperZ);

            m_RadioRestrictedRange               = new LMSRadioButton();
            m_RadioRestrictedRange.Anchor        = AnchorStyles.Top | AnchorStyles.Left;
            m_RadioRestrictedRange.Size          = new Size(180, 23);
            m_RadioRestrictedRange.Location      = new Point(indent, val);
            m_RadioRestrictedRange.Checked       = false;
            // Both buttons share one handler, which tells them apart only by their Tag.
            m_RadioRestrictedRange.CheckedChanged += new System.EventHandler( this.m_RadioRangeCheckedChanged );
            // False marks this as the restricted-range button; the handler writes the Tag value
            // straight into EnableWholeRangeOfSuperZ.
            m_RadioRestrictedRange.Tag           = false;
            val += height;


            m_RadioWholeRange               = new LMSRadioButton();
            m_RadioWholeRange.Anchor        = AnchorStyles.Top | AnchorStyles.Left;
            m_RadioWholeRange.Size          = new Size(180, 23);
            m_RadioWholeRange.Location      = new Point(indent, val);
            m_RadioWholeRange.Checked       = false;
            m_RadioWholeRange.CheckedChanged += new System.EventHandler( this.m_RadioRangeCheckedChanged );
            // True marks the whole-range button, which is also the one that triggers the warning
            // message in the handler.
            m_RadioWholeRange.Tag           = true;

            m_ModuleSuperZ.Controls.Add(m_RadioRestrictedRange);
            m_ModuleSuperZ.Controls.Add(m_RadioWholeRange);
            val += height;
        }


        #endregion
    }
}
