using System;
using System.Drawing;
using CommonDataStructures.License;

using SoftwarePatterns;
using VelmeTro;
using VelmeTro.GUI;
using VelmeTro.SubControls;
using ResLibrary;
using GUISubject;


namespace LASLife.Configuration
{
    /// <summary>
    /// Description of ConfigModulePersonalSelection.
    /// </summary>
    public class ConfigModulePersonalSelection : ConfigBaseSelectionModule
    {
        /// <summary>
        /// Loaded in InitControl; not used elsewhere in this class.
        /// </summary>
        protected System.Drawing.Bitmap m_Bitmap_help;

        public ConfigModulePersonalSelection()
        {
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose( disposing );
        }

        protected override void InitControl()
        {
            this.Text           = ResLibrary.ResObj.Instance.GetString("ID_ConfigModulePersonalSelection_Caption");
            this.Name           = "ConfigModulePersonalSelection";

            // Help
            HelpIcon            = true;
            m_Bitmap_help       = ResLibrary.ResObj.Instance.GetBitmap("ID_Bitmap_Chain");
            HelpClicked         += new System.EventHandler(ConfigModulePersonalSelection_HelpClicked);
        }

        /// <summary>
        /// Creates the config items. Already created items are updated.
        /// </summary>
        protected override void CreateIcons()
        {
            //
            // Create ConfigItems in reverse ordering.
            // All current implemented Items are disposed.
            //

            // At first dispose all ConfigItem objects
            foreach( ConfigItem item in ConfigItemCollection )
            {
                // Old items are disposed and the list cleared before rebuilding, since this runs
                // again on every ATL mode or data source change and would otherwise keep adding
                // duplicates.
                item.Dispose();
            }

            // empty Items collection
            ConfigItemCollection.Clear();

            // bFreeCustomer is read but does not affect any item below.
            bool bFreeCustomer			= LicenseHelper.IsFreeVersion;

            // 10. Parameter
            ConfigItem item10 = new ConfigItem("Parameters-Embedded");
            item10.Image_Enable	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Parameters_enable");
            item10.Image_Active	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Parameters_active");
            item10.Image_Disable	    = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Parameters_disable");
            item10.ItemText		        = ResObj.Instance.GetString("ID_ConfigModulePersonalSelection_Parameters");
            // Disabled items are still listed and use their disable image.
            item10.Enabled              = false;
            ConfigItemCollection.Add(item10);

            // 9. Short keys
            ConfigItem item9 = new ConfigItem("Keys-Embedded");
            item9.Image_Enable	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Keys_enable");
            item9.Image_Active	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Keys_active");
            item9.Image_Disable	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Keys_disable");
            item9.ItemText		        = ResObj.Instance.GetString("ID_ConfigModulePersonalSelection_Shortcuts");
            item9.Enabled               = false;
            ConfigItemCollection.Add(item9);

            // 8. Display
            ConfigItem item8 = new ConfigItem("Display-Embedded");
            item8.Image_Enable	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Display_enable");
            item8.Image_Active	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Display_active");
            item8.Image_Disable	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Display_disable");
            item8.ItemText		        = ResObj.Instance.GetString("ID_ConfigModulePersonalSelection_Display");
            item8.Enabled               = false;
            ConfigItemCollection.Add(item8);

            // 7. User
            ConfigItem item7 = new ConfigItem("User-Embedded");
            item7.Image_Enable	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Account_enable");
            item7.Image_Active	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Account_active");
            item7.Image_Disable	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Account_disable");
            item7.ItemText		        = ResObj.Instance.GetString("ID_ConfigModulePersonalSelection_User");
            // Only User and Memory are enabled in this list.
            item7.Enabled               = true;
            ConfigItemCollection.Add(item7);

            // 5. Printers
            ConfigItem item5 = new ConfigItem("Printers-Embedded");
            item5.Image_Enable	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Printers_enable");
            item5.Image_Active	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Printers_active");
            item5.Image_Disable	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Printers_disable");
            item5.ItemText		        = ResObj.Instance.GetString("ID_ConfigModuleHardwareSelection_Printer");
            item5.Enabled               = false;
            ConfigItemCollection.Add(item5);

            // 4. Network
            ConfigItem item4 = new ConfigItem("Network-Embedded");
            item4.Image_Enable	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Network_enable");
            item4.Image_Active	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Network_active");
            item4.Image_Disable	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Network_disable");
            item4.ItemText		        = ResObj.Instance.GetString("ID_ConfigModuleHardwareSelection_Network");
            item4.Enabled               = false;
            ConfigItemCollection.Add(item4);

            // 3. Memory
            ConfigItem item3 = new ConfigItem("DataContainer-Embedded");
            item3.Image_Enable	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Memory_enable");
            item3.Image_Active	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Memory_active");
            item3.Image_Disable	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Memory_disable");
            item3.ItemText		        = ResObj.Instance.GetString("ID_ConfigModuleHardwareSelection_Memory");
            item3.Enabled               = true;
            ConfigItemCollection.Add(item3);

            // create all Items in CollectionList
            base.CreateIcons();
        }

        #region private functions

        private void ConfigModulePersonalSelection_HelpClicked(object sender, System.EventArgs e)
        {
            // The module Name acts as the help id; observers of HelpID react to it.
            GUISubjectNode.Instance.HelpID.Set( Name );
            m_Observer.Update();
        }
        #endregion
    }
}
