/*
 * Embeds an externally owned dye database window in this configuration module by reparenting it
 * onto the module's handle. The window comes from SpectralDataBaseManager after access is
 * requested. CheckExternalDyeDBWindow attaches it once a handle exists, and it runs from
 * CreateControls and from every paint, so an early failed attempt is retried. OnResize fits the
 * window to the area below the tab control, but only once it is parented here. Exceptions from the
 * external window calls are traced and swallowed.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;

using SoftwarePatterns;
using CommonDataStructures;
using MacroInterface;
using ResLibrary;
using GUISubject;

using LASLife.GUI;


namespace LASLife.Configuration
{
	/// <summary>
	/// Hosts the external dye database window inside the configuration page.
	/// </summary>
	public class ConfigModuleSpectralDatabase : ConfigBaseModule
    {
        Panel m_panel_Browser;
        /// <summary>
        /// OnResize repositions the embedded window only while this is true.
        /// </summary>
        private bool m_JNbResize = true;

		public ConfigModuleSpectralDatabase()
		{
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			m_PictureBox.Image = ResObj.Instance.GetBitmap("ID_Config_Dyes_enable");
            m_LabelHWIdentifier.Text = ResObj.Instance.GetString("ID_ConfigModuleSpectralDB_HWIdentifier");
		}

		#region Observer
		void OnUpdateObserver(object sender, EventArgs e)
		{
		}
        #endregion

		#region UI stuff
		void UpdateUI()
		{
		}
		#endregion

		#region Interface to ConfigTabPageBase
		protected override void InitModule()
		{
			Text = "";
            Text = ResObj.Instance.GetString("ID_ConfigModuleSpectralDatabase_Caption");
            Name = "ConfigModuleSpectralDatabase";
            BottomLine = false;

        }
		
        protected override void CreateControls()
		{
			UpdateUI();

            // Placed at the tab control's top-left corner with a fixed 900 by 770 size.
            m_panel_Browser = new Panel();

            m_panel_Browser.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_panel_Browser.Location = new System.Drawing.Point(m_TabControl.Left, m_TabControl.Top);
            m_panel_Browser.Size = new System.Drawing.Size(900, 770);


            // During CreateControls the handle may not exist yet; in that case this returns early
            // and OnPaint makes the attachment later.
            CheckExternalDyeDBWindow();

            Controls.Add(m_panel_Browser);

		}


        private void CheckExternalDyeDBWindow()
        {
            try
            {
                CommonDataStructures.SpectralDataBaseManager.Instance.RequestDyeDBAccess();

                LMSRoutedInterfacesWrapper.Interface_Window dyeDatabaseWindow = CommonDataStructures.SpectralDataBaseManager.Instance.DyeDatabaseWnd;
                if (dyeDatabaseWindow == null)
                    return;

                if (!this.IsHandleCreated)
                    return;

                // Reparenting runs only when the window is not yet a child of this handle, so
                // repeated paint calls do not embed it again each time.
                if (!dyeDatabaseWindow.IsParentWindow(this.Handle))
                {
                    // The tab control is hidden and its area is handed to the external window.
                    m_TabControl.Hide();
                    dyeDatabaseWindow.SetParentOfMainWindowHwnd(this.Handle);
                    // Height leaves a 20 pixel margin below: with Height 800 and a tab top of 30,
                    // the window gets 750.
                    dyeDatabaseWindow.SetWindowPos(IntPtr.Zero, m_TabControl.Left, m_TabControl.Top, m_TabControl.Width, this.Height - m_TabControl.Top - 20, ((UInt32)36));

                    dyeDatabaseWindow.SetAsTopWindow();
                    dyeDatabaseWindow.ShowWindow(true);

                }
            }

            catch (Exception ex)
            {
                // Failures are only traced, so neither painting nor control creation lets an
                // exception from the external window escape.
                DebugTracer tracer = new DebugTracer();
                tracer.Write(ex);
                tracer.Trace();
                
            }
        
        }
        

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
            
            // Runs on every repaint; once the window is attached, the IsParentWindow check skips
            // the reparenting and only the access request remains.
            CheckExternalDyeDBWindow();
            
		}


        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            try
            {
                CommonDataStructures.SpectralDataBaseManager.Instance.RequestDyeDBAccess();

                LMSRoutedInterfacesWrapper.Interface_Window dyeDatabaseWindow = CommonDataStructures.SpectralDataBaseManager.Instance.DyeDatabaseWnd;

                Hashtable ht = (Hashtable)GUISubjectNode.Instance.ConfigModuleDataList.Get();

                LASLife.GUI.GUIDefinitionStructure.GUI_HardwareConfiguration pMonitorConfig = null;
                // Stops at the first entry whose ModuleID equals this control's Name and is
                // floating; otherwise pMonitorConfig ends as the last entry's cast, possibly null.
                foreach (DictionaryEntry de in ht)
                {
                    pMonitorConfig = de.Value as LASLife.GUI.GUIDefinitionStructure.GUI_HardwareConfiguration;
                    if ((pMonitorConfig != null) &&
                        (pMonitorConfig.ModuleID == this.Name) &&
                        (pMonitorConfig.IsFloating))
                    {
                        break;// our instance
                    }
                }

                if ((dyeDatabaseWindow != null) && m_JNbResize  && this.IsHandleCreated)
                    {
                        Rectangle mainRect = new Rectangle(m_TabControl.Left,m_TabControl.Top,m_TabControl.Width,this.Height - m_TabControl.Top - 20);
                        // Only a window already embedded here is moved; until
                        // CheckExternalDyeDBWindow succeeds, resizing leaves the window alone.
                        if (dyeDatabaseWindow.IsParentWindow(this.Handle))
                        {    
                            dyeDatabaseWindow.SetWindowPos(IntPtr.Zero, mainRect.Left, mainRect.Top, mainRect.Width, mainRect.Height, ((UInt32)24620));
                            dyeDatabaseWindow.ShowWindow(false);
                            dyeDatabaseWindow.ShowWindow(true);
                        
                        }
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
        /// Empty, so this module does no tab-control relocation of its own.
        /// </summary>
        protected override void RelocateTabControls()
		{
           
        }
		
        #endregion

    }
}
