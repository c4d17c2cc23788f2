/*
 * Builds the personal-settings selection page of the configuration screen on top of
 * ConfigBaseSelectionModule. The base constructor calls the overridden InitControl and CreateIcons
 * before this class's own constructor body runs, so the caption, name, help icon and item list are
 * all set up during base construction. CreateIcons disposes every existing ConfigItem and rebuilds
 * a fixed set of seven. It then hands over to the base, which organizes them and checks their
 * state against the current configuration ID. The base observer calls CreateIcons again when the
 * acquisition mode or data source type changes, so the list is rebuilt from scratch each time.
 * Clicking the help icon sets this module's name as the help ID.
 */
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
        protected System.Drawing.Bitmap m_Bitmap_help;

        /// <summary>
        /// Empty because all setup happens in InitControl and CreateIcons, which the base
        /// constructor already calls.
        /// </summary>
        public ConfigModulePersonalSelection()
        {
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose( disposing );
        }

        /// <summary>
        /// Runs from inside the base constructor, before the body of this class's constructor, so
        /// it must not depend on anything that constructor would set. The Name given here is also
        /// the value written as the help ID when help is clicked.
        /// </summary>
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
                // Old items are disposed and the collection is then cleared, so each call starts
                // from an empty collection. Repeated calls from the base observer therefore
                // replace the items instead of adding duplicates.
                item.Dispose();
            }

            // empty Items collection
            ConfigItemCollection.Clear();

            bool bFreeCustomer			= LicenseHelper.IsFreeVersion;

            // 10. Parameter
            ConfigItem parametersItem = new ConfigItem("Parameters-Embedded");
            // Each item gets three images, for its enabled, active and disabled states, plus a
            // caption from the resource library. The string passed to the ConfigItem constructor
            // identifies the item.
            parametersItem.Image_Enable	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Parameters_enable");
            parametersItem.Image_Active	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Parameters_active");
            parametersItem.Image_Disable	    = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Parameters_disable");
            parametersItem.ItemText		        = ResObj.Instance.GetString("ID_ConfigModulePersonalSelection_Parameters");
            // Parameters, Shortcuts, Display, Printers and Network are added disabled. Only User
            // and Memory are created enabled, and these flags are fixed constants rather than read
            // from any state.
            parametersItem.Enabled              = false;
            ConfigItemCollection.Add(parametersItem);

            // 9. Short keys
            ConfigItem keysItem = new ConfigItem("Keys-Embedded");
            keysItem.Image_Enable	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Keys_enable");
            keysItem.Image_Active	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Keys_active");
            keysItem.Image_Disable	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Keys_disable");
            keysItem.ItemText		        = ResObj.Instance.GetString("ID_ConfigModulePersonalSelection_Shortcuts");
            keysItem.Enabled               = false;
            ConfigItemCollection.Add(keysItem);

            // 8. Display
            ConfigItem displayItem = new ConfigItem("Display-Embedded");
            displayItem.Image_Enable	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Display_enable");
            displayItem.Image_Active	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Display_active");
            displayItem.Image_Disable	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Display_disable");
            displayItem.ItemText		        = ResObj.Instance.GetString("ID_ConfigModulePersonalSelection_Display");
            displayItem.Enabled               = false;
            ConfigItemCollection.Add(displayItem);

            // 7. User
            ConfigItem userItem = new ConfigItem("User-Embedded");
            userItem.Image_Enable	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Account_enable");
            userItem.Image_Active	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Account_active");
            userItem.Image_Disable	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Account_disable");
            userItem.ItemText		        = ResObj.Instance.GetString("ID_ConfigModulePersonalSelection_User");
            userItem.Enabled               = true;
            ConfigItemCollection.Add(userItem);

            // 5. Printers
            ConfigItem printersItem = new ConfigItem("Printers-Embedded");
            printersItem.Image_Enable	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Printers_enable");
            printersItem.Image_Active	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Printers_active");
            printersItem.Image_Disable	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Printers_disable");
            // Printers, Network and Memory take their captions from the hardware-selection string
            // IDs rather than the personal-selection ones.
            printersItem.ItemText		        = ResObj.Instance.GetString("ID_ConfigModuleHardwareSelection_Printer");
            printersItem.Enabled               = false;
            ConfigItemCollection.Add(printersItem);

            // 4. Network
            ConfigItem networkItem = new ConfigItem("Network-Embedded");
            networkItem.Image_Enable	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Network_enable");
            networkItem.Image_Active	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Network_active");
            networkItem.Image_Disable	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Network_disable");
            networkItem.ItemText		        = ResObj.Instance.GetString("ID_ConfigModuleHardwareSelection_Network");
            networkItem.Enabled               = false;
            ConfigItemCollection.Add(networkItem);

            // 3. Memory
            ConfigItem memoryItem = new ConfigItem("DataContainer-Embedded");
            memoryItem.Image_Enable	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Memory_enable");
            memoryItem.Image_Active	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Memory_active");
            memoryItem.Image_Disable	        = (System.Drawing.Image) ResObj.Instance.GetBitmap("ID_Config_Memory_disable");
            memoryItem.ItemText		        = ResObj.Instance.GetString("ID_ConfigModuleHardwareSelection_Memory");
            memoryItem.Enabled               = true;
            // All items must be in the collection before base.CreateIcons runs, because that call
            // organizes the collection and checks icon state against the current configuration ID.
            ConfigItemCollection.Add(memoryItem);

            // create all Items in CollectionList
            base.CreateIcons();
        }

        #region private functions

        private void ConfigModulePersonalSelection_HelpClicked(object sender, System.EventArgs e)
        {
            // Name is "ConfigModulePersonalSelection", set in InitControl, so that is the help ID
            // set for this page.
            GUISubjectNode.Instance.HelpID.Set( Name );
            // Calls Update on the observer created by the base class after setting HelpID. This is
            // the same set-then-update order the base uses when an item is activated.
            m_Observer.Update();
        }
        #endregion
    }
}
