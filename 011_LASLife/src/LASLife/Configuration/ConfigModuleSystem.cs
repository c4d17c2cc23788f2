/*
 * A system configuration module whose tab page holds one panel with a single button that starts
 * the Windows file explorer. The constructor links a help page and subscribes to the inherited
 * observer, but the update handler and UpdateUI are empty, so no state is refreshed.
 * CreateControls first fills the inherited description header, then builds the panel and button.
 * RelocateTabControls reads m_ModuleSystem, so it only works once CreateControls has created that
 * panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;
using VelmeTro.General;

using SoftwarePatterns;


namespace LASLife.Configuration
{
	/// <summary>
	/// Docu
	/// </summary>
	public class ConfigModuleSystem : ConfigBaseModule
	{
        /// <summary>
        /// Created in CreateModuleDataContainer and null until then; RelocateTabControls sizes it
        /// and the page around it.
        /// </summary>
        protected LMSControlPanel m_ModuleSystem;
        private LMSButton m_btnExplorer;

        public ConfigModuleSystem()
		{
            base.LinkHelp("DLG_configuration_system_configuration.html");
            m_Observer.UpdateEvent += new SoftwarePatterns.ObserverUpdateHandler(OnUpdateObserver);
        }

        /// <summary>
        /// Docu update routine
        /// </summary>
        void OnUpdateObserver(object sender, EventArgs e)
        {
        }

        private void UpdateUI()
        {
        }


		/// <summary>
		/// Docu
		/// </summary>
		protected override void InitModule()
		{
            // The header text uses the same resource string as the hardware identifier label set
            // in InitDescriptionControls.
            Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleSystem_HWIdentifier");
            
            Name = "ConfigModuleSystem";
        }

        protected void InitDescriptionControls()
        {
            BottomLine = false;

            m_PictureBox.Image = ResLibrary.ResObj.Instance.GetBitmap("ID_Config_Display_enable");
            m_LabelHWIdentifier.Text = ResLibrary.ResObj.Instance.GetString("ID_ConfigModuleSystem_HWIdentifier");
            m_LabelHWDescription.Text = " ";
            m_LabelFWDescription.Text = "";
        }

		/// <summary>
		/// Docu
		/// </summary>
		protected override void CreateControls()
		{
            // Description controls are filled before the panel is built; UpdateUI runs last but
            // does nothing at present.
            InitDescriptionControls();
            CreateModuleDataContainer();            

            UpdateUI();
        }

		/// <summary>
		/// Docu
		/// </summary>
		protected override void RelocateTabControls()
		{
            // The panel keeps a 20 px margin on each side of the blank tab page. For example, a
            // page 400 px wide gives a panel 360 px wide, and its height is unchanged.
            m_ModuleSystem.Size = new Size(m_TabPageBlank.Width - 2 * 20, m_ModuleSystem.Height);
            
            // The tab control ends 50 px below the panel. With the panel at y = 20 and 200 px
            // high, its Bottom is 220, so the tab control is 270 px high. The size is only
            // assigned when it differs, so repeated calls with the same layout change nothing.
            if ( m_TabControl.Height != m_ModuleSystem.Bottom + 50)
                m_TabControl.Size = new Size(m_TabControl.Size.Width, m_ModuleSystem.Bottom +50 );

            // The module itself ends 40 px below the tab control's bottom edge. This also applies
            // only when the height differs.
            if (Height != m_TabControl.Bottom + 40)
                Height = m_TabControl.Bottom + 40;
        }

        /// <summary>
        /// Docu
        /// </summary>
        private void CreateModuleDataContainer() 
        {
            m_ModuleSystem = new LMSControlPanel();
            m_ModuleSystem.Name = "m_ModuleSystem";
            m_ModuleSystem.CaptionLine = false;
            m_ModuleSystem.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            // The 20 px offset matches the margin RelocateTabControls subtracts from the page
            // width. The Top, Left and Right anchors make the panel widen with the page.
            m_ModuleSystem.Location = new Point(20, 20);
            m_ModuleSystem.Size = new Size(300, 200);
            m_ModuleSystem.Text = "";
            m_TabPageBlank.Controls.Add(m_ModuleSystem);

            m_btnExplorer = new LMSButton();

            m_btnExplorer.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            m_btnExplorer.FixAlignment = true;
            m_btnExplorer.FixButtonSize = VelmeTro.GUI.ButtonSize.BigButtonSize;
            
            m_btnExplorer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            m_btnExplorer.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
            m_btnExplorer.LMSContextMenu = null;
            m_btnExplorer.Location = new System.Drawing.Point(30, 30);
            m_btnExplorer.Name = "m_btnExplorer";
            m_btnExplorer.SecondTextLine = "";
            
            m_btnExplorer.Width = 150;

            m_btnExplorer.TabIndex = 1;
            m_btnExplorer.Text = "Start Explorer";
            m_btnExplorer.Valid = false;
            // The button is added to the panel, not to the tab page, so its (30, 30) location is
            // relative to the panel.
            m_btnExplorer.Click += new EventHandler(m_btnExplorer_Click);

            m_ModuleSystem.Controls.Add(m_btnExplorer);

        }


        private void m_btnExplorer_Click(object sender, EventArgs e)
        {
            // Starts a separate explorer.exe process and does not wait for it. The returned
            // process object is discarded.
            System.Diagnostics.Process.Start("explorer.exe");

        }  
	}
}
